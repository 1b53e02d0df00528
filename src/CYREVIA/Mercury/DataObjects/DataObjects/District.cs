/*
 * Reads district rows through two stored DistrictQd queries, one unfiltered and one taking the
 * caller's field values as parameters, and returns each DataTable inside an OperationResult. Both
 * methods create a fresh database from the connection info on every call and record any exception
 * on the result instead of throwing.
 */
namespace CYREVIA.Mercury.DataObjects.DataObjects
{
  using System;
  using System.Data;
  using CYREVIA.Framework.DataBase;
  using CYREVIA.Mercury.DataObjects.QueryDictionaries;
  using CYREVIA.Mercury.DataObjects.TableDefinitions;

  public class District
  {
    /// <summary>
    /// Gets the districts.
    /// </summary>
    /// <param name="pConnectionInfo">The p connection info.</param>
    public static OperationResult GetDistrict(ConnectionInfo pConnectionInfo)
    {
      DataTable districtTable = null;
      SqlQuery districtQuery = null;
      OperationResult returnValue = new OperationResult();

      try
      {
        DataBase documentTypeDatabase =
          Instance.CreateDatabase(pConnectionInfo);

        districtQuery = new SqlQuery(documentTypeDatabase,
          DistrictQd.qReturnDistrict);

        districtTable = districtQuery.ExecuteDataTable();

        returnValue.ReturnObject = districtTable;
      }
      catch (Exception ex)
      {
        returnValue.OperationException = new SerializableException(ex);
      }
      return returnValue;
    }

    /// <summary>
    /// Gets the district by city.
    /// </summary>
    /// <param name="pValues">The p values.</param>
    /// <param name="pConnectionInfo">The p connection info.</param>
    public static OperationResult GetDistrictByCity(DataFieldCollection pValues, ConnectionInfo pConnectionInfo)
    {
      DataBase documentTypeDatabase;
      SqlQuery districtQuery;

      OperationResult returnValue = new OperationResult();

      try
      {
        documentTypeDatabase = Instance.CreateDatabase(pConnectionInfo);

        districtQuery = new SqlQuery(
          documentTypeDatabase,
          DistrictQd.qReturnDistrictByCity);

        // The caller's field values are attached as parameters of the stored by-city query before
        // it runs.
        districtQuery.AddParameter(pValues);

        // Appends a sort on the column named by DistrictTd._DIS_DESC to the end of the query text,
        // so rows come back in ascending order of that column. This must happen after the query is
        // built and before it executes.
        districtQuery.Query = districtQuery.Query + " ORDER BY " + DistrictTd._DIS_DESC.Name + @" ASC";
        returnValue.ReturnObject = districtQuery.ExecuteDataTable();
      }
      catch (Exception ex)
      {
        // On failure only OperationException is set, and ReturnObject stays unassigned.
        returnValue.OperationException = new SerializableException(ex);
      }

      return returnValue;
    }
  }
}
