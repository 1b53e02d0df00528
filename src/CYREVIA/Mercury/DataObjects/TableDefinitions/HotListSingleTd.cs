/*
 * Describes the eleven columns of the table named "HotListSingle" as static DataField objects,
 * each built once on first use and returned unchanged by an underscore-prefixed static getter.
 * Unlike the other table definitions here, the class is not static and has a public constructor.
 * Every member is static, though, so an instance carries no data and the properties are read
 * through the type name. No key list or sequence name is declared.
 */
namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
  public class HotListSingleTd
  {
    #region Attributes

    private static DataField gISS_ID = new DataField("ISS_ID", DataFieldType.Number);
    private static DataField gCD_ID = new DataField("CD_ID", DataFieldType.Number);
    private static DataField gCRD_SNR = new DataField("CRD_SNR", DataFieldType.Number);
    private static DataField gHLR_ID = new DataField("HLR_ID", DataFieldType.Number);
    /// <summary>
    /// HLS_DATE, HLS_DETECTDATE, HLS_DATEOUT, HLS_LASTUSE and HLS_REGDATE are the DateTime columns,
    /// HLS_STATUS and HLS_REGUSER are String, and the ids above are Number.
    /// </summary>
    private static DataField gHLS_DATE = new DataField("HLS_DATE", DataFieldType.DateTime);
    private static DataField gHLS_DETECTDATE = new DataField("HLS_DETECTDATE", DataFieldType.DateTime);
    private static DataField gHLS_DATEOUT = new DataField("HLS_DATEOUT", DataFieldType.DateTime);
    private static DataField gHLS_LASTUSE = new DataField("HLS_LASTUSE", DataFieldType.DateTime);
    private static DataField gHLS_STATUS = new DataField("HLS_STATUS", DataFieldType.String);
    private static DataField gHLS_REGDATE = new DataField("HLS_REGDATE", DataFieldType.DateTime);
    private static DataField gHLS_REGUSER = new DataField("HLS_REGUSER", DataFieldType.String);
    #endregion

    #region Propriedades

    public HotListSingleTd()
    {}

    public static string TableName
    {
      get { return "HotListSingle"; }
    }

    public static DataField _ISS_ID
    {
      get { return gISS_ID; }
    }

    public static DataField _CD_ID
    {
      get { return gCD_ID; }
    }

    public static DataField _CRD_SNR
    {
      get { return gCRD_SNR; }
    }

    public static DataField _HLR_ID
    {
      get { return gHLR_ID; }
    }

    public static DataField _HLS_DATE
    {
      get { return gHLS_DATE; }
    }

    public static DataField _HLS_DETECTDATE
    {
      get { return gHLS_DETECTDATE; }
    }

    public static DataField _HLS_DATEOUT
    {
      get { return gHLS_DATEOUT; }
    }

    public static DataField _HLS_LASTUSE
    {
      get { return gHLS_LASTUSE; }
    }

    public static DataField _HLS_STATUS
    {
      get { return gHLS_STATUS; }
    }

    public static DataField _HLS_REGDATE
    {
      get { return gHLS_REGDATE; }
    }

    public static DataField _HLS_REGUSER
    {
      get { return gHLS_REGUSER; }
    }
    #endregion



    
  }
}
