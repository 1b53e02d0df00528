/*
 * Shows the detail of one order in the web admin interface: its summary fields, a grid of the
 * cards in the order and a grid of its recharges. Page_Load runs the header setup and, on the
 * first request only, reads the order id from the query string into ViewState, which each loader
 * then uses as its only filter. Each loader calls a data-object query with that filter, a page
 * number and the configured page size, then binds the rows or alerts the error messages. Later
 * paging postbacks come back through PopulateSource, which reloads both grids from ViewState's id
 * and each pager's current page.
 */
#region Using

using System;
using System.Web.UI.WebControls;

using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;

using System.Data;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;

#endregion

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class OrderDetailForm : BaseSeltefenPage, IPaging
    {
        
        #region Interface



        /// <summary>
        /// Carrega a grade de cartões que fizeram parte do pedido
        /// </summary>
        private void Interface_LoadCardOrderMtList()
        {
            // Reloads the card grid at whatever page the card pager currently reports, so the page
            // number is kept by the pager control across calls.
            Interface_LoadCardOrderMtList(this.Wuc_PaginacaoCardOrder.atualpage);
        }
      
        /// <summary>
        /// Binds the card grid for one page of the order's cards, filtered by the order id held in
        /// ViewState by getQueryString.
        /// </summary>
        private void Interface_LoadCardOrderMtList(int pPage)
        {
            OperationResult opDetailData = new OperationResult();
            DataFieldCollection dfcTableOrder = new DataFieldCollection();
         
            // Seleciona os opcionais
            dfcTableOrder.Add(TableDefinitions.OrderMtTd._OD_ID, this.ViewState[TableDefinitions.OrderMtTd._OD_ID.Name]);
            // The page size setting is converted with Convert.ToInt32, so a non-numeric setting
            // throws here instead of returning an invalid result.
            opDetailData = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.CardOrderMt.List(LocalInstance.ConnectionInfo, dfcTableOrder, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));
            if (opDetailData.IsValid)
            {
                // On success the result carries a Data object whose dataTable holds the rows of
                // this page and whose paging holds the page state handed to the pager.
                CYREVIA.Framework.DataBase.Data data = (CYREVIA.Framework.DataBase.Data)opDetailData.ReturnObject;

                this.grdCardOrder.DataSource = data.dataTable;
                this.grdCardOrder.DataBind();
                // The pager and the card title stay at their markup defaults when the page has no
                // rows; only a non-empty result turns them on.
                if (data.dataTable.Rows.Count > 0)
                {
                    this.Wuc_PaginacaoCardOrder.Visible = true;
                    this.Wuc_PaginacaoCardOrder.Paging(data.paging);

                    this.litCardTitle.Visible = true;
                }

            }
            else        // Caso contrario, exibimos a mensagem de erro!
            {
                // A failed query leaves the grid unbound and reports the collected error messages
                // as a browser alert through the master page.
                this.getMasterPage().JavaScriptAlert(opDetailData.GetErrorMessages());
            }
        }

        
        /// <summary>
        /// Carrega a grade de recargas que fizeram parte do pedido
        /// </summary>

        private void Interface_LoadRechargeOrderMtList()
        {
            // Passes the page number reported by the card pager, Wuc_PaginacaoCardOrder, as this
            // overload's page.
            Interface_LoadRechargeOrderMtList(this.Wuc_PaginacaoCardOrder.atualpage);
        }

        /// <summary>
        /// Same pattern as the card list: order id from ViewState, the requested page and the
        /// configured page size, bound to the recharge grid.
        /// </summary>
        private void Interface_LoadRechargeOrderMtList(int pPage)
        {
            OperationResult opDetailData = new OperationResult();
            DataFieldCollection dfcTableOrder = new DataFieldCollection();

            // Seleciona os opcionais
            dfcTableOrder.Add(TableDefinitions.OrderMtTd._OD_ID, this.ViewState[TableDefinitions.OrderMtTd._OD_ID.Name]);
            opDetailData = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.RechargeOrderMt.List(LocalInstance.ConnectionInfo, dfcTableOrder, 
                pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));
            if (opDetailData.IsValid)
            {
                Data data = (Data)opDetailData.ReturnObject;

                this.grdRechargeOrder.DataSource = data.dataTable;
                this.grdRechargeOrder.DataBind();
                // Only the recharge pager is shown on a non-empty page; litRechargeTitle is not
                // touched here, unlike the card title in the card loader.
                if (data.dataTable.Rows.Count > 0)
                {
                    this.Wuc_PaginacaoRechargeOrder.Visible = true;
                    this.Wuc_PaginacaoRechargeOrder.Paging(data.paging); 
                }

            }
            else        // Caso contrario, exibimos a mensagem de erro!
            {
                this.getMasterPage().JavaScriptAlert(opDetailData.GetErrorMessages());
            }
        }
        

        /// <summary>
        /// Carrega as informações do pedido
        /// </summary>

        private void Interface_LoadRequestInformation()
        {
            // Passes the card pager's current page, although only the first row of the result is
            // read below.
            Interface_LoadRequestInformation(this.Wuc_PaginacaoCardOrder.atualpage);
        }

        /// <summary>
        /// Fills the summary labels from the first row of the request information query for the
        /// order in ViewState. Every field is checked against DBNull first and shows "-" when null,
        /// so a partly filled order still renders.
        /// </summary>
        private void Interface_LoadRequestInformation(int pPage)
        {
            OperationResult opDetailData = new OperationResult();
            DataFieldCollection dfcTableOrder = new DataFieldCollection();

            // Seleciona os opcionais
            dfcTableOrder.Add(TableDefinitions.OrderMtTd._OD_ID, this.ViewState[TableDefinitions.OrderMtTd._OD_ID.Name]);
            opDetailData = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.CardOrderMt.GetRequesteInformation(LocalInstance.ConnectionInfo, dfcTableOrder,
                pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));

            if (opDetailData.IsValid)
            {
                CYREVIA.Framework.DataBase.Data data = (CYREVIA.Framework.DataBase.Data)opDetailData.ReturnObject;

                // With zero rows every label keeps its markup text; no "-" placeholders are
                // written.
                if (data.dataTable.Rows.Count > 0)
                {
                 
                    // Money fields are turned into text, parsed back with Decimal.Parse and
                    // formatted with two decimals, so a stored 12.5 shows as "R$ 12.50".
                    if (data.dataTable.Rows[0][CYREVIA.Mercury.DataObjects.TableDefinitions.OrderMtTd._OD_ADMINTAX.Name] != DBNull.Value)
                    {
                        this.lblAdminTax.Text = String.Format("R$ {0:0.00}",
                        Decimal.Parse(data.dataTable.Rows[0][CYREVIA.Mercury.DataObjects.TableDefinitions.OrderMtTd._OD_ADMINTAX.Name].ToString()));
                    }
                    else
                    {
                        this.lblAdminTax.Text = "-";
                    }
                    // Date columns are shown with the value's default ToString, without a fixed
                    // format.
                    if (data.dataTable.Rows[0][CYREVIA.Mercury.DataObjects.TableDefinitions.OrderMtTd._OD_PAYDATE.Name] != DBNull.Value)
                    {
                        this.lblDayPay.Text = data.dataTable.Rows[0][CYREVIA.Mercury.DataObjects.TableDefinitions.OrderMtTd._OD_PAYDATE.Name].ToString();
                    }
                    else 
                    {
                        this.lblDayPay.Text = "-";
                    }

                    if (data.dataTable.Rows[0][CYREVIA.Mercury.DataObjects.TableDefinitions.OrderMtTd._OD_DATE.Name] != DBNull.Value)
                    {
                        this.lblDate.Text = data.dataTable.Rows[0][CYREVIA.Mercury.DataObjects.TableDefinitions.OrderMtTd._OD_DATE.Name].ToString();
                    }
                    else
                    {
                        this.lblDate.Text = "-";
                    }


                    if (data.dataTable.Rows[0][CYREVIA.Mercury.DataObjects.TableDefinitions.OrderMtTd._OD_LIBDATE.Name] != DBNull.Value)
                    {
                        this.lblMemoDate.Text = data.dataTable.Rows[0][CYREVIA.Mercury.DataObjects.TableDefinitions.OrderMtTd._OD_LIBDATE.Name].ToString();
                    }
                    else
                    {
                        this.lblMemoDate.Text = "-";
                    }

                    // The order number prefers the recharge receipt number; only when that column
                    // is null does it fall back to the card order id, and "-" when both are null.
                    if (data.dataTable.Rows[0][CYREVIA.Mercury.DataObjects.TableDefinitions.RechargeOrderMtTd._ROM_RECEIPTNBR.Name] != DBNull.Value)
                    {
                        this.lblOrderNumber.Text = data.dataTable.Rows[0][CYREVIA.Mercury.DataObjects.TableDefinitions.RechargeOrderMtTd._ROM_RECEIPTNBR.Name].ToString();
                    }
                    else if (data.dataTable.Rows[0][CYREVIA.Mercury.DataObjects.TableDefinitions.CardOrderMtTd._COM_ID.Name] != DBNull.Value)
                    {
                        this.lblOrderNumber.Text = data.dataTable.Rows[0][CYREVIA.Mercury.DataObjects.TableDefinitions.CardOrderMtTd._COM_ID.Name].ToString();
                    }
                    else
                    {
                        this.lblOrderNumber.Text = "-";
                    }



                    if (data.dataTable.Rows[0][CYREVIA.Mercury.DataObjects.TableDefinitions.ProviderTd._PRV_DESC.Name] != DBNull.Value)
                    {
                        this.lblProviderDesc.Text = data.dataTable.Rows[0][CYREVIA.Mercury.DataObjects.TableDefinitions.ProviderTd._PRV_DESC.Name].ToString();
                    }
                    else
                    {
                        this.lblProviderDesc.Text = "-";
                    }


                    if (data.dataTable.Rows[0][CYREVIA.Mercury.DataObjects.TableDefinitions.OrderMtTd._PRV_ID.Name] != DBNull.Value)
                    {
                        this.lblProviderID.Text = data.dataTable.Rows[0][CYREVIA.Mercury.DataObjects.TableDefinitions.OrderMtTd._PRV_ID.Name].ToString();
                    }
                    else
                    {
                        this.lblProviderID.Text = "-";
                    }
                    
                    

                    if (data.dataTable.Rows[0][CYREVIA.Mercury.DataObjects.TableDefinitions.OrderMtTd._OD_VALUE.Name] != DBNull.Value)
                    {
                        this.lblValue.Text = String.Format("R$ {0:0.00}",
                        Decimal.Parse(data.dataTable.Rows[0][CYREVIA.Mercury.DataObjects.TableDefinitions.OrderMtTd._OD_VALUE.Name].ToString()));
                    }
                    else
                    {
                        this.lblValue.Text = "-";
                    }


                    // The billet value and billet tax come from the scheduled payment columns of
                    // the same joined row, so both are "-" when the order has no scheduled
                    // payment.
                    if (data.dataTable.Rows[0][CYREVIA.Mercury.DataObjects.TableDefinitions.ScheduledPaymentTd._SP_VALUE.Name] != DBNull.Value)
                    {
                        this.lblBilletValue.Text = String.Format("R$ {0:0.00}",
                        Decimal.Parse(data.dataTable.Rows[0][CYREVIA.Mercury.DataObjects.TableDefinitions.ScheduledPaymentTd._SP_VALUE.Name].ToString()));
                    }
                    else
                    {
                        this.lblBilletValue.Text = "-";
                    }

                    if (data.dataTable.Rows[0][CYREVIA.Mercury.DataObjects.TableDefinitions.ScheduledPaymentTd._SP_VALORBOLETO.Name] != DBNull.Value)
                    {
                        this.lblBilletTax.Text = String.Format("R$ {0:0.00}",
                        Decimal.Parse(data.dataTable.Rows[0][CYREVIA.Mercury.DataObjects.TableDefinitions.ScheduledPaymentTd._SP_VALORBOLETO.Name].ToString()));
                    }
                    else
                    {
                        this.lblBilletTax.Text = "-";
                    }

                    if (data.dataTable.Rows[0][CYREVIA.Mercury.DataObjects.TableDefinitions.RechargeProviderAccountDtTd._RPAD_AMOUNT.Name] != DBNull.Value)
                    {
                        this.lblValuePay.Text = String.Format("R$ {0:0.00}",
                        Decimal.Parse(data.dataTable.Rows[0][CYREVIA.Mercury.DataObjects.TableDefinitions.RechargeProviderAccountDtTd._RPAD_AMOUNT.Name].ToString()));
                    }
                    else
                    {
                        this.lblValuePay.Text = "-";
                    }

                    switch (data.dataTable.Rows[0][CYREVIA.Mercury.DataObjects.TableDefinitions.OrderMtTd._OD_STATUS.Name].ToString())
                    {


                        // Each case reads a key from the page's local resource file, so adding a
                        // status means adding both a case here and the matching resource entry.
                        case "N":
                            this.lblStatus.Text = GetLocalResourceObject("OD_STATUS.N").ToString();
                            break;
                        case "R":
                            this.lblStatus.Text = GetLocalResourceObject("OD_STATUS.R").ToString();
                            break;
                        case "D":
                            this.lblStatus.Text = GetLocalResourceObject("OD_STATUS.D").ToString();
                            break;
                        case "Q":
                            this.lblStatus.Text = GetLocalResourceObject("OD_STATUS.Q").ToString();
                            break;
                        case "P":
                            this.lblStatus.Text = GetLocalResourceObject("OD_STATUS.P").ToString();
                            break;
                        case "I":
                            this.lblStatus.Text = GetLocalResourceObject("OD_STATUS.I").ToString();
                            break;
                        
                    }

                }
            }
            else        // Caso contrario, exibimos a mensagem de erro!
            {
                // A failed query leaves every summary label untouched and only shows the error
                // messages as an alert.
                this.getMasterPage().JavaScriptAlert(opDetailData.GetErrorMessages());
            }
        }

        #endregion

        #region Form Methods
        /// <summary>
        /// Chama os métodos que carregam os controles da página
        /// </summary>
        private void Interface_LoadPage()
        {
            // Habilita grade e validação
            this.HasGrid = true;
            // These flags are set before base.LoadHeader runs, on every request including
            // postbacks.
            this.HasValidation = true;

            base.LoadHeader();
            
            // The order id is read and the three loaders run only on the first request. On
            // postbacks ViewState keeps the id, and paging reloads go through PopulateSource.
            if (!this.IsPostBack)
            {
                // Must run before the loaders, because each of them reads the order id from
                // ViewState and would otherwise filter by a missing value.
                getQueryString();
                Interface_LoadCardOrderMtList();
                Interface_LoadRechargeOrderMtList();
                Interface_LoadRequestInformation();
            }
        }


        /// <summary>
        /// Método que recupera os valores recebidos via QueryString
        /// </summary>
        private OperationResult getQueryString()
        {
            // Errors are stored in the returned OperationResult instead of being thrown; the call
            // in Interface_LoadPage does not inspect it.
            OperationResult opResult = new OperationResult();
            try
            {
                // Obtém os dados passados por querystring


                if (Request.QueryString["_Params"] != null)
                {
                    // The _Params value is a '|' separated list and only its first element, the
                    // order id, is used. For example "123|abc" stores "123", and a value without
                    // '|' is stored whole.
                    string strParams = Request.QueryString["_Params"];

                    string[] Params = strParams.Split('|');

                    // The id is stored in ViewState under the OD_ID column name, the same key the
                    // three loaders read when they build their filters.
                    this.ViewState[TableDefinitions.OrderMtTd._OD_ID.Name] = Params[0].ToString();
                }
            }
            catch (Exception err)
            {


                // The original exception is kept as the inner exception, with a message prefix
                // naming this method.
                opResult.OperationException = new SerializableException(new Exception("getQueryString(Leitura dos parametros) - " + err.Message, err));
            }

            return opResult;
        }
        #endregion

        #region Page Events
        /// <summary>
        /// Evento que ocorre ao executar a página
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Every request, first load or postback, goes through Interface_LoadPage, which
            // decides what to reload.
            Interface_LoadPage();
        }
        #endregion

        #region Control Events
        protected void btnBack_Click(object sender, EventArgs e)
        {
            // Navigation back is left to GoBackPage on the base page.
            this.GoBackPage();
        }
        #endregion


        /// <summary>
        /// Fills the per-row card identifier and recharge status labels of the recharge grid as
        /// each row is bound.
        /// </summary>
        protected void grdRechargeOrder_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            int RowID = e.Row.RowIndex;

            // Header, footer and pager rows have no data keys, so only data rows are handled.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {

                Label lblCard = (Label)e.Row.FindControl("lblCard");
                Label lblStatus = (Label)e.Row.FindControl("lblStatus");

                // The data keys are indexed by the row's position, so the grid's data key names
                // must include ISS_ID, CD_ID, CRD_SNR and ROD_STATUS for the lookups below.
                DataKey value = grdRechargeOrder.DataKeys[RowID];
   
                // Builds the card identifier from three keys padded with zeros: ISS_ID 5, CD_ID 3
                // and CRD_SNR 1234 give "05.03.00001234". PadLeft never truncates, so longer
                // values are shown whole.
                lblCard.Text = string.Concat(value["ISS_ID"].ToString().PadLeft(2, '0'), ".", value["CD_ID"].ToString().PadLeft(2, '0'), ".", value["CRD_SNR"].ToString().PadLeft(8, '0'));

                // ROD_STATUS codes "0" to "11" map to resource keys "ROD_STATUS." plus the code;
                // any other code leaves the template's label text as is.
                switch (value["ROD_STATUS"].ToString())
                {
                    case "0":
                        lblStatus.Text = GetLocalResourceObject("ROD_STATUS.0").ToString();
                        break;
                    case "1":
                        lblStatus.Text = GetLocalResourceObject("ROD_STATUS.1").ToString();
                        break;
                    case "2":
                        lblStatus.Text = GetLocalResourceObject("ROD_STATUS.2").ToString();
                        break;
                    case "3":
                        lblStatus.Text = GetLocalResourceObject("ROD_STATUS.3").ToString();
                        break;
                    case "4":
                        lblStatus.Text = GetLocalResourceObject("ROD_STATUS.4").ToString();
                        break;
                    case "5":
                        lblStatus.Text = GetLocalResourceObject("ROD_STATUS.5").ToString();
                        break;
                    case "6":
                        lblStatus.Text = GetLocalResourceObject("ROD_STATUS.6").ToString();
                        break;
                    case "7":
                        lblStatus.Text = GetLocalResourceObject("ROD_STATUS.7").ToString();
                        break;
                    case "8":
                        lblStatus.Text = GetLocalResourceObject("ROD_STATUS.8").ToString();
                        break;
                    case "9":
                        lblStatus.Text = GetLocalResourceObject("ROD_STATUS.9").ToString();
                        break;
                    case "10":
                        lblStatus.Text = GetLocalResourceObject("ROD_STATUS.10").ToString();
                        break;
                    case "11":
                        lblStatus.Text = GetLocalResourceObject("ROD_STATUS.11").ToString();
                        break;

                }

            }
        }
        /// <summary>
        /// Same row handling as the recharge grid for the card grid, with the card status taken
        /// from the CRDUSR_STATUS key.
        /// </summary>
        protected void grdCardOrder_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            int RowID = e.Row.RowIndex;

            if (e.Row.RowType == DataControlRowType.DataRow)
            {

                Label lblCard = (Label)e.Row.FindControl("lblCard");
                Label lblStatus = (Label)e.Row.FindControl("lblStatus");
   
                DataKey value = grdCardOrder.DataKeys[RowID];

                lblCard.Text = string.Concat(value["ISS_ID"].ToString().PadLeft(2, '0'), ".", value["CD_ID"].ToString().PadLeft(2, '0'), ".", value["CRD_SNR"].ToString().PadLeft(8, '0'));

                // Unlike the recharge grid there is no list of known codes: the resource key is
                // built directly from the status value, so every status that can occur needs a
                // "CARD_STATUS." entry in the local resources.
                lblStatus.Text = GetLocalResourceObject("CARD_STATUS." + value["CRDUSR_STATUS"].ToString()).ToString();
            }
        }



        #region IPaging Members

        /// <summary>
        /// Called for paging requests: the paging argument is not used, and both grids are reloaded
        /// with each pager's own current page while the summary labels are not reloaded.
        /// </summary>
        public void PopulateSource(CYREVIA.Framework.DataBase.Data.Paging paging)
        {
            Interface_LoadCardOrderMtList(this.Wuc_PaginacaoCardOrder.atualpage);
            Interface_LoadRechargeOrderMtList(this.Wuc_PaginacaoRechargeOrder.atualpage);
        }

        #endregion

    }
}
