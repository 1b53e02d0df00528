/*
 * Manages payment-gateway orders stored in Oracle. Start_Order creates an order through
 * PRC_INSERTORDER. ValidateOrder and ValidateRechargeOrderPayment check an order before payment,
 * and the Update methods write to its paygate_orders row. Get_Order_Receipt and
 * GetPaymentProviderOrderId read back the newest signed row for a provider, recharge order and
 * shop. Stored procedures go through DataAccessProcedure, whose constructor fills the shared
 * DataAccess.ConnectionString when it is empty; methods that call DataAccess directly must fill it
 * themselves or rely on an earlier call having done so. Most methods turn failures into return
 * values or audit events instead of exceptions.
 */
using System;
using System.Collections.Generic;
using System.Data.OracleClient;
using CYREVIA.Mercury.TranGate;
using CYREVIA.TranGate.Paygate.Util;

namespace CYREVIA.TranGate.Paygate.Model
{
    /// <summary>
    /// Has no fields: each call builds its own procedure or command, so an instance carries no
    /// state between calls.
    /// </summary>
    public class Paygate
    {

        /// <summary>
        /// Inserts an order via PRC_INSERTORDER and maps P_STATUS to a status string. 100 gives
        /// SUCCESS with the new order id, 200 gives AUTHENTICATION_ERROR, and any other value or
        /// any exception gives UNKNOWN_ERROR. Every non-success result has ordernumber 0, and
        /// shopid is always the configured setting parsed as an int.
        /// </summary>
        public PaygateResult Start_Order(string pSessionId, int pProvider, int pOrderNumber, string pItemDescription,
            int pItemValue)
        {


            PaygateResult result = new PaygateResult();
            try
            {
                DataAccessProcedure dtAcess =
                    new DataAccessProcedure("PRC_INSERTORDER");
                dtAcess.AddParameter("P_PROC_VERSION", 14001,
                    System.Data.ParameterDirection.Input,
                    System.Data.OracleClient.OracleType.UInt32);

                // Order matters: after execution P_ORDERID is read at index 3 and P_STATUS at
                // index 4 of Parameters, so adding or moving a parameter above them shifts those
                // indexes.
                dtAcess.AddParameter("P_RESULT", 0, System.Data.ParameterDirection.Output,
                    System.Data.OracleClient.OracleType.UInt32);
                dtAcess.AddParameter("P_RESULT_MSG", string.Empty,
                    System.Data.ParameterDirection.Output, System.Data.OracleClient.OracleType.VarChar);

                dtAcess.AddParameter("P_ORDERID", 0,
                    System.Data.ParameterDirection.Output,
                    System.Data.OracleClient.OracleType.Int32);

                dtAcess.AddParameter("P_STATUS", 0, System.Data.ParameterDirection.Output,
                    System.Data.OracleClient.OracleType.Int32);
                dtAcess.AddParameter("P_PROVIDERID", pProvider, System.Data.ParameterDirection.Input,
                    System.Data.OracleClient.OracleType.Int32);
                dtAcess.AddParameter("P_RECHARGEORDERNBR", pOrderNumber,
                    System.Data.ParameterDirection.Input, System.Data.OracleClient.OracleType.Int32);
                dtAcess.AddParameter("P_SHOPID",
                    SettingsPaygate.GetSetting("shopid"),
                    System.Data.ParameterDirection.Input, System.Data.OracleClient.OracleType.Int32);
                dtAcess.AddParameter("P_PASSWORD",
                    SettingsPaygate.GetSetting("password"),
                    System.Data.ParameterDirection.Input,
                    System.Data.OracleClient.OracleType.VarChar);
                dtAcess.AddParameter("P_ITEMDESCRIPTION", pItemDescription,
                    System.Data.ParameterDirection.Input,
                    System.Data.OracleClient.OracleType.VarChar);
                dtAcess.AddParameter("P_ITEMPRICE", pItemValue, System.Data.ParameterDirection.Input,
                    System.Data.OracleClient.OracleType.Int32);
                dtAcess.AddParameter("P_SESSIONID", pSessionId, System.Data.ParameterDirection.Input,
                    System.Data.OracleClient.OracleType.VarChar);

                // Output values are written back into the OracleParameter objects in
                // dtAcess.Parameters, which the next two lines read.
                dtAcess.ExecuteNonQuery();

                // Index 4 is P_STATUS (0 version, 1 result, 2 message, 3 order id, 4 status). A
                // DBNull status makes Convert.ToInt32 throw, so that case ends in the catch as
                // UNKNOWN_ERROR.
                int status = Convert.ToInt32(dtAcess.Parameters[4].Value);
                object orderId = dtAcess.Parameters[3].Value;

                if (status == 100)
                {
                    result.status = "SUCCESS";
                    result.ordernumber = orderId;
                    result.shopid = Convert.ToInt32(SettingsPaygate.GetSetting("shopid"));
                }
                else if (status == 200)
                {
                    result.status = "AUTHENTICATION_ERROR";
                    result.ordernumber = 0;
                    result.shopid = Convert.ToInt32(SettingsPaygate.GetSetting("shopid"));
                }
                else
                {
                    result.status = "UNKNOWN_ERROR";
                    result.ordernumber = 0;
                    result.shopid = Convert.ToInt32(SettingsPaygate.GetSetting("shopid"));
                }
            }
            catch (Exception ex)
            {
                result.status = "UNKNOWN_ERROR";
                result.ordernumber = 0;
                result.shopid = Convert.ToInt32(SettingsPaygate.GetSetting("shopid"));
            }

            return result;
        }

        /// <summary>
        /// GetSingleRow takes the first row of the result, so this returns the signature of the
        /// matching order with the highest orderid among those with a non-null signature. NO_RESULT
        /// means no row matched and ERROR means the query threw; callers must tell these markers
        /// apart from real receipt text.
        /// </summary>
        public string Get_Order_Receipt(int pProviderId, int pRechargeOrder)
        {
            try
            {
                var record = DataAccess.GetSingleRow(string.Format("select signature from paygate_orders where " +
                                                                           " ProviderID = {0} and RECHARGEORDERNBR = {1} and shopid ={2} and signature is not null order by orderid desc ",
                    pProviderId, pRechargeOrder, SettingsPaygate.GetSetting("shopid")));
                if (record != null)
                {
                    return record["signature"].ToString();
                }
                else
                {
                    return "NO_RESULT";
                }
            }
            catch (Exception ex)
            {
                return "ERROR";
            }
        }

        /// <summary>
        /// Runs PRC_UPDPENDIGCURRENTDATE for the order id text, provider and configured shop,
        /// without reading its result outputs. A failure is rethrown as a plain Exception that
        /// carries only the message, so the original exception type and stack trace are lost.
        /// </summary>
        public void Set_Order_ConfirmIntegration(int pProviderId, string pOrderId)
        {
            try
            {
                DataAccessProcedure dtAcess =
                    new DataAccessProcedure("PRC_UPDPENDIGCURRENTDATE");

                dtAcess.AddParameter("P_PROC_VERSION", 15001,
                    System.Data.ParameterDirection.Input,
                    System.Data.OracleClient.OracleType.UInt32);

                dtAcess.AddParameter("P_RESULT", 0, System.Data.ParameterDirection.Output,
                    System.Data.OracleClient.OracleType.UInt32);
                dtAcess.AddParameter("P_RESULT_MSG", string.Empty,
                    System.Data.ParameterDirection.Output, System.Data.OracleClient.OracleType.VarChar);

                dtAcess.AddParameter("P_LIST_OD_ID", pOrderId, System.Data.ParameterDirection.Input,
                    System.Data.OracleClient.OracleType.VarChar);
                dtAcess.AddParameter("P_PROVIDERID", pProviderId, System.Data.ParameterDirection.Input,
                    System.Data.OracleClient.OracleType.UInt32);
                dtAcess.AddParameter("P_SHOPID",
                    SettingsPaygate.GetSetting("shopid"),
                    System.Data.ParameterDirection.Input, System.Data.OracleClient.OracleType.UInt32);

                dtAcess.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Returns true only when PRC_VALIDATEORDER reports P_STATUS 100 for the order and
        /// configured shop. It writes one audit event per outcome: valid (100), already paid (200),
        /// invalid together with the status value, or error when anything throws, which also
        /// returns false.
        /// </summary>
        public bool ValidateOrder(int pOrderId)
        {
            try
            {
                string shopId = SettingsPaygate.GetSetting("shopid");

                DataAccessProcedure dtAcess =
                    new DataAccessProcedure("PRC_VALIDATEORDER");
                dtAcess.AddParameter("P_PROC_VERSION", 14001,
                    System.Data.ParameterDirection.Input,
                    System.Data.OracleClient.OracleType.UInt32);

                dtAcess.AddParameter("P_RESULT", 0, System.Data.ParameterDirection.Output,
                    System.Data.OracleClient.OracleType.UInt32);
                dtAcess.AddParameter("P_RESULT_MSG", string.Empty,
                    System.Data.ParameterDirection.Output, System.Data.OracleClient.OracleType.VarChar);

                dtAcess.AddParameter("P_STATUS", 0, System.Data.ParameterDirection.Output,
                    System.Data.OracleClient.OracleType.UInt32);
                dtAcess.AddParameter("P_ORDERID", pOrderId, System.Data.ParameterDirection.Input,
                    System.Data.OracleClient.OracleType.UInt32);
                dtAcess.AddParameter("P_SHOPID", shopId, System.Data.ParameterDirection.Input, 
                    System.Data.OracleClient.OracleType.UInt32);

                dtAcess.ExecuteNonQuery();

                // Index 3 is P_STATUS here, because this procedure has no order-id output ahead of
                // it.
                int status = Convert.ToInt32(dtAcess.Parameters[3].Value);

                if (status == 100)
                {
                    Audit.InsertEvent("TRANGATE", string.Format("PEDIDO {0} E LOJA {1} VALIDOS", pOrderId, shopId));
                }
                // This is a separate if, not an else if. For status 100 neither branch of this
                // chain matches, so 100 logs only the valid message above.
                if (status == 200)
                {
                    Audit.InsertEvent("TRANGATE", string.Format("PEDIDO {0} JA ESTÁ PAGO", pOrderId));
                }
                else if (status != 100)
                {
                    Audit.InsertEvent("TRANGATE",
                        string.Format("PEDIDO {0} NÃO É VALIDO (STATUS = {1})", pOrderId, status));
                }

                return status == 100;
            }
            catch
            {
                Audit.InsertEvent("TRANGATE", string.Format("ERRO AO VALIDAR PEDIDO {0}", pOrderId));
                return false;
            }
        }


        /// <summary>
        /// Binds the values as parameters and has no try/catch. A database error therefore reaches
        /// the caller, and the audit event below is skipped.
        /// </summary>
        public void UpdatePaymentType(int pOrderId, string pPaymentType)
        {

            // DataAccess is called directly rather than through DataAccessProcedure, so the
            // connection string is filled here the same way that constructor fills it.
            if (string.IsNullOrEmpty(DataAccess.ConnectionString))
                DataAccess.ConnectionString = SettingsPaygate.GetSetting("database");
            DataAccess.ExecuteNonQuery("update paygate_orders set paymenttypeid=:p_paymenttype where orderid= :p_orderid",
                new List<OracleParameter>
                {
                    new OracleParameter("p_paymenttype", pPaymentType),
                    new OracleParameter("p_orderid", pOrderId)
                });

            Audit.InsertEvent("TRANGATE", string.Format("PAYMENTTYPE DO PEDIDO {0} ATUALIZADO", pOrderId));
        }

        /// <summary>
        /// Returns true when no order sharing this order's rechargeordernbr has currentstatus 20 or
        /// 70; the count includes this order itself. If any such order exists, this order is
        /// audited as already paid, set to 70 through UpdateCurrentStatus, and false is returned. A
        /// missing order yields a null record whose indexer throws, so that case also ends in the
        /// catch and returns false.
        /// </summary>
        public bool ValidateRechargeOrderPayment(int pOrderId)
        {
            try
            {

                var record = DataAccess.GetSingleRow(string.Format("select * from paygate_orders where orderid = {0}", pOrderId));

                int count = Convert.ToInt32(DataAccess.ExecuteScalar(string.Format(
                    "select count(*) from paygate_orders where rechargeordernbr = {0} and currentstatus in (20,70) ", record["rechargeordernbr"].ToString())));

                if (count > 0)
                {
                    Audit.InsertEvent("TRANGATE", string.Format("PEDIDO {0} JÁ PAGO.", pOrderId));
                    UpdateCurrentStatus(pOrderId, 70);
                }

                return count ==0;
            }
            catch
            {
                Audit.InsertEvent("TRANGATE", string.Format("ERRO AO VALIDAR PAGAMENTO PEDIDO {0}", pOrderId));
                return false;
            }
        }

        /// <summary>
        /// Besides currentstatus, this overwrites paymenttypeid with 600 and laststatusdate with
        /// the database time, whatever the order held before. Failures are audited instead of
        /// thrown, so the caller cannot tell whether the update happened.
        /// </summary>
        public void UpdateCurrentStatus(int pOrderId, int pCurrentStatus)
        {
            try
            {
                DataAccessCommand _dt = new DataAccessCommand(string.Format("update paygate_orders set currentstatus =  {1}, paymenttypeid= 600, laststatusdate = sysdate where orderid = {0} ", pOrderId, pCurrentStatus));
                _dt.ExecuteNonQuery();

                Audit.InsertEvent("TRANGATE", string.Format("STATUS {1} GRAVADO PEDIDO {0} ", pOrderId, pCurrentStatus));
            }
            catch
            {
                Audit.InsertEvent("TRANGATE", string.Format("ERRO AO ATUALIZAR O PEDIDO {0} PARA O STATUS {1}", pOrderId, pCurrentStatus));
            }
        }

        /// <summary>
        /// Stores the confirmation as the order's signature along with the provider order id and
        /// the database time. Errors, including a null pConfirmation failing at Contains, are
        /// audited instead of thrown.
        /// </summary>
        public void UpdateConfirmation(int pOrderId,string pPaymentProviderOrderId, string pConfirmation)
        {
            try
            {
                // Replace turns the single quotes into double quotes, giving <?xml version="1.0"
                // encoding="utf-8"?>. Contains searches the whole text, so the declaration is
                // prepended only when that exact string appears nowhere in it.
                if (!pConfirmation.Contains("<?xml version='1.0' encoding='utf-8'?>".Replace("'", "\"")))
                    pConfirmation = "<?xml version='1.0' encoding='utf-8'?>".Replace("'", "\"") + pConfirmation;
                if (string.IsNullOrEmpty(DataAccess.ConnectionString))
                    DataAccess.ConnectionString = SettingsPaygate.GetSetting("database");
                DataAccess.ExecuteNonQuery("update paygate_orders set signature = :p_signature, paymentproviderorderid = :p_providerorderid, laststatusdate = sysdate where orderid = :p_orderid ",
                    new List<OracleParameter>
                    {
                        new OracleParameter("p_signature", pConfirmation),
                        new OracleParameter("p_providerorderid", (object)pPaymentProviderOrderId ?? DBNull.Value),
                        new OracleParameter("p_orderid", pOrderId)
                    });

                Audit.InsertEvent("TRANGATE", string.Format("RECIBO ATUALIZADO PEDIDO {0} ", pOrderId));
            }
            catch
            {
                Audit.InsertEvent("TRANGATE", string.Format("ERRO AO ATUALIZAR O RECIBO DO PEDIDO {0}", pOrderId));
            }
        }

        /// <summary>
        /// Uses the same filter and ordering as Get_Order_Receipt, so both read the same row. A
        /// NULL paymentproviderorderid comes back as an empty string, because DBNull.ToString
        /// returns one.
        /// </summary>
        public string GetPaymentProviderOrderId(int pProviderId, int pRechargeOrder)
        {
            try
            {
                var record = DataAccess.GetSingleRow(
                    string.Format("select paymentproviderorderid from paygate_orders where " +
                                  " ProviderID = {0} and RECHARGEORDERNBR = {1} and shopid ={2} and signature is not null order by orderid desc ",
                        pProviderId, pRechargeOrder,
                        SettingsPaygate.GetSetting("shopid")));
                if (record != null)
                {
                    return record["paymentproviderorderid"].ToString();
                }
                else
                {
                    return "NO_RESULT";
                }
            }
            catch (Exception ex)
            {
                return "ERROR";
            }
        }
    }
}
