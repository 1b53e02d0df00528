/*
 * Edits one EOD profile: its description, status and timeout, a set of transport providers, and
 * per application and issuer the validator conditions, validator actions, a general rule and a
 * grace period. The first request fills the status list. If a Profile ID arrived, it then loads
 * that profile through PrepareToUpdate; otherwise it clears the form through PrepareToInsert. On
 * save, the application table and the chosen providers come back as delimited strings in hidden
 * fields, which Interface_Save splits into data-field collections for a single EodProfiles.Save
 * call. The hidden profile ID is the shared state that chooses between the update and insert
 * paths, both when loading and after saving.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using CYREVIA.Framework;
using CYREVIA.Framework.Text;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;
using WebAdminExternalInterfaces = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;


namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class frmEodProfileForm : BaseSeltefenPage
    {
        #region Methods

        #region Profile Property
        /// <summary>
        /// Hides the base Profile with a typed view; the cast throws if the context profile is not
        /// a DefaultProfile.
        /// </summary>
        protected new System.Web.Profile.DefaultProfile Profile
        {
            get { return (System.Web.Profile.DefaultProfile)(Context.Profile); }
        }
        #endregion

        #region ApplicationInstance Property
        protected new HttpApplication ApplicationInstance
        {
            get { return this.Context.ApplicationInstance; }
        }
        #endregion
        #endregion

        #region Controller

        #region Events

        #region Page Events
        /// <summary>
        /// Load Page
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(Object sender, EventArgs e)
        {
            this.Interface_LoadPage();
        }
        #endregion

        #region Interface_Save
        protected void btnInsert_Click(object sender, EventArgs e)
        {
            // The same button serves insert and update; PrepareToInsert and PrepareToUpdate switch
            // its text.
            this.Interface_Save();
        }
        #endregion

        #region btnBack_Click
        /// <summary>
        /// Redirect to List of profiles
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnBack_Click(object sender, EventArgs e)
        {
            // Navigation only; nothing entered on the form is saved.
            Response.Redirect(this.MasterPage.BaseURL + "Seltefen/Admin/Eod/frmEodProfileList.aspx");
        }
        #endregion
        #endregion
        #endregion

        #region Action
        #region Interface_LoadPage

        /// <summary>
        /// Interface_LoadPage
        /// </summary>
        private void Interface_LoadPage()
        {
            try
            {
                // Set on every request, before LoadHeader runs.
                HasGrid = true;
                HasMaskedInput = true;

                LoadHeader();

                // On postback the profile ID comes only from the hidden field, so a profile opened
                // for editing stays in update mode.
                if (!IsPostBack && !string.IsNullOrEmpty(Page.Request["Profile"])) { this.hidProfileId.Value = Page.Request["Profile"]; }

                if (!IsPostBack)
                {
                    // Runs only on the first request; calling it again without clearing would
                    // append a second A/I pair to the drop-down.
                    LoadComboStatus();
                    // An ID present here means edit mode; a non-numeric ID fails in the conversion
                    // and ends in the alert below.
                    if (!string.IsNullOrEmpty(this.hidProfileId.Value.ToString())) { PrepareToUpdate(this.hidProfileId.Value.DBToUInt16()); }
                    else { PrepareToInsert(); }
                }
            }
            catch (Exception ex)
            {
                // Exceptions here and in the other methods become a browser alert of their
                // message; none propagate.
                this.MasterPage.JavaScriptAlert(ex.Message);
            }
        }

        private void LoadComboStatus()
        {
            try
            {
                //Add Status
                this.ddlStatus.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("ActiveStatusItemDropDownList").ToString(), "A"));
                this.ddlStatus.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("InactiveStatusItemDropDownList").ToString(), "I"));
                // "A" is the default for new profiles; PrepareToUpdate later overwrites it with
                // the stored status.
                this.ddlStatus.SelectedValue = "A";
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message);
            }
        }

        private void LoadListCompanyAvaliable()
        {
            try
            {
                // Binds lstAll with TP_DESC as text and TP_ID as value; an invalid result leaves
                // the list as it was and shows a warning.
                OperationResult result = TransportProviders.ListTranspProviderWithoutProfile(LocalInstance.ConnectionInfo);

                if (result.IsValid)
                {
                    this.lstAll.DataTextField = "TP_DESC";
                    this.lstAll.DataValueField = "TP_ID";
                    this.lstAll.DataSource = (DataTable)result.ReturnObject;
                    this.lstAll.DataBind();
                }
                else
                {
                    this.MasterPage.JavaScriptAlert(result.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Warning);
                }
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message);
            }
        }

        private void LoadListCompanySelected(Int32 pProfile)
        {
            try
            {
                // Same binding as LoadListCompanyAvaliable, but into lstIns and with rows for the
                // given profile.
                OperationResult result = TransportProviders.ListTranspProviderWithProfile(LocalInstance.ConnectionInfo, pProfile);

                if (result.IsValid)
                {
                    this.lstIns.DataTextField = "TP_DESC";
                    this.lstIns.DataValueField = "TP_ID";
                    this.lstIns.DataSource = (DataTable)result.ReturnObject;
                    this.lstIns.DataBind();
                }
                else
                {
                    this.MasterPage.JavaScriptAlert(result.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Warning);
                }
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message);
            }
        }

        /// <summary>
        /// Interface_Save
        /// </summary>
        private void Interface_Save()
        {
            OperationResult result;

            // filterHeader carries the profile row, filterApps a flat sequence of application,
            // condition and action collections, and filterProviders one collection per provider.
            DataFieldCollection filterHeader = new DataFieldCollection();
            List<DataFieldCollection> filterApps = new List<DataFieldCollection>();
            List<DataFieldCollection> filterProviders = new List<DataFieldCollection>();

            DataFieldCollection filterDetail = new DataFieldCollection();

            try
            {
                // The ID is sent only in edit mode. Without it the header has no EPRF_ID, and the
                // success branch below treats the save as a new profile.
                if (!string.IsNullOrEmpty(this.hidProfileId.Value)) { filterHeader.Add(TableDefinitions.EodProfilesTd._EPRF_ID, this.hidProfileId.Value.DBToDecimal()); }
                filterHeader.Add(TableDefinitions.EodProfilesTd._EPRF_DESC, this.txtDescription.Text);
                filterHeader.Add(TableDefinitions.EodProfilesTd._EPRF_STATUS, this.ddlStatus.SelectedValue);
                filterHeader.Add(TableDefinitions.EodProfilesTd._EPRF_REGUSER, SessionUser.Name);

                // An empty timeout is left out of the header rather than sent as zero or empty.
                if (!String.IsNullOrEmpty(this.txtTimeout.Text)) { filterHeader.Add(TableDefinitions.EodProfilesTd._EPRF_TIMEOUT, this.txtTimeout.Text.DBToDecimal()); }
                if (!string.IsNullOrEmpty(this.hidIdApps.Value))
                {
                    // hidIdApps holds "app|issuer" pairs separated by ':'. hidIdAppXValid holds
                    // one entry per pair in the same order, each with five '|' fields: conditions,
                    // actions, two rule values and the grace period. For example, "5|2:7|3" with
                    // "1;4|9|0|1|30:||2|0|" gives app 5, issuer 2 with conditions 1 and 4, action
                    // 9, rule from (1,0) and grace 30, then app 7, issuer 3 with rule from (0,2)
                    // and nothing else.
                    string[] appValue = this.hidIdApps.Value.Split(':');
                    string[] appXvalid = this.hidIdAppXValid.Value.Split(':');

                    // An entry with fewer than five fields, or fewer entries in hidIdAppXValid
                    // than pairs, raises an index exception; the catch turns it into an alert and
                    // nothing is saved.
                    for (int k = 0; k < appValue.Length; k++)
                    {
                        filterDetail = new DataFieldCollection();
                        // Each pair is split once per field: the value before '|' is the
                        // application ID and the one after it is the issuer ID.
                        filterDetail.Add(TableDefinitions.EodProfilesXApplicationsTd._APP_ID, appValue[k].Split('|')[0].DBToDecimal());
                        filterDetail.Add(TableDefinitions.EodProfilesXApplicationsTd._ISS_ID, appValue[k].Split('|')[1].DBToDecimal());
                        filterDetail.Add(TableDefinitions.EodProfilesXApplicationsTd._EPRFAPP_REGUSER, SessionUser.Name);
                        // Starts at 0 and is replaced a few lines below, through the indexer, by
                        // the converted rule.
                        filterDetail.Add(TableDefinitions.EodProfilesXApplicationsTd._EPRFAPP_FARERULE, 0);

                        #region Fare Rule and Integration Rule
                        string[] farIntValues = appXvalid[k].Split('|');
                        // The fourth field is passed first and the third second, the reverse of
                        // their order in the string.
                        filterDetail[TableDefinitions.EodProfilesXApplicationsTd._EPRFAPP_FARERULE] = WebAdminExternalInterfaces.EodProfiles.ConvertTypeRuleToGeneralRule(farIntValues[3].DBToDecimal(), farIntValues[2].DBToDecimal());

                        // The grace period is added only when the fifth field is non-empty.
                        if (!string.IsNullOrEmpty(farIntValues[4])) { filterDetail.Add(TableDefinitions.EodProfilesXApplicationsTd._EPRFAPP_FAREGRACEPERIOD, farIntValues[4].DBToDecimal()); }
                        #endregion

                        #region Validator Condition
                        // The application collection goes in before its conditions and actions.
                        // These carry only VC_ID or VA_ID, so the application they belong to is
                        // given solely by their position after it in the list.
                        filterApps.Add(filterDetail);
                        if (!String.IsNullOrEmpty(farIntValues[0].ToString()))
                        {
                            // Conditions are separated by ';'. A single ID takes the else branch
                            // and yields the same single collection that splitting would.
                            if (farIntValues[0].ToString().Contains(";"))
                            {
                                foreach (string valCondValue in farIntValues[0].Split(';'))
                                {
                                    filterDetail = new DataFieldCollection();
                                    filterDetail.Add(TableDefinitions.EodProfilesXAppsXValCondTd._VC_ID, valCondValue.DBToDecimal());
                                    filterApps.Add(filterDetail);
                                }
                            }
                            else
                            {
                                filterDetail = new DataFieldCollection();
                                filterDetail.Add(TableDefinitions.EodProfilesXAppsXValCondTd._VC_ID, farIntValues[0].DBToDecimal());
                                filterApps.Add(filterDetail);
                            }
                        }
                        #endregion

                        #region Validator Action
                        // Actions use the same ';' format and are appended after all of this
                        // application's conditions.
                        if (!String.IsNullOrEmpty(farIntValues[1]))
                        {
                            if (farIntValues[1].ToString().Contains(";"))
                            {
                                foreach (string valCondValue in farIntValues[1].Split(';'))
                                {
                                    filterDetail = new DataFieldCollection();
                                    filterDetail.Add(TableDefinitions.EodProfilesXAppsXValActTd._VA_ID, valCondValue.DBToDecimal());
                                    filterApps.Add(filterDetail);
                                }
                            }
                            else
                            {
                                filterDetail = new DataFieldCollection();
                                filterDetail.Add(TableDefinitions.EodProfilesXAppsXValActTd._VA_ID, farIntValues[1].DBToDecimal());
                                filterApps.Add(filterDetail);
                            }
                        }
                        #endregion
                    }
                }

                // hidIdsLstIns holds the chosen provider IDs separated by ';'; each becomes its
                // own collection stamped with the session user.
                if (!string.IsNullOrEmpty(this.hidIdsLstIns.Value))
                {
                    if (this.hidIdsLstIns.Value.ToString().Contains(";"))
                    {
                        foreach (string valProviderValue in this.hidIdsLstIns.Value.Split(';'))
                        {
                            filterDetail = new DataFieldCollection();
                            filterDetail.Add(TableDefinitions.TransportProvidersTd._TP_REGUSER, SessionUser.Name);
                            filterDetail.Add(TableDefinitions.TransportProvidersTd._TP_ID, valProviderValue.DBToDecimal());
                            filterProviders.Add(filterDetail);
                        }
                    }
                    else
                    {
                        filterDetail = new DataFieldCollection();
                        filterDetail.Add(TableDefinitions.TransportProvidersTd._TP_REGUSER, SessionUser.Name);
                        filterDetail.Add(TableDefinitions.TransportProvidersTd._TP_ID, this.hidIdsLstIns.Value.DBToDecimal());
                        filterProviders.Add(filterDetail);
                    }
                }

                // Header, applications and providers go in one call; an invalid result shows its
                // errors and leaves the form as posted.
                result = WebAdminExternalInterfaces.EodProfiles.Save(LocalInstance.ConnectionInfo, filterHeader, filterApps, filterProviders);

                if (!result.IsValid)
                {
                    this.MasterPage.JavaScriptAlert(result.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
                }
                else
                {
                    // After a successful save, edit mode returns to the profile list, while insert
                    // mode clears the form for the next profile.
                    if (!string.IsNullOrEmpty(this.hidProfileId.Value)) { Response.Redirect(this.MasterPage.BaseURL + "Seltefen/Admin/Eod/frmEodProfileList.aspx"); }
                    else { PrepareToInsert(); }
                }
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message);
            }
        }

        /// <summary>
        /// Method to prepare update
        /// </summary>
        /// <param name="pProfile">Id Profile</param>
        public void PrepareToUpdate(Int32 pProfile)
        {
            OperationResult result;
            DataTable dtProfile;
            DataFieldCollection filter = new DataFieldCollection();

            try
            {
                // Relabels the shared button for edit mode before the lookup, so it reads as
                // update even when the profile is not found.
                this.btnInsert.Text = GetLocalResourceObject("btnInsert.Update.Text").ToString();

                filter.Add(TableDefinitions.EodProfilesTd._EPRF_ID, pProfile);

                result = WebAdminExternalInterfaces.EodProfiles.List(LocalInstance.ConnectionInfo, filter);

                if (result.IsValid)
                {
                    dtProfile = (DataTable)result.ReturnObject;

                    // A null or empty table means the ID matched no profile.
                    if ((dtProfile != null) && (dtProfile.Rows.Count > 0))
                    {
                        this.txtCode.Text = dtProfile.Rows[0][TableDefinitions.EodProfilesTd._EPRF_ID.Name].ToString();
                        this.txtDescription.Text = dtProfile.Rows[0][TableDefinitions.EodProfilesTd._EPRF_DESC.Name].ToString();
                        this.txtTimeout.Text = dtProfile.Rows[0][TableDefinitions.EodProfilesTd._EPRF_TIMEOUT.Name].ToString();
                        this.ddlStatus.SelectedValue = dtProfile.Rows[0][TableDefinitions.EodProfilesTd._EPRF_STATUS.Name].ToString();

                        // Both provider lists are loaded only once the profile is found.
                        LoadListCompanyAvaliable();
                        LoadListCompanySelected(pProfile);

                        // Rewritten from the loaded ID so later saves carry it. hidLoadTableApp
                        // set to "True" marks that an existing profile was loaded.
                        this.hidProfileId.Value = pProfile.ToString();
                        this.hidLoadTableApp.Value = "True";
                    }
                    else
                    {
                        this.MasterPage.JavaScriptAlert(string.Format(GetLocalResourceObject("REGISTER_NON_EXISTS").ToString(), pProfile), BaseMaster.JavaScriptAlertType.Warning);
                        // Clearing both hidden fields drops the form into insert mode, so the next
                        // save sends no EPRF_ID and follows the insert path.
                        this.hidProfileId.Value = string.Empty;
                        this.hidLoadTableApp.Value = string.Empty;
                    }
                }
                else
                {
                    // On a failed lookup the hidden ID keeps its value, so a later save still
                    // carries it.
                    this.MasterPage.JavaScriptAlert(result.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Warning);
                }
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message);
            }
        }

        /// <summary>
        /// Method to prepare save
        /// </summary>
        public void PrepareToInsert()
        {
            try
            {
                this.btnInsert.Text = GetLocalResourceObject("btnInsert.Insert.Text").ToString();
                this.txtCode.Text = string.Empty;
                this.txtDescription.Text = string.Empty;
                this.txtTimeout.Text = string.Empty;
                this.ddlStatus.SelectedValue = "A";

                // Resets every hidden field holding the application table and profile state, so
                // the next save starts with no applications and no ID.
                this.hidHtmlTable.Value = string.Empty;
                this.hidIdApps.Value = string.Empty;
                this.hidIdAppXValid.Value = string.Empty;
                this.hidProfileId.Value = string.Empty;
                this.hidHtmlTableList.Value = string.Empty;
                this.hidLoadTableApp.Value = string.Empty;

                // Items must be cleared as well, because setting the data source to null does not
                // remove items already bound.
                lstIns.DataSource = null;
                lstIns.Items.Clear();

                // lstAll is rebound from a fresh query after the reset.
                LoadListCompanyAvaliable();
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message);
            }
        }
        #endregion
        #endregion
    }
}
