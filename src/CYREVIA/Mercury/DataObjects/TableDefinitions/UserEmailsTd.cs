/*
 * Describes the UserEmails table as static DataField objects with a column name and byte type
 * code, exposed through getters along with the table name and the field, key and partial-key
 * lists, all returned as shared static instances.
 */
using System.Collections.Generic;
using System;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
  public static class UserEmailsTd
  {
    private static DataField gUSR_ID = new DataField( "USR_ID", Convert.ToByte( 0 ) );
    private static DataField gEMT_ID = new DataField( "EMT_ID", Convert.ToByte( 0 ) );
    private static DataField gUSREM_SEQNBR = new DataField( "USREM_SEQNBR", Convert.ToByte( 0 ) );
    private static DataField gUSREM_ACCOUNT = new DataField( "USREM_ACCOUNT", Convert.ToByte( 1 ) );
    private static DataField gUSREM_STATUS = new DataField( "USREM_STATUS", Convert.ToByte( 1 ) );
    private static DataField gUSREM_REGDATE = new DataField( "USREM_REGDATE", Convert.ToByte( 2 ) );
    private static DataField gUSREM_REGUSER = new DataField( "USREM_REGUSER", Convert.ToByte( 1 ) );

    /// <summary>
    /// This list puts EMT_ID before USR_ID, unlike the field declarations and _PKFields; membership
    /// tests ignore order, but any code that walks the list sees this order.
    /// </summary>
    private static List<DataField> gTableFields = new List<DataField>() {
      gEMT_ID,
      gUSR_ID,
      gUSREM_SEQNBR,
      gUSREM_ACCOUNT,
      gUSREM_STATUS,
      gUSREM_REGDATE,
      gUSREM_REGUSER
    };

    /// <summary>
    /// Full key: one USR_ID and EMT_ID pair may hold several rows that differ only in USREM_SEQNBR.
    /// </summary>
    private static readonly List<DataField> _PKFields = new List<DataField>() {
      gUSR_ID,
      gEMT_ID,
      gUSREM_SEQNBR
    };

    /// <summary>
    /// Same two columns as the leading key fields, listed EMT_ID first; together they select all
    /// sequence-numbered rows of one USR_ID and EMT_ID pair.
    /// </summary>
    private static readonly List<DataField> _PKFieldsMinimum = new List<DataField>() {
      gEMT_ID,
      gUSR_ID
    };

    #region Propriedades de Campos
    public static DataField _USR_ID {
      get {
        return gUSR_ID;
      }
    }
    public static DataField _EMT_ID {
      get {
        return gEMT_ID;
      }
    }
    public static DataField _USREM_SEQNBR {
      get {
        return gUSREM_SEQNBR;
      }
    }
    public static DataField _USREM_ACCOUNT {
      get {
        return gUSREM_ACCOUNT;
      }
    }
    public static DataField _USREM_STATUS {
      get {
        return gUSREM_STATUS;
      }
    }
    public static DataField _USREM_REGDATE {
      get {
        return gUSREM_REGDATE;
      }
    }
    public static DataField _USREM_REGUSER {
      get {
        return gUSREM_REGUSER;
      }
    }
    #endregion

    #region Propriedades de Tabela
    public static string TableName {
      get {
        return "UserEmails";
      }
    }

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

    public static List<DataField> PKFieldsMinimum {
      get {
        return _PKFieldsMinimum;
      }
    }
    #endregion
  }
}
