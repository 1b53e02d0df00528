/*
 * Describes the UsersXUserTypes link table with static DataField objects, their getters, its table
 * name and a three-column key list; it has no TableFields list.
 */
using System.Collections.Generic;
using System;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
  public static class UserXUserTypesTd
  {
    private static DataField gUSR_ID = new DataField( "USR_ID", Convert.ToByte( 0 ) );
    private static DataField gUT_ID = new DataField( "UT_ID", Convert.ToByte( 0 ) );
    private static DataField gUSRUT_SEQNBR = new DataField( "USRUT_SEQNBR", Convert.ToByte(0));
    private static DataField gUSRUT_STATUS = new DataField( "USRUT_STATUS", Convert.ToByte(1));
    private static DataField gUSRUT_REGDATE = new DataField( "USRUT_REGDATE", Convert.ToByte(2));
    private static DataField gUSRUT_REGUSER = new DataField( "USRUT_REGUSER", Convert.ToByte(1));
    
    /// <summary>
    /// Full key; one USR_ID and UT_ID pair can have several rows distinguished by USRUT_SEQNBR, and
    /// every column outside these three is data.
    /// </summary>
    private static readonly List<DataField> _PKFields = new List<DataField>() {
      gUSR_ID,
      gUT_ID,
      gUSRUT_SEQNBR
    };

    #region Propriedades de Campos
    public static DataField _USR_ID {
      get {
        return gUSR_ID;
      }
    }
    public static DataField _UT_ID {
      get {
        return gUT_ID;
      }
    }
    public static DataField _USRUT_SEQNBR {
      get {
        return gUSRUT_SEQNBR;
      }
    }
    public static DataField _USRUT_STATUS {
      get {
        return gUSRUT_STATUS;
      }
    }
    public static DataField _USRUT_REGDATE {
      get {
        return gUSRUT_REGDATE;
      }
    }
    public static DataField _USRUT_REGUSER {
      get {
        return gUSRUT_REGUSER;
      }
    }
    #endregion

    #region Propriedades de Tabela
    /// <summary>
    /// The table name starts with Users, plural, while the class name starts with User, so the
    /// string, not the class name, has to be passed to commands.
    /// </summary>
    public static string TableName {
      get {
        return "UsersXUserTypes";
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
