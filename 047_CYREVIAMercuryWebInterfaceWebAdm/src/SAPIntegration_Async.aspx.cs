/*
 * Serves JSON answers to asynchronous calls chosen by the Command request value: queuing a manual
 * SAP integration request, listing trip details, or cancelling a run. Page_Load hands each command
 * to one handler. Each handler writes one object with code (0 on success, -1 on failure), message
 * and body, then ends the response. The insert handler also reads the logged-in user from session
 * state through the SessionUser property and records who made the request.
 */
using System;
using System.Data;
using System.Web.UI;
using Newtonsoft.Json;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class SAPIntegration_Async : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
    {
        /// <summary>
        /// Get a reference to the session user Object
        /// </summary>
        SystemUserSession SessionUser
        {
            // Returns null when no user is stored under the session key, which the insert handler
            // reports as an expired session.
            get
            {
                if (this.Session["_SessionUser"] == null)
                {
                    return null;
                }
                else
                {
                    return (SystemUserSession)this.Session["_SessionUser"];
                }
            }
            set
            {
                this.Session["_SessionUser"] = value;
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            var Command = this.Request["Command"];
            if (string.IsNullOrEmpty(Command))
            {
                // With no command the caller still gets an empty JSON object it can parse.
                Response.Write("{}");
                Response.End();
                return;
            }

            // Commands are lowercased before matching, so 'Cancel' and 'CANCEL' both reach the
            // cancel handler. An unknown command gets no output from this page.
            switch (Command.ToLower())
            {
                case "insertmanualrequest": ProcessInsertManualRequest();
                    break;
                case "gettripdetails":
                    ProcessGetTripDetails();
                    break;
                case "cancel":
                    ProcessCancel();
                    break;
                default:
                    break;
            }
        }

        private void ProcessInsertManualRequest()
        {
            if (string.IsNullOrEmpty(Request.QueryString["date"]))
            {
                Response.Clear();
                Response.Write(JsonConvert.SerializeObject(new { code = -1, message = this.GetLocalResourceObject("MandatoryDate").ToString(), body = string.Empty }));
                Response.ContentType = "text/json";
                Response.End();
                return;
            }

            DateTime tmpDate;
            // This TryParse overload uses the current thread culture, so how the server's culture
            // settings are configured decides whether an ambiguous day/month string is read
            // day-first or month-first.
            if (!DateTime.TryParse(Request.QueryString["date"], out tmpDate))
            {
                Response.Clear();
                Response.Write(JsonConvert.SerializeObject(new { code = -1, message = this.GetLocalResourceObject("InvalidDate").ToString(), body = string.Empty }));
                Response.ContentType = "text/json";
                Response.End();
                return;
            }

            int Vehicles = 0;
            // A missing or empty vehicles value leaves Vehicles at 0. Only a value that is present
            // but not an integer is rejected.
            if (!string.IsNullOrEmpty(Request.QueryString["vehicles"]) && !int.TryParse(Request.QueryString["vehicles"], out Vehicles))
            {
                Response.Clear();
                Response.Write(JsonConvert.SerializeObject(new { code = -1, message = this.GetLocalResourceObject("InvalidVehicles").ToString(), body = string.Empty }));
                Response.ContentType = "text/json";
                Response.End();
                return;
            }

            // The session is checked after the parameters, so a bad date or vehicle count is
            // reported even when the session has also expired.
            if (SessionUser == null)
            {
                Response.Clear();
                Response.Write(JsonConvert.SerializeObject(new { code = -1, message = "SessionExpired", body = string.Empty }));
                Response.ContentType = "text/json";
                Response.End();
                return;
            }

            DataFieldCollection Fields = new DataFieldCollection();
            Fields.Add(SAPIntegrationMtTd._SIMT_TYPE, "M");
            Fields.Add(SAPIntegrationMtTd._SIMT_STATUS, "W");
            // The arguments are the date and the count joined by a semicolon. The date uses a
            // fixed day-first format that does not depend on culture, so a request with no
            // vehicles gives a value ending in ';0'.
            Fields.Add(SAPIntegrationMtTd._SIMT_ARGS, tmpDate.ToString("dd/MM/yyyy") + ";" + Vehicles);
            Fields.Add(SAPIntegrationMtTd._SIMT_REGDATE, DateTime.Now);
            Fields.Add(SAPIntegrationMtTd._SIMT_REGUSER, SessionUser.TruncName);

            OperationResult opResult = SAPIntegration.Insert(LocalInstance.ConnectionInfo, Fields);

            Response.Clear();
            // On success the message is a fixed key rather than localized text. On failure it
            // carries the exception message from the insert.
            Response.Write(JsonConvert.SerializeObject(new { code = opResult.IsValid ? 0 : -1, message = opResult.IsValid ? "ManualRequestSuccess" : opResult.OperationException.Message, body = string.Empty }));
            Response.ContentType = "text/json";
            Response.End();
        }

        private void ProcessGetTripDetails()
        {
            DataFieldCollection Fields = new DataFieldCollection();
            OperationResult opResult;
            string returnValue = string.Empty;

            // The raw query string value is passed to the lookup without being parsed here.
            Fields.Add(SAPIntegrationDtTd._UDTM_ID, Request.QueryString["UDTM_ID"]);
            opResult = SAPIntegration.ListTripDetails(LocalInstance.ConnectionInfo, Fields);
            if(opResult.IsValid) 
            {
                DataTable dt = (DataTable)opResult.ReturnObject;
                // The table is serialized separately, so body holds a JSON string inside the outer
                // JSON, and the client must parse it a second time.
                returnValue = JsonConvert.SerializeObject(dt);
            }

            Response.Clear();
            // On failure body stays an empty string.
            Response.Write(JsonConvert.SerializeObject(new { code = opResult.IsValid ? 0 : -1, message = opResult.IsValid ? "GetTripDetailsSuccess" : opResult.OperationException.Message, body = returnValue }));
            Response.ContentType = "text/json";
            Response.End();
        }

        private void ProcessCancel()
        {
            OperationResult opResult = SAPIntegration.CancelExec(LocalInstance.ConnectionInfo, Request.QueryString["SIMT_ID"].DBToUInt16());

            Response.Clear();
            // Uses the same reply shape as the other handlers, with an empty body in both
            // outcomes.
            Response.Write(JsonConvert.SerializeObject(new { code = opResult.IsValid ? 0 : -1, message = opResult.IsValid ? "CancelSuccess" : opResult.OperationException.Message, body = string.Empty}));
            Response.ContentType = "text/json";
            Response.End();
        }
    }
}
