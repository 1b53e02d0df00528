/*
 * Builds the HTML of an order receipt by filling placeholder tags such as {NAME} or {TOTAL} in
 * template files with data read from the database. ReturnOutputHTML reads the main template
 * through OpenFileTemplateHTML and hands the text to ReplaceHtmlTag. ReplaceHtmlTag runs three
 * queries keyed by the order id: one for the order header and buyer, one for recharge items and
 * one for card-order values. Each item row is rendered from its own item template, and the joined
 * pieces replace the {RECHARGEORDERLIST} and {CARDORDERLIST} tags. Errors are caught and returned
 * inside an OperationResult rather than thrown. ReceiptTemplate is a separate filler that replaces
 * {key} tags from a dictionary and throws on failure.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.Library;
using System.Globalization;

namespace CYREVIA.Mercury.Library.Class
{
	/// <summary>
	/// Holds no per-call state: every method takes its inputs as parameters, and only the SQL texts
	/// are shared.
	/// </summary>
	public static class Receipt
    {
        /// <summary>
        /// Header query with the order's value, payment date and admin tax and the buyer's name.
        /// Each scalar subquery fetches the buyer's active ('A') document number of one DT_ID. When
        /// the buyer has no such document the column comes back null, and DBNull's ToString turns
        /// that into an empty tag value.
        /// </summary>
        private static string qOrderMtToPrintReceipt
        {
            get
            {
                return @"
                        SELECT 
                            OD.OD_ID, OD.OD_DATE, OD.OD_VALUE, OD.OD_PAYDATE, OD.OD_ADMINTAX, USR.USR_NAME,         
                            (SELECT USRDOC.USRDOC_NUMBER FROM USERDOCUMENTS USRDOC WHERE USRDOC.USR_ID = USR.USR_ID AND USRDOC.DT_ID = 1 AND USRDOC.USRDOC_STATUS = 'A') AS USRDOC_NUMBER_RG,
                            (SELECT USRDOC.USRDOC_NUMBER FROM USERDOCUMENTS USRDOC WHERE USRDOC.USR_ID = USR.USR_ID AND USRDOC.DT_ID = 6 AND USRDOC.USRDOC_STATUS = 'A') AS USRDOC_NUMBER_CPF
                        FROM
                            ORDERMT OD INNER JOIN USERS USR ON OD.USR_ID = USR.USR_ID
                        WHERE
                            OD.OD_ID = >>OD_ID                        
						";
            }
        }

		/// <summary>
		/// Goes from the order's detail row with ODT_ID 1 to its recharge header (matched on
		/// transaction id and provider) and then to every detail line of that header. Only headers
		/// with ROM_RECSTAT 'A' are kept. The card query below uses ODT_ID 2, so a given order
		/// detail row feeds at most one of the two lists.
		/// </summary>
		private static string qRechargeOrderDtToReceiptByOrderId
		{
			get
			{
				return @"
                        SELECT 
                            ROD.ISS_ID, ROD.CD_ID, ROD.CRD_SNR, ROD.APP_ID, 
                            ROD.ROD_AMOUNT, ROD.ROD_CREDITS, ROD.ROD_STATUS
                        FROM
                            ORDERMT OD INNER JOIN ORDERDETAIL ODT ON OD.OD_ID = ODT.OD_ID AND ODT.ODT_ID = 1   
                            INNER JOIN RECHARGEORDERMT ROM ON ODT.ODDT_ORDER_ID = ROM.ROM_TRANID AND OD.PRV_ID = ROM.PRV_ID
                            INNER JOIN RECHARGEORDERDT ROD ON ROM.PRV_ID = ROD.PRV_ID AND ROM.ROM_TRANID = ROD.ROM_TRANID 
                                                                                      AND ROM.ROM_SEQNBR = ROD.ROM_SEQNBR
                                                                                      AND ROM.ROM_RECSTAT = 'A'                                                              
                        WHERE
                            OD.OD_ID = >>OD_ID";
			}
		}

		/// <summary>
		/// Returns one COD_VALUE per card-order detail line reached from the order's detail rows
		/// with ODT_ID 2; each row becomes one card item in the receipt.
		/// </summary>
		private static string qCardOrderDtToReceiptByOrderId
		{
			get
			{
				return @"
						SELECT 
                            COD.COD_VALUE
                        FROM
                            ORDERMT OD INNER JOIN ORDERDETAIL ODT ON OD.OD_ID = ODT.OD_ID AND ODT.ODT_ID = 2
                            INNER JOIN CARDORDERMT COM ON ODT.ODDT_ORDER_ID = COM.COM_ID AND OD.PRV_ID = COM.PRV_ID
                            INNER JOIN CARDORDERDT COD ON COM.COM_ID = COD.COM_ID
                        WHERE
                            OD.OD_ID = >>OD_ID

						";
			}
		}

		#region ReturnOutputHTML
		/// <summary>
		/// Método que retorna o HTML do recibo que será usado para visualizar e imprimir
		/// </summary>
		/// <param name="pPathFileTemplateHTML">Caminho do arquivo do template HTML principal</param>
		/// <param name="pPathFileTemplateHTMLRechargeOrderList">Caminho do arquivo do template de HTML dos itens de recarga</param>
		/// <param name="pPathFileTemplateHTMLCardOrderList">Caminho do arquivo do template de HTML do pedido de cartão</param>
		/// <param name="pOdId">Id do pedido</param>
		/// <param name="pCultureUI">Cultura configurada</param>
		public static OperationResult ReturnOutputHTML(string pPathFileTemplateHTML, string pPathFileTemplateHTMLRechargeOrderList, string pPathFileTemplateHTMLCardOrderList, decimal pOdId, System.Globalization.CultureInfo pCultureUI)
		{
			// Stays empty when the main template cannot be read, so the result then carries an
			// empty string next to the read error.
			string outputHtml = string.Empty;
			OperationResult oOperationResult = new OperationResult();

			try
			{
				// The result of the file read becomes the method's result, so a read error reaches
				// the caller unchanged.
				oOperationResult = OpenFileTemplateHTML(pPathFileTemplateHTML);

				if (oOperationResult.IsValid)
				{
					outputHtml = oOperationResult.ReturnObject.ToString();
					// An error inside ReplaceHtmlTag is passed on to the caller with an empty
					// string.
					oOperationResult = ReplaceHtmlTag(pPathFileTemplateHTMLRechargeOrderList, pPathFileTemplateHTMLCardOrderList, outputHtml, pOdId, pCultureUI);
					outputHtml = oOperationResult.IsValid ? oOperationResult.ReturnObject.ToString() : string.Empty;
				}

				// Sets ReturnObject on every path that completes the try. After a failed read,
				// callers get an empty string instead of an unset value.
				oOperationResult.ReturnObject = outputHtml;
			}
			catch (Exception exception)
			{
                // The exception is recorded on whichever result object is current when it is
                // thrown.
                oOperationResult.OperationException = new SerializableException(exception);
			}

			return oOperationResult;
		}

		/// <summary>
		/// Método que abre o arquivo de template HTML
		/// </summary>
		/// <param name="pPathFile">Caminho do arquivo de template.</param>
		/// <returns>Retorna o conteúdo do arquivo como uma string</returns>
		private static OperationResult OpenFileTemplateHTML(string pPathFile)
		{
			OperationResult oOperationResult = new OperationResult();

			try
			{
				// Opens the file read-only. StreamReader reads the whole file into one string, as
				// UTF-8 unless a byte order mark says otherwise.
				FileStream oFileStream = new FileStream(pPathFile, FileMode.Open, FileAccess.Read);
				StreamReader oStreamReader = new StreamReader(oFileStream);
				oOperationResult.ReturnObject = oStreamReader.ReadToEnd();
				oFileStream.Close();
			}
			catch (Exception exception)
			{
                // On failure only the exception is recorded and ReturnObject stays unset;
                // ReturnOutputHTML checks IsValid before using the text.
                oOperationResult.OperationException = new SerializableException(exception);
			}

			return oOperationResult;
		}

		/// <summary>
		/// Método que monta o detalhe do recibo que será visualizado ou impresso
		/// </summary>
		/// <param name="pPathFileTemplateHTMLRechargeOrderList">Caminho do arquivo de template HTML dos itens de recarga</param>
		/// <param name="pPathFileTemplateHTMLCardOrderList">Caminho do arquivo de template HTML dos pedidos de cartão</param>
		/// <param name="pOutputHtml">Conteúdo inicial do output HTML, que será usado como base para concatenação</param>
		/// <param name="pOdId">Id do pedido</param>
		/// <param name="pCultureUI">Cultura configurada</param>
		/// <returns>Retorna o HTML do recibo com as tags substituídas</returns>
		private static OperationResult ReplaceHtmlTag(string pPathFileTemplateHTMLRechargeOrderList, string pPathFileTemplateHTMLCardOrderList, string pOutputHtml, decimal pOdId, CultureInfo pCultureUI)
		{
			string cardCode = string.Empty;
			string textHtml = string.Empty;
			string textHtmlOrderRecharge = string.Empty;
			string textHtmlOrderCard = string.Empty;
			string cardOrderListHtml = string.Empty;
			string rechargeOrderListHtml = string.Empty;
			// Shared by every recharge row and cleared before each use.
			DataFieldCollection oDataFieldCollection = new DataFieldCollection();
			OperationResult oOperationResult = new OperationResult();

			try
			{
				// Each query gets its own database object from DataBase.Instance. The >>OD_ID
				// marker in the SQL receives the parameter added on the next line.
				SqlQuery oSqlQuery = new SqlQuery(DataBase.Instance.CreateDatabase(), qOrderMtToPrintReceipt);
				oSqlQuery.AddParameter(OrderMtTd._OD_ID.Name, pOdId);

				DataTable dtOrderMT = oSqlQuery.ExecuteDataTable();

				// With no order row the header tags are left in the HTML unchanged, but both item
				// lists are still built.
				if (dtOrderMT.Rows.Count > 0)
				{
					// The buyer name is HTML-encoded, so a name containing < or & is shown as text
					// instead of being read as markup.
					pOutputHtml = pOutputHtml.Replace("{NAME}", System.Net.WebUtility.HtmlEncode(dtOrderMT.Rows[0][UserTd._USR_NAME.Name].ToString()));
					pOutputHtml = pOutputHtml.Replace("{RG}", dtOrderMT.Rows[0][UserDocumentsTd._USRDOC_NUMBER_RG.Name].ToString());
					pOutputHtml = pOutputHtml.Replace("{CPF}", dtOrderMT.Rows[0][UserDocumentsTd._USRDOC_NUMBER_CPF.Name].ToString());
					pOutputHtml = pOutputHtml.Replace("{ADMINTAX}", string.Format(pCultureUI, "{0:c}", (Convert.ToDecimal(dtOrderMT.Rows[0][OrderMtTd._OD_ADMINTAX.Name]))));
					// TOTAL is value plus admin tax, formatted as currency in pCultureUI. For
					// example, OD_VALUE 50.00 and OD_ADMINTAX 2.50 give 52.50, shown as $52.50
					// under en-US. A null in either column makes Convert.ToDecimal throw, and the
					// catch then turns the whole call into an error result.
					pOutputHtml = pOutputHtml.Replace("{TOTAL}", string.Format(pCultureUI, "{0:c}", (Convert.ToDecimal(dtOrderMT.Rows[0][OrderMtTd._OD_VALUE.Name]) + Convert.ToDecimal(dtOrderMT.Rows[0][OrderMtTd._OD_ADMINTAX.Name]))));
					string authentication = string.Empty;
					// The authentication tag is always replaced with an empty string, so it never
					// reaches the output.
					pOutputHtml = pOutputHtml.Replace("{AUTENTICATION}", authentication);
                }


				oSqlQuery = new SqlQuery(DataBase.Instance.CreateDatabase(), qRechargeOrderDtToReceiptByOrderId);
				oSqlQuery.AddParameter(OrderMtTd._OD_ID.Name, pOdId);

				DataTable dtRechargeOrder = oSqlQuery.ExecuteDataTable();

				// The item template is read once and copied for every row; Replace returns new
				// strings and leaves this text untouched.
				rechargeOrderListHtml = OpenFileTemplateHTML(pPathFileTemplateHTMLRechargeOrderList).ReturnObject.ToString();
				foreach (DataRow dtRechangeOrderRow in dtRechargeOrder.Rows)
				{
					// A card code is built only when the row has a non-empty ISS_ID; otherwise
					// that item's {CARDCODE} tag is emptied.
					if (dtRechangeOrderRow[CardTd._ISS_ID.Name] != DBNull.Value && dtRechangeOrderRow[CardTd._ISS_ID.Name].ToString() != String.Empty)
					{
						// Cleared so that only this row's three key fields are passed to
						// Card.CardCode.
						oDataFieldCollection.Clear();
						oDataFieldCollection.Add(CardTd._ISS_ID, Convert.ToDecimal(dtRechangeOrderRow[CardTd._ISS_ID.Name]));
						oDataFieldCollection.Add(CardTd._CD_ID, Convert.ToDecimal(dtRechangeOrderRow[CardTd._CD_ID.Name]));
						oDataFieldCollection.Add(CardTd._CRD_SNR, Convert.ToDecimal(dtRechangeOrderRow[CardTd._CRD_SNR.Name]));

						cardCode = Card.CardCode(oDataFieldCollection).ReturnObject.ToString();
					}
					else
					{
						cardCode = string.Empty;
					}

					textHtml = rechargeOrderListHtml;

					textHtml = textHtml.Replace("{CARDCODE}", cardCode);
					textHtml = textHtml.Replace("{RECHARGEVALUE}", string.Format(pCultureUI, "{0:c}", (Convert.ToDecimal(dtRechangeOrderRow[RechargeOrderDtTd._ROD_AMOUNT.Name]))));
					// Items are appended in the order the query returns them. With no rows, the
					// list tag is replaced by an empty string.
					textHtmlOrderRecharge += textHtml;
				}

				// Replace swaps every occurrence, so a tag repeated in the main template gets the
				// same list each time.
				pOutputHtml = pOutputHtml.Replace("{RECHARGEORDERLIST}", textHtmlOrderRecharge);

				oSqlQuery = new SqlQuery(DataBase.Instance.CreateDatabase(), qCardOrderDtToReceiptByOrderId);
				oSqlQuery.AddParameter(OrderMtTd._OD_ID.Name, pOdId);

				DataTable dtCardOrder = oSqlQuery.ExecuteDataTable();

				cardOrderListHtml = OpenFileTemplateHTML(pPathFileTemplateHTMLCardOrderList).ReturnObject.ToString();
				foreach (DataRow dtCardOrderRow in dtCardOrder.Rows)
				{
					textHtml = cardOrderListHtml;

					// Each card row yields one copy of the card item template with its value
					// formatted as currency in pCultureUI.
					textHtml = textHtml.Replace("{CARDVALUE}", string.Format(pCultureUI, "{0:c}", Convert.ToDecimal(dtCardOrderRow[CardOrderDtTd._COD_VALUE.Name])));
					textHtmlOrderCard += textHtml;
				}

				pOutputHtml = pOutputHtml.Replace("{CARDORDERLIST}", textHtmlOrderCard);

				// ReturnObject is set only when every query and replacement succeeded.
				oOperationResult.ReturnObject = pOutputHtml;
			}
			catch (Exception exception)
			{
                oOperationResult.OperationException = new SerializableException(exception);
			}

			return oOperationResult;
		}
		#endregion
	}

    /// <summary>
    /// Fills one template file from a dictionary: each entry's value replaces the text "{key}".
    /// Unlike Receipt, it throws instead of returning an OperationResult.
    /// </summary>
    public sealed class ReceiptTemplate
    {
        /// <summary>
        /// Opened by LoadReceiptTemplate and closed at the end of GetReceiptHTML; each call opens a
        /// fresh reader.
        /// </summary>
        private System.IO.StreamReader Template = default(System.IO.StreamReader);
        Dictionary<string, string> _ReceiptData;
        private string _Path;

        public Dictionary<string, string> ReceiptData
        {
            get { return _ReceiptData; }
            set { _ReceiptData = value; }
        }

        public string gPath
        {
            get { return _Path; }
            set { _Path = value; }
        }

        public ReceiptTemplate(Dictionary<string, string> ReceiptData, string pPathTemplate)
        {
            this.ReceiptData = ReceiptData;
            this.gPath = pPathTemplate;
        }

        /// <summary>
        /// Returns true or throws; the thrown exception names the template path and wraps the
        /// original error.
        /// </summary>
        public bool LoadReceiptTemplate()
        {
            try
            {
                //Abre Template passado por parametro
                this.Template = new System.IO.StreamReader(this.gPath);
                return true;

            }
            catch (Exception e)
            {
                throw new Exception("Erro ao tentar abrir o arquivo de template [ " + gPath + " ] ", e);
            }
        }

        /// <summary>
        /// Reopens and reads the template on every call, so changes to the file are picked up
        /// without building a new object.
        /// </summary>
        public string GetReceiptHTML()
        {
            string outputHtml = string.Empty;

            try
            {
                if (this.LoadReceiptTemplate())
                {
                    outputHtml = this.Template.ReadToEnd();

                    foreach (KeyValuePair<string, string> de in this.ReceiptData)
                    {
                        // Replacements run in dictionary enumeration order on the growing text. An
                        // entry TOTAL = "10.00" turns every "{TOTAL}" into "10.00". A value that
                        // itself contains "{OTHER}" can be replaced again by a later entry.
                        outputHtml = outputHtml.Replace("{" + de.Key.ToString() + "}", de.Value.ToString());
                    }
                }

                if(this.Template != null) this.Template.Close();

                //retorna arquivo modificado
                return outputHtml;

            }
            catch (Exception e)
            {
                throw e;

            }
        }
    }

}
