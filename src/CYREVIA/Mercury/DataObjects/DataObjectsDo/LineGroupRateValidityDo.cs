/*
 * Writes rows of the LineGroupRateValidityTd table through the framework's command objects. Insert
 * adds a row. Update changes the non-key columns of the row matched by its key fields. Inactive
 * sets the status column to "I" on rows matched by every supplied value. Each method takes a
 * DataFieldCollection of field values and returns an OperationResult holding traces, validation
 * state and any caught exception; a null transaction argument makes the method open, commit and
 * roll back its own, while a caller's transaction is only used to execute, and only Update
 * validates its input, through ValidateUpdate.
 */
using System;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using DB = CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects.DataObjectsDo
{
    public static class LineGroupRateValidityDo
    {
        /// <summary>
        /// Validações de alteração
        /// </summary>
        /// <param name="pValues"></param>
        /// <param name="pResult"></param>
        private static void ValidateUpdate(DataFieldCollection pValues, OperationResult pResult)
        {
            //Não remover linha abaixo.
            GenericDataObject.ValidateConversion(pValues, pResult);

            // The required checks run only if conversion left the result valid, so a value that
            // failed to convert is not reported twice; all seven then run against the same result
            // with no early exit.
            if (pResult.IsValid)
            {
                //Validação dos campos obrigatórios.

                GenericDataObject.ValidateRequired(LineGroupRateValidityTd._LGRV_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(LineGroupRateValidityTd._LGRV_RATEPERCENT, pValues, pResult);
                GenericDataObject.ValidateRequired(LineGroupRateValidityTd._LGRV_STARTDATE, pValues, pResult);
                GenericDataObject.ValidateRequired(LineGroupRateValidityTd._LGRM_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(LineGroupRateValidityTd._LGRV_REGDATE, pValues, pResult);
                GenericDataObject.ValidateRequired(LineGroupRateValidityTd._LGRV_REGUSER, pValues, pResult);
                GenericDataObject.ValidateRequired(LineGroupRateValidityTd._LGRV_STATUS, pValues, pResult);

            }
        }

        /// <summary>
        /// Renders a WHERE value as SQL text: a string is wrapped in single quotes with each inner
        /// quote doubled, so it's becomes 'it''s'; any other value uses the invariant culture, so
        /// 12.5 stays 12.5 where the thread culture would write 12,5.
        /// </summary>
        private static string ToSqlValue(object pValue)
        {
            if (pValue is string)
                return "'" + ((string)pValue).Replace("'", "''") + "'";
            return Convert.ToString(pValue, System.Globalization.CultureInfo.InvariantCulture);
        }

        public static OperationResult Insert(ConnectionInfo pConnectionInfo, DataFieldCollection pValues)
        {
            return Insert(Instance.CreateDatabase(pConnectionInfo), pValues);
        }

        /// <summary>
        /// A null database throws instead of producing a failed result; otherwise the insert runs
        /// with no outer transaction, so the next overload creates and commits one.
        /// </summary>
        public static OperationResult Insert(DB.DataBase pDataBase, DataFieldCollection pValues)
        {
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
            // True when this method owns the transaction: it then creates, commits and rolls it
            // back, while a caller's transaction is never committed or rolled back here.
            bool hasInternalTransaction = (pTransaction == null);

            DB.InsertCommand insert;

            OperationResult result = new OperationResult(LineGroupRateValidityTd.TableName, "LineGroupRateValidityTd");

            try
            {
                if (hasInternalTransaction)
                {
                    result.Trace("LINEGROUPRATEVALIDITY: Transação local, instanciando banco...");
                    pTransaction = new DB.Transaction(pDataBase);
                }

                insert = new DB.InsertCommand(LineGroupRateValidityTd.TableName);

                result.Trace("LINEGROUPRATEVALIDITY: Pegando Sequence");

                // Every entry in pValues becomes an inserted column, typed by casting its DBType
                // to ItemType; nothing is validated first, so the row holds exactly the fields the
                // caller supplied.
                foreach (DataField key in pValues.Keys)
                {
                    insert.Fields.Add(key.Name, pValues[key], (DB.ItemType)key.DBType);
                }

                result.Trace("LINEGROUPRATEVALIDITY: Executando o Insert");

                //Executa o comando de inclusão.
                insert.Execute(pTransaction);

                //Caso a transação tenha sido criada localmente, confirma a escrita.
                if (hasInternalTransaction)
                {
                    //Verifica se ocorreram erros, que a operação continua válida.
                    if (result.IsValid)
                    {
                        result.Trace("LINEGROUPRATEVALIDITY: Insert finalizado, executando commit");
                        // Commit only happens for an owned transaction with a valid result; an
                        // invalid result rolls back instead.
                        pTransaction.Commit();
                    }
                    else
                    {
                        result.Trace("LINEGROUPRATEVALIDITY: Insert realizado com erros, executando rollback");
                        pTransaction.Rollback();
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are not rethrown but stored on the result as a SerializableException,
                // so callers have to inspect the returned result.
                result.OperationException = new SerializableException(ex);
                // pTransaction is still null when creating the transaction itself threw, and then
                // there is nothing to roll back.
                if (hasInternalTransaction && pTransaction != null)
                    pTransaction.Rollback();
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

            OperationResult result = new OperationResult(LineGroupRateValidityTd.TableName, "LineGroupRateValidityTd");

            // Validation runs before any transaction is opened, so a missing required field or
            // failed conversion returns the invalid result without touching the database.
            ValidateUpdate(pValues, result);

            if (result.IsValid)
            {
                try
                {
                    if (hasInternalTransaction)
                    {
                        result.Trace("LINEGROUPRATEVALIDITY: Transação local, instanciando banco...");
                        pTransaction = new DB.Transaction(pDataBase);
                    }

                    update = new DB.UpdateCommand(LineGroupRateValidityTd.TableName);

                    result.Trace("LINEGROUPRATEVALIDITY: Adicionando campos ao objeto de update");

                    // Starting from 1=1 lets each key field append its own AND clause without
                    // tracking which is first; LGRV_ID = 5 gives WHERE 1=1 AND LGRV_ID = 5.
                    string condicao = " WHERE 1=1 ";

                    foreach (DataField key in pValues.Keys)
                    {
                        // Fields in PKFields become WHERE clauses with ToSqlValue literals; every
                        // other field becomes a SET column passed with its DB type.
                        if (!LineGroupRateValidityTd.PKFields.Contains(key))
                        {
                            update.Fields.Add(key.Name, pValues[key], (DB.ItemType)key.DBType);

                        }
                        else
                        {
                            condicao += " AND " + key.Name + " = " + ToSqlValue(pValues[key]);
                        }
                    }

                    update.Condition = condicao;

                    result.Trace("LINEGROUPRATEVALIDITY: Executando o Update");

                    // Executa o comando de update.
                    update.Execute(pTransaction);

                    //Caso a transação tenha sido criada localmente, confirma a escrita.
                    if (hasInternalTransaction)
                        if (result.IsValid)
                        {
                            result.Trace("LINEGROUPRATEVALIDITY: Update finalizado, executando commit");
                            pTransaction.Commit();
                        }
                }
                catch (Exception ex)
                {
                    result.OperationException = new SerializableException(ex);
                    if (hasInternalTransaction && pTransaction != null)
                        pTransaction.Rollback();
                }
            }

            return result;
        }

        /// <summary>
        /// Marks matching rows inactive by setting their status to "I" rather than deleting them;
        /// no validation runs.
        /// </summary>
        public static OperationResult Inactive(DB.DataBase pDataBase, DB.Transaction pTransaction, DataFieldCollection pValues)
        {
            bool hasInternalTransaction = (pTransaction == null);

            DB.UpdateCommand update;

            OperationResult result = new OperationResult(LineGroupRateValidityTd.TableName, "LineGroupRateValidityTd");

            try
            {
                if (hasInternalTransaction)
                {
                    result.Trace("LINEGROUPRATEVALIDITY: Transação local, instanciando banco...");
                    pTransaction = new DB.Transaction(pDataBase);
                }

                update = new DB.UpdateCommand(LineGroupRateValidityTd.TableName);

                result.Trace("LINEGROUPRATEVALIDITY: Adicionando campos ao objeto de update");

                // Unlike Update, every entry in pValues, key or not, becomes a filter and none is
                // written; an empty collection leaves the condition at WHERE 1=1 with no filter
                // added.
                string condicao = " WHERE 1=1 ";
                foreach (DataField key in pValues.Keys)
                {
                    condicao += " AND " + key.Name + " = " + ToSqlValue(pValues[key]);
                }

                // The status column is the only SET column, given the literal "I" and the status
                // field's own DB type.
                update.Fields.Add(LineGroupRateValidityTd._LGRV_STATUS.Name, "I", (DB.ItemType)LineGroupRateValidityTd._LGRV_STATUS.DBType);

                update.Condition = condicao;

                result.Trace("LINEGROUPRATEVALIDITY: Executando o Update");

                // Executa o comando de update.
                update.Execute(pTransaction);

                //Caso a transação tenha sido criada localmente, confirma a escrita.
                if (hasInternalTransaction)
                    if (result.IsValid)
                    {
                        result.Trace("LINEGROUPRATEVALIDITY: Update finalizado, executando commit");
                        pTransaction.Commit();
                    }
            }
            catch (Exception ex)
            {
                result.OperationException = new SerializableException(ex);
                if (hasInternalTransaction && pTransaction != null)
                    pTransaction.Rollback();
            }

            return result;
        }
    }
}
