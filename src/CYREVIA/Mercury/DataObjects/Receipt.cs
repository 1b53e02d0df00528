/*
 * Builds the HTML receipt for one order by replacing placeholders such as {NAME} or {TOTAL} in
 * file templates with database values. ReturnOutputHTML reads the main template and hands it to
 * ReplaceHtmlTag. ReplaceHtmlTag runs the order query, then the recharge and card detail queries;
 * it renders one copy of a row template for each detail row and puts the joined copies into
 * {RECHARGEORDERLIST} and {CARDORDERLIST}. ReturnOverDueValue supplies an overdue charge for the
 * total when a system parameter allows it. Failures come back as an OperationException on the
 * OperationResult; only ReturnOverDueValue throws, and its caller turns that into a zero charge.
 */
using System;
using System.Data;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.DataObjects.QueryDictionaries;
using CYREVIA.Mercury.Library.Class;
using CYREVIA.Mercury.Utility;

namespace CYREVIA.Mercury.DataObjects
{
    public static class Receipt
    {
        /// <summary>
        /// Sums the overdue penalty of active ('A') scheduled payments for one provider and one
        /// order, counting null penalties as 0. ReturnOverDueValue binds the &gt;&gt;PRV_ID and
        /// &gt;&gt;OD_ID placeholders.
        /// </summary>
        const string gQUERYRETURNOVERDUEVALUE = "SELECT SUM(NVL(SP_OVERDUEPENALTYAMNT,0)) AS SP_OVERDUEPENALTYAMNT FROM SCHEDULEDPAYMENTS WHERE PRV_ID = >>PRV_ID AND OD_ID = >>OD_ID AND SP_STATUS = 'A'";

        /// <summary>
        /// Método para chamar os métodos necessários para montar o HTML do comprovante de ecompra. Algum problema na operação, verificar exceção
        /// </summary>
        public static OperationResult ReturnOutputHTML (string pPathFileTemplateHTML, string pPathFileTemplateHTMLRechargeOrderList,
            string pPathFileTemplateHTMLCardOrderList, decimal pOdId, System.Globalization.CultureInfo pCultureUI, ConnectionInfo pConnInfo)
        {
            string strOutputHtml = string.Empty;
            OperationResult objOperationResult = new OperationResult();
            try
            {
                // If the main template can't be read, this failed result is the one returned, with
                // its ReturnObject replaced by an empty string.
                objOperationResult = OpenFileTemplateHTML(pPathFileTemplateHTML);
                if(objOperationResult.IsValid)
                {
                    strOutputHtml = objOperationResult.ReturnObject.ToString();
                    // An error inside ReplaceHtmlTag is passed on to the caller with an empty
                    // string.
                    objOperationResult = ReplaceHtmlTag(pPathFileTemplateHTMLRechargeOrderList, pPathFileTemplateHTMLCardOrderList, strOutputHtml, pOdId, pCultureUI, pConnInfo);
                    strOutputHtml = objOperationResult.IsValid ? objOperationResult.ReturnObject.ToString() : string.Empty;
                }
                // This overwrites ReturnObject whether or not the steps succeeded, so a failed
                // result carries an empty string rather than the raw template.
                objOperationResult.ReturnObject = strOutputHtml;
            }
            catch (Exception ex)
            {
                objOperationResult.OperationException = new SerializableException(ex);
            }
            return objOperationResult;
        }

        /// <summary>
        /// Método para ler o arquivo de Template HTML e retorná-lo como uma string
        /// </summary>
        private static OperationResult OpenFileTemplateHTML(string pPathFile)
        {
            OperationResult objOperationResult = new OperationResult();
            try 
            {
                System.IO.FileStream objStream = new System.IO.FileStream(pPathFile, System.IO.FileMode.Open, System.IO.FileAccess.Read);    
                System.IO.StreamReader objReader = new System.IO.StreamReader(objStream);
                objOperationResult.ReturnObject = objReader.ReadToEnd();
                objStream.Close();
            }
            catch (Exception ex)
            {
                objOperationResult.OperationException = new SerializableException(ex);
            }
            return objOperationResult;
        }

        /// <summary>
        ///Método para substituir o texto em HTML com o resultado das consultas e as tags de HTML
        /// </summary>
        private static OperationResult ReplaceHtmlTag(string pPathFileTemplateHTMLRechargeOrderList, string pPathFileTemplateHTMLCardOrderList, string pOutputHtml, 
            decimal pOdId, System.Globalization.CultureInfo pCultureUI, ConnectionInfo pConnInfo)
        {           
            string strCardCode = string.Empty;
            string strRechargeOrderList = string.Empty;
            string strCardOrderList = string.Empty;
            string strTemplateRecharch = string.Empty;
            string strTemplateRechargeOrder = string.Empty;
            string strTemplateCardOrder = string.Empty;  
            string strAutenticate = string.Empty;     
            CYREVIA.Framework.DataBase.DataBase objDatabase;
            SqlQuery objQuery;
            DataTable pDtData, pDtDetRecharge, pDtDetCards;
            decimal noPaidTax = 0;
            DataFieldCollection objDataFieldCollection = new DataFieldCollection();
            OperationResult objOperationResult = new OperationResult();
            try
            {
                //Dados principais do comprovante
                objDatabase = Instance.CreateDatabase(pConnInfo);
                // All three queries in this method share objDatabase and are keyed only by the
                // order id.
                objQuery = new SqlQuery(objDatabase, OrderMtQd.qOrderMtToPrintReceipt);
                objQuery.AddParameter(OrderMtTd._OD_ID.Name, pOdId);
                pDtData = objQuery.ExecuteDataTable();

                //Se retornar a query principal do comprovante popular o HTML
                if (pDtData.Rows.Count > 0)
                {
                    // Only the first row of the order query is used for the header. Text from the
                    // database is HTML-encoded first, so a < or & in a name shows as text instead
                    // of markup.
                    pOutputHtml = pOutputHtml.Replace("{NAME}", System.Net.WebUtility.HtmlEncode(pDtData.Rows[0][UserTd._USR_NAME.Name].ToString()));
                    pOutputHtml = pOutputHtml.Replace("{RG}", System.Net.WebUtility.HtmlEncode(pDtData.Rows[0][UserDocumentsTd._USRDOC_NUMBER_RG.Name].ToString()));
                    pOutputHtml = pOutputHtml.Replace("{CPF}", System.Net.WebUtility.HtmlEncode(pDtData.Rows[0][UserDocumentsTd._USRDOC_NUMBER_CPF.Name].ToString()));                                        
                    // Amounts are formatted as currency with pCultureUI; for example, 2.5 under
                    // pt-BR becomes R$ 2,50.
                    pOutputHtml = pOutputHtml.Replace("{ADMINTAX}", string.Format(pCultureUI, "{0:c}", Convert.ToDecimal(pDtData.Rows[0][OrderMtTd._OD_ADMINTAX.Name])));

                    //Caso exista alguma taxa de atraso no pagamento do período é calculado a diferença para que apareça no comprovante
                    //Só irá ser apresentado no comprovante caso tenha sido passado o parâmetro para não aplicar o 
                    //valor no boleto.                    
                    if (SystemParameters.NOOVERDUETAXRECEIPT == "0")
                    {
                        // Any error reading PRV_ID or computing the charge leaves the charge at 0,
                        // so the receipt still renders.
                        try
                        {
                            //Retorna o valor da taxa de boleto atrasado do período                        
                            decimal Prv_id = Convert.ToDecimal(pDtData.Rows[0]["PRV_ID"].ToString());
                            noPaidTax = ReturnOverDueValue(Prv_id,pOdId, pConnInfo);
                        }
                        catch
                        {
                            noPaidTax = 0;
                        }
                    }
                    // When the parameter is not "0", the charge stays 0 and the tag still shows a
                    // zero amount.
                    pOutputHtml = pOutputHtml.Replace("{NOPAYBILLETTAX}", string.Format(pCultureUI, "{0:c}", noPaidTax));
                    // The total is order value plus admin tax plus overdue charge. For example,
                    // 100.00 + 2.50 + 3.00 gives 105.50, formatted with pCultureUI.
                    pOutputHtml = pOutputHtml.Replace("{TOTAL}", string.Format(pCultureUI, "{0:c}", 
                        Convert.ToDecimal(pDtData.Rows[0][OrderMtTd._OD_VALUE.Name]) + Convert.ToDecimal(pDtData.Rows[0][OrderMtTd._OD_ADMINTAX.Name]) + noPaidTax));

                    pOutputHtml = pOutputHtml.Replace("{USRADD_ADDRESS}", System.Net.WebUtility.HtmlEncode(pDtData.Rows[0]["USRADD_ADDRESS"].ToString()));
                    pOutputHtml = pOutputHtml.Replace("{USRADD_CITY}", System.Net.WebUtility.HtmlEncode(pDtData.Rows[0]["USRADD_CITY"].ToString()));
                    pOutputHtml = pOutputHtml.Replace("{ST_CODE}", System.Net.WebUtility.HtmlEncode(pDtData.Rows[0]["ST_CODE"].ToString()));
                    pOutputHtml = pOutputHtml.Replace("{USRADD_ZIP}", System.Net.WebUtility.HtmlEncode(pDtData.Rows[0]["USRADD_ZIP"].ToString()));
                    pOutputHtml = pOutputHtml.Replace("{USRTEL}", System.Net.WebUtility.HtmlEncode(pDtData.Rows[0]["USRTEL"].ToString()));
                    pOutputHtml = pOutputHtml.Replace("{USRMAIL}", System.Net.WebUtility.HtmlEncode(pDtData.Rows[0]["USRMAIL"].ToString()));
                    //Gera Autenticação
                    decimal sys_id =  Convert.ToDecimal(Select.SystemParameter("GENERAL", "SYS_ID", pConnInfo).ReturnObject);
                    decimal app_id =  Convert.ToDecimal(Select.SystemParameter("GENERAL", "APP_ID", pConnInfo).ReturnObject);                    
                    strAutenticate = Crypto.Encrypt(sys_id + "-" + app_id + "-" + pOdId);
                    pOutputHtml = pOutputHtml.Replace("{AUTENTICATION}", strAutenticate);
                }

                //Detalhes de Recarga
                objQuery = new SqlQuery(objDatabase, RechargeOrderDtQd.qRechargeOrderDtToReceiptByOrderId);
                objQuery.AddParameter(OrderMtTd._OD_ID.Name, pOdId);
                pDtDetRecharge = objQuery.ExecuteDataTable();
                // The detail sections run even when the order query returned no row, which leaves
                // the header tags unreplaced. The row template is read once and used without
                // checking IsValid.
                strTemplateRechargeOrder = OpenFileTemplateHTML(pPathFileTemplateHTMLRechargeOrderList).ReturnObject.ToString();
                foreach (DataRow row in pDtDetRecharge.Rows)
                {
                    // A card code is built only when the row has a non-empty ISS_ID. The shared
                    // collection is cleared first so values from the previous row don't carry
                    // over; rows without an ISS_ID get an empty {CARDCODE}.
                    if (row[CardTd._ISS_ID.Name] != DBNull.Value && row[CardTd._ISS_ID.Name].ToString() != string.Empty)
                    {
                        objDataFieldCollection.Clear();
                        objDataFieldCollection.Add(CardTd._ISS_ID, Convert.ToDecimal(row[CardTd._ISS_ID.Name]));
                        objDataFieldCollection.Add(CardTd._CD_ID, Convert.ToDecimal(row[CardTd._CD_ID.Name]));
                        objDataFieldCollection.Add(CardTd._CRD_SNR, Convert.ToDecimal(row[CardTd._CRD_SNR.Name]));
                        strCardCode = Card.CardCode(objDataFieldCollection).ReturnObject.ToString();

                    }
                    else                    
                       strCardCode = string.Empty;

                    // Each row starts from a fresh copy of the row template; strings are
                    // immutable, so the loaded template is never changed.
                    strTemplateRecharch = strTemplateRechargeOrder;
                    strTemplateRecharch = strTemplateRecharch.Replace("{CARDCODE}", strCardCode);
                    strTemplateRecharch = strTemplateRecharch.Replace("{RECHARGEVALUE}", string.Format(pCultureUI, "{0:c}", Convert.ToDecimal(row[RechargeOrderDtTd._ROD_AMOUNT.Name])));

                    // ToLongDateString formats with the thread's current culture, not with
                    // pCultureUI.
                    strTemplateRecharch = strTemplateRecharch.Replace("{RECHARGEORDERDATE}", Convert.ToDateTime(row[RechargeOrderMtTd._ROM_DATE.Name]).ToLongDateString());

                    // Without a pay date, {RECHARGEPAYORDERDATE} stays in the output as literal
                    // text.
                    if (row[OrderMtTd._OD_PAYDATE.Name] != DBNull.Value)
                        strTemplateRecharch = strTemplateRecharch.Replace("{RECHARGEPAYORDERDATE}", Convert.ToDateTime(row[OrderMtTd._OD_PAYDATE.Name]).ToLongDateString());

                    strTemplateRecharch = strTemplateRecharch.Replace("{RECHARGERECEIPT}", System.Net.WebUtility.HtmlEncode(row[RechargeOrderMtTd._ROM_RECEIPTNBR.Name].ToString()));
                    strTemplateRecharch = strTemplateRecharch.Replace("{RECHARGETRANID}", System.Net.WebUtility.HtmlEncode(row[RechargeOrderMtTd._ROM_TRANID.Name].ToString()));
                    strRechargeOrderList += strTemplateRecharch;
                }
                // With no recharge rows, the tag is replaced by an empty string.
                pOutputHtml = pOutputHtml.Replace("{RECHARGEORDERLIST}", strRechargeOrderList);

                //Detalhes de Vendas de Cartões
                objQuery = new SqlQuery(objDatabase, CardOrderDtQd.qCardOrderDtToReceiptByOrderId);
                objQuery.AddParameter(OrderMtTd._OD_ID.Name, pOdId);
                pDtDetCards = objQuery.ExecuteDataTable();
                // The card row template is read once and used the same way as the recharge one,
                // without checking IsValid.
                strTemplateCardOrder = OpenFileTemplateHTML(pPathFileTemplateHTMLCardOrderList).ReturnObject.ToString();
                foreach (DataRow row in pDtDetCards.Rows)
                {
                    strTemplateRecharch = strTemplateCardOrder;
                    strTemplateRecharch = strTemplateRecharch.Replace("{CARDVALUE}", string.Format(pCultureUI, "{0:c}", Convert.ToDecimal(row[CardOrderDtTd._COD_VALUE.Name])));
                    // Card dates use the short date format, also from the current culture rather
                    // than pCultureUI.
                    strTemplateRecharch = strTemplateRecharch.Replace("{CARDORDERDATE}", Convert.ToDateTime(row[CardOrderMtTd._COM_DATE.Name]).ToShortDateString());
                    // When there is no pay date the tag is left in the output as it is.
                    if (row[CardOrderMtTd._COM_PAYDATE.Name] != DBNull.Value)
                        strTemplateRecharch = strTemplateRecharch.Replace("{CARDPAYORDERDATE}", Convert.ToDateTime(row[CardOrderMtTd._COM_PAYDATE.Name]).ToShortDateString());

                    // DBNull turns into an empty string through ToString, so a missing or empty
                    // receipt number blanks the tag instead of leaving it in place.
                    if (!string.IsNullOrEmpty(row["COM_RECEIPTNBR"].ToString()))
                        strTemplateRecharch = strTemplateRecharch.Replace("{CARDRECEIPT}", System.Net.WebUtility.HtmlEncode(row["COM_RECEIPTNBR"].ToString()));
                    else
                        strTemplateRecharch = strTemplateRecharch.Replace("{CARDRECEIPT}", "");

                    // The transaction id shown for a card row is its COM_ID.
                    strTemplateRecharch = strTemplateRecharch.Replace("{CARDTRANID}", row[CardOrderMtTd._COM_ID.Name].ToString());
                    strCardOrderList += strTemplateRecharch;
                }
                pOutputHtml = pOutputHtml.Replace("{CARDORDERLIST}", strCardOrderList);

                // This line is reached only when every step above succeeded. Otherwise
                // ReturnObject stays unassigned and the exception is stored instead.
                objOperationResult.ReturnObject = pOutputHtml;
            }
            catch (Exception ex)
            {
                objOperationResult.OperationException = new SerializableException(ex);
            }
            return objOperationResult;
        }

        /// <summary>
        /// Retorna a taxa de emissão de boleto atrasada
        /// </summary>
        private static decimal ReturnOverDueValue(decimal pPrv_id, decimal pOd_id, ConnectionInfo pConnInfo)
        {
            try
            {
                SelectCommand objSelectCommand;

                objSelectCommand = new SelectCommand(gQUERYRETURNOVERDUEVALUE);
                objSelectCommand.Fields.Add("PRV_ID", pPrv_id);
                objSelectCommand.Fields.Add("OD_ID", pOd_id);

                // The scalar query runs on a database newly created from the connection info, not
                // on the caller's objDatabase.
                object retorno = objSelectCommand.ReturnScalar(Instance.CreateDatabase(pConnInfo));

                decimal result = 0;
                // SUM over no matching rows gives NULL; both null and DBNull are returned as 0.
                if (retorno != null && retorno != DBNull.Value)
                    result = Convert.ToDecimal(retorno);
                return result;
            }
            catch (Exception e)
            {
                // Errors are rethrown with the original as the inner exception. ReplaceHtmlTag
                // catches them and uses a charge of 0.
                throw new Exception("Erro ao retornar a taxa de boleto atrasado",e);
            }
        }
    }
}
