/*
 * Writes rows to the ExternalCardLog table. The overload that takes only a Transaction forwards to
 * the worker with no ConnectionInfo. Given no transaction, the worker opens one on a database
 * created from the ConnectionInfo and commits or rolls it back itself. Each insert checks value
 * conversion only, takes the table's sequence value as the _ECRDL_ID key and runs the command,
 * storing any exception in the returned result.
 */
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using System;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.WindowsService.MeldaNex.DataObjects
{
    public static class ExternalCardLogDo
    {

        #region Validate

        /// <summary>
        /// No field is required; only the conversion of the given values is checked.
        /// </summary>
        private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);
        }

        #endregion

        #region Insert

        public static OperationResult Insert(Transaction pTransaction, DataFieldCollection pValues)
        {
            if(pTransaction != null)
                return Insert(null, pTransaction, pValues);
            else
                throw new Exception(ErrorCodes.Transaction_CannotBeNull);
        }

        /// <summary>
        /// lTransLocal marks a transaction that this call opens. A caller's transaction is only
        /// used to run the command and is never ended here.
        /// </summary>
        public static OperationResult Insert(ConnectionInfo pConnInfo, Transaction pTransaction, DataFieldCollection pValues)
        {
            bool lTransLocal = pTransaction == null;
            InsertCommand lCommand;
            OperationResult lResult = new OperationResult(TableDefinitions.ExternalCardLogTd.TableName, "ExternalCardLogDo");

            ValidateInsert(pValues, lResult);

            if (lResult.IsValid)
            {
                try
                {
                    if (lTransLocal)
                    {
                        lResult.Trace("ExternalCardLogDo: Transação local, instanciando banco...");
                        pTransaction = new Transaction(Instance.CreateDatabase(pConnInfo));
                    }

                    lCommand = new InsertCommand(TableDefinitions.ExternalCardLogTd.TableName);

                    lResult.Trace("ExternalCardLogDo: Pegando Sequence");
                    decimal lSeq = new decimal();
                    // The sequence is read through the ConnectionInfo, not through the
                    // transaction.
                    lSeq = DataBaseSequence.GetNext(pConnInfo, TableDefinitions.ExternalCardLogTd.SequenceName);

                    lResult.Trace("ExternalCardLogDo: Adicionando campos ao objeto de insert");
                    // The key is added to the caller's collection on every insert, so pValues
                    // carries _ECRDL_ID after the call.
                    pValues.Add(TableDefinitions.ExternalCardLogTd._ECRDL_ID, lSeq);
                    foreach (DataField lField in pValues.Keys)
                    {
                        lCommand.Fields.Add(lField.Name, pValues[lField], (ItemType)lField.DBType);
                    }

                    lResult.Trace("ExternalCardLogDo: Executando o Insert");
                    lCommand.Execute(pTransaction);

                }
                catch (Exception ex)
                {
                    lResult.OperationException = new SerializableException(ex);
                }
            }

            // pTransaction is still null when validation failed, so nothing is ended in that case.
            if (lTransLocal && pTransaction != null)
            {
                if (lResult.IsValid)
                {
                    lResult.Trace("ExternalCardLogDo: Insert finalizado, executando commit");
                    pTransaction.Commit();
                }
                else
                {
                    lResult.Trace("ExternalCardLogDo: Insert realizado com erros, executando rollback");
                    pTransaction.Rollback();
                }
            }

            return lResult;
        }

        #endregion

    }
}
