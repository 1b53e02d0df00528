/*
 * Edits a POS payment mode record: a short and long description, an active or inactive status, and
 * the set of devices the mode is assigned to. On the first request, the query string's RowEditId
 * decides between a blank insert form and an update form filled from the database. The record code
 * travels between requests in the hidden field hidRowEditId. Two list boxes split the active
 * devices into available and assigned, and every move between them rebuilds the available box.
 * Saving sends the record and one field collection per assigned device to Insert or Update. A
 * successful insert switches the same page into update mode.
 */
#region Using

using System;
using System.Collections.Generic;
using CYREVIA.Mercury.DataObjects;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;

#endregion

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class Pos_PaymentModes_Form : BaseSeltefenPage
    {
        #region Properties

        /// <summary>
        /// Record code for the current request only, because a new page instance is built on each
        /// postback; code that runs on postbacks reads hidRowEditId instead.
        /// </summary>
        private decimal gRowEditId;

        #endregion

        #region Lists

        private void LoadComboStatus()
        {
            ddlStatus.Items.Clear();
            ddlStatus.Items.Add(new ListItem("Todos", "-1"));
            ddlStatus.Items.Add(new ListItem("Ativo", "A"));
            ddlStatus.Items.Add(new ListItem("Inativo", "I"));
        }

        private void LoadComboStatusUpdate()
        {
            ddlStatus.Items.Clear();
            ddlStatus.Items.Add(new ListItem("Ativo", "A"));
            ddlStatus.Items.Add(new ListItem("Inativo", "I"));
        }

        #endregion

        #region Load & Edit Mode

        /// <summary>
        /// The header loads on every request, but the combos, device lists and fields load only on
        /// the first request; later postbacks keep their contents through view state. Any exception
        /// is shown as an error alert.
        /// </summary>
        private void Interface_LoadPage()
        {
            try
            {
                LoadHeader();

                if (!Page.IsPostBack)
                {
                    LoadComboStatus();
                    LoadEditMode();
                }
            }
            catch (Exception err)
            {
                MasterPage.JavaScriptAlert(err.Message, MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// The available devices load before the mode is chosen, because PrepareToUpdate removes
        /// the assigned ones from that list. For example, ?RowEditId=12 sets gRowEditId and the
        /// hidden field to 12 and goes to update. A missing or empty value stores "0" and goes to
        /// insert.
        /// </summary>
        private void LoadEditMode()
        {

            LoadListDevices();
            lstDevices.SelectionMode = ListSelectionMode.Multiple;
            lstDevicesSelected.SelectionMode = ListSelectionMode.Multiple;

            var loadMode = false;

            if (Request.QueryString["RowEditId"] == null || string.IsNullOrEmpty(Request.QueryString["RowEditId"].ToString()))
            {
                loadMode = false;
                hidRowEditId.Value = (0).ToString();
            }
            else
            {
                loadMode = true;
                gRowEditId = Request.QueryString["RowEditId"].DBToDecimal();
                hidRowEditId.Value = gRowEditId.ToString();
            }

            if (loadMode)
                PrepareToUpdate();
            else
                PrepareToInsert();
        }

        /// <summary>
        /// Depends on LoadComboStatus having run: SelectedIndex 1 is "Ativo", and the combo is then
        /// locked, so a new record starts active. The device panel stays hidden until the record
        /// exists.
        /// </summary>
        private void PrepareToInsert()
        {

            btnSave.Text = GetLocalResourceObject("btnSave.Insert.Text").ToString();
            txtID.Text = string.Empty;
            txtShortDescription.Text = string.Empty;
            txtLongDescription.Text = string.Empty;
            txtPPM_OPENDRAWER.Text = string.Empty;
            txtPPM_CALCCHANGE.Text = string.Empty;
            txtPPM_VALIDTOTAL.Text = string.Empty;
            txtPPM_NEEDCONFIRMATION.Text = string.Empty;
            txtPDPM_AMNTMIN.Text = string.Empty;
            txtPDPM_AMNTMAX.Text = string.Empty;
            txtPDPM_CERTIFICATE.Text = string.Empty;

            hidRowEditId.Value = (0).ToString();

            ddlStatus.ClearSelection();
            ddlStatus.Enabled = true;

            pnlDevices.Visible = false;

            ddlStatus.SelectedIndex = 1;
            ddlStatus.Enabled = false;

            lstDevicesSelected.Items.Clear();

        }

        /// <summary>
        /// Needs gRowEditId set for the query and hidRowEditId set for LoadListDevicesSelected, so
        /// callers assign both first. Only the first returned row fills the form.
        /// </summary>
        private void PrepareToUpdate()
        {
            btnSave.Text = GetLocalResourceObject("btnSave.Update.Text").ToString();

            LoadComboStatusUpdate();

            DataTable dataTable;
            OperationResult operationResult = new OperationResult();

            DataFieldCollection dataFieldCollection = new DataFieldCollection();
            dataFieldCollection.Add(TableDefinitions.PosPaymentModesTd._PPM_CODE, gRowEditId);

            operationResult = PosPaymentModes.List(LocalInstance.ConnectionInfo, dataFieldCollection);

            if (operationResult.IsValid)
            {
                dataTable = (DataTable)operationResult.ReturnObject;

                if (dataTable.Rows.Count > 0)
                {
                    txtID.Text = dataTable.Rows[0][TableDefinitions.PosPaymentModesTd._PPM_CODE.Name].ToString();
                    txtShortDescription.Text = dataTable.Rows[0][TableDefinitions.PosPaymentModesTd._PPM_SHORTDESC.Name].ToString();
                    txtLongDescription.Text = dataTable.Rows[0][TableDefinitions.PosPaymentModesTd._PPM_LONGDESC.Name].ToString();
                    ddlStatus.SelectedValue = dataTable.Rows[0][TableDefinitions.PosPaymentModesTd._PPM_STATUS.Name].ToString();
                    
                    // Sessao de Dispositivos (Sempre carregar da ultima coisa!)
                    LoadListDevicesSelected();

                    // Removes each assigned device from the available list, so a device shows in
                    // only one box; matching relies on both lists binding the same value and text
                    // columns.
                    foreach (ListItem li in lstDevicesSelected.Items)
                    {
                        if (lstDevices.Items.Contains(li))
                        {
                            lstDevices.Items.Remove(li);
                        }
                    }

                    pnlDevices.Visible = true;
                }
                else
                {
                    MasterPage.JavaScriptAlert(GetLocalResourceObject("REGISTER_NON_EXISTS").ToString(), MasterPages.BaseMaster.JavaScriptAlertType.Success);
                }
            }
            else
            {
                MasterPage.JavaScriptAlert(Extensions.GetErrorMessages(operationResult), MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }

        #endregion

        #region Interface Methods

        /// <summary>
        /// Saves from posted control values. A hidRowEditId above zero means update and anything
        /// else means insert.
        /// </summary>
        private void Interface_SaveRegister()
        {
            OperationResult result;
            DataFieldCollection data;
            List<DataFieldCollection> dataCollection;
            DataFieldCollection dataList;

            bool isUpdate = false;

            data = new DataFieldCollection();
            data.Add(TableDefinitions.PosPaymentModesTd._PPM_SHORTDESC, txtShortDescription.Text);
            data.Add(TableDefinitions.PosPaymentModesTd._PPM_LONGDESC, txtLongDescription.Text);

            if (ddlStatus.SelectedValue.ToString() != "-1")
                data.Add(TableDefinitions.PosPaymentModesTd._PPM_STATUS, ddlStatus.SelectedValue.ToString());
            else
                data.Add(TableDefinitions.PosPaymentModesTd._PPM_STATUS, null);
            
            // The registration date and user are stamped on every save, whether it is an insert or
            // an update.
            data.Add(TableDefinitions.PosPaymentModesTd._PPM_REGDATE, DateTime.Now);
            data.Add(TableDefinitions.PosPaymentModesTd._PPM_REGUSER, SessionUser.TruncName);

            // Add PosPaymentModes X PosDevice

            dataCollection = new List<DataFieldCollection>();

            // Builds one collection per assigned device, carrying its device code.
            for (int i = 0; i < lstDevicesSelected.Items.Count; i++)
            {
                dataList = new DataFieldCollection();
                dataList.Add(TableDefinitions.PosDeviceXPosPaymentModesTd._PD_CODE, lstDevicesSelected.Items[i].Value.DBToDecimal());

                // The payment mode code and audit fields are added only on update, because on
                // insert the new code does not exist yet.
                if (Convert.ToDecimal(hidRowEditId.Value.ToString()) > 0)
                {
                    dataList.Add(TableDefinitions.PosDeviceXPosPaymentModesTd._PPM_CODE, Convert.ToDecimal(hidRowEditId.Value.ToString()));
                    dataList.Add(TableDefinitions.PosDeviceXPosPaymentModesTd._PDPM_REGUSER, SessionUser.TruncName);
                    dataList.Add(TableDefinitions.PosDeviceXPosPaymentModesTd._PDPM_REGDATE, DateTime.Now);
                }

                dataCollection.Add(dataList);
            }

            // End Add PosPaymentModes X PosDevice

            if (Convert.ToDecimal(hidRowEditId.Value.ToString()) > 0)
            {
                // The key is added only here, so Update can find the record, while Insert receives
                // no code.
                data.Add(TableDefinitions.PosPaymentModesTd._PPM_CODE, Convert.ToDecimal(hidRowEditId.Value.ToString()));
                result = PosPaymentModes.Update(LocalInstance.ConnectionInfo, data, dataCollection);
                isUpdate = true;
            }
            else
            {
                result = PosPaymentModes.Insert(LocalInstance.ConnectionInfo, data, dataCollection);
            }

            // After an insert, the page stays open in update mode and shows the device panel;
            // after an update, it returns to the list page.
            if (result.IsValid)
            {
                if (!isUpdate)
                {
                    MasterPage.JavaScriptAlert(Extensions.GetOperationMessages(result), MasterPages.BaseMaster.JavaScriptAlertType.Success);

                    // The new record code is read from the first child operation result. It is
                    // stored in both the field and the hidden input before PrepareToUpdate, which
                    // needs both.
                    gRowEditId = result.ChildOperationResults[0].ReturnObject.DBToDecimal();
                    hidRowEditId.Value = gRowEditId.ToString();
                    PrepareToUpdate();
                }
                else
                {
                    Response.Redirect("Pos_PaymentModes_List.aspx");
                }
            }
            else
            {
                MasterPage.JavaScriptAlert(Extensions.GetErrorMessages(result), MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Copies every available item into the assigned box; ReloadListBoxs then leaves the
        /// available box empty.
        /// </summary>
        private void Interface_InsertAllDevices()
        {
            foreach (ListItem li in lstDevices.Items)
            {
                lstDevicesSelected.Items.Add(li);
            }

            ReloadListBoxs();
        }

        /// <summary>
        /// After the assigned box is cleared, ReloadListBoxs restores all active devices to the
        /// available box.
        /// </summary>
        private void Interface_RemoveAllDevices()
        {
            lstDevicesSelected.Items.Clear();
            ReloadListBoxs();
        }

        /// <summary>
        /// Skips items with an empty value and items already assigned, so a double click cannot
        /// duplicate a device.
        /// </summary>
        private void Interface_InsertSelectedDevices()
        {
            for (int i = 0; i < lstDevices.Items.Count; i++)
            {
                ListItem li = lstDevices.Items[i];

                if (li.Selected && !string.IsNullOrEmpty(li.Value) && !lstDevicesSelected.Items.Contains(li))
                {
                    lstDevicesSelected.Items.Add(li);
                }
            }

            ReloadListBoxs();
        }

        /// <summary>
        /// Moving the index back after a removal is needed because later items shift down one
        /// place. For example, in [A*, B*, C], removing A at 0 moves B to 0, and i-- makes the next
        /// pass check index 0 again instead of skipping B.
        /// </summary>
        private void Interface_RemoveSelectedDevices()
        {
            for (int i = 0; i < lstDevicesSelected.Items.Count; i++)
            {
                if (lstDevicesSelected.Items[i].Selected)
                {
                    lstDevicesSelected.Items.Remove(lstDevicesSelected.Items[i]);
                    i--;
                }
            }

            ReloadListBoxs();
        }

        // Recarregar Listbox

        private void ReloadListBoxs()
        {
            // Rebuilds the available box from the database's active devices and then drops every
            // assigned one, keeping the two boxes disjoint after each move.
            lstDevices.Items.Clear();
            LoadListDevices();

            foreach (ListItem li in lstDevicesSelected.Items)
            {
                if (lstDevices.Items.Contains(li))
                {
                    lstDevices.Items.Remove(li);
                }
            }
        }

        #endregion

        #region ListView Methods

        /// <summary>
        /// Cleared before binding, so a failed query leaves the box empty and shows only the alert.
        /// Item values are device codes and texts are device descriptions.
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
            catch (Exception err)
            {
                MasterPage.JavaScriptAlert(err.Message, MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Filters assignments by the code in hidRowEditId, so that field must be set before this
        /// runs.
        /// </summary>
        private void LoadListDevicesSelected()
        {
            try
            {
                lstDevicesSelected.Items.Clear();

                DataFieldCollection dataFieldsSelected = new DataFieldCollection();
                dataFieldsSelected.Add(TableDefinitions.PosDeviceXPosPaymentModesTd._PPM_CODE, hidRowEditId.Value.DBToDecimal());

                // These use the same column names as the available list, so matching items compare
                // equal when they are removed from lstDevices.
                lstDevicesSelected.DataValueField = TableDefinitions.PosDeviceTd._PD_CODE.Name;
                lstDevicesSelected.DataTextField = TableDefinitions.PosDeviceTd._PD_DESC.Name;
                lstDevicesSelected.DataSource = (DataTable)PosDeviceXPosPaymentModes.ListByPaymentModeId(LocalInstance.ConnectionInfo, dataFieldsSelected).ReturnObject;
                lstDevicesSelected.DataBind();
            }
            catch (Exception err)
            {
                MasterPage.JavaScriptAlert(err.Message, MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Runs on every request, including the postbacks from the buttons below, before their
        /// click handlers.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }

        /// <summary>
        /// Runs the insert-or-update logic; the current mode is taken from hidRowEditId.
        /// </summary>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            Interface_SaveRegister();
        }

        /// <summary>
        /// Each device button moves items between the two boxes only; nothing is written until
        /// Save.
        /// </summary>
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

        /// <summary>
        /// Leaves the form without saving any pending changes to the record or devices.
        /// </summary>
        protected void btnBack_Click(object sender, EventArgs e)
        {
            GoBackPage();
        }
        #endregion
    }
}
