/*
 * Describes the table named "PersonnelTempCard" as 21 static DataField objects, each created once
 * when the class is first used and exposed through a getter that returns that same object. Seven
 * columns come in matching pairs, one with an _ORIG suffix and one with _TEMP: ISS_ID, CD_ID,
 * CRDSNR, CI_ID, PRS_ID, PRS_HRID and CRDINTSNR. Both halves of each pair are typed Number. The
 * remaining columns are PTC_ID, TP_ID, a start date, an end date, a status, and the registration
 * date and user. No key list or sequence name is declared.
 */
namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
  public static class PersonnelTempCardTd
  {
    #region Attributes

    private static DataField gPTC_ID = new DataField("PTC_ID", DataFieldType.Number);
    private static DataField gTP_ID = new DataField("TP_ID", DataFieldType.Number);
    /// <summary>
    /// The _ORIG block keeps the same column order as the _TEMP block below, and the properties
    /// follow that order too, so code copying values between the two sets can pair them by
    /// position.
    /// </summary>
    private static DataField gPTC_ISS_ID_ORIG = new DataField("PTC_ISS_ID_ORIG", DataFieldType.Number);
    private static DataField gPTC_CD_ID_ORIG = new DataField("PTC_CD_ID_ORIG", DataFieldType.Number);
    private static DataField gPTC_CRDSNR_ORIG = new DataField("PTC_CRDSNR_ORIG", DataFieldType.Number);
    private static DataField gPTC_CI_ID_ORIG = new DataField("PTC_CI_ID_ORIG", DataFieldType.Number);
    private static DataField gPTC_PRS_ID_ORIG = new DataField("PTC_PRS_ID_ORIG", DataFieldType.Number);
    private static DataField gPTC_PRS_HRID_ORIG = new DataField("PTC_PRS_HRID_ORIG", DataFieldType.Number);
    private static DataField gPTC_CRDINTSNR_ORIG = new DataField("PTC_CRDINTSNR_ORIG", DataFieldType.Number);
    /// <summary>
    /// Each name here differs from its _ORIG partner only in the suffix, for example
    /// PTC_CRDSNR_TEMP and PTC_CRDSNR_ORIG. CRDSNR and CRDINTSNR are written without an inner
    /// underscore, unlike CRD_SNR in CardsxUsersTd.
    /// </summary>
    private static DataField gPTC_ISS_ID_TEMP = new DataField("PTC_ISS_ID_TEMP", DataFieldType.Number);
    private static DataField gPTC_CD_ID_TEMP = new DataField("PTC_CD_ID_TEMP", DataFieldType.Number);
    private static DataField gPTC_CRDSNR_TEMP = new DataField("PTC_CRDSNR_TEMP", DataFieldType.Number);
    private static DataField gPTC_CI_ID_TEMP = new DataField("PTC_CI_ID_TEMP", DataFieldType.Number);
    private static DataField gPTC_PRS_ID_TEMP = new DataField("PTC_PRS_ID_TEMP", DataFieldType.Number);
    private static DataField gPTC_PRS_HRID_TEMP = new DataField("PTC_PRS_HRID_TEMP", DataFieldType.Number);
    private static DataField gPTC_CRDINTSNR_TEMP = new DataField("PTC_CRDINTSNR_TEMP", DataFieldType.Number);
    /// <summary>
    /// PTC_STARTDATE, PTC_ENDDATE and PTC_REGDATE are the only DateTime columns, and PTC_STATUS and
    /// PTC_REGUSER are the only String columns.
    /// </summary>
    private static DataField gPTC_STARTDATE = new DataField("PTC_STARTDATE", DataFieldType.DateTime);
    private static DataField gPTC_ENDDATE = new DataField("PTC_ENDDATE", DataFieldType.DateTime);
    private static DataField gPTC_STATUS = new DataField("PTC_STATUS", DataFieldType.String);
    private static DataField gPTC_REGDATE = new DataField("PTC_REGDATE", DataFieldType.DateTime);
    private static DataField gPTC_REGUSER = new DataField("PTC_REGUSER", DataFieldType.String);

    #endregion

    #region Propriedades

    public static string TableName
    {
      get { return "PersonnelTempCard"; }
    }

    public static DataField _PTC_ID
    {
      get { return gPTC_ID; }
    }

    /// <summary>
    /// TP_ID has the same name and Number type as the column in ExternalUsersxTransportProvidersTd,
    /// but it is a separate DataField object.
    /// </summary>
    public static DataField _TP_ID
    {
      get { return gTP_ID; }
    }

    public static DataField _PTC_ISS_ID_ORIG
    {
      get { return gPTC_ISS_ID_ORIG; }
    }

    public static DataField _PTC_CD_ID_ORIG
    {
      get { return gPTC_CD_ID_ORIG; }
    }

    public static DataField _PTC_CRDSNR_ORIG
    {
      get { return gPTC_CRDSNR_ORIG; }
    }

    public static DataField _PTC_CI_ID_ORIG
    {
      get { return gPTC_CI_ID_ORIG; }
    }

    public static DataField _PTC_PRS_ID_ORIG
    {
      get { return gPTC_PRS_ID_ORIG; }
    }

    public static DataField _PTC_PRS_HRID_ORIG
    {
      get { return gPTC_PRS_HRID_ORIG; }
    }

    public static DataField _PTC_CRDINTSNR_ORIG
    {
      get { return gPTC_CRDINTSNR_ORIG; }
    }

    public static DataField _PTC_ISS_ID_TEMP
    {
      get { return gPTC_ISS_ID_TEMP; }
    }

    public static DataField _PTC_CD_ID_TEMP
    {
      get { return gPTC_CD_ID_TEMP; }
    }

    public static DataField _PTC_CRDSNR_TEMP
    {
      get { return gPTC_CRDSNR_TEMP; }
    }


    public static DataField _PTC_CI_ID_TEMP
    {
      get { return gPTC_CI_ID_TEMP; }
    }

    public static DataField _PTC_PRS_ID_TEMP
    {
      get { return gPTC_PRS_ID_TEMP; }
    }

    public static DataField _PTC_PRS_HRID_TEMP
    {
      get { return gPTC_PRS_HRID_TEMP; }
    }

    public static DataField _PTC_CRDINTSNR_TEMP
    {
      get { return gPTC_CRDINTSNR_TEMP; }
    }

    public static DataField _PTC_STARTDATE
    {
      get { return gPTC_STARTDATE; }
    }

    public static DataField _PTC_ENDDATE
    {
      get { return gPTC_ENDDATE; }
    }

    public static DataField _PTC_STATUS
    {
      get { return gPTC_STATUS; }
    }

    public static DataField _PTC_REGDATE
    {
      get { return gPTC_REGDATE; }
    }

    public static DataField _PTC_REGUSER
    {
      get { return gPTC_REGUSER; }
    }
    #endregion
  }
}
