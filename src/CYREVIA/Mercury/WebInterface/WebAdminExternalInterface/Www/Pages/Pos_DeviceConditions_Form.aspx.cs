/*
 * Serves an edit form for one device condition record: its description, bin, status, device type
 * and the POS devices linked to it. The first request fills the combos and then picks insert or
 * edit mode from the RowEditId query value. Later postbacks rely on the hidden field hidRowEditId,
 * not on gRowEditId, to know which record is open. In edit mode two list boxes act as a picker:
 * lstDevices shows the devices not yet chosen, lstDeviceSelected holds the choices, and each move
 * rebuilds lstDevices from the database. Saving either inserts a bare record and switches to edit
 * mode, or updates the record with its device links and returns to the list page.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.Security;
using System.Data;
using System.Web.Profile;
using System.Web.SessionState;
using CYREVIA.Mercury.DataObjects;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    /// <summary>
    /// Implementing IRequiresSessionState gives this page read-write session state on its requests.
    /// </summary>
    public class Pos_DeviceConditions_Form : BaseSeltefenPage, IRequiresSessionState
    {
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
        protected HiddenField hidRowEditId;
        protected ListBox lstDevices;
        protected ImageButton btnInsertSelected;
        protected ImageButton btnInsertAll;
        protected ImageButton btnRemoveAll;
        protected ImageButton btnRemoveSelected;
        protected ListBox lstDeviceSelected;
        protected HtmlGenericControl divProducts;
        protected Panel pnlDevices;
        protected HtmlGenericControl fdsMainForm;

        /// <summary>
        /// Casts the request's profile to DefaultProfile, so the cast throws if the configured
        /// profile is of another type.
        /// </summary>
        protected DefaultProfile Profile
        {
            get { return (DefaultProfile)Context.Profile; }
        }

        protected HttpApplication ApplicationInstance
        {
            get { return Context.ApplicationInstance; }
        }


        /// <summary>
        /// LoadHeader runs on every request, but the combos and the mode are set only on the first
        /// request; rebuilding them on a postback would discard what the user changed.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            LoadHeader();

            if (!Page.IsPostBack)
            {
                // Device types must load before LoadEditMode, because both PrepareToUpdate and
                // PrepareToInsert select a value in ddlDeviceType, and the "-1" item exists only
                // after this call.
                LoadComboDeviceTypes();
                LoadComboStatus();
                LoadEditMode();
            }
        }

        /// <summary>
        /// Clearing first means repeated calls leave exactly two items, Active "A" and Inactive
        /// "I"; these codes are what Interface_SaveRegister stores as the status.
        /// </summary>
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
                DataFieldCollection vDataFieldCollection = new DataFieldCollection();


                this.ddlDeviceType.Items.Clear();

                // AppendDataBoundItems keeps the "-1" placeholder added below when DataBind adds
                // the database rows, and the Items.Clear above stops repeated calls from piling up
                // placeholders.
                this.ddlDeviceType.AppendDataBoundItems = true;
                ddlDeviceType.DataValueField = TableDefinitions.DeviceTypesTd._DVT_ID.Name;
                ddlDeviceType.DataTextField = TableDefinitions.DeviceTypesTd._DVT_DESC.Name;

                this.ddlDeviceType.Items.Add(new ListItem(GetLocalResourceObject("SelectItem").ToString(), "-1"));
                // ReturnObject is cast straight to DataTable; any exception here, including a
                // failed cast, ends in the catch and is shown as an alert instead of breaking the
                // page.
                this.ddlDeviceType.DataSource = (DataTable)(DeviceTypes.ActiveList(LocalInstance.ConnectionInfo, vDataFieldCollection).ReturnObject);
                this.ddlDeviceType.DataBind();

            }
            catch (System.Exception err)
            {
                MasterPage.JavaScriptAlert(err.Message, MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }

        }

        private void LoadEditMode()
        {
            // Multiple selection lets the move buttons act on several devices at once.
            lstDevices.SelectionMode = ListSelectionMode.Multiple;
            lstDeviceSelected.SelectionMode = ListSelectionMode.Multiple;

            bool vIsEditMode = false;
            // A missing or empty RowEditId means insert mode. The hidden field gets "0" here, the
            // text of a default decimal, though PrepareToInsert later overwrites it with an empty
            // string.
            if ((Request.QueryString["RowEditId"] == null) || (string.IsNullOrEmpty(Request.QueryString["RowEditId"].ToString())))
            {
                vIsEditMode = false;
                hidRowEditId.Value = new decimal().ToString();
            }
            else
            {
                vIsEditMode = true;
                // The id goes into the hidden field as well, so it survives into postbacks. It
                // must be set before PrepareToUpdate, because LoadListDeviceSelected reads the
                // hidden field rather than gRowEditId.
                gRowEditId = Request.QueryString["RowEditId"].DBToDecimal();
                hidRowEditId.Value = gRowEditId.ToString();
            }

            if (vIsEditMode)
            {
                PrepareToUpdate();
            }
            else
            {
                PrepareToInsert();
            }


        }

        /// <summary>
        /// Fills the form from the record whose id is in gRowEditId, loads both device lists and
        /// shows the device panel, so callers must set gRowEditId and hidRowEditId first. A missing
        /// record or a failed query only raises an alert.
        /// </summary>
        private void PrepareToUpdate()
        {
            LoadListDevices();

            btnSave.Text = GetLocalResourceObject("bntUpdateText").ToString();
            DataTable vDeviceConditions;

            OperationResult vOpResult;
            DataFieldCollection vFields = new DataFieldCollection();
            vFields.Add(TableDefinitions.DeviceConditionsTd._DC_ID, gRowEditId);
            vOpResult = DeviceConditions.List(LocalInstance.ConnectionInfo, vFields);

            if (vOpResult.IsValid)
            {
                vDeviceConditions = (DataTable)vOpResult.ReturnObject;
                if (vDeviceConditions.Rows.Count > 0)
                {
                    // Only the first row is used, since the query filters on the record's id.
                    txtID.Text = vDeviceConditions.Rows[0][TableDefinitions.DeviceConditionsTd._DC_ID.Name].ToString();


                    ddlStatus.SelectedValue = vDeviceConditions.Rows[0][TableDefinitions.DeviceConditionsTd._DC_STATUS.Name].ToString();
                    txtDescription.Text = vDeviceConditions.Rows[0][TableDefinitions.DeviceConditionsTd._DC_DESC.Name].ToString();
                    txtBin.Text = vDeviceConditions.Rows[0][TableDefinitions.DeviceConditionsTd._DC_BINID.Name].ToString();




                    // If the stored type is not in the active list, setting SelectedValue would throw,
                    // so the list is left on its first item instead.
                    string vDeviceTypeId = vDeviceConditions.Rows[0][TableDefinitions.DeviceConditionsTd._DVT_ID.Name].ToString();
                    if (ddlDeviceType.Items.FindByValue(vDeviceTypeId) != null)
                        ddlDeviceType.SelectedValue = vDeviceTypeId;
                    else
                        ddlDeviceType.ClearSelection();

                    LoadListDeviceSelected();

                    //Remove devies selected in ListBox devices (to don't select it twice)
                    foreach (ListItem li in this.lstDeviceSelected.Items)
                    {
                        // ListItem equality compares Value and Text, so a device read from the
                        // link table matches the one in lstDevices when code and description
                        // agree, even though they are different objects.
                        if (this.lstDevices.Items.Contains(li))
                        {
                            this.lstDevices.Items.Remove(li);
                        }
                    }

                    // The device picker appears only in edit mode, because links need an existing
                    // record id.
                    pnlDevices.Visible = true;


                    hidRowEditId.Value = gRowEditId.ToString();
                }
                else  //NAO EXISTE ESSE REGISTRO
                {
                    MasterPage.JavaScriptAlert(GetLocalResourceObject("REGISTER_NON_EXISTS").ToString(), MasterPages.BaseMaster.JavaScriptAlertType.Information);
                }
            }
            else //ERRO DE CONSULTA
            {
                MasterPage.JavaScriptAlert(vOpResult.GetErrorMessages(), MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }

        }

        /// <summary>
        /// Binds every POS device, with the code as value and the description as text.
        /// ReloadListBoxs relies on this to rebuild the full list before it removes the chosen
        /// devices.
        /// </summary>
        private void LoadListDevices()
        {
            try
            {
                lstDevices.Items.Clear();
                lstDevices.DataValueField = TableDefinitions.PosDeviceTd._PD_CODE.Name;
                lstDevices.DataTextField = TableDefinitions.PosDeviceTd._PD_DESC.Name;

                DataFieldCollection vDataFieldPosDevice = new DataFieldCollection();

                lstDevices.DataSource = (DataTable)(PosDevice.List(LocalInstance.ConnectionInfo, vDataFieldPosDevice).ReturnObject);
                lstDevices.DataBind();

            }
            catch (System.Exception err)
            {
                MasterPage.JavaScriptAlert(err.Message, MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }

        }

        private void LoadListDeviceSelected()
        {
            try
            {
                lstDeviceSelected.Items.Clear();
                DataFieldCollection vDataFields = new DataFieldCollection();


                // Convert.ToDecimal throws on an empty hidden field, and that exception lands in
                // the catch; both callers set the field to the record id before this runs.
                vDataFields.Add(TableDefinitions.PosDeviceXDeviceConditionsTd._DC_ID, Convert.ToDecimal(hidRowEditId.Value.ToString()));

                // The link rows are bound by PosDevice column names, so the link query's table
                // must carry those columns for DataBind to succeed.
                lstDeviceSelected.DataValueField = TableDefinitions.PosDeviceTd._PD_CODE.Name;
                lstDeviceSelected.DataTextField = TableDefinitions.PosDeviceTd._PD_DESC.Name;

                lstDeviceSelected.DataSource = (DataTable)(PosDeviceXDeviceConditions.List(LocalInstance.ConnectionInfo, vDataFields).ReturnObject);
                lstDeviceSelected.DataBind();

            }
            catch (System.Exception err)
            {
                MasterPage.JavaScriptAlert(err.Message, MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }

        }

        /// <summary>
        /// Resets the form for a new record. The hidden id becomes empty, the status is fixed, the
        /// device type shows the "-1" placeholder and the device panel is hidden, so no links can
        /// be picked before the first save.
        /// </summary>
        private void PrepareToInsert()
        {
            btnSave.Text = GetLocalResourceObject("bntSaveText").ToString();
            txtID.Text = string.Empty;
            hidRowEditId.Value = txtID.Text;

            txtDescription.Text = string.Empty;
            txtBin.Text = string.Empty;

            ddlStatus.Items.Clear();
            LoadComboStatus();


            ddlDeviceType.SelectedValue = "-1";
            ddlStatus.ClearSelection();

            ddlStatus.Enabled = true;
            // The list is enabled just long enough to set its value and is then locked, so a new
            // record is proposed as Active.
            ddlStatus.SelectedValue = "A";
            ddlStatus.Enabled = false;

            lstDeviceSelected.Items.Clear();


            pnlDevices.Visible = false;
        }

        /// <summary>
        /// Builds the record's fields from the form, plus one child field set per chosen device. A
        /// hidden id above zero means update, which sends the children along; otherwise only the
        /// record itself is inserted.
        /// </summary>
        private void Interface_SaveRegister()
        {
            OperationResult vOpResult;
            DataFieldCollection vFields;
            List<DataFieldCollection> vFieldsChildList;
            DataFieldCollection vFieldsChildAux;
            DataFieldCollection vFieldFilter = new DataFieldCollection();
            Boolean vIsUpdate = false;


            vFields = new DataFieldCollection();
            vFields.Add(TableDefinitions.DeviceConditionsTd._DC_DESC, txtDescription.Text);
            vFields.Add(TableDefinitions.DeviceConditionsTd._DC_BINID, (txtBin.Text).DBToDecimal());

            // A "-1" choice means nothing was picked, and it is stored as null; the device type
            // below follows the same rule.
            if (ddlStatus.SelectedValue.ToString() != "-1")
                vFields.Add(TableDefinitions.DeviceConditionsTd._DC_STATUS, ddlStatus.SelectedValue.ToString());
            else
                vFields.Add(TableDefinitions.DeviceConditionsTd._DC_STATUS, null);

            if (ddlDeviceType.SelectedValue.ToString() != "-1")
                vFields.Add(TableDefinitions.DeviceConditionsTd._DVT_ID, ddlDeviceType.SelectedValue.ToString());
            else
                vFields.Add(TableDefinitions.DeviceConditionsTd._DVT_ID, null);

            vFieldsChildList = new List<DataFieldCollection>();
            // Each chosen device becomes one link carrying its code, and the record id is added
            // only when it is above zero. In insert mode PrepareToInsert has emptied this list and
            // hidden its panel, so the loop body does not run.
            for (int cont = 0; cont < lstDeviceSelected.Items.Count; cont++)
            {
                vFieldsChildAux = new DataFieldCollection();
                vFieldsChildAux.Add(TableDefinitions.PosDeviceXDeviceConditionsTd._PD_CODE, (lstDeviceSelected.Items[cont].Value).DBToDecimal());

                if (Convert.ToDecimal(hidRowEditId.Value.ToString()) > 0)
                    vFieldsChildAux.Add(TableDefinitions.PosDeviceXDeviceConditionsTd._DC_ID, Convert.ToDecimal(hidRowEditId.Value.ToString()));

                vFieldsChildList.Add(vFieldsChildAux);
            }


            if (((hidRowEditId.Value).DBToDecimal()) > 0)
            {
                vIsUpdate = true;
                vFields.Add(TableDefinitions.DeviceConditionsTd._DC_ID, (hidRowEditId.Value).DBToDecimal());


                vFieldFilter.Add(TableDefinitions.PosDeviceXDeviceConditionsTd._DC_ID, (hidRowEditId.Value).DBToDecimal());

                vOpResult = DeviceConditions.Update(LocalInstance.ConnectionInfo, vFields, vFieldsChildList);
            }
            else
            {
                // Insert receives no device links; they can be added afterwards in edit mode, once
                // the new id is known.
                vOpResult = DeviceConditions.Insert(LocalInstance.ConnectionInfo, vFields);

            }



            if (vOpResult.IsValid) //TRANSACAO Realizada com sucesso
            {


                if (!vIsUpdate)
                {
                    MasterPage.JavaScriptAlert(vOpResult.GetOperationMessages(), MasterPages.BaseMaster.JavaScriptAlertType.Information);

                    // The new id comes from the first child operation result. It is stored in both
                    // gRowEditId and the hidden field before PrepareToUpdate, which needs both,
                    // and that call turns the page into edit mode with the picker shown.
                    gRowEditId = CYREVIA.Mercury.DataObjects.Extensions.DBToDecimal(vOpResult.ChildOperationResults[0].ReturnObject);
                    hidRowEditId.Value = gRowEditId.ToString().Trim();

                    PrepareToUpdate();
                }
                else
                {
                    // A successful update leaves the form and returns to the list page.
                    Response.Redirect("Pos_DeviceConditions_List.aspx");

                }

            }
            else //Erro na transacao
            {
                MasterPage.JavaScriptAlert(vOpResult.GetErrorMessages(), MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Holds the id of the record being edited only within the request that set it, since a new
        /// page object handles each request; postback code reads hidRowEditId instead.
        /// </summary>
        private decimal gRowEditId;

        protected void btnInsertSelected_Click(object sender, EventArgs e)
        {
            Interface_InsertSelectedDevices();
        }

        /// <summary>
        /// Halves the bin only when the text converts to zero or more. Convert.ToInt32 rounds a
        /// fraction to the nearest integer, with halves going to even, so 3.5 becomes 4 and then 2.
        /// </summary>
        protected void imgbtnBinDown_Click(object sender, EventArgs e)
        {
            int vBin = 0;
            if (CYREVIA.Mercury.DataObjects.Extensions.DBToDecimal(txtBin.Text.Trim()) >= 0)
            {
                vBin = Convert.ToInt32(CYREVIA.Mercury.DataObjects.Extensions.DBToDecimal(txtBin.Text.Trim()));
                txtBin.Text = DownBin(vBin).ToString();
            }
        }

        protected void imgbtnBinUp_Click(object sender, EventArgs e)
        {
            int vBin = 0;
            // An empty box counts as 0, so the first press gives 1.
            if (string.IsNullOrEmpty(txtBin.Text))
                txtBin.Text = "0";

            vBin = Convert.ToInt32(CYREVIA.Mercury.DataObjects.Extensions.DBToDecimal(txtBin.Text.Trim()));
            txtBin.Text = UpBin(vBin).ToString();
        }

        /// <summary>
        /// Steps through powers of two: 0 to 1, 1 to 2, then doubling, so 2 becomes 4 and 4 becomes
        /// 8. A value that is not a power of two also just doubles, as 3 becomes 6.
        /// </summary>
        private int UpBin(int pValue)
        {
            switch (pValue)
            {
                case 0:
                    {
                        return 1;
                    }
                case 1:
                    {
                        return 2;
                    }
                default:
                    {
                        return pValue * 2;
                    }
            }
        }

        /// <summary>
        /// Reverses UpBin with integer division: 8 to 4, 2 to 1, 1 to 0, and 0 stays 0. An odd
        /// value rounds down, so 5 becomes 2, and the cases for 2 and 1 give the same results as
        /// the default branch.
        /// </summary>
        private int DownBin(int pValue)
        {
            switch (pValue)
            {
                case 2:
                    {
                        return 1;
                    }
                case 1:
                    {
                        return 0;
                    }
                default:
                    {
                        return pValue / 2;
                    }
            }
        }

        #region Interface_InsertSelectedDevices
        /// <summary>
        /// Moves highlighted devices that have a non-empty value and are not already chosen. The
        /// same ListItem objects are added to lstDeviceSelected, and ReloadListBoxs then rebuilds
        /// lstDevices without them.
        /// </summary>
        private void Interface_InsertSelectedDevices()
        {
            foreach (ListItem li in this.lstDevices.Items)
            {
                if ((li.Selected) && (!string.IsNullOrEmpty(li.Value)) && (!this.lstDeviceSelected.Items.Contains(li)))
                {
                    this.lstDeviceSelected.Items.Add(li);
                }
            }

            ReloadListBoxs();
        }

        #endregion

        protected void btnInsertAll_Click(object sender, EventArgs e)
        {
            Interface_InsertAllDevices();
        }

        #region Interface_InsertAllDevices
        private void Interface_InsertAllDevices()
        {
            // Devices already selected are kept, and none is put in twice.
            foreach (ListItem li in this.lstDevices.Items)
            {
                if (!this.lstDeviceSelected.Items.Contains(li))
                    this.lstDeviceSelected.Items.Add(li);
            }

            ReloadListBoxs();
        }
        #endregion

        protected void btnRemoveAll_Click(object sender, EventArgs e)
        {
            Interface_RemoveAllDevices();
        }

        #region Interface_RemoveAllDevices
        private void Interface_RemoveAllDevices()
        {
            // Emptying the chosen list means ReloadListBoxs brings every device back into
            // lstDevices.
            lstDeviceSelected.Items.Clear();
            ReloadListBoxs();
        }

        #endregion

        #region ReloadListBoxs
        /// <summary>
        /// Reloads all devices from the database on each call and then removes the ones already
        /// chosen, so the two lists never show the same device.
        /// </summary>
        private void ReloadListBoxs()
        {
            lstDevices.Items.Clear();
            LoadListDevices();

            //Remove devies selected in ListBox devices (to don't select it twice)
            foreach (ListItem li in this.lstDeviceSelected.Items)
            {
                if (this.lstDevices.Items.Contains(li))
                {
                    this.lstDevices.Items.Remove(li);
                }
            }
        }
        #endregion

        protected void btnRemoveSelectedResource1(object sender, EventArgs e)
        {
        }

        protected void btnRemoveSelected_Click(object sender, EventArgs e)
        {
            Interface_RemoveSelectedDevice();
        }

        #region Interface_RemoveSelectedDevice
        private void Interface_RemoveSelectedDevice()
        {
            // After a removal the index steps back, because the next item shifts into the freed
            // slot. With A and B both selected: at 0, A is removed, cont drops to -1 and returns
            // to 0, where B now sits and is removed too.
            for (int cont = 0; cont < this.lstDeviceSelected.Items.Count; cont++)
            {
                if (this.lstDeviceSelected.Items[cont].Selected)
                {
                    this.lstDeviceSelected.Items.Remove(this.lstDeviceSelected.Items[cont]);
                    cont--;
                }
            }


            ReloadListBoxs();
        }
        #endregion

        /// <summary>
        /// Saving reads the record id from hidRowEditId and the links from lstDeviceSelected as
        /// they stand after the move buttons.
        /// </summary>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            Interface_SaveRegister();
        }

        protected void btnBack_Click(object sender, EventArgs e)
        {
            GoBackPage();
        }
    }
}
