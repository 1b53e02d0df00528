/*
 * Answers asynchronous requests with JSON, choosing the action from the "Command" request value. A
 * missing or empty command gets "{}". The one handled command, "spdetail", loads a scheduled
 * payment by its "spid" and writes the first row as a flat string-to-string JSON object. Dates use
 * dd/MM/yyyy or " - ", money uses the culture named by the CurrencyCulture resource, and penalty
 * and interest amounts are shown as money or as a percentage depending on their type column. Query
 * failures or an empty result produce an object with errMsg and Errors, and Response.End closes
 * each written path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Newtonsoft;
using Newtonsoft.Json;
using System.Data;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;
using CYREVIA.Mercury.DataObjects;
using System.Globalization;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class PaymentOrderList_Async : System.Web.UI.Page
    {
        protected System.Web.Profile.DefaultProfile Profile
        {
            get { return (System.Web.Profile.DefaultProfile)this.Context.Profile; }
        }

        protected HttpApplication ApplicationInstance
        {
            get { return this.Context.ApplicationInstance; }
        }

        /// <summary>
        /// Reads the CurrencyCulture resource and builds its specific culture on every call, so
        /// each amount uses that culture's currency symbol and separators rather than those of the
        /// request thread.
        /// </summary>
        private string GetMoney(DataRow pDR, string pProperty)
        {
            string sCurrencyCulture = GetLocalResourceObject("CurrencyCulture").ToString();
            CultureInfo Culture = CultureInfo.CreateSpecificCulture(sCurrencyCulture);
            return pDR[pProperty].DBToDecimal().ToString("C", Culture);
        }

        /// <summary>
        /// Treats the stored value as percentage points: 2.5 becomes 0.025, which the "P" format
        /// shows as 2.50 percent in the current culture's pattern.
        /// </summary>
        private string GetPercentage(DataRow pDR, string pProperty)
        {
            return (pDR[pProperty].DBToDecimal() / 100).ToString("P");
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // The HttpRequest indexer looks in the query string, form, cookies and server
            // variables, so the command may come from a GET or a POST.
            string ActionType = Request["Command"];

            if (String.IsNullOrEmpty(ActionType))
            {
                // Response.End ends the request, so nothing after it is written.
                Response.Write("{}");
                Response.End();
                return;
            }

            // Lower-casing lets "SPDetail" and "spdetail" match the same case; other commands add
            // nothing in this handler.
            switch (ActionType.ToLower())
            {
                case ("spdetail"):

                    // Int32.Parse throws when spid is missing or not a whole number.
                    int sp_id = Int32.Parse(Request["spid"]);
                    OperationResult result = ScheduledPayments.GetScheduledPayment(sp_id, LocalInstance.ConnectionInfo);

                    if (!result.IsValid || result.ReturnObject == null)
                    {
                        // Clear drops anything already buffered, so the body holds only the error
                        // JSON.
                        Response.Clear();
                        Response.Write(JsonConvert.SerializeObject(
                                            new
                                            {
                                                errMsg = "Invalid Query or Empty Return Object",
                                                Errors = result.GetErrorMessages()
                                            }
                                      ));
                        Response.ContentType = "text/json";
                        Response.End();
                        return;
                    }

                    // Only the first row is read, even when the table holds more.
                    DataTable dt = (DataTable)result.ReturnObject;

                    if (dt == null || dt.Rows == null || dt.Rows.Count <= 0)
                    {
                        Response.Clear();
                        Response.Write(JsonConvert.SerializeObject(
                                            new
                                            {
                                                errMsg = "Empty Result or Invalid Conversion",
                                                Errors = result.GetErrorMessages()
                                            }
                                      ));
                        Response.ContentType = "text/json";
                        Response.End();
                        return;
                    }

                    var row = dt.Rows[0];

                    // Dictionary.Add throws on a repeated key, so each key below is added once;
                    // the dictionary serializes to one flat JSON object of strings.
                    var JsonResult = new Dictionary<string, string>();
                    
                    JsonResult.Add("BK_ID", row["BK_ID"].ToString());
                    JsonResult.Add("CED_ID", row["CED_ID"].ToString());

                    JsonResult.Add("PRV_ID", row["PRV_ID"].ToString());
                    JsonResult.Add("SP_TYPE", row["SP_TYPE"].ToString());
                    JsonResult.Add("SP_NN", row["SP_NN"].ToString());
                    JsonResult.Add("SP_ACTION", row["SP_ACTION"].ToString());
                    
                    JsonResult.Add("SPT_ID", row["SPT_ID"].ToString());

                    // A null date is sent as " - " so the client always gets the key.
                    if (!row["SP_DTVCTO"].Equals(DBNull.Value))
                    {
                        JsonResult.Add("SP_DTVCTO", row["SP_DTVCTO"].DBToDateTime().ToString("dd/MM/yyyy"));
                    }
                    else
                    {
                        JsonResult.Add("SP_DTVCTO", " - ");
                    }

                    if (!row["SP_DTPROCESS"].Equals(DBNull.Value))
                    {
                        JsonResult.Add("SP_DTPROCESS", row["SP_DTPROCESS"].DBToDateTime().ToString("dd/MM/yyyy"));
                    }
                    else
                    {
                        JsonResult.Add("SP_DTPROCESS", " - ");
                    }

                    if (!row["SP_DTPAYMENT"].Equals(DBNull.Value))
                    {
                        JsonResult.Add("SP_DTPAYMENT", row["SP_DTPAYMENT"].DBToDateTime().ToString("dd/MM/yyyy"));
                    }
                    else
                    {
                        JsonResult.Add("SP_DTPAYMENT", " - ");
                    }

                    if (!row["SP_DTCREDIT"].Equals(DBNull.Value))
                    {
                        JsonResult.Add("SP_DTCREDIT", row["SP_DTCREDIT"].DBToDateTime().ToString("dd/MM/yyyy"));
                    }
                    else
                    {
                        JsonResult.Add("SP_DTCREDIT", " - ");
                    }
                    // All of these amounts go through GetMoney and so share the resource culture.
                    JsonResult.Add("SP_VALUE", GetMoney(row, "SP_VALUE"));
                    JsonResult.Add("SP_TAXAADMINISTRATIVA", GetMoney(row, "SP_TAXAADMINISTRATIVA"));
                    JsonResult.Add("SP_VALORBOLETO", GetMoney(row, "SP_VALORBOLETO"));
                    JsonResult.Add("SP_SERVICEFEE", GetMoney(row, "SP_SERVICEFEE"));
                    JsonResult.Add("SP_DISCOUNTAMNT", GetMoney(row, "SP_DISCOUNTAMNT"));
                    JsonResult.Add("SP_DELIVERYTAX", GetMoney(row, "SP_DELIVERYTAX"));
                    JsonResult.Add("SP_PAIDTOTALVALUE", GetMoney(row, "SP_PAIDTOTALVALUE"));
                    JsonResult.Add("SP_PAIDINTERESTVALUE", GetMoney(row, "SP_PAIDINTERESTVALUE"));
                    JsonResult.Add("SP_PAIDPENALTYVALUE", GetMoney(row, "SP_PAIDPENALTYVALUE"));

                    // Type "0" means a fixed amount shown as money, and any other type is a rate
                    // shown through GetPercentage. A zero amount is sent as "-" in both branches,
                    // while null dates use " - ". For example, type "1" with an amount of 2 gives
                    // 0.02, shown as 2.00 percent.
                    if (row["SP_PENALTYTYPE"].ToString().Equals("0"))
                    {
                        var PenaltyAmnt = row["SP_PENALTYAMNT"].DBToDecimal();
                        if (PenaltyAmnt.Equals(0))
                            JsonResult.Add("SP_PENALTYAMNT", "-");
                        else
                            JsonResult.Add("SP_PENALTYAMNT", GetMoney(row, "SP_PENALTYAMNT"));
                    }
                    else
                    {
                        var PenaltyAmnt = row["SP_PENALTYAMNT"].DBToDecimal();
                        if (PenaltyAmnt.Equals(0))
                            JsonResult.Add("SP_PENALTYAMNT", "-");
                        else
                            JsonResult.Add("SP_PENALTYAMNT", GetPercentage(row, "SP_PENALTYAMNT"));
                    }

                    // Same rule as the penalty: type "0" is money, any other type is a percentage,
                    // and zero becomes "-".
                    if (row["SP_INTERESTTYPE"].ToString().Equals("0"))
                    {
                        var InterestAmnt = row["SP_INTERESTAMNT"].DBToDecimal();
                        if (InterestAmnt.Equals(0))
                            JsonResult.Add("SP_INTERESTAMNT", "-");
                        else
                            JsonResult.Add("SP_INTERESTAMNT", GetMoney(row, "SP_INTERESTAMNT"));
                    }
                    else
                    {
                        if (row["SP_INTERESTAMNT"].DBToDecimal().Equals(0))
                            JsonResult.Add("SP_INTERESTAMNT", "-");
                        else
                            JsonResult.Add("SP_INTERESTAMNT", GetPercentage(row, "SP_INTERESTAMNT"));
                    }

                    // Resource keys are built from the column values: an SP_FILEGENERATED of "1"
                    // looks up "SP_FILEGENERATED_1", and an SP_STATUS of "p" is upper-cased to
                    // look up "StateP".
                    JsonResult.Add("SP_FILEGENERATED", GetLocalResourceObject("SP_FILEGENERATED_" + row["SP_FILEGENERATED"].ToString()).ToString());
                    JsonResult.Add("SP_STATUS", GetLocalResourceObject("State" + row["SP_STATUS"].ToString().ToUpper()).ToString());
                    JsonResult.Add("WEBCLIENT_ID", row["WEBCLIENT_ID"].ToString());
                    JsonResult.Add("OTHER_ID", row["OTHER_ID"].ToString());

                    JsonResult.Add("OD_ID", row["OD_ID"].ToString());
                    JsonResult.Add("COM_ID", row["COM_ID"].ToString());
                    // Clear comes before Write so only the JSON object is sent, and End stops any
                    // further page output after it.
                    Response.Clear();
                    Response.Write(JsonConvert.SerializeObject(
                                        JsonResult
                                  ));
                    Response.ContentType = "text/json";
                    Response.End();

                    break;
            }
        }
    }
}
