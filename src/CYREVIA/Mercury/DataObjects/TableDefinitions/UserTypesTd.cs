/*
 * Describes the UserTypes table: static DataField objects with column names and byte type codes, a
 * getter for each, the table name and a one-column key list, plus a nested enum. There is no
 * TableFields list here, so only the key list and the individual getters are available to callers.
 */
using System.Collections.Generic;
using System;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
  public static class UserTypesTd
  {
    #region Enums
    #region UtType

    /// <summary>
    /// Has one member; casting UtType.RechargeType to int yields 5, and any other number cast to
    /// UtType has no named member.
    /// </summary>
    public enum UtType
    {
      RechargeType = 5
    }
    #endregion
    #endregion

    #region Campos
    private static DataField gUT_ID = new DataField( "UT_ID", Convert.ToByte( 0 ) );
    private static DataField gCTY_ID = new DataField( "CTY_ID", Convert.ToByte( 0 ) );
    private static DataField gUT_TYPE = new DataField( "UT_TYPE", Convert.ToByte( 0 ) );
    private static DataField gUT_DESC = new DataField( "UT_DESC", Convert.ToByte( 1 ) );
    private static DataField gUT_STATUS = new DataField( "UT_STATUS", Convert.ToByte( 1 ) );
    private static DataField gUT_REGDATE = new DataField( "UT_REGDATE", Convert.ToByte( 2 ) );
    private static DataField gUT_REGUSER = new DataField( "UT_REGUSER", Convert.ToByte( 1 ) );
    private static DataField gUT_MINAGEALLOWED = new DataField( "UT_MINAGEALLOWED", Convert.ToByte( 0 ) );
    private static DataField gUT_MAXAGEALLOWED = new DataField( "UT_MAXAGEALLOWED", Convert.ToByte( 0 ) );

    /// <summary>
    /// UT_ID alone is the key; the other columns, including CTY_ID and UT_TYPE, are plain data to
    /// an update.
    /// </summary>
    private static readonly List<DataField> _PKFields = new List<DataField>() {
      gUT_ID
    };
    #endregion

    #region Propriedades de Campos
    public static DataField _UT_ID {
      get {
        return gUT_ID;
      }
    }
    public static DataField _CTY_ID {
      get {
        return gCTY_ID;
      }
    }
    public static DataField _UT_TYPE {
      get {
        return gUT_TYPE;
      }
    }
    public static DataField _UT_DESC {
      get {
        return gUT_DESC;
      }
    }
    public static DataField _UT_STATUS {
      get {
        return gUT_STATUS;
      }
    }
    public static DataField _UT_REGDATE {
      get {
        return gUT_REGDATE;
      }
    }
    public static DataField _UT_REGUSER {
      get {
        return gUT_REGUSER;
      }
    }

    /// <summary>
    /// Getter names drop the UT_ prefix for the two age limits while the column names keep it, so
    /// code that looks up fields by getter name must use _MINAGEALLOWED and _MAXAGEALLOWED.
    /// </summary>
    public static DataField _MINAGEALLOWED {
      get {
        return gUT_MINAGEALLOWED;
      }
    }
    public static DataField _MAXAGEALLOWED {
      get {
        return gUT_MAXAGEALLOWED;
      }
    }
    #endregion

    #region Propriedades de Tabela
    public static string TableName {
      get {
        return "UserTypes";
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
