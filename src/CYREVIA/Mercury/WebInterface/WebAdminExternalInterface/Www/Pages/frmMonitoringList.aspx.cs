/*
 * Lists executed scheduler runs in a paged, filterable grid. On the first request, Page_Load fills
 * the scheduler, type, status and generation-type combos, each headed by an "All" item valued
 * "-1", and then loads the page the pager reports. PopulaGrid turns each combo not at "-1" and
 * each non-empty text box into a filter field, queries ExecutedScheduler.List with the page number
 * and the configured page size, then binds both the grid and the uc_Paging control.
 * gvExecutedScheduler_RowDataBound swaps status and type codes for localized texts. The Edit
 * command redirects to the details page using the two ids kept in the hidden columns 9 and 10.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using System.Collections.Generic;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls;
using CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public class frmMonitoringList : BaseSeltefenPage, System.Web.SessionState.IRequiresSessionState, IPaging
    {
        #region [Controls]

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

        #endregion

        #region [Properties]

        /// <summary>
        /// Values written into the RefreshForm script by AsyncGrid. "-1" is the same no-filter
        /// value the combos use for their All item.
        /// </summary>
        private String gType = "-1";
        private String gStartDate = "-1";
        private String gEndDate = "-1";
        private String gStatus = "-1";
        private String gVersion = "-1";
        protected System.Web.Profile.DefaultProfile Profile
        {
            get { return (System.Web.Profile.DefaultProfile)this.Context.Profile; }
        }
        protected HttpApplication ApplicationInstance
        {
            get { return this.Context.ApplicationInstance; }
        }

        #endregion

        #region [Page Events Overrides]

        /// <summary>
        /// These flags are properties of BaseSeltefenPage and are set on every request, postbacks
        /// included.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            HasCalendar = true;
            HasGrid = true;
            base.HasValidation = true;
            base.HasMaskedInput = true;

            LoadHeader();
            // Combos, client handlers and the first grid load are set up only on the first
            // request. On postbacks the controls keep their items and selection from ViewState,
            // and the button and pager events reload the grid.
            if (!IsPostBack)
            {
                LoadComboType();
                LoadComboStatus();
                LoadComboScheduler();
                LoadComboTypeGeneration();
                // Puts the signed-in user's id into a hidden input, so it is part of the page
                // markup and is posted back with the form.
                hidExternalUserId.Value = SessionUser.Id.ToString();
                // Both a click on the checkbox and a change of type call the client-side
                // GetVersion function.
                chkLastVersion.Attributes.Add("onclick", "GetVersion()");
                ddlType.Attributes.Add("onChange", "GetVersion()");
                Interface_LoadExecutedSachedulerList();
            }
        }

        #endregion

        #region [Private Methods]


        /// <summary>
        /// Registers client script that loads pnlGrid's content from frmMonitoringList_Async.aspx.
        /// The request carries the g* filter values, a record limit of 10 and the master page's
        /// base URL. RefreshForm is queued to run on body load. LoadForm only turns off jQuery's
        /// AJAX caching, so each load fetches fresh data.
        /// </summary>
        private void AsyncGrid()
        {
            decimal interval_ = 10000;

            Page.ClientScript.RegisterClientScriptBlock(GetType(), "LoadFormScript", @"<script language='javascript' type='text/javascript'>
                                    function LoadForm(pInterval)
                                    {                    
                                        jQuery.ajaxSetup({cache: false});       
                                        //setInterval('RefreshForm()', pInterval);
                                    }</script>              
                                    ");
            // The page number is fixed at '1', so each refresh shows the first page of results.
            Page.ClientScript.RegisterClientScriptBlock(GetType(), "", @"<script language='javascript' type='text/javascript'>function RefreshForm()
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
            Page.ClientScript.RegisterClientScriptBlock(GetType(), "RefreshForm", "<script language=\"javascript\" type=\"text/javascript\">jQuery(document).ready(LoadForm('" + interval_.ToString() + "'));;</script>");
            this.MasterPage.AddJavaScriptBodyOnLoad("RefreshForm();");
        }
        /// <summary>
        /// Filtering restarts at page 1, because the new filter may return fewer pages than the
        /// current page number.
        /// </summary>
        protected void btnFilter_Click(object sender, EventArgs e)
        {
            PopulaGrid(1);
        }
        protected void btnClear_Click(object sender, EventArgs e)
        {
            // Filters are reset before the query so the reload runs with every filter at "All" or
            // empty.
            ClearFilters();
            PopulaGrid(1);
        }
        private void LoadComboScheduler()
        {
            ddlScheduler.Items.Clear();
            // Items.Clear prevents duplicates if the combo is loaded again. AppendDataBoundItems
            // keeps the "All" item added below at the top when DataBind appends the database rows.
            ddlScheduler.AppendDataBoundItems = true;
            // Value and text both come from the SCH_ID column, so the list displays scheduler ids.
            ddlScheduler.DataValueField = CYREVIA.Mercury.DataObjects.TableDefinitions.SchedulerTd._SCH_ID.Name;
            ddlScheduler.DataTextField = CYREVIA.Mercury.DataObjects.TableDefinitions.SchedulerTd._SCH_ID.Name;
            ddlScheduler.Items.Add(new ListItem(GetLocalResourceObject("All").ToString(), "-1"));
            ddlScheduler.DataSource = (DataTable)Scheduler.ListCombo(LocalInstance.ConnectionInfo).ReturnObject;
            ddlScheduler.DataBind();
        }
        private void LoadComboType()
        {
            ddlType.Items.Clear();
            ddlType.AppendDataBoundItems = true;
            // Displays the process description but filters by the process id.
            ddlType.DataValueField = CYREVIA.Mercury.DataObjects.TableDefinitions.ScheduledProcessTd._SCHPRC_ID.Name;
            ddlType.DataTextField = CYREVIA.Mercury.DataObjects.TableDefinitions.ScheduledProcessTd._SCHPRC_DESC.Name;
            ddlType.Items.Add(new ListItem(GetLocalResourceObject("All").ToString(), "-1"));
            ddlType.DataSource = (DataTable)ScheduledProcess.ListCombo(LocalInstance.ConnectionInfo).ReturnObject;
            ddlType.DataBind();
        }
        private void LoadComboStatus()
        {
            ddlStatus.Items.Clear();
            ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("All").ToString(), "-1"));
            // These codes must match the ESCH_EXECSTATUS values that PopulaGrid filters on and
            // that gvExecutedScheduler_RowDataBound translates in cell 5.
            ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("InExec").ToString(), "R"));
            ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("Processed").ToString(), "P"));
            ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("Error").ToString(), "E"));
        }
        private void LoadComboTypeGeneration()
        {
            ddlTypeGeneration.Items.Clear();
            ddlTypeGeneration.Items.Add(new ListItem(GetLocalResourceObject("All").ToString(), "-1"));
            // B, V and D are the ESCH_TYPE codes that gvExecutedScheduler_RowDataBound translates
            // in cell 11.
            ddlTypeGeneration.Items.Add(new ListItem(GetLocalResourceObject("GenerateBinary").ToString(), "B"));
            ddlTypeGeneration.Items.Add(new ListItem(GetLocalResourceObject("GenerateVersion").ToString(), "V"));
            ddlTypeGeneration.Items.Add(new ListItem(GetLocalResourceObject("DistributeBinary").ToString(), "D"));
        }
        /// <summary>
        /// Resets every text box to empty and every combo to its "-1" All item. chkLastVersion is
        /// left as it is.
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
        /// Each filter is added only when it is set. With everything at "All" or empty, no filter
        /// fields are sent and only chkLastVersion.Checked shapes the query.
        /// </summary>
        public void PopulaGrid(int pPage)
        {
            DataFieldCollection dataFieldCollection = new DataFieldCollection();
            try
            {
                if (ddlScheduler.SelectedValue != "-1")
                {
                    dataFieldCollection.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.ExecutedSchedulerTd._SCH_ID, ddlScheduler.SelectedValue.DBToDecimal());
                }
                if (ddlType.SelectedValue != "-1")
                {
                    dataFieldCollection.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.ExecutedSchedulerTd._SCHPRC_ID, ddlType.SelectedValue.DBToDecimal());
                }
                if (ddlTypeGeneration.SelectedValue != "-1")
                {
                    dataFieldCollection.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.ExecutedSchedulerTd._ESCH_TYPE, ddlTypeGeneration.SelectedValue);
                }
                if (txtStartDate.Text != "")
                {
                    dataFieldCollection.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.ExecutedSchedulerTd._ESCH_STARTDATE, txtStartDate.Text.DBToDateTime());
                }
                if (txtEndDate.Text != "")
                {
                    // The end date is moved to the last second of its day, so a run ending at any
                    // time that day still matches. A midnight value plus 23 h 59 min 59 s gives
                    // 23:59:59.
                    dataFieldCollection.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.ExecutedSchedulerTd._ESCH_ENDDATE, txtEndDate.Text.DBToDateTime().AddHours(23).AddMinutes(59).AddSeconds(59));
                }
                if (ddlStatus.SelectedValue != "-1")
                {
                    dataFieldCollection.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.ExecutedSchedulerTd._ESCH_EXECSTATUS, ddlStatus.SelectedValue);
                }
                if (txtVersion.Text != "")
                {
                    dataFieldCollection.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.ExecutedSchedulerTd._EVI_VERSION, txtVersion.Text.DBToDecimal());
                }

                // The page size is read from the validated settings. chkLastVersion.Checked is
                // passed through as the last argument of the query.
                OperationResult operationResult = ExecutedScheduler.List(LocalInstance.ConnectionInfo, dataFieldCollection, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize), chkLastVersion.Checked);
                if (operationResult.IsValid)
                {
                    // Columns 9 and 10 are visible only while DataBind runs, because a GridView
                    // does not fill the cells of hidden bound columns. Hiding them afterwards
                    // keeps the ids in the rows for gvExecutedScheduler_RowCommand without
                    // displaying them.
                    gvExecutedScheduler.Columns[9].Visible = true;
                    gvExecutedScheduler.Columns[10].Visible = true;
                    Data tableResultDefinition = (Data)operationResult.ReturnObject;
                    gvExecutedScheduler.DataSource = tableResultDefinition.dataTable;
                    gvExecutedScheduler.DataBind();

                    Wuc_Paginacao1.Paging(tableResultDefinition.paging);
                    gvExecutedScheduler.Columns[9].Visible = false;
                    gvExecutedScheduler.Columns[10].Visible = false;
                    // The pager is shown only when the current page returned at least one row.
                    Wuc_Paginacao1.Visible = tableResultDefinition.dataTable.Rows.Count > 0;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        #endregion

        #region [Event]

        protected void gvExecutedScheduler_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            try
            {
                if (e.Row.RowType == DataControlRowType.DataRow)
                {
                    // Cell 5 holds the ESCH_EXECSTATUS code. Known codes become the same localized
                    // texts as in ddlStatus, and any other text is left unchanged.
                    string StatusProcessamento = e.Row.Cells[5].Text;
                    switch (StatusProcessamento)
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
                    // Cell 11 holds the generation type code and uses the same resource keys as
                    // ddlTypeGeneration. Unknown codes are left as they are.
                    StatusProcessamento = e.Row.Cells[11].Text;
                    switch (StatusProcessamento)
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
            catch (Exception)
            {

                throw;
            }
        }
        protected void gvExecutedScheduler_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "Edit")
            {
                // For the Edit command, the argument is converted to an index into
                // gvExecutedScheduler.Rows, which holds only the rows of the page currently shown.
                int row = Convert.ToInt32(e.CommandArgument);
                GridViewRow gridViewRow = gvExecutedScheduler.Rows[row];
                // The ids are the cell texts of the hidden columns 9 and 10 filled during
                // PopulaGrid. They are placed into the query string as they are.
                string url = this.MasterPage.BaseURL + @"Seltefen/Admin/EOD/frmMonitoringDetails.aspx?RowEditId=" + gridViewRow.Cells[9].Text + @"&_ProcessId=" + gridViewRow.Cells[10].Text;
                Response.Redirect(url);
            }
        }
        #endregion

        #region [Interface(IPaginacao) Implemented]

        /// <summary>
        /// Called through IPaging. The paging argument is not used; the grid reloads whatever page
        /// Wuc_Paginacao1 reports as current.
        /// </summary>
        public void PopulateSource(Data.Paging paging)
        {
            PopulaGrid(Wuc_Paginacao1.atualpage);
        }

        #endregion
    }
}
