/*
 * Shows a pop-up grid of users in one of two modes. Without a RowEditId query value it filters by
 * the code and name boxes; with one it hides the filter panel and lists by that id on every
 * request. Page_Load runs Interface_LoadPage on each request. On the first load it keeps
 * ParentFieldId and ParentFieldText in ViewState for the row buttons. Sorting and paging rebind
 * from the same source the query string picks, and sorting keeps the last column and direction in
 * ViewState.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public class UserSearchPopUp : BaseSeltefenPage, System.Web.SessionState.IRequiresSessionState
    {
        #region Controls

        protected Literal litCode;
        protected TextBox txtCode;
        protected Literal litName;
        protected TextBox txtName;
        protected Button btnFilter;
        protected Button btnClear;
        protected HtmlGenericControl dvFilter;
        protected GridView grdUser;
        protected HiddenField hidRowEditId;
        protected HtmlGenericControl fdsSearchList;

        #endregion

        #region Auxiliary Properties

        /// <summary>
        /// Exposes Context.Profile as DefaultProfile; the cast throws InvalidCastException if the
        /// configured profile is of another type.
        /// </summary>
        protected new DefaultProfile Profile
        {
            get { return (DefaultProfile)Context.Profile; }
        }
        protected new HttpApplication ApplicationInstance
        {
            get { return Context.ApplicationInstance; }
        }

        #endregion

        #region Auxiliary Interface Methods
        /// <summary>
        /// With both boxes emptied, Interface_LoadUserList adds no filters, so the grid is rebound
        /// from an unfiltered User.List call.
        /// </summary>
        private void Interface_ClearFilter()
        {
            txtCode.Text = string.Empty;
            txtName.Text = string.Empty;
            txtCode.Focus();
            Interface_LoadUserList();
        }

        private void Interface_LoadExternalUserList()
        {
            OperationResult listingOperationResult = new OperationResult();
            DataFieldCollection filters = new DataFieldCollection();

            // Reads hidRowEditId, which Interface_LoadPage fills from the RowEditId query value
            // before calling this method.
            filters.Add(TableDefinitions.ExternalUserTd._EUSR_ID, hidRowEditId.Value);

            listingOperationResult = CYREVIA.Mercury.DataObjects.User.List(WebAdminExternalInterface.Www.LocalInstance.ConnectionInfo, filters);


            // On failure the grid is not rebound, and the collected error messages are shown
            // through the master page's JavaScript alert.
            if (listingOperationResult.IsValid)
            {
                DataTable ListingDataTable = (DataTable)listingOperationResult.ReturnObject;
                grdUser.DataSource = ListingDataTable;
                grdUser.DataBind();
            }
            else
            {
                ((BaseMaster)base.MasterPage).JavaScriptAlert(global::Extensions.GetErrorMessages(listingOperationResult));
            }
        }

        private void Interface_LoadUserList()
        {
            OperationResult listingOperationResult = new OperationResult();
            DataFieldCollection filters = new DataFieldCollection();

            // The code is trimmed only for the emptiness test; the untrimmed text is what goes
            // into the filter, so " 12 " is passed as " 12 ".
            if (!string.IsNullOrEmpty(txtCode.Text.Trim()))
            {
                filters.Add(TableDefinitions.UserTd._USR_ID, txtCode.Text);
            }
            // The name is not trimmed, so a name of only spaces still adds a filter.
            if (!string.IsNullOrEmpty(txtName.Text))
                filters.Add(TableDefinitions.UserTd._USR_NAME, txtName.Text);


            listingOperationResult = CYREVIA.Mercury.DataObjects.User.List(WebAdminExternalInterface.Www.LocalInstance.ConnectionInfo, filters);


            if (listingOperationResult.IsValid)
            {
                DataTable ListingDataTable = (DataTable)listingOperationResult.ReturnObject;
                grdUser.DataSource = ListingDataTable;
                grdUser.DataBind();
            }
            else
            {
                ((BaseMaster)base.MasterPage).JavaScriptAlert(global::Extensions.GetErrorMessages(listingOperationResult));
            }
        }

        private void Interface_LoadPage()
        {
            try
            {
                ((BaseMaster)base.MasterPage).AddJavaScript("Pages/SearchPopUp.js");
                // Both flags are set before base.LoadHeader is called.
                HasMasterPageHidden = true;
                HasGrid = true;
                base.LoadHeader();
                // Query values are copied into ViewState only on the first request, so they
                // survive postbacks without being reread.
                if (!IsPostBack)
                {
                    if (Request.QueryString["ParentFieldId"] != null)
                        this.ViewState.Add("ParentFieldId", Request.QueryString["ParentFieldId"].ToString());
                    if (Request.QueryString["ParentFieldText"] != null)
                        this.ViewState.Add("ParentFieldText", Request.QueryString["ParentFieldText"].ToString());
                    // When RowEditId is present, the list is bound by the edit-mode branch below
                    // instead, so it is not loaded twice.
                    if (Request.QueryString["RowEditId"] == null)
                        Interface_LoadUserList();
                }

                // Open in Edit mode
                if (Request.QueryString["RowEditId"] != null)
                {
                    // This branch runs on postbacks too, so the external list is rebound on every
                    // request in this mode.
                    hidRowEditId.Value = Request.QueryString["RowEditId"];
                    dvFilter.Visible = false;
                    Interface_LoadExternalUserList();
                }
                else
                {
                    dvFilter.Visible = true;
                }
            }
            catch (Exception ex)
            {
                ((BaseMaster)base.MasterPage).JavaScriptAlert(ex.Message);
            }
        }

        #endregion

        #region PageLife Methods

        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }


        #endregion

        #region Actions

        #region Buttons
        protected void btnFilter_Click(object sender, EventArgs e)
        {
            Interface_LoadUserList();
        }


        protected void btnClear_Click(object sender, EventArgs e)
        {
            Interface_ClearFilter();
        }
        #endregion

        #region Grid

        protected void Interface_SortingGrid(Object sender, GridViewSortEventArgs e)
        {
            // Rebinds from whichever source the page was opened with before sorting.
            if (Request.QueryString["RowEditId"] == null)
                Interface_LoadUserList();
            else
                Interface_LoadExternalUserList();
            // A column clicked twice in a row toggles direction, and a new column starts
            // ascending: Name gives ASC, Name again gives DESC, then Code gives ASC.
            string sortingDirection = "ASC";

            // The DataTable just bound by the load call; when the load fails, it is null and
            // nothing is sorted or stored.
            DataTable dataTable = (DataTable)grdUser.DataSource;
            if (dataTable != null)
            {
                if (this.ViewState["SortExpression"] != null && this.ViewState["SortExpression"].ToString() == e.SortExpression)
                {
                    // This unboxing is only reached after an earlier sort, which also stored
                    // SortDirection alongside SortExpression.
                    if ((SortDirection)this.ViewState["SortDirection"] == SortDirection.Ascending)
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
                // The DataView sorts with the clicked column name plus direction, for example "X
                // DESC", and the view is bound in place of the table.
                dataView.Sort = e.SortExpression + " " + sortingDirection;
                grdUser.DataSource = dataView;
                grdUser.DataBind();

                // Saved after binding so the next click can compare its column with this one.
                this.ViewState["SortExpression"] = e.SortExpression;
            }
        }

        protected void grdUser_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // PageIndex is set before the data is rebound, so the new binding shows the requested
            // page.
            grdUser.PageIndex = e.NewPageIndex;
            if (Request.QueryString["RowEditId"] == null)
                Interface_LoadUserList();
            else
                Interface_LoadExternalUserList();
        }

        protected void grdUser_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Takes the id from the first column and the displayed text from the third, by
                // position in the row's ItemArray.
                Decimal Id = ((DataRowView)e.Row.DataItem).Row.ItemArray[0].DBToDecimal();
                string Text = ((DataRowView)e.Row.DataItem).Row.ItemArray[2].ToString();

                //Busca el boton
                var imgSelect = (ImageButton)e.Row.FindControl("imgSelect");
                // Reads ParentFieldId and ParentFieldText from ViewState, which Interface_LoadPage
                // fills only when the query string carries them on first load; an absent one is
                // passed as an empty string.
                imgSelect.OnClientClick = "return SelectValue('" + Id + "','" + HttpUtility.JavaScriptStringEncode(Text) + "','" + HttpUtility.JavaScriptStringEncode(Convert.ToString(this.ViewState["ParentFieldId"])) + "','" + HttpUtility.JavaScriptStringEncode(Convert.ToString(this.ViewState["ParentFieldText"])) + "');";
            }
        }

        #endregion
        #endregion
    }
}
