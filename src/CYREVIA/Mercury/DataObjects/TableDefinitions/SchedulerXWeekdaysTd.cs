/*
 * Describes the SCHEDULERXWEEKDAYS table: its name, the SCHWKD alias, the SEQ_SCHWKD_ID sequence
 * name, six columns, and lists of all columns and of the key.
 */
using System;
using CYREVIA.Framework.DataBase;
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
  public static class SchedulerXWeekdaysTd
  {
    public static string TableName
    {
      get { return "SCHEDULERXWEEKDAYS"; }
    }

    public static string TableAlias
    {
      get { return "SCHWKD"; }
    }

    public static string SequenceName
    {
      get { return "SEQ_SCHWKD_ID"; }
    }

    private static DataField gSCHWKD_ID = new DataField("SCHWKD_ID", DataFieldType.Integer);
    private static DataField gSCH_ID = new DataField("SCH_ID", DataFieldType.Integer);
    private static DataField gWKD_ID = new DataField("WKD_ID", DataFieldType.Integer);
    private static DataField gSCHWKD_STATUS = new DataField("SCHWKD_STATUS", DataFieldType.Text);
    private static DataField gSCHWKD_REGDATE = new DataField("SCHWKD_REGDATE", DataFieldType.DateTime);
    private static DataField gSCHWKD_REGUSER = new DataField("SCHWKD_REGUSER", DataFieldType.Text);

    public static DataField _SCHWKD_ID
    {
      get { return gSCHWKD_ID; }
    }

    public static DataField _SCH_ID
    {
      get { return gSCH_ID; }
    }

    public static DataField _WKD_ID
    {
      get { return gWKD_ID; }
    }

    public static DataField _SCHWKD_STATUS
    {
      get { return gSCHWKD_STATUS; }
    }

    public static DataField _SCHWKD_REGDATE
    {
      get { return gSCHWKD_REGDATE; }
    }

    public static DataField _SCHWKD_REGUSER
    {
      get { return gSCHWKD_REGUSER; }
    }

    /// <summary>
    /// Holds all six columns in declaration order; it must stay below the fields it references so
    /// they are already set when it is built.
    /// </summary>
    private static List<DataField> gTableFields = new List<DataField>() { gSCHWKD_ID, gSCH_ID, gWKD_ID, gSCHWKD_STATUS, gSCHWKD_REGDATE, gSCHWKD_REGUSER };
    public static List<DataField> TableFields
    {
      get { return gTableFields; }
    }

    /// <summary>
    /// Unlike the transport-provider table, the key is the single SCHWKD_ID column rather than the
    /// SCH_ID and WKD_ID pair. The key by itself therefore does not stop the same
    /// schedule-and-weekday pair from appearing in two rows with different SCHWKD_ID values.
    /// </summary>
    private static readonly List<DataField> _PKFields = new List<DataField> { gSCHWKD_ID };
    public static List<DataField> PKFields
    {
      get { return _PKFields; }
    }
  }
}
