/*
 * Shows a pop-up search list of security objects filtered by code, by name and by a fixed status
 * value, so that the user can pick one row and pass it back to the page that opened it. On the
 * first request, Page_Load stores the two parent field identifiers from the query string in
 * ViewState and fills the grid. Each later filter, clear, sort or paging postback queries the list
 * again and rebinds the grid. Each bound row wires its select button to the client-side
 * SelectValue function with the row's values and the stored parent field identifiers.
 */
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;
namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    using System;
    using System.Web;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using WebAdminExternalInterface.Www.MasterPages;
    using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;
    using CYREVIA.Mercury.DataObjects;
    using System.Data;

    public partial class SecurityObjectsSearchPopUp : BaseSeltefenPage
    {

        #region [Interface - Methods]

        /// <summary>
        /// Empties both filters and reloads, so the grid then shows only what the status filter
        /// alone matches.
        /// </summary>
        private void Interface_ClearFilter()
        {
            this.txtCode.Text = string.Empty;
            this.txtName.Text = string.Empty;

            this.txtCode.Focus();
            this.Interface_LoadObjectList();
        }

        private void Interface_LoadObjectList()
        {

            OperationResult _or = new OperationResult();
            DataFieldCollection dfc = new DataFieldCollection();

            // A code of only spaces counts as blank, but a non-blank code is passed untrimmed; the
            // name is skipped only when it is empty.
            if (!string.IsNullOrEmpty(this.txtCode.Text.Trim()))
                dfc.Add(TableDefinitions.SecurityObjectsTd._SO_OBJECTID, this.txtCode.Text);
            if (!string.IsNullOrEmpty(this.txtName.Text))
                dfc.Add(TableDefinitions.SecurityObjectsTd._SO_DESC, this.txtName.Text);

            // Added on every query, so even an unfiltered search is limited to rows with status
            // "A".
            dfc.Add(TableDefinitions.SecurityObjectsTd._SO_STATUS, "A");


            // On success, ReturnObject is cast to a DataTable and bound; on failure, the error
            // messages appear in a script alert.
            _or = SecurityObjects.List(LocalInstance.ConnectionInfo, dfc);
            if (_or.IsValid)
            {
                DataTable dt = (DataTable)_or.ReturnObject;
                this.grdObject.DataSource = dt;
                this.grdObject.DataBind();

            }
            else
            {
                (this.MasterPage as BaseMaster).JavaScriptAlert(_or.GetErrorMessages());
            }



        }


        private void Interface_LoadPage()
        {
            try
            {
                (this.MasterPage as BaseMaster).AddJavaScript("Pages/SearchPopUp.js");
                this.HasMasterPageHidden = true;
                this.HasGrid = true;

                this.LoadHeader();

                if (!this.IsPostBack)
                {
                    // Read only on the first request and kept in ViewState, because later
                    // postbacks still need these values in grdObject_RowDataBound.
                    if (Request.QueryString["ParentFieldId"] != null) this.ViewState.Add("ParentFieldId", Request.QueryString["ParentFieldId"].ToString());
                    if (Request.QueryString["ParentFieldText"] != null) this.ViewState.Add("ParentFieldText", Request.QueryString["ParentFieldText"].ToString());

                    this.Interface_LoadObjectList();
                }

            }
            catch (Exception Ex)
            {
                (this.MasterPage as BaseMaster).JavaScriptAlert(Ex.Message);
            }
        }

        #endregion

        #region [Control Events]

        protected void Page_Load(object sender, EventArgs e)
        {
            this.Interface_LoadPage();
        }


        protected void btnFilter_Click(object sender, EventArgs e)
        {
            this.Interface_LoadObjectList();
        }


        protected void btnClear_Click(object sender, EventArgs e)
        {
            this.Interface_ClearFilter();
        }

        /// <summary>
        /// The list is queried again first because a GridView does not keep its DataSource across
        /// postbacks, and the sort needs this request's DataTable.
        /// </summary>
        protected void Interface_SortingGrid(object sender, GridViewSortEventArgs e)
        {
            this.Interface_LoadObjectList();
            string sSortDirection = "ASC";
            DataTable dt = (DataTable)this.grdObject.DataSource;

            if (dt != null)
            {
                DataView dw = new DataView(dt);
                // The sort direction toggles only when the same column is clicked again: the first
                // click sorts ascending, the second descending and the third ascending. Clicking a
                // different column resets the sort to ascending.
                if (this.ViewState["SortExpression"] != null && this.ViewState["SortExpression"].ToString() == e.SortExpression)
                {
                    if ((SortDirection)ViewState["SortDirection"] == SortDirection.Ascending)
                    {
                        sSortDirection = "DESC";
                        ViewState["SortDirection"] = SortDirection.Descending;
                    }
                    else
                    {
                        sSortDirection = "ASC";
                        ViewState["SortDirection"] = SortDirection.Ascending;
                    }
                }
                else
                {
                    ViewState["SortDirection"] = SortDirection.Ascending;
                }

                dw.Sort = e.SortExpression + " " + sSortDirection;
                this.grdObject.DataSource = dw;
                this.grdObject.DataBind();
                // Stored after binding so that the next sort event can compare against this
                // column.
                this.ViewState["SortExpression"] = e.SortExpression;
            }

        }

        protected void grdObject_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // The page index is set before reloading so that the rebind shows the requested page.
            this.grdObject.PageIndex = e.NewPageIndex;
            this.Interface_LoadObjectList();
        }

        #endregion

        protected void grdObject_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Values are read by position, so the first two columns of the listed table must
                // be the identifier and the description.
                decimal idPrice = ((DataRowView)e.Row.DataItem).Row.ItemArray[0].DBToDecimal();
                string sdesc = ((DataRowView)e.Row.DataItem).Row.ItemArray[1].ToString();


                ImageButton imgSelect = (ImageButton)e.Row.FindControl("imgSelect");

                // The description and both parent identifiers are JavaScript-string-encoded
                // because they are placed inside single-quoted script arguments.
                imgSelect.OnClientClick = "return SelectValue('" + idPrice + "','" + HttpUtility.JavaScriptStringEncode(sdesc) + "','" + HttpUtility.JavaScriptStringEncode(this.ViewState["ParentFieldId"].ToString()) + "','" + HttpUtility.JavaScriptStringEncode(this.ViewState["ParentFieldText"].ToString()) + "');";

            }
        }
    }
}
