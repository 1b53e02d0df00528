/*
 * Describes the table named "RechargeOrderDt" as 22 static DataField objects, names a four-column
 * key in PKFields, and declares RodStatus as a set of named integer codes. The DataField objects
 * are created once, in declaration order, when the class is first used. Each getter returns the
 * same object on every call.
 */
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
  public static partial class RechargeOrderDtTd
  {
    /// <summary>
    /// Members are explicitly numbered 0 to 8, then 10 and 11. No member has 9, so (RodStatus)9 is
    /// still a valid value but an unnamed one: its ToString() gives "9" and Enum.IsDefined returns
    /// false for it.
    /// </summary>
    public enum RodStatus
    {
      NewOrder = 0,
      EnvoyRecharge = 1,
      RechargedTotal = 2,
      CandidateDevolution = 3,
      Returned = 4,
      Transferred = 5,
      CandidateCancel = 6,
      Cancel = 7,
      RechargedParcial = 8,
      Expirated = 10,
      Reactivated = 11,
    }  
    #region Attributes
    private static DataField gPRV_ID = new DataField("PRV_ID", DataFieldType.Number);
    private static DataField gROM_TRANID = new DataField("ROM_TRANID", DataFieldType.Number);
    private static DataField gROM_SEQNBR = new DataField("ROM_SEQNBR", DataFieldType.Number);
    private static DataField gROD_SEQNBR = new DataField("ROD_SEQNBR", DataFieldType.Number);
    private static DataField gISS_ID = new DataField("ISS_ID", DataFieldType.Number);
    private static DataField gCD_ID = new DataField("CD_ID", DataFieldType.Number);
    private static DataField gCRD_SNR = new DataField("CRD_SNR", DataFieldType.Number);
    private static DataField gAPP_ISS_ID = new DataField("APP_ISS_ID", DataFieldType.Number);
    private static DataField gAPP_ID = new DataField("APP_ID", DataFieldType.Number);
    private static DataField gROD_AMOUNT = new DataField("ROD_AMOUNT", DataFieldType.Number);
    private static DataField gROD_CREDITS = new DataField("ROD_CREDITS", DataFieldType.Number);
    /// <summary>
    /// ROD_STATUS is typed Number while RodStatus is int-based, so moving a value between this
    /// column and the enum needs an explicit cast in C#.
    /// </summary>
    private static DataField gROD_STATUS = new DataField("ROD_STATUS", DataFieldType.Number);
    private static DataField gROD_UPLOADED = new DataField("ROD_UPLOADED", DataFieldType.Number);
    private static DataField gROD_RECTYPE = new DataField("ROD_RECTYPE", DataFieldType.String);
    /// <summary>
    /// The four ROD_LNK columns match the key columns one for one: LNKPRVID to PRV_ID, LNKROMTRANID
    /// to ROM_TRANID, LNKROMSEQNBR to ROM_SEQNBR and LNKRODSEQNBR to ROD_SEQNBR, all typed Number.
    /// </summary>
    private static DataField gROD_LNKPRVID = new DataField("ROD_LNKPRVID", DataFieldType.Number);
    private static DataField gROD_LNKROMTRANID = new DataField("ROD_LNKROMTRANID", DataFieldType.Number);
    private static DataField gROD_LNKROMSEQNBR = new DataField("ROD_LNKROMSEQNBR", DataFieldType.Number);
    private static DataField gROD_LNKRODSEQNBR = new DataField("ROD_LNKRODSEQNBR", DataFieldType.Number);
    private static DataField gROD_TRIPQTTY = new DataField("ROD_TRIPQTTY", DataFieldType.Number);
    private static DataField gROD_TRIPVALUE = new DataField("ROD_TRIPVALUE", DataFieldType.Number);
    private static DataField gRI_ID = new DataField("RI_ID", DataFieldType.Number);
    private static DataField gRDT_ID = new DataField("RDT_ID", DataFieldType.Number);

    /// <summary>
    /// The key order is ROM_TRANID, PRV_ID, ROM_SEQNBR, ROD_SEQNBR, which differs from the field
    /// order above where PRV_ID comes first, so code that walks PKFields sees ROM_TRANID first.
    /// This list must stay after the fields it holds, because static initializers run in text
    /// order.
    /// </summary>
    private static readonly List<DataField> _PKFields =
      new List<DataField>()
    {
      gROM_TRANID, gPRV_ID,gROM_SEQNBR, gROD_SEQNBR
    };
    #endregion

    #region Propriedades

    public static string TableName
    {
      get { return "RechargeOrderDt"; }
    }

    public static DataField _PRV_ID
    {
      get { return gPRV_ID; }
    }

    public static DataField _ROM_TRANID
    {
      get { return gROM_TRANID; }
    }

    public static DataField _ROM_SEQNBR
    {
      get { return gROM_SEQNBR; }
    }

    public static DataField _ROD_SEQNBR
    {
      get { return gROD_SEQNBR; }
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

    public static DataField _APP_ISS_ID
    {
      get { return gAPP_ISS_ID; }
    }

    public static DataField _APP_ID
    {
      get { return gAPP_ID; }
    }

    public static DataField _ROD_AMOUNT
    {
      get { return gROD_AMOUNT; }
    }

    public static DataField _ROD_CREDITS
    {
      get { return gROD_CREDITS; }
    }

    public static DataField _ROD_STATUS
    {
      get { return gROD_STATUS; }
    }

    public static DataField _ROD_UPLOADED
    {
      get { return gROD_UPLOADED; }
    }

    public static DataField _ROD_RECTYPE
    {
      get { return gROD_RECTYPE; }
    }

    public static DataField _ROD_LNKPRVID
    {
      get { return gROD_LNKPRVID; }
    }

    public static DataField _ROD_LNKROMTRANID
    {
      get { return gROD_LNKROMTRANID; }
    }

    public static DataField _ROD_LNKROMSEQNBR
    {
      get { return gROD_LNKROMSEQNBR; }
    }

    public static DataField _ROD_LNKRODSEQNBR
    {
      get { return gROD_LNKRODSEQNBR; }
    }

    public static DataField _ROD_TRIPQTTY
    {
      get { return gROD_TRIPQTTY; }
    }

    public static DataField _ROD_TRIPVALUE
    {
      get { return gROD_TRIPVALUE; }
    }

    public static DataField _RI_ID
    {
      get { return gRI_ID; }
    }

    public static DataField _RDT_ID
    {
      get { return gRDT_ID; }
    }

    /// <summary>
    /// Returns the one shared List, so changes any caller makes through it persist for all callers.
    /// </summary>
    public static List<DataField> PKFields
    {
      get { return _PKFields; }
    }
    #endregion
  }
}
