/*
 * Shows the monitoring details of one record, whose edit id and process id arrive in the query
 * string, and keeps four panels current by building client script that reloads them from separate
 * async pages through jQuery. Page_Load reads the ids and the provider filter into fields before
 * AsyncGeneration runs, because AsyncGeneration writes those values into the script as literals.
 * The filter and clear buttons set a new provider id and call AsyncGeneration again, so each later
 * refresh sends that id. The script is registered only on the first load or after one of those two
 * buttons.
 */
using System;
using System.Data;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;
using CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Framework.DataBase;
using CYREVIA.Framework.Text;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class frmMonitoringDetails : BaseSeltefenPage
    {
        /// <summary>
        /// Values are written into the refresh script, so they must be set before AsyncGeneration
        /// is called.
        /// </summary>
        private decimal gRowEditId;
        private decimal gProcessId;
        private decimal gTpId;

        #region Events
        protected void Page_Load(object sender, EventArgs e)
        {
            HasTreeView = true;

            LoadHeader();

            // Both ids are read again on every request, postbacks included, so the script rebuilt
            // by the buttons still has them.
            gRowEditId = Request.QueryString["RowEditId"].DBToDecimal();
            gProcessId = Request.QueryString["_ProcessId"].DBToDecimal();

            // Mirrors the ids into hidden fields so the rendered page also holds them.
            hidEditId.Value = gRowEditId.ToString();
            hidProcessId.Value = gProcessId.ToString();

            // The provider list is filled only once, so the user's selection survives postbacks.
            if (!IsPostBack)
                LoadComboProviders();

            // "-1" is the "All" item added first in LoadComboProviders; it becomes 0, which is the
            // provider id the script then sends.
            if (ddlProviders.SelectedValue != "-1")
                gTpId = ddlProviders.SelectedValue.DBToDecimal();
            else
                gTpId = 0;

            litInformationText.Text = GetLocalResourceObject("InformationMessage").ToString();

            if (!IsPostBack)
                AsyncGeneration();
        }

        /// <summary>
        /// Registers three client script blocks: LoadForm starts a timer, RefreshForm reloads the
        /// panels, and a third block calls LoadForm with the interval. Only the binary panel gets
        /// the process id, provider id and base URL; the other three get just the edit id.
        /// </summary>
        private void AsyncGeneration()
        {
            // Passed to setInterval, which counts milliseconds, so the panels refresh every 30
            // seconds.
            double lInterval = 30000;

            // JQUERY
            this.Page.ClientScript.RegisterClientScriptBlock(GetType(), "LoadFormScript", @"<script language='javascript' type='text/javascript'>
                                    function LoadForm(pInterval)
                                    {                    
                                        jQuery.ajaxSetup({cache: false});       
                                        setInterval('RefreshForm()', pInterval);
                                    }</script>              
                                    ");

            // Scripts
            this.Page.ClientScript.RegisterClientScriptBlock(GetType(), "RefreshForm", 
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

            // The interval goes into the script as the string '30000', and setInterval converts it
            // to a number.
            this.Page.ClientScript.RegisterClientScriptBlock(GetType(), "RefreshFormOnLoad",
                    "<script language=\"javascript\" type=\"text/javascript\">jQuery(document).ready(LoadForm('" + 
                    lInterval.ToString() + "'));;</script>");

            // Asks the master page for one RefreshForm call on body load, in addition to the timed
            // calls.
            MasterPage.AddJavaScriptBodyOnLoad("RefreshForm();");
        }

        /// <summary>
        /// Page_Load has already read the posted selection. This reads it again and rebuilds the
        /// script so later refreshes send the new provider id.
        /// </summary>
        protected void btnFilter_Click(object sender, EventArgs e)
        {
            if (ddlProviders.SelectedValue != "-1")
                gTpId = Convert.ToDecimal(ddlProviders.SelectedValue);
            else
                gTpId = 0;

            // Refresh
            AsyncGeneration();
        }

        protected void btnClear_Click(object sender, EventArgs e)
        {
            // Page_Load has already set gTpId from the old selection, so it is reset to the "All"
            // value here before the script is rebuilt.
            ddlProviders.SelectedValue = "-1";
            gTpId = 0;

            // Refresh
            AsyncGeneration();
        }

        protected void btnBack_Click(object sender, EventArgs e)
        {
            GoBackPage();
        }
        #endregion

        #region Functions
        /// <summary>
        /// AppendDataBoundItems keeps the "All" item (value -1) ahead of the active providers added
        /// by DataBind. Without it, binding would clear that item.
        /// </summary>
        private void LoadComboProviders()
        {
            ddlProviders.Items.Clear();
            ddlProviders.AppendDataBoundItems = true;
            ddlProviders.DataValueField = TransportProvidersTd._TP_ID.Name;
            ddlProviders.DataTextField = TransportProvidersTd._TP_NAMEONCARD.Name;
            ddlProviders.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("All").ToString(), "-1"));
            ddlProviders.DataSource = (DataTable)TransportProviders.ListNameOnCardActive(LocalInstance.ConnectionInfo).ReturnObject;
            ddlProviders.DataBind();
        }
        #endregion
    }
}
