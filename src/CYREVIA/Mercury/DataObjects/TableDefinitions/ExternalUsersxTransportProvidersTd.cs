/*
 * Describes the six columns of the table named "ExternalUserxTransportprovider" as shared
 * DataField objects and groups them into two ready-made lists: the three key columns, and all
 * columns in declaration order. Callers can walk PKFields or TableFields instead of naming each
 * column. SequencePrefix returns a fixed text.
 */
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
  public static class ExternalUsersxTransportProvidersTd
  {

    #region Attributes

    private static DataField gEUSR_ID = new DataField("EUSR_ID", DataFieldType.Number);
    private static DataField gTP_ID = new DataField("TP_ID", DataFieldType.Number);
    private static DataField gEUSRTP_SEQNBR = new DataField("EUSRTP_SEQNBR", DataFieldType.Number);
    private static DataField gEUSRTP_STATUS = new DataField("EUSRTP_STATUS", DataFieldType.String);
    private static DataField gEUSRTP_REGDATE = new DataField("EUSRTP_REGDATE", DataFieldType.DateTime);
    private static DataField gEUSRTP_REGUSER = new DataField("EUSRTP_REGUSER", DataFieldType.String);

    /// <summary>
    /// These lists must stay declared after the DataField fields. Static initializers run in text
    /// order, so moving the lists above the fields would fill them with nulls.
    /// </summary>
    private static readonly List<DataField> _PKFields =
      new List<DataField>()
    {
      gEUSR_ID, gTP_ID, gEUSRTP_SEQNBR
    };

    private static readonly List<DataField> gTableFields =
      new List<DataField>(){gEUSR_ID, gTP_ID, gEUSRTP_SEQNBR, 
                            gEUSRTP_STATUS, gEUSRTP_REGDATE,
                            gEUSRTP_REGUSER};
    #endregion

    #region Propriedades
    public static string TableName
    {
      get { return "ExternalUserxTransportprovider"; }
    }

    public static string SequencePrefix
    {
      get { return "EXTUSRXTP"; }
    }

    public static DataField _EUSR_ID
    {
      get { return gEUSR_ID; }
    }

    public static DataField _TP_ID
    {
      get { return gTP_ID; }
    }

    public static DataField _EUSRTP_SEQNBR
    {
      get { return gEUSRTP_SEQNBR; }
    }

    public static DataField _EUSRTP_STATUS
    {
      get { return gEUSRTP_STATUS; }
    }

    public static DataField _EUSRTP_REGDATE
    {
      get { return gEUSRTP_REGDATE; }
    }

    public static DataField _EUSRTP_REGUSER
    {
      get { return gEUSRTP_REGUSER; }
    }

    /// <summary>
    /// Returns the same List instance every time, so an Add or Remove by one caller changes the
    /// list for all later callers, TableFields included.
    /// </summary>
    public static List<DataField> PKFields
    {
      get { return _PKFields; }
    }

    public static List<DataField> TableFields
    {
      get { return gTableFields; }
    }

    #endregion

  }
}
