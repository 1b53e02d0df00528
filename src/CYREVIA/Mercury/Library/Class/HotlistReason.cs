/*
 * Maps rows of the HOTLISTREASON table to an object and back. An instance is filled in one of two
 * ways: from the database by id, through QUERYCONSTRUCTOR and the inherited ReflectRow, or from
 * supplied values through Build, which also copies those values into the inherited Row. Add takes
 * the next id from the table's highest id before inserting. Update rewrites every column except
 * the id, for the row whose HLR_ID matches. Two static helpers return active reasons, one as
 * objects filtered by type and the other as a DataTable wrapped in an OperationResult for combo
 * boxes. Each database call gets its database from an Instance.CreateDatabase call made on the
 * spot.
 */
using System;
using System.Data;
using System.Data.OleDb;
using CYREVIA.Mercury.Library;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.Library.Interface;
using CYREVIA.Framework.DataBase;

using CYREVIA.Mercury.DataObjects;
using ItemType = CYREVIA.Framework.DataBase.ItemType;



namespace CYREVIA.Mercury.Library.Class
{
	/// <summary>
	/// Descrição resumida de HotlistReason.
	/// </summary>
	[Serializable()]
    [CYREVIA.Mercury.Library.Attributes.ClassDetails("Motivos de Lista Negra")]
    public class HotlistReason : Base.Object
	{
		#region .: Declarations :.
		/// <summary>
		/// Backing fields for the properties below; Add and Update write each one to the
		/// HOTLISTREASON column whose name is the field name without the leading underscore.
		/// </summary>
		private decimal _HLR_ID;
		private string _HLR_DESC;
		private string _HLR_TYPE;
		private decimal _HLR_ACTION;
		private string _HLR_STATUS;
		private DateTime _HLR_REGDATE;
		private string _HLR_REGUSER; 
		private decimal _HLR_REACTIVATIONDAYQTY;
		#endregion

		#region .: SQL Query Constants :.
		/// <summary>
		/// Returns id and description of active rows only (HLR_STATUS 'A'), sorted by description;
		/// ListCombo runs this text.
		/// </summary>
		public const string CONST_PopulateCombo = @"SELECT HLR_ID, 
                                                           HLR_DESC 
                                                      FROM HOTLISTREASON 
                                                     WHERE HLR_STATUS = 'A' 
                                                     ORDER BY HLR_DESC";

        /// <summary>
        /// Same as CONST_PopulateCombo but also drops rows whose HLR_ACTION is 4.
        /// </summary>
        public const string CONST_PopulateComboFirst = @"SELECT HLR_ID, 
                                                           HLR_DESC 
                                                      FROM HOTLISTREASON 
                                                     WHERE HLR_STATUS = 'A'
                                                       and hlr_action <> 4 
                                                     ORDER BY HLR_DESC";

        /// <summary>
        /// Returns every row whatever its status, with no ORDER BY, so the row order is whatever
        /// the database returns.
        /// </summary>
        public const string CONST_PopulateCombo_Without_Filter = @"SELECT HLR_ID, 
                                                                          HLR_DESC 
                                                                     FROM HOTLISTREASON";
		#endregion

		#region .: SQL Query :.
		/// <summary>
		/// These private constants hold the same SQL text as the public constants of the same names
		/// above; editing one text does not change the other.
		/// </summary>
		private const string QUERY_PopulateCombo_Without_Filter = @"SELECT HLR_ID, 
                                                                           HLR_DESC 
                                                                      FROM HOTLISTREASON";

		private const string QUERY_PopulateCombo = @"SELECT HLR_ID, 
                                                            HLR_DESC 
                                                       FROM HOTLISTREASON 
                                                      WHERE HLR_STATUS = 'A' 
                                                      ORDER BY HLR_DESC";

		/// <summary>
		/// The &gt;&gt;HLR_ID marker takes its value from the field named HLR_ID that the id
		/// constructor adds to the command.
		/// </summary>
		private const string QUERYCONSTRUCTOR = @"SELECT HLR_ID,
                                                         HLR_DESC,
                                                         HLR_TYPE,
                                                         HLR_ACTION,
                                                         HLR_STATUS,
                                                         HLR_REGDATE,
                                                         HLR_REGUSER, 
                                                         HLR_REACTIVATIONDAYQTY 
                                                    FROM HOTLISTREASON 
                                                   WHERE HLR_ID = >>HLR_ID";

		/// <summary>
		/// Ids 98 and 99 are left out of the maximum, so those rows never raise the base for the
		/// next id: with ids 1, 2, 5, 98 and 99 the query gives 5.
		/// </summary>
		private const string QUERYMAXHLR_ID = @"SELECT MAX(HLR_ID) 
                                                  FROM HOTLISTREASON 
                                                 WHERE HLR_ID <> 99
                                                   AND HLR_ID <> 98";
		#endregion
		#region .: Enumerations :.
		/// <summary>
		/// Enumerador com as seleções possíveis em Select para a classe.
		/// </summary>
		public enum SelectType
		{
			PopulateCombo, PopulateCombo_Without_Filter
		}

		#endregion

		#region .: Const :.
		#endregion

		#region .: Constructor :.
		/// <summary>
		/// Construtor simplificado para os combos.
		/// </summary>
		/// <param name="pId">Id para o Combo.</param>
		/// <param name="pName">Descrição do Combo.</param>
		public HotlistReason(decimal pId,string pName)
		{
			// Sets only id and description; Build is not called, so Row is not filled and the
			// other properties keep their type defaults (null strings, 0, DateTime.MinValue).
			HLR_ID = pId;
			HLR_DESC = pName;
		}

		/// <summary>
		/// Loads one reason by id: the id is bound as a number, the matching row is fetched from
		/// the default database, and the inherited ReflectRow copies it onto this object.
		/// </summary>
		public HotlistReason(decimal pHLR_ID)
		{
			SelectCommand comando = new SelectCommand(QUERYCONSTRUCTOR);
			
			comando.Fields.Add("HLR_ID",pHLR_ID,ItemType.Number);

			DataRow oDataRow;
			oDataRow = comando.ReturnDataRow(Library.DataBase.Instance.CreateDatabase());
			ReflectRow(oDataRow);		
			return;
		}

		/// <summary>
		/// Instancia um objeto da classe HotlistReason por parâmetro.
		/// </summary>
		/// <param name="pHlr_id">O valor de Hlr_id.</param>
		/// <param name="pHlr_desc">O valor de Hlr_desc.</param>
		/// <param name="pHlr_type">O valor de Hlr_type.</param>
		/// <param name="pHlr_action">O valor de Hlr_action.</param>
		/// <param name="pHlr_status">O valor de Hlr_status.</param>
		/// <param name="pHlr_regdate">O valor de Hlr_regdate.</param>
		/// <param name="pHlr_reguser">O valor de Hlr_reguser.</param>
		public HotlistReason(decimal pHlr_id, object pHlr_desc, string pHlr_type, object pHlr_action, string pHlr_status, DateTime pHlr_regdate, string pHlr_reguser)
		{
			// The boxed 0m passes Build's decimal cast, so HLR_REACTIVATIONDAYQTY becomes 0 and
			// Row receives 0 for that column.
			Build(pHlr_id, pHlr_desc, pHlr_type, pHlr_action, pHlr_status, pHlr_regdate, pHlr_reguser, 0m);
			
		}

		/// <summary>
		/// Instancia um objeto da classe HotlistReason por parâmetro.
		/// </summary>
		/// <param name="pHlr_id">O valor de Hlr_id.</param>
		/// <param name="pHlr_desc">O valor de Hlr_desc.</param>
		/// <param name="pHlr_type">O valor de Hlr_type.</param>
		/// <param name="pHlr_action">O valor de Hlr_action.</param>
		/// <param name="pHlr_status">O valor de Hlr_status.</param>
		/// <param name="pHlr_regdate">O valor de Hlr_regdate.</param>
		/// <param name="pHlr_reguser">O valor de Hlr_reguser.</param>
		public HotlistReason(decimal pHlr_id, object pHlr_desc, string pHlr_type, object pHlr_action, string pHlr_status, DateTime pHlr_regdate, string pHlr_reguser, object pHlr_ReactivationDayQty)
		{
			// pHlr_ReactivationDayQty must be DBNull.Value or a boxed decimal, because Build
			// unboxes it with a decimal cast.
			Build(pHlr_id, pHlr_desc, pHlr_type, pHlr_action, pHlr_status, pHlr_regdate, pHlr_reguser, pHlr_ReactivationDayQty);
			
		}

		/// <summary>
		/// Construtor da classe
		/// </summary>
		public HotlistReason()
		{
		}
		#endregion

        #region .: Peroperties :.
        /// <summary>
        /// Add overwrites this value with GetNextHLR_ID, so any id set before Add is discarded.
        /// Update uses it only to find the row, never as a column to write.
        /// </summary>
        [CYREVIA.Mercury.Library.Attributes.ReadOnly]
        [CYREVIA.Mercury.Library.Attributes.Required]
        [CYREVIA.Mercury.Library.Attributes.PrimaryKey]
        [CYREVIA.Mercury.Library.Attributes.Hidden(false,false,true)]
        [CYREVIA.Mercury.Library.Attributes.PropertyDetails("Código ID", CYREVIA.Mercury.Library.Attributes.VarType.Decimal, 0)]
        public decimal HLR_ID
        {
            get { return _HLR_ID; }
            set { _HLR_ID = value; }
        }
        [CYREVIA.Mercury.Library.Attributes.Required]
        [CYREVIA.Mercury.Library.Attributes.PropertyDetails("Descrição", CYREVIA.Mercury.Library.Attributes.VarType.String,30)]
        public string HLR_DESC
        {
            get { return _HLR_DESC; }
            set { _HLR_DESC = value; }
        }
        [CYREVIA.Mercury.Library.Attributes.PropertyDetails("Tipo", CYREVIA.Mercury.Library.Attributes.VarType.String, 1, CYREVIA.Mercury.Library.Attributes.InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.BaseHotListReasonTypeCollection", "DESC", "CODE")]
        [CYREVIA.Mercury.Library.Attributes.Required]
        public string HLR_TYPE
        {
            get { return _HLR_TYPE; }
            set { _HLR_TYPE = value; }
        }
        [CYREVIA.Mercury.Library.Attributes.Required]
        [CYREVIA.Mercury.Library.Attributes.PropertyDetails("Ação", CYREVIA.Mercury.Library.Attributes.VarType.Decimal, 1, CYREVIA.Mercury.Library.Attributes.InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.BaseHotListReasonActionCollection", "DESC", "CODE")]
        public decimal HLR_ACTION
        {
            get { return _HLR_ACTION; }
            set { _HLR_ACTION = value; }
        }
        [CYREVIA.Mercury.Library.Attributes.Required]
        [CYREVIA.Mercury.Library.Attributes.PropertyDetails("Status", CYREVIA.Mercury.Library.Attributes.VarType.String, 1, CYREVIA.Mercury.Library.Attributes.InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.BaseStatusCollection", "DESC", "CODE")]
        public string HLR_STATUS
        {
            get { return _HLR_STATUS; }
            set { _HLR_STATUS = value; }
        }
        [System.ComponentModel.DefaultValue("REGDATE")]
        [CYREVIA.Mercury.Library.Attributes.Hidden(false, true, true)]
        [CYREVIA.Mercury.Library.Attributes.PropertyDetails("Data Registro", CYREVIA.Mercury.Library.Attributes.VarType.DateTime, 0, CYREVIA.Mercury.Library.Attributes.InterfaceType.Date)]
        public DateTime HLR_REGDATE
        {
            get { return _HLR_REGDATE; }
            set { _HLR_REGDATE = value; }
        }
        [System.ComponentModel.DefaultValue("REGUSER")]
        [CYREVIA.Mercury.Library.Attributes.Hidden(false, true, true)]
        [CYREVIA.Mercury.Library.Attributes.PropertyDetails("Usuário Registro", CYREVIA.Mercury.Library.Attributes.VarType.String,20)]
        public string HLR_REGUSER
        {
            get { return _HLR_REGUSER; }
            set { _HLR_REGUSER = value; }
        }
        [CYREVIA.Mercury.Library.Attributes.Required]
        [CYREVIA.Mercury.Library.Attributes.PropertyDetails("Dias reativação", CYREVIA.Mercury.Library.Attributes.VarType.Decimal, 0)]
        public decimal HLR_REACTIVATIONDAYQTY
        {
            get { return _HLR_REACTIVATIONDAYQTY; }
            set { _HLR_REACTIVATIONDAYQTY = value; }
        }

        #endregion

        #region .: Methods :.
        #region Constructor
		/// <summary>
		/// Copies the arguments into the properties, turning DBNull into "" or 0, and then mirrors
		/// the raw arguments into the inherited Row in column order.
		/// </summary>
		public void Build(decimal pHlr_id, object pHlr_desc, string pHlr_type, object pHlr_action, string pHlr_status, DateTime pHlr_regdate, string pHlr_reguser, object pHlr_ReactivationDayQty)
        {
            HLR_ID = pHlr_id;
			// A missing description must come as DBNull.Value, not null: null is not equal to
			// DBNull.Value, so it would reach ToString and throw.
			HLR_DESC = pHlr_desc ==DBNull.Value ? "" : pHlr_desc.ToString();
			HLR_TYPE = pHlr_type;
			// The cast is an unboxing cast, so a boxed int or double throws InvalidCastException;
			// only a boxed decimal or DBNull.Value is accepted.
			HLR_ACTION = pHlr_action == DBNull.Value ? 0 : (decimal)pHlr_action;
			HLR_STATUS = pHlr_status;
			HLR_REGDATE = pHlr_regdate;
			HLR_REGUSER = pHlr_reguser;
			HLR_REACTIVATIONDAYQTY = pHlr_ReactivationDayQty == DBNull.Value ? 0 : (decimal)pHlr_ReactivationDayQty;
            // Row receives the raw arguments, not the converted property values, so a DBNull
            // description stays DBNull in Row while HLR_DESC holds "".
            BuildRow(Row,  new object[] { pHlr_id, pHlr_desc, pHlr_type, pHlr_action, pHlr_status, pHlr_regdate, pHlr_reguser, pHlr_ReactivationDayQty });
        }
        #endregion
        #region CRUD
        public void Add()
        {
            try
            {
                // The new id is stored before the insert runs, so if the insert fails this object
                // still carries the id it was given.
                this.HLR_ID = GetNextHLR_ID();

                

                InsertCommand comando = new InsertCommand("HOTLISTREASON");
							   
				comando.Fields.Add("HLR_ID",this.HLR_ID,ItemType.Number);
				comando.Fields.Add("HLR_DESC",this.HLR_DESC,ItemType.String);
				comando.Fields.Add("HLR_TYPE",this.HLR_TYPE,ItemType.String);
				comando.Fields.Add("HLR_ACTION",this.HLR_ACTION,ItemType.Number);
				comando.Fields.Add("HLR_STATUS",this.HLR_STATUS,ItemType.String);
				comando.Fields.Add("HLR_REGDATE",this.HLR_REGDATE,ItemType.Date);
				comando.Fields.Add("HLR_REGUSER",this.HLR_REGUSER,ItemType.String);
				comando.Fields.Add("HLR_REACTIVATIONDAYQTY",this.HLR_REACTIVATIONDAYQTY,ItemType.Number);

			// Any failure from the id lookup or the insert is rethrown as one exception, with the
			// original kept as its inner exception.
			comando.Execute(Library.DataBase.Instance.CreateDatabase());
            }
            catch (System.Exception ex)
            {
                throw new System.Exception("Erro ao inserir",ex);
            }
        }

        public void Update()
        {
            try
            {
                // HLR_ID is not among the columns written, so an update never changes the key; it
                // only selects the row through the condition.
                UpdateCommand comando = new UpdateCommand("HOTLISTREASON");
								
				comando.Fields.Add("HLR_DESC",this.HLR_DESC,ItemType.String);
				comando.Fields.Add("HLR_TYPE",this.HLR_TYPE,ItemType.String);
				comando.Fields.Add("HLR_ACTION",this.HLR_ACTION,ItemType.Number);
				comando.Fields.Add("HLR_STATUS",this.HLR_STATUS,ItemType.String);
				comando.Fields.Add("HLR_REGDATE",this.HLR_REGDATE,ItemType.Date);
				comando.Fields.Add("HLR_REGUSER",this.HLR_REGUSER,ItemType.String);
				comando.Fields.Add("HLR_REACTIVATIONDAYQTY",this.HLR_REACTIVATIONDAYQTY,ItemType.Number);
                // The <<HLR_ID marker takes its value from the HLR_ID entry added to Conditions on
                // the next line.
                comando.Condition = "WHERE HLR_ID = <<HLR_ID";
                comando.Conditions.Add("HLR_ID", this.HLR_ID, ItemType.Number);
                comando.Execute(Library.DataBase.Instance.CreateDatabase());
            }
            catch (System.Exception e)
            {
                throw new System.Exception("Erro ao atualizar ", e);
            }
        }
        #endregion
        #region Methods
        public static IObject[] List(string pHLR_TYPE)
        {
            // Null becomes an empty type, and each single quote is doubled so the value stays
            // inside the SQL literal: O'X is sent as 'O''X'. Only active rows are returned, and
            // only id and description are selected, sorted by description.
            return List(typeof(HotlistReason), @"SELECT HLR_ID, HLR_DESC FROM HOTLISTREASON WHERE HLR_TYPE = '" + (pHLR_TYPE ?? "").Replace("'", "''") + @"' AND HLR_STATUS='A' ORDER BY HLR_DESC");
        }
        
        /// <summary>
        /// An empty table, or one holding only ids 98 and 99, gives a MAX of NULL, which is
        /// treated as 0 so the first id is 1.
        /// </summary>
        private decimal GetNextHLR_ID()
        {
            // Worked case: if the highest id other than 98 and 99 is 5, the method returns 6.
            decimal ret = 0;
            
            SelectCommand comando = new SelectCommand(QUERYMAXHLR_ID);
            // A null or a DBNull.Value from the scalar both count as 0. Any other result is
            // unboxed as a decimal.
            object max = comando.ReturnScalar(Library.DataBase.Instance.CreateDatabase());
            ret = (max == null || max == DBNull.Value) ? 0 : (decimal)max;
            ret++;
            return ret;
        }
        #endregion
        #endregion

        #region .: List :.
        /// <summary>
        /// Retorna uma lista de itens HotlistReason.
        /// </summary>
        /// <returns>Resultado da operação com a tabela de itens ativos.</returns>
        public static OperationResult ListCombo(ConnectionInfo pConnectionInfo)
        {
            System.Data.DataTable oDataTable;
            SqlQuery oSelect;
            OperationResult oOperationResult = new OperationResult();
            try
            {
                // The database comes from the given ConnectionInfo through DataObjects.Instance
                // rather than from the default Library.DataBase instance used by the other
                // methods.
                CYREVIA.Framework.DataBase.DataBase oDataBase = CYREVIA.Mercury.DataObjects.Instance.CreateDatabase(pConnectionInfo);

                //Montagem do Objeto Select
                oSelect = new SqlQuery(oDataBase, CONST_PopulateCombo);

                oDataTable = oSelect.ExecuteDataTable();
                
                oOperationResult.ReturnObject = oDataTable;
            }
            catch (System.Exception oException)
            {
                // Errors are not thrown. The caller must check OperationException, because
                // ReturnObject stays unset when the query fails.
                oOperationResult.OperationException = new SerializableException(oException);
            }
            return oOperationResult;
        }
		#endregion
	}
}
