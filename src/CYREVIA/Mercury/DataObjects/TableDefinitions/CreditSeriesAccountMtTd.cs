/*
 * Describes the CREDITSERIESACCOUNTMT table as static metadata: its name, six columns as DataField
 * objects exposed through read-only properties, and two SQL text templates. Its first two columns
 * share names and types with the first two of CreditSeriesAccountDtTd.
 */
using System;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
	public static class CreditSeriesAccountMtTd
	{

		public static string TableName
		{
			get { return "CREDITSERIESACCOUNTMT"; }
		}

		private static DataField gCRS_ID = new DataField("CRS_ID", DataFieldType.Integer);
		public static DataField _CRS_ID
		{
    	get { return gCRS_ID; }
		}
		private static DataField gCSAM_TRANNBR = new DataField("CSAM_TRANNBR", DataFieldType.Integer);
		public static DataField _CSAM_TRANNBR
		{
    	get { return gCSAM_TRANNBR; }
		}
		private static DataField gCSAM_DATE = new DataField("CSAM_DATE", DataFieldType.DateTime);
		public static DataField _CSAM_DATE
		{
    	get { return gCSAM_DATE; }
		}
		private static DataField gCSAM_STATUS = new DataField("CSAM_STATUS", DataFieldType.Varchar);
		public static DataField _CSAM_STATUS
		{
    	get { return gCSAM_STATUS; }
		}
		private static DataField gCSAM_REGDATE = new DataField("CSAM_REGDATE", DataFieldType.DateTime);
		public static DataField _CSAM_REGDATE
		{
    	get { return gCSAM_REGDATE; }
		}
		private static DataField gCSAM_REGUSER = new DataField("CSAM_REGUSER", DataFieldType.Varchar);
		public static DataField _CSAM_REGUSER
		{
    	get { return gCSAM_REGUSER; }
		}


		public static string qCreditSeriesAccountMtList
		{
			get
			{
				return @" SELECT * FROM CreditSeriesAccountMt";
			}
		}
		/// <summary>
		/// Holds a {0} placeholder that must be replaced before the text is sent; like the list
		/// query above, it names the table directly rather than through TableName.
		/// </summary>
		public static string qCreditSeriesAccountMtById
		{
			get
			{
				return @" SELECT * FROM CreditSeriesAccountMt WHERE ColunaID = {0} ";
			}
		}

	}
}
