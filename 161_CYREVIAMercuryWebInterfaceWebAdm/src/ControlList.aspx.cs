/*
 * Lists ClrControl records in a paged grid, with optional period and status filters, and links
 * each row to the edit form. On the first request the two filter lists are filled and the first
 * data is loaded. After that, both the filter button and the pager control Wuc_Paginacao1 reload
 * through Interface_LoadControlList, which reads the current filter selections and the pager's
 * current page. The pager calls back into the page through the IPaging method PopulateSource. As
 * each row binds, date cells are reformatted and status codes are replaced by localized labels.
 */
namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    using System;
    using System.Collections.Generic;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using MasterPages;

    using DataObjects;
    using DataObjects.WebAdminExternalInterfaces;

    using CYREVIA.Framework.DataBase;

    using System.Data;
    public partial class ControlList : BaseSeltefenPage, System.Web.SessionState.IRequiresSessionState, CYREVIA.Framework.DataBase.IPaging
    {
        #region [ Wuc Control Implementation ]

        protected new Profile_Default Profile
        {
            get { return (Profile_Default)Context.Profile; }
        }

        protected new HttpApplication ApplicationInstance
        {
            get { return Context.ApplicationInstance; }
        }

        #endregion [ Wuc Control Implementation ]

        #region [ Methods ]

        /// <summary>
        /// Fills the period filter from the database, using CLRC_PERIOD as the text and CLRC_ID as
        /// the value, so picking a period filters by record id. AppendDataBoundItems keeps the "-1"
        /// placeholder, added before DataBind, at the top of the list.
        /// </summary>
        private void LoadComboPeriod()
        {
            ddlPeriod.Items.Clear();
            ddlPeriod.AppendDataBoundItems = true;
            ddlPeriod.DataTextField = TableDefinitions.ClrControlTd._CLRC_PERIOD.Name;
            ddlPeriod.DataValueField = TableDefinitions.ClrControlTd._CLRC_ID.Name;
            ddlPeriod.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
            ddlPeriod.DataSource = (DataTable)ClrControl.LoadComboPeriod(LocalInstance.ConnectionInfo).ReturnObject;
            ddlPeriod.DataBind();
        }

        /// <summary>
        /// The "-1" placeholder means no status filter; every other value is a status code.
        /// </summary>
        private void LoadComboStatus()
        {
            ddlStatus.Items.Clear();
            ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
            ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("status_O").ToString(), "O"));
            ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("status_P").ToString(), "P"));
            ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("status_X").ToString(), "X"));
            ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("status_Z").ToString(), "Z"));
        }

        /// <summary>
        /// Reloads the grid at the page the pager currently reports.
        /// </summary>
        private void Interface_LoadControlList()
        {
            Interface_LoadControlList(Wuc_Paginacao1.atualpage);
        }
        private void Interface_LoadControlList(int pPage)
        {
            OperationResult result = new OperationResult();
            DataFieldCollection dataFilterFields = new DataFieldCollection();

            // A "-1" selection adds no filter. With both lists at "-1", the filter collection is
            // empty and the query is unfiltered.
            if (ddlPeriod.SelectedValue != "-1")
                dataFilterFields.Add(TableDefinitions.ClrControlTd._CLRC_ID, ddlPeriod.SelectedValue);

            if (ddlStatus.SelectedValue != "-1")
                dataFilterFields.Add(TableDefinitions.ClrControlTd._CLRC_STATUS, ddlStatus.SelectedValue);

            // Asks ClrControl.List for page pPage at the configured PageSize. The result carries
            // both the rows and the paging data.
            result = ClrControl.List(LocalInstance.ConnectionInfo, dataFilterFields, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));
            if (result.IsValid)
            {
                var data = (Data)result.ReturnObject;
                grdControls.DataSource = data.dataTable;
                grdControls.DataBind();
                // Hands the new paging data back to the pager so its state matches the rows just
                // bound.
                Wuc_Paginacao1.Paging(data.paging);
            }
            else
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(result.GetErrorMessages());
            }
        }

        private void Interface_LoadPage()
        {
            try
            {
                HasGrid = true;
                LoadHeader();
                // The lists and the grid are filled only on the first request. Later postbacks
                // reload through the filter button or the pager.
                if (!Page.IsPostBack)
                {
                    LoadComboPeriod();
                    LoadComboStatus();
                    Interface_LoadControlList();
                }
            }
            catch (Exception ex)
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(ex.Message);
            }
        }

        #endregion [ Methods ]

        #region [ Events ]
        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }

        protected void btnFilter_Click(object sender, EventArgs e)
        {
            Interface_LoadControlList();
        }
        protected void btnInsert_Click(object sender, EventArgs e)
        {
            // Opens the form without RowEditId, which puts it in insert mode.
            Response.Redirect("ControlForm.aspx");
        }

        protected void grdControls_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // The command argument is used as the index of the clicked row among the grid's
            // current rows. The first cell's text is passed as RowEditId, so column 0 must hold
            // the record id.
            if (e.CommandName == "Edit")
            {
                int RowId = Convert.ToInt32(e.CommandArgument);
                var row = grdControls.Rows[RowId];

                string sURL = ((BaseMaster)MasterPage).BaseURL + "Seltefen/Admin/ClrControl/ControlForm.aspx?RowEditId=" + row.Cells[0].Text;

                Response.Redirect(sURL);
            }
        }

        protected void grdControls_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Cells 2 and 3 are shown in the date format and cell 5 in the date-time format,
                // so each of these cell texts must parse as a date.
                e.Row.Cells[2].Text = Convert.ToDateTime(e.Row.Cells[2].Text).ToString(LocalInstance.ValidatedSettings.DateOutPut);
                e.Row.Cells[3].Text = Convert.ToDateTime(e.Row.Cells[3].Text).ToString(LocalInstance.ValidatedSettings.DateOutPut);
                e.Row.Cells[5].Text = Convert.ToDateTime(e.Row.Cells[5].Text).ToString(LocalInstance.ValidatedSettings.DateTimeOutPut);
                // Maps the one-character status code to its label: Open to status_O, Locked to
                // status_P, Close to status_Z and Partial_Close to status_X. Reprocess_Locked and
                // any unmatched code keep the raw text. Cell text that is not exactly one
                // character makes Convert.ToChar throw.
                switch (Convert.ToChar(e.Row.Cells[4].Text))
                {
                    case (Char)TableDefinitions.ClrControlTd.Status.Open:
                        e.Row.Cells[4].Text = GetLocalResourceObject("status_O").ToString();
                        break;
                    case (Char)TableDefinitions.ClrControlTd.Status.Locked:
                        e.Row.Cells[4].Text = GetLocalResourceObject("status_P").ToString();
                        break;
                    case (Char)TableDefinitions.ClrControlTd.Status.Close:
                        e.Row.Cells[4].Text = GetLocalResourceObject("status_Z").ToString();
                        break;
                    case (Char)TableDefinitions.ClrControlTd.Status.Partial_Close:
                        e.Row.Cells[4].Text = GetLocalResourceObject("status_X").ToString();
                        break;
                    case (Char)TableDefinitions.ClrControlTd.Status.Reprocess_Locked:
                        break;
                }
            }
        }
        #endregion [ Events ]

        #region [ IPaging Implementation ]

        protected void btnBack_Click(object sender, EventArgs e)
        {
            GoBackPage();
        }

        /// <summary>
        /// Called by the pager. The paging argument is not read; the page number comes from
        /// Wuc_Paginacao1.atualpage instead.
        /// </summary>
        public void PopulateSource(CYREVIA.Framework.DataBase.Data.Paging paging)
        {
            Interface_LoadControlList(Wuc_Paginacao1.atualpage);
        }

        #endregion [ IPaging Implementation ]
        #region Components
        protected Button btnInsert;
        protected Literal litPeriod;
        protected DropDownList ddlPeriod;
        protected Literal litStatus;
        protected DropDownList ddlStatus;
        protected Button btnFilter;
        protected GridView grdControls;
        protected UserControls.uc_Paging Wuc_Paginacao1;
        protected System.Web.UI.HtmlControls.HtmlGenericControl fdsFilterArea;
        #endregion Components
    }
}
