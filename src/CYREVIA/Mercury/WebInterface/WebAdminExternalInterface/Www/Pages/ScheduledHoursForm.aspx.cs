/*
 * Inserts or updates one scheduled-hours record, made up of an hour, a maximum quantity and a
 * group. On the first request LoadEditMode reads RowEditId from the query string: without it the
 * form starts blank for an insert, and with it the record is looked up and its values fill the
 * controls. The id is carried in hidRowEditId, because gRowEditId is set only during that first
 * request and is 0 again on every postback. Saving reads the controls and the hidden id, requires
 * a chosen group and passes the values to ScheduledHours.SaveRegister, then returns to the list on
 * success.
 */
using System;
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
	public class ScheduledHoursForm : BaseSeltefenPage
	{

			#region Controls
					protected System.Web.UI.WebControls.Literal						litScheduledHoursGroup;
					protected System.Web.UI.WebControls.DropDownList		ddlScheduledHoursGroup;
					protected System.Web.UI.WebControls.Literal						litHours;
					protected System.Web.UI.WebControls.TextBox						txtHours;
					protected System.Web.UI.WebControls.Literal						litMaxQtde;
					protected System.Web.UI.WebControls.TextBox						txtMaxQtde;

					protected System.Web.UI.WebControls.Button							btnSave;
					protected System.Web.UI.WebControls.Button							btnBack;

					/// <summary>
					/// Carries the record id across postbacks; "0" marks a new record.
					/// </summary>
					protected System.Web.UI.WebControls.HiddenField				hidRowEditId;

					protected System.Web.UI.HtmlControls.HtmlGenericControl				fdsMainForm;
			#endregion

			#region Local Variables
					/// <summary>
					/// Set only while the first request loads the record; Interface_SaveRegister
					/// reads hidRowEditId instead.
					/// </summary>
					private	decimal gRowEditId = 0;
			#endregion

			#region Local Methods
					/// <summary>
					/// Same fill as the list page: a "-1" placeholder first, with the group ids as
					/// item values.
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
				#endregion

			#region Interface Methods

				private void Interface_LoadPage()
				{
					try
					{
							// Registers btnBack with the base page as its back button.
							this.BackPageButton = this.btnBack;
							this.HasValidation = true;
							this.HasMaskedInput = true;
							this.LoadHeader();
							this.MasterPage.AddJavaScript("Pages/SearchPopUp.js");
							MasterPage.AddJavaScriptBodyOnLoad("SetDatepickers();");

						if (!Page.IsPostBack)
						{
							// Only on the first request, so a postback keeps the user's edits
							// instead of overwriting them with the stored values.
							LoadEditMode();
						}
					}
					catch(Exception err)
					{
						this.MasterPage.JavaScriptAlert(err.Message, CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster.JavaScriptAlertType.Error);
					}
				}

				/// <summary>
				/// The drop-down is filled first so that PrepareToInsert can select index 0, the
				/// placeholder, and PrepareToUpdate can select the stored group by value.
				/// </summary>
				private void LoadEditMode()
				{
					// Load Dropdownlist
					LoadComboScheduleHoursGroup();

					bool blnIsEditMode;
					// A missing or empty RowEditId means insert mode.
					if (Request.QueryString["RowEditId"] == null || string.IsNullOrEmpty(Request.QueryString["RowEditId"].ToString()))
					{
						blnIsEditMode = false;
						this.hidRowEditId.Value = "0";
					}
					else
					{
						blnIsEditMode = true;
						// The query text is converted with DBToDecimal and also copied into the
						// hidden field for the save postback.
						this.gRowEditId = Request.QueryString["RowEditId"].DBToDecimal();
						this.hidRowEditId.Value = this.gRowEditId.ToString();
					}

					if (blnIsEditMode)
						PrepareToUpdate();
					else
						PrepareToInsert();
				}

				private void PrepareToInsert()
				{
					btnSave.Text = GetLocalResourceObject("btnSave.Insert.Text").ToString();
					ddlScheduledHoursGroup.SelectedIndex = 0;
					txtHours.Text = string.Empty;
					txtMaxQtde.Text = string.Empty;
				}

				private void PrepareToUpdate()
				{
					this.btnSave.Text = GetLocalResourceObject("btnSave.Update.Text").ToString();

					System.Data.DataTable result;
					CYREVIA.Mercury.DataObjects.OperationResult opResult;
					DataFieldCollection filters = new DataFieldCollection();

					// Looks the record up by id and uses only the first row returned.
					filters.Add(TableDefinitions.ScheduledHoursTd._SHO_ID, this.gRowEditId);

					opResult = ScheduledHours.List(LocalInstance.ConnectionInfo, filters);

					if (opResult.IsValid)
					{
						result = (System.Data.DataTable)opResult.ReturnObject;

						if (result.Rows.Count > 0)
						{
							txtHours.Text = result.Rows[0][TableDefinitions.ScheduledHoursTd._SHO_HOUR.Name].ToString();
							txtMaxQtde.Text = result.Rows[0][TableDefinitions.ScheduledHoursTd._SHO_QTYMAX.Name].ToString();
							// The stored group id is matched against the drop-down values, which
							// are the group ids bound in LoadComboScheduleHoursGroup.
							ddlScheduledHoursGroup.SelectedValue = result.Rows[0][TableDefinitions.ScheduledHoursTd._SHOG_ID.Name].ToString();							
						}
						else
						{
							// When no record matches, the warning is shown and the boxes stay
							// empty with the placeholder group selected.
							this.MasterPage.JavaScriptAlert(GetLocalResourceObject("REGISTER_NON_EXISTS").ToString(), CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster.JavaScriptAlertType.Warning);
						}
					}
					else
					{
						this.MasterPage.JavaScriptAlert(opResult.GetErrorMessages(), CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster.JavaScriptAlertType.Error);
					}
				}

				private void Interface_SaveRegister()
				{
					OperationResult opResult;
					DataFieldCollection pFilters = new DataFieldCollection();

					// Hour and maximum quantity are sent as typed text, with no conversion here.
					pFilters.Add(TableDefinitions.ScheduledHoursTd._SHO_HOUR, this.txtHours.Text);
					pFilters.Add(TableDefinitions.ScheduledHoursTd._SHO_QTYMAX, this.txtMaxQtde.Text);
					
					// For a DropDownList, Text returns the selected value, so this check rejects
					// both an empty selection and the "-1" placeholder, and in that case the
					// method returns before anything is saved.
					if (ddlScheduledHoursGroup.Text != string.Empty && ddlScheduledHoursGroup.SelectedValue != "-1")
					{
						pFilters.Add(TableDefinitions.ScheduledHoursTd._SHOG_ID, this.ddlScheduledHoursGroup.Text.DBToDecimal());
					}
					else
					{
						this.MasterPage.JavaScriptAlert(GetLocalResourceObject("InvalidScheduledGroup").ToString(), CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster.JavaScriptAlertType.Error);
						return;
					}

					// Every save, insert or update, sets status "A" and stamps the current time
					// and the session user's name.
					pFilters.Add(TableDefinitions.ScheduledHoursTd._SHO_STATUS, "A");
					pFilters.Add(TableDefinitions.ScheduledHoursTd._SHO_REGDATE, DateTime.Now);
					pFilters.Add(TableDefinitions.ScheduledHoursTd._SHO_REGUSER, this.SessionUser.TruncName);

					// An id is sent only for an existing record; for a new one the hidden field
					// holds "0", so no id goes to SaveRegister.
					if (this.hidRowEditId.Value.DBToDecimal() > 0)
						pFilters.Add(TableDefinitions.ScheduledHoursTd._SHO_ID, this.hidRowEditId.Value.DBToDecimal());

					opResult = ScheduledHours.SaveRegister(LocalInstance.ConnectionInfo, pFilters);

					if (opResult.IsValid)
					{
						this.MasterPage.JavaScriptAlert(opResult.GetOperationMessages(), CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster.JavaScriptAlertType.Success);
						// After a successful save the user goes back to the list.
						Response.Redirect("../Scheduled/ScheduledHoursList.aspx");
					}
					else
					{
						this.MasterPage.JavaScriptAlert(opResult.GetErrorMessages(), CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster.JavaScriptAlertType.Error);
					}
				}
			#endregion

			#region Events

				protected void Page_Load(object sender, System.EventArgs e)
				{
					Interface_LoadPage();
				}
				protected void btnSave_Click(object sender, System.EventArgs e)
				{
					this.Interface_SaveRegister();
				}
				protected void btnBack_Click(object sender, System.EventArgs e)
				{
					// Returns to the list without saving the form.
					Response.Redirect("ScheduledHoursList.aspx");
				}
			#endregion

			#region Properties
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
