/*
 * Shows user export batches in a paged GridView, filtered by batch date and lot id, and links each
 * batch to frmUserExportList. Page_Load binds the first page only on the initial request. After
 * that, the search button restarts at page 1 and the pager callback rebinds the pager's current
 * page. Each bound row has its date reformatted, and a Consultar command redirects with that row's
 * hidden id as the RowId query value.
 */
using CYREVIA.Mercury.DataObjects;
using System;
using System.Collections.Generic;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using System.Configuration;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;
using System.Data;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class frmUserExportBatchList : BaseSeltefenPage, IRequiresSessionState, IPaging
    {

        #region CONTROLS

        protected Literal litDateUSREB;
        protected TextBox txtDateUSREB;
        protected Literal litLot;
        protected TextBox txtLot;
        protected Button btnResearch;
        protected GridView gvUserExportBatch;
        protected uc_Paging Wuc_Paginacao1;
        protected System.Web.UI.HtmlControls.HtmlGenericControl fdsFilterArea; 

        #endregion


        #region EVENTS

        /// <summary>
        /// Page_Load
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }

        #endregion

        #region REGION INTERFACE

        /// <summary>
        /// Load
        /// </summary>
        private void Interface_LoadPage()
        {
            // Script and header registration run on every request, but the list loads only on the
            // first; later binds come from a search or a page change. Any error is shown as a
            // client alert.
            try
            {

                this.MasterPage.AddJavaScript("Pages/frmUserExportBatchList.js");
                HasGrid = true;
                LoadHeader();
                this.MasterPage.AddJavaScriptBodyOnLoad("PageIni();"); 

                if (!this.Page.IsPostBack)
                {
                    Interface_LoadUserExportBatchList();
                }
            }
            catch (Exception error)
            {
                this.MasterPage.JavaScriptAlert(error.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }

        private void Interface_LoadUserExportBatchList()
        {
            // Rebinds the page the pager currently shows.
            Interface_LoadUserExportBatchList(this.Wuc_Paginacao1.atualpage);
        }

        /// <summary>
        /// Adds a date filter for an exact dd/MM/yyyy value and a lot filter for non-empty text,
        /// then asks UserExportBatch.List for one page of PageSize rows.
        /// </summary>
        private void Interface_LoadUserExportBatchList(int pPage)
        {

            OperationResult ObjOperationResult = new OperationResult();
            DataFieldCollection objDataField = new DataFieldCollection();

            if (!string.IsNullOrEmpty(txtDateUSREB.Text.Trim()))
            {
                try
                {
                    // A value that does not match the pattern clears the box and is left out of
                    // the filter.
                    var d = DateTime.ParseExact(txtDateUSREB.Text, "dd/MM/yyyy", null);
                    objDataField.Add(TableDefinitions.UserExportBatchTd._USREB_DATE, d);
                }
                catch
                {
                    txtDateUSREB.Text = string.Empty;
                }
            }

            // The lot text is tested after trimming but added untrimmed.
            if (!string.IsNullOrEmpty(txtLot.Text.Trim()))
                objDataField.Add(TableDefinitions.UserExportBatchTd._USREB_ID, txtLot.Text);

            ObjOperationResult = UserExportBatch.List(LocalInstance.ConnectionInfo, objDataField, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));
            if (ObjOperationResult.IsValid)
            {
                Data objData = (Data)ObjOperationResult.ReturnObject;
                gvUserExportBatch.DataSource = objData.dataTable;
                gvUserExportBatch.DataBind();
                // The pager receives the paging data returned with this page, so its links match
                // this query.
                Wuc_Paginacao1.Paging(objData.paging);
            }
            else
            {
                this.MasterPage.JavaScriptAlert(Extensions.GetErrorMessages(ObjOperationResult), BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Pager callback; the argument is not read, and the page number comes from atualpage.
        /// </summary>
        public void PopulateSource(Data.Paging paging)
        {
            Interface_LoadUserExportBatchList(this.Wuc_Paginacao1.atualpage);
        }

        #endregion

       
        #region EVENTS

        protected void btnResearch_Click(object sender, EventArgs e)
        {
            // Starts at page 1, so a new filter never requests a page past its end.
            Interface_LoadUserExportBatchList(1);
        }

        protected void gvUserExportBatch_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            try
            {
                if (e.Row.RowType == DataControlRowType.DataRow)
                {
                    // A null date column gives an empty string here, which leaves the label as the
                    // grid bound it.
                    var USREB_DATE = DataBinder.Eval(e.Row.DataItem, "USREB_DATE").ToString();
                    var colUSREB_DATE = (Label)e.Row.FindControl("colUSREB_DATE");
                    if (!string.IsNullOrEmpty(USREB_DATE))
                        colUSREB_DATE.Text = Convert.ToDateTime(USREB_DATE).ToString(ConfigurationManager.AppSettings["DateOutPutConfig"].ToString());
                }
            }
            catch (Exception error)
            {
                // Any formatting error propagates to the page.
                throw error;
            }
        }

        protected void gvUserExportBatch_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "Consultar")
            {
                // Reads the command argument as a row index into the grid's current Rows.
                int gvUserExportBatchRow = Convert.ToInt32(e.CommandArgument);
                GridViewRow row = gvUserExportBatch.Rows[gvUserExportBatchRow];
                HiddenField hidRowEditId = (HiddenField)row.FindControl("hidRowId");
                // Passes the row's hidden id unchanged as the RowId query value; Response.Redirect
                // then ends the current response.
                string strURL = this.MasterPage.BaseURL + "Seltefen/IntegrZalriTro/frmUserExportList.aspx?RowId=" + hidRowEditId.Value;
                Response.Redirect(strURL);
            }
        }

        #endregion
    }
}
