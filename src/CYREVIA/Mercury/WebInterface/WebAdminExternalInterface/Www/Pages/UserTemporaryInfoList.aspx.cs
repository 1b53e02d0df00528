/*
 * Searches temporary user records by card number, two document numbers, phone and birth date, and
 * shows them in a paged grid. Page_Load sets the page features and, on the first request only,
 * empties every filter and hides the grid and pager. The filter button and PopulateSource both go
 * through Interface_LoadList, which builds a DataFieldCollection from the text boxes with
 * GetFilters, asks UserTemporaryInfo.List for one page and binds the result. Each bound row is
 * then reformatted in grdUserTemporaryInfo_RowDataBound. Errors are shown as JavaScript alerts
 * through the master page rather than thrown.
 */
using System;
using System.Configuration;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages{
	public partial class UserTemporaryInfoList : BaseSeltefenPage, System.Web.SessionState.IRequiresSessionState , CYREVIA.Framework.DataBase.IPaging{
		#region Properties	
		protected System.Web.Profile.DefaultProfile Profile {
			get {
				return (System.Web.Profile.DefaultProfile)this.Context.Profile;
			}
		}
		
		protected System.Web.HttpApplication ApplicationInstance {
			get {
				return this.Context.ApplicationInstance;
			}
		}
		#endregion
		#region Methods
		/// <summary>
		/// Filter-button entry point: a new search always starts at page 1.
		/// </summary>
		private void Interface_LoadList() {
			this.Interface_LoadList(1);
		}

		private void Interface_LoadList(int pPage) {
			try {
				OperationResult vaOpResult;
				DataFieldCollection vaListFilters = this.GetFilters();
				// With no filter filled in nothing is queried; the NoFilterSelected resource text
				// is alerted and the grid keeps what it showed before.
				if (vaListFilters.Count > 0) {
					// The page size setting is converted here, so a non-numeric setting ends in
					// the catch below.
					vaOpResult = UserTemporaryInfo.List(LocalInstance.ConnectionInfo, vaListFilters, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));

					if (vaOpResult.IsValid) {
						Data vaList = (Data)vaOpResult.ReturnObject;
						this.grdUserTemporaryInfo.DataSource = vaList.dataTable;
						this.grdUserTemporaryInfo.DataBind();
						this.grdUserTemporaryInfo.Visible = true;
						this.Wuc_Paginacao1.Paging(vaList.paging);
						// The pager shows only when the returned page has rows, while the grid
						// stays visible even when empty.
						this.Wuc_Paginacao1.Visible = vaList.dataTable.Rows.Count > 0;
					} else {
						(this.MasterPage as MasterPages.BaseMaster).JavaScriptAlert(vaOpResult.GetErrorMessages());
					}
				} else {
					(this.MasterPage as MasterPages.BaseMaster).JavaScriptAlert(GetLocalResourceObject("NoFilterSelected").ToString()); 
				}
			} catch (Exception ex) {
				(this.MasterPage as MasterPages.BaseMaster).JavaScriptAlert(ex.Message);
			}
		}

		private void Interface_LoadPage() {
			try {
				this.HasGrid = true;
				this.HasMaskedInput = true;
				this.HasCalendar = true;
				this.LoadHeader();
				if (!this.Page.IsPostBack) { this.Interface_ClearFields(); };
			} catch (Exception ex) {
				(this.MasterPage as MasterPages.BaseMaster).JavaScriptAlert(ex.Message);
			}
		}

		private DataFieldCollection GetFilters() {
			DataFieldCollection vaFilters = new DataFieldCollection();
			try {
				// The card text is split on dots into the _ISS_ID, _CD_ID and _CRD_SNR values, and
				// the last part loses anything after a dash: "12.34.5678-9" gives "12", "34" and
				// "5678". With fewer than three parts the catch turns the error into an alert, and
				// the filters added before it are still returned.
				if (!String.IsNullOrEmpty(txtCard.Text)) {
					string[] vaCardNumber = txtCard.Text.Split('.');
					vaFilters.Add(TableDefinitions.UserTemporaryInfoTd._ISS_ID, vaCardNumber[0]);
					vaFilters.Add(TableDefinitions.UserTemporaryInfoTd._CD_ID, vaCardNumber[1]);
					vaFilters.Add(TableDefinitions.UserTemporaryInfoTd._CRD_SNR, vaCardNumber[2].Split('-')[0]);
				}
				if (!String.IsNullOrEmpty(txtUTI_DOCUMENTNBR.Text)) {
					// Each document filter fixes its type field along with the number: code 6 for
					// the first, code 1 for the second.
					vaFilters.Add(TableDefinitions.UserTemporaryInfoTd._DT_ID, 6);
					vaFilters.Add(TableDefinitions.UserTemporaryInfoTd._UTI_DOCUMENTNBR, ClearMask(txtUTI_DOCUMENTNBR.Text));
				}
				if (!String.IsNullOrEmpty(txtUTI_DOCUMENTNBR2.Text)) {
					vaFilters.Add(TableDefinitions.UserTemporaryInfoTd._DT_ID_2, 1);
					vaFilters.Add(TableDefinitions.UserTemporaryInfoTd._UTI_DOCUMENTNBR2, ClearMask(txtUTI_DOCUMENTNBR2.Text));
				}
				if (!String.IsNullOrEmpty(txtUTI_PHONENBR.Text)) vaFilters.Add(TableDefinitions.UserTemporaryInfoTd._UTI_PHONENBR, ClearMask(txtUTI_PHONENBR.Text));
				if (!String.IsNullOrEmpty(txtUTI_BIRTHDATE.Text)) vaFilters.Add(TableDefinitions.UserTemporaryInfoTd._UTI_BIRTHDATE, txtUTI_BIRTHDATE.Text);
			} catch (Exception ex) {
				(this.MasterPage as MasterPages.BaseMaster).JavaScriptAlert(ex.Message);
			}
			return vaFilters;
		}

		/// <summary>
		/// Strips dots, dashes, parentheses and spaces, so "(11) 2345-6789" becomes "1123456789".
		/// </summary>
		private string ClearMask(string pValue) {
			return pValue.Replace(".", string.Empty).Replace("-", string.Empty).Replace("(", string.Empty).Replace(")", string.Empty).Replace(" ", string.Empty);
		}

		private void Interface_ClearFields() {
			try {
				this.txtCard.Text = string.Empty;
				this.txtUTI_DOCUMENTNBR.Text = string.Empty;
				this.txtUTI_DOCUMENTNBR2.Text = string.Empty;
				this.txtUTI_PHONENBR.Text = string.Empty;
				this.txtUTI_BIRTHDATE.Text = string.Empty;
				// Binding a null source empties the grid before it is hidden.
				this.grdUserTemporaryInfo.DataSource = null;
				this.grdUserTemporaryInfo.DataBind();
				this.grdUserTemporaryInfo.Visible = false;
				this.Wuc_Paginacao1.Visible = false;
			} catch (Exception ex) {
				(this.MasterPage as MasterPages.BaseMaster).JavaScriptAlert(ex.Message);
			}
		}
		#endregion

		#region Events
		/// <summary>
		/// Runs on every request; filters are reset only on the first one, so typed values survive
		/// postbacks.
		/// </summary>
		protected void Page_Load(object sender, EventArgs e) {
			this.Interface_LoadPage();
		}

		protected void btnFilter_Click(object sender, EventArgs e) {
			this.Interface_LoadList();
		}

		protected void btnClear_Click(object sender, EventArgs e) {
			this.Interface_ClearFields();
		}

		protected void grdUserTemporaryInfo_RowDataBound(object sender, GridViewRowEventArgs e) {
			if (e.Row.RowType == DataControlRowType.DataRow) {
				string vaCPFstring = "";
				string vaCleanUpValue = "";
				string vaUTI_PHONENBR = "";
				string vaDateTime = "";
				DataRowView vaDataRow = (DataRowView)e.Row.DataItem;
				// Cell 1 takes the number from whichever slot has type code 6, the first slot
				// winning; cell 2 does the same with type code 1. These cell indexes must match
				// the grid's column order.
				if (vaDataRow[TableDefinitions.UserTemporaryInfoTd._DT_ID.Name].DBToUInt16() == 6) {
					vaCPFstring = vaDataRow[TableDefinitions.UserTemporaryInfoTd._UTI_DOCUMENTNBR.Name].ToString();
				} else if (vaDataRow[TableDefinitions.UserTemporaryInfoTd._DT_ID_2.Name].DBToUInt16() == 6) {
					vaCPFstring = vaDataRow[TableDefinitions.UserTemporaryInfoTd._UTI_DOCUMENTNBR2.Name].ToString();
				}
				// The value goes through DBToDecimal and the zero mask puts back leading zeros, so
				// "1234567890" prints as "012.345.678-90".
				if (!String.IsNullOrEmpty(vaCPFstring)) e.Row.Cells[1].Text = vaCPFstring.DBToDecimal().ToString("000\\.000\\.000\\-00");
				if (vaDataRow[TableDefinitions.UserTemporaryInfoTd._DT_ID.Name].DBToUInt16() == 1) {
					vaCleanUpValue = vaDataRow[TableDefinitions.UserTemporaryInfoTd._UTI_DOCUMENTNBR.Name].ToString();
				} else if (vaDataRow[TableDefinitions.UserTemporaryInfoTd._DT_ID_2.Name].DBToUInt16() == 1) {
					vaCleanUpValue = vaDataRow[TableDefinitions.UserTemporaryInfoTd._UTI_DOCUMENTNBR2.Name].ToString();
				}
				// Cell 2 is always overwritten, with an empty string when neither slot has type
				// code 1.
				e.Row.Cells[2].Text = vaCleanUpValue;
				vaUTI_PHONENBR = vaDataRow[TableDefinitions.UserTemporaryInfoTd._UTI_PHONENBR.Name].ToString();
				if (!String.IsNullOrEmpty(vaUTI_PHONENBR)) {
					// Ten digits print as "(11) 2345-6789"; any other length uses the longer mask,
					// so "11987654321" prints as "(11) 9 8765-4321".
					if (vaUTI_PHONENBR.Length == 10) {
						e.Row.Cells[3].Text = vaUTI_PHONENBR.DBToDecimal().ToString("(00)\\ 0000\\-0000");
					} else {
						e.Row.Cells[3].Text = vaUTI_PHONENBR.DBToDecimal().ToString("(00)\\ 0\\ 0000\\-0000");
					}
				}
				vaDateTime = vaDataRow[TableDefinitions.UserTemporaryInfoTd._UTI_BIRTHDATE.Name].ToString();
				if (!String.IsNullOrEmpty(vaDateTime))
					e.Row.Cells[4].Text = Convert.ToDateTime(vaDateTime).ToString(LocalInstance.ValidatedSettings.DateOutPut);
                var btn = (HyperLink)e.Row.FindControl("lUserCadLink");
                // The link joins the WebSiteWebAdmin app setting with the user page path and the
                // row's USR_ID.
                if (btn != null) btn.NavigateUrl = ConfigurationManager.AppSettings["WebSiteWebAdmin"] + "/pages/uca/wfm_Users_Ins.aspx?USR_ID=" + vaDataRow[TableDefinitions.UserTemporaryInfoTd._USR_ID.Name];

			}
		}

		protected void btnBack_Click(object sender, EventArgs e) {
			this.GoBackPage();
		}

		/// <summary>
		/// Reloads the list at the pager's atualpage; the paging argument itself is not read.
		/// </summary>
		public void PopulateSource(Data.Paging paging) {
			this.Interface_LoadList(Wuc_Paginacao1.atualpage);
		}
		#endregion
	}
}
