/*
 * Inserts one row into the table named by EodProfilesXAppsXValCondTd.TableName from a
 * DataFieldCollection of column-value pairs. The ConnectionInfo and DataBase overloads funnel into
 * the three-argument Insert. That method checks conversion and the EPRFAPP_ID and VC_ID columns,
 * opens its own Transaction when given none, runs one InsertCommand, and commits or rolls back
 * only a transaction it opened.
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
    public static class EodProfilesXAppsXValCondDo
    {
        /// <summary>
        /// The required-field checks run only after every value converted.
        /// </summary>
        private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);

            if (pResult.IsValid)
            {
                GenericDataObject.ValidateRequired(EodProfilesXAppsXValCondTd._EPRFAPP_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(EodProfilesXAppsXValCondTd._VC_ID, pValues, pResult);
            }
        }
        public static OperationResult Insert(ConnectionInfo pConnectionInfo, DataFieldCollection pValues)
        {
            // If CreateDatabase yields null, the next overload throws rather than returning a
            // result.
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
            // Recorded before pTransaction is reassigned, so ownership is still known when
            // deciding commit or rollback.
            bool mLocalTransaction = (pTransaction == null);
            InsertCommand vInsertCommand;

            OperationResult vResult = new OperationResult(EodProfilesXAppsXValCondTd.TableName, "EodProfilesXAppsXValCondTd");

            try
            {
                ValidateInsert(pValues, vResult);

                if (vResult.IsValid)
                {
                    // Nao esta participando de transacao...instanciando
                    if (mLocalTransaction)
                    {
                        vResult.Trace("EOD_PROFILESXAPPSXVALCOND: Transação local, instanciando banco...");
                        pTransaction = new Transaction(pDataBase);
                    }


                    vInsertCommand = new InsertCommand(EodProfilesXAppsXValCondTd.TableName);

                    

                    vResult.Trace("EOD_PROFILESXAPPSXVALCOND: Pegando Sequence");

                    // All pairs are inserted as given, with each DBType cast through int to
                    // ItemType.
                    foreach (DataField column in pValues.Keys)
                    {
                        vInsertCommand.Fields.Add(column.Name, pValues[column],
                            (ItemType)(int)column.DBType);
                    }

                    vResult.Trace("EOD_PROFILESXAPPSXVALCOND: Executando o Insert");
                    vInsertCommand.Execute(pTransaction);

                                    
                }

                // When validation failed, no transaction exists. The else branch still traces, and
                // its null check then skips the rollback.
                if (mLocalTransaction)
                {
                    if (vResult.IsValid)
                    {
                        vResult.Trace("EOD_PROFILESXAPPSXVALCOND: Insert finalizado, executando commit");
                        pTransaction.Commit();
                    }
                    else
                    {
                        vResult.Trace("EOD_PROFILESXAPPSXVALCOND: Insert realizado com erros, executando rollback");
                        if (pTransaction != null)
                            pTransaction.Rollback();
                    }

                }
            }
            catch (Exception ex)
            {
                // The rollback is attempted before the exception is stored. Any error from the
                // rollback itself is swallowed.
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
                vResult.OperationException = new SerializableException(ex);
            }

            return vResult;
        }
    }
}
