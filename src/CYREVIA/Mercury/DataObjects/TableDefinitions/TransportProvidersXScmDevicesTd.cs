/*
 * Describes the TransportProvidersXScm_Devices table, which links TP_ID and SD_ID values through
 * rows keyed by their own TPSD_ID, the column also named by SequenceName. Columns are static
 * DataField objects shared singly and through the column, key and foreign-key lists.
 */
using CYREVIA.Framework.DataBase;
using System;
using System.Collections.Generic;


namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
	public static class TransportProvidersXScmDevicesTd
	{
		#region Definitions
		public static string TableName { get { return "TransportProvidersXScm_Devices"; } }
    public static string SequenceName { get { return "TPSD_ID"; } }


    #region DataField
		static DataField gTPSD_ID       = new DataField("TPSD_ID"      , DataFieldType.Integer);
		static DataField gTP_ID         = new DataField("TP_ID"        , DataFieldType.Integer);
		static DataField gSD_ID         = new DataField("SD_ID"        , DataFieldType.Integer);
		/// <summary>
		/// SD_DESC, a String column with the same name as one in ScmDevicesTd, is declared here as
		/// a separate DataField and is part of TableFields.
		/// </summary>
		static DataField gSD_DESC       = new DataField("SD_DESC"      , DataFieldType.String);
		static DataField gTPSD_STATUS   = new DataField("TPSD_STATUS"  , DataFieldType.String);
		static DataField gTPSD_REGDATE  = new DataField("TPSD_REGDATE" , DataFieldType.DateTime);
		static DataField gTPSD_REGUSER  = new DataField("TPSD_REGUSER" , DataFieldType.String);
		

		#endregion


		#region Fields
		public static DataField _TPSD_ID       { get { return gTPSD_ID       ;   } }
		public static DataField _TP_ID         { get { return gTP_ID         ;   } }
		public static DataField _SD_ID         { get { return gSD_ID         ;   } }
    public static DataField _SD_DESC  { get {  return gSD_DESC ; } }
		public static DataField _TPSD_STATUS   { get { return gTPSD_STATUS   ;   } }
		public static DataField _TPSD_REGDATE  { get { return gTPSD_REGDATE  ;   } }
		public static DataField _TPSD_REGUSER  { get { return gTPSD_REGUSER  ;   } }
		

		#endregion

		#region Lists
		static List<DataField> gTableFields = new List<DataField>()
		{
			gTPSD_ID ,
			gTP_ID ,
			gSD_ID ,
      gSD_DESC,
			gTPSD_STATUS ,
			gTPSD_REGDATE ,
			gTPSD_REGUSER 
		};
		public static List<DataField> TableFields { get { return gTableFields; } }

		/// <summary>
		/// The key is the single TPSD_ID, not the TP_ID and SD_ID pair, so this class does not make
		/// the pair unique; two rows may carry the same TP_ID and SD_ID with different TPSD_ID
		/// values.
		/// </summary>
		static readonly List<DataField> _PKFields= new List<DataField>()
		{ 
			gTPSD_ID   
		};
		public static List<DataField> PKFields { get { return TransportProvidersXScmDevicesTd._PKFields; } }

    static readonly List<DataField> _FKFields = new List<DataField>()
    {
      gTP_ID ,
      gSD_ID 
    };
    public static List<DataField> FKFields { get { return TransportProvidersXScmDevicesTd._FKFields; } }
    #endregion
		#endregion

	}
}
