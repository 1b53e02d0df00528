/*
 * Lists POS operator groups in a paged grid that can be filtered by id, description and status.
 * The filter values are turned into a DataFieldCollection for PosOperatorGroups.List, which
 * returns a table for the grid and paging data for Wuc_Paginacao1. Each row has a status button
 * that flips the group between active and inactive through PosOperatorGroups.Save. After a toggle
 * or a page change the list reloads on Wuc_Paginacao1.atualpage, while filtering and clearing
 * reload from page 1. The page implements IPaging, so paging comes back in through PopulateSource.
 */
namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using Framework.DataBase;
    using CYREVIA.Mercury.DataObjects;
    using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;
    using CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;
    using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;

    /// <summary>
    /// Code Behind for PosOperatorGroupList page
    /// </summary>
    public partial class PosOperatorGroupsList : BaseSeltefenPage, IPaging
    {
        /// <summary>
        /// Fills the status filter. The "-1" placeholder means no status filter, followed by the
        /// Active and Inactive options keyed by their RegStatus names.
        /// </summary>
        private void LoadComboStatus()
        {
            ddlStatus.Items.Clear();
            ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
            ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("status_A").ToString(), RegStatus.Active.ToString()));
            ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("status_I").ToString(), RegStatus.Inactive.ToString()));
        }

        /// <summary>
        /// Load PosOperatorGroup grid view
        /// </summary>
        private void Interface_LoadPosOperatorGroupList()
        {
            // Always asks for page 1. First load, filtering and clearing use this overload, while
            // toggles and paging pass the current page.
            Interface_LoadPosOperatorGroupList(1);
        }

        /// <summary>
        /// Builds the filter from non-blank fields only, so an empty form filters on status alone.
        /// </summary>
        private void Interface_LoadPosOperatorGroupList(int pPage)
        {
            OperationResult objOperationResult = new OperationResult();
            DataFieldCollection objDataFieldCollection = new DataFieldCollection();
            CYREVIA.Framework.DataBase.Data objData;

            // The id is sent as typed text, while the description is upper-cased to match how the
            // form stores it.
            if (!String.IsNullOrEmpty(txtID.Text.Trim()))
                objDataFieldCollection.Add(TableDefinitions.PosOperatorGroupsTd._POG_ID, txtID.Text);

            if (!String.IsNullOrEmpty(txtDescription.Text.Trim()))
                objDataFieldCollection.Add(TableDefinitions.PosOperatorGroupsTd._POG_DESC, txtDescription.Text.ToUpper());

            // "-1" is the placeholder option, so the status filter is skipped.
            if (ddlStatus.SelectedValue != "-1")
                objDataFieldCollection.Add(TableDefinitions.PosOperatorGroupsTd._POG_STATUS, ddlStatus.SelectedValue);

            // The page size comes from settings. For example, pPage 3 with a size of 20 asks the
            // list call for the third block of 20 rows.
            objOperationResult = PosOperatorGroups.List(LocalInstance.ConnectionInfo, objDataFieldCollection, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));

            if (objOperationResult.IsValid)
            {
                objData = (CYREVIA.Framework.DataBase.Data)objOperationResult.ReturnObject;
                grdPosOperatorGroup.DataSource = objData.dataTable;
                grdPosOperatorGroup.DataBind();
                // The paging data is handed to Wuc_Paginacao1, which is hidden when the returned
                // page has no rows.
                Wuc_Paginacao1.Paging(objData.paging);
                Wuc_Paginacao1.Visible = objData.dataTable.Rows.Count > 0;
            }
            else
            {
                ((BaseMaster)base.MasterPage).JavaScriptAlert(objOperationResult.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Method responsible to clear the input fields and the grid view
        /// </summary>
        private void Interface_ClearPage()
        {
            try
            {
                // Clearing resets the status to Active rather than the "-1" placeholder, matching
                // the first-load default, and then reloads page 1.
                txtID.Text = string.Empty;
                ddlStatus.SelectedValue = RegStatus.Active.ToString();
                txtDescription.Text = string.Empty;
                Interface_LoadPosOperatorGroupList();
            }
            catch (Exception ex)
            {
                ((BaseMaster)base.MasterPage).JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Load controls and its properties before page rendered.
        /// </summary>
        private void Interface_LoadPage()
        {
            try
            {
                HasMaskedInput = true;
                HasGrid = true;
                LoadHeader();

                // Setup happens only on the first request: fill the combo, hide the pager, default
                // the status to Active and load page 1. Postbacks keep the control state, and the
                // event handlers do the reloading.
                if (!this.Page.IsPostBack)
                {
                    LoadComboStatus();
                    Wuc_Paginacao1.Visible = false;
                    ddlStatus.SelectedValue = RegStatus.Active.ToString();

                    Interface_LoadPosOperatorGroupList();
                }
            }
            catch (Exception ex)
            {
                ((BaseMaster)base.MasterPage).JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }


        #region Events
        /// <summary>
        /// Page load event
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }

        /// <summary>
        /// Filter Event realized by button btnFilter
        /// </summary>
        protected void btnFilter_Click(object sender, EventArgs e)
        {
            Interface_LoadPosOperatorGroupList();
        }

        /// <summary>
        /// Button event where the method is responsible to clear all filter fields.
        /// </summary>
        protected void btnClear_Click(object sender, EventArgs e)
        {
            Interface_ClearPage();
        }

        /// <summary>
        /// Button event where the method forwards to Insert page.
        /// </summary>
        protected void btnInsert_Click(object sender, EventArgs e)
        {
            // Redirects without a RowEditId, so the form opens in insert mode.
            Page.Response.Redirect("PosOperatorGroupsForm.aspx");
        }

        /// <summary>
        /// Event realized by grdPosOperatorGroup row command.
        /// </summary>
        protected void grdPosOperatorGroup_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // Only the "UpdateStatus" command is handled. Any other command name does nothing.
            if (e.CommandName == "UpdateStatus")
            {
                OperationResult objOperationResult = new OperationResult();
                DataFieldCollection objDataFieldCollection = new DataFieldCollection();

                // CommandArgument is taken as an index into the grid's current rows. That row's
                // hidden fields supply the group id and its present status.
                GridViewRow grdRow = grdPosOperatorGroup.Rows[Convert.ToInt32(e.CommandArgument)];
                HiddenField hidRowId = (HiddenField)grdRow.FindControl("hidRowId");
                objDataFieldCollection.Add(TableDefinitions.PosOperatorGroupsTd._POG_ID, hidRowId.Value.ToString());

                hidRowId = (HiddenField)grdRow.FindControl("hidStatus");
                // Toggles the status: Active becomes Inactive, and any other value becomes Active.
                objDataFieldCollection.Add(TableDefinitions.PosOperatorGroupsTd._POG_STATUS, hidRowId.Value.ToString() == RegStatus.Active.ToString() ? RegStatus.Inactive.ToString() : RegStatus.Active.ToString());
                objDataFieldCollection.Add(TableDefinitions.PosOperatorGroupsTd._POG_REGDATE, DateTime.Now);
                objDataFieldCollection.Add(TableDefinitions.PosOperatorGroupsTd._POG_REGUSER, SessionUser.TruncName);
                // "1" marks a status-only save, so no description is sent.
                objDataFieldCollection.Add(TableDefinitions.PosOperatorGroupsTd._FL_UPDONLYSTATUS, "1");
                objOperationResult = PosOperatorGroups.Save(LocalInstance.ConnectionInfo, objDataFieldCollection);

                if (objOperationResult.IsValid)
                {
                    // Reloads the same page so the row shows its new status, then shows the
                    // success message.
                    Interface_LoadPosOperatorGroupList(Wuc_Paginacao1.atualpage);
                    ((BaseMaster)base.MasterPage).JavaScriptAlert(objOperationResult.GetOperationMessages(), BaseMaster.JavaScriptAlertType.Success);
                }
                else
                {
                    ((BaseMaster)base.MasterPage).JavaScriptAlert(objOperationResult.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
                }
            }
        }

        /// <summary>
        /// Method raised for each data row on grid and treats the rows individually 
        /// </summary>
        protected void grdPosOperatorGroup_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Only data rows have the status button, so header and footer rows are skipped.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                DataRowView drvRow = (DataRowView)e.Row.DataItem;
                ImageButton imbStatus = (ImageButton)e.Row.FindControl("imbStatus");
                imbStatus.Attributes.Add("style", "width:auto;height:auto;text-align:center;float:none;");

                // Inactive rows are greyed out at RGB 157,157,157 and get the check image with the
                // activate confirmation. All other rows get the delete image with the inactivate
                // confirmation. If window.confirm returns false, the click is cancelled and no
                // command posts back.
                if (drvRow[TableDefinitions.PosOperatorGroupsTd._POG_STATUS.Name].ToString() == RegStatus.Inactive.ToString())
                {
                    e.Row.ForeColor = System.Drawing.Color.FromArgb(157, 157, 157);
                    imbStatus.ToolTip = GetLocalResourceObject("Status_I").ToString();
                    imbStatus.ImageUrl = "~/Images/check.gif";
                    imbStatus.Attributes.Add("onclick", "return window.confirm('" + GetLocalResourceObject("ActivateConfirmation").ToString() + "');");
                }
                else
                {
                    imbStatus.ToolTip = GetLocalResourceObject("Status_A").ToString();
                    imbStatus.ImageUrl = "~/Images/icon-delete.gif";
                    imbStatus.Attributes.Add("onclick", "return window.confirm('" + GetLocalResourceObject("InactivateConfirmation").ToString() + "');");
                }
            }
        }

        /// <summary>
        /// Back button event where the method will call the method GoBackPage
        /// </summary>
        protected void btnBack_Click(object sender, EventArgs e)
        {
            // Navigation is left to base.GoBackPage.
            base.GoBackPage();
        }

        /// <summary>
        /// This IPaging callback ignores its argument and reloads the page number held by
        /// Wuc_Paginacao1.atualpage.
        /// </summary>
        public void PopulateSource(CYREVIA.Framework.DataBase.Data.Paging paging)
        {
            Interface_LoadPosOperatorGroupList(Wuc_Paginacao1.atualpage);
        }
        #endregion
    }
}
