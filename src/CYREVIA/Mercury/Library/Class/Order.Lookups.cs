/*
 * Fills an order from raw database column values and runs the lookups that hang off one order.
 * Build copies a row's values into the instance, and the instance queries (ReturnBalance,
 * ReturnServiceFee, ReturnBalanceActiveOrders) then bind ProviderID, _TransacionID and _SequenceID
 * as query parameters, so those fields must be set first. The static helpers take their keys as
 * arguments and never read instance state: they find the next sequence number, list order dates
 * and amounts, check for unpaid scheduled payments, insert a recharge order header and detail, and
 * build filtered, paged order listings. Most queries take an optional Transaction and otherwise
 * open a fresh database from DataBase.Instance.CreateDatabase(), so a call without a transaction
 * runs outside any caller's transaction.
 */
using System;
using System.Data;
using System.Globalization;

using CYREVIA.Framework.DataBase;
using CYREVIA.Framework.Math;

using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.Library.Collections;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;



namespace CYREVIA.Mercury.Library.Class
{
    public sealed partial class Order : CYREVIA.Mercury.Library.Base.Object
    {
        /// <summary>
        /// Copies one order row into this instance. DBNull is mapped to a default per field, which
        /// is 0, MinValue, empty or null, and some fields are simply left untouched. The raw values
        /// are then forwarded to BuildRow so that Row mirrors them.
        /// </summary>
        public void Build(decimal pPRV_ID, decimal pROM_TRANID, decimal pROM_SEQNBR, object pROM_REMOTEORDERDATE,
            DateTime pROM_MEMODATE, object pROM_EXPDATE, string pROM_STATUS, object pBALANCE, object p_PRV_ID_SRV, object p_ROM_ADMINTAX,
            object pROM_RECEIPTNBR, object pCOM_ID, object pCOM_SEQNBR, object pROPT_ID, object pPM_CODE, object pPM_DESC, object pRVG_ID, object pSERVICEFEE)
        {
            try
            {
                this.ProviderID = pPRV_ID;
                this._TransacionID = pROM_TRANID;
                this._SequenceID = pROM_SEQNBR;

                // The remote date is parsed from its string form with the current culture. DBNull
                // becomes DateTime.MinValue, which the rest of the class treats as "no date".
                if (pROM_REMOTEORDERDATE != DBNull.Value)
                    Date = DateTime.Parse(pROM_REMOTEORDERDATE.ToString());
                else
                    Date = DateTime.MinValue;

                MemoDate = pROM_MEMODATE;

                // Unlike Date, ExpirationDate is not reset on DBNull, so a reused instance keeps
                // its previous expiration.
                if (pROM_EXPDATE != DBNull.Value)
                    ExpirationDate = Convert.ToDateTime(pROM_EXPDATE);
                // Convert.ToChar(string) needs exactly one character. For example "P" becomes the
                // enum value with code 'P', while a null, empty or longer status throws and is
                // wrapped below.
                this.status = (OrderStatusType)Convert.ToChar(pROM_STATUS);
                // A missing balance, service fee, provider service ID or admin tax all read as 0.
                this._Balance = pBALANCE == DBNull.Value ? 0 : Convert.ToDecimal(pBALANCE);

                this._ServiceFee = pSERVICEFEE == DBNull.Value ? 0 : Convert.ToDecimal(pSERVICEFEE);
                this.PRV_ID_SRV = p_PRV_ID_SRV == DBNull.Value ? 0 : Convert.ToDecimal(p_PRV_ID_SRV);
                this.ROM_ADMINTAX = p_ROM_ADMINTAX == DBNull.Value ? 0 : Convert.ToDecimal(p_ROM_ADMINTAX);

                // A missing receipt number leaves ROM_RECEIPTNBR unchanged, with no reset to a
                // default.
                if (pROM_RECEIPTNBR != DBNull.Value)
                {
                    ROM_RECEIPTNBR = Convert.ToDecimal(pROM_RECEIPTNBR);
                }

                if (pCOM_ID != DBNull.Value)
                {
                    COM_ID = Convert.ToDecimal(pCOM_ID);
                }
                else
                {
                    COM_ID = 0;
                }

                if (pCOM_SEQNBR != DBNull.Value)
                {
                    COM_SEQNBR = Convert.ToDecimal(pCOM_SEQNBR);
                }
                else
                {
                    COM_SEQNBR = 0;
                }

                // ROPT_ID is set to null, not 0, so callers can tell "no option" apart from a real
                // ID.
                if (pROPT_ID != DBNull.Value)
                {
                    ROPT_ID = Convert.ToDecimal(pROPT_ID);
                }
                else
                {
                    ROPT_ID = null;
                }

                if (pPM_CODE != DBNull.Value)
                {
                    PM_CODE = Convert.ToDecimal(pPM_CODE);
                }
                else
                {
                    PM_CODE = 0;
                }

                if (pPM_DESC != DBNull.Value)
                {
                    PM_DESC = pPM_DESC.ToString();
                }
                else
                {
                    PM_DESC = String.Empty;
                }

                // Only a positive value is stored. A value of 0 or below leaves RVG_ID unchanged.
                if (pRVG_ID != DBNull.Value)
                {
                    if (Convert.ToInt32(pRVG_ID) > 0)
                        RVG_ID = Convert.ToInt32(pRVG_ID);
                }


                // BuildRow receives the raw objects, DBNull included, except PRV_ID_SRV, which is
                // passed as the already normalised decimal. ROM_ADMINTAX is not passed to it.
                this.BuildRow(this.Row, pPRV_ID, pROM_TRANID, pROM_SEQNBR, pROM_REMOTEORDERDATE, pROM_MEMODATE, pROM_EXPDATE, pROM_STATUS, pBALANCE, this.PRV_ID_SRV, pROM_RECEIPTNBR, pCOM_ID, pROPT_ID, pPM_CODE, pPM_DESC, pRVG_ID, pSERVICEFEE);
            }
            catch (Exception e)
            {
                // Any conversion or BuildRow failure is rethrown with this message, and the cause
                // is kept as InnerException.
                throw new Exception("Erro ao construir a classe de Pedidos", e);
            }
        }


        /// <summary>
        /// Retorna a lista de itens referentes ao pedido
        /// </summary>
        public OrderItemCollection Itens(decimal pPRV_ID, decimal pROM_TRANID, decimal pROM_SEQNR, int pPage, int pNumerofRegs)
        {
            // The item lookups take the order keys from their arguments, not from this instance's
            // fields. The page number and page size go straight to OrderItemCollection.
            return new OrderItemCollection(pPRV_ID, pROM_TRANID, pROM_SEQNR, pPage, pNumerofRegs);
        }

        public OrderItemCollection Itens(decimal pPRV_ID, decimal pROM_TRANID, decimal pROM_SEQNR, string pExceptionStatus, int pPage, int pNumerofRegs)
        {
            return new OrderItemCollection(pPRV_ID, pROM_TRANID, pROM_SEQNR, pExceptionStatus, pPage, pNumerofRegs);
        }

        /// <summary>
        /// Same as the paging overload, with an extra filter string forwarded unchanged.
        /// </summary>
        public OrderItemCollection Itens(decimal pPRV_ID, decimal pROM_TRANID, decimal pROM_SEQNR, int pPage, int pNumerofRegs, string filter)
        {
            return new OrderItemCollection(pPRV_ID, pROM_TRANID, pROM_SEQNR, pPage, pNumerofRegs, filter);
        }


        /// <summary>
        /// Sums the order with one of two queries. A setting value of exactly "0" picks the plain
        /// balance query, and any other value picks the variant that includes canceled items.
        /// </summary>
        public decimal ReturnBalance()
        {
            try
            {
                SelectCommand cmd;
                if (Settings.ReturnSPValue("CALCULATECANCELEDORDERDT", "VTWEB") == "0")
                    cmd = new SelectCommand(gQUERYRETURNBALANCE);
                else
                    cmd = new SelectCommand(gQUERYRETURNBALANCE_WITHCANCELEDITEMS);
                cmd.Fields.Add("PRV_ID", this.ProviderID);
                cmd.Fields.Add("ROM_TRANID", this._TransacionID);
                cmd.Fields.Add("ROM_SEQNBR", this._SequenceID);

                // A null or DBNull scalar, such as an order with no matching rows, gives 0 instead
                // of throwing.
                decimal result = 0;
                object obj = cmd.ReturnScalar(DataBase.Instance.CreateDatabase());
                if (obj != null && obj != DBNull.Value)
                    result = Convert.ToDecimal(obj);
                return result;
            }
            catch (Exception e)
            {
                throw new Exception("Erro ao retornar a soma do pedido", e);
            }
        }

        /// <summary>
        /// Only provider and transaction ID are bound here. The sequence number is not, so the fee
        /// is not narrowed to this sequence by these parameters.
        /// </summary>
        public decimal ReturnServiceFee()
        {
            try
            {
                SelectCommand cmd = new SelectCommand(gQUERYRETURNSERVICEFEE);

                cmd.Fields.Add("PRV_ID", this.ProviderID);
                cmd.Fields.Add("ROM_TRANID", this._TransacionID);

                decimal result = 0;
                object obj = cmd.ReturnScalar(DataBase.Instance.CreateDatabase());
                if (obj != null && obj != DBNull.Value)
                    result = Convert.ToDecimal(obj);
                return result;
            }
            catch (Exception e)
            {
                throw new Exception("Erro ao retornar a soma do pedido", e);
            }
        }

        /// <summary>
        /// Always uses the plain balance query, whatever CALCULATECANCELEDORDERDT holds.
        /// </summary>
        public decimal ReturnBalanceActiveOrders(Transaction transaction)
        {
            try
            {
                SelectCommand cmd = new SelectCommand(gQUERYRETURNBALANCE);

                cmd.Fields.Add("PRV_ID", this.ProviderID);
                cmd.Fields.Add("ROM_TRANID", this._TransacionID);
                cmd.Fields.Add("ROM_SEQNBR", this._SequenceID);

                decimal result = 0;
                object obj;
                // With a transaction, the scalar is read inside it. Without one, it is read on a
                // new database.
                if (transaction != null)
                    obj = cmd.ReturnScalar(transaction);
                else
                    obj = cmd.ReturnScalar(DataBase.Instance.CreateDatabase());
                if (obj != null && obj != DBNull.Value)
                    result = Convert.ToDecimal(obj);
                return result;
            }
            catch (Exception e)
            {
                throw new Exception("Erro ao retornar a soma do pedido", e);
            }
        }

        /// <summary>
        /// Subtracts one from the value NextValue returns for ROM_SEQNBR, scoped to this provider
        /// and transaction. For example, if NextValue yields 4, the method returns 3.
        /// </summary>
        public static decimal Return_ROM_SEQNBR(decimal pPRV_ID, decimal pROM_TRANID)
        {
            decimal max = DataBase.Max.NextValue("RECHARGEORDERMT", "ROM_SEQNBR",
            new DBItemList("PRV_ID", pPRV_ID, "ROM_TRANID", pROM_TRANID));
            --max;
            return max;
        }

        public static DataTable GetDistinctOrderDates()
        {
            // Grouping includes the full order key, so the query returns one row per active order
            // with status P, Q or R and a non-null remote date. A date shared by several orders
            // appears once per order, and extra detail rows of one order collapse into its single
            // row.
            string sql = @"SELECT   AA.ROM_REMOTEORDERDATE  FROM RECHARGEORDERMT AA, RECHARGEORDERDT B 
                                                    WHERE AA.PRV_ID =B.PRV_ID AND AA.ROM_TRANID = B.ROM_TRANID AND AA.ROM_SEQNBR = B.ROM_SEQNBR 
                                                    AND AA.ROM_RECSTAT = 'A'  AND 	AA.ROM_REMOTEORDERDATE IS NOT NULL AND AA.ROM_STATUS  in ( 'P','Q','R') GROUP BY  
                                                    B.PRV_ID, B.ROM_TRANID, AA.ROM_SEQNBR, AA.ROM_MEMODATE, AA.ROM_EXPDATE, AA.ROM_STATUS, AA.PRV_ID_SRV , AA.ROM_REMOTEORDERDATE";
            SelectCommand cmd = new SelectCommand(sql);
            return cmd.ReturnData(DataBase.Instance.CreateDatabase());
        }

        public static DataTable GetDistinctOrderDates(decimal providerID)
        {
            // Same as the parameterless version, restricted to one provider through the >>PRV_ID
            // placeholder bound below.
            string sql = @"SELECT  AA.ROM_REMOTEORDERDATE  FROM RECHARGEORDERMT AA, RECHARGEORDERDT B 
                                                    WHERE AA.PRV_ID =B.PRV_ID AND AA.ROM_TRANID = B.ROM_TRANID AND AA.ROM_SEQNBR = B.ROM_SEQNBR 
                                                    AND AA.ROM_RECSTAT = 'A'  AND 	AA.ROM_REMOTEORDERDATE IS NOT NULL AND AA.ROM_STATUS  in ( 'P','Q','R')
                                                    and aa.prv_id = >>PRV_ID GROUP BY aa.prv_id,  B.ROM_TRANID, AA.ROM_SEQNBR, AA.ROM_MEMODATE, AA.ROM_EXPDATE, AA.ROM_STATUS, AA.PRV_ID_SRV,AA.ROM_REMOTEORDERDATE";
            SelectCommand cmd = new SelectCommand(sql);
            cmd.Fields.Add("PRV_ID", providerID);
            return cmd.ReturnData(DataBase.Instance.CreateDatabase());
        }

        public static DataTable GetAllOrderValues()
        {
            // Returns one ROD_AMOUNT total per active P, Q or R order, newest transaction first.
            // Only the sum column is selected, so the rows do not carry the order keys.
            string sql = @"SELECT SUM (ROD_AMOUNT) FROM RECHARGEORDERMT A, 
                                                    RECHARGEORDERDT B WHERE A.PRV_ID =B.PRV_ID AND A.ROM_TRANID = B.ROM_TRANID 
                                                    AND A.ROM_SEQNBR = B.ROM_SEQNBR AND A.ROM_RECSTAT = 'A' AND A.ROM_STATUS IN ( 'P','Q','R')
                                                    GROUP BY  B.PRV_ID, B.ROM_TRANID, A.ROM_SEQNBR, A.ROM_REMOTEORDERDATE, A.ROM_MEMODATE,
                                                    A.ROM_EXPDATE, A.ROM_STATUS, A.PRV_ID_SRV ORDER BY B.ROM_TRANID DESC";

            SelectCommand cmd = new SelectCommand(sql);
            return cmd.ReturnData(DataBase.Instance.CreateDatabase());
        }

        /// <summary>
        /// Verifica se existe outros boletos com status de não pago
        /// </summary>
        public static bool HaveOtherBilletNoPay(Framework.DataBase.Transaction pTrans, decimal pPrvId, decimal pRomTranId)
        {
            // Returns true when at least one scheduled payment for this provider and order
            // transaction has no payment date. The read runs inside pTrans, so it sees that
            // transaction's uncommitted rows.
            bool OtherBilletNoPay = false;

            SelectCommand COOTHERBILLETNOPAY = new SelectCommand(@"SELECT SP_ID                       ,
                                                                         PRV_ID                      ,
                                                                         SP_ROMTRANID                ,
                                                                         SP_DTPAYMENT
                                                                    FROM SCHEDULEDPAYMENTS
                                                                   WHERE PRV_ID = >>PRV_ID AND SP_ROMTRANID = >>SP_ROMTRANID AND SP_DTPAYMENT IS NULL");
            COOTHERBILLETNOPAY.Fields.Add("PRV_ID", pPrvId);
            COOTHERBILLETNOPAY.Fields.Add("SP_ROMTRANID", pRomTranId);
            DataTable DATACOOTHERBILLETNOPAY = COOTHERBILLETNOPAY.ReturnData(pTrans);

            if (DATACOOTHERBILLETNOPAY.Rows.Count > 0)
            {
                OtherBilletNoPay = true;
            }

            return OtherBilletNoPay;
        }

        public static bool HaveOtherBilletNoPay(decimal pPrvId, decimal pRomTranId)
        {
            bool OtherBilletNoPay = false;

            SelectCommand COOTHERBILLETNOPAY = new SelectCommand(@"SELECT SP_ID                       ,
                                                                         PRV_ID                      ,
                                                                         SP_ROMTRANID                ,
                                                                         SP_DTPAYMENT
                                                                    FROM SCHEDULEDPAYMENTS
                                                                   WHERE PRV_ID = >>PRV_ID AND SP_ROMTRANID = >>SP_ROMTRANID AND SP_DTPAYMENT IS NULL");
            COOTHERBILLETNOPAY.Fields.Add("PRV_ID", pPrvId);
            COOTHERBILLETNOPAY.Fields.Add("SP_ROMTRANID", pRomTranId);
            // Same check as the transactional overload, but on a new database, outside any
            // transaction.
            DataTable DATACOOTHERBILLETNOPAY = COOTHERBILLETNOPAY.ReturnData(DataBase.Instance.CreateDatabase());

            if (DATACOOTHERBILLETNOPAY.Rows.Count > 0)
            {
                OtherBilletNoPay = true;
            }

            return OtherBilletNoPay;
        }

        public static void InsertInitialRechargeOrder(Transaction pTransaction, RunningServicesExec pLogRunningServicesExec, decimal pComId, DateTime pLibDate, decimal pPrvId, string pRegUser, decimal pRiId, decimal pRodAmount, decimal pAdminTaxRecharge, string pOrderStatus, decimal pRdtId, decimal pAppId, decimal pAppIssId)
        {
            try
            {
                // Looks for an existing recharge order header for this card order (COM_ID) and
                // provider. A header is created only when none exists, and a detail row is always
                // inserted.
                SqlQuery cmd = new SqlQuery(pTransaction, gOrderByComId);
                cmd.AddParameter(TableDefinitions.RechargeOrderMtTd._COM_ID.Name, pComId);
                cmd.AddParameter(TableDefinitions.RechargeOrderMtTd._PRV_ID.Name, pPrvId);
                DataTable orderTable = cmd.ExecuteDataTable();
                decimal transactionId;
                decimal sequenceId;

                if (orderTable.Rows.Count == 0)
                {
                    pLogRunningServicesExec.AddLogMessage(String.Format("Incluir pedido de recarga para pedido de cartão = {0}.", pComId.ToString()));


                    // A weekend release date moves to Monday: Saturday gets two days added and
                    // Sunday gets one.
                    if (pLibDate.DayOfWeek == DayOfWeek.Saturday)
                    {
                        pLibDate = pLibDate.AddDays(Convert.ToDouble(2));
                    }
                    else if (pLibDate.DayOfWeek == DayOfWeek.Sunday)
                    {
                        pLibDate = pLibDate.AddDays(Convert.ToDouble(1));
                    }

                    DateTime dateExpire = DateTime.MinValue;
                    string PrvExpireDate = Settings.ReturnSPValue("PRVEXPIREDATE", "VTWEB");
                    if (PrvExpireDate != "-1")
                    {
                        dateExpire = pLibDate.AddDays(Convert.ToDouble(PrvExpireDate));
                    }

                    // The order is built with ID 0. TransactionID and SequenceID are read back
                    // only after Add, so Add must run before they are used.
                    Order order = new Order(0, DateTime.Now, pLibDate, dateExpire, pOrderStatus);
                    order.ProviderID = pPrvId;
                    order.COM_ID = pComId;
                    order.ROM_ADMINTAX = pAdminTaxRecharge;
                    Add(order, pRegUser, pTransaction, DateTime.MinValue);
                    transactionId = order.TransactionID;
                    sequenceId = order.SequenceID;
                }
                else
                {
                    // When several headers match, the keys of the first returned row are used.
                    transactionId = Convert.ToDecimal(orderTable.Rows[0][TableDefinitions.RechargeOrderMtTd._ROM_TRANID.Name].ToString());
                    sequenceId = Convert.ToDecimal(orderTable.Rows[0][TableDefinitions.RechargeOrderMtTd._ROM_SEQNBR.Name].ToString());
                }

                DataFieldCollection collectionDetail = new DataFieldCollection();
                collectionDetail.Add(TableDefinitions.RechargeOrderDtTd._ROM_TRANID, transactionId);
                collectionDetail.Add(TableDefinitions.RechargeOrderDtTd._ROM_SEQNBR, sequenceId);
                collectionDetail.Add(TableDefinitions.RechargeOrderDtTd._PRV_ID, pPrvId);
                collectionDetail.Add(TableDefinitions.RechargeOrderDtTd._RI_ID, pRiId);
                collectionDetail.Add(TableDefinitions.RechargeOrderDtTd._ROD_AMOUNT, pRodAmount);
                // Credits are the amount times 100, so 12.50 gives 1250.
                collectionDetail.Add(TableDefinitions.RechargeOrderDtTd._ROD_CREDITS, pRodAmount * 100);
                collectionDetail.Add(TableDefinitions.RechargeOrderDtTd._ROD_STATUS, Convert.ToChar(TableDefinitions.RechargeOrderDtTd.RodStatus.NewOrder));
                collectionDetail.Add(TableDefinitions.RechargeOrderDtTd._ROD_RECTYPE, "N");
                collectionDetail.Add(TableDefinitions.RechargeOrderDtTd._RDT_ID, pRdtId);
                collectionDetail.Add(TableDefinitions.RechargeOrderDtTd._APP_ID, pAppId);
                collectionDetail.Add(TableDefinitions.RechargeOrderDtTd._APP_ISS_ID, pAppIssId);

                // The insert result is wrapped as a child so that IsValid reflects it. An invalid
                // insert logs the full trace and throws with that trace as the message.
                OperationResult result = new OperationResult();
                result.ChildOperationResults.Add(RechargeOrderDtDo.Insert(pTransaction, collectionDetail));
                if (!result.IsValid)
                {
                    pLogRunningServicesExec.AddErrorMessage("0", "0", DateTime.Now.ToString(), "Erro ao incluir detalhe de recarga inicial: " + result.GetFullTrace());
                    throw new Exception(result.GetFullTrace());
                }
            }
            catch (Exception exc)
            {
                // Every failure, including the invalid-insert exception above, is logged again
                // here and then rethrown to the caller.
                pLogRunningServicesExec.AddLogMessage("Exceção ao incluir recarga inicial: " + exc.Message);
                throw exc;
            }
        }

        /// <summary>
        /// Retorna a data do pagamento
        /// </summary>
        public DateTime GetPaymentDate(decimal pRomReceiptNbr)
        {
            // A billet payment date later than MinValue wins. Otherwise the order is looked up by
            // receipt number with status Pay, then with status PayRelease, and that row's
            // ROM_REGDATE is returned. MinValue is returned when neither query finds a row.
            DateTime ret = DateTime.MinValue;

            if (Billet != null && (Billet.SP_DTPAYMENT > DateTime.MinValue))
            {
                //Pega a data do pagamento do boleto
                ret = Billet.SP_DTPAYMENT;
            }
            else
            {
                SelectCommand cmd = new SelectCommand(gQUERYCONSTRUCTORECEIPTSTATUS);

                cmd.Fields.Add("ROM_RECEIPTNBR", pRomReceiptNbr);
                cmd.Fields.Add("ROM_STATUS", Convert.ToChar(OrderStatusType.Pay));
                DataRow row1 = cmd.ReturnDataRow(DataBase.Instance.CreateDatabase());
                if (row1 == null)
                {
                    // The fields are cleared and re-added so the second query binds the PayRelease
                    // status instead of holding two ROM_STATUS entries.
                    cmd.Fields.Clear();
                    cmd.Fields.Add("ROM_RECEIPTNBR", pRomReceiptNbr);
                    cmd.Fields.Add("ROM_STATUS", Convert.ToChar(OrderStatusType.PayRelease));
                    row1 = cmd.ReturnDataRow(DataBase.Instance.CreateDatabase());
                }

                if (row1 != null)
                {
                    ret = Convert.ToDateTime(row1["ROM_REGDATE"]);
                }
            }

            return ret;
        }
        /// <summary>
        /// Rows come newest first and each match overwrites ret, so the last match in that order
        /// wins, which is the oldest credit ("C"). For example, with credits on days 3 and 1, day 1
        /// is returned. Debits ("D") are consulted only when no credit set a date, and the result
        /// is MinValue when there are no rows.
        /// </summary>
        public DateTime GetPaymentDateByProviderAccount(decimal pPRV_ID, decimal pROM_TRANID)
        {
            DateTime ret = DateTime.MinValue;
            try
            {
                Base.ReturnData.List_Data_Parameters param = new Base.ReturnData.List_Data_Parameters();
                param.Add("PRV_ID", pPRV_ID);
                param.Add("RPAD_ROMTRANID", pROM_TRANID);

                DataTable Dt = Base.ReturnData.ReturnDataTable(@"SELECT RPAD_ROMTRANID, RPAD_DC, RPAD_AMOUNT, RPAD_DATE
			                                        FROM RECHARGEPROVIDERACCOUNTDT 
                                                        LEFT JOIN RECHARGEORDERMT 
                                                            ON RECHARGEPROVIDERACCOUNTDT.RPAD_ROMTRANID = RECHARGEORDERMT.ROM_TRANID
                                                                AND RECHARGEORDERMT.PRV_ID = RECHARGEPROVIDERACCOUNTDT.PRV_ID
                                                                AND RECHARGEORDERMT.ROM_RECSTAT = 'A'
                                                    WHERE RECHARGEPROVIDERACCOUNTDT.PRV_ID = >>PRV_ID 
                                                        AND RPAD_ROMTRANID = >>RPAD_ROMTRANID 
                                                    ORDER BY RPAD_DATE DESC,RPAD_TRANID DESC", param);

                foreach (DataRow row in Dt.Rows)
                {
                    if (row["RPAD_DC"].ToString() == "C")
                        ret = Convert.ToDateTime(row["RPAD_DATE"]);
                }

                if (ret == DateTime.MinValue)
                {
                    foreach (DataRow row in Dt.Rows)
                    {
                        if (row["RPAD_DC"].ToString() == "D")
                            ret = Convert.ToDateTime(row["RPAD_DATE"]);
                    }
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            return ret;
        }

        public DataTable GetOrderItensWithoutCard(decimal pPRV_ID, decimal p_ROM_TRANID, decimal pROM_SEQNBR, Transaction pTransaction)
        {
            DataTable result = null;
            SelectCommand cmd = new SelectCommand(gGetOrderItensWithoutCard);

            // The three keys are bound as Integer items. The query runs on pTransaction when one
            // is given, and otherwise on a new database.
            cmd.Fields.Add("PRV_ID", pPRV_ID, ItemType.Integer);
            cmd.Fields.Add("ROM_TRANID", p_ROM_TRANID, ItemType.Integer);
            cmd.Fields.Add("ROM_SEQNBR", pROM_SEQNBR, ItemType.Integer);


            if (pTransaction == null)
                result = cmd.ReturnData(DataBase.Instance.CreateDatabase());
            else
                result = cmd.ReturnData(pTransaction);

            return result;
        }

        /// <summary>
        /// Retorna os dados de recarga através dos filtros de pesquisa.
        /// </summary>
        public static Data GetOrders(string pPRV_ID, string pROM_RECEIPTNBR, string pPM_CODE, string pROM_STATUS, int pPage, int pNumberOfRegisters)
        {
            // Builds the release listing from optional filters, where empty or "-1" means the
            // filter is not applied. Provider and receipt filters are appended to the query, and
            // their values are bound as >> parameters through the FieldList.
            string PRV_ID = string.Empty;
            string ROM_RECEIPTNBR = string.Empty;
            string PM_CODE = string.Empty;
            string SELECT = gQUERYORDERFORRELEASELIST;

            FieldList fields = new FieldList();

            // Ajusta a lista de articulos pelo provedor
            if (!string.IsNullOrEmpty(pPRV_ID) && pPRV_ID != "-1")
            {
                PRV_ID = " AND ROM." + TableDefinitions.RechargeOrderMtTd._PRV_ID.Name + " = >>" + TableDefinitions.RechargeOrderMtTd._PRV_ID.Name;
                SELECT += PRV_ID;
                fields.Add(TableDefinitions.RechargeOrderMtTd._PRV_ID.Name, pPRV_ID);
            }

            if (!string.IsNullOrEmpty(pROM_RECEIPTNBR) && pROM_RECEIPTNBR != "-1")
            {
                ROM_RECEIPTNBR = " AND ROM." + TableDefinitions.RechargeOrderMtTd._ROM_RECEIPTNBR.Name + " = >>" + TableDefinitions.RechargeOrderMtTd._ROM_RECEIPTNBR.Name;
                SELECT += ROM_RECEIPTNBR;
                fields.Add(TableDefinitions.RechargeOrderMtTd._ROM_RECEIPTNBR.Name, pROM_RECEIPTNBR);
            }

            if (!string.IsNullOrEmpty(pPM_CODE) && pPM_CODE != "-1")
            {
                // The payment method condition is not appended here. It is substituted at the {0}
                // placeholder of the base query by the string.Format call below, and the empty
                // string fills {0} when there is no filter.
                PM_CODE = " AND RPPD.PM_CODE = >>PM_CODE";
                fields.Add("PM_CODE", pPM_CODE);
            }

            // SPs de status do pedido 
            /* Verifica se liberará só os em aberto, ou todos os status */
            if (Settings.ReturnSPValue("RELEASEORDERNOTPAID") != "1")
            {
                // Caso a SP seja diferente de 1, exibe apenas os pedidos PAGOS                
                SELECT += " AND ROM.ROM_STATUS = 'P'";
            }

            else
            {
                // RELEASEORDERNOTPAID is "1" here. An explicit status is bound as a parameter, and
                // otherwise orders with status N or P are listed.
                if (!string.IsNullOrEmpty(pROM_STATUS) && pROM_STATUS != "-1")
                {
                    SELECT = SELECT + " AND ROM.ROM_STATUS = >>ROM_STATUS";
                    fields.Add("ROM_STATUS", pROM_STATUS);
                }
                else
                    SELECT += " AND ROM.ROM_STATUS IN('N','P')";
            }
            // Runs after the status conditions are appended, so the query text passed to Format
            // holds those conditions as well as the base query.
            SELECT = string.Format(SELECT, PM_CODE);
            SELECT += @" ORDER BY ROM.PRV_ID ASC,
                                                   ROM.ROM_TRANID ASC,
                                                   ROM.ROM_RECEIPTNBR DESC";

            SelectCommand cmd = new SelectCommand(SELECT);
            cmd.Fields = fields;

            // Returns only the requested page of pNumberOfRegisters rows, ordered by provider,
            // then transaction, then receipt number descending.
            return cmd.ReturnData(DataBase.Instance.CreateDatabase(), pPage, pNumberOfRegisters);
        }

        /// <summary>
        /// Retorna os dados de recarga através dos filtros de pesquisa.
        /// </summary>
        public static Data GetOrders(string pPRV_ID, string pROM_RECEIPTNBR, string pPM_CODE, string pROM_STATUS, int pPage, int pNumberOfRegisters, out string pConditions)
        {

            // Uses the same filters as the parameterised overload, but writes the values into the
            // SQL text as literals. The WHERE fragment is returned through pConditions so the
            // caller can reuse exactly the same conditions. Here the payment method condition is
            // appended with the others instead of being formatted into the base query.
            string PRV_ID = string.Empty;
            string ROM_RECEIPTNBR = string.Empty;
            string PM_CODE = string.Empty;
            pConditions = string.Empty;
            string SELECT = gQUERYORDERFORRELEASELIST;

            // Ajusta a lista de articulos pelo provedor
            if (!string.IsNullOrEmpty(pPRV_ID) && pPRV_ID != "-1")
                pConditions = " AND ROM." + TableDefinitions.RechargeOrderMtTd._PRV_ID.Name + " = " + ToNumericLiteral(pPRV_ID);

            if (!string.IsNullOrEmpty(pROM_RECEIPTNBR) && pROM_RECEIPTNBR != "-1")
                pConditions = pConditions + " AND ROM." + TableDefinitions.RechargeOrderMtTd._ROM_RECEIPTNBR.Name + " = " + ToNumericLiteral(pROM_RECEIPTNBR);

            if (!string.IsNullOrEmpty(pPM_CODE) && pPM_CODE != "-1")
                pConditions = pConditions + " AND RPPD.PM_CODE = " + ToNumericLiteral(pPM_CODE);

            // SPs de status do pedido 
            /* Verifica se liberará só os em aberto, ou todos os status */
            if (Settings.ReturnSPValue("RELEASEORDERNOTPAID") != "1")
            {
                // Caso a SP seja diferente de 1, exibe apenas os pedidos PAGOS                
                pConditions = pConditions + " AND ROM.ROM_STATUS = 'P'";
            }

            else
            {
                // Single quotes in the status are doubled, so O'K becomes 'O''K' in the SQL text.
                if (!string.IsNullOrEmpty(pROM_STATUS) && pROM_STATUS != "-1")
                    pConditions = pConditions + " AND ROM.ROM_STATUS = '" + pROM_STATUS.Replace("'", "''") + "'";
                else
                    pConditions = pConditions + " AND ROM.ROM_STATUS IN('N','P')";
            }

            SELECT += pConditions;
            SELECT += @" ORDER BY ROM.PRV_ID ASC,
                                                   ROM.ROM_TRANID ASC,
                                                   ROM.ROM_RECEIPTNBR DESC";

            SelectCommand cmd = new SelectCommand(SELECT);
            return cmd.ReturnData(DataBase.Instance.CreateDatabase(), pPage, pNumberOfRegisters);
        }

        /// <summary>
        /// Parses with invariant culture and NumberStyles.Number, which allows a sign, thousands
        /// separators, a decimal point and surrounding spaces. It then re-emits the number in
        /// invariant form, so " 1,234.50 " becomes "1234.50", because decimal keeps its scale. Any
        /// other text throws.
        /// </summary>
        private static string ToNumericLiteral(string value)
        {
            decimal number = decimal.Parse(value, NumberStyles.Number, CultureInfo.InvariantCulture);
            return number.ToString(CultureInfo.InvariantCulture);
        }


    }

}
