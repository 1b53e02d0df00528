using System;
using System.Runtime.Serialization.Formatters.Binary;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Static data object for the users assigned to a scheduled slot. Each row has its own key,
    /// DSHU_ID, and refers to a slot through DSH_ID.
    /// </summary>
    public static class DatascheduleHoursxUsersDo
    {
        #region private methods
        /// <summary>
        /// Insert requires the row key, the slot id, status and the audit fields. Conversion errors
        /// and missing fields are collected into the same result.
        /// </summary>
        private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);
            //Campos obrigatórios da tabela.
            GenericDataObject.ValidateRequired(DatascheduleHoursxUsersTd._DSHU_ID, pValues, pResult);
            GenericDataObject.ValidateRequired(DatascheduleHoursxUsersTd._DSH_ID, pValues, pResult);
            GenericDataObject.ValidateRequired(DatascheduleHoursxUsersTd._DSHU_STATUS, pValues, pResult);
            GenericDataObject.ValidateRequired(DatascheduleHoursxUsersTd._DSHU_REGDATE, pValues, pResult);
            GenericDataObject.ValidateRequired(DatascheduleHoursxUsersTd._DSHU_REGUSER, pValues, pResult);
        }
        /// <summary>
        /// Update requires the row key for the WHERE clause, plus status and audit fields. The slot
        /// id is optional, and when supplied it is written, so it can move the assignment to
        /// another slot.
        /// </summary>
        private static void ValidateUpdate(DataFieldCollection pValues, OperationResult pResult, DataBase pDataBase)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);
            // A conversion failure stops the required checks, so only conversion errors are
            // reported.
            if (pResult.IsValid)
            {
                //Campos obrigatórios da tabela.
                GenericDataObject.ValidateRequired(DatascheduleHoursxUsersTd._DSHU_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(DatascheduleHoursxUsersTd._DSHU_STATUS, pValues, pResult);
                GenericDataObject.ValidateRequired(DatascheduleHoursxUsersTd._DSHU_REGDATE, pValues, pResult);
                GenericDataObject.ValidateRequired(DatascheduleHoursxUsersTd._DSHU_REGUSER, pValues, pResult);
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
            // A new database is built from the connection info, and the insert then runs in its
            // own transaction.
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
            // Whoever creates the transaction finishes it. A transaction passed in stays open
            // after this call.
            bool isLocalTransaction = pTransaction == null;
            InsertCommand objCommand;
            OperationResult operationResult = new OperationResult(DatascheduleHoursxUsersTd.TableName, DatascheduleHoursxUsersTd.TableName);
            ValidateInsert(pValues, operationResult);
            //Só continua se não ha erro
            if (operationResult.IsValid)
            {
                try
                {
                    //Cria a transação caso seja a primeira a ser executada 
                    if (isLocalTransaction)
                    {
                        operationResult.Trace("DatascheduleHoursxUsersDo: Transação local, instanciando banco...");
                        // A local transaction needs pDataBase. Through the public overloads it is
                        // non-null whenever pTransaction is null.
                        pTransaction = new Transaction(pDataBase);
                    }
                    //Monta o comando do insert
                    objCommand = new InsertCommand(DatascheduleHoursxUsersTd.TableName);
                    operationResult.Trace("DatascheduleHoursxUsersDo: Adicionando campos ao objeto de insert");
                    foreach (DataField textField in pValues.Keys)
                    {
                        objCommand.Fields.Add(textField.Name, pValues[textField], (ItemType)textField.DBType);
                    }
                    operationResult.Trace("DatascheduleHoursxUsersDo: Executando o Insert");
                    //Executa o comando.
                    objCommand.Execute(pTransaction);
                }
                catch (Exception e)
                {
                    // The exception is kept on the result. IsValid becomes false, which selects
                    // the rollback branch below.
                    operationResult.OperationException = new SerializableException(e);
                }

            }
            //Verifica se foi feito o commit ou o rollback na transação só se ela foi criada dentro do método
            if (isLocalTransaction && pTransaction != null)
            {
                if (operationResult.IsValid)
                {
                    operationResult.Trace("DatascheduleHoursxUsersDo: Insert finalizado, executando commit");
                    pTransaction.Commit();
                }
                else
                {
                    operationResult.Trace("DatascheduleHoursxUsersDo: Insert realizado com erros, executando rollback");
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
            OperationResult operationResult = new OperationResult(DatascheduleHoursxUsersTd.TableName, "DatascheduleHoursxUsers");
            ValidateUpdate(pValues, operationResult, pDataBase);
            //Só continua se não ha erro
            if (operationResult.IsValid)
            {
                try
                {
                    //Cria a transação caso seja a primeira a ser executada 
                    if (isLocalTransaction)
                    {
                        operationResult.Trace("DatascheduleHoursxUsersDo: Transação local, instanciando banco...");
                        pTransaction = new Transaction(pDataBase);
                    }
                    //Monta o comando do update
                    objCommand = new UpdateCommand(DatascheduleHoursxUsersTd.TableName);
                    operationResult.Trace("DatascheduleHoursxUsersDo: Adicionando campos ao objeto de update");
                    foreach (DataField field in pValues.Keys)
                    {
                        // The row key is left out of SET because it selects the row. DSH_ID is not
                        // excluded and gets updated if present.
                        if (field != DatascheduleHoursxUsersTd._DSHU_ID)
                        { objCommand.Fields.Add(field.Name, pValues[field], (ItemType)field.DBType); }
                    }
                    // The placeholder name must equal the Conditions key added next for the value
                    // to bind.
                    objCommand.Condition = string.Format("WHERE {0} = <<{0}", DatascheduleHoursxUsersTd._DSHU_ID.Name);
                    objCommand.Conditions.Add(DatascheduleHoursxUsersTd._DSHU_ID.Name, pValues[DatascheduleHoursxUsersTd._DSHU_ID]);
                    operationResult.Trace("DatascheduleHoursxUsersDo: Executando o Update");
                    //Executa o comando.
                    objCommand.Execute(pTransaction);
                    //Verifica se foi feito o commit ou o rollback na transação só se ela foi criada dentro do método
                    if (isLocalTransaction && operationResult.IsValid)
                    {
                        operationResult.Trace("DatascheduleHoursxUsersDo: Update finalizado, executando commit");
                        pTransaction.Commit();
                    }
                }
                catch (Exception e)
                {
                    operationResult.OperationException = new SerializableException(e);
                    if (isLocalTransaction && pTransaction != null)
                    {
                        operationResult.Trace("DatascheduleHoursxUsersDo: Update realizado com erros, executando rollback");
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
