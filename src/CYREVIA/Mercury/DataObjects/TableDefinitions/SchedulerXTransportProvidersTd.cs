/*
 * Describes the SCHEDULERXTRANSPORTPROVIDERS table, with the SCHTP alias, five columns and a key
 * made of two of them.
 */
using System;
using CYREVIA.Framework.DataBase;
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
  public static class SchedulerXTransportProvidersTd
  {
    public static string TableName
    {
      get { return "SCHEDULERXTRANSPORTPROVIDERS"; }
    }

    public static string TableAlias
    {
      get { return "SCHTP"; }
    }

    private static DataField gSCH_ID = new DataField("SCH_ID", DataFieldType.Integer);
    private static DataField gTP_ID = new DataField("TP_ID", DataFieldType.Integer);
    private static DataField gSCHTP_STATUS = new DataField("SCHTP_STATUS", DataFieldType.Text);
    private static DataField gSCHTP_REGDATE = new DataField("SCHTP_REGDATE", DataFieldType.DateTime);
    private static DataField gSCHTP_REGUSER = new DataField("SCHTP_REGUSER", DataFieldType.Text);

    public static DataField _SCH_ID
    {
      get { return gSCH_ID; }
    }

    public static DataField _TP_ID
    {
      get { return gTP_ID; }
    }

    public static DataField _SCHTP_STATUS
    {
      get { return gSCHTP_STATUS; }
    }

    public static DataField _SCHTP_REGDATE
    {
      get { return gSCHTP_REGDATE; }
    }

    public static DataField _SCHTP_REGUSER
    {
      get { return gSCHTP_REGUSER; }
    }

    /// <summary>
    /// Lists all five columns, with the two key columns first.
    /// </summary>
    private static List<DataField> gTableFields = new List<DataField>() { gSCH_ID, gTP_ID, gSCHTP_STATUS, gSCHTP_REGDATE, gSCHTP_REGUSER };
    public static List<DataField> TableFields
    {
      get { return gTableFields; }
    }

    /// <summary>
    /// The key is the pair SCH_ID plus TP_ID, and the class names no sequence, so both values come
    /// from the caller. One SCH_ID may appear with several TP_ID values, so (7, 3) and (7, 4) are
    /// distinct rows, while a repeated pair names the same row.
    /// </summary>
    private static readonly List<DataField> _PKFields = new List<DataField> { gSCH_ID, gTP_ID };
    public static List<DataField> PKFields
    {
      get { return _PKFields; }
    }
  }
}
