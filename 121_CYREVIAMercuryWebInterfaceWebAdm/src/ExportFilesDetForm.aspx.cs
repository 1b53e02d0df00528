/*
 * Shows the detail rows of one export run. Each load reads RSR_ID from the query string, asks
 * PosFiscalExportFiles.ListDet for that run's rows through the shared connection info, and binds
 * the returned table to the grid. A missing id, an invalid result or an exception ends as an error
 * alert from the master page, not an error page. Links to this page are built by
 * ExportFilesForm_Async's grid, and the back button goes to ExportFilesForm.aspx.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using CYREVIA.Framework.Upload;
using CYREVIA.Mercury.DataObjects;
namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class ExportFilesDetForm : BaseSeltefenPage
    {                  
        #region Properties
        protected System.Web.Profile.DefaultProfile Profile { get { return (System.Web.Profile.DefaultProfile)Context.Profile; } }
        protected HttpApplication ApplicationInstance { get { return Context.ApplicationInstance; } }              
        #endregion        
        #region Events
        /// <summary>
        /// Runs on every request, postbacks included, so the grid is read and bound again each
        /// time.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            this.Interface_LoadPage();
        }
        protected void btnBack_Click(object sender, EventArgs e)
        {
            Response.Redirect("ExportFilesForm.aspx");
        }
        #endregion
        #region Methods
        private void Interface_LoadPage() 
        {
            Decimal vRSR_ID = 0;
            try
            {
                this.HasGrid = true;
                this.LoadHeader();

                // A missing key and an empty value both lead to the INVALID_RSR_ID alert.
                if(Request.QueryString["RSR_ID"] != null && !string.IsNullOrEmpty(Request.QueryString["RSR_ID"].ToString()))
                {
                    vRSR_ID = Request.QueryString["RSR_ID"].ToString().DBToDecimal();
                    OperationResult vOpRes = PosFiscalExportFiles.ListDet(LocalInstance.ConnectionInfo,vRSR_ID);
                    if (vOpRes.IsValid)
                    {
                        // ReturnObject is cast straight to DataTable, so any other type throws and
                        // is shown by the catch below.
                        grdDetProcess.DataSource = (DataTable)vOpRes.ReturnObject;
                        grdDetProcess.DataBind();  
                    }
                    else
                    {
                        this.MasterPage.JavaScriptAlert(vOpRes.GetFullErrorMessages(), SharedLibraries.JVAlertType.ealtErro);
                    }
                }
                else
                {
                    this.MasterPage.JavaScriptAlert(this.GetLocalResourceObject("INVALID_RSR_ID").ToString(), SharedLibraries.JVAlertType.ealtErro);                    
                }
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, SharedLibraries.JVAlertType.ealtErro);
            }            
        }
        #endregion
    }
}
