/*
 * Edits one POS operator group, either creating a new record or changing an existing one. On the
 * first request, LoadEditMode reads RowEditId from the query string and stores it in hidRowEditId.
 * It then fills the status list and prepares the controls for update or for insert. The hidden
 * field carries the id across postbacks, and both SetPageH3 and Interface_SaveRegister read it
 * back. Saving builds a DataFieldCollection and passes it to PosOperatorGroups.Save. After a
 * successful save the page either returns to the list or resets the form for another entry.
 */
namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    using System;
    using System.Data;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using CYREVIA.Mercury.DataObjects;
    using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;
    using CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;
    using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;

    /// <summary>
    /// Code Behind for PosOperatorGroupForm page
    /// </summary>
    public partial class PosOperatorGroupsForm : BaseSeltefenPage
    {
        /// <summary>
        /// Variable represents the selected row object
        /// </summary>
        private int gRowEditId = 0;

        /// <summary>
        /// Load dropdownlist status.
        /// </summary>
        private void LoadComboStatus()
        {
            // Clearing first means a rebuild never leaves duplicate options.
            ddlStatus.Items.Clear();
            // The option values are the RegStatus names. PrepareToUpdate matches the stored status
            // against these values, and the save stores whichever one is selected.
            ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("status_A").ToString(), RegStatus.Active.ToString()));
            ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("status_I").ToString(), RegStatus.Inactive.ToString()));
        }
        
        /// <summary>
        /// Load controls and its properties before page rendered.
        /// </summary>
        private void Interface_LoadPage()
        {
            // Any exception ends up here, including a non-numeric RowEditId raised in
            // LoadEditMode, and its message is shown as an error alert.
            try
            {
                HasGrid = true;
                HasMaskedInput = true;
                LoadHeader();

                // Defaults are set only on the first request. On postbacks the controls keep their
                // posted values, and the record id survives only in hidRowEditId, because
                // gRowEditId starts at 0 on every new page instance.
                if (!this.Page.IsPostBack)
                {
                    LoadEditMode();
                }

                // This runs on every request and after LoadEditMode, so the heading reads a hidden
                // field that has already been set.
                SetPageH3();
            }
            catch (Exception ex)
            {
                ((BaseMaster)base.MasterPage).JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Method that define page H3
        /// </summary>
        private void SetPageH3()
        {
            // Any value other than "0" gives the edit heading. For example, "12" shows the edit
            // heading and "0" shows the insert heading.
            if (hidRowEditId.Value.ToString().Trim() != 0.ToString())
                MasterPage.PageH3 = GetLocalResourceObject("PageH3Edit").ToString();
            else
                MasterPage.PageH3 = GetLocalResourceObject("PageH3Insert").ToString();
        }

        /// <summary>
        /// Method that starts the default value of the controls in insert or edit mode.
        /// </summary>
        private void LoadEditMode()
        {
            bool blnRetorno = false;
            if (Request.QueryString["RowEditId"] != null && !String.IsNullOrEmpty(Request.QueryString["RowEditId"].ToString()))
            {
                blnRetorno = true;
                // Convert.ToInt32 throws on non-numeric text. For example, ?RowEditId=12 sets
                // gRowEditId to 12 and the hidden field to "12", and PrepareToUpdate then loads
                // row 12.
                gRowEditId = Convert.ToInt32(Request.QueryString["RowEditId"]);
                hidRowEditId.Value = gRowEditId.ToString();
            }
            else
            {
                hidRowEditId.Value = 0.ToString();
            }

            // The combo must be filled before PrepareToUpdate sets SelectedValue or
            // PrepareToInsert sets SelectedIndex, so that those selections have items to match.
            LoadComboStatus();

            if (blnRetorno)
                PrepareToUpdate();
            else
                PrepareToInsert();
        }

        /// <summary>
        /// Method that prepares the default value of the controls to create  mode.
        /// </summary>
        private void PrepareToInsert()
        {
            btnSave.Text = GetLocalResourceObject("btnSave.Insert.Text").ToString();
            this.txtID.Text = string.Empty;
            this.txtDescription.Text = string.Empty;
            // Index 0 is Active, following the order in LoadComboStatus. With the list disabled,
            // every new record starts as active.
            this.ddlStatus.SelectedIndex = 0;
            this.ddlStatus.Enabled = false;
            txtDescription.Focus();
        }

        /// <summary>
        /// Method that prepares the default value of the controls to update mode.
        /// </summary>
        private void PrepareToUpdate()
        {
            btnSave.Text = GetLocalResourceObject("btnSave.Update.Text").ToString();

            // This reads gRowEditId, which LoadEditMode has just set from the query string.
            OperationResult objOperationResult = PosOperatorGroups.GetRow(LocalInstance.ConnectionInfo, gRowEditId);

            if (objOperationResult.IsValid)
            {
                DataRow pPosOperatorGroups = (System.Data.DataRow)objOperationResult.ReturnObject;

                // A valid result with no row means the id does not exist, which is reported in the
                // else branch.
                if (pPosOperatorGroups != null)
                {
                    txtID.Text = pPosOperatorGroups[TableDefinitions.PosOperatorGroupsTd._POG_ID.Name].ToString();
                    txtDescription.Text = pPosOperatorGroups[TableDefinitions.PosOperatorGroupsTd._POG_DESC.Name].ToString();
                    // The stored status must equal one of the option values. The list is enabled
                    // only here, so status can be changed on the form only for an existing row.
                    ddlStatus.SelectedValue = pPosOperatorGroups[TableDefinitions.PosOperatorGroupsTd._POG_STATUS.Name].ToString();
                    ddlStatus.Enabled = true;
                    this.txtDescription.Focus();
                }
                else
                {
                    MasterPage.JavaScriptAlert(GetLocalResourceObject("REGISTER_NON_EXISTS").ToString(), BaseMaster.JavaScriptAlertType.Error);
                }
            }
            else
            {
                MasterPage.JavaScriptAlert(objOperationResult.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Method that saves the record
        /// </summary>
        private void Interface_SaveRegister()
        {
            bool isInsert = false;
            OperationResult objOperationResult;
            DataFieldCollection objDataFieldCollection = new DataFieldCollection();

            // A blank or whitespace-only description is left out of the collection entirely. A
            // non-blank one is stored in upper case without trimming.
            if (txtDescription.Text.Trim() != string.Empty)
                objDataFieldCollection.Add(TableDefinitions.PosOperatorGroupsTd._POG_DESC, txtDescription.Text.ToUpper());

            objDataFieldCollection.Add(TableDefinitions.PosOperatorGroupsTd._POG_STATUS, ddlStatus.SelectedValue);
            // The registration date and user are stamped on every save, whether it is an insert or
            // an update.
            objDataFieldCollection.Add(TableDefinitions.PosOperatorGroupsTd._POG_REGDATE, DateTime.Now);
            objDataFieldCollection.Add(TableDefinitions.PosOperatorGroupsTd._POG_REGUSER, SessionUser.TruncName);

            // A positive hidden id, as in edit mode, adds POG_ID so the save targets that row. A
            // value of "0" sends no id. The flag set here decides which branch runs after a
            // successful save.
            if (Extensions.DBToDecimal(hidRowEditId.Value) > 0)
            {
                objDataFieldCollection.Add(TableDefinitions.PosOperatorGroupsTd._POG_ID, Extensions.DBToDecimal(hidRowEditId.Value));
                isInsert = true;
            }

            // Sending "0" here passes the full field set. The list page's status toggle sends "1"
            // instead.
            objDataFieldCollection.Add(TableDefinitions.PosOperatorGroupsTd._FL_UPDONLYSTATUS, "0");
            objOperationResult = PosOperatorGroups.Save(LocalInstance.ConnectionInfo, objDataFieldCollection);

            if (objOperationResult.IsValid)
            {
                MasterPage.JavaScriptAlert(objOperationResult.GetOperationMessages(), BaseMaster.JavaScriptAlertType.Success);
                string strPage;

                // When an id was sent, the page returns to the list. Otherwise PrepareToInsert
                // clears the form, and because hidRowEditId is still "0" in that branch, the next
                // save again sends no id.
                if (isInsert)
                {
                    strPage = MasterPage.BaseURL + "Seltefen/Admin/PosOperatorGroups/PosOperatorGroupsList.aspx";
                    Response.Redirect(strPage);
                }
                else
                {
                    PrepareToInsert();
                }
            }
            else
            {
                MasterPage.JavaScriptAlert(objOperationResult.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
            }
        }

        #region Events
        /// <summary>
        /// Page load event
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }

        /// <summary>
        /// Save event realized by btnSave.
        /// </summary>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // Saving happens only on this button's postback.
            Interface_SaveRegister();
        }

        /// <summary>
        /// Cancel button event where the method is responsible for driving the page to PosOperatorGroupsList.
        /// </summary>
        protected void btnCancel_Click(object sender, EventArgs e)
        {
            // Returns to the list without saving anything.
            String strPage = ((BaseMaster)base.MasterPage).BaseURL + "Seltefen/Admin/PosOperatorGroups/PosOperatorGroupsList.aspx";
            Response.Redirect(strPage);
        }

        #endregion
    }
}
