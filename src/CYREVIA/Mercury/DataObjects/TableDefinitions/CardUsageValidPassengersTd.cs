/*
 * Describes the CARDUSAGEVALIDPASSENGERS table in the same way as CardUsageTd. Each column is a
 * private static DataField built once at type initialization and returned unchanged by a static
 * property with an underscore prefix. Most column names repeat CardUsageTd's, but each field here
 * is a separate DataField created by this class, not the object CardUsageTd returns. A few columns
 * appear only here, among them CU_RSN, CU_VEHID, DV_ID and UDS_ID. The class offers only TableName
 * and these descriptors: there are no query strings and no key list.
 */
using System;



namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
	
	public static class CardUsageValidPassengersTd
	{
		
		/// <summary>
		/// CUVP_ID and CUVP_WARNINGSTATUS are the only columns with this table's own CUVP_ prefix;
		/// the rest use CU_ or the short id names shared with the other table definitions.
		/// </summary>
		private static DataField gCUVP_ID = new DataField("CUVP_ID",DataFieldType.String);
		private static DataField gCUT_ID = new DataField("CUT_ID",DataFieldType.String);
		private static DataField gISS_ID = new DataField("ISS_ID",DataFieldType.String);
		private static DataField gCD_ID = new DataField("CD_ID",DataFieldType.String);
		private static DataField gCRD_SNR = new DataField("CRD_SNR",DataFieldType.String);
		private static DataField gLD_ID = new DataField("LD_ID",DataFieldType.String);
		private static DataField gLS_ID = new DataField("LS_ID",DataFieldType.String);
		private static DataField gBS_ID = new DataField("BS_ID",DataFieldType.String);
		private static DataField gAPP_ID = new DataField("APP_ID",DataFieldType.String);
		private static DataField gAPP_ISS_ID = new DataField("APP_ISS_ID",DataFieldType.String);
		private static DataField gCU_CRDINTSNR = new DataField("CU_CRDINTSNR",DataFieldType.String);
		/// <summary>
		/// CU_DATETIME, CU_PURSEADATE and CU_PURSEBDATE keep the DateTime type they have in
		/// CardUsageTd.
		/// </summary>
		private static DataField gCU_DATETIME = new DataField("CU_DATETIME",DataFieldType.DateTime);
		private static DataField gCU_PURSEUSED = new DataField("CU_PURSEUSED",DataFieldType.String);
		private static DataField gCU_PURSEADATE = new DataField("CU_PURSEADATE",DataFieldType.DateTime);
		private static DataField gCU_PURSEAVALUE = new DataField("CU_PURSEAVALUE",DataFieldType.String);
		private static DataField gCU_PURSEARSN = new DataField("CU_PURSEARSN",DataFieldType.String);
		/// <summary>
		/// Here each purse SERIE column follows its own DATE, VALUE and RSN columns, whereas
		/// CardUsageTd declares the SERIE columns far below; declaration order changes only the
		/// order of initialization, not what any property returns.
		/// </summary>
		private static DataField gCU_PURSEASERIE = new DataField("CU_PURSEASERIE",DataFieldType.String);
		private static DataField gCU_PURSEBDATE = new DataField("CU_PURSEBDATE",DataFieldType.DateTime);
		private static DataField gCU_PURSEBVALUE = new DataField("CU_PURSEBVALUE",DataFieldType.String);
		private static DataField gCU_PURSEBRSN = new DataField("CU_PURSEBRSN",DataFieldType.String);
		private static DataField gCU_PURSEBSERIE = new DataField("CU_PURSEBSERIE",DataFieldType.String);
		private static DataField gCU_AMOUNTLOAD = new DataField("CU_AMOUNTLOAD",DataFieldType.String);
		private static DataField gCU_TSN = new DataField("CU_TSN",DataFieldType.String);
		/// <summary>
		/// CU_RSN has no counterpart in CardUsageTd, which has only the purse A, purse B and
		/// CU_REC_PREVRSN columns of that kind.
		/// </summary>
		private static DataField gCU_RSN = new DataField("CU_RSN",DataFieldType.String);
		private static DataField gCU_FAREVALUE = new DataField("CU_FAREVALUE",DataFieldType.String);
		private static DataField gCU_PROMVALUE = new DataField("CU_PROMVALUE",DataFieldType.String);
		private static DataField gCU_PARTFARESEQNBR = new DataField("CU_PARTFARESEQNBR",DataFieldType.String);
		private static DataField gCU_PARTFAREVALUE = new DataField("CU_PARTFAREVALUE",DataFieldType.DateTime);
		private static DataField gCU_REC_AMOUNT = new DataField("CU_REC_AMOUNT",DataFieldType.String);
		private static DataField gCU_REC_PREVRSN = new DataField("CU_REC_PREVRSN",DataFieldType.String);
		private static DataField gCU_TPID = new DataField("CU_TPID",DataFieldType.String);
		private static DataField gCU_OPCOD = new DataField("CU_OPCOD",DataFieldType.String);
		/// <summary>
		/// CU_VEHID, DV_ID and UDS_ID are declared here but not in CardUsageTd.
		/// </summary>
		private static DataField gCU_VEHID = new DataField("CU_VEHID",DataFieldType.String);
		private static DataField gDVT_ID = new DataField("DVT_ID",DataFieldType.String);
		private static DataField gDV_ID = new DataField("DV_ID",DataFieldType.String);
		private static DataField gCU_UNIQUE_ID = new DataField("CU_UNIQUE_ID",DataFieldType.String);
		private static DataField gUDTM_ID = new DataField("UDTM_ID",DataFieldType.String);
		private static DataField gCU_CRDCHKDG = new DataField("CU_CRDCHKDG",DataFieldType.String);
		private static DataField gCUVP_WARNINGSTATUS = new DataField("CUVP_WARNINGSTATUS",DataFieldType.String);
		private static DataField gUDS_ID = new DataField("UDS_ID",DataFieldType.String);
		private static DataField gCU_SECIDENTRY = new DataField("CU_SECIDENTRY",DataFieldType.String);
		private static DataField gCU_SECIDEXIT = new DataField("CU_SECIDEXIT",DataFieldType.String);
		private static DataField gCU_PREVIEWEXITZONE = new DataField("CU_PREVIEWEXITZONE",DataFieldType.String);
		private static DataField gSWT_ID = new DataField("SWT_ID",DataFieldType.String);
		
		/// <summary>
		/// This is the only place the table name appears in this class; no query text has to be
		/// kept in step with it.
		/// </summary>
		public static string TableName
		{
			get { return "CARDUSAGEVALIDPASSENGERS"; }
		}
		
		/// <summary>
		/// Each property returns its backing field unchanged and has no setter, so repeated calls
		/// yield the same DataField.
		/// </summary>
		public static DataField _CUVP_ID
		{
			get { return gCUVP_ID; }
		}
		
		public static DataField _CUT_ID
		{
			get { return gCUT_ID; }
		}
		
		public static DataField _ISS_ID
		{
			get { return gISS_ID; }
		}
		
		public static DataField _CD_ID
		{
			get { return gCD_ID; }
		}
		
		public static DataField _CRD_SNR
		{
			get { return gCRD_SNR; }
		}
		
		public static DataField _LD_ID
		{
			get { return gLD_ID; }
		}
		
		public static DataField _LS_ID
		{
			get { return gLS_ID; }
		}
		
		public static DataField _BS_ID
		{
			get { return gBS_ID; }
		}
		
		public static DataField _APP_ID
		{
			get { return gAPP_ID; }
		}
		
		public static DataField _APP_ISS_ID
		{
			get { return gAPP_ISS_ID; }
		}
		
		public static DataField _CU_CRDINTSNR
		{
			get { return gCU_CRDINTSNR; }
		}
		
		public static DataField _CU_DATETIME
		{
			get { return gCU_DATETIME; }
		}
		
		public static DataField _CU_PURSEUSED
		{
			get { return gCU_PURSEUSED; }
		}
		
		public static DataField _CU_PURSEADATE
		{
			get { return gCU_PURSEADATE; }
		}
		
		public static DataField _CU_PURSEAVALUE
		{
			get { return gCU_PURSEAVALUE; }
		}
		
		public static DataField _CU_PURSEARSN
		{
			get { return gCU_PURSEARSN; }
		}
		
		public static DataField _CU_PURSEASERIE
		{
			get { return gCU_PURSEASERIE; }
		}
		
		public static DataField _CU_PURSEBDATE
		{
			get { return gCU_PURSEBDATE; }
		}
		
		public static DataField _CU_PURSEBVALUE
		{
			get { return gCU_PURSEBVALUE; }
		}
		
		public static DataField _CU_PURSEBRSN
		{
			get { return gCU_PURSEBRSN; }
		}
		
		public static DataField _CU_PURSEBSERIE
		{
			get { return gCU_PURSEBSERIE; }
		}
		
		public static DataField _CU_AMOUNTLOAD
		{
			get { return gCU_AMOUNTLOAD; }
		}
		
		public static DataField _CU_TSN
		{
			get { return gCU_TSN; }
		}
		
		public static DataField _CU_RSN
		{
			get { return gCU_RSN; }
		}
		
		public static DataField _CU_FAREVALUE
		{
			get { return gCU_FAREVALUE; }
		}
		
		public static DataField _CU_PROMVALUE
		{
			get { return gCU_PROMVALUE; }
		}
		
		public static DataField _CU_PARTFARESEQNBR
		{
			get { return gCU_PARTFARESEQNBR; }
		}
		
		public static DataField _CU_PARTFAREVALUE
		{
			get { return gCU_PARTFAREVALUE; }
		}
		
		public static DataField _CU_REC_AMOUNT
		{
			get { return gCU_REC_AMOUNT; }
		}
		
		public static DataField _CU_REC_PREVRSN
		{
			get { return gCU_REC_PREVRSN; }
		}
		
		public static DataField _CU_TPID
		{
			get { return gCU_TPID; }
		}
		
		public static DataField _CU_OPCOD
		{
			get { return gCU_OPCOD; }
		}
		
		public static DataField _CU_VEHID
		{
			get { return gCU_VEHID; }
		}
		
		public static DataField _DVT_ID
		{
			get { return gDVT_ID; }
		}
		
		public static DataField _DV_ID
		{
			get { return gDV_ID; }
		}
		
		public static DataField _CU_UNIQUE_ID
		{
			get { return gCU_UNIQUE_ID; }
		}
		
		public static DataField _UDTM_ID
		{
			get { return gUDTM_ID; }
		}
		
		public static DataField _CU_CRDCHKDG
		{
			get { return gCU_CRDCHKDG; }
		}
		
		public static DataField _CUVP_WARNINGSTATUS
		{
			get { return gCUVP_WARNINGSTATUS; }
		}
		
		public static DataField _UDS_ID
		{
			get { return gUDS_ID; }
		}
		
		public static DataField _CU_SECIDENTRY
		{
			get { return gCU_SECIDENTRY; }
		}
		
		public static DataField _CU_SECIDEXIT
		{
			get { return gCU_SECIDEXIT; }
		}
		
		public static DataField _CU_PREVIEWEXITZONE
		{
			get { return gCU_PREVIEWEXITZONE; }
		}
		
		/// <summary>
		/// Nothing in the class enumerates its fields, so a property like this one is the only way
		/// callers see a column; a new column needs both the private field and the property.
		/// </summary>
		public static DataField _SWT_ID
		{
			get { return gSWT_ID; }
		}
	}
}
