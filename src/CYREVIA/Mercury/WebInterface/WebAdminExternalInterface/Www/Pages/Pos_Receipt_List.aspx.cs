/*
 * A filtered, paged list of POS receipts with edit and delete commands per row.
 * Interface_LoadPos_ReceiptList(page) turns the filter controls into a DataFieldCollection and
 * asks PosReceipt.List for one page. It then binds the grid and passes the paging info to the
 * Wuc_Paginacao1 pager. The pager calls back through IPaging.PopulateSource with its current page.
 * Filtering, deleting and the first load all restart at page 1.
 */
using System;
using System.Data;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls;
using System.Web.UI.WebControls;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class Pos_Receipt_List : BaseSeltefenPage, IPaging
    {
        #region Private Methods

        /// <summary>
        /// "-1" stands for "all statuses" and is the value Interface_LoadPos_ReceiptList treats as
        /// no filter.
        /// </summary>
        private void LoadComboStatus()
        {
            ddlStatus.Items.Clear();
            ddlStatus.Items.Add(new System.Web.UI.WebControls.ListItem(base.GetLocalResourceObject("StatusAll").ToString(), "-1"));
            ddlStatus.Items.Add(new System.Web.UI.WebControls.ListItem(base.GetLocalResourceObject("StatusActive").ToString(), DataObjects.RegStatus.Active.ToString()));
            ddlStatus.Items.Add(new System.Web.UI.WebControls.ListItem(base.GetLocalResourceObject("StatusInactive").ToString(), DataObjects.RegStatus.Inactive.ToString()));
        }

        /// <summary>
        /// Replaces the raw status code in the fourth cell with its localized label. Codes other
        /// than Active or Inactive are left as they are.
        /// </summary>
        protected void Status_Desciption(GridViewRow row)
        {
            if (row.Cells[3].Text == DataObjects.RegStatus.Active.ToString())
                row.Cells[3].Text = base.GetLocalResourceObject("StatusActive").ToString();
            else if (row.Cells[3].Text == DataObjects.RegStatus.Inactive.ToString())
                row.Cells[3].Text = base.GetLocalResourceObject("StatusInactive").ToString();
        } 

        private void Interface_LoadPos_ReceiptList()
        {
            Interface_LoadPos_ReceiptList(1);
        }

        /// <summary>
        /// Empty code or description boxes and the "-1" status add no filter. The page size comes
        /// from the validated settings.
        /// </summary>
        private void Interface_LoadPos_ReceiptList(int pPage)
        {
            OperationResult operationResult = new OperationResult();
            DataFieldCollection mFilters = new DataFieldCollection();
            Data mAuthorizers;
            if (!string.IsNullOrEmpty(txtID.Text.Trim()))
                mFilters.Add(TableDefinitions.PosReceiptTd._PR_CODE, txtID.Text);
            if (ddlStatus.SelectedValue != "-1")
                mFilters.Add(TableDefinitions.PosReceiptTd._PR_STATUS, ddlStatus.SelectedValue);
            if (!string.IsNullOrEmpty(txtShortDescription.Text.Trim()))
                mFilters.Add(TableDefinitions.PosReceiptTd._PR_DESC, txtShortDescription.Text);

            operationResult = DataObjects.PosReceipt.List(LocalInstance.ConnectionInfo, mFilters, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));

            //verifica se realizou ação
            if (operationResult.IsValid == true)
            {
                // The result holds both the page's rows and the paging data the pager needs.
                mAuthorizers = (Data)operationResult.ReturnObject;
                grdPos_Receipt.DataSource = mAuthorizers.dataTable;
                grdPos_Receipt.DataBind();
                Wuc_Paginacao1.Paging(mAuthorizers.paging);
            }
            else
            {
                MasterPage.JavaScriptAlert(operationResult.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
            }
        }

        private void Interface_LoadPage()
        {
            try
            {
                base.HasGrid = true;
                base.LoadHeader();

                if (!Page.IsPostBack)
                {
                    this.LoadComboStatus();

                    this.Interface_LoadPos_ReceiptList();
                }
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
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
            this.Interface_LoadPos_ReceiptList();
        }

        protected void btnInsertPosReceipt_Click(object sender, EventArgs e)
        {
            Response.Redirect("Pos_Receipt_Form.aspx");
        }

        /// <summary>
        /// For Edit, CommandArgument is the grid row index. The record code is then read from that
        /// row's hidden hidRowId, and the browser is sent to the form with it as RowEditId.
        /// </summary>
        protected void grdPos_Receipt_RowCommand1(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "Edit")
            {
                string mUrlPerformaceLog;
                int mGridRowIndex;

                mGridRowIndex = Convert.ToInt32(e.CommandArgument);
                GridViewRow mGridViewRow = grdPos_Receipt.Rows[mGridRowIndex];
                HiddenField mRowEditId = (HiddenField)mGridViewRow.FindControl("hidRowId");
                mUrlPerformaceLog = MasterPage.BaseURL + "Seltefen/POSSys/Pos_Receipt_Form.aspx?RowEditId=" + mRowEditId.Value;
                Response.Redirect(mUrlPerformaceLog);
            }
            else if (e.CommandName == "DeleteRow")
            {
                OperationResult mOperationResult = new OperationResult();

                decimal gRowEditId;
                // For DeleteRow, CommandArgument is expected to be the receipt code itself. A
                // value that does not parse as a decimal records a REGISTER_NON_EXISTS exception
                // on the result instead of calling Delete.
                if (decimal.TryParse(e.CommandArgument.ToString(), out gRowEditId))
                {
                    DataFieldCollection mColumns = new DataFieldCollection();
                    mColumns.Add(TableDefinitions.PosReceiptTd._PR_CODE, gRowEditId);
                    mOperationResult = DataObjects.PosReceipt.Delete(LocalInstance.ConnectionInfo, mColumns);
                }
                else
                {
                    mOperationResult.OperationException = new SerializableException(new Exception("REGISTER_NON_EXISTS"));
                }

                if (mOperationResult.IsValid == true)
                {
                    // The list reloads from page 1 before the success message is shown.
                    this.Interface_LoadPos_ReceiptList();
                    MasterPage.JavaScriptAlert(mOperationResult.GetOperationMessages(), BaseMaster.JavaScriptAlertType.Success);
                }
                else
                {
                    MasterPage.JavaScriptAlert(mOperationResult.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
                }
            }
        }

        protected void grdPos_Receipt_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            switch (e.Row.RowType)
            {
                case DataControlRowType.DataRow:
                    this.Status_Desciption(e.Row);
                    break;
            }
            // Runs for every row type, so the first column is hidden in the header as well as in
            // the data rows.
            e.Row.Cells[0].Visible = false;
        }

        protected void btnBack_Click(object sender, EventArgs e)
        {
            GoBackPage();
        }

        /// <summary>
        /// The paging argument is not used; the page number is read from the pager control.
        /// </summary>
        public void PopulateSource(Data.Paging paging)
        {
            this.Interface_LoadPos_ReceiptList(Wuc_Paginacao1.atualpage);
        }

        #endregion
    }
}
