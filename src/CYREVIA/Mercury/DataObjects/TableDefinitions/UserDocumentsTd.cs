/*
 * Describes the UserDocuments table as static DataField objects, each built from a column name and
 * a byte type code, and exposes them through getters together with the table name and three field
 * lists. Data objects use TableName to build commands and PKFields to separate key columns from
 * data columns, as the external-users update does for its own table. Every getter returns the same
 * static instance, so the lists are shared by all callers and a change made through one is seen by
 * every other.
 */
using System.Collections.Generic;
using System;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
  public static class UserDocumentsTd
  {
    /// <summary>
    /// DT_ID, USR_ID and USRDOC_SEQNBR are the three fields gathered into _PKFields below; all
    /// three carry type code 0.
    /// </summary>
    private static DataField gDT_ID = new DataField( "DT_ID", Convert.ToByte( 0 ) );
    private static DataField gUSR_ID = new DataField( "USR_ID", Convert.ToByte( 0 ) );
    private static DataField gUSRDOC_SEQNBR = new DataField( "USRDOC_SEQNBR", Convert.ToByte( 0 ) );
    private static DataField gST_CODE = new DataField( "ST_CODE", Convert.ToByte( 1 ) );
    private static DataField gUSRDOC_NUMBER = new DataField( "USRDOC_NUMBER", Convert.ToByte( 1 ) );
    /// <summary>
    /// The CPF and RG number fields have getters but are left out of gTableFields, so code that
    /// walks TableFields never sees them; ACCOUNTNUMBER below is left out the same way.
    /// </summary>
    private static DataField gUSRDOC_NUMBER_CPF = new DataField( "USRDOC_NUMBER_CPF", Convert.ToByte( 1 ) );
    private static DataField gUSRDOC_NUMBER_RG = new DataField( "USRDOC_NUMBER_RG", Convert.ToByte( 1 ) );
    private static DataField gUSRDOC_EMISSIONDATE = new DataField( "USRDOC_EMISSIONDATE", Convert.ToByte( 2 ) );
    private static DataField gUSRDOC_INSTITUTION = new DataField( "USRDOC_INSTITUTION", Convert.ToByte( 1 ) );
    private static DataField gUSRDOC_LIVRO = new DataField( "USRDOC_LIVRO", Convert.ToByte( 1 ) );
    private static DataField gUSRDOC_COMPLEMENT = new DataField( "USRDOC_COMPLEMENT", Convert.ToByte( 1 ) );
    private static DataField gUSRDOC_FOLHA = new DataField( "USRDOC_FOLHA", Convert.ToByte( 1 ) );
    private static DataField gUSRDOC_TERMO = new DataField( "USRDOC_TERMO", Convert.ToByte( 1 ) );
    private static DataField gUSRDOC_CIRC = new DataField( "USRDOC_CIRC", Convert.ToByte( 1 ) );
    private static DataField gUSRDOC_CITY = new DataField( "USRDOC_CITY", Convert.ToByte( 1 ) );
    private static DataField gUSRDOC_SUBDISTRICT = new DataField( "USRDOC_SUBDISTRICT", Convert.ToByte( 1 ) );
    private static DataField gUSRDOC_STATUS = new DataField( "USRDOC_STATUS", Convert.ToByte( 1 ) );
    private static DataField gUSRDOC_REGDATE = new DataField( "USRDOC_REGDATE", Convert.ToByte( 2 ) );
    private static DataField gUSRDOC_REGUSER = new DataField( "USRDOC_REGUSER", Convert.ToByte( 1 ) );
    private static DataField gACCOUNTNUMBER = new DataField( "ACCOUNTNUMBER", Convert.ToByte( 1 ) );

    /// <summary>
    /// Lists 17 of the 20 declared fields in declaration order, skipping USRDOC_NUMBER_CPF,
    /// USRDOC_NUMBER_RG and ACCOUNTNUMBER.
    /// </summary>
    private static List<DataField> gTableFields = new List<DataField>() {
      gDT_ID,
      gUSR_ID,
      gUSRDOC_SEQNBR,
      gST_CODE,
      gUSRDOC_NUMBER,
      gUSRDOC_EMISSIONDATE,
      gUSRDOC_INSTITUTION,
      gUSRDOC_LIVRO,
      gUSRDOC_COMPLEMENT,
      gUSRDOC_FOLHA,
      gUSRDOC_TERMO,
      gUSRDOC_CIRC,
      gUSRDOC_CITY,
      gUSRDOC_SUBDISTRICT,
      gUSRDOC_STATUS,
      gUSRDOC_REGDATE,
      gUSRDOC_REGUSER
    };

    /// <summary>
    /// Full primary key; because it holds the very instances the getters return, a Contains test
    /// with a field taken from _DT_ID, _USR_ID or _USRDOC_SEQNBR finds it even if DataField
    /// compares only by reference.
    /// </summary>
    private static readonly List<DataField> _PKFields = new List<DataField>() {
      gDT_ID,
      gUSR_ID,
      gUSRDOC_SEQNBR
    };

    /// <summary>
    /// Key without the sequence number: a DT_ID plus USR_ID pair picks out every row sharing those
    /// two values, whatever its USRDOC_SEQNBR.
    /// </summary>
    private static readonly List<DataField> _PKFieldsMinimum = new List<DataField>() {
      gDT_ID,
      gUSR_ID
    };

    #region Propriedades de Campos
    /// <summary>
    /// Getters hand out the shared static DataField, not a copy.
    /// </summary>
    public static DataField _DT_ID {
      get {
        return gDT_ID;
      }
    }
    public static DataField _USR_ID {
      get {
        return gUSR_ID;
      }
    }
    public static DataField _USRDOC_SEQNBR {
      get {
        return gUSRDOC_SEQNBR;
      }
    }
    public static DataField _ST_CODE {
      get {
        return gST_CODE;
      }
    }
    public static DataField _USRDOC_NUMBER {
      get {
        return gUSRDOC_NUMBER;
      }
    }
    public static DataField _USRDOC_NUMBER_CPF {
      get {
        return gUSRDOC_NUMBER_CPF;
      }
    }
    public static DataField _USRDOC_NUMBER_RG {
      get {
        return gUSRDOC_NUMBER_RG;
      }
    }
    public static DataField _USRDOC_EMISSIONDATE {
      get {
        return gUSRDOC_EMISSIONDATE;
      }
    }
    public static DataField _USRDOC_INSTITUTION {
      get {
        return gUSRDOC_INSTITUTION;
      }
    }
    public static DataField _USRDOC_LIVRO {
      get {
        return gUSRDOC_LIVRO;
      }
    }
    public static DataField _USRDOC_COMPLEMENT {
      get {
        return gUSRDOC_COMPLEMENT;
      }
    }
    public static DataField _USRDOC_FOLHA {
      get {
        return gUSRDOC_FOLHA;
      }
    }
    public static DataField _USRDOC_TERMO {
      get {
        return gUSRDOC_TERMO;
      }
    }
    public static DataField _USRDOC_CIRC {
      get {
        return gUSRDOC_CIRC;
      }
    }
    public static DataField _USRDOC_CITY {
      get {
        return gUSRDOC_CITY;
      }
    }
    public static DataField _USRDOC_SUBDISTRICT {
      get {
        return gUSRDOC_SUBDISTRICT;
      }
    }
    public static DataField _USRDOC_STATUS {
      get {
        return gUSRDOC_STATUS;
      }
    }
    public static DataField _USRDOC_REGDATE {
      get {
        return gUSRDOC_REGDATE;
      }
    }
    public static DataField _USRDOC_REGUSER {
      get {
        return gUSRDOC_REGUSER;
      }
    }
    public static DataField _ACCOUNTNUMBER {
      get {
        return gACCOUNTNUMBER;
      }
    }
    #endregion

    #region Propriedades de Tabela
    /// <summary>
    /// Literal table name that data objects hand to their command constructors.
    /// </summary>
    public static string TableName {
      get {
        return "UserDocuments";
      }
    }

    /// <summary>
    /// Returns the live static list; adding or removing items through it changes the list for every
    /// later caller.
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

    public static List<DataField> PKFieldsMinimum {
      get {
        return _PKFieldsMinimum;
      }
    }
    #endregion
  }
}
