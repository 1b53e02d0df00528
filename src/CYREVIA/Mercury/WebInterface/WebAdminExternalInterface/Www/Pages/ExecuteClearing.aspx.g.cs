using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.DataObjects;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
	public class ExecuteClearing : BaseSeltefenPage, System.Web.SessionState.IRequiresSessionState
	{
        protected RadioButtonList rdbStatus;
        protected Literal litPeriod;
        protected DropDownList ddlPeriod;
        protected Button btnExecute;
        protected HtmlGenericControl fdsFilterArea;

        protected System.Web.Profile.DefaultProfile Profile { get{return (System.Web.Profile.DefaultProfile)Context.Profile;} }
        protected System.Web.HttpApplication ApplicationInstance { get{ return this.Context.ApplicationInstance; } }
        
		#region MANAGE INTERFACES
		private void FormatPage()
		{
			rdbStatus.SelectedIndex = 0;
			LoadComboPeriod(TableDefinitions.ClrControlTd.Status.Open);
		}

		private void LoadComboPeriod(TableDefinitions.ClrControlTd.Status pStatus)
		{
			DataObjects.OperationResult oResult;

			//Limpa combo
			ddlPeriod.Items.Clear();
			ddlPeriod.AppendDataBoundItems = true;

			// Propriedades do combo
			ddlPeriod.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
			ddlPeriod.DataTextField = TableDefinitions.ClrControlTd._CLRC_PERIOD.Name;
			ddlPeriod.DataValueField = TableDefinitions.ClrControlTd._CLRC_ID.Name;

			DataObjects.DataFieldCollection fields = new DataObjects.DataFieldCollection();
			fields.Add(TableDefinitions.ClrControlTd._CLRC_STATUS, Convert.ToChar(pStatus));

			oResult = DataObjects.WebAdminExternalInterfaces.ClrControl.LoadComboPeriod(LocalInstance.ConnectionInfo, fields);

			ddlPeriod.DataSource = (DataTable)oResult.ReturnObject;
			ddlPeriod.DataBind();
		}

		private void LoadComboPeriodPartialCloseProcess()
		{
			OperationResult oResult;

			//Limpa combo
			ddlPeriod.Items.Clear();
			ddlPeriod.AppendDataBoundItems = true;

			// Propriedades do combo
			ddlPeriod.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
			ddlPeriod.DataTextField = TableDefinitions.ClrControlTd._CLRC_PERIOD.Name;
			ddlPeriod.DataValueField = TableDefinitions.ClrControlTd._CLRC_ID.Name;

			oResult = DataObjects.WebAdminExternalInterfaces.ClrControl.LoadComboPeriodPartialCloseProcess(LocalInstance.ConnectionInfo);

			ddlPeriod.DataSource = (DataTable)oResult.ReturnObject;
			ddlPeriod.DataBind();
		}

		private void Interface_LoadPage()
		{
			try
			{
				LoadHeader();

				if (!Page.IsPostBack)
					FormatPage();
			}
			catch (Exception ex)
			{
				this.MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
			}
		}

		private void ExecuteClearingProcess()
		{
			OperationResult oResult;

			// Verifica se o período foi selecionado
			if (ddlPeriod.SelectedValue == "-1")
			{
				this.MasterPage.JavaScriptAlert(GetLocalResourceObject("NO_PERIOD_SELECTED").ToString(), BaseMaster.JavaScriptAlertType.Error);
				return;
			}

			// Campos
			DataObjects.DataFieldCollection fields = new DataObjects.DataFieldCollection();
			fields.Add(TableDefinitions.ClrControlTd._CLRC_STATUS, rdbStatus.SelectedItem.Value);
			fields.Add(TableDefinitions.ClrControlTd._CLRC_ID, ddlPeriod.SelectedValue);
			fields.Add(TableDefinitions.ClrControlTd._CLRC_REGUSER, SessionUser.TruncName);
			
			oResult = DataObjects.WebAdminExternalInterfaces.ClrControl.ExecuteClearingProcess(LocalInstance.ConnectionInfo, fields);

			if (oResult.IsValid)
			{
				this.MasterPage.JavaScriptAlert(oResult.GetOperationMessages(), BaseMaster.JavaScriptAlertType.Information);
				FormatPage();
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

		protected void btnExecute_Click(object sender, EventArgs e)
		{
			ExecuteClearingProcess();
		}

		protected void rdbStatus_SelectedIndexChanged(object sender, EventArgs e)
		{
			TableDefinitions.ClrControlTd.Status status = (TableDefinitions.ClrControlTd.Status)Convert.ToChar(this.rdbStatus.SelectedItem.Value);

			switch (status)
			{
				case TableDefinitions.ClrControlTd.Status.Open: //Abertura
					LoadComboPeriod(TableDefinitions.ClrControlTd.Status.Open);
					break;
				case TableDefinitions.ClrControlTd.Status.Closed: //Fechamento
					LoadComboPeriod(TableDefinitions.ClrControlTd.Status.InProcess);
					break;
				case TableDefinitions.ClrControlTd.Status.PartialClosed: //Fechamento Parcial
					LoadComboPeriodPartialCloseProcess();
					break;
			}
		}
		#endregion
    }
}
