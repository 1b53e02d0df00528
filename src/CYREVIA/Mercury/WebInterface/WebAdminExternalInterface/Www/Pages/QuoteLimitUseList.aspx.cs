/*
 * Shows quote limit use records in a paged grid, filtered by four drop-downs: application, start
 * month, quote type and status. On the first request Interface_LoadPage fills the drop-downs and
 * loads page 1. Search and Clear reload from page 1, and the paging control calls back through
 * PopulateSource with its current page. Interface_LoadGrid adds a filter only for drop-downs not
 * set to their "all" value, fetches one page, binds the grid and passes the paging data to the
 * control. The application list is cached in session under "Aplicacoes", and errors caught in
 * handlers are shown as JavaScript alerts.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    /// <summary>
    /// Implementing IPaging lets the paging user control call back into PopulateSource when the
    /// user changes page.
    /// </summary>
    public class QuoteLimitUseList : BaseSeltefenPage, System.Web.SessionState.IRequiresSessionState, CYREVIA.Framework.DataBase.IPaging
    {
        #region Private Constants
        private const int IdAppTodos = 65535;
        #endregion 

        #region Controls
        protected HtmlInputHidden hidSF_ID;
        protected Literal litApplication;
        protected DropDownList ddlApplication;
        protected Literal litStatus;
        protected DropDownList ddlStatus;
        protected Literal litMonth;
        protected DropDownList ddlMonths;
        protected Literal litQuoteType;
        protected DropDownList ddlQuoteType;
        protected Button btnSearch;
        protected Button btnClear;
        protected Button btnInsert;
        protected GridView grdList;
        /// <summary>
        /// Interface_LoadGrid gives this control the paging data and sets its visibility.
        /// PopulateSource reads atualpage from it.
        /// </summary>
        protected UserControls.uc_Paging Wuc_Paginacao1;
        protected HtmlGenericControl fdsFilterArea;
        #endregion

        #region Protected Properties
        protected DefaultProfile Profile
        {
            get { return (DefaultProfile)Context.Profile; }
        }
        protected System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return Context.ApplicationInstance;
            }
        }
        #endregion 

        #region Events

        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on every request, postbacks included. LoadPage only refills drop-downs and the
            // grid on the first request, so on postbacks the handlers read the selections posted
            // by the user.
            this.Interface_LoadPage();
        }

        protected void btnInsert_Click(object sender, EventArgs e)
        {
            try
            {
                var url = this.MasterPage.BaseURL + "Seltefen/Admin/Sys/QuoteLimitUseForm.aspx";
                this.Response.Redirect(url);
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, 0);
            }
        }
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            try
            {
                this.Interface_LoadGrid(1);
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, 0);
            }
        }
        protected void btnClear_Click(object sender, EventArgs e)
        {
            try
            {
                // Status resets to an empty string because its first item has an empty value. The
                // other three reset to "0", their "all" item. Interface_LoadGrid treats both as no
                // filter.
                this.ddlStatus.SelectedValue = string.Empty;
                this.ddlApplication.SelectedValue = "0";
                this.ddlQuoteType.SelectedValue = "0";
                this.ddlMonths.SelectedValue = "0";
                
                // Reloads page 1 with every filter cleared, which matches the grid's state on
                // first load.
                this.Interface_LoadGrid();
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, 0);
            }
        }
        protected void grdList_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            try
            {
                // CommandArgument is the row index within the currently shown grid page. The
                // record id is the rendered text of the first cell, so the first grid column must
                // hold AAURM_ID.
                if (e.CommandName == "EditStatus")
                {
                    //Edit
                    var index = Convert.ToInt32(e.CommandArgument);
                    var Id = grdList.Rows[index].Cells[0].Text;
                    var url = this.MasterPage.BaseURL + "Seltefen/Admin/Sys/QuoteLimitUseForm.aspx?AAURM_ID=" + Id;
                    this.Response.Redirect(url);
                }
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, 0);
            }
        }
        protected void grdList_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            try
            {
                // Header, footer and pager rows are skipped. The cast works because
                // Interface_LoadGrid binds the grid to a DataTable, whose rows arrive as
                // DataRowView.
                if (e.Row.RowType == DataControlRowType.DataRow && e.Row.DataItem != null)
                {
                    DataRowView dataRow = (DataRowView)e.Row.DataItem;
                }
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, 0);
            }
        }

        #endregion

        #region IPaging Members

        public void PopulateSource(CYREVIA.Framework.DataBase.Data.Paging paging)
        {
            // The paging argument is not read. The page number comes from the control's atualpage,
            // and the filters are read again from the current drop-down selections.
            Interface_LoadGrid(this.Wuc_Paginacao1.atualpage);
        }

        #endregion

        #region Help Functions
        private void Interface_LoadPage()
        {
            try
            {
                // SETANDO INFORMAÇÕES 
                this.HasGrid = true;
                this.HasCalendar = true;
                this.HasMaskedInput = true;
                

                // The header is loaded on every request, before the first-request branch.
                this.LoadHeader();

                if (!this.Page.IsPostBack)
                {
                    // The drop-downs must be filled before Interface_LoadGrid, which reads their
                    // SelectedValue. Freshly filled lists select their first item, which is "0" or
                    // empty, so the first grid load applies no filter.
                    LoadComboType();
                    LoadComboStatus();
                    LoadComboApplication();
                    LoadComboMonths();
                    LoadComboQuoteLimits();
                    this.Interface_LoadGrid();                   
                }
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, 0);
            }
        }
        private void Interface_LoadGrid()
        {
            this.Interface_LoadGrid(1);
        }
        /// <summary>
        /// Each drop-down adds at most one field to the filter. For example, application 7, month
        /// "3" and both other lists on "all" give a filter of APP_ID=7 and AAURM_MMSTART=3. The
        /// page size setting goes through Convert.ToInt32, so a non-numeric value throws, and the
        /// catch below turns that into an alert.
        /// </summary>
        private void Interface_LoadGrid(int pPage)
        {
            CYREVIA.Mercury.DataObjects.OperationResult result = new CYREVIA.Mercury.DataObjects.OperationResult();
            CYREVIA.Mercury.DataObjects.DataFieldCollection filter = new CYREVIA.Mercury.DataObjects.DataFieldCollection();

            try
            {
                if (ddlApplication.SelectedValue != "0")
                {
                    filter.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.QuoteLimitUseTd._APP_ID, this.ddlApplication.SelectedValue);
                }

                if (ddlMonths.SelectedValue != "0")
                {
                    filter.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.QuoteLimitUseTd._AAURM_MMSTART, this.ddlMonths.SelectedValue);
                }

                if (ddlQuoteType.SelectedValue != "0")
                {
                    filter.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.QuoteLimitUseTd._UQT_CODE, this.ddlQuoteType.SelectedValue);
                }

                // Status is checked for both an empty value and "0". Its "all" item uses an empty
                // string, unlike the other lists.
                if (!string.IsNullOrEmpty(ddlStatus.SelectedValue) && ddlStatus.SelectedValue != "0")
                {
                    filter.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.QuoteLimitUseTd._AAURM_STATUS, this.ddlStatus.SelectedValue);
                }

                result = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.QuoteLimitUse.List(
                                CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.LocalInstance.ConnectionInfo, 
                                filter, 
                                pPage, 
                                Convert.ToInt32(CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.LocalInstance.ValidatedSettings.PageSize));

                if (result.IsValid)
                {
                    CYREVIA.Framework.DataBase.Data data = (CYREVIA.Framework.DataBase.Data)result.ReturnObject;
                    this.grdList.DataSource = data.dataTable;
                    this.grdList.DataBind();

                    // The pager gets new paging data only when the query succeeds. On failure the
                    // error messages are alerted and the grid keeps whatever it was last bound to.
                    this.Wuc_Paginacao1.Paging(data.paging);
                }
                else
                {
                    this.MasterPage.JavaScriptAlert(result.GetErrorMessages(), 0);
                }

                // Visibility follows the grid's row count regardless of the query result, so a
                // page with no rows hides the pager.
                this.Wuc_Paginacao1.Visible = (grdList.Rows.Count > 0);
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, 0);
            }
        }


        /// <summary>
        /// Stores the application list in the user's session under "Aplicacoes" and returns null
        /// when nothing is stored there.
        /// </summary>
        public List<KeyValuePair<int, string>> AplicacoesSessions
        {
            get
            {
                if (Session["Aplicacoes"] != null)
                    return (List<KeyValuePair<int, string>>)Session["Aplicacoes"];
                else
                    return null;
            }
            set
            {
                Session["Aplicacoes"] = value;
            }
        }

        private void BindDdlAplications()
        {
            // The list is fetched again when it is missing or empty. An application query that
            // returns no rows is therefore repeated on each first load.
            if (AplicacoesSessions == null || AplicacoesSessions.Count < 1)
            {
                // The new list is stored in session first. Each Add below goes through the getter,
                // which reads back this same session entry.
                AplicacoesSessions = new List<KeyValuePair<int, string>>();

                CYREVIA.Mercury.DataObjects.OperationResult result = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.Applications.ListApplications(
                   CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.LocalInstance.ConnectionInfo, Convert.ToInt32(CYREVIA.Mercury.Library.Class.Settings.ReturnSPValue("VTISS_ID", "VTWEB")));

                // Each row becomes a pair of APP_ID, parsed with Int32.Parse so a non-numeric id
                // throws, and APP_DESC.
                foreach (DataRow dr in ((DataTable)result.ReturnObject).AsEnumerable().ToList())
                {
                    AplicacoesSessions.Add(new KeyValuePair<int, string>(Int32.Parse(dr["APP_ID"].ToString()), dr["APP_DESC"].ToString()));
                }
            }
        }

        private void LoadComboApplication()
        {
            BindDdlAplications();

            // Key and Value are the property names of KeyValuePair, so the drop-down value is the
            // APP_ID and the text is the description.
            this.ddlApplication.DataSource = AplicacoesSessions;
            this.ddlApplication.DataValueField = "Key";
            this.ddlApplication.DataTextField = "Value";
            this.ddlApplication.DataBind();

            // The placeholder is inserted after DataBind so it stays first. Its value "0" is what
            // Interface_LoadGrid treats as "no application filter".
            this.ddlApplication.Items.Insert(0, new ListItem { Text = "-- Selecione --", Value = "0" });
        }
        private void LoadComboMonths()
        {
            try
            {
                ddlMonths.Items.Clear();

                // Value "0" means all months. Values "1" to "12" are sent as the AAURM_MMSTART
                // filter.
                ddlMonths.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownListMonthAll").ToString(), "0"));
                ddlMonths.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownListMonthJan").ToString(), "1"));
                ddlMonths.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownListMonthFeb").ToString(), "2"));
                ddlMonths.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownListMonthMar").ToString(), "3"));
                ddlMonths.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownListMonthApr").ToString(), "4"));
                ddlMonths.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownListMonthMay").ToString(), "5"));
                ddlMonths.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownListMonthJun").ToString(), "6"));
                ddlMonths.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownListMonthJul").ToString(), "7"));
                ddlMonths.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownListMonthAug").ToString(), "8"));
                ddlMonths.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownListMonthSep").ToString(), "9"));
                ddlMonths.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownListMonthOct").ToString(), "10"));
                ddlMonths.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownListMonthNov").ToString(), "11"));
                ddlMonths.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownListMonthDec").ToString(), "12"));
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, 0);
            }

        }
        private void LoadComboQuoteLimits()
        {
            try
            {
                this.ddlQuoteType.Items.Clear();

                // The item order does not follow the value order. Value "0" means all types, and
                // the other values are sent as the UQT_CODE filter.
                ddlQuoteType.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownListQuoteTypeAll").ToString(), "0"));
                ddlQuoteType.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownListQuoteTypeNoCota").ToString(), "2"));
                ddlQuoteType.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownListQuoteTypeHalfQuote").ToString(), "1"));

            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, 0);
            }

        }

        private void LoadComboStatus()
        {
            try
            {
                this.ddlStatus.Items.Clear();

                // The first status item has an empty value, which Interface_LoadGrid treats as no
                // filter. "A" and "I" are sent as AAURM_STATUS.
                ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), string.Empty));
                ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownListActive").ToString(), "A"));
                ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownListInactive").ToString(), "I"));
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, 0);
            }
        }

        private void LoadComboType()
        {

        }


        #endregion
    }
}
