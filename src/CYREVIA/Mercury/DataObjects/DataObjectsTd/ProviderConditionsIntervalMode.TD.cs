/*
 * Maps PROVIDERCONDITIONSINTERVALMODE, alias PCIM, to three typed column descriptors, and all
 * three are listed in PKFields.
 */
using System;
using System.Collections.Generic;
using CYREVIA.Mercury.DataObjects;

namespace CYREVIA.Mercury.DataObjects.DataObjectsTd
{
  [Serializable]
  public static class ProviderConditionsIntervalModeTd
  {
    #region TableDefinition

    public static String TableName { get { return "PROVIDERCONDITIONSINTERVALMODE"; } }
    public static String TableAlias { get { return "PCIM"; } }
    public static DataField _PCIM_ID { get { return gPCIM_ID; } }
    public static DataField _PCIT_ID { get { return gPCIT_ID; } }
    public static DataField _PCIM_DESCRIPTION { get { return gPCIM_DESCRIPTION; } }
    public static List<DataField> PKFields { get { return _PKFields; } }

    #endregion

    private static DataField gPCIM_ID = new DataField("PCIM_ID", DataFieldType.Integer);
    private static DataField gPCIT_ID = new DataField("PCIT_ID", DataFieldType.Integer);
    private static DataField gPCIM_DESCRIPTION = new DataField("PCIM_DESCRIPTION", DataFieldType.String);

    /// <summary>
    /// Must stay after the three field initializers, which run in textual order. PCIT_ID here is a
    /// separate instance from the one ProviderConditionsTd exposes. PCIM_ID appears again in
    /// ProvidersXConditionsTd.
    /// </summary>
    private static readonly List<DataField> _PKFields = new List<DataField>() { gPCIM_ID, gPCIT_ID, gPCIM_DESCRIPTION };
  }
}
