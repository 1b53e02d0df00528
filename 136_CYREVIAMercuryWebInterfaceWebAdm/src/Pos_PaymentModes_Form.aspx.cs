/*
 * Backs a form page that inserts or edits one POS payment mode and chooses which active devices it
 * is linked to. On first load it fills the status combo and the source device list, then reads
 * RowEditId from the query string: a missing or empty value means insert mode, otherwise update
 * mode loads the record and its linked devices. lstDevices is the source box and
 * lstDevicesSelected is the target; every move button edits the target and then calls
 * ReloadListBoxs, which rebuilds the source minus what is chosen. hidRowEditId carries the record
 * key across postbacks, because gRowEditId is set only in the request that assigns it. Saving
 * sends the fields plus one collection per chosen device, and after a successful insert the form
 * switches into update mode on the new key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using System.Data;
using CYREVIA.Mercury.WebAdminExternalInterface;


namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class Pos_PaymentModes_Form : BaseSeltefenPage
    {
        #region Globals

        /// <summary>
        /// Key of the payment mode being edited. It is set from the query string on first load or
        /// from the insert result, and PrepareToUpdate filters its lookup by it; on any other
        /// postback it is zero, so saving reads hidRowEditId instead.
        /// </summary>
        private decimal gRowEditId;

        #endregion

        #region Methods

        private void LoadComboStatus()
        {
           ddlStatus.Items.Clear();
           ddlStatus.Items.Add(new ListItem("Todos", "-1"));
           ddlStatus.Items.Add(new ListItem("Ativo", "A"));
           ddlStatus.Items.Add(new ListItem("Inativo", "I"));
        }

        /// <summary>
        /// Update mode drops the "-1" entry so that the stored status, "A" or "I", is the one
        /// selected.
        /// </summary>
        private void LoadComboStatusUpdate()
        {
           ddlStatus.Items.Clear();
           ddlStatus.Items.Add(new ListItem("Ativo", "A"));
           ddlStatus.Items.Add(new ListItem("Inativo", "I"));
        }

        private void Interface_LoadPage()
        {
            try
            {
                LoadHeader();
                // Loading only on the first request keeps postbacks from overwriting the user's
                // field edits and device moves.
                if (!Page.IsPostBack)
                {
                    LoadComboStatus();
                    LoadEditMode();
                }
            }
            catch (Exception ex)
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(ex.Message, 0);
            }
        }
       
        private void LoadEditMode()
        {
            // The source list must be bound before PrepareToUpdate removes the devices already
            // linked to the record.
            LoadListDevices();

            lstDevices.SelectionMode = ListSelectionMode.Multiple;
            lstDevicesSelected.SelectionMode = ListSelectionMode.Multiple;

            bool vvIsEdit;

            // A missing or empty key means insert; the hidden field gets "0", which
            // Interface_SaveRegister reads as insert.
            if (Request.QueryString["RowEditId"] == null || String.IsNullOrEmpty(Request.QueryString["RowEditId"].ToString()))
            {
                vvIsEdit = false;
                hidRowEditId.Value = new decimal(0).ToString();
            }
            else
            {
                vvIsEdit = true;
                gRowEditId = Request.QueryString["RowEditId"].DBToDecimal();
                hidRowEditId.Value = gRowEditId.ToString();
            }

            if (vvIsEdit)
                PrepareToUpdate();
            else PrepareToInsert();
        }

        private void PrepareToInsert()
        {
            btnSave.Text = GetLocalResourceObject("btnSave.Insert.Text").ToString();

            this.txtID.Text = string.Empty;

            this.txtShortDescription.Text = string.Empty;
            this.txtLongDescription.Text = string.Empty;
            this.txtPPM_OPENDRAWER.Text = string.Empty;
            this.txtPPM_CALCCHANGE.Text = string.Empty;
            this.txtPPM_VALIDTOTAL.Text = string.Empty;
            this.txtPPM_NEEDCONFIRMATION.Text = string.Empty;
            this.txtPDPM_AMNTMIN.Text = string.Empty;
            this.txtPDPM_AMNTMAX.Text = string.Empty;
            this.txtPDPM_CERTIFICATE.Text = string.Empty;

            // This "0" makes the later save take the Insert branch.
            this.hidRowEditId.Value = "0";

            this.ddlStatus.ClearSelection();

            // The combo is enabled only long enough to select index 1 ("Ativo") and is then
            // locked, so a new record always starts active. The device panel stays hidden until
            // the record exists.
            this.ddlStatus.Enabled = true;
            this.pnlDevices.Visible = false;
            this.ddlStatus.SelectedIndex = 1;
            this.ddlStatus.Enabled = false;
            lstDevicesSelected.Items.Clear();
        }

        private void PrepareToUpdate()
        {
            btnSave.Text = GetLocalResourceObject("btnSave.Update.Text").ToString();
            
            LoadComboStatusUpdate();

            OperationResult vResult;
            DataFieldCollection vParameters = new DataFieldCollection();

            vParameters.Add(TableDefinitions.PosPaymentModesTd._PPM_CODE, gRowEditId);
            // The lookup is filtered by the code, and only the first returned row fills the form.
            vResult = PosPaymentModes.List(LocalInstance.ConnectionInfo, vParameters);

            if (vResult.IsValid)
            {
                DataTable vTable = (DataTable)vResult.ReturnObject;
                if (vTable.Rows.Count > 0)
                {
                    this.txtID.Text = vTable.Rows[0][TableDefinitions.PosPaymentModesTd._PPM_CODE.Name].ToString();

                    this.txtShortDescription.Text = vTable.Rows[0][TableDefinitions.PosPaymentModesTd._PPM_SHORTDESC.Name].ToString();
                    this.txtLongDescription.Text = vTable.Rows[0][TableDefinitions.PosPaymentModesTd._PPM_LONGDESC.Name].ToString();
                    this.ddlStatus.SelectedValue = vTable.Rows[0][TableDefinitions.PosPaymentModesTd._PPM_STATUS.Name].ToString();

                    // The linked devices fill the target box and are then removed from the source,
                    // so each device shows in one box only; ListItem equality compares value and
                    // text.
                    LoadListDevicesSelected();
                    foreach (ListItem item in lstDevicesSelected.Items)
                    {
                        if (lstDevices.Items.Contains(item))
                            lstDevices.Items.Remove(item);
                    }
                    pnlDevices.Visible = true;
                }
                else
                {
                    ((BaseMaster)MasterPage).JavaScriptAlert(GetLocalResourceObject("REGISTER_NON_EXISTS").ToString(), 1);
                }
            }
            else
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(vResult.GetErrorMessages(), 0);
            }        
        }

        private void Interface_SaveRegister()
        {
            OperationResult vResult;

            bool IsUpdate = false;

            DataFieldCollection vParameters = new DataFieldCollection();

            vParameters.Add(TableDefinitions.PosPaymentModesTd._PPM_SHORTDESC, txtShortDescription.Text);
            vParameters.Add(TableDefinitions.PosPaymentModesTd._PPM_LONGDESC, txtLongDescription.Text);


            if (ddlStatus.SelectedValue.ToString() != "-1")
                vParameters.Add(TableDefinitions.PosPaymentModesTd._PPM_STATUS, ddlStatus.SelectedValue.ToString());
            else
                vParameters.Add(TableDefinitions.PosPaymentModesTd._PPM_STATUS, null);

            // Every save stamps the registration date and user, whether it inserts or updates.
            vParameters.Add(TableDefinitions.PosPaymentModesTd._PPM_REGDATE, DateTime.Now);
            vParameters.Add(TableDefinitions.PosPaymentModesTd._PPM_REGUSER, SessionUser.TruncName);

            List<DataFieldCollection> devicePaymentModes = new List<DataFieldCollection>();

            // One collection per item in the target box, in list order, carrying the device code
            // from the item value.
            for (int i = 0; i < lstDevicesSelected.Items.Count; i++)
            {
                DataFieldCollection devicePaymentMode = new DataFieldCollection();
                devicePaymentMode.Add(TableDefinitions.PosDeviceXPosPaymentModesTd._PD_CODE, lstDevicesSelected.Items[i].Value.DBToDecimal());

                // For an existing record each link also carries the payment mode key and its own
                // stamp; on insert only the device code is sent.
                if (Convert.ToDecimal(hidRowEditId.Value.ToString()) > 0)
                {
                    devicePaymentMode.Add(TableDefinitions.PosDeviceXPosPaymentModesTd._PPM_CODE, Convert.ToDecimal(hidRowEditId.Value.ToString()));
                    devicePaymentMode.Add(TableDefinitions.PosDeviceXPosPaymentModesTd._PDPM_REGUSER, SessionUser.TruncName);
                    devicePaymentMode.Add(TableDefinitions.PosDeviceXPosPaymentModesTd._PDPM_REGDATE, DateTime.Now);
                }

                devicePaymentModes.Add(devicePaymentMode);
            }

            // The hidden field decides between insert and update because gRowEditId is not
            // restored on postback.
            if (Convert.ToDecimal(hidRowEditId.Value.ToString()) > 0)
            {
                vParameters.Add(TableDefinitions.PosPaymentModesTd._PPM_CODE, Convert.ToDecimal(hidRowEditId.Value.ToString()));
                vResult = PosPaymentModes.Update(LocalInstance.ConnectionInfo, vParameters, devicePaymentModes);
                IsUpdate = true;
            }
            else
            {
                vResult = PosPaymentModes.Insert(LocalInstance.ConnectionInfo, vParameters, devicePaymentModes);
                IsUpdate = false;
            }

            if (vResult.IsValid)
            {
                if (!IsUpdate)
                {
                    ((BaseMaster)MasterPage).JavaScriptAlert(vResult.GetOperationMessages(), 1);
                    // The new key comes from the first child result's return object. For example,
                    // a returned 15 sets the hidden field to "15", PrepareToUpdate reloads record
                    // 15 with its devices and shows the panel, and the next save updates record
                    // 15.
                    this.gRowEditId = vResult.ChildOperationResults[0].ReturnObject.DBToDecimal();
                    this.hidRowEditId.Value = this.gRowEditId.ToString();
                    PrepareToUpdate();
                }
                else Response.Redirect(@"Pos_PaymentModes_List.aspx");
            }
            else {
                ((BaseMaster)MasterPage).JavaScriptAlert(vResult.GetErrorMessages(), 0);
            }
        }

        /// <summary>
        /// Copies every source item into the target. ReloadListBoxs then rebinds the source and
        /// strips those items, leaving it empty.
        /// </summary>
        private void Interface_InsertAllDevices()
        {
            lstDevicesSelected.Items.Clear();

            foreach (ListItem item in lstDevices.Items)
            {
                lstDevicesSelected.Items.Add(item);
            }

            ReloadListBoxs();
        }
        
        private void Interface_RemoveAllDevices()
        {
            lstDevicesSelected.Items.Clear();
            ReloadListBoxs();
        }

        /// <summary>
        /// Adds only items that are selected, have a non-empty value and are not already in the
        /// target.
        /// </summary>
        private void Interface_InsertSelectedDevices()
        {
            foreach (ListItem item in lstDevices.Items)
            {
                if (item.Selected && !String.IsNullOrEmpty(item.Value))
                {
                    if (!lstDevicesSelected.Items.Contains(item))
                    {
                        lstDevicesSelected.Items.Add(item);
                    }
                }
            }

            ReloadListBoxs();
        }

        private void Interface_RemoveSelectedDevices()
        {
            // After a removal the next item shifts down into index i, so i is decremented to check
            // that position again.
            for (int i = 0; i < lstDevicesSelected.Items.Count; i++ )
            {
                if (lstDevicesSelected.Items[i].Selected)
                {
                    lstDevicesSelected.Items.Remove(lstDevicesSelected.Items[i]);
                    i--;
                }
            }

            ReloadListBoxs();
        }

        /// <summary>
        /// Rebuilds the source from the active-device query and removes every item in the target,
        /// so the source shows only active devices not yet chosen. Links are written to the
        /// database only on save.
        /// </summary>
        private void ReloadListBoxs()
        {
            lstDevices.Items.Clear();
            LoadListDevices();

            foreach (ListItem item in lstDevicesSelected.Items)
            {
                if (lstDevices.Items.Contains(item))
                    lstDevices.Items.Remove(item);
            }
        }
        
        /// <summary>
        /// Binds the active devices with the code as value and the description as text; errors are
        /// shown as an alert instead of being thrown.
        /// </summary>
        private void LoadListDevices()
        {

            try
            {
                lstDevices.Items.Clear();

                lstDevices.DataValueField = TableDefinitions.PosDeviceTd._PD_CODE.Name;
                lstDevices.DataTextField = TableDefinitions.PosDeviceTd._PD_DESC.Name;
                lstDevices.DataSource = (DataTable)PosDevice.ActiveList(LocalInstance.ConnectionInfo).ReturnObject;
                lstDevices.DataBind();
            }
            catch (Exception ex)
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(ex.Message, 0);
            }
        }

        /// <summary>
        /// Reads the devices linked to the key in hidRowEditId and binds them with the same columns
        /// as the source, so items in the two boxes compare equal.
        /// </summary>
        private void LoadListDevicesSelected()
        {

            try
            {
                lstDevicesSelected.Items.Clear();
                DataFieldCollection vParameters = new DataFieldCollection();

                vParameters.Add(TableDefinitions.PosDeviceXPosPaymentModesTd._PPM_CODE, hidRowEditId.Value.DBToDecimal());

                lstDevicesSelected.DataValueField = TableDefinitions.PosDeviceTd._PD_CODE.Name;
                lstDevicesSelected.DataTextField = TableDefinitions.PosDeviceTd._PD_DESC.Name;
                lstDevicesSelected.DataSource = (DataTable)PosDeviceXPosPaymentModes.ListByPaymentModeId(LocalInstance.ConnectionInfo, vParameters).ReturnObject;
                lstDevicesSelected.DataBind();
            }
            catch (Exception ex)
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(ex.Message, 0);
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
            Interface_SaveRegister();
        }

        protected void btnInsertSelected_Click(object sender, ImageClickEventArgs e)
        {
            Interface_InsertSelectedDevices();
        }

        protected void btnInsertAll_Click(object sender, ImageClickEventArgs e)
        {
            Interface_InsertAllDevices();
        }
        
        protected void btnRemoveAll_Click(object sender, ImageClickEventArgs e)
        {
            Interface_RemoveAllDevices();
        }
        
        protected void btnRemoveSelected_Click(object sender, ImageClickEventArgs e)
        {
            Interface_RemoveSelectedDevices();
        }

        protected void btnBack_Click(object sender, EventArgs e)
        {
            GoBackPage();
        }

        #endregion
    }
}
