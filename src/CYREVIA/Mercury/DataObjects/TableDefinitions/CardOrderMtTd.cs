/*
 * Describes the columns of the table named "CardOrderMt" as shared DataField objects, so other
 * code can refer to a column through a static property instead of spelling its name and type. Each
 * column has one private static field, created with the column name and a DataFieldType when the
 * class is first used, and one getter that returns that same instance on every call. TableName and
 * SequenceName give the table name and a sequence name as literal strings. The class has no
 * methods and no other state, so its members can be read in any order.
 */
namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
  public static class CardOrderMtTd
  {
    #region Attributes

    /// <summary>
    /// Each string passed here matches the field name without its g prefix, and the matching
    /// property adds an underscore instead, so COM_ID is held in gCOM_ID and read through _COM_ID.
    /// </summary>
    private static DataField gCOM_ID = new DataField("COM_ID", DataFieldType.Number);
    /// <summary>
    /// COM_DATE, COM_PAYDATE, COM_LIBDATE and COM_REGDATE are the four DateTime columns,
    /// COM_RECSTAT, COM_STATUS and COM_REGUSER are the three String columns, and the other thirteen
    /// are Number.
    /// </summary>
    private static DataField gCOM_DATE = new DataField("COM_DATE", DataFieldType.DateTime);
    private static DataField gCOM_PAYDATE = new DataField("COM_PAYDATE", DataFieldType.DateTime);
    private static DataField gCOM_LIBDATE = new DataField("COM_LIBDATE", DataFieldType.DateTime);
    private static DataField gCOM_SEQNBR = new DataField("COM_SEQNBR", DataFieldType.Number);
    private static DataField gPRV_ID = new DataField("PRV_ID", DataFieldType.Number);
    private static DataField gPRVGRP_SEQNBR = new DataField("PRVGRP_SEQNBR", DataFieldType.Number);
    private static DataField gCOM_VALUE = new DataField("COM_VALUE", DataFieldType.Number);
    private static DataField gCOM_ADMINTAX = new DataField("COM_ADMINTAX", DataFieldType.Number);
    private static DataField gCOM_RECSTAT = new DataField("COM_RECSTAT", DataFieldType.String);
    private static DataField gCOM_STATUS = new DataField("COM_STATUS", DataFieldType.String);
    private static DataField gCOM_REGDATE = new DataField("COM_REGDATE", DataFieldType.DateTime);
    private static DataField gCOM_REGUSER = new DataField("COM_REGUSER", DataFieldType.String);
    private static DataField gCOM_QUANTITY = new DataField("COM_QUANTITY", DataFieldType.Number);
    private static DataField gTPS_ID = new DataField("TPS_ID", DataFieldType.Number);
    private static DataField gAT_ID = new DataField("AT_ID", DataFieldType.Number);
    private static DataField gPRVADD_SEQNBR = new DataField("PRVADD_SEQNBR", DataFieldType.Number);
    private static DataField gCOM_ADMINTAXRECHARGE = new DataField("COM_ADMINTAXRECHARGE", DataFieldType.Number);
    private static DataField gAPP_ID = new DataField("APP_ID", DataFieldType.Number);
    private static DataField gAPP_ISS_ID = new DataField("APP_ISS_ID", DataFieldType.Number);
    #endregion

    #region Propriedades

    public static string TableName
    {
      get { return "CardOrderMt"; }
    }

    /// <summary>
    /// The returned text equals the column name held in gCOM_ID, so the sequence name and the
    /// COM_ID column share one spelling. The class declares no list of key columns.
    /// </summary>
    public static string SequenceName
    {
      get { return "COM_ID"; }
    }

    /// <summary>
    /// Returns the one DataField created when the class was initialized rather than a new object,
    /// so every caller holds the same instance.
    /// </summary>
    public static DataField _COM_ID
    {
      get { return gCOM_ID; }
    }

    public static DataField _COM_DATE
    {
      get { return gCOM_DATE; }
    }

    public static DataField _COM_PAYDATE
    {
      get { return gCOM_PAYDATE; }
    }

    public static DataField _COM_LIBDATE
    {
      get { return gCOM_LIBDATE; }
    }

    public static DataField _COM_SEQNBR
    {
      get { return gCOM_SEQNBR; }
    }

    public static DataField _PRV_ID
    {
      get { return gPRV_ID; }
    }

    public static DataField _PRVGRP_SEQNBR
    {
      get { return gPRVGRP_SEQNBR; }
    }

    public static DataField _COM_VALUE
    {
      get { return gCOM_VALUE; }
    }

    public static DataField _COM_ADMINTAX
    {
      get { return gCOM_ADMINTAX; }
    }

    public static DataField _COM_RECSTAT
    {
      get { return gCOM_RECSTAT; }
    }

    public static DataField _COM_STATUS
    {
      get { return gCOM_STATUS; }
    }

    public static DataField _COM_REGDATE
    {
      get { return gCOM_REGDATE; }
    }

    public static DataField _COM_REGUSER
    {
      get { return gCOM_REGUSER; }
    }

    public static DataField _COM_QUANTITY
    {
      get { return gCOM_QUANTITY; }
    }

    public static DataField _TPS_ID
    {
      get { return gTPS_ID; }
    }

    public static DataField _AT_ID
    {
      get { return gAT_ID; }
    }

    public static DataField _PRVADD_SEQNBR
    {
      get { return gPRVADD_SEQNBR; }
    }

    public static DataField _COM_ADMINTAXRECHARGE
    {
      get { return gCOM_ADMINTAXRECHARGE; }
    }

    public static DataField _APP_ID
    {
      get { return gAPP_ID; }
    }

    public static DataField _APP_ISS_ID
    {
      get { return gAPP_ISS_ID; }
    }

    #endregion


  }
}
