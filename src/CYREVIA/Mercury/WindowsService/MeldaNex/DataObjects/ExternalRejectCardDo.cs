/*
 * Provides insert and update for the ExternalRejectCardTd table. Insert keys the new row from a
 * database sequence. Update writes the supplied values to the row selected by _ERJC_ID. Both
 * methods validate only type conversions. Each opens a transaction when the caller passes none and
 * ends only a transaction it opened itself. Exceptions are caught and reported through the
 * returned OperationResult.
 */
using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.WindowsService.MeldaNex.DataObjects
{
    public static class ExternalRejectCardDo
    {
        /// <summary>
        /// Conversion is the only check; no required fields are enforced before the insert.
        /// </summary>
        private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);
        }

        private static void ValidateUpdate(DataFieldCollection pValues, OperationResult pResult)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);
        }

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

        /// <summary>
        /// A null transaction throws here, because the main Insert would then open a local
        /// transaction on a null DataBase.
        /// </summary>
        public static OperationResult Insert(Transaction pTransaction, DataFieldCollection pValues)
        {
            if (pTransaction != null)
            {
                return Insert(null, pTransaction, pValues);
            }
            else throw new Exception(ErrorCodes.Transaction_CannotBeNull);
        }

        /// <summary>
        /// pDataBase opens the local transaction and also provides the sequence. The new key is
        /// added to pValues and is not returned as ReturnObject.
        /// </summary>
        public static OperationResult Insert(DataBase pDataBase, Transaction pTransaction, DataFieldCollection pValues)
        {
            bool local = (pTransaction == null);
            InsertCommand insCmd;
            OperationResult result = new OperationResult(UserExportTd.TableName, "ExternalRejectCardDo");

            ValidateInsert(pValues, result);
            if (result.IsValid)
            {
                try
                {
                    if (local) // transacao local
                    {
                        result.Trace("ExternalRejectCardDo: Transação local, instanciando banco...");
                        pTransaction = new Transaction(pDataBase);
                    }

                    insCmd = new InsertCommand(ExternalRejectCardTd.TableName);

                    result.Trace("ExternalRejectCardDo: Pegando Sequence");
                    // The sequence is read through pDataBase, not through pTransaction.
                    decimal seqData = DataBaseSequence.GetNext(pDataBase, ExternalRejectCardTd.SequenceName);

                    result.Trace("ExternalRejectCardDo: Adicionando campos ao objeto de insert");

                    // The caller's collection is changed: it gains _ERJC_ID with the sequence
                    // value.
                    pValues.Add(ExternalRejectCardTd._ERJC_ID, seqData);
                    foreach (DataField field in pValues.Keys)
                    {
                        insCmd.Fields.Add(field.Name, pValues[field], (ItemType)field.DBType);
                    }
                    result.Trace("ExternalRejectCardDo: Executando o Insert");
                    insCmd.Execute(pTransaction);
                }
                catch (Exception f)
                {
                    result.OperationException = new SerializableException(f);
                }
            }

            // Commits or rolls back only a transaction this method opened, and only after one was
            // actually created.
            if (local && pTransaction != null)
            {
                if (result.IsValid)
                {
                    result.Trace("ExternalRejectCardDo: Insert finalizado, executando commit");
                    pTransaction.Commit();
                }
                else
                {
                    result.Trace("ExternalRejectCardDo: Insert realizado com erros, executando rollback");
                    pTransaction.Rollback();
                }
            }

            return result;
        }

        /// <summary>
        /// The new values come from pValues, and pCondit supplies the key. With no transaction, one
        /// is opened from pConnInfo and is committed or rolled back here.
        /// </summary>
        public static OperationResult Update(ConnectionInfo pConnInfo, Transaction pTransaction, DataFieldCollection pValues, DataFieldCollection pCondit)
        {
            bool local = (pTransaction == null);
            UpdateCommand updCmd;
            OperationResult result = new OperationResult(ExternalRejectCardTd.TableName, "ExternalRejectCardDo");

            ValidateUpdate(pValues, result);
            ValidateUpdate(pCondit, result);

            if (result.IsValid)
            {
                try
                {
                    if (local) // transacao local
                    {
                        result.Trace("ExternalRejectCardDo: Transação local, instanciando banco...");
                        pTransaction = new Transaction(Instance.CreateDatabase(pConnInfo));
                    }

                    updCmd = new UpdateCommand(ExternalRejectCardTd.TableName);
                    result.Trace("ExternalRejectCardDo: Adicionando campos ao objeto de update");

                    foreach (DataField field in pValues.Keys)
                    {
                        // Key columns are left out of SET, so the key of a row cannot be changed
                        // through this method.
                        if (!ExternalRejectCardTd.PKFields.Contains(field))
                        {
                            updCmd.Fields.Add(field.Name, pValues[field], (ItemType)field.DBType);
                        }
                    }
                    // Only _ERJC_ID appears in the WHERE text, so pCondit must supply a value
                    // under that column's name. Any other entries become parameters that the text
                    // never uses.
                    updCmd.Condition = String.Format("WHERE {0} = <<{0} ", ExternalRejectCardTd._ERJC_ID.Name);

                    foreach (DataField field in pCondit.Keys)
                    {
                        // These condition parameters are added without an ItemType, unlike the SET
                        // fields above.
                        updCmd.Conditions.Add(field.Name, pCondit[field]);
                    }
                    result.Trace("ExternalRejectCardDo: Executando o Update");
                    updCmd.Execute(pTransaction);

                    // On an exception the error is recorded and a local transaction is rolled
                    // back.
                    if (local && result.IsValid)
                    {
                        result.Trace("ExternalRejectCardDo: Update finalizado, executando commit");
                        pTransaction.Commit();
                    }
                }
                catch (Exception f)
                {
                    // The error is recorded on the result, and a transaction this method opened is
                    // rolled back. A caller's transaction is left untouched, so the caller must
                    // decide what to do with it.
                    result.OperationException = new SerializableException(f);
                    if (local && pTransaction != null)
                    {
                        pTransaction.Rollback();
                    }
                }
            }

            return result;
        }
    }
}
