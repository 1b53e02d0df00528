/*
 * Inserts and updates rows of the card account table and returns an OperationResult holding
 * validation errors, trace messages and any caught exception instead of throwing it. The Insert
 * overloads all lead to the three-argument Insert, which validates the values, builds an
 * InsertCommand from every supplied field and runs it. When the caller passes no transaction,
 * Insert and Update open their own, commit it on success and roll it back on failure. A
 * transaction the caller supplies is left for the caller to commit or roll back. Update builds its
 * WHERE clause as text with named parameters.
 */
using CYREVIA.Framework.DataBase;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CYREVIA.Mercury.DataObjects
{
    public static class CardAccountDo
    {
        /// <summary>
        /// Required-field checks run only when conversion passed, and each of the nine checks runs
        /// even after an earlier one fails.
        /// </summary>
        private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult)
        {
            //verifica se o objeto possui os campos requeridos para insert
            GenericDataObject.ValidateConversion(pValues, pResult);

            if (pResult.IsValid)
            {
                GenericDataObject.ValidateRequired(TableDefinitions.CardAccountTd._ISS_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.CardAccountTd._CD_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.CardAccountTd._CRD_SNR, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.CardAccountTd._USR_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.CardAccountTd._CI_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.CardAccountTd._APP_ISS_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.CardAccountTd._APP_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.CardAccountTd._CIAPP_SEQNBR, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.CardAccountTd._CAC_SEQNBR, pValues, pResult);
            }
        }

        /// <summary>
        /// Checks conversion, then requires each field in pPkFields. Update passes empty lists, so
        /// there only the conversion check has any effect.
        /// </summary>
        private static void ValidateUpdate(DataFieldCollection pValues, OperationResult pResult, List<DataField> pPkFields)
        {
            //verifica se o objeto possui os campos requeridos para update
            GenericDataObject.ValidateConversion(pValues, pResult);

            if (pResult.IsValid)
            {
                foreach (DataField vField in pPkFields)
                {
                    GenericDataObject.ValidateRequired(vField, pValues, pResult);
                }
            }
        }

        /// <summary>
        /// Builds a database from the connection info and delegates. If that yields null, the next
        /// overload throws.
        /// </summary>
        public static OperationResult Insert(ConnectionInfo pConnectionInfo, DataFieldCollection pValues)
        {
            DataBase DB = Instance.CreateDatabase(pConnectionInfo);

            return Insert(DB, pValues);
        }

        /// <summary>
        /// Passes a null transaction, so the core Insert opens a local transaction on this database
        /// and finishes it itself.
        /// </summary>
        public static OperationResult Insert(DataBase pDataBase, DataFieldCollection pValues)
        {
            if (pDataBase != null)
                return Insert(pDataBase, null, pValues);
            else
                throw new Exception(ErrorCodes.DataBase_CannotBeNull);
        }

        /// <summary>
        /// Passes a null database, so the core Insert uses the given transaction and leaves commit
        /// or rollback to the caller.
        /// </summary>
        public static OperationResult Insert(Transaction pTransaction, DataFieldCollection pValues)
        {
            if (pTransaction != null)
                return Insert(null, pTransaction, pValues);
            else
                throw new Exception(ErrorCodes.Transaction_CannotBeNull);
        }

        public static OperationResult Insert(DataBase pDataBase, Transaction pTransaction, DataFieldCollection pValues)
        {
            // A null transaction means this call owns the transaction: it creates it, commits it
            // and rolls it back itself.
            bool vLocalTransact = pTransaction == null ? true : false;

            InsertCommand command = null;

            OperationResult vResult = new OperationResult(TableDefinitions.CardAccountTd.TableName, "CardAccountDo");

            ValidateInsert(pValues, vResult);

            if (vResult.IsValid)
            {
                try
                {
                    if (vLocalTransact)
                    {
                        vResult.Trace("CardAccountDo: Transação local, instanciando banco...");
                        pTransaction = new Transaction(pDataBase);
                    }

                    command = new InsertCommand(TableDefinitions.CardAccountTd.TableName);
                    // Every supplied field becomes a column, key fields included, with its DBType
                    // cast to the command's ItemType.
                    foreach (DataField vField in pValues.Keys)
                    {
                        command.Fields.Add(vField.Name, pValues[vField], (ItemType)vField.DBType);
                    }

                    vResult.Trace("CardAccountDo: Executando o Insert");
                    command.Execute(pTransaction);
                }
                catch (Exception exc)
                {
                    // Exceptions are stored on the result rather than rethrown, so callers must
                    // inspect the returned OperationResult.
                    vResult.OperationException = new SerializableException(exc);
                }
            }

            // pTransaction is still null here if validation failed or the Transaction constructor
            // threw, so in those cases nothing is committed or rolled back.
            if (vLocalTransact && pTransaction != null)
            {
                if (vResult.IsValid)
                {
                    vResult.Trace("CardAccountDo: Insert finalizado, executando commit");
                    pTransaction.Commit();
                }
                else
                {
                    vResult.Trace("CardAccountDo: Insert realizado com erros, executando rollback");
                    pTransaction.Rollback();
                }
            }

            return vResult;
        }

        /// <summary>
        /// Unlike Insert, this takes connection info directly and builds a database only when it
        /// must open a local transaction. pValues supplies the SET columns and pCondit the equality
        /// conditions.
        /// </summary>
        public static OperationResult Update(ConnectionInfo pConnInfo, Transaction pTransaction, DataFieldCollection pValues, DataFieldCollection pCondit)
        {
            bool vLocalTransact = pTransaction == null ? true : false;

            UpdateCommand command = null;

            OperationResult vResult = new OperationResult(TableDefinitions.CardAccountTd.TableName, "CardAccountDo");

            ValidateUpdate(pValues, vResult, new List<DataField>());
            ValidateUpdate(pCondit, vResult, new List<DataField>());

            if (vResult.IsValid)
            {
                try
                {
                    if (vLocalTransact)
                    {

                        vResult.Trace("CardAccountDo: Transação local, instanciando banco...");
                        pTransaction = new Transaction(Instance.CreateDatabase(pConnInfo));
                    }

                    command = new UpdateCommand(TableDefinitions.CardAccountTd.TableName);

                    vResult.Trace("CardAccountDo: Adicionando campos ao objeto de update");
                    foreach (DataField vField in pValues.Keys)
                    {
                        // Primary key columns are never written even when present in pValues; they
                        // can only take part as conditions.
                        if (!TableDefinitions.CardAccountTd.PKFields.Contains(vField))
                        {
                            command.Fields.Add(vField.Name, pValues[vField], (ItemType)vField.DBType);
                        }
                    }

                    // Starting with 1=1 lets every condition be appended with AND. With an empty
                    // pCondit the condition is only 1=1.
                    string vConditions = " WHERE 1=1 ";
                    foreach (DataField vField in pCondit.Keys)
                    {
                        // A field present in both collections would need two parameters with one
                        // name, so the condition parameter gets a _2 suffix. For example, STATUS
                        // in both yields " AND STATUS = >>STATUS_2 ", with the pCondit value bound
                        // to STATUS_2 and the new value kept under STATUS.
                        if (pValues.ContainsKey(vField))
                        {
                            vConditions += string.Format(" AND {0} = >>{1} ", vField.Name, vField.Name + "_2");
                            command.Conditions.Add(vField.Name + "_2", pCondit[vField], (ItemType)vField.DBType);
                        }
                        else
                        {
                            vConditions += string.Format(" AND {0} = >>{0} ", vField.Name);
                            command.Conditions.Add(vField.Name, pCondit[vField], (ItemType)vField.DBType);
                        }
                    }
                    // Condition holds only the assembled text; the values are bound separately
                    // through Conditions.
                    command.Condition = vConditions;

                    vResult.Trace("ExternalRejectCardDo: Executando o Update");
                    command.Execute(pTransaction);

                    // Only commit is done here. On an exception the local transaction is rolled
                    // back in the catch block below.
                    if (vLocalTransact && vResult.IsValid)
                    {
                        vResult.Trace("ExternalRejectCardDo: Update finalizado, executando commit");
                        pTransaction.Commit();
                    }
                }
                catch (Exception exc)
                {
                    // A failure in Execute or Commit lands here. A local transaction is rolled
                    // back, while a caller's transaction is left untouched.
                    vResult.OperationException = new SerializableException(exc);
                    if (vLocalTransact && pTransaction != null)
                    {
                        vResult.Trace("CardAccountDo: Update realizado com erros, executando rollback");
                        pTransaction.Rollback();
                    }
                }
            }
            // The result is returned whether or not the update succeeded, so callers check it
            // instead of catching exceptions.
            return vResult;
        }
    }
}
