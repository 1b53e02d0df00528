/*
 * Lists POS devices in a filtered, paged grid and lets the user open a device for editing, delete
 * it, or start a new one. On the first request, Page_Load fills the filter drop-downs and loads
 * the grid at the paging control's current page; the filter button reloads from page 1. The paging
 * control calls back through PopulateSource to reload at its own current page. Issuer, SAM type
 * and SAM number form a cascade, each choice refilling the lists below it. In every drop-down the
 * value "-1" means no filter.
 */
using System;
using System.Configuration;
using System.Data;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Utility;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class Pos_Device_List : BaseSeltefenPage, IPaging
    {
        #region "Controls"

        protected Button btnInsertPosDevice;
        protected TextBox txtID;
        protected DropDownList ddlStatus;
        protected TextBox txtDescription;
        protected DropDownList ddlLocation;
        protected TextBox txtScmDeviceID;
        /// <summary>
        /// These three lists depend on each other: ddlIssuer_SelectedIndexChanged refills
        /// ddlSAMType and resets ddlSAMNumber, and ddlSAMType_SelectedIndexChanged refills
        /// ddlSAMNumber.
        /// </summary>
        protected DropDownList ddlIssuer;
        protected DropDownList ddlSAMType;
        protected DropDownList ddlSAMNumber;

        protected Button btnFilter;

        protected GridView grdPos_Device;

        /// <summary>
        /// Paging control whose atualpage supplies the page index whenever the grid is reloaded
        /// without an explicit page.
        /// </summary>
        protected uc_Paging Wuc_Paginacao1;
        protected HtmlGenericControl fdsFilterArea;

        #endregion

        #region Properties

        /// <summary>
        /// Hides the base Profile with a typed view; the cast throws InvalidCastException if the
        /// context profile is not a DefaultProfile.
        /// </summary>
        protected new DefaultProfile Profile
        {
            get { return (DefaultProfile)Context.Profile; }
        }

        protected HttpApplication ApplicationInstance
        {
            get { return Context.ApplicationInstance; }
        }

        #endregion

        #region "Standard Actions"

        #region "Local Methods"

        /// <summary>
        /// Status codes "A" and "I" are the same raw values that Status_Description later turns
        /// back into display text in the grid.
        /// </summary>
        private void LoadComboStatus()
        {
            ddlStatus.Items.Clear();
            ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("SelectStatusAll").ToString(), "-1"));
            ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("SelectStatusActive").ToString(), "A"));
            ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("SelectStatusInactive").ToString(), "I"));
        }
        #endregion

        #endregion

        #region "Actions"

        /// <summary>
        /// Reloads at the paging control's current page, so a refresh after a delete keeps the user
        /// on the page they were viewing.
        /// </summary>
        private void Interface_LoadPos_DeviceList()
        {
            Interface_LoadPos_DeviceList(Wuc_Paginacao1.atualpage);
        }

        /// <summary>
        /// Only controls holding a value are added to lFields, so clearing every filter sends an
        /// empty collection. Text boxes are tested on their trimmed text but the untrimmed text is
        /// added. For example, "  12 " passes the check and is sent as "  12 ".
        /// </summary>
        private void Interface_LoadPos_DeviceList(int pPage)
        {
            OperationResult lResult = new OperationResult();
            DataFieldCollection lFields = new DataFieldCollection();

            if (!String.IsNullOrEmpty(txtID.Text.Trim()))
            {
                lFields.Add(TableDefinitions.PosDeviceTd._PD_CODE, txtID.Text);
            }

            if (ddlStatus.SelectedValue != "-1")
            {
                lFields.Add(TableDefinitions.PosDeviceTd._PD_STATUS, ddlStatus.SelectedValue);
            }

            if (!String.IsNullOrEmpty(txtDescription.Text.Trim()))
            {
                lFields.Add(TableDefinitions.PosDeviceTd._PD_DESC, txtDescription.Text);
            }

            if (!String.IsNullOrEmpty(txtScmDeviceID.Text.Trim()))
            {
                lFields.Add(TableDefinitions.PosDeviceTd._SD_ID, txtScmDeviceID.Text);
            }

            if (ddlLocation.SelectedValue != "-1")
            {
                lFields.Add(TableDefinitions.PosDeviceTd._PL_CODE, ddlLocation.SelectedValue);
            }

            if (ddlIssuer.SelectedValue != "-1")
            {
                lFields.Add(TableDefinitions.PosDeviceTd._ISS_ID, ddlIssuer.SelectedValue);
            }

            if (ddlSAMType.SelectedValue != "-1")
            {
                lFields.Add(TableDefinitions.PosDeviceTd._STP_ID, ddlSAMType.SelectedValue);
            }

            if (ddlSAMNumber.SelectedValue != "-1")
            {
                lFields.Add(TableDefinitions.PosDeviceTd._SAM_SNR, ddlSAMNumber.SelectedValue);
            }

            // The page size comes from settings as text and is converted on each call. pPage is
            // the page index held by the paging control, or 1 for a new filter.
            lResult = PosDevice.List(LocalInstance.ConnectionInfo, lFields, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));

            // On success, ReturnObject is cast to Data: its table feeds the grid and its paging
            // info updates the paging control. On failure the grid is not rebound, and only the
            // error messages are shown.
            if (lResult.IsValid)
            {
                Data lData = (Data)lResult.ReturnObject;

                grdPos_Device.DataSource = lData.dataTable;
                grdPos_Device.DataBind();
                Wuc_Paginacao1.Paging(lData.paging);
            }
            else
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(lResult.GetErrorMessages(), false);
            }
        }

        /// <summary>
        /// Depends on the grid layout: cell 4 must hold the raw status code. Any value other than
        /// "A" or "I" is left unchanged.
        /// </summary>
        private void Status_Description(GridViewRow lRow)
        {
            if (lRow.Cells[4].Text == "A")
            {
                lRow.Cells[4].Text = GetLocalResourceObject("SelectStatusActive").ToString();
            }
            else if (lRow.Cells[4].Text == "I")
            {
                lRow.Cells[4].Text = GetLocalResourceObject("SelectStatusInactive").ToString();
            }
        }

        /// <summary>
        /// HasGrid is set before base.LoadHeader runs. The drop-downs are rebuilt only on the first
        /// request. On postbacks they are left as they are, so the user's filter choices are not
        /// reset. Any exception is shown as a script alert instead of escaping the page.
        /// </summary>
        private void Interface_LoadPage()
        {
            try
            {
                // Set Master Configuration
                HasGrid = true;

                base.LoadHeader();

                if (!Page.IsPostBack)
                {
                    LoadComboStatus();
                    LoadComboLocations();
                    LoadComboIssuers();
                    LoadComboSamTypes();
                    LoadComboSamNumber();
                    //Populate Grid
                    Interface_LoadPos_DeviceList();
                }
            }
            catch (Exception lEx)
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(lEx.Message, false);
            }
        }

        #endregion

        #region "Control Actions"

        /// <summary>
        /// AppendDataBoundItems must be set before DataBind. Without it, binding would discard the
        /// "-1" placeholder added just before.
        /// </summary>
        private void LoadComboLocations()
        {
            ddlLocation.Items.Clear();
            ddlLocation.AppendDataBoundItems = true;
            ddlLocation.DataValueField = TableDefinitions.PosLocationsTd._PL_CODE.Name;
            ddlLocation.DataTextField = TableDefinitions.PosLocationsTd._PL_SHORTDESC.Name;
            ddlLocation.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
            ddlLocation.DataSource = (DataTable)PosLocations.ActiveList(LocalInstance.ConnectionInfo).ReturnObject;
            ddlLocation.DataBind();
        }

        private void LoadComboIssuers()
        {
            ddlIssuer.Items.Clear();
            ddlIssuer.AppendDataBoundItems = true;
            ddlIssuer.DataValueField = TableDefinitions.IssuerTd._ISS_ID.Name;
            // The issuer ID is used as both the displayed text and the value.
            ddlIssuer.DataTextField = TableDefinitions.IssuerTd._ISS_ID.Name;
            ddlIssuer.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
            ddlIssuer.DataSource = (DataTable)CYREVIA.Mercury.DataObjects.DataObjects.Issuers.ActiveList(LocalInstance.ConnectionInfo).ReturnObject;
            ddlIssuer.DataBind();
        }

        /// <summary>
        /// SAM number and SAM type start with only the placeholder; the cascade handlers fill them
        /// once an issuer or type is chosen.
        /// </summary>
        private void LoadComboSamNumber()
        {
            ddlSAMNumber.Items.Clear();
            ddlSAMNumber.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
            ddlSAMNumber.SelectedValue = "-1";
        }

        private void LoadComboSamTypes()
        {
            ddlSAMType.Items.Clear();
            ddlSAMType.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
            ddlSAMType.SelectedValue = "-1";
        }

        #endregion

        #region "Events"

        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }

        /// <summary>
        /// Starts again at page 1, because the previous page index may lie beyond the pages of the
        /// new, narrower result.
        /// </summary>
        protected void btnFilter_Click(object sender, EventArgs e)
        {
            Interface_LoadPos_DeviceList(1);
        }

        protected void btnInsertPosDevice_Click(object sender, EventArgs e)
        {
            Response.Redirect("Pos_Device_Form.aspx");
        }

        /// <summary>
        /// For "Edit", CommandArgument is read as the index of a row in the current grid page. The
        /// record key comes from that row's hidRowId hidden field and is passed as RowEditId.
        /// </summary>
        protected void grdPos_Device_RowCommand1(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "Edit")
            {
                String sUrl;
                Int32 lIndex = Convert.ToInt32(e.CommandArgument);
                GridViewRow row = grdPos_Device.Rows[lIndex];
                HiddenField lRowId = (HiddenField)row.FindControl("hidRowId");

                //Build the Target URL of the page
                sUrl = ((BaseMaster)MasterPage).BaseURL + "Seltefen/" + "POSSys/" + "Pos_Device_Form.aspx?RowEditId=" + lRowId.Value;

                // Response.Redirect(string) ends the current response, so nothing after this runs
                // for the edit case.
                Response.Redirect(sUrl);
            }
            else if (e.CommandName == "DeleteRow")
            {
                decimal lPDCode;

                OperationResult lResult = new OperationResult();

                // For "DeleteRow", CommandArgument must parse as the decimal PD code. If it does
                // not, Delete is never called and the result instead carries a REGISTER_NON_EXISTS
                // exception.
                if (decimal.TryParse(e.CommandArgument.ToString(), out lPDCode))
                {
                    DataFieldCollection lFields = new DataFieldCollection();
                    lFields.Add(TableDefinitions.PosDeviceTd._PD_CODE, lPDCode);

                    lResult = PosDevice.Delete(LocalInstance.ConnectionInfo, lFields);
                }
                else
                {
                    lResult.OperationException = new SerializableException(new Exception("REGISTER_NON_EXISTS"));
                }

                // After a successful delete, the grid is reloaded at the current page before the
                // operation messages are shown.
                if (lResult.IsValid)
                {
                    //Populate Grid
                    Interface_LoadPos_DeviceList();

                    ((BaseMaster)MasterPage).JavaScriptAlert(lResult.GetOperationMessages(), true);
                }
                else
                {
                    ((BaseMaster)MasterPage).JavaScriptAlert(lResult.GetErrorMessages(), false);
                }
            }
        }
        /// <summary>
        /// Status text is translated only for data rows. Column 0 is hidden on every row type,
        /// header included, so the header and data columns stay aligned; a hidden cell is not
        /// rendered.
        /// </summary>
        protected void grdPos_Device_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                Status_Description(e.Row);
            }

            e.Row.Cells[0].Visible = false;
        }

        protected void btnBack_Click(object sender, EventArgs e)
        {
            //Redirect to Master Page
            GoBackPage();
        }

        /// <summary>
        /// Callback for the paging control. The paging argument is not read; the page is taken from
        /// Wuc_Paginacao1.atualpage.
        /// </summary>
        public void PopulateSource(Data.Paging paging)
        {
            Interface_LoadPos_DeviceList(Wuc_Paginacao1.atualpage);
        }

        /// <summary>
        /// A new issuer invalidates both lower lists. SAM types are reloaded for that issuer, and
        /// SAM number is reset because it depends on both issuer and type. Choosing "-1" resets
        /// both lists to the placeholder alone.
        /// </summary>
        protected void ddlIssuer_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ddlIssuer.SelectedValue != "-1")
            {
                ddlSAMType.Items.Clear();
                ddlSAMType.AppendDataBoundItems = true;
                ddlSAMType.DataValueField = TableDefinitions.SamTypesTd._STP_ID.Name;
                ddlSAMType.DataTextField = TableDefinitions.SamTypesTd._STP_DESC.Name;
                ddlSAMType.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));

                DataFieldCollection lFields = new DataFieldCollection();
                // The selected issuer string is converted with DBToDecimal and passed under the
                // SAM table's issuer column as the filter for ListByIssuer.
                lFields.Add(TableDefinitions.SamTd._ISS_ID, ddlIssuer.SelectedValue.DBToDecimal());
                ddlSAMType.DataSource = (DataTable)SamTypes.ListByIssuer(LocalInstance.ConnectionInfo, lFields).ReturnObject;
                ddlSAMType.DataBind();

                ddlSAMNumber.Items.Clear();
                ddlSAMNumber.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
                ddlSAMNumber.SelectedValue = "-1";
            }
            else
            {
                ddlSAMType.Items.Clear();
                ddlSAMType.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
                ddlSAMType.SelectedValue = "-1";

                ddlSAMNumber.Items.Clear();
                ddlSAMNumber.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
                ddlSAMNumber.SelectedValue = "-1";
            }
        }

        /// <summary>
        /// SAM numbers are filtered by both the issuer and the SAM type, so the issuer selection
        /// must still be in place. Choosing "-1" here resets only the SAM number list.
        /// </summary>
        protected void ddlSAMType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ddlSAMType.SelectedValue != "-1")
            {
                ddlSAMNumber.Items.Clear();
                ddlSAMNumber.AppendDataBoundItems = true;
                ddlSAMNumber.DataValueField = TableDefinitions.SamTd._SAM_SNR.Name;
                ddlSAMNumber.DataTextField = TableDefinitions.SamTd._SAM_SNR.Name;
                ddlSAMNumber.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));

                DataFieldCollection lFields = new DataFieldCollection();
                lFields.Add(TableDefinitions.SamTd._ISS_ID, ddlIssuer.SelectedValue.DBToDecimal());
                lFields.Add(TableDefinitions.SamTd._STP_ID, ddlSAMType.SelectedValue.DBToDecimal());
                ddlSAMNumber.DataSource = (DataTable)Sam.ActiveList(LocalInstance.ConnectionInfo, lFields).ReturnObject;
                ddlSAMNumber.DataBind();
            }
            else
            {
                ddlSAMNumber.Items.Clear();
                ddlSAMNumber.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
                ddlSAMNumber.SelectedValue = "-1";
            }
        }

        #endregion
    }
}
