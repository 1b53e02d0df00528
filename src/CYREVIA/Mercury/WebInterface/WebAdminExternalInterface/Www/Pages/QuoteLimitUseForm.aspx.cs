/*
 * Lets an administrator create or edit a quota-limit-use record: an application, a start and end
 * day and month, a status, and a daily and/or monthly quota type. On the first request Page_Load
 * fills every dropdown, copies the AAURM_ID query value into a hidden field, and opens the form in
 * insert mode (empty id) or update mode (id present). Picking a month rebuilds the matching day
 * list. Saving validates the form, writes the main row through QuoteLimitUse.Save, then writes one
 * detail row per chosen quota type through SaveDetails, reusing one key collection. The
 * application list is cached in session state.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages;
using System.Text.RegularExpressions;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public class QuoteLimitUseForm : BaseSeltefenPage, System.Web.SessionState.IRequiresSessionState
    {
        #region Controles

        /// <summary>
        /// Id of the record being edited, kept across postbacks. Empty means insert mode, and both
        /// Save and the post-save branch read it to tell insert from update.
        /// </summary>
        protected HtmlInputHidden hidAAURM_ID;
        protected Literal litApplication;
        protected DropDownList ddlApplications;
        protected Literal litStatus;
        protected DropDownList ddlStatus;
        protected Literal litMonth;
        protected DropDownList ddlStartDate;
        protected DropDownList ddlStartMonths;
        protected Literal litQuotaTypePeriodDaily;
        protected DropDownList ddlQuotaTypePeriodDaily;
        protected Literal Literal1;
        protected DropDownList ddlEndDate;
        protected DropDownList ddlEndMonths;
        protected Literal litQuotaTypePeriodMontlhy;
        protected DropDownList ddlQuotaTypePeriodMontlhy;
        protected Button btnSave;
        protected Button btnBack;
        protected HtmlGenericControl fdsGroupLines_Ins;

        #endregion

        #region Propriedades

        /// <summary>
        /// Session-cached list of application id/description pairs under the "Aplicacoes" key. Any
        /// other page using that key in the same session shares the cache. The getter returns null
        /// when nothing is stored.
        /// </summary>
        public List<KeyValuePair<int, string>> AplicacoesSessions
        {
            get
            {
                if (Session["Aplicacoes"] != null)
                    return (List<KeyValuePair<int, string>>)Session["Aplicacoes"];
                else
                    return null;

            }

            set { Session["Aplicacoes"] = value; }
        }

        #endregion

        #region Métodos

        /// <summary>
        /// Fills the status combo with an empty-value placeholder followed by "A" and "I". Those
        /// are the codes Save stores and PrepareToUpdate selects. Resource lookup failures are
        /// shown as an error alert instead of being thrown.
        /// </summary>
        private void LoadComboStatus()
        {
            try
            {

                ddlStatus.Items.Clear();
                ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), string.Empty));
                ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownListActive").ToString(), "A"));
                ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownListInactive").ToString(), "I"));
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Both month combos get a "0" placeholder at index 0 and then months 1–12. Each month's
        /// list index therefore equals its value (March is index 3, value "3"), and the
        /// SelectedIndexChanged handlers rely on this to compute day counts.
        /// </summary>
        private void LoadComboMonths()
        {
            try
            {
                ddlStartMonths.Items.Clear();

                ddlStartMonths.Items.Add(new ListItem("-- Selecione --", "0"));
                ddlStartMonths.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownListMonthJan").ToString(), "1"));
                ddlStartMonths.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownListMonthFeb").ToString(), "2"));
                ddlStartMonths.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownListMonthMar").ToString(), "3"));
                ddlStartMonths.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownListMonthApr").ToString(), "4"));
                ddlStartMonths.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownListMonthMay").ToString(), "5"));
                ddlStartMonths.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownListMonthJun").ToString(), "6"));
                ddlStartMonths.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownListMonthJul").ToString(), "7"));
                ddlStartMonths.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownListMonthAug").ToString(), "8"));
                ddlStartMonths.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownListMonthSep").ToString(), "9"));
                ddlStartMonths.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownListMonthOct").ToString(), "10"));
                ddlStartMonths.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownListMonthNov").ToString(), "11"));
                ddlStartMonths.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownListMonthDec").ToString(), "12"));

                ddlEndMonths.Items.Clear();

                ddlEndMonths.Items.Add(new ListItem("-- Selecione --", "0"));
                ddlEndMonths.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownListMonthJan").ToString(), "1"));
                ddlEndMonths.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownListMonthFeb").ToString(), "2"));
                ddlEndMonths.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownListMonthMar").ToString(), "3"));
                ddlEndMonths.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownListMonthApr").ToString(), "4"));
                ddlEndMonths.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownListMonthMay").ToString(), "5"));
                ddlEndMonths.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownListMonthJun").ToString(), "6"));
                ddlEndMonths.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownListMonthJul").ToString(), "7"));
                ddlEndMonths.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownListMonthAug").ToString(), "8"));
                ddlEndMonths.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownListMonthSep").ToString(), "9"));
                ddlEndMonths.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownListMonthOct").ToString(), "10"));
                ddlEndMonths.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownListMonthNov").ToString(), "11"));
                ddlEndMonths.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownListMonthDec").ToString(), "12"));
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Binds the cached pairs (Key as value, Value as text), then inserts a "0" placeholder at
        /// the top. The placeholder goes in after DataBind because binding would discard it, and
        /// Save rejects "0" as no application chosen.
        /// </summary>
        private void LoadComboApplications()
        {
            BindDdlAplications();
            ddlApplications.DataSource = AplicacoesSessions;
            ddlApplications.DataValueField = "Key";
            ddlApplications.DataTextField = "Value";
            ddlApplications.DataBind();
            ddlApplications.Items.Insert(0, new ListItem() { Text = "-- Selecione --", Value = "0" });
        }

        /// <summary>
        /// The database is queried only when the cache is null or empty, so one session reuses the
        /// same list after the first load. Each row's APP_ID is parsed to int and paired with
        /// APP_DESC. A non-numeric APP_ID makes int.Parse throw, and nothing here catches it.
        /// </summary>
        private void BindDdlAplications()
        {
            if (AplicacoesSessions == null || AplicacoesSessions.Count < 1)
            {
                AplicacoesSessions = new List<KeyValuePair<int, string>>();
                OperationResult opResult = DataObjects.WebAdminExternalInterfaces.Applications.ListApplications(LocalInstance.ConnectionInfo, 52);
                foreach (var item in ((DataTable)opResult.ReturnObject).AsEnumerable().ToList())
                {
                    AplicacoesSessions.Add(new KeyValuePair<int, string>(int.Parse(item["APP_ID"].ToString()), item["APP_DESC"].ToString()));
                }
            }

        }

        /// <summary>
        /// Quota type value "0" means no daily quota. Save requires at least one of the two quota
        /// combos to be non-zero, and it writes a daily detail row only when this one is non-zero.
        /// </summary>
        private void LoadComboQuotaTypePeriodDaily()
        {
            try
            {
                ddlQuotaTypePeriodDaily.Items.Clear();
                ddlQuotaTypePeriodDaily.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownListQuoteTypeAll").ToString(), "0"));
                ddlQuotaTypePeriodDaily.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownListQuoteTypeNoCota").ToString(), "1"));
                ddlQuotaTypePeriodDaily.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownListQuoteTypeHalfQuote").ToString(), "2"));
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Same three options as the daily combo, for the monthly quota. "0" again means none and
        /// suppresses the monthly detail row.
        /// </summary>
        private void LoadComboQuotaTypePeriodMontly()
        {
            try
            {
                ddlQuotaTypePeriodMontlhy.Items.Clear();
                ddlQuotaTypePeriodMontlhy.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownListQuoteTypeAll").ToString(), "0"));
                ddlQuotaTypePeriodMontlhy.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownListQuoteTypeNoCota").ToString(), "1"));
                ddlQuotaTypePeriodMontlhy.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownListQuoteTypeHalfQuote").ToString(), "2"));
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Loads the record named by hidAAURM_ID and pushes its values into the controls, switching
        /// the save button to its update caption. Only the first returned row is used. If the query
        /// is not valid or returns no rows, the controls keep their current values.
        /// </summary>
        private void PrepareToUpdate()
        {
            OperationResult opResult = new OperationResult();
            try
            {
                btnSave.Text = GetLocalResourceObject("btnSave.Update.Text").ToString();

                string script = string.Empty;

                // A startup script shows the client-side divTabs block. PrepareToInsert registers
                // a script under a different key that hides it.
                script = @"<script language='javascript'>
                                jQuery('#divTabs').show();
                             </script>";

                ClientScript.RegisterStartupScript(this.GetType(), "SCRIPT_SHOW_DIV", script);

                DataFieldCollection keys = new DataFieldCollection();

                // The hidden field text is converted with DBToDecimal to build the lookup key.
                keys.Add(TableDefinitions.QuoteLimitUseTd._AAURM_ID, hidAAURM_ID.Value.DBToDecimal());
                opResult = QuoteLimitUse.List(LocalInstance.ConnectionInfo, keys, 1, 1);

                if (opResult.IsValid)
                {
                    var result = ((CYREVIA.Framework.DataBase.Data)opResult.ReturnObject).dataTable;
                    if (result.Rows.Count != 0)
                    {
                        var item = result.Rows[0];

                        ddlApplications.SelectedValue = item[TableDefinitions.QuoteLimitUseTd._APP_ID.Name].ToString();

                        // DATAINICIO and DATAFIM are split on "/", with the day taken from part 0
                        // and the month from part 1. For example "15/03" gives startDate 15 and
                        // startMonth 3. Text with no "/" makes index 1 throw, which the outer
                        // catch turns into an alert.
                        int startDate = Convert.ToInt32(Regex.Split(item["DATAINICIO"].ToString(), "/")[0]);
                        int endDate = Convert.ToInt32(Regex.Split(item["DATAFIM"].ToString(), "/")[0]);

                        int startMonth = Convert.ToInt32(Regex.Split(item["DATAINICIO"].ToString(), "/")[1]);
                        int endMonth = Convert.ToInt32(Regex.Split(item["DATAFIM"].ToString(), "/")[1]);

                        ddlStatus.Enabled = true;
                        // Months must be selected and the change handlers run before the days are
                        // set. The day dropdowns are empty until a handler fills them for the
                        // chosen month, and selecting a day that is not listed throws.
                        ddlStartMonths.SelectedValue = startMonth.ToString();
                        ddlEndMonths.SelectedValue = endMonth.ToString();

                        this.ddlStartMonths_SelectedIndexChanged(ddlStartMonths, null);
                        this.ddlEndMonths_SelectedIndexChanged(ddlEndMonths, null);

                        ddlStartDate.SelectedValue = startDate.ToString();
                        ddlEndDate.SelectedValue = endDate.ToString();

                        // An empty stored quota code maps to "0" (none). Otherwise the stored code
                        // is selected as-is, so it must match one of the values "0", "1" or "2".
                        if (string.IsNullOrEmpty(item["TIPOCOTADIARIO_CODE"].ToString()))
                            ddlQuotaTypePeriodDaily.SelectedValue = "0";
                        else
                            ddlQuotaTypePeriodDaily.SelectedValue = item["TIPOCOTADIARIO_CODE"].ToString();

                        if (string.IsNullOrEmpty(item["TIPOCOTAMENSAL_CODE"].ToString()))
                            ddlQuotaTypePeriodMontlhy.SelectedValue = "0";
                        else
                            ddlQuotaTypePeriodMontlhy.SelectedValue = item["TIPOCOTAMENSAL_CODE"].ToString();

                        // The stored status is compared with the text "ATIVO". Any other value,
                        // including an empty one, selects "I".
                        if (item[TableDefinitions.QuoteLimitUseTd._AAURM_STATUS.Name].ToString() == "ATIVO")
                            ddlStatus.SelectedValue = "A"; //ATIVO
                        else
                            ddlStatus.SelectedValue = "I"; //INATIVO
                    }
                }
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Insert mode locks status to "A" by disabling the combo, and hides divTabs through a
        /// startup script. Exceptions, such as a selected value absent from the list, end up in an
        /// error alert.
        /// </summary>
        private void PrepareToInsert()
        {
            try
            {
                ddlStatus.Enabled = false;
                ddlStatus.SelectedValue = "A";
                ddlApplications.SelectedValue = string.Empty;
                string script = string.Empty;
                script = @"<script language='javascript'>
                                jQuery('#divTabs').hide();
                             </script>";

                ClientScript.RegisterStartupScript(this.GetType(), "SCRIPT_HIDE_DIV", script);
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }

        #endregion

        #region Eventos

        /// <summary>
        /// Page feature flags and the header are set on every request. The combos and the mode
        /// choice run only on the first GET, so postbacks keep the user's selections through view
        /// state.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            this.HasGrid = true;
            this.HasCalendar = true;
            this.HasMaskedInput = true;
            this.LoadHeader();

            if (!Page.IsPostBack)
            {
                this.LoadComboApplications();

                this.LoadComboMonths();

                this.LoadComboStatus();

                this.LoadComboQuotaTypePeriodDaily();

                this.LoadComboQuotaTypePeriodMontly();

                // Only the query string decides the mode on the first request. After that, the
                // hidden field carries the id across postbacks.
                if (!string.IsNullOrEmpty(Page.Request["AAURM_ID"]))
                    this.hidAAURM_ID.Value = Page.Request["AAURM_ID"];
                else
                    this.hidAAURM_ID.Value = string.Empty;

                if (string.IsNullOrEmpty(this.hidAAURM_ID.Value))
                {
                    this.PrepareToInsert();
                    this.btnSave.Enabled = true;
                }
                else
                {
                    this.PrepareToUpdate();
                    this.btnSave.Enabled = true;
                }

            }
        }

        protected void btnBack_Click(object sender, EventArgs e)
        {
            try
            {
                Interface_btnBack();
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Interface_Save handles its own exceptions, so this handler has no try block.
        /// </summary>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            Interface_Save();
        }
        #endregion

        #region Interface

        /// <summary>
        /// Validation runs in order: application, start month, end month, month order, then at
        /// least one quota type. It stops at the first failure with an alert. After a successful
        /// main save, the detail rows are written with the same key collection plus the new id and
        /// the detail fields.
        /// </summary>
        private void Interface_Save()
        {
            OperationResult opResult = null;
            DataFieldCollection keys = new DataFieldCollection();
            try
            {

                //Validações
                if (ddlApplications.SelectedValue == "0")
                {
                    this.MasterPage.JavaScriptAlert("Campo Aplicação obrigatório!", BaseMaster.JavaScriptAlertType.Error);
                    return;
                }
                if (ddlStartMonths.SelectedValue == "0")
                {
                    this.MasterPage.JavaScriptAlert("Campo Mês Início obrigatório!", BaseMaster.JavaScriptAlertType.Error);
                    return;
                }
                if (ddlEndMonths.SelectedValue == "0")
                {
                    this.MasterPage.JavaScriptAlert("Campo Mês Fim obrigatório!", BaseMaster.JavaScriptAlertType.Error);
                    return;
                }

                // Equal months pass this check, for example 3 to 3. Days are never compared, so
                // 20/03 to 05/03 is accepted.
                if (Convert.ToInt16(ddlEndMonths.SelectedValue) < Convert.ToInt16(ddlStartMonths.SelectedValue))
                {
                    this.MasterPage.JavaScriptAlert("Mês início deve ser menor que mês fim!", BaseMaster.JavaScriptAlertType.Error);
                    return;
                }

                if (Convert.ToInt16(ddlQuotaTypePeriodDaily.SelectedValue) == 0 && Convert.ToInt16(ddlQuotaTypePeriodMontlhy.SelectedValue) == 0)
                {
                    this.MasterPage.JavaScriptAlert("Selecione o tipo de cota entre Diário e/ou Mensal!", BaseMaster.JavaScriptAlertType.Error);
                    return;
                }

                // On update the existing id goes into the keys, and Save receives it along with
                // the other fields. On insert no id key is added before Save.
                if (!string.IsNullOrEmpty(hidAAURM_ID.Value))
                    keys.Add(TableDefinitions.QuoteLimitUseTd._AAURM_ID, hidAAURM_ID.Value.DBToDecimal());


                int applicationId = Convert.ToInt32(ddlApplications.SelectedValue);
                // The system id is parsed from the selected application's display text, up to the
                // first "|". For example, text "12|Portal" gives 12. Text without a leading number
                // makes Convert.ToInt32 throw, which the outer catch reports.
                int systemID = Convert.ToInt32(Regex.Split(ddlApplications.SelectedItem.Text, @"\|")[0]);

                keys.Add(TableDefinitions.QuoteLimitUseTd._ISS_ID, systemID);
                keys.Add(TableDefinitions.QuoteLimitUseTd._APP_ID, applicationId);
                keys.Add(TableDefinitions.QuoteLimitUseTd._AAURM_MMSTART, ddlStartMonths.SelectedValue);
                keys.Add(TableDefinitions.QuoteLimitUseTd._AAURM_MMEND, ddlEndMonths.SelectedValue);
                keys.Add(TableDefinitions.QuoteLimitUseTd._AAURM_DDSTART, ddlStartDate.SelectedValue);
                keys.Add(TableDefinitions.QuoteLimitUseTd._AAURM_DDEND, ddlEndDate.SelectedValue);
                keys.Add(TableDefinitions.QuoteLimitUseTd._AAURM_STATUS, ddlStatus.SelectedValue);
                keys.Add(TableDefinitions.QuoteLimitUseTd._AAURM_REGUSER, "SYSTEM");

                opResult = QuoteLimitUse.Save(keys, LocalInstance.ConnectionInfo);

                if (opResult.IsValid)
                {

                    // On insert, the id returned by Save is added so the detail rows can reference
                    // the new record. On update the id key is already present from the earlier
                    // Add.
                    if (string.IsNullOrEmpty(hidAAURM_ID.Value))
                        keys.Add(TableDefinitions.QuoteLimitUseTd._AAURM_ID, Convert.ToInt32(opResult.ReturnObject));

                    keys.Add(TableDefinitions.QuoteLimitUseTd._AAURD_STATUS, ddlStatus.SelectedValue);
                    keys.Add(TableDefinitions.QuoteLimitUseTd._AAURD_REGUSER, "SYSTEM");

                    // The daily detail row is written with PUT_ID 1 and the chosen daily code. A
                    // failure alerts and returns, so the monthly row and the success message are
                    // skipped, but the main row already saved stays.
                    if (Convert.ToInt32(ddlQuotaTypePeriodDaily.SelectedValue) != 0)
                    {
                        OperationResult opResulPeriodDay = null;
                        keys.Add(TableDefinitions.QuoteLimitUseTd._PUT_ID, 1);
                        keys.Add(TableDefinitions.QuoteLimitUseTd._UQT_CODE, ddlQuotaTypePeriodDaily.SelectedValue);
                        opResulPeriodDay = QuoteLimitUse.SaveDetails(keys, LocalInstance.ConnectionInfo);
                        if (!opResulPeriodDay.IsValid)
                        {
                            this.MasterPage.JavaScriptAlert(global::Extensions.GetErrorMessages(opResulPeriodDay), BaseMaster.JavaScriptAlertType.Error);
                            return;
                        }
                    }

                    if (Convert.ToInt32(ddlQuotaTypePeriodMontlhy.SelectedValue) != 0)
                    {
                        OperationResult opResulPeriodMonthly = null;

                        try
                        {
                            // PUT_ID and UQT_CODE are removed before the monthly values are added,
                            // so the same keys do not appear twice when a daily row was also
                            // written. The empty catch swallows any exception from Remove,
                            // including the case where the daily step added neither key.
                            keys.Remove(TableDefinitions.QuoteLimitUseTd._PUT_ID);
                            keys.Remove(TableDefinitions.QuoteLimitUseTd._UQT_CODE);
                        }
                        catch { }

                        // The monthly detail row uses PUT_ID 4 with the monthly code and otherwise
                        // the same keys as the daily row.
                        keys.Add(TableDefinitions.QuoteLimitUseTd._PUT_ID, 4);
                        keys.Add(TableDefinitions.QuoteLimitUseTd._UQT_CODE, ddlQuotaTypePeriodMontlhy.SelectedValue);
                        opResulPeriodMonthly = QuoteLimitUse.SaveDetails(keys, LocalInstance.ConnectionInfo);
                        if (!opResulPeriodMonthly.IsValid)
                        {
                            this.MasterPage.JavaScriptAlert(global::Extensions.GetErrorMessages(opResulPeriodMonthly), BaseMaster.JavaScriptAlertType.Error);
                            return;
                        }
                    }


                    // An update shows the success message and redirects to the list page. An
                    // insert shows its message and stays on the form.
                    if (!string.IsNullOrEmpty(hidAAURM_ID.Value))//Alteracao
                    {
                        this.MasterPage.JavaScriptAlert(GetLocalResourceObject("UPDATE_SUCCESS").ToString(), CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster.JavaScriptAlertType.Success);
                        Interface_btnBack();
                    }
                    else //Insercao
                    {
                        this.MasterPage.JavaScriptAlert(GetLocalResourceObject("INSERT_SUCCESS").ToString(), CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster.JavaScriptAlertType.Success);
                    }

                    // The hidden field takes Save's return value and the form reloads in update
                    // mode. A further save from this page then goes down the update path.
                    hidAAURM_ID.Value = opResult.ReturnObject.ToString();
                    PrepareToUpdate();

                }
                else
                {
                    this.MasterPage.JavaScriptAlert(global::Extensions.GetErrorMessages(opResult), BaseMaster.JavaScriptAlertType.Error);
                }
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Navigates to the list page. Any exception caught here is shown as an error alert.
        /// </summary>
        private void Interface_btnBack()
        {
            try
            {
                Response.Redirect("QuoteLimitUseList.aspx");
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }
        #endregion

        #region Combobox
        /// <summary>
        /// Rebuilds the start-day list for the chosen month using the current year, so February has
        /// 29 entries in a leap year and 28 otherwise. The list index is passed as the month
        /// number. The "0" placeholder is index 0, which makes DaysInMonth throw, and the catch
        /// then leaves the day list empty and disabled.
        /// </summary>
        protected void ddlStartMonths_SelectedIndexChanged(object sender, EventArgs e)
        {

            try
            {
                ddlStartDate.Items.Clear();
                int days = DateTime.DaysInMonth(DateTime.Now.Year, ((DropDownList)sender).SelectedIndex);


                // Days are listed as 1..days, with the same text and value. For example, month 4
                // gives "1" to "30".
                for (int i = 0; i < days; i++)
                {
                    ddlStartDate.Items.Add(new ListItem { Text = (i + 1).ToString(), Value = (i + 1).ToString() });
                }

                ddlStartDate.Enabled = true;
            }
            catch
            {
                ddlStartDate.Items.Clear();
                ddlStartDate.Enabled = false;
            }
        }

        /// <summary>
        /// Same rebuild for the end-day list, and PrepareToUpdate also calls it directly. The list
        /// is cleared before DaysInMonth runs, so choosing the placeholder still leaves it empty,
        /// and the catch only disables it.
        /// </summary>
        protected void ddlEndMonths_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                ddlEndDate.Items.Clear();
                int days = DateTime.DaysInMonth(DateTime.Now.Year, ((DropDownList)sender).SelectedIndex);

                for (int i = 0; i < days; i++)
                {
                    ddlEndDate.Items.Add(new ListItem { Text = (i + 1).ToString(), Value = (i + 1).ToString() });
                }

                ddlEndDate.Enabled = true;
            }
            catch
            {
                ddlEndDate.Enabled = false;
            }
        }

        #endregion

        #region IPageSource Members

        public void PopulateSource(CYREVIA.Framework.DataBase.Data.Paging paging)
        {

        }

        #endregion
    }
}
