using CYREVIA.Mercury.DataObjects;
using System;
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
  /// <summary>
  /// Definição de tabela automaticamente criada em sexta-feira, 25 de maio de 2018 16:33
  /// </summary>
  public static class StockLocationXDevicesTd
  {
    /// <summary>
    /// STOCKLOCATIONXDEVICES
    /// </summary>
    public static String TableName { get { return "STOCKLOCATIONXDEVICES"; } }
    /// Alias utilizado sempre que a tabela estiver incluída em um comando SQL
    /// </summary>
    public static String TableAlias { get { return "SLDV"; } }

    /// <summary>
    /// Campo Virtual que Identifica se o SELECT foi usado para retornar APENAS os campos de STATUS do Objeto
    /// </summary>
    public static DataField _FL_UPDONLYSTATUS { get { return gFL_UPDONLYSTATUS; } }

    /// <summary>
    /// SLDV_ID - 
    /// </summary>
    public static DataField _SLDV_ID { get { return gSLDV_ID; } }
    /// <summary>
    /// SLDV_STATUS - 
    /// </summary>
    public static DataField _SLDV_STATUS { get { return gSLDV_STATUS; } }
    /// <summary>
    /// SLDV_REGDATE - 
    /// </summary>
    public static DataField _SLDV_REGDATE { get { return gSLDV_REGDATE; } }
    /// <summary>
    /// DVT_ID - 
    /// </summary>
    public static DataField _DVT_ID { get { return gDVT_ID; } }
    /// <summary>
    /// SL_ID - 
    /// </summary>
    public static DataField _SL_ID { get { return gSL_ID; } }
    /// <summary>
    /// DV_ID - 
    /// </summary>
    public static DataField _DV_ID { get { return gDV_ID; } }
    /// <summary>
    /// SLDV_REGUSER - 
    /// </summary>
    public static DataField _SLDV_REGUSER { get { return gSLDV_REGUSER; } }

    /// <summary>
    /// This field is not included in gTableFields, so TableFields never returns it.
    /// </summary>
    private static DataField gFL_UPDONLYSTATUS = new DataField("FL_UPDONLYSTATUS", DataFieldType.Integer);
    /// <summary>
   	/// SLDV_ID: AutoInc - - SLDV_ID
   	/// SLDV_STATUS: Ativo - - SLDV_STATUS
   	/// SLDV_REGDATE:  - - SLDV_REGDATE
   	/// DVT_ID: Tipo do Equipamento - - DVT_ID
   	/// SL_ID: 2 - 2 - SL_ID
   	/// DV_ID:  - - DV_ID
   	/// SLDV_REGUSER:  - - SLDV_REGUSER
   	/// </summary>
    private static DataField gSLDV_ID = new DataField("SLDV_ID", DataFieldType.Integer);
    /// <summary>
    /// SLDV_STATUS is stored as a string.
    /// </summary>
    private static DataField gSLDV_STATUS = new DataField("SLDV_STATUS", DataFieldType.String);
    private static DataField gSLDV_REGDATE = new DataField("SLDV_REGDATE", DataFieldType.DateTime);
    private static DataField gDVT_ID = new DataField("DVT_ID", DataFieldType.Integer);
    /// <summary>
    /// SL_ID and DV_ID use the same names as the key columns of their tables.
    /// </summary>
    private static DataField gSL_ID = new DataField("SL_ID", DataFieldType.Integer);
    private static DataField gDV_ID = new DataField("DV_ID", DataFieldType.Integer);
    private static DataField gSLDV_REGUSER = new DataField("SLDV_REGUSER", DataFieldType.String);

    /// <summary>
    /// Todos os Campos da tabela STOCKLOCATIONXDEVICES
    /// </summary>
    public static List<DataField> TableFields { get { return gTableFields; } }

    /// <summary>
    /// The list is shared and mutable, so callers must not modify it.
    /// </summary>
    public static List<DataField> PKFields { get { return _PKFields; } }

    /// <summary>
    /// Todos os Campos da tabela STOCKLOCATIONXDEVICES<br></br>
    /// <br></br>
    /// SLDV_ID: SLDV_ID - AutoInc - SLDV_ID<br></br>
    /// SLDV_STATUS: SLDV_STATUS - Ativo - SLDV_STATUS<br></br>
    /// SLDV_REGDATE: SLDV_REGDATE -  - SLDV_REGDATE<br></br>
    /// DVT_ID: DVT_ID - Tipo do Equipamento - DVT_ID<br></br>
    /// SL_ID: SL_ID - 2 - SL_ID<br></br>
    /// DV_ID: DV_ID -  - DV_ID<br></br>
    /// SLDV_REGUSER: SLDV_REGUSER -  - SLDV_REGUSER<br></br>
    /// </summary>
    private static List<DataField> gTableFields = new List<DataField>() { gSLDV_ID, gSLDV_STATUS, gSLDV_REGDATE, gDVT_ID, gSL_ID, gDV_ID, gSLDV_REGUSER };


    /// <summary>
    /// Todos os Campos da Chave Primaria STOCKLOCATIONXDEVICES
    /// </summary>
    private static readonly List<DataField> _PKFields = new List<DataField>() { _SLDV_ID };
  }
}
