/*
 * Describes the Pos_Locations table as static DataField objects. Eight columns are each built once
 * when the class initialises and exposed through a getter. Three lists group those same objects
 * into all columns, the key and the foreign keys.
 */
using CYREVIA.Framework.DataBase;
using System;
using System.Collections.Generic;


namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
	/// <summary>
	/// Column definitions for Pos_Locations. Pos_Device rows refer to it through PL_CODE.
	/// </summary>
	public static class PosLocationsTd
	{
		#region Definitions
		public static string TableName { get { return "Pos_Locations"; } }
    /// <summary>
    /// Returns PL_CODE, the name of the Integer key column declared below.
    /// </summary>
    public static string SequenceName { get { return "PL_CODE"; } }


    #region DataField
		static DataField gPL_CODE        = new DataField("PL_CODE"       , DataFieldType.Integer);
		/// <summary>
		/// LOC_CODE is a String foreign key, while the PL_CODE key is an Integer.
		/// </summary>
		static DataField gLOC_CODE       = new DataField("LOC_CODE"      , DataFieldType.String);
		static DataField gPL_SHORTDESC   = new DataField("PL_SHORTDESC"  , DataFieldType.String);
		static DataField gPL_LONGDESC    = new DataField("PL_LONGDESC"   , DataFieldType.String);
		/// <summary>
		/// PL_TYPE is a String column, like PL_STATUS, so its values are handled as text.
		/// </summary>
		static DataField gPL_TYPE        = new DataField("PL_TYPE"       , DataFieldType.String);
		static DataField gPL_STATUS      = new DataField("PL_STATUS"     , DataFieldType.String);
		/// <summary>
		/// PL_REGDATE is the only DateTime column of this table.
		/// </summary>
		static DataField gPL_REGDATE     = new DataField("PL_REGDATE"    , DataFieldType.DateTime);
		static DataField gPL_REGUSER     = new DataField("PL_REGUSER"    , DataFieldType.String);
		

		#endregion


		#region Fields
		public static DataField _PL_CODE        { get { return gPL_CODE        ;   } }
		public static DataField _LOC_CODE       { get { return gLOC_CODE       ;   } }
		public static DataField _PL_SHORTDESC   { get { return gPL_SHORTDESC   ;   } }
		public static DataField _PL_LONGDESC    { get { return gPL_LONGDESC    ;   } }
		public static DataField _PL_TYPE        { get { return gPL_TYPE        ;   } }
		public static DataField _PL_STATUS      { get { return gPL_STATUS      ;   } }
		public static DataField _PL_REGDATE     { get { return gPL_REGDATE     ;   } }
		public static DataField _PL_REGUSER     { get { return gPL_REGUSER     ;   } }
		

		#endregion

		#region Lists
		/// <summary>
		/// All eight columns in declaration order, with PL_CODE first. Code that walks the list by
		/// position sees that order. The list must stay below the field initializers, which run top
		/// to bottom, or it would hold nulls.
		/// </summary>
		static List<DataField> gTableFields = new List<DataField>()
		{
			gPL_CODE   ,
      gLOC_CODE  ,		
      gPL_SHORTDESC,		
      gPL_LONGDESC ,		
      gPL_TYPE     ,		
      gPL_STATUS   ,		
      gPL_REGDATE  ,		
      gPL_REGUSER   	
		};
		/// <summary>
		/// The getter returns the shared list, not a copy, so a change made through it affects
		/// every caller.
		/// </summary>
		public static List<DataField> TableFields { get { return gTableFields; } }

		/// <summary>
		/// PL_CODE alone forms the key.
		/// </summary>
		static readonly List<DataField> _PKFields= new List<DataField>()
		{ 
			gPL_CODE   
		};
		/// <summary>
		/// PKFields[0] is the same instance as TableFields[0] and _PL_CODE.
		/// </summary>
		public static List<DataField> PKFields { get { return PosLocationsTd._PKFields; } }

    /// <summary>
    /// LOC_CODE is the only column listed as a foreign key.
    /// </summary>
    static readonly List<DataField> _FKFields = new List<DataField>()
    {
      gLOC_CODE
    };
    /// <summary>
    /// FKFields[0] is the same object as TableFields[1] and _LOC_CODE.
    /// </summary>
    public static List<DataField> FKFields { get { return PosLocationsTd._FKFields; } }
    #endregion
		#endregion

	}
}
