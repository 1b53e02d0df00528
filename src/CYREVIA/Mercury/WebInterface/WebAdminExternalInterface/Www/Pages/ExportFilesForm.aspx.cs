/*
 * Lets a user start an external export program for a date range and a transport provider, and sets
 * up a timed refresh in the browser. Each load registers the page scripts and, when the refresh
 * setting is present, a setInterval call to RefreshPage. The company drop-down is filled only on
 * the first load. Clicking process runs ValidateStartProcess, which checks the settings and fields
 * and, when all pass, builds a quoted argument string. StartProcess hands that string to the
 * configured executable through Process.Start. Failures at each step become JavaScript alerts.
 */
namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages {
    using System;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using System.Diagnostics;
    using System.IO;

    using CYREVIA.Mercury.WebInterface;
    using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;
    
    public partial class ExportFilesForm : BaseSeltefenPage, IRequiresSessionState {
        #region Controls

        protected Literal litStartDate;
        protected TextBox txtStartDate;
        protected Literal litEndDate;
        protected TextBox txtEndDate;
        protected Literal litCompany;
        protected DropDownList ddlCompany;
        protected Button btnProcess;
        protected Button btnBack;
        protected Label lblError;
        protected Label lbltext;
        protected CYREVIA.Mercury.WebInterface.Client.Www.Controls.uc_Paginacao_Javascript Uc_Paginacao_Javascript1;
        protected HtmlGenericControl fdsFilterArea;

        #endregion

        #region Properties

        protected new System.Web.Profile.DefaultProfile Profile { get { return ((System.Web.Profile.DefaultProfile)(HttpContext.Current.Profile)); } }
        protected new System.Web.HttpApplication ApplicationInstance { get { return HttpContext.Current.ApplicationInstance; } }        

        #endregion

        #region Events

        protected void Page_Load(object sender, EventArgs e) {            
            Interface_LoadPage();
        }        
        protected void btnProcess_Click(object sender, EventArgs e) {
            StartProcess();
        }
        protected void btnBack_Click(object sender, EventArgs e) {
            base.GoBackPage();
        }

        #endregion

        #region Methods        
        
        /// <summary>
        /// Also runs on the postback that fires btnProcess_Click, so the scripts and refresh
        /// interval are registered again on every request.
        /// </summary>
        private void Interface_LoadPage() {
            try {
                base.HasGrid = true;
                base.HasCalendar = true;
                base.HasMaskedInput = true;

                base.LoadHeader();

                ((MasterPages.BaseMaster)base.MasterPage).AddJavaScript("Pages/ExportFilesForm.js");
                ((MasterPages.BaseMaster)base.MasterPage).AddJavaScript("paginacao.js");
                ((MasterPages.BaseMaster)base.MasterPage).AddJavaScript("Framework.IframeRequests.js");                

                if (!String.IsNullOrEmpty(LocalInstance.ValidatedSettings.SecondRefreshPageExportPOSFiscal)) {
                    Double vTmr_SecondRefreshPage = Convert.ToDouble(LocalInstance.ValidatedSettings.SecondRefreshPageExportPOSFiscal);

                    // Seconds to milliseconds for setInterval: a setting of 30 gives 30000, so
                    // RefreshPage(false) runs every 30 seconds.
                    vTmr_SecondRefreshPage = vTmr_SecondRefreshPage * 1000;

                    // The type and key pair identifies the block, so registering it twice in one
                    // request emits it once.
                    ClientScript.RegisterClientScriptBlock(GetType(), "IntervalRefreshPage", "<script language=\"javascript\" type=\"text/javascript\">" + "setInterval('RefreshPage(false)'," + vTmr_SecondRefreshPage + ");" + "</script>");
                } else {
                    ((MasterPages.BaseMaster)base.MasterPage).JavaScriptAlert(GetLocalResourceObject("INVALID_TIME_REFRESH_PAGE").ToString());
                }

                // Binding only on the first request keeps a rebind from resetting the company the
                // user picked before a postback.
                if (!Page.IsPostBack) {
                    Interface_LoadComboCompany();
                }
            }
            catch (System.Exception ex) {
                ((MasterPages.BaseMaster)base.MasterPage).JavaScriptAlert(ex.Message);
            }
        }
        /// <summary>
        /// Fills the company list from TransportProviders.LoadCombo, showing the description column
        /// and posting the id column, both named from the table definitions.
        /// </summary>
        private void Interface_LoadComboCompany() {
            try {
                CYREVIA.Mercury.DataObjects.OperationResult vOperaionResult = CYREVIA.Mercury.DataObjects.TransportProviders.LoadCombo(LocalInstance.ConnectionInfo);

                if (vOperaionResult.IsValid) {
                    ddlCompany.DataTextField = CYREVIA.Mercury.DataObjects.TableDefinitions.TransportProvidersTd._TP_DESC.Name;
                    ddlCompany.DataValueField = CYREVIA.Mercury.DataObjects.TableDefinitions.TransportProvidersTd._TP_ID.Name;                    
                    ddlCompany.DataSource = (System.Data.DataTable)vOperaionResult.ReturnObject;
                    ddlCompany.DataBind();
                }
                else {
                    ((MasterPages.BaseMaster)base.MasterPage).JavaScriptAlert(vOperaionResult.GetErrorMessages());
                }
            }
            catch (System.Exception ex) {
                ((MasterPages.BaseMaster)base.MasterPage).JavaScriptAlert(ex.Message);
            }
        }
        /// <summary>
        /// Process.Start launches the program and returns without waiting for it, so the click
        /// handler neither watches the run nor reports its outcome.
        /// </summary>
        private void StartProcess() {
            try {
                CYREVIA.Mercury.DataObjects.OperationResult vOperationResult = ValidateStartProcess();

                if (vOperationResult.IsValid) {
                    System.Diagnostics.Process.Start(LocalInstance.ValidatedSettings.PathServiceExportPOSFiscal, vOperationResult.ReturnObject.ToString());
                }
                else {
                    ((MasterPages.BaseMaster)base.MasterPage).JavaScriptAlert(vOperationResult.GetErrorMessages());
                }
            }
            catch (System.Exception ex) {
                ((MasterPages.BaseMaster)base.MasterPage).JavaScriptAlert(ex.Message);
            }
        }
        /// <summary>
        /// Every check runs and adds its own error key, so several errors can come back together.
        /// The argument string is built only when none were added.
        /// </summary>
        private CYREVIA.Mercury.DataObjects.OperationResult ValidateStartProcess() {
            CYREVIA.Mercury.DataObjects.OperationResult vOperationResult = new CYREVIA.Mercury.DataObjects.OperationResult();

            try {
                #region Validar Settings
                // An empty path and a missing file are separate branches, so at most one settings
                // error is added.
                if (String.IsNullOrEmpty(LocalInstance.ValidatedSettings.PathServiceExportPOSFiscal)) {
                    vOperationResult.AddErrorMessage("INVALID_PATH_SERVICE_EXPORT");
                } else if(!File.Exists(LocalInstance.ValidatedSettings.PathServiceExportPOSFiscal)) {
                    vOperationResult.AddErrorMessage("EXE_DOES_NOT_EXIST");
                }
                #endregion

                #region Validar Campos
                if (String.IsNullOrEmpty(txtStartDate.Text)){
                    vOperationResult.AddErrorMessage("Required_txtStartDate");
                }

                if (String.IsNullOrEmpty(txtEndDate.Text)) {
                    vOperationResult.AddErrorMessage("Required_txtEndDate");
                }

                // An empty selection and the value "-1" both count as no company chosen.
                if (String.IsNullOrEmpty(ddlCompany.SelectedValue) || ddlCompany.SelectedValue == "-1") {
                    vOperationResult.AddErrorMessage("Required_ddlCompany");
                }
                #endregion

                if (vOperationResult.IsValid) {
                    // Appending " 00:00:00" and " 23:59:59" makes the range cover the whole of
                    // both days. Both dates are parsed and written back as text with the current
                    // culture. Each value is wrapped in double quotes so it arrives as one
                    // argument. Quotes are removed from the company value and trailing backslashes
                    // trimmed, because a backslash before the closing quote would escape it under
                    // Windows argument parsing. Unparsable date text throws here.
                    vOperationResult.ReturnObject = "\"" + Convert.ToDateTime(txtStartDate.Text + " 00:00:00") + "\" \"" + Convert.ToDateTime(txtEndDate.Text + " 23:59:59") + "\" \"" + ddlCompany.SelectedValue.Replace("\"", string.Empty).TrimEnd('\\') + "\"";
                }                      
            } catch (Exception ex) {
                // Passes the exception on to StartProcess, whose catch shows its message as an
                // alert.
                throw ex;
            }

            return vOperationResult;
        }        

        #endregion
    }
}
