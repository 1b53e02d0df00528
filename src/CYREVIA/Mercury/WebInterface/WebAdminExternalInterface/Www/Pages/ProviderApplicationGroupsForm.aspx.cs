/*
 * Edits one provider application group and the applications attached to it, each with a priority
 * order. On the first request, Page_Load fills both lists and reads RowEditId, RowDesc and
 * RowStatus from the query string. A hidRowEditId of "0" marks a group that has not been saved
 * yet. Saving the group returns its id and shows the application panel. Adding, altering or
 * inactivating an application goes through ProviderApplicationGroup.SaveApp and rebinds the grid.
 * A page instance lives for one request only, so the cached detail table, the update-mode flag and
 * the application row id under edit are copied to Session and restored on each postback.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using System.Data;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public class ProviderApplicationGroupsForm : BaseSeltefenPage
    {
        protected HiddenField hidRowEditId;
        protected Literal lit_PAG_DESC;
        protected TextBox txtPAG_DESC;
        protected Literal Lit_PAG_STATUS;
        protected DropDownList ddlStatus;
        protected Button btnPAG;
        protected Literal lit_APP_DESCSHORT;
        protected DropDownList ddlAPP_DESCSHORT;
        protected Literal lit_PAGAPP_PRIORITYORDER;
        protected TextBox txtPAGAPP_PRIORITYORDER;
        protected Button btnAPP;
        protected GridView grdProviderAppGroup;
        protected Panel pnlInsertApp;
        protected Button btnBack;
        protected HtmlGenericControl fdsMainForm;

        #region "Declarations"
        /// <summary>
        /// Detail rows of the group as last read by PopulateGrid or as trimmed by AlterApp;
        /// ValidaInsertApp checks new entries against it, and Page_Load restores it from Session on
        /// postback.
        /// </summary>
        private DataTable gProviderAppGroup = null;
        private static int gISS_ID;
        /// <summary>
        /// True from an Alter command until the next application save; while it is set, the save
        /// sends PAGAPP_ID so the existing row is written instead of a new one.
        /// </summary>
        private bool gIsUpdateModeApp;
        /// <summary>
        /// PAGAPP_ID of the row picked by Alter, or the value returned by the last application
        /// save; mirrored in Session["gAppCod"].
        /// </summary>
        private Object gAppCod = null;
        private decimal gRowEditId;
        private static decimal gIssuerId;
        #endregion

        #region "Methods"
        /// <summary>
        /// Binds the grid with the details for id 0, the value hidRowEditId holds before the group
        /// is first saved.
        /// </summary>
        private void PrepareToInsert()
        {
            this.btnPAG.Text = GetLocalResourceObject("btnSaveGroup.Insert.Text").ToString();
            this.txtPAG_DESC.Focus();

            PopulateGrid();
        }

        /// <summary>
        /// Switches the captions to update mode and rebinds the grid for the current hidRowEditId;
        /// it also runs after each successful group save.
        /// </summary>
        private void PrepareToUpdate()
        {
            this.btnAPP.Text = GetLocalResourceObject("btnSaveApp.Insert.Text").ToString();
            this.btnPAG.Text = GetLocalResourceObject("btnSaveGroup.Update.Text").ToString();
           
            PopulateGrid();
        }

        /// <summary>
        /// Builds and saves one group-application row, stopping early on a duplicate application or
        /// priority. The group id comes from hidRowEditId and the issuer id from the GENERAL/ISS_ID
        /// system parameter. The row is written as Active with the current user and time.
        /// </summary>
        private void Interface_SaveRegisterApp()
        {
            OperationResult olrResult;
            
            if (!ValidaInsertApp())
                return;

            Boolean isSuccessfull = false;
            DataFieldCollection dicFieldCollection = new DataFieldCollection();

            // Only a preceding Alter supplies a row id. The flag is cleared in memory and in
            // Session before the save, so the next click after a failed save sends no PAGAPP_ID.
            if (gAppCod != null && gIsUpdateModeApp)
            {
                gIsUpdateModeApp = !gIsUpdateModeApp;
                Session["gIsUpdateModeApp"] = false;

                dicFieldCollection.Add(ProviderApplicationGroupXAppsTd._PAGAPP_ID, gAppCod);
            }

            dicFieldCollection.Add(ProviderApplicationGroupXAppsTd._PAG_ID, this.hidRowEditId.Value);
            dicFieldCollection.Add(ProviderApplicationGroupXAppsTd._ISS_ID, Select.SystemParameter("GENERAL", "ISS_ID", LocalInstance.ConnectionInfo).ReturnObject.DBToDecimal());
            // An empty value is the placeholder item from LoadComboApplication, and in that case
            // APP_ID is left out.
            if (!string.IsNullOrEmpty(this.ddlAPP_DESCSHORT.SelectedValue))
                dicFieldCollection.Add(ProviderApplicationGroupXAppsTd._APP_ID, this.ddlAPP_DESCSHORT.SelectedValue);
            if (!string.IsNullOrEmpty(this.txtPAGAPP_PRIORITYORDER.Text))
                dicFieldCollection.Add(ProviderApplicationGroupXAppsTd._PAGAPP_PRIORITYORDER, this.txtPAGAPP_PRIORITYORDER.Text);
            dicFieldCollection.Add(ProviderApplicationGroupXAppsTd._PAGAPP_STATUS, RegStatus.Active);
            dicFieldCollection.Add(ProviderApplicationGroupXAppsTd._PAGAPP_REGDATE, DateTime.Now);
            dicFieldCollection.Add(ProviderApplicationGroupXAppsTd._PAGAPP_REGUSER, this.SessionUser.TruncName);

            olrResult = ProviderApplicationGroup.SaveApp(LocalInstance.ConnectionInfo, dicFieldCollection);
            // On success the entry fields go back to the placeholder and an empty priority, ready
            // for the next application.
            if (olrResult.IsValid)
            {
                this.ddlAPP_DESCSHORT.SelectedIndex = 0;
                this.txtPAGAPP_PRIORITYORDER.Text = string.Empty;
                this.btnAPP.Text = GetLocalResourceObject("btnSaveApp.Insert.Text").ToString();

                this.MasterPage.JavaScriptAlert(olrResult.GetOperationMessages(), BaseMaster.JavaScriptAlertType.Success);

                this.pnlInsertApp.Visible = true;
                if (!isSuccessfull)
                {
                    // The value is nested: ReturnObject is itself an OperationResult, and its own
                    // ReturnObject becomes gAppCod.
                    gAppCod = ((OperationResult)olrResult.ReturnObject).ReturnObject;
                    Session["gAppCod"] = gAppCod;
                }
            }
            else
                this.MasterPage.JavaScriptAlert(olrResult.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
         
        }

        /// <summary>
        /// Inserts or updates the group header. PAG_ID is sent only when hidRowEditId is not "0",
        /// so a new group goes out without an id; an empty description is left out rather than sent
        /// as empty text.
        /// </summary>
        private void Interface_SaveRegisterGroup()
        {
            OperationResult olrResult;
            Boolean isSuccessfull = false;

            DataFieldCollection dicFieldCollection = new DataFieldCollection();

            if (!string.IsNullOrEmpty(this.txtPAG_DESC.Text))
                dicFieldCollection.Add(ProviderApplicationGroupTd._PAG_DESC, this.txtPAG_DESC.Text);
            dicFieldCollection.Add(ProviderApplicationGroupTd._PAG_REGUSER, this.SessionUser.TruncName);
            if (this.hidRowEditId.Value != "0")
                dicFieldCollection.Add(ProviderApplicationGroupTd._PAG_ID, this.hidRowEditId.Value);
            dicFieldCollection.Add(ProviderApplicationGroupTd._PAG_STATUS, this.ddlStatus.SelectedValue);

            olrResult = ProviderApplicationGroup.SaveGroup(LocalInstance.ConnectionInfo, dicFieldCollection);
            if (olrResult.IsValid)
            {
                this.MasterPage.JavaScriptAlert(olrResult.GetOperationMessages(), BaseMaster.JavaScriptAlertType.Success);

                // On the first save of a new group, the returned id (nested in ReturnObject)
                // replaces "0", so later saves and ListDetails use it, and the application panel
                // becomes visible.
                if (this.hidRowEditId.Value == "0")
                {
                    this.hidRowEditId.Value = ((OperationResult)olrResult.ReturnObject).ReturnObject.ToString();
                    this.pnlInsertApp.Visible = true;
                }

                this.PrepareToUpdate();
            }
            else
                this.MasterPage.JavaScriptAlert(olrResult.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
        }

        /// <summary>
        /// Returns false at the first cached row whose APP_ID equals the selected application or
        /// whose priority equals the typed text, and shows the matching message. Both comparisons
        /// are done on text. Example: with rows (app 5, priority 1) and (app 7, priority 2),
        /// choosing app 9 with priority 2 fails on the second row with PRIORITY_EXISTS. With no
        /// cached table it returns true.
        /// </summary>
        private bool ValidaInsertApp()
        {
            bool verify = true;

            if (gProviderAppGroup != null)
            {
                foreach (DataRow dr in gProviderAppGroup.Rows)
                {
                    if (dr["APP_ID"].ToString() == this.ddlAPP_DESCSHORT.SelectedValue)
                    {
                        verify = false;
                        this.MasterPage.JavaScriptAlert(GetLocalResourceObject("APP_EXISTS").ToString(), BaseMaster.JavaScriptAlertType.Success);

                        break;
                    }
                    else
                        if (dr["PAGAPP_PRIORITYORDER"].ToString() == this.txtPAGAPP_PRIORITYORDER.Text)
                        {
                            verify = false;
                            this.MasterPage.JavaScriptAlert(GetLocalResourceObject("PRIORITY_EXISTS").ToString(), BaseMaster.JavaScriptAlertType.Success);

                            break;
                        }
                        else
                            verify = true;
                }
            }

            return verify;
        }

        /// <summary>
        /// hidRowEditId must hold an integer text here. The returned table feeds the grid and also
        /// replaces the cached copy in memory and Session, which undoes any trimming by AlterApp.
        /// </summary>
        private void PopulateGrid()
        {
            OperationResult olrResult = ProviderApplicationGroup.ListDetails(LocalInstance.ConnectionInfo, (System.Convert.ToInt32(this.hidRowEditId.Value)));

            if (olrResult.IsValid)
            {
                gProviderAppGroup = (DataTable)olrResult.ReturnObject;
                Session["gProviderAppGroup"] = gProviderAppGroup;

                this.grdProviderAppGroup.DataSource = gProviderAppGroup;
                this.grdProviderAppGroup.DataBind();
            }
            else
                this.MasterPage.JavaScriptAlert(olrResult.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
        }

        /// <summary>
        /// Puts an empty-valued placeholder first; because AppendDataBoundItems is set before
        /// binding, the placeholder survives. One item per application follows, with APP_ID as the
        /// value and APP_DESCSHORT as the text.
        /// </summary>
        private void LoadComboApplication()
        {
            OperationResult olrResult = new OperationResult();

            olrResult = ProviderApplicationGroup.ListApplication(LocalInstance.ConnectionInfo);
            if (olrResult.IsValid)
            {
                this.ddlAPP_DESCSHORT.Items.Clear();
                this.ddlAPP_DESCSHORT.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), string.Empty));
                this.ddlAPP_DESCSHORT.AppendDataBoundItems = true;
                this.ddlAPP_DESCSHORT.DataTextField = ApplicationTd._APP_DESCSHORT.Name;
                this.ddlAPP_DESCSHORT.DataValueField = ApplicationTd._APP_ID.Name;
                this.ddlAPP_DESCSHORT.DataSource = (DataTable)olrResult.ReturnObject;
                this.ddlAPP_DESCSHORT.DataBind();
            }
            else
                this.MasterPage.JavaScriptAlert(olrResult.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
        }

        /// <summary>
        /// A status that LoadEditMode preselects must equal one of these two item values; SaveGroup
        /// receives the chosen value as is.
        /// </summary>
        private void LoadComboStatus()
        {
            this.ddlStatus.Items.Clear();
            this.ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("status_A").ToString(), RegStatus.Active.ToString()));
            this.ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("status_I").ToString(), RegStatus.Inactive.ToString()));
        }

        /// <summary>
        /// A missing or empty RowEditId means a new group and sets hidRowEditId to "0". Otherwise
        /// RowDesc and RowStatus are read as well, as the list page's Edit command supplies them,
        /// and the application panel is shown.
        /// </summary>
        private void LoadEditMode()
        {
            if (this.Request.QueryString["RowEditId"] == null || string.IsNullOrEmpty(this.Request.QueryString["RowEditId"].ToString()))
            {
                this.hidRowEditId.Value = (0).ToString();
                PrepareToInsert();
            }
            else
            {
                this.hidRowEditId.Value = this.Request.QueryString["RowEditId"].ToString();
                this.txtPAG_DESC.Text = this.Request.QueryString["RowDesc"].ToString();
                this.ddlStatus.SelectedValue = this.Request.QueryString["RowStatus"].ToString();

                this.pnlInsertApp.Visible = true;
                PrepareToUpdate();
            }
        }

        #endregion

        #region "EventHandlers"

        /// <summary>
        /// Copies every cached row except those whose APP_ID equals pAppCod into a new four-column
        /// table and caches it, so ValidaInsertApp no longer sees the application being edited.
        /// Example: with rows for apps 5 and 7 and Alter on 5, only 7 remains. Saving app 5 with
        /// its old or a new priority then passes, unless that priority belongs to app 7.
        /// </summary>
        private void AlterApp(string pAppCod)
        {
            DataTable objDataTable = new DataTable();

            objDataTable.Columns.Add("APP_DESCSHORT");
            objDataTable.Columns.Add("PAGAPP_PRIORITYORDER");
            objDataTable.Columns.Add("APP_ID");
            objDataTable.Columns.Add("PAGAPP_ID");

            foreach (DataRow dr in gProviderAppGroup.Rows)
            {
                if (pAppCod != dr["APP_ID"].ToString())
                    objDataTable.Rows.Add(dr["APP_DESCSHORT"].ToString(), dr["PAGAPP_PRIORITYORDER"].ToString(), dr["APP_ID"].ToString(), dr["PAGAPP_ID"].ToString()); 
            }

            gProviderAppGroup = objDataTable;
            Session["gProviderAppGroup"] = gProviderAppGroup;
        }

        /// <summary>
        /// Accepts only text that Convert.ToInt32 can parse. Empty text, letters or a value outside
        /// the Int32 range throw, which clears the box and shows an error. Example: "12" passes,
        /// while "" and "3000000000" fail.
        /// </summary>
        private bool ValidateNumber(string pNumber)
        {
            try
            {
                System.Convert.ToInt32(pNumber);
                return true;
            }
            catch (Exception)
            {
                this.txtPAGAPP_PRIORITYORDER.Text = string.Empty;
                this.MasterPage.JavaScriptAlert(GetLocalResourceObject("Required_PAGAPP_PRIORITYORDER_VALIDATE").ToString(), BaseMaster.JavaScriptAlertType.Error);
                return false;
            }
        }

        /// <summary>
        /// On the first request it resets the update flag and fills both lists before LoadEditMode,
        /// which preselects ddlStatus. On postbacks the three cached values come back from Session,
        /// and a missing flag reads as false.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            this.HasGrid = true;
            this.HasMaskedInput = true;
            this.LoadHeader();

            if (!this.Page.IsPostBack)
            {
                Session["gIsUpdateModeApp"] = false;
                LoadComboApplication();
                LoadComboStatus();
                LoadEditMode();
            }
            else
            {
                gProviderAppGroup = Session["gProviderAppGroup"] as DataTable;
                gIsUpdateModeApp = Session["gIsUpdateModeApp"] is bool && (bool)Session["gIsUpdateModeApp"];
                gAppCod = Session["gAppCod"];
            }
        }

        protected void btnPAG_Click(Object sender, EventArgs e)
        {
            this.Interface_SaveRegisterGroup();
        }

        /// <summary>
        /// The priority must parse as an integer before saving; the grid is rebound afterwards
        /// whether or not the save succeeded.
        /// </summary>
        protected void btnAPP_Click(Object sender, EventArgs e)
        {
            if (ValidateNumber(this.txtPAGAPP_PRIORITYORDER.Text))
            {
                this.Interface_SaveRegisterApp();
                this.PopulateGrid();
            }
        }

        /// <summary>
        /// CommandArgument carries the row index. hidRowPagAppId holds the group-application row id
        /// and hidRowAppId holds the application id.
        /// </summary>
        protected void grdProviderAppGroup_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            int index = Convert.ToInt32(e.CommandArgument);
            GridViewRow row = grdProviderAppGroup.Rows[index];

            switch (e.CommandName)
            {
                // Loads the row into the entry fields, taking the priority from cell 1, and enters
                // update mode. The row is dropped from the cache only, so the grid still shows it
                // until the next rebind.
                case "Alter":
                    this.btnAPP.Text = GetLocalResourceObject("btnSaveApp.Update.Text").ToString();
                    gIsUpdateModeApp = true;
                    Session["gIsUpdateModeApp"] = true;
                    HiddenField hfAPP_ID = (HiddenField)row.FindControl("hidRowPagAppId");
                    HiddenField hfAPP_CODE = (HiddenField)row.FindControl("hidRowAppId");

                    gAppCod = hfAPP_ID.Value;
                    Session["gAppCod"] = gAppCod;
                    this.ddlAPP_DESCSHORT.SelectedValue = hfAPP_CODE.Value;
                    this.txtPAGAPP_PRIORITYORDER.Text = grdProviderAppGroup.Rows[System.Convert.ToInt16(e.CommandArgument)].Cells[1].Text;

                    AlterApp(hfAPP_CODE.Value.ToString());
                    break;
                // Rewrites the row through SaveApp with Inactive status, resending its ids and
                // priority, then rebinds the grid on success; update mode is left unchanged.
                case "Exclude":
                    OperationResult olrResult = new OperationResult();

                    DataFieldCollection dicFieldCollection = new DataFieldCollection();

                    hfAPP_ID = (HiddenField)row.FindControl("hidRowPagAppId");
                    hfAPP_CODE = (HiddenField)row.FindControl("hidRowAppId");

                    dicFieldCollection.Add(ProviderApplicationGroupXAppsTd._PAGAPP_STATUS, RegStatus.Inactive);
                    dicFieldCollection.Add(ProviderApplicationGroupXAppsTd._PAGAPP_REGDATE, DateTime.Now);
                    dicFieldCollection.Add(ProviderApplicationGroupXAppsTd._PAGAPP_REGUSER, this.SessionUser.TruncName);
                    dicFieldCollection.Add(ProviderApplicationGroupXAppsTd._PAGAPP_ID, hfAPP_ID.Value);
                    dicFieldCollection.Add(ProviderApplicationGroupXAppsTd._PAG_ID, this.hidRowEditId.Value);
                    dicFieldCollection.Add(ProviderApplicationGroupXAppsTd._APP_ID, hfAPP_CODE.Value);
                    dicFieldCollection.Add(ProviderApplicationGroupXAppsTd._ISS_ID, Select.SystemParameter("GENERAL", "ISS_ID", LocalInstance.ConnectionInfo).ReturnObject.DBToDecimal());
                    dicFieldCollection.Add(ProviderApplicationGroupXAppsTd._PAGAPP_PRIORITYORDER, grdProviderAppGroup.Rows[Convert.ToInt16(e.CommandArgument)].Cells[1].Text);

                    olrResult = ProviderApplicationGroup.SaveApp(LocalInstance.ConnectionInfo, dicFieldCollection);
                    if (olrResult.IsValid)
                    {
                        this.MasterPage.JavaScriptAlert(GetLocalResourceObject("INACTIVE_SUCCESFULLY").ToString(), BaseMaster.JavaScriptAlertType.Success);
                        this.PopulateGrid();
                    }
                    else
                        this.MasterPage.JavaScriptAlert(olrResult.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);

                    break;
                default:
                    break;
            }
        }

        protected void grdProviderAppGroup_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                DataRowView drDataRow = (DataRowView)e.Row.DataItem;

                ImageButton btnDelete = (ImageButton)e.Row.FindControl("btnDelete");
                btnDelete.Attributes.Add("style", "width:auto;height:auto;text-align:center;float:none;");
                // The onclick returns the result of the browser confirm, so declining cancels the
                // button's click.
                btnDelete.Attributes.Add("onclick", "return window.confirm('" + GetLocalResourceObject("InactivateConfirmation").ToString() + "');");
            }
        }

        /// <summary>
        /// Goes back to the group list under the master page's base URL.
        /// </summary>
        protected void btnBack_Click(Object sender, EventArgs e)
        {
            string url = this.MasterPage.BaseURL + "Seltefen/Admin/ProviderApplicationGroups/ProviderApplicationGroupsList.aspx";
            this.Response.Redirect(url);
        }
        #endregion
    }
}
