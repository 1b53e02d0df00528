/*
 * Lists POS product groups in a paged grid filtered by code, status, short description and long
 * description, with links to the form page for inserts and edits. On the first request Page_Load
 * fills the status combo and loads page one. After that the grid is rebuilt by Filter, by a row
 * delete, or by the paging control through PopulateSource. Each load sends the filled filter
 * fields to PosProdGroups.List for one page, binds the table and passes the paging data to
 * Wuc_Paginacao1. RowDataBound hides the first column and translates status codes.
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
    public class Pos_ProdGroups_List : BaseSeltefenPage, CYREVIA.Framework.DataBase.IPaging
    {
        #region [ Controls ]
        protected Button btnInsert;
        protected Literal litID;
        protected TextBox txtID;
        protected Literal litStatus;
        protected DropDownList ddlStatus;
        protected Literal litDescription;
        protected TextBox txtDescription;
        protected Literal litLongDescription;
        protected TextBox txtLongDescription;
        protected Button btnFilter;
        protected GridView grdPos_ProdGroups;
        protected uc_Paging Wuc_Paginacao1;
        protected HtmlGenericControl fdsFilterArea;
        #endregion

        #region [ Protected Methods ]
        /// <summary>
        /// "-1" means all statuses and is never sent as a filter. "A" and "I" are the stored codes
        /// that Status_Desciption translates.
        /// </summary>
        private void LoadComboStatus()
        {
            this.ddlStatus.Items.Clear();
            this.ddlStatus.Items.Add(new System.Web.UI.WebControls.ListItem(this.GetLocalResourceObject("StatusAll").ToString(), "-1"));
            this.ddlStatus.Items.Add(new System.Web.UI.WebControls.ListItem(this.GetLocalResourceObject("StatusActive").ToString(), "A"));
            this.ddlStatus.Items.Add(new System.Web.UI.WebControls.ListItem(this.GetLocalResourceObject("StatusInactive").ToString(), "I"));
        }

        /// <summary>
        /// Filter clicks and deletes use this overload, so they return to page one.
        /// </summary>
        private void Interface_LoadPos_ProdGroupsList()
        {
            Interface_LoadPos_ProdGroupsList(1);
        }

        /// <summary>
        /// Each non-blank box adds one field: the description box filters on the short description
        /// and the long-description box on the long one. Status adds a field unless it is "-1".
        /// Example: status "I", short description "Drinks" and the other boxes blank add two
        /// fields. The text is added untrimmed.
        /// </summary>
        private void Interface_LoadPos_ProdGroupsList(int pPage)
        {
            CYREVIA.Mercury.DataObjects.OperationResult _operationResult = new CYREVIA.Mercury.DataObjects.OperationResult();
            CYREVIA.Mercury.DataObjects.DataFieldCollection _filter = new DataFieldCollection();

            if (!string.IsNullOrEmpty(this.txtID.Text.Trim()))
            {
                _filter.Add(TableDefinitions.PosProdGroupsTd._PPG_CODE, this.txtID.Text);
            }

            if (this.ddlStatus.SelectedValue != "-1")
            {
                _filter.Add(TableDefinitions.PosProdGroupsTd._PPG_STATUS, this.ddlStatus.SelectedValue);
            }

            if (!string.IsNullOrEmpty(this.txtDescription.Text.Trim()))
            {
                _filter.Add(TableDefinitions.PosProdGroupsTd._PPG_SHORTDESC, this.txtDescription.Text);
            }

            if (!string.IsNullOrEmpty(this.txtLongDescription.Text.Trim()))
            {
                _filter.Add(TableDefinitions.PosProdGroupsTd._PPG_LONGDESC, this.txtLongDescription.Text);
            }

            _operationResult = CYREVIA.Mercury.DataObjects.PosProdGroups.List(LocalInstance.ConnectionInfo, _filter, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));
            // On success ReturnObject is a Data holding the table and the paging info. On failure
            // nothing is rebound and an error alert is shown.
            if (_operationResult.IsValid)
            {
                CYREVIA.Framework.DataBase.Data _data = (CYREVIA.Framework.DataBase.Data)_operationResult.ReturnObject;
                this.grdPos_ProdGroups.DataSource = _data.dataTable;
                this.grdPos_ProdGroups.DataBind();
                this.Wuc_Paginacao1.Paging(_data.paging);
            }
            else
            {
                this.MasterPage.JavaScriptAlert(_operationResult.GetErrorMessages(), MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Combo fill and the first load run only when the page is not a postback. Later requests
        /// keep the grid and the selection from view state. Exceptions become an error alert.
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
                    this.Interface_LoadPos_ProdGroupsList();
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
        /// Cell 4 holds the status code on this grid. "A" and "I" become localized labels; other
        /// text is left unchanged.
        /// </summary>
        protected void Status_Desciption(GridViewRow row)
        {
            if (row.Cells[4].Text == "A")
            {
                row.Cells[4].Text = GetLocalResourceObject("StatusActive").ToString();
            }
            else if (row.Cells[4].Text == "I")
            {
                row.Cells[4].Text = GetLocalResourceObject("StatusInactive").ToString();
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
            this.Interface_LoadPos_ProdGroupsList();
        }

        protected void btnInsert_Click(object sender, EventArgs e)
        {
            Response.Redirect("Pos_ProdGroups_Form.aspx");
        }

        /// <summary>
        /// "Edit" takes a row index, so the first visible row gives 0, and reads the key from that
        /// row's hidRowId field. "DeleteRow" takes the group code directly in CommandArgument.
        /// </summary>
        protected void grdPos_ProdGroups_RowCommand1(object sender, GridViewCommandEventArgs e)
        {

            if (e.CommandName == "Edit")
            {
                string Location;
                int index = Convert.ToInt32(e.CommandArgument);

                GridViewRow selRow = grdPos_ProdGroups.Rows[index];
                HiddenField hidId = (HiddenField)selRow.FindControl("hidRowId");

                Location = this.MasterPage.BaseURL + "Seltefen/POSSys/Pos_ProdGroups_Form.aspx?RowEditId=" + hidId.Value;
                Response.Redirect(Location);
            }
            else if (e.CommandName == "DeleteRow")
            {
                decimal ProdGroup;
                CYREVIA.Mercury.DataObjects.OperationResult _operationResult = new CYREVIA.Mercury.DataObjects.OperationResult();

                // A non-numeric argument skips the delete and attaches a REGISTER_NON_EXISTS
                // exception, so it goes through the same IsValid check and alert as a failed
                // delete.
                if (decimal.TryParse(e.CommandArgument.ToString(), out ProdGroup))
                {
                    CYREVIA.Mercury.DataObjects.DataFieldCollection _filter = new DataFieldCollection();
                    _filter.Add(TableDefinitions.PosProdGroupsTd._PPG_CODE, ProdGroup);
                    _operationResult = CYREVIA.Mercury.DataObjects.PosProdGroups.Delete(LocalInstance.ConnectionInfo, _filter);
                }
                else
                {
                    _operationResult.OperationException = new SerializableException(new Exception("REGISTER_NON_EXISTS"));
                }

                if (_operationResult.IsValid)
                {
                    // Reloading before the alert removes the deleted row and resets paging to page
                    // one.
                    Interface_LoadPos_ProdGroupsList();
                    this.MasterPage.JavaScriptAlert(_operationResult.GetOperationMessages(), MasterPages.BaseMaster.JavaScriptAlertType.Information);
                }
                else
                {
                    this.MasterPage.JavaScriptAlert(_operationResult.GetErrorMessages(), MasterPages.BaseMaster.JavaScriptAlertType.Error);
                }
            }
        }

        protected void grdPos_ProdGroups_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                Status_Desciption(e.Row);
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
        /// The paging control calls this through IPaging when the page changes. It reloads the page
        /// in atualpage using the filter boxes as they stand now.
        /// </summary>
        public void PopulateSource(CYREVIA.Framework.DataBase.Data.Paging paging)
        {
            Interface_LoadPos_ProdGroupsList(this.Wuc_Paginacao1.atualpage);
        }
    }
}
