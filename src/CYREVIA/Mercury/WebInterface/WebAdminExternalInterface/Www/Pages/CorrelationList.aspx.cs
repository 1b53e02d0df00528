/*
 * Lists correlation price records in a paged grid that can be filtered by issuer, application,
 * related issuer, related application and status dropdowns. Page_Load reloads the localized status
 * and application-list texts on every request, and only the first request fills the combos and the
 * grid. The List button and the paging control both rebuild the filter from the current dropdown
 * values, while a reset loads the grid with a default active-only filter. Grid rows carry Edit and
 * Deactivate commands. Edit confirms the record is still active and then redirects to the form
 * page. Deactivate calls the data layer and reloads the page.
 */
#region References

using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;
using CYREVIA.Framework.DataBase;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;
using WebAdminExternalInterfaces = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;

#endregion

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class CorrelationList : BaseSeltefenPage,IPaging
    {
        #region Fields

        //Define valor padrão para qualquer campo combobox
        private string DefaultSelectValue = "-1";

        //Define valores padrão para campos CPRC_STATUS
        private String Active = string.Empty;
        /// <summary>
        /// Filled from resources in Page_Load, like Active; the grid shows these texts in the
        /// status column and RowDataBound compares against Active, so the two texts must differ or
        /// inactive rows would get enabled buttons.
        /// </summary>
        private String Inactive = string.Empty;

        // constantes para definição das aplicações com valor cobrado no emissor
        private string ValuedAppList = string.Empty;
        /// <summary>
        /// Passed to Applications.ListCorrelation together with ValuedAppList; ValuedAppList alone
        /// is also passed to Issuer.ListCorrelation.
        /// </summary>
        private string FreeAppList = string.Empty;
        public string CompleteAppList = string.Empty;

        #endregion

        #region Events

        /// <summary>
        /// Runs before the click and grid event handlers on each request, and these fields are not
        /// kept between requests, so the resource reads must stay here for the handlers to see the
        /// texts.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            Active = GetLocalResourceObject("ActiveItem").ToString();
            Inactive = GetLocalResourceObject("InactiveItem").ToString();
            ValuedAppList = GetLocalResourceObject("ValuedApps").ToString();
            FreeAppList = GetLocalResourceObject("FreeApps").ToString();

            HasValidation = true;
            HasCalendar = true;
            HasMaskedInput = true;
            HasLookup = true;
            HasGrid = true;
            HasAutoComplete = true;
            HasJQueryAlert = true;

            LoadHeader();

            //Tratar erro de exibição de botão se o componente for iniciado algumas incoerências de comportamento aparecem
            //Forçar alinhamento dos botões insert/list/clear
            btnInsert.Visible = true;
            btnList.Visible = true;
            btnClear.Visible = true;

            // Postbacks skip the reset here so the filter selections the user made are still
            // present when the button handlers read them.
            if (!this.IsPostBack)
            {
                ResetForm();
            }
        }

        #endregion

        #region Private Methods

        private void ResetForm()
        {
            LoadGrid();
            LoadCombos();
        }

        /// <summary>
        /// Passes a null filter, which makes the three-argument overload apply its default of
        /// active records only, always starting at page 1.
        /// </summary>
        private void LoadGrid()
        {
            // limpar o hidden de edição permite limpar a grade mesmo estando em modo de edição
            hidCPRCID.Value = string.Empty;

            LoadGrid(1, null);
        }

        /// <summary>
        /// Builds the filter from the dropdowns, skipping any that are empty or still on the "-1"
        /// select item.
        /// </summary>
        private void LoadGrid(int pPage)
        {
            var filterValues = new DataFieldCollection();

            if (!string.IsNullOrEmpty(ddlIssuer.SelectedValue) && ddlIssuer.SelectedValue != DefaultSelectValue)
                filterValues.Add(TableDefinitions.CorrelationPriceTd._ISS_ID, ddlIssuer.SelectedValue);

            // Application values have the form "issuer|app|free", so index 1 is the application
            // id, e.g. "7|34|0" gives "34".
            if (!string.IsNullOrEmpty(ddlApplication.SelectedValue) && ddlApplication.SelectedValue != DefaultSelectValue)
                filterValues.Add(TableDefinitions.CorrelationPriceTd._APP_ID, ddlApplication.SelectedValue.Split('|')[1]);

            if (!string.IsNullOrEmpty(ddlRelatedIssuer.SelectedValue) && ddlRelatedIssuer.SelectedValue != DefaultSelectValue)
                filterValues.Add(TableDefinitions.CorrelationPriceTd._ISS_ID_RELATED, ddlRelatedIssuer.SelectedValue);

            if (!string.IsNullOrEmpty(ddlRelatedApplication.SelectedValue) && ddlRelatedApplication.SelectedValue != DefaultSelectValue)
                filterValues.Add(TableDefinitions.CorrelationPriceTd._APP_ID_RELATED, ddlRelatedApplication.SelectedValue.Split('|')[1]);

            // When status is left on the select item no status filter is added, so inactive
            // records are listed too; an all-default form sends an empty but non-null collection,
            // which does not trigger the active-only default.
            if (!string.IsNullOrEmpty(ddlStatus.SelectedValue) && ddlStatus.SelectedValue != DefaultSelectValue)
                filterValues.Add(TableDefinitions.CorrelationPriceTd._CPRC_STATUS, ddlStatus.SelectedValue);

            LoadGrid(pPage, filterValues);
        }

        /// <summary>
        /// pPage is 1-based and the page size comes from the validated settings; a null filter
        /// becomes a filter on active status only, any other collection is used as given.
        /// </summary>
        private void LoadGrid(int pPage, DataFieldCollection pFilterValues)
        {
            int lPageSize = Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize);
            var lFilterValues = new DataFieldCollection();
            if (pFilterValues == null)
                lFilterValues.Add(TableDefinitions.CorrelationPriceTd._CPRC_STATUS, RegStatus.Active.ToString());
            else
                lFilterValues = pFilterValues;

            OperationResult lOperationResult = WebAdminExternalInterfaces.CorrelationPrice.List(LocalInstance.ConnectionInfo, lFilterValues, pPage, lPageSize);

            // The grid is shown only when the call succeeded and returned a Data object with a
            // table; every other outcome hides both the grid and the pager.
            if (lOperationResult.IsValid && lOperationResult.ReturnObject != null && ((Data) lOperationResult.ReturnObject).dataTable != null)
            {
                DataTable dt = ((Data) lOperationResult.ReturnObject).dataTable;

                // Projects each row into an anonymous object whose property names must match the
                // grid's bound fields and the "CPRC_STATUS" name read in RowDataBound.
                var correlation = dt.AsEnumerable().Select(cp => new
                {
                    CPRC_ID = cp[TableDefinitions.CorrelationPriceTd._CPRC_ID.Name].DBToDecimal(),
                    ISS_ID = cp[TableDefinitions.CorrelationPriceTd._ISS_ID.Name].DBToDecimal(),

                    APP_ID_ISS = ApplicationGrid(cp[TableDefinitions.CorrelationPriceTd._APP_ID.Name].DBToDecimal(), cp[TableDefinitions.CorrelationPriceTd._APP_DESCLONG.Name].DBToString()),

                    ISS_ID_RELATED = cp[TableDefinitions.CorrelationPriceTd._ISS_ID_RELATED.Name].DBToDecimal(),

                    APP_ID_RELATED = ApplicationGrid(cp[TableDefinitions.CorrelationPriceTd._APP_ID_RELATED.Name].DBToDecimal(), cp[TableDefinitions.CorrelationPriceTd._APP_DESCLONG_RELATED.Name].DBToString()),

                    CPRC_PERCENTDEBIT = 
                    (cp[TableDefinitions.CorrelationPriceTd._CPRC_PERCENTDEBIT.Name].DBToDecimal() == 0) ?
                        GetLocalResourceObject("ZeroPercentValue").ToString()
                        : (cp[TableDefinitions.CorrelationPriceTd._CPRC_PERCENTDEBIT.Name].DBToDecimal() + "%"),
                    
                    CPRC_PERCENTRECORD = cp[TableDefinitions.CorrelationPriceTd._CPRC_PERCENTRECORD.Name].DBToDecimal() + "%",

                    CPRC_STATUS = cp[TableDefinitions.CorrelationPriceTd._CPRC_STATUS.Name].DBToString().ToUpper().Equals("A") ? Active : Inactive
                }).ToList();


                if (correlation.Count > 0)
                {
                    ctList.DataSource = correlation;
                    ctList.DataBind();
                    ctList.Visible = true;
                    Wuc_Paginacao1.Visible = true;
                    // The pager gets the paging information returned by the same List call, so
                    // page count and current page match the rows bound above.
                    Wuc_Paginacao1.Paging(((Data)lOperationResult.ReturnObject).paging);
                }
                else
                {
                    // se não existe nenhum registro, esconde a grid
                    ctList.Visible = false;
                    Wuc_Paginacao1.Visible = false;
                }
            }
            else
            {
                // se não existe nenhum registro, esconde a grid
                ctList.Visible = false;
                Wuc_Paginacao1.Visible = false;
            }
        }

        /// <summary>
        /// Returns empty text when the id is 0 or the description is empty. Otherwise it returns
        /// the id with its fraction cut off, a dash, and the description, e.g. 34 and "Mobile" give
        /// "34 - Mobile".
        /// </summary>
        private string ApplicationGrid(decimal pAppId, string pAppDesc)
        {
            if ((pAppId == 0) || (string.IsNullOrEmpty(pAppDesc)))
                return string.Empty;

            return ((int)pAppId).ToString() + " - " + pAppDesc;
        }

        /// <summary>
        /// Issuer and application combos are loaded first, then the status combo is rebuilt with
        /// the select item ("-1"), Active and Inactive, using the RegStatus names as values.
        /// </summary>
        private void LoadCombos()
        {
            LoadIssuerCombos();
            LoadApplicationCombos();

            ListItem lSelecione = new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), DefaultSelectValue);

            ListItem lActive = new ListItem(Active, RegStatus.Active.ToString());
            // Active is preselected, so after a reset the List button and the pager filter on
            // active records, matching the default grid load.
            lActive.Selected = true;
            ListItem lInactive = new ListItem(Inactive, RegStatus.Inactive.ToString());
            ddlStatus.Items.Clear();
            ddlStatus.Items.AddRange(new ListItem[] { lSelecione, lActive, lInactive });
        }

        /// <summary>
        /// Loads active applications once and binds the same list to both the application and the
        /// related application dropdowns; if the call fails, both keep their previous items.
        /// </summary>
        private void LoadApplicationCombos()
        {
            //Carrega a combo ddlApplication
            ListItem lSelected = new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), DefaultSelectValue);
            DataFieldCollection lFilterValues = new DataFieldCollection();
            lFilterValues.Add(TableDefinitions.ApplicationTd._APP_STATUS, RegStatus.Active.ToString());
            OperationResult lOperationResult = WebAdminExternalInterfaces.Applications.ListCorrelation(lFilterValues, LocalInstance.ConnectionInfo, TableDefinitions.ApplicationTd._ISS_ID.Name, FreeAppList, ValuedAppList);

            if (lOperationResult.IsValid && (DataTable)lOperationResult.ReturnObject != null)
            {
                DataTable lData = (DataTable)lOperationResult.ReturnObject;

                // The value packs issuer id, application id and the free flag, e.g. "7|34|1". The
                // text shows "[7|34]" plus the short description. LoadGrid and btnSave take index
                // 1 of the value.
                var apps = lData.AsEnumerable().Select(app => new
                {
                    APP_ISS_ID = app[TableDefinitions.ApplicationTd._ISS_ID.Name].DBToDecimal() + "|" + app[TableDefinitions.ApplicationTd._APP_ID.Name].DBToDecimal() + "|" + app[TableDefinitions.ApplicationTd._APP_FREE.Name].DBToDecimal(),
                    APP_NAME = "[" + app[TableDefinitions.ApplicationTd._ISS_ID.Name].DBToDecimal() + "|" + app[TableDefinitions.ApplicationTd._APP_ID.Name].DBToDecimal() + "] " + app[TableDefinitions.ApplicationTd._APP_DESCSHORT.Name].DBToString()
                }).ToList();


                ddlApplication.Items.Clear();
                // AppendDataBoundItems keeps the select item added just before DataBind, and
                // Items.Clear beforehand stops repeated loads from stacking duplicates.
                ddlApplication.AppendDataBoundItems = true;
                ddlApplication.Items.Add(lSelected);
                ddlApplication.DataTextField = "APP_NAME";
                ddlApplication.DataValueField = "APP_ISS_ID";
                ddlApplication.DataSource = apps;
                ddlApplication.DataBind();

                ddlRelatedApplication.Items.Clear();
                ddlRelatedApplication.AppendDataBoundItems = true;
                ddlRelatedApplication.Items.Add(lSelected);
                ddlRelatedApplication.DataTextField = "APP_NAME";
                ddlRelatedApplication.DataValueField = "APP_ISS_ID";
                ddlRelatedApplication.DataSource = apps;
                ddlRelatedApplication.DataBind();
            }
        }

        /// <summary>
        /// Loads active issuers and binds them to both issuer dropdowns, with the issuer id as
        /// value and "[id] short description" as text; a failed call leaves both dropdowns
        /// unchanged.
        /// </summary>
        private void LoadIssuerCombos()
        {
            //Carrega a combo ddlIssuer
            ListItem lSelected = new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), DefaultSelectValue);
            DataFieldCollection lFilterValues = new DataFieldCollection();
            lFilterValues.Add(TableDefinitions.IssuerTd._ISS_STATUS, RegStatus.Active.ToString());
            OperationResult lOperationResult = WebAdminExternalInterfaces.Issuer.ListCorrelation(lFilterValues, LocalInstance.ConnectionInfo, TableDefinitions.IssuerTd._ISS_ID.Name, ValuedAppList);

            if (lOperationResult.IsValid && (DataTable)lOperationResult.ReturnObject != null)
            {
                DataTable lData = (DataTable)lOperationResult.ReturnObject;

                var issuers = lData.AsEnumerable().Select(issuer => new
                {
                    ISS_ID = issuer[TableDefinitions.IssuerTd._ISS_ID.Name].DBToDecimal(),
                    ISS_NAME = "[" + issuer[TableDefinitions.IssuerTd._ISS_ID.Name].DBToDecimal() + "] " + issuer[TableDefinitions.IssuerTd._ISS_DESCSHORT.Name].DBToString()
                }).ToList();


                ddlIssuer.Items.Clear();
                ddlIssuer.AppendDataBoundItems = true;
                ddlIssuer.Items.Add(lSelected);
                ddlIssuer.DataTextField = "ISS_NAME";
                ddlIssuer.DataValueField = "ISS_ID";
                ddlIssuer.DataSource = issuers;
                ddlIssuer.DataBind();

                ddlRelatedIssuer.Items.Clear();
                ddlRelatedIssuer.AppendDataBoundItems = true;
                ddlRelatedIssuer.Items.Add(lSelected);
                ddlRelatedIssuer.DataTextField = "ISS_NAME";
                ddlRelatedIssuer.DataValueField = "ISS_ID";
                ddlRelatedIssuer.DataSource = issuers;
                ddlRelatedIssuer.DataBind();
            }
        }
        #endregion

        #region Protected Methods

        /// <summary>
        /// Opens the form page without an id, i.e. for a new record.
        /// </summary>
        protected void btnInsert_Click(object sender, EventArgs e)
        {
            Response.Redirect("CorrelationForm.aspx");
        }

        protected void btnList_Click(object sender, EventArgs e)
        {
            // Always restarts at page 1 with the filters currently selected in the dropdowns.
            LoadGrid(1);
        }

        /// <summary>
        /// Saves the record whose id is in hidCPRCID together with the current dropdown selections.
        /// </summary>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            DataFieldCollection lRecordValues = new DataFieldCollection();

            // An empty hidden field makes Int32.Parse throw a FormatException.
            int lCprcID = Int32.Parse(hidCPRCID.Value);

            lRecordValues.Add(TableDefinitions.CorrelationPriceTd._CPRC_ID, lCprcID);

            lRecordValues.Add(TableDefinitions.CorrelationPriceTd._ISS_ID, ddlIssuer.SelectedValue);

            // Both application values are split on '|' and index 1 is kept, so these dropdowns
            // must hold a bound item rather than the "-1" select item.
            lRecordValues.Add(TableDefinitions.CorrelationPriceTd._APP_ID, ddlApplication.SelectedValue.Split('|')[1]);

            lRecordValues.Add(TableDefinitions.CorrelationPriceTd._ISS_ID_RELATED, ddlRelatedIssuer.SelectedValue);

            lRecordValues.Add(TableDefinitions.CorrelationPriceTd._APP_ID_RELATED, ddlRelatedApplication.SelectedValue.Split('|')[1]);

            lRecordValues.Add(TableDefinitions.CorrelationPriceTd._CPRC_STATUS, ddlStatus.SelectedValue);
            
            // The timestamp comes from the web server clock, and the user is the truncated session
            // user name.
            lRecordValues.Add(TableDefinitions.CorrelationPriceTd._CPRC_REGDATE, DateTime.Now);
            lRecordValues.Add(TableDefinitions.CorrelationPriceTd._CPRC_REGUSER, SessionUser.TruncName);

            OperationResult lOperationResult = WebAdminExternalInterfaces.CorrelationPrice.Save(LocalInstance.ConnectionInfo, lRecordValues);

            // On failure, all error messages are concatenated with no separator into one alert,
            // and the user is sent back to the form page for the same id.
            if (!lOperationResult.IsValid)
            {
                string sMessages = string.Empty;

                string[] messages = lOperationResult.GetErrorMessages();
                if (messages != null && messages.Length > 0)
                {
                    for (int i = 0; i < messages.Length; i++)
                    {
                        sMessages += messages[i];
                    }
                }

                MasterPage.JavaScriptAlert(sMessages, Www.MasterPages.BaseMaster.JavaScriptAlertType.Error);
                EnterEditMode(lCprcID);
                return;
            }

            // On success, edit mode is left first and the form is reset afterwards, so LoadGrid
            // makes the final decision on whether the grid and pager are visible.
            MasterPage.JavaScriptAlert(GetLocalResourceObject("SaveSuccess").ToString(), Www.MasterPages.BaseMaster.JavaScriptAlertType.Success);
            LeaveEditMode();
            ResetForm();
        }

        protected void btnCancel_Click(object sender, EventArgs e)
        {
            LeaveEditMode();
            ResetForm();
        }

        /// <summary>
        /// Reads the status through reflection because the row data item is the anonymous type
        /// built in LoadGrid. Active rows get active icons, enabled buttons and a confirm prompt on
        /// deactivate; any other status gets inactive icons and disabled buttons.
        /// </summary>
        protected void ctList_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                var currentDataItem = e.Row.DataItem;
                PropertyInfo property = currentDataItem.GetType().GetProperty("CPRC_STATUS");
                string ctStatus = (string)property.GetValue(currentDataItem, null);

                ImageButton lEditImageButton = (ImageButton)e.Row.FindControl("imbEdit");
                ImageButton lDeleteImageButton = (ImageButton)e.Row.FindControl("imbDeactivate");

                if (ctStatus.Equals(Active))
                {
                    lEditImageButton.ImageUrl = GetLocalResourceObject("imbEdit_Active_Icon").ToString();
                    lDeleteImageButton.ImageUrl = GetLocalResourceObject("imbDeactivate_Active_Icon").ToString();
                    lEditImageButton.Enabled = true;
                    lDeleteImageButton.Enabled = true;
                    lDeleteImageButton.OnClientClick = "return confirm('"+ GetLocalResourceObject("DeleteMessageConfirm") + "');";
                }
                else
                {
                    lEditImageButton.ImageUrl = GetLocalResourceObject("imbEdit_Inactive_Icon").ToString();
                    lDeleteImageButton.ImageUrl = GetLocalResourceObject("imbDeactivate_Inactive_Icon").ToString();
                    lEditImageButton.Enabled = false;
                    lDeleteImageButton.Enabled = false;
                }
            }
        }

        /// <summary>
        /// The command argument must be a numeric record id; any command name that starts with
        /// neither "Edit" nor "Deactivate" is ignored after the parse.
        /// </summary>
        protected void ctList_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            int lCprcId = int.Parse((string)e.CommandArgument);

            if (e.CommandName.StartsWith("Edit"))
            {
                DataFieldCollection lFilterValues = new DataFieldCollection();

                lFilterValues.Add(TableDefinitions.CorrelationPriceTd._CPRC_ID, lCprcId);
                lFilterValues.Add(TableDefinitions.CorrelationPriceTd._CPRC_STATUS, RegStatus.Active.ToString());

                // Edit first asks for that id with active status, page 1 and size 1. It redirects
                // only if at least one row comes back; otherwise it shows the "NoLongerAvailable"
                // alert.
                OperationResult lOperationResult = WebAdminExternalInterfaces.CorrelationPrice.List(LocalInstance.ConnectionInfo, lFilterValues, 1, 1);

                if (lOperationResult.IsValid && (Data)lOperationResult.ReturnObject != null && ((Data)lOperationResult.ReturnObject).dataTable != null && ((Data)lOperationResult.ReturnObject).dataTable.Rows != null && ((Data)lOperationResult.ReturnObject).dataTable.Rows.Count > 0)
                {
                    EnterEditMode(lCprcId);
                    return;
                }
                else
                {
                    MasterPage.JavaScriptAlert(GetLocalResourceObject("NoLongerAvailable").ToString(), Www.MasterPages.BaseMaster.JavaScriptAlertType.Error);
                    LeaveEditMode();
                }
            }
            else if (e.CommandName.StartsWith("Deactivate"))
            {
                // Deactivate is recorded under the truncated session user name. A failure shows
                // the concatenated errors and leaves the page as it is. Success resets the form,
                // which reloads the combos and shows page 1 of active records.
                OperationResult lOperationResult = WebAdminExternalInterfaces.CorrelationPrice.Deactivate(LocalInstance.ConnectionInfo,
                    lCprcId,
                    SessionUser.TruncName);

                if (!lOperationResult.IsValid)
                {
                    string sMessages = string.Empty;

                    string[] messages = lOperationResult.GetErrorMessages();
                    if (messages != null && messages.Length > 0)
                    {
                        for (int i = 0; i < messages.Length; i++)
                        {
                            sMessages += messages[i];
                        }
                    }

                    MasterPage.JavaScriptAlert(sMessages, Www.MasterPages.BaseMaster.JavaScriptAlertType.Error);
                    return;
                }

                ResetForm();
            }
        }

        /// <summary>
        /// Clears the selection on every item, so no item is marked selected.
        /// </summary>
        private void RemoveDropValue(DropDownList pTarget)
        {
            for (int i = 0; i < pTarget.Items.Count; i++)
            {
                pTarget.Items[i].Selected = false;
            }
        }

        /// <summary>
        /// Selects every item whose value begins with pValue. For issuer id "7", application values
        /// "7|34|0" and "7|35|1" both match, and so does "70|1|0", so more than one item can end up
        /// marked.
        /// </summary>
        private void SetDropValue(DropDownList pTarget, string pValue)
        {
            for (int i = 0; i < pTarget.Items.Count; i++)
            {
                pTarget.Items[i].Selected = false;
                if (pTarget.Items[i].Value.StartsWith(pValue))
                {
                    pTarget.Items[i].Selected = true;
                }
            }
        }

        /// <summary>
        /// Response.Redirect with only a URL ends the current response, so nothing after the call
        /// in the caller runs; the form page receives the id as CPRC_ID in the query string.
        /// </summary>
        private void EnterEditMode(int lCorrelationPriceId)
        {
            string lUrl = MasterPage.BaseURL + "Seltefen/WebAdmin/Correlation/CorrelationForm.aspx?CPRC_ID=" + lCorrelationPriceId;
            Response.Redirect(lUrl);
        }

        /// <summary>
        /// Re-enables the four dropdowns, shows the grid, pager and the insert, list and clear
        /// buttons, and clears the edited id; the grid is shown even when it has no rows, which is
        /// why callers reload it afterwards.
        /// </summary>
        private void LeaveEditMode()
        {
            ddlIssuer.Enabled = true;
            ddlRelatedIssuer.Enabled = true;
            ddlApplication.Enabled = true;
            ddlRelatedApplication.Enabled = true;
            ctList.Visible = true;
            Wuc_Paginacao1.Visible = true;

            hidCPRCID.Value = string.Empty;

            btnInsert.Visible = true;
            btnList.Visible = true;
            btnClear.Visible = true;
        }

        /// <summary>
        /// Rebuilds the combos (select items, Active status) and then reloads page 1 with the
        /// default active-only filter, also clearing hidCPRCID.
        /// </summary>
        protected void btnClear_Click(object sender, EventArgs e)
        {
            LoadCombos();
            LoadGrid();
        }

        #endregion

        #region IPaging Members

        /// <summary>
        /// Callback from the paging control: the paging argument is not used, the page number is
        /// read from the control's atualpage, and the current dropdown filters are applied again.
        /// </summary>
        public void PopulateSource(Data.Paging paging)
        {
            LoadGrid(Wuc_Paginacao1.atualpage);
        }

        #endregion
    }
}
