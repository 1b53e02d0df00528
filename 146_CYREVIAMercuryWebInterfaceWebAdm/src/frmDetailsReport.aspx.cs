/*
 * Shows the details of one report request. Page_Load reads the request id from the request and
 * calls PopulaForm, which asks the ReportRequest web service at the configured MRCWebService URL
 * for that request's errors, filter header text and destination e-mails, and writes them into the
 * page.
 */
using System;
using System.Web;
using System.Web.Profile;
using System.Web.UI.WebControls;
using System.Web.Services;
using System.Data;

    namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
    {
        public partial class frmDetailsReport : BaseSeltefenPage
        {
            protected new DefaultProfile Profile
            {
                get { return (DefaultProfile)this.Context.Profile; }
            }

            protected new HttpApplication ApplicationInstance
            {
                get { return this.Context.ApplicationInstance; }
            }

            private string gURLWebServiceMRC;
            
            protected void Page_Load(object sender, EventArgs e)
            {
                gURLWebServiceMRC = System.Configuration.ConfigurationManager.AppSettings["MRCWebService"];
                Int32 lRCReportDemandID = 0;

                // Convert.ToInt32 turns a missing RCReportDemandID into 0, so the service is then
                // queried for id 0. A value that is not a whole number, such as "abc", throws a
                // FormatException.
                lRCReportDemandID = Convert.ToInt32(Request["RCReportDemandID"]);

                this.LoadHeader();
                PopulaForm(lRCReportDemandID);
            }

            public void PopulaForm(int pReportDemandID)
            {
                gReportRequest.ReportRequest objReportDemand = new gReportRequest.ReportRequest();

                // The URL is set before any service call, so that every call below goes to the
                // endpoint read from configuration in Page_Load.
                objReportDemand.Url = gURLWebServiceMRC;

                DataTable lDtbErrosReportDemands = objReportDemand.GetReportErrors(pReportDemandID);

                gvErrors.DataSource = lDtbErrosReportDemands;
                gvErrors.DataBind();

                // The error section is shown even when the returned table has no rows.
                DivErrors.Visible = true;

                string lFilters = objReportDemand.GetHeaterInfo(pReportDemandID); ;
                litFiltersContent.Text = lFilters;

                string lEmails = objReportDemand.GetEmailsDest(pReportDemandID); ;
                litEmailsContent.Text = lEmails;
            }
        }
    }
