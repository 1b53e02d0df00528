/*
 * Describes the CIVILSTATUSES table as static metadata: its name, five columns each held as a
 * DataField built once from a column name and a DataFieldType, and a key list holding only CS_ID.
 * Callers read the properties; nothing here touches a database.
 */
using System;
using System.Collections.Generic;


namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
	public static class CivilStatusTd
	{

    #region TableArgs

		public static string TableName
		{
			get { return "CIVILSTATUSES"; }
		}
		

		private static DataField gCS_ID = new DataField("CS_ID", DataFieldType.Integer);
			public static DataField _CS_ID
		{
    	get { return gCS_ID; }
		}
		private static DataField gCS_DESC = new DataField("CS_DESC", DataFieldType.Varchar);
			public static DataField _CS_DESC
		{
    	get { return gCS_DESC; }
		}
		private static DataField gCS_STATUS = new DataField("CS_STATUS", DataFieldType.Varchar);
			public static DataField _CS_STATUS 
		{
    		get { return gCS_STATUS; }
		}
		private static DataField gCS_REGDATE = new DataField("CS_REGDATE", DataFieldType.DateTime);
		public static DataField _CS_REGDATE 
		{
    		get { return gCS_REGDATE; }
		}
		private static DataField gCS_REGUSER = new DataField("CS_REGUSER", DataFieldType.Varchar);
		public static DataField _CS_REGUSER 
		{
    		get { return gCS_REGUSER; }
		}		

		/// <summary>
		/// Static field initializers run in textual order, so this list must stay below gCS_ID or
		/// it would capture the field before it is assigned. PKFields hands out this one instance,
		/// so a caller that edits it changes the key for every other caller.
		/// </summary>
		private static readonly List<DataField> _PKFields = new List<DataField>
		{			
			gCS_ID, 
		};


		public static List<DataField> PKFields
		{
			get { return _PKFields; }
		}
		#endregion
	}
}
