/*
 * Holds static metadata for a table with three numeric columns: its name, query alias, sequence
 * name, one DataField per column and a primary key made of EPRFAPPVA_ID alone. No list of all
 * columns is exposed, so callers must name each column through its own property.
 */
namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
  using System;
  using System.Collections.Generic;

  [Serializable]
  public static class EodProfilesXAppsXValActTd
  {
    #region Class level variable declarations


    private static DataField
      gEPRFAPPVA_ID = new DataField("EPRFAPPVA_ID", DataFieldType.Number),
      gVA_ID = new DataField("VA_ID", DataFieldType.Number),
      gEPRFAPP_ID = new DataField("EPRFAPP_ID", DataFieldType.Number);

      /// <summary>
      /// Declared after the DataFields because static initializers run top to bottom; placed
      /// earlier, the list would hold null.
      /// </summary>
      private static readonly List<DataField> _PKFields = new List<DataField> {
        gEPRFAPPVA_ID };

    #endregion
    #region Properties Definitions

    public static string TableName {
      get { return "EOD_PROFILESXAPPSXVALACTIONS"; }
    }

    public static string TableAlias {
      get { return "EPRFAPPVA"; }
    }

    public static string SequenceName {
      get { return "SEQ_EPRFAPPVA_ID"; }
    }

    public static DataField _EPRFAPPVA_ID {
      get { return gEPRFAPPVA_ID; }
    }

    public static DataField _VA_ID {
      get { return gVA_ID; }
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
