/*
 * Lists export line fare type records in a paged grid, filtered by destination line, origin type,
 * origin line or line group, session entry and exit, external code and status. On the first
 * request the page fills the line and line-group dropdowns from active records and shows page 1.
 * The filter and clear buttons and the paging control all end in Interface_LoadExportLineFareType.
 * That method builds a DataFieldCollection from the current control values and binds the returned
 * table and paging info. Row data binding rewrites the status, origin type, destination and origin
 * cells as display text, and the insert and edit actions redirect to the form page. Errors are
 * shown as JavaScript alerts through the master page.
 */
namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    #region Using

    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using CYREVIA.Framework.DataBase;
    using CYREVIA.Mercury.DataObjects;
    using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
    using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls;

    #endregion

    /// <summary>
    /// Summary description for ExportLineFareTypeList .
    /// </summary>
    public class ExportLineFareTypeList : BaseSeltefenPage, IPaging
    {

        #region Controls

        /// <summary>
        /// Interface_Clear sets this to "T"; nothing else in this class reads or writes it.
        /// </summary>
        protected HtmlInputHidden hidIntegrationOrigDrop;
        protected Button btnInsertPassageType;
        protected HtmlInputRadioButton rbAll;
        protected Label litAll;
        protected HtmlInputRadioButton rbLine;
        protected Label litLine;
        protected HtmlInputRadioButton rbLineGroups;
        protected Label litGroupLine;
        protected Literal litDestinationLine;
        protected DropDownList ddlDestinationLine;
        protected Label lblIntegrationOrig;
        protected DropDownList ddlIntegrationOriginLine;
        protected DropDownList ddlIntegrationOriginLineGroups;
        protected Literal litSessionIn;
        protected TextBox txtSessionIn;
        protected Literal litBilletType;
        protected TextBox txtBilletType;
        protected Literal litSessionOut;
        protected TextBox txtSessionOut;
        protected Literal litStatus;
        protected DropDownList ddlStatus;
        protected Button btnFilter;
        protected Button btnClear;
        protected GridView grdExportLineFareType;
        /// <summary>
        /// Paging control whose atualpage value drives PopulateSource; the loader hides it when a
        /// page returns no rows.
        /// </summary>
        protected uc_Paging Wuc_Paginacao1;
        protected HtmlGenericControl fdsMainForm;

        #endregion

        #region Public Properties

        /// <summary>
        ///  Wrapper for strong-typed access to the Profile
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile
        {
            // Casts the context profile, so a profile object of another type throws
            // InvalidCastException here.
            get { return (System.Web.Profile.DefaultProfile)this.Context.Profile; }
        }

        /// <summary>
        /// Gets reference to the Application object. 
        /// </summary>
        protected System.Web.HttpApplication ApplicationInstance
        {
            get { return this.Context.ApplicationInstance; }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Clear Local Fields
        /// </summary>
        private void Interface_Clear()
        {
            // "-1" is the value of the placeholder item each LoadCombo method puts at index 0, and
            // the loader ignores index 0, so this removes the destination filter.
            this.ddlDestinationLine.SelectedValue = "-1";
            this.ddlIntegrationOriginLineGroups.SelectedValue = "-1";
            this.ddlIntegrationOriginLine.SelectedValue = "-1";
            this.txtSessionIn.Text = string.Empty;
            this.txtBilletType.Text = string.Empty;
            this.txtSessionOut.Text = string.Empty;
            // Resets the status to "A" (active only), not to "T", which the loader reads as no
            // status filter.
            this.ddlStatus.SelectedValue = "A";
            this.hidIntegrationOrigDrop.Value = "T";

            // Checking All makes the loader drop the origin-type filter.
            if (this.rbLine.Checked || this.rbLineGroups.Checked)
            {
                this.rbLine.Checked = false;
                this.rbLineGroups.Checked = false;
                this.rbAll.Checked = true;
            }

            // Reloads from page 1 because the filters have changed.
            this.Interface_LoadExportLineFareType(1);
        }

        /// <summary>
        /// Load the Line Combo values 
        /// </summary>
        private void LoadComboLines()
        {
            try
            {
                // Only lines with status "A" are offered in both line dropdowns.
                DataFieldCollection lLineFields = new DataFieldCollection();
                lLineFields.Add(TableDefinitions.LineMtTd._LM_STATUS, "A");
                OperationResult lLineOpResult = WebAdminExternalInterfaces.LineMT.List(LocalInstance.ConnectionInfo, lLineFields);

                if (lLineOpResult.IsValid)
                {
                    DataTable lListLine = (DataTable)lLineOpResult.ReturnObject;
                    // Both dropdowns get the same rows, but each first gets its own placeholder:
                    // the destination list uses the "All" label and the origin list uses the plain
                    // select label.
                    List<DropDownList> lListDropDownLine = new List<DropDownList>();
                    lListDropDownLine.Add(this.ddlDestinationLine);
                    lListDropDownLine.Add(this.ddlIntegrationOriginLine);

                    this.ddlDestinationLine.Items.Clear();
                    this.ddlDestinationLine.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownListAll").ToString(), "-1"));

                    this.ddlIntegrationOriginLine.Items.Clear();
                    this.ddlIntegrationOriginLine.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));

                    ListItem item;

                    foreach (DropDownList ddlLine in lListDropDownLine)
                    {
                        // Keeps the placeholder if the list is data-bound later; the rows below
                        // are added by hand and stay either way.
                        ddlLine.AppendDataBoundItems = true;
                        foreach (DataRow lRow in lListLine.Rows)
                        {
                            item = new ListItem();
                            // A row with id 12 and short description "Centro" shows as "12 -
                            // Centro", while the value is only "12", which is what the loader puts
                            // into the filter.
                            item.Text = lRow[TableDefinitions.LineMtTd._LM_ID.Name] + " - " + lRow[TableDefinitions.LineMtTd._LM_DESCSHORT.Name];
                            item.Value = lRow[TableDefinitions.LineMtTd._LM_ID.Name].ToString();

                            ddlLine.Items.Add(item);
                        }
                    }
                }
                else
                {
                    ((BaseMaster)this.MasterPage).JavaScriptAlert(lLineOpResult.GetErrorMessages());
                }
            }
            catch (Exception ex)
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message);
            }
        }

        /// <summary>
        /// Load the Line Groups Combo values 
        /// </summary>
        private void LoadComboIntegrationOriginLineGroups()
        {
            try
            {
                DataFieldCollection lLineFields = new DataFieldCollection();
                // Only active line groups (status "A") are loaded.
                lLineFields.Add(TableDefinitions.LineGroupsTd._LG_STATUS, "A");
                OperationResult lLineOpResult = WebAdminExternalInterfaces.LineGroups.List(LocalInstance.ConnectionInfo, lLineFields);

                if (lLineOpResult.IsValid) 
                {
                    DataTable lListLine = (DataTable)lLineOpResult.ReturnObject;

                    this.ddlIntegrationOriginLineGroups.Items.Clear();
                    // Placeholder at index 0 with value "-1", so the loader's SelectedIndex > 0
                    // test skips it.
                    this.ddlIntegrationOriginLineGroups.AppendDataBoundItems = true;
                    this.ddlIntegrationOriginLineGroups.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));

                    ListItem item;
                    foreach (DataRow lRow in lListLine.Rows)
                    {
                        item = new ListItem();
                        // Text is "id - description", and the value is the group id alone.
                        item.Text = lRow[TableDefinitions.LineGroupsTd._LG_ID.Name] + " - " + lRow[TableDefinitions.LineGroupsTd._LG_DESC.Name];
                        item.Value = lRow[TableDefinitions.LineGroupsTd._LG_ID.Name].ToString();
                        this.ddlIntegrationOriginLineGroups.Items.Add(item);
                    }
                }
                else
                {
                    ((BaseMaster)this.MasterPage).JavaScriptAlert(lLineOpResult.GetErrorMessages());
                }
            }
            catch (Exception ex)
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message);
            }
        }

        /// <summary>
        /// Interface_LoadExportLineFareType
        /// </summary>
        /// <param name="pPage"></param>
        private void Interface_LoadExportLineFareType(int pPage)
        {
            // This empty result is replaced by the List call below before it is read.
            OperationResult lOpResult = new OperationResult();
            DataFieldCollection filter = new DataFieldCollection();

            // Index 0 is the placeholder, so only a real line selection adds a filter.
            if (this.ddlDestinationLine.SelectedIndex > 0)
            {
                filter.Add(TableDefinitions.ExportLineFareTypeTd._LM_ID_DEST, this.ddlDestinationLine.SelectedValue);
            }

            // All adds no origin-type filter. Line adds "L", and every other state, including
            // neither radio checked, adds "G".
            if (!this.rbAll.Checked)
            {
                if (this.rbLine.Checked)
                {
                    filter.Add(TableDefinitions.ExportLineFareTypeTd._ELFT_ORIG_TYPE, "L");
                }
                else
                {
                    filter.Add(TableDefinitions.ExportLineFareTypeTd._ELFT_ORIG_TYPE, "G");
                }
            }

            // The origin line and origin group filters do not depend on the radio choice, so both
            // can be added at once.
            if (this.ddlIntegrationOriginLine.SelectedIndex > 0)
            {
                filter.Add(TableDefinitions.ExportLineFareTypeTd._LM_ID_ORIG, this.ddlIntegrationOriginLine.SelectedValue);
            }

            if (this.ddlIntegrationOriginLineGroups.SelectedIndex > 0)
            {
                filter.Add(TableDefinitions.ExportLineFareTypeTd._LG_ID_ORIG, this.ddlIntegrationOriginLineGroups.SelectedValue);
            }

            // Whitespace-only input is skipped, but the value added is the text as typed, not the
            // trimmed text.
            if (!string.IsNullOrEmpty(this.txtSessionIn.Text.Trim()))
            {
                filter.Add(TableDefinitions.ExportLineFareTypeTd._ELFT_DEST_SECENTRY, this.txtSessionIn.Text);
            }

            if (!string.IsNullOrEmpty(this.txtBilletType.Text.Trim()))
            {
                filter.Add(TableDefinitions.ExportLineFareTypeTd._ELFT_EXTCODE, this.txtBilletType.Text);
            }

            if (!string.IsNullOrEmpty(this.txtSessionOut.Text.Trim()))
            {
                filter.Add(TableDefinitions.ExportLineFareTypeTd._ELFT_DEST_SECEXIT, this.txtSessionOut.Text);
            }

            // "T" means any status; any other selected value, such as the default "A", filters on
            // that value.
            if (this.ddlStatus.SelectedValue != "T")
            { 
                filter.Add(TableDefinitions.ExportLineFareTypeTd._ELFT_STATUS, this.ddlStatus.SelectedValue);
            }

            // Passes the requested page number and the configured page size, which Convert.ToInt32
            // parses from settings and throws on when it is not numeric.
            lOpResult = WebAdminExternalInterfaces.ExportLineFareType.List(
                LocalInstance.ConnectionInfo,
                filter,
                pPage,
                Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));

            if (lOpResult.IsValid)
            {
                // ReturnObject is expected to be a Data holding both the page's table and its
                // paging info.
                Data data = (Data)lOpResult.ReturnObject;
                this.grdExportLineFareType.DataSource = data.dataTable;
                this.grdExportLineFareType.DataBind();
                // The paging control is refreshed before it is shown or hidden by row count.
                this.Wuc_Paginacao1.Paging(data.paging);
                this.grdExportLineFareType.Visible = true;
                // The grid stays visible with zero rows; only the pager is hidden.
                this.Wuc_Paginacao1.Visible = data.dataTable.Rows.Count > 0;
            }
            else
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(lOpResult.GetErrorMessages());
            }
        }

        /// <summary>
        /// Load the page
        /// </summary>
        private void Interface_LoadPage()
        {
            try
            {
                //Configura os atributos iniciais das variaves AJAX
                this.HasMaskedInput = true;
                // These flags are set on every request, postback or not, before the header loads.
                this.HasGrid = true;

                //Carrega os dados do cabeçado da pagina web
                base.LoadHeader();

                // Dropdowns and grid are filled only on the first request; on postbacks their
                // contents come back from view state, so the user's selections reach the event
                // handlers.
                if (!Page.IsPostBack)
                {
                    this.Wuc_Paginacao1.Visible = false;
                    this.LoadComboLines();
                    this.LoadComboIntegrationOriginLineGroups();
                    this.Interface_LoadExportLineFareType(1);
                }
            }
            catch (Exception e)
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(e.Message);
            }
        }

        #endregion

        #region Event

        /// <summary>
        /// Handles the Click event of the btnInsertPassageType control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void btnInsertPassageType_click(object sender, EventArgs e)
        {
            // No query string, so the form opens for a new record.
            String lUrl = ((BaseMaster)this.MasterPage).BaseURL + "Seltefen/Admin/ExportLineFareType/ExportLineFareTypeForm.aspx";
            Response.Redirect(lUrl);
        }

        /// <summary>
        /// Handles the Click event of the btnClear control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void btnClear_Click(object sender, EventArgs e)
        {
            this.Interface_Clear();
        }

        /// <summary>
        /// Handles the Click event of the btnFilter control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void btnFilter_Click(object sender, EventArgs e)
        {
            this.Interface_LoadExportLineFareType(1);
        }

        /// <summary>
        /// Handles the RowCommand event of the grdExportLineFareType control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Web.UI.WebControls.GridViewCommandEventArgs"/> instance containing the event data.</param>
        protected void grdExportLineFareType_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // For this command CommandArgument is the index of the row within the grid's current
            // page of rows.
            if (e.CommandName == "Edit")
            {
                int lIndex = Convert.ToInt32(e.CommandArgument);
                GridViewRow row = this.grdExportLineFareType.Rows[lIndex];
                // The row template's hidRowId hidden field holds the record id, which is passed to
                // the form as RowEditId.
                HiddenField hidRowsIndex = (HiddenField)row.FindControl("hidRowId");
                string lUrl = ((BaseMaster)this.MasterPage).BaseURL + "Seltefen/Admin/ExportLineFareType/ExportLineFareTypeForm.aspx?RowEditId=" + hidRowsIndex.Value.ToString();
                Response.Redirect(lUrl);
            }
        }

        /// <summary>
        /// Handles the RowDataBound event of the grdExportLineFareType control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Web.UI.WebControls.GridViewRowEventArgs"/> instance containing the event data.</param>
        protected void grdExportLineFareType_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Header, footer and pager rows have no DataRowView and are skipped.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                DataRowView rowView = (DataRowView)e.Row.DataItem;
                // Cell 6 shows the status; any value other than "A" is shown as inactive.
                if (rowView[TableDefinitions.ExportLineFareTypeTd._ELFT_STATUS.Name].ToString() == "A")
                {
                    e.Row.Cells[6].Text = GetLocalResourceObject("Active").ToString();
                }
                else
                {
                    e.Row.Cells[6].Text = GetLocalResourceObject("Inactive").ToString();
                }
                // Cell 2 shows the origin type; values other than "L" or "G" keep the bound text.
                if (rowView[TableDefinitions.ExportLineFareTypeTd._ELFT_ORIG_TYPE.Name].ToString() == "L")
                {
                    e.Row.Cells[2].Text = GetLocalResourceObject("Line").ToString();
                }
                else
                    if (rowView[TableDefinitions.ExportLineFareTypeTd._ELFT_ORIG_TYPE.Name].ToString() == "G")
                {
                    e.Row.Cells[2].Text = GetLocalResourceObject("LineGroups").ToString();
                }

                // Cell 0 combines the destination id with the short line description, so the list
                // result must carry the LineMt description column.
                e.Row.Cells[0].Text = rowView[TableDefinitions.ExportLineFareTypeTd._LM_ID_DEST.Name] + " - " +
                    rowView[TableDefinitions.LineMtTd._LM_DESCSHORT.Name];

                // A DBNull field gives an empty string from ToString, so cell 1 keeps its bound
                // text unless both the origin id and the description are present.
                if (!string.IsNullOrEmpty(rowView[TableDefinitions.ExportLineFareTypeTd._ELFT_ORIG_ID.Name].ToString()) &&
                    !string.IsNullOrEmpty(rowView[TableDefinitions.ExportLineFareTypeTd._ELFT_ORIG_DESC.Name].ToString()))
                {
                    e.Row.Cells[1].Text = rowView[TableDefinitions.ExportLineFareTypeTd._ELFT_ORIG_ID.Name] + " - " +
                        rowView[TableDefinitions.ExportLineFareTypeTd._ELFT_ORIG_DESC.Name];
                }
            }
        }


        /// <summary>
        /// Runs on every request and delegates all setup to Interface_LoadPage.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            this.Interface_LoadPage();
        }

        #endregion

        #region Interface IPaging Members

        /// <summary>
        /// Paging callback that ignores its argument. It reloads the page number held by the paging
        /// control, using whatever filter values the controls hold now.
        /// </summary>
        public void PopulateSource(Data.Paging paging)
        {
            this.Interface_LoadExportLineFareType(this.Wuc_Paginacao1.atualpage);
        }

        #endregion
    }
}
