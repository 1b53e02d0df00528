/*
 * Lets a user pick a date range and a transport company, then starts an external export program
 * for them. Each load registers the page scripts. When SecondRefreshPageExportPOSFiscal is set, it
 * also registers a client timer that calls RefreshPage(false). The company list is bound only on
 * the first request, so the chosen value survives postbacks. Clicking process runs
 * ValidateStartProcess, which checks the configured executable, both dates and the company and
 * builds the argument string; StartProcess then launches the executable with those arguments.
 * Errors from every step appear as master-page alerts.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Diagnostics;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.WebInterface.Client.Www.Controls;
namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class ExportFilesForm : BaseSeltefenPage
    {        
        #region Events
        protected void Page_Load(object sender, EventArgs e)
        {
            this.Interface_LoadPage();
        }              
        protected void btnProcess_Click(object sender, EventArgs e)
        {
            this.StartProcess();
        }
        protected void btnBack_Click(object sender, EventArgs e)
        {
            this.GoBackPage();
        }
        #endregion
        #region Methods
        private void Interface_LoadPage()
        {
            try
            {
                this.HasGrid = true;
                this.HasCalendar = true;
                this.HasMaskedInput = true;
                this.LoadHeader();

                this.MasterPage.AddJavaScript("Pages/ExportFilesForm.js");
                this.MasterPage.AddJavaScript("paginacao.js");
                this.MasterPage.AddJavaScript("Framework.IframeRequests.js");

                #region Atualizacao automática
                if (!String.IsNullOrEmpty(LocalInstance.ValidatedSettings.SecondRefreshPageExportPOSFiscal))
                {
                    Double vTime = Convert.ToDouble(LocalInstance.ValidatedSettings.SecondRefreshPageExportPOSFiscal); 
                    vTime *= 1000;

                    // ASP.NET emits a client script block once per type and key, so registering
                    // IntervalRefreshPage again for this page adds no second timer.
                    Page.ClientScript.RegisterClientScriptBlock(this.GetType(),
                        "IntervalRefreshPage",
                        "<script language=\"javascript\" type=\"text/javascript\">" +
                        "setInterval('RefreshPage(false)'," + vTime + ");" +                        
                        "</script>");
                }
                else
                {
                    // A missing refresh setting only warns; the company list is still loaded
                    // below.
                    this.MasterPage.JavaScriptAlert(this.GetLocalResourceObject("INVALID_TIME_REFRESH_PAGE").ToString(), SharedLibraries.JVAlertType.ealtErro);
                }
                #endregion

                if (!Page.IsPostBack)
                {
                    this.Interface_LoadComboCompany();
                }
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, SharedLibraries.JVAlertType.ealtErro);
            }
        }
        private void Interface_LoadComboCompany()
        {
            try
            {
                OperationResult vResult = TransportProviders.LoadCombo(LocalInstance.ConnectionInfo);
                if (vResult.IsValid)
                {
                    // The option value is the TP_ID column, which ValidateStartProcess later
                    // parses as a decimal.
                    this.ddlCompany.DataTextField = TableDefinitions.TransportProvidersTd._TP_DESC.Name;
                    this.ddlCompany.DataValueField = TableDefinitions.TransportProvidersTd._TP_ID.Name;
                    this.ddlCompany.DataSource = (DataTable)vResult.ReturnObject;
                    this.ddlCompany.DataBind();
                }
                else
                    this.MasterPage.JavaScriptAlert(vResult.GetErrorMessages(), SharedLibraries.JVAlertType.ealtErro);
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, SharedLibraries.JVAlertType.ealtErro);
            }
        }
        private void StartProcess()
        {
            try
            {
                OperationResult vResultArguments = this.ValidateStartProcess();
                if (vResultArguments.IsValid)
                    Process.Start(LocalInstance.ValidatedSettings.PathServiceExportPOSFiscal, vResultArguments.ReturnObject.ToString());
                else
                    this.MasterPage.JavaScriptAlert(vResultArguments.GetErrorMessages(), SharedLibraries.JVAlertType.ealtErro);
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, SharedLibraries.JVAlertType.ealtErro);
            }
        }
        /// <summary>
        /// Collects every error rather than stopping at the first, so one alert can list all
        /// missing inputs. ReturnObject is set only when no error was added.
        /// </summary>
        private OperationResult ValidateStartProcess()
        {
            OperationResult vResult = new OperationResult();
            try
            {
                Decimal vCompany;
                #region Valida Exe
                if (String.IsNullOrEmpty(LocalInstance.ValidatedSettings.PathServiceExportPOSFiscal))
                    vResult.AddErrorMessage("INVALID_PATH_SERVICE_EXPORT");
                else
                {
                    // The file is checked only when a path is configured, so an empty setting
                    // yields one message, not two.
                    if (!System.IO.File.Exists(LocalInstance.ValidatedSettings.PathServiceExportPOSFiscal))
                        vResult.AddErrorMessage("EXE_DOES_NOT_EXIST");
                }
                #endregion
                #region Valida Datas
                // Only emptiness is checked here; text that is not a date makes Convert.ToDateTime
                // throw when the arguments are built below.
                if (String.IsNullOrEmpty(this.txtStartDate.Text))
                    vResult.AddErrorMessage("Required_txtStartDate");
                if (String.IsNullOrEmpty(this.txtEndDate.Text))
                    vResult.AddErrorMessage("Required_txtEndDate");
                #endregion
                #region Transporte
                // Empty, "-1" and non-numeric values are all rejected. vCompany serves only the
                // TryParse check.
                if (String.IsNullOrEmpty(this.ddlCompany.SelectedValue) || this.ddlCompany.SelectedValue == "-1" || !Decimal.TryParse(this.ddlCompany.SelectedValue, out vCompany))
                    vResult.AddErrorMessage("Required_ddlCompany");
                #endregion


                if (vResult.IsValid)
                {
                    // Each date is quoted, so its space-separated time stays one argument. The
                    // start gets 00:00:00 and the end 23:59:59, which covers the whole last day.
                    // The dates are written back out by DateTime's culture-dependent ToString, and
                    // the company id follows unquoted.
                    vResult.ReturnObject =
                                "\"" + Convert.ToDateTime(this.txtStartDate.Text + " 00:00:00") + "\" " +
                                "\"" + Convert.ToDateTime(this.txtEndDate.Text + " 23:59:59") + "\" " +
                                this.ddlCompany.SelectedValue;
                }
            }
            catch(Exception e)
            {
                throw e;
            }            
            return vResult;
        }
        #endregion        
        #region Properties
        protected System.Web.Profile.DefaultProfile Profile { get { return (System.Web.Profile.DefaultProfile)Context.Profile; } }
        protected HttpApplication ApplicationInstance { get { return Context.ApplicationInstance; } }
        #endregion        
    }
}
