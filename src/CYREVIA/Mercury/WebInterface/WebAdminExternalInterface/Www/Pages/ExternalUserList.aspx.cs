namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages {
    using System;
    using System.Data;
    using System.Linq;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Compilation;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    
    
    /// <summary>
    ///ExternalUserList
    /// </summary>
    public class ExternalUserList : CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.BaseSeltefenPage, System.Web.SessionState.IRequiresSessionState, CYREVIA.Framework.DataBase.IPaging {
        
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        protected System.Web.HttpApplication ApplicationInstance {
            get {
                return ((System.Web.HttpApplication)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        ///litLogin control.
        /// </summary>
        /// <remarks>
        ///Auto-generated field.
        ///To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::System.Web.UI.WebControls.Literal litLogin;
        
        /// <summary>
        ///txtLogin control.
        /// </summary>
        /// <remarks>
        ///Auto-generated field.
        ///To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::System.Web.UI.WebControls.TextBox txtLogin;
        
        /// <summary>
        ///litLoginType control.
        /// </summary>
        /// <remarks>
        ///Auto-generated field.
        ///To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::System.Web.UI.WebControls.Literal litLoginType;
        
        /// <summary>
        ///ddlLoginType control.
        /// </summary>
        /// <remarks>
        ///Auto-generated field.
        ///To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::System.Web.UI.WebControls.DropDownList ddlLoginType;
        
        /// <summary>
        ///litEmail control.
        /// </summary>
        /// <remarks>
        ///Auto-generated field.
        ///To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::System.Web.UI.WebControls.Literal litEmail;
        
        /// <summary>
        ///txtEmail control.
        /// </summary>
        /// <remarks>
        ///Auto-generated field.
        ///To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::System.Web.UI.WebControls.TextBox txtEmail;
        
        /// <summary>
        ///litStatus control.
        /// </summary>
        /// <remarks>
        ///Auto-generated field.
        ///To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::System.Web.UI.WebControls.Literal litStatus;
        
        /// <summary>
        ///ddlStatus control.
        /// </summary>
        /// <remarks>
        ///Auto-generated field.
        ///To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::System.Web.UI.WebControls.DropDownList ddlStatus;
        
        /// <summary>
        ///btnFilter control.
        /// </summary>
        /// <remarks>
        ///Auto-generated field.
        ///To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::System.Web.UI.WebControls.Button btnFilter;
        
        /// <summary>
        ///btnInsert control.
        /// </summary>
        /// <remarks>
        ///Auto-generated field.
        ///To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::System.Web.UI.WebControls.Button btnInsert;
        
        /// <summary>
        ///grdExternalUser control.
        /// </summary>
        /// <remarks>
        ///Auto-generated field.
        ///To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::System.Web.UI.WebControls.GridView grdExternalUser;
        
        /// <summary>
        ///Wuc_Paginacao1 control.
        /// </summary>
        /// <remarks>
        ///Auto-generated field.
        ///To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls.uc_Paging Wuc_Paginacao1;
        
        /// <summary>
        ///fdsFilterArea control.
        /// </summary>
        /// <remarks>
        ///Auto-generated field.
        ///To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl fdsFilterArea;
        
        /// <summary>
        /// LoadComboStatus
        /// </summary>
        private void LoadComboStatus() {
            this.ddlStatus.Items.Clear();
            // "-1" stands for "no filter" in both combos and is checked again when the filter is
            // built, so it must not match a real status or login type value.
            this.ddlStatus.Items.Add(new ListItem(this.GetLocalResourceObject("optionSelectAll").ToString(), "-1"));
            this.ddlStatus.Items.Add(new ListItem(this.GetLocalResourceObject("optionSelectActive").ToString(), "A"));
            this.ddlStatus.Items.Add(new ListItem(this.GetLocalResourceObject("optionSelectBlocked").ToString(), "T"));
            this.ddlStatus.Items.Add(new ListItem(this.GetLocalResourceObject("optionSelectInactive").ToString(), "I"));
        }
        
        /// <summary>
        /// LoadComboLoginType
        /// </summary>
        private void LoadComboLoginType() {
            this.ddlLoginType.Items.Clear();
            // AppendDataBoundItems keeps the "select" item added below when DataBind runs. Without
            // it the binding would replace that item and the "-1" no-filter value would be lost.
            this.ddlLoginType.AppendDataBoundItems = true;
            this.ddlLoginType.DataValueField = "EUSR_TYPE";
            this.ddlLoginType.DataTextField = "EUSR_TYPE_DESC";
            this.ddlLoginType.Items.Add(new ListItem(this.GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
            this.ddlLoginType.DataSource = ((DataTable)(CYREVIA.Mercury.DataObjects.ExternalUser.EusrTypeList().ReturnObject));
            this.ddlLoginType.DataBind();
        }
        
        /// <summary>
        /// Interface_LoadExternalUserList
        /// </summary>
        private void Interface_LoadExternalUserList() {
            // Pages are numbered from 1, so a new filter or the first load always starts at the
            // first page instead of keeping the page a pager was on.
            Interface_LoadExternalUserList(1);
        }
        
        /// <summary>
        /// Interface_LoadExternalUserList
        /// </summary>
        private void Interface_LoadExternalUserList(int pPage) {
            CYREVIA.Mercury.DataObjects.OperationResult opResult = new CYREVIA.Mercury.DataObjects.OperationResult();
            CYREVIA.Mercury.DataObjects.DataFieldCollection dataFieldCollection = new CYREVIA.Mercury.DataObjects.DataFieldCollection();
            // The trimmed text only decides whether the field is filtered. The untrimmed text is
            // what is passed on, so leading or trailing spaces reach the query as typed.
            if ((string.IsNullOrEmpty(this.txtLogin.Text.Trim()) == false)) {
                dataFieldCollection.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.ExternalUserTd._EUSR_LOGIN, this.txtLogin.Text);
            }
            if ((this.ddlLoginType.SelectedValue != "-1")) {
                dataFieldCollection.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.ExternalUserTd._EUSR_TYPE, this.ddlLoginType.SelectedValue);
            }
            if ((string.IsNullOrEmpty(this.txtEmail.Text.Trim()) == false)) {
                dataFieldCollection.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.ExternalUserTd._EUSR_EMAIL, this.txtEmail.Text);
            }
            if ((this.ddlStatus.SelectedValue != "-1")) {
                dataFieldCollection.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.ExternalUserTd._EUSR_STATUS, this.ddlStatus.SelectedValue);
            }
            // The page size comes from the validated settings and is converted here. The same
            // value decides how many rows the data layer returns for each page.
            opResult = CYREVIA.Mercury.DataObjects.ExternalUser.List(CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.LocalInstance.ConnectionInfo, dataFieldCollection, pPage, System.Convert.ToInt32(CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.LocalInstance.ValidatedSettings.PageSize));
            if (opResult.IsValid) {
                CYREVIA.Framework.DataBase.Data data = ((CYREVIA.Framework.DataBase.Data)(opResult.ReturnObject));
                this.grdExternalUser.DataSource = data.dataTable;
                this.grdExternalUser.DataBind();
                // The pager is fed the paging data before the visibility check, so it is up to
                // date whenever it is shown again.
                this.Wuc_Paginacao1.Paging(data.paging);
                // With no rows the pager is hidden, because there are no pages to move between.
                if ((data.dataTable.Rows.Count == 0)) {
                    this.Wuc_Paginacao1.Visible = false;
                    return;
                }
                else {
                    this.Wuc_Paginacao1.Visible = true;
                    return;
                }
            }
            else {
                // A failed list call leaves the grid with whatever it was last bound to and only
                // shows the errors in a browser alert.
                this.MasterPage.JavaScriptAlert(opResult.GetErrorMessages(), 0);
            }
        }
        
        /// <summary>
        /// Interface_LoadPage
        /// </summary>
        private void Interface_LoadPage() {
            try {
                // The script and the PageIni body-onload call are added on every request,
                // postbacks included, because the master page script list is not carried across
                // requests.
                this.MasterPage.AddJavaScript("Pages/ExternalUser/ExternalUserList.js");
                this.HasGrid = true;
                this.LoadHeader();
                this.MasterPage.AddJavaScriptBodyOnLoad(("PageIni();"));
                // The combos and the first list are built only on the first request. On postbacks
                // they come back from view state, so reloading here would reset the chosen filters
                // before the click handlers read them.
                if ((this.Page.IsPostBack == false)) {
                    this.LoadComboStatus();
                    this.LoadComboLoginType();
                    Interface_LoadExternalUserList();
                }
            }
            catch (Exception exception) {
                // Any failure while setting up the page is shown as a browser alert rather than an
                // error page, so the page still renders.
                this.MasterPage.JavaScriptAlert(exception.Message, 0);
            }
        }
        
        /// <summary>
        ///Page_Load
        /// </summary>
        protected void Page_Load(object sender, System.EventArgs e) {
            Interface_LoadPage();
        }
        
        /// <summary>
        ///btnFilter_Click
        /// </summary>
        protected void btnFilter_Click(object sender, System.EventArgs e) {
            Interface_LoadExternalUserList();
        }
        
        /// <summary>
        ///btnInsert_Click
        /// </summary>
        protected void btnInsert_Click(object sender, System.EventArgs e) {
            this.Response.Redirect("ExternalUserForm.aspx");
        }
        
        /// <summary>
        ///grdExternalUser_RowCommand
        /// </summary>
        protected void grdExternalUser_RowCommand(object sender, System.Web.UI.WebControls.GridViewCommandEventArgs e) {
            if ((e.CommandName == "Edit")) {
                string param;
                // For "Edit" the command argument is the row index within the current grid page,
                // not a database id. The id is read from the row's hidden field.
                int index = System.Convert.ToInt32(e.CommandArgument);
                GridViewRow selectedRow = this.grdExternalUser.Rows[index];
                HiddenField hidRowId = ((HiddenField)(selectedRow.FindControl("hidRowId")));
                param = (this.MasterPage.BaseURL + ("Seltefen/ExternalUser/ExternalUserForm.aspx?RowEditId=" 
                            + hidRowId.Value));
                this.Response.Redirect(param);
            }
            else {
                if ((e.CommandName == "DeleteRow")) {
                    decimal rowID;
                    CYREVIA.Mercury.DataObjects.OperationResult opResult = new CYREVIA.Mercury.DataObjects.OperationResult();
                    // For "DeleteRow" the command argument carries the user id itself. Text that
                    // doesn't parse as a number never reaches the delete call and is reported
                    // through the same error path as a failed delete.
                    if (decimal.TryParse(e.CommandArgument.ToString(), out rowID)) {
                        CYREVIA.Mercury.DataObjects.DataFieldCollection dataFieldCollection = new CYREVIA.Mercury.DataObjects.DataFieldCollection();
                        dataFieldCollection.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.ExternalUserTd._EUSR_ID, rowID);
                        opResult = CYREVIA.Mercury.DataObjects.ExternalUser.Delete(CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.LocalInstance.ConnectionInfo, dataFieldCollection);
                    }
                    else {
                        opResult.OperationException = new CYREVIA.Mercury.DataObjects.SerializableException(new System.Exception("REGISTER_NON_EXISTS"));
                    }
                    if (opResult.IsValid) {
                        // The list is reloaded before the success message is shown. It goes back
                        // to page 1 with the current filters, so the deleted row no longer
                        // appears.
                        Interface_LoadExternalUserList();
                        this.MasterPage.JavaScriptAlert(opResult.GetOperationMessages(), 1);
                    }
                    else {
                        this.MasterPage.JavaScriptAlert(opResult.GetErrorMessages(), 0);
                    }
                }
            }
        }
        
        /// <summary>
        ///grdExternalUser_RowDataBound
        /// </summary>
        protected void grdExternalUser_RowDataBound(object sender, GridViewRowEventArgs e) {
            // Header, footer and pager rows have no delete button, so only data rows are wired up.
            if ((e.Row.RowType == DataControlRowType.DataRow)) {
                ImageButton imbDelete = ((ImageButton)(e.Row.FindControl("imbDelete")));
                // The confirm text from the resource file is placed between single quotes in the
                // script, so a quote inside that text would break the script. If the user cancels,
                // the script returns false and the delete postback never fires.
                imbDelete.OnClientClick = ("return confirm(\'" 
                            + (this.GetLocalResourceObject("DeleteMessageConfirm") + "\');"));
            }
        }
        
        /// <summary>
        /// PopulateSource
        /// </summary>
        public void PopulateSource(CYREVIA.Framework.DataBase.Data.Paging paging) {
            // Part of the paging contract: the pager calls this when the user moves between pages.
            // The filter controls are re-read from their posted values, so paging keeps whatever
            // filter is currently shown, even if it was edited but not applied with the filter
            // button.
            Interface_LoadExternalUserList(Wuc_Paginacao1.atualpage);
        }
    }
}
