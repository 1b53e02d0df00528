/*
 * Describes the PROVIDERCONDITIONSPAYMENTMODE table for building SQL: its name, its alias, two
 * column descriptors and a key list made from both of them, all built once by static initializers.
 */
using System;
using System.Collections.Generic;
using CYREVIA.Mercury.DataObjects;

namespace CYREVIA.Mercury.DataObjects.DataObjectsTd
{
  [Serializable]
  public static class ProviderConditionsPaymentModeTd
  {
    #region TableDefinition

    public static String TableName { get { return "PROVIDERCONDITIONSPAYMENTMODE"; } }
    /// <summary>
    /// The alias PCPM is also returned by ProviderConditonsPaymentModeTd.
    /// </summary>
    public static String TableAlias { get { return "PCPM"; } }
    public static DataField _PCPM_ID { get { return gPCPM_ID; } }
    public static DataField _PCPM_DESCRIPTION { get { return gPCPM_DESCRIPTION; } }
    public static List<DataField> PKFields { get { return _PKFields; } }

    #endregion

    /// <summary>
    /// Both fields are declared above _PKFields. Static initializers run in textual order, so this
    /// keeps the key list holding these instances rather than null.
    /// </summary>
    private static DataField gPCPM_ID = new DataField("PCPM_ID", DataFieldType.Integer);
    private static DataField gPCPM_DESCRIPTION = new DataField("PCPM_DESCRIPTION", DataFieldType.String);

    /// <summary>
    /// Both declared fields are listed as key columns.
    /// </summary>
    private static readonly List<DataField> _PKFields = new List<DataField>() { gPCPM_ID, gPCPM_DESCRIPTION };
  }
}
