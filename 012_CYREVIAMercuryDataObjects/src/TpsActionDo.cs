/*
 * Persists TPS action rows, which hold an ID and a description. Insert and Update each validate
 * the DataFieldCollection into an OperationResult, turn its pairs into an InsertCommand or
 * UpdateCommand and execute it in a Transaction. Only a transaction opened here because none was
 * passed is committed or rolled back here. Errors from the database are captured on the result, so
 * callers check the returned OperationResult instead of catching.
 */
using System;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects
{
    public static class TpsActionDo
    {
        #region Validacao
        /// <summary>
        /// Checks field types, then requires both the ID and the description even if conversion
        /// already failed, so both error kinds can appear together.
        /// </summary>
        private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult)
        {
            //Valida o tipo dos campos
            GenericDataObject.ValidateConversion(pValues, pResult);

            GenericDataObject.ValidateRequired(TableDefinitions.TpsActionTd._TPSA_ID, pValues, pResult);
            GenericDataObject.ValidateRequired(TableDefinitions.TpsActionTd._TPSA_DESC, pValues, pResult);
        }

        /// <summary>
        /// The two required fields are checked only once conversion has passed.
        /// </summary>
        private static void ValidateUpdate(DataFieldCollection pValues, OperationResult pResult, DataBase pDataBase)
        {
            //Valida o tipo dos campos
            GenericDataObject.ValidateConversion(pValues, pResult);

            //Valida a obrigatoriedade dos campos
            if (pResult.IsValid)
            {
                // The ID must be present because Update uses it as the match key.
                GenericDataObject.ValidateRequired(TableDefinitions.TpsActionTd._TPSA_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.TpsActionTd._TPSA_DESC, pValues, pResult);
            }
        }
        #endregion

        #region Insert
        /// <summary>
        /// Opens a DataBase from the connection info; a null one makes the following overload throw
        /// DataBase_CannotBeNull.
        /// </summary>
        public static OperationResult Insert(DataFieldCollection pValues, ConnectionInfo pInfo)
        {
            return Insert(Instance.CreateDatabase(pInfo), pValues);
        }
        /// <summary>
        /// Delegates with no transaction, so the core Insert creates, commits or rolls back its
        /// own.
        /// </summary>
        public static OperationResult Insert(DataBase pDataBase, DataFieldCollection pValues)
        {
            if (pDataBase != null)
                return Insert(pDataBase, null, pValues);
            else
                throw new Exception(ErrorCodes.DataBase_CannotBeNull);
        }
        /// <summary>
        /// Delegates with the caller's transaction and no database; finishing the transaction stays
        /// with the caller.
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
            // Ownership flag: true when no transaction was supplied, which is the only case where
            // commit or rollback runs here.
            bool localTransaction = pTransaction == null;
            InsertCommand command;
            OperationResult result = new OperationResult(TableDefinitions.TpsActionTd.TableName, TableDefinitions.TpsActionTd.TableName);

            ValidateInsert(pValues, result);

            if (result.IsValid)
            {
                try
                {
                    if (localTransaction)
                    {
                        result.Trace("TpsActionDo: Transação local, instanciando banco...");
                        // If creating the transaction throws, pTransaction remains null and the
                        // finishing block is skipped.
                        pTransaction = new Transaction(pDataBase);
                    }

                    command = new InsertCommand(TableDefinitions.TpsActionTd.TableName);

                    result.Trace("TpsActionDo: Adicionando campos ao objeto de insert");
                    // All supplied fields, ID included, become insert columns, each typed through
                    // its DBType cast to ItemType.
                    foreach (DataField column in pValues.Keys)
                    {
                        command.Fields.Add(column.Name, pValues[column], (ItemType)column.DBType);
                    }

                    result.Trace("TpsActionDo: Executando o Insert");
                    command.Execute(pTransaction);
                }
                catch (Exception exception)
                {
                    // Wrapping the exception keeps Insert from throwing on database errors.
                    result.OperationException = new SerializableException(exception);
                }
            }

            // The transaction is finished outside the try so that both success and recorded
            // failure reach commit or rollback.
            if (localTransaction && pTransaction != null)
            {
                // IsValid, read after any exception was stored, decides between Commit and
                // Rollback.
                if (result.IsValid)
                {
                    result.Trace("TpsActionDo: Insert finalizado, executando commit");
                    pTransaction.Commit();
                }
                else
                {
                    result.Trace("TpsActionDo: Insert realizado com erros, executando rollback");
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
            OperationResult result = new OperationResult(TableDefinitions.TpsActionTd.TableName, "TpsAction");

            ValidateUpdate(pValues, result, pDataBase);

            if (result.IsValid)
            {
                try
                {
                    if (localTransaction)
                    {
                        result.Trace("TpsActionDo: Transação local, instanciando banco...");
                        pTransaction = new Transaction(pDataBase);
                    }

                    command = new UpdateCommand(TableDefinitions.TpsActionTd.TableName);

                    result.Trace("TpsActionDo: Adicionando campos ao objeto de update");
                    foreach (DataField column in pValues.Keys)
                    {
                        // The ID is not updated; it only identifies the row through the condition
                        // below.
                        if (column != TableDefinitions.TpsActionTd._TPSA_ID)
                        {
                            command.Fields.Add(column.Name, pValues[column], (ItemType)column.DBType);
                        }
                    }

                    // For a column named ID this produces "WHERE ID = <<ID", and the Conditions
                    // entry under the same name supplies the ID's value.
                    command.Condition = string.Format("WHERE {0} = <<{0}", TableDefinitions.TpsActionTd._TPSA_ID.Name);
                    command.Conditions.Add(TableDefinitions.TpsActionTd._TPSA_ID.Name, pValues[TableDefinitions.TpsActionTd._TPSA_ID]);

                    result.Trace("TpsActionDo: Executando o Update");
                    command.Execute(pTransaction);

                    // Committing inside the try lets a failure during Commit reach the catch and
                    // be rolled back.
                    if (localTransaction && result.IsValid)
                    {
                        result.Trace("TpsActionDo: Update finalizado, executando commit");
                        pTransaction.Commit();
                    }
                }
                catch (Exception exception)
                {
                    // The error is recorded, and only a transaction this call opened is rolled
                    // back.
                    result.OperationException = new SerializableException(exception);
                    if (localTransaction && pTransaction != null)
                    {
                        result.Trace("TpsActionDo: Update realizado com erros, executando rollback");
                        pTransaction.Rollback();
                    }
                }
            }
            return result;
        }
        #endregion
    }
}
