/*
 * Lists EOD profiles in a paged grid filtered by code, description and status. The first request
 * fills the status drop-down and then clears the filters, which loads page 1. The filter and clear
 * buttons also reload page 1, while the paging control calls PopulateSource to reload its current
 * page with the filter values still in the form. Row binding turns status codes into localized
 * text, and the Edit command redirects to the profile form with the row's hidden id.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
	public partial class frmEodProfileList : BaseSeltefenPage, IRequiresSessionState, IPaging
	{
		protected Button bntInsert;
		protected Literal litCode;
		protected TextBox txtCode;
		protected Literal litDescription;
		protected TextBox txtDescription;
		protected Literal litStatus;
		protected DropDownList ddlStatus;
		protected Button btnFilter;
		protected Button btnClean;
		protected GridView gvProfiles;
		protected uc_Paging Wuc_Paginacao1;
		protected HtmlGenericControl fdsFilterArea;

		protected new System.Web.Profile.DefaultProfile Profile
		{
			get
			{
				
				return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
			}
		}

		protected new System.Web.HttpApplication ApplicationInstance
		{
			get
			{
				
				return this.Context.ApplicationInstance;
			}
		}

		protected void Page_Load(object sender, EventArgs e)
		{
			Interface_LoadPage();
		}

		protected void btnFilter_Click(object sender, EventArgs e)
		{
			Interface_LoadGridProfile();
		}

		protected void btnClean_Click(object sender, EventArgs e)
		{
			Interface_CleanPage();
		}

		protected void bntInsert_Click(object sender, EventArgs e)
		{
			Response.Redirect("frmEodProfileForm.aspx");
		}

		#region PRIMITIVES

		/// <summary>
		/// On the first request this runs after LoadComboStatus, so the "-1" item exists when it is
		/// selected here.
		/// </summary>
		private void Interface_CleanPage()
		{
			try
			{
				txtCode.Text = string.Empty;
				txtDescription.Text = string.Empty;
				ddlStatus.SelectedValue = "-1";

				Interface_LoadGridProfile();
			}
			catch (Exception ex)
			{
				((BaseMaster)(MasterPage)).JavaScriptAlert(ex.Message, 0);
			}
		}

		/// <summary>
		/// The two base page flags are set on every request, before LoadHeader.
		/// </summary>
		private void Interface_LoadPage()
		{
			try
			{
				HasMaskedInput = true;
				HasGrid = true;

				LoadHeader();

				if (!Page.IsPostBack)
				{
					LoadComboStatus();
					Interface_CleanPage();
				}

			}
			catch (Exception ex)
			{
				((BaseMaster)(MasterPage)).JavaScriptAlert(ex.Message, 0);
			}
		}

		/// <summary>
		/// Items are added only on the first request; postbacks keep them through the control's
		/// view state.
		/// </summary>
		private void LoadComboStatus()
		{
			try
			{
				ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
				ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("ActiveStatusItemDropDownList").ToString(), "A"));
				ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("InactiveStatusItemDropDownList").ToString(), "I"));

				ddlStatus.SelectedValue = "-1";
			}
			catch (Exception ex)
			{
				((BaseMaster)(MasterPage)).JavaScriptAlert(ex.Message, 0);
			}
		}

		private void Interface_LoadGridProfile()
		{
			Interface_LoadGridProfile(1);
		}

		/// <summary>
		/// Only filled filters become parameters: status "-1" means no status filter, and the text
		/// boxes are tested trimmed but passed as typed. The page size setting is converted to
		/// Int32 on each call. The pager receives the paging data but is hidden when the current
		/// page has no rows.
		/// </summary>
		private void Interface_LoadGridProfile(int pPage)
		{

			try
			{
                Data objData;
                OperationResult objOpResult = new OperationResult();

                DataFieldCollection objParam = new DataFieldCollection();
				if (ddlStatus.SelectedValue != "-1")
				{
					objParam.Add(TableDefinitions.EodProfilesTd._EPRF_STATUS, ddlStatus.SelectedValue);
				}
				if (!string.IsNullOrEmpty(txtCode.Text.Trim()))
				{
					objParam.Add(TableDefinitions.EodProfilesTd._EPRF_ID, txtCode.Text);
				}
				if (!string.IsNullOrEmpty(txtDescription.Text.Trim()))
				{
					objParam.Add(TableDefinitions.EodProfilesTd._EPRF_DESC, txtDescription.Text);
				}

				objOpResult = EodProfiles.List(LocalInstance.ConnectionInfo, objParam, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));

				if (objOpResult.IsValid)
				{
					objData = (Data)objOpResult.ReturnObject;

					gvProfiles.DataSource = objData.dataTable;
					gvProfiles.DataBind();

					Wuc_Paginacao1.Paging(objData.paging);

					if (objData.dataTable.Rows.Count == 0)
					{
						Wuc_Paginacao1.Visible = false;
					}
					else
					{
						Wuc_Paginacao1.Visible = true;
					}
				}
				else
				{
					((BaseMaster)(MasterPage)).JavaScriptAlert(objOpResult.GetErrorMessages(), 0);
				}


			}
			catch (Exception ex)
			{
				((BaseMaster)(MasterPage)).JavaScriptAlert(ex.Message, 0);
			}
		}

		/// <summary>
		/// CommandArgument is the row's index among the grid's current rows. That row's hidden
		/// hidRowId value is appended as the Profile query value of the edit form URL.
		/// </summary>
		protected void gvProfiles_RowCommand(object sender, GridViewCommandEventArgs e)
		{
			try
			{
				if (e.CommandName == "Edit")
				{
					int rowIndex = Convert.ToInt32(e.CommandArgument);
					GridViewRow selectedRow = gvProfiles.Rows[rowIndex];

					HiddenField hidId = (HiddenField)selectedRow.FindControl("hidRowId");

					string url = ((BaseMaster)(MasterPage)).BaseURL + "Seltefen/Admin/Eod/frmEodProfileForm.aspx?Profile=" + hidId.Value;
					Response.Redirect(url);
				}
			}
			catch (Exception ex)
			{
				((BaseMaster)(MasterPage)).JavaScriptAlert(ex.Message, 0);
			}
		}

		#endregion

		#region COMPLEMENTS

		/// <summary>
		/// Only data rows are mapped: "A" and "I" get the localized active and inactive texts, and
		/// any other code leaves the label text unchanged.
		/// </summary>
		protected void gvProfiles_RowDataBound(object sender, GridViewRowEventArgs e)
		{
			try
			{
				if (e.Row.RowType == DataControlRowType.DataRow && e.Row.DataItem != null)
				{
					DataRowView objDrv = (DataRowView)e.Row.DataItem;

                    Label lblStatus = (Label)e.Row.FindControl("lblStatus");
                    switch (objDrv[TableDefinitions.EodProfilesTd._EPRF_STATUS.Name].ToString())
                    {
                        case "A":
                            lblStatus.Text = GetLocalResourceObject("ActiveStatusItemDropDownList").ToString();
                            break;
                        case "I":
                            lblStatus.Text = GetLocalResourceObject("InactiveStatusItemDropDownList").ToString();
                            break;
                    }
				}
			}
			catch (Exception ex)
			{
				((BaseMaster)(MasterPage)).JavaScriptAlert(ex.Message, 0);
			}
		}

		/// <summary>
		/// The paging argument is not read; the grid reloads at the control's atualpage using the
		/// filter boxes' current values.
		/// </summary>
		public void PopulateSource(Data.Paging paging)
		{
			Interface_LoadGridProfile(Wuc_Paginacao1.atualpage);
		}

		#endregion

	}
}
