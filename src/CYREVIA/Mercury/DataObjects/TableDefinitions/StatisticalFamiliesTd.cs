/*
 * Supplies static metadata for the STATISTICALFAMILIES table: its name, alias, one DataField per
 * column, a list of all ten columns and the primary-key list holding SF_ID. The properties hand
 * out the same instances the lists contain, so a DataField taken from TableFields is the very
 * object its own property returns. No sequence name is exposed.
 */
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions {
	public static class StatisticalFamiliesTd {
    #region Class level variable declarations

    /// <summary>
    /// SG_ID is the only column here without the SF_ prefix, and it is still part of this table's
    /// column list.
    /// </summary>
    private static DataField
    gSF_ID = new DataField("SF_ID", DataFieldType.Number),
    gSF_SHORTDESC = new DataField("SF_SHORTDESC", DataFieldType.String),
    gSF_REGDATE = new DataField("SF_REGDATE", DataFieldType.Date),
    gSF_SORTORDER = new DataField("SF_SORTORDER", DataFieldType.Number),
    gSF_REGUSER = new DataField("SF_REGUSER", DataFieldType.String),
    gSF_STATUS = new DataField("SF_STATUS", DataFieldType.String),
    gSG_ID = new DataField("SG_ID", DataFieldType.Number),
    gSF_DESC = new DataField("SF_DESC", DataFieldType.String),
    gSF_SWALLOWCOUNTER = new DataField("SF_SWALLOWCOUNTER", DataFieldType.Number),
    gSF_PRINTONRECEIPT = new DataField("SF_PRINTONRECEIPT", DataFieldType.Number);

    /// <summary>
    /// Lists every column in declaration order; it must follow the DataField initializers, since
    /// static fields are initialized top to bottom and an earlier list would contain nulls.
    /// </summary>
    private static List<DataField> gTableFields = new List<DataField> {
      gSF_ID, gSF_SHORTDESC, gSF_REGDATE, gSF_SORTORDER, gSF_REGUSER, gSF_STATUS, gSG_ID, gSF_DESC, gSF_SWALLOWCOUNTER, gSF_PRINTONRECEIPT };

    private static readonly List<DataField> _PKFields = new List<DataField> {
        gSF_ID };
    #endregion

    #region Properties Definitions

    public static string TableName {
      get { return "STATISTICALFAMILIES"; }
    }

    public static string TableAlias {
      get { return "SF"; }
    }

    public static DataField _SF_ID {
      get { return gSF_ID; }
    }

    public static DataField _SF_SHORTDESC {
      get { return gSF_SHORTDESC; }
    }

    public static DataField _SF_REGDATE {
      get { return gSF_REGDATE; }
    }

    public static DataField _SF_SORTORDER {
      get { return gSF_SORTORDER; }
    }

    public static DataField _SF_REGUSER {
      get { return gSF_REGUSER; }
    }

    public static DataField _SF_STATUS {
      get { return gSF_STATUS; }
    }

    public static DataField _SG_ID {
      get { return gSG_ID; }
    }

    public static DataField _SF_DESC {
      get { return gSF_DESC; }
    }

    public static DataField _SF_SWALLOWCOUNTER {
      get { return gSF_SWALLOWCOUNTER; }
    }

    public static DataField _SF_PRINTONRECEIPT {
      get { return gSF_PRINTONRECEIPT; }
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
