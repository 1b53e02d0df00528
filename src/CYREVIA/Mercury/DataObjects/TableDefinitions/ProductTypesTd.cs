/*
 * Maps the PRODUCTTYPES table to static DataField objects, along with its table name, alias, full
 * column list and key list. Static initializers run in text order, so the six DataField objects
 * are built before the two lists capture them, and every property then hands back those same
 * instances.
 */
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions {
	/// <summary>
	/// Column map for PRODUCTTYPES, aliased PRDT, keyed on PRDT_ID.
	/// </summary>
	public static class ProductTypesTd {
    #region Class level variable declarations

    /// <summary>
    /// These fields must stay above gTableFields, because static initializers run in text order.
    /// </summary>
    private static DataField
    gPRDT_ID = new DataField("PRDT_ID", DataFieldType.Number),
    gPRDT_STATUS = new DataField("PRDT_STATUS", DataFieldType.String),
    gPRDT_DESC = new DataField("PRDT_DESC", DataFieldType.String),
    gPRDT_REGDATE = new DataField("PRDT_REGDATE", DataFieldType.Date),
    gPRDT_REGUSER = new DataField("PRDT_REGUSER", DataFieldType.String),
    gFL_UPDONLYSTATUS = new DataField("FL_UPDONLYSTATUS", DataFieldType.Number);

    /// <summary>
    /// Five columns, shared and mutable.
    /// </summary>
    private static List<DataField> gTableFields = new List<DataField> {
      gPRDT_ID, gPRDT_STATUS, gPRDT_DESC, gPRDT_REGDATE, gPRDT_REGUSER };

    /// <summary>
    /// Placed after gPRDT_ID for the same text-order reason; above it, the list would hold null.
    /// The readonly keyword fixes the field, not the list contents.
    /// </summary>
    private static readonly List<DataField> _PKFields = new List<DataField> {
        gPRDT_ID 
    };
    #endregion

    #region Properties Definitions

    public static string TableName {
      get { return "PRODUCTTYPES"; }
    }

    public static string TableAlias {
      get { return "PRDT"; }
    }

    public static DataField _PRDT_ID {
      get { return gPRDT_ID; }
    }

    public static DataField _PRDT_STATUS {
      get { return gPRDT_STATUS; }
    }

    public static DataField _PRDT_DESC {
      get { return gPRDT_DESC; }
    }

    public static DataField _PRDT_REGDATE {
      get { return gPRDT_REGDATE; }
    }

    public static DataField _PRDT_REGUSER {
      get { return gPRDT_REGUSER; }
    }

    /// <summary>
    /// This column is not in gTableFields, so code that walks TableFields skips it and can reach it
    /// only through this property.
    /// </summary>
    public static DataField _FL_UPDONLYSTATUS {
        get { return gFL_UPDONLYSTATUS; }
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
