/*
 * Lists POS locations in a paged grid filtered by code, status, short description, type and long
 * description, and lets the user open a row for editing or delete it. Every load goes through
 * Interface_LoadPos_LocationsList, which builds a filter from the non-empty inputs, fetches one
 * page and passes the paging data to the Wuc_Paginacao1 control. That control calls back through
 * the IPaging method PopulateSource when the user changes page. Grid row events translate status
 * codes for display, hide the first column and route the Edit and DeleteRow commands.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using CYREVIA.Mercury.DataObjects;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class Pos_Locations_List : BaseSeltefenPage, CYREVIA.Framework.DataBase.IPaging
    {

        /// <summary>
        /// The -1 "all" entry is the one value the list query skips, so selecting it applies no
        /// status filter.
        /// </summary>
        private void LoadComboStatus()
        {
            ddlStatus.Items.Clear();
            ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("SelectStatusAll").ToString(), "-1"));
            ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("SelectStatusActive").ToString(), "A"));
            ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("SelectStatusInactive").ToString(), "I"));
        }
        
        private void Interface_LoadPos_LocationsList()
        {
            Interface_LoadPos_LocationsList(1);
        }

        /// <summary>
        /// A blank or whitespace-only box adds no criterion, while a non-blank box adds its
        /// untrimmed text. Page size comes from the validated settings, and pPage is 1 when reached
        /// through the parameterless overload.
        /// </summary>
        private void Interface_LoadPos_LocationsList(int pPage)
        {
            OperationResult oResult = new OperationResult();
            DataFieldCollection loColl = new DataFieldCollection();
            if (!String.IsNullOrEmpty(txtID.Text.Trim())) loColl.Add(TableDefinitions.PosLocationsTd._PL_CODE, txtID.Text);
            if (ddlStatus.SelectedValue != "-1") loColl.Add(TableDefinitions.PosLocationsTd._PL_STATUS, ddlStatus.SelectedValue);
            if (!String.IsNullOrEmpty(txtDescription.Text.Trim())) loColl.Add(TableDefinitions.PosLocationsTd._PL_SHORTDESC, txtDescription.Text);
            if (!String.IsNullOrEmpty(txtType.Text.Trim())) loColl.Add(TableDefinitions.PosLocationsTd._PL_TYPE, txtType.Text);
            if (!String.IsNullOrEmpty(txtLongDescription.Text.Trim())) loColl.Add(TableDefinitions.PosLocationsTd._PL_LONGDESC, txtLongDescription.Text);

            oResult = PosLocations.List(LocalInstance.ConnectionInfo, loColl, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));
            if (oResult.IsValid)
            {
                // The result wraps both the rows for this page and the paging state used to redraw
                // the pager.
                CYREVIA.Framework.DataBase.Data loData = (CYREVIA.Framework.DataBase.Data)oResult.ReturnObject;
                grdPos_Locations.DataSource = loData.dataTable;
                grdPos_Locations.DataBind();
                Wuc_Paginacao1.Paging(loData.paging);
            }
            else
            {
                MasterPage.JavaScriptAlert(oResult.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
            }
        }
        
        private void Interface_LoadPage()
        {
            try
            {
                HasGrid = true;
                LoadHeader();
                // First GET only: fill the status list, then show page 1 with the default "all"
                // status and empty filters.
                if (!Page.IsPostBack)
                {
                    LoadComboStatus();
                    Interface_LoadPos_LocationsList();
                }
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }

        private void Status_Description(GridViewRow Row)
        {
            #region Grid

             //Grid Of PosLocations Status
            if (Row.Cells[4].Text == "A"){
                Row.Cells[4].Text = GetLocalResourceObject("SelectStatusActive").ToString();
            }else if (Row.Cells[4].Text == "I") {
                Row.Cells[4].Text = GetLocalResourceObject("SelectStatusInactive").ToString();
            }

            #endregion
        }
        
        protected void Page_Load(object sender, System.EventArgs e)
        {
            Interface_LoadPage();
        }

        /// <summary>
        /// Filtering always restarts at page 1.
        /// </summary>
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
            // For Edit, CommandArgument is the row index within the current grid page, and the
            // record key is read from that row's hidRowId hidden field.
            if ((e.CommandName == "Edit"))
            {
                string gsTargetURL;
                int liRow = Convert.ToInt32(e.CommandArgument);
                GridViewRow oGridViewRow = grdPos_Locations.Rows[liRow];
                HiddenField oHiddenField = (HiddenField)oGridViewRow.FindControl("hidRowId");
                gsTargetURL = MasterPage.BaseURL + "Seltefen/POSSys/Pos_Locations_Form.aspx?RowEditId=" + oHiddenField.Value;
                Response.Redirect(gsTargetURL);
            }
            else if ((e.CommandName == "DeleteRow"))
            {
                decimal _rowDeleteId;
                OperationResult oResult = new OperationResult();
                // For DeleteRow the argument itself is the location code; if it does not parse as
                // a decimal, no delete is attempted and the result carries a REGISTER_NON_EXISTS
                // exception instead.
                if (decimal.TryParse(e.CommandArgument.ToString(), out _rowDeleteId))
                {
                    DataFieldCollection loColl = new DataFieldCollection();
                    loColl.Add(TableDefinitions.PosLocationsTd._PL_CODE, _rowDeleteId);
                    oResult = PosLocations.Delete(LocalInstance.ConnectionInfo, loColl);
                }
                else
                {
                    oResult.OperationException = new SerializableException(new Exception("REGISTER_NON_EXISTS"));
                }

                if ((oResult.IsValid))
                {
                    // After a delete, the grid reloads page 1 with the current filters before the
                    // message is shown.
                    Interface_LoadPos_LocationsList();
                    MasterPage.JavaScriptAlert(oResult.GetOperationMessages(), BaseMaster.JavaScriptAlertType.Information);
                }
                else
                {
                    MasterPage.JavaScriptAlert(oResult.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
                }
            }
        }
        
        protected void grdPos_Locations_RowDataBound(object sender, GridViewRowEventArgs e)
        {

            if((e.Row.RowType == DataControlRowType.DataRow))
            {
                Status_Description(e.Row);
            }
            
            // Runs for every row type, including the header, so the first column stays hidden
            // across the whole grid.
            e.Row.Cells[0].Visible = false;

        }

        protected void btnBack_Click(object sender, EventArgs e)
        {
            GoBackPage();
        }

        /// <summary>
        /// The paging argument is not used; the page to show is read from the pager control's
        /// atualpage.
        /// </summary>
        public void PopulateSource(CYREVIA.Framework.DataBase.Data.Paging paging)
        {
            Interface_LoadPos_LocationsList(Wuc_Paginacao1.atualpage);
        }
    }
}
