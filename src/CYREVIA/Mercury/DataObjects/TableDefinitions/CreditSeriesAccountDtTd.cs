/*
 * Describes the CREDITSERIESACCOUNTDT table as static metadata: its name, twenty-three columns as
 * DataField objects, and two SQL text templates. Each column pairs a private static field, built
 * once at type initialization from a column name and a DataFieldType, with a read-only property
 * that returns that same field on every read. Amount and balance columns are typed Integer, while
 * CSAD_CARDTYPE and the two CRYPT columns are the only Varchar ones. The query templates name the
 * table in mixed case directly rather than through TableName, so renaming the table means changing
 * both.
 */
namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
	public static class CreditSeriesAccountDtTd
	{

		public static string TableName
		{
			get { return "CREDITSERIESACCOUNTDT"; }
		}

		/// <summary>
		/// CRS_ID and CSAM_TRANNBR also appear, with the same names and types, in
		/// CreditSeriesAccountMtTd; each class builds its own DataField for them rather than
		/// sharing one.
		/// </summary>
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
		private static DataField gCSAD_SEQNBR = new DataField("CSAD_SEQNBR", DataFieldType.Integer);
		public static DataField _CSAD_SEQNBR
		{
    	get { return gCSAD_SEQNBR; }
		}
		private static DataField gAPP_ISS_ID = new DataField("APP_ISS_ID", DataFieldType.Integer);
		public static DataField _APP_ISS_ID
		{
    	get { return gAPP_ISS_ID; }
		}
		private static DataField gAPP_ID = new DataField("APP_ID", DataFieldType.Integer);
		public static DataField _APP_ID
		{
    	get { return gAPP_ID; }
		}
		private static DataField gSAMTTP_ID = new DataField("SAMTTP_ID", DataFieldType.Integer);
		public static DataField _SAMTTP_ID
		{
    	get { return gSAMTTP_ID; }
		}
		/// <summary>
		/// Declared Integer, like CSAD_BALANCE and CSAD_BALANCE_OLD below, so this description
		/// carries amounts only as whole numbers.
		/// </summary>
		private static DataField gCSAD_AMOUNT = new DataField("CSAD_AMOUNT", DataFieldType.Integer);
		public static DataField _CSAD_AMOUNT
		{
    	get { return gCSAD_AMOUNT; }
		}
		/// <summary>
		/// CSAD_CARDTYPE is Varchar, while the three CARDKEY columns that follow it are Integer.
		/// </summary>
		private static DataField gCSAD_CARDTYPE = new DataField("CSAD_CARDTYPE", DataFieldType.Varchar);
		public static DataField _CSAD_CARDTYPE
		{
    	get { return gCSAD_CARDTYPE; }
		}
		private static DataField gCSAD_CARDKEY1 = new DataField("CSAD_CARDKEY1", DataFieldType.Integer);
		public static DataField _CSAD_CARDKEY1
		{
    	get { return gCSAD_CARDKEY1; }
		}
		private static DataField gCSAD_CARDKEY2 = new DataField("CSAD_CARDKEY2", DataFieldType.Integer);
		public static DataField _CSAD_CARDKEY2
		{
    	get { return gCSAD_CARDKEY2; }
		}
		private static DataField gCSAD_CARDKEY3 = new DataField("CSAD_CARDKEY3", DataFieldType.Integer);
		public static DataField _CSAD_CARDKEY3
		{
    	get { return gCSAD_CARDKEY3; }
		}
		private static DataField gCSAD_TERMID = new DataField("CSAD_TERMID", DataFieldType.Integer);
		public static DataField _CSAD_TERMID
		{
    	get { return gCSAD_TERMID; }
		}
		private static DataField gCSAD_CTC = new DataField("CSAD_CTC", DataFieldType.Integer);
		public static DataField _CSAD_CTC
		{
    	get { return gCSAD_CTC; }
		}
		private static DataField gCSAD_TTC = new DataField("CSAD_TTC", DataFieldType.Integer);
		public static DataField _CSAD_TTC
		{
    	get { return gCSAD_TTC; }
		}
		private static DataField gCSAD_LTC = new DataField("CSAD_LTC", DataFieldType.Integer);
		public static DataField _CSAD_LTC
		{
    	get { return gCSAD_LTC; }
		}
		private static DataField gCSAD_DFLD = new DataField("CSAD_DFLD", DataFieldType.Integer);
		public static DataField _CSAD_DFLD
		{
    	get { return gCSAD_DFLD; }
		}
		private static DataField gCSAD_LVKN = new DataField("CSAD_LVKN", DataFieldType.Integer);
		public static DataField _CSAD_LVKN
		{
    	get { return gCSAD_LVKN; }
		}
		/// <summary>
		/// Together with CSAD_CARDTYPE, these two CRYPT columns are the only Varchar columns in
		/// this table; every other column is Integer.
		/// </summary>
		private static DataField gCSAD_CRYPT_SIGN = new DataField("CSAD_CRYPT_SIGN", DataFieldType.Varchar);
		public static DataField _CSAD_CRYPT_SIGN
		{
    	get { return gCSAD_CRYPT_SIGN; }
		}
		private static DataField gCSAD_CRYPT_REC = new DataField("CSAD_CRYPT_REC", DataFieldType.Varchar);
		public static DataField _CSAD_CRYPT_REC
		{
    	get { return gCSAD_CRYPT_REC; }
		}
		private static DataField gSD_ID = new DataField("SD_ID", DataFieldType.Integer);
		public static DataField _SD_ID
		{
    	get { return gSD_ID; }
		}
		private static DataField gCSAD_BALANCE = new DataField("CSAD_BALANCE", DataFieldType.Integer);
		public static DataField _CSAD_BALANCE
		{
    	get { return gCSAD_BALANCE; }
		}
		/// <summary>
		/// CSAD_BALANCE_OLD and CSAD_CTC_OLD pair by name with CSAD_BALANCE and CSAD_CTC and use
		/// the same Integer type, so a type change to one of a pair leaves the two out of step.
		/// </summary>
		private static DataField gCSAD_BALANCE_OLD = new DataField("CSAD_BALANCE_OLD", DataFieldType.Integer);
		public static DataField _CSAD_BALANCE_OLD
		{
    	get { return gCSAD_BALANCE_OLD; }
		}
		private static DataField gCSAD_CTC_OLD = new DataField("CSAD_CTC_OLD", DataFieldType.Integer);
		public static DataField _CSAD_CTC_OLD
		{
    	get { return gCSAD_CTC_OLD; }
		}


		/// <summary>
		/// Returns a fixed SQL string that selects every column of every row, with no filter and no
		/// placeholder.
		/// </summary>
		public static string qCreditSeriesAccountDtList
		{
			get
			{
				return @" SELECT * FROM CreditSeriesAccountDt";
			}
		}
		/// <summary>
		/// The {0} placeholder must be replaced with a value before the text is sent; the same
		/// unfilled string is returned on every read.
		/// </summary>
		public static string qCreditSeriesAccountDtById
		{
			get
			{
				return @" SELECT * FROM CreditSeriesAccountDt WHERE ColunaID = {0} ";
			}
		}

	}
}
