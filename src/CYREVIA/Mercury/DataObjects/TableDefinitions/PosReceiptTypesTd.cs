/*
 * Describes the Pos_ReceiptTypes table as six static DataField objects with a single key PRT_CODE,
 * which also gives the sequence name, and shares the column and key lists as static instances; no
 * foreign-key list is defined.
 */
using CYREVIA.Framework.DataBase;
using System;
using System.Collections.Generic;


namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
	public static class PosReceiptTypesTd
	{
		#region Definitions
		public static string TableName { get { return "Pos_ReceiptTypes"; } }
    public static string SequenceName { get { return "PRT_CODE"; } }

    #region DataField
    /// <summary>
    /// PRT_STATUS, PRT_REGDATE and PRT_REGUSER use the same column names as in PosReceiptTextTd,
    /// but each class builds its own DataField objects, so the instances differ.
    /// </summary>
    static DataField gPRT_CODE        = new DataField("PRT_CODE"       , DataFieldType.Integer);
		static DataField gPRT_SHORTDESC   = new DataField("PRT_SHORTDESC"  , DataFieldType.String);
		static DataField gPRT_LONGDESC    = new DataField("PRT_LONGDESC"   , DataFieldType.String);
		static DataField gPRT_STATUS      = new DataField("PRT_STATUS"     , DataFieldType.String);
		static DataField gPRT_REGDATE     = new DataField("PRT_REGDATE"    , DataFieldType.DateTime);
		static DataField gPRT_REGUSER     = new DataField("PRT_REGUSER"    , DataFieldType.String);

		#endregion


		#region Fields
		public static DataField _PRT_CODE        { get { return gPRT_CODE        ;   } }
		public static DataField _PRT_SHORTDESC   { get { return gPRT_SHORTDESC   ;   } }
		public static DataField _PRT_LONGDESC    { get { return gPRT_LONGDESC    ;   } }
		public static DataField _PRT_STATUS      { get { return gPRT_STATUS      ;   } }
		public static DataField _PRT_REGDATE     { get { return gPRT_REGDATE     ;   } }
		public static DataField _PRT_REGUSER     { get { return gPRT_REGUSER     ;   } }
		

		#endregion

		#region Lists
		/// <summary>
		/// Static initializers run in text order, so the DataField fields above are already set
		/// when this list is filled; the list is not readonly and is handed out as is.
		/// </summary>
		static List<DataField> gTableFields = new List<DataField>()
		{
			gPRT_CODE  ,		
			gPRT_SHORTDESC   ,		
			gPRT_LONGDESC    ,		
			gPRT_STATUS      ,		
			gPRT_REGDATE     ,		
			gPRT_REGUSER     		
		};
		public static List<DataField> TableFields { get { return gTableFields; } }

    static readonly List<DataField> _PKFields = new List<DataField>()
    {
      gPRT_CODE
    };
    public static List<DataField> PKFields { get { return _PKFields; } }

    #endregion
		#endregion

	}
}
