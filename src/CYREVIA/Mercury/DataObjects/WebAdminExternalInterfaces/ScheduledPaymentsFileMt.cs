/*
 * Reads and writes scheduled payment file headers, each saved together with a list of detail
 * records, and returns every result in an OperationResult whose OperationException carries any
 * caught error instead of throwing it. Save validates the header with Validate and, only when the
 * header has no SPFM_ID (an insert), each detail with ValidateList, then hands both to the
 * ScheduledPaymentsFileMtDo data object. The three Save overloads differ in how the database work
 * is scoped: a plain database, a transaction the method may own, or that transaction path with the
 * manual process type. List and Search run paged select queries, and GetNextSeqSPFM forwards to a
 * sequence data object.
 */
using System;
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.QueryDictionaries.WebAdminExternalInterfaces;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces
{
    public static class ScheduledPaymentsFileMt
    {      
        /// <summary>
        /// Objective: List all ScheduledPaymentsFileMt objects
        /// Table Name: cv_scheduledpaymentsfile
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues, int pPage, int pRowCount)
        {
            DataBase database;
            SelectCommand query;
            FieldList parameterList = new FieldList();
            string sql;
            OperationResult operationResult = new OperationResult();
            try
            {
                database = Instance.CreateDatabase(pConnInfo);
                sql = ScheduledPaymentsFileMtQd.GetByPayee;

                // Only the BK_ID and CED_ID entries of pFilterValues are read; both are bound as
                // decimal parameters of the GetByPayee query, and pPage and pRowCount go to
                // ReturnData for paging.
                parameterList.Add(ScheduledPaymentsFileMtTd._BK_ID.Name, pFilterValues[ScheduledPaymentsFileMtTd._BK_ID].DBToDecimal());
                parameterList.Add(ScheduledPaymentsFileMtTd._CED_ID.Name, pFilterValues[ScheduledPaymentsFileMtTd._CED_ID].DBToDecimal());
                query = new SelectCommand(sql);
    
                query.Fields.AddRange(parameterList);
                operationResult.ReturnObject = query.ReturnData(database, pPage, pRowCount);
            }
            catch (Exception ex)
            {
                // Errors are returned rather than thrown, so callers must check
                // OperationException; ReturnObject stays unset in that case.
                operationResult.OperationException = new SerializableException(ex);
            }
            return operationResult;
        }

        private static void Validate(DataFieldCollection pValues, OperationResult pResult)
        {
            try
            {
                // Conversion is checked first, and the required-field checks run only while
                // pResult is still valid, so a value that fails conversion is not also checked for
                // presence.
                GenericDataObject.ValidateConversion(pValues, pResult);
                if (pResult.IsValid)
                {

                    // A header without SPFM_ID is a new record, so the file name, creation date,
                    // record count, total amount, layout, folder, BK_ID and CED_ID must all be
                    // present; an existing record needs only the three fields checked below.
                    if (!pValues.ContainsKey(ScheduledPaymentsFileMtTd._SPFM_ID))
                    {
                        GenericDataObject.ValidateRequired(ScheduledPaymentsFileMtTd._SPFM_FILENAME, pValues, pResult);
                        GenericDataObject.ValidateRequired(ScheduledPaymentsFileMtTd._SPFM_CREATIONDATE, pValues, pResult);
                        GenericDataObject.ValidateRequired(ScheduledPaymentsFileMtTd._SPFM_RECORDQTY, pValues, pResult);
                        GenericDataObject.ValidateRequired(ScheduledPaymentsFileMtTd._SPFM_TOTALAMOUNT, pValues, pResult);
                        GenericDataObject.ValidateRequired(ScheduledPaymentsFileMtTd._SPFM_FILELAYOUT, pValues, pResult);
                        GenericDataObject.ValidateRequired(ScheduledPaymentsFileMtTd._SPFM_FOLDERNAME, pValues, pResult);
                        GenericDataObject.ValidateRequired(ScheduledPaymentsFileMtTd._BK_ID, pValues, pResult);
                        GenericDataObject.ValidateRequired(ScheduledPaymentsFileMtTd._CED_ID, pValues, pResult);

                    }
                    // Status, registration date and registration user are required for both insert
                    // and update.
                    GenericDataObject.ValidateRequired(ScheduledPaymentsFileMtTd._SPFM_STATUS, pValues, pResult);
                    GenericDataObject.ValidateRequired(ScheduledPaymentsFileMtTd._SPFM_REGDATE, pValues, pResult);
                    GenericDataObject.ValidateRequired(ScheduledPaymentsFileMtTd._SPFM_REGUSER, pValues, pResult);
  
                }
            }
            catch (Exception ex)
            {
                pResult.OperationException = new SerializableException(ex);
            }
        }

        /// <summary>
        /// Checks each detail record in list order against the one shared pResult; an empty list
        /// passes with no checks. Because pResult is shared, once it stops being valid the
        /// remaining items get only the conversion check.
        /// </summary>
        private static void ValidateList(List<DataFieldCollection> pList, OperationResult pResult)
        {
            try
            {
                foreach (DataFieldCollection objValues in pList)
                {

                    GenericDataObject.ValidateConversion(objValues, pResult);
                    if (pResult.IsValid)
                    {
                        // A detail without SPFD_ID is new and must carry SP_ID and a command.
                        if (!objValues.ContainsKey(ScheduledPaymentsFileDtTd._SPFD_ID))
                        {
                            GenericDataObject.ValidateRequired(ScheduledPaymentsFileDtTd._SP_ID, objValues, pResult);
                            GenericDataObject.ValidateRequired(ScheduledPaymentsFileDtTd._SPFD_COMMAND, objValues, pResult);
                        }
                        GenericDataObject.ValidateRequired(ScheduledPaymentsFileDtTd._SPFD_STATUS, objValues, pResult);
                        GenericDataObject.ValidateRequired(ScheduledPaymentsFileDtTd._SPFD_REGDATE, objValues, pResult);
                        GenericDataObject.ValidateRequired(ScheduledPaymentsFileDtTd._SPFD_REGUSER, objValues, pResult);
                    }
                }
            }
            catch (Exception ex)
            {
                pResult.OperationException = new SerializableException(ex);
            }
        }

        /// <summary>
        /// Objective: Inserts or Updates in the DB a record in the cv_scheduledpaymentsfile table
        /// Table Name: cv_scheduledpaymentsfile
        /// </summary>
        public static OperationResult Save(DataFieldCollection pSPFM, List<DataFieldCollection> pSPFDList, ConnectionInfo pConnInfo)
        {
            OperationResult operationResult = new OperationResult();
            try
            {
                Validate(pSPFM, operationResult);
                // Details are validated only when the header itself is new; on an update pSPFDList
                // is still passed to the data object, but unchecked.
                if (!pSPFM.ContainsKey(ScheduledPaymentsFileMtTd._SPFM_ID))
                    ValidateList(pSPFDList, operationResult);

                // Nothing touches the database unless validation passed, and the validation
                // outcome stays in the returned result.
                if (operationResult.IsValid)
                {
                    DataBase database = Instance.CreateDatabase(pConnInfo);

                    // The data object's result replaces the local one, so its validity and
                    // ReturnObject decide what follows.
                    operationResult = DataObjectsDo.ScheduledPaymentsFileMtDo.Save(pSPFM, pSPFDList, database);

                    if (operationResult.IsValid)
                    {
                        // The insert or update message depends on whether the caller sent SPFM_ID,
                        // not on what the data object reports.
                        if (!pSPFM.ContainsKey(ScheduledPaymentsFileMtTd._SPFM_ID))
                            operationResult.AddOperationMessage("INSERT_SUCCESSFULLY");
                        else
                            operationResult.AddOperationMessage("UPDATE_SUCCESSFULLY");

                        // ReturnObject is normalized to decimal; Convert.ToDecimal turns null into
                        // 0 and throws on non-numeric text, which the catch below records.
                        operationResult.ReturnObject = Convert.ToDecimal(operationResult.ReturnObject);
                    }
                }
            }
            catch (Exception ex)
            {
                operationResult.OperationException = new SerializableException(ex);
            }

            return operationResult;
        }

        /// <summary>
        /// Objective: Inserts or Updates in the DB a record in the cv_scheduledpaymentsfile table
        /// Table Name: cv_scheduledpaymentsfile
        /// </summary>
        public static OperationResult Save(DataFieldCollection pSPFM, List<DataFieldCollection> pSPFDList, ConnectionInfo pConnInfo, Transaction pTransaction)
        {
            OperationResult operationResult = new OperationResult();

            // Captured before pTransaction is replaced below, so it records whether this method
            // owns the transaction; only an owned transaction is committed or rolled back here,
            // and a caller's transaction is left for the caller to finish.
            bool isInternalTransaction = pTransaction == null;

            try
            {
                Validate(pSPFM, operationResult);
                if (!pSPFM.ContainsKey(ScheduledPaymentsFileMtTd._SPFM_ID))
                    ValidateList(pSPFDList, operationResult);

                if (operationResult.IsValid)
                {
                    DataBase database = Instance.CreateDatabase(pConnInfo);

                    // The transaction is opened only after validation passes, so invalid input
                    // never creates one.
                    if (pTransaction == null)
                        pTransaction = new Transaction(database);

                    // Unlike the first overload, ReturnObject is passed back exactly as the data
                    // object set it, with no conversion to decimal.
                    operationResult = DataObjectsDo.ScheduledPaymentsFileMtDo.Save(pSPFM, pSPFDList, pTransaction);

                    if (operationResult.IsValid)
                    {
                        // An owned transaction is committed before the success message is added;
                        // on an invalid result it is rolled back instead.
                        if (isInternalTransaction)
                            pTransaction.Commit();

                        if (!pSPFM.ContainsKey(ScheduledPaymentsFileMtTd._SPFM_ID))
                            operationResult.AddOperationMessage("INSERT_SUCCESSFULLY");
                        else
                            operationResult.AddOperationMessage("UPDATE_SUCCESSFULLY");
                    }
                    else
                        if (isInternalTransaction)
                            pTransaction.Rollback();
                    
                }
            }
            catch (Exception ex)
            {
                operationResult.OperationException = new SerializableException(ex);
                // pTransaction is still null when the failure came before it was created, for
                // example while creating the database, so there is nothing to roll back.
                if (isInternalTransaction && pTransaction != null)
                    pTransaction.Rollback();
            }

            return operationResult;
        }

        /// <summary>
        /// Objective: Inserts or Updates in the DB a record in the cv_scheduledpaymentsfile table
        /// Table Name: cv_scheduledpaymentsfile
        /// </summary>
        public static OperationResult Save(DataFieldCollection pSPFM, List<DataFieldCollection> pSPFDList, ConnectionInfo pConnInfo, Transaction pTransaction, int pIsManualProcess)
        {
            OperationResult operationResult = new OperationResult();

            // Same ownership rule as the overload above: only a transaction created here is
            // committed or rolled back here.
            bool isInternalTransaction = pTransaction == null;

            try
            {
                Validate(pSPFM, operationResult);
                if (!pSPFM.ContainsKey(ScheduledPaymentsFileMtTd._SPFM_ID))
                    ValidateList(pSPFDList, operationResult);

                if (operationResult.IsValid)
                {
                    DataBase database = Instance.CreateDatabase(pConnInfo);

                    if (pTransaction == null)
                        pTransaction = new Transaction(database);

                    // Passes the MANUALPROCESS process type to the data object; validation,
                    // commit, rollback and messages match the overload above.
                    operationResult = DataObjectsDo.ScheduledPaymentsFileMtDo.Save(pSPFM, pSPFDList, pTransaction, DataObjectsDo.ScheduledPaymentsFileMtDo.ProcessType.MANUALPROCESS);

                    if (operationResult.IsValid)
                    {
                        if (isInternalTransaction)
                            pTransaction.Commit();

                        if (!pSPFM.ContainsKey(ScheduledPaymentsFileMtTd._SPFM_ID))
                            operationResult.AddOperationMessage("INSERT_SUCCESSFULLY");
                        else
                            operationResult.AddOperationMessage("UPDATE_SUCCESSFULLY");
                    }
                    else
                        if (isInternalTransaction)
                            pTransaction.Rollback();
                }
            }
            catch (Exception ex)
            {
                operationResult.OperationException = new SerializableException(ex);
                // Rolls back only a transaction this method created and actually opened.
                if (isInternalTransaction && pTransaction != null)
                    pTransaction.Rollback();
            }

            return operationResult;
        }
        
        /// <summary>
        /// Objective: Search for ScheduledPaymentsFileMt objects with a pagging function
        /// Table Name: cv_scheduledpaymentsfile
        /// </summary>
        public static OperationResult Search(Int32 pId, String pDescription, String pStatus, Int32 pPage, Int32 pRowCount, ConnectionInfo pConnInfo)
        {
            String sql;
            DataBase database;
            SelectCommand query;
            FieldList parameterList = new FieldList();
            OperationResult operationResult = new OperationResult();

            try
            {

                database = Instance.CreateDatabase(pConnInfo);

                // Both description aliases come from the file name column. WHERE 1 = 1 lets each
                // optional filter below be appended with AND whichever others are present.
                sql = "SELECT " + ScheduledPaymentsFileMtTd._SPFM_ID.Name + " AS ID," +
                      ScheduledPaymentsFileMtTd._SPFM_FILENAME.Name + " AS DESCRIPTION_SHORT," + 
                      ScheduledPaymentsFileMtTd._SPFM_FILENAME.Name + " AS DESCRIPTION," +
                      ScheduledPaymentsFileMtTd._SPFM_STATUS.Name + " AS STATUS " +
                      "  FROM " + ScheduledPaymentsFileMtTd.TableName +
                      " WHERE 1 = 1";


                // Zero or a negative pId means no id filter; a positive id is written into the SQL
                // as an integer literal, so pId 42 adds "= 42".
                if (pId > 0)
                    sql += " AND " + ScheduledPaymentsFileMtTd._SPFM_ID.Name + " = " + pId;

                // The file name is matched anywhere in the text: "pay" is bound as "%pay%" to the
                // >>-prefixed placeholder of the same name.
                if (pDescription != string.Empty)
                {
                    sql += " AND " + ScheduledPaymentsFileMtTd._SPFM_FILENAME.Name + " LIKE >>" + ScheduledPaymentsFileMtTd._SPFM_FILENAME.Name;
                    parameterList.Add(ScheduledPaymentsFileMtTd._SPFM_FILENAME.Name, "%" + pDescription + "%");
                }

                if (pStatus != string.Empty)
                {
                    sql += " AND " + ScheduledPaymentsFileMtTd._SPFM_STATUS.Name + " = >>" + ScheduledPaymentsFileMtTd._SPFM_STATUS.Name;
                    // A null pStatus passes the comparison with string.Empty and is bound here as
                    // an empty string.
                    parameterList.Add(ScheduledPaymentsFileMtTd._SPFM_STATUS.Name, pStatus ?? string.Empty);
                }

                // Results are always sorted by file name ascending before paging.
                sql += " ORDER BY " + ScheduledPaymentsFileMtTd._SPFM_FILENAME.Name + " ASC";

                query = new SelectCommand(sql);
   
                query.Fields.AddRange(parameterList);
                operationResult.ReturnObject = query.ReturnData(database, pPage, pRowCount);
            
            }
            catch (Exception ex)
            {
                operationResult.OperationException = new SerializableException(ex);
            }

            return operationResult;
        }

        /// <summary>
        /// Objective: Return SPFM Sequence Number
        /// </summary>
        public static UInt32 GetNextSeqSPFM(DataBase pConnInfo, DataFieldCollection pFilterValues)
        {
            // Delegates to the sequence data object with the given database and filter values.
            return DataObjectsDo.ScheduledPaymentsFileMTSeqDo.GetNextSeqSPFM(pConnInfo, pFilterValues);
        }
    }
}
