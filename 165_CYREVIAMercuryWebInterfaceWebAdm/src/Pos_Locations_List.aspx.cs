/*
 * Lists point-of-sale locations in a paged grid, filtered by code, status, type and short and long
 * description. On the first request the page fills the status combo and loads page 1. The filter
 * button also reloads page 1, while the pager control calls PopulateSource through IPaging to load
 * the page it currently shows. Grid row commands either redirect to the edit form with the row's
 * hidden id or delete by the code passed as the command argument and then reload. Row binding
 * turns the status letters into localized text and hides the first column.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class Pos_Locations_List : BaseSeltefenPage, IPaging
    {
        /// <summary>
        /// Lista todos os valores possíveis do campo STATUS e adiciona ao combo.
        /// </summary>
        private void LoadComboStatus()
        {
            //Carrega os valores do combo.
            ddlStatus.Items.Clear();
            // The "-1" value stands for "all statuses"; the list loader skips the status filter
            // when it sees it.
            ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("SelectStatusAll").ToString(), "-1"));
            ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("SelectStatusActive").ToString(), "A"));
            ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("SelectStatusInactive").ToString(), "I"));
        }

        /// <summary>
        /// Carrega a Grid.        
        /// </summary>
        private void Interface_LoadPos_LocationsList()
        {
            // Always starts at page 1, so a new set of filters never opens on a page number left
            // over from the previous result.
            Interface_LoadPos_LocationsList(1);
        }

        /// <summary>
        /// Carrega a Grid.
        /// </summary>
        private void Interface_LoadPos_LocationsList(int pPage)
        {
            OperationResult oResult = new OperationResult();
            DataFieldCollection lFilters = new DataFieldCollection();
            CYREVIA.Framework.DataBase.Data data;


            // Filtros //
            if (!string.IsNullOrEmpty(txtID.Text.Trim()))
                lFilters.Add(TableDefinitions.PosLocationsTd._PL_CODE, txtID.Text);

            if (ddlStatus.SelectedValue != "-1")
                lFilters.Add(TableDefinitions.PosLocationsTd._PL_STATUS, ddlStatus.SelectedValue);

            if (!string.IsNullOrEmpty(txtDescription.Text.Trim()))
                lFilters.Add(TableDefinitions.PosLocationsTd._PL_SHORTDESC, txtDescription.Text);

            if (!string.IsNullOrEmpty(txtType.Text.Trim()))
                lFilters.Add(TableDefinitions.PosLocationsTd._PL_TYPE, txtType.Text);

            if (!string.IsNullOrEmpty(txtLongDescription.Text.Trim()))
                lFilters.Add(TableDefinitions.PosLocationsTd._PL_LONGDESC, txtLongDescription.Text);

            // The page size comes from the validated settings. A valid result carries a Data
            // object that holds both the rows and the paging information.
            oResult = CYREVIA.Mercury.DataObjects.PosLocations.List(LocalInstance.ConnectionInfo, lFilters, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));
            if (oResult.IsValid)
            {
                data = (CYREVIA.Framework.DataBase.Data)oResult.ReturnObject;
                grdPos_Locations.DataSource = data.dataTable;
                grdPos_Locations.DataBind();
                // Passing the paging data lets the pager control draw its page links and later
                // call PopulateSource with the chosen page.
                Wuc_Paginacao1.Paging(data.paging);
            }
            else
            {
                // On failure the grid is not rebound and only the error messages are shown.
                MasterPage.JavaScriptAlert(oResult.GetErrorMessages(), ALERT_TYPE.ERROR_MESSAGE);
            }
        }

        /// <summary>
        /// Carrega a tela.
        /// </summary>
        private void Interface_LoadPage()
        {

            try
            {
                HasGrid = true;
                LoadHeader();

                //Inicia o combo e grid
                if (!Page.IsPostBack)
                {
                    LoadComboStatus();
                    Interface_LoadPos_LocationsList();
                }
            }
            catch (Exception ex)
            {
                // Any exception from the header or the first load becomes an error alert instead
                // of an unhandled page error.
                MasterPage.JavaScriptAlert(ex.Message, ALERT_TYPE.ERROR_MESSAGE);
            }
        }

        private void Status_Description(GridViewRow Row)
        {
            // The status is found by position in column 4, so reordering the grid columns changes
            // which cell is translated. Any value other than "A" or "I" is left as stored.
            if (Row.Cells[4].Text == "A")
                Row.Cells[4].Text = GetLocalResourceObject("SelectStatusActive").ToString();
            else if (Row.Cells[4].Text == "I")
                Row.Cells[4].Text = GetLocalResourceObject("SelectStatusInactive").ToString();
        }
        
        
        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }

        protected void btnFilter_Click(object sender, EventArgs e)
        {
             Interface_LoadPos_LocationsList();
        }

        protected void btnInsert_Click(object sender, EventArgs e)
        {
            Response.Redirect("Pos_Locations_Form.aspx");
        }

        protected void grdPos_Locations_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            string url;
            int iRowId;
            GridViewRow oGridViewRow;
            HiddenField hidRowId;
            decimal CodigoPL;
            OperationResult oResult;
            DataFieldCollection lFilters;

            if (e.CommandName == "Edit")
            {
                // For Edit, the command argument is the row index within the current grid page,
                // and the code is then read from that row's hidden field.
                iRowId = Convert.ToInt32(e.CommandArgument);
                oGridViewRow = grdPos_Locations.Rows[iRowId];
                hidRowId = (HiddenField)oGridViewRow.FindControl("hidRowId"); ;
                url = MasterPage.BaseURL + "Seltefen/POSSys/Pos_Locations_Form.aspx?RowEditId=" + hidRowId.Value;
                Response.Redirect(url);
            }
            else if (e.CommandName == "DeleteRow")
            {
                oResult = new OperationResult();
                // For DeleteRow, the command argument is the location code itself. If it does not
                // parse as a number, no delete is attempted.
                if (decimal.TryParse(e.CommandArgument.ToString(), out CodigoPL))
                {
                    lFilters = new DataFieldCollection();
                    lFilters.Add(TableDefinitions.PosLocationsTd._PL_CODE, CodigoPL);
                    oResult = CYREVIA.Mercury.DataObjects.PosLocations.Delete(LocalInstance.ConnectionInfo, lFilters);
                }
                else
                {
                    // The REGISTER_NON_EXISTS exception is attached to the result, and the check
                    // below then decides which alert is shown.
                    oResult.OperationException = new SerializableException(new Exception("REGISTER_NON_EXISTS"));
                }
                if (oResult.IsValid)
                {
                    // After a successful delete the grid reloads from page 1 before the
                    // confirmation message is shown.
                    Interface_LoadPos_LocationsList();
                    MasterPage.JavaScriptAlert(oResult.GetOperationMessages(), ALERT_TYPE.INFO_MESSAGE);
                }
                else
                {
                    MasterPage.JavaScriptAlert(oResult.GetErrorMessages(), ALERT_TYPE.ERROR_MESSAGE);
                }
            }

        }

        protected void grdPos_Locations_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                //Tradução do status
                Status_Description(e.Row);
            }
            // This runs for every row type, including the header, so the first column stays hidden
            // as a whole and not only in the data rows.
            e.Row.Cells[0].Visible = false;
        }

        protected void btnBack_Click(object sender, EventArgs e)
        {
            GoBackPage();
        }

        /// <summary>
        /// Reloads the page held in the pager's atualpage; the paging argument is not read.
        /// </summary>
        public void PopulateSource(CYREVIA.Framework.DataBase.Data.Paging paging)
        {
            Interface_LoadPos_LocationsList(Wuc_Paginacao1.atualpage);
        }
    }
}
