/*
 * Validates, saves, lists and looks up rows that carry a period, a start date, an end date and a
 * status, and runs a status-driven process on them. SaveRegister and ExecuteClearingProcess each
 * open a Transaction and pass it to the private Insert or the public Update, or to the
 * ClrControlDo process calls. They commit only when the returned OperationResult is valid and roll
 * back otherwise. The read methods build SelectCommand or SqlQuery objects from ClrControlQd query
 * text plus optional filters. Every public method reports failures through
 * OperationResult.OperationException instead of throwing.
 */
using System;
using System.Collections.Generic;

using CYREVIA.Framework.DataBase;
using DataBase = CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.DataObjects.QueryDictionaries.WebAdminExternalInterfaces;

namespace CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces
{
    [Serializable]
    public static class ClrControl
    {


        /// <summary>
        /// Shared checks run before ClrControlDo.Insert: type conversion first, then the three
        /// required fields, then the date order. Each later stage runs only if the earlier ones
        /// left pResult valid.
        /// </summary>
        private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult)
        {

            GenericDataObject.ValidateConversion(pValues, pResult);

            // Required-field checks are skipped after a conversion failure, so only the conversion
            // errors are reported.
            if (pResult.IsValid)
            {

                GenericDataObject.ValidateRequired(ClrControlTd._CLRC_PERIOD, pValues, pResult);

                GenericDataObject.ValidateRequired(ClrControlTd._CLRC_STARTDATE, pValues, pResult);

                GenericDataObject.ValidateRequired(ClrControlTd._CLRC_ENDDATE, pValues, pResult);

            }

            // Comparing dates needs both dates present and convertible, so this waits until the
            // earlier checks pass.
            if (pResult.IsValid)
                ValidateDatePeriod(pValues, pResult);


        }


        /// <summary>
        /// Same order of checks as ValidateInsert, but the ID is also required because an update
        /// targets an existing row.
        /// </summary>
        private static void ValidateUpdate(DataFieldCollection pValues, OperationResult pResult)
        {

            GenericDataObject.ValidateConversion(pValues, pResult);

            if (pResult.IsValid)
            {

                // SaveRegister routes here only when the ID key exists, but this check still
                // rejects a key with no usable value.
                GenericDataObject.ValidateRequired(ClrControlTd._CLRC_ID, pValues, pResult);

                GenericDataObject.ValidateRequired(ClrControlTd._CLRC_PERIOD, pValues, pResult);

                GenericDataObject.ValidateRequired(ClrControlTd._CLRC_STARTDATE, pValues, pResult);

                GenericDataObject.ValidateRequired(ClrControlTd._CLRC_ENDDATE, pValues, pResult);

            }


            if (pResult.IsValid)
                ValidateDatePeriod(pValues, pResult);

        }


        /// <summary>
        /// Only adds an error and never clears one, so earlier messages in pResult are kept.
        /// </summary>
        private static void ValidateDatePeriod(DataFieldCollection pValues, OperationResult pResult)
        {

            // The check is strict: a start equal to the end passes, while a start one day after
            // the end adds "InvalidDatePeriod".
            if (pValues[ClrControlTd._CLRC_STARTDATE].DBToDateTime() > pValues[ClrControlTd._CLRC_ENDDATE].DBToDateTime())
                pResult.AddErrorMessage("InvalidDatePeriod");

        }


        /// <summary>
        /// The single-character status in pValues chooses which ClrControlDo process runs. All work
        /// shares one transaction that commits only if the process result is valid. On success, the
        /// success key for that branch is added as an operation message.
        /// </summary>
        public static OperationResult ExecuteClearingProcess(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {

            Transaction tr = null;
            OperationResult result = null;
            String stringResult = string.Empty;

            try
            {
                result = new OperationResult();

                if (result.IsValid)
                {
                    // The transaction is created before the switch so each process branch writes
                    // through the same database transaction.
                    tr = new Transaction(Instance.CreateDatabase(pConnInfo));

                    // Convert.ToChar throws unless the status text is exactly one character. That
                    // exception is caught below, which rolls back and records it on the result.
                    switch((ClrControlTd.Status)Convert.ToChar(pValues[ClrControlTd._CLRC_STATUS].ToString()))
                    {

                        case ClrControlTd.Status.Open:
                            result = ClrControlDo.ClrOpenProcess(pValues, tr);
                            stringResult = "OpenProcessSucessfuly";
                            break;

                        case ClrControlTd.Status.Closed:
                            result = ClrControlDo.ClrFinalCloseProcess(pValues, tr);
                            stringResult = "CloseProcessSucessfuly";
                            break;

                        case ClrControlTd.Status.PartialClosed:
                            result = ClrControlDo.ClrPartialCloseProcess(pValues, tr);
                            stringResult = "PartialCloseProcessSucessfuly";
                            break;
                        case ClrControlTd.Status.REOPEN:
                            break;
                        default:
                            break;
                    }


                    // When a process branch ran, result is that branch's returned object, so
                    // validity here reflects the process itself.
                    if (result.IsValid)
                    {
                        result.AddOperationMessage(stringResult);
                        tr.Commit();
                    }
                    else
                        tr.Rollback();


                    
                }//end if

            }
            catch (Exception exc)
            {
                // tr is null if the failure happened before the transaction was created, so
                // rollback is attempted only when one exists.
                if (tr != null)
                    tr.Rollback();

                result.OperationException = new SerializableException(exc);

            }

            return result;

        }



        /// <summary>
        /// Presence of the ID key alone chooses update or insert. The chosen call runs inside a new
        /// transaction that commits on a valid result and rolls back otherwise.
        /// </summary>
        public static OperationResult SaveRegister(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {

            Transaction tr = null;
            OperationResult result = null;

            try
            {
                result = new OperationResult();

                if (result.IsValid)
                {

                    tr = new Transaction(Instance.CreateDatabase(pConnInfo));
                    // The decision only looks at whether the key exists, not at its value.
                    if (pValues.ContainsKey(ClrControlTd._CLRC_ID))
                        result = Update(tr, pValues);
                    else
                        result = Insert(pConnInfo, tr, pValues);

                    // Insert and Update catch their own exceptions into the result, so rollback
                    // here is normally driven by IsValid.
                    if (result.IsValid)
                        tr.Commit();
                    else
                        tr.Rollback();


                }//end if

            }
            catch (Exception exc)
            {
                if (tr != null)
                    tr.Rollback();

                result.OperationException = new SerializableException(exc);

            }

            return result;

        }


        /// <summary>
        /// Validates, delegates the write to ClrControlDo.Insert, and returns the new ID as a
        /// decimal in ReturnObject. The ID is 0 when validation fails.
        /// </summary>
        private static OperationResult Insert(ConnectionInfo pConnInfo, Transaction pTransaction, DataFieldCollection pValues)
        {

            Decimal lRsId = 0;

            OperationResult result = null;

            try
            {

                result = new OperationResult();

                ValidateInsert(pValues, result);

                if (result.IsValid)
                {
                    // The child result is added to ChildOperationResults, and its ReturnObject is
                    // read back on the next line as the new ID.
                    result.ChildOperationResults.Add(ClrControlDo.Insert(pValues, pTransaction, pConnInfo));

                    // Count - 1 picks the child result just added, which is the only child at this
                    // point.
                    lRsId = Convert.ToDecimal(result.ChildOperationResults[result.ChildOperationResults.Count - 1].ReturnObject);

                    if (result.IsValid)
                        result.AddOperationMessage("InsertSucessfuly");

                }
                // Set whether or not the insert ran, so callers always get a decimal: the new ID,
                // or 0 after a validation failure.
                result.ReturnObject = lRsId;

            }
            catch (Exception exc)
            {
                result.OperationException = new SerializableException(exc);
            }

            return result;

        }


        /// <summary>
        /// Caller owns pTransaction and must commit or roll back, as SaveRegister does. This method
        /// returns the updated row's ID from pValues, or 0 when validation fails.
        /// </summary>
        public static OperationResult Update(Transaction pTransaction, DataFieldCollection pValues)
        {

            Decimal lRsId = 0;

            OperationResult result = new OperationResult();

            try
            {
                ValidateUpdate(pValues,result);

                if (result.IsValid)
                {
                    result.ChildOperationResults.Add(ClrControlDo.Update(pTransaction, pValues));

                    // The ID comes from the input values rather than from the child result,
                    // because an update keeps the row's existing ID.
                    lRsId = pValues[ClrControlTd._CLRC_ID].DBToDecimal();

                    if (result.IsValid)
                        result.AddOperationMessage("UpdateSucessfuly");

                }
                result.ReturnObject = lRsId;

            }
            catch (Exception exc)
            {
                result.OperationException = new SerializableException(exc);
            }

            return result;

        }


        /// <summary>
        /// Builds the base list query plus optional ID, period and status filters. Results are
        /// ordered by ID and returned one page at a time.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues, int pPage, int pRowCount)
        {

            DataBase.DataBase cdb;
            SelectCommand cmd;
            FieldList cmdParameters = new FieldList();
            String sSql;

            OperationResult result = new OperationResult();


            try
            {

                cdb = Instance.CreateDatabase(pConnInfo);

                sSql = ClrControlQd.qList;

                // Each filter appends an AND condition whose >> placeholder matches a parameter of
                // the same name added to cmdParameters.
                if (pFilterValues.ContainsKey(ClrControlTd._CLRC_ID))
                {

                    sSql = sSql + " AND " + ClrControlTd._CLRC_ID.Name + " = >>" + ClrControlTd._CLRC_ID.Name;
                    cmdParameters.Add(ClrControlTd._CLRC_ID.Name, pFilterValues[ClrControlTd._CLRC_ID].DBToDecimal());

                }

                if (pFilterValues.ContainsKey(ClrControlTd._CLRC_PERIOD))
                {
                    sSql = sSql + " AND " + ClrControlTd._CLRC_PERIOD.Name + " LIKE >>" + ClrControlTd._CLRC_PERIOD.Name;
                    // Period is a contains-match on the upper-cased input: a filter of "q1" binds
                    // "%Q1%".
                    cmdParameters.Add(ClrControlTd._CLRC_PERIOD.Name, "%" + pFilterValues[ClrControlTd._CLRC_PERIOD].ToString().ToUpper() + "%");
                }
                if (pFilterValues.ContainsKey(ClrControlTd._CLRC_STATUS))
                {

                    sSql = sSql + " AND " + ClrControlTd._CLRC_STATUS.Name + " = >>" + ClrControlTd._CLRC_STATUS.Name;
                    cmdParameters.Add(ClrControlTd._CLRC_STATUS.Name, pFilterValues[ClrControlTd._CLRC_STATUS].ToString());

                }

                // ORDER BY is appended after all filters so it stays at the end of the SQL.
                sSql = sSql + " ORDER BY " + ClrControlTd._CLRC_ID.Name + " ASC";

                cmd = new SelectCommand(sSql);
                cmd.Fields.AddRange(cmdParameters);

                // pPage and pRowCount are passed straight to ReturnData to select the page.
                result.ReturnObject = cmd.ReturnData(cdb, pPage, pRowCount);

            }
            catch (Exception exc)
            {
                result.OperationException = new SerializableException(exc);
            }

            return result;

        }

        /// <summary>
        /// ClrControlQd.qLoadComboPeriod is used as a format string. Its {0} slot receives either
        /// nothing or an AND status condition.
        /// </summary>
        public static OperationResult LoadComboPeriod(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues)
        {

            DataBase.DataBase cdb;
            SelectCommand cmd;
            String lWhere;
            FieldList cmdParameters = new FieldList();

            OperationResult result = new OperationResult();
            
            
            try
            {

                lWhere = string.Empty;

                if (pFilterValues.ContainsKey(ClrControlTd._CLRC_STATUS))
                {

                    // The status filter is bound by parameter rather than placed in the SQL text.
                    lWhere = " AND " + ClrControlTd._CLRC_STATUS.Name + " = >>" + ClrControlTd._CLRC_STATUS.Name;
                    cmdParameters.Add(ClrControlTd._CLRC_STATUS.Name, pFilterValues[ClrControlTd._CLRC_STATUS].ToString());

                }

                cdb = Instance.CreateDatabase(pConnInfo);
                // With no status filter, lWhere is empty, so the base query is used unchanged.
                cmd = new SelectCommand(String.Format(ClrControlQd.qLoadComboPeriod, lWhere));
                

                // Parameters are attached only when a status filter was given.
                if (cmdParameters.Count != 0)
                    cmd.Fields.AddRange(cmdParameters);

                result.ReturnObject = cmd.ReturnData(cdb);
                

            }
            catch (Exception exc)
            {
                result.OperationException = new SerializableException(exc);
            }

            return result;



        }



        /// <summary>
        /// Runs a fixed query with no filters and returns its data in ReturnObject.
        /// </summary>
        public static OperationResult LoadComboPeriodPartialCloseProcess(ConnectionInfo pConnInfo)
        {

            DataBase.DataBase cdb;
            SelectCommand cmd;
            FieldList cmdParameters = new FieldList();


            OperationResult result = new OperationResult();


            try
            {

                
                cdb = Instance.CreateDatabase(pConnInfo);
                cmd = new SelectCommand(ClrControlQd.qLoadComboPeriodPartialCloseProcess);

                result.ReturnObject = cmd.ReturnData(cdb);


            }
            catch (Exception exc)
            {
                result.OperationException = new SerializableException(exc);
            }

            return result;



        }

        /// <summary>
        /// Unfiltered form of LoadComboPeriod: the format slot is filled with an empty string.
        /// </summary>
        public static OperationResult LoadComboPeriod(ConnectionInfo pConnInfo)
        {

            DataBase.DataBase cdb;
            SelectCommand cmd;

            OperationResult result = new OperationResult();


            try
            {
                
                cdb = Instance.CreateDatabase(pConnInfo);
                cmd = new SelectCommand(String.Format(ClrControlQd.qLoadComboPeriod, String.Empty));
                result.ReturnObject = cmd.ReturnData(cdb);


            }
            catch (Exception exc)
            {
                result.OperationException = new SerializableException(exc);
            }

            return result;



        }


        /// <summary>
        /// Returns the first DataRow matching PClrCId.
        /// </summary>
        public static OperationResult GetRow(ConnectionInfo pConnInfo, decimal PClrCId)
        {
            OperationResult result = new OperationResult();

            try
            {

                DataBase.DataBase cdb = Instance.CreateDatabase(pConnInfo);
                var cmd = new SqlQuery(cdb, ClrControlQd.qGetRow);

                cmd.AddParameter(ClrControlTd._CLRC_ID.Name, PClrCId);
              
                // Rows[0] throws when no row matches. The exception is caught and returned as
                // OperationException, leaving ReturnObject unset.
                result.ReturnObject = cmd.ExecuteDataTable().Rows[0];

            }
            catch (Exception exc)
            {
                result.OperationException = new SerializableException(exc);
            }

            return result;
        }




    }
}
