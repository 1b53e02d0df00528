/*
 * Serves an ASP.NET form that creates or edits one scheduler entry: a process, a status, a time of
 * day and one of four execution types. Every request fills the type radios and seven weekday
 * checkboxes from lookup tables and registers client scripts that toggle the inputs tied to each
 * type. The first request also fills the lists and loads either a blank form or the row named by
 * the RowEditId query value. Save validates, collects column values plus one record per checked
 * weekday, builds a schtasks command through CreateCommand and hands all of it to
 * Scheduler.SaveRegister, while hidRowEditId carries the row id across postbacks.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Data;
using System.Configuration;
using System.Collections;
using System.Globalization;
using System.Linq;

using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.EOD;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;

using CYREVIA.Framework.Text;
using CYREVIA.Framework.DataBase.QueryCriteria;

#endregion

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class frmScheduleProcess_Ins : BaseSeltefenPage
    {
        /// <summary>
        /// Id read from the query string on the first request only. It is 0 on every postback
        /// because each request gets a new page object, so code that runs on postbacks reads
        /// hidRowEditId instead.
        /// </summary>
        private decimal gRowEditId = 0;
        /// <summary>
        /// Maps each weekday id, as text, to its abbreviation. FormatWeekDays rebuilds it on every
        /// request. Save needs it to turn checked boxes into the comma list, and CheckWeekDays
        /// needs it to turn a stored list back into checks.
        /// </summary>
        private Dictionary<string, string> gWeekDays = new Dictionary<string, string>();

        /// <summary>
        /// Runs on every request before the button click handlers, so the lookup data that Save
        /// depends on is already loaded when a click event fires.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            // Save runs only when the page's validators passed; ValidateFields then applies the
            // rules that depend on the chosen execution type.
            if (Page.IsValid)
                Save();
        }

        protected void btnBack_Click(object sender, EventArgs e)
        {
            // Returns to the list page without saving, so anything typed is dropped.
            Response.Redirect("frmScheduleProcess_Lst.aspx");
        }

        /// <summary>
        /// Setup happens in a fixed order. The dynamic radios and checkboxes get their values and
        /// labels first, then the client scripts that embed their ClientIDs are registered, then
        /// first-request loading or postback state restoration runs. Any exception is shown as a
        /// browser alert, and the remaining steps, including the LoadPageSettings call, are
        /// skipped.
        /// </summary>
        private void Interface_LoadPage()
        {
            try
            {
                this.HasCalendar = true;
                this.HasMaskedInput = true;
                this.LoadHeader();

                ((BaseMaster)this.MasterPage).AddJavaScript("jquery/js/js_FEntrada.js");

                // Must run before LoadEditMode, because PrepareToUpdate and CheckWeekDays compare
                // against the radio values and gWeekDays filled here. It must also run before any
                // postback event, because Save reads them.
                FormatDynamicFields();

                WriteJSMethods();

                // The lists are filled and the form is put into insert or edit mode only on the
                // first request.
                if (!Page.IsPostBack)
                {
                    LoadComboType();
                    LoadComboStatus();

                    LoadEditMode();
                }
                else
                {
                    // On a postback the enabled state of the date box, the month-day box and the
                    // weekday checkboxes is derived again from whichever type radio is checked.
                    // This keeps the rendered page matching the choice made in the browser through
                    // the rdbExecType*_Click scripts. Daily, or no radio checked, falls to the
                    // last branch and disables all three.
                    if (rdbExecTypeEventual.Checked == true)
                    {
                        txtExecEventualDate.Enabled     = true;
                        txtExecMonthlyDays.Enabled      = false;
                        ChangeCheckDaysStatus(pDisabled: true);
                    }
                    else if (rdbExecTypeMonthly.Checked == true)
                    {
                        txtExecMonthlyDays.Enabled      = true;
                        txtExecEventualDate.Enabled     = false;
                        ChangeCheckDaysStatus(pDisabled: true);
                    }
                    else if (rdbExecTypeWeekly.Checked == true)
                    {
                        txtExecEventualDate.Enabled     = false;
                        txtExecMonthlyDays.Enabled      = false;
                        ChangeCheckDaysStatus(pDisabled: false);
                    }
                    else
                    {
                        txtExecEventualDate.Enabled     = false;
                        txtExecMonthlyDays.Enabled      = false;
                        ChangeCheckDaysStatus(pDisabled: true);
                    }
                }

                ((BaseMaster)this.MasterPage).AddJavaScriptBodyOnLoad("LoadPageSettings();");
            }
            catch (Exception pException)
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(pException.Message);
            }
        }

        /// <summary>
        /// Both helpers bind controls by row position, not by id, so the order of the lookup rows
        /// decides which control gets which value.
        /// </summary>
        private void FormatDynamicFields()
        {
            FormatExecutionType();
            FormatWeekDays();
        }

        /// <summary>
        /// Fills gWeekDays and gives the first seven weekday rows, in the order WeekDays.List
        /// returns them, to chkDay1..chkDay7. Each checkbox value is the row id and its label is
        /// the full name. Rows after the seventh still go into gWeekDays but get no checkbox. A
        /// repeated id makes Dictionary.Add throw, which Interface_LoadPage shows as an alert.
        /// </summary>
        private void FormatWeekDays()
        {
            DataTable               vTable      = (DataTable)WeekDays.List(LocalInstance.ConnectionInfo).ReturnObject;
            int                     index       = 0;
            string                  vKeyValue;

            foreach (DataRow vRow in vTable.Rows)
            {
                // Key is the id and value the abbreviation. The abbreviations are what end up in
                // the saved days list and in the /d switch of the weekly command.
                gWeekDays.Add(vRow[WeekDaysTd._WKD_ID.Name].ToString(), vRow[WeekDaysTd._WKD_ABBREVIATION.Name].ToString());

                vKeyValue = vRow[WeekDaysTd._WKD_ID.Name].ToString();

                switch (index)
                {
                    case 0:
                        chkDay1.Value           = vKeyValue;
                        litDay1.Text            = vRow[WeekDaysTd._WKD_NAME.Name].ToString();
                        break;
                    case 1:
                        chkDay2.Value           = vKeyValue;
                        litDay2.Text            = vRow[WeekDaysTd._WKD_NAME.Name].ToString();
                        break;
                    case 2:
                        chkDay3.Value           = vKeyValue;
                        litDay3.Text            = vRow[WeekDaysTd._WKD_NAME.Name].ToString();
                        break;
                    case 3:
                        chkDay4.Value           = vKeyValue;
                        litDay4.Text            = vRow[WeekDaysTd._WKD_NAME.Name].ToString();
                        break;
                    case 4:
                        chkDay5.Value           = vKeyValue;
                        litDay5.Text            = vRow[WeekDaysTd._WKD_NAME.Name].ToString();
                        break;
                    case 5:
                        chkDay6.Value           = vKeyValue;
                        litDay6.Text            = vRow[WeekDaysTd._WKD_NAME.Name].ToString();
                        break;
                    case 6:
                        chkDay7.Value           = vKeyValue;
                        litDay7.Text            = vRow[WeekDaysTd._WKD_NAME.Name].ToString();
                        break;
                }

                index++;
            }
        }

        /// <summary>
        /// Gives the first four schedule type rows, in list order, to the Daily, Eventual, Monthly
        /// and Weekly radios, each with the row's description as label and its id as value. Save
        /// stores the checked radio's value as the type id, and PrepareToUpdate maps ids 1 to 4
        /// onto the radios in this same order. A saved entry therefore reopens with the same radio
        /// only when the nth row carries id n.
        /// </summary>
        private void FormatExecutionType()
        {
            DataTable               vTable      = (DataTable)ScheduleType.ListCombo(LocalInstance.ConnectionInfo).ReturnObject;
            int                     index       = 0;
            string                  vKeyValue;

            foreach (DataRow vRow in vTable.Rows)
            {
                vKeyValue  = vRow[ScheduleTypeTd._SCHT_ID.Name].ToString();
                
                switch (index)
                {
                    case 0:
                        litExecTypeDaily.Text       = vRow[ScheduleTypeTd._SCHT_DESC.Name].ToString();
                        rdbExecTypeDaily.Value      = vKeyValue;
                        break;
                    case 1:
                        litExecTypeEventual.Text    = vRow[ScheduleTypeTd._SCHT_DESC.Name].ToString();
                        rdbExecTypeEventual.Value   = vKeyValue;
                        break;
                    case 2:
                        litExecTypeMonthly.Text     = vRow[ScheduleTypeTd._SCHT_DESC.Name].ToString();
                        rdbExecTypeMonthly.Value    = vKeyValue;
                        break;
                    case 3:
                        litExecTypeWeekly.Text      = vRow[ScheduleTypeTd._SCHT_DESC.Name].ToString();
                        rdbExecTypeWeekly.Value     = vKeyValue;
                        break;
                }

                index++;
            }
        }

        /// <summary>
        /// Registers, once per page under the key "LoadFormScript", client functions that switch
        /// the inputs for each execution type. Control ClientIDs are written into the script text
        /// so the functions find the rendered elements. Each rdbExecType*_Click function clears and
        /// disables the inputs that don't belong to its type. The eventual, monthly and weekly ones
        /// enable their own input without clearing it, and the daily one disables all three groups.
        /// </summary>
        private void WriteJSMethods()
        {
            Page.ClientScript.RegisterClientScriptBlock(GetType(), "LoadFormScript", @"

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
        /// Fills the process list from ScheduledProcess.ListCombo behind a first placeholder item
        /// with an empty value. Option values are process ids and texts their descriptions.
        /// </summary>
        private void LoadComboType()
        {
            ddlType.Items.Clear();
            // Keeps the placeholder added below when DataBind appends the data rows; without it
            // binding would replace the items.
            ddlType.AppendDataBoundItems    = true;
            ddlType.DataValueField          = ScheduledProcessTd._SCHPRC_ID.Name;
            ddlType.DataTextField           = ScheduledProcessTd._SCHPRC_DESC.Name;

            ddlType.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), ""));

            ddlType.DataSource  = (DataTable)ScheduledProcess.ListCombo(LocalInstance.ConnectionInfo).ReturnObject;
            ddlType.DataBind();
        }

        /// <summary>
        /// Holds two fixed items with values "A" and "I"; index 0, the active one, is what
        /// PrepareToInsert selects.
        /// </summary>
        private void LoadComboStatus()
        {
            ddlStatus.Items.Clear();
            ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownListAtivo").ToString(), "A"));
            ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownListInativo").ToString(), "I"));
        }

        /// <summary>
        /// Builds and saves one scheduler entry. Nothing is written when ValidateFields returns
        /// errors; those are shown as an alert. Otherwise the column values go into vFields. For
        /// the weekly type, one DataFieldCollection per checked day goes into vFieldsSchdXWeek,
        /// which stays empty for the other types. After a successful save a confirmation alert is
        /// shown and the form returns to insert mode.
        /// </summary>
        private void Save()
        {
            DataFieldCollection             vFields             = new DataFieldCollection();
            DataFieldCollection             vSchdXWVals         = new DataFieldCollection();
            IList<DataFieldCollection>      vFieldsSchdXWeek    = new List<DataFieldCollection>();
            string                          vWeeklyDaysVal      = string.Empty;
            string                          vEventualDateVal    = string.Empty;
            
            OperationResult                 vResult             = ValidateFields();

            if (vResult.IsValid)
            {
                vFields.Add(SchedulerTd._SCH_DESC, string.Empty); 
                vFields.Add(SchedulerTd._SCHPRC_ID, ddlType.SelectedValue);

                DateTime vHrTemp;

                // Each branch stores the checked radio's value as the type id and fills the
                // schedule-days column in the form the type needs. Daily stores an empty value,
                // eventual the date text, monthly the day number and weekly the abbreviation list.
                if (rdbExecTypeDaily.Checked == true)
                {
                    vFields.Add(SchedulerTd._SCHT_ID, rdbExecTypeDaily.Value);
                    vFields.Add(SchedulerTd._SCH_SCHEDULEDAYS, string.Empty);
                }
                else if (rdbExecTypeEventual.Checked == true)
                {
                    vFields.Add(SchedulerTd._SCHT_ID
                           , rdbExecTypeEventual.Value);

                    // The SCHCMDLANG parameter, with "VTWEB" passed as default, picks the date
                    // layout for the /sd switch of the command. "P" and "I" both parse the typed
                    // text as a pt-br date. "P" writes it back day first and "I" month first, so a
                    // typed day 5, month 3 becomes 05/03/yyyy or 03/05/yyyy. Any other value
                    // passes the text through unchanged.
                    string vScheduleFormat = Scheduler.GetParameterValue(connection:LocalInstance.ConnectionInfo, vParameterCode:"SCHCMDLANG", strDefaultValue:"VTWEB");
                    if (vScheduleFormat == "P")
                    {
                        vHrTemp = DateTime.Parse(txtExecEventualDate.Text, new CultureInfo("pt-br"));
                        vEventualDateVal = vHrTemp.ToString("dd/MM/yyyy");
                    }
                    else if (vScheduleFormat == "I")
                    {
                        vHrTemp = DateTime.Parse(txtExecEventualDate.Text, new CultureInfo("pt-br"));
                        vEventualDateVal = vHrTemp.ToString("MM/dd/yyyy");
                    }
                    else
                    {
                        vEventualDateVal = txtExecEventualDate.Text;
                    }

                    // The column keeps the date exactly as typed; only the command built later
                    // uses vEventualDateVal.
                    vFields.Add(SchedulerTd._SCH_SCHEDULEDAYS
                           , txtExecEventualDate.Text);
                }
                else if (rdbExecTypeMonthly.Checked == true)
                {
                    vFields.Add(SchedulerTd._SCHT_ID
                           , rdbExecTypeMonthly.Value);

                    vFields.Add(SchedulerTd._SCH_SCHEDULEDAYS
                           , txtExecMonthlyDays.Text);
                }
                else
                {
                    // This branch also runs when no type radio is checked.
                    vFields.Add(SchedulerTd._SCHT_ID
                           , rdbExecTypeWeekly.Value);

                    // The seven checks below differ only in the control. A checked day appends its
                    // abbreviation from gWeekDays to vWeeklyDaysVal, with a comma before all but
                    // the first. It also queues a record with the day id, active status, current
                    // time and session user. With boxes 2 and 5 checked and abbreviations X and Y,
                    // the list becomes "X,Y" and two records are queued, in checkbox order.
                    if (chkDay1.Checked == true)
                    {
                        vWeeklyDaysVal = gWeekDays[chkDay1.Value].ToString();

                        // A fresh collection for each day, so the queued records are separate
                        // instances.
                        vSchdXWVals     = new DataFieldCollection();
                        vSchdXWVals.Add(SchedulerXWeekdaysTd._WKD_ID
                                , chkDay1.Value);
                        vSchdXWVals.Add(SchedulerXWeekdaysTd._SCHWKD_STATUS
                                , RegStatus.Active);
                        vSchdXWVals.Add(SchedulerXWeekdaysTd._SCHWKD_REGDATE
                                , DateTime.Now);
                        vSchdXWVals.Add(SchedulerXWeekdaysTd._SCHWKD_REGUSER
                                , SessionUser.Name);

                        vFieldsSchdXWeek.Add(vSchdXWVals);
                    }

                    if (chkDay2.Checked == true)
                    {
                        vWeeklyDaysVal += (vWeeklyDaysVal == string.Empty ? string.Empty : ",") + gWeekDays[chkDay2.Value].ToString();

                        vSchdXWVals = new DataFieldCollection();
                        vSchdXWVals.Add(SchedulerXWeekdaysTd._WKD_ID
                                , chkDay2.Value);
                        vSchdXWVals.Add(SchedulerXWeekdaysTd._SCHWKD_STATUS
                                , RegStatus.Active);
                        vSchdXWVals.Add(SchedulerXWeekdaysTd._SCHWKD_REGDATE
                                , DateTime.Now);
                        vSchdXWVals.Add(SchedulerXWeekdaysTd._SCHWKD_REGUSER
                                , SessionUser.Name);

                        vFieldsSchdXWeek.Add(vSchdXWVals);
                    }

                    if (chkDay3.Checked == true)
                    {
                        vWeeklyDaysVal      += (vWeeklyDaysVal == string.Empty ? string.Empty : ",") + gWeekDays[chkDay3.Value].ToString();

                        vSchdXWVals = new DataFieldCollection();
                        vSchdXWVals.Add(SchedulerXWeekdaysTd._WKD_ID
                                , chkDay3.Value);
                        vSchdXWVals.Add(SchedulerXWeekdaysTd._SCHWKD_STATUS
                                , RegStatus.Active);
                        vSchdXWVals.Add(SchedulerXWeekdaysTd._SCHWKD_REGDATE
                                , DateTime.Now);
                        vSchdXWVals.Add(SchedulerXWeekdaysTd._SCHWKD_REGUSER
                                , SessionUser.Name);

                        vFieldsSchdXWeek.Add(vSchdXWVals);
                    }

                    if (chkDay4.Checked == true)
                    {
                        vWeeklyDaysVal      += (vWeeklyDaysVal == string.Empty ? string.Empty : ",") + gWeekDays[chkDay4.Value].ToString();

                        vSchdXWVals = new DataFieldCollection();
                        vSchdXWVals.Add(SchedulerXWeekdaysTd._WKD_ID
                                , chkDay4.Value);
                        vSchdXWVals.Add(SchedulerXWeekdaysTd._SCHWKD_STATUS
                                , RegStatus.Active);
                        vSchdXWVals.Add(SchedulerXWeekdaysTd._SCHWKD_REGDATE
                                , DateTime.Now);
                        vSchdXWVals.Add(SchedulerXWeekdaysTd._SCHWKD_REGUSER
                                , SessionUser.Name);

                        vFieldsSchdXWeek.Add(vSchdXWVals);
                    }

                    if (chkDay5.Checked == true)
                    {
                        vWeeklyDaysVal      += (vWeeklyDaysVal == string.Empty ? string.Empty : ",") + gWeekDays[chkDay5.Value].ToString();                        

                        vSchdXWVals = new DataFieldCollection();
                        vSchdXWVals.Add(SchedulerXWeekdaysTd._WKD_ID
                                , chkDay5.Value);
                        vSchdXWVals.Add(SchedulerXWeekdaysTd._SCHWKD_STATUS
                                , RegStatus.Active);
                        vSchdXWVals.Add(SchedulerXWeekdaysTd._SCHWKD_REGDATE
                                , DateTime.Now);
                        vSchdXWVals.Add(SchedulerXWeekdaysTd._SCHWKD_REGUSER
                                , SessionUser.Name);

                        vFieldsSchdXWeek.Add(vSchdXWVals);
                    }

                    if (chkDay6.Checked == true)
                    {
                        vWeeklyDaysVal      += (vWeeklyDaysVal == string.Empty ? string.Empty : ",") + gWeekDays[chkDay6.Value].ToString();

                        vSchdXWVals = new DataFieldCollection();
                        vSchdXWVals.Add(SchedulerXWeekdaysTd._WKD_ID
                                , chkDay6.Value);
                        vSchdXWVals.Add(SchedulerXWeekdaysTd._SCHWKD_STATUS
                                , RegStatus.Active);
                        vSchdXWVals.Add(SchedulerXWeekdaysTd._SCHWKD_REGDATE
                                , DateTime.Now);
                        vSchdXWVals.Add(SchedulerXWeekdaysTd._SCHWKD_REGUSER
                                , SessionUser.Name);

                        vFieldsSchdXWeek.Add(vSchdXWVals);
                    }

                    if (chkDay7.Checked == true)
                    {
                        vWeeklyDaysVal      += (vWeeklyDaysVal == string.Empty ? string.Empty : ",") + gWeekDays[chkDay7.Value].ToString();                        

                        vSchdXWVals = new DataFieldCollection();
                        vSchdXWVals.Add(SchedulerXWeekdaysTd._WKD_ID
                                , chkDay7.Value);
                        vSchdXWVals.Add(SchedulerXWeekdaysTd._SCHWKD_STATUS
                                , RegStatus.Active);
                        vSchdXWVals.Add(SchedulerXWeekdaysTd._SCHWKD_REGDATE
                                , DateTime.Now);
                        vSchdXWVals.Add(SchedulerXWeekdaysTd._SCHWKD_REGUSER
                                , SessionUser.Name);

                        vFieldsSchdXWeek.Add(vSchdXWVals);
                    }

                    // The same comma list is stored as schedule days and passed to CreateCommand
                    // for the /d switch.
                    vFields.Add(SchedulerTd._SCH_SCHEDULEDAYS, vWeeklyDaysVal);
                }
                
                vFields.Add(SchedulerTd._SCH_STATUS, ddlStatus.SelectedValue);
                // Parsed with the pt-BR culture; a time-only text such as "08:30" yields that time
                // on the current date.
                vFields.Add(SchedulerTd._SCH_SCHEDULETIME, DateTime.Parse(txtTime.Text, new CultureInfo("pt-BR")));
                // Every save, insert or update, sets the sync status back to Waiting.
                vFields.Add(SchedulerTd._SCH_SYNCSTATUS, Convert.ToChar(SchedulerTd.SyncStatus.Waiting));
                vFields.Add(SchedulerTd._SCH_COMMENT, txtObservation.Text);

                // CreateCommand reads the same controls and hidRowEditId, so it must run before
                // PrepareToInsert resets them. It returns an empty string when the chosen process
                // row is not found.
                vFields.Add(SchedulerTd._SCH_COMMAND, CreateCommand(vWeeklyDaysVal, vEventualDateVal));
                vFields.Add(SchedulerTd._SCH_REGDATE, DateTime.Now);
                vFields.Add(SchedulerTd._SCH_REGUSER, SessionUser.Name.ToString());

                // The id column is sent only for an existing row; a hidden value of 0 leaves it
                // out.
                if (CYREVIA.Mercury.DataObjects.Extensions.DBToDecimal(hidRowEditId.Value) > 0)
                {
                    vFields.Add(SchedulerTd._SCH_ID, CYREVIA.Mercury.DataObjects.Extensions.DBToDecimal(hidRowEditId.Value));
                }

                // The PrefixScheduleName app setting must exist, since ToString is called on it
                // directly.
                vResult = Scheduler.SaveRegister(LocalInstance.ConnectionInfo, vFields, vFieldsSchdXWeek, ConfigurationManager.AppSettings["PrefixScheduleName"].ToString());

                if (vResult.IsValid)
                {
                    // The message is chosen from the hidden field before PrepareToInsert sets it
                    // back to "0".
                    if (hidRowEditId.Value == "0")
                        ((BaseMaster)this.MasterPage).JavaScriptAlert(GetLocalResourceObject("InsertSucessfuly").ToString(), JavaScriptMessageType.Confirmation);
                    else
                        ((BaseMaster)this.MasterPage).JavaScriptAlert(GetLocalResourceObject("UpdateSucessfuly").ToString(), JavaScriptMessageType.Confirmation);

                    // Resetting the form and hidRowEditId to 0 means the next save on this page
                    // inserts a new entry, even after an edit.
                    PrepareToInsert();
                }
                else
                {
                    ((BaseMaster)this.MasterPage).JavaScriptAlert(global::Extensions.GetErrorMessages(vResult));
                }
            }
            else
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(global::Extensions.GetErrorMessages(vResult));
            }
        }

        /// <summary>
        /// Decides insert or edit mode from the RowEditId query value. A present, non-empty value
        /// is converted and stored in gRowEditId and hidRowEditId, and PrepareToUpdate loads that
        /// row. Otherwise the hidden field is set to "0" and PrepareToInsert clears the form.
        /// </summary>
        private void LoadEditMode()
        {
            bool IsEditMode;

            if (Request.QueryString["RowEditId"] != null && !string.IsNullOrEmpty(Request.QueryString["RowEditId"].ToString()))
            {
                IsEditMode      = true;
                gRowEditId      = CYREVIA.Mercury.DataObjects.Extensions.DBToDecimal(Request.QueryString["RowEditId"]);

                hidRowEditId.Value  = gRowEditId.ToString();
            }
            else
            {
                IsEditMode      = false;
                hidRowEditId.Value  = 0.ToString();
            }

            if (IsEditMode == true)
                PrepareToUpdate();
            else
                PrepareToInsert();
        }

        /// <summary>
        /// Puts the form into insert state: placeholder process, first status, empty time and
        /// comment, and the Waiting sync text. The daily radio is checked, and the date box,
        /// month-day box and weekday checkboxes are cleared and disabled, matching
        /// rdbExecTypeDaily_Click on the client.
        /// </summary>
        private void PrepareToInsert()
        {
            ddlType.SelectedIndex           = 0;            
            ddlStatus.SelectedIndex         = 0;
            txtTime.Text                    = string.Empty;
            // Display only; Save stores Waiting whatever this box shows.
            txtSync.Text                    = Enumeration.GetDescription(SchedulerTd.SyncStatus.Waiting);

            rdbExecTypeEventual.Checked     = false;
            rdbExecTypeMonthly.Checked      = false;
            rdbExecTypeWeekly.Checked       = false;
            rdbExecTypeDaily.Checked        = true;

            txtExecEventualDate.Text        = string.Empty;
            txtExecMonthlyDays.Text         = string.Empty;

            txtExecEventualDate.Enabled     = false;
            txtExecMonthlyDays.Enabled      = false;

            ClearCheckDays();
            ChangeCheckDaysStatus(pDisabled: true);
            
            txtObservation.Text             = string.Empty;

            ddlType.Focus();

            hidRowEditId.Value              = 0.ToString();
        }

        /// <summary>
        /// Server-side counterpart of the registered ClearWeekDays script function.
        /// </summary>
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
        /// Server-side counterpart of ChangeWeekDaysStatus. Browsers do not submit disabled inputs,
        /// so disabled boxes send no checked value.
        /// </summary>
        private void ChangeCheckDaysStatus(bool pDisabled)
        {
            chkDay1.Disabled    = pDisabled;
            chkDay2.Disabled    = pDisabled;
            chkDay3.Disabled    = pDisabled;
            chkDay4.Disabled    = pDisabled;
            chkDay5.Disabled    = pDisabled;
            chkDay6.Disabled    = pDisabled;
            chkDay7.Disabled    = pDisabled;
        }

        /// <summary>
        /// Loads the row for gRowEditId and fills the controls from it. The time is shown as
        /// "HH:mm" and the sync box shows the description of the stored sync status. The type id
        /// selects the radio: 1 daily, 2 eventual with the stored date text, 3 monthly with the
        /// stored day, 4 weekly with boxes checked from the stored list. An invalid result, a
        /// missing row or any exception ends in an alert, leaving the remaining controls unfilled.
        /// </summary>
        private void PrepareToUpdate()
        {
            try
            {
                OperationResult opResult = Scheduler.GetRow(LocalInstance.ConnectionInfo, gRowEditId);

                if (opResult.IsValid)
                {
                    DataRow vRow = (DataRow)opResult.ReturnObject;

                    if (vRow != null)
                    {
                        // Setting SelectedValue to a value that is not in the list makes the
                        // DropDownList throw, and the catch below turns that into an alert.
                        ddlType.SelectedValue       = vRow[SchedulerTd._SCHPRC_ID.Name].ToString();
                        ddlStatus.SelectedValue     = vRow[SchedulerTd._SCH_STATUS.Name].ToString();              
              
                        txtTime.Text                = Convert.ToDateTime(vRow[SchedulerTd._SCH_SCHEDULETIME.Name]).ToString("HH:mm");
                        // Reverses Save's conversion: the stored character is cast back to
                        // SyncStatus to get its description.
                        txtSync.Text                = Enumeration.GetDescription((SchedulerTd.SyncStatus)Convert.ToChar(vRow[SchedulerTd._SCH_SYNCSTATUS.Name]));

                        switch (Convert.ToInt32(vRow[SchedulerTd._SCHT_ID.Name]))
                        {
                            case 1:
                                rdbExecTypeDaily.Checked                = true;
                                ClearCheckDays();
                                txtExecEventualDate.Enabled             = false;
                                txtExecMonthlyDays.Enabled              = false;
                                ChangeCheckDaysStatus(pDisabled: true);
                                break;
                            case 2:
                                rdbExecTypeEventual.Checked             = true;
                                ClearCheckDays();
                                ChangeCheckDaysStatus(pDisabled: true);
                                txtExecMonthlyDays.Enabled              = false;
                                txtExecEventualDate.Text                = vRow[SchedulerTd._SCH_SCHEDULEDAYS.Name].ToString();
                                break;
                            case 3:
                                rdbExecTypeMonthly.Checked              = true;
                                ClearCheckDays();
                                txtExecEventualDate.Enabled             = false;
                                ChangeCheckDaysStatus(pDisabled: true);
                                txtExecMonthlyDays.Text                 = vRow[SchedulerTd._SCH_SCHEDULEDAYS.Name].ToString();
                                break;
                            case 4:
                                rdbExecTypeWeekly.Checked               = true;
                                CheckWeekDays(vRow[SchedulerTd._SCH_SCHEDULEDAYS.Name].ToString());
                                break;
                        }

                        txtObservation.Text         = vRow[SchedulerTd._SCH_COMMENT.Name].ToString();

                        // A row with a value in ESCH_ID keeps its process; the process list is
                        // locked for it.
                        if((vRow["ESCH_ID"] != DBNull.Value))
                            ddlType.Enabled = false;                        
                        else
                            ddlType.Enabled = true;                        
                    }
                    else
                    {
                        ((BaseMaster)this.MasterPage).JavaScriptAlert(GetLocalResourceObject("REGISTER_NON_EXISTS").ToString(), JavaScriptMessageType.Confirmation);
                    }
                }
                else
                {
                    ((BaseMaster)this.MasterPage).JavaScriptAlert(global::Extensions.GetErrorMessages(opResult));
                }
            }
            catch (Exception pException)
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(pException.Message);
            }
        }

        /// <summary>
        /// Checks the weekday boxes named in a stored comma list of abbreviations. For each id in
        /// gWeekDays whose abbreviation is an exact element of the split list, the checkbox whose
        /// value equals that id is checked. So "X,Y" checks the boxes for the ids abbreviated X and
        /// Y. Boxes are only set, never cleared, and an element with surrounding spaces matches
        /// nothing. FormatWeekDays must have run earlier in the same request.
        /// </summary>
        private void CheckWeekDays(string pScheduleDays)
        {
            string[] vDayList = pScheduleDays.Split(',');
            foreach (string vDay in gWeekDays.Keys)
            {
                if (vDayList.Contains(gWeekDays[vDay].ToString()))
                {
                    if (chkDay1.Value == vDay)
                        chkDay1.Checked = true;
                    else if (chkDay2.Value == vDay)
                            chkDay2.Checked = true;
                    else if (chkDay3.Value == vDay)
                            chkDay3.Checked = true;
                    else if (chkDay4.Value == vDay)
                            chkDay4.Checked = true;
                    else if (chkDay5.Value == vDay)
                            chkDay5.Checked = true;
                    else if (chkDay6.Value == vDay)
                            chkDay6.Checked = true;
                    else if (chkDay7.Value == vDay)
                            chkDay7.Checked = true;
                }
            }
        }

        /// <summary>
        /// Builds a schtasks /create command line for the chosen process, or returns an empty
        /// string when ScheduledProcess.GetRow finds no row. The slots are: {0} schedule kind, {1}
        /// task name, {2} program to run, {3} start time, {4} to {6} remote host, user and
        /// password, {7} the day switch and {8} the /ru user. pWeekDays is the abbreviation list
        /// from Save and pOnceDate the reformatted eventual date.
        /// </summary>
        private string CreateCommand(string pWeekDays, string pOnceDate)
        {
            string vCmd         = string.Empty;
            string vCmdCore     = string.Empty;
            string vCmdPath     = string.Empty;
            string vCmdRun      = string.Empty;
            string vCmdTime     = string.Empty;
            string vCmdHost     = string.Empty;
            string vCmdUsr      = string.Empty;
            string vCmdPep      = string.Empty;
            string vCmdDays     = string.Empty;
            string vCmdTaskUser = string.Empty;

            DataRow vRow = (DataRow)ScheduledProcess.GetRow(connection: LocalInstance.ConnectionInfo, scheduledProcessID: CYREVIA.Mercury.DataObjects.Extensions.DBToDecimal(ddlType.SelectedValue)).ReturnObject;

            if(vRow != null)
            {
                vCmd    = @"schtasks /create /sc {0} /tn {1} /tr {2} /st {3} /s {4} /u {5} /p {6} {7} {8}";

                // The schedule kind comes from a local resource when that is non-empty, with
                // "daily", "once", "monthly" or "weekly" as the fallback.
                if (rdbExecTypeDaily.Checked == true)
                {
                    if (!string.IsNullOrEmpty(GetLocalResourceObject("DAILY_COMMAND").ToString()))
                        vCmdCore = GetLocalResourceObject("DAILY_COMMAND").ToString();
                    else
                        vCmdCore = @"daily";
                }
                else if (rdbExecTypeEventual.Checked == true)
                {
                    if (!string.IsNullOrEmpty(GetLocalResourceObject("ONCE_COMMAND").ToString()))
                        vCmdCore = GetLocalResourceObject("ONCE_COMMAND").ToString();
                    else
                        vCmdCore = @"once";

                    // The once-type start date uses the layout chosen from SCHCMDLANG in Save.
                    vCmdDays = @"/sd " + pOnceDate;
                }
                else if (rdbExecTypeMonthly.Checked == true)
                {
                    if (!string.IsNullOrEmpty(GetLocalResourceObject("MONTHLY_COMMAND").ToString()))
                        vCmdCore = GetLocalResourceObject("MONTHLY_COMMAND").ToString();
                    else
                        vCmdCore = @"monthly";

                    // The day number passes through Convert.ToInt32, so "05" yields "/d 5".
                    vCmdDays = @"/d " + Convert.ToInt32(txtExecMonthlyDays.Text).ToString(CultureInfo.InvariantCulture);
                }
                else
                {
                    if (!string.IsNullOrEmpty(GetLocalResourceObject("WEEKLY_COMMAND").ToString()))
                        vCmdCore = GetLocalResourceObject("WEEKLY_COMMAND").ToString();
                    else
                        vCmdCore = @"weekly";

                    vCmdDays = @"/d " + pWeekDays;                    
                }

                decimal vRowEditId = CYREVIA.Mercury.DataObjects.Extensions.DBToDecimal(hidRowEditId.Value);
                // An existing row with id 15 gets task name EODSCH_15 and run argument 15. A new
                // row has no id yet, so the literal text "{0}" is used for both. string.Format
                // inserts arguments verbatim, so that "{0}" survives into the returned command.
                vCmdPath = vRowEditId <= 0 ? "{0}" : @"EODSCH_" + vRowEditId.ToString(CultureInfo.InvariantCulture);
                // The quoted run target joins the process folder and file name directly, then a
                // space and the id argument. The folder value must therefore end with its own
                // separator.
                vCmdRun = @"""" + vRow[ScheduledProcessTd._SCHPRC_FULLPATH.Name].ToString() + vRow[ScheduledProcessTd._SCHPRC_FILENAME.Name].ToString() + " " + vCmdPath.Replace(@"EODSCH_", "") + @""""; //Caminho do job responsável por executar os Schedules

                // Normalizes the typed time to seconds precision, so "08:30" becomes "08:30:00".
                vCmdTime = DateTime.Parse(txtTime.Text, new CultureInfo("pt-BR")).ToString("HH:mm", CultureInfo.InvariantCulture) + ":00";   

                // The remote switches nest. Without a host, /s, /u and /p are all removed; with a
                // host but no user, /u and /p; with a user but no password, only /p. Removing a
                // switch leaves its placeholder, which then formats to an empty string, so only
                // extra spaces remain.
                if(!string.IsNullOrEmpty(vRow[ScheduledProcessTd._SCHPRC_HOSTNAME.Name].ToString()))
                {
                    vCmdHost    = vRow[ScheduledProcessTd._SCHPRC_HOSTNAME.Name].ToString();

                    if(!string.IsNullOrEmpty(vRow[ScheduledProcessTd._SCHPRC_USERNAME.Name].ToString()))
                    {
                        vCmdUsr = vRow[ScheduledProcessTd._SCHPRC_USERNAME.Name].ToString();

                        if(!string.IsNullOrEmpty(vRow[ScheduledProcessTd._SCHPRC_USERPASSWORD.Name].ToString()))
                        {
                            vCmdPep = vRow[ScheduledProcessTd._SCHPRC_USERPASSWORD.Name].ToString();
                        }
                        else
                        {
                            vCmd = vCmd.Replace("/p ", String.Empty);
                        }
                    }
                    else
                    {
                        vCmd = vCmd.Replace("/u ", String.Empty).Replace("/p ", String.Empty);
                    }                    
                }
                else
                {
                    vCmd = vCmd.Replace("/s ", String.Empty).Replace("/u ", String.Empty).Replace("/p ", String.Empty);
                }

                // The /ru switch is always appended: the configured task user as is when set,
                // otherwise an empty quoted value.
                if(LocalInstance.ValidatedSettings.TaskUserAuthentication != null && LocalInstance.ValidatedSettings.TaskUserAuthentication != string.Empty)
                    vCmdTaskUser = @" /ru " + LocalInstance.ValidatedSettings.TaskUserAuthentication;
                else
                    vCmdTaskUser = @" /ru " + @"""" + LocalInstance.ValidatedSettings.TaskUserAuthentication + @"""";
                
                // Slots whose switch was removed still receive an argument, and in each of those
                // cases that argument is empty.
                vCmd = string.Format(vCmd, vCmdCore, vCmdPath, vCmdRun, vCmdTime, vCmdHost, vCmdUsr, vCmdPep, vCmdDays, vCmdTaskUser);
            }
             
            return vCmd;
        }

        /// <summary>
        /// Collects error message keys for the type-specific rules and the hour. Errors accumulate
        /// rather than stopping at the first, so an empty eventual date adds both the required and
        /// the invalid key, since TryParse fails on empty text.
        /// </summary>
        private OperationResult ValidateFields()
        {
            OperationResult             vResult             = new OperationResult();
            DateTime                    vDateOnce;

            if (rdbExecTypeEventual.Checked == true)
            {
                if (string.IsNullOrEmpty(txtExecEventualDate.Text))
                {
                    vResult.AddErrorMessage("EventualDateRequired");
                }

                if (!DateTime.TryParse(txtExecEventualDate.Text, out vDateOnce))
                {
                    vResult.AddErrorMessage("EventualDateInvalid");
                }
            }

            if(rdbExecTypeMonthly.Checked == true)
            {
                if (string.IsNullOrEmpty(txtExecMonthlyDays.Text))
                {
                    vResult.AddErrorMessage("MonthlyDaysRequired");
                }
                else if (Convert.ToInt32(txtExecMonthlyDays.Text) > 31)
                    vResult.AddErrorMessage("InvalidMonthlyDay");
            }

            // A weekly schedule needs at least one of the seven boxes checked.
            if(rdbExecTypeWeekly.Checked == true)
            {
                if(chkDay1.Checked == false && chkDay2.Checked == false && chkDay3.Checked == false && chkDay4.Checked == false && chkDay5.Checked == false && chkDay6.Checked == false && chkDay7.Checked == false)
                    vResult.AddErrorMessage("WeeklyDaysRequired");
            }

            // Only the first two characters are read as the hour, so "24:00" fails, and minutes
            // are not checked here.
            if (Convert.ToInt32(txtTime.Text.Substring(0, 2)) > 23)
                vResult.AddErrorMessage("InvalidTime");

            return vResult;
        }
        /// <summary>
        /// Typed shortcut to the current request's profile, cast to DefaultProfile.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        /// <summary>
        /// Returns the HttpApplication instance handling the current request.
        /// </summary>
        protected HttpApplication ApplicationInstance
        {
            get
            {
                return this.Context.ApplicationInstance;
            }
        }
    }
}
