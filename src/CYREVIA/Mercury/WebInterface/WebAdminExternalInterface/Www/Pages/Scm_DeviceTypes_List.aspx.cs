using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using TableDefinitionsPOSSCHEME = CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    /// <summary>
    /// Device type list page. Same flow as the terminal list with three filters: ID, status and
    /// description.
    /// </summary>
    public class Scm_DeviceTypes_List : BaseSeltefenPage, System.Web.SessionState.IRequiresSessionState, IPaging
    {
        protected Button btnInsertdeviceType;
        protected Literal litID;
        protected TextBox txtDeviceTypeID;
        protected Literal litStatus;
        protected DropDownList ddlStatus;
        protected Literal litDescription;
        protected TextBox txtDescription;
        protected Button btnFilter;
        protected GridView grdScmDeviceTypes;
        protected uc_Paging Wuc_Paginacao1;
        protected HtmlGenericControl fdsFilterArea;

        #region Properties

        protected System.Web.Profile.DefaultProfile Profile
        {
            get { return (System.Web.Profile.DefaultProfile)Context.Profile; }
        }

        protected HttpApplication ApplicationInstance { get { return Context.ApplicationInstance; } }

        /// <summary>
        /// Loads the status list.
        /// </summary>
        private void LoadComboStatus()
        {
            ddlStatus.Items.Clear();
            // Unlike the terminal page, these labels are fixed text rather than resources, while
            // the grid's status column uses the StatusActive and StatusInactive resources.
            ddlStatus.Items.Add(new ListItem("Todos", "-1"));
            ddlStatus.Items.Add(new ListItem("Ativo", "A"));
            ddlStatus.Items.Add(new ListItem("Inativo", "I"));
        }

        /// <summary>
        /// Interfaces the load all scmdevicetypes.
        /// </summary>
        private void Interface_LoadScmDeviceTypesList()
        {
            // Reloads the page held by the paging control, so filtering keeps the current page
            // number.
            Interface_LoadScmDeviceTypesList(Wuc_Paginacao1.atualpage);
        }

        /// <summary>
        /// Interfaces the load all scmdevicetypes.
        /// </summary>
        private void Interface_LoadScmDeviceTypesList(int pPage)
        {
            OperationResult operationResult = new OperationResult();

			// Filters are added only for non-blank text and non-"-1" status; all blank returns
			// every device type. Text is stored untrimmed.
			DataFieldCollection lFilters = new DataFieldCollection();
			if(!string.IsNullOrEmpty(txtDeviceTypeID.Text.Trim()))
			   lFilters.Add(TableDefinitionsPOSSCHEME.ScmDeviceTypesTd._SDT_ID, txtDeviceTypeID.Text);
			if(ddlStatus.SelectedValue != "-1" )
			   lFilters.Add(TableDefinitionsPOSSCHEME.ScmDeviceTypesTd._SDT_STATUS, ddlStatus.SelectedValue);
			if(!string.IsNullOrEmpty(txtDescription.Text.Trim()))
			   lFilters.Add(TableDefinitionsPOSSCHEME.ScmDeviceTypesTd._SDT_DESC, txtDescription.Text);

            // A non-numeric page size setting throws here.
            operationResult = ScmDeviceTypes.List(LocalInstance.ConnectionInfo, lFilters, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));

            if (operationResult.IsValid)
            {
                Data scmDeviceTypesList = (Data)operationResult.ReturnObject;

                grdScmDeviceTypes.DataSource = scmDeviceTypesList.dataTable;
                grdScmDeviceTypes.DataBind();

                Wuc_Paginacao1.Paging(scmDeviceTypesList.paging);
            }
            else
            {
                MasterPage.JavaScriptAlert(operationResult.GetErrorMessages(), MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Interfaces the load page.
        /// </summary>
        private void Interface_LoadPage()
        {
            try
            {
                this.HasGrid = true;
                base.LoadHeader();
 
                // Status drop-down and grid are filled only on the first request; postbacks rely
                // on view state.
                if (!Page.IsPostBack)
                {
                    LoadComboStatus();
                    this.Interface_LoadScmDeviceTypesList();
                }
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Status_s the description.
        /// </summary>
        /// <param name="Row">The row.</param>
        private void Status_Description(GridViewRow Row)
        {
            // Column 3 must be the status column here, unlike column 4 on the terminal page. Codes
            // other than "A" and "I" are shown unchanged.
            if (Row.Cells[3].Text == "A")
                Row.Cells[3].Text = GetLocalResourceObject("StatusActive").ToString();
            else
                if (Row.Cells[3].Text == "I")
                    Row.Cells[3].Text = GetLocalResourceObject("StatusInactive").ToString();
        }

        #endregion
        #region Events

        /// <summary>
        /// Handles the Load event of the Page control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            this.Interface_LoadPage();
        }

        /// <summary>
        /// Handles the Click event of the btnFilter control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void btnFilter_Click(object sender, EventArgs e)
        {
            this.Interface_LoadScmDeviceTypesList();
        }

        /// <summary>
        /// Handles the Click event of the btnInsertdeviceType control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void btnInsertdeviceType_Click(object sender, EventArgs e)
        {
            Response.Redirect("Scm_DeviceTypes_Form.aspx");
        }

        /// <summary>
        /// Handles the RowCommand event of the grdScmDeviceTypes control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Web.UI.WebControls.GridViewCommandEventArgs"/> instance containing the event data.</param>
        protected void grdScmDeviceTypes_RowCommand1(object sender, GridViewCommandEventArgs e)
        {
            string redirect;
            // "Edit" passes the row index; the key is taken from the hidRowId hidden field of that
            // row.
            if (e.CommandName == "Edit")
            {
                int index = Convert.ToInt32(e.CommandArgument);
                GridViewRow row = grdScmDeviceTypes.Rows[index];

                HiddenField hidRowId = (HiddenField)row.FindControl("hidRowId");

                redirect = MasterPage.BaseURL + "Seltefen/POSSys/Scm_DeviceTypes_Form.aspx?RowEditId=" + hidRowId.Value;

                Response.Redirect(redirect);
            }
            else if (e.CommandName == "DeleteRow")
            {
                OperationResult operationResult = new OperationResult();

                decimal issuerScmDeviceTypeIssuerID;
                // "DeleteRow" passes the device type ID; a non-numeric value becomes
                // "REGISTER_NON_EXISTS" and no delete is attempted.
                if (decimal.TryParse(e.CommandArgument.ToString(), out issuerScmDeviceTypeIssuerID))
                {
					DataFieldCollection scmDeviceTypesTdCollect = new DataFieldCollection();
					scmDeviceTypesTdCollect.Add(TableDefinitionsPOSSCHEME.ScmDeviceTypesTd._SDT_ID, issuerScmDeviceTypeIssuerID);
					operationResult = ScmDeviceTypes.Delete(LocalInstance.ConnectionInfo, scmDeviceTypesTdCollect);
                }
                else
                    operationResult.OperationException = new SerializableException(new Exception("REGISTER_NON_EXISTS"));

                if (operationResult.IsValid)
                {
                    // Reload precedes the success alert so the grid no longer shows the deleted
                    // row.
                    this.Interface_LoadScmDeviceTypesList();

                    MasterPage.JavaScriptAlert(operationResult.GetOperationMessages(), MasterPages.BaseMaster.JavaScriptAlertType.Success);
    
                }
                else
                {
                    MasterPage.JavaScriptAlert(operationResult.GetErrorMessages(), MasterPages.BaseMaster.JavaScriptAlertType.Error);
                }
            }
        }

        /// <summary>
        /// Handles the RowDataBound event of the grdScmDeviceTypes control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Web.UI.WebControls.GridViewRowEventArgs"/> instance containing the event data.</param>
        protected void grdScmDeviceTypes_RowDataBound(object sender, GridViewRowEventArgs e)
        {

            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                this.Status_Description(e.Row);
            }
            // Hidden on all row types so header and data columns stay aligned.
            e.Row.Cells[0].Visible = false;
        }

        /// <summary>
        /// Btns the back_ click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void btnBack_Click(object sender, EventArgs e)
        {
            GoBackPage();
        }

        /// <summary>
        /// The paging argument is unused; the current page comes from the paging control.
        /// </summary>
        public void PopulateSource(Data.Paging paging)
        {
            this.Interface_LoadScmDeviceTypesList(Wuc_Paginacao1.atualpage);
        }

        #endregion
    }
}
