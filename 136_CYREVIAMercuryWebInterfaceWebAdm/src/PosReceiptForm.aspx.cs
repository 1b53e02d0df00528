/*
 * Code-behind for a page that creates and edits a receipt record, its numbered text lines and the
 * devices linked to it with a weekly schedule. Page_Load runs Interface_LoadPage, which on first
 * load reads RowEditId from the query string and puts the main form in insert or update mode;
 * update mode also fills the text-line grid and the device tab. Page instance fields last only one
 * request, so the receipt key is carried between postbacks in hidRowEditId and txtID. Each button
 * handler calls one method that builds a DataFieldCollection, calls the data layer and reports the
 * OperationResult through the master page's JavaScriptAlert.
 */
#region using System
using System;
using System.Data;
using System.Linq;
using System.Web.UI.WebControls;
using System.Collections.Generic;
using System.Globalization;
#endregion

using CYREVIA.Mercury.Utility;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.TableDefinitions;


namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class Pos_Receipt_Form : BaseSeltefenPage, CYREVIA.Framework.DataBase.IPaging
    {
        /// <summary>
        /// Key of the receipt being edited, set from the query string, from the key returned by an
        /// insert, or from hidRowEditId. It is only valid within the current request, because a new
        /// page instance is built for every postback.
        /// </summary>
        private decimal gRowEditId;
        /// <summary>
        /// Line number of the text row chosen for editing. grdPos_ReceiptText_RowCommand1 sets it
        /// just before ReceiptText_PrepareToUpdate reads it in the same request.
        /// </summary>
        private decimal gReceiptTextRowEditId;

        #region Load Page

        /// <summary>
        /// Three-item status list used for a new receipt. "-1" stands for all, and
        /// Interface_SaveRegister saves that choice as a null status. PrepareToInsert depends on
        /// "A" being at index 1.
        /// </summary>
        private void LoadComboStatus()
        {
            ddlStatus.Items.Clear();
            ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("SelectStatusAll").ToString(), "-1"));
            ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("SelectStatusActive").ToString(), "A"));
            ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("SelectStatusInactive").ToString(), "I"));
        }

        private void LoadComboStatusUpdate()
        {
            ddlStatus.Items.Clear();
            ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("SelectStatusActive").ToString(), "A"));
            ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("SelectStatusInactive").ToString(), "I"));
        }

        /// <summary>
        /// Runs on every request. Page features and the client script are registered on every
        /// request, while the form controls are filled only on the first load. Any exception
        /// becomes an error alert, so the page still renders.
        /// </summary>
        private void Interface_LoadPage()
        {
            this.HasCalendar = true;
            this.HasMaskedInput = true;

            LoadHeader();

            try
            {
                ((Www.MasterPages.BaseMaster)this.MasterPage).AddJavaScript("Pages/POSSys/PosReceiptForm.js");
                ((Www.MasterPages.BaseMaster)this.MasterPage).AddJavaScriptBodyOnLoad("SetPageSettings('#" + hidRowEditLdId.ClientID + "');");


                // Only the first GET fills the controls; on postbacks the button handlers do the
                // work. LoadComboStatus must run before LoadEditMode, because PrepareToInsert
                // selects index 1 of the three-item list.
                if (!Page.IsPostBack)
                {
                    LoadHeader();
            
                    LoadComboStatus();

                    LoadEditMode();
                }
                
            }
            catch (Exception e)
            {
                ((Www.MasterPages.BaseMaster)this.MasterPage).JavaScriptAlert(e.Message, Www.MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }

        #endregion

        #region Load Edit Mode

        /// <summary>
        /// This methods loads the edit/insert mode for the actual record.
        /// </summary>
        private void LoadEditMode()
        {
            // A missing or empty RowEditId means a new receipt, and hidRowEditId is set to "0".
            // Otherwise the parsed key is kept in both gRowEditId and the hidden field, so later
            // postbacks can find it.
            bool lEdit;
            if (Request.QueryString["RowEditId"] == null || String.IsNullOrEmpty(Request.QueryString["RowEditId"].ToString()))
            {
                lEdit = false;
                hidRowEditId.Value = "0";
            }
            else
            {
                lEdit = true;
                this.gRowEditId = CYREVIA.Mercury.DataObjects.Extensions.DBToDecimal(Request.QueryString["RowEditId"]);
                hidRowEditId.Value = this.gRowEditId.ToString();
            }

            // Update mode reads gRowEditId, which was assigned just above in this same request.
            if (lEdit) PrepareToUpdate(); else PrepareToInsert();
        }

        /// <summary>
        /// This method prepare the values to insert mode.
        /// </summary>
        private void PrepareToInsert()
        {
            // Clears the main form for a new receipt. The status is fixed by the selection made
            // below.
            btnSave.Text = GetLocalResourceObject("btnSave.Insert.Text").ToString();

            txtID.Text = String.Empty;
            txtDescription.Text = String.Empty;

            ddlStatus.ClearSelection();
            ddlStatus.Enabled = true;
            // With the list from LoadComboStatus, index 1 is "A", so a new receipt starts active.
            // The dropdown is enabled before the selection and disabled after it, so the user
            // cannot change the status.
            ddlStatus.SelectedIndex = 1;
            ddlStatus.Enabled = false;

            hidRowEditId.Value = "0";
            // The lines and devices tabs need a stored receipt key, so they stay hidden until the
            // receipt has been inserted.
            pnlTabs.Visible = false;
        }

        /// <summary>
        /// This method prepare the values to update mode.
        /// </summary>
        private void PrepareToUpdate()
        {
            // Loads the stored receipt into the form and opens the lines and devices tabs. It is
            // called on first load, after an insert, and after a text line is saved.
            btnSave.Text = GetLocalResourceObject("btnSave.Update.Text").ToString();

            // Replaces the three-item list so that the stored status ("A" or "I") can be assigned
            // to SelectedValue below.
            LoadComboStatusUpdate();

            DataTable lTable;
            OperationResult lOperationResult;
            DataFieldCollection lDataFields = new DataFieldCollection();

            // gRowEditId is positive only if it was set in this request. After a text-line save it
            // is 0, so the key comes from txtID instead. For example, a postback with txtID "42"
            // looks up receipt 42.
            if (this.gRowEditId > 0) lDataFields.Add(PosReceiptTd._PR_CODE, this.gRowEditId);
            else lDataFields.Add(PosReceiptTd._PR_CODE, txtID.Text.DBToDecimal());
 

            lOperationResult = PosReceipt.List(LocalInstance.ConnectionInfo, lDataFields);
            if (lOperationResult.IsValid)
            {
                lTable = (DataTable)lOperationResult.ReturnObject;
                // An empty result leaves the form unchanged and only shows REGISTER_NON_EXISTS.
                if (lTable.Rows.Count > 0)
                {
                    txtID.Text = lTable.Rows[0][PosReceiptTd._PR_CODE.Name].ToString();

                    txtDescription.Text = lTable.Rows[0][PosReceiptTd._PR_DESC.Name].ToString();

                    ddlStatus.SelectedValue = lTable.Rows[0][PosReceiptTd._PR_STATUS.Name].ToString();

                    // The text grid reads hidRowEditId and the device tab reads txtID, so both
                    // must already hold this receipt before these two calls.
                    Interface_LoadPos_ReceiptTextList();

                    ReceiptDevice_PrepareToUpdate();

                    // Shows the grid of lines and hides the line editor, so the lines tab opens in
                    // list view.
                    pnlTabs.Visible = true;
                    pnlLinesIns.Visible = false;
                    pnlLines.Visible = true;
                }
                else
                {
                    ((Www.MasterPages.BaseMaster)this.MasterPage).JavaScriptAlert(GetLocalResourceObject("REGISTER_NON_EXISTS").ToString(), Www.MasterPages.BaseMaster.DialogMessageTypes.Info);
                }
            }
            else
            {
                ((Www.MasterPages.BaseMaster)this.MasterPage).JavaScriptAlert(Extensions.GetErrorMessages(lOperationResult), Www.MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }

        #endregion

        #region Save

        private void Interface_SaveRegister()
        {
            OperationResult lOperationResult;
            DataFieldCollection lDataFields;
            bool lUpdate = false;

            lDataFields = new DataFieldCollection();
            
            // Builds the same field set for insert and update. The primary key is added only in
            // the update branch below.
            lDataFields.Add(PosReceiptTd._PR_DESC, txtDescription.Text);
            
            // "-1" (all) cannot be stored as a status, so it is saved as null.
            if (ddlStatus.SelectedValue.ToString() != "-1") lDataFields.Add(PosReceiptTd._PR_STATUS,  ddlStatus.SelectedValue.ToString());
            else lDataFields.Add(PosReceiptTd._PR_STATUS, null);

            // The registration date and user are rewritten on every save, including updates.
            lDataFields.Add(PosReceiptTd._PR_REGDATE, DateTime.Now);
            lDataFields.Add(PosReceiptTd._PR_REGUSER, SessionUser.TruncName);
           

            // A hidden key above 0 means the record already exists. The value is "0" after
            // LoadEditMode, PrepareToInsert or a fresh GET.
            if (hidRowEditId.Value.DBToDecimal() > 0)
            {

                lDataFields.Add(PosReceiptTd._PR_CODE, hidRowEditId.Value.DBToDecimal());

                lOperationResult = PosReceipt.Update(LocalInstance.ConnectionInfo, lDataFields);
                lUpdate = true;
            }
            else
            {
                lOperationResult = PosReceipt.Insert(LocalInstance.ConnectionInfo, lDataFields);
            }

            if (lOperationResult.IsValid)
            {
                // An insert stays on the page and switches to update mode, so lines and devices
                // can be added. An update leaves the page.
                if (!lUpdate)
                {
                    ((Www.MasterPages.BaseMaster)this.MasterPage).JavaScriptAlert(GetLocalResourceObject("InsertSucessfuly").ToString(), Www.MasterPages.BaseMaster.DialogMessageTypes.Info);

                    //update from insert havas do return a hidden fild that content the primary key of the record
                    gRowEditId = lOperationResult.ChildOperationResults[0].ReturnObject.DBToDecimal();
                    // The new key is stored before PrepareToUpdate runs. That method sees
                    // gRowEditId > 0 and loads the new record by it.
                    hidRowEditId.Value = this.gRowEditId.ToString();
                    PrepareToUpdate();
                }
                else
                {
                    // Response.Redirect with one argument ends the current response, so nothing
                    // after it in this request runs.
                    Response.Redirect("Pos_Receipt_List.aspx");
                    
                }
            }
            else
            {
                ((Www.MasterPages.BaseMaster)this.MasterPage).JavaScriptAlert(Extensions.GetErrorMessages(lOperationResult), Www.MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }
        #endregion

        #region Pos_ReceiptText
        private void Interface_LoadPos_ReceiptTextList()
        {
            // Loads whichever page the pager control currently shows.
            this.HasGrid = true;
            Interface_LoadPos_ReceiptTextList(Wuc_Paginacao1.atualpage);
        }

        private void Interface_LoadPos_ReceiptTextList(int pPage)
        {
            OperationResult lOperationResult = new OperationResult();
            DataFieldCollection lDataFields = new DataFieldCollection();

            // The receipt key comes from the hidden field. The page size comes from the validated
            // settings, so a setting of 20 returns at most 20 lines for page pPage.
            lOperationResult = PosReceiptText.ListByReceiptId(LocalInstance.ConnectionInfo, Convert.ToDecimal(hidRowEditId.Value), pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));


            if (lOperationResult.IsValid)
            {
                CYREVIA.Framework.DataBase.Data data = (CYREVIA.Framework.DataBase.Data)lOperationResult.ReturnObject;

                if (data.dataTable.Rows.Count > 0)
                {

                    // Adds a display column with the same type as PRT_TEXT, so the grid can show a
                    // text label built from the two numeric flags.
                    data.dataTable.Columns.Add("PRT_HFFLAG", data.dataTable.Columns["PRT_TEXT"].DataType);
                    foreach (DataRow Row in data.dataTable.Rows)
                    {
                        // A positive value counts as set. For example, header 1 and footer 1 give
                        // "Header/Footer", header 1 and footer 0 give "Header", and header 0 and
                        // footer 1 give "Footer". When neither flag is set, the new column stays
                        // DBNull.
                        if (Row.ItemArray[data.dataTable.Columns.IndexOf("PRT_HEADERFLAG")].DBToDecimal() > 0 && Row.ItemArray[data.dataTable.Columns.IndexOf("PRT_FOOTERFLAG")].DBToDecimal() > 0)
                        {
                            Row[data.dataTable.Columns.IndexOf("PRT_HFFLAG")] = "Header/Footer";
                        }
                        else
                        {
                            if (Row.ItemArray[data.dataTable.Columns.IndexOf("PRT_HEADERFLAG")].DBToDecimal() > 0) Row[data.dataTable.Columns.IndexOf("PRT_HFFLAG")] = "Header";
                            else
                                if (Row.ItemArray[data.dataTable.Columns.IndexOf("PRT_FOOTERFLAG")].DBToDecimal() > 0) Row[data.dataTable.Columns.IndexOf("PRT_HFFLAG")] = "Footer";
                        }

                    }
                }
                // The table is bound even when it has no rows, so the grid is cleared for a
                // receipt that has no lines.
                this.grdPos_ReceiptText.DataSource = data.dataTable;

                this.grdPos_ReceiptText.DataBind();

                // Passes the paging details returned with the data to the pager, so its page count
                // matches the query.
                Wuc_Paginacao1.Paging(data.paging);
            }
            else
            {
                ((Www.MasterPages.BaseMaster)this.MasterPage).JavaScriptAlert(Extensions.GetErrorMessages(lOperationResult), Www.MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
            
        }

        protected void btnInsertPosReceiptText_Click(object sender, EventArgs e)
        {
            // The three-item list must be reloaded first, because ReceiptText_PrepareToInsert
            // selects index 1 ("A") and disables the dropdown.
            ReceiptText_LoadComboStatus();

            ReceiptText_PrepareToInsert();

            pnlLines.Visible = false;
            pnlLinesIns.Visible = true;
        }

       

        /// <summary>
        /// This method carries the click on the Edit button in the grid.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void grdPos_ReceiptText_RowCommand1(object sender, GridViewCommandEventArgs e)
        {
            decimal pr_code = Convert.ToDecimal(txtID.Text);

            // Only the "Edit" command is handled; any other command name does nothing.
            if (e.CommandName == "Edit")
            {
                // CommandArgument is the index of the row within the current grid page, not a line
                // number.
                int lIndex = Convert.ToInt32(e.CommandArgument);
                GridViewRow lRowEdit = grdPos_ReceiptText.Rows[lIndex];

                // The first cell of the row holds the line number, which is used as the key for
                // the lookup that follows.
                this.gReceiptTextRowEditId = CYREVIA.Mercury.DataObjects.Extensions.DBToDecimal(lRowEdit.Cells[0].Text);


                // Shows the editor filled with the stored line in place of the grid.
                ReceiptText_PrepareToUpdate();

                pnlLinesIns.Visible = true;
                pnlLines.Visible = false;
            }
        }

        protected void grdPos_ReceiptText_RowEditing(object sender, GridViewEditEventArgs e)
        {

        }

        protected void grdPos_ReceiptText_RowDataBound(object sender, GridViewRowEventArgs e)
        {

        }

        #endregion
        /// <summary>
        /// Entry point for every request. All first-load work happens inside Interface_LoadPage.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }
        protected void btnSave_Click(object sender, EventArgs e)
        {
            Interface_SaveRegister();
        }

        /// <summary>
        /// The main form's back button and the device tab's back button both call GoBackPage.
        /// </summary>
        protected void btnBack_Click(object sender, EventArgs e)
        {
            GoBackPage();
            
        }

        protected void btnSaveLine_Click(object sender, EventArgs e)
        {
            ReceiptText_Interface_SaveRegister();
        }

        /// <summary>
        /// Resets the line editor to an empty insert state, then returns to the grid view.
        /// </summary>
        protected void btnBackLine_Click(object sender, EventArgs e)
        {
            ReceiptText_LoadComboStatus();

            ReceiptText_PrepareToInsert();

            pnlLines.Visible = true;
            pnlLinesIns.Visible = false;
        }
        
        /// <summary>
        /// Hides the line editor when the lines tab is selected.
        /// </summary>
        protected void tbSelectLine(object sender, EventArgs e)
        {
            pnlLinesIns.Visible = false;
        }

        protected void btnBack_ReceiptDevive_Click(object sender, EventArgs e)
        {
            GoBackPage();

        }

        protected void btnConfirm_ReceiptDevive_Click(object sender, EventArgs e)
        {
            Interface_ReceiptDevice_SaveRegister();
        }

        protected void btnRemoveSelected_ReceiptDevive_Click(object sender, EventArgs e)
        {
            Interface_RemoveSelectedDevices();
        }

        protected void btnRemoveAll_ReceiptDevive_Click(object sender, EventArgs e)
        {
            Interface_RemoveAllDevices();
        }

        protected void btnInsertAll_ReceiptDevive_Click(object sender, EventArgs e)
        {
            Interface_InsertAllDevices();
        }

        protected void btnInsertSelected_ReceiptDevive_Click(object sender, EventArgs e)
        {
            Interface_InsertSelectedDevices();
        }

        #region Insert/Update Device

        /// <summary>
        /// Saves the device links for the receipt. Every entry in lstRelatedDevices gets its own
        /// field set, and all of them share the schedule entered on the form. On update, the
        /// receipt key is also passed on its own to PosDeviceXReceipt.Update. On insert, only the
        /// list is passed.
        /// </summary>
        private void Interface_ReceiptDevice_SaveRegister()
        {
            OperationResult lOperationResult;
            DataFieldCollection lDataFieldsMain = new DataFieldCollection();
            DataFieldCollection lDataFieldsSec;
            List<DataFieldCollection> lListDataFields = new List<DataFieldCollection>();

            // The related list box supplies the device codes, so devices left in the available
            // list are not sent to the data layer.
            foreach (ListItem lItem in lstRelatedDevices.Items)
            {
                lDataFieldsSec = new DataFieldCollection();

                lDataFieldsSec.Add(PosDeviceXReceiptTd._PD_CODE, lItem.Value);

                

                // Empty text is saved as null. Otherwise only the date part is kept and converted
                // to a Julian value.
                if (!string.IsNullOrEmpty(TextStartDate.Text)) lDataFieldsSec.Add(PosDeviceXReceiptTd._PDR_STARTDATE, Julian.ToJulianV2(Convert.ToDateTime(TextStartDate.Text).Date));
                else lDataFieldsSec.Add(PosDeviceXReceiptTd._PDR_STARTDATE, null);

                // A time such as "09:30" cannot be parsed without a date, so a fixed date is put
                // in front of it. Day and month are both 1, so the prefix parses the same
                // whichever order the culture uses.
                if (!String.IsNullOrEmpty(TextStartHour.Text)) lDataFieldsSec.Add(PosDeviceXReceiptTd._PDR_STARTTIME, Julian.TimeToJulian(Convert.ToDateTime("1/1/1900 " + TextStartHour.Text)));
                else lDataFieldsSec.Add(PosDeviceXReceiptTd._PDR_STARTTIME, null);

                lDataFieldsSec.Add(PosDeviceXReceiptTd._PDR_REGDATE, DateTime.Now);
                lDataFieldsSec.Add(PosDeviceXReceiptTd._PDR_REGUSER, SessionUser.TruncName);


                if (!string.IsNullOrEmpty(txtEndDate.Text)) lDataFieldsSec.Add(PosDeviceXReceiptTd._PDR_ENDDATE, Julian.ToJulianV2(Convert.ToDateTime(txtEndDate.Text).Date));
                else lDataFieldsSec.Add(PosDeviceXReceiptTd._PDR_ENDDATE, null);

                if (!String.IsNullOrEmpty(txtEndHour.Text)) lDataFieldsSec.Add(PosDeviceXReceiptTd._PDR_ENDTIME, Julian.TimeToJulian(Convert.ToDateTime("1/1/1900 " + txtEndHour.Text)));
                else lDataFieldsSec.Add(PosDeviceXReceiptTd._PDR_ENDTIME, null);

                lDataFieldsSec.Add(PosDeviceXReceiptTd._PDR_STATUS, ddlStatus.SelectedValue);

                // Convert.ToDecimal(bool) gives 1 for a checked box and 0 for an unchecked one.
                lDataFieldsSec.Add(PosDeviceXReceiptTd._PDR_SUNDAY, Convert.ToDecimal(chkSunday.Checked));
                lDataFieldsSec.Add(PosDeviceXReceiptTd._PDR_MONDAY, Convert.ToDecimal(chkMonday.Checked));
                lDataFieldsSec.Add(PosDeviceXReceiptTd._PDR_TUESDAY, Convert.ToDecimal(chkTuesday.Checked));
                lDataFieldsSec.Add(PosDeviceXReceiptTd._PDR_WEDNESDAY, Convert.ToDecimal(chkWednesday.Checked));
                lDataFieldsSec.Add(PosDeviceXReceiptTd._PDR_THURSDAY, Convert.ToDecimal(chkThursday.Checked));
                lDataFieldsSec.Add(PosDeviceXReceiptTd._PDR_FRIDAY, Convert.ToDecimal(chkFriday.Checked));
                lDataFieldsSec.Add(PosDeviceXReceiptTd._PDR_SATURDAY, Convert.ToDecimal(chkSaturday.Checked));

                lDataFieldsSec.Add(PosDeviceXReceiptTd._PRT_CODE, 1);

                // The receipt code is added to each line only when a receipt key exists.
                if (hidRowEditId.Value.DBToDecimal() > 0)
                {
                    lDataFieldsSec.Add(PosDeviceXReceiptTd._PR_CODE, hidRowEditId.Value.DBToDecimal());
                }
                lListDataFields.Add(lDataFieldsSec);
            }


            // The same hidden-key test as Interface_SaveRegister chooses update or insert.
            if (hidRowEditId.Value.DBToDecimal() > 0)
            {

                lDataFieldsMain.Add(PosReceiptTd._PR_CODE, hidRowEditId.Value.DBToDecimal());


                // An empty related list is refused with NoDeviceValues before any data call.
                // Returning here also means lOperationResult is only read after it has been
                // assigned.
                if (lListDataFields.Count > 0)
                {
                    lOperationResult = PosDeviceXReceipt.Update(LocalInstance.ConnectionInfo, lDataFieldsMain, lListDataFields);
                }
                else
                {
                    ((Www.MasterPages.BaseMaster)this.MasterPage).JavaScriptAlert(GetLocalResourceObject("NoDeviceValues").ToString(), Www.MasterPages.BaseMaster.JavaScriptAlertType.Error);
                    
                    return;
                } 
            }
            else
            {

            
                if (lListDataFields.Count > 0)
                {
                    lOperationResult = PosDeviceXReceipt.Insert(LocalInstance.ConnectionInfo, lListDataFields);
                }
                else
                {
                    ((Www.MasterPages.BaseMaster)this.MasterPage).JavaScriptAlert(GetLocalResourceObject("NoDeviceValues").ToString(), Www.MasterPages.BaseMaster.JavaScriptAlertType.Error);

                    return;
                }
                     
            }

            if (lOperationResult.IsValid)
            {
               ((Www.MasterPages.BaseMaster)this.MasterPage).JavaScriptAlert(Extensions.GetOperationMessages(lOperationResult), Www.MasterPages.BaseMaster.DialogMessageTypes.Info);
               // gRowEditId is set again from the hidden field, because it was not set in this
               // postback. The device tab is then reloaded from the database.
               gRowEditId = hidRowEditId.Value.DBToDecimal();
               ReceiptDevice_PrepareToUpdate();
            }
            else
            {
                ((Www.MasterPages.BaseMaster)this.MasterPage).JavaScriptAlert(Extensions.GetErrorMessages(lOperationResult), Www.MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }


        /// <summary>
        /// This method prepare the values to insert mode.
        /// </summary>
        private void ReceiptDevice_PrepareToInsert()
        {
            // Empties the schedule fields and refills the available list. It runs when the receipt
            // has no device links yet.
            btnConfirm.Text = GetLocalResourceObject("btnConfirm.Insert.Text").ToString();

            TextStartDate.Text = String.Empty;
            TextStartHour.Text = String.Empty;

            txtEndDate.Text = String.Empty;
            txtEndHour.Text = String.Empty;

            lstAvaliableDevices.ClearSelection();

            //clean devices listboxs
            ReceiptDevice_LoadListDevices();

            
        }

        /// <summary>
        /// Clears the related list first, then moves every active device into it.
        /// </summary>
        private void Interface_InsertAllDevices()
        {
            lstRelatedDevices.Items.Clear();
            ReceiptDevice_LoadListDevices();
            foreach (ListItem itemLstRelatedDevices in lstAvaliableDevices.Items)
            {
                // ListItem instances are shared between the lists here. Every active device is
                // now related, so the available list is emptied without reading them again.
                lstRelatedDevices.Items.Add(itemLstRelatedDevices);
            }
            lstAvaliableDevices.Items.Clear();
            
        }

        /// <summary>
        /// Adds the selected available devices that have a non-empty value. ListItem equality
        /// compares value and text, so a device that is already related is not added twice.
        /// </summary>
        private void Interface_InsertSelectedDevices()
        {
             foreach (ListItem itemLstAvaliableDevices in lstAvaliableDevices.Items)
            {
                if (itemLstAvaliableDevices.Selected && !string.IsNullOrEmpty(itemLstAvaliableDevices.Value) && !lstRelatedDevices.Items.Contains(itemLstAvaliableDevices))
                {
                    lstRelatedDevices.Items.Add(itemLstAvaliableDevices);
                }
            }

            // Rebuilds the available list, so the devices just moved over no longer show in it.
            ReloadListBoxs();
        }

        private void Interface_RemoveAllDevices()
        {
            // Empties the related list, and the reload then returns every active device to the
            // available list.
            lstRelatedDevices.Items.Clear();

            ReloadListBoxs();
        }

        private void Interface_RemoveSelectedDevices()
        {
            
            // Steps back one index after each removal, because the next item moves into the
            // removed slot. For example, in [a, b, c] with a and b selected: a is removed at i=0,
            // i goes back to 0, then b is removed and [c] is left.
            for (int i = 0; i < lstRelatedDevices.Items.Count; i++)
            {
                if (lstRelatedDevices.Items[i].Selected)
                {
                    lstRelatedDevices.Items.Remove(lstRelatedDevices.Items[i]);
                    i--;
                }
            
            }

            ReloadListBoxs();
        }

        #region General

        /// <summary>
        /// This method refresh the first listboxs after insert, update e remove itens.
        /// </summary>
        private void ReloadListBoxs()
        {
            // Reloads every active device, then removes those already in lstRelatedDevices.
            // Matching uses ListItem equality on value and text, so the same device code with a
            // different description is left in the list.
            lstAvaliableDevices.Items.Clear();
            ReceiptDevice_LoadListDevices();

            foreach (ListItem itemLstReleatedDevices in lstRelatedDevices.Items)
            {
                if(lstAvaliableDevices.Items.Contains(itemLstReleatedDevices)) lstAvaliableDevices.Items.Remove(itemLstReleatedDevices);
            }
        }

        #endregion

        /// <summary>
        /// This method prepare the values to update mode.
        /// </summary>
        private void ReceiptDevice_PrepareToUpdate()
        {
            // Loads the receipt's device links, keyed by txtID. It fills both list boxes and shows
            // the schedule of the first link.
            btnConfirm.Text = GetLocalResourceObject("btnConfirm.Update.Text").ToString();

            DataTable lTable;
            OperationResult lOperationResult;
            JulianCalendar lJc;
            DataFieldCollection lDataFields = new DataFieldCollection();

            // txtID must already hold the receipt code. PrepareToUpdate sets it before calling
            // this method.
            lDataFields.Add(PosDeviceXReceiptTd._PR_CODE, txtID.Text.DBToDecimal());

            lOperationResult = PosDeviceXReceipt.List(LocalInstance.ConnectionInfo, lDataFields);
            if (lOperationResult.IsValid)
            {
                lTable = (DataTable)lOperationResult.ReturnObject;
                if (lTable.Rows.Count > 0)
                {
                    lJc = new JulianCalendar();

                    // Order matters here. The related list is loaded first, the available list is
                    // then refilled with every active device, and ReloadListBoxs then removes the
                    // related ones from it.
                    ReceiptDevice_LoadListDevicesSelected();
                    ReceiptDevice_LoadListDevices();

                    ReloadListBoxs();

                    lDataFields.Add(PosDeviceXReceiptTd._PDR_STARTDATE,TextStartDate.Text);
                    lDataFields.Add(PosDeviceXReceiptTd._PDR_STARTTIME,TextStartHour.Text);
                    lDataFields.Add(PosDeviceXReceiptTd._PDR_REGDATE, DateTime.Now);
                    lDataFields.Add(PosDeviceXReceiptTd._PDR_REGUSER, SessionUser.TruncName);
                    lDataFields.Add(PosDeviceXReceiptTd._PDR_ENDDATE, txtEndDate.Text);
                    lDataFields.Add(PosDeviceXReceiptTd._PDR_ENDTIME, txtEndHour.Text);

                    lDataFields.Add(PosDeviceXReceiptTd._PDR_SUNDAY, chkSunday.Checked);
                    lDataFields.Add(PosDeviceXReceiptTd._PDR_MONDAY, chkMonday.Checked);
                    lDataFields.Add(PosDeviceXReceiptTd._PDR_TUESDAY, chkTuesday.Checked);
                    lDataFields.Add(PosDeviceXReceiptTd._PDR_WEDNESDAY, chkWednesday.Checked);
                    lDataFields.Add(PosDeviceXReceiptTd._PDR_THURSDAY, chkThursday.Checked);
                    lDataFields.Add(PosDeviceXReceiptTd._PDR_FRIDAY, chkFriday.Checked);
                    lDataFields.Add(PosDeviceXReceiptTd._PDR_SATURDAY, chkSaturday.Checked);

                    // A null date gives an empty box. Otherwise the stored Julian date is read as
                    // UInt16, converted back to a date and shown in the short date format.
                    TextStartDate.Text = lTable.Rows[0][PosDeviceXReceiptTd._PDR_STARTDATE.Name] is DBNull ? String.Empty : Julian.ToDate(Convert.ToUInt16(lTable.Rows[0][PosDeviceXReceiptTd._PDR_STARTDATE.Name])).ToShortDateString();
                    // The time is padded to five characters, so a short time of "9:30" is shown as
                    // "09:30".
                    TextStartHour.Text = Julian.JulianToTime((int)lTable.Rows[0][PosDeviceXReceiptTd._PDR_STARTTIME.Name].DBToUInt16()).ToShortTimeString().PadLeft(5, '0');

                    txtEndDate.Text = lTable.Rows[0][PosDeviceXReceiptTd._PDR_ENDDATE.Name] is DBNull ? String.Empty : Julian.ToDate(Convert.ToUInt16(lTable.Rows[0][PosDeviceXReceiptTd._PDR_ENDDATE.Name])).ToShortDateString();
                    txtEndHour.Text = Julian.JulianToTime((int)lTable.Rows[0][PosDeviceXReceiptTd._PDR_ENDTIME.Name].DBToUInt16()).ToShortTimeString().PadLeft(5, '0');

                    // Only the first link row is used for the schedule fields, so all related
                    // devices are shown with that row's dates, times and days. A nonzero stored
                    // value checks the box.
                    chkSunday.Checked = Convert.ToBoolean(lTable.Rows[0][PosDeviceXReceiptTd._PDR_SUNDAY.Name]);
                    chkMonday.Checked = Convert.ToBoolean(lTable.Rows[0][PosDeviceXReceiptTd._PDR_MONDAY.Name]);
                    chkTuesday.Checked = Convert.ToBoolean(lTable.Rows[0][PosDeviceXReceiptTd._PDR_TUESDAY.Name]);
                    chkWednesday.Checked = Convert.ToBoolean(lTable.Rows[0][PosDeviceXReceiptTd._PDR_WEDNESDAY.Name]);
                    chkThursday.Checked = Convert.ToBoolean(lTable.Rows[0][PosDeviceXReceiptTd._PDR_THURSDAY.Name]);
                    chkFriday.Checked = Convert.ToBoolean(lTable.Rows[0][PosDeviceXReceiptTd._PDR_FRIDAY.Name]);
                    chkSaturday.Checked = Convert.ToBoolean(lTable.Rows[0][PosDeviceXReceiptTd._PDR_SATURDAY.Name]);
                }
                else
                {
                    // A receipt with no device links shows an empty device form.
                    ReceiptDevice_PrepareToInsert();
                }
            }
            else
            {
                ((Www.MasterPages.BaseMaster)this.MasterPage).JavaScriptAlert(Extensions.GetErrorMessages(lOperationResult), Www.MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }

        private void ReceiptDevice_LoadListDevices()
        {
            try
            {
                // Clears the list before binding, so repeated calls do not add duplicate devices.
                this.lstAvaliableDevices.Items.Clear();

                DataFieldCollection lDataFields = new DataFieldCollection();

                // Values are device codes, which Interface_ReceiptDevice_SaveRegister sends as
                // PD_CODE for each related entry.
                this.lstAvaliableDevices.DataValueField = PosDeviceTd._PD_CODE.Name;
                this.lstAvaliableDevices.DataTextField = PosDeviceTd._PD_DESC.Name;
                this.lstAvaliableDevices.DataSource = (DataTable)PosDevice.ActiveList(LocalInstance.ConnectionInfo).ReturnObject;
                this.lstAvaliableDevices.DataBind();
            }
            catch (Exception lEx)
            {
                ((Www.MasterPages.BaseMaster)this.MasterPage).JavaScriptAlert(lEx.Message, Www.MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }

        private void ReceiptDevice_LoadListDevicesSelected()
        {
            try
            {
                // Binds the devices already linked to the receipt in hidRowEditId. The rows
                // returned by the link query must contain the PD_CODE and PD_DESC columns, because
                // the list binds to them.
                this.lstRelatedDevices.Items.Clear();

                DataFieldCollection lDataFields = new DataFieldCollection();

                lDataFields.Add(PosDeviceXReceiptTd._PR_CODE, hidRowEditId.Value.DBToDecimal());

                this.lstRelatedDevices.DataValueField = PosDeviceTd._PD_CODE.Name;
                this.lstRelatedDevices.DataTextField = PosDeviceTd._PD_DESC.Name;
                this.lstRelatedDevices.DataSource = (DataTable)PosDeviceXReceipt.List(LocalInstance.ConnectionInfo, lDataFields).ReturnObject;
                this.lstRelatedDevices.DataBind();

                // The available list is filtered here, and ReceiptDevice_PrepareToUpdate filters
                // it again after refilling it.
                ReloadListBoxs();
            }
            catch (Exception lEx)
            {
                ((Www.MasterPages.BaseMaster)this.MasterPage).JavaScriptAlert(lEx.Message, Www.MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }

        #endregion

        #region Pos_ReceiptText
        private void ReceiptText_LoadComboStatus()
        {
            // Three-item status list for the line editor. ReceiptText_PrepareToInsert depends on
            // "A" being at index 1.
            DropDownList1.Items.Clear();
            DropDownList1.Items.Add(new ListItem(GetLocalResourceObject("SelectStatusAll").ToString(), "-1"));
            DropDownList1.Items.Add(new ListItem(GetLocalResourceObject("SelectStatusActive").ToString(), "A"));
            DropDownList1.Items.Add(new ListItem(GetLocalResourceObject("SelectStatusInactive").ToString(), "I"));
        }

        private void ReceiptText_LoadComboStatusUpdate()
        {
            // Two-item list, so a stored line status of "A" or "I" can be assigned directly to
            // SelectedValue.
            DropDownList1.Items.Clear();
            DropDownList1.Items.Add(new ListItem(GetLocalResourceObject("SelectStatusActive").ToString(), "A"));
            DropDownList1.Items.Add(new ListItem(GetLocalResourceObject("SelectStatusInactive").ToString(), "I"));
        }

        #region Load Edit Mode

        /// <summary>
        /// This methods loads the edit/insert mode for the actual record.
        /// </summary>
        private void ReceiptText_LoadEditMode()
        {
            // Uses the same RowEditId rule as LoadEditMode, but opens the line editor in place of
            // the main form.
            bool lEdit;
            if (Request.QueryString["RowEditId"] == null || String.IsNullOrEmpty(Request.QueryString["RowEditId"].ToString())) 
            {
                lEdit = false;
                hidRowEditId.Value = "0";
            }
            else 
            {
                lEdit = true;
                this.gRowEditId = CYREVIA.Mercury.DataObjects.Extensions.DBToDecimal(Request.QueryString["RowEditId"]);
                hidRowEditId.Value = this.gRowEditId.ToString();
            }

            if (lEdit) ReceiptText_PrepareToUpdate(); else ReceiptText_PrepareToInsert();
        }

        /// <summary>
        /// This method prepare the values to update mode.
        /// </summary>
        private void ReceiptText_PrepareToUpdate()
        {
            // Convert.ToDecimal throws a FormatException if txtID is empty, so a receipt must be
            // loaded first.
            decimal pr_Code = Convert.ToDecimal(txtID.Text);
            ReceiptText_btnSave.Text = GetLocalResourceObject("btnSave.Update.Text").ToString();

            ReceiptText_LoadComboStatusUpdate();
            DataTable lTable;
            OperationResult lOperationResult;
            DataFieldCollection lDataFields;

            lDataFields = new DataFieldCollection();
            lDataFields.Add(PosReceiptTd._PR_CODE, pr_Code);
            // A line is found by its receipt code together with its line number.
            lDataFields.Add(PosReceiptTextTd._PRT_LINENBR, gReceiptTextRowEditId);
            lOperationResult = PosReceiptText.List(LocalInstance.ConnectionInfo, lDataFields);
            if (lOperationResult.IsValid)
            {
                lTable = (DataTable)lOperationResult.ReturnObject;
                if (lTable.Rows.Count > 0)
                {
                    // The stored line number fills the editable box. ReceiptText_RowEditID keeps
                    // the original number, so a save can tell an update from an insert.
                    ReceiptText_ID.Text = lTable.Rows[0][PosReceiptTextTd._PRT_LINENBR.Name].ToString();

                    ReceiptText_text.Text = lTable.Rows[0][PosReceiptTextTd._PRT_TEXT.Name].ToString();

                    DropDownList1.SelectedValue = lTable.Rows[0][PosReceiptTextTd._PRT_STATUS.Name].ToString();

                    // A flag counts as set only when its text is exactly "1". The radio buttons
                    // are set or cleared from the stored flags.
                    rblHeader.Checked = lTable.Rows[0][PosReceiptTextTd._PRT_HEADERFLAG.Name].ToString() == "1";
                    rblFooter.Checked = lTable.Rows[0][PosReceiptTextTd._PRT_FOOTERFLAG.Name].ToString() == "1";
                   
                    ReceiptText_RowEditID.Value = ReceiptText_ID.Text;

                }
                else
                {
                    ((Www.MasterPages.BaseMaster)this.MasterPage).JavaScriptAlert(GetLocalResourceObject("REGISTER_NON_EXISTS").ToString(), Www.MasterPages.BaseMaster.DialogMessageTypes.Info);
                }
            }
            else
            {
                ((Www.MasterPages.BaseMaster)this.MasterPage).JavaScriptAlert(Extensions.GetErrorMessages(lOperationResult), Www.MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// This method prepare the values to insert mode.
        /// </summary>
        private void ReceiptText_PrepareToInsert()
        {
            // Resets the line editor. ReceiptText_RowEditID is set to "0", which makes the next
            // save an insert.
            ReceiptText_btnSave.Text = GetLocalResourceObject("btnSave.Insert.Text").ToString();

            ReceiptText_ID.Text = String.Empty;
            ReceiptText_text.Text = String.Empty;

            DropDownList1.ClearSelection();
            DropDownList1.Enabled = true;
            rblFooter.Checked = false;
            rblHeader.Checked = false;
            ReceiptText_RowEditID.Value = "0";
            // With the three-item list, index 1 is "A". The dropdown is enabled before the
            // selection and disabled after it, so new lines start active.
            DropDownList1.SelectedIndex = 1;
            DropDownList1.Enabled = false;
        }
        #endregion

        #region Save

        /// <summary>
        /// This method make the validations of the requireds fields.
        /// </summary>
        private void ValidateReceiptText(List<string> Field, out bool lValid, out List<string> ErrorsList)
        {
            // Appends one resource-based name for each missing item, in this order: header/footer
            // choice, line number, line text. The same list instance is returned in ErrorsList.
            lValid = true;
           

            if (!rblHeader.Checked && !rblFooter.Checked) { lValid = false; Field.Add(GetLocalResourceObject("NoCheckedFooterOrHeader").ToString() ); }
            if (String.IsNullOrEmpty(ReceiptText_ID.Text.Trim())) { lValid = false; Field.Add(GetLocalResourceObject("LineNumber").ToString()); }
            if (String.IsNullOrEmpty(ReceiptText_text.Text.Trim())) { lValid = false; Field.Add(GetLocalResourceObject("LineText").ToString()); }
            
            ErrorsList = Field;
        }

        /// <summary>
        /// This method make the validations of the requireds fields.
        /// </summary>
        private void ReceiptText_Interface_SaveRegister()
        {
            // Validates the line editor, then updates or inserts the text line. After a successful
            // save it reloads the receipt through PrepareToUpdate, which also rebuilds the grid
            // and the device tab.
            OperationResult lOperationResult = null;
            DataFieldCollection lDataFields;
            List<string> lstMissingFields = new List<string>();
            List<string> lstMissingFieldsFrendlyName = new List<string>();
            bool lValid;
            lDataFields = new DataFieldCollection();

            // The line number typed in the box is used as the key on insert. The update branch
            // below replaces it.
            lDataFields.Add(PosReceiptTextTd._PRT_LINENBR, ReceiptText_ID.Text.DBToDecimal());
            lDataFields.Add(PosReceiptTextTd._PR_CODE, txtID.Text.DBToDecimal());
            lDataFields.Add(PosReceiptTextTd._PRT_TEXT, ReceiptText_text.Text);

            if (ddlStatus.SelectedValue.ToString() != "-1") lDataFields.Add(PosReceiptTextTd._PRT_STATUS, DropDownList1.SelectedValue.ToString());
            else lDataFields.Add(PosReceiptTextTd._PRT_STATUS, null);
            
            // Each flag is stored as 1 or 0. ReceiptText_PrepareToUpdate treats only the text "1"
            // as set.
            if (rblHeader.Checked) lDataFields.Add(PosReceiptTextTd._PRT_HEADERFLAG, 1);
            else lDataFields.Add(PosReceiptTextTd._PRT_HEADERFLAG, 0);

            if (rblFooter.Checked) lDataFields.Add(PosReceiptTextTd._PRT_FOOTERFLAG, 1);
            else lDataFields.Add(PosReceiptTextTd._PRT_FOOTERFLAG, 0);

            lDataFields.Add(PosReceiptTextTd._PRT_REGDATE, DateTime.Now);
            lDataFields.Add(PosReceiptTextTd._PRT_REGUSER, SessionUser.TruncName);
            // Every line is saved with these fixed formatting values; the form has no controls for
            // them.
            lDataFields.Add(PosReceiptTextTd._PRT_SIZE, 10);
            lDataFields.Add(PosReceiptTextTd._PRT_FONT, "arial");
            lDataFields.Add(PosReceiptTextTd._PRT_BOLD, 0);
            lDataFields.Add(PosReceiptTextTd._PRT_ITALIC, 0);
            lDataFields.Add(PosReceiptTextTd._PRT_UNDERLINE, 0);
            lDataFields.Add(PosReceiptTextTd._PRT_STRIKETHROUGH, 0);

            // All fields are collected before validation, but nothing is sent unless lValid is
            // true.
            ValidateReceiptText(lstMissingFields, out lValid, out lstMissingFieldsFrendlyName);

            if (lValid)
            {

                // A positive original line number means the line is being edited.
                if (CYREVIA.Mercury.DataObjects.Extensions.DBToDecimal(ReceiptText_RowEditID.Value) > 0)
                {
                    
                    lDataFields.Remove(PosReceiptTextTd._PRT_LINENBR);
                    lDataFields.Add(PosReceiptTextTd._NEWPRT_LINENBR, ReceiptText_ID.Text.DBToDecimal());
                    lDataFields.Add(PosReceiptTextTd._PRT_LINENBR, CYREVIA.Mercury.DataObjects.Extensions.DBToDecimal(ReceiptText_RowEditID.Value));

                    lOperationResult = PosReceiptText.Update(LocalInstance.ConnectionInfo, lDataFields);

                    if (lOperationResult.IsValid)
                    {
                        ((Www.MasterPages.BaseMaster)this.MasterPage).JavaScriptAlert(Extensions.GetOperationMessages(lOperationResult), Www.MasterPages.BaseMaster.DialogMessageTypes.Info);
                        Interface_LoadPos_ReceiptTextList();
                        // The grid is reloaded here and again inside PrepareToUpdate, which also
                        // shows the grid and hides the editor.
                        PrepareToUpdate();
                    }
                    else
                    {
                        ((Www.MasterPages.BaseMaster)this.MasterPage).JavaScriptAlert(Extensions.GetErrorMessages(lOperationResult), Www.MasterPages.BaseMaster.JavaScriptAlertType.Error);
                    }
                }
                else
                {
                    DataFieldCollection lDataFieldsAuxiliar = new DataFieldCollection();

                    lDataFieldsAuxiliar.Add(PosReceiptTextTd._PRT_LINENBR, ReceiptText_ID.Text.DBToDecimal());
                    lDataFieldsAuxiliar.Add(PosReceiptTextTd._PR_CODE, txtID.Text.DBToDecimal());

                    // An insert goes ahead only if no line with this number exists for the
                    // receipt. Otherwise RegistryAlreadyExist is shown and nothing is written.
                    if ((PosReceiptText.List(LocalInstance.ConnectionInfo, lDataFieldsAuxiliar).ReturnObject as DataTable).Rows.Count == 0)
                    {

                        lOperationResult = PosReceiptText.Insert(LocalInstance.ConnectionInfo, lDataFields);

                        if (lOperationResult.IsValid)
                        {
                            ((Www.MasterPages.BaseMaster)this.MasterPage).JavaScriptAlert(Extensions.GetOperationMessages(lOperationResult), Www.MasterPages.BaseMaster.DialogMessageTypes.Info);

                            PrepareToUpdate();
                        }
                        else
                        {
                            ((Www.MasterPages.BaseMaster)this.MasterPage).JavaScriptAlert(Extensions.GetErrorMessages(lOperationResult), Www.MasterPages.BaseMaster.JavaScriptAlertType.Error);
                        }
                    }
                    else
                    {
                        ((Www.MasterPages.BaseMaster)this.MasterPage).JavaScriptAlert(GetLocalResourceObject("RegistryAlreadyExist").ToString(), Www.MasterPages.BaseMaster.JavaScriptAlertType.Error);
                    }
                }
            }
            else
            {
                // One alert is shown for each missing field, with the Required resource text in
                // front of the field name.
                foreach (string lMissingField in lstMissingFieldsFrendlyName)
                {
                    ((Www.MasterPages.BaseMaster)this.MasterPage).JavaScriptAlert(GetLocalResourceObject("Required") + lMissingField, Www.MasterPages.BaseMaster.JavaScriptAlertType.Error);
                }
            }
        }
        
        #endregion

        #region Paging implementation

        /// <summary>
        /// Pager callback from IPaging. The paging argument is not used, and the page shown by
        /// Wuc_Paginacao1 is reloaded.
        /// </summary>
        public void PopulateSource(CYREVIA.Framework.DataBase.Data.Paging paging)
        {
            Interface_LoadPos_ReceiptTextList(Wuc_Paginacao1.atualpage);
        }
        #endregion
        #endregion
    }
}
