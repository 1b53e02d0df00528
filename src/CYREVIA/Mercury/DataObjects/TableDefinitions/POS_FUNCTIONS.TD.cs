using CYREVIA.Mercury.DataObjects;
using System;
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
  /// <summary>
  /// Definição de tabela automaticamente criada em sexta-feira, 25 de maio de 2018 17:27
  /// </summary>
  public static class PosFunctionsTd
  {
    /// <summary>
    /// POS_FUNCTIONS
    /// </summary>
    public static String TableName { get { return "POS_FUNCTIONS"; } }
    /// Alias utilizado sempre que a tabela estiver incluída em um comando SQL
    /// </summary>
    public static String TableAlias { get { return "POSF"; } }

    /// <summary>
    /// POSF_ID - 
    /// </summary>
    public static DataField _POSF_ID { get { return gPOSF_ID; } }
    /// <summary>
    /// POSF_REGDATE - 
    /// </summary>
    public static DataField _POSF_REGDATE { get { return gPOSF_REGDATE; } }
    /// <summary>
    /// POSF_DESCRIPTION - 
    /// </summary>
    public static DataField _POSF_DESCRIPTION { get { return gPOSF_DESCRIPTION; } }
    /// <summary>
    /// POSF_MSGID - 
    /// </summary>
    public static DataField _POSF_MSGID { get { return gPOSF_MSGID; } }
    /// <summary>
    /// POSF_REGUSER - 
    /// </summary>
    public static DataField _POSF_REGUSER { get { return gPOSF_REGUSER; } }
    /// <summary>
    /// POSF_STATUS - 
    /// </summary>
    public static DataField _POSF_STATUS { get { return gPOSF_STATUS; } }
    /// <summary>
    /// POSF_COMMENT - 
    /// </summary>
    public static DataField _POSF_COMMENT { get { return gPOSF_COMMENT; } }
    /// <summary>
    /// POSF_EXECTYPE - 
    /// </summary>
    public static DataField _POSF_EXECTYPE { get { return gPOSF_EXECTYPE; } }
    /// <summary>
    /// POSF_CRYPTOFLAG - 0:Livre, 1:Arrecadação, 2:Cade, 5:Repo-Aforro
    /// </summary>
    public static DataField _POSF_CRYPTOFLAG { get { return gPOSF_CRYPTOFLAG; } }
    /// <summary>
    /// POSF_OPERFCTID - Ligacao do id da funcao com operacao da funcon sem banco
    /// </summary>
    public static DataField _POSF_OPERFCTID { get { return gPOSF_OPERFCTID; } }
    /// <summary>
   	/// POSF_ID: AutoInc - - POSF_ID
   	/// POSF_REGDATE: Data do Registro - - POSF_REGDATE
   	/// POSF_DESCRIPTION: Descrição - - POSF_DESCRIPTION
   	/// POSF_MSGID: MsgId - - POSF_MSGID
   	/// POSF_REGUSER: Usuário - - POSF_REGUSER
   	/// POSF_STATUS: Status - - POSF_STATUS
   	/// POSF_COMMENT: Comentário - - POSF_COMMENT
   	/// POSF_EXECTYPE: Tp. Execução - - POSF_EXECTYPE
   	/// POSF_CRYPTOFLAG: 0:Livre, 1:Arrecadação, 2:Cade, 5:Repo-Aforro - - POSF_CRYPTOFLAG
   	/// POSF_OPERFCTID: Ligacao do id da funcao com operacao da funcon sem banco - - POSF_OPERFCTID
   	/// </summary>
    private static DataField gPOSF_ID = new DataField("POSF_ID", DataFieldType.Integer);
    /// <summary>
    /// The order of these fields matches the order in gTableFields below.
    /// </summary>
    private static DataField gPOSF_REGDATE = new DataField("POSF_REGDATE", DataFieldType.DateTime);
    private static DataField gPOSF_DESCRIPTION = new DataField("POSF_DESCRIPTION", DataFieldType.String);
    private static DataField gPOSF_MSGID = new DataField("POSF_MSGID", DataFieldType.Integer);
    private static DataField gPOSF_REGUSER = new DataField("POSF_REGUSER", DataFieldType.String);
    private static DataField gPOSF_STATUS = new DataField("POSF_STATUS", DataFieldType.String);
    private static DataField gPOSF_COMMENT = new DataField("POSF_COMMENT", DataFieldType.String);
    private static DataField gPOSF_EXECTYPE = new DataField("POSF_EXECTYPE", DataFieldType.String);
    /// <summary>
    /// Per the property summary, the allowed values are 0, 1, 2 and 5. Nothing in this class
    /// enforces them.
    /// </summary>
    private static DataField gPOSF_CRYPTOFLAG = new DataField("POSF_CRYPTOFLAG", DataFieldType.Integer);
    /// <summary>
    /// POSF_OPERFCTID is an integer column.
    /// </summary>
    private static DataField gPOSF_OPERFCTID = new DataField("POSF_OPERFCTID", DataFieldType.Integer);

    /// <summary>
    /// Todos os Campos da tabela POS_FUNCTIONS
    /// </summary>
    public static List<DataField> TableFields { get { return gTableFields; } }

    /// <summary>
    /// The key list holds only POSF_ID, read through its getter. That is why gPOSF_ID must be
    /// initialized before _PKFields.
    /// </summary>
    public static List<DataField> PKFields { get { return _PKFields; } }

    /// <summary>
    /// Todos os Campos da tabela POS_FUNCTIONS<br></br>
    /// <br></br>
    /// POSF_ID: POSF_ID - AutoInc - POSF_ID<br></br>
    /// POSF_REGDATE: POSF_REGDATE - Data do Registro - POSF_REGDATE<br></br>
    /// POSF_DESCRIPTION: POSF_DESCRIPTION - Descrição - POSF_DESCRIPTION<br></br>
    /// POSF_MSGID: POSF_MSGID - MsgId - POSF_MSGID<br></br>
    /// POSF_REGUSER: POSF_REGUSER - Usuário - POSF_REGUSER<br></br>
    /// POSF_STATUS: POSF_STATUS - Status - POSF_STATUS<br></br>
    /// POSF_COMMENT: POSF_COMMENT - Comentário - POSF_COMMENT<br></br>
    /// POSF_EXECTYPE: POSF_EXECTYPE - Tp. Execução - POSF_EXECTYPE<br></br>
    /// POSF_CRYPTOFLAG: POSF_CRYPTOFLAG - 0:Livre, 1:Arrecadação, 2:Cade, 5:Repo-Aforro - POSF_CRYPTOFLAG<br></br>
    /// POSF_OPERFCTID: POSF_OPERFCTID - Ligacao do id da funcao com operacao da funcon sem banco - POSF_OPERFCTID<br></br>
    /// </summary>
    private static List<DataField> gTableFields = new List<DataField>() { gPOSF_ID, gPOSF_REGDATE, gPOSF_DESCRIPTION, gPOSF_MSGID, gPOSF_REGUSER, gPOSF_STATUS, gPOSF_COMMENT, gPOSF_EXECTYPE, gPOSF_CRYPTOFLAG, gPOSF_OPERFCTID };


    /// <summary>
    /// Todos os Campos da Chave Primaria POS_FUNCTIONS
    /// </summary>
    private static readonly List<DataField> _PKFields = new List<DataField>() { _POSF_ID };
  }
}
