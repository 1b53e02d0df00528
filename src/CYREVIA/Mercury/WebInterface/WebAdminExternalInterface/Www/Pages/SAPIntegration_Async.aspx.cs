/*
 * Answers client-side calls about SAP integration runs with JSON. Page_Load reads the Command
 * value and sends it to one of three handlers: queuing a manual run, returning trip details for
 * one UDTM_ID, or cancelling a run by SIMT_ID. Every handler writes a single object with
 * ReturnCode 0 on success or -1 on failure, a message that is either a key or exception text, and
 * a ReturnObject, then ends the response. Only the manual request checks its input and the session
 * user before touching the database.
 */
using System;
using System.Web;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using Newtonsoft.Json;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class SAPIntegration_Async : Page
    {
        protected new DefaultProfile Profile { get { return (DefaultProfile)this.Context.Profile; } }
        protected new HttpApplication ApplicationInstance { get { return this.Context.ApplicationInstance; } }

        /// <summary>
        /// Returns the logged-in user stored under the session key _SessionUser, or null when
        /// nothing is stored; the manual request turns that null into SessionExpired.
        /// </summary>
        private SystemUserSession SessionUser
        {
            get
            {
                if (Session["_SessionUser"] == null) return null;
                else return (SystemUserSession)Session["_SessionUser"];
            }
            set { Session["_SessionUser"] = value; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {            
            // Request[] searches the query string, form, cookies and server variables, while the
            // handlers read their own arguments from the query string only. The command is
            // lowercased, so matching ignores case.
            string command = Request["Command"];
            if (String.IsNullOrEmpty(command))
            {
                // A missing or empty command gets an empty JSON object and ends the request here.
                Response.Write("{}");
                Response.End();
                return;
            }

            // An unrecognised command matches no case, so nothing is written here.
            switch (command.ToLower())
            {
                case "insertmanualrequest":
                    ProcessInsertManualRequest();
                    break;
                case "gettripdetails":
                    ProcessGetTripDetails();
                    break;
                case "cancel":
                    ProcessCancel();
                    break;
            }
        }

        #region Process Functions

        private void ProcessInsertManualRequest()
        {
            DateTime pStart;
            int pQuantity;
            DataFieldCollection collection;
            OperationResult operation;

            // Checks run in a fixed order: missing date, unparsable date, bad vehicle count, then
            // session. Only the first failure's message is returned.
            if (String.IsNullOrEmpty(Request.QueryString["date"]))
            {
                Response.Clear();
                Response.Write(JsonConvert.SerializeObject(
                    new
                    {
                        ReturnCode = -1,
                        ReturnMessage = GetLocalResourceObject("MandatoryDate").ToString(),
                        ReturnObject = String.Empty
                    }
                ));
                Response.ContentType = "text/json";
                // Response.End stops the request, so nothing after it runs; the return just makes
                // that explicit.
                Response.End();
                return;
            }

            // The date is parsed with DateTime.TryParse under the server's current culture.
            if (!DateTime.TryParse(Request.QueryString["date"], out pStart))
            {
                Response.Clear();
                Response.Write(JsonConvert.SerializeObject(
                    new
                    {
                        ReturnCode = -1,
                        ReturnMessage = GetLocalResourceObject("InvalidDate").ToString(),
                        ReturnObject = String.Empty
                    }
                ));
                Response.ContentType = "text/json";
                Response.End();
                return;
            }

            pQuantity = 0;
            // The vehicle count is optional. When it is absent or empty it stays 0, and only text
            // that fails Int32.TryParse is rejected: vehicles=abc returns InvalidVehicles, while
            // no vehicles value stores 0.
            if (!String.IsNullOrEmpty(Request.QueryString["vehicles"]) && !Int32.TryParse(Request.QueryString["vehicles"], out pQuantity))
            {
                Response.Clear();
                Response.Write(JsonConvert.SerializeObject(
                    new
                    {
                        ReturnCode = -1,
                        ReturnMessage = GetLocalResourceObject("InvalidVehicles").ToString(),
                        ReturnObject = String.Empty
                    }
                ));
                Response.ContentType = "text/json";
                Response.End();
                return;
            }

            if (this.SessionUser == null)
            {
                Response.Clear();
                Response.Write(JsonConvert.SerializeObject(
                    new
                    {
                        ReturnCode = -1,
                        ReturnMessage = "SessionExpired",
                        ReturnObject = String.Empty
                    }
                ));
                Response.ContentType = "text/json";
                Response.End();
                return;
            }

            collection = new DataFieldCollection();
            // The new run is stored with type M and status W, so the list page shows it with
            // dashes in its first two cells and a cancel image.
            collection.Add(TableDefinitions.SAPIntegrationMtTd._SIMT_TYPE, "M");
            collection.Add(TableDefinitions.SAPIntegrationMtTd._SIMT_STATUS, "W");
            // Arguments are stored as the date in dd/MM/yyyy form, a semicolon, then the count;
            // the list page splits this text on the semicolon.
            collection.Add(TableDefinitions.SAPIntegrationMtTd._SIMT_ARGS, pStart.ToString("dd/MM/yyyy") + ";" + pQuantity);
            collection.Add(TableDefinitions.SAPIntegrationMtTd._SIMT_REGDATE, DateTime.Now);
            // Reading TruncName depends on the session check above having passed.
            collection.Add(TableDefinitions.SAPIntegrationMtTd._SIMT_REGUSER, this.SessionUser.TruncName);            

            operation = SAPIntegration.Insert(LocalInstance.ConnectionInfo, collection);
            
            Response.Clear();
            Response.Write(JsonConvert.SerializeObject(
                new
                {
                    ReturnCode = operation.IsValid ? 0 : -1,
                    ReturnMessage = operation.IsValid ? "ManualRequestSuccess" : operation.OperationException.Message,
                    ReturnObject = String.Empty
                }
            ));
            Response.ContentType = "text/json";
            Response.End();
        }

        private void ProcessGetTripDetails()
        {
            DataFieldCollection collection = new DataFieldCollection();
            OperationResult operation;
            String data = String.Empty;

            collection.Add(TableDefinitions.SAPIntegrationDtTd._UDTM_ID, Request.QueryString["UDTM_ID"]);

            operation = SAPIntegration.ListTripDetails(LocalInstance.ConnectionInfo, collection);
            if (operation.IsValid)
            {
                DataTable dt = (DataTable)operation.ReturnObject;
                // The table is serialized on its own and placed in ReturnObject as a string, so
                // the client gets a JSON string it must parse again. The string stays empty when
                // the query fails.
                data = JsonConvert.SerializeObject(dt);
            }

            Response.Clear();
            Response.Write(JsonConvert.SerializeObject(
                new
                {
                    ReturnCode = operation.IsValid ? 0 : -1,
                    ReturnMessage = operation.IsValid ? "GetTripDetailsSuccess" : operation.OperationException.Message,
                    ReturnObject = data
                }
            ));
            Response.ContentType = "text/json";
            Response.End();
        }

        private void ProcessCancel()
        {
            OperationResult operation;
            String data = String.Empty;

            // The SIMT_ID query value is converted with DBToUInt16 before the cancel call.
            operation = SAPIntegration.CancelExec(LocalInstance.ConnectionInfo, CYREVIA.Mercury.DataObjects.Extensions.DBToUInt16(Request.QueryString["SIMT_ID"]));

            Response.Clear();
            Response.Write(JsonConvert.SerializeObject(
                new
                {
                    ReturnCode = operation.IsValid ? 0 : -1,
                    ReturnMessage = operation.IsValid ? "CancelSuccess" : operation.OperationException.Message,
                    ReturnObject = String.Empty
                }
            ));
            Response.ContentType = "text/json";
            Response.End();
        }

        #endregion
    }
}
