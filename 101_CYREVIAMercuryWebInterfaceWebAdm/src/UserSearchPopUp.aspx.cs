/*
 * A pop-up page that lists users in a grid and lets one be picked, sending the chosen id and text
 * back through client script. Page_Load runs Interface_LoadPage, which reads the query string.
 * ParentFieldId and ParentFieldText are kept in ViewState on the first request, and RowEditId
 * chooses the list: with it, a list filtered by that id with the filter panel hidden; without it,
 * a list filtered by the code and name boxes. Sorting and paging reload that same list before
 * rebinding. Each data row's select button gets its SelectValue call in RowDataBound.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using System.Data.SqlClient;
using CYREVIA.Mercury.DataObjects;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class UserSearchPopUp : BaseSeltefenPage
    {
        /// <summary>
        /// Profile Property Value.
        /// </summary>
        protected new ProfileCommon Profile
        {
            get
            {
                // The base Profile is hidden with new so callers get the typed ProfileCommon, cast
                // from the current context's profile.
                return (ProfileCommon)Context.Profile;
            }
        }
        /// <summary>
        /// Application Instance Property Value.
        /// </summary>
        protected new HttpApplication ApplicationInstance
        {
            get
            {
                return Context.ApplicationInstance;
            }
        }


        /// <summary>
        /// Clear the Filters.
        /// </summary>
        private void Interface_ClearFilter()
        {
            // Emptying both boxes before reloading means Interface_LoadUserList adds no filter
            // fields.
            txtCode.Text = string.Empty;
            txtName.Text = string.Empty;
            txtCode.Focus();
            Interface_LoadUserList();
        }
        /// <summary>
        /// Load External Users.
        /// </summary>
        private void Interface_LoadExternalUserList()
        {
            OperationResult operationRes = new OperationResult();
            DataFieldCollection filter = new DataFieldCollection();
            // The id comes from the hidden field, which Interface_LoadPage fills from RowEditId on
            // every request before calling this.
            filter.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.ExternalUserTd._EUSR_ID, hidRowEditId.Value);
            operationRes = CYREVIA.Mercury.DataObjects.User.List(LocalInstance.ConnectionInfo, filter);
            // On failure the error text is shown as a script alert and the grid keeps whatever it
            // last showed.
            if (operationRes.IsValid)
            {
                DataTable tbUsers = (DataTable)operationRes.ReturnObject;
                grdUser.DataSource = tbUsers;
                grdUser.DataBind();
            }
            else
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(operationRes.GetErrorMessages());
            }
        }
        /// <summary>
        /// Load Users.
        /// </summary>
        private void Interface_LoadUserList()
        {
            OperationResult operationRes = new OperationResult();
            DataFieldCollection filter = new DataFieldCollection();
            DataTable tbUsers;

            // The code is tested trimmed but added as typed, while the name is not trimmed. For
            // example, a code of only spaces adds no filter, but a name of only spaces does.
            if (!string.IsNullOrEmpty(txtCode.Text.Trim()))
                filter.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.UserTd._USR_ID, txtCode.Text);
            if (!string.IsNullOrEmpty(txtName.Text))
                filter.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.UserTd._USR_NAME, txtName.Text);

            // With both boxes empty the filter collection stays empty.
            operationRes = CYREVIA.Mercury.DataObjects.User.List(LocalInstance.ConnectionInfo, filter);

            if (operationRes.IsValid)
            {
                tbUsers = (DataTable)operationRes.ReturnObject;
                grdUser.DataSource = tbUsers;
                grdUser.DataBind();
            }
            else
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(operationRes.GetErrorMessages());
            }
        }
        /// <summary>
        /// Load page.
        /// </summary>
        private void Interface_LoadPage()
        {
            try
            {
                ((BaseMaster)MasterPage).AddJavaScript("Pages/SearchPopUp.js");

                HasMasterPageHidden = true;
                HasGrid = true;

                LoadHeader();

                // The parent field values are stored only on the first request, so postbacks read
                // them from ViewState in grdUser_RowDataBound.
                if (!IsPostBack)
                {
                    if (Request.QueryString["ParentFieldId"] != null)
                        this.ViewState.Add("ParentFieldId", Request.QueryString["ParentFieldId"].ToString());
                    if (Request.QueryString["ParentFieldText"] != null)
                        this.ViewState.Add("ParentFieldText", Request.QueryString["ParentFieldText"].ToString());
                    // Without RowEditId the list is bound only here on the first request. Later
                    // postbacks show the grid's kept state until a handler rebinds it.
                    if (Request.QueryString["RowEditId"]== null)
                    {
                        Interface_LoadUserList();
                    }
                }


                // This check runs on every request, postbacks included, so the RowEditId list is
                // reloaded and bound before any click, sort or paging handler runs.
                if (Request.QueryString["RowEditId"] != null)
                {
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
                ((BaseMaster)MasterPage).JavaScriptAlert(ex.Message);
            }
        }

        #region Events
        /// <summary>
        /// Handles the Page Load event.
        /// </summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">Event data.</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }
        /// <summary>
        /// Filter
        /// </summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">Event data.</param>
        protected void btnFilter_Click(object sender, EventArgs e)
        {
            Interface_LoadUserList();
        }
        /// <summary>
        /// Clear the filter.
        /// </summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">Event data.</param>
        protected void btnClear_Click(object sender, EventArgs e)
        {
            Interface_ClearFilter();
        }
        /// <summary>
        /// Handles the Sorting event of the GridView control.
        /// </summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">Event data.</param>
        protected void Interface_SortingGrid(object sender, GridViewSortEventArgs e)
        {
            // The grid's DataSource does not survive a postback, so the list is reloaded here to
            // give a DataTable to sort. The source reloaded depends on whether the page was opened
            // with RowEditId.
            if (Request.QueryString["RowEditId"] == null)
                Interface_LoadUserList();
            else
                Interface_LoadExternalUserList();

            String direction;
            DataView dataView;
            // After the reload the data source holds the DataTable. It is null if the load failed,
            // and then no sort is applied.
            DataTable dataTable = ((DataTable)grdUser.DataSource);

            if (dataTable != null)
            {
                direction = "ASC";
                // Clicking the same column again flips the direction stored in ViewState, and a
                // different column starts at ascending. Example: clicking USR_NAME gives ASC,
                // clicking it again gives DESC, and clicking another column gives ASC.
                if (this.ViewState["SortExpression"] != null && this.ViewState["SortExpression"].ToString() == e.SortExpression)
                {
                    // The cast relies on SortDirection having been stored, which every branch does
                    // before SortExpression is saved.
                    if (((SortDirection)this.ViewState["SortDirection"]) == SortDirection.Ascending)
                    {
                        direction = "DESC";
                        this.ViewState["SortDirection"] = SortDirection.Descending;
                    }
                    else
                    {
                        direction = "ASC";
                        this.ViewState["SortDirection"] = SortDirection.Ascending;
                    }
                }
                else
                {
                    this.ViewState["SortDirection"] = SortDirection.Ascending;
                }

                dataView = new DataView(dataTable);
                // The sort string is the column plus direction, for example "USR_NAME DESC".
                dataView.Sort = e.SortExpression + " " + direction;

                grdUser.DataSource = dataView;
                grdUser.DataBind();
                // The expression is saved after binding so the next click can compare against it.
                this.ViewState["SortExpression"] = e.SortExpression;
            }
        }

        protected void grdUser_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // The new index is set before the reload so the rebind shows the requested page.
            grdUser.PageIndex = e.NewPageIndex;
            if (Request.QueryString["RowEditId"]== null)
            {
                Interface_LoadUserList();
            }
            else
            {
                Interface_LoadExternalUserList();
            }
        }
        protected void grdUser_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // The id is read from the row's first column and the display text from its third,
                // so both depend on the column order of the returned table.
                decimal iValue = ((DataRowView)e.Row.DataItem).Row.ItemArray[0].DBToDecimal();
                string sValue = ((DataRowView)e.Row.DataItem).Row.ItemArray[2].ToString();
                ImageButton imgSelect = (ImageButton)e.Row.FindControl("imgSelect");

                // The decimal id is inserted as is, and the strings are JavaScript-encoded so a
                // quote cannot end the single-quoted literals. For example, text A'B becomes
                // 'A\'B'. Convert.ToString turns a missing ViewState entry into an empty string.
                // Returning SelectValue's result lets the script cancel the button's postback.
                imgSelect.OnClientClick = "return SelectValue('" + iValue + "','" + HttpUtility.JavaScriptStringEncode(sValue) + "','" + HttpUtility.JavaScriptStringEncode(Convert.ToString(this.ViewState["ParentFieldId"])) + "','" + HttpUtility.JavaScriptStringEncode(Convert.ToString(this.ViewState["ParentFieldText"])) + "');";
            }
        }
        #endregion
    }
}
