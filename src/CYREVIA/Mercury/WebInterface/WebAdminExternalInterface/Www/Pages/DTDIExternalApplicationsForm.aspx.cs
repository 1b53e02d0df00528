/*
 * A web form for maintaining records that link an origin issuer and application to a destination
 * issuer and application, with a quantity, listed in a grid under the edit fields. Every request
 * runs Interface_LoadPage, which sets up the header, the numeric-key script and the heading. Only
 * the first, non-postback request fills both issuer lists, binds the grid and clears the form. The
 * hidden field hidRowEditId carries state across postbacks: empty means insert, and a record id
 * means the form holds that record for update. Saving and inactivating both call
 * DTDIExternalApplications.Save, with a flag choosing a full save or a status-only change, and
 * then reset the form and rebind the grid.
 */
namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    using System;
    using System.Data;
    using CYREVIA.Mercury.DataObjects;
    using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
    using WebAdminExternalInterface = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;
    using TableDefinitions = DataObjects.TableDefinitions;

    public partial class DTDIExternalApplicationsForm : BaseSeltefenPage
    {
        private int gRowEditId;

        /// <summary>
        /// Fills the origin issuer list with a placeholder at index 0 (value "-1") followed by the
        /// issuers returned for an empty DataFieldCollection. AppendDataBoundItems keeps the
        /// placeholder when DataBind adds the issuer rows, so Items.Clear must come first or a
        /// second call would stack duplicates.
        /// </summary>
        private void LoadComboIssuerOrig()
        {
            this.ddlIssuerOrig.Items.Clear();
            this.ddlIssuerOrig.AppendDataBoundItems = true;
            this.ddlIssuerOrig.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
            this.ddlIssuerOrig.DataTextField = TableDefinitions.IssuerTd._ISS_DESCLONG.Name;
            this.ddlIssuerOrig.DataValueField = TableDefinitions.IssuerTd._ISS_ID.Name;
            this.ddlIssuerOrig.DataSource = (DataTable)WebAdminExternalInterface.Issuer.List(new DataFieldCollection(), LocalInstance.ConnectionInfo).ReturnObject;
            this.ddlIssuerOrig.DataBind();
        }

        /// <summary>
        /// Same as LoadComboIssuerOrig but for the destination list, with its own Issuer.List
        /// query; both lists put the placeholder at index 0, which PrepareToInsert and
        /// Interface_SaveRegister rely on.
        /// </summary>
        private void LoadComboIssuerDest()
        {
            this.ddlIssuerDest.Items.Clear();
            this.ddlIssuerDest.AppendDataBoundItems = true;
            this.ddlIssuerDest.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
            this.ddlIssuerDest.DataTextField = TableDefinitions.IssuerTd._ISS_DESCLONG.Name;
            this.ddlIssuerDest.DataValueField = TableDefinitions.IssuerTd._ISS_ID.Name;
            this.ddlIssuerDest.DataSource = (DataTable)WebAdminExternalInterface.Issuer.List(new DataFieldCollection(), LocalInstance.ConnectionInfo).ReturnObject;
            this.ddlIssuerDest.DataBind();
        }

        #region Write JS Methods
        /// <summary>
        /// JS Methods
        /// </summary>
        private void WriteJSMethods()
        {
            // ClientID is used so the selectors match the ids ASP.NET renders for the three text
            // boxes; each keydown is passed to FormatNumericField.
            string js =
                            @" <script type='text/javascript'>

                                jQuery(document).ready(function()
                                {    
                                    jQuery('#" + this.txtApplicationOrig.ClientID + @"').keydown(function (pKey) {FormatNumericField(pKey)});
                                    jQuery('#" + this.txtApplicationDest.ClientID + @"').keydown(function (pKey) {FormatNumericField(pKey)});
                                    jQuery('#" + this.txtItgQty.ClientID + @"').keydown(function (pKey) {FormatNumericField(pKey)});
                                }); 

                            </script>";

            // The page type and the key "JSMethods" identify the block, so registering it again on
            // a later call in the same request is ignored.
            ClientScript.RegisterClientScriptBlock(this.GetType(), "JSMethods", js);
        }

        #endregion

        #region Interface - Load Page
        /// <summary>
        /// Any exception during setup is shown to the user as an error alert instead of an error
        /// page.
        /// </summary>
        private void Interface_LoadPage()
        {
            try
            {
                this.HasGrid = true;
                this.HasMaskedInput = true;
                this.LoadHeader();

                this.WriteJSMethods();

                this.SetPageH3();
                // On postback the list items and field values come back from view state, so
                // reloading here would wipe the user's selection and input.
                if (!this.Page.IsPostBack)
                {
                    this.LoadPage();
                }
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Runs before any button or grid event of the request, so it reads hidRowEditId as it was
        /// posted, not as the event handler later sets it.
        /// </summary>
        private void SetPageH3()
        {
            if (this.hidRowEditId.Value.ToString().Trim() != string.Empty)
            {
                this.MasterPage.PageH3 = GetLocalResourceObject("PageH3Edit").ToString();
            }
            else
            {
                this.MasterPage.PageH3 = GetLocalResourceObject("PageH3Insert").ToString();
            }
        }

        /// <summary>
        /// The issuer lists must be filled before PrepareToInsert, which selects index 0, the
        /// placeholder.
        /// </summary>
        private void LoadPage()
        {
            this.LoadComboIssuerOrig();
            this.LoadComboIssuerDest();
            this.Interface_LoadList();
            this.PrepareToInsert();
        }

        /// <summary>
        /// Returns the form to insert mode. Clearing hidRowEditId makes SetPageH3 choose the insert
        /// heading and leaves Interface_SaveRegister without a positive id to send.
        /// </summary>
        private void PrepareToInsert()
        {
            this.btnSave.Text = GetLocalResourceObject("btnSave.Insert.Text").ToString();
            this.ddlIssuerDest.SelectedIndex = 0;
            this.txtApplicationOrig.Text = string.Empty;
            this.ddlIssuerOrig.SelectedIndex = 0;
            this.txtApplicationDest.Text = string.Empty;
            this.txtItgQty.Text = string.Empty;
            this.hidRowEditId.Value = string.Empty;
            this.ddlIssuerOrig.Focus();
        }

        /// <summary>
        /// Loads the record whose DEA_ID is pId into the form and switches the save button to
        /// update text. This happens even when the record turns out not to exist.
        /// </summary>
        private void PrepareToUpdate(decimal pId)
        {
            OperationResult oResult;
            DataRow lRow = null;

            this.btnSave.Text = GetLocalResourceObject("btnSave.Update.Text").ToString();
            DataFieldCollection lFields = new DataFieldCollection();
            lFields.Add(DataObjects.TableDefinitions.DTDIExternalApplicationsTd._DEA_ID, pId);

            oResult = WebAdminExternalInterface.DTDIExternalApplications.List(LocalInstance.ConnectionInfo, lFields);
            if (oResult.IsValid)
            {
                try
                {
                    // Rows[0] throws when the query returns no row; the catch shows
                    // REGISTER_NON_EXISTS, and lRow stays null, so the fields are left as they
                    // were.
                    lRow = ((DataTable)oResult.ReturnObject).Rows[0];
                }
                catch
                {
                    this.MasterPage.JavaScriptAlert(GetLocalResourceObject("REGISTER_NON_EXISTS").ToString(), Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster.JavaScriptAlertType.Error);
                }
                if (lRow != null)
                {
                    this.ddlIssuerOrig.SelectedValue = lRow[TableDefinitions.DTDIExternalApplicationsTd._ISS_ID_ORIG.Name].ToString();
                    this.txtApplicationOrig.Text = lRow[TableDefinitions.DTDIExternalApplicationsTd._APP_ID_ORIG.Name].ToString();

                    this.ddlIssuerDest.SelectedValue = lRow[TableDefinitions.DTDIExternalApplicationsTd._ISS_ID_DEST.Name].ToString();
                    this.txtApplicationDest.Text = lRow[TableDefinitions.DTDIExternalApplicationsTd._APP_ID_DEST.Name].ToString();

                    this.txtItgQty.Text = lRow[TableDefinitions.DTDIExternalApplicationsTd._DEA_ITGQTY.Name].ToString();
                    // Storing the id here is what turns the next save into an update of this
                    // record.
                    this.hidRowEditId.Value = pId.ToString();
                    this.ddlIssuerOrig.Focus();
                }
            }
            else
                this.MasterPage.JavaScriptAlert(global::Extensions.GetErrorMessages(oResult), BaseMaster.JavaScriptAlertType.Error);
        }

        /// <summary>
        /// Builds the field collection from the form and saves it. A field is only added when it
        /// has a value, so an unselected issuer (index 0) or an empty text box is simply left out.
        /// </summary>
        private void Interface_SaveRegister()
        {
            OperationResult oResult;

            DataFieldCollection lFields = new DataFieldCollection();

            #region Add values
            if (this.ddlIssuerOrig.SelectedIndex != 0)
            {
                lFields.Add(TableDefinitions.DTDIExternalApplicationsTd._ISS_ID_ORIG, this.ddlIssuerOrig.SelectedValue);
            }
            if (!string.IsNullOrEmpty(this.txtApplicationOrig.Text))
            {
                lFields.Add(TableDefinitions.DTDIExternalApplicationsTd._APP_ID_ORIG, this.txtApplicationOrig.Text);
            }
            if (this.ddlIssuerDest.SelectedIndex != 0)
            {
                lFields.Add(TableDefinitions.DTDIExternalApplicationsTd._ISS_ID_DEST, this.ddlIssuerDest.SelectedValue);
            }
            if (!string.IsNullOrEmpty(this.txtApplicationDest.Text))
            {
                lFields.Add(TableDefinitions.DTDIExternalApplicationsTd._APP_ID_DEST, this.txtApplicationDest.Text);
            }
            if (!string.IsNullOrEmpty(this.txtItgQty.Text))
            {
                lFields.Add(TableDefinitions.DTDIExternalApplicationsTd._DEA_ITGQTY, this.txtItgQty.Text);
            }
            // Status, date and user are added on every save, so saving an edited record also sets
            // its status back to Active.
            lFields.Add(TableDefinitions.DTDIExternalApplicationsTd._DEA_STATUS, RegStatus.Active.ToString());
            lFields.Add(TableDefinitions.DTDIExternalApplicationsTd._DEA_REGDATE, DateTime.Now);
            lFields.Add(TableDefinitions.DTDIExternalApplicationsTd._DEA_REGUSER, base.SessionUser.TruncName);
            // The id is only sent when hidRowEditId converts to a positive number; otherwise the
            // record goes without DEA_ID, which is the insert case set up by PrepareToInsert.
            if (this.hidRowEditId.Value.DBToDecimal() > 0)
                lFields.Add(TableDefinitions.DTDIExternalApplicationsTd._DEA_ID, this.hidRowEditId.Value.DBToDecimal());
            #endregion

            // Flag 0 asks Save for a full save; the grid's UpdateStatus command sends 1 for a
            // status-only change.
            lFields.Add(TableDefinitions.DTDIExternalApplicationsTd._FL_UPDONLYSTATUS, 0);

            oResult = WebAdminExternalInterface.DTDIExternalApplications.Save(LocalInstance.ConnectionInfo, lFields);
            if (oResult.IsValid)
            {
                this.MasterPage.JavaScriptAlert(global::Extensions.GetOperationMessages(oResult), Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster.JavaScriptAlertType.Success);
                // On success the form is cleared and the grid rebound so the saved row shows. On
                // failure the input stays in place for correction.
                this.PrepareToInsert();
                this.Interface_LoadList();
            }
            else
                this.MasterPage.JavaScriptAlert(global::Extensions.GetErrorMessages(oResult), BaseMaster.JavaScriptAlertType.Error);
        }

        /// <summary>
        /// Binds the grid to the records that List returns for an empty DataFieldCollection; on
        /// failure the grid keeps its previous binding and an error alert is shown.
        /// </summary>
        private void Interface_LoadList()
        {
            OperationResult oResult = new OperationResult();
            DataFieldCollection lFields = new DataFieldCollection();

            oResult = WebAdminExternalInterface.DTDIExternalApplications.List(LocalInstance.ConnectionInfo, lFields);
            if (oResult.IsValid)
            {
                this.grdExternalApps.DataSource = (DataTable)oResult.ReturnObject;
                this.grdExternalApps.DataBind();
            }
            else
                this.MasterPage.JavaScriptAlert(global::Extensions.GetErrorMessages(oResult), BaseMaster.JavaScriptAlertType.Error);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Typed access to the current HttpContext's profile, cast to DefaultProfile.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile
        {
            get { return (System.Web.Profile.DefaultProfile)this.Context.Profile; }
        }

        protected System.Web.HttpApplication ApplicationInstance
        {
            get { return this.Context.ApplicationInstance; }
        }
        #endregion

        #region Events
        protected void Page_Load(object sender, EventArgs e)
        {
            this.Interface_LoadPage();
        }

        protected void btnSave_Click(Object sender, EventArgs e)
        {
            this.Interface_SaveRegister();
        }

        /// <summary>
        /// Drops any loaded record and its edit id without saving.
        /// </summary>
        protected void btnClear_Click(Object sender, EventArgs e)
        {
            this.PrepareToInsert();
        }

        protected void btnBack_Click(Object sender, EventArgs e)
        {
            base.GoBackPage();
        }

        /// <summary>
        /// Only data rows hold imbStatus; header and footer rows are skipped. The onclick returns
        /// the confirm result, so cancelling the dialog stops the postback and the UpdateStatus
        /// command never fires.
        /// </summary>
        protected void grdExternalApps_RowDataBound(object sender, System.Web.UI.WebControls.GridViewRowEventArgs e)
        {
            if (e.Row.RowType == System.Web.UI.WebControls.DataControlRowType.DataRow)
            {
                System.Web.UI.WebControls.ImageButton imbStatus = (System.Web.UI.WebControls.ImageButton)e.Row.FindControl("imbStatus");
                imbStatus.Attributes.Add("style", "width:auto;height:auto;text-align:center;float:none;");
                imbStatus.ToolTip = GetLocalResourceObject("Status_A").ToString();
                imbStatus.Attributes.Add("onclick", "return window.confirm('" + GetLocalResourceObject("InactivateConfirmation").ToString() + "');");
            }
        }

        /// <summary>
        /// For both commands, CommandArgument is used as an index into grdExternalApps.Rows, and
        /// the record id is read from that row's hidRowId field.
        /// </summary>
        protected void grdExternalApps_RowCommand(object sender, System.Web.UI.WebControls.GridViewCommandEventArgs e)
        {
            if (e.CommandName == "EditRow")
            {
                System.Web.UI.WebControls.GridViewRow drItem = this.grdExternalApps.Rows[Convert.ToInt32(e.CommandArgument)];
                System.Web.UI.WebControls.HiddenField hdnRowId = (System.Web.UI.WebControls.HiddenField)drItem.FindControl("hidRowId");
                this.PrepareToUpdate(hdnRowId.Value.DBToDecimal());

            }
            else if (e.CommandName == "UpdateStatus")
            {
                OperationResult oResult = new OperationResult();
                DataFieldCollection lFields = new DataFieldCollection();
                System.Web.UI.WebControls.GridViewRow drItem = this.grdExternalApps.Rows[Convert.ToInt32(e.CommandArgument)];
                System.Web.UI.WebControls.HiddenField hdnRowId = (System.Web.UI.WebControls.HiddenField)drItem.FindControl("hidRowId");

                lFields.Add(TableDefinitions.DTDIExternalApplicationsTd._DEA_ID, hdnRowId.Value.ToString());
                lFields.Add(TableDefinitions.DTDIExternalApplicationsTd._DEA_STATUS, RegStatus.Inactive.ToString());

                lFields.Add(TableDefinitions.DTDIExternalApplicationsTd._DEA_REGDATE, DateTime.Now);
                lFields.Add(TableDefinitions.DTDIExternalApplicationsTd._DEA_REGUSER, base.SessionUser.TruncName);

                lFields.Add(TableDefinitions.DTDIExternalApplicationsTd._FL_UPDONLYSTATUS, 1);

                oResult = WebAdminExternalInterface.DTDIExternalApplications.Save(LocalInstance.ConnectionInfo, lFields);

                if (oResult.IsValid)
                {
                    // The form is reset after inactivation, which also discards any record that
                    // was loaded for editing.
                    this.PrepareToInsert();
                    this.Interface_LoadList();

                    this.MasterPage.JavaScriptAlert(global::Extensions.GetOperationMessages(oResult), Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster.JavaScriptAlertType.Success);
                }
                else
                {
                    this.MasterPage.JavaScriptAlert(global::Extensions.GetErrorMessages(oResult), BaseMaster.JavaScriptAlertType.Error);
                }
            }
        }
        #endregion
    }
}
