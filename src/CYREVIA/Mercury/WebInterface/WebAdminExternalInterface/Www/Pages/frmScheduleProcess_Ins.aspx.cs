/*
 * Runs an ASP.NET form that creates or edits one scheduled-process entry: the user picks a
 * process, a status, a time and one of four execution types (daily, a single date, a day of the
 * month, or chosen week days). On every request Interface_LoadPage labels the execution-type
 * radios and the seven day checkboxes from lookup tables by row order and emits client script that
 * clears and disables the inputs of the types not chosen. On the first request only, it fills the
 * combos and either blanks the form or loads the row named by the RowEditId query value. Save
 * validates the inputs and builds a field collection for the scheduler row plus one collection per
 * checked week day, including a schtasks command line from CreateCommand, then passes everything
 * to Scheduler.SaveRegister. The hidden hidRowEditId carries the edited row id across postbacks,
 * with 0 meaning a new entry.
 */
using System;
using System.Data;
using System.Configuration;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;
using System.Collections.Generic;
using System.Globalization;
using System.Resources;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Framework.Text;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class frmScheduleProcess_Ins : BaseSeltefenPage, System.Web.SessionState.IRequiresSessionState
    {
        #region Fields & Properties

        // Local fields
        private decimal gRowEditId;
        /// <summary>
        /// Maps each week-day id, as text, to its abbreviation. FormatWeekDays rebuilds it on every
        /// request, so Save and CheckWeekDays can translate between checkbox values and the
        /// comma-separated abbreviations kept in the schedule-days column.
        /// </summary>
        Dictionary<string, string> gWeekDays = new Dictionary<string, string>();

        protected HttpApplication ApplicationInstance { get { return Context.ApplicationInstance; } }
        protected System.Web.Profile.DefaultProfile Profile { get { return (System.Web.Profile.DefaultProfile)Context.Profile; } }

        #endregion Fields

        #region Events

        /// <summary>
        /// Page_Load runs before btnSave_Click in the page life cycle, so radio values, checkbox
        /// values and gWeekDays are already filled when Save reads them.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            // Page.IsValid covers only the page's validator controls; Save runs ValidateFields on
            // top of that for the type-specific rules.
            if (Page.IsValid)
            {
                Save();
            }
        }

        protected void btnBack_Click(object sender, EventArgs e)
        {
            Response.Redirect("frmScheduleProcess_Lst.aspx");
        }

        #endregion Events

        #region Local Methods
        private void Interface_LoadPage()
        {
            try
            {
                // Indicates that we must use DatePicker and MascaredInput controls
                this.HasCalendar = true;
                this.HasMaskedInput = true;

                this.LoadHeader();

                this.MasterPage.AddJavaScript("jquery/js/js_FEntrada.js");

                // Runs on postbacks too, because Save reads the radio and checkbox values and
                // gWeekDays, and none of these is kept in a field between requests.
                FormatDynamicFields();

                // The script embeds the controls' ClientID values and is registered only for the
                // current response, so it is written again on every request.
                WriteJSMethods();
                              
                // Combos and edit data load only on the first request; on a postback view state
                // keeps the user's selections, and reloading them here would overwrite those
                // selections.
                if (!Page.IsPostBack)
                {
                    LoadComboType();

                    LoadComboStatus();

                    LoadEditMode();
                }
                else
                {
                    // Mirrors the client-side click handlers on the server so the re-rendered page
                    // enables only the inputs of the checked type: eventual enables the date,
                    // monthly the day number, weekly the day checkboxes, and the fallback (daily,
                    // or nothing checked) disables all three.
                    if (rdbExecTypeEventual.Checked)
                    {
                        txtExecEventualDate.Enabled = true;
                        txtExecMonthlyDays.Enabled = false;
                        ChangeCheckDaysStatus(true);
                    }
                    else if (rdbExecTypeMonthly.Checked)
                    {
                        txtExecMonthlyDays.Enabled = true;
                        txtExecEventualDate.Enabled = false;
                        ChangeCheckDaysStatus(true);
                    }
                    else if (rdbExecTypeWeekly.Checked)
                    {
                        txtExecEventualDate.Enabled = false;
                        txtExecMonthlyDays.Enabled = false;
                        ChangeCheckDaysStatus(false);
                    }
                    else
                    {
                        txtExecEventualDate.Enabled = false;
                        txtExecMonthlyDays.Enabled = false;
                        ChangeCheckDaysStatus(true);
                    }
                }

                this.MasterPage.AddJavaScriptBodyOnLoad("LoadPageSettings();");

            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }

        private void FormatDynamicFields()
        {
            FormatExecutionType();

            FormatWeekDays();
        }

        /// <summary>
        /// Rows are assigned to chkDay1 through chkDay7 by their position in the order
        /// WeekDays.List returns them. Rows past the seventh still go into gWeekDays but get no
        /// checkbox, and with fewer than seven rows the later checkboxes keep their markup values.
        /// </summary>
        private void FormatWeekDays()
        {
            DataTable dtWeekDays = (DataTable)CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.WeekDays.List(LocalInstance.ConnectionInfo).ReturnObject;

            int i = 0;

            string id;

            foreach (DataRow dr in dtWeekDays.Rows)
            {
                // Dictionary.Add throws on a repeated id; Interface_LoadPage catches that
                // exception and shows it as an error alert.
                gWeekDays.Add(dr[TableDefinitions.WeekDaysTd._WKD_ID.Name].ToString(), dr[TableDefinitions.WeekDaysTd._WKD_ABBREVIATION.Name].ToString());

                id = dr[TableDefinitions.WeekDaysTd._WKD_ID.Name].ToString();

                switch (i)
                {
                    case 0:
                    {
                        chkDay1.Value = id;
                        litDay1.Text = dr[TableDefinitions.WeekDaysTd._WKD_NAME.Name].ToString();
                        break;
                    }
                    case 1:
                    {
                        chkDay2.Value = id;
                        litDay2.Text = dr[TableDefinitions.WeekDaysTd._WKD_NAME.Name].ToString();
                        break;
                    }
                    case 2:
                    {
                        chkDay3.Value = id;
                        litDay3.Text = dr[TableDefinitions.WeekDaysTd._WKD_NAME.Name].ToString();
                        break;
                    }
                    case 3:
                    {
                        chkDay4.Value = id;
                        litDay4.Text = dr[TableDefinitions.WeekDaysTd._WKD_NAME.Name].ToString();
                        break;
                    }
                    case 4:
                    {
                        chkDay5.Value = id;
                        litDay5.Text = dr[TableDefinitions.WeekDaysTd._WKD_NAME.Name].ToString();
                        break;
                    }
                    case 5:
                    {
                        chkDay6.Value = id;
                        litDay6.Text = dr[TableDefinitions.WeekDaysTd._WKD_NAME.Name].ToString();
                        break;
                    }
                    case 6:
                    {
                        chkDay7.Value = id;
                        litDay7.Text = dr[TableDefinitions.WeekDaysTd._WKD_NAME.Name].ToString();
                        break;
                    }
                }

                i++;
            }
        }

        /// <summary>
        /// Positional mapping: the first row labels the daily radio, the second eventual, the third
        /// monthly, the fourth weekly, and each radio's Value becomes that row's type id, which
        /// Save stores. PrepareToUpdate instead picks the radio from literal ids 1 to 4 in the same
        /// daily, eventual, monthly, weekly order.
        /// </summary>
        private void FormatExecutionType()
        {
            DataTable dtScheduleType = (DataTable)CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.ScheduleType.ListCombo(LocalInstance.ConnectionInfo).ReturnObject;

            int i = 0;

            string id;

            foreach (DataRow dr in dtScheduleType.Rows)
            {
                id = dr[TableDefinitions.ScheduleTypeTd._SCHT_ID.Name].ToString();
                
                switch (i)
                {
                    case 0:
                    {
                        litExecTypeDaily.Text = dr[TableDefinitions.ScheduleTypeTd._SCHT_DESC.Name].ToString();
                        rdbExecTypeDaily.Value = id;
                        break;
                    }
                    case 1:
                    {
                        litExecTypeEventual.Text = dr[TableDefinitions.ScheduleTypeTd._SCHT_DESC.Name].ToString();
                        rdbExecTypeEventual.Value = id;
                        break;
                    }
                    case 2:
                    {
                        litExecTypeMonthly.Text = dr[TableDefinitions.ScheduleTypeTd._SCHT_DESC.Name].ToString();
                        rdbExecTypeMonthly.Value = id;
                        break;
                    }
                    case 3:
                    {
                        litExecTypeWeekly.Text = dr[TableDefinitions.ScheduleTypeTd._SCHT_DESC.Name].ToString();
                        rdbExecTypeWeekly.Value = id;
                        break;
                    }
                }

                i++;
            }
        }

        /// <summary>
        /// Metodo WriteJSMethods
        /// </summary>
        private void WriteJSMethods()
        {
            // Registered under the page type and the key LoadFormScript, so repeated registration
            // within one request emits the block once. Each click handler clears and disables the
            // inputs of the other three types and enables its own input without clearing it; the
            // daily handler clears and disables all three.
            Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "LoadFormScript", @"

                        <script language='javascript' type='text/javascript'>

                        function ClearWeekDays()
                        {
                            document.getElementById('" + chkDay1.ClientID + @"').checked     = false;                            
                            document.getElementById('" + chkDay2.ClientID + @"').checked    = false;                            
                            document.getElementById('" + chkDay3.ClientID + @"').checked  = false;                            
                            document.getElementById('" + chkDay4.ClientID + @"').checked   = false;                            
                            document.getElementById('" + chkDay5.ClientID + @"').checked     = false;                            
                            document.getElementById('" + chkDay6.ClientID + @"').checked   = false;                            
                            document.getElementById('" + chkDay7.ClientID + @"').checked     = false;
                            
                        }

                        function ChangeWeekDaysStatus(pDisabled)
                        {
                            document.getElementById('" + chkDay1.ClientID + @"').disabled    = pDisabled;
                            document.getElementById('" + chkDay2.ClientID + @"').disabled   = pDisabled;
                            document.getElementById('" + chkDay3.ClientID + @"').disabled = pDisabled;
                            document.getElementById('" + chkDay4.ClientID + @"').disabled  = pDisabled;
                            document.getElementById('" + chkDay5.ClientID + @"').disabled    = pDisabled;
                            document.getElementById('" + chkDay6.ClientID + @"').disabled  = pDisabled;
                            document.getElementById('" + chkDay7.ClientID + @"').disabled    = pDisabled;
                        }

                        function ClearEventualDate()
                        {
                            document.getElementById('" + txtExecEventualDate.ClientID + @"').value    = '';
                        }

                        function ChangeEventualDateStatus(pDisabled)
                        {                            
                            document.getElementById('" + txtExecEventualDate.ClientID + @"').disabled = pDisabled;
                        }

                        function ClearMonthDays()
                        {                            
                            document.getElementById('" + txtExecMonthlyDays.ClientID + @"').value = '';
                        }

                        function ChangeMonthDaysStatus(pDisabled)
                        {
                            document.getElementById('" + txtExecMonthlyDays.ClientID + @"').disabled  = pDisabled;
                        }
                        
                        function rdbExecTypeDaily_Click()
                        {   
                            ClearWeekDays()
                            ChangeWeekDaysStatus(true);

                            ClearEventualDate();
                            ChangeEventualDateStatus(true);

                            ClearMonthDays();
                            ChangeMonthDaysStatus(true);
                                                  
                        }                        

                        function rdbExecTypeEventual_Click()
                        {   
                            ClearWeekDays()
                            ChangeWeekDaysStatus(true);

                            ChangeEventualDateStatus(false);

                            ClearMonthDays();
                            ChangeMonthDaysStatus(true);
                                                  
                        }

                        function rdbExecTypeMonthly_Click()
                        {   
                            ClearWeekDays()
                            ChangeWeekDaysStatus(true);

                            ClearEventualDate();
                            ChangeEventualDateStatus(true);

                            ChangeMonthDaysStatus(false);
                                                  
                        }

                        function rdbExecTypeWeekly_Click()
                        {   
                            ChangeWeekDaysStatus(false);

                            ClearEventualDate();
                            ChangeEventualDateStatus(true);

                            ClearMonthDays();
                            ChangeMonthDaysStatus(true);
                                                  
                        }

                        </script>");
        }

        /// <summary>
        /// Clears the list first so a repeated call does not duplicate rows.
        /// </summary>
        private void LoadComboType()
        {
            ddlType.Items.Clear();
            // AppendDataBoundItems keeps the manually added prompt item in front of the bound
            // process rows instead of letting DataBind replace it.
            ddlType.AppendDataBoundItems = true;
            ddlType.DataValueField = TableDefinitions.ScheduledProcessTd._SCHPRC_ID.Name;
            ddlType.DataTextField = TableDefinitions.ScheduledProcessTd._SCHPRC_DESC.Name;
            // The prompt item has an empty value, so leaving it selected gives Save and
            // CreateCommand an empty SelectedValue.
            ddlType.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), ""));
            ddlType.DataSource = (DataTable)CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.ScheduledProcess.ListCombo(LocalInstance.ConnectionInfo).ReturnObject;
            ddlType.DataBind();
        }

        /// <summary>
        /// The values "A" and "I" are what Save stores in SCH_STATUS and what PrepareToUpdate
        /// selects by. PrepareToInsert picks index 0, so "A" is the default.
        /// </summary>
        private void LoadComboStatus()
        {
            ddlStatus.Items.Clear();
            ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownListAtivo").ToString(), "A"));
            ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownListInativo").ToString(), "I"));
        }

        /// <summary>
        /// Save builds the scheduler row and its week-day child rows from the current inputs, then
        /// resets the form after a successful save.
        /// </summary>
        private void Save()
        {
            DataFieldCollection dfcRegister = new DataFieldCollection();

            DataFieldCollection dfcDay = new DataFieldCollection();
            IList<DataFieldCollection> lstdfDays = new List<DataFieldCollection>();

            string WeekDays = string.Empty;
            string EventualDate = string.Empty;
            bool isInsert = false;

            // Nothing is built or saved unless ValidateFields reports no errors; otherwise its
            // messages are shown in an error alert.
            OperationResult valid = ValidateFields();

            if (valid.IsValid)
            {
                // SCH_DESC is always stored as an empty string from this page.
                dfcRegister.Add(TableDefinitions.SchedulerTd._SCH_DESC, string.Empty);
                dfcRegister.Add(TableDefinitions.SchedulerTd._SCHPRC_ID, ddlType.SelectedValue);

                // Each branch stores the checked radio's Value as the type id and fills
                // SCH_SCHEDULEDAYS: empty for daily, the typed date for eventual, the typed day
                // number for monthly, and the joined abbreviations for weekly.
                if (rdbExecTypeDaily.Checked)
                {
                    dfcRegister.Add(TableDefinitions.SchedulerTd._SCHT_ID, rdbExecTypeDaily.Value);
                    dfcRegister.Add(TableDefinitions.SchedulerTd._SCH_SCHEDULEDAYS, string.Empty);
                }
                else if (rdbExecTypeEventual.Checked)
                {
                    dfcRegister.Add(TableDefinitions.SchedulerTd._SCHT_ID, rdbExecTypeEventual.Value);

                    // The SCHCMDLANG parameter read under VTWEB decides only how the date is
                    // written into the command, not how it is stored.
                    string cmdLang = Scheduler.GetParameterValue(LocalInstance.ConnectionInfo, "SCHCMDLANG", "VTWEB");

                    // The text is parsed as pt-BR (day first). Under "P" an entry with day 5 and
                    // month 3 comes out as 05/03/yyyy, under "I" as 03/05/yyyy, and any other
                    // value passes the typed text through unchanged.
                    if (cmdLang == "P")
                        EventualDate = Convert.ToDateTime(txtExecEventualDate.Text, new System.Globalization.CultureInfo("pt-br")).ToString("dd/MM/yyyy");
                    else if (cmdLang == "I")
                        EventualDate = Convert.ToDateTime(txtExecEventualDate.Text, new System.Globalization.CultureInfo("pt-br")).ToString("MM/dd/yyyy");
                    else
                        EventualDate = txtExecEventualDate.Text;

                    // The column keeps the text as typed, while the reformatted EventualDate goes
                    // only into the command. PrepareToUpdate puts this stored text back into the
                    // date box when the entry is edited.
                    dfcRegister.Add(TableDefinitions.SchedulerTd._SCH_SCHEDULEDAYS, txtExecEventualDate.Text);
                }
                else if (rdbExecTypeMonthly.Checked)
                {
                    dfcRegister.Add(TableDefinitions.SchedulerTd._SCHT_ID, rdbExecTypeMonthly.Value);
                    dfcRegister.Add(TableDefinitions.SchedulerTd._SCH_SCHEDULEDAYS, txtExecMonthlyDays.Text);
                }
                else
                {
                    // The final else covers weekly and also the case where no radio is checked.
                    dfcRegister.Add(TableDefinitions.SchedulerTd._SCHT_ID, rdbExecTypeWeekly.Value);

                    #region Week Days
                    // For each checked box, its value (a week-day id) is looked up in gWeekDays to
                    // append the abbreviation to WeekDays, and a child collection with that id,
                    // active status, timestamp and user is added to lstdfDays.
                    if (chkDay1.Checked)
                    {
                        WeekDays = gWeekDays[chkDay1.Value].ToString();

                        // A fresh collection per day is needed because the list holds references,
                        // and reusing one object would make every entry show the last day's
                        // fields.
                        dfcDay = new DataFieldCollection();
                        dfcDay.Add(TableDefinitions.SchedulerXWeekdaysTd._WKD_ID, chkDay1.Value);
                        dfcDay.Add(TableDefinitions.SchedulerXWeekdaysTd._SCHWKD_STATUS, RegStatus.Active);
                        dfcDay.Add(TableDefinitions.SchedulerXWeekdaysTd._SCHWKD_REGDATE, DateTime.Now);
                        dfcDay.Add(TableDefinitions.SchedulerXWeekdaysTd._SCHWKD_REGUSER, SessionUser.Name);
                        lstdfDays.Add(dfcDay);
                    }

                    if (chkDay2.Checked)
                    {
                        // The comma is added only once WeekDays is non-empty, so checking boxes 2
                        // and 4 gives "a2,a4", where a2 and a4 are those days' abbreviations, and
                        // never a leading comma.
                        WeekDays = WeekDays + (WeekDays == string.Empty ? string.Empty : ",") + gWeekDays[chkDay2.Value].ToString();

                        dfcDay = new DataFieldCollection();
                        dfcDay.Add(TableDefinitions.SchedulerXWeekdaysTd._WKD_ID, chkDay2.Value);
                        dfcDay.Add(TableDefinitions.SchedulerXWeekdaysTd._SCHWKD_STATUS, RegStatus.Active);
                        dfcDay.Add(TableDefinitions.SchedulerXWeekdaysTd._SCHWKD_REGDATE, DateTime.Now);
                        dfcDay.Add(TableDefinitions.SchedulerXWeekdaysTd._SCHWKD_REGUSER, SessionUser.Name);
                        lstdfDays.Add(dfcDay);
                    }

                    if (chkDay3.Checked)
                    {
                        WeekDays = WeekDays + (WeekDays == string.Empty ? string.Empty : ",") + gWeekDays[chkDay3.Value].ToString();

                        dfcDay = new DataFieldCollection();
                        dfcDay.Add(TableDefinitions.SchedulerXWeekdaysTd._WKD_ID, chkDay3.Value);
                        dfcDay.Add(TableDefinitions.SchedulerXWeekdaysTd._SCHWKD_STATUS, RegStatus.Active);
                        dfcDay.Add(TableDefinitions.SchedulerXWeekdaysTd._SCHWKD_REGDATE, DateTime.Now);
                        dfcDay.Add(TableDefinitions.SchedulerXWeekdaysTd._SCHWKD_REGUSER, SessionUser.Name);
                        lstdfDays.Add(dfcDay);
                    }

                    if (chkDay4.Checked)
                    {
                        WeekDays = WeekDays + (WeekDays == string.Empty ? string.Empty : ",") + gWeekDays[chkDay4.Value].ToString();

                        dfcDay = new DataFieldCollection();
                        dfcDay.Add(TableDefinitions.SchedulerXWeekdaysTd._WKD_ID, chkDay4.Value);
                        dfcDay.Add(TableDefinitions.SchedulerXWeekdaysTd._SCHWKD_STATUS, RegStatus.Active);
                        dfcDay.Add(TableDefinitions.SchedulerXWeekdaysTd._SCHWKD_REGDATE, DateTime.Now);
                        dfcDay.Add(TableDefinitions.SchedulerXWeekdaysTd._SCHWKD_REGUSER, SessionUser.Name);
                        lstdfDays.Add(dfcDay);
                    }

                    if (chkDay5.Checked)
                    {
                        WeekDays = WeekDays + (WeekDays == string.Empty ? string.Empty : ",") + gWeekDays[chkDay5.Value].ToString();

                        dfcDay = new DataFieldCollection();
                        dfcDay.Add(TableDefinitions.SchedulerXWeekdaysTd._WKD_ID, chkDay5.Value);
                        dfcDay.Add(TableDefinitions.SchedulerXWeekdaysTd._SCHWKD_STATUS, RegStatus.Active);
                        dfcDay.Add(TableDefinitions.SchedulerXWeekdaysTd._SCHWKD_REGDATE, DateTime.Now);
                        dfcDay.Add(TableDefinitions.SchedulerXWeekdaysTd._SCHWKD_REGUSER, SessionUser.Name);
                        lstdfDays.Add(dfcDay);
                    }

                    if (chkDay6.Checked)
                    {
                        WeekDays = WeekDays + (WeekDays == string.Empty ? string.Empty : ",") + gWeekDays[chkDay6.Value].ToString();

                        dfcDay = new DataFieldCollection();
                        dfcDay.Add(TableDefinitions.SchedulerXWeekdaysTd._WKD_ID, chkDay6.Value);
                        dfcDay.Add(TableDefinitions.SchedulerXWeekdaysTd._SCHWKD_STATUS, RegStatus.Active);
                        dfcDay.Add(TableDefinitions.SchedulerXWeekdaysTd._SCHWKD_REGDATE, DateTime.Now);
                        dfcDay.Add(TableDefinitions.SchedulerXWeekdaysTd._SCHWKD_REGUSER, SessionUser.Name);
                        lstdfDays.Add(dfcDay);
                    }

                    if (chkDay7.Checked)
                    {
                        WeekDays = WeekDays + (WeekDays == string.Empty ? string.Empty : ",") + gWeekDays[chkDay7.Value].ToString();

                        dfcDay = new DataFieldCollection();
                        dfcDay.Add(TableDefinitions.SchedulerXWeekdaysTd._WKD_ID, chkDay7.Value);
                        dfcDay.Add(TableDefinitions.SchedulerXWeekdaysTd._SCHWKD_STATUS, RegStatus.Active);
                        dfcDay.Add(TableDefinitions.SchedulerXWeekdaysTd._SCHWKD_REGDATE, DateTime.Now);
                        dfcDay.Add(TableDefinitions.SchedulerXWeekdaysTd._SCHWKD_REGUSER, SessionUser.Name);
                        lstdfDays.Add(dfcDay);
                    }


                    // The same comma list is stored in SCH_SCHEDULEDAYS, passed to CreateCommand,
                    // and split back on commas by CheckWeekDays when the entry is edited.
                    dfcRegister.Add(TableDefinitions.SchedulerTd._SCH_SCHEDULEDAYS, WeekDays);
                    #endregion
                }

                dfcRegister.Add(TableDefinitions.SchedulerTd._SCH_STATUS, ddlStatus.SelectedValue);
                // The time is parsed with the pt-BR culture, and the full DateTime is stored;
                // PrepareToUpdate shows only its HH:mm part.
                dfcRegister.Add(TableDefinitions.SchedulerTd._SCH_SCHEDULETIME, Convert.ToDateTime(txtTime.Text, new System.Globalization.CultureInfo("pt-BR")));
                // New and edited entries alike are stored with the Waiting sync status.
                dfcRegister.Add(TableDefinitions.SchedulerTd._SCH_SYNCSTATUS, Convert.ToChar(TableDefinitions.SchedulerTd.SyncStatus.Waiting));
                dfcRegister.Add(TableDefinitions.SchedulerTd._SCH_COMMENT, txtObservation.Text);
                // CreateCommand reads the radios, ddlType, txtTime and hidRowEditId itself; only
                // the week-day list and the formatted eventual date are passed in.
                dfcRegister.Add(TableDefinitions.SchedulerTd._SCH_COMMAND, CreateCommand(WeekDays, EventualDate));
                dfcRegister.Add(TableDefinitions.SchedulerTd._SCH_REGDATE, DateTime.Now);
                dfcRegister.Add(TableDefinitions.SchedulerTd._SCH_REGUSER, SessionUser.Name.ToString());

                // A positive hidden id means an edit, so SCH_ID is added and the saved register
                // carries the existing key. A hidden id of 0 leaves SCH_ID out.
                if (hidRowEditId.Value.DBToDecimal() > 0)
                {
                    dfcRegister.Add(TableDefinitions.SchedulerTd._SCH_ID, hidRowEditId.Value.DBToDecimal());
                    isInsert = true;
                }

                // The schedule-name prefix comes from the PrefixScheduleName app setting and is
                // passed to SaveRegister together with the row and the week-day child rows.
                OperationResult result = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.Scheduler.SaveRegister(LocalInstance.ConnectionInfo, dfcRegister, lstdfDays, System.Configuration.ConfigurationManager.AppSettings["PrefixScheduleName"].ToString());
                if (result.IsValid)
                {
                    // The message is chosen before PrepareToInsert resets hidRowEditId to "0";
                    // calling that reset first would always pick the insert message.
                    if (hidRowEditId.Value == "0")
                        this.MasterPage.JavaScriptAlert(GetLocalResourceObject("InsertSucessfuly").ToString(), BaseMaster.JavaScriptAlertType.Information);
                    else
                        this.MasterPage.JavaScriptAlert(GetLocalResourceObject("UpdateSucessfuly").ToString(), BaseMaster.JavaScriptAlertType.Information);

                    // After a successful save the form returns to a blank new entry with
                    // hidRowEditId set to 0, so a further Save carries no SCH_ID.
                    PrepareToInsert();
                }
                else
                {
                    this.MasterPage.JavaScriptAlert(result.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
                }
            }
            else
            {
                this.MasterPage.JavaScriptAlert(valid.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// The id is kept in gRowEditId for PrepareToUpdate during this request and in hidRowEditId
        /// for later postbacks, because the page object and its fields exist only for one request.
        /// </summary>
        private void LoadEditMode()
        {
            bool isEditing;

            // Check if we are in edit mode
            if (Request.QueryString["RowEditId"] != null && !string.IsNullOrEmpty(Request.QueryString["RowEditId"].ToString()))
            {
                isEditing = true;
                gRowEditId = Request.QueryString["RowEditId"].DBToDecimal();
                hidRowEditId.Value = gRowEditId.ToString();
            }
            else
            {
                isEditing = false;
                hidRowEditId.Value = (0).ToString();
            }

            if (isEditing)
                PrepareToUpdate();
            else
                PrepareToInsert();
        }

        private void PrepareToInsert()
        {
            // Resets every input to new-entry defaults: the prompt item in the type combo, the
            // first status, daily checked, the date and month-day boxes emptied and disabled, week
            // days unchecked and disabled, and the sync box showing the Waiting description.
            ddlType.SelectedIndex = 0;
            ddlStatus.SelectedIndex = 0;
            txtTime.Text = string.Empty;
            txtSync.Text = Enumeration.GetDescription(TableDefinitions.SchedulerTd.SyncStatus.Waiting);
            rdbExecTypeEventual.Checked = false;
            rdbExecTypeMonthly.Checked = false;
            rdbExecTypeWeekly.Checked = false;
            rdbExecTypeDaily.Checked = true;
            txtExecEventualDate.Text = string.Empty;
            txtExecMonthlyDays.Text = string.Empty;
            txtExecEventualDate.Enabled = false;
            txtExecMonthlyDays.Enabled = false;
            ClearCheckDays();
            ChangeCheckDaysStatus(true);
            txtObservation.Text = string.Empty;
            ddlType.Focus();
            hidRowEditId.Value = (0).ToString();
        }

        private void ClearCheckDays()
        {
            chkDay1.Checked     = false;
            chkDay2.Checked     = false;
            chkDay3.Checked     = false;
            chkDay4.Checked     = false;
            chkDay5.Checked     = false;
            chkDay6.Checked     = false;
            chkDay7.Checked     = false;
        }

        /// <summary>
        /// Server-side counterpart of the script's ChangeWeekDaysStatus: true disables all seven
        /// checkboxes, false enables them.
        /// </summary>
        private void ChangeCheckDaysStatus(bool pDisabled)
        {
            chkDay1.Disabled = pDisabled;
            chkDay2.Disabled = pDisabled;
            chkDay3.Disabled = pDisabled;
            chkDay4.Disabled = pDisabled;
            chkDay5.Disabled = pDisabled;
            chkDay6.Disabled = pDisabled;
            chkDay7.Disabled = pDisabled;
        }

        /// <summary>
        /// Loads the row for gRowEditId and copies its values into the form. A null row gives the
        /// REGISTER_NON_EXISTS alert, and a failed result or any exception shows an error alert.
        /// </summary>
        private void PrepareToUpdate()
        {
            try
            {
                OperationResult result = Scheduler.GetRow(LocalInstance.ConnectionInfo, gRowEditId);
                if (result.IsValid)
                {
                    DataRow dr = (DataRow)result.ReturnObject;
                    if (dr != null)
                    {
                        ddlType.SelectedValue = dr[TableDefinitions.SchedulerTd._SCHPRC_ID.Name].ToString();
                        ddlStatus.SelectedValue = dr[TableDefinitions.SchedulerTd._SCH_STATUS.Name].ToString();
                        // Shown as HH:mm, a format Save and CreateCommand can parse again with
                        // pt-BR.
                        txtTime.Text = Convert.ToDateTime(dr[TableDefinitions.SchedulerTd._SCH_SCHEDULETIME.Name]).ToString("HH:mm");
                        // The stored sync character is cast to the SyncStatus enumeration so its
                        // description can be shown in the read-only text.
                        txtSync.Text = Enumeration.GetDescription((TableDefinitions.SchedulerTd.SyncStatus)Convert.ToChar(dr[TableDefinitions.SchedulerTd._SCH_SYNCSTATUS.Name]));

                        // Type ids 1 to 4 select daily, eventual, monthly and weekly; any other id
                        // leaves the radios as they are and skips the type-specific fields.
                        switch (Convert.ToInt32(dr[TableDefinitions.SchedulerTd._SCHT_ID.Name]))
                        {
                            case 1:
                            {
                                rdbExecTypeDaily.Checked = true;
                                ClearCheckDays();
                                txtExecEventualDate.Enabled = false;
                                txtExecMonthlyDays.Enabled = false;
                                ChangeCheckDaysStatus(true);
                                break;
                            }
                            case 2:
                            {
                                rdbExecTypeEventual.Checked = true;
                                ClearCheckDays();
                                ChangeCheckDaysStatus(true);
                                txtExecMonthlyDays.Enabled = false;
                                txtExecEventualDate.Text = dr[TableDefinitions.SchedulerTd._SCH_SCHEDULEDAYS.Name].ToString();
                                break;
                            }
                            case 3:
                            {
                                rdbExecTypeMonthly.Checked = true;
                                ClearCheckDays();
                                txtExecEventualDate.Enabled = false;
                                ChangeCheckDaysStatus(true);
                                txtExecMonthlyDays.Text = dr[TableDefinitions.SchedulerTd._SCH_SCHEDULEDAYS.Name].ToString();
                                break;
                            }
                            case 4:
                            {
                                // For weekly entries the stored comma list of abbreviations is
                                // turned back into checked boxes.
                                rdbExecTypeWeekly.Checked = true;
                                CheckWeekDays(dr[TableDefinitions.SchedulerTd._SCH_SCHEDULEDAYS.Name].ToString());
                                break;
                            }
                        }

                        txtObservation.Text = dr[TableDefinitions.SchedulerTd._SCH_COMMENT.Name].ToString();

                        // When the row has an ESCH_ID value, the process type combo is locked;
                        // otherwise it stays editable.
                        if (dr["ESCH_ID"] != System.DBNull.Value)
                            ddlType.Enabled = false;
                        else
                            ddlType.Enabled = true;
                    }
                    else
                    {
                        this.MasterPage.JavaScriptAlert(GetLocalResourceObject("REGISTER_NON_EXISTS").ToString());
                    }
                }
                else
                {
                    this.MasterPage.JavaScriptAlert(result.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
                }
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Splits the stored list on commas and, for each known day whose abbreviation appears in
        /// it, checks the box whose Value equals that day's id. Matching is exact, so "a1, a3" with
        /// a space would not match a3, and unknown abbreviations are ignored. Boxes are only ever
        /// set, never cleared here.
        /// </summary>
        private void CheckWeekDays(string pScheduleDays)
        {
            string[] daysMarked = pScheduleDays.Split(',');

            foreach (string key in gWeekDays.Keys)
            {
                if (daysMarked.Contains(gWeekDays[key].ToString()))
                {
                    if (chkDay1.Value == key)
                        chkDay1.Checked = true;
                    else if (chkDay2.Value == key)
                        chkDay2.Checked = true;
                    else if (chkDay3.Value == key)
                        chkDay3.Checked = true;
                    else if (chkDay4.Value == key)
                        chkDay4.Checked = true;
                    else if (chkDay5.Value == key)
                        chkDay5.Checked = true;
                    else if (chkDay6.Value == key)
                        chkDay6.Checked = true;
                    else if (chkDay7.Value == key)
                        chkDay7.Checked = true;

                }
            }
        }

        /// <summary>
        /// Builds the schtasks command text stored with the entry. It returns an empty string when
        /// the selected process row is not found.
        /// </summary>
        private string CreateCommand(string pWeekDays, string pOnceDate)
        {
            string command = string.Empty;
            string scheduleType = string.Empty;
            string scheduleName = string.Empty;
            string programName = string.Empty;
            string startTime = string.Empty;
            string hostname = string.Empty;
            string username = string.Empty;
            string password = string.Empty;
            string scheduleDays = string.Empty;
            string taskUserAuthentication = string.Empty;

            DataRow dr = (DataRow)ScheduledProcess.GetRow(LocalInstance.ConnectionInfo, ddlType.SelectedValue.DBToDecimal()).ReturnObject;

            if (dr != null)
            {                
                // Placeholders hold /sc type, /tn name, /tr program, /st start time, /s host, /u
                // user, /p password, then the day switch and the /ru part. The later Replace calls
                // remove only a switch's text; its placeholder stays and formats to an empty
                // string.
                command = @"schtasks /create /sc {0} /tn {1} /tr {2} /st {3} /s {4} /u {5} /p {6} {7} {8}";

                if (rdbExecTypeDaily.Checked)
                {
                    // Each type keyword comes from a local resource when that resource is
                    // non-empty, otherwise from the lowercase fallback here.
                    if (!string.IsNullOrEmpty(GetLocalResourceObject("DAILY_COMMAND").ToString()))
                        scheduleType = GetLocalResourceObject("DAILY_COMMAND").ToString();
                    else
                        scheduleType = "daily";
                }
                else if (rdbExecTypeEventual.Checked)
                {
                    if (!string.IsNullOrEmpty(GetLocalResourceObject("ONCE_COMMAND").ToString()))
                        scheduleType = GetLocalResourceObject("ONCE_COMMAND").ToString();
                    else
                        scheduleType = "once";

                    // The eventual date goes in already formatted by Save according to SCHCMDLANG.
                    scheduleDays = @"/sd " + pOnceDate;
                }
                else if (rdbExecTypeMonthly.Checked)
                {
                    if (!string.IsNullOrEmpty(GetLocalResourceObject("MONTHLY_COMMAND").ToString()))
                        scheduleType = GetLocalResourceObject("MONTHLY_COMMAND").ToString();
                    else
                        scheduleType = "monthly";

                    // The conversion normalizes the typed number, so "05" becomes "/d 5".
                    scheduleDays = @"/d " + Convert.ToInt32(txtExecMonthlyDays.Text).ToString();
                }
                else
                {
                    if (!string.IsNullOrEmpty(GetLocalResourceObject("WEEKLY_COMMAND").ToString()))
                        scheduleType = GetLocalResourceObject("WEEKLY_COMMAND").ToString();
                    else
                        scheduleType = "weekly";

                    // Weekly uses the same comma list of abbreviations built in Save.
                    scheduleDays = @"/d " + pWeekDays;
                }

                decimal rowEditId = hidRowEditId.Value.DBToDecimal();
                // An edit of id 42 gives "EODSCH_42". A new entry keeps the literal text "{0}",
                // which survives the final string.Format because Format does not rescan inserted
                // arguments.
                scheduleName = (rowEditId > 0) ? "EODSCH_" + rowEditId.ToString() : "{0}";
                // Quoted full path plus file name, a space, and the schedule name without its
                // prefix. For a path "C:\p\", file "run.exe" and id 42 this gives "C:\p\run.exe
                // 42" in quotes.
                programName = @"""" + dr[TableDefinitions.ScheduledProcessTd._SCHPRC_FULLPATH.Name].ToString() + dr[TableDefinitions.ScheduledProcessTd._SCHPRC_FILENAME.Name].ToString() + @" " + scheduleName.Replace("EODSCH_", "") + @"""";
                // Normalizes the typed time to hours, minutes and zero seconds, so "7:05" becomes
                // "07:05:00".
                startTime = Convert.ToDateTime(txtTime.Text, new System.Globalization.CultureInfo("pt-BR")).ToString("HH:mm") + ":00";

                // The checks nest: with no host, /s, /u and /p are all dropped; with a host but no
                // user, /u and /p are dropped; with a user but no password, only /p is dropped.
                // Replacing "/s " leaves /sc and /st alone because those are followed by a letter,
                // not a space.
                if (!string.IsNullOrEmpty(dr[TableDefinitions.ScheduledProcessTd._SCHPRC_HOSTNAME.Name].ToString()))
                {
                    hostname = dr[TableDefinitions.ScheduledProcessTd._SCHPRC_HOSTNAME.Name].ToString();

                    if (!string.IsNullOrEmpty(dr[TableDefinitions.ScheduledProcessTd._SCHPRC_USERNAME.Name].ToString()))
                    {
                        username = dr[TableDefinitions.ScheduledProcessTd._SCHPRC_USERNAME.Name].ToString();

                        if (!string.IsNullOrEmpty(dr[TableDefinitions.ScheduledProcessTd._SCHPRC_USERPASSWORD.Name].ToString()))
                            password = dr[TableDefinitions.ScheduledProcessTd._SCHPRC_USERPASSWORD.Name].ToString();
                        else
                            command = command.Replace(@"/p ", string.Empty);
                    }
                    else
                    {
                        command = command.Replace(@"/u ", string.Empty).Replace(@"/p ", string.Empty);
                    }
                }
                else
                {
                    command = command.Replace(@"/s ", string.Empty).Replace(@"/u ", string.Empty).Replace(@"/p ", string.Empty);
                }

                // The /ru switch is always appended: the setting's value bare when it has text,
                // otherwise a pair of empty quotes.
                if (LocalInstance.ValidatedSettings.TaskUserAuthentication != null && LocalInstance.ValidatedSettings.TaskUserAuthentication != string.Empty)
                    taskUserAuthentication = @" /ru " + LocalInstance.ValidatedSettings.TaskUserAuthentication;
                else
                    taskUserAuthentication = @" /ru " + @"""" + LocalInstance.ValidatedSettings.TaskUserAuthentication + @"""";

                // For a new daily entry with no host this yields roughly "schtasks /create /sc
                // daily /tn {0} /tr "..." /st 07:05:00" followed by blank slots and the /ru part.
                command = string.Format(command, scheduleType, scheduleName, programName, startTime, hostname, username, password, scheduleDays, taskUserAuthentication);
            }

            return command;
        }

        /// <summary>
        /// Método de validação das configurações informadas dentro da página.
        /// </summary>
        private OperationResult ValidateFields()
        {
            // Collects a key for every failing check instead of stopping at the first, and returns
            // a result that is valid only when none was added.
            OperationResult result = new OperationResult();
            DateTime date;

            if (rdbExecTypeEventual.Checked)
            {
                if (string.IsNullOrEmpty(txtExecEventualDate.Text))
                    result.AddErrorMessage("EventualDateRequired");

                // An empty date fails TryParse as well, so it adds both EventualDateRequired and
                // EventualDateInvalid. TryParse here uses the current culture, while Save parses
                // with pt-BR.
                if (!DateTime.TryParse(txtExecEventualDate.Text, out date))
                    result.AddErrorMessage("EventualDateInvalid");
            }

            if (rdbExecTypeMonthly.Checked)
            {
                if (string.IsNullOrEmpty(txtExecMonthlyDays.Text))
                {
                    result.AddErrorMessage("MonthlyDaysRequired");
                }
                else
                {
                    // Only the upper bound is checked; for example 32 adds InvalidMonthlyDay.
                    if (Convert.ToInt32(txtExecMonthlyDays.Text) > 31)
                        result.AddErrorMessage("InvalidMonthlyDay");
                }
            }

            if (rdbExecTypeWeekly.Checked)
            {
                // Weekly needs at least one checked day; with none checked, Save would store an
                // empty day list.
                if (!chkDay1.Checked && !chkDay2.Checked && !chkDay3.Checked && !chkDay4.Checked && !chkDay5.Checked && !chkDay6.Checked && !chkDay7.Checked)
                    result.AddErrorMessage("WeeklyDaysRequired");
            }

            // The hour is read from the first two characters, so "24:00" gives 24 and adds
            // InvalidTime. Minutes are not checked here.
            if (Convert.ToInt32(txtTime.Text.Substring(0, 2)) > 23)
                result.AddErrorMessage("InvalidTime");

            return result;
        }

        #endregion
    }
}
