/*
 * Writes rows of the table named by EodProfilesXApplicationsTd.TableName, turning a
 * DataFieldCollection of column-value pairs into one InsertCommand or UpdateCommand. The Insert
 * overloads funnel down to the three-argument form, which validates, builds the command from every
 * pair and executes it. Each three-argument method opens its own Transaction when passed null and
 * commits it itself, rolling it back after a caught exception; with a caller's transaction it
 * neither commits nor rolls back. Exceptions raised while building or running a command are stored
 * in the returned OperationResult rather than rethrown.
 */
using System;
using System.Linq;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
namespace CYREVIA.Mercury.DataObjects
{
    public static class EodProfilesXApplicationsDo
    {
        /// <summary>
        /// The required-field checks for EPRF_ID, APP_ID and ISS_ID run only when
        /// ValidateConversion left the result valid. Each check writes into pResult rather than
        /// returning a value.
        /// </summary>
        private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);

            if (pResult.IsValid)
            {
                GenericDataObject.ValidateRequired(EodProfilesXApplicationsTd._EPRF_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(EodProfilesXApplicationsTd._APP_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(EodProfilesXApplicationsTd._ISS_ID, pValues, pResult);
            }
        }
        public static OperationResult Insert(ConnectionInfo pConnectionInfo, DataFieldCollection pValues)
        {
            // The created DataBase is passed on unchecked. If it is null, the next overload throws
            // DataBase_CannotBeNull instead of returning a result.
            return Insert(Instance.CreateDatabase(pConnectionInfo), pValues);
        }

        public static OperationResult Insert(DataBase pDataBase, DataFieldCollection pValues)
        {
            // A null transaction makes the three-argument Insert open, commit or roll back its
            // own.
            if (pDataBase != null)
                return Insert(pDataBase, null, pValues);
            else
                throw new Exception(ErrorCodes.DataBase_CannotBeNull);
        }

        public static OperationResult Insert(DataBase pDataBase, Transaction pTransaction, DataFieldCollection pValues)
        {
            // Captured before pTransaction is reassigned below, so later steps still know whether
            // this call owns the transaction.
            bool mLocalTransaction = (pTransaction == null);
            InsertCommand vInsertCommand;

            OperationResult vResult = new OperationResult(EodProfilesXApplicationsTd.TableName, "EodProfilesXApplicationsTd");

            try
            {
                // Validation sits inside the try, so an exception thrown by it is also recorded in
                // vResult.
                ValidateInsert(pValues, vResult);

                if (vResult.IsValid)
                {
                    // Nao esta participando de transacao...instanciando
                    if (mLocalTransaction)
                    {
                        vResult.Trace("EOD_PROFILESXAPPLICATIONS: Transação local, instanciando banco...");
                        // Opened only after validation passes, so rejected input never starts a
                        // transaction.
                        pTransaction = new Transaction(pDataBase);
                    }


                    vInsertCommand = new InsertCommand(EodProfilesXApplicationsTd.TableName);

                    

                    vResult.Trace("EOD_PROFILESXAPPLICATIONS: Pegando Sequence");

                    // Every key in pValues becomes an inserted column, with its DBType cast
                    // through int to the command's ItemType. Nothing filters out columns the table
                    // lacks.
                    foreach (DataField column in pValues.Keys)
                    {
                        vInsertCommand.Fields.Add(column.Name, pValues[column],
                            (ItemType)(int)column.DBType);
                    }

                    vResult.Trace("EOD_PROFILESXAPPLICATIONS: Executando o Insert");
                    vInsertCommand.Execute(pTransaction);

                                    
                }

                // Runs even when validation failed. In that case no transaction was opened and
                // pTransaction is still null, which the else-if guard allows for.
                if (mLocalTransaction)
                {
                    if (vResult.IsValid)
                    {
                        vResult.Trace("EOD_PROFILESXAPPLICATIONS: Insert finalizado, executando commit");
                        pTransaction.Commit();
                    }
                    else if (pTransaction != null)
                    {
                        vResult.Trace("EOD_PROFILESXAPPLICATIONS: Insert realizado com erros, executando rollback");
                        pTransaction.Rollback();
                    }

                }
            }
            catch (Exception ex)
            {
                // Failures from Execute and from Commit both land here. A failing rollback is
                // swallowed, so the stored exception stays the first one.
                vResult.OperationException = new SerializableException(ex);
                if (mLocalTransaction && pTransaction != null)
                {
                    try { pTransaction.Rollback(); }
                    catch (Exception) { }
                }
            }

            return vResult;
        }


        /// <summary>
        /// Pairs whose column is in PKFields select the rows, and all other pairs are written.
        /// Unlike Insert, only conversion is checked, so no column is required.
        /// </summary>
        public static OperationResult Update(DataBase pDataBase, Transaction pTransaction, DataFieldCollection pValues)
        {
            bool vLocalTransaction = (pTransaction == null);

            OperationResult vResult = new OperationResult(EodProfilesXApplicationsTd.TableName,
                "EodProfilesXApplicationsTd");

            // Called outside the try, so an exception from it reaches the caller. A conversion
            // failure returns before any transaction is opened.
            GenericDataObject.ValidateConversion(pValues, vResult);


            if (vResult.IsValid)
            {
                try
                {
                    // Nao esta participando de transacao...instanciando
                    if (vLocalTransaction)
                    {
                        vResult.Trace("EodProfilesXApplicationsTd: Transação local, instanciando banco...");
                        pTransaction = new Transaction(pDataBase);
                    }

                    // Executando o comando em Banco.
                    UpdateCommand vUpdateCommand = new UpdateCommand(EodProfilesXApplicationsTd.TableName);
                    vResult.Trace("EodProfilesXApplicationsTd: Adicionando campos ao objeto de update");

                    // Starting with 1=1 lets each key column be appended the same way, as AND name
                    // = <<name, using the same name its value is added under in Conditions. For
                    // keys named EPRF_ID and APP_ID the condition becomes " WHERE 1=1  AND EPRF_ID
                    // = <<EPRF_ID  AND APP_ID = <<APP_ID ".
                    string mCondition = " WHERE 1=1 ";

                    foreach (DataField column in pValues.Keys)
                    {
                        if (!(EodProfilesXApplicationsTd.PKFields.Contains(column)))
                        {
                            vUpdateCommand.Fields.Add(column.Name, pValues[column],
                                (ItemType)(int)column.DBType);
                        }
                        else
                        {
                            mCondition += " AND " + column.Name + " = <<" + column.Name + " ";
                            vUpdateCommand.Conditions.Add(column.Name, pValues[column],
                                (ItemType)(int)column.DBType);
                        }
                    }

                    vUpdateCommand.Condition = mCondition;

                    vResult.Trace("EOD_PROFILESXAPP: Executando o Update");
                    vUpdateCommand.Execute(pTransaction);

                    // Only a commit is done here. On failure the catch rolls back a local
                    // transaction.
                    if (vLocalTransaction && vResult.IsValid)
                    {
                        vResult.Trace("EOD_PROFILESXAPP: Update finalizado, executando commit");
                        pTransaction.Commit();
                    }
                }
                catch (Exception ex)
                {
                    vResult.OperationException = new SerializableException(ex);
                    if (vLocalTransaction && pTransaction != null)
                    {
                        try { pTransaction.Rollback(); }
                        catch (Exception) { }
                    }
                }
            }
            return vResult;
        }


        /// <summary>
        /// Sets EPRFAPP_STATUS to "I" on the rows matching all pairs in pValues. Every pair, key or
        /// not, becomes an equality condition. For example, a collection with one column holding 5
        /// gives " WHERE 1=1  AND col = &lt;&lt;col " and marks each row whose col equals 5.
        /// </summary>
        public static OperationResult InactiveAppsXProfiles(DataBase pDataBase, Transaction pTransaction, DataFieldCollection pValues)
        {
            bool vLocalTransaction = (pTransaction == null);

            OperationResult vResult = new OperationResult(EodProfilesXApplicationsTd.TableName,
                "EodProfilesXApplicationsTd");

            // As in Update, conversion is checked outside the try, before any transaction exists.
            GenericDataObject.ValidateConversion(pValues, vResult);


            if (vResult.IsValid)
            {
                try
                {
                    // Nao esta participando de transacao...instanciando
                    if (vLocalTransaction)
                    {
                        vResult.Trace("EodProfilesXApplicationsTd: Transação local, instanciando banco...");
                        pTransaction = new Transaction(pDataBase);
                    }

                    // Executando o comando em Banco.
                    UpdateCommand vUpdateCommand = new UpdateCommand(EodProfilesXApplicationsTd.TableName);
                    vResult.Trace("EodProfilesXApplicationsTd: Adicionando campos ao objeto de update");

                    string mCondition = " WHERE 1=1 ";

                    foreach (DataField column in pValues.Keys)
                    {
                        mCondition += " AND " + column.Name + " = <<" + column.Name + " ";
                        vUpdateCommand.Conditions.Add(column.Name, pValues[column],
                            (ItemType)(int)column.DBType);
                    }

                    // The status is the only column written, whatever pValues holds.
                    vUpdateCommand.Fields.Add(EodProfilesXApplicationsTd._EPRFAPP_STATUS.Name, "I", (ItemType)(int)EodProfilesXApplicationsTd._EPRFAPP_STATUS.DBType);


                    vUpdateCommand.Condition = mCondition;

                    vResult.Trace("EOD_PROFILESXAPP: Executando o Update");
                    vUpdateCommand.Execute(pTransaction);

                    if (vLocalTransaction && vResult.IsValid)
                    {
                        vResult.Trace("EOD_PROFILESXAPP: Update finalizado, executando commit");
                        pTransaction.Commit();
                    }
                }
                catch (Exception ex)
                {
                    vResult.OperationException = new SerializableException(ex);
                    if (vLocalTransaction && pTransaction != null)
                    {
                        try { pTransaction.Rollback(); }
                        catch (Exception) { }
                    }
                }
            }
            return vResult;
        }
    }
}
