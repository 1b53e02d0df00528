/*
 * Inserts or edits one ClrControl record, which holds a period, a start date, an end date and a
 * status. On the first request LoadEditMode reads RowEditId from the query string, stores it in
 * the hidden field hidRowEditId and prepares the form for insert or update. ASP.NET builds a new
 * page object for each request, so the hidden field carries the record id across postbacks, not
 * the page field gRowEditId. The save button builds a field collection from the controls and
 * passes it to ClrControl.SaveRegister, adding the id only in edit mode. After a save the form is
 * reloaded or cleared, and the back button returns to the list page.
 */
namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    using System;
    using System.Data;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using MasterPages;

    using DataObjects;
    using DataObjects.WebAdminExternalInterfaces;

    public partial class ControlForm : BaseSeltefenPage, System.Web.SessionState.IRequiresSessionState
    {
        #region [ Wuc Control Implementation ]

        /// <summary>
        /// Hides the base member and returns the request's profile cast to Profile_Default.
        /// </summary>
        protected new Profile_Default Profile
        {
            get { return (Profile_Default)Context.Profile; }
        }

        protected new HttpApplication ApplicationInstance
        {
            get { return Context.ApplicationInstance; }
        }

        #endregion [ Wuc Control Implementation ]

        #region [ Methods ]

        /// <summary>
        /// Fills the status list with the codes O, P, X and Z and their localized labels. There is
        /// no placeholder item here, so one real status is always selected.
        /// </summary>
        private void LoadComboStatus()
        {
            ddlStatus.Items.Clear();
            ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("status_O").ToString(),"O"));
            ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("status_P").ToString(), "P"));
            ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("status_X").ToString(), "X"));
            ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("status_Z").ToString(), "Z"));
        }

        private void Interface_LoadPage()
        {
            try
            {
                HasValidation = true;
                HasCalendar = true;
                HasMaskedInput = true;
                LoadHeader();
                // Edit mode is decided only on the first request. On postbacks the text boxes keep
                // their posted values and the hidden field keeps the id.
                if (!Page.IsPostBack) 
                {
                    LoadEditMode();
                }
                // Runs after LoadEditMode, so on the first request the hidden field is already set
                // when the heading is chosen.
                SetPageH3();
            }
            catch (Exception ex)
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(ex.Message);
            }
        }

        private void SetPageH3()
        {
            // Compares the hidden field, as text, with "0". An id of 15 gives the edit heading,
            // and 0 gives the insert heading.
            if (hidRowEditId.Value.ToString().Trim() != 0.ToString())
                ((BaseMaster)MasterPage).PageH3 = GetLocalResourceObject("PageH3Edit").ToString();
            else
                ((BaseMaster)MasterPage).PageH3 = GetLocalResourceObject("PageH3Insert").ToString();
        }

        private void LoadEditMode()
        {
            bool Editmode;
            // A missing or empty RowEditId means insert, and the hidden field is set to 0. For
            // ControlForm.aspx?RowEditId=15, DBToDecimal parses 15, which is written to both
            // gRowEditId and the hidden field.
            if (Request.QueryString["RowEditId"] == null || string.IsNullOrEmpty(Request.QueryString["RowEditId"].ToString()))
            {
                Editmode = false;
                hidRowEditId.Value = 0.ToString(); 
            }
            else
            {
                Editmode = true;
                gRowEditId = Request.QueryString["RowEditId"].DBToDecimal();
                hidRowEditId.Value = gRowEditId.ToString();
            }

            if (!Editmode)
                PrepareToInsert();
            else
                PrepareToUpdate();
        }

        /// <summary>
        /// Clears the form for a new record and hides the status block. Interface_SaveRegister
        /// reads the hidden block as the signal to store the Open status.
        /// </summary>
        private void PrepareToInsert()
        {
            btnSave.Text = GetLocalResourceObject("btnSave.Insert.Text").ToString();
            txtPeriod.Text = string.Empty;
            txtStartDate.Text = string.Empty;
            txtEndDate.Text = string.Empty;
            divStatus.Visible = false;
            txtPeriod.Focus();
        }

        /// <summary>
        /// Loads the record named by gRowEditId, so that field must be set first; LoadEditMode and
        /// Interface_SaveRegister both set it. A failed read shows the error messages. A valid
        /// result with no row shows a not-found notice and leaves the text boxes unchanged.
        /// </summary>
        private void PrepareToUpdate()
        {
            btnSave.Text = GetLocalResourceObject("btnSave.Update.Text").ToString();
            var result = ClrControl.GetRow(LocalInstance.ConnectionInfo, gRowEditId);
            if (result.IsValid)
            {
                var row = (DataRow)result.ReturnObject;
                if (row != null)
                {
                    // Fills the status list before setting its selection, so the stored code has
                    // an item to match.
                    LoadComboStatus();
                    txtPeriod.Text = row[TableDefinitions.ClrControlTd._CLRC_PERIOD.Name].ToString();
                    // Each date is read as text, parsed by Convert.ToDateTime under the current
                    // culture, and shown in the configured DateTimeOutPut format.
                    txtStartDate.Text = Convert.ToDateTime(row[TableDefinitions.ClrControlTd._CLRC_STARTDATE.Name].ToString()).ToString(LocalInstance.ValidatedSettings.DateTimeOutPut);
                    txtEndDate.Text = Convert.ToDateTime(row[TableDefinitions.ClrControlTd._CLRC_ENDDATE.Name].ToString()).ToString(LocalInstance.ValidatedSettings.DateTimeOutPut);
                    ddlStatus.SelectedValue = row[TableDefinitions.ClrControlTd._CLRC_STATUS.Name].ToString();
                    txtPeriod.Focus();
                }
                else
                {
                    ((BaseMaster)MasterPage).JavaScriptAlert(GetLocalResourceObject("REGISTER_NON_EXISTS").ToString(), BaseMaster.JsMessageIconTypes.Info);
                }
            }
            else
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(result.GetErrorMessages());
            }

        }

        /// <summary>
        /// Builds one field collection from the form, stamps it with the current time and the
        /// session user, and adds the id only when editing.
        /// </summary>
        private void Interface_SaveRegister()
        {
            OperationResult result;
            bool Editmode = false;

            DataFieldCollection dataFields = new DataFieldCollection();
            dataFields.Add(TableDefinitions.ClrControlTd._CLRC_PERIOD, this.txtPeriod.Text);
            // A blank date box is sent as null instead of an empty string. Non-blank text is
            // passed unparsed, leaving conversion to the data layer.
            if (txtStartDate.Text.Trim() != string.Empty)
                dataFields.Add(TableDefinitions.ClrControlTd._CLRC_STARTDATE, this.txtStartDate.Text);
            else
                dataFields.Add(TableDefinitions.ClrControlTd._CLRC_STARTDATE, null);
            if (txtEndDate.Text.Trim() != string.Empty)
                dataFields.Add(TableDefinitions.ClrControlTd._CLRC_ENDDATE, this.txtEndDate.Text);
            else
                dataFields.Add(TableDefinitions.ClrControlTd._CLRC_ENDDATE, null);
            // When the status block is hidden, as PrepareToInsert leaves it, the record is saved
            // as Open. Otherwise the chosen code O, P, X or Z is sent.
            if (!divStatus.Visible)
                dataFields.Add(TableDefinitions.ClrControlTd._CLRC_STATUS, TableDefinitions.ClrControlTd.Status.Open);
            else
                dataFields.Add(TableDefinitions.ClrControlTd._CLRC_STATUS, ddlStatus.SelectedValue);
            dataFields.Add(TableDefinitions.ClrControlTd._CLRC_REGDATE, DateTime.Now);
            dataFields.Add(TableDefinitions.ClrControlTd._CLRC_REGUSER, SessionUser.TruncName);

            // A hidden id of 0 adds no id field and counts as an insert. An id of 15 adds CLRC_ID
            // 15 and counts as an edit.
            if (hidRowEditId.Value.DBToDecimal() > 0)
            {
                dataFields.Add(TableDefinitions.ClrControlTd._CLRC_ID, hidRowEditId.Value.DBToDecimal());
                Editmode = true;
            }

            result = ClrControl.SaveRegister(LocalInstance.ConnectionInfo, dataFields);

            if (result.IsValid)
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(result.GetOperationMessages(), BaseMaster.JsMessageIconTypes.Info);
                // After an update, gRowEditId is set again from the hidden field, because that
                // field does not survive between requests, and then the record is reread. After an
                // insert the form is cleared and the hidden id stays 0, so the next save inserts
                // another record.
                if (Editmode)
                { 
                    gRowEditId = hidRowEditId.Value.Trim().DBToDecimal();    
                    PrepareToUpdate();
                }
                else
                    PrepareToInsert();
           }
            else
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(result.GetErrorMessages());    
            }
        }
        #endregion [ Methods ]

        #region [ Events ]
        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            Interface_SaveRegister();
        }

        protected void btnBack_Click(object sender, EventArgs e)
        {
            // Builds the list page address from the master page's base URL.
            string sURL = ((BaseMaster)MasterPage).BaseURL + "Seltefen/Admin/ClrControl/ControlList.aspx";
            Response.Redirect(sURL);
        }
        #endregion [ Events ]
        #region Components
        /// <summary>
        /// Holds the record id across postbacks; 0 means insert mode.
        /// </summary>
        protected HiddenField hidRowEditId;
        protected Literal litPeriod;
        protected TextBox txtPeriod;
        protected Label lblPeriod_Rqd;
        protected Literal litDate;
        protected TextBox txtStartDate;
        protected Label lblStartDate_Rqd;
        protected Literal litEndDate;
        protected TextBox txtEndDate;
        protected Label lblEndDate_Rqd;
        protected Literal litStatus;
        protected DropDownList ddlStatus;
        protected Label lblStatus_Rqd;
        protected System.Web.UI.HtmlControls.HtmlGenericControl divStatus;
        protected Button btnSave;
        protected Button btnBack;
        protected System.Web.UI.HtmlControls.HtmlGenericControl fdsMainForm;
        /// <summary>
        /// Record id used by PrepareToUpdate; it is valid only within the current request.
        /// </summary>
        private decimal gRowEditId;
        #endregion Components
    }
}
