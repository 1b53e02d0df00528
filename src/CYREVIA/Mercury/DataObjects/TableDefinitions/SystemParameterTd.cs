/*
 * Describes the table named "SYSTEMPARAMETERS" as nine static DataField objects and lists SP_TYPE,
 * then SP_CODE, as its key in PKFields. All columns are String except SP_REGDATE, which is
 * DateTime, and SP_CERTIFICATE, which is Number. The class also declares the Values enum, but
 * nothing in this class ties Values to a column. Every getter returns the same shared object on
 * each call.
 */
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
  public static class SystemParameterTd
  {
    /// <summary>
    /// Members have no explicit numbers, so they take 0 to 14 in declaration order. Inserting or
    /// reordering one shifts the numbers of all those after it. ToString() returns each name
    /// exactly as written.
    /// </summary>
    public enum Values
    {
      EXTDATAFIELDVALIDITY,
      BANKUSED,            
      CEDENTEBOLETOS,      
      NOSSONUMERO_FINAL,   
      AUTO_PRINTBILET,     
      PRVEXPIREDATE,       
      USEEXPDATETOBILLET,  
      QTDCALCVCTO,         
      QTDMINDAYSFORSCH,    
      EXTRACTLIMITDAYS,    
      DAYSBEFAPPVALENDDT,
      Enabled,
      OrderValidDays,
      bolVencPrimVenc,
      numVencPrimVenc
    }

    #region Attributes

    private static DataField gSP_TYPE = new DataField("SP_TYPE", DataFieldType.String);
    private static DataField gSP_CODE = new DataField("SP_CODE", DataFieldType.String);
    private static DataField gSP_DATATYPE = new DataField("SP_DATATYPE", DataFieldType.String);
    private static DataField gSP_VALUE = new DataField("SP_VALUE", DataFieldType.String);
    private static DataField gSP_STATUS = new DataField("SP_STATUS", DataFieldType.String);
    private static DataField gSP_REGDATE = new DataField("SP_REGDATE", DataFieldType.DateTime);
    private static DataField gSP_REGUSER = new DataField("SP_REGUSER", DataFieldType.String);
    private static DataField gSP_CERTIFICATE = new DataField("SP_CERTIFICATE", DataFieldType.Number);
    /// <summary>
    /// The field and property are named SP_VALUE_LIKE, but the column string is SP_LIKE_VALUE with
    /// the words swapped, so a name built from the property name will not match what this DataField
    /// carries.
    /// </summary>
    private static DataField gSP_VALUE_LIKE = new DataField("SP_LIKE_VALUE", DataFieldType.String);

    /// <summary>
    /// Declared after the fields so the static initializer finds them assigned. The returned List
    /// is shared, so edits made by one caller are seen by all.
    /// </summary>
    private static readonly List<DataField> _PKFields =
      new List<DataField>()
    {
      gSP_TYPE, gSP_CODE
    };

    #endregion

    #region Propriedades

    public static string TableName
    {
      get { return "SYSTEMPARAMETERS"; }
    }

    public static DataField _SP_TYPE
    {
      get { return gSP_TYPE; }
    }

    public static DataField _SP_CODE
    {
      get { return gSP_CODE; }
    }

    public static DataField _SP_DATATYPE
    {
      get { return gSP_DATATYPE; }
    }

    public static DataField _SP_VALUE
    {
      get { return gSP_VALUE; }
    }

    public static DataField _SP_STATUS
    {
      get { return gSP_STATUS; }
    }

    public static DataField _SP_REGDATE
    {
      get { return gSP_REGDATE; }
    }

    public static DataField _SP_REGUSER
    {
      get { return gSP_REGUSER; }
    }

    public static DataField _SP_CERTIFICATE
    {
      get { return gSP_CERTIFICATE; }
    }

    public static DataField _SP_VALUE_LIKE
    {
      get { return gSP_VALUE_LIKE; }
    }

    public static List<DataField> PKFields
    {
      get { return _PKFields; }
    }

    #endregion
  }
}
