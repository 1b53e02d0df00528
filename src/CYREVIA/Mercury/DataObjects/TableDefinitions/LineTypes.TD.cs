using CYREVIA.Mercury.DataObjects;
using System;
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
  /// <summary>
  /// Definição de tabela automaticamente criada em sexta-feira, 25 de maio de 2018 17:42
  /// </summary>
  public static class LineTypesTd
  {
    /// <summary>
    /// LineTypes
    /// </summary>
    public static String TableName { get { return "LineTypes"; } }

    /// <summary>
    /// LT_CODE - 
    /// </summary>
    public static DataField _LT_CODE { get { return gLT_CODE; } }
    /// <summary>
    /// LT_DESC - 
    /// </summary>
    public static DataField _LT_DESC { get { return gLT_DESC; } }
    /// <summary>
    /// LT_VALCODE - 
    /// </summary>
    public static DataField _LT_VALCODE { get { return gLT_VALCODE; } }
    /// <summary>
    /// LT_STATUS - 
    /// </summary>
    public static DataField _LT_STATUS { get { return gLT_STATUS; } }
    /// <summary>
    /// LT_REGDATE - 
    /// </summary>
    public static DataField _LT_REGDATE { get { return gLT_REGDATE; } }
    /// <summary>
    /// LT_REGUSER - 
    /// </summary>
    public static DataField _LT_REGUSER { get { return gLT_REGUSER; } }
    /// <summary>
   	/// LT_CODE:  - 
   	/// LT_DESC:  - 
   	/// LT_VALCODE:  - 
   	/// LT_STATUS:  - 
   	/// LT_REGDATE:  - 
   	/// LT_REGUSER:  - 
   	/// </summary>
    private static DataField gLT_CODE = new DataField("LT_CODE", DataFieldType.String);
    /// <summary>
    /// LT_CODE is a string, so the single-column key for LineTypes is a string, not an integer.
    /// </summary>
    private static DataField gLT_DESC = new DataField("LT_DESC", DataFieldType.String);
    /// <summary>
    /// LT_VALCODE is the only integer column in this table.
    /// </summary>
    private static DataField gLT_VALCODE = new DataField("LT_VALCODE", DataFieldType.Integer);
    private static DataField gLT_STATUS = new DataField("LT_STATUS", DataFieldType.String);
    /// <summary>
    /// LT_REGDATE is typed as a string here, unlike the REGDATE columns of other tables, so values
    /// are handled as text.
    /// </summary>
    private static DataField gLT_REGDATE = new DataField("LT_REGDATE", DataFieldType.String);
    private static DataField gLT_REGUSER = new DataField("LT_REGUSER", DataFieldType.String);

    /// <summary>
    /// Todos os Campos da tabela LineTypes
    /// </summary>
    public static List<DataField> TableFields { get { return gTableFields; } }

    /// <summary>
    /// The list is shared and mutable, so callers must not modify it.
    /// </summary>
    public static List<DataField> PKFields { get { return _PKFields; } }

    /// <summary>
    /// Todos os Campos da tabela LineTypes<br></br>
    /// <br></br>
    /// LT_CODE: LT_CODE - - LT_CODE<br></br>
    /// LT_DESC: LT_DESC - - LT_DESC<br></br>
    /// LT_VALCODE: LT_VALCODE - - LT_VALCODE<br></br>
    /// LT_STATUS: LT_STATUS - - LT_STATUS<br></br>
    /// LT_REGDATE: LT_REGDATE - - LT_REGDATE<br></br>
    /// LT_REGUSER: LT_REGUSER - - LT_REGUSER<br></br>
    /// </summary>
    private static List<DataField> gTableFields = new List<DataField>() { gLT_CODE, gLT_DESC, gLT_VALCODE, gLT_STATUS, gLT_REGDATE, gLT_REGUSER };


    /// <summary>
    /// Todos os Campos da Chave Primaria LineTypes
    /// </summary>
    private static readonly List<DataField> _PKFields = new List<DataField>() { _LT_CODE };
  }
}
