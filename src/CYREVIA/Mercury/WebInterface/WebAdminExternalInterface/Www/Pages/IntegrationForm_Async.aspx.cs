/*
 * Answers asynchronous JSON calls by picking an action from the RequestType of the posted body.
 * Interface_LoadPage reads the body into a JSONContent and dispatches it to one of four handlers
 * for types "1" to "4". It then writes the handler's JSONContent back as JSON and ends the
 * response. An unknown type echoes the request unchanged. Exceptions from parsing or from a
 * handler become a reply with ReturnId "1" that keeps the requested type, and a serialization
 * failure falls back to an error string.
 */
#pragma warning disable 1591

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages {
    #line 1 "/var/src/MercuryDotNET/WebInterface/WebAdminExternalInterface/Generic/Pages/IntegrationForm_async.aspx" 
    using System;
    
    #line default
    #line hidden
    
    #line 2 "/var/src/MercuryDotNET/WebInterface/WebAdminExternalInterface/Generic/Pages/IntegrationForm_async.aspx" 
    
    #line default
    #line hidden
    
    #line 3 "/var/src/MercuryDotNET/WebInterface/WebAdminExternalInterface/Generic/Pages/IntegrationForm_async.aspx" 
    
    #line default
    #line hidden
    
    #line 4 "/var/src/MercuryDotNET/WebInterface/WebAdminExternalInterface/Generic/Pages/IntegrationForm_async.aspx" 
    
    #line default
    #line hidden
    
    #line 5 "/var/src/MercuryDotNET/WebInterface/WebAdminExternalInterface/Generic/Pages/IntegrationForm_async.aspx" 
    
    #line default
    #line hidden
    
    #line 6 "/var/src/MercuryDotNET/WebInterface/WebAdminExternalInterface/Generic/Pages/IntegrationForm_async.aspx" 
    using System.Web;
    
    #line default
    #line hidden
    
    #line 7 "/var/src/MercuryDotNET/WebInterface/WebAdminExternalInterface/Generic/Pages/IntegrationForm_async.aspx" 
    using System.Web.Security;
    
    #line default
    #line hidden
    
    #line 8 "/var/src/MercuryDotNET/WebInterface/WebAdminExternalInterface/Generic/Pages/IntegrationForm_async.aspx" 
    using System.Web.UI;
    
    #line default
    #line hidden
    
    #line 9 "/var/src/MercuryDotNET/WebInterface/WebAdminExternalInterface/Generic/Pages/IntegrationForm_async.aspx" 
    using System.Web.UI.HtmlControls;
    
    #line default
    #line hidden
    
    #line 10 "/var/src/MercuryDotNET/WebInterface/WebAdminExternalInterface/Generic/Pages/IntegrationForm_async.aspx" 
    using System.Web.UI.WebControls;
    
    #line default
    #line hidden
    
    #line 11 "/var/src/MercuryDotNET/WebInterface/WebAdminExternalInterface/Generic/Pages/IntegrationForm_async.aspx" 
    using System.Web.UI.WebControls.WebParts;
    
    #line default
    #line hidden
    
    #line 12 "/var/src/MercuryDotNET/WebInterface/WebAdminExternalInterface/Generic/Pages/IntegrationForm_async.aspx" 
    
    #line default
    #line hidden
    
    #line 13 "/var/src/MercuryDotNET/WebInterface/WebAdminExternalInterface/Generic/Pages/IntegrationForm_async.aspx" 
    
    #line default
    #line hidden
    
    #line 14 "/var/src/MercuryDotNET/WebInterface/WebAdminExternalInterface/Generic/Pages/IntegrationForm_async.aspx" 
    
    #line default
    #line hidden
    
    #line 15 "/var/src/MercuryDotNET/WebInterface/WebAdminExternalInterface/Generic/Pages/IntegrationForm_async.aspx" 
    using CYREVIA.Mercury.DataObjects;
    
    #line default
    #line hidden
    
    #line 16 "/var/src/MercuryDotNET/WebInterface/WebAdminExternalInterface/Generic/Pages/IntegrationForm_async.aspx" 
    using CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;
    
    #line default
    #line hidden
    
    #line 17 "/var/src/MercuryDotNET/WebInterface/WebAdminExternalInterface/Generic/Pages/IntegrationForm_async.aspx" 
    
    #line default
    #line hidden
    
    #line 18 "/var/src/MercuryDotNET/WebInterface/WebAdminExternalInterface/Generic/Pages/IntegrationForm_async.aspx" 
    
    #line default
    #line hidden
    
    #line 19 "/var/src/MercuryDotNET/WebInterface/WebAdminExternalInterface/Generic/Pages/IntegrationForm_async.aspx" 
    using Newtonsoft.Json;
    
    #line default
    #line hidden
    
    #line 20 "/var/src/MercuryDotNET/WebInterface/WebAdminExternalInterface/Generic/Pages/IntegrationForm_async.aspx" 
    using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;
    
    #line default
    #line hidden
    
    #line 21 "/var/src/MercuryDotNET/WebInterface/WebAdminExternalInterface/Generic/Pages/IntegrationForm_async.aspx" 
    using System.Web.Script.Serialization;
    
    #line default
    #line hidden
    
    
    /// <summary>
    /// IRequiresSessionState gives the page read-write session access for the whole request,
    /// including inside the dispatched handlers.
    /// </summary>
    public class IntegrationForm_Async : CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.BaseIntegrationForm, System.Web.SessionState.IRequiresSessionState {
        
        /// <summary>
        /// Casts the context profile to DefaultProfile, so this throws if the configured profile is
        /// of another type.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        protected System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }
        
        /// <summary>
        /// Load does all the work; the response is ended inside Interface_LoadPage, so no later
        /// page stage adds output.
        /// </summary>
        protected void Page_Load(object sender, System.EventArgs e) {
            Interface_LoadPage();
        }
        
        /// <summary>
        /// This is the main routine to generate content
        /// </summary>
        private void Interface_LoadPage() {
            // Holds the raw request body first and is later reused for the serialized reply.
            String lJSON_Response = string.Empty;
            // Declared outside the try so the catch can echo the type that was read; it stays
            // empty if the failure happens before RequestType is read.
            string lActionRequested = string.Empty;
            JSONContent lJSONResponseObj = new JSONContent();
            try {
                System.IO.StreamReader lStreamReader = new System.IO.StreamReader(this.Request.InputStream);
                lJSON_Response = lStreamReader.ReadToEnd();
                JavaScriptSerializer lSerializer = new JavaScriptSerializer();
        // Lifts JavaScriptSerializer's default limit of 2097152 characters, so large bodies
        // deserialize without throwing.
        lSerializer.MaxJsonLength = Int32.MaxValue;
                JSONContent lJSONRequestObject = lSerializer.Deserialize<JSONContent>(lJSON_Response);
                // A null RequestType matches no case and falls to default, like any unlisted
                // value.
                lActionRequested = lJSONRequestObject.RequestType;
                // Each handler receives the whole request object, and its return value becomes the
                // reply as it stands.
                switch (lActionRequested) {
                    /*
                     * 1: Load One MT/Line information
                     */
                    case "1":
                        lJSONResponseObj = LoadLineMtTable(lJSONRequestObject);
                        break;
                    case "2":
                        lJSONResponseObj = SaveSessionIntegrationList(lJSONRequestObject);
                        break;
                    case "3":
                        lJSONResponseObj = LoadIntegrationsTable(lJSONRequestObject);
                        break;
                    case "4":
                        lJSONResponseObj = ExecuteOperationGroup(lJSONRequestObject);
                        break;
                    default:
                        // Unknown types get the request back untouched; for example, RequestType
                        // "9" yields a reply with the same fields as the body, with no ReturnId
                        // set by this page.
                        lJSONResponseObj = lJSONRequestObject;
                        break;
                }
            }
            catch (Exception ex) {
                // A fresh object replaces any partial handler result. Unlike
                // ConfirmIntegration_Async, no Content is set here, so the reply carries only
                // RequestType, ReturnId "1" and the message.
                lJSONResponseObj = new JSONContent();
                lJSONResponseObj.RequestType = lActionRequested;
                lJSONResponseObj.ReturnId = "1";
                lJSONResponseObj.ReturnMsg = ex.Message;
            }
            // Serialization is guarded on its own, so a reply that cannot be serialized still
            // produces an error body instead of an exception.
            try {
                JavaScriptSerializer lSerializer = new JavaScriptSerializer();
        lSerializer.MaxJsonLength = Int32.MaxValue;
                lJSON_Response = lSerializer.Serialize(lJSONResponseObj);
            }
            catch (Exception ex) {
                // The fallback is the raw string from ReturnAsyncError, not a serialized
                // JSONContent, so the body then lacks the RequestType and ReturnId fields.
                lJSON_Response = ReturnAsyncError(ex);
            }
            // Write, Flush and End sit outside both try blocks; End stops page processing, so the
            // JSON is the whole body.
            this.Response.Write(lJSON_Response);
            this.Response.Flush();
            this.Response.End();
        }
    }
}


#pragma warning restore 1591
