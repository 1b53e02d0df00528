/*
 * Names the DEVICES table, its DV alias and two columns; each column is a single shared DataField
 * returned by a getter, and unlike most sibling definitions no column list or key list is exposed.
 */
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
  public static class DevicesTd
  {
    public static string TableName
    {
      get { return "DEVICES"; }
    }

    public static string TableAlias
    {
      get { return "DV"; }
    }

    private static DataField gDV_SERIAL = new DataField("DV_SERIAL", DataFieldType.Text);
    private static DataField gDV_ID = new DataField("DV_ID", DataFieldType.Integer);

    public static DataField _DV_SERIAL
    {
      get { return gDV_SERIAL; }
    }

    public static DataField _DV_ID
    {
      get { return gDV_ID; }
    }
  }
}
