/*
 * Describes the LOGRTYPES table as static metadata: its name, three columns as DataField objects
 * exposed through read-only properties, and a key list.
 */
using System.Collections.Generic;


namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
	public static class LogradouroTypeTd
	{

    #region TableArgs

		public static string TableName
		{
			get { return "LOGRTYPES"; }
		}
		

		private static DataField gLTR_CODE = new DataField("LTR_CODE", DataFieldType.Varchar);
			public static DataField _LTR_CODE
		{
    	get { return gLTR_CODE; }
		}
		private static DataField gLTR_ID = new DataField("LTR_ID", DataFieldType.Integer);
			public static DataField _LTR_ID
		{
    	get { return gLTR_ID; }
		}
		private static DataField gLTR_DESCRIPTION = new DataField("LTR_DESCRIPTION", DataFieldType.Varchar);
			public static DataField _LTR_DESCRIPTION 
		{
    		get { return gLTR_DESCRIPTION; }
		}	

		/// <summary>
		/// The key is the Varchar LTR_CODE, not the Integer LTR_ID. The list must stay below
		/// gLTR_CODE, and as one shared instance any edit by a caller changes the key for all.
		/// </summary>
		private static readonly List<DataField> _PKFields = new List<DataField>
		{			
			gLTR_CODE, 
		};


		public static List<DataField> PKFields
		{
			get { return _PKFields; }
		}
		#endregion
	}
}
