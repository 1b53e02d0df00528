/*
 * Describes the COSTCENTER table as static DataField objects, each pairing a column name with a
 * DataFieldType, together with the table name, alias, a full column list and a key list. All state
 * is static and is set once by field initializers in text order, so the column objects exist
 * before the two lists that reference them. Every property returns the same instances on each
 * call, so all callers share them.
 */
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions {
	/// <summary>
	/// Column map for COSTCENTER, aliased CC. CC_ID_PARENT refers back to CC_ID of the same table.
	/// </summary>
	public static class CostCenterTd {
    #region Class level variable declarations

    /// <summary>
    /// These fields must stay above gTableFields, because static initializers run in text order.
    /// </summary>
    private static DataField
    gONLY_UPD_STATUS = new DataField("ONLY_UPD_STATUS", DataFieldType.Number),
    gCC_ID = new DataField("CC_ID", DataFieldType.Number),
    gCC_ID_PARENT = new DataField("CC_ID_PARENT", DataFieldType.Number),
    gCC_CODE = new DataField("CC_CODE", DataFieldType.String),
    gCC_REGUSER = new DataField("CC_REGUSER", DataFieldType.String),
    gCC_STATUS = new DataField("CC_STATUS", DataFieldType.String),
    gCC_DESC = new DataField("CC_DESC", DataFieldType.String),
    gCC_REGDATE = new DataField("CC_REGDATE", DataFieldType.Date),
    gCC_STOCKCONTROL = new DataField("CC_STOCKCONTROL", DataFieldType.String);

    /// <summary>
    /// One shared mutable list, returned as is by TableFields.
    /// </summary>
    private static List<DataField> gTableFields = new List<DataField> {
      gCC_ID, gCC_ID_PARENT, gCC_CODE, gCC_REGUSER, gCC_STATUS, gCC_DESC, gCC_REGDATE, gCC_STOCKCONTROL };

    /// <summary>
    /// Also declared after gCC_ID, so it captures the created object and not null. The readonly
    /// keyword only stops this field from being reassigned; the list itself can still be changed
    /// through PKFields.
    /// </summary>
    private static readonly List<DataField> _PKFields = new List<DataField> {
        gCC_ID };
    #endregion

    #region Properties Definitions

    public static string TableName {
      get { return "COSTCENTER"; }
    }

    public static string TableAlias {
      get { return "CC"; }
    }

    /// <summary>
    /// ONLY_UPD_STATUS has a DataField here but is absent from gTableFields, so code walking
    /// TableFields never sees it; it is reached only through this property.
    /// </summary>
    public static DataField _ONLY_UPD_STATUS {
      get { return gONLY_UPD_STATUS; }
    }

    public static DataField _CC_ID {
      get { return gCC_ID; }
    }

    public static DataField _CC_ID_PARENT {
      get { return gCC_ID_PARENT; }
    }

    public static DataField _CC_CODE {
      get { return gCC_CODE; }
    }

    public static DataField _CC_REGUSER {
      get { return gCC_REGUSER; }
    }

    public static DataField _CC_STATUS {
      get { return gCC_STATUS; }
    }

    public static DataField _CC_DESC {
      get { return gCC_DESC; }
    }

    public static DataField _CC_REGDATE {
      get { return gCC_REGDATE; }
    }

    public static DataField _CC_STOCKCONTROL {
      get { return gCC_STOCKCONTROL; }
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
