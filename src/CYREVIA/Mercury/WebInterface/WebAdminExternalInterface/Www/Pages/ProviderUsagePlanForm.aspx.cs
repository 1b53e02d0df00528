/*
 * Edits the usage plan linked to a provider whose id arrives in the query string. On the first
 * request it reads that id and fills four drop-downs. It then loads the provider's first matching
 * row and selects its values. The application and bonus lists are refilled after the plan is
 * chosen, because both are filtered by the selected plan. A plan change on postback refills those
 * two lists, and saving sends the hidden ids and selections to the data layer before reloading the
 * stored row. Errors are shown as master-page script alerts rather than thrown.
 */
using System;
using System.Data;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.SessionState;


using System.Collections.Generic;

using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using System.Data.Common;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class ProviderUsagePlanForm : BaseSeltefenPage
    {
        #region Members (Components)

        protected System.Web.HttpApplication ApplicationInstance
        {
            get { return this.Context.ApplicationInstance; }
        }
        /// <summary>
        /// The cast throws InvalidCastException if the context profile is not a DefaultProfile.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile
        {
            get { return (System.Web.Profile.DefaultProfile)this.Context.Profile; }
        }


        #endregion



        #region [LoadCombo]

        /// <summary>
        /// Its placeholder has an empty value, unlike the "-1" used by the other lists.
        /// AppendDataBoundItems keeps that placeholder when the string array binds. Each string
        /// becomes both the text and the value of its item.
        /// </summary>
        private void LoadComboPayDayOption()
        {
            ddlPayDayOption.Items.Clear();
            ddlPayDayOption.AppendDataBoundItems = true;
            ddlPayDayOption.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), string.Empty));

            // A null array comes back when the system parameter is empty.
            string[] item = ListPayDayOption();

            ddlPayDayOption.DataSource = item;
            ddlPayDayOption.DataBind();

        }
        
        /// <summary>
        /// Splits the comma-separated parameter without trimming, so "5,10,20" gives
        /// {"5","10","20"} while "5, 10" gives {"5"," 10"}. A null ReturnObject makes ToString
        /// throw, and the catch passes that exception on unchanged.
        /// </summary>
        public static string[] ListPayDayOption()
        {
            try
            {
                string[] lstPayDayOption = null;
                Object objPayDayOption = CYREVIA.Mercury.DataObjects.Select.SystemParameter("VTWEB", "PAYDAYOPTION", LocalInstance.ConnectionInfo).ReturnObject;
                if (objPayDayOption.ToString() != string.Empty)
                {
                    lstPayDayOption = objPayDayOption.ToString().Split(',');
                }
                return lstPayDayOption;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Binds to the plan-to-application table but uses application column names for text and
        /// value, so the returned table must contain those columns.
        /// </summary>
        private void LoadComboApplication()
        {
            DataFieldCollection aFldFilter = new DataFieldCollection();

            // Clearing first lets this run again on each plan change without piling up items.
            ddlApplication.Items.Clear();
            ddlApplication.AppendDataBoundItems = true;
            ddlApplication.DataTextField = ApplicationTd._APP_DESCSHORT.Name;
            ddlApplication.DataValueField = ApplicationTd._APP_ID.Name;
            ddlApplication.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));

            // "-1" is the placeholder value added in LoadComboUsagePlan. With no real plan
            // selected the filter stays empty.
            if (ddlUsagePlan.SelectedValue != "-1")
            {
                aFldFilter.Add(UsagePlanXApplicationTd._UP_ID, DataObjects.Extensions.DBToDecimal(ddlUsagePlan.SelectedValue));
                // The issuer id comes from the GENERAL/ISS_ID parameter. Convert.ToDecimal throws
                // if that value is not numeric.
                aFldFilter.Add(UsagePlanXApplicationTd._ISS_ID, Convert.ToDecimal(Select.SystemParameter("GENERAL", "ISS_ID", LocalInstance.ConnectionInfo).ReturnObject));
                aFldFilter.Add(UsagePlanXApplicationTd._UPAPP_STATUS, "A");
            }
            ddlApplication.DataSource = (DataTable)UsagePlanXApplication.List(aFldFilter, LocalInstance.ConnectionInfo).ReturnObject;
            ddlApplication.DataBind();
        }

        /// <summary>
        /// Same pattern as the application list: filtered by the selected plan and active status
        /// "A" only when a real plan is chosen.
        /// </summary>
        private void LoadComboUsagePlanBonusMT()
        {
            DataFieldCollection aFldFilter = new DataFieldCollection();

            ddlUsagePlanBonusMT.Items.Clear();
            ddlUsagePlanBonusMT.AppendDataBoundItems = true;
            ddlUsagePlanBonusMT.DataTextField = UsagePlanBonusMtTd._UPBMT_DESC.Name;
            ddlUsagePlanBonusMT.DataValueField = UsagePlanBonusMtTd._UPBMT_ID.Name;
            ddlUsagePlanBonusMT.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));

            if (ddlUsagePlan.SelectedValue != "-1")
            {
                aFldFilter.Add(UsagePlanBonusMtTd._UP_ID, DataObjects.Extensions.DBToDecimal(ddlUsagePlan.SelectedValue));
                aFldFilter.Add(UsagePlanBonusMtTd._UPBMT_STATUS, "A");
            }
            ddlUsagePlanBonusMT.DataSource = (DataTable)UsagePlanBonusMt.List(LocalInstance.ConnectionInfo, aFldFilter).ReturnObject;
            ddlUsagePlanBonusMT.DataBind();
        }

        /// <summary>
        /// Lists only plans with status "A". Its "-1" placeholder is the value the two dependent
        /// loaders test for.
        /// </summary>
        private void LoadComboUsagePlan()
        {
            DataFieldCollection aFldFilter = new DataFieldCollection();

            ddlUsagePlan.Items.Clear();
            ddlUsagePlan.AppendDataBoundItems = true;
            ddlUsagePlan.DataTextField = UsagePlanTd._UP_DESC.Name;
            ddlUsagePlan.DataValueField = UsagePlanTd._UP_ID.Name;
            ddlUsagePlan.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));

            aFldFilter.Add(UsagePlanTd._UP_STATUS, "A");

            ddlUsagePlan.DataSource = (DataTable)UsagePlan.List(LocalInstance.ConnectionInfo, aFldFilter).ReturnObject;
            ddlUsagePlan.DataBind();
        }

        
        #endregion

        /// <summary>
        /// Script, header and feature flags are registered on every request. Lists and the record
        /// load only on the first request, since view state carries them across postbacks.
        /// </summary>
        private void Interface_LoadPage()
        {
            try
            {
                this.MasterPage.AddJavaScript("Pages/Admin/ProviderUsagePlanForm.js");
                this.HasCalendar = true;
                this.HasValidation = true;
                this.HasMaskedInput = true;
                this.LoadHeader();

                this.MasterPage.AddJavaScriptBodyOnLoad("PageIni();");

                if (!Page.IsPostBack)
                {
                    // Must run before Interface_LoadRegister, which filters by hidPrvId. Its
                    // result is not inspected, so a read failure leaves hidPrvId as it was.
                    getQueryString();
                    // The plan list is filled before the application and bonus lists because both
                    // read ddlUsagePlan.SelectedValue.
                    LoadComboUsagePlan();
                    LoadComboApplication();
                    LoadComboUsagePlanBonusMT();
                    LoadComboPayDayOption();
                    Interface_LoadRegister();
                }
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// _Params is pipe-separated and only its first segment is used, so "_Params=42|7" sets
        /// hidPrvId to "42". Split always returns at least one element, so index 0 exists.
        /// </summary>
        private OperationResult getQueryString()
        {
            OperationResult result = new OperationResult();
            try
            {
                if (Request.QueryString["_Params"] != null)
                {
                    string[] lstValues = Request.QueryString["_Params"].Split('|');
                    hidPrvId.Value = lstValues[0].ToString();
                }
            }
            catch (Exception ex)
            {
                result.OperationException = new SerializableException(new Exception("getQueryString(Leitura dos parametros) - " + ex.Message, ex));
            }
            return result;
        }

        /// <summary>
        /// Resets the hidden row id and all four selections, then selects values from the first row
        /// found for the provider. When no row exists the form stays blank.
        /// </summary>
        private void Interface_LoadRegister()
        {
            DataTable dtbSection;
            OperationResult result = new OperationResult();
            DataFieldCollection aFldFilter = new DataFieldCollection();
            try
            {
                // Leaving this empty when no row is found makes the save omit the row id.
                hidPrvUpId.Value = string.Empty;

                ddlUsagePlan.SelectedIndex = -1;
                ddlApplication.SelectedIndex = -1;
                ddlUsagePlanBonusMT.SelectedIndex = -1;
                ddlPayDayOption.SelectedIndex = -1;

                aFldFilter.Add(ProviderXUsagePlanTd._PRV_ID, DataObjects.Extensions.DBToDecimal(hidPrvId.Value));
                result = ProviderXUsagePlan.List(LocalInstance.ConnectionInfo, aFldFilter);

                if (result.IsValid)
                {
                    dtbSection = (DataTable)result.ReturnObject;
                    if (dtbSection.Rows.Count > 0)
                    {
                        hidPrvUpId.Value = dtbSection.Rows[0][ProviderXUsagePlanTd._PRVUP_ID.Name].ToString();

                        // A stored value that is not in the list raises an exception, and the
                        // catch below turns it into an alert.
                        ddlUsagePlan.SelectedValue = dtbSection.Rows[0][UsagePlanTd._UP_ID.Name].ToString();

                        // Refilled after the plan is set so the list holds that plan's
                        // applications before the stored application is selected. Refilling also
                        // clears any earlier choice.
                        LoadComboApplication();
                        ddlApplication.SelectedValue = dtbSection.Rows[0][ApplicationTd._APP_ID.Name].ToString();

                        LoadComboUsagePlanBonusMT();
                        ddlUsagePlanBonusMT.SelectedValue = dtbSection.Rows[0][UsagePlanBonusMtTd._UPBMT_ID.Name].ToString();

                        ddlPayDayOption.SelectedValue = dtbSection.Rows[0][ProviderXUsagePlanTd._PRVUP_PAYLIMITDAY.Name].ToString();

                    }
                }
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Builds one field collection from the hidden ids and current selections, then passes it,
        /// with the session user name, to ProviderXUsagePlan.SaveRegister.
        /// </summary>
        private void Interface_SaveRegister()
        {
            OperationResult result = new OperationResult();
            DataFieldCollection aFldFilter = new DataFieldCollection();

            try
            {

                // The row id is added only when Interface_LoadRegister found an existing row.
                if (hidPrvUpId.Value != string.Empty)
                {
                    aFldFilter.Add(ProviderXUsagePlanTd._PRVUP_ID, DataObjects.Extensions.DBToDecimal(hidPrvUpId.Value));
                }

                aFldFilter.Add(ProviderXUsagePlanTd._PRV_ID, DataObjects.Extensions.DBToDecimal(hidPrvId.Value));
                aFldFilter.Add(UsagePlanTd._UP_ID, DataObjects.Extensions.DBToDecimal(ddlUsagePlan.SelectedValue));
                // Here the issuer id is passed as a string, while LoadComboApplication converts it
                // to decimal.
                aFldFilter.Add(UsagePlanXApplicationTd._ISS_ID, Select.SystemParameter("GENERAL", "ISS_ID", LocalInstance.ConnectionInfo).ReturnObject.ToString());
                aFldFilter.Add(UsagePlanXApplicationTd._APP_ID, DataObjects.Extensions.DBToDecimal(ddlApplication.SelectedValue));

                // The bonus placeholder "-1" is not greater than zero, so no bonus field is sent
                // when nothing is chosen.
                if (DataObjects.Extensions.DBToDecimal(ddlUsagePlanBonusMT.SelectedValue) > 0)
                {
                    aFldFilter.Add(ProviderXUsagePlanTd._UPBMT_ID, DataObjects.Extensions.DBToDecimal(ddlUsagePlanBonusMT.SelectedValue));
                }

                if (DataObjects.Extensions.DBToDecimal(ddlPayDayOption.SelectedValue) > 0)
                {
                    aFldFilter.Add(ProviderXUsagePlanTd._PRVUP_PAYLIMITDAY, DataObjects.Extensions.DBToDecimal(ddlPayDayOption.SelectedValue));
                }

                aFldFilter.Add(ProviderXUsagePlanTd._PRVUP_STATUS, "A");
                // Stamped with server local time and the session user's name.
                aFldFilter.Add(ProviderXUsagePlanTd._PRVUP_REGDATE, DateTime.Now);
                aFldFilter.Add(ProviderXUsagePlanTd._PRVUP_REGUSER, this.SessionUser.Name);

                result = ProviderXUsagePlan.SaveRegister(LocalInstance.ConnectionInfo, aFldFilter, this.SessionUser.Name);

                if (result.IsValid)
                {
                    // Reloading reads the stored row back, so hidPrvUpId and the selections match
                    // what was saved.
                    Interface_LoadRegister();
                    this.MasterPage.JavaScriptAlert(result.GetOperationMessages(), BaseMaster.JavaScriptAlertType.Success);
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

        #region [Events]

        /// <summary>
        /// Refills both plan-dependent lists. Because they are cleared first, any earlier
        /// application or bonus choice is dropped.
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
            GoBackPage();
        }

        #endregion
    }
}
