using CYREVIA.Mercury.DataObjects;
using System;
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
  /// <summary>
  /// Definição de tabela automaticamente criada em sexta-feira, 25 de maio de 2018 16:45
  /// </summary>
  public static class LineSelectGroupsTd
  {
    /// <summary>
    /// LINESELECTGROUPS
    /// </summary>
    public static String TableName { get { return "LINESELECTGROUPS"; } }

    /// <summary>
    /// LSG_ID - 
    /// </summary>
    public static DataField _LSG_ID { get { return gLSG_ID; } }
    /// <summary>
    /// LSG_DESC - 
    /// </summary>
    public static DataField _LSG_DESC { get { return gLSG_DESC; } }
    /// <summary>
   	/// LSG_ID:  - 
   	/// LSG_DESC:  - 
   	/// </summary>
    private static DataField gLSG_ID = new DataField("LSG_ID", DataFieldType.Integer);
    /// <summary>
    /// Static initializers run in textual order, so every column field must be declared above the
    /// lists that reference it. Otherwise the list would capture null.
    /// </summary>
    private static DataField gLSG_DESC = new DataField("LSG_DESC", DataFieldType.String);

    /// <summary>
    /// Todos os Campos da tabela LINESELECTGROUPS
    /// </summary>
    public static List<DataField> TableFields { get { return gTableFields; } }

    /// <summary>
    /// This returns the shared list instance, so anything a caller adds or removes changes the key
    /// for every later user.
    /// </summary>
    public static List<DataField> PKFields { get { return _PKFields; } }

    /// <summary>
    /// Todos os Campos da tabela LINESELECTGROUPS<br></br>
    /// <br></br>
    /// LSG_ID: - - LSG_ID<br></br>
    /// LSG_DESC: - - LSG_DESC<br></br>
    /// </summary>
    private static List<DataField> gTableFields = new List<DataField>() { gLSG_ID, gLSG_DESC };


    /// <summary>
    /// Todos os Campos da Chave Primaria LINESELECTGROUPS
    /// </summary>
    private static readonly List<DataField> _PKFields = new List<DataField>() { _LSG_ID };
  }
}
