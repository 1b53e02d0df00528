/*
 * Edits which devices are linked to one receipt code, together with a start and end date, start
 * and end time, and a set of weekdays for those links. On the first request, Page_Load fills the
 * available-device list and reads RowEditId from the query string. It then either blanks the form
 * for a new entry or loads the existing links and schedule for that receipt. The four image
 * buttons move items between lstAvaliableDevices and lstRelatedDevices on the server, and
 * btnConfirm turns each related item into one row that shares the form's schedule values. Across
 * postbacks the receipt code lives only in hidRowEditId; a value above zero makes the save an
 * update, and anything else makes it an insert.
 */
using CYREVIA.Mercury.DataObjects;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;
using System;
namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
	/// <summary>
	/// IRequiresSessionState gives the page read-write access to session state on every request.
	/// </summary>
	public class Receipt_Device : BaseSeltefenPage, System.Web.SessionState.IRequiresSessionState
	{
		protected System.Web.UI.WebControls.ListBox lstAvaliableDevices;
		protected System.Web.UI.WebControls.ImageButton btnInsertSelected;
		protected System.Web.UI.WebControls.ImageButton btnInsertAll;
		protected System.Web.UI.WebControls.ImageButton btnRemoveAll;
		protected System.Web.UI.WebControls.ImageButton btnRemoveSelected;
		protected System.Web.UI.HtmlControls.HtmlGenericControl divDevices;
		protected System.Web.UI.WebControls.ListBox lstRelatedDevices;
		protected System.Web.UI.WebControls.Panel pnlDevicesRelationship;
		protected System.Web.UI.WebControls.TextBox txtBeginDate;
		protected System.Web.UI.WebControls.TextBox txtBeginHour;
		protected System.Web.UI.WebControls.TextBox txtEndDate;
		protected System.Web.UI.WebControls.TextBox txtEndHour;
		protected System.Web.UI.WebControls.CheckBox chkMonday;
		protected System.Web.UI.WebControls.CheckBox chkTuesday;
		protected System.Web.UI.WebControls.CheckBox chkWednesday;
		protected System.Web.UI.WebControls.CheckBox chkThursday;
		protected System.Web.UI.WebControls.CheckBox chkFriday;
		protected System.Web.UI.WebControls.CheckBox chkSaturday;
		protected System.Web.UI.WebControls.CheckBox chkSunday;
		protected System.Web.UI.WebControls.Button btnConfirm;
		protected System.Web.UI.WebControls.Button btnBack;
		/// <summary>
		/// Carries the receipt code between postbacks, with "0" meaning insert mode.
		/// LoadListDevicesSelected and Interface_SaveRegister both read it, so LoadEditMode must
		/// set it before either runs.
		/// </summary>
		protected System.Web.UI.WebControls.HiddenField hidRowEditId;
		protected System.Web.UI.HtmlControls.HtmlGenericControl fdsMainForm;
		/// <summary>
		/// Set only by LoadEditMode on the first request. On a postback a new page instance leaves
		/// it at 0, so the save path reads hidRowEditId instead.
		/// </summary>
		private decimal gRowEditId;
		/// <summary>
		/// Exposes the request's profile cast to DefaultProfile; the cast throws if the context
		/// holds another profile type.
		/// </summary>
		protected System.Web.Profile.DefaultProfile Profile
		{
			get
			{
				return (System.Web.Profile.DefaultProfile)base.Context.Profile;
			}
		}
		protected System.Web.HttpApplication ApplicationInstance
		{
			get
			{
				return base.Context.ApplicationInstance;
			}
		}
		/// <summary>
		/// Runs on every request. LoadHeader always runs, but the lists and fields are filled only
		/// on the first request, so postbacks keep the user's edits from view state. Any exception
		/// from these calls becomes an error alert instead of an error page.
		/// </summary>
		private void Interface_LoadPage()
		{
			try
			{
				this.LoadHeader();
				if (!this.Page.IsPostBack)
				{
					this.LoadEditMode();
				}
			}
			catch (System.Exception ex)
			{
				this.MasterPage.JavaScriptAlert(ex.Message, MasterPages.BaseMaster.JavaScriptAlertType.Error);
			}
		}
		/// <summary>
		/// Fills the available list first, then picks update or insert mode from the query string.
		/// </summary>
		private void LoadEditMode()
		{
			this.LoadListDevices();
			bool flag;
			// A missing key and an empty value are treated alike. For example, "?RowEditId=" sets
			// the hidden field to "0" and leads to PrepareToInsert.
			if (this.Request.QueryString["RowEditId"] == null || string.IsNullOrEmpty(this.Request.QueryString["RowEditId"].ToString()))
			{
				flag = false;
				this.hidRowEditId.Value = 0m.ToString();
			}
			else
			{
				flag = true;
				// The parsed code is copied to the hidden field so that LoadListDevicesSelected,
				// called later from PrepareToUpdate, queries the same receipt.
				this.gRowEditId = CYREVIA.Mercury.DataObjects.Extensions.DBToDecimal(this.Request.QueryString["RowEditId"]);
				this.hidRowEditId.Value = this.gRowEditId.ToString();
			}
			if (flag)
			{
				this.PrepareToUpdate();
				return;
			}
			this.PrepareToInsert();
		}
		/// <summary>
		/// Resets the button caption and the four date and time boxes, and clears the selection in
		/// the available list. It leaves hidRowEditId, the weekday boxes and lstRelatedDevices
		/// unchanged.
		/// </summary>
		private void PrepareToInsert()
		{
			this.btnConfirm.Text = base.GetLocalResourceObject("btnConfirm.Insert.Text").ToString();
			this.txtBeginDate.Text = string.Empty;
			this.txtBeginHour.Text = string.Empty;
			this.txtEndDate.Text = string.Empty;
			this.txtEndHour.Text = string.Empty;
			this.lstAvaliableDevices.ClearSelection();
		}
		/// <summary>
		/// Looks up the link rows for gRowEditId and copies the schedule from the first row into
		/// the form. The result can be an error alert, a not-found notice, or a filled form.
		/// </summary>
		private void PrepareToUpdate()
		{
			this.btnConfirm.Text = base.GetLocalResourceObject("btnConfirm.Update.Text").ToString();
			System.Data.DataTable dataTable = new System.Data.DataTable();
			DataFieldCollection dataFieldCollection = new DataFieldCollection
			{

				{
					TableDefinitions.PosDeviceXReceiptTd._PR_CODE,
					this.gRowEditId
				}
			};
			OperationResult operationResult = PosDeviceXReceipt.List(LocalInstance.ConnectionInfo, dataFieldCollection);
			if (operationResult.IsValid)
			{
				dataTable = (System.Data.DataTable)operationResult.ReturnObject;
				// With no rows, the code shows REGISTER_NON_EXISTS and leaves the form blank.
				if (dataTable.Rows.Count > 0)
				{
					this.LoadListDevicesSelected();
					dataFieldCollection.Add(TableDefinitions.PosDeviceXReceiptTd._PDR_STARTDATE, this.txtBeginDate.Text);
					dataFieldCollection.Add(TableDefinitions.PosDeviceXReceiptTd._PDR_STARTTIME, this.txtBeginHour.Text);
					dataFieldCollection.Add(TableDefinitions.PosDeviceXReceiptTd._PDR_REGDATE, System.DateTime.Now);
					dataFieldCollection.Add(TableDefinitions.PosDeviceXReceiptTd._PDR_REGUSER, base.SessionUser.TruncName);
					dataFieldCollection.Add(TableDefinitions.PosDeviceXReceiptTd._PDR_ENDDATE, this.txtEndDate.Text);
					dataFieldCollection.Add(TableDefinitions.PosDeviceXReceiptTd._PDR_ENDTIME, this.txtEndHour.Text);
					dataFieldCollection.Add(TableDefinitions.PosDeviceXReceiptTd._PDR_SUNDAY, this.chkSunday.Checked);
					dataFieldCollection.Add(TableDefinitions.PosDeviceXReceiptTd._PDR_MONDAY, this.chkMonday.Checked);
					dataFieldCollection.Add(TableDefinitions.PosDeviceXReceiptTd._PDR_TUESDAY, this.chkTuesday.Checked);
					dataFieldCollection.Add(TableDefinitions.PosDeviceXReceiptTd._PDR_WEDNESDAY, this.chkWednesday.Checked);
					dataFieldCollection.Add(TableDefinitions.PosDeviceXReceiptTd._PDR_THURSDAY, this.chkThursday.Checked);
					dataFieldCollection.Add(TableDefinitions.PosDeviceXReceiptTd._PDR_FRIDAY, this.chkFriday.Checked);
					dataFieldCollection.Add(TableDefinitions.PosDeviceXReceiptTd._PDR_SATURDAY, this.chkSaturday.Checked);
					// Only row 0 is read, so if links for this receipt differ in schedule, the
					// others are not shown. Values come through ToString, so their text form
					// depends on the column types.
					this.txtBeginDate.Text = dataTable.Rows[0][TableDefinitions.PosDeviceXReceiptTd._PDR_STARTDATE.Name].ToString();
					this.txtBeginHour.Text = dataTable.Rows[0][TableDefinitions.PosDeviceXReceiptTd._PDR_STARTTIME.Name].ToString();
					this.txtEndDate.Text = dataTable.Rows[0][TableDefinitions.PosDeviceXReceiptTd._PDR_ENDDATE.Name].ToString();
					this.txtEndHour.Text = dataTable.Rows[0][TableDefinitions.PosDeviceXReceiptTd._PDR_ENDTIME.Name].ToString();
					// Convert.ToBoolean parses "True" or "False" without regard to case. Any other
					// text, including the empty string from a DBNull, throws a FormatException
					// that ends up in Interface_LoadPage's alert.
					this.chkSunday.Checked = System.Convert.ToBoolean(dataTable.Rows[0][TableDefinitions.PosDeviceXReceiptTd._PDR_SUNDAY.Name].ToString());
					this.chkMonday.Checked = System.Convert.ToBoolean(dataTable.Rows[0][TableDefinitions.PosDeviceXReceiptTd._PDR_MONDAY.Name].ToString());
					this.chkTuesday.Checked = System.Convert.ToBoolean(dataTable.Rows[0][TableDefinitions.PosDeviceXReceiptTd._PDR_TUESDAY.Name].ToString());
					this.chkWednesday.Checked = System.Convert.ToBoolean(dataTable.Rows[0][TableDefinitions.PosDeviceXReceiptTd._PDR_WEDNESDAY.Name].ToString());
					this.chkThursday.Checked = System.Convert.ToBoolean(dataTable.Rows[0][TableDefinitions.PosDeviceXReceiptTd._PDR_THURSDAY.Name].ToString());
					this.chkFriday.Checked = System.Convert.ToBoolean(dataTable.Rows[0][TableDefinitions.PosDeviceXReceiptTd._PDR_FRIDAY.Name].ToString());
					this.chkSaturday.Checked = System.Convert.ToBoolean(dataTable.Rows[0][TableDefinitions.PosDeviceXReceiptTd._PDR_SATURDAY.Name].ToString());
					return;
				}
				this.MasterPage.JavaScriptAlert(base.GetLocalResourceObject("REGISTER_NON_EXISTS").ToString(), MasterPages.BaseMaster.JavaScriptAlertType.Information);
				return;
			}
			else
			{
				this.MasterPage.JavaScriptAlert(operationResult.GetErrorMessages(), MasterPages.BaseMaster.JavaScriptAlertType.Error);
			}
		}
		/// <summary>
		/// Builds one row per item in lstRelatedDevices and sends them all in a single Insert or
		/// Update call. With an empty related list the call receives an empty list.
		/// </summary>
		private void Interface_SaveRegister()
		{
			DataFieldCollection dataFieldCollection = new DataFieldCollection();
			System.Collections.Generic.List<DataFieldCollection> list = new System.Collections.Generic.List<DataFieldCollection>();
			// Every row gets the same receipt code, dates, times, weekday flags, current time and
			// session user; only the device code differs.
			for (int i = 0; i < this.lstRelatedDevices.Items.Count; i++)
			{
				DataFieldCollection dataFieldCollection2 = new DataFieldCollection();
				dataFieldCollection2.Add(TableDefinitions.PosDeviceXReceiptTd._PD_CODE, CYREVIA.Mercury.DataObjects.Extensions.DBToDecimal(this.lstRelatedDevices.Items[i].Value));
				dataFieldCollection2.Add(TableDefinitions.PosDeviceXReceiptTd._PR_CODE, CYREVIA.Mercury.DataObjects.Extensions.DBToDecimal(this.hidRowEditId.Value));
				dataFieldCollection2.Add(TableDefinitions.PosDeviceXReceiptTd._PDR_STARTDATE, this.txtBeginDate.Text);
				dataFieldCollection2.Add(TableDefinitions.PosDeviceXReceiptTd._PDR_STARTTIME, this.txtBeginHour.Text);
				dataFieldCollection2.Add(TableDefinitions.PosDeviceXReceiptTd._PDR_REGDATE, System.DateTime.Now);
				dataFieldCollection2.Add(TableDefinitions.PosDeviceXReceiptTd._PDR_REGUSER, base.SessionUser.TruncName);
				dataFieldCollection2.Add(TableDefinitions.PosDeviceXReceiptTd._PDR_ENDDATE, this.txtEndDate.Text);
				dataFieldCollection2.Add(TableDefinitions.PosDeviceXReceiptTd._PDR_ENDTIME, this.txtEndHour.Text);
				dataFieldCollection2.Add(TableDefinitions.PosDeviceXReceiptTd._PDR_SUNDAY, this.chkSunday.Checked);
				dataFieldCollection2.Add(TableDefinitions.PosDeviceXReceiptTd._PDR_MONDAY, this.chkMonday.Checked);
				dataFieldCollection2.Add(TableDefinitions.PosDeviceXReceiptTd._PDR_TUESDAY, this.chkTuesday.Checked);
				dataFieldCollection2.Add(TableDefinitions.PosDeviceXReceiptTd._PDR_WEDNESDAY, this.chkWednesday.Checked);
				dataFieldCollection2.Add(TableDefinitions.PosDeviceXReceiptTd._PDR_THURSDAY, this.chkThursday.Checked);
				dataFieldCollection2.Add(TableDefinitions.PosDeviceXReceiptTd._PDR_FRIDAY, this.chkFriday.Checked);
				dataFieldCollection2.Add(TableDefinitions.PosDeviceXReceiptTd._PDR_SATURDAY, this.chkSaturday.Checked);
				list.Add(dataFieldCollection2);
			}
			OperationResult operationResult;
			// The hidden value decides the operation. For example, "57" sends an update for
			// receipt 57, and "0" sends an insert.
			if (CYREVIA.Mercury.DataObjects.Extensions.DBToDecimal(this.hidRowEditId.Value) > 0m)
			{
				// The key collection uses the PosReceiptTd column, while each row uses the
				// PosDeviceXReceiptTd column of the same name.
				dataFieldCollection.Add(TableDefinitions.PosReceiptTd._PR_CODE, CYREVIA.Mercury.DataObjects.Extensions.DBToDecimal(this.hidRowEditId.Value));
				operationResult = PosDeviceXReceipt.Update(LocalInstance.ConnectionInfo, dataFieldCollection, list);
			}
			else
			{
				operationResult = PosDeviceXReceipt.Insert(LocalInstance.ConnectionInfo, list);
			}
			if (operationResult.IsValid)
			{
				this.MasterPage.JavaScriptAlert(operationResult.GetOperationMessages(), MasterPages.BaseMaster.JavaScriptAlertType.Information);
				// After a successful save, the date and time boxes are cleared, but the hidden
				// code stays, so a second confirm takes the same path again.
				this.PrepareToInsert();
				return;
			}
			this.MasterPage.JavaScriptAlert(operationResult.GetErrorMessages(), MasterPages.BaseMaster.JavaScriptAlertType.Error);
		}
		/// <summary>
		/// Replaces the related list with every available item, including any whose value is empty.
		/// The ListItem objects themselves are added, not copies.
		/// </summary>
		private void Interface_InsertAllDevices()
		{
			this.lstRelatedDevices.Items.Clear();
			foreach (System.Web.UI.WebControls.ListItem listItem in this.lstAvaliableDevices.Items)
			{
				this.lstRelatedDevices.Items.Add(listItem);
			}
		}
		private void Interface_RemoveAllDevices()
		{
			this.lstRelatedDevices.Items.Clear();
		}
		/// <summary>
		/// Adds only selected items that have a non-empty value and are not already in the related
		/// list. Items already present are not added again.
		/// </summary>
		private void Interface_InsertSelectedDevices()
		{
			foreach (System.Web.UI.WebControls.ListItem listItem in this.lstAvaliableDevices.Items)
			{
				if (listItem.Selected && !string.IsNullOrEmpty(listItem.Value) && !this.lstRelatedDevices.Items.Contains(listItem))
				{
					this.lstRelatedDevices.Items.Add(listItem);
				}
			}
		}
		/// <summary>
		/// Removing item i shifts the next item down into slot i, so i is stepped back to check
		/// that slot again. For example, with A and B selected and C not: A is removed, then B,
		/// then C stays and the loop ends.
		/// </summary>
		private void Interface_RemoveSelectedDevices()
		{
			int i = 0;
			while (i < this.lstRelatedDevices.Items.Count)
			{
				if (this.lstRelatedDevices.Items[i].Selected)
				{
					this.lstRelatedDevices.Items.Remove(this.lstRelatedDevices.Items[i]);
					i--;
				}
				i++;
			}
		}
		/// <summary>
		/// Clears the available list and binds it on the PosDeviceTd code and description columns.
		/// Errors are shown as an alert, and the list is left empty.
		/// </summary>
		private void LoadListDevices()
		{
			try
			{
				this.lstAvaliableDevices.Items.Clear();
				DataFieldCollection dataFieldCollection = new DataFieldCollection();
				this.lstAvaliableDevices.DataValueField = TableDefinitions.PosDeviceTd._PD_CODE.Name;
				this.lstAvaliableDevices.DataTextField = TableDefinitions.PosDeviceTd._PD_DESC.Name;
				this.lstAvaliableDevices.DataBind();
			}
			catch (System.Exception ex)
			{
				this.MasterPage.JavaScriptAlert(ex.Message, MasterPages.BaseMaster.JavaScriptAlertType.Error);
			}
		}
		/// <summary>
		/// Reloads the related list from the links stored for the code in hidRowEditId. The result
		/// table must contain PosDeviceTd's code and description column names, or DataBind throws
		/// and the catch below shows the message.
		/// </summary>
		private void LoadListDevicesSelected()
		{
			try
			{
				this.lstRelatedDevices.Items.Clear();
				DataFieldCollection dataFieldCollection = new DataFieldCollection
				{

					{
						TableDefinitions.PosDeviceXReceiptTd._PR_CODE,
						CYREVIA.Mercury.DataObjects.Extensions.DBToDecimal(this.hidRowEditId.Value)
					}
				};
				OperationResult operationResult = PosDeviceXReceipt.List(LocalInstance.ConnectionInfo, dataFieldCollection);
				if (!operationResult.IsValid)
				{
					this.MasterPage.JavaScriptAlert(operationResult.GetErrorMessages(), MasterPages.BaseMaster.JavaScriptAlertType.Error);
					return;
				}
				this.lstRelatedDevices.DataSource = (System.Data.DataTable)operationResult.ReturnObject;
				this.lstRelatedDevices.DataValueField = TableDefinitions.PosDeviceTd._PD_CODE.Name;
				this.lstRelatedDevices.DataTextField = TableDefinitions.PosDeviceTd._PD_DESC.Name;
				this.lstRelatedDevices.DataBind();
			}
			catch (System.Exception ex)
			{
				this.MasterPage.JavaScriptAlert(ex.Message, MasterPages.BaseMaster.JavaScriptAlertType.Error);
			}
		}
		/// <summary>
		/// Every request goes through Interface_LoadPage.
		/// </summary>
		protected void Page_Load(object sender, System.EventArgs e)
		{
			this.Interface_LoadPage();
		}
		/// <summary>
		/// Saving runs without a try block, so exceptions thrown while building or sending rows are
		/// not turned into alerts here.
		/// </summary>
		protected void btnConfirm_Click(object sender, System.EventArgs e)
		{
			this.Interface_SaveRegister();
		}
		/// <summary>
		/// Leaves without saving; any changes on the page are discarded.
		/// </summary>
		protected void btnBack_Click(object sender, System.EventArgs e)
		{
			base.GoBackPage();
		}
		/// <summary>
		/// The four image-button handlers change only the list contents; nothing is stored until
		/// btnConfirm is clicked.
		/// </summary>
		protected void btnInsertSelected_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.Interface_InsertSelectedDevices();
		}
		protected void btnInsertAll_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.Interface_InsertAllDevices();
		}
		protected void btnRemoveAll_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.Interface_RemoveAllDevices();
		}
		protected void btnRemoveSelected_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.Interface_RemoveSelectedDevices();
		}
	}
}
