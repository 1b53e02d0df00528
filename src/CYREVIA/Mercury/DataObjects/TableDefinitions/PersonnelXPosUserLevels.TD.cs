using CYREVIA.Mercury.DataObjects;
using System;
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
  /// <summary>
  /// Definição de tabela automaticamente criada em sexta-feira, 25 de maio de 2018 16:39
  /// </summary>
  public static class PersonnelXPosUserLevelsTd
  {
    /// <summary>
    /// PERSONNELXPOS_USERLEVELS
    /// </summary>
    public static String TableName { get { return "PERSONNELXPOS_USERLEVELS"; } }
    /// Alias utilizado sempre que a tabela estiver incluída em um comando SQL
    /// </summary>
    public static String TableAlias { get { return "PRSPUL"; } }

    /// <summary>
    /// PUL_CODE - 
    /// </summary>
    public static DataField _PUL_CODE { get { return gPUL_CODE; } }
    /// <summary>
    /// PRS_PIN - 
    /// </summary>
    public static DataField _PRS_PIN { get { return gPRS_PIN; } }
    /// <summary>
    /// PRSPUL_REGUSER - 
    /// </summary>
    public static DataField _PRSPUL_REGUSER { get { return gPRSPUL_REGUSER; } }
    /// <summary>
    /// PRSPUL_REGDATE - 
    /// </summary>
    public static DataField _PRSPUL_REGDATE { get { return gPRSPUL_REGDATE; } }
    /// <summary>
    /// PRS_ID - 
    /// </summary>
    public static DataField _PRS_ID { get { return gPRS_ID; } }
    /// <summary>
    /// POG_ID - 
    /// </summary>
    public static DataField _POG_ID { get { return gPOG_ID; } }
    /// <summary>
   	/// PUL_CODE: PUL_CODE -  - PUL_CODE
   	/// PRS_PIN: PRS_PIN -  - PRS_PIN
   	/// PRSPUL_REGUSER: PRSPUL_REGUSER -  - PRSPUL_REGUSER
   	/// PRSPUL_REGDATE: PRSPUL_REGDATE -  - PRSPUL_REGDATE
   	/// PRS_ID: PRS_ID -  - PRS_ID
   	/// POG_ID: POG_ID -  - POG_ID
   	/// </summary>
    private static DataField gPUL_CODE = new DataField("PUL_CODE", DataFieldType.Integer);
    /// <summary>
    /// PRS_PIN is a string, so PIN values are handled as text.
    /// </summary>
    private static DataField gPRS_PIN = new DataField("PRS_PIN", DataFieldType.String);
    private static DataField gPRSPUL_REGUSER = new DataField("PRSPUL_REGUSER", DataFieldType.String);
    private static DataField gPRSPUL_REGDATE = new DataField("PRSPUL_REGDATE", DataFieldType.DateTime);
    private static DataField gPRS_ID = new DataField("PRS_ID", DataFieldType.Integer);
    /// <summary>
    /// POG_ID uses the same name as the key of POS_OPERATORGROUPS.
    /// </summary>
    private static DataField gPOG_ID = new DataField("POG_ID", DataFieldType.Integer);

    /// <summary>
    /// Todos os Campos da tabela PERSONNELXPOS_USERLEVELS
    /// </summary>
    public static List<DataField> TableFields { get { return gTableFields; } }

    /// <summary>
    /// _PKFields is initialized with no entries, so this returns an empty list.
    /// </summary>
    public static List<DataField> PKFields { get { return _PKFields; } }

    /// <summary>
    /// Todos os Campos da tabela PERSONNELXPOS_USERLEVELS<br></br>
    /// <br></br>
    /// PUL_CODE: PUL_CODE -  - PUL_CODE<br></br>
    /// PRS_PIN: PRS_PIN -  - PRS_PIN<br></br>
    /// PRSPUL_REGUSER: PRSPUL_REGUSER -  - PRSPUL_REGUSER<br></br>
    /// PRSPUL_REGDATE: PRSPUL_REGDATE -  - PRSPUL_REGDATE<br></br>
    /// PRS_ID: PRS_ID -  - PRS_ID<br></br>
    /// POG_ID: POG_ID -  - POG_ID<br></br>
    /// </summary>
    private static List<DataField> gTableFields = new List<DataField>() { gPUL_CODE, gPRS_PIN, gPRSPUL_REGUSER, gPRSPUL_REGDATE, gPRS_ID, gPOG_ID };


    /// <summary>
    /// Todos os Campos da Chave Primaria PERSONNELXPOS_USERLEVELS
    /// </summary>
    private static readonly List<DataField> _PKFields = new List<DataField>() {  };
  }
}
