 /*
  * Drives an edit form for a POS receipt record, its text lines and the devices it is related to.
  * On first load the RowEditId query value picks insert or update mode. From then on the receipt
  * key travels between postbacks in hidRowEditId, because page fields such as gRowEditId are
  * rebuilt on every request. Saving a new receipt reloads the form in update mode with the
  * returned key, which shows the tabs holding a paged grid of text lines and two device list
  * boxes. Line editing swaps pnlLines and pnlLinesIns, and the device lists are rebuilt so that
  * the available box holds active devices that are not already related.
  */
 using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;

using CYREVIA.Mercury.DataObjects; 
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.Utility;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www; 
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    /// <summary>
    /// Session-enabled page that also implements IPaging, so the pager control can ask it to rebind
    /// the text-line grid through PopulateSource.
    /// </summary>
    public class Pos_Receipt_Form : BaseSeltefenPage, System.Web.SessionState.IRequiresSessionState, CYREVIA.Framework.DataBase.IPaging
    {
        #region Page Controls

        protected Literal litID;
        protected TextBox txtID;
        protected Literal litStatus;
        protected DropDownList ddlStatus;
        protected Literal litShortDescription;
        protected TextBox txtDescription;
        protected Button btnSave;
        protected Button btnBack;
        /// <summary>
        /// Carries the receipt key across postbacks; "0" means the receipt has not been saved yet,
        /// and every save method tests it with a greater-than-zero check to choose update over
        /// insert.
        /// </summary>
        protected HiddenField hidRowEditId;
        protected HiddenField hidRowEditLdId;
        protected Literal linesTab;
        protected Literal DevicesTab;
        protected Button btnInsertPosReceiptText;
        protected GridView grdPos_ReceiptText;
        protected uc_Paging Wuc_Paginacao1;
        protected Panel pnlLines;
        protected TextBox ReceiptText_ID;
        protected DropDownList DropDownList1;
        protected TextBox ReceiptText_text;
        protected Label lblHeader;
        protected HtmlInputRadioButton rblHeader;
        protected Label lblFooter;
        protected HtmlInputRadioButton rblFooter;
        protected Panel pnlRdb;
        protected Button ReceiptText_btnSave;
        protected Button Button2;
        /// <summary>
        /// Holds the line number of the text line loaded for editing, or "0" after
        /// ReceiptText_PrepareToInsert, which is how the line save decides between update and
        /// insert.
        /// </summary>
        protected HiddenField ReceiptText_RowEditID;
        protected Panel pnlLinesIns;
        protected HtmlGenericControl Fieldset1;
        protected ListBox lstAvaliableDevices;
        protected ImageButton btnInsertSelected;
        protected ImageButton btnInsertAll;
        protected ImageButton btnRemoveAll;
        protected ImageButton btnRemoveSelected;
        protected HtmlGenericControl divDevices;
        protected ListBox lstRelatedDevices;
        protected TextBox TextStartDate;
        protected TextBox TextStartHour;
        protected TextBox txtEndDate;
        protected TextBox txtEndHour;
        protected CheckBox chkMonday;
        protected CheckBox chkTuesday;
        protected CheckBox chkWednesday;
        protected CheckBox chkThursday;
        protected CheckBox chkFriday;
        protected CheckBox chkSaturday;
        protected CheckBox chkSunday;
        protected Button btnConfirm;
        protected Button Button3;
        protected HiddenField HiddenField2;
        protected HtmlGenericControl Fieldset2;
        protected Panel pnlTabs;
        protected HtmlGenericControl fdsMainForm;

        #endregion

         /// <summary>
         /// Casts the request's profile to DefaultProfile, so a profile of any other type makes
         /// this getter throw InvalidCastException.
         /// </summary>
         protected System.Web.Profile.DefaultProfile Profile { get { return (System.Web.Profile.DefaultProfile)Context.Profile; } }

         protected System.Web.HttpApplication ApplicationInstance { get { return Context.ApplicationInstance; } }

        #region Form Level Properties

        /// <summary>
        /// Receipt key for the current request only; a new page instance starts it at zero, so
        /// methods that run on a postback must set it themselves or fall back to hidRowEditId or
        /// txtID.
        /// </summary>
        decimal gRowEditId;
        /// <summary>
        /// Line number taken from the first cell of the grid row whose Edit command fired;
        /// ReceiptText_PrepareToUpdate uses it as the line filter.
        /// </summary>
        decimal gReceiptTextRowEditId;

        #endregion


        #region Load ComboBox Methods

        /// <summary>
        /// Fills ddlStatus with a "-1" all entry at index 0, then "A" and "I", so index 1 is the
        /// active status.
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

        #endregion

        #region Controls Event Methods

        /// <summary>
        /// Runs on every request from Page_Load. Script registration happens every time, while
        /// combo filling and mode selection happen only on the first load, so postbacks keep the
        /// values restored from view state.
        /// </summary>
        private void Interface_LoadPage()
        {
            HasCalendar = true;
            HasMaskedInput = true;
            LoadHeader();

            try
            {
                // The script and its body-onload call must be registered on every request,
                // postbacks included, because they are not kept between requests.
                MasterPage.AddJavaScript("Pages/POSSys/PosReceiptForm.js");
                // Passes a jQuery-style id selector for the hidden field, for example "#" followed
                // by its ClientID, to the page script's SetPageSettings.
                MasterPage.AddJavaScriptBodyOnLoad("SetPageSettings('#" + hidRowEditLdId.ClientID + "');");

                // If Not Post Back Of Page - Will Be First Load Of Page Data
                if (!Page.IsPostBack)
                {
                    LoadHeader();

                    // The status combo must be filled before LoadEditMode, because PrepareToInsert
                    // selects index 1 of this list and PrepareToUpdate replaces it.
                    LoadComboStatus();

                    LoadEditMode();
                }
            }
            catch (Exception exc)
            {
                // Any exception from loading is turned into an error alert instead of an error
                // page, so the form can render partly filled.
                MasterPage.JavaScriptAlert(exc.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Chooses the form mode from the RowEditId query value. A missing or empty value means
        /// insert with key 0; otherwise the value is converted and stored both in the field and in
        /// hidRowEditId.
        /// </summary>
        private void LoadEditMode()
        {
            bool lIsEditMode;

            // Query String 'RowEditID' - Entry Is Auto Select On ADD
            if (Request.QueryString["RowEditId"] == null || String.IsNullOrEmpty(Request.QueryString["RowEditId"].ToString()))
            {
                lIsEditMode = false;
                hidRowEditId.Value = (0).ToString();
            }
            else
            {
                lIsEditMode = true;
                gRowEditId = Request.QueryString["RowEditId"].DBToDecimal();
                hidRowEditId.Value = gRowEditId.ToString();
            }

            // Decide How The Form Will Load - In Update Or Insert Mode
            if (lIsEditMode)
                PrepareToUpdate();
            else
                PrepareToInsert();
        }

        /// <summary>
        /// Resets the main form for a new receipt and hides the tabs, because text lines and
        /// devices need a saved receipt key.
        /// </summary>
        private void PrepareToInsert()
        {
            btnSave.Text = GetLocalResourceObject("btnSave.Insert.Text").ToString();

            txtID.Text = String.Empty;
            txtDescription.Text = String.Empty;

            ddlStatus.ClearSelection();
            ddlStatus.Enabled = true;
            // Index 1 is "A" in the list from LoadComboStatus, so a new receipt is fixed to active
            // and the box is then locked.
            ddlStatus.SelectedIndex = 1;
            ddlStatus.Enabled = false;
            hidRowEditId.Value = "0";

            //Tab
            pnlTabs.Visible = false;
        }

        /// <summary>
        /// Loads one receipt into the form and, when it exists, fills the text-line grid and the
        /// device lists, then shows the tabs with the line list in front of the line editor. The
        /// Update button label and the A/I status list are set first.
        /// </summary>
        private void PrepareToUpdate()
        {
            btnSave.Text = GetLocalResourceObject("btnSave.Update.Text").ToString();

            LoadComboStatusUpdate();            
            
            OperationResult lReturn;
            DataFieldCollection lFilterParams = new DataFieldCollection();

            // On postbacks gRowEditId is usually zero, so the key is read back from txtID, which
            // was filled when the receipt was first loaded.
            if (gRowEditId > 0)
                lFilterParams.Add(TableDefinitions.PosReceiptTd._PR_CODE, gRowEditId);
            else
                lFilterParams.Add(TableDefinitions.PosReceiptTd._PR_CODE, txtID.Text.DBToDecimal());
            
            lReturn = CYREVIA.Mercury.DataObjects.PosReceipt.List(LocalInstance.ConnectionInfo, lFilterParams);

            if (lReturn.IsValid)
            {
                DataTable lDataTable = (DataTable)lReturn.ReturnObject;

                if (lDataTable.Rows.Count > 0)
                {
                    //General
                    txtID.Text = lDataTable.Rows[0][TableDefinitions.PosReceiptTd._PR_CODE.Name].ToString();
                    txtDescription.Text = lDataTable.Rows[0][TableDefinitions.PosReceiptTd._PR_DESC.Name].ToString();
                    ddlStatus.SelectedValue = lDataTable.Rows[0][TableDefinitions.PosReceiptTd._PR_STATUS.Name].ToString();
                    
                    //Tab
                    this.Interface_LoadPos_ReceiptTextList();

                    //ReceiptDevice
                    this.ReceiptDevice_PrepareToUpdate();

                    //Tabs
                    pnlTabs.Visible = true;

                    // The line editor is hidden and the line list shown, so a reload after a line
                    // save always returns to the grid.
                    pnlLinesIns.Visible = false;
                    pnlLines.Visible = true;
                }
                else
                {
                    MasterPage.JavaScriptAlert(GetLocalResourceObject("REGISTER_NON_EXISTS").ToString(), BaseMaster.JavaScriptAlertType.Success);
                }                
            }
            else
            {
                MasterPage.JavaScriptAlert(lReturn.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Saves the main receipt. Description, status, time stamp and user name are always sent,
        /// and the key from hidRowEditId picks Update when greater than zero or Insert otherwise.
        /// </summary>
        private void Interface_SaveRegister()
        {
            OperationResult lReturn;
            DataFieldCollection lDataFields = new DataFieldCollection();
            bool lUpdate = false;                   // Insert Or Update Switch

            lDataFields.Add(TableDefinitions.PosReceiptTd._PR_DESC, txtDescription.Text);
            // The "-1" all entry is stored as a null status, and any other entry stores its own
            // value.
            if (ddlStatus.SelectedValue.ToString() != "-1")
            {
                lDataFields.Add(TableDefinitions.PosReceiptTd._PR_STATUS, ddlStatus.SelectedValue.ToString());
            }
            else
            {
                lDataFields.Add(TableDefinitions.PosReceiptTd._PR_STATUS, null);
            }
            // Registration date and user are overwritten on every save, for updates as well as
            // inserts.
            lDataFields.Add(TableDefinitions.PosReceiptTd._PR_REGDATE, DateTime.Now);
            lDataFields.Add(TableDefinitions.PosReceiptTd._PR_REGUSER, SessionUser.TruncName);

            // Only an update adds the key to the field set; an insert leaves it out.
            if (hidRowEditId.Value.DBToDecimal() > 0)
            {
                lDataFields.Add(TableDefinitions.PosReceiptTd._PR_CODE, hidRowEditId.Value.DBToDecimal());
                lReturn = CYREVIA.Mercury.DataObjects.PosReceipt.Update(LocalInstance.ConnectionInfo, lDataFields);
                lUpdate = true;
            }
            else
            {
                lReturn = CYREVIA.Mercury.DataObjects.PosReceipt.Insert(LocalInstance.ConnectionInfo, lDataFields);
            }
            if (lReturn.IsValid)
            {

                if (!lUpdate)
                {
                     MasterPage.JavaScriptAlert(GetLocalResourceObject("InsertSucessfuly").ToString(), BaseMaster.JavaScriptAlertType.Success);
                    // After an insert the new key is read from the first child result, written to
                    // both the field and hidRowEditId, and PrepareToUpdate then reloads the form
                    // in edit mode with the tabs shown.
                    gRowEditId = lReturn.ChildOperationResults[0].ReturnObject.DBToDecimal();
                    hidRowEditId.Value = gRowEditId.ToString();
                    PrepareToUpdate();
            
                }
                else
                {
                    // A successful update leaves the form and goes to the receipt list page.
                    Response.Redirect("Pos_Receipt_List.aspx");
                }
            }
            else
            {
                MasterPage.JavaScriptAlert(lReturn.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Marks the page as having a grid and reloads the text lines on the page the pager
        /// currently shows.
        /// </summary>
        private void Interface_LoadPos_ReceiptTextList()
        {
            HasGrid = true;
            Interface_LoadPos_ReceiptTextList(Wuc_Paginacao1.atualpage);
        }

        /// <summary>
        /// Fetches one page of text lines for the receipt in hidRowEditId, adds a display column
        /// for the header/footer flags, then binds the grid and the pager.
        /// </summary>
        private void Interface_LoadPos_ReceiptTextList(int pPage)
        {

            OperationResult lReturn = new OperationResult();
            DataFieldCollection lFilterParams = new DataFieldCollection();
            CYREVIA.Framework.DataBase.Data lDataReturn;

            // The receipt key comes from the hidden field, so this works on postbacks where
            // gRowEditId has not been set.
            decimal PR_ID = Convert.ToDecimal(hidRowEditId.Value);
            // The page size comes from the validated settings and is converted to int for the
            // call; the result carries both the rows and the paging state.
            lReturn = PosReceiptText.ListByReceiptId(LocalInstance.ConnectionInfo, PR_ID, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));

            if (lReturn.IsValid)
            {
                lDataReturn =  (CYREVIA.Framework.DataBase.Data)lReturn.ReturnObject;

                if (lDataReturn.dataTable.Rows.Count > 0)
                {
                    // The extra column copies the data type of PRT_TEXT so it can hold the label
                    // strings set below; it is added only when there are rows.
                    lDataReturn.dataTable.Columns.Add("PRT_HFFLAG", lDataReturn.dataTable.Columns["PRT_TEXT"].DataType);

                    foreach (DataRow dr in lDataReturn.dataTable.Rows)
                    {
                        // Each flag counts when its value converts to more than zero. For example,
                        // header 1 and footer 0 gives "Header", both 1 gives "Header/Footer", and
                        // both 0 leaves the column empty.
                        if (dr.ItemArray[lDataReturn.dataTable.Columns.IndexOf("PRT_HEADERFLAG")].DBToDecimal() > 0 && dr.ItemArray[lDataReturn.dataTable.Columns.IndexOf("PRT_FOOTERFLAG")].DBToDecimal() > 0)
                            dr[lDataReturn.dataTable.Columns.IndexOf("PRT_HFFLAG")] = "Header/Footer";
                        else if (dr.ItemArray[lDataReturn.dataTable.Columns.IndexOf("PRT_HEADERFLAG")].DBToDecimal() > 0)
                            dr[lDataReturn.dataTable.Columns.IndexOf("PRT_HFFLAG")] = "Header";
                        else if (dr.ItemArray[lDataReturn.dataTable.Columns.IndexOf("PRT_FOOTERFLAG")].DBToDecimal() > 0)
                            dr[lDataReturn.dataTable.Columns.IndexOf("PRT_HFFLAG")] = "Footer";


                    }
                }
                // Binding also runs when there are no rows, so a receipt without lines shows an
                // empty grid.
                grdPos_ReceiptText.DataSource = lDataReturn.dataTable;

                grdPos_ReceiptText.DataBind();

                // Passes the paging state back to the pager control so its page links match this
                // result.
                Wuc_Paginacao1.Paging(lDataReturn.paging);
            }
            else
            {
                MasterPage.JavaScriptAlert(lReturn.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
            }
        }

        #endregion

        #region Controls Events

        /// <summary>
        /// Opens the line editor for a new line. The combo is filled first because
        /// ReceiptText_PrepareToInsert selects its index 1.
        /// </summary>
        protected void btnInsertPosReceiptText_Click(object sender, EventArgs e)
        {
            ReceiptText_LoadComboStatus();
            ReceiptText_PrepareToInsert();

            pnlLines.Visible = false;
            pnlLinesIns.Visible = true;
        }

        /// <summary>
        /// Only the "Edit" command is handled. Its argument is the row index, and the first cell of
        /// that row is read as the line number to load into the editor.
        /// </summary>
        protected void grdPos_ReceiptText_RowCommand1(object sender, GridViewCommandEventArgs e)
        {
            decimal PR_ID = Convert.ToDecimal(txtID.Text);

            if (e.CommandName == "Edit")
            {
                int selectedRowIndex = Convert.ToInt32(e.CommandArgument);
                GridViewRow selectedRow = grdPos_ReceiptText.Rows[selectedRowIndex];
                // The first grid cell must hold the line number, because
                // ReceiptText_PrepareToUpdate filters on it together with the receipt key.
                gReceiptTextRowEditId = selectedRow.Cells[0].Text.DBToDecimal();
                ReceiptText_PrepareToUpdate();
                pnlLinesIns.Visible = true;
                pnlLines.Visible = false;
            }
        }

        /// <summary>
        /// When attached, this empty handler keeps GridView from throwing for an unhandled
        /// RowEditing event on the Edit command; the actual edit happens in the RowCommand handler.
        /// </summary>
        protected void grdPos_ReceiptText_RowEditing(object sender, GridViewEditEventArgs e)
        {
        }

        protected void grdPos_ReceiptText_RowDataBound(object sender, GridViewRowEventArgs e)
        {
        }

        #endregion
     
        #region Page Events

        /// <summary>
        /// Every request, first load or postback, goes through Interface_LoadPage before any
        /// control event handler runs.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }

        #endregion


        #region Form Dependencies
        
        #endregion

        #region Main Form Events

        // Insert C Button

        protected void btnSave_Click(object sender, EventArgs e)
        {
            Interface_SaveRegister();
        }

        // Cancel C Button

        protected void btnBack_Click(object sender, EventArgs e)
        {
            GoBackPage();
        }

        /// <summary>
        /// Saves the line shown in the line editor.
        /// </summary>
        protected void btnSaveLine_Click(object sender, EventArgs e)
        {
            ReceiptText_Interface_SaveRegister();
        }

        /// <summary>
        /// Leaves the line editor. The editor is reset to insert state and the list is shown again.
        /// </summary>
        protected void btnBackLine_Click(object sender, EventArgs e)
        {
            ReceiptText_LoadComboStatus();
            ReceiptText_PrepareToInsert();
            pnlLines.Visible = true;
            pnlLinesIns.Visible = false;
        }

        /// <summary>
        /// Hides the line editor without changing the list panel.
        /// </summary>
        protected void tbSelectLine(object sender, EventArgs e)
        {
            pnlLinesIns.Visible = false;        
        }

        #endregion

        #region Form Dependencies Events

        #region Receipt/Device Relation
                
        protected void btnBack_ReceiptDevive_Click(object sender, EventArgs e)
        {
            GoBackPage();
        }

        /// <summary>
        /// Saves the device relation with the schedule fields shown on the device tab.
        /// </summary>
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

        #region Methods

        #region Receipt/Device

        #region Events

        /// <summary>
        /// Builds one field set per related device, all with the same schedule taken from the date,
        /// hour and weekday controls, and sends them to PosDeviceXReceipt. An empty related list
        /// stops with a NoDeviceValues alert and calls neither Update nor Insert.
        /// </summary>
        private void Interface_ReceiptDevice_SaveRegister()
        {
            OperationResult lReturn;
            DataFieldCollection lData = new DataFieldCollection();
            DataFieldCollection lFields;
            List<DataFieldCollection> TableList = new List<DataFieldCollection>();

            // The related list box is the only source of device codes, so devices removed from it
            // on the client side of a postback are not saved.
            foreach (ListItem itm in lstRelatedDevices.Items)
            {
                lFields = new DataFieldCollection();
                lFields.Add(TableDefinitions.PosDeviceXReceiptTd._PD_CODE, itm.Value);

                // An empty date box stores null; otherwise the parsed date, without its time, is
                // converted to a Julian day number.
                if (!String.IsNullOrEmpty(TextStartDate.Text))
                    lFields.Add(TableDefinitions.PosDeviceXReceiptTd._PDR_STARTDATE, Julian.ToJulianV2(Convert.ToDateTime(TextStartDate.Text).Date));
                else
                    lFields.Add(TableDefinitions.PosDeviceXReceiptTd._PDR_STARTDATE, null);

                // The hour text is prefixed with a fixed date so Convert.ToDateTime parses a full
                // date and time. "1/1/1900" reads the same under day-first and month-first
                // cultures, and only the time part is converted.
                if (!String.IsNullOrEmpty(TextStartHour.Text))
                    lFields.Add(TableDefinitions.PosDeviceXReceiptTd._PDR_STARTTIME, Julian.TimeToJulian(Convert.ToDateTime("1/1/1900 " + TextStartHour.Text)));
                else
                    lFields.Add(TableDefinitions.PosDeviceXReceiptTd._PDR_STARTTIME, null);

                lFields.Add(TableDefinitions.PosDeviceXReceiptTd._PDR_REGDATE, DateTime.Now);
                lFields.Add(TableDefinitions.PosDeviceXReceiptTd._PDR_REGUSER, SessionUser.TruncName);

                if (!String.IsNullOrEmpty(txtEndDate.Text))
                    lFields.Add(TableDefinitions.PosDeviceXReceiptTd._PDR_ENDDATE, Julian.ToJulianV2(Convert.ToDateTime(txtEndDate.Text).Date));
                else
                    lFields.Add(TableDefinitions.PosDeviceXReceiptTd._PDR_ENDDATE, null);

                if (!String.IsNullOrEmpty(txtEndHour.Text))
                    lFields.Add(TableDefinitions.PosDeviceXReceiptTd._PDR_ENDTIME, Julian.TimeToJulian(Convert.ToDateTime("1/1/1900 " + txtEndHour.Text)));
                else
                    lFields.Add(TableDefinitions.PosDeviceXReceiptTd._PDR_ENDTIME, null);

                lFields.Add(TableDefinitions.PosDeviceXReceiptTd._PDR_STATUS, ddlStatus.SelectedValue);
                // Convert.ToDecimal on a bool gives 1 for checked and 0 for unchecked, so each
                // weekday is stored as 1 or 0.
                lFields.Add(TableDefinitions.PosDeviceXReceiptTd._PDR_SUNDAY, Convert.ToDecimal(chkSunday.Checked));
                lFields.Add(TableDefinitions.PosDeviceXReceiptTd._PDR_MONDAY, Convert.ToDecimal(chkMonday.Checked));
                lFields.Add(TableDefinitions.PosDeviceXReceiptTd._PDR_TUESDAY, Convert.ToDecimal(chkTuesday.Checked));
                lFields.Add(TableDefinitions.PosDeviceXReceiptTd._PDR_WEDNESDAY, Convert.ToDecimal(chkWednesday.Checked));
                lFields.Add(TableDefinitions.PosDeviceXReceiptTd._PDR_THURSDAY, Convert.ToDecimal(chkThursday.Checked));
                lFields.Add(TableDefinitions.PosDeviceXReceiptTd._PDR_FRIDAY, Convert.ToDecimal(chkFriday.Checked));
                lFields.Add(TableDefinitions.PosDeviceXReceiptTd._PDR_SATURDAY, Convert.ToDecimal(chkSaturday.Checked));
                lFields.Add(TableDefinitions.PosDeviceXReceiptTd._PRT_CODE, 1);

                // The receipt key is attached to each device row only when the receipt has been
                // saved.
                if (hidRowEditId.Value.DBToDecimal() > 0)
                    lFields.Add(TableDefinitions.PosDeviceXReceiptTd._PR_CODE, hidRowEditId.Value.DBToDecimal());

                TableList.Add(lFields);
            }


            // With a saved receipt, the receipt key and the full list go to Update; otherwise the
            // list goes to Insert without a receipt key.
            if (hidRowEditId.Value.DBToDecimal() > 0)
            {
                lData.Add(TableDefinitions.PosReceiptTd._PR_CODE, hidRowEditId.Value.DBToDecimal());

                if (TableList.Count > 0)
                    lReturn = CYREVIA.Mercury.DataObjects.PosDeviceXReceipt.Update(LocalInstance.ConnectionInfo, lData, TableList);
                else
                {
                    MasterPage.JavaScriptAlert(GetLocalResourceObject("NoDeviceValues").ToString(), BaseMaster.JavaScriptAlertType.Error);
                    return;
                }
            }
            else
            {
                if (TableList.Count > 0)
                    lReturn = CYREVIA.Mercury.DataObjects.PosDeviceXReceipt.Insert(LocalInstance.ConnectionInfo, TableList);
                else
                {
                    MasterPage.JavaScriptAlert(GetLocalResourceObject("NoDeviceValues").ToString(), BaseMaster.JavaScriptAlertType.Error);
                    return;
                }
            }
            // On success, gRowEditId is set from the hidden field and the device tab is reloaded
            // from the database, so the boxes show what was stored.
            if (lReturn.IsValid)
            {
                MasterPage.JavaScriptAlert(lReturn.GetOperationMessages(), BaseMaster.JavaScriptAlertType.Success);
                gRowEditId = hidRowEditId.Value.DBToDecimal();
                ReceiptDevice_PrepareToUpdate();
             }
            else
            {                
                MasterPage.JavaScriptAlert(lReturn.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
            }
        }

        #endregion

        #region PrepareFormMethods (Mapping Methods)

        /// <summary>
        /// Clears the schedule fields and fills the available list from active devices, used when
        /// the receipt has no device relations yet.
        /// </summary>
        private void ReceiptDevice_PrepareToInsert()
        {
            btnConfirm.Text = GetLocalResourceObject("btnConfirm.Insert.Text").ToString();

            TextStartDate.Text = String.Empty;
            TextStartHour.Text = String.Empty;
            txtEndDate.Text = String.Empty;
            txtEndHour.Text = String.Empty;
            lstAvaliableDevices.ClearSelection();
            
            ReceiptDevice_LoadListDevices();
        }

        /// <summary>
        /// Every available item is added to the related ones, skipping those already related.
        /// </summary>
        private void Interface_InsertAllDevices()
        {
            foreach (ListItem itm in lstAvaliableDevices.Items)
            {
                if (!(lstRelatedDevices.Items.Contains(itm)))
                    lstRelatedDevices.Items.Add(itm);
            }

            ReloadListBoxs();
        }

        /// <summary>
        /// Moves the selected available items that have a non-empty value to the related list,
        /// skipping any the related list already contains, then rebuilds the available list.
        /// </summary>
        private void Interface_InsertSelectedDevices()
        {
            foreach (ListItem itm in lstAvaliableDevices.Items)
            {
                if (itm.Selected && !String.IsNullOrEmpty(itm.Value))
                {
                    if (!(lstRelatedDevices.Items.Contains(itm)))
                        lstRelatedDevices.Items.Add(itm);
                }
            }

            ReloadListBoxs();
        }

        /// <summary>
        /// Empties the related list; the rebuild then returns every active device to the available
        /// list.
        /// </summary>
        private void Interface_RemoveAllDevices()
        {
            lstRelatedDevices.Items.Clear();
            ReloadListBoxs();
        }

        /// <summary>
        /// Removes the selected related items in place, then rebuilds the available list so they
        /// reappear there.
        /// </summary>
        private void Interface_RemoveSelectedDevices()
        {
            for (int i = 0; i < lstRelatedDevices.Items.Count; i++)
            {
				if (lstRelatedDevices.Items[i].Selected)
				{
                    lstRelatedDevices.Items.Remove(lstRelatedDevices.Items[i]);
					// Removing shifts later items down one place, so the index is stepped back to
					// test the item that moved into this slot. For example, with A and B both
					// selected, removing A puts B at index 0, which is tested next.
					i--;
				}
            }

            ReloadListBoxs();
        }

        /// <summary>
        /// Keeps the two boxes disjoint: the available list is refilled from active devices, then
        /// every item also in the related list is taken out.
        /// </summary>
        private void ReloadListBoxs()
        {
            lstAvaliableDevices.Items.Clear();

            ReceiptDevice_LoadListDevices();
            // Matching uses ListItem equality, so a related item is removed from the available
            // list when an equal item is found there.
            foreach (ListItem itm in lstRelatedDevices.Items)
            {
                if (lstAvaliableDevices.Items.Contains(itm))
                        lstAvaliableDevices.Items.Remove(itm);
            }
        }

        /// <summary>
        /// Loads the stored device relation for the receipt in txtID. If rows exist, it fills both
        /// boxes and takes the schedule from the first row; if none exist, it falls back to the
        /// insert state.
        /// </summary>
        private void ReceiptDevice_PrepareToUpdate()
        {
            btnConfirm.Text = GetLocalResourceObject("btnConfirm.Update.Text").ToString();

            OperationResult lReturn;
            DataFieldCollection lFilterParams = new DataFieldCollection();

            // The filter uses txtID instead of gRowEditId, so the form must already show the
            // receipt key when this runs.
            lFilterParams.Add(TableDefinitions.PosDeviceXReceiptTd._PR_CODE, txtID.Text.DBToDecimal());

            lReturn = CYREVIA.Mercury.DataObjects.PosDeviceXReceipt.List(LocalInstance.ConnectionInfo, lFilterParams);

            if (lReturn.IsValid)
            {
                DataTable lDataTable = (DataTable)lReturn.ReturnObject;

                if (lDataTable.Rows.Count > 0)
                {
                    // The related list is filled first and the available list is then refilled in
                    // full, so the final ReloadListBoxs is needed to take the related devices back
                    // out.
                    ReceiptDevice_LoadListDevicesSelected();
                    ReceiptDevice_LoadListDevices();
                    ReloadListBoxs();

                    // Stored day numbers are converted to UInt16, so they must fit in 0 to 65535.
                    // An out-of-range value throws. A DBNull leaves the date field empty.
                    TextStartDate.Text = lDataTable.Rows[0][TableDefinitions.PosDeviceXReceiptTd._PDR_STARTDATE.Name] == DBNull.Value ? String.Empty : Julian.ToDate(Convert.ToUInt16(lDataTable.Rows[0][TableDefinitions.PosDeviceXReceiptTd._PDR_STARTDATE.Name])).ToShortDateString();
                    // Time values are converted to UInt16 before becoming a time, and the short
                    // time text is padded to five characters, so "9:30" becomes "09:30".
                    TextStartHour.Text = Julian.JulianToTime(lDataTable.Rows[0][TableDefinitions.PosDeviceXReceiptTd._PDR_STARTTIME.Name].DBToUInt16()).ToShortTimeString().PadLeft(5, '0');
                    txtEndDate.Text = lDataTable.Rows[0][TableDefinitions.PosDeviceXReceiptTd._PDR_ENDDATE.Name] == DBNull.Value ? String.Empty : Julian.ToDate(Convert.ToUInt16(lDataTable.Rows[0][TableDefinitions.PosDeviceXReceiptTd._PDR_ENDDATE.Name])).ToShortDateString();
                    txtEndHour.Text = Julian.JulianToTime(lDataTable.Rows[0][TableDefinitions.PosDeviceXReceiptTd._PDR_ENDTIME.Name].DBToUInt16()).ToShortTimeString().PadLeft(5, '0');
                    // Convert.ToBoolean treats any nonzero stored number as checked, so the 1 or 0
                    // written on save maps back to checked or unchecked.
                    chkSunday.Checked = Convert.ToBoolean(lDataTable.Rows[0][TableDefinitions.PosDeviceXReceiptTd._PDR_SUNDAY.Name]);
                    chkMonday.Checked = Convert.ToBoolean(lDataTable.Rows[0][TableDefinitions.PosDeviceXReceiptTd._PDR_MONDAY.Name]);
                    chkTuesday.Checked = Convert.ToBoolean(lDataTable.Rows[0][TableDefinitions.PosDeviceXReceiptTd._PDR_TUESDAY.Name]);
                    chkWednesday.Checked = Convert.ToBoolean(lDataTable.Rows[0][TableDefinitions.PosDeviceXReceiptTd._PDR_WEDNESDAY.Name]);
                    chkThursday.Checked = Convert.ToBoolean(lDataTable.Rows[0][TableDefinitions.PosDeviceXReceiptTd._PDR_THURSDAY.Name]);
                    chkFriday.Checked = Convert.ToBoolean(lDataTable.Rows[0][TableDefinitions.PosDeviceXReceiptTd._PDR_FRIDAY.Name]);
                    chkSaturday.Checked = Convert.ToBoolean(lDataTable.Rows[0][TableDefinitions.PosDeviceXReceiptTd._PDR_SATURDAY.Name]);                    
                }
                else
                {
                    // A receipt with no stored relations gets an empty schedule and the full list
                    // of active devices.
                    ReceiptDevice_PrepareToInsert();
                }
            }
            else
            {
                MasterPage.JavaScriptAlert(lReturn.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
            }
        }

        #endregion

        #region Activate List

        /// <summary>
        /// Binds the available list to the active devices, with the device code as value and the
        /// description as text.
        /// </summary>
        private void ReceiptDevice_LoadListDevices()
        {
            try
            {
                // The list is cleared before the query, so it stays empty if the query or the cast
                // throws before binding.
                lstAvaliableDevices.Items.Clear();

                DataFieldCollection lDataFieldCollection = new DataFieldCollection();

                lstAvaliableDevices.DataValueField = TableDefinitions.PosDeviceTd._PD_CODE.Name;
                lstAvaliableDevices.DataTextField = TableDefinitions.PosDeviceTd._PD_DESC.Name;
                lstAvaliableDevices.DataSource = ((DataTable)CYREVIA.Mercury.DataObjects.PosDevice.ActiveList(LocalInstance.ConnectionInfo).ReturnObject);
                lstAvaliableDevices.DataBind();
            }
            catch (Exception exc)
            {
                MasterPage.JavaScriptAlert(exc.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Binds the related list to the relation rows for the receipt in hidRowEditId, using the
        /// same value and text columns as the available list, then removes those devices from the
        /// available list.
        /// </summary>
        private void ReceiptDevice_LoadListDevicesSelected()
        {
            try
            {
                lstRelatedDevices.Items.Clear();
                
                DataFieldCollection lDataFieldCollection = new DataFieldCollection();

                // The key comes from the hidden field, so this works on postbacks after gRowEditId
                // has been reset.
                lDataFieldCollection.Add(TableDefinitions.PosDeviceXReceiptTd._PR_CODE, hidRowEditId.Value.DBToDecimal());
                lstRelatedDevices.DataValueField = TableDefinitions.PosDeviceTd._PD_CODE.Name;
                lstRelatedDevices.DataTextField = TableDefinitions.PosDeviceTd._PD_DESC.Name;
                lstRelatedDevices.DataSource = ((DataTable)CYREVIA.Mercury.DataObjects.PosDeviceXReceipt.List(LocalInstance.ConnectionInfo, lDataFieldCollection).ReturnObject);
                lstRelatedDevices.DataBind();
                // Rebuilding here keeps the boxes disjoint even when this method is called on its
                // own.
                ReloadListBoxs();
            }
            catch (Exception exc)
            {
                MasterPage.JavaScriptAlert(exc.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }

        #endregion

        #endregion

        #endregion

        #endregion

        #region Receipt Text

        #region Methods

        #region Load ComboBox Methods

        /// <summary>
        /// Fills the line status combo with "-1" at index 0, then "A" and "I", so index 1 is
        /// active.
        /// </summary>
        private void ReceiptText_LoadComboStatus()
        {
            DropDownList1.Items.Clear();
            DropDownList1.Items.Add(new ListItem(GetLocalResourceObject("SelectStatusAll").ToString(), "-1"));
            DropDownList1.Items.Add(new ListItem(GetLocalResourceObject("SelectStatusActive").ToString(), "A"));
            DropDownList1.Items.Add(new ListItem(GetLocalResourceObject("SelectStatusInactive").ToString(), "I"));
        }

        private void ReceiptText_LoadComboStatusUpdate()
        {
            DropDownList1.Items.Clear();
            DropDownList1.Items.Add(new ListItem(GetLocalResourceObject("SelectStatusActive").ToString(), "A"));
            DropDownList1.Items.Add(new ListItem(GetLocalResourceObject("SelectStatusInactive").ToString(), "I"));
        }

        #endregion

        #region Controls Event Methods

        /// <summary>
        /// Reads the same RowEditId query value as LoadEditMode and sets the receipt key the same
        /// way, but prepares the line editor instead of the main form.
        /// </summary>
        private void ReceiptText_LoadEditMode()
        {
            bool lIsEditMode;

            // Query String 'RowEditID' - Entry Is Auto Select On ADD
            if (Request.QueryString["RowEditId"] == null || String.IsNullOrEmpty(Request.QueryString["RowEditId"].ToString()))
            {
                lIsEditMode = false;
                hidRowEditId.Value = (0).ToString();
            }
            else
            {
                lIsEditMode = true;
                gRowEditId = Request.QueryString["RowEditId"].DBToDecimal();
                hidRowEditId.Value = gRowEditId.ToString();
            }

            // Decide How The Form Will Load - In Update Or Insert Mode
            if (lIsEditMode)
                ReceiptText_PrepareToUpdate();
            else
                ReceiptText_PrepareToInsert();
        }

        /// <summary>
        /// Loads one text line, matched by the receipt key in txtID and by gReceiptTextRowEditId,
        /// into the line editor and records its line number in ReceiptText_RowEditID for the update
        /// path.
        /// </summary>
        private void ReceiptText_PrepareToUpdate()
        {
            OperationResult lReturn;
            DataFieldCollection lFilterParams = new DataFieldCollection();

            decimal PR_ID = Convert.ToDecimal(txtID.Text);

            ReceiptText_btnSave.Text = GetLocalResourceObject("btnSave.Update.Text").ToString();
            ReceiptText_LoadComboStatusUpdate();

            lFilterParams = new DataFieldCollection();
            lFilterParams.Add(TableDefinitions.PosReceiptTd._PR_CODE, PR_ID);
            // Both filters are needed because a line number is looked up within one receipt.
            lFilterParams.Add(TableDefinitions.PosReceiptTextTd._PRT_LINENBR, gReceiptTextRowEditId);

            lReturn = CYREVIA.Mercury.DataObjects.PosReceiptText.List(LocalInstance.ConnectionInfo, lFilterParams);

            if (lReturn.IsValid)
            {
                DataTable lDataTable = (DataTable)lReturn.ReturnObject;

                if (lDataTable.Rows.Count > 0)
                {
                    ReceiptText_ID.Text = lDataTable.Rows[0][TableDefinitions.PosReceiptTextTd._PRT_LINENBR.Name].ToString();
                    ReceiptText_text.Text = lDataTable.Rows[0][TableDefinitions.PosReceiptTextTd._PRT_TEXT.Name].ToString();
                    DropDownList1.SelectedValue = lDataTable.Rows[0][TableDefinitions.PosReceiptTextTd._PRT_STATUS.Name].ToString();
                    // A flag counts only when its text is exactly "1". Each box is set from the
                    // loaded line, checked or cleared.
                    rblHeader.Checked = lDataTable.Rows[0][TableDefinitions.PosReceiptTextTd._PRT_HEADERFLAG.Name].ToString() == "1";
                    rblFooter.Checked = lDataTable.Rows[0][TableDefinitions.PosReceiptTextTd._PRT_FOOTERFLAG.Name].ToString() == "1";
                    // Storing the loaded line number here puts the next save on the update path
                    // and keeps the original number, even if the user changes the number box.
                    ReceiptText_RowEditID.Value = ReceiptText_ID.Text;
                }
                else
                {
                    MasterPage.JavaScriptAlert(GetLocalResourceObject("REGISTER_NON_EXISTS").ToString(), BaseMaster.JavaScriptAlertType.Success);
                }
            }
            else
            {
                MasterPage.JavaScriptAlert(lReturn.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Resets the line editor for a new line. ReceiptText_RowEditID is set to "0" so the next
        /// save takes the insert path.
        /// </summary>
        private void ReceiptText_PrepareToInsert()
        {
            ReceiptText_btnSave.Text = GetLocalResourceObject("btnSave.Insert.Text").ToString();

            ReceiptText_ID.Text = String.Empty;
            ReceiptText_text.Text = String.Empty;
            DropDownList1.ClearSelection();
            DropDownList1.Enabled = true;
            
            rblFooter.Checked = false;
            rblHeader.Checked = false;

            ReceiptText_RowEditID.Value = "0";

            // Index 1 is "A" in the list from ReceiptText_LoadComboStatus, so a new line is fixed
            // to active.
            DropDownList1.SelectedIndex = 1;
            DropDownList1.Enabled = false;
        }

        /// <summary>
        /// Appends one message for each failed check to the list passed in and returns that same
        /// list as ErrorsList. The checks are: at least one of header or footer, a line number that
        /// is not blank, and text that is not blank. Spaces alone count as blank.
        /// </summary>
        private void ValidateReceiptText(List<String> Field, out bool lValid, out List<String> ErrorsList)
        {
            lValid = true;

            if (rblHeader.Checked == false && rblFooter.Checked == false)
            {
                lValid = false;
                Field.Add(GetLocalResourceObject("NoCheckedFooterOrHeader").ToString());
            }

            if (String.IsNullOrEmpty(ReceiptText_ID.Text.Trim()))
            {
                lValid = false;
                Field.Add(GetLocalResourceObject("LineNumber").ToString());
            }
            
            if (String.IsNullOrEmpty(ReceiptText_text.Text.Trim()))
            {
                lValid = false;
                Field.Add(GetLocalResourceObject("LineText").ToString());
            }   

            // ErrorsList is the same instance as Field, so the caller's lErrorFields already holds
            // the messages.
            ErrorsList = Field;
        }

        /// <summary>
        /// Saves the line in the editor. The field set is built before validation, and the stored
        /// line number in ReceiptText_RowEditID picks the update path when greater than zero or the
        /// insert path otherwise.
        /// </summary>
        private void ReceiptText_Interface_SaveRegister()
        {
            OperationResult lReturn = null;
            DataFieldCollection lDataFields;
            List<string> lErrorFields = new List<string>(); // Contains The List Of Error Fields
            List<string> lErrorsList;

            lDataFields = new DataFieldCollection();
            lDataFields.Add(TableDefinitions.PosReceiptTextTd._PRT_LINENBR, ReceiptText_ID.Text.DBToDecimal());
            lDataFields.Add(TableDefinitions.PosReceiptTextTd._PR_CODE, txtID.Text.DBToDecimal());
            lDataFields.Add(TableDefinitions.PosReceiptTextTd._PRT_TEXT, ReceiptText_text.Text);
            if (ddlStatus.SelectedValue.ToString() != "-1")
            {
                lDataFields.Add(TableDefinitions.PosReceiptTextTd._PRT_STATUS, DropDownList1.SelectedValue.ToString());
            }
            else
            {
                lDataFields.Add(TableDefinitions.PosReceiptTextTd._PRT_STATUS, null);
            }
            if (rblHeader.Checked)
                lDataFields.Add(TableDefinitions.PosReceiptTextTd._PRT_HEADERFLAG, 1);
            else
                lDataFields.Add(TableDefinitions.PosReceiptTextTd._PRT_HEADERFLAG, 0);
            if (rblFooter.Checked)
                lDataFields.Add(TableDefinitions.PosReceiptTextTd._PRT_FOOTERFLAG, 1);
            else
                lDataFields.Add(TableDefinitions.PosReceiptTextTd._PRT_FOOTERFLAG, 0);
            
            lDataFields.Add(TableDefinitions.PosReceiptTextTd._PRT_REGDATE, DateTime.Now);
            lDataFields.Add(TableDefinitions.PosReceiptTextTd._PRT_REGUSER, SessionUser.TruncName);
            
            // Size, font and style values are fixed here on every save, so an update overwrites
            // them with these defaults.
            lDataFields.Add(TableDefinitions.PosReceiptTextTd._PRT_SIZE, 10);
            lDataFields.Add(TableDefinitions.PosReceiptTextTd._PRT_FONT, "arial");
            lDataFields.Add(TableDefinitions.PosReceiptTextTd._PRT_BOLD, 0);
            lDataFields.Add(TableDefinitions.PosReceiptTextTd._PRT_ITALIC, 0);
            lDataFields.Add(TableDefinitions.PosReceiptTextTd._PRT_UNDERLINE, 0);
            lDataFields.Add(TableDefinitions.PosReceiptTextTd._PRT_STRIKETHROUGH, 0);

            bool lFormValid;
            ValidateReceiptText(lErrorFields, out lFormValid, out lErrorsList);

            if (lFormValid)
            {
                // Update path: a line is in edit when its stored original number is greater than
                // zero.
                if (ReceiptText_RowEditID.Value.DBToDecimal() > 0)
                {
                    lDataFields.Remove(TableDefinitions.PosReceiptTextTd._PRT_LINENBR);
                    lDataFields.Add(TableDefinitions.PosReceiptTextTd._NEWPRT_LINENBR, ReceiptText_ID.Text.DBToDecimal());
                    lDataFields.Add(TableDefinitions.PosReceiptTextTd._PRT_LINENBR, ReceiptText_RowEditID.Value.DBToDecimal());
                    lReturn = CYREVIA.Mercury.DataObjects.PosReceiptText.Update(LocalInstance.ConnectionInfo, lDataFields);

                    if (lReturn.IsValid)
                    {
                        MasterPage.JavaScriptAlert(lReturn.GetOperationMessages(), BaseMaster.JavaScriptAlertType.Success);
                        Interface_LoadPos_ReceiptTextList();
                        // After an update the grid is reloaded and PrepareToUpdate reloads the
                        // receipt, which also shows the line list and hides the editor.
                        PrepareToUpdate();
                    }
                    else
                    {
                        MasterPage.JavaScriptAlert(lReturn.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
                    }
                }
                else
                {
                    // Insert path: the receipt is searched for an existing line with the typed
                    // number, and the insert goes ahead only when none is found.
                    DataFieldCollection lFilterParams;
                    lFilterParams = new DataFieldCollection();
                    lFilterParams.Add(TableDefinitions.PosReceiptTextTd._PRT_LINENBR, ReceiptText_ID.Text.DBToDecimal());
                    lFilterParams.Add(TableDefinitions.PosReceiptTextTd._PR_CODE, txtID.Text.DBToDecimal());
                    DataTable lDataTable;
                    lDataTable = (DataTable)CYREVIA.Mercury.DataObjects.PosReceiptText.List(LocalInstance.ConnectionInfo, lFilterParams).ReturnObject;

                    // Any existing row with the same line number and receipt blocks the insert and
                    // shows RegistryAlreadyExist.
                    if (lDataTable.Rows.Count == 0)
                    {
                        lReturn = CYREVIA.Mercury.DataObjects.PosReceiptText.Insert(LocalInstance.ConnectionInfo, lDataFields);
                        if (lReturn.IsValid)
                        {
                            MasterPage.JavaScriptAlert(lReturn.GetOperationMessages(), BaseMaster.JavaScriptAlertType.Success);
                            // PrepareToUpdate reloads the grid and switches back to the line list.
                            PrepareToUpdate();
                        }
                        else
                        {
                            MasterPage.JavaScriptAlert(lReturn.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
                        }
                    }
                    else
                    {
                        MasterPage.JavaScriptAlert(GetLocalResourceObject("RegistryAlreadyExist").ToString(), BaseMaster.JavaScriptAlertType.Error);
                    }
                }
            }
            else
            {
                // Shows one alert per failed check, each made of the "Required" resource text
                // followed by the field message.
                foreach (string err in lErrorFields)
                {
                    MasterPage.JavaScriptAlert(GetLocalResourceObject("Required") + err, BaseMaster.JavaScriptAlertType.Error);
                }
            }
        }
        #endregion

        #endregion

        #endregion

        #endregion

        #region IPaging Methods

        // Interface For Paging Of Results  
        public void PopulateSource(CYREVIA.Framework.DataBase.Data.Paging paging)
        {
            // The paging argument is not read; the grid is reloaded for the page the pager control
            // reports.
            Interface_LoadPos_ReceiptTextList(Wuc_Paginacao1.atualpage);
        }

        #endregion

        
}
}
