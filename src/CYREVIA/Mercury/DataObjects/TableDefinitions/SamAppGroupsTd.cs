/*
 * Supplies static metadata for the SAMAPPGROUPS table: its name, alias, one DataField per column,
 * the list of all three columns and the primary-key list with SAG_ID. The lists reference the same
 * DataField instances the properties return, and no sequence name is defined.
 */
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions {
	public static class SamAppGroupsTd {
    #region Class level variable declarations

    private static DataField
    gSAG_ID = new DataField("SAG_ID", DataFieldType.Number),
    gSAG_DESC = new DataField("SAG_DESC", DataFieldType.String),
    gSAG_CREDITTYPE = new DataField("SAG_CREDITTYPE", DataFieldType.String);

    /// <summary>
    /// Kept below the DataField declarations so that static initialization finds them already
    /// built.
    /// </summary>
    private static List<DataField> gTableFields = new List<DataField> {
      gSAG_ID, gSAG_DESC, gSAG_CREDITTYPE };

    private static readonly List<DataField> _PKFields = new List<DataField> {
        gSAG_ID };
    #endregion

    #region Properties Definitions

    public static string TableName {
      get { return "SAMAPPGROUPS"; }
    }

    public static string TableAlias {
      get { return "SAG"; }
    }

    public static DataField _SAG_ID {
      get { return gSAG_ID; }
    }

    public static DataField _SAG_DESC {
      get { return gSAG_DESC; }
    }

    public static DataField _SAG_CREDITTYPE {
      get { return gSAG_CREDITTYPE; }
    }

    public static List<DataField> TableFields {
      get { return gTableFields; }
    }

    public static List<DataField> PKFields {
      get { return _PKFields; }
    }
    #endregion
  }
}
