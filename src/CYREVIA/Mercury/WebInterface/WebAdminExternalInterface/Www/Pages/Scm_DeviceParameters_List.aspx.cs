/*
 * Shows a paged list of parameters for the device whose id is stored in Session["SD_ID"], and
 * sends the user to the parameter form to add or edit one. Page_Load binds a page only on the
 * initial request; later pages come through PopulateSource, which reloads using the pager's
 * current page. Each list call binds the grid and passes the result's paging data to
 * Wuc_Paginacao. An invalid result is shown as an error alert instead.
 */
namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    using System;
    using System.Data;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using System.Web.SessionState;
    using System.Configuration.Provider;
    using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
    using CYREVIA.Mercury.DataObjects;
    using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;

    public class Scm_DeviceParameters_List : BaseSeltefenPage, System.Web.SessionState.IRequiresSessionState, CYREVIA.Framework.DataBase.IPaging
    {
        #region HTML Controls properties

        protected System.Web.UI.WebControls.Button btnInsertParameter;
        protected System.Web.UI.WebControls.GridView grdScm_DeviceParameters;
        protected CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls.uc_Paging Wuc_Paginacao;
        protected System.Web.UI.HtmlControls.HtmlGenericControl fdsFilterArea;

        protected System.Web.Profile.DefaultProfile Profile
        {
            get { return (System.Web.Profile.DefaultProfile)this.Context.Profile; }
        }

        protected new System.Web.HttpApplication ApplicationInstance
        {
            get { return this.Context.ApplicationInstance; }
        }
        
        #endregion

        #region Interface Methods


        #region Events

        /// <summary>
        /// Interface_LoadPos_DeviceParametersList
        /// </summary>
        private void Interface_LoadPos_DeviceParametersList()
        {
            // Uses the pager's current page, so the first load shows whichever page atualpage
            // reports.
            this.Interface_LoadPos_DeviceParametersList(this.Wuc_Paginacao.atualpage);
        }

        /// <summary>
        /// Interface_LoadPos_DeviceParametersList
        /// </summary>
        /// <param name="pPage"></param>
        private void Interface_LoadPos_DeviceParametersList(int pPage)
        {
            OperationResult lOr = new OperationResult();
            DataFieldCollection lDataFields = new DataFieldCollection();

            // Convert.ToDecimal turns a missing SD_ID into 0, so the list is then filtered on
            // device 0 rather than failing.
            decimal lDevice = Convert.ToDecimal(Session["SD_ID"]);
            lDataFields.Add(TableDefinitions.ScmDeviceParametersTd._SD_ID, lDevice);

            // The page size comes from the validated settings, not from the PageSize app setting.
            lOr = ScmDeviceParameters.List(LocalInstance.ConnectionInfo, lDataFields, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));

            if (lOr.IsValid) 
            {
                CYREVIA.Framework.DataBase.Data dataGrid = (CYREVIA.Framework.DataBase.Data)lOr.ReturnObject;
                grdScm_DeviceParameters.DataSource = dataGrid.dataTable;
                grdScm_DeviceParameters.DataBind();

                // The pager gets this result's paging data, so its links match the rows just
                // bound.
                Wuc_Paginacao.Paging(dataGrid.paging);
            }
            else
            {
                // Apresenta o erro na tela
                this.MasterPage.JavaScriptAlert(lOr.GetErrorMessages(), MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Load Page
        /// </summary>
        private void Interface_LoadPage()
        {
            try
            {
                this.HasGrid = true;

                base.LoadHeader();

                // Postbacks do not rebind; paging and row commands work on the grid as it already
                // stands.
                if (!this.Page.IsPostBack)
                {
                    Interface_LoadPos_DeviceParametersList();
                }
            }
            catch (System.Exception criticalEx)
            {
                // Exceptions from the header or the first list load become an alert; failures
                // reported through the list result are alerted inside the list method.
                this.MasterPage.JavaScriptAlert(criticalEx.Message, MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }

        #endregion
        #endregion
        #region Events

        /// <summary>
        /// Page_Load
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, System.EventArgs e)
        {
            Interface_LoadPage();
        }
        #endregion

        #region Buttons
        /// <summary>
        /// btnInsertParameter_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnInsertParameter_Click(object sender, EventArgs e)
        {
            // Opens the form without a RowEditId, using a path relative to this page, unlike the
            // edit command, which builds its URL from BaseURL.
            Response.Redirect("Scm_DeviceParameters_Form.aspx");
        }
        #endregion

        #region Grid Events
        /// <summary>
        /// grdScm_DeviceParameters_RowCommand
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void grdScm_DeviceParameters_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            //EDIT
            if (e.CommandName == "Edit")
            {
                // CommandArgument is the row index within the rows currently bound. The record key
                // is read from that row's hidRowId hidden field and passed to the form as
                // RowEditId.
                int rowID = Convert.ToInt32(e.CommandArgument);
                GridViewRow currentRow = this.grdScm_DeviceParameters.Rows[rowID];
                HiddenField hidRowId = (HiddenField)currentRow.FindControl("hidRowId");

                string url = this.MasterPage.BaseURL + "Seltefen/POSSys/Scm_DeviceParameters_Form.aspx?" +
                                                                                                      "RowEditId=" + hidRowId.Value;
                
                Response.Redirect(url);
			}
        }

        /// <summary>
        /// grdScm_DeviceParameters_RowDataBound
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void grdScm_DeviceParameters_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            { 
            }
        }
        #endregion

        protected void btnBack_Click(object sender, EventArgs e)
        {
            // Going back is delegated to the inherited GoBackPage.
            GoBackPage();
        }
        #region IPaging Members

        /// <summary>
        /// Implements for interface IPaging
        /// </summary>
        /// <param name="paging"></param>
        public void PopulateSource(CYREVIA.Framework.DataBase.Data.Paging paging)
        {
            // The paging argument is ignored, and the page number is read from
            // Wuc_Paginacao.atualpage. Unlike the first load, this call is not wrapped in a try
            // block.
            Interface_LoadPos_DeviceParametersList(Wuc_Paginacao.atualpage);
        }
        
        #endregion
    }
}
