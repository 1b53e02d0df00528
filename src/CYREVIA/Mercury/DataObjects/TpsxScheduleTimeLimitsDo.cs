/*
 * Writes rows of the table described by TpsxScheduleTimeLimitsTd through the framework's insert
 * and update commands. Every call first validates the field collection into an OperationResult,
 * and an invalid collection never reaches the database. The Insert overloads all funnel into the
 * three-argument Insert. Given a database, that method opens, commits and rolls back its own
 * transaction; given a caller's transaction, it uses it and never ends it. Update follows the same
 * ownership rule, and both report execution failures in the returned result instead of throwing.
 */
#region Imports

using System;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.DataObjects.QueryDictionaries;
using CYREVIA.Framework.DataBase;

#endregion

namespace CYREVIA.Mercury.DataObjects
{
    public static class TpsxScheduleTimeLimitsDo
    {
        #region private methods

        #region ValidateInsert

        /// <summary>
        /// Conversion and required-field checks all report into pResult. The required checks run
        /// even when conversion already failed, so one call can collect every problem.
        /// </summary>
        private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);

            GenericDataObject.ValidateRequired(TpsxScheduleTimeLimitsTd._TPSSTL_ID, pValues, pResult);
            GenericDataObject.ValidateRequired(TpsxScheduleTimeLimitsTd._TPSSTL_STATUS, pValues, pResult);
            GenericDataObject.ValidateRequired(TpsxScheduleTimeLimitsTd._TPSSTL_REGDATE, pValues, pResult);
            GenericDataObject.ValidateRequired(TpsxScheduleTimeLimitsTd._TPSSTL_REGUSER, pValues, pResult);
 		}

        #endregion

        #region private ValidateUpdate

        /// <summary>
        /// Unlike ValidateInsert, the required checks run only after conversion succeeded.
        /// TPSSTL_ID is among them because Update uses it as the row key.
        /// </summary>
        private static void ValidateUpdate(DataFieldCollection pValues, OperationResult pResult, DataBase pDataBase)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);

            if (pResult.IsValid)
            {
                GenericDataObject.ValidateRequired(TpsxScheduleTimeLimitsTd._TPSSTL_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(TpsxScheduleTimeLimitsTd._TPSSTL_STATUS, pValues, pResult);
                GenericDataObject.ValidateRequired(TpsxScheduleTimeLimitsTd._TPSSTL_REGDATE, pValues, pResult);
                GenericDataObject.ValidateRequired(TpsxScheduleTimeLimitsTd._TPSSTL_REGUSER, pValues, pResult);
            }
        }

        #endregion

        #endregion

        #region Public methods


        #region Insert

        /// <summary>
        /// Builds a database from the connection info and hands it to the DataBase overload, whose
        /// null guard then applies to it.
        /// </summary>
        public static OperationResult Insert(DataFieldCollection pValues, ConnectionInfo pInfo)
        {
            return Insert(Instance.CreateDatabase(pInfo), pValues);
        }

        public static OperationResult Insert(DataBase pDataBase,DataFieldCollection pValues)
        {
            // A null database throws instead of returning a failed result. Otherwise a null
            // transaction is passed, so the core Insert creates and ends a local one.
            if (pDataBase != null)
                return Insert(pDataBase, null, pValues);
            else
                throw new Exception(ErrorCodes.DataBase_CannotBeNull);
        }

        public static OperationResult Insert(Transaction pTransaction, DataFieldCollection pValues)
        {
            // Passes the caller's transaction with no database. The core Insert neither commits
            // nor rolls it back, so ending it is the caller's job.
            if (pTransaction != null)
                return Insert(null, pTransaction, pValues);
            else
                throw new Exception(ErrorCodes.Transaction_CannotBeNull);
        }

        public static OperationResult Insert(DataBase pDataBase, Transaction pTransaction, DataFieldCollection pValues)
        {
            OperationResult lResult = new OperationResult(TpsxScheduleTimeLimitsTd.TableName, TpsxScheduleTimeLimitsTd.TableName);
            // Captured before pTransaction may be reassigned below. After that reassignment
            // pTransaction is non-null either way, so this flag alone records that the method owns
            // the transaction.
            bool lNewTransaction = (pTransaction == null);

            // Runs before any transaction exists, so invalid input never opens one.
            ValidateInsert(pValues, lResult);

            if (lResult.IsValid)
            {
                try
                {
                    if (lNewTransaction)
                    {
                        lResult.Trace("TpsxScheduleTimeLimitsDo: Transação local, instanciando banco...");
                        pTransaction = new Transaction(pDataBase);
                    }

                    InsertCommand lInsert = new InsertCommand(TpsxScheduleTimeLimitsTd.TableName);

                    lResult.Trace("TpsxScheduleTimeLimitsDo: Adicionando campos ao objeto de insert");

                    // Every supplied field becomes an insert column, the key included, with its
                    // DBType cast to the command's ItemType. Fields absent from pValues are not
                    // sent.
                    foreach (DataField lField in pValues.Keys)
                    {
                        lInsert.Fields.Add(lField.Name,
                                           pValues[lField],
                                           (ItemType)lField.DBType);
                    }

                    lResult.Trace("TpsxScheduleTimeLimitsDo: Executando o Insert");
                    lInsert.Execute(pTransaction);
                }
                catch (Exception ex)
                {
                    // The exception is stored on the result and not rethrown, so callers learn of
                    // it only from the returned OperationResult.
                    lResult.OperationException = new SerializableException(ex);
                }
            }

            // This sits outside the try so a local transaction is closed on the exception path
            // too; after a validation failure there is none to close.
            if (lNewTransaction && pTransaction != null)
            {
                // The enclosing check also covers a Transaction constructor that threw:
                // pTransaction then stays null, and neither Commit nor Rollback is called.
                if (lResult.IsValid)
                {
                    lResult.Trace("TpsxScheduleTimeLimitsDo: Insert finalizado, executando commit");
                    pTransaction.Commit();
                }
                else
                {
                    lResult.Trace("TpsxScheduleTimeLimitsDo: Insert realizado com erros, executando rollback");
                    pTransaction.Rollback();
                }
            }

            return lResult;
        }

        #endregion

        #region Update

        public static OperationResult Update(DataBase pDataBase, Transaction pTransaction, DataFieldCollection pValues)
        {
            OperationResult lResult = new OperationResult(TpsxScheduleTimeLimitsTd.TableName, "TpsxScheduleTimeLimits");
            // As in Insert, a local transaction is committed on success and rolled back here
            // when execution fails.
            bool lNewTransaction = (pTransaction == null);

            ValidateUpdate(pValues, lResult, pDataBase);

            if (lResult.IsValid)
            {
                try
                {
                    if (lNewTransaction)
                    {
                        lResult.Trace("TpsxScheduleTimeLimitsDo: Transação local, instanciando banco...");
                        pTransaction = new Transaction(pDataBase);
                    }

                    UpdateCommand lUpdate = new UpdateCommand(TpsxScheduleTimeLimitsTd.TableName);

                    lResult.Trace("TpsxScheduleTimeLimitsDo: Adicionando campos ao objeto de update");

                    foreach (DataField lField in pValues.Keys)
                    {
                        // The key is kept out of the SET list and used only in the condition, so
                        // it is never rewritten. Fields missing from pValues keep their stored
                        // values.
                        if (lField != TpsxScheduleTimeLimitsTd._TPSSTL_ID)
                        {
                            lUpdate.Fields.Add(lField.Name,
                                               pValues[lField],
                                               (ItemType)lField.DBType);
                        }
                    }

                    // If _TPSSTL_ID.Name is ID, this yields WHERE ID = <<ID. The Conditions entry
                    // added next binds the key value under that same name.
                    lUpdate.Condition = string.Format("WHERE {0} = <<{0}",
                                                       TpsxScheduleTimeLimitsTd._TPSSTL_ID.Name);

                    lUpdate.Conditions.Add(TpsxScheduleTimeLimitsTd._TPSSTL_ID.Name,
                                            pValues[TpsxScheduleTimeLimitsTd._TPSSTL_ID]);

                    lResult.Trace("TpsxScheduleTimeLimitsDo: Executando o Update");
                    lUpdate.Execute(pTransaction);

                    // Committing inside the try means a failing Commit lands in the catch and is
                    // followed by the rollback there.
                    if (lNewTransaction && lResult.IsValid)
                    {
                        lResult.Trace("TpsxScheduleTimeLimitsDo: Update finalizado, executando commit");
                        pTransaction.Commit();
                    }
                }
                catch (Exception ex)
                {
                    // A validation failure never opened a transaction, so this catch is the only
                    // path that rolls back.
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
