using System;
using System.Runtime.Serialization.Formatters.Binary;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Static data object for the link between a scheduled slot and an action type. It holds a
    /// sequence number, a maximum quantity and a registered quantity.
    /// </summary>
    public static partial class DataScheduledHoursxTpsActionDo
    {
        #region private methods
        /// <summary>
        /// Insert requires the composite key (slot id, action type id, sequence number), both
        /// quantity fields, status and the audit fields. Required checks run even after a
        /// conversion error.
        /// </summary>
        private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);
            //Campos obrigatórios da tabela.
            GenericDataObject.ValidateRequired(DataScheduledHoursxTpsActionTd._DSH_ID, pValues, pResult);
            GenericDataObject.ValidateRequired(DataScheduledHoursxTpsActionTd._TPSA_ID, pValues, pResult);
            GenericDataObject.ValidateRequired(DataScheduledHoursxTpsActionTd._DSHTPSA_SEQNBR, pValues, pResult);
            GenericDataObject.ValidateRequired(DataScheduledHoursxTpsActionTd._DSHTPSA_QTYMAX, pValues, pResult);
            GenericDataObject.ValidateRequired(DataScheduledHoursxTpsActionTd._DSHTPSA_QTYCAD, pValues, pResult);
            GenericDataObject.ValidateRequired(DataScheduledHoursxTpsActionTd._DSHTPSA_STATUS, pValues, pResult);
            GenericDataObject.ValidateRequired(DataScheduledHoursxTpsActionTd._DSHTPSA_REGDATE, pValues, pResult);
            GenericDataObject.ValidateRequired(DataScheduledHoursxTpsActionTd._DSHTPSA_REGUSER, pValues, pResult);
        }
        /// <summary>
        /// Update requires all three key parts, since they form the WHERE clause, plus status and
        /// the audit fields. The quantity fields are optional, so an update that leaves them out
        /// keeps the stored values.
        /// </summary>
        private static void ValidateUpdate(DataFieldCollection pValues, OperationResult pResult, DataBase pDataBase)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);
            if (pResult.IsValid)
            {
                //Campos obrigatórios da tabela.
                GenericDataObject.ValidateRequired(DataScheduledHoursxTpsActionTd._DSH_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(DataScheduledHoursxTpsActionTd._TPSA_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(DataScheduledHoursxTpsActionTd._DSHTPSA_SEQNBR, pValues, pResult);
                GenericDataObject.ValidateRequired(DataScheduledHoursxTpsActionTd._DSHTPSA_STATUS, pValues, pResult);
                GenericDataObject.ValidateRequired(DataScheduledHoursxTpsActionTd._DSHTPSA_REGDATE, pValues, pResult);
                GenericDataObject.ValidateRequired(DataScheduledHoursxTpsActionTd._DSHTPSA_REGUSER, pValues, pResult);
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
            // The database is created from the connection info, and the insert owns its
            // transaction.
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
                return Insert((DataBase)null, pTransaction, pValues);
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
            // A null transaction means this method creates, commits and rolls back its own
            // transaction. A caller's transaction is never finished here.
            bool isLocalTransaction = pTransaction == null;
            InsertCommand objCommand;
            OperationResult operationResult = new OperationResult(DataScheduledHoursxTpsActionTd.TableName, DataScheduledHoursxTpsActionTd.TableName);
            ValidateInsert(pValues, operationResult);
            //Só continua se não ha erro
            if (operationResult.IsValid)
            {
                try
                {
                    //Cria a transação caso seja a primeira a ser executada 
                    if (isLocalTransaction)
                    {
                        operationResult.Trace("DataScheduledHoursxTpsActionDo: Transação local, instanciando banco...");
                        // This needs a non-null pDataBase. A direct call with both arguments null
                        // fails at this line, and the exception is captured on the result.
                        pTransaction = new Transaction(pDataBase);
                    }
                    //Monta o comando do insert
                    objCommand = new InsertCommand(DataScheduledHoursxTpsActionTd.TableName);
                    operationResult.Trace("DataScheduledHoursxTpsActionDo: Adicionando campos ao objeto de insert");
                    // Every supplied field is inserted as given, so the caller controls the full
                    // column list.
                    foreach (DataField textField in pValues.Keys)
                    {
                        objCommand.Fields.Add(textField.Name, pValues[textField], (ItemType)textField.DBType);
                    }
                    operationResult.Trace("DataScheduledHoursxTpsActionDo: Executando o Insert");
                    //Executa o comando.
                    objCommand.Execute(pTransaction);
                }
                catch (Exception e)
                {
                    // The exception is stored instead of rethrown. IsValid then reads false and
                    // the local transaction is rolled back.
                    operationResult.OperationException = new SerializableException(e);
                }

            }
            //Verifica se foi feito o commit ou o rollback na transação só se ela foi criada dentro do método
            if (isLocalTransaction && pTransaction != null)
            {
                if (operationResult.IsValid)
                {
                    operationResult.Trace("DataScheduledHoursxTpsActionDo: Insert finalizado, executando commit");
                    pTransaction.Commit();
                }
                else
                {
                    operationResult.Trace("DataScheduledHoursxTpsActionDo: Insert realizado com erros, executando rollback");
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
            OperationResult operationResult = new OperationResult(DataScheduledHoursxTpsActionTd.TableName, "DataScheduledHoursxTpsAction");
            ValidateUpdate(pValues, operationResult, pDataBase);
            //Só continua se não ha erro
            if (operationResult.IsValid)
            {
                try
                {
                    //Cria a transação caso seja a primeira a ser executada 
                    if (isLocalTransaction)
                    {
                        operationResult.Trace("DataScheduledHoursxTpsActionDo: Transação local, instanciando banco...");
                        pTransaction = new Transaction(pDataBase);
                    }
                    //Monta o comando do update
                    objCommand = new UpdateCommand(DataScheduledHoursxTpsActionTd.TableName);
                    operationResult.Trace("DataScheduledHoursxTpsActionDo: Adicionando campos ao objeto de update");
                    foreach (DataField field in pValues.Keys)
                    {
                        // None of the three key columns goes into SET. A row's key cannot be
                        // changed through this method; changing it needs a delete and an insert.
                        if (field != DataScheduledHoursxTpsActionTd._DSHTPSA_SEQNBR && field != DataScheduledHoursxTpsActionTd._DSH_ID && field != DataScheduledHoursxTpsActionTd._TPSA_ID)
                        { objCommand.Fields.Add(field.Name, pValues[field], (ItemType)field.DBType); }
                    }
                    // Each "<<name" placeholder must have a matching Conditions entry added below,
                    // or the command cannot bind that value.
                    objCommand.Condition = string.Format("WHERE {0} = <<{0} AND {1} = <<{1} AND {2} = <<{2}", DataScheduledHoursxTpsActionTd._DSHTPSA_SEQNBR.Name, DataScheduledHoursxTpsActionTd._DSH_ID.Name, DataScheduledHoursxTpsActionTd._TPSA_ID.Name);
                    objCommand.Conditions.Add(DataScheduledHoursxTpsActionTd._DSHTPSA_SEQNBR.Name, pValues[DataScheduledHoursxTpsActionTd._DSHTPSA_SEQNBR]);
                    objCommand.Conditions.Add(DataScheduledHoursxTpsActionTd._DSH_ID.Name, pValues[DataScheduledHoursxTpsActionTd._DSH_ID]);
                    objCommand.Conditions.Add(DataScheduledHoursxTpsActionTd._TPSA_ID.Name, pValues[DataScheduledHoursxTpsActionTd._TPSA_ID]);
                    operationResult.Trace("DataScheduledHoursxTpsActionDo: Executando o Update");
                    //Executa o comando.
                    objCommand.Execute(pTransaction);
                    //Verifica se foi feito o commit ou o rollback na transação só se ela foi criada dentro do método
                    if (isLocalTransaction && operationResult.IsValid)
                    {
                        operationResult.Trace("DataScheduledHoursxTpsActionDo: Update finalizado, executando commit");
                        pTransaction.Commit();
                    }
                }
                catch (Exception e)
                {
                    operationResult.OperationException = new SerializableException(e);
                    if (isLocalTransaction && pTransaction != null)
                    {
                        operationResult.Trace("DataScheduledHoursxTpsActionDo: Update realizado com erros, executando rollback");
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
