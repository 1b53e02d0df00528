/*
 * Holds static metadata for a table with three numeric columns: its name, query alias, sequence
 * name, one DataField per column and a primary key of EPRFAPPVC_ID only. No full column list is
 * exposed, so each column is reached through its own property.
 */
namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
  using System;
  using System.Collections.Generic;

  [Serializable]
  public static class EodProfilesXAppsXValCondTd
  {
    #region Class level variable declarations

    private static DataField
    gEPRFAPPVC_ID = new DataField("EPRFAPPVC_ID", DataFieldType.Number),
    gVC_ID = new DataField("VC_ID", DataFieldType.Number),
    gEPRFAPP_ID = new DataField("EPRFAPP_ID", DataFieldType.Number);

    /// <summary>
    /// Must stay below the DataField initializers; static fields are set in textual order, and an
    /// earlier position would store null.
    /// </summary>
    private static readonly List<DataField> _PKFields = new List<DataField> {
        gEPRFAPPVC_ID };

    #endregion
    #region Properties Definitions

    public static string TableName {
      get { return "EOD_PROFILESXAPPSXVALCOND"; }
    }

    public static string TableAlias {
      get { return "EPRFAPPVC"; }
    }

    public static string SequenceName {
      get { return "SEQ_EPRFAPPVC_ID"; }
    }

    public static DataField _EPRFAPPVC_ID {
      get { return gEPRFAPPVC_ID; }
    }

    public static DataField _VC_ID {
      get { return gVC_ID; }
    }

    public static DataField _EPRFAPP_ID {
      get { return gEPRFAPP_ID; }
    }

    public static List<DataField> PKFields {
      get { return _PKFields; }
    }
    #endregion
  }
}
