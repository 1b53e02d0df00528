/*
 * Provides the create-and-edit form for one device firmware version record. On first load, the
 * device type and active supplier lists are filled, and the RowEditId query string selects the
 * mode: with no id the form is cleared for a new record, and with an id the row is read and its
 * values shown. The id is kept in the hidRowEditId hidden field, so every postback restores it
 * into gRowEditId before permissions are checked. Saving sends the filled fields through
 * DeviceFirmwareVersion.Save and then either reloads the row or clears the form again.
 */
namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    using System;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Collections.Generic;
    using System.Data;

    using CYREVIA.Mercury.DataObjects;
    using CYREVIA.Mercury.DataObjects.TableDefinitions;
    using CYREVIA.Framework.DataBase;
    using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
    using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;
    using WebAdminExternalInterfaces = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;

    public partial class DeviceFirmwareVersionForm : BaseSeltefenPage
    {
        #region Variables

        /// <summary>
        /// Zero means insert mode and a positive value is the id of the row being edited. The page
        /// object does not keep this between requests, so it is set from the query string on first
        /// load and from hidRowEditId on each postback.
        /// </summary>
        private decimal gRowEditId;

        #endregion
        #region Properties

        /// <summary>
        /// Typed shortcut to the request's profile; it hides the base class's Profile member with
        /// new.
        /// </summary>
        protected new global::System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        protected global::System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return this.Context.ApplicationInstance;
            }
        }
        #endregion
        #region Methods
        #region Common

        /// <summary>
        /// gRowEditId must already be set for this request, so the save button follows the edit
        /// right for an existing row and the insert right for a new one.
        /// </summary>
        private void ApplyPermissions()
        {
            if (gRowEditId > 0)
                btnSave.Enabled = Permissions.CanEdit((int)MenuValue.DeviceFirmwareVersion);
            else
                btnSave.Enabled = Permissions.CanInsert((int)MenuValue.DeviceFirmwareVersion);
        }

        /// <summary>
        /// Clearing the items first and keeping AppendDataBoundItems on means DataBind adds the
        /// device types after exactly one empty-valued placeholder, even if the list is refilled.
        /// On failure, the error goes to a browser alert and the list is left as it was.
        /// </summary>
        private void LoadComboDeviceTypes()
        {
            try
            {
                OperationResult result = new OperationResult();
                result = DeviceTypes.LoadCombo(LocalInstance.ConnectionInfo);

                if (result.IsValid)
                {
                    ddlDVT_ID.Items.Clear();
                    ddlDVT_ID.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), string.Empty));
                    ddlDVT_ID.AppendDataBoundItems = true;
                    ddlDVT_ID.DataTextField = TableDefinitions.DeviceTypesTd._DVT_DESC.Name;
                    ddlDVT_ID.DataValueField = TableDefinitions.DeviceTypesTd._DVT_ID.Name;
                    ddlDVT_ID.DataSource = (DataTable)result.ReturnObject;
                    ddlDVT_ID.DataBind();
                }
                else
                {
                    this.MasterPage.JavaScriptAlert(result.GetErrorMessages());
                }
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message);
            }
        }

        /// <summary>
        /// Only suppliers whose status is RegStatus.Active are requested, so a record stored with
        /// an inactive supplier code may have no matching item when it is edited.
        /// </summary>
        private void LoadComboDeviceSupplier()
        {
            try
            {
                OperationResult result = new OperationResult();
                DataFieldCollection collection = new DataFieldCollection();
                collection.Add(TableDefinitions.DeviceSupplierTd._DSU_STATUS, RegStatus.Active);
                result = WebAdminExternalInterfaces.DeviceSupplier.List(LocalInstance.ConnectionInfo, collection);

                if (result.IsValid)
                {
                    ddlDSU_CODE.Items.Clear();
                    ddlDSU_CODE.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), string.Empty));
                    ddlDSU_CODE.AppendDataBoundItems = true;
                    ddlDSU_CODE.DataTextField = TableDefinitions.DeviceSupplierTd._DSU_NAME.Name;
                    ddlDSU_CODE.DataValueField = TableDefinitions.DeviceSupplierTd._DSU_CODE.Name;
                    ddlDSU_CODE.DataSource = (DataTable)result.ReturnObject;
                    ddlDSU_CODE.DataBind();
                }
                else
                {
                    this.MasterPage.JavaScriptAlert(result.GetErrorMessages());
                }
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message);
            }
        }

        /// <summary>
        /// Item values "A" and "I" match the STATUS_A and STATUS_I resource keys that the list page
        /// builds as "STATUS_" plus the stored status. This is filled only in PrepareToUpdate,
        /// because the status choice is shown only for an existing row.
        /// </summary>
        private void LoadComboStatus()
        {
            ddlDFV_STATUS.Items.Clear();
            ddlDFV_STATUS.Items.Add(new ListItem(GetLocalResourceObject("STATUS_A").ToString(), "A"));
            ddlDFV_STATUS.Items.Add(new ListItem(GetLocalResourceObject("STATUS_I").ToString(), "I"));
        }



        #endregion
        #region Interface

        /// <summary>
        /// The lists are filled before LoadEditMode so that PrepareToUpdate can select the stored
        /// device type and supplier among their items.
        /// </summary>
        private void Interface_LoadPage()
        {
            try
            {
                HasMaskedInput = true;
                HasCalendar = true;

                LoadHeader();
                if (!this.Page.IsPostBack)
                {
                    LoadComboDeviceTypes();
                    LoadComboDeviceSupplier();
                    LoadEditMode();
                }
                else
                {
                    // A postback has no query string to read, so the id comes back from the hidden
                    // field. For example, "42" becomes 42 and keeps the form in edit mode.
                    gRowEditId = hidRowEditId.Value.DBToDecimal();
                }
                ApplyPermissions();
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message);
            }
        }

        /// <summary>
        /// A missing or empty RowEditId writes "0" to the hidden field. Any other value is passed
        /// through DBToDecimal, and both the field and the hidden control get the result.
        /// </summary>
        private void LoadEditMode()
        {
            bool EditMode;
            if (Request.QueryString["RowEditId"] == null || string.IsNullOrEmpty(Request.QueryString["RowEditId"].ToString()))
            {
                EditMode = false;
                hidRowEditId.Value = (0).ToString();
            }
            else
            {
                EditMode = true;
                gRowEditId = Request.QueryString["RowEditId"].ToString().DBToDecimal();
                hidRowEditId.Value = gRowEditId.ToString();
            }

            if (EditMode)
                PrepareToUpdate();
            else
                PrepareToInsert();
        }

        /// <summary>
        /// Selecting the empty value picks the placeholder item. Hiding the status block makes the
        /// save store the record as Active.
        /// </summary>
        private void PrepareToInsert()
        {
            btnSave.Text = GetLocalResourceObject("btnSave.Insert.Text").ToString();
            ddlDVT_ID.SelectedValue = string.Empty;
            ddlDSU_CODE.SelectedValue = string.Empty;
            txtDFV_VERSION.Text = string.Empty;
            txtDFV_DATESTART.Text = string.Empty;
            txtDFV_DATEEND.Text = string.Empty;
            divDFV_STATUS.Visible = false;

            ddlDVT_ID.Focus();
        }

        /// <summary>
        /// The row is read again by gRowEditId. An invalid result shows its errors, and a valid
        /// result with no row shows an information alert; in both cases the controls keep whatever
        /// they held.
        /// </summary>
        private void PrepareToUpdate()
        {
            btnSave.Text = GetLocalResourceObject("btnSave.Update.Text").ToString();
            OperationResult result = WebAdminExternalInterfaces.DeviceFirmwareVersion.GetRow(LocalInstance.ConnectionInfo, gRowEditId);

            if (result.IsValid)
            {
                DataRow dr = (DataRow)result.ReturnObject;
                if (dr != null)
                {
                    LoadComboStatus();
                    ddlDVT_ID.SelectedValue = dr[TableDefinitions.DeviceFirmwareVersionTd._DVT_ID.Name].ToString();
                    ddlDSU_CODE.SelectedValue = dr[TableDefinitions.DeviceFirmwareVersionTd._DSU_CODE.Name].ToString();
                    txtDFV_VERSION.Text = dr[TableDefinitions.DeviceFirmwareVersionTd._DFV_VERSION.Name].ToString();
                    // The dates are shown as the text DataRow gives for each column, not in the
                    // DateOutPut format that the list uses.
                    txtDFV_DATESTART.Text = dr[TableDefinitions.DeviceFirmwareVersionTd._DFV_DATESTART.Name].ToString();
                    txtDFV_DATEEND.Text = dr[TableDefinitions.DeviceFirmwareVersionTd._DFV_DATEEND.Name].ToString();
                    ddlDFV_STATUS.SelectedValue =  dr[TableDefinitions.DeviceFirmwareVersionTd._DFV_STATUS.Name].ToString();
                    divDFV_STATUS.Visible = true;
                    ddlDVT_ID.Focus();
                }
                else
                {
                    this.MasterPage.JavaScriptAlert(GetLocalResourceObject("REGISTER_NON_EXISTS").ToString(), MasterPages.BaseMaster.JavaScriptAlertType.Information);
                }
            }
            else
            {
                this.MasterPage.JavaScriptAlert(result.GetErrorMessages());
            }

        }

        /// <summary>
        /// When the save button is disabled, the method returns before anything is collected, so a
        /// click without the right permission stores nothing.
        /// </summary>
        private void Interface_SaveRegister()
        {
            OperationResult result;
            bool Inserted = false;
            DataFieldCollection collection = new DataFieldCollection();

            if (!btnSave.Enabled)
                return;

            // Empty inputs and the placeholder choice are left out of the collection, so Save gets
            // only the fields the user filled in.
            if (!string.IsNullOrEmpty(ddlDVT_ID.SelectedValue))
                collection.Add(TableDefinitions.DeviceFirmwareVersionTd._DVT_ID, ddlDVT_ID.SelectedValue);
            if (!string.IsNullOrEmpty(ddlDSU_CODE.SelectedValue))
                collection.Add(TableDefinitions.DeviceFirmwareVersionTd._DSU_CODE, ddlDSU_CODE.SelectedValue);
            if (!string.IsNullOrEmpty(txtDFV_VERSION.Text))
                collection.Add(TableDefinitions.DeviceFirmwareVersionTd._DFV_VERSION, txtDFV_VERSION.Text);
            if (!string.IsNullOrEmpty(txtDFV_DATESTART.Text))
                collection.Add(TableDefinitions.DeviceFirmwareVersionTd._DFV_DATESTART, txtDFV_DATESTART.Text);
            if (!string.IsNullOrEmpty(txtDFV_DATEEND.Text))
                collection.Add(TableDefinitions.DeviceFirmwareVersionTd._DFV_DATEEND, txtDFV_DATEEND.Text);
            // A hidden status block means insert mode, so new records are always sent as Active.
            // Otherwise the chosen "A" or "I" is sent.
            if (!divDFV_STATUS.Visible)
                collection.Add(TableDefinitions.DeviceFirmwareVersionTd._DFV_STATUS, RegStatus.Active);
            else
                collection.Add(TableDefinitions.DeviceFirmwareVersionTd._DFV_STATUS, ddlDFV_STATUS.SelectedValue);
            // The registration stamp is the server's local time and the session user's TruncName;
            // both are added on every save.
            collection.Add(TableDefinitions.DeviceFirmwareVersionTd._DFV_REGDATE, DateTime.Now);
            collection.Add(TableDefinitions.DeviceFirmwareVersionTd._DFV_REGUSER, SessionUser.TruncName);

            // DFV_ID is added only when the hidden field holds a positive id, and Inserted then
            // marks the existing-row path. For example, "42" sends DFV_ID 42.
            if (hidRowEditId.Value.DBToDecimal() > 0)
            {
                collection.Add(TableDefinitions.DeviceFirmwareVersionTd._DFV_ID, hidRowEditId.Value);
                Inserted = true;
            }

            result = WebAdminExternalInterfaces.DeviceFirmwareVersion.Save(LocalInstance.ConnectionInfo, collection);

            if (result.IsValid)
            {
                this.MasterPage.JavaScriptAlert(result.GetOperationMessages(), MasterPages.BaseMaster.JavaScriptAlertType.Information);
                // With Inserted set, the id is read back from the hidden field and the row is
                // reloaded to show what was stored. Otherwise the form is cleared for another new
                // record.
                if (Inserted)
                {
                    gRowEditId = hidRowEditId.Value.Trim().DBToDecimal();
                    PrepareToUpdate();
                }
                else
                    PrepareToInsert();
            }
            else
            {
                this.MasterPage.JavaScriptAlert(result.GetErrorMessages());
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

        /// <summary>
        /// Goes back to the list page by building the address from the master page's BaseURL.
        /// </summary>
        protected void btnBack_Click(object sender, EventArgs e)
        {
            string Url = this.MasterPage.BaseURL + "Seltefen/Admin/DeviceFirmwareVersion/DeviceFirmwareVersionList.aspx";
            Response.Redirect(Url);
        }


        #endregion
        #endregion

    }
}
