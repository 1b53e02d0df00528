/*
 * Inserts rows into the EOD profiles table and updates rows of the transport providers table
 * through the framework's InsertCommand and UpdateCommand. Each method reports its outcome in an
 * OperationResult: validation errors are recorded there, and exceptions raised inside the try
 * blocks are stored there rather than thrown. A method opens its own Transaction only when the
 * caller passes none, and it commits or rolls back only that transaction, leaving a caller's
 * transaction for the caller to finish. The update methods turn fields into a WHERE text of quoted
 * literals, with any single quote in a value doubled, and put the other fields into the command's
 * field list.
 */
using System;
using System.Data.OracleClient;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects
{
    public static class EodProfilesDo
    {
        #region Private Methods
        /// <summary>
        /// Checks conversion first. The four required-field checks run only if conversion passed,
        /// so input that fails conversion reports no missing-field errors.
        /// </summary>
        private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);

            if (pResult.IsValid)
            {
                GenericDataObject.ValidateRequired(TableDefinitions.EodProfilesTd._EPRF_DESC, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.EodProfilesTd._EPRF_STATUS, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.EodProfilesTd._EPRF_REGDATE, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.EodProfilesTd._EPRF_REGUSER, pValues, pResult);

            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Builds a database from the connection info and hands over. Since no transaction is
        /// given, the insert runs in a local transaction that this class commits or rolls back.
        /// </summary>
        public static OperationResult Insert(ConnectionInfo pConnectionInfo, DataFieldCollection pValues)
        {
            return Insert(Instance.CreateDatabase(pConnectionInfo), pValues);
        }

        /// <summary>
        /// A null database throws instead of returning a result. Otherwise a null transaction is
        /// passed so the three-argument overload opens and owns one.
        /// </summary>
        public static OperationResult Insert(DataBase pDataBase, DataFieldCollection pValues)
        {
            if (pDataBase == null)
                throw new Exception(ErrorCodes.DataBase_CannotBeNull);
            else
                return Insert(pDataBase, null, pValues);
        }

        public static OperationResult Insert(DataBase pDataBase, Transaction pTransaction, DataFieldCollection pValues)
        {
            // Records whether this call owns the transaction. Only an owned transaction is
            // committed or rolled back here.
            Boolean lHasLocalTransaction = pTransaction == null;
            InsertCommand lCmd;
            OperationResult lOp = new OperationResult(TableDefinitions.EodProfilesTd.TableName, "EodProfilesTd");

            try
            {
                // Validation runs before any transaction exists, so invalid input never opens a
                // connection or runs the command.
                ValidateInsert(pValues, lOp);

                if (lOp.IsValid)
                {
                    if (lHasLocalTransaction)
                    {
                        lOp.Trace("EOD_PROFILES: Transação local, instanciando banco...");
                        pTransaction = new Transaction(pDataBase);
                    }

                    lCmd = new InsertCommand(TableDefinitions.EodProfilesTd.TableName);

                    // Every key in pValues becomes an inserted column, with the field's DBType
                    // cast to ItemType.
                    foreach (DataField field in pValues.Keys)
                    {
                        lCmd.Fields.Add(field.Name, pValues[field], (ItemType)field.DBType);
                    }

                    lOp.Trace("EOD_PROFILES: Executando o Insert");
                    lCmd.Execute(pTransaction);
                }

                // With invalid input and no caller transaction, pTransaction is still null here,
                // so the null check skips the rollback and nothing is committed.
                if (lHasLocalTransaction)
                {
                    if (lOp.IsValid)
                    {
                        lOp.Trace("EOD_PROFILES: Insert finalizado, executando commit");
                        pTransaction.Commit();
                    }
                    else if (pTransaction != null)
                    {
                        lOp.Trace("EOD_PROFILES: Insert realizado com erros, executando rollback");
                        pTransaction.Rollback();
                    }
                }
            }
            catch (Exception ex)
            {
                // Callers must inspect OperationException, because the exception does not
                // propagate.
                lOp.OperationException = new SerializableException(ex);
                if (lHasLocalTransaction && pTransaction != null)
                    pTransaction.Rollback();
            }

            return lOp;
        }

        /// <summary>
        /// pConnInfo is used only when pTransaction is null, to create the database for the local
        /// transaction. Validation runs before the try block.
        /// </summary>
        public static OperationResult Update(ConnectionInfo pConnInfo, Transaction pTransaction, DataFieldCollection pValues)
        {
            Boolean lHasLocalTransaction = pTransaction == null;
            UpdateCommand lCmd;
            OperationResult lOp = new OperationResult(TableDefinitions.EodProfilesTd.TableName, "EodProfilesTd");


            GenericDataObject.ValidateConversion(pValues, lOp);

            if (lOp.IsValid)
            {
                try
                {
                    if (lHasLocalTransaction)
                    {
                        lOp.Trace("EOD_PROFILES: Transação local, instanciando banco...");
                        pTransaction = new Transaction(Instance.CreateDatabase(pConnInfo));
                    }

                    lCmd = new UpdateCommand(TableDefinitions.EodProfilesTd.TableName);

                    lOp.Trace("EOD_PROFILES: Adicionando campos ao objeto de update");

                    // Starting with "1=1" lets each key field append " AND ..." the same way. If
                    // pValues holds no primary-key field, the condition has no key filter at all.
                    String lCondition = " WHERE 1=1 ";
                    foreach (DataField field in pValues.Keys)
                    {
                        // Non-key fields become update values, and primary-key fields go into the
                        // condition. For a key value A'B the text becomes " AND <name> = 'A''B'".
                        if (!TableDefinitions.EodProfilesTd.PKFields.Contains(field))
                            lCmd.Fields.Add(field.Name, pValues[field], (ItemType)field.DBType);
                        else
                            lCondition += " AND " + field.Name + " = '" + Convert.ToString(pValues[field]).Replace("'", "''") + "'";
                    }

                    lCmd.Condition = lCondition;

                    lOp.Trace("EOD_PROFILES: Executando o Update");
                    lCmd.Execute(pTransaction);

                    // The commit happens only for a transaction this method opened. A caller's
                    // transaction is left open.
                    if (lHasLocalTransaction && lOp.IsValid)
                    {
                        lOp.Trace("EOD_PROFILES: Update finalizado, executando commit");
                        pTransaction.Commit();
                    }
                }
                catch (Exception ex)
                {
                    lOp.OperationException = new SerializableException(ex);
                    if (lHasLocalTransaction && pTransaction != null)
                        pTransaction.Rollback();
                }
            }

            return lOp;
        }

        /// <summary>
        /// Same flow as Update, but it targets the transport providers table and splits fields by
        /// that table's primary keys.
        /// </summary>
        public static OperationResult UpdateTransportProviders(ConnectionInfo pConnInfo, Transaction pTransaction, DataFieldCollection pValues)
        {
            Boolean lHasLocalTransaction = pTransaction == null;
            UpdateCommand lCmd;
            OperationResult lOp = new OperationResult(TableDefinitions.TransportProvidersTd.TableName, "TransportProvidersTd");

            // A failed validation returns before any transaction is opened or the update runs.
            GenericDataObject.ValidateConversion(pValues, lOp);
            if (!lOp.IsValid)
                return lOp;

            try
            {
                if (lHasLocalTransaction)
                {
                    lOp.Trace("TRANSPORTPROVIDERS: Transação local, instanciando banco...");
                    pTransaction = new Transaction(Instance.CreateDatabase(pConnInfo));
                }

                lCmd = new UpdateCommand(TableDefinitions.TransportProvidersTd.TableName);

                lOp.Trace("TRANSPORTPROVIDERS: Adicionando campos ao objeto de update");

                String lCondition = " WHERE 1=1 ";
                foreach (DataField field in pValues.Keys)
                {
                    if (!TableDefinitions.TransportProvidersTd.PKFields.Contains(field))
                        lCmd.Fields.Add(field.Name, pValues[field], (ItemType)field.DBType);
                    else
                        lCondition += " AND " + field.Name + " = '" + Convert.ToString(pValues[field]).Replace("'", "''") + "'";
                }

                lCmd.Condition = lCondition;

                lOp.Trace("TRANSPORTPROVIDERS: Executando o Update");
                lCmd.Execute(pTransaction);

                if (lHasLocalTransaction && lOp.IsValid)
                {
                    lOp.Trace("TRANSPORTPROVIDERS: Update finalizado, executando commit");
                    pTransaction.Commit();
                }
            }
            catch (Exception ex)
            {
                lOp.OperationException = new SerializableException(ex);
                if (lHasLocalTransaction && pTransaction != null)
                    pTransaction.Rollback();
            }

            return lOp;

        }

        /// <summary>
        /// Every field in pValues goes into the WHERE text, key or not, and the only column set is
        /// _EPRF_ID. For example, {A=1, B=x} gives " WHERE 1=1  AND A = '1' AND B = 'x'".
        /// </summary>
        public static OperationResult UpdateTranspProvRemoveProfile(ConnectionInfo pConnInfo, Transaction pTransaction, DataFieldCollection pValues)
        {
            Boolean lHasLocalTransaction = pTransaction == null;
            UpdateCommand lCmd;
            OperationResult lOp = new OperationResult(TableDefinitions.TransportProvidersTd.TableName, "TransportProvidersTd");

            GenericDataObject.ValidateConversion(pValues, lOp);

            if (lOp.IsValid)
            {
                try
                {
                    if (lHasLocalTransaction)
                    {
                        lOp.Trace("TRANSPORTPROVIDERS: Transação local, instanciando banco...");
                        pTransaction = new Transaction(Instance.CreateDatabase(pConnInfo));
                    }

                    lCmd = new UpdateCommand(TableDefinitions.TransportProvidersTd.TableName);

                    lOp.Trace("TRANSPORTPROVIDERS: Adicionando campos ao objeto de update");

                    String lCondition = " WHERE 1=1 ";
                    foreach (DataField field in pValues.Keys)
                    {
                        lCondition += " AND " + field.Name + " = '" + Convert.ToString(pValues[field]).Replace("'", "''") + "'";
                    }

                    // Sets _EPRF_ID to null on each matching row. It uses the transport providers
                    // definition for both the name and the type.
                    lCmd.Fields.Add(TableDefinitions.TransportProvidersTd._EPRF_ID.Name, null, (ItemType)TableDefinitions.TransportProvidersTd._EPRF_ID.DBType);

                    lCmd.Condition = lCondition;

                    lOp.Trace("TRANSPORTPROVIDERS: Executando o Update");
                    lCmd.Execute(pTransaction);

                    if (lHasLocalTransaction && lOp.IsValid)
                    {
                        lOp.Trace("TRANSPORTPROVIDERS: Update finalizado, executando commit");
                        pTransaction.Commit();
                    }
                }
                catch (Exception ex)
                {
                    lOp.OperationException = new SerializableException(ex);
                    if (lHasLocalTransaction && pTransaction != null)
                        pTransaction.Rollback();
                }
            }

            return lOp;

        }

        #endregion
    }
}
