/*
 * Describes SECURITYOBJECTSXPROVIDERCOND, alias SOPC. It pairs an SO_OBJECTID and a PC_ID with a
 * String SOPC_PERMISSION under its own Integer SOPC_ID.
 */
using System;
using System.Collections.Generic;
using CYREVIA.Mercury.DataObjects;

namespace CYREVIA.Mercury.DataObjects.DataObjectsTd
{
  [Serializable]
  public static class SecurityObjectsXProviderCondTd
  {
    #region TableDefinition

    public static String TableName { get { return "SECURITYOBJECTSXPROVIDERCOND"; } }
    public static String TableAlias { get { return "SOPC"; } }
    public static DataField _SOPC_ID { get { return gSOPC_ID; } }
    public static DataField _SO_OBJECTID { get { return gSO_OBJECTID; } }
    public static DataField _PC_ID { get { return gPC_ID; } }
    public static DataField _SOPC_PERMISSION { get { return gSOPC_PERMISSION; } }
    public static List<DataField> PKFields { get { return _PKFields; } }

    #endregion

    private static DataField gSOPC_ID = new DataField("SOPC_ID", DataFieldType.Integer);
    private static DataField gSO_OBJECTID = new DataField("SO_OBJECTID", DataFieldType.Integer);
    private static DataField gPC_ID = new DataField("PC_ID", DataFieldType.Integer);
    private static DataField gSOPC_PERMISSION = new DataField("SOPC_PERMISSION", DataFieldType.String);

    /// <summary>
    /// Contains all four fields and must remain below the initializers it reads. PKFields returns
    /// this list directly, so one instance is shared by every caller.
    /// </summary>
    private static readonly List<DataField> _PKFields = new List<DataField>() { gSOPC_ID, gSO_OBJECTID, gPC_ID, gSOPC_PERMISSION };
  }
}
