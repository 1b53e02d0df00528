/*
 * Starts a ClrControl clearing run for one selected period. A radio list picks the run type, and
 * its change event refills the period list with the periods that run type can use. Open lists Open
 * periods, Close lists Locked periods, and Partial_Close uses a separate loader. FormatPage sets
 * the initial state on the first request and again after each successful run. The execute button
 * checks that a period is chosen, then sends the run type, the period id and the session user to
 * ClrControl.ExecuteClearingProcess.
 */
namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    using System;
    using System.Data;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using MasterPages;

    using DataObjects;
    using DataObjects.WebAdminExternalInterfaces;
    
    public partial class ExecuteClearing : BaseSeltefenPage, System.Web.SessionState.IRequiresSessionState
    {
        #region [ Wuc Control Implementation ]

        protected new Profile_Default Profile
        {
            get { return (Profile_Default)Context.Profile; }
        }

        protected new HttpApplication ApplicationInstance
        {
            get { return Context.ApplicationInstance; }
        }
        #endregion [ Wuc Control Implementation ]
        #region [ Methods ]

        /// <summary>
        /// Resets to the first radio item and to the list of periods in Open status, dropping any
        /// earlier selection.
        /// </summary>
        private void FormatPage()
        {
            rdbStatus.SelectedIndex = 0;
            LoadComboPeriod(TableDefinitions.ClrControlTd.Status.Open);
        }

        /// <summary>
        /// Refills the period list with periods in status pStatus, behind a "-1" placeholder that
        /// AppendDataBoundItems keeps at the top. The status goes into the filter as its character
        /// code.
        /// </summary>
        private void LoadComboPeriod(TableDefinitions.ClrControlTd.Status pStatus)
        {
            ddlPeriod.Items.Clear();
            ddlPeriod.AppendDataBoundItems = true;
            ddlPeriod.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
            ddlPeriod.DataTextField = TableDefinitions.ClrControlTd._CLRC_PERIOD.Name;
            ddlPeriod.DataValueField = TableDefinitions.ClrControlTd._CLRC_ID.Name;
            DataFieldCollection dataFilterFields = new DataFieldCollection();
            dataFilterFields.Add(TableDefinitions.ClrControlTd._CLRC_STATUS, Convert.ToChar(pStatus));
            ddlPeriod.DataSource = (DataTable)ClrControl.LoadComboPeriod(LocalInstance.ConnectionInfo, dataFilterFields).ReturnObject;
            ddlPeriod.DataBind();
        }

        /// <summary>
        /// Uses the same list layout as LoadComboPeriod, but the rows come from a separate query
        /// that takes no filter from this page.
        /// </summary>
        private void LoadComboPeriodPartialCloseProcess()
        {
            ddlPeriod.Items.Clear();
            ddlPeriod.AppendDataBoundItems = true;
            ddlPeriod.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
            ddlPeriod.DataTextField = TableDefinitions.ClrControlTd._CLRC_PERIOD.Name;
            ddlPeriod.DataValueField = TableDefinitions.ClrControlTd._CLRC_ID.Name;
            ddlPeriod.DataSource = (DataTable)ClrControl.LoadComboPeriodPartialCloseProcess(LocalInstance.ConnectionInfo).ReturnObject;
            ddlPeriod.DataBind();
        }

        private void Interface_LoadPage()
        {
            try
            {
                LoadHeader();
                if (!Page.IsPostBack)
                {
                    FormatPage();
                }
            }
            catch (Exception ex)
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(ex.Message);
            }

        }
        
        private void ExecuteClearingProcess()
        {
           OperationResult result;

            // The "-1" placeholder means no period was chosen, so an alert is shown and nothing is
            // sent.
            if (ddlPeriod.SelectedValue == "-1")
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(GetLocalResourceObject("NO_PERIOD_SELECTED").ToString());
            }
            else 
            {
                DataFieldCollection dataFilterFields = new DataFieldCollection();
                // The status field carries the run type chosen in the radio list, not a status
                // read from the record.
                dataFilterFields.Add(TableDefinitions.ClrControlTd._CLRC_STATUS, rdbStatus.SelectedItem.Value);
                dataFilterFields.Add(TableDefinitions.ClrControlTd._CLRC_ID, ddlPeriod.SelectedValue);
                dataFilterFields.Add(TableDefinitions.ClrControlTd._CLRC_REGUSER, SessionUser.TruncName);
                result = ClrControl.ExecuteClearingProcess(LocalInstance.ConnectionInfo, dataFilterFields);
                if (result.IsValid)
                {
                    ((BaseMaster)MasterPage).JavaScriptAlert(result.GetOperationMessages(), BaseMaster.JsMessageIconTypes.Info);
                    // A successful run resets the page, so the period list is reloaded from the
                    // database.
                    FormatPage();
                }
                else
                {
                    ((BaseMaster)MasterPage).JavaScriptAlert(result.GetErrorMessages());
                }
            }
        }
        #endregion [ Methods ]

        #region [ Events ]

        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }
        
        protected void btnExecute_Click(object sender, EventArgs e)
        {
            ExecuteClearingProcess();
        }

        /// <summary>
        /// Close runs are offered periods in Locked status, not Close. Reprocess_Locked and any
        /// unmatched value leave the period list as it was.
        /// </summary>
        protected void rdbStatus_SelectedIndexChanged(object sender, EventArgs e)
        {
            switch(Convert.ToChar(rdbStatus.SelectedItem.Value))
            {
                case (char)TableDefinitions.ClrControlTd.Status.Open:
                    LoadComboPeriod(TableDefinitions.ClrControlTd.Status.Open);
                    break;
                case (char)TableDefinitions.ClrControlTd.Status.Close:
                    LoadComboPeriod(TableDefinitions.ClrControlTd.Status.Locked);
                    break;
                case (char)TableDefinitions.ClrControlTd.Status.Partial_Close:
                    LoadComboPeriodPartialCloseProcess();
                    break;
                case (char)TableDefinitions.ClrControlTd.Status.Reprocess_Locked:
                    break;
            }
        }

        #endregion [ Events ]
        #region Components
        protected RadioButtonList rdbStatus;
        protected Literal litPeriod;
        protected DropDownList ddlPeriod;
        protected Button btnExecute;
        protected System.Web.UI.HtmlControls.HtmlGenericControl fdsFilterArea;
        #endregion Components
    }
}
