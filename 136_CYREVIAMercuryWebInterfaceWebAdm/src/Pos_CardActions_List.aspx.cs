/*
 * Lists card actions in a paged grid and lets the user filter them, open one for editing or delete
 * one. Each load builds a filter from the code, status and description inputs, asks
 * PosCardActions.List for one page, binds the rows to the grid and passes the paging data to the
 * paging control. The first request fills the status combo and shows page 1. Later postbacks
 * rebuild the filter from the current input values, so paging keeps the active filter. Filtering
 * and deleting both go back to page 1.
 */
namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Web;
    using System.Web.Profile;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    using CYREVIA.Mercury.DataObjects.WebPOSSys;
    using CYREVIA.Mercury.DataObjects;
    using CYREVIA.Framework.DataBase;
    using CYREVIA.Mercury.DataObjects.WebAutonomous;
    using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
    using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls;

    public class Pos_CardActions_List : BaseSeltefenPage, IPaging
    {
        #region Controls

        protected Button btnInsertPosReceiptType;
        protected Literal litID;
        protected TextBox txtID;
        protected Literal litStatus;
        protected DropDownList ddlStatus;
        protected Literal litDescription;
        protected TextBox txtDescription;
        protected Button btnFilter;
        protected GridView grdPos_CardActions;
        protected uc_Paging Wuc_Paginacao1;
        protected HtmlGenericControl fdsFilterArea;

        #endregion

        #region MyProperties

        /// <summary>
        /// Hides the inherited Profile with a typed view of the request profile; the explicit cast
        /// throws InvalidCastException if the profile is some other type.
        /// </summary>
        protected new DefaultProfile Profile
        {
            get
            {
                return ((DefaultProfile)this.Context.Profile);
            }
        }

        protected new HttpApplication ApplicationInstance
        {
            get
            {
                return this.Context.ApplicationInstance;
            }
        }

        #endregion

        #region Interface

        /// <summary>
        /// The "-1" entry is the no-filter sentinel that Interface_LoadPos_CardActionsList skips.
        /// "A" and "I" are the raw status codes, which Status_Description turns back into these
        /// same resource texts in the grid.
        /// </summary>
        private void LoadComboStatus()
        {
            ddlStatus.Items.Clear();

            ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("SelectStatusAll").ToString(), "-1"));

            ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("SelectStatusActive").ToString(), "A"));

            ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("SelectStatusInactive").ToString(), "I"));
        }

        private void Interface_LoadPos_CardActionsList()
        {
            // Every fresh search starts on page 1.
            Interface_LoadPos_CardActionsList(1);
        }

        /// <summary>
        /// Only fields with input are added to the filter, so with all inputs empty and status at
        /// "-1" the collection is empty and all card actions are listed, one page at a time.
        /// </summary>
        private void Interface_LoadPos_CardActionsList(int pPage)
        {
            OperationResult lrOpResult = new OperationResult();
            DataFieldCollection ldfTemp = new DataFieldCollection();

            Data ldtPos_CardActions;

            // Blank or whitespace-only text adds no filter. Any other text is passed untrimmed, so
            // leading or trailing spaces reach the query.
            if (!string.IsNullOrEmpty(txtID.Text.Trim()))
                ldfTemp.Add(TableDefinitions.PosCardActionsTd._PCA_CODE, txtID.Text);

            if (ddlStatus.SelectedValue != "-1")
                ldfTemp.Add(TableDefinitions.PosCardActionsTd._PCA_STATUS, ddlStatus.SelectedValue);
            
            if (!string.IsNullOrEmpty(txtDescription.Text.Trim()))
                ldfTemp.Add(TableDefinitions.PosCardActionsTd._PCA_DESC, txtDescription.Text);
            
            // The page size comes from the validated settings and goes through Convert.ToInt32.
            // pPage is the page to fetch, where 1 is the first page.
            lrOpResult = PosCardActions.List(LocalInstance.ConnectionInfo, ldfTemp, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));

            // On failure the grid keeps its previous rows and the error messages appear as a
            // script alert.
            if (lrOpResult.IsValid)
            {
                ldtPos_CardActions = ((Data)lrOpResult.ReturnObject);

                grdPos_CardActions.DataSource = ldtPos_CardActions.dataTable;
                grdPos_CardActions.DataBind();

                // The paging control is reset from this result so its page links match the filter
                // and page that were just loaded.
                Wuc_Paginacao1.Paging(ldtPos_CardActions.paging);
            }
            else
                (((BaseMaster)MasterPage)).JavaScriptAlert(global::Extensions.GetErrorMessages(lrOpResult), BaseMaster.JavaScriptAlertType.Error);
        }

        private void Interface_LoadPage()
        {
            try
            {
                // Set before LoadHeader, which runs on every request, including postbacks.
                HasGrid = true;

                base.LoadHeader();

                // The combo and the grid are filled only on the first request. On postbacks they
                // keep their contents, so the user's status choice and the current page are not
                // reset.
                if (!Page.IsPostBack)
                {
                    LoadComboStatus();
                    Interface_LoadPos_CardActionsList();
                }
            }
            catch (Exception lException)
            {
                (((BaseMaster)MasterPage)).JavaScriptAlert(lException.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Shows the status column as localized text. Values other than "A" and "I" are left as
        /// they are.
        /// </summary>
        private void Status_Description(GridViewRow Row)
        {
            if (Row.Cells[3].Text == "A")
                Row.Cells[3].Text = GetLocalResourceObject("SelectStatusActive").ToString();
            else
                if (Row.Cells[3].Text == "I")
                    Row.Cells[3].Text = GetLocalResourceObject("SelectStatusInactive").ToString();
        }

        #endregion        

        #region Events

        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }

        protected void btnFilter_Click(object sender, EventArgs e)
        {
            Interface_LoadPos_CardActionsList();
        }

        protected void btnInsertPosReceiptType_Click(object sender, EventArgs e)
        {
            Response.Redirect("Pos_CardActions_Form.aspx");
        }

        /// <summary>
        /// For "Edit", CommandArgument is the row's index within the current grid page. The record
        /// id is read from that row's hidRowId hidden field and passed as RowEditId to the form
        /// page.
        /// </summary>
        protected void grdPos_CardActions_RowCommand1(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "Edit")
            {
                int ldtPosition = Convert.ToInt32(e.CommandArgument);

                GridViewRow lkRow = grdPos_CardActions.Rows[ldtPosition];

                HiddenField lrHidRowId = (HiddenField)lkRow.FindControl("hidRowId");

                var lsURL = ((BaseMaster)this.MasterPage).BaseURL + "Seltefen/POSSys/Pos_CardActions_Form.aspx?RowEditId=" + lrHidRowId.Value;

                Response.Redirect(lsURL);
            }
            else if (e.CommandName == "DeleteRow")
            {
                OperationResult lrOpResult = new OperationResult();
                DataFieldCollection ldfTemp;                

                decimal piCode;

                // A non-numeric argument never reaches Delete. Instead, a REGISTER_NON_EXISTS
                // exception is stored on the result.
                if (decimal.TryParse(e.CommandArgument.ToString(), out piCode))
                {
                    ldfTemp = new DataFieldCollection();

                    ldfTemp.Add(TableDefinitions.PosCardActionsTd._PCA_CODE, piCode);

                    lrOpResult = PosCardActions.Delete(LocalInstance.ConnectionInfo, ldfTemp);
                }
                else
                    lrOpResult.OperationException = new SerializableException(new Exception("REGISTER_NON_EXISTS"));

                if (lrOpResult.IsValid)
                {
                    // After a delete the list reloads at page 1 with the current filter, so the
                    // removed row is gone and the page count is updated.
                    Interface_LoadPos_CardActionsList();

                    (((BaseMaster)MasterPage)).JavaScriptAlert(global::Extensions.GetOperationMessages(lrOpResult), BaseMaster.JavaScriptAlertType.Success);
                }
                else
                    (((BaseMaster)MasterPage)).JavaScriptAlert(global::Extensions.GetErrorMessages(lrOpResult), BaseMaster.JavaScriptAlertType.Error);
            }
        }

        protected void grdPos_CardActions_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
                Status_Description(e.Row);

            // The first column is hidden on every row type, header included, so the headers stay
            // aligned with the data cells.
            e.Row.Cells[0].Visible = false;
        }


        protected void btnBack_Click(object sender, EventArgs e)
        {
            GoBackPage();
        }

        #endregion

        #region IPaging

        /// <summary>
        /// The paging argument is not used. The page number is read from the paging control's
        /// atualpage, and the filter comes from the current inputs.
        /// </summary>
        public void PopulateSource(Data.Paging paging)
        {
            Interface_LoadPos_CardActionsList(this.Wuc_Paginacao1.atualpage);
        }
        #endregion
    }
}
