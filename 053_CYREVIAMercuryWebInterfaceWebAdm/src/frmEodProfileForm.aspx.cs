/*
 * Edits an EOD profile: its description, status and timeout, the applications linked to it with
 * their validation conditions, actions and fare rule, and the transport providers assigned to it.
 * Page_Load copies the "Profile" query value into a hidden field, and on first load either fills
 * the form from that profile or clears it for a new one. On save, delimited strings posted back in
 * hidden fields are parsed into field collections and passed to EodProfiles.Save in one call. The
 * hidden profile id is the shared state that decides between update and insert, both when loading
 * and after saving. Errors are shown as JavaScript alerts through the master page instead of being
 * thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using System.Data;
using DataExtensions = CYREVIA.Mercury.DataObjects.Extensions;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class frmEodProfileForm : BaseSeltefenPage
    {
        /// <summary>
        /// Runs on every request, postbacks included; all loading logic is in Interface_LoadPage.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }

        #region Events

        /// <summary>
        /// One button serves both insert and update; Interface_Save tells them apart by the hidden
        /// profile id.
        /// </summary>
        protected void btnInsert_Click(object sender, EventArgs e)
        {
            Interface_Save();
        }

        /// <summary>
        /// Leaves the form for the profile list without saving anything.
        /// </summary>
        protected void btnBack_Click(object sender, EventArgs e)
        {
            string url = ((BaseMaster)base.MasterPage).BaseURL + "Seltefen/Admin/Eod/frmEodProfileList.aspx";
            Response.Redirect(url);
        }

        #endregion

        #region Methods

        private void Interface_LoadPage()
        {
            try
            {
                base.HasGrid = true;
                base.HasMaskedInput = true;
                base.LoadHeader();

                // This runs on postbacks too, so a query value overwrites the hidden field each
                // time; without one, the posted-back hidden value is kept.
                if (!string.IsNullOrEmpty(this.Page.Request["Profile"]))
                {
                    hidProfileId.Value = this.Page.Request["Profile"];
                }

                // Controls are only filled on the first request; on postbacks they keep their
                // posted-back and view-state values, so the list boxes are not rebound.
                if (!this.Page.IsPostBack)
                {
                    this.LoadComboStatus();

                    if (!string.IsNullOrEmpty(hidProfileId.Value.ToString()))
                    {
                        // The hidden value is converted with DBToUInt16, so an id outside 0 to
                        // 65535 or a non-numeric one is expected to fail here and end in the alert
                        // below.
                        this.PrepareToUpdate(DataExtensions.DBToUInt16(hidProfileId.Value));
                    }
                    else
                    {
                        this.PrepareToInsert();
                    }
                }
            }
            catch (Exception ex)
            {
                ((BaseMaster)base.MasterPage).JavaScriptAlert(ex.Message, 0);
            }
        }

        /// <summary>
        /// Adds the items without clearing the list first, so it must run only once per page life,
        /// which the IsPostBack check in Interface_LoadPage ensures.
        /// </summary>
        private void LoadComboStatus()
        {
            try
            {
                ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("ActiveStatusItemDropDownList").ToString(), "A"));
                ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("InactiveStatusItemDropDownList").ToString(), "I"));
                // "A" is the default, matching the value PrepareToInsert restores.
                ddlStatus.SelectedValue = "A";
            }
            catch (Exception ex)
            {
                ((BaseMaster)base.MasterPage).JavaScriptAlert(ex.Message, 0);
            }
        }

        /// <summary>
        /// Binds lstAll to the providers returned by ListTranspProviderWithoutProfile, showing
        /// TP_DESC and posting TP_ID; a failed result is alerted and leaves the list unbound.
        /// </summary>
        private void LoadListCompanyAvaliable()
        {
            try
            {
                OperationResult lOResult = TransportProviders.ListTranspProviderWithoutProfile(Www.LocalInstance.ConnectionInfo);
                if (lOResult.IsValid)
                {
                    lstAll.DataTextField = "TP_DESC";
                    lstAll.DataValueField = "TP_ID";
                    lstAll.DataSource = (DataTable)lOResult.ReturnObject;
                    lstAll.DataBind();
                }
                else
                {
                    ((BaseMaster)base.MasterPage).JavaScriptAlert(lOResult.GetErrorMessages(), 1);
                }
            }
            catch (Exception ex)
            {
                ((BaseMaster)base.MasterPage).JavaScriptAlert(ex.Message, 0);
            }
        }

        /// <summary>
        /// Binds lstIns to the providers returned for the given profile, with the same text and
        /// value columns as lstAll.
        /// </summary>
        private void LoadListCompanySelected(Int32 pProfile)
        {
            try
            {
                OperationResult lOResult = TransportProviders.ListTranspProviderWithProfile(Www.LocalInstance.ConnectionInfo, pProfile);
                if (lOResult.IsValid)
                {
                    lstIns.DataTextField = "TP_DESC";
                    lstIns.DataValueField = "TP_ID";
                    lstIns.DataSource = (DataTable)lOResult.ReturnObject;
                    lstIns.DataBind();
                }
                else
                {
                    ((BaseMaster)base.MasterPage).JavaScriptAlert(lOResult.GetErrorMessages(), 1);
                }
            }
            catch (Exception ex)
            {
                ((BaseMaster)base.MasterPage).JavaScriptAlert(ex.Message, 0);
            }
        }

        /// <summary>
        /// Builds one profile row, a mixed list of application, condition and action rows, and a
        /// list of provider rows, then saves them all in a single call.
        /// </summary>
        private void Interface_Save()
        {
            OperationResult pResult;
            DataFieldCollection lRegEodProfilesTd = new DataFieldCollection();
            List<DataFieldCollection> lLista = new List<DataFieldCollection>();
            List<DataFieldCollection> lListaTransportProviders = new List<DataFieldCollection>();

            DataFieldCollection lRegEodProfilesXApplicationsTd = new DataFieldCollection();

            try
            {
                // Only an existing profile carries EPRF_ID; when the hidden id is empty the row
                // has no id field at all.
                if (!string.IsNullOrEmpty(hidProfileId.Value))
                    lRegEodProfilesTd.Add(EodProfilesTd._EPRF_ID, DataExtensions.DBToDecimal(hidProfileId.Value));

                lRegEodProfilesTd.Add(EodProfilesTd._EPRF_DESC, txtDescription.Text);
                lRegEodProfilesTd.Add(EodProfilesTd._EPRF_STATUS, ddlStatus.SelectedValue);
                lRegEodProfilesTd.Add(EodProfilesTd._EPRF_REGUSER, base.SessionUser.Name);

                //Insere o Timeout
                if (!string.IsNullOrEmpty(txtTimeout.Text))
                {
                    // Timeout is optional; an empty box leaves the field out of the row instead of
                    // sending zero.
                    lRegEodProfilesTd.Add(EodProfilesTd._EPRF_TIMEOUT, DataExtensions.DBToDecimal(txtTimeout.Text));
                }

                #region INSERE DADOS NA TABELA APPLICATION

                // hidIdApps holds ':'-separated entries of "APP_ID|ISS_ID". hidIdAppXValid holds
                // the same number of entries in the same order, each
                // "conditions|actions|x|y|grace". For example "5|1" paired with "3;4||1|2|30"
                // gives app 5, issuer 1, condition rows 3 and 4, no action rows, a fare rule from
                // (2, 1) and grace period 30.
                if (!string.IsNullOrEmpty(hidIdApps.Value))
                {
                    string[] lLinhaEnviada = hidIdApps.Value.Split(':');

                    // Entries are matched by index, so fewer entries here than in hidIdApps makes
                    // the indexing below throw, and the save ends in the catch alert.
                    string[] lLinhaEnviada2 = hidIdAppXValid.Value.Split(':');

                    for (Int32 i = 0; i < lLinhaEnviada.Length; i++)
                    {
                        // A fresh collection per row; reusing one would make every list entry
                        // point to the same object.
                        lRegEodProfilesXApplicationsTd = new DataFieldCollection();

                        lRegEodProfilesXApplicationsTd.Add(EodProfilesXApplicationsTd._APP_ID, DataExtensions.DBToDecimal(lLinhaEnviada[i].Split('|')[0]));
                        lRegEodProfilesXApplicationsTd.Add(EodProfilesXApplicationsTd._ISS_ID, DataExtensions.DBToDecimal(lLinhaEnviada[i].Split('|')[1]));

                        lRegEodProfilesXApplicationsTd.Add(EodProfilesXApplicationsTd._EPRFAPP_REGUSER, base.SessionUser.Name);

                        lRegEodProfilesXApplicationsTd.Add(EodProfilesXApplicationsTd._EPRFAPP_FARERULE, 0);

                        string[] lMonteLinha = lLinhaEnviada2[i].Split('|');

                        // The rule converter takes part 3 first and part 2 second, the reverse of
                        // their order in the posted string.
                        lRegEodProfilesXApplicationsTd[EodProfilesXApplicationsTd._EPRFAPP_FARERULE] = EodProfiles.ConvertTypeRuleToGeneralRule(DataExtensions.DBToDecimal(lMonteLinha[3]), DataExtensions.DBToDecimal(lMonteLinha[2]));

                        // Grace period is optional; an empty fifth part leaves the field out.
                        if (!string.IsNullOrEmpty(lMonteLinha[4]))
                        {
                            lRegEodProfilesXApplicationsTd.Add(EodProfilesXApplicationsTd._EPRFAPP_FAREGRACEPERIOD, DataExtensions.DBToDecimal(lMonteLinha[4]));
                        }

                        // Condition and action rows carry no application id, so their position
                        // directly after their application row is the only link to it inside
                        // lLista.
                        lLista.Add(lRegEodProfilesXApplicationsTd);

                        #region Sql Valid Condition
                        // Part 0 is a ';'-separated list of condition ids; each id becomes its own
                        // row holding only VC_ID.
                        if (!string.IsNullOrEmpty(lMonteLinha[0]))
                        {
                            if (lMonteLinha[0].Contains(';'))
                            {
                                foreach (string lLinhaSplit in lMonteLinha[0].Split(';'))
                                {
                                    lRegEodProfilesXApplicationsTd = new DataFieldCollection();
                                    lRegEodProfilesXApplicationsTd.Add(EodProfilesXAppsXValCondTd._VC_ID, DataExtensions.DBToDecimal(lLinhaSplit));
                                    lLista.Add(lRegEodProfilesXApplicationsTd);
                                }
                            }
                            else
                            {
                                lRegEodProfilesXApplicationsTd = new DataFieldCollection();
                                lRegEodProfilesXApplicationsTd.Add(EodProfilesXAppsXValCondTd._VC_ID, DataExtensions.DBToDecimal(lMonteLinha[0]));
                                lLista.Add(lRegEodProfilesXApplicationsTd);
                            }
                        }
                        #endregion


                        #region Sql Valid Action
                        // Part 1 holds the action ids in the same ';'-separated form, each
                        // becoming a row with only VA_ID.
                        if (!string.IsNullOrEmpty(lMonteLinha[1]))
                        {
                            if (lMonteLinha[1].Contains(';'))
                            {
                                foreach (string lLinhaSplit in lMonteLinha[1].Split(';'))
                                {
                                    lRegEodProfilesXApplicationsTd = new DataFieldCollection();
                                    lRegEodProfilesXApplicationsTd.Add(EodProfilesXAppsXValActTd._VA_ID, DataExtensions.DBToDecimal(lLinhaSplit));
                                    lLista.Add(lRegEodProfilesXApplicationsTd);
                                }
                            }
                            else
                            {
                                lRegEodProfilesXApplicationsTd = new DataFieldCollection();
                                lRegEodProfilesXApplicationsTd.Add(EodProfilesXAppsXValActTd._VA_ID, DataExtensions.DBToDecimal(lMonteLinha[1]));
                                lLista.Add(lRegEodProfilesXApplicationsTd);
                            }
                        }
                        #endregion
                    }
                }

                #endregion

                #region Transport Providers

                // hidIdsLstIns holds the ';'-separated TP_ID values of the selected providers;
                // each becomes a row with the current user. When it is empty the provider list is
                // passed empty.
                if (!string.IsNullOrEmpty(hidIdsLstIns.Value))
                {
                    if (hidIdsLstIns.Value.Contains(';'))
                    {
                        foreach (string lItemLstIns in hidIdsLstIns.Value.Split(';'))
                        {
                            lRegEodProfilesXApplicationsTd = new DataFieldCollection();
                            lRegEodProfilesXApplicationsTd.Add(TransportProvidersTd._TP_REGUSER, base.SessionUser.Name);
                            lRegEodProfilesXApplicationsTd.Add(TransportProvidersTd._TP_ID, DataExtensions.DBToDecimal(lItemLstIns));

                            lListaTransportProviders.Add(lRegEodProfilesXApplicationsTd);
                        }
                    }
                    else
                    {
                        lRegEodProfilesXApplicationsTd = new DataFieldCollection();
                        lRegEodProfilesXApplicationsTd.Add(TransportProvidersTd._TP_REGUSER, base.SessionUser.Name);
                        lRegEodProfilesXApplicationsTd.Add(TransportProvidersTd._TP_ID, DataExtensions.DBToDecimal(hidIdsLstIns.Value));

                        lListaTransportProviders.Add(lRegEodProfilesXApplicationsTd);
                    }

                }

                #endregion

                // Profile, application and provider rows are all handed over in this single Save
                // call.
                pResult = EodProfiles.Save(Www.LocalInstance.ConnectionInfo, lRegEodProfilesTd, lLista, lListaTransportProviders);
                // On failure the form keeps what the user entered. An update returns to the list,
                // and an insert clears the form for another entry.
                if (!pResult.IsValid)
                {
                    ((BaseMaster)base.MasterPage).JavaScriptAlert(pResult.GetErrorMessages(), 0);
                }
                else if (!string.IsNullOrEmpty(hidProfileId.Value))
                {
                    string pPage = ((BaseMaster)base.MasterPage).BaseURL + "Seltefen/Admin/Eod/frmEodProfileList.aspx";
                    Response.Redirect(pPage);
                }
                else
                {
                    PrepareToInsert();
                }
            }
            catch (Exception ex)
            {
                ((BaseMaster)base.MasterPage).JavaScriptAlert(ex.Message, 0);
            }
        }

        /// <summary>
        /// Public entry point that fills the form from the first row listed for the given EPRF_ID
        /// and binds both provider lists.
        /// </summary>
        public void PrepareToUpdate(int pProfile)
        {
            OperationResult lOResult;
            DataTable lTable;
            DataFieldCollection lTableParameter = new DataFieldCollection();

            try
            {
                btnInsert.Text = GetLocalResourceObject("btnInsert.Update.Text").ToString();
                lTableParameter.Add(EodProfilesTd._EPRF_ID, pProfile);

                lOResult = EodProfiles.List(Www.LocalInstance.ConnectionInfo, lTableParameter);
                if (lOResult.IsValid)
                {
                    lTable = (DataTable)lOResult.ReturnObject;

                    if (lTable != null && lTable.Rows.Count > 0)
                    {
                        // Only the first row is read; a filter on the id is expected to match at
                        // most one profile.
                        txtCode.Text = lTable.Rows[0][EodProfilesTd._EPRF_ID.Name].ToString();
                        txtDescription.Text = lTable.Rows[0][EodProfilesTd._EPRF_DESC.Name].ToString();
                        txtTimeout.Text = lTable.Rows[0][EodProfilesTd._EPRF_TIMEOUT.Name].ToString();
                        // The stored status must be "A" or "I", the only values LoadComboStatus
                        // adds; any other value makes the DropDownList setter throw, which ends in
                        // the catch alert.
                        ddlStatus.SelectedValue = lTable.Rows[0][EodProfilesTd._EPRF_STATUS.Name].ToString();

                        LoadListCompanyAvaliable();
                        LoadListCompanySelected(pProfile);

                        hidProfileId.Value = pProfile.ToString();
                        // hidLoadTableApp is "True" only after a profile was found, and is cleared
                        // when none was.
                        hidLoadTableApp.Value = "True";
                    }
                    else
                    {
                        ((BaseMaster)base.MasterPage).JavaScriptAlert(string.Format(GetLocalResourceObject("REGISTER_NON_EXISTS").ToString(), pProfile), 1);
                        // Clearing the id when the profile is missing makes a later save insert a
                        // new profile instead of updating.
                        hidProfileId.Value = string.Empty;
                        hidLoadTableApp.Value = string.Empty;
                    }
                }
                else
                {
                    ((BaseMaster)base.MasterPage).JavaScriptAlert(lOResult.GetErrorMessages(), 1);
                }
            }
            catch (Exception ex)
            {
                ((BaseMaster)base.MasterPage).JavaScriptAlert(ex.Message, 0);
            }
        }

        /// <summary>
        /// Resets every visible input and hidden field to the insert state, empties lstIns and
        /// rebinds lstAll. It runs on first load without a profile and after each successful
        /// insert.
        /// </summary>
        public void PrepareToInsert()
        {
            try
            {
                btnInsert.Text = GetLocalResourceObject("btnInsert.Insert.Text").ToString();

                txtCode.Text = string.Empty;
                txtDescription.Text = string.Empty;
                txtTimeout.Text = string.Empty;
                ddlStatus.SelectedValue = "A";

                hidHtmlTable.Value = string.Empty;
                hidIdApps.Value = string.Empty;
                hidIdAppXValid.Value = string.Empty;
                hidProfileId.Value = string.Empty;
                hidHtmlTableList.Value = string.Empty;
                hidLoadTableApp.Value = string.Empty;

                // Clearing Items as well as DataSource is needed because lstIns otherwise keeps
                // its items from view state.
                lstIns.DataSource = null;
                lstIns.Items.Clear();

                this.LoadListCompanyAvaliable();
            }
            catch (Exception ex)
            {
                ((BaseMaster)base.MasterPage).JavaScriptAlert(ex.Message, 0);
            }
        }

        #endregion
    }
}
