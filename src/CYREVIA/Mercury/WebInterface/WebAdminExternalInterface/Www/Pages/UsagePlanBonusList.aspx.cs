/*
 * Shows usage plan bonus records in a paged grid that can be filtered by id, validity range,
 * status and usage plan. On the first request, Interface_LoadPage fills both dropdowns and loads
 * the grid. After that, the filter button, a delete, and the paging control (through
 * PopulateSource) all reload the grid through Interface_LoadUsagePlanBonusList, which reads the
 * filter controls again each time. Insert and edit redirect to a separate form page, and edit
 * passes the record id in the query string. Failures from data calls or page setup are shown as
 * JavaScript alerts through the master page.
 */
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;
using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls;
using System.Data;
using System.Web.SessionState;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    /// <summary>
    /// As the IPaging member, PopulateSource is how the paging control asks this page to reload the
    /// grid for the page it currently shows.
    /// </summary>
    public class UsagePlanBonusList : BaseSeltefenPage, IRequiresSessionState, IPaging
    {
        #region Controles

        protected Button btnInsertBonus;
        protected Literal litId;
        protected TextBox txtId;
        protected Literal litValidity;
        protected TextBox txtValidityStart;
        protected Literal litUntil;
        protected TextBox txtValidityEnd;
        protected Literal litStatus;
        protected DropDownList ddlStatus;
        protected Literal litUsagePlan;
        protected DropDownList ddlUsagePlan;
        protected Button btnFilter;
        protected GridView grdUsagePlanBonus;
        protected uc_Paging Wuc_Paginacao1;
        protected HtmlGenericControl fdsFilterArea;

        #endregion

        #region Propriedades

        protected System.Web.Profile.DefaultProfile Profile
        {
            get { return (System.Web.Profile.DefaultProfile)this.Context.Profile; }
        }

        protected System.Web.HttpApplication ApplicationInstance
        {
            get { return this.Context.ApplicationInstance; }
        }

        #endregion

        #region Métodos Privados

        /// <summary>
        /// The "-1" item stands for no status filter; Interface_LoadUsagePlanBonusList skips the
        /// status parameter when it is selected.
        /// </summary>
        private void LoadComboStatus()
        {
            ddlStatus.Items.Clear();

            ddlStatus.Items.Add(new ListItem("Todos", "-1"));
            ddlStatus.Items.Add(new ListItem("Ativo", "A"));
            ddlStatus.Items.Add(new ListItem("Inativo", "I"));
        }

        /// <summary>
        /// Only usage plans with status "A" are listed. AppendDataBoundItems keeps the "-1"
        /// placeholder added before DataBind at the top of the list; without it, binding would
        /// replace that item.
        /// </summary>
        private void LoadComboUsagePlan()
        {
            var listParametersUsagePlan = new DataFieldCollection();

            ddlUsagePlan.Items.Clear();
            ddlUsagePlan.AppendDataBoundItems = true;
            ddlUsagePlan.DataValueField = "UP_ID";
            ddlUsagePlan.DataTextField = "UP_DESC";
            ddlUsagePlan.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));

            listParametersUsagePlan.Add(TableDefinitions.UsagePlanTd._UP_STATUS, "A");

            // ReturnObject is cast straight to a DataTable, which must contain the UP_ID and
            // UP_DESC columns named above.
            ddlUsagePlan.DataSource = (DataTable)UsagePlan.List(LocalInstance.ConnectionInfo, listParametersUsagePlan).ReturnObject;
            ddlUsagePlan.DataBind();
        }	

        /// <summary>
        /// Reloads whichever page the paging control currently shows.
        /// </summary>
        private void Interface_LoadUsagePlanBonusList()
        {
            Interface_LoadUsagePlanBonusList(this.Wuc_Paginacao1.atualpage);
        }

        /// <summary>
        /// A parameter is added only for a filter the user filled in or selected, so empty fields
        /// do not narrow the query.
        /// </summary>
        private void Interface_LoadUsagePlanBonusList(int pPage)
        {
            var operationResult = new OperationResult();
            var listaParametros = new DataFieldCollection();

            if (!string.IsNullOrEmpty(this.txtId.Text.Trim()))
            {
                listaParametros.Add(TableDefinitions.UsagePlanBonusMtTd._UPBMT_ID, this.txtId.Text);
            }

            // The validity range is added only when both dates are given. For example, a start
            // date with an empty end date adds no date filter at all.
            if (!string.IsNullOrEmpty(this.txtValidityStart.Text.Trim()) && !string.IsNullOrEmpty(this.txtValidityEnd.Text.Trim()))
            {
               listaParametros.Add(TableDefinitions.UsagePlanBonusMtTd._UPBMT_VALIDITYSTART, this.txtValidityStart.Text);
               listaParametros.Add(TableDefinitions.UsagePlanBonusMtTd._UPBMT_VALIDITYEND, this.txtValidityEnd.Text);
            }
            
            if (this.ddlStatus.SelectedValue != "-1")
            {
                listaParametros.Add(TableDefinitions.UsagePlanBonusMtTd._UPBMT_STATUS, this.ddlStatus.SelectedValue);
            }

            if (this.ddlUsagePlan.SelectedValue != "-1")
            {
                listaParametros.Add(TableDefinitions.UsagePlanBonusMtTd._UP_ID, this.ddlUsagePlan.SelectedValue);
            }
            
            // The page size setting is converted to int, so it must hold a numeric string.
            operationResult = UsagePlanBonusMt.List(LocalInstance.ConnectionInfo, listaParametros, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));

            if (operationResult.IsValid)
            {
                var result = (Data)operationResult.ReturnObject;

                this.grdUsagePlanBonus.DataSource = result.dataTable;
                this.grdUsagePlanBonus.DataBind();

                // The paging control is shown only when the current page returned rows. With zero
                // rows it is hidden and not updated.
                if (result.dataTable.Rows.Count > 0)
                {
                    this.Wuc_Paginacao1.Visible = true;
                    Wuc_Paginacao1.Paging(result.paging);
                }
                else
                {
                    this.Wuc_Paginacao1.Visible = false;
                }   
            }
            else
            {
                // Alerts use 0 here for errors, and 1 for the success message after a delete.
                this.MasterPage.JavaScriptAlert(operationResult.GetErrorMessages(), 0);
            }
        }

        /// <summary>
        /// The grid, calendar and masked input flags are set before LoadHeader is called. Scripts
        /// and the PageIni body onload are added on every request, including postbacks.
        /// </summary>
        private void Interface_LoadPage()
        {
            try
            {
                MasterPage.AddJavaScript("Pages/UsagePlanBonus/UsagePlanBonusList.js");

                base.HasGrid = true;
                base.HasCalendar = true;
                base.HasMaskedInput = true;

                base.LoadHeader();

                MasterPage.AddJavaScriptBodyOnLoad("PageIni();");

                // The dropdowns and list are built only on the first request. On postbacks the
                // user's filter selections are kept, and only the event handlers reload the grid.
                if (!this.Page.IsPostBack)
                {
                    this.LoadComboStatus();
                    this.LoadComboUsagePlan();
                    this.Interface_LoadUsagePlanBonusList();
                }
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, 0);
            }
        }

        private void Interface_InsertBonus()
        {
            var page = string.Empty;

            try
            {
                // The form is opened with no RowEditId, unlike the edit path in
                // grdUsagePlanBonus_RowCommand.
                page = string.Concat(MasterPage.BaseURL, "Seltefen/CityBus/UsagePlanBonus/UsagePlanBonusMtForm.aspx");

                base.Response.Redirect(page);
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, 0);
            }
        }

        #endregion
        #region Eventos

        /// <summary>
        /// The two commands read CommandArgument differently. "Edit" treats it as a row index into
        /// the grid's current rows, while "DeleteRow" treats it as the record id.
        /// </summary>
        protected void grdUsagePlanBonus_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "Edit")
            {
                var page = string.Empty;

                var index = Convert.ToInt32(e.CommandArgument);
                var row = this.grdUsagePlanBonus.Rows[index];
                // The record id for edit comes from the row's hidRowId hidden field and is passed
                // as RowEditId.
                var hfId = (HiddenField)row.FindControl("hidRowId");
              
                page = String.Concat(this.MasterPage.BaseURL, "Seltefen/CityBus/UsagePlanBonus/UsagePlanBonusMtForm.aspx?" + "RowEditId=" + hfId.Value);

                Response.Redirect(page);
            }
            else if (e.CommandName == "DeleteRow")
            {
                decimal id;
                var operationResult = new OperationResult();

                // When the argument does not parse as a decimal, no delete is attempted. The
                // REGISTER_NON_EXISTS exception set below sends control to the error alert.
                if (decimal.TryParse(e.CommandArgument.ToString(), out id))
                {
                    var parameters = new DataFieldCollection();

                    parameters.Add(TableDefinitions.UsagePlanBonusMtTd._UPBMT_ID, id);                       
                    // The delete also sends the current time and the session user's TruncName as
                    // registration data.
                    parameters.Add(TableDefinitions.UsagePlanBonusMtTd._UPBMT_REGDATE, DateTime.Now);
                    parameters.Add(TableDefinitions.UsagePlanBonusMtTd._UPBMT_REGUSER, SessionUser.TruncName);

                    operationResult = UsagePlanBonusMt.Delete(LocalInstance.ConnectionInfo, parameters);
                }
                else
                {
                    operationResult.OperationException = new SerializableException(new Exception("REGISTER_NON_EXISTS"));
                }

                if (operationResult.IsValid)
                {
                    // The grid is reloaded before the success alert, so it no longer shows the
                    // deleted row.
                    Interface_LoadUsagePlanBonusList();

                    this.MasterPage.JavaScriptAlert(operationResult.GetOperationMessages(), 1);
                }
                else
                {
                    this.MasterPage.JavaScriptAlert(operationResult.GetErrorMessages(), 0);
                }
            }

        }

        protected void grdUsagePlanBonus_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                var regRow = (DataRowView)e.Row.DataItem;

                // Cells 4 and 5 hold dates as text and are rewritten in the DateOutPut format.
                // Text that isn't a valid date makes Convert.ToDateTime throw.
                e.Row.Cells[4].Text = Convert.ToDateTime(e.Row.Cells[4].Text).ToString(LocalInstance.ValidatedSettings.DateOutPut);
                e.Row.Cells[5].Text = Convert.ToDateTime(e.Row.Cells[5].Text).ToString(LocalInstance.ValidatedSettings.DateOutPut);

                var btnDelete = (ImageButton)e.Row.FindControl("imbDelete");
                // The delete button posts back only when the user accepts the confirm dialog,
                // whose text comes from the DeleteMessageConfirm local resource.
                btnDelete.OnClientClick = "return confirm('" + GetLocalResourceObject("DeleteMessageConfirm") + "');";
            }
        }
        #endregion

        /// <summary>
        /// Runs on every request; Interface_LoadPage decides what to do on first load versus
        /// postback.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }

        #region Eventos

        protected void btnFilter_Click(object sender, EventArgs e)
        {
            // The filter keeps the paging control's current page rather than returning to page
            // one.
            Interface_LoadUsagePlanBonusList();
        }

        protected void btnBack_Click(object sender, EventArgs e)
        {
            // Navigation back is handled by the base page's GoBackPage.
            base.GoBackPage();
        }

        #endregion

        #region IPaging Members
		
		public void btnInsertBonus_Click(object sender, EventArgs e)
        {
            // Redirects to the form page for a new bonus record.
            Interface_InsertBonus();
        }

        public void PopulateSource(Data.Paging paging)
        {
            // The page to load is read from Wuc_Paginacao1.atualpage, not from the paging
            // argument.
            Interface_LoadUsagePlanBonusList(this.Wuc_Paginacao1.atualpage);
        }

        #endregion
    }
}
