/*
 * Handles a web form for records that pair an origin issuer and application with a destination
 * issuer and application, plus a quantity, and lists those records in a grid. Every request runs
 * Page_Load → Interface_LoadPage, which sets up the header, the scripts and the heading. Only the
 * first request fills the two issuer lists and the grid and resets the form. The hidden field
 * hidRowEditId carries the edit state across postbacks: PrepareToUpdate sets it, PrepareToInsert
 * clears it, and Interface_SaveRegister and SetPageH3 read it. Grid row commands either load one
 * record into the form or send a save that only changes its status to inactive.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class DTDIExternalApplicationsForm : BaseSeltefenPage
    {
        
        #region Properties

        /// <summary>
        /// Hides the base member and casts Context.Profile to DefaultProfile. If the profile is of
        /// another type, the cast throws InvalidCastException.
        /// </summary>
        protected new System.Web.Profile.DefaultProfile Profile
        {
            get { return (System.Web.Profile.DefaultProfile)Context.Profile; }
        }

        /// <summary>
        /// Hides the base member the same way, casting Context.ApplicationInstance to
        /// HttpApplication.
        /// </summary>
        protected new HttpApplication ApplicationInstance
        {
            get { return (HttpApplication)Context.ApplicationInstance; }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Clear runs first so that calling this again does not duplicate items.
        /// AppendDataBoundItems keeps the "-1" placeholder at index 0 ahead of the bound issuer
        /// rows instead of letting DataBind replace it. Interface_SaveRegister and PrepareToInsert
        /// rely on index 0 being that placeholder.
        /// </summary>
        private void LoadComboIssuerOrig()
        {
            ddlIssuerOrig.Items.Clear();
            ddlIssuerOrig.AppendDataBoundItems = true; 
            ddlIssuerOrig.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));

            ddlIssuerOrig.DataTextField = TableDefinitions.IssuerTd._ISS_DESCLONG.Name;
            ddlIssuerOrig.DataValueField = TableDefinitions.IssuerTd._ISS_ID.Name;           
            ddlIssuerOrig.DataSource = (DataTable)Issuer.List(new DataFieldCollection(), LocalInstance.ConnectionInfo).ReturnObject;
            ddlIssuerOrig.DataBind();
        }

        /// <summary>
        /// Mirrors LoadComboIssuerOrig for the destination list, with the same placeholder at index
        /// 0. Keep the two lists built the same way, because the save logic treats index 0
        /// identically for both.
        /// </summary>
        private void LoadComboIssuerDest()
        {
            ddlIssuerDest.Items.Clear();
            ddlIssuerDest.AppendDataBoundItems = true;
            ddlIssuerDest.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));

            ddlIssuerDest.DataTextField = TableDefinitions.IssuerTd._ISS_DESCLONG.Name;
            ddlIssuerDest.DataValueField = TableDefinitions.IssuerTd._ISS_ID.Name;
            ddlIssuerDest.DataSource = (DataTable)Issuer.List(new DataFieldCollection(), LocalInstance.ConnectionInfo).ReturnObject;
            ddlIssuerDest.DataBind();
        }

        /// <summary>
        /// Hooks the FormatNumericField keydown handler onto the three numeric text boxes. ClientID
        /// is used so the jQuery selectors match the ids actually rendered inside the master page.
        /// </summary>
        private void WriteJSMethods()
        {
            // Scripts
            string lJSScript = " <script type='text/javascript'>\r\n" +
                            "\r\n" +
                            "                                jQuery(document).ready(function()\r\n" +
                            "                                {    \r\n" +
                            "                                    jQuery('#" + this.txtApplicationOrig.ClientID+"').keydown(function (pKey) {FormatNumericField(pKey)});\r\n" +
                            "                                    jQuery('#" + this.txtApplicationDest.ClientID + "').keydown(function (pKey) {FormatNumericField(pKey)});\r\n" +
                            "                                    jQuery('#" + this.txtItgQty.ClientID + "').keydown(function (pKey) {FormatNumericField(pKey)});\r\n" +
                            "                                }); \r\n" +
                            "\r\n" +
                            "                            </script>";

            // Registering with this type and the key "JSMethods" means a second call in the same
            // request adds nothing.
            Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "JSMethods", lJSScript);
        }

        /// <summary>
        /// The header, the scripts and the heading are set up on every request, postbacks included.
        /// Data loading happens only on the first request, so postbacks keep the user's input and
        /// the bound grid from view state. Any exception is shown as a browser alert instead of an
        /// error page.
        /// </summary>
        private void Interface_LoadPage() 
        {
            try
            {
                this.HasGrid = true;
                this.HasMaskedInput = true;

                base.LoadHeader();
                WriteJSMethods();
                SetPageH3();

                if (!this.Page.IsPostBack)
                    LoadPage();
            }
            catch (Exception e)
            {
                ((MasterPages.BaseMaster)MasterPage).JavaScriptAlert(e.Message);
            }
        }

        /// <summary>
        /// This runs during Load, before click and row-command events. On a postback, the heading
        /// therefore reflects the hidRowEditId value that came with the request, not any change an
        /// event handler makes later in the same request.
        /// </summary>
        private void SetPageH3()
        {
            if (this.hidRowEditId.Value.ToString().Trim() != string.Empty)
                ((MasterPages.BaseMaster)MasterPage).PageH3 = GetLocalResourceObject("PageH3Edit").ToString();
            else
                ((MasterPages.BaseMaster)MasterPage).PageH3 = GetLocalResourceObject("PageH3Insert").ToString();
        }

        /// <summary>
        /// The issuer lists must be bound before PrepareToInsert, because it sets SelectedIndex = 0
        /// on both.
        /// </summary>
        private void LoadPage()
        {
            LoadComboIssuerOrig();
            LoadComboIssuerDest();
            Interface_LoadList();
            PrepareToInsert();
        }

        /// <summary>
        /// Returns the form to insert mode. Clearing hidRowEditId is what makes the next save leave
        /// the record id out.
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
        /// Fetches the record with the given id and copies its columns into the form. The button
        /// text changes to the update text before the lookup.
        /// </summary>
        private void PrepareToUpdate(  decimal pId )
        {
            OperationResult lOperationResult; 
            DataRow lRow = null;

            this.btnSave.Text = GetLocalResourceObject("btnSave.Update.Text").ToString();

            DataFieldCollection lDataFieldCollection = new DataFieldCollection();
            lDataFieldCollection.Add(TableDefinitions.DTDIExternalApplicationsTd._DEA_ID, pId);
            lOperationResult = DTDIExternalApplications.List(LocalInstance.ConnectionInfo, lDataFieldCollection); 
            
            if (lOperationResult.IsValid)
            {
                try
                {
                    // An empty result makes Rows[0] throw. The catch turns that into a "not
                    // exists" alert, and lRow stays null, so the fields below are left as they
                    // were.
                    lRow = ((DataTable)lOperationResult.ReturnObject).Rows[0];
                }
                catch
                {
                    ((MasterPages.BaseMaster)MasterPage).JavaScriptAlert(GetLocalResourceObject("REGISTER_NON_EXISTS").ToString());
                }
                if (lRow != null)
                {
                    this.ddlIssuerOrig.SelectedValue = lRow[TableDefinitions.DTDIExternalApplicationsTd._ISS_ID_ORIG.Name].ToString();
                    this.txtApplicationOrig.Text = lRow[TableDefinitions.DTDIExternalApplicationsTd._APP_ID_ORIG.Name].ToString();
                    this.ddlIssuerDest.SelectedValue = lRow[TableDefinitions.DTDIExternalApplicationsTd._ISS_ID_DEST.Name].ToString();
                    this.txtApplicationDest.Text = lRow[TableDefinitions.DTDIExternalApplicationsTd._APP_ID_DEST.Name].ToString();
                    this.txtItgQty.Text = lRow[TableDefinitions.DTDIExternalApplicationsTd._DEA_ITGQTY.Name].ToString();
                    // The id is stored only after the fields are filled, so edit mode is marked
                    // only when a record actually loaded.
                    this.hidRowEditId.Value = pId.ToString();
                    this.ddlIssuerOrig.Focus();
                }
            }
            else
            {
                ((MasterPages.BaseMaster)MasterPage).JavaScriptAlert(lOperationResult.GetErrorMessages());
            }
        }
       
        /// <summary>
        /// Builds the field collection from the form. Each field is added only when it holds
        /// something. For example, leaving ddlIssuerOrig on the placeholder (index 0, value "-1")
        /// means no origin issuer is sent at all, rather than -1. Status, date and user are always
        /// set, so a save also reactivates the record.
        /// </summary>
        private void Interface_SaveRegister()
        {
            OperationResult lOperationResult;
            DataFieldCollection lDataFieldCollection = new DataFieldCollection();

            if (ddlIssuerOrig.SelectedIndex != 0)
                lDataFieldCollection.Add(TableDefinitions.DTDIExternalApplicationsTd._ISS_ID_ORIG, this.ddlIssuerOrig.SelectedValue);

            if (!string.IsNullOrEmpty(txtApplicationOrig.Text))
                lDataFieldCollection.Add(TableDefinitions.DTDIExternalApplicationsTd._APP_ID_ORIG, this.txtApplicationOrig.Text);

            if (ddlIssuerDest.SelectedIndex != 0)
                lDataFieldCollection.Add(TableDefinitions.DTDIExternalApplicationsTd._ISS_ID_DEST, this.ddlIssuerDest.SelectedValue);

            if (!string.IsNullOrEmpty(txtApplicationDest.Text))
                lDataFieldCollection.Add(TableDefinitions.DTDIExternalApplicationsTd._APP_ID_DEST, this.txtApplicationDest.Text);

            if (!string.IsNullOrEmpty(txtItgQty.Text))
                lDataFieldCollection.Add(TableDefinitions.DTDIExternalApplicationsTd._DEA_ITGQTY, this.txtItgQty.Text);

            lDataFieldCollection.Add(TableDefinitions.DTDIExternalApplicationsTd._DEA_STATUS, RegStatus.Active.ToString());
            lDataFieldCollection.Add(TableDefinitions.DTDIExternalApplicationsTd._DEA_REGDATE, DateTime.Now);
            lDataFieldCollection.Add(TableDefinitions.DTDIExternalApplicationsTd._DEA_REGUSER, base.SessionUser.TruncName);

            // The record id is included only when the hidden value converts to a number above
            // zero. This is the only difference between a save after PrepareToUpdate and one after
            // PrepareToInsert.
            if (CYREVIA.Mercury.DataObjects.Extensions.DBToDecimal(this.hidRowEditId.Value) > 0)
                lDataFieldCollection.Add(TableDefinitions.DTDIExternalApplicationsTd._DEA_ID, CYREVIA.Mercury.DataObjects.Extensions.DBToDecimal(this.hidRowEditId.Value));

            // 0 marks a full-field save. The status-only save in grdExternalApps_RowCommand passes
            // 1.
            lDataFieldCollection.Add(TableDefinitions.DTDIExternalApplicationsTd._FL_UPDONLYSTATUS, 0); 

            lOperationResult = DTDIExternalApplications.Save(LocalInstance.ConnectionInfo, lDataFieldCollection);
            // On success, the form goes back to insert mode and the grid is rebound, so the saved
            // record appears and the edit state is dropped.
            if (lOperationResult.IsValid)
            {
                ((MasterPages.BaseMaster)MasterPage).JavaScriptAlert(lOperationResult.GetOperationMessages(), 1);
                PrepareToInsert();
                Interface_LoadList();
            }
            else
            {
                ((MasterPages.BaseMaster)MasterPage).JavaScriptAlert(lOperationResult.GetErrorMessages());
            }
        }
    
        /// <summary>
        /// Lists records with an empty filter collection and binds them to the grid. On failure,
        /// only an alert is shown and the grid keeps its earlier data.
        /// </summary>
        private void Interface_LoadList()
        {
            OperationResult lOperationResult = new OperationResult();

            lOperationResult = DTDIExternalApplications.List(LocalInstance.ConnectionInfo, new DataFieldCollection());

            if (lOperationResult.IsValid)
            {
                grdExternalApps.DataSource = (DataTable)lOperationResult.ReturnObject;
                grdExternalApps.DataBind();
            }
            else
            {
                ((MasterPages.BaseMaster)MasterPage).JavaScriptAlert(lOperationResult.GetErrorMessages());
            }
        }
        #endregion

        #region Events

        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            Interface_SaveRegister();
        }

        protected void btnClear_Click(object sender, EventArgs e)
        {
            PrepareToInsert();
        }
        
        protected void btnBack_Click(object sender, EventArgs e)
        {
            GoBackPage();
        }

        private int gRowEditId;

        /// <summary>
        /// Styles the status button in each data row and attaches a confirm prompt. If the user
        /// declines, onclick returns false, which stops the postback, so the UpdateStatus command
        /// only arrives after confirmation.
        /// </summary>
        protected void grdExternalApps_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                ImageButton imbStatus = (ImageButton)e.Row.FindControl("imbStatus");
                imbStatus.Attributes.Add("style", "width:auto;height:auto;text-align:center;float:none;");
                imbStatus.ToolTip = GetLocalResourceObject("Status_A").ToString();
                imbStatus.Attributes.Add("onclick", "return window.confirm('" + GetLocalResourceObject("InactivateConfirmation").ToString() + "');");
            }
        }

        /// <summary>
        /// CommandArgument is converted to an index into grdExternalApps.Rows. The record id then
        /// comes from that row's hidRowId hidden field, not from the argument itself.
        /// </summary>
        protected void grdExternalApps_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "EditRow")
            {
                GridViewRow row = grdExternalApps.Rows[Convert.ToInt32(e.CommandArgument)];
                HiddenField hidRowId = (HiddenField)row.FindControl("hidRowId");

                PrepareToUpdate( hidRowId.Value.DBToDecimal() );
            }
            else if (e.CommandName == "UpdateStatus")
            {
                OperationResult lOperationResult = new OperationResult();
                DataFieldCollection lDataFieldCollection = new DataFieldCollection();

                GridViewRow row = grdExternalApps.Rows[Convert.ToInt32(e.CommandArgument)];
                HiddenField hidRowId = (HiddenField)row.FindControl("hidRowId");

                // Sends only the id, the Inactive status, the date, the user and flag 1. The form
                // fields are not read, so an edit in progress does not affect this save.
                lDataFieldCollection.Add(TableDefinitions.DTDIExternalApplicationsTd._DEA_ID, hidRowId.Value.ToString());
                lDataFieldCollection.Add(TableDefinitions.DTDIExternalApplicationsTd._DEA_STATUS, RegStatus.Inactive.ToString());
                lDataFieldCollection.Add(TableDefinitions.DTDIExternalApplicationsTd._DEA_REGDATE, DateTime.Now);
                lDataFieldCollection.Add(TableDefinitions.DTDIExternalApplicationsTd._DEA_REGUSER, base.SessionUser.TruncName);
                lDataFieldCollection.Add(TableDefinitions.DTDIExternalApplicationsTd._FL_UPDONLYSTATUS, 1);

                lOperationResult = DTDIExternalApplications.Save(LocalInstance.ConnectionInfo, lDataFieldCollection);
                if (lOperationResult.IsValid)
                {
                    // The form is reset even if it was editing another record, and the grid is
                    // reloaded to show the new status.
                    PrepareToInsert();
                    Interface_LoadList();
                    ((MasterPages.BaseMaster)MasterPage).JavaScriptAlert(lOperationResult.GetOperationMessages(), 1);
                }
                else
                {
                    ((MasterPages.BaseMaster)MasterPage).JavaScriptAlert(lOperationResult.GetErrorMessages());
                }
            }
        }
    #endregion
    }
}
