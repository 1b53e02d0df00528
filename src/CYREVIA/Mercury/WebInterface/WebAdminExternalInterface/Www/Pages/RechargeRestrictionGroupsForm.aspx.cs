/*
 * Builds an ASP.NET Web Forms page that creates or edits one recharge restriction group and
 * manages that group's per-period-use-type restrictions. Page_Load runs Interface_LoadPage; on the
 * first request LoadEditMode reads RowEditId from the query string, stores it in hidRowEditId (0
 * meaning a new group) and opens the form in insert or update mode. The hidden field carries the
 * group id across postbacks, and the save, restriction and grid handlers all read it. Saving an
 * existing group redirects to the list, while saving a new one keeps the user here with the
 * restrictions tab shown.
 */
namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    ///<Summary>Page RechargeRestrictionGroupsForm.</Summary>
    public class RechargeRestrictionGroupsForm : BaseSeltefenPage
    {

        #region "Constants and Vars"

        /// <summary>
        /// Group id for the current request only, set in LoadEditMode or after a new group is
        /// saved; it is not kept across postbacks, so later requests read hidRowEditId instead.
        /// </summary>
        private int gRowEditId;

        /// <summary>
        /// Group id as text, kept across postbacks; "0" means insert mode, and a positive value is
        /// the group that restrictions are saved against.
        /// </summary>
        protected System.Web.UI.WebControls.HiddenField hidRowEditId;
        protected System.Web.UI.WebControls.Literal litID;
        protected System.Web.UI.WebControls.TextBox txtID;
        protected System.Web.UI.WebControls.Literal litDescription;
        protected System.Web.UI.WebControls.TextBox txtDescription;
        protected System.Web.UI.WebControls.Literal litStatus;
        protected System.Web.UI.WebControls.DropDownList ddlStatus;
        protected System.Web.UI.WebControls.Button btnSave;
        protected System.Web.UI.WebControls.Button btnBack;
        protected System.Web.UI.WebControls.Literal litTabName;
        protected System.Web.UI.WebControls.Literal litPeriodUseType;
        protected System.Web.UI.WebControls.DropDownList ddlPeriodUseType;
        protected System.Web.UI.WebControls.Literal litLimit;
        protected System.Web.UI.WebControls.TextBox txtLimit;
        protected System.Web.UI.WebControls.Button btnInsertRestriction;
        protected System.Web.UI.WebControls.GridView grdRestrictions;
        protected System.Web.UI.HtmlControls.HtmlGenericControl fdsFilterArea;
        protected System.Web.UI.WebControls.Panel pnlTabs;
        protected System.Web.UI.HtmlControls.HtmlGenericControl fdsMainForm;

        #endregion

        #region "Fill Controls

        /// <Summary>Fill the control ddlStatus.</Summary>
        private void LoadComboStatus()
        {
            // Clears the list first so a second call does not duplicate the two status entries;
            // index 0 is Active, which PrepareToInsert relies on.
            ddlStatus.Items.Clear();
            ddlStatus.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("status_A").ToString(), CYREVIA.Mercury.DataObjects.RegStatus.Active.ToString()));
            ddlStatus.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("status_I").ToString(), CYREVIA.Mercury.DataObjects.RegStatus.Inactive.ToString()));
        }

        /// <Summary>Fill the control "ddlPeriodUseType"</Summary>
        private void LoadComboPeriodUseTypes()
        {
            ddlPeriodUseType.Items.Clear();
            // Keeps the manually added "-1" placeholder at index 0 ahead of the bound rows;
            // Interface_SaveRestriction treats index 0 as "nothing chosen".
            ddlPeriodUseType.AppendDataBoundItems = true;
            ddlPeriodUseType.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
            ddlPeriodUseType.DataTextField = "PUT_ID_DESC";
            ddlPeriodUseType.DataValueField = CYREVIA.Mercury.DataObjects.TableDefinitions.PeriodUseTypesTd._PUT_ID.Name;
            // The list call's ReturnObject is cast straight to a DataTable and bound, with display
            // text from the PUT_ID_DESC column.
            ddlPeriodUseType.DataSource = (System.Data.DataTable)CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.PeriodUseTypes.List(LocalInstance.ConnectionInfo).ReturnObject;
            ddlPeriodUseType.DataBind();
        }
        #endregion

        #region "Interface Methods"

        /// <Summary>LoadPage.</Summary>
        private void Interface_LoadPage()
        {
            try
            {
                // These flags are set on every request, postbacks included, before the header is
                // loaded.
                this.HasGrid = true;
                this.HasMaskedInput = true;

                LoadHeader();
                if (!Page.IsPostBack)
                {
                    // Insert or edit setup runs only on the first GET; on postbacks the controls
                    // keep their posted state.
                    LoadEditMode();
                }
                // Runs after LoadEditMode so the hidden id is already set on the first request.
                SetPageH3();
            }
            catch (System.Exception ex)
            {
                ((CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster)(this.MasterPage)).JavaScriptAlert(ex.Message);
            }
        }

        ///<summary>Method to set PageH3.</summary>
        private void SetPageH3()
        {
            // Compares the trimmed hidden id with "0"; any other text, e.g. "42", gives the edit
            // heading. Because this runs during load, a postback that then saves a new group still
            // shows the insert heading until the next request.
            if (hidRowEditId.Value.ToString().Trim() != (0).ToString())
                ((CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster)(this.MasterPage)).PageH3 = GetLocalResourceObject("PageH3Edit").ToString();
            else
                ((CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster)(this.MasterPage)).PageH3 = GetLocalResourceObject("PageH3Insert").ToString();
        }

        /// <Summary>Method to load the form to insert or edit.</Summary>
        private void LoadEditMode()
        {
            bool vLoadEditMode;
            // Edit mode needs RowEditId to be present and non-empty; "?RowEditId=" alone counts as
            // insert.
            bool vEditQueryString = (Request.QueryString["RowEditId"] != null && !string.IsNullOrEmpty(Request.QueryString["RowEditId"].ToString()));

            if (vEditQueryString == false)
            {
                vLoadEditMode = false;
                hidRowEditId.Value = (0).ToString();
            }
            else
            {
                vLoadEditMode = true;
                // Throws on non-numeric text; the exception is caught and shown as an alert in
                // Interface_LoadPage. For "?RowEditId=42", gRowEditId is 42 and the hidden field
                // holds "42".
                gRowEditId = System.Convert.ToInt32(Request.QueryString["RowEditId"]);
                hidRowEditId.Value = gRowEditId.ToString();
            }

            //Fill the combos
            LoadComboStatus();
            // The flag is reused with the opposite meaning: false now means edit mode, so
            // RowEditId=42 calls PrepareToUpdate(false), which loads row 42 from the database.
            vEditQueryString = !vLoadEditMode;
            if (vEditQueryString == false)
                this.PrepareToUpdate(false);
            else
                this.PrepareToInsert();
        }

        /// <Summary>Method to preparing to insert</Summary>
        private void PrepareToInsert()
        {
            btnSave.Text = GetLocalResourceObject("btnSave.Insert.Text").ToString();
            txtID.Text = string.Empty;
            txtDescription.Text = string.Empty;
            // Index 0 is Active, and the combo is locked so a new group always starts active.
            ddlStatus.SelectedIndex = 0;
            ddlStatus.Enabled = false;
            // Restrictions need an existing group id, so the restrictions tab stays hidden until
            // the group is saved.
            pnlTabs.Visible = false;
            txtDescription.Focus();
        }

        /// <Summary>Load the register when in update mode</Summary>
        private void PrepareToUpdate(bool pAfterInsert)
        {
            CYREVIA.Mercury.DataObjects.OperationResult vOpRes;
            System.Data.DataRow vRow;
            // vEditMode is reused through this method, and each time false selects the normal
            // path.
            bool vEditMode = !pAfterInsert;

            btnSave.Text = GetLocalResourceObject("btnSave.Update.Text").ToString();
            // The period use type combo is filled only here, so it is only ready once an existing
            // or newly saved group is on screen.
            LoadComboPeriodUseTypes();
            if (vEditMode == false)
            {
                // After an insert only the new id is shown; description and status keep what the
                // user typed and selected.
                txtID.Text = hidRowEditId.Value.ToString();
                Interface_LoadRestrictions();
                pnlTabs.Visible = true;
                txtDescription.Focus();
            }
            else
            {
                vOpRes = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.RechargeRestrictionGroups.GetRow(LocalInstance.ConnectionInfo, gRowEditId);
                // false here means the lookup succeeded.
                vEditMode = !vOpRes.IsValid;
                if (vEditMode == false)
                {
                    vRow = (System.Data.DataRow)vOpRes.ReturnObject;
                    // false here means the lookup found no row, which leads to the "register does
                    // not exist" alert, and the form stays empty.
                    vEditMode = !(vRow == null);
                    if (vEditMode == false)
                    {
                        ((CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster)(this.MasterPage)).JavaScriptAlert(GetLocalResourceObject("REGISTER_NON_EXISTS").ToString());
                    }
                    else
                    {
                        txtID.Text = vRow[CYREVIA.Mercury.DataObjects.TableDefinitions.RechargeRestrictionGroupsTd._RRG_ID.Name].ToString();
                        txtDescription.Text = vRow[CYREVIA.Mercury.DataObjects.TableDefinitions.RechargeRestrictionGroupsTd._RRG_DESC.Name].ToString();
                        // Assumes the stored status matches one of the two values added by
                        // LoadComboStatus.
                        ddlStatus.SelectedValue = vRow[CYREVIA.Mercury.DataObjects.TableDefinitions.RechargeRestrictionGroupsTd._RRG_STATUS.Name].ToString();
                        // Status can only be changed once the group exists.
                        ddlStatus.Enabled = true;
                        Interface_LoadRestrictions();
                        pnlTabs.Visible = true;
                        txtDescription.Focus();
                    }
                }
                else
                {
                    ((CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster)(this.MasterPage)).JavaScriptAlert(global::Extensions.GetErrorMessages(vOpRes));
                }
            }
        }

        /// <Summary>Insert or update the register depending on the hidRowEditId state</Summary>
        private void Interface_SaveRegister()
        {
            CYREVIA.Mercury.DataObjects.OperationResult vOpResult;
            bool vInsert = false;
            CYREVIA.Mercury.DataObjects.DataFieldCollection vDataFields = new CYREVIA.Mercury.DataObjects.DataFieldCollection();
            string vURLRedirect;

            // Blank or whitespace-only descriptions are left out of the field set entirely; the
            // text itself is sent untrimmed.
            if (txtDescription.Text.Trim() != string.Empty)
                vDataFields.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.RechargeRestrictionGroupsTd._RRG_DESC, txtDescription.Text);
            vDataFields.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.RechargeRestrictionGroupsTd._RRG_STATUS, ddlStatus.SelectedValue);
            vDataFields.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.RechargeRestrictionGroupsTd._RRG_REGDATE, System.DateTime.Now);
            vDataFields.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.RechargeRestrictionGroupsTd._RRG_REGUSER, SessionUser.TruncName);

            // A positive hidden id, e.g. "42", adds RRG_ID so the data layer gets the existing
            // key; "0" leaves it out. vInsert then marks this existing-row case, which redirects
            // after a successful save.
            if (CYREVIA.Mercury.DataObjects.Extensions.DBToDecimal(hidRowEditId.Value) > 0)
            {
                vDataFields.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.RechargeRestrictionGroupsTd._RRG_ID, CYREVIA.Mercury.DataObjects.Extensions.DBToDecimal(hidRowEditId.Value));
                vInsert = true;
            }
            // Sent as "1" on every save of the group; the grid's inactivation sends "0" for the
            // same flag.
            vDataFields.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.RechargeRestrictionGroupsTd._FL_UPDONLYSTATUS, "1");

            vOpResult = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.RechargeRestrictionGroups.SaveRegister(LocalInstance.ConnectionInfo, vDataFields);
            if (vOpResult.IsValid)
            {
                ((CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster)(this.MasterPage)).JavaScriptAlert(global::Extensions.GetOperationMessages(vOpResult), 1);
                if (vInsert == true)
                {
                    vURLRedirect = ((CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster)(this.MasterPage)).BaseURL + "Seltefen/Admin/RestrictionGroups/RechargeRestrictionGroupsList.aspx";
                    // After saving an existing group, control returns to the group list.
                    Response.Redirect(vURLRedirect);
                }
                else
                {
                    // For a new group ReturnObject holds its id; storing it in the hidden field
                    // and in gRowEditId turns the page into edit mode for the rest of the session
                    // on this page.
                    hidRowEditId.Value = vOpResult.ReturnObject.ToString();
                    gRowEditId = System.Convert.ToInt32(vOpResult.ReturnObject);
                    // true skips reading the row back and just shows the id and the restrictions
                    // tab.
                    this.PrepareToUpdate(true);
                }
            }
            else
            {
                ((CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster)(this.MasterPage)).JavaScriptAlert(global::Extensions.GetErrorMessages(vOpResult));
            }
        }

        /// <Summary>Insert the restriction.</Summary>
        private void Interface_SaveRestriction()
        {
            CYREVIA.Mercury.DataObjects.OperationResult vOpResult;
            CYREVIA.Mercury.DataObjects.DataFieldCollection vDataFields = new CYREVIA.Mercury.DataObjects.DataFieldCollection();

            // Links the restriction to the group held in the hidden field, so this button only
            // makes sense once the group exists and the tab is visible.
            vDataFields.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.RecRestGroupsXPerUseTypesTd._RRG_ID, hidRowEditId.Value);
            // Index 0 is the "-1" placeholder, so PUT_ID is sent only when a real period use type
            // is picked; otherwise the data layer receives no PUT_ID.
            if (ddlPeriodUseType.SelectedIndex != 0)
                vDataFields.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.RecRestGroupsXPerUseTypesTd._PUT_ID, ddlPeriodUseType.SelectedValue);
            if (!string.IsNullOrEmpty(txtLimit.Text.Trim()))
                vDataFields.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.RecRestGroupsXPerUseTypesTd._RRGPUT_PERRECLIMIT, txtLimit.Text);
            vDataFields.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.RecRestGroupsXPerUseTypesTd._RRGPUT_REGDATE, System.DateTime.Now);
            vDataFields.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.RecRestGroupsXPerUseTypesTd._RRGPUT_REGUSER, SessionUser.TruncName);
            // New restrictions are always created active; inactivation happens through the grid's
            // UpdateStatus command.
            vDataFields.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.RecRestGroupsXPerUseTypesTd._RRGPUT_STATUS, CYREVIA.Mercury.DataObjects.RegStatus.Active.ToString());
            vDataFields.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.UseRestrictionGroupsTd._FL_UPDONLYSTATUS, "1");

            vOpResult = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.RecRestGroupsXPerUseTypes.SaveRegister(LocalInstance.ConnectionInfo, vDataFields);
            if (vOpResult.IsValid)
            {
                ((CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster)(this.MasterPage)).JavaScriptAlert(global::Extensions.GetOperationMessages(vOpResult), 1);
                // The grid is reloaded before the inputs are reset so the new row shows up, and
                // the combo gets focus for the next entry.
                Interface_LoadRestrictions();
                ddlPeriodUseType.SelectedIndex = 0;
                txtLimit.Text = string.Empty;
                ddlPeriodUseType.Focus();
            }
            else
            {
                ((CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster)(this.MasterPage)).JavaScriptAlert(global::Extensions.GetErrorMessages(vOpResult));
            }
        }

        /// <Summary>Load the restrictions of the recharge restriction group.</Summary>
        private void Interface_LoadRestrictions()
        {
            CYREVIA.Mercury.DataObjects.OperationResult vOpResult = new CYREVIA.Mercury.DataObjects.OperationResult();
            CYREVIA.Mercury.DataObjects.DataFieldCollection vDataFields = new CYREVIA.Mercury.DataObjects.DataFieldCollection();

            // Restrictions are filtered by the group id from the hidden field, so the result
            // follows whatever id the current request holds.
            vDataFields.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.RecRestGroupsXPerUseTypesTd._RRG_ID, hidRowEditId.Value);
            vOpResult = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.RechargeRestrictionGroups.GetRestrictions(LocalInstance.ConnectionInfo, vDataFields);
            if (vOpResult.IsValid)
            {
                // The result is cast directly to a DataTable; on failure the grid keeps its
                // previous rows and only an alert is shown.
                grdRestrictions.DataSource = (System.Data.DataTable)vOpResult.ReturnObject;
                grdRestrictions.DataBind();
            }
            else
            {
                ((CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster)(this.MasterPage)).JavaScriptAlert(global::Extensions.GetErrorMessages(vOpResult));
            }
        }
        #endregion

        #region "Events"

        /// <Summary>Raises PageLoad Event</Summary>
        protected void Page_Load(object sender, System.EventArgs e)
        {
            Interface_LoadPage();
        }

        /// <Summary>Raises Click Event of btnSave Control</Summary>
        protected void btnSave_Click(object sender, System.EventArgs e)
        {
            Interface_SaveRegister();
        }
        protected void btnInsertRestriction_Click(object sender, System.EventArgs e)
        {
            Interface_SaveRestriction();
        }
        protected void btnBack_Click(object sender, System.EventArgs e)
        {
            string vURLRedirect = ((CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster)(this.MasterPage)).BaseURL + "Seltefen/Admin/RestrictionGroups/RechargeRestrictionGroupsList.aspx";
            Response.Redirect(vURLRedirect);
        }

        /// <Summary>Raises RowDataBound Event of grdRestrictions</Summary>
        protected void grdRestrictions_RowDataBound(object sender, System.Web.UI.WebControls.GridViewRowEventArgs e)
        {
            if (e.Row.RowType == System.Web.UI.WebControls.DataControlRowType.DataRow)
            {
                // Column 3 holds the registration date as bound text; it is parsed with the server
                // culture and rewritten in the configured output format.
                e.Row.Cells[3].Text = System.Convert.ToDateTime(e.Row.Cells[3].Text).ToString(LocalInstance.ValidatedSettings.DateOutPut);

                System.Web.UI.WebControls.ImageButton imbStatus = (System.Web.UI.WebControls.ImageButton)e.Row.FindControl("imbStatus");
                // Inline style keeps the status icon at its natural size and centred in its cell.
                imbStatus.Attributes.Add("style", "width:auto;height:auto;text-align:center;float:none;");
                imbStatus.ToolTip = GetLocalResourceObject("Status_A").ToString();
                // The confirm dialog returns false on cancel, which stops the postback, so the
                // UpdateStatus command only fires after the user confirms.
                imbStatus.Attributes.Add("onclick", "return window.confirm('" + GetLocalResourceObject("InactivateConfirmation").ToString() + "');");
            }
        }

        /// <Summary>Raises RowCommand Event of grdRestrictions</Summary>
        protected void grdRestrictions_RowCommand(object sender, System.Web.UI.WebControls.GridViewCommandEventArgs e)
        {
            CYREVIA.Mercury.DataObjects.OperationResult vOpResult;
            CYREVIA.Mercury.DataObjects.DataFieldCollection vDataFields;
            System.Web.UI.WebControls.GridViewRow vRowGridView;
            System.Web.UI.WebControls.HiddenField vHidRowId;

            // Only UpdateStatus is handled; any other command name does nothing.
            if (e.CommandName == "UpdateStatus")
            {
                vOpResult = new CYREVIA.Mercury.DataObjects.OperationResult();
                vDataFields = new CYREVIA.Mercury.DataObjects.DataFieldCollection();
                // CommandArgument carries the row index within the grid's current rows, which must
                // match the bound data for the right hidRowId to be read.
                vRowGridView = grdRestrictions.Rows[System.Convert.ToInt32(e.CommandArgument)];
                vHidRowId = (System.Web.UI.WebControls.HiddenField)vRowGridView.FindControl("hidRowId");
                vDataFields.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.RecRestGroupsXPerUseTypesTd._RRGPUT_ID, vHidRowId.Value.ToString());
                // Inactivation only: this path always writes Inactive, so rows cannot be switched
                // back to active from here.
                vDataFields.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.RecRestGroupsXPerUseTypesTd._RRGPUT_STATUS, CYREVIA.Mercury.DataObjects.RegStatus.Inactive.ToString());
                vDataFields.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.RecRestGroupsXPerUseTypesTd._RRGPUT_REGDATE, System.DateTime.Now);
                vDataFields.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.RecRestGroupsXPerUseTypesTd._RRGPUT_REGUSER, SessionUser.TruncName);
                // Unlike the insert paths, this save sends the flag as "0".
                vDataFields.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.RecRestGroupsXPerUseTypesTd._FL_UPDONLYSTATUS, "0");

                vOpResult = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.RecRestGroupsXPerUseTypes.SaveRegister(LocalInstance.ConnectionInfo, vDataFields);
                if (vOpResult.IsValid)
                {
                    // The grid is refreshed before the success alert so the inactivated row's new
                    // state is shown straight away.
                    Interface_LoadRestrictions();
                    ((CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster)(this.MasterPage)).JavaScriptAlert(global::Extensions.GetOperationMessages(vOpResult), 1);
                }
                else
                {
                    ((CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster)(this.MasterPage)).JavaScriptAlert(global::Extensions.GetErrorMessages(vOpResult));
                }
            }
        }
        #endregion

        #region "Other"

        /// <summary>Gets the Profile object for the current page request.</summary>/// <returns>Gets the <see cref="T:System.Web.Profile.DefaultProfile" /> object for the current request.</returns>
        protected new System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                // Hides the base Profile member and casts the context's profile to DefaultProfile;
                // the cast fails if the profile is of another type.
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        /// <summary>Get's the HttpApplication instance for the current request.</summary>/// <returns>Gets the <see cref="T:System.Web.HttpApplication" /> (or derived) that the <see cref="P:System.Web.HttpContext.ApplicationInstance" /> property was set to in the ASP.NET application lifecycle.</returns>
        protected new System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                // Hides the base member and returns the context's application instance as is.
                return this.Context.ApplicationInstance;
            }
        }
        #endregion

    }
}
