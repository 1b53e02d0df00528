/*
 * Creates or edits one POS device together with the SCM device record it points to, and, once the
 * device exists, manages its tabs of receipts, payment modes, conditions, transport providers, SCM
 * parameters and lines. The first request reads RowEditId from the query string to pick insert or
 * update mode. Update mode loads the POS row, then its SCM row, fills the controls and binds every
 * tab grid. Handlers re-read the device code from txtID, or the SCM id from txtScmDeviceID,
 * because page fields reset on each request. Meanwhile hidRowEditId, HiddenField1 and HiddenField2
 * carry edit state across postbacks.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web.UI.WebControls;
using CYREVIA.Mercury.DataObjects;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.Utility;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class Pos_Device_Form : BaseSeltefenPage
    {
    #region PageLoad

        /// <summary>
        /// ASP.NET builds a new page object for every request, so these fields start at their
        /// defaults on each postback. That is why the tab handlers reload gRowEditId from txtID
        /// before listing, and why gRowEditReceitp and gRowEditParameter are set and read within
        /// the same postback. The list loaders add their device filter only when gRowEditId is
        /// above zero.
        /// </summary>
        private decimal gRowEditId; // obtem o valor da PK do esquema enviada atraves da pagina de pesquisa
        private decimal gRowEditReceitp;
        private string gRowEditParameter;

        /// <summary>
        /// Runs on every request from Page_Load, postbacks included. The calendar and masked-input
        /// flags are set ahead of base.LoadHeader, and the page scripts and body onload calls are
        /// registered each time. Combos, panels, edit mode and the line combo are built only on the
        /// first request. Any exception is turned into an error alert, so the page still renders.
        /// </summary>
        private void Interface_LoadPage()
        {
            this.HasCalendar = true;
            this.HasMaskedInput = true;
            base.LoadHeader();

            try
            {
                MasterPage.AddJavaScript("Pages/Admin/UsageBillList.js");
                MasterPage.AddJavaScript("Pages/POSSys/PosDeviceForm.js");
                MasterPage.AddJavaScript("Pages/SearchPopUp.js");
                // The _TABLESECTION session entry is removed on every request, so nothing stored
                // there on an earlier visit carries into this one.
                Session.Remove("_TABLESECTION");

                // Only the first request builds the controls. On postbacks the dropdown items and
                // panel state come back from view state, and rebuilding them here would discard
                // what the user selected before the event handlers run.
                if (!Page.IsPostBack)
                {
                    LoadPageCombos();
                    LoadPagePanels();
                    // LoadEditMode must follow LoadPageCombos: PrepareToUpdate sets SelectedValue
                    // on the combos, and a DropDownList can only select a value that is already
                    // among its items.
                    LoadEditMode();

                    this.DevXLinePopulate_ddlLines();
                }

                // The concatenation with an empty string yields the argument '#'. Both calls are
                // queued for the body onload on every request, so the date pickers are set up
                // again after each postback.
                MasterPage.AddJavaScriptBodyOnLoad("SetPageSettings('#" + "" + "');");
                MasterPage.AddJavaScriptBodyOnLoad("SetDatepickers();");

            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Initial state of the two tabs that have their own forms: the receipt tab and the
        /// parameter tab each show their list panel and hide their edit panel. The tab insert and
        /// edit handlers swap these pairs, and the save and back handlers swap them back.
        /// </summary>
        private void LoadPagePanels()
        {
            pnlDeviceXReceipt_List.Visible = true;
            pnlReceiptXDevice_Form.Visible = false;

            pnlDeviceXParameters_Ins.Visible = false;
            pnlDeviceXParameters_Forms.Visible = true; 
        }
        /// <summary>
        /// Fills every dropdown of the device form and runs both on first load and from
        /// PrepareToInsert. SAM type and SAM number receive only their placeholder here, because
        /// their real items depend on the issuer and are built by the change handlers.
        /// DevXLinePopulate_ddlLines queries nothing while txtID is empty, so in insert mode the
        /// lines combo is left as it is.
        /// </summary>
        private void LoadPageCombos()
        {
            LoadComboStatus();
            LoadComboLocations();
            LoadComboDeviceTypes();
            LoadComboScmDevicesTypes();
            LoadComboIssuers();
            LoadComboSamTypes();
            LoadComboSamNumber();
            LoadComboOperationTypes();
            this.DeviceXConditions_LoadComboCondition();
            DevXLinePopulate_ddlLines();
        }
        /// <summary>
        /// Binds the POS device type combo to types with status "A". Items.Clear runs first so a
        /// repeated call does not stack entries, and AppendDataBoundItems keeps the "-1"
        /// placeholder, added before DataBind, at the top instead of letting the bound rows replace
        /// it. The save paths read "-1" as nothing chosen.
        /// </summary>
        private void LoadComboDeviceTypes()
        {
            DataFieldCollection lFilter1 = new DataFieldCollection();

            ddlDeviceType.Items.Clear();
            ddlDeviceType.AppendDataBoundItems = true;

            ddlDeviceType.DataValueField = TableDefinitions.PosDeviceTypesTd._PDT_ID.Name;
            ddlDeviceType.DataTextField = TableDefinitions.PosDeviceTypesTd._PDT_DESC.Name;

            lFilter1.Add(TableDefinitions.PosDeviceTypesTd._PDT_STATUS, "A");

            ddlDeviceType.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
            // ReturnObject is used as the data source without looking at IsValid, so the combo
            // shows whatever object the list call returned.
            ddlDeviceType.DataSource = PosDeviceTypes.List(LocalInstance.ConnectionInfo, lFilter1).ReturnObject;
            ddlDeviceType.DataBind();

        }
        /// <summary>
        /// Same pattern as the POS device type combo, for SCM device types with status "A". The
        /// selected value is written as SDT_ID of the SCM device on both insert and update, exactly
        /// as it stands in the combo.
        /// </summary>
        private void LoadComboScmDevicesTypes()
        {
            DataFieldCollection lFilter1 = new DataFieldCollection();

            ddlSCMDeviceType.Items.Clear();
            ddlSCMDeviceType.AppendDataBoundItems = true;

            ddlSCMDeviceType.DataValueField = TableDefinitions.ScmDeviceTypesTd._SDT_ID.Name;
            ddlSCMDeviceType.DataTextField = TableDefinitions.ScmDeviceTypesTd._SDT_DESC.Name;

            lFilter1.Add(TableDefinitions.ScmDeviceTypesTd._SDT_STATUS, "A");

            ddlSCMDeviceType.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
            ddlSCMDeviceType.DataSource = ScmDeviceTypes.List(LocalInstance.ConnectionInfo, lFilter1).ReturnObject;
            ddlSCMDeviceType.DataBind();

        }
        /// <summary>
        /// Location combo, valued by PL_CODE and showing PL_SHORTDESC. The rows come from
        /// PosLocations.ActiveList, so no status filter is built here.
        /// </summary>
        private void LoadComboLocations()
        {
            ddlLocation.Items.Clear();
            ddlLocation.AppendDataBoundItems = true;
            ddlLocation.DataValueField = TableDefinitions.PosLocationsTd._PL_CODE.Name;
            ddlLocation.DataTextField = TableDefinitions.PosLocationsTd._PL_SHORTDESC.Name;
            ddlLocation.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
            ddlLocation.DataSource = PosLocations.ActiveList(LocalInstance.ConnectionInfo).ReturnObject;
            ddlLocation.DataBind();
        }
        /// <summary>
        /// Both the value and the shown text are the ISS_ID column, so the list displays issuer
        /// ids. ddlIssuer_SelectedIndexChanged reads this value to rebuild the SAM type and SAM
        /// number combos.
        /// </summary>
        private void LoadComboIssuers()
        {
            ddlIssuer.Items.Clear();
            ddlIssuer.AppendDataBoundItems = true;
            
            ddlIssuer.DataValueField = TableDefinitions.IssuerTd._ISS_ID.Name;
            ddlIssuer.DataTextField = TableDefinitions.IssuerTd._ISS_ID.Name;

            ddlIssuer.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
            ddlIssuer.DataSource = CYREVIA.Mercury.DataObjects.DataObjects.Issuers.ActiveList(LocalInstance.ConnectionInfo).ReturnObject;
            ddlIssuer.DataBind();

        }
        /// <summary>
        /// Only the placeholder is added. ddlSAMType_SelectedIndexChanged fills the real SAM serial
        /// numbers once both an issuer and a SAM type are chosen.
        /// </summary>
        private void LoadComboSamNumber()
        {
            ddlSAMNumber.Items.Clear();
            ddlSAMNumber.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
            ddlSAMNumber.SelectedValue = "-1";
        }
        /// <summary>
        /// Fixed list whose item values "0" to "4" are what Interface_SaveRegister stores, through
        /// DBToDecimal, as SD_OPERATIONTYPE. PrepareToUpdate selects the stored value back from the
        /// SCM device row. The labels come from the page's local resources.
        /// </summary>
        private void LoadComboOperationTypes()
        {
            ddlOperationType.Items.Clear();
            ddlOperationType.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("OperationTypeAwaysAllow").ToString(), "0"));
            ddlOperationType.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("OperationTypeWithinInterval").ToString(), "1"));
            ddlOperationType.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("OperationTypeOutInterval").ToString(), "2"));
            ddlOperationType.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("OperationTypeGreaterStartTime").ToString(), "3"));
            ddlOperationType.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("OperationTypeSmallEndTime").ToString(), "4"));
        }
        /// <summary>
        /// This status combo has no placeholder, so a DropDownList with items always has "A" or "I"
        /// selected. The "-1" branch for status in Interface_SaveRegister therefore never matches
        /// for this combo.
        /// </summary>
        private void LoadComboStatus()
        {
            ddlStatus.Items.Clear();
            ddlStatus.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("SelectStatusActive").ToString(), "A"));
            ddlStatus.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("SelectStatusInactive").ToString(), "I"));
        }
        /// <summary>
        /// Only the placeholder is added. ddlIssuer_SelectedIndexChanged loads the SAM types that
        /// belong to the chosen issuer.
        /// </summary>
        private void LoadComboSamTypes()
        {
            ddlSAMType.Items.Clear();
            ddlSAMType.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
            ddlSAMType.SelectedValue = "-1";
        }
        /// <summary>
        /// Picks the form mode from the RowEditId query string. A missing or empty value means
        /// insert and stores "0" in hidRowEditId. Any other value is parsed with DBToDecimal into
        /// gRowEditId and mirrored into hidRowEditId. The hidden field is what
        /// Interface_SaveRegister reads on a later postback (above zero means update), because
        /// gRowEditId is back to zero by then.
        /// </summary>
        private void LoadEditMode()
        {
            Boolean mSearchMode;

            if (Request.QueryString["RowEditId"] == null || string.IsNullOrEmpty(Request.QueryString["RowEditId"].ToString()))
            {
                mSearchMode = false;
                hidRowEditId.Value = Convert.ToDecimal(0).ToString();
            }
            else
            {
                mSearchMode = true;
                gRowEditId = Request.QueryString["RowEditId"].DBToDecimal();
                hidRowEditId.Value = gRowEditId.ToString();
            }

            if (mSearchMode) PrepareToUpdate();
            else PrepareToInsert();
        }
        /// <summary>
        /// Insert mode: the button gets its insert caption, the text boxes are emptied and all
        /// combos are rebuilt. txtScmDeviceID is disabled because a new device has no SCM id yet,
        /// and the insert path sends none. pnlTabs is hidden because every tab keys its rows on a
        /// device code or SCM id that does not exist until the first save.
        /// </summary>
        private void PrepareToInsert()
        {
            btnSave.Text = GetLocalResourceObject("btnSave.Insert.Text").ToString();

            txtID.Text = string.Empty;
            txtDescription.Text = string.Empty;
            txtScmDeviceID.Text = string.Empty;
            txtScmDeviceID.Enabled = false;
            txtStartTime.Text = string.Empty;
            txtEndTime.Text = string.Empty;

            this.LoadPageCombos();
       
            // Enable, select "A", then disable. The status is shown but locked, so every new
            // device is saved active.
            ddlStatus.ClearSelection();
            ddlStatus.Enabled = true;
            ddlStatus.SelectedValue = "A";
            ddlStatus.Enabled = false;

            hidRowEditId.Value = "0";
            pnlTabs.Visible = false;
        }
        /// <summary>
        /// Update mode for the code in gRowEditId. The POS device row is read by PD_CODE, and its
        /// SD_ID leads to the SCM device row. Only when both rows exist are the controls filled,
        /// every tab grid bound and pnlTabs shown. A missing POS or SCM row gives a
        /// REGISTER_NON_EXISTS alert, and a failed POS query shows the returned error messages.
        /// Interface_SaveRegister also calls this after an insert, with the new code.
        /// </summary>
        private void PrepareToUpdate()
        {
            btnSave.Text = GetLocalResourceObject("btnSave.Update.Text").ToString();
            DataTable lTablePosDevice, lTableScmDevice;
            OperationResult lResult;

            DataFieldCollection lFilter = new DataFieldCollection();
            lFilter.Add(TableDefinitions.PosDeviceTd._PD_CODE, gRowEditId);

            lResult = PosDevice.List(LocalInstance.ConnectionInfo, lFilter);
            if (lResult.IsValid)
            {
                lTablePosDevice = (DataTable)lResult.ReturnObject;
                if (lTablePosDevice.Rows.Count > 0)
                {
                    DataFieldCollection lFilter3 = new DataFieldCollection();
                    // The SCM device is reached through the SD_ID column of the POS device row, so
                    // the two records load as a pair. txtScmDeviceID keeps this id for the save
                    // path, transport providers and parameters.
                    lFilter3.Add(TableDefinitions.ScmDevicesTd._SD_ID, lTablePosDevice.Rows[0][TableDefinitions.PosDeviceTd._SD_ID.Name].DBToDecimal());

                    lResult = ScmDevices.List(LocalInstance.ConnectionInfo, lFilter3);

                    if (lResult.IsValid)
                    {

                        lTableScmDevice = (DataTable)lResult.ReturnObject;

                        if (lTableScmDevice.Rows.Count > 0)
                        {


                            // Every field is read from row 0. The lookups are by single key, so at
                            // most the first matching row is used.
                            txtID.Text = lTablePosDevice.Rows[0][TableDefinitions.PosDeviceTd._PD_CODE.Name].ToString();
                            txtDescription.Text = lTablePosDevice.Rows[0][TableDefinitions.PosDeviceTd._PD_DESC.Name].ToString();
                            txtScmDeviceID.Text = lTablePosDevice.Rows[0][TableDefinitions.PosDeviceTd._SD_ID.Name].ToString();

                            ddlStatus.SelectedValue = lTablePosDevice.Rows[0][TableDefinitions.PosDeviceTd._PD_STATUS.Name].ToString();
                            ddlLocation.SelectedValue = lTablePosDevice.Rows[0][TableDefinitions.PosDeviceTd._PL_CODE.Name].ToString();
                            ddlDeviceType.SelectedValue = lTablePosDevice.Rows[0][TableDefinitions.PosDeviceTd._PDT_ID.Name].ToString();
                            ddlIssuer.SelectedValue = lTablePosDevice.Rows[0][TableDefinitions.PosDeviceTd._ISS_ID.Name].ToString();
                            // The change handlers are called by hand to rebuild the cascade in
                            // order. The issuer handler builds the SAM type list before the stored
                            // type is selected. The SAM type handler then builds the SAM number
                            // list before the stored number is selected. In any other order the
                            // stored values would not yet be among the combo items.
                            EventArgs myargm = new EventArgs();
                            this.ddlIssuer_SelectedIndexChanged(ddlIssuer, myargm);

                            ddlSAMType.SelectedValue = lTablePosDevice.Rows[0][TableDefinitions.PosDeviceTd._STP_ID.Name].ToString();
                            this.ddlSAMType_SelectedIndexChanged(ddlSAMType, myargm);

                            ddlSAMNumber.SelectedValue = lTablePosDevice.Rows[0][TableDefinitions.PosDeviceTd._SAM_SNR.Name].ToString();

                            ddlSCMDeviceType.SelectedValue = lTableScmDevice.Rows[0][TableDefinitions.ScmDevicesTd._SDT_ID.Name].ToString();
                            // The times are stored as DateTime values and shown as short times.
                            // Under a culture whose short time uses a one-digit hour, midnight
                            // comes out as "0:00" and is rewritten to "00:00". Other one-digit
                            // hours, such as "9:30", are left as they are.
                            txtStartTime.Text = lTableScmDevice.Rows[0][TableDefinitions.ScmDevicesTd._SD_STARTTIME.Name].DBToDateTime().ToShortTimeString();
                            if (txtStartTime.Text == "0:00") txtStartTime.Text = "00:00";
                            txtEndTime.Text = lTableScmDevice.Rows[0][TableDefinitions.ScmDevicesTd._SD_ENDTIME.Name].DBToDateTime().ToShortTimeString();
                            if (txtEndTime.Text == "0:00") txtEndTime.Text = "00:00";
                            ddlOperationType.SelectedValue = lTableScmDevice.Rows[0][TableDefinitions.ScmDevicesTd._SD_OPERATIONTYPE.Name].ToString();

                            // The tab loaders read gRowEditId, txtID or txtScmDeviceID, which are
                            // all filled above, so they must run after the form fields. Each one
                            // binds the current page of its own pager.
                            this.DeviceXPaymentModes_Interface_LoadPos_DeviceXPaymentModesList();
                            this.DeviceXReceipt_Interface_LoadPos_DeviceXReceiptList(this.Wuc_Paginacao.atualpage);
                            this.DeviceXConditions_Interface_LoadPos_DeviceXDeviceConditionsList();
                            this.DeviceXTranspProvider_Interface_LoadPos_TransportProviderList();

                            this.DeviceXParameters_Forms_Interface_LoadPos_DeviceParametersList();                            
                            DevXLinePopulate_grdLine(this.DevXLineWuc_Paginacao1.atualpage);

                            pnlTabs.Visible = true;
                        }
                        else
                        {
                            MasterPage.JavaScriptAlert(GetLocalResourceObject("REGISTER_NON_EXISTS").ToString(), BaseMaster.JavaScriptAlertType.Information);
                        }
                    }
                    
                }
                else
                {
                    MasterPage.JavaScriptAlert(GetLocalResourceObject("REGISTER_NON_EXISTS").ToString(), BaseMaster.JavaScriptAlertType.Information);
                }
            }
            else
            {
                MasterPage.JavaScriptAlert(lResult.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
            }
        }
        /// <summary>
        /// Saves the device form. lFilter carries the POS device columns and lFilter2 the SCM
        /// device columns, and both go into a single PosDevice.Update or PosDevice.Insert call.
        /// hidRowEditId decides which: above zero updates that code, anything else inserts a new
        /// pair. After an update the browser is sent to Pos_Device_List.aspx. After an insert the
        /// page stays and switches to update mode for the new device.
        /// </summary>
        private void Interface_SaveRegister()
        {
            OperationResult lResult;
            DataFieldCollection lFilter;
            DataFieldCollection lFilter2;
            bool lUpdate = false;
            lFilter = new DataFieldCollection();
            lFilter2 = new DataFieldCollection();

            #region Fields
            lFilter.Add(TableDefinitions.PosDeviceTd._PD_DESC, this.txtDescription.Text);

            // For each combo, the "-1" placeholder is written as null, so the placeholder value
            // itself never reaches a column.
            if (this.ddlStatus.SelectedValue.ToString() != "-1")
                lFilter.Add(TableDefinitions.PosDeviceTd._PD_STATUS, this.ddlStatus.SelectedValue.ToString());
            else
                lFilter.Add(TableDefinitions.PosDeviceTd._PD_STATUS, null);

            if (ddlLocation.SelectedValue.ToString() != "-1")
                lFilter.Add(TableDefinitions.PosDeviceTd._PL_CODE, this.ddlLocation.SelectedValue.ToString());
            else
                lFilter.Add(TableDefinitions.PosDeviceTd._PL_CODE, null);

            if (ddlDeviceType.SelectedValue.ToString() != "-1")
                lFilter.Add(TableDefinitions.PosDeviceTd._PDT_ID, this.ddlDeviceType.SelectedValue.ToString());
            else
                lFilter.Add(TableDefinitions.PosDeviceTd._PDT_ID, null);

            if (ddlIssuer.SelectedValue.ToString() != "-1")
                lFilter.Add(TableDefinitions.PosDeviceTd._ISS_ID, this.ddlIssuer.SelectedValue.ToString());
            else
                lFilter.Add(TableDefinitions.PosDeviceTd._ISS_ID, null);

            if (ddlSAMType.SelectedValue.ToString() != "-1")
                lFilter.Add(TableDefinitions.PosDeviceTd._STP_ID, this.ddlSAMType.SelectedValue.ToString());
            else
                lFilter.Add(TableDefinitions.PosDeviceTd._STP_ID, null);

            if (ddlSAMNumber.SelectedValue.ToString() != "-1")
                lFilter.Add(TableDefinitions.PosDeviceTd._SAM_SNR, this.ddlSAMNumber.SelectedValue.ToString());
            else
                lFilter.Add(TableDefinitions.PosDeviceTd._SAM_SNR, null);

            // The registration date and user are stamped on every save, update included. PK_CODE
            // is always sent as 1.
            lFilter.Add(TableDefinitions.PosDeviceTd._PD_REGDATE, DateTime.Now);
            lFilter.Add(TableDefinitions.PosDeviceTd._PD_REGUSER, SessionUser.TruncName);
            lFilter.Add(TableDefinitions.PosDeviceTd._PK_CODE, 1);
            #endregion

            // PD_CODE and SD_ID are added only on the update path. The insert path leaves both
            // out, and txtScmDeviceID is disabled and empty there.
            if (hidRowEditId.Value.DBToDecimal() > 0)
            {
                lFilter.Add(TableDefinitions.PosDeviceTd._PD_CODE, hidRowEditId.Value.DBToDecimal());
                lFilter.Add(TableDefinitions.PosDeviceTd._SD_ID, txtScmDeviceID.Text.Trim().DBToDecimal());

                lFilter2.Add(TableDefinitions.ScmDevicesTd._SD_ID, txtScmDeviceID.Text.Trim().DBToDecimal());
                lFilter2.Add(TableDefinitions.ScmDevicesTd._SDT_ID, this.ddlSCMDeviceType.SelectedValue.ToString());
                // End times get ":59" seconds and start times ":00", on the fixed date 1/1/1900.
                // With start "08:00" and end "18:30", the stored range is 1900-01-01 08:00:00 to
                // 1900-01-01 18:30:59, so the whole final minute falls inside it. The date reads
                // the same whether the culture puts day or month first. An empty box is stored as
                // null on this path.
                if (!string.IsNullOrEmpty(txtEndTime.Text)) lFilter2.Add(TableDefinitions.ScmDevicesTd._SD_ENDTIME, Convert.ToDateTime("1/1/1900 " + this.txtEndTime.Text + ":59"));
                else lFilter2.Add(TableDefinitions.ScmDevicesTd._SD_ENDTIME, null);

                if (!string.IsNullOrEmpty(txtStartTime.Text)) lFilter2.Add(TableDefinitions.ScmDevicesTd._SD_STARTTIME, Convert.ToDateTime("1/1/1900 " + this.txtStartTime.Text + ":00"));
                else lFilter2.Add(TableDefinitions.ScmDevicesTd._SD_STARTTIME, null);

                lFilter2.Add(TableDefinitions.ScmDevicesTd._SD_OPERATIONTYPE, ddlOperationType.SelectedValue.DBToDecimal());
                lFilter2.Add(TableDefinitions.ScmDevicesTd._SD_STATUS, this.ddlStatus.SelectedValue);
                lFilter2.Add(TableDefinitions.ScmDevicesTd._SD_DESC, this.txtDescription.Text.Trim());
                lResult = PosDevice.Update(LocalInstance.ConnectionInfo, lFilter, lFilter2);
                lUpdate = true;
            }
            else
            {
                // Insert path: the SCM device gets its own registration stamp here. An empty start
                // or end time becomes 1/1/1900 00:00:00 rather than null.
                lFilter2.Add(TableDefinitions.ScmDevicesTd._SDT_ID, this.ddlSCMDeviceType.SelectedValue.ToString());
                if (!string.IsNullOrEmpty(txtEndTime.Text.Trim())) lFilter2.Add(TableDefinitions.ScmDevicesTd._SD_ENDTIME, Convert.ToDateTime("1/1/1900 " + this.txtEndTime.Text + ":59"));
                else lFilter2.Add(TableDefinitions.ScmDevicesTd._SD_ENDTIME, Convert.ToDateTime("1/1/1900 " + "00:00:00"));

                if (!string.IsNullOrEmpty(txtStartTime.Text.Trim())) lFilter2.Add(TableDefinitions.ScmDevicesTd._SD_STARTTIME, Convert.ToDateTime("1/1/1900 " + this.txtStartTime.Text + ":00"));
                else lFilter2.Add(TableDefinitions.ScmDevicesTd._SD_STARTTIME, Convert.ToDateTime("1/1/1900 " + "00:00:00"));

                lFilter2.Add(TableDefinitions.ScmDevicesTd._SD_OPERATIONTYPE, ddlOperationType.SelectedValue.DBToDecimal());
                lFilter2.Add(TableDefinitions.ScmDevicesTd._SD_REGDATE, DateTime.Now);
                lFilter2.Add(TableDefinitions.ScmDevicesTd._SD_REGUSER, SessionUser.TruncName);
                lFilter2.Add(TableDefinitions.ScmDevicesTd._SD_STATUS, this.ddlStatus.SelectedValue);
                lFilter2.Add(TableDefinitions.ScmDevicesTd._SD_DESC, this.txtDescription.Text.Trim());

                lResult = PosDevice.Insert(LocalInstance.ConnectionInfo, lFilter, lFilter2);

            }
            if (lResult.IsValid)
            {
                // An update leaves the page. An insert instead reads the new POS device code from
                // ChildOperationResults[1] and writes it to gRowEditId and hidRowEditId.
                // PrepareToUpdate then reloads the pair from the database and shows the tabs, and
                // because hidRowEditId is now above zero the next save updates rather than
                // inserting again.
                if (lUpdate)
                {
                    Response.Redirect("Pos_Device_List.aspx");
                }
                else
                {
                    MasterPage.JavaScriptAlert(lResult.GetOperationMessages(), BaseMaster.JavaScriptAlertType.Information);
                    gRowEditId = lResult.ChildOperationResults[1].ReturnObject.DBToDecimal();
                    hidRowEditId.Value = gRowEditId.ToString();
                    PrepareToUpdate();
                }
            }
            else
            {
                MasterPage.JavaScriptAlert(lResult.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// In the ASP.NET page lifecycle Load runs before postback events, so Interface_LoadPage
        /// has finished before any button or grid handler of the same request.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            this.Interface_LoadPage();
        }
        protected void btnSave_Click(object sender, EventArgs e)
        {
            this.Interface_SaveRegister();
        }
        protected void btnBack_Click(object sender, EventArgs e)
        {
            GoBackPage();
        }

    #endregion

    #region DeviceXReceipt

        /// <summary>
        /// Switches the receipt tab to its form: the list is hidden, the receipt and status combos
        /// are reloaded and the fields cleared. DeviceXReceipt_PrepareToInsert leaves the status on
        /// "A" but enabled, so the two lines after it lock the status for new links only. Editing
        /// through the grid keeps the status editable.
        /// </summary>
        protected void DeviceXReceipt_btnInsertReceipt_Click(object sender, EventArgs e)
        {
            pnlDeviceXReceipt_List.Visible = false;
            pnlReceiptXDevice_Form.Visible = true; 

            DeviceXReceipt_LoadComboReceipt();
            DeviceXReceipt_LoadComboStatus();
            DeviceXReceipt_PrepareToInsert();
            DropDownList1.SelectedValue = "A";
            DropDownList1.Enabled = false;
 
        }
        /// <summary>
        /// gRowEditId starts at zero on every postback, so the device code is read again from txtID
        /// before the grid reloads on the pager's current page.
        /// </summary>
        protected void DeviceXReceipt_btnFilter_Click(object sender, System.EventArgs e)
        {
            gRowEditId = txtID.Text.Trim().DBToDecimal();
            this.DeviceXReceipt_Interface_LoadPos_DeviceXReceiptList(this.Wuc_Paginacao.atualpage);
        }
        private void DeviceXReceipt_LoadEditMode()
        {
            Boolean mSearchMode;

            if (Request.QueryString["RowEditId"] == null || string.IsNullOrEmpty(Request.QueryString["RowEditId"].ToString()))
            {
                mSearchMode = false;
                hidRowEditId.Value = Convert.ToDecimal(0).ToString();
            }
            else
            {
                mSearchMode = true;
                gRowEditId = Request.QueryString["RowEditId"].DBToDecimal();
                hidRowEditId.Value = gRowEditId.ToString();
            }

            if (mSearchMode) DeviceXReceipt_PrepareToUpdate();
            else DeviceXReceipt_PrepareToInsert();
        }
        /// <summary>
        /// Receipts available to link come from PosDeviceXReceipt.ReceiptList, valued by PR_CODE
        /// and showing PR_DESC. The "-1" placeholder is kept first by AppendDataBoundItems.
        /// </summary>
        private void DeviceXReceipt_LoadComboReceipt()
        {
            ddlReceipt.Items.Clear();
            ddlReceipt.AppendDataBoundItems = true;
            ddlReceipt.DataValueField = TableDefinitions.PosReceiptTd._PR_CODE.Name;
            ddlReceipt.DataTextField = TableDefinitions.PosReceiptTd._PR_DESC.Name;
            ddlReceipt.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
            ddlReceipt.DataSource = PosDeviceXReceipt.ReceiptList(LocalInstance.ConnectionInfo).ReturnObject;
            ddlReceipt.DataBind();

        }
        /// <summary>
        /// Unlike the device status combo, this one includes "-1" (all), which
        /// DeviceXReceipt_Interface_SaveRegister stores as a null status.
        /// </summary>
        private void DeviceXReceipt_LoadComboStatus()
        {
            DropDownList1.Items.Clear();
            DropDownList1.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("SelectStatusAll").ToString(), "-1"));
            DropDownList1.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("SelectStatusActive").ToString(), "A"));
            DropDownList1.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("SelectStatusInactive").ToString(), "I"));
        }
        /// <summary>
        /// Saves a receipt link for the device in txtID, and only when a receipt is chosen. Dates
        /// become Julian day numbers through Julian.ToJulianV2, and hours through
        /// Julian.TimeToJulian. HiddenField1 above zero updates the row being edited. Otherwise the
        /// same filter is listed first, and the insert runs only when that list is empty; if not,
        /// AlreadyExists is shown. On success the grid reloads on its current page and the list
        /// panel returns.
        /// </summary>
        private void DeviceXReceipt_Interface_SaveRegister()
        {
            OperationResult lResult;
            DataFieldCollection lFilter;
            bool lUpdate;
            bool lInsert;
            decimal lRowId;

            if (ddlReceipt.SelectedValue != "-1")
            {
                lResult = new OperationResult();
                lUpdate = false;
                lInsert = false;
                // Convert.ToDecimal throws a FormatException when txtID is empty or not numeric,
                // and nothing in this method catches it.
                lRowId = Convert.ToDecimal(txtID.Text.Trim());
                lFilter = new DataFieldCollection();
                lFilter.Add(TableDefinitions.PosDeviceXReceiptTd._PD_CODE, lRowId);

                if (!string.IsNullOrEmpty(txtBeginDate.Text)) lFilter.Add(TableDefinitions.PosDeviceXReceiptTd._PDR_STARTDATE, Julian.ToJulianV2(Convert.ToDateTime(txtBeginDate.Text).Date));
                else lFilter.Add(TableDefinitions.PosDeviceXReceiptTd._PDR_STARTDATE, null);

                // The hour text is placed on the fixed date 1/1/1900 so that only its time part
                // matters. For "14:30", Julian.TimeToJulian receives 1900-01-01 14:30:00.
                if (!string.IsNullOrEmpty(txtBeginHour.Text)) lFilter.Add(TableDefinitions.PosDeviceXReceiptTd._PDR_STARTTIME, Julian.TimeToJulian(Convert.ToDateTime("1/1/1900 " + txtBeginHour.Text)));
                else lFilter.Add(TableDefinitions.PosDeviceXReceiptTd._PDR_STARTTIME, null);

                if (!string.IsNullOrEmpty(txtEndDate.Text)) lFilter.Add(TableDefinitions.PosDeviceXReceiptTd._PDR_ENDDATE, Julian.ToJulianV2(Convert.ToDateTime(txtEndDate.Text).Date));
                else lFilter.Add(TableDefinitions.PosDeviceXReceiptTd._PDR_ENDDATE, null);

                if (!string.IsNullOrEmpty(txtEndHour.Text)) lFilter.Add(TableDefinitions.PosDeviceXReceiptTd._PDR_ENDTIME, Julian.TimeToJulian(Convert.ToDateTime("1/1/1900 " + txtEndHour.Text)));
                else lFilter.Add(TableDefinitions.PosDeviceXReceiptTd._PDR_ENDTIME, null);

                // Convert.ToDecimal(bool) gives 1 for checked and 0 for unchecked.
                // DeviceXReceipt_PrepareToUpdate turns these values back with Convert.ToBoolean.
                lFilter.Add(TableDefinitions.PosDeviceXReceiptTd._PDR_MONDAY, Convert.ToDecimal(chkMonday.Checked));
                lFilter.Add(TableDefinitions.PosDeviceXReceiptTd._PDR_TUESDAY, Convert.ToDecimal(chkTuesday.Checked));
                lFilter.Add(TableDefinitions.PosDeviceXReceiptTd._PDR_WEDNESDAY, Convert.ToDecimal(chkWednesday.Checked));
                lFilter.Add(TableDefinitions.PosDeviceXReceiptTd._PDR_THURSDAY, Convert.ToDecimal(chkThursday.Checked));
                lFilter.Add(TableDefinitions.PosDeviceXReceiptTd._PDR_FRIDAY, Convert.ToDecimal(chkFriday.Checked));
                lFilter.Add(TableDefinitions.PosDeviceXReceiptTd._PDR_SATURDAY, Convert.ToDecimal(chkSaturday.Checked));
                lFilter.Add(TableDefinitions.PosDeviceXReceiptTd._PDR_SUNDAY, Convert.ToDecimal(chkSunday.Checked));
                lFilter.Add(TableDefinitions.PosDeviceXReceiptTd._PR_CODE, ddlReceipt.SelectedValue);
                // PRT_CODE is always sent as 1.
                lFilter.Add(TableDefinitions.PosDeviceXReceiptTd._PRT_CODE, 1);

                if (DropDownList1.SelectedValue.ToString() != "-1")
                    lFilter.Add(TableDefinitions.PosDeviceXReceiptTd._PDR_STATUS, DropDownList1.SelectedValue.ToString());
                else
                    lFilter.Add(TableDefinitions.PosDeviceXReceiptTd._PDR_STATUS, null);

                lFilter.Add(TableDefinitions.PosDeviceXReceiptTd._PDR_REGDATE, DateTime.Now);
                lFilter.Add(TableDefinitions.PosDeviceXReceiptTd._PDR_REGUSER, SessionUser.TruncName);

                // The grid's Edit command sets HiddenField1 to the receipt code, and
                // DeviceXReceipt_PrepareToInsert resets it to "0", so the field separates edit
                // from new across postbacks. Both flags are set on update, so the success branch
                // treats it the same way as an insert.
                if (HiddenField1.Value.DBToDecimal() > 0)
                {
                    lResult = PosDeviceXReceipt.Update(LocalInstance.ConnectionInfo, lFilter);

                    lUpdate = true;
                    lInsert = true;
                }
                else
                {
                    // Duplicate check: the full filter is listed before inserting. When rows come
                    // back, lInsert stays false and lResult is still the OperationResult created
                    // at the top of the method.
                    if (((DataTable)PosDeviceXReceipt.List(LocalInstance.ConnectionInfo, lFilter).ReturnObject).Rows.Count == 0)
                    {
                        
                        lResult = PosDeviceXReceipt.Insert(LocalInstance.ConnectionInfo, lFilter);

                        lInsert = true;
                    }                   
                    else lInsert = false;
                }

                if (lResult.IsValid)
                {
                    // Both branches end the same way: the operation messages are shown, the device
                    // code goes back into gRowEditId, and the grid reloads, which also returns the
                    // tab to its list panel.
                    if (lInsert)
                    {
                        if (lUpdate)
                        {
                            MasterPage.JavaScriptAlert(lResult.GetOperationMessages(), BaseMaster.JavaScriptAlertType.Information);
                            gRowEditId = lRowId;
                            DeviceXReceipt_Interface_LoadPos_DeviceXReceiptList(Wuc_Paginacao.atualpage);
                        }
                        else
                        {
                            MasterPage.JavaScriptAlert(lResult.GetOperationMessages(), BaseMaster.JavaScriptAlertType.Information);
                            gRowEditId = lRowId;
                            DeviceXReceipt_Interface_LoadPos_DeviceXReceiptList(Wuc_Paginacao.atualpage);
                        }

                    }
                    else MasterPage.JavaScriptAlert(GetLocalResourceObject("AlreadyExists").ToString(), BaseMaster.JavaScriptAlertType.Error);
                }
                else
                {
                    MasterPage.JavaScriptAlert(lResult.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
                }
            }
            else
            {
                MasterPage.JavaScriptAlert(GetLocalResourceObject("NoSelectReceipt").ToString(), BaseMaster.JavaScriptAlertType.Error);
            }
        }
        /// <summary>
        /// Resets the receipt form to a blank new link. Dates, hours and every weekday are cleared,
        /// the receipt combo is unselected and enabled, the status is "A", and HiddenField1 is "0"
        /// so the next save inserts.
        /// </summary>
        private void DeviceXReceipt_PrepareToInsert()
        {
            btnSaveReceipt.Text = GetLocalResourceObject("btnSave.Insert.Text").ToString();
            txtBeginDate.Text = String.Empty;
            txtBeginHour.Text = String.Empty;
            txtEndDate.Text = String.Empty;
            txtEndHour.Text = String.Empty;

            chkFriday.Checked = false;
            chkMonday.Checked = false;
            chkSaturday.Checked = false;
            chkSunday.Checked = false;
            chkThursday.Checked = false;
            chkTuesday.Checked = false;
            chkWednesday.Checked = false;

            
            DropDownList1.ClearSelection();
            DropDownList1.Enabled = true;
            ddlReceipt.ClearSelection();
            ddlReceipt.Enabled = true;
            DropDownList1.SelectedValue = "A";
            DropDownList1.Enabled = true;
            HiddenField1.Value = "0";

        }
        /// <summary>
        /// Loads one receipt link keyed by the device code in gRowEditId and the receipt code in
        /// gRowEditReceitp. The grid's Edit command sets both in the same request, just before this
        /// call. The combos are rebuilt before any value is selected so the stored codes exist
        /// among their items.
        /// </summary>
        private void DeviceXReceipt_PrepareToUpdate()
        {
            DataTable lTable;
            OperationResult lResult;
            decimal mgRowEdit = gRowEditId;
            btnSaveReceipt.Text = GetLocalResourceObject("btnSave.Update.Text").ToString();


            DataFieldCollection lFilter = new DataFieldCollection();
            lFilter.Add(TableDefinitions.PosDeviceXReceiptTd._PD_CODE, mgRowEdit);
            lFilter.Add(TableDefinitions.PosDeviceXReceiptTd._PR_CODE, gRowEditReceitp);

            lResult = PosDeviceXReceipt.List(LocalInstance.ConnectionInfo, lFilter);
            if (lResult.IsValid)
            {
                lTable = (DataTable)lResult.ReturnObject;
                if (lTable.Rows.Count > 0)
                {
                    this.DeviceXReceipt_LoadComboReceipt();
                    this.DeviceXReceipt_LoadComboStatus();
                    // Julian day numbers are turned back into dates through Julian.ToDate, and
                    // DBNull gives an empty box. Hours go through Julian.JulianToTime and
                    // ToShortTimeString. PadLeft(5,'0') turns a one-digit hour such as "9:05" into
                    // "09:05" and leaves "14:30" as it is.
                    txtBeginDate.Text = lTable.Rows[0][TableDefinitions.PosDeviceXReceiptTd._PDR_STARTDATE.Name] == DBNull.Value ? string.Empty : Julian.ToDate(Convert.ToUInt16(lTable.Rows[0][TableDefinitions.PosDeviceXReceiptTd._PDR_STARTDATE.Name])).ToShortDateString();
                    txtBeginHour.Text = Julian.JulianToTime((int)lTable.Rows[0][TableDefinitions.PosDeviceXReceiptTd._PDR_STARTTIME.Name].DBToUInt16()).ToShortTimeString().PadLeft(5,'0');
                    txtEndDate.Text = lTable.Rows[0][TableDefinitions.PosDeviceXReceiptTd._PDR_ENDDATE.Name] == DBNull.Value ? string.Empty : Julian.ToDate(Convert.ToUInt16(lTable.Rows[0][TableDefinitions.PosDeviceXReceiptTd._PDR_ENDDATE.Name])).ToShortDateString();
                    txtEndHour.Text = Julian.JulianToTime((int)lTable.Rows[0][TableDefinitions.PosDeviceXReceiptTd._PDR_ENDTIME.Name].DBToUInt16()).ToShortTimeString().PadLeft(5, '0');
                    chkMonday.Checked = Convert.ToBoolean(lTable.Rows[0][TableDefinitions.PosDeviceXReceiptTd._PDR_MONDAY.Name].DBToDecimal());
                    chkTuesday.Checked = Convert.ToBoolean(lTable.Rows[0][TableDefinitions.PosDeviceXReceiptTd._PDR_TUESDAY.Name].DBToDecimal());
                    chkWednesday.Checked = Convert.ToBoolean(lTable.Rows[0][TableDefinitions.PosDeviceXReceiptTd._PDR_WEDNESDAY.Name].DBToDecimal());
                    chkThursday.Checked = Convert.ToBoolean(lTable.Rows[0][TableDefinitions.PosDeviceXReceiptTd._PDR_THURSDAY.Name].DBToDecimal());
                    chkFriday.Checked = Convert.ToBoolean(lTable.Rows[0][TableDefinitions.PosDeviceXReceiptTd._PDR_FRIDAY.Name].DBToDecimal());
                    chkSaturday.Checked = Convert.ToBoolean(lTable.Rows[0][TableDefinitions.PosDeviceXReceiptTd._PDR_SATURDAY.Name].DBToDecimal());
                    chkSunday.Checked = Convert.ToBoolean(lTable.Rows[0][TableDefinitions.PosDeviceXReceiptTd._PDR_SUNDAY.Name].DBToDecimal());
                    DropDownList1.SelectedValue = lTable.Rows[0][TableDefinitions.PosDeviceXReceiptTd._PDR_STATUS.Name].ToString();
                    ddlReceipt.SelectedValue = lTable.Rows[0][TableDefinitions.PosDeviceXReceiptTd._PR_CODE.Name].ToString();
                    DropDownList1.Enabled = true;


                }
                else
                {
                    MasterPage.JavaScriptAlert( GetLocalResourceObject("REGISTER_NON_EXISTS").ToString() , BaseMaster.JavaScriptAlertType.Information);
                }
            }
            else
            {
                MasterPage.JavaScriptAlert(lResult.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
            }
        }
        

        /// <summary>
        /// Binds one page of receipt links, sized by ValidatedSettings.PageSize. The device filter
        /// is added only when gRowEditId is above zero. The returned Data object supplies both the
        /// rows and the paging info that Wuc_Paginacao displays. A successful load also switches
        /// the tab back to its list panel.
        /// </summary>
        private void DeviceXReceipt_Interface_LoadPos_DeviceXReceiptList(int pPage)
        {
            
            OperationResult lResult = new OperationResult();
            DataFieldCollection lFilter = new DataFieldCollection();
            Data gPos_DeviceXReceipt;

            
            if (gRowEditId > 0)
            {
                lFilter.Add(TableDefinitions.PosDeviceXReceiptTd._PD_CODE, gRowEditId);
            }


            lResult = PosDeviceXReceipt.List(LocalInstance.ConnectionInfo, lFilter, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));

            if (lResult.IsValid)
            {
                gPos_DeviceXReceipt = (CYREVIA.Framework.DataBase.Data)lResult.ReturnObject;

                grdPos_DeviceXReceipt.DataSource = gPos_DeviceXReceipt.dataTable;
                grdPos_DeviceXReceipt.DataBind();
                Wuc_Paginacao.Paging(gPos_DeviceXReceipt.paging);
                pnlDeviceXReceipt_List.Visible = true;
                pnlReceiptXDevice_Form.Visible = false; 
            }
            else
            {
                MasterPage.JavaScriptAlert(lResult.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
            }


        }
        /// <summary>
        /// For "Edit", CommandArgument is the row index within the grid, and the receipt code is
        /// read from that row's hidRowId hidden field. The code goes into HiddenField1 so the later
        /// save updates, and gRowEditId is reloaded from txtID so DeviceXReceipt_PrepareToUpdate
        /// can build its two-key filter.
        /// </summary>
        protected void DeviceXReceipt_grdPos_DeviceXReceipt_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "Edit")
            {
                
                int irow = Convert.ToInt32(e.CommandArgument);
                GridViewRow gvRow = grdPos_DeviceXReceipt.Rows[irow];
                gRowEditReceitp = ((HiddenField)gvRow.FindControl("hidRowId")).Value.DBToDecimal();
                HiddenField1.Value = gRowEditReceitp.ToString();
                gRowEditId = txtID.Text.Trim().DBToDecimal();
                DeviceXReceipt_PrepareToUpdate();
                pnlReceiptXDevice_Form.Visible = true;
                pnlDeviceXReceipt_List.Visible = false;

            }
        }
        protected void DeviceXReceipt_grdPos_DeviceXReceipt_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Cells 3 and 4 hold Julian day numbers that are turned into dates. The header texts
            // and the empty-cell marker "&nbsp;" are skipped because they are not numbers.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                /*Verifica se é a coluna de dia Julianao - Início*/
                if ((e.Row.Cells[3].Text != "Inicio") && (e.Row.Cells[3].Text != "&nbsp;"))
                    e.Row.Cells[3].Text = Julian.ToDate(Convert.ToUInt16(e.Row.Cells[3].Text)).ToShortDateString();

                
                /*Verifica se é a coluna de dia Julianao - Fim*/
                if ((e.Row.Cells[4].Text != "Fim") && (e.Row.Cells[4].Text != "&nbsp;"))
                    e.Row.Cells[4].Text = Julian.ToDate(Convert.ToUInt16(e.Row.Cells[4].Text)).ToShortDateString(); 


            }
            // This runs for every row kind, header included, so the header and data cells of the
            // first column are hidden together.
            e.Row.Cells[0].Visible = false; 
        }
        protected void DeviceXReceipt_btnSave_Click(object sender, EventArgs e)
        {
            this.DeviceXReceipt_Interface_SaveRegister();
        }
        /// <summary>
        /// Back leaves the form without saving. The fields and HiddenField1 are reset first so the
        /// next opening starts as a new link, and then the grid reloads for the device in txtID.
        /// </summary>
        protected void DeviceXReceipt_btnBack_Click(object sender, EventArgs e)
        {
            DeviceXReceipt_PrepareToInsert();
            gRowEditId = txtID.Text.Trim().DBToDecimal();
            this.DeviceXReceipt_Interface_LoadPos_DeviceXReceiptList(this.Wuc_Paginacao.atualpage);
            pnlDeviceXReceipt_List.Visible = true;
            pnlReceiptXDevice_Form.Visible = false;
        }


    #endregion

    #region DeviceXPaymentModes

        /// <summary>
        /// Links the chosen payment mode to the device in txtID. The same filter is listed first
        /// (page 1, 10 rows), and any returned row means the pair exists, so AlreadyExists is
        /// shown. On success the messages are shown and the grid reloads with gRowEditId set to the
        /// code just used. Without a selection the NoSelectPaymentMode alert appears.
        /// </summary>
        protected void DeviceXPaymentModes_btnInsert_Click(object sender, EventArgs e)
        {
            if (ddlPaymentMode.SelectedValue != "-1")
            {
                decimal mPPM_ID;
                bool lInsert;
                decimal lRowId;
                OperationResult lResult;

                


                lRowId = Convert.ToDecimal(txtID.Text.Trim());
                mPPM_ID = Convert.ToDecimal(ddlPaymentMode.SelectedValue);
                lInsert = true;
                DataFieldCollection lFilter = new DataFieldCollection();
                lFilter.Add(TableDefinitions.PosDeviceXPaymentModesTd._PD_CODE, lRowId);
                lFilter.Add(TableDefinitions.PosDeviceXPaymentModesTd._PPM_CODE, mPPM_ID);
                lFilter.Add(TableDefinitions.PosDeviceXPaymentModesTd._PDPM_REGDATE, DateTime.Now);
                lFilter.Add(TableDefinitions.PosDeviceXPaymentModesTd._PDPM_REGUSER, SessionUser.TruncName);

                if (((Data)PosDeviceXPaymentModes.List(LocalInstance.ConnectionInfo, lFilter, 1, 10).ReturnObject).dataTable.Rows.Count > 0)
                    lInsert = false;

                if (lInsert)
                {
                    lResult = PosDeviceXPaymentModes.Insert(LocalInstance.ConnectionInfo, lFilter);             
                        
                    if (lResult.IsValid)
                    {
                        MasterPage.JavaScriptAlert(lResult.GetOperationMessages(), BaseMaster.JavaScriptAlertType.Information);
                        gRowEditId = lRowId;
                        DeviceXPaymentModes_Interface_LoadPos_DeviceXPaymentModesList();
                    }
                    else
                    {
                        MasterPage.JavaScriptAlert(lResult.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
                    }
                        
                }
                else MasterPage.JavaScriptAlert(GetLocalResourceObject("AlreadyExists").ToString(), BaseMaster.JavaScriptAlertType.Error);
            }
            else
            {
                MasterPage.JavaScriptAlert(GetLocalResourceObject("NoSelectPaymentMode").ToString(), BaseMaster.JavaScriptAlertType.Error);
            }
        }
        /// <summary>
        /// "DeleteRow" passes the payment mode code as CommandArgument, and the delete is keyed by
        /// that code plus the device code in txtID. When the argument is not numeric no delete
        /// runs, and the result instead carries a REGISTER_NON_EXISTS exception.
        /// </summary>
        protected void DeviceXPaymentModes_grdPos_DeviceXPaymentModes_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "DeleteRow")
            {
                decimal mPPM_ID;
                decimal mRowId;

                mRowId = Convert.ToDecimal(txtID.Text.Trim());

                OperationResult lResult = new OperationResult();

                if (decimal.TryParse(e.CommandArgument.ToString(), out mPPM_ID))
                {

                    DataFieldCollection lFilter = new DataFieldCollection();
                    lFilter.Add(TableDefinitions.PosDeviceXPaymentModesTd._PD_CODE, mRowId);
                    lFilter.Add(TableDefinitions.PosDeviceXPaymentModesTd._PPM_CODE, mPPM_ID);
                    lResult = PosDeviceXPaymentModes.Delete(LocalInstance.ConnectionInfo, lFilter);


                }
                else
                {
                    lResult.OperationException = new CYREVIA.Mercury.DataObjects.SerializableException(new Exception("REGISTER_NON_EXISTS"));
                }


                if (lResult.IsValid)
                {
                    gRowEditId = mRowId;
                    this.DeviceXPaymentModes_Interface_LoadPos_DeviceXPaymentModesList();

                    MasterPage.JavaScriptAlert(lResult.GetOperationMessages(), BaseMaster.JavaScriptAlertType.Information);
                }
                else
                {
                    MasterPage.JavaScriptAlert(lResult.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
                }
            }
        }
        /// <summary>
        /// Adds a browser confirm to each delete button. When OnClientClick returns false the
        /// postback is cancelled, so RowCommand only sees the delete if the user agrees. The
        /// resource text is placed inside single quotes in the script.
        /// </summary>
        protected void DeviceXPaymentModes_grdPos_DeviceXPaymentModes_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                ImageButton lbtn = (ImageButton)e.Row.FindControl("imbDelete");
                lbtn.OnClientClick = "return confirm('" + GetLocalResourceObject("DeleteMessageConfirm").DBToString() + "');";
            }
            e.Row.Cells[0].Visible = false;
        }
        private void DeviceXPaymentModes_Interface_LoadPage()
        {
            try
            {
                HasGrid = true;

                base.LoadHeader();


                if (!Page.IsPostBack)
                {

                    this.DeviceXPaymentModes_LoadComboPaymentMode();
                    this.DeviceXPaymentModes_Interface_LoadPos_DeviceXPaymentModesList();
                }
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }
        /// <summary>
        /// Loads the payment-mode grid on the current page of WUC_PAGINACAOPAYMENTS. It is used
        /// after inserts, deletes, filtering and PrepareToUpdate.
        /// </summary>
        private void DeviceXPaymentModes_Interface_LoadPos_DeviceXPaymentModesList()
        {
            this.DeviceXPaymentModes_Interface_LoadPos_DeviceXPaymentModesList(WUC_PAGINACAOPAYMENTS.atualpage);
        }
        /// <summary>
        /// The payment mode combo is rebuilt first, which returns it to the "-1" placeholder. Then
        /// one page of links is bound, filtered by gRowEditId when that is above zero, and the
        /// paging info goes to WUC_PAGINACAOPAYMENTS.
        /// </summary>
        private void DeviceXPaymentModes_Interface_LoadPos_DeviceXPaymentModesList(int pPage)
        {
            this.DeviceXPaymentModes_LoadComboPaymentMode();
            OperationResult lResult = new OperationResult();
            DataFieldCollection lFilter = new DataFieldCollection();
            Data gPos_DeviceXPaymentModes;

            if (gRowEditId > 0)
            {
                lFilter.Add(TableDefinitions.PosDeviceXPaymentModesTd._PD_CODE, gRowEditId);
            }
            if (ddlPaymentMode.SelectedValue != "-1")
                lFilter.Add(TableDefinitions.PosDeviceXPaymentModesTd._PPM_CODE, ddlPaymentMode.SelectedValue);

            lResult = PosDeviceXPaymentModes.List(LocalInstance.ConnectionInfo, lFilter, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));

            if (lResult.IsValid)
            {
                gPos_DeviceXPaymentModes = (Data)lResult.ReturnObject;

                grdPos_DeviceXPaymentModes.DataSource = gPos_DeviceXPaymentModes.dataTable;
                grdPos_DeviceXPaymentModes.DataBind();
                WUC_PAGINACAOPAYMENTS.Paging(gPos_DeviceXPaymentModes.paging);
            }
            else
            {
                MasterPage.JavaScriptAlert(lResult.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
            }


        }
        /// <summary>
        /// Lists all payment modes with no status filter, valued by PPM_CODE and showing
        /// PPM_SHORTDESC, with the "-1" placeholder kept first.
        /// </summary>
        private void DeviceXPaymentModes_LoadComboPaymentMode()
        {
            DataFieldCollection lFilter1 = new DataFieldCollection();

            ddlPaymentMode.Items.Clear();
            ddlPaymentMode.AppendDataBoundItems = true;
            ddlPaymentMode.DataValueField = TableDefinitions.PosPaymentModesTd._PPM_CODE.Name;
            ddlPaymentMode.DataTextField = TableDefinitions.PosPaymentModesTd._PPM_SHORTDESC.Name;
            ddlPaymentMode.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
            ddlPaymentMode.DataSource = PosPaymentModes.List(LocalInstance.ConnectionInfo, lFilter1).ReturnObject;
            ddlPaymentMode.DataBind();
        }
        /// <summary>
        /// Public pager callback that reloads the payment-mode grid through the paged loader.
        /// </summary>
        public void DeviceXPaymentModes_PopulateSource(CYREVIA.Framework.DataBase.Data.Paging paging)
        {
            this.DeviceXPaymentModes_Interface_LoadPos_DeviceXPaymentModesList(Wuc_Paginacao.atualpage);
        }
        /// <summary>
        /// gRowEditId starts at zero on a postback, so the device code is read again from txtID
        /// before the grid reloads.
        /// </summary>
        protected void DeviceXPaymentModes_btnFilter_Click(object sender, EventArgs e)
        {
            gRowEditId = txtID.Text.Trim().DBToDecimal();
            this.DeviceXPaymentModes_Interface_LoadPos_DeviceXPaymentModesList();
        }
        protected void DeviceXPaymentModes_btnBack_Click(object sender, EventArgs e)
        {
            GoBackPage();
        }

    #endregion DeviceXPaymentModes

    #region DeviceXConditions

        /// <summary>
        /// Removes one condition link, keyed by the device code in txtID and the condition id
        /// passed as CommandArgument. A non-numeric argument skips the delete and leaves a
        /// REGISTER_NON_EXISTS exception on the result. On success the messages are shown and the
        /// grid reloads for the device.
        /// </summary>
        protected void DeviceXConditions_grdPos_DeviceXDeviceConditions_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "DeleteRow")
            {
                decimal mDC_ID;
                OperationResult lResult;
                decimal mRowId;

                lResult = new OperationResult();
                mRowId = Convert.ToDecimal(txtID.Text.Trim());


                if (decimal.TryParse(e.CommandArgument.ToString(), out mDC_ID))
                {

                    DataFieldCollection lFilter = new DataFieldCollection();
                    lFilter.Add(TableDefinitions.PosDeviceXDeviceConditionsTd._PD_CODE, mRowId);
                    lFilter.Add(TableDefinitions.PosDeviceXDeviceConditionsTd._DC_ID, mDC_ID);
                    lResult = PosDeviceXDeviceConditions.Delete(LocalInstance.ConnectionInfo, lFilter);


                }
                else
                {
                    lResult.OperationException = new CYREVIA.Mercury.DataObjects.SerializableException(new Exception("REGISTER_NON_EXISTS"));
                }


                if (lResult.IsValid)
                {
                    MasterPage.JavaScriptAlert(lResult.GetOperationMessages(), BaseMaster.JavaScriptAlertType.Information);
                    gRowEditId = mRowId;
                    this.DeviceXConditions_Interface_LoadPos_DeviceXDeviceConditionsList();
                }
                else
                {
                    MasterPage.JavaScriptAlert(lResult.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
                }
            }
        }
        /// <summary>
        /// Same confirm wiring as the payment-mode grid. Here the resource object is concatenated
        /// directly, so its string form goes into the script.
        /// </summary>
        protected void DeviceXConditions_grdPos_DeviceXDeviceConditions_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                ImageButton lbtn = (ImageButton)e.Row.FindControl("imbDelete");
                lbtn.OnClientClick = "return confirm('" + GetLocalResourceObject("DeleteMessageConfirm") + "');";
            }
            e.Row.Cells[0].Visible = false;
        }
        private void DeviceXConditions_Interface_LoadPage()
        {
            try
            {
                HasGrid = true;

                base.LoadHeader();


                if (!Page.IsPostBack)
                {

                    this.DeviceXConditions_LoadComboCondition();
                    this.DeviceXConditions_Interface_LoadPos_DeviceXDeviceConditionsList();
                }
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }
        /// <summary>
        /// Reloads the condition grid on the current page of Wuc_PaginacaoCondition.
        /// </summary>
        private void DeviceXConditions_Interface_LoadPos_DeviceXDeviceConditionsList()
        {
            this.DeviceXConditions_Interface_LoadPos_DeviceXDeviceConditionsList(Wuc_PaginacaoCondition.atualpage);
        }
        /// <summary>
        /// Binds one page of condition links sized by PageSize, filtered by device only when
        /// gRowEditId is above zero.
        /// </summary>
        private void DeviceXConditions_Interface_LoadPos_DeviceXDeviceConditionsList(int pPage)
        {
            OperationResult lResult = new OperationResult();
            DataFieldCollection lFilter = new DataFieldCollection();
            Data gPos_DeviceXDeviceConditions;


            if (gRowEditId > 0) lFilter.Add(TableDefinitions.PosDeviceXDeviceConditionsTd._PD_CODE, gRowEditId);
                lResult = PosDeviceXDeviceConditions.List(LocalInstance.ConnectionInfo, lFilter,pPage,Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));

            if (lResult.IsValid)
            {
                gPos_DeviceXDeviceConditions = (Data)lResult.ReturnObject;
                grdPos_DeviceXDeviceConditions.DataSource = gPos_DeviceXDeviceConditions.dataTable;
                grdPos_DeviceXDeviceConditions.DataBind();
                Wuc_PaginacaoCondition.Paging(gPos_DeviceXDeviceConditions.paging);
            }
            else
            {
                MasterPage.JavaScriptAlert(lResult.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
            }


        }
        /// <summary>
        /// Conditions come from PosDeviceXDeviceConditions.ConditionList. The value column is DC_ID
        /// and the text column is the literal "DC_DESC".
        /// </summary>
        private void DeviceXConditions_LoadComboCondition()
        {
            ddlCondition.Items.Clear();
            ddlCondition.AppendDataBoundItems = true;
            ddlCondition.DataValueField = TableDefinitions.PosDeviceXDeviceConditionsTd._DC_ID.Name;
            ddlCondition.DataTextField = "DC_DESC";            
            ddlCondition.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
            ddlCondition.DataSource = PosDeviceXDeviceConditions.ConditionList(LocalInstance.ConnectionInfo).ReturnObject;
            ddlCondition.DataBind();
        }
        public void DeviceXConditions_PopulateSource(CYREVIA.Framework.DataBase.Data.Paging paging)
        {
            this.DeviceXConditions_Interface_LoadPos_DeviceXDeviceConditionsList(Wuc_Paginacao.atualpage);

        }
        /// <summary>
        /// Links the selected condition to the device in txtID, after the same list-first duplicate
        /// check used for payment modes (page 1, 10 rows). On success gRowEditId takes the device
        /// code so the reload is filtered.
        /// </summary>
        protected void DeviceXConditions_btnInsert_Click(object sender, EventArgs e)
        {
            bool lInsert;
            decimal mRowId;
            decimal mDC_ID;
            OperationResult lResult;

            mRowId = Convert.ToDecimal(txtID.Text.Trim());
            mDC_ID = Convert.ToDecimal(ddlCondition.SelectedValue);
            lInsert = true;

            DataFieldCollection lFilter = new DataFieldCollection();
            lFilter.Add(TableDefinitions.PosDeviceXDeviceConditionsTd._PD_CODE, mRowId);
            lFilter.Add(TableDefinitions.PosDeviceXDeviceConditionsTd._DC_ID, mDC_ID);

            if (((Data)PosDeviceXDeviceConditions.List(LocalInstance.ConnectionInfo, lFilter, 1, 10).ReturnObject).dataTable.Rows.Count > 0)
                lInsert = false;

            if (lInsert)
            {
                    lResult = PosDeviceXDeviceConditions.Insert( LocalInstance.ConnectionInfo, lFilter);

                if (lResult.IsValid)
                {
                    MasterPage.JavaScriptAlert(lResult.GetOperationMessages(), BaseMaster.JavaScriptAlertType.Information);
                    gRowEditId = mRowId;
                    this.DeviceXConditions_Interface_LoadPos_DeviceXDeviceConditionsList();
                }
                else
                {
                    MasterPage.JavaScriptAlert(lResult.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
                }

            }
            else MasterPage.JavaScriptAlert(GetLocalResourceObject("AlreadyExists").ToString(), BaseMaster.JavaScriptAlertType.Error);
        }
        /// <summary>
        /// gRowEditId starts at zero on a postback, so the device code is read again from txtID
        /// before the condition grid reloads.
        /// </summary>
        protected void DeviceXConditions_btnFilter_Click(object sender, EventArgs e)
        {
            gRowEditId = txtID.Text.Trim().DBToDecimal();
            this.DeviceXConditions_Interface_LoadPos_DeviceXDeviceConditionsList();
        }
        protected void DeviceXConditions_btnBack_Click(object sender, EventArgs e)
        {
            GoBackPage();
        }

    #endregion DeviceXConditions

    #region DeviceXTranspProvider

        /// <summary>
        /// Transport providers attach to the SCM device, not the POS device. The delete uses
        /// txtScmDeviceID as SD_ID together with the provider id from CommandArgument. After
        /// success gRowEditId is set from txtID so the list loader's above-zero check passes, while
        /// the filter value itself comes from txtScmDeviceID.
        /// </summary>
        protected void DeviceXTranspProvider_grdTransportProvider_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "DeleteRow")
            {
                decimal mTP_ID;
                OperationResult lResult;
                decimal mRowId;

                mRowId = Convert.ToDecimal(txtScmDeviceID.Text.Trim());
                lResult = new OperationResult();

                if (decimal.TryParse(e.CommandArgument.ToString(), out mTP_ID))
                {

                    DataFieldCollection lFilter = new DataFieldCollection();
                    lFilter.Add(TableDefinitions.TransportProvidersXScmDevicesTd._TP_ID, mTP_ID);
                    lFilter.Add(TableDefinitions.TransportProvidersXScmDevicesTd._SD_ID, mRowId);
                    lResult = TransportProvidersXScmDevices.Delete(LocalInstance.ConnectionInfo, lFilter);
                }
                else
                {
                    lResult.OperationException = new CYREVIA.Mercury.DataObjects.SerializableException(new Exception("REGISTER_NON_EXISTS"));
                }


                if (lResult.IsValid)
                {
                    gRowEditId = txtID.Text.Trim().DBToDecimal();
                    this.DeviceXTranspProvider_Interface_LoadPos_TransportProviderList();
                    MasterPage.JavaScriptAlert(lResult.GetOperationMessages(), BaseMaster.JavaScriptAlertType.Information);
                }
                else
                {
                    MasterPage.JavaScriptAlert(lResult.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
                }
            }
        }
        /// <summary>
        /// Same delete confirm as the other link grids, and the first column is hidden on every
        /// row.
        /// </summary>
        protected void DeviceXTranspProvider_grdTransportProvider_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                ImageButton lbtn = (ImageButton)e.Row.FindControl("imbDelete");
                lbtn.OnClientClick = "return confirm('" + GetLocalResourceObject("DeleteMessageConfirm") + "');";
            }
            e.Row.Cells[0].Visible = false;
        }
        private void DeviceXTranspProvider_Interface_LoadPage()
        {
            try
            {
                HasGrid = true;
                base.LoadHeader();

                if (!Page.IsPostBack)
                {
                    DeviceXTranspProvider_LoadComboTransportProvider();
                    this.DeviceXTranspProvider_Interface_LoadPos_TransportProviderList();
                }
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }
        /// <summary>
        /// Reloads the provider grid on the current page of Wuc_PaginacaoTransportProvider.
        /// </summary>
        private void DeviceXTranspProvider_Interface_LoadPos_TransportProviderList()
        {
            this.DeviceXTranspProvider_Interface_LoadPos_TransportProviderList(Wuc_PaginacaoTransportProvider.atualpage);
        }
        /// <summary>
        /// The provider combo is rebuilt, then one page of provider links is listed. gRowEditId
        /// only decides whether the SD_ID filter is added, and its value comes from txtScmDeviceID,
        /// so with gRowEditId at zero no filter applies.
        /// </summary>
        private void DeviceXTranspProvider_Interface_LoadPos_TransportProviderList(int pPage)
        {
            this.DeviceXTranspProvider_LoadComboTransportProvider();

            OperationResult lResult = new OperationResult();
            DataFieldCollection lFilter = new DataFieldCollection();
            Data gPos_DeviceXPaymentModes;


            if (gRowEditId > 0) lFilter.Add(TableDefinitions.TransportProvidersXScmDevicesTd._SD_ID, txtScmDeviceID.Text.DBToDecimal());
            
            lResult = TransportProvidersXScmDevices.List(LocalInstance.ConnectionInfo, lFilter, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));

            if (lResult.IsValid)
            {
                gPos_DeviceXPaymentModes = (Data)lResult.ReturnObject;

                grdTransportProvider.DataSource = gPos_DeviceXPaymentModes.dataTable;
                grdTransportProvider.DataBind();
                Wuc_PaginacaoTransportProvider.Paging(gPos_DeviceXPaymentModes.paging);
            }
            else
            {
                MasterPage.JavaScriptAlert(lResult.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
            }


        }
        /// <summary>
        /// Providers come from TransportProvidersXScmDevices.TransportProviderList, valued by TP_ID
        /// and showing the literal "DESCRIPTION" column, with the "-1" placeholder first.
        /// </summary>
        private void DeviceXTranspProvider_LoadComboTransportProvider()
        {

            ddlTransportProvider.Items.Clear();
            ddlTransportProvider.AppendDataBoundItems = true;
            ddlTransportProvider.DataValueField = TableDefinitions.TransportProvidersTd._TP_ID.Name;
            ddlTransportProvider.DataTextField = "DESCRIPTION";
            ddlTransportProvider.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
            ddlTransportProvider.DataSource = TransportProvidersXScmDevices.TransportProviderList(LocalInstance.ConnectionInfo).ReturnObject;
            ddlTransportProvider.DataBind();
        }
        public void DeviceXTranspProvider_PopulateSource(CYREVIA.Framework.DataBase.Data.Paging paging)
        {
            this.DeviceXTranspProvider_Interface_LoadPos_TransportProviderList(Wuc_Paginacao.atualpage);
        }
        /// <summary>
        /// Links the chosen provider to the SCM device in txtScmDeviceID with status "A", after a
        /// list-first duplicate check on page 1 of 10 rows. On success gRowEditId takes the SCM id,
        /// which is above zero for a saved device and so enables the SD_ID filter in the reload.
        /// </summary>
        protected void DeviceXTranspProvider_btnInsert_Click(object sender, EventArgs e)
        {
            if (ddlTransportProvider.SelectedValue != "-1")
            {
                decimal mTP_ID;
                bool lInsert;
                decimal mScmDeviceID;
                OperationResult lResult;
                
                mScmDeviceID = Convert.ToDecimal(txtScmDeviceID.Text.Trim());
                mTP_ID = Convert.ToDecimal(ddlTransportProvider.SelectedValue);
                lInsert = true;
                DataFieldCollection lFilter = new DataFieldCollection();
                lFilter.Add(TableDefinitions.TransportProvidersXScmDevicesTd._SD_ID, mScmDeviceID);
                lFilter.Add(TableDefinitions.TransportProvidersXScmDevicesTd._TP_ID, mTP_ID);
                lFilter.Add(TableDefinitions.TransportProvidersXScmDevicesTd._TPSD_REGDATE, DateTime.Now);
                lFilter.Add(TableDefinitions.TransportProvidersXScmDevicesTd._TPSD_REGUSER, SessionUser.TruncName);
                lFilter.Add(TableDefinitions.TransportProvidersXScmDevicesTd._TPSD_STATUS, "A");

                if (((Data)TransportProvidersXScmDevices.List(LocalInstance.ConnectionInfo, lFilter, 1, 10).ReturnObject).dataTable.Rows.Count > 0)
                    lInsert = false;

                if (lInsert)
                {

                    lResult = TransportProvidersXScmDevices.Insert(LocalInstance.ConnectionInfo, lFilter);

                    if (lResult.IsValid)
                    {
                        MasterPage.JavaScriptAlert(lResult.GetOperationMessages(), BaseMaster.JavaScriptAlertType.Information);
                        gRowEditId = mScmDeviceID;
                        this.DeviceXTranspProvider_Interface_LoadPos_TransportProviderList();
                    }
                    else
                    {
                        MasterPage.JavaScriptAlert(lResult.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
                    }

                }
                else MasterPage.JavaScriptAlert(GetLocalResourceObject("AlreadyExists").ToString(), BaseMaster.JavaScriptAlertType.Error);
            }
            else
            {
                MasterPage.JavaScriptAlert(GetLocalResourceObject("NoSelectTransportProvider").ToString(), BaseMaster.JavaScriptAlertType.Error);
            }
        }
        /// <summary>
        /// gRowEditId starts at zero on a postback, so the device code is read from txtID; the
        /// loader needs it above zero before it filters by txtScmDeviceID.
        /// </summary>
        protected void DeviceXTranspProvider_btnFilter_Click(object sender, EventArgs e)
        {
            gRowEditId = txtID.Text.Trim().DBToDecimal();
            this.DeviceXTranspProvider_Interface_LoadPos_TransportProviderList();
        }
        protected void DeviceXTranspProvider_btnBack_Click(object sender, EventArgs e)
        {
            GoBackPage();
        }

    #endregion DeviceXTranspProvider

    #region DeviceXParameters

        /// <summary>
        /// A parameter is keyed by the SCM device id plus the SDP_CODE text read from the row's
        /// hidRowId hidden field. The code is copied into HiddenField2 so the next save updates,
        /// and DeviceXParameters_Ins_PrepareToUpdate reads gRowEditParameter within this same
        /// request.
        /// </summary>
        protected void DeviceXParameters_Forms_grdScm_DeviceParameters_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "Edit")
            {
                int irow = Convert.ToInt32(e.CommandArgument);
                GridViewRow gvRow = grdScm_DeviceParameters.Rows[irow];
                gRowEditParameter = ((HiddenField)gvRow.FindControl("hidRowId")).Value;
                gRowEditId = txtID.Text.Trim().DBToDecimal();
                HiddenField2.Value = gRowEditParameter.ToString();
                DeviceXParameters_Ins_PrepareToUpdate();
                pnlReceiptXDevice_Form.Visible = true;
                pnlDeviceXReceipt_List.Visible = false;
            }
        }
        /// <summary>
        /// Data rows need no formatting here. The only effect is that the first column is hidden on
        /// every row kind.
        /// </summary>
        protected void DeviceXParameters_Forms_grdScm_DeviceParameters_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
            }
            e.Row.Cells[0].Visible = false;
        }
        private void DeviceXParameters_Forms_Interface_LoadPage()
        {
            try
            {
                HasGrid = true;

                base.LoadHeader();


                if (!Page.IsPostBack)
                {

                    this.DeviceXParameters_Forms_Interface_LoadPos_DeviceParametersList();
                }
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }
        /// <summary>
        /// Reloads the parameter grid on the current page of Wuc_PaginacaoParameters.
        /// </summary>
        private void DeviceXParameters_Forms_Interface_LoadPos_DeviceParametersList()
        {
            this.DeviceXParameters_Forms_Interface_LoadPos_DeviceParametersList(Wuc_PaginacaoParameters.atualpage);
        }
        /// <summary>
        /// Unlike the other tabs, this filter is always added: SD_ID comes from txtScmDeviceID
        /// through DBToDecimal, with no gRowEditId check. One page of PageSize rows is bound.
        /// </summary>
        private void DeviceXParameters_Forms_Interface_LoadPos_DeviceParametersList(int pPage)
        {
            OperationResult lResult = new OperationResult();
            DataFieldCollection lFilter = new DataFieldCollection();

            lFilter.Add(TableDefinitions.ScmDeviceParametersTd._SD_ID, txtScmDeviceID.Text.DBToDecimal());
            lResult = ScmDeviceParameters.List(LocalInstance.ConnectionInfo, lFilter, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));
                
            if (lResult.IsValid)
            {
                Data gPos_DeviceXDeviceConditions = (Data)lResult.ReturnObject;
                grdScm_DeviceParameters.DataSource = gPos_DeviceXDeviceConditions.dataTable;
                grdScm_DeviceParameters.DataBind();
                Wuc_PaginacaoParameters.Paging(gPos_DeviceXDeviceConditions.paging);
            }
            else
            {
                MasterPage.JavaScriptAlert(lResult.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
            }


        }
        public void DeviceXParameters_Forms_PopulateSource(CYREVIA.Framework.DataBase.Data.Paging paging)
        {
            this.DeviceXParameters_Forms_Interface_LoadPos_DeviceParametersList(Wuc_Paginacao.atualpage);

        }
        /// <summary>
        /// Switches the parameter tab to its form, reloads the status combo and clears the fields.
        /// Status is locked on "A" for a new parameter.
        /// </summary>
        protected void DeviceXParameters_Forms_btnInsertParameter_Click(object sender, EventArgs e)
        {
            pnlDeviceXParameters_Forms.Visible = false;
            pnlDeviceXParameters_Ins.Visible = true;
            DeviceXParameters_Ins_LoadComboStatus();
            DeviceXParameters_Ins_PrepareToInsert();
            DropDownList2.SelectedValue = "A";
            DropDownList2.Enabled = false;
        }

        private void DeviceXParameters_Ins_Interface_LoadPage()
        {
            try
            {
                base.LoadHeader();
            
                if (!Page.IsPostBack)
                {
                    DeviceXParameters_Ins_LoadComboStatus();
                    DeviceXParameters_Ins_LoadEditMode();
                }


            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }
        /// <summary>
        /// Saves one parameter for the SCM device in txtScmDeviceID, sending the code, data type
        /// and value as entered text. HiddenField2 holds the code of the row being edited:
        /// non-empty means Update, and empty (as DeviceXParameters_Ins_PrepareToInsert leaves it)
        /// means Insert. On success the grid reloads and the list panel returns. On failure the
        /// form stays open with the error messages.
        /// </summary>
        private void DeviceXParameters_Ins_Interface_SaveRegister()
        {
            
            OperationResult lResult;
            DataFieldCollection lFilter;
            

            // Convert.ToDecimal throws a FormatException when txtScmDeviceID is empty or not
            // numeric.
            decimal lScmDeviceID = Convert.ToDecimal(txtScmDeviceID.Text.Trim());
            lFilter = new DataFieldCollection();

            #region Fields
            lFilter.Add(TableDefinitions.ScmDeviceParametersTd._SD_ID, lScmDeviceID);
            lFilter.Add(TableDefinitions.ScmDeviceParametersTd._SDP_CODE, DeviceXParameters_Ins_TxtId.Text); 
            lFilter.Add(TableDefinitions.ScmDeviceParametersTd._SDP_DATATYPE, txtDataType.Text);
            lFilter.Add(TableDefinitions.ScmDeviceParametersTd._SDP_VALUE, txtValue.Text);

            if (DropDownList2.SelectedValue.ToString() != "-1")
                lFilter.Add(TableDefinitions.ScmDeviceParametersTd._SDP_STATUS, this.DropDownList2.SelectedValue.ToString());
            else
                lFilter.Add(TableDefinitions.ScmDeviceParametersTd._SDP_STATUS, null);

            lFilter.Add(TableDefinitions.ScmDeviceParametersTd._SDP_REGDATE, DateTime.Now);
            lFilter.Add(TableDefinitions.ScmDeviceParametersTd._SDP_REGUSER, SessionUser.TruncName);
            #endregion

            // An empty string, not "0", marks a new parameter, because SDP_CODE is text rather
            // than a number.
            if (!string.IsNullOrEmpty(HiddenField2.Value))
            {
                lResult = ScmDeviceParameters.Update(LocalInstance.ConnectionInfo, lFilter);
            }
            else
            {
                lResult = ScmDeviceParameters.Insert(LocalInstance.ConnectionInfo, lFilter);
            }

            if (lResult.IsValid)
            {
                    
                MasterPage.JavaScriptAlert(lResult.GetOperationMessages(), BaseMaster.JavaScriptAlertType.Information);
                gRowEditId = txtID.Text.Trim().DBToDecimal();
                this.DeviceXParameters_Forms_Interface_LoadPos_DeviceParametersList();
                pnlDeviceXParameters_Forms.Visible = true;
                pnlDeviceXParameters_Ins.Visible = false;
                    
            }
            else
            {
                MasterPage.JavaScriptAlert(lResult.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
            }

            
        }

        /// <summary>
        /// Same three status items as the receipt form. "-1" is saved as a null status.
        /// </summary>
        private void DeviceXParameters_Ins_LoadComboStatus()
        {
            DropDownList2.Items.Clear();
            DropDownList2.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("SelectStatusAll").ToString(), "-1"));
            DropDownList2.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("SelectStatusActive").ToString(), "A"));
            DropDownList2.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("SelectStatusInactive").ToString(), "I"));
        }
        private void DeviceXParameters_Ins_LoadEditMode()
        {
            Boolean mSearchMode;

            if (Request.QueryString["RowEditId"] == null || string.IsNullOrEmpty(Request.QueryString["RowEditId"].ToString()))
            {
                mSearchMode = false;
                hidRowEditId.Value = Convert.ToDecimal(0).ToString();
            }
            else
            {
                mSearchMode = true;
                gRowEditId = Request.QueryString["RowEditId"].DBToDecimal();
                hidRowEditId.Value = gRowEditId.ToString();
            }

            if (mSearchMode) DeviceXParameters_Ins_PrepareToUpdate();
            else DeviceXParameters_Ins_PrepareToInsert();
        }
        /// <summary>
        /// Resets the parameter form: the code, data type and value are emptied, the status is
        /// fixed on "A" and disabled, and HiddenField2 is emptied so the next save inserts.
        /// </summary>
        private void DeviceXParameters_Ins_PrepareToInsert()
        {
            btnInsertParam.Text = GetLocalResourceObject("btnSave.Insert.Text").ToString();

            DeviceXParameters_Ins_TxtId.Text = string.Empty;
            txtDataType.Text = string.Empty;
            txtValue.Text = string.Empty;

            DropDownList2.ClearSelection();
            DropDownList2.SelectedValue = "A";
            DropDownList2.Enabled = false;

            HiddenField2.Value = "";

        }
        /// <summary>
        /// Loads one parameter by the SCM device id and gRowEditParameter. The status combo is
        /// rebuilt before the stored status is selected, the status becomes editable, and the tab
        /// switches to its form panel. A missing row gives REGISTER_NON_EXISTS and the parameter
        /// panels stay as they were.
        /// </summary>
        private void DeviceXParameters_Ins_PrepareToUpdate()
        {
            btnInsertParam.Text = GetLocalResourceObject("btnSave.Update.Text").ToString();
            DataTable lTable;
            OperationResult lResult;

            decimal mgRowId = Convert.ToDecimal(txtScmDeviceID.Text.Trim());

            DataFieldCollection lFilter = new DataFieldCollection();
            lFilter.Add(TableDefinitions.ScmDeviceParametersTd._SD_ID, mgRowId);
            lFilter.Add(TableDefinitions.ScmDeviceParametersTd._SDP_CODE, gRowEditParameter);

            lResult = ScmDeviceParameters.List(LocalInstance.ConnectionInfo, lFilter);
            if (lResult.IsValid)
            {
                lTable = (DataTable)lResult.ReturnObject;
                if (lTable.Rows.Count > 0)
                {
                    DeviceXParameters_Ins_LoadComboStatus();
                    DeviceXParameters_Ins_TxtId.Text = lTable.Rows[0][TableDefinitions.ScmDeviceParametersTd._SDP_CODE.Name].ToString();
                    txtValue.Text = lTable.Rows[0][TableDefinitions.ScmDeviceParametersTd._SDP_VALUE.Name].ToString();
                    txtDataType.Text = lTable.Rows[0][TableDefinitions.ScmDeviceParametersTd._SDP_DATATYPE.Name].ToString();

                    DropDownList2.SelectedValue = lTable.Rows[0][TableDefinitions.ScmDeviceParametersTd._SDP_STATUS.Name].ToString();
                    DropDownList2.Enabled = true;

                    pnlDeviceXParameters_Forms.Visible = false;
                    pnlDeviceXParameters_Ins.Visible = true;
                }
                else
                {
                    MasterPage.JavaScriptAlert(GetLocalResourceObject("REGISTER_NON_EXISTS").ToString(), BaseMaster.JavaScriptAlertType.Information);
                }
            }
            else
            {
                MasterPage.JavaScriptAlert(lResult.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
            }
        }
        protected void DeviceXParameters_Ins_btnInsert_Click(object sender, EventArgs e)
        {
            this.DeviceXParameters_Ins_Interface_SaveRegister();
        }
        /// <summary>
        /// Back reloads the grid, then resets the form and HiddenField2, so an abandoned edit
        /// cannot turn the next save into an update.
        /// </summary>
        protected void DeviceXParameters_Ins_btnBack_Click(object sender, EventArgs e)
        {
            DeviceXParameters_Forms_Interface_LoadPos_DeviceParametersList();
            DeviceXParameters_Ins_PrepareToInsert();
            pnlDeviceXParameters_Ins.Visible = false;
            pnlDeviceXParameters_Forms.Visible = true; 
        }

    #endregion DeviceXParameters

        #region Secao
        /// <summary>
        /// Second step of the SAM cascade. With a SAM type chosen, the SAM number combo is rebuilt
        /// from Sam.ActiveList filtered by both the selected issuer and the selected SAM type,
        /// using the serial number as value and text. With the placeholder, it is reset to "-1"
        /// only. PrepareToUpdate calls this directly after selecting the stored type.
        /// </summary>
        protected void ddlSAMType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ddlSAMType.SelectedValue != "-1")
            {
                ddlSAMNumber.Items.Clear();
                ddlSAMNumber.AppendDataBoundItems = true;
                ddlSAMNumber.DataValueField = TableDefinitions.SamTd._SAM_SNR.Name;
                ddlSAMNumber.DataTextField = TableDefinitions.SamTd._SAM_SNR.Name;
                ddlSAMNumber.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));

                DataFieldCollection lFilter1 = new DataFieldCollection();
                lFilter1.Add(TableDefinitions.SamTd._ISS_ID, ddlIssuer.SelectedValue.DBToDecimal());
                lFilter1.Add(TableDefinitions.SamTd._STP_ID, ddlSAMType.SelectedValue.DBToDecimal());

                ddlSAMNumber.DataSource = Sam.ActiveList(LocalInstance.ConnectionInfo, lFilter1).ReturnObject;
                ddlSAMNumber.DataBind();
            }
            else
            {
                ddlSAMNumber.Items.Clear();
                ddlSAMNumber.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
                ddlSAMNumber.SelectedValue = "-1";
            }
        }
        /// <summary>
        /// First step of the SAM cascade. With an issuer chosen, SAM types come from
        /// SamTypes.ListByIssuer for that issuer, and the SAM number combo drops to the placeholder
        /// because a number picked under the earlier type list no longer applies. With the
        /// placeholder, both lower combos fall back to "-1".
        /// </summary>
        protected void ddlIssuer_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ddlIssuer.SelectedValue != "-1")
            {
                ddlSAMType.Items.Clear();
                ddlSAMType.AppendDataBoundItems = true;
                ddlSAMType.DataValueField = TableDefinitions.SamTypesTd._STP_ID.Name;
                ddlSAMType.DataTextField = TableDefinitions.SamTypesTd._STP_DESC.Name;
                ddlSAMType.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));

                DataFieldCollection lFilter1 = new DataFieldCollection();
                lFilter1.Add(TableDefinitions.SamTd._ISS_ID, ddlIssuer.SelectedValue.DBToDecimal());
                ddlSAMType.DataSource = SamTypes.ListByIssuer(LocalInstance.ConnectionInfo, lFilter1).ReturnObject;
                ddlSAMType.DataBind();

                ddlSAMNumber.Items.Clear();
                ddlSAMNumber.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
               ddlSAMNumber.SelectedValue = "-1";
            }
            else
            {
                ddlSAMType.Items.Clear();
                ddlSAMType.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
                ddlSAMType.SelectedValue = "-1";
                ddlSAMNumber.Items.Clear();
                ddlSAMNumber.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
                ddlSAMNumber.SelectedValue = "-1";
            }
        }

        protected void grdPos_DeviceXReceipt_RowEditing(object sender, GridViewEditEventArgs e)
        {
        }
        protected void grdScm_DeviceParameters_RowEditing(object sender, GridViewEditEventArgs e)
        {
        }
        #endregion

    #region POS_LINES_LINEDETAILS

        /// <summary>
        /// Adds the line chosen in ddlLines to the device. Either outcome reloads grid page 1 and
        /// the lines combo. On failure the helper has already alerted the specific error, so the
        /// user gets that alert plus ErrorInsertLineXDevice.
        /// </summary>
        protected void DevXLinebtnInsertLine_Click(object sender, EventArgs e)
        {
            if (this.DevXLineInterfaceInclude_PosDevicexLineDetails())
            {
                this.MasterPage.JavaScriptAlert(this.GetLocalResourceObject("InsertSucessfuly").ToString(), BaseMaster.JavaScriptAlertType.Information);
                this.DevXLinePopulate_grdLine(1);
            }
            else
            {
                this.MasterPage.JavaScriptAlert(this.GetLocalResourceObject("ErrorInsertLineXDevice").ToString(), BaseMaster.JavaScriptAlertType.Error);
                this.DevXLinePopulate_grdLine(1);
            }
            this.DevXLinePopulate_ddlLines();
        }

        /// <summary>
        /// Inserts an active line-detail link for the LD_ID in ddlLines and the device code in
        /// txtID. Parse errors and failed results both end in the catch: a failed result is
        /// rethrown as an exception carrying OperationException.Message, or "Erro nao identificado"
        /// when there is none. That message is alerted and false is returned.
        /// </summary>
        private bool DevXLineInterfaceInclude_PosDevicexLineDetails()
        {
            try
            {
                DataFieldCollection lFilter = new DataFieldCollection();
                OperationResult lResult;

                decimal lLD_ID = Decimal.Parse(this.ddlLines.SelectedValue);
                decimal lPD_CODE = Decimal.Parse(this.txtID.Text.Trim());

                lFilter.Add(TableDefinitions.PosdeviceXLineDetailsTd._LD_ID, lLD_ID);
                lFilter.Add(TableDefinitions.PosdeviceXLineDetailsTd._PD_CODE, lPD_CODE);
                lFilter.Add(TableDefinitions.PosdeviceXLineDetailsTd._PDLD_REGDATE, DateTime.Now);
                lFilter.Add(TableDefinitions.PosdeviceXLineDetailsTd._PDLD_REGUSER, "ADMIN");
                lFilter.Add(TableDefinitions.PosdeviceXLineDetailsTd._PDLD_STATUS, "A");
             
                lResult = PosDevicexLineDetails.Insert(LocalInstance.ConnectionInfo, lFilter);

                if (!lResult.IsValid)
                {
                    Exception lEx = new Exception(lResult.OperationException != null ? lResult.OperationException.Message : "Erro nao identificado");
                    throw lEx;
                }

                
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
                return false;
            }

            return true;

        }

        /// <summary>
        /// The grid's own "Page" command is ignored. For other commands the row is located as
        /// PageSize from AppSettings times grdLine.PageIndex plus the row index in CommandArgument;
        /// with PageSize 10, PageIndex 0 and argument 3 the index is 3. Errors, including a missing
        /// PageSize setting, end in an alert.
        /// </summary>
        protected void DevXLineGrdLine_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            try
            {
                int index;
                String lSerNumber;
                DataKey myDataKey;
                String lScript;
                if (e.CommandName != "Page")
                {
                    index = (int.Parse(System.Configuration.ConfigurationManager.AppSettings["PageSize"]) * this.grdLine.PageIndex) + Convert.ToInt32(e.CommandArgument);

                    if (e.CommandName.Equals("OpenLine"))
                    {
                        lSerNumber = this.grdLine.Rows[index].Cells[0].Text;                    
                        myDataKey = this.grdLine.DataKeys[index];

                        // The popup URL carries the first cell text as Value1 and the PDLD_ID data
                        // key as Value2. RegisterClientScriptBlock with true wraps the call in
                        // script tags, and the "SectionSearch" key keeps the block from being
                        // registered twice in one request.
                        lScript = "popUpSearchList('Pos_SectionSearch_popup.aspx?Value1=" + lSerNumber + "&Value2=" + myDataKey["PDLD_ID"].ToString() + "', 'SectionSearch');";


                        System.Web.UI.ScriptManager.RegisterClientScriptBlock(Page, GetType(), "SectionSearch", lScript, true);
                    }


                    // Excluding changes the status to "I" instead of deleting.
                    // DevXLinePopulate_grdLine lists only "A" rows, so the line leaves the grid
                    // and the lines combo is refreshed.
                    if (e.CommandName.Equals("ExcludeLine"))
                    {
                        decimal lPDLD_ID = 0;

                        myDataKey = this.grdLine.DataKeys[index];
                        lPDLD_ID = Convert.ToDecimal(myDataKey["PDLD_ID"]);

                        if (this.DevXLineInterfaceUpdate_PosDevicexLineDetails("I", lPDLD_ID))
                        {
                            this.DevXLinePopulate_grdLine(1);
                            this.DevXLinePopulate_ddlLines();
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }


        }
        /// <summary>
        /// Updates one line-detail link, found by PDLD_ID, with a new status and a fresh
        /// registration date and user. Error handling matches the insert helper: any failure is
        /// alerted and returns false, and success returns true.
        /// </summary>
        private bool DevXLineInterfaceUpdate_PosDevicexLineDetails(String pStatus, decimal pPDLD_ID)
        {
            try
            {
                DataFieldCollection lFilter = new DataFieldCollection();
                OperationResult lResult;

                lFilter.Add(TableDefinitions.PosdeviceXLineDetailsTd._PDLD_ID, pPDLD_ID);
                lFilter.Add(TableDefinitions.PosdeviceXLineDetailsTd._PDLD_REGDATE, DateTime.Now);
                lFilter.Add(TableDefinitions.PosdeviceXLineDetailsTd._PDLD_REGUSER, this.SessionUser.TruncName);
                lFilter.Add(TableDefinitions.PosdeviceXLineDetailsTd._PDLD_STATUS, pStatus);

                lResult = PosDevicexLineDetails.Update(LocalInstance.ConnectionInfo, lFilter);

                if (!lResult.IsValid)
                {
                    Exception lEx = new Exception(lResult.OperationException != null ? lResult.OperationException.Message : "Erro nao identificado");
                    throw lEx;
                }
                
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
                return false;
            }

            return true;
        }

        
        
        /// <summary>
        /// Lists only active links for the device in txtID, one page at a time using the
        /// AppSettings PageSize, and hands the paging info to DevXLineWuc_Paginacao1.
        /// Convert.ToDecimal throws a FormatException when txtID is empty.
        /// </summary>
        private void DevXLinePopulate_grdLine(int pPage)
        {
            DataFieldCollection lFilter = new DataFieldCollection();

            lFilter.Add(TableDefinitions.PosdeviceXLineDetailsTd._PDLD_STATUS, "A");
            lFilter.Add(TableDefinitions.PosdeviceXLineDetailsTd._PD_CODE, Convert.ToDecimal(this.txtID.Text.Trim()));
            OperationResult lResult = PosDevicexLineDetails.List(LocalInstance.ConnectionInfo, lFilter, pPage, Int32.Parse(System.Configuration.ConfigurationManager.AppSettings["PageSize"].ToString()));


            
            DataTable lTable = ((CYREVIA.Framework.DataBase.Data)lResult.ReturnObject).dataTable;
            grdLine.DataSource = lTable;
            grdLine.DataBind();
            this.DevXLineWuc_Paginacao1.Paging(((CYREVIA.Framework.DataBase.Data)lResult.ReturnObject).paging);
        }
        private void DevXLineInterface_LoadPage()
        {
            try
            {
                this.MasterPage.AddJavaScript("Pages/SearchPopUp.js");
                HasGrid = true;

                base.LoadHeader();

                Session.Remove("_TABLESECTION");

                if (!string.IsNullOrEmpty(txtID.Text.Trim())) divInsertLine.Visible = true;
                else divInsertLine.Visible = false;

                if (!Page.IsPostBack)
                {
                    this.DevXLinePopulate_ddlLines();
                    this.DevXLinePopulate_grdLine(1);
                }

                if (grdLine.Rows.Count > 0)
                {
                    litLine.Visible = true;
                    this.DevXLineWuc_Paginacao1.Visible = true;
                }
                else
                {
                    litLine.Visible = false;
                    this.DevXLineWuc_Paginacao1.Visible = false;
                }

            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }


        }

        /// <summary>
        /// Fills the line combo with what List_LineDetails returns for the device code, valued by
        /// LD_ID and showing LD_DESC. With an empty txtID no query runs and the combo keeps its
        /// current items. No placeholder is added, so the first line is selected by default.
        /// </summary>
        private void DevXLinePopulate_ddlLines()
        {
            DataFieldCollection lFilter = new DataFieldCollection();
            OperationResult lResult = null;

            if (!string.IsNullOrEmpty(txtID.Text.Trim()))
                lResult = PosDevicexLineDetails.List_LineDetails(LocalInstance.ConnectionInfo, txtID.Text.Trim().DBToDecimal());

            if (lResult != null)
            {
                ddlLines.DataSource = lResult.ReturnObject;
                ddlLines.DataTextField = TableDefinitions.LineDetailsTd._LD_DESC.Name;
                ddlLines.DataValueField = TableDefinitions.LineDetailsTd._LD_ID.Name;
                ddlLines.DataBind();
            }

        }

        
        #endregion POS_LINES_LINEDETAILS
    }
}
