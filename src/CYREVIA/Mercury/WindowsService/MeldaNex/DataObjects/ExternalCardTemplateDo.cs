/*
 * Inserts rows into the ExternalCardTemplate table. The public overloads take a ConnectionInfo, a
 * DataBase or a Transaction and delegate to one worker; the DataBase and Transaction overloads
 * raise an exception for a null argument. The worker requires four identifying fields. It opens
 * and later ends its own transaction only when none was passed, assigns the next sequence value to
 * _ECTE_ID and inserts every field in the collection. Exceptions from building or running the
 * command are stored on the returned OperationResult.
 */
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using System;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.WindowsService.MeldaNex.DataObjects
{
    public static class ExternalCardTemplateDo
    {

        #region Validate

        /// <summary>
        /// Conversion is checked first. The four required fields are checked only while the result
        /// is still valid after that.
        /// </summary>
        private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);
            if (pResult.IsValid)
            {
                GenericDataObject.ValidateRequired(TableDefinitions.ExternalCardTemplateTd._CTE_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.ExternalCardTemplateTd._ISS_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.ExternalCardTemplateTd._APP_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.ExternalCardTemplateTd._ECTE_VERSION, pValues, pResult);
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
        /// A caller's transaction is only used to run the command. A transaction opened here from
        /// pDataBase is committed or rolled back below, depending on whether the result is valid.
        /// </summary>
        public static OperationResult Insert(DataBase pDataBase, Transaction pTransaction, DataFieldCollection pValues)
        {
            bool lTransLocal = pTransaction == null;
            InsertCommand lCommand;
            OperationResult lResult = new OperationResult(TableDefinitions.ExternalCardTemplateTd.TableName, "ExternalCardTemplateDo");

            ValidateInsert(pValues, lResult);

            if (lResult.IsValid)
            {
                try
                {
                    if (lTransLocal)
                    {
                        lResult.Trace("ExternalCardTemplateDo: Transação local, instanciando banco...");
                        pTransaction = new Transaction(pDataBase);
                    }

                    lCommand = new InsertCommand(TableDefinitions.ExternalCardTemplateTd.TableName);

                    lResult.Trace("ExternalCardTemplateDo: Pegando Sequence");
                    // The sequence is read on a DataBase of its own: pDataBase is null when the
                    // caller passed only a transaction, and a read on the transaction's DataBase
                    // would take its connection.
                    decimal lSeq = DataBaseSequence.GetNext(new DataBase(pTransaction.DataBase.DataBaseType, pTransaction.DataBase.ConnectionString), TableDefinitions.ExternalCardTemplateTd.SequenceName);

                    lResult.Trace("ExternalCardTemplateDo: Adicionando campos ao objeto de insert");
                    // _ECTE_ID always comes from the sequence and is added to the caller's
                    // collection, so pValues carries the new key after the call.
                    pValues.Add(TableDefinitions.ExternalCardTemplateTd._ECTE_ID, lSeq);
                    // Every entry becomes a column with its declared DB type, the new key
                    // included.
                    foreach (DataField lField in pValues.Keys)
                    {
                        lCommand.Fields.Add(lField.Name, pValues[lField], (ItemType)lField.DBType);
                    }

                    lResult.Trace("ExternalCardTemplateDo: Executando o Insert");
                    lCommand.Execute(pTransaction);

                }
                catch (Exception ex)
                {
                    lResult.OperationException = new SerializableException(ex);
                }
            }

            // If validation failed, no transaction was opened and pTransaction is null, so this
            // block is skipped.
            if (lTransLocal && pTransaction != null)
            {
                if (lResult.IsValid)
                {
                    lResult.Trace("ExternalCardTemplateDo: Insert finalizado, executando commit");
                    pTransaction.Commit();
                }
                else
                {
                    lResult.Trace("ExternalCardTemplateDo: Insert realizado com erros, executando rollback");
                    pTransaction.Rollback();
                }
            }

            return lResult;
        }

        #endregion

    }
}
