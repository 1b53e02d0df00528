/*
 * Manages order headers in ORDERMT and the recharge and card sub-orders linked to them through
 * ORDERDETAIL rows. Add builds a card order, its lines, the header and the link row, and can add a
 * bank slip numbered from NOSSONUMERO. Pay settles one returned bank line against an order by
 * comparing amounts in cents, moves user and provider balances, and hands each recharge and card
 * sub-order to that class's own Pay. Release, MakeInconsistent and Cancel read the same detail
 * rows to push a status down to each sub-order, and they also set the header. Methods that take a
 * Transaction leave commit and rollback to the caller, while the transaction-less Release, Cancel
 * and the list-based Add open and finish their own. The public static lookups, except
 * GetProviderBank, return failures inside an OperationResult instead of throwing.
 */
using System;
using System.Collections.Generic;
using CYREVIA.Mercury.Library.Class;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Framework.DataBase;
using System.Data.OracleClient;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.QueryDictionaries;
using System.Data;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using System.Data.OleDb;
using ItemType = CYREVIA.Framework.DataBase.ItemType;
using Object = System.Object;



namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Declares no instance fields, only query constants and a nested enum. Every method works from
    /// its parameters and the database, so one instance can be reused across orders.
    /// </summary>
    public sealed class OrderMt : Base.Object
    {
        /// <summary>
        /// Reads the header columns that Pay, Release and MakeInconsistent rely on (status, value,
        /// discount, admin tax, user and provider). The &gt;&gt;OD_ID placeholder is bound by the
        /// name "OD_ID" in RowById, so the two spellings must stay the same.
        /// </summary>
        private const string gQUERYORDERBYID = @"SELECT 
                                                    OD_ID, 
                                                    PRV_ID, 
                                                    USR_ID,
                                                    OD_DATE,
                                                    OD_VALUE,
                                                    OD_LIBDATE,
                                                    OD_PAYDATE,
                                                    OD_ADMINTAX,
                                                    OD_STATUS,
                                                    OD_REGDATE, 
                                                    OD_REGUSER,
                                                    OD_DISCOUNTVALUE
												 FROM 
                                                    ORDERMT
												 WHERE 
                                                        OD_ID = >>OD_ID                                                     
                                                 ";

        /// <summary>
        /// Uses FROM DUAL so the outer select yields exactly one row even when neither subquery
        /// finds anything. Each scalar subquery must match at most one order, because Oracle
        /// rejects a scalar subquery that returns several rows. Only recharges with ROM_RECSTAT 'A'
        /// count.
        /// </summary>
        private const string gRowByRomTranId = @"
                                                SELECT (SELECT OD.OD_ID
                                                          FROM RECHARGEORDERMT ROM
                                                         INNER JOIN CARDORDERMT COM
                                                            ON COM.COM_ID = ROM.COM_ID
                                                         INNER JOIN ORDERDETAIL ODDT
                                                            ON ODDT.ODDT_ORDER_ID = COM.COM_ID
                                                           AND ODDT.ODT_ID = 2
                                                         INNER JOIN ORDERMT OD
                                                            ON OD.OD_ID = ODDT.OD_ID
                                                           AND OD.PRV_ID = ROM.PRV_ID
                                                         WHERE ROM.ROM_RECSTAT = 'A'
                                                           AND ROM.PRV_ID = >>PRV_ID
                                                           AND ROM.ROM_TRANID = >>ROM_TRANID) COMT_ODID,      
                                                       (SELECT OD.OD_ID
                                                          FROM RECHARGEORDERMT ROM
                                                         INNER JOIN ORDERDETAIL ODDT
                                                            ON ODDT.ODDT_ORDER_ID = ROM.ROM_TRANID
                                                           AND ODDT.ODT_ID = 1
                                                         INNER JOIN ORDERMT OD
                                                            ON OD.OD_ID = ODDT.OD_ID
                                                           AND OD.PRV_ID = ROM.PRV_ID
                                                         WHERE ROM.ROM_RECSTAT = 'A'
                                                           AND ROM.PRV_ID = >>PRV_ID
                                                           AND ROM.ROM_TRANID = >>ROM_TRANID) RECMT_ODID
                                                  FROM DUAL                                                     
                                                 ";

        /// <summary>
        /// The char values are what OD_STATUS stores, so Convert.ToChar on a member gives the
        /// column value, e.g. Inconsistent gives 'I'.
        /// </summary>
        public enum OrderStatus
        {
            /// <summary>
            /// Each Description holds the Portuguese display label for the status. The label does
            /// not affect the stored char.
            /// </summary>
            [System.ComponentModel.Description("Novo")]
            New = 'N',

            /// <summary>
            /// Released is stored as 'Q'. That is one of the two status chars for which Update
            /// writes OD_LIBDATE.
            /// </summary>
            [System.ComponentModel.Description("Liberado")]
            Released='Q',

            /// <summary>
            /// Deleted 'D' is also the literal that Cancel writes into OD_STATUS directly.
            /// </summary>
            [System.ComponentModel.Description("Excluído")]
            Deleted='D',

            /// <summary>
            /// Pay checks for 'P' as a literal rather than through this member. Changing the char
            /// here would not change that check.
            /// </summary>
            [System.ComponentModel.Description("Pago")]
            Paid='P',

            /// <summary>
            /// MakeInconsistent converts this member to its char, 'I', for the header update.
            /// </summary>
            [System.ComponentModel.Description("Inconsistente")]
            Inconsistent='I',

        };
        /// <summary>
        /// Returns one row per ORDERDETAIL line of the order, each carrying the header's PRV_ID.
        /// Cancel needs that PRV_ID to locate a recharge, because the detail row does not hold it.
        /// </summary>
        private const string gCancelOrderMT = @"SELECT
                                                    OD.PRV_ID, ODDT.ODDT_ORDER_ID, ODDT.ODT_ID
                                                FROM
                                                    ORDERMT OD INNER JOIN ORDERDETAIL ODDT ON OD.OD_ID = ODDT.OD_ID
                                                WHERE
                                                    OD.OD_ID = >>OD_ID";

        /// <summary>
        /// Returns every sequence row of one recharge. The query has no ORDER BY, so the row order
        /// is whatever the database returns.
        /// </summary>
        private const string gCancelRechargeOrderMT = @"SELECT
                                                            PRV_ID, ROM_TRANID, ROM_SEQNBR
                                                        FROM
                                                            RECHARGEORDERMT
                                                        WHERE
                                                            PRV_ID = >>PRV_ID AND
                                                            ROM_TRANID = >>ROM_TRANID";
        /// <summary>
        /// If an order has several scheduled payments, the outer join returns one row for each of
        /// them.
        /// </summary>
        private const string gOrderReceipt = @"SELECT
                                                   od.od_id, od.od_date, od.od_admintax, od.prv_id, od.od_value, sp.sp_valorboleto, sp.sp_dtpayment
                                               FROM
                                                   (ordermt od LEFT OUTER JOIN scheduledpayments sp ON od.od_id = sp.od_id)
                                               WHERE
                                                   od.od_id = >>OD_ID";

        /// <summary>
        /// MAX gives a single row holding NULL when no slip exists for that bank and NN_ID pair.
        /// Add turns that NULL into 0.
        /// </summary>
        private const string gQUERYCHECKMAXNN = "SELECT MAX(SP_NN) FROM SCHEDULEDPAYMENTS WHERE BK_ID = >>BK_ID AND NN_ID = >>NN_ID";

        /// <summary>
        /// Advances the stored counter by one inside the database. Add runs it before reading the
        /// counter back, so the value read is already the next number.
        /// </summary>
        private const string gQUERYUPDATENN = "UPDATE NOSSONUMERO SET NN_SEQVALUE = NN_SEQVALUE+1  WHERE NN_STATUS='A' AND NN_ID = >>NN_ID AND BK_ID = >>BK_ID";
        /// <summary>
        /// Fetches the full active NOSSONUMERO row. Add needs its range columns and CED_CARTEIRA to
        /// open a new range.
        /// </summary>
        private const string gQUERYGETNN = "SELECT * FROM NOSSONUMERO WHERE NN_STATUS='A' AND NN_ID =>>NN_ID AND BK_ID = >>BK_ID";

        /// <summary>
        /// Filters only on bank and active status, not on NN_ID. Add reads the result as a scalar,
        /// so it gets the first column of the first matching row.
        /// </summary>
        private const string gQUERYGETNND = "SELECT NN_SEQVALUE FROM NOSSONUMERO WHERE BK_ID = >>BK_ID AND NN_STATUS= 'A'";

        /// <summary>
        /// Does nothing, since the class holds no state to initialise.
        /// </summary>
        public OrderMt()
        {}


        /// <summary>
        /// Reads one ORDERMT row by OD_ID; wraps any failure with the table name.
        /// </summary>
        public DataRow RowById(decimal pOdId)
        {
            // Any failure, whether in building the command or in the query, is rethrown wrapped.
            // The inner exception keeps the database error.
            try
            {
                // The command carries the SQL text. The placeholder is bound through Fields just
                // below.
                SelectCommand qSelect = new SelectCommand(gQUERYORDERBYID);
                qSelect.Fields.Add("OD_ID", pOdId);

                // Reads through a database object created for this call rather than through any
                // caller transaction.
                return qSelect.ReturnDataRow(DataBase.Instance.CreateDatabase());  
            }
            catch (Exception e)
            {
                throw new Exception("Erro ao retornar registro da tabela ORDERMT", e);
            }
        }

        /// <summary>
        /// Always returns one row from DUAL. COMT_ODID is the order reached through the recharge's
        /// card order (detail type 2), RECMT_ODID the order holding the recharge directly (detail
        /// type 1); either is null when no active recharge matches.
        /// </summary>
        public DataRow RowByRomTranId(decimal pPrvId,decimal pRomTranId)
        {
            // Failures are wrapped with the ORDERMT message, the same as in RowById.
            try
            {
                SelectCommand qSelect = new SelectCommand(gRowByRomTranId);

                // PRV_ID and ROM_TRANID each appear in both subqueries. Both are bound here under
                // the placeholder names used in the SQL.
                qSelect.Fields.Add("PRV_ID", pPrvId);
                qSelect.Fields.Add("ROM_TRANID", pRomTranId);                

                // The caller must test both COMT_ODID and RECMT_ODID for DBNull before converting
                // either one.
                return qSelect.ReturnDataRow(DataBase.Instance.CreateDatabase());
            }
            catch (Exception e)
            {
                throw new Exception("Erro ao retornar registro da tabela ORDERMT", e);
            }
        }

        /// <summary>
        /// Settles one bank-slip payment against an order; pPayAmount is in cents, while order
        /// columns and user-account moves are in currency units. Returns true when already paid or
        /// paid in full and false for a wrong status or an underpayment. pInconsistencyType is both
        /// read and written: later steps branch on it, so a value set by the caller also counts.
        /// Nothing is committed here; the caller's transaction owns every write.
        /// </summary>
        public bool Pay(Transaction pTransaction, decimal pOdId, decimal pPayAmount, string pPdCode, string pPmCode, string pRppdData,
                        ref ScheduledPayments.InconsistencyType pInconsistencyType, ScheduledPayments pScheduledPayments, DataRow pRowSp,
                        RunningServicesExec pRunningServExec, int? pSequence, int? pItemIndex, string pRegUser, CNAB400File.CNAB400Line pBankLine,
                        decimal? pBankId, bool pUpdateCredit)
        {
            // Stays true on every path that reaches the end. Only the two early-return failure
            // branches set it to false.
            bool vReturn = true;

            DateTime qReleaseDate;

            string vTextLog;
            decimal vOrderValueToTest;
            DataRow qRowOderMt;
            DataTable qTableOrderDetail;
            OrderDetail qOrderDetail;
            CardOrderStatus qCardOrderStatus;
            RechargeOrderMt pRechargeOrderMt;
            CardOrdermt pCardOrdermt;
            // Handles the user-side balance moves. The provider side goes through qAccountMt,
            // which is created after the order row is read.
            UserAccountMt pUserAccountMt = new UserAccountMt();

            try
            {
                // Set here but not read anywhere below.
                bool vRelease = true;

                // A missing logger is replaced by a local one, so log calls never hit null.
                // Messages written to that local logger are not seen by the caller.
                if (pRunningServExec == null)
                    pRunningServExec = new RunningServicesExec();

                // pSequence and pItemIndex are nullable value types passed by value. The
                // increments below only number this call's own log messages and do not flow back
                // to the caller.
                if (!pSequence.HasValue)
                    pSequence = 0;

                if (!pItemIndex.HasValue)
                    pItemIndex = 0;

                pRechargeOrderMt = new RechargeOrderMt();
                pCardOrdermt = new CardOrdermt();
                // The header row and its detail rows are read once, at the start. Every later
                // decision uses these snapshots, not fresh reads.
                qRowOderMt = RowById(pOdId);
                qOrderDetail = new OrderDetail();
                qTableOrderDetail = qOrderDetail.ListByOdId(pOdId);
                // The provider account is keyed on the order's PRV_ID. All provider credits and
                // the debit below go through this one object.
                RechargeProviderAccountMt qAccountMt = new RechargeProviderAccountMt(Convert.ToDecimal(qRowOderMt["PRV_ID"]));

                #region [ Verifica Se a Ordem Está Paga => Apenas Atualiza a Forma de Pagamento ]
                // An order already paid is not settled again: only its payment method is updated
                // and true is returned, so a repeated bank line does not credit twice.
                if (Convert.ToChar(qRowOderMt["OD_STATUS"]) == 'P')
                {
                    // The message is logged under the next sequence number and a one-based item
                    // index: item index 0 is logged as "1".
                    vTextLog = string.Format("Pedido {0} está com status '{1}'. Forma de pagamento será atualizada.", qRowOderMt["OD_ID"].ToString(), qRowOderMt["OD_STATUS"].ToString());
                    pSequence = (pSequence + 1);
                    pRunningServExec.AddLogMessage(pSequence.ToString(), (pItemIndex + 1).ToString(), DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), vTextLog, pRegUser);

                    // Records the payment method from pPmCode against the order. No balance is
                    // moved on this path.
                    qAccountMt.UpdatePMCodeByOdId(Convert.ToDecimal(qRowOderMt["OD_ID"]), Convert.ToDecimal(pPmCode), pTransaction);

                    vReturn = true;

                    return vReturn;
                }
                #endregion

                // Provider movements are dated now by default. A setting further down can replace
                // this with the bank payment date.
                qReleaseDate = DateTime.Now;

                // Any status other than new ('N') or paid ('P') cannot be settled; the money is
                // still credited to the user and provider accounts so it is not lost, and false is
                // returned.
                if (Convert.ToChar(qRowOderMt["OD_STATUS"]) != 'N')
                {
                    #region [ Credita o Saldo ]
                    // DBNull.ToString() returns an empty string, so an order without a user skips
                    // the user credit and only the provider is credited.
                    if (!String.IsNullOrEmpty(qRowOderMt["USR_ID"].ToString()))
                    {
                        // pPayAmount is in cents and the user account in currency units, so 5000
                        // is credited as 50.
                        pUserAccountMt.Credit(pTransaction, Convert.ToDecimal(qRowOderMt["USR_ID"]), (pPayAmount / 100), Convert.ToDecimal(qRowOderMt["PRV_ID"]), Convert.ToDecimal(qRowOderMt["OD_ID"]), pRegUser);
                    }

                    // The provider credit receives the amount still in cents, together with
                    // pRppdData as its text.
                    qAccountMt.Credit(pPayAmount, pRegUser, Convert.ToDecimal(pPmCode), Convert.ToDecimal(pPdCode), pRppdData, null, pOdId, qReleaseDate);
                    #endregion

                    vTextLog = string.Format("Pedido {0} não pode ser pago e/ou liberado, pois possui status = '{1}'", qRowOderMt["OD_ID"].ToString(), qRowOderMt["OD_STATUS"].ToString());

                    pSequence = (pSequence + 1);
                    pRunningServExec.AddErrorMessage(pSequence.ToString(), (pItemIndex + 1).ToString(), DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), vTextLog, pRegUser);
                    // Because the parameter is passed by ref, the caller sees InvalidOrderStatus
                    // after the false return.
                    pInconsistencyType = ScheduledPayments.InconsistencyType.InvalidOrderStatus;

                    vReturn = false;

                    return vReturn;
                }

                // Expected total in currency units: value minus discount plus admin tax, plus the
                // slip fee and service fee when a slip row is given. Example: 50 − 5 + 2 + 3 + 0 =
                // 50.
                if (pRowSp != null)
                    vOrderValueToTest = Convert.ToDecimal(qRowOderMt["OD_VALUE"]) - qRowOderMt["OD_DISCOUNTVALUE"].DBToDecimal() + Convert.ToDecimal(qRowOderMt["OD_ADMINTAX"]) + Convert.ToDecimal(pRowSp["SP_VALORBOLETO"]) + pRowSp["SP_SERVICEFEE"].DBToDecimal();
                else
                    vOrderValueToTest = Convert.ToDecimal(qRowOderMt["OD_VALUE"]) - qRowOderMt["OD_DISCOUNTVALUE"].DBToDecimal() + Convert.ToDecimal(qRowOderMt["OD_ADMINTAX"]);

                // Converted to cents to match pPayAmount, so the 50 above becomes 5000.
                vOrderValueToTest = vOrderValueToTest * 100;

                // Underpayment: the order and its items become inconsistent, the whole amount paid
                // is credited as balance instead of settling, and false is returned before any
                // item is paid.
                if (pPayAmount < vOrderValueToTest)
                {
                    // Runs before the credits. pRowSp is passed on and must be non-null if the
                    // order has a recharge detail.
                    MakeInconsistent(pTransaction, Convert.ToDecimal(qRowOderMt["OD_ID"]), pRegUser, pRowSp);

                    // The caller reads this through the ref parameter. On this path the later slip
                    // update never runs, because the method returns first.
                    pInconsistencyType = ScheduledPayments.InconsistencyType.PaidValueLessThanValueOrder;

                    // pBankLine is dereferenced here without a null check, so an underpaid call
                    // must supply a bank line.
                    vTextLog = string.Format("Valor pago no boleto (nosso número = {0}) menor que o valor do pedido (OD_ID = {1}).", pBankLine.NossoNumero, qRowOderMt["OD_ID"].ToString());
                    pSequence = (pSequence + 1);
                    pRunningServExec.AddErrorMessage(pSequence.ToString(), (pItemIndex + 1).ToString(), DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), vTextLog, pRegUser);

                    // This is the same empty-USR_ID test as above. An anonymous order credits only
                    // the provider.
                    if (!String.IsNullOrEmpty(qRowOderMt["USR_ID"].ToString()))
                    {
                        pUserAccountMt.Credit(pTransaction, Convert.ToDecimal(qRowOderMt["USR_ID"]), (pPayAmount / 100), Convert.ToDecimal(qRowOderMt["PRV_ID"]), Convert.ToDecimal(qRowOderMt["OD_ID"]), pRegUser);
                    }

                    // The provider receives the full amount paid, in cents, and is not debited,
                    // since the order is left unsettled.
                    qAccountMt.Credit(pPayAmount, pRegUser, Convert.ToDecimal(pPmCode), Convert.ToDecimal(pPdCode), pRppdData, null, pOdId, qReleaseDate);

                    vReturn = false;

                    return vReturn;
                }
                else
                    if (!String.IsNullOrEmpty(qRowOderMt["USR_ID"].ToString()))
                    {
                        pUserAccountMt.Credit(pTransaction, Convert.ToDecimal(qRowOderMt["USR_ID"]), (vOrderValueToTest / 100), Convert.ToDecimal(qRowOderMt["PRV_ID"]), Convert.ToDecimal(qRowOderMt["OD_ID"]), pRegUser);
                        pUserAccountMt.Debit(pTransaction, Convert.ToDecimal(qRowOderMt["USR_ID"]), (vOrderValueToTest / 100), Convert.ToDecimal(qRowOderMt["PRV_ID"]), Convert.ToDecimal(qRowOderMt["OD_ID"]), pRegUser);
                    }

                // Surplus is credited to the user without an order id. Example: 5200 paid against
                // 5000 credits 2.00. Setting PaidValueMoreThanValueOrder also skips the provider
                // debit further down.
                if (pPayAmount > vOrderValueToTest && !String.IsNullOrEmpty(qRowOderMt["USR_ID"].ToString()))
                {
                    // Passing null as the order id books the surplus as free balance rather than
                    // against this order.
                    pUserAccountMt.Credit(pTransaction, Convert.ToDecimal(qRowOderMt["USR_ID"]), ((pPayAmount - vOrderValueToTest) / 100), Convert.ToDecimal(qRowOderMt["PRV_ID"]), null, pRegUser);

                    // This overwrites any value set by the caller. An overpayment on an order with
                    // no user does not set the flag, so the provider debit below still runs.
                    pInconsistencyType = ScheduledPayments.InconsistencyType.PaidValueMoreThanValueOrder;
                    vTextLog = string.Format("Foi gerado crédito para o usuário {0}, pois foi pago no boleto (nosso número = {1}) um valor maior que o valor do pedido (OD_ID = {2}).", qRowOderMt["USR_ID"].ToString(), pBankLine.NossoNumero, qRowOderMt["OD_ID"].ToString());
                    pSequence = (pSequence + 1);
                    pRunningServExec.AddErrorMessage(pSequence.ToString(), (pItemIndex + 1).ToString(), DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), vTextLog, pRegUser);
                }

                // Each detail row is one sub-order; recharge and card orders are paid by their own
                // classes, product orders have nothing to do here.
                foreach (DataRow qRowOderDetail in qTableOrderDetail.Rows)
                {
                    // ODT_ID is matched against DataBaseSequenceEnum values. A type matching none
                    // of the three branches is skipped without a log entry.
                    if (Convert.ToInt16(qRowOderDetail["ODT_ID"]) == (int)DataBaseSequenceEnum.RechargeOrder)
                    {
                        vTextLog = string.Format("Iniciando pagamento do pedido de recarga {0}", qRowOderDetail["ODDT_ORDER_ID"].ToString());

                        pSequence = (pSequence + 1);
                        pRunningServExec.AddLogMessage(pSequence.ToString(), (pItemIndex + 1).ToString(), DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), vTextLog, pRegUser);

                        // pInconsistencyType is passed by value. The recharge order sees the flag,
                        // for example PaidValueMoreThanValueOrder, but cannot change it for this
                        // method.
                        pRechargeOrderMt.Pay(pTransaction, Convert.ToDecimal(qRowOderDetail["ODDT_ORDER_ID"]), pRowSp, pRegUser, pInconsistencyType, Convert.ToDecimal(qRowOderMt["PRV_ID"]));
                    }
                    else
                        if (Convert.ToInt16(qRowOderDetail["ODT_ID"]) == (int)DataBaseSequenceEnum.CardOrder)
                        {
                            vTextLog = string.Format("Iniciando pagamento do pedido de cartão {0}", qRowOderDetail["ODDT_ORDER_ID"].ToString());

                            pSequence = (pSequence + 1);
                            pRunningServExec.AddLogMessage(pSequence.ToString(), (pItemIndex + 1).ToString(), DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), vTextLog, pRegUser);

                            // The card order gets the same slip row and inconsistency flag as the
                            // recharge branch, but it is not given the provider id.
                            pCardOrdermt.Pay(pTransaction, Convert.ToDecimal(qRowOderDetail["ODDT_ORDER_ID"]), pRegUser, pRowSp, pInconsistencyType);
                        }
                        else
                            if (Convert.ToInt16(qRowOderDetail["ODT_ID"]) == (int)DataBaseSequenceEnum.ProductOrder)
                            { }
                }

                // The slip is marked paid with the bank's payment and credit dates, except when
                // the inconsistency type already says underpaid.
                if (pScheduledPayments != null) // Atualiza SCHEDULEDPAYMENTS
                {
                    // The underpayment branch has already returned, so this case is only reached
                    // when the caller passed PaidValueLessThanValueOrder in.
                    if (pInconsistencyType == ScheduledPayments.InconsistencyType.PaidValueLessThanValueOrder)
                    {
                        vTextLog = "Não foi atualizada a data de pagamento do boleto, pois o valor pago é menor que o valor do pedido";
                        pSequence = (pSequence + 1);
                        pRunningServExec.AddLogMessage(pSequence.ToString(), (pItemIndex + 1).ToString(), DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), vTextLog, pRegUser);
                    }
                    else
                    {
                        // pBankLine is dereferenced here, so any call with a ScheduledPayments
                        // object must also supply the bank line.
                        vTextLog = "Atualizando como Boleto Pago: " + pBankLine.NossoNumero;
                        pSequence = (pSequence + 1);
                        pRunningServExec.AddLogMessage(pSequence.ToString(), (pItemIndex + 1).ToString(), DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), vTextLog, pRegUser);

                        FieldList qFields = new FieldList();
                        // Both dates come straight from the bank line. No other slip columns are
                        // changed by this update.
                        qFields.Add("SP_DTPAYMENT", pBankLine.DataPagamento);
                        qFields.Add("SP_DTCREDIT", pBankLine.DataCredito);
                        // The slip to update is identified by pOdId and the order's provider, with
                        // 0 as the second argument.
                        pScheduledPayments.Update(pTransaction, pOdId, 0, Convert.ToDecimal(qRowOderMt["PRV_ID"]),qFields);
                    }
                }

                // When this setting is "1" the provider movements use the bank payment date
                // instead of now; DateTime.MinValue means the line had no date and now is kept.
                if (Settings.ReturnSPValue("USEDAYPAYTORPADDATE") == "1") // Configuração para utilizar a Data de Pagamento do Boleto no RPPD
                {
                    #region [ Data de Pagamento ]

                    // A null bank line keeps now as the movement date.
                    if (pBankLine != null)
                    {
                        if (pBankLine.DataPagamento != DateTime.MinValue)
                            qReleaseDate = pBankLine.DataPagamento;
                    }
                    #endregion
                }

                // Credits go to the provider account in cents, the surplus first with its own
                // description, then the order total.
                if (pUpdateCredit)
                {
                    // For example, 5200 paid against 5000 first credits 200 cents as surplus with
                    // a text naming the order. The full 5000 is then credited with pRppdData.
                    if (pPayAmount > vOrderValueToTest)
                        qAccountMt.Credit((pPayAmount - vOrderValueToTest), pRegUser, Convert.ToDecimal(pPmCode), Convert.ToDecimal(pPdCode), "VL. PG A MAIOR. RET. BANC-REF. ORDER " + pOdId, null, pOdId, qReleaseDate);

                    qAccountMt.Credit(vOrderValueToTest, pRegUser, Convert.ToDecimal(pPmCode), Convert.ToDecimal(pPdCode), pRppdData, null, pOdId, qReleaseDate);
                }

                // The provider debit of the order total happens only when neither under- nor
                // overpayment was flagged.
                if (pInconsistencyType != ScheduledPayments.InconsistencyType.PaidValueLessThanValueOrder &&           // Caso Não Tenha Pago A Menos
                    pInconsistencyType != ScheduledPayments.InconsistencyType.PaidValueMoreThanValueOrder)
                {
                    // Debits the order total in cents on the provider account, dated with
                    // qReleaseDate. When pUpdateCredit is true this balances the credit above.
                    qAccountMt.Debit(pTransaction, vOrderValueToTest, pRegUser, Convert.ToDecimal(pPmCode), Convert.ToDecimal(pPdCode), pRppdData, null, pOdId, false, qReleaseDate);
                }

                // Slip action ReleasaOrder pays and releases in one step (release and pay dates
                // set); otherwise, or without a slip row, the order is only marked paid with a pay
                // date.
                if (pInconsistencyType != ScheduledPayments.InconsistencyType.PaidValueLessThanValueOrder)
                {
                    // Without a slip row there is no SP_ACTION to read, so the order is just
                    // marked paid.
                    if (pRowSp != null)
                    {
                        // An empty SP_ACTION counts as no release. A non-empty, non-numeric value
                        // makes Convert.ToInt16 throw.
                        if (!String.IsNullOrEmpty(pRowSp["SP_ACTION"].ToString()) && Convert.ToInt16(pRowSp["SP_ACTION"].ToString()) == (int)ScheduledPayments.ScheduledPaymentsAction.Release)
                        {
                            vTextLog = string.Format("Atualizando status do pedido {0} para Pago e Liberado.", qRowOderMt["OD_ID"].ToString());

                            pSequence = (pSequence + 1);
                            pRunningServExec.AddLogMessage(pSequence.ToString(), (pItemIndex + 1).ToString(), DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), vTextLog, pRegUser);
                            qCardOrderStatus = CardOrderStatus.ReleasedPay;
                        }
                        else
                        {
                            vTextLog = string.Format("Atualizando status do pedido {0} para Pago.", qRowOderMt["OD_ID"].ToString());

                            pSequence = (pSequence + 1);
                            pRunningServExec.AddLogMessage(pSequence.ToString(), (pItemIndex + 1).ToString(), DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), vTextLog, pRegUser);
                            qCardOrderStatus = CardOrderStatus.Pay;
                        }
                    }
                    else
                    {
                        qCardOrderStatus = CardOrderStatus.Pay;
                    }

                    // Released or ReleasedPay passes now as both release and pay date. Update
                    // writes the release date only if the status char is 'Q' or 'R'.
                    if (qCardOrderStatus == CardOrderStatus.Released || qCardOrderStatus == CardOrderStatus.ReleasedPay)
                        Update(pTransaction, Convert.ToDecimal(qRowOderMt["OD_ID"]), (char)qCardOrderStatus, DateTime.Now, DateTime.Now, pRegUser);
                    else
                        Update(pTransaction, Convert.ToDecimal(qRowOderMt["OD_ID"]), (char)qCardOrderStatus, null, DateTime.Now, pRegUser);
                }

            }
            catch (Exception e)
            {
                // Every failure reaches the caller, who owns the transaction and must roll it
                // back.
                throw e;
            }

            // Reaches the caller as true after a full settlement, including an overpaid one.
            return vReturn;
        }

        /// <summary>
        /// Runs Release in its own transaction: commit on success, rollback and rethrow on failure.
        /// </summary>
        public bool Release(decimal pOdId ,DateTime pReleaseDate, string pRegUser)
        {
            // Stays false only if the inner Release throws. Otherwise it carries the inner result.
            bool vReturn = false;

            // This overload owns its transaction. Callers who already hold one must call the
            // Transaction overload instead.
            Transaction pTransaction = new Transaction(DataBase.Instance.CreateDatabase());

            try
            {
                // The commit runs even when the inner call returns false. A false result therefore
                // still commits whatever it wrote.
                vReturn = Release(pTransaction, pOdId, pReleaseDate, pRegUser);

                pTransaction.Commit();
            }
            catch (Exception e)
            {
                // The transaction is rolled back before the exception is rethrown, so nothing from
                // a failed release is kept.
                if (pTransaction != null)
                    pTransaction.Rollback();

                throw e;
            }

            return vReturn;
        }

        /// <summary>
        /// Calls WADM_RELEASECARDORDER to set card order P_COM_ID to 'Q'. Parameters are added in
        /// declaration order, so index 1 is P_RESULT and index 2 is P_RESULT_MSG; reordering them
        /// breaks the result check. Any result other than "0", or any exception, becomes an error
        /// message in the returned result rather than a throw.
        /// </summary>
        public OperationResult CardOrderRelease(Transaction pTransaction, decimal P_COM_ID, string P_REGUSER)
        {
            // Starts with no error messages. Only a nonzero procedure result or an exception adds
            // one.
            OperationResult vReturn = new OperationResult();

            IDataParameter qParameter;
            SqlQuery qProcedure;
            List<IDataParameter> qParameters = new List<IDataParameter>();
            try
            {
                // The procedure runs inside the caller's transaction. This method neither commits
                // nor rolls back.
                qProcedure = new SqlQuery(pTransaction, "WADM_RELEASECARDORDER");
                // Each parameter is created by the database object and then cast to
                // OracleParameter. That cast requires the database to be the Oracle provider.
                qParameter = qProcedure.DataBase.CreateParameter(); 

                ((OracleParameter)qParameter).OracleType = OracleType.UInt32; 
                qParameter.ParameterName = "P_PROC_VERSION"; 
                qParameter.Direction = ParameterDirection.Input;
                // A fixed input value is sent with every call.
                qParameter.Value = 13001; 
                qParameters.Add(qParameter);

                qParameter = qProcedure.DataBase.CreateParameter();
                ((OracleParameter)qParameter).OracleType = OracleType.Int32;
                qParameter.ParameterName = "P_RESULT";
                // P_RESULT is an output. Its value is read after execution as a string and
                // compared with "0".
                qParameter.Direction = ParameterDirection.Output;
                qParameters.Add(qParameter);

                qParameter = qProcedure.DataBase.CreateParameter();
                ((OracleParameter)qParameter).OracleType = OracleType.VarChar;
                ((OracleParameter)qParameter).Size = 2000;
                qParameter.ParameterName = "P_RESULT_MSG";
                qParameter.Direction = ParameterDirection.Output;
                qParameters.Add(qParameter);

                qParameter = qProcedure.DataBase.CreateParameter();
                ((OracleParameter)qParameter).OracleType = OracleType.Number;
                qParameter.ParameterName = "P_COM_ID";
                qParameter.Direction = ParameterDirection.Input;
                // The card order id is sent as a Number.
                qParameter.Value = P_COM_ID;
                qParameters.Add(qParameter);

                qParameter = qProcedure.DataBase.CreateParameter();
                ((OracleParameter)qParameter).OracleType = OracleType.Char;
                ((OracleParameter)qParameter).Size = 1;
                qParameter.ParameterName = "P_COM_STATUS";
                qParameter.Direction = ParameterDirection.Input;
                qParameter.Value = 'Q';
                qParameters.Add(qParameter);

                qParameter = qProcedure.DataBase.CreateParameter();
                ((OracleParameter)qParameter).OracleType = OracleType.Number;
                qParameter.ParameterName = "P_RSR_ID";
                qParameter.Direction = ParameterDirection.Input;
                // No value is supplied for P_RSR_ID, so DBNull is sent explicitly.
                qParameter.Value = DBNull.Value;
                qParameters.Add(qParameter);

                qParameter = qProcedure.DataBase.CreateParameter();
                ((OracleParameter)qParameter).OracleType = OracleType.VarChar;
                ((OracleParameter)qParameter).Size = 50;
                qParameter.ParameterName = "P_REGUSER";
                qParameter.Direction = ParameterDirection.Input;
                qParameter.Value = P_REGUSER;
                qParameters.Add(qParameter);

                // AddRange keeps the list order, which is why the indexes checked below line up
                // with P_RESULT and P_RESULT_MSG.
                qProcedure.Parameters.AddRange(qParameters);
                qProcedure.ExecuteNonQueryProc();

                // If P_RESULT comes back DBNull, ToString() gives an empty string, which differs
                // from "0", so the message is recorded as an error.
                if (qProcedure.Parameters[1].Value.ToString() != "0")
                    vReturn.AddErrorMessage(qProcedure.Parameters[2].Value.ToString());
            }
            catch (Exception e)
            {
                // Only the exception message is kept, and the method returns normally.
                vReturn.AddErrorMessage(e.Message);
            }
            return vReturn;
        }

        /// <summary>
        /// Releases each recharge and card sub-order in detail order and stops at the first that
        /// reports false. The header is then set to ReleasedPay with pReleaseDate as its release
        /// date.
        /// </summary>
        public bool Release(Transaction pTransaction, decimal pOdId, DateTime pReleaseDate, string pRegUser)
        {
            // Stays true when there are no recharge or card details.
            bool vReturn = true;

            DataRow qRow;
            DataTable qTable;
            OrderDetail qOrderDetail;
            RechargeOrderMt pRechargeOrderMt;
            CardOrdermt pCardOrdermt;
            UserAccountMt pUserAccountMt;

            try
            {
                pRechargeOrderMt = new RechargeOrderMt();
                pCardOrdermt = new CardOrdermt();
                // The header row supplies PRV_ID, which the recharge release needs, and OD_ID for
                // the final update.
                qRow = RowById(pOdId);
                qOrderDetail = new OrderDetail();
                qTable = qOrderDetail.ListByOdId(pOdId);

                foreach (DataRow qRowOderDetail in qTable.Rows)
                {
                    if (Convert.ToInt16(qRowOderDetail["ODT_ID"]) == (int)DataBaseSequenceEnum.RechargeOrder)
                    {
                        // The recharge release receives the order's provider and pReleaseDate.
                        vReturn = pRechargeOrderMt.Release(pTransaction, Convert.ToDecimal(qRowOderDetail["ODDT_ORDER_ID"]), pRegUser, Convert.ToDecimal(qRow["PRV_ID"]), pReleaseDate);

                        // A false result stops the loop, so later details are not released.
                        if (vReturn == false)
                        {
                            break;
                        }
                    }
                    else
                        if (Convert.ToInt16(qRowOderDetail["ODT_ID"]) == (int)DataBaseSequenceEnum.CardOrder)
                        {
                            // The card release receives pReleaseDate and the user, but not the
                            // provider.
                            vReturn = pCardOrdermt.Release(pTransaction, Convert.ToDecimal(qRowOderDetail["ODDT_ORDER_ID"]), pReleaseDate, pRegUser);

                            if (vReturn == false)
                            {
                                break;
                            }
                        }
                        else
                            if (Convert.ToInt16(qRowOderDetail["ODT_ID"]) == (int)DataBaseSequenceEnum.ProductOrder)
                            { }
                }
                
                // Runs whether or not the loop stopped early. The caller learns the outcome only
                // from the returned value.
                Update(pTransaction, Convert.ToDecimal(qRow["OD_ID"]), Convert.ToChar(CardOrderStatus.ReleasedPay), pReleaseDate, null, pRegUser);
            }
            catch (Exception e)
            {
                // The caller's transaction is left as it is, so the caller decides whether to roll
                // back.
                throw e;
            }

            return vReturn;
        }

        /// <summary>
        /// Status-only update; release and pay dates are left untouched.
        /// </summary>
        public void Update(Transaction pTransaction, decimal pOD_ID, char pOD_STATUS, string pRegUser)
        {
            // Passing null for both dates leaves OD_LIBDATE and OD_PAYDATE as they were.
            Update(pTransaction, pOD_ID, pOD_STATUS, null, null, pRegUser);
        }
        /// <summary>
        /// Writes a status together with OD_REGDATE set to now and the user. Release and pay dates
        /// are written only under the rules below.
        /// </summary>
        public void Update(Transaction pTransaction, decimal pOD_ID, char pOD_STATUS, DateTime? pReleaseDate, DateTime? pPayDate, string pRegUser)
        {
            try
            {
                UpdateCommand qUppdate = new UpdateCommand("ORDERMT");
                // The status char is stored as a string item.
                qUppdate.Fields.Add("OD_STATUS", pOD_STATUS, ItemType.String);
                qUppdate.Fields.Add("OD_REGDATE", DateTime.Now, ItemType.Date);
                qUppdate.Fields.Add("OD_REGUSER", pRegUser, ItemType.String);

                // OD_LIBDATE is written only for statuses 'Q' or 'R', so a release date passed
                // with another status is ignored.
                if (pReleaseDate != null && (pOD_STATUS == 'Q' || pOD_STATUS == 'R'))
                    qUppdate.Fields.Add("OD_LIBDATE", pReleaseDate, ItemType.Date);

                // A null pay date leaves OD_PAYDATE as it was.
                if (pPayDate != null)
                    qUppdate.Fields.Add("OD_PAYDATE", pPayDate, ItemType.Date);

                // A single condition on OD_ID, so exactly the rows with that id are updated.
                qUppdate.Condition = "WHERE OD_ID = >>OD_ID";
                qUppdate.Conditions.Add("OD_ID", pOD_ID, ItemType.Number);
                qUppdate.Execute(pTransaction);
            }
            catch (Exception e)
            {
                // Wraps the failure with the table name. The transaction is left to the caller.
                throw new Exception("Erro ao atualizar registro da tabela ORDERMT", e);
            }
        }

        /// <summary>
        /// Marks the order and every recharge or card sub-order inconsistent. pSchedulePaymRow must
        /// be non-null when a recharge detail exists, since its PRV_ID is read for each recharge.
        /// </summary>
        public void MakeInconsistent(Transaction pTransaction, decimal pOD_ID, string pRegUser, DataRow pSchedulePaymRow)
        {
            try
            {
                decimal vOrderId;
                decimal vProviderId;
                decimal vTranId;
                decimal vSequence;
                List<DBItem> qItems;

                OrderDetail qOrderDetail = new OrderDetail();
                CardOrdermt pCardOrdermt = new CardOrdermt();
                Order pRechargeOrderMt;

                // The header row is read through RowById. Status changes below use pOD_ID
                // directly.
                DataRow qRow = RowById(pOD_ID);
                DataTable qTable = qOrderDetail.ListByOdId(pOD_ID);

                // The header is marked 'I' first, then each sub-order in detail order.
                Update(pTransaction, pOD_ID, Convert.ToChar(OrderMt.OrderStatus.Inconsistent), pRegUser);

                foreach (DataRow qOrderTable in qTable.Rows)
                {
                    if (Convert.ToInt16(qOrderTable["ODT_ID"]) == (int)DataBaseSequenceEnum.RechargeOrder)
                    {
                        // For a recharge the provider comes from the slip row, not from the order
                        // header.
                        vProviderId = Convert.ToDecimal(pSchedulePaymRow["PRV_ID"]);
                        vOrderId = Convert.ToDecimal(qOrderTable["ODDT_ORDER_ID"]);
                        vTranId = Convert.ToDecimal(pSchedulePaymRow["SP_VALORBOLETO"]);

                        qItems = new List<DBItem>();
                        qItems.Add(new DBItem("PRV_ID", vProviderId));
                        // These two items restrict the maximum below to this provider and
                        // recharge.
                        qItems.Add(new DBItem("ROM_TRANID", vOrderId));

                        // NextValue minus one is the current highest ROM_SEQNBR for this recharge,
                        // e.g. 4 − 1 = 3, so the latest sequence row is the one updated.
                        vSequence = DataBase.Max.NextValue("RECHARGEORDERMT", "ROM_SEQNBR", pTransaction, qItems) - 1;

                        // Loads the recharge at its latest sequence row through the caller's
                        // transaction.
                        pRechargeOrderMt = new Order(pTransaction, vProviderId, vOrderId, vSequence);
                        // Hands the caller's transaction to the order object as well.
                        pRechargeOrderMt.SetOuterTransaction(pTransaction);

                        // Sets the recharge row to Inconsistent, attributed to pRegUser.
                        Order.Update(pTransaction, pRechargeOrderMt, pRegUser, OrderStatusType.Inconsistent);
                    }
                    else
                        if (Convert.ToInt16(qOrderTable["ODT_ID"]) == (int)DataBaseSequenceEnum.CardOrder)
                        {
                            // Each card sub-order marks itself through its own MakeInconsistent in
                            // the same transaction.
                            pCardOrdermt.MakeInconsistent(pTransaction, Convert.ToDecimal(qOrderTable["ODDT_ORDER_ID"]), pRegUser);
                        }
                }
            }
            catch (Exception e)
            {
                // Nothing is rolled back here. The caller owns the transaction.
                throw e;
            }
        }

        /// <summary>
        /// Cancels the order and all its sub-orders in one transaction; on failure everything is
        /// rolled back and the exception is returned in the result, not thrown.
        /// </summary>
        public OperationResult Cancel(decimal pOD_ID, string pRegUser)
        {
            SqlQuery qQuery;
            UpdateCommand qUpdate;
            OperationResult qReturn = new OperationResult();
            // Opened before the try, so the catch can always roll it back.
            Transaction pTransaction = new Transaction(DataBase.Instance.CreateDatabase());

            try
            {
                // One row per detail line. The loop below cancels each sub-order before the detail
                // and header rows are changed.
                qQuery = new SqlQuery(pTransaction, gCancelOrderMT);
                qQuery.AddParameter("OD_ID", pOD_ID);
                DataTable qTable = qQuery.ExecuteDataTable();


                foreach (DataRow qRow in qTable.Rows)
                {
                    // A card order is cancelled by setting 'D' on its header and on all its detail
                    // lines.
                    if (Convert.ToInt16(qRow["ODT_ID"]) == (int)DataBaseSequenceEnum.CardOrder)     // Pedido de cartão
                    {
                        // The card order header gets 'D', the user and now as its registration
                        // date.
                        qUpdate = new UpdateCommand("CARDORDERMT");
                        qUpdate.Fields.Add("COM_STATUS", "D");
                        qUpdate.Fields.Add("COM_REGUSER", pRegUser);
                        qUpdate.Fields.Add("COM_REGDATE", DateTime.Now);
                        qUpdate.Condition = "WHERE COM_ID = <<COM_ID";
                        qUpdate.Conditions.Add("COM_ID", qRow["ODDT_ORDER_ID"].DBToDecimal());
                        qUpdate.Execute(pTransaction);

                        // Every line of the card order is set to 'D' by COM_ID in one update.
                        qUpdate = new UpdateCommand("CARDORDERDT");
                        qUpdate.Fields.Add("COD_STATUS", "D");
                        qUpdate.Fields.Add("COD_REGUSER", pRegUser);
                        qUpdate.Fields.Add("COD_REGDATE", DateTime.Now);
                        qUpdate.Condition = "WHERE COM_ID = <<COM_ID";
                        qUpdate.Conditions.Add("COM_ID", qRow["ODDT_ORDER_ID"].DBToDecimal());
                        qUpdate.Execute(pTransaction);
                    }
                    else
                        if (Convert.ToInt16(qRow["ODT_ID"]) == (int)OrderDetailTypeEnum.RechargeOrder)  // Pedido de recarga
                        {
                            // The recharge is looked up by the header's provider and the detail's
                            // order id.
                            qQuery = new SqlQuery(pTransaction, gCancelRechargeOrderMT);
                            qQuery.AddParameter("PRV_ID", qRow["PRV_ID"].DBToDecimal());
                            qQuery.AddParameter("ROM_TRANID", qRow["ODDT_ORDER_ID"].DBToDecimal());
                            DataTable qTableRecharge = qQuery.ExecuteDataTable();

                            // A recharge with no RECHARGEORDERMT row is skipped; otherwise only
                            // the first returned sequence row is set to Deleted.
                            if (qTableRecharge.Rows.Count > 0)
                            {
                                // The Order is built from that first row's provider, transaction
                                // id and sequence number.
                                Order qOrder = new Order(qTableRecharge.Rows[0]["PRV_ID"].DBToDecimal(), qTableRecharge.Rows[0]["ROM_TRANID"].DBToDecimal(), qTableRecharge.Rows[0]["ROM_SEQNBR"].DBToDecimal());
                                Order.Update(pTransaction, qOrder, pRegUser, OrderStatusType.Deleted);
                            }
                        }
                }
                // Ordem de detalhe do Pedido para inativa.
                qUpdate = new UpdateCommand("ORDERDETAIL");
                // All ORDERDETAIL rows of the order become 'I' at once, after the sub-orders have
                // been handled.
                qUpdate.Fields.Add("ODDT_STATUS", "I", ItemType.String);
                qUpdate.Fields.Add("ODDT_REGUSER", pRegUser, ItemType.String);
                qUpdate.Condition = "WHERE OD_ID = <<OD_ID";
                qUpdate.Conditions.Add("OD_ID", pOD_ID, ItemType.Number);
                qUpdate.Execute(pTransaction);

                // The header gets 'D', matching OrderStatus.Deleted, with the user but no new
                // registration date.
                qUpdate = new UpdateCommand("ORDERMT");
                qUpdate.Fields.Add("OD_STATUS", "D", ItemType.String);
                qUpdate.Fields.Add("OD_REGUSER", pRegUser, ItemType.String);
                qUpdate.Condition = "WHERE OD_ID = <<OD_ID";
                qUpdate.Conditions.Add("OD_ID", pOD_ID, ItemType.Number);
                qUpdate.Execute(pTransaction);

                // Commits only after every sub-order, detail and header update has succeeded.
                pTransaction.Commit();
            }
            catch (Exception e)
            {
                // Rolls back every update made so far, so a partly cancelled order is never
                // committed.
                pTransaction.Rollback();
                // The exception is returned in the result, so callers must check it instead of
                // catching.
                qReturn.OperationException = new SerializableException(e);
            }
            return qReturn;
        }

        /// <summary>
        /// Returns the order with its slip columns; the outer join keeps an order that has no
        /// scheduled payment, with null slip fields.
        /// </summary>
        public OperationResult ReturnOrderMtReceipt(decimal pOdID)
        {
            OperationResult qReturn = new OperationResult();
            // Runs outside any transaction. Having no try, it lets database errors propagate
            // instead of putting them in the result.
            SqlQuery qQuery = new SqlQuery(DataBase.Instance.CreateDatabase(), gOrderReceipt);
            qQuery.AddParameter("OD_ID", pOdID);
            // The table goes in ReturnObjectDataTable, not in ReturnObject as the static lookups
            // use.
            qReturn.ReturnObjectDataTable = qQuery.ExecuteDataTable();
            return qReturn;
        }

        #region [ Add ]

        /// <summary>
        /// Builds a one-item list for a single card. "S" marks a second-copy order that still needs
        /// a card generated, "T" one whose card already exists.
        /// </summary>
        public OperationResult Add(decimal pRiId, decimal pProviderId, string pRegUser, bool pCreateBillet, bool pSecondCard, decimal pCardValue)
        {
            OperationResult qReturn = new OperationResult();
            // One field collection describes one card line for the list-based Add.
            DataFieldCollection rivalue = new DataFieldCollection();
            List<DataFieldCollection> rivaluecoll = new List<DataFieldCollection>();

            // RI_ID identifies the line. The list-based Add loads the full RechargeInfo from it.
            rivalue.Add(RechargeInfoTd._RI_ID, pRiId);
            if (pSecondCard)
                rivalue.Add(RechargeInfoStaffsTd._RISTF_STATUSGENERATIONCARD, "S");  //Ordem 2a via => Gera Cartão
            else
                rivalue.Add(RechargeInfoStaffsTd._RISTF_STATUSGENERATIONCARD, "T");  //Já Gerou Cartão

            // The line value and the order value are both pCardValue, so the single line carries
            // the whole order.
            rivalue.Add(CardOrderDtTd._COD_VALUE, pCardValue);

            rivaluecoll.Add(rivalue);

            // The result of the list-based Add is returned unchanged, including any exception it
            // recorded.
            qReturn = Add(rivaluecoll, pProviderId, pRegUser, pCreateBillet, pCardValue);

            return qReturn;
        }
        /// <summary>
        /// Creates a card order, its detail lines, the ORDERMT header and the linking ORDERDETAIL,
        /// plus a bank slip when asked. All inserts share one transaction, committed only when the
        /// result is still valid.
        /// </summary>
        public OperationResult Add(List<DataFieldCollection> lRechargeInfoValues, decimal pProviderId, string pRegUser, bool pCreateBillet, decimal pOrderValue)
        {
            decimal qBK_ID;
            decimal qCED_ID;
            decimal qNNSeq;
            decimal qScheduledNN;
            SqlQuery qQuery;
            SelectCommand qSelect;
            InsertCommand qInsert;
            UpdateCommand qUpdate;

            OperationResult qReturn = new OperationResult();
            // Every insert and update below runs in this transaction. It is committed or rolled
            // back at the end of the method.
            Transaction pTransaction = new Transaction(DataBase.Instance.CreateDatabase());
            try
            {
                DataRow qRow;

                // Stays 0 whenever either admin-tax setting turns the tax off.
                decimal qTaxaAdministrativa = new decimal(0);

                // Admin tax applies only when DISABLEROMADMINTAX is "0" and PRVADMINTAXCARD is not
                // "0". It is the larger of the percentage and the minimum: 200 at 2% gives 4, so a
                // minimum of 5 wins.
                if (Settings.ReturnSPValue("DISABLEROMADMINTAX", "VTWEB")=="0")
                {
                    if (Settings.ReturnSPValue("PRVADMINTAXCARD", "VTWEB") != "0")
                    {
                        // Both settings are read as strings and converted with Convert.ToDecimal.
                        // A missing or non-numeric value throws and rolls the whole order back.
                        decimal pMinPercentTax = Convert.ToDecimal(Settings.ReturnSPValue("PRVMINPERCENTTAXCARD", "VTWEB"));
                        decimal pMinAdminTax = Convert.ToDecimal(Settings.ReturnSPValue("PRVMINADMINTAXCARD", "VTWEB"));

                        // For example, 500 at 2% gives 10, which is not below a minimum of 5, so
                        // the tax is 10.
                        if ((pOrderValue * (pMinPercentTax / 100)) < pMinAdminTax)
                        {
                            qTaxaAdministrativa = pMinAdminTax;
                        }
                        else
                        {
                            qTaxaAdministrativa = pOrderValue * (pMinPercentTax / 100);
                        }
                    }
                }

                // The card order id is taken from its sequence before the insert. The same value
                // links the lines and the ORDERDETAIL row.
                decimal vOrderId = DataBaseSequence.GetNext(DataBase.Instance.CreateDatabase(),CardOrderMtTd.SequenceName);

                qInsert = new InsertCommand("CARDORDERMT");
                qInsert.Fields.Add(CardOrderMtTd._COM_ID.Name, vOrderId, ItemType.Number);
                qInsert.Fields.Add(CardOrderMtTd._PRV_ID.Name, pProviderId, ItemType.Number);
                // COM_VALUE is pOrderValue as given. It is not recomputed from the line values.
                qInsert.Fields.Add(CardOrderMtTd._COM_VALUE.Name, pOrderValue, ItemType.Number);
                // The same admin tax is stored on the card order, the header and the slip.
                qInsert.Fields.Add(CardOrderMtTd._COM_ADMINTAX.Name, qTaxaAdministrativa, ItemType.Number);
                qInsert.Fields.Add(CardOrderMtTd._COM_DATE.Name, DateTime.Now, ItemType.Date);

                // A zero-value order needs no payment and is created already paid; the header
                // below follows the same rule.
                if (pOrderValue > new decimal(0))
                    qInsert.Fields.Add(CardOrderMtTd._COM_STATUS.Name, Convert.ToChar(CardOrderStatus.New), ItemType.String);
                else
                    qInsert.Fields.Add(CardOrderMtTd._COM_STATUS.Name, Convert.ToChar(CardOrderStatus.Pay), ItemType.String);

                qInsert.Fields.Add(CardOrderMtTd._COM_REGDATE.Name, DateTime.Now, ItemType.Date);
                qInsert.Fields.Add(CardOrderMtTd._COM_REGUSER.Name, pRegUser, ItemType.String);
                // The card order row exists before its lines, which reference it by COM_ID.
                qInsert.Execute(pTransaction);

                #region RechargeInfo
                // COD_SEQNBR numbers the detail lines 1, 2, 3… within this card order.
                decimal qSequenceRD = 1;    //controle de sequencia da tabela CARDORDERDT

                foreach (DataFieldCollection datacoll in lRechargeInfoValues)
                {
                    // Loads the recharge info for the line. Its CTE_ID, CD_ID and UT_ID are copied
                    // onto the line.
                    RechargeInfo qRechargeInfo = new RechargeInfo(datacoll[RechargeInfoTd._RI_ID].DBToDecimal());

                    qInsert = new InsertCommand("CARDORDERDT");
                    qInsert.Fields.Add(CardOrderDtTd._COM_ID.Name, vOrderId, ItemType.Number);
                    qInsert.Fields.Add(CardOrderDtTd._COD_SEQNBR.Name, qSequenceRD, ItemType.Number);
                    qInsert.Fields.Add(CardOrderDtTd._RI_ID.Name, qRechargeInfo.RI_ID, ItemType.Number);
                    qInsert.Fields.Add(CardOrderDtTd._CTE_ID.Name, qRechargeInfo.CTE_ID, ItemType.Number);
                    qInsert.Fields.Add(CardOrderDtTd._CD_ID.Name, qRechargeInfo.CD_ID, ItemType.Number);
                    qInsert.Fields.Add(CardOrderDtTd._UT_ID.Name, qRechargeInfo.UT_ID, ItemType.Number);
                    // The line value comes from the caller's collection. It may differ from the
                    // order value when several lines are passed.
                    qInsert.Fields.Add(CardOrderDtTd._COD_VALUE.Name, datacoll[CardOrderDtTd._COD_VALUE].DBToDecimal(), ItemType.Number);
                    // Every new line starts in the Waiting status.
                    qInsert.Fields.Add(CardOrderDtTd._COD_STATUS.Name, Convert.ToChar(CardOrderdt.RodStatus.Waiting), ItemType.String);
                    qInsert.Fields.Add(CardOrderDtTd._COD_REGDATE.Name, DateTime.Now, ItemType.Date);
                    qInsert.Fields.Add(CardOrderDtTd._COD_REGUSER.Name, pRegUser, ItemType.String);
                    qInsert.Execute(pTransaction);

                    // Only active staff rows ('A') for this RI_ID are updated, with the status
                    // code given by the caller.
                    qUpdate = new UpdateCommand("RECHARGEINFOSTAFFS");

                    qUpdate.Fields.Add("RISTF_STATUSGENERATIONCARD", datacoll[RechargeInfoStaffsTd._RISTF_STATUSGENERATIONCARD].ToString()); //Atualiza Status
                    qUpdate.Condition = "WHERE RI_ID = <<RI_ID AND RISTF_STATUS = 'A'";
                    qUpdate.Conditions.Add("RI_ID", qRechargeInfo.RI_ID, ItemType.Number);
                    qUpdate.Execute(pTransaction);

                    // Advances the line number for the next line. For example, three lines are
                    // numbered 1, 2 and 3.
                    qSequenceRD++;
                }

                #endregion

                // The header id comes from the ORDERMT sequence and is used for the link row and
                // the slip.
                decimal vOdId = DataBaseSequence.GetNext(DataBase.Instance.CreateDatabase(), OrderMtTd.SequenceName);

                qInsert = new InsertCommand("ORDERMT");
                qInsert.Fields.Add(OrderMtTd._OD_ID.Name, vOdId, ItemType.Number);
                qInsert.Fields.Add(OrderMtTd._PRV_ID.Name, pProviderId, ItemType.Number);
                qInsert.Fields.Add(OrderMtTd._OD_DATE.Name, DateTime.Now, ItemType.Date);
                qInsert.Fields.Add(OrderMtTd._OD_VALUE.Name, pOrderValue, ItemType.Number);
                // OD_ADMINTAX is what Pay adds back when it computes the amount due.
                qInsert.Fields.Add(OrderMtTd._OD_ADMINTAX.Name, qTaxaAdministrativa, ItemType.Number);

                if (pOrderValue > new decimal(0))
                    qInsert.Fields.Add(OrderMtTd._OD_STATUS.Name, Convert.ToChar(OrderMt.OrderStatus.New), ItemType.String);
                else
                    qInsert.Fields.Add(OrderMtTd._OD_STATUS.Name, Convert.ToChar(OrderMt.OrderStatus.Paid), ItemType.String);

                // No discount is written here. Pay reads OD_DISCOUNTVALUE through DBToDecimal,
                // which handles the null.
                qInsert.Fields.Add(OrderMtTd._OD_REGDATE.Name, DateTime.Now, ItemType.Date);
                qInsert.Fields.Add(OrderMtTd._OD_REGUSER.Name, pRegUser, ItemType.String);
                qInsert.Execute(pTransaction);

                decimal vOrderDetailId = DataBaseSequence.GetNext(DataBase.Instance.CreateDatabase(), OrderDetailTd.SequenceName);

                qInsert = new InsertCommand("ORDERDETAIL");
                qInsert.Fields.Add(OrderDetailTd._ODDT_ID.Name, vOrderDetailId, ItemType.Number);
                qInsert.Fields.Add(OrderDetailTd._OD_ID.Name, vOdId, ItemType.Number);
                // Marks the link row as a card order. GetOrderType and the detail loops read this
                // ODT_ID.
                qInsert.Fields.Add(OrderDetailTd._ODT_ID.Name, Convert.ToDecimal(OrderDetailTypeEnum.CardOrder), ItemType.Number);
                // ODDT_ORDER_ID points at the card order created above, which is how Pay and
                // Release find it.
                qInsert.Fields.Add(OrderDetailTd._ODDT_ORDER_ID.Name, vOrderId, ItemType.Number);
                // The link row stores the order value without the admin tax.
                qInsert.Fields.Add(OrderDetailTd._ODDT_ORDEVALUE.Name, pOrderValue, ItemType.Number);
                qInsert.Fields.Add(OrderDetailTd._ODDT_STATUS.Name, "A", ItemType.String);
                qInsert.Fields.Add(OrderDetailTd._ODDT_REGDATE.Name, DateTime.Now, ItemType.Date);
                qInsert.Fields.Add(OrderDetailTd._ODDT_REGUSER.Name, pRegUser, ItemType.String);
                qInsert.Execute(pTransaction);
                
                #region [ CreateBillet ]
                // A slip is made only when asked and only for a positive value.
                if (pCreateBillet && pOrderValue > new decimal(0))
                {
                    #region [ Get Bank/Cedente ]
                    // The bank and cedente come from settings, not from the provider as in
                    // CreateBillet.
                    qBK_ID =  Settings.ReturnSPValue("BANKUSED", "VTWEB").DBToDecimal();
                    qCED_ID = Settings.ReturnSPValue("CEDENTEBOLETOS", "VTWEB").DBToDecimal();
                    #endregion

                    #region [ Bank ]

                    // The Bank object supplies BK_ID and a Cedente with NN_ID, CED_ID and the slip
                    // fee.
                    Bank qBank = new Bank(qBK_ID, qCED_ID);

                    //NOSSO NÚMERO -> ATUALIZAR O CAMPO VALOR PARA O PRÓXIMO!
                    qQuery = new SqlQuery(pTransaction, gQUERYUPDATENN);
                    // The counter row is chosen by the cedente's NN_ID and the bank.
                    qQuery.AddParameter("NN_ID", qBank.Cedente.NN_ID);
                    qQuery.AddParameter("BK_ID", qBank.BK_ID);
                    qQuery.ExecuteNonQuery();
                

                    // Obtem valor da sequencia do Nosso número
                    qSelect = new SelectCommand(gQUERYGETNND);
                    qSelect.Fields.Add("BK_ID", qBank.BK_ID);
                    // The bumped counter is read back inside the same transaction, so the
                    // increment just made is seen.
                    qNNSeq = Convert.ToDecimal(qSelect.ReturnScalar(pTransaction));


                    //Consulta se tem nosso número na tabela of scheduled payments with greater nosso numero
                    qSelect = new SelectCommand(gQUERYCHECKMAXNN);
                    qSelect.Fields.Add("BK_ID", qBank.BK_ID);
                    qSelect.Fields.Add("NN_ID", qBank.Cedente.NN_ID);
                    // The maximum SP_NN already used by existing slips for this bank and NN_ID.
                    Object result = qSelect.ReturnScalar(pTransaction);

                    // A NULL maximum, meaning no slips yet, becomes 0, so any positive counter
                    // passes the check below.
                    if (result != DBNull.Value) qScheduledNN = result.DBToDecimal(); else qScheduledNN = 0;

                    // Keeps slip numbers ahead of existing slips. For example, a counter at 120
                    // with a maximum of 125 jumps to 126, and 126 is written back.
                    if (qNNSeq <= qScheduledNN)
                    {
                        qNNSeq = qScheduledNN + 1;

                        qUpdate = new UpdateCommand("NOSSONUMERO");
                        qUpdate.Fields.Add("NN_SEQVALUE", qNNSeq);
                        qUpdate.Conditions.Add("NN_ID", qBank.Cedente.NN_ID);
                        qUpdate.Conditions.Add("BK_ID", qBank.BK_ID);
                        qUpdate.Conditions.Add("NN_STATUS", 'A');
                        qUpdate.Execute(pTransaction);
                    }

                    //testa se nosso numero é o último, inativa e cria um novo
                    if (qNNSeq >= Convert.ToDecimal(Settings.ReturnSPValue("NOSSONUMERO_FINAL")))
                    {
                        qSelect = new SelectCommand(gQUERYGETNN);
                        qSelect.Fields.Add("NN_ID",qBank.Cedente.NN_ID);
                        qSelect.Fields.Add("BK_ID", qBank.BK_ID);
                        // The active row supplies NN_SEQINI and the columns copied into the new
                        // row.
                        qRow = qSelect.ReturnDataRow(pTransaction);
                        qNNSeq = Convert.ToDecimal(qRow["NN_SEQINI"]);

                        qUpdate = new UpdateCommand("NOSSONUMERO");
                        // The current active row becomes 'I' before the new one is inserted.
                        qUpdate.Fields.Add("NN_STATUS", 'I');
                        qUpdate.Conditions.Add("NN_ID", qBank.Cedente.NN_ID);
                        qUpdate.Conditions.Add("BK_ID", qBank.BK_ID);
                        qUpdate.Conditions.Add("NN_STATUS", 'A');
                        qUpdate.Execute(pTransaction);

                        qInsert = new InsertCommand("NOSSONUMERO");
                        qInsert.Fields.Add("BK_ID", qRow["BK_ID"]);
                        // The new row's NN_ID is the old one plus one, for example 4 becomes 5. It
                        // keeps the same bank, range and CED_CARTEIRA.
                        qInsert.Fields.Add("NN_ID", Convert.ToDecimal(qRow["NN_ID"])+1);
                        qInsert.Fields.Add("NN_SEQINI", qRow["NN_SEQINI"]);
                        qInsert.Fields.Add("NN_SEQEND", qRow["NN_SEQEND"]);
                        // The new counter starts at NN_SEQINI, the same value given to this slip.
                        qInsert.Fields.Add("NN_SEQVALUE", qRow["NN_SEQINI"]);
                        qInsert.Fields.Add("NN_STATUS", 'A');
                        qInsert.Fields.Add("NN_REGDATE", DateTime.Now);
                        // The new row's NN_REGUSER is the literal "VTWEB", not pRegUser.
                        qInsert.Fields.Add("NN_REGUSER", "VTWEB");
                        qInsert.Fields.Add("CED_CARTEIRA", qRow["CED_CARTEIRA"]);
                        qInsert.Execute(pTransaction);
                    }

                    #endregion

                    #region Cedente

                    // Due date is now plus QTDCALCVCTO days.
                    DateTime qCurrentDate = DateTime.Now.AddDays(Convert.ToDouble(Settings.ReturnSPValue("QTDCALCVCTO", "VTWEB")));
                    Cedente qCedente = new Cedente(qBK_ID, qCED_ID);

                    #endregion

                    // SP_ID is the table maximum plus one.
                    decimal qSP_ID = DataBaseSequence.GetMaxValueField(ScheduledPaymentTd.TableName, ScheduledPaymentTd._SP_ID.Name, DataBase.Instance.CreateDatabase());
                    // The next slip id is one above the table maximum.
                    qSP_ID++;

                    qInsert = new InsertCommand("SCHEDULEDPAYMENTS");
                    qInsert.Fields.Add(ScheduledPaymentTd._SP_ID.Name, qSP_ID, ItemType.Number);
                    qInsert.Fields.Add(ScheduledPaymentTd._OD_ID.Name, vOdId, ItemType.Number);
                    qInsert.Fields.Add(ScheduledPaymentTd._PRV_ID.Name, pProviderId, ItemType.Number);
                    qInsert.Fields.Add(ScheduledPaymentTd._BK_ID.Name, qBank.BK_ID, ItemType.Number);
                    qInsert.Fields.Add(ScheduledPaymentTd._CED_ID.Name, qBank.Cedente.CED_ID, ItemType.Number);
                    qInsert.Fields.Add(ScheduledPaymentTd._NN_ID.Name, qBank.Cedente.NN_ID, ItemType.Number);
                    // SP_NN is the number settled above, possibly jumped or reset.
                    qInsert.Fields.Add(ScheduledPaymentTd._SP_NN.Name, qNNSeq, ItemType.Number);
                    // The slip amount is order value plus admin tax; the slip fee goes in its own
                    // column.
                    qInsert.Fields.Add(ScheduledPaymentTd._SP_VALUE.Name, pOrderValue + qTaxaAdministrativa, ItemType.Number);
                    qInsert.Fields.Add(ScheduledPaymentTd._SP_TAXAADMINISTRATIVA.Name, qTaxaAdministrativa, ItemType.Number);
                    // The slip fee comes from the cedente. Pay reads it back as SP_VALORBOLETO.
                    qInsert.Fields.Add(ScheduledPaymentTd._SP_VALORBOLETO.Name, qBank.Cedente.CED_VALORBOLETO, ItemType.Number);
                    qInsert.Fields.Add(ScheduledPaymentTd._SP_DTVCTO.Name, qCurrentDate, ItemType.Date);
                    // SP_TYPE and SP_ACTION are both 0. Pay compares SP_ACTION against the release
                    // action when it marks the order paid.
                    qInsert.Fields.Add(ScheduledPaymentTd._SP_TYPE.Name, 0, ItemType.Number);
                    qInsert.Fields.Add(ScheduledPaymentTd._SP_ACTION.Name, 0, ItemType.Number);
                    // The slip starts active.
                    qInsert.Fields.Add(ScheduledPaymentTd._SP_STATUS.Name, "A", ItemType.String);
                    qInsert.Fields.Add(ScheduledPaymentTd._SP_REGDATE.Name, DateTime.Now, ItemType.Date);
                    qInsert.Fields.Add(ScheduledPaymentTd._SP_REGUSER.Name, pRegUser, ItemType.String);
                    qInsert.Execute(pTransaction);
                }
                #endregion


                if (qReturn.IsValid)
                    pTransaction.Commit();
                else
                    pTransaction.Rollback();
            }
            catch (Exception e)
            {
                // Any failure undoes the card order, lines, header, link row and numbering changes
                // together.
                pTransaction.Rollback();
                // The exception is returned in the result rather than thrown.
                qReturn.OperationException = new SerializableException(e);
            }
            return qReturn;
        }
        /// <summary>
        /// Creates a slip for an existing order. The provider's own bank is used first, then a
        /// configured option. When neither gives both ids, nothing is saved and an empty result
        /// comes back.
        /// </summary>
        public static OperationResult CreateBillet(ConnectionInfo pConnInfo, decimal pOD_ID, string pApplicationName, int pReleaseOrderAfterPayment)
        {
            decimal qBK_ID;
            decimal qCED_ID;
            OperationResult qReturn = new OperationResult();
            DataFieldCollection qFieldOrder = new DataFieldCollection();
            DataFieldCollection qFieldCedente = new DataFieldCollection();
            DataFieldCollection qFieldScheduledPayment = new DataFieldCollection();

            try
            {
                // Fills qBK_ID and qCED_ID, first from the provider and then from the configured
                // option.
                GetBankToCreateBillet(pConnInfo, pOD_ID, pApplicationName, out qBK_ID, out qCED_ID);

                // Both ids must be positive. Otherwise the empty result built above is returned
                // with no error.
                if (qBK_ID > new decimal(0) && qCED_ID > new decimal(0))
                {
                    qFieldOrder.Add(OrderMtTd._OD_ID, pOD_ID);
                    qFieldCedente.Add(CedenteTd._BK_ID, qBK_ID);
                    qFieldCedente.Add(CedenteTd._CED_ID, qCED_ID);
                    // pReleaseOrderAfterPayment becomes SP_ACTION. Pay reads it to decide between
                    // paid and paid-and-released.
                    qFieldScheduledPayment.Add(ScheduledPaymentTd._SP_ACTION, pReleaseOrderAfterPayment);
                    // The order type is sent along so the slip can be built for that type.
                    qReturn = ScheduledPayments.SaveScheduledPayment(qFieldOrder, qFieldScheduledPayment, qFieldCedente, pApplicationName, pConnInfo, GetOrderType(pOD_ID));
                }
            }
            catch (Exception v)
            {
                // Errors from the lookups or from saving are returned in the result.
                qReturn.OperationException = new SerializableException(v);
            }

            return qReturn;
        }

        /// <summary>
        /// Returns the detail type of the first detail row, or 0 when the order has none.
        /// </summary>
        private static decimal GetOrderType(decimal pOdId)
        {
            // Stays 0 when the order has no detail type row.
            decimal qReturn = 0;
            DataRow qRow;
            OrderDetailType qOrderDetailType = new OrderDetailType();
            // Returns a DataRow, whose Table gives the row count used below.
            qRow = qOrderDetailType.ListByOdId(pOdId);

            // Only the first detail's type is used. An order with mixed detail types is reported
            // by that first type.
            if (qRow.Table.Rows.Count > 0)
                qReturn = qRow[OrderDetailTypeTd._ODT_ID.Name].DBToDecimal();

            return qReturn;
        }

        /// <summary>
        /// The fallback is used only when exactly one bank option is configured; its BK_ID_CED_ID
        /// value is "bank,cedente". With none or several, the ids stay 0.
        /// </summary>
        private static void GetBankToCreateBillet(ConnectionInfo pConnInfo, decimal pOD_ID, string pApplicationName, out decimal pBK_ID, out decimal pCED_ID)
        {
            // Both ids start as the provider's values, or 0 when GetProviderBank finds nothing.
            GetProviderBank(pConnInfo, pOD_ID, out pBK_ID, out pCED_ID);

            // The fallback runs when either id is 0. If it finds nothing, the provider values stay
            // as they were.
            if (pBK_ID == new decimal(0) || pCED_ID == new decimal(0))
            {
                string[] values;
                // Options are searched by application name and by the order's detail type.
                OperationResult qResult = BilletBankOption.SearchBankOption(pApplicationName, pConnInfo, GetOrderType(pOD_ID));

                if (qResult.IsValid)
                {
                    DataTable qTable = (DataTable)qResult.ReturnObject;

                    // Exactly one option row is needed. With zero or several, nothing is chosen.
                    if (qTable.Rows.Count == 1)
                    {
                        // For example, "3,12" splits into "3" and "12". RemoveEmptyEntries drops
                        // blanks, so a value without both parts leaves values too short for the
                        // indexes below.
                        values = qTable.Rows[0]["BK_ID_CED_ID"].ToString().Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                        pBK_ID = values[0].DBToDecimal();
                        pCED_ID = values[1].DBToDecimal();
                    }
                }
            }
        }

        /// <summary>
        /// Ids stay 0 when the order or provider is not found or a column is empty or not numeric.
        /// </summary>
        public static void GetProviderBank(ConnectionInfo pConn, decimal pOD_ID, out decimal pBK_ID, out decimal pCED_ID)
        {
            DataRow qRow;
            // Zeroed first, so every path out of the method leaves the out parameters set.
            pBK_ID = 0;
            pCED_ID = 0;

            try
            {
                // Joins the order to its provider to read the provider's own BK_ID and CED_ID.
                SelectCommand qSelect = new SelectCommand("SELECT PRV.PRV_ID, PRV.BK_ID, PRV.CED_ID FROM ORDERMT OD INNER JOIN PROVIDERS PRV ON OD.PRV_ID = PRV.PRV_ID WHERE OD.OD_ID = >>OD_ID");

                qSelect.Fields.Add("OD_ID", pOD_ID);

                // Reads through the given connection, outside any transaction.
                qRow = qSelect.ReturnDataRow(DataObjects.Instance.CreateDatabase(pConn));

                if (qRow != null)
                {
                    // A DBNull gives an empty string. TryParse then fails and sets the out value
                    // to 0.
                    decimal.TryParse(qRow["BK_ID"].ToString(), out pBK_ID);
                    decimal.TryParse(qRow["CED_ID"].ToString(), out pCED_ID);
                }
            }
            catch (Exception e)
            {
                // Query errors reach the caller.
                throw e;
            }
        }
        #endregion

        #region [ Return OrderMt ]
        /// <summary>
        /// Returns detail order
        /// </summary>
        /// <param name="pFieldOrderMt">OD_ID</param>
        /// <param name="pConnInfo">Oracle connection</param>
        /// <returns>Return a datatable with all details of order</returns>
        public static OperationResult ReturnOrderMt(DataFieldCollection pFieldOrderMt, ConnectionInfo pConnInfo)
        {
            SqlQuery qQuery;
            CYREVIA.Framework.DataBase.DataBase qDataBase;
            OperationResult qReturn = new OperationResult();
            try
            {
                // A database is created from the caller's connection info for each call.
                qDataBase = DataObjects.Instance.CreateDatabase(pConnInfo);
                qQuery = new SqlQuery(qDataBase, OrderMtQd.qReturnOrderMtDetail);
                // OD_ID is read from the caller's field collection and bound by the column name.
                qQuery.AddParameter(OrderMtTd._OD_ID.Name, pFieldOrderMt[OrderMtTd._OD_ID]);

                // The detail table goes in ReturnObject, and any error goes in OperationException.
                qReturn.ReturnObject = qQuery.ExecuteDataTable();
            }
            catch (Exception e)
            {
                qReturn.OperationException = new SerializableException(e);
            }
            return qReturn;
        }

        /// <summary>
        /// ReturnObject stays unset when the sum is null, e.g. when there are no matching rows.
        /// </summary>
        public static OperationResult ReturnBalanceRechargeOrder(DataFieldCollection pFieldOrderMt, ConnectionInfo pConnInfo)
        {
            // The initial 0 is replaced by the scalar result before it is read.
            object qSum = 0;
            SqlQuery qQuery;
            CYREVIA.Framework.DataBase.DataBase qDataBase;
            OperationResult qReturn = new OperationResult();
            try
            {
                qDataBase = DataObjects.Instance.CreateDatabase(pConnInfo);
                qQuery = new SqlQuery(qDataBase, OrderMtQd.qReturnRechargeOrderTotal);
                // The same OD_ID binding as in ReturnOrderMt.
                qQuery.AddParameter(OrderMtTd._OD_ID.Name, pFieldOrderMt[OrderMtTd._OD_ID]);
                // ExecuteScalar returns the first column of the first row, here the recharge
                // total.
                qSum = qQuery.ExecuteScalar();

                // A null or DBNull sum leaves ReturnObject unset. Callers must not read it as 0.
                if (qSum != null && qSum != DBNull.Value)
                    qReturn.ReturnObject = Convert.ToDecimal(qSum);
            }
            catch (Exception e)
            {
                qReturn.OperationException = new SerializableException(e);
            }
            return qReturn;
        }

        /// <summary>
        /// Same null rule as the recharge total.
        /// </summary>
        public static OperationResult ReturnBalanceCardOrder(DataFieldCollection pFieldOrderMt, ConnectionInfo pConnInfo)
        {
            // Overwritten by the card total query below.
            object qSum = 0;
            SqlQuery qQuery;
            CYREVIA.Framework.DataBase.DataBase qDataBase;
            OperationResult qReturn = new OperationResult();
            try
            {
                qDataBase = DataObjects.Instance.CreateDatabase(pConnInfo);
                // Only the query differs from the recharge total. Binding, null handling and error
                // handling are the same.
                qQuery = new SqlQuery(qDataBase, OrderMtQd.qReturnCardOrderTotal);
                qQuery.AddParameter(OrderMtTd._OD_ID.Name, pFieldOrderMt[OrderMtTd._OD_ID]);
                qSum = qQuery.ExecuteScalar();

                // When the total is null, ReturnObject is left unset, just as for the recharge
                // total.
                if (qSum != null && qSum != DBNull.Value)
                    qReturn.ReturnObject = Convert.ToDecimal(qSum);
            }
            catch (Exception e)
            {
                // Errors are returned in the result, not thrown.
                qReturn.OperationException = new SerializableException(e);
            }
            return qReturn;
        }
        #endregion
    }
}
