/*
 * Lists equivalence values in a paged grid filtered by description, credit group and start date,
 * and sends the user to EquivalenceValuesForm for inserts and edits. Each load builds a filter
 * from the filled-in inputs and asks ClrEquivalenceValues.List for one page sized by the session
 * settings. It then binds the returned table to the grid and passes the paging data to the paging
 * control. Row binding reformats the date and status cells, and the edit command reads the record
 * id from the first cell. Filtering restarts at page 1, while paging reloads at the page the
 * paging control holds.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;
using CYREVIA.Framework.DataBase;

using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;

using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls;

using SessionManager = CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.LocalInstance;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public class EquivalenceValuesList : BaseSeltefenPage, IPaging
    {
        protected Button btnInsert;
        protected Literal litDescription;
        protected TextBox txtDescription;
        protected Literal litGroup;
        protected DropDownList ddlGroup;
        protected Literal litStartDate;
        protected TextBox txtStartDate;
        protected Button btnFilter;
        protected GridView grdEquivalenceValues;
        protected uc_Paging Wuc_Paginacao1;
        protected HtmlGenericControl fdsFilterArea;

        #region Methods

        /// <summary>
        /// Same placeholder pattern as the form: "-1" means no group and is left out of the filter.
        /// </summary>
        private void LoadComboGroup()
        {
            ddlGroup.Items.Clear();
            ddlGroup.AppendDataBoundItems = true;
            ddlGroup.DataTextField = ClrCreditGroupsTd._CLRCG_DESC.Name;
            ddlGroup.DataValueField = ClrCreditGroupsTd._CLRCG_ID.Name;
            ddlGroup.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
            ddlGroup.DataSource = (DataTable)ClrCreditGroups.LoadCombo(SessionManager.ConnectionInfo, true).ReturnObject;
            ddlGroup.DataBind();
        }

        private void Interface_LoadEquivalenceValuesList()
        {
            // Reloads at the page the paging control currently shows (the first page on the
            // first request).
            Interface_LoadEquivalenceValuesList(Wuc_Paginacao1.atualpage);
        }

        /// <summary>
        /// Only filled-in inputs become filter entries; for example, a blank description with group
        /// 3 selected filters on the group alone.
        /// </summary>
        private void Interface_LoadEquivalenceValuesList(Int32 pPage)
        {
            OperationResult result = new OperationResult();

            DataFieldCollection selectFilter = new DataFieldCollection();
            if(!string.IsNullOrEmpty(txtDescription.Text.Trim()))
                selectFilter.Add(ClrEquivalenceValuesTd._CLREV_DESC, txtDescription.Text);

            if (ddlGroup.SelectedValue != "-1")
                selectFilter.Add(ClrEquivalenceValuesTd._CLRCG_ID, ddlGroup.SelectedValue);

            if (!string.IsNullOrEmpty(txtStartDate.Text.Trim()))
                selectFilter.Add(ClrEquivalenceValuesTd._CLREV_STARTDATE, txtStartDate.Text);

            result = ClrEquivalenceValues.List(SessionManager.ConnectionInfo
                                           , selectFilter
                                           , pPage
                                           , Convert.ToInt32(SessionManager.ValidatedSettings.PageSize));

            

            if (result.IsValid)
            {
                Data serialized = (Data)result.ReturnObject;
                grdEquivalenceValues.DataSource = serialized.dataTable;
                grdEquivalenceValues.DataBind();
                Wuc_Paginacao1.Paging(serialized.paging);
            }
            else
            {
                MasterPage.JavaScriptAlert(result.GetErrorMessages());
            }
        }
        
        /// <summary>
        /// The combo and the first list load run only on the initial GET; after that, the event
        /// handlers reload the grid.
        /// </summary>
        private void Interface_LoadPage()
        {
            try
            {
                HasGrid = true;
                HasCalendar = true;
                HasMaskedInput = true;
                LoadHeader();
                if (!Page.IsPostBack)
                {
                    LoadComboGroup();
                    Interface_LoadEquivalenceValuesList();
                }
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message);
            }
        }
        #endregion

        #region Event's

        protected System.Web.Profile.DefaultProfile Profile { get { return (System.Web.Profile.DefaultProfile)Context.Profile; } }
        protected System.Web.HttpApplication ApplicationInstance { get { return Context.ApplicationInstance; } }

        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }

        protected void btnFilter_Click(object sender, EventArgs e)
        {
            // A new filter starts again at page 1, so an earlier page number cannot point past the
            // filtered results.
            Interface_LoadEquivalenceValuesList(1);
        }

        protected void btnInsert_Click(object sender, EventArgs e)
        {
            Response.Redirect("EquivalenceValuesForm.aspx");
        }

        protected void grdEquivalenceValues_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "Edit")
            {
                string url;
                // CommandArgument is the row index within the current page's Rows, and cell 0 must
                // hold the record id that becomes RowEditId.
                int _selectedrow = Convert.ToInt32(e.CommandArgument);
                GridViewRow row = grdEquivalenceValues.Rows[_selectedrow];

                url = MasterPage.BaseURL + "Seltefen/Admin/ClrEquivalenceValues/EquivalenceValuesForm.aspx?RowEditId=" + row.Cells[0].Text;
                Response.Redirect(url);
            }
        }

        protected void grdEquivalenceValues_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Cell 3 must hold a parseable date, which is re-rendered in the session output
                // format. Cell 4 shows the active label only for "A" and the inactive label for
                // any other code.
                e.Row.Cells[3].Text = Convert.ToDateTime(e.Row.Cells[3].Text).ToString(SessionManager.ValidatedSettings.DateOutPut);

                if (e.Row.Cells[4].Text == "A")
                    e.Row.Cells[4].Text = GetLocalResourceObject("status_A").ToString();
                else
                    e.Row.Cells[4].Text = GetLocalResourceObject("status_I").ToString();
            }
        }

        protected void btnBack_Click(object sender, EventArgs e)
        {
            GoBackPage();
        }

        #endregion

        #region IPaging Members

        /// <summary>
        /// The paging argument is not used; the page number comes from the paging control itself.
        /// </summary>
        public void PopulateSource(Data.Paging paging)
        {
            Interface_LoadEquivalenceValuesList(Wuc_Paginacao1.atualpage);
        }

        #endregion
    }
}
