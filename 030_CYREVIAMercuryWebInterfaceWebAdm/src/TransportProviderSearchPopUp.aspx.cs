/*
 * Shows a pop-up grid of transport providers with status "A", which can be filtered by code and by
 * name, sorted by any column, and paged. Every event handler reloads the list from the data layer,
 * because the grid's data source is not kept between requests. The sort and paging handlers then
 * read that freshly bound DataTable back from the grid and re-sort it. View state carries four
 * values across postbacks: the parent field ids taken from the query string, and the last sort
 * expression and direction. Each row's select button calls the client function SelectValue with
 * the provider code, the name and those parent field ids.
 */
namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    using System;
    using System.Collections.Generic;
    using System.Web;
    using System.Web.Profile;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using CYREVIA.Mercury.DataObjects;
    using System.Web.SessionState;
    using System.Data;
    using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;

    /// <summary>
    /// Both the parent field ids and the sort state live in view state, so they survive only
    /// postbacks of this same pop-up instance.
    /// </summary>
    public class TransportProviderSearchPopUp : BaseSeltefenPage, IRequiresSessionState
    {
        protected Literal litCode;
        protected TextBox txtCode;
        protected Literal litName;
        protected TextBox txtName;
        protected Button btnFilter;
        protected Button btnClear;
        protected GridView grdTranspProvider;
        protected HtmlGenericControl fdsSearchList;

        protected DefaultProfile Profile
        {
            get { return Context.Profile as DefaultProfile; }
        }

        protected HttpApplication ApplicationInstance
        {
            get { return this.Context.ApplicationInstance; }
        }

        /// <summary>
        /// Limpa os filtros da tela.
        /// </summary>
        private void Interface_ClearFilter()
        {
            this.txtCode.Text = string.Empty;
            this.txtName.Text = string.Empty;
            this.txtCode.Focus();
            // Reloading after the fields are cleared runs the query with only the status filter,
            // so the grid lists every active provider again.
            Interface_LoadTransportProviderList();
        }

        /// <summary>
        /// Carrega o grid de fornecedores.
        /// </summary>
        private void Interface_LoadTransportProviderList()
        {
            OperationResult lList = new OperationResult();
            DataFieldCollection lFieldCollection = new DataFieldCollection();

            //Verificando se os filtros preenchidos pelo usuário.
            if (!string.IsNullOrEmpty(txtCode.Text.Trim()))
            {
                // Only the emptiness check uses the trimmed text, so a code made only of spaces
                // adds no filter, while a non-blank code is passed untrimmed.
                lFieldCollection.Add(TableDefinitions.TransportProvidersTd._TP_ID, this.txtCode.Text);
            }

            // The name is not trimmed before this check, so a name made only of spaces is still
            // sent as a filter value.
            if (!string.IsNullOrEmpty(this.txtName.Text))
            {
                lFieldCollection.Add(TableDefinitions.TransportProvidersTd._TP_DESC, this.txtName.Text);
            }

            // The status filter is added on every call, so inactive providers never reach the
            // grid.
            lFieldCollection.Add(TableDefinitions.TransportProvidersTd._TP_STATUS, "A");

            lList = TransportProvider.List(LocalInstance.ConnectionInfo, lFieldCollection);

            if (lList.IsValid)
            {
                // The grid's DataSource is set only on success, and within the same request the
                // sort and paging handlers read it back; on failure it stays null for them.
                DataTable lTransportProviderDataTable = (DataTable)lList.ReturnObject;
                this.grdTranspProvider.DataSource = lTransportProviderDataTable;
                this.grdTranspProvider.DataBind();
            }
            else
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(lList.GetErrorMessages(), (byte)BaseMaster.MessageType.InfoMessage);
            }
        }

        /// <summary>
        /// Main da tela.
        /// </summary>
        private void Interface_LoadPage()
        {
            try
            {
                ((BaseMaster)this.MasterPage).AddJavaScript("Pages/SearchPopUp.js");
                // Alimentando as labels e tooltips, mensages e alertas.
                this.HasMasterPageHidden = true;

                // Carregando a grid com a function que cria o objeto
                this.HasGrid = true;

                // Carregando o cabeçalho dos javascripts.
                LoadHeader();

                // Alimentando os combos.
                if (!this.IsPostBack)
                {
                    // The query string values are copied into view state once, on first load, and
                    // RowDataBound reads them on every later bind, including sorting and paging
                    // postbacks.
                    if (Request.QueryString["ParentFieldId"] != null)
                    {
                        this.ViewState.Add("ParentFieldId", Request.QueryString["ParentFieldId"].ToString());
                    }

                    if (Request.QueryString["ParentFieldText"] != null)
                    {
                        this.ViewState.Add("ParentFieldText", Request.QueryString["ParentFieldText"].ToString());
                    }

                    // On postbacks the list is not loaded here; the button, sort and paging
                    // handlers load it themselves.
                    Interface_LoadTransportProviderList();
                }
            }
            catch (Exception ex)
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message, (byte)BaseMaster.MessageType.InfoMessage);
                return;
            }
        }

        #region Override methods

        /// <summary>
        /// Instancia a interface no load.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }

        #endregion

        #region Events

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
            // The list must be reloaded before the cast below, because a new page instance has no
            // DataSource until Interface_LoadTransportProviderList sets it.
            Interface_LoadTransportProviderList();

            string sortingDirection;
            DataTable dataTable = (DataTable)this.grdTranspProvider.DataSource;

            // The table is null when the load failed, and then no sort is applied or stored.
            if (dataTable != null)
            {
                sortingDirection = "ASC";

                // The direction toggles only when the same column is clicked again: clicking
                // column X gives ASC, clicking X again gives DESC, clicking X a third time gives
                // ASC, and clicking column Y resets to ASC.
                if (this.ViewState["SortExpression"] != null && ViewState["SortExpression"].ToString() == e.SortExpression)
                {
                    if ((SortDirection)ViewState["SortDirection"] == SortDirection.Ascending)
                    {
                        sortingDirection = "DESC";
                        this.ViewState["SortDirection"] = SortDirection.Descending;
                    }
                    else
                    {
                        sortingDirection = "ASC";
                        this.ViewState["SortDirection"] = SortDirection.Ascending;
                    }
                }
                else
                {
                    this.ViewState["SortDirection"] = SortDirection.Ascending;
                }

                DataView dataView = new DataView(dataTable);
                // The sort string is the column's sort expression plus a direction, for example "X
                // DESC", which DataView parses as column and order.
                dataView.Sort = e.SortExpression + " " + sortingDirection;
                this.grdTranspProvider.DataSource = dataView;
                this.grdTranspProvider.DataBind();

                // The expression is stored after binding, so the next click compares against the
                // column just sorted.
                this.ViewState["SortExpression"] = e.SortExpression;
            }
        }

        protected void grdTranspProvider_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // The new page index is set before the reload, so the DataBind inside the load already
            // shows that page.
            this.grdTranspProvider.PageIndex = e.NewPageIndex;
            this.Interface_LoadTransportProviderList();

            DataTable dataTable = this.grdTranspProvider.DataSource as DataTable;
            // The stored sort is applied again only if a column was sorted earlier, so the page
            // shown follows the sorted order and not the order the data layer returns.
            if (dataTable != null && this.ViewState["SortExpression"] != null)
            {
                DataView dataView = new DataView(dataTable);
                // A missing or ascending stored direction gives " ASC"; only Descending gives "
                // DESC".
                dataView.Sort = this.ViewState["SortExpression"].ToString() + (((SortDirection)this.ViewState["SortDirection"] == SortDirection.Descending) ? " DESC" : " ASC");
                this.grdTranspProvider.DataSource = dataView;
                this.grdTranspProvider.DataBind();
            }
        }

        protected void grdTranspProvider_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Columns are read by position, so the list result must have the provider code
                // first and the name second.
                decimal lTpCode = Extensions.DBToDecimal(((DataRowView)e.Row.DataItem).Row.ItemArray[0]);
                string lTpName = ((DataRowView)e.Row.DataItem).Row.ItemArray[1].ToString();

                ImageButton imgButton = (ImageButton)e.Row.FindControl("imgSelect");
                // The name and the parent field ids pass through JavaScriptStringEncode before
                // being placed inside single quotes; the code is a decimal and is written as is.
                imgButton.OnClientClick = "return SelectValue('" + lTpCode + "','" + HttpUtility.JavaScriptStringEncode(lTpName) + "','" + HttpUtility.JavaScriptStringEncode(this.ViewState["ParentFieldId"].ToString()) + "','" + HttpUtility.JavaScriptStringEncode(this.ViewState["ParentFieldText"].ToString()) + "');";
            }
        }

        #endregion
    }
}
