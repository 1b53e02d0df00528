/*
 * Provides insert and update for the ExternalRecordCardDtTd table. Insert keys the new row from a
 * sequence. Update first copies the row's current status and registration data into the
 * ExternalRecordCardDtHistTd history table, then writes the new values. Every public path reports
 * its outcome through an OperationResult. Each path opens and ends its own transaction only when
 * the caller passes none, so a caller's transaction can span several of these calls. Both
 * operations validate before they touch the database, and they record exceptions rather than throw
 * them.
 */
using System;
using System.Data;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.QueryDictionaries;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.WindowsService.MeldaNex.DataObjects
{
    public static class ExternalRecordCardDtDo
    {
        /// <summary>
        /// Checks conversions first and runs the required-field checks only if every value
        /// converted. Each failed check is added to pResult.
        /// </summary>
        private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);
            if (pResult.IsValid)
            {
                foreach (DataField field in CYREVIA.Mercury.DataObjects.TableDefinitions.ExternalRecordCardDtTd.PKFields)
                {
                    // The sequence-filled key column is exempt, because Insert adds it only after
                    // validation has passed.
                    if (!CYREVIA.Mercury.DataObjects.TableDefinitions.ExternalRecordCardDtTd.SequenceField.Contains(field))
                    {
                        GenericDataObject.ValidateRequired(field, pValues, pResult);
                    }
                }
                foreach (DataField field in CYREVIA.Mercury.DataObjects.TableDefinitions.ExternalRecordCardDtTd.RequiredForInsertFields)
                {
                    GenericDataObject.ValidateRequired(field, pValues, pResult);
                }
            }
        }

        /// <summary>
        /// Only conversion is checked. Update calls this once for the new values and once for the
        /// conditions, so errors from both collections end up on one result.
        /// </summary>
        private static void ValidateUpdate(DataFieldCollection pValues, OperationResult pResult)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);
            if (pResult.IsValid)
            {
            }
        }

        /// <summary>
        /// Creates the DataBase from the connection info, so this path always runs in a local
        /// transaction.
        /// </summary>
        public static OperationResult Insert(DataFieldCollection pValues, ConnectionInfo pInfo)
        {
            return Insert(Instance.CreateDatabase(pInfo), pValues);
        }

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
        /// The new key is added to pValues but is not set as ReturnObject. A caller that needs it
        /// reads _ERCD_ID from the collection it passed in.
        /// </summary>
        public static OperationResult Insert(DataBase pDataBase, Transaction pTransaction, DataFieldCollection pValues)
        {
            bool local = (pTransaction == null);
            InsertCommand insCmd;
            OperationResult result = new OperationResult(ExternalRecordCardMtTd.TableName, "ExternalRecordCardDtDo");

            ValidateInsert(pValues, result);

            if (result.IsValid)
            {
                try
                {
                    if (local) // transacao local
                    {
                        result.Trace("ExternalRecordCardDtDo: Transação local, instanciando banco...");
                        pTransaction = new Transaction(pDataBase);
                    }

                    insCmd = new InsertCommand(ExternalRecordCardDtTd.TableName);

                    result.Trace("ExternalRecordCardDtDo: Pegando Sequence");
                    // The sequence is read on a DataBase of its own: pDataBase is null when the
                    // caller passed only a transaction, and a read on the transaction's DataBase
                    // would take its connection.
                    decimal seqData = DataBaseSequence.GetNext(new DataBase(pTransaction.DataBase.DataBaseType, pTransaction.DataBase.ConnectionString), ExternalRecordCardDtTd.SequenceName);

                    result.Trace("ExternalRecordCardDtDo: Adicionando campos ao objeto de insert");

                    pValues.Add(ExternalRecordCardDtTd._ERCD_ID, seqData);
                    foreach (DataField field in pValues.Keys)
                    {
                        insCmd.Fields.Add(field.Name, pValues[field], (ItemType)field.DBType);
                    }
                    result.Trace("ExternalRecordCardDtDo: Executando o Insert");
                    insCmd.Execute(pTransaction);
                }
                catch (Exception f)
                {
                    result.OperationException = new SerializableException(f);
                }
            }

            // Ends only a transaction this method opened. After a validation failure no
            // transaction exists, so nothing is committed or rolled back.
            if (local && pTransaction != null)
            {
                if (result.IsValid)
                {
                    result.Trace("ExternalRecordCardDtDo: Insert finalizado, executando commit");
                    pTransaction.Commit();
                }
                else
                {
                    result.Trace("ExternalRecordCardDtDo: Insert realizado com erros, executando rollback");
                    pTransaction.Rollback();
                }
            }

            return result;
        }

        /// <summary>
        /// pConnInfo is used only to open a local transaction and to give the history insert a
        /// DataBase; pTransaction, when given, carries all the work. pCondit identifies the rows,
        /// and pValues holds the new column values.
        /// </summary>
        public static OperationResult Update(ConnectionInfo pConnInfo, Transaction pTransaction, DataFieldCollection pValues, DataFieldCollection pCondit)
        {
            bool local = (pTransaction == null);
            UpdateCommand updCmd;
            OperationResult result = new OperationResult(ExternalRecordCardDtTd.TableName, "ExternalRecordCardDtDo");

            ValidateUpdate(pValues, result);
            ValidateUpdate(pCondit, result);

            if (result.IsValid)
            {
                try
                {
                    if (local) // transacao local
                    {
                        result.Trace("ExternalRecordCardDtDo: Transação local, instanciando banco...");
                        pTransaction = new Transaction(Instance.CreateDatabase(pConnInfo));
                    }
                    result.Trace($"UserExportDo: inserindo UserExportHist");

                    // History is written only when the update is keyed by _ERCD_ID. An update with
                    // other conditions changes rows without writing a history record.
                    if (pCondit.ContainsKey(ExternalRecordCardDtTd._ERCD_ID))
                    {
                        DataFieldCollection condits = new DataFieldCollection();
                        condits.Add(ExternalRecordCardDtHistTd._ERCD_ID, pCondit[ExternalRecordCardDtTd._ERCD_ID]);

                        // The read runs on the update's transaction, so it sees changes already
                        // made earlier in that same transaction.
                        System.Data.DataTable table = Select.TableFrom(ExternalRecordCardDtQd.qExternalRecordCardDtById, condits, pTransaction);
                        // If no row matches the ID, nothing is copied and the update still runs.
                        if (table.Rows.Count > 0)
                        {
                            result.Trace($"Inserir na tabela ExternalRecordCardDtHist ...");

                            // The ID query is expected to match one row; only the first row is
                            // copied.
                            DataRow row = table.Rows[0];

                            condits = new DataFieldCollection();
                            // Each column is passed to the history insert as a string, so an empty
                            // or null column arrives as the text ToString gives it.
                            condits.Add(ExternalRecordCardDtHistTd._ERCD_ID, row[ExternalRecordCardDtTd._ERCD_ID.Name].ToString());
                            condits.Add(ExternalRecordCardDtHistTd._ERCDH_STATUS, row[ExternalRecordCardDtTd._ERCD_STATUS.Name].ToString());
                            condits.Add(ExternalRecordCardDtHistTd._ERCDH_REGDATE, row[ExternalRecordCardDtTd._ERCD_REGDATE.Name].ToString());
                            condits.Add(ExternalRecordCardDtHistTd._ERCDH_REGUSER, row[ExternalRecordCardDtTd._ERCD_REGUSER.Name].ToString());
                            // The history insert joins this transaction, so it is committed or
                            // rolled back together with the update. Its result is kept as a child
                            // of this result.
                            result.ChildOperationResults.Add(
                                ExternalRecordCardDtHistDo.Insert(Instance.CreateDatabase(pConnInfo), pTransaction, condits)
                            );
                            // A failed history insert returns before the update. A local
                            // transaction is rolled back first.
                            if (!result.IsValid) { if (local) pTransaction.Rollback(); return result; }
                        }
                    }

                    updCmd = new UpdateCommand(ExternalRecordCardDtTd.TableName);
                    result.Trace("ExternalRecordCardDtDo: Adicionando campos ao objeto de update");

                    foreach (DataField field in pValues.Keys)
                    {
                        // _ISS_ID, _CD_ID and _CRD_SNR are never placed in the SET list, even when
                        // supplied. Every other supplied field is written.
                        if (field != ExternalRecordCardDtTd._ISS_ID && field != ExternalRecordCardDtTd._CD_ID && field != ExternalRecordCardDtTd._CRD_SNR)
                        {
                            updCmd.Fields.Add(field.Name, pValues[field], (ItemType)field.DBType);
                        }
                    }

                    // "1 = 1" lets every condition below begin with AND, so the loop needs no
                    // special case for the first one.
                    string cond = "WHERE 1 = 1 ";
                    foreach (DataField field in pCondit.Keys)
                    {
                        // A column that is both set and filtered would need two parameters with
                        // the same name. The condition copy gets the suffix "_2" instead. For
                        // example, STATUS in both collections gives "SET STATUS" with the
                        // parameter STATUS and " AND STATUS = >>STATUS_2 ".
                        if (pValues.ContainsKey(field))
                        {
                            cond += string.Format(" AND {0} = >>{1} ", field.Name, field.Name + "_2");

                            updCmd.Conditions.Add(field.Name + "_2", pCondit[field], (ItemType)field.DBType);
                        }
                        else
                        {
                            cond += string.Format(" AND {0} = >>{0} ", field.Name);

                            updCmd.Conditions.Add(field.Name, pCondit[field], (ItemType)field.DBType);
                        }
                    }

                    // With an empty pCondit the condition is only "WHERE 1 = 1 ", which matches
                    // every row of the table.
                    updCmd.Condition = cond;

                    result.Trace("ExternalRecordCardDtDo: Executando o Update");
                    // This runs on the same transaction as the history insert. A caller's
                    // transaction stays open here, and committing it is left to the caller.
                    updCmd.Execute(pTransaction);

                    // On an exception the error is recorded and a local transaction is rolled
                    // back.
                    if (local && result.IsValid)
                    {
                        result.Trace("ExternalRecordCardDtDo: Update finalizado, executando commit");
                        pTransaction.Commit();
                    }
                }
                catch (Exception f)
                {
                    // The exception is stored on the result rather than thrown. A transaction this
                    // method opened is rolled back, which also undoes the history insert.
                    result.OperationException = new SerializableException(f);
                    if (local && pTransaction != null) pTransaction.Rollback();
                }
            }

            return result;
        }

    }
}
