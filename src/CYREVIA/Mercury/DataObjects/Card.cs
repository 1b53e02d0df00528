/*
 * Static helpers for cards keyed by ISS_ID, CD_ID and CRD_SNR. They work out an expiry date from a
 * VALIDATIONPERIODS row, build a formatted card code and check it with a Module11 digit taken over
 * "947" plus the three parts, and create a second card through a stored procedure. They also
 * cancel a card by changing card, card image and card-user rows inside one transaction, map status
 * letters to labels, and test whether a card exists. Most methods report failure through an
 * OperationResult instead of throwing. Each method opens its own DataBase from ConnectionInfo,
 * except CalculateValidationPeriod, which reads through the caller's transaction.
 */
using System;
using System.Data;
using System.Security.Cryptography;
using CYREVIA.Framework.DataBase;
using CYREVIA.Framework.Mail;
using CYREVIA.Mercury.DataObjects.QueryDictionaries;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.Library;
using CYREVIA.Framework.Math;
using System.Data.SqlClient;

namespace CYREVIA.Mercury.DataObjects
{
    public static class Card
    {
        /// <summary>
        /// Adds the year, month, day and week counts of the period to pdtParam in that order. Order
        /// matters at month ends: January 30 plus one month and one day gives February 28 and then
        /// March 1 in a non-leap year, but days first would give January 31 and then February 28.
        /// An unknown VP_ID leaves every count at zero, so the date comes back unchanged.
        /// </summary>
        public static DateTime CalculateValidationPeriod(decimal pVpId, DateTime pdtParam, Transaction pTransaction)
        {
            
            // The >>VP_ID marker is filled from the Fields entry added just below.
            SelectCommand cmd = new SelectCommand("SELECT VP_YEARQTY, " +
                                                        "VP_MONTHQTY, " +
                                                        "VP_DAYQTY, " +
                                                        "VP_WEEKQTY " +
                                                   "FROM VALIDATIONPERIODS " +
                                                  "WHERE VP_ID = >>VP_ID");
            cmd.Fields.Add("VP_ID", pVpId);
            

            // The read goes through the caller's transaction. It yields null when no period row
            // matches.
            DataRow objDataRow = cmd.ReturnDataRow(pTransaction);

            int iYearQty = 0, iMonthQty = 0, iDayQty = 0, iWeekQty = 0;

            if (objDataRow != null)
            {
                // A NULL column becomes an empty string, and Convert.ToInt32 then throws
                // FormatException. No exception is caught in this method, so it reaches the
                // caller.
                iYearQty = Convert.ToInt32(objDataRow["VP_YEARQTY"].ToString());
                iMonthQty = Convert.ToInt32(objDataRow["VP_MONTHQTY"].ToString());
                iDayQty = Convert.ToInt32(objDataRow["VP_DAYQTY"].ToString());
                iWeekQty = Convert.ToInt32(objDataRow["VP_WEEKQTY"].ToString());
            }

            pdtParam = pdtParam.AddYears(iYearQty);
            pdtParam = pdtParam.AddMonths(iMonthQty);
            pdtParam = pdtParam.AddDays(iDayQty);
            // Weeks are added as seven days each, after the plain days.
            pdtParam = pdtParam.AddDays(iWeekQty * 7);

            return pdtParam;
        }


        /// <summary>
        /// Builds the display code as ISS_ID with two digits, CD_ID with two, CRD_SNR with eight,
        /// then a dash and the check digit. For example ISS_ID 1, CD_ID 3, CRD_SNR 42 gives
        /// "01.03.00000042-" followed by the digit Module11 returns for "947010300000042". The zero
        /// padding applies only when the field values are numeric; string values are inserted as
        /// they are.
        /// </summary>
        public static OperationResult CardCode(DataFieldCollection lFieldCard)
        {
            OperationResult objResult = new OperationResult();

            // The check-digit input is the same padded digits without separators, prefixed with
            // "947". ValidityCardDigit rebuilds this string from a formatted code, so the two
            // layouts must change together.
            string strCardCode = string.Format("{0:00}.{1:00}.{2:00000000}-{3}",
                                                 lFieldCard[CardTd._ISS_ID],
                                                 lFieldCard[CardTd._CD_ID],
                                                 lFieldCard[CardTd._CRD_SNR],
                                                 CYREVIA.Framework.Math.Module11.Execute(String.Format("947{0:00}{1:00}{2:00000000}", lFieldCard[CardTd._ISS_ID], lFieldCard[CardTd._CD_ID], lFieldCard[CardTd._CRD_SNR])));
            objResult.ReturnObject = strCardCode;

            return objResult;
        }


        /// <summary>
        /// Runs SP_CREATE_SECOND_CARD with USR_ID, CI_ID and UT_ID taken from pFieldValues. The
        /// procedure reports problems through its P_ERROR output. Exceptions are caught and stored
        /// in the result, and there is no transaction here.
        /// </summary>
        public static OperationResult CreateSecondCard(DataFieldCollection pFieldValues, string pRegUser, ConnectionInfo pConnInfo)
        {
            string strError = string.Empty;
            OperationResult objResult = new OperationResult();

            try
            {
                DataBase dbDataBase = new DataBase((DataBaseType)pConnInfo.DataBaseType, pConnInfo.ConnectionString);
                SqlQuery sqCard = new SqlQuery(dbDataBase, "SP_CREATE_SECOND_CARD");

                //Definir parametros de entrada
                IDataParameter objDataParameterUsrId = sqCard.DataBase.CreateParameter();
                objDataParameterUsrId.DbType = DbType.Decimal;
                // Names are built as "P_" plus the column name and must match the procedure's
                // parameter names exactly.
                objDataParameterUsrId.ParameterName = "P_" + UserTd._USR_ID.Name;
                objDataParameterUsrId.Direction = ParameterDirection.Input;
                objDataParameterUsrId.Value = pFieldValues[UserTd._USR_ID];

                IDataParameter objDataParameterCiId = sqCard.DataBase.CreateParameter();
                objDataParameterCiId.DbType = DbType.Decimal;
                objDataParameterCiId.ParameterName = "P_" + CardImageTd._CI_ID.Name;
                objDataParameterCiId.Direction = ParameterDirection.Input;
                objDataParameterCiId.Value = pFieldValues[CardImageTd._CI_ID];

                IDataParameter objDataParameterUtId = sqCard.DataBase.CreateParameter();
                objDataParameterUtId.DbType = DbType.Decimal;
                objDataParameterUtId.ParameterName = "P_" + UserTypesTd._UT_ID.Name;
                objDataParameterUtId.Direction = ParameterDirection.Input;
                objDataParameterUtId.Value = pFieldValues[UserTypesTd._UT_ID];

                IDataParameter objDataParameterRegUser = sqCard.DataBase.CreateParameter();
                objDataParameterRegUser.DbType = DbType.String;
                objDataParameterRegUser.ParameterName = "P_REGUSER";
                objDataParameterRegUser.Direction = ParameterDirection.Input;
                // The registering user is read from the USR_REGUSER entry of pFieldValues.
                objDataParameterRegUser.Value = pFieldValues[UserTd._USR_REGUSER];

                //Definir parametros de saída
                IDataParameter objDataParameterError = sqCard.DataBase.CreateParameter();
                objDataParameterError.DbType = DbType.String;
                objDataParameterError.ParameterName = "P_ERROR";
                // P_ERROR is an output parameter; its starting value is the empty string.
                objDataParameterError.Direction = ParameterDirection.Output;
                objDataParameterError.Value = strError;

                sqCard.Parameters.Add(objDataParameterUsrId);
                sqCard.Parameters.Add(objDataParameterCiId);
                sqCard.Parameters.Add(objDataParameterUtId);
                sqCard.Parameters.Add(objDataParameterRegUser);
                sqCard.Parameters.Add(objDataParameterError);

                // The value of P_ERROR is read back after the call. A non-empty value or an
                // exception marks objResult as failed.
                sqCard.ExecuteNonQueryProc();

                // Convert.ToString turns DBNull into an empty string, so a NULL P_ERROR counts as
                // success.
                strError = Convert.ToString(objDataParameterError.Value);
                if (!string.IsNullOrEmpty(strError))
                    objResult.AddErrorMessage(strError);
            }
            catch (Exception ex)
            {
                // The exception is wrapped rather than rethrown, so callers must inspect the
                // returned result.
                objResult.OperationException = new SerializableException(ex);
            }

            return objResult;
        }


        public static OperationResult CreateCreditTransfer(ConnectionInfo pConnInfo)
        {
            OperationResult objResult = new OperationResult();

            try
            {

                
            }
            catch (Exception ex)
            {
                objResult.OperationException = new SerializableException(ex);
            }

            return objResult;
        }


        /// <summary>
        /// Calls the full overload with web product 0, an empty key and user 0. Whether the key
        /// check runs then depends on condition 25 for product 0.
        /// </summary>
        public static OperationResult CancelCard(DataFieldCollection pFieldCard, DataFieldCollection pFieldHotListReason, string pRegUser, ConnectionInfo pConnInfo)
        {
            return CancelCard(pFieldCard, pFieldHotListReason, pRegUser, pConnInfo, 0, string.Empty, 0);
        }


        /// <summary>
        /// Cancels a card in up to three stages. First comes an optional security-key check, then a
        /// check that a hot-list reason was chosen. Last, inside one transaction, the card, card
        /// image and card-user rows are set to "I" when the card's status is not "A", or to "H"
        /// with a hot-list entry when it is "A". The transaction commits only if every step
        /// succeeded.
        /// </summary>
        public static OperationResult CancelCard(DataFieldCollection pFieldCard, DataFieldCollection pFieldHotListReason, string pRegUser, ConnectionInfo pConnInfo, decimal pWebProductId, string pSecurityKey, decimal pUserId)
        {
            SqlQuery sqQuery;
            DataTable dtCardUser, dtHotListSingle;
            DataBase dbDataBase = null;
            Transaction objTransaction = null;
            DataFieldCollection lFieldCard = new DataFieldCollection();
            DataFieldCollection lFieldCardImage = new DataFieldCollection();
            DataFieldCollection lFieldCardUser = new DataFieldCollection();
            OperationResult objResult = new OperationResult();
            try
            {
                // A null ReturnObject converts to false, which skips the key check.
                Boolean blnVerifyKey = Convert.ToBoolean(WebProductxWebProductCondition.VerifyCondition(pWebProductId, 25, pConnInfo).ReturnObject);
                if (blnVerifyKey)
                {
                    objResult = CYREVIA.Mercury.DataObjects.User.GetUserByEncryptedKey(pConnInfo, pSecurityKey, pUserId);
                    if (objResult.IsValid)
                    {
                        // A valid lookup that returns no rows is replaced by a fresh result, so
                        // only INVALID_SECURITY_KEY is returned.
                        if (((DataTable)objResult.ReturnObject).Rows.Count == 0)
                        {
                            objResult = new OperationResult();
                            objResult.AddErrorMessage("INVALID_SECURITY_KEY");
                            return objResult;
                        }
                    }
                    else
                    {
                        // A failed key lookup is returned as it is, before any transaction is
                        // opened.
                        return objResult;
                    }
                }
                // An empty or "-1" reason id stops the call here, reported as an exception rather
                // than an error message.
                if (pFieldHotListReason[HotListReasonTd._HLR_ID].ToString() == string.Empty || pFieldHotListReason[HotListReasonTd._HLR_ID].ToString() == "-1")
                {
                    objResult.OperationException = new SerializableException(new Exception("HotListReasonNotSelected"));
                    return objResult;
                }
                dbDataBase = new DataBase((DataBaseType)pConnInfo.DataBaseType, pConnInfo.ConnectionString);
                objTransaction = new Transaction(dbDataBase);
                sqQuery = new SqlQuery(dbDataBase, CardXUserQd.qGetCardXUser);
                sqQuery.AddParameter(CardTd._ISS_ID.Name, pFieldCard[CardTd._ISS_ID]);
                sqQuery.AddParameter(CardTd._CD_ID.Name, pFieldCard[CardTd._CD_ID]);
                sqQuery.AddParameter(CardTd._CRD_SNR.Name, pFieldCard[CardTd._CRD_SNR]);
                dtCardUser = sqQuery.ExecuteDataTable();
                // An unknown card records CardNotFound. The IsValid check that follows guards the
                // Rows[0] reads below.
                if (dtCardUser.Rows.Count == 0) objResult.OperationException = new SerializableException(new Exception("CardNotFound"));
                if (objResult.IsValid)
                {
                    // Only the first matching row is used. Status "A" leads to the hot-list
                    // branch, and any other status to plain inactivation.
                    if (dtCardUser.Rows[0][CardTd._CRD_STATUS.Name].ToString() != "A")
                    {
                        lFieldCard.Add(CardTd._ISS_ID, pFieldCard[CardTd._ISS_ID]);
                        lFieldCard.Add(CardTd._CD_ID, pFieldCard[CardTd._CD_ID]);
                        lFieldCard.Add(CardTd._CRD_SNR, pFieldCard[CardTd._CRD_SNR]);
                        lFieldCard.Add(CardTd._CRD_STATUS, "I");
                        lFieldCard.Add(CardTd._CRD_REGDATE, DateTime.Now);
                        lFieldCard.Add(CardTd._CRD_REGUSER, pRegUser);
                        // All updates share objTransaction. Each later step runs only while
                        // objResult is still valid, so the first failure skips the rest and leads
                        // to the rollback below.
                        objResult = CYREVIA.Mercury.DataObjects.CardDo.Update(dbDataBase, objTransaction, lFieldCard);
                        if (objResult.IsValid)
                        {
                            // The card image keys USR_ID, CI_ID and CD_ID come from the looked-up
                            // row, not from pFieldCard.
                            lFieldCardImage.Add(CardImageTd._USR_ID, Convert.ToDecimal(dtCardUser.Rows[0][UserTd._USR_ID.Name]));
                            lFieldCardImage.Add(CardImageTd._CI_ID, Convert.ToDecimal(dtCardUser.Rows[0][CardTd._CI_ID.Name]));
                            lFieldCardImage.Add(CardImageTd._CD_ID, Convert.ToDecimal(dtCardUser.Rows[0][CardTd._CD_ID.Name]));
                            lFieldCardImage.Add(CardImageTd._CI_STATUS, "I");
                            lFieldCardImage.Add(CardImageTd._CI_REGDATE, DateTime.Now);
                            lFieldCardImage.Add(CardImageTd._CI_REGUSER, pRegUser);
                            objResult = CYREVIA.Mercury.DataObjects.CardImagesDo.Update(dbDataBase, objTransaction, lFieldCardImage);
                        }
                        if (objResult.IsValid)
                        {
                            lFieldCardUser.Add(CardsxUsersTd._ISS_ID, pFieldCard[CardTd._ISS_ID]);
                            lFieldCardUser.Add(CardsxUsersTd._CD_ID, pFieldCard[CardTd._CD_ID]);
                            lFieldCardUser.Add(CardsxUsersTd._CRD_SNR, pFieldCard[CardTd._CRD_SNR]);
                            lFieldCardUser.Add(CardsxUsersTd._CRDUSR_STATUS, "I");
                            lFieldCardUser.Add(CardsxUsersTd._CRDUSR_REGDATE, DateTime.Now);
                            lFieldCardUser.Add(CardsxUsersTd._CRDUSR_REGUSER, pRegUser);
                            objResult = CYREVIA.Mercury.DataObjects.CardsxUsersDo.Update(dbDataBase, objTransaction, lFieldCardUser);
                        }
                    }
                    else
                    {
                        lFieldCard.Add(CardTd._ISS_ID, pFieldCard[CardTd._ISS_ID]);
                        lFieldCard.Add(CardTd._CD_ID, pFieldCard[CardTd._CD_ID]);
                        lFieldCard.Add(CardTd._CRD_SNR, pFieldCard[CardTd._CRD_SNR]);
                        lFieldCard.Add(CardTd._CRD_STATUS, "H");
                        lFieldCard.Add(CardTd._CRD_REGDATE, DateTime.Now);
                        lFieldCard.Add(CardTd._CRD_REGUSER, pRegUser);
                        // Same chain as the inactive branch, but with status "H" on all three
                        // rows.
                        objResult = CYREVIA.Mercury.DataObjects.CardDo.Update(dbDataBase, objTransaction, lFieldCard);
                        if (objResult.IsValid)
                        {
                            lFieldCardImage.Add(CardImageTd._USR_ID, Convert.ToDecimal(dtCardUser.Rows[0][UserTd._USR_ID.Name]));
                            lFieldCardImage.Add(CardImageTd._CI_ID, Convert.ToDecimal(dtCardUser.Rows[0][CardTd._CI_ID.Name]));
                            lFieldCardImage.Add(CardImageTd._CD_ID, Convert.ToDecimal(dtCardUser.Rows[0][CardTd._CD_ID.Name]));
                            lFieldCardImage.Add(CardImageTd._CI_STATUS, "H");
                            lFieldCardImage.Add(CardImageTd._CI_REGDATE, DateTime.Now);
                            lFieldCardImage.Add(CardImageTd._CI_REGUSER, pRegUser);
                            objResult = CYREVIA.Mercury.DataObjects.CardImagesDo.Update(dbDataBase, objTransaction, lFieldCardImage);
                        }
                        if (objResult.IsValid)
                        {
                            lFieldCardUser.Add(CardsxUsersTd._ISS_ID, pFieldCard[CardTd._ISS_ID]);
                            lFieldCardUser.Add(CardsxUsersTd._CD_ID, pFieldCard[CardTd._CD_ID]);
                            lFieldCardUser.Add(CardsxUsersTd._CRD_SNR, pFieldCard[CardTd._CRD_SNR]);
                            lFieldCardUser.Add(CardsxUsersTd._CRDUSR_STATUS, "H");
                            lFieldCardUser.Add(CardsxUsersTd._CRDUSR_REGDATE, DateTime.Now);
                            lFieldCardUser.Add(CardsxUsersTd._CRDUSR_REGUSER, pRegUser);
                            objResult = CYREVIA.Mercury.DataObjects.CardsxUsersDo.Update(dbDataBase, objTransaction, lFieldCardUser);
                        }
                        if (objResult.IsValid)
                        {
                            // Looks for an existing hot-list entry for this card to choose between
                            // insert and update.
                            sqQuery = new SqlQuery(dbDataBase, HotListSingleQd.qGetHotListSingleByCard);
                            sqQuery.AddParameter(CardTd._ISS_ID.Name, pFieldCard[CardTd._ISS_ID]);
                            sqQuery.AddParameter(CardTd._CD_ID.Name, pFieldCard[CardTd._CD_ID]);
                            sqQuery.AddParameter(CardTd._CRD_SNR.Name, pFieldCard[CardTd._CRD_SNR]);
                            dtHotListSingle = sqQuery.ExecuteDataTable();
                            DataFieldCollection lFieldHotListSingle = new DataFieldCollection();
                            // A new entry gets the chosen reason, the current date, status "A" and
                            // the registering user.
                            if (dtHotListSingle.Rows.Count == 0)
                            {
                                lFieldHotListSingle.Add(HotListSingleTd._ISS_ID, pFieldCard[CardTd._ISS_ID]);
                                lFieldHotListSingle.Add(HotListSingleTd._CD_ID, pFieldCard[CardTd._CD_ID]);
                                lFieldHotListSingle.Add(HotListSingleTd._CRD_SNR, pFieldCard[CardTd._CRD_SNR]);
                                lFieldHotListSingle.Add(HotListSingleTd._HLR_ID, pFieldHotListReason[HotListReasonTd._HLR_ID]);
                                lFieldHotListSingle.Add(HotListSingleTd._HLS_DATE, DateTime.Now);
                                lFieldHotListSingle.Add(HotListSingleTd._HLS_STATUS, "A");
                                lFieldHotListSingle.Add(HotListSingleTd._HLS_REGDATE, DateTime.Now);
                                lFieldHotListSingle.Add(HotListSingleTd._HLS_REGUSER, pRegUser);
                                objResult = CYREVIA.Mercury.DataObjects.HotListSingleDo.Insert(dbDataBase, objTransaction, lFieldHotListSingle);
                            }
                            else
                            {
                                // An existing entry is reactivated with the new reason and date,
                                // and HLS_DETECTDATE is cleared to DBNull. Its registration date
                                // and user are left as they were.
                                lFieldHotListSingle.Add(HotListSingleTd._ISS_ID, pFieldCard[CardTd._ISS_ID]);
                                lFieldHotListSingle.Add(HotListSingleTd._CD_ID, pFieldCard[CardTd._CD_ID]);
                                lFieldHotListSingle.Add(HotListSingleTd._CRD_SNR, pFieldCard[CardTd._CRD_SNR]);
                                lFieldHotListSingle.Add(HotListSingleTd._HLR_ID, pFieldHotListReason[HotListReasonTd._HLR_ID]);
                                lFieldHotListSingle.Add(HotListSingleTd._HLS_DATE, DateTime.Now);
                                lFieldHotListSingle.Add(HotListSingleTd._HLS_DETECTDATE, DBNull.Value);
                                lFieldHotListSingle.Add(HotListSingleTd._HLS_STATUS, "A");
                                objResult = CYREVIA.Mercury.DataObjects.HotListSingleDo.Update(dbDataBase, objTransaction, lFieldHotListSingle);
                            }
                        }
                    }
                }
                // This is also reached on CardNotFound, so the open transaction is rolled back in
                // that case too.
                if (objResult.IsValid) objTransaction.Commit(); else objTransaction.Rollback();
            }
            catch (Exception ex)
            {
                // objTransaction is still null when the failure comes before the transaction is
                // created, for example during the condition check or the key lookup, so no
                // rollback happens then.
                if (objTransaction != null) objTransaction.Rollback();
                objResult.OperationException = new SerializableException(ex);
            }
            return objResult;
        }


        /// <summary>
        /// Maps CRD_STATUS letters to labels: "T", "A", "H" and "I" each have one, and any other
        /// value yields an empty string. If the field yields null, ToString throws, and the
        /// exception is returned in the result.
        /// </summary>
        public static OperationResult GetCardStatusDesc(DataFieldCollection pCardStatus)
        {
            OperationResult result = new OperationResult();

            try
            {
                if (pCardStatus[CardTd._CRD_STATUS].ToString() == "T")
                    result.ReturnObject = "Aguardando";
                else if (pCardStatus[CardTd._CRD_STATUS].ToString() == "A")
                    result.ReturnObject = "Gravado";
                else if (pCardStatus[CardTd._CRD_STATUS].ToString() == "H")
                    result.ReturnObject = "HotList";
                else if (pCardStatus[CardTd._CRD_STATUS].ToString() == "I")
                    result.ReturnObject = "Inativo";
                else
                    result.ReturnObject = string.Empty;
            }
            catch (Exception ex)
            {
                result.OperationException = new SerializableException(ex);
            }

            return result;
        }


        /// <summary>
        /// Checks a formatted code such as "01.03.00000042-d". Splitting on '-' and '.' gives the
        /// parts ISS_ID, CD_ID, CRD_SNR and the digit. The method recomputes Module11 over "947"
        /// plus the first three parts and compares it with the last character. Every exception
        /// turns into false: too few parts, a serial shorter than eight characters, or a non-digit
        /// last character.
        /// </summary>
        public static bool ValidityCardDigit(string pNumero)
        {
            try
            {
                int dvModulo = 0;
                string[] arrStr = pNumero.Split('-', '.');

                // A serial with at most eight significant digits keeps its last eight characters,
                // so "000000042" becomes "00000042". A longer one just loses its leading zeros.
                if (arrStr[2].ToString().TrimStart('0').Length <= 8)
                {
                    arrStr[2] = arrStr[2].ToString().Substring(arrStr[2].ToString().Length - 8, 8);
                }
                else
                    arrStr[2] = arrStr[2].ToString().TrimStart('0');

                // ISS_ID and CD_ID are used exactly as written, so "1.3.00000042-d" hashes
                // "94713..." and differs from what CardCode produces for the same card.
                dvModulo = CYREVIA.Framework.Math.Module11.Execute("947" + arrStr[0] + arrStr[1] + arrStr[2]);

                // Only the final character of the whole string is read as the digit.
                return dvModulo == Convert.ToInt32(pNumero.Substring(pNumero.Length - 1, 1));

            }
            catch (Exception)
            {
                return false;
            }
        }


        /// <summary>
        /// Returns true when a CARDS row matches the three parts of the code, which are bound as
        /// strings. The check digit is not verified. This method has no try block, so a code with
        /// fewer than three parts throws IndexOutOfRangeException to the caller.
        /// </summary>
        public static bool CardExists(string pCardNumber, ConnectionInfo pConnInfo)
        {
            string[] arrCardInfo = pCardNumber.Split('.', '-');
            CYREVIA.Framework.DataBase.DataBase db = new DataBase((DataBaseType)pConnInfo.DataBaseType, pConnInfo.ConnectionString);
            CYREVIA.Framework.DataBase.SelectCommand objSelectCommandCard = new CYREVIA.Framework.DataBase.SelectCommand("SELECT ISS_ID, " +
                                                                                                              "       CD_ID, " +
                                                                                                              "       CRD_SNR " +
                                                                                                     "   FROM CARDS " +
                                                                                                     "    WHERE ISS_ID = >>ISS_ID " +
                                                                                                     " AND CD_ID = >>CD_ID " +
                                                                                                     " AND CRD_SNR = >>CRD_SNR ");


            objSelectCommandCard.Fields.Add("ISS_ID", arrCardInfo[0]);
            objSelectCommandCard.Fields.Add("CD_ID", arrCardInfo[1]);
            objSelectCommandCard.Fields.Add("CRD_SNR", arrCardInfo[2]);

            // The read uses the database directly, without a transaction, and a missing card gives
            // null.
            DataRow datRowCard = objSelectCommandCard.ReturnDataRow(db);

            if (datRowCard != null)
                return true;
            else
                return false;
        }
    }
}
