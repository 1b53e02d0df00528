/*
 * Runs a web form that creates or edits one external user and the transport providers linked to
 * it. On the first request the page fills its dropdowns and the list of available providers. It
 * then reads RowEditId from the query string to choose insert or update, and copies the id into
 * hidRowEditId, which later postbacks read in place of gRowEditId. Two list boxes, available
 * (lstTransProv) and chosen (lstTransProvSelected), trade ListItem objects through the button
 * handlers. On save, each chosen item becomes its own DataFieldCollection, sent with the user
 * fields to ExternalUser.Insert or ExternalUser.Update.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Framework.Encryption;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    /// <summary>
    /// Classe que controla ExternalUserForm.aspx.
    /// Current Page: Pages/ExternalUser/ExternalUserForm.aspx
    /// </summary>
    public partial class ExternalUserForm : BaseSeltefenPage
    {
        /// <summary>
        /// Set only by LoadEditMode on the first request, then read by PrepareToUpdate in that same
        /// request; each postback gets a new page instance where this is 0, so postback code reads
        /// hidRowEditId instead.
        /// </summary>
        decimal gRowEditId;

        #region Normal Methods

        /// <summary>
        /// Moves every available provider into the chosen list. The source is cleared after the
        /// loop, not item by item, because removing from a collection while a foreach runs over it
        /// would throw.
        /// </summary>
        private void Interface_InsertAllTranspProv()
        {
            foreach (ListItem item in lstTransProv.Items)
            {
                lstTransProvSelected.Items.Add(item);
            }
            lstTransProv.Items.Clear();
        }

        /// <summary>
        /// Mirror of Interface_InsertAllTranspProv: every chosen provider goes back to the
        /// available list, then the chosen list is emptied.
        /// </summary>
        private void Interface_RemoveAllTranspProv()
        {
            foreach (ListItem item in lstTransProvSelected.Items)
            {
                lstTransProv.Items.Add(item);
            }
            lstTransProvSelected.Items.Clear();
        }

        /// <summary>
        /// Moves the highlighted available providers into the chosen list. Items with an empty
        /// Value, or already present (ListItem equality compares Text and Value), are skipped.
        /// </summary>
        private void Interface_InsertSelectedTranspProv()
        {
            #region Variables
            List<int> SelectedList = new List<int>();
            // Starts at -1 so the increment at the top of the loop makes it the index of the
            // current item.
            int i = -1;
            #endregion

            #region Insert Selected
            foreach (ListItem li in lstTransProv.Items)
            {
                i++;
                if (li.Selected)
                    if (li.Value != "" && !lstTransProvSelected.Items.Contains(li))
                    {
                        lstTransProvSelected.Items.Add(li);
                        SelectedList.Add(i);
                    }
            }

            // Removes in reverse so that earlier indexes stay valid: with indexes 1 and 3
            // recorded, removing 3 first leaves 1 in place, while removing 1 first would shift the
            // item at 3 down to 2.
            for (int j = SelectedList.Count - 1; j >= 0; j--)
            {
                lstTransProv.Items.Remove(lstTransProv.Items[SelectedList[j]]);
            }
            #endregion

            // Clears the Selected flag on available items that are still highlighted, have a value
            // and are not in the chosen list.
            Interface_InsertUnSelectedTranspProv();
        }
        /// <summary>
        /// Removes from the available list every provider that also appears in the chosen list, so
        /// the same provider does not show on both sides after PrepareToUpdate loads the user's
        /// links.
        /// </summary>
        private void Interface_RemoveTranspProv()
        {
            #region Variables
            List<int> SelectedList = new List<int>();
            int i = -1;
            #endregion

            #region Insert Selected
            foreach (ListItem li in lstTransProv.Items)
            {
                i++;
                if (lstTransProvSelected.Items.Contains(li))
                {
                    SelectedList.Add(i);
                }
            }

            // Reverse order for the same reason as in Interface_InsertSelectedTranspProv: removing
            // from the end first keeps the recorded indexes valid.
            for (int j = SelectedList.Count - 1; j >= 0; j--)
            {
                lstTransProv.Items.Remove(lstTransProv.Items[SelectedList[j]]);
            }
            #endregion
        }

        /// <summary>
        /// Only unhighlights items; it never moves them between the lists.
        /// </summary>
        private void Interface_InsertUnSelectedTranspProv()
        {
            foreach (ListItem li in lstTransProv.Items)
            {
                if (li.Selected)
                    if (li.Value != "" && !lstTransProvSelected.Items.Contains(li))
                    {
                        li.Selected = false;
                    }
            }
        }

        /// <summary>
        /// Moves the highlighted chosen providers back to the available list.
        /// </summary>
        private void Interface_RemoveSelectedTranspProv()
        {
            for (int i = 0; i < lstTransProvSelected.Items.Count; i++)
            {
                if (lstTransProvSelected.Items[i].Selected)
                {
                    #region Insert In NonSelected
                    lstTransProv.Items.Add(lstTransProvSelected.Items[i]);
                    #endregion

                    #region Remove From Selected
                    lstTransProvSelected.Items.Remove(lstTransProvSelected.Items[i]);
                    // After a removal the next item slides down into index i, so i is stepped back
                    // to test it too. Example: items 0 and 1 both highlighted; 0 is moved, the old
                    // 1 becomes 0, and the i-- plus the loop's i++ revisit index 0.
                    i--;
                    #endregion
                }
            }
        }

        /// <summary>
        /// Consulta os Web Products.
        /// </summary>
        private void LoadComboWebProduct()
        {
            try
            {
                ddlWebProduct.Items.Clear();
                // Keeps the "-1" placeholder added below when DataBind appends the active web
                // products. Interface_SaveRegister turns "-1" into null.
                ddlWebProduct.AppendDataBoundItems = true;
                ddlWebProduct.DataValueField = WebProductTd._WPD_ID.Name;
                ddlWebProduct.DataTextField = WebProductTd._WPD_DESC.Name;
                ddlWebProduct.Items.Add(new ListItem((string)GetLocalResourceObject("SelectItemDropDownList"), "-1"));
                ddlWebProduct.DataSource = (DataTable)WebProduct.ActiveList(LocalInstance.ConnectionInfo).ReturnObject;
                ddlWebProduct.DataBind();
            }
            catch (Exception ex)
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(ex.Message, InformationType.Erro);
            }
        }
        /// <summary>
        /// Consulta os Tipos de Status.
        /// </summary>
        private void LoadComboStatus()
        {
            // There is no try block here, so a failing lookup propagates up to the catch in
            // Interface_LoadPage, which shows it as an alert.
            ddlStatus.Items.Clear();
            ddlStatus.AppendDataBoundItems = true;
            // Column names are plain strings here, unlike the table-definition fields used by the
            // other lists.
            ddlStatus.DataValueField = "EUSR_STATUS";
            ddlStatus.DataTextField = "EUSR_STATUS_DESC";
            ddlStatus.Items.Add(new ListItem((string)GetLocalResourceObject("SelectItemDropDownList"), "-1"));
            ddlStatus.DataSource = (DataTable)ExternalUser.EusrStatusList().ReturnObject;
            ddlStatus.DataBind();
        }
        /// <summary>
        /// Consulta os Tipos de Login.
        /// </summary>
        private void LoadComboLoginType()
        {
            ddlLoginType.Items.Clear();
            ddlLoginType.AppendDataBoundItems = true;
            // The EUSR_TYPE values bound here are what ChangeLoginType receives on the client, and
            // what Interface_SaveRegister converts to decimal, treating zero or less as null.
            ddlLoginType.DataValueField = "EUSR_TYPE";
            ddlLoginType.DataTextField = "EUSR_TYPE_DESC";
            ddlLoginType.Items.Add(new ListItem((string)GetLocalResourceObject("SelectItemDropDownList"), "-1"));
            ddlLoginType.DataSource = (DataTable)ExternalUser.EusrTypeList().ReturnObject;
            ddlLoginType.DataBind();
        }
        /// <summary>
        /// Consulta os Providers do TransportProvider.
        /// </summary>
        private void LoadListTransportProvider()
        {
            try
            {
                // There is no placeholder in this list; every item is a real provider id taken
                // from the active provider list.
                lstTransProv.Items.Clear();
                lstTransProv.DataValueField = TransportProvidersTd._TP_ID.Name;
                lstTransProv.DataTextField = TransportProvidersTd._TP_DESC.Name;
                lstTransProv.DataSource = (DataTable)TransportProvider.ActiveList(LocalInstance.ConnectionInfo).ReturnObject;
                lstTransProv.DataBind();
            }
            catch (Exception ex)
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(ex.Message, InformationType.Erro);
            }
        }

        /// <summary>
        /// Consulta os Providers selecionados;
        /// </summary>
        private void LoadListTransportProviderSelected()
        {
            try
            {
                // Reads hidRowEditId rather than gRowEditId, which makes this usable on any
                // request. LoadEditMode writes that hidden field before PrepareToUpdate calls this
                // method.
                lstTransProvSelected.Items.Clear();
                DataFieldCollection parameters = new DataFieldCollection();
                parameters.Add(ExternalUsersxTransportProvidersTd._EUSR_ID, CYREVIA.Mercury.DataObjects.Extensions.DBToDecimal(hidRowEditId.Value));
                lstTransProvSelected.DataValueField = TransportProvidersTd._TP_ID.Name;
                lstTransProvSelected.DataTextField = TransportProvidersTd._TP_DESC.Name;
                lstTransProvSelected.DataSource = (DataTable)ExternalUserXTransportProvider.ListByEusrId(LocalInstance.ConnectionInfo, parameters).ReturnObject;
                lstTransProvSelected.DataBind();
            }
            catch (Exception ex)
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(ex.Message, InformationType.Erro);
            }
        }

        #endregion

        #region Methods GUI

        private void Interface_LoadPage()
        {
            try
            {
                // Hooks the base class's back navigation and registers the scripts on every
                // request, because script registrations are not kept across postbacks.
                base.BackPageButton = btnBack;
                ((BaseMaster)MasterPage).AddJavaScript("Pages/SearchPopUp.js");
                ((BaseMaster)MasterPage).AddJavaScript("Pages/ExternalUser/ExternalUserForm.js");
                base.LoadHeader();

                if (!Page.IsPostBack)
                {
                    // Combo and list loading, mode choice and form filling happen only once; on
                    // postbacks the controls restore their items and state themselves.
                    LoadEditMode();
                }
                else
                {
                    ((BaseMaster)MasterPage).AddJavaScriptBodyOnLoad("PageIni(); ChangeLoginType('"
                        + ddlLoginType.ClientID + "','"
                        + pLogin.ClientID + "','"
                        + divTransProv.ClientID + "','"
                        + pWebProducts.ClientID + "');");

                    // Copies the posted password back into the value attribute. A text box in
                    // password mode does not render its text, so without this the typed password
                    // would be lost when a list button posts back.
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
                ((BaseMaster)MasterPage).JavaScriptAlert(ex.Message, InformationType.Erro);
            }
        }

        /// <summary>
        /// Order matters: the combos must be filled before PrepareToUpdate assigns SelectedValue
        /// from the stored row, and hidRowEditId must be set before that method loads the linked
        /// providers.
        /// </summary>
        private void LoadEditMode()
        {
            LoadComboStatus();
            LoadComboLoginType();
            LoadListTransportProvider();
            LoadComboWebProduct();

            imbUserSearch.ImageUrl = "~/Skin/" + ((BaseMaster)MasterPage).SkinFolder + "/Img/ico_lista.gif";
            // Gives the search popup the client IDs of hidUserId and txtUser as ParentFieldId and
            // ParentFieldText. PrepareToUpdate rebuilds this URL with RowEditId added.
            imbUserSearch.OnClientClick = "popUpSearchList('UserSearchPopUp.aspx"
            + "?ParentFieldId="
            + hidUserId.ClientID
            + "&ParentFieldText="
            + txtUser.ClientID
            + "','UserSearchPopUp');";

            // Multiple selection lets the "insert selected" and "remove selected" buttons move
            // several providers in one postback.
            lstTransProv.SelectionMode = ListSelectionMode.Multiple;
            lstTransProvSelected.SelectionMode = ListSelectionMode.Multiple;

            ddlLoginType.Attributes.Add("OnChange", "ChangeLoginType('"
                + ddlLoginType.ClientID + "','"
                + pLogin.ClientID + "','"
                + divTransProv.ClientID + "','"
                + pWebProducts.ClientID + "');");

            bool UpdateMode;
            // Insert mode when RowEditId is missing or empty. hidRowEditId then holds "0", and
            // every later "> 0" test reads that as insert. Example: ?RowEditId=15 sets gRowEditId
            // to 15 and hidRowEditId to "15".
            if (Request.QueryString["RowEditId"] == null || String.IsNullOrEmpty(Request.QueryString["RowEditId"].ToString()))
            {
                UpdateMode = false;
                hidRowEditId.Value = Decimal.Zero.ToString();
            }
            else
            {
                UpdateMode = true;
                gRowEditId = CYREVIA.Mercury.DataObjects.Extensions.DBToDecimal((Request.QueryString["RowEditId"]));
                hidRowEditId.Value = gRowEditId.ToString();
                ((BaseMaster)MasterPage).AddJavaScriptBodyOnLoad("PageIni(); ChangeLoginType('"
                        + ddlLoginType.ClientID + "','"
                        + pLogin.ClientID + "','"
                        + divTransProv.ClientID + "','"
                        + pWebProducts.ClientID + "');");
            }

            if (UpdateMode)
                PrepareToUpdate();
            else
                PrepareToInsert();
        }
        /// <summary>
        /// Prepara o Form para uma insert.
        /// </summary>
        private void PrepareToInsert()
        {
            // Email
            lnkNewPasswordRequest.Visible = false;
            // Also used to reset the form after a successful insert, which is why it clears every
            // input and reloads the provider lists.
            btnSave.Text = (string)GetLocalResourceObject("btnSave.Insert.Text");
            txtUser.Enabled = true;
            imbUserSearch.Enabled = true;
            ddlLoginType.Enabled = true;
            txtLogin.Text = string.Empty;
            ddlLoginType.ClearSelection();
            ddlLoginType.Enabled = true;
            txtEmail.Text = string.Empty;
            // Index 0 is the "-1" placeholder, so index 1 picks the first real status. The control
            // is then locked so a new user cannot choose another status.
            ddlStatus.SelectedIndex = 1;
            ddlStatus.Enabled = false;
            txtPassword.Attributes.Add("value", string.Empty);
            txtPasswordConf.Attributes.Add("value", string.Empty);
            pPassword.Visible = true;
            pPasswordConf.Visible = true;
            hidUserId.Value = string.Empty;
            txtUser.Text = string.Empty;
            lstTransProvSelected.Items.Clear();
            pWebProducts.Style.Add("display", "none");
            divTransProv.Style.Add("display", "none");
            // Runs before the reload below, so it only touches the items that were there before
            // that reload.
            Interface_InsertUnSelectedTranspProv();

            // Rebuilds the available list from the database and empties the chosen list, undoing
            // any moves made before the save.
            LoadListTransportProvider();
            lstTransProvSelected.Items.Clear();
        }
        /// <summary>
        /// Prepara o Form para uma select/update.
        /// </summary>
        private void PrepareToUpdate()
        {
            //Email
            lnkNewPasswordRequest.Enabled = true;
            // The user, login type and, unless allowed, the user search are locked. Only the
            // system parameter value "1" enables the search.
            btnSave.Text = (string)GetLocalResourceObject("btnSave.Update.Text");
            txtUser.Enabled = false;
            imbUserSearch.Enabled = Library.Class.SystemParameters.CHANGEUSRIDEXTUSR == "1" ? true : false;
            ddlLoginType.Enabled = false;
            DataTable odt;
            OperationResult objResult;
            DataFieldCollection parameters = new DataFieldCollection();
            // Looks up by gRowEditId, which is valid here because this runs only within
            // LoadEditMode on the first request.
            parameters.Add(ExternalUserTd._EUSR_ID, gRowEditId);
            objResult = CYREVIA.Mercury.DataObjects.ExternalUser.List(LocalInstance.ConnectionInfo, parameters);
            if (objResult.IsValid)
            {
                odt = (DataTable)objResult.ReturnObject;
                // Only the first returned row is used. With no rows, the form stays empty and a
                // not-found message is shown.
                if (odt.Rows.Count > 0)
                {
                    txtEmail.Text = odt.Rows[0][ExternalUserTd._EUSR_EMAIL.Name].ToString();
                    ddlLoginType.SelectedValue = odt.Rows[0][ExternalUserTd._EUSR_TYPE.Name].ToString();
                    txtLogin.Text = odt.Rows[0][ExternalUserTd._EUSR_LOGIN.Name].ToString();
                    ddlStatus.SelectedValue = odt.Rows[0][ExternalUserTd._EUSR_STATUS.Name].ToString();
                    txtUser.Text = odt.Rows[0][UserTd._USR_NAME.Name].ToString();
                    // The web product is optional; an empty stored value leaves the dropdown on
                    // its "-1" placeholder.
                    if (!String.IsNullOrEmpty(odt.Rows[0][ExternalUserTd._WPD_ID.Name].ToString()))
                    {
                        ddlWebProduct.SelectedValue = odt.Rows[0][ExternalUserTd._WPD_ID.Name].ToString();
                    }

                    txtPassword.Attributes.Add("value", string.Empty);
                    txtPasswordConf.Attributes.Add("value", string.Empty);
                    // Passwords are not edited in update mode, and Interface_SaveRegister sends
                    // them only when RowEditId is absent.
                    pPassword.Visible = false;
                    pPasswordConf.Visible = false;

                    hidUserId.Value = odt.Rows[0][ExternalUserTd._USR_ID.Name].ToString();
                    imbUserSearch.OnClientClick = "popUpSearchList('UserSearchPopUp.aspx"
                        + "?ParentFieldId="
                        + hidUserId.ClientID
                        + "&ParentFieldText="
                        + txtUser.ClientID
                        + "&RowEditId="
                        + gRowEditId
                        + "','UserSearchPopUp');";

                    // Loads the user's linked providers, then removes the same items from the
                    // available list.
                    LoadListTransportProviderSelected();
                    Interface_RemoveTranspProv();
                }
                else
                {
                    ((BaseMaster)MasterPage).JavaScriptAlert((string)GetLocalResourceObject("REGISTER_NON_EXISTS"), InformationType.Sucesso);
                }
            }
            else
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(objResult.GetErrorMessages(), InformationType.Erro);
            }
        }

        private void Interface_SaveRegister()
        {
            OperationResult objResult;
            DataFieldCollection Fields = new DataFieldCollection();
            // The "-1" placeholder and any other value of zero or less are saved as null.
            if (CYREVIA.Mercury.DataObjects.Extensions.DBToDecimal(ddlLoginType.SelectedValue) > 0)
                Fields.Add(ExternalUserTd._EUSR_TYPE, CYREVIA.Mercury.DataObjects.Extensions.DBToDecimal(ddlLoginType.SelectedValue));
            else
                Fields.Add(ExternalUserTd._EUSR_TYPE, null);
            Fields.Add(ExternalUserTd._EUSR_LOGIN, txtLogin.Text);
            Fields.Add(ExternalUserTd._EUSR_EMAIL, txtEmail.Text);
            if (ddlStatus.SelectedValue.ToString() != "-1")
                Fields.Add(ExternalUserTd._EUSR_STATUS, ddlStatus.SelectedValue.ToString());
            else
                Fields.Add(ExternalUserTd._EUSR_STATUS, null);
            if (ddlWebProduct.SelectedValue.ToString() != "-1")
                Fields.Add(ExternalUserTd._WPD_ID, ddlWebProduct.SelectedValue.ToString());
            else
                Fields.Add(ExternalUserTd._WPD_ID, null);

            if (!String.IsNullOrEmpty(hidUserId.Value))
            {
                Fields.Add(ExternalUserTd._USR_ID, CYREVIA.Mercury.DataObjects.Extensions.DBToDecimal(hidUserId.Value));
            }
            else
            {
                Fields.Add(ExternalUserTd._USR_ID, null);
            }
            // The same query-string test as in LoadEditMode: password fields are sent only for a
            // new user.
            if (Request.QueryString["RowEditId"] == null || String.IsNullOrEmpty(Request.QueryString["RowEditId"].ToString()))
            {
                Fields.Add(ExternalUserTd._EUSR_PASSWORD, txtPassword.Text);
                Fields.Add(ExternalUserTd._EUSR_PASSWORD_CONFIRM, txtPasswordConf.Text);
            }
            Fields.Add(ExternalUserTd._EUSR_REGDATE, System.DateTime.Now);
            Fields.Add(ExternalUserTd._EUSR_REGUSER, base.SessionUser.TruncName);

            #region Provider Selected

            int i;
            List<DataFieldCollection> lFields = new List<DataFieldCollection>();
            DataFieldCollection oDataFieldCollection;
            // Each chosen provider becomes its own field collection holding the provider id. The
            // user id is added only when editing; a new user has no id yet.
            for (i = 0; i < lstTransProvSelected.Items.Count; i++)
            {
                oDataFieldCollection = new DataFieldCollection();
                oDataFieldCollection.Add(ExternalUsersxTransportProvidersTd._TP_ID, CYREVIA.Mercury.DataObjects.Extensions.DBToDecimal(lstTransProvSelected.Items[i].Value));
                if (CYREVIA.Mercury.DataObjects.Extensions.DBToDecimal(hidRowEditId.Value) > 0)
                    oDataFieldCollection.Add(ExternalUsersxTransportProvidersTd._EUSR_ID, CYREVIA.Mercury.DataObjects.Extensions.DBToDecimal(hidRowEditId.Value));
                lFields.Add(oDataFieldCollection);
            }

            #endregion Provider Selected

            // Update or insert is chosen from the hidden field, which carries the id across
            // postbacks.
            if (CYREVIA.Mercury.DataObjects.Extensions.DBToDecimal(hidRowEditId.Value) > 0)
            {
                Fields.Add(ExternalUserTd._EUSR_ID, CYREVIA.Mercury.DataObjects.Extensions.DBToDecimal(hidRowEditId.Value));
                objResult = CYREVIA.Mercury.DataObjects.ExternalUser.Update(LocalInstance.ConnectionInfo, Fields, lFields);
            }
            else
            {
                objResult = CYREVIA.Mercury.DataObjects.ExternalUser.Insert(LocalInstance.ConnectionInfo, Fields, lFields);
            }
            if (objResult.IsValid)
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(objResult.GetOperationMessages(), InformationType.Sucesso);
                // After an update the page returns to the list; after an insert it resets for the
                // next entry and stays.
                if (CYREVIA.Mercury.DataObjects.Extensions.DBToDecimal(hidRowEditId.Value) > 0)
                    Response.Redirect("ExternalUserList.aspx");
                else
                    this.PrepareToInsert();
            }
            else
            {
                // ORA-00001 is Oracle's unique-constraint violation code. It is replaced by the
                // localized AIX_LOGIN_ERROR message; any other error is shown as returned.
                if (objResult.GetErrorMessages().Contains("ORA-00001"))
                {
                    ((BaseMaster)MasterPage).JavaScriptAlert((string)GetLocalResourceObject("AIX_LOGIN_ERROR"), InformationType.Erro);
                }
                else
                {
                    ((BaseMaster)MasterPage).JavaScriptAlert(objResult.GetErrorMessages(), InformationType.Erro);
                }
            }
        }

        /// <summary>
        /// Asks ExternalUser.GenerateNewPassword to act on the user in hidRowEditId. It passes
        /// session settings that name a web-content entry and a sender address, plus the current
        /// user for the audit field, then shows the resulting messages.
        /// </summary>
        private void Interface_GenerateNewPassword()
        {
            OperationResult objResult = new OperationResult();
            DataFieldCollection fields = new DataFieldCollection();
            DataFieldCollection parameters = new DataFieldCollection();
            // Reads the hidden field because this runs on a postback, where gRowEditId is 0.
            parameters.Add(ExternalUserTd._EUSR_ID, CYREVIA.Mercury.DataObjects.Extensions.DBToDecimal(hidRowEditId.Value));
            fields.Add(WebContentTd._SF_ID, base.SessionUser.Settings.ContentSoftwareId);
            fields.Add(WebContentTd._WCT_ID, base.SessionUser.Settings.ContentTypeEmailBodyId);
            fields.Add(WebContentTd._WCG_ID, base.SessionUser.Settings.ContentGroupId);
            fields.Add(SendMailsTd._SMA_FROM, base.SessionUser.Settings.EmailFrom);
            fields.Add(WebContentTd._WC_FORMNAME, base.SessionUser.Settings.WebContent_EmailBodyPasswordChange);
            fields.Add(ExternalUserTd._EUSR_REGUSER, base.SessionUser.TruncName);
            objResult = ExternalUser.GenerateNewPassword(LocalInstance.ConnectionInfo, parameters, fields);
            if (objResult.IsValid)
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(objResult.GetOperationMessages(), InformationType.Sucesso);
                
            }
            else
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(objResult.GetErrorMessages(), InformationType.Erro);
            }

        }

        #endregion

        #region GUI Events

        /// <summary>
        /// Every request goes through Interface_LoadPage, which handles the first request and
        /// postbacks differently.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }

        /// <summary>
        /// Save runs after Page_Load, so on a postback the password values have already been
        /// written back into the page's value attributes.
        /// </summary>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            this.Interface_SaveRegister();
        }

        protected void btnBack_Click(object sender, EventArgs e)
        {
            base.GoBackPage();
        }

        protected void lnkNewPasswordRequest_Click(object sender, EventArgs e)
        {
            Interface_GenerateNewPassword();
        }

        protected void btnInsertSelected_Click(object sender, EventArgs e)
        {
            // These four handlers only move items between the list boxes; nothing is written to
            // the database until Save.
            Interface_InsertSelectedTranspProv();
        }

        protected void btnRemoveSelected_Click(object sender, EventArgs e)
        {
            Interface_RemoveSelectedTranspProv();
        }

        protected void btnInsertAll_Click(object sender, EventArgs e)
        {
            Interface_InsertAllTranspProv();
        }

        protected void btnRemoveAll_Click(object sender, EventArgs e)
        {
            Interface_RemoveAllTranspProv();
        }

        #endregion
    }
}
