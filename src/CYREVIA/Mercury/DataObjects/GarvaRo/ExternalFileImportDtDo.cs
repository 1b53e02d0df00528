/*
 * Inserts and updates rows of the ExternalFileImportDt table. The public Insert and Update
 * overloads take a ConnectionInfo, a DataBase or a Transaction, and each delegates to one worker
 * method per operation. A null argument raises an exception with the matching error code. When no
 * transaction is passed, the worker opens one on the database and ends it itself, committing on
 * success and rolling back on failure; with a caller's transaction it only runs the command.
 * Exceptions thrown while building or running a command are caught and stored in the returned
 * OperationResult.
 */
using System;
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects.GarvaRo
{
    public static class ExternalFileImportDtDo
    {
        #region Validate

        /// <summary>
        /// Runs the conversion check, then requires each field in pPkFields while the result stays
        /// valid; the insert passes the table's RequiredFieldsInsert list here.
        /// </summary>
        private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult, List<DataField> pPkFields)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);
            if (pResult.IsValid)
            {
                foreach (DataField lField in pPkFields)
                {
                    GenericDataObject.ValidateRequired(lField, pValues, pResult);
                }
            }
        }

        /// <summary>
        /// Updates only check conversion, so neither the new values nor the condition has a
        /// required field.
        /// </summary>
        private static void ValidateUpdate(DataFieldCollection pValues, OperationResult pResult)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);
        }

        #endregion

        #region Insert

        public static OperationResult Insert(DataFieldCollection pValues, ConnectionInfo pInfo)
        {
            if (pInfo != null)
                return Insert(Instance.CreateDatabase(pInfo), pValues);
            else
                throw new Exception(ErrorCodes.ConnectionInfo_CannotBeNull);
        }

        public static OperationResult Insert(DataBase pDataBase, DataFieldCollection pValues)
        {
            if (pDataBase != null)
                return Insert(pDataBase, null, pValues);
            else
                throw new Exception(ErrorCodes.DataBase_CannotBeNull);
        }

        public static OperationResult Insert(Transaction pTransaction, DataFieldCollection pValues)
        {
            if (pTransaction != null)
                return Insert(null, pTransaction, pValues);
            else
                throw new Exception(ErrorCodes.Transaction_CannotBeNull);
        }

        /// <summary>
        /// lTransLocal is true when the caller gave no transaction. The returned result carries the
        /// trace lines written here, and on failure it holds the exception wrapped in a
        /// SerializableException.
        /// </summary>
        public static OperationResult Insert(DataBase pDataBase, Transaction pTransaction, DataFieldCollection pValues)
        {
            bool lTransLocal = pTransaction == null;
            InsertCommand lCommand;
            decimal lSeq = new decimal();
            OperationResult lResult = new OperationResult(TableDefinitions.ExternalFileImportDtTd.TableName, "ExternalFileImportDtDo");

            lResult.Trace("Início do insert na tabela ExternalFileImportDt.");
            ValidateInsert(pValues, lResult, TableDefinitions.ExternalFileImportDtTd.RequiredFieldsInsert);

            if (lResult.IsValid)
            {
                try
                {
                    if (lTransLocal)
                    {
                        lResult.Trace($"Abrir transação local...");
                        pTransaction = new Transaction(pDataBase);
                    }

                    lCommand = new InsertCommand(TableDefinitions.ExternalFileImportDtTd.TableName);

                    //Busca sequence se PK for "oculta"
                    if (!pValues.ContainsKey(TableDefinitions.ExternalFileImportDtTd._EFID_ID))
                    {
                        // A _EFID_ID given by the caller is kept as it is. Only when the key is
                        // missing is the sequence read and the id added to the caller's
                        // collection.
                        lResult.Trace($"Obter sequence {TableDefinitions.ExternalFileImportDtTd.SequenceName}...");
                        lSeq = DataBaseSequence.GetNext(pDataBase, TableDefinitions.ExternalFileImportDtTd.SequenceName);
                        pValues.Add(TableDefinitions.ExternalFileImportDtTd._EFID_ID, lSeq);
                    }

                    lResult.Trace("Montar comando insert...");
                    // Every entry of pValues becomes a column, the id included, each typed with
                    // the DB type its DataField declares.
                    foreach (DataField lField in pValues.Keys)
                    {
                        lCommand.Fields.Add(lField.Name, pValues[lField], (ItemType)lField.DBType);
                    }

                    lResult.Trace("Executar comando insert...");
                    lCommand.Execute(pTransaction);
                }
                catch (Exception ex)
                {
                    lResult.Trace("Erro ao realizar insert na tabela ExternalFileImportDt.");
                    lResult.OperationException = new SerializableException(ex);
                }
            }

            // Nothing is ended if validation failed before a transaction was opened, or if the
            // Transaction constructor threw, because pTransaction is still null in both cases.
            if (lTransLocal && pTransaction != null)
            {
                if (lResult.IsValid)
                {
                    lResult.Trace($"Insert finalizado, executar commit...");
                    pTransaction.Commit();
                }
                else
                {
                    lResult.Trace($"Insert realizado com erros, executar rollback...");
                    pTransaction.Rollback();
                }
            }

            lResult.Trace("Fim do insert na tabela ExternalFileImportDt.");

            return lResult;
        }
        #endregion

        #region Update
        public static OperationResult Update(ConnectionInfo pInfo, DataFieldCollection pValues, DataFieldCollection pCondit)
        {
            if (pInfo != null)
                return Update(Instance.CreateDatabase(pInfo), null, pValues, pCondit);
            else
                throw new Exception(ErrorCodes.ConnectionInfo_CannotBeNull);
        }

        public static OperationResult Update(DataBase pDataBase, DataFieldCollection pValues, DataFieldCollection pCondit)
        {
            if (pDataBase != null)
                return Update(pDataBase, null, pValues, pCondit);
            else
                throw new Exception(ErrorCodes.DataBase_CannotBeNull);
        }

        public static OperationResult Update(Transaction pTransaction, DataFieldCollection pValues, DataFieldCollection pCondit)
        {
            if (pTransaction != null)
                return Update(null, pTransaction, pValues, pCondit);
            else
                throw new Exception(ErrorCodes.Transaction_CannotBeNull);
        }

        /// <summary>
        /// Unlike the insert worker, this method is private, and it ends a local transaction inside
        /// the try block: it commits after Execute and rolls back in the catch.
        /// </summary>
        private static OperationResult Update(DataBase pDataBase, Transaction pTransaction, DataFieldCollection pValues, DataFieldCollection pCondit)
        {
            bool lTransLocal = pTransaction == null;
            UpdateCommand lCommand;
            OperationResult lResult = new OperationResult(TableDefinitions.ExternalFileImportDtTd.TableName, "ExternalFileImportDtDo");

            // The new values and the condition both go through the conversion check into the same
            // result, so an error in either one stops the update.
            ValidateUpdate(pValues, lResult);
            ValidateUpdate(pCondit, lResult);

            if (lResult.IsValid)
            {
                try
                {

                    if (lTransLocal)
                    {
                        lResult.Trace("ExternalFileImportDtDo: Transação local, instanciando banco...");
                        pTransaction = new Transaction(pDataBase);
                    }

                    lCommand = new UpdateCommand(TableDefinitions.ExternalFileImportDtTd.TableName);

                    lResult.Trace("ExternalFileImportDtDo: Adicionando campos ao objeto de update");
                    // Key fields in pValues are skipped, so this update never changes a key; keys
                    // go in pCondit to select rows.
                    foreach (DataField lField in pValues.Keys)
                    {
                        //Adiciona ao comando todos os campos exceto os PK's
                        if (!TableDefinitions.ExternalFileImportDtTd.PKFields.Contains(lField))
                        {
                            lCommand.Fields.Add(lField.Name, pValues[lField], (ItemType)lField.DBType);
                        }
                    }

                    lCommand.Condition = String.Empty;
                    // Starting with WHERE 1 = 1 lets each condition be appended as AND. With an
                    // empty pCondit the clause stays WHERE 1 = 1 and matches every row of the
                    // table.
                    lCommand.Condition += $" WHERE 1 = 1 ";
                    foreach (DataField lField in pCondit.Keys)
                    {
                        // Each placeholder is the field name plus _C, the same name given to the
                        // parameter added next. For one condition field named A, the clause
                        // becomes WHERE 1 = 1  AND A = >>A_C, with A_C bound to pCondit[A].
                        lCommand.Condition += $" AND {lField.Name} = >>{lField.Name}_C";
                        lCommand.Conditions.Add(lField.Name + "_C", pCondit[lField]);
                    }

                    lResult.Trace("ExternalFileImportDtDo: Executando o Update");
                    lCommand.Execute(pTransaction);

                    // The local commit happens only on this path. If Execute throws, the catch
                    // records the error and rolls back a local transaction.
                    if (lTransLocal & lResult.IsValid)
                    {
                        lResult.Trace("ExternalFileImportDtDo: Update finalizado, executando commit");
                        pTransaction.Commit();
                    }
                }
                catch (Exception ex)
                {
                    lResult.OperationException = new SerializableException(ex);
                    if (lTransLocal && pTransaction != null)
                        pTransaction.Rollback();
                }
            }
            return lResult;
        }

        #endregion
    }
}
