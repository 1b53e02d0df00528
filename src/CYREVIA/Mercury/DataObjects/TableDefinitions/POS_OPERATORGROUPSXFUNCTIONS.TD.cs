using CYREVIA.Mercury.DataObjects;
using System;
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
  /// <summary>
  /// Definição de tabela automaticamente criada em sexta-feira, 25 de maio de 2018 16:25
  /// </summary>
  public static class PosOperatorGroupsXFunctionsTd
  {
    /// <summary>
    /// POS_OPERATORGROUPSXFUNCTIONS
    /// </summary>
    public static String TableName { get { return "POS_OPERATORGROUPSXFUNCTIONS"; } }
    /// Alias utilizado sempre que a tabela estiver incluída em um comando SQL
    /// </summary>
    public static String TableAlias { get { return "POGF"; } }

    /// <summary>
    /// POGF_ID - 
    /// </summary>
    public static DataField _POGF_ID { get { return gPOGF_ID; } }
    /// <summary>
    /// POSF_ID - 
    /// </summary>
    public static DataField _POSF_ID { get { return gPOSF_ID; } }
    /// <summary>
    /// POG_ID - 
    /// </summary>
    public static DataField _POG_ID { get { return gPOG_ID; } }
    /// <summary>
   	/// POGF_ID:  - - POGF_ID
   	/// POSF_ID:  - - POSF_ID
   	/// POG_ID:  - - POG_ID
   	/// </summary>
    private static DataField gPOGF_ID = new DataField("POGF_ID", DataFieldType.Integer);
    /// <summary>
    /// POSF_ID and POG_ID use the same names as the keys of POS_FUNCTIONS and POS_OPERATORGROUPS.
    /// </summary>
    private static DataField gPOSF_ID = new DataField("POSF_ID", DataFieldType.Integer);
    private static DataField gPOG_ID = new DataField("POG_ID", DataFieldType.Integer);

    /// <summary>
    /// Todos os Campos da tabela POS_OPERATORGROUPSXFUNCTIONS
    /// </summary>
    public static List<DataField> TableFields { get { return gTableFields; } }

    /// <summary>
    /// The key is only POGF_ID, not the pair POSF_ID and POG_ID.
    /// </summary>
    public static List<DataField> PKFields { get { return _PKFields; } }

    /// <summary>
    /// Todos os Campos da tabela POS_OPERATORGROUPSXFUNCTIONS<br></br>
    /// <br></br>
    /// POGF_ID: POGF_ID -  - POGF_ID<br></br>
    /// POSF_ID: POSF_ID -  - POSF_ID<br></br>
    /// POG_ID: POG_ID -  - POG_ID<br></br>
    /// </summary>
    private static List<DataField> gTableFields = new List<DataField>() { gPOGF_ID, gPOSF_ID, gPOG_ID };


    /// <summary>
    /// Todos os Campos da Chave Primaria POS_OPERATORGROUPSXFUNCTIONS
    /// </summary>
    private static readonly List<DataField> _PKFields = new List<DataField>() { _POGF_ID };
  }
}
