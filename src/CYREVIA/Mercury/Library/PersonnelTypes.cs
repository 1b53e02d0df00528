/*
 * Maps a personnel type row from PERSONNELTYPES: id, description, status and registration date and
 * user. It follows the same pattern as the other entities here. Loading by id runs a parameterised
 * select and calls ReflectRow. Build sets the properties and mirrors them into Row. Add draws the
 * next PRST_ID from Max.NextValue before inserting, and Update rewrites every non-key column for
 * the current PRST_ID. List and the public CONST_PopulateCombo query both return only active
 * types, sorted by description.
 */
using System;
using CYREVIA.Framework.DataBase;
using System.Data;
using CYREVIA.Mercury.Library.Interface;
using CYREVIA.Mercury.Library.Base;
using System.ComponentModel;
using CYREVIA.Mercury.Library.Attributes;

namespace CYREVIA.Mercury.Library
{
    [Serializable]
    [ClassDetails("Tipos de Funções")]
    public sealed class PersonnelTypes : CYREVIA.Mercury.Library.Base.Object
    {
        #region SQL BlockStrings
        /// <summary>
        /// Public so other code can reuse it. It selects the same rows and two columns as List:
        /// active types only, sorted by PRST_DESC.
        /// </summary>
        public const string CONST_PopulateCombo = @"SELECT PRST_ID, PRST_DESC 
                                                    FROM PERSONNELTYPES 
                                                    WHERE PRST_STATUS = 'A' 
                                                    ORDER BY PRST_DESC";
        /// <summary>
        /// The &gt;&gt;PRST_ID marker is bound by the id constructor; the column order matches the
        /// value order Build passes to BuildRow.
        /// </summary>
        private const string QUERYSELECTPERSONNELTYPES = "SELECT PRST_ID,PRST_DESC,PRST_STATUS,PRST_REGDATE,PRST_REGUSER FROM PERSONNELTYPES WHERE PRST_ID = >>PRST_ID";
        #endregion

        #region Attributes

        private decimal _PRST_ID;
        private string _PRST_DESC;
        private string _PRST_STATUS;
        private DateTime _PRST_REGDATE;
        private string _PRST_REGUSER;
        #endregion

        #region Load & Build

        /// <summary>
        /// Selects by id on a fresh database object and hands the row to the base ReflectRow to
        /// fill this instance.
        /// </summary>
        public PersonnelTypes(decimal pPrst_id)
        {
            SelectCommand coSelect = new SelectCommand(QUERYSELECTPERSONNELTYPES);
            coSelect.Fields.Add("PRST_ID", pPrst_id, CYREVIA.Framework.DataBase.ItemType.Decimal);
            DataRow drSelect = coSelect.ReturnDataRow(DataBase.Instance.CreateDatabase());
            base.ReflectRow(drSelect);
        }

        /// <summary>
        /// Instancia um objeto da coleção.
        /// </summary>
        public PersonnelTypes(decimal pPrst_id, string pPrst_desc, string pPrst_status, DateTime pPrst_regdate, string pPrst_reguser)
        {
            // Goes through Build, so Row is filled as well as the properties.
            Build(pPrst_id, pPrst_desc, pPrst_status, pPrst_regdate, pPrst_reguser);
        }

        /// <summary>
        /// Construtor padrão sem parametros.
        /// </summary>
        public PersonnelTypes()
        {

        }
        /// <summary>
        /// Matches the two columns of List and CONST_PopulateCombo. It writes the fields directly;
        /// status and registration data stay null or at their defaults.
        /// </summary>
        public PersonnelTypes(decimal pPrst_id, string pPrst_desc)
        {
            _PRST_DESC = pPrst_desc;
            _PRST_ID = pPrst_id;
        }

        /// <summary>
        /// Preenche os atributos de uma instancia e a sua linha de dados.
        /// </summary>
        public void Build(decimal pPrst_id, string pPrst_desc, string pPrst_status, DateTime pPrst_regdate, string pPrst_reguser)
        {
            // Properties are set first, then the same five values go to BuildRow in the select's
            // column order, keeping Row in step with the properties.
            this.PRST_ID = pPrst_id;
            this.PRST_DESC = pPrst_desc;
            this.PRST_STATUS = pPrst_status;
            this.PRST_REGDATE = pPrst_regdate;
            this.PRST_REGUSER = pPrst_reguser;
            BuildRow(Row, new object[] {
				pPrst_id,
				pPrst_desc,
				pPrst_status,
				pPrst_regdate,
				pPrst_reguser});
        }

        #endregion

        #region Add -- Update
        public void Add()
        {
            try
            {
                // Overwrites any existing PRST_ID with the next value from Max.NextValue, so the
                // caller reads the new id from PRST_ID once Add returns.
                this.PRST_ID = CYREVIA.Mercury.Library.DataBase.Max.NextValue("PERSONNELTYPES", "PRST_ID");
                InsertCommand coInsert = new InsertCommand("PERSONNELTYPES");
                coInsert.Fields.Add("PRST_ID", PRST_ID, CYREVIA.Framework.DataBase.ItemType.Decimal);
                coInsert.Fields.Add("PRST_DESC", PRST_DESC);
                coInsert.Fields.Add("PRST_STATUS", PRST_STATUS);
                coInsert.Fields.Add("PRST_REGDATE", PRST_REGDATE, CYREVIA.Framework.DataBase.ItemType.Date);
                coInsert.Fields.Add("PRST_REGUSER", PRST_REGUSER);
                // Runs on its own database object, outside any caller's transaction.
                coInsert.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception exception)
            {
                // The inner exception carries the database error.
                throw new Exception("Erro ao inserir um tipo de cargo de operador", exception);
            }
        }

        public void Update()
        {
            try
            {
                // Every non-key column is written from the current properties, so unset values
                // replace stored ones.
                UpdateCommand coUpdate = new UpdateCommand("PERSONNELTYPES");
                coUpdate.Fields.Add("PRST_DESC", PRST_DESC);
                coUpdate.Fields.Add("PRST_STATUS", PRST_STATUS);
                coUpdate.Fields.Add("PRST_REGDATE", PRST_REGDATE, CYREVIA.Framework.DataBase.ItemType.Date);
                coUpdate.Fields.Add("PRST_REGUSER", PRST_REGUSER);
                // The <<PRST_ID marker is bound by the next line, which limits the update to the
                // row of this instance's id.
                coUpdate.Condition = "WHERE PRST_ID = <<PRST_ID";
                coUpdate.Conditions.Add("PRST_ID", PRST_ID, CYREVIA.Framework.DataBase.ItemType.Decimal);
                coUpdate.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception exception)
            {
                throw new Exception("Erro ao atualizar um tipo de cargo de operador", exception);
            }
        }
        #endregion

        #region Métodos Estáticos
        public static IObject[] List()
        {
            try
            {
                // Active types only (PRST_STATUS 'A'), sorted by description; only the two columns
                // that fit the two-argument constructor.
                return Base.Object.List(typeof(PersonnelTypes), new object[] { @"SELECT PRST_ID, PRST_DESC FROM PERSONNELTYPES WHERE PRST_STATUS = 'A' ORDER BY PRST_DESC" });

            }
            catch (Exception exception)
            {
                // The original exception is kept as the inner exception.
                throw new Exception("Erro ao carregar a lista de Cargos", exception);
            }
        }
        #endregion
        #region Properties

        /// <summary>
        /// Campo Chave do objeto
        /// </summary>
        [PropertyDetails("Id", VarType.Decimal, -1)]
        [PrimaryKey]
        [Attributes.ReadOnly]
        [Hidden(false, false, true)]
        public decimal PRST_ID
        {
            get
            {
                return this._PRST_ID;
            }
            set
            {
                this._PRST_ID = value;
            }
        }
        [UniLine()]
        [PropertyDetails("Descrição", VarType.String, 50)]
        [Required]
        public string PRST_DESC
        {
            get
            {
                return this._PRST_DESC;
            }
            set
            {
                this._PRST_DESC = value;
            }
        }
        /// <summary>
        /// List and CONST_PopulateCombo keep only rows whose status is 'A'. A type set to any other
        /// value drops out of those lists but can still be loaded by id.
        /// </summary>
        [PropertyDetails("Status", VarType.String, 1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.BaseStatusCollection", "DESC", "CODE")]
        public string PRST_STATUS
        {
            get
            {
                return this._PRST_STATUS;
            }
            set
            {
                this._PRST_STATUS = value;
            }
        }
        [Hidden(false, true, true)]
        [DefaultValue("REGDATE")]
        [PropertyDetails("Data Registro", VarType.DateTime, -1, InterfaceType.Date)]
        public DateTime PRST_REGDATE
        {
            get
            {
                return this._PRST_REGDATE;
            }
            set
            {
                this._PRST_REGDATE = value;
            }
        }
        [PropertyDetails("Usuário", VarType.String, 20)]
        [DefaultValue("REGUSER")]
        [Hidden(false, true, true)]
        public string PRST_REGUSER
        {
            get
            {
                return this._PRST_REGUSER;
            }
            set
            {
                this._PRST_REGUSER = value;
            }
        }
        #endregion
    }
}
