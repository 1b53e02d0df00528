/*
 * Lists usage plan closures in a paged grid, filtered by user id, user name and a month/year pair.
 * Page_Load registers scripts and, on the first request only, fills the year and month lists. The
 * filter button and the pager callback both call Interface_LoadCardUsageList with the pager's
 * current page. That method builds a field collection, calls UsagePlanClosure.List, then binds the
 * grid and updates the pager, or shows the error messages as an alert. During binding, each data
 * row gets a computed percentage column and its amounts are formatted in the configured UI
 * culture.
 */
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Web.UI.WebControls;
using System.Threading;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class CardUsageHistoryList : BaseSeltefenPage, System.Web.SessionState.IRequiresSessionState, IPaging
    {
        private void Interface_LoadCardUsageList()
        {
            // Reads the page number from the pager control, so filtering reloads the page the
            // pager currently shows.
            Interface_LoadCardUsageList(this.Wuc_Paginacao1.atualpage);
        }

        private void Interface_LoadCardUsageList(int pPage)
        {
            OperationResult oResult = new OperationResult();
            DataFieldCollection fields = new DataFieldCollection();

            // Each text filter is added only when it has non-whitespace content, so blank boxes do
            // not restrict the query.
            if (!string.IsNullOrEmpty(this.txtUserId.Text.Trim()))
                fields.Add(TableDefinitions.UsagePlanClosureDtTd._USR_ID, this.txtUserId.Text);

            if (!string.IsNullOrEmpty(this.txtUserName.Text.Trim()))
                fields.Add(TableDefinitions.UsagePlanClosureDtTd._UPCDT_USRNAME, this.txtUserName.Text);

            // The month range filter applies only when both a month and a year are selected.
            if (!string.IsNullOrEmpty(this.ddlMonth.SelectedValue) && !string.IsNullOrEmpty(this.ddlYear.SelectedValue))
            {
                // The month list holds unpadded values 1 to 12, so the value is padded to match
                // the exact "dd/MM/yyyy" pattern; for example, month 3 becomes "03".
                string month = Convert.ToInt32(this.ddlMonth.SelectedValue).ToString("00");
                DateTime usageDateIni = DateTime.ParseExact("01" + "/" + month + "/" + this.ddlYear.SelectedValue, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                // The end is one second before the first day of the next month, so the range
                // covers the whole selected month inclusively.
                DateTime usageDateFim = usageDateIni.AddMonths(1).AddSeconds(-1);

                fields.Add(TableDefinitions.UsagePlanClosureDtTd._UPCDT_USAGEDATE_INI, usageDateIni);
                fields.Add(TableDefinitions.UsagePlanClosureDtTd._UPCDT_USAGEDATE_FIM, usageDateFim);
            }

            oResult = CYREVIA.Mercury.DataObjects.UsagePlanClosure.List(LocalInstance.ConnectionInfo, fields, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));

            if (oResult.IsValid)
            {
                CYREVIA.Framework.DataBase.Data cardUsageList = (CYREVIA.Framework.DataBase.Data)oResult.ReturnObject;
                this.grdUsagePlanClosure.DataSource = cardUsageList.dataTable;
                this.grdUsagePlanClosure.DataBind();
                // The pager receives the paging details returned with the data so it can render
                // its page links.
                this.Wuc_Paginacao1.Paging(cardUsageList.paging);
            }
            else
            {
                MasterPage.JavaScriptAlert(oResult.GetErrorMessages());
            }
        }

        private void Interface_LoadPage()
        {
            try
            {
                MasterPage.AddJavaScript("Pages/CardUsageHistoryList/CardUsageHistoryList.js");

                this.HasGrid = true;
                LoadHeader();
                MasterPage.AddJavaScriptBodyOnLoad("PageIni();");

                // Filling the lists only on the first request keeps the user's selection across
                // postbacks.
                if (!Page.IsPostBack)
                {
                    this.Interface_LoadComboYear();
                    this.Interface_LoadComboMonth();
                }
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message);
            }
        }

        private void Interface_LoadComboYear()
        {
            List<System.Web.UI.WebControls.ListItem> years = new List<System.Web.UI.WebControls.ListItem>();

            try
            {
                // Starts at the current year and stops before the year five years back, giving
                // five entries; for current year Y, that is Y down to Y-4.
                for (int year = DateTime.Now.Year; year > DateTime.Now.AddYears(-5).Year; year--)
                {
                    years.Add(new System.Web.UI.WebControls.ListItem(year.ToString(), year.ToString()));
                }

                this.ddlYear.DataSource = years;
                this.ddlYear.DataBind();
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message);
            }
        }

        private void Interface_LoadComboMonth()
        {
            List<System.Web.UI.WebControls.ListItem> months = new List<System.Web.UI.WebControls.ListItem>();
            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;

            try
            {
                for (int i = 1; i <= 12; i++)
                {
                    // Only the month part of this date is used, to get the month name in the
                    // current thread culture.
                    DateTime dtFormat = new DateTime(1900, i, 1);

                    months.Add(new System.Web.UI.WebControls.ListItem(
                        culture.TextInfo.ToTitleCase(dtFormat.ToString("MMMM")),
                        i.ToString())
                    );
                }

                this.ddlMonth.DataSource = months;
                this.ddlMonth.DataBind();
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message);
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }

        protected void btnFilter_Click(object sender, EventArgs e)
        {
            Interface_LoadCardUsageList();
        }

        protected void btnPrint_Click(object sender, EventArgs e)
        {

        }

        protected void grdUsagePlanClosure_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Header and footer rows are skipped; only data rows hold amounts.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                DataRowView dRow = (DataRowView)e.Row.DataItem;

                // A bound field renders a null amount as "&nbsp;", which is treated as empty.
                if (e.Row.Cells[5].Text == "&nbsp;") e.Row.Cells[5].Text = string.Empty;
                if (e.Row.Cells[7].Text == "&nbsp;") e.Row.Cells[7].Text = string.Empty;

                // The percentage is computed only when both cell 5 and cell 7 are positive, which
                // also avoids dividing by zero.
                if (!string.IsNullOrEmpty(e.Row.Cells[5].Text) && double.Parse(e.Row.Cells[5].Text) > 0
                    && !string.IsNullOrEmpty(e.Row.Cells[7].Text) && double.Parse(e.Row.Cells[7].Text) > 0)
                {
                    // Cell 7 is taken as a percentage of cell 5, and cell 6 shows the remainder;
                    // for example, 50 of 200 gives 25, so cell 6 shows 75.
                    double dPercent = double.Parse(e.Row.Cells[7].Text) * 100 / double.Parse(e.Row.Cells[5].Text);
                    e.Row.Cells[6].Text = (100 - dPercent).ToString(); 
                }
                else
                {
                    e.Row.Cells[6].Text = 0.ToString();
                }

                // Currency formatting runs after the percentage step, because that step needs the
                // raw numeric text.
                if (!string.IsNullOrEmpty(e.Row.Cells[5].Text))
                    e.Row.Cells[5].Text = string.Format(new CultureInfo(LocalInstance.ValidatedSettings.UICulture), "{0:c}", Convert.ToDecimal(e.Row.Cells[5].Text));
                // Cell 6 is always set above, so it is always formatted; it is divided by 100
                // because the "p" format multiplies by 100, so 75 is shown as 75 percent.
                e.Row.Cells[6].Text = string.Format(new CultureInfo(LocalInstance.ValidatedSettings.UICulture), "{0:p}", Convert.ToDecimal(e.Row.Cells[6].Text) / 100);
                if (!string.IsNullOrEmpty(e.Row.Cells[7].Text))
                    e.Row.Cells[7].Text = string.Format(new CultureInfo(LocalInstance.ValidatedSettings.UICulture), "{0:c}", Convert.ToDecimal(e.Row.Cells[7].Text));
            }
        }

        protected void btnBack_Click(object sender, EventArgs e)
        {
            GoBackPage();
        }

        /// <summary>
        /// Pager callback; it ignores the paging argument and reads the current page from the pager
        /// control instead.
        /// </summary>
        public void PopulateSource(CYREVIA.Framework.DataBase.Data.Paging paging)
        {
            Interface_LoadCardUsageList(this.Wuc_Paginacao1.atualpage);
        }
    }
}
