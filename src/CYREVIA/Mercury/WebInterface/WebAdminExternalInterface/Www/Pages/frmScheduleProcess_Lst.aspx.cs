/*
 * Lists scheduled processes in a paged grid that can be filtered by type, execution type and
 * status. Each drop-down starts with a "-1" placeholder, which means no filter. On the first load
 * the three drop-downs are filled, then the grid. Search reloads from page 1, and Clear resets the
 * filters and reloads the pager's current page. The pager control calls back through
 * IPaging.PopulateSource. The grid's hidden eighth column is filled during binding so the row
 * command can route each edit to one of two forms. Row binding replaces status and sync codes with
 * localized text.
 */
namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    using CYREVIA.Framework.DataBase;
    using CYREVIA.Mercury.DataObjects;
    using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls;
    using System;
    using System.Configuration;
    using System.Data;
    using System.Web.UI;
    using System.Web.UI.WebControls;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;

    public class frmScheduleProcess_Lst : BaseSeltefenPage, IPaging
    {
        protected Button btnClear;
        protected Button btnImmediate;
        protected Button btnInsert;
        protected Button btnSearch;
        protected DropDownList ddlExecutionType;
        protected DropDownList ddlStatus;
        protected DropDownList ddlType;
        protected System.Web.UI.HtmlControls.HtmlGenericControl fdsFilterArea;
        protected GridView gvList;
        protected Literal litExecutionType;
        protected Literal litStatus;
        protected Literal litType;
        protected uc_Paging Wuc_Paginacao1;

        /// <summary>
        /// Setting each filter back to "-1" only works because every combo was loaded with that
        /// placeholder item. The parameterless reload uses the pager's current page rather than
        /// page 1.
        /// </summary>
        protected void btnClear_Click(object sender, EventArgs e)
        {
            this.ddlType.SelectedValue = "-1";
            this.ddlExecutionType.SelectedValue = "-1";
            this.ddlStatus.SelectedValue = "-1";
            this.Interface_LoadScheduleProcessList();
        }

        /// <summary>
        /// Builds the target address from the master page's BaseURL. The Response.Redirect call
        /// ends the current response.
        /// </summary>
        protected void btnImmediate_Click(object sender, EventArgs e)
        {
            string baseURL = this.MasterPage.BaseURL;
            string url = baseURL + "Seltefen/Admin/EOD/frmImmediateGenerationForm.aspx";
            this.Response.Redirect(url);
        }

        protected void btnInsert_Click(object sender, EventArgs e)
        {
            string baseURL = this.MasterPage.BaseURL;
            string url = baseURL + "Seltefen/Admin/EOD/frmScheduleProcess_Ins.aspx";
            this.Response.Redirect(url);
        }

        /// <summary>
        /// A new search always restarts at page 1, so a filter that yields fewer pages can't leave
        /// the pager out of range.
        /// </summary>
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            this.Interface_LoadScheduleProcessList(1);
        }

        /// <summary>
        /// Filters DisallowedRecordValuesMt by the given DRVM_ID and returns the data table of the
        /// first page. The page size is the configured PageSize.
        /// </summary>
        private DataTable getTypes(decimal pDRVM_ID)
        {
            Data data;
            OperationResult result = new OperationResult();
            DataFieldCollection objItem = new DataFieldCollection();
            objItem[TableDefinitions.DisallowedRecordValuesMtTd._DRVM_ID] = pDRVM_ID;
            result = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.DisallowedRecordValuesMt.List(CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.LocalInstance.ConnectionInfo, objItem, 1, Convert.ToInt32(CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.LocalInstance.ValidatedSettings.PageSize));
            data = (Data)result.ReturnObject;
            return data.dataTable;
        }

        /// <summary>
        /// CommandArgument carries the grid row index. Cell 0 supplies the RowEditId passed in the
        /// query string.
        /// </summary>
        protected void gvList_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "Edit")
            {
                string str2;
                int index = Convert.ToInt32(e.CommandArgument);
                GridViewRow row = this.gvList.Rows[index];
                // Cell 7 belongs to the column that is visible only while the grid binds. A value
                // of "5" sends the edit to the immediate-generation form, and any other value goes
                // to the schedule insert form.
                if (row.Cells[7].Text == "5")
                {
                    str2 = this.MasterPage.BaseURL + "Seltefen/Admin/EOD/frmImmediateGenerationForm.aspx?RowEditId=" + row.Cells[0].Text;
                }
                else
                {
                    str2 = this.MasterPage.BaseURL + "Seltefen/Admin/EOD/frmScheduleProcess_Ins.aspx?RowEditId=" + row.Cells[0].Text;
                }
                this.Response.Redirect(str2);
            }
        }

        /// <summary>
        /// Rewrites the cells of data rows only, so header and footer rows keep their text. Any
        /// exception is rethrown.
        /// </summary>
        protected void gvList_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            try
            {
                if (e.Row.RowType == DataControlRowType.DataRow)
                {
                    // Cell 5 holds the status code. "A" and "I" are shown with the same resource
                    // labels that LoadComboStatus uses for its filter items. Any other value is
                    // left as it is.
                    if (e.Row.Cells[5].Text == "A")
                    {
                        e.Row.Cells[5].Text = base.GetLocalResourceObject("SelectItemDropDownListAtivo").ToString();
                    }
                    else if (e.Row.Cells[5].Text == "I")
                    {
                        e.Row.Cells[5].Text = base.GetLocalResourceObject("SelectItemDropDownListInativo").ToString();
                    }
                    // An empty bound cell renders as "&nbsp;", so that case is skipped before the
                    // date parse. Otherwise Convert.ToDateTime would throw. The output format
                    // comes from the TimeOutPutConfig app setting, and if that setting is missing,
                    // the ToString call on it throws.
                    if (!(string.IsNullOrEmpty(e.Row.Cells[3].Text) || (e.Row.Cells[3].Text == "&nbsp;")))
                    {
                        e.Row.Cells[3].Text = Convert.ToDateTime(e.Row.Cells[3].Text).ToString(ConfigurationManager.AppSettings["TimeOutPutConfig"].ToString());
                    }
                    // Cell 4 holds the sync status. "Y", "W" and "E" are each replaced by their
                    // SyncStatus resource, and any other text is left unchanged.
                    string text = e.Row.Cells[4].Text;
                    if (text != null)
                    {
                        if (!(text == "Y"))
                        {
                            if (text == "W")
                            {
                                e.Row.Cells[4].Text = base.GetLocalResourceObject("SyncStatusW").ToString();
                            }
                            else if (text == "E")
                            {
                                e.Row.Cells[4].Text = base.GetLocalResourceObject("SyncStatusE").ToString();
                            }
                        }
                        else
                        {
                            e.Row.Cells[4].Text = base.GetLocalResourceObject("SyncStatusY").ToString();
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }

        /// <summary>
        /// HasGrid is set before LoadHeader is called. The combos must be filled before the first
        /// list load, because the list reads their selected values.
        /// </summary>
        private void Interface_LoadPage()
        {
            try
            {
                base.HasGrid = true;
                base.LoadHeader();
                if (!base.Page.IsPostBack)
                {
                    this.LoadComboType();
                    this.LoadComboExecutionType();
                    this.LoadComboStatus();
                    this.Interface_LoadScheduleProcessList();
                }
            }
            catch (Exception exception)
            {
                this.MasterPage.JavaScriptAlert(exception.Message, 0);
            }
        }

        /// <summary>
        /// Keeps the grid on the page the pager currently shows. Clear and the first page load use
        /// this overload.
        /// </summary>
        private void Interface_LoadScheduleProcessList()
        {
            this.Interface_LoadScheduleProcessList(this.Wuc_Paginacao1.atualpage);
        }

        /// <summary>
        /// Adds a filter only for each drop-down that is not "-1". With all three at "-1", the
        /// collection is empty and Scheduler.List gets no criteria.
        /// </summary>
        private void Interface_LoadScheduleProcessList(int pPage)
        {
            Data dTable;
            DataFieldCollection objItem = new DataFieldCollection();
            OperationResult result = new OperationResult();
            // Column 7 is made visible for the DataBind so its cells are filled for
            // gvList_RowCommand, and it is hidden again at the end of the method.
            this.gvList.Columns[7].Visible = true;
            if (this.ddlType.SelectedValue.ToString() != "-1")
            {
                objItem[TableDefinitions.SchedulerTd._SCHPRC_ID] = this.ddlType.SelectedValue;
            }
            if (this.ddlExecutionType.SelectedValue.ToString() != "-1")
            {
                objItem[TableDefinitions.SchedulerTd._SCHT_ID] = this.ddlExecutionType.SelectedValue;
            }
            if (this.ddlStatus.SelectedValue.ToString() != "-1")
            {
                objItem[TableDefinitions.SchedulerTd._SCH_STATUS] = this.ddlStatus.SelectedValue;
            }
            // Requests page pPage, with the page size taken from the PageSize setting and
            // converted to int.
            result = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.Scheduler.List(CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.LocalInstance.ConnectionInfo, objItem, pPage, Convert.ToInt32(CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.LocalInstance.ValidatedSettings.PageSize));
            if (result.IsValid)
            {
                dTable = (Data)result.ReturnObject;
                this.gvList.DataSource = dTable.dataTable;
                this.gvList.DataBind();
                this.Wuc_Paginacao1.Paging(dTable.paging);
                // With zero rows the pager is hidden, but it has still received the paging data
                // from the call above.
                if (dTable.dataTable.Rows.Count == 0)
                {
                    this.Wuc_Paginacao1.Visible = false;
                }
                else
                {
                    this.Wuc_Paginacao1.Visible = true;
                }
            }
            else
            {
                // When the call fails, the grid keeps whatever it was last bound to, and column 7
                // is still hidden again below.
                this.MasterPage.JavaScriptAlert(result.GetErrorMessages(), 0);
            }
            this.gvList.Columns[7].Visible = false;
        }

        /// <summary>
        /// Ignores the paging argument and reloads the page the pager reports as current.
        /// </summary>
        public void PopulateSource(Data.Paging paging)
        {
            this.Interface_LoadScheduleProcessList(this.Wuc_Paginacao1.atualpage);
        }

        /// <summary>
        /// The placeholder is added before DataBind, and AppendDataBoundItems keeps it as the first
        /// item. Items.Clear runs first so that calling the method again does not repeat the
        /// placeholder. The value and text fields come from the ScheduleTypeTd column names.
        /// </summary>
        private void LoadComboExecutionType()
        {
            this.ddlExecutionType.Items.Clear();
            this.ddlExecutionType.AppendDataBoundItems = true;
            this.ddlExecutionType.DataValueField = TableDefinitions.ScheduleTypeTd._SCHT_ID.Name;
            this.ddlExecutionType.DataTextField = TableDefinitions.ScheduleTypeTd._SCHT_DESC.Name;
            this.ddlExecutionType.Items.Add(new ListItem(base.GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
            this.ddlExecutionType.DataSource = (DataTable)CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.ScheduleType.ListCombo(CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.LocalInstance.ConnectionInfo).ReturnObject;
            this.ddlExecutionType.DataBind();
        }

        /// <summary>
        /// The list is fixed rather than data-bound, and its values "A" and "I" match the codes
        /// that gvList_RowDataBound translates.
        /// </summary>
        private void LoadComboStatus()
        {
            this.ddlStatus.Items.Clear();
            this.ddlStatus.Items.Add(new ListItem(base.GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
            this.ddlStatus.Items.Add(new ListItem(base.GetLocalResourceObject("SelectItemDropDownListAtivo").ToString(), "A"));
            this.ddlStatus.Items.Add(new ListItem(base.GetLocalResourceObject("SelectItemDropDownListInativo").ToString(), "I"));
        }

        /// <summary>
        /// Follows the same pattern as LoadComboExecutionType. The values are scheduled-process
        /// IDs, used as the SCHPRC_ID filter.
        /// </summary>
        private void LoadComboType()
        {
            this.ddlType.Items.Clear();
            this.ddlType.AppendDataBoundItems = true;
            this.ddlType.DataValueField = TableDefinitions.ScheduledProcessTd._SCHPRC_ID.Name;
            this.ddlType.DataTextField = TableDefinitions.ScheduledProcessTd._SCHPRC_DESC.Name;
            this.ddlType.Items.Add(new ListItem(base.GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
            this.ddlType.DataSource = (DataTable)CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.ScheduledProcess.ListCombo(CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.LocalInstance.ConnectionInfo).ReturnObject;
            this.ddlType.DataBind();
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            this.Interface_LoadPage();
        }
    }
}
