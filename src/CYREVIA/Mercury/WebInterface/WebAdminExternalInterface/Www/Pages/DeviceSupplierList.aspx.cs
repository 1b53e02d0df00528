/*
 * Lists device suppliers in a paged grid that can be filtered by code and name. Each request
 * applies permissions, but only the first request loads the list. After that, the filter button
 * reloads from page 1, and the paging control calls PopulateSource to reload its current page.
 * RowDataBound formats each row and turns off the edit button without edit permission. The "Edit"
 * command opens DeviceSupplierForm with the first cell's value as RowEditId.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Data;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;
using WebAdminExternalInterfaces = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class DeviceSupplierList : BaseSeltefenPage, IRequiresSessionState, IPaging
    {
        /// <summary>
        /// Edit permission is cached here by ApplyPermissions so that RowDataBound can use it for
        /// each row during DataBind.
        /// </summary>
        private bool gCanEdit;

        #region Methods

        /// <summary>
        /// Refina as permissões necessárias para esse tipo de cadastro.
        /// </summary>
        private void ApplyPermissions()
        {
            this.btnInsert.Enabled = Permissions.CanInsert(1497);
            this.gCanEdit = Permissions.CanEdit(1497);
        }

        /// <summary>
        /// Lista os registros.
        /// </summary>
        private void Interface_LoadList()
        {
            // Reloads the page the paging control currently holds.
            Interface_LoadList(this.Wuc_Paginacao1.atualpage);
        }

        /// <summary>
        /// Lista os registros.
        /// </summary>
        /// <param name="pPage">Página atual da PagedDataSource.</param>
        private void Interface_LoadList(int pPage)
        {
            OperationResult wResult;
            DataFieldCollection wFilters = new DataFieldCollection();
            try
            {
                // Blank filter boxes are left out, so with both empty every record is requested.
                if (!string.IsNullOrEmpty(this.txtDSU_CODE.Text.Trim()))
                {
                    wFilters.Add(TableDefinitions.DeviceSupplierTd._DSU_CODE, this.txtDSU_CODE.Text);
                }

                if (!string.IsNullOrEmpty(this.txtDSU_NAME.Text.Trim()))
                {
                    // The name filter is upper-cased, matching how the form stores names, while
                    // the code filter is passed as typed.
                    wFilters.Add(TableDefinitions.DeviceSupplierTd._DSU_NAME, this.txtDSU_NAME.Text.ToUpper());
                }

                // The call takes the requested page and the configured page size, and returns both
                // the rows and the paging data used below.
                wResult = WebAdminExternalInterfaces.DeviceSupplier.List(LocalInstance.ConnectionInfo, wFilters, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));
                if (wResult.IsValid)
                {
                    var wData = (Data)wResult.ReturnObject;

                    this.grdDeviceSupplier.DataSource = wData.dataTable;
                    this.grdDeviceSupplier.DataBind();

                    this.Wuc_Paginacao1.Paging(wData.paging);
                    // The pager is hidden when the returned page has no rows.
                    Wuc_Paginacao1.Visible = (wData.dataTable.Rows.Count > 0);
                }
                else
                {
                    MasterPage.JavaScriptAlert(wResult.GetErrorMessages(), MasterPages.BaseMaster.JavaScriptAlertType.Error);
                }
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Método que carrega a tela
        /// </summary>
        private void Interface_LoadPage()
        {
            try
            {
                HasGrid = true;
                HasMaskedInput = true;
                LoadHeader();
                // Runs before any list load so gCanEdit is set by the time DataBind raises
                // RowDataBound.
                ApplyPermissions();
                // On postbacks the grid is not rebound here; filter and paging events reload it
                // when needed.
                if (!Page.IsPostBack)
                {
                    Interface_LoadList();
                }
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }
        #endregion

        #region [ Event methods ]

        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }

        protected void btnFilter_Click(object sender, EventArgs e)
        {
            // A new filter always restarts at page 1, since the old page number may not exist in
            // the new result.
            Interface_LoadList(1);
        }

        protected void btnInsert_Click(object sender, EventArgs e)
        {
            Response.Redirect("DeviceSupplierForm.aspx");
        }

        protected void grdDeviceSupplier_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "Edit")
            {
                // Converte o argumento do comando para um número inteiro (índice da linha).
                var rowIndex = Convert.ToInt32(e.CommandArgument);
                // Obtém a linha da GridView com base no índice.
                var row = grdDeviceSupplier.Rows[rowIndex];
                // Constrói a URL para a página de edição, passando o ID do registro como parâmetro.
                var redirectURL = MasterPage.BaseURL + "Seltefen/Admin/DeviceSupplier/DeviceSupplierForm.aspx?RowEditId=" + row.Cells[0].Text;
                // Redireciona o usuário para a página de edição.
                Response.Redirect(redirectURL);
            }
        }

        protected void grdDeviceSupplier_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                var drv = (DataRowView)e.Row.DataItem;

                // Cells 3 and 2 depend on the column order in the markup. A stored status such as
                // "A" becomes resource key STATUS_A, the same key the form uses.
                e.Row.Cells[3].Text = Convert.ToDateTime(drv[TableDefinitions.DeviceSupplierTd._DSU_REGDATE.Name]).ToString(LocalInstance.ValidatedSettings.DateOutPut);
                e.Row.Cells[2].Text = GetLocalResourceObject("STATUS_" + drv[TableDefinitions.DeviceSupplierTd._DSU_STATUS.Name]).ToString();

                // Desabilita o botão de edição se o usuário não tiver permissão.
                var btnEdit = (ImageButton)e.Row.FindControl("btnEdit");
                // Rows without an edit button are skipped by the null check.
                if ((btnEdit != null) && !this.gCanEdit)
                {
                    btnEdit.ImageUrl = "~/Images/relat_b_disabled.gif";
                    btnEdit.Enabled = false;
                }
            }
        }

        protected void btnBack_Click(object sender, EventArgs e)
        {
            GoBackPage();
        }

        /// <summary>
        /// Populates the source.
        /// </summary>
        /// <param name="paging">The paging.</param>
        public void PopulateSource(Data.Paging paging)
        {
            // Called through IPaging when the user changes page. It rebuilds the list from the
            // control's current page using the filter text currently in the boxes.
            Interface_LoadList(this.Wuc_Paginacao1.atualpage);
        }

        #endregion

    }
}
