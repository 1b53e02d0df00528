/*
 * Describes the Scm_DeviceTypes table through static DataField objects. Five columns are each
 * created once and returned by a getter. Two lists, all columns and the key, hold those same
 * instances.
 */
using CYREVIA.Framework.DataBase;
using System;
using System.Collections.Generic;


namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
	public static class ScmDeviceTypesTd
	{
		#region Definitions
		public static string TableName { get { return "Scm_DeviceTypes"; } }
    /// <summary>
    /// Returns SDT_ID, the same name as the Integer key column. Scm_Devices rows carry SDT_ID to
    /// point at a row here.
    /// </summary>
    public static string SequenceName { get { return "SDT_ID"; } }


    #region DataField
		static DataField gSDT_ID        = new DataField("SDT_ID"       , DataFieldType.Integer);
		static DataField gSDT_DESC      = new DataField("SDT_DESC"     , DataFieldType.String);
		static DataField gSDT_STATUS    = new DataField("SDT_STATUS"   , DataFieldType.String);
		static DataField gSDT_REGDATE   = new DataField("SDT_REGDATE"  , DataFieldType.DateTime);
		static DataField gSDT_REGUSER   = new DataField("SDT_REGUSER"  , DataFieldType.String);
		

		#endregion


		#region Fields
		public static DataField _SDT_ID        { get { return gSDT_ID        ;   } }
		public static DataField _SDT_DESC      { get { return gSDT_DESC      ;   } }
		public static DataField _SDT_STATUS    { get { return gSDT_STATUS    ;   } }
		public static DataField _SDT_REGDATE   { get { return gSDT_REGDATE   ;   } }
		public static DataField _SDT_REGUSER   { get { return gSDT_REGUSER   ;   } }
		

		#endregion

		#region Lists
		/// <summary>
		/// Columns in declaration order. The list must stay below the field initializers, which run
		/// top to bottom, or it would hold nulls.
		/// </summary>
		static List<DataField> gTableFields = new List<DataField>()
		{ 
			gSDT_ID        ,
      gSDT_DESC      ,		
      gSDT_STATUS    ,		
      gSDT_REGDATE   ,		
      gSDT_REGUSER   		
		};
		public static List<DataField> TableFields { get { return gTableFields; } }

		/// <summary>
		/// SDT_ID alone forms the key, and no FKFields list is defined for this table.
		/// </summary>
		static readonly List<DataField> _PKFields= new List<DataField>()
		{ 
			gSDT_ID   
		};
		public static List<DataField> PKFields { get { return ScmDeviceTypesTd._PKFields; } }

    #endregion
		#endregion

	}
}
