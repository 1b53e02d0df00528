/*
 * Inserts rows into the table linking card images to applications, keyed by user, image, issuer,
 * application and a sequence number. The short Insert overloads either resolve a database or
 * accept a transaction, and they end in the three-argument Insert, which validates the input,
 * copies every supplied field into an insert command and runs it. When no transaction is passed,
 * that method opens one on the database and commits or rolls it back according to the result. A
 * supplied transaction is used but never settled here.
 */
using System;
using CYREVIA.Framework.DataBase;
using DataBase = CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects
{
    public static class CardImagesXApplicationsDo
    {
        /// <summary>
        /// All five required checks run even after a conversion failure, so the result can report
        /// both kinds of problem at once.
        /// </summary>
        private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);
            GenericDataObject.ValidateRequired(TableDefinitions.CardImagesXApplicationsTd._USR_ID, pValues, pResult);
            GenericDataObject.ValidateRequired(TableDefinitions.CardImagesXApplicationsTd._CI_ID, pValues, pResult);
            GenericDataObject.ValidateRequired(TableDefinitions.CardImagesXApplicationsTd._ISS_ID, pValues, pResult);
            GenericDataObject.ValidateRequired(TableDefinitions.CardImagesXApplicationsTd._APP_ID, pValues, pResult);
            GenericDataObject.ValidateRequired(TableDefinitions.CardImagesXApplicationsTd._CIAPP_SEQNBR, pValues, pResult);
        }

        /// <summary>
        /// The required checks are skipped once conversion has failed, so only conversion problems
        /// are reported in that case.
        /// </summary>
        private static void ValidateUpdate(DataFieldCollection pValues, OperationResult pResult)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);
            if (pResult.IsValid)
            {
                GenericDataObject.ValidateRequired(TableDefinitions.CardImagesXApplicationsTd._USR_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.CardImagesXApplicationsTd._CI_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.CardImagesXApplicationsTd._ISS_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.CardImagesXApplicationsTd._APP_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.CardImagesXApplicationsTd._CIAPP_SEQNBR, pValues, pResult);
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
            // CreateDatabase's result passes through the null-checking overload, so a null
            // database throws DataBase_CannotBeNull.
            return Insert(Instance.CreateDatabase(pInfo), pValues);
        }

        /// <summary>
        /// Inseri um objeto no banco
        /// </summary>
        /// <param name="pDataBase"></param>
        /// <param name="pValues"></param>
        /// <returns></returns>
        public static OperationResult Insert(DataBase.DataBase pDataBase, DataFieldCollection pValues)
        {
            // A null database is thrown as an exception, not returned as a failed result, because
            // a local transaction would have to be opened on it.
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
        public static OperationResult Insert(Transaction pTransaction, DataFieldCollection pValues)
        {
            // The null database passed on is never touched, because a non-null transaction means
            // no local transaction is opened.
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
        public static OperationResult Insert(DataBase.DataBase pDataBase, Transaction pTransaction, DataFieldCollection pValues)
        {
            // Ownership is recorded before pTransaction is overwritten below, and the final commit
            // or rollback depends on this flag.
            bool lIsLocalTransaction = pTransaction == null;
            InsertCommand lCommand;

            var result = new OperationResult(TableDefinitions.CardImagesXApplicationsTd.TableName, "CardImagesXApplicationsDo");

            //Valida os parametros
            ValidateInsert(pValues, result);

            // Invalid input skips the whole block before a transaction is opened, so pTransaction
            // stays null and nothing is committed or rolled back.
            if (result.IsValid)
            {
                try
                {
                    //Prepara os comandos
                    if (lIsLocalTransaction)
                    {
                        result.Trace("CardImagesXApplicationsDo: Transação local, instanciando banco...");
                        pTransaction = new Transaction(pDataBase);
                    }

                    lCommand = new InsertCommand(TableDefinitions.CardImagesXApplicationsTd.TableName);

                    // Keys are copied without filtering, so any extra column present in pValues is
                    // inserted as well, typed by its DBType.
                    foreach (DataField f in pValues.Keys)
                    {
                        lCommand.Fields.Add(f.Name, pValues[f], (DataBase.ItemType)f.DBType);
                    }

                    //Executa no Banco
                    result.Trace("CardImagesXApplicationsDo: Executando o Insert");
                    lCommand.Execute(pTransaction);
                }
                catch (Exception ex)
                {
                    // Command and connection errors are stored on the result, not thrown, so
                    // callers must check the returned result.
                    result.OperationException = new SerializableException(ex);
                }
            }
            // A caller-owned transaction is left for the caller to finish. A local one is
            // committed when the result is valid and rolled back otherwise.
            if (lIsLocalTransaction && pTransaction != null)
            {
                if (result.IsValid)
                {
                    result.Trace("CardImagesXApplicationsDo: Insert finalizado, executando commit");
                    pTransaction.Commit();
                }
                else
                {
                    result.Trace("CardImagesXApplicationsDo: Insert realizado com erros, executando rollback");
                    pTransaction.Rollback();
                }
            }

            return result;
        }
    }
}
