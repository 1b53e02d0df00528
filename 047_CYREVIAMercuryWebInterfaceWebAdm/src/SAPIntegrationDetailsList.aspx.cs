/*
 * Shows the detail rows of one SAP integration run, chosen by the SIMT_ID query string, as a paged
 * grid under a summary header for that run. On the first request, Page_Load goes through
 * Interface_LoadPage, which fills the status filter, fills the header from SAPIntegration.List and
 * loads the grid. On postbacks, only the filter button and the pager's PopulateSource callback
 * reload the grid. Both go through Interface_LoadList, which always scopes the query to the
 * SIMT_ID and adds a status only when one is chosen. RowDataBound rewrites two cells of each data
 * row for display.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using CYREVIA.Framework.DataBase;

using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Classes;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class SAPIntegrationDetailsList : BaseSeltefenPage, IPaging
    {
        #region Private Methods

        #region ApplyPermissions
        /// <summary>
        /// Has no body; Interface_LoadPage calls it on every request, before the postback check.
        /// </summary>
        private void ApplyPermissions()
        {
        }
        #endregion

        #region LoadComboStatus
        /// <summary>
        /// The first item has an empty value, which Interface_LoadList reads as no status filter.
        /// The other items use the same SIDT_STATUS_ resource keys that RowDataBound builds from
        /// the SIDT_STATUS column, so the filter and the grid show the same labels.
        /// </summary>
        private void LoadComboStatus()
        {
            this.ddlStatus.Items.Clear();
            this.ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("SIDT_STATUS_ALL").ToString(), string.Empty));
            this.ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("SIDT_STATUS_P").ToString(), "P"));
            this.ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("SIDT_STATUS_S").ToString(), "S"));
            this.ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("SIDT_STATUS_E").ToString(), "E"));
        }
        #endregion

        #region Interface_LoadList
        /// <summary>
        /// Reloads at the page the pager currently shows, so filtering here keeps the current page
        /// number instead of going back to page 1.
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
                // The run id is read from the URL on every reload, so the grid stays tied to the
                // run in the query string.
                fields.Add(TableDefinitions.SAPIntegrationDtTd._SIMT_ID, Request.QueryString["SIMT_ID"]);

                if (!string.IsNullOrEmpty(this.ddlStatus.SelectedValue))
                {
                    fields.Add(TableDefinitions.SAPIntegrationDtTd._SIDT_STATUS, this.ddlStatus.SelectedValue);
                }

                // The page size comes from the validated settings. A valid result carries a Data
                // object holding both the rows and the paging state.
                objOperationResult = SAPIntegration.ListDetails(LocalInstance.ConnectionInfo, fields, pPage, (Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize)));

                // On an invalid result the grid is not rebound, and the error messages are shown
                // as a script alert.
                if (objOperationResult.IsValid)
                {
                    Data data = (Data)objOperationResult.ReturnObject;
                    this.grdSAPIntegrationDetails.DataSource = data.dataTable;
                    this.grdSAPIntegrationDetails.DataBind();
                    this.Wuc_Paginacao1.Paging(data.paging);
                    // Hides the pager whenever the returned page has no rows.
                    this.Wuc_Paginacao1.Visible = data.dataTable.Rows.Count > 0;
                }
                else
                {
                    ((BaseMaster)this.MasterPage).JavaScriptAlert(objOperationResult.GetErrorMessages(), (int)SR.Level.Error);
                }

            }
            catch (Exception ex)
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message, (int)SR.Level.Error);
            }
        }
        #endregion

        #region Interface_LoadPage
        /// <summary>
        /// The flags, LoadHeader and ApplyPermissions run on every request. The filter, header and
        /// grid are built only on the first request, and postbacks rely on the controls keeping
        /// their state. Any exception here becomes an error alert rather than a failed page.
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
                    // The combo must be filled before Interface_LoadList reads SelectedValue. At
                    // that point the first item is selected, so the first load has no status
                    // filter.
                    this.LoadComboStatus();
                    FillForm();
                    Interface_LoadList();
                }
            }
            catch (Exception ex)
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message, (int)SR.Level.Error);
            }
        }

        /// <summary>
        /// Fills the summary from the run's master row, always reading the first row of the result.
        /// </summary>
        private void FillForm()
        {
            DataFieldCollection fields = new DataFieldCollection();
            fields.Add(TableDefinitions.SAPIntegrationMtTd._SIMT_ID, Request.QueryString["SIMT_ID"]);
            OperationResult objOperationResult = SAPIntegration.List(LocalInstance.ConnectionInfo, fields);
            if (objOperationResult.IsValid)
            {
                DataTable dt = (DataTable)objOperationResult.ReturnObject;

                DateTime start = dt.Rows[0]["SIMT_START"].DBToDateTime(), end = dt.Rows[0]["SIMT_END"].DBToDateTime();
                // A start in year 1 (the year of DateTime.MinValue) is treated as no start and
                // shown as "-".
                if (start.Year != 1)
                {
                    litStartValue.Text = start.ToString(LocalInstance.ValidatedSettings.DateTimeOutPut);
                }
                else
                {
                    litStartValue.Text = "-";
                }

                // Duration uses total hours, so it does not wrap at 24. For example, a gap of 1
                // day, 2 h, 5 min and 9 s gives "26:05:09".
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

                // Executed is success plus error. When it differs from the total, both are shown:
                // 40 successes and 2 errors out of 50 gives "42 de 50".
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
        }
        #endregion

        #endregion

        #region Protected Methods
        protected void Page_Load(object sender, EventArgs e)
        {
            this.Interface_LoadPage();
        }

        protected void btnFilter_Click(object sender, EventArgs e)
        {
            this.Interface_LoadList();
        }

        protected void grdSAPIntegrationDetails_RowCommand(object sender, GridViewCommandEventArgs e)
        {
        }

        /// <summary>
        /// Cell indexes follow the grid's column order in the markup. Cell 2 gets a date-only
        /// format, and cell 8 gets the label from resource key "SIDT_STATUS_" plus the row's code,
        /// for example SIDT_STATUS_S.
        /// </summary>
        protected void grdSAPIntegrationDetails_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                DataRowView drv = (DataRowView)e.Row.DataItem;                
                e.Row.Cells[2].Text = drv["UDS_DTFINANCIAL"].DBToDateTime().ToString(LocalInstance.ValidatedSettings.DateOutPut);
                e.Row.Cells[8].Text = GetLocalResourceObject("SIDT_STATUS_" + drv["SIDT_STATUS"].ToString()).ToString();
            }
        }

        /// <summary>
        /// Returns to the run list with no query string.
        /// </summary>
        protected void btnBack_Click(object sender, EventArgs e)
        {
            Response.Redirect("SAPIntegrationList.aspx");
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
