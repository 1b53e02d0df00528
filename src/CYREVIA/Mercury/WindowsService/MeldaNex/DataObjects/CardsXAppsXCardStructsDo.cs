/*
 * Inserts rows into the CardsXAppsXCardStructs table. The Insert overloads lead to the
 * three-argument one, which checks only that values convert, adds each given field to an
 * InsertCommand and executes it. It opens and ends its own transaction only when none is passed;
 * with a caller's transaction, commit and rollback are left to the caller. No key is generated
 * here, so the caller supplies every column value.
 */
using System;

using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;


namespace CYREVIA.Mercury.WindowsService.MeldaNex.DataObjects
{
    public static class CardsXAppsXCardStructsDo
    {
        /// <summary>
        /// Valida as informações que serão inseridas na tabela
        /// </summary>
        private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult)
        {
            // Only conversion is checked; there is no required-field or key check.
            GenericDataObject.ValidateConversion(pValues, pResult);
        }

        /// <summary>
        /// Insere informações na tabela CardsXAppsXCardStructs do GarvaRo
        /// </summary>
        /// <param name="pValues"></param>
        /// <param name="pInfo"></param>
        /// <returns></returns>
        public static OperationResult Insert(DataFieldCollection pValues, ConnectionInfo pInfo)
        {
            // Uses a new database object and no outer transaction, so the insert commits on its
            // own.
            return CardsXAppsXCardStructsDo.Insert(Instance.CreateDatabase(pInfo), pValues);
        }

        /// <summary>
        /// Insere informações na tabela CardsXAppsXCardStructs do GarvaRo
        /// </summary>
        /// <param name="pDataBase"></param>
        /// <param name="pValues"></param>
        /// <returns></returns>
        public static OperationResult Insert(DataBase pDataBase, DataFieldCollection pValues)
        {
            // A null database throws instead of returning a failed result.
            if (pDataBase != null)
                return CardsXAppsXCardStructsDo.Insert(pDataBase, null, pValues);
            else
                throw new Exception(ErrorCodes.DataBase_CannotBeNull);
        }

        /// <summary>
        /// Insere informações na tabela CardsXAppsXCardStructs do GarvaRo
        /// </summary>
        /// <param name="pTransaction"></param>
        /// <param name="pValues"></param>
        /// <returns></returns>
        public static OperationResult Insert(Transaction pTransaction, DataFieldCollection pValues)
        {
            // A null transaction throws rather than falling back to a local one.
            if (pTransaction != null)
                return CardsXAppsXCardStructsDo.Insert(null, pTransaction, pValues);
            else
                throw new Exception(ErrorCodes.Transaction_CannotBeNull);
        }

        /// <summary>
        /// Insere informações na tabela CardsXAppsXCardStructs do GarvaRo
        /// </summary>
        /// <param name="pDataBase"></param>
        /// <param name="pTransaction"></param>
        /// <param name="pValues"></param>
        /// <returns></returns>
        public static OperationResult Insert(DataBase pDataBase, Transaction pTransaction, DataFieldCollection pValues)
        {
            bool lLocalTransaction = (pTransaction == null);

            InsertCommand command;
            OperationResult lReturn = new OperationResult(TableDefinitions.CardsXAppsXCardStructsTd.TableName, "CardsXAppsXCardStructsDo");

            CardsXAppsXCardStructsDo.ValidateInsert(pValues, lReturn);

            if (lReturn.IsValid)
            {
                try
                {
                    if (lLocalTransaction)
                    {
                        lReturn.Trace("CardsXAppsXCardStructsDo: Transação local, instanciando banco...");
                        pTransaction = new Transaction(pDataBase);
                    }
                    command = new InsertCommand(TableDefinitions.CardsXAppsXCardStructsTd.TableName);
                    // Each key in pValues becomes a column with its DBType; the result's
                    // ReturnObject is not set.
                    foreach (DataField key in pValues.Keys)
                    {
                        command.Fields.Add(key.Name, pValues[key], (ItemType)key.DBType);
                    }

                    lReturn.Trace("CardsXAppsXCardStructsDo: Executando o Insert");

                    command.Execute(pTransaction);
                }
                catch (Exception ex)
                {
                    lReturn.OperationException = new SerializableException(ex);
                } // End Try
            } // End If

            // On the valid path the try ran to its end, so pTransaction exists for Commit; on the
            // error path it may be null when validation failed or the transaction could not be
            // opened, hence the check before Rollback.
            if (lLocalTransaction)
            {
                if (lReturn.IsValid)
                {
                    lReturn.Trace("CardsXAppsXCardStructsDo: Insert finalizado, executando commit");
                    pTransaction.Commit();
                }
                else
                {
                    lReturn.Trace("CardsXAppsXCardStructsDo: Insert realizado com erros, executando rollback");
                    if (pTransaction != null)
                        pTransaction.Rollback();
                }
            } // End If

            return lReturn;
        }
    }
}
