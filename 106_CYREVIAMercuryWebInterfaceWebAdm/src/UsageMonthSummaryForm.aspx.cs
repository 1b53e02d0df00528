using System;
using System.Web;
using System.Web.Profile;
using System.Web.UI;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class RechargeValidityGroupsForm : BaseSeltefenPage, System.Web.SessionState.IRequiresSessionState
    {
        /// <summary>
        /// Set only while the first load reads the query string; it is not kept across postbacks.
        /// </summary>
        private decimal gRowEditId = 0;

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
        /// Interface que salva, nesse caso esse método insere um novo registro caso ele não exista e atualiza caso já exista.
        /// </summary>
        private void Interface_SaveRegister()
        {
            OperationResult lOperationResult = new OperationResult();
            DataFieldCollection lDataFieldCollection = new DataFieldCollection();

            //para atualizar
            if (txtID.Text.DBToDecimal() > 0)
                lDataFieldCollection.Add(TableDefinitions.RechargeValidityGroupsTd._RVG_ID, txtID.Text.DBToDecimal());

            if (!String.IsNullOrEmpty(txtDescricao.Text.Trim()))
                lDataFieldCollection.Add(TableDefinitions.RechargeValidityGroupsTd._RVG_DESC, txtDescricao.Text.ToUpper().DBToString());
            else
                lDataFieldCollection.Add(TableDefinitions.RechargeValidityGroupsTd._RVG_DESC, null);

            if (!String.IsNullOrEmpty(txtQtDias.Text.Trim()))
                lDataFieldCollection.Add(TableDefinitions.RechargeValidityGroupsTd._RVG_DAYSTORECHARGE, txtQtDias.Text.DBToDecimal());
            else
                lDataFieldCollection.Add(TableDefinitions.RechargeValidityGroupsTd._RVG_DAYSTORECHARGE, null);

            // The registration date and user are written on every save, so an update overwrites
            // the earlier values.
            lDataFieldCollection.Add(TableDefinitions.RechargeValidityGroupsTd._RVG_REGDATE, DateTime.Now);
            lDataFieldCollection.Add(TableDefinitions.RechargeValidityGroupsTd._RVG_REGUSER, SessionUser.Name);

            lOperationResult = RechargeValidityGroups.SaveRegister(LocalInstance.ConnectionInfo, lDataFieldCollection);
            
            if (lOperationResult.IsValid)
            {
                MasterPage.JavaScriptAlert(lOperationResult.GetOperationMessages(), 1);
            }
            else
            {
                MasterPage.JavaScriptAlert(lOperationResult.GetErrorMessages(), 0);
            }
        }

        /// <summary>
        /// Interface que responsável pelo carregamento de uma página.  
        /// </summary>
        private void Interface_LoadPage()
        {
            try
            {
                //Adiciona a validação na página
                HasValidation = true;
                //Carrega o cabeçalho
                LoadHeader();
                //Adiciona o java script da grid na página
                MasterPage.AddJavaScript("Pages/Admin/RechargeValidityGroupsForm.js");

                //Inclui o método que inicializa a página                
                MasterPage.AddJavaScriptBodyOnLoad("PageIni();");

                //Verifica se a página ja foi carregada com todas classes
                if (!Page.IsPostBack)
                {
                    //Verifica se existe parametro para edição.
                    if (Request.QueryString["RowEditId"] != null && !string.IsNullOrEmpty(Request.QueryString["RowEditId"].ToString()))
                    {
                        // The id read from the query string goes into txtID, and that box is what
                        // a later save uses to decide on an update.
                        gRowEditId = Request.QueryString["RowEditId"].DBToDecimal();
                        txtID.Text = gRowEditId.ToString();
                        PrepareToUpdate();
                    }
                }
            }
            catch (Exception ex)
            {
                //Escreve mensagem de erro na tela
                MasterPage.JavaScriptAlert(ex.Message);
            }
        }

        /// <summary>
        /// Método que filtra e preenche o formulário em caso de edição
        /// </summary>
        private void PrepareToUpdate()
        {
            OperationResult lOperationResult;
            System.Data.DataTable drv;

            DataFieldCollection lDataFieldCollection = new DataFieldCollection();
            lDataFieldCollection.Add(TableDefinitions.RechargeValidityGroupsTd._RVG_ID, txtID.Text);

            lOperationResult = RechargeValidityGroups.List(LocalInstance.ConnectionInfo, lDataFieldCollection);

            if (lOperationResult.IsValid)
            {
                drv = (System.Data.DataTable)lOperationResult.ReturnObject;
                if (drv.Rows.Count > 0)
                {
                    // A field that is null or empty leaves its text box unchanged, so the form
                    // keeps whatever it held before.
                    if (!String.IsNullOrEmpty(drv.Rows[0][TableDefinitions.RechargeValidityGroupsTd._RVG_DESC.Name].ToString()))
                        txtDescricao.Text = drv.Rows[0][TableDefinitions.RechargeValidityGroupsTd._RVG_DESC.Name].ToString();

                    if (!String.IsNullOrEmpty(drv.Rows[0][TableDefinitions.RechargeValidityGroupsTd._RVG_DAYSTORECHARGE.Name].ToString()))
                        txtQtDias.Text = drv.Rows[0][TableDefinitions.RechargeValidityGroupsTd._RVG_DAYSTORECHARGE.Name].ToString();

                    return;
                }
                else
                {
                    // An id with no matching record alerts the user but keeps the id in txtID, so
                    // saving still sends that id.
                    MasterPage.JavaScriptAlert(GetLocalResourceObject("REGISTER_NON_EXISTS").ToString(), 1);
                    return;
                }
            }
            else
            {
                MasterPage.JavaScriptAlert(lOperationResult.GetErrorMessages());
            }
        }

        #endregion

        #region "Events"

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
        /// Evento que dispara no momento do click no botão de Salvar.
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">EventArgs</param> 
        protected void btnSave_Click(object sender, EventArgs e)
        {
            Interface_SaveRegister();
        }

        /// <summary>
        /// Evento que dispara no momento do click no botão de Voltar.
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">EventArgs</param> 
        protected void btnBack_Click(object sender, EventArgs e)
        {
            string url = MasterPage.BaseURL + $"Seltefen/Admin/RechargeValidityGroupsList.aspx";

            Response.Redirect(url);
        }

        #endregion
    }
}
