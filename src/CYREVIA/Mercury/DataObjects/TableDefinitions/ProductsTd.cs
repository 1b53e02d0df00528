/*
 * Maps the PRODUCTS table to static DataField objects, along with its table name, alias, column
 * list and key list. Static initializers run in text order, so the nine DataField objects exist
 * before gTableFields and _PKFields capture them. gPRDT_ID is built with its own new call, so it
 * is a separate object from the PRDT_ID field in ProductTypesTd, even though both name the column
 * PRDT_ID.
 */
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions {
	/// <summary>
	/// Column map for PRODUCTS, aliased PRD. PRDT_ID holds the key of PRODUCTTYPES.
	/// </summary>
	public static class ProductsTd {
    #region Class level variable declarations

    /// <summary>
    /// These fields must stay above gTableFields, because static initializers run in text order.
    /// </summary>
    private static DataField
    gPRD_ID = new DataField("PRD_ID", DataFieldType.Number),
    gPRD_DESCSHORT = new DataField("PRD_DESCSHORT", DataFieldType.String),
    gPRD_UNITDESC = new DataField("PRD_UNITDESC", DataFieldType.String),
    gPRD_REGDATE = new DataField("PRD_REGDATE", DataFieldType.Date),
    gPRDT_ID = new DataField("PRDT_ID", DataFieldType.Number),
    gPRD_REGUSER = new DataField("PRD_REGUSER", DataFieldType.String),
    gPRD_STATUS = new DataField("PRD_STATUS", DataFieldType.String),
    gPRD_DESCLONG = new DataField("PRD_DESCLONG", DataFieldType.String),
    gFL_UPDONLYSTATUS = new DataField("FL_UPDONLYSTATUS", DataFieldType.Number);

    /// <summary>
    /// One shared mutable instance, returned by TableFields without copying.
    /// </summary>
    private static List<DataField> gTableFields = new List<DataField> {
      gPRD_ID, gPRD_DESCSHORT, gPRD_UNITDESC, gPRD_REGDATE, gPRDT_ID, gPRD_REGUSER, gPRD_STATUS, gPRD_DESCLONG };

    /// <summary>
    /// Declared after gPRD_ID, so it captures the built object. Only PRD_ID is in the key; PRDT_ID
    /// is not part of it.
    /// </summary>
    private static readonly List<DataField> _PKFields = new List<DataField> {
        gPRD_ID 
    };
    #endregion

    #region Properties Definitions

    public static string TableName {
      get { return "PRODUCTS"; }
    }

    public static string TableAlias {
      get { return "PRD"; }
    }

    public static DataField _PRD_ID {
      get { return gPRD_ID; }
    }

    public static DataField _PRD_DESCSHORT {
      get { return gPRD_DESCSHORT; }
    }

    public static DataField _PRD_UNITDESC {
      get { return gPRD_UNITDESC; }
    }

    public static DataField _PRD_REGDATE {
      get { return gPRD_REGDATE; }
    }

    public static DataField _PRDT_ID {
      get { return gPRDT_ID; }
    }

    public static DataField _PRD_REGUSER {
      get { return gPRD_REGUSER; }
    }

    public static DataField _PRD_STATUS {
      get { return gPRD_STATUS; }
    }

    public static DataField _PRD_DESCLONG {
      get { return gPRD_DESCLONG; }
    }

    /// <summary>
    /// FL_UPDONLYSTATUS is the one declared column missing from gTableFields. That list has eight
    /// entries out of nine, so TableFields skips this column.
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
