/*
 * Lists POS main groups in a paged grid filtered by code, status, short and long description, and
 * handles edit and delete commands from the grid rows. Each filter is sent only when its text box
 * is not blank, or for status when the value is not "-1". The query returns a Data object whose
 * table feeds the grid and whose paging info feeds Wuc_Paginacao1. The pager calls back through
 * PopulateSource with its current page, while filtering and deleting reload from page 1. Edit
 * redirects to the form page with the row's hidden key, and delete parses the command argument as
 * the key.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;


namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class Pos_MainGroups_List : BaseSeltefenPage, IPaging
    {
        #region Methods

        private void LoadComboStatus()
        {
           ddlStatus.Items.Clear();
           ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("StatusAll").ToString(), "-1"));
           ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("StatusActive").ToString(), "A"));
           ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("StatusInactive").ToString(), "I"));
        }
       
        /// <summary>
        /// Filtering and reloading always restart at page 1.
        /// </summary>
        private void Interface_LoadPos_MainGroupsList()
        {
            Interface_LoadPos_MainGroupsList(1);
        }

        /// <summary>
        /// pPage counts from 1, and the page size comes from the validated settings converted to
        /// int.
        /// </summary>
        private void Interface_LoadPos_MainGroupsList(int pPage)
        {
            OperationResult objORResult = new OperationResult();
            DataFieldCollection objFieldCollection = new DataFieldCollection();

            // The trimmed text decides whether a filter applies, but the untrimmed text is what
            // gets sent.
            if (!string.IsNullOrEmpty(txtID.Text.Trim()))
                objFieldCollection.Add(TableDefinitions.PosMainGroupsTd._PMG_CODE, txtID.Text);
            if (ddlStatus.SelectedValue != "-1")  
                objFieldCollection.Add(TableDefinitions.PosMainGroupsTd._PMG_STATUS, ddlStatus.SelectedValue);
            if (!string.IsNullOrEmpty(txtDescription.Text.Trim()))
                objFieldCollection.Add(TableDefinitions.PosMainGroupsTd._PMG_SHORTDESC, txtDescription.Text);
            if (!string.IsNullOrEmpty(txtLongDescription.Text.Trim()))
                objFieldCollection.Add(TableDefinitions.PosMainGroupsTd._PMG_LONGDESC, txtLongDescription.Text);
                    
            objORResult = PosMainGroups.List(LocalInstance.ConnectionInfo, objFieldCollection, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));

            if (objORResult.IsValid)
            {
                Data data = (Data)objORResult.ReturnObject;
                this.grdPos_MainGroups.DataSource = data.dataTable;
                this.grdPos_MainGroups.DataBind();
                Wuc_Paginacao1.Paging(data.paging);
            }
            else
            {
                // A failed query leaves the grid and pager showing their previous contents and
                // reports the errors in an alert.
                MasterPage.JavaScriptAlert(objORResult.GetErrorMessages(), 0);
            }
        }

        private void Interface_LoadPage()
        {
            try
            {
                HasGrid = true;
                LoadHeader();

                if (!Page.IsPostBack)
                {
                    LoadComboStatus();
                    Interface_LoadPos_MainGroupsList();
                }
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, 0);
            }
        }

        /// <summary>
        /// Replaces the status code in the cell at index 4 with localized text; any value other
        /// than "A" or "I" is left as it is. This depends on the status sitting in that column.
        /// </summary>
        protected void Status_Desciption(GridViewRow row)
        {
            if (row.Cells[4].Text == "A")
                row.Cells[4].Text = GetLocalResourceObject("StatusActive").ToString();
            else if (row.Cells[4].Text == "I")
                row.Cells[4].Text = GetLocalResourceObject("StatusInactive").ToString();
        }

        #endregion

        #region Events

        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }

        protected void btnFilter_Click(object sender, EventArgs e)
        {
            Interface_LoadPos_MainGroupsList();
        }

        protected void btnInsert_Click(object sender, EventArgs e)
        {
            Response.Redirect(@"Pos_MainGroups_Form.aspx");
        }

        protected void grdPos_MainGroups_RowCommand1(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "Edit")
            {
                string vvVarPath;

                // CommandArgument is the row index within the grid's current Rows, and the key is
                // read from that row's hidden field.
                int vvIndex = Convert.ToInt32(e.CommandArgument);
                GridViewRow vvGridViewRow = this.grdPos_MainGroups.Rows[vvIndex];
                HiddenField vvHiddenField = (HiddenField)vvGridViewRow.FindControl("hidRowId");

                // The form URL is built from MasterPage.BaseURL and carries the key as RowEditId,
                // which the form reads to enter edit mode.
                vvVarPath = this.MasterPage.BaseURL + (@"Seltefen/POSSys/Pos_MainGroups_Form.aspx?RowEditId=" + vvHiddenField.Value);
                Response.Redirect(vvVarPath);
            }

            else if (e.CommandName == "DeleteRow")
            {
                OperationResult objORFamilyService = new OperationResult();

                decimal vrecOutput;
                // A non-numeric argument yields a result carrying a "REGISTER_NON_EXISTS"
                // exception, so the error alert runs and nothing is deleted.
                if (Decimal.TryParse(e.CommandArgument.ToString(), out vrecOutput))
                {
                    //Delete PosMainGroups
                    DataFieldCollection objFieldsTypesCollection = new DataFieldCollection();
                    // Add PK
                    objFieldsTypesCollection.Add(TableDefinitions.PosMainGroupsTd._PMG_CODE, vrecOutput);
                   
                    objORFamilyService = PosMainGroups.Delete(LocalInstance.ConnectionInfo, objFieldsTypesCollection);
                }
                else
                {
                    objORFamilyService.OperationException = new SerializableException(new Exception("REGISTER_NON_EXISTS"));
                }

                if (objORFamilyService.IsValid)
                {
                    // After a successful delete the list is reloaded from page 1, and then the
                    // operation messages are shown.
                    Interface_LoadPos_MainGroupsList();
                    MasterPage.JavaScriptAlert(objORFamilyService.GetOperationMessages(), 1);
                }
                else
                {
                    MasterPage.JavaScriptAlert(objORFamilyService.GetErrorMessages(), 0);
                }
            }
        }

        protected void grdPos_MainGroups_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
                Status_Desciption(e.Row);

            // Hides the first column on every row type, header and footer included, not only on
            // data rows.
            e.Row.Cells[0].Visible = false;

        }

        protected void btnBack_Click(object sender, EventArgs e)
        {
            GoBackPage();
        }

        #endregion

        #region IPaging Members

        /// <summary>
        /// Called by the pager with its current page; the filters are read again from the controls
        /// as they stand.
        /// </summary>
        public void PopulateSource(Data.Paging paging)
        {
            Interface_LoadPos_MainGroupsList(this.Wuc_Paginacao1.atualpage);
        }

        #endregion
    }
}
