/*
 * Holds one bank sequence-number range and hands out the next number of a range. The constructor
 * converts nine raw column values into typed properties and also copies the raw values into the
 * base Row. GetNextNNSeqValue works only inside the caller's transaction: it runs an update query
 * on the active range, reads that range back, and moves its value past the highest number already
 * used by a scheduled payment. When the value reaches the configured end, it closes the range and
 * inserts a new one. Failures come back inside the OperationResult rather than as exceptions.
 * ReturnNextNnSeqValue forwards to the data-layer method of the same name.
 */
using System;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Bank sequence-number range, a row of NOSSONUMERO as NossoNumeroCollection lists it.
    /// </summary>
    [Serializable]
    public sealed class NossoNumero : CYREVIA.Mercury.Library.Base.Object
    {
        private decimal _BK_ID;
        private decimal _NN_ID;
        private decimal _NN_SEQINI;
        private decimal _NN_SEQEND;
        private decimal _NN_SEQVALUE;
        private string _NN_STATUS;
        private System.DateTime _NN_REGDATE;
        private string _NN_REGUSER;
        private string _CED_CARTEIRA;

        /// <summary>
        /// Values in the order of the collection's SELECT columns.
        /// </summary>
        public NossoNumero(object pBk_id, object pNn_id, object pNn_seqini, object pNn_seqend, object pNn_seqvalue, object pNn_status, object pNn_regdate, object pNn_reguser, object pCed_carteira)
        {
            // A null argument converts to 0, and a null date to DateTime.MinValue. DBNull.Value
            // makes the decimal and date conversions throw.
            this.BK_ID = Convert.ToDecimal(pBk_id);
            this.NN_ID = Convert.ToDecimal(pNn_id);
            this.NN_SEQINI = Convert.ToDecimal(pNn_seqini);
            this.NN_SEQEND = Convert.ToDecimal(pNn_seqend);
            this.NN_SEQVALUE = Convert.ToDecimal(pNn_seqvalue);
            this.NN_STATUS = Convert.ToString(pNn_status);
            this.NN_REGDATE = Convert.ToDateTime(pNn_regdate);
            this.NN_REGUSER = Convert.ToString(pNn_reguser);
            this.CED_CARTEIRA = Convert.ToString(pCed_carteira);

            // Row gets the raw, unconverted objects in parameter order, so it can hold DBNull or
            // the source types while the properties hold converted values.
            this.BuildRow(this.Row, new object[] { pBk_id, pNn_id, pNn_seqini, pNn_seqend, pNn_seqvalue, pNn_status, pNn_regdate, pNn_reguser, pCed_carteira });
        }

        public decimal BK_ID
        {
            get { return this._BK_ID; }
            set { this._BK_ID = value; }
        }

        public decimal NN_ID
        {
            get { return this._NN_ID; }
            set { this._NN_ID = value; }
        }

        public decimal NN_SEQINI
        {
            get { return this._NN_SEQINI; }
            set { this._NN_SEQINI = value; }
        }

        public decimal NN_SEQEND
        {
            get { return this._NN_SEQEND; }
            set { this._NN_SEQEND = value; }
        }

        public decimal NN_SEQVALUE
        {
            get { return this._NN_SEQVALUE; }
            set { this._NN_SEQVALUE = value; }
        }

        public string NN_STATUS
        {
            get { return this._NN_STATUS; }
            set { this._NN_STATUS = value; }
        }

        public System.DateTime NN_REGDATE
        {
            get { return this._NN_REGDATE; }
            set { this._NN_REGDATE = value; }
        }

        public string NN_REGUSER
        {
            get { return this._NN_REGUSER; }
            set { this._NN_REGUSER = value; }
        }

        public string CED_CARTEIRA
        {
            get { return this._CED_CARTEIRA; }
            set { this._CED_CARTEIRA = value; }
        }
            /// <summary>
        /// The next bank sequence number of a bank and cedente, drawn inside pTransaction (the
        /// billet's own), as DataObjects.NossoNumero.ReturnNextNnSeqValue draws it: the active
        /// range is advanced, moved past a number a billet already uses, and at the NOSSONUMERO_FINAL
        /// setting of pSpType closed and replaced by the next range, restarting at its first value.
        /// ReturnObject holds NN_ID and NN_SEQVALUE.
        /// </summary>
        public static CYREVIA.Mercury.DataObjects.OperationResult GetNextNNSeqValue(string pSpType, decimal pBK_ID, decimal pCED_ID, OrderDetailTypeEnum pOdtId, CYREVIA.Framework.DataBase.Transaction pTransaction)
        {
            CYREVIA.Mercury.DataObjects.OperationResult operationResult = new CYREVIA.Mercury.DataObjects.OperationResult();
            CYREVIA.Mercury.DataObjects.DataFieldCollection fieldValues = new CYREVIA.Mercury.DataObjects.DataFieldCollection();
            CYREVIA.Mercury.DataObjects.DataFieldCollection fieldValueNext = new CYREVIA.Mercury.DataObjects.DataFieldCollection();
            // value starts as the active range's NN_ID and becomes the new range's id after a
            // rollover. NN_SEQVALUE is the number handed back.
            decimal value = 0;
            decimal NN_SEQVALUE = 0;
            try
            {
                // The update query runs before the read, so the values read below are those left
                // by this update inside pTransaction.
                CYREVIA.Framework.DataBase.SqlQuery sqlQuery = new CYREVIA.Framework.DataBase.SqlQuery(pTransaction, CYREVIA.Mercury.DataObjects.QueryDictionaries.NossoNumeroQd.qUpdateNnSeqValue);
                sqlQuery.AddParameter(CedenteTd._BK_ID.Name, pBK_ID);
                sqlQuery.AddParameter(CedenteTd._CED_ID.Name, pCED_ID);
                sqlQuery.ExecuteNonQuery();

                sqlQuery = new CYREVIA.Framework.DataBase.SqlQuery(pTransaction, CYREVIA.Mercury.DataObjects.QueryDictionaries.NossoNumeroQd.qReturnCedenteByActiveNossoNumero);
                sqlQuery.AddParameter(CedenteTd._BK_ID.Name, pBK_ID);
                sqlQuery.AddParameter(CedenteTd._CED_ID.Name, pCED_ID);
                System.Data.DataTable dt = sqlQuery.ExecuteDataTable();
                // Zero or several active ranges give an error result with no ReturnObject. The
                // update above is not undone here; ending pTransaction is left to its owner.
                if (dt.Rows.Count != 1)
                {
                    operationResult.OperationException = new CYREVIA.Mercury.DataObjects.SerializableException(new Exception(dt.Rows.Count == 0 ? "NossoNumeroNotFound" : "FoundMoreThanOneNossoNumero"));
                    return operationResult;
                }

                System.Data.DataRow row = dt.Rows[0];
                value = Convert.ToDecimal(row[NossoNumeroTd._NN_ID.Name]);
                NN_SEQVALUE = Convert.ToDecimal(row[NossoNumeroTd._NN_SEQVALUE.Name]);

                sqlQuery = new CYREVIA.Framework.DataBase.SqlQuery(pTransaction, CYREVIA.Mercury.DataObjects.QueryDictionaries.ScheduledPaymentsQd.qMaxSP_NN);
                sqlQuery.AddParameter(ScheduledPaymentTd._BK_ID.Name, row[NossoNumeroTd._BK_ID.Name]);
                sqlQuery.AddParameter(ScheduledPaymentTd._NN_ID.Name, row[NossoNumeroTd._NN_ID.Name]);
                object maxUsed = sqlQuery.ExecuteScalar();
                // With no matching scheduled payment (null or DBNull), the number read from the
                // range is kept as it is.
                if (maxUsed != null && maxUsed != DBNull.Value && NN_SEQVALUE <= Convert.ToDecimal(maxUsed))
                {
                    // For example, a range value of 120 and a highest used number of 125 give 126,
                    // which is stored on the range. A value of 130 would be left unchanged.
                    NN_SEQVALUE = Convert.ToDecimal(maxUsed) + 1;
                    fieldValues.Add(NossoNumeroTd._BK_ID, row[NossoNumeroTd._BK_ID.Name]);
                    fieldValues.Add(NossoNumeroTd._NN_ID, row[NossoNumeroTd._NN_ID.Name]);
                    fieldValues.Add(NossoNumeroTd._NN_SEQVALUE, NN_SEQVALUE);
                    operationResult = CYREVIA.Mercury.DataObjects.NossoNumeroDo.Update(pTransaction, fieldValues);
                }

                // The end comes from the NOSSONUMERO_FINAL setting for pSpType, not from the
                // range's own NN_SEQEND column.
                decimal endValue = Convert.ToDecimal(Settings.ReturnSPValue("NOSSONUMERO_FINAL", pSpType));
                // If the catch-up update failed, no rollover happens, and the failed result is
                // still returned with the computed values attached.
                if (operationResult.IsValid && NN_SEQVALUE >= endValue)
                {
                    // For example, with an end of 9999 and a value of 9999, the number handed back
                    // becomes the old range's NN_SEQINI, the old range is marked "I", and a new
                    // row is inserted.
                    NN_SEQVALUE = Convert.ToDecimal(row[NossoNumeroTd._NN_SEQINI.Name]);
                    fieldValues.Clear();
                    fieldValues.Add(NossoNumeroTd._BK_ID, row[NossoNumeroTd._BK_ID.Name]);
                    fieldValues.Add(NossoNumeroTd._NN_ID, row[NossoNumeroTd._NN_ID.Name]);
                    fieldValues.Add(NossoNumeroTd._NN_STATUS, "I");
                    operationResult = CYREVIA.Mercury.DataObjects.NossoNumeroDo.Update(pTransaction, fieldValues);
                    if (operationResult.IsValid)
                    {
                        // value + 1 is only the NN_ID proposed to Insert. On success it is
                        // replaced by the id that Insert returns.
                        value += 1;
                        fieldValues.Clear();
                        fieldValues.Add(NossoNumeroTd._BK_ID, row[NossoNumeroTd._BK_ID.Name]);
                        fieldValues.Add(NossoNumeroTd._NN_ID, value);
                        fieldValues.Add(NossoNumeroTd._CED_CARTEIRA, row[NossoNumeroTd._CED_CARTEIRA.Name]);
                        fieldValues.Add(NossoNumeroTd._NN_SEQINI, row[NossoNumeroTd._NN_SEQINI.Name]);
                        fieldValues.Add(NossoNumeroTd._NN_SEQEND, row[NossoNumeroTd._NN_SEQEND.Name]);
                        // The new range copies the old one's carteira, start and end, and begins
                        // with its stored value at the start value, the same number returned to
                        // the caller.
                        fieldValues.Add(NossoNumeroTd._NN_SEQVALUE, row[NossoNumeroTd._NN_SEQINI.Name]);
                        fieldValues.Add(NossoNumeroTd._NN_STATUS, "A");
                        fieldValues.Add(NossoNumeroTd._NN_REGDATE, DateTime.Now);
                        fieldValues.Add(NossoNumeroTd._NN_REGUSER, "VTWEB");
                        operationResult = CYREVIA.Mercury.DataObjects.NossoNumeroDo.Insert(pTransaction, fieldValues);
                        if (operationResult.IsValid)
                            value = Convert.ToDecimal(operationResult.ReturnObject);
                    }
                }

                // ReturnObject is filled even when the last update or insert failed, so callers
                // must check IsValid before using NN_ID and NN_SEQVALUE.
                fieldValueNext.Add(NossoNumeroTd._NN_ID, value);
                fieldValueNext.Add(NossoNumeroTd._NN_SEQVALUE, NN_SEQVALUE);
                operationResult.ReturnObject = fieldValueNext;
            }
            catch (Exception e)
            {
                // Any exception, including a failed conversion of a column or setting, is captured
                // here. ReturnObject may then be unset.
                operationResult.OperationException = new CYREVIA.Mercury.DataObjects.SerializableException(e);
            }
            return operationResult;
        }

        /// <summary>
        /// DataObjects.NossoNumero.ReturnNextNnSeqValue for a billet of an order of kind pOdtId: the
        /// numbering is the cedente's, whatever the kind of order.
        /// </summary>
        public static CYREVIA.Mercury.DataObjects.OperationResult ReturnNextNnSeqValue(CYREVIA.Mercury.DataObjects.DataFieldCollection pFieldCedente, string pSpType, CYREVIA.Mercury.DataObjects.ConnectionInfo pConnInfo, decimal pOdtId)
        {
            // pOdtId is not passed on, so the result does not depend on it.
            return CYREVIA.Mercury.DataObjects.NossoNumero.ReturnNextNnSeqValue(pFieldCedente, pSpType, pConnInfo);
        }
    }
}
