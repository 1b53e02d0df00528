/*
 * Creates or edits one provider conditions fee record. On the first request, Interface_LoadPage
 * fills the status and modality lists and puts the interval-type data as JSON in a hidden field.
 * LoadEditMode then reads RowEditId from the query string to pick insert or update mode. The
 * record id is carried between postbacks in hidRowEditId, because gRowEditId only lives for one
 * request. Interface_SaveRegister builds the field collection from the filled inputs and saves it.
 * After an update it returns to the list; after an insert it switches the form to update mode with
 * the new id.
 */
#region Using Directives

using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.DataObjects;
using CYREVIA.Mercury.DataObjects.DataObjectsTd;
using System.Collections.Generic;
using System.Web.Script.Serialization;
using DataObjectsTd = CYREVIA.Mercury.DataObjects.DataObjectsTd;

#endregion

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    /// <summary>
    /// Register Provider Conditions Fee
    /// </summary>
    public partial class ProviderConditionsFeeForm : BaseSeltefenPage
    {
        /// <summary>
        /// Id of the record being edited, valid only for the current request, because the page
        /// object is rebuilt on each postback. It is set by LoadEditMode from the query string or
        /// by Interface_SaveRegister from the id returned by an insert, and PrepareToUpdate(false)
        /// reads it to load the record.
        /// </summary>
        private int gRowEditId;

        #region "Control event handlers"



        /// <summary>
        /// Executes on loading the page. 
        /// </summary>   
        /// <param name="sender">The source of the event.
        /// <typeparam name="object">object</typeparam>
        /// </param>
        /// <param name="e">The event data.
        /// <typeparam name="EventArgs">EventArgs</typeparam>
        /// </param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // All loading work, including the first-request check, happens in Interface_LoadPage.
            Interface_LoadPage();
        }

        /// <summary>
        /// Returns to the ProviderConditionsFeeList page.
        /// </summary>  
        protected void btnBack_Click(object sender, EventArgs e)
        {
            // Same list address that Interface_SaveRegister redirects to after a successful
            // update.
            string URL = this.MasterPage.BaseURL + "Seltefen/Admin/ProviderConditionsFee/ProviderConditionsFeeList.aspx";
            Response.Redirect(URL);
        }

        /// <summary>
        /// Executes on a save/insert button pressed.
        /// </summary>  
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // Insert and update share one handler; the hidden record id decides which one runs.
            Interface_SaveRegister();
        }        

        /// <summary>
        /// Chooses insert or update mode from the query string, and leaves hidRowEditId holding
        /// either the record id or zero for later saves.
        /// </summary>
        private void LoadEditMode()
        {
            try
            {
                bool hasRowEditId;
                // The value must parse as an Int32. For "?RowEditId=15", gRowEditId becomes 15 and
                // the hidden field "15". A non-numeric value makes Convert.ToInt32 throw, and the
                // catch below turns that into an error alert.
                if (Request.QueryString["RowEditId"] != null && !string.IsNullOrEmpty(Request.QueryString["RowEditId"].ToString()))
                {
                    hasRowEditId = true;
                    gRowEditId = Convert.ToInt32(Request.QueryString["RowEditId"]);
                    hidRowEditId.Value = gRowEditId.ToString();
                }
                else
                {
                    hasRowEditId = false;
                    // Zero in the hidden field is what Interface_SaveRegister treats as insert
                    // mode, because it only adds an id when the value is greater than 0.
                    hidRowEditId.Value = (0m).ToString();
                }

                // The status list is rebuilt here, so the selection made earlier in
                // Interface_LoadPage is reset. Each mode below sets the status selection itself.
                LoadComboStatus();
                if (hasRowEditId)
                {
                    // false tells PrepareToUpdate to read the record from the database using
                    // gRowEditId, which was set just above.
                    PrepareToUpdate(false);
                }
                else
                {
                    PrepareToInsert();
                }

            }
            catch (Exception e)
            {
                // Errors are reported as a client alert and the page still renders with whatever
                // was loaded.
                this.MasterPage.JavaScriptAlert(e.Message, (Byte)BaseMaster.JavaScriptAlertType.Error);
            }
        }
        /// <summary>
        /// Loads the provider conditions interval types into a hidden field as JSON.
        /// </summary>
        private void LoadIntervalTypes()
        {
            // Sends the whole set of provider conditions, with no filter, since the condition
            // collection is empty, to the page as a JSON object. JavaScriptSerializer writes each
            // dictionary key as a property name.
            try
            {
                OperationResult rsProviderCondition = DataObjects.DataObjects.ProviderConditions.GetJSONProviderConditions(LocalInstance.ConnectionInfo, new DataFieldCollection());

                if (rsProviderCondition.IsValid)
                {
                    JavaScriptSerializer oSerializer = new JavaScriptSerializer();

                    // The cast assumes ReturnObject holds a string-keyed dictionary. Any other
                    // type throws, and the catch below reports it.
                    var lstConditionsJSON = (Dictionary<string, Mercury.DataObjects.DataObjects.ProviderConditionsJSON>)rsProviderCondition.ReturnObject;
                    var strJSON = oSerializer.Serialize(lstConditionsJSON);
                    hidPrvCondInterType.Value = strJSON;
                }
                else
                {
                    this.MasterPage.JavaScriptAlert(rsProviderCondition.GetErrorMessages(), (Byte)BaseMaster.JavaScriptAlertType.Error);
                }
            }
            catch (Exception e)
            {
                this.MasterPage.JavaScriptAlert(e.Message, (Byte)BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Clears form to accept data.
        /// </summary>
        private void PrepareToInsert()
        {
            try
            {
                // Gives the save button its insert caption. PrepareToUpdate swaps it for the
                // update caption.
                btnSave.Text = this.GetLocalResourceObject("btnSave.Text").ToString();
                txtAdministrativeFee.Text = string.Empty;
                txtCardNumber1.Text = string.Empty;
                txtCardNumber2.Text = string.Empty;
                txtExternalID.Text = string.Empty;
                txtPercentageRequest.Text = string.Empty;
                // Index 0 is the Active entry, which LoadComboStatus adds first. The list is
                // disabled so a new record cannot be given another status.
                ddlStatus.SelectedIndex = 0;
                ddlStatus.Enabled = false;
                txtCardNumber1.Focus();
            }
            catch (Exception e)
            {
                this.MasterPage.JavaScriptAlert(e.Message, (Byte)BaseMaster.JavaScriptAlertType.Error);
            }
        }

        #endregion
              
        /// <summary>
        /// Loads the combobox filled with the available status.
        /// </summary>
        private void LoadComboStatus()
        {
            try
            {
                // Clearing first keeps repeated calls from duplicating entries. The item values
                // are the RegStatus names, which are the same strings stored in the record and
                // compared when editing.
                ddlStatus.Items.Clear();
                ddlStatus.Items.Add(new ListItem(this.GetLocalResourceObject("status_A").ToString(), RegStatus.Active.ToString()));
                ddlStatus.Items.Add(new ListItem(this.GetLocalResourceObject("status_I").ToString(), RegStatus.Inactive.ToString()));
            }
            catch (Exception e)
            {
                this.MasterPage.JavaScriptAlert(e.Message, (Byte)BaseMaster.JavaScriptAlertType.Error);
            }
        }



        #region "Control event handlers"

        /// <summary>
        /// Loads the combobox filled with the available modalities.
        /// </summary>
        private void LoadComboLedSettings()
        {
            // Fills dllModality with the active provider conditions, after a "-1" placeholder
            // entry.
            OperationResult rsProviderConditions;
            DataFieldCollection regProviderConditionsCond = new DataFieldCollection();
            try
            {
                dllModality.Items.Clear();
                // AppendDataBoundItems keeps the placeholder added below when DataBind adds the
                // database rows after it.
                dllModality.AppendDataBoundItems = true;
                dllModality.DataTextField = DataObjectsTd.ProviderConditionsTd._PC_DESCRIPTION.Name;
                dllModality.DataValueField = DataObjectsTd.ProviderConditionsTd._PC_ID.Name;
                // "-1" marks "nothing chosen". Interface_SaveRegister leaves the condition id and
                // description out while this entry is selected.
                dllModality.Items.Add(new ListItem(this.GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));

                // Only active conditions are offered. PrepareToUpdate selects a stored record's
                // condition from these items.
                regProviderConditionsCond.Add(DataObjectsTd.ProviderConditionsTd._PC_STATUS, RegStatus.Active.ToString());

                rsProviderConditions = DataObjects.DataObjects.ProviderConditions.List(LocalInstance.ConnectionInfo, regProviderConditionsCond);
                if (rsProviderConditions.IsValid)
                {

                    dllModality.DataSource = (DataTable)rsProviderConditions.ReturnObject;
                    dllModality.DataBind();
                }
                else
                {
                    this.MasterPage.JavaScriptAlert(rsProviderConditions.GetErrorMessages(), (Byte)BaseMaster.JavaScriptAlertType.Error);
                }
            }
            catch (Exception e)
            {
                this.MasterPage.JavaScriptAlert(e.Message, (Byte)BaseMaster.JavaScriptAlertType.Error);
            }
        }


        /// <summary>
        /// Clears form but fills fields with current provider conditions fee record (based on the keycode).
        /// </summary>
        private void PrepareToUpdate(bool pAfterInsert)
        {
            // Puts the form into update mode. With pAfterInsert true, the just-saved values are
            // already on screen and the new id is already in hidRowEditId, so nothing is reloaded.
            // With false, the record is read by gRowEditId.
            try
            {
                btnSave.Text = this.GetLocalResourceObject("btnSave.Update.Text").ToString();
                txtCardNumber1.Focus();

                if (pAfterInsert)
                {
                    hidRowEditId.Value = hidRowEditId.Value.ToString();
                }
                else
                {
                    OperationResult rsProviderConditionsFee;
                    DataTable providerConditionsFeeDT;
                    DataFieldCollection regProviderConditionsFeeCond = new DataFieldCollection();

                    // Filters by the record id. Only the first returned row is used.
                    regProviderConditionsFeeCond.Add(DataObjectsTd.ProviderConditionsFeeTd._PCF_ID, gRowEditId);
                    rsProviderConditionsFee = DataObjects.DataObjects.ProviderConditionsFee.List(LocalInstance.ConnectionInfo, regProviderConditionsFeeCond);
                    if (rsProviderConditionsFee.IsValid)
                    {
                        providerConditionsFeeDT = (DataTable)rsProviderConditionsFee.ReturnObject;
                        if (providerConditionsFeeDT != null && providerConditionsFeeDT.Rows.Count > 0)
                        {
                            // The stored condition id is matched against the items loaded by
                            // LoadComboLedSettings.
                            dllModality.SelectedValue = providerConditionsFeeDT.Rows[0][DataObjectsTd.ProviderConditionsFeeTd._PC_ID.Name].ToString();
                            txtAdministrativeFee.Text = providerConditionsFeeDT.Rows[0][DataObjectsTd.ProviderConditionsFeeTd._PCF_ADMINISTRATIVEFEE.Name].DBToDecimal().ToString();
                            txtExternalID.Text = providerConditionsFeeDT.Rows[0][DataObjectsTd.ProviderConditionsFeeTd._PCF_EXTCODE.Name].ToString();
                            // The percentage always shows four decimals, for example 2.5 becomes
                            // "2.5000", using the current culture's separator.
                            txtPercentageRequest.Text = providerConditionsFeeDT.Rows[0][DataObjectsTd.ProviderConditionsFeeTd._PCF_PERCENTONREQUEST.Name].DBToDecimal().ToString("0.0000");
                            txtCardNumber1.Text = providerConditionsFeeDT.Rows[0][DataObjectsTd.ProviderConditionsFeeTd._PCF_INTERVALINI.Name].DBToDecimal().ToString();
                            txtCardNumber2.Text = providerConditionsFeeDT.Rows[0][DataObjectsTd.ProviderConditionsFeeTd._PCF_INTERVALEND.Name].DBToDecimal().ToString();
                            ddlStatus.SelectedValue = providerConditionsFeeDT.Rows[0][DataObjectsTd.ProviderConditionsFeeTd._PCF_STATUS.Name].ToString();
                            // The status can only be changed when editing an existing record.
                            ddlStatus.Enabled = true;
                        }
                        else
                        {
                            // When no row matches the id, the alert is shown and the fields keep
                            // their cleared or default state.
                            this.MasterPage.JavaScriptAlert(this.GetLocalResourceObject("REGISTER_NON_EXISTS").ToString(), (Byte)BaseMaster.JavaScriptAlertType.Error);
                        }
                    }
                    else
                    {
                        this.MasterPage.JavaScriptAlert(rsProviderConditionsFee.GetErrorMessages(), (Byte)BaseMaster.JavaScriptAlertType.Error);
                    }
                }
            }
            catch (Exception e)
            {
                this.MasterPage.JavaScriptAlert(e.Message, (Byte)BaseMaster.JavaScriptAlertType.Error);
            }
        }

        #endregion

        #region "Inner methods"

        /// <summary>
        /// Executes when the form is loaded. 
        /// </summary>
        private void Interface_LoadPage()
        {
            try
            {
                // Set on every request, before LoadHeader, including postbacks.
                this.HasMaskedInput = true;

                base.LoadHeader();

                // Lists and field values are filled only on the first request. On postbacks the
                // controls keep their view-state values, so the user's edits survive until the
                // save.
                if (!IsPostBack)
                {
                    LoadComboStatus();
                    LoadComboLedSettings();
                    // The lists must be filled before LoadEditMode selects values in them.
                    LoadIntervalTypes();
                    ddlStatus.SelectedValue = RegStatus.Active.ToString();
                    LoadEditMode();
                }
            }
            catch (Exception e)
            {
                this.MasterPage.JavaScriptAlert(e.Message, (Byte)BaseMaster.JavaScriptAlertType.Error);
            }
        }        

        /// <summary>
        /// Saves current data into the database (both inserts and updates).
        /// </summary> 
        private void Interface_SaveRegister()
        {
            // updateMode is set only when a positive record id is found. It decides between
            // redirecting and staying on the form after a successful save.
            OperationResult rsProviderConditionsFee;
            Boolean updateMode = false;

            try
            {
                DataFieldCollection regProviderConditionsFee = new DataFieldCollection();
                // The placeholder "-1" means no modality was picked, so neither the condition id
                // nor the description is sent.
                if (dllModality.SelectedValue != "-1")
                {
                    regProviderConditionsFee.Add(DataObjectsTd.ProviderConditionsFeeTd._PC_ID, dllModality.SelectedValue);
                    // Note that this passes the text of the selected ListItem.
                    regProviderConditionsFee.Add(DataObjectsTd.ProviderConditionsFeeTd._PCF_DESCRIPTION, dllModality.SelectedItem.Text);
                }
                // No "-1" entry is added to this page's status list, so a status value is sent
                // whenever one is selected.
                if (ddlStatus.SelectedValue != "-1")
                {
                    regProviderConditionsFee.Add(DataObjectsTd.ProviderConditionsFeeTd._PCF_STATUS, ddlStatus.SelectedValue);
                }
                // Empty text boxes are left out of the collection rather than sent as empty or
                // zero values.
                if (!string.IsNullOrEmpty(txtAdministrativeFee.Text))
                {
                    regProviderConditionsFee.Add(DataObjectsTd.ProviderConditionsFeeTd._PCF_ADMINISTRATIVEFEE, txtAdministrativeFee.Text.DBToDecimal());
                }
                if (!string.IsNullOrEmpty(txtExternalID.Text))
                {
                    regProviderConditionsFee.Add(DataObjectsTd.ProviderConditionsFeeTd._PCF_EXTCODE, txtExternalID.Text);
                }
                if (!string.IsNullOrEmpty(txtCardNumber1.Text))
                {   
                    regProviderConditionsFee.Add(DataObjectsTd.ProviderConditionsFeeTd._PCF_INTERVALINI, txtCardNumber1.Text.DBToDecimal());
                }
                if (!string.IsNullOrEmpty(txtCardNumber2.Text))
                {
                    regProviderConditionsFee.Add(DataObjectsTd.ProviderConditionsFeeTd._PCF_INTERVALEND, txtCardNumber2.Text.DBToDecimal());
                }
                if (!string.IsNullOrEmpty(txtPercentageRequest.Text))
                {
                    regProviderConditionsFee.Add(DataObjectsTd.ProviderConditionsFeeTd._PCF_PERCENTONREQUEST, txtPercentageRequest.Text.DBToDecimal());
                }
                // "0" (insert mode) fails this test. For "15", the id 15 is added and the save
                // becomes an update of that record.
                if (hidRowEditId.Value.DBToDecimal() > 0)
                {
                    regProviderConditionsFee.Add(DataObjectsTd.ProviderConditionsFeeTd._PCF_ID, hidRowEditId.Value.DBToDecimal());
                    updateMode = true;
                }
                // The registration time (server local time) and the trimmed session user name are
                // sent on both inserts and updates.
                regProviderConditionsFee.Add(DataObjectsTd.ProviderConditionsFeeTd._PCF_REGDATE, DateTime.Now);
                regProviderConditionsFee.Add(DataObjectsTd.ProviderConditionsFeeTd._PCF_REGUSER, base.SessionUser.TruncName.Trim());
                regProviderConditionsFee.Add(DataObjectsTd.ProviderConditionsFeeTd._FL_UPDONLYSTATUS, 0);

                rsProviderConditionsFee = DataObjects.DataObjects.ProviderConditionsFee.Save(LocalInstance.ConnectionInfo, regProviderConditionsFee);
                if (rsProviderConditionsFee.IsValid)
                {
                    this.MasterPage.JavaScriptAlert(rsProviderConditionsFee.GetOperationMessages(), (Byte)BaseMaster.JavaScriptAlertType.Success);

                    // After an update the user goes back to the list. After an insert the form
                    // stays open on the new record.
                    if (updateMode)
                    {
                        string URL = this.MasterPage.BaseURL + "Seltefen/Admin/ProviderConditionsFee/ProviderConditionsFeeList.aspx";
                        Response.Redirect(URL);
                    }
                    else
                    {
                        // ReturnObject is taken as the new record id. For example, 42 is stored as
                        // "42", so the next click on save updates record 42 instead of inserting
                        // again.
                        hidRowEditId.Value = rsProviderConditionsFee.ReturnObject.ToString();
                        gRowEditId = Convert.ToInt32(rsProviderConditionsFee.ReturnObject);
                        // true skips the database read, because the saved values are still in the
                        // fields. Only the caption and mode change.
                        PrepareToUpdate(true);
                    }
                }
                else
                {
                    this.MasterPage.JavaScriptAlert(rsProviderConditionsFee.GetErrorMessages(), (Byte)BaseMaster.JavaScriptAlertType.Error);
                }
            }
            catch (Exception e)
            {
                this.MasterPage.JavaScriptAlert(e.Message, (Byte)BaseMaster.JavaScriptAlertType.Error);
            }
        }
        #endregion
    }
}
