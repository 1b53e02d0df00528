/*
 * Describes the CITIES table as static DataField descriptors plus TableName, in the same pattern
 * as the other table definitions, with no query strings or key list.
 */
using System;



namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
	
	public static class CitiesTd
	{
		
		/// <summary>
		/// CIT_ID is the only column typed String; every other column here, including REG_ID and
		/// SUBREG_ID, is typed Varchar.
		/// </summary>
		private static DataField gCIT_ID = new DataField("CIT_ID",DataFieldType.String);
		private static DataField gCIT_DESC = new DataField("CIT_DESC",DataFieldType.Varchar);
		private static DataField gST_CODE = new DataField("ST_CODE",DataFieldType.Varchar);
		private static DataField gCIT_EXTERNALCODE = new DataField("CIT_EXTERNALCODE",DataFieldType.Varchar);
		private static DataField gCIT_PRINTDESC = new DataField("CIT_PRINTDESC",DataFieldType.Varchar);
		private static DataField gREG_ID = new DataField("REG_ID",DataFieldType.Varchar);
		private static DataField gSUBREG_ID = new DataField("SUBREG_ID",DataFieldType.Varchar);
		
		public static string TableName
		{
			get { return "CITIES"; }
		}
		
		public static DataField _CIT_ID
		{
			get { return gCIT_ID; }
		}
		
		public static DataField _CIT_DESC
		{
			get { return gCIT_DESC; }
		}
		
		public static DataField _ST_CODE
		{
			get { return gST_CODE; }
		}
		
		public static DataField _CIT_EXTERNALCODE
		{
			get { return gCIT_EXTERNALCODE; }
		}
		
		public static DataField _CIT_PRINTDESC
		{
			get { return gCIT_PRINTDESC; }
		}
		
		public static DataField _REG_ID
		{
			get { return gREG_ID; }
		}
		
		public static DataField _SUBREG_ID
		{
			get { return gSUBREG_ID; }
		}
	}
}
