using System;
using System.Data;
using System.Web;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.WebControls;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class RechargeValidityGroupsList : BaseSeltefenPage, System.Web.SessionState.IRequiresSessionState, CYREVIA.Framework.DataBase.IPaging    
    {
        #region "Properties"

        /// <summary>
        /// Propriedade Profile - representa a página correspondente ao cenário
        /// </summary>
        protected new DefaultProfile Profile
        {
            get { return (DefaultProfile)Context.Profile; }
        }

        /// <summary>
        /// Propriedade AplicationInstance - representa a instância da aplicação correspondente ao cenário
        /// </summary>
        protected new HttpApplication ApplicationInstance
        {
            get { return Context.ApplicationInstance; }
        }

        #endregion

        #region "Interface"

        /// <summary>
        /// Interface que faz a chamada da listagem da grid.
        /// </summary>
        private void Interface_LoadRechargeValidityGroupsList()
        {
            Interface_LoadRechargeValidityGroupsList(Wuc_Paginacao1.atualpage);
        }

        /// <summary>
        /// Interface que faz a chamada para a listagem da grid.
        /// </summary>
        /// <param name="pPage">Int</param>   
        private void Interface_LoadRechargeValidityGroupsList(int pPage)
        {
            OperationResult lOperationResult = new OperationResult();
            DataFieldCollection lDataFieldCollection = new DataFieldCollection();
            
            //Procura
            if (!String.IsNullOrEmpty(txtId.Text.Trim()))
                lDataFieldCollection.Add(TableDefinitions.RechargeValidityGroupsTd._RVG_ID, txtId.Text);

            if (!String.IsNullOrEmpty(txtDescricao.Text.Trim()))
                lDataFieldCollection.Add(TableDefinitions.RechargeValidityGroupsTd._RVG_DESC, txtDescricao.Text);

            if (!String.IsNullOrEmpty(txtQtDias.Text.Trim()))
                lDataFieldCollection.Add(TableDefinitions.RechargeValidityGroupsTd._RVG_DAYSTORECHARGE, txtQtDias.Text);

            // All filter boxes are optional here, so leaving them all empty lists every group,
            // unlike the bill list, which needs a filter.
            lOperationResult = RechargeValidityGroups.List(LocalInstance.ConnectionInfo, lDataFieldCollection, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));

            if (lOperationResult.IsValid)
            {
                var lData = (CYREVIA.Framework.DataBase.Data)lOperationResult.ReturnObject;
                grdRechargeValidityGroupsList.DataSource = lData.dataTable;
                grdRechargeValidityGroupsList.DataBind();

                if (lData.dataTable.Rows.Count > 0)
                {                    
                    Wuc_Paginacao1.Visible = true;
                    Wuc_Paginacao1.Paging(lData.paging);
                }
                else
                {
                    Wuc_Paginacao1.Visible = false;
                }
            }
            else
            {
                MasterPage.JavaScriptAlert(lOperationResult.GetErrorMessages());
            }
        }

        /// <summary>
        /// Interface responsável em gerenciar o carregamento de uma página.  
        /// </summary>
        private void Interface_LoadPage()
        {
            try
            {
                //habilita a grid na página no client
                HasGrid = true;
                //Adiciona a validação na página
                HasValidation = true;
                //Carrega o cabeçalho
                LoadHeader();
                //Adiciona o java script da grid na página
                MasterPage.AddJavaScript("Pages/Admin/RechargeValidityGroupsList.js");

                //Inclui o método que inicializa a página                
                MasterPage.AddJavaScriptBodyOnLoad("PageIni();");

                //Verifica se a página ja foi carregada com todas classes
                if (!Page.IsPostBack)
                {
                    // The list is loaded only on the first request; after that the filter button
                    // and the pager reload it.
                    Interface_LoadRechargeValidityGroupsList();
                }
            }
            catch (Exception ex)
            {
                //Escreve mensagem de erro na tela
                MasterPage.JavaScriptAlert(ex.Message);
            }
        }

        #endregion

        #region "Events"

        /// <summary>
        /// Evento que trata as inclusões de linhas da grid, como os botões das grid (Editar, Deletar). 
        /// Recebe um objeto e os argumentos do evento, dispara esteevento assim que ocorrer um evento da grid referente a RowCommand ou seja as ações da grid.
        /// O evento separa cada ação através do nome do comando e ação a ser feita através da Row.
        /// </summary>
        /// <param name="pSender">Object</param>
        /// <param name="pEvent">GridViewCommandEventArgs</param> 
        protected void grdRechargeValidityGroups_RowCommand(object pSender, GridViewCommandEventArgs pEvent)
        {
            if (pEvent.CommandName == "Edit")
            {
                string url;

                //Converte o evento da grid para int.
                int InstanceKeyInRow = Convert.ToInt32(pEvent.CommandArgument);

                //Seleciona uma Linha da Grid para Obtemos a Row. 
                GridViewRow gdRVG = grdRechargeValidityGroupsList.Rows[InstanceKeyInRow];
                //Declara uma variável de hidden field 
                HiddenField hidPRVId = (HiddenField)gdRVG.FindControl("hidRowId");
                //Declara uma parametro que é passado na url do navegador na url para abrir o formulario.
                url = MasterPage.BaseURL + "Seltefen/Admin/RechargeValidityGroupsForm.aspx?RowEditId=" + hidPRVId.Value;
                //Respnse para requisição no server.
                Response.Redirect(url);
            }
        }

        /// Evento que trata as inclusões de linhas pré-definidas da grid. 
        /// Recebe um objeto e os argumentos do evento, dispara esteevento assim que ocorrer um evento da grid referente a RowDataBound,
        /// ou seja antes de carregar/exibir a linha na tela.
        /// O evento separa cada ícone da grid através da sua Row, isso nos permite colocar em cada ícone o seu javascript, alterar o comportamento da 
        ///grid conforme determinada regra, etc.         
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">GridViewCommandEventArgs</param>  
        protected void grdRechargeValidityGroups_RowDataBound(object sender, GridViewRowEventArgs e)
        {

            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                DataRowView drv = (DataRowView)e.Row.DataItem;
                               
            }
             
        }

        /// <summary>
        /// Evento que dispara nomomento que a página é carregada.
        /// Recebe um objeto e os argumentos do evento, dispara este evento assim que página é carregada no servidor, inicializa algumas propriedades do sistema.        
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">EventArgs</param> 
        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }

        /// <summary>
        /// Evento que dispara no momento do click no botão de realiza a consulta / filtro.
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">EventArgs</param> 
        protected void btnFilter_Click(object sender, EventArgs e)
        {
            Interface_LoadRechargeValidityGroupsList(1);
        }

        /// <summary>
        /// Evento que dispara no momento do click no botão de Voltar.
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">EventArgs</param> 
        protected void btnBack_Click(object sender, EventArgs e)
        {
            GoBackPage();
        }

        public void PopulateSource(CYREVIA.Framework.DataBase.Data.Paging paging)
        {
            // Called by the pager control; it reloads the current page with the filter values
            // posted on this request.
            Interface_LoadRechargeValidityGroupsList(Wuc_Paginacao1.atualpage);
        }

        #endregion
    }
}
