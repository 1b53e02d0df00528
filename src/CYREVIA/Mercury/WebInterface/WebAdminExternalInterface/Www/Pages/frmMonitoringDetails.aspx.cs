/*
 * Shows a monitoring view for one row and process, whose four panels are refreshed in the browser
 * from separate async pages. Page_Load reads the row and process ids from the query string and
 * keeps them in hidden fields. It fills the provider filter on the first load and derives the
 * provider id from it. AsyncGeneration then writes client script with those ids embedded. The
 * filter and clear buttons recompute the provider id and register the script again, so later
 * refreshes use the new value.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.SessionState;
using CYREVIA.Mercury.DataObjects;
using Operator=CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class frmMonitoringDetails : BaseSeltefenPage
    {
        private decimal gRowEditId;
        private decimal gProcessId;
        /// <summary>
        /// Provider id sent as _TpId to the binary panel only; 0 stands for all providers and comes
        /// from the "-1" entry.
        /// </summary>
        private decimal gTpId;
               
        #region Page Events
        protected void Page_Load(object sender, EventArgs e)
        {
            base.HasTreeView = true;

            this.LoadHeader();

            gRowEditId = Request.QueryString["RowEditId"].DBToDecimal();
            gProcessId = Page.Request.QueryString["_ProcessId"].DBToDecimal();

            this.hidEditId.Value = gRowEditId.ToString();
            this.hidProcessId.Value = gProcessId.ToString();


            // The combo must be filled before SelectedValue is read below; on the first load the
            // "All" item is first and therefore selected, so gTpId starts at 0.
            if (!Page.IsPostBack)
            {
                this.LoadComboProviders();
            }


            if (ddlProviders.SelectedValue != "-1")
            {
                gTpId = ddlProviders.SelectedValue.DBToDecimal();

            }
            else
            {
                gTpId = 0;
            }

           

            litInformationText.Text = this.GetLocalResourceObject("InformationMessage").ToString();

            // The script is registered only on the first load; on postbacks the button handlers
            // register it instead, after gTpId has been recomputed, since Page_Load runs before
            // click handlers.
            if (!Page.IsPostBack)
            {

                this.AsyncGeneration();
            }
      
        }        
        #endregion

        #region Async Generation
        private void AsyncGeneration()
        {

            // Refresh period in milliseconds passed to setInterval: 30000 means every 30 seconds.
            double interval = 30000;

            // LoadForm turns off jQuery's AJAX caching so each periodic .load fetches fresh data,
            // then calls RefreshForm every pInterval milliseconds.
            Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "LoadFormScript",
                                    @"<script language='javascript' type='text/javascript'>
                                    function LoadForm(pInterval)
                                    {                    
                                        jQuery.ajaxSetup({cache: false});       
                                        setInterval('RefreshForm()', pInterval);
                                    }</script>              
                                    ");


            // The ids and base URL are baked into the script text when the page renders, so a
            // changed provider only takes effect after a postback registers the script again. Each
            // panel is replaced by the output of its async page. For example,
            // frmGenerationFile_Async.aspx reads _EditId and writes just its status block.
            Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "RefreshForm",
                @"<script language='javascript' type='text/javascript'>function RefreshForm()
                    {   
                        var lEditId  ='" + gRowEditId.ToString() + @"';
                        var lProcess ='" + gProcessId.ToString() + @"';
                        var lTpId    ='" + gTpId.ToString() + @"';
                        var lUrl     ='" + MasterPage.BaseURL + @"';

                        jQuery('#" + pnlGenerationFiles.ClientID + @"').load('frmGenerationFile_Async.aspx?_EditId='+ lEditId, 
                                                function(response, status, xhr) 
                                                {    
                                                });

                        jQuery('#" + pnlGenerationVersion.ClientID + @"').load('frmGenerationVersion_Async.aspx?_EditId='+ lEditId, 
                                                function(response, status, xhr) 
                                                {    
                                                }); 

                        jQuery('#" + pnlXml.ClientID + @"').load('frmGenerationBinary_Async.aspx?_EditId='+ lEditId + '&_ProcessId=' + lProcess +'&_TpId=' + lTpId +'&_Url=' + lUrl, 
                                                function(response, status, xhr) 
                                                {    
                                                });    

                        jQuery('#" + pnlDistribution.ClientID + @"').load('frmDistributionList_Async.aspx?_EditId='+ lEditId, 
                                                function(response, status, xhr) 
                                                {    
                                                });                        


                                                                           
                    }</script> 
                    ");

            // Starts the timer with the interval passed as a string; because registration is keyed
            // by type and name, each block is emitted once per request.
            Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "RefreshFormOnLoad", "<script language=\"javascript\" type=\"text/javascript\">jQuery(document).ready(LoadForm('" + interval.ToString() + "'));;</script>");
            // Calling RefreshForm on body load fills the panels at once instead of waiting for the
            // first 30-second tick.
            MasterPage.AddJavaScriptBodyOnLoad("RefreshForm();");
        }

        #endregion Async Generation

        #region ButtonsEvent
        protected void btnFilter_Click(object sender, EventArgs e)
        {
            if (ddlProviders.SelectedValue != "-1")
            {
                gTpId = Convert.ToDecimal(ddlProviders.SelectedValue);

            }
            else
            {
                gTpId = 0;
            }
            AsyncGeneration();
        }

        protected void btnClear_Click(object sender, EventArgs e)
        {
            // Resets the filter to "All" and the provider id to 0, so the rebuilt script uses 0.
            ddlProviders.SelectedValue = "-1";
            gTpId = 0;
            AsyncGeneration();
        }

        protected void btnBack_Click(object sender, EventArgs e)
        {
            GoBackPage();
        }

        #endregion

        #region Comboboxes
        /// <summary>
        /// Items.Clear runs before the "All" item is added, and AppendDataBoundItems keeps that
        /// item when DataBind appends the active providers. The list is therefore "All" followed by
        /// the providers, with no duplicates on reload.
        /// </summary>
        private void LoadComboProviders()
        {
            ddlProviders.Items.Clear();
            this.ddlProviders.AppendDataBoundItems = true;

            this.ddlProviders.DataValueField = CYREVIA.Mercury.DataObjects.TableDefinitions.TransportProvidersTd._TP_ID.Name;
            this.ddlProviders.DataTextField = CYREVIA.Mercury.DataObjects.TableDefinitions.TransportProvidersTd._TP_NAMEONCARD.Name;
            this.ddlProviders.Items.Add(new ListItem(GetLocalResourceObject("All").ToString(), "-1"));
            this.ddlProviders.DataSource = (DataTable)TransportProviders.ListNameOnCardActive(LocalInstance.ConnectionInfo).ReturnObject;
            this.ddlProviders.DataBind();
        }

        #endregion


    }
}
