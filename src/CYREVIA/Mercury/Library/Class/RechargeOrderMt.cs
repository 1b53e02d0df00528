/*
 * Reads and writes recharge order master rows (RECHARGEORDERMT) and the order rows tied to them.
 * ListByPrvId, ListByComId, GetISSValue and ReturnReceiptData each fill a parameterized query,
 * with ListByPrvId first putting a status filter into its SQL text. Pay and Release find the
 * highest ROM_SEQNBR for a PRV_ID and ROM_TRANID, load that Order inside the caller's Transaction
 * and pass it to Order.Update, leaving commit or rollback to the caller. OrderRecharge reads
 * provider limits and system parameters, works out memo date, expiry date and admin tax, checks
 * each detail amount, then inserts master, details, an ORDERMT row and its ORDERDETAIL row in one
 * transaction it owns. After a successful commit it can also create a billet.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.Utility;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;
using QueryDictionaries = CYREVIA.Mercury.DataObjects.QueryDictionaries;

#endregion

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    ///     Class of the table RechargeOrderMt
    /// </summary>
    public sealed class RechargeOrderMt : Base.Object
    {
        #region Constants

        /// <summary>
        /// Returns only the key columns of active ('A') master rows for one COM_ID. Each
        /// &gt;&gt;NAME token in these queries has a field of the same name added to
        /// SelectCommand.Fields before the query runs.
        /// </summary>
        private const string gListByComId = @"
                                            SELECT 
                                                A.PRV_ID,
                                                A.ROM_TRANID, 
                                                A.ROM_SEQNBR                                                

                                            FROM 
                                                RECHARGEORDERMT A

                                            WHERE 
                                                    A.ROM_RECSTAT = 'A'  
                                                AND A.COM_ID = >>COM_ID
                                            ";

        /// <summary>
        /// Gives one row per master row, because every selected master column and ORD.OD_ID are
        /// grouped. BALANCE sums detail amounts, leaving out details with ROD_STATUS '7', and the
        /// inner join drops masters with no such detail. The ORD subquery keeps order details with
        /// ODT_ID = 1 whose ODDT_ORDER_ID equals ROM_TRANID, which is the link OrderRecharge
        /// writes. Within a group ORD adds one OD_VALUE and OD_ADMINTAX, so MAX returns them
        /// unchanged: 100 and 5 give ORDERMT_TOTAL 105. SP_SERVICEFEE matches on PRV_ID and
        /// ROM_TRANID only, so every ROM_SEQNBR of one transaction gets the same sum.
        /// </summary>
        private const string gListByPrvId = @"   SELECT ROM.PRV_ID ,
                                                        ROM.ROM_TRANID, 
                                                        ROM.ROM_SEQNBR, 
                                                        ROM.ROM_REMOTEORDERDATE, 
                                                        ROM.ROM_MEMODATE, 
                                                        ROM.ROM_EXPDATE, 
                                                        ROM.ROM_STATUS,                 
                                                        ROM.PRV_ID_SRV,
                                                        ROM.ROM_ADMINTAX, 
                                                        ROM.ROM_RECEIPTNBR, 
                                                        ROM.COM_ID, 
                                                        ROM.COM_SEQNBR,
                                                        ROM.ROPT_ID,                                                        
                                                        ORD.OD_ID,
                                                        SUM(ROD.ROD_AMOUNT) AS BALANCE,
                                                        MAX(ORD.OD_VALUE) + MAX(ORD.OD_ADMINTAX) AS ORDERMT_TOTAL,
                                                        (SELECT SUM(SP.SP_SERVICEFEE)
                                                           FROM SCHEDULEDPAYMENTS SP
                                                          WHERE SP.PRV_ID = ROM.PRV_ID
                                                            AND SP.SP_ROMTRANID = ROM.ROM_TRANID) AS SP_SERVICEFEE
                                                   FROM RECHARGEORDERMT ROM
                                                  INNER JOIN RECHARGEORDERDT ROD 
                                                     ON ROM.PRV_ID = ROD.PRV_ID
                                                    AND ROM.ROM_TRANID = ROD.ROM_TRANID
                                                    AND ROM.ROM_SEQNBR = ROD.ROM_SEQNBR
                                                    AND ROD.ROD_STATUS NOT IN('7')
                                                  INNER JOIN RECHARGEINFO RI 
                                                     ON ROD.RI_ID = RI.RI_ID
                                                   LEFT OUTER JOIN USERS USR 
                                                     ON USR.USR_ID = RI.USR_ID
                                                   LEFT OUTER JOIN (SELECT OD.OD_ID,
                                                                           OD.PRV_ID,
                                                                           ODD.ODDT_ORDER_ID,
                                                                           OD.OD_ADMINTAX, 
                                                                           OD.OD_VALUE
                                                                      FROM ORDERDETAIL ODD
                                                                     INNER JOIN ORDERMT OD 
                                                                        ON ODD.OD_ID = OD.OD_ID 
                                                                       AND ODD.ODT_ID = 1) ORD
                                                     ON ORD.PRV_ID = ROM.PRV_ID
                                                    AND ORD.ODDT_ORDER_ID = ROM.ROM_TRANID
                                                  WHERE ROM.PRV_ID = >>PRV_ID
                                                    AND ( >>USR_NAME IS NULL OR USR.USR_NAME LIKE >>USR_NAME) 
                                                    AND ( >>ROM_RECEIPTNBR = -1 OR ROM.ROM_RECEIPTNBR = >>ROM_RECEIPTNBR)                                                                                                        
                                                    AND ROM.ROM_RECSTAT = 'A'  
                                                    #FILTERSTATUS#
                                                  GROUP BY ROM.PRV_ID ,
                                                        ROM.ROM_TRANID, 
                                                        ROM.ROM_SEQNBR, 
                                                        ROM.ROM_REMOTEORDERDATE, 
                                                        ROM.ROM_MEMODATE, 
                                                        ROM.ROM_EXPDATE, 
                                                        ROM.ROM_STATUS,                 
                                                        ROM.PRV_ID_SRV,
                                                        ROM.ROM_ADMINTAX, 
                                                        ROM.ROM_RECEIPTNBR, 
                                                        ROM.COM_ID, 
                                                        ROM.COM_SEQNBR,
                                                        ROM.ROPT_ID,                                                        
                                                        ORD.OD_ID
                                               ORDER BY ROM.ROM_RECEIPTNBR DESC";

        /// <summary>
        /// Follows the scheduled payments of one active master row through the link table to tax
        /// rows whose RECHARGETAXESMT type is 1. Several rows can match, and GetISSValue reads only
        /// the first one returned.
        /// </summary>
        private const string gGetISSValue = @"SELECT SRTX.SRTX_VALUE
                                                FROM RECHARGEORDERMT ROM
                                               INNER JOIN SCHEDULEDPAYMENTS SP
                                                  ON SP.PRV_ID = ROM.PRV_ID
                                                 AND SP.SP_ROMTRANID = ROM.ROM_TRANID
                                               INNER JOIN SCHEDULEDPAYMENTSXRECHTAXESDT SRTX
                                                  ON SRTX.SP_ID = SP.SP_ID
                                               INNER JOIN RECHARGETAXESDT RTXD
                                                  ON SRTX.RTXM_ID = RTXD.RTXM_ID
                                                 AND SRTX.RTXD_ID = RTXD.RTXD_ID
                                               INNER JOIN RECHARGETAXESMT RTXM
                                                  ON RTXD.RTXM_ID = RTXM.RTXM_ID
                                               WHERE ROM.PRV_ID = >>PRV_ID
                                                 AND ROM.ROM_TRANID = >>ROM_TRANID
                                                 AND ROM.ROM_RECSTAT = 'A'
                                                 AND RTXM.RTXM_TYPE = 1";

        /// <summary>
        /// Has no ROM_RECSTAT filter, so the receipt number alone picks the rows. The LEFT JOIN
        /// keeps receipts with no scheduled payment, and their SP columns come back null. Because
        /// SP columns are in the GROUP BY, each distinct scheduled-payment combination becomes its
        /// own result row.
        /// </summary>
        private const string gReturnReceiptData = @"SELECT 
                                                        ROM.PTM_TRANNBR, ROM.ROM_RECEIPTNBR, ROM.ROM_REMOTEORDERDATE, ROM.ROM_REGDATE,
                                                        SUM(ROD.ROD_AMOUNT) AS ROD_AMOUNT,
                                                        SP.SP_TAXAADMINISTRATIVA, SP.SP_VALORBOLETO, SP.SP_DTPAYMENT
                                                    FROM
                                                        RECHARGEORDERMT ROM INNER JOIN RECHARGEORDERDT ROD ON ROD.ROM_TRANID = ROM.ROM_TRANID
                                                                                                          AND ROD.ROM_SEQNBR = ROM.ROM_SEQNBR
                                                                                                          AND ROD.PRV_ID     = ROM.PRV_ID
                                                        LEFT JOIN SCHEDULEDPAYMENTS SP ON SP.PRV_ID       = ROM.PRV_ID
                                                                                      AND SP.SP_ROMTRANID = ROM.ROM_TRANID
                                                    WHERE
                                                        ROM.ROM_RECEIPTNBR = >>ROM_RECEIPTNBR
                                                    GROUP BY
                                                        ROM.PTM_TRANNBR, ROM.ROM_RECEIPTNBR, ROM.ROM_REMOTEORDERDATE, ROM.ROM_REGDATE,
                                                        SP.SP_TAXAADMINISTRATIVA, SP.SP_VALORBOLETO, SP.SP_DTPAYMENT";
        #endregion
        #region Constructors

        /// <summary>
        ///     Function of initialization for a common object.
        /// </summary>
        public RechargeOrderMt()
        {
        }

        #endregion

        #region Public function

        /// <summary>
        ///     Method to return data from RechargeOrderMt.
        /// </summary>
        /// <param name="pPrvId"></param>
        /// <param name="pPage">Page of registers required.</param>
        /// <param name="pNumberOfRegisters">Number of registers required.</param>
        /// <param name="pShowReleaseStatus"></param>
        /// <returns>Data class.</returns>
        public Data ListByPrvId(decimal pPrvId, int pPage, int pNumberOfRegisters, bool pShowReleaseStatus)
        {
            // Passes an empty user name, which is bound as DBNull, and "-1" for the receipt
            // number. Both values make their OR condition in gListByPrvId true, so only PRV_ID,
            // the status list and ROM_RECSTAT filter the rows.
            return ListByPrvId(pPrvId, string.Empty, "-1", pPage, pNumberOfRegisters, pShowReleaseStatus);
        }

        /// <summary>
        ///     Method to return data from RechargeOrderMt.
        /// </summary>
        /// <param name="pPrvId"></param>
        /// <param name="pUsrName"></param>
        /// <param name="pRomReceiptNBR"></param>
        /// <param name="pPage">Page of registers required.</param>
        /// <param name="pNumberOfRegisters">Number of registers required.</param>
        /// <param name="pShowReleaseStatus"></param>
        /// <returns>Data class.</returns>
        public Data ListByPrvId(decimal pPrvId, string pUsrName, string pRomReceiptNBR, int pPage, int pNumberOfRegisters, bool pShowReleaseStatus)
        {
            Data lDataReturn;

            try
            {
                SelectCommand lSelectCommand;
                if (!pShowReleaseStatus)
                    lSelectCommand = new SelectCommand(gListByPrvId.Replace("#FILTERSTATUS#"," AND ROM.ROM_STATUS IN ('N','I','T') "));
                else
                    lSelectCommand = new SelectCommand(gListByPrvId.Replace("#FILTERSTATUS#", " AND ROM.ROM_STATUS IN ('N','I', 'T','R')"));

                
                lSelectCommand.Fields.Add("PRV_ID", pPrvId);

                // A non-empty name is upper-cased and wrapped in % so the LIKE finds it anywhere
                // in USR_NAME: "ana" becomes "%ANA%". An empty name binds DBNull, which makes
                // ">>USR_NAME IS NULL" true. A null name is not equal to string.Empty, so it
                // reaches ToUpper and throws NullReferenceException.
                if (pUsrName != string.Empty)
                    lSelectCommand.Fields.Add("USR_NAME", "%" + pUsrName.ToUpper() + "%");
                else
                    lSelectCommand.Fields.Add("USR_NAME", DBNull.Value);

                // The receipt number goes in as a string. "-1" matches the "= -1" test in the SQL
                // and turns the receipt filter off; any other value must equal ROM_RECEIPTNBR.
                lSelectCommand.Fields.Add("ROM_RECEIPTNBR", pRomReceiptNBR);
                // Page number and page size go to SelectCommand.ReturnData, which returns a Data
                // object rather than the plain DataTable that ListByComId gets.
                lDataReturn = lSelectCommand.ReturnData(DataBase.Instance.CreateDatabase(), pPage, pNumberOfRegisters);
            }
                // ReSharper disable once RedundantCatchClause
            catch (Exception)
            {
                throw;
            }
            return lDataReturn;
        }

        /// <summary>
        ///     Method to return data from RechargeOrderMt
        /// </summary>
        /// <param name="pComId"></param>
        /// <returns></returns>
        public DataTable ListByComId(decimal pComId)
        {
            DataTable lDataReturn;

            try
            {
                SelectCommand lSelectCommand;
                // Runs without paging and returns every active row for the COM_ID as a DataTable.
                lSelectCommand = new SelectCommand(gListByComId);
                lSelectCommand.Fields.Add("COM_ID", pComId);
                lDataReturn = lSelectCommand.ReturnData(DataBase.Instance.CreateDatabase());
            }
                // ReSharper disable once RedundantCatchClause
            catch (Exception)
            {
                throw;
            }
            return lDataReturn;
        }

        /// <summary>
        /// Get ISS Value from RechargeOrderMt
        /// </summary>
        /// <param name="pPRV_ID"></param>
        /// <param name="pROM_TRANID"></param>
        /// <returns></returns>
        public Decimal GetISSValue(Decimal pPRV_ID, Decimal pROM_TRANID)
        {
            // Stays 0 when the query finds no row. It also stays 0 when any exception is thrown,
            // because the catch below is empty, so callers cannot tell a failure from a zero
            // value.
            Decimal lISSValue = 0;
            try
            {
                DataTable lRetorno;


                SelectCommand lSelectCommand = new SelectCommand(gGetISSValue);
                lSelectCommand.Fields.Add("PRV_ID", pPRV_ID);
                lSelectCommand.Fields.Add("ROM_TRANID", pROM_TRANID);
                lRetorno = lSelectCommand.ReturnData(DataBase.Instance.CreateDatabase());

                // Only the first row's SRTX_VALUE is read. Further rows from the tax join are
                // ignored.
                if (lRetorno.Rows.Count > 0)
                    lISSValue = lRetorno.Rows[0]["SRTX_VALUE"].DBToDecimal();

            }
            // ReSharper disable once EmptyGeneralCatchClause
            catch
            {
                
            }
            return lISSValue;
        }



        public void Pay(Transaction pTransaction, Decimal pRomTranId, DataRow pSchedulePaymRow, string pRegUser, ScheduledPayments.InconsistencyType? pInconsistencyType, Decimal pPrvId)
        {
            try
            {
                // Reads the SP_DTPAYMENT setting under "VTWEB" as a decimal; a value that won't
                // convert throws, and the catch rethrows it. When it equals 1, the memo date of
                // the paid order is set to now.
                decimal lSpDtPayment = Convert.ToDecimal(Settings.ReturnSPValue("SP_DTPAYMENT", "VTWEB"));
                var lPkDbItens = new List<DBItem>();
                lPkDbItens = new List<DBItem> { new DBItem("PRV_ID", pPrvId), new DBItem("ROM_TRANID", pRomTranId) };
                // Subtracting 1 from the next ROM_SEQNBR for this PRV_ID and ROM_TRANID picks the
                // latest existing sequence. If sequences 1 and 2 exist and the next value is 3,
                // sequence 2 is loaded. The lookup runs on pTransaction, the same transaction the
                // update later uses.
                Decimal lRomSeqNbr = DataBase.Max.NextValue("RECHARGEORDERMT", "ROM_SEQNBR", pTransaction, lPkDbItens) - 1;
                var lOrderDataOld = new Order(pTransaction, pPrvId, pRomTranId, lRomSeqNbr);
                // Binds the loaded order to the caller's transaction before Order.Update writes
                // through it. Pay never commits or rolls back itself.
                lOrderDataOld.SetOuterTransaction(pTransaction);

                // With a null or any other inconsistency type the update goes ahead.
                // PaidValueLessThanValueOrder skips it, so the order is left unchanged and no
                // error is raised.
                if (pInconsistencyType != ScheduledPayments.InconsistencyType.PaidValueLessThanValueOrder)
                {
                    if (lSpDtPayment == 1)
                    {
                        lOrderDataOld.MemoDate = DateTime.Now;
                    }

                    var lOrderStatusType = OrderStatusType.Pay;
                    if (pSchedulePaymRow != null)
                    {
                        // A DBNull field is not a null reference, so it passes the first test, and
                        // its ToString() is "", which leads to Pay. Only SP_ACTION text "1"
                        // selects PayRelease.
                        if (pSchedulePaymRow["SP_ACTION"] != null && (pSchedulePaymRow["SP_ACTION"]).ToString() == "1") lOrderStatusType = OrderStatusType.PayRelease;
                        else lOrderStatusType = OrderStatusType.Pay;
                    }
                    else
                    {
                        lOrderStatusType = OrderStatusType.Pay;
                    }

                    // Order.Update reports failure as a non-empty message. It is turned into an
                    // Exception here, so Pay ends by throwing rather than by returning a value.
                    string lResult = Order.Update(pTransaction, lOrderDataOld, pRegUser, lOrderStatusType);
                    if (lResult != string.Empty) throw new Exception(lResult);
                }
            }
            // ReSharper disable once RedundantCatchClause
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Uses the same latest-sequence lookup as Pay but always applies PayRelease and never
        /// touches MemoDate. A message from Order.Update becomes a false return instead of an
        /// exception, while exceptions from the lookup or the update still reach the caller.
        /// </summary>
        public bool Release(Transaction pTransaction, Decimal pRomTranId, string pRegUser, Decimal pPrvId, DateTime pRelease)
        {
            var lResultado = true;
            try
            {
                var lPkDbItens = new List<DBItem> { new DBItem("PRV_ID", pPrvId), new DBItem("ROM_TRANID", pRomTranId) };
                Decimal lRomSeqNbr = DataBase.Max.NextValue("RECHARGEORDERMT", "ROM_SEQNBR", pTransaction, lPkDbItens) - 1;

                var lOrderDataOld = new Order(pTransaction, pPrvId, pRomTranId, lRomSeqNbr);
                lOrderDataOld.SetOuterTransaction(pTransaction);

                string lResult = Order.Update(pTransaction, lOrderDataOld, pRegUser, OrderStatusType.PayRelease);

                // Returns true only when Order.Update gives back null or an empty string.
                if (string.IsNullOrEmpty(lResult))
                    lResultado = true;
                else
                    lResultado = false;
            }
            // ReSharper disable once RedundantCatchClause
            catch (Exception)
            {
                throw;
            }
            return lResultado;
        }

        /// <summary>
        /// Has no try block, so query errors reach the caller. The result table is stored in
        /// ReturnObjectDataTable and nothing else of the OperationResult is set.
        /// </summary>
        public OperationResult ReturnReceiptData(decimal pRomReceiptNbr)
        {
            var lreturn = new OperationResult();
            CYREVIA.Framework.DataBase.SqlQuery lSqlQueryBalanceCustomer = new Framework.DataBase.SqlQuery(DataBase.Instance.CreateDatabase(), gReturnReceiptData);
            lSqlQueryBalanceCustomer.AddParameter("ROM_RECEIPTNBR", pRomReceiptNbr);
            lreturn.ReturnObjectDataTable = lSqlQueryBalanceCustomer.ExecuteDataTable();

            return lreturn;
        }

        public OperationResult OrderRecharge(DataFieldCollection pRechargeOrderMtValues, List<DataFieldCollection> pRechargeOrderDtValues, string pSpType, ConnectionInfo pInfo,
            System.Globalization.CultureInfo pCultureUI)
        {
            // Passes 0 for pReleaseOrderAfterPayment. That value is only forwarded to
            // OrderMt.CreateBillet.
            return OrderRecharge(pRechargeOrderMtValues, pRechargeOrderDtValues, pSpType, pInfo, pCultureUI, 0);
        }

        public OperationResult OrderRecharge(DataFieldCollection pRechargeOrderMtValues, List<DataFieldCollection> pRechargeOrderDtValues, string pSpType, ConnectionInfo pInfo,
            System.Globalization.CultureInfo pCultureUI, int pReleaseOrderAfterPayment)
        {
            // Each limit starts at 0 and stays 0 when the provider row is missing or its column is
            // DBNull. The min and max checks below run only for a limit greater than 0, so 0 turns
            // that check off.
            decimal lCalcISS = 0;
            decimal lTotalRecharge = 0;
            decimal lPercentISS = 0;
            decimal lMinISS = 0;
            decimal lMinFirstRecharge = 0;
            decimal lMinRecharge = 0;
            decimal lMaxRecharge = 0;

            var lParamPRV = new DataFieldCollection();
            var lParamRD = new DataFieldCollection();

            // Child insert results and error messages are collected here. Each IsValid test below
            // comes right after a child result or error is added, and it decides whether the next
            // step runs and whether the transaction commits.
            var lOperationResult = new OperationResult(TableDefinitions.RechargeOrderMtTd.TableName, "RechargeOrderMtDo");

            var lDataBase = DataObjects.Instance.CreateDatabase(pInfo);

            // Two database objects are built from pInfo. The inserts use lDataBase together with
            // lTransaction, while the Select calls get only pInfo and are not given this
            // transaction.
            var lTransaction = new Transaction(DataObjects.Instance.CreateDatabase(pInfo));
            try
            {
                var lActualDate = DateTime.Now;

                lParamPRV.Add(TableDefinitions.ProviderTd._PRV_ID, pRechargeOrderMtValues[TableDefinitions.RechargeOrderMtTd._PRV_ID]);
                // Provider limits are read from the first row of the provider query, keyed by the
                // master's PRV_ID.
                var lProvider = Select.TableFrom(QueryDictionaries.ProviderQd.qProviderParam, lParamPRV, pInfo);

                if (lProvider.Rows.Count > 0)
                {
                    if (lProvider.Rows[0][TableDefinitions.ProviderTd._PRV_ADMINTAX_CORP.Name] != DBNull.Value)
                        lPercentISS = Convert.ToDecimal(lProvider.Rows[0][TableDefinitions.ProviderTd._PRV_ADMINTAX_CORP.Name]);

                    if (lProvider.Rows[0][TableDefinitions.ProviderTd._PRV_MINADMINTAX_CORP.Name] != DBNull.Value)
                        lMinISS = Convert.ToDecimal(lProvider.Rows[0][TableDefinitions.ProviderTd._PRV_MINADMINTAX_CORP.Name]);

                    if (lProvider.Rows[0][TableDefinitions.ProviderTd._PRV_MINFIRSTRECHARGE_CORP.Name] != DBNull.Value)
                        lMinFirstRecharge = Convert.ToDecimal(lProvider.Rows[0][TableDefinitions.ProviderTd._PRV_MINFIRSTRECHARGE_CORP.Name]);

                    if (lProvider.Rows[0][TableDefinitions.ProviderTd._PRV_MINRECHARGE_CORP.Name] != DBNull.Value)
                        lMinRecharge = Convert.ToDecimal(lProvider.Rows[0][TableDefinitions.ProviderTd._PRV_MINRECHARGE_CORP.Name]);

                    if (lProvider.Rows[0][TableDefinitions.ProviderTd._PRV_MAXRECHARGE_CORP.Name] != DBNull.Value)
                        lMaxRecharge = Convert.ToDecimal(lProvider.Rows[0][TableDefinitions.ProviderTd._PRV_MAXRECHARGE_CORP.Name]);
                }


                // When USEEXPDATETOBILLET is "1", the memo date is moved forward by QTDCALCVCTO
                // days before the weekend check.
                if (Select.SystemParameter(pSpType, "USEEXPDATETOBILLET", pInfo).ReturnObject.ToString() == "1")
                {
                    lActualDate = lActualDate.AddDays(Convert.ToDouble(Select.SystemParameter(pSpType, "QTDCALCVCTO", pInfo).ReturnObject));
                }

                // A Saturday or Sunday memo date moves to the next Monday. Thursday plus 2 days
                // lands on Saturday, and adding 2 more gives Monday.
                if (lActualDate.DayOfWeek == DayOfWeek.Saturday)
                {
                    lActualDate = lActualDate.AddDays((double)2);
                }
                else if (lActualDate.DayOfWeek == DayOfWeek.Sunday)
                {
                    lActualDate = lActualDate.AddDays((double)1);
                }

                //obter data de expiração
                var lExpireDate = DateTime.MinValue;
                // PRVEXPIREDATE "-1" means no expiry, and DateTime.MinValue is left as the marker
                // for that. Any other value counts days from the memo date after its weekend
                // shift, and the expiry date itself gets no weekend check.
                var lDaysExpiration = Select.SystemParameter(pSpType, "PRVEXPIREDATE", pInfo).ReturnObject.ToString();
                if (lDaysExpiration != "-1")
                {
                    lExpireDate = lActualDate.AddDays(Convert.ToDouble(lDaysExpiration));
                }


                // These Add calls change the caller's own collection, so after the call it also
                // holds the memo date, any expiry date and the admin tax.
                pRechargeOrderMtValues.Add(TableDefinitions.RechargeOrderMtTd._ROM_MEMODATE, lActualDate);

                if (lExpireDate != DateTime.MinValue)
                    pRechargeOrderMtValues.Add(TableDefinitions.RechargeOrderMtTd._ROM_EXPDATE, lExpireDate);

                // This first total covers every detail sent in and is used only for the admin tax.
                foreach (DataFieldCollection lDtFields in pRechargeOrderDtValues)
                {
                    lTotalRecharge += Convert.ToDecimal(lDtFields[TableDefinitions.RechargeOrderDtTd._ROD_AMOUNT]);
                }

                // When PRVADMINTAX is not "0", the tax is the percentage of the total with a floor
                // at the minimum. A total of 1000 at 2 percent gives 20, and with a minimum of 25
                // the tax becomes 25. Otherwise the tax is 0.
                if ((Select.SystemParameter(pSpType, "PRVADMINTAX", pInfo).ReturnObject).ToString() != "0")
                {
                    if (lTotalRecharge * (lPercentISS / 100) < lMinISS)
                    {
                        lCalcISS = lMinISS;
                    }
                    else
                    {
                        lCalcISS = lTotalRecharge * (lPercentISS / 100);
                    }


                    pRechargeOrderMtValues.Add(TableDefinitions.RechargeOrderMtTd._ROM_ADMINTAX, lCalcISS);
                }
                else
                {
                    pRechargeOrderMtValues.Add(TableDefinitions.RechargeOrderMtTd._ROM_ADMINTAX, 0m);
                }



                //Adicionar RechargeOrderMt
                OperationResult lOperationResultRechargeOrderMt = RechargeOrderMtDo.Insert(lDataBase, lTransaction, pRechargeOrderMtValues);
                // The detail rows below read ROM_TRANID and ROM_SEQNBR from pRechargeOrderMtValues
                // after this insert, so they depend on the values the insert leaves in that
                // collection.
                lOperationResult.ChildOperationResults.Add(lOperationResultRechargeOrderMt);

                //Se salvou RechargeOrderMt, salvar a RechargeOrderDt
                if (lOperationResultRechargeOrderMt.IsValid)
                {
                    // The total is recounted from details that actually pass and get inserted.
                    // When every detail passes, it equals the first total.
                    lTotalRecharge = 0;
                    foreach (DataFieldCollection lDtFields in pRechargeOrderDtValues)
                    {

                        // Looks for an existing, not-deleted recharge order for this provider,
                        // ISS_ID, CD_ID and card serial. With no match the first-recharge minimum
                        // applies, otherwise the regular minimum. With a first minimum of 50, an
                        // amount of 40 and no match, the error carries 50 formatted as currency in
                        // pCultureUI.
                        lParamRD.Clear();
                        lParamRD.Add(TableDefinitions.RechargeOrderDtTd._PRV_ID, lDtFields[TableDefinitions.RechargeOrderDtTd._PRV_ID]);
                        lParamRD.Add(TableDefinitions.RechargeOrderDtTd._ISS_ID, lDtFields[TableDefinitions.RechargeOrderDtTd._ISS_ID]);
                        lParamRD.Add(TableDefinitions.RechargeOrderDtTd._CD_ID, lDtFields[TableDefinitions.RechargeOrderDtTd._CD_ID]);
                        lParamRD.Add(TableDefinitions.RechargeOrderDtTd._CRD_SNR, lDtFields[TableDefinitions.RechargeOrderDtTd._CRD_SNR]);
                        var lRechargeOrderDt = Select.TableFrom(QueryDictionaries.RechargeOrderQd.qRechargeOrderByCardNoDeleted, lParamRD, pInfo);

                        if (lRechargeOrderDt.Rows.Count == 0)
                        {
                            if (Convert.ToDecimal(lDtFields[TableDefinitions.RechargeOrderDtTd._ROD_AMOUNT]) < lMinFirstRecharge && lMinFirstRecharge > 0)
                            {
                                lOperationResult.AddErrorMessage("FirstRechargeValueLessThatAllowed", string.Format(pCultureUI, "{0:c}", lMinFirstRecharge));
                            }
                        }
                        else
                        {
                            if (Convert.ToDecimal(lDtFields[TableDefinitions.RechargeOrderDtTd._ROD_AMOUNT]) < lMinRecharge && lMinRecharge > 0)
                            {
                                lOperationResult.AddErrorMessage("RechargeValueLessThatAllowed", string.Format(pCultureUI, "{0:c}", lMinRecharge));
                            }
                        }

                        // The maximum is checked on its own, so a single detail can add both a
                        // minimum and a maximum error.
                        if (Convert.ToDecimal(lDtFields[TableDefinitions.RechargeOrderDtTd._ROD_AMOUNT]) > lMaxRecharge && lMaxRecharge > 0)
                        {
                            lOperationResult.AddErrorMessage("RechargeValueHigherThatAllowed", string.Format(pCultureUI, "{0:c}", lMaxRecharge));
                        }

                        // A detail is inserted only while no error has been recorded. After the
                        // first failed check or failed insert the loop breaks, and the remaining
                        // details are neither checked nor inserted.
                        if (lOperationResult.IsValid)
                        {
                            // Links the detail to the master row through the ROM_TRANID and
                            // ROM_SEQNBR read back from the master values.
                            lDtFields.Add(TableDefinitions.RechargeOrderDtTd._ROM_TRANID, pRechargeOrderMtValues[TableDefinitions.RechargeOrderMtTd._ROM_TRANID]);
                            lDtFields.Add(TableDefinitions.RechargeOrderDtTd._ROM_SEQNBR, pRechargeOrderMtValues[TableDefinitions.RechargeOrderMtTd._ROM_SEQNBR]);

                            lOperationResult.ChildOperationResults.Add(RechargeOrderDtDo.Insert(lDataBase, lTransaction, lDtFields));

                            lTotalRecharge += Convert.ToDecimal(lDtFields[TableDefinitions.RechargeOrderDtTd._ROD_AMOUNT]);
                        }
                        else
                        {
                            break;
                        }
                    }

                    if (lOperationResult.IsValid)
                    {
                        //inserir MT            
                        var lOrderMt = new DataFieldCollection();
                        // Builds the ORDERMT row: OD_VALUE is the total of the inserted detail
                        // amounts, OD_ADMINTAX is copied from ROM_ADMINTAX, and dates and user
                        // come from the master values.
                        lOrderMt.Add(TableDefinitions.OrderMtTd._PRV_ID, pRechargeOrderMtValues[TableDefinitions.RechargeOrderMtTd._PRV_ID]);
                        lOrderMt.Add(TableDefinitions.OrderMtTd._OD_DATE, pRechargeOrderMtValues[TableDefinitions.RechargeOrderMtTd._ROM_DATE]);
                        lOrderMt.Add(TableDefinitions.OrderMtTd._OD_VALUE, lTotalRecharge);
                        if (pRechargeOrderMtValues.ContainsKey(TableDefinitions.RechargeOrderMtTd._ROM_ADMINTAX))
                            lOrderMt.Add(TableDefinitions.OrderMtTd._OD_ADMINTAX, pRechargeOrderMtValues[TableDefinitions.RechargeOrderMtTd._ROM_ADMINTAX]);
                        else
                            lOrderMt.Add(TableDefinitions.OrderMtTd._OD_ADMINTAX, 0);
                        lOrderMt.Add(TableDefinitions.OrderMtTd._OD_STATUS, "N");

                        lOrderMt.Add(TableDefinitions.OrderMtTd._OD_REGDATE, pRechargeOrderMtValues[TableDefinitions.RechargeOrderMtTd._ROM_REGDATE]);
                        lOrderMt.Add(TableDefinitions.OrderMtTd._OD_REGUSER, pRechargeOrderMtValues[TableDefinitions.RechargeOrderMtTd._ROM_REGUSER]);
                        lOperationResult.ChildOperationResults.Add(OrderMtDo.Insert(lOrderMt, lDataBase, lTransaction));

                        if (lOperationResult.IsValid)
                        {
                            //inserir DT
                            var lOrderDt = new DataFieldCollection();
                            // OD_ID is read back from lOrderMt after OrderMtDo.Insert. ODT_ID 1
                            // and ODDT_ORDER_ID = ROM_TRANID are the values the ORD subquery in
                            // gListByPrvId joins on, which is how OD_ID and ORDERMT_TOTAL reach
                            // that list.
                            lOrderDt.Add(TableDefinitions.OrderDetailTd._OD_ID, lOrderMt[TableDefinitions.OrderMtTd._OD_ID]);
                            lOrderDt.Add(TableDefinitions.OrderDetailTd._ODT_ID, 1);
                            lOrderDt.Add(TableDefinitions.OrderDetailTd._ODDT_ORDER_ID, pRechargeOrderMtValues[TableDefinitions.RechargeOrderMtTd._ROM_TRANID]);
                            lOrderDt.Add(TableDefinitions.OrderDetailTd._ODDT_ORDEVALUE, lOrderMt[TableDefinitions.OrderMtTd._OD_VALUE]);
                            lOrderDt.Add(TableDefinitions.OrderDetailTd._ODDT_STATUS, "A");

                            lOrderDt.Add(TableDefinitions.OrderDetailTd._ODDT_REGDATE, pRechargeOrderMtValues[TableDefinitions.RechargeOrderMtTd._ROM_REGDATE]);
                            lOrderDt.Add(TableDefinitions.OrderDetailTd._ODDT_REGUSER, pRechargeOrderMtValues[TableDefinitions.RechargeOrderMtTd._ROM_REGUSER]);
                            lOperationResult.ChildOperationResults.Add(OrderDetailDo.Insert(lOrderDt, lDataBase, lTransaction));
                        }

                        // Commit or rollback follows the combined validity of the master, detail,
                        // ORDERMT and ORDERDETAIL results.
                        if (lOperationResult.IsValid)
                        {
                            lOperationResult.Trace("RechargeOrderMtDo: RequestRecharge finalizado, executando commit");
                            lTransaction.Commit();
                        }
                        else
                        {
                            lOperationResult.Trace("RechargeOrderMtDo: RequestRecharge realizado com erros, executando rollback");
                            lTransaction.Rollback();
                        }
                        lTransaction = null; //so fazer rolback dentro do metodo caso a transacao nao tenha sido commitada
                        //Caso o cliente tenha habilitado emissão de boleto no pedido emitir, caso contrário nao gerar boleto físico
                        if (lOperationResult.IsValid)
                        {
                            // Billet creation runs only after the commit. A failed billet adds
                            // ERROR_ON_CREATE_BILLET to the result, but the committed rows stay in
                            // place.
                            if (Settings.ReturnSPValue("BILLETONCREATEORDER", "VTCORP") == "1")
                            {
                                OperationResult lOperationResultWithBillet = OrderMt.CreateBillet(pInfo, lOrderMt[TableDefinitions.OrderMtTd._OD_ID].DBToDecimal(),
                                    pSpType, pReleaseOrderAfterPayment);

                                if (!lOperationResultWithBillet.IsValid)
                                    lOperationResult.AddErrorMessage("ERROR_ON_CREATE_BILLET");
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is kept in the result instead of being thrown. The rollback runs
                // only while lTransaction is not null, so an exception during billet creation
                // leaves the committed rows as they are.
                lOperationResult.OperationException = new SerializableException(ex);
                if (lTransaction != null)
                    lTransaction.Rollback();
            }

            // A live transaction remains here when the ORDERMT block never ran, for example after
            // a failed master insert or a failed detail check. It is committed if the result is
            // still valid and rolled back otherwise.
            if (lTransaction != null)
            {
                if (lOperationResult.IsValid)
                    lTransaction.Commit();
                else
                    lTransaction.Rollback();
            }

            // Callers read success from IsValid, the error messages, the child results and
            // OperationException instead of catching exceptions.
            return lOperationResult;
        }

        #endregion
    }
}
