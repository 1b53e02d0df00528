/*
 * Lists device generic log entries in a paged grid, filtered by a required date and hour range and
 * optional vehicle, card, transport provider and application, and exports the same filtered set to
 * an Excel workbook. On the first request, Page_Load fills both combos and resets the fields. The
 * Filter button and the pager callback go through Interface_LoadList, which runs ValidateFields,
 * builds the filter set with GetFilters and asks DeviceGenericLogList for one page. Export runs
 * the same validation and filters without paging and streams the rows as an .xlsx download.
 * Validation failures, error results and exceptions reach the user as JavaScript alerts raised
 * through the master page.
 */
using System;
using System.Configuration;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using OfficeOpenXml;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class DeviceGenericLog : BaseSeltefenPage, IPaging
    {
        #region Methods

        /// <summary>
        /// Reloads whichever page the pager currently shows, so the grid keeps its position when it
        /// is refreshed.
        /// </summary>
        private void Interface_LoadList() { Interface_LoadList(Wuc_Paginacao1.atualpage); }

        /// <summary>
        /// pPage is the page to show, and the page size comes from the validated settings. The
        /// paged call returns a Data object that holds both the rows and the paging state, which is
        /// handed to the pager.
        /// </summary>
        private void Interface_LoadList(int pPage)
        {
            OperationResult ret;
            DataFieldCollection fieldCol;
            var validateFields = ValidateFields();
            if (validateFields.IsValid)
            {
                try
                {
                    fieldCol = GetFilters();
                    ret = DeviceGenericLogList.List(LocalInstance.ConnectionInfo, fieldCol, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));

                    if (ret.IsValid)
                    {

                        var data = (Data)ret.ReturnObject;

                        
                        grdDeviceGenericList.DataSource = data.dataTable;
                        grdDeviceGenericList.DataBind();
                        grdDeviceGenericList.Visible = true;

                        Wuc_Paginacao1.Paging(data.paging);
                        // The pager is hidden when the filter matches nothing, so it never offers
                        // navigation over an empty grid.
                        Wuc_Paginacao1.Visible = data.dataTable.Rows.Count > 0;


                    }
                    else
                    {
                        ((BaseMaster)MasterPage).JavaScriptAlert(ret.GetErrorMessages(), 0);
                    }

                }
                catch (Exception e)
                {
                    ((BaseMaster)MasterPage).JavaScriptAlert(e.Message, 0);
                }
            }
            else
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(validateFields.GetErrorMessages(), 0);
            }
        }

        /// <summary>
        /// Collects resource keys such as "InvalidStartDate" rather than text, and every failed
        /// check is recorded, so one call can report several problems. The result is valid only
        /// when all four date and hour boxes are filled and parse, and the end is not before the
        /// start.
        /// </summary>
        private OperationResult ValidateFields()
        {
            var ret = new OperationResult();
            if (string.IsNullOrEmpty(txtStartDate.Text) || string.IsNullOrEmpty(txtStartHour.Text) || string.IsNullOrEmpty(txtEndDate.Text) || string.IsNullOrEmpty(txtEndHour.Text))
                ret.AddErrorMessage("NoDateFilterSelected");
            else
            {

                DateTime valueStartDate;
                TimeSpan valueStartHour;
                DateTime valueEndDate;
                TimeSpan valueEndHour;

                if (!DateTime.TryParse(txtStartDate.Text, out valueStartDate)) ret.AddErrorMessage("InvalidStartDate");
                if (!TimeSpan.TryParse(txtStartHour.Text, out valueStartHour)) ret.AddErrorMessage("InvalidStartHour");
                if (!DateTime.TryParse(txtEndDate.Text, out valueEndDate)) ret.AddErrorMessage("InvalidEndDate");
                // The end hour is typed as hours and minutes, and ":59" adds seconds so the range
                // covers the whole last minute. For example, "23:59" is parsed as 23:59:59.
                if (!TimeSpan.TryParse(txtEndHour.Text + ":59", out valueEndHour)) ret.AddErrorMessage("InvalidEndHour");

                // Both bounds are compared as date plus time values; when a TryParse above
                // failed, its value is the default and the error is already recorded.
                if (valueEndDate.Date + valueEndHour < valueStartDate.Date + valueStartHour)
                    ret.AddErrorMessage("InvalidDate");
            }

            return ret;
        }

        /// <summary>
        /// The grid, masked input and calendar flags and the header are set on every request. The
        /// combos and field defaults are set only on the first request.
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
                    // The combos are loaded before Interface_ClearFields because it selects their
                    // "-1" placeholder item, which must already exist.
                    LoadComboTransportProvider();
                    LoadComboApplication();

                    Interface_ClearFields();
                }
            }
            catch (Exception ex)
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(ex.Message, 0);
            }
        }

        /// <summary>
        /// Builds the query filters from the form. A filter is added only when its box is filled or
        /// its combo is off the "-1" placeholder. Combo values are converted to decimals with
        /// DBToDecimal.
        /// </summary>
        private DataFieldCollection GetFilters()
        {
            var fieldCol = new DataFieldCollection();

            try
            {
                var value = this.txtCard.Text;
                // On an empty box, Split returns a single empty element, so this line does not
                // throw before the emptiness check below.
                var concatenatedCardBreakDown = value.Split('.');

                if (!string.IsNullOrEmpty(txtVehicle.Text))
                    fieldCol.Add(DeviceGenericLogTd._VEH_ID, txtVehicle.Text);

                if (!string.IsNullOrEmpty(txtCard.Text))
                {
                    // A card is entered as three dot-separated parts; with fewer than three, the
                    // index below throws and the catch passes it on to the caller, so no
                    // partial filter set is returned.
                    fieldCol.Add(DeviceGenericLogTd._ISS_ID, concatenatedCardBreakDown[0]);
                    fieldCol.Add(DeviceGenericLogTd._CD_ID, concatenatedCardBreakDown[1]);
                    // The serial part is cut at the first dash. For example, "12.345.6789-0" gives
                    // issuer "12", id "345" and serial "6789".
                    fieldCol.Add(DeviceGenericLogTd._CRD_SNR, concatenatedCardBreakDown[2].Split('-')[0]);
                }
                if (!string.IsNullOrEmpty(txtStartDate.Text))
                    fieldCol.Add(DeviceGenericLogTd._STARTDATE, Convert.ToDateTime(txtStartDate.Text + " " + txtStartHour.Text));

                if (!string.IsNullOrEmpty(txtEndDate.Text))
                    fieldCol.Add(DeviceGenericLogTd._ENDDATE, Convert.ToDateTime(txtEndDate.Text + " " + txtEndHour.Text + ":59"));
                
                if(ddlTransportProvider.SelectedValue != "-1")
                    fieldCol.Add(DeviceGenericLogTd._TP_ID, ((string)ddlTransportProvider.SelectedValue).DBToDecimal());

                if (ddlApplication.SelectedValue != "-1")
                    fieldCol.Add(DeviceGenericLogTd._APP_ID, ((string)ddlApplication.SelectedValue).DBToDecimal());
            }
            catch (Exception)
            {
                throw;
            }

            return fieldCol;
        }

        private string ClearMask(string pValue)
        {
            // Strips common mask characters. For example, "(11) 1234-5678" becomes "1112345678".
            return pValue.Replace(".", string.Empty).Replace("-", string.Empty).Replace("(", string.Empty).Replace(")", string.Empty).Replace(" ", string.Empty);
        }

        /// <summary>
        /// Returns the form to its initial state. The hour boxes get default texts from the page's
        /// local resources, and the grid and pager are hidden until the next filter.
        /// </summary>
        private void Interface_ClearFields()
        {
            try
            {
                ddlTransportProvider.SelectedValue = "-1";
                ddlApplication.SelectedValue = "-1";

                txtVehicle.Text = string.Empty;
                txtCard.Text = string.Empty;
                txtStartDate.Text = string.Empty;
                txtStartHour.Text = GetLocalResourceObject("StartHour").ToString();
                txtEndDate.Text = string.Empty;
                txtEndHour.Text = GetLocalResourceObject("EndHour").ToString();

                // Binding null clears any rows kept from an earlier result.
                grdDeviceGenericList.DataSource = null;
                grdDeviceGenericList.DataBind();
                grdDeviceGenericList.Visible = false;

                Wuc_Paginacao1.Visible = false;
            }
            catch (Exception ex)
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(ex.Message, 0);
            }
        }

        private void LoadComboTransportProvider()
        {
                ddlTransportProvider.Items.Clear();
                ddlTransportProvider.AppendDataBoundItems = true; // coloca o default item e depois da append nos dados
                ddlTransportProvider.DataTextField = TransportProvidersTd._TP_DESC.Name;
                ddlTransportProvider.DataValueField = TransportProvidersTd._TP_ID.Name;
                // The placeholder item is added before DataBind, and AppendDataBoundItems keeps it
                // at the top. Its "-1" value is what GetFilters treats as "no transport provider
                // filter".
                ddlTransportProvider.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
                ddlTransportProvider.DataSource = (DataTable)TransportProviders.LoadCombo(LocalInstance.ConnectionInfo).ReturnObject;
                ddlTransportProvider.DataBind();
        }

        private void LoadComboApplication()
        {
            ddlApplication.Items.Clear();

            ddlApplication.AppendDataBoundItems = true; // coloca o default item e depois da append nos dados
            ddlApplication.DataTextField = ApplicationTd._APP_DESCSHORT.Name;
            ddlApplication.DataValueField = ApplicationTd._APP_ID.Name;
            // Same placeholder pattern as the transport provider combo. The false argument is
            // passed through to Applications.LoadCombo unchanged.
            ddlApplication.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));

            ddlApplication.DataSource = (DataTable)Applications.LoadCombo(LocalInstance.ConnectionInfo, false).ReturnObject;
            ddlApplication.DataBind();
        }
        #endregion

        #region Events
        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }

        protected void btnFilter_Click(object sender, EventArgs e)
        {
            // A new filter always starts at page 1, so a page number from an earlier result is not
            // reused.
            Interface_LoadList(1);
        }

        protected void btnClear_Click(object sender, EventArgs e)
        {
            Interface_ClearFields();
        }

        /// <summary>
        /// Uses the same validation and filters as the grid, but the query has no page arguments,
        /// and its result is cast to a plain DataTable, not a Data object. A workbook is produced
        /// only when at least one row comes back; otherwise the user is alerted instead.
        /// </summary>
        protected void btnExport_Click(object sender, EventArgs e)
        {
            OperationResult ret;
            DataFieldCollection fieldCol;
            var validateFields = ValidateFields();
            DataTable DataTable;
            if (validateFields.IsValid)
            {
                try
                {
                    fieldCol = GetFilters();
                    ret = DeviceGenericLogList.List(LocalInstance.ConnectionInfo, fieldCol);

                    if (ret.IsValid)
                    {
                        DataTable = (DataTable)ret.ReturnObject;

                        if (DataTable != null && DataTable.Rows.Count > 0)
                        {
                            ToXLSX(DataTable);
                        }
                        else
                        {
                            ((BaseMaster)MasterPage).JavaScriptAlert(GetLocalResourceObject("NoDataToExport").ToString(), 0);
                        }
                    }
                    else
                    {
                        ((BaseMaster)MasterPage).JavaScriptAlert(GetLocalResourceObject("NoDateFilterSelected").ToString(), 0);
                    }

                }
                catch (Exception e2)
                {
                    ((BaseMaster)MasterPage).JavaScriptAlert(e2.Message, 0);
                }
            }
            else
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(validateFields.GetErrorMessages(), 0);
            }
        }

        /// <summary>
        /// Builds one worksheet named after the page title. Row 1 holds the seven localized
        /// headers, and data row i goes to sheet row i + 2, so the first record lands on row 2.
        /// Each column is read by its table-definition name and written as text.
        /// </summary>
        private void ToXLSX(DataTable pData)
        {
            var resultFile = "Record097";
            ExcelPackage objExcelPackage = new ExcelPackage();
            ExcelWorksheet objWorksheet = objExcelPackage.Workbook.Worksheets.Add(Title);

            objWorksheet.SetValue(1, 1, GetLocalResourceObject("ExcelColumnTransportProvider").ToString());
            objWorksheet.SetValue(1, 2, GetLocalResourceObject("ExcelColumnVehicle").ToString());
            objWorksheet.SetValue(1, 3, GetLocalResourceObject("ExcelColumnCard").ToString());
            objWorksheet.SetValue(1, 4, GetLocalResourceObject("ExcelColumnApplication").ToString());
            objWorksheet.SetValue(1, 5, GetLocalResourceObject("ExcelColumnDate").ToString());
            objWorksheet.SetValue(1, 6, GetLocalResourceObject("ExcelColumnMessage").ToString());
            objWorksheet.SetValue(1, 7, GetLocalResourceObject("ExcelColumnError").ToString());

            for (int i = 0; i < pData.Rows.Count; i++)
            {
                objWorksheet.SetValue(i + 2, 1, pData.Rows[i][TransportProvidersTd._TP_DESC.Name].ToString());
                objWorksheet.SetValue(i + 2, 2, pData.Rows[i][DeviceGenericLogTd._VEH_ID.Name].ToString());
                objWorksheet.SetValue(i + 2, 3, pData.Rows[i][DeviceGenericLogTd._CARD.Name].ToString());
                objWorksheet.SetValue(i + 2, 4, pData.Rows[i][ApplicationTd._APP_DESCSHORT.Name].ToString());
                objWorksheet.SetValue(i + 2, 5, pData.Rows[i][DeviceGenericLogTd._DGL_DATETIME.Name].ToString());
                objWorksheet.SetValue(i + 2, 6, pData.Rows[i][DeviceGenericLogTd._DGL_MESSAGE.Name].ToString());
                objWorksheet.SetValue(i + 2, 7, pData.Rows[i][DeviceGenericLogTd._DGL_INTERRORTYPE.Name].ToString());
            }

            // The response is cleared so only the workbook bytes are sent. The attachment header
            // makes the browser download the file instead of showing it.
            Response.Clear();
            Response.ContentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
            // The file name is the fixed prefix followed by the current local time to the
            // millisecond (yyyyMMddHHmmssfff) and ".xlsx".
            Response.AddHeader("content-disposition", "attachment;  filename=" + resultFile + DateTime.Now.ToString("yyyyMMddHHmmssfff") + ".xlsx");
            Response.BinaryWrite(objExcelPackage.GetAsByteArray());
            Response.End();

            releaseObject(objExcelPackage);
        }

        /// <summary>
        /// Passes the object to Marshal.ReleaseComObject. Any exception is shown to the user as an
        /// alert with its full text, and a garbage collection is forced in every case.
        /// </summary>
        private void releaseObject(object obj)
        {
            try
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(obj);
                obj = null;
            }
            catch (Exception ex)
            {
                obj = null;
                ((BaseMaster)MasterPage).JavaScriptAlert(ex.ToString(), 0);
            }
            finally
            {
                GC.Collect();
            }
        }
        /// <summary>
        /// For data rows only, the date-time column is rewritten as text in the format named by the
        /// "DateOutPutConfig" app setting.
        /// </summary>
        protected void grdDeniedReasonList_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                DataRowView row = (DataRowView)e.Row.DataItem;
                // Only a null reference is excluded here; a DBNull value still goes on to
                // Convert.ToDateTime.
                if (row["DGL_DATETIME"] != null)
                {
                   
                    row["DGL_DATETIME"] = Convert.ToDateTime(row["DGL_DATETIME"]).ToString(ConfigurationManager.AppSettings["DateOutPutConfig"]);
                    
                }
               
            }
        }

        /// <summary>
        /// The pager's IPaging callback. The paging argument is not read, and the list is reloaded
        /// at the pager's current page.
        /// </summary>
        public void PopulateSource(Data.Paging paging)
        {
            Interface_LoadList(Wuc_Paginacao1.atualpage);
        }
        #endregion
    }
}
