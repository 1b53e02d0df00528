/*
 * Handles a page that uploads a fingerprint file and then processes it. Every request, postbacks
 * included, registers the page script, loads the header and queues PageIni() to run on body load.
 * On import, the chosen file is saved under the configured upload path with its bare file name.
 * Only if that upload succeeds is the file processed with the application and issuer ids and the
 * session user's TruncName. The outcome, or any exception message, is shown as a JavaScript alert
 * through the master page.
 */
using System;
using System.Web;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.Www;
using CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Controllers;
using CYREVIA.Mercury.General.Session;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class ImportFinger : BaseSeltefenPage
    {
        #region Properties
        /// <summary>
        /// Hides the base Profile; the cast throws InvalidCastException if the context profile is
        /// not a DefaultProfile.
        /// </summary>
        protected new DefaultProfile Profile { get { return (DefaultProfile)Context.Profile; } }
        protected HttpApplication ApplicationInstance { get { return Context.ApplicationInstance; } }
        #endregion

        #region Private Methods
        void Interface_ImportFile()
        {
            OperationResult r = new OperationResult();
            DataFieldCollection p = null;

            try
            {
                // An empty posted file name means no file was chosen, which leads to the
                // NoFileSelected warning.
                if (upl_Archive.PostedFile.FileName.Length > 0)
                {
                    string fileName, path;

                    // GetFileName drops any client directory part, so "C:\data\f.txt" becomes
                    // "f.txt".
                    fileName = System.IO.Path.GetFileName(upl_Archive.PostedFile.FileName);
                    path = LocalInstance.ValidatedSettings.UploadPathImportFinger;

                    r = UserFingerPrints.UploadFile(upl_Archive, path, fileName);
                    p = new DataFieldCollection();

                    p.Add(TableDefinitions.CardsXUsersXApplicationsTd._APP_ID, LocalInstance.ValidatedSettings.App_id);
                    p.Add(TableDefinitions.CardsXUsersXApplicationsTd._ISS_ID, LocalInstance.ValidatedSettings.Iss_id);
                    p.Add(TableDefinitions.CardsXUsersXApplicationsTd._APP_ISS_ID, LocalInstance.ValidatedSettings.App_Iss_id);

                    // r now holds the processing result, so the single alert below reports
                    // whichever step failed first.
                    if (r.IsValid)                                        
                        r = UserFingerPrints.ProcessFile(path, fileName, SessionUser.TruncName, p, LocalInstance.ConnectionInfo);

                    if (r.IsValid)
                        MasterPage.JavaScriptAlert(GetLocalResourceObject("RecordSucesfuly").ToString(), JavaScriptAlertType.Info);
                    else
                        MasterPage.JavaScriptAlert(r.GetErrorMessages(), JavaScriptAlertType.Warning);
                }
                else                
                    MasterPage.JavaScriptAlert(GetLocalResourceObject("NoFileSelected").ToString(), JavaScriptAlertType.Warning);                
            }
            catch(Exception exc)
            {
                // Exceptions are not rethrown; only their message reaches the user as a warning.
                MasterPage.JavaScriptAlert(exc.Message, JavaScriptAlertType.Warning);
            }            
        }
        void Interface_LoadPage()
        {            
            try
            {
                MasterPage.AddJavaScript("Pages/ImportFinger/ImportFinger.js");
                base.LoadHeader();
                MasterPage.AddJavaScriptBodyOnLoad("PageIni();");
            }
            catch(Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, JavaScriptAlertType.Warning);
            }
        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// There is no IsPostBack check, so the import and back clicks also run this setup first.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }

        protected void btnImport_Click(object sender, EventArgs e)
        {
            Interface_ImportFile();
        }

        protected void btnBack_Click(object sender, EventArgs e)
        {
            GoBackPage();
        }
        #endregion
    }
}
