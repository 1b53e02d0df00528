/*
 * Hosts a list of report requests that refreshes itself. On the server side, Page_Load copies the
 * configured external system id and the session user's id into hidden fields, fills the page-size
 * combo on the first request, and registers three client scripts. The grid itself is not built
 * here: jQuery loads frmRequestReportList_Async.aspx into DivGrid. The combo value and the two
 * hidden ids are passed to it as the query-string parameters _NumberMaxRec, _ExternalSystemId and
 * _ExternalUserId. That load runs once when the page body loads and then again every configured
 * number of seconds.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Profile;
using System.Web.UI.WebControls;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class frmRequestReportList : BaseSeltefenPage
    {
        /// <summary>
        /// Narrows the inherited Profile to DefaultProfile by casting the context profile; the cast
        /// throws if the profile is of another type.
        /// </summary>
        protected new DefaultProfile Profile
        {
            get { return (DefaultProfile)this.Context.Profile; }
        }

        protected new HttpApplication ApplicationInstance
        {
            get { return this.Context.ApplicationInstance; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            this.HasGrid = true;
            this.HasMaskedInput = true;

            this.LoadHeader();
 
            // When the MRCRCExternalSystemID setting is empty, the hidden field keeps its existing
            // value. On a first load that value is empty, so the async page falls back to -1 for
            // the system id.
            if (System.Configuration.ConfigurationManager.AppSettings["MRCRCExternalSystemID"].ToString() != string.Empty) 
                hidExternalSystemId.Value = System.Configuration.ConfigurationManager.AppSettings["MRCRCExternalSystemID"].ToString();
            // The current user's id travels to the async page only through this hidden field,
            // which RefreshForm reads on every refresh.
            hidExternalUserId.Value = SessionUser.Id.ToString();

            // The combo is filled only on the first request, so that postbacks do not append the
            // five items again and the user's chosen page size is kept.
            if (!Page.IsPostBack)
            {
                FillComboQtdPages();
            }

            double lIntervalRefresh;

            // The setting is in seconds and setInterval needs milliseconds, so a value of 30
            // becomes 30000. A missing setting converts to 0.
            lIntervalRefresh = Convert.ToDouble(System.Configuration.ConfigurationSettings.AppSettings["MRCTimerRefreshRequestReportList"]);
            // The millisecond value is written as a string into the startup script, which calls
            // LoadForm when the document is ready. LoadForm turns off jQuery's ajax caching, so
            // each reload of the async page reaches the server, and then schedules RefreshForm
            // with setInterval. RefreshForm is also added to the master page's body onload, so the
            // grid appears at once instead of after the first interval. RefreshForm does nothing
            // if the combo or either hidden field is not found in the page.
            lIntervalRefresh = lIntervalRefresh * 1000;

            /* 
                LoadForm
                Função utilizada para carregar o conteúdo do grid de maneira assíncrona.
             */
            Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "LoadFormScript",                                                      
                                                     "<script language='javascript' type='text/javascript'>\r\n" +
                                                    "                                    function LoadForm(pInterval)\r\n" +
                                                    "                                    {                    \r\n" +
                                                    "                                        jQuery.ajaxSetup({cache: false});       \r\n" +
                                                    "                                        setInterval('RefreshForm()', pInterval);\r\n" +
                                                    "                                    }</script>              \r\n" +
                                                    "                                    ");

            /* 
                RefreshForm
                Função utilizada para fazer o refresh do conteúdo da DIV que mostra o grid da parte assíncrona.
             */
            Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "",
                                                    "<script language='javascript' type='text/javascript'>" + "function RefreshForm()\r\n" +
                                                    "                    {   \r\n" +
                                                    "                        var lCombo = document.getElementById('" + ddlQtdRecord.ClientID + "');\r\n" +
                                                    "                        var lExternalSystemId = document.getElementById('" + hidExternalSystemId.ClientID + "');\r\n" +
                                                    "                        var lUserSystemId = document.getElementById('" + hidExternalUserId.ClientID + "');\r\n" +
                                                    "                        \r\n" +
                                                    "                        if (lCombo != null && lExternalSystemId != null && lUserSystemId != null)\r\n" +
                                                    "                        {\r\n" +
                                                    "                            jQuery('#" + DivGrid.ClientID + "').load('frmRequestReportList_Async.aspx?_NumberMaxRec=' + lCombo.value" +
                                                    " + '&_ExternalSystemId=' + lExternalSystemId.value" +
                                                    " + '&_ExternalUserId=' + lUserSystemId.value, \r\n" +
                                                    "                                                function(response, status, xhr) \r\n" +
                                                    "                                                {    \r\n" +
                                                    "                                                });                \r\n" +
                                                    "                        }                                                    \r\n" +
                                                    "                    }" + "</script> \r\n" +
                                                    "                    ");
            /* Script que executa o LoadForm no Load da página ou do popup */
            Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "RefreshForm",                                                     
                                                    "<script language=\"javascript\" type=\"text/javascript\">jQuery(document).ready(LoadForm('" + lIntervalRefresh.ToString() + "'));;</script>");

            ((BaseMaster)this.MasterPage).AddJavaScriptBodyOnLoad("RefreshForm();");
        }

        private void FillComboQtdPages()
        {
            string lQtdPages = string.Empty;

            // The item values here must match the values accepted by the check on the configured
            // default below.
            ddlQtdRecord.Items.Add(new System.Web.UI.WebControls.ListItem("Todos", "-1"));
            ddlQtdRecord.Items.Add(new System.Web.UI.WebControls.ListItem("5", "5"));
            ddlQtdRecord.Items.Add(new System.Web.UI.WebControls.ListItem("10", "10"));
            ddlQtdRecord.Items.Add(new System.Web.UI.WebControls.ListItem("30", "30"));
            ddlQtdRecord.Items.Add(new System.Web.UI.WebControls.ListItem("100", "100"));

            ddlQtdRecord.DataBind();
  
            lQtdPages = System.Configuration.ConfigurationManager.AppSettings["MRCQtyRequestReportListByUser"];

            if (lQtdPages != string.Empty && (lQtdPages == "-1" || 
                                             lQtdPages == "5"  || 
                                             lQtdPages == "10" ||
                                             lQtdPages == "30" ||
                                             lQtdPages == "100"))
                    ddlQtdRecord.SelectedValue = lQtdPages;

            ddlQtdRecord.Style.Add("width", "5em");
        }
    }
}
