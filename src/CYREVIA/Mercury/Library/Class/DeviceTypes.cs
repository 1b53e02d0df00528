/*
 * Maps one row of the DEVICETYPES table to an object that can be loaded, filled in memory,
 * inserted or updated. The key constructor runs a parameterised SELECT on DVT_ID and hands the
 * returned row to ReflectRow. The value constructor goes through Build, which sets the properties
 * and passes the same values to BuildRow on the inherited Row. Add and Update each build a command
 * from the current property values and run it against a database from
 * DataBase.Instance.CreateDatabase(). Add writes DVT_ID as it stands, so the caller must set the
 * key first, while Update uses it only to pick the row.
 */
using System;
using System.ComponentModel;
using System.Data;
using CYREVIA.Framework.DataBase;

using DataBase = CYREVIA.Mercury.Library.DataBase;
using Interfaces = CYREVIA.Mercury.Library.Attributes.InterfaceType;
using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Framework.Exceptions;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Classe que implementa métodos para Descrição para Tipos de Validadores 
    /// </summary>
    [Serializable]
    [ClassDetails("Descrição para Tipos de Validadores ")]
	
    public sealed class DeviceTypes : CYREVIA.Mercury.Library.Base.Object
    {
        #region Constructors
        
            /// <summary>
            /// The &gt;&gt;DVT_ID marker is filled from the field of the same name that the key
            /// constructor adds, and the five selected columns are the five mapped properties.
            /// </summary>
            private const string QUERYDEVICESTYPES = "SELECT DVT_ID,DVT_DESC,DVT_STATUS,DVT_REGDATE,DVT_REGUSER FROM DEVICETYPES WHERE dvt_id = >>DVT_ID";
        

        /// <summary>
        /// Construtor de inicializacao da classe com Chaves.
        /// </summary>
        /// <param name="pDvt_id">Chave</param>

        public DeviceTypes(decimal pDvt_id)
        {
            SelectCommand lSelectCommand = new SelectCommand(QUERYDEVICESTYPES);
            
			// Bound as ItemType.Decimal to match the decimal key, under the same name as the
			// marker in QUERYDEVICESTYPES.
			lSelectCommand.Fields.Add("DVT_ID", pDvt_id, ItemType.Decimal);
			
            System.Data.DataRow lDataRow = lSelectCommand.ReturnDataRow(DataBase.Instance.CreateDatabase());
            this.ReflectRow( lDataRow );
        }

        /// <summary>
        /// Construtor de inicializacao da classe com Valores.
        /// </summary>
        public DeviceTypes( decimal pDvt_id, string pDvt_desc, string pDvt_status, System.DateTime pDvt_regdate, string pDvt_reguser)
        {
            this.Build( pDvt_id, pDvt_desc, pDvt_status, pDvt_regdate, pDvt_reguser);
        }

        /// <summary>
        /// Construtor vazio.
        /// </summary>
        public DeviceTypes()
        {
            //Construtor Vazio
        }

        #endregion

        #region Methods
        
        /// <summary>
        /// Construtor da Classe
        /// </summary>
        public void Build( decimal pDvt_id, string pDvt_desc, string pDvt_status, System.DateTime pDvt_regdate, string pDvt_reguser)
        {
            DVT_ID = pDvt_id;
            DVT_DESC = pDvt_desc;
            DVT_STATUS = pDvt_status;
            DVT_REGDATE = pDvt_regdate;
            DVT_REGUSER = pDvt_reguser;
            // The properties are set first and the same values go to BuildRow in the order of the
            // SELECT columns. A later property change does not reach Row, because the setters only
            // store into their backing fields.
            this.BuildRow(this.Row, pDvt_id, pDvt_desc, pDvt_status, pDvt_regdate, pDvt_reguser);
        }

        /// <summary>
        /// Método para adicionar um devicetypes
        /// </summary>
        public void Add()
        {
            try 
            {
        		// No key is generated here: DVT_ID is inserted as it stands, so an object made
        		// with the empty constructor inserts 0 unless DVT_ID is set. Devices.Add, by
        		// contrast, draws its id from DataBase.Max.NextValue.
        		InsertCommand lInsertCommand = new InsertCommand("DEVICETYPES");
				lInsertCommand.Fields.Add("DVT_ID", this.DVT_ID, ItemType.Decimal);
				lInsertCommand.Fields.Add("DVT_DESC", this.DVT_DESC);
				lInsertCommand.Fields.Add("DVT_STATUS", this.DVT_STATUS);
				// Passed as ItemType.Date, the same as in Update.
				lInsertCommand.Fields.Add("DVT_REGDATE", this.DVT_REGDATE, ItemType.Date);
				lInsertCommand.Fields.Add("DVT_REGUSER", this.DVT_REGUSER);
			
                lInsertCommand.Execute(DataBase.Instance.CreateDatabase());
			}
            catch(System.Exception ex)
            {
                // Any failure, whether from building the command or from running it, is wrapped in
                // CYREVIAException with the original as inner exception.
                throw new CYREVIAException("Erro ao inserir DeviceTypes", ex);
            }
        }
        /// <summary>
        /// Método para atualizar um devicetypes
        /// </summary>
        public void Update()
        {
            try
            {
                UpdateCommand lUpdateCommand = new UpdateCommand("DEVICETYPES");
                lUpdateCommand.Fields.Add("DVT_DESC", this.DVT_DESC);
                lUpdateCommand.Fields.Add("DVT_STATUS", this.DVT_STATUS);
                lUpdateCommand.Fields.Add("DVT_REGDATE", this.DVT_REGDATE, ItemType.Date);
                lUpdateCommand.Fields.Add("DVT_REGUSER", this.DVT_REGUSER);

                // DVT_ID appears only in the condition and not in Fields, so Update cannot change
                // a type's key. The <<DVT_ID marker is bound by the Conditions entry on the next
                // line.
                lUpdateCommand.Condition = "WHERE DVT_ID = <<DVT_ID ";
                lUpdateCommand.Conditions.Add("DVT_ID", DVT_ID, ItemType.Decimal);
                lUpdateCommand.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (System.Exception ex)
            {
                // Wrapped the same way as in Add, with its own message.
                throw new CYREVIAException("Erro ao atualizar DeviceTypes", ex);
            }
        }
        


        #endregion

        #region Properties

        /// <summary>
	    /// Gets or sets dvtid
	    /// </summary>
        [PropertyDetails("Id", VarType.Decimal, -1), PrimaryKey, Attributes.ReadOnly, Hidden(false, false, true)]
        public decimal DVT_ID
        {
            get { return this._DVT_ID; }
            set { this._DVT_ID = value; }
        }

        /// <summary>
	    /// Gets or sets dvtdesc
	    /// </summary>
        [PropertyDetails("Descrição", VarType.String, 30)]
        public string DVT_DESC
        {
            get { return this._DVT_DESC; }
            set { this._DVT_DESC = value; }
        }

        /// <summary>
	    /// Gets or sets dvtstatus
	    /// </summary>
        [PropertyDetails("Status", VarType.String, 1, Interfaces.ComboBox,"CYREVIA.Mercury.Library.Collections.BaseStatusCollection", "DESC", "CODE")]
        public string DVT_STATUS
        {
            get { return this._DVT_STATUS; }
            set { this._DVT_STATUS = value; }
        }

        /// <summary>
	    /// Gets or sets dvtregdate
	    /// </summary>
        [DefaultValue("REGDATE"), PropertyDetails("Data Registro", VarType.DateTime, -1, Interfaces.Date), Hidden(false,true,true)]
        public System.DateTime DVT_REGDATE
        {
            get { return this._DVT_REGDATE; }
            set { this._DVT_REGDATE = value; }
        }

        /// <summary>
	    /// Gets or sets dvtreguser
	    /// </summary>
        [DefaultValue("REGUSER"), PropertyDetails("Usuário", VarType.String, 20), Hidden(false,true,true)]
        public string DVT_REGUSER
        {
            get { return this._DVT_REGUSER; }
            set { this._DVT_REGUSER = value; }
        }

        #endregion

        #region Variables

            private decimal _DVT_ID;

            private string _DVT_DESC;

            private string _DVT_STATUS;

            private System.DateTime _DVT_REGDATE;

            private string _DVT_REGUSER;

        #endregion


    }
}
