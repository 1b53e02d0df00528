/*
 * Maps PROVIDERCONDITONSPAYMENTMODE, alias PCPM, to an Integer id and a String description.
 */
using System;
using System.Collections.Generic;
using CYREVIA.Mercury.DataObjects;

namespace CYREVIA.Mercury.DataObjects.DataObjectsTd
{
  [Serializable]
  public static class ProviderConditonsPaymentModeTd
  {
    #region TableDefinition

    public static String TableName { get { return "PROVIDERCONDITONSPAYMENTMODE"; } }
    public static String TableAlias { get { return "PCPM"; } }
    public static DataField _PCPM_ID { get { return gPCPM_ID; } }
    public static DataField _PCPM_DESCRIPTION { get { return gPCPM_DESCRIPTION; } }
    public static List<DataField> PKFields { get { return _PKFields; } }

    #endregion

    private static DataField gPCPM_ID = new DataField("PCPM_ID", DataFieldType.Integer);
    private static DataField gPCPM_DESCRIPTION = new DataField("PCPM_DESCRIPTION", DataFieldType.String);

    /// <summary>
    /// Unlike the other classes for provider conditions, this list holds only the id, so
    /// PCPM_DESCRIPTION never appears in PKFields. ProviderConditionsTd declares its own separate
    /// field with the same PCPM_ID name.
    /// </summary>
    private static readonly List<DataField> _PKFields = new List<DataField>() { gPCPM_ID };
  }
}
