/*
 * Writes rows to the UserExportHist table and deletes them through a dictionary query. Each insert
 * overload funnels into the three-argument Insert, which validates the values, takes a new key
 * from a database sequence, adds it to the caller's collection and runs the insert. A transaction
 * is committed or rolled back only when the call opened it, so UserExportDo.Update can pass its
 * own transaction and keep the history row and the update together. Delete always runs in the
 * transaction it is given.
 */
using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.QueryDictionaries;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.WindowsService.MeldaNex.DataObjects
{
    /// <summary>
    /// Data access for UserExportHist, the status history written before each UserExport update.
    /// </summary>
    public static class UserExportHistDo
    {
        /// <summary>
        /// Only the export id and the registration date and user are required; the status fields
        /// are optional here.
        /// </summary>
        private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult)
        {
            // Conversion errors are reported first; the required-field checks below run only when
            // every value converted.
            GenericDataObject.ValidateConversion(pValues, pResult);

            if (pResult.IsValid)
            {
                GenericDataObject.ValidateRequired(UserExportHistTd._USRE_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(UserExportHistTd._USREH_REGDATE, pValues, pResult);
                GenericDataObject.ValidateRequired(UserExportHistTd._USREH_REGUSER, pValues, pResult);
            }
        }

        public static OperationResult Insert(DataFieldCollection pValues, ConnectionInfo pInfo)
        {
            // The created database goes to the two-argument overload, which throws rather than
            // inserting if it is null.
            return Insert(Instance.CreateDatabase(pInfo), pValues);
        }

        public static OperationResult Insert(DataBase pDataBase, DataFieldCollection pValues)
        {
            if (null != pDataBase)
            {
                // A null transaction makes the core insert open, commit and roll back its own.
                return Insert(pDataBase, null, pValues);
            }
            else
            {
                throw new Exception(ErrorCodes.DataBase_CannotBeNull);
            }
        }

        public static OperationResult Insert(Transaction pTransaction, DataFieldCollection pValues)
        {
            if (null != pTransaction)
            {
                // The database passed on is null, so the sequence read in the core insert depends
                // on GetNext accepting a null database.
                return Insert(null, pTransaction, pValues);
            }
            else
            {
                throw new Exception(ErrorCodes.Transaction_CannotBeNull);
            }
        }

        /// <summary>
        /// Same transaction ownership as the other inserts: a transaction supplied by the caller is
        /// never committed or rolled back here.
        /// </summary>
        public static OperationResult Insert(DataBase pDataBase, Transaction pTransaction, DataFieldCollection pValues)
        {

            // Ownership is fixed here, before pTransaction may be replaced by a local transaction,
            // so the block at the end knows whether to commit.
            bool vLocalTransaction = null == pTransaction;
            InsertCommand vInsertCommand;
            OperationResult vResult = new OperationResult(UserExportHistTd.TableName, "UserExportHistDo");
            // When validation fails, the try block is skipped and a local pTransaction stays null,
            // so the commit and rollback block is skipped too.
            ValidateInsert(pValues, vResult);

            if (vResult.IsValid)
            {
                try
                {
                    if (vLocalTransaction)
                    {
                        vResult.Trace("UserExportHistDo: Transação local, instanciando banco...");
                        pTransaction = new Transaction(pDataBase);
                    }

                    vInsertCommand = new InsertCommand(UserExportHistTd.TableName);

                    vResult.Trace("UserExportHistDo: Pegando Sequence");
                    // The key comes through pDataBase, not through the transaction.
                    decimal vNextId = DataBaseSequence.GetNext(pDataBase, UserExportHistTd.SequenceName);

                    vResult.Trace("UserExportHistDo: Adicionando campos ao objeto de insert");
                    // Adds the sequence key to the caller's collection.
                    pValues.Add(UserExportHistTd._USREH_ID, vNextId);
                    
                    // Every field in the collection becomes an insert column, including the key
                    // just added.
                    foreach (DataField vField in pValues.Keys)
                    {
                        vInsertCommand.Fields.Add(vField.Name, pValues[vField], (ItemType)vField.DBType);
                    }

                    vResult.Trace("UserExportHistDo: Executando o Insert");
                    vInsertCommand.Execute(pTransaction);
                }
                catch (Exception ex)
                {
                    // The exception is stored in the result rather than thrown, and the message is
                    // traced as well.
                    vResult.Trace(ex.Message);
                    vResult.OperationException = new SerializableException(ex);
                }
            }

            // The null check covers the case where validation failed before any local transaction
            // was opened.
            if (vLocalTransaction && null != pTransaction)
            {
                if (vResult.IsValid)
                {
                    vResult.Trace("UserExportHistDo: Insert finalizado, executando commit");
                    pTransaction.Commit();
                }
                else
                {
                    vResult.Trace("UserExportHistDo: Insert realizado com erros, executando rollback");
                    pTransaction.Rollback();
                }
            }

            return vResult;
        }

        /// <summary>
        /// Deletes history rows through the dictionary query inside the caller's transaction.
        /// </summary>
        public static OperationResult Delete(Transaction pTransaction, DataFieldCollection pExternalUserValues)
        {
            SqlQuery vSqlQuery;
            // There is no validation step, so any collection is passed straight on as query
            // parameters.
            OperationResult vResult = new OperationResult(UserExportHistTd.TableName, "UserExportHistDt");

            try
            {
                // The query runs in pTransaction, so the delete commits or rolls back with the
                // caller's work.
                vSqlQuery = new SqlQuery(pTransaction, UserExportHistQd.qDeleteUserExportHist);
                vSqlQuery.AddParameter(pExternalUserValues);
                vResult.Trace("UserExportHistDo: Executando o Delete");
                vSqlQuery.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                vResult.OperationException = new SerializableException(ex);
            }

            return vResult;
        }
    }
}
