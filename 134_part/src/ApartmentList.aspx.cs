/*
 * Code-behind for a searchable, paged grid of apartments. The first request fills the status,
 * condominium and freight dropdowns, sets status to active and runs a search. Later searches,
 * clears, status toggles and page changes all go through Interface_LoadImagesList, which turns the
 * filter controls into a DataFieldCollection and binds one page of DataObjects.Apartment.List
 * results. A search whose first page holds exactly one row skips the grid and opens ApartmentForm
 * for that row. Row commands either open the form for editing or flip the row's status with a
 * status-only save, then reload the current page.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Web.UI;
using System.Web.UI.WebControls;

using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;

public partial class ApartmentList : CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.BaseSeltefenPage, IPaging
{
    private void LoadComboStatus()
    {
        ddlStatus.Items.Clear();
        // The "-1" placeholder means no status filter, and Interface_LoadImagesList skips the
        // status field when it is selected.
        ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
        ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("status_A").ToString(), RegStatus.Active.ToString()));
        ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("status_I").ToString(), RegStatus.Inactive.ToString()));
    }

    private void LoadComboCondominium()
    {
        var result = new OperationResult();
        var filter = new DataFieldCollection();

        try
        {
            // Unlike ApartmentForm, which passes the StatusActive resource value, this call passes
            // an empty string as the status argument.
            result = WebAdminExternalInterfaces.Condo.List(LocalInstance.ConnectionInfo, string.Empty);

            if (result.IsValid)
            {
                ddlCondominium.Items.Clear();
                ddlCondominium.AppendDataBoundItems = true;
                ddlCondominium.DataTextField = TableDefinitions.CondoTd._CND_DESC.Name;
                ddlCondominium.DataValueField = TableDefinitions.CondoTd._CND_ID.Name;
                ddlCondominium.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
                ddlCondominium.DataSource = (DataTable)result.ReturnObject;
                ddlCondominium.DataBind();
            }
            else
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(result.GetErrorMessages(), 0x00);
            }
        }
        catch (Exception ex)
        {
            ((BaseMaster)MasterPage).JavaScriptAlert(ex.Message, 0x00);
        }
    }

    /// <summary>
    /// This dropdown has no "any" entry, so every search filters on freight being enabled or
    /// disabled, with index 0 ("1") as the default.
    /// </summary>
    private void LoadComboFreightage()
    {
        ddlFreightage.Items.Clear();
        ddlFreightage.Items.Add(new ListItem(GetLocalResourceObject("Enabled").ToString(), "1"));
        ddlFreightage.Items.Add(new ListItem(GetLocalResourceObject("Disabled").ToString(), "0"));
    }

    /// <summary>
    /// The parameterless overload starts at page 1, so a new search or a clear can also trigger the
    /// single-result redirect.
    /// </summary>
    private void Interface_LoadImagesList() { Interface_LoadImagesList(1); }
    private void Interface_LoadImagesList(int pPage)
    {
        var result = new OperationResult();
        var filter = new DataFieldCollection();
        Data datapaged;

        if (ddlStatus.SelectedValue != "-1") filter.Add(TableDefinitions.ApartmentTd._AP_STATUS, ddlStatus.SelectedValue);
        if (!string.IsNullOrEmpty(txtRGI.Text.Trim())) filter.Add(TableDefinitions.ApartmentTd._AP_APARTMENTRGI, txtRGI.Text.ToUpper());
        if (ddlCondominium .SelectedValue != "-1") filter.Add(TableDefinitions.ApartmentTd._CND_ID, ddlCondominium .SelectedValue);
        if (!string.IsNullOrEmpty(txtNumber.Text.Trim())) filter.Add(TableDefinitions.ApartmentTd._AP_APARTMENTNUMBER, txtNumber.Text.ToUpper());
        if (!string.IsNullOrEmpty(txtIdentification.Text.Trim())) filter.Add(TableDefinitions.ApartmentTd._AP_REFERENCENAME, txtIdentification.Text.ToUpper());
        filter.Add(TableDefinitions.ApartmentTd._AP_FREIGHTENABLED, ddlFreightage.SelectedValue);

        // The page number and the PageSize setting go to List, which returns a Data object
        // carrying one page of rows plus paging details.
        result = DataObjects.Apartment.List(LocalInstance.ConnectionInfo, filter, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));

        if (result.IsValid)
        {
            // One object found. Go to EditMode
            datapaged = (Data)result.ReturnObject;
            // Example: an RGI search that matches one apartment on page 1 redirects to
            // ApartmentForm.aspx?RowEditId= followed by its AP_ID, while one row on page 2 stays
            // in the grid. This also happens on first load when only one apartment matches the
            // default filters.
            if (pPage == 1 && datapaged.dataTable.Rows.Count == 1)
            {
                string url;
                url = ((BaseMaster)MasterPage).BaseURL + "Seltefen/Admin/Apartment/ApartmentForm.aspx?RowEditId=" + datapaged.dataTable.Rows[0]["AP_ID"].ToString();
                Response.Redirect(url);
                return;
            }
            // Zero or many objects found. Stay on page, filling grid with all.
            else
            {
                grdApartment.DataSource = datapaged.dataTable;
                grdApartment.DataBind();
                Wuc_Paginacao1.Paging(datapaged.paging);
                // The pager is hidden when the page has no rows.
                Wuc_Paginacao1.Visible = datapaged.dataTable.Rows.Count > 0;
            }
        }
        else
        {
            ((BaseMaster)MasterPage).JavaScriptAlert(result.GetErrorMessages(), 0x00);
        }
    }

    private void Interface_ClearPage()
    {
        try
        {
            // Clearing resets status to active rather than to the "-1" placeholder, which matches
            // the first load.
            ddlStatus.SelectedValue = RegStatus.Active.ToString();
            txtRGI.Text = string.Empty;
            ddlCondominium.SelectedIndex = 0;
            txtNumber.Text = string.Empty;
            txtIdentification.Text = string.Empty;
            ddlFreightage.SelectedIndex = 0;
            Interface_LoadImagesList();
        }
        catch (Exception ex)
        {
            ((BaseMaster)MasterPage).JavaScriptAlert(ex.Message, 0x00);
        }
    }
    private void Interface_LoadPage()
    {
        try
        {
            HasMaskedInput = true;
            HasGrid = true;
            LoadHeader();
            // The dropdowns are filled and the first search runs only on the first request, so
            // postbacks keep the user's filters and the grid.
            if (!Page.IsPostBack)
            {
                LoadComboStatus();
                LoadComboCondominium();
                LoadComboFreightage();

                Wuc_Paginacao1.Visible = false;
                ddlStatus.SelectedValue = RegStatus.Active.ToString();
                Interface_LoadImagesList();
            }
        }
        catch (Exception ex)
        {
            ((BaseMaster)MasterPage).JavaScriptAlert(ex.Message, 0x00);
        }
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        Interface_LoadPage();
    }

    protected void btnResearch_Click(object sender, EventArgs e)
    {
        Interface_LoadImagesList();
    }

    protected void btnClear_Click(object sender, EventArgs e)
    {
        this.Interface_ClearPage();
    }

    protected void grdApartment_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        string url;
        int index;
        GridViewRow gvRow;
        HiddenField hidRowId;
        OperationResult result;
        DataFieldCollection tableFields;

        if (e.CommandName == "Edit")
        {
            // CommandArgument holds the row's index among the grid's current rows. That index is
            // used to find the hidden AP_ID in the row.
            index = Convert.ToInt32(e.CommandArgument);
            gvRow = grdApartment.Rows[index];

            hidRowId = (HiddenField)gvRow.FindControl("hidRowId");

            url = ((BaseMaster)MasterPage).BaseURL + "Seltefen/Admin/Apartment/ApartmentForm.aspx?RowEditId=" + hidRowId.Value.ToString();
            Response.Redirect(url);
        }
        else if (e.CommandName == "UpdateStatus")
        {
            result = new OperationResult();
            tableFields = new DataFieldCollection();
            gvRow = grdApartment.Rows[Convert.ToInt32(e.CommandArgument)];

            hidRowId = (HiddenField)gvRow.FindControl("hidRowId");
            // Only the id, the toggled status and the audit fields are sent for this update.
            tableFields.Add(TableDefinitions.ApartmentTd._AP_ID, hidRowId.Value.ToString());

            hidRowId = (HiddenField)gvRow.FindControl("hidStatus");
            // Toggles the status: Active becomes Inactive, and any other stored value becomes
            // Active.
            tableFields.Add(TableDefinitions.ApartmentTd._AP_STATUS, (hidRowId.Value.ToString() == RegStatus.Active.ToString() ? RegStatus.Inactive.ToString() : RegStatus.Active.ToString()));
            tableFields.Add(TableDefinitions.ApartmentTd._AP_REGDATE, DateTime.Now);
            tableFields.Add(TableDefinitions.ApartmentTd._AP_REGUSER, base.SessionUser.TruncName);
            tableFields.Add(TableDefinitions.ApartmentTd._FL_UPDONLYSTATUS, "1"); //flag que indica que é para atualizar somente o status

            result = DataObjects.Apartment.Save(LocalInstance.ConnectionInfo, tableFields);

            if (result.IsValid)
            {
                // Reloading at the pager's current page keeps the user in place. If that page is
                // page 1 and holds a single row, the reload redirects to the form.
                Interface_LoadImagesList(Wuc_Paginacao1.atualpage);
                ((BaseMaster)MasterPage).JavaScriptAlert(result.GetOperationMessages(), 0x01);
            }
            else
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(result.GetErrorMessages(), 0x00);
            }
        }
    }

    protected void grdApartment_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        DataRowView reg;
        ImageButton imgStatus;
        ImageButton imgEdit;

        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            reg = (DataRowView)e.Row.DataItem;
            // The fourth cell shows Sim for a stored "1" and Não for anything else, replacing the
            // raw freight value.
            e.Row.Cells[3].Text = (reg[TableDefinitions.ApartmentTd._AP_FREIGHTENABLED.Name].ToString() == "1" ? "Sim" : "Não");

            imgStatus = (ImageButton)e.Row.FindControl("imbStatus");
            imgEdit = (ImageButton)e.Row.FindControl("btnAlter");

            imgStatus.Attributes.Add("style", "width:auto;height:auto;text-align:center;float:none;");

            // Inactive rows are greyed out, hide the edit button and offer a check icon that
            // reactivates after confirmation. Active rows offer the delete icon to inactivate.
            if (reg[TableDefinitions.ApartmentTd._AP_STATUS.Name].ToString() == RegStatus.Inactive.ToString())
            {
                e.Row.ForeColor = Color.FromArgb(157, 157, 157);
                imgStatus.ToolTip = GetLocalResourceObject("Status_I").ToString();
                imgStatus.ImageUrl = "~/Images/check.gif";
                // The resource text is placed inside single quotes in the script, and returning
                // false from window.confirm cancels the postback.
                imgStatus.Attributes.Add("onclick", "return window.confirm('" + GetLocalResourceObject("ActivateConfirmation") + "');");
                imgEdit.Visible = false;
            }
            else
            {
                imgStatus.ToolTip = GetLocalResourceObject("Status_A").ToString();
                imgStatus.ImageUrl = "~/Images/icon-delete.gif";
                imgStatus.Attributes.Add("onclick", "return window.confirm('" + GetLocalResourceObject("InactivateConfirmation") + "');");
            }
        }
    }

    public void PopulateSource(Data.Paging paging)
    {
        // The paging argument is not read; the page number is taken from Wuc_Paginacao1.atualpage.
        Interface_LoadImagesList(Wuc_Paginacao1.atualpage);
    }
}
