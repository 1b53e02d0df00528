/*
 * Shows one device-parameter record for the device whose id is stored in the session, either empty
 * for a new record or filled for the code passed in the query string. On the first request,
 * Interface_LoadPage fills the status list and calls LoadEditMode, which records the mode in the
 * hidden field hidRowEditId and calls PrepareToInsert or PrepareToUpdate. On a later save
 * postback, Interface_SaveRegister reads that hidden field, because gRowEditId is not kept between
 * requests, and chooses Update or Insert. After a successful save the form goes back to insert
 * mode.
 */
using System;
using System.Data;
using CYREVIA.Mercury.DataObjects;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Interfaces;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class Scm_DeviceParameters_Form : BaseSeltefenPage
    {
        #region Methods

        #region LoadComboStatus

        /// <summary>
        /// Index 0 is the "-1" entry, which Interface_SaveRegister turns into a null status. Index
        /// 1 is "A", the entry that PrepareToInsert selects by position.
        /// </summary>
        private void LoadComboStatus()
        {
            this.ddlStatus.Items.Clear();
            this.ddlStatus.Items.Add(new System.Web.UI.WebControls.ListItem("Todos", "-1"));
            this.ddlStatus.Items.Add(new System.Web.UI.WebControls.ListItem("Ativo", "A"));
            this.ddlStatus.Items.Add(new System.Web.UI.WebControls.ListItem("Inativo", "I"));
        }

        #endregion

        #region LoadPage

        private void Interface_LoadPage()
        {
            try
            {
                // The header is loaded on every request. The list and edit mode load only on the
                // first request, so a postback keeps the values the user typed.
                this.LoadHeader();

                if (!Page.IsPostBack)
                {
                    this.LoadComboStatus();
                    this.LoadEditMode();
                }
            }
            catch (Exception ex)
            {
                // Any exception from loading is shown as an alert instead of an error page.
                this.MasterPage.JavaScriptAlert(ex.Message);
            }
        }

        #endregion

        #region LoadEditMode

        private void LoadEditMode()
        {
            bool entidyEditMode;

            // A missing or empty RowEditId means insert mode. Any other value is converted to a
            // decimal and used as the record code.
            if (this.Request.QueryString["RowEditId"] == null || string.IsNullOrEmpty(this.Request.QueryString["RowEditId"].ToString()))
            {
                entidyEditMode = false;
                this.hidRowEditId.Value = 0M.ToString();
            }
            else
            {
                entidyEditMode = true;
                this.gRowEditId = Request.QueryString["RowEditId"].DBToDecimal();
                // The hidden field holds the code across postbacks, which the gRowEditId field
                // does not.
                this.hidRowEditId.Value = gRowEditId.ToString();
            }

            if (entidyEditMode)
                PrepareToUpdate();
            else
                PrepareToInsert();
        }

        #endregion

        #region PrepareToInsert

        private void PrepareToInsert()
        {
            this.btnInsert.Text = GetLocalResourceObject("btnInsert.Insert.Text").ToString();
            this.hidRowEditId.Value = 0M.ToString();
            this.txtId.Text = string.Empty;
            this.txtDataType.Text = string.Empty;
            this.txtValue.Text = string.Empty;
            this.ddlStatus.ClearSelection();
            // SelectedIndex 1 is "Ativo" ("A"), so a new record starts active and the user cannot
            // change that.
            this.ddlStatus.SelectedIndex = 1;
            this.ddlStatus.Enabled = false;
        }

        #endregion

        #region PrepareToUpdate

        /// <summary>
        /// Set only by LoadEditMode on the first request. On any later request it is back to 0.
        /// </summary>
        private decimal gRowEditId;
        private void PrepareToUpdate()
        {
            this.btnInsert.Text = GetLocalResourceObject("btnInsert.Update.Text").ToString();

            DataTable dataTableAux;
            OperationResult operationResult;
            DataFieldCollection filters;
            // Convert.ToDecimal returns 0 when the session has no "SD_ID".
            decimal SD_ID = Convert.ToDecimal(Session["SD_ID"]);

            filters = new DataFieldCollection();
            // The lookup filters on both the session device id and the code from the query string.
            // Only the first matching row is shown.
            filters.Add(TableDefinitions.ScmDeviceParametersTd._SD_ID, SD_ID);
            filters.Add(TableDefinitions.ScmDeviceParametersTd._SDP_CODE, this.gRowEditId);

            operationResult = ScmDeviceParameters.List(LocalInstance.ConnectionInfo, filters);

            if (operationResult.IsValid)
            {
                dataTableAux = (DataTable)operationResult.ReturnObject;
                if (dataTableAux.Rows.Count > 0)
                {
                    this.txtId.Text = dataTableAux.Rows[0][TableDefinitions.ScmDeviceParametersTd._SDP_CODE.Name].ToString();
                    this.txtValue.Text = dataTableAux.Rows[0][TableDefinitions.ScmDeviceParametersTd._SDP_VALUE.Name].ToString();
                    this.txtDataType.Text = dataTableAux.Rows[0][TableDefinitions.ScmDeviceParametersTd._SDP_DATATYPE.Name].ToString();
                    // The stored status is selected by value, so it needs to be "A" or "I".
                    this.ddlStatus.SelectedValue = dataTableAux.Rows[0][TableDefinitions.ScmDeviceParametersTd._SDP_STATUS.Name].ToString();
                }
                else
                    this.MasterPage.JavaScriptAlert(this.GetLocalResourceObject("REGISTER_NON_EXISTS").ToString(), Alerts.Warning);
            }
            else
            {
                this.MasterPage.JavaScriptAlert(operationResult.GetErrorMessages());
            }
        }

        #endregion

        #region Interface_SaveRegister

        private void Interface_SaveRegister()
        {
            OperationResult operationResult;
            DataFieldCollection entityFields;
            // The device id comes from the session, not from the form, for both insert and update.
            decimal SD_ID = Convert.ToDecimal(Session["SD_ID"]);

            entityFields = new DataFieldCollection();

            entityFields.Add(TableDefinitions.ScmDeviceParametersTd._SD_ID, SD_ID);
            entityFields.Add(TableDefinitions.ScmDeviceParametersTd._SDP_CODE, this.txtId.Text);

            entityFields.Add(TableDefinitions.ScmDeviceParametersTd._SDP_DATATYPE, this.txtDataType.Text);
            entityFields.Add(TableDefinitions.ScmDeviceParametersTd._SDP_VALUE, this.txtValue.Text);

            if (ddlStatus.SelectedValue.ToString() != "-1")
                entityFields.Add(TableDefinitions.ScmDeviceParametersTd._SDP_STATUS, ddlStatus.SelectedValue.ToString());
            else
                entityFields.Add(TableDefinitions.ScmDeviceParametersTd._SDP_STATUS, null);

            entityFields.Add(TableDefinitions.ScmDeviceParametersTd._SDP_REGDATE, DateTime.Now);
            entityFields.Add(TableDefinitions.ScmDeviceParametersTd._SDP_REGUSER, this.SessionUser.TruncName);

            // A hidden value above 0 means update mode. For example, with "12" in the hidden field
            // and "15" typed in txtId, the update is sent with code 12. Only insert mode uses the
            // typed id.
            if (hidRowEditId.Value.DBToDecimal() > 0)
            {
                entityFields[TableDefinitions.ScmDeviceParametersTd._SD_ID] = SD_ID;
                entityFields[TableDefinitions.ScmDeviceParametersTd._SDP_CODE] = hidRowEditId.Value.DBToDecimal();

                operationResult = ScmDeviceParameters.Update(LocalInstance.ConnectionInfo, entityFields);
            }
            else
            {
                operationResult = ScmDeviceParameters.Insert(LocalInstance.ConnectionInfo, entityFields);
            }

            if (operationResult.IsValid)
            {
                this.MasterPage.JavaScriptAlert(operationResult.GetOperationMessages(), Alerts.Warning);
                // After a successful save the form is cleared and the hidden id is set to "0", so
                // the next save inserts a new record.
                PrepareToInsert();
            }
            else
            {
                // On failure the form keeps its values, so the user can correct them and save
                // again.
                this.MasterPage.JavaScriptAlert(operationResult.GetErrorMessages());
            }
        }

        #endregion

        #endregion

        #region Handles

        #region Page_Load

        protected void Page_Load(object sender, EventArgs e)
        {
            this.Interface_LoadPage();
        }

        #endregion

        #region btnInsert_Click

        /// <summary>
        /// Saving is done in Interface_SaveRegister.
        /// </summary>
        protected void btnInsert_Click(object sender, EventArgs e)
        {
            this.Interface_SaveRegister();
        }

        #endregion

        #region btnBack_Click

        /// <summary>
        /// Leaving the form is done by the inherited GoBackPage, and nothing is saved.
        /// </summary>
        protected void btnBack_Click(object sender, EventArgs e)
        {
            this.GoBackPage();
        }

        #endregion

        #endregion
    }
}
