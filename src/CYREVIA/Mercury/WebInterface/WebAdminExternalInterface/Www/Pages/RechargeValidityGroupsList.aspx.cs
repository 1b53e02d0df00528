/*
 * Shows recharge validity groups in a paged grid, filtered by an optional id, description and
 * number of days. The first load and the filter button both load page 1, and the paging control
 * calls PopulateSource to load its current page with the same filters. The Edit row command reads
 * the record id from a hidden field in the row and redirects to RechargeValidityGroupsForm.aspx
 * with it as RowEditId.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;

using CYREVIA.Mercury.DataObjects;
using CYREVIA.Framework.DataBase;
using System.Data;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class RechargeValidityGroupsList : BaseSeltefenPage, IPaging
    {
        #region Métodos de carregamento de informações

        /// <summary>
        /// Carrega a grid de RechargeValidityGroupsList
        /// </summary>
        private void Interface_LoadRechargeValidityGroupsList()
        {
            // This overload always loads the first page, so a new filter starts from the
            // beginning of its result.
            Interface_LoadRechargeValidityGroupsList(1);
        }

        /// <summary>
        /// Carrega a grid de RechargeValidityGroupsList com paginação
        /// </summary>
        /// <param name="pPage">página a ser posicionada</param>
        private void Interface_LoadRechargeValidityGroupsList(int pPage)
        {
            OperationResult Result = new OperationResult();
            DataFieldCollection parameter = new DataFieldCollection();

            // Each filter is added only when its box is not blank, and it is passed as raw text;
            // with all boxes blank, the list is unfiltered.
            if (!string.IsNullOrEmpty(txtId.Text.Trim()))
            {
                parameter.Add(TableDefinitions.RechargeValidityGroupsTd._RVG_ID, txtId.Text);
            }
            if (!string.IsNullOrEmpty(txtDescricao.Text.Trim()))
            {
                parameter.Add(TableDefinitions.RechargeValidityGroupsTd._RVG_DESC, txtDescricao.Text);
            }
            if (!string.IsNullOrEmpty(txtQtDias.Text.Trim()))
            {
                parameter.Add(TableDefinitions.RechargeValidityGroupsTd._RVG_DAYSTORECHARGE, txtQtDias.Text);
            }


            // The paged List overload returns Data, which holds the page's rows in dataTable and
            // the pager state in paging.
            Result = RechargeValidityGroups.List(LocalInstance.ConnectionInfo, parameter, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));

            if (Result.IsValid)
            {
                CYREVIA.Framework.DataBase.Data Dados = (CYREVIA.Framework.DataBase.Data)Result.ReturnObject;

                grdRechargeValidityGroupsList.DataSource = Dados.dataTable;
                grdRechargeValidityGroupsList.DataBind();

                // The pager is shown only when the page has rows; an empty result just hides it,
                // with no alert.
                if (Dados.dataTable.Rows.Count > 0)
                {
                    Wuc_Paginacao1.Visible = true;
                    Wuc_Paginacao1.Paging(Dados.paging);
                }
                else
                {
                    Wuc_Paginacao1.Visible = false;
                }
            }
            else
            {
                MasterPage.JavaScriptAlert(Result.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
                return;
            }
        }

        #endregion

        #region Métodos de inicialização

        /// <summary>
        /// Rotina de execução especifica da página junto com o Page_Load padrão
        /// </summary>
        private void Interface_LoadPage()
        {
            try
            {
                HasGrid = true;
                HasValidation = true;
                LoadHeader();
                MasterPage.AddJavaScript("Pages/Admin/RechargeValidityGroupsList.js");
                MasterPage.AddJavaScriptBodyOnLoad("PageIni();");

                // On postbacks the grid is reloaded only by the filter button or the pager.
                if (!Page.IsPostBack)
                {
                    Interface_LoadRechargeValidityGroupsList();
                }
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }

        #endregion

        #region Metodos de eventos

        protected void grdRechargeValidityGroups_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "Edit")
            {
                string sURL;
                // CommandArgument is converted to an index into the grid's currently bound Rows;
                // it is a position on this page, not a record id.
                int Index = Convert.ToInt32(e.CommandArgument);
                GridViewRow gRow = grdRechargeValidityGroupsList.Rows[Index];
                // The record id comes from the row's hidden field hidRowId, not from the row
                // position.
                HiddenField hidRowId = (HiddenField)gRow.FindControl("hidRowId");

                // The id is passed as RowEditId, which the form reads on its first load to fill
                // its fields.
                sURL = MasterPage.BaseURL + "Seltefen/Admin/RechargeValidityGroupsForm.aspx?RowEditId=" + hidRowId.Value;
                Response.Redirect(sURL);

            }
        }

        protected void grdRechargeValidityGroups_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                DataRowView drv = (DataRowView)e.Row.DataItem;
            }
        }

        /// <summary>
        /// Evento executado sempre que a página for carregada
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }

        /// <summary>
        /// Evento de click do botão btnFilter (Pesquisar)
        /// </summary>
        protected void btnFilter_Click(object sender, EventArgs e)
        {
            // A new filter always restarts at page 1.
            Interface_LoadRechargeValidityGroupsList();
        }

        /// <summary>
        /// Evento de click do botão btnBack (Voltar)
        /// </summary>
        protected void btnBack_Click(object sender, EventArgs e)
        {
            GoBackPage();
        }
        #endregion

        #region IPaging Members

        /// <summary>
        /// Método que pagina o datagrid
        /// </summary>
        /// <param name="paging">Objeto Paginacao utilizado para carregar a grid/combo</param>
        public void PopulateSource(Data.Paging paging)
        {
            // The paging argument is ignored; the pager's current page is loaded using whatever is
            // in the filter boxes now.
            Interface_LoadRechargeValidityGroupsList(Wuc_Paginacao1.atualpage);
        }

        #endregion
    }
}
