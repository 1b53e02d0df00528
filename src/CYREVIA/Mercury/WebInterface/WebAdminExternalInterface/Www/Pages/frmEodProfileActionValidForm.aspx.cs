/*
 * Shows two list boxes of validator actions for one application and issuer: the actions outside a
 * chosen id list and the actions inside it. Each load copies the Row, App, Iss and VA request
 * values into hidden fields. Only the first request checks the application/issuer pair through
 * EodProfiles.ListApplications. When a row comes back, it fills both lists from the same base
 * query with opposite NOT IN and IN filters built by ToIdList. Exceptions are shown through the
 * master page's JavaScriptAlert.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using CYREVIA.Framework.DataBase;

using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;

using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
	public partial class frmEodProfileActionValidForm : BaseSeltefenPage, IRequiresSessionState
	{
		protected HtmlInputHidden hidRow;
		protected HtmlInputHidden hidApplicationId;
		protected HtmlInputHidden hidIssuerId;
		protected HtmlInputHidden hidVA;
		protected HtmlInputHidden hidHtmlTableList;
		protected Literal litApplication;
		protected Literal litDescAplication;
		protected Literal litAvailable;
		protected ListBox lstAll;
		protected Literal litSelected;
		protected ListBox lstIns;
		protected Panel pnlList;
		protected HtmlTable TablesList;
		protected Button btnUpdate;
		protected Button btnClose;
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

		#region PRIMITIVES

		/// <summary>
		/// A missing or empty request value leaves its hidden field as posted. The lists are built
		/// only on the first request, so a postback does not rebuild them over the user's choices.
		/// </summary>
		private void Interface_LoadPage()
		{
			try
			{
				LoadHeader();

                if (!string.IsNullOrEmpty(Page.Request["Row"]))
				{
                    hidRow.Value = Page.Request["Row"].ToString();
				}

				if (!string.IsNullOrEmpty(Page.Request["App"]))
				{
					hidApplicationId.Value = Page.Request["App"].ToString();
				}

				if (!string.IsNullOrEmpty(Page.Request["Iss"]))
				{
					hidIssuerId.Value = Page.Request["Iss"].ToString();
				}

                if (!string.IsNullOrEmpty(Page.Request["VA"]))
                {
                    hidVA.Value = Page.Request["VA"].ToString();
                }

				if (!Page.IsPostBack)
				{
					PreparePage();
				}
			}
			catch (Exception ex)
			{
				((BaseMaster)(MasterPage)).JavaScriptAlert(ex.Message, 0);
			}
		}

		/// <summary>
		/// With VA empty or "-1", no filter is added and every action from the base query is
		/// listed. VA "3;5" adds "NOT IN (3,5)" on the VA_ID column of the table alias.
		/// </summary>
		private void LoadListActionAvaliable(decimal pApplicationId, decimal pIssuerId, string pVaSelected)
		{
			FieldList lstParam = new FieldList();
			SelectCommand objSel;

			string stringSQL = string.Empty;

			try
			{
				stringSQL = ValidatorActionsQd.qValidatorAction;

                if (!string.IsNullOrEmpty(pVaSelected) && pVaSelected != "-1")
				{
                    stringSQL = stringSQL + " AND " + TableDefinitions.ValidatorActionsTd.TableAlias + "." + TableDefinitions.ValidatorActionsTd._VA_ID.Name + " NOT IN (" + ToIdList(pVaSelected) + ")";
				}

				stringSQL = stringSQL + " ORDER BY VA.VA_DESC ";

				objSel = new SelectCommand(stringSQL);
				objSel.Fields.AddRange(lstParam);

				lstAll.DataTextField = "VA_DESC";
				lstAll.DataValueField = "VA_ID";

				lstAll.DataSource = objSel.ReturnData(Instance.CreateDatabase(LocalInstance.ConnectionInfo));
				lstAll.DataBind();
			}
			catch (Exception ex)
			{
				((BaseMaster)(MasterPage)).JavaScriptAlert(ex.Message, 0);
			}
		}

		private void LoadListActionSelected(decimal pApplicationId, decimal pIssuerId, string pVaSelected)
		{
			FieldList lstParam = new FieldList();
			SelectCommand objSel;

			string stringSQL = string.Empty;

			try
			{
				stringSQL = ValidatorActionsQd.qValidatorAction;

				// An empty VA still filters, on the same -1 placeholder that ToIdList returns, so
				// this list gets only rows with that id rather than every action. VA "-1" reaches
				// the same clause through ToIdList.
				if (string.IsNullOrEmpty(pVaSelected))
				{
					stringSQL = stringSQL + " AND " + TableDefinitions.ValidatorActionsTd.TableAlias + "." + TableDefinitions.ValidatorActionsTd._VA_ID.Name + " IN (-1)";
				}
				else
				{
					stringSQL = stringSQL + " AND " + TableDefinitions.ValidatorActionsTd.TableAlias + "." + TableDefinitions.ValidatorActionsTd._VA_ID.Name + " IN (" + ToIdList(pVaSelected) + ")";
				}

				stringSQL = stringSQL + " ORDER BY VA.VA_DESC ";

				objSel = new SelectCommand(stringSQL);
				objSel.Fields.AddRange(lstParam);

				lstIns.DataTextField = "VA_DESC";
				lstIns.DataValueField = "VA_ID";

				lstIns.DataSource = objSel.ReturnData(Instance.CreateDatabase(LocalInstance.ConnectionInfo));
				lstIns.DataBind();
			}
			catch (Exception ex)
			{
				((BaseMaster)(MasterPage)).JavaScriptAlert(ex.Message, 0);
			}
		}

		/// <summary>
		/// Keeps each ';' or ',' separated piece that parses as an invariant, optionally signed
		/// integer, so only plain numbers are joined into the SQL. Example: "4; x ,7" gives "4,7",
		/// "2.5" is dropped, and "abc" gives "-1", so the IN or NOT IN clause is never empty.
		/// </summary>
		private static string ToIdList(string pIds)
		{
			List<string> lstIds = new List<string>();

			foreach (string tId in pIds.Split(';', ','))
			{
				decimal tValue;
				if (decimal.TryParse(tId.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out tValue))
				{
					lstIds.Add(tValue.ToString(CultureInfo.InvariantCulture));
				}
			}

			return lstIds.Count > 0 ? string.Join(",", lstIds) : "-1";
		}

		/// <summary>
		/// An invalid lookup alerts its error messages. A valid one with no rows alerts the
		/// INVALID_APP_ISS text filled with the raw hidden values. Otherwise the first row's
		/// DS_APP_ISS becomes the description and both lists load with the same converted ids.
		/// </summary>
		private void PreparePage()
		{
			try
			{
				DataFieldCollection objParam = new DataFieldCollection();

				objParam.Add(TableDefinitions.ApplicationTd._APP_ID, hidApplicationId.Value.DBToDecimal());
				objParam.Add(TableDefinitions.ApplicationTd._ISS_ID, hidIssuerId.Value.DBToDecimal());

				OperationResult objOpResult;
				objOpResult = EodProfiles.ListApplications(LocalInstance.ConnectionInfo, objParam);

				if (objOpResult.IsValid)
				{
					DataTable objTable = (DataTable)objOpResult.ReturnObject;

					if (objTable.Rows.Count > 0)
					{
						litDescAplication.Text = objTable.Rows[0]["DS_APP_ISS"].ToString();

						LoadListActionAvaliable(hidApplicationId.Value.DBToDecimal(), hidIssuerId.Value.DBToDecimal(), hidVA.Value);
						LoadListActionSelected(hidApplicationId.Value.DBToDecimal(), hidIssuerId.Value.DBToDecimal(), hidVA.Value);

						// Update is disabled only when both lists are empty.
						if (lstAll.Items.Count <= 0 && lstIns.Items.Count <= 0)
						{
							btnUpdate.Enabled = false;
						}
						else
						{
							btnUpdate.Enabled = true;
						}
					}
					else
					{
						((BaseMaster)(MasterPage)).JavaScriptAlert(string.Format(GetLocalResourceObject("INVALID_APP_ISS").ToString(), hidApplicationId.Value, hidIssuerId.Value), 1);
					}
				}
				else
				{
					((BaseMaster)(MasterPage)).JavaScriptAlert(objOpResult.GetErrorMessages(), 1);
				}
			}
			catch (Exception ex)
			{
				((BaseMaster)(MasterPage)).JavaScriptAlert(ex.Message, 0);
			}
		}


		#endregion

	}
}
