/*
 * Provides the code-behind for an ASP.NET Web Forms page that creates or edits one web content
 * record. On the first request it fills the software, group and type drop-downs, then reads
 * RowEditId from the query string. A missing or empty RowEditId puts the page in insert mode with
 * cleared fields; otherwise the record is fetched and copied into the controls. Between requests
 * the record id is carried in the hidden field hidRowEditId. Saving builds a field collection from
 * the controls, passes it to WebContent.SaveRegister and redirects to the list page on success.
 */
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using System;
using System.Data;
using System.Globalization;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class WebContentForm : BaseSeltefenPage
    {
        /// <summary>
        /// Holds the id parsed from the query string, and is read only by PrepareToUpdate during
        /// the first request. A new page object serves each request, so on postbacks this field is
        /// zero and saving relies on hidRowEditId instead.
        /// </summary>
        private decimal gRowEditId;

        #region Profile

        /// <summary>
        /// Hides the base Profile property and returns Context.Profile as DefaultProfile. The
        /// direct cast throws if the configured profile is of another type.
        /// </summary>
        protected new System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return (System.Web.Profile.DefaultProfile)Context.Profile;
            }
        }

        #endregion Profile

        #region Application

        /// <summary>
        /// Hides the base member and returns the application object of the current HTTP context.
        /// </summary>
        protected new System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return Context.ApplicationInstance;
            }
        }

        #endregion Application

        #region Funções e Procedimentos

        /// <summary>
        /// Rebuilds the software list with a "-1" placeholder first, followed by software rows
        /// whose status is "A". The "-1" value is what Interface_SaveRegister and PrepareToUpdate
        /// treat as no selection.
        /// </summary>
        private void LoadComboSoftware()
        {
            DataFieldCollection lDataFieldCollection = new DataFieldCollection();

            ddlSoftware.Items.Clear();
            // Without AppendDataBoundItems, DataBind would replace the placeholder item added
            // below instead of appending the rows after it.
            ddlSoftware.AppendDataBoundItems = true;
            ddlSoftware.DataValueField = TableDefinitions.SoftwaresTd._SF_ID.Name;
            ddlSoftware.DataTextField = TableDefinitions.SoftwaresTd._SF_DESC.Name;
            ddlSoftware.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(),"-1"));

            lDataFieldCollection.Add(TableDefinitions.SoftwaresTd._SF_STATUS, "A");
            ddlSoftware.DataSource = (DataTable)Softwares.List(lDataFieldCollection, LocalInstance.ConnectionInfo).ReturnObject;
            ddlSoftware.DataBind();
        }

        /// <summary>
        /// Follows the same pattern as LoadComboSoftware for groups, filtered on group status "A".
        /// </summary>
        private void LoadComboGroup()
        {
            DataFieldCollection lDataFieldCollection = new DataFieldCollection();

            ddlGroup.Items.Clear();
            ddlGroup.AppendDataBoundItems = true;
            ddlGroup.DataValueField = TableDefinitions.WebContentGroupTd._WCG_ID.Name;
            ddlGroup.DataTextField = TableDefinitions.WebContentGroupTd._WCG_DESC.Name;
            ddlGroup.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(),"-1"));

            lDataFieldCollection.Add(TableDefinitions.WebContentGroupTd._WCG_STATUS, "A");
            ddlGroup.DataSource = (DataTable)WebContentGroup.List(lDataFieldCollection, LocalInstance.ConnectionInfo).ReturnObject;
            ddlGroup.DataBind();
        }

        /// <summary>
        /// Follows the same placeholder pattern, but the field collection stays empty, so no status
        /// filter is passed and every row WebContentType.List returns is listed.
        /// </summary>
        private void LoadComboType()
        {
            DataFieldCollection lDataFieldCollection = new DataFieldCollection();

            ddlType.Items.Clear();
            ddlType.AppendDataBoundItems = true;
            ddlType.DataValueField = TableDefinitions.WebContentTypeTd._WCT_ID.Name;
            ddlType.DataTextField = TableDefinitions.WebContentTypeTd._WCT_DESC.Name;
            ddlType.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));

            ddlType.DataSource = (DataTable)WebContentType.List(lDataFieldCollection, LocalInstance.ConnectionInfo).ReturnObject;
            ddlType.DataBind();
        }

        /// <summary>
        /// Builds the column/value collection that WebContent.SaveRegister receives. WC_ID is added
        /// only when hidRowEditId parses to a value above zero. That happens after PrepareToUpdate
        /// filled it; after PrepareToInsert emptied it, no id is sent.
        /// </summary>
        private void Interface_SaveRegister()
        {
            OperationResult lOperationResult = new OperationResult();
            DataFieldCollection lDataFieldCollection = new DataFieldCollection();

            if (hidRowEditId.Value.DBToDecimal() > 0)
                lDataFieldCollection.Add(TableDefinitions.WebContentTd._WC_ID, hidRowEditId.Value.DBToDecimal());

            // Each optional field below is always added, either with its value or with null. The
            // "-1" placeholder or blank text becomes null, so clearing a control sends null rather
            // than omitting the column.
            if (ddlGroup.SelectedValue.ToString() != "-1")
                lDataFieldCollection.Add(TableDefinitions.WebContentTd._WCG_ID, ddlGroup.SelectedValue.ToString());
            else
                lDataFieldCollection.Add(TableDefinitions.WebContentTd._WCG_ID, null);

            // Blankness is tested after Trim. For example, "   " counts as empty and sends null,
            // while non-blank text goes through DBToDateTime.
            if (!String.IsNullOrEmpty(txtStartDate.Text.Trim()))
                lDataFieldCollection.Add(TableDefinitions.WebContentTd._WC_STARTDATE, txtStartDate.Text.DBToDateTime());
            else
                lDataFieldCollection.Add(TableDefinitions.WebContentTd._WC_STARTDATE, null);            

            if (!String.IsNullOrEmpty(txtEndDate.Text.Trim()))
                lDataFieldCollection.Add(TableDefinitions.WebContentTd._WC_ENDDATE, txtEndDate.Text.DBToDateTime());
            else
                lDataFieldCollection.Add(TableDefinitions.WebContentTd._WC_ENDDATE, null);

            if (!String.IsNullOrEmpty(txtPriorityValue.Text.Trim()))
                lDataFieldCollection.Add(TableDefinitions.WebContentTd._WC_PRIORITY, txtPriorityValue.Text.DBToDecimal());
            else
                lDataFieldCollection.Add(TableDefinitions.WebContentTd._WC_PRIORITY, null);

            if (ddlSoftware.SelectedValue.ToString() != "-1")
                lDataFieldCollection.Add(TableDefinitions.WebContentTd._SF_ID, ddlSoftware.SelectedValue.ToString());
            else
                lDataFieldCollection.Add(TableDefinitions.WebContentTd._SF_ID, null);

            if (ddlType.SelectedValue.ToString() != "-1")
                lDataFieldCollection.Add(TableDefinitions.WebContentTd._WCT_ID, ddlType.SelectedValue.ToString());
            else
                lDataFieldCollection.Add(TableDefinitions.WebContentTd._WCT_ID, null);

            if (!String.IsNullOrEmpty(txtForm.Text.Trim()))
                lDataFieldCollection.Add(TableDefinitions.WebContentTd._WC_FORMNAME, txtForm.Text.DBToString());
            else
                lDataFieldCollection.Add(TableDefinitions.WebContentTd._WC_FORMNAME, null);

            if (!String.IsNullOrEmpty(txtDesc.Text.Trim()))
                lDataFieldCollection.Add(TableDefinitions.WebContentTd._WC_DESC, txtDesc.Text.DBToString());
            else
                lDataFieldCollection.Add(TableDefinitions.WebContentTd._WC_DESC, null);

            // Title and text are sent exactly as typed, without the blank-to-null mapping. Status
            // is set to "A" on every save, together with the current server time and the session
            // user's name.
            lDataFieldCollection.Add(TableDefinitions.WebContentTd._WC_TITLE, txtEditTitle.Text);
            lDataFieldCollection.Add(TableDefinitions.WebContentTd._WC_TEXT, txtEditText.Text);
            lDataFieldCollection.Add(TableDefinitions.WebContentTd._WC_STATUS, "A");
            lDataFieldCollection.Add(TableDefinitions.WebContentTd._WC_REGDATE, DateTime.Now);

            lDataFieldCollection.Add(TableDefinitions.WebContentTd._WC_REGUSER, SessionUser.Name);

            lOperationResult = WebContent.SaveRegister(LocalInstance.ConnectionInfo, lDataFieldCollection);

            // On success the page navigates to the list page. On failure nothing is redirected, so
            // the posted values stay in the controls and the error messages are shown.
            if (lOperationResult.IsValid)
            {
                MasterPage.JavaScriptAlert(lOperationResult.GetOperationMessages(), 1);
                Response.Redirect(this.MasterPage.BaseURL + "/Seltefen/WebContent/WebContentList.aspx");
            }
            else
            {
                MasterPage.JavaScriptAlert(lOperationResult.GetErrorMessages(), 0);
            }
        }

        /// <summary>
        /// Runs on every request. Page options, header and script registration happen before the
        /// IsPostBack check, so postbacks still get the calendar, input masks, validation and the
        /// PageIni startup script. Any exception is caught and shown as a JavaScript alert instead
        /// of failing the page.
        /// </summary>
        private void Interface_LoadPage()
        {
            try
            {

                HasCalendar = true;
                HasMaskedInput = true;
                HasValidation = true;
                BackPageButton = btnBack;

                LoadHeader();

                MasterPage.AddJavaScript("Pages/WebContent/WebContentForm.js");
                MasterPage.AddJavaScriptBodyOnLoad("PageIni();");

                // Drop-downs and fields are filled only on the first request. On postbacks the
                // controls keep their posted and view-state values, which Interface_SaveRegister
                // then reads.
                if (!Page.IsPostBack)
                {

                    // These handlers run LoadWebContentEditor in the browser. They are assigned
                    // once, and as control properties they are kept in view state across
                    // postbacks.
                    btnAlterText.OnClientClick = "LoadWebContentEditor();";
                    btnAlterTitle.OnClientClick = "LoadWebContentEditor();";

                    // The lists must be loaded before PrepareToUpdate, because setting
                    // SelectedValue to a value not among a list's items throws.
                    LoadComboSoftware();
                    LoadComboGroup();
                    LoadComboType();

                    // For example, "?RowEditId=15" gives gRowEditId 15 and update mode. No
                    // RowEditId, or "?RowEditId=", gives insert mode.
                    if ((Request.QueryString["RowEditId"] == null) || (String.IsNullOrEmpty(Request.QueryString["RowEditId"].ToString())))
                    {
                        gRowEditId = 0;
                        PrepareToInsert();
                    }
                    else
                    {
                        gRowEditId = Request.QueryString["RowEditId"].DBToDecimal();
                        PrepareToUpdate();
                    }
                }

            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, 0);
            }
        }

        /// <summary>
        /// Switches the button text to update, clears the fields, fetches the record by gRowEditId
        /// and copies the first returned row into the controls. If no row is found, an alert is
        /// shown and the fields stay cleared; a failed fetch shows the error messages.
        /// </summary>
        private void PrepareToUpdate()
        {
            btnSave.Text = GetLocalResourceObject("btnSave.Update.Text").ToString();

            ClearFields();

            OperationResult lOperationResult;
            DataFieldCollection lDataFieldCollection = new DataFieldCollection();
            lDataFieldCollection.Add(TableDefinitions.WebContentTd._WC_ID, this.gRowEditId);

            lOperationResult = WebContent.GetWebContentById(LocalInstance.ConnectionInfo, lDataFieldCollection);

            if (lOperationResult.IsValid)
            {
                DataTable lDataTable = (DataTable)lOperationResult.ReturnObject;

                if (lDataTable.Rows.Count > 0)
                {
                    // Storing the id here is what carries edit mode into the save postback.
                    hidRowEditId.Value = lDataTable.Rows[0][TableDefinitions.WebContentTd._WC_ID.Name].ToString();

                    txtCod.Text = lDataTable.Rows[0][TableDefinitions.WebContentTd._WC_ID.Name].ToString(); ;
                    txtDesc.Text = lDataTable.Rows[0][TableDefinitions.WebContentTd._WC_DESC.Name].ToString();
                    txtPriorityValue.Text = string.Format(new CultureInfo(LocalInstance.ValidatedSettings.UICulture), "{0:f}", Convert.ToString(lDataTable.Rows[0][TableDefinitions.WebContentTd._WC_PRIORITY.Name]));
                    txtForm.Text = lDataTable.Rows[0][TableDefinitions.WebContentTd._WC_FORMNAME.Name].ToString();

                    // A null date column yields an empty string through DBNull's ToString, so the
                    // text box stays empty. Otherwise the date is formatted with the configured
                    // DateOutPut pattern.
                    if (!string.IsNullOrEmpty(lDataTable.Rows[0][TableDefinitions.WebContentTd._WC_STARTDATE.Name].ToString()))
                        txtStartDate.Text = Convert.ToDateTime(lDataTable.Rows[0][TableDefinitions.WebContentTd._WC_STARTDATE.Name]).ToString((LocalInstance.ValidatedSettings.DateOutPut));
                    if (!string.IsNullOrEmpty(lDataTable.Rows[0][TableDefinitions.WebContentTd._WC_ENDDATE.Name].ToString()))
                        txtEndDate.Text = Convert.ToDateTime(lDataTable.Rows[0][TableDefinitions.WebContentTd._WC_ENDDATE.Name]).ToString((LocalInstance.ValidatedSettings.DateOutPut));                    

                    // A database null selects the "-1" placeholder, matching how
                    // Interface_SaveRegister sends "-1" back as null.
                    ddlSoftware.SelectedValue = Convert.IsDBNull(lDataTable.Rows[0][TableDefinitions.SoftwaresTd._SF_ID.Name]) ? "-1" : lDataTable.Rows[0][TableDefinitions.SoftwaresTd._SF_ID.Name].ToString();
                    ddlGroup.SelectedValue = Convert.IsDBNull(lDataTable.Rows[0][TableDefinitions.WebContentTd._WCG_ID.Name]) ? "-1" : lDataTable.Rows[0][TableDefinitions.WebContentTd._WCG_ID.Name].ToString();
                    ddlType.SelectedValue = Convert.IsDBNull(lDataTable.Rows[0][TableDefinitions.WebContentTd._WCT_ID.Name]) ? "-1" : lDataTable.Rows[0][TableDefinitions.WebContentTd._WCT_ID.Name].ToString();

                    txtEditTitle.Text = lDataTable.Rows[0][TableDefinitions.WebContentTd._WC_TITLE.Name].ToString();
                    txtEditText.Text = lDataTable.Rows[0][TableDefinitions.WebContentTd._WC_TEXT.Name].ToString();
                }
                else
                {
                    MasterPage.JavaScriptAlert(GetLocalResourceObject("REGISTER_NON_EXISTS").ToString(), 1);
                }
            }
            else
            {
                MasterPage.JavaScriptAlert(lOperationResult.GetErrorMessages(), 0);
            }
        }

        /// <summary>
        /// Emptying hidRowEditId makes a later save send no WC_ID.
        /// </summary>
        private void PrepareToInsert()
        {
            hidRowEditId.Value = String.Empty;
            btnSave.Text = GetLocalResourceObject("btnSave.Insert.Text").ToString();
            ClearFields();
        }

        /// <summary>
        /// Resets the text boxes and clears the group and type selections. ddlSoftware is not
        /// changed here.
        /// </summary>
        private void ClearFields()
        {
            txtCod.Text = String.Empty;
            txtDesc.Text = String.Empty;
            txtForm.Text = String.Empty;
            txtStartDate.Text = String.Empty;
            txtEndDate.Text = String.Empty;
            txtPriorityValue.Text = String.Empty;
            txtEditTitle.Text = String.Empty;
            txtEditText.Text = String.Empty;
            ddlGroup.SelectedIndex = -1;
            ddlType.SelectedIndex = -1;
        }

        #endregion

        #region Eventos

        /// <summary>
        /// Runs on every request, including postbacks, before any button click handler.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }

        /// <summary>
        /// By the time this runs, Page_Load has already executed for this postback, and the
        /// controls carry the posted values.
        /// </summary>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            Interface_SaveRegister();
        }

        /// <summary>
        /// Navigation is handled by the base page, which was given btnBack as BackPageButton in
        /// Interface_LoadPage.
        /// </summary>
        protected void btnBack_Click(object sender, EventArgs e)
        {
            GoBackPage();
        }

        protected void btnAlterTitle_Click(object sender, EventArgs e)
        {
        }

        protected void btnAlterText_Click(object sender, EventArgs e)
        {
        }

        #endregion
    }
}
