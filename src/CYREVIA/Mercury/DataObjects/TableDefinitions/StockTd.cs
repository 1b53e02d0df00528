/*
 * Supplies static metadata for the STOCK table: its name, alias, a DataField per name, a column
 * list and the primary-key list with STK_ID. Of the twelve DataFields, ONLY_UPD_STATUS alone is
 * left out of TableFields, so it is reachable only through its own property. Everything is built
 * once on first use and shared by every caller.
 */
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions {
	public static class StockTd {
    #region Class level variable declarations

    /// <summary>
    /// These DataFields must precede the two lists, which read them during static initialization.
    /// </summary>
    private static DataField
    gONLY_UPD_STATUS = new DataField("ONLY_UPD_STATUS", DataFieldType.Number),
    gSTK_ID = new DataField("STK_ID", DataFieldType.Number),
    gSTK_MAXQTY = new DataField("STK_MAXQTY", DataFieldType.Number),
    gSTK_AVAILQTY = new DataField("STK_AVAILQTY", DataFieldType.Number),
    gSTK_DESC = new DataField("STK_DESC", DataFieldType.String),
    gSTK_REGUSER = new DataField("STK_REGUSER", DataFieldType.String),
    gSTK_MINQTY = new DataField("STK_MINQTY", DataFieldType.Number),
    gPRD_ID = new DataField("PRD_ID", DataFieldType.Number),
    gSTK_STATUS = new DataField("STK_STATUS", DataFieldType.String),
    gSL_ID = new DataField("SL_ID", DataFieldType.Number),
    gCC_ID = new DataField("CC_ID", DataFieldType.Number),
    gSTK_REGDATE = new DataField("STK_REGDATE", DataFieldType.Date);

    /// <summary>
    /// Holds eleven columns in declaration order, skipping ONLY_UPD_STATUS, so any column list
    /// built by walking TableFields will not include it.
    /// </summary>
    private static List<DataField> gTableFields = new List<DataField> {
      gSTK_ID, gSTK_MAXQTY, gSTK_AVAILQTY, gSTK_DESC, gSTK_REGUSER, gSTK_MINQTY, gPRD_ID, gSTK_STATUS, gSL_ID,gCC_ID, gSTK_REGDATE };

    private static readonly List<DataField> _PKFields = new List<DataField> {
        gSTK_ID };
    #endregion

    #region Properties Definitions

    public static string TableName {
      get { return "STOCK"; }
    }

    public static string TableAlias {
      get { return "STK"; }
    }

    /// <summary>
    /// Absent from TableFields, so a caller that needs this field must ask for it through this
    /// property.
    /// </summary>
    public static DataField _ONLY_UPD_STATUS {
      get { return gONLY_UPD_STATUS; }
    }

    public static DataField _STK_ID {
      get { return gSTK_ID; }
    }

    public static DataField _STK_MAXQTY {
      get { return gSTK_MAXQTY; }
    }

    public static DataField _STK_AVAILQTY {
      get { return gSTK_AVAILQTY; }
    }

    public static DataField _STK_DESC {
      get { return gSTK_DESC; }
    }

    public static DataField _STK_REGUSER {
      get { return gSTK_REGUSER; }
    }

    public static DataField _STK_MINQTY {
      get { return gSTK_MINQTY; }
    }

    public static DataField _PRD_ID {
      get { return gPRD_ID; }
    }

    public static DataField _STK_STATUS {
      get { return gSTK_STATUS; }
    }

    public static DataField _SL_ID {
      get { return gSL_ID; }
    }

    public static DataField _CC_ID {
      get { return gCC_ID; }
    }

    public static DataField _STK_REGDATE {
      get { return gSTK_REGDATE; }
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
