/*
 * Shows pending documents in a paged grid, filtered by description, with buttons to add a document
 * or edit one. Each load sets the master page's script flags, loads the header and sets the edit
 * permission. The grid is filled on the first load, on filter (starting again at page 1) and when
 * the pager control calls PopulateSource. The edit command redirects to the form, using the first
 * cell of the clicked row as the id.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.Library;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls;
using System.Data;
using System.Collections.Generic;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class PendingDocList : BaseSeltefenPage, IPaging
    {
        private const byte AlertError = 0;

        /// <summary>
        /// Read by RowDataBound to decide whether edit buttons stay enabled; it is set on each load
        /// before any binding in that load.
        /// </summary>
        private bool _gCanEdit;
        #region *** Methods ***

        /// <summary>
        /// Insert and edit are enabled for every user.
        /// </summary>
        private void ApplyPermissions()
        {
            btnInsert.Enabled = true;
            _gCanEdit = true;
        }

        /// <summary>
        /// Popula o Grid;
        /// </summary>
        private void InterfaceLoadList()
        {
            // Reloads whichever page the pager control currently shows.
            InterfaceLoadList(Wuc_Paginacao1.atualpage);
        }
        /// <summary>
        /// Busca as informações e popula o grid;
        /// </summary>
        /// <param name="pPage">Página para trazer os resultados do grid;</param>
        private void InterfaceLoadList(int pPage)
        {
            OperationResult orBusca;
            DataFieldCollection dcWhere = new DataFieldCollection();

            try
            {
                // A blank or whitespace-only filter adds no condition; when a filter is set, the
                // untrimmed text is used as its value.
                if (!string.IsNullOrEmpty(this.txtPEND_DESCRIPTION.Text.Trim())) 
                    dcWhere.Add(TableDefinitions.PendingDocTd._PEND_DESCRIPTION, txtPEND_DESCRIPTION.Text);

                // The page size comes from the settings and is converted to int for the query.
                orBusca = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.PendingDoc.List(Www.LocalInstance.ConnectionInfo, dcWhere, pPage, Convert.ToInt32(Www.LocalInstance.ValidatedSettings.PageSize));

                if (orBusca.IsValid)
                {
                    Data dListPending = (Data)orBusca.ReturnObject;

                    gvPendingDoc.DataSource = dListPending.dataTable;
                    gvPendingDoc.DataBind();

                    //Colocando os labels de Paginação;
                    Wuc_Paginacao1.Paging(dListPending.paging);
                    // The pager is hidden when the returned page has no rows.
                    Wuc_Paginacao1.Visible = dListPending.dataTable.Rows.Count > 0;
                }
                else //Mostra Valores de Retorno Erro:
                    this.MasterPage.JavaScriptAlert(Extensions.GetErrorMessages(orBusca), AlertError);
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, AlertError);                
            }
        }

        #endregion

        #region *** Events ***

        /// <summary>
        /// Popula página de cadastro das condições do grid;
        /// </summary>
        private void InterfaceLoadPage()
        {
            try
            {
                //Parametro para carregar Gid em baseMaster
                HasGrid = true;
                HasMaskedInput = true;
                HasCalendar = true;
                LoadHeader();
                ApplyPermissions();
              
                // The list loads only on first request; postbacks rebind through the filter, pager
                // or view state.
                if (!IsPostBack)
                {
                    InterfaceLoadList();
                }
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, AlertError);
            }
        }
        
        protected void Page_Load(object sender, EventArgs e)
        {
            InterfaceLoadPage();
        }

        protected void btnFilter_Click(object sender, EventArgs e)
        {
            // A new filter always starts again at page 1.
            InterfaceLoadList(1);
        }

        protected void btnInsert_Click(object sender, EventArgs e)
        {
            this.Response.Redirect("PendingDocForm.aspx");
        }

        protected void gvPendingDoc_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "Edit")
            {
                string linkEdit = this.MasterPage.BaseURL;
                linkEdit += "Seltefen/Admin/User/PendingDocForm.aspx?RowEditId=";                
                // CommandArgument is the row index, and cell 0 must hold the id as plain text,
                // since its Text is appended to the query string.
                linkEdit += gvPendingDoc.Rows[Convert.ToInt16(e.CommandArgument)].Cells[0].Text;

                this.Response.Redirect(linkEdit);
            }
        }

        protected void gvPendingDoc_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                ImageButton btnEdit = (ImageButton)e.Row.FindControl("btnEdit");

                // A missing btnEdit control is skipped; the image and the enabled state are
                // changed together.
                if (btnEdit != null && !_gCanEdit)
                {
                    btnEdit.ImageUrl = "~/Images/relat_b_disabled.gif";
                    btnEdit.Enabled = false;
                }
            }
        }

        /// <summary>
        /// The pager calls this to refresh; the paging argument is not read, and the page number
        /// comes from the pager control itself.
        /// </summary>
        public void PopulateSource(Data.Paging paging)
        {
            InterfaceLoadList(Wuc_Paginacao1.atualpage);
        }

        #endregion *** Events ***
    }
}
