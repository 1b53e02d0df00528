/*
 * Backs a pop-up that lists transport providers with status "A" and lets the user pick one for
 * fields on the opening page. The parent field ids are read from the query string on first load
 * only and kept in ViewState. RowDataBound reads them there to build each row's SelectValue
 * script. Interface_LoadTransportProviderList fetches and binds the list on first load, filter,
 * clear, sort and paging. Sort and paging then rebind through a DataView using the SortExpression
 * and SortDirection kept in ViewState.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using static CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.LocalInstance;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public class TransportProviderSearchPopUp : BaseSeltefenPage, System.Web.SessionState.IRequiresSessionState
    {
        protected Literal litCode;
        protected TextBox txtCode;
        protected Literal litName;
        protected TextBox txtName;
        protected Button btnFilter;
        protected Button btnClear;
        protected HtmlGenericControl fdsSearchList;
        protected GridView grdTranspProvider;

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

        #region Interface

        /// <summary>
        /// Empties both filters and moves focus to the code box. The reload then applies only the
        /// fixed status filter.
        /// </summary>
        private void Interface_ClearFilter()
        {
            this.txtCode.Text = string.Empty;
            this.txtName.Text = string.Empty;
            this.txtCode.Focus();

            Interface_LoadTransportProviderList();
        }

        /// <summary>
        /// Builds a filter from the code, the name and the fixed status "A", then calls
        /// TransportProvider.ListWithProvider. It binds the returned DataTable, or shows the error
        /// messages as an alert. The grid's PageIndex is left as it is.
        /// </summary>
        private void Interface_LoadTransportProviderList()
        {
            OperationResult vOperationResult = new OperationResult();
            DataFieldCollection vFilter = new DataFieldCollection();

            // A whitespace-only code is skipped, but a non-blank code is sent untrimmed. The name
            // check does not trim.
            if (!string.IsNullOrEmpty(this.txtCode.Text.Trim()))
            {
                vFilter.Add(TransportProvidersTd._TP_ID, this.txtCode.Text);
            }

            if (!string.IsNullOrEmpty(this.txtName.Text))
            {
                vFilter.Add(TransportProvidersTd._TP_DESC, this.txtName.Text);
            }

            vFilter.Add(TransportProvidersTd._TP_STATUS, "A");

            vOperationResult = TransportProvider.ListWithProvider(LocalInstance.ConnectionInfo, vFilter);

            if (vOperationResult.IsValid)
            {
                DataTable vDataTable = (DataTable)vOperationResult.ReturnObject;

                grdTranspProvider.DataSource = vDataTable;
                grdTranspProvider.DataBind();
            }
            else
            {
                this.MasterPage.JavaScriptAlert(vOperationResult.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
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

                // Query-string values are read only on first load, and ViewState carries them
                // through later postbacks.
                if (!IsPostBack)
                {
                    // Se almacenan el id y la descripción del control al cual se le deben cargar los valores seleccionados.
                    if (Request.QueryString["ParentFieldId"] != null)
                    {
                        ViewState.Add("ParentFieldId", Request.QueryString["ParentFieldId"].ToString());
                    }

                    if (Request.QueryString["ParentFieldText"] != null)
                    {
                        ViewState.Add("ParentFieldText", Request.QueryString["ParentFieldText"].ToString());
                    }

                        Interface_LoadTransportProviderList();
                }
            }
            catch (Exception vException)
            {
                // An exception from the list load during first load is shown as an alert, and the
                // request does not fail.
                this.MasterPage.JavaScriptAlert(vException.Message, BaseMaster.JavaScriptAlertType.Error);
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
                    Interface_LoadTransportProviderList();
        }

        protected void btnClear_Click(object sender, EventArgs e)
        {
            Interface_ClearFilter();
        }

        /// <summary>
        /// Reloads fresh rows, then chooses the direction. A second click on the same column
        /// switches between ASC and DESC, and a new column starts at ASC. It rebinds through a
        /// DataView only when this request bound a DataTable.
        /// </summary>
        protected void Interface_SortingGrid(Object sender, GridViewSortEventArgs e)
        {
                Interface_LoadTransportProviderList();

            string vSortDirection;

            DataTable vDataTable = (DataTable)this.grdTranspProvider.DataSource;

            if (vDataTable != null)
            {
                vSortDirection = "ASC";

                if (ViewState["SortExpression"] != null)
                {
                    if (ViewState["SortExpression"].ToString() == e.SortExpression)
                    {
                        if ((SortDirection)ViewState["SortDirection"] == SortDirection.Ascending)
                        {
                            vSortDirection = "DESC";
                            ViewState["SortDirection"] = SortDirection.Descending;
                        }
                        else
                        {
                            vSortDirection = "ASC";
                            ViewState["SortDirection"] = SortDirection.Ascending;
                        }
                    }
                    else
                    {
                        ViewState["SortDirection"] = SortDirection.Ascending;
                    }
                }
                else
                {
                    ViewState["SortDirection"] = SortDirection.Ascending;
                }

                DataView vDataView = new DataView(vDataTable);
                // Paging afterwards sorts the new page the same way; filtering shows the unsorted
                // order again.
                vDataView.Sort = e.SortExpression + " " + vSortDirection;

                grdTranspProvider.DataSource = vDataView;
                grdTranspProvider.DataBind();

                // Saved so that paging and the next sort click can reuse this column together with
                // the stored direction.
                ViewState["SortExpression"] = e.SortExpression;
            }
        }

        /// <summary>
        /// Binds the new page from freshly loaded rows. If a sort was stored, it rebinds through a
        /// DataView with that column and direction. Example: after two clicks on one column (DESC),
        /// moving to page 3 sorts the reloaded table DESC and shows page 3 of that order.
        /// </summary>
        protected void grdTranspProvider_PageIndexChanging(Object sender, GridViewPageEventArgs e)
        {
            grdTranspProvider.PageIndex = e.NewPageIndex;
                Interface_LoadTransportProviderList();

            DataTable dataTable = grdTranspProvider.DataSource as DataTable;
            if (dataTable != null && ViewState["SortExpression"] != null)
            {
                DataView dataView = new DataView(dataTable);
                dataView.Sort = ViewState["SortExpression"].ToString() + (((SortDirection)ViewState["SortDirection"] == SortDirection.Descending) ? " DESC" : " ASC");
                grdTranspProvider.DataSource = dataView;
                grdTranspProvider.DataBind();
            }
        }

        protected void grdTranspProvider_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {

                // Column 0 is taken as the provider id and column 1 as its description, so the
                // column order from ListWithProvider matters.
                decimal vProvider = ((DataRowView)e.Row.DataItem).Row.ItemArray[0].DBToDecimal();
                string vProviderDesc = ((DataRowView)e.Row.DataItem).Row.ItemArray[1].ToString();
                ImageButton imgSelect = (ImageButton)e.Row.FindControl("imgSelect");
                // Returning the SelectValue result lets that script decide whether the click posts
                // back. ParentFieldId and ParentFieldText must be in ViewState, because ToString
                // is called on them directly.
                imgSelect.OnClientClick = "return SelectValue('" + vProvider + "','" + HttpUtility.JavaScriptStringEncode(vProviderDesc) + "','" + HttpUtility.JavaScriptStringEncode(ViewState["ParentFieldId"].ToString()) + "','" +
                                            HttpUtility.JavaScriptStringEncode(ViewState["ParentFieldText"].ToString()) + "');";
            }
        }

        #endregion

    }
}
