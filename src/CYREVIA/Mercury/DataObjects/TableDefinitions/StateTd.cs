/*
 * Describes the table named "States" as two String columns, ST_CODE and ST_DESC, each a static
 * DataField built once and returned by its getter. No key list is declared.
 */
namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
  public static class StateTd
  {
    #region Attributes

    private static DataField gST_CODE    = new DataField("ST_CODE", DataFieldType.String);
    private static DataField gST_DESC    = new DataField("ST_DESC", DataFieldType.String);

    #endregion

    #region Propriedades

    public static string TableName
    {
      get { return "States"; }
    }

    public static DataField _ST_CODE
    {
      get { return gST_CODE; }
    }
    
    public static DataField _ST_DESC
    {
      get { return gST_DESC; }
    }

    #endregion
  }
}
