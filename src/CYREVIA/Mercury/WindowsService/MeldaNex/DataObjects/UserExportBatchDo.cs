/*
 * Writes rows of the UserExportBatch table: inserts with a sequence-generated id, updates keyed on
 * USREB_ID, and deletes through a query from UserExportBatchQd. The short Insert overloads all
 * lead into the three-argument Insert, which validates, opens a local transaction when none is
 * given, and commits or rolls back only that one; a transaction passed in is left for the caller
 * to finish. Update follows the same rule, while Delete only uses the transaction it is given.
 * Errors raised during the database work are caught and stored on the returned OperationResult.
 */
using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.QueryDictionaries.GarvaRo;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.WindowsService.MeldaNex.DataObjects
{
    public static class UserExportBatchDo
    {
        /// <summary>
        /// The required checks for USREB_DATE and USREB_REGQTY run only after every value
        /// converted, and all findings collect in pResult.
        /// </summary>
        private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);

            if (pResult.IsValid)
            {
                GenericDataObject.ValidateRequired(UserExportBatchTd._USREB_DATE, pValues, pResult);
                GenericDataObject.ValidateRequired(UserExportBatchTd._USREB_REGQTY, pValues, pResult);
            }
        }
        /// <summary>
        /// Builds a database from the connection info and hands it to the DataBase overload, which
        /// throws if that instance is null.
        /// </summary>
        public static OperationResult Insert(DataFieldCollection pValues, ConnectionInfo pInfo)
        {
            return Insert(Instance.CreateDatabase(pInfo), pValues);
        }
        /// <summary>
        /// Passing a null transaction makes the full Insert open and finish its own.
        /// </summary>
        public static OperationResult Insert(DataBase pDataBase, DataFieldCollection pValues)
        {
            if (null != pDataBase)
            {
                return Insert(pDataBase, null, pValues);
            }
            else
            {
                throw new Exception(ErrorCodes.DataBase_CannotBeNull);
            }
        }
        /// <summary>
        /// Joins the caller's transaction; the full Insert then neither commits nor rolls back,
        /// leaving that to the caller.
        /// </summary>
        public static OperationResult Insert(Transaction pTransaction, DataFieldCollection pValues)
        {
            if (null != pTransaction)
            {
                return Insert(null, pTransaction, pValues);
            }
            else
            {
                throw new Exception(ErrorCodes.Transaction_CannotBeNull);
            }
        }
        /// <summary>
        /// Validates pValues, builds and executes the insert with a new id from the table sequence,
        /// then finishes a local transaction according to vResult.IsValid. On success ReturnObject
        /// holds the new id; a validation failure skips the database work.
        /// </summary>
        public static OperationResult Insert(DataBase pDataBase, Transaction pTransaction, DataFieldCollection pValues)
        {
            // Captured before pTransaction is replaced below, so the closing commit or rollback
            // applies only to a transaction opened here.
            bool vLocalTransaction = null == pTransaction;
            InsertCommand vInsertCommand;

            OperationResult vResult = new OperationResult(UserExportBatchTd.TableName, "UserExportBatchDo");
            vResult.Trace("Início do insert na tabela UserExportBatch.");

            ValidateInsert(pValues, vResult);

            if (vResult.IsValid)
            {
                try
                {
                    if (vLocalTransaction)
                    {
                        vResult.Trace("Abrir transação local...");
                        pTransaction = new Transaction(pDataBase);
                    }

                    vInsertCommand = new InsertCommand(UserExportBatchTd.TableName);
                    vResult.Trace("Obter sequence " + UserExportBatchTd.SequenceName + "...");
                    decimal vNextId = DataBaseSequence.GetNext(pDataBase, UserExportBatchTd.SequenceName);

                    vResult.Trace("Montar comando insert...");
                    // The generated id is added before the copy loop so it is written as USREB_ID
                    // together with the other columns.
                    pValues.Add(UserExportBatchTd._USREB_ID, vNextId);

                    foreach (DataField vField in pValues.Keys)
                    {
                        // Every entry, the new id included, becomes an insert column typed by
                        // casting its DBType to ItemType.
                        vInsertCommand.Fields.Add(vField.Name, pValues[vField], (ItemType)vField.DBType);
                    }
                    vResult.Trace("Executar comando insert...");
                    vInsertCommand.Execute(pTransaction);

                    vResult.ReturnObject = vNextId; 
                }
                catch (Exception vOperationException)
                {
                    vResult.Trace("Erro ao realizar insert na tabela UserExportBatch.");
                    vResult.OperationException = new SerializableException(vOperationException);
                }
            }

            // Skipped when no local transaction was opened (for example when validation failed),
            // in which case pTransaction is still null.
            if (vLocalTransaction && null != pTransaction)
            {
                // Commit happens only when the result is still valid after validation and
                // execution; otherwise the local insert is undone.
                if (vResult.IsValid)
                {
                    vResult.Trace("Insert finalizado, executar commit...");
                    pTransaction.Commit();
                }
                else
                {
                    vResult.Trace("Insert realizado com erros, executar rollback...");
                    pTransaction.Rollback();
                }
            }

            vResult.Trace("Fim do insert na tabela UserExportBatch.");
            return vResult;
        }

        /// <summary>
        /// Updates rows matched on USREB_ID: every pValues field except USREB_ID goes into the SET
        /// list and pCondit supplies the condition parameters. With a null pTransaction a
        /// transaction on a database built from pConnInfo is opened and finished here.
        /// </summary>
        public static OperationResult Update(ConnectionInfo pConnInfo, Transaction pTransaction, DataFieldCollection pValues, DataFieldCollection pCondit)
        {
            bool vLocalTransaction = null == pTransaction;
            UpdateCommand vUpdateCommand;
            
            OperationResult vResult = new OperationResult(UserExportBatchTd.TableName, "UserExportBatchDo");
            if (vResult.IsValid)
            {
                try
                {                
                    vResult.Trace("Início do update na tabela UserExportBatchDo.");
                    if (vLocalTransaction)
                    {
                        vResult.Trace("Iniciar transação local...");
                        pTransaction = new Transaction(Instance.CreateDatabase(pConnInfo));
                    }

                    vUpdateCommand = new UpdateCommand(UserExportBatchTd.TableName);

                    vResult.Trace("Montar comando update...");
                    foreach (DataField vField in pValues.Keys)
                    {
                        // USREB_ID stays out of the SET list so the key used by the condition is
                        // not rewritten.
                        if (vField != UserExportBatchTd._USREB_ID)
                        {
                            vUpdateCommand.Fields.Add(vField.Name, pValues[vField], (ItemType)vField.DBType);
                        }
                    }

                    // The parameter is named after the key column itself: for a column named X the
                    // condition reads "WHERE X = <<X ", so pCondit needs a USREB_ID entry added
                    // under that plain name.
                    vUpdateCommand.Condition = string.Format("WHERE {0} = <<{0} ", UserExportBatchTd._USREB_ID.Name);
                    
                    foreach (DataField vField in pCondit.Keys)
                    {
                        vUpdateCommand.Conditions.Add(vField.Name, pCondit[vField]);
                    }

                    vResult.Trace("Executar comando update...");
                    vUpdateCommand.Execute(pTransaction);
                    
                    // A local transaction is committed only on success; on an exception it is
                    // rolled back in the catch below.
                    if (vLocalTransaction && vResult.IsValid)
                    {
                        vResult.Trace("Update finalizado, executar commit...");

                        pTransaction.Commit();
                    }

                    vResult.Trace("Fim do update na tabela UserExportBatchDo.");
                }
                catch (Exception vOperationException)
                {
                    vResult.OperationException = new SerializableException(vOperationException);
                    if (vLocalTransaction && null != pTransaction)
                    {
                        vResult.Trace("Update realizado com erros, executar rollback...");
                        pTransaction.Rollback();
                    }
                }
            }
            return vResult;
        }

        /// <summary>
        /// Runs the delete query with all entries of pExternalUserValues as parameters inside
        /// pTransaction; it never commits or rolls back, and a failure is returned as the result's
        /// OperationException.
        /// </summary>
        public static OperationResult Delete(Transaction pTransaction, DataFieldCollection pExternalUserValues)
        {
            SqlQuery vSqlQuery;
            OperationResult vResult = new OperationResult(UserExportBatchTd.TableName, "UserExportHistDt");

            try
            {
                vSqlQuery = new SqlQuery(pTransaction, UserExportBatchQd.qDeleteUserExportBatch);
                vSqlQuery.AddParameter(pExternalUserValues);
                vResult.Trace("UserExportBatchDo: Executando o Delete");
                vSqlQuery.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                vResult.OperationException = new SerializableException(ex);
            }

            return vResult;
        }
    }
}
