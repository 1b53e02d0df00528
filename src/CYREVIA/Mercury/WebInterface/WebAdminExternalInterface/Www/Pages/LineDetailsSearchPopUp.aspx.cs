/*
 * A popup page lists line details with status RegStatus.Active, filtered by the code and name
 * boxes and optionally by one transport provider whose id arrives in the TranspProviderId query
 * string. That provider's description is looked up and shown in txtTranspProvider.
 * gTransProviderId starts at -1 in each new page instance and is set in Interface_LoadPage on
 * every request, so the filter, sort and paging handlers, which run after Page_Load, see the same
 * restriction. Sorting and paging reload the list and re-sort it with a DataView using the column
 * and direction in ViewState. Each row's select button calls the client-side SelectValue for the
 * line detail. When the parent page passed transport provider field ids, the button first calls
 * SelectValue for the row's provider.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Profile;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;
using System.Linq.Expressions;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;
using System.Data;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
public partial class LineDetailsSearchPopUp : BaseSeltefenPage
{
    /// <summary>
    /// -1 means no provider restriction; any value of 0 or more adds a provider filter to the list.
    /// </summary>
    private decimal gTransProviderId = -1;

#region page properties
    protected DefaultProfile Profile
    {
        get { return Context.Profile as DefaultProfile; }
    }
    protected HttpApplication ApplicationInstance
    {
        get { return Context.ApplicationInstance; }
    }
#endregion

#region private methods
    private void Interface_ClearFilter()
    {
        txtCode.Text = string.Empty;
        txtName.Text = string.Empty;

        txtCode.Focus();

        Interface_LoadLineDetailsList();
    }
    private void Interface_LoadLineDetailsList()
    {
        OperationResult ReturnResult = new OperationResult();
        DataFieldCollection Filter = new DataFieldCollection();

        // The code is trimmed only for the emptiness test, so a code of spaces adds no filter; the
        // name is not trimmed.
        if (!string.IsNullOrEmpty(txtCode.Text.Trim()))
            Filter.Add(TableDefinitions.LineDetailsTd._LD_ID, txtCode.Text);

        if (!string.IsNullOrEmpty(txtName.Text))
            Filter.Add(TableDefinitions.LineDetailsTd._LD_DESC, txtName.Text);

        // The provider restriction uses the transport provider id column definition as a filter
        // key on the line details list.
        if (gTransProviderId > -1)
            Filter.Add(TableDefinitions.TransportProvidersTd._TP_ID, gTransProviderId);

        Filter.Add(TableDefinitions.LineDetailsTd._LD_STATUS, RegStatus.Active);

        // ReturnObject is cast to a DataTable only after IsValid; otherwise the errors are alerted
        // and the grid keeps its previous binding.
        ReturnResult = LineDetails.List(LocalInstance.ConnectionInfo, Filter); ;

        if (ReturnResult.IsValid)
        {
            DataTable LineDetailResult = (DataTable)ReturnResult.ReturnObject;

            grdLineDetails.DataSource = LineDetailResult;
            grdLineDetails.DataBind();
        }
        else
        {
            this.MasterPage.JavaScriptAlert(ReturnResult.GetErrorMessages());
        }
    }

    private void Interface_LoadPage()
    {
        try
        {
            this.MasterPage.AddJavaScript("Pages/SearchPopUp.js");
            this.HasMasterPageHidden = true;
            this.HasGrid = true;

            this.LoadHeader();
            // Unlike the list load, these query string values are read on every request, postbacks
            // included.
            if (Request.QueryString["ParentFieldId"] != null)
                this.ViewState.Add("ParentFieldId", Request.QueryString["ParentFieldId"].ToString());

            if (Request.QueryString["ParentFieldText"] != null)
                this.ViewState.Add("ParentFieldText", Request.QueryString["ParentFieldText"].ToString());

            if (Request.QueryString["ParentTransportProviderFieldId"] != null)
                this.ViewState.Add("ParentTransportProviderFieldId", Request.QueryString["ParentTransportProviderFieldId"].ToString());

            if (Request.QueryString["ParentTransportProviderFieldDesc"] != null)
                this.ViewState.Add("ParentTransportProviderFieldDesc", Request.QueryString["ParentTransportProviderFieldDesc"].ToString());

            if (Request.QueryString["TranspProviderId"] != null)
            {
                // A non-numeric id makes Convert.ToDecimal throw, which the catch below turns into
                // an alert, and the list is then not loaded.
                gTransProviderId = Convert.ToDecimal(Request.QueryString["TranspProviderId"]);
                // This must follow the assignment above, because the lookup filters on
                // gTransProviderId.
                LoadTranspProviderDesc();
               
            }

            if (!IsPostBack)
            {
                Interface_LoadLineDetailsList();
            }
        }
        catch (Exception ex)
        {
            this.MasterPage.JavaScriptAlert(ex.Message);
        }
    }

    private void LoadTranspProviderDesc()
    {
        // The empty table is replaced by the lookup result.
        DataTable lDataTable     = new DataTable();
        DataFieldCollection lFilter = new DataFieldCollection();
         
        lFilter.Add(TableDefinitions.TransportProvidersTd._TP_ID, gTransProviderId);
        lDataTable  = (DataTable)TransportProvider.List(LocalInstance.ConnectionInfo, lFilter).ReturnObject;
        // With no matching provider the text box keeps its current text. Here the description
        // column is read by name, while grid rows are read by position.
        if (lDataTable.Rows.Count != 0)
            txtTranspProvider.Text = lDataTable.Rows[0][TableDefinitions.TransportProvidersTd._TP_DESC.Name].ToString();
    }
    #endregion
#region events
    protected void Page_Load(object sender, EventArgs e)
    {
        this.Interface_LoadPage();
    }

    protected void btnFilter_Click(object sender, EventArgs e)
    {
        Interface_LoadLineDetailsList();
    }

    protected void btnClear_Click(object sender, EventArgs e)
    {
        Interface_ClearFilter();
    }

    protected void Interface_SortingGrid(object sender, GridViewSortEventArgs e)
    {
        // DataSource does not persist across postbacks, so the list is reloaded to get a
        // DataTable; if the load fails, DataSource stays null and sorting is skipped.
        Interface_LoadLineDetailsList();

        DataTable DataSource = (DataTable)grdLineDetails.DataSource;

        if (DataSource != null)
        {
            string SortingDirection = "ASC";
            // Same column again toggles ASC and DESC; a new column starts at ASC.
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
            // The sort string is the column's sort expression followed by " ASC" or " DESC".
            myDataView.Sort = e.SortExpression + " " + SortingDirection;

            grdLineDetails.DataSource = myDataView;
            grdLineDetails.DataBind();

            // Saved so the next sort click and the paging handler can reuse the column.
            this.ViewState["SortExpression"] = e.SortExpression;
        }
    }

    protected void grdLineDetails_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        // The page index is set before reloading so that the rebind shows the new page.
        grdLineDetails.PageIndex = e.NewPageIndex;
        Interface_LoadLineDetailsList();

        // A sorted list keeps its sort order on the new page.
        DataTable DataSource = grdLineDetails.DataSource as DataTable;
        if (DataSource != null && this.ViewState["SortExpression"] != null)
        {
            System.Data.DataView myDataView = new System.Data.DataView(DataSource);
            myDataView.Sort = this.ViewState["SortExpression"].ToString() + ((SortDirection)this.ViewState["SortDirection"] == SortDirection.Descending ? " DESC" : " ASC");
            grdLineDetails.DataSource = myDataView;
            grdLineDetails.DataBind();
        }
    }

    protected void grdLineDetails_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // Row columns are taken by position: 0 line detail id, 1 its description, 2 the
            // provider's description. The provider id comes from the row's hidTpId hidden field
            // instead.
            decimal lLdId       = ((System.Data.DataRowView)e.Row.DataItem).Row.ItemArray[0].DBToDecimal();
            string lDesc        = ((System.Data.DataRowView)e.Row.DataItem).Row.ItemArray[1].ToString();
            string lTpDesc      = ((System.Data.DataRowView)e.Row.DataItem).Row.ItemArray[2].ToString();
            HiddenField lHidTpId = (HiddenField)e.Row.FindControl("hidTpId");
            ImageButton sel     = (ImageButton)e.Row.FindControl("imgSelect");

            string lScript      = string.Empty;

            // The provider selection is added only when both provider field ids were passed. Its
            // result is discarded, so only the line detail call decides whether the postback goes
            // ahead.
            if (this.ViewState["ParentTransportProviderFieldId"] != null && this.ViewState["ParentTransportProviderFieldDesc"] != null)
            {
                lScript = "SelectValue('" +
                                            HttpUtility.JavaScriptStringEncode(lHidTpId.Value) + "','" + 
                                            HttpUtility.JavaScriptStringEncode(lTpDesc) + "','" +
                                            HttpUtility.JavaScriptStringEncode(this.ViewState["ParentTransportProviderFieldId"].ToString()) + "','" +
                                            HttpUtility.JavaScriptStringEncode(this.ViewState["ParentTransportProviderFieldDesc"].ToString())
                                + "');";
            }

            // With made-up values the result reads like "SelectValue('7','Prov','tpId','tpDesc');
            // return SelectValue('12','Line','fieldId','fieldText');". Without the provider part,
            // only the return call remains.
            sel.OnClientClick = lScript + " return SelectValue('" + 
                                            lLdId + "','" + 
                                            HttpUtility.JavaScriptStringEncode(lDesc) + "','" + 
                                            HttpUtility.JavaScriptStringEncode(this.ViewState["ParentFieldId"].ToString()) + "','" + 
                                            HttpUtility.JavaScriptStringEncode(this.ViewState["ParentFieldText"].ToString()) + "');";
        }
    }
#endregion
}
}
