/*
 * Edits one use-restriction group and the period-use-type restrictions attached to it. On the
 * first request, LoadEditMode reads RowEditId from the query string and either clears the form for
 * an insert or loads the group row and its restrictions for editing. The hidden field hidRowEditId
 * carries the group id across postbacks, and "0" marks insert mode. Saving a new group stores the
 * returned id and switches the same page to update mode, while saving an existing group redirects
 * to the list page. Restrictions are added from the tab form and inactivated from grid rows, and
 * each change reloads the grid through Interface_LoadRestrictions.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class UseRestrictionGroupsForm : BaseSeltefenPage
    {
        /// <summary>
        /// Fills the status combo with the two RegStatus values, showing localized text with the
        /// enum name as the value, so PrepareToUpdate can select it from the stored URG_STATUS
        /// string.
        /// </summary>
        private void LoadComboStatus()
        {
            ddlStatus.Items.Clear();
            ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("status_A").ToString(), RegStatus.Active.ToString()));
            ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("status_I").ToString(), RegStatus.Inactive.ToString()));
        }

        private void LoadComboPeriodUseTypes()
        {
            ddlPeriodUseType.Items.Clear();
            // AppendDataBoundItems keeps the placeholder added next from being replaced by
            // DataBind, and the Clear above stops items piling up if the list already has items.
            ddlPeriodUseType.AppendDataBoundItems = true;
            // The placeholder sits at index 0, and Interface_SaveRestriction tests SelectedIndex,
            // not this "-1" value, to detect that nothing was chosen.
            ddlPeriodUseType.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
            ddlPeriodUseType.DataTextField = "PUT_ID_DESC";
            ddlPeriodUseType.DataValueField = TableDefinitions.PeriodUseTypesTd._PUT_ID.Name;
            // The ReturnObject is cast to DataTable, so its columns must include PUT_ID_DESC and
            // the PUT_ID column named by the table definition.
            ddlPeriodUseType.DataSource = (DataTable)PeriodUseTypes.List(LocalInstance.ConnectionInfo).ReturnObject;
            ddlPeriodUseType.DataBind();
        }

        /// <summary>
        /// Runs on every request, but edit mode is read only on the first GET because on postbacks
        /// the controls and hidRowEditId keep their values from view state.
        /// </summary>
        private void Interface_LoadPage()
        {
            try
            {
                this.HasGrid = true;
                this.HasMaskedInput = true;
                this.LoadHeader();

                if (!Page.IsPostBack)
                {
                    this.LoadEditMode();
                }

                this.SetPageH3();
            }
            catch (Exception ex)
            {
                // Any exception while loading, such as a non-numeric RowEditId, is shown as an
                // error alert instead of propagating.
                this.MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }

        private void SetPageH3()
        {
            // LoadEditMode writes "0" for insert mode, so any other value, for example "15",
            // selects the edit title.
            if (hidRowEditId.Value.ToString().Trim() != 0.ToString())
                this.MasterPage.PageH3 = GetLocalResourceObject("PageH3Edit").ToString();
            else
                this.MasterPage.PageH3 = GetLocalResourceObject("PageH3Insert").ToString();
        }

        /// <summary>
        /// Holds the group id for the current request only, because the page instance is rebuilt on
        /// each request and hidRowEditId is the copy that survives postbacks.
        /// </summary>
        private int gRowEditId;
        private void LoadEditMode()
        {
            // "?RowEditId=15" gives edit mode with id 15, while a missing or empty parameter gives
            // insert mode with the hidden id "0".
            bool isEOFMode = Request.QueryString["RowEditId"] != null && !string.IsNullOrEmpty(Request.QueryString["RowEditId"].ToString());
            if (!isEOFMode)
            {
                hidRowEditId.Value = 0.ToString();
            }
            else
            {
                gRowEditId = Convert.ToInt32(Request.QueryString["RowEditId"]);
                hidRowEditId.Value = gRowEditId.ToString();
            }

            // The status items must exist before PrepareToInsert or PrepareToUpdate sets
            // SelectedIndex or SelectedValue.
            this.LoadComboStatus();

            if (isEOFMode)
                PrepareToUpdate(false);
            else
                PrepareToInsert();
        }

        /// <summary>
        /// Status is fixed at the first item, Active, and the restrictions tab is hidden because
        /// restrictions are saved against a group id that does not exist yet.
        /// </summary>
        private void PrepareToInsert()
        {
            btnSave.Text = GetLocalResourceObject("btnSave.Insert.Text").ToString();
            txtID.Text = string.Empty;
            txtDescription.Text = string.Empty;
            ddlStatus.SelectedIndex = 0;
            ddlStatus.Enabled = false;

            pnlTabs.Visible = false;
            txtDescription.Focus();
        }

        /// <summary>
        /// pAfterInsert is true only when called from Interface_SaveRegister after a new group is
        /// saved, where description and status are already on the form and only the id and
        /// restrictions are refreshed; false loads the row for gRowEditId.
        /// </summary>
        private void PrepareToUpdate(bool pAfterInsert)
        {
            btnSave.Text = GetLocalResourceObject("btnSave.Update.Text").ToString();

            // Period use types are loaded in both branches because each branch can show the
            // restrictions tab.
            LoadComboPeriodUseTypes();

            if (pAfterInsert)
            {
                txtID.Text = hidRowEditId.Value.ToString();

                Interface_LoadRestrictions();
                pnlTabs.Visible = true;
                txtDescription.Focus();
            }
            else
            {
                OperationResult lOpResult = UseRestrictionGroups.GetRow(LocalInstance.ConnectionInfo, gRowEditId);
                if (lOpResult.IsValid)
                {
                    DataRow lRow = (DataRow)lOpResult.ReturnObject;
                    // A valid result with a null row means no group has this id, so the fields
                    // stay unfilled and an alert is shown.
                    if (lRow != null)
                    {
                        txtID.Text = lRow[TableDefinitions.UseRestrictionGroupsTd._URG_ID.Name].ToString();
                        txtDescription.Text = lRow[TableDefinitions.UseRestrictionGroupsTd._URG_DESC.Name].ToString();
                        ddlStatus.SelectedValue = lRow[TableDefinitions.UseRestrictionGroupsTd._URG_STATUS.Name].ToString();
                        ddlStatus.Enabled = true;
                        Interface_LoadRestrictions();
                        pnlTabs.Visible = true;
                        txtDescription.Focus();
                    }
                    else
                    {
                        this.MasterPage.JavaScriptAlert(GetLocalResourceObject("REGISTER_NON_EXISTS").ToString(), BaseMaster.JavaScriptAlertType.Error);
                    }
                }
                else
                {
                    this.MasterPage.JavaScriptAlert(lOpResult.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
                }
            }
        }

        /// <summary>
        /// Builds a field collection from the form and passes it to SaveRegister; the group id is
        /// included only when hidRowEditId is above zero, and that case redirects on success, while
        /// otherwise ReturnObject is taken as the new group's id.
        /// </summary>
        private void Interface_SaveRegister()
        {
            OperationResult lOpResult;
            bool isUpdate = false;

            DataFieldCollection lDataFields = new DataFieldCollection();

            // A blank or whitespace-only description is left out of the collection rather than
            // sent as empty text.
            if (txtDescription.Text.Trim() != string.Empty)
                lDataFields.Add(TableDefinitions.UseRestrictionGroupsTd._URG_DESC, txtDescription.Text);

            lDataFields.Add(TableDefinitions.UseRestrictionGroupsTd._URG_STATUS, ddlStatus.SelectedValue);
            lDataFields.Add(TableDefinitions.UseRestrictionGroupsTd._URG_REGDATE, DateTime.Now);
            lDataFields.Add(TableDefinitions.UseRestrictionGroupsTd._URG_REGUSER, this.SessionUser.TruncName);

            // The "0" written for insert mode fails this test, so no id is sent and isUpdate stays
            // false.
            if (CYREVIA.Mercury.DataObjects.Extensions.DBToDecimal(hidRowEditId.Value) > 0)
            {
                lDataFields.Add(TableDefinitions.UseRestrictionGroupsTd._URG_ID, CYREVIA.Mercury.DataObjects.Extensions.DBToDecimal(hidRowEditId.Value));
                isUpdate = true;
            }

            lDataFields.Add(TableDefinitions.UseRestrictionGroupsTd._FL_UPDONLYSTATUS, "1");

            lOpResult = UseRestrictionGroups.SaveRegister(LocalInstance.ConnectionInfo, lDataFields);
            if (lOpResult.IsValid)
            {
                ((BaseMaster)(this.MasterPage)).JavaScriptAlert(lOpResult.GetOperationMessages(), BaseMaster.JavaScriptAlertType.Information);

                if (isUpdate)
                {
                    string lRedirectUrl = ((BaseMaster)(this.MasterPage)).BaseURL + "Seltefen/Admin/RestrictionGroups/UseRestrictionGroupsList.aspx";
                    Response.Redirect(lRedirectUrl);
                }
                else
                {
                    // The new id goes into the hidden field, so later postbacks and restriction
                    // saves use it, and into gRowEditId before the form switches to update mode.
                    hidRowEditId.Value = lOpResult.ReturnObject.ToString();
                    gRowEditId = Convert.ToInt32(lOpResult.ReturnObject);
                    PrepareToUpdate(true);
                }
            }
            else
            {
                ((BaseMaster)(this.MasterPage)).JavaScriptAlert(lOpResult.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Adds one restriction to the group held in hidRowEditId, so it depends on the group
        /// having been saved first; the period type and limit are sent only when chosen or filled.
        /// </summary>
        private void Interface_SaveRestriction()
        {
            OperationResult lOpResult;

            DataFieldCollection lDataFields = new DataFieldCollection();
            lDataFields.Add(TableDefinitions.UseRestGroupsXPerUseTypesTd._URG_ID, hidRowEditId.Value);

            // Index 0 is the placeholder from LoadComboPeriodUseTypes, so when it is still
            // selected no period type is sent.
            if (ddlPeriodUseType.SelectedIndex != 0)
                lDataFields.Add(TableDefinitions.UseRestGroupsXPerUseTypesTd._PUT_ID, ddlPeriodUseType.SelectedValue);

            if (!string.IsNullOrEmpty(txtLimit.Text.Trim()))
                lDataFields.Add(TableDefinitions.UseRestGroupsXPerUseTypesTd._URGPUT_PERUSELIMIT, txtLimit.Text);

            lDataFields.Add(TableDefinitions.UseRestGroupsXPerUseTypesTd._URGPUT_REGDATE, DateTime.Now);
            lDataFields.Add(TableDefinitions.UseRestGroupsXPerUseTypesTd._URGPUT_REGUSER, this.SessionUser.TruncName);
            lDataFields.Add(TableDefinitions.UseRestGroupsXPerUseTypesTd._URGPUT_STATUS, RegStatus.Active.ToString());
            lDataFields.Add(TableDefinitions.UseRestrictionGroupsTd._FL_UPDONLYSTATUS, "1");

            lOpResult = UseRestGroupsXPerUseTypes.SaveRegister(LocalInstance.ConnectionInfo, lDataFields);
            if (lOpResult.IsValid)
            {
                ((BaseMaster)(this.MasterPage)).JavaScriptAlert(lOpResult.GetOperationMessages(), BaseMaster.JavaScriptAlertType.Information);
                // After a successful save the grid is reloaded and the inputs are reset to the
                // placeholder and an empty limit for the next entry.
                Interface_LoadRestrictions();
                ddlPeriodUseType.SelectedIndex = 0;
                txtLimit.Text = string.Empty;
                ddlPeriodUseType.Focus();
            }
            else
            {
                ((BaseMaster)(this.MasterPage)).JavaScriptAlert(lOpResult.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Reads the group's restrictions, filtered by the hidden group id, and binds them to the
        /// grid; it runs when entering update mode and after each restriction change.
        /// </summary>
        private void Interface_LoadRestrictions()
        {
            OperationResult lOpResult = new OperationResult();
            DataFieldCollection lDataFields = new DataFieldCollection();
            lDataFields.Add(TableDefinitions.UseRestGroupsXPerUseTypesTd._URG_ID, hidRowEditId.Value);

            lOpResult = UseRestrictionGroups.GetRestrictions(LocalInstance.ConnectionInfo, lDataFields);
            if (lOpResult.IsValid)
            {
                grdRestrictions.DataSource = (DataTable)lOpResult.ReturnObject;
                grdRestrictions.DataBind();
            }
            else
            {
                ((BaseMaster)(this.MasterPage)).JavaScriptAlert(lOpResult.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            this.Interface_LoadPage();
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            this.Interface_SaveRegister();
        }

        protected void btnInsertRestriction_Click(object sender, EventArgs e)
        {
            this.Interface_SaveRestriction();
        }

        /// <summary>
        /// Returns to the list page, the same URL used after a successful update, without saving
        /// form input.
        /// </summary>
        protected void btnBack_Click(object sender, EventArgs e)
        {
            string lRedirectUrl = ((BaseMaster)(this.MasterPage)).BaseURL + "Seltefen/Admin/RestrictionGroups/UseRestrictionGroupsList.aspx";
            Response.Redirect(lRedirectUrl);
        }

        protected void grdRestrictions_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Cell 3 holds a date as bound text, which is parsed and re-rendered in the
                // configured output format; Convert.ToDateTime throws if the cell does not contain
                // a date.
                e.Row.Cells[3].Text = Convert.ToDateTime(e.Row.Cells[3].Text).ToString(LocalInstance.ValidatedSettings.DateOutPut);

                ImageButton lImageButton = (ImageButton)e.Row.FindControl("imbStatus");
                lImageButton.Attributes.Add("style", "width:auto;height:auto;text-align:center;float:none;");
                lImageButton.ToolTip = GetLocalResourceObject("Status_A").ToString();
                // Returning false from the client confirm cancels the postback, so the
                // UpdateStatus command reaches the server only when the user confirms.
                lImageButton.Attributes.Add("onclick", "return window.confirm('" + GetLocalResourceObject("InactivateConfirmation").ToString() + "');");
            }
        }

        protected void grdRestrictions_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            OperationResult lOpResult;
            DataFieldCollection lDataFields;

            if (e.CommandName == "UpdateStatus")
            {
                lOpResult = new OperationResult();
                lDataFields = new DataFieldCollection();

                // CommandArgument is the row index within grdRestrictions.Rows, for example "2"
                // for the third shown row, and that row's hidRowId supplies the restriction id.
                GridViewRow lGridViewRow = grdRestrictions.Rows[Convert.ToInt32(e.CommandArgument)];
                HiddenField lHidRowId = (HiddenField)lGridViewRow.FindControl("hidRowId");

                lDataFields.Add(TableDefinitions.UseRestGroupsXPerUseTypesTd._URGPUT_ID, lHidRowId.Value.ToString());
                // The restriction is not deleted but saved again with Inactive status, along with
                // the current date and user.
                lDataFields.Add(TableDefinitions.UseRestGroupsXPerUseTypesTd._URGPUT_STATUS, RegStatus.Inactive.ToString());
                lDataFields.Add(TableDefinitions.UseRestGroupsXPerUseTypesTd._URGPUT_REGDATE, DateTime.Now);
                lDataFields.Add(TableDefinitions.UseRestGroupsXPerUseTypesTd._URGPUT_REGUSER, this.SessionUser.TruncName);
                // This save sends the flag as "0", where the group save and the restriction insert
                // both send "1".
                lDataFields.Add(TableDefinitions.UseRestGroupsXPerUseTypesTd._FL_UPDONLYSTATUS, "0");

                lOpResult = UseRestGroupsXPerUseTypes.SaveRegister(LocalInstance.ConnectionInfo, lDataFields);
                if (lOpResult.IsValid)
                {
                    Interface_LoadRestrictions();
                    ((BaseMaster)(this.MasterPage)).JavaScriptAlert(lOpResult.GetOperationMessages(), BaseMaster.JavaScriptAlertType.Information);
                }
                else
                {
                    ((BaseMaster)(this.MasterPage)).JavaScriptAlert(lOpResult.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
                }
            }
        }
    }
}
