/*
 * Loads and holds one application of a card design, with its short and long descriptions and an
 * optional link to a card template. The two-argument constructor runs QUERYAPPLICATIONCOMBO with
 * CD_ID and CTE_ID filled in and passes the returned row to the inherited ReflectRow. The
 * six-argument constructor and Build fill the fields and the inherited Row from values already in
 * hand. CTE_ID is kept as an object so that a database null can be carried, and it reads back as 0
 * when no template value was set.
 */
using System;
using System.Data;
using System.ComponentModel;

using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.Library.Attributes;
using ItemType = CYREVIA.Framework.DataBase.ItemType;

namespace CYREVIA.Mercury.Library.Class
{
	/// <summary>
	/// Description of the Class ApplicationCombo.
	/// </summary>
	[Serializable]
	public sealed class ApplicationCombo : Base.Object
	{
		public enum SelectType
		{
			ApplicationCombo_Reduced,
		}
		/// <summary>
		/// The RIGHT OUTER JOIN keeps every application of design CD_ID. The WHERE keeps the ones
		/// linked to template CTE_ID plus the ones with no template link (T.CTE_ID is NULL). The
		/// join matches on APP_ID and ISS_ID only, so with CTE_ID 7 an application linked only to
		/// template 5 is dropped, while an application linked to no template appears for any
		/// CTE_ID.
		/// </summary>
		public const string CONST_ApplicationCombo_Reduced = "SELECT APP_DESCSHORT, D.ISS_ID, D.APP_ID\r\n" + 
		                                        "                                        FROM CARDTEMPLATESXAPPLICATIONS T RIGHT OUTER JOIN CARDDESIGNXAPPLICATIONS D ON\r\n" + 
		                                        "\t\t\t\t\t\t\t\t\t         T.APP_ID = D.APP_ID AND T.ISS_ID = D.ISS_ID\r\n " + 
		                                        "\t\t\t\t\t\t\t            INNER JOIN APPLICATIONS A ON\r\n" + 
		                                        "\t   \t\t\t\t\t\t\t\t\t     A.APP_ID = D.APP_ID and A.ISS_ID = D.ISS_ID\r\n" + 
		                                        "\t\t\t\t\t\t\t            WHERE D.CD_ID = >>CD_ID AND (T.CTE_ID is NULL OR T.CTE_ID = >>CTE_ID)";
		/// <summary>
		/// Private copy with the same SQL text as CONST_ApplicationCombo_Reduced.
		/// </summary>
		private const string QUERY_ApplicationCombo_Reduced = "SELECT APP_DESCSHORT, D.ISS_ID, D.APP_ID\r\n" + 
		                                                                    "                                        FROM CARDTEMPLATESXAPPLICATIONS T RIGHT OUTER JOIN CARDDESIGNXAPPLICATIONS D ON\r\n" + 
		                                                                    "\t\t\t\t\t\t\t\t\t         T.APP_ID = D.APP_ID AND T.ISS_ID = D.ISS_ID\r\n " + 
		                                                                    "\t\t\t\t\t\t\t            INNER JOIN APPLICATIONS A ON\r\n" + 
		                                                                    "\t   \t\t\t\t\t\t\t\t\t     A.APP_ID = D.APP_ID and A.ISS_ID = D.ISS_ID\r\n" + 
		
		                                                                    "\t\t\t\t\t\t\t            WHERE D.CD_ID = >>CD_ID AND (T.CTE_ID is NULL OR T.CTE_ID = >>CTE_ID)";

		/// <summary>
		/// Here the WHERE requires T.CTE_ID = &gt;&gt;CTE_ID, which rejects the null-extended rows
		/// of the outer join, so only applications actually linked to the given template are
		/// returned.
		/// </summary>
		private const string QUERYAPPLICATIONCOMBO = "SELECT \r\n" + 
			"\t\t\t\t\t\t\t\t   T.CTE_ID,\r\n" + 
			"\t\t\t\t\t\t\t\t   D.CD_ID,\r\n" + 
			"\t\t\t\t\t\t\t\t   D.APP_ID,\r\n" + 
			"\t\t\t\t\t\t\t\t   A.APP_DESCSHORT,\r\n" + 
			"\t\t\t\t\t\t\t\t   A.APP_DESCLONG,\r\n" +
			"                                   D.ISS_ID\r\n" + 
			"\t\t\t\t\t\t\tFROM\r\n" + 
			"\t\t\t\t\t\t\t\t   CARDTEMPLATESXAPPLICATIONS T RIGHT OUTER JOIN CARDDESIGNXAPPLICATIONS D ON\r\n" + 
			"\t\t\t\t\t\t\t\t\t   T.APP_ID = D.APP_ID AND T.ISS_ID = D.ISS_ID\r\n" + 
			"\r\n" + 
			"\t\t\t\t\t\t\t\t   INNER JOIN APPLICATIONS A ON\r\n" + 
			"\t   \t\t\t\t\t\t\t\t\t A.APP_ID = D.APP_ID and A.ISS_ID = D.ISS_ID\r\n" + 
			"\t\t\t\t\t\t\t\t\t   \r\n" + 
			"\t\t\t\t\t\t\tWHERE D.CD_ID = >>CD_ID AND T.CTE_ID = >>CTE_ID";

		#region Private Variables
			
		/// <summary>
		/// Declared as object rather than decimal so that it can stay null when Build receives
		/// DBNull.Value.
		/// </summary>
		private object _CTE_ID;
		private decimal _CD_ID;
		private decimal _APP_ID;
		private string  _APP_DESCSHORT;
		private string  _APP_DESCLONG;
		private decimal _ISS_ID;
		#endregion Private Variables
		
		#region Constructors
		/// <summary>
		/// Constroi o objeto com todos os parametros necessários
		/// </summary>
		public ApplicationCombo(decimal pCte_id, decimal pCd_id)
		{
			// CD_ID and CTE_ID are added under the same names as the >>CD_ID and >>CTE_ID
			// placeholders in the query, both as numbers.
			SelectCommand lCommand = new SelectCommand(QUERYAPPLICATIONCOMBO);
			lCommand.Fields.Add("CD_ID",pCd_id,ItemType.Number);
			lCommand.Fields.Add("CTE_ID",pCte_id,ItemType.Number);
			DataRow lDataRow = lCommand.ReturnDataRow(DataBase.Instance.CreateDatabase());
			ReflectRow(lDataRow);
		}
		
		public ApplicationCombo(object pCte_id, decimal pCd_id, decimal pApp_id, string pApp_descshort, string pApp_desclong, decimal pIss_id)
		{
			Build(pCte_id, pCd_id, pApp_id, pApp_descshort, pApp_desclong, pIss_id);
		}
		
		public void Build(object pCte_id, decimal pCd_id, decimal pApp_id, string pApp_descshort, string pApp_desclong, decimal pIss_id)
		{
			// A DBNull template id is not stored, so on a new object _CTE_ID stays null. On an
			// object that was already built, the earlier template id is kept. The raw value,
			// DBNull included, still goes to BuildRow below.
			if (pCte_id != DBNull.Value)
				_CTE_ID = pCte_id;
			_CD_ID = pCd_id;
			_APP_ID = pApp_id;
			_APP_DESCSHORT = pApp_descshort;
			_APP_DESCLONG = pApp_desclong;
			_ISS_ID = pIss_id;
			// The values go to BuildRow in the same order as the parameters: CTE_ID, CD_ID,
			// APP_ID, short description, long description, ISS_ID.
			BuildRow(Row,new object[]{pCte_id, pCd_id, pApp_id, pApp_descshort, pApp_desclong,pIss_id});
		}

		public ApplicationCombo()
		{
			
		}
		#endregion Constructors
		
		#region Properties

		[Hidden(false,false,false)]
		[PropertyDetails("ID do Template",VarType.Decimal,4)]
		public decimal CTE_ID
		{
			get { 
				// Example: after Build(DBNull.Value, 3, 10, ...) on a new object this returns 0,
				// and after Build(12m, ...) it returns 12.
				if (_CTE_ID == null) 
					return 0;
				return Convert.ToDecimal(_CTE_ID);}
			set { _CTE_ID = value; }
		}
		
		[Hidden(false,false,false)]
		[PropertyDetails("ID do Design",VarType.Decimal,4)]
		public decimal CD_ID
		{
			get { return _CD_ID; }
			set { _CD_ID = value; }
		}

		[PropertyDetails("ID da Aplicação",VarType.Decimal,4)]
		[Hidden(false,false,false)]
		public decimal APP_ID
		{
			get { return _APP_ID; }
			set { _APP_ID = value; }
		}

		[Hidden(false,false,false)]
		[PropertyDetails("Desc. Curta",VarType.String,50)]
		public string APP_DESCSHORT
		{
			get { return _APP_DESCSHORT; }
			set { _APP_DESCSHORT = value; }
		}
		
		[PropertyDetails("Desc. Longa",VarType.String,50)]
		[Hidden(false,false,false)]
		public string APP_DESCLONG
		{
			get { return _APP_DESCLONG; }
			set { _APP_DESCLONG = value; }
		}
		
		[PropertyDetails("Desc. Longa",VarType.String,50)]
		[Hidden(false,false,false)]
		public decimal ISS_ID
		{
			get { return _ISS_ID; }
			set { _ISS_ID = value; }
		}

		#endregion Properties
	}

}
