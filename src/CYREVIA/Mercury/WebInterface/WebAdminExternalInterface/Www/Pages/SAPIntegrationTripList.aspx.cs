/*
 * Shows trip records under user-chosen filters, in either an analytic or a synthetic layout, with
 * paging, footer totals and Excel export. Page_Load runs Interface_LoadPage on every request: it
 * fills the company list on the first load only, then hides both export buttons and both pagers.
 * The filter button goes through Interface_LoadList, which starts the chosen layout at page 1.
 * Each list loader reads the filter boxes, queries SAPIntegration, prefixes ZZIDSERV values using
 * a resource mapping, binds a grid and writes its footer totals. The export variants repeat the
 * query with page 1 and size -1 and pass a separate export grid to DataGridExcelExporter.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls;
using CYREVIA.Mercury.Library;
using CYREVIA.Mercury.Library.Class;
using CYREVIA.Framework.DataBase;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;
using TransportProviders = CYREVIA.Mercury.DataObjects.TransportProviders;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    /// <summary>
    /// Implements IPaging, whose member PopulateSource is called when a pager changes page, and
    /// IRequiresSessionState so the page has read-write session access during the request.
    /// </summary>
    public class SAPIntegrationTripList : BaseSeltefenPage, IPaging, System.Web.SessionState.IRequiresSessionState
    {
        #region CONTROLS

        protected Literal litId;
        protected TextBox txtIdValue;
        protected Literal litDateProcInit;
        protected TextBox txtDateProcInit;
        protected Literal litDateProcEnd;
        protected TextBox txtDateProcEnd;
        protected Literal litDateVincInit;
        protected TextBox txtDateVincInit;
        protected Literal litDateVincEnd;
        protected TextBox txtDateVincEnd;
        protected Literal litCompany;
        protected DropDownList ddlCompanyValue;
        protected Literal litVehicle;
        protected TextBox txtVehicleValue;
        protected Literal litFile;
        protected TextBox txtFile;
        /// <summary>
        /// Interface_LoadList tests the analytic button first, so the analytic layout wins if both
        /// buttons report checked; if neither is checked, no list is loaded.
        /// </summary>
        protected RadioButton rbtOpcaoAnalitic;
        protected RadioButton rbtOpcaoSintetic;
        protected Button btnFilter;
        protected Button btnBack;
        protected Button btnExportAnalitic;
        /// <summary>
        /// The on-screen analytic grid; it shows one page of rows and pairs with Wuc_Paginacao1.
        /// </summary>
        protected GridView grdSAPIntegrationDetailsAnalitic;
        /// <summary>
        /// A second analytic grid bound only by the export path, so the export can hold every row
        /// without disturbing the paged grid.
        /// </summary>
        protected GridView grdSAPIntegrationDetailsAnaliticExport;
        /// <summary>
        /// The pager for the analytic grid; its atualpage is the page number passed to
        /// Interface_LoadListAnalitic.
        /// </summary>
        protected uc_Paging Wuc_Paginacao1;
        protected Button btnExportSintetic;
        protected GridView grdSAPIntegrationDetailsSintetic;
        /// <summary>
        /// The synthetic counterpart of the export grid, bound only in Export_LoadListSintetic.
        /// </summary>
        protected GridView grdSAPIntegrationDetailsSinteticExport;
        /// <summary>
        /// The pager for the synthetic grid; its atualpage feeds Interface_LoadListSintetic.
        /// </summary>
        protected uc_Paging Wuc_Paginacao2;
        protected HtmlGenericControl fdsFilterArea;

        #endregion

        #region PUBLIC PROPERTIES [PAGE]

        /// <summary>
        /// Casts the request's profile to DefaultProfile; the cast throws InvalidCastException if
        /// the configured profile is of another type.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return (System.Web.Profile.DefaultProfile)this.Context.Profile;
            }
        }

        /// <summary>
        /// Returns the HttpApplication that is serving the current request.
        /// </summary>
        protected System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return this.Context.ApplicationInstance;
            }
        }
        #endregion

        #region PRIVATE METHODS

        /// <summary>
        /// Called on every request from Interface_LoadPage, after the base header has been loaded
        /// and before the company list is filled.
        /// </summary>
        private void ApplyPermissions()
        {

        }

        /// <summary>
        /// Runs when the filter is applied. It loads only the layout chosen by the radio buttons
        /// and shows that layout's grid, pager and export button while hiding the other layout's.
        /// </summary>
        private void Interface_LoadList()
        {
            if (rbtOpcaoAnalitic.Checked)
            {
                // Resets to the first page so that a new filter never asks for a page number left
                // over from an earlier, larger result.
                this.Wuc_Paginacao1.atualpage = 1;
                this.Interface_LoadListAnalitic(Wuc_Paginacao1.atualpage);
                this.grdSAPIntegrationDetailsAnalitic.Visible = true;
                this.Wuc_Paginacao1.Visible = true;
                this.grdSAPIntegrationDetailsSintetic.Visible = false;
                this.Wuc_Paginacao2.Visible = false;
                this.btnExportAnalitic.Visible = true;
                this.btnExportSintetic.Visible = false;
            }
            else if (rbtOpcaoSintetic.Checked)
            {
                this.Wuc_Paginacao2.atualpage = 1;
                this.Interface_LoadListSintetic(Wuc_Paginacao2.atualpage);
                this.grdSAPIntegrationDetailsSintetic.Visible = true;
                this.Wuc_Paginacao2.Visible = true;
                this.grdSAPIntegrationDetailsAnalitic.Visible = false;
                this.Wuc_Paginacao1.Visible = false;
                this.btnExportSintetic.Visible = true;
                this.btnExportAnalitic.Visible = false;
            }
        }

        /// <summary>
        /// Builds the filter set from the page's inputs, asks ListDetailsTripAnalitic for one page
        /// of rows, and binds them. A box whose trimmed text is empty adds no filter, but a
        /// non-empty value is passed as typed, without trimming.
        /// </summary>
        private void Interface_LoadListAnalitic(int pPage)
        {
            OperationResult result;
            DataFieldCollection _parameters = new DataFieldCollection();
            Data resultData;
            int pageSize = 0;

            try
            {
                if (!string.IsNullOrEmpty(this.txtDateProcInit.Text.Trim()))
                    _parameters.Add(TableDefinitions.UsageDataFileTd._UDF_RECEIVEDATE_START, txtDateProcInit.Text);
                if (!string.IsNullOrEmpty(this.txtDateProcEnd.Text.Trim()))
                    _parameters.Add(TableDefinitions.UsageDataFileTd._UDF_RECEIVEDATE_END, txtDateProcEnd.Text + " 23:59:59");

                if (!string.IsNullOrEmpty(this.txtDateVincInit.Text.Trim()))
                    _parameters.Add(TableDefinitions.UsageDataServiceTd._UDS_STADATE_VINC_COB_START, txtDateVincInit.Text);
                if (!string.IsNullOrEmpty(this.txtDateVincEnd.Text.Trim()))
                    _parameters.Add(TableDefinitions.UsageDataServiceTd._UDS_STADATE_VINC_COB_END, txtDateVincEnd.Text + " 23:59:59");

                if (!string.IsNullOrEmpty(this.ddlCompanyValue.Text.Trim()))
                    _parameters.Add(TableDefinitions.UsageDataFileTd._TP_ID, ddlCompanyValue.Text);
                else
                {
                    string filterTripListTpId = Settings.ReturnSPValue("TRIPFILTERTPID", "VTWEB");
                    if (!string.IsNullOrEmpty(filterTripListTpId))
                        _parameters.Add(TableDefinitions.UsageDataFileTd._TP_ID, filterTripListTpId);
                }

                if (!string.IsNullOrEmpty(this.txtVehicleValue.Text.Trim()))
                    _parameters.Add(TableDefinitions.UsageDataFileTd._VEH_ID, txtVehicleValue.Text);

                if (!string.IsNullOrEmpty(this.txtIdValue.Text.Trim()))
                    _parameters.Add(TableDefinitions.UsageDataTripMtTd._UDTM_ID, txtIdValue.Text);

                if (!string.IsNullOrEmpty(txtFile.Text.Trim()))
                    _parameters.Add(TableDefinitions.UsageDataFileTd._UDF_FILENAME, txtFile.Text);

                // The page size comes from the PAGESIZEQTY resource when it is present and
                // non-empty, otherwise from the validated settings; non-numeric text makes
                // Convert.ToInt32 throw, which lands in the catch below.
                if (this.GetLocalResourceObject("PAGESIZEQTY") != null && !string.IsNullOrEmpty(this.GetLocalResourceObject("PAGESIZEQTY").ToString()))
                    pageSize = Convert.ToInt32(this.GetLocalResourceObject("PAGESIZEQTY").ToString());
                else
                    pageSize = Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize);

                result = SAPIntegration.ListDetailsTripAnalitic(LocalInstance.ConnectionInfo, _parameters, pPage, pageSize);
                if (result.IsValid)
                {
                    resultData = (Data)result.ReturnObject;
                    // The ZZIDSERV prefixing is done before binding so the grid shows the
                    // rewritten values; the table is freshly queried each time, so a prefix is
                    // never applied twice.
                    ReplaceZZIDSERVByTP_ID(resultData.dataTable);

                    this.grdSAPIntegrationDetailsAnalitic.DataSource = resultData.dataTable;
                    this.grdSAPIntegrationDetailsAnalitic.DataBind();
                    // Totals are written after DataBind because the grid's footer row only exists
                    // once the grid has been bound.
                    this.LoadAnaliticFooter(grdSAPIntegrationDetailsAnalitic, resultData.dataTable);

                    this.Wuc_Paginacao1.Paging(resultData.paging);
                    // The pager is hidden for an empty result, and also when the analytic layout
                    // is not selected. This matters when PopulateSource loads both layouts at
                    // once.
                    this.Wuc_Paginacao1.Visible = ((resultData.dataTable.Rows.Count > 0) && rbtOpcaoAnalitic.Checked);
                }
                else
                    this.MasterPage.JavaScriptAlert(global::Extensions.GetErrorMessages(result), BaseMaster.JavaScriptAlertType.Error);
            }
            catch (Exception ex)
            {
                // Any exception, including a bad page size or a failed cast of the result, is
                // shown to the user as a JavaScript error alert and does not escalate into an
                // error page.
                this.MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Uses the same filters as Interface_LoadListAnalitic, but passes page 1 and size -1
        /// instead of the pager's values and skips the page-size lookup. It then binds, totals and
        /// exports the separate export grid.
        /// </summary>
        private void Export_LoadListAnalitic()
        {
            OperationResult result;
            DataFieldCollection _parameters = new DataFieldCollection();
            try
            {
                if (!string.IsNullOrEmpty(this.txtDateProcInit.Text.Trim()))
                    _parameters.Add(TableDefinitions.UsageDataFileTd._UDF_RECEIVEDATE_START, txtDateProcInit.Text);
                if (!string.IsNullOrEmpty(this.txtDateProcEnd.Text.Trim()))
                    _parameters.Add(TableDefinitions.UsageDataFileTd._UDF_RECEIVEDATE_END, txtDateProcEnd.Text + " 23:59:59");

                if (!string.IsNullOrEmpty(this.txtDateVincInit.Text.Trim()))
                    _parameters.Add(TableDefinitions.UsageDataServiceTd._UDS_STADATE_VINC_COB_START, txtDateVincInit.Text);
                if (!string.IsNullOrEmpty(this.txtDateVincEnd.Text.Trim()))
                    _parameters.Add(TableDefinitions.UsageDataServiceTd._UDS_STADATE_VINC_COB_END, txtDateVincEnd.Text + " 23:59:59");

                if (!string.IsNullOrEmpty(this.ddlCompanyValue.Text.Trim()))
                    _parameters.Add(TableDefinitions.UsageDataFileTd._TP_ID, ddlCompanyValue.Text);
                else
                {
                    string filterTripListTpId = Settings.ReturnSPValue("TRIPFILTERTPID", "VTWEB");
                    if (!string.IsNullOrEmpty(filterTripListTpId))
                        _parameters.Add(TableDefinitions.UsageDataFileTd._TP_ID, filterTripListTpId);
                }

                if (!string.IsNullOrEmpty(this.txtVehicleValue.Text.Trim()))
                    _parameters.Add(TableDefinitions.UsageDataFileTd._VEH_ID, txtVehicleValue.Text);

                if (!string.IsNullOrEmpty(this.txtFile.Text.Trim()))
                    _parameters.Add(TableDefinitions.UsageDataFileTd._UDF_FILENAME, txtFile.Text);

                if (!string.IsNullOrEmpty(this.txtIdValue.Text.Trim()))
                    _parameters.Add(TableDefinitions.UsageDataTripMtTd._UDTM_ID, txtIdValue.Text);

                result = SAPIntegration.ListDetailsTripAnalitic(LocalInstance.ConnectionInfo, _parameters, 1, -1);
                if (result.IsValid)
                {
                    Data resultData;
                    resultData = (Data)result.ReturnObject;
                    ReplaceZZIDSERVByTP_ID(resultData.dataTable);
                    this.grdSAPIntegrationDetailsAnaliticExport.DataSource = resultData.dataTable;
                    this.grdSAPIntegrationDetailsAnaliticExport.DataBind();
                    this.LoadAnaliticFooter(grdSAPIntegrationDetailsAnaliticExport, resultData.dataTable);

                    // The exporter is built on the export grid only after its footer has been
                    // filled, so the grid it receives already holds the totals row.
                    DataGridExcelExporter exporter = new DataGridExcelExporter(grdSAPIntegrationDetailsAnaliticExport);
                    exporter.Export(this.GenerateExportFilenameAnalitic());
                }
                else
                    this.MasterPage.JavaScriptAlert(global::Extensions.GetErrorMessages(result), BaseMaster.JavaScriptAlertType.Error);
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Mirrors Interface_LoadListAnalitic, but calls ListDetailsTripSintetic, writes the
        /// synthetic footer and drives Wuc_Paginacao2.
        /// </summary>
        private void Interface_LoadListSintetic(int pPage)
        {
            OperationResult result;
            DataFieldCollection _parameters = new DataFieldCollection();
            Data resultData;
            int pageSize = 0;

            try
            {
                if (!string.IsNullOrEmpty(this.txtDateProcInit.Text.Trim()))
                    _parameters.Add(TableDefinitions.UsageDataFileTd._UDF_RECEIVEDATE_START, txtDateProcInit.Text);
                if (!string.IsNullOrEmpty(this.txtDateProcEnd.Text.Trim()))
                    _parameters.Add(TableDefinitions.UsageDataFileTd._UDF_RECEIVEDATE_END, txtDateProcEnd.Text + " 23:59:59");

                if (!string.IsNullOrEmpty(this.txtDateVincInit.Text.Trim()))
                    _parameters.Add(TableDefinitions.UsageDataServiceTd._UDS_STADATE_VINC_COB_START, txtDateVincInit.Text);
                if (!string.IsNullOrEmpty(this.txtDateVincEnd.Text.Trim()))
                    _parameters.Add(TableDefinitions.UsageDataServiceTd._UDS_STADATE_VINC_COB_END, txtDateVincEnd.Text + " 23:59:59");

                if (!string.IsNullOrEmpty(this.ddlCompanyValue.Text.Trim()))
                    _parameters.Add(TableDefinitions.UsageDataFileTd._TP_ID, ddlCompanyValue.Text);
                else
                {
                    string filterTripListTpId = Settings.ReturnSPValue("TRIPFILTERTPID", "VTWEB");
                    if (!string.IsNullOrEmpty(filterTripListTpId))
                        _parameters.Add(TableDefinitions.UsageDataFileTd._TP_ID, filterTripListTpId);
                }

                if (!string.IsNullOrEmpty(this.txtVehicleValue.Text.Trim()))
                    _parameters.Add(TableDefinitions.UsageDataFileTd._VEH_ID, txtVehicleValue.Text);

                if (!string.IsNullOrEmpty(this.txtIdValue.Text.Trim()))
                    _parameters.Add(TableDefinitions.UsageDataTripMtTd._UDTM_ID, txtIdValue.Text);

                if (!string.IsNullOrEmpty(txtFile.Text.Trim()))
                    _parameters.Add(TableDefinitions.UsageDataFileTd._UDF_FILENAME, txtFile.Text);

                if (this.GetLocalResourceObject("PAGESIZEQTY") != null && !string.IsNullOrEmpty(this.GetLocalResourceObject("PAGESIZEQTY").ToString()))
                    pageSize = Convert.ToInt32(this.GetLocalResourceObject("PAGESIZEQTY").ToString());
                else
                    pageSize = Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize);

                result = SAPIntegration.ListDetailsTripSintetic(LocalInstance.ConnectionInfo, _parameters, pPage, pageSize);
                if (result.IsValid)
                {
                    resultData = (Data)result.ReturnObject;
                    ReplaceZZIDSERVByTP_ID(resultData.dataTable);

                    this.grdSAPIntegrationDetailsSintetic.DataSource = resultData.dataTable;
                    this.grdSAPIntegrationDetailsSintetic.DataBind();
                    this.LoadSinteticFooter(grdSAPIntegrationDetailsSintetic, resultData.dataTable);

                    this.Wuc_Paginacao2.Paging(resultData.paging);
                    // As in the analytic loader, this pager stays hidden unless there are rows and
                    // the synthetic layout is selected.
                    this.Wuc_Paginacao2.Visible = ((resultData.dataTable.Rows.Count > 0) && rbtOpcaoSintetic.Checked);
                }
                else
                    this.MasterPage.JavaScriptAlert(global::Extensions.GetErrorMessages(result), BaseMaster.JavaScriptAlertType.Error);
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Mirrors Export_LoadListAnalitic for the synthetic query, exporting
        /// grdSAPIntegrationDetailsSinteticExport under the synthetic file-name pattern.
        /// </summary>
        private void Export_LoadListSintetic()
        {
            OperationResult result;
            DataFieldCollection _parameters = new DataFieldCollection();
            try
            {
                if (!string.IsNullOrEmpty(this.txtDateProcInit.Text.Trim()))
                    _parameters.Add(TableDefinitions.UsageDataFileTd._UDF_RECEIVEDATE_START, txtDateProcInit.Text);
                if (!string.IsNullOrEmpty(this.txtDateProcEnd.Text.Trim()))
                    _parameters.Add(TableDefinitions.UsageDataFileTd._UDF_RECEIVEDATE_END, txtDateProcEnd.Text + " 23:59:59");

                if (!string.IsNullOrEmpty(this.txtDateVincInit.Text.Trim()))
                    _parameters.Add(TableDefinitions.UsageDataServiceTd._UDS_STADATE_VINC_COB_START, txtDateVincInit.Text);
                if (!string.IsNullOrEmpty(this.txtDateVincEnd.Text.Trim()))
                    _parameters.Add(TableDefinitions.UsageDataServiceTd._UDS_STADATE_VINC_COB_END, txtDateVincEnd.Text + " 23:59:59");

                if (!string.IsNullOrEmpty(this.ddlCompanyValue.Text.Trim()))
                    _parameters.Add(TableDefinitions.UsageDataFileTd._TP_ID, ddlCompanyValue.Text);
                else
                {
                    string filterTripListTpId = Settings.ReturnSPValue("TRIPFILTERTPID", "VTWEB");
                    if (!string.IsNullOrEmpty(filterTripListTpId))
                        _parameters.Add(TableDefinitions.UsageDataFileTd._TP_ID, filterTripListTpId);
                }

                if (!string.IsNullOrEmpty(this.txtVehicleValue.Text.Trim()))
                    _parameters.Add(TableDefinitions.UsageDataFileTd._VEH_ID, txtVehicleValue.Text);

                if (!string.IsNullOrEmpty(this.txtFile.Text.Trim()))
                    _parameters.Add(TableDefinitions.UsageDataFileTd._UDF_FILENAME, txtFile.Text);

                if (!string.IsNullOrEmpty(this.txtIdValue.Text.Trim()))
                    _parameters.Add(TableDefinitions.UsageDataTripMtTd._UDTM_ID, txtIdValue.Text);

                result = SAPIntegration.ListDetailsTripSintetic(LocalInstance.ConnectionInfo, _parameters, 1, -1);
                if (result.IsValid)
                {
                    Data resultData;
                    resultData = (Data)result.ReturnObject;
                    ReplaceZZIDSERVByTP_ID(resultData.dataTable);
                    this.grdSAPIntegrationDetailsSinteticExport.DataSource = resultData.dataTable;
                    this.grdSAPIntegrationDetailsSinteticExport.DataBind();
                    this.LoadSinteticFooter(grdSAPIntegrationDetailsSinteticExport, resultData.dataTable);

                    DataGridExcelExporter exporter = new DataGridExcelExporter(grdSAPIntegrationDetailsSinteticExport);
                    exporter.Export(this.GenerateExportFilenameSintetic());
                }
                else
                    this.MasterPage.JavaScriptAlert(global::Extensions.GetErrorMessages(result), BaseMaster.JavaScriptAlertType.Error);
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Adds up every row of the bound table: TDT_QTYPSG as an int parsed from its text, and
        /// TDT_QTYVAL as a decimal. Rows with 3 and 5 passengers and values 10.50 and 4.25 give
        /// footer cells 8 and 14.75. A DBNull in either column makes the parse or conversion throw,
        /// which the calling loader's catch reports.
        /// </summary>
        private void LoadSinteticFooter(GridView pGridView, DataTable pDataTable)
        {
            int totalQTYPSG = 0;
            foreach (DataRow row in pDataTable.Rows)
            {
                totalQTYPSG += Int32.Parse(row["TDT_QTYPSG"].ToString());
            }

            decimal totalQTYVAL = 0;
            foreach (DataRow row in pDataTable.Rows)
            {
                totalQTYVAL += Convert.ToDecimal(row["TDT_QTYVAL"]);
            }

            // An empty table leaves the footer untouched. Cells 4 to 6 must line up with the
            // grid's column order, and the grid must have created a footer row.
            if (pDataTable.Rows.Count > 0)
            {
                pGridView.FooterRow.CssClass = "FooterGrid";
                pGridView.FooterRow.Cells[4].Text = "Total";
                pGridView.FooterRow.Cells[4].HorizontalAlign = HorizontalAlign.Center;
                pGridView.FooterRow.Cells[5].Text = totalQTYPSG.ToString();
                pGridView.FooterRow.Cells[5].HorizontalAlign = HorizontalAlign.Center;
                // decimal.ToString uses the current culture, so the decimal separator follows the
                // request's culture.
                pGridView.FooterRow.Cells[6].Text = totalQTYVAL.ToString();
                pGridView.FooterRow.Cells[6].HorizontalAlign = HorizontalAlign.Center;
            }
        }

        /// <summary>
        /// Same approach as LoadSinteticFooter with an extra FAREVALUE revenue sum; the label and
        /// three totals go into footer cells 11 to 14. Totals cover only the rows in the table
        /// passed in, so on screen they are per page, and in the export they cover the whole
        /// result.
        /// </summary>
        private void LoadAnaliticFooter(GridView pGridView, DataTable pDataTable)
        {
            decimal totalREVENUE = 0;
            foreach (DataRow row in pDataTable.Rows)
            {
                totalREVENUE += Convert.ToDecimal(row["FAREVALUE"]);
            }

            int totalQTYPSG = 0;
            foreach (DataRow row in pDataTable.Rows)
            {
                totalQTYPSG += Int32.Parse(row["TDT_QTYPSG"].ToString());
            }

            decimal totalQTYVAL = 0;
            foreach (DataRow row in pDataTable.Rows)
            {
                totalQTYVAL += Convert.ToDecimal(row["TDT_QTYVAL"]);
            }

            if (pDataTable.Rows.Count > 0)
            {
                pGridView.FooterRow.CssClass = "FooterGrid";
                pGridView.FooterRow.Cells[11].Text = "Total";
                pGridView.FooterRow.Cells[11].HorizontalAlign = HorizontalAlign.Center;
                pGridView.FooterRow.Cells[12].Text = totalREVENUE.ToString();
                pGridView.FooterRow.Cells[12].HorizontalAlign = HorizontalAlign.Center;
                pGridView.FooterRow.Cells[13].Text = totalQTYPSG.ToString();
                pGridView.FooterRow.Cells[13].HorizontalAlign = HorizontalAlign.Center;
                pGridView.FooterRow.Cells[14].Text = totalQTYVAL.ToString();
                pGridView.FooterRow.Cells[14].HorizontalAlign = HorizontalAlign.Center;
            }
        }

        /// <summary>
        /// Runs on every request. It sets the base-page flags before LoadHeader, fills the company
        /// list only on the first load, and then hides the export buttons and pagers. Button
        /// handlers run after Page_Load, so they show again whatever their layout needs.
        /// </summary>
        private void Interface_LoadPage()
        {
            try
            {
                base.HasGrid = true;
                base.HasMaskedInput = true;
                base.HasCalendar = true;

                base.LoadHeader();

                this.ApplyPermissions();

                if (!this.Page.IsPostBack)
                {
                    String filterTripListTpId = Settings.ReturnSPValue("TRIPFILTERTPID", "VTWEB");

                    OperationResult result;
                    // The same TRIPFILTERTPID setting that the loaders use as a fallback is passed
                    // here. ReturnObject is cast straight to DataTable, with TP_DESC as the text
                    // and TP_ID as the value.
                    result = TransportProviders.LoadComboTripList(LocalInstance.ConnectionInfo, filterTripListTpId);
                    ddlCompanyValue.DataSource = (DataTable)result.ReturnObject;
                    ddlCompanyValue.DataTextField = "TP_DESC";
                    ddlCompanyValue.DataValueField = "TP_ID";
                    ddlCompanyValue.DataBind();

                    // The inserted first item has an empty value, which every loader treats as "no
                    // company chosen" and which sends it to the TRIPFILTERTPID fallback.
                    ddlCompanyValue.Items.Insert(0, new ListItem { Text = "Todos", Value = "" });
                }

                this.btnExportAnalitic.Visible = false;
                this.btnExportSintetic.Visible = false;
                Wuc_Paginacao1.Visible = false;
                Wuc_Paginacao2.Visible = false;
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Parses the ZZIDSERV_TP_ID resource as comma-separated key:value pairs; "1:X,2:Y" yields
        /// 1→X and 2→Y. Empty items and items without a colon are skipped, and in "a:b:c" only a→b
        /// is kept. A repeated key makes Dictionary.Add throw ArgumentException, and a missing
        /// resource makes ToString throw NullReferenceException.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, string> GetZZIDSERV()
        {
            var dict = new System.Collections.Generic.Dictionary<string, string>();
            var str = this.GetLocalResourceObject("ZZIDSERV_TP_ID").ToString();
            foreach (string item in str.Split(','))
            {
                if (!string.IsNullOrEmpty(item))
                {
                    string[] conv = item.Split(':');
                    if (conv.Length > 1)
                        dict.Add(conv[0], conv[1]);
                }
            }
            return dict;
        }

        /// <summary>
        /// For each row whose TP_ID is a key in the mapping, the mapped text is put in front of
        /// ZZIDSERV; TP_ID "1" with ZZIDSERV "123" and mapping 1→X becomes "X123". Rows with an
        /// unmapped TP_ID are left as they are. The table must have both TP_ID and ZZIDSERV
        /// columns.
        /// </summary>
        private void ReplaceZZIDSERVByTP_ID(DataTable pDataTable)
        {
            var idServDict = this.GetZZIDSERV();
            if (idServDict != null && idServDict.Count > 0)
            {
                foreach (DataRow row in pDataTable.Rows)
                {
                    if (idServDict.ContainsKey(row["TP_ID"].ToString()))
                    {
                        row["ZZIDSERV"] = string.Format("{0}{1}", idServDict[row["TP_ID"].ToString()], row["ZZIDSERV"].ToString());
                    }
                }
            }
        }

        #endregion

        #region EVENTS

        /// <summary>
        /// Every request, including button postbacks, passes through Interface_LoadPage before any
        /// control event runs.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }

        /// <summary>
        /// Applies the current filters and starts the selected layout at page 1.
        /// </summary>
        protected void btnFilter_Click(object sender, EventArgs e)
        {
            this.Interface_LoadList();
        }

        /// <summary>
        /// Exports the full analytic result under the current filters; it does not rebind the
        /// on-screen grid.
        /// </summary>
        protected void exportAnalitic(object sender, EventArgs e)
        {
            this.Export_LoadListAnalitic();
        }

        protected void exportSintetic(object sender, EventArgs e)
        {
            this.Export_LoadListSintetic();
        }

        /// <summary>
        /// Builds the file name by replacing each token, together with its trailing hyphen, by the
        /// current time part. "A_YYYY-MM-DD-" becomes "A_" followed by the four-digit year,
        /// two-digit month and two-digit day, with no separators. YYYY- is replaced before YY- so
        /// the four-digit token is not split. MM- is the month and MI- is the minute.
        /// </summary>
        private string GenerateExportFilenameAnalitic()
        {
            string pattern = this.GetLocalResourceObject("FileName_PatternAnalitic").ToString();
            pattern = pattern.Replace("YYYY-", DateTime.Now.ToString("yyyy"));
            pattern = pattern.Replace("YY-", DateTime.Now.ToString("yy"));
            pattern = pattern.Replace("MM-", DateTime.Now.ToString("MM"));
            pattern = pattern.Replace("DD-", DateTime.Now.ToString("dd"));
            pattern = pattern.Replace("HH-", DateTime.Now.ToString("HH"));
            pattern = pattern.Replace("MI-", DateTime.Now.ToString("mm"));
            pattern = pattern.Replace("SS-", DateTime.Now.ToString("ss"));
            return pattern;
        }

        /// <summary>
        /// Same token replacement as GenerateExportFilenameAnalitic, applied to the
        /// FileName_PatternSintetic resource.
        /// </summary>
        private string GenerateExportFilenameSintetic()
        {
            string pattern = this.GetLocalResourceObject("FileName_PatternSintetic").ToString();
            pattern = pattern.Replace("YYYY-", DateTime.Now.ToString("yyyy"));
            pattern = pattern.Replace("YY-", DateTime.Now.ToString("yy"));
            pattern = pattern.Replace("MM-", DateTime.Now.ToString("MM"));
            pattern = pattern.Replace("DD-", DateTime.Now.ToString("dd"));
            pattern = pattern.Replace("HH-", DateTime.Now.ToString("HH"));
            pattern = pattern.Replace("MI-", DateTime.Now.ToString("mm"));
            pattern = pattern.Replace("SS-", DateTime.Now.ToString("ss"));
            return pattern;
        }

        /// <summary>
        /// Grid commands are received here but cause no action.
        /// </summary>
        protected void grdSAPIntegrationDetails_RowCommand(object sender, GridViewCommandEventArgs e)
        {

        }

        /// <summary>
        /// Only data rows are touched. Cells 0 and 1 are rewritten from UDF_RECEIVEDATE and
        /// UDS_STADATE_VINC_COB in the DateTimeOutPut format, so any grid wired to this handler
        /// must keep those dates in its first two columns.
        /// </summary>
        protected void grdSAPIntegrationDetails_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                DataRowView row = (DataRowView)e.Row.DataItem;

                e.Row.Cells[0].Text = row["UDF_RECEIVEDATE"].DBToDateTime().ToString(LocalInstance.ValidatedSettings.DateTimeOutPut);
                e.Row.Cells[1].Text = row["UDS_STADATE_VINC_COB"].DBToDateTime().ToString(LocalInstance.ValidatedSettings.DateTimeOutPut);
            }
        }

        /// <summary>
        /// Leaves this page for SAPIntegrationList.aspx; Response.Redirect ends the current
        /// response.
        /// </summary>
        protected void btnBack_Click(object sender, EventArgs e)
        {
            Response.Redirect("SAPIntegrationList.aspx");
        }

        #endregion EVENTS

        #region IPaging Members

        /// <summary>
        /// Called through IPaging when a pager moves, with the paging argument unused. It reloads
        /// both layouts at each pager's current page whatever the selected layout. Each loader
        /// hides its own pager unless its layout is selected, and the export buttons here likewise
        /// follow the radio buttons.
        /// </summary>
        public void PopulateSource(Data.Paging paging)
        {
            this.Interface_LoadListAnalitic(this.Wuc_Paginacao1.atualpage);
            this.Interface_LoadListSintetic(this.Wuc_Paginacao2.atualpage);
            this.btnExportAnalitic.Visible = rbtOpcaoAnalitic.Checked;
            this.btnExportSintetic.Visible = rbtOpcaoSintetic.Checked;
        }

        #endregion

        /// <summary>
        /// The base Page throws HttpException when a server control is rendered outside a server
        /// form; this empty override removes that check, so a grid can be rendered on its own.
        /// </summary>
        public override void VerifyRenderingInServerForm(Control control)
        {
        }
    }
}
