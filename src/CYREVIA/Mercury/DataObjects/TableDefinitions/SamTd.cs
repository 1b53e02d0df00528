/*
 * Describes the Sam table by its name, the alias SAM, thirteen DataField columns, a schema column
 * list and a three-column primary key. A row is identified by ISS_ID, STP_ID and SAM_SNR together,
 * and STP_ID is also the leading column of the SamTypes definition. No sequence name is defined
 * here, so this class ties no key value to a sequence.
 */
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
  public static class SamTd
  {
    #region ALL

    public static string TableName
    {
      get
      {
        return "Sam";
      }
    }

    public static string TableAlias
    {
      get
      {
        return "SAM";
      }
    }

    private static DataField gISS_ID = new DataField("ISS_ID", DataFieldType.Number);
    public static DataField _ISS_ID { get { return gISS_ID; } }

    private static DataField gSTP_ID = new DataField("STP_ID", DataFieldType.Number);
    public static DataField _STP_ID { get { return gSTP_ID; } }

    private static DataField gSAM_SNR = new DataField("SAM_SNR", DataFieldType.Number);
    public static DataField _SAM_SNR { get { return gSAM_SNR; } }

    /// <summary>
    /// SAM_INTSNR is Varchar while SAM_INTSNR_ORIG is Number, so the two columns do not share a
    /// type.
    /// </summary>
    private static DataField gSAM_INTSNR = new DataField("SAM_INTSNR", DataFieldType.Varchar);
    public static DataField _SAM_INTSNR { get { return gSAM_INTSNR; } }

    private static DataField gSAM_INTSNR_ORIG = new DataField("SAM_INTSNR_ORIG", DataFieldType.Number);
    public static DataField _SAM_INTSNR_ORIG { get { return gSAM_INTSNR_ORIG; } }

    private static DataField gSAM_EMISSIONDATE = new DataField("SAM_EMISSIONDATE", DataFieldType.Date);
    public static DataField _SAM_EMISSIONDATE { get { return gSAM_EMISSIONDATE; } }

    private static DataField gSAM_STATUS = new DataField("SAM_STATUS", DataFieldType.Varchar);
    public static DataField _SAM_STATUS { get { return gSAM_STATUS; } }

    private static DataField gSAM_REGDATE = new DataField("SAM_REGDATE", DataFieldType.Date);
    public static DataField _SAM_REGDATE { get { return gSAM_REGDATE; } }

    private static DataField gSAM_REGUSER = new DataField("SAM_REGUSER", DataFieldType.Varchar);
    public static DataField _SAM_REGUSER { get { return gSAM_REGUSER; } }

    private static DataField gSAG_ID = new DataField("SAG_ID", DataFieldType.Number);
    public static DataField _SAG_ID { get { return gSAG_ID; } }

    private static DataField gSAM_OSVERSION = new DataField("SAM_OSVERSION", DataFieldType.Number);
    public static DataField _SAM_OSVERSION { get { return gSAM_OSVERSION; } }

    private static DataField gSAM_OSRELEASE = new DataField("SAM_OSRELEASE", DataFieldType.Number);
    public static DataField _SAM_OSRELEASE { get { return gSAM_OSRELEASE; } }

    /// <summary>
    /// FL_AVAILABLE has a property but is left out of gTableFields, so anything built from
    /// TableFields does not include it; it can be reached only through _FL_AVAILABLE directly.
    /// </summary>
    private static DataField gFL_AVAILABLE = new DataField("FL_AVAILABLE", DataFieldType.Number);
    public static DataField _FL_AVAILABLE { get { return gFL_AVAILABLE; } }
    #endregion ALL

    #region SCHEMA
    
    /// <summary>
    /// Holds twelve of the thirteen fields in declaration order, and sits after the field
    /// initializers because static initializers run in text order.
    /// </summary>
    static private List<DataField> gTableFields = new List<DataField>
    {
      gISS_ID,
      gSTP_ID,
      gSAM_SNR,
      gSAM_INTSNR,
      gSAM_INTSNR_ORIG,
      gSAM_EMISSIONDATE,
      gSAM_STATUS,
      gSAM_REGDATE,
      gSAM_REGUSER,
      gSAG_ID,
      gSAM_OSVERSION,
      gSAM_OSRELEASE
    };

    /// <summary>
    /// Returns the one shared list, so a change to its contents reaches every caller.
    /// </summary>
    public static List<DataField> TableFields
    {
      get { return gTableFields; }
    }

    #endregion

    #region PK

    /// <summary>
    /// A composite key in the order ISS_ID, STP_ID, SAM_SNR, matching the first three entries of
    /// gTableFields.
    /// </summary>
    private static readonly List<DataField> _PKFields = new List<DataField>
    {
      gISS_ID,
      gSTP_ID,
      gSAM_SNR
    };
    public static List<DataField> PKFields
    {
      get { return _PKFields; }
    }

    #endregion PK

  }
}
