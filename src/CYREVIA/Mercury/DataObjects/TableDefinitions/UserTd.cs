/*
 * Describes the Users table as static DataField objects, each pairing a column name with a byte
 * type code, and exposes them through getters plus the table name, a sequence name and the field
 * and key lists. The key is the single column USR_ID, and unlike the document, email and telephone
 * definitions, which put USR_ID inside a three-column key, there is no partial-key list. Several
 * declared fields are left out of TableFields, so they can be reached by getter but are absent
 * from any code that walks that list. All getters return shared static instances.
 */
using System.Collections.Generic;
using System;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
  public static class UserTd
  {
    /// <summary>
    /// USR_ID is both the only key column and, as text, the value SequenceName returns.
    /// </summary>
    private static DataField gUSR_ID = new DataField( "USR_ID", Convert.ToByte( 0 ) );
    private static DataField gNAT_ID = new DataField( "NAT_ID", Convert.ToByte( 0 ) );
    private static DataField gCS_ID = new DataField( "CS_ID", Convert.ToByte( 0 ) );
    /// <summary>
    /// OWN_ID has a getter but is not in gTableFields.
    /// </summary>
    private static DataField gOWN_ID = new DataField( "OWN_ID", Convert.ToByte( 0 ) );
    private static DataField gUSR_NAME = new DataField( "USR_NAME", Convert.ToByte( 1 ) );
    private static DataField gUSR_GENDER = new DataField( "USR_GENDER", Convert.ToByte( 1 ) );
    private static DataField gUSR_BIRTHDATE = new DataField( "USR_BIRTHDATE", Convert.ToByte( 2 ) );
    private static DataField gUSR_NAMEMOTHER = new DataField( "USR_NAMEMOTHER", Convert.ToByte( 1 ) );
    private static DataField gUSR_NAMEFATHER = new DataField( "USR_NAMEFATHER", Convert.ToByte( 1 ) );
    private static DataField gUSR_COMMENT = new DataField( "USR_COMMENT", Convert.ToByte( 1 ) );
    private static DataField gUSR_NAMEONCARD1 = new DataField( "USR_NAMEONCARD1", Convert.ToByte( 1 ) );
    private static DataField gUSR_NAMEONCARD2 = new DataField( "USR_NAMEONCARD2", Convert.ToByte( 1 ) );
    private static DataField gUSR_STATUS = new DataField( "USR_STATUS", Convert.ToByte( 1 ) );
    private static DataField gUSR_REGDATE = new DataField( "USR_REGDATE", Convert.ToByte( 2 ) );
    private static DataField gUSR_REGUSER = new DataField( "USR_REGUSER", Convert.ToByte( 1 ) );
    private static DataField gUSR_RESPONSIBLE = new DataField( "USR_RESPONSIBLE", Convert.ToByte( 1 ) );
    /// <summary>
    /// The two gain fields share type code 0 with the id columns rather than the code 1 used by the
    /// name and status columns.
    /// </summary>
    private static DataField gUSR_PERSONALGAIN = new DataField( "USR_PERSONALGAIN", Convert.ToByte( 0 ) );
    private static DataField gUSR_FAMILYGAIN = new DataField( "USR_FAMILYGAIN", Convert.ToByte( 0 ) );
    private static DataField gBK_ID = new DataField( "BK_ID", Convert.ToByte( 0 ) );
    private static DataField gUSR_USERCAD = new DataField( "USR_USERCAD", Convert.ToByte( 1 ) );
    private static DataField gUSR_USERDATE = new DataField( "USR_USERDATE", Convert.ToByte( 2 ) );
    private static DataField gFG_ID = new DataField( "FG_ID", Convert.ToByte( 0 ) );
    private static DataField gSC_ID = new DataField( "SC_ID", Convert.ToByte( 0 ) );
    private static DataField gUSR_DOCRESPONSIBLE = new DataField( "USR_DOCRESPONSIBLE", Convert.ToByte( 1 ) );
    /// <summary>
    /// USRDOC_DOCNUMBER_CPF, USRDOC_DOCNUMBER_RG and USR_EXPORTDATE below are, like OWN_ID, left
    /// out of gTableFields; their document-number names differ from the USRDOC_NUMBER_CPF and
    /// USRDOC_NUMBER_RG fields in UserDocumentsTd.
    /// </summary>
    private static DataField gUSRDOC_DOCNUMBER_CPF = new DataField( "USRDOC_DOCNUMBER_CPF", Convert.ToByte( 1 ) );
    private static DataField gUSRDOC_DOCNUMBER_RG = new DataField( "USRDOC_DOCNUMBER_RG", Convert.ToByte( 1 ) );
    private static DataField gUSR_EXPORTDATE = new DataField( "USR_EXPORTDATE", Convert.ToByte( 2 ) );
    /// <summary>
    /// Last declared field and also the last entry of gTableFields.
    /// </summary>
    private static DataField gUSR_CARDBILLCLOSUREDAY = new DataField( "USR_CARDBILLCLOSUREDAY", Convert.ToByte( 0 ) ); 

    /// <summary>
    /// Holds 24 of the 28 declared fields in declaration order, skipping OWN_ID,
    /// USRDOC_DOCNUMBER_CPF, USRDOC_DOCNUMBER_RG and USR_EXPORTDATE.
    /// </summary>
    private static List<DataField> gTableFields = new List<DataField>() {
      gUSR_ID,
      gNAT_ID,
      gCS_ID,
      gUSR_NAME,
      gUSR_GENDER,
      gUSR_BIRTHDATE,
      gUSR_NAMEMOTHER,
      gUSR_NAMEFATHER,
      gUSR_COMMENT,
      gUSR_NAMEONCARD1,
      gUSR_NAMEONCARD2,
      gUSR_STATUS,
      gUSR_REGDATE,
      gUSR_REGUSER,
      gUSR_RESPONSIBLE,
      gUSR_PERSONALGAIN,
      gUSR_FAMILYGAIN,
      gBK_ID,
      gUSR_USERCAD,
      gUSR_USERDATE,
      gFG_ID,
      gSC_ID,
      gUSR_DOCRESPONSIBLE,
      gUSR_CARDBILLCLOSUREDAY
    };

    /// <summary>
    /// Single-column key; an update data object built like the external-users one would put only
    /// USR_ID into its WHERE text and treat every other passed field as a column to set.
    /// </summary>
    private static readonly List<DataField> _PKFields = new List<DataField>() {
      gUSR_ID
    };

    #region Propriedades de Campos
    /// <summary>
    /// Each getter returns the shared static DataField, so reference comparisons against the lists
    /// succeed.
    /// </summary>
    public static DataField _USR_ID {
      get {
        return gUSR_ID;
      }
    }
    public static DataField _NAT_ID {
      get {
        return gNAT_ID;
      }
    }
    public static DataField _CS_ID {
      get {
        return gCS_ID;
      }
    }
    /// <summary>
    /// Exposed even though gTableFields does not contain it.
    /// </summary>
    public static DataField _OWN_ID {
      get {
        return gOWN_ID;
      }
    }
    public static DataField _USR_NAME {
      get {
        return gUSR_NAME;
      }
    }
    public static DataField _USR_GENDER {
      get {
        return gUSR_GENDER;
      }
    }
    public static DataField _USR_BIRTHDATE {
      get {
        return gUSR_BIRTHDATE;
      }
    }
    public static DataField _USR_NAMEMOTHER {
      get {
        return gUSR_NAMEMOTHER;
      }
    }
    public static DataField _USR_NAMEFATHER {
      get {
        return gUSR_NAMEFATHER;
      }
    }
    public static DataField _USR_COMMENT {
      get {
        return gUSR_COMMENT;
      }
    }
    public static DataField _USR_NAMEONCARD1 {
      get {
        return gUSR_NAMEONCARD1;
      }
    }
    public static DataField _USR_NAMEONCARD2 {
      get {
        return gUSR_NAMEONCARD2;
      }
    }
    public static DataField _USR_STATUS {
      get {
        return gUSR_STATUS;
      }
    }
    public static DataField _USR_REGDATE {
      get {
        return gUSR_REGDATE;
      }
    }
    public static DataField _USR_REGUSER {
      get {
        return gUSR_REGUSER;
      }
    }
    public static DataField _USR_RESPONSIBLE {
      get {
        return gUSR_RESPONSIBLE;
      }
    }
    public static DataField _USR_PERSONALGAIN {
      get {
        return gUSR_PERSONALGAIN;
      }
    }
    public static DataField _USR_FAMILYGAIN {
      get {
        return gUSR_FAMILYGAIN;
      }
    }
    public static DataField _BK_ID {
      get {
        return gBK_ID;
      }
    }
    public static DataField _USR_USERCAD {
      get {
        return gUSR_USERCAD;
      }
    }
    public static DataField _USR_USERDATE {
      get {
        return gUSR_USERDATE;
      }
    }
    public static DataField _FG_ID {
      get {
        return gFG_ID;
      }
    }
    public static DataField _SC_ID {
      get {
        return gSC_ID;
      }
    }
    public static DataField _USR_DOCRESPONSIBLE {
      get {
        return gUSR_DOCRESPONSIBLE;
      }
    }
    public static DataField _USRDOC_DOCNUMBER_CPF {
      get {
        return gUSRDOC_DOCNUMBER_CPF;
      }
    }
    public static DataField _USRDOC_DOCNUMBER_RG {
      get {
        return gUSRDOC_DOCNUMBER_RG;
      }
    }
    public static DataField _USR_EXPORTDATE {
      get {
        return gUSR_EXPORTDATE;
      }
    }
    public static DataField _USR_CARDBILLCLOSUREDAY {
      get {
        return gUSR_CARDBILLCLOSUREDAY;
      }
    }
    #endregion

    #region Propriedades de Tabela
    /// <summary>
    /// The table name is plural while the class name is singular, so commands must be given this
    /// literal, not the class name.
    /// </summary>
    public static string TableName {
      get {
        return "Users";
      }
    }
    /// <summary>
    /// Holds the same text as the USR_ID column name, whereas WebContentTd uses a separate SEQ_
    /// prefixed name.
    /// </summary>
    public static string SequenceName {
      get {
        return "USR_ID";
      }
    }

    /// <summary>
    /// Live static list shared by all callers; changes made through it persist for the process.
    /// </summary>
    public static List<DataField> TableFields {
      get {
        return gTableFields;
      }
    }
    /// <summary>
    /// Also the live static list; altering it changes which fields count as keys everywhere it is
    /// read.
    /// </summary>
    public static List<DataField> PKFields {
      get {
        return _PKFields;
      }
    }
    #endregion
  }
}
