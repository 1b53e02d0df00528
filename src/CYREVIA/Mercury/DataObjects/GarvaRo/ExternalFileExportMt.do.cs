/*
 * Inserts and updates rows of the ExternalFileExportMt table. The Insert overloads all lead to the
 * three-argument Insert, which validates, fills the _EFE_ID key from a sequence when the caller
 * did not give it, and runs an InsertCommand; when no transaction is passed it opens its own and
 * commits or rolls it back, otherwise the caller's transaction is left open. Update works the same
 * way with an UpdateCommand whose SET list leaves out key fields and whose WHERE clause is built
 * from the condition collection. Validation errors are put on the OperationResult and skip the
 * database work.
 */
using System;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects.GarvaRo
{
    /// <summary>
    /// Classe que manipula os dados da tabela ExternalFileExportMt.
    /// </summary>
    public static class ExternalFileExportMtDo
    {
        #region Métodos auxiliares de instancias

        /// <summary>
        /// Valida a inclusão na tabela de ExternalFileExportMt
        /// </summary>
        /// <param name="pValues"></param>
        /// <param name="pResult"></param>
        /// <param name="pPkFields"></param>
        private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult, System.Collections.Generic.List<DataField> pPkFields)
        {
            // Outras validações
            GenericDataObject.ValidateConversion(pValues, pResult);

            // Required-field checks run only if every value converted, so a conversion error is
            // not followed by required-field errors. pPkFields is the list the caller passes:
            // Insert passes RequiredFieldsInsert and the two-argument ValidateUpdate passes
            // PKFields.
            if (pResult.IsValid)
            {
                foreach (DataField lKey in pPkFields)
                {
                    GenericDataObject.ValidateRequired(lKey, pValues, pResult);
                }
            }
        }

        /// <summary>
        /// Valida a alteração da tabela de ExternalFileExportMt
        /// </summary>
        private static void ValidateUpdate(DataFieldCollection pValues, OperationResult pResult)
        {
            // Checks that each primary key field is present; Update applies this to its condition
            // collection.
            ValidateInsert(pValues, pResult, TableDefinitions.ExternalFileExportMtTd.PKFields);
        }

        /// <summary>
        /// Valida a alteração da tabela de ExternalFileExportMt
        /// </summary>
        private static void ValidateUpdate(DataFieldCollection pValues, OperationResult pResult, System.Collections.Generic.List<DataField> pPkFields)
        {
            // Outras validações
            GenericDataObject.ValidateConversion(pValues, pResult);

            // Same steps as ValidateInsert; Update calls it with an empty list for the new values,
            // so only conversion is checked there.
            if (pResult.IsValid)
            {
                foreach (DataField lKey in pPkFields)
                {
                    GenericDataObject.ValidateRequired(lKey, pValues, pResult);
                }
            }
        }

        #endregion

        #region Métodos de instancias

        /// <summary>
        /// Insert na tabela ExternalFileExportMt
        /// </summary>
        public static OperationResult Insert(DataFieldCollection pValues, ConnectionInfo pInfo)
        {
            // Creates a database object from the connection info and inserts without an outer
            // transaction, so the insert commits by itself.
            return ExternalFileExportMtDo.Insert(Instance.CreateDatabase(pInfo), pValues);
        }

        /// <summary>
        /// Insert na tabela ExternalFileExportMt
        /// </summary>
        public static OperationResult Insert(DataBase pDataBase, DataFieldCollection pValues)
        {
            // A null database throws instead of returning a failed result.
            if (pDataBase != null)
                return ExternalFileExportMtDo.Insert(pDataBase, null, pValues);
            else
                throw new Exception(ErrorCodes.DataBase_CannotBeNull);
        }

        /// <summary>
        /// Insert na tabela ExternalFileExportMt
        /// </summary>
        public static OperationResult Insert(Transaction pTransaction, DataFieldCollection pValues)
        {
            // Passing a transaction makes the insert join it; commit and rollback stay with the
            // caller.
            if (pTransaction != null)
                return ExternalFileExportMtDo.Insert(null, pTransaction, pValues);
            else
                throw new Exception(ErrorCodes.Transaction_CannotBeNull);
        }

        /// <summary>
        /// Insert na tabela ExternalFileExportMt
        /// </summary>
        public static OperationResult Insert(DataBase pDataBase, Transaction pTransaction, DataFieldCollection pValues)
        {
            // A null transaction means this call owns the transaction and ends it below.
            bool lLocalTransaction = (pTransaction == null);
            InsertCommand lCommand;
            decimal lId = 0;
            OperationResult lReturn = new OperationResult(TableDefinitions.ExternalFileExportMtTd.TableName, "ExternalFileExportMtDo");

            lReturn.Trace("Início do insert na tabela ExternalFileExportMt.");
            ValidateInsert(pValues, lReturn, TableDefinitions.ExternalFileExportMtTd.RequiredFieldsInsert);

            if (lReturn.IsValid)
            {
                try
                {
                    if (lLocalTransaction)
                    {
                        lReturn.Trace("Abrir transação local...");
                        pTransaction = new Transaction(pDataBase);
                    } // End If

                    lCommand = new InsertCommand(TableDefinitions.ExternalFileExportMtTd.TableName);

                    // Valor da chave sequencial
                    if (!pValues.ContainsKey(TableDefinitions.ExternalFileExportMtTd._EFE_ID))
                    {
                        lReturn.Trace("Obter sequence " + TableDefinitions.ExternalFileExportMtTd.SequenceName + "...");
                        lId = DataBaseSequence.GetNext(pDataBase, TableDefinitions.ExternalFileExportMtTd.SequenceName);
                        pValues.Add(TableDefinitions.ExternalFileExportMtTd._EFE_ID, lId);
                    }

                    lReturn.Trace("Montar comando insert...");
                    // Every key in pValues becomes a column of the insert, including an _EFE_ID
                    // just added.
                    foreach (DataField lKey in pValues.Keys)
                    {
                        lCommand.Fields.Add(lKey.Name, pValues[lKey], (ItemType)lKey.DBType);
                    }

                    lReturn.Trace("Executar comando insert...");
                    lCommand.Execute(pTransaction);

                    // The key value is returned whether it came from the caller or from the
                    // sequence.
                    lReturn.ReturnObject = pValues[TableDefinitions.ExternalFileExportMtTd._EFE_ID];
                }
                catch (Exception ex)
                {
                    lReturn.Trace("Erro ao realizar insert na tabela ExternalFileExportMt.");
                    lReturn.OperationException = new SerializableException(ex);
                } // End Try
            } // End If

            // Commit or rollback only when the transaction was opened here; pTransaction is still
            // null if validation failed, since the try was skipped.
            if (lLocalTransaction && pTransaction != null)
            {
                if (lReturn.IsValid)
                {
                    lReturn.Trace("Insert finalizado, executar commit...");
                    pTransaction.Commit();
                }
                else
                {
                    lReturn.Trace("Insert realizado com erros, executar rollback...");
                    pTransaction.Rollback();
                }
            } // End If

            lReturn.Trace("Fim do insert na tabela ExternalFileExportMt.");

            return lReturn;
        }

        /// <summary>
        /// Update na tabela ExternalFileExportMt
        /// </summary>
        public static OperationResult Update(ConnectionInfo pConnInfo, DataFieldCollection pValues, DataFieldCollection pCondit)
        {
            return Update(pConnInfo, null, pValues, pCondit);
        }

        /// <summary>
        /// Update na tabela ExternalFileExportMt
        /// </summary>
        public static OperationResult Update(ConnectionInfo pConnInfo, Transaction pTransaction, DataFieldCollection pValues, DataFieldCollection pCondit)
        {
            bool lLocalTransaction = (pTransaction == null);
            CYREVIA.Framework.DataBase.UpdateCommand lCommand;
            OperationResult lReturn = new OperationResult(TableDefinitions.ExternalFileExportMtTd.TableName, "ExternalFileExportMtDo");

            // New values get only a conversion check, while the conditions must carry each primary
            // key field.
            ValidateUpdate(pValues, lReturn, new System.Collections.Generic.List<DataField>());
            ValidateUpdate(pCondit, lReturn);

            if (lReturn.IsValid)
            {
                try
                {
                    if (lLocalTransaction)
                    {
                        lReturn.Trace("ExternalFileExportMtDo: Transação local, instanciando banco...");
                        pTransaction = new Transaction(Instance.CreateDatabase(pConnInfo));
                    }
                    lCommand = new UpdateCommand(TableDefinitions.ExternalFileExportMtTd.TableName);
                    lReturn.Trace("ExternalFileExportMtDo: Adicionando campos ao objeto de update");
                    foreach (DataField lKey in pValues.Keys)
                    {
                        // Primary key fields are left out of the SET list, so a key present in
                        // pValues is not changed by the update.
                        if (!TableDefinitions.ExternalFileExportMtTd.PKFields.Contains(lKey))
                        {
                            lCommand.Fields.Add(lKey.Name, pValues[lKey], (ItemType)lKey.DBType);
                        }
                    }

                    // Starting with 1 = 1 lets each condition be appended with AND; one condition
                    // key named K gives " WHERE 1 = 1  AND K = >>K_Cond ". The _Cond suffix keeps
                    // condition parameters apart from SET fields of the same name.
                    string lQuery = " WHERE 1 = 1 ";
                    foreach (DataField lKey in pCondit.Keys)
                    {
                        lQuery += string.Format(" AND {0} = >>{1} ", lKey.Name, lKey.Name + "_Cond");
                        lCommand.Conditions.Add(lKey.Name + "_Cond", pCondit[lKey], (ItemType)lKey.DBType);
                    }
                    lCommand.Condition = lQuery;
                    lReturn.Trace("ExternalFileExportMtDo: Executando o Update");

                    lCommand.Execute(pTransaction);

                    // Unlike Insert, commit and rollback happen inside the try; the catch rolls
                    // back a local transaction when Execute throws.
                    if (lLocalTransaction && lReturn.IsValid)
                    {
                        lReturn.Trace("ExternalFileExportMtDo: Update finalizado, executando commit");
                        pTransaction.Commit();
                    }
                    else if (lLocalTransaction)
                        pTransaction.Rollback();
                }
                catch (Exception ex)
                {
                    lReturn.OperationException = new SerializableException(ex);
                    // If opening the database or the transaction threw, pTransaction is still
                    // null, hence the check.
                    if (lLocalTransaction && pTransaction != null)
                        pTransaction.Rollback();
                } // End Try
            } // End If

            return lReturn;
        }

        #endregion
    }
}
