/*
 * Keeps one balance row per user in USERACCOUNTMT and records each credit or debit against it as a
 * movement row through UserAccountDt. Credit and Debit both run in the caller's transaction: they
 * read the user's row with a locking select and either create it or add the amount to the running
 * total and the balance, then insert the movement line. Insert and Update are the table writes
 * both paths share. Insert draws the key from the USRA_ID sequence and returns it so the movement
 * row can point at the account. Commit and rollback are left to the caller, so the balance and its
 * movement are kept or discarded together only when the transaction is finished as a whole.
 */
using System;
using System.Data;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.Base;
using System.ComponentModel;
using ItemType = CYREVIA.Framework.DataBase.ItemType;

namespace CYREVIA.Mercury.Library.Class
{
    [Serializable]
    public sealed class UserAccountMt : CYREVIA.Mercury.Library.Base.Object
    {
        /// <summary>
        /// Stored as the characters 'A' and 'I' through Convert.ToChar. Credit and Debit also write
        /// Active as the status of the movement row.
        /// </summary>
        public enum UserAccountMtStatus
        {
            [Description("Ativo")]
            Active = 'A',
            [Description("Inativo")]
            Inactive = 'I',
        }

        #region Variáveis
        #region Consts
        /// <summary>
        /// FOR UPDATE locks the returned row until the transaction ends, which is why the query is
        /// built on the caller's transaction. Credit and Debit treat a null result from
        /// ExecuteDataRow as "no account yet" and insert one.
        /// </summary>
        private const string gQueryRowById = @"
                                    SELECT
                                        USRA_ID,    
                                        USR_ID,
                                        USRA_DEBIT, 
                                        USRA_CREDIT,
                                        USRA_AMOUNT,
                                        USRA_NEGATIVELIMIT,
                                        USRA_STATUS,
                                        USRA_REGDATE,
                                        USRA_REGUSER

                                    FROM
                                        USERACCOUNTMT
                                        
                                    WHERE
                                        USR_ID = >>USR_ID    
                                    FOR UPDATE
                                              ";
        #endregion
        #endregion

        #region Construtores de Classe
        public UserAccountMt()
        {

        }
        #endregion // Construtores de Classe

        #region Métodos Públicos

        public void Credit(Transaction pTransaction, decimal pUSR_ID, decimal pAMOUNT, decimal pPRV_ID, decimal? pOrderId, string pRegUser)
        {
            try
            {
                // One timestamp is taken, so the account row and its movement share the same
                // register and transaction dates.
                DateTime currentDateTime = DateTime.Now;
                decimal UserAccountMT_ID = 0;

                // The read locks the account row until the caller's transaction ends, so a parallel
                // credit or debit for the same user waits and then reads the new balance.
                SqlQuery sqlQuery = new SqlQuery(pTransaction, gQueryRowById);
                sqlQuery.AddParameter("USR_ID", pUSR_ID);
                DataRow dr = sqlQuery.ExecuteDataRow();
                decimal amountDebit = 0;


                decimal amount = new decimal(0);


                FieldList fieldUserAccountMT = new FieldList();

                // First movement for this user: the account is created with the credit as both
                // total credit and balance. For example, a first credit of 50 gives USRA_CREDIT
                // 50, USRA_DEBIT 0 and USRA_AMOUNT 50.
                if (dr == null)
                {
                    #region Novo registro

                    fieldUserAccountMT.Add("USR_ID", pUSR_ID, ItemType.Decimal);
                    fieldUserAccountMT.Add("USRA_CREDIT", pAMOUNT, ItemType.Decimal);
                    fieldUserAccountMT.Add("USRA_DEBIT", 0, ItemType.Decimal);
                    fieldUserAccountMT.Add("USRA_AMOUNT", pAMOUNT, ItemType.Decimal);
                    fieldUserAccountMT.Add("USRA_STATUS", Convert.ToChar(UserAccountMt.UserAccountMtStatus.Active), ItemType.String);
                    fieldUserAccountMT.Add("USRA_REGDATE", currentDateTime, ItemType.Date);
                    fieldUserAccountMT.Add("USRA_REGUSER", pRegUser, ItemType.String);

                    UserAccountMT_ID = this.Insert(pTransaction, fieldUserAccountMT);
                    #endregion
                }
                else
                {
                    #region Atualizando registro
                    UserAccountMT_ID = Convert.ToDecimal(dr["USRA_ID"]);
                    amountDebit = Convert.ToDecimal(dr["USRA_CREDIT"]);
                    amount = Convert.ToDecimal(dr["USRA_AMOUNT"]);

                    // The running credit total and the balance both grow by the amount. With
                    // USRA_CREDIT 120, USRA_AMOUNT 70 and a credit of 30, the row becomes 150 and
                    // 100, and USRA_DEBIT is left as it was.
                    amountDebit = amountDebit + pAMOUNT;
                    amount = amount + pAMOUNT;

                    fieldUserAccountMT.Add("USRA_CREDIT", amountDebit, ItemType.Decimal);
                    fieldUserAccountMT.Add("USRA_AMOUNT", amount, ItemType.Decimal);
                    fieldUserAccountMT.Add("USRA_REGDATE", currentDateTime, ItemType.Date);
                    fieldUserAccountMT.Add("USRA_REGUSER", pRegUser, ItemType.String);

                    // Only the four fields listed above are changed. The key is read again from
                    // the row and has the same value as UserAccountMT_ID.
                    this.Update(pTransaction, Convert.ToDecimal(dr["USRA_ID"]), fieldUserAccountMT);
                    #endregion
                }

                #region USERACCOUNTDT

                UserAccountDt userSccountDt = new UserAccountDt();

                FieldList fieldUserAccountDt = new FieldList();
                // The movement points at the account id from either branch, so a newly created
                // account and its first movement are written in the same transaction.
                fieldUserAccountDt.Add("USRA_ID", UserAccountMT_ID, ItemType.Decimal);
                fieldUserAccountDt.Add("USRAD_TYPE", Convert.ToChar(UserAccountDt.UserAccountDtType.Credit), ItemType.String);
                fieldUserAccountDt.Add("PRV_ID", pPRV_ID, ItemType.Decimal);
                // The order type is always MasterOrder, converted through int to the decimal 3 for
                // the column.
                fieldUserAccountDt.Add("USRAD_ORDERTYPE", Convert.ToDecimal(Convert.ToInt32(UserAccountDt.UserAccountDtOrderType.MasterOrder)), ItemType.Decimal);

                // Without an order id, USRAD_ORDERID is left out of the insert instead of being
                // written explicitly.
                if (pOrderId.HasValue)
                    fieldUserAccountDt.Add("USRAD_ORDERID", pOrderId, ItemType.Decimal);

                fieldUserAccountDt.Add("USRAD_TRANVALUE", pAMOUNT, ItemType.Decimal);
                fieldUserAccountDt.Add("USRAD_TRANDATE", currentDateTime, ItemType.Date);
                fieldUserAccountDt.Add("USRAD_STATUS", Convert.ToChar(UserAccountMt.UserAccountMtStatus.Active), ItemType.String);
                fieldUserAccountDt.Add("USRAD_REGDATE", currentDateTime, ItemType.Date);
                fieldUserAccountDt.Add("USRAD_REGUSER", pRegUser, ItemType.String);

                userSccountDt.Insert(pTransaction, fieldUserAccountDt);

                #endregion
            }
            catch (Exception ex)
            {
                // Errors from the lookup, the wrapped ones from Insert and Update, and the one
                // from the movement insert all reach the caller, which decides whether the
                // transaction is rolled back.
                throw ex;
            }

        }

        public void Debit(Transaction pTransaction, decimal pUSR_ID, decimal pAMOUNT, decimal pPRV_ID, decimal? pOrderId, string pRegUser)
        {

            try
            {
                DateTime currentDateTime = DateTime.Now;
                decimal UserAccountMT_ID = 0;

                // The same locking read as in Credit, so concurrent credits and debits for one
                // user are applied one after another.
                SqlQuery sqlQuery = new SqlQuery(pTransaction, gQueryRowById);
                sqlQuery.AddParameter("USR_ID", pUSR_ID);
                DataRow dr = sqlQuery.ExecuteDataRow();

                decimal amountDebit = 0;
                decimal amount = new decimal(0);
                FieldList fieldUserAccountMT = new FieldList();

                // A debit for a user with no account creates one with a negative balance. For
                // example, a first debit of 40 gives USRA_CREDIT 0, USRA_DEBIT 40 and USRA_AMOUNT
                // -40.
                if (dr == null)
                {
                    #region Novo registro

                    fieldUserAccountMT.Add("USR_ID", pUSR_ID, ItemType.Decimal);
                    fieldUserAccountMT.Add("USRA_CREDIT", 0, ItemType.Decimal);
                    fieldUserAccountMT.Add("USRA_DEBIT", pAMOUNT, ItemType.Decimal);
                    fieldUserAccountMT.Add("USRA_AMOUNT", -pAMOUNT, ItemType.Decimal);
                    fieldUserAccountMT.Add("USRA_STATUS", Convert.ToChar(UserAccountMt.UserAccountMtStatus.Active), ItemType.String);
                    fieldUserAccountMT.Add("USRA_REGDATE", currentDateTime, ItemType.Date);
                    fieldUserAccountMT.Add("USRA_REGUSER", pRegUser, ItemType.String);

                    UserAccountMT_ID = this.Insert(pTransaction, fieldUserAccountMT);
                    #endregion
                }
                else
                {
                    #region Atualizando registro
                    UserAccountMT_ID = Convert.ToDecimal(dr["USRA_ID"]);
                    amountDebit = Convert.ToDecimal(dr["USRA_DEBIT"]);
                    amount = Convert.ToDecimal(dr["USRA_AMOUNT"]);

                    // The debit total grows and the balance shrinks by the amount. With USRA_DEBIT
                    // 20, USRA_AMOUNT 100 and a debit of 30, the row becomes 50 and 70, and
                    // USRA_CREDIT is not touched. The balance may go below zero.
                    amountDebit = amountDebit + pAMOUNT;
                    amount = amount - pAMOUNT;

                    fieldUserAccountMT.Add("USRA_DEBIT", amountDebit, ItemType.Decimal);
                    fieldUserAccountMT.Add("USRA_AMOUNT", amount, ItemType.Decimal);
                    fieldUserAccountMT.Add("USRA_REGDATE", currentDateTime, ItemType.Date);
                    fieldUserAccountMT.Add("USRA_REGUSER", pRegUser, ItemType.String);

                    this.Update(pTransaction, Convert.ToDecimal(dr["USRA_ID"]), fieldUserAccountMT);
                    #endregion
                }

                #region USERACCOUNTDT

                UserAccountDt userSccountDt = new UserAccountDt();

                FieldList fieldUserAccountDt = new FieldList();
                fieldUserAccountDt.Add("USRA_ID", UserAccountMT_ID, ItemType.Decimal);
                // Only the type code differs from the movement Credit writes. The order type,
                // status, dates and optional order id follow the same rules.
                fieldUserAccountDt.Add("USRAD_TYPE", Convert.ToChar(UserAccountDt.UserAccountDtType.Debit), ItemType.String);
                fieldUserAccountDt.Add("PRV_ID", pPRV_ID, ItemType.Decimal);
                fieldUserAccountDt.Add("USRAD_ORDERTYPE", Convert.ToDecimal(Convert.ToInt32(UserAccountDt.UserAccountDtOrderType.MasterOrder)), ItemType.Decimal);
                
                if (pOrderId.HasValue)
                    fieldUserAccountDt.Add("USRAD_ORDERID", pOrderId, ItemType.Decimal);

                fieldUserAccountDt.Add("USRAD_TRANVALUE", pAMOUNT, ItemType.Decimal);
                fieldUserAccountDt.Add("USRAD_TRANDATE", currentDateTime, ItemType.Date);
                fieldUserAccountDt.Add("USRAD_STATUS", Convert.ToChar(UserAccountMt.UserAccountMtStatus.Active), ItemType.String);
                fieldUserAccountDt.Add("USRAD_REGDATE", currentDateTime, ItemType.Date);
                fieldUserAccountDt.Add("USRAD_REGUSER", pRegUser, ItemType.String);

                userSccountDt.Insert(pTransaction, fieldUserAccountDt);

                #endregion
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }
        #endregion

        #region Métodos Privados

        /// <summary>
        /// Método responsável por atualizar na tabela USERACCOUNTMT
        /// </summary>
        /// <param name="pTransaction">Transação referente ao processo</param>
        /// <param name="pUSRA_ID">ID da conta do usuário</param>
        /// <param name="pFieldValues">Campos referentes</param>
        public void Update(Transaction pTransaction, decimal pUSRA_ID, FieldList pFieldValues)
        {
            try
            {
                // Sets only the columns in pFieldValues on the row whose USRA_ID equals the given
                // key. The >>USRA_ID placeholder in the condition is filled from the Conditions
                // entry added next.
                CYREVIA.Framework.DataBase.UpdateCommand cmdUpdateUserAccountMt = new CYREVIA.Framework.DataBase.UpdateCommand("USERACCOUNTMT");
                cmdUpdateUserAccountMt.Fields.AddRange(pFieldValues);
                cmdUpdateUserAccountMt.Condition = "WHERE USRA_ID = >>USRA_ID";
                cmdUpdateUserAccountMt.Conditions.Add("USRA_ID", pUSRA_ID, ItemType.Decimal);
                cmdUpdateUserAccountMt.Execute(pTransaction);

            }
            catch (Exception ex)
            {
                // Wraps any failure with the table name and keeps the original as the inner
                // exception.
                throw new Exception("Erro ao atualizar registro da tabela USERACCOUNTMT", ex);
            }
        }

        /// <summary>
        /// Método responsável por inserir um novo registro na tabela USERACCOUNTMT
        /// </summary>
        /// <param name="pTransaction">Transação referente ao processo</param>
        /// <param name="pFieldValues">Campos referentes</param>
        public decimal Insert(Transaction pTransaction, FieldList pFieldValues)
        {
            decimal UserAccountMT_ID = new decimal(0);

            try
            {
                // The new key is drawn first and added after the caller's fields. It is returned
                // to Credit or Debit, which write it as USRA_ID in the movement row.
                UserAccountMT_ID = CYREVIA.Mercury.Library.DataBase.Sequence.NextValue("USRA_ID");
                CYREVIA.Framework.DataBase.InsertCommand cmdInserttUserAccountDt = new CYREVIA.Framework.DataBase.InsertCommand("USERACCOUNTMT");
                cmdInserttUserAccountDt.Fields.AddRange(pFieldValues);
                cmdInserttUserAccountDt.Fields.Add("USRA_ID", UserAccountMT_ID, ItemType.Decimal);
                cmdInserttUserAccountDt.Execute(pTransaction);

            }
            catch (Exception ex)
            {
                // On failure the key is not returned; the wrapped exception reaches the caller
                // instead.
                throw new Exception("Erro ao inserir registro da tabela USERACCOUNTMT", ex);
            }

            return UserAccountMT_ID;
        }
        #endregion

    }
}
