/*
 * Shows a pop-up list of providers with status "A", filtered by an optional code and name, from
 * which the user picks one for the page that opened it. On the first request the page copies the
 * opener's two field ids from the query string into ViewState and binds the list. Later postbacks
 * rebuild the list from the data layer on filter, clear, sort and page events. The sort column and
 * direction are kept in ViewState, so changing page keeps the last sort. Each data row's select
 * button gets a client-side call that carries the provider id, the name and the two stored field
 * ids.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Data;

using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public class ProviderSearchPopUp : BaseSeltefenPage
    {
        protected Literal litCode;
        protected TextBox txtCode;
        protected Literal litName;
        protected TextBox txtName;
        protected Button btnFilter;
        protected Button btnClear;
        protected GridView grdProvider;
        protected HtmlGenericControl fdsSearchList;

        protected System.Web.Profile.DefaultProfile Profile
        {
            get { return ((System.Web.Profile.DefaultProfile)(base.Context.Profile)); }
        }
        protected global::System.Web.HttpApplication ApplicationInstance
        {
            get { return ((global::System.Web.HttpApplication)(base.Context.ApplicationInstance)); }
        }

        #region " class specific methods "

        /// <summary>
        /// Empties both filters before reloading, so the grid falls back to the status filter
        /// alone, and puts focus back on the code box.
        /// </summary>
        private void Interface_ClearFilter()
        {
            txtCode.Text = string.Empty;
            txtName.Text = string.Empty;
            txtCode.Focus();
            Interface_LoadProviderList();
        }

        /// <summary>
        /// Builds the filter set from the text boxes plus a fixed status and binds the returned
        /// DataTable straight to the grid. The sorting and paging handlers call this first and then
        /// read that DataTable back from DataSource.
        /// </summary>
        private void Interface_LoadProviderList()
        {
            OperationResult OperationResult = new OperationResult();
            var DataFieldCollection = new DataFieldCollection();

            // A code made only of spaces adds no filter, but a code that passes the check is sent
            // untrimmed.
            if (!string.IsNullOrEmpty(txtCode.Text.Trim()))
                DataFieldCollection.Add(TableDefinitions.ProviderTd._PRV_ID, txtCode.Text);

            if (!string.IsNullOrEmpty(txtName.Text))
                DataFieldCollection.Add(TableDefinitions.ProviderTd._PRV_DESC, txtName.Text);

            // Status "A" is added on every call, so each query is limited to that status whatever
            // the text filters hold.
            DataFieldCollection.Add(TableDefinitions.ProviderTd._PRV_STATUS, "A");

            OperationResult = CYREVIA.Mercury.DataObjects.Provider.List(LocalInstance.ConnectionInfo, DataFieldCollection);

            if (OperationResult.IsValid)
            {
                var DtProvider = (DataTable)OperationResult.ReturnObject;

                grdProvider.DataSource = DtProvider;
                grdProvider.DataBind();
            }
            else
            {
                // On failure the grid keeps whatever it was last bound to, and the data layer's
                // messages are shown as an error alert.
                MasterPage.JavaScriptAlert(OperationResult.GetErrorMessages(), (byte)JavaScriptAlertType.Error);
            }
        }

        private void Interface_LoadPage()
        {
            try
            {
                //Add custom javascript file to master page
                MasterPage.AddJavaScript("Pages/SearchPopUp.js");

                //Validation controller
                base.HasMasterPageHidden = true;
                base.HasGrid = true;
                
                //Inicialize secure structure
                base.LoadHeader();

                // The query-string values are read only on the first request and kept in
                // ViewState, because the row buttons built on later postbacks still need them.
                if (!IsPostBack)
                {
                    //Get Query String parameters
                    if (Request.QueryString["ParentFieldId"] != null)
                        this.ViewState.Add("ParentFieldId", Request.QueryString["ParentFieldId"].ToString());

                    if (Request.QueryString["ParentFieldText"] != null)
                        this.ViewState.Add("ParentFieldText", Request.QueryString["ParentFieldText"].ToString());                                                           

                    Interface_LoadProviderList();
                }
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, (byte)JavaScriptAlertType.Error);
            }
        }

        #endregion

        #region " interface events "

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

        /// <summary>
        /// Reloads before sorting because a grid's DataSource is not kept across postbacks; after a
        /// successful reload it holds the fresh DataTable that the DataView wraps.
        /// </summary>
        protected void Interface_SortingGrid(object sender, GridViewSortEventArgs e)
        {            
            Interface_LoadProviderList();
            string sortDirection;
            DataTable DtProvider = (DataTable)grdProvider.DataSource;

            if (DtProvider != null)                      
            {
                sortDirection = "ASC";

                //Verify if the Sort Direction of grid is Ascending (First time grid is opened)
                if (this.ViewState["SortExpression"] != null && this.ViewState["SortExpression"].ToString() == e.SortExpression)
                {
                    if ((SortDirection)this.ViewState["SortDirection"] == SortDirection.Ascending)
                    {
                        sortDirection = "DESC";
                        this.ViewState["SortDirection"] = SortDirection.Descending;
                    }
                    else
                    {
                        sortDirection = "ASC";
                        this.ViewState["SortDirection"] = SortDirection.Ascending;
                    }
                }
                else
                {
                    this.ViewState["SortDirection"] = SortDirection.Ascending;
                }

                DataView dv = new DataView(DtProvider);
                dv.Sort = e.SortExpression + " " + sortDirection;
                grdProvider.DataSource = dv;
                grdProvider.DataBind();
                // Stored only after the bind, so the next click on the same column can be
                // recognised.
                this.ViewState["SortExpression"] = e.SortExpression;
            }
        }

        /// <summary>
        /// Sets the new page index first, reloads, then reapplies the stored sort, so the page
        /// slice is cut from the same order the user was looking at.
        /// </summary>
        protected void grdProvider_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            grdProvider.PageIndex = e.NewPageIndex;
            Interface_LoadProviderList();            
            if (this.ViewState["SortExpression"] != null && grdProvider.DataSource != null)
            {
                DataView dv = new DataView((DataTable)grdProvider.DataSource);
                dv.Sort = this.ViewState["SortExpression"].ToString() + " "
                    + ((SortDirection)this.ViewState["SortDirection"] == SortDirection.Ascending ? "ASC" : "DESC");
                grdProvider.DataSource = dv;
                grdProvider.DataBind();
            }
        }

        protected void grdProvider_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {                
                // The id and the name are read by position, so they rely on the list result
                // keeping those two values as its first two columns.
                decimal decProviderId = (((DataRowView)e.Row.DataItem).Row.ItemArray[0]).DBToDecimal();
                string strProviderName = ((DataRowView)e.Row.DataItem).Row.ItemArray[1].ToString();

                ImageButton imgSelect = (ImageButton)e.Row.FindControl("imgSelect");
                // JavaScriptStringEncode escapes the name and the field ids so that quotes in them
                // cannot close the single-quoted literals. The id is numeric and goes in as it is.
                imgSelect.OnClientClick = "return SelectValue('" + decProviderId + "','"
                    + HttpUtility.JavaScriptStringEncode(strProviderName) + "','"
                    + HttpUtility.JavaScriptStringEncode(this.ViewState["ParentFieldId"].ToString()) + "','"
                    + HttpUtility.JavaScriptStringEncode(this.ViewState["ParentFieldText"].ToString()) + "');";
            }
        }

        #endregion               
        
 }
}
