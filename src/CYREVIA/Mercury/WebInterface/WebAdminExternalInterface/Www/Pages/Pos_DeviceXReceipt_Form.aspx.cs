/*
 * ASP.NET Web Forms page that creates or edits one link between the point-of-sale device whose
 * code is in Session["PD_CODE"] and a receipt, with start and end dates and times, seven weekday
 * flags and a status. On the first request Page_Load fills the status and receipt lists, then
 * reads RowEditId from the query string to pick insert or update mode; update mode loads the row
 * keyed by device code and receipt code into the controls. The mode is carried across postbacks by
 * the hidden field hidRowEditId. On save the controls are gathered into one field collection and
 * passed to Update or Insert according to that hidden value, and every outcome is shown as a
 * script alert.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;

using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class Pos_DeviceXReceipt_Form : BaseSeltefenPage, IRequiresSessionState
    {
        /// <summary>
        /// Receipt code parsed from the query string on the first request; as an instance field it
        /// is back to 0 on every postback, which is why saving reads hidRowEditId instead.
        /// </summary>
        private decimal gRowEditId = 0;

        /// <summary>
        /// The "-1" entry means no status; Interface_SaveRegister turns it into a null status.
        /// </summary>
        private void LoadComboStatus()
        {
            this.ddlStatus.Items.Clear();
            this.ddlStatus.Items.Add(new ListItem("Todos", "-1"));
            this.ddlStatus.Items.Add(new ListItem("Ativo", "A"));
            this.ddlStatus.Items.Add(new ListItem("Inativo", "I"));
        }

        private void LoadComboReceipt()
        {
            this.ddlReceipt.Items.Clear();
            // Keeps the placeholder item added below when DataBind appends the receipt rows;
            // without it binding would replace the placeholder.
            this.ddlReceipt.AppendDataBoundItems = true;
            this.ddlReceipt.DataValueField = PosReceiptTd._PR_CODE.Name;
            this.ddlReceipt.DataTextField = PosReceiptTd._PR_DESC.Name;
            this.ddlReceipt.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
            // Option values are receipt codes and texts are descriptions, taken from the PR_CODE
            // and PR_DESC columns of the returned table.
            this.ddlReceipt.DataSource = (DataTable)(PosDeviceXReceipt.ReceiptList(LocalInstance.ConnectionInfo).ReturnObject);
            this.ddlReceipt.DataBind();
        }

        private void Interface_LoadPage()
        {
            try
            {
                // LoadHeader runs on every request, while list filling and mode setup run only on
                // the first, so posted user input is not overwritten by a reload.
                LoadHeader();

                if (!this.Page.IsPostBack)
                {
                    LoadComboStatus();
                    LoadComboReceipt();
                    // Runs after both lists are filled, because PrepareToUpdate selects values
                    // that must already exist among their items.
                    LoadEditMode();
                }
            }
            catch (Exception ex)
            {
                // Any exception during loading is reported as an alert with its message instead of
                // being rethrown.
                this.MasterPage.JavaScriptAlert(ex.Message, 0);
            }
        }

        private void LoadEditMode()
        {
            // A missing or empty RowEditId means insert; for example ?RowEditId=12 means update of
            // the row for receipt 12.
            bool isInsert = (this.Request.QueryString["RowEditId"] == null || string.IsNullOrEmpty(this.Request.QueryString["RowEditId"].ToString()));
            if (isInsert)
            {
                this.hidRowEditId.Value = 0.ToString();
            }
            else
            {
                gRowEditId = CYREVIA.Mercury.DataObjects.Extensions.DBToDecimal(this.Request.QueryString["RowEditId"]);
                this.hidRowEditId.Value = gRowEditId.ToString();
            }
            if (!isInsert)
                PrepareToUpdate();
            else
                PrepareToInsert();

        }

        private void PrepareToInsert()
        {
            this.btnSave.Text = GetLocalResourceObject("btnSave.Insert.Text").ToString();
            this.txtBeginDate.Text = string.Empty;
            this.txtBeginHour.Text = string.Empty;
            this.txtEndDate.Text = string.Empty;
            this.txtEndHour.Text = string.Empty;
            this.ddlStatus.ClearSelection();
            this.ddlStatus.Enabled = true;
            this.ddlReceipt.ClearSelection();
            this.ddlReceipt.Enabled = true;
            // Index 1 is "Ativo" ("A"); the list is then disabled, so new links start active.
            this.ddlStatus.SelectedIndex = 1;
            this.ddlStatus.Enabled = false;
        }

        private void PrepareToUpdate()
        {
            DataTable dataTable = null;
            OperationResult operationResult = null;

            // Convert.ToDecimal returns 0 when the session entry is null.
            decimal lPD_CODE = Convert.ToDecimal(this.Session["PD_CODE"]);

            this.btnSave.Text = GetLocalResourceObject("btnSave.Update.Text").ToString();

            // Device code plus receipt code identify one link row; only the first returned row is
            // used.
            DataFieldCollection filter = new DataFieldCollection();
            filter.Add(PosDeviceXReceiptTd._PD_CODE, lPD_CODE);
            filter.Add(PosDeviceXReceiptTd._PR_CODE, gRowEditId);
            operationResult = PosDeviceXReceipt.List(LocalInstance.ConnectionInfo, filter);

            if (operationResult.IsValid)
            {
                dataTable = (DataTable)operationResult.ReturnObject;
                if (dataTable.Rows.Count > 0)
                {
                    this.txtBeginDate.Text = dataTable.Rows[0][PosDeviceXReceiptTd._PDR_STARTDATE.Name].ToString();
                    this.txtBeginHour.Text = dataTable.Rows[0][PosDeviceXReceiptTd._PDR_STARTTIME.Name].ToString();
                    this.txtEndDate.Text = dataTable.Rows[0][PosDeviceXReceiptTd._PDR_ENDDATE.Name].ToString();
                    this.txtEndHour.Text = dataTable.Rows[0][PosDeviceXReceiptTd._PDR_ENDTIME.Name].ToString();
                    // These casts need non-null boolean columns; any other value throws, and the
                    // exception reaches the alert handler in Interface_LoadPage.
                    this.chkMonday.Checked = (bool)dataTable.Rows[0][PosDeviceXReceiptTd._PDR_MONDAY.Name];
                    this.chkTuesday.Checked = (bool)dataTable.Rows[0][PosDeviceXReceiptTd._PDR_TUESDAY.Name];
                    this.chkWednesday.Checked = (bool)dataTable.Rows[0][PosDeviceXReceiptTd._PDR_WEDNESDAY.Name];
                    this.chkThursday.Checked = (bool)dataTable.Rows[0][PosDeviceXReceiptTd._PDR_THURSDAY.Name];
                    this.chkFriday.Checked = (bool)dataTable.Rows[0][PosDeviceXReceiptTd._PDR_FRIDAY.Name];
                    this.chkSaturday.Checked = (bool)dataTable.Rows[0][PosDeviceXReceiptTd._PDR_SATURDAY.Name];
                    this.chkSunday.Checked = (bool)dataTable.Rows[0][PosDeviceXReceiptTd._PDR_SUNDAY.Name];
                    // The stored status must be one of the values "-1", "A" or "I" added in
                    // LoadComboStatus.
                    this.ddlStatus.SelectedValue = dataTable.Rows[0][PosDeviceXReceiptTd._PDR_STATUS.Name].ToString();
                    this.ddlReceipt.SelectedValue = dataTable.Rows[0][PosDeviceXReceiptTd._PR_CODE.Name].ToString();
                }
                else
                {
                    // hidRowEditId stays set here, so a later save still runs as an update.
                    this.MasterPage.JavaScriptAlert(GetLocalResourceObject("REGISTER_NON_EXISTS").ToString(), 1);
                }
            }
            else
            {
                this.MasterPage.JavaScriptAlert(operationResult.GetErrorMessages(), 0);
            }

        }

        private void Interface_SaveRegister()
        {
            OperationResult operationResult = null;

            decimal lPD_CODE = Convert.ToDecimal(this.Session["PD_CODE"]);

            // One collection serves both insert and update; the update branch below only
            // overwrites key fields.
            DataFieldCollection insertUpdateFields = new DataFieldCollection();
            insertUpdateFields.Add(PosDeviceXReceiptTd._PD_CODE, lPD_CODE);
            insertUpdateFields.Add(PosDeviceXReceiptTd._PDR_STARTDATE, this.txtBeginDate.Text);
            insertUpdateFields.Add(PosDeviceXReceiptTd._PDR_STARTTIME, this.txtBeginHour.Text);
            insertUpdateFields.Add(PosDeviceXReceiptTd._PDR_ENDDATE, this.txtEndDate.Text);
            insertUpdateFields.Add(PosDeviceXReceiptTd._PDR_ENDTIME, this.txtEndHour.Text);
            insertUpdateFields.Add(PosDeviceXReceiptTd._PDR_MONDAY, this.chkMonday.Checked);
            insertUpdateFields.Add(PosDeviceXReceiptTd._PDR_TUESDAY, this.chkTuesday.Checked);
            insertUpdateFields.Add(PosDeviceXReceiptTd._PDR_WEDNESDAY, this.chkWednesday.Checked);
            insertUpdateFields.Add(PosDeviceXReceiptTd._PDR_THURSDAY, this.chkThursday.Checked);
            insertUpdateFields.Add(PosDeviceXReceiptTd._PDR_FRIDAY, this.chkFriday.Checked);
            insertUpdateFields.Add(PosDeviceXReceiptTd._PDR_SATURDAY, this.chkSaturday.Checked);
            insertUpdateFields.Add(PosDeviceXReceiptTd._PDR_SUNDAY, this.chkSunday.Checked);
            insertUpdateFields.Add(PosDeviceXReceiptTd._PR_CODE, this.ddlReceipt.SelectedValue);    


            if(this.ddlStatus.SelectedValue.ToString() != "-1")
                insertUpdateFields.Add(PosDeviceXReceiptTd._PDR_STATUS, this.ddlStatus.SelectedValue.ToString());
            else
                insertUpdateFields.Add(PosDeviceXReceiptTd._PDR_STATUS, null);
           
            // Registration date and user are rewritten on every save, insert or update alike.
            insertUpdateFields.Add(PosDeviceXReceiptTd._PDR_REGDATE, DateTime.Now);
            insertUpdateFields.Add(PosDeviceXReceiptTd._PDR_REGUSER, this.SessionUser.TruncName);


            // The hidden field, not gRowEditId, decides the mode because only it survives the
            // postback; any value above 0 means update.
            if (CYREVIA.Mercury.DataObjects.Extensions.DBToDecimal(this.hidRowEditId.Value) > 0)
            {
                insertUpdateFields[PosDeviceXReceiptTd._PD_CODE] = lPD_CODE;
                // Replaces the dropdown's receipt with the code being edited: with RowEditId=12
                // and the dropdown changed to 15, the update still targets and writes receipt 12.
                insertUpdateFields[PosDeviceXReceiptTd._PR_CODE] = CYREVIA.Mercury.DataObjects.Extensions.DBToDecimal(this.hidRowEditId.Value);
                operationResult = PosDeviceXReceipt.Update(LocalInstance.ConnectionInfo, insertUpdateFields);
            }
            else
            {
                operationResult = PosDeviceXReceipt.Insert(LocalInstance.ConnectionInfo, insertUpdateFields);
            }

            if (operationResult.IsValid)
            {
                this.MasterPage.JavaScriptAlert(operationResult.GetOperationMessages(), 1);
                // After any successful save the form resets to insert mode and hidRowEditId is
                // cleared, so a later save runs as an insert.
                this.hidRowEditId.Value = 0.ToString();
                PrepareToInsert();
            }
            else
            {
                // On failure the form keeps its values and its mode, so the user can correct and
                // save again.
                this.MasterPage.JavaScriptAlert(operationResult.GetErrorMessages(), 0);
            }
        }

        /// <summary>
        /// Every request, first load or postback, goes through Interface_LoadPage.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }

        /// <summary>
        /// Page_Load has already run for this postback, so the controls hold the posted values when
        /// saving.
        /// </summary>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            Interface_SaveRegister();
        }

        protected void btnBack_Click(object sender, EventArgs e)
        {
            // Leaves the form without saving; the navigation target is chosen by GoBackPage.
            this.GoBackPage();
        }
    }
}
