/*
 * Describes the nine columns of the table named "ProviderTelephones" as static DataField objects
 * and lists the two that form the key. Each column object is built once on first use, and every
 * getter, PKFields included, returns that one shared instance.
 */
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
  public static class ProviderTelephoneTd
  {
    #region Attributes

    private static DataField gPRV_ID = new DataField("PRV_ID", DataFieldType.Number);
    private static DataField gTT_ID = new DataField("TT_ID", DataFieldType.Number);
    private static DataField gPRVTEL_SEQNBR = new DataField("PRVTEL_SEQNBR", DataFieldType.Number);
    /// <summary>
    /// PRVTEL_AREACODE is typed Number, while PRVTEL_NUMBER and PRVTEL_COMPLEMENT are String.
    /// </summary>
    private static DataField gPRVTEL_AREACODE = new DataField("PRVTEL_AREACODE", DataFieldType.Number);
    private static DataField gPRVTEL_NUMBER = new DataField("PRVTEL_NUMBER", DataFieldType.String);
    private static DataField gPRVTEL_COMPLEMENT = new DataField("PRVTEL_COMPLEMENT", DataFieldType.String);
    private static DataField gPRVTEL_STATUS = new DataField("PRVTEL_STATUS", DataFieldType.String);
    private static DataField gPRVTEL_REGDATE = new DataField("PRVTEL_REGDATE", DataFieldType.DateTime);
    private static DataField gPRVTEL_REGUSER = new DataField("PRVTEL_REGUSER", DataFieldType.String);

    /// <summary>
    /// The key is PRV_ID plus PRVTEL_SEQNBR, in that order, and TT_ID is not part of it. The list
    /// follows the field declarations so that its static initializer finds them already assigned.
    /// It is handed out as one shared List, so edits through PKFields persist for every caller.
    /// </summary>
    private static readonly List<DataField> _PKFields =
      new List<DataField>()
    {
      gPRV_ID, gPRVTEL_SEQNBR
    };
    #endregion

    #region Propriedades

    public static string TableName
    {
      get { return "ProviderTelephones"; }
    }

    public static DataField _PRV_ID
    {
      get { return gPRV_ID; }
    }

    public static DataField _TT_ID
    {
      get { return gTT_ID; }
    }

    public static DataField _PRVTEL_SEQNBR
    {
      get { return gPRVTEL_SEQNBR; }
    }

    public static DataField _PRVTEL_AREACODE
    {
      get { return gPRVTEL_AREACODE; }
    }

    public static DataField _PRVTEL_NUMBER
    {
      get { return gPRVTEL_NUMBER; }
    }

    public static DataField _PRVTEL_COMPLEMENT
    {
      get { return gPRVTEL_COMPLEMENT; }
    }

    public static DataField _PRVTEL_STATUS
    {
      get { return gPRVTEL_STATUS; }
    }

    public static DataField _PRVTEL_REGDATE
    {
      get { return gPRVTEL_REGDATE; }
    }

    public static DataField _PRVTEL_REGUSER
    {
      get { return gPRVTEL_REGUSER; }
    }

    public static List<DataField> PKFields
    {
      get { return _PKFields; }
    }
    #endregion
  }
}
