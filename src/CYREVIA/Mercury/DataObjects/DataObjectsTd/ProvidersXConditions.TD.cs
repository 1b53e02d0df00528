/*
 * Describes PROVIDERSXCONDITIONS, alias PRVC, which has its own id, status and registration
 * columns. Its PC_ID and PCIM_ID columns carry the same names as id columns declared in
 * ProviderConditionsTd and ProviderConditionsIntervalModeTd. As in the other classes, every getter
 * returns one shared DataField created when the type initializes.
 */
using System;
using System.Collections.Generic;
using CYREVIA.Mercury.DataObjects;

namespace CYREVIA.Mercury.DataObjects.DataObjectsTd
{
  [Serializable]
  public static class ProvidersXConditionsTd
  {
    #region TableDefinition

    public static String TableName { get { return "PROVIDERSXCONDITIONS"; } }
    public static String TableAlias { get { return "PRVC"; } }
    public static DataField _PRVC_ID { get { return gPRVC_ID; } }
    public static DataField _PRV_ID { get { return gPRV_ID; } }
    public static DataField _PC_ID { get { return gPC_ID; } }
    public static DataField _PRVC_STATUS { get { return gPRVC_STATUS; } }
    public static DataField _PRVC_REGDATE { get { return gPRVC_REGDATE; } }
    public static DataField _PRVC_REGUSER { get { return gPRVC_REGUSER; } }
    public static DataField _PCIM_ID { get { return gPCIM_ID; } }
    public static List<DataField> PKFields { get { return _PKFields; } }

    #endregion

    private static DataField gPRVC_ID = new DataField("PRVC_ID", DataFieldType.Integer);
    private static DataField gPRV_ID = new DataField("PRV_ID", DataFieldType.Integer);
    private static DataField gPC_ID = new DataField("PC_ID", DataFieldType.Integer);
    private static DataField gPRVC_STATUS = new DataField("PRVC_STATUS", DataFieldType.String);
    private static DataField gPRVC_REGDATE = new DataField("PRVC_REGDATE", DataFieldType.DateTime);
    private static DataField gPRVC_REGUSER = new DataField("PRVC_REGUSER", DataFieldType.String);
    private static DataField gPCIM_ID = new DataField("PCIM_ID", DataFieldType.Integer);

    /// <summary>
    /// Lists all seven fields in declaration order. The list copies each field's reference once, so
    /// reassigning a field later would leave this list holding the old instance.
    /// </summary>
    private static readonly List<DataField> _PKFields = new List<DataField>() { gPRVC_ID, gPRV_ID, gPC_ID, gPRVC_STATUS, gPRVC_REGDATE, gPRVC_REGUSER, gPCIM_ID };
  }
}
