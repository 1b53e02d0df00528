/*
 * Lists device firmware version records in a paged grid, filtered by device type, supplier,
 * version text and dates. The filter lists are filled once on first load; after that, the grid is
 * refreshed by the filter button or by the paging control's PopulateSource callback, and both go
 * through Interface_LoadList. While each row is bound, the edit permission read in
 * ApplyPermissions decides whether its edit button works. The Edit command reads the row's id from
 * the grid's PK cell and opens the form page with it as RowEditId.
 */
namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    using System;
    using System.Web.UI;

    using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
    using System.Web.UI.WebControls;
    using CYREVIA.Framework.DataBase;
    using CYREVIA.Mercury.DataObjects;
    using CYREVIA.Mercury.DataObjects.TableDefinitions;
    using System.Data;
    using System.Collections.Generic;
    using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;
    using WebAdminExternalInterfaces = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;

    public partial class DeviceFirmwareVersionList : BaseSeltefenPage, IPaging
    {
        #region Variables

        /// <summary>
        /// This is set in ApplyPermissions on every request and read in RowDataBound for each row
        /// bound later in that request.
        /// </summary>
        private bool gCanEdit;

        #endregion
        #region Properties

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
        /// This runs before the IsPostBack check, because a grid reload during any postback needs
        /// gCanEdit already set.
        /// </summary>
        private void ApplyPermissions()
        {
            btnInsert.Enabled = Permissions.CanInsert((int)MenuValue.DeviceFirmwareVersion);
            gCanEdit = Permissions.CanEdit((int)MenuValue.DeviceFirmwareVersion);
        }

        #region Combos

        /// <summary>
        /// The placeholder has an empty value, and Interface_LoadList treats an empty value as no
        /// device type filter.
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
        /// Only active suppliers are offered as filter choices.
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

        #endregion

        #endregion
        #region Interface

        /// <summary>
        /// Reloads whatever page the paging control currently shows, which keeps the user's place.
        /// </summary>
        private void Interface_LoadList()
        {
            Interface_LoadList(Wuc_Paginacao1.atualpage);
        }

        /// <summary>
        /// The text boxes are tested after trimming, so whitespace-only input adds no filter, but a
        /// box that has text is sent untrimmed. The page size setting is converted with
        /// Convert.ToInt32 on each call.
        /// </summary>
        private void Interface_LoadList(int pPage)
        {
            OperationResult result;
            DataFieldCollection collection = new DataFieldCollection();

            try
            {
                if (!string.IsNullOrEmpty(ddlDVT_ID.SelectedValue))
                    collection.Add(TableDefinitions.DeviceFirmwareVersionTd._DVT_ID, ddlDVT_ID.SelectedValue);
                if (!string.IsNullOrEmpty(ddlDSU_CODE.SelectedValue))
                    collection.Add(TableDefinitions.DeviceFirmwareVersionTd._DSU_CODE, ddlDSU_CODE.SelectedValue);
                if (!string.IsNullOrEmpty(txtDFV_VERSION.Text.Trim()))
                    collection.Add(TableDefinitions.DeviceFirmwareVersionTd._DFV_VERSION, txtDFV_VERSION.Text);
                if (!string.IsNullOrEmpty(txtDFV_DATESTART.Text.Trim()))
                    collection.Add(TableDefinitions.DeviceFirmwareVersionTd._DFV_DATESTART, txtDFV_DATESTART.Text);
                if (!string.IsNullOrEmpty(txtDFV_DATEEND.Text.Trim()))
                    collection.Add(TableDefinitions.DeviceFirmwareVersionTd._DFV_DATEEND, txtDFV_DATEEND.Text);

                result = WebAdminExternalInterfaces.DeviceFirmwareVersion.List(LocalInstance.ConnectionInfo, collection, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));

                if (result.IsValid)
                {
                    // The result carries both the rows and the paging details. The paging control
                    // is updated from those details and hidden when the page has no rows.
                    Data data = (Data)result.ReturnObject;
                    grdDeviceFirmwareVersion.DataSource = data.dataTable;
                    grdDeviceFirmwareVersion.DataBind();
                    Wuc_Paginacao1.Paging(data.paging);
                    Wuc_Paginacao1.Visible = (data.dataTable.Rows.Count > 0);
                }
                else
                    this.MasterPage.JavaScriptAlert(result.GetErrorMessages());
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message);
            }
        }

        /// <summary>
        /// Postbacks skip the list load here and refresh it only through the filter or paging
        /// handlers.
        /// </summary>
        private void Interface_LoadPage()
        {
            try
            {
                HasGrid = true;
                HasMaskedInput = true;
                HasCalendar = true;

                LoadHeader();
                ApplyPermissions();
                if (!this.Page.IsPostBack)
                {
                    LoadComboDeviceTypes();
                    LoadComboDeviceSupplier();
                    Interface_LoadList();
                }
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message);
            }
        }

        #endregion
        #endregion

        #region Events

        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }

        protected void btnFilter_Click(object sender, EventArgs e)
        {
            // A new filter starts again from the first page of results.
            Interface_LoadList(1);
        }

        /// <summary>
        /// Opening the form without RowEditId puts it in insert mode.
        /// </summary>
        protected void btnInsert_Click(object sender, EventArgs e)
        {
            Response.Redirect("DeviceFirmwareVersionForm.aspx");
        }

        /// <summary>
        /// CommandArgument is taken as the grid row index, and the PK cell holds the DFV_ID written
        /// in RowDataBound. For example, row 3 with PK "42" redirects to
        /// DeviceFirmwareVersionForm.aspx?RowEditId=42.
        /// </summary>
        protected void grdDeviceFirmwareVersion_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "Edit")
            {
                string Url = this.MasterPage.BaseURL;
                Url += "Seltefen/Admin/DeviceFirmwareVersion/DeviceFirmwareVersionForm.aspx?RowEditId=";
                Url += grdDeviceFirmwareVersion.Rows[Convert.ToInt16(e.CommandArgument)].Cells[(int)GridUseControls.PK].Text;
                Response.Redirect(Url);
            }
        }

        /// <summary>
        /// Header and footer rows are skipped, because only data rows have a DataRowView to read.
        /// </summary>
        protected void grdDeviceFirmwareVersion_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                DataRowView dr = (DataRowView)e.Row.DataItem;
                e.Row.Cells[(int)GridUseControls.PK].Text = dr[TableDefinitions.DeviceFirmwareVersionTd._DFV_ID.Name].ToString();
                e.Row.Cells[(int)GridUseControls.Date1].Text = Convert.ToDateTime(dr[TableDefinitions.DeviceFirmwareVersionTd._DFV_DATESTART.Name]).ToString(LocalInstance.ValidatedSettings.DateOutPut);
                // A null end date gives an empty string from ToString, so that cell is left as
                // bound rather than passed to Convert.ToDateTime.
                if (!string.IsNullOrEmpty(dr[TableDefinitions.DeviceFirmwareVersionTd._DFV_DATEEND.Name].ToString()))
                    e.Row.Cells[(int)GridUseControls.Date2].Text = Convert.ToDateTime(dr[TableDefinitions.DeviceFirmwareVersionTd._DFV_DATEEND.Name]).ToString(LocalInstance.ValidatedSettings.DateOutPut);
                // The stored status picks the resource, so "A" reads STATUS_A; the form uses the
                // same keys for its status choice.
                e.Row.Cells[(int)GridUseControls.SituationDesc].Text = GetLocalResourceObject("STATUS_" + dr[TableDefinitions.DeviceFirmwareVersionTd._DFV_STATUS.Name].ToString()).ToString();
                e.Row.Cells[(int)GridUseControls.RegDate].Text = Convert.ToDateTime(dr[TableDefinitions.DeviceFirmwareVersionTd._DFV_REGDATE.Name]).ToString(LocalInstance.ValidatedSettings.DateOutPut);

                ImageButton btnEdit = (ImageButton)e.Row.FindControl("btnEdit");
                if (btnEdit != null)
                {
                    // Without edit permission, the button gets the disabled image and stops
                    // raising commands.
                    if (!gCanEdit)
                    {
                        btnEdit.ImageUrl = "~/Images/relat_b_disabled.gif";
                        btnEdit.Enabled = false;
                    }
                }
            }
        }

        protected void btnBack_Click(object sender, EventArgs e)
        {
            GoBackPage();
        }

        #region IPaging

        /// <summary>
        /// This is called by the paging control. The paging argument is not used; the current page
        /// comes from Wuc_Paginacao1.atualpage, and the same filters are reapplied.
        /// </summary>
        public void PopulateSource(Data.Paging paging)
        {
            Interface_LoadList(Wuc_Paginacao1.atualpage);
        }

        #endregion

        #endregion
    }
}
