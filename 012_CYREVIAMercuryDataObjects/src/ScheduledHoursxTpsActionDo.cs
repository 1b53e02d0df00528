/*
 * Inserts and updates rows of the table linking scheduled hours to TPS actions, identified by the
 * hour ID, the action ID and a sequence number. Each operation validates the DataFieldCollection
 * into an OperationResult, copies its pairs into an InsertCommand or UpdateCommand and executes it
 * in a Transaction. A transaction is created and finished here only when none is passed in;
 * otherwise the caller keeps control of commit and rollback. Database exceptions end up on the
 * result rather than being thrown. The sequence number is required for Update, which matches on
 * all three key columns, but not for Insert.
 */
using System;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects
{
    public static class ScheduledHoursxTpsActionDo
    {
        #region Validacao
        /// <summary>
        /// Required-field checks run even after a conversion failure, so all errors gather in one
        /// result. _TPSASHO_SEQNBR is not among them, so an insert may omit it.
        /// </summary>
        private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult)
        {
            //Valida o tipo dos campos
            GenericDataObject.ValidateConversion(pValues, pResult);

            GenericDataObject.ValidateRequired(TableDefinitions.ScheduledHoursxTpsActionTd._SHO_ID, pValues, pResult);
            GenericDataObject.ValidateRequired(TableDefinitions.ScheduledHoursxTpsActionTd._TPSA_ID, pValues, pResult);
            GenericDataObject.ValidateRequired(TableDefinitions.ScheduledHoursxTpsActionTd._TPSSHO_STATUS, pValues, pResult);
            GenericDataObject.ValidateRequired(TableDefinitions.ScheduledHoursxTpsActionTd._TPSSHO_REGDATE, pValues, pResult);
            GenericDataObject.ValidateRequired(TableDefinitions.ScheduledHoursxTpsActionTd._TPSSHO_REGUSER, pValues, pResult);
        }

        /// <summary>
        /// Required fields are checked only when conversion succeeded.
        /// </summary>
        private static void ValidateUpdate(DataFieldCollection pValues, OperationResult pResult, DataBase pDataBase)
        {
            //Valida o tipo dos campos
            GenericDataObject.ValidateConversion(pValues, pResult);

            //Valida a obrigatoriedade dos campos
            if (pResult.IsValid)
            {
                GenericDataObject.ValidateRequired(TableDefinitions.ScheduledHoursxTpsActionTd._SHO_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.ScheduledHoursxTpsActionTd._TPSA_ID, pValues, pResult);
                // The sequence number is required here, unlike on insert, because it is the third
                // column of the Update match condition.
                GenericDataObject.ValidateRequired(TableDefinitions.ScheduledHoursxTpsActionTd._TPSASHO_SEQNBR, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.ScheduledHoursxTpsActionTd._TPSSHO_STATUS, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.ScheduledHoursxTpsActionTd._TPSSHO_REGDATE, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.ScheduledHoursxTpsActionTd._TPSSHO_REGUSER, pValues, pResult);
            }
        }
        #endregion

        #region Insert
        /// <summary>
        /// Creates the DataBase from connection info and delegates; a null database from
        /// CreateDatabase makes the next overload throw.
        /// </summary>
        public static OperationResult Insert(DataFieldCollection pValues, ConnectionInfo pInfo)
        {
            return Insert(Instance.CreateDatabase(pInfo), pValues);
        }
        /// <summary>
        /// A null transaction passed on tells the core Insert to manage its own transaction.
        /// </summary>
        public static OperationResult Insert(DataBase pDataBase, DataFieldCollection pValues)
        {
            if (pDataBase != null)
                return Insert(pDataBase, null, pValues);
            else
                throw new Exception(ErrorCodes.DataBase_CannotBeNull);
        }
        /// <summary>
        /// Runs the insert on the caller's transaction with no database of its own, leaving commit
        /// and rollback to the caller.
        /// </summary>
        public static OperationResult Insert(Transaction pTransaction, DataFieldCollection pValues)
        {
            if (pTransaction != null)
                return Insert(null, pTransaction, pValues);
            else
                throw new Exception(ErrorCodes.Transaction_CannotBeNull);
        }
        public static OperationResult Insert(DataBase pDataBase, Transaction pTransaction, DataFieldCollection pValues)
        {
            // Marks whether this call owns the transaction; only an owned one is committed or
            // rolled back below.
            bool localTransaction = pTransaction == null;
            InsertCommand command;
            OperationResult result = new OperationResult(TableDefinitions.ScheduledHoursxTpsActionTd.TableName, TableDefinitions.ScheduledHoursxTpsActionTd.TableName);

            ValidateInsert(pValues, result);

            if (result.IsValid)
            {
                try
                {
                    if (localTransaction)
                    {
                        result.Trace("ScheduledHoursxTpsActionDo: Transação local, instanciando banco...");
                        // Created inside the try: if this throws, pTransaction stays null and the
                        // closing block does nothing.
                        pTransaction = new Transaction(pDataBase);
                    }

                    command = new InsertCommand(TableDefinitions.ScheduledHoursxTpsActionTd.TableName);

                    result.Trace("ScheduledHoursxTpsActionDo: Adicionando campos ao objeto de insert");
                    // Each supplied field, whatever it is, becomes an insert column typed by its
                    // DBType.
                    foreach (DataField column in pValues.Keys)
                    {
                        command.Fields.Add(column.Name, pValues[column], (ItemType)column.DBType);
                    }

                    result.Trace("ScheduledHoursxTpsActionDo: Executando o Insert");
                    command.Execute(pTransaction);
                }
                catch (Exception exception)
                {
                    // Failures are recorded rather than rethrown, so a failed insert returns
                    // normally with the exception on the result.
                    result.OperationException = new SerializableException(exception);
                }
            }

            // Skipped when validation failed or the transaction could not be created, since no
            // local transaction exists then.
            if (localTransaction && pTransaction != null)
            {
                // The recorded exception, if any, is reflected when IsValid is read here, choosing
                // Rollback over Commit.
                if (result.IsValid)
                {
                    result.Trace("ScheduledHoursxTpsActionDo: Insert finalizado, executando commit");
                    pTransaction.Commit();
                }
                else
                {
                    result.Trace("ScheduledHoursxTpsActionDo: Insert realizado com erros, executando rollback");
                    pTransaction.Rollback();
                }
            }

            return result;
        }
        #endregion

        #region Update
        public static OperationResult Update(DataBase pDataBase, Transaction pTransaction, DataFieldCollection pValues)
        {
            bool localTransaction = pTransaction == null;
            UpdateCommand command;
            OperationResult result = new OperationResult(TableDefinitions.ScheduledHoursxTpsActionTd.TableName, "ScheduledHoursxTpsAction");

            ValidateUpdate(pValues, result, pDataBase);

            if (result.IsValid)
            {
                try
                {
                    if (localTransaction)
                    {
                        result.Trace("ScheduledHoursxTpsActionDo: Transação local, instanciando banco...");
                        pTransaction = new Transaction(pDataBase);
                    }

                    command = new UpdateCommand(TableDefinitions.ScheduledHoursxTpsActionTd.TableName);

                    result.Trace("ScheduledHoursxTpsActionDo: Adicionando campos ao objeto de update");
                    foreach (DataField column in pValues.Keys)
                    {
                        // Only the hour ID is kept out of the SET list; the action ID and sequence
                        // number, if present, are written back with the values also used in the
                        // condition.
                        if (column != TableDefinitions.ScheduledHoursxTpsActionTd._SHO_ID)
                        {
                            command.Fields.Add(column.Name, pValues[column], (ItemType)column.DBType);
                        }
                    }

                    // With columns named A, B and C this yields "WHERE A = <<A AND B = <<B AND C =
                    // <<C", so one row is picked by the three-part key; each placeholder name
                    // matches a Conditions entry added below.
                    command.Condition = string.Format("WHERE {0} = <<{0} AND {1} = <<{1} AND {2} = <<{2}", TableDefinitions.ScheduledHoursxTpsActionTd._SHO_ID.Name, TableDefinitions.ScheduledHoursxTpsActionTd._TPSA_ID.Name, TableDefinitions.ScheduledHoursxTpsActionTd._TPSASHO_SEQNBR.Name);
                    // The three Conditions entries supply the values for the placeholders, read
                    // from the same collection the validation checked.
                    command.Conditions.Add(TableDefinitions.ScheduledHoursxTpsActionTd._SHO_ID.Name, pValues[TableDefinitions.ScheduledHoursxTpsActionTd._SHO_ID]);
					command.Conditions.Add(TableDefinitions.ScheduledHoursxTpsActionTd._TPSA_ID.Name, pValues[TableDefinitions.ScheduledHoursxTpsActionTd._TPSA_ID]);
					command.Conditions.Add(TableDefinitions.ScheduledHoursxTpsActionTd._TPSASHO_SEQNBR.Name, pValues[TableDefinitions.ScheduledHoursxTpsActionTd._TPSASHO_SEQNBR]);

                    result.Trace("ScheduledHoursxTpsActionDo: Executando o Update");
                    command.Execute(pTransaction);

                    // Committed inside the try, so a failing Commit falls into the catch and is
                    // rolled back.
                    if (localTransaction && result.IsValid)
                    {
                        result.Trace("ScheduledHoursxTpsActionDo: Update finalizado, executando commit");
                        pTransaction.Commit();
                    }
                }
                catch (Exception exception)
                {
                    // The exception is kept on the result, and a locally owned transaction is
                    // rolled back; a caller's transaction is left for the caller to undo.
                    result.OperationException = new SerializableException(exception);
                    if (localTransaction && pTransaction != null)
                    {
                        result.Trace("ScheduledHoursxTpsActionDo: Update realizado com erros, executando rollback");
                        pTransaction.Rollback();
                    }
                }
            }
            return result;
        }
        #endregion
    }
}
