/*
 * Maintains one correlation-price record, which pairs an issuer and application with a related
 * issuer and application and stores a debit percentage, a record percentage and a status. On a
 * first request the page fills the issuer, application and status drop-downs from active records.
 * If the query string carries CPRC_ID, it switches to edit mode, locks the four pair drop-downs
 * and fills the fields from the stored row. Insert first looks for an active record with the same
 * issuer and application, while Save updates the record whose id sits in the hidden field. Both go
 * back to the correlation list on success and alert the joined error messages on failure.
 * Application item values are composite "issuer|application|free" strings, so the code splits or
 * prefix-matches them on the pipe.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;
using WebAdminExternalInterfaces = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;



namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class CorrelationForm : BaseSeltefenPage, System.Web.SessionState.IRequiresSessionState
    {
        /// <summary>
        /// Value of the placeholder item placed first in every drop-down, so an unchosen list posts
        /// "-1".
        /// </summary>
        private string DefaultSelectValue = "-1";
        /// <summary>
        /// Localized texts are refilled on every Page_Load, because a new page instance serves each
        /// request and these fields start empty again.
        /// </summary>
        private string Active = String.Empty;
        private string Inactive = String.Empty;
        /// <summary>
        /// The two application-list labels are passed to the ListCorrelation calls when the issuer
        /// and application drop-downs are built.
        /// </summary>
        private string ValuedAppList = String.Empty;
        private string FreeAppList = String.Empty;
        public string CompleteAppList = String.Empty;

        /// <summary>
        /// Runs on every request before the button handlers. It puts the buttons back to insert
        /// layout each time, and EnterEditMode is what switches them to the edit layout.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            Active = GetLocalResourceObject("ActiveItem").ToString();
            Inactive = GetLocalResourceObject("InactiveItem").ToString();
            ValuedAppList = GetLocalResourceObject("ValuedApps").ToString();
            FreeAppList = GetLocalResourceObject("FreeApps").ToString();

            base.HasValidation = true;
            base.HasCalendar = true;
            base.HasMaskedInput = true;
            base.HasLookup = true;
            base.HasGrid = true;
            base.HasAutoComplete = true;
            base.HasJQueryAlert = true;
            base.LoadHeader();

            btnInsert.Visible = true;
            btnClear.Visible = true;
            btnSave.Visible = false;

            // The drop-downs are only built on the first GET; on postbacks they keep their items
            // through view state, so the posted selections can still be read.
            if (!this.IsPostBack)
            {
                ResetForm();
                // Convert.ToInt32 throws on a non-numeric CPRC_ID. A missing or empty value leaves
                // the page in insert mode.
                if (!string.IsNullOrEmpty(Page.Request["CPRC_ID"]))
                    EnterEditMode(Convert.ToInt32(Page.Request["CPRC_ID"]));
            }
        }

        /// <summary>
        /// Does the same work as btnClear_Click: rebuilds every drop-down and empties both
        /// percentage boxes.
        /// </summary>
        private void ResetForm()
        {
            LoadCombos();
            txtPercentDebit.Text = string.Empty;
            txtPercentRecord.Text = string.Empty;
        }

        /// <summary>
        /// Issuers and applications are built first, then the status list: placeholder, Active
        /// (preselected) and Inactive, whose values are the RegStatus enum names.
        /// </summary>
        private void LoadCombos()
        {
            LoadIssuerCombos();
            LoadApplicationCombos();
            ListItem selectItem = new ListItem(base.GetLocalResourceObject("SelectItemDropDownList").ToString(), DefaultSelectValue);
            ListItem statusActive = new ListItem(this.Active, RegStatus.Active.ToString());
            statusActive.Selected = true;
            ListItem statusInactive = new ListItem(this.Inactive, RegStatus.Inactive.ToString());
            ddlStatus.Items.Clear();
            ddlStatus.Items.AddRange(new ListItem[] { selectItem, statusActive, statusInactive });
        }

        /// <summary>
        /// Fills both application drop-downs from one query for active applications. If the call is
        /// invalid or returns null, neither list is touched and any earlier items stay.
        /// </summary>
        private void LoadApplicationCombos()
        {
            ListItem selectItem = new ListItem(base.GetLocalResourceObject("SelectItemDropDownList").ToString(), DefaultSelectValue);

            DataFieldCollection applicationFilter = new DataFieldCollection();
            applicationFilter.Add(TableDefinitions.ApplicationTd._APP_STATUS, RegStatus.Active.ToString());

            OperationResult opResult = WebAdminExternalInterfaces.Applications.ListCorrelation(applicationFilter, LocalInstance.ConnectionInfo, TableDefinitions.ApplicationTd._ISS_ID.Name, this.FreeAppList, this.ValuedAppList);
            if (opResult.IsValid && opResult.ReturnObject != null)
            {
                DataTable dtApplications = (DataTable)opResult.ReturnObject;
                // Each row becomes a value "ISS|APP|FREE" and a text "[ISS|APP] description". For
                // issuer 12, application 7 and free flag 0, the value is "12|7|0" and the text is
                // "[12|7] Name".
                var applications = dtApplications.AsEnumerable().Select(app =>
                {
                    String id = app[TableDefinitions.ApplicationTd._ISS_ID.Name].DBToDecimal().ToString() + "|"
                                + app[TableDefinitions.ApplicationTd._APP_ID.Name].DBToDecimal().ToString() + "|"
                                + app[TableDefinitions.ApplicationTd._APP_FREE.Name].DBToDecimal().ToString();
                    String name = "[" + app[TableDefinitions.ApplicationTd._ISS_ID.Name].DBToDecimal().ToString() 
                                + "|" + app[TableDefinitions.ApplicationTd._APP_ID.Name].DBToDecimal().ToString() 
                                + "] " + app[TableDefinitions.ApplicationTd._APP_DESCSHORT.Name].DBToString();
                    return new { APP_ISS_ID = id, APP_NAME = name };
                }).ToList();

                #region CorrelationApplication

                // Clearing first and then setting AppendDataBoundItems keeps exactly one
                // placeholder ahead of the bound items, even when the list is rebuilt by Clear.
                ddlApplication.Items.Clear();
                ddlApplication.AppendDataBoundItems = true;
                ddlApplication.Items.Add(selectItem);
                ddlApplication.DataTextField = "APP_NAME";
                ddlApplication.DataValueField = "APP_ISS_ID";
                ddlApplication.DataSource = applications;
                ddlApplication.DataBind();

                #endregion

                #region CorrelationRelatedTo

                // The related-application list is bound to the same projected list, so both
                // application drop-downs offer identical items and values.
                ddlRelatedApplication.Items.Clear();
                ddlRelatedApplication.AppendDataBoundItems = true;
                ddlRelatedApplication.Items.Add(selectItem);
                ddlRelatedApplication.DataTextField = "APP_NAME";
                ddlRelatedApplication.DataValueField = "APP_ISS_ID";
                ddlRelatedApplication.DataSource = applications;
                ddlRelatedApplication.DataBind();

                #endregion
            }
        }

        /// <summary>
        /// Fills both issuer drop-downs from one query for active issuers. Each item has the
        /// numeric ISS_ID as its value and "[ISS_ID] description" as its text, for example "[12]
        /// Name".
        /// </summary>
        private void LoadIssuerCombos()
        {
            ListItem selectItem = new ListItem(base.GetLocalResourceObject("SelectItemDropDownList").ToString(), DefaultSelectValue);

            DataFieldCollection issuerFilter = new DataFieldCollection();
            issuerFilter.Add(TableDefinitions.IssuerTd._ISS_STATUS, RegStatus.Active.ToString());

            OperationResult opResult = WebAdminExternalInterfaces.Issuer.ListCorrelation(issuerFilter, LocalInstance.ConnectionInfo, TableDefinitions.IssuerTd._ISS_ID.Name, this.ValuedAppList);
            if (opResult.IsValid && opResult.ReturnObject != null)
            {
                DataTable dtBrokers = (DataTable)opResult.ReturnObject;
                var issuers = dtBrokers.AsEnumerable().Select(issuer => new { ISS_ID = issuer[TableDefinitions.IssuerTd._ISS_ID.Name].DBToDecimal(), ISS_NAME = "[" + issuer[TableDefinitions.IssuerTd._ISS_ID.Name].DBToDecimal().ToString() + "] " + issuer[TableDefinitions.IssuerTd._ISS_DESCSHORT.Name].DBToString() }).ToList();

                #region CorrelationIssuer

                ddlIssuer.Items.Clear();
                ddlIssuer.AppendDataBoundItems = true;
                ddlIssuer.Items.Add(selectItem);
                ddlIssuer.DataTextField = "ISS_NAME";
                ddlIssuer.DataValueField = "ISS_ID";
                ddlIssuer.DataSource = issuers;
                ddlIssuer.DataBind();

                #endregion

                #region CorrelationRelatedIssuer

                ddlRelatedIssuer.Items.Clear();
                ddlRelatedIssuer.AppendDataBoundItems = true;
                ddlRelatedIssuer.Items.Add(selectItem);
                ddlRelatedIssuer.DataTextField = "ISS_NAME";
                ddlRelatedIssuer.DataValueField = "ISS_ID";
                ddlRelatedIssuer.DataSource = issuers;
                ddlRelatedIssuer.DataBind();

                #endregion
            }
        }

        /// <summary>
        /// Expects a real application to be chosen, because the application id is taken as the
        /// second pipe-separated part of the selected value, e.g. "7" from "12|7|0".
        /// </summary>
        protected void btnInsert_Click(object sender, EventArgs e)
        {
            DataFieldCollection filterData = new DataFieldCollection();
            filterData.Add(TableDefinitions.CorrelationPriceTd._ISS_ID, ddlIssuer.SelectedValue);
            filterData.Add(TableDefinitions.CorrelationPriceTd._APP_ID, ddlApplication.SelectedValue.Split('|')[1]);
            filterData.Add(TableDefinitions.CorrelationPriceTd._CPRC_STATUS, RegStatus.Active.ToString());
            // Only issuer, application and active status are checked, so the related pair plays no
            // part in this check. Any returned row stops the insert with the AlreadyExists alert.
            OperationResult opResult = WebAdminExternalInterfaces.CorrelationPrice.List(LocalInstance.ConnectionInfo, filterData, 1, 1);
            if (opResult.IsValid && opResult.ReturnObject != null && ((CYREVIA.Framework.DataBase.Data)opResult.ReturnObject).dataTable != null && ((CYREVIA.Framework.DataBase.Data)opResult.ReturnObject).dataTable.Rows != null && ((CYREVIA.Framework.DataBase.Data)opResult.ReturnObject).dataTable.Rows.Count > 0)
            {
                MasterPage.JavaScriptAlert(GetLocalResourceObject("AlreadyExists").ToString());
                return;
            }

            // A new collection is built because the saved record carries more fields than the
            // duplicate check did.
            filterData = new DataFieldCollection();
            filterData.Add(TableDefinitions.CorrelationPriceTd._ISS_ID, ddlIssuer.SelectedValue);
            filterData.Add(TableDefinitions.CorrelationPriceTd._APP_ID, ddlApplication.SelectedValue.Split('|')[1]);
            filterData.Add(TableDefinitions.CorrelationPriceTd._ISS_ID_RELATED, ddlRelatedIssuer.SelectedValue);
            filterData.Add(TableDefinitions.CorrelationPriceTd._APP_ID_RELATED, ddlRelatedApplication.SelectedValue.Split('|')[1]);
            // A blank debit percentage is stored as 0. The record percentage has no such fallback:
            // decimal.Parse throws FormatException when it is blank or not a number in the current
            // culture.
            if (!string.IsNullOrEmpty(txtPercentDebit.Text))
                filterData.Add(TableDefinitions.CorrelationPriceTd._CPRC_PERCENTDEBIT, decimal.Parse(txtPercentDebit.Text));
            else
                filterData.Add(TableDefinitions.CorrelationPriceTd._CPRC_PERCENTDEBIT, 0);
            filterData.Add(TableDefinitions.CorrelationPriceTd._CPRC_PERCENTRECORD, decimal.Parse(txtPercentRecord.Text));
            filterData.Add(TableDefinitions.CorrelationPriceTd._CPRC_STATUS, ddlStatus.SelectedValue);
            // The registration date is the web server's local time, and the registering user is
            // the session user's TruncName.
            filterData.Add(TableDefinitions.CorrelationPriceTd._CPRC_REGDATE, DateTime.Now);
            filterData.Add(TableDefinitions.CorrelationPriceTd._CPRC_REGUSER, SessionUser.TruncName);

            // No CPRC_ID is added here, unlike btnSave_Click, which passes the id of the record
            // being edited.
            OperationResult opResult2 = WebAdminExternalInterfaces.CorrelationPrice.Save(LocalInstance.ConnectionInfo, filterData);
            if (!opResult2.IsValid)
            {
                // Error messages are joined with no separator, so ["A", "B"] becomes "AB". A null
                // or empty array produces an empty alert.
                string msg = string.Empty;
                string[] str = opResult2.GetErrorMessages();
                if (str != null && str.Length > 0)
                {
                    for (int i = 0; i < str.Length; i++)
                        msg = msg + str[i];
                }
                MasterPage.JavaScriptAlert(msg);
            }
            else
            {
                // Navigates away on success, so the form is not reset.
                Interface_Back();
            }
        }

        /// <summary>
        /// Reads the record id from the hidden field filled by EnterEditMode. int.Parse throws if
        /// that field is empty, as LeaveEditMode leaves it.
        /// </summary>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            DataFieldCollection filterData = new DataFieldCollection();
            int CPRCID = int.Parse(this.hidCPRCID.Value);
            filterData.Add(TableDefinitions.CorrelationPriceTd._CPRC_ID, CPRCID);
            filterData.Add(TableDefinitions.CorrelationPriceTd._ISS_ID, ddlIssuer.SelectedValue);
            filterData.Add(TableDefinitions.CorrelationPriceTd._APP_ID, ddlApplication.SelectedValue.Split('|')[1]);
            filterData.Add(TableDefinitions.CorrelationPriceTd._ISS_ID_RELATED, ddlRelatedIssuer.SelectedValue);
            filterData.Add(TableDefinitions.CorrelationPriceTd._APP_ID_RELATED, ddlRelatedApplication.SelectedValue.Split('|')[1]);
            if (!string.IsNullOrEmpty(txtPercentDebit.Text))
                filterData.Add(TableDefinitions.CorrelationPriceTd._CPRC_PERCENTDEBIT, decimal.Parse(txtPercentDebit.Text));
            else
                filterData.Add(TableDefinitions.CorrelationPriceTd._CPRC_PERCENTDEBIT, 0);
            filterData.Add(TableDefinitions.CorrelationPriceTd._CPRC_PERCENTRECORD, decimal.Parse(txtPercentRecord.Text));
            filterData.Add(TableDefinitions.CorrelationPriceTd._CPRC_STATUS, ddlStatus.SelectedValue);
            filterData.Add(TableDefinitions.CorrelationPriceTd._CPRC_REGDATE, DateTime.Now);
            filterData.Add(TableDefinitions.CorrelationPriceTd._CPRC_REGUSER, SessionUser.TruncName);

            OperationResult opResult = WebAdminExternalInterfaces.CorrelationPrice.Save(LocalInstance.ConnectionInfo, filterData);
            if (!opResult.IsValid)
            {
                string msg = string.Empty;
                string[] str = opResult.GetErrorMessages();
                if (str != null && str.Length > 0)
                {
                    for (int i = 0; i < str.Length; i++)
                        msg = msg + str[i];
                }
                MasterPage.JavaScriptAlert(msg);
                // After a failure the stored row is loaded again and the edit layout restored.
                // Page_Load has already reset the buttons to insert mode, and the values the user
                // typed are replaced by the stored ones.
                EnterEditMode(CPRCID);
            }
            else
            {
                Interface_Back();
            }
        }

        protected void btnBack_Click(object sender, EventArgs e)
        {
            Interface_Back();
        }

        /// <summary>
        /// Response.Redirect(string) ends the current response, so no code after a call to this
        /// method runs.
        /// </summary>
        private void Interface_Back()
        {
            string redirect = MasterPage.BaseURL + string.Format("Seltefen/WebAdmin/Correlation/CorrelationList.aspx");
            Response.Redirect(redirect);
        }

        /// <summary>
        /// Deselects every item in the list.
        /// </summary>
        private void RemoveDropValue(DropDownList pTarget)
        {
            for (int i = 0; i < pTarget.Items.Count; i++)
                pTarget.Items[i].Selected = false;
        }

        /// <summary>
        /// First clears all selections and selects the first item whose value equals pValue. Only
        /// when none matches does it select the first item whose value starts with pValue.
        /// </summary>
        private void SetDropValue(DropDownList pTarget, string pValue)
        {
            bool found = false;
            for (int i = 0; i < pTarget.Items.Count; i++)
            {
                pTarget.Items[i].Selected = false;
                if (!found && pTarget.Items[i].Value == pValue)
                {
                    pTarget.Items[i].Selected = true;
                    found = true;
                }
            }
            // The prefix pass lets a partial composite key find an application. For example,
            // "12|7|" matches "12|7|0" whatever the free flag is. An empty pValue matches the
            // first item, which is the placeholder.
            for (int i = 0; !found && i < pTarget.Items.Count; i++)
            {
                if (pTarget.Items[i].Value.StartsWith(pValue))
                {
                    pTarget.Items[i].Selected = true;
                    found = true;
                }
            }
        }

        /// <summary>
        /// Locks the issuer and application drop-downs so that editing cannot change which pair the
        /// record links. It also swaps Insert and Clear for Save.
        /// </summary>
        private void EnterEditMode(int lCorrelationPriceId)
        {
            ddlIssuer.Enabled = false;
            ddlRelatedIssuer.Enabled = false;
            ddlApplication.Enabled = false;
            ddlRelatedApplication.Enabled = false;
            btnInsert.Visible = false;
            btnClear.Visible = false;
            btnSave.Visible = true;
            // The id is written before the lookup, so it stays set while the page shows this
            // record for later Save postbacks.
            this.hidCPRCID.Value = lCorrelationPriceId.ToString();

            DataFieldCollection filterData = new DataFieldCollection();
            filterData.Add(TableDefinitions.CorrelationPriceTd._CPRC_ID, lCorrelationPriceId);
            OperationResult opResult = WebAdminExternalInterfaces.CorrelationPrice.List(LocalInstance.ConnectionInfo, filterData, 1, 1);
            if (opResult.IsValid && opResult.ReturnObject != null && ((CYREVIA.Framework.DataBase.Data)opResult.ReturnObject).dataTable != null && ((CYREVIA.Framework.DataBase.Data)opResult.ReturnObject).dataTable.Rows != null && ((CYREVIA.Framework.DataBase.Data)opResult.ReturnObject).dataTable.Rows.Count > 0)
            {
                // Only the first returned row is used. Issuer and status are matched exactly,
                // while the applications are matched by the "ISS|APP|" prefix through
                // SetDropValue.
                DataRow dr = ((CYREVIA.Framework.DataBase.Data)opResult.ReturnObject).dataTable.Rows[0];
                SetDropValue(ddlIssuer, dr[TableDefinitions.CorrelationPriceTd._ISS_ID.Name].DBToString());
                SetDropValue(ddlRelatedIssuer, dr[TableDefinitions.CorrelationPriceTd._ISS_ID_RELATED.Name].DBToString());
                SetDropValue(ddlApplication, dr[TableDefinitions.CorrelationPriceTd._ISS_ID.Name].DBToString() + "|" + dr[TableDefinitions.CorrelationPriceTd._APP_ID.Name].DBToString() + "|");
                SetDropValue(ddlRelatedApplication, dr[TableDefinitions.CorrelationPriceTd._ISS_ID_RELATED.Name].DBToString() + "|" + dr[TableDefinitions.CorrelationPriceTd._APP_ID_RELATED.Name].DBToString() + "|");
                // The percentages are shown as the stored values in their database string form,
                // not reformatted.
                txtPercentDebit.Text = dr[TableDefinitions.CorrelationPriceTd._CPRC_PERCENTDEBIT.Name].DBToString().ToString();
                txtPercentRecord.Text = dr[TableDefinitions.CorrelationPriceTd._CPRC_PERCENTRECORD.Name].DBToString().ToString();
                SetDropValue(ddlStatus, dr[TableDefinitions.CorrelationPriceTd._CPRC_STATUS.Name].DBToString());
            }
            else
            {
                // If the record is not found, the page alerts and returns to insert mode with the
                // hidden id cleared; the fields keep whatever they held.
                MasterPage.JavaScriptAlert(GetLocalResourceObject("NoLongerAvailable").ToString());
                LeaveEditMode();
            }
        }

        /// <summary>
        /// Undoes the control state set by EnterEditMode but does not clear the field values.
        /// </summary>
        private void LeaveEditMode()
        {
            ddlIssuer.Enabled = true;
            ddlRelatedIssuer.Enabled = true;
            ddlApplication.Enabled = true;
            ddlRelatedApplication.Enabled = true;
            this.hidCPRCID.Value = String.Empty;
            btnInsert.Visible = true;
            btnClear.Visible = true;
            btnSave.Visible = false;
        }

        /// <summary>
        /// Rebuilds every drop-down, which selects Active again and drops the other selections, and
        /// empties both percentage boxes. It does not leave edit mode.
        /// </summary>
        protected void btnClear_Click(object sender, EventArgs e)
        {
            LoadCombos();
            txtPercentDebit.Text = string.Empty;
            txtPercentRecord.Text = string.Empty;
        }
    }
}
