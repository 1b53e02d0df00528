/*
 * Reads the nationality list through the stored NationalityQd query and returns it inside an
 * OperationResult. A database is created from the connection info, the query runs into a
 * DataTable, and any failure is recorded on the result instead of being thrown.
 */
namespace CYREVIA.Mercury.DataObjects.DataObjects
{
  using System;
  using System.Data;
  using CYREVIA.Framework.DataBase;
  using CYREVIA.Mercury.DataObjects.QueryDictionaries;

  public static class Citizenship
  {
    /// <summary>
    /// Gets the nationality.
    /// </summary>
    /// <param name="pConnectionInfo">The p connection info.</param>
    public static OperationResult GetNationality(ConnectionInfo pConnectionInfo)
    {
      DataTable nationalityTable = null;
      SqlQuery nationalityQuery = null;
      OperationResult returnValue = new OperationResult();

      try
      {
        DataBase nationalityDatabase =
          Instance.CreateDatabase(pConnectionInfo);

        nationalityQuery = new SqlQuery(nationalityDatabase,
          NationalityQd.qReturnNationality);

        nationalityTable = nationalityQuery.ExecuteDataTable();

        returnValue.ReturnObject = nationalityTable;
      }
      catch (Exception ex)
      {
        // Callers must check OperationException, because on failure ReturnObject is never assigned
        // and the exception is only wrapped, not rethrown.
        returnValue.OperationException = new SerializableException(ex);
      }
      return returnValue;
    }
  }
}
