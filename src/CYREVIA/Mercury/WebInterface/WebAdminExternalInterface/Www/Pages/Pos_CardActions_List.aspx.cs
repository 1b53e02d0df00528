/*
 * Lists POS card actions in a paged, filterable grid and sends the user to the form page to insert
 * or edit one. On the first request Page_Load fills the status combo and loads page one. Later
 * requests rebuild the grid only when Filter is clicked, a row is deleted, or the paging control
 * calls PopulateSource. Each load turns the filled filter boxes into a field collection, asks
 * PosCardActions.List for one page, binds the rows and passes the paging data to the paging
 * control. RowDataBound hides the first column and replaces status codes with localized text.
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
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public class Pos_CardActions_List : BaseSeltefenPage, CYREVIA.Framework.DataBase.IPaging
    {
        #region [ Controls ]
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

        #region [ Protected Methods ]
        /// <summary>
        /// "-1" is the all-statuses entry and is never sent as a filter; "A" and "I" are the stored
        /// codes that Status_Description also translates.
        /// </summary>
        private void LoadComboStatus()
        {
            this.ddlStatus.Items.Clear();
            this.ddlStatus.Items.Add(new System.Web.UI.WebControls.ListItem(this.GetLocalResourceObject("SelectStatusAll").ToString(),"-1"));
            this.ddlStatus.Items.Add(new System.Web.UI.WebControls.ListItem(this.GetLocalResourceObject("SelectStatusActive").ToString(), "A"));
            this.ddlStatus.Items.Add(new System.Web.UI.WebControls.ListItem(this.GetLocalResourceObject("SelectStatusInactive").ToString(), "I"));
        }

        /// <summary>
        /// Filter clicks and deletes go through this overload, so they restart at page one.
        /// </summary>
        private void Interface_LoadPos_CardActionsList()
        {
            Interface_LoadPos_CardActionsList(1);
        }

        /// <summary>
        /// Only boxes with non-blank text add a field, and the status adds one unless it is "-1".
        /// If every box is blank, List gets an empty filter. Example: ID "7", status "A" and a
        /// blank description add two fields, code and status. The blank test trims the text, but
        /// the box text is added as typed.
        /// </summary>
        private void Interface_LoadPos_CardActionsList(int pPage)
        {
            CYREVIA.Mercury.DataObjects.OperationResult _operationResult = new CYREVIA.Mercury.DataObjects.OperationResult();
            CYREVIA.Mercury.DataObjects.DataFieldCollection _filter = new DataFieldCollection();

            if (!string.IsNullOrEmpty(this.txtID.Text.Trim()))
            {
                _filter.Add(TableDefinitions.PosCardActionsTd._PCA_CODE, this.txtID.Text);
            }

            if (this.ddlStatus.SelectedValue != "-1")
            {
                _filter.Add(TableDefinitions.PosCardActionsTd._PCA_STATUS, this.ddlStatus.SelectedValue);
            }

            if (!string.IsNullOrEmpty(this.txtDescription.Text.Trim()))
            {
                _filter.Add(TableDefinitions.PosCardActionsTd._PCA_DESC, this.txtDescription.Text);
            }
            _operationResult = CYREVIA.Mercury.DataObjects.PosCardActions.List(LocalInstance.ConnectionInfo, _filter, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));
            // On success ReturnObject is a Data holding both the table for the grid and the paging
            // info for the control. On failure nothing is rebound and only an alert appears.
            if (_operationResult.IsValid)
            {
                CYREVIA.Framework.DataBase.Data _data = (CYREVIA.Framework.DataBase.Data)_operationResult.ReturnObject;
                this.grdPos_CardActions.DataSource = _data.dataTable;
                this.grdPos_CardActions.DataBind();
                this.Wuc_Paginacao1.Paging(_data.paging);
            }
            else
            {
                this.MasterPage.JavaScriptAlert(_operationResult.GetErrorMessages(), MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// HasGrid and LoadHeader run on every request. The combo fill and first load run only when
        /// the page is not a postback, so postbacks keep the combo selection and grid from view
        /// state. Any exception here, including one from the data calls, becomes an error alert.
        /// </summary>
        private void Interface_LoadPage()
        {
            try
            {
                this.HasGrid = true;
                this.LoadHeader();

                if (!Page.IsPostBack)
                {
                    LoadComboStatus();
                    this.Interface_LoadPos_CardActionsList();                    
                }
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }

        } 
        #endregion

        #region [ Private Methods ]
        /// <summary>
        /// Cell 3 holds the status code. "A" and "I" become localized labels; any other text is
        /// left as it is.
        /// </summary>
        private void Status_Description(GridViewRow Row)
        {
            if (Row.Cells[3].Text == "A")
            {
                Row.Cells[3].Text = this.GetLocalResourceObject("SelectStatusActive").ToString();
            }
            else if (Row.Cells[3].Text == "I")
            {
                Row.Cells[3].Text = this.GetLocalResourceObject("SelectStatusInactive").ToString();
            }
        }
        #endregion

        #region [ Events ]
        #region [ Page ]
        protected void Page_Load(object sender, EventArgs e)
        {
            this.Interface_LoadPage();
        } 
        #endregion

        protected void btnFilter_Click(object sender, EventArgs e)
        {
            this.Interface_LoadPos_CardActionsList();
        }

        protected void btnInsertPosReceiptType_Click(object sender, EventArgs e)
        {
            Response.Redirect("Pos_CardActions_Form.aspx");
        }

        /// <summary>
        /// For "Edit", CommandArgument is a row index within the current grid, so the third visible
        /// row gives 2, and the record key is read from that row's hidRowId field. For "DeleteRow",
        /// CommandArgument is parsed as the record code itself.
        /// </summary>
        protected void grdPos_CardActions_RowCommand1(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "Edit")
            {
                string Location;
                int index = Convert.ToInt32(e.CommandArgument);

                GridViewRow selRow = grdPos_CardActions.Rows[index];
                HiddenField hidId = (HiddenField)selRow.FindControl("hidRowId");

                Location = this.MasterPage.BaseURL + "Seltefen/POSSys/Pos_CardActions_Form.aspx?RowEditId=" + hidId.Value;
                Response.Redirect(Location);
                
            }
            else if (e.CommandName == "DeleteRow")
            {
                decimal PosCardAction;
                CYREVIA.Mercury.DataObjects.OperationResult _operationResult = new CYREVIA.Mercury.DataObjects.OperationResult();

                // A non-numeric argument skips the delete and puts a REGISTER_NON_EXISTS exception
                // on the result, so it reaches the same IsValid check and alert as a failed
                // delete.
                if (decimal.TryParse(e.CommandArgument.ToString(), out PosCardAction))
                {
                    CYREVIA.Mercury.DataObjects.DataFieldCollection _filter = new DataFieldCollection();
                    _filter.Add(TableDefinitions.PosCardActionsTd._PCA_CODE, PosCardAction);
                    _operationResult = CYREVIA.Mercury.DataObjects.PosCardActions.Delete(LocalInstance.ConnectionInfo, _filter);
                }
                else
                {
                    _operationResult.OperationException = new SerializableException(new Exception("REGISTER_NON_EXISTS"));
                }

                if (_operationResult.IsValid)
                {
                    // The list is reloaded before the alert so the deleted row disappears, and
                    // paging goes back to page one.
                    Interface_LoadPos_CardActionsList();
                    this.MasterPage.JavaScriptAlert(_operationResult.GetOperationMessages(), MasterPages.BaseMaster.JavaScriptAlertType.Information);
                }
                else
                {
                    this.MasterPage.JavaScriptAlert(_operationResult.GetErrorMessages(), MasterPages.BaseMaster.JavaScriptAlertType.Error);
                }
            }
        }

        protected void grdPos_CardActions_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                Status_Description(e.Row);
            }
            // Cell 0 is hidden on every row type, header included, so the columns stay aligned.
            e.Row.Cells[0].Visible = false;
        }        

        protected void btnBack_Click(object sender, EventArgs e)
        {
            GoBackPage();
        }
        #endregion     
   
        /// <summary>
        /// The paging control calls this through IPaging. It reloads the page in atualpage using
        /// the filter boxes as they are now.
        /// </summary>
        public void PopulateSource(CYREVIA.Framework.DataBase.Data.Paging paging)
        {
            Interface_LoadPos_CardActionsList(this.Wuc_Paginacao1.atualpage);
        }

    }
}
