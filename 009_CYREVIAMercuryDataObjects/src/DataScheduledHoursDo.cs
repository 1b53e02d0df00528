using System;
using System.Runtime.Serialization.Formatters.Binary;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Static data object for the scheduled-hours table. Every public call returns an
    /// OperationResult instead of throwing, except the overloads that reject a null database or
    /// transaction.
    /// </summary>
    public static class DataScheduledHoursDo
    {
        #region private methods
        /// <summary>
        /// Insert needs the key, the two reference ids, status and registration audit fields.
        /// Conversion is checked first, but the required checks run even if conversion already
        /// failed, so one result can collect both kinds of error.
        /// </summary>
        private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);
            //Campos obrigatórios da tabela.
            GenericDataObject.ValidateRequired(DataScheduledHoursTd._DSH_ID, pValues, pResult);
            GenericDataObject.ValidateRequired(DataScheduledHoursTd._SHO_ID, pValues, pResult);
            GenericDataObject.ValidateRequired(DataScheduledHoursTd._UT_ID, pValues, pResult);
            GenericDataObject.ValidateRequired(DataScheduledHoursTd._DSH_STATUS, pValues, pResult);
            GenericDataObject.ValidateRequired(DataScheduledHoursTd._DSH_REGDATE, pValues, pResult);
            GenericDataObject.ValidateRequired(DataScheduledHoursTd._DSH_REGUSER, pValues, pResult);
        }
        /// <summary>
        /// Update requires the key because it becomes the WHERE condition, and it requires status
        /// and audit fields. The reference ids are not required, so an update may leave them
        /// untouched. pDataBase is accepted but not used here.
        /// </summary>
        private static void ValidateUpdate(DataFieldCollection pValues, OperationResult pResult, DataBase pDataBase)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);
            // Required checks run only when every value converted, so a conversion error is
            // reported by itself.
            if (pResult.IsValid)
            {
                //Campos obrigatórios da tabela.
                GenericDataObject.ValidateRequired(DataScheduledHoursTd._DSH_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(DataScheduledHoursTd._DSH_STATUS, pValues, pResult);
                GenericDataObject.ValidateRequired(DataScheduledHoursTd._DSH_REGDATE, pValues, pResult);
                GenericDataObject.ValidateRequired(DataScheduledHoursTd._DSH_REGUSER, pValues, pResult);
            }
        }
        #endregion

        #region public methods

        #region Insert


        /// <summary>
        /// É um método insert sobrecarregado que instancia o banco e chama o método insert principal
        /// </summary>
        /// <param name="pInfo">Informações de conexão com o banco</param>
        /// <param name="pValues">Dados a serem incluídos no banco</param>
        /// <returns>OperationResult com informações da operação executada</returns>
        public static OperationResult Insert(DataFieldCollection pValues, ConnectionInfo pInfo)
        {
            // The database is built from the connection info on every call, and the work then runs
            // in a transaction this method owns.
            return Insert(Instance.CreateDatabase(pInfo), pValues);
        }
        /// <summary>
        /// É um método insert sobrecarregado que recebe o banco e chama o método insert principal
        /// </summary>
        /// <param name="pDataBase">DataBase para efetuar a inclusão de dados</param>
        /// <param name="pValues">Dados a serem inclusos no banco</param>
        /// <returns>OperationResult com informações da operação executada</returns>
        public static OperationResult Insert(DataBase pDataBase, DataFieldCollection pValues)
        {
            if(pDataBase!=null)
                return Insert(pDataBase, null, pValues);
            throw new Exception(ErrorCodes.DataBase_CannotBeNull);
        }
        /// <summary>
        /// É um método insert sobrecarregado que recebe a transação e chama o método insert principal
        /// </summary>
        /// <param name="pTransaction">Transação com o banco</param>
        /// <param name="pValues">Dados a serem incluídos</param>
        /// <returns>OperationResult com informações da operação executada</returns>
        public static OperationResult Insert(Transaction pTransaction, DataFieldCollection pValues)
        {
            if(pTransaction != null)
                return Insert(null, pTransaction, pValues);
            throw new Exception(ErrorCodes.Transaction_CannotBeNull);
        }
        /// <summary>
        /// Método principal responsável por todas as chamadas de insert
        /// </summary>
        /// <param name="pDataBase">Banco de dados</param>
        /// <param name="pTransaction">Transação</param>
        /// <param name="pValues">Dados a serem incluídos</param>
        /// <returns>OperationResult com informações da operação executada</returns>
        public static OperationResult Insert(DataBase pDataBase, Transaction pTransaction, DataFieldCollection pValues)
        {
            // A null transaction means this call owns the transaction and must commit or roll it
            // back. A transaction passed in is left open for the caller to finish.
            bool isLocalTransaction = pTransaction == null;
            InsertCommand objCommand;
            OperationResult operationResult = new OperationResult(DataScheduledHoursTd.TableName, DataScheduledHoursTd.TableName);
            ValidateInsert(pValues, operationResult);
            //Só continua se não ha erro
            if (operationResult.IsValid)
            {
                try
                {
                    //Cria a transação caso seja a primeira a ser executada 
                    if (isLocalTransaction)
                    {
                        operationResult.Trace("DataScheduledHoursDo: Transação local, instanciando banco...");
                        // When the transaction is created here, pDataBase must be non-null. That
                        // is only guaranteed through the two-argument overload.
                        pTransaction = new Transaction(pDataBase);
                    }
                    //Monta o comando do insert
                    objCommand = new InsertCommand(DataScheduledHoursTd.TableName);
                    operationResult.Trace("DataScheduledHoursDo: Adicionando campos ao objeto de insert");
                    // Every field in the collection becomes a column, including optional ones, so
                    // any extra field the caller adds goes into the insert as well.
                    foreach (DataField textField in pValues.Keys)
                    {
                        objCommand.Fields.Add(textField.Name, pValues[textField], (ItemType)textField.DBType);
                    }
                    operationResult.Trace("DataScheduledHoursDo: Executando o Insert");
                    //Executa o comando.
                    objCommand.Execute(pTransaction);
                }
                catch (Exception e)
                {
                    // A failure is recorded on the result instead of being thrown. That makes
                    // IsValid false, which leads to the rollback below.
                    operationResult.OperationException = new SerializableException(e);
                }

            }
            //Verifica se foi feito o commit ou o rollback na transação só se ela foi criada dentro do método
            if (isLocalTransaction && pTransaction != null)
            {
                if (operationResult.IsValid)
                {
                    operationResult.Trace("DataScheduledHoursDo: Insert finalizado, executando commit");
                    pTransaction.Commit();
                }
                else
                {
                    operationResult.Trace("DataScheduledHoursDo: Insert realizado com erros, executando rollback");
                    pTransaction.Rollback();
                }
            }
            return operationResult;
        }
        #endregion

        #region Update

        /// <summary>
        /// Método principal responsável por todas as chamadas de update
        /// </summary>
        /// <param name="pDataBase">Banco de dados</param>
        /// <param name="pTransaction">Transação</param>
        /// <param name="pValues">Dados a serem incluídos</param>
        /// <returns>OperationResult com informações da operação executada</returns>
        public static OperationResult Update(DataBase pDataBase, Transaction pTransaction, DataFieldCollection pValues)
        {
            bool isLocalTransaction = pTransaction == null;
            UpdateCommand objCommand;
            OperationResult operationResult = new OperationResult(DataScheduledHoursTd.TableName, "DataScheduledHours");
            ValidateUpdate(pValues, operationResult, pDataBase);
            //Só continua se não ha erro
            if (operationResult.IsValid)
            {
                try
                {
                    //Cria a transação caso seja a primeira a ser executada 
                    if (isLocalTransaction)
                    {
                        operationResult.Trace("DataScheduledHoursDo: Transação local, instanciando banco...");
                        pTransaction = new Transaction(pDataBase);
                    }
                    //Monta o comando do update
                    objCommand = new UpdateCommand(DataScheduledHoursTd.TableName);
                    operationResult.Trace("DataScheduledHoursDo: Adicionando campos ao objeto de update");
                    foreach (DataField field in pValues.Keys)
                    {
                        // The key is left out of the SET list because it identifies the row in the
                        // WHERE clause.
                        if (field != DataScheduledHoursTd._DSH_ID)
                        { objCommand.Fields.Add(field.Name, pValues[field], (ItemType)field.DBType); }
                    }
                    // The "<<name" token is the framework's placeholder for the condition value
                    // added on the next line. The name in the clause must match the Conditions
                    // entry.
                    objCommand.Condition = string.Format("WHERE {0} = <<{0}", DataScheduledHoursTd._DSH_ID.Name);
                    objCommand.Conditions.Add(DataScheduledHoursTd._DSH_ID.Name, pValues[DataScheduledHoursTd._DSH_ID]);
                    operationResult.Trace("DataScheduledHoursDo: Executando o Update");
                    //Executa o comando.
                    objCommand.Execute(pTransaction);
                    //Verifica se foi feito o commit ou o rollback na transação só se ela foi criada dentro do método
                    if (isLocalTransaction && operationResult.IsValid)
                    {
                        operationResult.Trace("DataScheduledHoursDo: Update finalizado, executando commit");
                        pTransaction.Commit();
                    }
                }
                catch (Exception e)
                {
                    operationResult.OperationException = new SerializableException(e);
                    if (isLocalTransaction && pTransaction != null)
                    {
                        operationResult.Trace("DataScheduledHoursDo: Update realizado com erros, executando rollback");
                        pTransaction.Rollback();
                    }
                }            
            }
            return operationResult;
        }
        #endregion
        #endregion
    }
}
