/*
 * Shows a popup page that lists transport providers in a grid, filtered by code and name, so the
 * user can pick one and pass it back to fields on the page that opened it. Page_Load calls
 * Interface_LoadPage, which adds the popup script and, on the first request only, copies the
 * ParentFieldId and ParentFieldText query values into ViewState before the first load. Filter,
 * clear, sort and paging all call Interface_LoadTransportProviderList again, which queries and
 * rebinds the grid. The row binding handler reads the two ViewState values to build each row's
 * select call, and the sorting handler keeps the last sort column and direction in ViewState.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using CYREVIA.Mercury.DataObjects;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public class TransportProviderSearchPopUp : BaseSeltefenPage, IRequiresSessionState
    {
        #region Controls

        protected Literal litCode;
        protected TextBox txtCode;
        protected Literal litName;
        protected TextBox txtName;
        protected Button btnFilter;
        protected Button btnClear;
        protected GridView grdTranspProvider;
        protected HtmlGenericControl fdsSearchList;

        #endregion Controls

        #region Properties

        protected DefaultProfile Profile
        {
            get
            {
                return (DefaultProfile)Context.Profile;
            }
        }

        protected HttpApplication ApplicationInstance
        {
            get
            {
                return Context.ApplicationInstance;
            }
        }

        #endregion Properties

        #region Form Methods

        private void Interface_ClearFilter()
        {
            txtCode.Text = string.Empty;
            txtName.Text = string.Empty;

            // Focus goes back to the code box so the user can type a new filter at once.
            txtCode.Focus();

            // With both boxes empty, only the status filter is sent, so the unfiltered list comes
            // back.
            Interface_LoadTransportProviderList();
        }

        private void Interface_LoadTransportProviderList()
        {
            OperationResult orOperation = new OperationResult();
            DataFieldCollection dfFilters = new DataFieldCollection();
            DataTable dtTransportProvidersList;

            // Filter configuration.
            if (!String.IsNullOrEmpty(txtCode.Text.Trim()))
            {
                // The test trims the code, so a code of only spaces adds no filter, but the value
                // passed on is the untrimmed text.
                dfFilters.Add(TableDefinitions.TransportProvidersTd._TP_ID, txtCode.Text);
            }

            // The name is not trimmed before this test, so a name of only spaces still adds a
            // filter.
            if (!String.IsNullOrEmpty(txtName.Text))
            {
                dfFilters.Add(TableDefinitions.TransportProvidersTd._TP_DESC, txtName.Text);
            }

            // The status filter "A" is always sent, whatever the user typed.
            dfFilters.Add(TableDefinitions.TransportProvidersTd._TP_STATUS, "A");
            // On success the result carries a DataTable in ReturnObject; on failure its error
            // messages are shown as a script alert instead.
            orOperation = TransportProvider.List(LocalInstance.ConnectionInfo, dfFilters);

            // Return search data.
            if (orOperation.IsValid)
            {
                dtTransportProvidersList = (DataTable)orOperation.ReturnObject;
                // The whole table is bound, and the grid's own PageIndex picks which page of rows
                // is shown.
                this.grdTranspProvider.DataSource = dtTransportProvidersList;
                this.grdTranspProvider.DataBind();
            }
            else
            {
                ((MasterPages.BaseMaster)this.MasterPage).JavaScriptAlert(orOperation.GetErrorMessages());
            }
        }

        private void Interface_LoadPage()
        {
            try
            {
                // Header Include.
                ((MasterPages.BaseMaster)this.MasterPage).AddJavaScript("Pages/SearchPopUp.js");

                // These flags are set before LoadHeader so the base page can read them as it
                // builds the header.
                this.HasMasterPageHidden = true;
                this.HasGrid = true;
                this.LoadHeader();
                
                // First time data loading.
                if (!IsPostBack)
                {
                    // Storing the query values in ViewState keeps them across postbacks, where the
                    // query string is no longer read; the row binding handler reads them on every
                    // bind.
                    if (Request.QueryString["ParentFieldId"] != null)
                        base.ViewState.Add("ParentFieldId", Request.QueryString["ParentFieldId"].ToString());
                    
                    if (Request.QueryString["ParentFieldText"] != null)
                        base.ViewState.Add("ParentFieldText", Request.QueryString["ParentFieldText"].ToString());
                    
                    // Postbacks skip this load and rely on the button, sort and paging handlers to
                    // rebind.
                    Interface_LoadTransportProviderList();
                }
            }
            catch (Exception ex)
            {
                ((MasterPages.BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message);
            }
        }

        #endregion Form Methods


        #region Form events

        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }

        protected void btnFilter_Click(object sender, EventArgs e)
        {
            this.Interface_LoadTransportProviderList();
        }

        protected void btnClear_Click(object sender, EventArgs e)
        {
            this.Interface_ClearFilter();
        }

        protected void Interface_SortingGrid(object sender, GridViewSortEventArgs e)
        {
            string sortingDirection;
            DataTable dtGrid;
            DataView dtvSorted;

            // Data loading.
            Interface_LoadTransportProviderList();

            // Data sorting.
            dtGrid = ((DataTable)this.grdTranspProvider.DataSource);

            // Data sorting.
            if (dtGrid != null)
            {
                // Order definition.
                sortingDirection = "ASC";
                // Clicking the same column twice toggles the order: the first click stores
                // Ascending, so the second sees the same expression and switches to DESC; a new
                // column always starts at ASC.
                if (ViewState["SortExpression"] != null && ViewState["SortExpression"].ToString() == e.SortExpression)
                {
                    if ((SortDirection)ViewState["SortDirection"] == SortDirection.Ascending)
                    {
                        sortingDirection = "DESC";
                        ViewState["SortDirection"] = SortDirection.Descending;
                    }
                    else
                    {
                        sortingDirection = "ASC";
                        ViewState["SortDirection"] = SortDirection.Ascending;
                    }
                }
                else
                {
                    ViewState["SortDirection"] = SortDirection.Ascending;
                }

                // Data sorting.
                dtvSorted = new DataView(dtGrid);
                // The sort string is the column's sort expression, a space and the direction, such
                // as "col DESC".
                dtvSorted.Sort = e.SortExpression + " " + sortingDirection;
                grdTranspProvider.DataSource = dtvSorted;
                grdTranspProvider.DataBind();

                // The column is saved only after binding, so the next click compares against it.
                ViewState["SortExpression"] = e.SortExpression;
            }
        }

        protected void grdTranspProvider_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            grdTranspProvider.PageIndex = e.NewPageIndex;
            // Paging rebinds the plain query result, so no sort order is applied to the new page.
            this.Interface_LoadTransportProviderList();
        }

        protected void grdTranspProvider_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Columns are read by position: the first column is taken as the id, the second as
                // the description.
                decimal codeId = ((DataRowView)e.Row.DataItem).Row.ItemArray[0].DBToDecimal();
                string description = ((DataRowView)e.Row.DataItem).Row.ItemArray[1].ToString();

                ImageButton imgSelect = ((ImageButton)e.Row.FindControl("imgSelect"));
                // The description and parent field values are escaped for a JavaScript string, but
                // the decimal id is inserted as it is; the click returns SelectValue's result, and
                // false stops the postback.
                imgSelect.OnClientClick = "return SelectValue('" + codeId + "','" + HttpUtility.JavaScriptStringEncode(description) + "','" + HttpUtility.JavaScriptStringEncode(base.ViewState["ParentFieldId"].ToString()) + "','" + HttpUtility.JavaScriptStringEncode(base.ViewState["ParentFieldText"].ToString()) + "');";
            }
        }

        #endregion Form events
    }
}
