/*
 * Shows one scheduled-hours record read-only and lets the user split its maximum quantity across a
 * list of actions. On the first request PrepareToEdit requires RowEditId, fills the record fields
 * and binds the actions repeater for that id. On save, btnSave_Click walks the repeater rows,
 * reads each row's action id and quantity, and saves them all in one call, but only when their
 * total does not exceed the maximum shown in txtMaxQtde. Failures at each step appear as alerts
 * rather than as unhandled exceptions.
 */
using System;
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;



namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{

	/// <summary>
	/// Summary description for Scheduled Hours  Actions Links.
	/// </summary>
	public class ScheduledHoursXTpsAction : BaseSeltefenPage
	{

			#region Controls
				protected System.Web.UI.WebControls.Literal litScheduledHoursGroup;
				protected System.Web.UI.WebControls.TextBox txtScheduleHoursGroup;
				protected System.Web.UI.WebControls.Literal litHours;
				protected System.Web.UI.WebControls.TextBox txtHours;
				protected System.Web.UI.WebControls.Literal litMaxQtde;
				protected System.Web.UI.WebControls.TextBox txtMaxQtde;
				protected System.Web.UI.WebControls.Repeater rptActions;

				protected System.Web.UI.WebControls.HiddenField hidTxtFields;
				protected System.Web.UI.HtmlControls.HtmlGenericControl gridActions;
				protected System.Web.UI.WebControls.Button btnSave;
				protected System.Web.UI.WebControls.Button btnBack;

				protected System.Web.UI.HtmlControls.HtmlGenericControl fdsMainForm;
				/// <summary>
				/// Carries the record id across postbacks; btnSave_Click reads it for the save
				/// filter and the redirect.
				/// </summary>
				protected System.Web.UI.WebControls.HiddenField hidRowEditId;
			#endregion

			#region Local Variables
				/// <summary>
				/// Set during the first request; LoadEditData and LoadActionsGrid both filter by
				/// it, so PrepareToEdit must set it before calling them.
				/// </summary>
				private decimal gRowEditId = 0;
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


			#region Page Events
				protected void Page_Load(object sender, System.EventArgs e)
				{
					Interface_LoadPage();
				}
			#endregion


			#region Interface Methods

				private void Interface_LoadPage()
				{
					try
					{
						// Controle de acesso às pages - (Start)
							this.HasValidation = true;
							this.HasMaskedInput = true;
							this.HasGrid = true;
							this.LoadHeader();
							MasterPage.AddJavaScriptBodyOnLoad("SetDatepickers();");
						// Controle de acesso às pages - (End)

						if (!Page.IsPostBack)
						{
							PrepareToEdit();
						}
					}
					catch(Exception err)
					{
						this.MasterPage.JavaScriptAlert(err.Message, CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster.JavaScriptAlertType.Error);
					}
				}
				#endregion

				#region Private Methods

				private void PrepareToEdit()
				{
					try
					{
						// Without an id the page cannot load anything, so it throws with a
						// localized message, which the catch below shows as an alert.
						if (Request.QueryString["RowEditId"] == null || string.IsNullOrEmpty(Request.QueryString["RowEditId"].ToString()))
						{
							throw new Exception(GetLocalResourceObject("EditRegisterNotFound").ToString());
						}

						this.gRowEditId = Request.QueryString["RowEditId"].DBToDecimal();

						this.hidRowEditId.Value = this.gRowEditId.ToString();

						// Only a positive id loads the record and its actions; otherwise the form
						// stays empty.
						if (Convert.ToDecimal(this.hidRowEditId.Value) > 0)
						{
							LoadEditData(Convert.ToDecimal(this.hidRowEditId.Value));
							LoadActionsGrid();
						}
					}
					catch (Exception err)
					{
						this.MasterPage.JavaScriptAlert(err.Message, CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster.JavaScriptAlertType.Error);
					}
				}


				private void LoadEditData(decimal pSHO_ID)
				{
					System.Data.DataTable result;
					CYREVIA.Mercury.DataObjects.OperationResult opResult;
					DataFieldCollection filters = new DataFieldCollection();

					// The lookup uses gRowEditId, which PrepareToEdit sets from the same query
					// value it passes in.
					filters.Add(TableDefinitions.ScheduledHoursTd._SHO_ID, this.gRowEditId);

					opResult = ScheduledHours.List(LocalInstance.ConnectionInfo, filters);

					if (opResult.IsValid)
					{
						result = (System.Data.DataTable)opResult.ReturnObject;

						if (result.Rows.Count > 0)
						{
							txtHours.Text = result.Rows[0][TableDefinitions.ScheduledHoursTd._SHO_HOUR.Name].ToString();
							txtMaxQtde.Text = result.Rows[0][TableDefinitions.ScheduledHoursTd._SHO_QTYMAX.Name].ToString();
							// The group is shown by its description column read from the same
							// result row, so the group cannot be changed on this page.
							txtScheduleHoursGroup.Text = result.Rows[0][TableDefinitions.ScheduledHoursGroupTd._SHOG_DESC.Name].ToString();
						}
						else
						{
							this.MasterPage.JavaScriptAlert(GetLocalResourceObject("REGISTER_NON_EXISTS").ToString(), CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster.JavaScriptAlertType.Warning);
						}
					}
					else
					{
						this.MasterPage.JavaScriptAlert(opResult.GetErrorMessages(), CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster.JavaScriptAlertType.Error);
					}
				}

				private void LoadActionsGrid()
				{
					OperationResult _opResult = new OperationResult();
					DataFieldCollection pFilters = null;
					try
					{
						pFilters = new DataFieldCollection();

						pFilters.Add(TableDefinitions.ScheduledHoursTd._SHO_ID, this.gRowEditId);
						// Loads this record's action rows into the repeater, whose items must
						// contain the hidTPSA_ID and txtTPSA_QTY inputs that btnSave_Click looks
						// up.
						_opResult = CYREVIA.Mercury.DataObjects.ScheduledHoursXTpsAction.List(LocalInstance.ConnectionInfo, pFilters);

						// A failed list is turned into an exception carrying the full error
						// messages, so the catch below reports it.
						if (_opResult.IsValid)
						{
							rptActions.DataSource = _opResult.ReturnObjectDataTable;
							rptActions.DataBind();
						}
						else
							throw new Exception(_opResult.GetFullErrorMessages());
					}
					catch (Exception err)
					{
						this.MasterPage.JavaScriptAlert(err.Message, CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster.JavaScriptAlertType.Error);
					}
				}

				#endregion

				#region Events
				protected void rptActions_ItemDataBound(object source, System.Web.UI.WebControls.RepeaterItemEventArgs e)
				{
					if (e.Item.ItemType == System.Web.UI.WebControls.ListItemType.Item
							|| e.Item.ItemType == System.Web.UI.WebControls.ListItemType.AlternatingItem)
					{

					}
				}

				protected void btnSave_Click(object source, System.EventArgs e)
				{
					System.Web.UI.HtmlControls.HtmlInputText txtTPSA_QTY = null;
					System.Web.UI.HtmlControls.HtmlInputHidden hidTPSA_ID = null;
					decimal tps_id = 0;
					decimal tps_qty = 0;
					decimal accu_qty = 0;

					Dictionary<decimal, decimal> cortesiaAction = new Dictionary<decimal, decimal>();

					DataFieldCollection pFilters = null;
					OperationResult opRes = null;
					try
					{
						// Each repeater row gives one action id and the quantity typed for it.
						foreach (System.Web.UI.WebControls.RepeaterItem item in rptActions.Items)
						{
							hidTPSA_ID = (System.Web.UI.HtmlControls.HtmlInputHidden)item.FindControl("hidTPSA_ID");
							txtTPSA_QTY = (System.Web.UI.HtmlControls.HtmlInputText)item.FindControl("txtTPSA_QTY");

							// A blank hidden id or a blank quantity counts as 0.
							if (!string.IsNullOrEmpty(hidTPSA_ID.Value))
								tps_id = hidTPSA_ID.Value.DBToDecimal();
							else
								tps_id = 0;

							if (!string.IsNullOrEmpty(txtTPSA_QTY.Value))
								tps_qty = txtTPSA_QTY.Value.DBToDecimal();
							else
								tps_qty = 0;

							// The typed quantity is kept only when both the id and the quantity
							// are positive; any other row is stored as 0, so every row still
							// reaches Save. Two rows with the same id, including two with no id
							// (both stored under 0), make Add throw, and the catch below shows
							// that as an alert.
							if (tps_id > 0 && tps_qty > 0)
								cortesiaAction.Add(tps_id, tps_qty);
							else
								cortesiaAction.Add(tps_id, 0);

							// The sum uses the stored quantity, so rows stored as 0 add
							// nothing to the total.
							accu_qty += cortesiaAction[tps_id];
						}

						// Example: with a maximum of 10, rows with quantities 4 and 3 plus a row
						// with 5 but no action id are stored as 4, 3 and 0, so the total is 7 and
						// the save goes ahead; quantities 4 and 7 total 11 and only the alert is
						// shown.
						if (accu_qty <= this.txtMaxQtde.Text.DBToDecimal())
						{
							pFilters = new DataFieldCollection();
							pFilters.Add(TableDefinitions.ScheduledHoursxTpsActionTd._SHO_ID, this.hidRowEditId.Value.DBToDecimal());
							// The registration user is the fixed text "UNAT_SERVER", not the
							// session user.
							pFilters.Add(TableDefinitions.ScheduledHoursxTpsActionTd._TPSSHO_REGUSER, "UNAT_SERVER");

							// The whole map is saved in one call, including the entries stored as
							// 0.
							opRes = CYREVIA.Mercury.DataObjects.ScheduledHoursXTpsAction.Save(LocalInstance.ConnectionInfo, cortesiaAction, pFilters);

							// On success the user goes to the list page, with the record id in the
							// query string.
							if (opRes.IsValid)
								Response.Redirect("ScheduledHoursList.aspx?RowEditId=" + this.hidRowEditId.Value);
							else
								this.MasterPage.JavaScriptAlert(opRes.GetErrorMessages(), CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster.JavaScriptAlertType.Error);
						}
						else
						{
							this.MasterPage.JavaScriptAlert(GetLocalResourceObject("MaxQuantityExceeded").ToString(), CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster.JavaScriptAlertType.Error);
						}
					}
					catch (Exception err)
					{
							this.MasterPage.JavaScriptAlert(err.Message, CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster.JavaScriptAlertType.Error);
					}
				}
				protected void btnBack_Click(object source, System.EventArgs e)
				{
					// Returns to the list without saving the quantities.
					Response.Redirect("ScheduledHoursList.aspx");
				}
				#endregion

	}
}
