/*
 * Shows the detail rows of one export run, chosen by the RSR_ID query-string value, in a grid. On
 * every load the page reads that id, converts it to a decimal and asks
 * PosFiscalExportFiles.ListDet for the matching rows, then binds the returned DataTable. A missing
 * or empty id, an invalid result or any exception is shown as a JavaScript alert through the
 * master page. The back button returns to ExportFilesForm.aspx.
 */
namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages {
    using System;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using CYREVIA.Mercury.WebInterface;
    using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;
    using CYREVIA.Mercury.DataObjects;
    
    public partial class ExportFilesDetForm : BaseSeltefenPage, IRequiresSessionState {
        #region Controls

        protected GridView grdDetProcess;
        protected Button btnBack;
        protected HtmlGenericControl fdsFilterArea;

        #endregion

        #region Properties

        /// <summary>
        /// Hides the base Profile and reads it straight from the current HttpContext;
        /// ApplicationInstance below does the same for the application object.
        /// </summary>
        protected new System.Web.Profile.DefaultProfile Profile { get { return ((System.Web.Profile.DefaultProfile)(HttpContext.Current.Profile)); } }
        protected new System.Web.HttpApplication ApplicationInstance { get { return HttpContext.Current.ApplicationInstance; } }

        #endregion



        #region Events

        protected void Page_Load(object sender, EventArgs e) {
            Interface_LoadPage();
        }
        protected void btnBack_Click(object sender, EventArgs e) {
            Response.Redirect("ExportFilesForm.aspx");
        }

        #endregion

        #region Methods

        /// <summary>
        /// The grid is bound on every request, postback or not, so the rows are read again each
        /// time the page is shown.
        /// </summary>
        private void Interface_LoadPage() {
            Decimal vTmr_RSR_ID = 0;

            try {
                // HasGrid is set before LoadHeader is called, the same order the other pages here
                // use.
                base.HasGrid = true;
                base.LoadHeader();

                // A null value and an empty string are both treated as no id and lead to the
                // INVALID_RSR_ID alert below.
                if (Request.QueryString["RSR_ID"] != null && !string.IsNullOrEmpty(Request.QueryString["RSR_ID"].ToString())) {
                    vTmr_RSR_ID = Request.QueryString["RSR_ID"].ToString().DBToDecimal();

                    CYREVIA.Mercury.DataObjects.OperationResult vOp = CYREVIA.Mercury.DataObjects.PosFiscalExportFiles.ListDet(LocalInstance.ConnectionInfo, vTmr_RSR_ID);

                    // The result is cast to DataTable, so any other return object throws
                    // InvalidCastException, which the catch below turns into an alert.
                    if (vOp.IsValid) {
                        grdDetProcess.DataSource = ((System.Data.DataTable)vOp.ReturnObject);
                        grdDetProcess.DataBind();
                    } else {
                        ((MasterPages.BaseMaster)base.MasterPage).JavaScriptAlert(vOp.GetFullErrorMessages());
                    }
                } else {
                    ((MasterPages.BaseMaster)base.MasterPage).JavaScriptAlert(GetLocalResourceObject("INVALID_RSR_ID").ToString());
                }
            }
            catch (System.Exception exc) {
                ((MasterPages.BaseMaster)base.MasterPage).JavaScriptAlert(exc.Message);
            }
        }        

        #endregion
    }
}
