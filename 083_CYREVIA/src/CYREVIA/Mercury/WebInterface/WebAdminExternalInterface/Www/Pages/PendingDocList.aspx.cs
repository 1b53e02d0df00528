/*
 * Lists pending documents in a paged grid that can be filtered by description, and links to the
 * form page for inserting or editing. The first request loads the current page. The filter button
 * reloads from page 1, and the pager control calls PopulateSource through IPaging to reload
 * whatever page it now shows. Each load sends the filters, the page number and the configured page
 * size to PendingDoc.List, then binds the returned table to the grid and the paging data to the
 * pager.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

//Standards
using System.Web.Profile;

using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{

    public partial class PendingDocList : BaseSeltefenPage, IPaging
    {
        #region Global members

        /// <summary>
        /// Set by ApplyPermissions on every request before any binding, and read in RowDataBound to
        /// decide whether edit buttons stay active.
        /// </summary>
        bool _gCanEdit;

        #endregion

        #region Private method

        private void ApplyPermissions()
        {
            btnInsert.Enabled = true;
            _gCanEdit = true;
        }

        private void InterfaceLoadList()
        {
            // Uses whichever page the pager control currently reports.
            InterfaceLoadList(this.Wuc_Paginacao1.atualpage);
        }

        private void InterfaceLoadList(int pPage)
        {
            //Prepare the filters
            DataFieldCollection filters = new DataFieldCollection();
            try
            {
                // Blank or whitespace-only text adds no filter, so every record is listed;
                // otherwise the untrimmed text is passed as the filter.
                if (!string.IsNullOrEmpty(txtPEND_DESCRIPTION.Text.Trim()))
                {
                    filters.Add(TableDefinitions.PendingDocTd._PEND_DESCRIPTION, txtPEND_DESCRIPTION.Text);
                }

                //Select list
                OperationResult result =  PendingDoc.List(LocalInstance.ConnectionInfo, filters, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));

                if (result.IsValid)
                {
                    Data data = (Data)result.ReturnObject;

                    gvPendingDoc.DataSource = data.dataTable;
                    gvPendingDoc.DataBind();

                    Wuc_Paginacao1.Paging(data.paging);
                    // The pager is hidden whenever the requested page comes back with no rows.
                    Wuc_Paginacao1.Visible = data.dataTable.Rows.Count > 0;
                }
                else { MasterPage.JavaScriptAlert(result.GetErrorMessages(), (byte)MessageType.Error); }
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, (byte)MessageType.Error);
            }
        }

        private void InterfaceLoadPage()
        {
            try
            {
                this.HasGrid = true;
                this.HasMaskedInput = true;
                this.HasCalendar = true;

                //Load master's headers
                LoadHeader();

                //Apply permissions after controls loaded
                ApplyPermissions();

                // On postbacks, list loading is left to the filter button and the pager, which
                // each choose the page to show.
                if (!Page.IsPostBack)
                {
                    InterfaceLoadList();                    
                }
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, (byte)MessageType.Error);
            }
        }

        #endregion

        #region Events

        protected void Page_Load(object sender, EventArgs e)
        {
            InterfaceLoadPage();
        }

        protected void btnFilter_Click(object sender, EventArgs e)
        {
            // A new filter may yield fewer pages, so the list restarts at page 1.
            InterfaceLoadList(1);
        }

        protected void btnInsert_Click(object sender, EventArgs e)
        {
            // Redirects without a RowEditId, so the form opens in insert mode.
            Response.Redirect("PendingDocForm.aspx");
        }

        protected void gvPendingDoc_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "Edit")
            {
                string gUrlPage = MasterPage.BaseURL;
                gUrlPage += "Seltefen/Admin/User/PendingDocForm.aspx?RowEditId=";
                // CommandArgument is read as a row index within the grid's current rows, and the
                // first cell's text becomes the id; for example, argument "2" takes the third
                // row's first cell.
                gUrlPage += gvPendingDoc.Rows[Convert.ToInt16(e.CommandArgument)].Cells[0].Text;
                Response.Redirect(gUrlPage);
            }
        }

        protected void gvPendingDoc_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                var btnEdit = (ImageButton)e.Row.FindControl("btnEdit");
                // Edit buttons are greyed out and disabled only when _gCanEdit is false; rows
                // without the button are skipped.
                if ((btnEdit != null) && !_gCanEdit)
                {
                    btnEdit.ImageUrl = "~/Images/relat_b_disabled.gif";
                    btnEdit.Enabled = false;
                }
            }
        }

        public void PopulateSource(Data.Paging paging)
        {
            // The paging argument is not used; the page number is read from the pager control
            // itself.
            InterfaceLoadList(Wuc_Paginacao1.atualpage);
        }

        #endregion
    }
}
