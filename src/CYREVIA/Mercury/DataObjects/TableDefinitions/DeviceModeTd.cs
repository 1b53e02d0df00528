/*
 * Describes the DEVICEMODE table as static metadata: its name, the alias DVM, the sequence name
 * DVM_ID and three DataField columns, each pairing a column name with a DataFieldType. The key
 * column DVM_ID is both the only entry of the primary key list and the first entry of the full
 * column list, so both lists hand out the same DataField object.
 */
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
  public static class DeviceModeTd
  {
    #region ALL
    public static string TableName
    {
      get
      {
        return "DEVICEMODE";
      }
    }
    public static string TableAlias
    {
      get
      {
        return "DVM";
      }
    }

    public static string SequenceName
    {
      get { return "DVM_ID"; }
    }

    #endregion ALL

    #region FIELDS

    private static DataField gDVM_ID = new DataField("DVM_ID", DataFieldType.Number);
    public static DataField _DVM_ID
    {
      get { return gDVM_ID; }
    }

    private static DataField gDVM_DESC = new DataField("DVM_DESC", DataFieldType.Varchar);
    public static DataField _DVM_DESC
    {
      get { return gDVM_DESC; }
    }

    private static DataField gDVM_STATUS = new DataField("DVM_STATUS", DataFieldType.Varchar);
    public static DataField _DVM_STATUS
    {
      get { return gDVM_STATUS; }
    }

    #endregion FIELDS

    #region PK
    /// <summary>
    /// Static initializers run in text order, so this list must stay below the fields it names;
    /// moved above them, it would hold null entries.
    /// </summary>
    private static readonly List<DataField> _PKFields = new List<DataField>
        {
        gDVM_ID
        };

    /// <summary>
    /// Returns the one shared list instance, so any change a caller makes to its contents is seen
    /// by every later caller.
    /// </summary>
    public static List<DataField> PKFields
    {
      get { return _PKFields; }
    }
    #endregion PK

    //Lista de campos de la tabla
    static private List<DataField> gTableFields = new List<DataField>
    {
        gDVM_ID,
        gDVM_DESC,
        gDVM_STATUS
    };

    public static List<DataField> TableFields
    {
      get { return gTableFields; }
    }

  }
}
