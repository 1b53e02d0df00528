/*
 * Reads the document type list through the stored DocumentTypeQd query and returns it inside an
 * OperationResult. A database is created from the connection info, the query runs into a
 * DataTable, and any failure is recorded on the result instead of being thrown.
 */
namespace CYREVIA.Mercury.DataObjects.DataObjects
{
  using System;
  using System.Data;
  using CYREVIA.Framework.DataBase;
  using CYREVIA.Mercury.DataObjects.QueryDictionaries;
  public static class DocumentType
  {
    /// <summary>
    /// Gets the document type.
    /// </summary>
    /// <param name="pConnectionInfo">The p connection info.</param>
    public static OperationResult GetDocumentType(ConnectionInfo pConnectionInfo)
    {
      DataTable documentTypeTable = null;
      SqlQuery documentTypeQuery = null;
      OperationResult returnValue = new OperationResult();

      try
      {
        DataBase documentTypeDatabase =
          Instance.CreateDatabase(pConnectionInfo);

        documentTypeQuery = new SqlQuery(documentTypeDatabase,
          DocumentTypeQd.qReturnDocumentType);

        documentTypeTable = documentTypeQuery.ExecuteDataTable();

        returnValue.ReturnObject = documentTypeTable;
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
