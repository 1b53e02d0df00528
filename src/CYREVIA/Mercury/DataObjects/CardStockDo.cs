/*
 * Writes rows of the CardStock table through the framework's InsertCommand and UpdateCommand. The
 * Insert overloads all lead to one main overload that takes either a DataBase or a caller's
 * Transaction. Given only a DataBase, it opens its own transaction and commits or rolls it back
 * itself. Given a Transaction, it leaves the outcome to the caller. Update works the same way from
 * connection info: it keeps the three key fields out of the SET list and matches on them in the
 * WHERE condition, while exceptions raised while building or running a command are stored on the
 * returned OperationResult.
 */
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using System;
using System.Data.OracleClient;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// DataObject da tabela CardStock
    /// </summary>
    public static class CardStockDo
    {
        /// <summary>
        /// Validar a Inserção do registro
        /// </summary>
        /// <param name="pValues">Valores do registro</param>
        /// <param name="pResult">Resultado da operação</param>
        private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult)
        {
            // Conversion is checked first; Insert only touches the database when pResult is still
            // valid afterwards.
            GenericDataObject.ValidateConversion(pValues, pResult);

            if (pResult.IsValid)
            {
            }
        }

        /// <summary>
        /// Validar a Alteração do registro
        /// </summary>
        /// <param name="pValues">Valores do registro</param>
        /// <param name="pResult">Resultado da operação</param>
        private static void ValidateUpdate(DataFieldCollection pValues, OperationResult pResult)
        {
            // Update skips building its command entirely when this conversion check leaves pResult
            // invalid.
            GenericDataObject.ValidateConversion(pValues, pResult);
            
            if (pResult.IsValid)
            {
            }
        }

        #region Insert

        /// <summary>
        /// Inserir o registro de CardStock
        /// </summary>
        /// <param name="pValues">Valores do registro</param>
        /// <param name="pInfo">Informações da conexão</param>
        /// <returns>Resultado da operação</returns>
        public static OperationResult Insert(DataFieldCollection pValues, ConnectionInfo pInfo)
        {
            // Connection info becomes a DataBase and the call goes through the DataBase overload,
            // so this insert always runs in a transaction of its own.
            return Insert(Instance.CreateDatabase(pInfo), pValues);
        }

        /// <summary>
        /// Inserir o registro de CardStock
        /// </summary>
        /// <param name="pDataBase">Banco de dados</param>
        /// <param name="pValues">Valores do registro</param>
        /// <returns>Resultado da operação</returns>
        /// <remarks>
        /// Uso interno para outros DAOs
        /// </remarks>
        public static OperationResult Insert(DataBase pDataBase, DataFieldCollection pValues)
        {
            // Passing a null transaction to the main overload is what makes it create, commit and
            // roll back a transaction of its own on this DataBase.
            if (pDataBase != null)
                return Insert(pDataBase, null, pValues);
            else
                throw new Exception(ErrorCodes.DataBase_CannotBeNull);
        }

        /// <summary>
        /// Inserir o registro de CardStock
        /// </summary>
        /// <param name="pTransaction">Transação</param>
        /// <param name="pValues">Valores do registro</param>
        /// <returns>Resultado da operação</returns>
        /// <remarks>
        /// Uso interno para outros DAOs
        /// </remarks>
        public static OperationResult Insert(Transaction pTransaction, DataFieldCollection pValues)
        {
            // With a caller's transaction the DataBase argument is not needed, and the main
            // overload neither commits nor rolls back; the caller decides.
            if (pTransaction != null)
                return Insert(null, pTransaction, pValues);
            else
                throw new Exception(ErrorCodes.Transaction_CannotBeNull);
        }

        /// <summary>
        /// Inserir o registro de CardStock
        /// </summary>
        /// <param name="pDataBase">Banco de dados</param>
        /// <param name="pTransaction">Transação</param>
        /// <param name="pValues">Valores do registro</param>
        /// <returns>Resultado da operação</returns>
        /// <remarks>
        /// Uso interno para outros DAOs
        /// </remarks>
        public static OperationResult Insert(DataBase pDataBase, Transaction pTransaction, DataFieldCollection pValues)
        {
            // True when the caller supplied no transaction; it decides both whether a transaction
            // is created below and whether this method ends it.
            bool mLocalTrans = (pTransaction == null);

            OperationResult lResult = new OperationResult(CardStockTd.TableName, "CardStockDo");

            ValidateInsert(pValues, lResult);

            if (lResult.IsValid)
                try
                {
                    // Creating the transaction inside try means a failure here is recorded on
                    // lResult and pTransaction stays null, so the end block neither commits nor
                    // rolls back.
                    if (mLocalTrans)
                    {
                        lResult.Trace("CardStockDo: Transação local, instanciando banco...");
                        pTransaction = new Transaction(pDataBase);
                    }

                    InsertCommand lObjInsert = new InsertCommand(CardStockTd.TableName);

                    // Every key in pValues becomes an insert column, named by the field and typed
                    // by casting its DBType to ItemType; no field is filtered out.
                    foreach (DataField lField in pValues.Keys)
                        lObjInsert.Fields.Add(lField.Name, pValues[lField], (ItemType)lField.DBType);

                    lResult.Trace("CardStockDo: Executando o Insert");
                    lObjInsert.Execute(pTransaction);                               
                }
                catch (Exception e)
                {
                    lResult.OperationException = new SerializableException(e);
                }            

            // Reached whether validation, execution or neither failed. The null check covers the
            // case where validation failed and no transaction was ever created, and a caller's
            // transaction is never ended here.
            if (mLocalTrans && pTransaction != null)
            {
                // Commit only if lResult is still valid; otherwise undo whatever the insert wrote
                // inside the local transaction.
                if (lResult.IsValid)
                {
                    lResult.Trace("CardStockDo: Insert finalizado, executando commit");
                    pTransaction.Commit();
                }
                else
                {
                    lResult.Trace("CardStockDo: Insert realizado com erros, executando rollback");
                    pTransaction.Rollback();
                }
            }

            return lResult;
        }

        #endregion
        #region Update

        /// <summary>
        /// Atualizar o registro de CardStock
        /// </summary>
        /// <param name="pConnInfo">Informações da conexão</param>
        /// <param name="pTransaction">Transação</param>
        /// <param name="pValues">Valores do registro</param>
        /// <returns>Resultado da operação</returns>
        public static OperationResult Update(ConnectionInfo pConnInfo, 
                                             Transaction pTransaction, 
                                             DataFieldCollection pValues)
        {
            // Unlike Insert, the local transaction here is built from pConnInfo, so pConnInfo is
            // only used when pTransaction is null.
            bool mLocalTrans = (pTransaction == null);
            OperationResult lResult = new OperationResult(CardStockTd.TableName, "CardStockDo");

            ValidateUpdate(pValues, lResult);

            if (lResult.IsValid)
                try
                {
                    if (mLocalTrans)
                    {
                        lResult.Trace("CardStockDo: Transação local, instanciando banco...");
                        pTransaction = new Transaction(Instance.CreateDatabase(pConnInfo));
                    }

                    UpdateCommand lObjUpdate = new UpdateCommand(CardStockTd.TableName);

                    lResult.Trace("CardStockDo: Adicionando campos ao objeto de update");
                    // The three key fields are skipped so they never appear in the SET list; every
                    // other key is updated. For example, keys CardStockTd._ISS_ID, _CD_ID,
                    // _CRD_SNR plus one other field give a one-column SET.
                    foreach (DataField lField in pValues.Keys)
                        if (lField != CardStockTd._ISS_ID &&
                            lField != CardStockTd._CD_ID &&
                            lField != CardStockTd._CRD_SNR)
                        {
                            lObjUpdate.Fields.Add(lField.Name, pValues[lField], (ItemType)lField.DBType);
                        }

                    // The <<name markers are placeholders filled from the Conditions added below
                    // under the same names. If the three names were A, B and C, the text would
                    // read WHERE A = <<A and B = <<B and C = <<C.
                    lObjUpdate.Condition = string.Format("WHERE {0} = <<{0} and {1} = <<{1} and {2} = <<{2} ",
                                                              CardStockTd._ISS_ID.Name, CardStockTd._CD_ID.Name, CardStockTd._CRD_SNR.Name);

                    // The record to change is chosen by the key values the caller put in pValues,
                    // added in the same order as the placeholders.
                    lObjUpdate.Conditions.Add(CardStockTd._ISS_ID.Name, pValues[CardStockTd._ISS_ID]);
                    lObjUpdate.Conditions.Add(CardStockTd._CD_ID.Name, pValues[CardStockTd._CD_ID]);
                    lObjUpdate.Conditions.Add(CardStockTd._CRD_SNR.Name, pValues[CardStockTd._CRD_SNR]);

                    lResult.Trace("CardStockDo: Executando o Update");
                    lObjUpdate.Execute(pTransaction);

                    // The commit sits inside try, so a Commit that throws is also caught and leads
                    // to the rollback below.
                    if (mLocalTrans)
                        if (lResult.IsValid)
                        {
                            lResult.Trace("CardStockDo: Update finalizado, executando commit");
                            pTransaction.Commit();
                        }
                }
                catch (Exception e)
                {
                    lResult.OperationException = new SerializableException(e);

                    // pTransaction is null here if creating the local transaction itself threw, so
                    // there is nothing to roll back; a caller's transaction is left for the
                    // caller.
                    if (mLocalTrans && pTransaction != null)
                    {
                        lResult.Trace("CardStockDo: Update realizado com erros, executando rollback");
                        pTransaction.Rollback();
                    }
                }

            return lResult;
        }

        #endregion      
    }
}
