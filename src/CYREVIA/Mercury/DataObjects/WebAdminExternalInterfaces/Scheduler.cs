/*
 * Maintains schedule records and their weekday rows, and reads them back for lists, detail views
 * and combos. SaveRegister opens its own transaction, while SaveRegisterImmediate uses the
 * caller's when one is given. Both choose Update when the values carry SCH_ID and Insert
 * otherwise, then commit or roll back depending on the result. The insert with weekdays runs a
 * duplicate check, writes the schedule, then writes each weekday row with the new id. Update
 * inactivates the schedule's weekday rows before inserting the new set. Each step adds a child
 * OperationResult, and IsValid is checked before the next step runs.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.DataObjects.QueryDictionaries.WebAdminExternalInterfaces;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces
{
    public static class Scheduler
    {
        #region Methods

        /// <summary>
        /// Reports AlreadyExists when another schedule has the same process, type and schedule days
        /// and the same time of day. The database narrows by the first three values, and the time
        /// is compared here. Only hour and minute count, in the current culture's short-time
        /// format: 08:30:10 and 08:30:50 both read 08:30 and clash.
        /// </summary>
        private static OperationResult ValidateIfExists(ConnectionInfo pConnInfo
                                                        , DataFieldCollection pValues)
        {
            DataBase vDataBase = null;
            SelectCommand vSelectCommand = null;
            FieldList vFieldList = new FieldList();
            string vSql;
            OperationResult vResult = new OperationResult();
            try
            {
                vDataBase = Instance.CreateDatabase(pConnInfo);

                vSql = SchedulerQd.qValidateIfExists;
                vFieldList.Add(SchedulerTd._SCHPRC_ID.Name, pValues[SchedulerTd._SCHPRC_ID]);
                vFieldList.Add(SchedulerTd._SCHT_ID.Name, pValues[SchedulerTd._SCHT_ID]);
                vFieldList.Add(SchedulerTd._SCH_SCHEDULEDAYS.Name, pValues[SchedulerTd._SCH_SCHEDULEDAYS]);
                vSelectCommand = new SelectCommand(vSql);
                vSelectCommand.Fields.AddRange(vFieldList);

                DataTable vResultData = vSelectCommand.ReturnData(vDataBase);

                if (vResultData.Rows.Count != 0)
                {
                    foreach (DataRow vDataRow in vResultData.Rows)
                    {
                        if (Convert.ToDateTime(pValues[SchedulerTd._SCH_SCHEDULETIME]).ToShortTimeString()
                            == Convert.ToDateTime(vDataRow[SchedulerTd._SCH_SCHEDULETIME.Name]).ToShortTimeString())
                        {
                            // When SCH_ID is present the values describe an existing schedule. A
                            // matching row with that same id is the schedule itself, so it is not
                            // a clash; without SCH_ID, any match is a clash.
                            if (pValues.ContainsKey(SchedulerTd._SCH_ID))
                            {
                                if (pValues[SchedulerTd._SCH_ID].DBToDecimal() != vDataRow[SchedulerTd._SCH_ID.Name].DBToDecimal())
                                {
                                    vResult.AddErrorMessage("AlreadyExists");
                                    // One message is enough, so the loop stops at the first clash.
                                    break;
                                }
                            }
                            else
                            {
                                vResult.AddErrorMessage("AlreadyExists");
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception vEx)
            {
                vResult.OperationException = new SerializableException(vEx);
            }
            return vResult;
        }

        /// <summary>
        /// Creates a schedule and its weekday rows inside the caller's transaction, leaving commit
        /// or rollback to the caller. It is the only caller of ValidateIfExists, so the duplicate
        /// check runs on this path alone. The return object is the new schedule id, or 0 when the
        /// check fails before the insert.
        /// </summary>
        private static OperationResult Insert(ConnectionInfo pConnInfo
                                            , Transaction pTransaction
                                            , DataFieldCollection pValues
                                            , IList<DataFieldCollection> pValuesDays
                                            , string pPrefixScheduleName)
        {
            decimal vIdentity = 0;
            OperationResult vResult = null;
            try
            {
                vResult = new OperationResult();
                vResult.ChildOperationResults.Add(ValidateIfExists(pConnInfo, pValues));
                if (vResult.IsValid)
                {
                    vResult.ChildOperationResults.Add(SchedulerDo.Insert(pValues, pTransaction, pConnInfo, pPrefixScheduleName));
                    // The new id is read from the last child result, the one SchedulerDo.Insert
                    // just added, before its validity is checked. Convert.ToDecimal gives 0 for a
                    // null return object.
                    vIdentity = Convert.ToDecimal(vResult.ChildOperationResults[vResult.ChildOperationResults.Count - 1].ReturnObject);
                    if (vResult.IsValid)
                    {
                        foreach (DataFieldCollection vDFC in pValuesDays)
                        {
                            // The schedule id is added to each weekday collection from the
                            // caller's list before that row is inserted. The loop stops at the
                            // first failed insert, and rollback is left to the caller.
                            vDFC.Add(SchedulerXWeekdaysTd._SCH_ID, vIdentity);
                            vResult.ChildOperationResults.Add(SchedulerXWeekdaysDo.Insert(vDFC, pTransaction, pConnInfo));
                            if (!vResult.IsValid)
                                break;
                        }
                        if (vResult.IsValid)
                            vResult.AddOperationMessage("InsertSucessfuly");
                    }

                }
                vResult.ReturnObject = vIdentity;
            }
            catch (Exception vEx)
            {
                vResult.OperationException = new SerializableException(vEx);
            }
            return vResult;
        }

        /// <summary>
        /// Creates a schedule with no weekday rows and no duplicate check; SaveRegisterImmediate
        /// uses it. The new id comes from the SchedulerDo.Insert child result, as in the other
        /// overload.
        /// </summary>
        private static OperationResult Insert(ConnectionInfo pConnInfo, Transaction pTransaction, DataFieldCollection pValues, string pPrefixScheduleName)
        {
            decimal vIdentity = 0;
            OperationResult vResult = null;
            try
            {
                vResult = new OperationResult();
                vResult.ChildOperationResults.Add(SchedulerDo.Insert(pValues, pTransaction, pConnInfo, pPrefixScheduleName));
                vIdentity = Convert.ToDecimal(vResult.ChildOperationResults[vResult.ChildOperationResults.Count - 1].ReturnObject);
                if (vResult.IsValid)
                {
                    if (vResult.IsValid)
                        vResult.AddOperationMessage("InsertSucessfuly");
                }
                vResult.ReturnObject = vIdentity;
            }
            catch (Exception vEx)
            {
                vResult.OperationException = new SerializableException(vEx);
            }
            return vResult;
        }

        /// <summary>
        /// Updates an existing schedule in the caller's transaction and replaces its weekday set.
        /// The id must already be in pValues under SCH_ID, and that same id is returned, not a new
        /// one.
        /// </summary>
        public static OperationResult Update(ConnectionInfo pConnInfo
                                            , Transaction pTransaction
                                            , DataFieldCollection pValues
                                            , IList<DataFieldCollection> pValuesDays)
        {
            decimal vNewIdentity = 0;
            OperationResult vResult = new OperationResult();
            try
            {
                if (vResult.IsValid)
                {
                    vResult.ChildOperationResults.Add(SchedulerDo.Update(pTransaction, pValues));
                    vNewIdentity = pValues[SchedulerTd._SCH_ID].DBToDecimal();
                    if (vResult.IsValid)
                    {
                        // Old weekday rows are set to inactive rather than deleted, then the given
                        // ones are inserted as new rows. With an empty list, as
                        // SaveRegisterImmediate passes, the schedule is left with no active
                        // weekday rows.
                        DataFieldCollection vStatus = new DataFieldCollection();
                        vStatus.Add(SchedulerXWeekdaysTd._SCH_ID, vNewIdentity);
                        vStatus.Add(SchedulerXWeekdaysTd._SCHWKD_STATUS, RegStatus.Inactive);
                        vResult.ChildOperationResults.Add(SchedulerXWeekdaysDo.InactiveBySchId(pTransaction, vStatus));
                        if (vResult.IsValid)
                        {
                            foreach (DataFieldCollection vDFC in pValuesDays)
                            {
                                vDFC.Add(SchedulerXWeekdaysTd._SCH_ID, vNewIdentity);
                                vResult.ChildOperationResults.Add(SchedulerXWeekdaysDo.Insert(vDFC, pTransaction, pConnInfo));
                                if (!vResult.IsValid)
                                    break;
                            }
                            if (vResult.IsValid)
                                vResult.AddOperationMessage("UpdateSucessfuly");
                        }
                    }
                }
                vResult.ReturnObject = vNewIdentity;
            }
            catch (Exception vEx)
            {
                vResult.OperationException = new SerializableException(vEx);
            }
            return vResult;
        }

        /// <summary>
        /// Updates only the schedule row and leaves weekdays unchanged. With no transaction passed,
        /// it opens one on a new database and commits it on success; with one passed, the commit is
        /// left to the caller. An invalid result rolls back whichever transaction is in use, the
        /// caller's included.
        /// </summary>
        public static OperationResult UpdateImmediate(ConnectionInfo pConnInfo
                                                    , Transaction pTransaction
                                                    , DataFieldCollection pValues)
        {
            decimal vNewIdentity = 0;
            OperationResult vResult = new OperationResult();
            Transaction vTransaction = pTransaction ?? new Transaction(Instance.CreateDatabase(pConnInfo));
            try
            {
                vResult.ChildOperationResults.Add(SchedulerDo.Update(vTransaction, pValues));
                vNewIdentity = pValues[SchedulerTd._SCH_ID].DBToDecimal();
                if (vResult.IsValid)
                {
                    if (vResult.IsValid)
                    {
                        if (pTransaction == null)
                        vTransaction.Commit();
                        vResult.AddOperationMessage("UpdateSucessfuly");
                    }
                }
                else
                    vTransaction.Rollback();
                vResult.ReturnObject = vNewIdentity;
            }
            catch (Exception vEx)
            {
                vResult.OperationException = new SerializableException(vEx);
            }
            return vResult;
        }

        /// <summary>
        /// Runs a paged list over qList with optional process, type and status filters, highest
        /// SCH_ID first. Each filter starts with AND, so qList must already end inside a WHERE
        /// clause. Filter columns are qualified with the table alias, and each &gt;&gt; token gets
        /// a field of the same name.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilters, int pPage, int pRowCount)
        {
            DataBase vDataBase = null;
            SelectCommand vSelectCommand = null;
            FieldList vFieldList = new FieldList();
            string vSql;
            OperationResult vResult = new OperationResult();
            try
            {
                vDataBase = Instance.CreateDatabase(pConnInfo);

                vSql = SchedulerQd.qList;
                if (pFilters.ContainsKey(SchedulerTd._SCHPRC_ID))
                {
                    vSql += " AND " + SchedulerTd.TableAlias + "." + SchedulerTd._SCHPRC_ID.Name
                            + " = >>" + SchedulerTd._SCHPRC_ID.Name;
                    vFieldList.Add(SchedulerTd._SCHPRC_ID.Name, pFilters[SchedulerTd._SCHPRC_ID]);
                }
                if (pFilters.ContainsKey(SchedulerTd._SCHT_ID))
                {
                    vSql += " AND " + SchedulerTd.TableAlias + "." + SchedulerTd._SCHT_ID.Name
                         + " = >>" + SchedulerTd._SCHT_ID.Name;
                    vFieldList.Add(SchedulerTd._SCHT_ID.Name, pFilters[SchedulerTd._SCHT_ID]);
                }
                if (pFilters.ContainsKey(SchedulerTd._SCH_STATUS))
                {
                    vSql += " AND " + SchedulerTd.TableAlias + "." + SchedulerTd._SCH_STATUS.Name
                         + " = >>" + SchedulerTd._SCH_STATUS.Name;
                    vFieldList.Add(SchedulerTd._SCH_STATUS.Name, pFilters[SchedulerTd._SCH_STATUS]);
                }
                vSql += " ORDER BY " + SchedulerTd._SCH_ID.Name + " DESC";
                vSelectCommand = new SelectCommand(vSql);
                vSelectCommand.Fields.AddRange(vFieldList);
                vResult.ReturnObject = vSelectCommand.ReturnData(vDataBase, pPage, pRowCount);
            }
            catch (Exception vEx)
            {
                vResult.OperationException = new SerializableException(vEx);
            }
            return vResult;
        }

        /// <summary>
        /// Saves a schedule without its weekdays, in the given transaction or in a new one it
        /// commits itself. An existing schedule goes through Update with an empty weekday list,
        /// which inactivates all of its weekday rows. A new one goes through the insert that skips
        /// the duplicate check. On failure or exception, the transaction in use is rolled back,
        /// even when it came from the caller.
        /// </summary>
        public static OperationResult SaveRegisterImmediate(ConnectionInfo pConnInfo
                                                    , DataFieldCollection pValues
                                                    , Transaction pTransaction
                                                    , string pPrefixScheduleName)
        {
            Transaction vTransaction = pTransaction ?? new Transaction(Instance.CreateDatabase(pConnInfo));
            OperationResult vResult = null;
            try
            {
                vResult = new OperationResult();
                if (pValues.ContainsKey(SchedulerTd._SCH_ID))
                    vResult = Update(pConnInfo, vTransaction, pValues, new List<DataFieldCollection>());
                else
                    vResult = Insert(pConnInfo, vTransaction, pValues, pPrefixScheduleName);

                if (vResult.IsValid)
                {
                    if (pTransaction == null)
                        vTransaction.Commit();
                }
                else
                    vTransaction.Rollback();
            }
            catch (Exception vEx)
            {
                if (vTransaction != null)
                    vTransaction.Rollback();
                vResult.OperationException = new SerializableException(vEx);
            }
            return vResult;
        }

        /// <summary>
        /// Saves a schedule and its weekday set in a transaction that it opens and always ends
        /// itself: commit when the result is valid, rollback otherwise or on an exception. SCH_ID
        /// in the values selects Update; without it, Insert runs the duplicate check first.
        /// </summary>
        public static OperationResult SaveRegister(ConnectionInfo pConnInfo
                                                   , DataFieldCollection pValues
                                                   , IList<DataFieldCollection> pValuesDays
                                                   , string pPrefixScheduleName)
        {
            OperationResult vResult = null;
            Transaction vTransaction = null;
            try
            {
                vResult = new OperationResult();

                if (vResult.IsValid)
                {
                    vTransaction = new Transaction(Instance.CreateDatabase(pConnInfo));

                    if (pValues.ContainsKey(SchedulerTd._SCH_ID))
                        vResult = Update(pConnInfo, vTransaction, pValues, pValuesDays);
                    else
                        vResult = Insert(pConnInfo, vTransaction, pValues, pValuesDays, pPrefixScheduleName);

                    if (vResult.IsValid)
                        vTransaction.Commit();
                    else
                        vTransaction.Rollback();
                }
            }
            catch (Exception vEx)
            {
                if (vTransaction != null)
                    vTransaction.Rollback();
                vResult.OperationException = new SerializableException(vEx);
            }
            return vResult;
        }

        /// <summary>
        /// Returns the first row of the schedule with the given id as a DataRow. When no row
        /// matches, Rows[0] throws and the exception is returned in OperationException instead of a
        /// row.
        /// </summary>
        public static OperationResult GetRow(ConnectionInfo pConnInfo, decimal pSchId)
        {
            DataBase vDataBase = null;
            SqlQuery vSqlQuery = null;
            OperationResult vResult = new OperationResult();
            try
            {
                vDataBase = Instance.CreateDatabase(pConnInfo);

                vSqlQuery = new SqlQuery(vDataBase, SchedulerQd.qGetRow);
                vSqlQuery.AddParameter(SchedulerTd._SCH_ID.Name, pSchId);
                vResult.ReturnObject = vSqlQuery.ExecuteDataTable().Rows[0];
            }
            catch (Exception vEx)
            {
                vResult.OperationException = new SerializableException(vEx);
            }
            return vResult;
        }

        /// <summary>
        /// Returns the schedule's weekday rows as a DataTable; which rows qualify is decided by the
        /// text of qGetWeekDays.
        /// </summary>
        public static OperationResult GetWeekDays(ConnectionInfo pConnInfo, decimal pSchId)
        {
            DataBase vDataBase = null;
            SqlQuery vSqlQuery = null;
            OperationResult vResult = new OperationResult();
            try
            {
                vDataBase = Instance.CreateDatabase(pConnInfo);

                vSqlQuery = new SqlQuery(vDataBase, SchedulerQd.qGetWeekDays);
                vSqlQuery.AddParameter(SchedulerTd._SCH_ID.Name, pSchId);
                vResult.ReturnObject = vSqlQuery.ExecuteDataTable();
            }
            catch (Exception vEx)
            {
                vResult.OperationException = new SerializableException(vEx);
            }
            return vResult;
        }

        /// <summary>
        /// Reads one system parameter value by code and type. Any failure gives an empty string,
        /// including a null scalar, because ToString on it throws and the exception is swallowed.
        /// Callers therefore cannot tell a failed read from an empty value.
        /// </summary>
        public static string GetParameterValue(ConnectionInfo pConnInfo, string pSPCode, string pSPType)
        {
            DataBase vDataBase = null;
            SqlQuery vSqlQuery = null;
            string vParameterValue = string.Empty;
            try
            {
                vDataBase = Instance.CreateDatabase(pConnInfo);

                vSqlQuery = new SqlQuery(vDataBase, SchedulerQd.qGetParameterValue);
                vSqlQuery.AddParameter(SystemParameterTd._SP_CODE.Name, pSPCode);
                vSqlQuery.AddParameter(SystemParameterTd._SP_TYPE.Name, pSPType);
                vParameterValue = vSqlQuery.ExecuteScalar().ToString();

            }
            catch (Exception)
            {

            }
            return vParameterValue;
        }

        /// <summary>
        /// Loads the schedule combo list from a fixed query that takes no parameters.
        /// </summary>
        public static OperationResult ListCombo(ConnectionInfo pConnInfo)
        {
            DataBase vDataBase = null;
            SelectCommand vSelectCommand = null;
            OperationResult vResult = new OperationResult();
            try
            {
                vDataBase = Instance.CreateDatabase(pConnInfo);

                vSelectCommand = new SelectCommand(SchedulerQd.qListCombo);
                vResult.ReturnObject = vSelectCommand.ReturnData(vDataBase);
            }
            catch (Exception vEx)
            {
                vResult.OperationException = new SerializableException(vEx);
            }
            return vResult;
        }

        #endregion
    }
}
