/*
 * Reads order data through static methods that each open a database from the given connection
 * info, run one named query and wrap the DataTable or scalar in an OperationResult, recording any
 * exception instead of throwing. The scalar total methods convert the value to decimal and leave
 * ReturnObject unassigned when the query yields null or DBNull.
 * ReturnRechargeOrderToOrderHistoryDetail builds an in-memory table of display lines from an
 * order's recharge and card rows. It then appends an admin tax line and an optional overdue
 * penalty line, adding every line value to the caller's running total.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects
{
    public static class OrderMt
    {
        /// <summary>
        /// Every field in pFieldOrderMt is passed as a query parameter, so the collection's
        /// contents decide which parameters are sent.
        /// </summary>
        public static OperationResult ReturnOrderMt(DataFieldCollection pFieldOrderMt, ConnectionInfo pConnInfo)
        {
            SqlQuery sqlQuery;
            DataBase dataBase;
            OperationResult operationResult = new OperationResult();
            try
            {
                dataBase = Instance.CreateDatabase(pConnInfo);
                sqlQuery = new SqlQuery(dataBase, QueryDictionaries.OrderMtQd.qReturnOrderMt);
                sqlQuery.AddParameter(pFieldOrderMt);
                operationResult.ReturnObject = sqlQuery.ExecuteDataTable();
            }
            catch (Exception e)
            {
                operationResult.OperationException = new SerializableException(e);
            }
            return operationResult;
        }

        /// <summary>
        /// Same shape as ReturnOrderMt but with the payment-mode query; the whole collection is
        /// again passed as parameters.
        /// </summary>
        public static OperationResult ReturnOrderMtPaymentMode(DataFieldCollection pFieldOrderMt, ConnectionInfo pConnInfo)
        {
            SqlQuery sqlQuery;
            DataBase dataBase;
            OperationResult operationResult = new OperationResult();
            try
            {
                dataBase = Instance.CreateDatabase(pConnInfo);
                sqlQuery = new SqlQuery(dataBase, QueryDictionaries.OrderMtQd.qReturnOrderMtPaymentMode);
                sqlQuery.AddParameter(pFieldOrderMt);
                operationResult.ReturnObject = sqlQuery.ExecuteDataTable();
            }
            catch (Exception e)
            {
                operationResult.OperationException = new SerializableException(e);
            }
            return operationResult;
        }

        /// <summary>
        /// Unlike the two methods above, only OD_ID is read from pFieldOrderMt, and any other
        /// fields in the collection are ignored.
        /// </summary>
        public static OperationResult ReturnOrderMtToCreateScheduledPayments(DataFieldCollection pFieldOrderMt, ConnectionInfo pConnInfo)
        {
            SqlQuery sqlQuery;
            DataBase dataBase;
            OperationResult operationResult = new OperationResult();
            try
            {
                dataBase = Instance.CreateDatabase(pConnInfo);
                sqlQuery = new SqlQuery(dataBase, QueryDictionaries.OrderMtQd.qReturnOrderMtToCreateScheduledPayments);
                sqlQuery.AddParameter(TableDefinitions.OrderMtTd._OD_ID.Name, pFieldOrderMt[TableDefinitions.OrderMtTd._OD_ID]);
                operationResult.ReturnObject = sqlQuery.ExecuteDataTable();
            }
            catch (Exception e)
            {
                operationResult.OperationException = new SerializableException(e);
            }
            return operationResult;
        }

        /// <summary>
        /// ExecuteScalar returning null (no row) or DBNull (a NULL value) leaves ReturnObject
        /// unassigned. Callers must therefore handle a missing ReturnObject as well as a decimal.
        /// </summary>
        public static OperationResult ReturnBalanceRechargeOrder(DataFieldCollection pFieldOrderMt, ConnectionInfo pConnInfo)
        {
            object obj = 0;
            SqlQuery sqlQuery;
            DataBase dataBase;
            OperationResult operationResult = new OperationResult();
            try
            {
                dataBase = Instance.CreateDatabase(pConnInfo);
                sqlQuery = new SqlQuery(dataBase, QueryDictionaries.OrderMtQd.qReturnRechargeOrderTotal);
                sqlQuery.AddParameter(TableDefinitions.OrderMtTd._OD_ID.Name, pFieldOrderMt[TableDefinitions.OrderMtTd._OD_ID]);
                obj = sqlQuery.ExecuteScalar();
                if (obj != null && obj != DBNull.Value)
                    operationResult.ReturnObject = Convert.ToDecimal(obj);
            }
            catch (Exception e)
            {
                operationResult.OperationException = new SerializableException(e);
            }
            return operationResult;
        }

        /// <summary>
        /// Mirrors ReturnBalanceRechargeOrder over the card order total query, with the same null
        /// and DBNull handling.
        /// </summary>
        public static OperationResult ReturnBalanceCardOrder(DataFieldCollection pFieldOrderMt, ConnectionInfo pConnInfo)
        {
            object obj = 0;
            SqlQuery sqlQuery;
            DataBase dataBase;
            OperationResult operationResult = new OperationResult();
            try
            {
                dataBase = Instance.CreateDatabase(pConnInfo);
                sqlQuery = new SqlQuery(dataBase, QueryDictionaries.OrderMtQd.qReturnCardOrderTotal);
                sqlQuery.AddParameter(TableDefinitions.OrderMtTd._OD_ID.Name, pFieldOrderMt[TableDefinitions.OrderMtTd._OD_ID]);
                obj = sqlQuery.ExecuteScalar();
                if (obj != null && obj != DBNull.Value)
                    operationResult.ReturnObject = Convert.ToDecimal(obj);
            }
            catch (Exception e)
            {
                operationResult.OperationException = new SerializableException(e);
            }
            return operationResult;
        }

        /// <summary>
        /// Takes the order id directly as a decimal instead of reading it from a field collection.
        /// </summary>
        public static OperationResult ReturnOrderDetailByOrderId(decimal pOdId, ConnectionInfo pConnInfo)
        {
            SqlQuery sqlQuery;
            DataBase dataBase;
            OperationResult operationResult = new OperationResult();
            try
            {
                dataBase = Instance.CreateDatabase(pConnInfo);
                sqlQuery = new SqlQuery(dataBase, QueryDictionaries.OrderMtQd.qReturnOrderDetailtByOrderId);
                sqlQuery.AddParameter(TableDefinitions.OrderMtTd._OD_ID.Name, pOdId);
                operationResult.ReturnObject = sqlQuery.ExecuteDataTable();
            }
            catch (Exception e)
            {
                operationResult.OperationException = new SerializableException(e);
            }
            return operationResult;
        }

        public static OperationResult ReturnRechargeOrderByOrderMt(DataFieldCollection pFieldOrderMt, ConnectionInfo pConnInfo)
        {
            SqlQuery sqlQuery;
            DataBase dataBase;
            OperationResult operationResult = new OperationResult();
            try
            {
                dataBase = Instance.CreateDatabase(pConnInfo);
                sqlQuery = new SqlQuery(dataBase, QueryDictionaries.OrderMtQd.qReturnRechargeOrderByOrderMt);
                sqlQuery.AddParameter(TableDefinitions.OrderMtTd._OD_ID.Name, pFieldOrderMt[TableDefinitions.OrderMtTd._OD_ID]);
                operationResult.ReturnObject = sqlQuery.ExecuteDataTable();
            }
            catch (Exception e)
            {
                operationResult.OperationException = new SerializableException(e);
            }
            return operationResult;
        }

        /// <summary>
        /// Like ReturnRechargeOrderByOrderMt, this uses only OD_ID and returns the query's
        /// DataTable unchanged.
        /// </summary>
        public static OperationResult ReturnCardOrderByOrderMt(DataFieldCollection pFieldOrderMt, ConnectionInfo pConnInfo)
        {
            SqlQuery sqlQuery;
            DataBase dataBase;
            OperationResult operationResult = new OperationResult();
            try
            {
                dataBase = Instance.CreateDatabase(pConnInfo);
                sqlQuery = new SqlQuery(dataBase, QueryDictionaries.OrderMtQd.qReturnCardOrderByOrderMt);
                sqlQuery.AddParameter(TableDefinitions.OrderMtTd._OD_ID.Name, pFieldOrderMt[TableDefinitions.OrderMtTd._OD_ID]);
                operationResult.ReturnObject = sqlQuery.ExecuteDataTable();
            }
            catch (Exception e)
            {
                operationResult.OperationException = new SerializableException(e);
            }
            return operationResult;
        }

        /// <summary>
        /// Forwards to the full overload with string.Empty as the overdue penalty description,
        /// which makes that overload skip the penalty line.
        /// </summary>
        public static OperationResult ReturnRechargeOrderToOrderHistoryDetail(DataFieldCollection pFieldOrderMt, ConnectionInfo pConnInfo, ref decimal pTotal,
            string pRechargeWithCard, string pRechargeWithoutCard, string pCardItemDesc, string pTaxAdminDesc,
            string pStatusWaitingRecharge, string pStatusReadyToRecharge, string pStatusloaded, string pStatusCandidateDevolution, string pStatusReturned,
            string pStatusTransferred, string pStatusCandidateCancel, string pStatusCancel, string pStatusRechargedParcial, string pStatusExpirated, string pStatusReactivated)
        {
            return ReturnRechargeOrderToOrderHistoryDetail(pFieldOrderMt, pConnInfo, ref pTotal, pRechargeWithCard, pRechargeWithoutCard, pCardItemDesc, pTaxAdminDesc, pStatusWaitingRecharge, pStatusReadyToRecharge,
                                                            pStatusloaded, pStatusCandidateDevolution, pStatusReturned, pStatusTransferred, pStatusCandidateCancel,
                                                            pStatusCancel, pStatusRechargedParcial, pStatusExpirated, pStatusReactivated, string.Empty);
        }

        /// <summary>
        /// pTotal is added to and never reset, so the caller's starting value is part of the
        /// result. The table gets one line per recharge row, one per card row, one admin tax line
        /// and, when pOverduePenaltyDesc is not empty, one penalty line. Example: pTotal 0,
        /// recharges of 50 and 30, one card of 10 and an admin tax of 5 give pTotal 95 and four
        /// lines.
        /// </summary>
        public static OperationResult ReturnRechargeOrderToOrderHistoryDetail(DataFieldCollection pFieldOrderMt, ConnectionInfo pConnInfo, ref decimal pTotal,
            string pRechargeWithCard, string pRechargeWithoutCard, string pCardItemDesc, string pTaxAdminDesc,
            string pStatusWaitingRecharge, string pStatusReadyToRecharge, string pStatusloaded, string pStatusCandidateDevolution, string pStatusReturned,
            string pStatusTransferred, string pStatusCandidateCancel, string pStatusCancel, string pStatusRechargedParcial, string pStatusExpirated, string pStatusReactivated, string pOverduePenaltyDesc)
        {
            decimal taxAdm = 0;
            decimal spOverdueValue = 0;
            DataRow dataRow;
            SqlQuery sqlQuery;
            DataBase dataBase;
            DataTable dataTable,dt2;
            OperationResult operationResult = new OperationResult();
            DataFieldCollection fieldValues = new DataFieldCollection();
            try
            {
                // Only recharge lines get an ItemStatus; the card, tax and penalty lines leave it
                // unset.
                dataTable = new DataTable();
                dataTable.Columns.Add(new DataColumn("ItemDesc", typeof(System.String)));
                dataTable.Columns.Add(new DataColumn("ItemValue", typeof(System.Decimal)));
                dataTable.Columns.Add(new DataColumn("ItemStatus", typeof(System.String)));

                dataBase = Instance.CreateDatabase(pConnInfo);
                sqlQuery = new SqlQuery(dataBase, QueryDictionaries.OrderMtQd.qReturnRechargeOrderToOrderHistoryDetail);
                sqlQuery.AddParameter(TableDefinitions.OrderMtTd._OD_ID.Name, pFieldOrderMt[TableDefinitions.OrderMtTd._OD_ID]);
                DataTable dtRecharge = sqlQuery.ExecuteDataTable();

                // The penalty comes from the last recharge row whose SP_OVERDUEPENALTYAMNT is not
                // DBNull. Penalties of 2, DBNull and 3 on three rows give 3, not 5, and with no
                // such row the penalty stays 0.
                if (dtRecharge != null && dtRecharge.Rows != null)
                {
                    foreach (DataRow dry in dtRecharge.Rows)
                    {
                        if (dry[TableDefinitions.ScheduledPaymentTd._SP_OVERDUEPENALTYAMNT.Name] != DBNull.Value)
                            spOverdueValue = Convert.ToDecimal(dry[TableDefinitions.ScheduledPaymentTd._SP_OVERDUEPENALTYAMNT.Name]);
                    }
                }

                foreach (DataRow dr in dtRecharge.Rows)
                {
                    dataRow = dataTable.NewRow();
                    fieldValues.Clear();
                    // fieldValues is cleared and reused for each row and carries the three card
                    // key fields to Card.CardCode.
                    fieldValues.Add(TableDefinitions.CardTd._ISS_ID, dr[TableDefinitions.CardTd._ISS_ID.Name]);
                    fieldValues.Add(TableDefinitions.CardTd._CD_ID, dr[TableDefinitions.CardTd._CD_ID.Name]);
                    fieldValues.Add(TableDefinitions.CardTd._CRD_SNR, dr[TableDefinitions.CardTd._CRD_SNR.Name]);

                    // DBNull.ToString() gives an empty string, so a row missing any of ISS_ID,
                    // CD_ID or CRD_SNR is labelled pRechargeWithoutCard without calling
                    // Card.CardCode. Otherwise the label is pRechargeWithCard, a space and the
                    // card code.
                    if (string.IsNullOrEmpty(dr[TableDefinitions.CardTd._ISS_ID.Name].ToString()) || string.IsNullOrEmpty(dr[TableDefinitions.CardTd._CD_ID.Name].ToString())
                        || string.IsNullOrEmpty(dr[TableDefinitions.CardTd._CRD_SNR.Name].ToString()))
                        dataRow["ItemDesc"] = pRechargeWithoutCard;
                    else
                        dataRow["ItemDesc"] = pRechargeWithCard + " " + Card.CardCode(fieldValues).ReturnObject;

                    dataRow["ItemValue"] = Convert.ToDecimal(dr[TableDefinitions.RechargeOrderDtTd._ROD_AMOUNT.Name]);

                    // The status code is read by column position 6 of the query result, not by
                    // name, so changing the query's column order changes which value is mapped.
                    // Codes 0 to 11 map to the status labels, with 9 and 10 both giving
                    // pStatusExpirated. Any other value, including an empty one from DBNull, gives
                    // an empty status.
                    switch (dr.ItemArray[6].ToString())
                    {
                        case "0":
                            dataRow["ItemStatus"] = pStatusWaitingRecharge;
                            break;
                        case "1":
                            dataRow["ItemStatus"] = pStatusReadyToRecharge;
                            break;
                        case "2":
                            dataRow["ItemStatus"] = pStatusloaded;
                            break;
                        case "3":
                            dataRow["ItemStatus"] = pStatusCandidateDevolution;
                            break;
                        case "4":
                            dataRow["ItemStatus"] = pStatusReturned;
                            break;
                        case "5":
                            dataRow["ItemStatus"] = pStatusTransferred;
                            break;
                        case "6":
                            dataRow["ItemStatus"] = pStatusCandidateCancel;
                            break;
                        case "7":
                            dataRow["ItemStatus"] = pStatusCancel;
                            break;
                        case "8":
                            dataRow["ItemStatus"] = pStatusRechargedParcial;
                            break;
                        case "9":
                            dataRow["ItemStatus"] = pStatusExpirated;
                            break;
                        case "10":
                            dataRow["ItemStatus"] = pStatusExpirated;
                            break;
                        case "11":
                            dataRow["ItemStatus"] = pStatusReactivated;
                            break;
                        default:
                            dataRow["ItemStatus"] = string.Empty;
                            break;

                    }
                    // taxAdm is overwritten on every row, so the admin tax line uses the
                    // OD_ADMINTAX of the last row read, recharge or card. It is added to the total
                    // once, not once per row.
                    taxAdm = Convert.ToDecimal(dr[TableDefinitions.OrderMtTd._OD_ADMINTAX.Name]);                                                      
                    // A DBNull amount makes Convert.ToDecimal throw, so the method returns only
                    // the exception. Because pTotal is passed by ref, it keeps whatever was added
                    // before the throw.
                    pTotal = pTotal + Convert.ToDecimal(dr[TableDefinitions.RechargeOrderDtTd._ROD_AMOUNT.Name]);
                    
                    dataTable.Rows.Add(dataRow);
                }


                // Card order lines reuse the same database object, and each contributes COM_VALUE
                // both as its line value and to the total.
                sqlQuery = new SqlQuery(dataBase, QueryDictionaries.OrderMtQd.qReturnCardOrderToOrderHistoryDetail);
                sqlQuery.AddParameter(TableDefinitions.OrderMtTd._OD_ID.Name, pFieldOrderMt[TableDefinitions.OrderMtTd._OD_ID]);
                dt2 = sqlQuery.ExecuteDataTable();
                foreach (DataRow dr in dt2.Rows)
                {
                    dataRow = dataTable.NewRow();
                    dataRow["ItemDesc"] = pCardItemDesc;
                    dataRow["ItemValue"] = Convert.ToDecimal(dr[TableDefinitions.CardOrderMtTd._COM_VALUE.Name]);
                    taxAdm = Convert.ToDecimal(dr[TableDefinitions.OrderMtTd._OD_ADMINTAX.Name]);
                    pTotal = pTotal + Convert.ToDecimal(dr[TableDefinitions.CardOrderMtTd._COM_VALUE.Name]);
                    dataTable.Rows.Add(dataRow);
                }

                // The admin tax line is appended even when both queries return no rows, in which
                // case its value is 0.
                dataRow = dataTable.NewRow();
                dataRow["ItemDesc"] = pTaxAdminDesc;
                dataRow["ItemValue"] = taxAdm;
                pTotal = pTotal + taxAdm;

                dataTable.Rows.Add(dataRow);

                // This line is skipped when pOverduePenaltyDesc is null or empty, as it is when
                // called through the shorter overload.
                if (!string.IsNullOrEmpty(pOverduePenaltyDesc))
                {
                    dataRow = dataTable.NewRow();
                    dataRow["ItemDesc"] = pOverduePenaltyDesc;
                    dataRow["ItemValue"] = spOverdueValue;

                    pTotal = pTotal + spOverdueValue;

                    dataTable.Rows.Add(dataRow);
                }

                operationResult.ReturnObject = dataTable;
            }
            catch (Exception e)
            {
                operationResult.OperationException = new SerializableException(e);
            }
            return operationResult;
        }

        /// <summary>
        /// The database is opened here, but the query runs in OrderMtDo.SelPendingPayGateRequest.
        /// That method's OperationResult replaces the local one and is returned as is, and only
        /// exceptions thrown during the call are recorded here.
        /// </summary>
        public static OperationResult ReturnSelPendingPayGateRequest(DataFieldCollection pFieldValue, ConnectionInfo pConnInfo) 
        {
            DataBase dataBase;
            OperationResult operationResult = new OperationResult();
            
            try
            {
                dataBase = Instance.CreateDatabase(pConnInfo);
                operationResult = OrderMtDo.SelPendingPayGateRequest(dataBase, pFieldValue);
            }
            catch (Exception e)
            {
                operationResult.OperationException = new SerializableException(e);
            }
            return operationResult;
        }
    }
}
