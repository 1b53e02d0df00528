/*
 * Prepares a page for editing integration rules across eight tabs, each named by an
 * origin/destination code pair such as LIXLI or GIXGL. Every request turns on the page's client
 * features, registers the stylesheet and one script per tab, and copies localized messages into
 * hidden fields. Only the first load works out which tabs the user may view, reads a system
 * parameter, and queries the reference tables once. Those tables then feed dropdowns, lookup
 * controls and autocomplete strings. Several helpers also render an option list to HTML in a
 * hidden field and store the same options in Session under an INTEG_* key, so client script can
 * build grid rows from the same choices.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CYREVIA.Mercury.DataObjects;
using System.Collections.Generic;
using System.Linq;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;
using System.Text;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class IntegrationForm : BaseIntegrationForm
    {
        #region Page Events

        protected void Page_Load(object sender, EventArgs e)
        {
            InterfaceLoadPage();
        }

        private void InterfaceLoadPage()
        {
            // These feature flags and the CSS and script registrations below sit outside the
            // IsPostBack guard, so they are set again on every request, postbacks included.
            HasValidation = true;
            HasCalendar = true;
            HasMaskedInput = true;
            HasLookup = true;
            HasGrid = true;
            HasAutoComplete = true;
            HasJQueryAlert = true;

            LoadHeader();

            MasterPage.AddCSS(MasterPage.SkinFolder + "/LineIntegrationForm.css");

            // Inclui Javascript via Add
            MasterPage.AddJavaScript("IntegrationForm/IntegrationForm.js");

            // There is one script per tab code, and the codes match lTabsCode below. Adding a tab
            // means adding its script here, adding its code and permission id to both arrays, and
            // filling its controls in the first-load block.
            MasterPage.AddJavaScript("IntegrationForm/IntegrationForm_LIXLI.js");
            MasterPage.AddJavaScript("IntegrationForm/IntegrationForm_GLXGL.js");
            MasterPage.AddJavaScript("IntegrationForm/IntegrationForm_GLXLI.js");
            MasterPage.AddJavaScript("IntegrationForm/IntegrationForm_LIXGL.js");
            MasterPage.AddJavaScript("IntegrationForm/IntegrationForm_INXLI.js");
            MasterPage.AddJavaScript("IntegrationForm/IntegrationForm_INXGL.js");
            MasterPage.AddJavaScript("IntegrationForm/IntegrationForm_GIXLI.js");
            MasterPage.AddJavaScript("IntegrationForm/IntegrationForm_GIXGL.js");

            MasterPage.AddJavaScript("jquery/js/jquery.price_format.1.3.js");

            // The message hidden fields are refilled on every request, so the client alert texts
            // always follow the current resource culture, even on postbacks.
            hidMessageSaveMatrixNoRecords.Value = GetLocalResourceObject("MessageSaveMatrixNoRecords").ToString();
            hidMessageSaveMatrixEditingRecord.Value = GetLocalResourceObject("MessageSaveMatrixEditingRecord").ToString();
            hidMessageSaveMatrixNoRecordSelected.Value = GetLocalResourceObject("MessageSaveMatrixNoRecordSelected").ToString();
            hidMessageRequiredOrigin.Value = GetLocalResourceObject("MessageRequiredOrigin").ToString();
            hidMessageRequiredDate.Value = GetLocalResourceObject("MessageRequiredDate").ToString();
            hidMessageRequiredValue.Value = GetLocalResourceObject("MessageRequiredValue").ToString();
            hidMessageUnsavedRecord.Value = GetLocalResourceObject("MessageUnsavedRecord").ToString();

            if (!IsPostBack)
            {
                // lTabs and lTabsCode are parallel arrays: index i pairs the permission id passed
                // to Permissions.CanView with the tab code sent to the client. Both must keep the
                // same length and order, or a tab gets the wrong permission check.
                int[] lTabs = { 1414, 1415, 1416, 1417, 1418, 1419, 1420, 1421 };
                string[] lTabsCode = { "LIXLI", "GLXGL", "GLXLI", "LIXGL", "INXLI", "INXGL", "GIXLI", "GIXGL" };

                for (int i = 0; i < lTabs.Length; i++)
                {
                    // Builds a semicolon-separated list of the tabs the user may view. For
                    // example, if only indexes 0 and 2 pass, the value becomes "LIXLI" and then
                    // "LIXLI;GLXLI". If none pass, the field stays empty.
                    if (Permissions.CanView(lTabs[i]))
                        hidTabsHavePermission.Value = String.IsNullOrEmpty(hidTabsHavePermission.Value) ? lTabsCode[i] : hidTabsHavePermission.Value + ";" + lTabsCode[i];
                }

                // The parameter value is passed to the client as text. When the read is not valid,
                // the value falls back to "0", so the client always gets a value.
                OperationResult lResultParams = Select.SystemParameter("VTWEB", "ENABLE_SECTION_INTEG", LocalInstance.ConnectionInfo);
                if (lResultParams.IsValid)
                {
                    hidEnableSectionIntegration.Value = lResultParams.ReturnObject.ToString();
                }
                else
                {
                    hidEnableSectionIntegration.Value = "0";
                }

                hidDescDestination.Value = GetLocalResourceObject("DescDestination").ToString();
                hidMessageInvalidSection.Value = GetLocalResourceObject("INVALID_SECTION").ToString();
                hidMessageInvalidRecords.Value = GetLocalResourceObject("MessageInvalidRecords").ToString();

                // The culture and date output format go to the client so its date handling follows
                // the validated instance settings.
                hidCulture.Value = LocalInstance.ValidatedSettings.Culture;
                hidDateOutPut.Value = LocalInstance.ValidatedSettings.DateOutPut;

                // These loaders fill the template hidden fields and their Session dictionaries
                // before any tab combo is built. Unlike the issuer and integration-type templates,
                // they do not depend on which combo is loaded first.
                LoadHiddenDDLDirection();
                LoadHiddenDDLIntegTimeGroups();
                LoadHiddenDDLIntegTypeFare();
                LoadHiddenListAutoCompleteIntegration();

                // Carrega os dados das Linhas de Transportes para utilizar no Autocomplete
                DataFieldCollection lFilters = new DataFieldCollection();
                // One filter collection is reused for every query. The Clear calls between queries
                // are needed, because without them each later query would also carry the earlier
                // tables' status filters.
                lFilters.Add(TableDefinitions.LineGroupsTd._LG_STATUS, RegStatus.Active.ToString());
                DataTable lDTLineGroups = (DataTable)CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.LineGroups.List(LocalInstance.ConnectionInfo, lFilters).ReturnObject;
                lFilters.Clear();
                lFilters.Add(TableDefinitions.LineMtTd._LM_STATUS, RegStatus.Active.ToString());
                DataTable lDTLineMt = (DataTable)CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.LineMT.List(LocalInstance.ConnectionInfo, lFilters).ReturnObject;
                lFilters.Clear();
                lFilters.Add(TableDefinitions.IssuerTd._ISS_STATUS, RegStatus.Active.ToString());
                // Issuer.List takes the filters first, plus a sort expression in table.column
                // form, so the issuer combos list issuers by their short description.
                DataTable lDTIssuers = (DataTable)CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.Issuer.List(lFilters, LocalInstance.ConnectionInfo, TableDefinitions.IssuerTd.TableName + "." + TableDefinitions.IssuerTd._ISS_DESCSHORT.Name).ReturnObject;

                // This single transport-provider table is bound to the origin and destination
                // provider combos of all eight tabs. Each DataBind builds that combo's own items
                // from it.
                DataTable lDTTransportProvider = (DataTable)TransportProviders.LoadComboIntegration(LocalInstance.ConnectionInfo).ReturnObject;

                // Carrega o autocomplete dos códigos de Integração
                lFilters.Clear();
                lFilters.Add(TableDefinitions.LineIntegrationTd._LI_STATUS, RegStatus.Active.ToString());
                // The integration list is narrowed by two filters, active status and the
                // INTEG_CODE value shown, and then feeds only the line-integration autocomplete
                // list.
                lFilters.Add(TableDefinitions.LineIntegrationTd._INTEG_CODE, "INXAUTOCOMPLETE");
                DataTable lDTIntegration = (DataTable)CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.LineIntegration.List(LocalInstance.ConnectionInfo, lFilters).ReturnObject;
                lFilters.Clear();
                lFilters.Add(TableDefinitions.LineIntegrationGroupsTd._LIG_STATUS, RegStatus.Active.ToString());
                DataTable lDTIntegrationGroups = (DataTable)CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.LineIntegrationGroups.List(LocalInstance.ConnectionInfo, lFilters).ReturnObject;

                // Inicia as Listas dos Autocompletes que não tem LookUp
                LoadAutoCompleteList(hidListOriginLineMT, lDTLineMt, TableDefinitions.LineMtTd._LM_ID.Name, "ID_DESC");
                // Each call writes an id/description list into a hidden field for the
                // autocompletes that have no lookup control. The fourth argument names the
                // description column each table is expected to carry.
                LoadAutoCompleteList(hidListOriginLineGroup, lDTLineGroups, TableDefinitions.LineGroupsTd._LG_ID.Name, "LG_ID_DESC");
                LoadAutoCompleteList(hidListOriginLineIntegration, lDTIntegration, TableDefinitions.LineIntegrationTd._LI_ID.Name, "LI_DESC");
                LoadAutoCompleteList(hidListOriginLineIntegrationGroup, lDTIntegrationGroups, TableDefinitions.LineIntegrationGroupsTd._LIG_ID.Name, "LIG_ID_DESC");

                // Linha de Origem para LI X LI
                srcLIXLI_OriginLine._Description = "Linha";
                // The class, method, namespace and assembly settings name the search the lookup
                // runs, here LineMT.Search. The two Class* settings name the client elements for
                // the chosen id and the search text, so they must match the markup of this tab.
                srcLIXLI_OriginLine._Enabled = true;
                srcLIXLI_OriginLine._Class = "LineMT";
                srcLIXLI_OriginLine._Method = "Search";
                srcLIXLI_OriginLine._Namespace = "CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces";
                srcLIXLI_OriginLine._AssemblyName = "WebAdminExternalInterfaces";
                srcLIXLI_OriginLine._ClassHidId = "hidLIXLI_IDOrig";
                srcLIXLI_OriginLine._ClassTxtSearch = "txtLIXLI_IDOrig";
                srcLIXLI_OriginLine._EnabledAutoComplete = true;

                // Linha de Destino para LI X LI
                srcLIXLI_DestinyLine._Description = "Linha";
                srcLIXLI_DestinyLine._Enabled = true;
                srcLIXLI_DestinyLine._Class = "LineMT";
                srcLIXLI_DestinyLine._Method = "Search";
                srcLIXLI_DestinyLine._Namespace = "CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces";
                srcLIXLI_DestinyLine._AssemblyName = "WebAdminExternalInterfaces";
                srcLIXLI_DestinyLine._ClassHidId = "hidLIXLI_IDDest";
                srcLIXLI_DestinyLine._ClassTxtSearch = "txtLIXLI_IDDest";
                srcLIXLI_DestinyLine._EnabledAutoComplete = true;

                // These LI X LI combos are the first calls to LoadComboIntegrationType and
                // LoadComboIssuer. Those calls therefore produce the type and issuer templates and
                // Session dictionaries, and later calls skip that step because the hidden fields
                // are already filled.
                LoadComboTransportProvider(ddlLIXLI_OriginLineProvider, lDTTransportProvider);
                LoadComboTransportProvider(ddlLIXLI_DestinyLineProvider, lDTTransportProvider);
                LoadComboIntegrationType(ddlLIXLI_IntegrationType);
                LoadComboIntegrationStatus(ddlLIXLI_IntegrationStatus);
                // The application combo is loaded once here rather than per tab, because the page
                // has a single ddlApplications control.
                LoadComboApplications();
                LoadComboIssuer(ddlLIXLI_IntegrationIssuer, lDTIssuers);
                LoadComboIssuer(ddlLIXLI_OperationIssuer, lDTIssuers);

                // GLXGL
                LoadComboTransportProvider(ddlGLXGL_OriginLineProvider, lDTTransportProvider);
                LoadComboTransportProvider(ddlGLXGL_DestinyLineProvider, lDTTransportProvider);
                // GL X GL uses line-group combos on both sides. The mixed tabs below use a group
                // combo on the group side only and a line lookup on the line side.
                LoadComboLineGroups(ddlGLXGL_OriginLineGroup, lDTLineGroups);
                LoadComboLineGroups(ddlGLXGL_DestinyLineGroup, lDTLineGroups);
                LoadComboIntegrationType(ddlGLXGL_IntegrationType);
                LoadComboIntegrationStatus(ddlGLXGL_IntegrationStatus);
                LoadComboIssuer(ddlGLXGL_IntegrationIssuer, lDTIssuers);
                LoadComboIssuer(ddlGLXGL_OperationIssuer, lDTIssuers);

                // Linha de Destino para GL X LI
                srcGLXLI_DestinyLine._Description = "Linha";
                srcGLXLI_DestinyLine._Enabled = true;
                srcGLXLI_DestinyLine._Class = "LineMT";
                srcGLXLI_DestinyLine._Method = "Search";
                srcGLXLI_DestinyLine._Namespace = "CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces";
                srcGLXLI_DestinyLine._AssemblyName = "WebAdminExternalInterfaces";
                srcGLXLI_DestinyLine._ClassHidId = "hidGLXLI_IDDest";
                srcGLXLI_DestinyLine._ClassTxtSearch = "txtGLXLI_IDDest";
                srcGLXLI_DestinyLine._EnabledAutoComplete = true;
                // GLXLI
                LoadComboTransportProvider(ddlGLXLI_OriginLineProvider, lDTTransportProvider);
                LoadComboTransportProvider(ddlGLXLI_DestinyLineProvider, lDTTransportProvider);
                // GL X LI has a group combo only for the origin, because its destination is the
                // LineMT lookup configured above.
                LoadComboLineGroups(ddlGLXLI_OriginLineGroup, lDTLineGroups);
                LoadComboIntegrationType(ddlGLXLI_IntegrationType);
                LoadComboIssuer(ddlGLXLI_IntegrationIssuer, lDTIssuers);
                LoadComboIssuer(ddlGLXLI_OperationIssuer, lDTIssuers);
                LoadComboIntegrationStatus(ddlGLXLI_IntegrationStatus);

                // LIXGL
                srcLIXGL_OriginLine._Description = "Linha";
                srcLIXGL_OriginLine._Enabled = true;
                srcLIXGL_OriginLine._Class = "LineMT";
                srcLIXGL_OriginLine._Method = "Search";
                srcLIXGL_OriginLine._Namespace = "CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces";
                srcLIXGL_OriginLine._AssemblyName = "WebAdminExternalInterfaces";
                srcLIXGL_OriginLine._ClassHidId = "hidLIXGL_IDOrig";
                srcLIXGL_OriginLine._ClassTxtSearch = "txtLIXGL_IDOrig";
                srcLIXGL_OriginLine._EnabledAutoComplete = true;
                LoadComboTransportProvider(ddlLIXGL_OriginLineProvider, lDTTransportProvider);
                LoadComboTransportProvider(ddlLIXGL_DestinyLineProvider, lDTTransportProvider);
                // LI X GL mirrors GL X LI: the origin is a line lookup and only the destination
                // gets a line-group combo.
                LoadComboLineGroups(ddlLIXGL_DestinyLineGroup, lDTLineGroups);
                LoadComboIntegrationType(ddlLIXGL_IntegrationType);
                LoadComboIssuer(ddlLIXGL_IntegrationIssuer, lDTIssuers);
                LoadComboIssuer(ddlLIXGL_OperationIssuer, lDTIssuers);
                LoadComboIntegrationStatus(ddlLIXGL_IntegrationStatus);

                //INXLI
                LoadComboTransportProvider(ddlINXLI_OriginLineProvider, lDTTransportProvider);
                LoadComboTransportProvider(ddlINXLI_DestinyLineProvider, lDTTransportProvider);
                LoadComboIntegrationType(ddlINXLI_IntegrationType);
                LoadComboIssuer(ddlINXLI_IntegrationIssuer, lDTIssuers);
                LoadComboIssuer(ddlINXLI_OperationIssuer, lDTIssuers);
                LoadComboIntegrationStatus(ddlINXLI_IntegrationStatus);
                // Linha de Destino para IN X LI
                srcINXLI_DestinyLine._Description = "Linha";
                srcINXLI_DestinyLine._Enabled = true;
                srcINXLI_DestinyLine._Class = "LineMT";
                srcINXLI_DestinyLine._Method = "Search";
                srcINXLI_DestinyLine._Namespace = "CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces";
                srcINXLI_DestinyLine._AssemblyName = "WebAdminExternalInterfaces";
                srcINXLI_DestinyLine._ClassHidId = "hidINXLI_IDDest";
                srcINXLI_DestinyLine._ClassTxtSearch = "txtINXLI_IDDest";
                srcINXLI_DestinyLine._EnabledAutoComplete = true;
                
                // INXGL
                LoadComboTransportProvider(ddlINXGL_OriginLineProvider, lDTTransportProvider);
                LoadComboTransportProvider(ddlINXGL_DestinyLineProvider, lDTTransportProvider);
                // IN X GL gets a destination line-group combo but no origin combo here.
                LoadComboLineGroups(ddlINXGL_DestinyLineGroup, lDTLineGroups);
                LoadComboIntegrationType(ddlINXGL_IntegrationType);
                LoadComboIssuer(ddlINXGL_IntegrationIssuer, lDTIssuers);
                LoadComboIssuer(ddlINXGL_OperationIssuer, lDTIssuers);
                LoadComboIntegrationStatus(ddlINXGL_IntegrationStatus);
                // Linha de Destino para GI X LI
                srcGIXLI_DestinyLine._Description = "Linha";
                srcGIXLI_DestinyLine._Enabled = true;
                srcGIXLI_DestinyLine._Class = "LineMT";
                srcGIXLI_DestinyLine._Method = "Search";
                srcGIXLI_DestinyLine._Namespace = "CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces";
                srcGIXLI_DestinyLine._AssemblyName = "WebAdminExternalInterfaces";
                srcGIXLI_DestinyLine._ClassHidId = "hidGIXLI_IDDest";
                srcGIXLI_DestinyLine._ClassTxtSearch = "txtGIXLI_IDDest";
                srcGIXLI_DestinyLine._EnabledAutoComplete = true;

                // GIXLI
                LoadComboTransportProvider(ddlGIXLI_OriginLineProvider, lDTTransportProvider);
                LoadComboTransportProvider(ddlGIXLI_DestinyLineProvider, lDTTransportProvider);
                // The GI tabs take their origin from integration groups, bound from the same
                // lDTIntegrationGroups table that feeds the integration-group autocomplete list.
                LoadComboLineIntegrationGroups(ddlGIXLI_OriginIntegrationGroup, lDTIntegrationGroups);
                LoadComboIntegrationType(ddlGIXLI_IntegrationType);
                LoadComboIssuer(ddlGIXLI_IntegrationIssuer, lDTIssuers);
                LoadComboIssuer(ddlGIXLI_OperationIssuer, lDTIssuers);
                LoadComboIntegrationStatus(ddlGIXLI_IntegrationStatus);

                // GIXGL
                LoadComboTransportProvider(ddlGIXGL_OriginLineProvider, lDTTransportProvider);
                LoadComboTransportProvider(ddlGIXGL_DestinyLineProvider, lDTTransportProvider);
                LoadComboLineIntegrationGroups(ddlGIXGL_OriginIntegrationGroup, lDTIntegrationGroups);
                // GI X GL is the only tab that combines an integration-group origin with a
                // line-group destination.
                LoadComboLineGroups(ddlGIXGL_DestinyLineGroup, lDTLineGroups);
                LoadComboIntegrationType(ddlGIXGL_IntegrationType);
                LoadComboIntegrationStatus(ddlGIXGL_IntegrationStatus);
                LoadComboIssuer(ddlGIXGL_IntegrationIssuer, lDTIssuers);
                LoadComboIssuer(ddlGIXGL_OperationIssuer, lDTIssuers);
            }
        }

        private void LoadHiddenListAutoCompleteIntegration()
        {
        }

        /// <summary>
        /// Fills a provider combo with a "-1" select-all option followed by one item per provider
        /// row. The combo text comes from the provider name-on-card column and its value from the
        /// provider id.
        /// </summary>
        private void LoadComboTransportProvider(DropDownList pDropDownList, DataTable pDTTransportProvider)
        {
            pDropDownList.Items.Clear();
            // The "-1" option is added before DataBind. AppendDataBoundItems keeps it, because
            // without that flag DataBind would replace the existing items with the bound rows.
            pDropDownList.AppendDataBoundItems = true;
            pDropDownList.DataTextField = TableDefinitions.TransportProvidersTd._TP_ID_NAMEONCARD.Name;
            pDropDownList.DataValueField = TableDefinitions.TransportProvidersTd._TP_ID.Name;
            pDropDownList.Items.Add(new ListItem(GetLocalResourceObject("OptionSelectAll_A").ToString(), "-1"));
            pDropDownList.DataSource = pDTTransportProvider;
            pDropDownList.DataBind();
        }

        /// <summary>
        /// Binds the two fixed integration types, keys "0" and "1", after a "-1" select-all option.
        /// Unlike the other combo loaders, this one does not clear Items first, so a second call on
        /// the same list would repeat every option.
        /// </summary>
        private void LoadComboIntegrationType(DropDownList pDropDownList)
        {
            Dictionary<string, string> dictionaryIntegrationTypes = new Dictionary<string, string>();

            pDropDownList.AppendDataBoundItems = true;
            // Binding to a Dictionary exposes each entry as a KeyValuePair, so "Key" becomes the
            // option value and "Value" becomes the localized text.
            pDropDownList.DataValueField = "Key";
            pDropDownList.DataTextField = "Value";
            pDropDownList.Items.Add(new ListItem(GetLocalResourceObject("OptionSelectAll_A").ToString(), "-1"));

            dictionaryIntegrationTypes.Add("0", GetLocalResourceObject("IntegrationType_0").ToString());
            dictionaryIntegrationTypes.Add("1", GetLocalResourceObject("IntegrationType_1").ToString());

            pDropDownList.DataSource = dictionaryIntegrationTypes;
            pDropDownList.DataBind();

            // The template is built only while its hidden field is empty, which on first load
            // means the first call. It has no "-1" option and does carry an onchange handler that
            // calls OnIntegrationTypeChanged, so client-made copies react to changes.
            if (String.IsNullOrEmpty(hidTemplateddlType.Value))
            {
                DropDownList ddlHidden = new DropDownList();

                ddlHidden.DataTextField = "Value";
                ddlHidden.DataValueField = "Key";
                ddlHidden.Attributes.Add("onchange", "OnIntegrationTypeChanged(this)");
                ddlHidden.DataSource = dictionaryIntegrationTypes;
                ddlHidden.DataBind();

                hidTemplateddlType.Value = GetControlHTML(ddlHidden);
                // Session receives the same dictionary instance that was bound to the visible
                // combo, keyed by type code.
                Session["INTEG_TYPES"] = dictionaryIntegrationTypes;
            }
        }

        /// <summary>
        /// Fills a status combo with three fixed options, "-1", Active and Inactive. Active starts
        /// selected, so each tab begins filtered to active records.
        /// </summary>
        private void LoadComboIntegrationStatus(DropDownList pDropDownList)
        {
            pDropDownList.Items.Clear();
            pDropDownList.AppendDataBoundItems = true;
            pDropDownList.Items.Add(new ListItem(GetLocalResourceObject("OptionSelectAll_O").ToString(), "-1"));
            pDropDownList.Items.Add(new ListItem(GetLocalResourceObject("StatusA").ToString(), RegStatus.Active.ToString()));
            pDropDownList.Items.Add(new ListItem(GetLocalResourceObject("StatusI").ToString(), RegStatus.Inactive.ToString()));

            // SelectedValue is set only after the items exist. A ListControl throws when asked to
            // select a value that is not in its items, so this line must stay after the adds.
            pDropDownList.SelectedValue = RegStatus.Active.ToString();
        }

        /// <summary>
        /// Builds the application combo by hand rather than by DataBind, so each item can carry an
        /// iss_id attribute holding that application's issuer id. The select-all item uses "-1" for
        /// both its value and iss_id.
        /// </summary>
        private void LoadComboApplications()
        {
            ddlApplications.Items.Clear();
            ddlApplications.AppendDataBoundItems = true;
            ddlApplications.DataTextField = TableDefinitions.ApplicationTd._APP_DESCSHORT.Name;
            ddlApplications.DataValueField = TableDefinitions.ApplicationTd._APP_ID.Name;
            ListItem liSelectAll = new ListItem(GetLocalResourceObject("OptionSelectAll_A").ToString(), "-1");
            liSelectAll.Attributes.Add("iss_id", "-1");
            ddlApplications.Items.Add(liSelectAll);

            DataFieldCollection filters = new DataFieldCollection();
            filters.Add(TableDefinitions.ApplicationTd._APP_STATUS, RegStatus.Active.ToString());
            DataTable dtApplications = (DataTable)CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.Applications.ListApplications(LocalInstance.ConnectionInfo, filters).ReturnObject;

            foreach (DataRow drApplications in dtApplications.Rows)
            {
                // The item text joins id and short description, so an application with id 12 and
                // short description "ABC" shows as "12 | ABC", with value "12".
                ListItem newItem = new ListItem(drApplications[TableDefinitions.ApplicationTd._APP_ID.Name].ToString() + " | " + drApplications[TableDefinitions.ApplicationTd._APP_DESCSHORT.Name].ToString(), drApplications[TableDefinitions.ApplicationTd._APP_ID.Name].ToString());
                newItem.Attributes.Add("iss_id", drApplications[TableDefinitions.ApplicationTd._ISS_ID.Name].ToString());
                ddlApplications.Items.Add(newItem);
            }

            // The application template is written only while its hidden field is empty, from a
            // freshly created list.
            if (String.IsNullOrEmpty(hidTemplateddlApplication.Value))
            {
                DropDownList ddlHidden = new DropDownList();

                hidTemplateddlApplication.Value = GetControlHTML(ddlHidden);
            }

            // Unlike the dictionaries stored by the other loaders, the whole applications
            // DataTable is placed in Session, and this happens on every call, not just while the
            // template is empty.
            Session["INTEG_APPLICATIONS"] = dtApplications;
        }

        /// <summary>
        /// Fills a line-group combo with a "-1" option followed by the bound groups, using the
        /// group id as value and the combined id/description column as text.
        /// </summary>
        private void LoadComboLineGroups(DropDownList pDropDownList, DataTable pDTLineGroups)
        {
            pDropDownList.Items.Clear();
            pDropDownList.AppendDataBoundItems = true;
            pDropDownList.DataTextField = TableDefinitions.LineGroupsTd._LG_ID_DESC.Name;
            pDropDownList.DataValueField = TableDefinitions.LineGroupsTd._LG_ID.Name;
            pDropDownList.Items.Add(new ListItem(GetLocalResourceObject("OptionSelectAll_O").ToString(), "-1"));
            pDropDownList.DataSource = pDTLineGroups;
            pDropDownList.DataBind();
        }

        /// <summary>
        /// Works like LoadComboLineGroups, but over integration groups and their id and
        /// id/description columns.
        /// </summary>
        private void LoadComboLineIntegrationGroups(DropDownList pDropDownList, DataTable pDTLineIntegrationGroups)
        {
            pDropDownList.Items.Clear();
            pDropDownList.AppendDataBoundItems = true;
            pDropDownList.DataTextField = TableDefinitions.LineIntegrationGroupsTd._LIG_ID_DESC.Name;
            pDropDownList.DataValueField = TableDefinitions.LineIntegrationGroupsTd._LIG_ID.Name;
            pDropDownList.Items.Add(new ListItem(GetLocalResourceObject("OptionSelectAll_O").ToString(), "-1"));
            pDropDownList.DataSource = pDTLineIntegrationGroups;
            pDropDownList.DataBind();
        }

        /// <summary>
        /// Fills an issuer combo with a "-1" option and then the bound issuers. The first call also
        /// saves a copy as the issuer template and Session dictionary.
        /// </summary>
        private void LoadComboIssuer(DropDownList pDropDownList, DataTable lDTIssuers)
        {
            pDropDownList.Items.Clear();
            pDropDownList.AppendDataBoundItems = true;
            pDropDownList.DataTextField = TableDefinitions.IssuerTd._ISS_ID_DESCSHORT.Name;
            pDropDownList.DataValueField = TableDefinitions.IssuerTd._ISS_ID.Name;
            pDropDownList.Items.Add(new ListItem(GetLocalResourceObject("OptionSelectAll_O").ToString(), "-1"));
            pDropDownList.DataSource = lDTIssuers;
            pDropDownList.DataBind();

            if (String.IsNullOrEmpty(hidTemplateddlIssuer.Value))
            {
                // Salva o template convertido em HTML
                DropDownList ddlHidden = new DropDownList();
                // The template list receives the same ListItem objects as the visible combo, so it
                // includes the "-1" option and every issuer, and GetControlHTML renders those
                // options.
                ddlHidden.Items.AddRange(pDropDownList.Items.Cast<ListItem>().ToArray());
                hidTemplateddlIssuer.Value = GetControlHTML(ddlHidden);

                // ToDictionary keys entries by option value. A duplicate issuer id in the table,
                // or one equal to "-1", would make it throw an ArgumentException.
                Dictionary<string, string> dictionaryIssuers = pDropDownList.Items.Cast<ListItem>().ToDictionary(keyItem => keyItem.Value, keyItem => keyItem.Text);
                Session["INTEG_ISSUERS"] = dictionaryIssuers;
            }
        }

        /// <summary>
        /// Renders the three fixed directions, keys "0", "1" and "2", with no select-all option.
        /// This template and its Session dictionary are rewritten on every call, with no
        /// empty-field check.
        /// </summary>
        private void LoadHiddenDDLDirection()
        {
            DropDownList ddlHidden = new DropDownList();
            Dictionary<string, string> dictionaryDirection = new Dictionary<string, string>();

            // As in LoadComboIntegrationType, the dictionary binds through KeyValuePair's Key and
            // Value properties.
            ddlHidden.DataTextField = "Value";
            ddlHidden.DataValueField = "Key";

            dictionaryDirection.Add("0", GetLocalResourceObject("Direction_0").ToString());
            dictionaryDirection.Add("1", GetLocalResourceObject("Direction_1").ToString());
            dictionaryDirection.Add("2", GetLocalResourceObject("Direction_2").ToString());

            ddlHidden.DataSource = dictionaryDirection;
            ddlHidden.DataBind();

            hidTemplateddlDirection.Value = GetControlHTML(ddlHidden);

            Session["INTEG_DIRECTIONS"] = dictionaryDirection;
        }

        /// <summary>
        /// Loads the active integration time groups into a template list behind a "-1" option, then
        /// stores both the rendered HTML and an id-to-description dictionary.
        /// </summary>
        private void LoadHiddenDDLIntegTimeGroups()
        {
            DataFieldCollection filters = new DataFieldCollection();

            filters.Add(TableDefinitions.LineIntegTimeGroupsTd._LITG_STATUS, RegStatus.Active.ToString());

            DataTable lDTLineIntegTimeGroups = (DataTable)CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.LineIntegTimeGroups.List(LocalInstance.ConnectionInfo, filters).ReturnObject;

            DropDownList ddlHidden = new DropDownList();

            ddlHidden.AppendDataBoundItems = true;
            ddlHidden.DataTextField = TableDefinitions.LineIntegTimeGroupsTd._LITG_DESC.Name;
            ddlHidden.DataValueField = TableDefinitions.LineIntegTimeGroupsTd._LITG_ID.Name;

            // The "-1" option is part of the bound list, so it appears in the template HTML and
            // also as key "-1" in the Session dictionary.
            ddlHidden.Items.Add(new ListItem(GetLocalResourceObject("OptionSelectAll_GroupTI").ToString(), "-1"));

            ddlHidden.DataSource = lDTLineIntegTimeGroups;
            ddlHidden.DataBind();

            hidTemplateddlGroupTI.Value = GetControlHTML(ddlHidden);

            Dictionary<string, string> dictionaryIntegTimeGroups = ddlHidden.Items.Cast<ListItem>().ToDictionary(keyItem => keyItem.Value, keyItem => keyItem.Text);
            Session["INTEG_TIMEGROUPS"] = dictionaryIntegTimeGroups;
        }

        /// <summary>
        /// Loads the active integration value types into a template list with no select-all option,
        /// so both the HTML and the Session dictionary hold only real value types.
        /// </summary>
        private void LoadHiddenDDLIntegTypeFare()
        {
            DataFieldCollection filters = new DataFieldCollection();

            filters.Add(TableDefinitions.LineIntegrationValueTypeTd._LIVT_STATUS, RegStatus.Active.ToString());

            DataTable lDTIntegrationValueType = (DataTable)CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.LineIntegrationValueType.List(LocalInstance.ConnectionInfo, filters).ReturnObject;

            DropDownList ddlHidden = new DropDownList();

            ddlHidden.AppendDataBoundItems = true;
            ddlHidden.DataTextField = TableDefinitions.LineIntegrationValueTypeTd._LIVT_DESC.Name;
            ddlHidden.DataValueField = TableDefinitions.LineIntegrationValueTypeTd._LIVT_ID.Name;

            ddlHidden.DataSource = lDTIntegrationValueType;
            ddlHidden.DataBind();

            hidTemplateddlTypeFare.Value = GetControlHTML(ddlHidden);

            // The dictionary is keyed by the value-type id. Two rows with the same id would make
            // ToDictionary throw.
            Dictionary<string, string> dictionaryIntegTypeFare = ddlHidden.Items.Cast<ListItem>().ToDictionary(keyItem => keyItem.Value, keyItem => keyItem.Text);
            Session["INTEG_TYPEFARE"] = dictionaryIntegTypeFare;
        }

        /// <summary>
        /// Flattens a table into one string: each row becomes value, ":|:", description, and rows
        /// are joined by ":,:". For example, rows (5, "A") and (7, "B") give "5:|:A:,:7:|:B".
        /// </summary>
        private void LoadAutoCompleteList(HtmlInputHidden pHidden, DataTable pDataTable, string pValueField, string pDescField)
        {
            StringBuilder lAutoComplete = new StringBuilder();
            // The separator starts empty and changes after the first row, so the string neither
            // starts nor ends with ":,:".
            string lSeparator = string.Empty;

            foreach (DataRow lDr in pDataTable.Rows)
            {
                lAutoComplete.Append(lSeparator + lDr[pValueField].ToString() + ":|:" + lDr[pDescField].ToString());
                lSeparator = ":,:";
            }

            // Any single row already adds at least the three characters of ":|:", so this check
            // passes whenever the table has rows. An empty table leaves the hidden field
            // unchanged.
            if (lAutoComplete.Length > 2)
            {
                pHidden.Value = lAutoComplete.ToString();
            }
        }

        #endregion
    }
}
