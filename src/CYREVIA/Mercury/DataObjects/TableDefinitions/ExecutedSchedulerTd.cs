/*
 * Gives static metadata for the EXECUTEDSCHEDULER table: its name, its query alias, a DataField
 * for each of its fifteen columns, a list of all those columns and the primary-key list holding
 * ESCH_ID. Callers use the properties to build queries or map rows without writing column names by
 * hand. All fields and lists are created once when the class is first used and then shared by
 * every caller. No sequence name is given here.
 */
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions {
  public static class ExecutedSchedulerTd {
    #region Class level variable declarations

    /// <summary>
    /// Each DataField pairs a column name with its DataFieldType; these must be declared before the
    /// lists below, which read them during static initialization.
    /// </summary>
    private static DataField
    gESCH_ID = new DataField("ESCH_ID", DataFieldType.Number),
    gSCH_ID = new DataField("SCH_ID", DataFieldType.Number),
    gSCHPRC_ID = new DataField("SCHPRC_ID", DataFieldType.Number),
    gSCHT_ID = new DataField("SCHT_ID", DataFieldType.Number),
    gEVI_CODE = new DataField("EVI_CODE", DataFieldType.String),
    gEVI_VERSION = new DataField("EVI_VERSION", DataFieldType.Number),
    gESCH_TIME = new DataField("ESCH_TIME", DataFieldType.Date),
    gESCH_STARTDATE = new DataField("ESCH_STARTDATE", DataFieldType.Date),
    gESCH_ENDDATE = new DataField("ESCH_ENDDATE", DataFieldType.Date),
    gESCH_EXECSTATUS = new DataField("ESCH_EXECSTATUS", DataFieldType.String),
    gESCH_COMMENT = new DataField("ESCH_COMMENT", DataFieldType.String),
    gESCH_STATUS = new DataField("ESCH_STATUS", DataFieldType.String),
    gESCH_REGDATE = new DataField("ESCH_REGDATE", DataFieldType.Date),
    gESCH_REGUSER = new DataField("ESCH_REGUSER", DataFieldType.String),
    gESCH_TYPE = new DataField("ESCH_TYPE", DataFieldType.String);

    /// <summary>
    /// Holds all fifteen columns in declaration order; a column added above must also be added
    /// here, or code that walks TableFields will skip it.
    /// </summary>
    private static List<DataField> gTableFields = new List<DataField> {
        gESCH_ID, gSCH_ID, gSCHPRC_ID, gSCHT_ID, gEVI_CODE, gEVI_VERSION, gESCH_TIME, gESCH_STARTDATE, gESCH_ENDDATE,
        gESCH_EXECSTATUS, gESCH_COMMENT, gESCH_STATUS, gESCH_REGDATE, gESCH_REGUSER, gESCH_TYPE };

    private static readonly List<DataField> _PKFields = new List<DataField> {
        gESCH_ID };
    #endregion

    #region Properties Definitions

    public static string TableName {
      get { return "EXECUTEDSCHEDULER"; }
    }

    public static string TableAlias {
      get { return "ESCH"; }
    }

    public static DataField _ESCH_ID {
      get { return gESCH_ID; }
    }

    public static DataField _SCH_ID {
      get { return gSCH_ID; }
    }

    public static DataField _SCHPRC_ID {
      get { return gSCHPRC_ID; }
    }

    public static DataField _SCHT_ID {
      get { return gSCHT_ID; }
    }

    public static DataField _EVI_CODE {
      get { return gEVI_CODE; }
    }

    public static DataField _EVI_VERSION {
      get { return gEVI_VERSION; }
    }

    public static DataField _ESCH_TIME {
      get { return gESCH_TIME; }
    }

    public static DataField _ESCH_STARTDATE {
      get { return gESCH_STARTDATE; }
    }

    public static DataField _ESCH_ENDDATE {
      get { return gESCH_ENDDATE; }
    }

    public static DataField _ESCH_EXECSTATUS {
      get { return gESCH_EXECSTATUS; }
    }

    public static DataField _ESCH_COMMENT {
      get { return gESCH_COMMENT; }
    }

    public static DataField _ESCH_STATUS {
      get { return gESCH_STATUS; }
    }

    public static DataField _ESCH_REGDATE {
      get { return gESCH_REGDATE; }
    }

    public static DataField _ESCH_REGUSER {
      get { return gESCH_REGUSER; }
    }

    public static DataField _ESCH_TYPE {
      get { return gESCH_TYPE; }
    }

    /// <summary>
    /// Returns the shared list, not a copy, so changes made through it affect every later caller.
    /// </summary>
    public static List<DataField> TableFields {
      get { return gTableFields; }
    }

    public static List<DataField> PKFields {
      get { return _PKFields; }
    }
    #endregion
  }
}
