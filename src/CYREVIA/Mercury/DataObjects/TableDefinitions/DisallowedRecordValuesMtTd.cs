/*
 * Describes one database table as static metadata: its name, a sequence name, one DataField per
 * column pairing the column name with its DataFieldType, and the primary-key column list. Callers
 * read these properties instead of spelling column names themselves. Every call returns the same
 * shared DataField instances, which are built once on first use of the class.
 */
namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
  using System;
  using System.Collections.Generic;

  [Serializable]
  public static class DisallowedRecordValuesMtTd
  {
    #region Class level variable declarations

    /// <summary>
    /// Static initializers run in textual order, so these fields must stay above _PKFields, whose
    /// initializer would otherwise capture null.
    /// </summary>
    private static DataField
      gDRVM_ID      = new DataField("DRVM_ID", DataFieldType.Number),
      gDRVM_CODE    = new DataField("DRVM_CODE", DataFieldType.String),
      gDRVM_DESC    = new DataField("DRVM_DESC", DataFieldType.String),
      gDRVM_STATUS  = new DataField("DRVM_STATUS", DataFieldType.String),
      gDRVM_REGDATE = new DataField("DRVM_REGDATE", DataFieldType.Date),
      gDRVM_REGUSER = new DataField("DRVM_REGUSER", DataFieldType.String);

      private static readonly List<DataField> _PKFields = new List<DataField> {
        gDRVM_ID };

    #endregion
    #region Properties Definitions

    public static string TableName {
      get { return "DISALLOWEDRECORDVALUESMT"; }
    }

    /// <summary>
    /// Returns the same text as the DRVM_ID column name.
    /// </summary>
    public static string SequenceName {
      get { return "DRVM_ID"; }
    }

    public static DataField _DRVM_ID {
      get { return gDRVM_ID; }
    }

    public static DataField _DRVM_CODE {
      get { return gDRVM_CODE; }
    }

    public static DataField _DRVM_DESC {
      get { return gDRVM_DESC; }
    }

    public static DataField _DRVM_STATUS {
      get { return gDRVM_STATUS; }
    }

    public static DataField _DRVM_REGDATE {
      get { return gDRVM_REGDATE; }
    }

    public static DataField _DRVM_REGUSER {
      get { return gDRVM_REGUSER; }
    }

    /// <summary>
    /// Returns the shared list itself, so anything added or removed through it is seen by every
    /// later caller.
    /// </summary>
    public static List<DataField> PKFields {
      get { return _PKFields; }
    }
    #endregion
  }
}
