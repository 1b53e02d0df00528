/*
 * Inserts and updates store rows of the table described by TranspProviderStoreTd by validating the
 * field collection and then running a framework command. When no transaction is supplied, the
 * method creates its own and commits or rolls it back. A supplied transaction is used and left for
 * the caller to end. Insert requires seven fields, including TP_ID, TPS_ADDRESS and TPS_DESC,
 * while Update requires only TPS_ID plus the status and registration fields. Execution failures
 * come back in the OperationResult; only the null-argument guards throw.
 */
using System;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.DataObjects.QueryDictionaries;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects
{
    public static class TranspProviderStoreDo
    {
        #region private methods

        #region private ValidateInsert

        /// <summary>
        /// Every check reports into pResult, and the required checks run even after a conversion
        /// failure, so all missing fields are gathered in one pass.
        /// </summary>
        private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);

            GenericDataObject.ValidateRequired(TranspProviderStoreTd._TP_ID, pValues, pResult);
            GenericDataObject.ValidateRequired(TranspProviderStoreTd._TPS_ADDRESS, pValues, pResult);
            GenericDataObject.ValidateRequired(TranspProviderStoreTd._TPS_ID, pValues, pResult);
            GenericDataObject.ValidateRequired(TranspProviderStoreTd._TPS_DESC, pValues, pResult);
            GenericDataObject.ValidateRequired(TranspProviderStoreTd._TPS_STATUS, pValues, pResult);
            GenericDataObject.ValidateRequired(TranspProviderStoreTd._TPS_REGDATE, pValues, pResult);
            GenericDataObject.ValidateRequired(TranspProviderStoreTd._TPS_REGUSER, pValues, pResult);
       }

        #endregion

        #region private ValidateUpdate

        /// <summary>
        /// Update needs fewer fields than Insert: TP_ID, TPS_ADDRESS and TPS_DESC may be left out.
        /// Because only supplied keys become SET columns, omitted fields keep their stored values.
        /// The required checks are skipped once conversion fails.
        /// </summary>
        private static void ValidateUpdate(DataFieldCollection pValues, OperationResult pResult, DataBase pDataBase)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);

            if (pResult.IsValid)
            {
                GenericDataObject.ValidateRequired(TranspProviderStoreTd._TPS_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(TranspProviderStoreTd._TPS_STATUS, pValues, pResult);
                GenericDataObject.ValidateRequired(TranspProviderStoreTd._TPS_REGDATE, pValues, pResult);
                GenericDataObject.ValidateRequired(TranspProviderStoreTd._TPS_REGUSER, pValues, pResult);
             }
        }

        #endregion

        #endregion

        #region public methods

        #region Insert

        public static OperationResult Insert(DataFieldCollection pValues, ConnectionInfo pInfo)
        {
            // Creates the database from the connection info and routes it through the DataBase
            // overload and its null guard.
            return Insert(Instance.CreateDatabase(pInfo), pValues);
        }

        public static OperationResult Insert(DataBase pDataBase, DataFieldCollection pValues)
        {
            // A null database throws rather than returning a result. Otherwise a null transaction
            // makes the core Insert own a local one.
            if (pDataBase != null)
                return Insert(pDataBase, null, pValues);
            else
                throw new Exception(ErrorCodes.DataBase_CannotBeNull);
        }

        public static OperationResult Insert(Transaction pTransaction, DataFieldCollection pValues)
        {
            // With a caller's transaction and no database, the core Insert never commits or rolls
            // back; the caller ends the transaction.
            if (pTransaction != null)
                return Insert(null, pTransaction, pValues);
            else
                throw new Exception(ErrorCodes.Transaction_CannotBeNull);
        }

        public static OperationResult Insert(DataBase pDataBase, Transaction pTransaction, DataFieldCollection pValues)
        {
            OperationResult lResult = new OperationResult(TranspProviderStoreTd.TableName, TranspProviderStoreTd.TableName);
            // Taken before pTransaction can be replaced by a local one. Afterwards this flag is
            // the only sign that the method must end the transaction itself.
            bool lNewTransaction = (pTransaction == null);

            // Validation precedes transaction creation, so rejected input leaves no transaction
            // open.
            ValidateInsert(pValues, lResult);

            if (lResult.IsValid)
            {
                try
                {
                    if (lNewTransaction)
                    {
                        lResult.Trace("TranspProviderStoreDo: Transação local, instanciando banco...");
                        pTransaction = new Transaction(pDataBase);
                    }

                    InsertCommand lInsert = new InsertCommand(TranspProviderStoreTd.TableName);

                    lResult.Trace("TranspProviderStoreDo: Adicionando campos ao objeto de insert");

                    // All supplied fields, the key included, become insert columns, each typed by
                    // casting its DBType to ItemType.
                    foreach (DataField lField in pValues.Keys)
                    {
                        lInsert.Fields.Add(lField.Name,
                                           pValues[lField],
                                           (ItemType)lField.DBType);
                    }

                    lResult.Trace("TranspProviderStoreDo: Executando o Insert");
                    lInsert.Execute(pTransaction);
                }
                catch (Exception ex)
                {
                    // Stored rather than rethrown; the commit-or-rollback step below reads
                    // lResult.IsValid to decide.
                    lResult.OperationException = new SerializableException(ex);   
                }
            }

            // This is outside the try; after a validation failure there is nothing to roll back.
            if (lNewTransaction && pTransaction != null)
            {
                // If the Transaction constructor had thrown, pTransaction would still be null and
                // the enclosing check would skip both Commit and Rollback.
                if (lResult.IsValid)
                {
                    lResult.Trace("TranspProviderStoreDo: Insert finalizado, executando commit");
                    pTransaction.Commit();
                }
                else
                {
                    lResult.Trace("TranspProviderStoreDo: Insert realizado com erros, executando rollback");
                    pTransaction.Rollback();
                }
            }

            return lResult;
        }

        #endregion

        #region Update

        /// <summary>
        /// Updates by TPS_ID. A local transaction is committed on success and rolled back if the
        /// update throws.
        /// </summary>
        public static OperationResult Update(DataBase pDataBase, Transaction pTransaction, DataFieldCollection pValues)
        {
            OperationResult lResult = new OperationResult(TranspProviderStoreTd.TableName, "TranspProviderStore");
            bool lNewTransaction = (pTransaction == null);

            // pDataBase is passed along with the values, but the checks performed here read only
            // pValues and pResult.
            ValidateUpdate(pValues, lResult, pDataBase);

            if (lResult.IsValid)
            {
                try
                {
                    if (lNewTransaction)
                    {
                        lResult.Trace("TranspProviderStoreDo: Transação local, instanciando banco...");
                        pTransaction = new Transaction(pDataBase);
                    }

                    UpdateCommand lUpdate = new UpdateCommand(TranspProviderStoreTd.TableName);

                    lResult.Trace("TranspProviderStoreDo: Adicionando campos ao objeto de update");

                    foreach (DataField lField in pValues.Keys)
                    {
                        // TPS_ID is left out of the SET list so the key is never rewritten; it is
                        // used only to select the row.
                        if (lField != TranspProviderStoreTd._TPS_ID)
                        {
                            lUpdate.Fields.Add(lField.Name,
                                               pValues[lField],
                                               (ItemType)lField.DBType);
                        }
                    }

                    // If _TPS_ID.Name is TPS_ID, this becomes WHERE TPS_ID = <<TPS_ID. The
                    // Conditions entry below supplies the key value under that same name.
                    lUpdate.Condition = string.Format("WHERE {0} = <<{0} ",
                                                       TranspProviderStoreTd._TPS_ID.Name);

                    lUpdate.Conditions.Add(TranspProviderStoreTd._TPS_ID.Name,
                                            pValues[TranspProviderStoreTd._TPS_ID]);

                    lResult.Trace("TranspProviderStoreDo: Executando o Update");
                    lUpdate.Execute(pTransaction);

                    // The commit sits inside the try, so an exception from Commit itself reaches
                    // the catch and triggers the rollback.
                    if (lNewTransaction && lResult.IsValid)
                    {
                        lResult.Trace("TranspProviderStoreDo: Update finalizado, executando commit");
                        pTransaction.Commit();
                    }
                }
                catch (Exception ex)
                {
                    // The rollback is limited to a transaction this method created. A caller's
                    // transaction is left open for the caller to roll back after seeing the stored
                    // exception.
                    lResult.OperationException = new SerializableException(ex);
                    if (lNewTransaction && pTransaction != null)
                        pTransaction.Rollback();
                }
            }

            return lResult;
        }

        #endregion

        #endregion
    }
}
