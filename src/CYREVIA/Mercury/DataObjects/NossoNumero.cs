/*
 * Hands out the next nosso número sequence value for a cedente inside one database transaction,
 * and offers a plain lookup of the active row. ReturnNextNnSeqValue runs the sequence update and
 * then reads the single active row for the BK_ID and CED_ID pair. It moves the value past any
 * number already stored in scheduled payments. Once the value reaches the configured final number,
 * it deactivates that row and inserts a successor that restarts at NN_SEQINI.
 */
using System;
using System.Data;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects
{
    public static class NossoNumero
    {
        /// <summary>
        /// pFieldCedente must carry BK_ID and CED_ID, and pSpType selects the system parameter set
        /// that supplies the final number. ReturnObject is a DataFieldCollection holding NN_ID and
        /// NN_SEQVALUE, and errors are reported through OperationException.
        /// </summary>
        public static OperationResult ReturnNextNnSeqValue(DataFieldCollection pFieldCedente, string pSpType, ConnectionInfo pConnInfo)
        {
            decimal value = 0;
			decimal NN_SEQVALUE = 0;
            object obj = 0;

            Transaction transaction = null; 
            SqlQuery sqlQuery;
            DataTable dt = new DataTable();
            DataTable dtNn = new DataTable();
            DataTable dtNext = new DataTable();
            OperationResult operationResult = new OperationResult();
            DataFieldCollection fieldValues = new DataFieldCollection();
            DataFieldCollection fieldValueNext = new DataFieldCollection();
            try
            {
                // Creating the transaction first lets the update, the reads and any deactivation
                // or insert below commit or roll back together.
                transaction = new Transaction(Instance.CreateDatabase(pConnInfo));

                //Executar primeiro a atualização dos números sequenciais
                sqlQuery = new SqlQuery(transaction, QueryDictionaries.NossoNumeroQd.qUpdateNnSeqValue);
                // The update runs before the select in the same transaction, so the row read next
                // already reflects it.
                sqlQuery.AddParameter(TableDefinitions.CedenteTd._BK_ID.Name, pFieldCedente[TableDefinitions.CedenteTd._BK_ID]);
                sqlQuery.AddParameter(TableDefinitions.CedenteTd._CED_ID.Name, pFieldCedente[TableDefinitions.CedenteTd._CED_ID]);
                sqlQuery.ExecuteNonQuery();

                sqlQuery = new SqlQuery(transaction, QueryDictionaries.NossoNumeroQd.qReturnCedenteByActiveNossoNumero);
                sqlQuery.AddParameter(TableDefinitions.CedenteTd._BK_ID.Name, pFieldCedente[TableDefinitions.CedenteTd._BK_ID]);
                sqlQuery.AddParameter(TableDefinitions.CedenteTd._CED_ID.Name, pFieldCedente[TableDefinitions.CedenteTd._CED_ID]);
                dt = sqlQuery.ExecuteDataTable();

                // Exactly one active row is expected. Zero rows or several rows each record a
                // named exception on the result before the IsValid check.
                if (dt.Rows.Count == 0)
                    operationResult.OperationException = new SerializableException(new Exception("NossoNumeroNotFound"));
                else if (dt.Rows.Count > 1)
                    operationResult.OperationException = new SerializableException(new Exception("FoundMoreThanOneNossoNumero"));

                if (operationResult.IsValid)
                {
                    if (dt.Rows.Count > 0)
                    {
                        // value holds the row's NN_ID and NN_SEQVALUE holds the number to hand
                        // out. Both stay 0 when no row is processed.
                        value = Convert.ToDecimal(dt.Rows[0][TableDefinitions.NossoNumeroTd._NN_ID.Name]);
                        NN_SEQVALUE = Convert.ToDecimal(dt.Rows[0][TableDefinitions.NossoNumeroTd._NN_SEQVALUE.Name]);

                        // Verifica se já existe o número seguinte na qrScheduledPaymentSel, pois já ocorreu bug deste numero já ter sido usado anteriormente
                        // Se já exisitir o número na qrScheduledPaymentSel o sistema irá buscar o próximo disponível
                        
                        sqlQuery = new SqlQuery(transaction, QueryDictionaries.ScheduledPaymentsQd.qMaxSP_NN);
                        sqlQuery.AddParameter(TableDefinitions.ScheduledPaymentTd._BK_ID.Name, dt.Rows[0][TableDefinitions.NossoNumeroTd._BK_ID.Name]);
                        sqlQuery.AddParameter(TableDefinitions.ScheduledPaymentTd._NN_ID.Name, dt.Rows[0][TableDefinitions.NossoNumeroTd._NN_ID.Name]);
                        obj = sqlQuery.ExecuteScalar();

                        // When the highest number already stored for this BK_ID and NN_ID has
                        // caught up with the sequence, the sequence jumps to one past it and is
                        // saved. With NN_SEQVALUE 500 and a stored maximum of 502 the value
                        // becomes 503. With a maximum of 499, or DBNull, nothing changes.
                        if (obj != DBNull.Value && NN_SEQVALUE <= Convert.ToDecimal(obj))
                        {
                            NN_SEQVALUE = Convert.ToDecimal(obj) + 1;
                            fieldValues.Clear();
                            fieldValues.Add(TableDefinitions.NossoNumeroTd._BK_ID, dt.Rows[0][TableDefinitions.NossoNumeroTd._BK_ID.Name]);
                            fieldValues.Add(TableDefinitions.NossoNumeroTd._NN_ID, dt.Rows[0][TableDefinitions.NossoNumeroTd._NN_ID.Name]);
                            fieldValues.Add(TableDefinitions.NossoNumeroTd._NN_SEQVALUE, NN_SEQVALUE);
                            // The Update result replaces operationResult entirely.
                            operationResult = NossoNumeroDo.Update(transaction, fieldValues);
                        }
                    }
                    else
                    {
                        operationResult.OperationException = new SerializableException(new Exception("NossoNumeroNotFound"));
                    }
                    

                    //Validar se o numero é maior ou igual que o SP_END da tabela de nosso nr
                    decimal endValue = Convert.ToDecimal(Select.SystemParameter(pSpType, TableDefinitions.SystemParameterTd.Values.NOSSONUMERO_FINAL.ToString(), pConnInfo).ReturnObject);
                    // Example: with a final number of 9999 and NN_SEQVALUE 9999, the row with
                    // NN_ID 4 is set to status I. A row with NN_ID 5 is then inserted with the
                    // same CED_CARTEIRA, NN_SEQINI and NN_SEQEND, NN_SEQVALUE equal to NN_SEQINI
                    // and status A. The caller receives NN_SEQINI.
                    if (NN_SEQVALUE >= endValue) //Desativa o número e ativa o próximo número
                    { 
                        // The number handed out after a switch is NN_SEQINI, matching the inserted
                        // row's stored value.
                        NN_SEQVALUE = Convert.ToDecimal(dt.Rows[0][TableDefinitions.NossoNumeroTd._NN_SEQINI.Name]);//Proximo numero e o inicial, pois o anterior foi desativado

                        fieldValues.Clear();
                        fieldValues.Add(TableDefinitions.NossoNumeroTd._BK_ID, dt.Rows[0][TableDefinitions.NossoNumeroTd._BK_ID.Name]);
                        fieldValues.Add(TableDefinitions.NossoNumeroTd._NN_ID, dt.Rows[0][TableDefinitions.NossoNumeroTd._NN_ID.Name]);
                        fieldValues.Add(TableDefinitions.NossoNumeroTd._NN_STATUS, "I");
                        operationResult = NossoNumeroDo.Update(transaction, fieldValues);

                        if (operationResult.IsValid)
                        {
                            // The successor's NN_ID is the old NN_ID plus one. After a valid
                            // insert, value is replaced by the Insert's ReturnObject.
                            value += 1;
                            fieldValues.Clear();
                            fieldValues.Add(TableDefinitions.NossoNumeroTd._BK_ID, dt.Rows[0][TableDefinitions.NossoNumeroTd._BK_ID.Name]);
                            fieldValues.Add(TableDefinitions.NossoNumeroTd._NN_ID, value);
                            fieldValues.Add(TableDefinitions.NossoNumeroTd._CED_CARTEIRA, dt.Rows[0][TableDefinitions.NossoNumeroTd._CED_CARTEIRA.Name]);
                            fieldValues.Add(TableDefinitions.NossoNumeroTd._NN_SEQINI, dt.Rows[0][TableDefinitions.NossoNumeroTd._NN_SEQINI.Name]);
                            fieldValues.Add(TableDefinitions.NossoNumeroTd._NN_SEQEND, dt.Rows[0][TableDefinitions.NossoNumeroTd._NN_SEQEND.Name]);
                            fieldValues.Add(TableDefinitions.NossoNumeroTd._NN_SEQVALUE, dt.Rows[0][TableDefinitions.NossoNumeroTd._NN_SEQINI.Name]);
                            fieldValues.Add(TableDefinitions.NossoNumeroTd._NN_STATUS, "A");
                            fieldValues.Add(TableDefinitions.NossoNumeroTd._NN_REGDATE, DateTime.Now);
                            fieldValues.Add(TableDefinitions.NossoNumeroTd._NN_REGUSER, "VTWEB");
                            operationResult = NossoNumeroDo.Insert(transaction, fieldValues);
                            if (operationResult.IsValid)
                                value = Convert.ToDecimal(operationResult.ReturnObject);
                            else
                            {
                                // An insert failure rolls back the deactivation and any earlier
                                // update, so the old row stays active.
                                transaction.Rollback();
                                return operationResult;
                            }
                        }
                    }
                }

                // After a rollover, value is the new row's id; otherwise it is the active row's
                // id.
                fieldValueNext.Add(TableDefinitions.NossoNumeroTd._NN_ID, value);
                fieldValueNext.Add(TableDefinitions.NossoNumeroTd._NN_SEQVALUE, NN_SEQVALUE);
                operationResult.ReturnObject = fieldValueNext;

                transaction.Commit();
            }
            catch (Exception e)
            {
                // transaction is still null when creating the database or the Transaction throws,
                // so there is nothing to roll back.
                if (transaction != null)
                    transaction.Rollback();
                operationResult.OperationException = new SerializableException(e);
            }
            return operationResult;
        }

        /// <summary>
        /// Runs the same active-row query as ReturnNextNnSeqValue but without a transaction. Every
        /// field of pFieldValues is passed as a parameter and the raw DataTable is returned.
        /// </summary>
        public static OperationResult ReturnNossoNumeroByCedente(DataFieldCollection pFieldValues, ConnectionInfo pConnInfo)
        {
            SqlQuery sqlQuery;
            DataBase dataBase;
            OperationResult operationResult = new OperationResult();
            try
            {
                dataBase = Instance.CreateDatabase(pConnInfo);
                sqlQuery = new SqlQuery(dataBase, QueryDictionaries.NossoNumeroQd.qReturnCedenteByActiveNossoNumero);
                sqlQuery.AddParameter(pFieldValues);
                operationResult.ReturnObject = sqlQuery.ExecuteDataTable();
            }
            catch (Exception e)
            {
                operationResult.OperationException = new SerializableException(e);
            }
            return operationResult;
        }
    }
}
