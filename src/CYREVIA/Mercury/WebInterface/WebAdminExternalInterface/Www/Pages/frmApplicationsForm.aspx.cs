/*
 * Lets an operator create or edit one application record, keyed by issuer and application id,
 * together with its child selections and one external sale rule. On the first request
 * Interface_LoadPage fills every combo and list. It then either loads the stored record through
 * PrepareToUpdate, using the APP and ISS query-string values, or resets the form through
 * PrepareToInsert. Chosen child items travel between server and browser as ';'-joined strings in
 * hidden fields: PrepareToUpdate writes them and Interface_SaveRegister splits them into one field
 * collection per row. Interface_SaveRegister passes every collection to a single Applications.Save
 * call, with an insert-or-update flag taken from whether the key fields are locked. Most methods
 * catch their own exceptions and show them through the master page's JavaScript alert.
 */
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;
namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages {
    using System;
    using System.Data;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Configuration;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using System.Web.Configuration;
    using System.Web.Profile;
    using CYREVIA.Mercury.DataObjects;
    using CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;
    using Applications = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.Applications;

    /// <summary>Página que realiza el registro de las Aplicaciones.</summary>
    public class frmApplicationsForm : BaseSeltefenPage {

        /// <summary>
        /// Panel count kept in the page for the client side. PrepareToUpdate writes "5" and
        /// PrepareToInsert empties it. No server code in this page reads it back.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hidQtyPanelLoad;
        /// <summary>
        /// Companion of hidQtyPanelLoad. It holds "1" after a stored record is loaded and is empty
        /// after PrepareToInsert. This page only writes it and never reads it.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hidLastPanelLoad;
        /// <summary>
        /// Chosen validator-condition ids as one ';'-joined string, such as "3;7". PrepareToUpdate
        /// fills it from the stored rows. Interface_SaveRegister turns each id into one child row
        /// and also scans it for the allow-recharge id. An empty value gives no condition rows at
        /// all.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hidListValCondSel;
        /// <summary>
        /// Chosen validator-action ids joined by ';'. PrepareToUpdate writes it from
        /// ListAppXValidatorAction, and the save splits it into one action row per id. Unlike
        /// states and providers, action rows get no status, date or user fields.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hidListValActionSel;
        /// <summary>
        /// Chosen validator-state ids joined by ';'. The save turns each id into one row and marks
        /// it Active with the current time and session user, whatever status the stored row had
        /// before.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hidListValStatesSel;
        /// <summary>
        /// Chosen incompatible applications as ';'-joined "ISS|APP" pairs, for example "1|5;1|8".
        /// The pair form matches the values bound in LoadListIncompatibleApp, so the save can split
        /// an item picked from that list without another lookup.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hidListIncompatibleAppSel;
        /// <summary>
        /// Chosen transport-provider ids joined by ';'. It is filled from
        /// ListTransportProvidersXApps when a record loads and split into one provider row per id
        /// on save.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hidListTranspProvidersSel;
        /// <summary>
        /// Chosen line-exception ids joined by ';'. It is filled from ListApplicationsXLineMT when
        /// a record loads and split into one line row per id on save.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hidListLineExceptionsSel;
        /// <summary>
        /// Id of the stored external sale rule. PrepareToUpdate sets it only when a sale-rule row
        /// exists. It stays empty for a new record, and the save then sends the rule with no
        /// EASR_ID field.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hidIdExtAppSaleRule;
        /// <summary>
        /// Holds "1" when PrepareToUpdate finds a function from 40 to 44, otherwise it is emptied.
        /// The server never reads it; it only carries the section-enabled state into the rendered
        /// page.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hidDdlSectionHab;
        /// <summary>
        /// Section id of the stored record, or empty. Interface_SaveRegister tests this field, not
        /// ddlSection, to decide whether a section is saved. When this field is empty, no AS_ID is
        /// sent, even if ddlSection shows a choice.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hidVlDdlSectionSel;
        /// <summary>
        /// Copy of the ValidatorConditionAllowRechargeId app setting, written on every request for
        /// the browser. Interface_SaveRegister reads the setting directly again instead of reading
        /// this field.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hidVCAllowRechargeId;

        protected System.Web.UI.WebControls.Literal litDataBasic;
        protected System.Web.UI.WebControls.Literal litDataSecurity;
        protected System.Web.UI.WebControls.Literal litBusinessRule;
        protected System.Web.UI.WebControls.Literal litDataUsageRecharge;
        protected System.Web.UI.WebControls.Literal litNetworkDataLoad;
        protected System.Web.UI.WebControls.Literal litIssuer;
        /// <summary>
        /// Issuer half of the record key. Its items are the ids of active issuers, after a "-1"
        /// placeholder. PrepareToUpdate selects the stored issuer and disables the control.
        /// </summary>
        protected System.Web.UI.WebControls.DropDownList ddlIssuer;
        protected System.Web.UI.WebControls.Literal litApp;
        /// <summary>
        /// Application-id half of the key, typed by the user. The main row and the sale rule get
        /// its text unchanged, while the child rows get it converted with DBToDecimal, or 0 when
        /// empty.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtApp;
        protected System.Web.UI.WebControls.Literal litDescShort;
        protected System.Web.UI.WebControls.TextBox txtDescShort;
        protected System.Web.UI.WebControls.Literal litDescLong;
        protected System.Web.UI.WebControls.TextBox txtDescLong;
        protected System.Web.UI.WebControls.Literal litPriority;
        /// <summary>
        /// The priority is sent as the typed text; this page does no numeric check on it.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtPriority;
        protected System.Web.UI.WebControls.Literal litFunction;
        /// <summary>
        /// Application function, bound from active functions with no placeholder. Its value decides
        /// whether a section applies: only 40 to 44 do.
        /// </summary>
        protected System.Web.UI.WebControls.DropDownList ddlFunction;
        protected System.Web.UI.WebControls.Literal litSection;
        /// <summary>
        /// Section combo, holding every section after a "-1" placeholder. It only matters for
        /// functions 40 to 44; ddlFunction_SelectedIndexChanged disables and clears it for the
        /// rest.
        /// </summary>
        protected System.Web.UI.WebControls.DropDownList ddlSection;
        protected System.Web.UI.WebControls.Literal litSectionFunction;
        /// <summary>
        /// Long description of the chosen section's function. It is for display only: the save
        /// never reads it.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtSectionFunction;
        /// <summary>
        /// Hidden lookup list from section id to function long description. It is bound from the
        /// same section query result as ddlSection, so both use the same ids.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlSelect ddlSectionDescSecFunc;
        protected System.Web.UI.WebControls.Literal litStatisticalUsage;
        protected System.Web.UI.WebControls.DropDownList ddlStatisticalUsage;
        protected System.Web.UI.WebControls.Literal litStatisticalIntegr;
        protected System.Web.UI.WebControls.DropDownList ddlStatisticalIntegr;
        protected System.Web.UI.WebControls.Literal litSamAppGroup;
        protected System.Web.UI.WebControls.DropDownList ddlSamAppGroup;
        protected System.Web.UI.WebControls.Literal litStatus;
        /// <summary>
        /// Status radio list with Active as item 0 and Inactive as item 1, both added by
        /// LoadCheckStatus.
        /// </summary>
        protected System.Web.UI.WebControls.RadioButtonList rblStatus;
        protected System.Web.UI.WebControls.Literal litIssuerPn2;
        protected System.Web.UI.WebControls.TextBox txtIssuerPn2;
        protected System.Web.UI.WebControls.Literal litAppPn2;
        protected System.Web.UI.WebControls.TextBox txtAppPn2;
        protected System.Web.UI.WebControls.Literal litKeyType;
        protected System.Web.UI.WebControls.DropDownList ddlKeyType;
        protected System.Web.UI.WebControls.Literal litLevelMaskA;
        protected System.Web.UI.WebControls.TextBox txtLevelMaskA;
        protected System.Web.UI.WebControls.Literal litLevelKeyA;
        protected System.Web.UI.WebControls.TextBox txtLevelKeyA;
        protected System.Web.UI.WebControls.Literal litLevelMaskB;
        protected System.Web.UI.WebControls.TextBox txtLevelMaskB;
        protected System.Web.UI.WebControls.Literal litLevelKeyB;
        protected System.Web.UI.WebControls.TextBox txtLevelKeyB;
        protected System.Web.UI.WebControls.Literal litIssuerPn3;
        protected System.Web.UI.WebControls.TextBox txtIssuerPn3;
        protected System.Web.UI.WebControls.Literal litAppPn3;
        protected System.Web.UI.WebControls.TextBox txtAppPn3;
        protected System.Web.UI.WebControls.Literal litPrimaryDisplay;
        protected System.Web.UI.WebControls.DropDownList ddlPrimaryDisplay;
        protected System.Web.UI.WebControls.Literal litUseFareRule;
        /// <summary>
        /// Use part of the combined fare rule. Its values are "-1", 16, 32 or 64.
        /// </summary>
        protected System.Web.UI.WebControls.DropDownList ddlUseFareRule;
        protected System.Web.UI.WebControls.Literal litAutoReloadValue;
        protected System.Web.UI.WebControls.TextBox txtAutoReloadValue;
        protected System.Web.UI.WebControls.Literal litExpQtyDays;
        protected System.Web.UI.WebControls.TextBox txtExpQtyDays;
        protected System.Web.UI.WebControls.Literal litSecondDisplay;
        protected System.Web.UI.WebControls.DropDownList ddlSecondDisplay;
        protected System.Web.UI.WebControls.Literal litIntegFareRule;
        /// <summary>
        /// Integration part of the combined fare rule. Its values are "-1", 1, 2 or 4.
        /// </summary>
        protected System.Web.UI.WebControls.DropDownList ddlIntegFareRule;
        protected System.Web.UI.WebControls.Literal litNegativeValueLimit;
        protected System.Web.UI.WebControls.TextBox txtNegativeValueLimit;
        protected System.Web.UI.WebControls.Literal litExpDataBase;
        protected System.Web.UI.WebControls.TextBox txtExpDataBase;
        protected System.Web.UI.WebControls.Literal litPassbackTime1;
        protected System.Web.UI.WebControls.TextBox txtPassbackTime1;
        protected System.Web.UI.WebControls.Literal litFareRulePeriod;
        protected System.Web.UI.WebControls.TextBox txtFareRulePeriod;
        protected System.Web.UI.WebControls.Literal litExpDisplayID;
        protected System.Web.UI.WebControls.TextBox txtExpDisplayID;
        protected System.Web.UI.WebControls.Literal litExpQtyWarning;
        protected System.Web.UI.WebControls.TextBox txtExpQtyWarning;
        protected System.Web.UI.WebControls.Literal lblUpDataTable;
        protected System.Web.UI.WebControls.DropDownList ddlUpDataTable;
        protected System.Web.UI.WebControls.Literal litPassbackTime2;
        protected System.Web.UI.WebControls.TextBox txtPassbackTime2;
        protected System.Web.UI.WebControls.Literal litExpWarnDisplayID;
        protected System.Web.UI.WebControls.TextBox txtExpWarnDisplayID;
        protected System.Web.UI.WebControls.Literal litIntegrationTime;
        protected System.Web.UI.WebControls.TextBox txtIntegrationTime;
        protected System.Web.UI.WebControls.Literal litIntegrationQty;
        protected System.Web.UI.WebControls.TextBox txtIntegrationQty;
        protected System.Web.UI.WebControls.Literal litMaxValue;
        protected System.Web.UI.WebControls.TextBox txtMaxValue;
        protected System.Web.UI.WebControls.Literal litValQtyDay;
        protected System.Web.UI.WebControls.TextBox txtValQtyDay;
        protected System.Web.UI.WebControls.Literal litAvailableValCond;
        /// <summary>
        /// Every validator condition, bound by LoadListValidatorConditions. The save never reads
        /// lstInsValCond; the chosen ids reach the server only through hidListValCondSel.
        /// </summary>
        protected System.Web.UI.WebControls.ListBox lstAllValCond;
        protected System.Web.UI.WebControls.Literal litSelectedValCond;
        protected System.Web.UI.WebControls.ListBox lstInsValCond;
        protected System.Web.UI.WebControls.Literal litIssuerPn4;
        protected System.Web.UI.WebControls.TextBox txtIssuerPn4;
        protected System.Web.UI.WebControls.Literal litAppPn4;
        protected System.Web.UI.WebControls.TextBox txtAppPn4;
        protected System.Web.UI.WebControls.Literal litAvailableValAction;
        protected System.Web.UI.WebControls.ListBox lstAllValAction;
        protected System.Web.UI.WebControls.Literal litSelectedValAction;
        protected System.Web.UI.WebControls.ListBox lstInsValAction;
        protected System.Web.UI.WebControls.Panel pnlListValAction;
        protected System.Web.UI.WebControls.Literal litAvailableValStates;
        protected System.Web.UI.WebControls.ListBox lstAllValStates;
        protected System.Web.UI.WebControls.Literal litSelectedValStates;
        protected System.Web.UI.WebControls.ListBox lstInsValStates;
        protected System.Web.UI.WebControls.Panel pnlListValStates;
        protected System.Web.UI.WebControls.Literal litAvailableTranspProviders;
        protected System.Web.UI.WebControls.ListBox lstAllTranspProviders;
        protected System.Web.UI.WebControls.Literal litSelectedTranspProviders;
        protected System.Web.UI.WebControls.ListBox lstInsTranspProviders;
        protected System.Web.UI.WebControls.Panel pnlListTranspProviders;
        protected System.Web.UI.WebControls.Literal litAvailableLineExceptions;
        protected System.Web.UI.WebControls.ListBox lstAllLineExceptions;
        protected System.Web.UI.WebControls.Literal litSelectedLineExceptions;
        protected System.Web.UI.WebControls.ListBox lstInsLineExceptions;
        protected System.Web.UI.WebControls.Panel pnlListLineExceptions;
        protected System.Web.UI.WebControls.Literal litIssuerPn5;
        protected System.Web.UI.WebControls.TextBox txtIssuerPn5;
        protected System.Web.UI.WebControls.Literal litAppPn5;
        protected System.Web.UI.WebControls.TextBox txtAppPn5;
        protected System.Web.UI.WebControls.Literal litAutoReloadQty;
        protected System.Web.UI.WebControls.TextBox txtAutoReloadQty;
        protected System.Web.UI.WebControls.Literal litValStartDate;
        protected System.Web.UI.WebControls.TextBox txtValStartDate;
        protected System.Web.UI.WebControls.Literal litPrice;
        protected System.Web.UI.WebControls.TextBox txtPrice;
        protected System.Web.UI.WebControls.Literal litAutoReloadPeriod;
        protected System.Web.UI.WebControls.DropDownList ddlAutoReloadPeriod;
        protected System.Web.UI.WebControls.Literal litValEndDate;
        protected System.Web.UI.WebControls.TextBox txtValEndDate;
        protected System.Web.UI.WebControls.Literal litFuturePrice;
        protected System.Web.UI.WebControls.TextBox txtFuturePrice;
        protected System.Web.UI.WebControls.Literal litTimeGroup;
        protected System.Web.UI.WebControls.DropDownList ddlTimeGroup;
        protected System.Web.UI.WebControls.Literal litSalesStartDate;
        protected System.Web.UI.WebControls.TextBox txtSalesStartDate;
        protected System.Web.UI.WebControls.Literal litFutureDate;
        protected System.Web.UI.WebControls.TextBox txtFutureDate;
        protected System.Web.UI.WebControls.Literal litTravelQty;
        protected System.Web.UI.WebControls.TextBox txtTravelQty;
        protected System.Web.UI.WebControls.Literal litSalesEndDate;
        protected System.Web.UI.WebControls.TextBox txtSalesEndDate;
        protected System.Web.UI.WebControls.Literal litCreditAllows;
        protected System.Web.UI.WebControls.DropDownList ddlCreditAllows;
        protected System.Web.UI.WebControls.Literal litTravelPeriod;
        protected System.Web.UI.WebControls.DropDownList ddlTravelPeriod;
        protected System.Web.UI.WebControls.Literal litMinSellQty;
        protected System.Web.UI.WebControls.TextBox txtMinSellQty;
        protected System.Web.UI.WebControls.Literal litMinCreditQty;
        protected System.Web.UI.WebControls.TextBox txtMinCreditQty;
        protected System.Web.UI.WebControls.Literal litCreditTransfer;
        protected System.Web.UI.WebControls.DropDownList dllCreditTransfer;
        protected System.Web.UI.WebControls.Literal litMaxSellQty;
        protected System.Web.UI.WebControls.TextBox txtMaxSellQty;
        protected System.Web.UI.WebControls.Literal litMaxCreditQty;
        protected System.Web.UI.WebControls.TextBox txtMaxCreditQty;
        protected System.Web.UI.WebControls.Literal litCreditExtraction;
        protected System.Web.UI.WebControls.DropDownList ddlCreditExtraction;
        protected System.Web.UI.WebControls.Literal litStartTypeValidity;
        protected System.Web.UI.WebControls.DropDownList ddlStartTypeValidity;
        protected System.Web.UI.WebControls.Literal litDiscount;
        protected System.Web.UI.WebControls.DropDownList ddlDiscount;
        protected System.Web.UI.WebControls.Literal litValidateMaturity;
        protected System.Web.UI.WebControls.DropDownList ddlValidateMaturity;
        protected System.Web.UI.WebControls.Literal litAvaiableIncompatibleApp;
        /// <summary>
        /// Every application as an "ISS|APP" value, the record being edited included, so the list
        /// does not leave out the current application.
        /// </summary>
        protected System.Web.UI.WebControls.ListBox lstAllIncompatibleApp;
        protected System.Web.UI.WebControls.Literal litSelectedIncompatibleApp;
        protected System.Web.UI.WebControls.ListBox lstInsIncompatibleApp;
        protected System.Web.UI.WebControls.Panel pnlListIncompatibleApp;
        /// <summary>
        /// Save button. PrepareToInsert and PrepareToUpdate switch its caption and its client
        /// confirm text between the insert and update wording.
        /// </summary>
        protected System.Web.UI.WebControls.Button btnSave;
        protected System.Web.UI.HtmlControls.HtmlGenericControl fdsFilterArea;

        /// <summary>Gets the profile.</summary>
        protected DefaultProfile Profile {
            // Casts the context profile to DefaultProfile. If the configured profile is of another
            // type, the cast throws InvalidCastException.
            get { return ((DefaultProfile)(this.Context.Profile)); }
        }

        /// <summary>Gets the application instance.</summary>
        protected HttpApplication ApplicationInstance {
            // Shortcut to the HttpApplication serving the current request.
            get { return this.Context.ApplicationInstance; }
        }

        /// <summary>Maneja el evento de la página Page_Load.</summary>
        /// <param name="sender">Objeto</param>
        /// <param name="e">Argumento del evento</param>
        protected void Page_Load(object sender, System.EventArgs e) {
            // All loading goes through Interface_LoadPage. Page_Load runs before postback control
            // events, so on a save postback btnSave_Click finds the controls already restored.
            this.Interface_LoadPage();
        }

        /// <summary>Maneja el evento del botón btnSave click.</summary>
        /// <param name="sender">Objeto</param>
        /// <param name="e">Argumento del evento</param>
        protected void btnSave_Click(object sender, System.EventArgs e) {
            // By the time this runs, Interface_LoadPage has already handled the postback. On a
            // postback that only refreshes the recharge id and the update heading, so the form
            // values come straight from the browser.
            this.Interface_SaveRegister();
        }

        /// <summary>Maneja el evento ddlFunction_SelectedIndexChanged.  Habilita la lista desplegable de Sección según la función seleccionada en el combo.</summary>
        /// <param name="sender">Objeto</param>
        /// <param name="e">Argumento del evento</param>
        protected void ddlFunction_SelectedIndexChanged(object sender, System.EventArgs e) {
            try {
                // Only functions 40 to 44 take a section. For any other function, the section
                // dropdown is disabled.
                if(ddlFunction.SelectedValue == "40" || ddlFunction.SelectedValue == "41" || ddlFunction.SelectedValue == "42" || ddlFunction.SelectedValue == "43" || ddlFunction.SelectedValue == "44") {
                    ddlSection.Enabled = true;
                } else {
                    ddlSection.Enabled = false;
                }

                if(!ddlSection.Enabled) {
                    // A disabled section is cleared, so its old value and description do not stay
                    // on the form.
                    ddlSection.SelectedValue = null;
                    txtSectionFunction.Text = String.Empty;
                }
            } catch(System.Exception ex) {
                // Alert kind 0 is used for every failure on this page. Kind 1 is used only for the
                // messages after a successful save.
                this.MasterPage.JavaScriptAlert(ex.Message, ((byte)(0)));
            }
        }

        /// <summary>Maneja el evento ddlSection_SelectedIndexChanged.  Trae la descripción de la función según la sección ya que se requiere para carga rápida.</summary>
        /// <param name="sender">Objeto</param>
        /// <param name="e">Argumento del evento</param>
        protected void ddlSection_SelectedIndexChanged(object sender, System.EventArgs e) {
            // An empty condition is filled below with the section id alone.
            CYREVIA.Mercury.DataObjects.DataFieldCollection condition = new CYREVIA.Mercury.DataObjects.DataFieldCollection();
            // This default result is replaced by the GetAppSections call. It is only read when
            // that call is made.
            CYREVIA.Mercury.DataObjects.OperationResult opResult = new CYREVIA.Mercury.DataObjects.OperationResult();
            try {
                // Clearing first means that the placeholder, a failed lookup or an exception all
                // leave the description empty, never showing the previous section's text.
                txtSectionFunction.Text = String.Empty;
                // "-1" is the "select" placeholder, so no lookup is done for it.
                if (ddlSection.SelectedValue != (-1).ToString())
                {
                    // The filter is the chosen section id, so the query returns the rows for that
                    // section only.
                    condition.Add(TableDefinitions.ApplicationSectionTd._AS_ID, ddlSection.SelectedValue);
                    // The same query that fills ddlSection unfiltered. Its table carries the
                    // ASF_LONGDESC column, which is why the description can be read from it here.
                    opResult = Applications.GetAppSections(Www.LocalInstance.ConnectionInfo, condition);
                    if (opResult.IsValid)
                    {
                        // This reads the first returned row, so it depends on the section id
                        // matching at least one row.
                        txtSectionFunction.Text = ((System.Data.DataTable)opResult.ReturnObject).Rows[0][TableDefinitions.ApplicationSectionFunctionTd._ASF_LONGDESC.Name].ToString();
                    }
                    else
                    {
                        // A failed query leaves the description empty and shows the data layer's
                        // error messages.
                        this.MasterPage.JavaScriptAlert(opResult.GetErrorMessages(), ((byte)(0)));
                    }
                }
            }
            catch(System.Exception ex) {
                // An exception, including an empty result table at Rows[0], lands here and is
                // shown as an alert, with the description already cleared.
                this.MasterPage.JavaScriptAlert(ex.Message, ((byte)(0)));
            }
        }

        /// <summary>Hace la funcionalidad de carga controles</summary>
        private void Interface_LoadPage() {
            try {
                // These four switches on the base page are set before base.LoadHeader is called
                // below, so whatever LoadHeader does with them sees them set.
                base.HasMaskedInput = true;
                base.HasGrid = true;
                base.HasCalendar = true;
                base.HasValidation = true;
                // The header is loaded on every request, postbacks included, before any combo is
                // filled.
                base.LoadHeader();
                // This is refreshed on every request, postbacks included, so client script always
                // sees the configured id.
                hidVCAllowRechargeId.Value = System.Configuration.ConfigurationManager.AppSettings["ValidatorConditionAllowRechargeId"];
                // Lists and combos are filled only on the first request. On postbacks they come
                // back from view state.
                if (!this.Page.IsPostBack) {
                    // Every loader must finish before PrepareToUpdate or PrepareToInsert. Those
                    // two set SelectedValue and Items[0] on these controls, which need the items
                    // to exist already.
                    this.LoadComboIssuer();
                    // This must run before PrepareToInsert or PrepareToUpdate, because both reach
                    // rblStatus.Items[0].
                    this.LoadCheckStatus();
                    this.LoadComboApplicationFunctions();
                    // The sections load after the functions. Both are needed before
                    // PrepareToUpdate decides whether the stored section applies.
                    this.LoadComboApplicationSections();
                    this.LoadComboStatisticalUsage();
                    this.LoadComboStatisticalIntegration();
                    this.LoadComboSamAppGroup();
                    this.LoadComboKeyTypes();
                    this.LoadComboPrimaryDisplay();
                    this.LoadComboSecondDisplay();
                    this.LoadComboUseFareRule();
                    this.LoadComboUseFareIntegration();
                    // The next five list loaders fill only the "all" lists. The chosen items are
                    // restored later through the hidden fields.
                    this.LoadListValidatorConditions();
                    this.LoadListValidatorActions();
                    this.LoadListValidatorStates();
                    this.LoadListTransportProviders();
                    this.LoadListLineExceptions();
                    // Lists every application, including the one about to be loaded for update.
                    this.LoadListIncompatibleApp();
                    // The remaining combos are fixed lists built from resource text. Several have
                    // no placeholder, so PrepareToInsert picks their starting value.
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
                    // An update needs both APP and ISS in the query string. Anything else opens
                    // the form empty for insert.
                    if((this.Page.Request.QueryString["APP"] != null && !String.IsNullOrEmpty(this.Page.Request.QueryString["APP"]) && this.Page.Request.QueryString["ISS"] != null && !String.IsNullOrEmpty(this.Page.Request.QueryString["ISS"]))) {
                        // Update mode: this locks the key fields and fills the form and hidden
                        // lists from the stored record.
                        this.PrepareToUpdate();
                    }
                    else {
                        // Insert mode: this clears every field and hidden list and sets the combo
                        // defaults.
                        this.PrepareToInsert();
                    }
                }
                // This runs on every request, not only the first, so the update heading is also
                // set after postbacks.
                if(this.Page.Request.QueryString["APP"] != null && !String.IsNullOrEmpty(this.Page.Request.QueryString["APP"]) && this.Page.Request.QueryString["ISS"] != null && !String.IsNullOrEmpty(this.Page.Request.QueryString["ISS"])) {
                    // The heading text comes from the page's local resources under the key
                    // PageH3.Update.
                    this.MasterPage.PageH3 = this.GetLocalResourceObject("PageH3.Update").ToString();
                }
            } catch(System.Exception ex) {
                // Any exception stops the loading at that point. Controls filled before the
                // failure keep their values.
                this.MasterPage.JavaScriptAlert(ex.Message, ((byte)(0)));
            }
        }

        /// <summary>Hace la funcionalidad de insertar o actualizar.</summary>
        private void Interface_SaveRegister() {
            // This starting value is always replaced by the check on txtApp and ddlIssuer below.
            bool isNewTransact = true;
            // This becomes true only when the configured allow-recharge condition id is among the
            // chosen conditions.
            bool banVcAllow = false;
            // A fresh result is valid until an error message is added. That lets the auto-reload
            // check block the save without throwing.
            CYREVIA.Mercury.DataObjects.OperationResult opResult = new CYREVIA.Mercury.DataObjects.OperationResult();
            // This holds the fields of the main application row. Fields left empty on the form are
            // simply not added.
            CYREVIA.Mercury.DataObjects.DataFieldCollection condition = new CYREVIA.Mercury.DataObjects.DataFieldCollection();
            // condition2 to condition5 are reassigned to a new collection for each child row, so
            // no two list entries share one collection.
            CYREVIA.Mercury.DataObjects.DataFieldCollection condition2 = new CYREVIA.Mercury.DataObjects.DataFieldCollection();
            CYREVIA.Mercury.DataObjects.DataFieldCollection condition3 = new CYREVIA.Mercury.DataObjects.DataFieldCollection();
            CYREVIA.Mercury.DataObjects.DataFieldCollection condition4 = new CYREVIA.Mercury.DataObjects.DataFieldCollection();
            CYREVIA.Mercury.DataObjects.DataFieldCollection condition5 = new CYREVIA.Mercury.DataObjects.DataFieldCollection();
            CYREVIA.Mercury.DataObjects.DataFieldCollection conditionIncompApp = new CYREVIA.Mercury.DataObjects.DataFieldCollection();
            // This holds the fields of the single external sale rule, saved in the same Save call.
            CYREVIA.Mercury.DataObjects.DataFieldCollection conditionExternalAppSaleRule = new CYREVIA.Mercury.DataObjects.DataFieldCollection();
            // One list per child table. A list stays empty when its hidden field is empty, and
            // Save still receives it.
            List<CYREVIA.Mercury.DataObjects.DataFieldCollection> appXValidatorConditions = new List<CYREVIA.Mercury.DataObjects.DataFieldCollection>();
            List<CYREVIA.Mercury.DataObjects.DataFieldCollection> appXValidatorActions = new List<CYREVIA.Mercury.DataObjects.DataFieldCollection>();
            List<CYREVIA.Mercury.DataObjects.DataFieldCollection> appXValidatorStates = new List<CYREVIA.Mercury.DataObjects.DataFieldCollection>();
            List<CYREVIA.Mercury.DataObjects.DataFieldCollection> appXVTransportProviders = new List<CYREVIA.Mercury.DataObjects.DataFieldCollection>();
            List<CYREVIA.Mercury.DataObjects.DataFieldCollection> appXVLineExceptions = new List<CYREVIA.Mercury.DataObjects.DataFieldCollection>();
            List<CYREVIA.Mercury.DataObjects.DataFieldCollection> appXDIncompatibleApp = new List<CYREVIA.Mercury.DataObjects.DataFieldCollection>();
            try {
                // Whether this is an insert or an update is read from the form. PrepareToUpdate
                // disables both txtApp and ddlIssuer, so if either is still enabled the save is
                // treated as a new record.
                if(!(this.txtApp.Enabled || this.ddlIssuer.Enabled))
                    isNewTransact = false;
                else
                    isNewTransact = true;
                // The issuer key is added only when a real issuer is chosen. With the placeholder,
                // the main row gets no ISS_ID at all.
                if(ddlIssuer.SelectedValue != (-1).ToString()) {
                    // The issuer and app are each sent twice, as the key and as the _ORIG key,
                    // both with the value from the form.
                    condition.Add(TableDefinitions.ApplicationTd._ISS_ID, ddlIssuer.SelectedValue);
                }
                if(ddlIssuer.SelectedValue != (-1).ToString()) {
                    condition.Add(TableDefinitions.ApplicationTd._ISS_ID_ORIG, ddlIssuer.SelectedValue);
                }
                // The typed application id goes in as text. The child rows below get it through
                // DBToDecimal instead.
                if(!String.IsNullOrEmpty(txtApp.Text)) {
                    condition.Add(TableDefinitions.ApplicationTd._APP_ID, txtApp.Text);
                }
                if(!String.IsNullOrEmpty(txtApp.Text)) {
                    condition.Add(TableDefinitions.ApplicationTd._APP_ID_ORIG, txtApp.Text);
                }
                // Like most optional text fields here, an empty description is left out of the
                // collection, not sent as an empty string.
                if(!String.IsNullOrEmpty(txtDescShort.Text)) {
                    condition.Add(TableDefinitions.ApplicationTd._APP_DESCSHORT, txtDescShort.Text);
                }
                if(!String.IsNullOrEmpty(txtDescLong.Text)) {
                    condition.Add(TableDefinitions.ApplicationTd._APP_DESCLONG, txtDescLong.Text);
                }
                // The priority goes in as typed text.
                if(!String.IsNullOrEmpty(txtPriority.Text)) {
                    condition.Add(TableDefinitions.ApplicationTd._APP_PRIORITY, txtPriority.Text);
                }
                // ddlFunction has no "-1" item, so this test passes for whichever bound function
                // is selected.
                if(ddlFunction.SelectedValue != (-1).ToString()) {
                    condition.Add(TableDefinitions.ApplicationTd._AF_ID, ddlFunction.SelectedValue);
                }
                // The section is only sent when the hidden field carries a section value. The
                // value itself is taken from ddlSection.
                if(hidVlDdlSectionSel.Value != (-1).ToString() && !String.IsNullOrEmpty(hidVlDdlSectionSel.Value)) {
                    // The value comes from ddlSection even though the test reads the hidden field,
                    // so the two must point at the same section when saving.
                    condition.Add(TableDefinitions.ApplicationTd._AS_ID, ddlSection.SelectedValue);
                }
                // Each combo below follows the same rule: "-1" means not chosen, and that field is
                // then left out.
                if(ddlStatisticalUsage.SelectedValue != (-1).ToString()) {
                    condition.Add(TableDefinitions.ApplicationTd._SF_ID, ddlStatisticalUsage.SelectedValue);
                }
                if(ddlStatisticalIntegr.SelectedValue != (-1).ToString()) {
                    condition.Add(TableDefinitions.ApplicationTd._SF_ID_INTEGRATION, ddlStatisticalIntegr.SelectedValue);
                }
                if(ddlSamAppGroup.SelectedValue != (-1).ToString()) {
                    condition.Add(TableDefinitions.ApplicationTd._SAG_ID, ddlSamAppGroup.SelectedValue);
                }
                // The same maturity choice is also sent with the sale rule further down. Since the
                // combo has no placeholder, both always get it.
                if(ddlValidateMaturity.SelectedValue != (-1).ToString()) {
                    condition.Add(TableDefinitions.ApplicationTd._APP_CHECKVALDATE, ddlValidateMaturity.SelectedValue);
                }
                // Status is always sent. rblStatus always has a selection, because LoadCheckStatus
                // selects item 0.
                condition.Add(TableDefinitions.ApplicationTd._APP_STATUS, rblStatus.SelectedValue);
                // The registration date and user are stamped on every save, on updates as well as
                // inserts.
                condition.Add(TableDefinitions.ApplicationTd._APP_REGDATE, DateTime.Now);
                // TruncName comes from the session user of the base page.
                condition.Add(TableDefinitions.ApplicationTd._APP_REGUSER, base.SessionUser.TruncName);
                if(ddlKeyType.SelectedValue != (-1).ToString()) {
                    // KT_CODE is the value field bound in LoadComboKeyTypes.
                    condition.Add(TableDefinitions.ApplicationTd._KT_CODE, ddlKeyType.SelectedValue);
                }
                if(!String.IsNullOrEmpty(txtLevelMaskA.Text)) {
                    // The key masks and levels go in as typed text, each only when filled in.
                    condition.Add(TableDefinitions.ApplicationTd._APP_KEYBITMASKA, txtLevelMaskA.Text);
                }
                if(!String.IsNullOrEmpty(txtLevelKeyA.Text)) {
                    condition.Add(TableDefinitions.ApplicationTd._APP_KEYLEVELA, txtLevelKeyA.Text);
                }
                if(!String.IsNullOrEmpty(txtLevelMaskB.Text)) {
                    condition.Add(TableDefinitions.ApplicationTd._APP_KEYBITMASKB, txtLevelMaskB.Text);
                }
                if(!String.IsNullOrEmpty(txtLevelKeyB.Text)) {
                    condition.Add(TableDefinitions.ApplicationTd._APP_KEYLEVELB, txtLevelKeyB.Text);
                }
                if(ddlPrimaryDisplay.SelectedValue != (-1).ToString()) {
                    // VDM_CODE is the value field of both display combos. The primary display is
                    // stored under VDM_CODE and the second one under APP_DISPID2.
                    condition.Add(TableDefinitions.ApplicationTd._VDM_CODE, ddlPrimaryDisplay.SelectedValue);
                }
                if(ddlSecondDisplay.SelectedValue != (-1).ToString()) {
                    condition.Add(TableDefinitions.ApplicationTd._APP_DISPID2, ddlSecondDisplay.SelectedValue);
                }
                if(!String.IsNullOrEmpty(txtPassbackTime1.Text)) {
                    // Passback times are sent as typed text and only when filled in.
                    condition.Add(TableDefinitions.ApplicationTd._APP_PBTIME1, txtPassbackTime1.Text);
                }
                if(!String.IsNullOrEmpty(txtPassbackTime2.Text)) {
                    condition.Add(TableDefinitions.ApplicationTd._APP_PBTIME2, txtPassbackTime2.Text);
                }
                // Integration time and quantity, negative limit and auto-reload value are always
                // sent, converted through DBToDecimal, even when left empty. PrepareToInsert
                // starts them at "0".
                condition.Add(TableDefinitions.ApplicationTd._APP_TRANSFERTIME, Extensions.DBToDecimal(txtIntegrationTime.Text));
                condition.Add(TableDefinitions.ApplicationTd._APP_TRANSFERQTY, Extensions.DBToDecimal(txtIntegrationQty.Text));
                // The maximum value is sent as text only when filled in, unlike the integration
                // fields just above.
                if(!String.IsNullOrEmpty(txtMaxValue.Text)) {
                    condition.Add(TableDefinitions.ApplicationTd._APP_MAXVALUE, txtMaxValue.Text);
                }
                if(ddlUseFareRule.SelectedValue != (-1).ToString()) {
                    condition.Add(TableDefinitions.ApplicationTd._APP_FARERULE, ddlUseFareRule.SelectedValue);
                }
                else {
                    // With no use rule chosen, the stored value starts at 0, so the sum is just
                    // the integration rule, or 0 if none is chosen.
                    condition.Add(TableDefinitions.ApplicationTd._APP_FARERULE, 0);
                }
                if(ddlIntegFareRule.SelectedValue != (-1).ToString()) {
                    // APP_FARERULE holds two choices in one number. The use rule is 16, 32 or 64,
                    // and the integration rule (1, 2 or 4) is added to it. For example, 32 + 2
                    // gives 34. PrepareToUpdate splits the number back into its two parts.
                    condition[TableDefinitions.ApplicationTd._APP_FARERULE] = Extensions.DBToDecimal(condition[TableDefinitions.ApplicationTd._APP_FARERULE]) + Extensions.DBToDecimal(ddlIntegFareRule.SelectedValue);
                }
                if(!String.IsNullOrEmpty(txtFareRulePeriod.Text)) {
                    // The fare grace period is sent as typed text.
                    condition.Add(TableDefinitions.ApplicationTd._APP_FAREGRACEPERIOD, txtFareRulePeriod.Text);
                }
                // Both values go through DBToDecimal even when the text box is empty.
                condition.Add(TableDefinitions.ApplicationTd._APP_NEGATIVEVALUELIMIT, Extensions.DBToDecimal(txtNegativeValueLimit.Text));
                condition.Add(TableDefinitions.ApplicationTd._APP_AUTORELOADVALUE, Extensions.DBToDecimal(txtAutoReloadValue.Text));
                if(ddlUpDataTable.SelectedValue != (-1).ToString()) {
                    // ddlUpDataTable has only the values 0 and 1 and no placeholder, so
                    // APP_UPDATEABLE is always sent.
                    condition.Add(TableDefinitions.ApplicationTd._APP_UPDATEABLE, ddlUpDataTable.SelectedValue);
                }
                if(!String.IsNullOrEmpty(txtValQtyDay.Text)) {
                    condition.Add(TableDefinitions.ApplicationTd._APP_VALQTYDAY, txtValQtyDay.Text);
                }
                if(!String.IsNullOrEmpty(txtExpQtyDays.Text)) {
                    condition.Add(TableDefinitions.ApplicationTd._APP_EXPQTYDAYS, txtExpQtyDays.Text);
                }
                if(!String.IsNullOrEmpty(txtExpDataBase.Text)) {
                    // The expiry base date is sent as text in the form's own format, the format
                    // PrepareToUpdate writes with DateTimeOutPut.
                    condition.Add(TableDefinitions.ApplicationTd._APP_EXPDATEBASE, txtExpDataBase.Text);
                }
                if(!String.IsNullOrEmpty(txtExpQtyWarning.Text)) {
                    condition.Add(TableDefinitions.ApplicationTd._APP_EXPQTYWARNING, txtExpQtyWarning.Text);
                }
                if(!String.IsNullOrEmpty(txtExpWarnDisplayID.Text)) {
                    condition.Add(TableDefinitions.ApplicationTd._APP_EXPWARNDISPLAYID, txtExpWarnDisplayID.Text);
                }
                if(!String.IsNullOrEmpty(txtExpDisplayID.Text)) {
                    condition.Add(TableDefinitions.ApplicationTd._APP_EXPDISPLAYID, txtExpDisplayID.Text);
                }
                if(!String.IsNullOrEmpty(hidListValCondSel.Value)) {
                    // Each child block keeps its own copy of the issuer and app keys, converted
                    // the same way.
                    decimal _issuerId = 0;
                    decimal _appId = 0;
                    // The issuer and app default to 0 when not chosen, so the child rows always
                    // carry numeric keys.
                    if(ddlIssuer.SelectedValue != (-1).ToString()) {
                        _issuerId = Extensions.DBToDecimal(ddlIssuer.SelectedValue);
                    }
                    if(!String.IsNullOrEmpty(txtApp.Text)) {
                        _appId = Extensions.DBToDecimal(txtApp.Text);
                    }
                    // This is compared as an exact string with each item. For example, with the
                    // setting "12" and the field "3;12", the second item matches and banVcAllow
                    // becomes true.
                    string _idvCAllowRecharge = System.Configuration.ConfigurationManager.AppSettings["ValidatorConditionAllowRechargeId"];
                    if(hidListValCondSel.Value.Split(';').Length > 0) {
                        // The hidden field holds the selected ids joined by ';', the same form
                        // PrepareToUpdate writes. Each id becomes one child row keyed by the
                        // current issuer and app.
                        string[] itemsListValCondSel = hidListValCondSel.Value.Split(';');
                        // Each item, including an empty one left by a trailing ';', becomes its
                        // own row.
                        for(int i = 0; i < itemsListValCondSel.Length; i++) {
                            string itemResult = itemsListValCondSel[i];
                            condition2 = new CYREVIA.Mercury.DataObjects.DataFieldCollection();
                            condition2.Add(TableDefinitions.ApplicationXValidatorConditionsTd._APP_ID, _appId);
                            condition2.Add(TableDefinitions.ApplicationXValidatorConditionsTd._ISS_ID, _issuerId);
                            // The condition id is converted with DBToDecimal, like the issuer and
                            // app keys above.
                            condition2.Add(TableDefinitions.ApplicationXValidatorConditionsTd._VC_ID, Extensions.DBToDecimal(itemResult));
                            appXValidatorConditions.Add(condition2);
                            // If the config id for "allow recharge" is among the selected
                            // conditions, banVcAllow is set. That flag makes the auto-reload
                            // quantity required further down.
                            if(_idvCAllowRecharge == itemResult) {
                                banVcAllow = true;
                            }
                        }
                    }
                    else {
                        condition2 = new CYREVIA.Mercury.DataObjects.DataFieldCollection();
                        condition2.Add(TableDefinitions.ApplicationXValidatorConditionsTd._APP_ID, _appId);
                        condition2.Add(TableDefinitions.ApplicationXValidatorConditionsTd._ISS_ID, _issuerId);
                        condition2.Add(TableDefinitions.ApplicationXValidatorConditionsTd._VC_ID, Extensions.DBToDecimal(hidListValCondSel.Value));
                        appXValidatorConditions.Add(condition2);
                        if(_idvCAllowRecharge == hidListValCondSel.Value) {
                            banVcAllow = true;
                        }
                    }
                }
                // Actions follow the same split-and-row pattern as conditions, with no recharge
                // check and no status, date or user fields.
                if(!String.IsNullOrEmpty(hidListValActionSel.Value)) {
                    decimal _issuerId = 0;
                    decimal _appId = 0;
                    if(ddlIssuer.SelectedValue != (-1).ToString()) {
                        _issuerId = Extensions.DBToDecimal(ddlIssuer.SelectedValue);
                    }
                    if(!String.IsNullOrEmpty(txtApp.Text)) {
                        _appId = Extensions.DBToDecimal(txtApp.Text);
                    }
                    if(hidListValActionSel.Value.Split(';').Length > 0) {
                        string[] itemsListValActionSel = hidListValActionSel.Value.Split(';');
                        for(int i = 0; i < itemsListValActionSel.Length; i++) {
                            string itemResult = itemsListValActionSel[i];
                            // A new collection each time keeps each row separate inside
                            // appXValidatorActions.
                            condition3 = new CYREVIA.Mercury.DataObjects.DataFieldCollection();
                            condition3.Add(TableDefinitions.ApplicationXValidatorActionTd._APP_ID, _appId);
                            condition3.Add(TableDefinitions.ApplicationXValidatorActionTd._ISS_ID, _issuerId);
                            condition3.Add(TableDefinitions.ApplicationXValidatorActionTd._VA_ID, Extensions.DBToDecimal(itemResult));
                            appXValidatorActions.Add(condition3);
                        }
                    }
                    else {
                        condition3 = new CYREVIA.Mercury.DataObjects.DataFieldCollection();
                        condition3.Add(TableDefinitions.ApplicationXValidatorActionTd._APP_ID, _appId);
                        condition3.Add(TableDefinitions.ApplicationXValidatorActionTd._ISS_ID, _issuerId);
                        condition3.Add(TableDefinitions.ApplicationXValidatorActionTd._VA_ID, Extensions.DBToDecimal(hidListValActionSel.Value));
                        appXValidatorActions.Add(condition3);
                    }
                }
                // States follow the same pattern, and each state row also gets status, date and
                // user.
                if(!String.IsNullOrEmpty(hidListValStatesSel.Value)) {
                    decimal _issuerId = 0;
                    decimal _appId = 0;
                    if(ddlIssuer.SelectedValue != (-1).ToString()) {
                        _issuerId = Extensions.DBToDecimal(ddlIssuer.SelectedValue);
                    }
                    if(!String.IsNullOrEmpty(txtApp.Text)) {
                        _appId = Extensions.DBToDecimal(txtApp.Text);
                    }
                    if(hidListValStatesSel.Value.Split(';').Length > 0) {
                        string[] itemsListValStatesSel = hidListValStatesSel.Value.Split(';');
                        for(int i = 0; i < itemsListValStatesSel.Length; i++) {
                            string itemResult = itemsListValStatesSel[i];
                            condition4 = new CYREVIA.Mercury.DataObjects.DataFieldCollection();
                            condition4.Add(TableDefinitions.ValidatorStatesXAppsTd._APP_ID, _appId);
                            condition4.Add(TableDefinitions.ValidatorStatesXAppsTd._ISS_ID, _issuerId);
                            condition4.Add(TableDefinitions.ValidatorStatesXAppsTd._VS_ID, Extensions.DBToDecimal(itemResult));
                            // Every state row is written as Active, whatever the previous stored
                            // status was.
                            condition4.Add(TableDefinitions.ValidatorStatesXAppsTd._VSAPP_STATUS, RegStatus.Active);
                            // Each row is stamped with DateTime.Now when it is built, so rows
                            // built in one save can differ by a tick.
                            condition4.Add(TableDefinitions.ValidatorStatesXAppsTd._VSAPP_REGDATE, DateTime.Now);
                            condition4.Add(TableDefinitions.ValidatorStatesXAppsTd._VSAPP_REGUSER, base.SessionUser.TruncName);
                            appXValidatorStates.Add(condition4);
                        }
                    }
                    else {
                        condition4 = new CYREVIA.Mercury.DataObjects.DataFieldCollection();
                        condition4.Add(TableDefinitions.ValidatorStatesXAppsTd._APP_ID, _appId);
                        condition4.Add(TableDefinitions.ValidatorStatesXAppsTd._ISS_ID, _issuerId);
                        condition4.Add(TableDefinitions.ValidatorStatesXAppsTd._VS_ID, Extensions.DBToDecimal(hidListValStatesSel.Value));
                        condition4.Add(TableDefinitions.ValidatorStatesXAppsTd._VSAPP_STATUS, RegStatus.Active);
                        condition4.Add(TableDefinitions.ValidatorStatesXAppsTd._VSAPP_REGDATE, DateTime.Now);
                        condition4.Add(TableDefinitions.ValidatorStatesXAppsTd._VSAPP_REGUSER, base.SessionUser.TruncName);
                        appXValidatorStates.Add(condition4);
                    }
                }
                // Providers use the same pattern. Their local key variables here are issuerId and
                // appId, without the leading underscore.
                if(!String.IsNullOrEmpty(hidListTranspProvidersSel.Value)) {
                    decimal issuerId = 0;
                    decimal appId = 0;
                    if(ddlIssuer.SelectedValue != (-1).ToString()) {
                        issuerId = Extensions.DBToDecimal(ddlIssuer.SelectedValue);
                    }
                    if(!String.IsNullOrEmpty(txtApp.Text)) {
                        appId = Extensions.DBToDecimal(txtApp.Text);
                    }
                    if(hidListTranspProvidersSel.Value.Split(';').Length > 0) {
                        string[] itemsListTranspProvidersSel = hidListTranspProvidersSel.Value.Split(';');
                        for(int i = 0; i < itemsListTranspProvidersSel.Length; i++) {
                            string itemResult = itemsListTranspProvidersSel[i];
                            condition5 = new CYREVIA.Mercury.DataObjects.DataFieldCollection();
                            condition5.Add(TableDefinitions.TransportProvidersXAppsTd._APP_ID, appId);
                            condition5.Add(TableDefinitions.TransportProvidersXAppsTd._ISS_ID, issuerId);
                            condition5.Add(TableDefinitions.TransportProvidersXAppsTd._TP_ID, Extensions.DBToDecimal(itemResult));
                            // Provider rows are written as Active and stamped with the time and
                            // the session user.
                            condition5.Add(TableDefinitions.TransportProvidersXAppsTd._TPAPP_STATUS, RegStatus.Active);
                            condition5.Add(TableDefinitions.TransportProvidersXAppsTd._TPAPP_REGDATE, DateTime.Now);
                            condition5.Add(TableDefinitions.TransportProvidersXAppsTd._TPAPP_REGUSER, base.SessionUser.TruncName);
                            // In the multi-item branch, the per-provider grace period is sent as
                            // explicit DBNull.
                            condition5.Add(TableDefinitions.TransportProvidersXAppsTd._TPAPP_FAREGRACEPERIOD, System.DBNull.Value);
                            appXVTransportProviders.Add(condition5);
                        }
                    }
                    else {
                        condition5 = new CYREVIA.Mercury.DataObjects.DataFieldCollection();
                        condition5.Add(TableDefinitions.TransportProvidersXAppsTd._APP_ID, appId);
                        condition5.Add(TableDefinitions.TransportProvidersXAppsTd._ISS_ID, issuerId);
                        condition5.Add(TableDefinitions.TransportProvidersXAppsTd._TP_ID, Extensions.DBToDecimal(hidListTranspProvidersSel.Value));
                        condition5.Add(TableDefinitions.TransportProvidersXAppsTd._TPAPP_STATUS, RegStatus.Active);
                        condition5.Add(TableDefinitions.TransportProvidersXAppsTd._TPAPP_REGDATE, DateTime.Now);
                        condition5.Add(TableDefinitions.TransportProvidersXAppsTd._TPAPP_REGUSER, base.SessionUser.TruncName);
                        appXVTransportProviders.Add(condition5);
                    }
                }
                // Line exceptions reuse the condition5 variable and the provider array name, but
                // each row is a new collection added to appXVLineExceptions.
                if(!String.IsNullOrEmpty(hidListLineExceptionsSel.Value)) {
                    decimal issuerId = 0;
                    decimal appId = 0;
                    if(ddlIssuer.SelectedValue != (-1).ToString()) {
                        issuerId = Extensions.DBToDecimal(ddlIssuer.SelectedValue);
                    }
                    if(!String.IsNullOrEmpty(txtApp.Text)) {
                        appId = Extensions.DBToDecimal(txtApp.Text);
                    }
                    if(hidListLineExceptionsSel.Value.Split(';').Length > 0) {
                        string[] itemsListTranspProvidersSel = hidListLineExceptionsSel.Value.Split(';');
                        for(int i = 0; i < itemsListTranspProvidersSel.Length; i++) {
                            string itemResult = itemsListTranspProvidersSel[i];
                            condition5 = new CYREVIA.Mercury.DataObjects.DataFieldCollection();
                            condition5.Add(TableDefinitions.ApplicationsXLineMTTd._APP_ID, appId);
                            condition5.Add(TableDefinitions.ApplicationsXLineMTTd._ISS_ID, issuerId);
                            condition5.Add(TableDefinitions.ApplicationsXLineMTTd._LM_ID, Extensions.DBToDecimal(itemResult));
                            // Line rows get a date and a user but no status field.
                            condition5.Add(TableDefinitions.ApplicationsXLineMTTd._APPLM_REGDATE, DateTime.Now);
                            condition5.Add(TableDefinitions.ApplicationsXLineMTTd._APPLM_REGUSER, base.SessionUser.TruncName);
                            appXVLineExceptions.Add(condition5);
                        }
                    }
                    else {
                        condition5 = new CYREVIA.Mercury.DataObjects.DataFieldCollection();
                        condition5.Add(TableDefinitions.ApplicationsXLineMTTd._APP_ID, appId);
                        condition5.Add(TableDefinitions.ApplicationsXLineMTTd._ISS_ID, issuerId);
                        condition5.Add(TableDefinitions.ApplicationsXLineMTTd._LM_ID, Extensions.DBToDecimal(hidListLineExceptionsSel.Value));
                        condition5.Add(TableDefinitions.ApplicationsXLineMTTd._APPLM_REGDATE, DateTime.Now);
                        condition5.Add(TableDefinitions.ApplicationsXLineMTTd._APPLM_REGUSER, base.SessionUser.TruncName);
                        appXVLineExceptions.Add(condition5);
                    }
                }
                // EASR_ID is present only when PrepareToUpdate found a stored rule, so a new
                // application sends its sale rule without an id.
                if(!String.IsNullOrEmpty(hidIdExtAppSaleRule.Value)) {
                    conditionExternalAppSaleRule.Add(TableDefinitions.ExternalAppSaleRuleTd._EASR_ID, hidIdExtAppSaleRule.Value);
                }
                // The sale rule gets the issuer and app keys as raw text from the form, not
                // converted like the child rows.
                if(ddlIssuer.SelectedValue != (-1).ToString())
                    conditionExternalAppSaleRule.Add(TableDefinitions.ExternalAppSaleRuleTd._ISS_ID, ddlIssuer.SelectedValue);
                if(!String.IsNullOrEmpty(txtApp.Text))
                    conditionExternalAppSaleRule.Add(TableDefinitions.ExternalAppSaleRuleTd._APP_ID, txtApp.Text);
                // The four rule dates are sent as typed text, in the DateTimeOutPut format
                // PrepareToUpdate writes them in.
                if(!String.IsNullOrEmpty(txtValStartDate.Text))
                    conditionExternalAppSaleRule.Add(TableDefinitions.ExternalAppSaleRuleTd._EASR_VALSTARTDATE, txtValStartDate.Text);
                if(!String.IsNullOrEmpty(txtValEndDate.Text))
                    conditionExternalAppSaleRule.Add(TableDefinitions.ExternalAppSaleRuleTd._EASR_VALENDDATE, txtValEndDate.Text);
                if(!String.IsNullOrEmpty(txtSalesStartDate.Text))
                    conditionExternalAppSaleRule.Add(TableDefinitions.ExternalAppSaleRuleTd._EASR_SALESTARTDATE, txtSalesStartDate.Text);
                if(!String.IsNullOrEmpty(txtSalesEndDate.Text))
                    conditionExternalAppSaleRule.Add(TableDefinitions.ExternalAppSaleRuleTd._EASR_SALEENDDATE, txtSalesEndDate.Text);
                // Sell quantities are sent as text, only when filled in.
                if(!String.IsNullOrEmpty(txtMinSellQty.Text))
                    conditionExternalAppSaleRule.Add(TableDefinitions.ExternalAppSaleRuleTd._EASR_MINSELLQTY, txtMinSellQty.Text);
                if(!String.IsNullOrEmpty(txtMaxSellQty.Text))
                    conditionExternalAppSaleRule.Add(TableDefinitions.ExternalAppSaleRuleTd._EASR_MAXSELLQTY, txtMaxSellQty.Text);
                // ddlStartTypeValidity has only 1 and 2 and no placeholder, so this field is
                // always sent.
                if(ddlStartTypeValidity.SelectedValue != (-1).ToString())
                    conditionExternalAppSaleRule.Add(TableDefinitions.ExternalAppSaleRuleTd._EASR_STARTTYPEVALIDITY, ddlStartTypeValidity.SelectedValue);
                // The price and future price are sent as typed text.
                if(!String.IsNullOrEmpty(txtPrice.Text))
                    conditionExternalAppSaleRule.Add(TableDefinitions.ExternalAppSaleRuleTd._EASR_PRICE, txtPrice.Text);
                if(!String.IsNullOrEmpty(txtFuturePrice.Text))
                    conditionExternalAppSaleRule.Add(TableDefinitions.ExternalAppSaleRuleTd._EASR_FUTUREPRICE, txtFuturePrice.Text);
                if(!String.IsNullOrEmpty(txtFutureDate.Text))
                    conditionExternalAppSaleRule.Add(TableDefinitions.ExternalAppSaleRuleTd._EASR_FUTUREDATE, txtFutureDate.Text);
                // ddlCreditAllows has only 0 and 1, so the credit-allows field is always sent, and
                // the credit quantities below depend only on their own text.
                if(ddlCreditAllows.SelectedValue != (-1).ToString())
                    conditionExternalAppSaleRule.Add(TableDefinitions.ExternalAppSaleRuleTd._EASR_CREDITALLOWS, ddlCreditAllows.SelectedValue);
                // The minimum and maximum credit quantities are sent only together with a
                // credit-allows choice that is not the -1 placeholder.
                if(!String.IsNullOrEmpty(txtMinCreditQty.Text) && ddlCreditAllows.SelectedValue != (-1).ToString())
                    conditionExternalAppSaleRule.Add(TableDefinitions.ExternalAppSaleRuleTd._EASR_MINCREDITQTY, txtMinCreditQty.Text);
                if(!String.IsNullOrEmpty(txtMaxCreditQty.Text) && ddlCreditAllows.SelectedValue != (-1).ToString())
                    conditionExternalAppSaleRule.Add(TableDefinitions.ExternalAppSaleRuleTd._EASR_MAXCREDITQTY, txtMaxCreditQty.Text);
                // ddlDiscount has only 1 and 2, so the discount is always sent.
                if(ddlDiscount.SelectedValue != (-1).ToString())
                    conditionExternalAppSaleRule.Add(TableDefinitions.ExternalAppSaleRuleTd._EASR_DISCOUNT, ddlDiscount.SelectedValue);
                // When the allow-recharge condition is selected, an empty auto-reload quantity
                // adds an error message. That makes opResult invalid, so Save is skipped and the
                // error is shown.
                if(banVcAllow) {
                    if(!String.IsNullOrEmpty(txtAutoReloadQty.Text))
                        conditionExternalAppSaleRule.Add(TableDefinitions.ExternalAppSaleRuleTd._EASR_AUTORELOADQTY, txtAutoReloadQty.Text);
                    else
                        opResult.AddErrorMessage("Required_EASR_AUTORELOADQTY");
                }
                // Auto-reload period and travel period have a "-1" placeholder and are left out
                // when it is selected.
                if(ddlAutoReloadPeriod.SelectedValue != (-1).ToString())
                    conditionExternalAppSaleRule.Add(TableDefinitions.ExternalAppSaleRuleTd._EASR_AUTORELOADPERIOD, ddlAutoReloadPeriod.SelectedValue);
                // Time group, credit transfer and credit extraction have no placeholder, so each
                // is always sent as 0 or 1.
                if(ddlTimeGroup.SelectedValue != (-1).ToString())
                    conditionExternalAppSaleRule.Add(TableDefinitions.ExternalAppSaleRuleTd._EASR_TIMEGROUP, ddlTimeGroup.SelectedValue);
                // The travel quantity is sent as text when filled in.
                if(!String.IsNullOrEmpty(txtTravelQty.Text))
                    conditionExternalAppSaleRule.Add(TableDefinitions.ExternalAppSaleRuleTd._EASR_TRAVELQTY, txtTravelQty.Text);
                if(ddlTravelPeriod.SelectedValue != (-1).ToString())
                    conditionExternalAppSaleRule.Add(TableDefinitions.ExternalAppSaleRuleTd._EASR_TRAVELPERIOD, ddlTravelPeriod.SelectedValue);
                if(dllCreditTransfer.SelectedValue != (-1).ToString())
                    conditionExternalAppSaleRule.Add(TableDefinitions.ExternalAppSaleRuleTd._EASR_CREDITTRANSFER, dllCreditTransfer.SelectedValue);
                if(ddlCreditExtraction.SelectedValue != (-1).ToString())
                    conditionExternalAppSaleRule.Add(TableDefinitions.ExternalAppSaleRuleTd._EASR_CREDITEXTRACTION, ddlCreditExtraction.SelectedValue);
                if(ddlValidateMaturity.SelectedValue != (-1).ToString())
                    conditionExternalAppSaleRule.Add(TableDefinitions.ExternalAppSaleRuleTd._EASR_APPCHECKVALDATE, ddlValidateMaturity.SelectedValue);
                // The sale rule is always saved as Active, stamped with the current time and user.
                conditionExternalAppSaleRule.Add(TableDefinitions.ExternalAppSaleRuleTd._EASR_STATUS, RegStatus.Active.ToString());
                conditionExternalAppSaleRule.Add(TableDefinitions.ExternalAppSaleRuleTd._EASR_REGDATE, DateTime.Now);
                conditionExternalAppSaleRule.Add(TableDefinitions.ExternalAppSaleRuleTd._EASR_REGUSER, base.SessionUser.TruncName);

                // The incompatible apps follow the split pattern. Each item is split again on '|'
                // into issuer and app.
                if(!String.IsNullOrEmpty(hidListIncompatibleAppSel.Value)) {
                    if(hidListIncompatibleAppSel.Value.Split(';').Length > 0) {
                        String[] strIncompApp = hidListIncompatibleAppSel.Value.Split(';');
                        for(int i = 0; i < strIncompApp.Length; i++) {
                            String itemResult = strIncompApp[i];
                            // Each incompatible-app item has the form "ISS|APP", the same form
                            // built by LoadListIncompatibleApp and by PrepareToUpdate. Index 0 is
                            // the issuer and index 1 is the application.
                            String[] strIncompAppTemp = itemResult.Split('|');
                            // These rows carry only the keys of the incompatible application. No
                            // key of the edited application is added to them here.
                            conditionIncompApp = new CYREVIA.Mercury.DataObjects.DataFieldCollection();
                            // An item without '|' has no index 1. The resulting exception reaches
                            // the outer catch, is shown as an alert, and nothing is saved.
                            conditionIncompApp.Add(TableDefinitions.ExternalIncompatibleAppTd._EIA_ISS_ID, strIncompAppTemp[0]);
                            conditionIncompApp.Add(TableDefinitions.ExternalIncompatibleAppTd._EIA_APP_ID, strIncompAppTemp[1]);
                            // Each incompatible row is written as Active with the current time and
                            // user.
                            conditionIncompApp.Add(TableDefinitions.ExternalIncompatibleAppTd._EIA_STATUS, RegStatus.Active.ToString());
                            conditionIncompApp.Add(TableDefinitions.ExternalIncompatibleAppTd._EIA_REGDATE, DateTime.Now);
                            conditionIncompApp.Add(TableDefinitions.ExternalIncompatibleAppTd._EIA_REGUSER, base.SessionUser.TruncName);
                            appXDIncompatibleApp.Add(conditionIncompApp);
                        }
                    }
                    else {
                        String[] strIncompAppTemp = hidListIncompatibleAppSel.Value.Split('|');
                        conditionIncompApp = new CYREVIA.Mercury.DataObjects.DataFieldCollection();
                        conditionIncompApp.Add(TableDefinitions.ExternalIncompatibleAppTd._EIA_ISS_ID, strIncompAppTemp[0]);
                        conditionIncompApp.Add(TableDefinitions.ExternalIncompatibleAppTd._EIA_APP_ID, strIncompAppTemp[1]);
                        conditionIncompApp.Add(TableDefinitions.ExternalIncompatibleAppTd._EIA_STATUS, RegStatus.Active.ToString());
                        conditionIncompApp.Add(TableDefinitions.ExternalIncompatibleAppTd._EIA_REGDATE, DateTime.Now);
                        conditionIncompApp.Add(TableDefinitions.ExternalIncompatibleAppTd._EIA_REGUSER, base.SessionUser.TruncName);
                        appXDIncompatibleApp.Add(conditionIncompApp);
                    }
                }
                // opResult can only be invalid here because of the auto-reload check. If it is
                // invalid, nothing is written.
                if(opResult.IsValid)
                    opResult = Applications.Save(Www.LocalInstance.ConnectionInfo, condition, appXValidatorConditions, appXValidatorActions, appXValidatorStates, appXVTransportProviders, appXVLineExceptions, appXDIncompatibleApp, conditionExternalAppSaleRule, isNewTransact);
                // opResult now holds the result of Save. The auto-reload error never reaches this
                // point as valid, because Save was skipped.
                if(opResult.IsValid) {
                    // After an insert, the form is cleared so another record can be entered. After
                    // an update, the user goes back to the list page.
                    if(isNewTransact)
                        this.PrepareToInsert();
                    else
                        this.Response.Redirect("frmApplicationsList.aspx");
                    // For an insert, the success messages are shown after the form has been
                    // cleared.
                    this.MasterPage.JavaScriptAlert(opResult.GetOperationMessages(), ((byte)(1)));
                }
                else {
                    // This shows either the local auto-reload error or the errors returned by
                    // Save. The form keeps what the user typed.
                    this.MasterPage.JavaScriptAlert(opResult.GetErrorMessages(), ((byte)(0)));
                }
            }
            catch(System.Exception ex) {
                // An exception during building or saving is shown as an alert. No partial state is
                // reset.
                this.MasterPage.JavaScriptAlert(ex.Message, ((byte)(0)));
            }
        }

        /// <summary>Deshabilita los campos APP y Emisor y carga los datos de la aplicación para actualizarla.</summary>
        private void PrepareToUpdate() {
            // One collection is built for all the queries below, and the incompatible-app keys are
            // added to it later.
            CYREVIA.Mercury.DataObjects.DataFieldCollection condition = new CYREVIA.Mercury.DataObjects.DataFieldCollection();
            CYREVIA.Mercury.DataObjects.OperationResult opResult;
            System.Data.DataTable dataTable;
            System.Data.DataRow dataRow;
            System.Data.DataRow dataRowExtAppSaleRule;
            // This culture comes from the validated settings and is used to parse dates as they
            // come back from the data rows.
            System.Globalization.CultureInfo CultureInfo = new System.Globalization.CultureInfo(Www.LocalInstance.ValidatedSettings.Culture);
            // This format is written into every date text box, and it is the form the save later
            // sends back.
            String strDateFormatSql = Www.LocalInstance.ValidatedSettings.DateTimeOutPut;
            try {
                // The confirm text is put inside a JavaScript string in single quotes.
                this.btnSave.OnClientClick = "return window.confirm('" + this.GetLocalResourceObject("MESSAGE_CONFIRM_UPDATE").ToString() + "');";
                // The caption changes to the update wording from local resources.
                this.btnSave.Text = this.GetLocalResourceObject("btnSave.Update.Text").ToString();
                // This checks only APP. Interface_LoadPage calls this method only when both APP
                // and ISS are present.
                if(this.Page.Request.QueryString["APP"] != null && !String.IsNullOrEmpty(this.Page.Request.QueryString["APP"])) {
                    // Query-string values go through DBToDecimal before use as keys.
                    condition.Add(TableDefinitions.ApplicationTd._APP_ID, Extensions.DBToDecimal(this.Page.Request.QueryString["APP"]));
                    // One condition collection carries the app and issuer keys for every related
                    // table. The same collection then serves every List call below.
                    condition.Add(TableDefinitions.ApplicationXValidatorConditionsTd._APP_ID, Extensions.DBToDecimal(this.Page.Request.QueryString["APP"]));
                    condition.Add(TableDefinitions.ExternalAppSaleRuleTd._APP_ID, Extensions.DBToDecimal(this.Page.Request.QueryString["APP"]));
                    condition.Add(TableDefinitions.ValidatorStatesXAppsTd._APP_ID, Extensions.DBToDecimal(this.Page.Request.QueryString["APP"]));
                    condition.Add(TableDefinitions.TransportProvidersXAppsTd._APP_ID, Extensions.DBToDecimal(this.Page.Request.QueryString["APP"]));
                    condition.Add(TableDefinitions.ApplicationXValidatorActionTd._APP_ID, Extensions.DBToDecimal(this.Page.Request.QueryString["APP"]));
                    condition.Add(TableDefinitions.ApplicationsXLineMTTd._APP_ID, Extensions.DBToDecimal(this.Page.Request.QueryString["APP"]));
                }

                if(this.Page.Request.QueryString["ISS"] != null && !String.IsNullOrEmpty(this.Page.Request.QueryString["ISS"])) {
                    // The issuer key is added to the same set of tables as the app key above.
                    condition.Add(TableDefinitions.ApplicationTd._ISS_ID, Extensions.DBToDecimal(this.Page.Request.QueryString["ISS"]));
                    condition.Add(TableDefinitions.ApplicationXValidatorConditionsTd._ISS_ID, Extensions.DBToDecimal(this.Page.Request.QueryString["ISS"]));
                    condition.Add(TableDefinitions.ExternalAppSaleRuleTd._ISS_ID, Extensions.DBToDecimal(this.Page.Request.QueryString["ISS"]));
                    condition.Add(TableDefinitions.ValidatorStatesXAppsTd._ISS_ID, Extensions.DBToDecimal(this.Page.Request.QueryString["ISS"]));
                    condition.Add(TableDefinitions.TransportProvidersXAppsTd._ISS_ID, Extensions.DBToDecimal(this.Page.Request.QueryString["ISS"]));
                    condition.Add(TableDefinitions.ApplicationXValidatorActionTd._ISS_ID, Extensions.DBToDecimal(this.Page.Request.QueryString["ISS"]));
                    condition.Add(TableDefinitions.ApplicationsXLineMTTd._ISS_ID, Extensions.DBToDecimal(this.Page.Request.QueryString["ISS"]));
                }

                // The first row of the result is taken as the record to edit.
                opResult = Applications.ListApplications(Www.LocalInstance.ConnectionInfo, condition);
                if(opResult.IsValid) {
                    dataTable = ((System.Data.DataTable)(opResult.ReturnObject));
                    // With no row, the alert further down is shown and the form stays as the
                    // loaders left it.
                    if(dataTable.Rows.Count > 0) {
                        dataRow = dataTable.Rows[0];
                        // This marks all 5 panels as loaded, starting from the first one, for the
                        // client script.
                        hidQtyPanelLoad.Value = "5";
                        hidLastPanelLoad.Value = "1";
                        // The key fields are locked. Later, Interface_SaveRegister reads the
                        // locked state as meaning "update".
                        this.txtApp.Enabled = false;
                        // The key text comes from the stored row, not from the query string.
                        this.txtApp.Text = dataRow[TableDefinitions.ApplicationTd._APP_ID.Name].ToString();
                        // A grey inline style shows that the field is locked.
                        txtApp.Attributes.Add("style", "background-color:Silver;color:Black;");
                        this.ddlIssuer.Enabled = false;
                        // Each SelectedValue set here needs the stored value to be one of the
                        // bound items, or the setter throws. The catch at the end then alerts, and
                        // the fields after the failing one stay unfilled.
                        this.ddlIssuer.SelectedValue = dataRow[TableDefinitions.ApplicationTd._ISS_ID.Name].ToString();
                        ddlIssuer.Attributes.Add("style", "background-color:Silver;color:Black;");
                        this.txtDescShort.Text = dataRow[TableDefinitions.ApplicationTd._APP_DESCSHORT.Name].ToString();
                        this.txtDescLong.Text = dataRow[TableDefinitions.ApplicationTd._APP_DESCLONG.Name].ToString();
                        this.txtPriority.Text = dataRow[TableDefinitions.ApplicationTd._APP_PRIORITY.Name].ToString();
                        // The stored function is selected first, because the section check just
                        // below reads ddlFunction.SelectedValue.
                        this.ddlFunction.SelectedValue = dataRow[TableDefinitions.ApplicationTd._AF_ID.Name].ToString();
                        // The same function range, 40 to 44, as in
                        // ddlFunction_SelectedIndexChanged. The section goes through hidden fields
                        // so the client script can enable and fill it.
                        if(ddlFunction.SelectedValue == "40" || ddlFunction.SelectedValue == "41" || ddlFunction.SelectedValue == "42" || ddlFunction.SelectedValue == "43" || ddlFunction.SelectedValue == "44") {
                            hidDdlSectionHab.Value = "1";
                            // Only the hidden field gets the stored section; ddlSection itself is
                            // not set here.
                            hidVlDdlSectionSel.Value = dataRow[TableDefinitions.ApplicationTd._AS_ID.Name].ToString();
                        }
                        else {
                            // For other functions both hidden fields are emptied, so the save
                            // sends no section.
                            hidDdlSectionHab.Value = String.Empty;
                            hidVlDdlSectionSel.Value = String.Empty;
                        }
                        this.ddlStatisticalUsage.SelectedValue = dataRow[TableDefinitions.ApplicationTd._SF_ID.Name].ToString();
                        this.ddlStatisticalIntegr.SelectedValue = dataRow[TableDefinitions.ApplicationTd._SF_ID_INTEGRATION.Name].ToString();
                        this.ddlSamAppGroup.SelectedValue = dataRow[TableDefinitions.ApplicationTd._SAG_ID.Name].ToString();
                        this.rblStatus.SelectedValue = dataRow[TableDefinitions.ApplicationTd._APP_STATUS.Name].ToString();
                        // Status stays editable on update, the same as on insert.
                        this.rblStatus.Enabled = true;
                        // The first status item is re-enabled so it can be chosen while editing.
                        this.rblStatus.Items[0].Enabled = true;
                        // The remaining main-row fields are copied as text. A null column becomes
                        // an empty string through ToString.
                        this.ddlKeyType.SelectedValue = dataRow[TableDefinitions.ApplicationTd._KT_CODE.Name].ToString();
                        this.txtLevelMaskA.Text = dataRow[TableDefinitions.ApplicationTd._APP_KEYBITMASKA.Name].ToString();
                        this.txtLevelKeyA.Text = dataRow[TableDefinitions.ApplicationTd._APP_KEYLEVELA.Name].ToString();
                        this.txtLevelMaskB.Text = dataRow[TableDefinitions.ApplicationTd._APP_KEYBITMASKB.Name].ToString();
                        this.txtLevelKeyB.Text = dataRow[TableDefinitions.ApplicationTd._APP_KEYLEVELB.Name].ToString();
                        this.ddlPrimaryDisplay.SelectedValue = dataRow[TableDefinitions.ApplicationTd._VDM_CODE.Name].ToString();
                        this.ddlSecondDisplay.SelectedValue = dataRow[TableDefinitions.ApplicationTd._APP_DISPID2.Name].ToString();
                        this.txtPassbackTime1.Text = dataRow[TableDefinitions.ApplicationTd._APP_PBTIME1.Name].ToString();
                        this.txtPassbackTime2.Text = dataRow[TableDefinitions.ApplicationTd._APP_PBTIME2.Name].ToString();
                        // The integration fields come back as stored, replacing the "0" defaults
                        // of insert mode.
                        this.txtIntegrationTime.Text = dataRow[TableDefinitions.ApplicationTd._APP_TRANSFERTIME.Name].ToString();
                        this.txtIntegrationQty.Text = dataRow[TableDefinitions.ApplicationTd._APP_TRANSFERQTY.Name].ToString();
                        this.txtMaxValue.Text = dataRow[TableDefinitions.ApplicationTd._APP_MAXVALUE.Name].ToString();
                        // Both combos start on the placeholder. A stored 0 matches none of the
                        // branches below and leaves both there.
                        ddlUseFareRule.SelectedValue = "-1";
                        ddlIntegFareRule.SelectedValue = "-1";
                        // This decodes APP_FARERULE into its two dropdowns. The ranges [16,32),
                        // [32,64) and [64,∞) pick the use rule, and what is left over picks the
                        // integration rule. For example, 34 gives 32 and 2, and 16 gives 16 with
                        // no integration rule. A value from 1 to 15 picks only the integration rule.
                        if(Extensions.DBToDecimal(dataRow[TableDefinitions.ApplicationTd._APP_FARERULE.Name]) >= 16 && Extensions.DBToDecimal(dataRow[TableDefinitions.ApplicationTd._APP_FARERULE.Name]) < 32) {
                            ddlUseFareRule.SelectedValue = "16";
                            // The remainder picks the integration rule. For example, 17 gives use
                            // 16 and integration 1, while exactly 16 leaves integration on the
                            // placeholder.
                            if(Extensions.DBToDecimal(dataRow[TableDefinitions.ApplicationTd._APP_FARERULE.Name]) - 16 > 0)
                                ddlIntegFareRule.SelectedValue = (Extensions.DBToDecimal(dataRow[TableDefinitions.ApplicationTd._APP_FARERULE.Name]) - 16).ToString();
                        }
                        else if(Extensions.DBToDecimal(dataRow[TableDefinitions.ApplicationTd._APP_FARERULE.Name]) >= 32 && Extensions.DBToDecimal(dataRow[TableDefinitions.ApplicationTd._APP_FARERULE.Name]) < 64) {
                            ddlUseFareRule.SelectedValue = "32";
                            if(Extensions.DBToDecimal(dataRow[TableDefinitions.ApplicationTd._APP_FARERULE.Name]) - 32 > 0)
                                ddlIntegFareRule.SelectedValue = (Extensions.DBToDecimal(dataRow[TableDefinitions.ApplicationTd._APP_FARERULE.Name]) - 32).ToString();
                        }
                        else if(Extensions.DBToDecimal(dataRow[TableDefinitions.ApplicationTd._APP_FARERULE.Name]) >= 64) {
                            // Every value from 64 up counts as use rule 64. For example, 68 gives
                            // 64 and integration 4.
                            ddlUseFareRule.SelectedValue = "64";
                            if(Extensions.DBToDecimal(dataRow[TableDefinitions.ApplicationTd._APP_FARERULE.Name]) - 64 > 0)
                                ddlIntegFareRule.SelectedValue = (Extensions.DBToDecimal(dataRow[TableDefinitions.ApplicationTd._APP_FARERULE.Name]) - 64).ToString();
                        }
                        else if(Extensions.DBToDecimal(dataRow[TableDefinitions.ApplicationTd._APP_FARERULE.Name]) > 0)
                            ddlIntegFareRule.SelectedValue = Extensions.DBToDecimal(dataRow[TableDefinitions.ApplicationTd._APP_FARERULE.Name]).ToString();
                        this.txtFareRulePeriod.Text = dataRow[TableDefinitions.ApplicationTd._APP_FAREGRACEPERIOD.Name].ToString();
                        // The negative limit and the auto-reload value replace the "0" defaults
                        // that insert mode sets.
                        this.txtNegativeValueLimit.Text = dataRow[TableDefinitions.ApplicationTd._APP_NEGATIVEVALUELIMIT.Name].ToString();
                        this.txtAutoReloadValue.Text = dataRow[TableDefinitions.ApplicationTd._APP_AUTORELOADVALUE.Name].ToString();
                        // This must be 0 or 1, the only values LoadComboUpdatatable adds.
                        this.ddlUpDataTable.SelectedValue = dataRow[TableDefinitions.ApplicationTd._APP_UPDATEABLE.Name].ToString();
                        this.txtValQtyDay.Text = dataRow[TableDefinitions.ApplicationTd._APP_VALQTYDAY.Name].ToString();
                        this.txtExpQtyDays.Text = dataRow[TableDefinitions.ApplicationTd._APP_EXPQTYDAYS.Name].ToString();
                        // The date is parsed with the configured culture and written back in the
                        // configured output format. An empty value leaves the text box as it is.
                        if(!String.IsNullOrEmpty(dataRow[TableDefinitions.ApplicationTd._APP_EXPDATEBASE.Name].ToString()))
                            this.txtExpDataBase.Text = Convert.ToDateTime((dataRow[TableDefinitions.ApplicationTd._APP_EXPDATEBASE.Name].ToString()), CultureInfo).ToString(strDateFormatSql);
                        this.txtExpQtyWarning.Text = dataRow[TableDefinitions.ApplicationTd._APP_EXPQTYWARNING.Name].ToString();
                        this.txtExpWarnDisplayID.Text = dataRow[TableDefinitions.ApplicationTd._APP_EXPWARNDISPLAYID.Name].ToString();
                        this.txtExpDisplayID.Text = dataRow[TableDefinitions.ApplicationTd._APP_EXPDISPLAYID.Name].ToString();
                        // The same condition collection, holding the keys of every table, is
                        // passed to each child query.
                        opResult = Applications.ListAppXValidationCondition(Www.LocalInstance.ConnectionInfo, condition);
                        if(opResult.IsValid) {
                            // The separator starts empty and becomes ';' after the first item, so
                            // no leading ';' is written.
                            String strResult = String.Empty;
                            String strSeparator = String.Empty;
                            dataTable = ((System.Data.DataTable)(opResult.ReturnObject));
                            if(dataTable.Rows.Count > 0) {
                                foreach(System.Data.DataRow item in dataTable.Select()) {
                                    // The ids are joined with ';'. For example, ids 3 and 7 become
                                    // "3;7", the form Interface_SaveRegister splits.
                                    strResult += strSeparator + item[TableDefinitions.AppsXValidatorConditionsTd._VC_ID.Name].ToString();
                                    strSeparator = ";";
                                }
                            }
                            // With no rows the field becomes empty, and a later save then sends no
                            // condition rows.
                            this.hidListValCondSel.Value = strResult;
                        }
                        else {
                            // A failed child query only alerts. The method goes on to load the
                            // next list.
                            this.MasterPage.JavaScriptAlert(opResult.GetErrorMessages(), ((byte)(0)));
                        }

                        // Actions are read into the hidden field the same way, using the VA_ID
                        // column.
                        opResult = Applications.ListAppXValidatorAction(Www.LocalInstance.ConnectionInfo, condition);
                        if(opResult.IsValid) {
                            String strResult = String.Empty;
                            String strSeparator = String.Empty;
                            dataTable = ((System.Data.DataTable)(opResult.ReturnObject));
                            if(dataTable.Rows.Count > 0) {
                                foreach(System.Data.DataRow item in dataTable.Select()) {
                                    strResult += strSeparator + item[TableDefinitions.ApplicationXValidatorActionTd._VA_ID.Name].ToString();
                                    strSeparator = ";";
                                }
                            }
                            this.hidListValActionSel.Value = strResult;
                        }
                        else {
                            this.MasterPage.JavaScriptAlert(opResult.GetErrorMessages(), ((byte)(0)));
                        }

                        // States are read into their hidden field using the VS_ID column.
                        opResult = Applications.ListValidatorStatesXApps(Www.LocalInstance.ConnectionInfo, condition);
                        if(opResult.IsValid) {
                            String strResult = String.Empty;
                            String strSeparator = String.Empty;
                            dataTable = ((System.Data.DataTable)(opResult.ReturnObject));
                            if(dataTable.Rows.Count > 0) {
                                foreach(System.Data.DataRow item in dataTable.Select()) {
                                    strResult += strSeparator + item[TableDefinitions.ValidatorStatesXAppsTd._VS_ID.Name].ToString();
                                    strSeparator = ";";
                                }
                            }
                            this.hidListValStatesSel.Value = strResult;
                        }
                        else {
                            this.MasterPage.JavaScriptAlert(opResult.GetErrorMessages(), ((byte)(0)));
                        }

                        // Providers are read into their hidden field using the TP_ID column.
                        opResult = Applications.ListTransportProvidersXApps(Www.LocalInstance.ConnectionInfo, condition);
                        if(opResult.IsValid) {
                            String strResult = String.Empty;
                            String strSeparator = String.Empty;
                            dataTable = ((System.Data.DataTable)(opResult.ReturnObject));
                            if(dataTable.Rows.Count > 0) {
                                foreach(System.Data.DataRow item in dataTable.Select()) {
                                    strResult += strSeparator + item[TableDefinitions.TransportProvidersXAppsTd._TP_ID.Name].ToString();
                                    strSeparator = ";";
                                }
                            }
                            this.hidListTranspProvidersSel.Value = strResult;
                        }
                        else {
                            this.MasterPage.JavaScriptAlert(opResult.GetErrorMessages(), ((byte)(0)));
                        }

                        // Line exceptions are read into their hidden field using the LM_ID column.
                        opResult = Applications.ListApplicationsXLineMT(Www.LocalInstance.ConnectionInfo, condition);
                        if(opResult.IsValid) {
                            String strResult = String.Empty;
                            String strSeparator = String.Empty;
                            dataTable = ((System.Data.DataTable)(opResult.ReturnObject));
                            if(dataTable.Rows.Count > 0) {
                                foreach(System.Data.DataRow item in dataTable.Select()) {
                                    strResult += strSeparator + item[TableDefinitions.ApplicationsXLineMTTd._LM_ID.Name].ToString();
                                    strSeparator = ";";
                                }
                            }
                            this.hidListLineExceptionsSel.Value = strResult;
                        }
                        else {
                            this.MasterPage.JavaScriptAlert(opResult.GetErrorMessages(), ((byte)(0)));
                        }

                        // This only checks the result of the line-exception query just above. An
                        // earlier failure has already been alerted.
                        if(opResult.IsValid) {
                            // The sale rule is read with the same key collection as the child
                            // lists.
                            opResult = Applications.ListAppExternalSaleRule(Www.LocalInstance.ConnectionInfo, condition);
                            if(opResult.IsValid) {
                                dataTable = ((System.Data.DataTable)(opResult.ReturnObject));
                                // With no sale-rule row, the sale fields keep their defaults, and
                                // the incompatible-app list is not loaded.
                                if(dataTable.Rows.Count > 0) {
                                    // Only the first sale-rule row is used.
                                    dataRowExtAppSaleRule = dataTable.Rows[0];
                                    // This keeps the sale-rule id so that the save targets the
                                    // existing rule.
                                    hidIdExtAppSaleRule.Value = dataRowExtAppSaleRule[TableDefinitions.ExternalAppSaleRuleTd._EASR_ID.Name].ToString();
                                    // Each sale-rule date is parsed with the configured culture
                                    // and rewritten in DateTimeOutPut. An empty column leaves the
                                    // box as it was.
                                    if(!String.IsNullOrEmpty(dataRowExtAppSaleRule[TableDefinitions.ExternalAppSaleRuleTd._EASR_VALSTARTDATE.Name].ToString()))
                                        txtValStartDate.Text = Convert.ToDateTime((dataRowExtAppSaleRule[TableDefinitions.ExternalAppSaleRuleTd._EASR_VALSTARTDATE.Name].ToString()), CultureInfo).ToString(strDateFormatSql);
                                    if(!String.IsNullOrEmpty(dataRowExtAppSaleRule[TableDefinitions.ExternalAppSaleRuleTd._EASR_VALENDDATE.Name].ToString()))
                                        txtValEndDate.Text = Convert.ToDateTime((dataRowExtAppSaleRule[TableDefinitions.ExternalAppSaleRuleTd._EASR_VALENDDATE.Name].ToString()), CultureInfo).ToString(strDateFormatSql);
                                    if(!String.IsNullOrEmpty(dataRowExtAppSaleRule[TableDefinitions.ExternalAppSaleRuleTd._EASR_SALESTARTDATE.Name].ToString()))
                                        txtSalesStartDate.Text = Convert.ToDateTime((dataRowExtAppSaleRule[TableDefinitions.ExternalAppSaleRuleTd._EASR_SALESTARTDATE.Name].ToString()), CultureInfo).ToString(strDateFormatSql);
                                    if(!String.IsNullOrEmpty(dataRowExtAppSaleRule[TableDefinitions.ExternalAppSaleRuleTd._EASR_SALEENDDATE.Name].ToString()))
                                        txtSalesEndDate.Text = Convert.ToDateTime((dataRowExtAppSaleRule[TableDefinitions.ExternalAppSaleRuleTd._EASR_SALEENDDATE.Name].ToString()), CultureInfo).ToString(strDateFormatSql);
                                    // The sell quantities and prices are copied as text.
                                    this.txtMinSellQty.Text = dataRowExtAppSaleRule[TableDefinitions.ExternalAppSaleRuleTd._EASR_MINSELLQTY.Name].ToString();
                                    this.txtMaxSellQty.Text = dataRowExtAppSaleRule[TableDefinitions.ExternalAppSaleRuleTd._EASR_MAXSELLQTY.Name].ToString();
                                    // This must be 1 or 2, the only values
                                    // LoadComboStartTypeValidity adds.
                                    this.ddlStartTypeValidity.SelectedValue = dataRowExtAppSaleRule[TableDefinitions.ExternalAppSaleRuleTd._EASR_STARTTYPEVALIDITY.Name].ToString();
                                    this.txtPrice.Text = dataRowExtAppSaleRule[TableDefinitions.ExternalAppSaleRuleTd._EASR_PRICE.Name].ToString();
                                    this.txtFuturePrice.Text = dataRowExtAppSaleRule[TableDefinitions.ExternalAppSaleRuleTd._EASR_FUTUREPRICE.Name].ToString();
                                    if(!String.IsNullOrEmpty(dataRowExtAppSaleRule[TableDefinitions.ExternalAppSaleRuleTd._EASR_FUTUREDATE.Name].ToString()))
                                        txtFutureDate.Text = Convert.ToDateTime((dataRowExtAppSaleRule[TableDefinitions.ExternalAppSaleRuleTd._EASR_FUTUREDATE.Name].ToString()), CultureInfo).ToString(strDateFormatSql);
                                    // This must be 0 or 1. The credit quantities that follow are
                                    // copied whatever it holds.
                                    this.ddlCreditAllows.SelectedValue = dataRowExtAppSaleRule[TableDefinitions.ExternalAppSaleRuleTd._EASR_CREDITALLOWS.Name].ToString();
                                    this.txtMinCreditQty.Text = dataRowExtAppSaleRule[TableDefinitions.ExternalAppSaleRuleTd._EASR_MINCREDITQTY.Name].ToString();
                                    this.txtMaxCreditQty.Text = dataRowExtAppSaleRule[TableDefinitions.ExternalAppSaleRuleTd._EASR_MAXCREDITQTY.Name].ToString();
                                    this.ddlDiscount.SelectedValue = dataRowExtAppSaleRule[TableDefinitions.ExternalAppSaleRuleTd._EASR_DISCOUNT.Name].ToString();
                                    // The auto-reload quantity is restored here, and the recharge
                                    // rule checks it again on the next save.
                                    this.txtAutoReloadQty.Text = dataRowExtAppSaleRule[TableDefinitions.ExternalAppSaleRuleTd._EASR_AUTORELOADQTY.Name].ToString();
                                    // Auto-reload period and travel period accept "-1" as well as
                                    // 1 to 3.
                                    this.ddlAutoReloadPeriod.SelectedValue = dataRowExtAppSaleRule[TableDefinitions.ExternalAppSaleRuleTd._EASR_AUTORELOADPERIOD.Name].ToString();
                                    this.ddlTimeGroup.SelectedValue = dataRowExtAppSaleRule[TableDefinitions.ExternalAppSaleRuleTd._EASR_TIMEGROUP.Name].ToString();
                                    this.txtTravelQty.Text = dataRowExtAppSaleRule[TableDefinitions.ExternalAppSaleRuleTd._EASR_TRAVELQTY.Name].ToString();
                                    this.ddlTravelPeriod.SelectedValue = dataRowExtAppSaleRule[TableDefinitions.ExternalAppSaleRuleTd._EASR_TRAVELPERIOD.Name].ToString();
                                    // These two must be 0 or 1, the only values their loaders add.
                                    this.dllCreditTransfer.SelectedValue = dataRowExtAppSaleRule[TableDefinitions.ExternalAppSaleRuleTd._EASR_CREDITTRANSFER.Name].ToString();
                                    this.ddlCreditExtraction.SelectedValue = dataRowExtAppSaleRule[TableDefinitions.ExternalAppSaleRuleTd._EASR_CREDITEXTRACTION.Name].ToString();
                                    this.ddlValidateMaturity.SelectedValue = dataRowExtAppSaleRule[TableDefinitions.ExternalAppSaleRuleTd._EASR_APPCHECKVALDATE.Name].ToString();

                                    // The incompatible-app keys are taken from the loaded
                                    // application row, not from the query string.
                                    condition.Add(TableDefinitions.ExternalIncompatibleAppTd._ISS_ID, dataRow[TableDefinitions.ApplicationTd._ISS_ID.Name].ToString());
                                    condition.Add(TableDefinitions.ExternalIncompatibleAppTd._APP_ID, dataRow[TableDefinitions.ApplicationTd._APP_ID.Name].ToString());

                                    // The query gets the full collection, now extended with the
                                    // incompatible-app keys.
                                    opResult = Applications.ListIncompatibleApps(Www.LocalInstance.ConnectionInfo, condition);
                                    if(opResult.IsValid) {
                                        String strResult = String.Empty;
                                        String strSeparator = String.Empty;
                                        dataTable = ((System.Data.DataTable)(opResult.ReturnObject));
                                        if(dataTable.Rows.Count > 0) {
                                            foreach(System.Data.DataRow item in dataTable.Select()) {
                                                // Each item is written as "ISS|APP" and joined with
                                                // ';'. For example, "1|5;1|8".
                                                strResult += strSeparator + item[TableDefinitions.ExternalIncompatibleAppTd._EIA_ISS_ID.Name].ToString() + "|" + item[TableDefinitions.ExternalIncompatibleAppTd._EIA_APP_ID.Name].ToString();
                                                strSeparator = ";";
                                            }
                                        }
                                        // An empty result leaves the field empty, so a later save
                                        // sends no incompatible rows.
                                        this.hidListIncompatibleAppSel.Value = strResult;
                                    }
                                    else {
                                        this.MasterPage.JavaScriptAlert(opResult.GetErrorMessages(), ((byte)(0)));
                                    }
                                }
                            }
                            else {
                                // A failed sale-rule query alerts, and the incompatible-app list
                                // is not loaded.
                                this.MasterPage.JavaScriptAlert(opResult.GetErrorMessages(), ((byte)(0)));
                            }
                        }

                    }
                    else {
                        // The button already shows the update wording here, but txtApp and
                        // ddlIssuer stay enabled, so a save from this state is treated as an
                        // insert.
                        this.MasterPage.JavaScriptAlert("APPLICATION_NO_EXISTS", ((byte)(0)));
                    }
                }
                else {
                    this.MasterPage.JavaScriptAlert(opResult.GetErrorMessages(), ((byte)(0)));
                }
            }
            catch(System.Exception ex) {
                // An exception, for example from a SelectedValue or date conversion, stops the
                // loading at that field.
                this.MasterPage.JavaScriptAlert(ex.Message, ((byte)(0)));
            }
        }

        /// <summary>Limpia los campos del formulario y prepara el botón Save para insertar.</summary>
        private void PrepareToInsert() {
            try {
                // Clearing every hidden list field makes sure no child rows from an earlier edit
                // get saved with a new record.
                hidLastPanelLoad.Value = String.Empty;
                hidListValCondSel.Value = String.Empty;
                hidListValActionSel.Value = String.Empty;
                hidListValStatesSel.Value = String.Empty;
                hidListTranspProvidersSel.Value = String.Empty;
                hidListLineExceptionsSel.Value = String.Empty;
                hidListIncompatibleAppSel.Value = String.Empty;
                hidQtyPanelLoad.Value = String.Empty;
                hidIdExtAppSaleRule.Value = String.Empty;
                hidDdlSectionHab.Value = String.Empty;
                hidVlDdlSectionSel.Value = String.Empty;
                // The confirm text switches to the insert wording from local resources.
                this.btnSave.OnClientClick = "return window.confirm('" + this.GetLocalResourceObject("MESSAGE_CONFIRM_INSERT").ToString() + "');";
                this.btnSave.Text = this.GetLocalResourceObject("btnSave.Text").ToString();
                // The issuer goes back to the "-1" placeholder, so no issuer is sent unless the
                // user picks one.
                this.ddlIssuer.SelectedValue = (-1).ToString();
                this.txtApp.Text = String.Empty;
                this.txtDescShort.Text = String.Empty;
                this.txtDescLong.Text = String.Empty;
                this.txtPriority.Text = String.Empty;
                if(ddlFunction.Items.Count > 0) {
                    // The default function is the item whose text is "VALUE". If there is no such
                    // item, IndexOf returns -1 and the selection is cleared.
                    ddlFunction.SelectedIndex = ddlFunction.Items.IndexOf(ddlFunction.Items.FindByText("VALUE"));
                }
                // These combos go back to their "-1" placeholders.
                this.ddlSection.SelectedValue = (-1).ToString();
                this.ddlStatisticalUsage.SelectedValue = (-1).ToString();
                this.ddlStatisticalIntegr.SelectedValue = (-1).ToString();
                this.ddlSamAppGroup.SelectedValue = (-1).ToString();
                // New records start as Active, the first item added by LoadCheckStatus.
                this.rblStatus.Items[0].Selected = true;
                // The status list is kept enabled.
                this.rblStatus.Enabled = true;
                this.ddlKeyType.SelectedValue = (-1).ToString();
                this.txtLevelMaskA.Text = String.Empty;
                this.txtLevelKeyA.Text = String.Empty;
                this.txtLevelMaskB.Text = String.Empty;
                this.txtLevelKeyB.Text = String.Empty;
                this.ddlPrimaryDisplay.SelectedValue = (-1).ToString();
                this.ddlSecondDisplay.SelectedValue = (-1).ToString();
                this.txtPassbackTime1.Text = String.Empty;
                this.txtPassbackTime2.Text = String.Empty;
                // The integration time and quantity start at "0". The save sends them through
                // DBToDecimal in any case.
                this.txtIntegrationTime.Text = "0";
                this.txtIntegrationQty.Text = "0";
                this.txtMaxValue.Text = String.Empty;
                // Both fare-rule parts go back to the placeholder, which the save stores as a fare
                // rule of 0.
                ddlUseFareRule.SelectedValue = "-1";
                ddlIntegFareRule.SelectedValue = "-1";
                this.txtFareRulePeriod.Text = String.Empty;
                // The negative limit and auto-reload value also start at "0".
                this.txtNegativeValueLimit.Text = "0";
                this.txtAutoReloadValue.Text = "0";
                this.txtExpQtyDays.Text = String.Empty;
                this.txtExpDataBase.Text = String.Empty;
                this.txtExpQtyWarning.Text = String.Empty;
                this.txtExpWarnDisplayID.Text = String.Empty;
                this.txtExpDisplayID.Text = String.Empty;
                // All sale-rule dates and quantities are emptied, so a new rule sends only what
                // the user fills in.
                this.txtValStartDate.Text = String.Empty;
                this.txtValEndDate.Text = String.Empty;
                this.txtSalesStartDate.Text = String.Empty;
                this.txtSalesEndDate.Text = String.Empty;
                this.txtMinSellQty.Text = String.Empty;
                this.txtMaxSellQty.Text = String.Empty;
                // These defaults must match values added by the matching LoadCombo methods, or
                // setting SelectedValue throws.
                this.ddlStartTypeValidity.SelectedValue = "1";
                this.txtPrice.Text = String.Empty;
                this.txtFuturePrice.Text = String.Empty;
                this.txtFutureDate.Text = String.Empty;
                // Credit allows starts at "0" (No), with time group, credit transfer and credit
                // extraction below.
                this.ddlCreditAllows.SelectedValue = "0";
                this.txtMinCreditQty.Text = String.Empty;
                this.txtMaxCreditQty.Text = String.Empty;
                // The discount starts at "1", the first of its two values.
                this.ddlDiscount.SelectedValue = "1";
                this.txtAutoReloadQty.Text = String.Empty;
                // The auto-reload and travel periods go back to the "-1" placeholder.
                this.ddlAutoReloadPeriod.SelectedValue = "-1";
                this.ddlTimeGroup.SelectedValue = "0";
                this.txtTravelQty.Text = String.Empty;
                this.ddlTravelPeriod.SelectedValue = "-1";
                this.dllCreditTransfer.SelectedValue = "0";
                this.ddlCreditExtraction.SelectedValue = "0";
            } catch(System.Exception ex) {
                // An exception stops the reset partway. Fields after the failing one keep their
                // old values.
                this.MasterPage.JavaScriptAlert(ex.Message, ((byte)(0)));
            }
        }

        /// <summary>Hace la funcionalidad de cargar status</summary>
        private void LoadCheckStatus() {
            try {
                // It is only called on the first request, so adding items without Clear does not
                // duplicate them.
                this.rblStatus.Items.Add(new ListItem(this.GetLocalResourceObject("ActiveStatusItemDropDownList").ToString(), RegStatus.Active.ToString()));
                // The stored status values are the RegStatus names as strings, which
                // PrepareToUpdate matches when it sets SelectedValue.
                this.rblStatus.Items.Add(new ListItem(this.GetLocalResourceObject("InactiveStatusItemDropDownList").ToString(), RegStatus.Inactive.ToString()));
                // Active is preselected here as well as in PrepareToInsert.
                this.rblStatus.Items[0].Selected = true;
            } catch (System.Exception ex) {
                this.MasterPage.JavaScriptAlert(ex.Message, ((byte)(0)));
            }
        }

        /// <summary>Hace la funcionalidad de cargar combo de issuers.</summary>
        private void LoadComboIssuer() {
            CYREVIA.Mercury.DataObjects.DataFieldCollection condition = new CYREVIA.Mercury.DataObjects.DataFieldCollection();
            CYREVIA.Mercury.DataObjects.OperationResult opResult = new CYREVIA.Mercury.DataObjects.OperationResult();
            try {
                // Only active issuers are listed.
                condition.Add(TableDefinitions.IssuerTd._ISS_STATUS, RegStatus.Active.ToString());
                // Issuer.List takes the condition first and the connection second, the reverse of
                // the Applications calls.
                opResult = Issuer.List(condition, Www.LocalInstance.ConnectionInfo);
                if(opResult.IsValid) {
                    ddlIssuer.Items.Clear();
                    // AppendDataBoundItems keeps the placeholder that is added before DataBind.
                    // Items.Clear first stops items from being repeated.
                    ddlIssuer.AppendDataBoundItems = true;
                    // The issuer's short description is shown and ISS_ID is stored as the value.
                    ddlIssuer.DataTextField = TableDefinitions.IssuerTd._ISS_DESCSHORT.Name;
                    ddlIssuer.DataValueField = TableDefinitions.IssuerTd._ISS_ID.Name;
                    // "-1" is the placeholder that every save check treats as "not chosen".
                    ddlIssuer.Items.Add(new ListItem(this.GetLocalResourceObject("SelectItemDropDownList").ToString(), (-1).ToString()));
                    ddlIssuer.DataSource = ((System.Data.DataTable)(opResult.ReturnObject));
                    // The bound issuers follow the placeholder, so the placeholder is item 0.
                    ddlIssuer.DataBind();
                }
                else {
                    // If the issuer query fails, the combo stays as it was and an alert is shown.
                    this.MasterPage.JavaScriptAlert(opResult.GetErrorMessages(), ((byte)(0)));
                }
            } catch (System.Exception ex) {
                this.MasterPage.JavaScriptAlert(ex.Message, ((byte)(0)));
            }
        }

        /// <summary>Hace la funcionalidad de cargar combo de funciones de la aplicación.</summary>
        private void LoadComboApplicationFunctions() {
            CYREVIA.Mercury.DataObjects.DataFieldCollection condition = new CYREVIA.Mercury.DataObjects.DataFieldCollection();
            CYREVIA.Mercury.DataObjects.OperationResult opResult = new CYREVIA.Mercury.DataObjects.OperationResult();
            try {
                // Only active functions are listed.
                condition.Add(TableDefinitions.ApplicationFunctionTd._AF_STATUS, RegStatus.Active.ToString());
                opResult = Applications.GetAppFunctions(Www.LocalInstance.ConnectionInfo, condition);
                if(opResult.IsValid) {
                    // This combo has no placeholder, so a function is always selected.
                    ddlFunction.Items.Clear();
                    ddlFunction.AppendDataBoundItems = true;
                    // AF_DESC is shown and AF_ID is stored, the value compared with "40" to "44"
                    // elsewhere.
                    ddlFunction.DataTextField = TableDefinitions.ApplicationFunctionTd._AF_DESC.Name;
                    ddlFunction.DataValueField = TableDefinitions.ApplicationFunctionTd._AF_ID.Name;
                    ddlFunction.DataSource = ((System.Data.DataTable)(opResult.ReturnObject));
                    ddlFunction.DataBind();
                } else {
                    this.MasterPage.JavaScriptAlert(opResult.GetErrorMessages(), ((byte)(0)));
                }
            } catch (System.Exception ex) {
                this.MasterPage.JavaScriptAlert(ex.Message, ((byte)(0)));
            }
        }

        /// <summary>Hace la funcionalidad de cargar combo de sección y descripción de función.</summary>
        private void LoadComboApplicationSections() {
            CYREVIA.Mercury.DataObjects.DataFieldCollection condition = new CYREVIA.Mercury.DataObjects.DataFieldCollection();
            CYREVIA.Mercury.DataObjects.OperationResult opResult = new CYREVIA.Mercury.DataObjects.OperationResult();
            try {
                // All sections are loaded with no filter.
                opResult = Applications.GetAppSections(Www.LocalInstance.ConnectionInfo, condition);
                if(opResult.IsValid) {
                    ddlSection.Items.Clear();
                    ddlSection.AppendDataBoundItems = true;
                    // The section description is shown and AS_ID is stored, the value the save
                    // sends as the section.
                    ddlSection.DataTextField = TableDefinitions.ApplicationSectionTd._AS_DESCRIPTION.Name;
                    ddlSection.DataValueField = TableDefinitions.ApplicationSectionTd._AS_ID.Name;
                    // The placeholder comes before the bound sections, as in the other combos.
                    ddlSection.Items.Add(new ListItem(this.GetLocalResourceObject("SelectItemDropDownList").ToString(), (-1).ToString()));
                    ddlSection.DataSource = ((System.Data.DataTable)(opResult.ReturnObject));
                    ddlSection.DataBind();

                    // This hidden select maps a section id to the function's long description, so
                    // the client can fill the text without a postback.
                    ddlSectionDescSecFunc.DataTextField = TableDefinitions.ApplicationSectionFunctionTd._ASF_LONGDESC.Name;
                    // Its value field is AS_ID, the same key as ddlSection, so both lists index
                    // sections alike.
                    ddlSectionDescSecFunc.DataValueField = TableDefinitions.ApplicationSectionTd._AS_ID.Name;
                    ddlSectionDescSecFunc.DataSource = ((System.Data.DataTable)(opResult.ReturnObject));
                    ddlSectionDescSecFunc.DataBind();
                } else {
                    this.MasterPage.JavaScriptAlert(opResult.GetErrorMessages(), ((byte)(0)));
                }
            } catch (System.Exception ex) {
                this.MasterPage.JavaScriptAlert(ex.Message, ((byte)(0)));
            }
        }

        /// <summary>Hace la funcionalidad de cargar combo de Familia Estadística(Uso).</summary>
        private void LoadComboStatisticalUsage() {
            CYREVIA.Mercury.DataObjects.DataFieldCollection condition = new CYREVIA.Mercury.DataObjects.DataFieldCollection();
            CYREVIA.Mercury.DataObjects.OperationResult opResult = new CYREVIA.Mercury.DataObjects.OperationResult();
            try {
                // Only active statistical families are listed.
                condition.Add(TableDefinitions.StatisticalFamiliesTd._SF_STATUS, RegStatus.Active.ToString());
                // The same query also fills the integration combo in
                // LoadComboStatisticalIntegration. The two are bound separately and stored in
                // SF_ID and SF_ID_INTEGRATION.
                opResult = Applications.GetAppStatisticalFamilies(Www.LocalInstance.ConnectionInfo, condition);
                if(opResult.IsValid) {
                    ddlStatisticalUsage.Items.Clear();
                    ddlStatisticalUsage.AppendDataBoundItems = true;
                    ddlStatisticalUsage.DataTextField = TableDefinitions.StatisticalFamiliesTd._SF_DESC.Name;
                    ddlStatisticalUsage.DataValueField = TableDefinitions.StatisticalFamiliesTd._SF_ID.Name;
                    ddlStatisticalUsage.Items.Add(new ListItem(this.GetLocalResourceObject("SelectItemDropDownList").ToString(), (-1).ToString()));
                    ddlStatisticalUsage.DataSource = ((System.Data.DataTable)(opResult.ReturnObject));
                    ddlStatisticalUsage.DataBind();
                } else {
                    this.MasterPage.JavaScriptAlert(opResult.GetErrorMessages(), ((byte)(0)));
                }
            } catch (System.Exception ex) {
                this.MasterPage.JavaScriptAlert(ex.Message, ((byte)(0)));
            }
        }
        /// <summary>Hace la funcionalidad de cargar combo de Familia Estadística(Integración).</summary>
        private void LoadComboStatisticalIntegration() {
            CYREVIA.Mercury.DataObjects.DataFieldCollection condition = new CYREVIA.Mercury.DataObjects.DataFieldCollection();
            CYREVIA.Mercury.DataObjects.OperationResult opResult = new CYREVIA.Mercury.DataObjects.OperationResult();
            try {
                // This is the same active-family query as for the usage combo, run again for this
                // combo.
                condition.Add(TableDefinitions.StatisticalFamiliesTd._SF_STATUS, RegStatus.Active.ToString());
                opResult = Applications.GetAppStatisticalFamilies(Www.LocalInstance.ConnectionInfo, condition);
                if(opResult.IsValid) {
                    ddlStatisticalIntegr.Items.Clear();
                    ddlStatisticalIntegr.AppendDataBoundItems = true;
                    ddlStatisticalIntegr.DataTextField = TableDefinitions.StatisticalFamiliesTd._SF_DESC.Name;
                    ddlStatisticalIntegr.DataValueField = TableDefinitions.StatisticalFamiliesTd._SF_ID.Name;
                    ddlStatisticalIntegr.Items.Add(new ListItem(this.GetLocalResourceObject("SelectItemDropDownList").ToString(), (-1).ToString()));
                    ddlStatisticalIntegr.DataSource = ((System.Data.DataTable)(opResult.ReturnObject));
                    ddlStatisticalIntegr.DataBind();
                } else {
                    this.MasterPage.JavaScriptAlert(opResult.GetErrorMessages(), ((byte)(0)));
                }
            } catch (System.Exception ex) {
                this.MasterPage.JavaScriptAlert(ex.Message, ((byte)(0)));
            }
        }

        /// <summary>Hace la funcionalidad de cargar combo de Grupo de aplicaciones.</summary>
        private void LoadComboSamAppGroup() {
            CYREVIA.Mercury.DataObjects.DataFieldCollection condition = new CYREVIA.Mercury.DataObjects.DataFieldCollection();
            CYREVIA.Mercury.DataObjects.OperationResult opResult = new CYREVIA.Mercury.DataObjects.OperationResult();
            try {
                // The condition is empty, so every SAM application group is listed, with no status
                // filter.
                opResult = Applications.GetAppSamGroups(Www.LocalInstance.ConnectionInfo, condition);
                if(opResult.IsValid) {
                    ddlSamAppGroup.Items.Clear();
                    ddlSamAppGroup.AppendDataBoundItems = true;
                    ddlSamAppGroup.DataTextField = TableDefinitions.SamAppGroupsTd._SAG_DESC.Name;
                    ddlSamAppGroup.DataValueField = TableDefinitions.SamAppGroupsTd._SAG_ID.Name;
                    ddlSamAppGroup.Items.Add(new ListItem(this.GetLocalResourceObject("SelectItemDropDownList").ToString(), (-1).ToString()));
                    ddlSamAppGroup.DataSource = ((System.Data.DataTable)(opResult.ReturnObject));
                    ddlSamAppGroup.DataBind();
                } else {
                    this.MasterPage.JavaScriptAlert(opResult.GetErrorMessages(), ((byte)(0)));
                }
            } catch (System.Exception ex) {
                this.MasterPage.JavaScriptAlert(ex.Message, ((byte)(0)));
            }
        }

        /// <summary>Hace la funcionalidad de cargar combo de tipo de llaves.</summary>
        private void LoadComboKeyTypes() {
            CYREVIA.Mercury.DataObjects.DataFieldCollection condition = new CYREVIA.Mercury.DataObjects.DataFieldCollection();
            CYREVIA.Mercury.DataObjects.OperationResult opResult = new CYREVIA.Mercury.DataObjects.OperationResult();
            try {
                // Only active key types are listed.
                condition.Add(TableDefinitions.KeyTypesTd._KT_STATUS, RegStatus.Active.ToString());
                opResult = Applications.GetKeyTypes(Www.LocalInstance.ConnectionInfo, condition);
                if(opResult.IsValid) {
                    this.ddlKeyType.Items.Clear();
                    this.ddlKeyType.AppendDataBoundItems = true;
                    this.ddlKeyType.DataTextField = TableDefinitions.KeyTypesTd._KT_DESC.Name;
                    // KT_CODE is the stored value, not a numeric id.
                    this.ddlKeyType.DataValueField = TableDefinitions.KeyTypesTd._KT_CODE.Name;
                    this.ddlKeyType.Items.Add(new ListItem(this.GetLocalResourceObject("SelectItemDropDownList").ToString(), (-1).ToString()));
                    this.ddlKeyType.DataSource = ((System.Data.DataTable)(opResult.ReturnObject));
                    this.ddlKeyType.DataBind();
                } else {
                    this.MasterPage.JavaScriptAlert(opResult.GetErrorMessages(), ((byte)(0)));
                }
            } catch (System.Exception ex) {
                this.MasterPage.JavaScriptAlert(ex.Message, ((byte)(0)));
            }
        }

        /// <summary>Hace la funcionalidad de cargar combo de visualizador primario.</summary>
        private void LoadComboPrimaryDisplay() {
            CYREVIA.Mercury.DataObjects.DataFieldCollection condition = new CYREVIA.Mercury.DataObjects.DataFieldCollection();
            CYREVIA.Mercury.DataObjects.OperationResult opResult = new CYREVIA.Mercury.DataObjects.OperationResult();
            try {
                // Only active validator displays are listed.
                condition.Add(TableDefinitions.ValidatorDisplaysMTTd._VDM_STATUS, RegStatus.Active.ToString());
                opResult = Applications.GetValidatorDisplays(Www.LocalInstance.ConnectionInfo, condition);
                if(opResult.IsValid) {
                    ddlPrimaryDisplay.Items.Clear();
                    ddlPrimaryDisplay.AppendDataBoundItems = true;
                    ddlPrimaryDisplay.DataTextField = TableDefinitions.ValidatorDisplaysMTTd._VDM_DESC.Name;
                    ddlPrimaryDisplay.DataValueField = TableDefinitions.ValidatorDisplaysMTTd._VDM_CODE.Name;
                    ddlPrimaryDisplay.Items.Add(new ListItem(this.GetLocalResourceObject("SelectItemDropDownList").ToString(), (-1).ToString()));
                    ddlPrimaryDisplay.DataSource = ((System.Data.DataTable)(opResult.ReturnObject));
                    ddlPrimaryDisplay.DataBind();
                } else {
                    this.MasterPage.JavaScriptAlert(opResult.GetErrorMessages(), ((byte)(0)));
                }
            } catch (System.Exception ex) {
                this.MasterPage.JavaScriptAlert(ex.Message, ((byte)(0)));
            }
        }

        /// <summary>Hace la funcionalidad de cargar combo de visualizador secundario.</summary>
        private void LoadComboSecondDisplay() {
            CYREVIA.Mercury.DataObjects.DataFieldCollection condition = new CYREVIA.Mercury.DataObjects.DataFieldCollection();
            CYREVIA.Mercury.DataObjects.OperationResult opResult = new CYREVIA.Mercury.DataObjects.OperationResult();
            try {
                // This is the same display query as LoadComboPrimaryDisplay, bound to the second
                // display combo.
                condition.Add(TableDefinitions.ValidatorDisplaysMTTd._VDM_STATUS, RegStatus.Active.ToString());
                opResult = Applications.GetValidatorDisplays(Www.LocalInstance.ConnectionInfo, condition);
                if(opResult.IsValid) {
                    this.ddlSecondDisplay.Items.Clear();
                    this.ddlSecondDisplay.AppendDataBoundItems = true;
                    this.ddlSecondDisplay.DataTextField = TableDefinitions.ValidatorDisplaysMTTd._VDM_DESC.Name;
                    this.ddlSecondDisplay.DataValueField = TableDefinitions.ValidatorDisplaysMTTd._VDM_CODE.Name;
                    this.ddlSecondDisplay.Items.Add(new ListItem(this.GetLocalResourceObject("SelectItemDropDownList").ToString(), (-1).ToString()));
                    this.ddlSecondDisplay.DataSource = ((System.Data.DataTable)(opResult.ReturnObject));
                    this.ddlSecondDisplay.DataBind();
                } else {
                    this.MasterPage.JavaScriptAlert(opResult.GetErrorMessages(), ((byte)(0)));
                }
            } catch (System.Exception ex) {
                this.MasterPage.JavaScriptAlert(ex.Message, ((byte)(0)));
            }
        }

        /// <summary>Hace la funcionalidad de cargar combo de uso de tarifa.</summary>
        private void LoadComboUseFareRule() {
            try {
                // The values 16, 32 and 64 are the high part of APP_FARERULE. They must stay apart
                // from the integration values so the two can be summed and split again.
                this.ddlUseFareRule.Items.Add(new ListItem(this.GetLocalResourceObject("SelectItemDropDownList").ToString(), (-1).ToString()));
                // The first real choice is 16.
                this.ddlUseFareRule.Items.Add(new ListItem(this.GetLocalResourceObject("UseFareRuleActual").ToString(), 16.ToString()));
                this.ddlUseFareRule.Items.Add(new ListItem(this.GetLocalResourceObject("UseFareRulePurchasingPeriod").ToString(), 32.ToString()));
                // 64 is the highest use value. PrepareToUpdate treats every stored value from 64
                // up as this choice.
                this.ddlUseFareRule.Items.Add(new ListItem(this.GetLocalResourceObject("UseFareRulePurchasingPeriodInDefineTime").ToString(), 64.ToString()));
            } catch (System.Exception ex) {
                this.MasterPage.JavaScriptAlert(ex.Message, ((byte)(0)));
            }
        }

        /// <summary>Hace la funcionalidad de cargar combo de uso de tarifa en integración.</summary>
        private void LoadComboUseFareIntegration() {
            try {
                // The values 1, 2 and 4 are added to the use-rule value in APP_FARERULE. They must
                // stay below 16 to keep the sum decodable.
                this.ddlIntegFareRule.Items.Add(new ListItem(this.GetLocalResourceObject("SelectItemDropDownList").ToString(), (-1).ToString()));
                // 1, 2 and 4 are distinct, so any one of them added to 16, 32 or 64 can be told
                // apart again.
                this.ddlIntegFareRule.Items.Add(new ListItem(this.GetLocalResourceObject("IntegrationFareRuleActual").ToString(), 1.ToString()));
                this.ddlIntegFareRule.Items.Add(new ListItem(this.GetLocalResourceObject("IntegrationFareRulePurchasingPeriod").ToString(), 2.ToString()));
                this.ddlIntegFareRule.Items.Add(new ListItem(this.GetLocalResourceObject("IntegrationFareRulePurchasingPeriodInDefineTime").ToString(), 4.ToString()));
            } catch (System.Exception ex) {
                this.MasterPage.JavaScriptAlert(ex.Message, ((byte)(0)));
            }
        }

        /// <summary>Hace la funcionalidad de listar las condiciones validadoras.</summary>
        private void LoadListValidatorConditions() {
            CYREVIA.Mercury.DataObjects.OperationResult opResult = new CYREVIA.Mercury.DataObjects.OperationResult();
            try {
                // This query takes no condition and binds every validator condition it returns.
                opResult = Applications.GetValidatorConditions(Www.LocalInstance.ConnectionInfo);
                if(opResult.IsValid) {
                    lstAllValCond.Items.Clear();
                    // VC_DESC is shown and VC_ID is stored, the id the save compares with the
                    // allow-recharge setting.
                    lstAllValCond.DataTextField = TableDefinitions.ValidatorConditionsTd._VC_DESC.Name;
                    lstAllValCond.DataValueField = TableDefinitions.ValidatorConditionsTd._VC_ID.Name;
                    lstAllValCond.DataSource = ((System.Data.DataTable)(opResult.ReturnObject));
                    lstAllValCond.DataBind();
                } else {
                    this.MasterPage.JavaScriptAlert(opResult.GetErrorMessages(), ((byte)(0)));
                }
            }
            catch(System.Exception ex) {
                this.MasterPage.JavaScriptAlert(ex.Message, ((byte)(0)));
            }
        }

        /// <summary>Hace la funcionalidad de listar las acciones validadoras.</summary>
        private void LoadListValidatorActions() {
            CYREVIA.Mercury.DataObjects.OperationResult opResult = new CYREVIA.Mercury.DataObjects.OperationResult();
            try {
                // Every validator action is listed, with no condition.
                opResult = Applications.GetValidatorActions(Www.LocalInstance.ConnectionInfo);
                if(opResult.IsValid) {
                    lstAllValAction.Items.Clear();
                    // VA_DESC is shown and VA_ID is stored, the id written into the hidden actions
                    // field.
                    lstAllValAction.DataTextField = TableDefinitions.ValidatorActionsTd._VA_DESC.Name;
                    lstAllValAction.DataValueField = TableDefinitions.ValidatorActionsTd._VA_ID.Name;
                    lstAllValAction.DataSource = ((System.Data.DataTable)(opResult.ReturnObject));
                    lstAllValAction.DataBind();
                } else {
                    this.MasterPage.JavaScriptAlert(opResult.GetErrorMessages(), ((byte)(0)));
                }
            } catch (System.Exception ex) {
                this.MasterPage.JavaScriptAlert(ex.Message, ((byte)(0)));
            }
        }

        /// <summary>Hace la funcionalidad de listar los estados validadores.</summary>
        private void LoadListValidatorStates() {
            CYREVIA.Mercury.DataObjects.OperationResult opResult = new CYREVIA.Mercury.DataObjects.OperationResult();
            try {
                // Every validator state is listed, with no condition.
                opResult = Applications.GetValidatorStates(Www.LocalInstance.ConnectionInfo);
                if(opResult.IsValid) {
                    lstAllValStates.Items.Clear();
                    // The columns are bound by literal name, so they must match the columns
                    // returned by GetValidatorStates.
                    lstAllValStates.DataTextField = "VS_SHORTDESC";
                    lstAllValStates.DataValueField = "VS_ID";
                    lstAllValStates.DataSource = ((System.Data.DataTable)(opResult.ReturnObject));
                    lstAllValStates.DataBind();
                } else {
                    this.MasterPage.JavaScriptAlert(opResult.GetErrorMessages(), ((byte)(0)));
                }
            } catch (System.Exception ex) {
                this.MasterPage.JavaScriptAlert(ex.Message, ((byte)(0)));
            }
        }

        /// <summary>Hace la funcionalidad de cargar la lista de Aplicaciones Incompatibles</summary>
        private void LoadListIncompatibleApp() {
            CYREVIA.Mercury.DataObjects.OperationResult opResult = new CYREVIA.Mercury.DataObjects.OperationResult();
            try {
                // All applications are listed with an empty condition, for use as incompatible-app
                // choices.
                opResult = Applications.ListApplications(Www.LocalInstance.ConnectionInfo, new CYREVIA.Mercury.DataObjects.DataFieldCollection());
                if(opResult.IsValid) {
                    System.Data.DataTable tableApp = ((System.Data.DataTable)(opResult.ReturnObject));
                    // A two-column table is built in memory because each value combines two
                    // columns of the source row.
                    System.Data.DataTable tableAppCboData = new System.Data.DataTable();
                    // Both columns are untyped, so they hold strings.
                    tableAppCboData.Columns.Add("ID");
                    tableAppCboData.Columns.Add("VALUE");
                    foreach(System.Data.DataRow item in tableApp.Rows) {
                        // The value is "ISS|APP", the form the save splits on '|'. The text adds
                        // the short description, for example "1 | 5 | Name".
                        tableAppCboData.Rows.Add(new object[] { item[TableDefinitions.ApplicationTd._ISS_ID.Name].ToString() + "|" + item[TableDefinitions.ApplicationTd._APP_ID.Name].ToString(), item[TableDefinitions.ApplicationTd._ISS_ID.Name].ToString() + " | " + item[TableDefinitions.ApplicationTd._APP_ID.Name].ToString() + " | " + item[TableDefinitions.ApplicationTd._APP_DESCSHORT.Name].ToString() });
                    }
                    lstAllIncompatibleApp.Items.Clear();
                    // The list shows "VALUE" and stores "ID", the "ISS|APP" pair.
                    lstAllIncompatibleApp.DataTextField = "VALUE";
                    lstAllIncompatibleApp.DataValueField = "ID";
                    lstAllIncompatibleApp.DataSource = tableAppCboData;
                    lstAllIncompatibleApp.DataBind();
                } else {
                    this.MasterPage.JavaScriptAlert(opResult.GetErrorMessages(), ((byte)(0)));
                }
            } catch (System.Exception ex) {
                this.MasterPage.JavaScriptAlert(ex.Message, ((byte)(0)));
            }
        }

        /// <summary>Hace la funcionalidad de listar los proveedores de transporte.</summary>
        private void LoadListTransportProviders() {
            CYREVIA.Mercury.DataObjects.OperationResult opResult = new CYREVIA.Mercury.DataObjects.OperationResult();
            try {
                // This list comes from TransportProviders.LoadCombo rather than from Applications.
                opResult = TransportProviders.LoadCombo(Www.LocalInstance.ConnectionInfo);
                if(opResult.IsValid) {
                    lstAllTranspProviders.Items.Clear();
                    // TP_DESC is shown and TP_ID is stored.
                    lstAllTranspProviders.DataTextField = TableDefinitions.TransportProvidersTd._TP_DESC.Name;
                    lstAllTranspProviders.DataValueField = TableDefinitions.TransportProvidersTd._TP_ID.Name;
                    lstAllTranspProviders.DataSource = ((System.Data.DataTable)(opResult.ReturnObject));
                    lstAllTranspProviders.DataBind();
                }
                else {
                    this.MasterPage.JavaScriptAlert(opResult.GetErrorMessages(), ((byte)(0)));
                }
            }
            catch(System.Exception ex) {
                this.MasterPage.JavaScriptAlert(ex.Message, ((byte)(0)));
            }
        }

        /// <summary>Hace la funcionalidad de listar las excepciones de línea.</summary>
        private void LoadListLineExceptions() {
            CYREVIA.Mercury.DataObjects.OperationResult opResult = new CYREVIA.Mercury.DataObjects.OperationResult();
            try {
                // Every line exception is listed, with no condition.
                opResult = Applications.GetLineExceptions(Www.LocalInstance.ConnectionInfo);
                if(opResult.IsValid) {
                    lstAllLineExceptions.Items.Clear();
                    // The columns are bound by literal name and must match those returned by
                    // GetLineExceptions.
                    lstAllLineExceptions.DataTextField = "LM_DESC";
                    lstAllLineExceptions.DataValueField = "LM_ID";
                    lstAllLineExceptions.DataSource = ((System.Data.DataTable)(opResult.ReturnObject));
                    lstAllLineExceptions.DataBind();
                }
                else {
                    this.MasterPage.JavaScriptAlert(opResult.GetErrorMessages(), ((byte)(0)));
                }
            }
            catch(System.Exception ex) {
                this.MasterPage.JavaScriptAlert(ex.Message, ((byte)(0)));
            }
        }

        /// <summary>Hace la funcionalidad de cargar combo de inicio de vigencia.</summary>
        private void LoadComboStartTypeValidity() {
            try {
                // Two values and no placeholder. PrepareToInsert selects "1", and the save always
                // sends one of them.
                this.ddlStartTypeValidity.Items.Add(new ListItem(this.GetLocalResourceObject("StartTypeValidityWithSales").ToString(), 1.ToString()));
                this.ddlStartTypeValidity.Items.Add(new ListItem(this.GetLocalResourceObject("StartTypeValidityWithUse").ToString(), 2.ToString()));
            } catch (System.Exception ex) {
                this.MasterPage.JavaScriptAlert(ex.Message, ((byte)(0)));
            }
        }

        /// <summary>Hace la funcionalidad de cargar combo de recargas a credito.</summary>
        private void LoadComboCreditAllows() {
            try {
                // Yes/No combos use 0 and 1 as their stored values, with no placeholder, so one of
                // the two is always selected.
                this.ddlCreditAllows.Items.Add(new ListItem(this.GetLocalResourceObject("DescriptionNo").ToString(), 0.ToString()));
                // PrepareToInsert starts this combo at "0" (No).
                this.ddlCreditAllows.Items.Add(new ListItem(this.GetLocalResourceObject("DescriptionYes").ToString(), 1.ToString()));
            } catch (System.Exception ex) {
                this.MasterPage.JavaScriptAlert(ex.Message, ((byte)(0)));
            }
        }

        /// <summary>Hace la funcionalidad de cargar combo de tipo de descuento.</summary>
        private void LoadComboDiscountType() {
            try {
                // Two discount types, 1 and 2, with no placeholder. PrepareToInsert starts on "1".
                this.ddlDiscount.Items.Add(new ListItem(this.GetLocalResourceObject("DiscountTypeSUBE").ToString(), 1.ToString()));
                this.ddlDiscount.Items.Add(new ListItem(this.GetLocalResourceObject("DiscountTypeApplication").ToString(), 2.ToString()));
            } catch (System.Exception ex) {
                this.MasterPage.JavaScriptAlert(ex.Message, ((byte)(0)));
            }
        }

        /// <summary>Hace la funcionalidad de cargar combo de periodo de recarga automática.</summary>
        private void LoadComboAutoReloadPeriod() {
            try {
                // This one does have a "-1" placeholder, so the period is sent only when a real
                // one is chosen.
                this.ddlAutoReloadPeriod.Items.Add(new ListItem(this.GetLocalResourceObject("SelectItemDropDownList").ToString(), (-1).ToString()));
                // The period values are 1 to 3. The same set is used by LoadComboTravelPeriod.
                this.ddlAutoReloadPeriod.Items.Add(new ListItem(this.GetLocalResourceObject("DescriptionDay").ToString(), 1.ToString()));
                this.ddlAutoReloadPeriod.Items.Add(new ListItem(this.GetLocalResourceObject("DescriptionWeek").ToString(), 2.ToString()));
                this.ddlAutoReloadPeriod.Items.Add(new ListItem(this.GetLocalResourceObject("DescriptionMonth").ToString(), 3.ToString()));
            } catch (System.Exception ex) {
                this.MasterPage.JavaScriptAlert(ex.Message, ((byte)(0)));
            }
        }

        /// <summary>Hace la funcionalidad de cargar combo de grupo de tiempo.</summary>
        private void LoadComboTimeGroup() {
            try {
                // PrepareToInsert starts the time group at "0".
                this.ddlTimeGroup.Items.Add(new ListItem(this.GetLocalResourceObject("DescriptionNo").ToString(), 0.ToString()));
                this.ddlTimeGroup.Items.Add(new ListItem(this.GetLocalResourceObject("DescriptionYes").ToString(), 1.ToString()));
            } catch (System.Exception ex) {
                this.MasterPage.JavaScriptAlert(ex.Message, ((byte)(0)));
            }
        }

        /// <summary>Hace la funcionalidad de cargar periodo de viaje.</summary>
        private void LoadComboTravelPeriod() {
            try {
                // This uses the same placeholder and 1-to-3 values as the auto-reload period.
                this.ddlTravelPeriod.Items.Add(new ListItem(this.GetLocalResourceObject("SelectItemDropDownList").ToString(), (-1).ToString()));
                this.ddlTravelPeriod.Items.Add(new ListItem(this.GetLocalResourceObject("DescriptionDay").ToString(), 1.ToString()));
                this.ddlTravelPeriod.Items.Add(new ListItem(this.GetLocalResourceObject("DescriptionWeek").ToString(), 2.ToString()));
                this.ddlTravelPeriod.Items.Add(new ListItem(this.GetLocalResourceObject("DescriptionMonth").ToString(), 3.ToString()));
            } catch (System.Exception ex) {
                this.MasterPage.JavaScriptAlert(ex.Message, ((byte)(0)));
            }
        }

        /// <summary>Hace la funcionalidad de cargar controlar fechas de validación.</summary>
        private void LoadComboValidateMataurity() {
            try {
                // With no placeholder, this value is always saved twice: as APP_CHECKVALDATE on
                // the application and as EASR_APPCHECKVALDATE on the sale rule.
                this.ddlValidateMaturity.Items.Add(new ListItem(this.GetLocalResourceObject("DescriptionNo").ToString(), 0.ToString()));
                this.ddlValidateMaturity.Items.Add(new ListItem(this.GetLocalResourceObject("DescriptionYes").ToString(), 1.ToString()));
            } catch (System.Exception ex) {
                this.MasterPage.JavaScriptAlert(ex.Message, ((byte)(0)));
            }
        }

        /// <summary>Hace la funcionalidad de cargar transferencia de crédito.</summary>
        private void LoadComboCreditTransfer() {
            try {
                // PrepareToInsert starts credit transfer at "0".
                this.dllCreditTransfer.Items.Add(new ListItem(this.GetLocalResourceObject("DescriptionNo").ToString(), 0.ToString()));
                this.dllCreditTransfer.Items.Add(new ListItem(this.GetLocalResourceObject("DescriptionYes").ToString(), 1.ToString()));
            } catch (System.Exception ex) {
                this.MasterPage.JavaScriptAlert(ex.Message, ((byte)(0)));
            }
        }

        /// <summary>Hace la funcionalidad de cargar DesCarga en tarjeta.</summary>
        private void LoadComboUpdatatable() {
            try {
                // With no placeholder, APP_UPDATEABLE is always 0 or 1.
                this.ddlUpDataTable.Items.Add(new ListItem(this.GetLocalResourceObject("DescriptionNo").ToString(), 0.ToString()));
                this.ddlUpDataTable.Items.Add(new ListItem(this.GetLocalResourceObject("DescriptionYes").ToString(), 1.ToString()));
            } catch (System.Exception ex) {
                this.MasterPage.JavaScriptAlert(ex.Message, ((byte)(0)));
            }
        }

        /// <summary>Hace la funcionalidad de cargar extracción de crédito.</summary>
        private void LoadComboCreditExtraction() {
            try {
                // PrepareToInsert starts credit extraction at "0".
                this.ddlCreditExtraction.Items.Add(new ListItem(this.GetLocalResourceObject("DescriptionNo").ToString(), 0.ToString()));
                this.ddlCreditExtraction.Items.Add(new ListItem(this.GetLocalResourceObject("DescriptionYes").ToString(), 1.ToString()));
            } catch (System.Exception ex) {
                this.MasterPage.JavaScriptAlert(ex.Message, ((byte)(0)));
            }
        }
    }
}
