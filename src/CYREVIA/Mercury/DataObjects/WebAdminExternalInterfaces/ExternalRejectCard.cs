/*
 * Provides two data operations on rejected-card records: a paged, filtered search and a treatment
 * step that updates related rows. List turns each supplied field into a WHERE condition whose form
 * depends on the field's type, binds the values as named parameters and returns one page.
 * TreatRejection validates its input, picks a path by the ERJFT_ID value, opens one transaction
 * and runs a chain of updates inside it, committing only if the result is still valid at the end.
 * Outcomes and errors go back in an OperationResult, with each update's own result attached as a
 * child.
 */
using System;
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.DataObjects.QueryDictionaries;
using CYREVIA.Mercury.WindowsService.MeldaNex.DataObjects;

namespace CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces
{
    [Serializable]
    public static class ExternalRejectCard
    {
        /// <summary>
        /// Filters on every key in pERJC_Values; an empty collection leaves only the always-true
        /// condition, so all rows are listed, one page of pRowCount rows at a time.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pERJC_Values, int pPage, int pRowCount)
        {
            DataBase dataBase;
            SelectCommand selectCommand;
            FieldList selectFields = new FieldList();
            string csvQuery;
            OperationResult operationResult = new OperationResult();
            try
            {
                dataBase = Instance.CreateDatabase(pConnInfo);
                // The always-true "1 = 1" lets each later condition be appended with a leading
                // AND, whether or not it is the first one.
                csvQuery = ExternalRejectCardQd.qExternalRejectCardForTratament + " where 1 = 1 ";
                foreach (DataField current in pERJC_Values.Keys)
                {
                    // Each field becomes a condition on the column of the same name, with ">>"
                    // plus that name marking its parameter; selectFields gets a matching entry in
                    // the same step, so text and parameters stay in step.
                    if (current.DBType == DataFieldType.Numeric)
                    {
                        csvQuery = csvQuery + " AND " + current.Name + " = " + ">>" + current.Name;
                        selectFields.Add(current.Name, pERJC_Values[current]);
                    }
                    else if (current.DBType == DataFieldType.DateTime)
                    {
                        // Both sides are truncated, so a date filter matches any time on the same
                        // day as the given value.
                        csvQuery = csvQuery + " AND trunc(" + current.Name + ") = " + " Trunc( >>" + current.Name + " ) ";
                        selectFields.Add(current.Name, pERJC_Values[current]);
                    }
                    else
                    {
                        csvQuery = csvQuery + " AND " + current.Name + " LIKE " + ">>" + current.Name;
                        // Text filters are substring matches: a value "ab" for NAME yields NAME
                        // LIKE >>NAME with the parameter "%AB%"; only the value is upper-cased,
                        // the column is compared as stored.
                        selectFields.Add(current.Name, "%" + pERJC_Values[current].DBToString().ToUpper() + "%");
                    }
                }
                // Rows come back in descending ERJC_ID order, which fixes which rows fall on each
                // page.
                csvQuery += " ORDER BY ERJC_ID DESC";
                selectCommand = new SelectCommand(csvQuery);
                selectCommand.Fields.AddRange(selectFields);
                operationResult.ReturnObject = selectCommand.ReturnData(dataBase, pPage, pRowCount);
            }
            catch (Exception ex)
            {
                operationResult.OperationException = new SerializableException(ex);
            }
            return operationResult;
        }

        /// <summary>
        /// The conversion and first required-field checks sit before the try block, so their
        /// exceptions reach the caller; failures after that, including the later required-field
        /// checks, are caught and stored in the returned result.
        /// </summary>
        public static OperationResult TreatRejection(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            OperationResult operationResult = new OperationResult();
            // Captured once so every timestamp written during one call holds the same moment.
            DateTime now = DateTime.Now;
            Transaction transaction = null;
            // Both IDs are required on every path because together they choose which branch runs.
            List<DataField> list = new List<DataField>
            {
                ExternalRejectCardTd._ERJFT_ID,
                ExternalRejectCardTd._ERJT_ID
            };
            DataFieldCollection values = null;
            DataFieldCollection values2 = null;
            string errorMessage = string.Empty;
            GenericDataObject.ValidateConversion(pValues, operationResult);
            if (!operationResult.IsValid)
            {
                errorMessage = "Erro na conversão do(s) campo(s): " + operationResult.GetFullInvalidField().ToString();
                throw new Exception(errorMessage);
            }
            foreach (DataField current in list)
            {
                GenericDataObject.ValidateRequired(current, pValues, operationResult);
            }
            if (!operationResult.IsValid)
            {
                errorMessage = "Campo(s) requerido(s): " + operationResult.GetFullInvalidField().ToString();
                throw new Exception(errorMessage);
            }
            try
            {
                // The IDs are compared as strings, so a value must convert to exactly "1" or "3"
                // to pick a branch; any other value, or "1" with an ERJT_ID other than "45", opens
                // no transaction and returns the still-valid result with nothing updated.
                if (pValues[ExternalRejectCardTd._ERJFT_ID].ToString() == "1")
                {
                    if (pValues[ExternalRejectCardTd._ERJT_ID].ToString() == "45")
                    {
                        // This path also needs the user ID and the export record ID before
                        // anything is written.
                        GenericDataObject.ValidateRequired(ExternalRejectCardTd._USR_ID, pValues, operationResult);
                        GenericDataObject.ValidateRequired(UserExportTd._USRE_ID, pValues, operationResult);
                        if (!operationResult.IsValid)
                        {
                            errorMessage = "Campo(s) requerido(s): " + operationResult.GetFullInvalidField().ToString();
                            throw new Exception(errorMessage);
                        }
                        operationResult.Trace("Abrir transação ...");
                        // The transaction is created only after the checks pass, so a throw from a
                        // check reaches the catch with transaction still null and nothing to roll
                        // back.
                        transaction = new Transaction(Instance.CreateDatabase(pConnInfo));
                        values = new DataFieldCollection();
                        values.Add(UserTd._USR_ID, pValues[ExternalRejectCardTd._USR_ID]);
                        // A null export date is passed along with the fresh registration date and
                        // user.
                        values.Add(UserTd._USR_EXPORTDATE, null);
                        values.Add(UserTd._USR_REGDATE, now);
                        values.Add(UserTd._USR_REGUSER, pValues[UserExportTd._USRE_REGUSER]);
                        operationResult.ChildOperationResults.Add(UserDo.Update(transaction, values));
                        // After each child result is attached the result is checked; the first
                        // failing step records its own message, rolls back and returns, so later
                        // updates never run.
                        if (!operationResult.IsValid)
                        {
                            errorMessage = "Erro atualizando User.";
                            operationResult.OperationException = new SerializableException(new Exception(errorMessage));
                            transaction.Rollback();
                            return operationResult;
                        }
                        values = new DataFieldCollection();
                        values2 = new DataFieldCollection();
                        // values2 carries the export record's ID and the status "A", while values
                        // carries the status "R", both dates and the user to write.
                        values2.Add(UserExportTd._USRE_ID, pValues[UserExportTd._USRE_ID]);
                        values2.Add(UserExportTd._USRE_RECSTATUS, "A");
                        values.Add(UserExportTd._USRE_RECSTATUS, "R");
                        values.Add(UserExportTd._USRE_REGDATE, now);
                        values.Add(UserExportTd._USRE_RETURNDATE, now);
                        values.Add(UserExportTd._USRE_REGUSER, pValues[UserExportTd._USRE_REGUSER]);
                        operationResult.ChildOperationResults.Add(UserExportDo.Update(pConnInfo, transaction, values, values2));
                        if (!operationResult.IsValid)
                        {
                            errorMessage = "Erro atualizando UserExport.";
                            operationResult.OperationException = new SerializableException(new Exception(errorMessage));
                            transaction.Rollback();
                            return operationResult;
                        }
                    }
                }
                else if (pValues[ExternalRejectCardTd._ERJFT_ID].ToString() == "3")
                {
                    GenericDataObject.ValidateRequired(ExternalRecordCardDtTd._ERCD_ID, pValues, operationResult);
                    GenericDataObject.ValidateRequired(ExternalRejectCardTd._ERJT_ID, pValues, operationResult);
                    GenericDataObject.ValidateRequired(CardStockTd._ISS_ID, pValues, operationResult);
                    GenericDataObject.ValidateRequired(CardStockTd._CD_ID, pValues, operationResult);
                    GenericDataObject.ValidateRequired(CardStockTd._CRD_SNR, pValues, operationResult);
                    if (!operationResult.IsValid)
                    {
                        errorMessage = "Campo(s) requerido(s): " + operationResult.GetFullInvalidField().ToString();
                        throw new Exception(errorMessage);
                    }
                    operationResult.Trace("Abrir transação ...");
                    transaction = new Transaction(Instance.CreateDatabase(pConnInfo));
                    values = new DataFieldCollection();
                    values2 = new DataFieldCollection();
                    // values2 holds only ERJC_ID, and values sets the file and registration dates
                    // to now.
                    values2.Add(ExternalRejectCardTd._ERJC_ID, pValues[ExternalRejectCardTd._ERJC_ID]);
                    values.Add(ExternalRejectCardTd._ERJC_FILEDATE, now);
                    values.Add(ExternalRejectCardTd._ERJC_REGDATE, now);
                    operationResult.ChildOperationResults.Add(ExternalRejectCardDo.Update(pConnInfo, transaction, values, values2));
                    if (!operationResult.IsValid)
                    {
                        errorMessage = "Erro atualizando ExternalRejectCard.";
                        operationResult.OperationException = new SerializableException(new Exception(errorMessage));
                        transaction.Rollback();
                        return operationResult;
                    }
                    // Second step: the record-detail row with the given ERCD_ID gets status "R",
                    // the current time and the caller's ERCD_REGUSER.
                    values = new DataFieldCollection();
                    values2 = new DataFieldCollection();
                    values2.Add(ExternalRecordCardDtTd._ERCD_ID, pValues[ExternalRecordCardDtTd._ERCD_ID]);
                    values.Add(ExternalRecordCardDtTd._ERCD_STATUS, "R");
                    values.Add(ExternalRecordCardDtTd._ERCD_REGDATE, now);
                    values.Add(ExternalRecordCardDtTd._ERCD_REGUSER, pValues[ExternalRecordCardDtTd._ERCD_REGUSER]);
                    operationResult.ChildOperationResults.Add(ExternalRecordCardDtDo.Update(pConnInfo, transaction, values, values2));
                    if (!operationResult.IsValid)
                    {
                        errorMessage = "Erro atualizando ExternalRecordCardDt.";
                        operationResult.OperationException = new SerializableException(new Exception(errorMessage));
                        transaction.Rollback();
                        return operationResult;
                    }
                    // Third step: the stock row's ISS_ID, CD_ID and CRD_SNR go in the same
                    // collection as the new status "E", and its REGUSER is taken from the
                    // ERCD_REGUSER input.
                    values = new DataFieldCollection();
                    values.Add(CardStockTd._ISS_ID, pValues[CardStockTd._ISS_ID]);
                    values.Add(CardStockTd._CD_ID, pValues[CardStockTd._CD_ID]);
                    values.Add(CardStockTd._CRD_SNR, pValues[CardStockTd._CRD_SNR]);
                    values.Add(CardStockTd._CRDSTK_STATUS, "E");
                    values.Add(CardStockTd._CRDSTK_REGDATE, now);
                    values.Add(CardStockTd._CRDSTK_REGUSER, pValues[ExternalRecordCardDtTd._ERCD_REGUSER]);
                    operationResult.ChildOperationResults.Add(CardStockDo.Update(pConnInfo, transaction, values));
                    if (!operationResult.IsValid)
                    {
                        errorMessage = "Erro atualizando CardStock.";
                        operationResult.OperationException = new SerializableException(new Exception(errorMessage));
                        transaction.Rollback();
                        return operationResult;
                    }
                }
                // Reached only when no step returned early; a null transaction means no branch
                // wrote anything, so there is nothing to commit.
                if (transaction != null)
                {
                    if (operationResult.IsValid)
                    {
                        transaction.Commit();
                    }
                    else
                    {
                        transaction.Rollback();
                    }
                }
            }
            catch (Exception ex)
            {
                // A rollback happens only if the failure came after the transaction was opened.
                if (transaction != null)
                {
                    transaction.Rollback();
                }
                operationResult.OperationException = new SerializableException(ex);
            }
            return operationResult;
        }
    }
}
