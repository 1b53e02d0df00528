/*
 * Describes the UserTelephones table as static DataField objects with column names and byte type
 * codes, exposed through getters with the table name and the field, key and partial-key lists.
 * Rows are keyed by USR_ID, TT_ID and a sequence number, and the partial key drops the sequence
 * number. Four extra area-code and number fields are declared but left out of TableFields. Every
 * getter returns a shared static instance.
 */
using System.Collections.Generic;
using System;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
  public static class UserTelephonesTd
  {
    private static DataField gUSR_ID = new DataField( "USR_ID", Convert.ToByte( 0 ) );
    private static DataField gTT_ID = new DataField( "TT_ID", Convert.ToByte( 0 ) );
    private static DataField gUSRTEL_SEQNBR = new DataField( "USRTEL_SEQNBR", Convert.ToByte( 0 ) );
    /// <summary>
    /// The area code is declared with type code 0, the same as the id fields, while the number
    /// below uses 1, so the two parts of one telephone carry different type codes.
    /// </summary>
    private static DataField gUSRTEL_AREACODE = new DataField( "USRTEL_AREACODE", Convert.ToByte( 0 ) );
    private static DataField gUSRTEL_NUMBER = new DataField( "USRTEL_NUMBER", Convert.ToByte( 1 ) );
    private static DataField gUSRTEL_COMPLEMENT = new DataField( "USRTEL_COMPLEMENT", Convert.ToByte( 1 ) );
    private static DataField gUSRTEL_STATUS = new DataField( "USRTEL_STATUS", Convert.ToByte( 1 ) );
    private static DataField gUSRTEL_REGDATE = new DataField( "USRTEL_REGDATE", Convert.ToByte( 2 ) );
    private static DataField gUSRTEL_REGUSER = new DataField( "USRTEL_REGUSER", Convert.ToByte( 1 ) );
    /// <summary>
    /// The four _RES and _CEL fields have getters but are not in gTableFields, so code that walks
    /// TableFields never includes them.
    /// </summary>
    private static DataField gUSRTEL_AREACODE_RES = new DataField( "USRTEL_AREACODE_RES", Convert.ToByte( 0 ) );
    private static DataField gUSRTEL_NUMBER_RES = new DataField( "USRTEL_NUMBER_RES", Convert.ToByte( 1 ) );
    private static DataField gUSRTEL_AREACODE_CEL = new DataField( "USRTEL_AREACODE_CEL", Convert.ToByte( 0 ) );
    private static DataField gUSRTEL_NUMBER_CEL = new DataField( "USRTEL_NUMBER_CEL", Convert.ToByte( 1 ) );

    /// <summary>
    /// Nine of the 13 declared fields, in declaration order.
    /// </summary>
    private static List<DataField> gTableFields = new List<DataField>() {
      gUSR_ID,
      gTT_ID,
      gUSRTEL_SEQNBR,
      gUSRTEL_AREACODE,
      gUSRTEL_NUMBER,
      gUSRTEL_COMPLEMENT,
      gUSRTEL_STATUS,
      gUSRTEL_REGDATE,
      gUSRTEL_REGUSER
    };

    /// <summary>
    /// Full key; one USR_ID and TT_ID pair can hold several rows told apart by USRTEL_SEQNBR.
    /// </summary>
    private static readonly List<DataField> _PKFields = new List<DataField>() {
      gUSR_ID,
      gTT_ID,
      gUSRTEL_SEQNBR
    };

    /// <summary>
    /// Listed TT_ID first, unlike _PKFields; membership checks ignore this, but anything that walks
    /// the list sees TT_ID before USR_ID.
    /// </summary>
    private static readonly List<DataField> _PKFieldsMinimum = new List<DataField>() {
      gTT_ID,
      gUSR_ID
    };

    #region Propriedades de Campos
    public static DataField _USR_ID {
      get {
        return gUSR_ID;
      }
    }
    public static DataField _TT_ID {
      get {
        return gTT_ID;
      }
    }
    public static DataField _USRTEL_SEQNBR {
      get {
        return gUSRTEL_SEQNBR;
      }
    }
    public static DataField _USRTEL_AREACODE {
      get {
        return gUSRTEL_AREACODE;
      }
    }
    public static DataField _USRTEL_NUMBER {
      get {
        return gUSRTEL_NUMBER;
      }
    }
    public static DataField _USRTEL_COMPLEMENT {
      get {
        return gUSRTEL_COMPLEMENT;
      }
    }
    public static DataField _USRTEL_STATUS {
      get {
        return gUSRTEL_STATUS;
      }
    }
    public static DataField _USRTEL_REGDATE {
      get {
        return gUSRTEL_REGDATE;
      }
    }
    public static DataField _USRTEL_REGUSER {
      get {
        return gUSRTEL_REGUSER;
      }
    }
    /// <summary>
    /// Getter for a field absent from TableFields.
    /// </summary>
    public static DataField _USRTEL_AREACODE_RES {
      get {
        return gUSRTEL_AREACODE_RES;
      }
    }
    public static DataField _USRTEL_NUMBER_RES {
      get {
        return gUSRTEL_NUMBER_RES;
      }
    }
    public static DataField _USRTEL_AREACODE_CEL {
      get {
        return gUSRTEL_AREACODE_CEL;
      }
    }
    public static DataField _USRTEL_NUMBER_CEL {
      get {
        return gUSRTEL_NUMBER_CEL;
      }
    }
    #endregion

    #region Propriedades de Tabela
    public static string TableName {
      get {
        return "UserTelephones";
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
