/*
 * Inserts rows into the table that ties a card image's application entry to recharge information,
 * keyed by user, image, issuer, application, sequence number and recharge id. Every public Insert
 * overload reaches the three-argument Insert: the connection-info one builds a database, the
 * database one passes no transaction, and the transaction one passes no database. That method
 * validates the input first, opens a local transaction only when none was supplied, inserts every
 * field of pValues, and commits or rolls back only the transaction it opened.
 */
using System;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects
{
    public static class CardImagesXAppsXRechargeInfoDo
    {
        /// <summary>
        /// The six required checks follow conversion without being gated on it, so all of them are
        /// attempted on the same result even when conversion fails.
        /// </summary>
        private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);
            GenericDataObject.ValidateRequired(TableDefinitions.CardImagesXAppsXRechargeInfoTd._USR_ID, pValues, pResult);
            GenericDataObject.ValidateRequired(TableDefinitions.CardImagesXAppsXRechargeInfoTd._CI_ID, pValues, pResult);
            GenericDataObject.ValidateRequired(TableDefinitions.CardImagesXAppsXRechargeInfoTd._ISS_ID, pValues, pResult);
            GenericDataObject.ValidateRequired(TableDefinitions.CardImagesXAppsXRechargeInfoTd._APP_ID, pValues, pResult);
            GenericDataObject.ValidateRequired(TableDefinitions.CardImagesXAppsXRechargeInfoTd._CIAPP_SEQNBR, pValues, pResult);
            GenericDataObject.ValidateRequired(TableDefinitions.CardImagesXAppsXRechargeInfoTd._RI_ID, pValues, pResult);
        }

        /// <summary>
        /// Here the six required checks are attempted only if conversion succeeded.
        /// </summary>
        private static void ValidateUpdate(DataFieldCollection pValues, OperationResult pResult)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);
            if (pResult.IsValid)
            {
                GenericDataObject.ValidateRequired(TableDefinitions.CardImagesXAppsXRechargeInfoTd._USR_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.CardImagesXAppsXRechargeInfoTd._CI_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.CardImagesXAppsXRechargeInfoTd._ISS_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.CardImagesXAppsXRechargeInfoTd._APP_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.CardImagesXAppsXRechargeInfoTd._CIAPP_SEQNBR, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.CardImagesXAppsXRechargeInfoTd._RI_ID, pValues, pResult);
            }
        }

        /// <summary>
        /// Inseri um objeto no banco
        /// </summary>
        /// <param name="pValues"></param>
        /// <param name="pInfo"></param>
        /// <returns></returns>
        public static OperationResult Insert(DataFieldCollection pValues, ConnectionInfo pInfo)
        {
            // The database built from pInfo is null-checked by the next overload, which throws
            // DataBase_CannotBeNull if creation returned null.
            return Insert(Instance.CreateDatabase(pInfo), pValues);
        }

        /// <summary>
        /// Inseri um objeto no banco
        /// </summary>
        /// <param name="pDataBase"></param>
        /// <param name="pValues"></param>
        /// <returns></returns>
        public static OperationResult Insert(CYREVIA.Framework.DataBase.DataBase pDataBase, DataFieldCollection pValues)
        {
            // Passing null as the transaction tells the core Insert to open and settle its own
            // transaction on pDataBase.
            if (pDataBase != null)
                return Insert(pDataBase, null, pValues);
            throw new Exception(ErrorCodes.DataBase_CannotBeNull);
        }

        /// <summary>
        /// Inseri um objeto no banco
        /// </summary>
        /// <param name="pTransaction"></param>
        /// <param name="pValues"></param>
        /// <returns></returns>
        public static OperationResult Insert(CYREVIA.Framework.DataBase.Transaction pTransaction, DataFieldCollection pValues)
        {
            // A null database is passed on because, with a caller transaction present, the
            // database is never used; committing remains the caller's job.
            if (pTransaction != null)
                return Insert(null, pTransaction, pValues);
            throw new Exception(ErrorCodes.Transaction_CannotBeNull);
        }

        /// <summary>
        /// Inseri um objeto no banco
        /// </summary>
        /// <param name="pDataBase"></param>
        /// <param name="pTransaction"></param>
        /// <param name="pValues"></param>
        /// <returns></returns>
        public static OperationResult Insert(CYREVIA.Framework.DataBase.DataBase pDataBase, CYREVIA.Framework.DataBase.Transaction pTransaction, DataFieldCollection pValues)
        {
            // True only when the caller gave no transaction. It must be captured now, because
            // pTransaction is replaced by a new local transaction further down.
            bool lIsLocalTransaction = pTransaction == null;
            InsertCommand lCommand;

            var result = new OperationResult(TableDefinitions.CardImagesXAppsXRechargeInfoTd.TableName, "CardImagesXAppsXRechargeInfoDo");

            //Valida os parametros
            ValidateInsert(pValues, result);

            // On failed validation no transaction is created, so the settle block below sees a
            // null pTransaction and does nothing.
            if (result.IsValid)
            {
                try
                {
                    //Prepara os comandos
                    if (lIsLocalTransaction)
                    {
                        result.Trace("CardImagesXAppsXRechargeInfoDo: Transação local, instanciando banco...");
                        pTransaction = new CYREVIA.Framework.DataBase.Transaction(pDataBase);
                    }

                    lCommand = new InsertCommand(TableDefinitions.CardImagesXAppsXRechargeInfoTd.TableName);

                    // Each supplied key becomes a column of the insert, including any beyond the
                    // six required keys, with the field's DBType cast to the framework item type.
                    foreach (DataField f in pValues.Keys)
                    {
                        lCommand.Fields.Add(f.Name, pValues[f], (CYREVIA.Framework.DataBase.ItemType)f.DBType);
                    }

                    //Executa no Banco
                    result.Trace("CardImagesXAppsXRechargeInfoDo: Executando o Insert");
                    lCommand.Execute(pTransaction);
                }
                catch (Exception ex)
                {
                    // Errors are wrapped into a serializable form on the result and not rethrown,
                    // so a caller detects failure only through the result.
                    result.OperationException = new SerializableException(ex);
                }
            }
            // Settles only a transaction opened by this call: commit when the result is valid,
            // rollback otherwise. A caller's transaction stays open.
            if (lIsLocalTransaction && pTransaction != null)
            {
                if (result.IsValid)
                {
                    result.Trace("CardImagesXAppsXRechargeInfoDo: Insert finalizado, executando commit");
                    pTransaction.Commit();
                }
                else
                {
                    result.Trace("CardImagesXAppsXRechargeInfoDo: Insert realizado com erros, executando rollback");
                    pTransaction.Rollback();
                }
            }

            return result;
        }
    }
}
