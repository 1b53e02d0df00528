using CYREVIA.Mercury.DataObjects;
using System;
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
  /// <summary>
  /// Definição de tabela automaticamente criada em sexta-feira, 25 de maio de 2018 17:24
  /// </summary>
  public static class PosOperatorGroupsTd
  {
    /// <summary>
    /// POS_OPERATORGROUPS
    /// </summary>
    public static String TableName { get { return "POS_OPERATORGROUPS"; } }
    /// Alias utilizado sempre que a tabela estiver incluída em um comando SQL
    /// </summary>
    public static String TableAlias { get { return "POG"; } }
    /// <summary>
    /// Campo Virtual que Identifica se o SELECT foi usado para retornar APENAS os campos de STATUS do Objeto
    /// </summary>
    public static DataField _FL_UPDONLYSTATUS { get { return gFL_UPDONLYSTATUS; } }

    /// <summary>
    /// POG_ID - 
    /// </summary>
    public static DataField _POG_ID { get { return gPOG_ID; } }
    /// <summary>
    /// POG_REGUSER - 
    /// </summary>
    public static DataField _POG_REGUSER { get { return gPOG_REGUSER; } }
    /// <summary>
    /// POG_REGDATE - 
    /// </summary>
    public static DataField _POG_REGDATE { get { return gPOG_REGDATE; } }
    /// <summary>
    /// POG_STATUS - 
    /// </summary>
    public static DataField _POG_STATUS { get { return gPOG_STATUS; } }
    /// <summary>
    /// POG_DESC - 
    /// </summary>
    public static DataField _POG_DESC { get { return gPOG_DESC; } }

    /// <summary>
    /// This field is not included in gTableFields, so TableFields never returns it.
    /// </summary>
    private static DataField gFL_UPDONLYSTATUS = new DataField("FL_UPDONLYSTATUS", DataFieldType.Integer);
    /// <summary>
   	/// POG_ID:  - - POG_ID
   	/// POG_REGUSER:  - - POG_REGUSER
   	/// POG_REGDATE:  - - POG_REGDATE
   	/// POG_STATUS:  - - POG_STATUS
   	/// POG_DESC:  - - POG_DESC
   	/// </summary>
    private static DataField gPOG_ID = new DataField("POG_ID", DataFieldType.Integer);
    /// <summary>
    /// The declaration order here is the order of the columns in TableFields.
    /// </summary>
    private static DataField gPOG_REGUSER = new DataField("POG_REGUSER", DataFieldType.String);
    private static DataField gPOG_REGDATE = new DataField("POG_REGDATE", DataFieldType.DateTime);
    private static DataField gPOG_STATUS = new DataField("POG_STATUS", DataFieldType.String);
    private static DataField gPOG_DESC = new DataField("POG_DESC", DataFieldType.String);

    /// <summary>
    /// Todos os Campos da tabela POS_OPERATORGROUPS
    /// </summary>
    public static List<DataField> TableFields { get { return gTableFields; } }

    /// <summary>
    /// The key list holds POG_ID, read through the _POG_ID getter, which requires gPOG_ID to be
    /// initialized first.
    /// </summary>
    public static List<DataField> PKFields { get { return _PKFields; } }

    /// <summary>
    /// Todos os Campos da tabela POS_OPERATORGROUPS<br></br>
    /// <br></br>
    /// POG_ID: POG_ID -  - POG_ID<br></br>
    /// POG_REGUSER: POG_REGUSER -  - POG_REGUSER<br></br>
    /// POG_REGDATE: POG_REGDATE -  - POG_REGDATE<br></br>
    /// POG_STATUS: POG_STATUS -  - POG_STATUS<br></br>
    /// POG_DESC: POG_DESC -  - POG_DESC<br></br>
    /// </summary>
    private static List<DataField> gTableFields = new List<DataField>() { gPOG_ID, gPOG_REGUSER, gPOG_REGDATE, gPOG_STATUS, gPOG_DESC };


    /// <summary>
    /// Todos os Campos da Chave Primaria POS_OPERATORGROUPS
    /// </summary>
    private static readonly List<DataField> _PKFields = new List<DataField>() { _POG_ID };
  }
}
