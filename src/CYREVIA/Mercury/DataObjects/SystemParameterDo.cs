/*
 * Inserts and updates SystemParameter rows. The Insert overloads all lead into one method that
 * takes a database, a transaction or both. A caller's transaction is used as it is and left open;
 * otherwise a transaction is opened on the database, committed on success and rolled back on an
 * exception. Update and UpdateParamBusVal use the same local-transaction pattern but decide
 * between commit and rollback from the result's validity after the command runs. Exceptions from
 * the commands are returned in the OperationResult, while a null database or transaction in the
 * two-argument overloads throws.
 */
using System;

using CYREVIA.Framework;
using CYREVIA.Framework.Exceptions;
using CYREVIA.Framework.DataBase;

using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Classe estática responsável pelas operações com banco de dados da tabela SystemParameter.
    /// </summary>
    public static class SystemParameterDo
    {
        #region Insert

        public static OperationResult Insert(DataFieldCollection pValues, ConnectionInfo pInfo)
        {
            // The database is created from the connection info and passed on without a
            // transaction, so the insert runs in its own transaction and commits it.
            return SystemParameterDo.Insert(Instance.CreateDatabase(pInfo), pValues);
        }

        public static OperationResult Insert(DataBase pDataBase, DataFieldCollection pValues)
        {
            // A null database is rejected by throwing, not through an OperationResult.
            if (pDataBase != null)
                return SystemParameterDo.Insert(pDataBase, null, pValues);
            else
                throw new Exception(ErrorCodes.DataBase_CannotBeNull);
        }

        public static OperationResult Insert(Transaction pTransaction, DataFieldCollection pValues)
        {
            // The database argument is passed as null because the transaction is used directly.
            // The insert is then left uncommitted for the caller.
            if (pTransaction != null)
                return SystemParameterDo.Insert(null, pTransaction, pValues);
            else
                throw new Exception(ErrorCodes.Transaction_CannotBeNull);
        }

        public static OperationResult Insert(DataBase pDataBase, Transaction pTransaction, DataFieldCollection pValues)
        {
            OperationResult result = new OperationResult(SystemParameterTd.TableName, "SystemParameterDo");

            // Only conversion is validated here; there is no required-field check before the
            // insert.
            GenericDataObject.ValidateConversion(pValues, result);

            if (result.IsValid)
            {
                Transaction localTransaction = null;
                try
                {
                    InsertCommand insert = new InsertCommand(SystemParameterTd.TableName);

                    result.Trace("SystemParameterDo: Adicionando campos ao objeto de insert");
                    // Every entry in pValues is sent as a column, with no filtering against the
                    // table's field list, so any entry that is not a SystemParameter column goes
                    // into the command too.
                    foreach (DataField field in pValues.Keys)
                    {
                        insert.Fields.Add(field.Name, pValues[field], (ItemType)field.DBType);
                    }

                    result.Trace("SystemParameterDo: Executando o Insert");
                    // Execute receives only the transaction, so a local transaction is opened
                    // on pDataBase when none was passed in.
                    localTransaction = pTransaction ?? new Transaction(pDataBase);
                    insert.Execute(localTransaction);
                    // A transaction supplied by the caller is never committed here.
                    if (pTransaction == null)
                        localTransaction.Commit();

                }
                catch (Exception ex)
                {
                    result.OperationException = new SerializableException(ex);
                    // Rollback runs only for a transaction opened here. localTransaction is still
                    // null if the exception came before it was created, and nothing is rolled back
                    // then.
                    if (pTransaction == null && localTransaction != null)
                        localTransaction.Rollback();
                }
            }
            return result;

        }

        #endregion
        #region Update

        /// <summary>
        /// Updates rows matched by SP_TYPE and SP_CODE, and no validation runs before the command
        /// is built. Key entries go to Conditions to supply the two placeholders, and every other
        /// entry becomes a SET column.
        /// </summary>
        public static OperationResult Update(DataFieldCollection pValues, DataBase pDataBase, Transaction pTransaction)
        {
            bool transactionIsNull = (pTransaction == null) ? true : false;
            OperationResult result = new OperationResult(SystemParameterTd.TableName, "SYSTEMPARAMETERS");

            if (result.IsValid)
            {
                try
                {
                    if (transactionIsNull)
                    {
                        result.Trace("SystemParameters: Transação local, instanciando banco...");
                        // The local transaction is created inside the try. If creating it throws,
                        // pTransaction stays null and no commit or rollback is attempted.
                        pTransaction = new Transaction(pDataBase);
                    }

                    UpdateCommand update = new UpdateCommand(SystemParameterTd.TableName);

                    update.Condition = " WHERE SP_TYPE = <<SP_TYPE AND SP_CODE = <<SP_CODE";

                    foreach (DataField field in pValues.Keys)
                    {
                        if (SystemParameterTd.PKFields.Contains(field))
                        {
                            update.Conditions.Add(field.Name, pValues[field], (ItemType)field.DBType);
                        }
                        else
                        {
                            update.Fields.Add(field.Name, pValues[field], (ItemType)field.DBType);
                        }
                    }

                    result.Trace("SystemParameters: Executando o Update");
                    update.Execute(pTransaction.DataBase, false, SystemParameterTd._SP_STATUS.Name);
                }
                catch (Exception exception)
                {
                    result.OperationException = new SerializableException(exception);
                }

                // Commit or rollback is decided after the command, from the result's validity, and
                // only for a transaction created in this call.
                if (transactionIsNull && pTransaction != null)
                {
                    if (result.IsValid)
                    {
                        result.Trace("SystemParameters: Insert finalizado, executando commit");
                        pTransaction.Commit();
                    }
                    else
                    {
                        result.Trace("SystemParameters: Insert com erros, executando rollback");
                        pTransaction.Rollback();
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Sets a new SP_VALUE on every row of one SP_TYPE whose current SP_VALUE matches a LIKE
        /// pattern, so a single call can change many rows. Example: with SP_TYPE T, SP_VALUE_LIKE P
        /// and SP_VALUE V, every row of type T whose value is LIKE P gets V.
        /// </summary>
        public static OperationResult UpdateParamBusVal(DataBase pDataBase, Transaction pTransaction, DataFieldCollection pValues)
        {
            bool         transactionIsNull = (pTransaction == null) ? true : false;
            OperationResult result            = new OperationResult(SystemParameterTd.TableName, "SystemParameters");

            GenericDataObject.ValidateConversion(pValues, result);

            if (result.IsValid)
            {
                try
                {
                    if (transactionIsNull)
                    {
                        result.Trace("SystemParameters: Transação local, instanciando banco...");
                        pTransaction = new Transaction(pDataBase);
                    }

                    UpdateCommand update = new UpdateCommand(SystemParameterTd.TableName);

                    // The LIKE right side takes its value from the separate SP_VALUE_LIKE field,
                    // so the match pattern and the new SP_VALUE can differ in one statement.
                    update.Condition = string.Format(" WHERE {0} = <<{0} AND {1} LIKE <<{2}",
                                                        SystemParameterTd._SP_TYPE.Name,
                                                        SystemParameterTd._SP_VALUE.Name,
                                                        SystemParameterTd._SP_VALUE_LIKE.Name);

                    result.Trace("SystemParameters: Adicionando condicao ao objeto de update");
                    // Only three fields are used: SP_TYPE and SP_VALUE_LIKE become conditions,
                    // SP_VALUE becomes the one SET column, and any other entry in pValues is
                    // ignored.
                    foreach (DataField field in pValues.Keys)
                    {
                        if (field.Name == SystemParameterTd._SP_TYPE.Name || field.Name == SystemParameterTd._SP_VALUE_LIKE.Name)
                        {
                            update.Conditions.Add(field.Name, pValues[field], (ItemType)field.DBType);
                        }
                        else if (field.Name == SystemParameterTd._SP_VALUE.Name)
                        {
                            update.Fields.Add(field.Name, pValues[field], (ItemType)field.DBType);
                        }
                    }

                    result.Trace("SystemParameters: Executando o Update");
                    update.Execute(pTransaction);
                }
                catch (Exception exception)
                {
                    result.OperationException = new SerializableException(exception);
                }
            }

            // This sits outside the IsValid block. On a conversion failure no transaction is
            // created, so no commit or rollback is attempted then.
            if (transactionIsNull && pTransaction != null)
            {
                if (result.IsValid)
                {
                    result.Trace("SystemParameters: Update finalizado, executando commit");
                    pTransaction.Commit();
                }
                else
                {
                    result.Trace("SystemParameters: Update realizado com erros, executando rollback");
                    pTransaction.Rollback();
                }
            }
            return result;
        }

        #endregion
    }
}
