/*
 * Renders the grid fragment that frmRequestReportList fetches periodically. Page_Load parses the
 * three query values as decimals, each defaulting to -1 when absent or empty. PopulaGrid then asks
 * the report service for the demand list limited to _NumberMaxRec rows and binds it.
 * gvRequestedReports_RowDataBound sets up the download and details links for each data row.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;



namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public class frmRequestReportList_Async : BaseSeltefenPage, System.Web.SessionState.IRequiresSessionState
    {
        protected GridView gvRequestedReports;
        protected HtmlGenericControl DivMain;
        protected HtmlForm form1;

        private string gURLWebServiceMRC;
        private decimal gRCExternalSystemID;
        private decimal gExternalUserID;
        private decimal gNumberMaxRec;
        
        protected void Page_Load(object sender, EventArgs e)
        {
            gURLWebServiceMRC = System.Configuration.ConfigurationManager.AppSettings["MRCWebService"];

            gNumberMaxRec = -1;
                gRCExternalSystemID = -1;
            gExternalUserID = -1;
            if (!string.IsNullOrEmpty(Page.Request["_NumberMaxRec"])) 
            {
                gNumberMaxRec = Convert.ToDecimal(Page.Request["_NumberMaxRec"]);
            }
            if (!string.IsNullOrEmpty(Page.Request["_ExternalSystemId"])) 
            {
                gRCExternalSystemID = Convert.ToDecimal(Page.Request["_ExternalSystemId"]);
            }   
            if (!string.IsNullOrEmpty(Page.Request["_ExternalUserId"])) 
            {
                gExternalUserID = Convert.ToDecimal(Page.Request["_ExternalUserId"]);
            }
                       
            // The grid is bound only when the request is not a postback; the jQuery load fetch is
            // a plain GET.
            if (!Page.IsPostBack)
            {
                PopulaGrid();
            }
        }

        /// <summary>
        /// Header and footer rows have no DataItem and are skipped. Data rows must bind from a
        /// DataRowView and contain template links named lnkDownload and lnkDetails, or the casts
        /// and property sets throw.
        /// </summary>
        protected void gvRequestedReports_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.DataItem != null)
            {
                DataRowView drvDataRowView = (DataRowView)e.Row.DataItem;
                HyperLink lnkDownload = (HyperLink)e.Row.FindControl("lnkDownload");
                HyperLink lnkDetails = (HyperLink)e.Row.FindControl("lnkDetails");

                lnkDownload.ImageUrl = "../../Images/IconDownload.png";
                lnkDetails.ImageUrl = "../../Images/Lupa2.png";

                //Configurar link de Download
                if (drvDataRowView["RCFILENAME"].ToString() != string.Empty)
                {

                    lnkDownload.Attributes.Add("onclick", "return OpenLink('" + drvDataRowView["DOWNLOAD_LINK"].ToString() + "')");
                    lnkDownload.Attributes.Add("href", "#");                   
                }
                else
                {
                    lnkDownload.Visible = false;
                }

                // frmDetailsReport reads RCReportDemandID from this URL and takes its service URL
                // from configuration, not from pMRCWebService.
                lnkDetails.NavigateUrl = "frmDetailsReport.aspx?RCReportDemandID=" + drvDataRowView["RCREPORTDEMANDID"] + "&pMRCWebService=" + gURLWebServiceMRC; 
            }
        }
        
        public void PopulaGrid()
        {
            gReportRequest.ReportRequest lReportRequest = new gReportRequest.ReportRequest();

            lReportRequest.Url = gURLWebServiceMRC;
            // The first argument is always -1. The row limit is narrowed to int, so for example
            // "30" becomes 30, and -1 stays -1.
            DataTable ldtbReports = lReportRequest.GetReportDemandListQty(-1, gRCExternalSystemID, gExternalUserID,
                                                                          Convert.ToInt32(gNumberMaxRec));
            gvRequestedReports.DataSource = ldtbReports;
            gvRequestedReports.DataBind();
        }

        protected System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return this.Context.Profile as System.Web.Profile.DefaultProfile;
            }
        }


        protected System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return this.Context.ApplicationInstance;
            }
        }
    }



}
