/*
 * Keeps a recharge order being built in session memory as a header with a list of item lines, each
 * keyed by IssId, CdId, CrdSnr and AppId together. SearchItem is the lookup the other methods go
 * through: Add refuses keys already present, while Remove, ChangeRechargeValueItem and ItemChanged
 * need the key to exist. Add also limits how many lines go to users other than the requester,
 * first through the SAL_VALIDATEQTYOTHERSCARDS database routine and then against the
 * LIMITOTHERSCARDS system parameter. Every method catches its exceptions and reports them, like
 * its own rule failures, through the OperationResult it returns.
 */
using System;
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;
using System.Data;
using System.Data.OracleClient;


namespace CYREVIA.Mercury.DataObjects
{
    public class SessionRechargeOrderMt
    {
        #region Private Variables
        private decimal _prvId;
        /// <summary>
        /// Can become null through the public setter. SearchItem, Add and Remove recreate an empty
        /// list in that case, and the other two methods reach the list only through SearchItem.
        /// </summary>
        private List<SessionRechargeOrderDt> _sessionRechargeOrderDt;
        #endregion

        /// <summary>
        /// Id do produtor da ordem
        /// </summary>
        public decimal PrvId
        {
            get { return _prvId; }
            set { _prvId = value; }
        }

        /// <summary>
        /// Valor total do pedido de recarga (campo de auxílio)
        /// </summary>
        public decimal RechargeValue
        {
            // Recomputed on every read as the sum of the item values, and 0 when the list is null
            // or empty. For example, items of 10 and 25.50 give 35.50.
            get
            {
                decimal RechargeValue = 0;
                if (this.SessionRechargeOrderDt != null)
                {
                    foreach (SessionRechargeOrderDt Item in this.SessionRechargeOrderDt)
                    {
                        RechargeValue += Item.RechargeValue;
                    }
                }
                return RechargeValue;
            }
        }

        /// <summary>
        /// Itens do pedido de recarga
        /// </summary>
        public List<SessionRechargeOrderDt> SessionRechargeOrderDt
        {
            get { return _sessionRechargeOrderDt; }
            set { _sessionRechargeOrderDt = value; }
        }

        public SessionRechargeOrderMt()
        {
            this.SessionRechargeOrderDt = new List<SessionRechargeOrderDt>();
        }

        /// <summary>
        /// Passes -1 for both user ids, so they are equal and the database check on other users'
        /// cards is skipped. Existing items whose UsrId is not -1 still count toward the
        /// LIMITOTHERSCARDS check.
        /// </summary>
        public OperationResult Add(decimal pIssId, decimal pCdId, decimal pCrdSnr, decimal pAppId, decimal pAppIssId, decimal pValue, decimal pWpdId, string pItemDesc, decimal pPrvId, ConnectionInfo pConnInfo)
        {
            return Add(pIssId, pCdId, pCrdSnr, pAppId, pAppIssId, pValue, pWpdId, pItemDesc, pPrvId, -1, -1, pConnInfo);
        }
        public OperationResult Add(decimal pIssId, decimal pCdId, decimal pCrdSnr, decimal pAppId, decimal pAppIssId, decimal pValue, decimal pWpdId, string pItemDesc, decimal pPrvId, decimal pUsrId, decimal pUsrIdDest, ConnectionInfo pConnInfo)
        {
            int liQtdOthersCards = 0;
            string lsUsrIds = string.Empty;
            OperationResult loOperationResult = new OperationResult();

            try
            {
                if (this.SessionRechargeOrderDt == null)
                    this.SessionRechargeOrderDt = new List<SessionRechargeOrderDt>();

                // A null ReturnObject means the key is free. loOperationResult is replaced here,
                // so a successful add returns this search result unless the database check below
                // replaces it again.
                loOperationResult = this.SearchItem(pIssId, pCdId, pCrdSnr, pAppId);

                if (loOperationResult.ReturnObject == null)
                {
                    // The header takes its producer id from the first add that supplies a positive
                    // one and keeps it afterwards.
                    if (this.PrvId == 0 && pPrvId > 0)
                        this.PrvId = pPrvId;

                    // Counts the items addressed to a user other than the requester and builds a
                    // comma-separated id list with one entry per item, so a user with two items
                    // appears twice. For example, items for users 5, 5 and 3 with pUsrId 3 give a
                    // count of 2 and the list "5,5".
                    foreach (SessionRechargeOrderDt Item in this.SessionRechargeOrderDt)
                    {
                        if (Item.UsrId != pUsrId)
                        {
                            liQtdOthersCards++;

                            if (lsUsrIds == string.Empty)
                                lsUsrIds += Item.UsrId;
                            else
                                lsUsrIds += "," + Item.UsrId;
                        }
                    }

                    // Only a new line for another user triggers the database check. That line is
                    // counted and appended too, so the routine sees the list as it would be after
                    // the add.
                    if (pUsrId != pUsrIdDest)
                    {
                        liQtdOthersCards++;

                        if (lsUsrIds == string.Empty)
                            lsUsrIds += pUsrIdDest;
                        else
                            lsUsrIds += "," + pUsrIdDest;

                        loOperationResult = ValidateQtyOthersCards(pConnInfo, pUsrId, lsUsrIds, liQtdOthersCards);

                        // A routine result of 1 becomes the QtyOthersCardsMonthExceeded error
                        // carried by the result.
                        if (loOperationResult.IsValid && Convert.ToInt32(loOperationResult.ReturnObject) == 1)
                            loOperationResult.OperationException = new SerializableException(new Exception("QtyOthersCardsMonthExceeded"));
                    }

                    if (loOperationResult.IsValid)
                    {
                        int liLimitOthersCards = 0;
                        // If the parameter cannot be read, the limit stays 0, which the check
                        // below treats as no limit.
                        OperationResult loLimitOthersCards = Select.SystemParameter("WEBPORTAL", "LIMITOTHERSCARDS", pConnInfo);
                        if (loLimitOthersCards.IsValid)
                            liLimitOthersCards = Convert.ToInt32(loLimitOthersCards.ReturnObject);

                        // Example: with a limit of 2, existing lines for users 5 and 7, and
                        // requester 3 adding a line for user 9, the count is 3, so the line is
                        // refused with QtyOthersCardsExceeded. A limit of 0 accepts any count.
                        if (liLimitOthersCards == 0 || liQtdOthersCards <= liLimitOthersCards)
                            this.SessionRechargeOrderDt.Add(new SessionRechargeOrderDt(pIssId, pCdId, pCrdSnr, pAppId, pAppIssId, pValue, pWpdId, pItemDesc, pPrvId, pUsrIdDest));
                        else
                            loOperationResult.OperationException = new SerializableException(new Exception("QtyOthersCardsExceeded"));
                    }
                }
                else
                {
                    // Duplicate keys are refused here; ChangeRechargeValueItem is the way to alter
                    // an existing line.
                    loOperationResult.OperationException = new SerializableException(new Exception("ItemAlreadyExistInTheList"));
                }
            }
            catch (Exception ex)
            {
                // Exceptions, including those from the conversions and the database call, come
                // back inside the result instead of propagating.
                loOperationResult.OperationException = new SerializableException(ex);
            }

            return loOperationResult;
        }

        public OperationResult Remove(decimal pIssId, decimal pCdId, decimal pCrdSnr, decimal pAppId)
        {
            OperationResult loOperationResult = new OperationResult();

            try
            {
                if (this.SessionRechargeOrderDt == null)
                    this.SessionRechargeOrderDt = new List<SessionRechargeOrderDt>();

                loOperationResult = this.SearchItem(pIssId, pCdId, pCrdSnr, pAppId);

                // Removes the exact instance SearchItem found, so only the first line with that
                // key goes. A missing key is reported as RechargeOrderDtNoExistInTheList.
                if (loOperationResult.ReturnObject != null)
                    this.SessionRechargeOrderDt.Remove((SessionRechargeOrderDt)loOperationResult.ReturnObject);
                else
                    loOperationResult.OperationException = new SerializableException(new Exception("RechargeOrderDtNoExistInTheList"));
            }
            catch (Exception ex)
            {
                loOperationResult.OperationException = new SerializableException(ex);
            }

            return loOperationResult;
        }

        public OperationResult SearchItem(decimal pIssId, decimal pCdId, decimal pCrdSnr, decimal pAppId)
        {
            OperationResult loOperationResult = new OperationResult();

            try
            {
                if (this.SessionRechargeOrderDt == null)
                    this.SessionRechargeOrderDt = new List<SessionRechargeOrderDt>();

                // List.Find returns the first line matching all four key values, or null when none
                // does, and callers read that null as "not in the list".
                SessionRechargeOrderDt lrSessionRechargeOrderDt = this.SessionRechargeOrderDt.Find(Item => Item.IssId == pIssId && Item.CdId == pCdId && Item.CrdSnr == pCrdSnr && Item.AppId == pAppId);
                loOperationResult.ReturnObject = lrSessionRechargeOrderDt;
            }
            catch (Exception ex)
            {
                loOperationResult.OperationException = new SerializableException(ex);
            }

            return loOperationResult;
        }

        public OperationResult ChangeRechargeValueItem(decimal pIssId, decimal pCdId, decimal pCrdSnr,
                                                       decimal pAppId,decimal pRechargeValue, decimal pWpdId, ConnectionInfo pConnInfo)
        {
            OperationResult loOperationResult = new OperationResult();

            SessionRechargeOrderDt lrSessionRechargeOrderDt;

            try
            {
                loOperationResult = this.SearchItem(pIssId, pCdId, pCrdSnr, pAppId);

                if (loOperationResult.IsValid)
                {
                    lrSessionRechargeOrderDt = (SessionRechargeOrderDt)loOperationResult.ReturnObject; 

                    if (lrSessionRechargeOrderDt != null)
                    {
                        // The value is written only when it differs from the stored one. The
                        // change shows in the header's RechargeValue on its next read because the
                        // line is updated in place.
                        if (Convert.ToDecimal(lrSessionRechargeOrderDt.RechargeValue) != pRechargeValue)
                            lrSessionRechargeOrderDt.RechargeValue = pRechargeValue;
                    }
                    else
                    {
                        loOperationResult.OperationException = new SerializableException(new Exception("RechargeOrderDtNoExistInTheList"));
                    }
                }
            }
            catch (Exception ex)
            {
                loOperationResult.OperationException = new SerializableException(ex);
            }

            return loOperationResult;
        }

        /// <summary>
        /// Compares without changing anything. ReturnObject becomes true when the stored value
        /// differs from pRechargeValue and false when they are equal; it stays null, with an error
        /// set, when the key is missing.
        /// </summary>
        public OperationResult ItemChanged(decimal pIssId, decimal pCdId, decimal pCrdSnr, decimal pAppId, decimal pRechargeValue)
        {
            OperationResult loOperationResult = new OperationResult();

            SessionRechargeOrderDt lrSessionRechargeOrderDt;

            try
            {
                loOperationResult = this.SearchItem(pIssId, pCdId, pCrdSnr, pAppId);
                if (loOperationResult.IsValid)
                {
                    lrSessionRechargeOrderDt = (SessionRechargeOrderDt)loOperationResult.ReturnObject;
                    if (lrSessionRechargeOrderDt != null)
                    {
                        if (Convert.ToDecimal(lrSessionRechargeOrderDt.RechargeValue) != pRechargeValue)
                            loOperationResult.ReturnObject = true;
                        else
                            loOperationResult.ReturnObject = false;
                    }
                    else
                    {
                        loOperationResult.OperationException = new SerializableException(new Exception("RechargeOrderDtNoExistInTheList"));
                    }
                }
            }
            catch (Exception ex)
            {
                loOperationResult.OperationException = new SerializableException(ex);
            }

            return loOperationResult;
        }

        /// <summary>
        /// Calls the SAL_VALIDATEQTYOTHERSCARDS routine with the requester, the comma-separated
        /// destination ids and the count. It returns the routine's return value in ReturnObject
        /// without converting it, and Add compares that value to 1.
        /// </summary>
        public static OperationResult ValidateQtyOthersCards(ConnectionInfo pConnInfo, decimal pUsrId, string pUsrIds, int pQtyOthersCards)
        {
            OperationResult loOperationResult = new OperationResult();
            List<IDataParameter> loParameters = new List<IDataParameter>();
            string lsFilters = string.Empty;

            int liFuncVersion = 13001;

            // The database object is created outside the try block, so a failure here throws to
            // the caller instead of being wrapped in the result.
            DataBase loDB = Instance.CreateDatabase(pConnInfo);

            try
            {
                SqlQuery loSqlQuery = new SqlQuery(loDB, "SAL_VALIDATEQTYOTHERSCARDS");

                IDataParameter loParam = loSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)loParam).OracleType = OracleType.UInt32;
                loParam.ParameterName = "P_FUNC_VERSION";
                loParam.Direction = ParameterDirection.Input;
                loParam.Value = liFuncVersion;
                loParameters.Add(loParam);

                loParam = loSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)loParam).OracleType = OracleType.UInt32;
                loParam.ParameterName = "P_USR_ID";
                loParam.Direction = ParameterDirection.Input;
                loParam.Value = pUsrId;
                loParameters.Add(loParam);

                loParam = loSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)loParam).OracleType = OracleType.VarChar;
                ((OracleParameter)loParam).Size = 2000;
                // The id list is sent as a varchar of size 2000, so the comma-separated ids have
                // to fit that length.
                loParam.ParameterName = "P_USR_ID_DST";
                loParam.Direction = ParameterDirection.Input;
                loParam.Value = pUsrIds;
                loParameters.Add(loParam);

                loParam = loSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)loParam).OracleType = OracleType.UInt32;
                loParam.ParameterName = "P_QTY_OTHERS_CARDS";
                loParam.Direction = ParameterDirection.Input;
                loParam.Value = pQtyOthersCards;
                loParameters.Add(loParam);

                // Added fifth, so it sits at index 4 once AddRange keeps this order, and the read
                // after execution depends on that position.
                loParam = loSqlQuery.DataBase.CreateParameter();
                loParam.DbType = DbType.String;
                ((OracleParameter)loParam).OracleType = OracleType.UInt32;
                loParam.ParameterName = "P_RETURNVALUE";
                loParam.Direction = ParameterDirection.ReturnValue;
                loParameters.Add(loParam);

                loSqlQuery.Parameters.AddRange(loParameters);

                loSqlQuery.ExecuteNonQueryProc();

                // Reads the routine's return value by position, so reordering the parameters above
                // would change what is read here.
                loOperationResult.ReturnObject = loSqlQuery.Parameters[4].Value;
            }
            catch (Exception ex)
            {
                loOperationResult.OperationException = new SerializableException(ex);
            }

            return loOperationResult;

        }
    }
}
