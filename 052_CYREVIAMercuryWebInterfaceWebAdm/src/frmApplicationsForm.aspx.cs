/*
 * Drives an admin form that creates or edits one application record together with its linked
 * validator conditions, validator actions, validator states, transport providers, line exceptions,
 * incompatible applications and a single external sale rule. On the first request
 * Interface_LoadPage fills every combo and list, then calls PrepareToUpdate when both APP and ISS
 * are in the query string, and otherwise calls PrepareToInsert. The chosen ids of each
 * multi-select list travel in hidden fields as ';'-separated text. Interface_SaveRegister reads
 * the controls and those hidden fields, builds one DataFieldCollection per table row and hands
 * them all to a single Save call. Update mode is signalled only by the disabled issuer and
 * application controls.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using CYREVIA.Mercury.DataObjects;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class frmApplicationsForm : BaseSeltefenPage, System.Web.SessionState.IRequiresSessionState
    {
        #region Properties

        /// <summary>
        /// Exposes the current request's profile cast to DefaultProfile; the cast throws if the
        /// configured profile object is of another class.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile
        {
            get { return (System.Web.Profile.DefaultProfile)Context.Profile; }
        }
        /// <summary>
        /// Returns the HttpApplication instance handling the current request, read from Context on
        /// each access.
        /// </summary>
        protected HttpApplication ApplicationInstance
        {
            get { return Context.ApplicationInstance; }
        }

        #endregion

        #region Events

        /// <summary>
        /// Inicialização da página 
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // All page setup lives in Interface_LoadPage, which runs on every request, postbacks
            // included, and decides for itself which steps happen only on the first request.
            this.Interface_LoadPage();
        }
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // Every collection is built from the posted controls and hidden fields in one pass;
            // Interface_SaveRegister also decides between insert and update.
            this.Interface_SaveRegister();
        }
        protected void ddlFunction_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // The section combo is enabled only for the function ids 40 to 44 listed here.
                // PrepareToUpdate repeats the same five-value test when it reloads a record, so
                // both lists must change together.
                if (this.ddlFunction.SelectedValue == "40" ||
                    this.ddlFunction.SelectedValue == "41" ||
                    this.ddlFunction.SelectedValue == "42" ||
                    this.ddlFunction.SelectedValue == "43" ||
                    this.ddlFunction.SelectedValue == "44")
                {
                    this.ddlSection.Enabled = true;
                }
                else
                {
                    this.ddlSection.Enabled = false;
                }
                // This runs after the enable decision, so switching to any other function also
                // wipes the section choice and its shown description; otherwise a stale section
                // could stay selected while the combo is disabled.
                if (!this.ddlSection.Enabled)
                {
                    // Assigning null to SelectedValue clears the selection rather than looking for
                    // an item with that value.
                    this.ddlSection.SelectedValue = null;
                    this.txtSectionFunction.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                // A failure here is only reported to the user as a script alert, and the page goes
                // on rendering.
                this.MasterPage.JavaScriptAlert(ex.Message);
            }
        }
        protected void ddlSection_SelectedIndexChanged(object sender, EventArgs e)
        {
            var filters = new DataFieldCollection();
            var res = new OperationResult();
            try
            {
                // The description box is cleared first, so choosing the placeholder "-1", or a
                // failed lookup, leaves it empty instead of showing the previous section's text.
                this.txtSectionFunction.Text = string.Empty;
                if (this.ddlSection.SelectedValue != "-1")
                {
                    // Filters the section query by the chosen section id, so the result should
                    // hold that single section; the returned table also carries the
                    // section-function long description column read below.
                    filters.Add(TableDefinitions.ApplicationSectionTd._AS_ID, this.ddlSection.SelectedValue);
                    res = WebAdminExternalInterfaces.Applications.GetAppSections(LocalInstance.ConnectionInfo, filters);
                    if (res.IsValid)
                    {
                        // Only the first row is read. If the query returns no rows, Rows[0] throws
                        // and the catch below turns that into an alert.
                        this.txtSectionFunction.Text = ((DataTable)res.ReturnObject).Rows[0][TableDefinitions.ApplicationSectionFunctionTd._ASF_LONGDESC.Name].ToString();
                    }
                    else
                    {
                        // A failed lookup leaves the description box empty, because it was cleared
                        // at the start of this handler.
                        this.MasterPage.JavaScriptAlert(res.GetErrorMessages());
                    }
                }
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message);
            }
        }

        #endregion

        #region Interface

        private void Interface_LoadPage()
        {
            try
            {
                //Configura a página
                this.HasMaskedInput = true;
                // These page feature flags and the header are set again on every request, before
                // any first-request-only loading.
                this.HasGrid = true;
                this.HasCalendar = true;
                this.HasValidation = true;
                this.LoadHeader();
                // Copies the ValidatorConditionAllowRechargeId app setting into a hidden field on
                // every request. Interface_SaveRegister reads the same setting straight from
                // configuration, not from this field.
                this.hidVCAllowRechargeId.Value = System.Configuration.ConfigurationManager.AppSettings["ValidatorConditionAllowRechargeId"];
                //Carrega os combos da página
                if (!this.Page.IsPostBack)
                {
                    // Lists and combos are bound only on the first request. On postbacks their
                    // items and the user's selections come back through view state, so rebinding
                    // here would reset what was chosen.
                    this.LoadComboIssuer();
                    this.LoadCheckStatus();
                    this.LoadComboApplicationFunctions();
                    this.LoadComboApplicationSections();
                    this.LoadComboStatisticalUsage();
                    this.LoadComboStatisticalIntegration();
                    this.LoadComboSamAppGroup();
                    this.LoadComboKeyTypes();
                    this.LoadComboPrimaryDisplay();
                    this.LoadComboSecondDisplay();
                    this.LoadComboUseFareRule();
                    this.LoadComboUseFareIntegration();
                    this.LoadListValidatorConditions();
                    this.LoadListValidatorActions();
                    this.LoadListValidatorStates();
                    this.LoadListTransportProviders();
                    this.LoadListLineExceptions();
                    this.LoadListIncompatibleApp();
                    this.LoadComboStartTypeValidity();
                    this.LoadComboCreditAllows();
                    this.LoadComboDiscountType();
                    this.LoadComboAutoReloadPeriod();
                    this.LoadComboTimeGroup();
                    this.LoadComboTravelPeriod();
                    this.LoadComboCreditTransfer();
                    this.LoadComboCreditExtraction();
                    this.LoadComboUpdatatable();
                    this.LoadComboValidateMataurity();
                    //Configura os dados na página
                    if (this.Page.Request.QueryString["APP"] != null && !string.IsNullOrEmpty(this.Page.Request.QueryString["APP"]) &&
                        this.Page.Request.QueryString["ISS"] != null && !string.IsNullOrEmpty(this.Page.Request.QueryString["ISS"]))
                    {
                        // PrepareToUpdate runs only after every combo and list has been filled,
                        // because it selects stored values through SelectedValue, and a value
                        // missing from a list throws. Update mode needs both APP and ISS to be
                        // non-empty; if either is missing, the form opens blank for insert.
                        this.PrepareToUpdate();
                    }
                    else
                    {
                        this.PrepareToInsert();
                    }
                }
                // The update heading is applied outside the first-request block, so it is set
                // again on every postback while both APP and ISS are present in the query string.
                if (this.Page.Request.QueryString["APP"] != null && !string.IsNullOrEmpty(this.Page.Request.QueryString["APP"]) &&
                    this.Page.Request.QueryString["ISS"] != null && !string.IsNullOrEmpty(this.Page.Request.QueryString["ISS"]))
                {
                    this.MasterPage.PageH3 = GetLocalResourceObject("PageH3.Update").ToString();
                }
            }
            catch (Exception ex)
            {
                // Any exception from loading or preparing the form ends up as a single script
                // alert with its message.
                this.MasterPage.JavaScriptAlert(ex.Message);
            }
        }
        private void Interface_SaveRegister()
        {
            // isInsert starts true and turns false only when both key controls are disabled, which
            // PrepareToUpdate does.
            bool isInsert = true;
            // sendSaldo is raised while the validator conditions are read, and it later decides
            // whether the auto-reload quantity is mandatory, so the conditions block must stay
            // ahead of the sale-rule block.
            var sendSaldo = false;
            // res starts as an empty OperationResult and gathers validation errors before the
            // save; Save is only called while res is still valid.
            var res = new OperationResult();
            // datG holds the application columns and datEASR the single sale rule. Each list holds
            // one collection per selected linked item, built fresh inside its loop.
            var datG = new DataFieldCollection();
            var datEASR = new DataFieldCollection();
            var datAVC = new DataFieldCollection();
            var datAVA = new DataFieldCollection();
            var datVSA = new DataFieldCollection();
            var datTPA = new DataFieldCollection();
            var datALM = new DataFieldCollection();
            var listVC = new List<DataFieldCollection>();
            var listVA = new List<DataFieldCollection>();
            var listVSA = new List<DataFieldCollection>();
            var listTPA = new List<DataFieldCollection>();
            var listALM = new List<DataFieldCollection>();
            var listEasrs = new List<DataFieldCollection>();


            try
            {
                // Enabled is kept in view state, so the disabled state set by PrepareToUpdate on
                // the first request still holds on the save postback and marks update mode. A form
                // where only one of the two controls is disabled is treated as an insert.
                if (this.txtApp.Enabled == false && this.ddlIssuer.Enabled == false)
                {
                    //Modo "modificar"
                    isInsert = false;
                }
                else
                {
                    //Modo "incluir"
                    isInsert = true;
                }
                // The "-1" placeholder in the issuer combo means nothing was chosen; in that case
                // neither the key nor its _ORIG copy is sent.
                if (this.ddlIssuer.SelectedValue != "-1")
                {
                    datG.Add(TableDefinitions.ApplicationTd._ISS_ID, this.ddlIssuer.SelectedValue);
                }
                // The _ORIG columns get the same issuer and application values as the key columns.
                // Both controls are locked in update mode, so from this page the pairs always
                // match.
                if (this.ddlIssuer.SelectedValue != "-1")
                {
                    datG.Add(TableDefinitions.ApplicationTd._ISS_ID_ORIG, this.ddlIssuer.SelectedValue);
                }
                // An empty application box leaves out both _APP_ID and _APP_ID_ORIG.
                if (!string.IsNullOrEmpty(this.txtApp.Text))
                {
                    datG.Add(TableDefinitions.ApplicationTd._APP_ID, this.txtApp.Text);
                }
                if (!string.IsNullOrEmpty(this.txtApp.Text))
                {
                    datG.Add(TableDefinitions.ApplicationTd._APP_ID_ORIG, this.txtApp.Text);
                }
                if (!string.IsNullOrEmpty(this.txtDescShort.Text))
                {
                    datG.Add(TableDefinitions.ApplicationTd._APP_DESCSHORT, this.txtDescShort.Text);
                }
                if (!string.IsNullOrEmpty(this.txtDescLong.Text))
                {
                    datG.Add(TableDefinitions.ApplicationTd._APP_DESCLONG, this.txtDescLong.Text);
                }
                if (!string.IsNullOrEmpty(this.txtPriority.Text))
                {
                    datG.Add(TableDefinitions.ApplicationTd._APP_PRIORITY, this.txtPriority.Text);
                }
                if (this.ddlFunction.SelectedValue != "-1")
                {
                    datG.Add(TableDefinitions.ApplicationTd._AF_ID, this.ddlFunction.SelectedValue);
                }
                // The section id is sent only when the hidden field, which PrepareToUpdate fills
                // with the stored section for functions 40 to 44, is non-empty and not "-1". The
                // value written comes from the section combo's own selection, not from the hidden
                // field.
                if (this.hidVlDdlSectionSel.Value != "-1" && 
                    !string.IsNullOrEmpty(this.hidVlDdlSectionSel.Value))
                {
                    datG.Add(TableDefinitions.ApplicationTd._AS_ID, this.ddlSection.SelectedValue);
                }
                if (this.ddlStatisticalUsage.SelectedValue != "-1")
                {
                    datG.Add(TableDefinitions.ApplicationTd._SF_ID, this.ddlStatisticalUsage.SelectedValue);
                }
                if (this.ddlStatisticalIntegr.SelectedValue != "-1")
                {
                    datG.Add(TableDefinitions.ApplicationTd._SF_ID_INTEGRATION, this.ddlStatisticalIntegr.SelectedValue);
                }
                if (this.ddlSamAppGroup.SelectedValue != "-1")
                {
                    datG.Add(TableDefinitions.ApplicationTd._SAG_ID, this.ddlSamAppGroup.SelectedValue);
                }
                if (this.ddlValidateMaturity.SelectedValue != "-1")
                {
                    datG.Add(TableDefinitions.ApplicationTd._APP_CHECKVALDATE, this.ddlValidateMaturity.SelectedValue);
                }

                // Status, registration date and user are always added. The date is the web
                // server's local time, and the user is the session user's TruncName.
                datG.Add(TableDefinitions.ApplicationTd._APP_STATUS, this.rblStatus.SelectedValue);
                datG.Add(TableDefinitions.ApplicationTd._APP_REGDATE, DateTime.Now);
                datG.Add(TableDefinitions.ApplicationTd._APP_REGUSER, this.SessionUser.TruncName);

                if (this.ddlKeyType.SelectedValue != "-1")
                {
                    datG.Add(TableDefinitions.ApplicationTd._KT_CODE, this.ddlKeyType.SelectedValue);
                }
                // Key bitmask and level boxes go through as raw text, with no numeric check on
                // this page.
                if (!string.IsNullOrEmpty(this.txtLevelMaskA.Text))
                {
                    datG.Add(TableDefinitions.ApplicationTd._APP_KEYBITMASKA, this.txtLevelMaskA.Text);
                }

                if (!string.IsNullOrEmpty(this.txtLevelKeyA.Text))
                {
                    datG.Add(TableDefinitions.ApplicationTd._APP_KEYLEVELA, this.txtLevelKeyA.Text);
                }

                if (!string.IsNullOrEmpty(this.txtLevelMaskB.Text))
                {
                    datG.Add(TableDefinitions.ApplicationTd._APP_KEYBITMASKB, this.txtLevelMaskB.Text);
                }

                if (!string.IsNullOrEmpty(this.txtLevelKeyB.Text))
                {
                    datG.Add(TableDefinitions.ApplicationTd._APP_KEYLEVELB, this.txtLevelKeyB.Text);
                }

                if (this.ddlPrimaryDisplay.SelectedValue != "-1")
                {
                    datG.Add(TableDefinitions.ApplicationTd._VDM_CODE, this.ddlPrimaryDisplay.SelectedValue);
                }
                if (this.ddlSecondDisplay.SelectedValue != "-1")
                {
                    datG.Add(TableDefinitions.ApplicationTd._APP_DISPID2, this.ddlSecondDisplay.SelectedValue);
                }
                // Passback times are optional and are left out when blank.
                if (!string.IsNullOrEmpty(this.txtPassbackTime1.Text))
                {
                    datG.Add(TableDefinitions.ApplicationTd._APP_PBTIME1, this.txtPassbackTime1.Text);
                }
                if (!string.IsNullOrEmpty(this.txtPassbackTime2.Text))
                {
                    datG.Add(TableDefinitions.ApplicationTd._APP_PBTIME2, this.txtPassbackTime2.Text);
                }
                    // Transfer time and quantity are always sent as decimals, even when the boxes
                    // are blank, unlike the optional fields around them. PrepareToInsert seeds
                    // both boxes with "0".
                    datG.Add(TableDefinitions.ApplicationTd._APP_TRANSFERTIME, DataObjects.Extensions.DBToDecimal(this.txtIntegrationTime.Text));
                    datG.Add(TableDefinitions.ApplicationTd._APP_TRANSFERQTY, DataObjects.Extensions.DBToDecimal(this.txtIntegrationQty.Text));
                if (!string.IsNullOrEmpty(this.txtMaxValue.Text))
                {

                    datG.Add(TableDefinitions.ApplicationTd._APP_MAXVALUE, this.txtMaxValue.Text);
                }
                // The fare rule column stores usage and integration as one sum. Usage contributes
                // 16, 32 or 64, or 0 when nothing is chosen, and integration adds 1, 2 or 4. For
                // example, usage "32" is added here, then the next step stores 32 + 2 = 34 for
                // integration "2"; with no usage, 0 + 4 = 4.
                if (this.ddlUseFareRule.SelectedValue != "-1")
                {
                    datG.Add(TableDefinitions.ApplicationTd._APP_FARERULE, this.ddlUseFareRule.SelectedValue);
                }
                else
                {
                    datG.Add(TableDefinitions.ApplicationTd._APP_FARERULE, 0);
                }
                // This relies on the usage branch above having always put a value in
                // _APP_FARERULE, so the indexer read here finds the column. PrepareToUpdate splits
                // the sum back by range.
                if (this.ddlIntegFareRule.SelectedValue != "-1")
                {
                    datG[TableDefinitions.ApplicationTd._APP_FARERULE] = DataObjects.Extensions.DBToDecimal(datG[TableDefinitions.ApplicationTd._APP_FARERULE]) + DataObjects.Extensions.DBToDecimal(this.ddlIntegFareRule.SelectedValue);
                }
                // The grace period is sent only when typed; it is separate from the combined fare
                // rule value.
                if (!string.IsNullOrEmpty(this.txtFareRulePeriod.Text))
                {
                    datG.Add(TableDefinitions.ApplicationTd._APP_FAREGRACEPERIOD, this.txtFareRulePeriod.Text);
                }
                    // Negative value limit and auto-reload value follow the same always-sent
                    // pattern as the transfer fields; PrepareToInsert starts both boxes at "0".
                    datG.Add(TableDefinitions.ApplicationTd._APP_NEGATIVEVALUELIMIT, DataObjects.Extensions.DBToDecimal(this.txtNegativeValueLimit.Text));
                    datG.Add(TableDefinitions.ApplicationTd._APP_AUTORELOADVALUE, DataObjects.Extensions.DBToDecimal(this.txtAutoReloadValue.Text));
                // The updatable combo offers only "0" and "1", so in practice its value is always
                // sent.
                if (this.ddlUpDataTable.SelectedValue != "-1")
                {
                    datG.Add(TableDefinitions.ApplicationTd._APP_UPDATEABLE, this.ddlUpDataTable.SelectedValue);
                }
                // Validity and expiry fields are raw text and are left out when blank.
                if (!string.IsNullOrEmpty(this.txtValQtyDay.Text))
                {
                    datG.Add(TableDefinitions.ApplicationTd._APP_VALQTYDAY, this.txtValQtyDay.Text);
                }
                if (!string.IsNullOrEmpty(this.txtExpQtyDays.Text))
                {
                    datG.Add(TableDefinitions.ApplicationTd._APP_EXPQTYDAYS, this.txtExpQtyDays.Text);
                }
                if (!string.IsNullOrEmpty(this.txtExpDataBase.Text))
                {
                    datG.Add(TableDefinitions.ApplicationTd._APP_EXPDATEBASE, this.txtExpDataBase.Text);
                }
                if (!string.IsNullOrEmpty(this.txtExpQtyWarning.Text))
                {
                    datG.Add(TableDefinitions.ApplicationTd._APP_EXPQTYWARNING, this.txtExpQtyWarning.Text);
                }
                if (!string.IsNullOrEmpty(this.txtExpWarnDisplayID.Text))
                {
                    datG.Add(TableDefinitions.ApplicationTd._APP_EXPWARNDISPLAYID, this.txtExpWarnDisplayID.Text);
                }
                if (!string.IsNullOrEmpty(this.txtExpDisplayID.Text))
                {
                    datG.Add(TableDefinitions.ApplicationTd._APP_EXPDISPLAYID, this.txtExpDisplayID.Text);
                }

                //Value conditions
                if (!string.IsNullOrEmpty(this.hidListValCondSel.Value))
                {
                    // The issuer and application keys default to 0 when the issuer is the "-1"
                    // placeholder or the application box is empty, and every linked row built in
                    // this block carries these same two keys.
                    decimal isDec = 0;
                    decimal asDec = 0;
                    if (this.ddlIssuer.SelectedValue != "-1")
                    {
                        isDec = DataObjects.Extensions.DBToDecimal(this.ddlIssuer.SelectedValue);
                    }
                    if (!string.IsNullOrEmpty(this.txtApp.Text))
                    {
                        asDec = DataObjects.Extensions.DBToDecimal(this.txtApp.Text);
                    }
                    // The recharge condition id is read from configuration as a string and
                    // compared with each posted segment by plain string equality, so "05" would
                    // not match "5". When the setting is absent the value is null, no segment
                    // matches, and sendSaldo stays false.
                    string idRecharge = System.Configuration.ConfigurationManager.AppSettings["ValidatorConditionAllowRechargeId"];
                    // The hidden field holds ids separated by ';'. For example, "3;7;12" gives
                    // three condition rows. Each segment, including an empty one from a stray
                    // separator, is converted with DBToDecimal.
                    if (this.hidListValCondSel.Value.Split(';').Length > 0)
                    {
                        foreach (var item in this.hidListValCondSel.Value.Split(';'))
                        {
                            // A new collection is needed for each item. Reusing one instance would
                            // make every list entry point to the same object, and the last id
                            // would win.
                            datAVC = new DataFieldCollection();
                            datAVC.Add(TableDefinitions.ApplicationXValidatorConditionsTd._APP_ID, asDec);
                            datAVC.Add(TableDefinitions.ApplicationXValidatorConditionsTd._ISS_ID, isDec);
                            datAVC.Add(TableDefinitions.ApplicationXValidatorConditionsTd._VC_ID, DataObjects.Extensions.DBToDecimal(item));
                            listVC.Add(datAVC);

                            //Regra para incluir a validação de caragar saldo
                            if (idRecharge == item)
                            {
                                // One matching segment is enough to raise the flag, and later
                                // segments cannot clear it.
                                sendSaldo = true;
                            }
                        }
                    }
                    else
                    {
                        // Builds a single row from the whole field value, with the same columns as
                        // the loop above.
                        datAVC = new DataFieldCollection();
                        datAVC.Add(TableDefinitions.ApplicationXValidatorConditionsTd._APP_ID, asDec);
                        datAVC.Add(TableDefinitions.ApplicationXValidatorConditionsTd._ISS_ID, isDec);
                        datAVC.Add(TableDefinitions.ApplicationXValidatorConditionsTd._VC_ID, DataObjects.Extensions.DBToDecimal(this.hidListValCondSel.Value));
                        listVC.Add(datAVC);

                        //Regra para incluir a validação de caragar saldo
                        if (idRecharge == this.hidListValCondSel.Value)
                        {
                            sendSaldo = true;
                        }
                    }

                }

                //Validators actions
                if (!string.IsNullOrEmpty(this.hidListValActionSel.Value))
                {
                    // Same key defaults as the conditions block: 0 for a missing issuer or
                    // application.
                    decimal isDec = 0;
                    decimal asDec = 0;
                    if (this.ddlIssuer.SelectedValue != "-1")
                    {
                        isDec = DataObjects.Extensions.DBToDecimal(this.ddlIssuer.SelectedValue);
                    }
                    if (!string.IsNullOrEmpty(this.txtApp.Text))
                    {
                        asDec = DataObjects.Extensions.DBToDecimal(this.txtApp.Text);
                    }
                    // The actions use the same ';' split, with one row per action id. Action rows
                    // carry no status, date or user columns.
                    if (this.hidListValActionSel.Value.Split(';').Length > 0)
                    {
                        foreach (var item in this.hidListValActionSel.Value.Split(';'))
                        {
                            datAVA = new DataFieldCollection();
                            datAVA.Add(TableDefinitions.ApplicationXValidatorActionTd._APP_ID, asDec);
                            datAVA.Add(TableDefinitions.ApplicationXValidatorActionTd._ISS_ID, isDec);
                            datAVA.Add(TableDefinitions.ApplicationXValidatorActionTd._VA_ID, DataObjects.Extensions.DBToDecimal(item));
                            listVA.Add(datAVA);
                        }
                    }
                    else
                    {
                        datAVA = new DataFieldCollection();
                        datAVA.Add(TableDefinitions.ApplicationXValidatorActionTd._APP_ID, asDec);
                        datAVA.Add(TableDefinitions.ApplicationXValidatorActionTd._ISS_ID, isDec);
                        datAVA.Add(TableDefinitions.ApplicationXValidatorActionTd._VA_ID, DataObjects.Extensions.DBToDecimal(this.hidListValActionSel.Value));
                        listVA.Add(datAVA);
                    }
                }

                //Validators states
                if (!string.IsNullOrEmpty(this.hidListValStatesSel.Value))
                {
                    decimal isDec = 0;
                    decimal asDec = 0;
                    if (this.ddlIssuer.SelectedValue != "-1")
                    {
                        isDec = DataObjects.Extensions.DBToDecimal(this.ddlIssuer.SelectedValue);
                    }
                    if (!string.IsNullOrEmpty(this.txtApp.Text))
                    {
                        asDec = DataObjects.Extensions.DBToDecimal(this.txtApp.Text);
                    }
                    // Each validator state row records Active status, the current time and the
                    // session user, in addition to the keys and the state id.
                    if (this.hidListValStatesSel.Value.Split(';').Length > 0)
                    {
                        foreach (var item in this.hidListValStatesSel.Value.Split(';'))
                        {
                            datVSA = new DataFieldCollection();
                            datVSA.Add(TableDefinitions.ValidatorStatesXAppsTd._APP_ID, asDec);
                            datVSA.Add(TableDefinitions.ValidatorStatesXAppsTd._ISS_ID, isDec);
                            datVSA.Add(TableDefinitions.ValidatorStatesXAppsTd._VS_ID, DataObjects.Extensions.DBToDecimal(item));
                            // RegStatus.Active is passed here as the enum value, whereas the sale
                            // rule and incompatible-app rows pass its name string.
                            datVSA.Add(TableDefinitions.ValidatorStatesXAppsTd._VSAPP_STATUS, RegStatus.Active);
                            datVSA.Add(TableDefinitions.ValidatorStatesXAppsTd._VSAPP_REGDATE, DateTime.Now);
                            datVSA.Add(TableDefinitions.ValidatorStatesXAppsTd._VSAPP_REGUSER, this.SessionUser.TruncName);
                            listVSA.Add(datVSA);
                        }
                    }
                    else
                    {
                        datVSA = new DataFieldCollection();
                        datVSA.Add(TableDefinitions.ValidatorStatesXAppsTd._APP_ID, asDec);
                        datVSA.Add(TableDefinitions.ValidatorStatesXAppsTd._ISS_ID, isDec);
                        datVSA.Add(TableDefinitions.ValidatorStatesXAppsTd._VS_ID, DataObjects.Extensions.DBToDecimal(this.hidListValStatesSel.Value));
                        datVSA.Add(TableDefinitions.ValidatorStatesXAppsTd._VSAPP_STATUS, RegStatus.Active);
                        datVSA.Add(TableDefinitions.ValidatorStatesXAppsTd._VSAPP_REGDATE, DateTime.Now);
                        datVSA.Add(TableDefinitions.ValidatorStatesXAppsTd._VSAPP_REGUSER, this.SessionUser.TruncName);
                        listVSA.Add(datVSA);
                    }
                }

                //Transport providers
                if (!string.IsNullOrEmpty(this.hidListTranspProvidersSel.Value))
                {
                    decimal isDec = 0;
                    decimal asDec = 0;
                    if (this.ddlIssuer.SelectedValue != "-1")
                    {
                        isDec = DataObjects.Extensions.DBToDecimal(this.ddlIssuer.SelectedValue);
                    }
                    if (!string.IsNullOrEmpty(this.txtApp.Text))
                    {
                        asDec = DataObjects.Extensions.DBToDecimal(this.txtApp.Text);
                    }
                    // Provider rows follow the state rows' pattern, with status, date and user
                    // added to each.
                    if (this.hidListTranspProvidersSel.Value.Split(';').Length > 0)
                    {
                        foreach (var item in this.hidListTranspProvidersSel.Value.Split(';'))
                        {
                            datTPA = new DataFieldCollection();
                            datTPA.Add(TableDefinitions.TransportProvidersXAppsTd._APP_ID, asDec);
                            datTPA.Add(TableDefinitions.TransportProvidersXAppsTd._ISS_ID, isDec);
                            datTPA.Add(TableDefinitions.TransportProvidersXAppsTd._TP_ID, DataObjects.Extensions.DBToDecimal(item));
                            datTPA.Add(TableDefinitions.TransportProvidersXAppsTd._TPAPP_STATUS, RegStatus.Active);
                            datTPA.Add(TableDefinitions.TransportProvidersXAppsTd._TPAPP_REGDATE, DateTime.Now);
                            datTPA.Add(TableDefinitions.TransportProvidersXAppsTd._TPAPP_REGUSER, this.SessionUser.TruncName);
                            // Rows built in this loop set the grace period column explicitly to
                            // DBNull; the single-row branch below does not add that column.
                            datTPA.Add(TableDefinitions.TransportProvidersXAppsTd._TPAPP_FAREGRACEPERIOD, DBNull.Value);
                            listTPA.Add(datTPA);
                        }
                    }
                    else
                    {
                        datTPA = new DataFieldCollection();
                        datTPA.Add(TableDefinitions.TransportProvidersXAppsTd._APP_ID, asDec);
                        datTPA.Add(TableDefinitions.TransportProvidersXAppsTd._ISS_ID, isDec);
                        datTPA.Add(TableDefinitions.TransportProvidersXAppsTd._TP_ID, DataObjects.Extensions.DBToDecimal(this.hidListTranspProvidersSel.Value));
                        datTPA.Add(TableDefinitions.TransportProvidersXAppsTd._TPAPP_STATUS, RegStatus.Active);
                        datTPA.Add(TableDefinitions.TransportProvidersXAppsTd._TPAPP_REGDATE, DateTime.Now);
                        datTPA.Add(TableDefinitions.TransportProvidersXAppsTd._TPAPP_REGUSER, this.SessionUser.TruncName);
                        listTPA.Add(datTPA);
                    }
                }

                //Line exceptions
                if (!string.IsNullOrEmpty(this.hidListLineExceptionsSel.Value))
                {
                    decimal isDec = 0;
                    decimal asDec = 0;
                    if (this.ddlIssuer.SelectedValue != "-1")
                    {
                        isDec = DataObjects.Extensions.DBToDecimal(this.ddlIssuer.SelectedValue);
                    }
                    if (!string.IsNullOrEmpty(this.txtApp.Text))
                    {
                        asDec = DataObjects.Extensions.DBToDecimal(this.txtApp.Text);
                    }
                    // Line exception rows carry the keys, the line id, the date and the user, but
                    // no status column.
                    if (this.hidListLineExceptionsSel.Value.Split(';').Length > 0)
                    {
                        foreach (var item in this.hidListLineExceptionsSel.Value.Split(';'))
                        {
                            datALM = new DataFieldCollection();
                            datALM.Add(TableDefinitions.ApplicationsXLineMTTd._APP_ID, asDec);
                            datALM.Add(TableDefinitions.ApplicationsXLineMTTd._ISS_ID, isDec);
                            datALM.Add(TableDefinitions.ApplicationsXLineMTTd._LM_ID, DataObjects.Extensions.DBToDecimal(item));
                            datALM.Add(TableDefinitions.ApplicationsXLineMTTd._APPLM_REGDATE, DateTime.Now);
                            datALM.Add(TableDefinitions.ApplicationsXLineMTTd._APPLM_REGUSER, this.SessionUser.TruncName);
                            listALM.Add(datALM);
                        }
                    }
                    else
                    {
                        datALM = new DataFieldCollection();
                        datALM.Add(TableDefinitions.ApplicationsXLineMTTd._APP_ID, asDec);
                        datALM.Add(TableDefinitions.ApplicationsXLineMTTd._ISS_ID, isDec);
                        datALM.Add(TableDefinitions.ApplicationsXLineMTTd._LM_ID, DataObjects.Extensions.DBToDecimal(this.hidListLineExceptionsSel.Value));
                        datALM.Add(TableDefinitions.ApplicationsXLineMTTd._APPLM_REGDATE, DateTime.Now);
                        datALM.Add(TableDefinitions.ApplicationsXLineMTTd._APPLM_REGUSER, this.SessionUser.TruncName);
                        listALM.Add(datALM);
                    }
                }

                //Sales rules
                if (!string.IsNullOrEmpty(this.hidIdExtAppSaleRule.Value))
                {
                    // The sale rule id is present only when PrepareToUpdate found an existing
                    // rule. An empty field leaves it out, so the rule goes to Save without an id.
                    datEASR.Add(TableDefinitions.ExternalAppSaleRuleTd._EASR_ID, this.hidIdExtAppSaleRule.Value);
                }
                // The sale rule repeats the issuer and application keys as the raw control
                // strings, unlike the linked rows, which use decimals that default to 0.
                if (this.ddlIssuer.SelectedValue != "-1")
                {
                    datEASR.Add(TableDefinitions.ExternalAppSaleRuleTd._ISS_ID, this.ddlIssuer.SelectedValue);
                }
                if (!string.IsNullOrEmpty(this.txtApp.Text))
                {
                    datEASR.Add(TableDefinitions.ExternalAppSaleRuleTd._APP_ID, this.txtApp.Text);
                }
                // Date boxes are sent as raw text with no parsing on this page; PrepareToUpdate
                // writes stored dates back using the configured DateTimeOutPut mask.
                if (!string.IsNullOrEmpty(this.txtValStartDate.Text))
                {
                    datEASR.Add(TableDefinitions.ExternalAppSaleRuleTd._EASR_VALSTARTDATE, this.txtValStartDate.Text);
                }
                if (!string.IsNullOrEmpty(this.txtValEndDate.Text))
                {
                    datEASR.Add(TableDefinitions.ExternalAppSaleRuleTd._EASR_VALENDDATE, this.txtValEndDate.Text);
                }
                if (!string.IsNullOrEmpty(this.txtSalesStartDate.Text))
                {
                    datEASR.Add(TableDefinitions.ExternalAppSaleRuleTd._EASR_SALESTARTDATE, this.txtSalesStartDate.Text);
                }
                if (!string.IsNullOrEmpty(this.txtSalesEndDate.Text))
                {
                    datEASR.Add(TableDefinitions.ExternalAppSaleRuleTd._EASR_SALEENDDATE, this.txtSalesEndDate.Text);
                }
                // Minimum and maximum sell quantities are optional and are sent as typed.
                if (!string.IsNullOrEmpty(this.txtMinSellQty.Text))
                {
                    datEASR.Add(TableDefinitions.ExternalAppSaleRuleTd._EASR_MINSELLQTY, this.txtMinSellQty.Text);
                }
                if (!string.IsNullOrEmpty(this.txtMaxSellQty.Text))
                {
                    datEASR.Add(TableDefinitions.ExternalAppSaleRuleTd._EASR_MAXSELLQTY, this.txtMaxSellQty.Text);
                }
                if (this.ddlStartTypeValidity.SelectedValue != "-1")
                {
                    datEASR.Add(TableDefinitions.ExternalAppSaleRuleTd._EASR_STARTTYPEVALIDITY, this.ddlStartTypeValidity.SelectedValue);
                }
                // Price, future price and future date are each optional and independent; no check
                // here ties the future price to a future date.
                if (!string.IsNullOrEmpty(this.txtPrice.Text))
                {
                    datEASR.Add(TableDefinitions.ExternalAppSaleRuleTd._EASR_PRICE, this.txtPrice.Text);
                }
                if (!string.IsNullOrEmpty(this.txtFuturePrice.Text))
                {
                    datEASR.Add(TableDefinitions.ExternalAppSaleRuleTd._EASR_FUTUREPRICE, this.txtFuturePrice.Text);
                }
                if (!string.IsNullOrEmpty(this.txtFutureDate.Text))
                {
                    datEASR.Add(TableDefinitions.ExternalAppSaleRuleTd._EASR_FUTUREDATE, this.txtFutureDate.Text);
                }
                if (this.ddlCreditAllows.SelectedValue != "-1")
                {
                    datEASR.Add(TableDefinitions.ExternalAppSaleRuleTd._EASR_CREDITALLOWS, this.ddlCreditAllows.SelectedValue);
                }
                // Minimum and maximum credit quantities are tied to the credit-allows combo and
                // are left out whenever it holds "-1"; that combo only offers "0" and "1".
                if (!string.IsNullOrEmpty(this.txtMinCreditQty.Text) && this.ddlCreditAllows.SelectedValue != "-1")
                {
                    datEASR.Add(TableDefinitions.ExternalAppSaleRuleTd._EASR_MINCREDITQTY, this.txtMinCreditQty.Text);
                }
                if (!string.IsNullOrEmpty(this.txtMaxCreditQty.Text) && this.ddlCreditAllows.SelectedValue != "-1")
                {
                    datEASR.Add(TableDefinitions.ExternalAppSaleRuleTd._EASR_MAXCREDITQTY, this.txtMaxCreditQty.Text);
                }
                if (this.ddlDiscount.SelectedValue != "-1")
                {
                    datEASR.Add(TableDefinitions.ExternalAppSaleRuleTd._EASR_DISCOUNT, this.ddlDiscount.SelectedValue);
                }
                // When the recharge condition is among the selected conditions, an auto-reload
                // quantity becomes mandatory. An empty box adds the Required_EASR_AUTORELOADQTY
                // error, which makes res invalid and skips the Save call below. Without that
                // condition the quantity is not sent at all, even if typed.
                if (sendSaldo) //Regra para incluir a validação de caragar saldo
                {
                    if (!string.IsNullOrEmpty(this.txtAutoReloadQty.Text))
                    {
                        datEASR.Add(TableDefinitions.ExternalAppSaleRuleTd._EASR_AUTORELOADQTY, this.txtAutoReloadQty.Text);
                    }
                    else
                    {
                        res.AddErrorMessage("Required_EASR_AUTORELOADQTY");
                    }
                }
                // The auto-reload period and travel period combos use "-1" as their placeholder,
                // which keeps those columns out of the rule.
                if (this.ddlAutoReloadPeriod.SelectedValue != "-1")
                {
                    datEASR.Add(TableDefinitions.ExternalAppSaleRuleTd._EASR_AUTORELOADPERIOD, this.ddlAutoReloadPeriod.SelectedValue);
                }
                if (this.ddlTimeGroup.SelectedValue != "-1")
                {
                    datEASR.Add(TableDefinitions.ExternalAppSaleRuleTd._EASR_TIMEGROUP, this.ddlTimeGroup.SelectedValue);
                }
                if (!string.IsNullOrEmpty(this.txtTravelQty.Text))
                {
                    datEASR.Add(TableDefinitions.ExternalAppSaleRuleTd._EASR_TRAVELQTY, this.txtTravelQty.Text);
                }
                if (this.ddlTravelPeriod.SelectedValue != "-1")
                {
                    datEASR.Add(TableDefinitions.ExternalAppSaleRuleTd._EASR_TRAVELPERIOD, this.ddlTravelPeriod.SelectedValue);
                }
                // Credit transfer and extraction combos only offer "0" and "1", so their values
                // are always sent.
                if (this.dllCreditTransfer.SelectedValue != "-1")
                {
                    datEASR.Add(TableDefinitions.ExternalAppSaleRuleTd._EASR_CREDITTRANSFER, this.dllCreditTransfer.SelectedValue);
                }
                if (this.ddlCreditExtraction.SelectedValue != "-1")
                {
                    datEASR.Add(TableDefinitions.ExternalAppSaleRuleTd._EASR_CREDITEXTRACTION, this.ddlCreditExtraction.SelectedValue);
                }
                // The validate-maturity choice is written both to the application
                // (_APP_CHECKVALDATE) and to the sale rule (_EASR_APPCHECKVALDATE).
                if (this.ddlValidateMaturity.SelectedValue != "-1")
                {
                    datEASR.Add(TableDefinitions.ExternalAppSaleRuleTd._EASR_APPCHECKVALDATE, this.ddlValidateMaturity.SelectedValue);
                }

                // The sale rule is always saved as Active, with the current time and session user,
                // whatever the application status radio says.
                datEASR.Add(TableDefinitions.ExternalAppSaleRuleTd._EASR_STATUS, RegStatus.Active.ToString());
                datEASR.Add(TableDefinitions.ExternalAppSaleRuleTd._EASR_REGDATE, DateTime.Now);
                datEASR.Add(TableDefinitions.ExternalAppSaleRuleTd._EASR_REGUSER, this.SessionUser.TruncName);

                // Incompatible applications come as ';'-separated "issuer|application" pairs, the
                // ID format built by LoadListIncompatibleApp. For "3|120;5|9" two rows are made,
                // with codes[0] as the issuer and codes[1] as the application. A segment without
                // '|' makes codes[1] throw, and the outer catch reports it.
                if (!string.IsNullOrEmpty(this.hidListIncompatibleAppSel.Value))
                {
                    if (this.hidListIncompatibleAppSel.Value.Split(';').Length > 0)
                    {
                        foreach (var item in this.hidListIncompatibleAppSel.Value.Split(';'))
                        {
                            string[] codes = item.Split('|');

                            // The variable datAVA is reused for these rows, but each is a new
                            // collection and goes into listEasrs, not listVA.
                            datAVA = new DataFieldCollection();
                            datAVA.Add(TableDefinitions.ExternalIncompatibleAppTd._EIA_ISS_ID, codes[0]);
                            datAVA.Add(TableDefinitions.ExternalIncompatibleAppTd._EIA_APP_ID, codes[1]);
                            datAVA.Add(TableDefinitions.ExternalIncompatibleAppTd._EIA_STATUS, RegStatus.Active.ToString());
                            datAVA.Add(TableDefinitions.ExternalIncompatibleAppTd._EIA_REGDATE, DateTime.Now);
                            datAVA.Add(TableDefinitions.ExternalIncompatibleAppTd._EIA_REGUSER, this.SessionUser.TruncName);
                            listEasrs.Add(datAVA);
                        }
                    }
                    else
                    {
                        string[] codes = this.hidListIncompatibleAppSel.Value.Split('|');

                        datAVA = new DataFieldCollection();
                        datAVA.Add(TableDefinitions.ExternalIncompatibleAppTd._EIA_ISS_ID, codes[0]);
                        datAVA.Add(TableDefinitions.ExternalIncompatibleAppTd._EIA_APP_ID, codes[1]);
                        datAVA.Add(TableDefinitions.ExternalIncompatibleAppTd._EIA_STATUS, RegStatus.Active.ToString());
                        datAVA.Add(TableDefinitions.ExternalIncompatibleAppTd._EIA_REGDATE, DateTime.Now);
                        datAVA.Add(TableDefinitions.ExternalIncompatibleAppTd._EIA_REGUSER, this.SessionUser.TruncName);
                        listEasrs.Add(datAVA);
                    }
                }
                //Grava os dados
                if (res.IsValid)
                {
                    // All collections and the mode flag go to one Save call, and its result
                    // replaces res, so the checks below report what Save returned.
                    res = WebAdminExternalInterfaces.Applications.Save(LocalInstance.ConnectionInfo, datG, listVC, listVA, listVSA, listTPA, listALM, listEasrs, datEASR, isInsert);
                }
                if (res.IsValid)
                {
                    if (isInsert)
                    {
                        // After a successful insert the form is reset for another entry instead of
                        // leaving the page.
                        this.PrepareToInsert();
                    }
                    else
                    {
                        // Response.Redirect(url) ends the current response, so on update the
                        // success alert below is not reached; only inserts show it.
                        this.Response.Redirect("frmApplicationsList.aspx");
                    }
                    this.MasterPage.JavaScriptAlert(res.GetOperationMessages(), WarningType.Success);
                }
                else
                {
                    // The error alert shows either the validation message added above or the
                    // errors Save reported.
                    this.MasterPage.JavaScriptAlert(res.GetErrorMessages());
                }
            }
            catch (Exception ex)
            {
                // Exceptions from reading controls or from Save surface only as a script alert
                // with their message.
                this.MasterPage.JavaScriptAlert(ex.Message);
            }

        }

        #endregion

        #region Private

        /// <summary>
        /// Coloca a tela pronta para receber um upgrade de dados 
        /// </summary>
        private void PrepareToUpdate()
        {
            // filters is shared by every lookup in this method. It is keyed by each table's own
            // APP_ID and ISS_ID definitions, so one collection can serve all of the list calls.
            var filters = new DataFieldCollection();
            var res = new OperationResult();
            var dt = new DataTable();
            DataRow dr = null;
            DataRow drRule = null;
            // culture and dateTimeMask come from the validated settings and drive the date
            // round-trip below: each stored date is turned into a string, parsed with this culture
            // and written back with the output mask.
            CultureInfo culture = new CultureInfo(LocalInstance.ValidatedSettings.Culture);
            string dateTimeMask = LocalInstance.ValidatedSettings.DateTimeOutPut;
            string filterValCode = string.Empty;
            try
            {
                // The save button switches to update text and an update confirmation; declining
                // the browser's confirm dialog cancels the postback.
                this.btnSave.OnClientClick = "return window.confirm('" + GetLocalResourceObject("MESSAGE_CONFIRM_UPDATE").ToString() + "');";
                this.btnSave.Text = GetLocalResourceObject("btnSave.Update.Text").ToString();
                //Configuração dos filtros
                if (this.Page.Request.QueryString["APP"] != null && !string.IsNullOrEmpty(this.Page.Request.QueryString["APP"]))
                {
                    // The query value is converted with DBToDecimal and added under seven table
                    // definitions, one per lookup below.
                    filters.Add(TableDefinitions.ApplicationTd._APP_ID, DataObjects.Extensions.DBToDecimal(this.Page.Request.QueryString["APP"]));
                    filters.Add(TableDefinitions.ApplicationXValidatorConditionsTd._APP_ID, DataObjects.Extensions.DBToDecimal(this.Page.Request.QueryString["APP"]));
                    filters.Add(TableDefinitions.ExternalAppSaleRuleTd._APP_ID, DataObjects.Extensions.DBToDecimal(this.Page.Request.QueryString["APP"]));
                    filters.Add(TableDefinitions.ValidatorStatesXAppsTd._APP_ID, DataObjects.Extensions.DBToDecimal(this.Page.Request.QueryString["APP"]));
                    filters.Add(TableDefinitions.TransportProvidersXAppsTd._APP_ID, DataObjects.Extensions.DBToDecimal(this.Page.Request.QueryString["APP"]));
                    filters.Add(TableDefinitions.ApplicationXValidatorActionTd._APP_ID, DataObjects.Extensions.DBToDecimal(this.Page.Request.QueryString["APP"]));
                    filters.Add(TableDefinitions.ApplicationsXLineMTTd._APP_ID, DataObjects.Extensions.DBToDecimal(this.Page.Request.QueryString["APP"]));
                }
                if (this.Page.Request.QueryString["ISS"] != null && !string.IsNullOrEmpty(this.Page.Request.QueryString["ISS"]))
                {
                    filters.Add(TableDefinitions.ApplicationTd._ISS_ID, DataObjects.Extensions.DBToDecimal(this.Page.Request.QueryString["ISS"]));
                    filters.Add(TableDefinitions.ApplicationXValidatorConditionsTd._ISS_ID, DataObjects.Extensions.DBToDecimal(this.Page.Request.QueryString["ISS"]));
                    filters.Add(TableDefinitions.ExternalAppSaleRuleTd._ISS_ID, DataObjects.Extensions.DBToDecimal(this.Page.Request.QueryString["ISS"]));
                    filters.Add(TableDefinitions.ValidatorStatesXAppsTd._ISS_ID, DataObjects.Extensions.DBToDecimal(this.Page.Request.QueryString["ISS"]));
                    filters.Add(TableDefinitions.TransportProvidersXAppsTd._ISS_ID, DataObjects.Extensions.DBToDecimal(this.Page.Request.QueryString["ISS"]));
                    filters.Add(TableDefinitions.ApplicationXValidatorActionTd._ISS_ID, DataObjects.Extensions.DBToDecimal(this.Page.Request.QueryString["ISS"]));
                    filters.Add(TableDefinitions.ApplicationsXLineMTTd._ISS_ID, DataObjects.Extensions.DBToDecimal(this.Page.Request.QueryString["ISS"]));
                }

                // The main row is fetched with the full shared filter; the application columns are
                // read from the first matching row.
                res = WebAdminExternalInterfaces.Applications.ListApplications(LocalInstance.ConnectionInfo, filters);
                if (res.IsValid)
                {
                    dt = (DataTable)res.ReturnObject;
                    if (dt.Rows.Count > 0)
                    {
                        // Only the first matching row is used.
                        dr = dt.Rows[0];
                        // These two hidden values are set for update mode and cleared again by
                        // PrepareToInsert.
                        this.hidQtyPanelLoad.Value = "5";
                        this.hidLastPanelLoad.Value = "1";
                        // Disabling both key controls is what Interface_SaveRegister later reads
                        // as update mode, and it keeps the keys from being changed. The silver
                        // style only marks them visually. Their text still comes back through view
                        // state on postback.
                        this.txtApp.Enabled = false;
                        this.txtApp.Text = dr[TableDefinitions.ApplicationTd._APP_ID.Name].ToString();
                        this.txtApp.Attributes.Add("style", "background-color:Silver;color:Black;");
                        this.ddlIssuer.Enabled = false;
                        this.ddlIssuer.SelectedValue = dr[TableDefinitions.ApplicationTd._ISS_ID.Name].ToString();
                        this.ddlIssuer.Attributes.Add("style", "background-color:Silver;color:Black;");
                        this.txtDescShort.Text = dr[TableDefinitions.ApplicationTd._APP_DESCSHORT.Name].ToString();
                        this.txtDescLong.Text = dr[TableDefinitions.ApplicationTd._APP_DESCLONG.Name].ToString();
                        this.txtPriority.Text = dr[TableDefinitions.ApplicationTd._APP_PRIORITY.Name].ToString();
                        // Setting SelectedValue on a list that lacks the stored value throws
                        // ArgumentOutOfRangeException, which aborts the rest of this method
                        // through the catch. This holds for every combo filled from the row here,
                        // including a null column turned into an empty string.
                        this.ddlFunction.SelectedValue = dr[TableDefinitions.ApplicationTd._AF_ID.Name].ToString();
                        if (this.ddlFunction.SelectedValue == "40" ||
                            this.ddlFunction.SelectedValue == "41" ||
                            this.ddlFunction.SelectedValue == "42" ||
                            this.ddlFunction.SelectedValue == "43" ||
                            this.ddlFunction.SelectedValue == "44")
                        {
                            // For section-capable functions, the stored section is kept in hidden
                            // fields rather than set on ddlSection here; the save step reads
                            // hidVlDdlSectionSel to decide whether to send a section.
                            this.hidDdlSectionHab.Value = "1";
                            this.hidVlDdlSectionSel.Value = dr[TableDefinitions.ApplicationTd._AS_ID.Name].ToString();
                        }
                        else
                        {
                            this.hidDdlSectionHab.Value = string.Empty;
                            this.hidVlDdlSectionSel.Value = string.Empty;
                        }
                        this.ddlStatisticalUsage.SelectedValue = dr[TableDefinitions.ApplicationTd._SF_ID.Name].ToString();
                        this.ddlStatisticalIntegr.SelectedValue = dr[TableDefinitions.ApplicationTd._SF_ID_INTEGRATION.Name].ToString();
                        this.ddlSamAppGroup.SelectedValue = dr[TableDefinitions.ApplicationTd._SAG_ID.Name].ToString();
                        // The stored status string must equal one of the RegStatus names that
                        // LoadCheckStatus uses as item values, or the assignment throws.
                        this.rblStatus.SelectedValue = dr[TableDefinitions.ApplicationTd._APP_STATUS.Name].ToString();
                        // Re-enables the radio and its first item, so the status can be changed
                        // while editing.
                        this.rblStatus.Enabled = true;
                        this.rblStatus.Items[0].Enabled = true;
                        this.ddlKeyType.SelectedValue = dr[TableDefinitions.ApplicationTd._KT_CODE.Name].ToString();
                        this.txtLevelMaskA.Text = dr[TableDefinitions.ApplicationTd._APP_KEYBITMASKA.Name].ToString();
                        this.txtLevelKeyA.Text = dr[TableDefinitions.ApplicationTd._APP_KEYLEVELA.Name].ToString();
                        this.txtLevelMaskB.Text = dr[TableDefinitions.ApplicationTd._APP_KEYBITMASKB.Name].ToString();
                        this.txtLevelKeyB.Text = dr[TableDefinitions.ApplicationTd._APP_KEYLEVELB.Name].ToString();
                        this.ddlPrimaryDisplay.SelectedValue = dr[TableDefinitions.ApplicationTd._VDM_CODE.Name].ToString();
                        this.ddlSecondDisplay.SelectedValue = dr[TableDefinitions.ApplicationTd._APP_DISPID2.Name].ToString();
                        this.txtPassbackTime1.Text = dr[TableDefinitions.ApplicationTd._APP_PBTIME1.Name].ToString();
                        this.txtPassbackTime2.Text = dr[TableDefinitions.ApplicationTd._APP_PBTIME2.Name].ToString();
                        this.txtIntegrationTime.Text = dr[TableDefinitions.ApplicationTd._APP_TRANSFERTIME.Name].ToString();
                        this.txtIntegrationQty.Text = dr[TableDefinitions.ApplicationTd._APP_TRANSFERQTY.Name].ToString();
                        this.txtMaxValue.Text = dr[TableDefinitions.ApplicationTd._APP_MAXVALUE.Name].ToString();
                        // Both fare combos are reset to "-1" first, so a value that none of the
                        // branches below match leaves them unselected; a stored 0 is such a case.
                        this.ddlUseFareRule.SelectedValue = "-1";
                        this.ddlIntegFareRule.SelectedValue = "-1";
                        // This splits the combined fare-rule value back into the two combos by
                        // range. For example, 34 falls in 32 to 63, so usage is 32 and integration
                        // is 34 - 32 = 2. A value from 1 to 15 selects only the integration combo,
                        // so a saved integration-only value such as 2 reloads. Keep these ranges in
                        // step with the addition made on save.
                        if (DataObjects.Extensions.DBToDecimal(dr[TableDefinitions.ApplicationTd._APP_FARERULE.Name]) >= 16 && DataObjects.Extensions.DBToDecimal(dr[TableDefinitions.ApplicationTd._APP_FARERULE.Name]) < 32)
                        {
                            this.ddlUseFareRule.SelectedValue = "16";
                            if (DataObjects.Extensions.DBToDecimal(dr[TableDefinitions.ApplicationTd._APP_FARERULE.Name]) - 16 > 0)
                            {
                                // The remainder is turned back into item value text, and it must
                                // be one of the integration values 1, 2 or 4; a stored 19 leaves
                                // 3, which is not in the list, and the assignment throws.
                                this.ddlIntegFareRule.SelectedValue = (DataObjects.Extensions.DBToDecimal(dr[TableDefinitions.ApplicationTd._APP_FARERULE.Name]) - 16).ToString();
                            }
                        }
                        else if (DataObjects.Extensions.DBToDecimal(dr[TableDefinitions.ApplicationTd._APP_FARERULE.Name]) >= 32 && DataObjects.Extensions.DBToDecimal(dr[TableDefinitions.ApplicationTd._APP_FARERULE.Name]) < 64)
                        {
                            this.ddlUseFareRule.SelectedValue = "32";
                            if ((DataObjects.Extensions.DBToDecimal(dr[TableDefinitions.ApplicationTd._APP_FARERULE.Name]) - 32) > 0)
                            {
                                this.ddlIntegFareRule.SelectedValue = (DataObjects.Extensions.DBToDecimal(dr[TableDefinitions.ApplicationTd._APP_FARERULE.Name]) - 32).ToString();
                            }
                        }
                        else if (DataObjects.Extensions.DBToDecimal(dr[TableDefinitions.ApplicationTd._APP_FARERULE.Name]) >= 64)
                        {
                            // Every value of 64 and above selects usage 64, and any remainder goes
                            // to the integration combo; 68 gives 64 and 4.
                            this.ddlUseFareRule.SelectedValue = "64";
                            if ((DataObjects.Extensions.DBToDecimal(dr[TableDefinitions.ApplicationTd._APP_FARERULE.Name]) - 64) > 0)
                            {
                                this.ddlIntegFareRule.SelectedValue = (DataObjects.Extensions.DBToDecimal(dr[TableDefinitions.ApplicationTd._APP_FARERULE.Name]) - 64).ToString();
                            }
                        }
                        else if (DataObjects.Extensions.DBToDecimal(dr[TableDefinitions.ApplicationTd._APP_FARERULE.Name]) > 0)
                        {
                            this.ddlIntegFareRule.SelectedValue = DataObjects.Extensions.DBToDecimal(dr[TableDefinitions.ApplicationTd._APP_FARERULE.Name]).ToString();
                        }
                        this.txtFareRulePeriod.Text = dr[TableDefinitions.ApplicationTd._APP_FAREGRACEPERIOD.Name].ToString();
                        this.txtNegativeValueLimit.Text = dr[TableDefinitions.ApplicationTd._APP_NEGATIVEVALUELIMIT.Name].ToString();
                        this.txtAutoReloadValue.Text = dr[TableDefinitions.ApplicationTd._APP_AUTORELOADVALUE.Name].ToString();
                        this.ddlUpDataTable.SelectedValue = dr[TableDefinitions.ApplicationTd._APP_UPDATEABLE.Name].ToString();
                        this.txtValQtyDay.Text = dr[TableDefinitions.ApplicationTd._APP_VALQTYDAY.Name].ToString();
                        this.txtExpQtyDays.Text = dr[TableDefinitions.ApplicationTd._APP_EXPQTYDAYS.Name].ToString();
                        // The expiry base date is formatted only when the column is not null or
                        // blank; otherwise the box is left as it was.
                        if (!string.IsNullOrEmpty(dr[TableDefinitions.ApplicationTd._APP_EXPDATEBASE.Name].ToString()))
                        {
                            this.txtExpDataBase.Text = Convert.ToDateTime(dr[TableDefinitions.ApplicationTd._APP_EXPDATEBASE.Name].ToString(), culture).ToString(dateTimeMask);
                        }
                        this.txtExpQtyWarning.Text = dr[TableDefinitions.ApplicationTd._APP_EXPQTYWARNING.Name].ToString();
                        this.txtExpWarnDisplayID.Text = dr[TableDefinitions.ApplicationTd._APP_EXPWARNDISPLAYID.Name].ToString();
                        this.txtExpDisplayID.Text = dr[TableDefinitions.ApplicationTd._APP_EXPDISPLAYID.Name].ToString();

                        //Validações
                        res = WebAdminExternalInterfaces.Applications.ListAppXValidationCondition(LocalInstance.ConnectionInfo, filters);
                        // Each linked list is turned back into the same ';'-separated id text that
                        // Interface_SaveRegister splits, so rows 3 and 7 become "3;7". A failed
                        // lookup only raises an alert, and the next lookup still runs.
                        if (res.IsValid)
                        {
                            // filterValCode is reset before each list, so one list's ids never
                            // leak into the next hidden field. virg is the separator: empty before
                            // the first id and ';' after it.
                            filterValCode = string.Empty;
                            var virg = string.Empty;
                            dt = (DataTable)res.ReturnObject;
                            if (dt.Rows.Count > 0)
                            {
                                foreach (DataRow dw in dt.Select())
                                {
                                    filterValCode += virg + dw[TableDefinitions.AppsXValidatorConditionsTd._VC_ID.Name].ToString();
                                    virg = ";";
                                }
                            }
                            this.hidListValCondSel.Value = filterValCode;
                        }
                        else
                        {
                            this.MasterPage.JavaScriptAlert(res.GetErrorMessages());
                        }
                        res = WebAdminExternalInterfaces.Applications.ListAppXValidatorAction(LocalInstance.ConnectionInfo, filters);
                        if (res.IsValid)
                        {
                            filterValCode = string.Empty;
                            var virg = string.Empty;
                            dt = (DataTable)res.ReturnObject;
                            if (dt.Rows.Count > 0)
                            {
                                foreach (DataRow dw in dt.Select())
                                {
                                    filterValCode += virg + dw[TableDefinitions.ApplicationXValidatorActionTd._VA_ID.Name].ToString();
                                    virg = ";";
                                }
                            }
                            // The actions' hidden field gets an empty string when the application
                            // has no action rows.
                            this.hidListValActionSel.Value = filterValCode;
                        }
                        else
                        {
                            this.MasterPage.JavaScriptAlert(res.GetErrorMessages());
                        }
                        res = WebAdminExternalInterfaces.Applications.ListValidatorStatesXApps(LocalInstance.ConnectionInfo, filters);
                        if (res.IsValid)
                        {
                            filterValCode = string.Empty;
                            var virg = string.Empty;
                            dt = (DataTable)res.ReturnObject;
                            if (dt.Rows.Count > 0)
                            {
                                foreach (DataRow dw in dt.Select())
                                {
                                    filterValCode += virg + dw[TableDefinitions.ValidatorStatesXAppsTd._VS_ID.Name].ToString();
                                    virg = ";";
                                }
                            }
                            // Validator state ids are restored into their hidden field the same
                            // way, ready for the save to split again.
                            this.hidListValStatesSel.Value = filterValCode;
                        }
                        else
                        {
                            this.MasterPage.JavaScriptAlert(res.GetErrorMessages());
                        }
                        res = WebAdminExternalInterfaces.Applications.ListTransportProvidersXApps(LocalInstance.ConnectionInfo, filters);
                        if (res.IsValid)
                        {
                            filterValCode = string.Empty;
                            var virg = string.Empty;
                            dt = (DataTable)res.ReturnObject;
                            if (dt.Rows.Count > 0)
                            {
                                foreach (DataRow dw in dt.Select())
                                {
                                    filterValCode += virg + dw[TableDefinitions.TransportProvidersXAppsTd._TP_ID.Name].ToString();
                                    virg = ";";
                                }
                            }
                            // Transport provider ids are restored with the same separator.
                            this.hidListTranspProvidersSel.Value = filterValCode;
                        }
                        else
                        {
                            this.MasterPage.JavaScriptAlert(res.GetErrorMessages());
                        }
                        res = WebAdminExternalInterfaces.Applications.ListApplicationsXLineMT(LocalInstance.ConnectionInfo, filters);
                        if (res.IsValid)
                        {
                            filterValCode = string.Empty;
                            var virg = string.Empty;
                            dt = (DataTable)res.ReturnObject;
                            if (dt.Rows.Count > 0)
                            {
                                foreach (DataRow dw in dt.Select())
                                {
                                    filterValCode += virg + dw[TableDefinitions.ApplicationsXLineMTTd._LM_ID.Name].ToString();
                                    virg = ";";
                                }
                            }
                            // Line exception ids are restored the same way, and this lookup's
                            // result is the one the following check sees.
                            this.hidListLineExceptionsSel.Value = filterValCode;
                        }
                        else
                        {
                            this.MasterPage.JavaScriptAlert(res.GetErrorMessages());
                        }
                        // This check sees only the result of the line-exceptions lookup just
                        // above, so the sale rule is loaded whenever that last call succeeded,
                        // whatever happened to the earlier ones.
                        if (res.IsValid)
                        {
                            res = WebAdminExternalInterfaces.Applications.ListAppExternalSaleRule(LocalInstance.ConnectionInfo, filters);
                            if (res.IsValid)
                            {
                                dt = (DataTable)res.ReturnObject;
                                if (dt.Rows.Count > 0)
                                {
                                    // Only the first sale rule row is used. Its id is kept in a
                                    // hidden field so the save sends it back with the rule,
                                    // marking it as the existing one.
                                    drRule = dt.Rows[0];
                                    hidIdExtAppSaleRule.Value = drRule[TableDefinitions.ExternalAppSaleRuleTd._EASR_ID.Name].ToString();
                                    // Same null-or-blank guard and culture round-trip as the
                                    // expiry date; with no stored date the box keeps its current
                                    // text.
                                    if (!string.IsNullOrEmpty(drRule[TableDefinitions.ExternalAppSaleRuleTd._EASR_VALSTARTDATE.Name].ToString()))
                                    {
                                        this.txtValStartDate.Text = Convert.ToDateTime(drRule[TableDefinitions.ExternalAppSaleRuleTd._EASR_VALSTARTDATE.Name].ToString(), culture).ToString(dateTimeMask);
                                    }
                                    if (!string.IsNullOrEmpty(drRule[TableDefinitions.ExternalAppSaleRuleTd._EASR_VALENDDATE.Name].ToString()))
                                    {
                                        this.txtValEndDate.Text = Convert.ToDateTime(drRule[TableDefinitions.ExternalAppSaleRuleTd._EASR_VALENDDATE.Name].ToString(), culture).ToString(dateTimeMask);
                                    }
                                    if (!string.IsNullOrEmpty(drRule[TableDefinitions.ExternalAppSaleRuleTd._EASR_SALESTARTDATE.Name].ToString()))
                                    {
                                        this.txtSalesStartDate.Text = Convert.ToDateTime(drRule[TableDefinitions.ExternalAppSaleRuleTd._EASR_SALESTARTDATE.Name].ToString(), culture).ToString(dateTimeMask);
                                    }
                                    if (!string.IsNullOrEmpty(drRule[TableDefinitions.ExternalAppSaleRuleTd._EASR_SALEENDDATE.Name].ToString()))
                                    {
                                        this.txtSalesEndDate.Text = Convert.ToDateTime(drRule[TableDefinitions.ExternalAppSaleRuleTd._EASR_SALEENDDATE.Name].ToString(), culture).ToString(dateTimeMask);
                                    }
                                    this.txtMinSellQty.Text = drRule[TableDefinitions.ExternalAppSaleRuleTd._EASR_MINSELLQTY.Name].ToString();
                                    this.txtMaxSellQty.Text = drRule[TableDefinitions.ExternalAppSaleRuleTd._EASR_MAXSELLQTY.Name].ToString();

                                    // The start type must be "1" or "2", the only items of that
                                    // combo, or the assignment throws and loading stops.
                                    this.ddlStartTypeValidity.SelectedValue = drRule[TableDefinitions.ExternalAppSaleRuleTd._EASR_STARTTYPEVALIDITY.Name].ToString();
                                    this.txtPrice.Text = drRule[TableDefinitions.ExternalAppSaleRuleTd._EASR_PRICE.Name].ToString();
                                    this.txtFuturePrice.Text = drRule[TableDefinitions.ExternalAppSaleRuleTd._EASR_FUTUREPRICE.Name].ToString();
                                    if (!string.IsNullOrEmpty(drRule[TableDefinitions.ExternalAppSaleRuleTd._EASR_FUTUREDATE.Name].ToString()))
                                    {
                                        this.txtFutureDate.Text = Convert.ToDateTime(drRule[TableDefinitions.ExternalAppSaleRuleTd._EASR_FUTUREDATE.Name].ToString(), culture).ToString(dateTimeMask);
                                    }
                                    // Stored credit-allows, discount, time group, travel period,
                                    // transfer, extraction and maturity values must match their
                                    // combos' item values ("0"/"1", "1"/"2", or "1" to "3" for
                                    // periods); any other value throws and the catch ends the
                                    // loading.
                                    this.ddlCreditAllows.SelectedValue = drRule[TableDefinitions.ExternalAppSaleRuleTd._EASR_CREDITALLOWS.Name].ToString();
                                    this.txtMinCreditQty.Text = drRule[TableDefinitions.ExternalAppSaleRuleTd._EASR_MINCREDITQTY.Name].ToString();
                                    this.txtMaxCreditQty.Text = drRule[TableDefinitions.ExternalAppSaleRuleTd._EASR_MAXCREDITQTY.Name].ToString();
                                    this.ddlDiscount.SelectedValue = drRule[TableDefinitions.ExternalAppSaleRuleTd._EASR_DISCOUNT.Name].ToString();

                                    // The auto-reload quantity is reloaded whether or not the
                                    // recharge condition is selected; on save it is only sent when
                                    // that condition is present.
                                    this.txtAutoReloadQty.Text = drRule[TableDefinitions.ExternalAppSaleRuleTd._EASR_AUTORELOADQTY.Name].ToString();
                                    this.ddlAutoReloadPeriod.SelectedValue = drRule[TableDefinitions.ExternalAppSaleRuleTd._EASR_AUTORELOADPERIOD.Name].ToString();
                                    this.ddlTimeGroup.SelectedValue = drRule[TableDefinitions.ExternalAppSaleRuleTd._EASR_TIMEGROUP.Name].ToString();
                                    this.txtTravelQty.Text = drRule[TableDefinitions.ExternalAppSaleRuleTd._EASR_TRAVELQTY.Name].ToString();
                                    this.ddlTravelPeriod.SelectedValue = drRule[TableDefinitions.ExternalAppSaleRuleTd._EASR_TRAVELPERIOD.Name].ToString();
                                    this.dllCreditTransfer.SelectedValue = drRule[TableDefinitions.ExternalAppSaleRuleTd._EASR_CREDITTRANSFER.Name].ToString();
                                    this.ddlCreditExtraction.SelectedValue = drRule[TableDefinitions.ExternalAppSaleRuleTd._EASR_CREDITEXTRACTION.Name].ToString();
                                    this.ddlValidateMaturity.SelectedValue = drRule[TableDefinitions.ExternalAppSaleRuleTd._EASR_APPCHECKVALDATE.Name].ToString();
                                    // The incompatible-app keys are added to the shared filters as
                                    // strings from the loaded application row. Since this comes
                                    // after all other lookups, only ListIncompatibleApps sees
                                    // them.
                                    filters.Add(TableDefinitions.ExternalIncompatibleAppTd._ISS_ID, dr[TableDefinitions.ApplicationTd._ISS_ID.Name].ToString());
                                    filters.Add(TableDefinitions.ExternalIncompatibleAppTd._APP_ID, dr[TableDefinitions.ApplicationTd._APP_ID.Name].ToString());

                                    // Incompatible apps are looked up only when a sale rule row
                                    // exists; without one, their hidden list keeps its previous
                                    // value.
                                    res = WebAdminExternalInterfaces.Applications.ListIncompatibleApps(LocalInstance.ConnectionInfo, filters);
                                    if (res.IsValid)
                                    {
                                        filterValCode = string.Empty;
                                        var virg = string.Empty;
                                        dt = (DataTable)res.ReturnObject;
                                        if (dt.Rows.Count > 0)
                                        {
                                            foreach (DataRow dw in dt.Select())
                                            {
                                                // Each pair is written back as "issuer|application",
                                                // the form the save splits on '|'; issuer 3 with
                                                // application 120 becomes "3|120".
                                                filterValCode += virg + dw[TableDefinitions.ExternalIncompatibleAppTd._EIA_ISS_ID.Name].ToString() + "|" + dw[TableDefinitions.ExternalIncompatibleAppTd._EIA_APP_ID.Name].ToString();
                                                virg = ";";
                                            }
                                        }
                                        this.hidListIncompatibleAppSel.Value = filterValCode;
                                    }
                                    else
                                    {
                                        this.MasterPage.JavaScriptAlert(res.GetErrorMessages());
                                    }
                                }
                            }
                            else
                            {
                                this.MasterPage.JavaScriptAlert(res.GetErrorMessages());
                            }
                        }
                    }
                    
                    else
                    {
                        // The alert passes the key text APPLICATION_NO_EXISTS directly rather than
                        // looking up a resource.
                        this.MasterPage.JavaScriptAlert("APPLICATION_NO_EXISTS");
                    }
                }
                else
                {
                    this.MasterPage.JavaScriptAlert(res.GetErrorMessages());
                }
            }    
            catch (Exception ex)
            {
                // An exception, including a failed SelectedValue assignment, stops the loading at
                // that point; fields already filled keep their values.
                this.MasterPage.JavaScriptAlert(ex.Message);
            }
        }
        /// <summary>
        /// Coloca a tela pronta para receber um insert de dados 
        /// </summary>
        private void PrepareToInsert()
        {
            try
            {
                //Limpa os lists secundarios
                this.hidLastPanelLoad.Value = string.Empty;
                // Clearing every hidden selection list matters after a successful insert; without
                // it, the next save would resend the previous record's linked ids.
                this.hidListValCondSel.Value = string.Empty;
                this.hidListValActionSel.Value = string.Empty;
                this.hidListValStatesSel.Value = string.Empty;
                this.hidListTranspProvidersSel.Value = string.Empty;
                this.hidListLineExceptionsSel.Value = string.Empty;
                this.hidListIncompatibleAppSel.Value = string.Empty;
                this.hidQtyPanelLoad.Value = string.Empty;
                //ID da regra de venda disponível
                this.hidIdExtAppSaleRule.Value = string.Empty;
                //Section da function
                this.hidDdlSectionHab.Value = string.Empty;
                // Clearing the section hidden fields keeps the save from sending a section until
                // one is chosen again.
                this.hidVlDdlSectionSel.Value = string.Empty;
                //Botão save
                this.btnSave.OnClientClick = "return window.confirm('" + GetLocalResourceObject("MESSAGE_CONFIRM_INSERT").ToString() + "');";
                // Restores the insert caption and the insert confirmation that PrepareToUpdate may
                // have replaced.
                this.btnSave.Text = GetLocalResourceObject("btnSave.Text").ToString();
                // Each combo reset to "-1" must contain that placeholder. ddlFunction has none, so
                // it is selected by its text below.
                this.ddlIssuer.SelectedValue = "-1";
                this.txtApp.Text = string.Empty;
                this.txtDescShort.Text = string.Empty;
                this.txtDescLong.Text = string.Empty;
                this.txtPriority.Text = string.Empty;
                if (this.ddlFunction.Items.Count > 0)
                {
                    // Selects the function whose display text is exactly VALUE. If none exists,
                    // FindByText returns null, IndexOf gives -1, and the selection is cleared.
                    this.ddlFunction.SelectedIndex = this.ddlFunction.Items.IndexOf(this.ddlFunction.Items.FindByText("VALUE"));
                }
                this.ddlSection.SelectedValue = "-1";
                this.ddlStatisticalUsage.SelectedValue = "-1";
                this.ddlStatisticalIntegr.SelectedValue = "-1";
                this.ddlSamAppGroup.SelectedValue = "-1";
                // The first radio item is Active, as added by LoadCheckStatus.
                this.rblStatus.Items[0].Selected = true;
                this.rblStatus.Enabled = true;
                this.ddlKeyType.SelectedValue = "-1";
                this.txtLevelMaskA.Text = string.Empty;
                this.txtLevelKeyA.Text = string.Empty;
                this.txtLevelMaskB.Text = string.Empty;
                this.txtLevelKeyB.Text = string.Empty;
                this.ddlPrimaryDisplay.SelectedValue = "-1";
                this.ddlSecondDisplay.SelectedValue = "-1";
                this.txtPassbackTime1.Text = string.Empty;
                this.txtPassbackTime2.Text = string.Empty;
                // These four fields start at "0" because the save always sends them as decimals.
                this.txtIntegrationTime.Text = "0";
                this.txtIntegrationQty.Text = "0";
                this.txtMaxValue.Text = string.Empty;
                this.ddlUseFareRule.SelectedValue = "-1";
                this.ddlIntegFareRule.SelectedValue = "-1";
                this.txtFareRulePeriod.Text = string.Empty;
                this.txtNegativeValueLimit.Text = "0";
                this.txtAutoReloadValue.Text = "0";
                this.txtExpQtyDays.Text = string.Empty;
                this.txtExpDataBase.Text = string.Empty;
                this.txtExpQtyWarning.Text = string.Empty;
                this.txtExpWarnDisplayID.Text = string.Empty;
                this.txtExpDisplayID.Text = string.Empty;
                this.txtValStartDate.Text = string.Empty;
                this.txtValEndDate.Text = string.Empty;
                this.txtSalesStartDate.Text = string.Empty;
                this.txtSalesEndDate.Text = string.Empty;
                this.txtMinSellQty.Text = string.Empty;
                this.txtMaxSellQty.Text = string.Empty;
                // Combos with no placeholder are set to a real value: start type "1", credit
                // allows "0", discount "1", time group "0", and credit transfer and extraction
                // "0".
                this.ddlStartTypeValidity.SelectedValue = "1";
                this.txtPrice.Text = string.Empty;
                this.txtFuturePrice.Text = string.Empty;
                this.txtFutureDate.Text = string.Empty;
                this.ddlCreditAllows.SelectedValue = "0";
                this.txtMinCreditQty.Text = string.Empty;
                this.txtMaxCreditQty.Text = string.Empty;
                this.ddlDiscount.SelectedValue = "1";
                this.txtAutoReloadQty.Text = string.Empty;
                this.ddlAutoReloadPeriod.SelectedValue = "-1";
                this.ddlTimeGroup.SelectedValue = "0";
                this.txtTravelQty.Text = string.Empty;
                this.ddlTravelPeriod.SelectedValue = "-1";
                this.dllCreditTransfer.SelectedValue = "0";
                this.ddlCreditExtraction.SelectedValue = "0";
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message);
            }

        }
        /// <summary>
        /// Carrega o radio rblStatus
        /// </summary>
        private void LoadCheckStatus()
        {
            try
            {
                // Item values are the RegStatus names, and the first item, Active, is selected by
                // default. The save writes the selected name to _APP_STATUS, and PrepareToUpdate
                // selects by the stored string.
                this.rblStatus.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("ActiveStatusItemDropDownList").ToString(), RegStatus.Active.ToString()));
                this.rblStatus.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("InactiveStatusItemDropDownList").ToString(), RegStatus.Inactive.ToString()));
                this.rblStatus.Items[0].Selected = true;
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message);
            }
        }
        /// <summary>
        /// Carrega o combo ddlIssuer 
        /// </summary>
        private void LoadComboIssuer()
        {
            var parameters = new DataFieldCollection();
            var res = new OperationResult();
            try
            {
                // Only active issuers are listed, so an application stored with an inactive issuer
                // has no item to select, and PrepareToUpdate's assignment would throw.
                parameters.Add(TableDefinitions.IssuerTd._ISS_STATUS, RegStatus.Active.ToString());
                res = WebAdminExternalInterfaces.Issuer.List(parameters, LocalInstance.ConnectionInfo);
                if (res.IsValid)
                {
                    // Items are cleared, then the "-1" placeholder is added before binding.
                    // AppendDataBoundItems keeps that placeholder when DataBind adds the issuer
                    // rows after it.
                    this.ddlIssuer.Items.Clear();
                    this.ddlIssuer.AppendDataBoundItems = true;
                    this.ddlIssuer.DataTextField = TableDefinitions.IssuerTd._ISS_DESCSHORT.Name;
                    this.ddlIssuer.DataValueField = TableDefinitions.IssuerTd._ISS_ID.Name;
                    this.ddlIssuer.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
                    this.ddlIssuer.DataSource = (DataTable)res.ReturnObject;
                    this.ddlIssuer.DataBind();
                }
                else
                {
                    this.MasterPage.JavaScriptAlert(res.GetErrorMessages());
                }
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message);
            }
        }
        /// <summary>
        /// Carrega o combo ddlFunction 
        /// </summary>
        private void LoadComboApplicationFunctions()
        {
            var parameters = new DataFieldCollection();
            var res = new OperationResult();
            try
            {
                // Only active functions are bound, and no placeholder is added, so the first
                // function stays selected until PrepareToInsert or PrepareToUpdate picks one.
                parameters.Add(TableDefinitions.ApplicationFunctionTd._AF_STATUS, RegStatus.Active.ToString());
                res = WebAdminExternalInterfaces.Applications.GetAppFunctions(LocalInstance.ConnectionInfo, parameters);
                if (res.IsValid)
                {
                    this.ddlFunction.Items.Clear();
                    this.ddlFunction.AppendDataBoundItems = true;
                    this.ddlFunction.DataTextField = TableDefinitions.ApplicationFunctionTd._AF_DESC.Name;
                    this.ddlFunction.DataValueField = TableDefinitions.ApplicationFunctionTd._AF_ID.Name;
                    this.ddlFunction.DataSource = (DataTable)res.ReturnObject;
                    this.ddlFunction.DataBind();
                }
                else
                {
                    this.MasterPage.JavaScriptAlert(res.GetErrorMessages());
                }
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message);
            }
        }
        /// <summary>
        /// Carrega o combo ddlSection 
        /// </summary>
        private void LoadComboApplicationSections()
        {
            var parameters = new DataFieldCollection();
            var res = new OperationResult();
            try
            {
                // Called with an empty filter collection, so every section is listed, with no
                // status filter.
                res = WebAdminExternalInterfaces.Applications.GetAppSections(LocalInstance.ConnectionInfo, parameters);
                if (res.IsValid)
                {
                    this.ddlSection.Items.Clear();
                    this.ddlSection.AppendDataBoundItems = true;
                    this.ddlSection.DataTextField = TableDefinitions.ApplicationSectionTd._AS_DESCRIPTION.Name;
                    this.ddlSection.DataValueField = TableDefinitions.ApplicationSectionTd._AS_ID.Name;
                    this.ddlSection.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
                    this.ddlSection.DataSource = (DataTable)res.ReturnObject;
                    this.ddlSection.DataBind();
                    // A second list is bound to the same table, pairing each section id with its
                    // section-function long description, the same text that
                    // ddlSection_SelectedIndexChanged fetches on postback.
                    this.ddlSectionDescSecFunc.DataTextField = TableDefinitions.ApplicationSectionFunctionTd._ASF_LONGDESC.Name;
                    this.ddlSectionDescSecFunc.DataValueField = TableDefinitions.ApplicationSectionTd._AS_ID.Name;
                    this.ddlSectionDescSecFunc.DataSource = (DataTable)res.ReturnObject;
                    this.ddlSectionDescSecFunc.DataBind();
                }
                else
                {
                    this.MasterPage.JavaScriptAlert(res.GetErrorMessages());
                }
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message);
            }
        }
        /// <summary>
        /// Carrega o combo ddlStatisticalUsage 
        /// </summary>
        private void LoadComboStatisticalUsage()
        {
            var parameters = new DataFieldCollection();
            var res = new OperationResult();
            try
            {
                // Both statistical combos list the same active families; ddlStatisticalIntegr runs
                // the same query again on its own.
                parameters.Add(TableDefinitions.StatisticalFamiliesTd._SF_STATUS, RegStatus.Active.ToString());
                res = WebAdminExternalInterfaces.Applications.GetAppStatisticalFamilies(LocalInstance.ConnectionInfo, parameters);
                if (res.IsValid)
                {
                    this.ddlStatisticalUsage.Items.Clear();
                    this.ddlStatisticalUsage.AppendDataBoundItems = true;
                    this.ddlStatisticalUsage.DataTextField = TableDefinitions.StatisticalFamiliesTd._SF_DESC.Name;
                    this.ddlStatisticalUsage.DataValueField = TableDefinitions.StatisticalFamiliesTd._SF_ID.Name;
                    this.ddlStatisticalUsage.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
                    this.ddlStatisticalUsage.DataSource = (DataTable)res.ReturnObject;
                    this.ddlStatisticalUsage.DataBind();
                }
                else
                {
                    this.MasterPage.JavaScriptAlert(res.GetErrorMessages());
                }
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message);
            }
        }
        /// <summary>
        /// Carrega o combo ddlStatisticalIntegr 
        /// </summary>
        private void LoadComboStatisticalIntegration()
        {
            var parameters = new DataFieldCollection();
            var res = new OperationResult();
            try
            {
                parameters.Add(TableDefinitions.StatisticalFamiliesTd._SF_STATUS, RegStatus.Active.ToString());
                res = WebAdminExternalInterfaces.Applications.GetAppStatisticalFamilies(LocalInstance.ConnectionInfo, parameters);
                if (res.IsValid)
                {
                    this.ddlStatisticalIntegr.Items.Clear();
                    this.ddlStatisticalIntegr.AppendDataBoundItems = true;
                    this.ddlStatisticalIntegr.DataTextField = TableDefinitions.StatisticalFamiliesTd._SF_DESC.Name;
                    this.ddlStatisticalIntegr.DataValueField = TableDefinitions.StatisticalFamiliesTd._SF_ID.Name;
                    this.ddlStatisticalIntegr.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
                    this.ddlStatisticalIntegr.DataSource = (DataTable)res.ReturnObject;
                    this.ddlStatisticalIntegr.DataBind();
                }
                else
                {
                    this.MasterPage.JavaScriptAlert(res.GetErrorMessages());
                }
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message);
            }
        }
        /// <summary>
        /// Carrega o combo ddlSamAppGroup
        /// </summary>
        private void LoadComboSamAppGroup()
        {
            var parameters = new DataFieldCollection();
            var res = new OperationResult();
            try
            {
                // SAM groups are loaded with an empty filter, so no status restriction is applied.
                res = WebAdminExternalInterfaces.Applications.GetAppSamGroups(LocalInstance.ConnectionInfo, parameters);
                if (res.IsValid)
                {
                    this.ddlSamAppGroup.Items.Clear();
                    this.ddlSamAppGroup.AppendDataBoundItems = true;
                    this.ddlSamAppGroup.DataTextField = TableDefinitions.SamAppGroupsTd._SAG_DESC.Name;
                    this.ddlSamAppGroup.DataValueField = TableDefinitions.SamAppGroupsTd._SAG_ID.Name;
                    this.ddlSamAppGroup.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
                    this.ddlSamAppGroup.DataSource = (DataTable)res.ReturnObject;
                    this.ddlSamAppGroup.DataBind();
                }
                else
                {
                    this.MasterPage.JavaScriptAlert(res.GetErrorMessages());
                }
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message);
            }
        }
        /// <summary>
        /// Carrega o combo ddlKeyType 
        /// </summary>
        private void LoadComboKeyTypes()
        {
            var parameters = new DataFieldCollection();
            var res = new OperationResult();
            try
            {
                // Only active key types are listed; the value field is _KT_CODE, which the save
                // writes back to the application.
                parameters.Add(TableDefinitions.KeyTypesTd._KT_STATUS, RegStatus.Active.ToString());
                res = WebAdminExternalInterfaces.Applications.GetKeyTypes(LocalInstance.ConnectionInfo, parameters);
                if (res.IsValid)
                {
                    this.ddlKeyType.Items.Clear();
                    this.ddlKeyType.AppendDataBoundItems = true;
                    this.ddlKeyType.DataTextField = TableDefinitions.KeyTypesTd._KT_DESC.Name;
                    this.ddlKeyType.DataValueField = TableDefinitions.KeyTypesTd._KT_CODE.Name;
                    this.ddlKeyType.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
                    this.ddlKeyType.DataSource = (DataTable)res.ReturnObject;
                    this.ddlKeyType.DataBind();
                }
                else
                {
                    this.MasterPage.JavaScriptAlert(res.GetErrorMessages());
                }
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message);
            }
        }
        /// <summary>
        /// Carrega o combo ddlPrimaryDisplay 
        /// </summary>
        private void LoadComboPrimaryDisplay()
        {
            var parameters = new DataFieldCollection();
            var res = new OperationResult();
            try
            {
                // Primary and secondary displays share the same source and value field _VDM_CODE.
                // The secondary selection is saved to _APP_DISPID2.
                parameters.Add(TableDefinitions.ValidatorDisplaysMTTd._VDM_STATUS, RegStatus.Active.ToString());
                res = WebAdminExternalInterfaces.Applications.GetValidatorDisplays(LocalInstance.ConnectionInfo, parameters);
                if (res.IsValid)
                {
                    this.ddlPrimaryDisplay.Items.Clear();
                    this.ddlPrimaryDisplay.AppendDataBoundItems = true;
                    this.ddlPrimaryDisplay.DataTextField = TableDefinitions.ValidatorDisplaysMTTd._VDM_DESC.Name;
                    this.ddlPrimaryDisplay.DataValueField = TableDefinitions.ValidatorDisplaysMTTd._VDM_CODE.Name;
                    this.ddlPrimaryDisplay.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
                    this.ddlPrimaryDisplay.DataSource = (DataTable)res.ReturnObject;
                    this.ddlPrimaryDisplay.DataBind();
                }
                else
                {
                    this.MasterPage.JavaScriptAlert(res.GetErrorMessages());
                }
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message);
            }
        }
        /// <summary>
        /// Carrega o combo ddlSecondDisplay 
        /// </summary>
        private void LoadComboSecondDisplay()
        {
            var parameters = new DataFieldCollection();
            var res = new OperationResult();
            try
            {
                parameters.Add(TableDefinitions.ValidatorDisplaysMTTd._VDM_STATUS, RegStatus.Active.ToString());
                res = WebAdminExternalInterfaces.Applications.GetValidatorDisplays(LocalInstance.ConnectionInfo, parameters);
                if (res.IsValid)
                {
                    this.ddlSecondDisplay.Items.Clear();
                    this.ddlSecondDisplay.AppendDataBoundItems = true;
                    this.ddlSecondDisplay.DataTextField = TableDefinitions.ValidatorDisplaysMTTd._VDM_DESC.Name;
                    this.ddlSecondDisplay.DataValueField = TableDefinitions.ValidatorDisplaysMTTd._VDM_CODE.Name;
                    this.ddlSecondDisplay.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
                    this.ddlSecondDisplay.DataSource = (DataTable)res.ReturnObject;
                    this.ddlSecondDisplay.DataBind();
                }
                else
                {
                    this.MasterPage.JavaScriptAlert(res.GetErrorMessages());
                }
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message);
            }
        }
        /// <summary>
        /// Carrega o combo ddlUseFareRule 
        /// </summary>
        private void LoadComboUseFareRule()
        {
            try
            {
                // Item values are the additive parts of the combined fare rule. The save adds the
                // integration value to them, so they must stay at 16, 32 and 64 to match the
                // ranges PrepareToUpdate uses to split the sum.
                this.ddlUseFareRule.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
                this.ddlUseFareRule.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("UseFareRuleActual").ToString(), "16"));
                this.ddlUseFareRule.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("UseFareRulePurchasingPeriod").ToString(), "32"));
                this.ddlUseFareRule.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("UseFareRulePurchasingPeriodInDefineTime").ToString(), "64"));
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message);
            }
        }
        /// <summary>
        /// Carrega o combo ddlIntegFareRule 
        /// </summary>
        private void LoadComboUseFareIntegration()
        {
            try
            {
                // Integration values 1, 2 and 4 stay below 16, so adding one to any usage value
                // keeps the sum inside that usage's range; 32 + 4 = 36 is still under 64.
                this.ddlIntegFareRule.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
                this.ddlIntegFareRule.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("IntegrationFareRuleActual").ToString(), "1"));
                this.ddlIntegFareRule.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("IntegrationFareRulePurchasingPeriod").ToString(), "2"));
                this.ddlIntegFareRule.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("IntegrationFareRulePurchasingPeriodInDefineTime").ToString(), "4"));
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message);
            }
        }
        /// <summary>
        /// Carrega o list lstAllValCond 
        /// </summary>
        private void LoadListValidatorConditions()
        {
            var res = new OperationResult();
            try
            {
                res = WebAdminExternalInterfaces.Applications.GetValidatorConditions(LocalInstance.ConnectionInfo);
                if (res.IsValid)
                {
                    // Unlike the combos, these lists get no placeholder. The saved selection comes
                    // from hidListValCondSel, not from this control's selected items.
                    this.lstAllValCond.Items.Clear();
                    this.lstAllValCond.DataTextField = TableDefinitions.ValidatorConditionsTd._VC_DESC.Name;
                    this.lstAllValCond.DataValueField = TableDefinitions.ValidatorConditionsTd._VC_ID.Name;
                    this.lstAllValCond.DataSource = (DataTable)res.ReturnObject;
                    this.lstAllValCond.DataBind();
                }
                else
                {
                    this.MasterPage.JavaScriptAlert(res.GetErrorMessages());
                }
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message);
            }
        }
        /// <summary>
        /// Carrega o lsit lstAllValAction 
        /// </summary>
        private void LoadListValidatorActions()
        {
            var res = new OperationResult();
            try
            {
                // Validator actions are bound the same way; their chosen ids travel in
                // hidListValActionSel.
                res = WebAdminExternalInterfaces.Applications.GetValidatorActions(LocalInstance.ConnectionInfo);
                if (res.IsValid)
                {
                    this.lstAllValAction.Items.Clear();
                    this.lstAllValAction.DataTextField = TableDefinitions.ValidatorActionsTd._VA_DESC.Name;
                    this.lstAllValAction.DataValueField = TableDefinitions.ValidatorActionsTd._VA_ID.Name;
                    this.lstAllValAction.DataSource = (DataTable)res.ReturnObject;
                    this.lstAllValAction.DataBind();
                }
                else
                {
                    this.MasterPage.JavaScriptAlert(res.GetErrorMessages());
                }
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message);
            }
        }
        /// <summary>
        /// Carrega o lsit lstAllValStates 
        /// </summary>
        private void LoadListValidatorStates()
        {
            var res = new OperationResult();
            try
            {
                res = WebAdminExternalInterfaces.Applications.GetValidatorStates(LocalInstance.ConnectionInfo);
                if (res.IsValid)
                {
                    this.lstAllValStates.Items.Clear();
                    // Column names are literals here, so the table returned by GetValidatorStates
                    // must contain VS_SHORTDESC and VS_ID.
                    this.lstAllValStates.DataTextField = "VS_SHORTDESC";
                    this.lstAllValStates.DataValueField = "VS_ID";
                    this.lstAllValStates.DataSource = (DataTable)res.ReturnObject;
                    this.lstAllValStates.DataBind();
                }
                else
                {
                    this.MasterPage.JavaScriptAlert(res.GetErrorMessages());
                }
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message);
            }
        }
        /// <summary>
        /// Carrega o lsit IncompatibleApp 
        /// </summary>
        private void LoadListIncompatibleApp()
        {
            var res = new OperationResult();
            try
            {
                // Every application is listed, using an empty filter, including the one being
                // edited.
                res = WebAdminExternalInterfaces.Applications.ListApplications(LocalInstance.ConnectionInfo, new DataFieldCollection());
                if (res.IsValid)
                {
                    var dt = (DataTable)res.ReturnObject;
                    // A two-column helper table builds each item's value as "issuer|application"
                    // and its text as "issuer | application | short description". Issuer 3 with
                    // application 120 gets value "3|120", the format the save splits on '|'.
                    var dtAux = new DataTable();
                    dtAux.Columns.Add("ID");
                    dtAux.Columns.Add("VALUE");
                    foreach (DataRow item in dt.Rows)
                    {
                        dtAux.Rows.Add(item[TableDefinitions.ApplicationTd._ISS_ID.Name].ToString() + "|" + item[TableDefinitions.ApplicationTd._APP_ID.Name].ToString(), item[TableDefinitions.ApplicationTd._ISS_ID.Name].ToString() + " | " + item[TableDefinitions.ApplicationTd._APP_ID.Name].ToString() + " | " + item[TableDefinitions.ApplicationTd._APP_DESCSHORT.Name].ToString());
                    }
                    this.lstAllIncompatibleApp.Items.Clear();
                    this.lstAllIncompatibleApp.DataTextField = "VALUE";
                    this.lstAllIncompatibleApp.DataValueField = "ID";
                    this.lstAllIncompatibleApp.DataSource = dtAux;
                    this.lstAllIncompatibleApp.DataBind();
                }
                else
                {
                    this.MasterPage.JavaScriptAlert(res.GetErrorMessages());
                }
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message);
            }
        }
        /// <summary>
        /// Carrega o lsit lstAllTranspProviders 
        /// </summary>
        private void LoadListTransportProviders()
        {
            var res = new OperationResult();
            try
            {
                // Providers come from TransportProviders.LoadCombo rather than the Applications
                // interface; their ids travel in hidListTranspProvidersSel.
                res = TransportProviders.LoadCombo(LocalInstance.ConnectionInfo);
                if (res.IsValid)
                {
                    this.lstAllTranspProviders.Items.Clear();
                    this.lstAllTranspProviders.DataTextField = TableDefinitions.TransportProvidersTd._TP_DESC.Name;
                    this.lstAllTranspProviders.DataValueField = TableDefinitions.TransportProvidersTd._TP_ID.Name;
                    this.lstAllTranspProviders.DataSource = (DataTable)res.ReturnObject;
                    this.lstAllTranspProviders.DataBind();
                }
                else
                {
                    this.MasterPage.JavaScriptAlert(res.GetErrorMessages());
                }
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message);
            }
        }
        /// <summary>
        /// Carrega o lsit lstAllLineExceptions 
        /// </summary>
        private void LoadListLineExceptions()
        {
            var res = new OperationResult();
            try
            {
                res = WebAdminExternalInterfaces.Applications.GetLineExceptions(LocalInstance.ConnectionInfo);
                if (res.IsValid)
                {
                    this.lstAllLineExceptions.Items.Clear();
                    // Literal column names again: the table from GetLineExceptions must contain
                    // LM_DESC and LM_ID.
                    this.lstAllLineExceptions.DataTextField = "LM_DESC";
                    this.lstAllLineExceptions.DataValueField = "LM_ID";
                    this.lstAllLineExceptions.DataSource = (DataTable)res.ReturnObject;
                    this.lstAllLineExceptions.DataBind();
                }
                else
                {
                    this.MasterPage.JavaScriptAlert(res.GetErrorMessages());
                }
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message);
            }
        }

        /// <summary>
        /// Carrega o combo ddlStartTypeValidity
        /// </summary>
        private void LoadComboStartTypeValidity()
        {
            try
            {
                // Only two start types exist, "1" and "2"; PrepareToInsert picks "1".
                this.ddlStartTypeValidity.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("StartTypeValidityWithSales").ToString(), "1"));
                this.ddlStartTypeValidity.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("StartTypeValidityWithUse").ToString(), "2"));
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message);
            }
        }
        /// <summary>
        /// Carrega o combo ddlCreditAllows
        /// </summary>
        private void LoadComboCreditAllows()
        {
            try
            {
                // Yes/no combos use "0" for no and "1" for yes with no placeholder, so the save
                // always sends their value.
                this.ddlCreditAllows.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("DescriptionNo").ToString(), "0"));
                this.ddlCreditAllows.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("DescriptionYes").ToString(), "1"));
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message);
            }
        }
        /// <summary>
        /// Carrega o combo ddlDiscount
        /// </summary>
        private void LoadComboDiscountType()
        {
            try
            {
                // Discount types are "1" and "2", with "1" as the insert default.
                this.ddlDiscount.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("DiscountTypeSUBE").ToString(), "1"));
                this.ddlDiscount.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("DiscountTypeApplication").ToString(), "2"));
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message);
            }
        }
        /// <summary>
        /// Carrega o combo ddlAutoReloadPeriod
        /// </summary>
        private void LoadComboAutoReloadPeriod()
        {
            try
            {
                // The auto-reload period has a "-1" placeholder plus "1" to "3"; the placeholder
                // keeps _EASR_AUTORELOADPERIOD out of the sale rule.
                this.ddlAutoReloadPeriod.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
                this.ddlAutoReloadPeriod.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("DescriptionDay").ToString(), "1"));
                this.ddlAutoReloadPeriod.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("DescriptionWeek").ToString(), "2"));
                this.ddlAutoReloadPeriod.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("DescriptionMonth").ToString(), "3"));
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message);
            }
        }
        /// <summary>
        /// Carrega o combo ddlTimeGroup
        /// </summary>
        private void LoadComboTimeGroup()
        {
            try
            {
                // The time group offers "0" and "1"; PrepareToInsert selects "0".
                this.ddlTimeGroup.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("DescriptionNo").ToString(), "0"));
                this.ddlTimeGroup.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("DescriptionYes").ToString(), "1"));
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message);
            }
        }
        /// <summary>
        /// Carrega o combo ddlTravelPeriod
        /// </summary>
        private void LoadComboTravelPeriod()
        {
            try
            {
                // The travel period uses the same "-1" placeholder and "1" to "3" values as the
                // auto-reload period.
                this.ddlTravelPeriod.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
                this.ddlTravelPeriod.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("DescriptionDay").ToString(), "1"));
                this.ddlTravelPeriod.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("DescriptionWeek").ToString(), "2"));
                this.ddlTravelPeriod.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("DescriptionMonth").ToString(), "3"));
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message);
            }
        }
        /// <summary>
        /// Carrega o combo ddlValidateMaturity
        /// </summary>
        private void LoadComboValidateMataurity()
        {
            try
            {
                // The selected value is sent both to the application and to the sale rule on save.
                this.ddlValidateMaturity.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("DescriptionNo").ToString(), "0"));
                this.ddlValidateMaturity.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("DescriptionYes").ToString(), "1"));
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message);
            }
        }
        /// <summary>
        /// Carrega o combo dllCreditTransfer
        /// </summary>
        private void LoadComboCreditTransfer()
        {
            try
            {
                // Credit transfer uses "0" and "1", and PrepareToInsert resets it to "0".
                this.dllCreditTransfer.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("DescriptionNo").ToString(), "0"));
                this.dllCreditTransfer.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("DescriptionYes").ToString(), "1"));
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message);
            }
        }
        /// <summary>
        /// Carrega o combo ddlUpDataTable 
        /// </summary>
        private void LoadComboUpdatatable()
        {
            try
            {
                // PrepareToUpdate selects this combo by the stored _APP_UPDATEABLE text, which
                // must be "0" or "1".
                this.ddlUpDataTable.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("DescriptionNo").ToString(), "0"));
                this.ddlUpDataTable.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("DescriptionYes").ToString(), "1"));
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message);
            }
        }
        /// <summary>
        /// Carrega o combo ddlCreditExtraction
        /// </summary>
        private void LoadComboCreditExtraction()
        {
            try
            {
                // Credit extraction offers "0" and "1", and the save always sends the selected
                // one.
                this.ddlCreditExtraction.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("DescriptionNo").ToString(), "0"));
                this.ddlCreditExtraction.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("DescriptionYes").ToString(), "1"));
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message);
            }
        }

        #endregion

    }

}
