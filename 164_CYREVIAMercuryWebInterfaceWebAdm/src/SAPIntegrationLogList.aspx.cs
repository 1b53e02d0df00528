/*
 * Shows the log of an SAP integration run as a paged grid, filtered by the SIMT_ID and SIDT_ID
 * query-string values. On the first request, Page_Load runs Interface_LoadPage, which sets the
 * page size to 100, fills a header panel through FillForm and loads the first page. Later
 * postbacks reload the list from the refresh button or from the paging control's PopulateSource
 * callback. Both paths end in Interface_LoadList, which sends the filters, the current page and
 * the page-size text to SAPIntegration.ListLog. Data-layer errors and exceptions are shown as
 * JavaScript alerts through the master page.
 */
using System;
using System.Web;
using System.Web.Profile;
using System.Web.SessionState;
using System.Web.UI.WebControls;
using System.Data;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class SAPIntegrationLogList : BaseSeltefenPage, IRequiresSessionState, IPaging
    {
        #region Internal Variables

        protected DefaultProfile       Profile             { get { return (DefaultProfile)Context.Profile; } }
        protected HttpApplication      ApplicationInstance { get { return Context.ApplicationInstance; } }

        #endregion

        #region Interface Methods

        private void ApplyPermissions()
        {
        }

        private void Interface_LoadList()
        {
            // Reloads the page the paging control currently points at, so a refresh keeps the
            // user's position in the log.
            Interface_LoadList(Wuc_Paginacao1.atualpage);
        }

        private void Interface_LoadList(int pPage)
        {
            OperationResult wResult;
            DataFieldCollection wFields = new DataFieldCollection();
            try
            {
                // A filter is added only when its query-string value is non-empty, so a request
                // carrying neither key lists the log without either filter.
                if (!String.IsNullOrEmpty(Request.QueryString["SIMT_ID"])) wFields.Add(TableDefinitions.SAPIntegrationMtTd._SIMT_ID, Request.QueryString["SIMT_ID"]);
                if (!String.IsNullOrEmpty(Request.QueryString["SIDT_ID"])) wFields.Add(TableDefinitions.SAPIntegrationDtTd._SIDT_ID, Request.QueryString["SIDT_ID"]);

                // The page size comes from the text box on every call, so a new value typed by the
                // user takes effect on the next refresh or page change.
                wResult = SAPIntegration.ListLog(LocalInstance.ConnectionInfo, wFields, pPage, txtPageSize.Text.DBToUInt16());

                if (wResult.IsValid)
                {
                    var collection    = (CYREVIA.Framework.DataBase.Data)wResult.ReturnObject;
                    grdSAPIntegrationLog.DataSource         = collection.dataTable;
                    grdSAPIntegrationLog.DataBind();
                    Wuc_Paginacao1.Paging(collection.paging);
                    // The pager is hidden when the returned page has no rows.
                    Wuc_Paginacao1.Visible = collection.dataTable.Rows.Count > 0;
                }
                else
                {
                    ((BaseMaster)MasterPage).JavaScriptAlert(wResult.GetErrorMessages());
                }
            }
            catch(Exception ex)
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(ex.Message);
            }
        }

        private void Interface_LoadPage()
        {
            try
            {
                //Define if page has grid, masked input or calendar
                HasGrid = true;
                HasMaskedInput = true;
                HasCalendar = true;

                LoadHeader();
                ApplyPermissions();


                // Only the first request fills the header and loads the list. On postbacks the
                // grid is rebound only by the refresh button or the pager, and the page-size box
                // keeps whatever the user entered.
                if (!Page.IsPostBack)
                {
                    txtPageSize.Text = "100";
                    FillForm();
                    Interface_LoadList();
                }
            }
            catch (Exception ex)
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(ex.Message);
            }

        }

        private void FillForm()
        {
            // Without SIDT_ID the run summary panel (logSIMT) is filled from the database. With
            // SIDT_ID the trip panel (logSIDT) is filled from query-string values instead.
            if (String.IsNullOrEmpty(Request.QueryString["SIDT_ID"]))
            {
                DataFieldCollection wFields = new DataFieldCollection();
                if (!String.IsNullOrEmpty(Request.QueryString["SIMT_ID"])) wFields.Add(TableDefinitions.SAPIntegrationMtTd._SIMT_ID, Request.QueryString["SIMT_ID"]);
                var wResult = SAPIntegration.List(LocalInstance.ConnectionInfo, wFields);
                if (wResult.IsValid)
                {
                    var data = (DataTable)wResult.ReturnObject;
                    var wSTART = data.Rows[0]["SIMT_START"].DBToDateTime();
                    var wEND   = data.Rows[0]["SIMT_END"].DBToDateTime();

                    // A date with year 1, the year of DateTime.MinValue, is treated as having no
                    // start time and is shown as "-".
                    if (wSTART.Year != 1) litStartValue.Text = wSTART.ToString(LocalInstance.ValidatedSettings.DateTimeOutPut);
                    else litStartValue.Text = "-";

                    // End time and duration are shown only when the end is later than the start;
                    // otherwise both read "-".
                    if (wEND > wSTART)
                    {
                        litEndValue.Text = wEND.ToString(LocalInstance.ValidatedSettings.DateTimeOutPut);
                        TimeSpan diff = wEND - wSTART;
                        // Hours are not wrapped at 24. For example, a difference of 1 day, 2
                        // hours, 5 minutes and 3 seconds gives TotalHours 26.08, which is floored
                        // to 26 and shown as "26:05:03".
                        litDurationValue.Text = String.Format("{0:00}:{1:00}:{2:00}", Math.Floor(diff.TotalHours), diff.Minutes, diff.Seconds);
                    }
                    else
                    {
                        litEndValue.Text = "-";
                        litDurationValue.Text = "-";
                    }

                    // Success and error counts are added together and compared with the total. For
                    // example, success 8, error 1 and total 10 give 9, which differs from 10, so
                    // the text becomes "9 de 10". With total 9 it would show just "9".
                    int wSuccess = data.Rows[0]["SIMT_SUCCESS"].DBToUInt16() + data.Rows[0]["SIMT_ERROR"].DBToUInt16();
                    int wTotal   = data.Rows[0]["SIMT_TOTAL"].DBToUInt16();
                    litSuccessValue.Text = data.Rows[0]["SIMT_SUCCESS"].ToString();
                    litErrorValue.Text = data.Rows[0]["SIMT_ERROR"].ToString();
                    if (wSuccess == wTotal) litTotalValue.Text = data.Rows[0]["SIMT_TOTAL"].ToString();                        
                    else litTotalValue.Text = String.Format("{0} de {1}", wSuccess, wTotal);
                }

                logSIMT.Visible = true;
                logSIDT.Visible = false;
            }
            else
            {
                // These header values come straight from the query string and are HTML-encoded
                // before they go into the literals.
                litTripIdValue.Text     = HttpUtility.HtmlEncode(Request.QueryString["UDTM_ID"]);
                litDateValue.Text       = Request.QueryString["UDS_DTFINANCIAL"].DBToDateTime().ToString(LocalInstance.ValidatedSettings.DateOutPut);
                litLineValue.Text       = HttpUtility.HtmlEncode(Request.QueryString["LD_DESCSHORT"]);
                litDriverValue.Text     = HttpUtility.HtmlEncode(Request.QueryString["UDS_CRDSRNMOT"]);
                litVehicleValue.Text    = HttpUtility.HtmlEncode(Request.QueryString["VEH_ID"]);
                litDirectionValue.Text  = HttpUtility.HtmlEncode(Request.QueryString["LDR_ID"]);
                // The status text is looked up in the page's local resources under the key
                // "SIDT_STATUS_" followed by the query-string status value.
                litStatusValue.Text     = GetLocalResourceObject("SIDT_STATUS_" + Request.QueryString["SIDT_STATUS"]).ToString();

                logSIMT.Visible = false;
                logSIDT.Visible = true;
            }
        }
        #endregion

        #region Control Events

        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }

        protected void btnRefresh_Click(object sender, EventArgs e)
        {
            Interface_LoadList();
        }

        protected void grdSAPIntegrationLog_RowCommand(object sender, GridViewCommandEventArgs e)
        {
        }

        protected void grdSAPIntegrationLog_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                DataRowView dr = (DataRowView)e.Row.DataItem;
                
            }
        }

        protected void btnBack_Click(object sender, EventArgs e)
        {
            // Returning to the details list carries SIMT_ID forward so that list opens on the same
            // run. Any other Origin value goes back to the top-level integration list.
            if (Request.QueryString["Origin"] == "Detail") Response.Redirect("SAPIntegrationDetailsList.aspx?SIMT_ID=" + Request.QueryString["SIMT_ID"]);
            else Response.Redirect("SAPIntegrationList.aspx");
        }
        #endregion

        #region IPaging Membros

        public void PopulateSource(Data.Paging paging)
        {
            // The page number is read from the paging control rather than from the argument passed
            // in.
            Interface_LoadList(Wuc_Paginacao1.atualpage);
        }

        #endregion
    }
}
