/*
 * Adds or edits a single usage-plan application fare. On the first request, Interface_LoadPage
 * fills the application and status lists, then uses the RowEditId query string to choose insert
 * mode (PrepareToInsert) or edit mode (PrepareToUpdate, which loads the stored row). The record id
 * lives in hidRowEditId between postbacks. btnSave_Click builds a parameter collection from the
 * controls, passes it to UsagePlanAppFare.SaveRegister, and on success returns the form to insert
 * mode.
 */
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;
using WebAdminExternalInterfaces = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using CYREVIA;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
	public partial class UsagePlanAppFareForm : BaseSeltefenPage
	{
		protected HiddenField hidRowEditId;
		protected Literal litApplication;
		protected DropDownList ddlAplication;
		protected Literal litPeriod;
		protected TextBox txtStartPeriod;
		protected Literal litUntil;
		protected TextBox txtEndPeriod;
		protected Literal litFareValue;
		protected TextBox txtFareValue;
		protected Literal litStatus;
		protected DropDownList ddlStatus;
		protected Button btnSave;
		protected Button btnBack;
		protected HtmlGenericControl fdsMainForm;

		/// <summary>
		/// Set only on the first request, from the query string. Each postback creates a new page
		/// instance, so this is zero there; the save path reads the id from hidRowEditId instead.
		/// </summary>
		private decimal gRowEditId;

		protected System.Web.Profile.DefaultProfile Profile
		{
			get
			{
				return (System.Web.Profile.DefaultProfile)Context.Profile;
			}
		}

		protected HttpApplication ApplicationInstance
		{
			get
			{
				return Context.ApplicationInstance;
			}
		}
	
		/// <summary>
		/// Index 0 is a "-1" placeholder, followed by every application whose APP_STATUS is "A".
		/// AppendDataBoundItems keeps the placeholder when DataBind runs; without it the bound rows
		/// would replace it.
		/// </summary>
		private void LoadComboApplication()
		{
			DataFieldCollection vFilterBy = new DataFieldCollection();

			ddlAplication.Items.Clear();

			ddlAplication.AppendDataBoundItems = true;

			ddlAplication.DataValueField = "APP_ID";
			ddlAplication.DataTextField = "APP_DESCSHORT";

			ddlAplication.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));

			vFilterBy.Add(TableDefinitions.ApplicationTd._APP_STATUS, "A");

			ddlAplication.DataSource = (DataTable)Applications.List(vFilterBy, LocalInstance.ConnectionInfo).ReturnObject;
			ddlAplication.DataBind();
		}

		/// <summary>
		/// Only two choices exist, "A" and "I". Their display text comes from local resources.
		/// </summary>
		private void LoadComboStatus()
		{
			ddlStatus.Items.Clear();

			ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("status_A").ToString(), "A"));
			ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("status_I").ToString(), "I"));
		}

		/// <summary>
		/// Blank inputs and the "-1" placeholder are sent as null, so SaveRegister receives
		/// explicit nulls rather than empty strings. Success and failure messages are shown through
		/// JavaScriptAlert, with 1 and 0 as the flag respectively.
		/// </summary>
		private void Interface_SaveRegister()
		{
			OperationResult vOperationResult = new OperationResult();
			DataFieldCollection vParameters = new DataFieldCollection();

			// The id parameter is added only when the hidden field holds a positive value. In
			// insert mode the field holds 0, so no id is sent.
			if (hidRowEditId.Value.DBToDecimal() > 0)
				vParameters.Add(TableDefinitions.UsagePlanAppFareTd._UPFRE_ID, hidRowEditId.Value.DBToDecimal()); // ID
			// The issuer id is read from the GENERAL/ISS_ID system parameter on every save.
			vParameters.Add(TableDefinitions.UsagePlanAppFareTd._ISS_ID, Select.SystemParameter("GENERAL", "ISS_ID", LocalInstance.ConnectionInfo).ReturnObject.ToString()); // ISS_ID
			vParameters.Add(TableDefinitions.UsagePlanAppFareTd._APP_ID, (ddlAplication.SelectedValue != "-1" ? ddlAplication.SelectedValue.ToString() : null)); // Aplication
			// The (object) cast gives the conditional a common type with null. Without it,
			// DateTime and null would not compile together. The same pattern is used for the end
			// date and the fare value below.
			vParameters.Add(TableDefinitions.UsagePlanAppFareTd._UPFRE_STARTPERIOD, (string.IsNullOrEmpty(txtStartPeriod.Text.Trim()) == false ? (object)txtStartPeriod.Text.DBToDateTime() : null)); // StartPeriod
			vParameters.Add(TableDefinitions.UsagePlanAppFareTd._UPFRE_ENDPERIOD, (string.IsNullOrEmpty(txtEndPeriod.Text.Trim()) == false ? (object)txtEndPeriod.Text.DBToDateTime() : null)); // EndPeriod
			vParameters.Add(TableDefinitions.UsagePlanAppFareTd._UPFRE_FAREVALUE, (string.IsNullOrEmpty(txtFareValue.Text.Trim()) == false ? (object)txtFareValue.Text.DBToDecimal() : null)); // FareValue
			// SelectedIndex is -1 only when no item is selected. In that case the status is sent
			// as null.
			vParameters.Add(TableDefinitions.UsagePlanAppFareTd._UPFRE_STATUS, (ddlStatus.SelectedIndex.ToString() != "-1" ? ddlStatus.SelectedValue.ToString() : null)); // Status
			vParameters.Add(TableDefinitions.UsagePlanAppFareTd._UPFRE_REGDATE, DateTime.Now);
			vParameters.Add(TableDefinitions.UsagePlanAppFareTd._UPFRE_REGUSER, SessionUser.Name);

			vOperationResult = WebAdminExternalInterfaces.UsagePlanAppFare.SaveRegister(LocalInstance.ConnectionInfo, vParameters);

			if (vOperationResult.IsValid)
			{
				MasterPage.JavaScriptAlert(vOperationResult.GetOperationMessages(), 1);
				// After a successful save the form is cleared for a new insert, even when an
				// existing fare was being edited. hidRowEditId is reset to zero, so the next save
				// inserts a new fare.
				hidRowEditId.Value = 0.ToString();
				PrepareToInsert();
			}
			else
			{
				MasterPage.JavaScriptAlert(vOperationResult.GetErrorMessages(), 0);
			}
		}
	
		/// <summary>
		/// Scripts and the calendar, mask and validation flags are set on every request. The lists
		/// and field values are filled only on the first request; postbacks keep them through view
		/// state. Any exception, including those from PrepareToUpdate, is shown as an alert rather
		/// than thrown.
		/// </summary>
		private void Interface_LoadPage()
		{
			try
			{
				MasterPage.AddJavaScript("Pages/UsagePlanAppFare/UsagePlanAppFareForm.js");

				HasCalendar = true;
				HasMaskedInput = true;
				HasValidation = true;

				LoadHeader();

				MasterPage.AddJavaScriptBodyOnLoad("PageIni();");

				if(Page.IsPostBack == false)
				{
					LoadComboApplication();
					LoadComboStatus();

					// A missing or empty RowEditId both mean insert mode.
					if (Request.QueryString["RowEditId"] == null || String.IsNullOrEmpty(Request.QueryString["RowEditId"].ToString()))
					{
						gRowEditId = 0;
						hidRowEditId.Value = 0.ToString();

						PrepareToInsert();
					}
					else
					{
						gRowEditId = Request.QueryString["RowEditId"].DBToDecimal();
						hidRowEditId.Value = gRowEditId.ToString();

						PrepareToUpdate();
					}
				}
			}
			catch(Exception vException)
			{
				MasterPage.JavaScriptAlert(vException.Message, 0);
			}
		}

		/// <summary>
		/// The fields are cleared before the lookup, so a missing record leaves a blank form. When
		/// the record is found, the first returned row fills the controls. Unlike insert mode, the
		/// status list stays editable here.
		/// </summary>
		private void PrepareToUpdate()
		{
			btnSave.Text = this.GetLocalResourceObject("btnSave.Update.Text").ToString();

			txtFareValue.Text = String.Empty;
			txtEndPeriod.Text = String.Empty;
			txtStartPeriod.Text = String.Empty;

			ddlAplication.SelectedIndex = -1;
			ddlStatus.SelectedValue = "A";
			ddlStatus.Enabled = true;

			DataFieldCollection vFilterBy = new DataFieldCollection();
			vFilterBy.Add(TableDefinitions.UsagePlanAppFareTd._UPFRE_ID, gRowEditId);

			OperationResult vOperationResult = WebAdminExternalInterfaces.UsagePlanAppFare.List(LocalInstance.ConnectionInfo, vFilterBy);

			if (vOperationResult.IsValid)
			{
				DataTable vDataTable = (DataTable)vOperationResult.ReturnObject;

				if (vDataTable.Rows.Count > 0)
				{
					// "{0:f}" gives fixed-point text in the UI culture's default decimal digits,
					// for example 2.5 becomes "2.50" under en-US and "2,50" under pt-BR. A DBNull
					// fare makes Convert.ToDecimal throw, and Interface_LoadPage's catch then
					// shows the error.
					txtFareValue.Text = String.Format(new System.Globalization.CultureInfo(LocalInstance.ValidatedSettings.UICulture), "{0:f}", Convert.ToDecimal(vDataTable.Rows[0][TableDefinitions.UsagePlanAppFareTd._UPFRE_FAREVALUE.Name]));

					// A DBNull date converts to an empty string, so a null start date leaves the
					// text box blank.
					if (String.IsNullOrEmpty(vDataTable.Rows[0][TableDefinitions.UsagePlanAppFareTd._UPFRE_STARTPERIOD.Name].ToString()) == false)
						txtStartPeriod.Text = Convert.ToDateTime(vDataTable.Rows[0][TableDefinitions.UsagePlanAppFareTd._UPFRE_STARTPERIOD.Name]).ToString(LocalInstance.ValidatedSettings.DateOutPut);

					if (String.IsNullOrEmpty(vDataTable.Rows[0][TableDefinitions.UsagePlanAppFareTd._UPFRE_ENDPERIOD.Name].ToString()) == false)
						txtEndPeriod.Text = Convert.ToDateTime(vDataTable.Rows[0][TableDefinitions.UsagePlanAppFareTd._UPFRE_ENDPERIOD.Name]).ToString(LocalInstance.ValidatedSettings.DateOutPut);

					// The DropDownList throws if this APP_ID is not among the listed items. Only
					// applications with status "A" are listed.
					ddlAplication.SelectedValue = vDataTable.Rows[0][TableDefinitions.UsagePlanAppFareTd._APP_ID.Name].ToString();
					ddlStatus.SelectedValue = vDataTable.Rows[0][TableDefinitions.UsagePlanAppFareTd._UPFRE_STATUS.Name].ToString();
				}
				else
				{
					MasterPage.JavaScriptAlert(GetLocalResourceObject("REGISTER_NON_EXISTS").ToString(), 1);
				}
			}
			else
			{
				MasterPage.JavaScriptAlert(vOperationResult.GetErrorMessages(), 0);
			}
		}

		/// <summary>
		/// New fares always start with status "A". The list is disabled so the status cannot be
		/// changed in insert mode.
		/// </summary>
		private void PrepareToInsert()
		{
			btnSave.Text = this.GetLocalResourceObject("btnSave.Insert.Text").ToString();

			txtEndPeriod.Text = String.Empty;
			txtStartPeriod.Text = String.Empty;
			txtFareValue.Text = String.Empty;

			ddlAplication.SelectedIndex = -1;
			ddlStatus.SelectedValue = "A";
			ddlStatus.Enabled = false;
		}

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
			// Returns to the list page without saving.
			String vNewURL = MasterPage.BaseURL + @"Seltefen/CityBus/UsagePlanAppFare/UsagePlanAppFareList.aspx";
			Response.Redirect(vNewURL);
		}
	}
}
