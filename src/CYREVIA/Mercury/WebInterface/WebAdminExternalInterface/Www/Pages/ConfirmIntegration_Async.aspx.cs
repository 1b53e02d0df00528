/*
 * Saves an integration matrix posted as JSON and writes a JSON reply straight to the response.
 * Interface_LoadPage reads and unwraps the request body, hands the resulting dictionary to
 * SaveIntegrationMatrix, then serializes whatever JSONContent comes back. SaveIntegrationMatrix
 * drops entries with EditStatus 1 or 6 and passes the rest to LineIntegration.Save. When that save
 * fails, it removes the ids that did save from the "IntegrationList" dictionary held in session.
 * Failures in reading, parsing, saving or serializing are caught and turned into an error reply
 * instead of escaping the page.
 */
#pragma warning disable 1591

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages {
    #line 1 "/var/src/MercuryDotNET/WebInterface/WebAdminExternalInterface/Generic/Pages/ConfirmIntegration_async.aspx" 
    using System;
    
    #line default
    #line hidden
    
    #line 2 "/var/src/MercuryDotNET/WebInterface/WebAdminExternalInterface/Generic/Pages/ConfirmIntegration_async.aspx" 
    using System.Collections;
    
    #line default
    #line hidden
    
    #line 3 "/var/src/MercuryDotNET/WebInterface/WebAdminExternalInterface/Generic/Pages/ConfirmIntegration_async.aspx" 
    
    #line default
    #line hidden
    
    #line 4 "/var/src/MercuryDotNET/WebInterface/WebAdminExternalInterface/Generic/Pages/ConfirmIntegration_async.aspx" 
    
    #line default
    #line hidden
    
    #line 5 "/var/src/MercuryDotNET/WebInterface/WebAdminExternalInterface/Generic/Pages/ConfirmIntegration_async.aspx" 
    
    #line default
    #line hidden
    
    #line 6 "/var/src/MercuryDotNET/WebInterface/WebAdminExternalInterface/Generic/Pages/ConfirmIntegration_async.aspx" 
    using System.Web;
    
    #line default
    #line hidden
    
    #line 7 "/var/src/MercuryDotNET/WebInterface/WebAdminExternalInterface/Generic/Pages/ConfirmIntegration_async.aspx" 
    using System.Web.Security;
    
    #line default
    #line hidden
    
    #line 8 "/var/src/MercuryDotNET/WebInterface/WebAdminExternalInterface/Generic/Pages/ConfirmIntegration_async.aspx" 
    using System.Web.UI;
    
    #line default
    #line hidden
    
    #line 9 "/var/src/MercuryDotNET/WebInterface/WebAdminExternalInterface/Generic/Pages/ConfirmIntegration_async.aspx" 
    using System.Web.UI.HtmlControls;
    
    #line default
    #line hidden
    
    #line 10 "/var/src/MercuryDotNET/WebInterface/WebAdminExternalInterface/Generic/Pages/ConfirmIntegration_async.aspx" 
    using System.Web.UI.WebControls;
    
    #line default
    #line hidden
    
    #line 11 "/var/src/MercuryDotNET/WebInterface/WebAdminExternalInterface/Generic/Pages/ConfirmIntegration_async.aspx" 
    using System.Web.UI.WebControls.WebParts;
    
    #line default
    #line hidden
    
    #line 12 "/var/src/MercuryDotNET/WebInterface/WebAdminExternalInterface/Generic/Pages/ConfirmIntegration_async.aspx" 
    using System.Xml.Linq;
    
    #line default
    #line hidden
    
    #line 13 "/var/src/MercuryDotNET/WebInterface/WebAdminExternalInterface/Generic/Pages/ConfirmIntegration_async.aspx" 
    using System.Data;
    
    #line default
    #line hidden
    
    #line 14 "/var/src/MercuryDotNET/WebInterface/WebAdminExternalInterface/Generic/Pages/ConfirmIntegration_async.aspx" 
    
    #line default
    #line hidden
    
    #line 15 "/var/src/MercuryDotNET/WebInterface/WebAdminExternalInterface/Generic/Pages/ConfirmIntegration_async.aspx" 
    using CYREVIA.Mercury.DataObjects;
    
    #line default
    #line hidden
    
    #line 16 "/var/src/MercuryDotNET/WebInterface/WebAdminExternalInterface/Generic/Pages/ConfirmIntegration_async.aspx" 
    using CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;
    
    #line default
    #line hidden
    
    #line 17 "/var/src/MercuryDotNET/WebInterface/WebAdminExternalInterface/Generic/Pages/ConfirmIntegration_async.aspx" 
    using System.Collections.Generic;
    
    #line default
    #line hidden
    
    #line 18 "/var/src/MercuryDotNET/WebInterface/WebAdminExternalInterface/Generic/Pages/ConfirmIntegration_async.aspx" 
    using System.Linq;
    
    #line default
    #line hidden
    
    #line 19 "/var/src/MercuryDotNET/WebInterface/WebAdminExternalInterface/Generic/Pages/ConfirmIntegration_async.aspx" 
    using Newtonsoft.Json;
    
    #line default
    #line hidden
    
    #line 20 "/var/src/MercuryDotNET/WebInterface/WebAdminExternalInterface/Generic/Pages/ConfirmIntegration_async.aspx" 
    using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;
    
    #line default
    #line hidden
    
    #line 21 "/var/src/MercuryDotNET/WebInterface/WebAdminExternalInterface/Generic/Pages/ConfirmIntegration_async.aspx" 
    using System.Web.Script.Serialization;
    
    #line default
    #line hidden
    
    
    /// <summary>
    /// IRequiresSessionState gives the page read-write session access, which SaveIntegrationMatrix
    /// needs to read and replace "IntegrationList".
    /// </summary>
    public class ConfirmIntegration_Async : CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.BaseIntegrationForm, System.Web.SessionState.IRequiresSessionState {
        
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
        /// Load is the only stage doing work here; the reply is complete and the response is ended
        /// before any later page stage runs.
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
            // Starts as an empty object so the catch below has something to fill if reading or
            // parsing throws before SaveIntegrationMatrix returns.
            JSONContent lJSONResponseObj = new JSONContent();
            try {
                // The whole body is read as one JSON object whose Content member itself carries
                // the matrix.
                System.IO.StreamReader lStreamReader = new System.IO.StreamReader(this.Request.InputStream);
                lJSON_Response = lStreamReader.ReadToEnd();
                JavaScriptSerializer lSerializer = new JavaScriptSerializer();
        // Lifts JavaScriptSerializer's default limit of 2097152 characters, so a large matrix does
        // not make Deserialize throw.
        lSerializer.MaxJsonLength = Int32.MaxValue;
                JSONContent lJSONRequestObject = lSerializer.Deserialize<JSONContent>(lJSON_Response);
                // Content is deserialized a second time from its ToString() form, so it is
                // expected to be a string that holds JSON for a dictionary keyed by item id.
                Dictionary<string, IntegrationMatrixItemJSON> lIntegrationMatrix = lSerializer.Deserialize<Dictionary<String, IntegrationMatrixItemJSON>>(lJSONRequestObject.Content.ToString());
                lJSONResponseObj = SaveIntegrationMatrix(lIntegrationMatrix);
            }
            catch (Exception ex) {
                // SaveIntegrationMatrix catches its own errors, so this mainly receives failures
                // from reading the body or from either Deserialize call, such as malformed JSON or
                // a null Content.
                lJSONResponseObj.ReturnId = "1";
                lJSONResponseObj.ReturnMsg = ex.Message;
                lJSONResponseObj.Content = this.ReturnAsyncError(ex);
            }
            // Serialization is guarded separately, so a reply object that cannot be serialized
            // still yields an error body from ReturnAsyncError instead of an exception.
            try {
                JavaScriptSerializer lSerializer = new JavaScriptSerializer();
        lSerializer.MaxJsonLength = Int32.MaxValue;
                lJSON_Response = lSerializer.Serialize(lJSONResponseObj);
            }
            catch (Exception ex) {
                lJSON_Response = this.ReturnAsyncError(ex);
            }
            // Write, Flush and End run outside both try blocks; End stops page processing, so
            // nothing else is appended to the JSON body.
            this.Response.Write(lJSON_Response);
            this.Response.Flush();
            this.Response.End();
        }
        
        /// <summary>
        /// On success the reply's Content is a two-element array holding a success message and an
        /// empty string. On an invalid result it holds an error message and the array of ids that
        /// did save. An exception instead puts a single error value directly in Content.
        /// </summary>
        private CYREVIA.Mercury.DataObjects.JSONContent SaveIntegrationMatrix(Dictionary<string, IntegrationMatrixItemJSON> pIntegrationMatrix) {
            CYREVIA.Mercury.DataObjects.JSONContent lJSONResponseObject = new CYREVIA.Mercury.DataObjects.JSONContent();
            OperationResult lOR;
            // Order matters: index 0 is always the message, and index 1 is either the empty string
            // or the saved id list.
            ArrayList lAList = new ArrayList();
            try {
                // Entries with EditStatus 1 or 6 are never sent to Save; for example, keys a, b
                // and c with statuses 1, 2 and 6 leave only b. A null pIntegrationMatrix or a null
                // Value throws here and is reported by the catch below.
                Dictionary<string, IntegrationMatrixItemJSON> lCleanList = pIntegrationMatrix.Where(lItem => (lItem.Value.EditStatus != 1) && ((lItem.Value.EditStatus != 6))).ToDictionary(kvp => kvp.Key, kvp => kvp.Value);
                List<string> lSuccessfulIds = new List<string>();
                // Both collections are passed by ref, so Save can replace them. lSuccessfulIds is
                // read after the call on the failure branch as the ids that were stored even
                // though the overall result is invalid.
                lOR = LineIntegration.Save(LocalInstance.ConnectionInfo, ref lCleanList, this.SessionUser.TruncName, ref lSuccessfulIds);
                if (lOR.IsValid) {
                    lJSONResponseObject.ReturnId = "0";
                    // Only the first operation message is shown, passed through GetResourceValue;
                    // an empty OperationMessages list would make this index throw into the catch.
                    lAList.Add(this.ReturnAsyncSuccess(this.GetResourceValue(lOR.OperationMessages[0])));
                    lAList.Add(String.Empty);
                    lJSONResponseObject.Content = lAList.ToArray();
                }
                else {
                    // The full matrix kept in session is read here, before the loop below shrinks
                    // it.
                    Dictionary<string, IntegrationMatrixItemJSON> lFinalMatrix = (Dictionary<string, IntegrationMatrixItemJSON>)(this.Session["IntegrationList"]);
                    lJSONResponseObject.ReturnId = "1";
                    // An exception recorded in the result takes precedence over ordinary error
                    // messages for both ReturnMsg and the displayed error.
                    if (lOR.OperationException != null) {
                        lJSONResponseObject.ReturnMsg = lOR.OperationException.Message;
                        lAList.Add(this.ReturnAsyncError(lOR.OperationException.Message));
                        lAList.Add(lSuccessfulIds.ToArray());
                    }
                    else {
                        lJSONResponseObject.ReturnMsg = lOR.GetFullErrorMessages();
                        lAList.Add(this.ReturnAsyncError(lOR.ErrorMessages));
                        lAList.Add(lSuccessfulIds.ToArray());
                    }
                    lJSONResponseObject.Content = lAList.ToArray();
                    // Removing each saved id leaves the session list holding only entries not yet
                    // stored, and ids absent from it are skipped. If the session holds no list and
                    // some ids were saved, ContainsKey throws and the catch replaces the whole
                    // reply with an error.
                    foreach (string lId in lSuccessfulIds) {
                        if (lFinalMatrix.ContainsKey(lId)) { lFinalMatrix.Remove(lId); }
                    }
                    this.Session["IntegrationList"] = lFinalMatrix;
                }
            }
            catch (Exception ex) {
                // ReturnId "1" marks failure as on the invalid branch, but here Content is a
                // single error value rather than the two-element array.
                lJSONResponseObject.ReturnId = "1";
                lJSONResponseObject.ReturnMsg = ex.Message;
                lJSONResponseObject.Content = this.ReturnAsyncError(ex);
            }
            return lJSONResponseObject;
        }
    }
}


#pragma warning restore 1591
