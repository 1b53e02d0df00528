/*
 * A popup page lists transport providers with the status code "A", filtered by the code and name
 * text boxes, in a grid that can be sorted and paged. Page_Load runs setup on every request, but
 * the list is only fetched from the data layer on first load or when the filter, clear, sort or
 * paging events fire. Sort and paging handlers first reload the list and then re-sort it through a
 * DataView, using the column and direction kept in ViewState. Each row's select button runs a
 * client-side SelectValue with the row's id and description and the parent field ids saved from
 * the query string on first load.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Profile;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;
using System.Linq.Expressions;
using CYREVIA.Mercury.DataObjects;
using System.Data;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
public partial class TransportProviderSearchPopUp : BaseSeltefenPage
{
#region page properties
    protected DefaultProfile Profile
    {
        // The "as" cast yields null when the context profile is not a DefaultProfile.
        get { return Context.Profile as DefaultProfile; }
    }
    protected HttpApplication ApplicationInstance
    {
        get { return Context.ApplicationInstance; }
    }
#endregion
#region private methods
    private  void Interface_ClearFilter()
    {
        txtCode.Text = string.Empty;
        txtName.Text = string.Empty;

        // Reloading after clearing both boxes leaves only the status filter, so every provider
        // with status "A" is listed again.
        txtCode.Focus();

        Interface_LoadTransportProviderList();
    }

    private void Interface_LoadTransportProviderList()
    {
        OperationResult ReturnResult = new OperationResult();
        DataFieldCollection Filter = new DataFieldCollection();

        // The code is trimmed only for this test and is passed on untrimmed, so a code of spaces
        // adds no filter.
        if (!string.IsNullOrEmpty(txtCode.Text.Trim()))
            Filter.Add(TableDefinitions.TransportProvidersTd._TP_ID, txtCode.Text);

        // The name is not trimmed, so a name of only spaces still adds a filter.
        if (!string.IsNullOrEmpty(txtName.Text))
            Filter.Add(TableDefinitions.TransportProvidersTd._TP_DESC, txtName.Text);

        Filter.Add(TableDefinitions.TransportProvidersTd._TP_STATUS, "A");


        ReturnResult = TransportProvider.ListWithProvider(LocalInstance.ConnectionInfo, Filter);

        if (ReturnResult.IsValid)
        {
            DataTable TranspProviderResult = (DataTable)ReturnResult.ReturnObject;

            // The DataTable is left as the grid's DataSource so the sort and paging handlers can
            // read it back within the same request.
            grdTranspProvider.DataSource = TranspProviderResult;
            grdTranspProvider.DataBind();
        }
        else
        {
            // On failure the grid is not rebound, and the errors are shown as a browser alert.
            this.MasterPage.JavaScriptAlert(ReturnResult.GetErrorMessages());
        }
    }

    private void Interface_LoadPage()
    {
        try
        {
            this.MasterPage.AddJavaScript("Pages/SearchPopUp.js");

            // These settings, the script and the header are applied on every request, postbacks
            // included.
            this.HasMasterPageHidden = true;
            this.HasGrid = true;

            this.LoadHeader();

            if (!IsPostBack)
            {
                // The parent field ids are kept in ViewState so they survive postbacks;
                // RowDataBound puts them into every row's select script.
                if (Request.QueryString["ParentFieldId"] != null)
                    this.ViewState.Add("ParentFieldId", Request.QueryString["ParentFieldId"].ToString());

                if (Request.QueryString["ParentFieldText"] != null)
                    this.ViewState.Add("ParentFieldText", Request.QueryString["ParentFieldText"].ToString());

                Interface_LoadTransportProviderList();
            }
        }
        catch (Exception ex)
        {
            // An exception during setup or the first load is shown as an alert instead of escaping
            // the page.
            this.MasterPage.JavaScriptAlert(ex.Message);
        }
    }
    #endregion
#region events
    protected void Page_Load(object sender, EventArgs e)
    {
        this.Interface_LoadPage();
    }

    protected void btnFilter_Click(object sender, EventArgs e)
    {
        Interface_LoadTransportProviderList();
    }

    protected void btnClear_Click(object sender, EventArgs e)
    {

        Interface_ClearFilter();
    }

    protected void Interface_SortingGrid(object sender, GridViewSortEventArgs e)
    {
        // DataSource is not kept across postbacks, so the list is reloaded first; if that load
        // fails, DataSource stays null and nothing is re-sorted.
        Interface_LoadTransportProviderList();

        DataTable DataSource = (DataTable)grdTranspProvider.DataSource;

        if (DataSource != null)
        {
            string SortingDirection = "ASC";
            // Clicking the same column toggles the direction: first click ASC, second DESC, third
            // ASC. Clicking a different column starts again at ASC.
            if (this.ViewState["SortExpression"] != null && this.ViewState["SortExpression"].ToString() == e.SortExpression)
            {
                if ((SortDirection)this.ViewState["SortDirection"] == SortDirection.Ascending)
                {
                    SortingDirection = "DESC";
                    this.ViewState["SortDirection"] = SortDirection.Descending;
                }
                else
                {
                    SortingDirection = "ASC";
                    this.ViewState["SortDirection"] = SortDirection.Ascending;
                }
            }
            else
            {
                this.ViewState["SortDirection"] = SortDirection.Ascending;
            }

            System.Data.DataView myDataView = new System.Data.DataView(DataSource);
            myDataView.Sort = e.SortExpression + " " + SortingDirection;

            grdTranspProvider.DataSource = myDataView;
            grdTranspProvider.DataBind();

            // Stored after binding, so the next click compares against this column.
            this.ViewState["SortExpression"] = e.SortExpression;
        }
    }

    protected void grdTranspProvider_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        // The page index is set before the reload so that DataBind shows the requested page.
        grdTranspProvider.PageIndex = e.NewPageIndex;
        Interface_LoadTransportProviderList();

        DataTable SortSource = grdTranspProvider.DataSource as DataTable;
        if (SortSource != null && this.ViewState["SortExpression"] != null)
        {
            System.Data.DataView myDataView = new System.Data.DataView(SortSource);
            // SortDirection is always written together with SortExpression in the sort handler, so
            // the cast here finds a stored value.
            myDataView.Sort = this.ViewState["SortExpression"].ToString() + ((SortDirection)this.ViewState["SortDirection"] == SortDirection.Descending ? " DESC" : " ASC");
            grdTranspProvider.DataSource = myDataView;
            grdTranspProvider.DataBind();
        }

    }

    protected void grdTranspProvider_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // Columns are read by position: column 0 is taken as the id and column 1 as the
            // description.
            decimal lTpId = ((System.Data.DataRowView)e.Row.DataItem).Row.ItemArray[0].DBToDecimal();
            string lDesc = ((System.Data.DataRowView)e.Row.DataItem).Row.ItemArray[1].ToString();
            ImageButton sel = (ImageButton)e.Row.FindControl("imgSelect");
            // The description and field ids go into single-quoted JavaScript literals and are
            // encoded. "return" lets a false result from SelectValue cancel the button's postback.
            sel.OnClientClick = "return SelectValue('" + lTpId + "','" + HttpUtility.JavaScriptStringEncode(lDesc) + "','" + HttpUtility.JavaScriptStringEncode(this.ViewState["ParentFieldId"].ToString()) + "','" + HttpUtility.JavaScriptStringEncode(this.ViewState["ParentFieldText"].ToString()) + "');";
        }
    }

#endregion
}
}
