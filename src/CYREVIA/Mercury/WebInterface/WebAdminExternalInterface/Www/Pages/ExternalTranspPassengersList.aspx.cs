/*
 * Shows external transport passenger records in a paged grid, filtered by period, transport
 * provider and credit type. Combos and the first page load only on the first request. Filtering
 * restarts at page 1, while deletes and IPaging callbacks reload at the pager's current page with
 * the current filters. Each row gets a delete confirmation, and rows whose period is not InProcess
 * have edit and delete disabled. Insert and edit redirect to the form page, and edit passes the
 * row id as RowEditId.
 */
namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;
   using System;
   using CYREVIA.Mercury.DataObjects;
   using CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;
   using System.Web.UI.WebControls;
   using CYREVIA.Framework.DataBase;
    
   public partial class ExternalTranspPassengersList : BaseSeltefenPage, IPaging
   {

        #region Interface Methods

        /// <summary>
        /// Unlike the form, this combo is not filtered by status, so closed periods can also be
        /// used as filters.
        /// </summary>
        private void LoadComboPeriod()
        {
            ddlPeriod.Items.Clear();
            // AppendDataBoundItems keeps the "-1" placeholder when DataBind runs, and the
            // Items.Clear above prevents duplicates on repeated loads.
            ddlPeriod.AppendDataBoundItems = true;
            ddlPeriod.DataTextField = TableDefinitions.ClrControlTd._CLRC_PERIOD.Name;
            ddlPeriod.DataValueField = TableDefinitions.ClrControlTd._CLRC_ID.Name;
            ddlPeriod.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
            ddlPeriod.DataSource = (System.Data.DataTable)ClrControl.LoadComboPeriod(LocalInstance.ConnectionInfo).ReturnObject;
            ddlPeriod.DataBind();
        }

        private void LoadComboTransportProvider()
        {
            ddlTransportProvider.Items.Clear();
            ddlTransportProvider.AppendDataBoundItems = true;
            ddlTransportProvider.DataTextField = TableDefinitions.TransportProvidersTd._TP_DESC.Name;
            ddlTransportProvider.DataValueField = TableDefinitions.TransportProvidersTd._TP_ID.Name;
            ddlTransportProvider.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
            ddlTransportProvider.DataSource = (System.Data.DataTable)TransportProviders.LoadCombo(LocalInstance.ConnectionInfo).ReturnObject;
            ddlTransportProvider.DataBind();
        }

        private void LoadComboCreditType()
        {
            ddlCreditType.Items.Clear();
            ddlCreditType.AppendDataBoundItems = true;
            ddlCreditType.DataTextField = TableDefinitions.ClrCreditTypesTd._CLRCT_DESC.Name;
            ddlCreditType.DataValueField = TableDefinitions.ClrCreditTypesTd._CLRCT_ID.Name;
            ddlCreditType.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
            ddlCreditType.DataSource = (System.Data.DataTable)ClrCreditTypes.LoadCombo(LocalInstance.ConnectionInfo).ReturnObject;
            ddlCreditType.DataBind();
        }

        /// <summary>
        /// Uses the page the pager control currently shows, so the user keeps their position after
        /// a delete.
        /// </summary>
        private void Interface_LoadExternalTranspPassengersList()
        {
            Interface_LoadExternalTranspPassengersList(Wuc_Paginacao1.atualpage);
        }

        private void Interface_LoadExternalTranspPassengersList(int pPage)
        {
            OperationResult lReturn = new OperationResult();
            DataFieldCollection lFields = new DataFieldCollection();

            // A "-1" selection adds no field, so that filter is not applied. For example, choosing
            // only a provider sends just the _TP_ID field.
            if (ddlPeriod.SelectedValue != "-1")
                lFields.Add(TableDefinitions.ClrExternalTranspPassengersTd._CLRC_ID, ddlPeriod.SelectedValue);

            if (ddlTransportProvider.SelectedValue != "-1")
                lFields.Add(TableDefinitions.ClrExternalTranspPassengersTd._TP_ID, ddlTransportProvider.SelectedValue);

            if (ddlCreditType.SelectedValue != "-1")
                lFields.Add(TableDefinitions.ClrExternalTranspPassengersTd._CLRCT_ID, ddlCreditType.SelectedValue);

            // The page size comes from the validated settings. The returned Data object carries
            // both the rows and the paging details for the pager.
            lReturn = ClrExternalTranspPassengers.List(LocalInstance.ConnectionInfo, lFields, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));

            if (lReturn.IsValid)
            {
                Data data = (Data)lReturn.ReturnObject;
                grdExternalTranspPassengers.DataSource = data.dataTable;
                grdExternalTranspPassengers.DataBind();

                Wuc_Paginacao1.Paging(data.paging);
            }
            else
            {
                this.MasterPage.JavaScriptAlert(lReturn.GetErrorMessages(), 0);
            }
        }

        #endregion

        /// <summary>
        /// Postbacks do not rebuild the combos or the grid; view state keeps the chosen filters
        /// until a handler reloads the list.
        /// </summary>
        private void Interface_LoadPage()
        {
            try
            {
                HasGrid = true;
                HasMaskedInput = true;
                HasCalendar = true;

                LoadHeader();

                if (!Page.IsPostBack)
                {
                    LoadComboPeriod();
                    LoadComboTransportProvider();
                    LoadComboCreditType();

                    Interface_LoadExternalTranspPassengersList();
                }
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, 0);
            }
        }

        #region Base Overrides

        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }

        #endregion

        #region Event Handles

        protected void btnFilter_Click(object sender, EventArgs e)
        {
            Interface_LoadExternalTranspPassengersList(1);
        }

        protected void btnInsert_Click(object sender, EventArgs e)
        {
            Response.Redirect("ExternalTranspPassengersForm.aspx");
        }

        protected void grdExternalTranspPassengers_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "Edit")
            {
                decimal lExtTransPassId;
                // If the argument does not parse, the id stays 0 and the form opens with
                // RowEditId=0.
                decimal.TryParse(e.CommandArgument.ToString(), out lExtTransPassId);

                string lURL = this.MasterPage.BaseURL + "Seltefen/Admin/ClrExternalTranspPassengers/ExternalTranspPassengersForm.aspx?RowEditId=" + lExtTransPassId.ToString();
                Response.Redirect(lURL);
            }
            else if (e.CommandName == "DeleteRow")
            {
                OperationResult lReturn = new OperationResult();

                decimal lExtTransPassId;
                // An unparsable id skips Delete and records an exception on the result instead.
                if (decimal.TryParse(e.CommandArgument.ToString(), out lExtTransPassId))
                {
                    DataFieldCollection lFields = new DataFieldCollection();
                    lFields.Add(TableDefinitions.ClrExternalTranspPassengersTd._CLRETPSG_ID, lExtTransPassId);
                    lReturn = ClrExternalTranspPassengers.Delete(lFields, LocalInstance.ConnectionInfo);
                }
                else
                    lReturn.OperationException = new SerializableException(new Exception("REGISTER_NON_EXISTS"));

                if (lReturn.IsValid)
                {
                    // The grid is reloaded before the success alert, so the deleted row is gone at
                    // the current pager position.
                    Interface_LoadExternalTranspPassengersList();

                    this.MasterPage.JavaScriptAlert(lReturn.GetOperationMessages(), 1);
                }
                else
                {
                    this.MasterPage.JavaScriptAlert(lReturn.GetErrorMessages(), 0);
                }
            }
        }

        protected void grdExternalTranspPassengers_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                System.Data.DataRowView rowView = (System.Data.DataRowView)e.Row.DataItem;
                // The fourth cell's text is reformatted with thousand grouping, so 12345 becomes
                // "12,345" with the current culture's separator and 0 stays "0". Text that does
                // not parse as a decimal makes Convert.ToDecimal throw.
                e.Row.Cells[3].Text = String.Format("{0:##,##0}", Convert.ToDecimal(e.Row.Cells[3].Text));

                ImageButton imbDelete = (ImageButton)e.Row.FindControl("imbDelete");
                ImageButton imbEdit = (ImageButton)e.Row.FindControl("imbEdit");

                // When the user declines the confirm dialog, it returns false and the delete
                // postback is cancelled.
                imbDelete.OnClientClick = "return confirm('" + GetLocalResourceObject("MessageConfirmDelete").ToString() + "');";

                // The period status in each row decides whether it can be edited. Any status other
                // than InProcess swaps both icons for disabled images and disables both buttons,
                // in line with the form, which offers only InProcess periods.
                if (System.Convert.ToChar(rowView[TableDefinitions.ClrControlTd._CLRC_STATUS.Name].ToString()) != (char)TableDefinitions.ClrControlTd.Status.InProcess)
                {
                    imbDelete.ImageUrl = "~/Images/icon-delete-disabled.gif";
                    imbDelete.Enabled = false;
                    imbEdit.ImageUrl = "~/Images/relat_b_disabled.gif";
                    imbEdit.Enabled = false;
                }
            }
        }

        protected void btnBack_Click(object sender, EventArgs e)
        {
            GoBackPage();
        }

        #endregion

        #region IPaging Members

        /// <summary>
        /// Called through IPaging. It reloads with the pager control's atualpage and the current
        /// filter selections.
        /// </summary>
        public void PopulateSource(CYREVIA.Framework.DataBase.Data.Paging paging)
        {
            Interface_LoadExternalTranspPassengersList(Wuc_Paginacao1.atualpage);
        }

        #endregion
    }
}
