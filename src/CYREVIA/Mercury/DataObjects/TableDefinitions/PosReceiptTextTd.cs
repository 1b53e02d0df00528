/*
 * Describes the Pos_ReceiptText table, whose rows are keyed by PR_CODE together with PRT_LINENBR
 * and carry text, header and footer flags and style columns such as PRT_BOLD and PRT_ITALIC. Each
 * column is a static DataField read through its own property, and TableFields, PKFields and
 * FKFields group them as shared static lists. PR_CODE is both the first key part and the only
 * listed foreign key.
 */
using CYREVIA.Framework.DataBase;
using System;
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
  public static class PosReceiptTextTd
  {
    #region Definitions
    public static string TableName { get { return "Pos_ReceiptText"; } }
    /// <summary>
    /// SequenceName names only PRT_LINENBR, the second key part; PR_CODE has no sequence name in
    /// this class.
    /// </summary>
    public static string SequenceName { get { return "PRT_LINENBR"; } }


    #region DataField
    static DataField gPR_CODE = new DataField("PR_CODE", DataFieldType.Integer);
    static DataField gPRT_LINENBR = new DataField("PRT_LINENBR", DataFieldType.Integer);
    /// <summary>
    /// NEWPRT_LINENBR is an Integer column listed in TableFields but in neither key list.
    /// </summary>
    static DataField gNEWPRT_LINENBR = new DataField("NEWPRT_LINENBR", DataFieldType.Integer);
    static DataField gPRT_TEXT = new DataField("PRT_TEXT", DataFieldType.String);
    /// <summary>
    /// The header, footer and style columns are all declared String, not a boolean type.
    /// </summary>
    static DataField gPRT_HEADERFLAG = new DataField("PRT_HEADERFLAG", DataFieldType.String);
    static DataField gPRT_FOOTERFLAG = new DataField("PRT_FOOTERFLAG", DataFieldType.String);
    static DataField gPRT_SIZE = new DataField("PRT_SIZE", DataFieldType.String);
    static DataField gPRT_FONT = new DataField("PRT_FONT", DataFieldType.String);
    static DataField gPRT_BOLD = new DataField("PRT_BOLD", DataFieldType.String);
    static DataField gPRT_ITALIC = new DataField("PRT_ITALIC", DataFieldType.String);
    static DataField gPRT_UNDERLINE = new DataField("PRT_UNDERLINE", DataFieldType.String);
    static DataField gPRT_STRIKETHROUGH = new DataField("PRT_STRIKETHROUGH", DataFieldType.String);
    static DataField gPRT_STATUS = new DataField("PRT_STATUS", DataFieldType.String);
    static DataField gPRT_REGDATE = new DataField("PRT_REGDATE", DataFieldType.DateTime);
    static DataField gPRT_REGUSER = new DataField("PRT_REGUSER", DataFieldType.String);


    #endregion


    #region Fields

    public static DataField _PR_CODE { get { return gPR_CODE; } }
    public static DataField _PRT_LINENBR { get { return gPRT_LINENBR; } }
    public static DataField _NEWPRT_LINENBR { get { return gNEWPRT_LINENBR; } }
		public static DataField _PRT_TEXT { get { return gPRT_TEXT; } }
    public static DataField _PRT_HEADERFLAG { get { return gPRT_HEADERFLAG; } }
    public static DataField _PRT_FOOTERFLAG { get { return gPRT_FOOTERFLAG; } }
    public static DataField _PRT_SIZE { get { return gPRT_SIZE; } }
    public static DataField _PRT_FONT { get { return gPRT_FONT; } }
    public static DataField _PRT_BOLD { get { return gPRT_BOLD; } }
    public static DataField _PRT_ITALIC { get { return gPRT_ITALIC; } }
    public static DataField _PRT_UNDERLINE { get { return gPRT_UNDERLINE; } }
    public static DataField _PRT_STRIKETHROUGH { get { return gPRT_STRIKETHROUGH; } }
    public static DataField _PRT_STATUS { get { return gPRT_STATUS; } }
		public static DataField _PRT_REGDATE { get { return gPRT_REGDATE; } }
		public static DataField _PRT_REGUSER { get { return gPRT_REGUSER; } }


    #endregion

    #region Lists
    /// <summary>
    /// Lists all fifteen columns, with NEWPRT_LINENBR moved to the end instead of beside
    /// PRT_LINENBR; TableFields returns this non-readonly list itself.
    /// </summary>
    static List<DataField> gTableFields = new List<DataField>()
    {
      gPR_CODE,
      gPRT_LINENBR,
      gPRT_TEXT,
      gPRT_HEADERFLAG,
      gPRT_FOOTERFLAG,
      gPRT_SIZE,
      gPRT_FONT,
      gPRT_BOLD,
      gPRT_ITALIC,
      gPRT_UNDERLINE,
      gPRT_STRIKETHROUGH,
      gPRT_STATUS,
      gPRT_REGDATE,
      gPRT_REGUSER,
      gNEWPRT_LINENBR
    };
    public static List<DataField> TableFields { get { return gTableFields; } }

    /// <summary>
    /// Both parts are needed to pick one row: two rows may share PR_CODE when their PRT_LINENBR
    /// differs, for example (5, 1) and (5, 2).
    /// </summary>
    static readonly List<DataField> _PKFields = new List<DataField>()
    {
      gPR_CODE,
      gPRT_LINENBR
    };
    public static List<DataField> PKFields { get { return PosReceiptTextTd._PKFields; } }

    /// <summary>
    /// The same gPR_CODE instance sits in all three lists, so they share one object rather than
    /// equal copies.
    /// </summary>
    static readonly List<DataField> _FKFields = new List<DataField>()
    {
      gPR_CODE
    };
    public static List<DataField> FKFields { get { return PosReceiptTextTd._FKFields; } }
    #endregion
    #endregion
  }
}
