/*
 * Writes rows of the ProvidersXProviderTypes table, keyed by the PRV_ID and PRVT_CODE pair,
 * through the framework's InsertCommand and UpdateCommand. The Insert and Update overloads funnel
 * into one worker each that takes a database and a transaction. When no transaction is passed, the
 * worker opens one on the given database, runs a single command, then commits if the
 * OperationResult is still valid or rolls back otherwise. Exceptions inside a worker are caught
 * and stored on the result instead of thrown, while the overloads throw when their one database or
 * transaction argument is null. Delete keeps the row and only sets its status column to "I".
 */
#region

    using System;
    using CYREVIA.Framework.DataBase;
    using CYREVIA.Mercury.DataObjects.TableDefinitions;

#endregion

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    ///     Classe que representa o objeto de dados para ProvidersXProviderTypes
    /// </summary>
    public static class ProvidersXProviderTypesDo
    {
        #region Methods

        /// <summary>
        /// Each call adds its own error to pResult when the field is absent, so a caller missing
        /// three of these six fields gets three errors in one pass. Unlike the other data objects,
        /// no conversion check runs here.
        /// </summary>
        private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult)
        {
            GenericDataObject.ValidateRequired(ProvidersXProviderTypesTd._PRV_ID, pValues, pResult);
            GenericDataObject.ValidateRequired(ProvidersXProviderTypesTd._PRVT_CODE, pValues, pResult);
            GenericDataObject.ValidateRequired(ProvidersXProviderTypesTd._PRVPRVT_EXPPERIOD, pValues, pResult);
            GenericDataObject.ValidateRequired(ProvidersXProviderTypesTd._PRVPRVT_STATUS, pValues, pResult);
            GenericDataObject.ValidateRequired(ProvidersXProviderTypesTd._PRVPRVT_REGUSER, pValues, pResult);
            GenericDataObject.ValidateRequired(ProvidersXProviderTypesTd._PRVPRVT_REGDATE, pValues, pResult);
        }

        /// <summary>
        ///     Insere pProvidersXProviderTypes e seus filhos na respectiva base de dados
        /// </summary>
        /// <param name="pValues">Objeto de dados ProvidersXProviderTypes</param>
        /// <param name="pInfo">Informações de conexão</param>
        public static OperationResult Insert(DataFieldCollection pValues, ConnectionInfo pInfo)
        {
            // Builds a database from the connection info and goes through the DataBase overload,
            // so the null check there also covers a factory that returns null.
            return Insert(Instance.CreateDatabase(pInfo), pValues);
        }

        /// <summary>
        ///     Insere pProvidersXProviderTypes e seus filhos na respectiva base de dados
        /// </summary>
        /// <param name="pDataBase">Base utilizada</param>
        /// <param name="pValues">Objeto de dados ProvidersXProviderTypes</param>
        public static OperationResult Insert(DataBase pDataBase, DataFieldCollection pValues)
        {
            // A null database is rejected here with an exception, not reported on the
            // OperationResult; passing null as the transaction makes the worker open and finish
            // its own.
            if (pDataBase != null)
                return Insert(pDataBase, null, pValues);
            throw new Exception(ErrorCodes.DataBase_CannotBeNull);
        }

        /// <summary>
        ///     Insere pProvidersXProviderTypes e seus filhos na respectiva base de dados
        /// </summary>
        /// <param name="pTransaction">Transação para ser utilizada e ser(ão) persistido(s)</param>
        /// <param name="pValues">Objeto de dados ProvidersXProviderTypes</param>
        public static OperationResult Insert(Transaction pTransaction, DataFieldCollection pValues)
        {
            // Passing null as the database is fine here because the worker only needs a database
            // when it has to create the transaction itself.
            if (pTransaction != null)
                return Insert(null, pTransaction, pValues);
            throw new Exception(ErrorCodes.Transaction_CannotBeNull);
        }

        /// <summary>
        ///     Insere pProvidersXProviderTypes e seus filhos na respectiva base de dados
        /// </summary>
        /// <param name="pDataBase">Base utilizada</param>
        /// <param name="pTransaction">Transação para ser utilizada e ser(ão) persistido(s)</param>
        /// <param name="pValues">Objeto de dados ProvidersXProviderTypes</param>
        public static OperationResult Insert(DataBase pDataBase, Transaction pTransaction, DataFieldCollection pValues)
        {
            // A null pTransaction means this call owns the transaction and must commit or roll it
            // back; a supplied one stays open for the caller.
            bool llocalTrans = (pTransaction == null);
            OperationResult lreturn = new OperationResult(ProvidersXProviderTypesTd.TableName, "ProvidersXProviderTypes");
            // Validation runs before any transaction is opened, so invalid input returns at once
            // with nothing to roll back.
            ValidateInsert(pValues, lreturn);

            if (lreturn.IsValid)
            {
                try
                {
                    if (llocalTrans)
                    {
                        lreturn.Trace("ProvidersXProviderTypes: Transação local, instanciando banco...");
                        // If this constructor throws, pTransaction stays null; the catch below
                        // records the exception and the null test further down skips commit and
                        // rollback.
                        pTransaction = new Transaction(pDataBase);
                    }
                    //cria o objeto de insert
                    InsertCommand zCommand = new InsertCommand(ProvidersXProviderTypesTd.TableName);
                    //popula os campos
                    foreach (DataField zField in pValues.Keys)
                    {
                        // Every key in pValues becomes a column of the insert, typed by casting
                        // the field's DBType to ItemType. Extra keys that are not columns of this
                        // table would reach the INSERT as well.
                        zCommand.Fields.Add(zField.Name, pValues[zField], (ItemType)zField.DBType);
                    }
                    lreturn.Trace("ProvidersXProviderTypes: Executando o Insert");
                    // Only the transaction is passed to Execute; a supplied transaction is left for
                    // the caller to finish, while a local one is committed or rolled back here.
                    zCommand.Execute(pTransaction);
                }
                catch (Exception ex)
                {
                    lreturn.OperationException = new SerializableException(ex);
                }
                // Both tests are needed: llocalTrans alone would call Commit or Rollback on null
                // when creating the transaction failed.
                if (llocalTrans && pTransaction != null)
                {
                    if (lreturn.IsValid)
                    {
                        lreturn.Trace("ProvidersXProviderTypes: Insert finalizado, executando commit");
                        pTransaction.Commit();
                    }
                    else
                    {
                        lreturn.Trace("ProvidersXProviderTypes: Insert com erros, executando rollback");
                        pTransaction.Rollback();
                    }
                }
            }

            return lreturn;
        }

        #region Update

        /// <summary>
        ///     Atualiza os dados de pProvidersXProviderTypes
        /// </summary>
        /// <param name="pDataBase">Banco de dados utilizado</param>
        /// <param name="pValues">Objeto de dados ProvidersXProviderTypes</param>
        public static OperationResult Update(DataBase pDataBase, DataFieldCollection pValues)
        {
            // This overload always lets the worker open its own transaction on pDataBase.
            if (pDataBase != null)
                return Update(pDataBase, null, pValues);
            throw new Exception(ErrorCodes.DataBase_CannotBeNull);
        }

        /// <summary>
        ///     Atualiza os dados de pProvidersXProviderTypes
        /// </summary>
        /// <param name="pDataBase">Banco de dados utilizado</param>
        /// <param name="pTransaction">Transação em andamento</param>
        /// <param name="pValues">Objeto de dados ProvidersXProviderTypes</param>
        public static OperationResult Update(DataBase pDataBase, Transaction pTransaction, DataFieldCollection pValues)
        {
            // Unlike Insert, no validation runs before the update, so pValues is used as given.
            bool llocalTrans = (pTransaction == null);
            OperationResult lreturn = new OperationResult(ProvidersXProviderTypesTd.TableName, "ProvidersXProviderTypes");

            if (lreturn.IsValid)
            {
                try
                {
                    if (llocalTrans)
                    {
                        lreturn.Trace("ProvidersXProviderTypes: Transação local, instanciando banco...");
                        pTransaction = new Transaction(pDataBase);
                    }

                    // The condition text names PRV_ID and PRVT_CODE with << placeholders, which
                    // are filled from the Conditions entries of the same names added in the loop
                    // below.
                    UpdateCommand zCommand = new UpdateCommand(ProvidersXProviderTypesTd.TableName);

                    //adiciona as condições de busca
                    zCommand.Condition = string.Format(" WHERE {0} = <<{0} AND {1} = <<{1}",
                        ProvidersXProviderTypesTd._PRV_ID.Name,
                        ProvidersXProviderTypesTd._PRVT_CODE.Name);
                    //loop em todos os campos
                    foreach (DataField zField in pValues.Keys)
                    {
                        // Fields in PKFields go to the WHERE conditions and all others become SET
                        // columns. For example, pValues holding PRV_ID, PRVT_CODE and
                        // PRVPRVT_STATUS updates only the status of that pair, provided PKFields
                        // holds the two key fields.
                        if (ProvidersXProviderTypesTd.PKFields.Contains(zField))
                        {
                            zCommand.Conditions.Add(zField.Name, pValues[zField], (ItemType)zField.DBType);
                        }
                        else
                        {
                            zCommand.Fields.Add(zField.Name, pValues[zField], (ItemType)zField.DBType);
                        }
                    }


                    lreturn.Trace("ProvidersXProviderTypes: Executando o Update");
                    // Execute here receives the transaction's DataBase, a false flag and the
                    // status column name, not the transaction object that Insert passes.
                    zCommand.Execute(pTransaction.DataBase, false, ProvidersXProviderTypesTd._PRVPRVT_STATUS.Name);
                }
                catch (Exception ex)
                {
                    lreturn.OperationException = new SerializableException(ex);
                }
                // On the local path the commit or rollback follows the result's validity, so an
                // exception caught above always leads to a rollback.
                if (llocalTrans)
                {
                    if (lreturn.IsValid)
                    {
                        lreturn.Trace("ProvidersXProviderTypes: Update finalizado, executando commit");
                        pTransaction.Commit();
                    }
                    else
                    {
                        lreturn.Trace("ProvidersXProviderTypes: Update com erros, executando rollback");
                        pTransaction.Rollback();
                    }
                }
            }
            return lreturn;
        }

        /// <summary>
        ///     Deleta os dados de pProvidersXProviderTypes
        /// </summary>
        /// <param name="pValues">Objeto de dados ProvidersXProviderTypes</param>
        public static OperationResult Delete(DataFieldCollection pValues, DataBase pDataBase, Transaction pTransaction)
        {
            // Same ownership rule as Insert and Update: a null transaction is created here on
            // pDataBase and finished here.
            bool llocalTrans = (pTransaction == null);
            OperationResult lreturn = new OperationResult(ProvidersXProviderTypesTd.TableName, "ProvidersXProviderTypesTdDo");

            if (lreturn.IsValid)
            {
                try
                {
                    if (llocalTrans)
                    {
                        lreturn.Trace("ProvidersXProviderTypes: Transação local, instanciando banco...");
                        pTransaction = new Transaction(pDataBase);
                    }

                    // An UpdateCommand, not a delete: the row stays in the table.
                    UpdateCommand zCommand = new UpdateCommand(ProvidersXProviderTypesTd.TableName);

                    // Only the status column is set, to the fixed string "I"; the other fields in
                    // pValues are ignored.
                    zCommand.Fields.Add(ProvidersXProviderTypesTd._PRVPRVT_STATUS.Name, "I", ItemType.String);

                    //adiciona as condições de busca
                    zCommand.Condition = string.Format(" WHERE {0} = <<{0} AND {1} = <<{1}",
                        ProvidersXProviderTypesTd._PRV_ID.Name, ProvidersXProviderTypesTd._PRVT_CODE.Name);
                    // Both key values are read from pValues directly and bound as
                    // ItemType.Decimal, so pValues must contain PRV_ID and PRVT_CODE.
                    zCommand.Conditions.Add(ProvidersXProviderTypesTd._PRV_ID.Name,
                        pValues[ProvidersXProviderTypesTd._PRV_ID], ItemType.Decimal);
                    zCommand.Conditions.Add(ProvidersXProviderTypesTd._PRVT_CODE.Name,
                        pValues[ProvidersXProviderTypesTd._PRVT_CODE], ItemType.Decimal);

                    lreturn.Trace("ProvidersXProviderTypes: Executando o Update");
                    // Runs with the same arguments as the Update worker, against the transaction's
                    // database.
                    zCommand.Execute(pTransaction.DataBase, false, ProvidersXProviderTypesTd._PRVPRVT_STATUS.Name);
                }
                catch (Exception ex)
                {
                    lreturn.OperationException = new SerializableException(ex);
                }
                // The trace texts below say Update because this method issues an update command.
                if (llocalTrans)
                {
                    if (lreturn.IsValid)
                    {
                        lreturn.Trace("ProvidersXProviderTypes: Update finalizado, executando commit");
                        pTransaction.Commit();
                    }
                    else
                    {
                        lreturn.Trace("ProvidersXProviderTypes: Update com erros, executando rollback");
                        pTransaction.Rollback();
                    }
                }
            }
            return lreturn;
        }

        #endregion        

        #endregion        
    }
}
