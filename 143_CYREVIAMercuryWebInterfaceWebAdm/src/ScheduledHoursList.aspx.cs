/*
 * Lists scheduled hours in a paged grid, filtered by group, hour and maximum quantity, and sends
 * each row to an edit, delete or action page. Page_Load sets up the page, and on the first request
 * only it fills the group drop-down and then loads the grid; later postbacks do not reload them
 * here. The filter button, a delete and the pager all call Interface_LoadScheduledHoursList, which
 * reads the filter controls afresh each time, so paging keeps whatever filter is in the form. The
 * pager control reports its current page through atualpage and asks for data through
 * PopulateSource.
 */
using CYREVIA.Framework.DataBase;
using System;
using System.Collections.Generic;
using CYREVIA.Mercury.DataObjects;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
	public class ScheduledHoursList : BaseSeltefenPage, IPaging
	{
		
			#region Controls
				protected System.Web.UI.WebControls.Literal litScheduledHoursGroup;
				protected System.Web.UI.WebControls.DropDownList ddlScheduledHoursGroup;
				protected System.Web.UI.WebControls.Literal litHours;
				protected System.Web.UI.WebControls.TextBox txtHours;
				protected System.Web.UI.WebControls.TextBox TextBox1;
				protected System.Web.UI.WebControls.Literal litMaxQtde;
				protected System.Web.UI.WebControls.TextBox txtMaxQtde;
				protected System.Web.UI.WebControls.Button btnFilter;
				protected System.Web.UI.WebControls.Button btnInsert;
				protected System.Web.UI.WebControls.GridView grdScheduledHours;
			
				#region Common Used Controls
					/// <summary>
					/// Pager user control: its atualpage is the page number the list methods start
					/// from, and Paging(...) hands it the paging data of each query.
					/// </summary>
					protected CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls.uc_Paging Wuc_Paginacao1;
				#endregion
			
				protected System.Web.UI.HtmlControls.HtmlGenericControl fdsFilterArea;
			
			#endregion

			#region Local Methods

				/// <summary>
				/// A placeholder item with value "-1" goes first, and AppendDataBoundItems keeps it
				/// when DataBind adds the groups after it; clearing first stops a repeated call
				/// from stacking a second placeholder or duplicate groups.
				/// </summary>
				private void LoadComboScheduleHoursGroup()
				{
					ddlScheduledHoursGroup.Items.Clear();
					ddlScheduledHoursGroup.AppendDataBoundItems = true;
					ddlScheduledHoursGroup.DataTextField = TableDefinitions.ScheduledHoursGroupTd._SHOG_DESC.Name;
					ddlScheduledHoursGroup.DataValueField = TableDefinitions.ScheduledHoursGroupTd._SHOG_ID.Name;
					ddlScheduledHoursGroup.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
					ddlScheduledHoursGroup.DataSource = (System.Data.DataTable)ScheduledHoursGroup.List(LocalInstance.ConnectionInfo).ReturnObject;
					ddlScheduledHoursGroup.DataBind();
				}

				/// <summary>
				/// Reloads at the page the pager currently shows, so filtering or deleting stays on
				/// that page while it still has rows.
				/// </summary>
				private void Interface_LoadScheduledHoursList()
				{
					Interface_LoadScheduledHoursList(Wuc_Paginacao1.atualpage);
				}

				private void Interface_LoadScheduledHoursList(int pPage)
				{
					OperationResult opResult = new OperationResult();
					DataFieldCollection filters = new DataFieldCollection();
					Data dataList;

					// "-1" is the placeholder value from LoadComboScheduleHoursGroup and means no
					// group filter.
					if (ddlScheduledHoursGroup.SelectedValue != "-1")
						filters.Add(TableDefinitions.ScheduledHoursTd._SHOG_ID, ddlScheduledHoursGroup.SelectedValue);
				
					// A blank or whitespace-only box adds no filter; a non-blank value is passed
					// as typed, untrimmed.
					if (!string.IsNullOrEmpty(txtHours.Text.Trim()))
						filters.Add(TableDefinitions.ScheduledHoursTd._SHO_HOUR, txtHours.Text);

					if (!string.IsNullOrEmpty(txtMaxQtde.Text.Trim()))
						filters.Add(TableDefinitions.ScheduledHoursTd._SHO_QTYMAX, txtMaxQtde.Text);

					// Fetches one page of matching rows, with the page size taken from the
					// validated settings.
					opResult = ScheduledHours.List(LocalInstance.ConnectionInfo, filters, pPage, System.Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));

					if (opResult.IsValid)
					{
						dataList = (Data)opResult.ReturnObject;

						// A page past the end of the results steps back to the last page that has rows.
						if (dataList.dataTable.Rows.Count == 0 && pPage > 1)
						{
							// Example: deleting the only row on page 3 reloads page 3, finds no
							// rows and retries page 2; the pPage > 1 test stops the retries at
							// page 1, which is bound even when empty.
							Interface_LoadScheduledHoursList(pPage - 1);
							return;
						}

						grdScheduledHours.DataSource = dataList.dataTable;
						grdScheduledHours.DataBind();
						// The pager gets the paging data that came back with this query.
						Wuc_Paginacao1.Paging(dataList.paging);

						// With no rows there is nothing to page through, so the pager is hidden.
						if (dataList.dataTable.Rows.Count == 0)
							this.Wuc_Paginacao1.Visible = false;
						else
							this.Wuc_Paginacao1.Visible = true;
					}
					else
					{
						// A failed query leaves the grid without a new binding, so it keeps
						// whatever it showed before.
						this.MasterPage.JavaScriptAlert(opResult.GetErrorMessages(), MessageIcon.Error);
					}
				}
			#endregion

			#region Page Events

				private void Interface_LoadPage()
				{
					try
					{
						// Controle de acesso às pages - (Start)
							this.HasGrid = true;
							this.HasValidation = true;
							this.HasMaskedInput = true;
							this.LoadHeader();
							MasterPage.AddJavaScriptBodyOnLoad("SetDatepickers();");
						// Controle de acesso às pages - (End)

						if (!Page.IsPostBack)
						{
							// The groups must be bound before the list loads, because the list
							// reads the drop-down's SelectedValue; on first load the placeholder
							// is selected, so no group filter applies.
							LoadComboScheduleHoursGroup();
							Interface_LoadScheduledHoursList();
						}
					}
					catch(Exception err)
					{
						// Errors from setup or from the first load show as an alert instead of
						// failing the request.
						this.MasterPage.JavaScriptAlert(err.Message, MessageIcon.Error);
					}
				}

				protected void Page_Load(object sender, System.EventArgs e)
				{
					Interface_LoadPage();
				}
			#endregion

			#region Events
				protected void btnFilter_Click(object sender, System.EventArgs e)
				{
					Interface_LoadScheduledHoursList();
				}

				protected void btnInsert_Click(object sender, System.EventArgs e)
				{
					Response.Redirect("ScheduledHoursForm.aspx");
				}

				
				#region grdScheduledHours
					protected void grdScheduledHours_RowCommand(object sender, System.Web.UI.WebControls.GridViewCommandEventArgs e)
					{
						string strPageURL;
						Int32 rowIndex;
						System.Web.UI.WebControls.HiddenField hidden;
						decimal deleteID;
						OperationResult opResult;
						DataFieldCollection filters;

						if (e.CommandName == "Edit")
						{
							// The command argument is read as an integer and sent as the RowEditId
							// query value that ScheduledHoursForm uses to look up the record to
							// edit.
							rowIndex = Convert.ToInt32(e.CommandArgument);
							hidden = new System.Web.UI.WebControls.HiddenField();
							hidden.Value = rowIndex.ToString();

							// Change the Url Address to the form....
							strPageURL = this.MasterPage.BaseURL + "Seltefen/Scheduled/ScheduledHoursForm.aspx?RowEditId=" + hidden.Value;

							Response.Redirect(strPageURL);
						}
						else if (e.CommandName == "DeleteRow")
						{
							opResult = new OperationResult();

							// A command argument that does not parse as a decimal skips Delete and
							// records a REGISTER_NON_EXISTS exception on the result, which is then
							// reported through the error branch below.
							if (decimal.TryParse(e.CommandArgument.ToString(), out deleteID))
							{
								filters = new DataFieldCollection();
								filters.Add(TableDefinitions.ScheduledHoursTd._SHO_ID, deleteID);
								opResult = ScheduledHours.Delete(filters, LocalInstance.ConnectionInfo);
							}
							else
							{
								opResult.OperationException = new SerializableException(new Exception("REGISTER_NON_EXISTS"));
							}

							if (opResult.IsValid)
							{
								// The grid is reloaded before the alert so it no longer shows the
								// deleted row; if that empties the page, the reload steps back a
								// page.
								Interface_LoadScheduledHoursList();
								this.MasterPage.JavaScriptAlert(opResult.GetOperationMessages(), MessageIcon.Success);
							}
							else
							{
								this.MasterPage.JavaScriptAlert(opResult.GetErrorMessages(), MessageIcon.Error);
							}
						}
						else if (e.CommandName == "Action")
						{
							// Opens the action page with the same RowEditId; that page shows an
							// error and loads nothing when the value is missing.
							rowIndex = Convert.ToInt32(e.CommandArgument);
							hidden = new System.Web.UI.WebControls.HiddenField();
							hidden.Value = rowIndex.ToString();

							// Change the Url Address to the form....
							strPageURL = this.MasterPage.BaseURL + "Seltefen/Scheduled/ScheduledHoursXTpsAction.aspx?RowEditId=" + hidden.Value;

							Response.Redirect(strPageURL);
						}
					}

					protected void grdScheduledHours_RowDataBound(object sender, System.Web.UI.WebControls.GridViewRowEventArgs e)
					{
						if (e.Row.RowType == System.Web.UI.WebControls.DataControlRowType.DataRow)
						{
							System.Web.UI.WebControls.ImageButton imbDelete = (System.Web.UI.WebControls.ImageButton)e.Row.FindControl("imbDelete");
							// Each data row's delete button gets a browser confirm; returning
							// false cancels the postback, so DeleteRow fires only after the user
							// agrees.
							imbDelete.OnClientClick = "return confirm('" + GetLocalResourceObject("DeleteMessageConfirm") + "');";
						}
					}
				#endregion

			#endregion
		#region Pagination

			/// <summary>
			/// The pager calls this; the paging argument is not read, and the list reloads at the
			/// pager's atualpage with the current filter values.
			/// </summary>
			public void PopulateSource(Data.Paging paging)
			{
				Interface_LoadScheduledHoursList(this.Wuc_Paginacao1.atualpage);
			}

		#endregion
		#region Properties
				/// <summary>
				/// Typed shortcuts to the request context's profile and application; new hides the
				/// inherited ApplicationInstance member.
				/// </summary>
				protected System.Web.Profile.DefaultProfile Profile
				{
					get { return (System.Web.Profile.DefaultProfile)Context.Profile; }
				}


				protected new System.Web.HttpApplication ApplicationInstance
				{
					get	{	return Context.ApplicationInstance;	}
				}
		#endregion
	}
}
