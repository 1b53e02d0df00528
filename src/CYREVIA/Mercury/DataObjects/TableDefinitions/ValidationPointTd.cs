/*
 * Describes the VALIDATIONPOINT table: its name, the alias VPT, the sequence name VPT_ID and seven
 * DataField columns, with VPT_ID as the single primary key. Each row also carries an LD_ID and an
 * LS_ID, the same column names that together form the composite key of the LINESECTIONS
 * definition, plus a description, a status and a registration stamp. No foreign key list is
 * declared, so those two appear only as ordinary columns.
 */
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
  public static class ValidationPointTd
  {
    #region ALL
    public static string TableName
    {
      get
      {
        return "VALIDATIONPOINT";
      }
    }
    public static string TableAlias
    {
      get
      {
        return "VPT";
      }
    }

    public static string SequenceName
    {
      get { return "VPT_ID"; }
    }

    #endregion ALL

    #region FIELDS

    private static DataField gVPT_ID = new DataField("VPT_ID", DataFieldType.Number);
    public static DataField _VPT_ID
    {
      get { return gVPT_ID; }
    }

    /// <summary>
    /// LD_ID and LS_ID are separate DataField objects from those in LineSectionsTd, even though
    /// they share names and types.
    /// </summary>
    private static DataField gLD_ID = new DataField("LD_ID", DataFieldType.Number);
    public static DataField _LD_ID
    {
      get { return gLD_ID; }
    }

    private static DataField gLS_ID = new DataField("LS_ID", DataFieldType.Number);
    public static DataField _LS_ID
    {
      get { return gLS_ID; }
    }

    private static DataField gVPT_DESC = new DataField("VPT_DESC", DataFieldType.Varchar);
    public static DataField _VPT_DESC
    {
      get { return gVPT_DESC; }
    }

    private static DataField gVPT_STATUS = new DataField("VPT_STATUS", DataFieldType.Varchar);
    public static DataField _VPT_STATUS
    {
      get { return gVPT_STATUS; }
    }

    private static DataField gVPT_REGDATE = new DataField("VPT_REGDATE", DataFieldType.Date);
    public static DataField _VPT_REGDATE
    {
      get { return gVPT_REGDATE; }
    }

    private static DataField gVPT_REGUSER = new DataField("VPT_REGUSER", DataFieldType.Varchar);
    public static DataField _VPT_REGUSER
    {
      get { return gVPT_REGUSER; }
    }

    #endregion FIELDS

    #region PK
    /// <summary>
    /// Placed after the fields because static initializers run in text order.
    /// </summary>
    private static readonly List<DataField> _PKFields = new List<DataField>
    {
      gVPT_ID
    };

    public static List<DataField> PKFields
    {
      get { return _PKFields; }
    }
    #endregion PK

    //Lista de campos de la tabla
    static private List<DataField> gTableFields = new List<DataField>
    {
        gVPT_ID,
        gLD_ID,
        gLS_ID,
        gVPT_DESC,
        gVPT_STATUS,
        gVPT_REGDATE,
        gVPT_REGUSER
    };

    /// <summary>
    /// Returns the shared list in declaration order, with the key column VPT_ID first.
    /// </summary>
    public static List<DataField> TableFields
    {
      get { return gTableFields; }
    }

  }
}
