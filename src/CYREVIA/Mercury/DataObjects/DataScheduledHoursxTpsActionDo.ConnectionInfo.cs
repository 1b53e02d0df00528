/*
 * Writes rows of the DATA_SCHEDULED_HOURS_X_TPS_ACTION table, which Update identifies by DSH_ID,
 * TPSA_ID and the sequence number DSHTPSA_SEQNBR. Insert draws the next sequence number through
 * DataBaseSequence, adds it to the caller's pValues, validates, and then inserts every field.
 * Update uses the three identifying fields as its WHERE clause and sets the rest. DecrementQtdeCad
 * lowers the counter of active rows by one. All three run in the caller's transaction, never
 * commit or roll back, and store database exceptions on the returned OperationResult.
 */
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using System;
using System.Collections.Generic;


namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Classe para manipulação de dados das DATA_SCHEDULED_HOURS_X_TPS_ACTION.
    /// </summary>
    public static partial class DataScheduledHoursxTpsActionDo
    { 
        #region Validações

        /// <summary>
        /// These three fields form the WHERE clause of Update, so all must be present. They are
        /// checked only once the conversion check passes.
        /// </summary>
        private static void ValidateUpdate(DataFieldCollection pValues, OperationResult pResult)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);
            if (pResult.IsValid)
            {
                GenericDataObject.ValidateRequired(DataScheduledHoursxTpsActionTd._DSH_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(DataScheduledHoursxTpsActionTd._TPSA_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(DataScheduledHoursxTpsActionTd._DSHTPSA_SEQNBR, pValues, pResult);
            }
        }

        #endregion

        /// <summary>
        /// Insere os dados de uma Data_Scheduled_Hours_X_Tps_Action.
        /// </summary>
        /// <param name="pConnInfo">Informações da connection string.</param>
        /// <param name="pTransaction">Transação do banco de dados.</param>
        /// <param name="pValues">Valores a serem inseridos.</param>
        /// <returns>Resultado da operação.</returns>
        public static OperationResult Insert(ConnectionInfo pConnInfo, Transaction pTransaction, DataFieldCollection pValues)
        {
            // pTransaction is used as given, with no null check and no local transaction, and
            // nothing is committed here. pConnInfo serves only the sequence lookup.
            InsertCommand xInsert;
            OperationResult xResult = new OperationResult(DataScheduledHoursxTpsActionTd.TableName, DataScheduledHoursxTpsActionTd.TableName);
            List<DBItem> xltDBItem = new List<DBItem>();

            if (xResult.IsValid)
            {
                try
                {
                    xInsert = new InsertCommand(DataScheduledHoursxTpsActionTd.TableName);

                    // DSH_ID and TPSA_ID are read from pValues before any validation, then handed
                    // to DataBaseSequence.GetNext together with the table and column names.
                    xltDBItem.Add(new DBItem(DataScheduledHoursxTpsActionTd._DSH_ID.Name, pValues[DataScheduledHoursxTpsActionTd._DSH_ID]));
                    xltDBItem.Add(new DBItem(DataScheduledHoursxTpsActionTd._TPSA_ID.Name, pValues[DataScheduledHoursxTpsActionTd._TPSA_ID]));

                    xResult.Trace("DataScheduledHoursxTpsActionDo: Pegando NextValue para DSHTPSA_SEQNBR");
                    // GetNext receives pConnInfo rather than pTransaction.
                    decimal xSequence = DataBaseSequence.GetNext(DataScheduledHoursxTpsActionTd.TableName,
                        DataScheduledHoursxTpsActionTd._DSHTPSA_SEQNBR.Name, pConnInfo, xltDBItem, DataScheduledHoursxTpsActionTd.SequencePrefix);
                    // The drawn number is added to the caller's own collection. After the call,
                    // pValues holds DSHTPSA_SEQNBR and can identify the new row for a later
                    // Update.
                    pValues.Add(DataScheduledHoursxTpsActionTd._DSHTPSA_SEQNBR, xSequence);

                    // Validation runs inside the try, after the sequence is drawn, so a failed
                    // check still uses up a sequence value. The insert below runs only if
                    // validation passed.
                    ValidateInsert(pValues, xResult);
                    if (!xResult.IsValid)
                    {
                        return xResult;
                    }

                    xResult.Trace("DataScheduledHoursxTpsActionDo: Adicionando campos ao objeto de insert");

                    // Every key becomes a column, including the sequence number added above.
                    foreach (DataField xField in pValues.Keys)
                    {
                        xInsert.Fields.Add(xField.Name, pValues[xField], (ItemType)xField.DBType);
                    }

                    xResult.Trace("DataScheduledHoursxTpsActionDo: Executando o Insert");

                    xInsert.Execute(pTransaction);
                }
                catch (Exception xException)
                {
                    xResult.OperationException = new SerializableException(xException);
                }
            }

            return xResult;
        }

        /// <summary>
        /// Atualiza os dados de uma Data_Scheduled_Hours_X_TPS_Action.
        /// </summary>
        /// <param name="pConnInfo">Informações da connection string.</param>
        /// <param name="pTransaction">Transação do banco de dados.</param>
        /// <param name="pValues">Valores a serem atualizado.</param>
        /// <returns>Resultado da operação.</returns>
        public static OperationResult Update(ConnectionInfo pConnInfo, Transaction pTransaction, DataFieldCollection pValues)
        {
            // No transaction is opened here even when pTransaction is null; it is passed straight
            // to Execute.
            bool xLocalTransaction = pTransaction == null;
            UpdateCommand xUpdate;
            OperationResult xResult = new OperationResult(DataScheduledHoursxTpsActionTd.TableName, "DataScheduledHoursxTpsAction");

            ValidateUpdate(pValues, xResult);
            if (xResult.IsValid)
            {
                try
                {
                    xUpdate = new UpdateCommand(DataScheduledHoursxTpsActionTd.TableName);

                    xResult.Trace("DataScheduledHoursxTpsActionDo: Adicionando campos ao objeto de update");

                    foreach (DataField xField in pValues.Keys)
                    {
                        // The three identifying fields stay out of the SET list, so a row's key is
                        // never rewritten. Fields missing from pValues are left unchanged.
                        if (xField != DataScheduledHoursxTpsActionTd._DSHTPSA_SEQNBR && xField != DataScheduledHoursxTpsActionTd._DSH_ID && xField != DataScheduledHoursxTpsActionTd._TPSA_ID)
                        {
                            xUpdate.Fields.Add(xField.Name, pValues[xField], (ItemType)xField.DBType);
                        }
                    }

                    // Each {n} yields col = <<col. The three placeholders are bound by name to the
                    // Conditions entries added below, whose values come from pValues, where
                    // ValidateUpdate required them.
                    xUpdate.Condition = string.Format("WHERE {0} = <<{0} AND {1} = <<{1} AND {2} = <<{2}",
                        DataScheduledHoursxTpsActionTd._DSHTPSA_SEQNBR.Name,
                        DataScheduledHoursxTpsActionTd._DSH_ID.Name,
                        DataScheduledHoursxTpsActionTd._TPSA_ID.Name);

                    xUpdate.Conditions.Add(DataScheduledHoursxTpsActionTd._DSHTPSA_SEQNBR.Name, pValues[DataScheduledHoursxTpsActionTd._DSHTPSA_SEQNBR]);
                    xUpdate.Conditions.Add(DataScheduledHoursxTpsActionTd._DSH_ID.Name, pValues[DataScheduledHoursxTpsActionTd._DSH_ID]);
                    xUpdate.Conditions.Add(DataScheduledHoursxTpsActionTd._TPSA_ID.Name, pValues[DataScheduledHoursxTpsActionTd._TPSA_ID]);

                    xResult.Trace("DataScheduledHoursxTpsActionDo: Executando o Update");

                    xUpdate.Execute(pTransaction);
                }
                catch (Exception xException)
                {
                    xResult.OperationException = new SerializableException(xException);
                }
            }

            return xResult;
        }

        /// <summary>
        /// Decrementa a quantidade de cadastro na tabela DataScheduledHoursxTpsAction.
        /// </summary>
        /// <param name="pTransaction">Transação do banco de dados.</param>
        /// <param name="pFieldDSHTPSA">Valores a serem decrementados.</param>
        /// <returns>Resultado da operação.</returns>
        public static OperationResult DecrementQtdeCad(Transaction pTransaction, DataFieldCollection pFieldDSHTPSA)
        {
            // The caller's transaction is used as given and is not committed here.
            bool xLocalTransaction = pTransaction == null;
            string xSql;
            SqlQuery xSqlUpdate;
            OperationResult xResult = new OperationResult();

            if (xResult.IsValid)
            {
                try
                {
                    // Subtracts one from DSHTPSA_QTYCAD in a single UPDATE, on every row with the
                    // given DSH_ID and TPSA_ID whose status is 'A'. Rows with any other status
                    // keep their count. The sequence number is not part of the filter, so several
                    // active rows for the same pair all drop by one. Example: two active rows with
                    // counts 3 and 7 end at 2 and 6.
                    xSql = string.Format(" UPDATE " + DataScheduledHoursxTpsActionTd.TableName + " SET " + DataScheduledHoursxTpsActionTd._DSHTPSA_QTYCAD.Name + " = " + DataScheduledHoursxTpsActionTd._DSHTPSA_QTYCAD.Name + " - 1 " +
                                         " WHERE {0} = >>{0} AND {1} = >> {1} AND " + DataScheduledHoursxTpsActionTd._DSHTPSA_STATUS.Name + " = 'A'",
                                         DataScheduledHoursTd._DSH_ID.Name,
                                         TpsActionTd._TPSA_ID.Name);

                    xSqlUpdate = new SqlQuery(pTransaction, xSql);
                    // pFieldDSHTPSA must hold DSH_ID under the DataScheduledHoursTd field and
                    // TPSA_ID under the link table's field. Each parameter name must match its >>
                    // placeholder in the SQL text.
                    xSqlUpdate.AddParameter(DataScheduledHoursTd._DSH_ID.Name, pFieldDSHTPSA[DataScheduledHoursTd._DSH_ID]);
                    xSqlUpdate.AddParameter(DataScheduledHoursxTpsActionTd._TPSA_ID.Name, pFieldDSHTPSA[DataScheduledHoursxTpsActionTd._TPSA_ID]);

                    xResult.Trace("DataScheduledHoursxTpsActionDo: Decrementando valor de DSHTPSA_QTCAD");

                    xSqlUpdate.ExecuteNonQuery();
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
