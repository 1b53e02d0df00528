/*
 * Serves a form that creates or edits one protocol document record: a card design, a protocol
 * type, a status, an optional .rpt template file and a list of card status codes tied to the type.
 * Page_Load rebuilds the protocol type list on every request, and fills the other lists and picks
 * insert or update mode only on the first request. The record id lives in hidRowEditId between
 * postbacks, and "0" means insert. Saving sends one row plus one child row per assigned status
 * code to DocumentProtocol.Save. After an insert the page switches to update mode with the new id,
 * and after an update it redirects to the list page. Errors are shown as JavaScript alerts through
 * the master page.
 */
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using System.Collections.Generic;
using System.Data;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class ProtocolDocumentEdit : BaseSeltefenPage
    {
        #region Members
        /// <summary>
        /// Record id, filled by LoadEditMode or after an insert and read by PrepareToUpdate(false).
        /// It is not kept between requests, so on postbacks the id comes from hidRowEditId.
        /// </summary>
        private int gRowEditId;
        #endregion
        #region Public Methods
        /// <summary>
        /// Any exception thrown here or by a called method that lacks its own handler ends up in
        /// one error alert, for example a FormatException from a non-numeric RowEditId in
        /// LoadEditMode.
        /// </summary>
        private void Interface_LoadPage()
        {
            try
            {
                LoadHeader();

                // Runs before the first-load block, so PrepareToUpdate can select the record's
                // protocol type in a list that is already filled.
                LoadProtocolTypeCombo();

                // On postbacks these controls keep their items and selections from view state, so
                // reloading them would overwrite the user's choices.
                if (!Page.IsPostBack)
                {
                    LoadCardDesignCombo();
                    LoadComboStatus();
                    LoadListStatusNotAssigned();
                    LoadEditMode();
                }

                // Runs after LoadEditMode so that on the first request hidRowEditId is already "0"
                // or the record id.
                SetPageH3();
            }
            catch (Exception ex)
            {
                ((BaseMaster)(MasterPage)).JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Picks the heading from hidRowEditId: "0" gives the insert heading, and any other value
        /// gives the update heading.
        /// </summary>
        private void SetPageH3()
        {
            if (hidRowEditId.Value.ToString().Trim() == "0")
            {
                MasterPage.PageH3 = GetLocalResourceObject("PageH3Ins").ToString();
            }
            else
            {
                MasterPage.PageH3 = GetLocalResourceObject("PageH3Up").ToString();
            }
        }

        /// <summary>
        /// Fills ddlCardDesign with active card designs, shown by description with the id as value,
        /// under a placeholder item.
        /// </summary>
        private void LoadCardDesignCombo()
        {
            OperationResult lOperationResult = new OperationResult(); ;
            DataFieldCollection lFilter = new DataFieldCollection();

            try
            {
                lFilter.Add(TableDefinitions.CardDesignTd._CD_STATUS, RegStatus.Active.ToString());

                lOperationResult = CardDesign.List(lFilter, LocalInstance.ConnectionInfo);

                if (lOperationResult.IsValid)
                {
                    ddlCardDesign.Items.Clear();

                    // With AppendDataBoundItems set, DataBind keeps the placeholder added below as
                    // the first item instead of replacing it.
                    ddlCardDesign.AppendDataBoundItems = true;
                    ddlCardDesign.DataTextField = TableDefinitions.CardDesignTd._CD_DESC.Name;
                    ddlCardDesign.DataValueField = TableDefinitions.CardDesignTd._CD_ID.Name;
                    // The placeholder has an empty value, and Interface_SaveRegister then leaves
                    // the card design out of the saved row.
                    ddlCardDesign.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), string.Empty));
                    ddlCardDesign.DataSource = (DataTable)lOperationResult.ReturnObject;
                    ddlCardDesign.DataBind();
                }
                else
                {
                    MasterPage.JavaScriptAlert(lOperationResult.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
                }
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Rebuilds ddlProtocolType from active protocol types. Each item gets a "Status" attribute
        /// holding that type's active status string. A DropDownList does not keep item attributes
        /// in view state, so the list is rebuilt on every request to render them again.
        /// </summary>
        private void LoadProtocolTypeCombo()
        {
            OperationResult lOperationResult = new OperationResult();
            DataFieldCollection lFilter = new DataFieldCollection();
            System.Data.DataTable lDataTable = null;
            ListItem lListItem = null;

            string lAux = string.Empty;

            try
            {
                // Reads the current selection before Items.Clear() wipes it; on a postback this is
                // the value the user posted.
                lAux = ddlProtocolType.SelectedValue;

                lFilter.Add(TableDefinitions.DocumentProtocolTypeTd._DOCPT_STATUS, RegStatus.Active.ToString());

                lOperationResult = DocumentProtocolType.List(lFilter, LocalInstance.ConnectionInfo);

                if (lOperationResult.IsValid)
                {
                    lDataTable = (System.Data.DataTable)lOperationResult.ReturnObject;

                    ddlProtocolType.Items.Clear();
                    ddlProtocolType.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), string.Empty));

                    foreach (System.Data.DataRow lItems in lDataTable.Rows)
                    {
                        lListItem = new ListItem();
                        lListItem.Text = lItems[TableDefinitions.DocumentProtocolTypeTd._DOCPT_DESC.Name].ToString();
                        lListItem.Value = lItems[TableDefinitions.DocumentProtocolTypeTd._DOCPT_ID.Name].ToString();

                        // The filter is reused, so it is cleared first to drop the outer
                        // DOCPT_STATUS filter and the previous type's id.
                        lFilter.Clear();
                        lFilter.Add(TableDefinitions.DocumentProtocolTypeStatusTd._DOCPT_ID, lListItem.Value);
                        lFilter.Add(TableDefinitions.DocumentProtocolTypeStatusTd._DOCPTS_STATUS, RegStatus.Active.ToString());

                        lOperationResult = DocumentProtocolTypeStatus.GetStringListStatus(LocalInstance.ConnectionInfo, lFilter);

                        // A type whose status lookup fails is left out of the list, with no alert.
                        if (lOperationResult.IsValid)
                        {
                            lListItem.Attributes.Add("Status", lOperationResult.ReturnObject.ToString());
                            ddlProtocolType.Items.Add(lListItem);
                        }
                    }

                    // Restores the earlier selection. If that type is no longer active, the
                    // SelectedValue setter throws and the catch below shows the error.
                    if (!string.IsNullOrEmpty(lAux))
                    {
                        ddlProtocolType.SelectedValue = lAux;
                    }
                }
                else
                {
                    MasterPage.JavaScriptAlert(lOperationResult.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
                }
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Fills ddlStatus with the two fixed record status codes "A" and "I", labelled from local
        /// resources.
        /// </summary>
        private void LoadComboStatus()
        {
            DataFieldCollection lFilter = new DataFieldCollection();

            try
            {
                ddlStatus.Items.Clear();
                ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("status_A").ToString(), "A"));
                ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("status_I").ToString(), "I"));
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Fills lstStatusNotAssigned with four fixed card status codes ("T", "A", "H", "I"),
        /// labelled from local resources.
        /// </summary>
        private void LoadListStatusNotAssigned()
        {
            try
            {
                lstStatusNotAssigned.Items.Clear();
                lstStatusNotAssigned.Items.Add(new ListItem(GetLocalResourceObject("WaitingImpression").ToString(), "T"));
                lstStatusNotAssigned.Items.Add(new ListItem(GetLocalResourceObject("EngravedCard").ToString(), "A"));
                lstStatusNotAssigned.Items.Add(new ListItem(GetLocalResourceObject("CardHotlist").ToString(), "H"));
                lstStatusNotAssigned.Items.Add(new ListItem(GetLocalResourceObject("Inactive").ToString(), "I"));
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// When the protocol type changes, loads that type's assigned statuses into the hidden
        /// field. The placeholder passes an empty id.
        /// </summary>
        protected void ddlProtocolType_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                LoadListSelectedTypeStatus(ddlProtocolType.SelectedValue);
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Writes the status string of protocol type pDOCPT_ID into hidListStatusAssigned.
        /// Interface_SaveRegister later splits this value on ';' to build the child status rows.
        /// </summary>
        private void LoadListSelectedTypeStatus(string pDOCPT_ID)
        {
            DataFieldCollection lFilter = new DataFieldCollection();
            OperationResult lOperationResult = new OperationResult();

            try
            {
                lFilter.Add(TableDefinitions.DocumentProtocolTypeStatusTd._DOCPT_ID, pDOCPT_ID);
                lFilter.Add(TableDefinitions.DocumentProtocolTypeStatusTd._DOCPTS_STATUS, RegStatus.Active.ToString());

                lOperationResult = DocumentProtocolTypeStatus.GetStringListStatus(LocalInstance.ConnectionInfo, lFilter);

                if (lOperationResult.IsValid)
                {
                    hidListStatusAssigned.Value = lOperationResult.ReturnObject.ToString();
                }
                else
                {
                    MasterPage.JavaScriptAlert(lOperationResult.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
                }
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Missing or empty RowEditId in the query string means insert mode and hidRowEditId "0".
        /// Otherwise the value is parsed as an int and the record is loaded for update.
        /// </summary>
        private void LoadEditMode()
        {
            bool lIsUpdate;

            if (Request.QueryString["RowEditId"] == null || string.IsNullOrEmpty(Request.QueryString["RowEditId"].ToString()))
            {
                lIsUpdate = false;
                hidRowEditId.Value = 0.ToString();
            }
            else
            {
                divDownload.Visible = false;
                lIsUpdate = true;
                // Convert.ToInt32 throws on a non-numeric value. There is no try here, so
                // Interface_LoadPage reports it.
                gRowEditId = Convert.ToInt32(Request.QueryString["RowEditId"]);
                hidRowEditId.Value = gRowEditId.ToString();
            }

            if (lIsUpdate)
                PrepareToUpdate(false);
            else
                PrepareToInsert();
        }

        /// <summary>
        /// Sets the button text for insert and hides the download area. It also resets the three
        /// list selections and the assigned status string, so nothing from an earlier record is
        /// saved.
        /// </summary>
        private void PrepareToInsert()
        {
            try
            {
                divDownload.Visible = false;
                btnInsert.Text = GetLocalResourceObject("btnSave.Insert.Text").ToString();

                ddlCardDesign.SelectedValue = null;
                ddlProtocolType.SelectedValue = null;
                ddlStatus.SelectedValue = null;
                hidListStatusAssigned.Value = string.Empty;

            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Puts the form in update mode. With pAfterInsert true the controls already hold the
        /// values just saved, so only the button text and download area change. Otherwise the
        /// record with id gRowEditId is read and its values are selected.
        /// </summary>
        private void PrepareToUpdate(bool pAfterInsert)
        {
            OperationResult lOperationResult;

            try
            {
                btnInsert.Text = GetLocalResourceObject("btnSave.Update.Text").ToString();
                divDownload.Visible = true;

                if (!pAfterInsert)
                {
                    lOperationResult = CYREVIA.Mercury.DataObjects.DocumentProtocol.GetRow(LocalInstance.ConnectionInfo, gRowEditId);

                    if (lOperationResult.IsValid)
                    {
                        System.Data.DataRow lItemValue = (DataRow)lOperationResult.ReturnObject;

                        if (lItemValue != null)
                        {
                            ddlCardDesign.SelectedValue = lItemValue[TableDefinitions.DocumentProtocolTd._CD_ID.Name].ToString();
                            ddlProtocolType.SelectedValue = lItemValue[TableDefinitions.DocumentProtocolTd._DOCPT_ID.Name].ToString();
                            ddlStatus.SelectedValue = lItemValue[TableDefinitions.DocumentProtocolTd._DOCP_STATUS.Name].ToString();

                            // Uses the protocol type just selected from the record, so the hidden
                            // status list matches that record's type.
                            LoadListSelectedTypeStatus(ddlProtocolType.SelectedValue);
                        }
                        else
                        {
                            MasterPage.JavaScriptAlert(GetLocalResourceObject("REGISTER_NON_EXISTS").ToString(), BaseMaster.JavaScriptAlertType.Error);
                        }
                    }
                    else
                    {
                        MasterPage.JavaScriptAlert(lOperationResult.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
                    }
                }
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Builds the record row from the form and the child status rows from
        /// hidListStatusAssigned, then saves them in one DocumentProtocol.Save call. A file with a
        /// wrong extension stops the save before any data call.
        /// </summary>
        private void Interface_SaveRegister()
        {
            OperationResult lOperationResult;
            Boolean lIsUpdate = false;
            DataFieldCollection lRow , lFilters;
            List<DataFieldCollection> lStructList = new List<DataFieldCollection>();
            
            lRow = new DataFieldCollection();

            string lExtensao = string.Empty;
            byte[] lRPTFile = null;

            try
            {
                lOperationResult = new OperationResult();

                if (uplRPTDocument.HasFile)
                {
                    // The extension is lowercased, so "Model.RPT" gives ".rpt" and is accepted,
                    // while "model.pdf" adds INVALID_FILE_EXTENSION. With no upload the row
                    // carries no template column.
                    lExtensao = System.IO.Path.GetExtension(uplRPTDocument.FileName).ToLower();

                    if (lExtensao == ".rpt") 
                    {
                        lRPTFile = uplRPTDocument.FileBytes;

                        lRow.Add(TableDefinitions.DocumentProtocolTd._DOCP_RPT, lRPTFile);
                    }
                    else
                        lOperationResult.AddErrorMessage("INVALID_FILE_EXTENSION");                    
                }

                if (lOperationResult.IsValid)
                {
                    // A hidden id above zero adds DOCP_ID and marks the save as an update. "0"
                    // leaves DOCP_ID out, which is the insert case.
                    if (((object)hidRowEditId.Value).DBToDecimal() > 0)
                    {
                        lRow.Add(TableDefinitions.DocumentProtocolTd._DOCP_ID, hidRowEditId.Value);
                        lIsUpdate = true;
                    }

                    // A placeholder selection (empty value) leaves the column out of the row.
                    if (!string.IsNullOrEmpty(ddlCardDesign.SelectedValue))
                    {
                        lRow.Add(TableDefinitions.DocumentProtocolTd._CD_ID, ddlCardDesign.SelectedValue);
                    }

                    if (!string.IsNullOrEmpty(ddlProtocolType.SelectedValue))
                    {
                        lRow.Add(TableDefinitions.DocumentProtocolTd._DOCPT_ID, ddlProtocolType.SelectedValue);
                    }

                    lRow.Add(TableDefinitions.DocumentProtocolTd._DOCP_REGDATE, DateTime.Now);
                    lRow.Add(TableDefinitions.DocumentProtocolTd._DOCP_REGUSER, SessionUser.TruncName);
                    lRow.Add(TableDefinitions.DocumentProtocolTd._DOCP_STATUS, ddlStatus.SelectedValue);
                    // The row always carries the registration date, the user, the chosen status
                    // and FL_UPDONLYSTATUS 0.
                    lRow.Add(TableDefinitions.DocumentProtocolTd._FL_UPDONLYSTATUS, 0);

                    var field = hidListStatusAssigned.Value;
                                        
                    string[] status;

                    // Example: "T;A;" splits into "T", "A" and "", and the empty entry is skipped.
                    // That gives two child rows, each with the selected protocol type, the current
                    // time and user, the card status code and active status.
                    status = field.Split(';');

                    foreach (string card in status)
                    {
                        if (!string.IsNullOrEmpty(card))
                        {
                            lFilters = new DataFieldCollection();
                            lFilters.Add(TableDefinitions.DocumentProtocolTypeStatusTd._DOCPT_ID, ddlProtocolType.SelectedValue);
                            lFilters.Add(TableDefinitions.DocumentProtocolTypeStatusTd._DOCPTS_REGDATE, System.DateTime.Now);
                            lFilters.Add(TableDefinitions.DocumentProtocolTypeStatusTd._DOCPTS_REGUSER, SessionUser.TruncName);
                            lFilters.Add(TableDefinitions.DocumentProtocolTypeStatusTd._DOCPTS_CARDSTATUS, card);
                            lFilters.Add(TableDefinitions.DocumentProtocolTypeStatusTd._DOCPTS_STATUS, RegStatus.Active.ToString());
                            lStructList.Add(lFilters);
                        }
                    }

                    // Sends the record row and the child status rows together in one call.
                    lOperationResult = CYREVIA.Mercury.DataObjects.DocumentProtocol.Save(LocalInstance.ConnectionInfo,
                                                                                lRow, lStructList);

                    if (lOperationResult.IsValid)
                    {
                        MasterPage.JavaScriptAlert(lOperationResult.GetOperationMessages(), BaseMaster.JavaScriptAlertType.Success);

                        if (lIsUpdate)
                        {                            
                            Response.Redirect(this.MasterPage.BaseURL + "Seltefen/Admin/ProtocolDocument/ProtocolDocumentList.aspx");
                        }
                        else
                        {
                            // On insert the new record id is read from the first child result. It
                            // is stored in the hidden field so the next save becomes an update.
                            hidRowEditId.Value = lOperationResult.ChildOperationResults[0].ReturnObject.ToString();
                            gRowEditId = Convert.ToInt32(hidRowEditId.Value);

                            PrepareToUpdate(true);
                        }
                    }
                    else
                    {
                        MasterPage.JavaScriptAlert(lOperationResult.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
                    }
                }
                else
                {
                    MasterPage.JavaScriptAlert(lOperationResult.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
                }
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }
        #endregion
        #region Event Handlers

        /// <summary>
        /// Runs on every request, postbacks included, before the button click handlers, so the
        /// protocol type list is rebuilt and its selection restored before Interface_SaveRegister
        /// reads it.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }

        protected void btnInsert_Click(object sender, EventArgs e)
        {
            Interface_SaveRegister();
        }

        #endregion

        /// <summary>
        /// Returns to the list page without saving.
        /// </summary>
        protected void btnBack_Click(object sender, EventArgs e)
        {
            Response.Redirect(this.MasterPage.BaseURL + "Seltefen/Admin/ProtocolDocument/ProtocolDocumentList.aspx");
        }
    }
}
