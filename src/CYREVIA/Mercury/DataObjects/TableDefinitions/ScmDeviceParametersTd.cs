/*
 * Describes the Scm_DeviceParameters table as seven static DataField objects and shares them
 * singly and as column and key lists. Rows are keyed by a three-part key, and SequenceName names
 * one of its parts.
 */
using CYREVIA.Framework.DataBase;
using System;
using System.Collections.Generic;


namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
	public static class ScmDeviceParametersTd
	{
		#region Definitions
		public static string TableName { get { return "Scm_DeviceParameters"; } }
    public static string SequenceName { get { return "SDP_CODE"; } }


    #region DataField
		static DataField gSD_ID         = new DataField("SD_ID"        , DataFieldType.Integer);
		static DataField gSDP_CODE      = new DataField("SDP_CODE"     , DataFieldType.String);
		static DataField gSDP_STATUS    = new DataField("SDP_STATUS"   , DataFieldType.String);
		static DataField gSDP_DATATYPE  = new DataField("SDP_DATATYPE" , DataFieldType.String);
		static DataField gSDP_VALUE     = new DataField("SDP_VALUE"    , DataFieldType.String);
		static DataField gSDP_REGDATE   = new DataField("SDP_REGDATE"  , DataFieldType.DateTime);
		static DataField gSDP_REGUSER   = new DataField("SDP_REGUSER"  , DataFieldType.String);
		

		#endregion


		#region Fields
		public static DataField _SD_ID         { get { return gSD_ID         ;   } }
		public static DataField _SDP_CODE      { get { return gSDP_CODE      ;   } }
		public static DataField _SDP_STATUS    { get { return gSDP_STATUS    ;   } }
		public static DataField _SDP_DATATYPE  { get { return gSDP_DATATYPE  ;   } }
		public static DataField _SDP_VALUE     { get { return gSDP_VALUE     ;   } }
		public static DataField _SDP_REGDATE   { get { return gSDP_REGDATE   ;   } }
		public static DataField _SDP_REGUSER   { get { return gSDP_REGUSER   ;   } }
		

		#endregion

		#region Lists
		/// <summary>
		/// Columns in declaration order, starting with SD_ID; every entry refers to a field
		/// declared above, which static initialization in text order requires.
		/// </summary>
		static List<DataField> gTableFields = new List<DataField>()
		{ 
			gSD_ID         ,		gSDP_CODE      ,		gSDP_STATUS    ,		gSDP_DATATYPE  ,		gSDP_VALUE     ,		gSDP_REGDATE   ,		gSDP_REGUSER   
		};
		public static List<DataField> TableFields { get { return gTableFields; } }

		/// <summary>
		/// Key order differs from column order: SDP_CODE, SD_ID, SDP_DATATYPE. One SD_ID can
		/// therefore hold several rows as long as the SDP_CODE and SDP_DATATYPE pair differs, e.g.
		/// (SD_ID 3, code X, type A) and (3, X, B).
		/// </summary>
		static readonly List<DataField> _PKFields= new List<DataField>()
		{ 
			gSDP_CODE      , gSD_ID , gSDP_DATATYPE  
		};
		public static List<DataField> PKFields { get { return ScmDeviceParametersTd._PKFields; } }

		#endregion
		#endregion

	}
}
