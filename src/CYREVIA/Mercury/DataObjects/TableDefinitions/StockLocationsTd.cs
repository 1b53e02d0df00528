/*
 * Maps the STOCKLOCATIONS table to static DataField objects, along with its table name, alias,
 * column list and key list. Static initializers run in text order: the eight DataField objects
 * come first, then the two lists that reference them, and every property returns those same
 * instances. gCC_ID is a separate object from the CC_ID field in CostCenterTd, because it is
 * created by its own new call.
 */
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions {
	/// <summary>
	/// Column map for STOCKLOCATIONS, aliased SL, keyed on SL_ID.
	/// </summary>
	public static class StockLocationsTd {
    #region Class level variable declarations

    /// <summary>
    /// These fields must stay above gTableFields, because static initializers run in text order.
    /// </summary>
    private static DataField
    gONLY_UPD_STATUS = new DataField("ONLY_UPD_STATUS", DataFieldType.Number),
    gSL_ID = new DataField("SL_ID", DataFieldType.Number),
    gSL_STATUS = new DataField("SL_STATUS", DataFieldType.String),
    gSL_DESC = new DataField("SL_DESC", DataFieldType.String),
    gPRV_ID = new DataField("PRV_ID", DataFieldType.Number),
    gSL_REGUSER = new DataField("SL_REGUSER", DataFieldType.String),
    gCC_ID = new DataField("CC_ID", DataFieldType.Number),
    gSL_REGDATE = new DataField("SL_REGDATE", DataFieldType.Date);

    /// <summary>
    /// Holds the seven real columns. It is one shared mutable instance.
    /// </summary>
    private static List<DataField> gTableFields = new List<DataField> {
      gSL_ID, gSL_STATUS, gSL_DESC, gPRV_ID, gSL_REGUSER, gCC_ID, gSL_REGDATE };

    /// <summary>
    /// Follows gSL_ID in the text, so its single entry is the built object and not null.
    /// </summary>
    private static readonly List<DataField> _PKFields = new List<DataField> {
        gSL_ID };
    #endregion

    #region Properties Definitions

    public static string TableName {
      get { return "STOCKLOCATIONS"; }
    }

    public static string TableAlias {
      get { return "SL"; }
    }

    /// <summary>
    /// ONLY_UPD_STATUS is the declared column left out of gTableFields, so this property is the
    /// only way to reach it.
    /// </summary>
    public static DataField _ONLY_UPD_STATUS {
      get { return gONLY_UPD_STATUS; }
    }

    public static DataField _SL_ID {
      get { return gSL_ID; }
    }

    public static DataField _SL_STATUS {
      get { return gSL_STATUS; }
    }

    public static DataField _SL_DESC {
      get { return gSL_DESC; }
    }

    public static DataField _PRV_ID {
      get { return gPRV_ID; }
    }

    public static DataField _SL_REGUSER {
      get { return gSL_REGUSER; }
    }

    public static DataField _CC_ID {
      get { return gCC_ID; }
    }

    public static DataField _SL_REGDATE {
      get { return gSL_REGDATE; }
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
