/*
 * Serves a Web Forms page that creates or edits a POS device together with its SCM device row and,
 * once the device exists, manages tabs of linked receipts, payment modes, conditions, transport
 * providers, parameters and lines. The first request fills the combos, reads RowEditId from the
 * query string and prepares insert or update mode; update mode loads both rows, fills the form and
 * loads each tab's grid. A new page instance serves every request, so gRowEditId is rebuilt from
 * txtID, hidRowEditId or a just-saved key before each grid reload. Data calls return an
 * OperationResult whose IsValid selects between operation messages and error messages.
 */
using System;
using System.Configuration;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.Utility;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class Pos_Device_Form : BaseSeltefenPage
    {
        #region Objects Variables

        /// <summary>
        /// PD_CODE of the device being edited. As a plain field it is zero at the start of every
        /// request, so handlers set it from the query string, txtID or a just-saved key before
        /// calling a list loader. Those loaders add their device filter only when it is above zero;
        /// the transport provider tab uses it only as that on/off switch.
        /// </summary>
        private decimal gRowEditId;
        /// <summary>
        /// PR_CODE of the receipt link chosen in the receipt grid. The Edit row command sets it,
        /// and DeviceXReceipt_PrepareToUpdate reads it in the same request; HiddenField1 carries
        /// the same value into later postbacks.
        /// </summary>
        private decimal gRowEditReceitp;
        /// <summary>
        /// SDP_CODE of the parameter row chosen in the parameters grid, kept as text. HiddenField2
        /// holds a copy so that a later save postback knows it is an update.
        /// </summary>
        private string gRowEditParameter;

        #endregion

        #region Main SubRoutines

        /// <summary>
        /// Runs on every request. It sets the base-page flags for calendar and masked input, builds
        /// the header and registers the page scripts. Only the first request fills combos and
        /// panels and chooses insert or update mode, because on postbacks the controls keep their
        /// own state. Exceptions raised inside the try block end as a browser alert with their
        /// message and do not produce an error page.
        /// </summary>
        private void Interface_LoadPage()
        {
            HasCalendar = true;
            HasMaskedInput = true;
            LoadHeader();
            
            try
            {
                MasterPage.AddJavaScript("Pages/Admin/UsageBillList.js");
                MasterPage.AddJavaScript("Pages/POSSys/PosDeviceForm.js");
                MasterPage.AddJavaScript("Pages/SearchPopUp.js");
                // Clears the _TABLESECTION session entry on every load, so no value from an
                // earlier visit carries over into this one.
                Session.Remove("_TABLESECTION");
                if (!Page.IsPostBack)
                {
                    // Order matters here. LoadPageCombos runs while txtID is still empty, so its
                    // call to DevXLinePopulate_ddlLines finds no device and leaves the line combo
                    // alone. LoadEditMode then fills txtID in update mode, and the
                    // DevXLinePopulate_ddlLines call after it is the one that loads the device's
                    // lines.
                    LoadPageCombos();
                    LoadPagePanels();
                    LoadEditMode();
                    DevXLinePopulate_ddlLines();
                }
                // The concatenation yields SetPageSettings('#'). It is registered on every
                // request, postbacks included, together with the datepicker setup, so the
                // client-side widgets are set up again after each round trip.
                MasterPage.AddJavaScriptBodyOnLoad("SetPageSettings('#" + "" + "');");
                MasterPage.AddJavaScriptBodyOnLoad("SetDatepickers();");
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message);
            }
        }

        /// <summary>
        /// Sets the starting panel layout. The receipt tab shows its list and hides its edit form,
        /// and the parameter tab shows its grid and hides its insert form; the handlers further
        /// down swap each pair.
        /// </summary>
        private void LoadPagePanels()
        {
            pnlDeviceXReceipt_List.Visible          = true;
            pnlReceiptXDevice_Form.Visible          = false;
            pnlDeviceXParameters_Ins.Visible        = false;
            pnlDeviceXParameters_Forms.Visible      = true;
        }

        /// <summary>
        /// Fills the main-form combos plus the condition and line combos. Each loader clears its
        /// combo first, so calling this more than once, as PrepareToInsert does, rebuilds the lists
        /// and does not duplicate them.
        /// </summary>
        private void LoadPageCombos()
        {
            LoadComboStatus();
            LoadComboLocations();
            LoadComboDeviceTypes();
            LoadComboScmDevicesTypes();
            LoadComboIssuers();
            LoadComboSamTypes();
            // SAM type and SAM number start with only their placeholder. They are filled by the
            // change handlers, in a chain where the issuer picks the SAM types and the SAM type
            // then picks the SAM numbers.
            LoadComboSamNumber();
            LoadComboOperationTypes();            
            DeviceXConditions_LoadComboCondition();
            DevXLinePopulate_ddlLines();
        }

        /// <summary>
        /// Binds active device types (status filter KeyTypes.A) under a "-1" placeholder.
        /// AppendDataBoundItems keeps the placeholder that is added before DataBind, and
        /// Items.Clear at the start stops a repeated call from stacking a second copy of every row.
        /// </summary>
        private void LoadComboDeviceTypes()
        {
            DataFieldCollection fields = new DataFieldCollection();
            ddlDeviceType.Items.Clear();
            ddlDeviceType.AppendDataBoundItems = true;
            ddlDeviceType.DataValueField = TableDefinitions.PosDeviceTypesTd._PDT_ID.Name;
            ddlDeviceType.DataTextField = TableDefinitions.PosDeviceTypesTd._PDT_DESC.Name;
            fields.Add(TableDefinitions.PosDeviceTypesTd._PDT_STATUS, KeyTypes.A);
            ddlDeviceType.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
            ddlDeviceType.DataSource = PosDeviceTypes.List(LocalInstance.ConnectionInfo, fields).ReturnObject;
            ddlDeviceType.DataBind();
        }

        /// <summary>
        /// Follows the same pattern as the device type combo, for SCM device types filtered on
        /// active status. The SDT_ID bound here is what the save sends to the SCM device row.
        /// </summary>
        private void LoadComboScmDevicesTypes()
        {
            DataFieldCollection fields = new DataFieldCollection();
            ddlSCMDeviceType.Items.Clear();
            ddlSCMDeviceType.AppendDataBoundItems = true;
            ddlSCMDeviceType.DataValueField = TableDefinitions.ScmDeviceTypesTd._SDT_ID.Name;
            ddlSCMDeviceType.DataTextField = TableDefinitions.ScmDeviceTypesTd._SDT_DESC.Name;
            fields.Add(TableDefinitions.ScmDeviceTypesTd._SDT_STATUS, KeyTypes.A);
            ddlSCMDeviceType.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
            ddlSCMDeviceType.DataSource = ScmDeviceTypes.List(LocalInstance.ConnectionInfo, fields).ReturnObject;
            ddlSCMDeviceType.DataBind();
        }

        /// <summary>
        /// Only active locations are listed, so PrepareToUpdate can select a stored PL_CODE only if
        /// it is among them.
        /// </summary>
        private void LoadComboLocations()
        {
            ddlLocation.Items.Clear();
            ddlLocation.AppendDataBoundItems = true;
            ddlLocation.DataValueField = TableDefinitions.PosLocationsTd._PL_CODE.Name;
            ddlLocation.DataTextField = TableDefinitions.PosLocationsTd._PL_SHORTDESC.Name;
            ddlLocation.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
            ddlLocation.DataSource = PosLocations.ActiveList(LocalInstance.ConnectionInfo).ReturnObject;
            ddlLocation.DataBind();
        }

        /// <summary>
        /// The issuer combo shows ISS_ID as both value and text. ddlIssuer_SelectedIndexChanged
        /// reloads the SAM types for whichever issuer is selected.
        /// </summary>
        private void LoadComboIssuers()
        {
            ddlIssuer.Items.Clear();
            ddlIssuer.AppendDataBoundItems = true;
            ddlIssuer.DataValueField = TableDefinitions.IssuerTd._ISS_ID.Name;
            ddlIssuer.DataTextField = TableDefinitions.IssuerTd._ISS_ID.Name;
            ddlIssuer.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
            ddlIssuer.DataSource = DataObjects.DataObjects.Issuers.ActiveList(LocalInstance.ConnectionInfo).ReturnObject;
            ddlIssuer.DataBind();
        }

        /// <summary>
        /// Adds only the placeholder. Real SAM numbers depend on both the issuer and the SAM type,
        /// and ddlSAMType_SelectedIndexChanged loads them.
        /// </summary>
        private void LoadComboSamNumber()
        {
            ddlSAMNumber.Items.Clear();
            ddlSAMNumber.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
            ddlSAMNumber.SelectedValue = "-1";
        }

        /// <summary>
        /// Fixed operation-type list with the values 0 to 4. Save stores the selected value in
        /// SD_OPERATIONTYPE through DBToDecimal, and PrepareToUpdate selects the stored value by
        /// its text, so the two sides must use the same numbers.
        /// </summary>
        private void LoadComboOperationTypes()
        {
            ddlOperationType.Items.Clear();
            ddlOperationType.Items.Add(new ListItem(GetLocalResourceObject("OperationTypeAwaysAllow").ToString(), "0"));
            ddlOperationType.Items.Add(new ListItem(GetLocalResourceObject("OperationTypeWithinInterval").ToString(), "1"));
            ddlOperationType.Items.Add(new ListItem(GetLocalResourceObject("OperationTypeOutInterval").ToString(), "2"));
            ddlOperationType.Items.Add(new ListItem(GetLocalResourceObject("OperationTypeGreaterStartTime").ToString(), "3"));
            ddlOperationType.Items.Add(new ListItem(GetLocalResourceObject("OperationTypeSmallEndTime").ToString(), "4"));
        }

        /// <summary>
        /// Status offers only A and I, with no placeholder; the first item, A, is selected by
        /// default.
        /// </summary>
        private void LoadComboStatus()
        {
            ddlStatus.Items.Clear();
            ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("SelectStatusActive").ToString(), "A"));
            ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("SelectStatusInactive").ToString(), "I"));
        }

        /// <summary>
        /// SAM types start with just the placeholder; ddlIssuer_SelectedIndexChanged replaces it
        /// with the issuer's SAM types.
        /// </summary>
        private void LoadComboSamTypes()
        {
            ddlSAMType.Items.Clear();
            ddlSAMType.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
            ddlSAMType.SelectedValue = "-1";
        }

        /// <summary>
        /// Chooses the mode from the RowEditId query-string value. If it is absent or empty the
        /// page is in insert mode and 0 goes into hidRowEditId; otherwise the converted value goes
        /// into both gRowEditId and hidRowEditId. Interface_SaveRegister later reads hidRowEditId
        /// to choose between Update and Insert, because gRowEditId does not survive the postback.
        /// </summary>
        private void LoadEditMode()
        {
            bool lEditMode;

            if (Request.QueryString["RowEditId"] == null || string.IsNullOrEmpty(Request.QueryString["RowEditId"].ToString()))
            {
                lEditMode = false;
                hidRowEditId.Value = (0).ToString();
            }
            else
            {
                lEditMode = true;
                gRowEditId = Request.QueryString["RowEditId"].DBToDecimal().Value;
                hidRowEditId.Value = gRowEditId.ToString();
            }

            if (lEditMode)
                PrepareToUpdate();
            else
                PrepareToInsert();
        }

        /// <summary>
        /// Resets the form for a new device. The SCM device id box is read-only and is filled only
        /// when an existing device is loaded. Status is forced to A and locked, and the tab panel
        /// stays hidden because every tab works from the device code in txtID.
        /// </summary>
        private void PrepareToInsert()
        {
            btnSave.Text                        = GetLocalResourceObject("btnSave.Insert.Text").ToString();
            txtID.Text                          = string.Empty;
            txtDescription.Text                 = string.Empty;
            txtScmDeviceID.Text                 = string.Empty;
            txtScmDeviceID.Enabled              = false;            
            txtStartTime.Text                   = string.Empty;
            txtEndTime.Text                     = String.Empty;
            LoadPageCombos();
            ddlStatus.ClearSelection();
            ddlStatus.Enabled                   = true;
            ddlStatus.SelectedValue             = "A";
            ddlStatus.Enabled                   = false;

            // Zero in hidRowEditId sends the next save down the insert branch of
            // Interface_SaveRegister.
            hidRowEditId.Value = "0";

            //Tabs
            pnlTabs.Visible                     = false;
        }

        /// <summary>
        /// Loads the device whose PD_CODE equals gRowEditId, then the SCM device whose SD_ID that
        /// device row references, and fills the form from both rows. The tab grids are loaded and
        /// pnlTabs shown only when both lookups return a row. A missing device gives a
        /// REGISTER_NON_EXISTS alert, and a failed device query alerts the query's error messages.
        /// </summary>
        private void PrepareToUpdate()
        {
            btnSave.Text = GetLocalResourceObject("btnSave.Update.Text").ToString();

            DataTable dt;
            DataTable dt_Scm;
            OperationResult result;
            DataFieldCollection fields = new DataFieldCollection();

            fields.Add(TableDefinitions.PosDeviceTd._PD_CODE, gRowEditId);
            result = PosDevice.List(LocalInstance.ConnectionInfo, fields);

            if (result.IsValid)
            {
                dt = (DataTable)result.ReturnObject;

                if (dt.Rows.Count > 0)
                {
                    DataFieldCollection fields_1 = new DataFieldCollection();
                    // The SD_ID read from the device row is the link to its SCM device record,
                    // which is fetched by a second List call.
                    fields_1.Add(TableDefinitions.ScmDevicesTd._SD_ID, dt.Rows[0][TableDefinitions.PosDeviceTd._SD_ID.Name].DBToDecimal());
                    result = ScmDevices.List(LocalInstance.ConnectionInfo, fields_1);

                    if (result.IsValid)
                    {
                        dt_Scm = (DataTable)result.ReturnObject;

                        if (dt_Scm.Rows.Count > 0)
                        {

                            txtID.Text                          = dt.Rows[0][TableDefinitions.PosDeviceTd._PD_CODE.Name].ToString();
                            txtDescription.Text                 = dt.Rows[0][TableDefinitions.PosDeviceTd._PD_DESC.Name].ToString();
                            txtScmDeviceID.Text                 = dt.Rows[0][TableDefinitions.PosDeviceTd._SD_ID.Name].ToString();
                            ddlStatus.SelectedValue             = dt.Rows[0][TableDefinitions.PosDeviceTd._PD_STATUS.Name].ToString();
                            ddlLocation.SelectedValue           = dt.Rows[0][TableDefinitions.PosDeviceTd._PL_CODE.Name].ToString();
                            ddlDeviceType.SelectedValue         = dt.Rows[0][TableDefinitions.PosDeviceTd._PDT_ID.Name].ToString();

                            // Setting SelectedValue in code raises no SelectedIndexChanged event,
                            // so the handlers are called by hand. The order is required: the
                            // issuer handler fills the SAM types, and only then can the stored SAM
                            // type be selected. Its handler then fills the SAM numbers for that
                            // issuer and type, and only then can SAM_SNR be selected, since a
                            // DropDownList can select only a value already in its items.
                            ddlIssuer.SelectedValue             = dt.Rows[0][TableDefinitions.PosDeviceTd._ISS_ID.Name].ToString();
                            EventArgs lE = new EventArgs();
                            ddlIssuer_SelectedIndexChanged(ddlIssuer, lE);

                            ddlSAMType.SelectedValue            = dt.Rows[0][TableDefinitions.PosDeviceTd._STP_ID.Name].ToString();
                            ddlSAMType_SelectedIndexChanged(ddlSAMType, lE);

                            ddlSAMNumber.SelectedValue          = dt.Rows[0][TableDefinitions.PosDeviceTd._SAM_SNR.Name].ToString();

                            ddlSCMDeviceType.SelectedValue      = dt_Scm.Rows[0][TableDefinitions.ScmDevicesTd._SDT_ID.Name].ToString();
                            // A DBNull start time leaves the box empty. Otherwise only the time of
                            // day is shown, through ToShortTimeString in the server culture. Where
                            // that format writes midnight as 0:00, the next line rewrites it as
                            // 00:00; for example 1900-01-01 00:00:00 first gives 0:00 and then
                            // becomes 00:00. The end time below is handled the same way.
                            txtStartTime.Text                   = dt_Scm.Rows[0][TableDefinitions.ScmDevicesTd._SD_STARTTIME.Name] == DBNull.Value ? string.Empty : ((DateTime)dt_Scm.Rows[0][TableDefinitions.ScmDevicesTd._SD_STARTTIME.Name].DBToDateTime()).ToShortTimeString();
                            if (txtStartTime.Text == "0:00")
                                 txtStartTime.Text = "00:00";
                            txtEndTime.Text                     = dt_Scm.Rows[0][TableDefinitions.ScmDevicesTd._SD_ENDTIME.Name] == DBNull.Value ? string.Empty : ((DateTime)dt_Scm.Rows[0][TableDefinitions.ScmDevicesTd._SD_ENDTIME.Name].DBToDateTime()).ToShortTimeString();
                            if (txtEndTime.Text == "0:00")
                                txtEndTime.Text = "00:00";

                            // SD_OPERATIONTYPE is selected by its string form, so that text must
                            // match one of the values LoadComboOperationTypes offers.
                            ddlOperationType.SelectedValue      = dt_Scm.Rows[0][TableDefinitions.ScmDevicesTd._SD_OPERATIONTYPE.Name].ToString();

                            // With the form filled, each tab grid is reloaded for this device.
                            // These loaders read gRowEditId, txtID or txtScmDeviceID, all set
                            // above, so they must run after the fields are filled.
                            DeviceXPaymentModes_Interface_LoadPos_DeviceXPaymentModesList();

                            DeviceXReceipt_Interface_LoadPos_DeviceXReceiptList(Wuc_Paginacao.atualpage);

                            DeviceXConditions_Interface_LoadPos_DeviceXDeviceConditionsList();

                            DeviceXTranspProvider_Interface_LoadPos_TransportProviderList();

                            DeviceXParameters_Forms_Interface_LoadPos_DeviceParametersList();

                            DevXLinePopulate_grdLine(DevXLineWuc_Paginacao1.atualpage);

                            pnlTabs.Visible = true;
                        }
                        else
                        {
                            MasterPage.JavaScriptAlert(GetLocalResourceObject("REGISTER_NON_EXISTS").ToString(), MsgTypes.Alert);
                        }
                    }
                }
                else
                {
                    MasterPage.JavaScriptAlert(GetLocalResourceObject("REGISTER_NON_EXISTS").ToString(), MsgTypes.Alert);
                    return;
                }
            }
            else
            {
                MasterPage.JavaScriptAlert(result.GetErrorMessages());
            }
        }

        /// <summary>
        /// Builds two field sets, one for the POS device row and one for its SCM device row, and
        /// passes both to a single PosDevice.Update or PosDevice.Insert call. A hidRowEditId
        /// greater than zero means update; in that case the device key comes from hidRowEditId and
        /// SD_ID from txtScmDeviceID. A successful update redirects to the device list, and a
        /// successful insert reloads the page in update mode for the new key.
        /// </summary>
        private void  Interface_SaveRegister()
        {
            #region Objects
            OperationResult                 result;
            DataFieldCollection             fields;
            DataFieldCollection             fields_ScmDevice;
            bool                            lUpdate = false;

            #endregion

            fields = new DataFieldCollection();
            fields_ScmDevice        = new DataFieldCollection();
            fields.Add(TableDefinitions.PosDeviceTd._PD_DESC, txtDescription.Text);
            

            // Each combo's "-1" placeholder is saved as null, not as the text -1. The same rule
            // repeats for location, device type, issuer, SAM type and SAM number.
            if (ddlStatus.SelectedValue.ToString() != "-1")
                fields.Add(TableDefinitions.PosDeviceTd._PD_STATUS, ddlStatus.SelectedValue.ToString());
            else
                fields.Add(TableDefinitions.PosDeviceTd._PD_STATUS, null);

            if (ddlLocation.SelectedValue.ToString() != "-1")
                fields.Add(TableDefinitions.PosDeviceTd._PL_CODE, ddlLocation.SelectedValue.ToString());
            else
                fields.Add(TableDefinitions.PosDeviceTd._PL_CODE, null);

            if (ddlDeviceType.SelectedValue.ToString() != "-1")
                fields.Add(TableDefinitions.PosDeviceTd._PDT_ID, ddlDeviceType.SelectedValue.ToString());
            else
                fields.Add(TableDefinitions.PosDeviceTd._PDT_ID, null);

            if (ddlIssuer.SelectedValue.ToString() != "-1")
                fields.Add(TableDefinitions.PosDeviceTd._ISS_ID, ddlIssuer.SelectedValue.ToString());
            else
                fields.Add(TableDefinitions.PosDeviceTd._ISS_ID, null);

            if (ddlSAMType.SelectedValue.ToString() != "-1")
                fields.Add(TableDefinitions.PosDeviceTd._STP_ID, ddlSAMType.SelectedValue.ToString());
            else
                fields.Add(TableDefinitions.PosDeviceTd._STP_ID, null);

            if (ddlSAMNumber.SelectedValue.ToString() != "-1")
                fields.Add(TableDefinitions.PosDeviceTd._SAM_SNR, ddlSAMNumber.SelectedValue.ToString());
            else
                fields.Add(TableDefinitions.PosDeviceTd._SAM_SNR, null);
            
            // Registration date and user are written on both insert and update, so they reflect
            // the latest save. PK_CODE is always written as 1.
            fields.Add(TableDefinitions.PosDeviceTd._PD_REGDATE, DateTime.Now);
            fields.Add(TableDefinitions.PosDeviceTd._PD_REGUSER, SessionUser.TruncName);

            fields.Add(TableDefinitions.PosDeviceTd._PK_CODE, 1);

            if (hidRowEditId.Value.DBToDecimal() > 0)
            {
                fields.Add(TableDefinitions.PosDeviceTd._PD_CODE, hidRowEditId.Value.DBToDecimal());
                fields.Add(TableDefinitions.PosDeviceTd._SD_ID, txtScmDeviceID.Text.Trim().DBToDecimal());
                fields_ScmDevice.Add(TableDefinitions.ScmDevicesTd._SD_ID, txtScmDeviceID.Text.Trim().DBToDecimal());
                fields_ScmDevice.Add(TableDefinitions.ScmDevicesTd._SDT_ID, ddlSCMDeviceType.SelectedValue.ToString());

                // Times are stored as DateTime values on the fixed date 1 January 1900, so only
                // the time of day carries meaning. The end time gets :59 seconds and the start
                // time :00, so the end covers its whole last minute; for example, start 08:00 and
                // end 17:30 become 08:00:00 and 17:30:59. In update mode an empty box stores null.
                if (!string.IsNullOrEmpty(txtEndTime.Text))
                    fields_ScmDevice.Add(TableDefinitions.ScmDevicesTd._SD_ENDTIME, Convert.ToDateTime("1/1/1900 " + txtEndTime.Text + ":59"));
                else
                    fields_ScmDevice.Add(TableDefinitions.ScmDevicesTd._SD_ENDTIME, null);

                if (!string.IsNullOrEmpty(txtStartTime.Text))
                    fields_ScmDevice.Add(TableDefinitions.ScmDevicesTd._SD_STARTTIME, Convert.ToDateTime("1/1/1900 " + txtStartTime.Text + ":00"));
                else
                    fields_ScmDevice.Add(TableDefinitions.ScmDevicesTd._SD_STARTTIME, null);

                fields_ScmDevice.Add(TableDefinitions.ScmDevicesTd._SD_OPERATIONTYPE, ddlOperationType.SelectedValue.DBToDecimal());

                fields_ScmDevice.Add(TableDefinitions.ScmDevicesTd._SD_STATUS, ddlStatus.SelectedValue);
                fields_ScmDevice.Add(TableDefinitions.ScmDevicesTd._SD_DESC, txtDescription.Text.Trim());

                result = PosDevice.Update(LocalInstance.ConnectionInfo, fields, fields_ScmDevice);
                lUpdate = true;
            }
            else
            {
                // Insert differs from update. Empty times are stored as midnight 00:00:00 instead
                // of null, and the SCM device row also gets its own registration date and user. No
                // PD_CODE or SD_ID is sent; the new device code is read from the result below.
                fields_ScmDevice.Add(TableDefinitions.ScmDevicesTd._SDT_ID, ddlSCMDeviceType.SelectedValue.ToString());

                if (!string.IsNullOrEmpty(txtEndTime.Text.Trim()))
                    fields_ScmDevice.Add(TableDefinitions.ScmDevicesTd._SD_ENDTIME, Convert.ToDateTime("1/1/1900 " + txtEndTime.Text + ":59"));
                else
                    fields_ScmDevice.Add(TableDefinitions.ScmDevicesTd._SD_ENDTIME, Convert.ToDateTime("1/1/1900 00:00:00"));

                if (!string.IsNullOrEmpty(txtStartTime.Text.Trim()))
                    fields_ScmDevice.Add(TableDefinitions.ScmDevicesTd._SD_STARTTIME, Convert.ToDateTime("1/1/1900 " + txtStartTime.Text + ":00"));
                else
                    fields_ScmDevice.Add(TableDefinitions.ScmDevicesTd._SD_STARTTIME, Convert.ToDateTime("1/1/1900 00:00:00"));

                fields_ScmDevice.Add(TableDefinitions.ScmDevicesTd._SD_OPERATIONTYPE, ddlOperationType.SelectedValue.DBToDecimal());
                fields_ScmDevice.Add(TableDefinitions.ScmDevicesTd._SD_REGDATE, DateTime.Now);
                fields_ScmDevice.Add(TableDefinitions.ScmDevicesTd._SD_REGUSER, SessionUser.TruncName);
                fields_ScmDevice.Add(TableDefinitions.ScmDevicesTd._SD_STATUS, ddlStatus.SelectedValue);
                fields_ScmDevice.Add(TableDefinitions.ScmDevicesTd._SD_DESC, txtDescription.Text.Trim());
                

                result = PosDevice.Insert(LocalInstance.ConnectionInfo, fields, fields_ScmDevice);
            }

            if (result.IsValid)
            {
                if (lUpdate)
                {
                    // After an update the user is sent to the list page, and no tab state is
                    // rebuilt.
                    Response.Redirect("Pos_Device_List.aspx");
                }
                else
                {
                    MasterPage.JavaScriptAlert(result.GetOperationMessages(), MsgTypes.Alert);
                    // The new PD_CODE is taken from the second child result of the insert (index
                    // 1). It is stored in gRowEditId and hidRowEditId, and PrepareToUpdate reloads
                    // the form, so the tabs appear and the next save updates instead of inserting
                    // again.
                    gRowEditId = result.ChildOperationResults[1].ReturnObject.DBToDecimal().Value;
                    hidRowEditId.Value = gRowEditId.ToString();
                    PrepareToUpdate();
                }
            }
            else
            {
                MasterPage.JavaScriptAlert(result.GetErrorMessages());
            }
        }
        #endregion

        /// <summary>
        /// Entry point for every request, postbacks included; all the loading is handed to
        /// Interface_LoadPage.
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
        /// Leaves through the base page's GoBackPage without saving anything.
        /// </summary>
        protected void btnBack_Click(object sender, EventArgs e)
        {
            GoBackPage();
        }

        #region TAB_DeviceXReceipt

        /// <summary>
        /// Switches the receipt tab from list to form, rebuilds the receipt and status combos and
        /// clears the form, then forces status A and locks it. DeviceXReceipt_PrepareToInsert
        /// leaves the status combo enabled, so the lock has to come after that call.
        /// </summary>
        protected void DeviceXReceipt_btnInsertReceipt_Click(object sender, EventArgs e)
        {
            pnlDeviceXReceipt_List.Visible                          = false;
            pnlReceiptXDevice_Form.Visible                          = true;
            DeviceXReceipt_LoadComboReceipt();
            DeviceXReceipt_LoadComboStatus();
            DeviceXReceipt_PrepareToInsert();

            DropDownList1.SelectedValue                             = "A";
            DropDownList1.Enabled                                   = false;
        }

        /// <summary>
        /// gRowEditId is lost between requests, so it is restored from txtID before the list reload
        /// filters by device.
        /// </summary>
        protected void DeviceXReceipt_btnFilter_Click(object sender, EventArgs e)
        {
            gRowEditId = txtID.Text.Trim().DBToDecimal().Value;
            DeviceXReceipt_Interface_LoadPos_DeviceXReceiptList(Wuc_Paginacao.atualpage);
        }

        /// <summary>
        /// Uses the same query-string test as LoadEditMode, but chooses between the receipt form's
        /// update and insert preparation. hidRowEditId gets the device key in both cases.
        /// </summary>
        private void DeviceXReceipt_LoadEditMode()
        {
            bool lEditMode;

            if (Request.QueryString["RowEditId"] == null || string.IsNullOrEmpty(Request.QueryString["RowEditId"].ToString()))
            {
                lEditMode = false;
                hidRowEditId.Value = (0).ToString();
            }
            else
            {
                lEditMode = true;

                gRowEditId = Request.QueryString["RowEditId"].DBToDecimal().Value;

                hidRowEditId.Value = gRowEditId.ToString();
            }

            if (lEditMode)
                DeviceXReceipt_PrepareToUpdate();
            else
                DeviceXReceipt_PrepareToInsert();
        }

        /// <summary>
        /// Fills the receipt combo with PR_CODE values and PR_DESC text from
        /// PosDeviceXReceipt.ReceiptList, under the "-1" placeholder that
        /// DeviceXReceipt_Interface_SaveRegister rejects.
        /// </summary>
        private void DeviceXReceipt_LoadComboReceipt()
        {
            ddlReceipt.Items.Clear();
            ddlReceipt.AppendDataBoundItems = true;
            ddlReceipt.DataValueField = TableDefinitions.PosReceiptTd._PR_CODE.Name;
            ddlReceipt.DataTextField = TableDefinitions.PosReceiptTd._PR_DESC.Name;
            ddlReceipt.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
            ddlReceipt.DataSource = PosDeviceXReceipt.ReceiptList(LocalInstance.ConnectionInfo).ReturnObject;
            ddlReceipt.DataBind();
        }

        /// <summary>
        /// Status combo for the receipt form. Unlike the main status combo it includes a "-1" All
        /// entry, which the save turns into a null status.
        /// </summary>
        private void DeviceXReceipt_LoadComboStatus()
        {
            DropDownList1.Items.Clear();
            DropDownList1.Items.Add(new ListItem(GetLocalResourceObject("SelectStatusAll").ToString(), "-1"));
            DropDownList1.Items.Add(new ListItem(GetLocalResourceObject("SelectStatusActive").ToString(), "A"));
            DropDownList1.Items.Add(new ListItem(GetLocalResourceObject("SelectStatusInactive").ToString(), "I"));
        }

        /// <summary>
        /// Saves one receipt link for the device in txtID. Dates go through
        /// Utility.Julian.ToJulianV2 and times through Utility.Julian.TimeToJulian, each weekday
        /// checkbox becomes 1 or 0, and PRT_CODE is always 1. A HiddenField1 value above zero means
        /// an existing link is being edited and Update runs; otherwise the link is inserted only
        /// when no matching row exists. With no receipt selected nothing is saved and
        /// NoSelectReceipt is shown.
        /// </summary>
        private void DeviceXReceipt_Interface_SaveRegister()
        {
            if ( ddlReceipt.SelectedValue != "-1")
            {
                OperationResult result = new OperationResult();
                DataFieldCollection fields;                
                bool lUpdate = false;
                bool lInsert = false;

                // Convert.ToDecimal throws FormatException on an empty or non-numeric txtID. The
                // tabs are shown only after PrepareToUpdate has filled it.
                decimal pD_CODE = Convert.ToDecimal(txtID.Text.Trim());

                fields = new DataFieldCollection();
                fields.Add(TableDefinitions.PosDeviceXReceiptTd._PD_CODE, pD_CODE);

                // Only the date part of txtBeginDate is kept before the Julian conversion, and an
                // empty box stores null. The hour boxes are parsed on the fixed date 1/1/1900, so
                // TimeToJulian sees only the time of day.
                if (!string.IsNullOrEmpty(txtBeginDate.Text))
                    fields.Add(TableDefinitions.PosDeviceXReceiptTd._PDR_STARTDATE, Utility.Julian.ToJulianV2(Convert.ToDateTime(txtBeginDate.Text).Date));
                else
                    fields.Add(TableDefinitions.PosDeviceXReceiptTd._PDR_STARTDATE, null);

                if (!string.IsNullOrEmpty(txtBeginHour.Text))
                    fields.Add(TableDefinitions.PosDeviceXReceiptTd._PDR_STARTTIME, Utility.Julian.TimeToJulian(Convert.ToDateTime("1/1/1900 " + txtBeginHour.Text)));
                else
                    fields.Add(TableDefinitions.PosDeviceXReceiptTd._PDR_STARTTIME, null);

                if (!string.IsNullOrEmpty(txtEndDate.Text))
                    fields.Add(TableDefinitions.PosDeviceXReceiptTd._PDR_ENDDATE, Utility.Julian.ToJulianV2(Convert.ToDateTime(txtEndDate.Text).Date));
                else
                    fields.Add(TableDefinitions.PosDeviceXReceiptTd._PDR_ENDDATE, null);

                if (!string.IsNullOrEmpty(txtEndHour.Text))
                    fields.Add(TableDefinitions.PosDeviceXReceiptTd._PDR_ENDTIME, Utility.Julian.TimeToJulian(Convert.ToDateTime("1/1/1900 " + txtEndHour.Text)));
                else
                    fields.Add(TableDefinitions.PosDeviceXReceiptTd._PDR_ENDTIME, null);
                    
                
                // Convert.ToDecimal on a bool yields 1 for checked and 0 for unchecked.
                // DeviceXReceipt_PrepareToUpdate turns these back with Convert.ToBoolean, where
                // any nonzero value is true.
                fields.Add(TableDefinitions.PosDeviceXReceiptTd._PDR_MONDAY,        Convert.ToDecimal(chkMonday.Checked));
                fields.Add(TableDefinitions.PosDeviceXReceiptTd._PDR_TUESDAY,       Convert.ToDecimal(chkTuesday.Checked));
                fields.Add(TableDefinitions.PosDeviceXReceiptTd._PDR_WEDNESDAY,     Convert.ToDecimal(chkWednesday.Checked));
                fields.Add(TableDefinitions.PosDeviceXReceiptTd._PDR_THURSDAY,      Convert.ToDecimal(chkThursday.Checked));
                fields.Add(TableDefinitions.PosDeviceXReceiptTd._PDR_FRIDAY,        Convert.ToDecimal(chkFriday.Checked));
                fields.Add(TableDefinitions.PosDeviceXReceiptTd._PDR_SATURDAY,      Convert.ToDecimal(chkSaturday.Checked));
                fields.Add(TableDefinitions.PosDeviceXReceiptTd._PDR_SUNDAY,        Convert.ToDecimal(chkSunday.Checked));
                fields.Add(TableDefinitions.PosDeviceXReceiptTd._PR_CODE,           ddlReceipt.SelectedValue);
                fields.Add(TableDefinitions.PosDeviceXReceiptTd._PRT_CODE,          1);

                if (DropDownList1.SelectedValue.ToString() != "-1")
                    fields.Add(TableDefinitions.PosDeviceXReceiptTd._PDR_STATUS, DropDownList1.SelectedValue.ToString());
                else
                    fields.Add(TableDefinitions.PosDeviceXReceiptTd._PDR_STATUS, null);

                // HiddenField1 holds the PR_CODE set by the grid's Edit command, and
                // DeviceXReceipt_PrepareToInsert resets it to 0, so it marks update mode across
                // postbacks. This path sets both lUpdate and lInsert.
                if (HiddenField1.Value.DBToDecimal() > 0)
                {
                    fields.Add(TableDefinitions.PosDeviceXReceiptTd._PDR_REGDATE, DateTime.Now);
                    fields.Add(TableDefinitions.PosDeviceXReceiptTd._PDR_REGUSER, SessionUser.TruncName);
                    result = PosDeviceXReceipt.Update(LocalInstance.ConnectionInfo, fields);
                    lUpdate = true;
                    lInsert = true;
                }
                else
                {
                    // Duplicate check: the field set built so far, still without registration date
                    // and user, is passed to List. If any row comes back the insert is skipped and
                    // AlreadyExists is shown; the registration fields are added only after the
                    // check.
                    DataTable dt = (DataTable)PosDeviceXReceipt.List(LocalInstance.ConnectionInfo, fields).ReturnObject;

                    if (dt.Rows.Count == 0)
                    {
                        fields.Add(TableDefinitions.PosDeviceXReceiptTd._PDR_REGDATE, DateTime.Now);
                        fields.Add(TableDefinitions.PosDeviceXReceiptTd._PDR_REGUSER, SessionUser.TruncName);
                        result = PosDeviceXReceipt.Insert(LocalInstance.ConnectionInfo, fields);
                        lInsert = true;
                    }
                    else
                    {
                        lInsert = false;
                    }
                        
                }

                // lInsert is true after an update and after a completed insert. In both cases the
                // device key is restored into gRowEditId and the receipt list is reloaded, which
                // also shows the list panel and hides the form.
                if (result.IsValid)
                {

                    if (lInsert == true)
                    {
                        if (lUpdate == true)
                        {
                            MasterPage.JavaScriptAlert(result.GetOperationMessages(), MsgTypes.Alert);
                            gRowEditId = pD_CODE;
                            DeviceXReceipt_Interface_LoadPos_DeviceXReceiptList(Wuc_Paginacao.atualpage);
                        }
                        else
                        {
                            MasterPage.JavaScriptAlert(result.GetOperationMessages(), MsgTypes.Alert);
                            gRowEditId = pD_CODE;
                            DeviceXReceipt_Interface_LoadPos_DeviceXReceiptList(Wuc_Paginacao.atualpage);
                        }
                    }
                    else
                    {
                        MasterPage.JavaScriptAlert(GetLocalResourceObject("AlreadyExists").ToString());
                    }
                }
                else
                {
                    MasterPage.JavaScriptAlert(result.GetErrorMessages());
                }
            }
            else
            {
                MasterPage.JavaScriptAlert(GetLocalResourceObject("NoSelectReceipt").ToString());
            }
        }

        /// <summary>
        /// Clears every receipt form control and sets HiddenField1 to 0, so the next save inserts.
        /// The status combo is left enabled with A selected; callers that want it locked disable it
        /// afterwards.
        /// </summary>
        private void DeviceXReceipt_PrepareToInsert()
        {
            btnSaveReceipt.Text         = GetLocalResourceObject("btnSave.Insert.Text").ToString();
            txtBeginDate.Text                       = string.Empty;
            txtBeginHour.Text                       = string.Empty;
            txtEndDate.Text                         = string.Empty;
            txtEndHour.Text                         = string.Empty;
            chkFriday.Checked                       = false;
            chkMonday.Checked                       = false;
            chkSaturday.Checked                     = false;
            chkSunday.Checked                       = false;
            chkThursday.Checked                     = false;
            chkTuesday.Checked                      = false;
            chkWednesday.Checked                    = false;
            DropDownList1.ClearSelection();
            DropDownList1.Enabled                   = true;
            ddlReceipt.ClearSelection();
            ddlReceipt.Enabled                      = true;

            DropDownList1.SelectedValue             = "A";
            DropDownList1.Enabled                   = true;

            HiddenField1.Value                      = "0";
        }

        /// <summary>
        /// Loads the link row for device gRowEditId and receipt gRowEditReceitp, rebuilds both
        /// combos and fills the form. The caller must set both keys in the same request, as the
        /// grid's Edit command does. Dates are read as UInt16 Julian numbers through Julian.ToDate
        /// and shown as short dates.
        /// </summary>
        private void DeviceXReceipt_PrepareToUpdate()
        {
            btnSaveReceipt.Text = GetLocalResourceObject("btnSave.Update.Text").ToString();

            decimal lPD_CODE = Convert.ToDecimal(gRowEditId);
            DataTable dt;
            OperationResult result;
            DataFieldCollection fields;

            fields = new DataFieldCollection();
            fields.Add(TableDefinitions.PosDeviceXReceiptTd._PD_CODE, lPD_CODE);
            fields.Add(TableDefinitions.PosDeviceXReceiptTd._PR_CODE, gRowEditReceitp);
            result = PosDeviceXReceipt.List(LocalInstance.ConnectionInfo, fields);

            if (result.IsValid)
            {
                dt = (DataTable)result.ReturnObject;

                if (dt.Rows.Count > 0)
                {

                    DeviceXReceipt_LoadComboReceipt();
                    DeviceXReceipt_LoadComboStatus();
                    txtBeginDate.Text       = dt.Rows[0][TableDefinitions.PosDeviceXReceiptTd._PDR_STARTDATE.Name] == DBNull.Value ? string.Empty : Julian.ToDate(Convert.ToUInt16(dt.Rows[0][TableDefinitions.PosDeviceXReceiptTd._PDR_STARTDATE.Name])).ToShortDateString();
                    // Times pass through Julian.JulianToTime and ToShortTimeString. PadLeft(5,
                    // '0') adds a leading zero to single-digit hours, so 9:05 becomes 09:05 while
                    // 14:30 stays as it is.
                    txtBeginHour.Text       = dt.Rows[0][TableDefinitions.PosDeviceXReceiptTd._PDR_STARTTIME.Name] == DBNull.Value ? string.Empty : Julian.JulianToTime((int)dt.Rows[0][TableDefinitions.PosDeviceXReceiptTd._PDR_STARTTIME.Name].DBToUInt16()).ToShortTimeString().PadLeft(5, '0');
                    txtEndDate.Text         = dt.Rows[0][TableDefinitions.PosDeviceXReceiptTd._PDR_ENDDATE.Name] == DBNull.Value ? string.Empty : Julian.ToDate(Convert.ToUInt16(dt.Rows[0][TableDefinitions.PosDeviceXReceiptTd._PDR_ENDDATE.Name])).ToShortDateString();
                    txtEndHour.Text         = dt.Rows[0][TableDefinitions.PosDeviceXReceiptTd._PDR_ENDTIME.Name] == DBNull.Value ? string.Empty : Julian.JulianToTime((int)dt.Rows[0][TableDefinitions.PosDeviceXReceiptTd._PDR_ENDTIME.Name].DBToUInt16()).ToShortTimeString().PadLeft(5, '0');

                    chkMonday.Checked       = Convert.ToBoolean(dt.Rows[0][TableDefinitions.PosDeviceXReceiptTd._PDR_MONDAY.Name].DBToDecimal());
                    chkTuesday.Checked      = Convert.ToBoolean(dt.Rows[0][TableDefinitions.PosDeviceXReceiptTd._PDR_TUESDAY.Name].DBToDecimal());
                    chkWednesday.Checked    = Convert.ToBoolean(dt.Rows[0][TableDefinitions.PosDeviceXReceiptTd._PDR_WEDNESDAY.Name].DBToDecimal());
                    chkThursday.Checked     = Convert.ToBoolean(dt.Rows[0][TableDefinitions.PosDeviceXReceiptTd._PDR_THURSDAY.Name].DBToDecimal());
                    chkFriday.Checked       = Convert.ToBoolean(dt.Rows[0][TableDefinitions.PosDeviceXReceiptTd._PDR_FRIDAY.Name].DBToDecimal());
                    chkSaturday.Checked     = Convert.ToBoolean(dt.Rows[0][TableDefinitions.PosDeviceXReceiptTd._PDR_SATURDAY.Name].DBToDecimal());
                    chkSunday.Checked       = Convert.ToBoolean(dt.Rows[0][TableDefinitions.PosDeviceXReceiptTd._PDR_SUNDAY.Name].DBToDecimal());

                    DropDownList1.SelectedValue     = dt.Rows[0][TableDefinitions.PosDeviceXReceiptTd._PDR_STATUS.Name].ToString();
                    ddlReceipt.SelectedValue        = dt.Rows[0][TableDefinitions.PosDeviceXReceiptTd._PR_CODE.Name].ToString();
                    DropDownList1.Enabled = true;
                }
                else
                {
                    MasterPage.JavaScriptAlert(GetLocalResourceObject("REGISTER_NON_EXISTS").ToString(), MsgTypes.Alert);
                    return;
                }
            }
            else
            {
                MasterPage.JavaScriptAlert(result.GetErrorMessages());
            }
        }

        /// <summary>
        /// Fills the receipt grid with one page of links. The PD_CODE filter is added only when
        /// gRowEditId is above zero. Page size comes from LocalInstance.ValidatedSettings.PageSize,
        /// and the pager control receives the paging data from the result. On success the tab
        /// switches back to list view.
        /// </summary>
        private void DeviceXReceipt_Interface_LoadPos_DeviceXReceiptList(int pPage)
        {
            OperationResult result = new OperationResult();
            DataFieldCollection fields = new DataFieldCollection();
            if (gRowEditId > 0)
                fields.Add(TableDefinitions.PosDeviceXReceiptTd._PD_CODE, gRowEditId);
            result = PosDeviceXReceipt.List(LocalInstance.ConnectionInfo, fields, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));

            if (result.IsValid)
            {
                var lData = (Data)result.ReturnObject;
                grdPos_DeviceXReceipt.DataSource = lData.dataTable;
                grdPos_DeviceXReceipt.DataBind();
                Wuc_Paginacao.Paging(lData.paging);
                pnlDeviceXReceipt_List.Visible = true;
                pnlReceiptXDevice_Form.Visible = false;
            }
            else
            {
                MasterPage.JavaScriptAlert(result.GetErrorMessages());
            }
        }

        /// <summary>
        /// For Edit, CommandArgument is the row's index within the current grid page. That row's
        /// hidRowId hidden field supplies the receipt code, kept in gRowEditReceitp for this
        /// request and in HiddenField1 for the save postback. gRowEditId is restored from txtID
        /// because DeviceXReceipt_PrepareToUpdate filters by both keys.
        /// </summary>
        protected void DeviceXReceipt_grdPos_DeviceXReceipt_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "Edit")
            {
                int index = Convert.ToInt32(e.CommandArgument);
                GridViewRow selectedRow = grdPos_DeviceXReceipt.Rows[index];
                gRowEditReceitp = ((HiddenField)selectedRow.FindControl("hidRowId")).Value.DBToDecimal().Value;
                HiddenField1.Value = gRowEditReceitp.ToString();
                gRowEditId = txtID.Text.Trim().DBToDecimal().Value;
                DeviceXReceipt_PrepareToUpdate();
                pnlReceiptXDevice_Form.Visible              = true;
                pnlDeviceXReceipt_List.Visible             = false;
            }
        }

        protected void DeviceXReceipt_grdPos_DeviceXReceipt_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Cells 3 and 4 hold Julian numbers for the start and end dates. The header texts
                // "Inicio" and "Fim" and the "&nbsp;" of an empty cell are skipped so only numbers
                // are converted.
                if (e.Row.Cells[3].Text != "Inicio" && e.Row.Cells[3].Text != "&nbsp;" )
                {
                    e.Row.Cells[3].Text = Julian.ToDate(Convert.ToUInt16(e.Row.Cells[3].Text)).ToShortDateString();
                }

                if (e.Row.Cells[4].Text != "Fim" && e.Row.Cells[4].Text != "&nbsp;")
                {
                    e.Row.Cells[4].Text = Julian.ToDate(Convert.ToUInt16(e.Row.Cells[4].Text)).ToShortDateString();
                }
            }

            // Runs for every row type, not only data rows, so the header cell of the first column
            // is hidden too and the columns stay aligned.
            e.Row.Cells[0].Visible = false;
        }

        protected void DeviceXReceipt_btnSave_Click(object sender, EventArgs e)
        {
            DeviceXReceipt_Interface_SaveRegister();
        }

        /// <summary>
        /// Leaves the form. It resets the form so HiddenField1 is 0 again, restores gRowEditId from
        /// txtID and reloads the list, which also swaps the panels back.
        /// </summary>
        protected void DeviceXReceipt_btnBack_Click(object sender, EventArgs e)
        {
            DeviceXReceipt_PrepareToInsert();
            gRowEditId = txtID.Text.Trim().DBToDecimal().Value;
            DeviceXReceipt_Interface_LoadPos_DeviceXReceiptList(Wuc_Paginacao.atualpage);
            pnlDeviceXReceipt_List.Visible      = true;
            pnlReceiptXDevice_Form.Visible      = false;
        }

        #endregion

        #region TAB PaymentMode
        /// <summary>
        /// Links the payment mode chosen in ddlPaymentMode to the device in txtID. The pair is
        /// first looked up with page 1 and size 10, and any returned row means the link already
        /// exists and AlreadyExists is shown. Registration date and user are added only after that
        /// check, so they take no part in the lookup.
        /// </summary>
        protected void DeviceXPaymentModes_btnInsert_Click(object sender, EventArgs e)
        {
            if (ddlPaymentMode.SelectedValue != "-1")
            {
                decimal pPPM_CODE;
                decimal pD_CODE = Convert.ToDecimal(txtID.Text.Trim());

                pPPM_CODE = Convert.ToDecimal(ddlPaymentMode.SelectedValue);

                bool lInsert = true;

                OperationResult result;
                DataFieldCollection fields = new DataFieldCollection();

                fields.Add(TableDefinitions.PosDeviceXPaymentModesTd._PD_CODE, pD_CODE);
                fields.Add(TableDefinitions.PosDeviceXPaymentModesTd._PPM_CODE, pPPM_CODE);

                Data Lista = (Data)PosDeviceXPaymentModes.List(LocalInstance.ConnectionInfo, fields, PageIndex: 1, PageSize: 10).ReturnObject;

                if (Lista.dataTable.Rows.Count > 0)
                {
                    lInsert = false;
                }
                if (lInsert)
                {
                    fields.Add(TableDefinitions.PosDeviceXPaymentModesTd._PDPM_REGDATE, DateTime.Now);
                    fields.Add(TableDefinitions.PosDeviceXPaymentModesTd._PDPM_REGUSER, SessionUser.TruncName);
                    result = PosDeviceXPaymentModes.Insert(LocalInstance.ConnectionInfo, fields);

                    if (result.IsValid)
                    {
                        MasterPage.JavaScriptAlert(result.GetOperationMessages(), MsgTypes.Alert);
                        // Restores the device key for the list reload that follows; the reload
                        // also rebuilds the payment-mode combo.
                        gRowEditId = pD_CODE;
                        DeviceXPaymentModes_Interface_LoadPos_DeviceXPaymentModesList();
                    }
                    else
                        MasterPage.JavaScriptAlert(result.GetErrorMessages());
                }
                else
                {
                    MasterPage.JavaScriptAlert(GetLocalResourceObject("AlreadyExists").ToString());
                }
            }
            else
            {
                MasterPage.JavaScriptAlert(GetLocalResourceObject("NoSelectPaymentMode").ToString());
            }
        }

        /// <summary>
        /// DeleteRow carries the payment mode code in CommandArgument. If that does not parse as a
        /// decimal, no delete call is made; the result instead gets an OperationException built
        /// from the text REGISTER_NON_EXISTS, and the error branch reports that result's error
        /// messages.
        /// </summary>
        protected void DeviceXPaymentModes_grdPos_DeviceXPaymentModes_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            #region DELETE Row
            if (e.CommandName == "DeleteRow")
            {
                decimal pPPM_CODE;
                decimal pD_CODE = Convert.ToDecimal(txtID.Text.Trim());
                OperationResult result = new OperationResult();

                if (decimal.TryParse(e.CommandArgument.ToString(), out pPPM_CODE))
                {
                    DataFieldCollection fields = new DataFieldCollection();
                    fields.Add(TableDefinitions.PosDeviceXPaymentModesTd._PD_CODE, pD_CODE); ;
                    fields.Add(TableDefinitions.PosDeviceXPaymentModesTd._PPM_CODE, pPPM_CODE);

                    result = PosDeviceXPaymentModes.Delete(LocalInstance.ConnectionInfo, fields);
                }
                else
                {
                    result.OperationException = new SerializableException(new Exception("REGISTER_NON_EXISTS"));
                }

                if (result.IsValid)
                {
                    gRowEditId = pD_CODE;
                    DeviceXPaymentModes_Interface_LoadPos_DeviceXPaymentModesList();
                    MasterPage.JavaScriptAlert(result.GetOperationMessages(), MsgTypes.Alert);
                }
                else
                {
                    MasterPage.JavaScriptAlert(result.GetErrorMessages());
                }
            }
            #endregion
        }

        protected void DeviceXPaymentModes_grdPos_DeviceXPaymentModes_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                //Delete
                ImageButton btn = (ImageButton)e.Row.FindControl("imbDelete");
                // The delete button asks for confirmation in the browser. When confirm returns
                // false the script returns false and the postback does not happen.
                btn.OnClientClick = "return confirm('" + GetLocalResourceObject("DeleteMessageConfirm").DBToString() + "');";
            }

            e.Row.Cells[0].Visible = false;
        }

        /// <summary>
        /// Loader for the payment tab on its own. It marks the page as having a grid, builds the
        /// header and, on the first request only, fills the combo and the list.
        /// </summary>
        private void DeviceXPaymentModes_Interface_LoadPage()
        {
            try
            {
                HasGrid = true;
                LoadHeader();
                if (!Page.IsPostBack)
                {
                    //ddlPaymentMode
                    DeviceXPaymentModes_LoadComboPaymentMode();
                    //Load List
                    DeviceXPaymentModes_Interface_LoadPos_DeviceXPaymentModesList();
                }
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message);
            }
        }

        /// <summary>
        /// Overload that reloads at the pager control's current page.
        /// </summary>
        private void DeviceXPaymentModes_Interface_LoadPos_DeviceXPaymentModesList()
        {
            DeviceXPaymentModes_Interface_LoadPos_DeviceXPaymentModesList(WUC_PAGINACAOPAYMENTS.atualpage);
        }

        /// <summary>
        /// Each load rebuilds the payment-mode combo first and then lists through
        /// ListJoinPaymentModes. It filters by device when gRowEditId is above zero, and by payment
        /// mode when the combo holds a value other than "-1".
        /// </summary>
        private void DeviceXPaymentModes_Interface_LoadPos_DeviceXPaymentModesList(int pPage)
        {
            DeviceXPaymentModes_LoadComboPaymentMode();
            OperationResult result = new OperationResult();

            DataFieldCollection fields = new DataFieldCollection();
            if (gRowEditId > 0)
                fields.Add(TableDefinitions.PosDeviceXPaymentModesTd._PD_CODE, gRowEditId);

            if (ddlPaymentMode.SelectedValue != "-1")
            {
                fields.Add(TableDefinitions.PosDeviceXPaymentModesTd._PPM_CODE, ddlPaymentMode.SelectedValue);
            }

            result = PosDeviceXPaymentModes.ListJoinPaymentModes(LocalInstance.ConnectionInfo, fields, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));

            if (result.IsValid)
            {
                var lData = (Data)result.ReturnObject;
                grdPos_DeviceXPaymentModes.DataSource = lData.dataTable;
                grdPos_DeviceXPaymentModes.DataBind();
                WUC_PAGINACAOPAYMENTS.Paging(lData.paging);
            }
            else
            {
                MasterPage.JavaScriptAlert(result.GetErrorMessages());
            }
        }
        /// <summary>
        /// Payment-mode combo: PPM_CODE values with PPM_SHORTDESC text, listed with an empty field
        /// collection under the "-1" placeholder that the insert handler rejects.
        /// </summary>
        private void DeviceXPaymentModes_LoadComboPaymentMode()
        {
            DataFieldCollection fields = new DataFieldCollection();
            ddlPaymentMode.Items.Clear();
            ddlPaymentMode.AppendDataBoundItems = true;
            ddlPaymentMode.DataValueField = TableDefinitions.PosPaymentModesTd._PPM_CODE.Name;
            ddlPaymentMode.DataTextField = TableDefinitions.PosPaymentModesTd._PPM_SHORTDESC.Name;
            ddlPaymentMode.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
            ddlPaymentMode.DataSource = PosPaymentModes.List(LocalInstance.ConnectionInfo, fields).ReturnObject;
            ddlPaymentMode.DataBind();
        }

        /// <summary>
        /// Has the signature of a paging callback, but the paging argument is not read; the list
        /// reloads at WUC_PAGINACAOPAYMENTS.atualpage.
        /// </summary>
        public void DeviceXPaymentModes_PopulateSource(Data.Paging paging)
        {
            DeviceXPaymentModes_Interface_LoadPos_DeviceXPaymentModesList(WUC_PAGINACAOPAYMENTS.atualpage);
        }

        /// <summary>
        /// Restores gRowEditId from txtID so the list is limited to this device.
        /// </summary>
        protected void DeviceXPaymentModes_btnFilter_Click(object sender, EventArgs e)
        {
            gRowEditId = txtID.Text.Trim().DBToDecimal().Value;
            DeviceXPaymentModes_Interface_LoadPos_DeviceXPaymentModesList();
        }


        protected void DeviceXPaymentModes_btnBack_Click(object sender, EventArgs e)
        {
            GoBackPage();
        }
        #endregion

        #region TAB DeviceXDeviceCondition
        /// <summary>
        /// Follows the same flow as the payment-mode delete, keyed by the device code from txtID
        /// and DC_ID from CommandArgument. An argument that does not parse becomes a
        /// REGISTER_NON_EXISTS error and no delete call is made.
        /// </summary>
        protected void DeviceXConditions_grdPos_DeviceXDeviceConditions_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            #region DELETE Row
            if (e.CommandName == "DeleteRow")
            {
                decimal pDC_ID;
                decimal pD_CODE;
                OperationResult result = new OperationResult();
                pD_CODE = Convert.ToDecimal(txtID.Text.Trim());

                if (decimal.TryParse(e.CommandArgument.ToString(), out pDC_ID))
                {
                    DataFieldCollection fields = new DataFieldCollection();
                    fields.Add(TableDefinitions.PosDeviceXDeviceConditionsTd._PD_CODE, pD_CODE); ;
                    fields.Add(TableDefinitions.PosDeviceXDeviceConditionsTd._DC_ID, pDC_ID);

                    result = PosDeviceXDeviceConditions.Delete(LocalInstance.ConnectionInfo, fields);
                }
                else
                {
                    result.OperationException = new SerializableException(new Exception("REGISTER_NON_EXISTS"));
                }

                if (result.IsValid)
                {
                    MasterPage.JavaScriptAlert(result.GetOperationMessages(), MsgTypes.Alert);
                    gRowEditId = pD_CODE;
                    DeviceXConditions_Interface_LoadPos_DeviceXDeviceConditionsList();
                }
                else
                {
                    MasterPage.JavaScriptAlert(result.GetErrorMessages());
                }
            }
            #endregion
        }

        protected void DeviceXConditions_grdPos_DeviceXDeviceConditions_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                //Delete
                ImageButton btn = (ImageButton)e.Row.FindControl("imbDelete");
                // Asks for browser confirmation before the delete postback; a false answer cancels
                // it.
                btn.OnClientClick = "return confirm('" + GetLocalResourceObject("DeleteMessageConfirm") + "');";
            }

            e.Row.Cells[0].Visible = false;
        }

        /// <summary>
        /// Loader for the condition tab on its own. It marks the page as having a grid, builds the
        /// header and fills the condition combo and list on the first request.
        /// </summary>
        private void DeviceXConditions_Interface_LoadPage()
        {
            try
            {
                HasGrid = true;
                LoadHeader();
                if (!Page.IsPostBack)
                {
                    DeviceXConditions_LoadComboCondition();
                    //Load List
                    DeviceXConditions_Interface_LoadPos_DeviceXDeviceConditionsList();
                }
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message);
            }
        }

        private void DeviceXConditions_Interface_LoadPos_DeviceXDeviceConditionsList()
        {
            DeviceXConditions_Interface_LoadPos_DeviceXDeviceConditionsList(Wuc_PaginacaoCondition.atualpage);
        }

        /// <summary>
        /// Lists condition links one page at a time, filtered by PD_CODE when gRowEditId is above
        /// zero, and hands the paging data to Wuc_PaginacaoCondition.
        /// </summary>
        private void DeviceXConditions_Interface_LoadPos_DeviceXDeviceConditionsList(int pPage)
        {
            OperationResult result = new OperationResult();
            DataFieldCollection fields = new DataFieldCollection();
            if (gRowEditId > 0)
                fields.Add(TableDefinitions.PosDeviceXDeviceConditionsTd._PD_CODE, gRowEditId);
            result = PosDeviceXDeviceConditions.List(LocalInstance.ConnectionInfo, fields, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));

            if (result.IsValid)
            {
                var lData = (Data)result.ReturnObject;
                grdPos_DeviceXDeviceConditions.DataSource = lData.dataTable;
                grdPos_DeviceXDeviceConditions.DataBind();
                Wuc_PaginacaoCondition.Paging(lData.paging);
            }
            else
            {
                MasterPage.JavaScriptAlert(result.GetErrorMessages());
            }
        }
        /// <summary>
        /// Conditions come from PosDeviceXDeviceConditions.ConditionList. The text column is the
        /// literal name DC_DESC, which must exist in the returned table or DataBind throws.
        /// </summary>
        private void DeviceXConditions_LoadComboCondition()
        {
            ddlCondition.Items.Clear();
            ddlCondition.AppendDataBoundItems = true;
            ddlCondition.DataValueField = TableDefinitions.PosDeviceXDeviceConditionsTd._DC_ID.Name;
            ddlCondition.DataTextField = "DC_DESC";
            ddlCondition.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
            ddlCondition.DataSource = PosDeviceXDeviceConditions.ConditionList(LocalInstance.ConnectionInfo).ReturnObject;
            ddlCondition.DataBind();
        }

        /// <summary>
        /// The paging argument is not read; the current page of Wuc_PaginacaoCondition is used.
        /// </summary>
        public void DeviceXConditions_PopulateSource(Data.Paging paging)
        {
            DeviceXConditions_Interface_LoadPos_DeviceXDeviceConditionsList(Wuc_PaginacaoCondition.atualpage);
        }

        /// <summary>
        /// Links the selected condition to the device in txtID after the same page-1, size-10
        /// duplicate lookup the payment tab uses. Both keys are parsed with Convert.ToDecimal,
        /// which throws FormatException on an empty or non-numeric value. No registration date or
        /// user is added for condition links.
        /// </summary>
        protected void DeviceXConditions_btnInsert_Click(object sender, EventArgs e)
        {
            decimal pDC_ID;
            decimal pD_CODE = Convert.ToDecimal(txtID.Text.Trim());

            pDC_ID = Convert.ToDecimal(ddlCondition.SelectedValue);

            bool lInsert = true;

            OperationResult result;
            DataFieldCollection fields = new DataFieldCollection();

            fields.Add(TableDefinitions.PosDeviceXDeviceConditionsTd._PD_CODE, pD_CODE);
            fields.Add(TableDefinitions.PosDeviceXDeviceConditionsTd._DC_ID, pDC_ID);

            Data Lista = (Data)PosDeviceXDeviceConditions.List(LocalInstance.ConnectionInfo, fields, PageIndex: 1, PageSize: 10).ReturnObject;

            if (Lista.dataTable.Rows.Count > 0)
            {
                lInsert = false;
            }
            if (lInsert)
            {
                result = PosDeviceXDeviceConditions.Insert(LocalInstance.ConnectionInfo, fields);

                if (result.IsValid)
                {
                    MasterPage.JavaScriptAlert(result.GetOperationMessages(), MsgTypes.Alert);
                    gRowEditId = pD_CODE;
                    DeviceXConditions_Interface_LoadPos_DeviceXDeviceConditionsList();
                }
                else
                    MasterPage.JavaScriptAlert(result.GetErrorMessages());
            }
            else
            {
                MasterPage.JavaScriptAlert(GetLocalResourceObject("AlreadyExists").ToString());
            }
        }
        protected void DeviceXConditions_btnFilter_Click(object sender, EventArgs e)
        {
            DeviceXConditions_Interface_LoadPos_DeviceXDeviceConditionsList();
        }


        protected void DeviceXConditions_btnBack_Click(object sender, EventArgs e)
        {
            GoBackPage();
        }
        #endregion

        #region TAB DeviceXTransportProvider
        /// <summary>
        /// Transport provider links belong to the SCM device, not the POS device. The key is SD_ID
        /// from txtScmDeviceID plus TP_ID from CommandArgument. After a delete succeeds, gRowEditId
        /// is set from txtID only so that the list loader, which tests it, applies its SD_ID
        /// filter.
        /// </summary>
        protected void DeviceXTranspProvider_grdTransportProvider_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            #region DELETE Row
            if (e.CommandName == "DeleteRow")
            {
                decimal pTP_ID;
                decimal pSD_CODE = Convert.ToDecimal(txtScmDeviceID.Text.Trim());
                OperationResult result = new OperationResult();

                if (decimal.TryParse(e.CommandArgument.ToString(), out pTP_ID))
                {
                    DataFieldCollection fields = new DataFieldCollection();
                    fields.Add(TableDefinitions.TransportProvidersXScmDevicesTd._TP_ID, pTP_ID); ;
                    fields.Add(TableDefinitions.TransportProvidersXScmDevicesTd._SD_ID, pSD_CODE);

                    result = TransportProvidersXScmDevices.Delete(LocalInstance.ConnectionInfo, fields);
                }
                else
                {
                    result.OperationException = new SerializableException(new Exception("REGISTER_NON_EXISTS"));
                }

                if (result.IsValid)
                {
                    gRowEditId = txtID.Text.Trim().DBToDecimal().Value;
                    DeviceXTranspProvider_Interface_LoadPos_TransportProviderList();
                    MasterPage.JavaScriptAlert(result.GetOperationMessages(), MsgTypes.Alert);
                }
                else
                {
                    MasterPage.JavaScriptAlert(result.GetErrorMessages());
                }
            }
            #endregion
        }

        protected void DeviceXTranspProvider_grdTransportProvider_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                //Delete
                ImageButton btn = (ImageButton)e.Row.FindControl("imbDelete");
                btn.OnClientClick = "return confirm('" + GetLocalResourceObject("DeleteMessageConfirm") + "');";
            }

            e.Row.Cells[0].Visible = false;
        }

        /// <summary>
        /// Loader for the transport provider tab on its own. It fills the provider combo and list
        /// on the first request only.
        /// </summary>
        private void DeviceXTranspProvider_Interface_LoadPage()
        {
            try
            {
                HasGrid = true;
                LoadHeader();
                if (!Page.IsPostBack)
                {
                    DeviceXTranspProvider_LoadComboTransportProvider();
                    //Load List
                    DeviceXTranspProvider_Interface_LoadPos_TransportProviderList();
                }
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message);
            }
        }

        private void DeviceXTranspProvider_Interface_LoadPos_TransportProviderList()
        {
            DeviceXTranspProvider_Interface_LoadPos_TransportProviderList(Wuc_PaginacaoTransportProvider.atualpage);
        }

        /// <summary>
        /// Rebuilds the provider combo, then lists providers by the SD_ID read from txtScmDeviceID.
        /// gRowEditId only decides whether that filter is added; its value is not sent.
        /// </summary>
        private void DeviceXTranspProvider_Interface_LoadPos_TransportProviderList(int pPage)
        {
            DeviceXTranspProvider_LoadComboTransportProvider();
            OperationResult result = new OperationResult();

            DataFieldCollection fields = new DataFieldCollection();
            if (gRowEditId > 0)
                fields.Add(TableDefinitions.TransportProvidersXScmDevicesTd._SD_ID, txtScmDeviceID.Text.DBToDecimal());


            result = TransportProvidersXScmDevices.ListByScmId(LocalInstance.ConnectionInfo, fields, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));

            if (result.IsValid)
            {
                var lData = (Data)result.ReturnObject;
                grdTransportProvider.DataSource = lData.dataTable;
                grdTransportProvider.DataBind();
                Wuc_PaginacaoTransportProvider.Paging(lData.paging);
            }
            else
            {
                MasterPage.JavaScriptAlert(result.GetErrorMessages());
            }
        }
        /// <summary>
        /// Provider combo with TP_ID values and the literal DESCRIPTION column as text, both from
        /// TransportProviderList.
        /// </summary>
        private void DeviceXTranspProvider_LoadComboTransportProvider()
        {
            ddlTransportProvider.Items.Clear();
            ddlTransportProvider.AppendDataBoundItems = true;
            ddlTransportProvider.DataValueField = TableDefinitions.TransportProvidersTd._TP_ID.Name;
            ddlTransportProvider.DataTextField = "DESCRIPTION";
            ddlTransportProvider.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
            ddlTransportProvider.DataSource = TransportProvidersXScmDevices.TransportProviderList(LocalInstance.ConnectionInfo).ReturnObject;
            ddlTransportProvider.DataBind();
        }

        /// <summary>
        /// The paging argument is not read.
        /// </summary>
        public void DeviceXTranspProvider_PopulateSource(Data.Paging paging)
        {
            DeviceXTranspProvider_Interface_LoadPos_TransportProviderList(Wuc_Paginacao.atualpage);
        }

        /// <summary>
        /// Links the chosen provider to the SCM device in txtScmDeviceID with status KeyTypes.A and
        /// registration data. The same field set, registration data included, goes to ListByScmId
        /// with page 1 and size 10 as a duplicate check before Insert, and a returned row shows
        /// AlreadyExists.
        /// </summary>
        protected void DeviceXTranspProvider_btnInsert_Click(object sender, EventArgs e)
        {
            if (ddlTransportProvider.SelectedValue != "-1")
            {
                decimal pTP_ID;
                decimal pSD_ID = Convert.ToDecimal(txtScmDeviceID.Text.Trim());

                pTP_ID = Convert.ToDecimal(ddlTransportProvider.SelectedValue);

                bool lInsert = true;

                OperationResult result;
                DataFieldCollection fields = new DataFieldCollection();

                fields.Add(TableDefinitions.TransportProvidersXScmDevicesTd._SD_ID, pSD_ID);
                fields.Add(TableDefinitions.TransportProvidersXScmDevicesTd._TP_ID, pTP_ID);
                fields.Add(TableDefinitions.TransportProvidersXScmDevicesTd._TPSD_REGDATE, DateTime.Now);
                fields.Add(TableDefinitions.TransportProvidersXScmDevicesTd._TPSD_REGUSER, SessionUser.TruncName);
                fields.Add(TableDefinitions.TransportProvidersXScmDevicesTd._TPSD_STATUS, KeyTypes.A);

                Data Lista = (Data)TransportProvidersXScmDevices.ListByScmId(LocalInstance.ConnectionInfo, fields, PageIndex: 1, PageSize: 10).ReturnObject;

                if (Lista.dataTable.Rows.Count > 0)
                {
                    lInsert = false;
                }
                if (lInsert)
                {
                    result = TransportProvidersXScmDevices.Insert(LocalInstance.ConnectionInfo, fields);

                    if (result.IsValid)
                    {
                        MasterPage.JavaScriptAlert(result.GetOperationMessages(), MsgTypes.Alert);
                        // gRowEditId receives the SD_ID here. The list loader only checks that it
                        // is above zero and reads the real key from txtScmDeviceID.
                        gRowEditId = pSD_ID;
                        DeviceXTranspProvider_Interface_LoadPos_TransportProviderList();
                    }
                    else
                        MasterPage.JavaScriptAlert(result.GetErrorMessages());
                }
                else
                {
                    MasterPage.JavaScriptAlert(GetLocalResourceObject("AlreadyExists").ToString());
                }
            }
            else
            {
                MasterPage.JavaScriptAlert(GetLocalResourceObject("NoSelectTransportProvider").ToString());
            }
        }

        protected void DeviceXTranspProvider_btnFilter_Click(object sender, EventArgs e)
        {
            // Sets the above-zero gate that makes the list loader filter by the SCM device.
            gRowEditId = txtID.Text.Trim().DBToDecimal().Value;
            DeviceXTranspProvider_Interface_LoadPos_TransportProviderList();
        }

        protected void DeviceXTranspProvider_btnBack_Click(object sender, EventArgs e)
        {
            GoBackPage();
        }
        #endregion

        #region TAB DeviceXParameters Form

        /// <summary>
        /// For Edit, CommandArgument is the row index on the current grid page, and that row's
        /// hidRowId holds the parameter's SDP_CODE as text. HiddenField2 keeps the code so the
        /// later save takes the update branch, and DeviceXParameters_Ins_PrepareToUpdate loads the
        /// row and shows the parameter form panel.
        /// </summary>
        protected void DeviceXParameters_Forms_grdScm_DeviceParameters_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "Edit")
            {
                int index = Convert.ToInt32(e.CommandArgument);
                GridViewRow selectedRow                     = grdScm_DeviceParameters.Rows[index];
                gRowEditParameter                           = ((HiddenField)selectedRow.FindControl("hidRowId")).Value;
                gRowEditId                                  = txtID.Text.Trim().DBToDecimal().Value;
                HiddenField2.Value                          = gRowEditParameter.ToString();
                DeviceXParameters_Ins_PrepareToUpdate();
                pnlReceiptXDevice_Form.Visible              = true;
                pnlDeviceXReceipt_List.Visible              = false;
            }
        }

        protected void DeviceXParameters_Forms_grdScm_DeviceParameters_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Hides the first column in every row, header included.
            e.Row.Cells[0].Visible                      = false;
        }

        /// <summary>
        /// Loader for the parameter grid on its own; it lists the parameters on the first request
        /// only.
        /// </summary>
        private void DeviceXParameters_Forms_Interface_LoadPage()
        {
            try
            {
                HasGrid                                 = true;
                LoadHeader();
                if (!Page.IsPostBack)
                {
                    DeviceXParameters_Forms_Interface_LoadPos_DeviceParametersList();
                }
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message);
            }
        }

        private void DeviceXParameters_Forms_Interface_LoadPos_DeviceParametersList()
        {
            DeviceXParameters_Forms_Interface_LoadPos_DeviceParametersList(Wuc_PaginacaoParameters.atualpage);
        }

        /// <summary>
        /// Parameters belong to the SCM device, so the list is always filtered by the SD_ID from
        /// txtScmDeviceID, without the gRowEditId test the other tabs use.
        /// </summary>
        private void DeviceXParameters_Forms_Interface_LoadPos_DeviceParametersList(int pPage)
        {
            OperationResult result;
            DataFieldCollection fields                  = new DataFieldCollection();
            fields.Add(TableDefinitions.ScmDeviceParametersTd._SD_ID, txtScmDeviceID.Text.DBToDecimal());

            result                                      = ScmDeviceParameters.List(LocalInstance.ConnectionInfo, fields, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));

            if (result.IsValid)
            {
                var lData                               = (Data)result.ReturnObject;
                grdScm_DeviceParameters.DataSource      = lData.dataTable;
                grdScm_DeviceParameters.DataBind();
                Wuc_PaginacaoParameters.Paging(lData.paging);
            }
            else
            {
                MasterPage.JavaScriptAlert(result.GetErrorMessages());
            }
        }

        public void DeviceXParameters_Forms_PopulateSource(Data.Paging paging)
        {
            DeviceXParameters_Forms_Interface_LoadPos_DeviceParametersList(Wuc_Paginacao.atualpage);
        }

        /// <summary>
        /// Switches to the parameter form in insert mode. DeviceXParameters_Ins_PrepareToInsert
        /// already forces status A and locks it, and the two lines after it set the same state
        /// again.
        /// </summary>
        protected void DeviceXParameters_Forms_btnInsertParameter_Click(object sender, EventArgs e)
        {
            pnlDeviceXParameters_Forms.Visible          = false;
            pnlDeviceXParameters_Ins.Visible            = true;
            DeviceXParameters_Ins_LoadComboStatus();
            DeviceXParameters_Ins_PrepareToInsert();

            DropDownList2.SelectedValue                 = "A";
            DropDownList2.Enabled                       = false;
        }

        #endregion

        #region Interface SaveRegister

        protected void DeviceXParameters_Ins_btnInsert_Click(object sender, EventArgs e)
        {
            DeviceXParameters_Ins_Interface_SaveRegister();
        }

        private void DeviceXParameters_Ins_Interface_LoadPage()
        {
            try
            {
                LoadHeader();

                if (!Page.IsPostBack)
                {
                    DeviceXParameters_Ins_LoadComboStatus();
                    DeviceXParameters_Ins_LoadEditMode();

                }
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message);
            }
        }

        /// <summary>
        /// Saves one parameter of the SCM device in txtScmDeviceID, sending SDP_CODE, data type and
        /// value as the text typed in. A non-empty HiddenField2, set by the grid's Edit command and
        /// cleared by DeviceXParameters_Ins_PrepareToInsert, selects Update over Insert. On success
        /// the grid is reloaded and the form panel hidden.
        /// </summary>
        private void DeviceXParameters_Ins_Interface_SaveRegister()
        {
            OperationResult result;
            DataFieldCollection fields;
            // Convert.ToDecimal throws FormatException if txtScmDeviceID is empty, and it stays
            // empty until an existing device has been loaded.
            decimal pSD_CODE = Convert.ToDecimal(txtScmDeviceID.Text.Trim());

            fields = new DataFieldCollection();
            fields.Add(TableDefinitions.ScmDeviceParametersTd._SD_ID, pSD_CODE);
            fields.Add(TableDefinitions.ScmDeviceParametersTd._SDP_CODE, DeviceXParameters_Ins_TxtId.Text);
            fields.Add(TableDefinitions.ScmDeviceParametersTd._SDP_DATATYPE, txtDataType.Text);
            fields.Add(TableDefinitions.ScmDeviceParametersTd._SDP_VALUE, txtValue.Text);

            // The "-1" All choice is saved as a null status.
            if (DropDownList2.SelectedValue.ToString() != "-1")
                fields.Add(TableDefinitions.ScmDeviceParametersTd._SDP_STATUS, DropDownList2.SelectedValue.ToString());
            else
                fields.Add(TableDefinitions.ScmDeviceParametersTd._SDP_STATUS, null);

            // Registration date and user are sent on both insert and update.
            fields.Add(TableDefinitions.ScmDeviceParametersTd._SDP_REGDATE, DateTime.Now);
            fields.Add(TableDefinitions.ScmDeviceParametersTd._SDP_REGUSER, SessionUser.TruncName);

            if (!string.IsNullOrEmpty(HiddenField2.Value))
            {
                result = ScmDeviceParameters.Update(LocalInstance.ConnectionInfo, fields);
            }
            else
            {
                result = ScmDeviceParameters.Insert(LocalInstance.ConnectionInfo, fields);
            }

            if (result.IsValid)
            {
                MasterPage.JavaScriptAlert(result.GetOperationMessages(), MsgTypes.Alert);
                gRowEditId = txtID.Text.Trim().DBToDecimal().Value;
                DeviceXParameters_Forms_Interface_LoadPos_DeviceParametersList();
                pnlDeviceXParameters_Forms.Visible          = true;
                pnlDeviceXParameters_Ins.Visible            = false;
            }
            else
            {
                MasterPage.JavaScriptAlert(result.GetErrorMessages());
            }
        }

        #endregion

        #region DeviceXParameters_Ins SubRoutines

        /// <summary>
        /// Status choices for the parameter form; the "-1" All entry is saved as a null status.
        /// </summary>
        private void DeviceXParameters_Ins_LoadComboStatus()
        {
            DropDownList2.Items.Clear();
            DropDownList2.Items.Add(new ListItem(GetLocalResourceObject("SelectStatusAll").ToString(), "-1"));
            DropDownList2.Items.Add(new ListItem(GetLocalResourceObject("SelectStatusActive").ToString(), "A"));
            DropDownList2.Items.Add(new ListItem(GetLocalResourceObject("SelectStatusInactive").ToString(), "I"));
        }

        /// <summary>
        /// Uses the same RowEditId test as the page's LoadEditMode, but chooses between the
        /// parameter form's update and insert preparation.
        /// </summary>
        private void DeviceXParameters_Ins_LoadEditMode()
        {
            bool lEditMode;

            if (Request.QueryString["RowEditId"] == null || string.IsNullOrEmpty(Request.QueryString["RowEditId"].ToString()))
            {
                lEditMode = false;
                hidRowEditId.Value = (0).ToString();
            }
            else
            {
                lEditMode = true;
                gRowEditId = Request.QueryString["RowEditId"].DBToDecimal().Value;
                hidRowEditId.Value = gRowEditId.ToString();
            }

            if (lEditMode)
                DeviceXParameters_Ins_PrepareToUpdate();
            else
                DeviceXParameters_Ins_PrepareToInsert();
        }

        /// <summary>
        /// Clears the parameter form, locks status to A and empties HiddenField2, so the next save
        /// inserts.
        /// </summary>
        private void DeviceXParameters_Ins_PrepareToInsert()
        {
            btnInsertParam.Text                         = GetLocalResourceObject("btnSave.Insert.Text").ToString();
            DeviceXParameters_Ins_TxtId.Text                          = string.Empty;
            txtDataType.Text                            = string.Empty;
            txtValue.Text                               = string.Empty;           
            DropDownList2.ClearSelection();

            DropDownList2.SelectedValue                 = "A";
            DropDownList2.Enabled                       = false;
            HiddenField2.Value = "";
        }

        /// <summary>
        /// Looks up the parameter by SD_ID from txtScmDeviceID and SDP_CODE from gRowEditParameter,
        /// so the caller must set gRowEditParameter earlier in the same request. On a hit it
        /// rebuilds the status combo, fills the form, unlocks status and shows the form panel.
        /// Otherwise it alerts REGISTER_NON_EXISTS and leaves the panels as they were.
        /// </summary>
        private void DeviceXParameters_Ins_PrepareToUpdate()
        {
            btnInsertParam.Text = GetLocalResourceObject("btnSave.Update.Text").ToString();

            decimal SD_ID = Convert.ToDecimal(txtScmDeviceID.Text.Trim());
            DataTable dt;
            OperationResult result;
            DataFieldCollection fields;

            fields = new DataFieldCollection();
            fields.Add(TableDefinitions.ScmDeviceParametersTd._SD_ID, SD_ID);
            fields.Add(TableDefinitions.ScmDeviceParametersTd._SDP_CODE, gRowEditParameter);
            result = ScmDeviceParameters.List(LocalInstance.ConnectionInfo, fields);

            if (result.IsValid)
            {
                dt = (DataTable)result.ReturnObject;

                if (dt.Rows.Count > 0)
                {

                    DeviceXParameters_Ins_LoadComboStatus();
                    DeviceXParameters_Ins_TxtId.Text             = dt.Rows[0][TableDefinitions.ScmDeviceParametersTd._SDP_CODE.Name].ToString();
                    txtValue.Text               = dt.Rows[0][TableDefinitions.ScmDeviceParametersTd._SDP_VALUE.Name].ToString();
                    txtDataType.Text            = dt.Rows[0][TableDefinitions.ScmDeviceParametersTd._SDP_DATATYPE.Name].ToString();
                    
                    DropDownList2.SelectedValue = dt.Rows[0][TableDefinitions.ScmDeviceParametersTd._SDP_STATUS.Name].ToString();
                    DropDownList2.Enabled       = true;
                    pnlDeviceXParameters_Forms.Visible = false;
                    pnlDeviceXParameters_Ins.Visible = true;
                }
                else
                {
                    MasterPage.JavaScriptAlert(GetLocalResourceObject("REGISTER_NON_EXISTS").ToString(), MsgTypes.Alert);
                    return;
                }
            }
            else
            {
                MasterPage.JavaScriptAlert(result.GetErrorMessages());
            }
        }

        #endregion

        #region DeviceXParameters_Ins Events

        /// <summary>
        /// Reloads the grid, resets the form (which empties HiddenField2) and returns to grid view.
        /// </summary>
        protected void DeviceXParameters_Ins_btnBack_Click(object sender, EventArgs e)
        {
            DeviceXParameters_Forms_Interface_LoadPos_DeviceParametersList();
            
            DeviceXParameters_Ins_PrepareToInsert();
            pnlDeviceXParameters_Ins.Visible        = false;
            pnlDeviceXParameters_Forms.Visible      = true;
        }
       
        #endregion

        #region other Events

        /// <summary>
        /// Second step of the issuer, SAM type, SAM number chain. With a SAM type chosen, the SAM
        /// numbers are reloaded from Sam.ActiveList, filtered by both the current issuer and the
        /// SAM type, with SAM_SNR as value and text. Choosing the placeholder cuts the list back to
        /// its placeholder.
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

                DataFieldCollection fields = new DataFieldCollection();
                fields.Add(TableDefinitions.SamTd._ISS_ID, ddlIssuer.SelectedValue.DBToDecimal());
                fields.Add(TableDefinitions.SamTd._STP_ID, ddlSAMType.SelectedValue.DBToDecimal());

                ddlSAMNumber.DataSource = Sam.ActiveList(LocalInstance.ConnectionInfo, fields).ReturnObject;
                ddlSAMNumber.DataBind();
            }
            else
            {
                ddlSAMNumber.Items.Clear();
                ddlSAMNumber.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
                ddlSAMNumber.SelectedValue = "-1";
            }
        }

        /// <summary>
        /// First step of the chain. A real issuer reloads its SAM types through
        /// SamTypes.ListByIssuer and resets the SAM numbers to the placeholder, because numbers
        /// depend on a SAM type that must now be chosen again. The placeholder resets both
        /// dependent combos.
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
                DataFieldCollection fields = new DataFieldCollection();
                fields.Add(TableDefinitions.SamTd._ISS_ID, ddlIssuer.SelectedValue.DBToDecimal());
                ddlSAMType.DataSource = SamTypes.ListByIssuer(LocalInstance.ConnectionInfo, fields).ReturnObject;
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
        /// GridView raises RowEditing for any command named Edit and throws an HttpException when
        /// no handler is attached. This empty handler lets the receipt grid's Edit command be
        /// handled in DeviceXReceipt_grdPos_DeviceXReceipt_RowCommand, leaving EditIndex unchanged.
        /// </summary>
        protected void grdPos_DeviceXReceipt_RowEditing(object sender, GridViewEditEventArgs e)
        {

        }

        /// <summary>
        /// Same role for the parameter grid, whose Edit command is handled in
        /// DeviceXParameters_Forms_grdScm_DeviceParameters_RowCommand.
        /// </summary>
        protected void grdScm_DeviceParameters_RowEditing(object sender, GridViewEditEventArgs e)
        {

        }

        #endregion

        #region DeviceXLine

        #region Aux Methods

        /// <summary>
        /// Adds the line chosen in ddlLines to the device and reloads the line grid at page 1
        /// whatever the outcome. On failure two alerts are requested: the specific message from the
        /// helper and the generic ErrorInsertLineXDevice text. The line combo is refreshed at the
        /// end.
        /// </summary>
        protected void DevXLinebtnInsertLine_Click(object sender, EventArgs e)
        {
            if(DevXLineInterfaceInclude_PosDevicexLineDetails())
            {
                MasterPage.JavaScriptAlert(GetLocalResourceObject("InsertSucessfuly").ToString(), MsgTypes.Alert);
                DevXLinePopulate_grdLine(1);
            }
            else
            {
                MasterPage.JavaScriptAlert(GetLocalResourceObject("ErrorInsertLineXDevice").ToString());
                DevXLinePopulate_grdLine(1);
            }
            DevXLinePopulate_ddlLines();
        }

        /// <summary>
        /// Parses the line id and the device code with decimal.Parse, so an empty combo or txtID
        /// throws FormatException, which the catch turns into an alert and a false return. The link
        /// is inserted with status KeyTypes.A and the fixed registration user ADMIN. An invalid
        /// result is raised as an exception carrying the OperationException message, or the literal
        /// fallback text when there is none, so the same catch reports it.
        /// </summary>
        private bool DevXLineInterfaceInclude_PosDevicexLineDetails()
        {
            try
            {
                DataFieldCollection lFields = new DataFieldCollection();

                decimal lLD_ID                      = decimal.Parse(ddlLines.SelectedValue);
                decimal lPD_CODE                    = decimal.Parse(txtID.Text.Trim());

                lFields.Add(TableDefinitions.PosdeviceXLineDetailsTd._LD_ID, lLD_ID);
                lFields.Add(TableDefinitions.PosdeviceXLineDetailsTd._PD_CODE, lPD_CODE);
                lFields.Add(TableDefinitions.PosdeviceXLineDetailsTd._PDLD_REGDATE, DateTime.Now);
                lFields.Add(TableDefinitions.PosdeviceXLineDetailsTd._PDLD_REGUSER, "ADMIN");
                lFields.Add(TableDefinitions.PosdeviceXLineDetailsTd._PDLD_STATUS, KeyTypes.A);

                OperationResult operationResult = PosDevicexLineDetails.Insert(LocalInstance.ConnectionInfo, lFields);

                if (!operationResult.IsValid)
                {
                    Exception exception = new Exception((operationResult.OperationException != null ? operationResult.OperationException.Message : "Erro nao identificado"));
                    throw exception;
                }
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Pager commands named Page are left to the grid. For other commands the row index is
        /// PageSize from AppSettings times grdLine.PageIndex, plus CommandArgument; with PageIndex
        /// 0 and argument 3 the index is 3. The whole handler sits in a try, so parse or index
        /// errors surface as an alert.
        /// </summary>
        protected void DevXLineGrdLine_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            try
            {
                if (e.CommandName != "Page")
                {
                    int index = ((int.Parse(ConfigurationManager.AppSettings["PageSize"]) * grdLine.PageIndex) + Convert.ToInt32(e.CommandArgument));

                    if (e.CommandName.Equals("OpenLine"))
                    {
                        // Opens the section search popup through client script. Value1 is the text
                        // of the row's first cell and Value2 the PDLD_ID data key, so grdLine's
                        // DataKeyNames must include PDLD_ID. ScriptManager registers the block
                        // under the key SectionSearch, and the final true argument wraps it in
                        // script tags.
                        string linhaID = grdLine.Rows[index].Cells[0].Text;
                        DataKey aChave = grdLine.DataKeys[index];
                        string url = "popUpSearchList('Pos_SectionSearch_popup.aspx?" + "Value1=" + linhaID + "&Value2=" + aChave["PDLD_ID"].ToString() + "', 'SectionSearch');";
                        ScriptManager.RegisterClientScriptBlock(this, GetType(), "SectionSearch", url, true);
                    }

                    // Exclusion does not delete the link; it sets its status to I. The grid lists
                    // only status A links, so after the refresh the row no longer shows.
                    if (e.CommandName.Equals("ExcludeLine"))
                    {
                        decimal pPDLD_ID = 0;
                        DataKey key = grdLine.DataKeys[index];

                        pPDLD_ID = Convert.ToDecimal(key["PDLD_ID"]);

                        if (DevXLineInterfaceUpdate_PosDevicexLineDetails("I", pPDLD_ID))
                        {
                            DevXLinePopulate_grdLine(1);
                            DevXLinePopulate_ddlLines();
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message);
            }
        }

        /// <summary>
        /// Changes the status of one device-line link identified by PDLD_ID and stamps it with the
        /// current date and session user. Failures, whether thrown or reported by an invalid
        /// result, end in an alert and a false return.
        /// </summary>
        private bool DevXLineInterfaceUpdate_PosDevicexLineDetails(string pStatus, decimal pPDLD_ID)
        {
            try
            {
                DataFieldCollection lFields = new DataFieldCollection();
                // The selected line is not needed for the status change, so an empty line combo
                // does not stop it.
                decimal lLD_ID;
                decimal.TryParse(ddlLines.SelectedValue, out lLD_ID);

                lFields.Add(TableDefinitions.PosdeviceXLineDetailsTd._PDLD_ID, pPDLD_ID);
                lFields.Add(TableDefinitions.PosdeviceXLineDetailsTd._PDLD_REGDATE, DateTime.Now);
                lFields.Add(TableDefinitions.PosdeviceXLineDetailsTd._PDLD_REGUSER, SessionUser.TruncName);
                lFields.Add(TableDefinitions.PosdeviceXLineDetailsTd._PDLD_STATUS, pStatus);

                OperationResult operationResult = PosDevicexLineDetails.Update(LocalInstance.ConnectionInfo, lFields);

                if (!operationResult.IsValid)
                {
                    Exception exception = new Exception((operationResult.OperationException != null ? operationResult.OperationException.Message : "Erro nao identificado"));
                    throw exception;
                }
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message);
                return false;
            }

            return true;
        }

        #endregion

        #region SubRoutines

        #region Populates

        /// <summary>
        /// Lists the status A line links of the device in txtID at page pPage, with the page size
        /// from the AppSettings PageSize entry, and passes the result's paging data to
        /// DevXLineWuc_Paginacao1. It needs a numeric txtID, since Convert.ToDecimal throws on an
        /// empty one.
        /// </summary>
        private void DevXLinePopulate_grdLine(int pPage)
        {
            DataFieldCollection lFields = new DataFieldCollection();

            lFields.Add(TableDefinitions.PosdeviceXLineDetailsTd._PDLD_STATUS, KeyTypes.A);
            lFields.Add(TableDefinitions.PosdeviceXLineDetailsTd._PD_CODE, Convert.ToDecimal(txtID.Text.Trim()));

            OperationResult operationResult = PosDevicexLineDetails.List(LocalInstance.ConnectionInfo, lFields, pPage, int.Parse(ConfigurationManager.AppSettings["PageSize"].ToString()));

            Data myData = (Data)operationResult.ReturnObject;
            DataTable exchanges = myData.dataTable;

            grdLine.DataSource = exchanges;
            grdLine.DataBind();

            DevXLineWuc_Paginacao1.Paging(((Data)(operationResult.ReturnObject)).paging);
        }

        #endregion

        #region Interface SubRoutines

        /// <summary>
        /// Loader for the line tab on its own. The insert area divInsertLine is shown only when
        /// txtID holds a device code, and the grid caption and pager are shown only when the grid
        /// has rows after loading.
        /// </summary>
        private void DevXLineInterface_LoadPage()
        {
            try
            {
                MasterPage.AddJavaScript("Pages/SearchPopUp.js");
                HasGrid = true;
                LoadHeader();
                Session.Remove("_TABLESECTION");

                if (!string.IsNullOrEmpty(txtID.Text.Trim()))
                {
                    divInsertLine.Visible = true;
                }
                else
                {
                    divInsertLine.Visible = false;
                }

                if (!Page.IsPostBack)
                {
                    DevXLinePopulate_ddlLines();
                    DevXLinePopulate_grdLine(1);
                }

                if (grdLine.Rows.Count > 0)
                {
                    litLine.Visible = true;
                    DevXLineWuc_Paginacao1.Visible = true;
                }
                else
                {
                    litLine.Visible = false;
                    DevXLineWuc_Paginacao1.Visible = false;
                }
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message);
            }
        }

        /// <summary>
        /// Fills ddlLines from List_LineDetails for the device in txtID, with LD_DESC as text and
        /// LD_ID as value. With an empty txtID nothing is queried and the combo keeps its current
        /// items. No placeholder is added and AppendDataBoundItems is not set, so the bound rows
        /// replace the old items and the first line is selected by default.
        /// </summary>
        private void DevXLinePopulate_ddlLines()
        {
            DataFieldCollection ldFields = new DataFieldCollection();
            OperationResult ldoperationResult = null;
            if (!string.IsNullOrEmpty(txtID.Text.Trim()))
            {
                ldoperationResult = PosDevicexLineDetails.List_LineDetails(LocalInstance.ConnectionInfo, txtID.Text.Trim().DBToDecimal().Value);
            }

            if (ldoperationResult != null)
            {
                ddlLines.DataSource = ((DataTable)ldoperationResult.ReturnObject);
                ddlLines.DataTextField = TableDefinitions.LineDetailsTd._LD_DESC.Name;
                ddlLines.DataValueField = TableDefinitions.LineDetailsTd._LD_ID.Name;
                ddlLines.DataBind();
            }
        }
        #endregion

        #endregion

        #endregion
    }
}
