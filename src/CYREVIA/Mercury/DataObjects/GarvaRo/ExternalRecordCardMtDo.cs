/*
 * Inserts one row into the ExternalRecordCardMtTd table, takes its key from a database sequence,
 * and returns that key in the result. The three short Insert overloads check their argument and
 * pass control to the four-parameter Insert. That method validates the values and opens a
 * transaction of its own when the caller gave none. It then adds the sequence value to the fields
 * and runs the insert. Exceptions raised during the insert are stored on the OperationResult
 * rather than thrown. A transaction opened here is committed or rolled back according to the
 * result's validity; a transaction the caller passed in is left for the caller to finish.
 */
using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.QueryDictionaries;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects.GarvaRo
{
    public static class ExternalRecordCardMtDo
    {
        /// <summary>
        /// Only the type conversion of each value is checked here, and it writes any error into
        /// pResult. Insert reads pResult.IsValid afterwards to decide whether to touch the
        /// database.
        /// </summary>
        private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);
            if (pResult.IsValid)
            {
            }
        }

        /// <summary>
        /// Builds a DataBase from the connection info and goes through the DataBase overload, so
        /// the insert runs in a local transaction.
        /// </summary>
        public static OperationResult Insert(DataFieldCollection pValues, ConnectionInfo pInfo)
        {
            return Insert(Instance.CreateDatabase(pInfo), pValues);
        }

        /// <summary>
        /// A null DataBase throws here instead of being reported on an OperationResult, because the
        /// main Insert would have nothing to open a transaction on.
        /// </summary>
        public static OperationResult Insert(DataBase pDataBase, DataFieldCollection pValues)
        {
            if (pDataBase != null)
            {
                return Insert(pDataBase, null, pValues);
            }
            else throw new Exception(ErrorCodes.DataBase_CannotBeNull);
        }

        public static OperationResult Insert(Transaction pTransaction, DataFieldCollection pValues)
        {
            if (pTransaction != null)
            {
                return Insert(null, pTransaction, pValues);
            }
            else throw new Exception(ErrorCodes.Transaction_CannotBeNull);
        }

        /// <summary>
        /// Exactly one of pDataBase and pTransaction is meant to be used: the transaction when
        /// given, otherwise a new one opened on pDataBase.
        /// </summary>
        public static OperationResult Insert(DataBase pDataBase, Transaction pTransaction, DataFieldCollection pValues)
        {
            // Set before pTransaction is reassigned, so it still records later whether this method
            // owns the transaction and must end it.
            bool local = (pTransaction == null);
            InsertCommand insCmd;
            OperationResult result = new OperationResult(ExternalRecordCardMtTd.TableName, "ExternalRecordCardMtDo");

            ValidateInsert(pValues, result);
            if (result.IsValid)
            {
                try
                {
                    if (local) // transacao local
                    {
                        result.Trace("ExternalRecordCardMtDo: Transação local, instanciando banco...");
                        // Opened inside the try, so a failure to open is recorded on the result
                        // and pTransaction stays null.
                        pTransaction = new Transaction(pDataBase);
                    }

                    insCmd = new InsertCommand(ExternalRecordCardMtTd.TableName);

                    result.Trace("ExternalRecordCardMtDo: Pegando Sequence");
                    // The sequence is read on a DataBase of its own: pDataBase is null when the
                    // caller passed only a transaction, and a read on the transaction's DataBase
                    // would take its connection.
                    decimal seqData = DataBaseSequence.GetNext(new DataBase(pTransaction.DataBase.DataBaseType, pTransaction.DataBase.ConnectionString), ExternalRecordCardMtTd.SequenceName);

                    result.Trace("ExternalRecordCardMtDo: Adicionando campos ao objeto de insert");

                    // The caller's collection is changed: it comes back holding the new _ERCM_ID.
                    pValues.Add(ExternalRecordCardMtTd._ERCM_ID, seqData);
                    foreach (DataField field in pValues.Keys)
                    {
                        insCmd.Fields.Add(field.Name, pValues[field], (ItemType)field.DBType);
                    }
                    result.Trace("ExternalRecordCardMtDo: Executando o Insert");
                    insCmd.Execute(pTransaction);

                    // Only a successful Execute reaches this line, so ReturnObject holds the key
                    // of a row that was actually written.
                    result.ReturnObject = seqData;
                }
                catch (Exception f)
                {
                    result.OperationException = new SerializableException(f);
                }
            }

            // pTransaction is still null here when validation failed or opening the transaction
            // threw; in that case there is nothing to end.
            if (local && pTransaction != null)
            {
                if (result.IsValid)
                {
                    result.Trace("ExternalRecordCardMtDo: Insert finalizado, executando commit");
                    pTransaction.Commit();
                }
                else
                {
                    result.Trace("ExternalRecordCardMtDo: Insert realizado com erros, executando rollback");
                    pTransaction.Rollback();
                }
            }

            return result;
        }
        
    }
}
