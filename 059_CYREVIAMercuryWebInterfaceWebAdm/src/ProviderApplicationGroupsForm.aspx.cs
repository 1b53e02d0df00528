/*
 * Runs the page for creating or editing one provider application group and managing the
 * applications linked to it, each with a priority order. Page_Load fills the combos and then reads
 * the query string to pick insert or edit mode. The group id travels between postbacks in
 * hidRowEditId, where "0" means the group is not saved yet. The linked-application table, the
 * update-mode flag and the selected link id are kept in Session and restored on each postback, so
 * the grid, the validation and the save methods share them across requests. Links are never
 * deleted: excluding one saves it again with Inactive status.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using System.Data;

using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class ProviderApplicationGroupsForm : BaseSeltefenPage
    {
        #region Private Attributes

        /// <summary>
        /// Last detail list for the current group, used by the duplicate check and by AlterApp;
        /// restored from Session on postback and replaced whenever the grid is reloaded.
        /// </summary>
        private DataTable gProviderAppGroup = null;
        static int gISS_ID;
        /// <summary>
        /// True after a grid row's Alter command, so the next application save sends the existing
        /// link id and updates that link instead of inserting a new one.
        /// </summary>
        bool gIsUpdateModeApp;
        private decimal gRowEditId;
        static decimal gIssuerId;
        /// <summary>
        /// Link id (PAGAPP_ID) of the row being altered, or the id returned by the last successful
        /// application save; restored from Session on postback.
        /// </summary>
        private object gAppCod = null;


        /// <summary>
        /// Called only for a new group, where hidRowEditId is "0", so the grid is loaded with the
        /// details of group 0.
        /// </summary>
        private void PrepareToInsert()
        {
            this.btnPAG.Text = (base.GetLocalResourceObject("btnSaveGroup.Insert.Text")).ToString();
            this.txtPAG_DESC.Focus();
            this.PopulateGrid();


        }

        /// <summary>
        /// Resets the application button to its insert caption, so a pending Alter caption does not
        /// linger, and reloads the grid for the group id in hidRowEditId.
        /// </summary>
        private void PrepareToUpdate()
        {
            this.btnAPP.Text = (base.GetLocalResourceObject("btnSaveApp.Insert.Text")).ToString();
            this.btnPAG.Text = (base.GetLocalResourceObject("btnSaveGroup.Update.Text")).ToString();
            this.PopulateGrid();

        }

        /// <summary>
        /// Builds the field set for one group-to-application link and saves it. The link id is
        /// added only while Alter mode is set, which makes the save an update. The issuer id is
        /// read from the GENERAL/ISS_ID system parameter on every call.
        /// </summary>
        private void Interface_SaveRegisterApp()
        {
            if (ValidaInsertApp())
            {
                Boolean appLoaded = false;
                OperationResult operation;
                DataFieldCollection dataFieldCollection = new DataFieldCollection();
                if ((gAppCod != null) && (gIsUpdateModeApp == true))
                {
                    // Update mode is cleared before the save is sent, so a failed update still
                    // drops back to insert mode on the next click.
                    gIsUpdateModeApp = false;
                    Session["gIsUpdateModeApp"] = false;
                    dataFieldCollection.Add(TableDefinitions.ProviderApplicationGroupXAppsTd._PAGAPP_ID, gAppCod);
                }
                // The parent group id comes from the hidden field, so a group must be saved first;
                // the application panel is hidden until then.
                dataFieldCollection.Add(TableDefinitions.ProviderApplicationGroupXAppsTd._PAG_ID, this.hidRowEditId.Value);
                dataFieldCollection.Add(TableDefinitions.ProviderApplicationGroupXAppsTd._ISS_ID,
                Select.SystemParameter("GENERAL", "ISS_ID", LocalInstance.ConnectionInfo).ReturnObject.DBToDecimal());

                // The combo's placeholder item has an empty value, so APP_ID is left out when
                // nothing is chosen.
                if (!string.IsNullOrEmpty(this.ddlAPP_DESCSHORT.SelectedValue))
                    dataFieldCollection.Add(TableDefinitions.ProviderApplicationGroupXAppsTd._APP_ID, this.ddlAPP_DESCSHORT.SelectedValue);


                if (!string.IsNullOrEmpty(this.txtPAGAPP_PRIORITYORDER.Text))
                    dataFieldCollection.Add(TableDefinitions.ProviderApplicationGroupXAppsTd._PAGAPP_PRIORITYORDER, this.txtPAGAPP_PRIORITYORDER.Text);

                dataFieldCollection.Add(TableDefinitions.ProviderApplicationGroupXAppsTd._PAGAPP_STATUS, RegStatus.Active);
                dataFieldCollection.Add(TableDefinitions.ProviderApplicationGroupXAppsTd._PAGAPP_REGDATE, DateTime.Now);
                dataFieldCollection.Add(TableDefinitions.ProviderApplicationGroupXAppsTd._PAGAPP_REGUSER, this.SessionUser.TruncName);

                operation = WebAdminExternalInterfaces.ProviderApplicationGroup.SaveApp(LocalInstance.ConnectionInfo, dataFieldCollection);

                if (operation.IsValid)
                {
                    // On success the inputs return to insert state, with the placeholder selected
                    // and the priority cleared.
                    this.ddlAPP_DESCSHORT.SelectedIndex = 0;
                    this.txtPAGAPP_PRIORITYORDER.Text = string.Empty;
                    this.btnAPP.Text = (base.GetLocalResourceObject("btnSaveApp.Insert.Text")).ToString();
                    ((BaseMaster)base.MasterPage).JavaScriptAlert(operation.GetOperationMessages(), BaseMaster.MessageType.None);
                    this.pnlInsertApp.Visible = true;
                    if (appLoaded == false)
                    {
                        // The save result wraps a second OperationResult whose ReturnObject holds
                        // the link id; it is stored in Session so later postbacks see it.
                        gAppCod = ((OperationResult)operation.ReturnObject).ReturnObject;
                        Session["gAppCod"] = gAppCod;
                    }
                    return;
                }

                ((BaseMaster)base.MasterPage).JavaScriptAlert(operation.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Saves the group header. PAG_ID is added only when hidRowEditId is not "0", so "0"
        /// inserts a new group and any other value updates that group.
        /// </summary>
        private void Interface_SaveRegisterGroup()
        {

            OperationResult operation;
            DataFieldCollection group = new DataFieldCollection();

            if (!string.IsNullOrEmpty(this.txtPAG_DESC.Text))
                group.Add(TableDefinitions.ProviderApplicationGroupTd._PAG_DESC, this.txtPAG_DESC.Text);

            group.Add(TableDefinitions.ProviderApplicationGroupTd._PAG_REGUSER, this.SessionUser.TruncName);


            if (hidRowEditId.Value != "0")
                group.Add(TableDefinitions.ProviderApplicationGroupTd._PAG_ID, this.hidRowEditId.Value);

            group.Add(TableDefinitions.ProviderApplicationGroupTd._PAG_STATUS, this.ddlStatus.SelectedValue);


            operation = WebAdminExternalInterfaces.ProviderApplicationGroup.SaveGroup(LocalInstance.ConnectionInfo, group);

            if (operation.IsValid)
            {
                ((BaseMaster)base.MasterPage).JavaScriptAlert(operation.GetOperationMessages(), BaseMaster.MessageType.None);
                // After a first insert, the new id from the nested OperationResult replaces "0".
                // The application panel is then shown, and PrepareToUpdate reloads the grid for
                // the new group.
                if (hidRowEditId.Value == "0")
                {
                    this.hidRowEditId.Value = ((OperationResult)operation.ReturnObject).ReturnObject.ToString();
                    this.pnlInsertApp.Visible = true;
                }
                PrepareToUpdate();
                return;
            }
            ((BaseMaster)base.MasterPage).JavaScriptAlert(operation.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
        }

        /// <summary>
        /// Rejects an application that already appears in the cached detail table, or a priority
        /// already used by another row. The loop stops at the first match, so only one alert is
        /// shown. With no cached table, the check passes.
        /// </summary>
        private bool ValidaInsertApp()
        {
            bool retValidation = true;

            if (gProviderAppGroup != null)
            {
                foreach (DataRow row in gProviderAppGroup.Rows)
                {
                    if (row["APP_ID"].ToString() == ddlAPP_DESCSHORT.SelectedValue)
                    {
                        retValidation = false;
                        ((BaseMaster)base.MasterPage).JavaScriptAlert((base.GetLocalResourceObject("APP_EXISTS")).ToString(),
                            BaseMaster.MessageType.None);

                        break;
                    }
                    else if (row["PAGAPP_PRIORITYORDER"].ToString() == txtPAGAPP_PRIORITYORDER.Text)
                    {
                        retValidation = false;
                        ((BaseMaster)base.MasterPage).JavaScriptAlert((base.GetLocalResourceObject("PRIORITY_EXISTS")).ToString(),
                          BaseMaster.MessageType.None);
                        break;
                    }
                    else
                    {
                        retValidation = true;
                    }
                }
            }

            return retValidation;
        }

        /// <summary>
        /// Loads the linked applications of the group in hidRowEditId, binds them to the grid and
        /// caches the table in the field and in Session for the duplicate check. A non-numeric
        /// hidden value makes Convert.ToInt32 throw FormatException.
        /// </summary>
        private void PopulateGrid()
        {
            OperationResult operation = WebAdminExternalInterfaces.ProviderApplicationGroup.
                ListDetails(LocalInstance.ConnectionInfo, Convert.ToInt32(this.hidRowEditId.Value));

            if (operation.IsValid)
            {
                gProviderAppGroup = (DataTable)operation.ReturnObject;
                Session["gProviderAppGroup"] = gProviderAppGroup;
                this.grdProviderAppGroup.DataSource = gProviderAppGroup;
                this.grdProviderAppGroup.DataBind();
            }
            else
                ((BaseMaster)base.MasterPage).JavaScriptAlert(operation.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
        }

        /// <summary>
        /// Fills the application combo from the database below a placeholder item with an empty
        /// value. AppendDataBoundItems keeps that placeholder when DataBind adds the data rows.
        /// </summary>
        private void LoadComboApplication()
        {
            OperationResult operation = new OperationResult();

            operation = WebAdminExternalInterfaces.ProviderApplicationGroup.ListApplication(LocalInstance.ConnectionInfo);

            if (operation.IsValid)
            {
                this.ddlAPP_DESCSHORT.Items.Clear();
                this.ddlAPP_DESCSHORT.Items.Add(new ListItem((base.GetLocalResourceObject("SelectItemDropDownList")).ToString(),
                    string.Empty));
                this.ddlAPP_DESCSHORT.AppendDataBoundItems = true;
                this.ddlAPP_DESCSHORT.DataTextField = TableDefinitions.ApplicationTd._APP_DESCSHORT.Name;
                this.ddlAPP_DESCSHORT.DataValueField = TableDefinitions.ApplicationTd._APP_ID.Name;
                this.ddlAPP_DESCSHORT.DataSource = (DataTable)operation.ReturnObject;
                this.ddlAPP_DESCSHORT.DataBind();
            }
            else
                ((BaseMaster)base.MasterPage).JavaScriptAlert(operation.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
        }

        /// <summary>
        /// The item values are the RegStatus strings that SaveGroup receives and that LoadEditMode
        /// selects from the query string.
        /// </summary>
        private void LoadComboStatus()
        {
            this.ddlStatus.Items.Clear();
            this.ddlStatus.Items.Add(new ListItem((base.GetLocalResourceObject("status_A")).ToString(), RegStatus.Active.ToString()));
            this.ddlStatus.Items.Add(new ListItem((base.GetLocalResourceObject("status_I")).ToString(), RegStatus.Inactive.ToString()));
        }

        /// <summary>
        /// A missing or empty RowEditId means insert mode. Otherwise RowDesc and RowStatus must
        /// also be present, because ToString on a missing query value throws
        /// NullReferenceException, and RowStatus must match one of the values added by
        /// LoadComboStatus.
        /// </summary>
        private void LoadEditMode()
        {
            if (Request.QueryString["RowEditId"] == null || string.IsNullOrEmpty(Request.QueryString["RowEditId"].ToString()))
            {
                this.hidRowEditId.Value = (new decimal(0)).ToString();
                this.PrepareToInsert();
            }
            else
            {
                this.hidRowEditId.Value = Request.QueryString["RowEditId"].ToString();

                this.txtPAG_DESC.Text = Request.QueryString["RowDesc"].ToString();
                ddlStatus.SelectedValue = Request.QueryString["RowStatus"].ToString();
                this.pnlInsertApp.Visible = true;
                PrepareToUpdate();
            }
        }

        /// <summary>
        /// Rebuilds the cached detail table without the rows for the given APP_ID. Then the
        /// application being altered is not reported by ValidaInsertApp as a duplicate of itself
        /// when it is saved again. Only the four copied columns survive, all as strings.
        /// </summary>
        private void AlterApp(string pAppCod)
        {
            DataTable dtRemoveApp = new DataTable();

            dtRemoveApp.Columns.Add("APP_DESCSHORT");
            dtRemoveApp.Columns.Add("PAGAPP_PRIORITYORDER");
            dtRemoveApp.Columns.Add("APP_ID");
            dtRemoveApp.Columns.Add("PAGAPP_ID");

            foreach (DataRow row in gProviderAppGroup.Rows)
            {
                if (pAppCod != row["APP_ID"].ToString())
                {
                    dtRemoveApp.Rows.Add(row["APP_DESCSHORT"].ToString(),
                        row["PAGAPP_PRIORITYORDER"].ToString(),
                        row["APP_ID"].ToString(),
                        row["PAGAPP_ID"].ToString());

                }
            }
            gProviderAppGroup = dtRemoveApp;
            Session["gProviderAppGroup"] = gProviderAppGroup;
        }

        /// <summary>
        /// Checks that the priority text parses as Int32. Convert.ToInt32 throws on an empty
        /// string, on text such as "1a" and on values beyond the Int32 range, so each of these
        /// clears the box and shows an error; "12" passes.
        /// </summary>
        private bool ValidateNumber(string pNumber)
        {
            bool retValidation = true;

            try
            {
                Convert.ToInt32(pNumber);
            }
            catch (Exception)
            {
                txtPAGAPP_PRIORITYORDER.Text = string.Empty;
                ((BaseMaster)base.MasterPage).JavaScriptAlert((base.GetLocalResourceObject("Required_PAGAPP_PRIORITYORDER_VALIDATE")).ToString(), BaseMaster.JavaScriptAlertType.Error);
                retValidation = false;
            }


            return retValidation;
        }

        #endregion


        #region Methods

        #endregion

        #region Page Events

        /// <summary>
        /// Grid and masked-input flags are set before LoadHeader, which runs on every request.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            HasGrid = true;
            HasMaskedInput = true;
            base.LoadHeader();

            if (!Page.IsPostBack)
            {
                // The combos are filled before LoadEditMode, which selects a status value that
                // must already exist in ddlStatus.
                Session["gIsUpdateModeApp"] = false;
                LoadComboApplication();
                LoadComboStatus();
                LoadEditMode();


            }
            else
            {
                // Fields do not survive between requests, so each postback restores the shared
                // state from Session before any click handler runs.
                gProviderAppGroup = Session["gProviderAppGroup"] as DataTable;
                gIsUpdateModeApp = Session["gIsUpdateModeApp"] is bool && (bool)Session["gIsUpdateModeApp"];
                gAppCod = Session["gAppCod"];
            }
        }

        #endregion

        #region Events

        protected void btnPAG_Click(object sender, EventArgs e)
        {
            Interface_SaveRegisterGroup();
        }

        /// <summary>
        /// The grid is reloaded after any save attempt that passed the number check, whether or not
        /// the save succeeded.
        /// </summary>
        protected void btnAPP_Click(object sender, EventArgs e)
        {

            if (ValidateNumber(txtPAGAPP_PRIORITYORDER.Text))
            {
                Interface_SaveRegisterApp();
                PopulateGrid();
            }
        }

        /// <summary>
        /// CommandArgument holds the grid row index. The priority is read from the text of the
        /// row's second cell, and the ids from the row's hidden fields.
        /// </summary>
        protected void grdProviderAppGroup_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            GridViewRow row = grdProviderAppGroup.Rows[Convert.ToInt32(e.CommandArgument)];

            switch (e.CommandName)
            {
                // Puts the row into the input controls for editing. It also stores the link id for
                // the update and removes the row's application from the cached table so the
                // duplicate check does not match it.
                case "Alter":

                    btnAPP.Text = base.GetLocalResourceObject("btnSaveApp.Update.Text").ToString();
                    gIsUpdateModeApp = true;
                    Session["gIsUpdateModeApp"] = true;

                    HiddenField hidRowPagAppId = (HiddenField)row.FindControl("hidRowPagAppId");
                    HiddenField hidRowAppId = (HiddenField)row.FindControl("hidRowAppId");

                    gAppCod = hidRowPagAppId.Value;
                    Session["gAppCod"] = gAppCod;

                    ddlAPP_DESCSHORT.SelectedValue = hidRowAppId.Value;
                    txtPAGAPP_PRIORITYORDER.Text = grdProviderAppGroup.Rows[Convert.ToInt16(e.CommandArgument)].Cells[1].Text;

                    AlterApp(hidRowAppId.Value.ToString());

                    break;

                // Soft delete: the link is saved again through SaveApp with all its key fields and
                // Inactive status, then the grid is reloaded.
                case "Exclude":

                    OperationResult operation = new OperationResult();
                    DataFieldCollection dataFieldCollection = new DataFieldCollection();

                    hidRowPagAppId = (HiddenField)row.FindControl("hidRowPagAppId");
                    hidRowAppId = (HiddenField)row.FindControl("hidRowAppId");


                    //Atualiza o registro
                    dataFieldCollection.Add(TableDefinitions.ProviderApplicationGroupXAppsTd._PAGAPP_STATUS, RegStatus.Inactive);
                    dataFieldCollection.Add(TableDefinitions.ProviderApplicationGroupXAppsTd._PAGAPP_REGDATE, DateTime.Now);
                    dataFieldCollection.Add(TableDefinitions.ProviderApplicationGroupXAppsTd._PAGAPP_REGUSER, this.SessionUser.TruncName);
                    dataFieldCollection.Add(TableDefinitions.ProviderApplicationGroupXAppsTd._PAGAPP_ID, hidRowPagAppId.Value);
                    dataFieldCollection.Add(TableDefinitions.ProviderApplicationGroupXAppsTd._PAG_ID, this.hidRowEditId.Value);
                    dataFieldCollection.Add(TableDefinitions.ProviderApplicationGroupXAppsTd._APP_ID, hidRowAppId.Value);
                    dataFieldCollection.Add(TableDefinitions.ProviderApplicationGroupXAppsTd._ISS_ID,
                        Select.SystemParameter("GENERAL", "ISS_ID", LocalInstance.ConnectionInfo).ReturnObject.DBToDecimal());

                    dataFieldCollection.Add(TableDefinitions.ProviderApplicationGroupXAppsTd._PAGAPP_PRIORITYORDER,
                        grdProviderAppGroup.Rows[Convert.ToInt16(e.CommandArgument)].Cells[1].Text);

                    operation = WebAdminExternalInterfaces.ProviderApplicationGroup.SaveApp(LocalInstance.ConnectionInfo, dataFieldCollection);

                    if (operation.IsValid)
                    {

                        ((BaseMaster)base.MasterPage).JavaScriptAlert(base.GetLocalResourceObject("INACTIVE_SUCCESFULLY").ToString(),
                          BaseMaster.MessageType.None);
                        PopulateGrid();
                    }
                    else
                        ((BaseMaster)base.MasterPage).JavaScriptAlert(operation.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);


                    break;

                default:
                    break;
            }


        }

        /// <summary>
        /// A confirm dialog is attached to each row's delete button; when the user cancels, the
        /// handler returns false and the Exclude postback does not happen.
        /// </summary>
        protected void grdProviderAppGroup_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                DataRowView rowView = (DataRowView)e.Row.DataItem;

                ImageButton btnDelete = (ImageButton)e.Row.FindControl("btnDelete");

                btnDelete.Attributes.Add("style", "width:auto;height:auto;text-align:center;float:none;");
                btnDelete.Attributes.Add("onclick",
                    "return window.confirm('" + (base.GetLocalResourceObject("InactivateConfirmation")).ToString() + "');");

            }
        }

        /// <summary>
        /// Returns to the group list page under the master page's base URL.
        /// </summary>
        protected void btnBack_Click(object sender, EventArgs e)
        {
            string redirect = ((BaseMaster)base.MasterPage).BaseURL + "Seltefen/Admin/ProviderApplicationGroups/ProviderApplicationGroupsList.aspx";
            Response.Redirect(redirect);
        }
        #endregion
    }
}
