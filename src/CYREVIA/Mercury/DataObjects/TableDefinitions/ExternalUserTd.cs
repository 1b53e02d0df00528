/*
 * Describes the ExternalUser table for the database layer: table and sequence names, one static
 * DataField per column with its name and type, and shared lists of the stored columns and of the
 * key. Callers read single columns through the underscore-prefixed properties, and the two enums
 * give codes for status and type.
 */
using CYREVIA.Framework.DataBase;
using System;
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
  public static class ExternalUserTd
  {
    #region Definitions
    public static string TableName { get { return "ExternalUser"; } }
    /// <summary>
    /// Returns the same text as the key column EUSR_ID.
    /// </summary>
    public static string SequenceName 
    { 
      get 
        { 
          return "EUSR_ID"; 
        } 
    }


    #region DataField
    /// <summary>
    /// Static initializers run in text order, so these must stay above gTableFields and _PKFields;
    /// placed below them, the lists would hold nulls.
    /// </summary>
    static DataField gEUSR_ID = new DataField("EUSR_ID", DataFieldType.Integer);
    static DataField gPIU_ID = new DataField("PIU_ID", DataFieldType.Integer);
    static DataField gEUSR_LOGIN = new DataField("EUSR_LOGIN", DataFieldType.String);
    static DataField gEUSR_EMAIL = new DataField("EUSR_EMAIL", DataFieldType.String);
    static DataField gEUSR_PASSWORD = new DataField("EUSR_PASSWORD", DataFieldType.String);
    static DataField gEUSR_PAGEREDIRECT = new DataField("EUSR_PAGEREDIRECT", DataFieldType.String);
    static DataField gEUSR_PASSWORD_NEW = new DataField("EUSR_PASSWORD_NEW", DataFieldType.String);
    static DataField gEUSR_PASSWORD_CONFIRM = new DataField("EUSR_PASSWORD_CONFIRM", DataFieldType.String);
    static DataField gEUSR_TYPE = new DataField("EUSR_TYPE", DataFieldType.Integer);
    static DataField gEUSR_REQTYPE    = new DataField("EUSR_REQTYPE"   , DataFieldType.Integer);
    static DataField gUSR_ID = new DataField("USR_ID", DataFieldType.Integer);
    static DataField gEUSR_STATUS = new DataField("EUSR_STATUS", DataFieldType.String);
    static DataField gWPD_ID = new DataField("WPD_ID", DataFieldType.Integer);
    static DataField gEUSR_REGDATE = new DataField("EUSR_REGDATE", DataFieldType.DateTime);
    static DataField gEUSR_REGUSER = new DataField("EUSR_REGUSER", DataFieldType.String);


    #endregion


    #region Fields

    /// <summary>
    /// Each underlying int is the letter's character code, so Active is 65; a cast to char gives
    /// back the letter, while the EUSR_STATUS column itself is declared as String.
    /// </summary>
    public enum EusrStatus
    {
      Active = 'A',
      Inactive = 'I',
      Blocked = 'T',
      // Set by ExternalUser while a new user's data is checked; its letter is given nowhere else.
      BeingValidated = 'V'
    }

    /// <summary>
    /// Integer codes starting at 1; no member is 0, yet default(EusrType) is 0.
    /// </summary>
    public enum EusrType
    {
      WebGarage = 1,
      WebSales = 2,
    }

    public static DataField _EUSR_ID { get { return gEUSR_ID; } }
    public static DataField _PIU_ID { get { return gPIU_ID; } }
    public static DataField _EUSR_LOGIN { get { return gEUSR_LOGIN; } }
    public static DataField _EUSR_EMAIL { get { return gEUSR_EMAIL; } }
    public static DataField _EUSR_PASSWORD { get { return gEUSR_PASSWORD; } }
    public static DataField _EUSR_PAGEREDIRECT { get { return gEUSR_PAGEREDIRECT; } }
    public static DataField _EUSR_PASSWORD_NEW { get { return gEUSR_PASSWORD_NEW; } }
    public static DataField _EUSR_PASSWORD_CONFIRM { get { return gEUSR_PASSWORD_CONFIRM; } }
    public static DataField _EUSR_TYPE { get { return gEUSR_TYPE; } }
    public static DataField _EUSR_REQTYPE { get { return gEUSR_REQTYPE; } }
    public static DataField _USR_ID { get { return gUSR_ID; } }
    public static DataField _EUSR_STATUS { get { return gEUSR_STATUS; } }
    public static DataField _WPD_ID { get { return gWPD_ID; } }
    public static DataField _EUSR_REGDATE { get { return gEUSR_REGDATE; } }
    public static DataField _EUSR_REGUSER { get { return gEUSR_REGUSER; } }


    #endregion

    #region Lists
    /// <summary>
    /// Holds twelve of the fifteen columns: EUSR_PAGEREDIRECT, EUSR_PASSWORD_NEW and
    /// EUSR_PASSWORD_CONFIRM have accessors but are left out, and EUSR_REQTYPE comes last. This
    /// list is not readonly and TableFields returns it itself, so changes made by one caller reach
    /// all.
    /// </summary>
    static List<DataField> gTableFields = new List<DataField>()
    {
      gEUSR_ID,
      gPIU_ID,
      gEUSR_LOGIN,
      gEUSR_EMAIL,
      gEUSR_PASSWORD,
      gEUSR_TYPE,
      gUSR_ID,
      gEUSR_STATUS,
      gWPD_ID,
      gEUSR_REGDATE,
      gEUSR_REGUSER,
      gEUSR_REQTYPE
    };
    public static List<DataField> TableFields { get { return gTableFields; } }

    /// <summary>
    /// Holds only EUSR_ID; readonly stops reassignment of the field, not changes to the list's
    /// contents.
    /// </summary>
    static readonly List<DataField> _PKFields = new List<DataField>()
    {
      gEUSR_ID
    };
    public static List<DataField> PKFields { get { return ExternalUserTd._PKFields; } }
    #endregion
    #endregion

  }
}
