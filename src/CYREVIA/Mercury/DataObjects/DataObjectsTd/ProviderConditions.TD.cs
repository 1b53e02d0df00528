/*
 * Describes one table for the data layer: its name, a short alias, and one DataField per column
 * pairing the column name with a DataFieldType. Each getter returns a static DataField created
 * once when the type initializes, so every caller receives the same object. PKFields gathers those
 * same objects into a single list. That works only because the list is initialized after the
 * fields it references.
 */
using System;
using System.Collections.Generic;
using CYREVIA.Mercury.DataObjects;

namespace CYREVIA.Mercury.DataObjects.DataObjectsTd
{
  [Serializable]
  public static class ProviderConditionsTd
  {
    #region TableDefinition

    public static String TableName { get { return "PROVIDERCONDITIONS"; } }
    public static String TableAlias { get { return "PC"; } }
    public static DataField _FL_UPDONLYSTATUS { get { return gFL_UPDONLYSTATUS; } }
    public static DataField _PC_ID { get { return gPC_ID; } }
    public static DataField _PC_DESCRIPTION { get { return gPC_DESCRIPTION; } }
    public static DataField _PCIT_ID { get { return gPCIT_ID; } }
    public static DataField _PCPM_ID { get { return gPCPM_ID; } }
    public static DataField _PC_PRIORITY { get { return gPC_PRIORITY; } }
    public static DataField _PC_UPDATEABLE { get { return gPC_UPDATEABLE; } }
    public static DataField _PC_STATUS { get { return gPC_STATUS; } }
    public static DataField _PC_REGDATE { get { return gPC_REGDATE; } }
    public static DataField _PC_REGUSER { get { return gPC_REGUSER; } }
    public static DataField _SF_ID { get { return gSF_ID; } }
    public static List<DataField> PKFields { get { return _PKFields; } }

    #endregion

    /// <summary>
    /// Unlike the other columns, this one has no PC_ prefix. ProviderConditionsFeeTd declares a
    /// field with the same name and type, but as a separate DataField instance.
    /// </summary>
    private static DataField gFL_UPDONLYSTATUS = new DataField("FL_UPDONLYSTATUS", DataFieldType.Integer);

    private static DataField gPC_ID = new DataField("PC_ID", DataFieldType.Integer);
    private static DataField gPC_DESCRIPTION = new DataField("PC_DESCRIPTION", DataFieldType.String);
    private static DataField gPCIT_ID = new DataField("PCIT_ID", DataFieldType.Integer);
    private static DataField gPCPM_ID = new DataField("PCPM_ID", DataFieldType.Integer);
    private static DataField gPC_PRIORITY = new DataField("PC_PRIORITY", DataFieldType.Integer);
    private static DataField gPC_UPDATEABLE = new DataField("PC_UPDATEABLE", DataFieldType.Integer);
    private static DataField gPC_STATUS = new DataField("PC_STATUS", DataFieldType.String);
    private static DataField gPC_REGDATE = new DataField("PC_REGDATE", DataFieldType.DateTime);
    private static DataField gPC_REGUSER = new DataField("PC_REGUSER", DataFieldType.String);
    private static DataField gSF_ID = new DataField("SF_ID", DataFieldType.String);

    /// <summary>
    /// Static initializers run in textual order, so this line must stay below the fields it reads;
    /// moved above them, it would capture nulls. It lists all eleven fields with PC_ID first. The
    /// list is returned as-is by PKFields, so a caller's Add or Remove is seen by every other
    /// caller.
    /// </summary>
    private static readonly List<DataField> _PKFields = new List<DataField>() { gPC_ID, gFL_UPDONLYSTATUS, gPC_DESCRIPTION, gPCIT_ID, gPCPM_ID, gPC_PRIORITY, gPC_UPDATEABLE, gPC_STATUS, gPC_REGDATE, gPC_REGUSER, gSF_ID };
  }
}
