/*
 * Holds one row of the CARDTEMPLATES table and moves it to and from the database. The id
 * constructor runs a single-row select and passes the row to the inherited ReflectRow. The
 * seven-value constructor goes through Build, which sets the properties and also fills the
 * inherited Row. Add takes a new CTE_ID and inserts every column, while Update rewrites all
 * non-key columns of the row with the matching CTE_ID. Every database call gets its database from
 * DataBase.Instance.CreateDatabase().
 */
using System;
using System.Data;
using System.ComponentModel;

using CYREVIA.Framework.Exceptions;
using CYREVIA.Framework.DataBase;

using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.Library.DataBase;
using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Mercury.Library.Interface;
using ItemType = CYREVIA.Framework.DataBase.ItemType;


namespace CYREVIA.Mercury.Library.Class{
	/// <summary>
	/// Classe Modelo de Cartão
	/// </summary>
	[Serializable]
	[ClassDetails("Aplicação com o Template do Cartão",new string[]{"ApplicationsXCardTemplate"})]

    public sealed class CardTemplate : CYREVIA.Mercury.Library.Base.Object
	{
		#region Atributos
        private decimal _CTE_ID;
        private decimal _UT_ID;
        private string _CTE_DESC;
        private decimal _CTY_ID;
        private string _CTE_STATUS;
        private DateTime _CTE_REGDATE;
        private string _CTE_REGUSER;
		#endregion

		#region Propriedades
        // CTE_ID is marked as the primary key and read-only. Add replaces it, and Update uses it
        // only in the WHERE condition.
        [PropertyDetails("Id", VarType.Decimal, -1), Hidden(false, false, true), Attributes.ReadOnly(), PrimaryKey()]
        public decimal CTE_ID
        {
            set { _CTE_ID = value; }
            get { return _CTE_ID; }
        }

        [Required(true), PropertyDetails("Descrição", VarType.String, 50)]
        public string CTE_DESC
        {
            set { _CTE_DESC = value; }
            get { return _CTE_DESC;}
        }

        [PropertyDetails("Tipo de Cartão", VarType.Decimal, 10, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.CardTypeCollection", "CTY_DESC", "CTY_ID"), Required(true)]
        public decimal CTY_ID
        {
            set { _CTY_ID = value; }
            get { return _CTY_ID; }
        }

        [Required(true), PropertyDetails("Tipo Usuário", VarType.Decimal, 10, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.UserTypeCollection", "UT_DESC", "UT_ID")]
        public decimal UT_ID
        {
            set { _UT_ID = value; }
            get { return _UT_ID; }
        }

        [Required(true), PropertyDetails("Status", VarType.String, 10, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.BaseStatusCollection", "DESC", "CODE")]
        public string CTE_STATUS
        {
            set { _CTE_STATUS = value; }
            get { return _CTE_STATUS; }
        }

        // Add and Update send whatever CTE_REGDATE and CTE_REGUSER hold at the time of the call.
        [Hidden(false, true, true), PropertyDetails("Data Registro", VarType.DateTime, -1, InterfaceType.Date), DefaultValue("REGDATE")]
        public DateTime CTE_REGDATE
        {
            set { _CTE_REGDATE = value; }
            get { return _CTE_REGDATE; }
        }

        [Hidden(false, true, true), PropertyDetails("Usuário", VarType.String, 20), DefaultValue("REGUSER")]
        public string CTE_REGUSER
        {
            set { _CTE_REGUSER = value; }
            get { return _CTE_REGUSER; }
        }
		#endregion

        #region QUERY
        // The >>CTE_ID marker is paired by name with the CTE_ID field that the id constructor adds
        // before running the select.
        private const string QUERYCARDTEMPLATE = "SELECT CTE_ID,UT_ID,CTE_DESC,CTY_ID,CTE_STATUS,CTE_REGDATE,CTE_REGUSER FROM CARDTEMPLATES WHERE CTE_ID = >>CTE_ID";
        
        #endregion

        // Selects id and description of templates whose CTE_STATUS is 'A', the same two values the
        // (decimal, string) constructor accepts.
        public const string CONST_PopulateCombo = "SELECT CTE_ID, CTE_DESC FROM CARDTEMPLATES WHERE CTE_STATUS = 'A'";

		#region Métodos
		// Loads one template by id: the select runs once and the resulting DataRow is passed to
		// the inherited ReflectRow.
		public CardTemplate(decimal pCte_id)
		{
            SelectCommand oSelectCommand = new SelectCommand(QUERYCARDTEMPLATE);

            oSelectCommand.Fields.Add("CTE_ID", pCte_id, ItemType.Number);

            
            DataRow oDataRow = oSelectCommand.ReturnDataRow(DataBase.Instance.CreateDatabase());

            
            ReflectRow(oDataRow);

		}
        public CardTemplate(decimal pCte_id, object pUt_id, string pCte_desc, decimal pCty_id, string pCte_status, DateTime pCte_regdate, string pCte_reguser)
        {
            Build( pCte_id, pUt_id, pCte_desc, pCty_id, pCte_status, pCte_regdate, pCte_reguser);
        }
        // Sets only id and description. Other properties keep their defaults (0, null,
        // DateTime.MinValue), and Row is not touched.
        public CardTemplate(decimal pCte_id, string pCte_desc)
        {
            CTE_ID = pCte_id;
            CTE_DESC = pCte_desc;
        }
		public CardTemplate()
		{

		}

		// Sets each property, then fills the inherited Row with the raw arguments, in the same
		// order as the columns of QUERYCARDTEMPLATE. UT_ID may be DBNull: in that case the
		// property becomes 0 while Row still receives DBNull. A boxed 7 gives 7 in both.
		public void Build(decimal pCte_id, object pUt_id, string pCte_desc, decimal pCty_id, string pCte_status, DateTime pCte_regdate, string pCte_reguser)
        {
            CTE_ID = pCte_id;
            UT_ID = (pUt_id == DBNull.Value ? Convert.ToDecimal(0) : Convert.ToDecimal(pUt_id));
            CTE_DESC = pCte_desc;
            CTY_ID = pCty_id;
            CTE_STATUS = pCte_status;
            CTE_REGDATE = pCte_regdate;
            CTE_REGUSER = pCte_reguser;

            BuildRow(Row, new object[] { pCte_id, pUt_id, pCte_desc, pCty_id, pCte_status, pCte_regdate, pCte_reguser });
        }
		public void Add()
		{
			try
			{
				// The id is always taken from the next value of CTE_ID, replacing any id already
				// set, and stays on the object after the insert. A failure at any step is wrapped
				// in CYREVIAException.
				CTE_ID = Max.NextValue("CARDTEMPLATES", "CTE_ID");
				InsertCommand oInsertCommand = new InsertCommand("CARDTEMPLATES");

                oInsertCommand.Fields.Add("CTE_ID", CTE_ID, ItemType.Number);
                oInsertCommand.Fields.Add("UT_ID", UT_ID, ItemType.Number);
                oInsertCommand.Fields.Add("CTE_DESC", CTE_DESC, ItemType.String);
                oInsertCommand.Fields.Add("CTY_ID", CTY_ID, ItemType.Number);
                oInsertCommand.Fields.Add("CTE_STATUS", CTE_STATUS, ItemType.String);
                oInsertCommand.Fields.Add("CTE_REGDATE", CTE_REGDATE, ItemType.Date);
                oInsertCommand.Fields.Add("CTE_REGUSER", CTE_REGUSER);

                
				oInsertCommand.Execute(DataBase.Instance.CreateDatabase());
			}
			catch	(Exception oErro)
			{
				throw new CYREVIAException("Erro ao inserir", oErro);
			}
		}
		
		// Writes every column except the key to the row whose CTE_ID equals this object's CTE_ID.
		// The <<CTE_ID marker in Condition is paired with the entry added to Conditions, so both
		// names must match. Failures are rethrown as CYREVIAException.
		public void Update()
		{
			try
			{
				UpdateCommand oUpdateCommand = new UpdateCommand("CARDTEMPLATES");
                
                oUpdateCommand.Fields.Add("UT_ID", UT_ID, ItemType.Number);
                oUpdateCommand.Fields.Add("CTE_DESC", CTE_DESC, ItemType.String);
                oUpdateCommand.Fields.Add("CTY_ID", CTY_ID, ItemType.Number);
                oUpdateCommand.Fields.Add("CTE_STATUS", CTE_STATUS, ItemType.String);
                oUpdateCommand.Fields.Add("CTE_REGDATE", CTE_REGDATE, ItemType.Date);
                oUpdateCommand.Fields.Add("CTE_REGUSER", CTE_REGUSER, ItemType.String);

                oUpdateCommand.Condition = " where CTE_ID = <<CTE_ID";

                oUpdateCommand.Conditions.Add("CTE_ID", CTE_ID, ItemType.Number);

				oUpdateCommand.Execute(DataBase.Instance.CreateDatabase());
			}
			catch	(Exception oErro)
			{
                throw new CYREVIAException("Erro ao atualizar um Modelo de Cartão", oErro);
			}
		}
		#endregion
	}
}
