/*
 * Accepts a posted JSON envelope whose Content holds an integration matrix keyed by string. It
 * saves the changed entries through LineIntegration.Save and writes a JSON envelope back as the
 * whole response. Interface_LoadPage parses the body and hands the dictionary to
 * SaveIntegrationMatrix, which builds the reply. An exception in either step becomes an error
 * envelope with ReturnId "1". On a failed save, the IDs the save reported are removed from the
 * session dictionary "IntegrationList", so that session entry is state shared with the page that
 * filled it.
 */
namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Web.Script.Serialization;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    using CYREVIA.Mercury.DataObjects;
    using CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;
    
    public class ConfirmIntegration_Async : BaseIntegrationForm, IRequiresSessionState
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            this.Interface_LoadPage();
        }

        private void Interface_LoadPage()
        {
            string lJSONResponse = string.Empty;
            JSONContent lJSONContent = new JSONContent();

            try
            {
                StreamReader reader = new StreamReader(Request.InputStream);
                lJSONResponse = reader.ReadToEnd();

                JavaScriptSerializer javascriptSerializer = new JavaScriptSerializer();
                javascriptSerializer.MaxJsonLength = Int32.MaxValue;
                lJSONContent = javascriptSerializer.Deserialize<JSONContent>(lJSONResponse);

                // Content is deserialized a second time from its string form, so the matrix must
                // arrive as a JSON string inside Content rather than as a nested object.
                Dictionary<string, IntegrationMatrixItemJSON> lIntegrationMatrix = javascriptSerializer.Deserialize<Dictionary<string, IntegrationMatrixItemJSON>>(lJSONContent.Content.ToString());

                // The save result replaces the request envelope, so no field of the incoming
                // request is echoed back.
                lJSONContent = this.SaveIntegrationMatrix(lIntegrationMatrix);
            }
            catch(Exception ex)
            {
                // If parsing failed before the request was deserialized, these fields are set on
                // the empty envelope created above; otherwise they overwrite the values that came
                // with the request.
                lJSONContent.ReturnId = "1";
                lJSONContent.ReturnMsg = ex.Message;
                lJSONContent.Content = this.ReturnAsyncError(ex);
            }
            
            try
            {
                JavaScriptSerializer javascriptSerializer = new JavaScriptSerializer();
                javascriptSerializer.MaxJsonLength = Int32.MaxValue;
                lJSONResponse = javascriptSerializer.Serialize(lJSONContent);
            }
            catch (Exception ex)
            {
                // If serializing the envelope itself fails, the raw output of ReturnAsyncError is
                // written in its place.
                lJSONResponse = this.ReturnAsyncError(ex);
            }

            this.Response.Write(lJSONResponse);
            this.Response.Flush();
            // Response.End stops the page once the JSON is flushed, so no page markup is appended
            // to the reply.
            this.Response.End();
        }

        private JSONContent SaveIntegrationMatrix(Dictionary<string, IntegrationMatrixItemJSON> pIntegrationMatrix)
        {
            JSONContent lJsonContent = new JSONContent();
            OperationResult lOperationResult;
            ArrayList lResponse = new ArrayList();

            try
            {
                // Only entries whose EditStatus is neither 1 nor 6 are passed to the save,
                // whatever the variable name suggests; for example statuses 1, 2, 6, 4 leave just
                // the entries with 2 and 4.
                IEnumerable<KeyValuePair<string, IntegrationMatrixItemJSON>> lDeletedItems = pIntegrationMatrix.Where(lItem => lItem.Value.EditStatus != 1 && lItem.Value.EditStatus != 6);

                Dictionary<string, IntegrationMatrixItemJSON> lChanged = lDeletedItems.ToDictionary(kvp => kvp.Key, kvp => kvp.Value);
                List<string> lLIIDs = new List<string>();

                // The dictionary and the ID list both go by ref, so the save may replace them;
                // lLIIDs is read afterwards only on the failure path.
                lOperationResult = LineIntegration.Save(LocalInstance.ConnectionInfo, ref lChanged, SessionUser.TruncName, ref lLIIDs);

                if (lOperationResult.IsValid)
                {
                    lJsonContent.ReturnId = "0";
                    // On success Content is a two-slot array: the localized text of the first
                    // operation message, then an empty string where the failure reply puts its
                    // IDs.
                    lResponse.Add(this.ReturnAsyncSuccess(GetResourceValue(lOperationResult.OperationMessages[0])));
                    lResponse.Add(string.Empty);
                    lJsonContent.Content = lResponse.ToArray();
                }
                else
                {
                    Dictionary<string, IntegrationMatrixItemJSON> lIntegrationMatrixInSession = (Dictionary<string, IntegrationMatrixItemJSON>)Session["IntegrationList"];

                    lJsonContent.ReturnId = "1";
                    if (lOperationResult.OperationException != null)
                    {
                        lJsonContent.ReturnMsg = lOperationResult.OperationException.Message;
                        lResponse.Add(this.ReturnAsyncError(lOperationResult.OperationException.Message));
                        // This keeps the same two-slot shape as the success reply, with the second
                        // slot carrying the IDs returned by the save.
                        lResponse.Add(lLIIDs.ToArray());
                    }
                    else
                    {
                        lJsonContent.ReturnMsg = lOperationResult.GetFullErrorMessages();
                        lResponse.Add(this.ReturnAsyncError(lOperationResult.ErrorMessages));
                        lResponse.Add(lLIIDs.ToArray());
                    }

                    lJsonContent.Content = lResponse.ToArray();

                    // Entries whose keys match a returned ID are dropped from the session
                    // dictionary; IDs that are not present are skipped.
                    foreach (string lLIID in lLIIDs)
                    {
                        if (lIntegrationMatrixInSession.ContainsKey(lLIID))
                            lIntegrationMatrixInSession.Remove(lLIID);
                    }

                    Session["IntegrationList"] = lIntegrationMatrixInSession;
                }
            }
            catch (Exception ex)
            {
                lJsonContent.ReturnId = "1";
                lJsonContent.ReturnMsg = ex.Message;
                lJsonContent.Content = this.ReturnAsyncError(ex);
            }

            return lJsonContent;
        }
    }
}
