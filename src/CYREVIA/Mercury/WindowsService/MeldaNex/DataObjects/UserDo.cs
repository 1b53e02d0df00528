/*
 * Updates one row of UserTd by its primary key, and only when that row's USR_STATUS is 'A'. The
 * caller supplies the key and the new values in a single collection. The method splits them into
 * WHERE parameters and SET columns. A local transaction is opened on pDataBase when no transaction
 * is passed. That transaction is then committed or rolled back according to whether the result is
 * valid.
 */
using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.WindowsService.MeldaNex.DataObjects
{
    public static class UserDo
    {
        /// <summary>
        /// pDataBase is used only when pTransaction is null. Exceptions end up on the returned
        /// result rather than being thrown.
        /// </summary>
        public static OperationResult Update(DataFieldCollection pValues, DataBase pDataBase, Transaction pTransaction)
        {
            bool local = (pTransaction == null);
            UpdateCommand updCmd;
            OperationResult result = new OperationResult(UserTd.TableName, "UserDo");

            GenericDataObject.ValidateConversion(pValues, result);

            result.Trace("Início do update na tabela Users.");

            if (result.IsValid)
            {
                try
                {
                    if (local)
                    {
                        result.Trace("Iniciar transação local...");
                        pTransaction = new Transaction(pDataBase);
                    }

                    updCmd = new UpdateCommand(UserTd.TableName);
                    // The condition names only _USR_ID, so pValues must carry the key under that
                    // column's name; rows whose USR_STATUS is not 'A' are not matched.
                    updCmd.Condition = $" WHERE {UserTd._USR_ID.Name} = <<{UserTd._USR_ID.Name} AND USR_STATUS = 'A'";

                    foreach (DataField field in pValues.Keys)
                    {
                        // Primary-key fields become condition parameters, and every other field is
                        // written. For example, {USR_ID, USR_NAME} updates USR_NAME on the row
                        // with that ID.
                        if (UserTd.PKFields.Contains(field))
                        {
                            updCmd.Conditions.Add(field.Name, pValues[field], (ItemType)field.DBType);
                        }
                        else
                        {
                            updCmd.Fields.Add(field.Name, pValues[field], (ItemType)field.DBType);
                        }
                    }

                    result.Trace("Executar comando update...");
                    updCmd.Execute(pTransaction, false);
                }
                catch (Exception f)
                {
                    result.OperationException = new SerializableException(f);
                }

                // Runs only when validation passed; a local transaction exists unless opening it failed.
                if (local && pTransaction != null)
                {
                    if (result.IsValid)
                    {
                        result.Trace("Update finalizado, executar commit...");
                        pTransaction.Commit();
                    }
                    else
                    {
                        result.Trace("Update com erros, executar rollback...");
                        pTransaction.Rollback();
                    }
                }
            }

            // Logged on every path, including a failed validation.
            result.Trace("Fim do update na tabela Users.");
            return result;
        }
    }
}
