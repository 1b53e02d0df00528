/*
 * Describes the LINEDETAILS table as static metadata: a fixed name and alias, one DataField per
 * column pairing its name with a DataFieldType, and two lists built from those same DataField
 * objects, the column list and the key. All of this state is set once by static initializers,
 * which run in textual order, so each column field exists before the lists that gather it are
 * built. Callers read the properties and get the shared objects back, not copies.
 */
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{

  /// <summary>
  /// Static description of the LINEDETAILS table. No sequence name is defined, so LD_ID values are
  /// not generated through this class.
  /// </summary>
  public static class LineDetailsTd
  {
    #region ALL
    public static string TableName
    {
      get
      {
        return "LINEDETAILS";
      }
    }

    /// <summary>
    /// The alias is fixed text and is not derived from the column names that share the LD prefix.
    /// </summary>
    public static string TableAlias
    {
      get
      {
        return "LD";
      }
    }

    #endregion ALL

    #region FIELDS
    /// <summary>
    /// Each column is held in a private static field and exposed through a getter-only property, so
    /// every read of _LD_ID returns the one DataField built here, and the PK and table lists below
    /// hold these same objects.
    /// </summary>
    private static DataField gLD_ID = new DataField("LD_ID", DataFieldType.Number);
    public static DataField _LD_ID
    {
      get { return gLD_ID; }
    }

    private static DataField gLD_DESC = new DataField("LD_DESC", DataFieldType.Varchar);
    public static DataField _LD_DESC
    {
      get { return gLD_DESC; }
    }

    private static DataField gLD_STATUS = new DataField("LD_STATUS", DataFieldType.Varchar);
    public static DataField _LD_STATUS
    {
      get { return gLD_STATUS; }
    }

    private static DataField gLM_ID = new DataField("LM_ID", DataFieldType.Number);
    public static DataField _LM_ID
    {
      get { return gLM_ID; }
    }

    private static DataField gLDT_CODE = new DataField("LDT_CODE", DataFieldType.Number);
    public static DataField _LDT_CODE
    {
      get { return gLDT_CODE; }
    }

    private static DataField gLD_DESCSHORT = new DataField("LD_DESCSHORT", DataFieldType.Varchar);
    public static DataField _LD_DESCSHORT
    {
      get { return gLD_DESCSHORT; }
    }

    /// <summary>
    /// LD_PBMULTFACT, LD_TPINTCODE, LD_SECTIONSQTY and the two distances are plain number columns.
    /// Their units and ranges are not set here.
    /// </summary>
    private static DataField gLD_PBMULTFACT = new DataField("LD_PBMULTFACT", DataFieldType.Number);
    public static DataField _LD_PBMULTFACT
    {
      get { return gLD_PBMULTFACT; }
    }

    private static DataField gLD_EXTCODE = new DataField("LD_EXTCODE", DataFieldType.Varchar);
    public static DataField _LD_EXTCODE
    {
      get { return gLD_EXTCODE; }
    }

    private static DataField gLD_TPINTCODE = new DataField("LD_TPINTCODE", DataFieldType.Number);
    public static DataField _LD_TPINTCODE
    {
      get { return gLD_TPINTCODE; }
    }

    private static DataField gLD_SECTIONSQTY = new DataField("LD_SECTIONSQTY", DataFieldType.Number);
    public static DataField _LD_SECTIONSQTY
    {
      get { return gLD_SECTIONSQTY; }
    }

    private static DataField gLD_DISTANCEOUTWARD = new DataField("LD_DISTANCEOUTWARD", DataFieldType.Number);
    public static DataField _LD_DISTANCEOUTWARD
    {
      get { return gLD_DISTANCEOUTWARD; }
    }

    private static DataField gLD_DISTANCEBACKWARD = new DataField("LD_DISTANCEBACKWARD", DataFieldType.Number);
    public static DataField _LD_DISTANCEBACKWARD
    {
      get { return gLD_DISTANCEBACKWARD; }
    }

    private static DataField gLDRNG_ID = new DataField("LDRNG_ID", DataFieldType.Number);
    public static DataField _LDRNG_ID
    {
      get { return gLDRNG_ID; }
    }

    private static DataField gLD_REGDATE = new DataField("LD_REGDATE", DataFieldType.Date);
    public static DataField _LD_REGDATE
    {
      get { return gLD_REGDATE; }
    }

    private static DataField gLD_REGUSER = new DataField("LD_REGUSER", DataFieldType.Varchar);
    public static DataField _LD_REGUSER
    {
      get { return gLD_REGUSER; }
    }

    /// <summary>
    /// FL_UPDONLYSTATUS is a number column like FL_AVAILABLE in SamTd.
    /// </summary>
    private static DataField gFL_UPDONLYSTATUS = new DataField("FL_UPDONLYSTATUS", DataFieldType.Number);
    /// <summary>
    /// Declared like the other columns but not placed in gTableFields, so only code that names
    /// _FL_UPDONLYSTATUS directly reaches this column.
    /// </summary>
    public static DataField _FL_UPDONLYSTATUS
    {
      get { return gFL_UPDONLYSTATUS; }
    }

    #endregion FIELDS

    #region PK
    /// <summary>
    /// The key is LD_ID alone. PosdeviceXLineDetailsTd, ValidationPointTd and LineSectionsTd all
    /// refer to it.
    /// </summary>
    private static readonly List<DataField> _PKFields = new List<DataField>
    {
        gLD_ID
    };

    /// <summary>
    /// Returns the list itself rather than a copy, so a caller that adds or removes fields changes
    /// the key seen by every later caller.
    /// </summary>
    public static List<DataField> PKFields
    {
      get { return _PKFields; }
    }
    #endregion PK

    //Lista de campos de la tabla
    static private List<DataField> gTableFields = new List<DataField>
    {
        gLD_ID,
        gLD_DESC,
        gLD_STATUS,
        gLM_ID,
        gLDT_CODE,
        gLD_DESCSHORT,
        gLD_PBMULTFACT,
        gLD_EXTCODE,
        gLD_TPINTCODE,
        gLD_SECTIONSQTY,
        gLD_DISTANCEOUTWARD,
        gLD_DISTANCEBACKWARD,
        gLDRNG_ID,
        gLD_REGDATE,
        gLD_REGUSER
    };

    /// <summary>
    /// gTableFields holds fifteen of the sixteen declared columns in declaration order,
    /// FL_UPDONLYSTATUS being the one left out. It is built from the column fields above, and
    /// because static initializers run in textual order, moving that list above them would fill it
    /// with nulls. The same list object is returned on every call, so a change made through it is
    /// seen by all users.
    /// </summary>
    public static List<DataField> TableFields
    {
      get { return gTableFields; }
    }

  }
}
