/*
 * Writes rows of the card-image table. Inserts accept any set of column values, while updates
 * change only the status column of the row matched by its user, card and image keys. The short
 * Insert overloads all lead to the three-argument Insert, which either joins the caller's
 * transaction or opens, commits and rolls back its own on the given database. Each write validates
 * pValues first and skips all database work when validation fails. Exceptions raised while
 * building or running a command are recorded on the returned OperationResult rather than thrown.
 */
using System;
using CYREVIA.Framework.DataBase;
using DataBase = CYREVIA.Framework.DataBase;
namespace CYREVIA.Mercury.DataObjects
{
    [Serializable]
    public class CardImagesDo
    {
        /// <summary>
        /// Conversion and all four required-key checks run one after another without any gate, so a
        /// failed conversion does not stop the required checks from also reporting on the same
        /// result.
        /// </summary>
        private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);
            GenericDataObject.ValidateRequired(TableDefinitions.CardImageTd._USR_ID, pValues, pResult);
            GenericDataObject.ValidateRequired(TableDefinitions.CardImageTd._CD_ID, pValues, pResult);
            GenericDataObject.ValidateRequired(TableDefinitions.CardImageTd._CI_ID, pValues, pResult);
            GenericDataObject.ValidateRequired(TableDefinitions.CardImageTd._CI_STATUS, pValues, pResult);
        }

        /// <summary>
        /// Unlike ValidateInsert, the required-key checks here run only when every value converted,
        /// so after a conversion failure they add nothing to the result.
        /// </summary>
        private static void ValidateUpdate(DataFieldCollection pValues, OperationResult pResult)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);
            if (pResult.IsValid)
            {
                GenericDataObject.ValidateRequired(TableDefinitions.CardImageTd._USR_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.CardImageTd._CD_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.CardImageTd._CI_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.CardImageTd._CI_STATUS, pValues, pResult);
            }
        }

        /// <summary>
        /// Inseri um objeto no banco
        /// </summary>
        /// <param name="pValues"></param>
        /// <param name="pInfo"></param>
        /// <returns></returns>
        public static OperationResult Insert(DataFieldCollection pValues, ConnectionInfo pInfo)
        {
            // The database built from pInfo goes through the null-checking overload, so a null
            // from CreateDatabase surfaces as the DataBase_CannotBeNull exception rather than as a
            // failed result.
            return Insert(Instance.CreateDatabase(pInfo), pValues);
        }

        /// <summary>
        /// Inseri um objeto no banco
        /// </summary>
        /// <param name="pDataBase"></param>
        /// <param name="pValues"></param>
        /// <returns></returns>
        public static OperationResult Insert(DataBase.DataBase pDataBase, DataFieldCollection pValues)
        {
            // Passing a null transaction makes the core Insert open and settle its own transaction
            // on pDataBase. A null database leaves nothing to open it on, so it is rejected here
            // with an exception.
            if (pDataBase != null)
                return Insert(pDataBase, null, pValues);
            throw new Exception(ErrorCodes.DataBase_CannotBeNull);
        }

        /// <summary>
        /// Inseri um objeto no banco
        /// </summary>
        /// <param name="pTransaction"></param>
        /// <param name="pValues"></param>
        /// <returns></returns>
        public static OperationResult Insert(DataBase.Transaction pTransaction, DataFieldCollection pValues)
        {
            // With a caller transaction the database argument is never used, and the caller stays
            // responsible for committing or rolling back.
            if (pTransaction != null)
                return Insert(null, pTransaction, pValues);
            throw new Exception(ErrorCodes.Transaction_CannotBeNull);
        }

        /// <summary>
        /// Inseri um objeto no banco
        /// </summary>
        /// <param name="pDataBase"></param>
        /// <param name="pTransaction"></param>
        /// <param name="pValues"></param>
        /// <returns></returns>
        public static OperationResult Insert(DataBase.DataBase pDataBase, DataBase.Transaction pTransaction, DataFieldCollection pValues)
        {
            // A null pTransaction marks this call as owning its transaction. pTransaction is
            // reassigned below, so this flag, not pTransaction, later decides whether to commit.
            bool lIsLocalTransaction = pTransaction == null;
            InsertCommand lCommand;

            var result = new OperationResult(TableDefinitions.CardImageTd.TableName, "CardImagesDo");

            //Valida os parametros
            ValidateInsert(pValues, result);

            // Validation runs before any transaction exists. In the local case, invalid input
            // therefore leaves pTransaction null, and the commit and rollback block below is
            // skipped.
            if (result.IsValid)
            {
                try
                {
                    //Prepara os comandos
                    if (lIsLocalTransaction)
                    {
                        result.Trace("CardImagesDo: Transação local, instanciando banco...");
                        pTransaction = new DataBase.Transaction(pDataBase);
                    }

                    lCommand = new InsertCommand(TableDefinitions.CardImageTd.TableName);

                    // Every key in pValues becomes an inserted column, including keys the
                    // validators do not check. Each column's type comes from that field's DBType.
                    foreach (DataField f in pValues.Keys)
                    {
                        lCommand.Fields.Add(f.Name, pValues[f], (DataBase.ItemType)f.DBType);
                    }

                    //Executa no Banco
                    result.Trace("CardImagesDo: Executando o Insert");
                    lCommand.Execute(pTransaction);
                }
                catch (Exception ex)
                {
                    // The exception is wrapped and kept on the result instead of being rethrown,
                    // so the caller must inspect the result to learn that the insert failed.
                    result.OperationException = new SerializableException(ex);
                }
            }
            // Only a transaction this call created is settled; a caller's transaction is left
            // open. The null test on pTransaction covers failed validation and a Transaction
            // constructor that threw, since in both cases nothing was opened.
            if (lIsLocalTransaction && pTransaction != null)
            {
                if (result.IsValid)
                {
                    result.Trace("CardImagesDo: Insert finalizado, executando commit");
                    pTransaction.Commit();
                }
                else
                {
                    result.Trace("CardImagesDo: Insert realizado com erros, executando rollback");
                    pTransaction.Rollback();
                }
            }

            return result;
        }
        /// <summary>
        /// Atualiza o CardImages
        /// </summary>
        /// <param name="pDataBase"></param>
        /// <param name="pTransaction"></param>
        /// <param name="pValues"></param>
        /// <returns></returns>
        public static OperationResult Update(DataBase.DataBase pDataBase, DataBase.Transaction pTransaction, DataFieldCollection pValues)
        {
            // Update has no convenience overloads. Pass null for pTransaction to have it open and
            // settle a transaction on pDataBase; otherwise it runs inside the caller's
            // transaction.
            bool lIsLocalTransaction = pTransaction == null;
            UpdateCommand lCommand;

            var result = new OperationResult(TableDefinitions.CardImageTd.TableName, TableDefinitions.CardImageTd.TableName);

            //Valida os parametros
            ValidateUpdate(pValues, result);

            if (result.IsValid)
            {
                try
                {
                    //Prepara os comandos
                    if (lIsLocalTransaction)
                    {
                        result.Trace("CardImagesdo: Transação local, instanciando banco...");
                        pTransaction = new DataBase.Transaction(pDataBase);
                    }
                    lCommand = new UpdateCommand(TableDefinitions.CardImageTd.TableName);
                    result.Trace("CardImagesdo: Adicionando campos ao objeto de update");
                    // Only the status column is written. The three key values go into the
                    // condition instead, so this update cannot change which row a key identifies.
                    lCommand.Fields.Add("CI_STATUS", pValues[TableDefinitions.CardImageTd._CI_STATUS], (ItemType)TableDefinitions.CardImageTd._CI_STATUS.DBType);
                    // Each placeholder index appears twice. With columns named USR_ID, CD_ID and
                    // CI_ID, the text becomes WHERE USR_ID = >>USR_ID AND CD_ID = >>CD_ID AND
                    // CI_ID = >>CI_ID, and its tokens match the names added to Conditions on the
                    // next lines.
                    var lCondition = string.Format("WHERE {0} = >>{0} AND {1} = >>{1} AND {2} = >>{2}", 
                                                   TableDefinitions.CardImageTd._USR_ID.Name,
                                                   TableDefinitions.CardImageTd._CD_ID.Name,
                                                   TableDefinitions.CardImageTd._CI_ID.Name);
                    lCommand.Condition = lCondition;
                    lCommand.Conditions.Add(TableDefinitions.CardImageTd._USR_ID.Name, pValues[TableDefinitions.CardImageTd._USR_ID]);
                    lCommand.Conditions.Add(TableDefinitions.CardImageTd._CD_ID.Name, pValues[TableDefinitions.CardImageTd._CD_ID]);
                    lCommand.Conditions.Add(TableDefinitions.CardImageTd._CI_ID.Name, pValues[TableDefinitions.CardImageTd._CI_ID]);

                    //Executa no Banco
                    result.Trace("CardImagesdo: Executando o Update");
                    lCommand.Execute(pTransaction);
                }
                catch (Exception ex)
                {
                    result.OperationException = new SerializableException(ex);
                }
            }
            // Same ownership rule as Insert: only a locally created transaction is committed on
            // success or rolled back on failure.
            if (lIsLocalTransaction && pTransaction != null)
            {
                if (result.IsValid)
                {
                    result.Trace("CardImagesdo: Update finalizado, executando commit");
                    pTransaction.Commit();
                }
                else
                {
                    pTransaction.Rollback();
                }
            }
            return result;
        }
    }
}
