/*
 * Lists trip records for an SAP integration view in one of two layouts, a detailed one and a
 * summarized one, chosen by radio buttons; each layout has its own GridView, pager and Excel
 * export. Every request runs Interface_LoadPage, which hides the export buttons and pagers and
 * binds the company list on the first request only; the event handlers that run later in the same
 * request show the controls that apply. Filter clicks, pager callbacks through PopulateSource and
 * export clicks each rebuild the same filter from the text boxes and the company list, then query
 * SAPIntegration, prefix ZZIDSERV values from a resource-driven map, bind a grid and write total
 * footers. Exports bind a separate export grid with page 1 and size -1 and hand it to
 * DataGridExcelExporter with a time-stamped file name.
 */
using System;
using System.Collections.Generic;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using CYREVIA.Framework.DataBase.Net;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.Library.Class;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls;
using CYREVIA.Framework.DataBase;
using System.Data;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class SAPIntegrationTripList : BaseSeltefenPage, IRequiresSessionState, IPaging
    {
        #region Permissions
        private void ApplyPermissions()
        {
        }
        #endregion

        #region Methods

        /// <summary>
        /// loads the page, filtering all the conditions that
        /// are filled
        /// </summary>
        private void Interface_LoadList()
        {

            // Only one layout is loaded per filter click; if neither radio button is checked
            // nothing runs, and the pagers and export buttons stay hidden as Interface_LoadPage
            // left them.
            if(rbtOpcaoAnalitic.Checked)
            {
                // A new filter always starts at page 1, so the page kept from an earlier search is
                // replaced before the load method reads it.
                this.Wuc_Paginacao1.atualpage = 1;
                this.Interface_LoadListAnalitic(this.Wuc_Paginacao1.atualpage);

                // These assignments run after the load method, so they are the visibility settings
                // that take effect for this request.
                this.grdSAPIntegrationDetailsAnalitic.Visible = true;
                this.Wuc_Paginacao1.Visible = true;

                this.grdSAPIntegrationDetailsSintetic.Visible = false;
                this.Wuc_Paginacao2.Visible = false;

                this.btnExportAnalitic.Visible = true;
                this.btnExportSintetic.Visible = false;

            }
            else if(rbtOpcaoSintetic.Checked)
            {
                // The summarized layout has its own pager, Wuc_Paginacao2, which is reset to page
                // 1 the same way and is independent of the detailed pager.
                this.Wuc_Paginacao2.atualpage = 1;
                this.Interface_LoadListSintetic(this.Wuc_Paginacao2.atualpage);

                this.grdSAPIntegrationDetailsSintetic.Visible = true;
                this.Wuc_Paginacao2.Visible = true;

                this.grdSAPIntegrationDetailsAnalitic.Visible = false;
                this.Wuc_Paginacao1.Visible = false;

                this.btnExportSintetic.Visible = true;
                this.btnExportAnalitic.Visible = false;
            }
        }

        /// <summary>
        /// loads the page, filtering all the conditions that
        /// are filled for the grid Analitic
        /// </summary>
        private void Interface_LoadListAnalitic(int pPage)
        {
            OperationResult result = null;
            // Each criterion is added only when its control holds non-blank text; the value stored
            // is the untrimmed text.
            DataFieldCollection filter = new DataFieldCollection();
            Data dados;
            int qtdPorPagina = 0;

            // Any exception from building the filter, parsing the page size, querying or binding
            // is caught and shown as a JavaScript alert through the master page, so the page still
            // renders.
            try
            {
                if (!string.IsNullOrEmpty(this.txtDateProcInit.Text.Trim()))
                    filter.Add(TableDefinitions.UsageDataFileTd._UDF_RECEIVEDATE_START, this.txtDateProcInit.Text);

                // Appending 23:59:59 to the end date makes the range include the whole last day:
                // an end date typed as a bare day becomes that day at 23:59:59, so records later
                // that day still match.
                if (!string.IsNullOrEmpty(this.txtDateProcEnd.Text.Trim()))
                    filter.Add(TableDefinitions.UsageDataFileTd._UDF_RECEIVEDATE_END, this.txtDateProcEnd.Text + " " + "23:59:59");

                if (!string.IsNullOrEmpty(this.txtDateVincInit.Text.Trim()))
                    filter.Add(TableDefinitions.UsageDataServiceTd._UDS_STADATE_VINC_COB_START, this.txtDateVincInit.Text);

                if (!string.IsNullOrEmpty(this.txtDateVincEnd.Text.Trim()))
                    filter.Add(TableDefinitions.UsageDataServiceTd._UDS_STADATE_VINC_COB_END, this.txtDateVincEnd.Text + " " + "23:59:59");

                if (!string.IsNullOrEmpty(this.ddlCompanyValue.Text.Trim()))
                {
                    filter.Add(TableDefinitions.UsageDataFileTd._TP_ID, this.ddlCompanyValue.Text);
                }
                else
                {
                    string defaultCompanyId = Settings.ReturnSPValue("TRIPFILTERTPID", "VTWEB");
                    if (!string.IsNullOrEmpty(defaultCompanyId))
                        filter.Add(TableDefinitions.UsageDataFileTd._TP_ID, defaultCompanyId);
                }
                    
                
                if (!string.IsNullOrEmpty(this.txtVehicleValue.Text.Trim()))
                    filter.Add(TableDefinitions.UsageDataFileTd._VEH_ID, this.txtVehicleValue.Text);

                if (!string.IsNullOrEmpty(this.txtIdValue.Text.Trim()))
                    filter.Add(TableDefinitions.UsageDataTripMtTd._UDTM_ID, this.txtIdValue.Text);

                if (!string.IsNullOrEmpty(this.txtFile.Text.Trim()))
                    filter.Add(TableDefinitions.UsageDataFileTd._UDF_FILENAME, this.txtFile.Text);

                // The PAGESIZEQTY page resource overrides the configured page size; a non-numeric
                // value makes Convert.ToInt32 throw, and the catch below reports it.
                if (GetLocalResourceObject("PAGESIZEQTY") != null && !String.IsNullOrEmpty(GetLocalResourceObject("PAGESIZEQTY").ToString()))
                {
                    qtdPorPagina = Convert.ToInt32(GetLocalResourceObject("PAGESIZEQTY").ToString());
                }
                else
                {
                    qtdPorPagina = Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize);
                }

                // pPage is 1 after a filter click, or the pager's current page when PopulateSource
                // calls this method.
                result = SAPIntegration.ListDetailsTripAnalitic(LocalInstance.ConnectionInfo, filter, pPage, qtdPorPagina);

                // When the result is invalid, its error messages are shown as an alert and no grid
                // is rebound in this call.
                if (result.IsValid)
                {
                    dados = (Data)result.ReturnObject;

                    // The prefixing edits the fetched table in place before binding, so the grid
                    // and the footer both see the changed ZZIDSERV values.
                    this.ReplaceZZIDSERVByTP_ID(dados.dataTable);

                    this.grdSAPIntegrationDetailsAnalitic.DataSource = dados.dataTable;
                    this.grdSAPIntegrationDetailsAnalitic.DataBind();
                    // The footer is written after DataBind because the grid's footer row only
                    // exists once the grid is bound.
                    this.LoadAnaliticFooter(this.grdSAPIntegrationDetailsAnalitic, dados.dataTable);

                    // The pager receives the paging data from the result; after this it is shown
                    // only when rows came back and the detailed option is selected.
                    this.Wuc_Paginacao1.Paging(dados.paging);

                    ((uc_Paging)Wuc_Paginacao1).Visible = (dados.dataTable.Rows.Count > 0 && this.rbtOpcaoAnalitic.Checked);
                }
                else
                    ((BaseMaster)MasterPage).JavaScriptAlert(result.GetErrorMessages(), 0);

            }
            catch (Exception ex)
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(ex.Message, 0);
            }
        }

        /// <summary>
        /// Builds the same filter as Interface_LoadListAnalitic and binds
        /// grdSAPIntegrationDetailsAnaliticExport instead of the on-screen grid, so the visible
        /// grid and its pager are not changed by an export.
        /// </summary>
        private void Export_LoadListAnalitic()
        {
            OperationResult result = null;
            DataFieldCollection filter = new DataFieldCollection();
            try
            {
                if (!string.IsNullOrEmpty(this.txtDateProcInit.Text.Trim()))
                    filter.Add(TableDefinitions.UsageDataFileTd._UDF_RECEIVEDATE_START, this.txtDateProcInit.Text);

                if (!string.IsNullOrEmpty(this.txtDateProcEnd.Text.Trim()))
                    filter.Add(TableDefinitions.UsageDataFileTd._UDF_RECEIVEDATE_END, this.txtDateProcEnd.Text + " " + "23:59:59");

                if (!string.IsNullOrEmpty(this.txtDateVincInit.Text.Trim()))
                    filter.Add(TableDefinitions.UsageDataServiceTd._UDS_STADATE_VINC_COB_START, this.txtDateVincInit.Text);

                if (!string.IsNullOrEmpty(this.txtDateVincEnd.Text.Trim()))
                    filter.Add(TableDefinitions.UsageDataServiceTd._UDS_STADATE_VINC_COB_END, this.txtDateVincEnd.Text + " " + "23:59:59");
                
                // Uses the same company fallback as the on-screen list, so an export and the
                // screen apply the same company restriction.
                if (!string.IsNullOrEmpty(this.ddlCompanyValue.Text.Trim()))
                {
                    filter.Add(TableDefinitions.UsageDataFileTd._TP_ID, this.ddlCompanyValue.Text);
                }
                else
                {
                    string defaultCompanyId = Settings.ReturnSPValue("TRIPFILTERTPID", "VTWEB");
                    if (!string.IsNullOrEmpty(defaultCompanyId))
                        filter.Add(TableDefinitions.UsageDataFileTd._TP_ID, defaultCompanyId);
                }
                    
                
                if (!string.IsNullOrEmpty(this.txtVehicleValue.Text.Trim()))
                    filter.Add(TableDefinitions.UsageDataFileTd._VEH_ID, this.txtVehicleValue.Text);

                if (!string.IsNullOrEmpty(this.txtFile.Text.Trim()))
                    filter.Add(TableDefinitions.UsageDataFileTd._UDF_FILENAME, this.txtFile.Text);

                if(!string.IsNullOrEmpty(this.txtIdValue.Text.Trim()))
                    filter.Add(TableDefinitions.UsageDataTripMtTd._UDTM_ID, this.txtIdValue.Text);


                // Page 1 with a page size of -1 is passed here, where the on-screen call passes
                // the configured page size.
                result = SAPIntegration.ListDetailsTripAnalitic(LocalInstance.ConnectionInfo, filter, 1, -1);

                if (result.IsValid)
                {
                    Data dados = (Data)result.ReturnObject;

                    this.ReplaceZZIDSERVByTP_ID(dados.dataTable);

                    this.grdSAPIntegrationDetailsAnaliticExport.DataSource = dados.dataTable;
                    this.grdSAPIntegrationDetailsAnaliticExport.DataBind();
                    // The totals are filled in before the grid is handed to the exporter.
                    this.LoadAnaliticFooter(this.grdSAPIntegrationDetailsAnaliticExport, dados.dataTable);

                    DataGridExcelExporter ex = new DataGridExcelExporter(this.grdSAPIntegrationDetailsAnaliticExport);
                    // The file name comes from the FileName_PatternAnalitic resource, with its
                    // date and time tokens replaced.
                    ex.Export(GenerateExportFilenameAnalitic());
                }
                else
                    ((BaseMaster)MasterPage).JavaScriptAlert(result.GetErrorMessages(), 0);

            }
            catch (Exception ex)
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(ex.Message, 0);
            }
        }

        /// <summary>
        /// loads the page, filtering all the conditions that
        /// are filled for the grid Sintetic
        /// </summary>
        private void Interface_LoadListSintetic(int pPage)
        {
            OperationResult result = null;
            DataFieldCollection filter = new DataFieldCollection();
            Data dados;
            int qtdPorPagina = 0;

            try
            {
                if (!string.IsNullOrEmpty(this.txtDateProcInit.Text.Trim()))
                    filter.Add(TableDefinitions.UsageDataFileTd._UDF_RECEIVEDATE_START, this.txtDateProcInit.Text);

                if (!string.IsNullOrEmpty(this.txtDateProcEnd.Text.Trim()))
                    filter.Add(TableDefinitions.UsageDataFileTd._UDF_RECEIVEDATE_END, this.txtDateProcEnd.Text + " " + "23:59:59");

                if (!string.IsNullOrEmpty(this.txtDateVincInit.Text.Trim()))
                    filter.Add(TableDefinitions.UsageDataServiceTd._UDS_STADATE_VINC_COB_START, this.txtDateVincInit.Text);

                if (!string.IsNullOrEmpty(this.txtDateVincEnd.Text.Trim()))
                    filter.Add(TableDefinitions.UsageDataServiceTd._UDS_STADATE_VINC_COB_END, this.txtDateVincEnd.Text + " " + "23:59:59");

                if (!string.IsNullOrEmpty(this.ddlCompanyValue.Text.Trim()))
                {
                    filter.Add(TableDefinitions.UsageDataFileTd._TP_ID, this.ddlCompanyValue.Text);
                }
                else
                {
                    string defaultCompanyId = Settings.ReturnSPValue("TRIPFILTERTPID", "VTWEB");
                    if (!string.IsNullOrEmpty(defaultCompanyId))
                        filter.Add(TableDefinitions.UsageDataFileTd._TP_ID, defaultCompanyId);
                }
                    
                
                if (!string.IsNullOrEmpty(this.txtVehicleValue.Text.Trim()))
                    filter.Add(TableDefinitions.UsageDataFileTd._VEH_ID, this.txtVehicleValue.Text);

                if(!string.IsNullOrEmpty(this.txtIdValue.Text.Trim()))
                    filter.Add(TableDefinitions.UsageDataTripMtTd._UDTM_ID, this.txtIdValue.Text);

                if (!string.IsNullOrEmpty(this.txtFile.Text.Trim()))
                    filter.Add(TableDefinitions.UsageDataFileTd._UDF_FILENAME, this.txtFile.Text);

                if (GetLocalResourceObject("PAGESIZEQTY") != null && !String.IsNullOrEmpty(GetLocalResourceObject("PAGESIZEQTY").ToString()))
                {
                    qtdPorPagina = Convert.ToInt32(GetLocalResourceObject("PAGESIZEQTY").ToString());
                }
                else
                {
                    qtdPorPagina = Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize);
                }

                // Follows the same flow as the detailed list, but calls ListDetailsTripSintetic
                // and reports its paging to Wuc_Paginacao2.
                result = SAPIntegration.ListDetailsTripSintetic(LocalInstance.ConnectionInfo, filter, pPage, qtdPorPagina);

                if (result.IsValid)
                {
                    dados = (Data)result.ReturnObject;

                    this.ReplaceZZIDSERVByTP_ID(dados.dataTable);
                  
                    this.grdSAPIntegrationDetailsSintetic.DataSource = dados.dataTable;
                    this.grdSAPIntegrationDetailsSintetic.DataBind();
                    // The summary footer fills columns 4 to 6, while the detailed footer fills
                    // columns 11 to 14.
                    this.LoadSinteticFooter(this.grdSAPIntegrationDetailsSintetic, dados.dataTable);

                    this.Wuc_Paginacao2.Paging(dados.paging);

                    ((uc_Paging)Wuc_Paginacao2).Visible = (dados.dataTable.Rows.Count > 0 && this.rbtOpcaoSintetic.Checked);
                }
                else
                    ((BaseMaster)MasterPage).JavaScriptAlert(result.GetErrorMessages(), 0);

            }
            catch (Exception ex)
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(ex.Message, 0);
            }
        }

        /// <summary>
        /// The summarized counterpart of Export_LoadListAnalitic: it uses the same filter, page 1
        /// with size -1, and the separate Sintetic export grid.
        /// </summary>
        private void Export_LoadListSintetic()
        {
            OperationResult result = null;
            DataFieldCollection filter = new DataFieldCollection();
            try
            {
                if (!string.IsNullOrEmpty(this.txtDateProcInit.Text.Trim()))
                    filter.Add(TableDefinitions.UsageDataFileTd._UDF_RECEIVEDATE_START, this.txtDateProcInit.Text);

                if (!string.IsNullOrEmpty(this.txtDateProcEnd.Text.Trim()))
                    filter.Add(TableDefinitions.UsageDataFileTd._UDF_RECEIVEDATE_END, this.txtDateProcEnd.Text + " " + "23:59:59");

                if (!string.IsNullOrEmpty(this.txtDateVincInit.Text.Trim()))
                    filter.Add(TableDefinitions.UsageDataServiceTd._UDS_STADATE_VINC_COB_START, this.txtDateVincInit.Text);

                if (!string.IsNullOrEmpty(this.txtDateVincEnd.Text.Trim()))
                    filter.Add(TableDefinitions.UsageDataServiceTd._UDS_STADATE_VINC_COB_END, this.txtDateVincEnd.Text + " " + "23:59:59");
                
                if (!string.IsNullOrEmpty(this.ddlCompanyValue.Text.Trim()))
                {
                    filter.Add(TableDefinitions.UsageDataFileTd._TP_ID, this.ddlCompanyValue.Text);
                }
                else
                {
                    string defaultCompanyId = Settings.ReturnSPValue("TRIPFILTERTPID", "VTWEB");
                    if (!string.IsNullOrEmpty(defaultCompanyId))
                        filter.Add(TableDefinitions.UsageDataFileTd._TP_ID, defaultCompanyId);
                }  
               
                if (!string.IsNullOrEmpty(this.txtVehicleValue.Text.Trim()))
                    filter.Add(TableDefinitions.UsageDataFileTd._VEH_ID, this.txtVehicleValue.Text);

                if (!string.IsNullOrEmpty(this.txtFile.Text.Trim()))
                    filter.Add(TableDefinitions.UsageDataFileTd._UDF_FILENAME, this.txtFile.Text);

                if(!string.IsNullOrEmpty(this.txtIdValue.Text.Trim()))
                    filter.Add(TableDefinitions.UsageDataTripMtTd._UDTM_ID, this.txtIdValue.Text);

                result = SAPIntegration.ListDetailsTripSintetic(LocalInstance.ConnectionInfo, filter, 1, -1);

                if (result.IsValid)
                {
                    Data dados = (Data)result.ReturnObject;

                    this.ReplaceZZIDSERVByTP_ID(dados.dataTable);

                    this.grdSAPIntegrationDetailsSinteticExport.DataSource = dados.dataTable;
                    this.grdSAPIntegrationDetailsSinteticExport.DataBind();
                    this.LoadSinteticFooter(this.grdSAPIntegrationDetailsSinteticExport, dados.dataTable);

                    DataGridExcelExporter ex = new DataGridExcelExporter(this.grdSAPIntegrationDetailsSinteticExport);
                    // The file name comes from the FileName_PatternSintetic resource.
                    ex.Export(GenerateExportFilenameSintetic());
                }
                else
                    ((BaseMaster)MasterPage).JavaScriptAlert(result.GetErrorMessages(), 0);

            }
            catch (Exception ex)
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(ex.Message, 0);
            }
        }

        /// <summary>
        /// constructs the Footer for the Sintetic Grid
        /// </summary>
        private void LoadSinteticFooter(GridView pGridView, DataTable pDataTable)
        {
            // Each row's TDT_QTYPSG is parsed from its string form; a DBNull or non-integer value
            // throws, and the calling load or export method catches it and shows an alert. For
            // example, rows holding 3 and 5 give a total of 8.
            int totalPassQty = 0;
            foreach (DataRow dr in pDataTable.Rows)
                totalPassQty += int.Parse(dr["TDT_QTYPSG"].ToString());

            // The decimal value is converted to text and parsed back under the current culture;
            // for example, 10.50 and 2.25 sum to 12.75.
            decimal totalValue = 0;
            foreach (DataRow dr in pDataTable.Rows)
                totalValue += decimal.Parse(dr["TDT_QTYVAL"].ToString());

            // With no rows the footer is left untouched, and the zero totals are discarded.
            if (pDataTable.Rows.Count > 0)
            {
                pGridView.FooterRow.CssClass = "FooterGrid";
                // Cell indexes 4, 5 and 6 must match the column order in the page markup; adding
                // or reordering columns would put the totals under the wrong headings.
                pGridView.FooterRow.Cells[4].Text = "Total";
                pGridView.FooterRow.Cells[4].HorizontalAlign = HorizontalAlign.Center;

                pGridView.FooterRow.Cells[5].Text = totalPassQty.ToString();
                pGridView.FooterRow.Cells[5].HorizontalAlign = HorizontalAlign.Center;

                // The decimal total is printed with the current culture's ToString, so the decimal
                // separator follows the server culture.
                pGridView.FooterRow.Cells[6].Text = totalValue.ToString();
                pGridView.FooterRow.Cells[6].HorizontalAlign = HorizontalAlign.Center;
            }

        }

        /// <summary>
        /// constructs the Footer for the Analitic Grid
        /// </summary>
        private void LoadAnaliticFooter(GridView pGridView, DataTable pDataTable)
        {
            // Three separate passes sum the fare value, the passenger count and the amount; any
            // unparsable cell throws to the caller's catch.
            decimal totalFareValue = 0;
            foreach (DataRow dr in pDataTable.Rows)
                totalFareValue += decimal.Parse(dr["FAREVALUE"].ToString());

            int totalPassQty = 0;
            foreach (DataRow dr in pDataTable.Rows)
                totalPassQty += int.Parse(dr["TDT_QTYPSG"].ToString());

            decimal totalValue = 0;
            foreach (DataRow dr in pDataTable.Rows)
                totalValue += decimal.Parse(dr["TDT_QTYVAL"].ToString());

            if (pDataTable.Rows.Count > 0)
            {
                pGridView.FooterRow.CssClass = "FooterGrid";
                // Indexes 11 to 14 must line up with the detailed grid's columns, the same way as
                // in the summary footer.
                pGridView.FooterRow.Cells[11].Text = "Total";
                pGridView.FooterRow.Cells[11].HorizontalAlign = HorizontalAlign.Center;

                pGridView.FooterRow.Cells[12].Text = totalFareValue.ToString();
                pGridView.FooterRow.Cells[12].HorizontalAlign = HorizontalAlign.Center;

                pGridView.FooterRow.Cells[13].Text = totalPassQty.ToString();
                pGridView.FooterRow.Cells[13].HorizontalAlign = HorizontalAlign.Center;

                pGridView.FooterRow.Cells[14].Text = totalValue.ToString();
                pGridView.FooterRow.Cells[14].HorizontalAlign = HorizontalAlign.Center;
            }


        }

        /// <summary>
        /// initializes the components and the page
        /// </summary>
        private void Interface_LoadPage()
        {
            // Runs on every request, postbacks included, and before any button or pager handler;
            // those handlers can therefore show the controls hidden below within the same request.
            try
            {
                HasGrid = true;
                HasMaskedInput = true;
                HasCalendar = true;

                LoadHeader();

                ApplyPermissions();

                // The company list is bound only on the first request; on postbacks its items and
                // the user's selection come back from view state, and rebinding here would replace
                // them.
                if (!Page.IsPostBack)
                {
                    // The same TRIPFILTERTPID setting that the filter builders fall back to is
                    // passed to LoadComboTripList.
                    string defaultCompanyId = Settings.ReturnSPValue("TRIPFILTERTPID", "VTWEB");

                    this.ddlCompanyValue.DataSource = (DataTable)TransportProviders.LoadComboTripList(LocalInstance.ConnectionInfo, defaultCompanyId).ReturnObject;
                    this.ddlCompanyValue.DataTextField = "TP_DESC";
                    this.ddlCompanyValue.DataValueField = "TP_ID";
                    this.ddlCompanyValue.DataBind();

                    this.ddlCompanyValue.Items.Insert(0, new ListItem() { Text = "Todos", Value = "" });
                }

                // These start hidden on every request; Interface_LoadList and PopulateSource turn
                // the relevant ones back on.
                this.btnExportAnalitic.Visible = false;
                this.btnExportSintetic.Visible = false;
                this.Wuc_Paginacao1.Visible = false;
                this.Wuc_Paginacao2.Visible = false;

            }
            catch (Exception ex)
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(ex.Message, 0);
            }
        }

        /// <summary>
        /// Parses the ZZIDSERV_TP_ID resource as comma-separated key:prefix pairs; for example,
        /// "A:X,B:Y" gives A→X and B→Y. Empty entries and entries without a colon are skipped,
        /// anything after a second colon is ignored, and a repeated key makes Dictionary.Add throw.
        /// A missing resource makes the ToString call throw.
        /// </summary>
        private Dictionary<string,string> GetZZIDSERV()
        {
            Dictionary<string, string> ZZIDSERVReplacement = new Dictionary<string,string>();

            string temp1 = this.GetLocalResourceObject("ZZIDSERV_TP_ID").ToString();
            var temp2 = temp1.Split(',');
            foreach (var item in temp2)
            {
                if (!string.IsNullOrEmpty(item))
                {
                    var temp3 = item.Split(':');
                    if (temp3.Length > 1)
                    {
                        ZZIDSERVReplacement.Add(temp3[0], temp3[1]);
                    }
                }
            }

            return ZZIDSERVReplacement;

        }

        /// <summary>
        /// The map is rebuilt from the resource on every call. For each row whose TP_ID is a key,
        /// the mapped prefix is placed in front of ZZIDSERV: a row with TP_ID A and ZZIDSERV 123,
        /// under the map A→X, becomes X123. Rows with an unmapped TP_ID are left unchanged.
        /// </summary>
        private void ReplaceZZIDSERVByTP_ID(DataTable pDataTable)
        {
            Dictionary<string, string> ZZIDSERVReplacement = this.GetZZIDSERV();

            if(ZZIDSERVReplacement != null && ZZIDSERVReplacement.Count > 0)
                foreach (DataRow item in pDataTable.Rows)
                {
                    if (ZZIDSERVReplacement.ContainsKey(item["TP_ID"].ToString()))
                        item["ZZIDSERV"] = string.Format("{0}{1}", ZZIDSERVReplacement[item["TP_ID"].ToString()], item["ZZIDSERV"].ToString());
                }

        }

        #endregion

        #region Events

        /// <summary>
        /// loads the page
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }

        /// <summary>
        /// perform the click of the filter button
        /// </summary>
        protected void btnFilter_Click(Object sender, EventArgs e)
        {
            // Filter clicks go through Interface_LoadList, which resets the active pager to page 1
            // before querying.
            Interface_LoadList();
        }

        /// <summary>
        /// exports the list as excel
        /// </summary>
        protected void exportAnalitic(Object sender, EventArgs e)
        {
            this.Export_LoadListAnalitic();
        }

        /// <summary>
        /// exports the list as excel
        /// </summary>
        protected void exportSintetic(Object sender, EventArgs e)
        {
            this.Export_LoadListSintetic();
        }

        /// <summary>
        /// generates the excel file name
        /// </summary>
        private string GenerateExportFilenameAnalitic()
        {
            // Each token includes its trailing dash, which the replacement removes. YYYY- must be
            // replaced before YY-, because YYYY- ends in YY-; doing YY- first would leave YY
            // followed by the two-digit year. For example, a pattern of Trips_YYYY-MM-DD- becomes
            // Trips_ followed by the four-digit year, month and day with no separators.
            string result = base.GetLocalResourceObject("FileName_PatternAnalitic").ToString();
            result = result.Replace("YYYY-", DateTime.Now.ToString("yyyy"));
            result = result.Replace("YY-", DateTime.Now.ToString("yy"));
            result = result.Replace("MM-", DateTime.Now.ToString("MM"));
            result = result.Replace("DD-", DateTime.Now.ToString("dd"));
            result = result.Replace("HH-", DateTime.Now.ToString("HH"));
            // MI- is the minutes token, mapped to the mm format, because MM- already means the
            // month.
            result = result.Replace("MI-", DateTime.Now.ToString("mm"));
            result = result.Replace("SS-", DateTime.Now.ToString("ss"));

            return result;
        }

        /// <summary>
        /// generates the excel file name
        /// </summary>
        private string GenerateExportFilenameSintetic()
        {
            // Uses the same token rules and replacement order as GenerateExportFilenameAnalitic.
            string result = base.GetLocalResourceObject("FileName_PatternSintetic").ToString();
            result = result.Replace("YYYY-", DateTime.Now.ToString("yyyy"));
            result = result.Replace("YY-", DateTime.Now.ToString("yy"));
            result = result.Replace("MM-", DateTime.Now.ToString("MM"));
            result = result.Replace("DD-", DateTime.Now.ToString("dd"));
            result = result.Replace("HH-", DateTime.Now.ToString("HH"));
            result = result.Replace("MI-", DateTime.Now.ToString("mm"));
            result = result.Replace("SS-", DateTime.Now.ToString("ss"));

            return result;
        }

        protected void grdSAPIntegrationDetails_RowCommand(Object sender, GridViewCommandEventArgs e)
        {
        }
        protected void grdSAPIntegrationDetails_RowDataBound(Object sender, GridViewRowEventArgs e)
        {
            // Header and footer rows are skipped, so only data rows have their first two cells
            // rewritten.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                DataRowView dr = (DataRowView)e.Row.DataItem;

                // Cells 0 and 1 must be the receive-date and VINC_COB date columns; their bound
                // text is replaced with the dates formatted using DateTimeOutPut from the
                // validated settings.
                e.Row.Cells[0].Text = dr["UDF_RECEIVEDATE"].DBToDateTime().ToString(LocalInstance.ValidatedSettings.DateTimeOutPut);
                e.Row.Cells[1].Text = dr["UDS_STADATE_VINC_COB"].DBToDateTime().ToString(LocalInstance.ValidatedSettings.DateTimeOutPut);
            }
        }

        protected void btnBack_Click(object sender, EventArgs e)
        {
            Response.Redirect("SAPIntegrationList.aspx");
        }
        #endregion

        #region IPaging

        /// <summary>
        /// This is the IPaging callback. Both layouts are reloaded at their own pager's current
        /// page, whichever radio button is selected; each load hides its own pager unless its radio
        /// button is checked. The export buttons are then set to match the selected option.
        /// </summary>
        public void PopulateSource(Data.Paging paging)
        {
            this.Interface_LoadListAnalitic(this.Wuc_Paginacao1.atualpage);
            this.Interface_LoadListSintetic(this.Wuc_Paginacao2.atualpage);

            this.btnExportAnalitic.Visible = this.rbtOpcaoAnalitic.Checked;
            this.btnExportSintetic.Visible = this.rbtOpcaoSintetic.Checked;
        }

        /// <summary>
        /// Leaving this override empty turns off ASP.NET's check that a control being rendered sits
        /// inside a server form; without it, rendering a grid on its own, outside the page's form,
        /// throws.
        /// </summary>
        public override void VerifyRenderingInServerForm(Control control)
        {
        }
        #endregion

    }
}
