/*
 * Reads a user's account balance and records debits against a user account, either on a fresh
 * database built from connection info or inside a transaction supplied by the caller. Each method
 * wraps its work in a try block and reports failure by setting OperationException on the returned
 * OperationResult instead of throwing. Debit first writes a detail row for the order and updates
 * the master row's debit and amount only when that write succeeds. The code here never commits or
 * rolls back, so the caller owns the transaction.
 */
namespace CYREVIA.Mercury.DataObjects
{
    #region References

    using System;
    using System.Data;

    using CYREVIA.Framework.DataBase;
    using CYREVIA.Mercury.DataObjects.QueryDictionaries;
    using CYREVIA.Mercury.DataObjects.TableDefinitions;

    #endregion

    /// <summary>
    ///     Métodos da conta do usuário
    /// </summary>
    public static class UserAccount
    {
        #region Methods

        /// <summary>
        /// Retorna o saldo de uma conta a partir da tabela de movimentacao(Movimento do dia) por usuario.
        /// </summary>
        /// <param name="pFieldUser">Cliente</param>
        /// <param name="pConnInfo">Conexão com a base de dados</param>
        /// <returns>Resultado da Operação</returns>
        public static OperationResult ReturnUserAccountAmountByUser(DataFieldCollection pFieldUser, ConnectionInfo pConnInfo)
        {
            // Starts at zero, so a user with no master row yields a balance of 0 rather than an
            // error.
            decimal lBalance = 0;

            OperationResult lOperationResult = new OperationResult();

            try
            {
                // Builds its own database from the connection info instead of joining a
                // transaction, so this read is not tied to any caller transaction.
                DataBase lDatabase = Instance.CreateDatabase(pConnInfo);
                SqlQuery lSQL = new SqlQuery(lDatabase, UserAccountMtQd.qReturnUserAccountMtByUser);
                lSQL.AddParameter(UserAccountMtTd._USR_ID.Name, pFieldUser[UserAccountMtTd._USR_ID]);
                
                DataTable lUserAccountDatatable = lSQL.ExecuteDataTable();


                // Only the first row's amount is used and any further rows are ignored.
                if (lUserAccountDatatable.Rows.Count > 0)
                    lBalance = Convert.ToDecimal(lUserAccountDatatable.Rows[0][UserAccountMtTd._USRA_AMOUNT.Name]);

                // ReturnObject holds a boxed decimal, which callers must unbox.
                lOperationResult.ReturnObject = lBalance;
            }
            catch (Exception ex)
            {
                // If the query throws, ReturnObject is never assigned and only OperationException
                // carries the outcome.
                lOperationResult.OperationException = new SerializableException(ex);
            }

            return lOperationResult;
        }

        /// <summary>
        /// Retorna dados de uma Carteira de Usuario(USERSACCOUNTS)
        /// </summary>
        /// <param name="pFieldUser">Cliente</param>
        /// <param name="pTransaction">Transacao do banco de dados</param>
        /// <returns>Resultado da Operação</returns>
        public static OperationResult ReturnUserAccountUser(DataFieldCollection pFieldUser, Transaction pTransaction)
        {
            SqlQuery lSQL;

            OperationResult lOperationResult = new OperationResult();

            try
            {
                lSQL = new SqlQuery(pTransaction, UserAccountMtQd.qReturnUserAccountMtByUser);
                // The parameter name and value both come from UserTd's user id field, so
                // pFieldUser must be keyed by that field.
                lSQL.AddParameter(UserTd._USR_ID.Name, pFieldUser[UserTd._USR_ID]);                                                                        

                // Returns the whole DataTable, which may have no rows, rather than a single value.
                lOperationResult.ReturnObject = lSQL.ExecuteDataTable();
            }
            catch (Exception ex)
            {
                lOperationResult.OperationException = new SerializableException(ex);
            }

            return lOperationResult;
        }

        /// <summary>
        /// Debita o valor da tabela USERACCOUNTDT e MT
        /// </summary>
        /// <param name="pFieldUserAccountMt">Campos da USERACCOUNTMT(DataFieldCollection) </param>
        /// <param name="pFieldUserAccountDt">Campos da USERACCOUNTDT(DataFieldCollection) </param>
        /// <param name="lTransaction">Transação</param>
        /// <returns> Resultado da operação </returns>
        public static OperationResult Debit(DataFieldCollection pFieldUserAccountMt, DataFieldCollection pFieldUserAccountDt, Transaction lTransaction)
        {
            decimal lDebit = 0, lAmount = 0;
            decimal lTranValue = 0;

            DataFieldCollection lDataField = new DataFieldCollection();
            OperationResult lResult = new OperationResult();

            try
            {
                // Finds an existing detail row for the same account, order id and order type, so
                // repeated debits for one order add to one row.
                SqlQuery lSQL = new SqlQuery(lTransaction, UserAccountDtQd.qReturnDebitByUserAccountMt);
                lSQL.AddParameter(UserAccountDtTd._USRA_ID.Name, pFieldUserAccountDt[UserAccountDtTd._USRA_ID]);
                lSQL.AddParameter(UserAccountDtTd._USRAD_ORDERID.Name, pFieldUserAccountDt[UserAccountDtTd._USRAD_ORDERID]);
                lSQL.AddParameter(UserAccountDtTd._USRAD_ORDERTYPE.Name, pFieldUserAccountDt[UserAccountDtTd._USRAD_ORDERTYPE]);
                
                DataTable lUserAccountdt = lSQL.ExecuteDataTable();

                if (lUserAccountdt.Rows.Count == 0)
                {
                    // With no matching row, the incoming detail fields are inserted as given.
                    lResult = UserAccountDtDo.Insert(pFieldUserAccountDt, lTransaction);
                }
                else
                {
                    // Adds the new value to the stored one. For example, a stored 50 plus an
                    // incoming 20 is written back as 70.
                    lTranValue = Convert.ToDecimal(lUserAccountdt.Rows[0][UserAccountDtTd._USRAD_TRANVALUE.Name]) + Convert.ToDecimal(pFieldUserAccountDt[UserAccountDtTd._USRAD_TRANVALUE]);

                    // The update collection carries only the row id and the new value, so other
                    // columns of the detail row are not touched.
                    lDataField.Add(UserAccountDtTd._USRAD_ID, lUserAccountdt.Rows[0][UserAccountDtTd._USRAD_ID.Name]);
                    lDataField.Add(UserAccountDtTd._USRAD_TRANVALUE, lTranValue);

                    lResult = UserAccountDtDo.Update(lDataField, lTransaction);
                }

                // If the detail write failed, the master row is left unchanged and that failed
                // result is returned.
                if (lResult.IsValid)
                {

                    // Uses the caller's master debit and credit values, not a fresh read, plus
                    // only the incoming value. For example, debit 100 plus 20 gives 120, and
                    // credit 500 minus 120 gives an amount of 380.
                    lDebit = Convert.ToDecimal(pFieldUserAccountMt[UserAccountMtTd._USRA_DEBIT]) + Convert.ToDecimal(pFieldUserAccountDt[UserAccountDtTd._USRAD_TRANVALUE]);
                    lAmount = Convert.ToDecimal(pFieldUserAccountMt[UserAccountMtTd._USRA_CREDIT]) - lDebit;

                    DataFieldCollection lDataFieldUpdateMt = new DataFieldCollection();
                    lDataFieldUpdateMt.Add(UserAccountMtTd._USRA_ID, pFieldUserAccountMt[UserAccountMtTd._USRA_ID]);
                    lDataFieldUpdateMt.Add(UserAccountMtTd._USRA_DEBIT, lDebit);
                    lDataFieldUpdateMt.Add(UserAccountMtTd._USRA_AMOUNT, lAmount);

                    lResult = UserAccountMtDo.Update(lDataFieldUpdateMt, lTransaction);
                }
            }
            catch (Exception ex)
            {
                // The exception is attached to whichever result is current, which may be the one
                // returned by the insert or update.
                lResult.OperationException = new SerializableException(ex);
            }

            return lResult;
        }

        #endregion
    }

}
