/*
 * Lets the user create or edit one integration group: a description, a status and the set of
 * integrations linked to it. The first request fills the list of active integrations and the
 * status combo, then reads RowEditId from the query string to choose insert or edit mode; edit
 * mode loads the stored fields and the linked integration IDs into hidRowEditId and
 * hidListIntegrationsSel. Saving sends the group fields, plus one child row per selected
 * integration when editing, to LineIntegrationGroups.Save. After an insert the page stays open in
 * edit mode with the new ID, so integrations can then be linked; after an update it returns to the
 * list page.
 */
using CYREVIA.Mercury.DataObjects;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using System;
using System.Collections.Generic;
using System.Data;
using System.Web.UI.WebControls;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class LineIntegrationGroupForm : BaseSeltefenPage
    {
        /// <summary>
        /// ID of the record being edited during the current request. It is set by LoadEditMode from
        /// the query string or by Interface_SaveRegister after an insert, and PrepareToUpdate uses
        /// it to load the row. A new page object is built for each request, so between postbacks
        /// the ID is kept in hidRowEditId instead.
        /// </summary>
        private int gRowEditId;

        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }

        #region Methods

        /// <summary>
        /// LoadPage
        /// </summary>
        private void Interface_LoadPage()
        {
            try
            {
                // The header is loaded on every request, but the lists and the mode are set only
                // on the first request, so a postback does not reload them and overwrite what the
                // user changed.
                this.LoadHeader();

                if (!Page.IsPostBack)
                {
                    LoadListIntegration();

                    // The status items are added before LoadEditMode so that PrepareToUpdate can
                    // match the stored status against the listed values.
                    LoadComboStatus();

                    LoadEditMode();
                }
            }
            catch (Exception ex)
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message);
            }
        }

        /// <summary>
        /// Carrega a pagina em modo de edição
        /// </summary>
        private void LoadEditMode()
        {
            bool registerExists;

            // A non-empty RowEditId selects edit mode. Convert.ToInt32 throws on text that is not
            // a number, and Interface_LoadPage catches that and shows it as an alert.
            if (Request.QueryString["RowEditId"] != null && !string.IsNullOrEmpty(Request.QueryString["RowEditId"].ToString()))
            {
                registerExists = true;
                gRowEditId = Convert.ToInt32(Request.QueryString["RowEditId"]);
                hidRowEditId.Value = gRowEditId.ToString();
            }
            else
            {
                registerExists = false;
                // "0" marks insert mode, because Interface_SaveRegister treats any hidden ID not
                // greater than 0 as a new record.
                hidRowEditId.Value = 0.ToString();
            }

            if (registerExists) PrepareToUpdate(false);
            else PrepareToInsert();

        }

        /// <summary>
        /// Prepara a pagina para inserção
        /// </summary>
        private void PrepareToInsert()
        {
            try
            {
                // In insert mode the integration tabs are hidden. Only
                // LoadListSelectedIntegrations shows them again, after the group has an ID,
                // because child rows are built only for a group that already exists.
                tabs.Attributes.CssStyle.Add("display", "none");
            }
            catch (Exception ex)
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message);
            }
        }

        /// <summary>
        /// Prepara a pagina para atualização dos dados
        /// </summary>
        /// <param name="pAfterInsert">Esta chamada é feita depois de uma inserção?</param>
        private void PrepareToUpdate(bool pAfterInsert)
        {
            try
            {
                btnSave.Text = GetLocalResourceObject("btnSave.Update.Text").ToString();

                // With pAfterInsert true the record is not read again, since the form still shows
                // the values just saved. Only the linked integrations are reloaded.
                if (!pAfterInsert)
                {
                    OperationResult lOperationResult = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.LineIntegrationGroups.GetRow(LocalInstance.ConnectionInfo, gRowEditId);
                    if (lOperationResult.IsValid)
                    {
                        // The call can succeed but return a null row when no record has that ID.
                        // That case is reported with the REGISTER_NON_EXISTS text, not as an error
                        // message.
                        DataRow dr = (DataRow)lOperationResult.ReturnObject;
                        if (dr != null)
                        {
                            txtDescription.Text = dr[TableDefinitions.LineIntegrationGroupsTd._LIG_DESC.Name].ToString();
                            ddlStatus.SelectedValue = dr[TableDefinitions.LineIntegrationGroupsTd._LIG_STATUS.Name].ToString();
                        }
                        else
                        {
                            ((BaseMaster)this.MasterPage).JavaScriptAlert(GetLocalResourceObject("REGISTER_NON_EXISTS").ToString());
                        }
                    }
                    else
                    {
                        ((BaseMaster)this.MasterPage).JavaScriptAlert(lOperationResult.GetErrorMessages());
                    }
                }
                // This runs even when the record could not be loaded, and it filters on the ID
                // string held in the hidden field.
                LoadListSelectedIntegrations(hidRowEditId.Value);
            }
            catch (Exception ex)
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message);
            }
        }

        /// <summary>
        /// Salva o Registro
        /// </summary>
        private void Interface_SaveRegister()
        {
            OperationResult lOperationResult;
            bool redirect = false;
            DataFieldCollection dfc, childDfc;
            List<DataFieldCollection> childsDataColum = null;
            List<string> listMessages;
            try
            {
                dfc = new DataFieldCollection();
                // The description is sent only when not empty, and it is upper-cased, which is why
                // the list page upper-cases its description filter too.
                if (!string.IsNullOrEmpty(txtDescription.Text))
                    dfc.Add(TableDefinitions.LineIntegrationGroupsTd._LIG_DESC, txtDescription.Text.ToUpper());
                dfc.Add(TableDefinitions.LineIntegrationGroupsTd._LIG_STATUS, ddlStatus.SelectedValue);
                // The date and user of registration are stamped on every save, whether insert or
                // update, and the only-status flag is always sent as 0.
                dfc.Add(TableDefinitions.LineIntegrationGroupsTd._LIG_REGDATE, DateTime.Now);
                dfc.Add(TableDefinitions.LineIntegrationGroupsTd._LIG_REGUSER, SessionUser.TruncName);
                dfc.Add(TableDefinitions.LineIntegrationGroupsTd._FL_UPDONLYSTATUS, 0);

                // A positive hidden ID means update: the key is added, a redirect is flagged and
                // child rows are built. On insert childsDataColum stays null, so the first save
                // links no integrations.
                if (hidRowEditId.Value.DBToDecimal() > 0)
                {
                    dfc.Add(TableDefinitions.LineIntegrationGroupsTd._LIG_ID, hidRowEditId.Value.DBToDecimal());
                    redirect = true;

                    // The hidden field holds integration IDs separated by ';'. For "3;7;" the
                    // split gives "3", "7" and "", the empty entry is skipped, and two child rows
                    // pair this group's ID with integrations 3 and 7.
                    string[] itensList = hidListIntegrationsSel.Value.Split(';');
                    childsDataColum = new List<DataFieldCollection>();
                    foreach (string selectedTelCod in itensList)
                    {
                        if (!string.IsNullOrEmpty(selectedTelCod))
                        {
                            childDfc = new DataFieldCollection();
                            childDfc.Add(TableDefinitions.LineIntegXLineIntegGroupsTd._LIG_ID, hidRowEditId.Value);
                            childDfc.Add(TableDefinitions.LineIntegXLineIntegGroupsTd._LI_ID, selectedTelCod);
                            childsDataColum.Add(childDfc);
                        }
                    }
                }

                // The group fields and the child rows (null on insert) go to the data layer in one
                // call.
                lOperationResult = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.LineIntegrationGroups.Save(LocalInstance.ConnectionInfo, dfc, childsDataColum);

                if (lOperationResult.IsValid)
                {
                    ((BaseMaster)this.MasterPage).JavaScriptAlert(lOperationResult.GetOperationMessages(), EnumAlertType.Success);
                    if (redirect)
                    {
                        var LinkUrl = ((BaseMaster)this.MasterPage).BaseURL + "Seltefen/Admin/LineIntegrationGroup/LineIntegrationGroupList.aspx";
                        Response.Redirect(LinkUrl);
                    }
                    else
                    {
                        // After an insert, the new group ID is read from the first child result
                        // and stored in both the hidden field and gRowEditId. Then
                        // PrepareToUpdate(true) switches the page to edit mode and shows the
                        // integration tabs.
                        hidRowEditId.Value = lOperationResult.ChildOperationResults[0].ReturnObject.ToString();
                        gRowEditId = Convert.ToInt32(hidRowEditId.Value);
                        PrepareToUpdate(true);
                    }
                }
                else
                {
                    // The error list is compared by exact text against the
                    // LINEINTEGRATION_HAS_GROUP resource. On a match, that resource is used as a
                    // format string and filled with the second child result's ReturnObject; any
                    // other error is shown as returned.
                    listMessages = new List<string>(lOperationResult.GetErrorMessages());
                    if (listMessages.Contains(GetLocalResourceObject("LINEINTEGRATION_HAS_GROUP").ToString()))
                    {
                        ((BaseMaster)this.MasterPage).JavaScriptAlert(string.Format(GetLocalResourceObject("LINEINTEGRATION_HAS_GROUP").ToString(), lOperationResult.ChildOperationResults[1].ReturnObject));
                    }
                    else
                    {
                        ((BaseMaster)this.MasterPage).JavaScriptAlert(lOperationResult.GetErrorMessages());
                    }
                }
            }
            catch (Exception ex)
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message);
            }
        }

        /// <summary>
        /// Seta a combo de Status
        /// </summary>
        private void LoadComboStatus()
        {
            try
            {
                // Clearing first keeps repeated calls from adding the items twice. The item values
                // are the RegStatus names, so a stored LIG_STATUS must equal one of them for
                // PrepareToUpdate to select it.
                ddlStatus.Items.Clear();
                ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("status_A").ToString(), RegStatus.Active.ToString()));
                ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("status_I").ToString(), RegStatus.Inactive.ToString()));
            }
            catch (Exception ex)
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message);
            }
        }

        /// <summary>
        /// Carrega o lista das integrações que pertence ao grupo.
        /// </summary>
        /// <param name="pLIG_ID">Código do grupo de integrações</param>
        private void LoadListSelectedIntegrations(string pLIG_ID)
        {
            DataFieldCollection dfcFilter = new DataFieldCollection();
            OperationResult lOperationResult = new OperationResult();
            try
            {
                // Only links of this group are requested. The result is kept as text in
                // hidListIntegrationsSel, which Interface_SaveRegister later splits on ';'.
                dfcFilter.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.LineIntegXLineIntegGroupsTd._LIG_ID, pLIG_ID);

                lOperationResult = CYREVIA.Mercury.DataObjects.DataObjects.LineIntegXLineIntegGroups.GetStringListStatus(LocalInstance.ConnectionInfo, dfcFilter);

                if (lOperationResult.IsValid)
                {
                    this.hidListIntegrationsSel.Value = lOperationResult.ReturnObject.ToString();
                    // The tabs are shown only when the linked list loads without error.
                    tabs.Attributes.CssStyle.Add("display", "block");
                }
                else
                {
                    ((BaseMaster)this.MasterPage).JavaScriptAlert(lOperationResult.GetErrorMessages());
                }
            }
            catch (Exception ex)
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message);
            }
        }

        /// <summary>
        /// Carrega o lista de integrações
        /// </summary>
        private void LoadListIntegration()
        {
            ListItem listItem;
            try
            {
                OperationResult lOperationResult;
                DataFieldCollection dfcFilter = new DataFieldCollection();
                // Only active integrations whose INTEG_CODE is "INTEGRATION" are asked for.
                dfcFilter.Add(TableDefinitions.LineIntegrationTd._LI_STATUS, RegStatus.Active.ToString());
                dfcFilter.Add(TableDefinitions.LineIntegrationTd._INTEG_CODE, "INTEGRATION");
                lOperationResult = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.LineIntegration.List(LocalInstance.ConnectionInfo, dfcFilter);

                if (lOperationResult.IsValid)
                {
                    DataTable dataTable = (DataTable)lOperationResult.ReturnObject;
                    
                    foreach (DataRow dataRow in dataTable.Rows)
                    {
                        listItem = new ListItem();

                        // Text and value are set only when the row's status is Active. A row with
                        // any other status is still added, but without text or value.
                        if (dataRow[TableDefinitions.LineIntegrationTd._LI_STATUS.Name].ToString() == RegStatus.Active.ToString())
                        {
                            listItem.Text = dataRow[TableDefinitions.LineIntegrationTd._LI_ID.Name].ToString();
                            listItem.Value = dataRow[TableDefinitions.LineIntegrationTd._LI_ID.Name].ToString();
                        }
                        // The Title attribute makes the browser show the row's details when the
                        // pointer hovers over the item.
                        listItem.Attributes.Add("Title", GetItemTooltip(dataRow));
                        lstAllIntegrations.Items.Add(listItem);
                    }
                }
                else
                {
                    ((BaseMaster)this.MasterPage).JavaScriptAlert(lOperationResult.GetErrorMessages());
                }
            }
            catch (Exception ex)
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message);
            }
        }

        /// <summary>
        /// Retorna o texto que será usado na tool tip do item da lista.
        /// </summary>
        /// <param name="pRow">Linha da Integração</param>
        /// <returns>Texto que será usado na tool tip do item da lista.</returns>
        private string GetItemTooltip(DataRow pRow)
        {
            // Builds one line per origin field, one per destination field and a last line for the
            // status, joined with Environment.NewLine. Direction and section codes are turned into
            // words by the two helpers below, and a DBNull column adds empty text.
            string lToolTipText = string.Empty;

            lToolTipText = "Tipo da Origem: " + pRow[TableDefinitions.LineIntegrationTd._LI_ORIG_TYPE.Name] + Environment.NewLine;
            lToolTipText += "Código da Origem: " + pRow[TableDefinitions.LineIntegrationTd._ORIG_ID.Name] + Environment.NewLine;
            lToolTipText += "Direção da Origem: " + this.GetDirectionDescription(pRow[TableDefinitions.LineIntegrationTd._LI_ORIG_DIR.Name].ToString()) + Environment.NewLine;
            lToolTipText += "Descrição da Origem: " + pRow[TableDefinitions.LineIntegrationTd._ORIG_DESC.Name] + Environment.NewLine;
            lToolTipText += "Seção de Entreda Origem: " + this.GetSectionDescription(pRow[TableDefinitions.LineIntegrationTd._LI_ORIG_SECTION.Name].ToString()) + Environment.NewLine;
            lToolTipText += "Seção de Saída Origem: " + this.GetSectionDescription(pRow[TableDefinitions.LineIntegrationTd._LI_ORIG_SECTIONEXIT.Name].ToString()) + Environment.NewLine;

            lToolTipText += "Tipo do Destino: " + pRow[TableDefinitions.LineIntegrationTd._LI_DEST_TYPE.Name] + Environment.NewLine;
            lToolTipText += "Código do Destino: " + pRow[TableDefinitions.LineIntegrationTd._DEST_ID.Name] + Environment.NewLine;
            lToolTipText += "Direção do Destino: " + this.GetDirectionDescription(pRow[TableDefinitions.LineIntegrationTd._LI_DEST_DIR.Name].ToString()) + Environment.NewLine;
            lToolTipText += "Seção de Entrada Destino: " + this.GetSectionDescription(pRow[TableDefinitions.LineIntegrationTd._LI_DEST_SECTION.Name].ToString()) + Environment.NewLine;
            lToolTipText += "Seção de Saída Destino: " + this.GetSectionDescription(pRow[TableDefinitions.LineIntegrationTd._LI_DEST_SECTIONEXIT.Name].ToString()) + Environment.NewLine;

            lToolTipText += "Status da Integração: " + pRow[TableDefinitions.LineIntegrationTd._LI_STATUS.Name];

            return lToolTipText;
        }

        /// <summary>
        /// An empty code or "0" becomes "Todas"; any other section code is shown unchanged, so "12"
        /// stays "12".
        /// </summary>
        private string GetSectionDescription(string pSection)
        {
            string lDescription = string.Empty;

            if (string.IsNullOrEmpty(pSection) || pSection == "0")
            {
                lDescription = "Todas";
            }
            else
            {
                lDescription = pSection;
            }
             return lDescription;
        }

        /// <summary>
        /// Codes "0", "1" and "2" get a label; any other value, including an empty one, gives an
        /// empty string.
        /// </summary>
        private string GetDirectionDescription(string pDirection)
        {
            string lDescription = string.Empty;

            switch (pDirection)
            {
                case "0": lDescription = "Não Definido"; break;
                case "1": lDescription = "Ida"; break;
                case "2": lDescription = "Volta"; break;
            }
            return lDescription;
        }


        #endregion

        #region Events

        protected void btnSave_Click(object sender, EventArgs e)
        {
            Interface_SaveRegister();
        }

        /// <summary>
        /// Goes back to the list without saving anything.
        /// </summary>
        protected void btnBack_Click(object sender, EventArgs e)
        {
            var LinkUrl = ((BaseMaster)this.MasterPage).BaseURL + "Seltefen/Admin/LineIntegrationGroup/LineIntegrationGroupList.aspx";
            Response.Redirect(LinkUrl);
        }

        #endregion

     }
}
