/*
 * Describes one database table for the data framework as a table name, an alias and one typed
 * DataField per column. Each DataField is created once by a static initializer and handed out by a
 * getter that always returns that same instance.
 */
using System;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
  /// <summary>
  /// Links transport providers to applications; no field or key lists are defined, so only the
  /// individual properties are usable.
  /// </summary>
  public static class TransportProvidersXAppsTd
  {
    public static string TableName
    {
      get { return "TRANSPORTPROVIDERSXAPPS"; }
    }

    /// <summary>
    /// TPAPP is the prefix of the table's own columns. ISS_ID, APP_ID and TP_ID carry other
    /// prefixes and do not follow it.
    /// </summary>
    public static string TableAlias
    {
      get { return "TPAPP"; }
    }

    /// <summary>
    /// The three integer id columns come first. This class defines no key list, so it does not say
    /// which of them form the key.
    /// </summary>
    private static DataField gISS_ID = new DataField("ISS_ID", DataFieldType.Integer);
    private static DataField gAPP_ID = new DataField("APP_ID", DataFieldType.Integer);
    private static DataField gTP_ID = new DataField("TP_ID", DataFieldType.Integer);
    private static DataField gTPAPP_STATUS = new DataField("TPAPP_STATUS", DataFieldType.Text);
    private static DataField gTPAPP_REGDATE = new DataField("TPAPP_REGDATE", DataFieldType.DateTime);
    private static DataField gTPAPP_REGUSER = new DataField("TPAPP_REGUSER", DataFieldType.Text);
    /// <summary>
    /// Integer grace period; its unit is not stated here.
    /// </summary>
    private static DataField gTPAPP_FAREGRACEPERIOD = new DataField("TPAPP_FAREGRACEPERIOD", DataFieldType.Integer);

    public static DataField _ISS_ID
    {
      get { return gISS_ID; }
    }

    public static DataField _APP_ID
    {
      get { return gAPP_ID; }
    }

    public static DataField _TP_ID
    {
      get { return gTP_ID; }
    }

    public static DataField _TPAPP_STATUS
    {
      get { return gTPAPP_STATUS; }
    }

    public static DataField _TPAPP_REGDATE
    {
      get { return gTPAPP_REGDATE; }
    }

    public static DataField _TPAPP_REGUSER
    {
      get { return gTPAPP_REGUSER; }
    }

    public static DataField _TPAPP_FAREGRACEPERIOD
    {
      get { return gTPAPP_FAREGRACEPERIOD; }
    }
  }
}
