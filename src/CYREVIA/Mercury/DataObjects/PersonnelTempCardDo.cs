/*
 * Inserts and updates rows of the PersonnelTempCard table through InsertCommand and UpdateCommand,
 * copying every field of the caller's DataFieldCollection into the command. Insert requires the
 * original card, person and registration fields, draws a new PTC_ID from a database sequence and
 * adds it to the caller's collection before writing. Update requires only PTC_ENDDATE and finds
 * the row by PTC_ID. Convenience overloads taking a ConnectionInfo, DataBase or Transaction all
 * lead into one main method per operation. When no transaction is passed, that method opens one
 * from the DataBase and, after the write, commits it if the result is valid or rolls it back
 * otherwise; a caller's transaction is left for the caller to finish.
 */
using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;


namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Data object for PersonnelTempCard. This class only should be used in the business objects
    /// </summary>
    public static class PersonnelTempCardDo
    {
        /// <summary>
        /// Insert requires the type id, the *_ORIG fields, the start date, the status and the
        /// registration date and user. PTC_ID is not among them because Insert generates it, and
        /// PTC_ENDDATE is checked only by Update.
        /// </summary>
        private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult)
        {
            GenericDataObject.ValidateRequired(PersonnelTempCardTd._TP_ID, pValues, pResult);
            GenericDataObject.ValidateRequired(PersonnelTempCardTd._PTC_ISS_ID_ORIG, pValues, pResult);
            GenericDataObject.ValidateRequired(PersonnelTempCardTd._PTC_CD_ID_ORIG, pValues, pResult);
            GenericDataObject.ValidateRequired(PersonnelTempCardTd._PTC_CRDSNR_ORIG, pValues, pResult);
            GenericDataObject.ValidateRequired(PersonnelTempCardTd._PTC_CI_ID_ORIG, pValues, pResult);
            GenericDataObject.ValidateRequired(PersonnelTempCardTd._PTC_PRS_ID_ORIG, pValues, pResult);
            GenericDataObject.ValidateRequired(PersonnelTempCardTd._PTC_PRS_HRID_ORIG, pValues, pResult);
            GenericDataObject.ValidateRequired(PersonnelTempCardTd._PTC_CRDSNR_ORIG, pValues, pResult);
            GenericDataObject.ValidateRequired(PersonnelTempCardTd._PTC_STARTDATE, pValues, pResult);
            GenericDataObject.ValidateRequired(PersonnelTempCardTd._PTC_STATUS, pValues, pResult);
            GenericDataObject.ValidateRequired(PersonnelTempCardTd._PTC_REGDATE, pValues, pResult);
            GenericDataObject.ValidateRequired(PersonnelTempCardTd._PTC_REGUSER, pValues, pResult);
        }

        /// <summary>
        /// Update's only required field is PTC_ENDDATE, so an update without an end date is
        /// rejected before any transaction opens.
        /// </summary>
        private static void ValidateUpdate(DataFieldCollection pValues, OperationResult pResult)
        {
            GenericDataObject.ValidateRequired(PersonnelTempCardTd._PTC_ENDDATE, pValues, pResult);
        }

        /// <summary>
        /// Insert a PersonnelTempCard
        /// </summary>
        /// <param name="pValues">PersonnelTempCard fields values</param>
        /// <param name="pInfo"></param>
        /// <returns>A OperationResult with the PersonnelTempCard information</returns>
        public static OperationResult Insert(DataFieldCollection pValues, ConnectionInfo pInfo)
        {
            // Builds a DataBase from the connection info and passes it through the DataBase
            // overload's null guard.
            return Insert(Instance.CreateDatabase(pInfo), pValues);
        }

        /// <summary>
        /// Insert a PersonnelTempCard
        /// </summary>
        /// <param name="pDataBase">DataBase object</param>
        /// <param name="pValues">PersonnelTempCard fields values</param>
        /// <returns>A OperationResult with the PersonnelTempCard information</returns>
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
        /// Insert a PersonnelTempCard
        /// </summary>
        /// <param name="pTransaction">Transaction object</param>
        /// <param name="pPersonnelTempCardValues">PersonnelTempCard fields values</param>
        /// <returns>A OperationResult with the PersonnelTempCard information</returns>
        public static OperationResult Insert(Transaction pTransaction, DataFieldCollection pPersonnelTempCardValues)
        {
            // Passes a null DataBase, so the main method uses the caller's transaction and leaves
            // commit or rollback to the caller.
            if (pTransaction != null)
                return Insert(null, pTransaction, pPersonnelTempCardValues);
            else
                throw new System.Exception(ErrorCodes.Transaction_CannotBeNull);
        }

        /// <summary>
        /// Insert a PersonnelTempCard
        /// </summary>
        /// <param name="pDataBase">DataBase object</param>
        /// <param name="pTransaction">Transaction object</param>
        /// <param name="pPersonnelTempCardValues">PersonnelTempCard fields values</param>
        /// <returns>A OperationResult with the PersonnelTempCard information</returns>
        public static OperationResult Insert(DataBase pDataBase, Transaction pTransaction, DataFieldCollection pPersonnelTempCardValues)
        {
            // True only when no transaction was passed; it decides whether this method creates and
            // ends the transaction.
            bool newTransaction = pTransaction == null;
            InsertCommand oInsert;
            OperationResult oReturn = new OperationResult(PersonnelTempCardTd.TableName, "PersonnelTempCard");

            // Required-field and conversion checks run before a transaction exists, so invalid
            // input skips the database entirely and the final block finds pTransaction null.
            ValidateInsert(pPersonnelTempCardValues, oReturn);
            GenericDataObject.ValidateConversion(pPersonnelTempCardValues, oReturn);
            if (oReturn.IsValid)
            {
                try
                {
                    if (newTransaction)
                    {
                        oReturn.Trace("PersonnelTempCard: Transação local, instanciando banco...");
                        pTransaction = new Transaction(pDataBase);
                    }

                    oInsert = new InsertCommand(PersonnelTempCardTd.TableName);

                    oReturn.Trace("PersonnelTempCard: Pegando Sequence");
                    // The new id is read from the sequence named PTC_ID through the DataBase
                    // object, before any column is added to the insert.
                    decimal pm_id = DataBaseSequence.GetNext(pDataBase, "PTC_ID");
                    oReturn.Trace("PersonnelTempCard: Adicionando campos ao objeto de insert");
                    // Adding PTC_ID to the caller's collection makes it part of the insert loop
                    // below, and the generated id stays visible to the caller after the call
                    // returns, for example for a later Update, which filters on PTC_ID.
                    pPersonnelTempCardValues.Add(PersonnelTempCardTd._PTC_ID, pm_id);
                    foreach (DataField oField in pPersonnelTempCardValues.Keys)
                    {
                        // Each field becomes a column with its DBType cast to ItemType; only
                        // fields in the collection are inserted.
                        oInsert.Fields.Add(oField.Name, pPersonnelTempCardValues[oField], (ItemType)oField.DBType);
                    }

                    oReturn.Trace("PersonnelTempCard: Executando o Insert");
                    oInsert.Execute(pTransaction);
                }
                catch (System.Exception oException)
                {
                    // The exception is kept in the result instead of thrown, and the block below
                    // chooses between commit and rollback from IsValid.
                    oReturn.OperationException = new SerializableException(oException);
                }
            }

            // This block sits outside the try, so it runs whichever branch was taken. The null
            // check covers failed validation, where no transaction was opened. Exceptions from
            // Commit or Rollback here are not caught and reach the caller.
            if (newTransaction && pTransaction != null)
            {
                if (oReturn.IsValid)
                {
                    oReturn.Trace("PersonnelTempCard: Insert finalizado, executando commit");
                    pTransaction.Commit();
                }
                else
                {
                    oReturn.Trace("PersonnelTempCard: Insert com erro, executando rollback");
                    pTransaction.Rollback();
                }
            }
            return oReturn;
        }

        /// <summary>
        /// Update a PersonnelTempCard
        /// </summary>
        /// <param name="pPersonnelTempCardGroupsValues">PersonnelTempCard fields values</param>
        /// <param name="pDataBase">DataBase</param>
        /// <returns>A OperationResult withthe PersonnelTempCard information</returns>
        public static OperationResult Update(DataFieldCollection pPersonnelTempCardGroupsValues, DataBase pDataBase)
        {
            // Null guard; passing a null transaction makes the main Update open a local one from
            // this DataBase.
            if (pDataBase != null)
                return Update(pPersonnelTempCardGroupsValues, pDataBase, null);
            else
                throw new System.Exception(ErrorCodes.DataBase_CannotBeNull);
        }

        public static OperationResult Update(DataFieldCollection pPersonnelTempCardValues, ConnectionInfo pInfo)
        {
            // Builds the DataBase from the connection info and reuses the overload above,
            // including its null guard.
            return Update(pPersonnelTempCardValues, Instance.CreateDatabase(pInfo));
        }

        /// <summary>
        /// Update a PersonnelTempCard
        /// </summary>
        /// <param name="pPersonnelTempCardValues">PersonnelTempCard fields values</param>
        /// <param name="pDataBase">DataBase</param>
        /// <param name="pTransaction">Transaction object</param>
        /// <returns>A OperationResult withthe PersonnelTempCard information</returns>
        public static OperationResult Update(DataFieldCollection pPersonnelTempCardValues, DataBase pDataBase, Transaction pTransaction)
        {
            // True only when no transaction was passed; it decides whether this method creates,
            // commits and rolls back the transaction.
            bool newTransaction = pTransaction == null;
            UpdateCommand oUpdate;
            OperationResult oReturn = new OperationResult(PersonnelTempCardTd.TableName, "PersonnelTempCard");

            // Only the end-date requirement is checked; unlike Insert, no conversion check runs
            // before the update.
            ValidateUpdate(pPersonnelTempCardValues, oReturn);
            if (oReturn.IsValid)
            {
                try
                {
                    if (newTransaction)
                    {
                        oReturn.Trace("PersonnelTempCard: Transação local, instanciando banco...");
                        pTransaction = new Transaction(pDataBase);
                    }

                    //Monta o comando de para o update
                    oUpdate = new UpdateCommand(PersonnelTempCardTd.TableName);

                    oReturn.Trace("PersonnelTempCard: Adicionando campos ao objeto de update");
                    // All fields in the collection, PTC_ID included, go into the SET list, so only
                    // the fields present are written.
                    foreach (DataField oField in pPersonnelTempCardValues.Keys)
                    {
                        oUpdate.Fields.Add(oField.Name, pPersonnelTempCardValues[oField], (ItemType)oField.DBType);
                    }
                    // If the column is named PTC_ID, the condition reads "WHERE PTC_ID =
                    // >>PTC_ID", and the parameter added next must carry the same name to bind to
                    // that placeholder.
                    oUpdate.Condition = $"WHERE {PersonnelTempCardTd._PTC_ID.Name} = >>{PersonnelTempCardTd._PTC_ID.Name}";
                    // The id is converted with DBToDecimal before binding, the same type as the
                    // decimal the insert sequence produced.
                    oUpdate.Conditions.Add(PersonnelTempCardTd._PTC_ID.Name, pPersonnelTempCardValues[PersonnelTempCardTd._PTC_ID].DBToDecimal());

                    oReturn.Trace("PersonnelTempCard: Executando o Update");
                    oUpdate.Execute(pTransaction);
                }
                catch (Exception oException)
                {
                    oReturn.OperationException = new SerializableException(oException);
                    // A local transaction is rolled back as soon as the update fails.
                    if (newTransaction)
                        pTransaction.Rollback();
                }
            }

            // Reached whether or not the update threw. Commit happens only for a local transaction
            // with a valid result, and exceptions from Commit or Rollback here are not caught.
            if (newTransaction && pTransaction != null)
            {
                if (oReturn.IsValid)
                {
                    oReturn.Trace("PersonnelTempCard: Insert finalizado, executando commit");
                    pTransaction.Commit();
                }
                else
                {
                    oReturn.Trace("PersonnelTempCard: Insert com erro, executando rollback");
                    pTransaction.Rollback();
                }
            }

            return oReturn;
        }
    }
}
