using System;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Data access for schedule groups, following the same transaction rules as the
    /// schedule-to-user link table.
    /// </summary>
    public static class ScheduledHoursGroupDo
    {
        #region ValidateMethod

        private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult)
        {

            GenericDataObject.ValidateConversion(pValues, pResult);

            // The key is required on insert because no sequence is drawn here.
            GenericDataObject.ValidateRequired(TableDefinitions.ScheduledHoursGroupTd._SHOG_ID, pValues, pResult);
            GenericDataObject.ValidateRequired(TableDefinitions.ScheduledHoursGroupTd._SHOG_DESC, pValues, pResult);
            GenericDataObject.ValidateRequired(TableDefinitions.ScheduledHoursGroupTd._SHOG_STATUS, pValues, pResult);
            GenericDataObject.ValidateRequired(TableDefinitions.ScheduledHoursGroupTd._SHOG_REGDATE, pValues, pResult);
            GenericDataObject.ValidateRequired(TableDefinitions.ScheduledHoursGroupTd._SHOG_REGUSER, pValues, pResult);

        }

        /// <summary>
        /// Description and status are optional on update, so a partial update is allowed, but the
        /// registration date and user must always be sent; pDataBase is not used.
        /// </summary>
        private static void ValidateUpdate(DataFieldCollection pValues, OperationResult pResult, DataBase pDataBase)
        {

            GenericDataObject.ValidateConversion(pValues, pResult);
            if (pResult.IsValid)
            {
                GenericDataObject.ValidateRequired(TableDefinitions.ScheduledHoursGroupTd._SHOG_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.ScheduledHoursGroupTd._SHOG_REGDATE, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.ScheduledHoursGroupTd._SHOG_REGUSER, pValues, pResult);
            }

        }

        #endregion

        #region Insert

        // Insere um objeto no banco de dados
        public static OperationResult Insert(DataFieldCollection pValues, ConnectionInfo pInfo)
        {
            return ScheduledHoursGroupDo.Insert(Instance.CreateDatabase(pInfo), pValues);
        }

        // Insere um objeto no banco de dados
        public static OperationResult Insert(DataBase pDataBase, DataFieldCollection pValues)
        {
            if (pDataBase == null) throw new Exception(ErrorCodes.DataBase_CannotBeNull);
            return Insert(pDataBase, null, pValues);
        }

        // Insere em uma transação
        // Use em uma transação para executar o comando na transação atual
        public static OperationResult Insert(Transaction pTransaction, DataFieldCollection pValues)
        {
            if (pTransaction == null) throw new Exception(ErrorCodes.Transaction_CannotBeNull);
            return Insert(null, pTransaction, pValues);
        }

        // Insere em uma transação (se passada em pTransacition)
        public static OperationResult Insert(DataBase pDataBase, Transaction pTransaction, DataFieldCollection pValues)
        {
            // A null transaction means a local one is created and closed here.
            bool lNewTransaction = pTransaction == null;

            OperationResult lRes = new OperationResult(TableDefinitions.ScheduledHoursGroupTd.TableName,
                TableDefinitions.ScheduledHoursGroupTd.TableName);

            ValidateInsert(pValues, lRes);

            if (lRes.IsValid)
            {
                try
                {
                    // verifica se está usando uma transação externa
                    if (lNewTransaction)
                    {
                        lRes.Trace("ScheduledHoursGroupDo: Transação local, instanciando banco...");

                        // cria uma nova transação
                        pTransaction = new Transaction(pDataBase);
                    }

                    // Cria o comando de insert
                    InsertCommand lComm = new InsertCommand(TableDefinitions.ScheduledHoursGroupTd.TableName);

                    lRes.Trace("ScheduledHoursGroupDo: Adicionando campos ao objeto de insert");

                    // pega os campos no BD
                    foreach (DataField lField in pValues.Keys)
                    {
                        // inclui um parâmetro para cada campo
                        lComm.Fields.Add(lField.Name, pValues[lField], (ItemType)lField.DBType);
                    }


                    lRes.Trace("ScheduledHoursGroupDo: Executando o Insert");

                    // executa o comando
                    lComm.Execute(pTransaction);

                }
                catch (Exception ex)
                {
                    lRes.OperationException = new SerializableException(ex);
                }
            }

            // This also runs when validation failed, in which case the local transaction was never
            // created and there is nothing to commit or roll back.
            if (lNewTransaction && pTransaction != null)
            {
                // se não deu nenhum erro executa o commit
                if (lRes.IsValid)
                {
                    lRes.Trace("ScheduledHoursGroupDo: Insert finalizado, executando commit");
                    pTransaction.Commit();
                }
                else
                {
                    lRes.Trace("ScheduledHoursGroupDo: Insert realizado com erros, executando rollback");
                    // se não executa rollback
                    pTransaction.Rollback();
                }

            }

            return lRes;

        }

        #endregion

        #region Update

        // Update em uma transação
        public static OperationResult Update(DataBase pDataBase, Transaction pTransaction, DataFieldCollection pValues)
        {
            bool lNewTransaction = pTransaction == null;

            OperationResult lRes = new OperationResult(TableDefinitions.ScheduledHoursGroupTd.TableName, "ScheduledHoursGroup");

            ValidateUpdate(pValues, lRes, pDataBase);

            if (lRes.IsValid)
            {
                try
                {
                    // verifica se está usando uma transação externa
                    if (lNewTransaction)
                    {
                        lRes.Trace("ScheduledHoursGroupDo: Transação local, instanciando banco...");

                        // cria uma nova transação
                        pTransaction = new Transaction(pDataBase);
                    }

                    // Cria o comando de update
                    UpdateCommand lComm = new UpdateCommand(TableDefinitions.ScheduledHoursGroupTd.TableName);

                    lRes.Trace("ScheduledHoursGroupDo: Adicionando campos ao objeto de update");

                    // pega os campos no BD
                    foreach (DataField lField in pValues.Keys)
                    {
                        // Only non-key fields go to SET, so the _SHOG_ID key identifies the row
                        // and is never changed.
                        if (lField != TableDefinitions.ScheduledHoursGroupTd._SHOG_ID)
                        {
                            // inclui um parâmetro para cada campo
                            lComm.Fields.Add(lField.Name, pValues[lField], (ItemType)lField.DBType);
                        }
                    }
                    // Gera a clausula Where
                    lComm.Condition = string.Format("WHERE {0} = <<{0}", TableDefinitions.ScheduledHoursGroupTd._SHOG_ID.Name);
                    // Adiciona as Condições
                    lComm.Conditions.Add(TableDefinitions.ScheduledHoursGroupTd._SHOG_ID.Name, pValues[TableDefinitions.ScheduledHoursGroupTd._SHOG_ID]);

                    lRes.Trace("ScheduledHoursGroupDo: Executando o Update");

                    // executa o comando
                    lComm.Execute(pTransaction);

                    // A failed local update is rolled back in the catch below.
                    if (lNewTransaction && lRes.IsValid)
                    {
                        lRes.Trace("ScheduledHoursGroupDo: Update finalizado, executando commit");

                        pTransaction.Commit();
                    }

                }
                catch (Exception ex)
                {
                    lRes.OperationException = new SerializableException(ex);
                    if (lNewTransaction && pTransaction != null)
                        pTransaction.Rollback();
                }
            }

            return lRes;

        }

        #endregion
    }
}
