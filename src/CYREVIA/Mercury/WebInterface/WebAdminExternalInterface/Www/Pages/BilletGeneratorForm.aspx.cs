/*
 * Generates post-pay billets when the button is clicked, passing the config folder path, logo
 * image and image URL settings, a culture built from the UI culture setting, and the connection
 * info to UsagePlanBillClosure.CreateBilletPostPay. Page load registers a script, loads the header
 * and queues PageIni() for body onload. Failures on either path are shown to the user as
 * JavaScript alerts through the master page; a successful generation shows no message.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.SessionState;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;
using CYREVIA.Mercury.DataObjects;
using System.Globalization;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    /// <summary>
    /// Implementing IRequiresSessionState gives this page read-write session state during the
    /// request.
    /// </summary>
    public class BilletGeneratorForm : BaseSeltefenPage, IRequiresSessionState
    {
        protected System.Web.UI.WebControls.Button btnGeneratorBillet;
        protected System.Web.UI.HtmlControls.HtmlGenericControl fdsMainForm;

        /// <summary>
        /// The cast throws InvalidCastException if the configured profile is not a DefaultProfile.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile
        {
            get { return (System.Web.Profile.DefaultProfile)Context.Profile; }
        }

        protected System.Web.HttpApplication ApplicationInstance
        {
            get { return this.Context.ApplicationInstance; }
        }

        #region EventHandlers

        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }

        protected void btnGeneratorBillet_Click(object sender, EventArgs e)
        {
            Interface_GeneratorBillet();
        }

        #endregion

        #region Methods

        private void Interface_GeneratorBillet()
        {
            string pConfigurationFilesPath, pPathLogoImage, pWebDomainImagesPath;
            OperationResult vResult = new OperationResult();
            try
            {
                // Resolves the folder three levels above this page's directory to a physical path
                // on the server.
                pConfigurationFilesPath = Server.MapPath("../../../Config/");

                pPathLogoImage = LocalInstance.ValidatedSettings.LogoImageBillet;
                pWebDomainImagesPath = LocalInstance.ValidatedSettings.URLBilletImages;

                // An unknown UICulture name makes the CultureInfo constructor throw, which ends in
                // the catch below as an alert.
                vResult = UsagePlanBillClosure.CreateBilletPostPay(pConfigurationFilesPath,
                                                                    pPathLogoImage,
                                                                    pWebDomainImagesPath,
                                                                    new System.Globalization.CultureInfo(LocalInstance.ValidatedSettings.UICulture),
                                                                    LocalInstance.ConnectionInfo);

                // An invalid result alerts all its error messages joined by GetErrorMessages.
                if (!vResult.IsValid)
                {
                    MasterPage.JavaScriptAlert(vResult.GetErrorMessages(), 0);
                    return;
                }                
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, 0);
            }
        }

        private void Interface_LoadPage()
        {
            try
            {
                MasterPage.AddJavaScript("Pages/GeneratorBilletForm.js");
                // An exception in any step skips the later ones, so a failing LoadHeader leaves
                // PageIni() unqueued.
                LoadHeader();
                MasterPage.AddJavaScriptBodyOnLoad("PageIni();");
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, 0);
            }
        }

        #endregion

    }
}
