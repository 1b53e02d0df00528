/*
 * Describes the SamTypes table by its name and eight DataField columns: an STP_ID number,
 * descriptive and status text, a registration stamp and a pair of numeric stock bounds. It offers
 * no alias, sequence name, column list or key list, so callers reach its columns only one property
 * at a time, and it needs no collection import.
 */
namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
  public static class SamTypesTd
  {
    #region ALL
    public static string TableName
    {
      get
      {
        return "SamTypes";
      }
    }
    #endregion ALL

    #region FIELDS

    /// <summary>
    /// STP_ID is the column name that the Sam definition uses as the second part of its key.
    /// </summary>
    private static DataField gSTP_ID = new DataField("STP_ID", DataFieldType.Number);
    public static DataField _STP_ID { get { return gSTP_ID; } }

    private static DataField gSTP_DESC = new DataField("STP_DESC", DataFieldType.Varchar);
    public static DataField _STP_DESC { get { return gSTP_DESC; } }

    private static DataField gSTP_INTERNAL_DESC = new DataField("STP_INTERNAL_DESC", DataFieldType.Varchar);
    public static DataField _STP_INTERNAL_DESC { get { return gSTP_INTERNAL_DESC; } }

    private static DataField gSTP_STATUS = new DataField("STP_STATUS", DataFieldType.Varchar);
    public static DataField _STP_STATUS { get { return gSTP_STATUS; } }

    private static DataField gSTP_REGDATE = new DataField("STP_REGDATE", DataFieldType.Date);
    public static DataField _STP_REGDATE { get { return gSTP_REGDATE; } }

    private static DataField gSTP_REGUSER = new DataField("STP_REGUSER", DataFieldType.Varchar);
    public static DataField _STP_REGUSER { get { return gSTP_REGUSER; } }

    /// <summary>
    /// STP_STOCKMIN and STP_STOCKMAX are plain Number columns, and this class does not relate them
    /// to each other.
    /// </summary>
    private static DataField gSTP_STOCKMIN = new DataField("STP_STOCKMIN", DataFieldType.Number);
    public static DataField _STP_STOCKMIN { get { return gSTP_STOCKMIN; } }

    private static DataField gSTP_STOCKMAX = new DataField("STP_STOCKMAX", DataFieldType.Number);
    public static DataField _STP_STOCKMAX { get { return gSTP_STOCKMAX; } }
    #endregion FIELDS

  }
}
