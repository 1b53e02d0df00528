/*
 * Lists quote limit use records in a paged grid, filtered by application, starting month, quote
 * type and status. On the first request the page fills the filter drop-downs and binds page one
 * with no filters. After that, search, clear and the paging control each rebuild a filter
 * collection from the current selections and ask QuoteLimitUse.List for one page. Each drop-down
 * has a "0" or empty all-option that leaves its field out of the filter. The application list is
 * cached in session state, and exceptions caught by the handlers are shown through the master
 * page's JavaScript alert.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;
using BaseMaster = CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class QuoteLimitUseList : BaseSeltefenPage, IRequiresSessionState, IPaging
    {
        #region constants
        private const int IdAppTodos = 65535;
        #endregion constants
        
        #region atributes properties
        #endregion atributes properties
        
        #region methoods

        /// <summary>
        /// All page setup goes through Interface_LoadPage, which runs on every request, postbacks
        /// included.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }
        protected void btnInsert_Click(object sender, EventArgs e)
        {
            try
            {
                // Opens the form with no query string, unlike the row edit command, which appends
                // the record ID.
                this.Response.Redirect(((BaseMaster)this.MasterPage).BaseURL + "Seltefen/Admin/Sys/QuoteLimitUseForm.aspx");
            }
            catch (Exception ex)
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message);
            }
        }
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            try
            {
                // A new search always restarts at page 1, so changed filters never ask for a page
                // past the end of the new result.
                Interface_LoadGrid(1);
            }
            catch (Exception ex)
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message);
            }

        }
        protected void btnClear_Click(object sender, EventArgs e)
        {
            try
            {
                // Empty string and "0" are the all-options added by the combo loaders, so these
                // assignments fail if the combos were not loaded first.
                this.ddlStatus.SelectedValue = string.Empty;
                this.ddlApplication.SelectedValue = "0";
                this.ddlQuoteType.SelectedValue = "0";
                this.ddlMonths.SelectedValue = "0";
                // Rebinds page 1 with every filter cleared, the same data shown on the first
                // request.
                Interface_LoadGrid();
            }
            catch (Exception ex)
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message);
            }

        }
        protected void grdList_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            try
            {
                if (e.CommandName == "EditStatus")
                {
                    int intIndex = Convert.ToInt32(e.CommandArgument);
                    // CommandArgument is the row index within the page now shown in the grid, and
                    // the record ID is read from the text of that row's first cell.
                    string strID = grdList.Rows[intIndex].Cells[0].Text;
                    // Example: a first cell of 42 gives ...QuoteLimitUseForm.aspx?AAURM_ID=42
                    // under the master page's base URL.
                    string strURL = ((BaseMaster)this.MasterPage).BaseURL + "Seltefen/Admin/Sys/QuoteLimitUseForm.aspx?AAURM_ID=" + strID;
                    this.Response.Redirect(strURL);
                }

            }
            catch (Exception ex)
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message);
            }
        }
        protected void grdList_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            try
            {
                // Header, footer and pager rows are skipped; only data rows carry a DataRowView.
                if (e.Row.RowType == DataControlRowType.DataRow && e.Row.DataItem != null)
                {
                    DataRowView dataRowView = (DataRowView)e.Row.DataItem;
                }

            }
            catch (Exception ex)
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message);
            }
        }
        /// <summary>
        /// Atualizar grid quando for usar o componente paginação
        /// </summary>
        public void PopulateSource(CYREVIA.Framework.DataBase.Data.Paging paging)
        {
            // The page number comes from the paging control's atualpage, while the current filter
            // selections are read again from the drop-downs.
            this.Interface_LoadGrid(this.Wuc_Paginacao1.atualpage);
        }
        /// <summary>
        /// Carrega dependências de componentes da página
        /// </summary>
        private void Interface_LoadPage()
        {
            try
            {
                // These flags are set on every request, ahead of LoadHeader.
                this.HasGrid = true;
                this.HasCalendar = true;
                this.HasMaskedInput = true;

                base.LoadHeader();

                // Combos and grid are built only on the first request. On postbacks the combos are
                // not rebuilt, so the user's selections reach the click handlers.
                if (!this.Page.IsPostBack)
                {
                    // All loads share one try block: if the application query throws, the month
                    // and quote type combos and the grid are not loaded.
                    this.LoadComboType();
                    this.LoadComboStatus();
                    this.LoadComboApplication();
                    this.LoadComboMonths();
                    this.LoadComboQuoteLimits();
                    this.Interface_LoadGrid();
                }
            }
            catch (Exception ex)
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message);
            }
        }
        /// <summary>
        /// Carrega dados na grid
        /// </summary>
        private void Interface_LoadGrid()
        {
            // Default entry point that always shows the first page.
            this.Interface_LoadGrid(1);
        }
        private void Interface_LoadGrid(int pPage)
        {
            OperationResult result = new OperationResult();

            DataFieldCollection dataHash = new DataFieldCollection();

            try
            {

                // Each filter is added only when its drop-down is off the "0" all-option. Example:
                // application 5, month "0", type "2", status "A" gives a collection holding
                // APP_ID=5, UQT_CODE=2 and AAURM_STATUS=A.
                if (ddlApplication.SelectedValue != "0")
                    dataHash.Add(TableDefinitions.QuoteLimitUseTd._APP_ID, ddlApplication.SelectedValue);

                if (ddlMonths.SelectedValue != "0")
                    dataHash.Add(TableDefinitions.QuoteLimitUseTd._AAURM_MMSTART, ddlMonths.SelectedValue);

                if (ddlQuoteType.SelectedValue != "0")
                    dataHash.Add(TableDefinitions.QuoteLimitUseTd._UQT_CODE, ddlQuoteType.SelectedValue);

                // Status treats both the empty all-option and "0" as no filter.
                if (!(string.IsNullOrEmpty(ddlStatus.SelectedValue) || ddlStatus.SelectedValue == "0"))
                { 
                    dataHash.Add(TableDefinitions.QuoteLimitUseTd._AAURM_STATUS, ddlStatus.SelectedValue);
                }

                

                // Sends the filters, the requested page and the page size from settings to the
                // query. Convert.ToInt32 throws on a non-numeric PageSize, and the catch below
                // reports it.
                result = QuoteLimitUse.List(LocalInstance.ConnectionInfo,
                                                            dataHash,
                                                            pPage,
                                                            Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));
                if (result.IsValid)
                {
                    // On success, ReturnObject holds both the page's rows (dataTable) and the
                    // paging state that the pager control is refreshed from.
                    var data = (CYREVIA.Framework.DataBase.Data)result.ReturnObject;
                    this.grdList.DataSource = data.dataTable;
                    this.grdList.DataBind();
                    this.Wuc_Paginacao1.Paging(data.paging);
                }
                else
                {

                    ((BaseMaster)this.MasterPage).JavaScriptAlert(result.GetErrorMessages());

                }
                // Pager visibility follows the grid's row count after binding, so an empty result
                // hides it.
                this.Wuc_Paginacao1.Visible = (this.grdList.Rows.Count > 0);

            }
            catch (Exception ex)
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message);
            }
        }
        #region var session
        /// <summary>
        /// Session para armazenar a lista de aplicações
        /// </summary>
        public List<KeyValuePair<int, string>> AplicacoesSessions
        {
            // The list is stored under the session key "Aplicacoes", so it is shared by every page
            // in the same session that uses that key.
            get { return (Session["Aplicacoes"] == null ? null : (List<KeyValuePair<int, string>>)Session["Aplicacoes"]); }
            set { Session["Aplicacoes"] = value; }
        }
        #endregion var session

        /// <summary>
        /// Bind de lista de aplicações
        /// </summary>
        private void BindDdlAplications()
        {
            // carrega da base ou session
            if (AplicacoesSessions == null || AplicacoesSessions.Count < 1)
            {
                // Queried only when the session holds no list or an empty one; otherwise the
                // cached list is reused without hitting the database.
                AplicacoesSessions = new List<KeyValuePair<int, string>>();
                var opResult = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.Applications.ListApplications(LocalInstance.ConnectionInfo,
                                                                                                                Convert.ToInt32(CYREVIA.Mercury.Library.Class.Settings.ReturnSPValue("VTISS_ID", "VTWEB")));

                // gera lista de aplicações
                foreach (var dr in ((DataTable)opResult.ReturnObject).AsEnumerable().ToList())
                {
                    // Each row becomes an (APP_ID, APP_DESC) pair. int.Parse throws on a
                    // non-numeric APP_ID, and the exception reaches Interface_LoadPage's catch.
                    AplicacoesSessions.Add(new KeyValuePair<int, string>(int.Parse(dr["APP_ID"].ToString()), dr["APP_DESC"].ToString()));
                }
            }
        }
        /// <summary>
        /// BD do combo dropdownlist de aplicacoes
        /// </summary>
        private void LoadComboApplication()
        {
            BindDdlAplications();
            // Key and Value are the KeyValuePair property names, so the option value is the
            // application ID and the text is its description.
            ddlApplication.DataSource = AplicacoesSessions;
            ddlApplication.DataValueField = "Key";
            ddlApplication.DataTextField = "Value";
            ddlApplication.DataBind();
            // The "0" placeholder is inserted after DataBind; binding first would clear it.
            // Interface_LoadGrid reads "0" as no application filter.
            ddlApplication.Items.Insert(0, new System.Web.UI.WebControls.ListItem() { Text = "-- Selecione --", Value = "0" });

        }
        /// <summary>
        /// BD do combo dropdownlist de months
        /// </summary>
        private void LoadComboMonths()
        {
            try
            {

                /// Limpa os dados da coleção
                ddlMonths.Items.Clear();
                /// Carrega a coleção
                ddlMonths.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("SelectItemDropDownListMonthAll").ToString(), "0"));
                // Values 1 to 12 follow the order of the month resources and are sent unchanged as
                // the AAURM_MMSTART filter.
                ddlMonths.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("SelectItemDropDownListMonthJan").ToString(), "1"));
                ddlMonths.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("SelectItemDropDownListMonthFeb").ToString(), "2"));
                ddlMonths.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("SelectItemDropDownListMonthMar").ToString(), "3"));
                ddlMonths.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("SelectItemDropDownListMonthApr").ToString(), "4"));
                ddlMonths.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("SelectItemDropDownListMonthMay").ToString(), "5"));
                ddlMonths.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("SelectItemDropDownListMonthJun").ToString(), "6"));
                ddlMonths.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("SelectItemDropDownListMonthJul").ToString(), "7"));
                ddlMonths.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("SelectItemDropDownListMonthAug").ToString(), "8"));
                ddlMonths.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("SelectItemDropDownListMonthSep").ToString(), "9"));
                ddlMonths.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("SelectItemDropDownListMonthOct").ToString(), "10"));
                ddlMonths.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("SelectItemDropDownListMonthNov").ToString(), "11"));
                ddlMonths.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("SelectItemDropDownListMonthDec").ToString(), "12"));
            }
            catch (Exception ex)
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message);
            }
        }
        /// <summary>
        /// BD do combo dropdownlist de QuoteLimits
        /// </summary>
        private void LoadComboQuoteLimits()
        {
            try
            {

                /// Limpa os dados da coleção
                ddlQuoteType.Items.Clear();
                /// Carrega a coleção
                ddlQuoteType.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("SelectItemDropDownListQuoteTypeAll").ToString(), "0"));
                // The option values are sent unchanged as the UQT_CODE filter; only "0" means all.
                ddlQuoteType.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("SelectItemDropDownListQuoteTypeNoCota").ToString(), "2"));
                ddlQuoteType.Items.Add(new System.Web.UI.WebControls.ListItem(GetLocalResourceObject("SelectItemDropDownListQuoteTypeHalfQuote").ToString(), "1"));
            }
            catch (Exception ex)
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message);
            }
        }
        /// <summary>
        /// BD do combo dropdownlist de status
        /// </summary>
        private void LoadComboStatus()
        {
            try
            {

                /// Limpa os dados da coleção
                ddlStatus.Items.Clear();
                /// Carrega a coleção
                ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(),string.Empty));
                // "A" and "I" are passed as-is to the AAURM_STATUS filter; the first item's empty
                // value means any status.
                ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownListActive").ToString(),"A"));
                ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownListInactive").ToString(),"I"));
            }
            catch (Exception ex)
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message);
            }
        }
        private void LoadComboType()
        {
            
        }
        #endregion methoods  
    }
}
