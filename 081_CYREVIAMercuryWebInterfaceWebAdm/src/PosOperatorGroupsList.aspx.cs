/*
 * Lists POS operator groups with filters on id, description and status, paged by a pager control,
 * and lets each row's status be toggled in place. The first request fills the status filter, sets
 * it to Active and shows page 1. The filter and clear buttons reload page 1, while the status
 * toggle and the pager reload the page the pager currently shows. Every load builds a field
 * collection from the non-blank filters and passes it, with the page number and the configured
 * page size, to PosOperatorGroups.List. The insert button opens PosOperatorGroupsForm.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using CYREVIA.Mercury.DataObjects;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class PosOperatorGroupsList : BaseSeltefenPage, IPaging
    {
        #region Methods

        private void LoadComboStatus()
        {
            this.ddlStatus.Items.Clear();
            // "-1" is the any-status choice; the list load leaves the status out of the query when
            // it is selected.
            this.ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
            this.ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("status_A").ToString(), RegStatus.Active.ToString()));
            this.ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("status_I").ToString(), RegStatus.Inactive.ToString()));
        }
        /// <summary>
        /// The filter and clear paths start again from page 1, since the earlier page number may
        /// not exist in the new result.
        /// </summary>
        private void Interface_LoadPosOperatorGroupList()
        {
            Interface_LoadPosOperatorGroupList(1);
        }
        private void Interface_LoadPosOperatorGroupList(int pPage)
        {
            OperationResult lResult = new OperationResult();
            DataFieldCollection lData = new DataFieldCollection();

            if (!string.IsNullOrEmpty(this.txtID.Text.Trim()))
            {
                // The id text is passed as typed; only blank input is skipped.
                lData.Add(TableDefinitions.PosOperatorGroupsTd._POG_ID, this.txtID.Text);
            }
            if (!string.IsNullOrEmpty(this.txtDescription.Text.Trim()))
            {
                // Uppercased to match how the form stores descriptions.
                lData.Add(TableDefinitions.PosOperatorGroupsTd._POG_DESC, this.txtDescription.Text.ToUpper());
            }
            if (ddlStatus.SelectedValue != "-1")
            {
                lData.Add(TableDefinitions.PosOperatorGroupsTd._POG_STATUS, this.ddlStatus.SelectedValue);
            }

            lResult = WebAdminExternalInterfaces.PosOperatorGroups.List(LocalInstance.ConnectionInfo, lData, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));
            if (lResult.IsValid)
            {
                // ReturnObject is a Data holding both the page of rows and the paging state for
                // the pager.
                Data lListSource = (Data)lResult.ReturnObject;

                grdPosOperatorGroup.DataSource = lListSource.dataTable;
                grdPosOperatorGroup.DataBind();

                // The pager takes the returned paging state, then is hidden when the page has no
                // rows, e.g. when a filter matches nothing.
                Wuc_Paginacao1.Paging(lListSource.paging);

                this.Wuc_Paginacao1.Visible = lListSource.dataTable.Rows.Count > 0;
            }
            else
            {
                this.MasterPage.JavaScriptAlert(lResult.GetErrorMessages(), 0);
            }
        }
        private void Interface_ClearPage()
        {
            try
            {
                this.txtID.Text = string.Empty;
                // Clearing resets the status filter to Active, not to the "-1" any-status choice,
                // matching the first-load default.
                this.ddlStatus.SelectedValue = RegStatus.Active.ToString();
                this.txtDescription.Text = string.Empty;

                this.Interface_LoadPosOperatorGroupList();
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
                this.HasGrid = true;
                this.HasMaskedInput = true;

                LoadHeader();

                if (!this.Page.IsPostBack)
                {
                    this.LoadComboStatus();

                    // Hidden until the first list load shows whether there are rows to page
                    // through.
                    this.Wuc_Paginacao1.Visible = false;
                    // Active can only be selected after LoadComboStatus has added it; by default
                    // only active groups are listed.
                    this.ddlStatus.SelectedValue = RegStatus.Active.ToString();

                    Interface_LoadPosOperatorGroupList();
                }
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, 0);
            }
        }

        #endregion

        #region Events


        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }
        protected void btnFilter_Click(object sender, EventArgs e)
        {
            Interface_LoadPosOperatorGroupList();
        }
        protected void btnClear_Click(object sender, EventArgs e)
        {
            Interface_ClearPage();
        }
        protected void btnInsert_Click(object sender, EventArgs e)
        {
            // Opens the form without RowEditId, which puts it in insert mode.
            Response.Redirect("PosOperatorGroupsForm.aspx");
        }

        protected void grdPosOperatorGroup_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "UpdateStatus")
            {
                DataFieldCollection lData = new DataFieldCollection();
                OperationResult lResult = new OperationResult();

                // CommandArgument holds the row's index among the rows the grid currently shows,
                // not the record id; the id comes from the row's hidRowId field.
                GridViewRow row = grdPosOperatorGroup.Rows[Convert.ToInt32(e.CommandArgument)]; ;

                HiddenField hidId = (HiddenField)row.FindControl("hidRowId");
                lData.Add(TableDefinitions.PosOperatorGroupsTd._POG_ID, hidId.Value.ToString());

                HiddenField hidStatus = (HiddenField)row.FindControl("hidStatus");
                // Flips the status: a row marked Active is sent as Inactive, and any other value
                // is sent as Active.
                lData.Add(TableDefinitions.PosOperatorGroupsTd._POG_STATUS, hidStatus.Value.ToString() == RegStatus.Active.ToString() ? RegStatus.Inactive.ToString() : RegStatus.Active.ToString());

                lData.Add(TableDefinitions.PosOperatorGroupsTd._POG_REGDATE, DateTime.Now);
                lData.Add(TableDefinitions.PosOperatorGroupsTd._POG_REGUSER, SessionUser.TruncName);

                // "1" asks Save for a status-only update, unlike the "0" the form sends with a
                // full record.
                lData.Add(TableDefinitions.PosOperatorGroupsTd._FL_UPDONLYSTATUS, "1");

                lResult = WebAdminExternalInterfaces.PosOperatorGroups.Save(LocalInstance.ConnectionInfo, lData);
                if (lResult.IsValid)
                {
                    // Reloads the page the pager is on, so the user stays on that page and sees
                    // the new status before the success message.
                    Interface_LoadPosOperatorGroupList(Convert.ToInt32(Wuc_Paginacao1.atualpage));
                    MasterPage.JavaScriptAlert(lResult.GetOperationMessages(), 1);
                }
                else
                {
                    MasterPage.JavaScriptAlert(lResult.GetErrorMessages(), 0);
                }
            }
        }
        protected void grdPosOperatorGroup_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Only data rows carry a DataRowView; the check above skips header and footer
                // rows.
                DataRowView lRow = (DataRowView)e.Row.DataItem;

                ImageButton lImbStatus = (ImageButton)e.Row.FindControl("imbStatus");
                lImbStatus.Attributes.Add("style", "width:auto;height:auto;text-align:center;float:none;");

                // The icon offers the opposite of the current status: inactive rows are greyed and
                // get a check icon to reactivate, and active rows get the delete icon to
                // inactivate. Answering no in the confirm dialog returns false and cancels the
                // click.
                if ((lRow[TableDefinitions.PosOperatorGroupsTd._POG_STATUS.Name].ToString() == RegStatus.Inactive.ToString()))
                {
                    //Font Color Change When Register is Inactive
                    e.Row.ForeColor = System.Drawing.Color.FromArgb(157, 157, 157);

                    lImbStatus.ToolTip = GetLocalResourceObject("Status_I").ToString();
                    lImbStatus.ImageUrl = "~/Images/check.gif";
                    lImbStatus.Attributes.Add("onclick", "return window.confirm('" + GetLocalResourceObject("ActivateConfirmation").ToString() + "');");
                }
                else
                {
                    lImbStatus.ToolTip = GetLocalResourceObject("Status_A").ToString();
                    lImbStatus.ImageUrl = "~/Images/icon-delete.gif";
                    lImbStatus.Attributes.Add("onclick", "return window.confirm('" + GetLocalResourceObject("InactivateConfirmation").ToString() + "');");
                }
            }
        }

        protected void btnBack_Click(object sender, EventArgs e)
        {
            this.GoBackPage();
        }
        #region IPaging

        /// <summary>
        /// Called through IPaging; it reloads using the pager's atualpage rather than the paging
        /// argument.
        /// </summary>
        public void PopulateSource(Data.Paging paging)
        {
            Interface_LoadPosOperatorGroupList(Convert.ToInt32(Wuc_Paginacao1.atualpage));
        }

        #endregion

        #endregion
    }
}
