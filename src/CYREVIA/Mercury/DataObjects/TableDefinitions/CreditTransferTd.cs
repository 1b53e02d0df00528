/*
 * Describes the CREDITTRANSFER table as static metadata: its name, twenty columns as DataField
 * objects, and a sequence name. The columns fall into a header (CT_ID, CTS_CODE, CTT_ID), two
 * parallel groups of five Integer columns suffixed _ORIG and _DST, a PRV_ID column, and the
 * transfer status, value, date and registration columns. Each column pairs a private static field,
 * built once at type initialization, with a read-only property that returns that same field on
 * every read.
 */
using System;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
	public static class CreditTransferTd
	{

		public static string TableName
		{
			get { return "CREDITTRANSFER"; }
		}

		private static DataField gCT_ID = new DataField("CT_ID", DataFieldType.Integer);
		public static DataField _CT_ID
		{
    	get { return gCT_ID; }
		}
		/// <summary>
		/// CTS_CODE is Varchar, unlike the Integer CT_ID before it and CTT_ID after it.
		/// </summary>
		private static DataField gCTS_CODE = new DataField("CTS_CODE", DataFieldType.Varchar);
		public static DataField _CTS_CODE
		{
    	get { return gCTS_CODE; }
		}
		private static DataField gCTT_ID = new DataField("CTT_ID", DataFieldType.Integer);
		public static DataField _CTT_ID
		{
    	get { return gCTT_ID; }
		}
		/// <summary>
		/// The five _ORIG columns and the five _DST columns below use the same base names in the
		/// same order, all typed Integer; editing one group without the other breaks that symmetry.
		/// </summary>
		private static DataField gUSR_ID_ORIG = new DataField("USR_ID_ORIG", DataFieldType.Integer);
		public static DataField _USR_ID_ORIG
		{
    	get { return gUSR_ID_ORIG; }
		}
		private static DataField gCI_ID_ORIG = new DataField("CI_ID_ORIG", DataFieldType.Integer);
		public static DataField _CI_ID_ORIG
		{
    	get { return gCI_ID_ORIG; }
		}
		private static DataField gAPP_ISS_ID_ORIG = new DataField("APP_ISS_ID_ORIG", DataFieldType.Integer);
		public static DataField _APP_ISS_ID_ORIG
		{
    	get { return gAPP_ISS_ID_ORIG; }
		}
		private static DataField gAPP_ID_ORIG = new DataField("APP_ID_ORIG", DataFieldType.Integer);
		public static DataField _APP_ID_ORIG
		{
    	get { return gAPP_ID_ORIG; }
		}
		private static DataField gCIAPP_SEQNBR_ORIG = new DataField("CIAPP_SEQNBR_ORIG", DataFieldType.Integer);
		public static DataField _CIAPP_SEQNBR_ORIG
		{
    	get { return gCIAPP_SEQNBR_ORIG; }
		}
		private static DataField gUSR_ID_DST = new DataField("USR_ID_DST", DataFieldType.Integer);
		public static DataField _USR_ID_DST
		{
    	get { return gUSR_ID_DST; }
		}
		private static DataField gCI_ID_DST = new DataField("CI_ID_DST", DataFieldType.Integer);
		public static DataField _CI_ID_DST
		{
    	get { return gCI_ID_DST; }
		}
		private static DataField gAPP_ISS_ID_DST = new DataField("APP_ISS_ID_DST", DataFieldType.Integer);
		public static DataField _APP_ISS_ID_DST
		{
    	get { return gAPP_ISS_ID_DST; }
		}
		private static DataField gAPP_ID_DST = new DataField("APP_ID_DST", DataFieldType.Integer);
		public static DataField _APP_ID_DST
		{
    	get { return gAPP_ID_DST; }
		}
		private static DataField gCIAPP_SEQNBR_DST = new DataField("CIAPP_SEQNBR_DST", DataFieldType.Integer);
		public static DataField _CIAPP_SEQNBR_DST
		{
    	get { return gCIAPP_SEQNBR_DST; }
		}
		private static DataField gPRV_ID = new DataField("PRV_ID", DataFieldType.Integer);
		public static DataField _PRV_ID
		{
    	get { return gPRV_ID; }
		}
		/// <summary>
		/// CT_TRANSFERSTATUS is Integer, while the status columns in CivilStatusTd, CreditSeriesTd
		/// and PreInsertUsersTd are Varchar.
		/// </summary>
		private static DataField gCT_TRANSFERSTATUS = new DataField("CT_TRANSFERSTATUS", DataFieldType.Integer);
		public static DataField _CT_TRANSFERSTATUS
		{
    	get { return gCT_TRANSFERSTATUS; }
		}
		/// <summary>
		/// CT_TRANSFERDATE, CT_REGDATE and CT_EFFECTDATE are the three DateTime columns;
		/// CT_TRANSFERVALUE between them is Integer, so the transfer value is a whole number.
		/// </summary>
		private static DataField gCT_TRANSFERDATE = new DataField("CT_TRANSFERDATE", DataFieldType.DateTime);
		public static DataField _CT_TRANSFERDATE
		{
    	get { return gCT_TRANSFERDATE; }
		}
		private static DataField gCT_TRANSFERVALUE = new DataField("CT_TRANSFERVALUE", DataFieldType.Integer);
		public static DataField _CT_TRANSFERVALUE
		{
    	get { return gCT_TRANSFERVALUE; }
		}
		private static DataField gCT_REGDATE = new DataField("CT_REGDATE", DataFieldType.DateTime);
		public static DataField _CT_REGDATE
		{
    	get { return gCT_REGDATE; }
		}
		private static DataField gCT_REGUSER = new DataField("CT_REGUSER", DataFieldType.Varchar);
		public static DataField _CT_REGUSER
		{
    	get { return gCT_REGUSER; }
		}
		private static DataField gCT_EFFECTDATE = new DataField("CT_EFFECTDATE", DataFieldType.DateTime);
		public static DataField _CT_EFFECTDATE
		{
    	get { return gCT_EFFECTDATE; }
		}

		/// <summary>
		/// Returns the same text as the CT_ID column name.
		/// </summary>
		public static string SequenceName
		{
			get { return "CT_ID"; }
		}

	}
}
