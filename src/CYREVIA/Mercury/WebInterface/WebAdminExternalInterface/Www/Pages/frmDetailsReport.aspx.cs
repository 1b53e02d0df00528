/*
 * Shows the details of one report demand: it takes the demand ID from the RCReportDemandID request
 * value and gets the data from the report web service whose URL is in the MRCWebService app
 * setting. Page_Load stores that URL before it calls PopulaForm, which reuses it for the proxy.
 * The page fills an error grid, a filter summary and the demand's email recipients.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;



namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public class frmDetailsReport : BaseSeltefenPage, System.Web.SessionState.IRequiresSessionState
    {
        protected Literal litFiltersTitle;
        protected Literal litFiltersContent;
        protected HtmlGenericControl DivHeader;
        protected Literal litEmailsTitle;
        protected Literal litEmailsContent;
        protected HtmlGenericControl DivDest;
        protected Literal litErrorGridTitle;
        protected GridView gvErrors;
        protected HtmlGenericControl DivErrors;
        protected HtmlGenericControl fdsFilterArea;

        /// <summary>
        /// Service endpoint set in Page_Load; PopulaForm copies it onto the proxy, so it must be
        /// assigned before PopulaForm runs.
        /// </summary>
        private string gURLWebServiceMRC;

        protected void Page_Load(object sender, EventArgs e)
        {
            gURLWebServiceMRC = System.Configuration.ConfigurationManager.AppSettings["MRCWebService"];

            //Obter o Request da página.
            int lReportDemanID = Convert.ToInt32(Request["RCReportDemandID"]);

            // Convert.ToInt32 turns a missing RCReportDemandID into 0 and throws FormatException
            // on non-numeric text, before any service call.
            LoadHeader();

            //Preenche formulário com informações do header.
            PopulaForm(lReportDemanID);    
        }

        /// <summary>
        /// Makes three calls on one proxy with the same demand ID. The returned error table is
        /// bound to gvErrors, and the two strings are assigned to the literals unchanged.
        /// </summary>
        public void PopulaForm(int pReportDemandID)
        {
            gReportRequest.ReportRequest lReportRequest = new gReportRequest.ReportRequest();
            lReportRequest.Url = gURLWebServiceMRC;

            //Preencher gridView Erros.
            DataTable ldtbReports = lReportRequest.GetReportErrors(pReportDemandID);
            gvErrors.DataSource = ldtbReports;
            gvErrors.DataBind();

            // Exibir Erros.
            DivErrors.Visible = true;

            //Preencher Label Filtros.
            string lHtmlBuilder = lReportRequest.GetHeaterInfo(pReportDemandID);
            litFiltersContent.Text = lHtmlBuilder;

            //Obter destinatários de email do header.
            string lEmailsDest = lReportRequest.GetEmailsDest(pReportDemandID);
            litEmailsContent.Text = lEmailsDest;
        }

        /// <summary>
        /// The "as" cast yields null when the context profile is not a DefaultProfile.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return this.Context.Profile as System.Web.Profile.DefaultProfile;
            }
        }


        /// <summary>
        /// Passes through the current HttpContext's application instance.
        /// </summary>
        protected System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return this.Context.ApplicationInstance;
            }
        }
    }
}
