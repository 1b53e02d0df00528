/*
 * Describes the PROVIDERCONDITIONSINTERVALTYPE table for building SQL: its name, its alias, four
 * column descriptors and a key list, all built once by static initializers. Each public property
 * returns the same shared DataField or list instance to every caller.
 */
using System;
using System.Collections.Generic;
using CYREVIA.Mercury.DataObjects;

namespace CYREVIA.Mercury.DataObjects.DataObjectsTd
{
  [Serializable]
  public static class ProviderConditionsIntervalTypeTd
  {
    #region TableDefinition

    public static String TableName { get { return "PROVIDERCONDITIONSINTERVALTYPE"; } }
    /// <summary>
    /// SQL commands refer to this table by the alias PCIT.
    /// </summary>
    public static String TableAlias { get { return "PCIT"; } }
    public static DataField _PCIT_ID { get { return gPCIT_ID; } }
    public static DataField _PCIT_DESCRIPTION { get { return gPCIT_DESCRIPTION; } }
    public static DataField _PCIT_LABEL { get { return gPCIT_LABEL; } }
    public static DataField _PCIT_FORMAT { get { return gPCIT_FORMAT; } }
    /// <summary>
    /// The list is shared, so anything a caller adds to it or removes from it changes the key for
    /// all later users.
    /// </summary>
    public static List<DataField> PKFields { get { return _PKFields; } }

    #endregion

    /// <summary>
    /// PCIT_ID is an integer and the other three columns are strings. These fields must stay above
    /// _PKFields, because static initializers run in textual order and the key list would otherwise
    /// capture null.
    /// </summary>
    private static DataField gPCIT_ID = new DataField("PCIT_ID", DataFieldType.Integer);
    private static DataField gPCIT_DESCRIPTION = new DataField("PCIT_DESCRIPTION", DataFieldType.String);
    private static DataField gPCIT_LABEL = new DataField("PCIT_LABEL", DataFieldType.String);
    private static DataField gPCIT_FORMAT = new DataField("PCIT_FORMAT", DataFieldType.String);

    /// <summary>
    /// All four declared fields are listed as key columns.
    /// </summary>
    private static readonly List<DataField> _PKFields = new List<DataField>() { gPCIT_ID, gPCIT_DESCRIPTION, gPCIT_LABEL, gPCIT_FORMAT };
  }
}
