/*
 * Provider lookup pop-up that lists providers filtered by code and name and lets the user pick
 * one. On its first request it stores the parent field ids from the query string in view state and
 * loads the list. The filter and clear buttons rerun the same query. Sorting and paging also
 * re-query, then rebind through a DataView ordered by the sort column and direction kept in view
 * state. Each bound row gets a client-side click handler that passes the provider's id and
 * description, plus the two stored parent field ids, to SelectValue.
 */
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;


namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public class ProviderSearchPopUp : BaseSeltefenPage
    {
        protected System.Web.UI.WebControls.Literal litCode;
        protected System.Web.UI.WebControls.TextBox txtCode;
        protected System.Web.UI.WebControls.Literal litName;
        protected System.Web.UI.WebControls.TextBox txtName;
        protected System.Web.UI.WebControls.Button btnFilter;
        protected System.Web.UI.WebControls.Button btnClear;
        protected System.Web.UI.WebControls.GridView grdProvider;
        protected System.Web.UI.HtmlControls.HtmlGenericControl fdsSearchList;

        #region ---[Propriedades]---

        protected System.Web.Profile.DefaultProfile Profile
        {
            get { return (System.Web.Profile.DefaultProfile)Context.Profile; }
        }
        protected System.Web.HttpApplication ApplicationInstance
        {
            get { return this.Context.ApplicationInstance; }
        }

        #endregion

        #region ---[Funções]---
        /// <summary>
        /// Empties both filters and relists, so the grid goes back to the full search result. Focus
        /// returns to the code box for the next search.
        /// </summary>
        private void Interface_ClearFilter()
        {
            txtCode.Text = String.Empty;
            txtName.Text = String.Empty;

            txtCode.Focus();

            Interface_LoadProviderList();
        }
        private void Interface_LoadProviderList()
        {
            OperationResult valOpResult = new OperationResult();
            DataFieldCollection dbFields = new DataFieldCollection();

            #region [1. (type="S") Realizar XXX.]

            // The code filter is added only when it holds something other than whitespace, but the
            // untrimmed text is what gets sent. The name filter is checked without trimming, so a
            // name made only of spaces is still sent.
            if (!string.IsNullOrEmpty(txtCode.Text.Trim()))
            {
                dbFields.Add(TableDefinitions.ProviderTd._PRV_ID, txtCode.Text);
            }
            if (!string.IsNullOrEmpty(txtName.Text))
            {
                dbFields.Add(TableDefinitions.ProviderTd._PRV_DESC, txtName.Text);
            }

            // The status field is set to "A" on every call, so every search, clear, sort and page
            // change sends this filter.
            dbFields.Add(TableDefinitions.ProviderTd._PRV_STATUS, "A");

            valOpResult = Provider.List(
                LocalInstance.ConnectionInfo
                , dbFields
                );

            if (valOpResult.IsValid)
            {
                // On success ReturnObject is read as a DataTable. The sort and paging handlers
                // read it back from grdProvider.DataSource, so they depend on this binding having
                // happened earlier in the same request.
                DataTable valDataProvider_resp = (DataTable)valOpResult.ReturnObject;

                // Seta o DataSource do GridView
                grdProvider.DataSource = valDataProvider_resp;

                // faz o DataBind (popula o grid)
                grdProvider.DataBind();

            }
            else
            {
                #region (Mensagem padrão ao usuário quando a operação falhar)
                // On failure the grid is not bound in this request, so DataSource stays unset and
                // the null checks in the sort and paging handlers skip their re-sort.
                MasterPage.JavaScriptAlert(valOpResult.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
                #endregion
            }
            #endregion
        }

        private void Interface_LoadPage()
        {
            try
            {
                #region ---[Atualizações das propriedades da página para utilização da base de código]---

                #region (Código JavaScript da página)
                MasterPage.AddJavaScript("Pages/SearchPopUp.js");
                #endregion

                #region (Configurações zonas da página)
                this.HasMasterPageHidden = true;
                this.HasGrid = true;
                #endregion

                #endregion


                base.LoadHeader();

                #region [1. Realizar XXX.]

                // Query-string values are captured only on the first request. On postbacks they
                // come back from view state, which the row binding reads for every provider row.
                if (!IsPostBack)
                {
                    #region [(Acessa o Not)]
                    if (Request.QueryString["ParentFieldId"] != null)
                    {
                        ViewState.Add("ParentFieldId", Request.QueryString["ParentFieldId"].ToString());
                    }
                    if (Request.QueryString["ParentFieldText"] != null)
                    {
                        ViewState.Add("ParentFieldText", Request.QueryString["ParentFieldText"].ToString());
                    }
                    #endregion


                    Interface_LoadProviderList();
                }

                #endregion


            }
            catch (Exception exc)
            {
                // Any exception during loading, including one from the first listing, is shown as
                // an error alert instead of failing the request.
                MasterPage.JavaScriptAlert(exc.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }

        #endregion

        #region ---[Eventos]---

        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }

        protected void btnFilter_Click(object sender, EventArgs e)
        {
            Interface_LoadProviderList();
        }

        protected void btnClear_Click(object sender, EventArgs e)
        {
            Interface_ClearFilter();
        }

        protected void Interface_SortingGrid(object sender, GridViewSortEventArgs e)
        {
            // The list is re-queried first because a GridView's DataSource is not kept across
            // postbacks. The rows are bound once unsorted here and then rebound in order below.
            Interface_LoadProviderList();

            string newSortDirection;
            DataTable dataTable = (DataTable)grdProvider.DataSource;

            // Direction toggles only when the same column is clicked again. Clicking a column
            // gives ASC, clicking it again gives DESC, a third time ASC, and clicking a different
            // column restarts at ASC.
            if (dataTable != null)
            {

                // Seta a direção da ordem para crescente
                newSortDirection = "ASC";

                // Caso a ordenação seja igual a anterior, seta para decrescente
                if (ViewState["SortExpression"] != null && ViewState["SortExpression"].ToString() == e.SortExpression)
                {
                    if ((SortDirection)ViewState["SortDirection"] == SortDirection.Ascending)
                    {

                        newSortDirection = "DESC";
                        ViewState["SortDirection"] = SortDirection.Descending;

                    }
                    else
                    {

                        newSortDirection = "ASC";
                        ViewState["SortDirection"] = SortDirection.Ascending;
                    }
                }
                else
                {
                    ViewState["SortDirection"] = SortDirection.Ascending;
                }

                DataView sortedView = new DataView(dataTable);
                // The sort string is the column followed by the direction; a sort expression Name
                // with DESC becomes "Name DESC".
                sortedView.Sort = e.SortExpression + " " + newSortDirection;
                grdProvider.DataSource = sortedView;
                grdProvider.DataBind();

                // The column is stored after binding, so the next sort click and the paging
                // handler compare against it.
                ViewState["SortExpression"] = e.SortExpression;
            }
        }

        protected void grdProvider_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // The new page index is set before reloading so the bind shows that page. If a sort
            // was chosen earlier, the rows are rebound through a DataView with the stored column
            // and direction so the order survives paging.
            grdProvider.PageIndex = e.NewPageIndex;
            Interface_LoadProviderList();

            if (ViewState["SortExpression"] != null && grdProvider.DataSource != null)
            {
                DataView sortedView = new DataView((DataTable)grdProvider.DataSource);
                sortedView.Sort = ViewState["SortExpression"].ToString() + " "
                    + ((SortDirection)ViewState["SortDirection"] == SortDirection.Ascending ? "ASC" : "DESC");
                grdProvider.DataSource = sortedView;
                grdProvider.DataBind();
            }
        }

        protected void grdProvider_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Recupera somente linhas que contenham registros
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Id and description are read by position as the first and second columns of the
                // returned table, so the column order of Provider.List's result matters here.
                decimal valPRV_ID = ((DataRowView)e.Row.DataItem).Row.ItemArray[0].DBToDecimal();
                string valPRV_DESC = ((DataRowView)e.Row.DataItem).Row.ItemArray[1].ToString();
                ImageButton valImgSelect = (ImageButton)e.Row.FindControl("imgSelect");

                // The description and parent field ids are JavaScript-string-encoded because they
                // sit inside single-quoted literals, while the decimal id goes in as formatted.
                // The handler returns SelectValue's result, which decides whether the image
                // button's own postback goes ahead.
                valImgSelect.OnClientClick = "return SelectValue('" + valPRV_ID + "','" + HttpUtility.JavaScriptStringEncode(valPRV_DESC) + "','" + HttpUtility.JavaScriptStringEncode(ViewState["ParentFieldId"].ToString()) + "','" + HttpUtility.JavaScriptStringEncode(ViewState["ParentFieldText"].ToString()) + "');";
            }
        }
        #endregion





    }
}
