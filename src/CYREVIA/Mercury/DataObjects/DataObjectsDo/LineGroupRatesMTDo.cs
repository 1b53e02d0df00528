/*
 * Writes rows of the LineGroupRatesMTTd table. Insert validates and adds a row, Update validates
 * and changes the non-key columns of the row matched by its key fields, and Inactive sets the
 * status column to "I" on rows matched by every supplied value. Each public method returns an
 * OperationResult with traces, validation findings and any caught exception, and the catch blocks
 * report failures through it rather than by throwing; a null database passed to the two-argument
 * Insert throws instead. Transaction ownership follows the argument: null means the method creates
 * and finishes its own, and its catch blocks undo it through RollbackInternal.
 */
using System;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using DB = CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects.DataObjectsDo
{
    public static class LineGroupRatesMTDo
    {
        /// <summary>
        /// Rotina que vai validar a inclusão dos campos.
        /// </summary>
        /// <param name="pValues"></param>
        /// <param name="pResult"></param>
        private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult)
        {
            //Não remover linha abaixo.
            GenericDataObject.ValidateConversion(pValues, pResult);

            // Required checks run only after conversion succeeded, and all six are made against
            // the same result without an early exit.
            if (pResult.IsValid)
            {
                //Validação dos campos obrigatórios.

                GenericDataObject.ValidateRequired(LineGroupRatesMTTd._LGRM_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(LineGroupRatesMTTd._TPR_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(LineGroupRatesMTTd._LGRM_DESC, pValues, pResult);
                GenericDataObject.ValidateRequired(LineGroupRatesMTTd._LGRM_REGDATE, pValues, pResult);
                GenericDataObject.ValidateRequired(LineGroupRatesMTTd._LGRM_REGUSER, pValues, pResult);
                GenericDataObject.ValidateRequired(LineGroupRatesMTTd._LGRM_STATUS, pValues, pResult);

            }
        }

        /// <summary>
        /// Validações de alteração
        /// </summary>
        /// <param name="pValues"></param>
        /// <param name="pResult"></param>
        private static void ValidateUpdate(DataFieldCollection pValues, OperationResult pResult)
        {
            //Não remover linha abaixo.
            GenericDataObject.ValidateConversion(pValues, pResult);

            // Update requires fewer fields than insert: _TPR_ID and _LGRM_DESC may be omitted, and
            // any column missing from pValues is left out of the SET list.
            if (pResult.IsValid)
            {
                //Validação dos campos obrigatórios.

                GenericDataObject.ValidateRequired(LineGroupRatesMTTd._LGRM_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(LineGroupRatesMTTd._LGRM_REGDATE, pValues, pResult);
                GenericDataObject.ValidateRequired(LineGroupRatesMTTd._LGRM_REGUSER, pValues, pResult);
                GenericDataObject.ValidateRequired(LineGroupRatesMTTd._LGRM_STATUS, pValues, pResult);

            }
        }

        /// <summary>
        /// Produces the SQL text for a WHERE value: a string becomes a single-quoted literal with
        /// quotes doubled, so x'y gives 'x''y'; numbers and other values are formatted with the
        /// invariant culture.
        /// </summary>
        private static string ToSqlValue(object pValue)
        {
            if (pValue is string)
                return "'" + ((string)pValue).Replace("'", "''") + "'";
            return Convert.ToString(pValue, System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Used by every catch block here: rolls back only a transaction this class created and
        /// that exists, and swallows any rollback error so the exception already stored on the
        /// result is the one reported.
        /// </summary>
        private static void RollbackInternal(bool pHasInternalTransaction, DB.Transaction pTransaction)
        {
            if (pHasInternalTransaction && pTransaction != null)
            {
                try
                {
                    pTransaction.Rollback();
                }
                catch
                {
                }
            }
        }

        public static OperationResult Insert(ConnectionInfo pConnectionInfo, DataFieldCollection pValues)
        {
            return Insert(Instance.CreateDatabase(pConnectionInfo), pValues);
        }

        public static OperationResult Insert(DB.DataBase pDataBase, DataFieldCollection pValues)
        {
            // A null database throws instead of returning a result; a valid one inserts under a
            // transaction the next overload creates.
            if (pDataBase != null)
                return Insert(pDataBase, null, pValues);
            else throw new Exception(ErrorCodes.DataBase_CannotBeNull);
        }

        /// <summary>
        /// Inclui registro na Base de dados
        /// </summary>
        /// <param name="pDataBase"></param>
        /// <param name="pTransaction"></param>
        /// <param name="pValues"></param>
        /// <returns></returns>
        public static OperationResult Insert(DB.DataBase pDataBase, DB.Transaction pTransaction, DataFieldCollection pValues)
        {
            // Null means the transaction is owned here: created below, then committed or rolled
            // back by this method; a caller's transaction is never finished here.
            bool hasInternalTransaction = (pTransaction == null);

            DB.InsertCommand insert;

            OperationResult result = new OperationResult(LineGroupRatesMTTd.TableName, "LineGroupRatesMTTd");

            try
            {
                // Validating before the transaction is created keeps pTransaction null on invalid
                // input, which the commit block below tests for.
                ValidateInsert(pValues, result);

                if (result.IsValid)
                {
                    if (hasInternalTransaction)
                    {
                        result.Trace("LINEGROUPRATESMT: Transação local, instanciando banco...");
                        pTransaction = new DB.Transaction(pDataBase);
                    }

                    insert = new DB.InsertCommand(LineGroupRatesMTTd.TableName);

                    result.Trace("LINEGROUPRATESMT: Pegando Sequence");

                    // Each field of pValues, including _LGRM_ID, which ValidateInsert made
                    // mandatory, is written as a column with its DBType cast to ItemType.
                    foreach (DataField key in pValues.Keys)
                    {
                        insert.Fields.Add(key.Name, pValues[key], (DB.ItemType)key.DBType);
                    }

                    result.Trace("LINEGROUPRATESMT: Executando o Insert");

                    //Executa o comando de inclusão.
                    insert.Execute(pTransaction);
                }

                //Caso a transação tenha sido criada localmente, confirma a escrita.
                if (hasInternalTransaction && pTransaction != null)
                {
                    //Verifica se ocorreram erros, que a operação continua válida.
                    if (result.IsValid)
                    {
                        result.Trace("LINEGROUPRATESMT: Insert finalizado, executando commit");
                        pTransaction.Commit();
                    }
                    else
                    {
                        result.Trace("LINEGROUPRATESMT: Insert realizado com erros, executando rollback");
                        // An owned transaction whose result is invalid at this point is rolled
                        // back rather than committed.
                        pTransaction.Rollback();
                    }
                }
            }
            catch (Exception ex)
            {
                result.OperationException = new SerializableException(ex);
                // A thrown exception is recorded on the result and the owned transaction, if one
                // was created, is rolled back.
                RollbackInternal(hasInternalTransaction, pTransaction);
            }

            return result;
        }

        /// <summary>
        /// Alteração do registro
        /// </summary>
        /// <param name="pDataBase"></param>
        /// <param name="pTransaction"></param>
        /// <param name="pValues"></param>
        /// <returns></returns>
        public static OperationResult Update(DB.DataBase pDataBase, DB.Transaction pTransaction, DataFieldCollection pValues)
        {
            bool hasInternalTransaction = (pTransaction == null);

            DB.UpdateCommand update;

            OperationResult result = new OperationResult(LineGroupRatesMTTd.TableName, "LineGroupRatesMTTd");

            // Failed validation returns before a transaction is created, so the result carries
            // only the validation findings.
            ValidateUpdate(pValues, result);

            if (result.IsValid)
            {
                try
                {
                    if (hasInternalTransaction)
                    {
                        result.Trace("LINEGROUPRATESMT: Transação local, instanciando banco...");
                        pTransaction = new DB.Transaction(pDataBase);
                    }

                    update = new DB.UpdateCommand(LineGroupRatesMTTd.TableName);

                    result.Trace("LINEGROUPRATESMT: Adicionando campos ao objeto de update");

                    // The 1=1 seed lets each key field append an AND clause; an _LGRM_ID of 7 adds
                    // one clause comparing that field's name to 7.
                    string condicao = " WHERE 1=1 ";

                    foreach (DataField key in pValues.Keys)
                    {
                        // Key fields only select the row; non-key fields become the SET list, so
                        // key values themselves are never changed by Update.
                        if (!LineGroupRatesMTTd.PKFields.Contains(key))
                        {
                            update.Fields.Add(key.Name, pValues[key], (DB.ItemType)key.DBType);

                        }
                        else
                        {
                            condicao += " AND " + key.Name + " = " + ToSqlValue(pValues[key]);
                        }
                    }

                    update.Condition = condicao;

                    result.Trace("LINEGROUPRATESMT: Executando o Update");

                    // Executa o comando de update.
                    update.Execute(pTransaction);

                    //Caso a transação tenha sido criada localmente, confirma a escrita.
                    if (hasInternalTransaction)
                        if (result.IsValid)
                        {
                            result.Trace("LINEGROUPRATESMT: Update finalizado, executando commit");
                            // Only a valid result commits an owned transaction; a caller's
                            // transaction stays open for the caller.
                            pTransaction.Commit();
                        }
                }
                catch (Exception ex)
                {
                    result.OperationException = new SerializableException(ex);
                    RollbackInternal(hasInternalTransaction, pTransaction);
                }
            }

            return result;
        }

        /// <summary>
        /// Sets the status column to "I" on rows matching every supplied value; no validation is
        /// run.
        /// </summary>
        public static OperationResult Inactive(DB.DataBase pDataBase, DB.Transaction pTransaction, DataFieldCollection pValues)
        {
            bool hasInternalTransaction = (pTransaction == null);

            DB.UpdateCommand update;

            OperationResult result = new OperationResult(LineGroupRatesMTTd.TableName, "LineGroupRatesMTTd");

            try
            {
                if (hasInternalTransaction)
                {
                    result.Trace("LINEGROUPRATESMT: Transação local, instanciando banco...");
                    pTransaction = new DB.Transaction(pDataBase);
                }

                update = new DB.UpdateCommand(LineGroupRatesMTTd.TableName);

                result.Trace("LINEGROUPRATESMT: Adicionando campos ao objeto de update");

                string condicao = " WHERE 1=1 ";
                // Every entry becomes an AND filter, key field or not, and nothing from pValues is
                // written; an empty collection leaves only WHERE 1=1.
                foreach (DataField key in pValues.Keys)
                {
                    condicao += " AND " + key.Name + " = " + ToSqlValue(pValues[key]);
                }

                // The status field with the literal "I" is the only column updated.
                update.Fields.Add(LineGroupRatesMTTd._LGRM_STATUS.Name, "I", (DB.ItemType)LineGroupRatesMTTd._LGRM_STATUS.DBType);

                update.Condition = condicao;

                result.Trace("LINEGROUPRATESMT: Executando o Update");

                // Executa o comando de update.
                update.Execute(pTransaction);

                //Caso a transação tenha sido criada localmente, confirma a escrita.
                if (hasInternalTransaction)
                    if (result.IsValid)
                    {
                        result.Trace("LINEGROUPRATESMT: Update finalizado, executando commit");
                        pTransaction.Commit();
                    }
            }
            catch (Exception ex)
            {
                result.OperationException = new SerializableException(ex);
                RollbackInternal(hasInternalTransaction, pTransaction);
            }

            return result;
        }
    }
}
