/*
 * Maps rows of the INTEGRATIONDIRECTIONS table to an object. A row is loaded by id, or the values
 * are supplied through Build, which also mirrors them into the inherited Row. Add inserts all five
 * columns using the id already set on the object. Update rewrites every column except the id for
 * the matching row. List returns the active rows as objects.
 */
using System.Data;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.Library.Interface;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using ItemType = CYREVIA.Framework.DataBase.ItemType;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Descrição resumida de IntegrationDirections.
    /// </summary>

    [System.Serializable()]
    [CYREVIA.Mercury.Library.Attributes.ClassDetails("Sentido da Integração ")]
    public sealed class IntegrationDirections : CYREVIA.Mercury.Library.Base.Object
    {
        #region .: Declarations :.
        /// <summary>
        /// Backing fields for the properties below; each one maps to the INTEGRATIONDIRECTIONS
        /// column named like the field without the underscore.
        /// </summary>
        private decimal _IDR_ID;
        private string _IDR_DESC;
        private string _IDR_STATUS;
        private System.DateTime _IDR_REGDATE;
        private string _IDR_REGUSER;
        #endregion

        #region .: Peroperties :.
        /// <summary>
        /// Nothing in this class generates the id: Add inserts whatever value it holds, so the
        /// caller must set a unique one first.
        /// </summary>
        [CYREVIA.Mercury.Library.Attributes.ReadOnly]
        [CYREVIA.Mercury.Library.Attributes.PropertyDetails("Id", CYREVIA.Mercury.Library.Attributes.VarType.Decimal,-1)]
        [CYREVIA.Mercury.Library.Attributes.Hidden(false,false,true)]
        [CYREVIA.Mercury.Library.Attributes.PrimaryKey]
        public decimal IDR_ID
        {
            get { return _IDR_ID; }
            set { _IDR_ID = value; }
        }
        [CYREVIA.Mercury.Library.Attributes.PropertyDetails("Descrição", CYREVIA.Mercury.Library.Attributes.VarType.String, 20)]
        public string IDR_DESC
        {
            get { return _IDR_DESC; }
            set { _IDR_DESC = value; }
        }
        [CYREVIA.Mercury.Library.Attributes.PropertyDetails("Status", CYREVIA.Mercury.Library.Attributes.VarType.String, 1, CYREVIA.Mercury.Library.Attributes.InterfaceType.ComboBox,"CYREVIA.Mercury.Library.Collections.BaseStatusCollection","DESC","CODE")]
        public string IDR_STATUS
        {
            get { return _IDR_STATUS; }
            set { _IDR_STATUS = value; }
        }
        [CYREVIA.Mercury.Library.Attributes.Hidden(false, true, true)]
        [System.ComponentModel.DefaultValue("REGDATE")]
        [CYREVIA.Mercury.Library.Attributes.PropertyDetails("Data Registro", CYREVIA.Mercury.Library.Attributes.VarType.DateTime,-1,CYREVIA.Mercury.Library.Attributes.InterfaceType.Date)]
        public System.DateTime IDR_REGDATE
        {
            get { return _IDR_REGDATE; }
            set { _IDR_REGDATE = value; }
        }
        [CYREVIA.Mercury.Library.Attributes.PropertyDetails("Usuário", CYREVIA.Mercury.Library.Attributes.VarType.String, 20)]
        [System.ComponentModel.DefaultValue("REGUSER")]
        [CYREVIA.Mercury.Library.Attributes.Hidden(false, true, true)]
        public string IDR_REGUSER
        {
            get { return _IDR_REGUSER; }
            set { _IDR_REGUSER = value; }
        }
        #endregion

        #region .: SQL Query :.
        /// <summary>
        /// The &gt;&gt;IDR_ID marker takes its value from the IDR_ID field that the id constructor
        /// adds.
        /// </summary>
        private const string QUERYCONSTRUCTOR = @"SELECT IDR_ID,IDR_DESC,IDR_STATUS,IDR_REGDATE,IDR_REGUSER FROM INTEGRATIONDIRECTIONS WHERE IDR_ID = >>IDR_ID";
        #endregion

        #region .: Enumerations :.
        #endregion

        #region .: Const :.
        #endregion

        #region .: Constructor :.
        /// <summary>
        /// Fetches the row with this id from the default database and copies it onto the object
        /// through the inherited ReflectRow.
        /// </summary>
        public IntegrationDirections(decimal pIdr_id)
        {
            SelectCommand comando = new SelectCommand(QUERYCONSTRUCTOR);

            comando.Fields.Add("IDR_ID", pIdr_id, ItemType.Number);

            DataRow oDataRow;
            oDataRow = comando.ReturnDataRow(Library.DataBase.Instance.CreateDatabase());
            ReflectRow(oDataRow);
        }

        public IntegrationDirections(decimal pIdr_id, object pIdr_desc, string pIdr_status, System.DateTime pIdr_regdate, string pIdr_reguser)
        {
            Build(pIdr_id, pIdr_desc, pIdr_status, pIdr_regdate, pIdr_reguser);
        }

        public IntegrationDirections()
        {
        }
        #endregion

        #region .: Methods :.
        #region Constructor
        public void Build(decimal pIdr_id, object pIdr_desc, string pIdr_status, System.DateTime pIdr_regdate, string pIdr_reguser)
        {
            this.IDR_ID = pIdr_id;
            // A missing description must be DBNull.Value; a null would be passed to ToString and
            // throw.
            this.IDR_DESC = pIdr_desc == System.DBNull.Value ? "" : pIdr_desc.ToString();
            this.IDR_STATUS = pIdr_status;
            this.IDR_REGDATE = pIdr_regdate;
            this.IDR_REGUSER = pIdr_reguser;

            // Row gets the raw arguments, so a DBNull description stays DBNull there while
            // IDR_DESC is "".
            BuildRow(Row,  new object[] { pIdr_id, pIdr_desc, pIdr_status, pIdr_regdate, pIdr_reguser });
        }
        #endregion
        #region CRUD
        public void Add()
        {
            try
            {
                // Any failure is rethrown with the original exception as its inner exception.
                InsertCommand comando = new InsertCommand("INTEGRATIONDIRECTIONS");

                comando.Fields.Add("IDR_ID", this.IDR_ID, ItemType.Number);
                comando.Fields.Add("IDR_DESC", this.IDR_DESC, ItemType.String);
                comando.Fields.Add("IDR_STATUS", this.IDR_STATUS, ItemType.String);
                comando.Fields.Add("IDR_REGDATE", this.IDR_REGDATE, ItemType.Date);
                comando.Fields.Add("IDR_REGUSER", this.IDR_REGUSER, ItemType.String);

                comando.Execute(Library.DataBase.Instance.CreateDatabase());
            }
            catch (System.Exception ex)
            {
                throw new System.Exception("Erro ao atualizar",ex);
            }
        }

        public void Update()
        {
            try
            {
                // IDR_ID is only the row selector here and is never written, so the key cannot
                // change through Update.
                UpdateCommand comando = new UpdateCommand("INTEGRATIONDIRECTIONS");

                comando.Fields.Add("IDR_DESC", this.IDR_DESC, ItemType.String);
                comando.Fields.Add("IDR_STATUS", this.IDR_STATUS, ItemType.String);
                comando.Fields.Add("IDR_REGDATE", this.IDR_REGDATE, ItemType.Date);
                comando.Fields.Add("IDR_REGUSER", this.IDR_REGUSER, ItemType.String);
                // The <<IDR_ID marker takes its value from the IDR_ID entry added to Conditions
                // below.
                comando.Condition = "WHERE IDR_ID = <<IDR_ID";
                comando.Conditions.Add("IDR_ID", this.IDR_ID, ItemType.Number);
                comando.Execute(Library.DataBase.Instance.CreateDatabase());
            }
            catch (System.Exception ex)
            {
                throw new System.Exception("Erro ao inserir", ex);
            }
        }
        #endregion
        #region Methods
        /// <summary>
        /// Returns every active row (IDR_STATUS 'A') with all five columns, in whatever order the
        /// database returns them.
        /// </summary>
        public static IObject[] List()
        {
            try
            {
                return List(typeof(IntegrationDirections), "SELECT IDR_ID,IDR_DESC,IDR_STATUS,IDR_REGDATE,IDR_REGUSER FROM INTEGRATIONDIRECTIONS WHERE IDR_STATUS = 'A'");
            }
            catch (System.Exception ex)
            {
                // Errors from the query are wrapped with a message and the original exception kept
                // as inner.
                throw new System.Exception("Erro ao retornar a lista de Sentidos", ex);
            }
        }
        #endregion
        #endregion
    }
}
