/*
 * Shows a form that inserts or edits one ValidatorSys record. Page_Load calls Interface_LoadPage;
 * on the first request, LoadEditMode reads RowEditId from the query string, keeps it in
 * hidRowEditId, fills the four drop-down lists and then fills the form through PrepareToInsert or
 * PrepareToUpdate. The save button calls Interface_SaveRegister, which builds a
 * DataFieldCollection from the controls and passes it to ValidatorSys.SaveRegister. A saved edit
 * returns to the list page, and a saved insert clears the form for the next record. The hidden
 * field, not gRowEditId, carries the insert or edit mode across postbacks.
 */
using System;
using System.Collections.Generic;
using System.Data;

using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class ValidatorSysForm : BaseSeltefenPage
    {
        /// <summary>
        /// Set only in LoadEditMode on the first request, so it is 0 on every postback; the save
        /// path reads hidRowEditId instead.
        /// </summary>
        private int gRowEditId = 0;

        private void LoadComboStatus()
        {
            // Clearing first keeps the two entries from being added twice if the method runs
            // again.
            ddlStatus.Items.Clear();

            // Item values are the RegStatus text, and PrepareToUpdate selects by the stored status
            // text, so a stored status must equal one of these two values to be selected.
            ddlStatus.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("status_A").ToString(), RegStatus.Active.ToString()));
            ddlStatus.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("status_I").ToString(), RegStatus.Inactive.ToString()));
        }

        /// <summary>
        /// Preeenche a lista Issuers
        /// </summary>
        private void LoadComboIssuer()
        {
            DataFieldCollection lFieldsSearch = new DataFieldCollection();
            OperationResult lObjOpResult = new OperationResult();

            try
            {
                // Only active issuers are listed. When an edited record points to an inactive
                // issuer, PrepareToUpdate adds it to the list so it can be selected.
                lFieldsSearch.Add(TableDefinitions.IssuerTd._ISS_STATUS, RegStatus.Active.ToString());

                // On a valid result ReturnObject is cast to DataTable below, so the list call must
                // return a table there.
                lObjOpResult = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.Issuer.List(lFieldsSearch, LocalInstance.ConnectionInfo);

                if (lObjOpResult.IsValid)
                {
                    ddlIssuer.Items.Clear();
                    // Without AppendDataBoundItems, DataBind would discard the "select" entry
                    // added before it; with it, that entry stays at index 0 ahead of the bound
                    // rows.
                    ddlIssuer.AppendDataBoundItems = true;
                    ddlIssuer.DataTextField = TableDefinitions.IssuerTd._ISS_DESCSHORT.Name;
                    ddlIssuer.DataValueField = TableDefinitions.IssuerTd._ISS_ID.Name;
                    // The "-1" entry is always index 0, and Interface_SaveRegister sends an issuer
                    // only when SelectedIndex is above 0.
                    ddlIssuer.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
                    ddlIssuer.DataSource = (DataTable)lObjOpResult.ReturnObject;
                    ddlIssuer.DataBind();
                }
                else
                {
                    // The list is cleared only on success, so on failure it keeps whatever items
                    // it already had.
                    MasterPage.JavaScriptAlert(lObjOpResult.GetErrorMessages());
                }
            }
            catch (Exception exE)
            {
                MasterPage.JavaScriptAlert(exE.Message);
            }
        }

        /// <summary>
        /// Preeenche a Lista com os tipos de chaves.
        /// </summary>
        private void LoadComboKeyType()
        {
            DataFieldCollection lFieldsSearch = new DataFieldCollection();
            OperationResult lObjOpResult = new OperationResult();

            try
            {
                // Only active key types are listed. When an edited record uses an inactive code,
                // PrepareToUpdate adds it to the list so it can be selected.
                lFieldsSearch.Add(TableDefinitions.KeyTypesTd._KT_STATUS, RegStatus.Active.ToString());

                // Uses the same pattern as the issuer list: the "select" entry at index 0, then
                // the bound key types with KT_CODE as the value.
                lObjOpResult = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.Applications.GetKeyTypes(LocalInstance.ConnectionInfo, lFieldsSearch);

                if (lObjOpResult.IsValid)
                {
                    ddlKeyType.Items.Clear();
                    ddlKeyType.AppendDataBoundItems = true;
                    ddlKeyType.DataTextField = TableDefinitions.KeyTypesTd._KT_DESC.Name;
                    ddlKeyType.DataValueField = TableDefinitions.KeyTypesTd._KT_CODE.Name;
                    ddlKeyType.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
                    ddlKeyType.DataSource = (DataTable)lObjOpResult.ReturnObject;
                    ddlKeyType.DataBind();
                }
                else
                {
                    MasterPage.JavaScriptAlert(lObjOpResult.GetErrorMessages());
                }
            }
            catch (Exception exE)
            {
                MasterPage.JavaScriptAlert(exE.Message);
            }
        }

        /// <summary>
        /// Preeenche a lista com o tipo de security no registro
        /// </summary>
        private void LoadComboSecType()
        {
            DataFieldCollection lFieldsSearch = new DataFieldCollection();
            OperationResult lObjOpResult = new OperationResult();

            try
            {
                ddlSecType.Items.Clear();

                // Fixed codes: "-1" is the placeholder at index 0, and "0", "1" and "2" are the
                // stored security types that PrepareToUpdate selects by value.
                ddlSecType.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
                ddlSecType.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("SecType_0").ToString(), "0"));
                ddlSecType.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("SecType_1").ToString(), "1"));
                ddlSecType.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("SecType_2").ToString(), "2"));
            }
            catch (Exception exE)
            {
                MasterPage.JavaScriptAlert(exE.Message);
            }
        }

        /// <summary>
        /// Tudo o que o form faz pra que exista
        /// </summary>
        private void Interface_LoadPage()
        {
            try
            {
                // Set on every request, postbacks included, before LoadHeader runs.
                base.HasGrid = true;
                base.HasMaskedInput = true;

                base.LoadHeader();


                // Lists and field values load only on the first request; on a postback nothing is
                // reloaded, so the save handler reads what the user posted.
                if (!Page.IsPostBack)
                {
                    LoadEditMode();
                }

                // Runs after LoadEditMode, so on the first request the hidden field already shows
                // the mode.
                SetPageH3();
            }
            catch (Exception exE)
            {
                MasterPage.JavaScriptAlert(exE.Message);
            }
        }

        /// <summary>
        /// Titulo da página
        /// </summary>
        private void SetPageH3()
        {
            // Only the exact value "-1" gives the insert title; any other value, an empty field
            // included, gives the edit title.
            if (hidRowEditId.Value.ToString().Trim() != "-1")
                MasterPage.PageH3 = GetLocalResourceObject("PageH3Edit").ToString();
            else
                MasterPage.PageH3 = GetLocalResourceObject("PageH3Insert").ToString();
        }


        /// <summary>
        /// Define o modo do formulário (inserção ou edição)
        /// </summary>
        private void LoadEditMode()
        {
            // Edit mode needs RowEditId to be both present and non-empty; "?RowEditId=" with no
            // value is treated as an insert.
            Boolean bHasEditMode = (Request.QueryString["RowEditId"] != null) && !String.IsNullOrEmpty(Request.QueryString["RowEditId"].ToString());

            if (!bHasEditMode)
            {
                bHasEditMode = false;
                hidRowEditId.Value = "-1";
            }
            else
            {
                bHasEditMode = true;
                // A non-numeric or out-of-range value such as "abc" makes Convert.ToInt32 throw,
                // and the catch in Interface_LoadPage shows it as an alert. For "?RowEditId=42",
                // gRowEditId becomes 42 and the hidden field "42".
                gRowEditId = Convert.ToInt32(Request.QueryString["RowEditId"]);
                hidRowEditId.Value = gRowEditId.ToString();
            }

            // The lists must be filled before PrepareToInsert or PrepareToUpdate, because both
            // select entries by index or value.
            LoadComboStatus();
            LoadComboIssuer();
            LoadComboSecType();
            LoadComboKeyType();

            if (!bHasEditMode)
                PrepareToInsert();
            else
                PrepareToUpdate();
        }

        /// <summary>
        /// Forma de Inserir
        /// </summary>
        private void PrepareToInsert()
        {
            btnSave.Text = GetLocalResourceObject("btnSave.Insert.Text").ToString();

            txtID.Text = string.Empty;
            txtDescription.Text = string.Empty;
            txtPriority.Text = string.Empty;
            txtSector.Text = string.Empty;
            // Index 0 is the "select" entry in the issuer, security type and key type lists, and
            // Active in the status list.
            ddlIssuer.SelectedIndex = 0;
            ddlSecType.SelectedIndex = 0;
            ddlKeyType.SelectedIndex = 0;
            txtSlot.Text = string.Empty;
            txtMoreInf.Text = string.Empty;
            ddlStatus.SelectedIndex = 0;
            // New records keep the Active entry chosen above; status can only be changed when
            // editing.
            ddlStatus.Enabled = false;
            txtDescription.Focus();
        }

        /// <summary>
        /// Forma de Editar
        /// </summary>
        private void PrepareToUpdate()
        {
            btnSave.Text = GetLocalResourceObject("btnSave.Update.Text").ToString();

            // Uses gRowEditId, which holds the query value only on this first request.
            OperationResult lObjOpResult = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.ValidatorSys.GetRow(LocalInstance.ConnectionInfo, gRowEditId);

            if (lObjOpResult.IsValid)
            {
                DataRow drEditRecord = (DataRow)lObjOpResult.ReturnObject;

                // A valid result with no row means the id does not exist; the fields stay empty,
                // but the hidden field still holds the id.
                if (drEditRecord != null)
                {
                    txtID.Text = drEditRecord[TableDefinitions.ValidatorSysTd._VST_ID.Name].ToString();
                    txtDescription.Text = drEditRecord[TableDefinitions.ValidatorSysTd._VST_DESC.Name].ToString();
                    txtPriority.Text = drEditRecord[TableDefinitions.ValidatorSysTd._VST_PRIORITY.Name].ToString();
                    txtSector.Text = drEditRecord[TableDefinitions.ValidatorSysTd._VST_SECTOR.Name].ToString();
                    // A null column becomes "", which selects the "select" entry. A stored value
                    // not in the list is added to it so it is kept.
                    SelectComboValue(ddlIssuer, drEditRecord[TableDefinitions.ValidatorSysTd._ISS_ID.Name].ToString());
                    SelectComboValue(ddlSecType, drEditRecord[TableDefinitions.ValidatorSysTd._VST_SECTYPE.Name].ToString());
                    SelectComboValue(ddlKeyType, drEditRecord[TableDefinitions.ValidatorSysTd._KT_CODE.Name].ToString());
                    txtSlot.Text = drEditRecord[TableDefinitions.ValidatorSysTd._VST_SLOT.Name].ToString();
                    txtMoreInf.Text = drEditRecord[TableDefinitions.ValidatorSysTd._VST_MOREINF.Name].ToString();
                    // Unlike the three lists above, this is assigned directly, with no step that
                    // adds a value missing from the list.
                    ddlStatus.SelectedValue = drEditRecord[TableDefinitions.ValidatorSysTd._VST_STATUS.Name].ToString();
                    ddlStatus.Enabled = true;
                    txtDescription.Focus();
                }
                else
                {
                    MasterPage.JavaScriptAlert(GetLocalResourceObject("REGISTER_NON_EXISTS").ToString());
                }
            }
            else
            {
                MasterPage.JavaScriptAlert(lObjOpResult.GetErrorMessages());
            }
        }

        /// <summary>
        /// Selects value in ddl, adding it first if absent. Examples: "7" found in the list is
        /// simply selected; "7" not found is added as text "7", value "7" and selected; "" not
        /// found selects the placeholder at index 0 with no item added.
        /// </summary>
        private void SelectComboValue(System.Web.UI.WebControls.DropDownList ddl, string value)
        {
            if (ddl.Items.FindByValue(value) == null)
            {
                if (value == string.Empty)
                {
                    ddl.SelectedIndex = 0;
                    return;
                }
                // An item added here sits above index 0, so Interface_SaveRegister sends it back
                // unchanged on save.
                ddl.Items.Add(new System.Web.UI.WebControls.ListItem(value, value));
            }
            ddl.SelectedValue = value;
        }

        /// <summary>
        /// Salva o registro
        /// </summary>
        private void Interface_SaveRegister()
        {
            OperationResult lObjOpResult = new OperationResult();
            Boolean lbIsFormEdition = false;
            DataFieldCollection lDataFieldCollection = new DataFieldCollection();

            // A blank or whitespace-only text field is left out of the collection, not sent as an
            // empty value, while non-blank text is sent as typed, untrimmed.
            if (txtDescription.Text.Trim() != string.Empty)
                lDataFieldCollection.Add(TableDefinitions.ValidatorSysTd._VST_DESC, txtDescription.Text);

            if (txtPriority.Text.Trim() != string.Empty)
                lDataFieldCollection.Add(TableDefinitions.ValidatorSysTd._VST_PRIORITY, txtPriority.Text);

            if (txtSector.Text.Trim() != string.Empty)
                lDataFieldCollection.Add(TableDefinitions.ValidatorSysTd._VST_SECTOR, txtSector.Text);

            // Index 0 is the "-1" placeholder, so a list left on "select" is not sent.
            if (ddlIssuer.SelectedIndex > 0)
                lDataFieldCollection.Add(TableDefinitions.ValidatorSysTd._ISS_ID, ddlIssuer.SelectedValue);

            if (ddlSecType.SelectedIndex > 0)
                lDataFieldCollection.Add(TableDefinitions.ValidatorSysTd._VST_SECTYPE, ddlSecType.SelectedValue);

            if (ddlKeyType.SelectedIndex > 0)
                lDataFieldCollection.Add(TableDefinitions.ValidatorSysTd._KT_CODE, ddlKeyType.SelectedValue);

            if (txtSlot.Text.Trim() != string.Empty)
                lDataFieldCollection.Add(TableDefinitions.ValidatorSysTd._VST_SLOT, txtSlot.Text);

            if (txtMoreInf.Text.Trim() != string.Empty)
                lDataFieldCollection.Add(TableDefinitions.ValidatorSysTd._VST_MOREINF, txtMoreInf.Text);

            // Status, registration time (local server clock) and the session user are sent on
            // every save, insert or edit.
            lDataFieldCollection.Add(TableDefinitions.ValidatorSysTd._VST_STATUS, ddlStatus.SelectedValue);
            lDataFieldCollection.Add(TableDefinitions.ValidatorSysTd._VST_REGDATE, DateTime.Now);
            lDataFieldCollection.Add(TableDefinitions.ValidatorSysTd._VST_REGUSER, SessionUser.TruncName);

            // "-1" converts to -1 and means insert; "42" becomes 42, is sent as VST_ID and marks
            // the save as an edit.
            if (hidRowEditId.Value.DBToDecimal() > -1)
            {
                lDataFieldCollection.Add(TableDefinitions.ValidatorSysTd._VST_ID, hidRowEditId.Value.DBToDecimal());
                lbIsFormEdition = true;
            }

            lDataFieldCollection.Add(TableDefinitions.ValidatorSysTd._FL_UPDONLYSTATUS, "0");

            lObjOpResult = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.ValidatorSys.SaveRegister(LocalInstance.ConnectionInfo, lDataFieldCollection);

            if (lObjOpResult.IsValid)
            {
                // The alert is raised before the redirect below.
                MasterPage.JavaScriptAlert(lObjOpResult.GetOperationMessages(), MasterPages.BaseMaster.JavaScriptAlertType.Information);

                if (lbIsFormEdition)
                {
                    string strRedirectUrl = MasterPage.BaseURL + @"Seltefen/Admin/ValidatorSys/ValidatorSysList.aspx";

                    // A saved edit goes back to the list page.
                    Response.Redirect(strRedirectUrl);
                }
                else
                {
                    // The hidden field stays "-1", so the next save after the cleared form is
                    // another insert.
                    PrepareToInsert();
                }
            }
            else
            {
                MasterPage.JavaScriptAlert(lObjOpResult.GetErrorMessages());
            }
        }

        /// <summary>
        /// Runs on every request, the first one and postbacks alike.
        /// </summary>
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
            // Uses the same list URL as the one reached after a saved edit.
            string strRedirectUrl = MasterPage.BaseURL + @"Seltefen/Admin/ValidatorSys/ValidatorSysList.aspx";

            Response.Redirect(strRedirectUrl);
        }

    }
}
