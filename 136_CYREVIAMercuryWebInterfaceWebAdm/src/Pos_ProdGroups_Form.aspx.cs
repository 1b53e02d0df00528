/*
 * Serves an admin form that creates or edits one POS product group, with a short and a long
 * description and a status. On the first request the RowEditId query-string value picks insert or
 * edit mode. After that the record id is carried across postbacks in the hidden field, because the
 * page field lasts for only one request. Saving sends the fields with the current time and the
 * session user's name. An insert reopens the form in edit mode with the new id, while an update
 * returns to the list page.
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
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
	public class Pos_ProdGroups_Form : BaseSeltefenPage, IRequiresSessionState
	{
        /// <summary>
        /// Record id for the current request only; PrepareToUpdate queries by it, so it must be set
        /// before that call.
        /// </summary>
        decimal gRowEditId;

        #region Controls
        protected Literal lblID;
        protected TextBox txtID;
        protected Literal lblStatus;
        protected DropDownList ddlStatus;
        protected Literal lblShortDescription;
        protected TextBox txtShortDescription;
        protected Literal lblLongDescription;
        protected TextBox txtLongDescription;
        protected Button btnSave;
        protected Button btnBack;
        /// <summary>
        /// Carries the record id between postbacks; a value above zero makes Save update instead of
        /// insert. It stays "0" in insert mode.
        /// </summary>
        protected HiddenField hidRowEditId;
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

        #region Interface Fields
        /// <summary>
        /// The only status choices are Active ("A") and Inactive ("I"); there is no placeholder
        /// item.
        /// </summary>
        private void LoadComboStatus()
        {
            ddlStatus.Items.Clear();
            ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("SelectStatusActive").ToString(), "A"));
            ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("SelectStatusInactive").ToString(), "I"));
        }
        #endregion
        #region Page_Load
        /// <summary>
        /// Loading errors, including an edit id with no match in the status list, are caught and
        /// shown as an alert instead of failing the page.
        /// </summary>
        private void Interface_LoadPage()
        {
            try
            {
                LoadHeader();

                // Status items are added before LoadEditMode so that PrepareToUpdate can select
                // the stored status.
                if (!Page.IsPostBack)
                {
                    LoadComboStatus();
                    LoadEditMode();
                }
            }
            catch (Exception er)
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(er.Message, JavaScriptAlertType.ERROR);
            }            
        }
        #region Edit & Insert Mode
		private void LoadEditMode()
		{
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
        

		private void PrepareToInsert()
		{
			btnSave.Text = GetLocalResourceObject("btnSave.Insert.Text").ToString();
            txtID.Text = string.Empty;
            txtShortDescription.Text = string.Empty;
            txtLongDescription.Text = string.Empty;
            // The list is enabled, set to "A" and disabled again, so new groups start Active and
            // the status cannot be changed on this form.
            ddlStatus.ClearSelection();
            ddlStatus.Enabled = true;
            ddlStatus.SelectedValue = "A";
            ddlStatus.Enabled = false;
		}

		private void PrepareToUpdate()
		{
			btnSave.Text = GetLocalResourceObject("btnSave.Update.Text").ToString();

			DataTable vTable;
            OperationResult vOperationResult;
			DataFieldCollection Parameters = new DataFieldCollection();
			// The lookup filters by group code; an empty result shows a warning and leaves the
			// fields as they are.
			Parameters.Add(PosProdGroupsTd._PPG_CODE, gRowEditId);
            vOperationResult = PosProdGroups.List(LocalInstance.ConnectionInfo, Parameters);

			if (vOperationResult.IsValid)
			{
				vTable = (DataTable)vOperationResult.ReturnObject;

				if (vTable.Rows.Count > 0)
				{
					txtID.Text = vTable.Rows[0][PosProdGroupsTd._PPG_CODE.Name].ToString();
					txtShortDescription.Text = vTable.Rows[0][PosProdGroupsTd._PPG_SHORTDESC.Name].ToString();
                    txtLongDescription.Text = vTable.Rows[0][PosProdGroupsTd._PPG_LONGDESC.Name].ToString();
                    ddlStatus.SelectedValue = vTable.Rows[0][PosProdGroupsTd._PPG_STATUS.Name].ToString();
					// The hidden id is refreshed only when the record is found.
					hidRowEditId.Value = gRowEditId.ToString().Trim();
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
        #endregion
        #endregion

        #region Functions
        private void Interface_SaveRegister()
        {
            OperationResult Operation;
            DataFieldCollection Parameters;
            bool UpdateMode = false;

            Parameters = new DataFieldCollection();
            // Both descriptions are sent as typed, and a "-1" status value would be sent as null.
            Parameters.Add(PosProdGroupsTd._PPG_SHORTDESC, txtShortDescription.Text);
            Parameters.Add(PosProdGroupsTd._PPG_LONGDESC, txtLongDescription.Text);

            if (ddlStatus.SelectedValue.ToString() != "-1")
                Parameters.Add(PosProdGroupsTd._PPG_STATUS, ddlStatus.SelectedValue.ToString());
            else
                Parameters.Add(PosProdGroupsTd._PPG_STATUS, null);

            // The registration time and user are sent on every save, so an update also overwrites
            // them.
            Parameters.Add(PosProdGroupsTd._PPG_REGDATE, DateTime.Now);
            Parameters.Add(PosProdGroupsTd._PPG_REGUSER, SessionUser.TruncName);

            // A hidden id above zero updates the existing group identified by that code; otherwise
            // a new group is inserted.
            if (hidRowEditId.Value.DBToDecimal() > 0)
            {
                Parameters.Add(PosProdGroupsTd._PPG_CODE, hidRowEditId.Value.DBToDecimal());
                Operation = PosProdGroups.Update(LocalInstance.ConnectionInfo, Parameters); 
                UpdateMode = true;
            }
            else
                Operation = PosProdGroups.Insert(LocalInstance.ConnectionInfo, Parameters);

            if (Operation.IsValid)
            {
                // After an insert the new code is taken from the first child result and written to
                // both gRowEditId and the hidden field, and PrepareToUpdate reloads the form in
                // edit mode. A successful update goes to the list page instead.
                if (!UpdateMode)
                {
                    ((BaseMaster)MasterPage).JavaScriptAlert(Operation.GetOperationMessages(), JavaScriptAlertType.WARNING);
                    gRowEditId = Operation.ChildOperationResults[0].ReturnObject.DBToDecimal();
                    hidRowEditId.Value = gRowEditId.ToString();
                    PrepareToUpdate();
                }
                else
                    Response.Redirect("Pos_ProdGroups_List.aspx");
            }
            else
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(Operation.GetErrorMessages(), JavaScriptAlertType.ERROR);
            }
        }
        #endregion
        #region Events
        /// <summary>
        /// Every request, postback or not, goes through Interface_LoadPage, which builds the header
        /// and sets up the form only on the first load.
        /// </summary>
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
            GoBackPage();
		}
        #endregion
    }
}
