/*
 * Shows and saves the usage plan assignment for one provider, whose id comes in the query string.
 * On the first request it stores that id in a hidden field and fills four dropdowns: usage plan,
 * application, bonus and pay day. It then loads the provider's stored row and preselects its
 * values. The application and bonus lists depend on the selected usage plan, so they are rebuilt
 * whenever that plan changes. Saving builds a field collection from the hidden ids and the
 * selections, then reloads the record. Errors are shown as JavaScript alerts.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class ProviderUsagePlanForm : BaseSeltefenPage
    {
        #region Properties

        /// <summary>
        /// Casts the request's profile to DefaultProfile; the cast throws if the configured profile
        /// is of another type.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile
        {
            get { return (System.Web.Profile.DefaultProfile) Context.Profile; }
        }

        protected HttpApplication ApplicationInstance
        {
            get { return Context.ApplicationInstance; }
        }

        #endregion

        #region Methods

        private void LoadComboPayDayOption()
        {
            // Clearing first and keeping AppendDataBoundItems on lets the placeholder item survive
            // DataBind, so bound items are appended after it. Unlike the other combos, this
            // placeholder's value is an empty string rather than "-1".
            ddlPayDayOption.Items.Clear();
            ddlPayDayOption.AppendDataBoundItems = true;
            ddlPayDayOption.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), string.Empty));

            var payDayOption = ListPayDayOption();
            ddlPayDayOption.DataSource = payDayOption;
            ddlPayDayOption.DataBind();
        }

        /// <summary>
        /// Reads a comma-separated system parameter and returns its parts, which become both text
        /// and value of each item. For example, "5,10,15" yields three options. An empty parameter
        /// returns null, so no options are bound after the placeholder. Parts are not trimmed, so
        /// "5, 10" gives " 10".
        /// </summary>
        public static string[] ListPayDayOption()
        {
            try
            {
                string[] result = null;
                var sDias = Select.SystemParameter("VTWEB", "PAYDAYOPTION", LocalInstance.ConnectionInfo).ReturnObject.ToString();

                if (sDias != string.Empty)
                {
                    result = sDias.Split(',');               
                }

                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Rebuilds the application list for the selected usage plan, filtered by that plan, the
        /// issuer id from system parameters and active status "A". When the "-1" placeholder is
        /// selected, the list is requested with an empty filter collection.
        /// </summary>
        private void LoadComboApplication()
        {
            DataFieldCollection dataFields = new DataFieldCollection();            

            ddlApplication.Items.Clear();
            ddlApplication.AppendDataBoundItems = true;
            ddlApplication.DataTextField = TableDefinitions.ApplicationTd._APP_DESCSHORT.Name;
            ddlApplication.DataValueField = TableDefinitions.ApplicationTd._APP_ID.Name;
            ddlApplication.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));

            if (ddlUsagePlan.SelectedValue != "-1")
            {
                dataFields.Add(TableDefinitions.UsagePlanXApplicationTd._UP_ID, ((string) ddlUsagePlan.SelectedValue).DBToDecimal());
                dataFields.Add(TableDefinitions.UsagePlanXApplicationTd._ISS_ID, Convert.ToDecimal(Select.SystemParameter("GENERAL", "ISS_ID", LocalInstance.ConnectionInfo).ReturnObject));
                dataFields.Add(TableDefinitions.UsagePlanXApplicationTd._UPAPP_STATUS, "A");
            }

            ddlApplication.DataSource = UsagePlanXApplication.List(dataFields, LocalInstance.ConnectionInfo).ReturnObject;
            ddlApplication.DataBind();
        }

        private void LoadComboUsagePlanBonusMT()
        {
            DataFieldCollection dataFields = new DataFieldCollection();

            ddlUsagePlanBonusMT.Items.Clear();
            ddlUsagePlanBonusMT.AppendDataBoundItems = true;
            ddlUsagePlanBonusMT.DataTextField = TableDefinitions.UsagePlanBonusMtTd._UPBMT_DESC.Name;
            ddlUsagePlanBonusMT.DataValueField = TableDefinitions.UsagePlanBonusMtTd._UPBMT_ID.Name;
            ddlUsagePlanBonusMT.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));

            // Same "-1" placeholder check as the application combo: only a real plan adds the plan
            // and status filters.
            if (ddlUsagePlan.SelectedValue != "-1")
            {
                dataFields.Add(TableDefinitions.UsagePlanBonusMtTd._UP_ID, ((string)ddlUsagePlan.SelectedValue).DBToDecimal());
                dataFields.Add(TableDefinitions.UsagePlanBonusMtTd._UPBMT_STATUS, "A");
            }

            ddlUsagePlanBonusMT.DataSource = UsagePlanBonusMt.List(LocalInstance.ConnectionInfo, dataFields).ReturnObject;
            ddlUsagePlanBonusMT.DataBind();
        }

        private void LoadComboUsagePlan()
        {
            DataFieldCollection dataFields = new DataFieldCollection();

            ddlUsagePlan.Items.Clear();
            ddlUsagePlan.AppendDataBoundItems = true;
            ddlUsagePlan.DataTextField = TableDefinitions.UsagePlanTd._UP_DESC.Name;
            ddlUsagePlan.DataValueField = TableDefinitions.UsagePlanTd._UP_ID.Name;            
            // The "-1" value is the placeholder sentinel that the application and bonus loaders
            // test before filtering by plan.
            ddlUsagePlan.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));

            // Only plans with status "A" are offered.
            dataFields.Add(TableDefinitions.UsagePlanTd._UP_STATUS, "A");
            ddlUsagePlan.DataSource = UsagePlan.List(LocalInstance.ConnectionInfo, dataFields).ReturnObject;
            ddlUsagePlan.DataBind();
        }

        private void Interface_LoadPage()
        {
            try
            {
                ((BaseMaster) MasterPage).AddJavaScript("Pages/Admin/ProviderUsagePlanForm.js");
                base.HasCalendar = true;
                base.HasValidation = true;
                base.HasMaskedInput = true;
                base.LoadHeader();
                MasterPage.AddJavaScriptBodyOnLoad("PageIni();");

                // Combos are filled only on the first request; on postbacks their items and
                // selections come back from view state. Order matters here. The query string is
                // read first because Interface_LoadRegister filters by hidPrvId. The plan combo is
                // bound before the application and bonus combos, which read its selection (still
                // the placeholder at this point). All combos are filled before
                // Interface_LoadRegister selects stored values in them.
                if (!Page.IsPostBack)
                {
                    this.getQueryString();
                    LoadComboUsagePlan();
                    LoadComboApplication();
                    LoadComboUsagePlanBonusMT();
                    LoadComboPayDayOption();
                    Interface_LoadRegister();
                }
            }
            catch (Exception ex)
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(ex.Message, (byte)0);
            }
        }

        /// <summary>
        /// Takes the "_Params" value, splits it on '|' and keeps the first segment as the provider
        /// id. For example, "42|abc" stores "42". Split always returns at least one element, so
        /// index 0 exists even without a pipe. Exceptions are wrapped into the returned result
        /// instead of propagating.
        /// </summary>
        private OperationResult getQueryString()
        {
            var result = new OperationResult();

            try
            {
                if (Request.QueryString["_Params"] != null)
                {
                    var queryStringParams = Request.QueryString["_Params"];
                    var queryStringValues = queryStringParams.Split('|');                   
                    hidPrvId.Value = queryStringValues[0];
                }
            }
            catch (Exception e)
            {
                result.OperationException = new SerializableException(new Exception($"getQueryString(Leitura dos parametros) - {e.Message}", e));
            }

            return result;
        }

        private void Interface_LoadRegister()
        {
            var opResult = new OperationResult();
            var dataFields = new DataFieldCollection();

            try
            {
                // Cleared so that a provider with no stored row saves without a record id.
                hidPrvUpId.Value = string.Empty;

                // Resetting the selections makes each combo show its first item when no row is
                // found.
                ddlUsagePlan.SelectedIndex = -1;
                ddlApplication.SelectedIndex = -1;
                ddlUsagePlanBonusMT.SelectedIndex = -1;
                ddlPayDayOption.SelectedIndex = -1;

                dataFields.Add(TableDefinitions.ProviderXUsagePlanTd._PRV_ID, ((string)hidPrvId.Value).DBToDecimal());

                opResult = ProviderXUsagePlan.List(LocalInstance.ConnectionInfo, dataFields);

                if (opResult.IsValid)
                {

                    var dtList = (DataTable)opResult.ReturnObject;
                    // Only the first returned row is used.
                    if (dtList.Rows.Count > 0)
                    {
                        hidPrvUpId.Value = dtList.Rows[0][TableDefinitions.ProviderXUsagePlanTd._PRVUP_ID.Name].ToString();
                        ddlUsagePlan.SelectedValue = dtList.Rows[0][TableDefinitions.UsagePlanTd._UP_ID.Name].ToString();

                        // The dependent combos must be rebuilt for the stored plan before their
                        // values are set. Setting a SelectedValue that is not among a
                        // DropDownList's items throws, and the catch below turns that into an
                        // alert.
                        LoadComboApplication();
                        ddlApplication.SelectedValue = dtList.Rows[0][TableDefinitions.ApplicationTd._APP_ID.Name].ToString();

                        LoadComboUsagePlanBonusMT();
                        ddlUsagePlanBonusMT.SelectedValue = dtList.Rows[0][TableDefinitions.UsagePlanBonusMtTd._UPBMT_ID.Name].ToString();

                        ddlPayDayOption.SelectedValue = dtList.Rows[0][TableDefinitions.ProviderXUsagePlanTd._PRVUP_PAYLIMITDAY.Name].ToString();                        
                    }
                }
                
            }
            catch (Exception ex)
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(ex.Message, (byte)0);
            }
        }

        private void Interface_SaveRegister()
        {
            OperationResult opResult = new OperationResult();
            DataFieldCollection dataFields = new DataFieldCollection();

            try
            {
                // The record id is sent only when Interface_LoadRegister found a stored row.
                if (hidPrvUpId.Value != string.Empty)
                    dataFields.Add(TableDefinitions.ProviderXUsagePlanTd._PRVUP_ID, ((string)hidPrvUpId.Value).DBToDecimal());

                dataFields.Add(TableDefinitions.ProviderXUsagePlanTd._PRV_ID, ((string)hidPrvId.Value).DBToDecimal());
                dataFields.Add(TableDefinitions.UsagePlanTd._UP_ID, ((string)ddlUsagePlan.SelectedValue).DBToDecimal());
                // The issuer id is stored as the parameter's string form here, while
                // LoadComboApplication converts the same parameter to decimal.
                dataFields.Add(TableDefinitions.UsagePlanXApplicationTd._ISS_ID, Select.SystemParameter("GENERAL", "ISS_ID", LocalInstance.ConnectionInfo).ReturnObject.ToString());
                dataFields.Add(TableDefinitions.UsagePlanXApplicationTd._APP_ID, ((string)ddlApplication.SelectedValue).DBToDecimal());

                // Bonus and pay day are optional: a selection that converts to zero or less is
                // left out of the fields.
                if (((string)ddlUsagePlanBonusMT.SelectedValue).DBToDecimal() > 0)
                    dataFields.Add(TableDefinitions.ProviderXUsagePlanTd._UPBMT_ID, ((string)ddlUsagePlanBonusMT.SelectedValue).DBToDecimal());

                if (((string)ddlPayDayOption.SelectedValue).DBToDecimal() > 0)
                    dataFields.Add(TableDefinitions.ProviderXUsagePlanTd._PRVUP_PAYLIMITDAY, ((string)ddlPayDayOption.SelectedValue).DBToDecimal());

                dataFields.Add(TableDefinitions.ProviderXUsagePlanTd._PRVUP_STATUS, "A");
                // Registration date and user come from the server clock and the session, not from
                // the form.
                dataFields.Add(TableDefinitions.ProviderXUsagePlanTd._PRVUP_REGDATE, DateTime.Now);
                dataFields.Add(TableDefinitions.ProviderXUsagePlanTd._PRVUP_REGUSER, base.SessionUser.Name);

                opResult = ProviderXUsagePlan.SaveRegister(LocalInstance.ConnectionInfo, dataFields, base.SessionUser.Name);

                if (opResult.IsValid)
                {
                    // Reloading after a successful save refreshes hidPrvUpId and the dropdowns
                    // from the stored row before the success messages are shown.
                    Interface_LoadRegister();
                    ((BaseMaster)MasterPage).JavaScriptAlert(opResult.GetOperationMessages(), (byte)1);
                }
                else
                {
                    ((BaseMaster)MasterPage).JavaScriptAlert(opResult.GetErrorMessages(), (byte)0);
                }
            }
            catch (Exception ex)
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(ex.Message, (byte)0);
            }
        }

        #endregion

        #region EventHandlers

        /// <summary>
        /// Rebinding both dependent lists drops their previous selections, since each loader clears
        /// its items before adding the placeholder.
        /// </summary>
        protected void ddlUsagePlan_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadComboApplication();
            LoadComboUsagePlanBonusMT();
        }

        protected void Page_Load(object sender, EventArgs e)
        {   
            Interface_LoadPage();
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            Interface_SaveRegister();
        }

        protected void btnBack_Click(object sender, EventArgs e)
        {
            this.GoBackPage();
        }

        #endregion
    }
}
