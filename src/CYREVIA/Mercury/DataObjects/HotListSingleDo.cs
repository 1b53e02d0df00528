/*
 * Writes single rows of the HotListSingle table through the framework's InsertCommand and
 * UpdateCommand, copying every field of the caller's DataFieldCollection into the command. Insert
 * runs the private Validate first, so both conversion and required-field checks gate it; Update
 * checks conversion only. Each main method takes either a DataBase or a Transaction. With no
 * transaction it opens a local one from the DataBase, commits it when the result stays valid and
 * rolls it back on an exception; a caller's transaction is never committed or rolled back here.
 * Exceptions raised in the write steps are stored in the returned OperationResult instead of
 * propagating, while the convenience overloads throw on a null DataBase or Transaction.
 */
using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;


namespace CYREVIA.Mercury.DataObjects
{
    public static class HotListSingleDo
    {
        /// <summary>
        /// Both kinds of check record their findings in pResult, and Insert tests its IsValid
        /// before it touches the database.
        /// </summary>
        private static void Validate(DataFieldCollection pValues, OperationResult pResult)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);
            // The first three required fields are the ones Update later filters its WHERE clause
            // on; the rest are HLR_ID, the status and the registration date and user.
            GenericDataObject.ValidateRequired(HotListSingleTd._ISS_ID, pValues, pResult);
            GenericDataObject.ValidateRequired(HotListSingleTd._CD_ID, pValues, pResult);
            GenericDataObject.ValidateRequired(HotListSingleTd._CRD_SNR, pValues, pResult);
            GenericDataObject.ValidateRequired(HotListSingleTd._HLR_ID, pValues, pResult);
            GenericDataObject.ValidateRequired(HotListSingleTd._HLS_STATUS, pValues, pResult);
            GenericDataObject.ValidateRequired(HotListSingleTd._HLS_REGDATE, pValues, pResult);
            GenericDataObject.ValidateRequired(HotListSingleTd._HLS_REGUSER, pValues, pResult);
        }

        /// <summary>
        /// Insert a HotListSingle
        /// </summary>
        /// <param name="pValues">HotListSingle fields values</param>
        /// <param name="pInfo"></param>
        /// <returns>A OperationResult with the HotListSingle information</returns>
        public static OperationResult Insert(DataFieldCollection pValues, ConnectionInfo pInfo)
        {
            // Builds a DataBase from the connection info and goes through the DataBase overload,
            // so if CreateDatabase yields null the call ends in the DataBase_CannotBeNull
            // exception.
            return Insert(Instance.CreateDatabase(pInfo), pValues);
        }

        /// <summary>
        /// Insert a HotListSingle
        /// </summary>
        /// <param name="pDataBase">DataBase object</param>
        /// <param name="pValues">HotListSingle fields values</param>
        /// <returns>A OperationResult with the HotListSingle information</returns>
        public static OperationResult Insert(DataBase pDataBase, DataFieldCollection pValues)
        {
            // Passing a null transaction makes the main overload open a local transaction from
            // this DataBase and finish it itself.
            if (pDataBase != null)
                return Insert(pDataBase, null, pValues);
            else
                throw new System.Exception(ErrorCodes.DataBase_CannotBeNull);
        }

        /// <summary>
        /// Insert a HotListSingle
        /// </summary>
        /// <param name="pTransaction">Transaction object</param>
        /// <param name="pValues">HotListSingle fields values</param>
        /// <returns>A OperationResult with the HotListSingle information</returns>
        public static OperationResult Insert(Transaction pTransaction, DataFieldCollection pValues)
        {
            // The caller's transaction is passed with a null DataBase, so the main overload
            // neither creates nor commits a transaction and leaves commit or rollback to the
            // caller.
            if (pTransaction != null)
                return Insert(null, pTransaction, pValues);
            else
                throw new System.Exception(ErrorCodes.Transaction_CannotBeNull);
        }

        /// <summary>
        /// Insert a HotListSingle
        /// </summary>
        /// <param name="pDataBase">DataBase object</param>
        /// <param name="pTransaction">Transaction object</param>
        /// <param name="pValues">HotListSingle fields values</param>
        /// <returns>A OperationResult with the HotListSingle information</returns>
        public static OperationResult Insert(DataBase pDataBase, Transaction pTransaction, DataFieldCollection pValues)
        {
            // True only when the caller gave no transaction; this flag alone decides whether this
            // method opens, commits and rolls back a transaction.
            bool newTransaction = pTransaction == null;
            InsertCommand oInsert;
            OperationResult oReturn = new OperationResult(HotListSingleTd.TableName, "HotListSingleDo");
            
            // Validation runs before any transaction exists, so invalid input returns with no
            // database work and nothing to roll back.
            Validate(pValues, oReturn);
            if (oReturn.IsValid)
            {
                try
                {
                    if (newTransaction)
                    {
                        oReturn.Trace("HotListSingle: Transação local, instanciando banco...");
                        // The local transaction is built from pDataBase, so this path is reached
                        // through the DataBase overloads.
                        pTransaction = new Transaction(pDataBase);
                    }

                    oInsert = new InsertCommand(HotListSingleTd.TableName);

                    oReturn.Trace("HotListSingleDo: Adicionando campos ao objeto de insert");
                    // Every field in the collection becomes an insert column with its name, value
                    // and DBType cast to ItemType; only fields present in pValues are sent.
                    foreach (DataField oField in pValues.Keys)
                    {
                        oInsert.Fields.Add(oField.Name, pValues[oField], (ItemType)oField.DBType);
                    }

                    oReturn.Trace("HotListSingle: Executando o Insert");
                    oInsert.Execute(pTransaction);

                    //se a operação atual for uma nova transação
                    if (newTransaction && oReturn.IsValid)
                    {
                        oReturn.Trace("HotListSingle: Insert finalizado, executando commit");
                        // Commit sits inside the try, so an exception thrown by Commit itself is
                        // caught below and followed by a rollback attempt.
                        pTransaction.Commit();
                    }
                }
                catch (System.Exception oException)
                {
                    oReturn.OperationException = new SerializableException(oException);
                    // pTransaction is still null if the exception came from the Transaction
                    // constructor, hence the null check; errors from Rollback are swallowed so the
                    // exception recorded in the result stays the original one.
                    if (newTransaction && pTransaction != null)
                    {
                        try { pTransaction.Rollback(); }
                        catch (System.Exception) { }
                    }
                }
            }

            // Callers must test the returned result, because failures inside the try are not
            // rethrown.
            return oReturn;
        }

        /// <summary>
        /// Update a HotListSingle
        /// </summary>
        /// <param name="pTransaction">Transaction object</param>
        /// <param name="pValues">HotListSingle fields values</param>
        /// <returns>A OperationResult withthe HotListSingle information</returns>
        public static OperationResult Update(Transaction pTransaction, DataFieldCollection pValues)
        {
            // Update offers only this transaction overload besides the main one; a non-null
            // transaction is passed with a null DataBase, so commit and rollback stay with the
            // caller.
            if (pTransaction != null)
                return Update(null, pTransaction, pValues);
            else
                throw new System.Exception(ErrorCodes.Transaction_CannotBeNull);
        }

        /// <summary>
        /// Update a HotListSingle
        /// </summary>
        /// <param name="pDataBase">DataBase object</param>
        /// <param name="pTransaction">Transaction object</param>
        /// <param name="pValues">HotListSingle fields values</param>
        /// <returns>A OperationResult withthe HotListSingle information</returns>
        public static OperationResult Update(DataBase pDataBase, Transaction pTransaction, DataFieldCollection pValues)
        {
            bool newTransaction = pTransaction == null;
            UpdateCommand oUpdate;
            OperationResult oReturn = new OperationResult(HotListSingleTd.TableName, "HotListSingleDo");

            //Perform the basic validations (data type)
            GenericDataObject.ValidateConversion(pValues, oReturn);
            // Unlike Insert, no required-field checks run here, so only type conversion must pass
            // before the update is built.
            if (oReturn.IsValid)
            {
                try
                {
                    if (newTransaction)
                    {
                        oReturn.Trace("HotListSingleDo: Transação local, instanciando banco...");
                        pTransaction = new Transaction(pDataBase);
                    }

                    //Monta o comando de para o update
                    oUpdate = new UpdateCommand(HotListSingleTd.TableName);

                    oReturn.Trace("HotListSingleDo: Adicionando campos ao objeto de update");
                    // Every supplied field, the three filter fields included, is added to the SET
                    // list; only fields present in pValues are written.
                    foreach (DataField oField in pValues.Keys)
                    {
                        oUpdate.Fields.Add(oField.Name, pValues[oField], (ItemType)oField.DBType);
                    }
                    // The row is matched on ISS_ID, CD_ID and CRD_SNR, each bound through a >>
                    // placeholder named after its column; if the names are ISS_ID, CD_ID and
                    // CRD_SNR the text reads "WHERE ISS_ID = >>ISS_ID AND CD_ID = >>CD_ID AND
                    // CRD_SNR = >>CRD_SNR".
                    string condition = string.Format("WHERE {0} = >>{0} AND {1} = >>{1} AND {2} = >>{2}", 
                        HotListSingleTd._ISS_ID.Name,
                        HotListSingleTd._CD_ID.Name,
                        HotListSingleTd._CRD_SNR.Name);
                    oUpdate.Condition = condition;
                    // Condition values come straight from pValues with no conversion, and each
                    // parameter name must match its placeholder in the condition string.
                    oUpdate.Conditions.Add(HotListSingleTd._ISS_ID.Name, pValues[HotListSingleTd._ISS_ID]);
                    oUpdate.Conditions.Add(HotListSingleTd._CD_ID.Name, pValues[HotListSingleTd._CD_ID]);
                    oUpdate.Conditions.Add(HotListSingleTd._CRD_SNR.Name, pValues[HotListSingleTd._CRD_SNR]);

                    oReturn.Trace("HotListSingleDo: Executando o Update");
                    oUpdate.Execute(pTransaction);

                    //se a operação atual for uma nova transação
                    if (newTransaction && oReturn.IsValid)
                    {
                        oReturn.Trace("HotListSingleDo: Update finalizado, executando commit");
                        // As in Insert, a failing Commit is caught below and leads to a rollback
                        // of the local transaction.
                        pTransaction.Commit();
                    }
                }
                catch (System.Exception oException)
                {
                    oReturn.OperationException = new SerializableException(oException);
                    // The same guarded rollback as Insert: exceptions from Rollback are swallowed
                    // so the stored exception is the one from the update.
                    if (newTransaction && pTransaction != null)
                    {
                        try { pTransaction.Rollback(); }
                        catch (System.Exception) { }
                    }
                }
            }

            return oReturn;
        }
    }
}
