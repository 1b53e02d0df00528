/*
 * Inserts one row into the table named by EodProfilesXAppsXValActTd.TableName from a
 * DataFieldCollection of column-value pairs. The ConnectionInfo and DataBase overloads funnel into
 * the three-argument Insert. That method checks conversion and the EPRFAPP_ID and VA_ID columns,
 * opens its own Transaction when given none, executes one InsertCommand and reports the outcome in
 * an OperationResult.
 */
using System;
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
namespace CYREVIA.Mercury.DataObjects
{
    public static class EodProfilesXAppsXValActDo
    {
        /// <summary>
        /// Required checks run only if every value converted, and they write into the same pResult.
        /// </summary>
        private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);

            if (pResult.IsValid)
            {
                GenericDataObject.ValidateRequired(EodProfilesXAppsXValActTd._EPRFAPP_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(EodProfilesXAppsXValActTd._VA_ID, pValues, pResult);
            }
        }
        public static OperationResult Insert(ConnectionInfo pConnectionInfo, DataFieldCollection pValues)
        {
            // A null from CreateDatabase makes the next overload throw DataBase_CannotBeNull.
            return Insert(Instance.CreateDatabase(pConnectionInfo), pValues);
        }

        public static OperationResult Insert(DataBase pDataBase, DataFieldCollection pValues)
        {
            if (pDataBase != null)
                return Insert(pDataBase, null, pValues);
            else
                throw new Exception(ErrorCodes.DataBase_CannotBeNull);
        }

        public static OperationResult Insert(DataBase pDataBase, Transaction pTransaction, DataFieldCollection pValues)
        {
            // Set before pTransaction is replaced, so the end of the method knows whether it must
            // commit or roll back.
            bool mLocalTransaction = (pTransaction == null);
            InsertCommand vInsertCommand;

            OperationResult vResult = new OperationResult(EodProfilesXAppsXValActTd.TableName, "EodProfilesXAppsXValActTd");

            try
            {
                // Inside the try, so an exception from validation is also stored in vResult.
                ValidateInsert(pValues, vResult);

                if (vResult.IsValid)
                {
                    // Nao esta participando de transacao...instanciando
                    if (mLocalTransaction)
                    {
                        vResult.Trace("EOD_PROFILESXAPPSXVALACT: Transação local, instanciando banco...");
                        pTransaction = new Transaction(pDataBase);
                    }


                    vInsertCommand = new InsertCommand(EodProfilesXAppsXValActTd.TableName);

                    

                    vResult.Trace("EOD_PROFILESXAPPSXVALACT: Pegando Sequence");

                    // Every pair is inserted unfiltered, with its DBType cast through int to
                    // ItemType.
                    foreach (DataField column in pValues.Keys)
                    {
                        vInsertCommand.Fields.Add(column.Name, pValues[column],
                            (ItemType)(int)column.DBType);
                    }

                    vResult.Trace("EOD_PROFILESXAPPSXVALACT: Executando o Insert");
                    vInsertCommand.Execute(pTransaction);

                                    
                }

                // The pTransaction check covers failed validation, where no transaction was
                // opened, so nothing is committed or rolled back then.
                if (mLocalTransaction && pTransaction != null)
                {
                    if (vResult.IsValid)
                    {
                        vResult.Trace("EOD_PROFILESXAPPSXVALACT: Insert finalizado, executando commit");
                        pTransaction.Commit();
                    }
                    else
                    {
                        vResult.Trace("EOD_PROFILESXAPPSXVALACT: Insert realizado com erros, executando rollback");
                        pTransaction.Rollback();
                    }

                }
            }
            catch (Exception ex)
            {
                // Errors from Execute and Commit are stored here. The rollback's own failure is
                // swallowed, so this exception is the one reported.
                vResult.OperationException = new SerializableException(ex);

                if (mLocalTransaction && pTransaction != null)
                {
                    try
                    {
                        pTransaction.Rollback();
                    }
                    catch
                    {
                    }
                }
            }

            return vResult;
        }
    }
}
