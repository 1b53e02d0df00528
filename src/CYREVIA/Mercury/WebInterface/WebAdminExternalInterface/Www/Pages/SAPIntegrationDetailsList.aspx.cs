/*
 * Shows one SAP integration run, chosen by the SIMT_ID query value, as a summary header over a
 * paged grid of its detail rows that can be filtered by status. On the first request
 * Interface_LoadPage fills the status combo, and FillForm reads the run through the unpaged
 * SAPIntegration.List overload and writes start, end, duration and counts into literals.
 * Interface_LoadList then fetches one page from SAPIntegration.ListDetails. The filter button and
 * the pager's PopulateSource callback repeat only the detail load, so the header is not recomputed
 * on postbacks.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;

using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.Library;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class SAPIntegrationDetailsList : BaseSeltefenPage, IPaging
    {
        protected new DefaultProfile Profile { get { return (DefaultProfile)this.Context.Profile; } }
        protected new HttpApplication ApplicationInstance { get { return this.Context.ApplicationInstance; } }

        private void ApplyPermissions()
        {

        }

        private void LoadComboStatus()
        {
            ddlStatus.Items.Clear();
            // The first item's empty value stands for every status; only a non-empty selection
            // adds the SIDT_STATUS filter.
            ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("SIDT_STATUS_ALL").ToString(), string.Empty));
            ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("SIDT_STATUS_P").ToString(), "P"));
            ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("SIDT_STATUS_S").ToString(), "S"));
            ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("SIDT_STATUS_E").ToString(), "E"));
        }

        private void Interface_LoadList()
        {
            Interface_LoadList(Wuc_Paginacao1.atualpage);
        }
        private void Interface_LoadList(int pPage)
        {
            OperationResult operation;
            DataFieldCollection filterCollection = new DataFieldCollection();

            try
            {
                // The run id is always part of the filter and is read from the query string on
                // each load; postbacks keep it because they post back to the same URL.
                filterCollection.Add(TableDefinitions.SAPIntegrationDtTd._SIMT_ID, Request.QueryString["SIMT_ID"]);
                if (!String.IsNullOrEmpty(ddlStatus.SelectedValue)) filterCollection.Add(TableDefinitions.SAPIntegrationDtTd._SIDT_STATUS, ddlStatus.SelectedValue);

                // Returns a Data whose table is bound to the grid and whose paging state goes to
                // the pager, which is hidden when the page has no rows.
                operation = SAPIntegration.ListDetails(LocalInstance.ConnectionInfo, filterCollection, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));
                if (operation.IsValid)
                {
                    Data data = (Data)operation.ReturnObject;
                    grdSAPIntegrationDetails.DataSource = data.dataTable;
                    grdSAPIntegrationDetails.DataBind();
                    Wuc_Paginacao1.Paging(data.paging);
                    Wuc_Paginacao1.Visible = data.dataTable.Rows.Count > 0;
                }
                else
                {
                    this.MasterPage.JavaScriptAlert(operation.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
                }
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }

        #region Interface Methods

        private void Interface_LoadPage()
        {
            try
            {
                HasGrid = true;
                HasMaskedInput = true;
                HasCalendar = true;
                this.LoadHeader();
                this.ApplyPermissions();

                if (!Page.IsPostBack)
                {
                    this.LoadComboStatus();
                    // FillForm has no try block of its own. An exception there is caught below and
                    // shown as an alert, and the detail list is then not loaded.
                    this.FillForm();
                    this.Interface_LoadList();
                }
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }
        private void FillForm()
        {
            DataFieldCollection filterCollection = new DataFieldCollection();
            OperationResult operation;

            filterCollection.Add(TableDefinitions.SAPIntegrationMtTd._SIMT_ID, Request.QueryString["SIMT_ID"]);

            // This overload takes only the filter and returns a plain DataTable, and only its
            // first row is read.
            operation = SAPIntegration.List(LocalInstance.ConnectionInfo, filterCollection);
            if (operation.IsValid)
            {
                DataTable dt = (DataTable)operation.ReturnObject;

                DateTime dtStart = CYREVIA.Mercury.DataObjects.Extensions.DBToDateTime(dt.Rows[0]["SIMT_START"]);
                DateTime dtEnd = CYREVIA.Mercury.DataObjects.Extensions.DBToDateTime(dt.Rows[0]["SIMT_END"]);

                // A start whose year is 1, the year of DateTime.MinValue, is treated as absent and
                // shown as a dash.
                if(dtStart.Year != 1) litStartValue.Text = dtStart.ToString(LocalInstance.ValidatedSettings.DateTimeOutPut);
                else litStartValue.Text = "-";

                // End and duration are shown only when the end is later than the start; otherwise
                // both show a dash. Hours come from TotalHours rounded down, so they do not wrap
                // at 24: a run of 1 day, 1 hour, 30 minutes and 15 seconds shows 25:30:15.
                if (dtEnd > dtStart)
                {
                    litEndValue.Text = dtEnd.ToString(LocalInstance.ValidatedSettings.DateTimeOutPut);
                    TimeSpan ts = dtEnd - dtStart;
                    litDurationValue.Text = String.Format("{0:00}:{1:00}:{2:00}", Math.Floor(ts.TotalHours), ts.Minutes, ts.Seconds);
                }
                else
                {
                    litEndValue.Text = "-";
                    litDurationValue.Text = "-";
                }

                // Success and error counts are shown as stored. The total shows on its own when
                // success plus error equals it, and otherwise as processed of total: for example,
                // 7 plus 2 against 12 gives "9 de 12".
                Int32 intSuccess = CYREVIA.Mercury.DataObjects.Extensions.DBToUInt16(dt.Rows[0]["SIMT_SUCCESS"]) + CYREVIA.Mercury.DataObjects.Extensions.DBToUInt16(dt.Rows[0]["SIMT_ERROR"]);
                Int32 intTotal = CYREVIA.Mercury.DataObjects.Extensions.DBToUInt16(dt.Rows[0]["SIMT_TOTAL"]);
                litSuccessValue.Text = dt.Rows[0]["SIMT_SUCCESS"].ToString();
                litErrorValue.Text = dt.Rows[0]["SIMT_ERROR"].ToString();
                if (intSuccess == intTotal) litTotalValue.Text = dt.Rows[0]["SIMT_TOTAL"].ToString();
                else litTotalValue.Text = String.Format("{0} de {1}", intSuccess, intTotal);
            }            
        }

        #endregion

        #region Page Events

        protected void Page_Load(object sender, EventArgs e)
        {
            this.Interface_LoadPage();
        }

        protected void btnFilter_Click(object sender, EventArgs e)
        {
            Interface_LoadList();
        }

        protected void grdSAPIntegrationDetails_RowCommand(object sender, GridViewCommandEventArgs e)
        {

        }

        protected void grdSAPIntegrationDetails_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                DataRowView drv = (DataRowView)e.Row.DataItem;

                // The third cell is replaced by UDS_DTFINANCIAL formatted with the date-only
                // output setting. The ninth cell gets the resource text for SIDT_STATUS_ plus the
                // row's status code.
                e.Row.Cells[2].Text = CYREVIA.Mercury.DataObjects.Extensions.DBToDateTime(drv["UDS_DTFINANCIAL"]).ToString(LocalInstance.ValidatedSettings.DateOutPut);
                e.Row.Cells[8].Text = this.GetLocalResourceObject("SIDT_STATUS_" + drv["SIDT_STATUS"].ToString()).ToString();
            }
        }

        protected void btnBack_Click(object sender, EventArgs e)
        {
            // Redirects to the list page with no query values, so that page loads fresh with its
            // default filters and no success alert.
            Response.Redirect("SAPIntegrationList.aspx");
        }

        #endregion

        #region Paging

        //Classe para implementar a interface de Paginacao (obrigatório)
        /// <summary>
        /// Interface do Paging
        /// </summary>
        /// <param name="paging">Paging do objeto DataSet</param>
        public void PopulateSource(Data.Paging paging)
        {
            // Ignores its argument and reloads the pager's current page with the current status
            // selection.
            Interface_LoadList(Wuc_Paginacao1.atualpage);
        }

        #endregion
    }
}
