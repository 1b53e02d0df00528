/*
 * Describes the CREDITSERIES table as static metadata: its name, seventeen columns as DataField
 * objects, and a sequence name. Each column pairs a private static field, built once at type
 * initialization from a column name and a DataFieldType, with a read-only property that returns
 * that same field on every read. Eight columns are Integer (the id, CRS_CSAMTRANNBR and six TOTAL
 * columns), four are DateTime, and the rest are Varchar.
 */
using System;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
	public static class CreditSeriesTd
	{

		public static string TableName
		{
			get { return "CREDITSERIES"; }
		}

		private static DataField gCRS_ID = new DataField("CRS_ID", DataFieldType.Integer);
		public static DataField _CRS_ID
		{
    	get { return gCRS_ID; }
		}
		private static DataField gCRS_CREDITTYPE = new DataField("CRS_CREDITTYPE", DataFieldType.Varchar);
		public static DataField _CRS_CREDITTYPE
		{
    	get { return gCRS_CREDITTYPE; }
		}
		/// <summary>
		/// CRS_CSAMTRANNBR is an Integer like CSAM_TRANNBR in the credit series account
		/// definitions, but it is declared here under its own column name with its own DataField.
		/// </summary>
		private static DataField gCRS_CSAMTRANNBR = new DataField("CRS_CSAMTRANNBR", DataFieldType.Integer);
		public static DataField _CRS_CSAMTRANNBR
		{
    	get { return gCRS_CSAMTRANNBR; }
		}
		private static DataField gCRS_STATUS = new DataField("CRS_STATUS", DataFieldType.Varchar);
		public static DataField _CRS_STATUS
		{
    	get { return gCRS_STATUS; }
		}
		private static DataField gCRS_REGDATE = new DataField("CRS_REGDATE", DataFieldType.DateTime);
		public static DataField _CRS_REGDATE
		{
    	get { return gCRS_REGDATE; }
		}
		private static DataField gCRS_REGUSER = new DataField("CRS_REGUSER", DataFieldType.Varchar);
		public static DataField _CRS_REGUSER
		{
    	get { return gCRS_REGUSER; }
		}
		/// <summary>
		/// CRS_TOTALEMITTED and the five other TOTAL columns further down are all typed Integer, so
		/// every total is kept as a whole number.
		/// </summary>
		private static DataField gCRS_TOTALEMITTED = new DataField("CRS_TOTALEMITTED", DataFieldType.Integer);
		public static DataField _CRS_TOTALEMITTED
		{
    	get { return gCRS_TOTALEMITTED; }
		}
		private static DataField gCRS_DATECREATION = new DataField("CRS_DATECREATION", DataFieldType.DateTime);
		public static DataField _CRS_DATECREATION
		{
    	get { return gCRS_DATECREATION; }
		}
		/// <summary>
		/// The active and inactive dates are two separate DateTime columns; nothing in this class
		/// ties them to CRS_STATUS or to each other.
		/// </summary>
		private static DataField gCRS_DATEACTIVE = new DataField("CRS_DATEACTIVE", DataFieldType.DateTime);
		public static DataField _CRS_DATEACTIVE
		{
    	get { return gCRS_DATEACTIVE; }
		}
		private static DataField gCRS_DATEINACTIVE = new DataField("CRS_DATEINACTIVE", DataFieldType.DateTime);
		public static DataField _CRS_DATEINACTIVE
		{
    	get { return gCRS_DATEINACTIVE; }
		}
		private static DataField gCRS_COMMENT = new DataField("CRS_COMMENT", DataFieldType.Varchar);
		public static DataField _CRS_COMMENT
		{
    	get { return gCRS_COMMENT; }
		}
		private static DataField gCRS_DESC = new DataField("CRS_DESC", DataFieldType.Varchar);
		public static DataField _CRS_DESC
		{
    	get { return gCRS_DESC; }
		}
		private static DataField gCRS_TOTALTRANSFERED = new DataField("CRS_TOTALTRANSFERED", DataFieldType.Integer);
		public static DataField _CRS_TOTALTRANSFERED
		{
    	get { return gCRS_TOTALTRANSFERED; }
		}
		private static DataField gCRS_TOTALRECHARGED = new DataField("CRS_TOTALRECHARGED", DataFieldType.Integer);
		public static DataField _CRS_TOTALRECHARGED
		{
    	get { return gCRS_TOTALRECHARGED; }
		}
		private static DataField gCRS_TOTALUSED = new DataField("CRS_TOTALUSED", DataFieldType.Integer);
		public static DataField _CRS_TOTALUSED
		{
    	get { return gCRS_TOTALUSED; }
		}
		private static DataField gCRS_TOTALREVERSED = new DataField("CRS_TOTALREVERSED", DataFieldType.Integer);
		public static DataField _CRS_TOTALREVERSED
		{
    	get { return gCRS_TOTALREVERSED; }
		}
		private static DataField gCRS_TOTALRELEASED = new DataField("CRS_TOTALRELEASED", DataFieldType.Integer);
		public static DataField _CRS_TOTALRELEASED
		{
    	get { return gCRS_TOTALRELEASED; }
		}

		/// <summary>
		/// Returns the same text as the CRS_ID column name, read from here rather than from
		/// _CRS_ID.
		/// </summary>
		public static string SequenceName
		{
			get { return "CRS_ID"; }
		}

	}
}
