/*
 * Inserts and updates rows of the ExternalFileImportMt table. The Insert overloads accept a
 * ConnectionInfo, a DataBase or a Transaction and delegate to one worker. That worker validates
 * the values, fills the _EFI_ID key from the table's sequence when the caller left it out, runs
 * the command and returns the key in ReturnObject. Update takes a ConnectionInfo and an optional
 * transaction; it changes only non-key columns and requires every key field in the condition. Both
 * workers commit or roll back a transaction only when they opened it themselves, and exceptions
 * are stored in the returned OperationResult.
 */
using System;
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects.GarvaRo
{
    public static class ExternalFileImportMtDo
    {
        #region Validate

        private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult, List<DataField> pPkFields)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);
            if (pResult.IsValid)
            {
                foreach (DataField lField in pPkFields)
                {
                    GenericDataObject.ValidateRequired(lField, pValues, pResult);
                }
            }
        }

        /// <summary>
        /// In this two-argument form the condition must carry every field of PKFields, so an update
        /// targets rows by their full key.
        /// </summary>
        private static void ValidateUpdate(DataFieldCollection pValues, OperationResult pResult)
        {
            ValidateInsert(pValues, pResult, TableDefinitions.ExternalFileImportMtTd.PKFields);
        }

        /// <summary>
        /// Runs the same checks as ValidateInsert. Update calls it with an empty list, so for new
        /// values only conversion is checked.
        /// </summary>
        private static void ValidateUpdate(DataFieldCollection pValues, OperationResult pResult, List<DataField> pPkFields)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);
            if (pResult.IsValid)
            {
                foreach (DataField lField in pPkFields)
                {
                    GenericDataObject.ValidateRequired(lField, pValues, pResult);
                }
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
        /// After a successful Execute, ReturnObject holds the _EFI_ID found in pValues: the
        /// caller's value if one was given, otherwise the sequence value. A transaction passed in
        /// by the caller is never committed or rolled back here.
        /// </summary>
        public static OperationResult Insert(DataBase pDataBase, Transaction pTransaction, DataFieldCollection pValues)
        {

            bool lTransLocal = pTransaction == null;
            InsertCommand lCommand;
            decimal lSeq = new decimal();
            OperationResult lResult = new OperationResult(TableDefinitions.ExternalFileImportMtTd.TableName, "ExternalFileImportMtDo");

            lResult.Trace("Início do insert na tabela ExternalFileImportMt.");
            ValidateInsert(pValues, lResult, TableDefinitions.ExternalFileImportMtTd.RequiredFieldsInsert);

            if (lResult.IsValid)
            {
                try
                {
                    if (lTransLocal)
                    {
                        lResult.Trace($"Abrir transação local...");
                        pTransaction = new Transaction(pDataBase);
                    }

                    lCommand = new InsertCommand(TableDefinitions.ExternalFileImportMtTd.TableName);

                    //Busca sequence se PK for "oculta"
                    if (!pValues.ContainsKey(TableDefinitions.ExternalFileImportMtTd._EFI_ID))
                    {
                        lResult.Trace($"Obter sequence {TableDefinitions.ExternalFileImportMtTd.SequenceName}...");
                        // The sequence is read on a DataBase of its own: pDataBase is null on the
                        // Insert(Transaction, ...) path, and a read on the transaction's DataBase
                        // would take its connection.
                        lSeq = DataBaseSequence.GetNext(new DataBase(pTransaction.DataBase.DataBaseType, pTransaction.DataBase.ConnectionString), TableDefinitions.ExternalFileImportMtTd.SequenceName);
                        // Because the key is added to the caller's collection, the ReturnObject
                        // read below finds it whether the caller supplied it or the sequence did.
                        pValues.Add(TableDefinitions.ExternalFileImportMtTd._EFI_ID, lSeq);
                    }

                    lResult.Trace("Montar comando insert...");
                    // Every entry of pValues becomes a column, typed with the DB type its
                    // DataField declares.
                    foreach (DataField lField in pValues.Keys)
                    {
                        lCommand.Fields.Add(lField.Name, pValues[lField], (ItemType)lField.DBType);
                    }

                    lResult.Trace("Executar comando insert...");
                    lCommand.Execute(pTransaction);

                    lResult.ReturnObject = pValues[TableDefinitions.ExternalFileImportMtTd._EFI_ID];
                }
                catch (Exception ex)
                {
                    lResult.Trace("Erro ao realizar insert na tabela ExternalFileImportMt.");
                    lResult.OperationException = new SerializableException(ex);
                }

            }

            // pTransaction stays null when validation fails before the try block, so in that case
            // this block does nothing.
            if (lTransLocal && pTransaction != null)
            {
                if (lResult.IsValid)
                {
                    lResult.Trace($"Insert finalizado, executar commit...");
                    pTransaction.Commit();
                }
                else
                {
                    lResult.Trace($"Insert realizado com erros, executar rollback...");
                    pTransaction.Rollback();
                }
            }

            lResult.Trace("Fim do insert na tabela ExternalFileImportMt.");

            return lResult;
        }

        #endregion

        #region Update

        public static OperationResult Update(ConnectionInfo pConnInfo, DataFieldCollection pValues, DataFieldCollection pCondit)
        {
            return Update(pConnInfo, null, pValues, pCondit);
        }

        /// <summary>
        /// When the caller passes a transaction, pConnInfo is not used. Without one, a database is
        /// created from pConnInfo, and the transaction opened on it is committed or rolled back
        /// inside this method.
        /// </summary>
        public static OperationResult Update(ConnectionInfo pConnInfo, Transaction pTransaction, DataFieldCollection pValues, DataFieldCollection pCondit)
        {
            bool lTransLocal = pTransaction == null;
            UpdateCommand lCommand;
            OperationResult lResult = new OperationResult(TableDefinitions.ExternalFileImportMtTd.TableName, "ExternalFileImportMtDo");

            // New values are checked against an empty required list, and the condition against the
            // key list through the two-argument overload. Both checks write into the same result,
            // which decides whether the update runs.
            ValidateUpdate(pValues, lResult, new List<DataField>());
            ValidateUpdate(pCondit, lResult);

            if (lResult.IsValid)
            {
                try
                {

                    if (lTransLocal)
                    {
                        lResult.Trace("ExternalFileImportMtDo: Transação local, instanciando banco...");
                        pTransaction = new Transaction(Instance.CreateDatabase(pConnInfo));
                    }

                    lCommand = new UpdateCommand(TableDefinitions.ExternalFileImportMtTd.TableName);

                    lResult.Trace("ExternalFileImportMtDo: Adicionando campos ao objeto de update");
                    // Key fields are left out of the SET list, so any keys in pValues are ignored
                    // rather than changed.
                    foreach (DataField lField in pValues.Keys)
                    {
                        //Adiciona ao comando todos os campos exceto os PK's
                        if (!TableDefinitions.ExternalFileImportMtTd.PKFields.Contains(lField))
                        {
                            lCommand.Fields.Add(lField.Name, pValues[lField], (ItemType)lField.DBType);
                        }
                    }

                    // The clause is built in a local string and assigned once. Each parameter is
                    // named after its field plus _Cond and typed with the field's DB type. For one
                    // condition field named A, the text is WHERE 1 = 1  AND A = >>A_Cond.
                    String lCond = " WHERE 1 = 1 ";
                    foreach (DataField lField in pCondit.Keys)
                    {
                        lCond += $" AND {lField.Name} = >>{lField.Name + "_Cond"} ";
                        lCommand.Conditions.Add(lField.Name + "_Cond", pCondit[lField], (ItemType)lField.DBType);
                    }
                    lCommand.Condition = lCond;

                    lResult.Trace("ExternalFileImportMtDo: Executando o Update");
                    lCommand.Execute(pTransaction);

                    if (lTransLocal && lResult.IsValid)
                    {
                        lResult.Trace("ExternalFileImportMtDo: Update finalizado, executando commit");
                        pTransaction.Commit();
                    }
                    else
                    {
                        // A local transaction is rolled back here when the result is invalid
                        // after Execute. If Execute throws, the catch rolls back the local
                        // transaction.
                        if (lTransLocal) pTransaction.Rollback();
                    }
                }
                catch (Exception ex)
                {
                    lResult.OperationException = new SerializableException(ex);
                    if (lTransLocal && pTransaction != null) pTransaction.Rollback();
                }
            }
            return lResult;
        }

        #endregion
    }
}
