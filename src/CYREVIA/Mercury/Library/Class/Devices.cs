/*
 * Maps one row of the DEVICES table, keyed by the pair DVT_ID and DV_ID, to an object that can be
 * loaded, filled, inserted or updated. The key constructor binds both key values into a
 * parameterised SELECT and passes the row to ReflectRow. The value constructor delegates to Build,
 * which sets the properties and the inherited Row together. Add draws a new DV_ID from
 * DataBase.Max.NextValue before inserting, so only DVT_ID has to come from the caller. Update
 * rewrites the non-key columns of the row matched by both keys, and each database call gets its
 * database from DataBase.Instance.CreateDatabase().
 */
using System;
using System.Data;
using System.ComponentModel;
using DataBase = CYREVIA.Mercury.Library.DataBase;
using CYREVIA.Framework.DataBase;
using Interfaces = CYREVIA.Mercury.Library.Attributes.InterfaceType;
using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Framework.Exceptions;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Classe que implementa métodos para Descrição para Validadores 
    /// </summary>
    [Serializable]
    [ClassDetails("Descrição para Validadores ")]
    public sealed class Devices : Base.Object
    {
        #region Constructors

        /// <summary>
        /// The query matches only a row where both DVT_ID and DV_ID equal the bound values, so a
        /// device is looked up by the pair, never by DV_ID alone.
        /// </summary>
        private const string QUERYDEVICES = "SELECT DVT_ID,DV_ID,DV_SERIAL,DV_STATUS,DV_REGDATE,DV_REGUSER FROM DEVICES WHERE dvt_id = >>DVT_ID and dv_id = >>DV_ID";

        /// <summary>
        /// Construtor de inicializacao da classe com Chaves.
        /// </summary>
        /// <param name="pDvt_id">Chave</param>
        /// <param name="pDv_id">Chave</param>

        public Devices(decimal pDvt_id, decimal pDv_id)
        {
            SelectCommand lSelectCommand = new SelectCommand(QUERYDEVICES);
            // Both keys are bound as decimals under the names used in QUERYDEVICES.
            lSelectCommand.Fields.Add("DVT_ID", pDvt_id, ItemType.Decimal);
            lSelectCommand.Fields.Add("DV_ID", pDv_id, ItemType.Decimal);
            DataRow lDataRow = lSelectCommand.ReturnDataRow(DataBase.Instance.CreateDatabase());
            this.ReflectRow(lDataRow);
        }

        /// <summary>
        /// Construtor vazio.
        /// </summary>
        public Devices()
        {
            //Construtor Vazio
        }

        /// <summary>
        /// Construtor de inicializacao da classe com Valores.
        /// </summary>
        public Devices(decimal pDvt_id, decimal pDv_id, string pDv_serial, string pDv_status, System.DateTime pDv_regdate, string pDv_reguser)
        {
            // Goes straight to Build without touching the database, so a device made this way is
            // stored only when Add is called.
            this.Build(pDvt_id, pDv_id, pDv_serial, pDv_status, pDv_regdate, pDv_reguser);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Construtor da Classe
        /// </summary>
        public void Build(decimal pDvt_id, decimal pDv_id, string pDv_serial, string pDv_status, System.DateTime pDv_regdate, string pDv_reguser)
        {
            DVT_ID = pDvt_id;
            DV_ID = pDv_id;
            DV_SERIAL = pDv_serial;
            DV_STATUS = pDv_status;
            DV_REGDATE = pDv_regdate;
            DV_REGUSER = pDv_reguser;
            // BuildRow gets the values in parameter order, which is also the column order of
            // QUERYDEVICES.
            this.BuildRow(this.Row, pDvt_id, pDv_id, pDv_serial, pDv_status, pDv_regdate, pDv_reguser);
        }

        /// <summary>
        /// Método para adicionar um devices
        /// </summary>
        public void Add()
        {
            try
            {
				// The drawn id replaces any DV_ID set by Build or a constructor and stays on the
				// object. For example, if NextValue returns 12, the row is inserted with DV_ID 12
				// and DV_ID reads 12 afterwards. Because the assignment comes before Execute, a
				// failed insert still leaves the drawn value on the object. The call receives only
				// the table and column names, not DVT_ID.
				this.DV_ID = CYREVIA.Mercury.Library.DataBase.Max.NextValue("DEVICES", "DV_ID");
                InsertCommand lInsertCommand = new InsertCommand("DEVICES");
                // DVT_ID is used as the caller set it. Add does not look it up in DEVICETYPES.
                lInsertCommand.Fields.Add("DVT_ID", this.DVT_ID, ItemType.Decimal);
                lInsertCommand.Fields.Add("DV_ID", this.DV_ID, ItemType.Decimal);
                lInsertCommand.Fields.Add("DV_SERIAL", this.DV_SERIAL);
                lInsertCommand.Fields.Add("DV_STATUS", this.DV_STATUS);
                // The date goes in as ItemType.Date here and in Update, so inserted and
                // updated rows are written the same way.
                lInsertCommand.Fields.Add("DV_REGDATE", this.DV_REGDATE, ItemType.Date);
                lInsertCommand.Fields.Add("DV_REGUSER", this.DV_REGUSER);

                lInsertCommand.Execute(DataBase.Instance.CreateDatabase());
			}
            catch (System.Exception ex)
            {
                // Errors are wrapped in CYREVIAException with the original kept as the inner
                // exception.
                throw new CYREVIAException("Erro ao inserir um device", ex);
            }
        }

        /// <summary>
        /// Método para atualizar um devices
        /// </summary>
        public void Update()
        {
            try
            {
                UpdateCommand lUpdateCommand = new UpdateCommand("DEVICES");
                lUpdateCommand.Fields.Add("DV_SERIAL", this.DV_SERIAL);
                lUpdateCommand.Fields.Add("DV_STATUS", this.DV_STATUS);
                lUpdateCommand.Fields.Add("DV_REGDATE", this.DV_REGDATE, ItemType.Date);
                lUpdateCommand.Fields.Add("DV_REGUSER", this.DV_REGUSER);

                // Both key columns appear only in the condition, so Update changes serial, status
                // and registration data but cannot move a device to another type or id. The two
                // Conditions entries fill the <<DVT_ID and <<DV_ID markers.
                lUpdateCommand.Condition = "WHERE DVT_ID = <<DVT_ID and DV_ID = <<DV_ID";
                lUpdateCommand.Conditions.Add("DVT_ID", DVT_ID, ItemType.Decimal);
                lUpdateCommand.Conditions.Add("DV_ID", DV_ID, ItemType.Decimal);
                lUpdateCommand.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (System.Exception ex)
            {
                // Wrapped the same way as in Add, with its own message.
                throw new CYREVIAException("Erro ao atualizar os devices", ex);
            }
        }



        #endregion
        #region Properties

        /// <summary>
	    /// Gets or sets dvtid
	    /// </summary>
        [PropertyDetails("Tipo de Device", VarType.Decimal, -1, Interfaces.ComboBox, "CYREVIA.Mercury.Library.Collections.DeviceTypesCollection", "DVT_DESC", "DVT_ID"), PrimaryKey, Hidden(false,false,false)]
        public decimal DVT_ID
        {
            // Part of the primary key. Its attribute names DeviceTypesCollection with DVT_DESC and
            // DVT_ID, tying each device to a device type.
            get { return this._DVT_ID; }
            set { this._DVT_ID = value; }
        }

        /// <summary>
	    /// Gets or sets dvid
	    /// </summary>
        [PropertyDetails("Id", VarType.Decimal), PrimaryKey, Attributes.ReadOnly, Hidden(true,false,true)]
        public decimal DV_ID
        {
            // Marked ReadOnly and PrimaryKey, yet the setter is public. Add overwrites it with a
            // newly drawn value, and the key constructor and Build are the other ways it gets set.
            get { return this._DV_ID; }
            set { this._DV_ID = value; }
        }

        /// <summary>
	    /// Gets or sets dvserial
	    /// </summary>
        [PropertyDetails("Número de Série", VarType.String, 18)]
        public string DV_SERIAL
        {
            // The attribute declares 18 characters, but the setter stores any string, including
            // null, without checking.
            get { return this._DV_SERIAL; }
            set { this._DV_SERIAL = value; }
        }

        /// <summary>
	    /// Gets or sets dvstatus
	    /// </summary>
        [PropertyDetails("Status", VarType.String, 1, Interfaces.ComboBox, "CYREVIA.Mercury.Library.Collections.BaseStatusCollection", "DESC", "CODE")]
        public string DV_STATUS
        {
            get { return this._DV_STATUS; }
            set { this._DV_STATUS = value; }
        }

        /// <summary>
	    /// Gets or sets dvregdate
	    /// </summary>
        [DefaultValue("REGDATE"), PropertyDetails("Data Registro", VarType.DateTime, -1, Interfaces.Date), Hidden(false,true,true)]
        public System.DateTime DV_REGDATE
        {
            // A value that is never set stays DateTime.MinValue, since the setter stores whatever
            // it is given and nothing here applies the REGDATE default.
            get { return this._DV_REGDATE; }
            set { this._DV_REGDATE = value; }
        }

        /// <summary>
	    /// Gets or sets dvreguser
	    /// </summary>
        [DefaultValue("REGUSER"), PropertyDetails("Usuário", VarType.String, 20), Hidden(false,true,true)]
        public string DV_REGUSER
        {
            get { return this._DV_REGUSER; }
            set { this._DV_REGUSER = value; }
        }

        #endregion

        #region Variables

            private decimal _DVT_ID;

            private decimal _DV_ID;

            private string _DV_SERIAL;

            private string _DV_STATUS;

            private System.DateTime _DV_REGDATE;

            private string _DV_REGUSER;

        #endregion
    }
}
