/*
 * Routes a posted JSON envelope by its RequestType to one of four inherited handlers and writes
 * the resulting envelope back as the whole response. Type "1" loads the line matrix table, "2"
 * stores a dictionary in session, "3" loads the integrations tables and "4" runs an operation
 * group. Any other value sends the parsed request back unchanged. An exception becomes a fresh
 * envelope with ReturnId "1" and the exception message, tagged with whatever request type had been
 * read.
 */
namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Web.Script.Serialization;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    using CYREVIA.Mercury.DataObjects;

    public class IntegrationForm_Async : BaseIntegrationForm, IRequiresSessionState
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            this.Interface_LoadPage();
        }

        private void Interface_LoadPage()
        {
            string lJSONResponse = string.Empty;
            string lRequestType = string.Empty;
            JSONContent lJSONContent;

            try
            {
                StreamReader reader = new StreamReader(Request.InputStream);
                lJSONResponse = reader.ReadToEnd();

                JavaScriptSerializer javascriptSerializer = new JavaScriptSerializer();
                javascriptSerializer.MaxJsonLength = Int32.MaxValue;
                lJSONContent = javascriptSerializer.Deserialize<JSONContent>(lJSONResponse);

                lRequestType = lJSONContent.RequestType;
                // An unmatched RequestType falls through with lJSONContent still holding the
                // parsed request, which is then serialized back as is.
                switch (lRequestType)
                {
                    case "1": //load LineMatrixTable
                        lJSONContent = this.LoadLineMtTable(lJSONContent);
                        break;

                    case "2": //Save Dictionary in Session
                        lJSONContent = this.SaveSessionIntegrationList(lJSONContent);
                        break;

                    case "3": //Load Integrations Tables
                        lJSONContent = this.LoadIntegrationsTable(lJSONContent);
                        break;
                        
                    case "4": //Execute operation group
                        lJSONContent = this.ExecuteOperationGroup(lJSONContent);
                        break;
                }
            }
            catch (Exception ex)
            {
                lJSONContent = new JSONContent();
                // lRequestType is still empty here when the body failed to parse, because it is
                // set only after deserialization succeeds.
                lJSONContent.RequestType = lRequestType;
                lJSONContent.ReturnId = "1";
                lJSONContent.ReturnMsg = ex.Message;
            }
            
            try
            {
                JavaScriptSerializer javascriptSerializer = new JavaScriptSerializer();
                javascriptSerializer.MaxJsonLength = Int32.MaxValue;
                lJSONResponse = javascriptSerializer.Serialize(lJSONContent);
            }
            catch (Exception ex)
            {
                // When the envelope cannot be serialized, the raw ReturnAsyncError output is
                // written instead.
                lJSONResponse = this.ReturnAsyncError(ex);
            }

            this.Response.Write(lJSONResponse);
            this.Response.Flush();
            // Response.End ends the request after the flush, so nothing from the page markup
            // follows the JSON.
            this.Response.End();
        }
    }
}
