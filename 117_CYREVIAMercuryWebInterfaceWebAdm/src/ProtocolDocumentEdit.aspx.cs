/*
 * An ASP.NET Web Forms page that creates or edits one protocol document record. The record holds a
 * card design, a protocol type, a status, an optional .rpt file, and a set of card statuses
 * assigned to the protocol type. Page_Load rebuilds the protocol-type list on every request. On
 * the first request only, it also fills the other lists and picks insert or update mode from the
 * RowEditId query string. Between requests the record id lives in hidRowEditId ("0" means insert),
 * and the assigned statuses live in hidListStatusAssigned as a semicolon-separated string. Saving
 * sends the record and one child row per assigned status to DocumentProtocol.Save, then either
 * redirects to the list (update) or stays on the page in update mode (insert).
 */
#region Using Directives
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.Profile;
using System.IO;

using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.WebSales;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
#endregion

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class ProtocolDocumentEdit : BaseSeltefenPage, System.Web.SessionState.IRequiresSessionState
    {
        /// <summary>
        /// Record id for the current request only; it is not kept between postbacks. LoadEditMode
        /// sets it from the query string and Interface_SaveRegister sets it after an insert, and
        /// PrepareToUpdate reads it. hidRowEditId is what carries the id across requests.
        /// </summary>
        private int gRowEditId;

        /// <summary>
        /// Casts the context profile to DefaultProfile; any other profile type makes this property
        /// throw an InvalidCastException.
        /// </summary>
        protected new DefaultProfile Profile { get { return ((DefaultProfile)Context.Profile); } }
        protected new System.Web.HttpApplication ApplicationInstance { get { return Context.ApplicationInstance; } }

        /// <summary>
        /// Builds the page for every request, and any exception is shown to the user as a
        /// JavaScript alert. The protocol-type list is rebuilt outside the IsPostBack check:
        /// ASP.NET does not keep ListItem attributes in view state, so rebuilding is what keeps
        /// each item's Status attribute in the rendered list.
        /// </summary>
        private void Interface_LoadPage()
        {
            try
            {
                base.LoadHeader();

                LoadProtocolTypeCombo();

                // On postbacks these lists keep their items through view state, so they are filled
                // only on the first request.
                if (!Page.IsPostBack)
                {
                    LoadCardDesignCombo();                    
                    LoadComboStatus();
                    LoadListStatusNotAssigned();
                    LoadEditMode();
                }

                // Runs after LoadEditMode so that, on the first request, hidRowEditId has already
                // been set.
                SetPageH3();
            }
            catch (Exception ex)
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message, BaseMaster.MessageType.JavaScriptAlert);
            }
        }

        private void SetPageH3()
        {
			// A hidden id of "0" gives the insert heading; any other value gives the update
			// heading.
			if (hidRowEditId.Value.ToString().Trim() == "0")
                ((BaseMaster)this.MasterPage).PageH3 = GetLocalResourceObject("PageH3Ins").ToString();
			else
                ((BaseMaster)this.MasterPage).PageH3 = GetLocalResourceObject("PageH3Up").ToString();
        }

        /// <summary>
        /// Lists only active card designs. AppendDataBoundItems is true, so DataBind appends to the
        /// localized prompt item instead of replacing it. The prompt's empty value is what tells
        /// Interface_SaveRegister to leave _CD_ID out.
        /// </summary>
        private void LoadCardDesignCombo()
        {
            OperationResult oResult = new OperationResult();
            DataFieldCollection oDataFields = new DataFieldCollection();

            try
            {
                oDataFields.Add(TableDefinitions.CardDesignTd._CD_STATUS, RegStatus.Active.ToString());
                oResult = CardDesign.List(oDataFields, LocalInstance.ConnectionInfo);

                if (oResult.IsValid)
                {
                    ddlCardDesign.Items.Clear();
                    ddlCardDesign.AppendDataBoundItems = true;
                    ddlCardDesign.DataTextField = TableDefinitions.CardDesignTd._CD_DESC.Name;
                    ddlCardDesign.DataValueField = TableDefinitions.CardDesignTd._CD_ID.Name;
                    ddlCardDesign.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(),string.Empty));
                    ddlCardDesign.DataSource = (DataTable)oResult.ReturnObject;
                    ddlCardDesign.DataBind();
                }
                else
                {
                    ((BaseMaster)this.MasterPage).JavaScriptAlert(oResult.GetErrorMessages(), BaseMaster.MessageType.JavaScriptAlert);
                }
            }
            catch(Exception ex)
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message, BaseMaster.MessageType.JavaScriptAlert);
            }
        }

        /// <summary>
        /// Fills the protocol-type list with active types and stores each type's active-status
        /// string in a "Status" attribute on its item. A type whose status query is not valid is
        /// left out of the list. On a postback the posted choice is already in SelectedValue, so it
        /// is saved first, because Items.Clear drops the selection.
        /// </summary>
        private void LoadProtocolTypeCombo()
        {
            OperationResult oResult = new OperationResult();
            DataFieldCollection oDataFields = new DataFieldCollection();
            DataTable oDataTable = null;
            ListItem oItem = null;
            string LastValueSelected = string.Empty;

            try
            {
                LastValueSelected = ddlProtocolType.SelectedValue;

                oDataFields.Add(TableDefinitions.DocumentProtocolTypeTd._DOCPT_STATUS, RegStatus.Active.ToString());
                oResult = DocumentProtocolType.List(oDataFields, LocalInstance.ConnectionInfo);

                if (oResult.IsValid)
                {
                    oDataTable = (DataTable)oResult.ReturnObject;

                    ddlProtocolType.Items.Clear();
                    ddlProtocolType.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), string.Empty));

                    foreach (DataRow oDataTableRow in oDataTable.Rows)
                    {
                        oItem = new ListItem();

                        oItem.Text = oDataTableRow[TableDefinitions.DocumentProtocolTypeTd._DOCPT_DESC.Name].ToString();
                        oItem.Value = oDataTableRow[TableDefinitions.DocumentProtocolTypeTd._DOCPT_ID.Name].ToString();

                        // The same collection that filtered the type list is reused for each
                        // per-type status query. Clearing it first keeps the filters of earlier
                        // rows out of the query.
                        oDataFields.Clear();
                        oDataFields.Add(TableDefinitions.DocumentProtocolTypeStatusTd._DOCPT_ID, oItem.Value);
                        oDataFields.Add(TableDefinitions.DocumentProtocolTypeStatusTd._DOCPTS_STATUS, RegStatus.Active.ToString());

                        oResult = DocumentProtocolTypeStatus.GetStringListStatus(LocalInstance.ConnectionInfo, oDataFields);

                        if (oResult.IsValid)
                        {
                            oItem.Attributes.Add("Status", oResult.ReturnObject.ToString());
                            ddlProtocolType.Items.Add(oItem);
                        }
                    }

                    // If the saved value is no longer in the rebuilt list, the SelectedValue
                    // setter throws ArgumentOutOfRangeException, and the catch below shows it as
                    // an alert.
                    if (!string.IsNullOrEmpty(LastValueSelected))
                        ddlProtocolType.SelectedValue = LastValueSelected;
                }
                else
                {
                    ((BaseMaster)this.MasterPage).JavaScriptAlert(oResult.GetErrorMessages(), BaseMaster.MessageType.JavaScriptAlert);
                }
            }
            catch (Exception ex)
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message, BaseMaster.MessageType.JavaScriptAlert);
            }
        }

        /// <summary>
        /// Status choices for the record itself: code "A" or "I", each with localized text.
        /// </summary>
        private void LoadComboStatus()
        {
            DataFieldCollection oDataFields = new DataFieldCollection();

            try
            {
                ddlStatus.Items.Clear();
                ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("status_A").ToString(), "A"));
                ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("status_I").ToString(), "I"));
            }
            catch (Exception ex)
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message, BaseMaster.MessageType.JavaScriptAlert);
            }
        }

        /// <summary>
        /// Lists the four card statuses, each with a one-letter code (T, A, H, I) and localized
        /// text.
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
                ((BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message, BaseMaster.MessageType.JavaScriptAlert);
            }
        }

        /// <summary>
        /// Handles a change of protocol type by reloading that type's assigned statuses into
        /// hidListStatusAssigned. When the prompt item is selected, an empty id is passed.
        /// </summary>
        protected void ddlProtocolType_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                #region [Load Status assigned]
                LoadListSelectedTypeStatus(ddlProtocolType.SelectedValue);
                #endregion
            }
            catch (Exception ex)
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message, BaseMaster.MessageType.JavaScriptAlert);
            }
        }

        /// <summary>
        /// Stores the active card statuses of a protocol type, as text, in hidListStatusAssigned.
        /// Interface_SaveRegister later splits that text on ';'. If the result is not valid, the
        /// hidden field keeps its old value and an alert is shown.
        /// </summary>
        private void LoadListSelectedTypeStatus(String pDOCPT_ID)
        {
            DataFieldCollection oDataFields = new DataFieldCollection();
            OperationResult oResult = new OperationResult();

            try
            {
                oDataFields.Add(TableDefinitions.DocumentProtocolTypeStatusTd._DOCPT_ID, pDOCPT_ID);
                oDataFields.Add(TableDefinitions.DocumentProtocolTypeStatusTd._DOCPTS_STATUS, RegStatus.Active.ToString());
                oResult = DocumentProtocolTypeStatus.GetStringListStatus(LocalInstance.ConnectionInfo, oDataFields);

                if (oResult.IsValid)
                    hidListStatusAssigned.Value = oResult.ReturnObject.ToString();
                else
                    ((BaseMaster)this.MasterPage).JavaScriptAlert(oResult.GetErrorMessages(), BaseMaster.MessageType.JavaScriptAlert);
            }
            catch (Exception ex)
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message, BaseMaster.MessageType.JavaScriptAlert);
            }
        }

        /// <summary>
        /// A missing or empty RowEditId means insert mode, with a hidden id of "0". Otherwise the
        /// value is converted with Convert.ToInt32; for example, ?RowEditId=15 sets gRowEditId to
        /// 15 and the hidden id to "15", then loads row 15. A non-numeric value throws a
        /// FormatException, which Interface_LoadPage catches and shows as an alert.
        /// </summary>
        private void LoadEditMode()
        {
            Boolean Edition = false;

            if (Request.QueryString["RowEditId"] == null || string.IsNullOrEmpty(Request.QueryString["RowEditId"].ToString()))
            {
                Edition = false;
                hidRowEditId.Value = (0).ToString();
            }
            else
            {
                this.divDownload.Visible = false;
                Edition = true;

                gRowEditId = Convert.ToInt32(Request.QueryString["RowEditId"]);
                hidRowEditId.Value = gRowEditId.ToString();
            }

            if (Edition) PrepareToUpdate(false);
            else PrepareToInsert();
        }

        /// <summary>
        /// Sets up the form for a new record: it hides the download area and gives the save button
        /// its insert text. Setting SelectedValue to null clears a list's selection, so the
        /// card-design and protocol-type lists show their prompt items.
        /// </summary>
        private void PrepareToInsert()
        {
            try
            {
                divDownload.Visible = false;
                btnInsert.Text = GetLocalResourceObject("btnSave.Insert.Text").ToString();

                ddlCardDesign.SelectedValue = null;
                ddlProtocolType.SelectedValue = null;
                ddlStatus.SelectedValue = "-1";
                hidListStatusAssigned.Value = string.Empty;
            }
            catch(Exception ex)
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message, BaseMaster.MessageType.JavaScriptAlert);
            }
        }

        /// <summary>
        /// Switches the form to update mode. When pAfterInsert is true the database is not read,
        /// because the controls still hold the values that were just saved; only the button text
        /// and the download area change.
        /// </summary>
        private void PrepareToUpdate(bool pAfterInsert)
        {
            OperationResult oResult = new OperationResult();
            DataRow oDataRow = null;

            try
            {
                btnInsert.Text = GetLocalResourceObject("btnSave.Update.Text").ToString();
                this.divDownload.Visible = true;

                #region [Search Register]
                if (!pAfterInsert)
                {
                    // Reads the record by gRowEditId. A valid result with a null row means no
                    // record has that id, and the REGISTER_NON_EXISTS alert is shown.
                    oResult = DocumentProtocol.GetRow(LocalInstance.ConnectionInfo, gRowEditId);

                    if (oResult.IsValid)
                    {
                        oDataRow = (DataRow)oResult.ReturnObject;

                        if (oDataRow != null)
                        {
                            // These lists hold only active card designs and active protocol types,
                            // plus the "A"/"I" status codes. A stored value outside them makes the
                            // setter throw, and the catch below shows it as an alert.
                            ddlCardDesign.SelectedValue = oDataRow[TableDefinitions.DocumentProtocolTd._CD_ID.Name].ToString();
                            ddlProtocolType.SelectedValue = oDataRow[TableDefinitions.DocumentProtocolTd._DOCPT_ID.Name].ToString();
                            ddlStatus.SelectedValue = oDataRow[TableDefinitions.DocumentProtocolTd._DOCP_STATUS.Name].ToString();

                            #region [Load Status assigned]
                            LoadListSelectedTypeStatus(ddlProtocolType.SelectedValue);
                            #endregion
                        }
                        else
                        {
                            ((BaseMaster)this.MasterPage).JavaScriptAlert(GetLocalResourceObject("REGISTER_NON_EXISTS").ToString(), BaseMaster.MessageType.JavaScriptAlert);
                        }
                    }
                    else
                    {
                        ((BaseMaster)this.MasterPage).JavaScriptAlert(oResult.GetErrorMessages(), BaseMaster.MessageType.JavaScriptAlert);
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message, BaseMaster.MessageType.JavaScriptAlert);
            }
        }

        /// <summary>
        /// Saves the form. It checks the optional upload, builds the record fields and one child
        /// row per assigned status, and calls DocumentProtocol.Save. Every failure ends in an alert
        /// and saves nothing.
        /// </summary>
        private void Interface_SaveRegister()
        {
            OperationResult oResult;
            Boolean bIsEdition = false;
            DataFieldCollection oDataFields, oDataFieldsProtocolType;
            List<DataFieldCollection> oDataFieldsCollectionProtocolType = new List<DataFieldCollection>();

            oDataFields = new DataFieldCollection();
            string Extension = string.Empty;
            byte[] Archivo = null;

            try
            {
                oResult = new OperationResult();

                // The file is optional; with no upload, _DOCP_RPT is left out of the fields. The
                // extension is lowercased, so "Layout.RPT" is accepted, while "layout.pdf" adds
                // INVALID_FILE_EXTENSION and skips the save.
                if (uplRPTDocument.HasFile)
                {
                    Extension = Path.GetExtension(uplRPTDocument.FileName).ToLower();

                    if (Extension == ".rpt")
                    {
                        Archivo = this.uplRPTDocument.FileBytes;
                        oDataFields.Add(TableDefinitions.DocumentProtocolTd._DOCP_RPT, Archivo);
                    }
                    else
                    {
                        oResult.AddErrorMessage("INVALID_FILE_EXTENSION");
                    }
                }

                if (oResult.IsValid)
                {
                    #region [oDataFields]
                    // A hidden id above zero adds the id field and marks this save as an update.
                    // "0" leaves the id out, so the record is inserted.
                    if (((Decimal)hidRowEditId.Value.DBToDecimal()) > 0)
                    {
                        //agrego al datafield el valor del id para realizar el update
                        oDataFields.Add(TableDefinitions.DocumentProtocolTd._DOCP_ID, hidRowEditId.Value);
                        bIsEdition = true;
                    }

                    // Both prompt items have an empty value, so a field is added only when a real
                    // choice is selected.
                    if (!string.IsNullOrEmpty(ddlCardDesign.SelectedValue))
                        oDataFields.Add(TableDefinitions.DocumentProtocolTd._CD_ID, ddlCardDesign.SelectedValue) ;

                    if (!string.IsNullOrEmpty(ddlProtocolType.SelectedValue))
                    {
                        oDataFields.Add(TableDefinitions.DocumentProtocolTd._DOCPT_ID, ddlProtocolType.SelectedValue) ;
                    }

                    // The registration date and user are set on every save, updates included.
                    oDataFields.Add(TableDefinitions.DocumentProtocolTd._DOCP_REGDATE, DateTime.Now);
                    oDataFields.Add(TableDefinitions.DocumentProtocolTd._DOCP_REGUSER, SessionUser.TruncName);
                    oDataFields.Add(TableDefinitions.DocumentProtocolTd._DOCP_STATUS, this.ddlStatus.SelectedValue);
                    oDataFields.Add(TableDefinitions.DocumentProtocolTd._FL_UPDONLYSTATUS, 0);
                    #endregion

                    #region [Assigned status]
                    // For example, "T;A;" splits into "T", "A" and "", and the empty piece is
                    // skipped, giving two child rows. Each row gets the selected protocol type,
                    // the card status, the current user and time, and an active status. An empty
                    // hidden field gives no child rows.
                    String[] auxCollectionListStatusAssigned = this.hidListStatusAssigned.Value.Split(';');

                    foreach (String StatusDestiny in auxCollectionListStatusAssigned)
                    {
                        if (!string.IsNullOrEmpty(StatusDestiny))
                        {
                            oDataFieldsProtocolType = new DataFieldCollection();
                            oDataFieldsProtocolType.Add(TableDefinitions.DocumentProtocolTypeStatusTd._DOCPT_ID, ddlProtocolType.SelectedValue);
                            oDataFieldsProtocolType.Add(TableDefinitions.DocumentProtocolTypeStatusTd._DOCPTS_REGDATE, DateTime.Now);
                            oDataFieldsProtocolType.Add(TableDefinitions.DocumentProtocolTypeStatusTd._DOCPTS_REGUSER, SessionUser.TruncName);
                            oDataFieldsProtocolType.Add(TableDefinitions.DocumentProtocolTypeStatusTd._DOCPTS_CARDSTATUS, StatusDestiny);
                            oDataFieldsProtocolType.Add(TableDefinitions.DocumentProtocolTypeStatusTd._DOCPTS_STATUS, RegStatus.Active.ToString());

                            oDataFieldsCollectionProtocolType.Add(oDataFieldsProtocolType);
                        }
                    }
                    #endregion

                    // The record and all child rows go to the data layer in a single call.
                    oResult = DocumentProtocol.Save(LocalInstance.ConnectionInfo, oDataFields, oDataFieldsCollectionProtocolType);

                    if (oResult.IsValid)
                    {
                        ((BaseMaster)this.MasterPage).JavaScriptAlert(oResult.GetOperationMessages(), BaseMaster.JavaScriptAlertType.Information);

                        // After an update, the page returns to the protocol document list.
                        if (bIsEdition)
                        {
                            string redirectURL;
                            redirectURL = ((BaseMaster)this.MasterPage).BaseURL + "Seltefen/Admin/ProtocolDocument/ProtocolDocumentList.aspx";
                            Response.Redirect(redirectURL);                            
                        }
                        else
                        {
                            // After an insert, the new id is read from the ReturnObject of the
                            // first child operation result. Storing it in the hidden field makes
                            // the next save on this page an update, not a second insert.
                            hidRowEditId.Value = oResult.ChildOperationResults[0].ReturnObject.ToString();
                            gRowEditId = Convert.ToInt32(hidRowEditId.Value);
                            PrepareToUpdate(true);
                        }
                    }
                    else
                    {
                        ((BaseMaster)this.MasterPage).JavaScriptAlert(oResult.GetErrorMessages(), BaseMaster.MessageType.JavaScriptAlert);
                    }
                }
                else
                {
                    ((BaseMaster)this.MasterPage).JavaScriptAlert(oResult.GetErrorMessages(), BaseMaster.MessageType.JavaScriptAlert);
                }
            }
            catch (Exception ex)
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message, BaseMaster.MessageType.JavaScriptAlert);
            }
        }

        #region [Events]
        /// <summary>
        /// Every request, postback or not, goes through Interface_LoadPage.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }

        /// <summary>
        /// The save button runs both inserts and updates; Interface_SaveRegister picks between them
        /// by the hidden id.
        /// </summary>
        protected void btnInsert_Click(object sender, EventArgs e)
        {
            Interface_SaveRegister();
        }

        /// <summary>
        /// Returns to the protocol document list without saving.
        /// </summary>
        protected void btnBack_Click(object sender, EventArgs e)
        {
            string redirectURL;
            redirectURL = ((BaseMaster)this.MasterPage).BaseURL + "Seltefen/Admin/ProtocolDocument/ProtocolDocumentList.aspx";
            Response.Redirect(redirectURL);
        }
        #endregion
    }
}
