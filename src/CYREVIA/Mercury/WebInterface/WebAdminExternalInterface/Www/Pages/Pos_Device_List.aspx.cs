/*
 * Shows a paged, filterable grid of POS devices and lets the user filter, edit, delete or add
 * devices. On the first request the page fills the filter drop-downs and loads a page of the list;
 * postbacks keep the controls' state. The filter button reloads from page 1, while paging and
 * deletes reload the page held by the paging control. The issuer, SAM type and SAM number
 * drop-downs cascade: choosing an issuer fills the SAM types for it and resets the SAM numbers,
 * and choosing a type fills the SAM numbers for that issuer and type. In every drop-down, "-1"
 * stands for "no filter".
 */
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
    /// Implementing IPaging lets the paging control call PopulateSource when the user moves to
    /// another page.
    /// </summary>
    public class Pos_Device_List : BaseSeltefenPage, IPaging, System.Web.SessionState.IRequiresSessionState
    {
        protected Button btnInsertPosDevice;
        protected TextBox txtID;
        protected DropDownList ddlStatus;
        protected TextBox txtDescription;
        protected DropDownList ddlLocation;
        protected TextBox txtScmDeviceID;
        protected DropDownList ddlIssuer;
        protected DropDownList ddlSAMType;
        protected DropDownList ddlSAMNumber;
        protected Button btnFilter;
        protected GridView grdPos_Device;
        /// <summary>
        /// Its atualpage is read whenever the current page is reloaded, and Paging(...) hands it
        /// the paging data returned by each list query.
        /// </summary>
        protected uc_Paging Wuc_Paginacao1;
        protected HtmlGenericControl fdsFilterArea;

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
            // The "-1" value is the one Interface_LoadPos_DeviceList treats as no status filter;
            // "A" and "I" are the stored status codes that Status_Description turns back into text
            // in the grid.
            ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("SelectStatusAll").ToString(), "-1"));
            ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("SelectStatusActive").ToString(), "A"));
            ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("SelectStatusInactive").ToString(), "I"));
        }

        /// <summary>
        /// Interfaces the load all posdevices.
        /// </summary>
        private void Interface_LoadPos_DeviceList()
        {
            // Reloads whatever page the paging control currently holds, so a delete keeps the
            // current page number rather than returning to the first.
            Interface_LoadPos_DeviceList(Wuc_Paginacao1.atualpage);
        }

        /// <summary>
        /// Interfaces the load all posdevices.
        /// </summary>
        private void Interface_LoadPos_DeviceList(int pPage)
        {
            // This empty result is replaced by the one PosDevice.List returns below.
            OperationResult operationResult = new OperationResult();

			DataFieldCollection lFilters = new DataFieldCollection();
			// A text filter is added only when it is non-blank after trimming, but the untrimmed
			// text is what gets stored, so " 12 " passes the check and is sent as " 12 ".
			if(!string.IsNullOrEmpty(txtID.Text.Trim()))
			   lFilters.Add(TableDefinitionsPOSSCHEME.PosDeviceTd._PD_CODE, txtID.Text);
			// Each drop-down filter is skipped when its placeholder "-1" is selected, so an unset
			// drop-down never narrows the list.
			if(ddlStatus.SelectedValue != "-1" )
			   lFilters.Add(TableDefinitionsPOSSCHEME.PosDeviceTd._PD_STATUS, ddlStatus.SelectedValue);
			if(!string.IsNullOrEmpty(txtDescription.Text.Trim()))
			   lFilters.Add(TableDefinitionsPOSSCHEME.PosDeviceTd._PD_DESC, txtDescription.Text);
			if(!string.IsNullOrEmpty(txtScmDeviceID.Text.Trim()))
			   lFilters.Add(TableDefinitionsPOSSCHEME.PosDeviceTd._SD_ID, txtScmDeviceID.Text);
			if(ddlLocation.SelectedValue != "-1" )
			   lFilters.Add(TableDefinitionsPOSSCHEME.PosDeviceTd._PL_CODE, ddlLocation.SelectedValue);
			if(ddlIssuer.SelectedValue != "-1" )
			   lFilters.Add(TableDefinitionsPOSSCHEME.PosDeviceTd._ISS_ID, ddlIssuer.SelectedValue);
			if(ddlSAMType.SelectedValue != "-1" )
			   lFilters.Add(TableDefinitionsPOSSCHEME.PosDeviceTd._STP_ID, ddlSAMType.SelectedValue);
			if(ddlSAMNumber.SelectedValue != "-1" )
			   lFilters.Add(TableDefinitionsPOSSCHEME.PosDeviceTd._SAM_SNR, ddlSAMNumber.SelectedValue);

            // The query takes the requested page number and the configured page size converted to
            // int; on success ReturnObject is a Data holding the page's rows and its paging
            // details.
            operationResult = PosDevice.List(LocalInstance.ConnectionInfo, lFilters, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));

            if (operationResult.IsValid)
            {
                Data posDeviceList = (Data)operationResult.ReturnObject;

                grdPos_Device.DataSource = posDeviceList.dataTable;
                grdPos_Device.DataBind();

                // Passing the returned paging data keeps the pager's page count and current page
                // in step with the rows just bound.
                Wuc_Paginacao1.Paging(posDeviceList.paging);
            }
            else
            {
                // On failure the grid is not rebound and only the error messages are shown.
                MasterPage.JavaScriptAlert(operationResult.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Status_s the description.
        /// </summary>
        /// <param name="lRow">The l row.</param>
        private void Status_Description(GridViewRow lRow)
        {
            // The status is found by column position, so cell 4 must stay the status column in the
            // grid markup; any value other than "A" or "I" is left as it is.
            if (lRow.Cells[4].Text == "A")
                lRow.Cells[4].Text = GetLocalResourceObject("SelectStatusActive").ToString();
            else
                if (lRow.Cells[4].Text == "I")
                    lRow.Cells[4].Text = GetLocalResourceObject("SelectStatusInactive").ToString();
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

                // The drop-downs are filled only on the first request; on postbacks they keep
                // their items and selections from view state, and refilling them would reset the
                // user's choices.
                if (!Page.IsPostBack)
                {
                    LoadComboStatus();
                    LoadComboLocations();
                    LoadComboIssuers();
                    LoadComboSamTypes();
                    // SAM types and SAM numbers start with only the placeholder; the issuer and
                    // SAM type change handlers fill them later.
                    LoadComboSamNumber();

                    this.Interface_LoadPos_DeviceList();
                }
            }
            catch (Exception ex)
            {
                // Any exception from the header, the drop-down fills or the first list load is
                // shown as an error alert instead of leaving the page.
                MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Loads the combo locations.
        /// </summary>
        private void LoadComboLocations()
        {
            ddlLocation.Items.Clear();
            // AppendDataBoundItems keeps the "-1" placeholder added below when DataBind runs;
            // without it the bound rows would replace it.
            ddlLocation.AppendDataBoundItems = true;
            ddlLocation.DataValueField = TableDefinitionsPOSSCHEME.PosLocationsTd._PL_CODE.Name;
            ddlLocation.DataTextField = TableDefinitionsPOSSCHEME.PosLocationsTd._PL_SHORTDESC.Name;
            ddlLocation.Items.Add (new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
            // The location code is the item value, so the selected PL_CODE is what the list filter
            // receives.
            ddlLocation.DataSource = (DataTable)PosLocations.ActiveList(LocalInstance.ConnectionInfo).ReturnObject;
            ddlLocation.DataBind();
        }

        /// <summary>
        /// Loads the combo issuers.
        /// </summary>
        private void LoadComboIssuers()
        {
            ddlIssuer.Items.Clear();
            ddlIssuer.AppendDataBoundItems = true;
            ddlIssuer.DataValueField = TableDefinitionsPOSSCHEME.IssuerTd._ISS_ID.Name;
            // The issuer ID is used as both value and text, so the list shows IDs rather than
            // names.
            ddlIssuer.DataTextField = TableDefinitionsPOSSCHEME.IssuerTd._ISS_ID.Name;
            ddlIssuer.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
            ddlIssuer.DataSource = (DataTable)CYREVIA.Mercury.DataObjects.DataObjects.Issuers.ActiveList(LocalInstance.ConnectionInfo).ReturnObject;
            ddlIssuer.DataBind();
        }

        /// <summary>
        /// Loads the combo SAM numbers.
        /// </summary>
        private void LoadComboSamNumber()
        {
            ddlSAMNumber.Items.Clear();
            ddlSAMNumber.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
            ddlSAMNumber.SelectedValue = "-1";
        }

        /// <summary>
        /// Loads the combo SAM types.
        /// </summary>
        private void LoadComboSamTypes()
        {
            ddlSAMType.Items.Clear();
            ddlSAMType.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
            ddlSAMType.SelectedValue = "-1";
        }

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
            // A new filter can match fewer pages, so the list restarts at page 1 instead of the
            // pager's current page.
            this.Interface_LoadPos_DeviceList(1);
        }

        /// <summary>
        /// Handles the Click event of the btnInsertPosDevice control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void btnInsertPosDevice_Click(object sender, EventArgs e)
        {
            // No RowEditId is passed, which opens the form for a new device; the Edit command
            // below passes one.
            Response.Redirect("Pos_Device_Form.aspx");
        }

        /// <summary>
        /// Handles the RowCommand event of the grdPos_Device control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Web.UI.WebControls.GridViewCommandEventArgs"/> instance containing the event data.</param>
        protected void grdPos_Device_RowCommand1(object sender, GridViewCommandEventArgs e)
        {
            string redirect;
            if (e.CommandName == "Edit")
            {
                // For "Edit" the CommandArgument is the row's index within the current grid page,
                // and the device key is read from that row's hidRowId hidden field.
                int index = Convert.ToInt32(e.CommandArgument);
                GridViewRow row = grdPos_Device.Rows[index];

                HiddenField hidRowId = (HiddenField)row.FindControl("hidRowId");

                redirect = MasterPage.BaseURL + "Seltefen/POSSys/Pos_Device_Form.aspx?RowEditId=" + hidRowId.Value;

                Response.Redirect(redirect);
            }
            else if (e.CommandName == "DeleteRow")
            {
                OperationResult operationResult = new OperationResult();

                decimal posDeviceID;
                // For "DeleteRow" the CommandArgument is the device code itself, parsed as a
                // decimal, rather than a row index.
                if (decimal.TryParse(e.CommandArgument.ToString(), out posDeviceID))
                {
					DataFieldCollection posDeviceTdCollect = new DataFieldCollection();
					// When the collection is passed to List on the following line it holds only
					// PD_CODE, so that lookup asks for page 1 with page size 1 for this device;
					// SD_ID is then appended, and Delete receives both fields.
					posDeviceTdCollect.Add(TableDefinitionsPOSSCHEME.PosDeviceTd._PD_CODE, posDeviceID);
					// PosDevice.Delete also deletes the terminal's SCM device, so it needs its SD_ID.
					posDeviceTdCollect.Add(TableDefinitionsPOSSCHEME.PosDeviceTd._SD_ID, ((Data)PosDevice.List(LocalInstance.ConnectionInfo, posDeviceTdCollect, 1, 1).ReturnObject).dataTable.Rows[0][TableDefinitionsPOSSCHEME.PosDeviceTd._SD_ID.Name]);
					operationResult = PosDevice.Delete(LocalInstance.ConnectionInfo, posDeviceTdCollect);
                }
                else
                    operationResult.OperationException = new SerializableException(new Exception("REGISTER_NON_EXISTS"));

                // After a successful delete the current page is reloaded before the success
                // messages are shown, so the grid no longer shows the removed row.
                if (operationResult.IsValid)
                {
                    this.Interface_LoadPos_DeviceList();

                    MasterPage.JavaScriptAlert(operationResult.GetOperationMessages(), BaseMaster.JavaScriptAlertType.Success);
    
                }
                else
                {
                    MasterPage.JavaScriptAlert(operationResult.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
                }
            }
        }

        protected void grdPos_Device_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Only data rows carry a status value to translate; header and footer rows are
            // skipped.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                this.Status_Description(e.Row);
            }
            // The first column is hidden on every row, header included, so it is bound but not
            // rendered.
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
        /// The paging argument is not used; the page number is read from the paging control itself.
        /// </summary>
        public void PopulateSource(Data.Paging paging)
        {
            this.Interface_LoadPos_DeviceList(Wuc_Paginacao1.atualpage);
        }

        protected void ddlIssuer_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Choosing an issuer rebuilds the SAM type list for that issuer, keeping the
            // placeholder at the top through AppendDataBoundItems.
            if (ddlIssuer.SelectedValue != "-1")
            {
                ddlSAMType.Items.Clear();

                ddlSAMType.AppendDataBoundItems = true;
                ddlSAMType.DataValueField = TableDefinitionsPOSSCHEME.SamTypesTd._STP_ID.Name;
                ddlSAMType.DataTextField = TableDefinitionsPOSSCHEME.SamTypesTd._STP_DESC.Name;

                ddlSAMType.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));

				DataFieldCollection samTypeFilters = new DataFieldCollection();
				// The issuer value is converted to decimal with DBToDecimal before being used as
				// the SAM type filter.
				samTypeFilters.Add(TableDefinitionsPOSSCHEME.SamTd._ISS_ID, ddlIssuer.SelectedValue.DBToDecimal());
                ddlSAMType.DataSource = (DataTable)SamTypes.ListByIssuer(LocalInstance.ConnectionInfo, samTypeFilters).ReturnObject;
                ddlSAMType.DataBind();

                // SAM numbers depend on both issuer and type, so they are reset to the placeholder
                // whenever the issuer changes.
                ddlSAMNumber.Items.Clear();
                ddlSAMNumber.Items.Add (new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
                ddlSAMNumber.SelectedValue = "-1";
            }
            else
            {
                // Going back to the issuer placeholder clears both dependent lists, so no SAM type
                // or SAM number left over from an earlier issuer is sent as a filter.
                ddlSAMType.Items.Clear();
                ddlSAMType.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
                ddlSAMType.SelectedValue = "-1";

                ddlSAMNumber.Items.Clear();
                ddlSAMNumber.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
                ddlSAMNumber.SelectedValue = "-1";
            }
        }

        protected void ddlSAMType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Choosing a SAM type rebuilds the SAM number list; the placeholder resets it instead.
            if (ddlSAMType.SelectedValue != "-1")
            {
                ddlSAMNumber.Items.Clear();

                ddlSAMNumber.AppendDataBoundItems = true;
                // The serial number is used as both value and text, and that value is what the
                // list filter on _SAM_SNR receives.
                ddlSAMNumber.DataValueField = TableDefinitionsPOSSCHEME.SamTd._SAM_SNR.Name;
                ddlSAMNumber.DataTextField = TableDefinitionsPOSSCHEME.SamTd._SAM_SNR.Name;

                ddlSAMNumber.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));

				DataFieldCollection samFilters = new DataFieldCollection();
				// The SAM numbers are filtered by the currently selected issuer as well as the
				// chosen type, both read from the drop-downs at the moment of the change.
				samFilters.Add(TableDefinitionsPOSSCHEME.SamTd._ISS_ID, ddlIssuer.SelectedValue.DBToDecimal());
				samFilters.Add(TableDefinitionsPOSSCHEME.SamTd._STP_ID, ddlSAMType.SelectedValue.DBToDecimal());
                ddlSAMNumber.DataSource = (DataTable)Sam.ActiveList(LocalInstance.ConnectionInfo, samFilters).ReturnObject;
                ddlSAMNumber.DataBind();
            }
            else
            {
                ddlSAMNumber.Items.Clear();
                ddlSAMNumber.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
                ddlSAMNumber.SelectedValue = "-1";
            }
        }


        #endregion

 
    }
}
