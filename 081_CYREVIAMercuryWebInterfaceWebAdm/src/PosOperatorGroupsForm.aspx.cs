/*
 * Creates or edits one POS operator group record. On the first request, the RowEditId query value
 * decides the mode. It is stored in the hidRowEditId hidden field ("0" when absent), the status
 * list is filled, and the form is either cleared for insert or filled from the row GetRow returns.
 * Later postbacks rely on that hidden field rather than on gRowEditId, and both the page heading
 * and the save step read it. Saving sends the entered fields to PosOperatorGroups.Save, and a
 * POG_ID is included only in edit mode.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using CYREVIA.Mercury.DataObjects;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class PosOperatorGroupsForm : BaseSeltefenPage
    {
        #region Declare

        /// <summary>
        /// Holds the parsed RowEditId only during the request that set it; on postbacks it stays 0
        /// and hidRowEditId carries the id instead.
        /// </summary>
        int gRowEditId = 0;

        #endregion

        #region Methods

        /// <summary>
        /// Adds the Active item first, so index 0 is Active; PrepareToInsert depends on that order.
        /// </summary>
        private void LoadComboStatus()
        {
            this.ddlStatus.Items.Clear();
            this.ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("status_A").ToString(), RegStatus.Active.ToString()));
            this.ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("status_I").ToString(), RegStatus.Inactive.ToString()));
        }
        /// <summary>
        /// Runs on every request, but only the first request reads the query string and fills the
        /// form, so postbacks keep what the user typed. Any exception, such as a non-numeric
        /// RowEditId, is shown as an alert.
        /// </summary>
        private void Interface_LoadPage()
        {
            try
            {
                this.HasGrid = true;
                this.HasMaskedInput = true;

                LoadHeader();

                if (!Page.IsPostBack)
                {
                    LoadEditMode();
                }

                // Runs after LoadEditMode so that on the first request the hidden field already
                // holds the mode it compares against.
                SetPageH3();
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, 0);
            }
        }
        private void SetPageH3()
        {
            // 0M.ToString() yields "0", the same text LoadEditMode writes for insert mode, so any
            // other value, e.g. "15", selects the edit heading.
            if (this.hidRowEditId.Value.ToString().Trim() == 0M.ToString())
            {
                MasterPage.PageH3 = this.GetLocalResourceObject("PageH3Insert").ToString();
            }
            else
            {
                MasterPage.PageH3 = this.GetLocalResourceObject("PageH3Edit").ToString();
            }
        }
        private void LoadEditMode()
        {
            bool lEditMode = false;

            // A RowEditId that is present but empty is handled like a missing one: insert mode.
            if ((Request.QueryString["RowEditId"] != null) && !string.IsNullOrEmpty(Request.QueryString["RowEditId"].ToString()))
            {
                lEditMode = true;
                // Convert.ToInt32 throws on text such as "abc"; the exception reaches the catch in
                // Interface_LoadPage.
                this.gRowEditId = Convert.ToInt32(Request.QueryString["RowEditId"]);

                // Copies the id into the hidden field so it survives postbacks, where
                // Interface_SaveRegister reads it.
                this.hidRowEditId.Value = this.gRowEditId.ToString();
            }
            else
            {
                this.hidRowEditId.Value = 0M.ToString();
            }


            // The status list must be filled before PrepareToUpdate sets its SelectedValue from
            // the stored row.
            this.LoadComboStatus();


            if (lEditMode)
            {
                PrepareToUpdate();
            }
            else
            {
                PrepareToInsert();
            }
        }
        private void PrepareToInsert()
        {
            this.btnSave.Text = GetLocalResourceObject("btnSave.Insert.Text").ToString();

            this.txtID.Text = string.Empty;
            this.txtDescription.Text = string.Empty;
            // Selects the Active item and locks the list, so the status cannot be chosen when
            // inserting; only PrepareToUpdate enables it again.
            this.ddlStatus.SelectedIndex = 0;
            this.ddlStatus.Enabled = false;

            this.txtDescription.Focus();
        }
        private void PrepareToUpdate()
        {
            this.btnSave.Text = GetLocalResourceObject("btnSave.Update.Text").ToString();

            // A valid result can still carry a null row when no record has this id, which is
            // handled separately from an invalid result.
            OperationResult lResult = WebAdminExternalInterfaces.PosOperatorGroups.GetRow(LocalInstance.ConnectionInfo, this.gRowEditId);
            if (lResult.IsValid)
            {
                DataRow row = (DataRow)lResult.ReturnObject;
                if (row != null)
                {
                    this.txtID.Text = row[TableDefinitions.PosOperatorGroupsTd._POG_ID.Name].ToString();
                    this.txtDescription.Text = row[TableDefinitions.PosOperatorGroupsTd._POG_DESC.Name].ToString();
                    // The stored status text must match a value added by LoadComboStatus;
                    // otherwise setting SelectedValue throws and the catch in Interface_LoadPage
                    // shows the error.
                    this.ddlStatus.SelectedValue = row[TableDefinitions.PosOperatorGroupsTd._POG_STATUS.Name].ToString();

                    this.ddlStatus.Enabled = true;

                    this.txtDescription.Focus();
                }
                else
                {
                    this.MasterPage.JavaScriptAlert(GetLocalResourceObject("REGISTER_NON_EXISTS").ToString(), 0);
                }
            }
            else
            {
                this.MasterPage.JavaScriptAlert(lResult.GetErrorMessages(), 0);
            }
        }
        private void Interface_SaveRegister()
        {
            OperationResult lResult;
            bool lEditMode = false;

            // Obtem os campos em tela.
            DataFieldCollection lData = new DataFieldCollection();


            // A blank description is left out rather than sent empty; non-blank text is stored
            // uppercased, the form the list page also uses when filtering.
            if (this.txtDescription.Text.Trim() != string.Empty)
            {
                lData.Add(TableDefinitions.PosOperatorGroupsTd._POG_DESC, txtDescription.Text.ToUpper());
            }
            lData.Add(TableDefinitions.PosOperatorGroupsTd._POG_STATUS, this.ddlStatus.SelectedValue);
            // Each save stamps the current server time and the session user's name.
            lData.Add(TableDefinitions.PosOperatorGroupsTd._POG_REGDATE, DateTime.Now);
            lData.Add(TableDefinitions.PosOperatorGroupsTd._POG_REGUSER, SessionUser.TruncName);

            //Inclui automaticamente o Campo POG_ID caso seja Update
            if (((string)this.hidRowEditId.Value).DBToDecimal() > 0M)
            {
                // A hidden value above zero means the form was opened for an existing row; in
                // insert mode POG_ID is not sent at all.
                lData.Add(TableDefinitions.PosOperatorGroupsTd._POG_ID, ((string)this.hidRowEditId.Value).DBToDecimal());
                lEditMode = true;
            }

            // "0" marks a full save; the list page sends "1" when it only toggles the status.
            lData.Add(TableDefinitions.PosOperatorGroupsTd._FL_UPDONLYSTATUS, "0");

            lResult = WebAdminExternalInterfaces.PosOperatorGroups.Save(LocalInstance.ConnectionInfo, lData);
            if (lResult.IsValid)
            {
                this.MasterPage.JavaScriptAlert(lResult.GetOperationMessages(), 1);
                // After an update the user returns to the list; after an insert the form is
                // cleared for the next entry, and hidRowEditId stays 0 so the next save is again
                // an insert.
                if (lEditMode)
                {
                    Response.Redirect(MasterPage.BaseURL + @"Seltefen/Admin/PosOperatorGroups/PosOperatorGroupsList.aspx");
                }
                else
                {
                    this.PrepareToInsert();
                }
            }
            else
            {
                this.MasterPage.JavaScriptAlert(lResult.GetErrorMessages(), 0); ;
                return;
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
            this.Interface_SaveRegister();
        }
        protected void btnCancel_Click(object sender, EventArgs e)
        {
            // Leaves without saving, discarding anything typed.
            Response.Redirect(MasterPage.BaseURL + @"Seltefen/Admin/PosOperatorGroups/PosOperatorGroupsList.aspx");
        }
        #endregion
    }

}
