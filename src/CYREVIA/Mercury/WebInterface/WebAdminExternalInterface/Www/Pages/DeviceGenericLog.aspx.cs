/*
 * Serves a filtered, paged search over device log records, with export of the full result to a
 * spreadsheet download. Each filter or export request first goes through ValidateFields, which
 * requires all four date and time boxes, and then through GetFilters, which turns the form fields
 * into a DataFieldCollection for DeviceGenericLogList.List. The paged grid and the Wuc_Paginacao1
 * pager share the current page number, and the pager calls back through PopulateSource to reload.
 * The two dropdowns use "-1" as their "no selection" value, which GetFilters and
 * Interface_ClearFields both rely on.
 */
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class DeviceGenericLog : BaseSeltefenPage, System.Web.SessionState.IRequiresSessionState, IPaging
    {
        /// <summary>
        /// Typed access to the request's profile, cast to DefaultProfile.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return ((global::System.Web.Profile.DefaultProfile)(base.Context.Profile));
            }
        }

        /// <summary>
        /// Gives the HttpApplication that serves the current request.
        /// </summary>
        protected global::System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return this.Context.ApplicationInstance;
            }
        }

        #region Private Methods
        /// <summary>
        /// Carga o grid de DeviceGenericLogs.
        /// </summary>
        private void Interface_LoadList()
        {
            // Reloads whatever page the pager currently shows, so the user stays on the same page
            // after a postback.
            this.Interface_LoadList(Wuc_Paginacao1.atualpage);
        }

        /// <summary>
        /// Carga o grid de DeviceGenericLogs.
        /// </summary>
        /// <param name="pPage">Página atual do grid.</param>
        private void Interface_LoadList(int pPage)
        {
            OperationResult vResult;
            DataFieldCollection vFilters;
            // Validation runs before any database call, so a missing or unparsable date never
            // reaches the query.
            OperationResult vRes = this.ValidateFields();
            if (vRes.IsValid)
            {
                try
                {
                    // GetFilters can throw, for example on a malformed card value. The catch below
                    // turns that into an alert instead of a page error.
                    vFilters = this.GetFilters();
                    // The page size comes from settings as a string-like value and is converted
                    // here. The result's ReturnObject is a Data holding both the table and the
                    // paging info.
                    vResult = DeviceGenericLogList.List(LocalInstance.ConnectionInfo, vFilters, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));
                    if (vResult.IsValid)
                    {
                        Data vData = (Data)vResult.ReturnObject;
                        this.grdDeviceGenericList.DataSource = vData.dataTable;
                        this.grdDeviceGenericList.DataBind();
                        this.grdDeviceGenericList.Visible = true;

                        // The pager is updated from the same result so its page count matches the
                        // rows just bound.
                        this.Wuc_Paginacao1.Paging(vData.paging);
                        // The pager is hidden when the chosen page has no rows.
                        Wuc_Paginacao1.Visible = vData.dataTable.Rows.Count > 0;
                    }
                    else
                    {
                        // A failed List result shows all of its collected error messages in one
                        // alert.
                        this.MasterPage.JavaScriptAlert(global::Extensions.GetErrorMessages(vResult), MasterPages.BaseMaster.JavaScriptAlertType.Error);
                    }
                }
                catch (Exception vEx)
                {
                    this.MasterPage.JavaScriptAlert(vEx.Message, MasterPages.BaseMaster.JavaScriptAlertType.Error);
                }
            }
            else
            {
                // Validation errors are shown the same way, and the grid keeps its previous
                // contents.
                this.MasterPage.JavaScriptAlert(global::Extensions.GetErrorMessages(vRes), MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Valida os campos de pesquisa.
        /// </summary>
        /// <returns>Resultado da execução.</returns>
        private OperationResult ValidateFields()
        {
            // Errors are collected rather than returned at the first failure, so one response can
            // report several bad fields.
            OperationResult vResult = new OperationResult();
            // All four boxes are required. Blank or missing values give the single
            // "NoDateFilterSelected" error and skip the parsing checks.
            if (string.IsNullOrEmpty(this.txtStartDate.Text) || string.IsNullOrEmpty(this.txtStartHour.Text) ||
                string.IsNullOrEmpty(this.txtEndDate.Text) || string.IsNullOrEmpty(this.txtEndHour.Text))
            {
                vResult.AddErrorMessage("NoDateFilterSelected");
            }
            else
            {
                DateTime vStartDate;
                // DateTime.TryParse reads the text with the current culture, so the accepted date
                // order follows the server's culture settings.
                if (!DateTime.TryParse(this.txtStartDate.Text, out vStartDate))
                {
                    vResult.AddErrorMessage("InvalidStartDate");
                }
                TimeSpan vStartHour;
                if (!TimeSpan.TryParse(this.txtStartHour.Text, out vStartHour))
                {
                    vResult.AddErrorMessage("InvalidStartHour");
                }

                DateTime vEndDate;
                if (!DateTime.TryParse(this.txtEndDate.Text, out vEndDate))
                {
                    vResult.AddErrorMessage("InvalidEndDate");
                }
                TimeSpan vEndHour;

                //Completa o minuto final, para que ele tenha o mínimo de 59 segundos.
                if (!TimeSpan.TryParse((this.txtEndHour.Text + ":59"), out vEndHour))
                {
                    vResult.AddErrorMessage("InvalidEndHour");
                }



                // This comparison runs even when an earlier parse failed. It then uses the default
                // value of the variable that failed, and the error already added still makes the
                // result invalid.
                // Both bounds are compared as date plus time values. The range is rejected only
                // when the end is strictly before the start, so equal instants pass.
                if (vEndDate.Date + vEndHour < vStartDate.Date + vStartHour)
                {
                    vResult.AddErrorMessage("InvalidDate");
                }
            }
            return vResult;
        }

        /// <summary>
        /// Carrega a interface.
        /// </summary>
        private void Interface_LoadPage()
        {
            try
            {
                // These flags are set on every request, including postbacks, before LoadHeader
                // runs.
                this.HasGrid = true;
                this.HasMaskedInput = true;
                this.HasCalendar = true;
                this.LoadHeader();
                // The dropdowns are filled and the fields reset only on the first GET. Postbacks
                // keep the user's selections and grid state from view state.
                if (!Page.IsPostBack)
                {
                    this.LoadComboTransportProvider();
                    this.LoadComboApplication();
                    // Runs after both combos are filled, so the "-1" placeholder item exists when
                    // Interface_ClearFields selects it.
                    this.Interface_ClearFields();
                }
            }
            catch (Exception vEx)
            {
                this.MasterPage.JavaScriptAlert(vEx.Message, MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Carrega os filtros.
        /// </summary>
        /// <returns></returns>
        private DataFieldCollection GetFilters()
        {
            // Each filter is added only when its field has a value, so an empty field places no
            // constraint on the query.
            DataFieldCollection vFilters = new DataFieldCollection();

            try
            {
                String vCard = txtCard.Text;
                String[] vLogDev;
                // The card text is split on '.' before the emptiness check. An empty string yields
                // one empty part, which is never used.
                vLogDev = vCard.Split('.');

                if (!String.IsNullOrEmpty(txtVehicle.Text))
                {
                    vFilters.Add(TableDefinitions.DeviceGenericLogTd._VEH_ID, this.txtVehicle.Text);
                }
                if (!String.IsNullOrEmpty(txtCard.Text))
                {
                    // With fewer than three parts, indexing throws. The catch below passes it on
                    // to the caller, so no partial filter set is returned.
                    vFilters.Add(TableDefinitions.DeviceGenericLogTd._ISS_ID, vLogDev[0]);
                    vFilters.Add(TableDefinitions.DeviceGenericLogTd._CD_ID, vLogDev[1]);
                    vFilters.Add(TableDefinitions.DeviceGenericLogTd._CRD_SNR, vLogDev[2].Split('-')[0]);
                }
                if (!String.IsNullOrEmpty(this.txtStartDate.Text))
                {
                    // Start date and hour are joined with a space and converted as one value.
                    // ValidateFields has already confirmed that both parts parse.
                    vFilters.Add(TableDefinitions.DeviceGenericLogTd._STARTDATE, Convert.ToDateTime(txtStartDate.Text + " " + txtStartHour.Text));
                }
                if (!String.IsNullOrEmpty(this.txtEndDate.Text))
                {
                    // The ":59" suffix matches the one in ValidateFields, so the end bound covers
                    // the full final minute.
                    vFilters.Add(TableDefinitions.DeviceGenericLogTd._ENDDATE, Convert.ToDateTime(txtEndDate.Text + " " + txtEndHour.Text + ":59"));
                }
                // "-1" is the placeholder value inserted by the combo loaders and means no
                // provider filter.
                if (this.ddlTransportProvider.SelectedValue != "-1")
                {
                    // Dropdown values arrive as strings and are converted to decimal for the ID
                    // column.
                    vFilters.Add(TableDefinitions.DeviceGenericLogTd._TP_ID, this.ddlTransportProvider.SelectedValue.DBToDecimal());
                }
                if (this.ddlApplication.SelectedValue != "-1")
                {
                    vFilters.Add(TableDefinitions.DeviceGenericLogTd._APP_ID, this.ddlApplication.SelectedValue.DBToDecimal());
                }
            }
            catch (Exception)
            {
                // Rethrows without change, so callers get the original exception and no partly
                // built filter set.
                throw;
            }
            return vFilters;
        }

        /// <summary>
        /// Limpa a máscara de um campo.
        /// </summary>
        /// <param name="pValue">Texto com máscara.</param>
        /// <returns>Texto sem máscara.</returns>
        private string ClearMask(string pValue)
        {
            // Strips '.', '-', '(', ')' and spaces. For example, "(11) 1234-5678" becomes
            // "1112345678".
            return pValue.Replace(".", string.Empty).Replace("-", string.Empty).Replace("(", string.Empty).Replace(")", string.Empty).Replace(" ", string.Empty);
        }

        /// <summary>
        /// Limpa os campos da interface.
        /// </summary>
        private void Interface_ClearFields()
        {
            try
            {
                // "-1" selects the placeholder item added by the combo loaders. It is the same
                // value GetFilters treats as "no filter".
                this.ddlTransportProvider.SelectedValue = "-1";
                this.ddlApplication.SelectedValue = "-1";
                this.txtVehicle.Text = string.Empty;
                this.txtCard.Text = string.Empty;
                this.txtStartDate.Text = string.Empty;
                // The hour boxes are reset to default values from the page's local resources, not
                // left blank. Only the dates must be entered again before filtering.
                this.txtStartHour.Text = GetLocalResourceObject("StartHour").ToString();
                this.txtEndDate.Text = string.Empty;
                this.txtEndHour.Text = GetLocalResourceObject("EndHour").ToString();
                // Binding a null source empties the grid, so stale rows from an earlier search are
                // not kept in view state.
                this.grdDeviceGenericList.DataSource = null;
                this.grdDeviceGenericList.DataBind();
                this.grdDeviceGenericList.Visible = false;
                this.Wuc_Paginacao1.Visible = false;
            }
            catch (Exception vEx)
            {
                this.MasterPage.JavaScriptAlert(vEx.Message, MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Carrega o combo de Transport Providers.
        /// </summary>
        private void LoadComboTransportProvider()
        {
            // Clearing first prevents duplicate items if the combo is loaded again.
            this.ddlTransportProvider.Items.Clear();
            // With AppendDataBoundItems set, DataBind keeps the placeholder added below ahead of
            // the database rows instead of replacing it.
            this.ddlTransportProvider.AppendDataBoundItems = true;
            this.ddlTransportProvider.DataTextField = TableDefinitions.TransportProvidersTd._TP_DESC.Name;
            this.ddlTransportProvider.DataValueField = TableDefinitions.TransportProvidersTd._TP_ID.Name;
            this.ddlTransportProvider.Items.Add(new System.Web.UI.WebControls.ListItem(this.GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
            // ReturnObject is cast straight to DataTable, so LoadCombo must return a table in that
            // property.
            this.ddlTransportProvider.DataSource = (DataTable)TransportProviders.LoadCombo(LocalInstance.ConnectionInfo).ReturnObject;
            this.ddlTransportProvider.DataBind();
        }

        /// <summary>
        /// Carrega o combo de applications.
        /// </summary>
        private void LoadComboApplication()
        {
            this.ddlApplication.Items.Clear();
            // Same pattern as the provider combo: clear, keep the appended placeholder, then bind
            // the rows from the database.
            this.ddlApplication.AppendDataBoundItems = true;
            this.ddlApplication.DataTextField = TableDefinitions.ApplicationTd._APP_DESCSHORT.Name;
            this.ddlApplication.DataValueField = TableDefinitions.ApplicationTd._APP_ID.Name;
            this.ddlApplication.Items.Add(new System.Web.UI.WebControls.ListItem(this.GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
            // The false argument is passed through to Applications.LoadCombo unchanged.
            this.ddlApplication.DataSource = (DataTable)CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.Applications.LoadCombo(LocalInstance.ConnectionInfo, false).ReturnObject;
            this.ddlApplication.DataBind();
        }

        #endregion

        #region Event Methods

        /// <summary>
        /// Método disparado ao carregar a página.
        /// </summary>
        /// <param name="sender">Objeto que disparou o evento.</param>
        /// <param name="e">Argumentos que alimentaram o evento.</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Every request, postback or not, goes through Interface_LoadPage.
            this.Interface_LoadPage();
        }

        /// <summary>
        /// Método disparado ao clicar no botão de Filtrar.
        /// </summary>
        /// <param name="sender">Objeto que disparou o evento.</param>
        /// <param name="e">Argumentos que alimentaram o evento.</param>
        protected void btnFilter_Click(object sender, EventArgs e)
        {
            // A new filter always starts at page 1, because the pager's current page may not exist
            // for the new result set.
            this.Interface_LoadList(1);
        }

        /// <summary>
        /// Método disparado ao clicar do botão de Limpar.
        /// </summary>
        /// <param name="sender">Objeto que disparou o evento.</param>
        /// <param name="e">Argumentos que alimentaram o evento.</param>
        protected void btnClear_Click(object sender, EventArgs e)
        {
            // Resets the form and hides the grid and pager. No query is made.
            this.Interface_ClearFields();
        }

        /// <summary>
        /// Método disparado ao clicar no botão de Exportar.
        /// </summary>
        /// <param name="sender">Objeto que disparou o evento.</param>
        /// <param name="e">Argumentos que alimentaram o evento.</param>
        protected void btnExport_Click(object sender, EventArgs e)
        {
            OperationResult vResult;
            DataFieldCollection vFilters;
            // The export uses the same validation and filters as the grid, so it returns the rows
            // the filter describes.
            OperationResult vRes = this.ValidateFields();
            if (vRes.IsValid)
            {
                try
                {
                    vFilters = this.GetFilters();
                    // This overload has no page arguments and returns a DataTable with every
                    // matching row, unlike the paged Data result.
                    vResult = DeviceGenericLogList.List(LocalInstance.ConnectionInfo, vFilters);
                    if (vResult.IsValid)
                    {
                        DataTable vData = (DataTable)vResult.ReturnObject;
                        // An empty or null result shows an alert instead of sending an empty file.
                        if (vData != null && vData.Rows.Count > 0)
                        {
                            this.ToXLSX(vData);
                        }
                        else
                        {
                            this.MasterPage.JavaScriptAlert(this.GetLocalResourceObject("NoDataToExport").ToString(), MasterPages.BaseMaster.JavaScriptAlertType.Error);
                        }
                    }
                    else
                    {
                        // When List fails, this shows the fixed "NoDateFilterSelected" resource
                        // text, not the messages carried in vResult.
                        this.MasterPage.JavaScriptAlert(this.GetLocalResourceObject("NoDateFilterSelected").ToString(), MasterPages.BaseMaster.JavaScriptAlertType.Error);
                    }
                }
                catch (Exception vEx)
                {
                    this.MasterPage.JavaScriptAlert(vEx.Message, MasterPages.BaseMaster.JavaScriptAlertType.Error);
                }
            }
            else
            {
                this.MasterPage.JavaScriptAlert(global::Extensions.GetErrorMessages(vRes), MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }

        }

        /// <summary>
        /// Exporta os dados passados como parâmetro para um arquivo aberto com o Excel.
        /// </summary>
        /// <param name="pData">Dados à serem exportados.</param>
        private void ToXLSX(DataTable pData)
        {
            string vFileName = "Record097";

            OfficeOpenXml.ExcelPackage vExcelPackage = new OfficeOpenXml.ExcelPackage();
            // The worksheet takes the page title as its name. Row 1 holds the seven localized
            // column headers.
            OfficeOpenXml.ExcelWorksheet vExcelWorksheet = vExcelPackage.Workbook.Worksheets.Add(this.Title);
            vExcelWorksheet.SetValue(1, 1, this.GetLocalResourceObject("ExcelColumnTransportProvider").ToString());
            vExcelWorksheet.SetValue(1, 2, this.GetLocalResourceObject("ExcelColumnVehicle").ToString());
            vExcelWorksheet.SetValue(1, 3, this.GetLocalResourceObject("ExcelColumnCard").ToString());
            vExcelWorksheet.SetValue(1, 4, this.GetLocalResourceObject("ExcelColumnApplication").ToString());
            vExcelWorksheet.SetValue(1, 5, this.GetLocalResourceObject("ExcelColumnDate").ToString());
            vExcelWorksheet.SetValue(1, 6, this.GetLocalResourceObject("ExcelColumnMessage").ToString());
            vExcelWorksheet.SetValue(1, 7, this.GetLocalResourceObject("ExcelColumnError").ToString());

            // Data row vLine goes to sheet row vLine + 2, below the header. For example, the first
            // DataRow (index 0) fills row 2. Columns 1 to 7 follow the header order.
            for (int vLine = 0; vLine < pData.Rows.Count; vLine++)
            {
                vExcelWorksheet.SetValue(vLine + 2, 1, pData.Rows[vLine][TableDefinitions.TransportProvidersTd._TP_DESC.Name].ToString());
                vExcelWorksheet.SetValue(vLine + 2, 2, pData.Rows[vLine][TableDefinitions.DeviceGenericLogTd._VEH_ID.Name].ToString());
                vExcelWorksheet.SetValue(vLine + 2, 3, pData.Rows[vLine][TableDefinitions.DeviceGenericLogTd._CARD.Name].ToString());
                vExcelWorksheet.SetValue(vLine + 2, 4, pData.Rows[vLine][TableDefinitions.ApplicationTd._APP_DESCSHORT.Name].ToString());
                // The date is written with the DataTable's default ToString, not the
                // DateOutPutConfig format used in the grid.
                vExcelWorksheet.SetValue(vLine + 2, 5, pData.Rows[vLine][TableDefinitions.DeviceGenericLogTd._DGL_DATETIME.Name].ToString());
                vExcelWorksheet.SetValue(vLine + 2, 6, pData.Rows[vLine][TableDefinitions.DeviceGenericLogTd._DGL_MESSAGE.Name].ToString());
                vExcelWorksheet.SetValue(vLine + 2, 7, pData.Rows[vLine][TableDefinitions.DeviceGenericLogTd._DGL_INTERRORTYPE.Name].ToString());
            }

            // Clearing the response drops any page markup already buffered, so the body holds only
            // the workbook bytes.
            Response.Clear();

            Response.ContentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
            // The file name is the fixed prefix plus a timestamp to the millisecond
            // ("yyyyMMddHHmmssfff"), which keeps repeated exports from sharing a name.
            Response.AddHeader("content-disposition", "attachment;  filename=" + vFileName + DateTime.Now.ToString("yyyyMMddHHmmssfff") + ".xlsx");
            Response.BinaryWrite(vExcelPackage.GetAsByteArray());
            // Response.End stops the rest of the page lifecycle, so no HTML is added after the
            // file.
            Response.End();

            this.releaseObject(vExcelPackage);
        }

        /// <summary>
        /// Libera o objeto do Excel, fechando seu arquivo.
        /// </summary>
        /// <param name="pObj">Objeto do Excel.</param>
        private void releaseObject(object pObj)
        {
            try
            {
                try
                {
                    // Any exception from the release is caught below and shown as an alert, with
                    // the full exception text.
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(pObj);
                    pObj = null;
                }
                catch (Exception vEx)
                {
                    pObj = null;
                    this.MasterPage.JavaScriptAlert(vEx.ToString(), MasterPages.BaseMaster.JavaScriptAlertType.Error);
                }
            }
            finally
            {
                // The finally block always forces a garbage collection, whether or not the release
                // succeeded.
                GC.Collect();
            }
        }

        /// <summary>
        /// Método de linha de dados do grid é populado.
        /// </summary>
        /// <param name="sender">Objeto que disparou o evento.</param>
        /// <param name="e">Linha de dados do grid.</param>
        protected void grdDeniedReasonList_RowDataBound(object sender, System.Web.UI.WebControls.GridViewRowEventArgs e)
        {
            // Header, footer and pager rows have no DataItem, so only data rows are changed.
            if (e.Row.RowType == System.Web.UI.WebControls.DataControlRowType.DataRow)
            {
                DataRowView vRow = (DataRowView)e.Row.DataItem;
                if (vRow["DGL_DATETIME"] != DBNull.Value)
                {
                    // Replaces the raw datetime with text formatted by the "DateOutPutConfig" app
                    // setting. Null values are left as they are.
                    vRow["DGL_DATETIME"] = Convert.ToDateTime(vRow["DGL_DATETIME"]).ToString(ConfigurationManager.AppSettings["DateOutPutConfig"]);
                }
            }
        }

        #endregion

        #region WebUserControl


        /// <summary>
        /// Popula o grid.
        /// </summary>
        public void PopulateSource(Data.Paging paging)
        {
            // Called by the pager control through IPaging. The paging argument is not used. The
            // page number is read back from Wuc_Paginacao1.atualpage, and the full validate,
            // filter and list path runs again.
            this.Interface_LoadList(Wuc_Paginacao1.atualpage);
        }
        #endregion
    }
}
