/*
 * Inserts and updates rows of the UserAccountDt table with static methods that report database
 * errors in an OperationResult instead of throwing. Only the argument checks in the short Insert
 * overloads throw. Those overloads all lead to the three-argument Insert: connection info is
 * turned into a database, a database alone is passed on with a null transaction, and a transaction
 * alone is passed on with a null database. The main Insert validates first. It then opens a local
 * transaction when none was given, takes the next id, copies every key into the insert, and
 * commits or rolls back only a transaction it opened itself. Update builds a keyed update on the
 * caller's transaction.
 */
using System;

using CYREVIA.Framework;
using CYREVIA.Framework.Exceptions;

using CYREVIA.Framework.DataBase;

using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.TableDefinitions;


namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Summary description for UserAccountDt.
    /// </summary>
    public static class UserAccountDtDo
    {
        #region Validacao do DataObject

        /// <summary>
        /// Method responsible for validating inserting rules
        /// </summary>
        /// <param name="pValues"></param>
        /// <param name="pResult"></param>
        private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult)
        {
            // Conversion runs first, then each required field, so all errors are gathered into one
            // result.
            GenericDataObject.ValidateConversion(pValues, pResult);

            // _USRAD_ID is not among the required fields, because Insert assigns it from a
            // sequence after validation has passed.
            GenericDataObject.ValidateRequired(UserAccountDtTd._USRA_ID, pValues, pResult);
            GenericDataObject.ValidateRequired(UserAccountDtTd._USRAD_TYPE, pValues, pResult);
            GenericDataObject.ValidateRequired(UserAccountDtTd._USRAD_TRANVALUE, pValues, pResult);
            GenericDataObject.ValidateRequired(UserAccountDtTd._USRAD_TRANDATE, pValues, pResult);
            GenericDataObject.ValidateRequired(UserAccountDtTd._USRAD_STATUS, pValues, pResult);
            GenericDataObject.ValidateRequired(UserAccountDtTd._USRAD_REGDATE, pValues, pResult);
            GenericDataObject.ValidateRequired(UserAccountDtTd._USRAD_REGUSER, pValues, pResult);
        }
        #endregion
        #region Insert Methods

        public static OperationResult Insert(DataFieldCollection pValues, ConnectionInfo pInfo)
        {
            // The created database goes through the overload below, which throws if it is null.
            return Insert(pValues, Instance.CreateDatabase(pInfo));
        }

        public static OperationResult Insert(DataFieldCollection pValues, DataBase pDataBase)
        {
            if (pDataBase != null)
                return Insert(pValues, pDataBase, null);
            else
                throw new Exception(ErrorCodes.DataBase_CannotBeNull);
        }

        /// <summary>
        /// With a caller's transaction, the main Insert neither commits nor rolls back, so the
        /// caller decides the outcome.
        /// </summary>
        public static OperationResult Insert(DataFieldCollection pValues, Transaction pTransaction)
        {
            if (pTransaction != null)
                return Insert(pValues, null, pTransaction);
            else
                throw new Exception(ErrorCodes.Transaction_CannotBeNull);
        }

        /// <summary>
        /// Validates, assigns _USRAD_ID from a sequence and inserts. The transaction is committed
        /// or rolled back here only when it was created here.
        /// </summary>
        public static OperationResult Insert(DataFieldCollection pValues, DataBase pDataBase, Transaction pTransaction)
        {
            // This is captured before pTransaction may be replaced, because after that the method
            // could no longer tell whether the transaction belongs to it.
            bool transactionIsNull = (pTransaction == null) ? true : false;
            OperationResult result = new OperationResult(UserAccountDtTd.TableName, "UserAccountDtDo");

            ValidateInsert(pValues, result);

            // If validation fails, no transaction is opened and no commit or rollback happens, and
            // the result carries only the validation errors.
            if (result.IsValid)
            {
                try
                {

                    if (transactionIsNull)
                    {
                        result.Trace("UserAccountDt: Transação local, instanciando banco...");
                        // The new transaction takes the caller's place for the rest of the method
                        // and is closed in the block after the catch.
                        pTransaction = new Transaction(pDataBase);
                    }

                    InsertCommand insert = new InsertCommand(UserAccountDtTd.TableName);

                    result.Trace("UserAccountDt: Pegando Sequence");
                    // The sequence is fetched through pDataBase and named after the id column.
                    // Through the Transaction-only overload pDataBase is null.
                    decimal value = DataBaseSequence.GetNext(pDataBase, UserAccountDtTd._USRAD_ID.Name);

                    result.Trace("UserAccountDt: Adicionando campos ao objeto de insert");
                    // The id is added to the caller's collection. Reusing that collection for a
                    // second insert adds the id twice.
                    pValues.Add(UserAccountDtTd._USRAD_ID, value);
                    // There is no TableFields filter here, so every key, including the id just
                    // added, becomes an insert column. pValues must therefore hold only real
                    // columns.
                    foreach (DataField field in pValues.Keys)
                    {
                        insert.Fields.Add(field.Name, pValues[field], (ItemType)field.DBType);
                    }

                    result.Trace("UserAccountDt: Executando o Insert");
                    insert.Execute(pTransaction);
                }
                catch (Exception ex)
                {
                    result.OperationException = new SerializableException(ex);
                }

                // This runs after the catch, so an exception during the insert still reaches the
                // rollback of a transaction opened here.
                if (transactionIsNull)
                {
                    if (result.IsValid)
                    {
                        result.Trace("UserAccountDt: Insert finalizado, executando commit");
                        pTransaction.Commit();
                    }
                    else
                    {
                        result.Trace("UserAccountDt: Insert com erros, executando rollback");
                        pTransaction.Rollback();
                    }
                }
            }
            return result;
        }
        #endregion
        #region ManyToOne Methods
        #endregion
        #region OneToMany Methods
        #endregion
        #region OneToOne Methods
        #endregion
        #region CustomMethods

        #endregion
        #region Update Methods
        /// <summary>
        /// Updates by _USRAD_ID and runs nothing before it. The caller owns the transaction and its
        /// commit.
        /// </summary>
        public static OperationResult Update(DataFieldCollection pValues, Transaction pTransaction)
        {
            OperationResult result = new OperationResult(UserAccountDtTd.TableName, "UserAccountDt");

            // No validation comes before this, so the check always passes and the update is
            // attempted.
            if (result.IsValid)
            {
                try
                {
                    UpdateCommand update = new UpdateCommand(UserAccountDtTd.TableName);
                    // Only _USRAD_ID is named in the condition, so pValues must carry it.
                    update.Condition = string.Format(" WHERE {0} = <<{0} ", UserAccountDtTd._USRAD_ID.Name);
                    foreach (DataField field in pValues.Keys)
                    {
                        // Primary-key fields become WHERE parameters and all other fields go to
                        // SET, with no check against the table's columns.
                        if (UserAccountDtTd.PKFields.Contains(field))
                            update.Conditions.Add(field.Name, pValues[field], (ItemType)field.DBType);
                        else
                            update.Fields.Add(field.Name, pValues[field], (ItemType)field.DBType);
                    }
                    result.Trace("UserAccountDtDo: Executando o Update");
                    // Nothing here commits, so the change stays pending in the caller's
                    // transaction.
                    update.Execute(pTransaction);
                }
                catch (Exception ex)
                {
                    // Errors are stored rather than thrown, so callers must check IsValid on the
                    // returned result.
                    result.OperationException = new SerializableException(ex);
                }
            }
            return result;
        }
        #endregion
    }
}
