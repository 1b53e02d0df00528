/*
 * Serves an admin form that creates or edits one device-condition record (description, bin value,
 * status and device type) and, for a saved record, the set of POS devices linked to it through two
 * list boxes. On the first request the RowEditId query-string value picks insert or edit mode.
 * After that the record id travels between postbacks in the hidden field, because the page field
 * lasts for only one request. Moving devices between the lists changes no stored data; after each
 * move the available list is re-read from the database and the chosen devices are stripped from
 * it. Saving either inserts the record and reopens the form in edit mode with the new id, or
 * updates the record together with its device links and goes back to the list page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.DataObjects;
using System.Collections.Generic;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
	public class Pos_DeviceConditions_Form : BaseSeltefenPage, IRequiresSessionState
	{
        /// <summary>
        /// Record id for the current request only, set from the query string or from an insert
        /// result; PrepareToUpdate queries by it, so it must be assigned before that call.
        /// </summary>
        decimal gRowEditId;

        #region Controls
        protected Literal lblID;
        protected TextBox txtID;
        protected Literal lblBin;
        protected TextBox txtBin;
        protected ImageButton imgbtnBinUp;
        protected ImageButton imgbtnBinDown;
        protected Literal lblDescription;
        protected TextBox txtDescription;
        protected Literal lblStatus;
        protected DropDownList ddlStatus;
        protected Literal lblDeviceType;
        protected DropDownList ddlDeviceType;
        protected Button btnSave;
        protected Button btnBack;
        /// <summary>
        /// Holds the record id across postbacks; a value above zero makes Save update rather than
        /// insert, and LoadListDeviceSelected reads the id from here rather than from gRowEditId.
        /// </summary>
        protected HiddenField hidRowEditId;
        protected ListBox lstDevices;
        protected ImageButton btnInsertSelected;
        protected ImageButton btnInsertAll;
        protected ImageButton btnRemoveAll;
        protected ImageButton btnRemoveSelected;
        protected ListBox lstDeviceSelected;
        protected HtmlGenericControl divProducts;
        /// <summary>
        /// Visible only in edit mode, so devices can be linked only to a record that already has an
        /// id.
        /// </summary>
        protected Panel pnlDevices;
        protected HtmlGenericControl fdsMainForm;
        #endregion

        #region Profile Properties

        protected DefaultProfile Profile
        {
            get
            {
                return (DefaultProfile)this.Context.Profile;
            }
        }

        protected HttpApplication ApplicationInstance
        {
            get { return this.Context.ApplicationInstance; }
        }
        #endregion

        #region Page_Load

        protected void Page_Load(object sender, EventArgs e)
        {
            LoadHeader();

            // The combos are filled before LoadEditMode so that the status and device-type values
            // chosen in edit mode match items that already exist in the lists.
            if (!Page.IsPostBack)
            {
                LoadComboDeviceTypes();
                LoadComboStatus();
                LoadEditMode();
            }
        }

        private void LoadComboStatus()
        {
            ddlStatus.Items.Clear();
            ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("StatusSelectActive").ToString(), "A"));
            ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("StatusSelectInactive").ToString(), "I"));
        }

        private void LoadComboDeviceTypes()
        {
            try
            {
                DataFieldCollection Parameters = new DataFieldCollection();
                ddlDeviceType.Items.Clear();
                // Keeps the "-1" placeholder added below in front of the bound rows instead of
                // letting DataBind replace it.
                ddlDeviceType.AppendDataBoundItems = true;
                ddlDeviceType.DataValueField = DeviceTypesTd._DVT_ID.Name;
                ddlDeviceType.DataTextField = DeviceTypesTd._DVT_DESC.Name;
                ddlDeviceType.Items.Add(new ListItem(GetLocalResourceObject("SelectItem").ToString(), "-1"));
                ddlDeviceType.DataSource = (DataTable)DeviceTypes.ActiveList(LocalInstance.ConnectionInfo, Parameters).ReturnObject;
                ddlDeviceType.DataBind();
            }
            catch (Exception err)
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(err.Message, JavaScriptAlertType.ERROR);
            }
        }

        #region Edit & Insert Mode
        private void LoadEditMode()
        {
            lstDevices.SelectionMode = ListSelectionMode.Multiple;
            lstDeviceSelected.SelectionMode = ListSelectionMode.Multiple;
            bool SelectedMode;

            // A missing or empty RowEditId means insert mode with a hidden id of 0; any other
            // value is converted and edit mode is used.
            if (Request.QueryString["RowEditId"] == null || string.IsNullOrEmpty(Request.QueryString["RowEditId"].ToString()))
            {
                SelectedMode = false;
                hidRowEditId.Value = new decimal(0).ToString();
            }
            else
            {
                SelectedMode = true;
                gRowEditId = Request.QueryString["RowEditId"].DBToDecimal();
                hidRowEditId.Value = gRowEditId.ToString();
            }

            if (SelectedMode)
                PrepareToUpdate();
            else
                PrepareToInsert();
        }

        private void PrepareToUpdate()
        {

                // The full device list is loaded first so that the devices already linked can be
                // removed from it further down.
                LoadListDevices();

                btnSave.Text = GetLocalResourceObject("bntUpdateText").ToString();

                DataTable vTable;
                OperationResult vOperationResult;
                DataFieldCollection Parameters = new DataFieldCollection();

                Parameters.Add(DeviceConditionsTd._DC_ID, gRowEditId);
                vOperationResult = DeviceConditions.List(LocalInstance.ConnectionInfo, Parameters);

                if (vOperationResult.IsValid)
                {
                    vTable = (DataTable)vOperationResult.ReturnObject;

                    if (vTable.Rows.Count > 0)
                    {
                        txtID.Text = vTable.Rows[0][DeviceConditionsTd._DC_ID.Name].ToString();
                        ddlStatus.SelectedValue = vTable.Rows[0][DeviceConditionsTd._DC_STATUS.Name].ToString();
                        txtDescription.Text = vTable.Rows[0][DeviceConditionsTd._DC_DESC.Name].ToString();
                        txtBin.Text = vTable.Rows[0][DeviceConditionsTd._DC_BINID.Name].ToString();
                        string vDeviceType = vTable.Rows[0][DeviceConditionsTd._DVT_ID.Name].ToString();
                        // A record with no device type selects the "-1" placeholder, because an
                        // empty value has no matching item.
                        ddlDeviceType.SelectedValue = string.IsNullOrEmpty(vDeviceType) ? "-1" : vDeviceType;

                        LoadListDeviceSelected();
                        // Removes linked devices from the available list so that each device shows
                        // in only one box; ListItem equality compares both value and text.
                        foreach (ListItem Item in lstDeviceSelected.Items)
                        {
                            if (lstDevices.Items.Contains(Item))
                                lstDevices.Items.Remove(Item);
                        }
                        pnlDevices.Visible = true;
                        hidRowEditId.Value = gRowEditId.ToString();
                    }
                    else
                    {
                        ((BaseMaster)MasterPage).JavaScriptAlert(GetLocalResourceObject("REGISTER_NON_EXISTS").ToString(), JavaScriptAlertType.WARNING);
                    }
                }
                else
                {
                    ((BaseMaster)MasterPage).JavaScriptAlert(vOperationResult.GetErrorMessages(), JavaScriptAlertType.ERROR);
                }
            
        }

        private void LoadListDevices()
        {
            try
            {
                lstDevices.Items.Clear();
                lstDevices.DataValueField = PosDeviceTd._PD_CODE.Name;
                lstDevices.DataTextField = PosDeviceTd._PD_DESC.Name;
    
                DataFieldCollection Parameters = new DataFieldCollection();
                lstDevices.DataSource = (DataTable)PosDevice.List(LocalInstance.ConnectionInfo, Parameters).ReturnObject;
                lstDevices.DataBind();
            }
            catch (Exception er)
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(er.Message, JavaScriptAlertType.ERROR);
            }
        }

        private void LoadListDeviceSelected()
        {
            try
            {
                lstDeviceSelected.Items.Clear();
                DataFieldCollection Parameters = new DataFieldCollection();
                // Convert.ToDecimal throws on an empty hidden value; the catch below turns that
                // into an error alert instead of a page failure.
                Parameters.Add(PosDeviceXDeviceConditionsTd._DC_ID, Convert.ToDecimal(hidRowEditId.Value.ToString()));
                lstDeviceSelected.DataValueField = PosDeviceTd._PD_CODE.Name;
                lstDeviceSelected.DataTextField = PosDeviceTd._PD_DESC.Name;
                lstDeviceSelected.DataSource = (DataTable)PosDeviceXDeviceConditions.List(LocalInstance.ConnectionInfo, Parameters).ReturnObject;
                lstDeviceSelected.DataBind();
            }
            catch (Exception er)
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(er.Message, JavaScriptAlertType.ERROR);
            }

        }

        private void PrepareToInsert()
        {
            btnSave.Text = GetLocalResourceObject("bntSaveText").ToString();
            txtID.Text = string.Empty;
            // In insert mode the hidden id becomes empty here, replacing the "0" written by
            // LoadEditMode.
            hidRowEditId.Value = txtID.Text;
            txtDescription.Text = string.Empty;
            txtBin.Text = string.Empty;
            ddlStatus.Items.Clear();
            LoadComboStatus();
            ddlDeviceType.SelectedValue = "-1";
            ddlStatus.ClearSelection();
            // The list is enabled, set to "A" and disabled again, so a new record always starts
            // Active and the user cannot change that on this form.
            ddlStatus.Enabled = true;
            ddlStatus.SelectedValue = "A";

            ddlStatus.Enabled = false;
            lstDeviceSelected.Items.Clear();
            pnlDevices.Visible = false;
        }
         #endregion
        #endregion

        #region Functions
        private void Interface_SaveRegister()
        {
            OperationResult Operation;
            DataFieldCollection Collection, ParametersDetail;
            bool UpdateMode = false;
            Collection = new DataFieldCollection();

            // The bin text goes through DBToDecimal, and status and device type are sent as null
            // when the "-1" placeholder is selected.
            Collection.Add(DeviceConditionsTd._DC_DESC, txtDescription.Text);
            Collection.Add(DeviceConditionsTd._DC_BINID, txtBin.Text.DBToDecimal());

            if (ddlStatus.SelectedValue.ToString() != "-1")
                Collection.Add(DeviceConditionsTd._DC_STATUS, ddlStatus.SelectedValue.ToString());
            else
                Collection.Add(DeviceConditionsTd._DC_STATUS, null);

            if (ddlDeviceType.SelectedValue.ToString() != "-1")
                Collection.Add(DeviceConditionsTd._DVT_ID, ddlDeviceType.SelectedValue.ToString());
            else
                Collection.Add(DeviceConditionsTd._DVT_ID, null);

            //Devices
            List<DataFieldCollection> ParameterList = new List<DataFieldCollection>();
            // Builds one detail entry for each device in the selected box, holding the device code
            // and, once a record id exists, the record id.
            for (int iIndex = 0; iIndex < lstDeviceSelected.Items.Count; iIndex++)
            {
                ParametersDetail = new DataFieldCollection();
                ParametersDetail.Add(PosDeviceXDeviceConditionsTd._PD_CODE, lstDeviceSelected.Items[iIndex].Value.DBToDecimal());
                if (Convert.ToDecimal(hidRowEditId.Value.ToString()) > 0)
                    ParametersDetail.Add(PosDeviceXDeviceConditionsTd._DC_ID, Convert.ToDecimal(hidRowEditId.Value.ToString()));

                ParameterList.Add(ParametersDetail);
            }

            // A hidden id above zero means the record exists, so it is updated together with its
            // device list; otherwise only the header fields are inserted.
            if (hidRowEditId.Value.DBToDecimal() > 0)
            {
                Collection.Add(DeviceConditionsTd._DC_ID, hidRowEditId.Value.DBToDecimal());
                Operation = DeviceConditions.Update(LocalInstance.ConnectionInfo, Collection, ParameterList);
                UpdateMode = true;
            }
            else
            {
                // Insert receives only the header fields; ParameterList is not passed, so devices
                // are linked only on a later update.
                Operation = DeviceConditions.Insert(LocalInstance.ConnectionInfo, Collection);
            }


            if (Operation.IsValid)
            {
                // After an insert the new id is taken from the first child result and written to
                // both gRowEditId and the hidden field. PrepareToUpdate then reloads the form in
                // edit mode and shows the device panel. A successful update goes to the list page
                // instead.
                if (!UpdateMode)
                {
                    ((BaseMaster)MasterPage).JavaScriptAlert(Operation.GetOperationMessages(), JavaScriptAlertType.WARNING);
                    gRowEditId = Operation.ChildOperationResults[0].ReturnObject.DBToDecimal();
                    hidRowEditId.Value = gRowEditId.ToString().Trim();
                    PrepareToUpdate();
                }
                else
                    Response.Redirect("Pos_DeviceConditions_List.aspx");
            }
            else
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(Operation.GetErrorMessages(), JavaScriptAlertType.ERROR);
            }
        }
        #endregion
        #region Events

        protected void btnInsertSelected_Click(object sender, EventArgs e)
        {
            Interface_InsertSelectedDevices();
        }
        protected void imgbtnBinDown_Click(object sender, EventArgs e)
        {
            // Halves only when the value is zero or more; negative input is left as typed.
            // Convert.ToInt32 rounds the decimal before the step.
            if (txtBin.Text.Trim().DBToDecimal() >= 0)
                txtBin.Text = DownBin(Convert.ToInt32(txtBin.Text.Trim().DBToDecimal())).ToString();
        }

        protected void imgbtnBinUp_Click(object sender, EventArgs e)
        {
            // An empty box counts as 0, so the first click produces 1.
            if (string.IsNullOrEmpty(txtBin.Text))
                txtBin.Text = "0";

            txtBin.Text = UpBin(Convert.ToInt32(txtBin.Text.Trim().DBToDecimal())).ToString();
        }

        /// <summary>
        /// Zero returns 1, because doubling would keep it at 0; other values double, so 1 becomes 2
        /// and 4 becomes 8.
        /// </summary>
        private int UpBin(int pValue)
        {
            switch (pValue)
            {
                case 0:
                    return 1;

                case 1:
                    return 2;
                
                default:
                    return pValue * 2; 
            }
        }

        /// <summary>
        /// Integer division halves the value: 8 becomes 4, 3 becomes 1, 1 becomes 0, and 0 stays 0.
        /// </summary>
        private int DownBin(int pValue)
        {
            switch (pValue)
            {
                case 2: return 1;
                case 1: return 0;
                default: return pValue / 2;
            }

        }

        private void Interface_InsertSelectedDevices()
        {
            foreach (ListItem Item in lstDevices.Items)
            {
                // Only selected items with a non-empty value are moved, and an item already in the
                // selected box is not added twice.
                if (Item.Selected && !string.IsNullOrEmpty(Item.Value))
                {
                    if (!lstDeviceSelected.Items.Contains(Item))
                    {
                        lstDeviceSelected.Items.Add(Item);
                    }
                }
            }
            // The items added here stay in the available list until ReloadListBoxs rebuilds it.
            ReloadListBoxs();
        }

        protected void btnInsertAll_Click(object sender, EventArgs e)
        {
            Interface_InsertAllDevices();
        }

        /// <summary>
        /// Adds every available device to the selection. Items that were already selected are
        /// not in lstDevices, so they are kept, ahead of the available devices.
        /// </summary>
        private void Interface_InsertAllDevices()
        {
            foreach (ListItem Item in lstDevices.Items)
            {

                // No duplicate check is needed, because ReloadListBoxs has already removed every
                // chosen device from lstDevices.
                lstDeviceSelected.Items.Add(Item);
            }
            ReloadListBoxs();
        }

        protected void btnRemoveAll_Click(object sender, EventArgs e)
        {
            Interface_RemoveAllDevices();
        }

        private void Interface_RemoveAllDevices()
        {
            lstDeviceSelected.Items.Clear();
            ReloadListBoxs();
        }

        /// <summary>
        /// Re-queries all devices and removes those in the selected box; the selected box itself is
        /// not re-read from the database, so it keeps the user's unsaved choices.
        /// </summary>
        private void ReloadListBoxs()
        {
            lstDevices.Items.Clear();
            LoadListDevices();
            foreach (ListItem Item in lstDeviceSelected.Items)
            {
                if (lstDevices.Items.Contains(Item))
                    lstDevices.Items.Remove(Item);
            }
        }

        protected void btnRemoveSelectedResource1(object sender, EventArgs e)
        {

        }
        protected void btnRemoveSelected_Click(object sender, EventArgs e)
        {
            Interface_RemoveSelectedDevice();
        }

        private void Interface_RemoveSelectedDevice()
        {
            for (int iIndex = 0; iIndex < (lstDeviceSelected.Items.Count); iIndex++)
            {
                if (lstDeviceSelected.Items[iIndex].Selected)
                {
                    lstDeviceSelected.Items.Remove(lstDeviceSelected.Items[iIndex]);
                    // Removing an item shifts the later ones left, so the index steps back to
                    // re-check the same position. With [a,b,c] and a and b selected, a goes at 0,
                    // the index returns to 0, and b, now at 0, goes next.
                    iIndex--;
                }
            }
            ReloadListBoxs();
        }

		protected void btnSave_Click(object sender, EventArgs e)
		{
            Interface_SaveRegister();
		}
		protected void btnBack_Click(object sender, EventArgs e)
		{
            GoBackPage();
		}
        #endregion
    }
}
