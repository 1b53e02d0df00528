/*
 * Inserts one row into the ExternalRecordCardDtHist table. The three public overloads all lead to
 * Insert(DataBase, Transaction, values). Given a connection or a database, that method opens its
 * own transaction and commits or rolls it back at the end. Given a caller's transaction, it only
 * runs the command and leaves the transaction for the caller to end. Each insert checks value
 * conversion and a required _ERCD_ID, then takes the next value of the table's sequence as
 * _ERCDH_ID before it builds and runs the command.
 */
using CYREVIA.Framework.DataBase;
using System;

namespace CYREVIA.Mercury.DataObjects
{
    public static class ExternalRecordCardDtHistDo
    {

        #region Valida

        /// <summary>
        /// Conversion is checked first; _ERCD_ID is checked as required only while the result is
        /// still valid after that check.
        /// </summary>
        private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);
            if (pResult.IsValid)
            {
                GenericDataObject.ValidateRequired(TableDefinitions.ExternalRecordCardDtHistTd._ERCD_ID, pValues, pResult);
            }
        }

        #endregion

        #region Insert

        public static OperationResult Insert(DataFieldCollection pValues, ConnectionInfo pInfo)
        {
            return Insert(Instance.CreateDatabase(pInfo), pValues);
        }

        public static OperationResult Insert(DataBase pDataBase, DataFieldCollection pValues)
        {
            if (pDataBase != null)
                return Insert(pDataBase, null, pValues);
            else
                throw new Exception(ErrorCodes.DataBase_CannotBeNull);
        }

        public static OperationResult Insert(Transaction pTransaction, DataFieldCollection pValues)
        {
            if (pTransaction != null)
                return Insert(null, pTransaction, pValues);
            else
                throw new Exception(ErrorCodes.Transaction_CannotBeNull);
        }


        /// <summary>
        /// lTransLocal is true when the caller passed no transaction, and only then does this
        /// method commit or roll back below. Validation runs before any transaction is opened, so
        /// invalid input returns without reaching the database. Errors from building or running the
        /// command are wrapped in a SerializableException on the returned result and are not
        /// rethrown.
        /// </summary>
        public static OperationResult Insert(DataBase pDataBase, Transaction pTransaction, DataFieldCollection pValues)
        {
            bool lTransLocal = pTransaction == null;
            InsertCommand lCommand;
            OperationResult lResult = new OperationResult(TableDefinitions.ExternalRecordCardDtHistTd.TableName, "ExternalRecordCardDtHistDo");

            ValidateInsert(pValues, lResult);

            if (lResult.IsValid)
            {
                try
                {
                    if (lTransLocal)
                    {
                        lResult.Trace("ExternalRecordCardDtHistDo: Transação local, instanciando banco...");
                        pTransaction = new Transaction(pDataBase);
                    }

                    lCommand = new InsertCommand(TableDefinitions.ExternalRecordCardDtHistTd.TableName);

                    lResult.Trace("ExternalRecordCardDtHistDo: Pegando Sequence");
                    decimal lSeq = DataBaseSequence.GetNext(pDataBase, TableDefinitions.ExternalRecordCardDtHistTd.SequenceName);

                    lResult.Trace("ExternalRecordCardDtHistDo: Adicionando campos ao objeto de insert");
                    // The new id is added to the caller's own collection, so pValues also holds
                    // _ERCDH_ID after the call.
                    pValues.Add(TableDefinitions.ExternalRecordCardDtHistTd._ERCDH_ID, lSeq);
                    // Every entry of pValues becomes a column, the new id included, typed with the
                    // DB type its DataField declares.
                    foreach (DataField lField in pValues.Keys)
                    {
                        lCommand.Fields.Add(lField.Name, pValues[lField], (ItemType)lField.DBType);
                    }

                    lResult.Trace("ExternalRecordCardDtHistDo: Executando o Insert");
                    lCommand.Execute(pTransaction);

                }
                catch (Exception ex)
                {
                    lResult.OperationException = new SerializableException(ex);
                }
            }

            // pTransaction is still null here if validation failed or the Transaction constructor
            // threw, and then there is nothing to end. A local transaction that was opened is
            // committed only while the result is valid and is rolled back otherwise.
            if (lTransLocal && pTransaction != null)
            {
                if (lResult.IsValid)
                {
                    lResult.Trace("ExternalRecordCardDtHistDo: Insert finalizado, executando commit");
                    pTransaction.Commit();
                }
                else
                {
                    lResult.Trace("ExternalRecordCardDtHistDo: Insert realizado com erros, executando rollback");
                    pTransaction.Rollback();
                }
            }

            return lResult;
        }

        #endregion

    }
}
