/*
 * Maps the RECRESTGROUPSXPERUSETYPES table to static DataField objects, along with its table name,
 * alias, column list and key list. The DataField objects are created first in text order and then
 * captured by gTableFields and _PKFields, so all properties return the same shared instances. The
 * key is the single column RRGPUT_ID, and neither list treats the RRG_ID and PUT_ID pair as a key,
 * so nothing here makes that pair unique.
 */
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions {
	/// <summary>
	/// Column map for RECRESTGROUPSXPERUSETYPES, aliased RRGPUT. It links RRG_ID to PUT_ID under
	/// its own key.
	/// </summary>
	public static class RecRestGroupsXPerUseTypesTd {
    #region Class level variable declarations

    /// <summary>
    /// These fields must stay above gTableFields, because static initializers run in text order.
    /// </summary>
    private static DataField
    gFL_UPDONLYSTATUS = new DataField("FL_UPDONLYSTATUS", DataFieldType.Number),
    gRRGPUT_ID = new DataField("RRGPUT_ID", DataFieldType.Number),
    gPUT_ID = new DataField("PUT_ID", DataFieldType.Number),
    gRRGPUT_STATUS = new DataField("RRGPUT_STATUS", DataFieldType.String),
    gRRG_ID = new DataField("RRG_ID", DataFieldType.Number),
    gRRGPUT_PERRECLIMIT = new DataField("RRGPUT_PERRECLIMIT", DataFieldType.Number),
    gRRGPUT_REGDATE = new DataField("RRGPUT_REGDATE", DataFieldType.Date),
    gRRGPUT_REGUSER = new DataField("RRGPUT_REGUSER", DataFieldType.String);

    /// <summary>
    /// Seven columns, shared and mutable.
    /// </summary>
    private static List<DataField> gTableFields = new List<DataField> {
      gRRGPUT_ID, gPUT_ID, gRRGPUT_STATUS, gRRG_ID, gRRGPUT_PERRECLIMIT, gRRGPUT_REGDATE, gRRGPUT_REGUSER };

    /// <summary>
    /// Declared after gRRGPUT_ID because of the text-order rule; placed earlier, its only entry
    /// would be null.
    /// </summary>
    private static readonly List<DataField> _PKFields = new List<DataField> {
        gRRGPUT_ID};
    #endregion

    #region Properties Definitions

    public static string TableName {
      get { return "RECRESTGROUPSXPERUSETYPES"; }
    }

    public static string TableAlias {
      get { return "RRGPUT"; }
    }

    /// <summary>
    /// Declared first but left out of gTableFields, so TableFields has seven entries out of eight
    /// and never includes FL_UPDONLYSTATUS.
    /// </summary>
    public static DataField _FL_UPDONLYSTATUS {
        get { return gFL_UPDONLYSTATUS; }
    }

    public static DataField _RRGPUT_ID {
      get { return gRRGPUT_ID; }
    }

    public static DataField _PUT_ID {
      get { return gPUT_ID; }
    }

    public static DataField _RRGPUT_STATUS {
      get { return gRRGPUT_STATUS; }
    }

    public static DataField _RRG_ID {
      get { return gRRG_ID; }
    }

    public static DataField _RRGPUT_PERRECLIMIT {
      get { return gRRGPUT_PERRECLIMIT; }
    }

    public static DataField _RRGPUT_REGDATE {
      get { return gRRGPUT_REGDATE; }
    }

    public static DataField _RRGPUT_REGUSER {
      get { return gRRGPUT_REGUSER; }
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
