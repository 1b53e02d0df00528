/*
 * Describes the columns of the table named "CardsxUsers" as 23 shared DataField objects. Each one
 * is held in a private static field and returned unchanged by a static getter that has the same
 * name with an underscore prefix. The fields are built once, in declaration order, when the class
 * is first touched, so repeated reads return one instance per column. The class has no methods and
 * no key list, so callers that need a set of key columns must build it from the individual
 * properties.
 */
namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
  public static class CardsxUsersTd
  {
    #region Attributes

    /// <summary>
    /// ISS_ID, CD_ID and CRD_SNR use the same column names and Number type as the columns of those
    /// names in HotListSingleTd and RechargeOrderDtTd. Each class still builds its own DataField
    /// objects for them, so the objects from different classes are not the same instances.
    /// </summary>
    private static DataField gISS_ID = new DataField("ISS_ID", DataFieldType.Number);
    private static DataField gCD_ID = new DataField("CD_ID", DataFieldType.Number);
    private static DataField gCRD_SNR = new DataField("CRD_SNR", DataFieldType.Number);
    private static DataField gCRD_CODE = new DataField("CRD_CODE", DataFieldType.String);
    private static DataField gCRD_IDENTIFICATION = new DataField("CRD_IDENTIFICATION", DataFieldType.String);
    private static DataField gUSR_ID = new DataField("USR_ID", DataFieldType.Number);
    private static DataField gCI_ID = new DataField("CI_ID", DataFieldType.Number);
    private static DataField gCRDUSR_PRNSTATUS = new DataField("CRDUSR_PRNSTATUS", DataFieldType.String);
    private static DataField gCRDUSR_JOBNBR = new DataField("CRDUSR_JOBNBR", DataFieldType.Number);
    /// <summary>
    /// CRDUSR_DATEQUEUE, CRDUSR_DATEPRINT and CRDUSR_DATEDELIVERY, together with CRDUSR_REGDATE,
    /// CRDUSR_RECEIVERDATE and CRDUSR_DATERECORD, are the six DateTime columns.
    /// </summary>
    private static DataField gCRDUSR_DATEQUEUE = new DataField("CRDUSR_DATEQUEUE", DataFieldType.DateTime);
    private static DataField gCRDUSR_DATEPRINT = new DataField("CRDUSR_DATEPRINT", DataFieldType.DateTime);
    private static DataField gCRDUSR_DATEDELIVERY = new DataField("CRDUSR_DATEDELIVERY", DataFieldType.DateTime);
    private static DataField gCRDUSR_RECEIVERNAME = new DataField("CRDUSR_RECEIVERNAME", DataFieldType.String);
    private static DataField gCRDUSR_RECEIVERIDNBR = new DataField("CRDUSR_RECEIVERIDNBR", DataFieldType.String);
    private static DataField gCRDUSR_BOXNAME = new DataField("CRDUSR_BOXNAME", DataFieldType.String);
    private static DataField gCRDUSR_STATUS = new DataField("CRDUSR_STATUS", DataFieldType.String);
    private static DataField gCRDUSR_REGDATE = new DataField("CRDUSR_REGDATE", DataFieldType.DateTime);
    private static DataField gCRDUSR_REGUSER = new DataField("CRDUSR_REGUSER", DataFieldType.String);
    private static DataField gCRDUSR_USERDELIVERY = new DataField("CRDUSR_USERDELIVERY", DataFieldType.String);
    /// <summary>
    /// This is the only column of this class typed DataFieldType.Binary. Every other column here is
    /// Number, String or DateTime.
    /// </summary>
    private static DataField gCRDUSR_DIGITALSIGN = new DataField("CRDUSR_DIGITALSIGN", DataFieldType.Binary);
    private static DataField gCRDUSR_RECEIVERDATE = new DataField("CRDUSR_RECEIVERDATE", DataFieldType.DateTime);
    private static DataField gCRDUSR_DATERECORD = new DataField("CRDUSR_DATERECORD", DataFieldType.DateTime);
    private static DataField gNUMBERCORRELATIVE = new DataField("NUMBERCORRELATIVE", DataFieldType.Number);
    #endregion

    #region Propriedades
    /// <summary>
    /// Only the table name is exposed as a string. There is no SequenceName or SequencePrefix here,
    /// unlike CardOrderMtTd and ExternalUsersxTransportProvidersTd.
    /// </summary>
    public static string TableName 
    {
      get { return "CardsxUsers"; }
    }

    /// <summary>
    /// Each getter returns the field initialized above rather than a new DataField, so the object
    /// one caller compares or modifies is the same one every caller sees.
    /// </summary>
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

    public static DataField _CRD_CODE 
    {
      get { return gCRD_CODE; }
    }

    public static DataField _CRD_IDENTIFICATION 
    {
      get { return gCRD_IDENTIFICATION; }
    }

    public static DataField _USR_ID 
    {
      get { return gUSR_ID; }
    }

    public static DataField _CI_ID 
    {
      get { return gCI_ID; }
    }

    public static DataField _CRDUSR_PRNSTATUS 
    {
      get { return gCRDUSR_PRNSTATUS; }
    }

    public static DataField _CRDUSR_JOBNBR 
    {
      get { return gCRDUSR_JOBNBR; }
    }

    public static DataField _CRDUSR_DATEQUEUE 
    {
      get { return gCRDUSR_DATEQUEUE; }
    }

    public static DataField _CRDUSR_DATEPRINT 
    {
      get { return gCRDUSR_DATEPRINT; }
    }

    public static DataField _CRDUSR_DATEDELIVERY 
    {
      get { return gCRDUSR_DATEDELIVERY; }
    }

    public static DataField _CRDUSR_RECEIVERNAME 
    {
      get { return gCRDUSR_RECEIVERNAME; }
    }

    public static DataField _CRDUSR_RECEIVERIDNBR 
    {
      get { return gCRDUSR_RECEIVERIDNBR; }
    }

    public static DataField _CRDUSR_BOXNAME 
    {
      get { return gCRDUSR_BOXNAME; }
    }

    public static DataField _CRDUSR_STATUS 
    {
      get { return gCRDUSR_STATUS; }
    }

    public static DataField _CRDUSR_REGDATE 
    {
      get { return gCRDUSR_REGDATE; }
    }

    public static DataField _CRDUSR_REGUSER 
    {
      get { return gCRDUSR_REGUSER; }
    }

    public static DataField _CRDUSR_USERDELIVERY 
    {
      get { return gCRDUSR_USERDELIVERY; }
    }

    public static DataField _CRDUSR_DIGITALSIGN 
    {
      get { return gCRDUSR_DIGITALSIGN; }
    }

    public static DataField _CRDUSR_RECEIVERDATE 
    {
      get { return gCRDUSR_RECEIVERDATE; }
    }

    public static DataField _CRDUSR_DATERECORD 
    {
      get { return gCRDUSR_DATERECORD; }
    }

    public static DataField _NUMBERCORRELATIVE 
    {
      get { return gNUMBERCORRELATIVE; }
    }

    #endregion
  }
}
