/*
 * Renders the grid of report requests that frmRequestReportList loads by AJAX into its DivGrid.
 * Page_Load reads the three query-string values into decimal fields, and on a first request
 * PopulaGrid fetches the list from the ReportRequest web service and binds it. For each data row,
 * RowDataBound sets up a download action and a link to frmDetailsReport for that request.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Profile;
using System.Web.UI.WebControls;
using System.Data;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class frmRequestReportList_Async : BaseSeltefenPage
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
        private decimal gRCExternalSystemID;
        private decimal gExternalUserID;
        private decimal gNumberMaxRec;

        protected void Page_Load(object sender, EventArgs e)
        {
            gURLWebServiceMRC = System.Configuration.ConfigurationManager.AppSettings["MRCWebService"];

            gNumberMaxRec = -1;
            gRCExternalSystemID = -1;
            gExternalUserID = -1;

            if(!string.IsNullOrEmpty(Page.Request["_NumberMaxRec"])) 
                gNumberMaxRec = Convert.ToDecimal(Page.Request["_NumberMaxRec"]);

            if (!string.IsNullOrEmpty(Page.Request["_ExternalSystemId"]))
                gRCExternalSystemID = Convert.ToDecimal(Page.Request["_ExternalSystemId"]);

            if (!string.IsNullOrEmpty(Page.Request["_ExternalUserId"]))
                gExternalUserID = Convert.ToDecimal(Page.Request["_ExternalUserId"]);

            if (!Page.IsPostBack)
            {
                PopulaGrid(); 
            }
        }

        protected void gvRequestedReports_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            DataRowView lRow = null;
            HyperLink lLinkDownload = null;
            HyperLink lLinkDetail = null;

            // Only data rows have a DataItem; header and footer rows skip this block.
            if (e.Row.DataItem != null)
            {
                lRow = (DataRowView)e.Row.DataItem;
                lLinkDownload = (HyperLink)e.Row.FindControl("lnkDownload");
                lLinkDetail = (HyperLink)e.Row.FindControl("lnkDetails");

                lLinkDownload.ImageUrl = "../../Images/IconDownload.png";
                lLinkDetail.ImageUrl = "../../Images/Lupa2.png";

                // Rows with an empty RCFILENAME hide the download icon. Otherwise a click runs the
                // client function OpenLink with the row's DOWNLOAD_LINK, and its return value
                // decides whether the "#" href is followed.
                if (lRow["RCFILENAME"].ToString() != string.Empty)
                {
                    lLinkDownload.Attributes.Add("onclick", "return OpenLink('" + lRow["DOWNLOAD_LINK"].ToString() + "')");
                    lLinkDownload.Attributes.Add("href", "#");
                }
                else
                {
                    lLinkDownload.Visible = false;
                }

                // Builds the details URL from the row's RCREPORTDEMANDID, for example
                // frmDetailsReport.aspx?RCReportDemandID=57&pMRCWebService= followed by the
                // service URL.
                lLinkDetail.NavigateUrl = "frmDetailsReport.aspx?RCReportDemandID=" + lRow["RCREPORTDEMANDID"] + "&pMRCWebService=" + gURLWebServiceMRC;                
            }
        }

        public void PopulaGrid()
        {  
            gReportRequest.ReportRequest objReportDemand = new gReportRequest.ReportRequest();

            objReportDemand.Url = gURLWebServiceMRC;

            // The first argument is fixed at -1. The decimal record limit is narrowed to int, so a
            // value of 10 from the combo arrives as 10.
            DataTable lRequestedReports = objReportDemand.GetReportDemandListQty(-1, gRCExternalSystemID, gExternalUserID, Convert.ToInt32(gNumberMaxRec));

            gvRequestedReports.DataSource = lRequestedReports;
            gvRequestedReports.DataBind();
        }
    }
}
