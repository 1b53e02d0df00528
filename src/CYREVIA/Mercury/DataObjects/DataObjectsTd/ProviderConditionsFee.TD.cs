/*
 * Defines the PROVIDERCONDITIONSFEE layout with alias PCF as typed DataField descriptors, each
 * exposed through a getter over a private static. Its PC_ID field has the same name and type as
 * the ones in ProviderConditionsTd, ProvidersXConditionsTd and SecurityObjectsXProviderCondTd.
 * These are still distinct objects that only share a name and type.
 */
using System;
using System.Collections.Generic;
using CYREVIA.Mercury.DataObjects;

namespace CYREVIA.Mercury.DataObjects.DataObjectsTd
{
  [Serializable]
  public static class ProviderConditionsFeeTd
  {
    #region TableDefinition

    public static String TableName { get { return "PROVIDERCONDITIONSFEE"; } }
    public static String TableAlias { get { return "PCF"; } }
    public static DataField _FL_UPDONLYSTATUS { get { return gFL_UPDONLYSTATUS; } }
    public static DataField _PCF_ID { get { return gPCF_ID; } }
    public static DataField _PC_ID { get { return gPC_ID; } }
    public static DataField _PCF_DESCRIPTION { get { return gPCF_DESCRIPTION; } }
    public static DataField _PCF_INTERVALINI { get { return gPCF_INTERVALINI; } }
    public static DataField _PCF_INTERVALEND { get { return gPCF_INTERVALEND; } }
    public static DataField _PCF_ADMINISTRATIVEFEE { get { return gPCF_ADMINISTRATIVEFEE; } }
    public static DataField _PCF_PERCENTONREQUEST { get { return gPCF_PERCENTONREQUEST; } }
    public static DataField _PCF_EXTCODE { get { return gPCF_EXTCODE; } }
    public static DataField _PCF_STATUS { get { return gPCF_STATUS; } }
    public static DataField _PCF_REGDATE { get { return gPCF_REGDATE; } }
    public static DataField _PCF_REGUSER { get { return gPCF_REGUSER; } }
    public static List<DataField> PKFields { get { return _PKFields; } }

    #endregion

    private static DataField gFL_UPDONLYSTATUS = new DataField("FL_UPDONLYSTATUS", DataFieldType.Integer);

    private static DataField gPCF_ID = new DataField("PCF_ID", DataFieldType.Integer);
    private static DataField gPC_ID = new DataField("PC_ID", DataFieldType.Integer);
    private static DataField gPCF_DESCRIPTION = new DataField("PCF_DESCRIPTION", DataFieldType.String);
    /// <summary>
    /// Both interval columns are typed Integer, not DateTime like PCF_REGDATE.
    /// </summary>
    private static DataField gPCF_INTERVALINI = new DataField("PCF_INTERVALINI", DataFieldType.Integer);
    private static DataField gPCF_INTERVALEND = new DataField("PCF_INTERVALEND", DataFieldType.Integer);
    /// <summary>
    /// The fee and percentage columns are also declared Integer, so no fractional DataFieldType is
    /// involved in these descriptors.
    /// </summary>
    private static DataField gPCF_ADMINISTRATIVEFEE = new DataField("PCF_ADMINISTRATIVEFEE", DataFieldType.Integer);
    private static DataField gPCF_PERCENTONREQUEST = new DataField("PCF_PERCENTONREQUEST", DataFieldType.Integer);
    private static DataField gPCF_EXTCODE = new DataField("PCF_EXTCODE", DataFieldType.String);
    private static DataField gPCF_STATUS = new DataField("PCF_STATUS", DataFieldType.String);
    private static DataField gPCF_REGDATE = new DataField("PCF_REGDATE", DataFieldType.DateTime);
    private static DataField gPCF_REGUSER = new DataField("PCF_REGUSER", DataFieldType.String);

    /// <summary>
    /// Holds all twelve fields in declaration order, except that PCF_ID comes first and
    /// FL_UPDONLYSTATUS second. It reads the fields' values once, during type initialization, so it
    /// depends on every initializer above having already run.
    /// </summary>
    private static readonly List<DataField> _PKFields = new List<DataField>() { gPCF_ID, gFL_UPDONLYSTATUS, gPC_ID, gPCF_DESCRIPTION, gPCF_INTERVALINI, gPCF_INTERVALEND, gPCF_ADMINISTRATIVEFEE, gPCF_PERCENTONREQUEST, gPCF_EXTCODE, gPCF_STATUS, gPCF_REGDATE, gPCF_REGUSER };
  }
}
