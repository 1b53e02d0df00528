/*
 * Lists usage-plan application fares one page at a time in a grid, optionally filtered by
 * application and by a start–end period. The grid is loaded through
 * Interface_LoadUsagePlanAppFareList, which takes its page number from the Wuc_Paginacao1 paging
 * control. That control calls PopulateSource through IPaging when the user changes page. Grid row
 * commands either redirect to the form page with the fare id for editing, or delete the fare and
 * reload the current page. The insert button opens the form with no id.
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
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
	public partial class UsagePlanAppFareList : BaseSeltefenPage, IPaging
	{
		protected Button btnInsertFare;
		protected Literal litApplication;
		protected DropDownList ddlAplication;
		protected Literal litPeriod;
		protected TextBox txtStartPeriod;
		protected Literal litUntil;
		protected TextBox txtEndPeriod;
		protected Button btnFilter;
		protected GridView grdUsagePlanAppFare;
		protected CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls.uc_Paging Wuc_Paginacao1;
		protected Button btnBack;
		protected HtmlGenericControl fdsFilterArea;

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

		private void Interface_LoadUsagePlanAppFare()
		{
			// Loads the page that the paging control currently shows. Filtering therefore keeps
			// the current page, unless that page is beyond the results.
			this.Interface_LoadUsagePlanAppFareList(Wuc_Paginacao1.atualpage);
		}

		/// <summary>
		/// The period filter is applied only when both dates are filled; a single date on its own
		/// is ignored. If the requested page comes back empty and is past page 1, for example after
		/// the last row on page 3 is deleted, the method calls itself once with page 1. That call
		/// cannot recurse again, since its page is not greater than 1.
		/// </summary>
		private void Interface_LoadUsagePlanAppFareList(int pPage)
		{
			OperationResult vOperationResult = new OperationResult();
			DataFieldCollection vFilterBy = new DataFieldCollection();

			if (ddlAplication.SelectedValue != "-1")
				vFilterBy.Add(TableDefinitions.UsagePlanAppFareTd._APP_ID, ddlAplication.SelectedValue);

			if (String.IsNullOrEmpty(txtStartPeriod.Text.Trim()) == false && String.IsNullOrEmpty(txtEndPeriod.Text.Trim()) == false)
			{
				vFilterBy.Add(TableDefinitions.UsagePlanAppFareTd._UPFRE_STARTPERIOD, txtStartPeriod.Text.DBToDateTime());
				vFilterBy.Add(TableDefinitions.UsagePlanAppFareTd._UPFRE_ENDPERIOD, txtEndPeriod.Text.DBToDateTime());
			}

			// The page size comes from settings and is converted to int for each call.
			vOperationResult = WebAdminExternalInterfaces.UsagePlanAppFare.List(LocalInstance.ConnectionInfo, vFilterBy, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));

			if (vOperationResult.IsValid)
			{
				Data vData = (Data)vOperationResult.ReturnObject;

				if (vData.dataTable.Rows.Count == 0 && pPage > 1)
				{
					this.Interface_LoadUsagePlanAppFareList(1);
					return;
				}

				grdUsagePlanAppFare.DataSource = vData.dataTable;
				grdUsagePlanAppFare.DataBind();

				// The pager is hidden when there are no rows. Otherwise it is refreshed with the
				// paging data returned alongside the table.
				if (vData.dataTable.Rows.Count > 0)
				{
					Wuc_Paginacao1.Visible = true;
					Wuc_Paginacao1.Paging(vData.paging);
				}
				else
				{
					Wuc_Paginacao1.Visible = false;
				}
			}
			else
			{
				MasterPage.JavaScriptAlert(vOperationResult.GetErrorMessages(), 0);
			}
		}
		
		private void Interface_LoadPage()
		{
			try
			{
				MasterPage.AddJavaScript("Pages/UsagePlanAppFare/UsagePlanAppFareList.js");

				HasGrid = true;
				HasCalendar = true;
				HasMaskedInput = true;

				LoadHeader();
				
				MasterPage.AddJavaScriptBodyOnLoad("PageIni();");

				if(Page.IsPostBack == false)
				{
					LoadComboApplication();

					Interface_LoadUsagePlanAppFare();
				}
			}
			catch(Exception vException)
			{
				MasterPage.JavaScriptAlert(vException.Message, 0);
			}
		}

		/// <summary>
		/// The two commands use their argument differently. For "Edit" the CommandArgument is a row
		/// index, and the id is read from that row's hidRowId field. For "DeleteRow" the
		/// CommandArgument is the fare id itself.
		/// </summary>
		protected void grdUsagePlanAppFare_RowCommand(object sender, GridViewCommandEventArgs e)
		{
			string RedirectPath;

			if (e.CommandName == "Edit")
			{
				Int32 index = Convert.ToInt32(e.CommandArgument);
				GridViewRow selectedRow = grdUsagePlanAppFare.Rows[index];
				HiddenField RowIdEdit = (HiddenField)selectedRow.FindControl("hidRowId");
				RedirectPath = MasterPage.BaseURL + "Seltefen/CityBus/UsagePlanAppFare/UsagePlanAppFareForm.aspx?RowEditId=" + RowIdEdit.Value;
				Response.Redirect(RedirectPath);
			}
			else if (e.CommandName == "DeleteRow")
			{
				OperationResult vOperationResult = new OperationResult();

				decimal vRowId = 0;
				if (decimal.TryParse(e.CommandArgument.ToString(), out vRowId))
				{
					DataFieldCollection vParameters = new DataFieldCollection();
					vParameters.Add(TableDefinitions.UsagePlanAppFareTd._UPFRE_ID, vRowId);
					vParameters.Add(TableDefinitions.UsagePlanAppFareTd._UPFRE_REGDATE, DateTime.Now);
					vParameters.Add(TableDefinitions.UsagePlanAppFareTd._UPFRE_REGUSER, SessionUser.TruncName);

					vOperationResult = WebAdminExternalInterfaces.UsagePlanAppFare.Delete(LocalInstance.ConnectionInfo, vParameters);

				}
				else
				{
					// A non-numeric argument skips the delete call. It is turned into a failed
					// result, so the error branch below reports it.
					vOperationResult.OperationException = new SerializableException(new Exception("REGISTER_NON_EXISTS"));
				}

				if (vOperationResult.IsValid)
				{
					// The grid is reloaded before the alert so that the deleted row disappears.
					// When the current page becomes empty, this reload falls back to page 1.
					this.Interface_LoadUsagePlanAppFare();
					MasterPage.JavaScriptAlert(vOperationResult.GetOperationMessages(), 1);
				}
				else
				{
					MasterPage.JavaScriptAlert(vOperationResult.GetErrorMessages(), 0);
				}
			}
		}

		/// <summary>
		/// The formatting depends on column positions: cells 3 and 4 must hold dates and cell 5 the
		/// fare. Cell 5 uses the UI culture's currency format, for example 2.5 becomes "$2.50"
		/// under en-US.
		/// </summary>
		protected void grdUsagePlanAppFare_RowDataBound(object sender, GridViewRowEventArgs e)
		{
			if(e.Row.RowType == DataControlRowType.DataRow)
			{
				DataRowView vDataRowView = (DataRowView)e.Row.DataItem;

				e.Row.Cells[3].Text = Convert.ToDateTime(e.Row.Cells[3].Text).ToString(LocalInstance.ValidatedSettings.DateOutPut);
				e.Row.Cells[4].Text = Convert.ToDateTime(e.Row.Cells[4].Text).ToString(LocalInstance.ValidatedSettings.DateOutPut);

				e.Row.Cells[5].Text = String.Format(new System.Globalization.CultureInfo(LocalInstance.ValidatedSettings.UICulture), "{0:c}", Convert.ToDecimal(e.Row.Cells[5].Text));

				ImageButton vImageButton = (ImageButton)e.Row.FindControl("imbDelete");
				// The resource text is placed inside single quotes in the confirm() call. The
				// delete postback runs only if the user confirms.
				vImageButton.OnClientClick = "return confirm('" + this.GetLocalResourceObject("DeleteMessageConfirm") + "');";
			}
		}

		protected void Page_Load(object sender, EventArgs e)
		{
			Interface_LoadPage();
		}

		protected void btnInsertFare_Click(object sender, EventArgs e)
		{
			String vNewURL = String.Empty;

			try
			{
				vNewURL = MasterPage.BaseURL + @"Seltefen/CityBus/UsagePlanAppFare/UsagePlanAppFareForm.aspx";
				Response.Redirect(vNewURL);
			}
			catch (Exception ex)
			{
				MasterPage.JavaScriptAlert(ex.Message, 0);
			}
		}

		protected void btnFilter_Click(object sender, EventArgs e)
		{
			Interface_LoadUsagePlanAppFare();
		}

		protected void btnBack_Click(object sender, EventArgs e)
		{
			GoBackPage();
		}

		/// <summary>
		/// Called by the paging control when the page changes. It reads the current page from
		/// Wuc_Paginacao1 rather than from its argument, and applies the filter values currently in
		/// the controls.
		/// </summary>
		public void PopulateSource(Data.Paging paging)
		{
			Interface_LoadUsagePlanAppFareList(Wuc_Paginacao1.atualpage);
		}
	}
}
