/*
 * Serves one scheduled payment's details as JSON for an asynchronous request, selected by the
 * Command and spid request values. Page_Load reads the scheduled payment through
 * ScheduledPayments.GetScheduledPayment and takes the first row of the returned DataTable. It
 * copies that row into a string-to-string dictionary, formatting dates as dd/MM/yyyy and amounts
 * through GetMoney or GetPercentage. Status and file-generated flags become localized text looked
 * up from local resources. The dictionary is then serialized with Json.NET and the response is
 * ended, and failures are written as an ErrorMessage/ErrorParameters object instead.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Globalization;
using CYREVIA.Mercury.DataObjects;

using Newtonsoft.Json;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class PaymentOrderList_Async : System.Web.UI.Page
    {

        #region ( Methods )

        /// <summary>
        /// Formats a row value as currency in the culture whose name is stored in the page's local
        /// resource CurrencyCulture, not the request's culture; for example, 1234.5 under a
        /// resource value of en-US gives "$1,234.50".
        /// </summary>
        private String GetMoney(DataRow pDR, string pProperty)
        {
            String sCurrency = this.GetLocalResourceObject("CurrencyCulture").ToString();
            CultureInfo specCulture = CultureInfo.CreateSpecificCulture(sCurrency);
            return pDR[pProperty].DBToDecimal().ToString("C", specCulture); ;
        }

        /// <summary>
        /// The stored value is a whole percent, and the "P" format multiplies by 100, so dividing
        /// first cancels that out: 2.5 becomes 0.025 and prints as about "2.50 %" in the current
        /// thread culture.
        /// </summary>
        private String GetPercentage(DataRow pDR, string pProperty)
        {
            return (pDR[pProperty].DBToDecimal() / 100).ToString("P");
        }

        #endregion ( /Methods )

        #region ( Events )

        protected void Page_Load(object sender, EventArgs e)
        {
            // Request[...] searches query string, form, cookies and server variables, so the
            // command may arrive by GET or POST.
            String pCommand = this.Request["Command"];
            if (String.IsNullOrEmpty(pCommand))
            {
                // A missing command still gets a parseable empty JSON object rather than an empty
                // body.
                Response.Write("{}");
                Response.End();
                return;
            }

            // The command is matched without case, but only "spdetail" is handled; any other
            // command writes nothing from this switch.
            switch (pCommand.ToLower())
            {
                case ("spdetail"):

                        // A missing or non-numeric spid makes int.Parse throw, so no JSON error
                        // object is produced for that case.
                        int iSpID = int.Parse(Request["spid"]);
                        OperationResult oResultScheduledPayment = ScheduledPayments.GetScheduledPayment(iSpID, LocalInstance.ConnectionInfo);

                        if (!oResultScheduledPayment.IsValid || oResultScheduledPayment.ReturnObject == null)
                        {
                            // Clear discards any buffered page output so the body holds only the
                            // JSON error.
                            Response.Clear();
                            Response.Write(Newtonsoft.Json.JsonConvert.SerializeObject(new { ErrorMessage = "Invalid Query or Empty Return Object", ErrorParameters = oResultScheduledPayment.GetErrorMessages() }));
                            Response.ContentType = "text/json";
                            Response.End();
                            return;
                        }

                        DataTable dtResult = (DataTable)oResultScheduledPayment.ReturnObject;
                        // Covers a query that succeeded but returned no rows; only the first row
                        // is used when several come back.
                        if (dtResult == null || dtResult.Rows == null || dtResult.Rows.Count <= 0)
                        {
                            Response.Clear();
                            Response.Write(Newtonsoft.Json.JsonConvert.SerializeObject(new { ErrorMessage = "Empty Result or Invalid Conversion", ErrorParameters = oResultScheduledPayment.GetErrorMessages() }));
                            Response.ContentType = "text/json";
                            Response.End();
                            return;
                        }

                        DataRow dr = dtResult.Rows[0];
                        // Dictionary.Add throws on a repeated key, so each field name must be
                        // added exactly once.
                        Dictionary<String, String> jsonData = new Dictionary<String, String>();
                        jsonData.Add("BK_ID", dr["BK_ID"].ToString());
                        jsonData.Add("CED_ID", dr["CED_ID"].ToString());
                        jsonData.Add("PRV_ID", dr["PRV_ID"].ToString());
                        jsonData.Add("SP_TYPE", dr["SP_TYPE"].ToString());
                        jsonData.Add("SP_NN", dr["SP_NN"].ToString());
                        jsonData.Add("SP_ACTION", dr["SP_ACTION"].ToString());
                        jsonData.Add("SPT_ID", dr["SPT_ID"].ToString());

                        // Null dates become " - " with spaces, while zero penalty and interest
                        // amounts below use "-" without spaces.
                        if(!dr["SP_DTVCTO"].Equals(System.DBNull.Value))
                            jsonData.Add("SP_DTVCTO", dr["SP_DTVCTO"].DBToDateTime().ToString("dd/MM/yyyy"));
                        else
                            jsonData.Add("SP_DTVCTO", " - ");

                        if(!dr["SP_DTPROCESS"].Equals(System.DBNull.Value))
                            jsonData.Add("SP_DTPROCESS", dr["SP_DTPROCESS"].DBToDateTime().ToString("dd/MM/yyyy"));
                        else
                            jsonData.Add("SP_DTPROCESS", " - ");

                        if(!dr["SP_DTPAYMENT"].Equals(System.DBNull.Value))
                            jsonData.Add("SP_DTPAYMENT", dr["SP_DTPAYMENT"].DBToDateTime().ToString("dd/MM/yyyy"));
                        else
                            jsonData.Add("SP_DTPAYMENT", " - ");

                        if (!dr["SP_DTCREDIT"].Equals(System.DBNull.Value))
                            jsonData.Add("SP_DTCREDIT", dr["SP_DTCREDIT"].DBToDateTime().ToString("dd/MM/yyyy"));
                        else
                            jsonData.Add("SP_DTCREDIT", " - ");


                        jsonData.Add("SP_VALUE", GetMoney(dr, "SP_VALUE"));
                        jsonData.Add("SP_TAXAADMINISTRATIVA", GetMoney(dr, "SP_TAXAADMINISTRATIVA"));
                        jsonData.Add("SP_VALORBOLETO", GetMoney(dr, "SP_VALORBOLETO"));
                        jsonData.Add("SP_SERVICEFEE", GetMoney(dr, "SP_SERVICEFEE"));
                        jsonData.Add("SP_DISCOUNTAMNT", GetMoney(dr, "SP_DISCOUNTAMNT"));
                        jsonData.Add("SP_DELIVERYTAX", GetMoney(dr, "SP_DELIVERYTAX"));
                        jsonData.Add("SP_PAIDTOTALVALUE", GetMoney(dr, "SP_PAIDTOTALVALUE"));
                        jsonData.Add("SP_PAIDINTERESTVALUE", GetMoney(dr, "SP_PAIDINTERESTVALUE"));
                        jsonData.Add("SP_PAIDPENALTYVALUE", GetMoney(dr, "SP_PAIDPENALTYVALUE"));

                        // Type "0" means a fixed amount shown as currency; any other type is a
                        // rate shown as a percentage. A zero amount prints "-" in both cases, so
                        // with type 1 and amount 2 the output is about "2.00 %", and with type 0
                        // and amount 0 it is "-".
                        if (dr["SP_PENALTYTYPE"].ToString().Equals("0"))
                            if (dr["SP_PENALTYAMNT"].DBToDecimal().Equals(0))
                                jsonData.Add("SP_PENALTYAMNT", "-");
                            else
                                jsonData.Add("SP_PENALTYAMNT", GetMoney(dr, "SP_PENALTYAMNT"));
                        else
                            if (dr["SP_PENALTYAMNT"].DBToDecimal().Equals(0))
                                jsonData.Add("SP_PENALTYAMNT", "-");
                            else
                                jsonData.Add("SP_PENALTYAMNT", GetPercentage(dr, "SP_PENALTYAMNT"));

                        // Same rule as the penalty: type "0" gives currency, any other type gives
                        // a percentage, and a zero amount gives "-".
                        if (dr["SP_INTERESTTYPE"].ToString().Equals("0"))
                            if (dr["SP_INTERESTAMNT"].DBToDecimal().Equals(0))
                                jsonData.Add("SP_INTERESTAMNT", "-");
                            else
                                jsonData.Add("SP_INTERESTAMNT", GetMoney(dr, "SP_INTERESTAMNT"));
                        else
                            if (dr["SP_INTERESTAMNT"].DBToDecimal().Equals(0))
                                jsonData.Add("SP_INTERESTAMNT", "-");
                            else
                                jsonData.Add("SP_INTERESTAMNT", GetPercentage(dr, "SP_INTERESTAMNT"));

                        // The resource key is built from the column value, so a value of 1 looks
                        // up SP_FILEGENERATED_1; each possible value needs a matching local
                        // resource entry.
                        jsonData.Add("SP_FILEGENERATED", this.GetLocalResourceObject("SP_FILEGENERATED_" + dr["SP_FILEGENERATED"].ToString()).ToString());
                        // The status code is upper-cased before lookup, so "p" and "P" both read
                        // the resource StateP.
                        jsonData.Add("SP_STATUS", this.GetLocalResourceObject("State" + dr["SP_STATUS"].ToString().ToUpper()).ToString());

                        jsonData.Add("WEBCLIENT_ID", dr["WEBCLIENT_ID"].ToString());
                        jsonData.Add("OTHER_ID", dr["OTHER_ID"].ToString());
                        jsonData.Add("OD_ID", dr["OD_ID"].ToString());
                        jsonData.Add("COM_ID", dr["COM_ID"].ToString());

                        Response.Clear();
                        // The dictionary serializes as a flat JSON object whose property names are
                        // the column names added above.
                        Response.Write(Newtonsoft.Json.JsonConvert.SerializeObject(jsonData));
                        Response.ContentType = "text/json";
                        Response.End();

                    break;
            }
        }
        #endregion ( /Events )
    }
}
