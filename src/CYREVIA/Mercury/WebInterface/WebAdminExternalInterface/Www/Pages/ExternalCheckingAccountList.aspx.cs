/*
 * Shows external checking account entries in a paged grid, filtered by optional period, transport
 * provider, date and type. On the first request, Page_Load fills the filter drop-downs and loads
 * the page the pager currently holds. The filter button reloads from page one. The paging control
 * calls back through IPaging.PopulateSource, which reloads the pager's current page. Grid rows
 * either open the form page with RowEditId or delete the entry, and both buttons are disabled for
 * rows whose status column is not 'P'.
 */
namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    #region USING

    using System;
    using System.Web;
    using System.Data;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    using CYREVIA.Framework;
    using CYREVIA.Framework.DataBase;
    using CYREVIA.Mercury.DataObjects;
    using WebAdminExternalInterfaces = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;
    using CYREVIA.Mercury.DataObjects.TableDefinitions;

    using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls;
    using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
    using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;
    
    using System.Data.SqlClient;

    #endregion

    /// <summary>
    /// Class ExternalCheckingAccountList
    /// </summary>
    public partial class ExternalCheckingAccountList : BaseSeltefenPage, IPaging
    {

        /// <summary>
        /// Unlike the form page, no status filter is passed, so entries can be filtered by any
        /// period.
        /// </summary>
        private void LoadComboPeriod()
        {
            ddlPeriod.Items.Clear();
            ddlPeriod.AppendDataBoundItems = true;
            ddlPeriod.DataTextField = ClrControlTd._CLRC_PERIOD.Name;
            ddlPeriod.DataValueField = ClrControlTd._CLRC_ID.Name;

            // "-1" marks "no filter" and is skipped when the filter collection is built.
            ddlPeriod.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
            ddlPeriod.DataSource = (DataTable)WebAdminExternalInterfaces.ClrControl.LoadComboPeriod(LocalInstance.ConnectionInfo).ReturnObject;
            ddlPeriod.DataBind();
        }


        private void LoadComboTransportProvider()
        {
            ddlTransportProvider.Items.Clear();
            ddlTransportProvider.AppendDataBoundItems = true;
            ddlTransportProvider.DataTextField = TransportProvidersTd._TP_DESC.Name;
            ddlTransportProvider.DataValueField = TransportProvidersTd._TP_ID.Name;

            // Same "-1" no-filter placeholder as the period list.
            ddlTransportProvider.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
            ddlTransportProvider.DataSource = (DataTable)TransportProviders.LoadCombo(LocalInstance.ConnectionInfo).ReturnObject;
            ddlTransportProvider.DataBind();
        }


        private void LoadComboType()
        {
            ddlType.Items.Clear();
            ddlType.AppendDataBoundItems = true;
            ddlType.DataTextField = ClrCheckingAccountTypesTd._CLRCAT_DESC.Name;
            ddlType.DataValueField = ClrCheckingAccountTypesTd._CLRCAT_ID.Name;

            // Same "-1" no-filter placeholder, checked against ddlType before listing.
            ddlType.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
            ddlType.DataSource = (DataTable)WebAdminExternalInterfaces.ClrCheckingAccountTypes.LoadCombo(LocalInstance.ConnectionInfo).ReturnObject;
            ddlType.DataBind();
        }

        /// <summary>
        /// Interface_s the load ClrExternalCheckingAccount.
        /// </summary>
        private void Interface_LoadExternalCheckingAccountList()
        {
            // Reloads the page the pager currently shows, so deleting keeps the user on that
            // page number.
            Interface_LoadExternalCheckingAccountList(Wuc_Paginacao1.atualpage);
        }

        /// <summary>
        /// Interface_s the load ClrExternalCheckingAccount.
        /// </summary>
        /// <param name="pPage">The p page.</param>
        private void Interface_LoadExternalCheckingAccountList(int pPage)
        {
            OperationResult lReturn = new OperationResult();
            DataFieldCollection lDataFieldCollection = new DataFieldCollection();

            // Only chosen filters are added, so with every control at its placeholder and no date
            // the collection is empty.
            if(ddlPeriod.SelectedValue != "-1")
                lDataFieldCollection.Add(ClrExternalCheckingAccountTd._CLRC_ID, ddlPeriod.SelectedValue);
            if (ddlTransportProvider.SelectedValue != "-1")
                lDataFieldCollection.Add(ClrExternalCheckingAccountTd._TP_ID, ddlTransportProvider.SelectedValue);
            if (!string.IsNullOrEmpty(txtDate.Text.Trim()))
                lDataFieldCollection.Add(ClrExternalCheckingAccountTd._CLRECA_DATE, txtDate.Text);
            if (ddlType.SelectedValue != "-1")
                lDataFieldCollection.Add(ClrExternalCheckingAccountTd._CLRCAT_ID, ddlType.SelectedValue);
            
            // The page number and configured page size go to List. A PageSize setting that is not
            // numeric makes Convert.ToInt32 throw.
            lReturn = WebAdminExternalInterfaces.ClrExternalCheckingAccount.List(LocalInstance.ConnectionInfo, lDataFieldCollection, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));
            if (lReturn.IsValid)
            {
                // The result carries both the rows for this page and the paging data the pager
                // needs.
                Data lData = (Data)lReturn.ReturnObject;

                grdExternalCheckingAccount.DataSource = lData.dataTable;
                grdExternalCheckingAccount.DataBind();
                // Refreshes the pager so its page links match this result.
                Wuc_Paginacao1.Paging(lData.paging);
            }
            else
            {
                MasterPage.JavaScriptAlert(lReturn.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Interface_s the load page.
        /// </summary>
        private void Interface_LoadPage()
        {            
            try
            {
                this.HasGrid = true;
                this.HasMaskedInput = true;
                this.HasCalendar = true;

                base.LoadHeader();

                // On postbacks the grid and filters come back from view state, and rebinding here
                // would reset the selected filters.
                if (!Page.IsPostBack)
                {
                    LoadComboPeriod();
                    LoadComboTransportProvider();
                    LoadComboType();

                    // Loads the page the pager currently reports, through the parameterless
                    // overload.
                    Interface_LoadExternalCheckingAccountList();
                }
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Handles the Load event of the Page control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }

        /// <summary>
        /// Handles the Click event of the btnFilter control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        protected void btnFilter_Click(object sender, EventArgs e)
        {
            // Starts at page 1 because the new filter may return fewer pages than the current page
            // number.
            Interface_LoadExternalCheckingAccountList(1);
        }

        /// <summary>
        /// Handles the Click event of the btnInsert control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        protected void btnInsert_Click(object sender, EventArgs e)
        {
            // Opening the form with no RowEditId puts it in insert mode.
            Response.Redirect("ExternalCheckingAccountForm.aspx");
        }

        /// <summary>
        /// Handles the RowCommand event of the grdExternalCheckingAccount control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Web.UI.WebControls.GridViewCommandEventArgs" /> instance containing the event data.</param>
        protected void grdExternalCheckingAccount_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // CommandArgument holds the row id.
            if (e.CommandName == "Edit")
            {
                string lURLBase;
                decimal lValue;

                // If parsing fails, lValue stays 0, so the form receives RowEditId=0.
                decimal.TryParse(e.CommandArgument.ToString(), out lValue);

                lURLBase = MasterPage.BaseURL + "Seltefen/Admin/ClrExternalCheckingAccount/ExternalCheckingAccountForm.aspx?RowEditId=" + lValue.ToString();
                Response.Redirect(lURLBase);
            }
            else if (e.CommandName == "DeleteRow")
            {
                OperationResult lOperationReturn = new OperationResult();
                decimal lValue;
                // Delete is called only for a numeric id.
                if (decimal.TryParse(e.CommandArgument.ToString(), out lValue))
                {
                    DataFieldCollection lClrExternalCheckingAccountDataFieldCollection = new DataFieldCollection();
                    lClrExternalCheckingAccountDataFieldCollection.Add(ClrExternalCheckingAccountTd._CLRECA_ID, lValue);
                    lOperationReturn = WebAdminExternalInterfaces.ClrExternalCheckingAccount.Delete(lClrExternalCheckingAccountDataFieldCollection, LocalInstance.ConnectionInfo);
                }
                else
                {
                    // Builds the error locally instead of calling Delete. The exception text is
                    // the resource key name, not the translated message.
                    lOperationReturn.OperationException = new SerializableException(new Exception("REGISTER_NON_EXISTS"));
                }

                if (lOperationReturn.IsValid)
                {
                    // The grid is reloaded first, on the same pager page, so the deleted row is
                    // gone when the alert shows.
                    Interface_LoadExternalCheckingAccountList();
                    MasterPage.JavaScriptAlert(lOperationReturn.GetOperationMessages(), BaseMaster.JavaScriptAlertType.Information);
                }
                else
                {
                    MasterPage.JavaScriptAlert(lOperationReturn.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
                }
            }
        }

        /// <summary>
        /// Handles the RowDataBound event of the grdExternalCheckingAccount control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Web.UI.WebControls.GridViewRowEventArgs" /> instance containing the event data.</param>
        protected void grdExternalCheckingAccount_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Header, footer and pager rows have no data item and are skipped.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                DataRowView lDataItem = (DataRowView)e.Row.DataItem;

                // Cells are addressed by position, column 2 for the date and column 4 for the
                // value, so reordering grid columns breaks this. Example: 1234567.5 becomes
                // "1,234,567.50".
                e.Row.Cells[2].Text = Convert.ToDateTime(e.Row.Cells[2].Text).ToString(LocalInstance.ValidatedSettings.DateOutPut);
                e.Row.Cells[4].Text = string.Format("{0:##,###,###,##0.00}", Convert.ToDecimal(e.Row.Cells[4].Text));

                // FindControl returns null if the row template has no control with that ID.
                ImageButton lImbDelete = (ImageButton)e.Row.FindControl("imbDelete");
                ImageButton lImbEdit = (ImageButton)e.Row.FindControl("imbEdit");

                // If confirm returns false, the client click cancels the postback, so DeleteRow
                // runs only after the user agrees.
                lImbDelete.OnClientClick = "return confirm('" + GetLocalResourceObject("MessageConfirmDelete").ToString() + "');"; 
                                
                // Convert.ToChar needs a one-character string and throws otherwise. Any status
                // other than 'P' disables both buttons and swaps their images.
                if (Convert.ToChar(lDataItem[ClrControlTd._CLRC_STATUS.Name].ToString()) != 'P')
                {
                    lImbDelete.ImageUrl = "~/Images/icon-delete-disabled.gif";
                    lImbDelete.Enabled = false;
                    lImbEdit.ImageUrl = "~/Images/relat_b_disabled.gif";
                    lImbEdit.Enabled = false;
                }
            }            
        }        

        /// <summary>
        /// Handles the Click event of the btnBack control
        /// </summary>
        /// <param name="sender">The source of the event</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        protected void btnBack_Click(object sender, EventArgs e)
        {
            // Navigation is left to GoBackPage from the base page.
            GoBackPage();
        }

        /// <summary>
        /// Populates the source.
        /// </summary>
        /// <param name="paging">The paging.</param>
        public void PopulateSource(Data.Paging paging)
        {
            // The paging argument is not used, and the page number is read from the pager control
            // itself.
            Interface_LoadExternalCheckingAccountList(Wuc_Paginacao1.atualpage);
        }

    }
}
