/*
 * Searches apartments with filter controls, shows them in a paged grid, and offers per-row edit
 * and activate/inactivate actions. On the first request it fills the filter combos, sets the
 * status filter to active and runs the search. The search builds a DataFieldCollection from the
 * filled-in filters and calls Apartment.List with the requested page and the configured page size.
 * A single match on page one redirects straight to the edit form. The pager control calls back
 * through IPaging.PopulateSource, and both that path and the status toggle reload the page number
 * held in Wuc_Paginacao1.atualpage.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;
using System.Data.SqlClient;

using CYREVIA.Mercury.DataObjects;

using CYREVIA.Framework.DataBase;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;

public partial class ApartmentList : BaseSeltefenPage, IPaging
{
    #region "Variables"
    #region PROPERTIES
    /// <summary>
    /// Get the user definition for session
    /// </summary>
    protected DefaultProfile Profile
    {
        get
        {
            return (DefaultProfile)this.Context.Profile;
        }
    }
    protected HttpApplication ApplicationInstance
    {
        get { return Context.ApplicationInstance; }
    }
    #endregion
    public ApartmentList()
    {
    }
    #endregion

    #region "Methods"

    #region Auxiliaries

    /// <summary>
    /// Load combo "Status" to filter
    /// </summary>
    private void LoadComboStatus()
    {
        // The "-1" entry means no status filter; Interface_LoadImagesList skips AP_STATUS when it
        // is selected.
        ddlStatus.Items.Clear();
        ddlStatus.Items.Add(new ListItem((string)GetLocalResourceObject("SelectItemDropDownList"), "-1"));
        ddlStatus.Items.Add(new ListItem((string)GetLocalResourceObject("status_A"), CYREVIA.Mercury.DataObjects.RegStatus.Active.ToString()));
        ddlStatus.Items.Add(new ListItem((string)GetLocalResourceObject("status_I"), CYREVIA.Mercury.DataObjects.RegStatus.Inactive.ToString()));
    }

    /// <summary>
    /// Load combo "Condominium" 
    /// </summary>
    private void LoadComboCondominium()
    {
        //**************************************************
        OperationResult operationResult = new OperationResult();
        DataFieldCollection dataFieldCollection = new DataFieldCollection();
        //**************************************************

        try
        {
            // An empty status is passed, unlike the form page, which passes the active-status
            // text.
            operationResult = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.Condo.List(LocalInstance.ConnectionInfo, string.Empty);

            if (operationResult.IsValid)
            {
                ddlCondominium.Items.Clear();
                // AppendDataBoundItems keeps the "-1" placeholder ahead of the bound condominium
                // rows.
                ddlCondominium.AppendDataBoundItems = true;
                ddlCondominium.DataTextField = TableDefinitions.CondoTd._CND_DESC.Name;
                ddlCondominium.DataValueField = TableDefinitions.CondoTd._CND_ID.Name;
                ddlCondominium.Items.Add(new ListItem((string)GetLocalResourceObject("SelectItemDropDownList"), "-1"));
                ddlCondominium.DataSource = ((DataTable)operationResult.ReturnObject);
                ddlCondominium.DataBind();
            }
            else
            {
                MasterPage.JavaScriptAlert(operationResult.GetErrorMessages());
            }
        }
        catch (Exception ex)
        {
            MasterPage.JavaScriptAlert(ex.Message);
        }
    }

    /// <summary>
    /// Load combo "Freightage" 
    /// </summary>
    private void LoadComboFreightage()
    {
        // This combo has no "no filter" entry, so every search restricts results to one freightage
        // value.
        ddlFreightage.Items.Clear();
        ddlFreightage.Items.Add(new ListItem((string)GetLocalResourceObject("Enabled"), "1"));
        ddlFreightage.Items.Add(new ListItem((string)GetLocalResourceObject("Disabled"), "0"));
    }

    /// <summary>
    /// Populate grid on first page 
    /// </summary>
    private void Interface_LoadImagesList()
    {
        // Searches triggered by the search button, the clear button and the first load all start
        // at page 1.
        Interface_LoadImagesList(1);
    }

    /// <summary>
    /// Populate grid on pPage page selected 
    /// </summary>
    /// <param name="pPage"></param>
    private void Interface_LoadImagesList(int pPage)
    {
        // Each non-empty filter becomes one field in the collection. The call then returns a Data
        // object holding the current page's rows and its paging details.
        OperationResult operationResult = new OperationResult();
        DataFieldCollection dataFieldCollection = new DataFieldCollection();
        //*************************************************************************

        if (ddlStatus.SelectedValue != "-1")
        {
            dataFieldCollection.Add(TableDefinitions.ApartmentTd._AP_STATUS, ddlStatus.SelectedValue);
        }

        // Whitespace-only input is skipped. Other input is sent upper-cased but not trimmed.
        if (!String.IsNullOrEmpty(txtRGI.Text.Trim()))
        {
            dataFieldCollection.Add(TableDefinitions.ApartmentTd._AP_APARTMENTRGI, txtRGI.Text.ToUpper());
        }

        if (ddlCondominium.SelectedValue != "-1")
        {
            dataFieldCollection.Add(TableDefinitions.ApartmentTd._CND_ID, ddlCondominium.SelectedValue);
        }

        if (!String.IsNullOrEmpty(txtNumber.Text.Trim()))
        {
            dataFieldCollection.Add(TableDefinitions.ApartmentTd._AP_APARTMENTNUMBER, txtNumber.Text.ToUpper());
        }

        if (!String.IsNullOrEmpty(txtIdentification.Text.Trim())) 
        {
            dataFieldCollection.Add(TableDefinitions.ApartmentTd._AP_REFERENCENAME, txtIdentification.Text.ToUpper());
        }

        // This field is always added, and on first load it is "1" because index 0 of the combo is
        // "Enabled".
        dataFieldCollection.Add(TableDefinitions.ApartmentTd._AP_FREIGHTENABLED, ddlFreightage.SelectedValue);

        //*************************************************************************
        operationResult = CYREVIA.Mercury.DataObjects.DataObjects.Apartment.List(LocalInstance.ConnectionInfo, dataFieldCollection, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));

        // On failure the grid keeps its previous content and the errors are shown as an alert.
        if (operationResult.IsValid)
        {
            Data objData = (Data)operationResult.ReturnObject;

            // For example, if the filters match exactly one apartment, page 1 holds one row and
            // the browser goes straight to the form for its AP_ID. A lone row on page 2 or later
            // is shown in the grid as usual.
            if (objData.dataTable.Rows.Count == 1 && pPage == 1)
            {
                string url = MasterPage.BaseURL + "Seltefen/Admin/Apartment/ApartmentForm.aspx?RowEditId=" + objData.dataTable.Rows[0]["AP_ID"].ToString();
                Response.Redirect(url);
            }
            else
            {
                grdApartment.DataSource = objData.dataTable;
                grdApartment.DataBind();

                // The pager receives the paging details from the result so it can render page
                // links.
                Wuc_Paginacao1.Paging(objData.paging);

                // The pager is hidden when the current page has no rows.
                Wuc_Paginacao1.Visible = (objData.dataTable.Rows.Count > 0);
            }
        }
        else
        {
            MasterPage.JavaScriptAlert(operationResult.GetErrorMessages());
        }
    }

    /// <summary>
    /// Method to clear search fields and back to initial state of page
    /// </summary>
    private void Interface_ClearPage()
    {
        try
        {
            // The status filter is reset to Active rather than the placeholder, matching the first
            // load, and page 1 is then reloaded.
            ddlStatus.SelectedValue = CYREVIA.Mercury.DataObjects.RegStatus.Active.ToString();
            txtRGI.Text = string.Empty;
            ddlCondominium.SelectedIndex = 0;
            txtNumber.Text = string.Empty;
            txtIdentification.Text = string.Empty;
            ddlFreightage.SelectedIndex = 0;

            Interface_LoadImagesList();
        }
        catch (Exception ex)
        {
            MasterPage.JavaScriptAlert(ex.Message);
        }
    }

    /// <summary>
    /// This method load the content of page
    /// </summary>
    private void Interface_LoadPage()
    {
        try
        {
            this.HasMaskedInput = true;
            // Both flags are set on every request before LoadHeader.
            this.HasGrid = true;
            this.LoadHeader();

            if (!Page.IsPostBack)
            {
                LoadComboStatus();
                LoadComboCondominium();
                LoadComboFreightage();

                // The pager stays hidden until Interface_LoadImagesList finds rows.
                Wuc_Paginacao1.Visible = false;

                // Must follow LoadComboStatus, since the Active value only exists once the combo
                // is filled.
                ddlStatus.SelectedValue = CYREVIA.Mercury.DataObjects.RegStatus.Active.ToString();

                Interface_LoadImagesList();
            }
        }
        catch (Exception ex)
        {
            MasterPage.JavaScriptAlert(ex.Message);
        }
    }

    #endregion

    #endregion

    #region "Events"

    /// <summary>
    /// Event ocurrs when page is loaded 
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        // All page setup goes through Interface_LoadPage.
        Interface_LoadPage();
    }

    /// <summary>
    /// Event ocurrs when button Search is clicked 
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnResearch_Click(object sender, EventArgs e)
    {
        // A new search always restarts at page 1.
        Interface_LoadImagesList();
    }

    /// <summary>
    /// Event ocurrs when button Clear is clicked 
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnClear_Click(object sender, EventArgs e)
    {
        // Clearing also reruns the search with the reset filters.
        Interface_ClearPage();
    }

    /// <summary>
    /// Event ocurrs when GridView is clicked 
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void grdApartment_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        // CommandArgument is read as the row's index within the grid's current page. The record id
        // comes from that row's hidRowId hidden field.
        if (e.CommandName == "Edit")
        {
            int rowIndex = Convert.ToInt32(e.CommandArgument);
            GridViewRow row = grdApartment.Rows[rowIndex];
            HiddenField hidfRowId = (HiddenField)row.FindControl("hidRowId");

            string url = MasterPage.BaseURL + "Seltefen/Admin/Apartment/ApartmentForm.aspx?RowEditId=" + hidfRowId.Value.ToString();
            Response.Redirect(url);
        }
        else if (e.CommandName == "UpdateStatus")
        {
            //*************************************************************************
            OperationResult operationResult = new OperationResult();
            DataFieldCollection dataFieldCollection = new DataFieldCollection();
            //*************************************************************************

            int rowIndex = Convert.ToInt32(e.CommandArgument);
            // The status toggle locates the row the same way as Edit.
            GridViewRow row = grdApartment.Rows[rowIndex];
            HiddenField hidfRowId = (HiddenField)row.FindControl("hidRowId");
            dataFieldCollection.Add(TableDefinitions.ApartmentTd._AP_ID, hidfRowId.Value.ToString());

            hidfRowId = (HiddenField)row.FindControl("hidStatus");
            // For example, if hidStatus holds the Active text the save sends Inactive, and any
            // other value sends Active.
            dataFieldCollection.Add(TableDefinitions.ApartmentTd._AP_STATUS, (hidfRowId.Value.ToString() == CYREVIA.Mercury.DataObjects.RegStatus.Active.ToString()) ? CYREVIA.Mercury.DataObjects.RegStatus.Inactive.ToString() : CYREVIA.Mercury.DataObjects.RegStatus.Active.ToString());

            dataFieldCollection.Add(TableDefinitions.ApartmentTd._AP_REGDATE, DateTime.Now);
            dataFieldCollection.Add(TableDefinitions.ApartmentTd._AP_REGUSER, SessionUser.TruncName);
            // FL_UPDONLYSTATUS "1" marks a status-only change, unlike the form's full save, which
            // sends "0".
            dataFieldCollection.Add(TableDefinitions.ApartmentTd._FL_UPDONLYSTATUS, "1");

            operationResult = CYREVIA.Mercury.DataObjects.DataObjects.Apartment.Save(LocalInstance.ConnectionInfo, dataFieldCollection);

            if (operationResult.IsValid)
            {
                // The current page is reloaded before the alert so the row shows its new status.
                Interface_LoadImagesList(Wuc_Paginacao1.atualpage);
                MasterPage.JavaScriptAlert(operationResult.GetOperationMessages(), 1);
            }
            else
            {
                MasterPage.JavaScriptAlert(operationResult.GetErrorMessages());
            }
        }
    }

    /// <summary>
    /// Event ocurrs when GridView Row is changed 
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void grdApartment_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // Only data rows are changed; header and footer rows are skipped. Cell index 3 is fixed
        // and shows "Sim" when AP_FREIGHTENABLED is "1" and "Não" otherwise.
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            //**************************************************
            DataRowView dataRowView = (DataRowView)e.Row.DataItem;

            //**************************************************
            e.Row.Cells[3].Text = (dataRowView[TableDefinitions.ApartmentTd._AP_FREIGHTENABLED.Name].ToString() == "1") ? "Sim" : "Não";

            //**************************************************
            ImageButton ibtnAction = (ImageButton)e.Row.FindControl("imbStatus");
            ImageButton ibtnEdit = (ImageButton)e.Row.FindControl("btnAlter");
            // Both buttons are found by control ID in the row template.
            ibtnAction.Attributes.Add("style", "width:auto;height:auto;text-align:center;float:none;");

            // Inactive rows are greyed, their action button becomes an activate button and their
            // edit button is hidden. Active rows get an inactivate button instead.
            if (dataRowView[TableDefinitions.ApartmentTd._AP_STATUS.Name].ToString() == CYREVIA.Mercury.DataObjects.RegStatus.Inactive.ToString())
            {
                e.Row.ForeColor = System.Drawing.Color.FromArgb(157, 157, 157);
                ibtnAction.ToolTip = (string)GetLocalResourceObject("Status_I");
                ibtnAction.ImageUrl = "~/Images/check.gif";
                // The confirm dialog's result is returned from onclick, so choosing cancel stops
                // the postback.
                ibtnAction.Attributes.Add("onclick", "return window.confirm('" + GetLocalResourceObject("ActivateConfirmation").ToString() + "');");
                ibtnEdit.Visible = false;
            }
            else
            {
                ibtnAction.ToolTip = (string)GetLocalResourceObject("Status_A");
                ibtnAction.ImageUrl = "~/Images/icon-delete.gif";
                ibtnAction.Attributes.Add("onclick", "return window.confirm('" + GetLocalResourceObject("InactivateConfirmation").ToString() + "');");
            }
        }
    }

    /// <summary>
    /// Method for grid paging inside the form
    /// </summary>
    /// <param name="paging"></param>
    public void PopulateSource(Data.Paging paging)
    {
        // The paging argument is not read; the page number comes from Wuc_Paginacao1.atualpage,
        // and the current filter values are reused.
        Interface_LoadImagesList(Wuc_Paginacao1.atualpage);
    }

    #endregion
}
