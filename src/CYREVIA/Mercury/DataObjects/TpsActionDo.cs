using System;
using CYREVIA.Framework;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Data-access class for action-type records. It runs generic insert and update commands inside
    /// a transaction that it either owns or takes from the caller.
    /// </summary>
    public static class TpsActionDo
    {
        #region Validations
        /// <summary>
        /// Faz validação dos campos que serão inseridos
        /// </summary>
        /// <param name="pValues">Coleção com campo e valor a serem inseridos</param>
        /// <param name="pResult">Objeto de resultado da operação</param>
        private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult)
        {
            // Unlike the other validation methods, the required checks here run even when
            // conversion fails, so one bad field can report several errors.
            GenericDataObject.ValidateConversion(pValues, pResult);
            GenericDataObject.ValidateRequired(TableDefinitions.TpsActionTd._TPSA_ID, pValues, pResult);
            GenericDataObject.ValidateRequired(TableDefinitions.TpsActionTd._TPSA_DESC, pValues, pResult);
        }
        /// <summary>
        /// Faz validação dos campos que serão atualizados
        /// </summary>
        /// <param name="pValues">Coleção com campo e valor a serem atualizados</param>
        /// <param name="pResult">Objeto de resultado da operação</param>
        /// <param name="pDataBase">Objeto de conexão com o banco</param>
        private static void ValidateUpdate(DataFieldCollection pValues, OperationResult pResult, DataBase pDataBase)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);

            if (pResult.IsValid)
            {
                GenericDataObject.ValidateRequired(TableDefinitions.TpsActionTd._TPSA_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.TpsActionTd._TPSA_DESC, pValues, pResult);
            }
        }
        #endregion
        #region DMLs
        /// <summary>
        /// Insere um novo registro no banco de dados usando uma conexão nova
        /// </summary>
        /// <param name="pValues">Coleção com campo e valor a ser inserido</param>
        /// <param name="pInfo">Informações de conexão</param>
        /// <returns>OperationResult em caso de problema de negócio e Exception em caso de problema no Framework/Banco de Dados</returns>
        public static OperationResult Insert(DataFieldCollection pValues, ConnectionInfo pInfo)
        {
            return Insert(Instance.CreateDatabase(pInfo), pValues);
        }
        /// <summary>
        /// Insere um novo registro no banco de dados usando a conexão informada
        /// </summary>
        /// <param name="pDataBase">Objeto de conexão com o banco</param>
        /// <param name="pValues">Coleção com campo e valor a ser inserido</param>
        /// <returns>OperationResult em caso de problema de negócio e Exception em caso de problema no Framework/Banco de Dados</returns>
        public static OperationResult Insert(DataBase pDataBase, DataFieldCollection pValues)
        {
            // A null database is rejected by throwing an exception; this does not go into the
            // result.
            if (pDataBase != null) return Insert(pDataBase, null, pValues);
            else throw new Exception(ErrorCodes.DataBase_CannotBeNull);
        }
        /// <summary>
        /// Insere um novo registro no banco de dados usando a transação informada
        /// </summary>
        /// <param name="pTransaction">Objeto de transação com o banco</param>
        /// <param name="pValues">Coleção com campo e valor a ser inserido</param>
        /// <returns>OperationResult em caso de problema de negócio e Exception em caso de problema no Framework/Banco de Dados</returns>
        public static OperationResult Insert(Transaction pTransaction, DataFieldCollection pValues)
        {
            if (pTransaction != null) return Insert(null, pTransaction, pValues);
            else throw new Exception(ErrorCodes.Transaction_CannotBeNull);
        }
        /// <summary>
        /// Insere um novo registro no banco de dados usando a conexão e a transação caso ela seja informada
        /// </summary>
        /// <param name="pDataBase">Objeto de conexão com o banco</param>
        /// <param name="pTransaction">Objeto de transação com o banco</param>
        /// <param name="pValues">Coleção com campo e valor a ser inserido</param>
        /// <returns>OperationResult em caso de problema de negócio e Exception em caso de problema no Framework/Banco de Dados</returns>
        public static OperationResult Insert(DataBase pDataBase, Transaction pTransaction, DataFieldCollection pValues)
        {
            // A transaction is created, and later committed or rolled back, only when the caller
            // passed none; a caller's transaction is never ended here.
            bool hasToRollback = (pTransaction == null);

            InsertCommand insertCommand;
            OperationResult result = new OperationResult(TableDefinitions.TpsActionTd.TableName, TableDefinitions.TpsActionTd.TableName);

            ValidateInsert(pValues, result);

            if (result.IsValid)
            {
                try
                {
                    if (hasToRollback)
                    {
                        result.Trace("TpsActionDo: Transação local, instanciando banco...");
                        // Created inside the try block, so a failure to open it is recorded in the
                        // result and no commit or rollback is attempted.
                        pTransaction = new Transaction(pDataBase);
                    }

                    insertCommand = new InsertCommand(TableDefinitions.TpsActionTd.TableName);

                    result.Trace("TpsActionDo: Adicionando campos ao objeto de insert");
                    // Every supplied field is inserted as given, the id included, so the caller
                    // has to provide the key.
                    foreach (DataField pField in pValues.Keys)
                    {
                        insertCommand.Fields.Add(pField.Name, pValues[pField], (ItemType)pField.DBType);
                    }

                    result.Trace("TpsActionDo: Executando o Insert");
                    insertCommand.Execute(pTransaction);
                }
                catch (Exception ex)
                {
                    result.OperationException = new SerializableException(ex);
                }
            }

            // This check runs outside the try block, so an exception from Commit or Rollback
            // reaches the caller.
            if (hasToRollback && pTransaction != null)
            {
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
        /// <summary>
        /// Atualiza um registro no banco de dados usando a conexão e a transação caso ela seja informada
        /// </summary>
        /// <param name="pTransaction">Objeto de transação com o banco</param>
        /// <param name="pValues">Coleção com campo e valor a ser inserido</param>
        /// <param name="pDataBase">Objeto de conexão com o banco. Caso a transação seja nula, tem que instanciar a conexão</param>
        /// <returns>OperationResult em caso de problema de negócio e Exception em caso de problema no Framework/Banco de Dados</returns>
        public static OperationResult Update(DataBase pDataBase, Transaction pTransaction, DataFieldCollection pValues)
        {
            // Same ownership rule as in Insert: only a transaction created here is committed by
            // this method.
            bool hasToRollback = (pTransaction == null);

            UpdateCommand updateCommand;
            OperationResult result = new OperationResult(TableDefinitions.TpsActionTd.TableName, "TpsAction");

            ValidateUpdate(pValues, result, pDataBase);

            if (result.IsValid)
            {
                try
                {
                    if (hasToRollback)
                    {
                        result.Trace("TpsActionDo: Transação local, instanciando banco...");
                        pTransaction = new Transaction(pDataBase);
                    }

                    updateCommand = new UpdateCommand(TableDefinitions.TpsActionTd.TableName);
                    result.Trace("TpsActionDo: Adicionando campos ao objeto de update");
                    foreach (DataField pField in pValues.Keys)
                    {
                        // The id is left out of the SET list because it is only used in the WHERE
                        // condition below.
                        if (pField != TableDefinitions.TpsActionTd._TPSA_ID)
                        {
                            updateCommand.Fields.Add(pField.Name, pValues[pField], (ItemType)pField.DBType);
                        }
                    }

                    // The clause is written as "WHERE TPSA_ID = <<TPSA_ID"; the << marker refers
                    // to the condition value added next.
                    updateCommand.Condition = string.Format("WHERE {0} = <<{0}", TableDefinitions.TpsActionTd._TPSA_ID.Name);
                    updateCommand.Conditions.Add(TableDefinitions.TpsActionTd._TPSA_ID.Name, pValues[TableDefinitions.TpsActionTd._TPSA_ID]);

                    result.Trace("TpsActionDo: Executando o Update");

                    updateCommand.Execute(pTransaction);

                    // A failed update on a locally created transaction is rolled back in the
                    // catch block; it is only committed on success.
                    if (hasToRollback && result.IsValid)
                    {
                        result.Trace("TpsActionDo: Update finalizado, executando commit");
                        pTransaction.Commit();
                    }
                }
                catch (Exception ex)
                {
                    result.OperationException = new SerializableException(ex);
                    if (hasToRollback && pTransaction != null)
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
