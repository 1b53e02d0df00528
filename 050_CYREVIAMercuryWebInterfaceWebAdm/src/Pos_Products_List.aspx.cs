/*
 * Lists POS products in a paged grid that can be filtered by code, status and description. A new
 * filter always starts at page 1. Later pages come through PopulateSource, which the paging
 * control calls through IPaging. Row commands open the product form for editing or delete a
 * product and reload the grid. Row binding replaces the status codes with localized labels and
 * hides the first column.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls;
using CYREVIA.Mercury.DataObjects;
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Utility;


namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    /// <summary>
    /// Page that makes the management of POS products in database.
    /// </summary>
    public partial class Pos_Products_List : BaseSeltefenPage, IPaging
    {
        #region Interface functions

        // Fill select status
        private void LoadComboStatus()
        {
            // Clear for a error Itens
            ddlStatus.Items.Clear();

            // Prepare datasource
            ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("SelectAll").ToString(), "-1"));
            // "-1" marks "all statuses"; the list query compares against it and adds no status
            // filter for it, while "A" and "I" are the stored status codes.
            ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("SelectActive").ToString(), "A"));
            ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("SelectInactive").ToString(), "I"));
        }        

        /// <summary>
        /// Any new search starts at page 1.
        /// </summary>
        private void Interface_LoadPos_ProductsList()
        {
            Interface_LoadPos_ProductsList(1);
        }
             
        // Load list of POS products in the database
        private void Interface_LoadPos_ProductsList(int pPage)
        {
            OperationResult lOperationResult = new OperationResult();
            DataFieldCollection dataFields = new DataFieldCollection();

            // A filter is added only for non-blank input; whitespace-only text adds nothing.
            if (!string.IsNullOrEmpty(txtID.Text.Trim()))
                dataFields.Add(TableDefinitions.PosProductsTd._PP_CODE, txtID.Text);

            if (ddlStatus.SelectedValue != "-1")
                dataFields.Add(TableDefinitions.PosProductsTd._PP_STATUS, ddlStatus.SelectedValue);

            if (!string.IsNullOrEmpty(txtDescription.Text.Trim()))
                dataFields.Add(TableDefinitions.PosProductsTd._PP_LONGDESC, txtDescription.Text);

            // The page size comes from the validated settings; the result is a Data object with
            // the rows and the paging information the pager uses.
            lOperationResult = PosProducts.List(LocalInstance.ConnectionInfo, dataFields, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));
            if (lOperationResult.IsValid)
            {
                Data d = (Data)lOperationResult.ReturnObject;
                grdPos_Products.DataSource = d.dataTable;
                grdPos_Products.DataBind();

                Wuc_Paginacao.Paging(d.paging);
            }
            else
                ((BaseMaster)this.MasterPage).JavaScriptAlert(lOperationResult.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
        }

        // Page Initializer
        private void Interface_LoadPage()
        {
            try
            {
                // Indicate that this is a grid list
                this.HasGrid = true;

                // Loading the header of the page
                this.LoadHeader();

                // Combo and grid are filled only on the first request; postbacks keep the chosen
                // filters from view state.
                if (!this.Page.IsPostBack)
                {
                    // Load combos
                    this.LoadComboStatus();

                    // Load grid list
                    this.Interface_LoadPos_ProductsList();
                }
            }
            catch (Exception ex)
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }

        // Load descriptions
        private void Status_Description(GridViewRow lRow)
        {
            // Reads the status code from the fifth cell (index 4) and swaps "A" or "I" for its
            // localized text; any other value stays as it is.
            if (lRow.Cells[4].Text == "A")
            {
                lRow.Cells[4].Text = GetLocalResourceObject("SelectActive").ToString();
            }
            else
            {
                if (lRow.Cells[4].Text == "I")
                    lRow.Cells[4].Text = GetLocalResourceObject("SelectInactive").ToString();
            }
        }
               #endregion

        #region Events

        protected void Page_Load(object sender, EventArgs e)
        {
            this.Interface_LoadPage();
        }

        protected void btnFilter_Click(object sender, EventArgs e)
        {
            this.Interface_LoadPos_ProductsList();
        }

        protected void btnInsertPosProduct_Click(object sender, EventArgs e)
        {
            Response.Redirect("Pos_Products_Form.aspx");
        }

        protected void grdPos_Products_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "Edit")
            {
                string url;
                // For Edit, the command argument is the grid row index, and the product code comes
                // from the row's hidRowId hidden field.
                int RowIndex = Convert.ToInt32(e.CommandArgument);
                GridViewRow row = grdPos_Products.Rows[RowIndex];
                HiddenField hidRowId = (HiddenField)row.FindControl("hidRowId");

                url = ((BaseMaster)this.MasterPage).BaseURL + "Seltefen/POSSys/Pos_Products_Form.aspx?RowEditId=" + hidRowId.Value;
                Response.Redirect(url);
            }
            else if (e.CommandName == "DeleteRow")
            {
                decimal rowId;
                OperationResult lOperationResult = new OperationResult();

                // For DeleteRow, the command argument is the product code itself; if it does not
                // parse, no delete is called and an exception carrying REGISTER_NON_EXISTS is
                // recorded instead.
                if (decimal.TryParse(e.CommandArgument.ToString(), out rowId))
                {
                    DataFieldCollection dataFields = new DataFieldCollection();
                    dataFields.Add(TableDefinitions.PosProductsTd._PP_CODE, rowId);

                    lOperationResult = PosProducts.Delete(LocalInstance.ConnectionInfo, dataFields);
                }
                else
                {
                    lOperationResult.OperationException = new SerializableException(new Exception("REGISTER_NON_EXISTS"));
                }

                if (lOperationResult.IsValid)
                {
                    // After a successful delete, the grid reloads from page 1 before the messages
                    // are shown.
                    this.Interface_LoadPos_ProductsList();

                    ((BaseMaster)this.MasterPage).JavaScriptAlert(lOperationResult.GetOperationMessages(), BaseMaster.JavaScriptAlertType.Information);
                }
                else
                    ((BaseMaster)this.MasterPage).JavaScriptAlert(lOperationResult.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
            }
        }

        protected void grdPos_Products_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
                this.Status_Description(e.Row);
            // The first cell is hidden for every row type, header included, so the columns stay
            // aligned.
            e.Row.Cells[0].Visible = false;
        }

        protected void btnBack_Click(object sender, EventArgs e)
        {
            this.GoBackPage();
        }

        public void PopulateSource(Data.Paging paging)
        {
            // Ignores the paging argument and reads the current page from the pager control.
            this.Interface_LoadPos_ProductsList(this.Wuc_Paginacao.atualpage);
        }
        #endregion
    }
}
