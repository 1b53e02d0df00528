/*
 * Describes the SCHEDULER table: its name, SCH alias, the SEQ_SCH_ID sequence, fourteen typed
 * columns, the column list and the single-column key, plus a SyncStatus enum for synchronization
 * states. The columns are static DataField objects built once in declaration order. Their getters
 * and the two list properties return those same shared instances, so callers never get copies.
 */
using System;
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
  public static class SchedulerTd
  {
    /// <summary>
    /// Each member's value is a character code, so casting through char gives a one-letter code;
    /// for example, (char)(int)SyncStatus.Error is 'E'. The Description attribute separately holds
    /// a Portuguese label.
    /// </summary>
    public enum SyncStatus
    {
      [System.ComponentModel.Description("Sincronizado")]
      Synchronized = 89, //ASCII - Y

      [System.ComponentModel.Description("Aguardando")]
      Waiting = 87, //ASCII - W

      [System.ComponentModel.Description("Erro")]
      Error = 69 //ASCII - E
    }

    public static string TableName
    {
      get { return "SCHEDULER"; }
    }

    public static string TableAlias
    {
      get { return "SCH"; }
    }

    public static string SequenceName
    {
      get { return "SEQ_SCH_ID"; }
    }

    private static DataField gSCH_ID = new DataField("SCH_ID", DataFieldType.Integer);
    private static DataField gSCHT_ID = new DataField("SCHT_ID", DataFieldType.Integer);
    private static DataField gSCH_DESC = new DataField("SCH_DESC", DataFieldType.Text);
    private static DataField gSCHPRC_ID = new DataField("SCHPRC_ID", DataFieldType.Integer);
    private static DataField gSCH_STATUS = new DataField("SCH_STATUS", DataFieldType.Text);
    private static DataField gSCH_SCHEDULETIME = new DataField("SCH_SCHEDULETIME", DataFieldType.DateTime);
    private static DataField gSCH_SCHEDULEDAYS = new DataField("SCH_SCHEDULEDAYS", DataFieldType.Text);
    private static DataField gSCH_COMMENT = new DataField("SCH_COMMENT", DataFieldType.Text);
    private static DataField gSCH_COMMAND = new DataField("SCH_COMMAND", DataFieldType.Text);
    private static DataField gSCH_SYNCSTATUS = new DataField("SCH_SYNCSTATUS", DataFieldType.Text);
    private static DataField gSCH_SYNCDATE = new DataField("SCH_SYNCDATE", DataFieldType.DateTime);
    private static DataField gSCH_REGDATE = new DataField("SCH_REGDATE", DataFieldType.DateTime);
    private static DataField gSCH_REGUSER = new DataField("SCH_REGUSER", DataFieldType.Text);
    private static DataField gSCH_PARAMETERSLIST = new DataField("SCH_PARAMETERSLIST", DataFieldType.Text);

    public static DataField _SCH_ID
    {
      get { return gSCH_ID; }
    }

    public static DataField _SCHT_ID
    {
      get { return gSCHT_ID; }
    }

    public static DataField _SCH_DESC
    {
      get { return gSCH_DESC; }
    }

    public static DataField _SCHPRC_ID
    {
      get { return gSCHPRC_ID; }
    }

    public static DataField _SCH_STATUS
    {
      get { return gSCH_STATUS; }
    }

    public static DataField _SCH_SCHEDULETIME
    {
      get { return gSCH_SCHEDULETIME; }
    }

    public static DataField _SCH_SCHEDULEDAYS
    {
      get { return gSCH_SCHEDULEDAYS; }
    }

    public static DataField _SCH_COMMENT
    {
      get { return gSCH_COMMENT; }
    }

    public static DataField _SCH_COMMAND
    {
      get { return gSCH_COMMAND; }
    }

    public static DataField _SCH_SYNCSTATUS
    {
      get { return gSCH_SYNCSTATUS; }
    }

    public static DataField _SCH_SYNCDATE
    {
      get { return gSCH_SYNCDATE; }
    }

    public static DataField _SCH_REGDATE
    {
      get { return gSCH_REGDATE; }
    }

    public static DataField _SCH_REGUSER
    {
      get { return gSCH_REGUSER; }
    }

    public static DataField _SCH_PARAMETERSLIST
    {
      get { return gSCH_PARAMETERSLIST; }
    }

    /// <summary>
    /// All fourteen columns appear here, but not in declaration order: SCH_DESC precedes SCHT_ID,
    /// SCH_REGUSER precedes SCH_REGDATE, and SCH_COMMAND precedes SCH_COMMENT. Anything that pairs
    /// values with this list by position must follow this order; for example, index 1 is SCH_DESC.
    /// The list must stay below the fields because static initializers run in textual order.
    /// </summary>
    private static List<DataField> gTableFields = new List<DataField>() { gSCH_ID, gSCH_DESC, gSCHT_ID, gSCHPRC_ID, gSCH_STATUS, gSCH_SCHEDULETIME, gSCH_SCHEDULEDAYS, gSCH_SYNCSTATUS, gSCH_SYNCDATE, gSCH_REGUSER, gSCH_REGDATE, gSCH_COMMAND, gSCH_COMMENT, gSCH_PARAMETERSLIST };
    public static List<DataField> TableFields
    {
      get { return gTableFields; }
    }

    private static readonly List<DataField> _PKFields = new List<DataField> { gSCH_ID };
    public static List<DataField> PKFields
    {
      get { return _PKFields; }
    }
  }
}
