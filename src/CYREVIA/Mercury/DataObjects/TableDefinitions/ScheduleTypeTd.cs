/*
 * Defines the SCHEDULETYPE table (name, sequence name, an id column, a description column, their
 * list and the key) together with an enum of schedule kinds whose members carry Portuguese display
 * labels.
 */
using CYREVIA.Framework.DataBase;
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
  public static class ScheduleTypeTd
  {
    /// <summary>
    /// Members start at 1, so default(ScheduleType), which is 0, names no member. Each label can be
    /// read back by reflection through DescriptionAttribute; for example, Weekly yields "Semanal".
    /// </summary>
    public enum ScheduleType
    {
      [System.ComponentModel.Description("Diária")]
      Daily = 1,

      [System.ComponentModel.Description("Eventual")]
      Eventual = 2,

      [System.ComponentModel.Description("Mensal")]
      Monthly = 3,

      [System.ComponentModel.Description("Semanal")]
      Weekly = 4,

      [System.ComponentModel.Description("Imediata")]
      Immediate = 5
    }

    public static string TableName
    {
      get { return "SCHEDULETYPE"; }
    }

    public static string SequenceName
    {
      get { return "SCHT_ID"; }
    }

    private static DataField gSCHT_ID = new DataField("SCHT_ID", DataFieldType.Integer);
    private static DataField gSCHT_DESC = new DataField("SCHT_DESC", DataFieldType.Text);

    public static DataField _SCHT_ID
    {
      get { return gSCHT_ID; }
    }

    public static DataField _SCHT_DESC
    {
      get { return gSCHT_DESC; }
    }

    private static List<DataField> gTableFields = new List<DataField>() { gSCHT_ID, gSCHT_DESC };
    public static List<DataField> TableFields
    {
      get { return gTableFields; }
    }

    private static readonly List<DataField> _PKFields = new List<DataField> { gSCHT_ID };
    public static List<DataField> PKFields
    {
      get { return _PKFields; }
    }
  }
}
