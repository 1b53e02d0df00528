/*
 * Lists scheduled processes in a paged grid, filtered by type, execution type and status. Each
 * dropdown left on "-1" adds no filter, and each other choice becomes one field in the collection
 * passed to Scheduler.List with the page number and the configured page size. RowDataBound turns
 * status codes, dates and sync codes into display text. The Edit command picks a target form from
 * a hidden column. The page implements IPaging, so the pager control calls PopulateSource to
 * reload the grid at its current page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.SessionState;
using System.Web.UI.WebControls;
using System.Configuration;

using CYREVIA.Mercury.DataObjects;
using CYREVIA.Framework.DataBase;
using CYREVIA.Framework.Text;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;
using CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class frmScheduleProcess_Lst : BaseSeltefenPage, IPaging
    {

        #region Events
        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }

        protected void btnInsert_Click(object sender, EventArgs e)
        {
            Response.Redirect(MasterPage.BaseURL + "Seltefen/Admin/EOD/frmScheduleProcess_Ins.aspx");
        }
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            // Starts again at page 1, because new filters can leave fewer pages than the pager's
            // current page.
            Interface_LoadScheduleProcessList(1);
        }

        protected void btnImmediate_Click(object sender, EventArgs e)
        {
            Response.Redirect(MasterPage.BaseURL + "Seltefen/Admin/EOD/frmImmediateGenerationForm.aspx");
        }

        protected void btnClear_Click(object sender, EventArgs e)
        {
            ddlType.SelectedValue = "-1";
            ddlExecutionType.SelectedValue = "-1";
            ddlStatus.SelectedValue = "-1";

            // Unlike search, this reloads at the pager's current page rather than page 1.
            Interface_LoadScheduleProcessList();
        }


        protected void gvList_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            String lUrl;
            int lIndex;

            // The command argument is the row index within the grid's current rows, not a record
            // id.
            if (e.CommandName == "Edit")
            {
                lIndex = Convert.ToInt32(e.CommandArgument);
                GridViewRow selectedRow = gvList.Rows[lIndex];

                // Column 7 is hidden, but its text is available because it is visible while the
                // grid binds. Rows holding "5" open the immediate generation form; all other rows
                // open the schedule form. Both get the id from column 0.
                if (selectedRow.Cells[7].Text == "5")
                    lUrl = MasterPage.BaseURL + "Seltefen/Admin/EOD/frmImmediateGenerationForm.aspx?RowEditId=" + selectedRow.Cells[0].Text;
                else
                    lUrl = MasterPage.BaseURL + "Seltefen/Admin/EOD/frmScheduleProcess_Ins.aspx?RowEditId=" + selectedRow.Cells[0].Text;

                Response.Redirect(lUrl);
            }
        }

        protected void gvList_RowDataBound(Object sender, GridViewRowEventArgs e)
        {
            try
            {                
                if (e.Row.RowType == DataControlRowType.DataRow)
                {                    
                    // Codes "A" and "I" match the values of the status dropdown, and are shown
                    // with the same resource texts. Any other value is left as it is.
                    if (e.Row.Cells[5].Text == "A")
                    {
                        e.Row.Cells[5].Text = GetLocalResourceObject("SelectItemDropDownListAtivo").ToString();
                    }
                    else if (e.Row.Cells[5].Text == "I")
                    {
                        e.Row.Cells[5].Text = GetLocalResourceObject("SelectItemDropDownListInativo").ToString();
                    }

                    // An empty bound cell renders as "&nbsp;", so that text has to be skipped
                    // before the date is parsed.
                    if (!String.IsNullOrEmpty(e.Row.Cells[3].Text) && e.Row.Cells[3].Text != "&nbsp;")
                    {
                        // Convert.ToDateTime parses with the current culture, and the output
                        // format is read from the "TimeOutPutConfig" app setting.
                        e.Row.Cells[3].Text = Convert.ToDateTime(e.Row.Cells[3].Text).ToString(ConfigurationManager.AppSettings["TimeOutPutConfig"].ToString());
                    }

                    // Any sync code other than Y, W or E is left as it is.
                    switch (e.Row.Cells[4].Text)
                    {
                        case "Y":
                            e.Row.Cells[4].Text = GetLocalResourceObject("SyncStatusY").ToString();
                            break;
                        case "W":
                            e.Row.Cells[4].Text = GetLocalResourceObject("SyncStatusW").ToString();
                            break;
                        case "E":
                            e.Row.Cells[4].Text = GetLocalResourceObject("SyncStatusE").ToString();
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // On the first load this reaches the catch in Interface_LoadPage and shows as an
                // alert. Binding started from a button event has no such catch.
                throw (ex);
            }
        }

        #endregion

        #region Functions

        /// <summary>
        /// Combos and the first grid load run only on the first request. On postbacks the grid
        /// keeps its rows from view state until a button or the pager reloads it.
        /// </summary>
        private void Interface_LoadPage()
        {

            try
            {
                base.HasGrid = true;

                LoadHeader();

                if (!Page.IsPostBack)
                {
                    LoadComboType();
                    LoadComboExecutionType();
                    LoadComboStatus();

                    Interface_LoadScheduleProcessList();
                }
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, MessageType.Alert);
            }
            
        }

        /// <summary>
        /// Reloads at whatever page the pager currently holds.
        /// </summary>
        private void Interface_LoadScheduleProcessList()
        {
            Interface_LoadScheduleProcessList(Wuc_Paginacao1.atualpage);
        }

        private void Interface_LoadScheduleProcessList(int pPage)
        {

            Data lData;
            OperationResult lResult = new OperationResult();
            DataFieldCollection lDic = new DataFieldCollection();

            // A GridView does not fill cells of hidden columns while binding, so column 7 is shown
            // for DataBind and hidden again at the end. This lets RowCommand read it without the
            // column being displayed.
            gvList.Columns[7].Visible = true;

            if (ddlType.SelectedValue.ToString() != "-1")
                lDic.Add(SchedulerTd._SCHPRC_ID, ddlType.SelectedValue);

            if (ddlExecutionType.SelectedValue.ToString() != "-1")
                lDic.Add(SchedulerTd._SCHT_ID, ddlExecutionType.SelectedValue);

            if (ddlStatus.SelectedValue.ToString() != "-1")
                lDic.Add(SchedulerTd._SCH_STATUS, ddlStatus.SelectedValue);

            // Sends the page number and the configured page size. The result's ReturnObject is
            // cast to Data only when IsValid is true.
            lResult = Scheduler.List(LocalInstance.ConnectionInfo, lDic, pPage, 
                Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));

            if (lResult.IsValid)
            {
                lData = (Data)lResult.ReturnObject;

                gvList.DataSource = lData.dataTable;
                gvList.DataBind();

                Wuc_Paginacao1.Paging(lData.paging);

                // With no rows the pager is hidden. Its paging data was still updated on the line
                // above.
                if (lData.dataTable.Rows.Count == 0)
                    Wuc_Paginacao1.Visible = false;
                else
                    Wuc_Paginacao1.Visible = true;
            }
            else
            {
                // On failure the grid keeps its earlier data and the pager is not touched.
                MasterPage.JavaScriptAlert(lResult.GetErrorMessages(), MessageType.Alert);
            }

            gvList.Columns[7].Visible = false;
        }

        /// <summary>
        /// The paging argument is ignored. The page number is read from the pager control itself.
        /// </summary>
        public void PopulateSource(Data.Paging paging)
        {
            Interface_LoadScheduleProcessList(Wuc_Paginacao1.atualpage);
        }

        private void LoadComboType()
        {
            ddlType.Items.Clear();
            ddlType.AppendDataBoundItems = true;
            ddlType.DataValueField = ScheduledProcessTd._SCHPRC_ID.Name;
            ddlType.DataTextField = ScheduledProcessTd._SCHPRC_DESC.Name;
            ddlType.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));

            ddlType.DataSource = (DataTable)ScheduledProcess.ListCombo(LocalInstance.ConnectionInfo).ReturnObject;
            ddlType.DataBind();
        }

        private void LoadComboExecutionType()
        {
            ddlExecutionType.Items.Clear();
            ddlExecutionType.AppendDataBoundItems = true;
            ddlExecutionType.DataValueField = ScheduleTypeTd._SCHT_ID.Name;
            ddlExecutionType.DataTextField = ScheduleTypeTd._SCHT_DESC.Name;
            ddlExecutionType.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));

            ddlExecutionType.DataSource = (DataTable)ScheduleType.ListCombo(LocalInstance.ConnectionInfo).ReturnObject;
            ddlExecutionType.DataBind();
        }

        private void LoadComboStatus()
        {
            ddlStatus.Items.Clear();
            // Static items, so no data source is bound. "A" and "I" are the same codes filtered
            // through _SCH_STATUS and translated in RowDataBound.
            ddlStatus.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
            ddlStatus.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("SelectItemDropDownListAtivo").ToString(), "A"));
            ddlStatus.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("SelectItemDropDownListInativo").ToString(), "I"));            
        }

        /// <summary>
        /// Returns the first page of DisallowedRecordValuesMt rows matching the given id, using the
        /// configured page size.
        /// </summary>
        private DataTable getTypes(decimal pDRVM_ID)
        {
            Data lData;
            OperationResult lResult = new OperationResult();
            DataFieldCollection lDic = new DataFieldCollection();

            lDic.Add(DisallowedRecordValuesMtTd._DRVM_ID, pDRVM_ID);
                        
            lResult = DisallowedRecordValuesMt.List(LocalInstance.ConnectionInfo, lDic, 1,
                Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));

            lData = (Data)lResult.ReturnObject;

            return lData.dataTable;
        }

        #endregion


    }
}
