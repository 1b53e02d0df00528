/*
 * Shows device suppliers in a paged grid, with optional code and name filters, and sends each row
 * to the edit form. Every request applies permissions first, and only the first request fills the
 * grid. Later fills come from the filter button, which restarts at page 1, or from the pager
 * control through IPaging.PopulateSource, which reloads its current page. As rows are bound, the
 * date is formatted, the status code is replaced by localized text, and the edit button is
 * disabled when the user lacks edit permission.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class DeviceSupplierList : BaseSeltefenPage, IPaging
    {

        /// <summary>
        /// Set by ApplyPermissions on every request, before any binding in the same request, and
        /// read for each row in grdDeviceSupplier_RowDataBound.
        /// </summary>
        private bool gCanEdit;

        #region "Page Utility Methods"

        private void ApplyPermissions()
        {
            btnInsert.Enabled = Permissions.CanInsert(AreaCode.AdmWastePackageSupplier);
            gCanEdit = Permissions.CanEdit(AreaCode.AdmWastePackageSupplier);
        }

        private void Interface_LoadList()
        {
            // Reloads whatever page the pager control currently shows.
            Interface_LoadList(Wuc_Paginacao1.atualpage);
        }

        private void Interface_LoadList(int pPage)
        {

            OperationResult lResult;
            DataFieldCollection lData = new DataFieldCollection();

            try
            {
                // Blank filters are left out. The code is passed as typed, while the name is
                // upper-cased to match how the form stores it.
                if (!string.IsNullOrEmpty(txtDSU_CODE.Text.Trim()))
                    lData.Add(TableDefinitions.DeviceSupplierTd._DSU_CODE, txtDSU_CODE.Text);
                if (!string.IsNullOrEmpty(txtDSU_NAME.Text.Trim()))
                    lData.Add(TableDefinitions.DeviceSupplierTd._DSU_NAME, txtDSU_NAME.Text.ToUpper());
                // The page size comes from the validated settings and is converted to an int for
                // the data layer.
                lResult = DeviceSupplier.List(LocalInstance.ConnectionInfo, lData, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));

                if (lResult.IsValid)
                {
                    Data lResultData = (Data)lResult.ReturnObject;
                    grdDeviceSupplier.DataSource = lResultData.dataTable;
                    grdDeviceSupplier.DataBind();
                    Wuc_Paginacao1.Paging(lResultData.paging);
                    // The pager is hidden when the returned page has no rows.
                    Wuc_Paginacao1.Visible = (lResultData.dataTable.Rows.Count > 0);
                }
                else
                {
                    ((BaseMaster)MasterPage).JavaScriptAlert(lResult.GetErrorMessages());
                }
            }
            catch (Exception ex)
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(ex.Message);
            }
        }

        private void Interface_LoadPage()
        {
            try
            {
                HasGrid = true;
                HasMaskedInput = true;

                LoadHeader();

                // Permissions are applied before the first list load so that gCanEdit is set when
                // rows bind.
                ApplyPermissions();

                if (!Page.IsPostBack)
                    Interface_LoadList();
            }
            catch (Exception ex)
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(ex.Message);
            }
        }

        #endregion

        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }

        protected void btnFilter_Click(object sender, EventArgs e)
        {
            // A new filter always starts from page 1, because the old page number may not exist in
            // the filtered result.
            Interface_LoadList(1);
        }

        protected void btnInsert_Click(object sender, EventArgs e)
        {
            Response.Redirect("DeviceSupplierForm.aspx");
        }

        protected void grdDeviceSupplier_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "Edit")
            {
                string url;
                // CommandArgument is the row's index within the current grid page. The text of
                // cell 0 is passed as RowEditId.
                int lEditIndex = Convert.ToInt32(e.CommandArgument);
                GridViewRow lGridRow = grdDeviceSupplier.Rows[lEditIndex];

                url = ((BaseMaster)MasterPage).BaseURL + "Seltefen/Admin/DeviceSupplier/DeviceSupplierForm.aspx?RowEditId=" + lGridRow.Cells[0].Text;

                Response.Redirect(url);
            }
        }

        protected void grdDeviceSupplier_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                DataRowView lDataRow;

                lDataRow = (DataRowView)e.Row.DataItem;
                // Cell 3 gets the registration date in the configured output format. Cell 2 turns
                // a status such as "A" into the resource key "STATUS_A".
                e.Row.Cells[3].Text = Convert.ToDateTime(lDataRow[TableDefinitions.DeviceSupplierTd._DSU_REGDATE.Name]).ToString(LocalInstance.ValidatedSettings.DateOutPut);
                e.Row.Cells[2].Text = GetLocalResourceObject("STATUS_" + lDataRow[TableDefinitions.DeviceSupplierTd._DSU_STATUS.Name].ToString()).ToString();

                ImageButton btnEdit = (ImageButton)e.Row.FindControl("btnEdit");
                if (btnEdit != null)
                {
                    // Without edit permission, the button shows a disabled image and cannot be
                    // clicked.
                    if (!gCanEdit)
                    {
                        btnEdit.ImageUrl = "~/Images/relat_b_disabled.gif";
                        btnEdit.Enabled = false;
                    }
                }
            }
        }

        protected void btnBack_Click(object sender, EventArgs e)
        {
            GoBackPage();
        }

        #region IPaging Members

        /// <summary>
        /// The paging argument is not used; the list is reloaded for the page the pager control
        /// reports.
        /// </summary>
        public void PopulateSource(Data.Paging paging)
        {
            Interface_LoadList(Wuc_Paginacao1.atualpage);
        }

        #endregion

    }
}
