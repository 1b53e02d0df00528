/*
 * Describes the STOCKTRANSFERMT table: its name, the STMT alias, nine column fields, a column list
 * and the STMT_ID key. As in StockTransferDtTd, FL_UPDONLYSTATUS is exposed by a getter but kept
 * out of TableFields. STMT_ID is also declared in StockTransferDtTd, and STT_ID is the key column
 * of StockTransferTypeTd.
 */
using System;
using CYREVIA.Framework.DataBase;
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
  public static class StockTransferMtTd
  {
    public static string TableName
    {
      get { return "STOCKTRANSFERMT"; }
    }

    public static string TableAlias
    {
      get { return "STMT"; }
    }

    private static DataField gFL_UPDONLYSTATUS = new DataField("FL_UPDONLYSTATUS", DataFieldType.Integer);
    private static DataField gSTMT_ID = new DataField("STMT_ID", DataFieldType.Integer);
    private static DataField gSTMT_STATUS = new DataField("STMT_STATUS", DataFieldType.Text);
    private static DataField gSTMT_DESC = new DataField("STMT_DESC", DataFieldType.Text);
    private static DataField gSTT_ID = new DataField("STT_ID", DataFieldType.Integer);
    private static DataField gSTMT_REGUSER = new DataField("STMT_REGUSER", DataFieldType.Text);
    private static DataField gCC_ID_ORIG = new DataField("CC_ID_ORIG", DataFieldType.Integer);
    private static DataField gSTMT_REGDATE = new DataField("STMT_REGDATE", DataFieldType.DateTime);
    private static DataField gCC_ID_DEST = new DataField("CC_ID_DEST", DataFieldType.Integer);

    public static DataField _FL_UPDONLYSTATUS
    {
      get { return gFL_UPDONLYSTATUS; }
    }

    public static DataField _STMT_ID
    {
      get { return gSTMT_ID; }
    }

    public static DataField _STMT_STATUS
    {
      get { return gSTMT_STATUS; }
    }

    public static DataField _STMT_DESC
    {
      get { return gSTMT_DESC; }
    }

    public static DataField _STT_ID
    {
      get { return gSTT_ID; }
    }

    public static DataField _STMT_REGUSER
    {
      get { return gSTMT_REGUSER; }
    }

    public static DataField _CC_ID_ORIG
    {
      get { return gCC_ID_ORIG; }
    }

    public static DataField _STMT_REGDATE
    {
      get { return gSTMT_REGDATE; }
    }

    public static DataField _CC_ID_DEST
    {
      get { return gCC_ID_DEST; }
    }

    /// <summary>
    /// Holds eight columns, every field except FL_UPDONLYSTATUS, with STMT_ID first. The list must
    /// remain below the field declarations because static initializers run in textual order.
    /// </summary>
    private static List<DataField> gTableFields = new List<DataField>() { gSTMT_ID, gSTMT_STATUS, gSTMT_DESC, gSTT_ID, gSTMT_REGUSER, gCC_ID_ORIG, gSTMT_REGDATE, gCC_ID_DEST };
    public static List<DataField> TableFields
    {
      get { return gTableFields; }
    }

    /// <summary>
    /// Single-column key. Every getter and both lists return the same shared instances on each
    /// call.
    /// </summary>
    private static readonly List<DataField> _PKFields = new List<DataField> { gSTMT_ID };
    public static List<DataField> PKFields
    {
      get { return _PKFields; }
    }
  }
}
