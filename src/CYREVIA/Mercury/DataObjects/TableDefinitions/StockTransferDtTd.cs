/*
 * Describes the STOCKTRANSFERDT table: its name, the STDT alias, eleven column fields with
 * getters, a column list and the STDT_ID key. Two of the eleven, FL_UPDONLYSTATUS and STMT_IDS,
 * are declared and exposed like the others but left out of TableFields, so they are reachable only
 * through their own properties.
 */
using System;
using CYREVIA.Framework.DataBase;
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
  public static class StockTransferDtTd
  {
    public static string TableName
    {
      get { return "STOCKTRANSFERDT"; }
    }

    public static string TableAlias
    {
      get { return "STDT"; }
    }

    private static DataField gFL_UPDONLYSTATUS = new DataField("FL_UPDONLYSTATUS", DataFieldType.Integer);
    private static DataField gSTDT_ID = new DataField("STDT_ID", DataFieldType.Integer);
    private static DataField gSL_ID_ORIG = new DataField("SL_ID_ORIG", DataFieldType.Integer);
    private static DataField gSTDT_REGDATE = new DataField("STDT_REGDATE", DataFieldType.DateTime);
    private static DataField gSL_ID_DEST = new DataField("SL_ID_DEST", DataFieldType.Integer);
    private static DataField gSTMT_ID = new DataField("STMT_ID", DataFieldType.Integer);
    private static DataField gSTDT_QTY = new DataField("STDT_QTY", DataFieldType.Integer);
    private static DataField gSTDT_REGUSER = new DataField("STDT_REGUSER", DataFieldType.Text);
    private static DataField gPRD_ID = new DataField("PRD_ID", DataFieldType.Integer);
    private static DataField gSTDT_STATUS = new DataField("STDT_STATUS", DataFieldType.Text);
    private static DataField gSTMT_IDS = new DataField("STMT_IDS", DataFieldType.Integer);

    public static DataField _FL_UPDONLYSTATUS
    {
      get { return gFL_UPDONLYSTATUS; }
    }

    public static DataField _STDT_ID
    {
      get { return gSTDT_ID; }
    }

    public static DataField _SL_ID_ORIG
    {
      get { return gSL_ID_ORIG; }
    }

    public static DataField _STDT_REGDATE
    {
      get { return gSTDT_REGDATE; }
    }

    public static DataField _SL_ID_DEST
    {
      get { return gSL_ID_DEST; }
    }

    public static DataField _STMT_ID
    {
      get { return gSTMT_ID; }
    }

    public static DataField _STDT_QTY
    {
      get { return gSTDT_QTY; }
    }

    public static DataField _STDT_REGUSER
    {
      get { return gSTDT_REGUSER; }
    }

    public static DataField _PRD_ID
    {
      get { return gPRD_ID; }
    }

    public static DataField _STDT_STATUS
    {
      get { return gSTDT_STATUS; }
    }

    public static DataField _STMT_IDS
    {
      get { return gSTMT_IDS; }
    }

    /// <summary>
    /// Holds nine of the eleven columns, with STDT_ID first. FL_UPDONLYSTATUS and STMT_IDS are
    /// absent, so iterating this list never yields them. It is one shared mutable List, so changes
    /// made through TableFields persist for all later callers.
    /// </summary>
    private static List<DataField> gTableFields = new List<DataField>() { gSTDT_ID, gSL_ID_ORIG, gSTDT_REGDATE, gSL_ID_DEST, gSTMT_ID, gSTDT_QTY, gSTDT_REGUSER, gPRD_ID, gSTDT_STATUS };
    public static List<DataField> TableFields
    {
      get { return gTableFields; }
    }

    /// <summary>
    /// The key is STDT_ID alone. STMT_ID, which StockTransferMtTd uses as its own key, is an
    /// ordinary column here.
    /// </summary>
    private static readonly List<DataField> _PKFields = new List<DataField> { gSTDT_ID };
    public static List<DataField> PKFields
    {
      get { return _PKFields; }
    }
  }
}
