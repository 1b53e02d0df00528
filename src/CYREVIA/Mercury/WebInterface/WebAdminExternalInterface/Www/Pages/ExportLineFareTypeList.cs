/*
 * Lists export line fare type records in a paged, filterable grid for a Web Forms admin screen. On
 * the first request it fills the line and line-group drop-downs from active records and shows page
 * 1. Later postbacks go through the event handlers: Filter and Clear reload page 1, and the paging
 * user control calls back through PopulateSource with its current page. Each load rebuilds the
 * query from the posted control values, so the drop-downs must already hold their placeholder
 * items at index 0. Grid rows get translated status and origin-type labels, and the Edit command
 * opens the edit form for the chosen row.
 */
namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages {
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Security;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using CYREVIA;
    using CYREVIA.Framework.DataBase;
    using CYREVIA.Mercury.DataObjects;
    using CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;
    using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;
    using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls;
    using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
    using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;
    
    
    /// <summary>
    /// Implements IPaging so the paging user control can ask the page to reload a page of data. The
    /// page keeps no filter state of its own; the form controls hold it across postbacks.
    /// </summary>
    public class ExportLineFareTypeList : BaseSeltefenPage, System.Web.SessionState.IRequiresSessionState, CYREVIA.Framework.DataBase.IPaging {
        
        /// <summary>
        /// Set to "T" by Interface_Clear; no other shown code reads it.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hidIntegrationOrigDrop;
        
        protected System.Web.UI.WebControls.Button btnInsertPassageType;
        
        protected System.Web.UI.HtmlControls.HtmlInputRadioButton rbAll;
        
        protected System.Web.UI.WebControls.Label litAll;
        
        protected System.Web.UI.HtmlControls.HtmlInputRadioButton rbLine;
        
        protected System.Web.UI.WebControls.Label litLine;
        
        protected System.Web.UI.HtmlControls.HtmlInputRadioButton rbLineGroups;
        
        protected System.Web.UI.WebControls.Label litGroupLine;
        
        protected System.Web.UI.WebControls.Literal litDestinationLine;
        
        protected System.Web.UI.WebControls.DropDownList ddlDestinationLine;
        
        protected System.Web.UI.WebControls.Label lblIntegrationOrig;
        
        protected System.Web.UI.WebControls.DropDownList ddlIntegrationOriginLine;
        
        protected System.Web.UI.WebControls.DropDownList ddlIntegrationOriginLineGroups;
        
        protected System.Web.UI.WebControls.Literal litSessionIn;
        
        protected System.Web.UI.WebControls.TextBox txtSessionIn;
        
        protected System.Web.UI.WebControls.Literal litBilletType;
        
        protected System.Web.UI.WebControls.TextBox txtBilletType;
        
        protected System.Web.UI.WebControls.Literal litSessionOut;
        
        protected System.Web.UI.WebControls.TextBox txtSessionOut;
        
        protected System.Web.UI.WebControls.Literal litStatus;
        
        protected System.Web.UI.WebControls.DropDownList ddlStatus;
        
        protected System.Web.UI.WebControls.Button btnFilter;
        
        protected System.Web.UI.WebControls.Button btnClear;
        
        protected System.Web.UI.WebControls.GridView grdExportLineFareType;
        
        /// <summary>
        /// Gets the paging data after each successful load and supplies the current page number to
        /// PopulateSource. It is hidden when a load returns no rows.
        /// </summary>
        protected CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls.uc_Paging Wuc_Paginacao1;
        
        protected System.Web.UI.HtmlControls.HtmlGenericControl fdsMainForm;
        
        /// <summary>
        /// Hides the base Profile and casts the context profile to DefaultProfile.
        /// </summary>
        protected new System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        protected System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }
        
        /// <summary>
        /// Puts every filter back to its no-filter value and then shows page 1. The value "-1"
        /// selects the placeholder item that the combo loaders add at index 0. Status goes to "A",
        /// so a cleared screen shows only active records, not all of them.
        /// </summary>
        private void Interface_Clear() {
            this.ddlDestinationLine.SelectedValue = "-1";
            this.ddlIntegrationOriginLineGroups.SelectedValue = "-1";
            this.ddlIntegrationOriginLine.SelectedValue = "-1";
            this.txtSessionIn.Text = string.Empty;
            this.txtBilletType.Text = string.Empty;
            this.txtSessionOut.Text = string.Empty;
            this.ddlStatus.SelectedValue = "A";
            this.hidIntegrationOrigDrop.Value = "T";
            // The radio buttons are only reset when Line or Line Groups is selected, and rbAll
            // always ends up checked.
            if ((this.rbLine.Checked || this.rbLineGroups.Checked)) {
                this.rbLine.Checked = false;
                this.rbLineGroups.Checked = false;
                this.rbAll.Checked = true;
            }
            // Reloads so the grid matches the cleared controls at once, without a separate Filter
            // click.
            this.Interface_LoadExportLineFareType(1);
        }
        
        /// <summary>
        /// Runs one query for active lines and uses it to fill both the destination and
        /// integration-origin drop-downs. Each item shows "ID - short description" and has the ID
        /// as its value; for example, ID 12 with description North becomes the text "12 - North"
        /// and the value "12". A failed result or an exception is shown as a browser alert and is
        /// not rethrown.
        /// </summary>
        private void LoadComboLines() {
            try {
                OperationResult result;
                List<DropDownList> dropList;
                DataFieldCollection dataFieldList = new DataFieldCollection();
                dataFieldList.Add(TableDefinitions.LineMtTd._LM_STATUS, "A");
                result = LineMT.List(LocalInstance.ConnectionInfo, dataFieldList);
                if (result.IsValid) {
                    DataTable dataTable = ((DataTable)(result.ReturnObject));
                    dropList = new List<DropDownList>();
                    dropList.Add(ddlDestinationLine);
                    dropList.Add(ddlIntegrationOriginLine);
                    // The placeholders differ: destination offers an "all" text and origin offers
                    // a "select" text, but both use "-1" so the loader can skip index 0.
                    ddlDestinationLine.Items.Clear();
                    ddlDestinationLine.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownListAll").ToString(), "-1"));
                    ddlIntegrationOriginLine.Items.Clear();
                    ddlIntegrationOriginLine.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
                    foreach (DropDownList dropDownList in dropList) {
                        // Keeps the placeholder if the list is later data-bound, because bound
                        // items are appended instead of replacing it.
                        dropDownList.AppendDataBoundItems = true;
                        foreach (DataRow dtRow in dataTable.Rows) {
                            ListItem lstItem = new ListItem();
                            lstItem.Text = (dtRow[TableDefinitions.LineMtTd._LM_ID.Name] + (" - " + dtRow[TableDefinitions.LineMtTd._LM_DESCSHORT.Name]));
                            lstItem.Value = Convert.ToString(dtRow[TableDefinitions.LineMtTd._LM_ID.Name]);
                            dropDownList.Items.Add(lstItem);
                        }
                    }
                }
                else {
                    this.MasterPage.JavaScriptAlert(result.GetErrorMessages());
                }
            }
            catch (Exception ex) {
                this.MasterPage.JavaScriptAlert(ex.Message);
            }
        }
        
        /// <summary>
        /// Fills the origin line-group drop-down from active line groups in the same "ID -
        /// description" format, with a "-1" placeholder first. Errors are shown as alerts just as
        /// in LoadComboLines.
        /// </summary>
        private void LoadComboIntegrationOriginLineGroups() {
            try {
                OperationResult result;
                DataFieldCollection dataFieldList = new DataFieldCollection();
                dataFieldList.Add(TableDefinitions.LineGroupsTd._LG_STATUS, "A");
                result = LineGroups.List(LocalInstance.ConnectionInfo, dataFieldList);
                if (result.IsValid) {
                    DataTable dataTable = ((DataTable)(result.ReturnObject));
                    ddlIntegrationOriginLineGroups.Items.Clear();
                    ddlIntegrationOriginLineGroups.AppendDataBoundItems = true;
                    ddlIntegrationOriginLineGroups.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
                    foreach (DataRow dtRow in dataTable.Rows) {
                        ListItem lstItem = new ListItem();
                        lstItem.Text = (dtRow[TableDefinitions.LineGroupsTd._LG_ID.Name] + (" - " + dtRow[TableDefinitions.LineGroupsTd._LG_DESC.Name]));
                        lstItem.Value = Convert.ToString(dtRow[TableDefinitions.LineGroupsTd._LG_ID.Name]);
                        ddlIntegrationOriginLineGroups.Items.Add(lstItem);
                    }
                }
                else {
                    this.MasterPage.JavaScriptAlert(result.GetErrorMessages());
                }
            }
            catch (Exception ex) {
                this.MasterPage.JavaScriptAlert(ex.Message);
            }
        }
        
        /// <summary>
        /// Builds a field filter from the current control values and asks ExportLineFareType.List
        /// for one page of rows. A condition is added only when its control holds something other
        /// than its no-filter value.
        /// </summary>
        private void Interface_LoadExportLineFareType(int pPage) {
            OperationResult opResult = new OperationResult();
            DataFieldCollection fields = new DataFieldCollection();
            // SelectedIndex > 0 skips the placeholder at index 0, so that item never becomes a
            // filter.
            if ((this.ddlDestinationLine.SelectedIndex > 0)) {
                fields.Add(TableDefinitions.ExportLineFareTypeTd._LM_ID_DEST, this.ddlDestinationLine.SelectedValue);
            }
            // With rbAll checked, no origin type is filtered. Otherwise "L" is used for Line; any
            // other case, meaning Line Groups, uses "G".
            if ((this.rbAll.Checked == false)) {
                if ((this.rbLine.Checked == true)) {
                    fields.Add(TableDefinitions.ExportLineFareTypeTd._ELFT_ORIG_TYPE, "L");
                }
                else {
                    fields.Add(TableDefinitions.ExportLineFareTypeTd._ELFT_ORIG_TYPE, "G");
                }
            }
            if ((this.ddlIntegrationOriginLine.SelectedIndex > 0)) {
                fields.Add(TableDefinitions.ExportLineFareTypeTd._LM_ID_ORIG, this.ddlIntegrationOriginLine.SelectedValue);
            }
            if ((this.ddlIntegrationOriginLineGroups.SelectedIndex > 0)) {
                fields.Add(TableDefinitions.ExportLineFareTypeTd._LG_ID_ORIG, this.ddlIntegrationOriginLineGroups.SelectedValue);
            }
            // Whitespace-only input is treated as empty, but a non-empty value is sent without
            // being trimmed.
            if ((string.IsNullOrEmpty(this.txtSessionIn.Text.Trim()) == false)) {
                fields.Add(TableDefinitions.ExportLineFareTypeTd._ELFT_DEST_SECENTRY, this.txtSessionIn.Text);
            }
            if ((string.IsNullOrEmpty(this.txtBilletType.Text.Trim()) == false)) {
                fields.Add(TableDefinitions.ExportLineFareTypeTd._ELFT_EXTCODE, this.txtBilletType.Text);
            }
            if ((string.IsNullOrEmpty(this.txtSessionOut.Text.Trim()) == false)) {
                fields.Add(TableDefinitions.ExportLineFareTypeTd._ELFT_DEST_SECEXIT, this.txtSessionOut.Text);
            }
            // Status "T" means no status filter; any other selected value, such as "A", is sent as
            // given.
            if ((this.ddlStatus.SelectedValue != "T")) {
                fields.Add(TableDefinitions.ExportLineFareTypeTd._ELFT_STATUS, this.ddlStatus.SelectedValue);
            }
            // Callers pass 1 for the first page. The page size comes from the validated settings
            // and is converted to an int, so a non-numeric setting would throw here.
            opResult = ExportLineFareType.List(LocalInstance.ConnectionInfo, fields, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));
            if (opResult.IsValid) {
                CYREVIA.Framework.DataBase.Data dataResult = ((CYREVIA.Framework.DataBase.Data)(opResult.ReturnObject));
                this.grdExportLineFareType.DataSource = dataResult.dataTable;
                this.grdExportLineFareType.DataBind();
                // Passes the paging data to the user control so it can draw its page links;
                // PopulateSource later reads the page it records.
                this.Wuc_Paginacao1.Paging(dataResult.paging);
                this.grdExportLineFareType.Visible = true;
                // Hides the pager when the current page has no rows, for example when the filter
                // matches nothing.
                Wuc_Paginacao1.Visible = (dataResult.dataTable.Rows.Count > 0);
            }
            else {
                this.MasterPage.JavaScriptAlert(opResult.GetErrorMessages());
            }
        }
        
        /// <summary>
        /// Sets the base-page flags and loads the header on every request. The combo loading and
        /// the first grid load run only on the initial GET, because postbacks depend on view state
        /// for the drop-down items and on the event handlers for reloading.
        /// </summary>
        private void Interface_LoadPage() {
            try {
                // These flags are set before LoadHeader is called.
                base.HasMaskedInput = true;
                base.HasGrid = true;
                base.LoadHeader();
                if ((this.Page.IsPostBack == false)) {
                    Wuc_Paginacao1.Visible = false;
                    this.LoadComboLines();
                    this.LoadComboIntegrationOriginLineGroups();
                    this.Interface_LoadExportLineFareType(1);
                }
            }
            catch (Exception ex) {
                this.MasterPage.JavaScriptAlert(ex.Message);
            }
        }
        
        /// <summary>
        /// Opens the form with no RowEditId, which the form receives for a new record.
        /// </summary>
        protected void btnInsertPassageType_click(object sender, System.EventArgs e) {
            string urlRedirect = (this.MasterPage.BaseURL + "Seltefen/Admin/ExportLineFareType/ExportLineFareTypeForm.aspx");
            Response.Redirect(urlRedirect);
        }
        
        protected void btnClear_Click(object sender, System.EventArgs e) {
            Interface_Clear();
        }
        
        protected void btnFilter_Click(object sender, System.EventArgs e) {
            Interface_LoadExportLineFareType(1);
        }
        
        /// <summary>
        /// Handles only the "Edit" command. CommandArgument is read as an index into the Rows of
        /// the grid's current page. The record id comes from the hidRowId hidden field in that row
        /// and is passed as the RowEditId query value.
        /// </summary>
        protected void grdExportLineFareType_RowCommand(object sender, System.Web.UI.WebControls.GridViewCommandEventArgs e) {
            if ((e.CommandName == "Edit")) {
                string urlRedirect;
                int index = Convert.ToInt32(e.CommandArgument);
                GridViewRow rowSelect = this.grdExportLineFareType.Rows[index];
                HiddenField hidRowId = ((HiddenField)(rowSelect.FindControl("hidRowId")));
                urlRedirect = (this.MasterPage.BaseURL + ("Seltefen/Admin/ExportLineFareType/ExportLineFareTypeForm.aspx?RowEditId=" + hidRowId.Value.ToString()));
                Response.Redirect(urlRedirect);
            }
        }
        
        /// <summary>
        /// Turns stored codes into display text for each data row, using fixed cell positions: 0
        /// destination, 1 origin, 2 origin type, 6 status. Any status other than "A" is shown as
        /// Inactive. An origin type other than "L" or "G" keeps whatever text the cell already had.
        /// </summary>
        protected void grdExportLineFareType_RowDataBound(object sender, System.Web.UI.WebControls.GridViewRowEventArgs e) {
            if ((e.Row.RowType == System.Web.UI.WebControls.DataControlRowType.DataRow)) {
                DataRowView rowSelect = ((DataRowView)(e.Row.DataItem));
                if ((rowSelect[TableDefinitions.ExportLineFareTypeTd._ELFT_STATUS.Name].ToString() == "A")) {
                    e.Row.Cells[6].Text = GetLocalResourceObject("Active").ToString();
                }
                else {
                    e.Row.Cells[6].Text = GetLocalResourceObject("Inactive").ToString();
                }
                if ((rowSelect[TableDefinitions.ExportLineFareTypeTd._ELFT_ORIG_TYPE.Name].ToString() == "L")) {
                    e.Row.Cells[2].Text = GetLocalResourceObject("Line").ToString();
                }
                else {
                    if ((rowSelect[TableDefinitions.ExportLineFareTypeTd._ELFT_ORIG_TYPE.Name].ToString() == "G")) {
                        e.Row.Cells[2].Text = GetLocalResourceObject("LineGroups").ToString();
                    }
                }
                // Joins the destination line id with the line's short description column from the
                // same result row, such as "12 - North".
                e.Row.Cells[0].Text = (rowSelect[TableDefinitions.ExportLineFareTypeTd._LM_ID_DEST.Name] + (" - " + rowSelect[TableDefinitions.LineMtTd._LM_DESCSHORT.Name]));
                // Cell 1 is overwritten only when both the origin id and the origin description
                // are non-empty. A null database value becomes an empty string through ToString,
                // so such rows keep their bound text.
                if (((string.IsNullOrEmpty(rowSelect[TableDefinitions.ExportLineFareTypeTd._ELFT_ORIG_ID.Name].ToString()) || string.IsNullOrEmpty(rowSelect[TableDefinitions.ExportLineFareTypeTd._ELFT_ORIG_DESC.Name].ToString())) == false)) {
                    e.Row.Cells[1].Text = (rowSelect[TableDefinitions.ExportLineFareTypeTd._ELFT_ORIG_ID.Name] + (" - " + rowSelect[TableDefinitions.ExportLineFareTypeTd._ELFT_ORIG_DESC.Name]));
                }
            }
        }
        
        /// <summary>
        /// Every request goes through Interface_LoadPage; the IsPostBack split happens there.
        /// </summary>
        protected void Page_Load(object sender, System.EventArgs e) {
            this.Interface_LoadPage();
        }
        
        /// <summary>
        /// IPaging callback from the paging control. It ignores the paging argument and reloads
        /// using the control's atualpage with the current filter controls.
        /// </summary>
        public void PopulateSource(CYREVIA.Framework.DataBase.Data.Paging paging) {
            this.Interface_LoadExportLineFareType(Wuc_Paginacao1.atualpage);
        }
    }
}
