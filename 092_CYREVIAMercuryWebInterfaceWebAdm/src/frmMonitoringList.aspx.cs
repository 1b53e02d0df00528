/*
 * Lists executed scheduler runs in a paged GridView, filtered by scheduler, process type,
 * generation type, date range, status and version. On first load it fills the dropdowns, each
 * starting with an "All" item valued "-1", stores the current user id and loads the grid at the
 * paging control's current page. Filter and Clear reload from page 1. PopulaGrid turns every
 * filter that is not "All" or empty into a DataFieldCollection entry for ExecutedScheduler.List.
 * Row binding swaps status and generation codes for localized text, and the Edit command opens a
 * details page using ids from two hidden columns. Through IPaging, the paging control calls
 * PopulateSource to reload the grid.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using System.Collections.Generic;

using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.EOD;
using CYREVIA.Mercury.DataObjects.QueryDictionaries.WebAdminExternalInterfaces;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;

using CYREVIA.Mercury.WebInterface.ExternalInterface;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls;


using CYREVIA.Framework.DataBase;
using CYREVIA.Framework.Text;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public class frmMonitoringList : BaseSeltefenPage, IPaging
    {
        protected Literal litSchedulerId;
        protected DropDownList ddlScheduler;
        protected Literal litType;
        protected DropDownList ddlType;
        protected Literal litTypeGeneration;
        protected DropDownList ddlTypeGeneration;
        protected Literal litStarDate;
        protected TextBox txtStartDate;
        protected Literal litEndDate;
        protected TextBox txtEndDate;
        protected Literal litStatus;
        protected DropDownList ddlStatus;
        protected Literal litVersion;
        protected TextBox txtVersion;
        protected HtmlInputCheckBox chkLastVersion;
        protected Literal litLastVersion;
        protected Button btnFilter;
        protected Button btnClear;
        protected HtmlInputHidden hidExternalUserId;
        protected GridView gvExecutedScheduler;
        protected uc_Paging Wuc_Paginacao1;
        protected Panel pnlGrid;
        protected HtmlGenericControl fdsFilterArea;

        /// <summary>
        /// Filter values written into the RefreshForm script by AsyncGrid. In this class they are
        /// only read, so each stays "-1".
        /// </summary>
        private string gType = "-1";
        private string gStartDate = "-1";
        private string gEndDate = "-1";
        private string gStatus = "-1";
        private string gVersion = "-1";

        protected DefaultProfile Profile
        {
            get
            {
                return (DefaultProfile)this.Context.Profile;
            }
        }

        protected HttpApplication ApplicationInstance
        {
            get
            {
                return this.Context.ApplicationInstance;
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // These base-page flags are set on every request, before LoadHeader runs.
            this.HasCalendar = true;
            this.HasGrid = true;
            this.HasValidation = true;
            this.HasMaskedInput = true;

            this.LoadHeader();


            // Dropdowns are filled only on first load. On postback view state keeps their items
            // and selections, which PopulaGrid reads.
            if (!Page.IsPostBack)
            {
                LoadComboType();
                LoadComboStatus();
                LoadComboScheduler();
                LoadComboTypeGeneration();

                hidExternalUserId.Value = SessionUser.Id.ToString();

                // Both the checkbox and the type dropdown call the client-side GetVersion
                // function.
                chkLastVersion.Attributes.Add("onclick", "GetVersion()");
                ddlType.Attributes.Add("onChange", "GetVersion()");

                Interface_LoadExecutedSachedulerList();
            }


        }

        /// <summary>
        /// Registers three script blocks. LoadForm turns off jQuery AJAX caching. RefreshForm loads
        /// frmMonitoringList_Async.aspx into pnlGrid, passing a maximum of 10 records, the g*
        /// filters and the base URL. The third block calls LoadForm with the interval on document
        /// ready. RefreshForm() is also added to the body onload.
        /// </summary>
        private void AsyncGrid()
        {
            Double lIntervalRefreshGrid = 10000;

            Page.ClientScript.RegisterClientScriptBlock(GetType(), "LoadFormScript",
                        @"<script language='javascript' type='text/javascript'>
                                    function LoadForm(pInterval)
                                    {                    
                                        jQuery.ajaxSetup({cache: false});       
                                        //setInterval('RefreshForm()', pInterval);
                                    }</script>              
                                    ");


            // Each block uses its own key. RegisterClientScriptBlock skips a second block with the
            // same type and key.
            Page.ClientScript.RegisterClientScriptBlock(GetType(), "",
            @"<script language='javascript' type='text/javascript'>function RefreshForm()
                    {   
                        var lUrl = '" + MasterPage.BaseURL + @"';
                        
                        var lType = '" + gType + @"';

                        var lStartDate = '" + gStartDate + @"';

                        var lEndDate = '" + gEndDate + @"';

                        var lStatus =  '" + gStatus + @"';

                        var lVersion = '" + gVersion + @"'; 
                        
                        var lPageNumber='1';
                    
                            jQuery('#" + pnlGrid.ClientID + @"').load('frmMonitoringList_Async.aspx?_NumberMaxRec=' + 10 + '&_Type=' + lType + '&_StartDate=' + lStartDate + '&_EndDate=' + lEndDate + '&_Status=' + lStatus + '&_Version=' + lVersion + '&_Url=' + lUrl, 
                                                function(response, status, xhr) 
                                                {    
                                                });                
                                                                           
                    }</script> 
                    ");


            Page.ClientScript.RegisterClientScriptBlock(GetType(), "RefreshForm",
            "<script language=\"javascript\" type=\"text/javascript\">jQuery(document).ready(LoadForm('" + lIntervalRefreshGrid.ToString() +
                                                                "'));;</script>");

            this.MasterPage.AddJavaScriptBodyOnLoad("RefreshForm();");
        }


        /// <summary>
        /// Reloading from page 1 means a narrower filter never asks for a page beyond its last
        /// page.
        /// </summary>
        protected void btnFilter_Click(object sender, EventArgs e)
        {
            this.PopulaGrid(1);


        }

        protected void btnClear_Click(object sender, EventArgs e)
        {
            ClearFilters();
            this.PopulaGrid(1);
        }

        /// <summary>
        /// Items.Clear stops the "All" item from being added twice. AppendDataBoundItems keeps
        /// "All" when DataBind adds the table rows after it. The scheduler id is used as both text
        /// and value.
        /// </summary>
        private void LoadComboScheduler()
        {
            ddlScheduler.Items.Clear();
            ddlScheduler.AppendDataBoundItems = true;

            ddlScheduler.DataValueField = SchedulerTd._SCH_ID.Name;
            ddlScheduler.DataTextField = SchedulerTd._SCH_ID.Name;

            ddlScheduler.Items.Add(new ListItem(GetLocalResourceObject("All").ToString(), "-1"));

            ddlScheduler.DataSource = (DataTable)Scheduler.ListCombo(LocalInstance.ConnectionInfo).ReturnObject;
            ddlScheduler.DataBind();
        }

        private void LoadComboType()
        {
            ddlType.Items.Clear();
            ddlType.AppendDataBoundItems = true;

            ddlType.DataValueField = ScheduledProcessTd._SCHPRC_ID.Name;
            ddlType.DataTextField = ScheduledProcessTd._SCHPRC_DESC.Name;

            ddlType.Items.Add(new ListItem(GetLocalResourceObject("All").ToString(), "-1"));

            ddlType.DataSource = (DataTable)ScheduledProcess.ListCombo(LocalInstance.ConnectionInfo).ReturnObject;
            ddlType.DataBind();
        }

        /// <summary>
        /// The codes R, P and E are the same ones gvExecutedScheduler_RowDataBound turns back into
        /// localized text in column 5.
        /// </summary>
        private void LoadComboStatus()
        {
            ddlStatus.Items.Clear();
            ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("All").ToString(), "-1"));
            ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("InExec").ToString(), "R"));
            ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("Processed").ToString(), "P"));
            ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("Error").ToString(), "E"));
        }

        /// <summary>
        /// The codes B, V and D match the translation of column 11 in
        /// gvExecutedScheduler_RowDataBound.
        /// </summary>
        private void LoadComboTypeGeneration()
        {
            ddlTypeGeneration.Items.Clear();
            ddlTypeGeneration.Items.Add(new ListItem(GetLocalResourceObject("All").ToString(), "-1"));
            ddlTypeGeneration.Items.Add(new ListItem(GetLocalResourceObject("GenerateBinary").ToString(), "B"));
            ddlTypeGeneration.Items.Add(new ListItem(GetLocalResourceObject("GenerateVersion").ToString(), "V"));
            ddlTypeGeneration.Items.Add(new ListItem(GetLocalResourceObject("DistributeBinary").ToString(), "D"));
        }

        /// <summary>
        /// Setting SelectedValue to "-1" works because every dropdown has an "All" item with that
        /// value. A value not in the list would throw ArgumentOutOfRangeException.
        /// </summary>
        private void ClearFilters()
        {
            txtStartDate.Text = "";
            txtEndDate.Text = "";
            txtVersion.Text = "";
            ddlScheduler.SelectedValue = "-1";
            ddlStatus.SelectedValue = "-1";
            ddlType.SelectedValue = "-1";
            ddlTypeGeneration.SelectedValue = "-1";
        }


        private void Interface_LoadExecutedSachedulerList()
        {
            PopulaGrid(Wuc_Paginacao1.atualpage);
        }

        /// <summary>
        /// Each filter is added only when it is set, so an all-"-1", empty form sends an empty
        /// collection. The page number and the configured page size go to ExecutedScheduler.List,
        /// along with the last-version checkbox.
        /// </summary>
        public void PopulaGrid(int pPage)
        {
            DataFieldCollection dfCollection = new DataFieldCollection();


            try
            {
                if (ddlScheduler.SelectedValue != "-1")
                    dfCollection.Add(ExecutedSchedulerTd._SCH_ID, ddlScheduler.SelectedValue.DBToDecimal());


                if (ddlType.SelectedValue != "-1")
                    dfCollection.Add(ExecutedSchedulerTd._SCHPRC_ID, ddlType.SelectedValue.DBToDecimal());


                if (ddlTypeGeneration.SelectedValue != "-1")
                    dfCollection.Add(ExecutedSchedulerTd._ESCH_TYPE, ddlTypeGeneration.SelectedValue);

                if (txtStartDate.Text != "")
                    dfCollection.Add(ExecutedSchedulerTd._ESCH_STARTDATE, txtStartDate.Text.DBToDateTime());

                if (txtEndDate.Text != "")
                    dfCollection.Add(ExecutedSchedulerTd._ESCH_ENDDATE, txtEndDate.Text.DBToDateTime().AddHours(23).AddMinutes(59).AddSeconds(59));

                if (ddlStatus.SelectedValue != "-1")
                    dfCollection.Add(ExecutedSchedulerTd._ESCH_EXECSTATUS, ddlStatus.SelectedValue);


                if (txtVersion.Text != "")
                    dfCollection.Add(ExecutedSchedulerTd._EVI_VERSION, txtVersion.Text.DBToDecimal());

                OperationResult result = ExecutedScheduler.List(LocalInstance.ConnectionInfo, dfCollection, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize),
                                                                chkLastVersion.Checked);

                if (result.IsValid)
                {
                    // Columns 9 and 10 are made visible for the bind, because a hidden BoundField
                    // leaves its cells empty. They are hidden again afterwards, so their ids stay
                    // in the cells for gvExecutedScheduler_RowCommand without being displayed.
                    gvExecutedScheduler.Columns[9].Visible = true;
                    gvExecutedScheduler.Columns[10].Visible = true;

                    Data dtExecSch = (Data)result.ReturnObject;
                    gvExecutedScheduler.DataSource = dtExecSch.dataTable;
                    gvExecutedScheduler.DataBind();

                    Wuc_Paginacao1.Paging(dtExecSch.paging);
                    gvExecutedScheduler.Columns[9].Visible = false;
                    gvExecutedScheduler.Columns[10].Visible = false;

                    // The paging control is hidden when the current page returned no rows.
                    Wuc_Paginacao1.Visible = (dtExecSch.dataTable.Rows.Count > 0);
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }


        }



        /// <summary>
        /// Column 5 holds the status code and column 11 the generation type. A code that matches no
        /// case keeps its raw text.
        /// </summary>
        protected void gvExecutedScheduler_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            try
            {
                if (e.Row.RowType == DataControlRowType.DataRow)
                {
                    switch (e.Row.Cells[5].Text)
                    {
                        case "R":
                            e.Row.Cells[5].Text = GetLocalResourceObject("InExec").ToString();
                            break;
                        case "P":
                            e.Row.Cells[5].Text = GetLocalResourceObject("Processed").ToString();
                            break;
                        case "E":
                            e.Row.Cells[5].Text = GetLocalResourceObject("Error").ToString();
                            break;

                    }

                    switch (e.Row.Cells[11].Text)
                    {
                        case "B":
                            e.Row.Cells[11].Text = GetLocalResourceObject("GenerateBinary").ToString();
                            break;
                        case "D":
                            e.Row.Cells[11].Text = GetLocalResourceObject("DistributeBinary").ToString();
                            break;
                        case "V":
                            e.Row.Cells[11].Text = GetLocalResourceObject("GenerateVersion").ToString();
                            break;

                    }

                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }


        /// <summary>
        /// CommandArgument is the row index within the rows on the current page. The details URL
        /// takes RowEditId from column 9 and _ProcessId from column 10, which PopulaGrid filled
        /// while binding. Response.Redirect ends the request.
        /// </summary>
        protected void gvExecutedScheduler_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "Edit")
            {
                string lUrl;

                int lIndex = Convert.ToInt32(e.CommandArgument);
                GridViewRow sointacRow = gvExecutedScheduler.Rows[lIndex];

                lUrl = MasterPage.BaseURL + 'A' + "ut/Admin/EOD/frmMonitoringDetails.aspx?RowEditId=" + sointacRow.Cells[9].Text + "&_ProcessId=" + sointacRow.Cells[10].Text;
                Response.Redirect(lUrl);
            }

        }


        /// <summary>
        /// The paging argument is not read. The grid reloads at the paging control's own atualpage.
        /// </summary>
        public void PopulateSource(Framework.DataBase.Data.Paging paging)
        {
            PopulaGrid(Wuc_Paginacao1.atualpage);
        }

    }
}
