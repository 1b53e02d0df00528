/*
 * Reads executed-scheduler records by building SQL text from query constants and adding optional
 * filters. Each filter appends an " AND alias.column = >>column" clause and adds a parameter of
 * the same name to a FieldList, which is then attached to a SelectCommand. The two List overloads
 * catch exceptions and return them inside an OperationResult. GetLastVersion and
 * GetDataDistribution do not catch, so their exceptions reach the caller. GetExecutedStatus builds
 * on the unpaged List and reads one column from its first row.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data;

using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.QueryDictionaries.WebAdminExternalInterfaces;
using CYREVIA.Mercury.DataObjects.TableDefinitions;


namespace CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces
{


  /// <summary>
  /// Stateless class: every member is static, and each call opens its own database through
  /// Instance.CreateDatabase.
  /// </summary>
  public class ExecutedScheduler
  {

    /// <summary>
    /// Unpaged, unordered filtered list whose result is a DataTable in ReturnObject on success.
    /// Each filter is joined with " AND ", so the base qList text must already hold a WHERE clause.
    /// For example, filters ESCH_ID=5 and ESCH_EXECSTATUS give qList plus two AND clauses and two
    /// parameters.
    /// </summary>
    public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilters)
    {
      DataBase vDBb;
      SelectCommand Select;
      // Collects parameter values in step with the >>name placeholders appended to the SQL, so
      // each clause and its value must be added together.
      FieldList lParams = new FieldList();
      string qSql;
      OperationResult ret = new OperationResult();
      try
      {

        vDBb = Instance.CreateDatabase(pConnInfo);
        qSql = ExecutedSchedulerQd.qList;

        // Only keys present in pFilters add a clause, so an empty collection runs qList unchanged
        // with no parameters.
        if (pFilters.ContainsKey(ExecutedSchedulerTd._ESCH_ID))
        {
          qSql = qSql + " AND " + ExecutedSchedulerTd.TableAlias + "." + ExecutedSchedulerTd._ESCH_ID.Name + " = >>" + ExecutedSchedulerTd._ESCH_ID.Name;
          lParams.Add(ExecutedSchedulerTd._ESCH_ID.Name, pFilters[ExecutedSchedulerTd._ESCH_ID]);
        }
        if (pFilters.ContainsKey(ExecutedSchedulerTd._SCHPRC_ID))
        {
          qSql = qSql + " AND " + ExecutedSchedulerTd.TableAlias + "." + ExecutedSchedulerTd._SCHPRC_ID.Name + " = >>" + ExecutedSchedulerTd._SCHPRC_ID.Name;
          lParams.Add(ExecutedSchedulerTd._SCHPRC_ID.Name, pFilters[ExecutedSchedulerTd._SCHPRC_ID]);
        }
        if (pFilters.ContainsKey(ExecutedSchedulerTd._ESCH_STARTDATE))
        {
          qSql = qSql + " AND " + ExecutedSchedulerTd.TableAlias + "." + ExecutedSchedulerTd._ESCH_STARTDATE.Name + " >= >>" + ExecutedSchedulerTd._ESCH_STARTDATE;
          lParams.Add(ExecutedSchedulerTd._ESCH_STARTDATE.Name, pFilters[ExecutedSchedulerTd._ESCH_STARTDATE]);
        }
        if (pFilters.ContainsKey(ExecutedSchedulerTd._ESCH_ENDDATE))
        {
          qSql = qSql + " AND " + ExecutedSchedulerTd.TableAlias + "." + ExecutedSchedulerTd._ESCH_ENDDATE.Name + " <= >>" + ExecutedSchedulerTd._ESCH_ENDDATE.Name;
          lParams.Add(ExecutedSchedulerTd._ESCH_ENDDATE.Name, pFilters[ExecutedSchedulerTd._ESCH_ENDDATE]);
        }
        if (pFilters.ContainsKey(ExecutedSchedulerTd._ESCH_EXECSTATUS))
        {
          qSql = qSql + " AND " + ExecutedSchedulerTd.TableAlias + "." + ExecutedSchedulerTd._ESCH_EXECSTATUS.Name + " = >>" + ExecutedSchedulerTd._ESCH_EXECSTATUS.Name;
          lParams.Add(ExecutedSchedulerTd._ESCH_EXECSTATUS.Name, pFilters[ExecutedSchedulerTd._ESCH_EXECSTATUS]);
        }
        if (pFilters.ContainsKey(ExecutedSchedulerTd._ESCH_TYPE))
        {
          qSql = qSql + " AND " + ExecutedSchedulerTd.TableAlias + "." + ExecutedSchedulerTd._ESCH_TYPE.Name + " = >>" + ExecutedSchedulerTd._ESCH_TYPE.Name;
          lParams.Add(ExecutedSchedulerTd._ESCH_TYPE.Name, pFilters[ExecutedSchedulerTd._ESCH_TYPE]);
        }
        if (pFilters.ContainsKey(ExecutedSchedulerTd._EVI_VERSION))
        {
          qSql = qSql + " AND " + ExecutedSchedulerTd.TableAlias + "." + ExecutedSchedulerTd._EVI_VERSION.Name + " = >>" + ExecutedSchedulerTd._EVI_VERSION.Name;
          lParams.Add(ExecutedSchedulerTd._EVI_VERSION.Name, pFilters[ExecutedSchedulerTd._EVI_VERSION]);
        }        

        // The database passed to ReturnData is created anew here, separately from the one assigned
        // at the top of the try block.
        Select = new SelectCommand(qSql);
        Select.Fields.AddRange(lParams);
        ret.ReturnObject = Select.ReturnData(Instance.CreateDatabase(pConnInfo));        
      }
      catch (Exception ex)
      {
        // Failures are not rethrown; callers must check the result (for example IsValid) rather
        // than expect an exception.
        ret.OperationException = new SerializableException(ex);
      }
      return ret;
    }

    /// <summary>
    /// Paged list that keeps all executions, not only the last version.
    /// </summary>
    public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilters, int pPage, int pRowCount)
    {
      return List(pConnInfo, pFilters, pPage, pRowCount, false);
    }

    /// <summary>
    /// Paged list with one more filter, on SCH_ID, than the unpaged overload. pPage and pRowCount
    /// are passed straight to ReturnData together with a fixed sort order.
    /// </summary>
    public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilters, int pPage, int pRowCount, bool pLastVersion)
    {
      string Sql;
      DataBase vDBb;
      SelectCommand ret;
      FieldList lParams = new FieldList();
      OperationResult olsRet = new OperationResult();
      try
      {
        vDBb = Instance.CreateDatabase(pConnInfo);
        Sql = ExecutedSchedulerQd.qList;
        // Appends the last-version condition right after the base query and before any filter
        // clauses.
        if (pLastVersion)
          Sql += ExecutedSchedulerQd.qListLastVersionCondition;

        if (pFilters.ContainsKey(ExecutedSchedulerTd._SCH_ID))
        {
          Sql = Sql + " AND " + ExecutedSchedulerTd.TableAlias + "." + ExecutedSchedulerTd._SCH_ID.Name + " = >>" + ExecutedSchedulerTd._SCH_ID.Name;
          lParams.Add(ExecutedSchedulerTd._SCH_ID.Name, pFilters[ExecutedSchedulerTd._SCH_ID]);
        }
        if (pFilters.ContainsKey(ExecutedSchedulerTd._ESCH_ID))
        {
          Sql = Sql + " AND " + ExecutedSchedulerTd.TableAlias + "." + ExecutedSchedulerTd._ESCH_ID.Name + " = >>" + ExecutedSchedulerTd._ESCH_ID.Name;
          lParams.Add(ExecutedSchedulerTd._ESCH_ID.Name, pFilters[ExecutedSchedulerTd._ESCH_ID]);
        }
        if (pFilters.ContainsKey(ExecutedSchedulerTd._SCHPRC_ID))
        {
          Sql = Sql + " AND " + ExecutedSchedulerTd.TableAlias + "." + ExecutedSchedulerTd._SCHPRC_ID.Name + " = >>" + ExecutedSchedulerTd._SCHPRC_ID.Name;
          lParams.Add(ExecutedSchedulerTd._SCHPRC_ID.Name, pFilters[ExecutedSchedulerTd._SCHPRC_ID]);
        }
        if (pFilters.ContainsKey(ExecutedSchedulerTd._ESCH_STARTDATE))
        {
          Sql = Sql + " AND " + ExecutedSchedulerTd.TableAlias + "." + ExecutedSchedulerTd._ESCH_STARTDATE.Name + " >= >>" + ExecutedSchedulerTd._ESCH_STARTDATE.Name;
          lParams.Add(ExecutedSchedulerTd._ESCH_STARTDATE.Name, pFilters[ExecutedSchedulerTd._ESCH_STARTDATE]);
        }
        if (pFilters.ContainsKey(ExecutedSchedulerTd._ESCH_ENDDATE))
        {
          Sql = Sql + " AND " + ExecutedSchedulerTd.TableAlias + "." + ExecutedSchedulerTd._ESCH_ENDDATE.Name + " <= >>" + ExecutedSchedulerTd._ESCH_ENDDATE.Name;
          lParams.Add(ExecutedSchedulerTd._ESCH_ENDDATE.Name, pFilters[ExecutedSchedulerTd._ESCH_ENDDATE]);
        }
        if (pFilters.ContainsKey(ExecutedSchedulerTd._ESCH_EXECSTATUS))
        {
          Sql = Sql + " AND " + ExecutedSchedulerTd.TableAlias + "." + ExecutedSchedulerTd._ESCH_EXECSTATUS.Name + " = >>" + ExecutedSchedulerTd._ESCH_EXECSTATUS.Name;
          lParams.Add(ExecutedSchedulerTd._ESCH_EXECSTATUS.Name, pFilters[ExecutedSchedulerTd._ESCH_EXECSTATUS]);
        }
        if (pFilters.ContainsKey(ExecutedSchedulerTd._ESCH_TYPE))
        {
          Sql = Sql + " AND " + ExecutedSchedulerTd.TableAlias + "." + ExecutedSchedulerTd._ESCH_TYPE.Name + " = >>" + ExecutedSchedulerTd._ESCH_TYPE.Name;
          lParams.Add(ExecutedSchedulerTd._ESCH_TYPE.Name, pFilters[ExecutedSchedulerTd._ESCH_TYPE]);
        }
        if (pFilters.ContainsKey(ExecutedSchedulerTd._EVI_VERSION))
        {
          Sql = Sql + " AND " + ExecutedSchedulerTd.TableAlias + "." + ExecutedSchedulerTd._EVI_VERSION.Name + " = >>" + ExecutedSchedulerTd._EVI_VERSION.Name;
          lParams.Add(ExecutedSchedulerTd._EVI_VERSION.Name, pFilters[ExecutedSchedulerTd._EVI_VERSION]);
        }

        // Rows come back newest first within each scheduler: SCH_ID, then start date, then
        // ESCH_ID, all descending. A stable order is needed so that page boundaries are consistent
        // from one call to the next.
        ret = new SelectCommand(Sql);
        if (lParams.Count > 0)
          ret.Fields.AddRange(lParams);

        // Ordenar por SCH_ID DESC, ESCH_STARTDATE DESC, ESCH_ID DESC
        olsRet.ReturnObject = ret.ReturnData(Instance.CreateDatabase(pConnInfo), "SCH_ID DESC, ESCH_STARTDATE DESC, ESCH_ID DESC", pPage, pRowCount);
      }
      catch (Exception ex)
      {
        olsRet.OperationException = new SerializableException(ex);
      }
      return olsRet;
    }

    /// <summary>
    /// Returns the scalar from qGetLastVersion, converted to decimal, optionally limited to one
    /// SCHPRC_ID.
    /// </summary>
    public static decimal GetLastVersion(ConnectionInfo pConnectionInfo, decimal pSCHPRC_ID)
    {
      SelectCommand ret;
      decimal lastExecutedId;
      FieldList lParams = new FieldList();
      string Sql = ExecutedSchedulerQd.qGetLastVersion;

      // A value of zero or less adds no WHERE clause, so the query runs over all rows. For
      // example, passing 0 returns the value across every SCHPRC_ID.
      if (pSCHPRC_ID > 0)
      {
        // This appends WHERE rather than AND, so qGetLastVersion must not already hold a WHERE
        // clause. The ESCH alias is written directly here instead of coming from TableAlias.
        Sql += " WHERE ESCH.SCHPRC_ID = >>SCHPRC_ID";
        lParams.Add("SCHPRC_ID", pSCHPRC_ID);
      }

      ret = new SelectCommand(Sql);
      if (lParams.Count > 0)
        ret.Fields.AddRange(lParams);
      // No try/catch is used here, so database errors reach the caller.
      lastExecutedId = ret.ReturnScalar(Instance.CreateDatabase(pConnectionInfo)).DBToDecimal();

      return lastExecutedId;
    }

    /// <summary>
    /// Runs qGetDataDistribution with one parameter and returns the table directly, without
    /// wrapping it in an OperationResult.
    /// </summary>
    public static DataTable GetDataDistribution(ConnectionInfo pConnectionInfo, decimal pSCHPRC_ID)
    {
      DataTable schedulerExecutedDataTable;
      SelectCommand command;
      FieldList lParams = new FieldList();

      string Sql = ExecutedSchedulerQd.qGetDataDistribution;
      // The argument is bound under the parameter name ESCH_ID, which must match the >>ESCH_ID
      // placeholder in qGetDataDistribution.
      lParams.Add("ESCH_ID", pSCHPRC_ID);

      command = new SelectCommand(Sql);
      command.Fields.AddRange(lParams);
      schedulerExecutedDataTable = command.ReturnData(Instance.CreateDatabase(pConnectionInfo));

      return schedulerExecutedDataTable;
    }

    #region MasterRenew

    /// <summary>
    /// Looks up a single execution through the unpaged List and returns its ESCH_EXECSTATUS as a
    /// string.
    /// </summary>
    public static string GetExecutedStatus(ConnectionInfo pConnectionInfo, decimal pExecutedId)
    {
      DataFieldCollection valueFilter = new DataFieldCollection();
      OperationResult olsResult = new OperationResult();
      DataTable dataTableResult = new DataTable();
      string executedStatus = null;

      valueFilter.Add(ExecutedSchedulerTd._ESCH_ID, pExecutedId);
      // A failed List call leaves the method returning null, because the exception stays inside
      // olsResult.
      olsResult = List(pConnectionInfo, valueFilter);

      if (olsResult.IsValid)
      {
        dataTableResult = (DataTable)olsResult.ReturnObject;
        // Only the first row is read. If no row matches pExecutedId, Rows[0] throws, and that
        // exception is not caught here.
        executedStatus = dataTableResult.Rows[0]["ESCH_EXECSTATUS"].ToString();
      }
      return executedStatus;
    }

    #endregion
  }
}
