using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.DataObjects;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
	public class ControlForm : BaseSeltefenPage, System.Web.SessionState.IRequiresSessionState
	{     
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
		protected HtmlGenericControl divStatus;
		protected Button btnSave;
		protected Button btnBack;
		protected HtmlGenericControl fdsMainForm;

		private decimal gRowEditId = 0;
		protected System.Web.Profile.DefaultProfile Profile { get{return (System.Web.Profile.DefaultProfile)Context.Profile;} }
		protected System.Web.HttpApplication ApplicationInstance { get{ return this.Context.ApplicationInstance; } }

		#region MANAGE INTERFACES
		private void LoadComboStatus()
		{
			// Limpa a dropdownlist
			ddlStatus.Items.Clear();

			// Adiciona o primeiro registro
			ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("status_O").ToString(), ((char)TableDefinitions.ClrControlTd.Status.Open).ToString()));
			ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("status_P").ToString(), ((char)TableDefinitions.ClrControlTd.Status.InProcess).ToString()));
			ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("status_X").ToString(), ((char)TableDefinitions.ClrControlTd.Status.PartialClosed).ToString()));
			ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("status_Z").ToString(), ((char)TableDefinitions.ClrControlTd.Status.Closed).ToString()));
		}

		private void Interface_LoadPage()
		{
			try
			{
				HasValidation = true;
				HasCalendar = true;
				HasMaskedInput = true;

				LoadHeader();

				if (!Page.IsPostBack)
					LoadEditMode();

				SetPageH3();
			}
			catch (Exception ex)
			{
				this.MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
			}
		}

		private void SetPageH3()
		{
			// Edit Mode
			if (hidRowEditId.Value.ToString().Trim() != 0.ToString())
				this.MasterPage.PageH3 = GetLocalResourceObject("PageH3Edit").ToString();
			else // Insert Mode
				this.MasterPage.PageH3 = GetLocalResourceObject("PageH3Insert").ToString();
		}

		private void LoadEditMode()
		{
			bool EditMode;

			if (Request.QueryString["RowEditId"] == null || string.IsNullOrEmpty(Request.QueryString["RowEditId"].ToString()))
			{
				EditMode = false;
				hidRowEditId.Value = 0.ToString();
			}
			else
			{
				EditMode = true;
				gRowEditId = DataObjects.Extensions.DBToDecimal(Request.QueryString["RowEditId"]);
				hidRowEditId.Value = gRowEditId.ToString();
			}

			if (EditMode)
				PrepareToUpdate();
			else
				PrepareToInsert();
		}

		private void PrepareToInsert()
		{
			btnSave.Text = GetLocalResourceObject("btnSave.Insert.Text").ToString();

			txtPeriod.Text = string.Empty;
			txtStartDate.Text = string.Empty;
			txtEndDate.Text = string.Empty;

			divStatus.Visible = false;

			txtPeriod.Focus();
		}

		private void PrepareToUpdate()
		{
			btnSave.Text = GetLocalResourceObject("btnSave.Update.Text").ToString();

			OperationResult oResult = DataObjects.WebAdminExternalInterfaces.ClrControl.GetRow(LocalInstance.ConnectionInfo, gRowEditId);
			if (oResult.IsValid)
			{
				System.Data.DataRow oRow = (System.Data.DataRow)oResult.ReturnObject;

				if (oRow != null)
				{
					LoadComboStatus();

					txtPeriod.Text = oRow[TableDefinitions.ClrControlTd._CLRC_PERIOD.Name].ToString();
					txtStartDate.Text = Convert.ToDateTime(oRow[TableDefinitions.ClrControlTd._CLRC_STARTDATE.Name].ToString()).ToString(LocalInstance.ValidatedSettings.DateTimeOutPut);
					txtEndDate.Text = Convert.ToDateTime(oRow[TableDefinitions.ClrControlTd._CLRC_ENDDATE.Name].ToString()).ToString(LocalInstance.ValidatedSettings.DateTimeOutPut);

					ddlStatus.SelectedValue = oRow[TableDefinitions.ClrControlTd._CLRC_STATUS.Name].ToString();

					txtPeriod.Focus();
				}
				else
					this.MasterPage.JavaScriptAlert(GetLocalResourceObject("REGISTER_NON_EXISTS").ToString(), BaseMaster.JavaScriptAlertType.Information);
			}
			else
				this.MasterPage.JavaScriptAlert(oResult.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
		}

		private void Interface_SaveRegister()
		{
			OperationResult oResult;
			bool EditMode = false;

			DataFieldCollection fields = new DataFieldCollection();
			fields.Add(TableDefinitions.ClrControlTd._CLRC_PERIOD, txtPeriod.Text);

			if (txtStartDate.Text.Trim() != string.Empty)
				fields.Add(TableDefinitions.ClrControlTd._CLRC_STARTDATE, txtStartDate.Text);
			else
				fields.Add(TableDefinitions.ClrControlTd._CLRC_STARTDATE, null);

			if (txtEndDate.Text.Trim() != string.Empty)
				fields.Add(TableDefinitions.ClrControlTd._CLRC_ENDDATE, txtEndDate.Text);
			else
				fields.Add(TableDefinitions.ClrControlTd._CLRC_ENDDATE, null);

			if (divStatus.Visible == false)
				fields.Add(TableDefinitions.ClrControlTd._CLRC_STATUS, TableDefinitions.ClrControlTd.Status.Open);
			else
				fields.Add(TableDefinitions.ClrControlTd._CLRC_STATUS, ddlStatus.SelectedValue);


			fields.Add(TableDefinitions.ClrControlTd._CLRC_REGDATE, DateTime.Now);
			fields.Add(TableDefinitions.ClrControlTd._CLRC_REGUSER, SessionUser.TruncName);

			if (DataObjects.Extensions.DBToDecimal(hidRowEditId.Value) > 0)
			{
				fields.Add(TableDefinitions.ClrControlTd._CLRC_ID, DataObjects.Extensions.DBToDecimal(hidRowEditId.Value));
				EditMode = true;
			}

			oResult = DataObjects.WebAdminExternalInterfaces.ClrControl.SaveRegister(LocalInstance.ConnectionInfo, fields);

			if (oResult.IsValid)
			{
				this.MasterPage.JavaScriptAlert(oResult.GetOperationMessages(), BaseMaster.JavaScriptAlertType.Information);

				if (EditMode)
				{
					gRowEditId = DataObjects.Extensions.DBToDecimal(hidRowEditId.Value.Trim());
					PrepareToUpdate();
				}
				else
					PrepareToInsert();
			}
			else
				this.MasterPage.JavaScriptAlert(oResult.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
		}
		#endregion

		#region OBJECT EVENTS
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
			String PageURL = MasterPage.BaseURL + "Seltefen/Admin/ClrControl/ControlList.aspx";              
			Response.Redirect(PageURL);
		}
		#endregion
    }
}
