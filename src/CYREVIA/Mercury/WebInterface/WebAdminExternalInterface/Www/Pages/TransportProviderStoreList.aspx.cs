/*
 * Lists transport provider stores in a paged grid, filtered by an optional description and an
 * optional transport provider chosen from a combo of providers with status "A". The first request
 * fills the combo and the list. The filter button reloads from page 1, while deletes and the
 * paging control's PopulateSource callback reload the page Wuc_Paginacao1 currently shows.
 * Inserting and editing happen on TransportProviderStoreForm.aspx, reached by redirect, with
 * RowEditId naming the store to edit.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Profile;
using System.Web.SessionState;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public class TransportProviderStoreList : BaseSeltefenPage, IRequiresSessionState, IPaging
    {
        protected Literal litDescription;
        protected TextBox txtDescription;
        protected Literal litTransportProvider;
        protected DropDownList ddlTransportProvider;
        protected Button btnFilter;
        protected Button btnInsert;
        protected GridView grdTranspProviderStore;
        protected uc_Paging Wuc_Paginacao1;
        protected HtmlGenericControl fdsFilterArea;

        /// <summary>
        /// Private Procedure to Load the Transport Provider combo list
        /// </summary>
        private void LoadComboTransportProvider()
        {
            // Only providers with status "A" are offered; the "-1" placeholder heads the list and
            // stands for no provider filter.
            DataFieldCollection transportProviderDataFields = new DataFieldCollection();

            ddlTransportProvider.Items.Clear();
            ddlTransportProvider.AppendDataBoundItems = true;
            ddlTransportProvider.DataTextField = TransportProvidersTd._TP_DESC.Name;
            ddlTransportProvider.DataValueField = TransportProvidersTd._TP_ID.Name;
            ddlTransportProvider.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
            transportProviderDataFields.Add(TransportProvidersTd._TP_STATUS, "A");                             
            ddlTransportProvider.DataSource = (DataTable)TransportProvider.List(LocalInstance.ConnectionInfo, transportProviderDataFields).ReturnObject;
            ddlTransportProvider.DataBind();                 
        }

        /// <summary>
        /// Private procedure to loadthe list
        /// </summary>
        private void Interface_LoadTransportProviderStoreList()
        {
            // Uses the page currently shown by Wuc_Paginacao1, so filters and page survive a
            // reload.
            this.Interface_LoadTransportProviderStoreList(Wuc_Paginacao1.atualpage);
        }

        /// <summary>
        /// Private procedure to load the list
        /// </summary>
        /// <param name="pPage"></param>
        private void Interface_LoadTransportProviderStoreList(int pPage)
        {
            OperationResult opResult = new OperationResult();
            DataFieldCollection filters = new DataFieldCollection();
            Data tspList;

            // A blank or whitespace-only description adds no filter; otherwise the text is sent as
            // typed, without trimming.
            if (!string.IsNullOrEmpty(txtDescription.Text.Trim()))
                filters.Add(TranspProviderStoreTd._TPS_DESC, txtDescription.Text);  

            // "-1" is the placeholder item, so only a real provider choice filters by TP_ID.
            if(ddlTransportProvider.SelectedValue != "-1")
                filters.Add(TranspProviderStoreTd._TP_ID, ddlTransportProvider.SelectedValue); 

            opResult = TranspProviderStore.List(LocalInstance.ConnectionInfo, filters, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));

            if (opResult.IsValid)
            {
                tspList = (Data)opResult.ReturnObject;
                grdTranspProviderStore.DataSource = tspList.dataTable;
                grdTranspProviderStore.DataBind();
                Wuc_Paginacao1.Paging(tspList.paging);

                // The pager is hidden when the requested page has no rows and shown otherwise.
                if (tspList.dataTable.Rows.Count == 0)
                    Wuc_Paginacao1.Visible = false;
                else
                    Wuc_Paginacao1.Visible = true;
            }
            else
            {
                this.MasterPage.JavaScriptAlert(opResult.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Private procedure to Page Settings
        /// </summary>
        private void Interface_LoadPage()
        {
            try
            {
                // Script and header are set up on every request; the combo and list are loaded
                // only on the first, and later reloads come from the event handlers.
                this.MasterPage.AddJavaScript("Pages/TransportProvider/TransportProviderStoreList.js");
                this.HasGrid = true;
                this.LoadHeader();
                this.MasterPage.AddJavaScriptBodyOnLoad("PageIni();");

                if (!Page.IsPostBack)
                {
                    LoadComboTransportProvider();
                    Interface_LoadTransportProviderStoreList();
                }
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }

        protected DefaultProfile Profile
        {
            get { return (DefaultProfile)Context.Profile; }
        }

        protected HttpApplication ApplicationInstance
        {
            get { return Context.ApplicationInstance; }
        }

        /// <summary>
        /// Page_Load.
        /// </summary>    
        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }

        /// <summary>
        /// btnFilter_Click method.
        /// </summary>
        protected void btnFilter_Click(object sender, EventArgs e)
        {
            // A new filter always restarts at page 1 rather than the pager's current page.
            Interface_LoadTransportProviderStoreList(1);
        }

        /// <summary>
        /// btnInsert_Click method.
        /// </summary>
        protected void btnInsert_Click(object sender, EventArgs e)
        {
            Response.Redirect("TransportProviderStoreForm.aspx");
        }

        /// <summary>
        /// grdTranspProviderStore RowCommand method.
        /// </summary>
        protected void grdTranspProviderStore_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            string responsePage;
            int rowIndex;
            GridViewRow grdRow;
            HiddenField rowId;
            decimal tpsId;
            OperationResult opResult;

            if (e.CommandName == "Edit")
            {
                // For Edit the argument is a row index within the grid's current rows, for example
                // "2" selects the third row. That row's hidRowId field holds the store id.
                rowIndex = Convert.ToInt32(e.CommandArgument);
                grdRow = grdTranspProviderStore.Rows[rowIndex];
                rowId = (HiddenField)grdRow.FindControl("hidRowId");

                // The absolute form URL is built from the master page's BaseURL.
                responsePage = this.MasterPage.BaseURL + "Seltefen/TransportProvider/TransportProviderStoreForm.aspx?RowEditId=" + rowId.Value;
                Response.Redirect(responsePage);
            }
            else if (e.CommandName == "DeleteRow")
            {
                opResult = new OperationResult();


                // DeleteRow expects the store id itself, not a row index; a non-numeric argument
                // skips Delete and leaves a REGISTER_NON_EXISTS exception on opResult.
                if (decimal.TryParse(e.CommandArgument.ToString(), out tpsId))
                {
                    DataFieldCollection dataFields = new DataFieldCollection();
                    dataFields.Add(TranspProviderStoreTd._TPS_ID, tpsId);
                    // The delete carries the current time and the session user's TruncName.
                    dataFields.Add(TranspProviderStoreTd._TPS_REGDATE, DateTime.Now);
                    dataFields.Add(TranspProviderStoreTd._TPS_REGUSER, base.SessionUser.TruncName);

                    opResult = TranspProviderStore.Delete(dataFields, LocalInstance.ConnectionInfo);
                }
                else
                {
                    opResult.OperationException = new SerializableException(new Exception("REGISTER_NON_EXISTS"));
                }

                if (opResult.IsValid)
                {
                    // The list is reloaded before the success alert, keeping the current page and
                    // filters.
                    Interface_LoadTransportProviderStoreList();
                    this.MasterPage.JavaScriptAlert(opResult.GetOperationMessages(), BaseMaster.JavaScriptAlertType.Success);
                }
                else
                {
                    this.MasterPage.JavaScriptAlert(opResult.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
                }
            }
        }

        /// <summary>
        /// grdTranspProviderStore RowDataBound method.
        /// </summary>
        protected void grdTranspProviderStore_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                ImageButton imbDelete = (ImageButton)e.Row.FindControl("imbDelete");
                // When the user declines the confirm, the click script returns false and the
                // delete postback is cancelled.
                imbDelete.OnClientClick = "return confirm('" + GetLocalResourceObject("DeleteMessageConfirm") + "');";
            }
        }

        /// <summary>
        /// PopulateSource method.
        /// </summary>
        public void PopulateSource(Data.Paging paging)
        {
            // The paging argument is unused; the current page is read from Wuc_Paginacao1.
            Interface_LoadTransportProviderStoreList(Wuc_Paginacao1.atualpage);
        }
    }
}
