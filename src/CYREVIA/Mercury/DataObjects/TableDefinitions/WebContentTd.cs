/*
 * Describes the WebContent table as static DataField objects with column names and byte type
 * codes, exposed through getters along with the table name, an alias, a sequence name and the
 * field and key lists. Unlike the user-related definitions, every declared field appears in
 * TableFields, and the key is the single column WC_ID. All getters return shared static instances,
 * so changes made to a returned list are seen by every caller.
 */
using System.Collections.Generic;
using System;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
  public static class WebContentTd
  {
    private static DataField gWC_ID = new DataField( "WC_ID", Convert.ToByte( 0 ) );
    private static DataField gWC_DESC = new DataField( "WC_DESC", Convert.ToByte( 1 ) );
    private static DataField gSF_ID = new DataField( "SF_ID", Convert.ToByte( 0 ) );
    private static DataField gWCT_ID = new DataField( "WCT_ID", Convert.ToByte( 0 ) );
    private static DataField gWCG_ID = new DataField( "WCG_ID", Convert.ToByte( 0 ) );
    private static DataField gWC_TITLE = new DataField( "WC_TITLE", Convert.ToByte( 1 ) );
    private static DataField gWC_FORMNAME = new DataField( "WC_FORMNAME", Convert.ToByte( 1 ) );
    /// <summary>
    /// WC_TEXT is the only field here declared with type code 5; every other field uses 0, 1 or 2.
    /// </summary>
    private static DataField gWC_TEXT = new DataField( "WC_TEXT", Convert.ToByte( 5 ) );
    /// <summary>
    /// Start and end dates share type code 2 with the registration date.
    /// </summary>
    private static DataField gWC_STARTDATE = new DataField( "WC_STARTDATE", Convert.ToByte( 2 ) );
    private static DataField gWC_ENDDATE = new DataField( "WC_ENDDATE", Convert.ToByte( 2 ) );
    private static DataField gWC_PRIORITY = new DataField( "WC_PRIORITY", Convert.ToByte( 0 ) );
    private static DataField gWC_STATUS = new DataField( "WC_STATUS", Convert.ToByte( 1 ) );
    private static DataField gWC_REGDATE = new DataField( "WC_REGDATE", Convert.ToByte( 2 ) );
    private static DataField gWC_REGUSER = new DataField( "WC_REGUSER", Convert.ToByte( 1 ) );

    /// <summary>
    /// All 14 declared fields, in declaration order.
    /// </summary>
    private static List<DataField> gTableFields = new List<DataField>() {
      gWC_ID,
      gWC_DESC,
      gSF_ID,
      gWCT_ID,
      gWCG_ID,
      gWC_TITLE,
      gWC_FORMNAME,
      gWC_TEXT,
      gWC_STARTDATE,
      gWC_ENDDATE,
      gWC_PRIORITY,
      gWC_STATUS,
      gWC_REGDATE,
      gWC_REGUSER
    };

    /// <summary>
    /// Only WC_ID is a key; every other field in TableFields is non-key data.
    /// </summary>
    private static readonly List<DataField> _PKFields = new List<DataField>() {
      gWC_ID
    };

    #region Propriedades de Campos
    public static DataField _WC_ID {
      get {
        return gWC_ID;
      }
    }
    public static DataField _WC_DESC {
      get {
        return gWC_DESC;
      }
    }
    public static DataField _SF_ID {
      get {
        return gSF_ID;
      }
    }
    public static DataField _WCT_ID {
      get {
        return gWCT_ID;
      }
    }
    public static DataField _WCG_ID {
      get {
        return gWCG_ID;
      }
    }
    public static DataField _WC_TITLE {
      get {
        return gWC_TITLE;
      }
    }
    public static DataField _WC_FORMNAME {
      get {
        return gWC_FORMNAME;
      }
    }
    public static DataField _WC_TEXT {
      get {
        return gWC_TEXT;
      }
    }
    public static DataField _WC_STARTDATE {
      get {
        return gWC_STARTDATE;
      }
    }
    public static DataField _WC_ENDDATE {
      get {
        return gWC_ENDDATE;
      }
    }
    public static DataField _WC_PRIORITY {
      get {
        return gWC_PRIORITY;
      }
    }
    public static DataField _WC_STATUS {
      get {
        return gWC_STATUS;
      }
    }
    public static DataField _WC_REGDATE {
      get {
        return gWC_REGDATE;
      }
    }
    public static DataField _WC_REGUSER {
      get {
        return gWC_REGUSER;
      }
    }
    #endregion

    #region Propriedades de Tabela
    public static string TableName {
      get {
        return "WebContent";
      }
    }
    /// <summary>
    /// Short alias returned separately from TableName; of these table definitions, only
    /// WebContentTd offers one.
    /// </summary>
    public static string TableAlias {
      get {
        return "WC";
      }
    }
    /// <summary>
    /// Unlike UserTd, whose sequence name equals its key column name, this name is distinct from
    /// WC_ID.
    /// </summary>
    public static string SequenceName {
      get {
        return "SEQ_WC_ID";
      }
    }

    /// <summary>
    /// Live static list; altering it changes the field set for every caller.
    /// </summary>
    public static List<DataField> TableFields {
      get {
        return gTableFields;
      }
    }
    public static List<DataField> PKFields {
      get {
        return _PKFields;
      }
    }
    #endregion
  }
}
