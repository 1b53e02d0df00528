/*
 * An ASP.NET Web Forms page that creates or edits a single provider-conditions fee record. On the
 * first request it fills the status list, the modality list from active provider conditions, and a
 * hidden field with serialized JSON. It then chooses insert or edit mode from the RowEditId query
 * value. Saving gathers the filled controls and the hidden row id into a DataFieldCollection. A
 * positive id makes the save an update that redirects to the list; otherwise the returned new id
 * is stored and the form switches to update mode. Failures in the private steps are caught and
 * shown as master-page JavaScript alerts.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class ProviderConditionsFeeForm : BaseSeltefenPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on every request, postbacks included. The data loading inside
            // Interface_LoadPage is limited to the first request.
            Interface_LoadPage();
        }

        protected void btnBack_Click(object sender, EventArgs e)
        {
            // Returns to the list page and discards any unsaved input.
            Response.Redirect(((BaseMaster)MasterPage).BaseURL + "Seltefen/Admin/ProviderConditionsFee/ProviderConditionsFeeList.aspx");
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            Interface_SaveRegister();
        }

        #region - Internal -
        /// <summary>
        /// A page instance lives for only one request, so this field is lost between postbacks.
        /// hidRowEditId is what carries the id across requests, which is why the save reads the
        /// hidden field instead.
        /// </summary>
        private int gRowEditId;
        private void Interface_LoadPage()
        {
            try
            {
                this.HasMaskedInput = true;
                LoadHeader();

                // Lists and field values are loaded only on the first request. On postbacks the
                // controls restore their items and selections from view state, so reloading here
                // would overwrite what the user chose.
                if (!Page.IsPostBack)
                {
                    LoadComboStatus();
                    LoadComboLedSettings();
                    LoadIntervalTypes();
                    // Sets a default status before the mode is chosen. The edit path later
                    // replaces it with the stored status, and the insert path selects the first
                    // item, which is Active.
                    ddlStatus.SelectedValue = RegStatus.Active.ToString();
                    LoadEditMode();
                }
            }
            catch (Exception ex)
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(ex.Message);
            }
        }

        private void LoadEditMode()
        {
            try
            {
                bool IsEditMode;

                // A missing or empty RowEditId means insert mode with hidden id "0". A non-numeric
                // value makes Convert.ToInt32 throw; the catch shows the message, and neither
                // prepare method runs.
                if (Request.QueryString["RowEditId"] == null || string.IsNullOrEmpty(Request.QueryString["RowEditId"].ToString()))
                {
                    IsEditMode = false;
                    hidRowEditId.Value = 0.ToString();
                }
                else
                {
                    IsEditMode = true;
                    this.gRowEditId = Convert.ToInt32(Request.QueryString["RowEditId"]);
                    hidRowEditId.Value = gRowEditId.ToString();
                }

                // Rebuilds the status list before either prepare method sets its selection.
                LoadComboStatus();

                if (IsEditMode)
                    this.PrepareToUpdate(false);
                else
                    this.PrepareToInsert();

            }
            catch (Exception ex)
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(ex.Message);
            }
        }

        private void LoadIntervalTypes()
        {
            try
            {
                // Calls GetJSONProviderConditions with an empty field collection. The resulting
                // dictionary is serialized to JSON in a hidden field so it travels to the browser
                // with the page. If ReturnObject is not that dictionary type, the cast throws and
                // the catch shows the message.
                OperationResult result = DataObjects.ProviderConditions.GetJSONProviderConditions(LocalInstance.ConnectionInfo, new DataFieldCollection());
                if (result.IsValid)
                {
                    System.Web.Script.Serialization.JavaScriptSerializer oSerializer = new System.Web.Script.Serialization.JavaScriptSerializer();
                    string sJSON = oSerializer.Serialize((Dictionary<string, DataObjects.ProviderConditionsJSON>)result.ReturnObject);
                    hidPrvCondInterType.Value = sJSON;
                }
                else
                {
                    ((BaseMaster)MasterPage).JavaScriptAlert(result.GetErrorMessages());
                }
            }
            catch (Exception ex)
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(ex.Message);
            }
        }

        private void PrepareToInsert()
        {
            try
            {
                // Insert mode clears the inputs and pins the status to the first item, Active. The
                // status list is disabled so the user cannot change it on insert.
                btnSave.Text = (string)GetLocalResourceObject("btnSave.Text");
                txtAdministrativeFee.Text = string.Empty;
                txtCardNumber1.Text = string.Empty;
                txtCardNumber2.Text = string.Empty;
                txtExternalID.Text = string.Empty;
                txtPercentageRequest.Text = string.Empty;
                ddlStatus.SelectedIndex = 0;
                ddlStatus.Enabled = false;
                txtCardNumber1.Focus();
            }
            catch (Exception ex)
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(ex.Message);
            }
        }

        private void LoadComboStatus()
        {
            try
            {
                ddlStatus.Items.Clear();
                // Item values are enum names, for example RegStatus.Active gives "Active".
                // PrepareToUpdate selects by the stored status string, so a stored value that is
                // not one of these names makes the SelectedValue assignment throw.
                ddlStatus.Items.Add(new ListItem((string)GetLocalResourceObject("status_A"), RegStatus.Active.ToString()));
                ddlStatus.Items.Add(new ListItem((string)GetLocalResourceObject("status_I"), RegStatus.Inactive.ToString()));
            }
            catch (Exception ex)
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(ex.Message);
            }
        }

        private void Interface_SaveRegister()
        {
            OperationResult result;

            bool blIsUpdateMode = false;
            try
            {
                DataFieldCollection oFields = new DataFieldCollection();

                // "-1" is the placeholder value added in LoadComboLedSettings. The modality id and
                // its displayed text, used as the description, are sent only when a real item is
                // chosen.
                if (dllModality.SelectedValue != "-1")
                {
                    oFields.Add(DataObjectsTd.ProviderConditionsFeeTd._PC_ID, dllModality.SelectedValue);
                    oFields.Add(DataObjectsTd.ProviderConditionsFeeTd._PCF_DESCRIPTION, dllModality.SelectedItem.Text);
                }

                // The status list has no "-1" item, so this check passes for both Active and
                // Inactive.
                if (ddlStatus.SelectedValue != "-1")
                    oFields.Add(DataObjectsTd.ProviderConditionsFeeTd._PCF_STATUS, ddlStatus.SelectedValue);

                // Empty text boxes are left out of the collection rather than sent as values.
                if (!string.IsNullOrEmpty(txtAdministrativeFee.Text))
                    oFields.Add(DataObjectsTd.ProviderConditionsFeeTd._PCF_ADMINISTRATIVEFEE, txtAdministrativeFee.Text.DBToDecimal());

                if (!string.IsNullOrEmpty(txtExternalID.Text))
                    oFields.Add(DataObjectsTd.ProviderConditionsFeeTd._PCF_EXTCODE, txtExternalID.Text);

                if (!string.IsNullOrEmpty(txtCardNumber1.Text))
                    oFields.Add(DataObjectsTd.ProviderConditionsFeeTd._PCF_INTERVALINI, txtCardNumber1.Text.DBToDecimal());

                if (!string.IsNullOrEmpty(txtCardNumber2.Text))
                    oFields.Add(DataObjectsTd.ProviderConditionsFeeTd._PCF_INTERVALEND, txtCardNumber2.Text.DBToDecimal());

                if (!string.IsNullOrEmpty(txtPercentageRequest.Text))
                    oFields.Add(DataObjectsTd.ProviderConditionsFeeTd._PCF_PERCENTONREQUEST, txtPercentageRequest.Text.DBToDecimal());

                // The hidden id decides insert versus update. LoadEditMode stores "0" for a new
                // record. A query of RowEditId=42 stores "42", which adds _PCF_ID 42 here and
                // makes the save an update of record 42.
                if (hidRowEditId.Value.DBToDecimal() > 0)
                {

                    oFields.Add(DataObjectsTd.ProviderConditionsFeeTd._PCF_ID, hidRowEditId.Value.DBToDecimal());
                    blIsUpdateMode = true;
                }

                // Every save from this form stamps the server's local time and the trimmed session
                // user name, and sends _FL_UPDONLYSTATUS as 0.
                oFields.Add(DataObjectsTd.ProviderConditionsFeeTd._PCF_REGDATE, DateTime.Now);
                oFields.Add(DataObjectsTd.ProviderConditionsFeeTd._PCF_REGUSER, SessionUser.TruncName.Trim());
                oFields.Add(DataObjectsTd.ProviderConditionsFeeTd._FL_UPDONLYSTATUS, 0);
                result = DataObjects.ProviderConditionsFee.Save(LocalInstance.ConnectionInfo, oFields);

                if (result.IsValid)
                {
                    ((BaseMaster)MasterPage).JavaScriptAlert(result.GetOperationMessages(), BaseMaster.JavaScriptAlertType.Success);

                    // After an update the user goes back to the list. After an insert the user
                    // stays on the form.
                    if (blIsUpdateMode)
                        Response.Redirect(((BaseMaster)MasterPage).BaseURL + "Seltefen/Admin/ProviderConditionsFee/ProviderConditionsFeeList.aspx");
                    else
                    {
                        // Stores the new id returned by Save in the hidden field, so the next
                        // click on Save updates this record instead of inserting a second one.
                        // PrepareToUpdate(true) only relabels the button and keeps the values
                        // already entered.
                        hidRowEditId.Value = result.ReturnObject.ToString();
                        gRowEditId = Convert.ToInt32(result.ReturnObject);
                        this.PrepareToUpdate(true);
                    }
                }
                else
                {
                    ((BaseMaster)MasterPage).JavaScriptAlert(result.GetErrorMessages());
                }

            }
            catch (Exception ex)
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(ex.Message);
            }
        }

        private void LoadComboLedSettings()
        {
            OperationResult result;
            DataFieldCollection oFields = new DataFieldCollection();

            try
            {
                // Clearing first stops repeated calls from duplicating items. AppendDataBoundItems
                // keeps the placeholder added before DataBind, which would otherwise be replaced
                // by the bound rows.
                dllModality.Items.Clear();
                dllModality.AppendDataBoundItems = true;
                dllModality.DataTextField = DataObjectsTd.ProviderConditionsTd._PC_DESCRIPTION.Name;
                dllModality.DataValueField = DataObjectsTd.ProviderConditionsTd._PC_ID.Name;
                dllModality.Items.Add(new ListItem((string)GetLocalResourceObject("SelectItemDropDownList"), "-1"));
                // Only active provider conditions are listed. If an edited record refers to an
                // inactive one, selecting its PC_ID in PrepareToUpdate throws and is shown as an
                // alert.
                oFields.Add(DataObjectsTd.ProviderConditionsTd._PC_STATUS, RegStatus.Active.ToString());
                result = DataObjects.ProviderConditions.List(LocalInstance.ConnectionInfo, oFields);

                if (result.IsValid)
                {
                    dllModality.DataSource = (System.Data.DataTable)result.ReturnObject;
                    dllModality.DataBind();
                }
                else
                {
                    ((BaseMaster)MasterPage).JavaScriptAlert(result.GetErrorMessages());
                }
            }
            catch (Exception ex)
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(ex.Message);
            }
        }

        private void PrepareToUpdate(bool pAfterInsert)
        {
            OperationResult result;
            DataFieldCollection oDataFields;
            System.Data.DataTable dtbRegister;
            try
            {
                btnSave.Text = (string)GetLocalResourceObject("btnSave.Update.Text");
                txtCardNumber1.Focus();

                // After an insert the controls already hold the user's values, so nothing is
                // reloaded and the hidden id set by the caller is kept.
                if (pAfterInsert)
                    hidRowEditId.Value = hidRowEditId.Value.ToString();
                else
                {
                    oDataFields = new DataFieldCollection();
                    oDataFields.Add(DataObjectsTd.ProviderConditionsFeeTd._PCF_ID, gRowEditId);
                    // The list is filtered by _PCF_ID and only the first returned row fills the
                    // form. An empty result shows the REGISTER_NON_EXISTS message instead.
                    result = DataObjects.ProviderConditionsFee.List(LocalInstance.ConnectionInfo, oDataFields);

                    if (result.IsValid)
                    {
                        dtbRegister = ((System.Data.DataTable)result.ReturnObject);
                        if (dtbRegister != null && dtbRegister.Rows.Count > 0)
                        {
                            dllModality.SelectedValue = dtbRegister.Rows[0][DataObjectsTd.ProviderConditionsFeeTd._PC_ID.Name].ToString();
                            txtAdministrativeFee.Text = dtbRegister.Rows[0][DataObjectsTd.ProviderConditionsFeeTd._PCF_ADMINISTRATIVEFEE.Name].DBToDecimal().ToString();
                            txtExternalID.Text = dtbRegister.Rows[0][DataObjectsTd.ProviderConditionsFeeTd._PCF_EXTCODE.Name].ToString();
                            // The percentage is shown with four decimals, so 2.5 appears as
                            // "2.5000". The other decimals use the default ToString with the
                            // current culture's separator.
                            txtPercentageRequest.Text = dtbRegister.Rows[0][DataObjectsTd.ProviderConditionsFeeTd._PCF_PERCENTONREQUEST.Name].DBToDecimal().ToString("0.0000");
                            txtCardNumber1.Text = dtbRegister.Rows[0][DataObjectsTd.ProviderConditionsFeeTd._PCF_INTERVALINI.Name].DBToDecimal().ToString();
                            txtCardNumber2.Text = dtbRegister.Rows[0][DataObjectsTd.ProviderConditionsFeeTd._PCF_INTERVALEND.Name].DBToDecimal().ToString();
                            ddlStatus.SelectedValue = dtbRegister.Rows[0][DataObjectsTd.ProviderConditionsFeeTd._PCF_STATUS.Name].ToString();
                            // Status is enabled only in edit mode, so it can be changed only on
                            // existing records.
                            ddlStatus.Enabled = true;
                        }
                        else
                        {
                            ((BaseMaster)MasterPage).JavaScriptAlert((string)GetLocalResourceObject("REGISTER_NON_EXISTS"));
                        }

                    }
                    else
                    {
                        ((BaseMaster)MasterPage).JavaScriptAlert(result.GetErrorMessages());
                    }
                }
            }
            catch (Exception ex)
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(ex.Message);
            }
        }
        #endregion
    }
}
