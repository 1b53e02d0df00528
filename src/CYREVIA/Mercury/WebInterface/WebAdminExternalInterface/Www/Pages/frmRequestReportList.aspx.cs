/*
 * Shows the user's list of requested reports and keeps it current in the browser. On the server it
 * fills the row-count combo and the hidden fields with the external system ID and the logged-in
 * user's ID. It then registers scripts that load frmRequestReportList_Async.aspx into DivGrid at a
 * fixed interval, passing the combo and hidden values as query parameters. The interval comes from
 * MRCTimerRefreshRequestReportList in seconds and is sent to the script in milliseconds.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;


using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public class frmRequestReportList : BaseSeltefenPage, System.Web.SessionState.IRequiresSessionState
    {
        protected HtmlInputHidden hidExternalSystemId;
        protected HtmlInputHidden hidExternalUserId;
        protected HtmlInputHidden hidIntervalRefresh;
        protected HtmlGenericControl DivGrid;
        protected DropDownList ddlQtdRecord;
        protected HtmlGenericControl fdsFilterArea;

        protected void Page_Load(object sender, EventArgs e)
        {
            this.HasGrid = true;
            this.HasMaskedInput = true;
            LoadHeader();

            //Obter o External System ID da aplicação.
            if (!string.IsNullOrEmpty(ConfigurationManager.AppSettings["MRCRCExternalSystemID"].ToString()))
            {
                hidExternalSystemId.Value = ConfigurationManager.AppSettings["MRCRCExternalSystemID"].ToString();
            }

            //Obter o External System ID do usuário logado.
           hidExternalUserId.Value = (this.SessionUser.Id).ToString();

            //Primeira Vez.
            if (!Page.IsPostBack)
            {
                // The combo is filled only on the first request; on postbacks its items and
                // selection come back from view state, so filling it again would add duplicate
                // items.
                FillComboQtdPages();
            }

            // A missing setting converts to 0. For example, a setting of 30 gives 30 × 1000 =
            // 30000 ms.
            Double lTimerRefrest = Convert.ToDouble(ConfigurationSettings.AppSettings["MRCTimerRefreshRequestReportList"]);

            //converter para milissegundos
            lTimerRefrest = lTimerRefrest * 1000.0;

            //Registrar function em JavaScript que será executada quando for ser REfresh no Form.
            ClientScript.RegisterClientScriptBlock(this.GetType(), "LoadFormScript", @"<script language='javascript' type='text/javascript'>
                                    function LoadForm(pInterval)
                                    {                    
                                        jQuery.ajaxSetup({cache: false});       
                                        setInterval('RefreshForm()', pInterval);
                                    }</script>              
                                    ");

            // The control ClientIDs are written into the script at render time. RefreshForm loads
            // only when all three elements exist, and the response replaces DivGrid's contents.
            this.Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "",
                                                             "<script language='javascript' type='text/javascript'>" +
                                                             @"function RefreshForm()
                    {   
                        var lCombo = document.getElementById('" + ddlQtdRecord.ClientID +
                                                             @"');
                        var lExternalSystemId = document.getElementById('" + hidExternalSystemId.ClientID +
                                                             @"');
                        var lUserSystemId = document.getElementById('" + hidExternalUserId.ClientID +
                                                             @"');
                        
                        if (lCombo != null && lExternalSystemId != null && lUserSystemId != null)
                        {
                            jQuery('#" + DivGrid.ClientID +
                                                             @"').load('frmRequestReportList_Async.aspx?_NumberMaxRec=' + lCombo.value + '&_ExternalSystemId=' + lExternalSystemId.value + '&_ExternalUserId=' + lUserSystemId.value, 
                                                                    function(response, status, xhr) 
                                                                    {    
                                                                    });                
                        }                                                    
                    }</script> 
                    ");
            // This block is registered after the one defining LoadForm, so LoadForm exists when
            // this script runs. The interval is passed as text, for example '30000'.
            this.Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "RefreshForm",
                                                             "<script language=\"javascript\" type=\"text/javascript\">jQuery(document).ready(LoadForm('" +
                                                             lTimerRefrest.ToString() + "'));;</script>"
                                                             );

            // Hands RefreshForm() to the master page's body-onload list, so the grid is loaded
            // once without waiting for the first interval.
            MasterPage.AddJavaScriptBodyOnLoad("RefreshForm();");    
        }

        private void FillComboQtdPages()
        {
            string lQtdPages = string.Empty;

            //Popular a combo
            ddlQtdRecord.Items.Add(new ListItem("Todos", "-1"));
            ddlQtdRecord.Items.Add(new ListItem("5", "5"));
            ddlQtdRecord.Items.Add(new ListItem("10", "10"));
            ddlQtdRecord.Items.Add(new ListItem("30", "30"));
            ddlQtdRecord.Items.Add(new ListItem("100", "100"));
            ddlQtdRecord.DataBind();

            lQtdPages = ConfigurationManager.AppSettings["MRCQtyRequestReportListByUser"];
            if (!string.IsNullOrEmpty(lQtdPages))
            {
                // Only values in the list are assigned, because setting SelectedValue to a value
                // with no matching item throws ArgumentOutOfRangeException.
                if (lQtdPages == "-1" || lQtdPages == "5" || lQtdPages == "10" || lQtdPages == "30" || lQtdPages == "100")
                {
                    ddlQtdRecord.SelectedValue = lQtdPages;
                }
            }

            // The width is set inline on the rendered select.
            ddlQtdRecord.Style.Add("width", "5em");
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
