/*
 * Shows the log entries either for a whole SAP integration run (SIMT_ID) or for one detail row
 * (SIDT_ID). The header changes with the case: FillForm shows the run summary panel logSIMT when
 * SIDT_ID is absent, and otherwise the logSIDT panel, filled from query-string values. The grid
 * comes from SAPIntegration.ListLog, filtered by whichever ids are present, with the page size
 * read from txtPageSize, which is set to 100 on the first load. Refresh and the pager both reload
 * the current page. Back returns to the details list when Origin is Detail, and to the run list
 * otherwise.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class SAPIntegrationLogList : BaseSeltefenPage, IPaging
    {
        #region Private Methods
        #region ApplyPermissions
        /// <summary>
        /// Has no body; it is called on every request.
        /// </summary>
        private void ApplyPermissions()
        {
        }
        #endregion

        #region Interface_LoadList
        /// <summary>
        /// Used by the first load and by Refresh; it takes the pager's current page.
        /// </summary>
        private void Interface_LoadList()
        {
            Interface_LoadList(this.Wuc_Paginacao1.atualpage);
        }

        private void Interface_LoadList(int pPage)
        {
            OperationResult objOperationResult = new OperationResult();
            DataFieldCollection fields = new DataFieldCollection();

            try
            {
                // Each id is added only when present, so both can filter together. With neither
                // present, ListLog gets no id filter.
                if (!string.IsNullOrEmpty(Request.QueryString["SIMT_ID"]))
                {
                    fields.Add(TableDefinitions.SAPIntegrationMtTd._SIMT_ID, Request.QueryString["SIMT_ID"]);
                }

                if (!string.IsNullOrEmpty(Request.QueryString["SIDT_ID"]))
                {
                    fields.Add(TableDefinitions.SAPIntegrationDtTd._SIDT_ID, Request.QueryString["SIDT_ID"]);
                }

                // The page size is read from the text box on each reload, so an edited value takes
                // effect on the next Refresh.
                objOperationResult = SAPIntegration.ListLog(LocalInstance.ConnectionInfo, fields, pPage, txtPageSize.Text.DBToUInt16());
                if (objOperationResult.IsValid)
                {
                    Data data = (Data)objOperationResult.ReturnObject;
                    this.grdSAPIntegrationLog.DataSource = data.dataTable;
                    this.grdSAPIntegrationLog.DataBind();
                    this.Wuc_Paginacao1.Paging(data.paging);
                    // Hides the pager when the returned page has no rows.
                    this.Wuc_Paginacao1.Visible = data.dataTable.Rows.Count > 0;
                }
                else
                {
                    this.MasterPage.JavaScriptAlert(objOperationResult.GetErrorMessages(), (int)BaseMaster.JavaScriptAlertType.Error);
                }
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, (int)BaseMaster.JavaScriptAlertType.Error);
            }
        }
        #endregion

        #region Interface_LoadPage
        /// <summary>
        /// The flags, LoadHeader and ApplyPermissions run on every request. The page size, the
        /// header and the grid are set only on the first request.
        /// </summary>
        private void Interface_LoadPage()
        {
            try
            {
                this.HasGrid = true;
                this.HasMaskedInput = true;
                this.HasCalendar = true;

                this.LoadHeader();
                this.ApplyPermissions();
                if (!Page.IsPostBack)
                {
                    // Must be set before Interface_LoadList, which reads this box for the page
                    // size.
                    this.txtPageSize.Text = "100";
                    this.FillForm();
                    this.Interface_LoadList();
                }
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, (int)BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// An absent SIDT_ID selects the run summary, read from the database. A present SIDT_ID
        /// selects the detail header, built entirely from query-string values.
        /// </summary>
        private void FillForm()
        {
            if (string.IsNullOrEmpty(Request.QueryString["SIDT_ID"]))
            {
                DataFieldCollection fields = new DataFieldCollection();

                if (!string.IsNullOrEmpty(Request.QueryString["SIMT_ID"]))
                {
                    fields.Add(TableDefinitions.SAPIntegrationMtTd._SIMT_ID, Request.QueryString["SIMT_ID"]);
                }
                // With no SIMT_ID the query has no filter, and the summary still reads only the
                // first returned row.
                OperationResult objOperationResult = SAPIntegration.List(LocalInstance.ConnectionInfo, fields);

                if (objOperationResult.IsValid)
                {
                    DataTable dt = (DataTable)objOperationResult.ReturnObject;

                    DateTime start = dt.Rows[0]["SIMT_START"].DBToDateTime(), end = dt.Rows[0]["SIMT_END"].DBToDateTime();
                    // A start in year 1 (the year of DateTime.MinValue) is shown as "-".
                    if (start.Year != 1)
                    {
                        litStartValue.Text = start.ToString(LocalInstance.ValidatedSettings.DateTimeOutPut);
                    }
                    else
                    {
                        litStartValue.Text = "-";
                    }

                    // End and duration appear only when end is after start. For example, 08:00:00
                    // to 09:15:30 gives "01:15:30", with hours counted past 24 if needed.
                    if (end > start)
                    {
                        litEndValue.Text = end.ToString(LocalInstance.ValidatedSettings.DateTimeOutPut);

                        TimeSpan diff = end - start;
                        litDurationValue.Text = string.Format("{0:00}:{1:00}:{2:00}", (int)diff.TotalHours, diff.Minutes, diff.Seconds);
                    }
                    else
                    {
                        litEndValue.Text = "-";
                        litDurationValue.Text = "-";
                    }

                    // When success plus error equals the total, only the total is shown, so 5
                    // successes, 0 errors and a total of 5 shows "5".
                    int executed = dt.Rows[0]["SIMT_SUCCESS"].DBToUInt16() + dt.Rows[0]["SIMT_ERROR"].DBToUInt16();
                    int total = dt.Rows[0]["SIMT_TOTAL"].DBToUInt16();

                    litSuccessValue.Text = dt.Rows[0]["SIMT_SUCCESS"].ToString();
                    litErrorValue.Text = dt.Rows[0]["SIMT_ERROR"].ToString();
                    if (executed == total)
                    {
                        litTotalValue.Text = dt.Rows[0]["SIMT_TOTAL"].ToString();
                    }
                    else
                    {
                        litTotalValue.Text = string.Format("{0} de {1}", executed, total);
                    }
                }

                // Only one of the two header panels is visible at a time.
                logSIMT.Visible = true;
                logSIDT.Visible = false;
            }
            else
            {
                // Values copied from the URL are HTML-encoded before they reach the page. The date
                // is parsed and reformatted to the date-only output.
                litTripIdValue.Text = HttpUtility.HtmlEncode(Request.QueryString["UDTM_ID"]);
                litDateValue.Text = Request.QueryString["UDS_DTFINANCIAL"].DBToDateTime().ToString(LocalInstance.ValidatedSettings.DateOutPut);
                litLineValue.Text = HttpUtility.HtmlEncode(Request.QueryString["LD_DESCSHORT"]);
                litDriverValue.Text = HttpUtility.HtmlEncode(Request.QueryString["UDS_CRDSRNMOT"]);
                litVehicleValue.Text = HttpUtility.HtmlEncode(Request.QueryString["VEH_ID"]);
                litDirectionValue.Text = HttpUtility.HtmlEncode(Request.QueryString["LDR_ID"]);
                // The status label is looked up by resource key "SIDT_STATUS_" plus the query
                // value.
                litStatusValue.Text = GetLocalResourceObject("SIDT_STATUS_" + Request.QueryString["SIDT_STATUS"]).ToString();

                logSIMT.Visible = false;
                logSIDT.Visible = true;
            }
        }
        #endregion
        #endregion
        #region Protected Methods
        protected void Page_Load(object sender, EventArgs e)
        {
            this.Interface_LoadPage();
        }

        /// <summary>
        /// Reloads the current page using whatever page size is now in txtPageSize.
        /// </summary>
        protected void btnRefresh_Click(object sender, EventArgs e)
        {
            this.Interface_LoadList();
        }

        protected void grdSAPIntegrationLog_RowCommand(object sender, GridViewCommandEventArgs e)
        {
        }

        protected void grdSAPIntegrationLog_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                DataRowView drv = (DataRowView)e.Row.DataItem;
            }
        }

        /// <summary>
        /// An Origin of Detail goes back to the details list for the same SIMT_ID. Anything else
        /// goes to the run list.
        /// </summary>
        protected void btnBack_Click(object sender, EventArgs e)
        {
            if(Request.QueryString["Origin"] == "Detail") {
                Response.Redirect("SAPIntegrationDetailsList.aspx?SIMT_ID=" + Request.QueryString["SIMT_ID"]);
            }
            else {
                Response.Redirect("SAPIntegrationList.aspx");
            }
            
        }
        #endregion

        #region IPaging Members
        /// <summary>
        /// Ignores the paging argument and reloads at the pager's atualpage.
        /// </summary>
        public void PopulateSource(Data.Paging paging)
        {
            this.Interface_LoadList(this.Wuc_Paginacao1.atualpage);
        }
        #endregion
    }
}
