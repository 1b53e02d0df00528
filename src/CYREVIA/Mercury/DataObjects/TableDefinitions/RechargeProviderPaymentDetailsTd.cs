/*
 * Column map for the RECHARGEPROVIDERPAYMENTDETAILS table. It holds only column fields, with no
 * key list, sequence or query strings.
 */
namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
	public static class RechargeProviderPaymentDetailsTd
	{

		public static string TableName
		{
			get { return "RECHARGEPROVIDERPAYMENTDETAILS"; }
		}

		/// <summary>
		/// This field has the same column name and Integer type as PRV_ID in
		/// RechargeProviderAccountMtTd.
		/// </summary>
		private static DataField gPRV_ID = new DataField("PRV_ID", DataFieldType.Integer);
		public static DataField _PRV_ID
		{
    	get { return gPRV_ID; }
		}
		private static DataField gRPAD_TRANID = new DataField("RPAD_TRANID", DataFieldType.Integer);
		public static DataField _RPAD_TRANID
		{
    	get { return gRPAD_TRANID; }
		}
		private static DataField gPM_CODE = new DataField("PM_CODE", DataFieldType.Integer);
		public static DataField _PM_CODE
		{
    	get { return gPM_CODE; }
		}
		private static DataField gPD_CODE = new DataField("PD_CODE", DataFieldType.Integer);
		public static DataField _PD_CODE
		{
    	get { return gPD_CODE; }
		}
		/// <summary>
		/// RPPD_DATA is the only VarChar column here and is carried as text as it stands.
		/// </summary>
		private static DataField gRPPD_DATA = new DataField("RPPD_DATA", DataFieldType.Varchar);
		public static DataField _RPPD_DATA
		{
    	get { return gRPPD_DATA; }
		}


	}
}
