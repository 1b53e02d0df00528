/*
 * Drives an admin page that either inserts a new device supplier or edits an existing one. On the
 * first request the RowEditId query string picks the mode: with a value the row is fetched and
 * shown with its code locked, and without one the fields are cleared and the status selector is
 * hidden. The chosen id is written to a hidden field so that each postback can restore it into
 * gRowEditId before permissions are applied. Saving builds a field collection from the inputs,
 * checks the insert or edit permission again, calls DeviceSupplier.Save and then reloads the form
 * in the same mode.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class DeviceSupplierForm : BaseSeltefenPage
    {

        /// <summary>
        /// Id of the row being edited; zero means insert mode. The field does not survive a
        /// postback, so Interface_LoadPage restores it from hidRowEditId on each request.
        /// </summary>
        private decimal gRowEditId;

        #region "Page Utility Methods"
        private void ApplyPermissions()
        {
            // A positive id means edit mode, so the save button follows the edit permission;
            // otherwise it follows the insert permission.
            if (gRowEditId > 0)
                btnSave.Enabled = Permissions.CanEdit(AreaCode.AdmWastePackageSupplier);
            else
                btnSave.Enabled = Permissions.CanInsert(AreaCode.AdmWastePackageSupplier);
        }

        private void LoadComboStatus()
        {
            ddlDSU_STATUS.Items.Clear();
            // The values "A" and "I" must match the stored status codes, because PrepareToUpdate
            // selects the stored value in this list.
            ddlDSU_STATUS.Items.Add(new ListItem(GetLocalResourceObject("STATUS_A").ToString(), "A"));
            ddlDSU_STATUS.Items.Add(new ListItem(GetLocalResourceObject("STATUS_I").ToString(), "I"));
        }

        private void Interface_LoadPage()
        {
            try
            {
                HasMaskedInput = true;

                LoadHeader();

                // LoadEditMode sets gRowEditId on the first request, and the hidden field supplies
                // it on postbacks. ApplyPermissions has to run after this step because it reads
                // gRowEditId.
                if (!Page.IsPostBack)
                    LoadEditMode();
                else
                    gRowEditId = hidRowEditId.Value.Trim().DBToDecimal();

                ApplyPermissions();
            }
            catch (Exception ex)
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(ex.Message);
            }
        }

        private void LoadEditMode()
        {

            Boolean lIsEditMode;

            // Example: ?RowEditId=12 gives gRowEditId 12, a hidden value of "12" and edit mode. A
            // missing or empty parameter stores "0" and gives insert mode.
            if (Request.QueryString["RowEditId"] != null && !string.IsNullOrEmpty(Request.QueryString["RowEditId"].ToString()))
            {
                lIsEditMode = true;
                gRowEditId = Request.QueryString["RowEditId"].DBToDecimal();
                hidRowEditId.Value = gRowEditId.ToString();
            }
            else
            {
                lIsEditMode = false;
                hidRowEditId.Value = 0.ToString();
            }

            if (lIsEditMode)
                PrepareToUpdate();
            else
                PrepareToInsert();
        }

        private void PrepareToInsert()
        {
            btnSave.Text = GetLocalResourceObject("btnSave.Insert.Text").ToString();
            txtDSU_CODE.Text = string.Empty;
            txtDSU_NAME.Text = string.Empty;
            // A hidden status block also tells Interface_SaveRegister to store RegStatus.Active
            // instead of reading the drop-down.
            divDSU_STATUS.Visible = false;
            txtDSU_CODE.Focus();
        }

        private void PrepareToUpdate()
        {

            btnSave.Text = GetLocalResourceObject("btnSave.Update.Text").ToString();
            OperationResult lResult = DeviceSupplier.GetRow(LocalInstance.ConnectionInfo, gRowEditId);
            DataRow lDataRow;

            if (lResult.IsValid)
            {
                lDataRow = (DataRow)lResult.ReturnObject;
                if (lDataRow != null)
                {
                    // The status list is filled only here, in edit mode, and it must be filled
                    // before SelectedValue is set below.
                    LoadComboStatus();
                    // The code cannot be changed once the row exists; only the name and status
                    // stay editable.
                    txtDSU_CODE.Enabled = false;
                    txtDSU_CODE.Text = lDataRow[TableDefinitions.DeviceSupplierTd._DSU_CODE.Name].ToString();
                    txtDSU_NAME.Text = lDataRow[TableDefinitions.DeviceSupplierTd._DSU_NAME.Name].ToString();
                    ddlDSU_STATUS.SelectedValue = lDataRow[TableDefinitions.DeviceSupplierTd._DSU_STATUS.Name].ToString();
                    txtDSU_NAME.Focus();
                }
                else
                {
                    ((BaseMaster)MasterPage).JavaScriptAlert(GetLocalResourceObject("REGISTER_NON_EXISTS").ToString(), InterfaceMessageType.Information);
                }
            }
            else
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(lResult.GetErrorMessages());
            }
        }

        private void Interface_SaveRegister()
        {
            OperationResult lResult;
            bool isUpdate = false;
            DataFieldCollection lData = new DataFieldCollection();
            // Code and name are upper-cased before they are saved.
            lData.Add(TableDefinitions.DeviceSupplierTd._DSU_CODE, txtDSU_CODE.Text.ToUpper());
            lData.Add(TableDefinitions.DeviceSupplierTd._DSU_NAME, txtDSU_NAME.Text.ToUpper());
            // The visibility of the status block doubles as the mode flag: it is hidden only by
            // PrepareToInsert.
            if (!divDSU_STATUS.Visible)
                lData.Add(TableDefinitions.DeviceSupplierTd._DSU_STATUS, RegStatus.Active);
            else
                lData.Add(TableDefinitions.DeviceSupplierTd._DSU_STATUS, ddlDSU_STATUS.SelectedValue);
            lData.Add(TableDefinitions.DeviceSupplierTd._DSU_REGDATE, DateTime.Now);
            lData.Add(TableDefinitions.DeviceSupplierTd._DSU_REGUSER, SessionUser.TruncName);

            // The mode comes from the hidden field. If the matching permission is missing, the
            // method returns without a message.
            if (hidRowEditId.Value.DBToDecimal() > 0) isUpdate = true;
            if (isUpdate ? !Permissions.CanEdit(AreaCode.AdmWastePackageSupplier) : !Permissions.CanInsert(AreaCode.AdmWastePackageSupplier))
                return;
            // Insert and update use the same call, so DeviceSupplier.Save decides which one
            // happens.
            lResult = DeviceSupplier.Save(LocalInstance.ConnectionInfo, lData);

            if (lResult.IsValid)
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(lResult.GetOperationMessages(), InterfaceMessageType.Information);

                // After a successful update the row is read back from the database. After an
                // insert the form is cleared for the next entry.
                if (isUpdate)
                {
                    gRowEditId = hidRowEditId.Value.Trim().DBToDecimal();
                    PrepareToUpdate();
                }
                else
                    PrepareToInsert();
            }
            else
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(lResult.GetErrorMessages());
            }
        }

        #endregion

        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            Interface_SaveRegister();
        }

        protected void btnBack_Click(object sender, EventArgs e)
        {
            string url;
            url = ((BaseMaster)MasterPage).BaseURL + "Seltefen/Admin/DeviceSupplier/DeviceSupplierList.aspx";
            Response.Redirect(url);
        }

    }

}
