/*
 * Describes the STOCKTRANSFERTYPE table with its SST alias, four column fields, a three-column
 * list and the STT_ID key.
 */
using CYREVIA.Framework.DataBase;
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
  public static class StockTransferTypeTd
  {
    public static string TableName
    {
      get { return "STOCKTRANSFERTYPE"; }
    }

    public static string TableAlias
    {
      get { return "SST"; }
    }

    private static DataField gFL_UPDONLYSTATUS = new DataField("FL_UPDONLYSTATUS", DataFieldType.Integer);
    private static DataField gSTT_ID = new DataField("STT_ID", DataFieldType.Integer);
    private static DataField gSTT_DESC = new DataField("STT_DESC", DataFieldType.Text);
    private static DataField gSTT_TYPE = new DataField("STT_TYPE", DataFieldType.Text);

    public static DataField _FL_UPDONLYSTATUS
    {
      get { return gFL_UPDONLYSTATUS; }
    }

    public static DataField _STT_ID
    {
      get { return gSTT_ID; }
    }

    public static DataField _STT_DESC
    {
      get { return gSTT_DESC; }
    }

    public static DataField _STT_TYPE
    {
      get { return gSTT_TYPE; }
    }

    /// <summary>
    /// Omits FL_UPDONLYSTATUS, which exists only behind its own getter, so the list has three
    /// entries: STT_ID, STT_DESC and STT_TYPE, in that order.
    /// </summary>
    private static List<DataField> gTableFields = new List<DataField>() { gSTT_ID, gSTT_DESC, gSTT_TYPE };
    public static List<DataField> TableFields
    {
      get { return gTableFields; }
    }

    /// <summary>
    /// The key is STT_ID, the same column name that StockTransferMtTd declares.
    /// </summary>
    private static readonly List<DataField> _PKFields = new List<DataField> { gSTT_ID };
    public static List<DataField> PKFields
    {
      get { return _PKFields; }
    }
  }
}
