/*
 * Edits a single equivalence value record: on the first request it reads RowEditId from the query
 * string and either fills the form from the stored row or clears it for a new entry. On Save it
 * packs the fields into a DataFieldCollection for ClrEquivalenceValues.SaveRegister. The hidden
 * field hidRowEditId carries the record id across postbacks, with "0" meaning insert, and both the
 * page heading and the save mode are chosen from it. Data-layer errors are shown as JavaScript
 * alerts instead of being thrown.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;
using CYREVIA.Framework.DataBase;

using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;

using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;

using SessionManager = CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.LocalInstance;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public class EquivalenceValuesForm : BaseSeltefenPage
    {
        protected HiddenField hidRowEditId;
        protected Literal litDescription;
        protected TextBox txtDescription;
        protected Label lblDescription_Rqd;
        protected Literal litGroup;
        protected DropDownList ddlGroup;
        protected Label lblGroup_Rqd;
        protected Literal litDate;
        protected TextBox txtStartDate;
        protected Label lblStartDate_Rqd;
        protected Literal litPercentage;
        protected TextBox txtPercentage;
        protected Label lblPercSymbol;
        protected Label lblPercentage_Rqd;
        protected Literal litStatus;
        protected DropDownList ddlStatus;
        protected Label lblStatus_Rqd;
        protected HtmlGenericControl divStatus;
        protected Button btnSave;
        protected Button btnBack;
        protected HtmlGenericControl fdsMainForm;

        /// <summary>
        /// Id that PrepareToUpdate uses to fetch the row; as an instance field it starts at zero on
        /// every request, so LoadEditMode or the save path must set it first from the query string
        /// or from hidRowEditId.
        /// </summary>
        private Decimal gRowEditId;

        #region Methods

        /// <summary>
        /// Fills the group list from ClrCreditGroups behind a placeholder item whose value "-1" the
        /// save path turns into a null group; AppendDataBoundItems keeps that placeholder ahead of
        /// the bound rows.
        /// </summary>
        private void LoadComboGroup()
        {
            ddlGroup.Items.Clear();
            ddlGroup.AppendDataBoundItems = true;
            ddlGroup.DataTextField = ClrCreditGroupsTd._CLRCG_DESC.Name;
            ddlGroup.DataValueField = ClrCreditGroupsTd._CLRCG_ID.Name;
            ddlGroup.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
            ddlGroup.DataSource = (DataTable)ClrCreditGroups.LoadCombo(SessionManager.ConnectionInfo , false).ReturnObject;
            ddlGroup.DataBind();
        }

        /// <summary>
        /// Status choices are fixed to "A" and "I" with labels from local resources; only edit mode
        /// loads them, so in insert mode the list stays empty and hidden.
        /// </summary>
        private void LoadComboStatus()
        {
            ddlStatus.Items.Clear();
            ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("status_A").ToString(), "A"));
            ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("status_I").ToString(), "I"));
        }

        /// <summary>
        /// Runs on every request: the flags and header are set each time, the form is filled only
        /// on the first GET, and the heading is computed after LoadEditMode so it sees the freshly
        /// stored id. Any exception is shown as an alert.
        /// </summary>
        private void Interface_LoadPage()
        {
            try
            {
                HasValidation  = true;
                HasMaskedInput = true;
                HasCalendar    = true;
                LoadHeader();

                if (!Page.IsPostBack)
                {
                    LoadEditMode();
                }

                SetPageH3();
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message);
            }
        }

        private void SetPageH3()
        {
            // Text comparison with "0": the hidden field holds "0" for a new record and the
            // numeric id otherwise.
            if (hidRowEditId.Value.ToString().Trim() != 0.ToString())
                MasterPage.PageH3 = GetLocalResourceObject("PageH3Edit").ToString();
            else
                MasterPage.PageH3 = GetLocalResourceObject("PageH3Insert").ToString();
        }

        private void LoadEditMode()
        {
            LoadComboGroup();
            bool editmode = false;

            // A missing or empty RowEditId means insert; for example ?RowEditId=15 puts 15 into
            // both gRowEditId and the hidden field.
            if (Request.QueryString["RowEditId"] == null || String.IsNullOrEmpty(Request.QueryString["RowEditId"].ToString()))
            {
                editmode = false;
                hidRowEditId.Value = 0.ToString();
            }
            else
            {
                editmode = true;
                gRowEditId = Request.QueryString["RowEditId"].ToString().DBToDecimal();
                hidRowEditId.Value = gRowEditId.ToString();
            }

            if (editmode == true)
                PrepareToUpdate();
            else
                PrepareToInsert();
        }

        private void PrepareToInsert()
        {
            btnSave.Text = GetLocalResourceObject("btnSave.Insert.Text").ToString();

            txtDescription.Text = string.Empty;
            txtStartDate.Text = string.Empty;
            txtPercentage.Text = string.Empty;
            ddlGroup.SelectedIndex = 0;

            // Hiding the status block makes the save path store "A" for new records.
            divStatus.Visible = false;

            txtDescription.Focus();
        }

        private void PrepareToUpdate()
        {
            btnSave.Text = GetLocalResourceObject("btnSave.Update.Text").ToString();

            // A valid result with a null row means the id was not found, which is reported apart
            // from a data-layer error.
            OperationResult result = ClrEquivalenceValues.GetRow(SessionManager.ConnectionInfo, this.gRowEditId);
            if (result.IsValid)
            {
                DataRow row = (DataRow)result.ReturnObject;
                if (row != null)
                {
                    LoadComboStatus();

                    txtDescription.Text = row[ClrEquivalenceValuesTd._CLREV_DESC.Name].ToString();
                    // The stored start date is parsed as a DateTime and re-rendered in the
                    // session's configured output format.
                    txtStartDate.Text = Convert.ToDateTime(row[ClrEquivalenceValuesTd._CLREV_STARTDATE.Name].ToString()).ToString(SessionManager.ValidatedSettings.DateOutPut);
                    // Drops trailing zeros and keeps up to five decimals, so 12.50000 shows as
                    // 12.5 and 0.123456 as 0.12346.
                    txtPercentage.Text = string.Format("{0:##0.#####}", row[ClrEquivalenceValuesTd._CLREV_PERCENTAGE.Name].DBToDecimal() );
                    // Each value must match an item in the lists loaded above, otherwise ASP.NET
                    // rejects the SelectedValue assignment.
                    ddlGroup.SelectedValue = row[ClrEquivalenceValuesTd._CLRCG_ID.Name].ToString();
                    ddlStatus.SelectedValue = row[ClrEquivalenceValuesTd._CLREV_STATUS.Name].ToString();

                    txtDescription.Focus();
                }
                else
                {
                    MasterPage.JavaScriptAlert(GetLocalResourceObject("REGISTER_NON_EXISTS").ToString(), BaseMaster.JavaScriptAlertType.Information);
                }
            }
            else
            {
                MasterPage.JavaScriptAlert(result.GetErrorMessages());
            }
        }

        /// <summary>
        /// Builds the column/value set for SaveRegister: the description is upper-cased, a blank
        /// date, blank percentage or placeholder group is sent as null, and the audit columns get
        /// the current time and the user name. Adding the id column is what turns the save into an
        /// update.
        /// </summary>
        private void Interface_SaveRegister()
        {
            OperationResult result;
            bool isupdating = false;

            DataFieldCollection operationData = new DataFieldCollection();
            operationData.Add(ClrEquivalenceValuesTd._CLREV_DESC, txtDescription.Text.ToUpper());
            if (ddlGroup.SelectedValue.ToString() != "-1")
                operationData.Add(ClrEquivalenceValuesTd._CLRCG_ID, ddlGroup.SelectedValue.ToString());
            else
                operationData.Add(ClrEquivalenceValuesTd._CLRCG_ID, null);

            if (txtStartDate.Text.Trim()!=string.Empty)
                operationData.Add(ClrEquivalenceValuesTd._CLREV_STARTDATE, txtStartDate.Text);
            else
                operationData.Add(ClrEquivalenceValuesTd._CLREV_STARTDATE, null);

            if (txtPercentage.Text.Trim() != string.Empty)
                operationData.Add(ClrEquivalenceValuesTd._CLREV_PERCENTAGE, txtPercentage.Text);
            else
                operationData.Add(ClrEquivalenceValuesTd._CLREV_PERCENTAGE, null);

            // When the status block is hidden, as after PrepareToInsert, the record is saved as
            // active ("A").
            if (!divStatus.Visible)
                operationData.Add(ClrEquivalenceValuesTd._CLREV_STATUS, "A");
            else
                operationData.Add(ClrEquivalenceValuesTd._CLREV_STATUS, ddlStatus.SelectedValue);

            operationData.Add(ClrEquivalenceValuesTd._CLREV_REGDATE, DateTime.Now);
            operationData.Add(ClrEquivalenceValuesTd._CLREV_REGUSER, SessionUser.TruncName);

            // A hidden value of "0" adds no id key; "15" adds id 15 and marks the save as an
            // update.
            if (hidRowEditId.Value.DBToDecimal() > 0)
            {
                operationData.Add(ClrEquivalenceValuesTd._CLREV_ID, hidRowEditId.Value.DBToDecimal());
                isupdating = true;
            }
                       
            result = ClrEquivalenceValues.SaveRegister(SessionManager.ConnectionInfo, 
                                                   operationData);

            if (result.IsValid)
            {
                MasterPage.JavaScriptAlert(result.GetOperationMessages(), BaseMaster.JavaScriptAlertType.Information);
                // After an update the row is re-read into the form, with gRowEditId restored from
                // the hidden field because this postback never ran LoadEditMode. After an insert
                // the form is cleared for another entry.
                if (isupdating)
                {
                    this.gRowEditId = hidRowEditId.Value.Trim().DBToDecimal();
                    PrepareToUpdate();
                }
                else
                    PrepareToInsert();
            }
            else
            {
                MasterPage.JavaScriptAlert(result.GetErrorMessages());
            }
        }

        #endregion

        #region Event's

        protected System.Web.Profile.DefaultProfile Profile { get { return (System.Web.Profile.DefaultProfile)Context.Profile; } }
        protected System.Web.HttpApplication ApplicationInstance { get { return Context.ApplicationInstance; } }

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
            // Returns to the list page by a path built on the master page's base URL.
            string url = MasterPage.BaseURL + "Seltefen/Admin/ClrEquivalenceValues/EquivalenceValuesList.aspx";
            Response.Redirect(url);
        }

        #endregion
    }
}
