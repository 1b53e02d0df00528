/*
 * Reads and writes rows of the DATA_SCHEDULED_HOURS table through framework command objects, and
 * for most failures returns an OperationResult instead of throwing. The Insert overloads all end
 * in the three-argument Insert. That method validates, opens its own Transaction when none is
 * given, adds every field in pValues as a column, and then commits or rolls back only a
 * transaction it opened. Update follows the same ownership rule. DecrementQtdeCad, UpdateQtdMax
 * and Delete run in the caller's transaction and leave commit or rollback to the caller. Database
 * exceptions are caught and stored on the result's OperationException.
 */
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using System;


namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Classe para manipulação de dados das DATA_SCHEDULED_HOURS.
    /// </summary>
    public static class DataScheduledHoursDo
    {
        #region Validações
        /// <summary>
        /// Insert needs every key and audit column present: DSH_ID, SHO_ID, UT_ID, status,
        /// registration date and registration user. Unlike ValidateUpdate, the required checks run
        /// even when the conversion check has already failed.
        /// </summary>
        private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);
            GenericDataObject.ValidateRequired(DataScheduledHoursTd._DSH_ID, pValues, pResult);
            GenericDataObject.ValidateRequired(DataScheduledHoursTd._SHO_ID, pValues, pResult);
            GenericDataObject.ValidateRequired(DataScheduledHoursTd._UT_ID, pValues, pResult);
            GenericDataObject.ValidateRequired(DataScheduledHoursTd._DSH_STATUS, pValues, pResult);
            GenericDataObject.ValidateRequired(DataScheduledHoursTd._DSH_REGDATE, pValues, pResult);
            GenericDataObject.ValidateRequired(DataScheduledHoursTd._DSH_REGUSER, pValues, pResult);
        }

        /// <summary>
        /// Update requires only the row key and the status and registration fields. SHO_ID and
        /// UT_ID may be left out, and the update then touches only the columns supplied. The
        /// required checks are skipped once the conversion check has failed.
        /// </summary>
        private static void ValidateUpdate(DataFieldCollection pValues, OperationResult pResult, DataBase pDataBase)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);
            if (pResult.IsValid)
            {
                GenericDataObject.ValidateRequired(DataScheduledHoursTd._DSH_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(DataScheduledHoursTd._DSH_STATUS, pValues, pResult);
                GenericDataObject.ValidateRequired(DataScheduledHoursTd._DSH_REGDATE, pValues, pResult);
                GenericDataObject.ValidateRequired(DataScheduledHoursTd._DSH_REGUSER, pValues, pResult);
            }
        }

        #endregion
        /// <summary>
        /// Insere os dados de uma Data_Scheduled_Hours.
        /// </summary>
        /// <param name="pValues">Valores a serem inseridos.</param>
        /// <param name="pInfo">Informações da connection string.</param>
        /// <returns>Resultado da operação.</returns>
        public static OperationResult Insert(DataFieldCollection pValues, ConnectionInfo pInfo)
        {
            // Builds a DataBase from the connection details and goes through the null-checked
            // DataBase overload. The insert therefore runs in a transaction that this class opens,
            // commits and rolls back itself.
            return DataScheduledHoursDo.Insert(Instance.CreateDatabase(pInfo),
               pValues);
        }

        /// <summary>
        /// Insere os dados de uma Data_Scheduled_Hours.
        /// </summary>
        /// <param name="pDataBase">Acesso ao banco de dados.</param>
        /// <param name="pValues">Valores a serem inseridos.</param>
        /// <returns>Resultado da operação.</returns>
        public static OperationResult Insert(
            DataBase pDataBase,
            DataFieldCollection pValues)
        {
            // A null transaction tells the core Insert to create and own one on pDataBase. The
            // database is checked here because it is the only source for that transaction.
            if (pDataBase != null)
                return DataScheduledHoursDo.Insert(pDataBase, null, pValues);
            else
                throw new Exception(ErrorCodes.DataBase_CannotBeNull);
        }

        /// <summary>
        /// Insere os dados de uma Data_Scheduled_Hours.
        /// </summary>
        /// <param name="pTransaction">Transação do banco de dados.</param>
        /// <param name="pValues">Valores a serem inseridos.</param>
        /// <returns>Resultado da operação.</returns>
        public static OperationResult Insert(
            Transaction pTransaction,
            DataFieldCollection pValues)
        {
            // The null DataBase is passed on purpose. With a caller's transaction the core Insert
            // never opens, commits or rolls back anything, so the caller decides the outcome.
            if (pTransaction != null)
                return DataScheduledHoursDo.Insert(null, pTransaction, pValues);
            else
                throw new Exception(ErrorCodes.Transaction_CannotBeNull);
        }

        /// <summary>
        /// Insere os dados de uma Data_Scheduled_Hours.
        /// </summary>
        /// <param name="pDataBase">Acesso ao banco de dados.</param>
        /// <param name="pTransaction">Transação do banco de dados.</param>
        /// <param name="pValues">Valores a serem inseridos.</param>
        /// <returns>Resultado da operação.</returns>
        public static OperationResult Insert(
            DataBase pDataBase,
            Transaction pTransaction,
            DataFieldCollection pValues)
        {
            // Ownership is fixed before pTransaction is reassigned below, so the later commit or
            // rollback acts only on a transaction this method created.
            bool xLocalTransaction = pTransaction == null;
            InsertCommand xInsert;
            OperationResult xResult = new OperationResult(DataScheduledHoursTd.TableName, DataScheduledHoursTd.TableName);

            // Validation runs before any transaction or command exists. If it fails, nothing is
            // sent to the database and the result carries the errors.
            ValidateInsert(pValues, xResult);

            if (xResult.IsValid)
            {
                try
                {
                    if (xLocalTransaction)
                    {
                        xResult.Trace("DataScheduledHoursDo: Transação local, instanciando banco...");
                        pTransaction = new Transaction(pDataBase);
                    }

                    xInsert = new InsertCommand(DataScheduledHoursTd.TableName);

                    xResult.Trace("DataScheduledHoursDo: Adicionando campos ao objeto de insert");

                    // Each key of pValues becomes a column, DSH_ID included, so the caller must
                    // supply the key value; no sequence is drawn here. The field's DBType is cast
                    // to ItemType to type the parameter.
                    foreach (DataField xField in pValues.Keys)
                    {
                        xInsert.Fields.Add(xField.Name, pValues[xField], (ItemType)xField.DBType);
                    }

                    xResult.Trace("DataScheduledHoursDo: Executando o Insert");

                    // Any exception raised from here, or from the Transaction constructor above,
                    // is stored on the result rather than rethrown.
                    xInsert.Execute(pTransaction);
                }
                catch (Exception xException)
                {
                    xResult.OperationException = new SerializableException(xException);
                }
            }

            // If validation failed before a local transaction was created, pTransaction is still
            // null here and there is nothing to commit or roll back.
            if (xLocalTransaction && pTransaction != null)
            {
                // Commit happens only when validation and execution both left the result valid;
                // otherwise the local insert is undone.
                if (xResult.IsValid)
                {
                    xResult.Trace("DataScheduledHoursDo: Insert finalizado, executando commit");
                    pTransaction.Commit();
                }
                else
                {
                    xResult.Trace("DataScheduledHoursDo: Insert realizado com erros, executando rollback");
                    pTransaction.Rollback();
                }
            }
            // With a caller's transaction nothing has been committed at this point, and the caller
            // must commit or roll back.
            return xResult;
        }

        /// <summary>
        /// Atualiza os dados de uma Data_Scheduled_Hours.
        /// </summary>
        /// <param name="pDataBase">Acesso ao banco de dados.</param>
        /// <param name="pTransaction">Transação do banco de dados.</param>
        /// <param name="pValues">Valores a serem atualizado.</param>
        /// <returns>Resultado da operação.</returns>
        public static OperationResult Update(DataBase pDataBase, Transaction pTransaction, DataFieldCollection pValues)
        {
            // Same ownership rule as Insert: only a transaction created here is committed or
            // rolled back.
            bool xLocalTransaction = pTransaction == null;
            UpdateCommand xUpdate;
            OperationResult xResult = new OperationResult(DataScheduledHoursTd.TableName, "DataScheduledHours");

            ValidateUpdate(pValues, xResult, pDataBase);
            if (xResult.IsValid)
            {
                try
                {
                    if (xLocalTransaction)
                    {
                        xResult.Trace("DataScheduledHoursDo: Transação local, instanciando banco...");
                        pTransaction = new Transaction(pDataBase);
                    }

                    xUpdate = new UpdateCommand(DataScheduledHoursTd.TableName);

                    xResult.Trace("DataScheduledHoursDo: Adicionando campos ao objeto de update");

                    foreach (DataField xField in pValues.Keys)
                    {
                        // DSH_ID selects the row and is kept out of the SET list, so the key is
                        // never rewritten. Columns absent from pValues keep their stored values.
                        if (xField != DataScheduledHoursTd._DSH_ID)
                        {
                            xUpdate.Fields.Add(xField.Name, pValues[xField], (ItemType)xField.DBType);
                        }
                    }

                    // {0} fills both the column and the placeholder name, giving WHERE col =
                    // <<col. The placeholder is bound by name to the condition value added on the
                    // next line, so both must use the same column name.
                    xUpdate.Condition = string.Format("WHERE {0} = <<{0}",
                        DataScheduledHoursTd._DSH_ID.Name);
                    // The key value comes from pValues, where ValidateUpdate required it.
                    xUpdate.Conditions.Add(DataScheduledHoursTd._DSH_ID.Name, pValues[DataScheduledHoursTd._DSH_ID]);

                    xResult.Trace("DataScheduledHoursDo: Executando o Update");

                    xUpdate.Execute(pTransaction);

                    // A local transaction is committed only on success; on failure it is rolled
                    // back in the catch below.
                    if (xLocalTransaction && xResult.IsValid)
                    {
                        xResult.Trace("DataScheduledHoursDo: Update finalizado, executando commit");
                        pTransaction.Commit();
                    }

                }
                catch (Exception xException)
                {
                    xResult.OperationException = new SerializableException(xException);
                    // The null check covers an exception thrown while the local transaction is
                    // being created, which leaves pTransaction unset. A caller's transaction is
                    // left for the caller to roll back.
                    if (xLocalTransaction && pTransaction != null)
                    {
                        xResult.Trace("DataScheduledHoursDo: Update realizado com erros, executando rollback");
                        pTransaction.Rollback();
                    }
                }
            }

            return xResult;
        }

        /// <summary>
        /// Decrementa a quantidade de cadastro na tabela DataScheduledHours.
        /// </summary>
        /// <param name="pTransaction">Transação do banco de dados.</param>
        /// <param name="pFieldDSH">Valores a serem decrementados.</param>
        /// <returns>Resultado da operação.</returns>
        public static OperationResult DecrementQtdeCad(Transaction pTransaction, DataFieldCollection pFieldDSH)
        {
            // Only pTransaction is used, and nothing is committed here. No validation runs before
            // the IsValid check below.
            bool xLocalTransaction = pTransaction == null;
            string xSql;
            SqlQuery xSqlUpdate;
            OperationResult xResult = new OperationResult();

            if (xResult.IsValid)
            {
                try
                {
                    // The database subtracts one inside a single UPDATE, so this code never reads
                    // the counter first. A row with a count of 5 ends at 4, and a DSH_ID that
                    // matches no row changes nothing. Only {0} is replaced by the format; the
                    // table and column names are concatenated in, and the >> placeholder is bound
                    // by AddParameter below.
                    xSql = string.Format(" UPDATE " + DataScheduledHoursTd.TableName + " SET " + DataScheduledHoursTd._DSH_QTCAD.Name + " = " + DataScheduledHoursTd._DSH_QTCAD.Name + " - 1 " +
                                         " WHERE {0} = >>{0}",
                                         DataScheduledHoursTd._DSH_ID.Name);

                    xSqlUpdate = new SqlQuery(pTransaction, xSql);
                    // Only DSH_ID is read from pFieldDSH; any other fields in the collection are
                    // ignored.
                    xSqlUpdate.AddParameter(DataScheduledHoursTd._DSH_ID.Name, pFieldDSH[DataScheduledHoursTd._DSH_ID]);

                    xResult.Trace("DataScheduledHoursDo: Decrementando valor de DSH_QTCAD");

                    xSqlUpdate.ExecuteNonQuery();
                }
                catch (Exception xException)
                {
                    xResult.OperationException = new SerializableException(xException);
                }
            }

            return xResult;
        }

        /// <summary>
        /// Atualiza a quantidade máxima na tabela DataScheduledHours.
        /// </summary>
        /// <param name="pTransaction">Transação do banco de dados.</param>
        /// <param name="pValues">Valores a serem atualizado.</param>
        /// <returns>Resultado da operação.</returns>
        public static OperationResult UpdateQtdMax(Transaction pTransaction, DataFieldCollection pValues)
        {
            // Pushes a new maximum onto the per-date rows of one SHO_ID, inside the caller's
            // transaction and without committing.
            bool xLocalTransaction = pTransaction == null;
            string xSql;
            SqlQuery xSqlUpdate;
            OperationResult xResult = new OperationResult();

            if (xResult.IsValid)
            {
                try
                {
                    // Sets DSH_QTMAX on every row with the given SHO_ID whose DSH_DATE is not
                    // earlier than the current moment, so earlier dates keep their old maximum.
                    // Each {n} gives both a column name and its >> placeholder.
                    xSql = string.Format(" UPDATE " + DataScheduledHoursTd.TableName + " SET  {0} = >>{0} WHERE {1} = >>{1} AND {2} >= >>{2}  ",
                                         DataScheduledHoursTd._DSH_QTMAX.Name,
                                         DataScheduledHoursTd._SHO_ID.Name,
                                         DataScheduledHoursTd._DSH_DATE.Name);

                    xSqlUpdate = new SqlQuery(pTransaction, xSql);
                    // pValues is keyed by ScheduledHoursTd fields. SHO_QTYMAX supplies the new
                    // DSH_QTMAX, and SHO_ID selects the rows.
                    xSqlUpdate.AddParameter(DataScheduledHoursTd._DSH_QTMAX.Name, pValues[ScheduledHoursTd._SHO_QTYMAX]);
                    xSqlUpdate.AddParameter(DataScheduledHoursTd._SHO_ID.Name, pValues[ScheduledHoursTd._SHO_ID]);
                    // DateTime.Now is the local clock and includes the time of day, so a DSH_DATE
                    // earlier today is excluded. Example: at 14:00, a row dated today at 08:00 is
                    // not updated, while one dated tomorrow is.
                    xSqlUpdate.AddParameter(DataScheduledHoursTd._DSH_DATE.Name, DateTime.Now);

                    xResult.Trace("DataScheduledHoursDo: Atualizando valor de DSH_QTMAX");

                    xSqlUpdate.ExecuteNonQuery();
                }
                catch (Exception xException)
                {
                    xResult.OperationException = new SerializableException(xException);
                }
            }

            return xResult;
        }

        /// <summary>
        /// Efetua a deleção das datas inativas.
        /// </summary>
        /// <param name="pTransaction">Transação do banco de dados.</param>
        /// <param name="pValues">Valores de identificação.</param>
        /// <returns>Resultado da operação.</returns>
        public static OperationResult Delete(
            Transaction pTransaction,
            DataFieldCollection pValues)
        {
            UpdateCommand xUpdate;
            OperationResult xResult = new OperationResult(DataScheduledHoursTd.TableName, DataScheduledHoursTd.TableName);

            // Nothing is validated; DSH_ID is read straight from pValues.
            if (xResult.IsValid)
            { 
                try
                {
                    xUpdate = new UpdateCommand(DataScheduledHoursTd.TableName);
                    // No row is removed. The method only sets DSH_STATUS to "I" on the row matched
                    // below.
                    xUpdate.Fields.Add(DataScheduledHoursTd._DSH_STATUS.Name, "I", ItemType.String);
                    xUpdate.Condition = string.Format(" WHERE {0} = <<{0}", DataScheduledHoursTd._DSH_ID.Name);
                    // DSH_ID is bound explicitly as Decimal here, while Update binds it without a
                    // type.
                    xUpdate.Conditions.Add(DataScheduledHoursTd._DSH_ID.Name, pValues[DataScheduledHoursTd._DSH_ID], ItemType.Decimal);

                    xResult.Trace("DataScheduledHours: Executando o Update");

                    // Runs within pTransaction, so this change follows that transaction's commit
                    // or rollback.
                    xUpdate.Execute(pTransaction);

                }
                catch (Exception xException)
                {
                    xResult.OperationException = new SerializableException(xException);
                }
            }

            return xResult; 
        }
    }
}
