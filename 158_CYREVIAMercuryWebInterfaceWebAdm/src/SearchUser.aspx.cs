/*
 * Serves a pop-up page for finding a user by code, name or CPF and sending the chosen row back to
 * the page that opened it. Loading, filtering, clearing, sorting and paging all go through
 * Interface_LoadUserList, which rebuilds the grid from a fresh List query on each call. The first
 * request stores the caller's field names from the query string in ViewState. Row binding then
 * writes them into each select button's client-side SelectValue call, and sorting keeps its column
 * and direction in ViewState between postbacks.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data;

using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;


namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class UserSearchPopUp : BaseSeltefenPage
    {
        #region Interface
        private void Interface_ClearFilter()
        {
            this.txtCode.Text = string.Empty;
            this.txtName.Text = string.Empty;
            this.txtCPF.Text = string.Empty;
            this.txtCode.Focus();
            // With all three boxes emptied, the reload adds no filter fields, so the List query is
            // skipped.
            Interface_LoadUserList();
        }
        private void Interface_LoadUserList()
        {
            OperationResult lRetValue = new OperationResult();
            DataFieldCollection lFields = new DataFieldCollection();

            // Only the code is trimmed, and only for this test. A whitespace-only name or CPF
            // still counts as a filter, and the untrimmed code text is what gets sent.
            if (!String.IsNullOrEmpty(this.txtCode.Text.Trim()))
                lFields.Add(TableDefinitions.UserTd._USR_ID, this.txtCode.Text);
            if (!String.IsNullOrEmpty(this.txtName.Text))
                lFields.Add(TableDefinitions.UserTd._USR_NAME, this.txtName.Text);
            // Mask punctuation is stripped so only the digits are sent, e.g. "123.456.789-09"
            // becomes "12345678909".
            if (!String.IsNullOrEmpty(this.txtCPF.Text))
                lFields.Add(TableDefinitions.UserTd._USRDOC_DOCNUMBER_CPF, this.txtCPF.Text.Replace(".", "").Replace("-", ""));

            // para prevenir pesquisa sem filtro a grid não carrega
            if (lFields.Keys.Count > 0)
                lRetValue = CYREVIA.Mercury.DataObjects.User.List(WebInterface.WebAdminExternalInterface.Www.LocalInstance.ConnectionInfo, lFields);

            // When no filter was set, List is not called and the default OperationResult decides
            // between binding and the alert.
            if (lRetValue.IsValid)
            {
                // The table is bound directly, so within the same request the sorting handler can
                // read it back from grdUser.DataSource.
                var lDataSet = (DataTable)lRetValue.ReturnObject;

                this.grdUser.DataSource = lDataSet;
                this.grdUser.DataBind();
            }
            else
                ((BaseMaster)this.MasterPage).JavaScriptAlert(lRetValue.GetErrorMessages());
        }
        private void Interface_LoadPage()
        {
            // Any exception while loading is shown to the user as a JavaScript alert rather than
            // an error page.
            try
            {                
                ((BaseMaster)this.MasterPage).AddJavaScript("Pages/SearchPopUp.js");
                this.HasMasterPageHidden = true;
                base.HasGrid = true;
                base.HasMaskedInput = true;
                base.LoadHeader();

                // Parent field names are read only on the first request; ViewState carries them
                // through later postbacks for grdUser_RowDataBound.
                if (!Page.IsPostBack)
                {
                    if (Request.QueryString["ParentFieldId"] != null)
                        this.ViewState.Add("ParentFieldId", Request.QueryString["ParentFieldId"].ToString());

                    if (Request.QueryString["ParentFieldText"] != null)
                        this.ViewState.Add("ParentFieldText", Request.QueryString["ParentFieldText"].ToString());

                    // The filter boxes are empty on the first request, so this initial load runs
                    // no query.
                    Interface_LoadUserList();
                }
            }
            catch (Exception ex)
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message);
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
            Interface_LoadUserList();
        }
        protected void btnClear_Click(object sender, EventArgs e)
        {
            Interface_ClearFilter();
        }

        protected void Interface_SortingGrid(object sender, GridViewSortEventArgs e)
        {
            // DataSource is not kept across postbacks, so the list is queried again to get a table
            // to sort.
            Interface_LoadUserList();
            string lSortDirection;

            // This is null when the reload bound nothing, and then the click is ignored.
            var dataTable = (DataTable)this.grdUser.DataSource;
            if (dataTable != null)
            {
                lSortDirection = "ASC";
                // Clicking the column already sorted flips the direction, and a new column always
                // starts ascending. For example, clicking Name three times gives ASC, DESC, ASC.
                if (this.ViewState["SortExpression"] != null && this.ViewState["SortExpression"].ToString() == e.SortExpression)
                {
                    if ((SortDirection)this.ViewState["SortDirection"] == SortDirection.Ascending)
                    {
                        lSortDirection = "DESC";
                        this.ViewState["SortDirection"] = SortDirection.Descending;
                    }
                    else
                    {
                        lSortDirection = "ASC";
                        this.ViewState["SortDirection"] = SortDirection.Ascending;
                    }
                }
                else
                    this.ViewState["SortDirection"] = SortDirection.Ascending;

                DataView dataView = new DataView(dataTable);
                dataView.Sort = e.SortExpression + " " + lSortDirection;

                this.grdUser.DataSource = dataView;
                this.grdUser.DataBind();

                // Saved after binding so the next click can tell whether the same column was
                // clicked again.
                this.ViewState["SortExpression"] = e.SortExpression;
            }
        }
        protected void grdUser_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // The new index is set before the reload so the rebind shows the requested page.
            this.grdUser.PageIndex = e.NewPageIndex;
            Interface_LoadUserList();
        }
        protected void grdUser_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // The id and name are taken by position, columns 0 and 2 of the row List returns.
                decimal lUserId = ((System.Data.DataRowView)e.Row.DataItem).Row.ItemArray[0].DBToDecimal();
                string lUserName = ((System.Data.DataRowView)e.Row.DataItem).Row.ItemArray[2].ToString();
                ImageButton btnSelect = (ImageButton)e.Row.FindControl("imgSelect");
                // The numeric id goes in as-is, while the name and field names are
                // JavaScript-encoded because they sit inside single-quoted literals.
                btnSelect.OnClientClick = "return SelectValue('" + lUserId + "','" + HttpUtility.JavaScriptStringEncode(lUserName) + "','" + HttpUtility.JavaScriptStringEncode(this.ViewState["ParentFieldId"].ToString()) + "','" + HttpUtility.JavaScriptStringEncode(this.ViewState["ParentFieldText"].ToString()) + "');";
            }
        }
        #endregion


    }
}
