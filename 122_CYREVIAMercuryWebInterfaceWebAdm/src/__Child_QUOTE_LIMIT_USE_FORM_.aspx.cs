/*
 * Runs a form page that creates or edits one quota limit record: an application, a start and end
 * day/month window, a status, and a daily and/or monthly quota type. Page_Load fills the
 * drop-downs on the first request, then reads AAURM_ID from the request into a hidden field; an
 * empty ID sets up an insert and a present one loads the record for update. The hidden field
 * carries the ID across postbacks, and Interface_Save reads it to decide between insert and
 * update. Interface_Save writes the header first and then one detail row per chosen quota type,
 * reusing one growing parameter collection. The month drop-downs rebuild their day lists from the
 * selected index.
 */
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;



namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class QuoteLimitUseForm : BaseSeltefenPage
    {

        #region Properties

        /// <summary>
        /// Hides the inherited Profile and returns the request context's profile cast to
        /// DefaultProfile; the cast throws if the configured profile is some other type.
        /// </summary>
        protected new System.Web.Profile.DefaultProfile  Profile
        {
            get
            {
                return (System.Web.Profile.DefaultProfile )this.Context.Profile;
            }
        }

        /// <summary>
        /// Hides the inherited member and returns the application instance from the current request
        /// context.
        /// </summary>
        protected new System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return this.Context.ApplicationInstance;
            }
        }

        #endregion

        #region Page
        /// <summary>
        /// Evento OnLoad da Pagina
        /// </summary>
        /// <param name="sender">Object que disparou o evento</param>
        /// <param name="e">Argumentos passados pelo evento</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // These flags are set on every request, postbacks included, before LoadHeader runs.
            HasGrid = true;
            HasCalendar = true;
            HasMaskedInput = true;

            LoadHeader();

            // The lists are filled only on the first request; on postbacks view state keeps their
            // items and selections. They must be filled before PrepareToUpdate, which selects
            // values inside them.
            if (!Page.IsPostBack)
            {
                LoadComboApplications();

                LoadComboMonths();

                LoadComboStatus();

                LoadComboQuotaTypePeriodDaily();

                LoadComboQuotaTypePeriodMontly();

                

                // The ID can come from any source Page.Request searches, such as the query string
                // or posted form. Copying it into the hidden field keeps it across postbacks,
                // where this block does not run.
                if (!string.IsNullOrEmpty(Page.Request["AAURM_ID"]))
                    hidAAURM_ID.Value = Page.Request["AAURM_ID"];
                else
                    hidAAURM_ID.Value = string.Empty;

                // An empty ID means a new record; any other value is loaded for editing.
                if (string.IsNullOrEmpty(hidAAURM_ID.Value))
                {
                    PrepareToInsert();

                    btnSave.Enabled = true;
                }
                else
                {
                    PrepareToUpdate();

                    btnSave.Enabled = true;
                }
            }
        }
        #endregion

        #region Interface_ Button Events

        #region btnBack_Click

        /// <summary>
        /// Evento Clique do botão voltar
        /// </summary>
        /// <param name="sender">Objeto que disparou o evento</param>
        /// <param name="e">Argumentos passados pelo evento</param>
        protected void btnBack_Click(object sender, EventArgs e)
        {
            try
            {
                Interface_btnBack();
            }
            catch (Exception ex)
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(ex.Message, AlertFlags.Danger);
            }
        }
        #endregion

        #region btnSave_Click

        /// <summary>
        /// Evento Clique do botão salvar
        /// </summary>
        /// <param name="sender">Objeto que disparou o evento</param>
        /// <param name="e">Argumentos passados pelo evento</param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // No try block here, because Interface_Save catches its own exceptions and shows them
            // as alerts.
            Interface_Save();
        }
        #endregion

        #endregion

        #region LoadComboStatus
        /// <summary>
        /// Carrega o listbox com os tipos de Status
        /// </summary>
        private void LoadComboStatus()
        {
            try
            {
                ddlStatus.Items.Clear();
                // The placeholder's value is an empty string, while the status items use "A" and
                // "I", the same codes that PrepareToUpdate selects and Interface_Save stores.
                ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), string.Empty));

                ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownListActive").ToString(), "A"));
                ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownListInactive").ToString(), "I"));

            }
            catch (Exception ex)
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(ex.Message, AlertFlags.Danger);
            }
        }
        #endregion

        #region LoadComboMonths
        /// <summary>
        /// Carrega o listbox com os meses
        /// </summary>
        private void LoadComboMonths()
        {
            try
            {
                ddlStartMonths.Items.Clear();
                // The placeholder holds value "0" at index 0, so each month's SelectedIndex equals
                // its month number (January is index 1). The day-list handlers depend on this.
                // Interface_Save treats "0" as no month chosen.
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



                // Same layout as the start list, so the index-to-month match also holds for the
                // end month.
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
                ((BaseMaster)MasterPage).JavaScriptAlert(ex.Message, AlertFlags.Danger);
            }
        }
        #endregion

        #region LoadComboApplications
        /// <summary>
        /// Carrega os dados da combo Aplicaçoes
        /// </summary>
        public List<KeyValuePair<int, string>> AplicacoesSessions
        {
            // Caches the application list in session state under "Aplicacoes", so it is shared by
            // every page in the same session that uses that key. Returns null when nothing is
            // stored yet.
            get { return Session["Aplicacoes"] == null ? null : (List<KeyValuePair<int, string>>)Session["Aplicacoes"]; }
            set { Session["Aplicacoes"] = value; }
        }

        private void LoadComboApplications()
        {

            // Fills the session cache if needed before binding, so DataSource is never read while
            // still null.
            BindDdlAplications();

            ddlApplications.DataSource = AplicacoesSessions;
            ddlApplications.DataValueField = "Key";
            ddlApplications.DataTextField = "Value";
            ddlApplications.DataBind();
            // Inserted after DataBind so the placeholder stays at index 0 with value "0".
            // Interface_Save rejects that value as no application chosen.
            ddlApplications.Items.Insert(0, new ListItem { Text = "-- Selecione --", Value = "0" });
            

        }
        private void BindDdlAplications()
        {
            // The database is queried only when the cache is missing or empty. After that, the
            // same list is reused for the rest of the session.
            if (AplicacoesSessions == null || AplicacoesSessions.Count < 1)
            {
                AplicacoesSessions = new List<KeyValuePair<Int32, String>>();
                OperationResult result = Applications.ListApplications(LocalInstance.ConnectionInfo, 52);

                foreach (var row in ((DataTable)result.ReturnObject).AsEnumerable().ToList())
                {
                    // Each row becomes a pair of APP_ID, parsed to int, and APP_DESC. The
                    // drop-down binds to the pair's Key and Value.
                    AplicacoesSessions.Add(new KeyValuePair<int, string>(int.Parse(row["APP_ID"].ToString()), row["APP_DESC"].ToString()));

                }
            }
        }
        #endregion

        #region LoadComboQuotaTypePeriodDaily
        /// <summary>
        /// Carrega o listbox com os tipos QuotaTypePeriodDaily
        /// </summary>
        private void LoadComboQuotaTypePeriodDaily()
        {
            try
            {
                ddlQuotaTypePeriodDaily.Items.Clear();
                // A value of "0" in this list is what Interface_Save treats as no quota type for
                // the daily period, so no daily detail row is written. Both period lists cannot be
                // "0" at once when saving.
                ddlQuotaTypePeriodDaily.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownListQuoteTypeAll").ToString(), "0"));
                ddlQuotaTypePeriodDaily.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownListQuoteTypeNoCota").ToString(), "1"));
                ddlQuotaTypePeriodDaily.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownListQuoteTypeHalfQuote").ToString(), "2"));

            }
            catch (Exception ex)
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(ex.Message, AlertFlags.Danger);
            }
        }
        #endregion

        #region LoadComboQuotaTypePeriodMontly
        /// <summary>
        /// Carrega o listbox com os tipos QuotaTypePeriodMontly
        /// </summary>
        private void LoadComboQuotaTypePeriodMontly()
        {
            try
            {
                // Uses the same resource texts and values as the daily list. The monthly detail
                // row is written only when this value is not "0".
                ddlQuotaTypePeriodMontlhy.Items.Clear();
                ddlQuotaTypePeriodMontlhy.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownListQuoteTypeAll").ToString(), "0"));
                ddlQuotaTypePeriodMontlhy.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownListQuoteTypeNoCota").ToString(), "1"));
                ddlQuotaTypePeriodMontlhy.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownListQuoteTypeHalfQuote").ToString(), "2"));

            }
            catch (Exception ex)
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(ex.Message, AlertFlags.Danger);
            }
        }
        #endregion

        #region Métodos Auxiliares

        #region PrepareToUpdate
        /// <summary>
        /// Prepara o frontend para atualizar as informacoes do registro selecionado
        /// </summary>
        private void PrepareToUpdate()
        {
            OperationResult result = new OperationResult();

            try
            {


                #region Seta labels e mensagens

                // Changes the save button caption to its update text, because this method runs
                // only when editing an existing record.
                btnSave.Text = GetLocalResourceObject("btnSave.Update.Text").ToString();

                #endregion

                string strScript = string.Empty;

                strScript = @"<script language='javascript'>
                                jQuery('#divTabs').show();
                             </script>";
                // Registers a startup script that shows #divTabs in the browser. PrepareToInsert
                // registers a script under another key that hides it.
                this.ClientScript.RegisterStartupScript(this.GetType(), "SCRIPT_SHOW_DIV", strScript);


                #region Seta os parametros

                DataFieldCollection parameters = new DataFieldCollection();
                // Filters the listing by the hidden ID, converted to decimal through DBToDecimal.
                parameters.Add(TableDefinitions.QuoteLimitUseTd._AAURM_ID, DataObjects.Extensions.DBToDecimal(hidAAURM_ID.Value));


                #endregion

                result = QuoteLimitUse.List(LocalInstance.ConnectionInfo, parameters, 1, 1);

                if (result.IsValid)
                {

                    var _dataTable = ((Data)result.ReturnObject).dataTable;

                    // If no row matches the ID, nothing is selected and the form keeps its
                    // defaults without any message.
                    if (_dataTable.Rows.Count > 0)
                    {
                        DataRow Row = _dataTable.Rows[0];

                        // Selects the application by its APP_ID; the matching item comes from the
                        // session-cached list bound earlier.
                        ddlApplications.SelectedValue = Row[TableDefinitions.QuoteLimitUseTd._APP_ID.Name].ToString();

                        // DATAINICIO and DATAFIM are split on "/": part 0 is taken as the day and
                        // part 1 as the month. For example, "15/03" gives day 15 and month 3. A
                        // value with no "/" throws on index 1, and the catch shows the message.
                        int startDate = Convert.ToInt32(Regex.Split(Row["DATAINICIO"].ToString(), @"/")[0]);
                        int endDate = Convert.ToInt32(Regex.Split(Row["DATAFIM"].ToString(), @"/")[0]);
                        
                        int AAURM_MMSTART = Convert.ToInt32(Regex.Split(Row["DATAINICIO"].ToString(), @"/")[1]);
                        int AAURM_MMEND = Convert.ToInt32(Regex.Split(Row["DATAFIM"].ToString(), @"/")[1]);

                        ddlStatus.Enabled = true;

                        // Months must be selected first, because the handlers called next build
                        // the day lists from each list's SelectedIndex.
                        ddlStartMonths.SelectedValue = AAURM_MMSTART.ToString();
                        ddlEndMonths.SelectedValue = AAURM_MMEND.ToString();


                        //carrega os dias de acordo com seus respectivos meses
                        ddlStartMonths_SelectedIndexChanged(ddlStartMonths, null);
                        // The handlers are called directly with a null EventArgs, which they do
                        // not use. This rebuilds both day lists for the selected months before the
                        // days are chosen.
                        ddlEndMonths_SelectedIndexChanged(ddlEndMonths, null);

                        //selecionado as datas das DDLs

                        ddlStartDate.SelectedValue = startDate.ToString();
                        // The day is chosen only after its list was rebuilt, so values such as
                        // "31" exist only when the selected month has that many days in the
                        // current year.
                        ddlEndDate.SelectedValue = endDate.ToString();

                        // An empty quota-type code falls back to "0", the value for no quota type
                        // in that period.
                        if (!string.IsNullOrEmpty(Row["TIPOCOTADIARIO_CODE"].ToString()))
                            ddlQuotaTypePeriodDaily.SelectedValue = Row["TIPOCOTADIARIO_CODE"].ToString();
                        else
                            ddlQuotaTypePeriodDaily.SelectedValue = "0";

                        if (!string.IsNullOrEmpty(Row["TIPOCOTAMENSAL_CODE"].ToString()))
                            ddlQuotaTypePeriodMontlhy.SelectedValue = Row["TIPOCOTAMENSAL_CODE"].ToString();
                        else
                            ddlQuotaTypePeriodMontlhy.SelectedValue = "0";

                        // Only the exact text "ATIVO" maps to "A"; any other status, including an
                        // empty one, shows as "I".
                        if (Row[TableDefinitions.QuoteLimitUseTd._AAURM_STATUS.Name].ToString() == "ATIVO")
                            ddlStatus.SelectedValue = "A";
                        else
                            ddlStatus.SelectedValue = "I";
                    }
                }
            }
            catch (Exception ex)
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(ex.Message, AlertFlags.Danger);
            }
        }
        #endregion

        #region PrepareToInsert
        /// <summary>
        /// Prepara o formulário para uma inserção de um novo registro
        /// </summary>
        private void PrepareToInsert()
        {
            try
            {

                // A new record always starts active, and the status cannot be changed until the
                // record is edited.
                ddlStatus.Enabled = false;
                ddlStatus.SelectedValue = "A";

                ddlApplications.SelectedValue = string.Empty;

                string strScript = string.Empty;

                strScript = @"<script language='javascript'>
                                jQuery('#divTabs').hide();
                             </script>";
                // Hides #divTabs for inserts; it is shown again when the page switches to update
                // mode.
                this.ClientScript.RegisterStartupScript(this.GetType(), "SCRIPT_HIDE_DIV", strScript);



            }
            catch (Exception ex)
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(ex.Message, AlertFlags.Danger);
            }
        }
        #endregion

        #region Interface_Save

        /// <summary>
        /// Salva os dados do limite de cota
        /// </summary>
        private void Interface_Save()
        {
            OperationResult result = null;


            // One collection is filled with the header fields and then extended with detail
            // fields. The detail saves therefore receive the header fields as well.
            DataFieldCollection parameters = new DataFieldCollection();

            try
            {


                #region validações

                // Each check shows an alert and returns before anything is written. The checks run
                // in order, so only the first failing one is reported.
                if (ddlApplications.SelectedValue == "0")
                {
                    ((BaseMaster)MasterPage).JavaScriptAlert("Campo Aplicação obrigatório!", AlertFlags.Danger);
                    return;
                }

                if (ddlStartMonths.SelectedValue == "0")
                {
                    ((BaseMaster)MasterPage).JavaScriptAlert("Campo Mês Início obrigatório!", AlertFlags.Danger);
                    return;
                }

                if (ddlEndMonths.SelectedValue == "0")
                {
                    ((BaseMaster)MasterPage).JavaScriptAlert("Campo Mês Fim obrigatório!", AlertFlags.Danger);
                    return;
                }
                // Only an end month earlier than the start month is rejected. For example, start
                // 11 and end 2 fails, while equal months pass. Days are not compared.
                if (Convert.ToInt16(ddlEndMonths.SelectedValue) < Convert.ToInt16(ddlStartMonths.SelectedValue))
                {
                    ((BaseMaster)MasterPage).JavaScriptAlert("Mês início deve ser menor que mês fim!", AlertFlags.Danger);
                    return;
                }
                // At least one of the two periods needs a quota type other than "0"; choosing both
                // is allowed.
                if (Convert.ToInt16(ddlQuotaTypePeriodDaily.SelectedValue) == 0 && Convert.ToInt16(ddlQuotaTypePeriodMontlhy.SelectedValue) == 0)
                {
                    ((BaseMaster)MasterPage).JavaScriptAlert("Selecione o tipo de cota entre Diário e/ou Mensal!", AlertFlags.Danger);
                    return;
                }


                #endregion


                #region Dados da tela

                // The ID is sent only when editing an existing record; on insert it is left out.
                if (!string.IsNullOrEmpty(hidAAURM_ID.Value))
                    parameters.Add(TableDefinitions.QuoteLimitUseTd._AAURM_ID, DataObjects.Extensions.DBToDecimal(hidAAURM_ID.Value));


                int app_id = Convert.ToInt32(ddlApplications.SelectedValue);
                // ISS_ID is taken from the application item's display text, using the part before
                // the first "|". For example, a text of "7|Portal" gives 7. Text that does not
                // start with a number throws, and the catch shows the message.
                int iss_id = Convert.ToInt32(Regex.Split(ddlApplications.SelectedItem.Text, @"\|")[0]);

                    parameters.Add(TableDefinitions.QuoteLimitUseTd._ISS_ID, iss_id);
                    parameters.Add(TableDefinitions.QuoteLimitUseTd._APP_ID, app_id);
                    parameters.Add(TableDefinitions.QuoteLimitUseTd._AAURM_MMSTART, ddlStartMonths.SelectedValue);
                    parameters.Add(TableDefinitions.QuoteLimitUseTd._AAURM_MMEND, ddlEndMonths.SelectedValue);
                    parameters.Add(TableDefinitions.QuoteLimitUseTd._AAURM_DDSTART, ddlStartDate.SelectedValue);
                    parameters.Add(TableDefinitions.QuoteLimitUseTd._AAURM_DDEND, ddlEndDate.SelectedValue);
                    parameters.Add(TableDefinitions.QuoteLimitUseTd._AAURM_STATUS, ddlStatus.SelectedValue);
                    // The registering user is always the fixed text "SYSTEM".
                    parameters.Add(TableDefinitions.QuoteLimitUseTd._AAURM_REGUSER, "SYSTEM");


                    #endregion

                    #region Chamada da camada de negócios

                // The header is saved first. Detail rows are written only if this call succeeds.
                result = QuoteLimitUse.Save(parameters, LocalInstance.ConnectionInfo);

                if (result.IsValid)
                {


                    // On insert, the new key returned by Save is added so the detail rows refer to
                    // the header just created. On update, the ID is already in the collection from
                    // the earlier step.
                    if (string.IsNullOrEmpty(hidAAURM_ID.Value))
                        parameters.Add(TableDefinitions.QuoteLimitUseTd._AAURM_ID, Convert.ToInt32(result.ReturnObject));

                    parameters.Add(TableDefinitions.QuoteLimitUseTd._AAURD_STATUS, ddlStatus.SelectedValue);
                    parameters.Add(TableDefinitions.QuoteLimitUseTd._AAURD_REGUSER, "SYSTEM");
                    

                    // The daily detail is saved with PUT_ID 1 and the daily quota code. If it
                    // fails, an alert is shown and the monthly detail is not attempted, but the
                    // header stays saved.
                    if (Convert.ToInt32(ddlQuotaTypePeriodDaily.SelectedValue) != 0)
                    {
                        OperationResult result2 = null;
                        parameters.Add(TableDefinitions.QuoteLimitUseTd._PUT_ID, 1);
                        parameters.Add(TableDefinitions.QuoteLimitUseTd._UQT_CODE, ddlQuotaTypePeriodDaily.SelectedValue);

                        result2 = QuoteLimitUse.SaveDetails(parameters, LocalInstance.ConnectionInfo);
                        if (!result2.IsValid)
                        {
                            ((BaseMaster)MasterPage).JavaScriptAlert(result2.GetErrorMessages(), AlertFlags.Danger);
                            return;
                        }

                    }
                    if (Convert.ToInt32(ddlQuotaTypePeriodMontlhy.SelectedValue) != 0)
                    {
                        OperationResult result2 = null;
                        try
                        {
                            // Removes the daily detail keys so they can be added again with
                            // monthly values. Any exception from Remove is ignored, so the monthly
                            // save goes ahead whether or not the daily branch added these keys.
                            parameters.Remove(TableDefinitions.QuoteLimitUseTd._PUT_ID);
                            parameters.Remove(TableDefinitions.QuoteLimitUseTd._UQT_CODE);
                        }
                        catch { }

                        // The monthly detail uses PUT_ID 4 together with the monthly quota code;
                        // all other fields in the collection are the same as for the daily save.
                        parameters.Add(TableDefinitions.QuoteLimitUseTd._PUT_ID, 4);
                        parameters.Add(TableDefinitions.QuoteLimitUseTd._UQT_CODE, ddlQuotaTypePeriodMontlhy.SelectedValue);
                        
                        result2 = QuoteLimitUse.SaveDetails(parameters, LocalInstance.ConnectionInfo);
                        if (!result2.IsValid)
                        {
                            ((BaseMaster)MasterPage).JavaScriptAlert(result2.GetErrorMessages(), AlertFlags.Danger);
                            return;
                        }
                    }
                    // Editing ends with a success alert and a redirect back to the list page. An
                    // insert shows its own success message instead.
                    if (!string.IsNullOrEmpty(hidAAURM_ID.Value))
                    {
                        ((BaseMaster)MasterPage).JavaScriptAlert(GetLocalResourceObject("UPDATE_SUCCESS").ToString(), AlertFlags.Success);
                        Interface_btnBack();
                    }
                    else
                        ((BaseMaster)MasterPage).JavaScriptAlert(GetLocalResourceObject("INSERT_SUCCESS").ToString(), AlertFlags.Success);



                    // The hidden field takes the key returned by Save, and PrepareToUpdate reloads
                    // the record. A newly inserted record therefore stays on screen in edit mode,
                    // with the tabs shown and the status enabled.
                    hidAAURM_ID.Value = result.ReturnObject.ToString();

                    // Atualiza info do registro
                    PrepareToUpdate();
                }
                else
                {
                    ((BaseMaster)MasterPage).JavaScriptAlert(result.GetErrorMessages(), AlertFlags.Danger);
                }

                #endregion
            }
            catch (Exception ex)
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(ex.Message, AlertFlags.Danger);
            }
        }

        #endregion

        #region Interface_btnBack

        /// <summary>
        /// Volta para a tela de lista de limites de cota
        /// </summary>
        private void Interface_btnBack()
        {
            try
            {
                // Goes to the list page; any exception raised here is shown as an alert.
                Response.Redirect("QuoteLimitUseList.aspx");
            }
            catch (Exception ex)
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(ex.Message, AlertFlags.Danger);
            }
        }
        #endregion

        protected void ddlStartMonths_SelectedIndexChanged(object sender, EventArgs e)
        {

            try
            {
                this.ddlStartDate.Items.Clear();

                DropDownList ddl = (DropDownList)sender;
                // The current year and the selected index, used as the month number, set the day
                // count. For example, index 2 gives 28 or 29 days depending on the year. The
                // placeholder at index 0 makes DaysInMonth throw, and the catch leaves the day
                // list empty and disabled.
                int days = DateTime.DaysInMonth(DateTime.Now.Year, ddl.SelectedIndex);
                // Days are added as items "1" through the day count, with the same text and value.
                // PrepareToUpdate and Interface_Save both use those values directly.
                for (int i = 0; i < days; i++)
                    this.ddlStartDate.Items.Add(new ListItem { Text = (i + 1).ToString(), Value = (i + 1).ToString() });

                this.ddlStartDate.Enabled = true;


            }
            catch (Exception)
            {
                this.ddlStartDate.Items.Clear();
                this.ddlStartDate.Enabled = false;
            }
        }

        protected void ddlEndMonths_SelectedIndexChanged(object sender, EventArgs e)
        {

            try
            {
                this.ddlEndDate.Items.Clear();

                DropDownList ddl = (DropDownList)sender;
                // Same calculation as for the start month, using the end month's index and the
                // current year.
                int days = DateTime.DaysInMonth(DateTime.Now.Year, ddl.SelectedIndex);
                for (int i = 0; i < days; i++)
                    this.ddlEndDate.Items.Add(new ListItem { Text = (i + 1).ToString(), Value = (i + 1).ToString() });

                this.ddlEndDate.Enabled = true;


            }
            catch (Exception)
            {
                // The day list was already cleared before DaysInMonth threw, so disabling it is
                // enough to leave it empty and unusable.
                this.ddlEndDate.Enabled = false;
            }
        }

        #endregion

        #region PopulateSource

        public void PopulateSource(Data.Paging paging)
        {
            
        }

        #endregion

    }
}
