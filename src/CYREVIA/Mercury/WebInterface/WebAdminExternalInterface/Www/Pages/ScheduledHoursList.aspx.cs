/*
 * An ASP.NET page that shows scheduled hours in a paged grid, filtered by hours group, hour text
 * and maximum quantity. On the first request it fills the group drop-down and loads the page the
 * paging control holds. On later postbacks, the filter button, row commands and the IPaging
 * callback all reload through Interface_LoadScheduledHoursList. Row commands redirect to edit or
 * action forms, or delete a row and reload. Data-layer errors and exceptions are shown as
 * JavaScript alerts through the master page.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Framework.DataBase;
using System.Web.Profile;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    /// <summary>
    /// Implementing IPaging gives the page PopulateSource, which reloads the grid at the paging
    /// control's current page.
    /// </summary>
    public class ScheduledHoursList : BaseSeltefenPage, System.Web.SessionState.IRequiresSessionState, CYREVIA.Framework.DataBase.IPaging
    {

        #region Controls

        protected Literal litScheduledHoursGroup;
        protected DropDownList ddlScheduledHoursGroup;
        protected Literal litHours;
        protected TextBox txtHours;
        protected TextBox TextBox1;
        protected Literal litMaxQtde;
        protected TextBox txtMaxQtde;
        protected Button btnFilter;
        protected Button btnInsert;
        protected GridView grdScheduledHours;
        protected uc_Paging Wuc_Paginacao1;
        protected HtmlGenericControl fdsFilterArea;

        #endregion

        #region Properties

        /// <summary>
        /// Uses an "as" cast, so this is null when the context profile is not a DefaultProfile.
        /// </summary>
        protected DefaultProfile Profile { get { return Context.Profile as DefaultProfile; } }
        protected HttpApplication ApplicationInstance { get { return Context.ApplicationInstance; } }

        #endregion

        #region  Methods

        #region  General/Aux Methods

        /// <summary>
        /// AppendDataBoundItems is set before the placeholder is added, so DataBind appends the
        /// groups after the "-1" entry instead of replacing it. Clearing first keeps repeated calls
        /// from duplicating items.
        /// </summary>
        private void LoadComboScheduleHoursGroup()
        {
            this.ddlScheduledHoursGroup.Items.Clear();
            this.ddlScheduledHoursGroup.AppendDataBoundItems = true;
            this.ddlScheduledHoursGroup.DataTextField = CYREVIA.Mercury.DataObjects.TableDefinitions.ScheduledHoursGroupTd._SHOG_DESC.Name;
            this.ddlScheduledHoursGroup.DataValueField = CYREVIA.Mercury.DataObjects.TableDefinitions.ScheduledHoursGroupTd._SHOG_ID.Name;
            // "-1" is the no-group value that Interface_LoadScheduledHoursList tests for before
            // adding a group filter.
            this.ddlScheduledHoursGroup.Items.Add(new ListItem(this.GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
            this.ddlScheduledHoursGroup.DataSource = (System.Data.DataTable)Mercury.DataObjects.ScheduledHoursGroup.List(LocalInstance.ConnectionInfo).ReturnObject;
            this.ddlScheduledHoursGroup.DataBind();
        }

        #endregion

        #region  User Methods

        /// <summary>
        /// Reloads at whatever page the paging control currently reports.
        /// </summary>
        private void Interface_LoadScheduledHoursList()
        {
            this.Interface_LoadScheduledHoursList(Wuc_Paginacao1.atualpage);
        }

        /// <summary>
        /// Builds a filter only from fields that have a value, then asks the data layer for one
        /// page using the configured page size. An empty page after page 1 steps back by recursion;
        /// the recursion ends at page 1 at the latest.
        /// </summary>
        private void Interface_LoadScheduledHoursList(int pPage)
        {
            OperationResult loResult = new OperationResult();
            DataFieldCollection loFilter = new DataFieldCollection();

            // With the placeholder selected, no group filter is added and every group is listed.
            if (this.ddlScheduledHoursGroup.SelectedValue != "-1")
                loFilter.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.ScheduledHoursTd._SHOG_ID, this.ddlScheduledHoursGroup.SelectedValue);
            // Emptiness is tested on the trimmed text, but the untrimmed text is sent. For
            // example, "   " adds no filter, while " 08:00 " is passed with its spaces.
            if (!string.IsNullOrEmpty(txtHours.Text.Trim()))
                loFilter.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.ScheduledHoursTd._SHO_HOUR, this.txtHours.Text);
            if (!string.IsNullOrEmpty(txtMaxQtde.Text.Trim()))
                loFilter.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.ScheduledHoursTd._SHO_QTYMAX, this.txtMaxQtde.Text);

            // PageSize is converted on each load, so a non-numeric setting throws here.
            loResult = Mercury.DataObjects.ScheduledHours.List(LocalInstance.ConnectionInfo, loFilter, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));

            if (loResult.IsValid)
            {
                var loData = (Data)loResult.ReturnObject;

                // A page past the end of the results steps back to the last page that has rows.
                if (loData.dataTable.Rows.Count == 0 && pPage > 1)
                {
                    // For example, deleting the only row on page 3 returns no rows for page 3, so
                    // the grid reloads page 2.
                    Interface_LoadScheduledHoursList(pPage - 1);
                    return;
                }

                grdScheduledHours.DataSource = loData.dataTable;
                grdScheduledHours.DataBind();
                // Reaching this point with zero rows is only possible on page 1. In that case the
                // pager is hidden but still receives the paging data.
                Wuc_Paginacao1.Paging(loData.paging);

                if (loData.dataTable.Rows.Count == 0)
                {
                    Wuc_Paginacao1.Visible = false;
                }
                else
                {
                    Wuc_Paginacao1.Visible = true;
                }
                
            }
            else
            {
                // Error alerts on this page use code 0; the delete confirmation uses 1.
                MasterPage.JavaScriptAlert(loResult.GetErrorMessages(), 0);
            }
        }


        /// <summary>
        /// The grid, validation and masked-input flags, the header and the datepicker script are
        /// set on every request. Data binding happens only on the first request, so postbacks keep
        /// the user's filter selection and grid state. Any exception becomes an alert instead of an
        /// error page.
        /// </summary>
        private void Interface_LoadPage()
        {
            try
            {
                this.HasGrid = true;
                this.HasValidation = true;
                this.HasMaskedInput = true;
                this.LoadHeader();

                MasterPage.AddJavaScriptBodyOnLoad("SetDatepickers();");

                if (!Page.IsPostBack)
                {
                    this.LoadComboScheduleHoursGroup();
                    this.Interface_LoadScheduledHoursList();
                }
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, 0);
            }
        }

        #endregion

        #region Events

        protected void Page_Load(object sender, EventArgs e)
        {
            this.Interface_LoadPage();
        }

        #endregion
        #endregion

        #region Filters

        protected void btnFilter_Click(object sender, EventArgs e)
        {
            // Applies the current filter fields starting from the first page.
            Interface_LoadScheduledHoursList(1);
        }

        #endregion

        #region Grid

        protected void btnInsert_Click(object sender, EventArgs e)
        {

            // Opens the form with no RowEditId, unlike the Edit command, which passes the row key.
            Response.Redirect("ScheduledHoursForm.aspx");
        }

        protected void grdScheduledHours_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            string baseInsertFormURL;
            // CommandArgument must parse as an integer; Convert.ToInt32 throws otherwise, and
            // nothing here catches it. The HiddenField only holds the string form of the id.
            if (e.CommandName == "Edit")
            {
                int lnResult = Convert.ToInt32(e.CommandArgument);
                HiddenField lbRowEditId = new HiddenField();
                lbRowEditId.Value = lnResult.ToString();
                baseInsertFormURL = MasterPage.BaseURL + "Seltefen/Scheduled/ScheduledHoursForm.aspx" + "?RowEditId=" + lbRowEditId.Value;
                Response.Redirect(baseInsertFormURL);
            }
            else if (e.CommandName == "DeleteRow")
            {
                decimal lnPK = 0;
                OperationResult loResult = new OperationResult();
                // A key that does not parse skips Delete; instead, the result carries a
                // REGISTER_NON_EXISTS exception, reported through the error branch.
                if (decimal.TryParse(e.CommandArgument.ToString(), out lnPK))
                {
                    DataFieldCollection loPKFilter = new DataFieldCollection();
                    loPKFilter.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.ScheduledHoursTd._SHO_ID, lnPK);

                    loResult = Mercury.DataObjects.ScheduledHours.Delete(loPKFilter, LocalInstance.ConnectionInfo);
                }
                else
                {
                    loResult.OperationException = new SerializableException(new Exception("REGISTER_NON_EXISTS"));
                }
                if (loResult.IsValid)
                {
                    // The grid reloads before the alert. If the deleted row was the last one on
                    // its page, the list steps back a page.
                    this.Interface_LoadScheduledHoursList();

                    MasterPage.JavaScriptAlert(loResult.GetOperationMessages(), 1);
                }
                else
                {

                    MasterPage.JavaScriptAlert(loResult.GetErrorMessages(), 0);
                }
            }
            else if (e.CommandName == "Action")
            {
                // Same as Edit, but redirects to the action page for the row.
                int lnResult = Convert.ToInt32(e.CommandArgument);
                HiddenField lbRowEditId = new HiddenField();
                lbRowEditId.Value = lnResult.ToString();
                baseInsertFormURL = MasterPage.BaseURL + "Seltefen/Scheduled/ScheduledHoursXTpsAction.aspx" + "?RowEditId=" + lbRowEditId.Value;
                Response.Redirect(baseInsertFormURL);
            }
        }

        protected void grdScheduledHours_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Only data rows have the imbDelete button, so header and footer rows are skipped.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                ImageButton lbDelete = (ImageButton)e.Row.FindControl("imbDelete");
                lbDelete.OnClientClick = "return confirm('" + GetLocalResourceObject("DeleteMessageConfirm") + "');";
            }
        }

        #endregion

        #region Handler for IPaging

        /// <summary>
        /// The paging argument is not used; the page number is read from the paging control
        /// instead.
        /// </summary>
        public void PopulateSource(Data.Paging paging)
        {
            this.Interface_LoadScheduledHoursList(Wuc_Paginacao1.atualpage);
        }

        #endregion
    }
}
