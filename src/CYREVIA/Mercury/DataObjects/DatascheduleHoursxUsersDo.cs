using System;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Data access for the schedule-to-user link table; the update and delete paths locate the row
    /// by its _DSHU_ID field.
    /// </summary>
    public static class DatascheduleHoursxUsersDo
    {

        #region ValidateMethod

        /// <summary>
        /// Every field listed here must be present before an insert, including the key, because
        /// this class never draws the key from a sequence.
        /// </summary>
        private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult)
        {

            GenericDataObject.ValidateConversion(pValues, pResult);

            GenericDataObject.ValidateRequired(TableDefinitions.DatascheduleHoursxUsersTd._DSHU_ID, pValues, pResult);
            GenericDataObject.ValidateRequired(TableDefinitions.DatascheduleHoursxUsersTd._DSH_ID, pValues, pResult);
            GenericDataObject.ValidateRequired(TableDefinitions.DatascheduleHoursxUsersTd._TPSA_ID, pValues, pResult);
            GenericDataObject.ValidateRequired(TableDefinitions.DatascheduleHoursxUsersTd._DSHU_STATUS, pValues, pResult);
            GenericDataObject.ValidateRequired(TableDefinitions.DatascheduleHoursxUsersTd._DSHU_REGDATE, pValues, pResult);
            GenericDataObject.ValidateRequired(TableDefinitions.DatascheduleHoursxUsersTd._DSHU_REGUSER, pValues, pResult);

        }

        /// <summary>
        /// Unlike the insert check, the required fields are checked only when type conversion
        /// passed; the schedule field _DSH_ID is not required here, and pDataBase is not used.
        /// </summary>
        private static void ValidateUpdate(DataFieldCollection pValues, OperationResult pResult, DataBase pDataBase)
        {

            GenericDataObject.ValidateConversion(pValues, pResult);
            if (pResult.IsValid)
            {
                GenericDataObject.ValidateRequired(TableDefinitions.DatascheduleHoursxUsersTd._DSHU_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.DatascheduleHoursxUsersTd._TPSA_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.DatascheduleHoursxUsersTd._DSHU_STATUS, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.DatascheduleHoursxUsersTd._DSHU_REGDATE, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.DatascheduleHoursxUsersTd._DSHU_REGUSER, pValues, pResult);
            }

        }

        #endregion

        #region Insert

        // Insere um objeto no banco de dados
        public static OperationResult Insert(DataFieldCollection pValues, ConnectionInfo pInfo)
        {
            return DatascheduleHoursxUsersDo.Insert(Instance.CreateDatabase(pInfo), pValues);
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
            // A null transaction means this method owns the transaction and must commit or roll it
            // back itself; a supplied one is left open for the caller.
            bool lNewTransaction = pTransaction == null;

            OperationResult lRes = new OperationResult(TableDefinitions.DatascheduleHoursxUsersTd.TableName,
                TableDefinitions.DatascheduleHoursxUsersTd.TableName);

            ValidateInsert(pValues, lRes);

            if (lRes.IsValid)
            {
                try
                {
                    // verifica se está usando uma transação externa
                    if (lNewTransaction)
                    {
                        lRes.Trace("DatascheduleHoursxUsersDo: Transação local, instanciando banco...");

                        // cria uma nova transação
                        pTransaction = new Transaction(pDataBase);
                    }

                    // Cria o comando de insert
                    InsertCommand lComm = new InsertCommand(TableDefinitions.DatascheduleHoursxUsersTd.TableName);

                    lRes.Trace("DatascheduleHoursxUsersDo: Adicionando campos ao objeto de insert");

                    // pega os campos no BD
                    foreach (DataField lField in pValues.Keys)
                    {
                        // inclui um parâmetro para cada campo
                        lComm.Fields.Add(lField.Name, pValues[lField], (ItemType)lField.DBType);
                    }


                    lRes.Trace("DatascheduleHoursxUsersDo: Executando o Insert");

                    // executa o comando
                    lComm.Execute(pTransaction);

                }
                catch (Exception ex)
                {
                    lRes.OperationException = new SerializableException(ex);
                }
            }

            // This runs even when validation failed; then no transaction was created and
            // pTransaction is still null in the local case, so nothing is committed or rolled
            // back.
            if (lNewTransaction && pTransaction != null)
            {
                // se não deu nenhum erro executa o commit
                if (lRes.IsValid)
                {
                    lRes.Trace("DatascheduleHoursxUsersDo: Insert finalizado, executando commit");
                    pTransaction.Commit();
                }
                else
                {
                    lRes.Trace("DatascheduleHoursxUsersDo: Insert realizado com erros, executando rollback");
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

            // The second constructor argument here is a fixed name rather than the table name used
            // by Insert.
            OperationResult lRes = new OperationResult(TableDefinitions.DatascheduleHoursxUsersTd.TableName, "DatascheduleHoursxUsers");

            ValidateUpdate(pValues, lRes, pDataBase);

            if (lRes.IsValid)
            {
                try
                {
                    // verifica se está usando uma transação externa
                    if (lNewTransaction)
                    {
                        lRes.Trace("DatascheduleHoursxUsersDo: Transação local, instanciando banco...");

                        // cria uma nova transação
                        pTransaction = new Transaction(pDataBase);
                    }

                    // Cria o comando de update
                    UpdateCommand lComm = new UpdateCommand(TableDefinitions.DatascheduleHoursxUsersTd.TableName);

                    lRes.Trace("DatascheduleHoursxUsersDo: Adicionando campos ao objeto de update");

                    // pega os campos no BD
                    foreach (DataField lField in pValues.Keys)
                    {
                        // The key is left out of the SET list and is used only in the WHERE
                        // clause, so an update never rewrites it.
                        if (lField != TableDefinitions.DatascheduleHoursxUsersTd._DSHU_ID)
                        {
                            // inclui um parâmetro para cada campo
                            lComm.Fields.Add(lField.Name, pValues[lField], (ItemType)lField.DBType);
                        }
                    }
                    // Gera a clausula Where
                    lComm.Condition = string.Format("WHERE {0} = <<{0}", TableDefinitions.DatascheduleHoursxUsersTd._DSHU_ID.Name);
                    // Adiciona as Condições
                    lComm.Conditions.Add(TableDefinitions.DatascheduleHoursxUsersTd._DSHU_ID.Name, pValues[TableDefinitions.DatascheduleHoursxUsersTd._DSHU_ID]);

                    lRes.Trace("DatascheduleHoursxUsersDo: Executando o Update");

                    // executa o comando
                    lComm.Execute(pTransaction);

                    // Only the commit is handled here; on an error a local transaction is rolled
                    // back below.
                    if (lNewTransaction && lRes.IsValid)
                    {
                        lRes.Trace("DatascheduleHoursxUsersDo: Update finalizado, executando commit");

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

        #region Delete

        // Delete em uma transação
        public static OperationResult Delete(Transaction pTransaction, DataFieldCollection pValues)
        {

            // A soft delete: no validation is done, so a missing _DSHU_ID key surfaces as an
            // exception caught below.
            OperationResult lRes = new OperationResult(TableDefinitions.DatascheduleHoursxUsersTd.TableName, TableDefinitions.DatascheduleHoursxUsersTd.TableName);

            // Always true for a freshly created result, since nothing has been checked yet.
            if (lRes.IsValid)
            {
                try
                {
                    // Cria o comando de delete
                    UpdateCommand lComm = new UpdateCommand(TableDefinitions.DatascheduleHoursxUsersTd.TableName);
                    //Alterado de delete para update, devido ao campo DSHU_STATUS
                    lComm.Fields.Add(TableDefinitions.DatascheduleHoursxUsersTd._DSHU_STATUS.Name, "I", ItemType.String);
                    // gera a clausula Where
                    lComm.Condition = string.Format(" WHERE {0} = <<{0}", TableDefinitions.DatascheduleHoursxUsersTd._DSHU_ID.Name);
                    // adiciona o parâmetro
                    lComm.Conditions.Add(TableDefinitions.DatascheduleHoursxUsersTd._DSHU_ID.Name, pValues[TableDefinitions.DatascheduleHoursxUsersTd._DSHU_ID], ItemType.Decimal);

                    lRes.Trace("DatascheduleHoursxUsers: Executando o Update");

                    // executa o comando
                    lComm.Execute(pTransaction);

                }
                catch (Exception ex)
                {
                    lRes.OperationException = new SerializableException(ex);
                }
            }

            return lRes;

        }

        #endregion
    }
}
