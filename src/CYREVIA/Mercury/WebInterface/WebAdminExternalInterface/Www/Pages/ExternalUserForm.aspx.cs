/*
 * Code-behind for an admin page that creates or edits one external user: its login type, login,
 * email, status, linked user, web product, password and a set of transport providers. On the first
 * request, Interface_LoadPage calls LoadEditMode, which fills the combos and lists and then fills
 * the form for insert or update, depending on whether the query string carries RowEditId. The
 * edited row id is kept in hidRowEditId so that later postbacks can still tell insert from update
 * and know which row to use. The transport-provider buttons move ListItems between lstTransProv
 * (available) and lstTransProvSelected (chosen), and the server keeps both lists between
 * postbacks. Save builds a DataFieldCollection for the user and one per chosen provider, then
 * calls ExternalUser.Insert or ExternalUser.Update.
 */
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CYREVIA.Mercury.Library;
using C = CYREVIA.Mercury.Library.Class;
using DB = CYREVIA.Mercury.DataObjects.Extensions;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class ExternalUserForm : BaseSeltefenPage
    {

        /// <summary>
        /// Row identifying the external user being edited.
        /// </summary>
        private decimal gRowEditId;

        /// <summary>
        /// Get profile
        /// </summary>
        protected new global::System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                // Hides the inherited member with new and returns the request context's profile
                // cast to DefaultProfile.
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        /// <summary>
        /// Get application instance
        /// </summary>
        protected new global::System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                // Hides the inherited member with new and returns the HttpApplication that serves
                // the current request.
                return this.Context.ApplicationInstance;
            }
        }

        /// <summary>
        /// Move all transport providers to selected list.
        /// </summary>
        private void Interface_InsertAllTranspProv()
        {
            // Each ListItem object is added to the other list while the source is still being
            // enumerated. The source is cleared only after the loop, so every item ends up in
            // exactly one list.
            foreach (ListItem item in lstTransProv.Items)
            {
                lstTransProvSelected.Items.Add(item);
            }

            // Clearing after the loop keeps the foreach from hitting a changed collection.
            lstTransProv.Items.Clear();
        }

        /// <summary>
        ///  Removes all transport providers from selected list.
        /// </summary>
        private void Interface_RemoveAllTranspProv()
        {
            // Mirror of Interface_InsertAllTranspProv. Items go back to the available list, and
            // the selected list is emptied after the loop.
            foreach (ListItem item in lstTransProvSelected.Items)
            {
                lstTransProv.Items.Add(item);
            }

            lstTransProvSelected.Items.Clear();
        }

        /// <summary>
        /// Moves selected elements to selected list.
        /// </summary>
        private void Interface_InsertSelectedTranspProv()
        {

            // Indexes of moved items are collected first and removed afterwards, because removing
            // inside the foreach would change the collection during enumeration.
            List<int> rowsDeleted = new List<int>();
            int index = -1;

            foreach (ListItem item in lstTransProv.Items)
            {
                index++;

                // Only items that are selected, have a non-empty value and are not already in the
                // chosen list are moved. ListItem equality compares Text and Value, so the same
                // provider is never added twice.
                if (item.Selected && !String.IsNullOrEmpty(item.Value) &&
                         !lstTransProvSelected.Items.Contains(item))
                {
                    lstTransProvSelected.Items.Add(item);
                    rowsDeleted.Add(index);
                }
            }

            // Removal runs from the highest index down so the earlier indexes stay valid. For
            // rowsDeleted {1,3}, index 3 is removed first. Going forward, removing 1 first would
            // shift the item at 3 to 2.
            for (int i = rowsDeleted.Count - 1; i >= 0; i--)
            {
                lstTransProv.Items.Remove(lstTransProv.Items[rowsDeleted[i]]);
            }

            // Any item still selected in the available list at this point was skipped because it
            // was already chosen. That call clears its selection.
            Interface_InsertUnSelectedTranspProv();
        }

        /// <summary>
        /// Removes from the transport provider list the items already in the selected list.
        /// </summary>
        private void Interface_RemoveTranspProv()
        {
            // Removes from the available list every provider already in the chosen list, so a
            // provider shows in only one list. PrepareToUpdate calls it right after loading the
            // user's chosen providers.
            List<int> rowsDeleted = new List<int>();
            int index = -1;

            foreach (ListItem item in lstTransProv.Items)
            {
                index++;

                // Contains matches by Text and Value, so this works on items created by two
                // separate DataBind calls.
                if (lstTransProvSelected.Items.Contains(item))
                {
                    rowsDeleted.Add(index);
                }
            }

            for (int i = rowsDeleted.Count - 1; i >= 0; i--)
            {
                lstTransProv.Items.Remove(lstTransProv.Items[rowsDeleted[i]]);
            }

        }

        /// <summary>
        /// Make unselect items on transport provider list.
        /// </summary>
        private void Interface_InsertUnSelectedTranspProv()
        {
            // Deselects available items that duplicate an entry in the chosen list. It does not
            // move or remove anything.
            foreach (ListItem item in lstTransProv.Items)
            {
                if (item.Selected && !String.IsNullOrEmpty(item.Value) &&
                            lstTransProvSelected.Items.Contains(item))
                {
                    item.Selected = false;
                }
            }
        }

        /// <summary>
        /// Removes selected item from selected list.
        /// </summary>
        private void Interface_RemoveSelectedTranspProv()
        {
            // Forward loop over a list that shrinks as items are moved.
            for (int i = 0; i < lstTransProvSelected.Items.Count; i++)
            {
                if (lstTransProvSelected.Items[i].Selected == true)
                {
                    lstTransProv.Items.Add(lstTransProvSelected.Items[i]);
                    lstTransProvSelected.Items.Remove(lstTransProvSelected.Items[i]);
                    // After a removal, the next item shifts into position i. Stepping i back makes
                    // sure it is checked. Example: with items A,B selected at 0 and 1, A is moved,
                    // B becomes index 0, and i returns to 0 so B is moved too.
                    i--;
                }
            }
            
        }

        /// <summary>
        /// Load web products list
        /// </summary>
        private void LoadComboWebProduct()
        {
            try
            {
                // Clearing before binding stops a reload from stacking a second placeholder and a
                // second copy of the data.
                ddlWebProduct.Items.Clear();

                // AppendDataBoundItems keeps the placeholder added just below, so DataBind adds
                // rows after it rather than replacing it.
                ddlWebProduct.AppendDataBoundItems = true;

                ddlWebProduct.DataValueField = WebProductTd._WPD_ID.Name;
                ddlWebProduct.DataTextField = WebProductTd._WPD_DESC.Name;
                // The placeholder has value "-1". Interface_SaveRegister treats "-1" as "no web
                // product" and sends null.
                ddlWebProduct.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
                // ReturnObject is cast to DataTable, and the value and text columns come from the
                // WebProductTd definitions. A failure here is shown as a JavaScript alert, and the
                // page keeps loading.
                ddlWebProduct.DataSource = (DataTable)WebProduct.ActiveList(LocalInstance.ConnectionInfo).ReturnObject;
                ddlWebProduct.DataBind();
            }
            catch (Exception ex)
            {
                ((BaseMaster)(this.MasterPage)).JavaScriptAlert(ex.Message);
            }
        }

        /// <summary>
        /// Loads status combo.
        /// </summary>
        private void LoadComboStatus()
        {

            // Same placeholder-plus-binding pattern as the web product combo, but with no
            // try/catch. An exception here goes up to the catch in Interface_LoadPage and stops
            // the rest of LoadEditMode.
            ddlStatus.Items.Clear();

            ddlStatus.AppendDataBoundItems = true;

            // Status column names are given as literal strings, unlike the Td definitions used for
            // the other lists.
            ddlStatus.DataValueField = "EUSR_STATUS";
            ddlStatus.DataTextField = "EUSR_STATUS_DESC";
            ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
            ddlStatus.DataSource = (DataTable)ExternalUser.EusrStatusList().ReturnObject;
            ddlStatus.DataBind();
        }

        /// <summary>
        /// Loads login type combo.
        /// </summary>
        private void LoadComboLoginType()
        {

            // Login type combo, filled the same way. Its "-1" placeholder fails the
            // greater-than-zero check in Interface_SaveRegister, so null is sent for the type.
            ddlLoginType.Items.Clear();

            ddlLoginType.AppendDataBoundItems = true;

            ddlLoginType.DataValueField = "EUSR_TYPE";
            ddlLoginType.DataTextField = "EUSR_TYPE_DESC";
            ddlLoginType.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
            ddlLoginType.DataSource = (DataTable)ExternalUser.EusrTypeList().ReturnObject;
            ddlLoginType.DataBind();
        }

        /// <summary>
        /// Loads transport provider list.
        /// </summary>
        private void LoadListTransportProvider()
        {
            try
            {
                // No placeholder is added here, so the list holds only active transport providers.
                lstTransProv.Items.Clear();

                lstTransProv.DataValueField = TransportProvidersTd._TP_ID.Name;
                lstTransProv.DataTextField = TransportProvidersTd._TP_DESC.Name;
                lstTransProv.DataSource = (DataTable)TransportProvider.ActiveList(LocalInstance.ConnectionInfo).ReturnObject;
                lstTransProv.DataBind();

            }
            catch (Exception ex)
            {
                ((BaseMaster)(this.MasterPage)).JavaScriptAlert(ex.Message);
            }
        }

        /// <summary>
        /// Loads transport provider selected list by external user.
        /// </summary>
        private void LoadListTransportProviderSelected()
        {
            try
            {
                // Loads the providers already linked to the user being edited into the chosen
                // list.
                lstTransProvSelected.Items.Clear();

                DataFieldCollection parameter = new DataFieldCollection();

                // The user id is read from hidRowEditId, not gRowEditId. LoadEditMode sets that
                // field before PrepareToUpdate calls this method.
                parameter.Add(ExternalUsersxTransportProvidersTd._EUSR_ID, DB.DBToDecimal(hidRowEditId.Value));

                lstTransProvSelected.DataValueField = TransportProvidersTd._TP_ID.Name;
                lstTransProvSelected.DataTextField = TransportProvidersTd._TP_DESC.Name;
                lstTransProvSelected.DataSource = (DataTable)ExternalUserXTransportProvider.ListByEusrId(LocalInstance.ConnectionInfo,
                    parameter).ReturnObject;
                lstTransProvSelected.DataBind();

            }
            catch (Exception ex)
            {
                ((BaseMaster)(this.MasterPage)).JavaScriptAlert(ex.Message);
            }
        }

        #region Page Method _____________________________________

        /// <summary>
        /// Carrega a página
        /// </summary>
        private void Interface_LoadPage()
        {
            // Every load step runs inside this try. An exception in any of them becomes a
            // JavaScript alert, and the page does not fail the request.
            try
            {
                //Define o botão de voltar, para ser utilizado no GoBack.
                BackPageButton = btnBack;

                ((BaseMaster)(this.MasterPage)).AddJavaScript("Pages/SearchPopUp.js");
                ((BaseMaster)(this.MasterPage)).AddJavaScript("Pages/ExternalUser/ExternalUserForm.js");

                // LoadHeader runs on first loads and on postbacks.
                LoadHeader();

                // Controls are filled only on the first request. On postbacks their contents come
                // from view state, so refilling them here would throw away the user's changes
                // before the click handlers run.
                if (!Page.IsPostBack)
                {
                    // LoadEditMode decides insert or update from the query string and fills the
                    // controls.
                    LoadEditMode();
                }
                else {
                    ((BaseSeltefenMaster)(this.MasterPage)).AddJavaScriptBodyOnLoad("PageIni(); ChangeLoginType('" + ddlLoginType.ClientID +
                         "','" + pLogin.ClientID + "','" + divTransProv.ClientID + "','" + pWebProducts.ClientID + "');");

                    // On a postback, the typed text is copied into the rendered value attribute.
                    // PrepareToInsert and PrepareToUpdate clear that same attribute.
                    if (txtPassword.Text != null)
                    {
                        txtPassword.Attributes.Add("value", txtPassword.Text);
                    }

                    if (txtPasswordConf.Text != null)
                    {
                        txtPasswordConf.Attributes.Add("value", txtPasswordConf.Text);
                    }
                }
            }
            catch (Exception ex)
            {
                ((BaseMaster)(this.MasterPage)).JavaScriptAlert(ex.Message);
            }

        }

        /// <summary>
        /// Carga página em modo de edição.
        /// </summary>
        private void LoadEditMode()
        {
            // The combos and the available-provider list must be bound before PrepareToUpdate sets
            // SelectedValue on them and moves providers out of the available list.
            LoadComboStatus();
            LoadComboLoginType();
            LoadListTransportProvider();
            LoadComboWebProduct();

            // The icon path is built from the master page's SkinFolder.
            imbUserSearch.ImageUrl = "~/Skin/" + ((BaseMaster)(this.MasterPage)).SkinFolder + "/Img/ico_lista.gif";

            // The popup is given the client IDs of hidUserId and txtUser as ParentFieldId and
            // ParentFieldText. PrepareToUpdate replaces this handler and adds RowEditId.
            imbUserSearch.OnClientClick = "popUpSearchList('UserSearchPopUp.aspx"
               + "?ParentFieldId=" + hidUserId.ClientID
               + "&ParentFieldText=" + txtUser.ClientID
               + "','UserSearchPopUp');";

            // Multiple selection lets the Insert/Remove Selected buttons move several providers at
            // once.
            lstTransProv.SelectionMode = ListSelectionMode.Multiple;
            lstTransProvSelected.SelectionMode = ListSelectionMode.Multiple;

            ddlLoginType.Attributes.Add("OnChange", "ChangeLoginType('" + ddlLoginType.ClientID +
                        "','" + pLogin.ClientID + "','" + divTransProv.ClientID + "','" + pWebProducts.ClientID + "');");

            // The page counts as an update only when RowEditId is present and not empty.
            Boolean isUpdate = (Request.QueryString["RowEditId"] != null &&
                                    !String.IsNullOrEmpty(Request.QueryString["RowEditId"].ToString()));

            if (!isUpdate)
            {
                isUpdate = false;

                // "0" in hidRowEditId marks insert mode. Interface_SaveRegister inserts when this
                // value is not greater than zero.
                hidRowEditId.Value = (0).ToString();
            }
            else
            {
                isUpdate = true;

                // gRowEditId is set only on this first request. Later postbacks work from
                // hidRowEditId.
                this.gRowEditId = DB.DBToDecimal(Request.QueryString["RowEditId"]);

                hidRowEditId.Value = gRowEditId.ToString();

                ((BaseSeltefenMaster)(this.MasterPage)).AddJavaScriptBodyOnLoad("PageIni(); ChangeLoginType('" + ddlLoginType.ClientID +
                         "','" + pLogin.ClientID + "','" + divTransProv.ClientID + "','" + pWebProducts.ClientID + "');");
            }

            // Runs after hidRowEditId is set, so PrepareToUpdate can load the linked providers.
            if (!isUpdate)
                PrepareToInsert();
            else
                PrepareToUpdate();
        }

        /// <summary>
        /// Put values to controls.
        /// </summary>
        private void PrepareToInsert()
        {

            // In insert mode there is no stored user, so the new-password link is hidden.
            lnkNewPasswordRequest.Visible = false;
            btnSave.Text = GetLocalResourceObject("btnSave.Insert.Text").ToString();

            txtUser.Enabled = true;
            imbUserSearch.Enabled = true;

            ddlLoginType.Enabled = true;

            txtLogin.Text = string.Empty;

            ddlLoginType.ClearSelection();

            ddlLoginType.Enabled = true;

            txtEmail.Text = string.Empty;

            // Index 1 is the first bound status after the "-1" placeholder. Disabling the combo
            // locks new users to that status.
            ddlStatus.SelectedIndex = 1;
            ddlStatus.Enabled = false;

            // Clears any previously rendered value so a reset form shows empty password fields.
            txtPassword.Attributes.Add("value", String.Empty);
            txtPasswordConf.Attributes.Add("value", String.Empty);

            pPassword.Visible = true;
            pPasswordConf.Visible = true;

            hidUserId.Value = String.Empty;
            txtUser.Text = String.Empty;

            lstTransProvSelected.Items.Clear();

            // The web product panel and the provider panel start hidden through inline
            // display:none.
            pWebProducts.Style.Add("display", "none");
            divTransProv.Style.Add("display", "none");

            Interface_InsertUnSelectedTranspProv();

            // Rebinding puts every active provider back in the available list, and the chosen list
            // is emptied. This is how the form is reset after a successful insert.
            LoadListTransportProvider();
            lstTransProvSelected.Items.Clear();


        }

        /// <summary>
        /// Loads the register into the controls for update.
        /// </summary>
        private void PrepareToUpdate()
        {

            // Update mode shows the update caption and locks the login type. The user search stays
            // enabled only when the system parameter CHANGEUSRIDEXTUSR is "1".
            lnkNewPasswordRequest.Enabled = true;
            btnSave.Text = GetLocalResourceObject("btnSave.Update.Text").ToString();

            txtUser.Enabled = false;
            imbUserSearch.Enabled = C.SystemParameters.CHANGEUSRIDEXTUSR == "1";

            ddlLoginType.Enabled = false;

            DataTable dtExternalUser;
            OperationResult result;
            DataFieldCollection parameters = new DataFieldCollection();

            parameters.Add(ExternalUserTd._EUSR_ID, this.gRowEditId);

            // Looks up the stored external user by EUSR_ID.
            result = ExternalUser.List(LocalInstance.ConnectionInfo, parameters);

            if (result.IsValid)
            {
                dtExternalUser = (DataTable)result.ReturnObject;

                // If no row is found, the controls keep their bound defaults, and the
                // REGISTER_NON_EXISTS message is shown.
                if (dtExternalUser.Rows.Count > 0)
                {
                    txtEmail.Text = dtExternalUser.Rows[0][ExternalUserTd._EUSR_EMAIL.Name].ToString();
                    // SelectedValue needs the value to exist in the bound combo, which is why the
                    // combos are loaded first in LoadEditMode.
                    ddlLoginType.SelectedValue = dtExternalUser.Rows[0][ExternalUserTd._EUSR_TYPE.Name].ToString();
                    txtLogin.Text = dtExternalUser.Rows[0][ExternalUserTd._EUSR_LOGIN.Name].ToString();
                    ddlStatus.SelectedValue = dtExternalUser.Rows[0][ExternalUserTd._EUSR_STATUS.Name].ToString();
                    txtUser.Text = dtExternalUser.Rows[0][UserTd._USR_NAME.Name].ToString();

                    // An empty WPD_ID, such as a DBNull converted to an empty string, leaves the
                    // web product combo on its "-1" placeholder.
                    if (!String.IsNullOrEmpty(dtExternalUser.Rows[0][ExternalUserTd._WPD_ID.Name].ToString()))
                        ddlWebProduct.SelectedValue = dtExternalUser.Rows[0][ExternalUserTd._WPD_ID.Name].ToString();

                    txtPassword.Attributes.Add("value", String.Empty);
                    txtPasswordConf.Attributes.Add("value", String.Empty);

                    // Password panels are hidden when editing. Interface_SaveRegister sends
                    // passwords only when there is no RowEditId.
                    pPassword.Visible = false;
                    pPasswordConf.Visible = false;

                    hidUserId.Value = dtExternalUser.Rows[0][ExternalUserTd._USR_ID.Name].ToString();

                    // Rebuilds the popup call with RowEditId so the user search knows which
                    // external user is being edited.
                    imbUserSearch.OnClientClick = "popUpSearchList('UserSearchPopUp.aspx"
                    + "?ParentFieldId=" + hidUserId.ClientID
                    + "&ParentFieldText=" + txtUser.ClientID 
                    + "&RowEditId=" + this.gRowEditId
                    + "','UserSearchPopUp');";

                    // Order matters: the user's providers are loaded into the chosen list first,
                    // then the same providers are removed from the available list.
                    LoadListTransportProviderSelected();
                    Interface_RemoveTranspProv();
                }
                else
                {

                    ((BaseMaster)(this.MasterPage)).JavaScriptAlert(GetLocalResourceObject("REGISTER_NON_EXISTS").ToString(),
                            BaseMaster.JavaScriptAlertType.Success);
                }
            }
            else
            {
                ((BaseMaster)(this.MasterPage)).JavaScriptAlert(result.GetErrorMessages());
            }
        }

        /// <summary>
        /// Insert or updates external user.
        /// </summary>
        private void Interface_SaveRegister()
        {

            OperationResult result;
            DataFieldCollection parameter = new DataFieldCollection();

            // A login type greater than zero is sent as a decimal. The "-1" placeholder becomes
            // null.
            if (DB.DBToDecimal(ddlLoginType.SelectedValue) > 0)
                parameter.Add(ExternalUserTd._EUSR_TYPE, DB.DBToDecimal(ddlLoginType.SelectedValue));
            else
                parameter.Add(ExternalUserTd._EUSR_TYPE, null);

            parameter.Add(ExternalUserTd._EUSR_LOGIN, txtLogin.Text);
            parameter.Add(ExternalUserTd._EUSR_EMAIL, txtEmail.Text);
            
            // Status and web product are sent as strings, and their "-1" placeholder becomes null.
            if(ddlStatus.SelectedValue.ToString() != "-1")
                parameter.Add(ExternalUserTd._EUSR_STATUS, ddlStatus.SelectedValue.ToString());
            else
                parameter.Add(ExternalUserTd._EUSR_STATUS, null);

            if (ddlWebProduct.SelectedValue.ToString() != "-1")
                parameter.Add(ExternalUserTd._WPD_ID, ddlWebProduct.SelectedValue.ToString());
            else
                parameter.Add(ExternalUserTd._WPD_ID, null);

            // An empty hidUserId, for example after PrepareToInsert, means no linked user, so null
            // is sent.
            if (!String.IsNullOrEmpty(hidUserId.Value))
                parameter.Add(ExternalUserTd._USR_ID, DB.DBToDecimal(hidUserId.Value));
            else
                parameter.Add(ExternalUserTd._USR_ID, null);

            // Password and confirmation are sent only when the page was opened without RowEditId,
            // which is the insert path.
            if (Request.QueryString["RowEditId"] == null ||
                    String.IsNullOrEmpty(Request.QueryString["RowEditId"].ToString()))
            {
                parameter.Add(ExternalUserTd._EUSR_PASSWORD, txtPassword.Text);
                parameter.Add(ExternalUserTd._EUSR_PASSWORD_CONFIRM, txtPasswordConf.Text);
            }

            // The registration stamp uses the server's local time and the session user's
            // TruncName.
            parameter.Add(ExternalUserTd._EUSR_REGDATE, DateTime.Now);
            parameter.Add(ExternalUserTd._EUSR_REGUSER, SessionUser.TruncName);

            // Builds one collection per provider in the chosen list. The row's EUSR_ID is set only
            // when editing an existing user.
            List<DataFieldCollection> externalUserIT = new List<DataFieldCollection>();

            for (int i = 0; i < lstTransProvSelected.Items.Count; i++)
            {
                DataFieldCollection externalUserIT_row = new DataFieldCollection();
                externalUserIT_row.Add(ExternalUsersxTransportProvidersTd._TP_ID, DB.DBToDecimal(lstTransProvSelected.Items[i].Value));
                
                if (DB.DBToDecimal(hidRowEditId.Value) > 0)
                    externalUserIT_row.Add(ExternalUsersxTransportProvidersTd._EUSR_ID, DB.DBToDecimal(hidRowEditId.Value));

                externalUserIT.Add(externalUserIT_row);
            }

            // A hidRowEditId greater than zero means update, and EUSR_ID is added to the main
            // parameters. Otherwise the user is inserted along with the provider rows.
            if (DB.DBToDecimal(hidRowEditId.Value) > 0)
            {
                parameter.Add(ExternalUserTd._EUSR_ID, DB.DBToDecimal(hidRowEditId.Value));
                result = ExternalUser.Update(LocalInstance.ConnectionInfo, parameter, externalUserIT);
            }
            else
            {
                result = ExternalUser.Insert(LocalInstance.ConnectionInfo, parameter, externalUserIT);
            }

            if (result.IsValid)
            {
                ((BaseMaster)(this.MasterPage)).JavaScriptAlert(result.GetOperationMessages(), BaseMaster.JavaScriptAlertType.Success);                

                // After a successful update the page goes back to ExternalUserList.aspx. After a
                // successful insert, PrepareToInsert clears the form for another entry.
                if (DB.DBToDecimal(hidRowEditId.Value) > 0)
                {
                    Response.Redirect("ExternalUserList.aspx");
                }
                else
                {
                    PrepareToInsert();
                }
            }
            else
            {
                // ORA-00001 is Oracle's unique-constraint error. It is shown as the localized
                // AIX_LOGIN_ERROR message, and any other error is shown as returned.
                if (result.GetErrorMessages().Contains("ORA-00001"))
                    ((BaseMaster)(this.MasterPage)).JavaScriptAlert(GetLocalResourceObject("AIX_LOGIN_ERROR").ToString());
                else
                    ((BaseMaster)(this.MasterPage)).JavaScriptAlert(result.GetErrorMessages());
            }
        }

        /// <summary>
        /// Generate a new password to external user.
        /// </summary>
        private void Interface_GenerateNewPassword()
        {
            OperationResult operationResult = new OperationResult();
            DataFieldCollection parameters = new DataFieldCollection();

            DataFieldCollection editParameters = new DataFieldCollection();

            // editParameters name the user by the id in hidRowEditId. The other parameters carry
            // session settings for the notification email content and sender, plus the acting
            // user.
            editParameters.Add(ExternalUserTd._EUSR_ID, DB.DBToDecimal(hidRowEditId.Value));

            parameters.Add(WebContentTd._SF_ID, SessionUser.Settings.ContentSoftwareId);
            parameters.Add(WebContentTd._WCT_ID, SessionUser.Settings.ContentTypeEmailBodyId);
            parameters.Add(WebContentTd._WCG_ID, SessionUser.Settings.ContentGroupId);
            parameters.Add(SendMailsTd._SMA_FROM, SessionUser.Settings.EmailFrom);

            parameters.Add(WebContentTd._WC_FORMNAME, SessionUser.Settings.WebContent_EmailBodyPasswordChange);

            parameters.Add(ExternalUserTd._EUSR_REGUSER, SessionUser.TruncName);
            
            // The returned operation or error messages are shown as a JavaScript alert.
            operationResult = ExternalUser.GenerateNewPassword(LocalInstance.ConnectionInfo, editParameters, parameters);

            if (operationResult.IsValid)
            {
                ((BaseMaster)(this.MasterPage)).JavaScriptAlert(operationResult.GetOperationMessages(), BaseMaster.JavaScriptAlertType.Success);
            }
            else
                ((BaseMaster)(this.MasterPage)).JavaScriptAlert(operationResult.GetErrorMessages());
        }

        #endregion

        #region Events of Page _____________________________________

        /// <summary>
        /// Load page
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // All loading, for both first requests and postbacks, goes through Interface_LoadPage.
            // Click handlers run after it.
            Interface_LoadPage();
        }

        /// <summary>
        /// Dispatch the Click event Save button
        /// </summary>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // Chooses insert or update from hidRowEditId.
            Interface_SaveRegister();
        }

        /// <summary>
        /// Dispatch the Click event do back button
        /// </summary>
        protected void btnBack_Click(object sender, EventArgs e)
        {
            // GoBackPage uses the BackPageButton that Interface_LoadPage set to btnBack.
            GoBackPage();
        }

        /// <summary>
        /// Dispatch the Click event to generate a new password to external user.
        /// </summary>
        protected void lnkNewPasswordRequest_Click(object sender, EventArgs e)
        {
            // Asks for a new password for the user in hidRowEditId.
            Interface_GenerateNewPassword();
        }

        /// <summary>
        /// Dispatch the click event to insert selected transport providers.
        /// </summary>
        protected void btnInsertSelected_Click(object sender, EventArgs e)
        {
            // These list handlers run on postback after Page_Load has skipped rebinding, so they
            // work on the lists restored from view state.
            Interface_InsertSelectedTranspProv();
        }

        /// <summary>
        /// Dispatch the click event to remove selected transport provider.
        /// </summary>
        protected void btnRemoveSelected_Click(object sender, EventArgs e)
        {
            // Moves the highlighted chosen providers back to the available list.
            Interface_RemoveSelectedTranspProv();
        }

        /// <summary>
        /// Dispatch the click event to insert all transport provider.
        /// </summary>
        protected void btnInsertAll_Click(object sender, EventArgs e)
        {
            // Moves every available provider to the chosen list.
            Interface_InsertAllTranspProv();
        }

        /// <summary>
        /// Dispatch the click event to remove all transport provider.
        /// </summary>
        protected void btnRemoveAll_Click(object sender, EventArgs e)
        {
            // Moves every chosen provider back to the available list.
            Interface_RemoveAllTranspProv();
        }

        #endregion       

    }


}
