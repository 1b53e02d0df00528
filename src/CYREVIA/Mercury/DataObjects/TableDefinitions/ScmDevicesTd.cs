/*
 * Describes the Scm_Devices table as ten static DataField objects, each read through its own
 * property, with SD_ID as both the single key and the sequence name. TableFields, PKFields and
 * FKFields hand out shared static lists; FKFields holds only SDT_ID.
 */
using CYREVIA.Framework.DataBase;
using System;
using System.Collections.Generic;


namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
	public static class ScmDevicesTd
	{
		#region Definitions
		public static string TableName { get { return "Scm_Devices"; } }
    public static string SequenceName { get { return "SD_ID"; } }


    #region DataField
		static DataField gSD_ID              = new DataField("SD_ID"             , DataFieldType.Integer);
		static DataField gSDT_ID             = new DataField("SDT_ID"            , DataFieldType.Integer);
		static DataField gSD_DESC            = new DataField("SD_DESC"           , DataFieldType.String);
		/// <summary>
		/// SD_LASTSLID is an Integer column that appears in none of the key lists.
		/// </summary>
		static DataField gSD_LASTSLID        = new DataField("SD_LASTSLID"       , DataFieldType.Integer);
		static DataField gSD_STATUS          = new DataField("SD_STATUS"         , DataFieldType.String);
		static DataField gSD_REGDATE         = new DataField("SD_REGDATE"        , DataFieldType.DateTime);
		static DataField gSD_REGUSER         = new DataField("SD_REGUSER"        , DataFieldType.String);
		/// <summary>
		/// Stored as Integer; no enum for its values is declared in this class.
		/// </summary>
		static DataField gSD_OPERATIONTYPE   = new DataField("SD_OPERATIONTYPE"  , DataFieldType.Integer);
		static DataField gSD_STARTTIME       = new DataField("SD_STARTTIME"      , DataFieldType.DateTime);
		static DataField gSD_ENDTIME         = new DataField("SD_ENDTIME"        , DataFieldType.DateTime);
		

		#endregion


		#region Fields
		public static DataField _SD_ID               { get { return gSD_ID              ; } }
		public static DataField _SDT_ID              { get { return gSDT_ID             ; } }
		public static DataField _SD_DESC             { get { return gSD_DESC            ; } }
		public static DataField _SD_LASTSLID         { get { return gSD_LASTSLID        ; } }
		public static DataField _SD_STATUS           { get { return gSD_STATUS          ; } }
		public static DataField _SD_REGDATE          { get { return gSD_REGDATE         ; } }
		public static DataField _SD_REGUSER          { get { return gSD_REGUSER         ; } }
		public static DataField _SD_OPERATIONTYPE    { get { return gSD_OPERATIONTYPE   ; } }
		public static DataField _SD_STARTTIME        { get { return gSD_STARTTIME       ; } }
		public static DataField _SD_ENDTIME          { get { return gSD_ENDTIME         ; } }

		#endregion

		#region Lists
		/// <summary>
		/// All ten columns in declaration order. Because static fields initialize top to bottom,
		/// this list must stay below the DataField declarations or it would capture nulls.
		/// </summary>
		static List<DataField> gTableFields = new List<DataField>()
		{ 
			gSD_ID  
      ,			gSDT_ID  
      ,			gSD_DESC 
      ,			gSD_LASTSLID 
      ,			gSD_STATUS 
      ,			gSD_REGDATE 
      ,			gSD_REGUSER 
      ,			gSD_OPERATIONTYPE 
      ,			gSD_STARTTIME 
      ,			gSD_ENDTIME 
		};
		public static List<DataField> TableFields { get { return gTableFields; } }

		/// <summary>
		/// SD_ID is the key; PosDeviceTd, ScmDeviceParametersTd and TransportProvidersXScmDevicesTd
		/// each declare a column of the same name.
		/// </summary>
		static readonly List<DataField> _PKFields= new List<DataField>()
		{ 
			gSD_ID   
		};
		public static List<DataField> PKFields { get { return ScmDevicesTd._PKFields; } }

    /// <summary>
    /// readonly guards only the field reference; the list object returned by FKFields can still be
    /// changed by any caller, and the change is seen by all.
    /// </summary>
    static readonly List<DataField> _FKFields = new List<DataField>()
    {
      gSDT_ID 
    };
    public static List<DataField> FKFields { get { return ScmDevicesTd._FKFields; } }
    #endregion
		#endregion

	}
}
