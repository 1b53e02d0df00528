/*
 * Shows a filtered, paged grid of usage plan bill closures. Page_Load registers scripts and grid,
 * calendar and mask support on every request, but it loads the listing only on the first request.
 * After that, the filter button and the pager (through IPaging.PopulateSource) reload the listing
 * at the pager's current page. The filter boxes become a field collection for
 * UsagePlanBillClosure.List, whose data table feeds the grid and whose paging info feeds the
 * pager. Each data row's print button gets a client-side ViewReport call built from that row's
 * hidden id.
 */
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class UsagePlanBillClosureList : BaseSeltefenPage, IPaging
    {
        #region Standard Properties

        protected System.Web.HttpApplication ApplicationInstance
        {
            get { return this.Context.ApplicationInstance; }
        }

        protected new System.Web.Profile.DefaultProfile Profile
        {
            get { return (System.Web.Profile.DefaultProfile)this.Context.Profile; }
        }

        #endregion

        #region Interface Methods

        private void Interface_LoadUsagePlanBillClosure()
        {
            // Uses the pager's current page, so filtering again keeps the page position instead of
            // going back to the first page.
            Interface_LoadUsagePlanBillClosureList(Wuc_Paginacao1.atualpage);
        }

        private void Interface_LoadUsagePlanBillClosureList(int pPage)
        {
            OperationResult lResult = new OperationResult();
            DataFieldCollection lFieldCollection = new DataFieldCollection();

            // The blank check trims the text, but the untrimmed text is what goes into the filter.
            if (!String.IsNullOrEmpty(txtIdUser.Text.Trim()))
            {
                lFieldCollection.Add(TableDefinitions.UsagePlanBillClosureTd._USR_ID, txtIdUser.Text);
            }

            // The date range applies only when both ends are filled. If only the start date is
            // entered, no pay-limit-date filter is sent at all.
            if (!String.IsNullOrEmpty(txtPayLimitDateStart.Text.Trim()) && !String.IsNullOrEmpty(txtPayLimitDateEnd.Text.Trim()))
            {
                lFieldCollection.Add(TableDefinitions.UsagePlanBillClosureTd._UPBC_PAYLIMITDATE_MIN, txtPayLimitDateStart.Text);
                lFieldCollection.Add(TableDefinitions.UsagePlanBillClosureTd._UPBC_PAYLIMITDATE_MAX, txtPayLimitDateEnd.Text);
            }

            // The PageSize setting is converted with Convert.ToInt32, so a non-numeric value
            // throws here rather than falling back to a default.
            lResult = UsagePlanBillClosure.List(LocalInstance.ConnectionInfo, lFieldCollection, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));

            if (lResult.IsValid)
            {
                // On success, ReturnObject is expected to be a Data holding both the rows and the
                // paging state.
                Data lData = (Data)lResult.ReturnObject;
                grdUsagePlanBillClosure.DataSource = lData.dataTable;
                grdUsagePlanBillClosure.DataBind();
                Wuc_Paginacao1.Paging(lData.paging);
            }
            else
            {
                this.MasterPage.JavaScriptAlert(lResult.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
            }
        }

        private void Interface_LoadPage()
        {
            try
            {
                MasterPage.AddJavaScript(@"Pages/UsagePlanBillClosure/UsagePlanBillClosureList.js");
                base.HasGrid = true;
                base.HasCalendar = true;
                base.HasMaskedInput = true;
                base.LoadHeader();
                base.MasterPage.AddJavaScriptBodyOnLoad("PageIni();");

                // Postbacks skip this load because the filter and pager events do their own
                // reload.
                if (!Page.IsPostBack)
                    Interface_LoadUsagePlanBillClosure();
            }
            catch (Exception ex)
            {
                // Any exception during setup or the first load is shown to the user as an alert
                // instead of an error page.
                MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }

        #endregion

        #region grdUsagePlanBillClosure Events

        protected void grdUsagePlanBillClosure_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "PrinterBillClosure")
            {
                // CommandArgument is taken as an index into the rows of the grid page currently
                // shown.
                Int32 lIndex = Convert.ToInt32(e.CommandArgument);
                string reportPath = @"../Reports";

                GridViewRow row = grdUsagePlanBillClosure.Rows[lIndex];
                HiddenField hid = (HiddenField)row.FindControl("hidRowId");

                // The report path is passed through the session under the key _RPT_NAME.
                Session.Add("_RPT_NAME", reportPath);
            }

        }

        protected void grdUsagePlanBillClosure_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Header and footer rows have no DataItem, so only data rows get a print button set
            // up.
            if (e.Row.DataItem != null)
            {
                ImageButton btnPrintBillet = (ImageButton)e.Row.FindControl("imgPrintBillet");

                btnPrintBillet.Attributes.Add("style", "width:auto;height:auto;text-align:center;float:none;");
                btnPrintBillet.ImageUrl = "~/Images/relat_b.gif";

                // The hidden field's value goes into the script call as-is, without quotes.
                btnPrintBillet.Attributes.Add("OnClick", "ViewReport(" + ((HiddenField)e.Row.FindControl("hidRowId")).Value + ");");
            }
        }

        #endregion

        #region Page Events

        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }

        protected void btnFilter_Click(object sender, EventArgs e)
        {
            Interface_LoadUsagePlanBillClosure();
        }

        protected void btnBack_Click(object sender, EventArgs e)
        {
            base.GoBackPage();
        }

        #endregion

        /// <summary>
        /// The paging argument is not read; the reload uses the pager's own current page.
        /// </summary>
        public void PopulateSource(Data.Paging paging)
        {
            Interface_LoadUsagePlanBillClosureList(Wuc_Paginacao1.atualpage);
        }
    }
}
