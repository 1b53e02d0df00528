/*
 * Maps the EOD_PROFILES table to static DataField objects, along with its table name, alias, key
 * sequence name and key list. The column objects are built by static initializers in text order,
 * and _PKFields, declared after them, captures gEPRF_ID once it exists.
 */
namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
  using System;
  using System.Collections.Generic;

  /// <summary>
  /// Column map for EOD_PROFILES. It has no TableFields list, so columns are reached only through
  /// the single properties.
  /// </summary>
  [Serializable]
  public static class EodProfilesTd
  {
    #region Class level variable declarations

    /// <summary>
    /// Declared above _PKFields so that list receives the created gEPRF_ID object; moving these
    /// below it would leave a null in the key list.
    /// </summary>
    private static DataField
      gEPRF_ID = new DataField("EPRF_ID", DataFieldType.Number),
      gEPRF_DESC = new DataField("EPRF_DESC", DataFieldType.String),
      gEPRF_TIMEOUT = new DataField("EPRF_TIMEOUT", DataFieldType.Number),
      gEPRF_STATUS = new DataField("EPRF_STATUS", DataFieldType.String),
      gEPRF_REGDATE = new DataField("EPRF_REGDATE", DataFieldType.Date),
      gEPRF_REGUSER = new DataField("EPRF_REGUSER", DataFieldType.String);

      /// <summary>
      /// The key is the single column EPRF_ID.
      /// </summary>
      private static readonly List<DataField> _PKFields = new List<DataField> {
        gEPRF_ID };

    #endregion
    #region Properties Definitions

    public static string TableName {
      get { return "EOD_PROFILES"; }
    }

    public static string TableAlias {
      get { return "EPRF"; }
    }

    /// <summary>
    /// Sequence that supplies EPRF_ID values.
    /// </summary>
    public static string SequenceName {
      get { return "SEQ_EPRF_ID"; }
    }

    /// <summary>
    /// Returns the same object held in _PKFields, so comparing this property with PKFields[0] by
    /// reference finds a match.
    /// </summary>
    public static DataField _EPRF_ID {
      get { return gEPRF_ID; }
    }

    public static DataField _EPRF_DESC {
      get { return gEPRF_DESC; }
    }

    public static DataField _EPRF_TIMEOUT {
      get { return gEPRF_TIMEOUT; }
    }

    public static DataField _EPRF_STATUS {
      get { return gEPRF_STATUS; }
    }

    public static DataField _EPRF_REGDATE {
      get { return gEPRF_REGDATE; }
    }

    public static DataField _EPRF_REGUSER {
      get { return gEPRF_REGUSER; }
    }

    public static List<DataField> PKFields {
      get { return _PKFields; }
    }
    #endregion
  }
}
