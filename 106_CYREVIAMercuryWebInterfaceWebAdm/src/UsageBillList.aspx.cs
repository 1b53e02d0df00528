using System;
using System.Data;
using System.Web;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.WebControls;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls;
using CYREVIA.Framework.Text;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class UsageBillList : BaseSeltefenPage, System.Web.SessionState.IRequiresSessionState, CYREVIA.Framework.DataBase.IPaging    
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
        private void Interface_LoadUsagePlanBillClosure()
        {
            Interface_LoadUsagePlanBillClosureList(1);
        }

        /// <summary>
        /// Interface que faz a chamada para a listagem da grid.
        /// </summary> 
        private void Interface_LoadUsagePlanBillClosureList(int pPage)
        {
            OperationResult lOperationResult = new OperationResult();
            DataFieldCollection lDataFieldCollection = new DataFieldCollection();
            
            //Procura
            if (!String.IsNullOrEmpty(hidProviderId.Value.Trim()))
                lDataFieldCollection.Add(TableDefinitions.ScheduledPaymentTd._PRV_ID, hidProviderId.Value);

            // Dates go through as the raw text typed in; any parsing or format check is left to
            // the list query behind UsagePlanBillClosure.List.
            if (!String.IsNullOrEmpty(txtPayLimitDateIni.Text.Trim()))
                lDataFieldCollection.Add(TableDefinitions.UsagePlanBillClosureTd._UPBC_PAYLIMITDATE_MIN, txtPayLimitDateIni.Text);

            if (!String.IsNullOrEmpty(txtPayLimitDateEnd.Text.Trim()))
                lDataFieldCollection.Add(TableDefinitions.UsagePlanBillClosureTd._UPBC_PAYLIMITDATE_MAX, txtPayLimitDateEnd.Text);

            if (!String.IsNullOrEmpty(txtClosureDateIni.Text.Trim()))
                lDataFieldCollection.Add(TableDefinitions.UsagePlanBillClosureTd._UPBC_GENERATIONDATE_MIN, txtClosureDateIni.Text);

            if (!String.IsNullOrEmpty(txtClosureDateEnd.Text.Trim()))
                lDataFieldCollection.Add(TableDefinitions.UsagePlanBillClosureTd._UPBC_GENERATIONDATE_MAX, txtClosureDateEnd.Text);

            // The empty first status option has an empty value, so choosing it adds no status
            // filter.
            if (!String.IsNullOrEmpty(ddlStatus.SelectedValue.Trim()))
                lDataFieldCollection.Add(TableDefinitions.UsagePlanBillClosureTd._UPBC_STATUS, ddlStatus.SelectedValue);


            // Without at least one filter the list query is never run, so a blank filter form
            // shows the alert and leaves the grid as it was.
            if (lDataFieldCollection.Count == 0)
            {
                MasterPage.JavaScriptAlert(GetLocalResourceObject("FilterNotSelected").ToString());
                return;
            }
            else
            {
                // Carrega as Faturas
                lOperationResult = UsagePlanBillClosure.List(LocalInstance.ConnectionInfo, lDataFieldCollection, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));
            }

            if (lOperationResult.IsValid)
            {
                var lData = (CYREVIA.Framework.DataBase.Data)lOperationResult.ReturnObject;
                grdUsagePlanBillClosure.DataSource = lData.dataTable;
                grdUsagePlanBillClosure.DataBind();

                // The pager is shown only when the page has rows; an empty result hides both the
                // pager and the grid.
                if (lData.dataTable.Rows.Count > 0)
                {  
                    Wuc_Paginacao1.Visible = true;
                    Wuc_Paginacao1.Paging(lData.paging);
                }
                else
                {
                    Wuc_Paginacao1.Visible = false;
                }

                if (lData.dataTable.Rows.Count == 0)
                    grdUsagePlanBillClosure.Visible = false;
                else
                    grdUsagePlanBillClosure.Visible = true;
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
                //Adiciona o java script da grid na página
                MasterPage.AddJavaScript("Pages/Admin/UsageBillList.js");
                MasterPage.AddJavaScript("Pages/SearchPopUp.js");

                //Habilita a Grid
                HasGrid = true;
                HasCalendar = true;
                HasMaskedInput = true;
                //Carrega o cabeçalho
                LoadHeader();

                //Inclui o método que inicializa a página                
                MasterPage.AddJavaScriptBodyOnLoad("PageIni();");              

                //Verifica se a página ja foi carregada com todas classes
                if (!Page.IsPostBack)
                {
                    imgProviderSearch.ImageUrl = "~/Skin/" + MasterPage.SkinFolder + "/Img/ico_lista.gif";
                    imgProviderSearch.OnClientClick = "popUpSearchList('../WebProduct/ProviderSearchPopUp.aspx" +
                                                                    "?ParentFieldId=" + hidProviderId.ClientID +
                                                                    "&ParentFieldText=" + txtProvider.ClientID +
                                                              "','ProviderSearchPopUp');";

                    LoadComboStatus();

                    Wuc_Paginacao1.Visible = false;
                }
                // Refilled from the posted form on every request, because the provider popup sets
                // this box on the client and the text would otherwise be lost.
                txtProvider.Text = Request[txtProvider.UniqueID]; //Popup

            }
            catch (Exception ex)
            {
                //Escreve mensagem de erro na tela
                MasterPage.JavaScriptAlert(ex.Message);
            }
        }

        /// <summary>
        /// Load the status combo
        /// </summary>
        private void LoadComboStatus()
        {
            // AppendDataBoundItems keeps the items added by hand when DataBind runs.
            ddlStatus.AppendDataBoundItems = true;
            ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("optionSelect").ToString(), string.Empty));
            // Each option value is the status enum cast to a char, the same form that the row
            // binding reads back.
            ddlStatus.Items.Add(new ListItem(BillStatus.OPEN.GetDescription().ToString(), ((char)BillStatus.OPEN).ToString()));
            ddlStatus.Items.Add(new ListItem(BillStatus.DEBT.GetDescription().ToString(), ((char)BillStatus.DEBT).ToString()));
            ddlStatus.Items.Add(new ListItem(BillStatus.PAID.GetDescription().ToString(), ((char)BillStatus.PAID).ToString()));

            ddlStatus.DataBind();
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
        protected void grdUsagePlanBillClosure_RowCommand(object pSender, GridViewCommandEventArgs pEvent)
        {

        }

        /// Evento que trata as inclusões de linhas pré-definidas da grid. 
        /// Recebe um objeto e os argumentos do evento, dispara esteevento assim que ocorrer um evento da grid referente a RowDataBound,
        /// ou seja antes de carregar/exibir a linha na tela.
        /// O evento separa cada ícone da grid através da sua Row, isso nos permite colocar em cada ícone o seu javascript, alterar o comportamento da 
        ///grid conforme determinada regra, etc.         
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">GridViewCommandEventArgs</param>  
        protected void grdUsagePlanBillClosure_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.DataItem != null)
            {
                DataRowView drv = (DataRowView)e.Row.DataItem;

                // Cells 2 to 7 are read by position, so the column order in the markup must stay
                // generation date, due date, amount, payment date, paid amount, status.
                DateTime dataGeracao = Convert.ToDateTime(e.Row.Cells[2].Text);
                e.Row.Cells[2].Text = dataGeracao.ToString(LocalInstance.ValidatedSettings.DateOutPut);

                DateTime dataVencimento = Convert.ToDateTime(e.Row.Cells[3].Text);
                e.Row.Cells[3].Text = dataVencimento.ToString(LocalInstance.ValidatedSettings.DateOutPut);


                // A cell that is empty or not numeric makes Convert.ToDecimal throw here and stops
                // the row binding.
                e.Row.Cells[4].Text = String.Format(new System.Globalization.CultureInfo(LocalInstance.ValidatedSettings.UICulture), "{0:c}", Convert.ToDecimal(e.Row.Cells[4].Text));

                // The payment date is checked against DBNull in the data row, not in the cell
                // text, because a null value would not parse as a date.
                if (drv[TableDefinitions.ScheduledPaymentTd._SP_DTPAYMENT.Name] != System.DBNull.Value)
                {
                    DateTime dataPagamento = Convert.ToDateTime(e.Row.Cells[5].Text);
                    e.Row.Cells[5].Text = dataPagamento.ToString(LocalInstance.ValidatedSettings.DateOutPut);
                }
                else
                {
                    e.Row.Cells[5].Text = string.Empty;
                }

                // Status is stored as a single char and cast to BillStatus; it must match the char
                // values used for the status filter options.
                BillStatus status = (BillStatus)Convert.ToChar(drv[TableDefinitions.UsagePlanBillClosureTd._UPBC_STATUS.Name]);
                if (status == BillStatus.PAID)
                {
                    // Only paid bills show the paid amount; any other status shows zero in the
                    // local currency, whatever the column holds.
                    e.Row.Cells[6].Text = String.Format(new System.Globalization.CultureInfo(LocalInstance.ValidatedSettings.UICulture), "{0:c}", Convert.ToDecimal(e.Row.Cells[6].Text));
                }
                else
                {
                    e.Row.Cells[6].Text = String.Format(new System.Globalization.CultureInfo(LocalInstance.ValidatedSettings.UICulture), "{0:c}", 0);
                }


                e.Row.Cells[7].Text = status.GetDescription();
                

                HiddenField hidRowId = (HiddenField)e.Row.FindControl("hidRowId");
                string reportPath = "UsageBillSummary.rpt";
                string reportTitle = GetLocalResourceObject("ReportTitleInvoiceSummary").ToString();
                // The same formula string, holding the bill id from hidRowId, is used for both the
                // summary and the detailed report buttons.
                String reportFormulas = "UPBC_ID" + "=" + hidRowId.Value.ToString();


                ImageButton lImgButtonBillSummary = (ImageButton)e.Row.FindControl("imbBillSummary");
                lImgButtonBillSummary.Attributes.Add("style", "width:auto;height:auto;text-align:center;float:none;");
                lImgButtonBillSummary.ImageUrl = "~/Images/relat_b.gif";
                lImgButtonBillSummary.Attributes.Add("OnClick", "ViewReport('" + reportPath + "','" + reportTitle + "','" + reportFormulas + "');");

                // reportPath and reportTitle are reused from the summary button, so they must be
                // reassigned before the detail button is built.
                reportPath = "UsageBillDetail.rpt";
                reportTitle = GetLocalResourceObject("ReportTitleDetailedSummary").ToString();

                ImageButton lImgButtonBillDetail = (ImageButton)e.Row.FindControl("imbBillDetail");
                lImgButtonBillDetail.Attributes.Add("style", "width:auto;height:auto;text-align:center;float:none;");
                lImgButtonBillDetail.ImageUrl = "~/Images/relat_b.gif";
                lImgButtonBillDetail.Attributes.Add("OnClick", "ViewReport('" + reportPath + "','" + reportTitle + "','" + reportFormulas + "');");
                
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
            Interface_LoadUsagePlanBillClosure();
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
            // Called by the pager control; it reloads the page the control now holds, and the
            // paging argument is not used.
            Interface_LoadUsagePlanBillClosureList(Wuc_Paginacao1.atualpage);
        }

        #endregion
    }
}
