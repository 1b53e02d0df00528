/*
 * Holds static DataField objects for a table whose rows carry a profile id, an ISS_ID and APP_ID
 * pair, and their own fare and registration columns. Static initializers run in text order, so the
 * DataField objects exist before _PKFields captures gEPRFAPP_ID. Apart from the single columns,
 * only the table name, alias, sequence name and key list are exposed; there is no TableFields
 * list, so a caller must name each column it wants.
 */
namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
  using System;
  using System.Collections.Generic;

  /// <summary>
  /// Link table between EOD_PROFILES (EPRF_ID) and applications (ISS_ID, APP_ID). Its own key is
  /// EPRFAPP_ID, not the pair.
  /// </summary>
  [Serializable]
  public static class EodProfilesXApplicationsTd
  {
    #region Class level variable declarations

    /// <summary>
    /// EPRF_ID here is a separate DataField instance from the one in EodProfilesTd, built by its
    /// own new call, so a reference comparison between the two never matches even though both name
    /// the same column.
    /// </summary>
    private static DataField
      gEPRF_ID = new DataField("EPRF_ID", DataFieldType.Number),
      gISS_ID = new DataField("ISS_ID", DataFieldType.Number),
      gAPP_ID = new DataField("APP_ID", DataFieldType.Number),
      gEPRFAPP_ID = new DataField("EPRFAPP_ID", DataFieldType.Number),
      gEPRFAPP_FARERULE = new DataField("EPRFAPP_FARERULE", DataFieldType.Number),
      gEPRFAPP_FAREGRACEPERIOD = new DataField("EPRFAPP_FAREGRACEPERIOD", DataFieldType.Number),
      gEPRFAPP_STATUS = new DataField("EPRFAPP_STATUS", DataFieldType.String),
      gEPRFAPP_REGDATE = new DataField("EPRFAPP_REGDATE", DataFieldType.Date),
      gEPRFAPP_REGUSER = new DataField("EPRFAPP_REGUSER", DataFieldType.String);

      /// <summary>
      /// The key is the single surrogate column EPRFAPP_ID. Nothing shown here keeps a profile and
      /// application pair unique.
      /// </summary>
      private static readonly List<DataField> _PKFields = new List<DataField> {
        gEPRFAPP_ID };

    #endregion
    #region Properties Definitions

    public static string TableName {
      get { return "EOD_PROFILESXAPPLICATIONS"; }
    }

    public static string TableAlias {
      get { return "EPRFAPP"; }
    }

    /// <summary>
    /// Sequence that supplies EPRFAPP_ID values.
    /// </summary>
    public static string SequenceName {
      get { return "SEQ_EPRFAPP_ID"; }
    }

    public static DataField _EPRF_ID {
      get { return gEPRF_ID; }
    }

    public static DataField _ISS_ID {
      get { return gISS_ID; }
    }

    public static DataField _APP_ID {
      get { return gAPP_ID; }
    }

    /// <summary>
    /// This is the key column, and the object returned here is the same instance as the only entry
    /// in PKFields.
    /// </summary>
    public static DataField _EPRFAPP_ID {
      get { return gEPRFAPP_ID; }
    }

    public static DataField _EPRFAPP_FARERULE {
      get { return gEPRFAPP_FARERULE; }
    }

    public static DataField _EPRFAPP_FAREGRACEPERIOD {
      get { return gEPRFAPP_FAREGRACEPERIOD; }
    }

    public static DataField _EPRFAPP_STATUS {
      get { return gEPRFAPP_STATUS; }
    }

    public static DataField _EPRFAPP_REGDATE {
      get { return gEPRFAPP_REGDATE; }
    }

    public static DataField _EPRFAPP_REGUSER {
      get { return gEPRFAPP_REGUSER; }
    }

    public static List<DataField> PKFields {
      get { return _PKFields; }
    }
    #endregion
  }
}
