/*
 * Holds static metadata for the LINESECTIONS table: its name, the alias LS, the sequence name
 * LS_ID and six DataField columns. These are two numbers, two varchars for description and status,
 * and a date and varchar pair for the registration stamp. The primary key is composite, so a row
 * is identified by LD_ID and LS_ID together, with LD_ID listed first.
 */
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
  public static class LineSectionsTd
  {
    #region ALL
    public static string TableName
    {
      get
      {
        return "LINESECTIONS";
      }
    }

    public static string TableAlias
    {
      get
      {
        return "LS";
      }
    }

    public static string SequenceName
    {
      get { return "LS_ID"; }
    }

    #endregion ALL

    #region FIELDS
    /// <summary>
    /// LD_ID is declared first and is the first key column, while the sequence named LS_ID matches
    /// only the second key column.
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

    private static DataField gLS_DESC = new DataField("LS_DESC", DataFieldType.Varchar);
    public static DataField _LS_DESC
    {
      get { return gLS_DESC; }
    }

    private static DataField gLS_STATUS = new DataField("LS_STATUS", DataFieldType.Varchar);
    public static DataField _LS_STATUS
    {
      get { return gLS_STATUS; }
    }

    private static DataField gLS_REGDATE = new DataField("LS_REGDATE", DataFieldType.Date);
    public static DataField _LS_REGDATE
    {
      get { return gLS_REGDATE; }
    }

    private static DataField gLS_REGUSER = new DataField("LS_REGUSER", DataFieldType.Varchar);
    public static DataField _LS_REGUSER
    {
      get { return gLS_REGUSER; }
    }

    #endregion FIELDS

    #region PK
    /// <summary>
    /// Stays below the field initializers because static initializers run in text order.
    /// </summary>
    private static readonly List<DataField> _PKFields = new List<DataField>
    {
        gLD_ID,
        gLS_ID
    };

    public static List<DataField> PKFields
    {
      get { return _PKFields; }
    }
    #endregion PK

    //Lista de campos de la tabla
    static private List<DataField> gTableFields = new List<DataField>
    {
        gLD_ID,
        gLS_ID,
        gLS_DESC,
        gLS_STATUS,
        gLS_REGDATE,
        gLS_REGUSER
    };

    /// <summary>
    /// Returns the one shared list instance, so any change a caller makes to its contents is seen
    /// by every later caller.
    /// </summary>
    public static List<DataField> TableFields
    {
      get { return gTableFields; }
    }

  }
}
