/*
 * Describes the ECFLINEDEPARTURE table for database code: its name, the ECFLD alias, nine typed
 * columns, the full column list and the primary key. Each column is one static DataField created
 * once when the class is first used. Every property, including the two lists, hands back that same
 * instance on every call rather than a new one.
 */
using System;
using CYREVIA.Framework.DataBase;
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
  public static class EcfLineDePartureTd
  {
    public static string TableName
    {
      get { return "ECFLINEDEPARTURE"; }
    }

    public static string TableAlias
    {
      get { return "ECFLD"; }
    }

    private static DataField gECFLD_ID = new DataField("ECFLD_ID", DataFieldType.Integer);
    private static DataField gLDR_ID = new DataField("LDR_ID", DataFieldType.Integer);
    private static DataField gECFLN_ID = new DataField("ECFLN_ID", DataFieldType.Integer);
    private static DataField gECFLD_TIME = new DataField("ECFLD_TIME", DataFieldType.DateTime);
    private static DataField gECFLD_SEQNBR = new DataField("ECFLD_SEQNBR", DataFieldType.Integer);
    private static DataField gECFLD_STATUS = new DataField("ECFLD_STATUS", DataFieldType.Text);
    private static DataField gECFLD_REGDATE = new DataField("ECFLD_REGDATE", DataFieldType.DateTime);
    private static DataField gECFLD_REGUSER = new DataField("ECFLD_REGUSER", DataFieldType.Text);
    private static DataField gECFLD_EXTSRVCODE = new DataField("ECFLD_EXTSRVCODE", DataFieldType.Integer);

    public static DataField _ECFLD_ID
    {
      get { return gECFLD_ID; }
    }

    public static DataField _LDR_ID
    {
      get { return gLDR_ID; }
    }

    public static DataField _ECFLN_ID
    {
      get { return gECFLN_ID; }
    }

    public static DataField _ECFLD_TIME
    {
      get { return gECFLD_TIME; }
    }

    public static DataField _ECFLD_SEQNBR
    {
      get { return gECFLD_SEQNBR; }
    }

    public static DataField _ECFLD_STATUS
    {
      get { return gECFLD_STATUS; }
    }

    public static DataField _ECFLD_REGDATE
    {
      get { return gECFLD_REGDATE; }
    }

    public static DataField _ECFLD_REGUSER
    {
      get { return gECFLD_REGUSER; }
    }

    public static DataField _ECFLD_EXTSRVCODE
    {
      get { return gECFLD_EXTSRVCODE; }
    }

    /// <summary>
    /// Static initializers run top to bottom, so this list must stay below the column fields it
    /// collects; placed above them it would capture nine nulls. It holds all nine columns in
    /// declaration order. It is one shared List, so an Add or Remove by any caller changes it for
    /// every later caller.
    /// </summary>
    private static List<DataField> gTableFields = new List<DataField>() { gECFLD_ID, gLDR_ID, gECFLN_ID, gECFLD_TIME, gECFLD_SEQNBR, gECFLD_STATUS, gECFLD_REGDATE, gECFLD_REGUSER, gECFLD_EXTSRVCODE };
    public static List<DataField> TableFields
    {
      get { return gTableFields; }
    }

    private static readonly List<DataField> _PKFields = new List<DataField> { gECFLD_ID };
    public static List<DataField> PKFields
    {
      get { return _PKFields; }
    }
  }
}
