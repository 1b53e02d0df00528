using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;
namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages {
    using System;
    using System.Data;
    using System.Web.UI.WebControls;
    using CYREVIA.Framework.DataBase;
    using CYREVIA.Mercury.DataObjects;
    using CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;
    
    
    /// <summary>
    /// Interface de Usuário para exibição do histórico de pedidos.
    /// </summary>
    public class OrderHistoryCardList : BaseSeltefenPage, System.Web.SessionState.IRequiresSessionState, CYREVIA.Framework.DataBase.IPaging {
        
        protected global::System.Web.UI.WebControls.Literal litCard;
        
        protected global::System.Web.UI.WebControls.TextBox txtCardNumber;
        
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rqdCardNumber;
        
        protected global::System.Web.UI.WebControls.CustomValidator cstCardDigit;
        
        protected global::System.Web.UI.WebControls.Button btnRsearch;
        
        protected global::System.Web.UI.WebControls.GridView grdOrderHistory;
        
        protected global::CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls.uc_Paging Wuc_Paginacao1;
        
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl fdsFilterArea;
        
        protected new global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        protected new global::System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }
        
        /// <summary>
        /// Carregar o histórico de pedidos para uma dada carteira numa dada página.
        /// </summary>
        /// <param name="pPage">Página</param>
        private void Interface_LoadOrderHistoryCardList(int pPage) {
            try  {

				OperationResult ret = new OperationResult();
    			DataFieldCollection criterios = new DataFieldCollection();

				//Verifica o dígito da carteira
				if (!Card.ValidityCardDigit(txtCardNumber.Text.Trim()))
                {
					this.MasterPage.JavaScriptAlert(GetLocalResourceObject("InvalidCardNumber").ToString());
					// An invalid check digit stops here before any database call, so the grid
					// keeps whatever it showed before.
					return;
				}

				//Verifica a existência da carteira
				if (!Card.CardExists(txtCardNumber.Text.Trim(), LocalInstance.ConnectionInfo))
                {
					this.MasterPage.JavaScriptAlert(GetLocalResourceObject("CardNumberNotFound").ToString());
					// The existence check runs only after the check digit passes, so the database
					// is queried only for well-formed numbers.
					return;
				}

				//Verifica se o campo de texto está nulo ou não, efetuando a consulta.
                if (!string.IsNullOrEmpty(this.txtCardNumber.Text.Trim()))
                {
                    //Quebra o Numero de Cartão
                    string cartaoNro = this.txtCardNumber.Text.Trim();
                    // Both '-' and '.' are accepted as separators; the number must yield at least
                    // three parts, otherwise indexing part [2] throws and ends up as an alert.
                    string[] vetNroCartao = cartaoNro.Split('-', '.');

                    //Atribui o Split a variavel do tipo string
                    string SNR = vetNroCartao[2].ToString();

                    //Valida a quantidade de caracteres e mantém os últimos 8 caracteres caso precise
                    if (SNR.TrimStart('0').Length <= 8)
                        vetNroCartao[2] = vetNroCartao[2].ToString().Substring(vetNroCartao[2].ToString().Length - 8, 8);
                    else
                        vetNroCartao[2] = vetNroCartao[2].ToString().TrimStart('0');


                    // Each part must parse as a decimal; non-numeric text throws FormatException,
                    // which reaches the user only as an alert.
                    criterios.Add(TableDefinitions.RechargeOrderDtTd._ISS_ID, Convert.ToDecimal(vetNroCartao[0]));
                    criterios.Add(TableDefinitions.RechargeOrderDtTd._CD_ID, Convert.ToDecimal(vetNroCartao[1]));
                    criterios.Add(TableDefinitions.RechargeOrderDtTd._CRD_SNR, Convert.ToDecimal(vetNroCartao[2]));

    				// Page size comes from settings and must be an integer string; pPage is
    				// 1-based, as the search button always asks for page 1.
    				ret = RechargeOrderMt.OrderHistoryCardList(LocalInstance.ConnectionInfo, criterios, pPage, System.Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));

                    //Verifica se foi bem sucedida
                    if (ret.IsValid)
                    {
                        Data dados = (Data)ret.ReturnObject;
                        grdOrderHistory.DataSource = dados.dataTable;
                        grdOrderHistory.DataBind();

                        Wuc_Paginacao1.Paging(dados.paging);
                        // The pager is hidden when the current page has no rows, matching the
                        // hidden state set on first load.
                        this.Wuc_Paginacao1.Visible = (dados.dataTable.Rows.Count > 0);
                    }
                    else
                    {
                        this.MasterPage.JavaScriptAlert(ret.GetErrorMessages());
                    }

                }
                
            } catch (Exception ex) {

                this.MasterPage.JavaScriptAlert(ex.Message);
            }
        }
        
        #region Load page

        /// <summary>
        /// Carregar inicialização da página.
        /// </summary>
        private void Interface_LoadPage() {

            try {

                // These flags and the header must be set on every request, including postbacks,
                // before the page renders.
                this.HasGrid = true;
                this.HasMaskedInput = true;
                this.LoadHeader();

                // Hidden only on first load; on postbacks visibility is left to the last search
                // result.
                if (!Page.IsPostBack) {

                    // gridView nao tem resultado
                    this.Wuc_Paginacao1.Visible = false;
                }
            }
            catch (Exception ex){

                this.MasterPage.JavaScriptAlert(ex.Message);
            }
        }

        #endregion

        #region Load Screen

        /// <summary>
        /// Page_Load
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e) {
        
            Interface_LoadPage();
        }
        #endregion

        #region Button events
        
        /// <summary>
        /// Executa o evento click do botão btnResearch, fazendo uma consulta no histórico de pedidos.
        /// </summary>
        /// <param name="sender">Objeto do tipo System.Object</param>
        /// <param name="e">Objeto do tipo System.EventArgs</param>
        protected void btnResearch_Click(object sender, EventArgs e) {

            //Carregar o histórico de pedidos
            this.Interface_LoadOrderHistoryCardList(1);
        }
        #endregion

        #region Gridview Events

        /// <summary>
        /// Executa o evento RowDataBound do GridView grdOrderHistory.
        /// </summary>
        /// <param name="sender">Objeto do tipo System.Object</param>
        /// <param name="e">Objeto do tipo System.Web.UI.WebControls.GridViewRowEventArgs</param>
        protected void grdOrderHistory_RowDataBound(object sender, GridViewRowEventArgs e) {

            try {

                if (e.Row.RowType == DataControlRowType.DataRow) {

                    DataRowView dado = (DataRowView)e.Row.DataItem;

                    TableCell cellValor = e.Row.Cells[2];

                    // Cell 2 must hold the raw amount text as bound by the grid; it is reformatted
                    // as currency in the configured UI culture, so a culture whose decimal
                    // separator differs from the server's could misread the value.
                    cellValor.Text = String.Format(new System.Globalization.CultureInfo(LocalInstance.ValidatedSettings.UICulture), "{0:c}", Convert.ToDecimal(e.Row.Cells[2].Text));

                    if (dado["ROM_REMOTEORDERDATE"] != DBNull.Value) {  
                        // Dates are formatted day/month/year regardless of the UI culture used for
                        // the amount; null dates keep the grid's default text.
                        e.Row.Cells[1].Text = Convert.ToDateTime(dado["ROM_REMOTEORDERDATE"]).ToString("dd/MM/yyyy");
                    }
                    if (dado["ROM_MEMODATE"] != DBNull.Value) {
                        e.Row.Cells[3].Text = Convert.ToDateTime(dado["ROM_MEMODATE"]).ToString("dd/MM/yyyy");
                    }

                    if (dado["ROM_STATUS"] != DBNull.Value)
                    {
                        // The status column holds a single character whose code is cast straight
                        // to the enum; a value not defined in the enum yields a number with no
                        // description.
                        CYREVIA.Mercury.DataObjects.OrderStatusType tipoStatus = (CYREVIA.Mercury.DataObjects.OrderStatusType) (Convert.ToChar(dado["ROM_STATUS"]));
                        e.Row.Cells[4].Text = CYREVIA.Framework.Text.Enumeration.GetDescription(tipoStatus);
                    }
                }
            }
            catch (Exception ex) {

                this.MasterPage.JavaScriptAlert(ex.Message);
            }
        }
        #endregion

        #region uc_Paging


        /// <summary>
        /// Interface de paginação
        /// </summary>
        /// <param name="paging">resultado da consulta do filtro informado</param>
        void IPaging.PopulateSource(Data.Paging paging) {

            try {

                // Paging reloads using the same text box value, so changing the card number and
                // then paging queries the new card, not the one originally searched.
                this.Interface_LoadOrderHistoryCardList(Wuc_Paginacao1.atualpage);
            }
            catch (Exception ex) {

                this.MasterPage.JavaScriptAlert(ex.Message);
            }

        }
        #endregion
    }
}
