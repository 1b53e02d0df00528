/*
 * Describes the Pos_Receipt table with five static DataField objects, a sequence named after its
 * key PR_CODE, and shared lists of all columns and of the single-column key; no foreign-key list
 * is defined.
 */
using CYREVIA.Framework.DataBase;
using System;
using System.Collections.Generic;


namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
	public static class PosReceiptTd
	{
		#region Definitions
		public static string TableName { get { return "Pos_Receipt"; } }
    public static string SequenceName { get { return "PR_CODE"; } }


    #region DataField
		static DataField gPR_CODE       = new DataField("PR_CODE"      , DataFieldType.Integer);
		static DataField gPR_DESC       = new DataField("PR_DESC"      , DataFieldType.String);
		static DataField gPR_STATUS     = new DataField("PR_STATUS"    , DataFieldType.String);
		static DataField gPR_REGDATE    = new DataField("PR_REGDATE"   , DataFieldType.DateTime);
		static DataField gPR_REGUSER    = new DataField("PR_REGUSER"   , DataFieldType.String);
		

		#endregion


		#region Fields
		public static DataField _PR_CODE       { get { return gPR_CODE       ;   } }
    public static DataField _PR_DESC { get { return gPR_DESC; } }
    public static DataField _PR_STATUS { get { return gPR_STATUS; } }
		public static DataField _PR_REGDATE    { get { return gPR_REGDATE    ;   } }
		public static DataField _PR_REGUSER    { get { return gPR_REGUSER    ;   } }
		

#endregion

#region Lists
/// <summary>
/// Declared after the DataField fields it names, which static initialization needs: it runs in text
/// order, so the entries are already set when this list is built.
/// </summary>
static List<DataField> gTableFields = new List<DataField>()
{ 
  gPR_CODE ,
  gPR_DESC,
  gPR_STATUS ,
  gPR_REGDATE ,
  gPR_REGUSER 
};
public static List<DataField> TableFields { get { return gTableFields; } }

/// <summary>
/// Single key column, also named by SequenceName.
/// </summary>
static readonly List<DataField> _PKFields= new List<DataField>()
{
  gPR_CODE   
};
public static List<DataField> PKFields { get { return PosReceiptTd._PKFields; } }

    #endregion
#endregion

  }
}
