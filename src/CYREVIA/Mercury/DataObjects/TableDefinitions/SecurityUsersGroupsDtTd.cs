/*
 * Describes the SECURITYUSERSGROUPSDT table with five columns, its key and its column list; unlike
 * most sibling definitions it declares no alias and builds the key list before the column list.
 */
using System;
using CYREVIA.Framework.DataBase;
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
  public static class SecurityUsersGroupsDtTd
  {
    public static string TableName
    {
      get { return "SECURITYUSERSGROUPSDT"; }
    }

    private static DataField gSO_OBJECTID = new DataField("SO_OBJECTID", DataFieldType.Integer);
    private static DataField gSGD_PERMISSION = new DataField("SGD_PERMISSION", DataFieldType.Text);
    private static DataField gSGD_STATUS = new DataField("SGD_STATUS", DataFieldType.Text);
    private static DataField gSGD_REGDATE = new DataField("SGD_REGDATE", DataFieldType.DateTime);
    private static DataField gSGD_REGUSER = new DataField("SGD_REGUSER", DataFieldType.Text);

    public static DataField _SO_OBJECTID
    {
      get { return gSO_OBJECTID; }
    }

    public static DataField _SGD_PERMISSION
    {
      get { return gSGD_PERMISSION; }
    }

    public static DataField _SGD_STATUS
    {
      get { return gSGD_STATUS; }
    }

    public static DataField _SGD_REGDATE
    {
      get { return gSGD_REGDATE; }
    }

    public static DataField _SGD_REGUSER
    {
      get { return gSGD_REGUSER; }
    }

    private static readonly List<DataField> _PKFields = new List<DataField> { gSO_OBJECTID };
    public static List<DataField> PKFields
    {
      get { return _PKFields; }
    }

    /// <summary>
    /// Lists all five columns with the key column SO_OBJECTID last rather than first; for example,
    /// index 0 is SGD_PERMISSION. Like the key list, it sits below the fields, because static
    /// initializers run in textual order and an earlier position would capture nulls.
    /// </summary>
    private static List<DataField> gTableFields = new List<DataField> { gSGD_PERMISSION, gSGD_REGDATE, gSGD_REGUSER, gSGD_STATUS, gSO_OBJECTID };
    public static List<DataField> TableFields
    {
      get { return gTableFields; }
    }
  }
}
