/*
 * Builds a detail page for a single order. On the first load, the order id is taken from the
 * `_Params` query string and stored in ViewState. That stored id then filters three queries: the
 * card-order lines, the recharge-order lines, and a header query whose first row fills the summary
 * labels. The two grids format each row's card number and status text in their RowDataBound
 * handlers. Paging requests come back through PopulateSource, which reloads both grids, and a
 * failed query is reported through the master page's JavaScript alert.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls;
namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public class OrderDetailForm : BaseSeltefenPage, System.Web.SessionState.IRequiresSessionState, IPaging
    {
        /// <summary>
        /// The Literal and Label controls come in pairs: each Literal carries a caption, and its
        /// Label receives a value set in Interface_LoadRequestInformation, or "-" when the column
        /// is null.
        /// </summary>
        protected Literal litProviderID;
        protected Label lblProviderID;
        protected Literal litProvider;
        protected Label lblProviderDesc;
        protected Literal litOrderNumber;
        protected Label lblOrderNumber;
        protected Literal litDate;
        protected Label lblDate;
        protected Literal litDayPay;
        protected Label lblDayPay;
        protected Literal litMemoDate;
        protected Label lblMemoDate;
        protected Literal litValue;
        protected Label lblValue;
        protected Literal litValuePay;
        protected Label lblValuePay;
        protected Literal litStatus;
        protected Label lblStatus;
        protected Literal litBilletValue;
        protected Label lblBilletValue;
        protected Literal litAdminTax;
        protected Label lblAdminTax;
        protected Literal litBilletTax;
        protected Label lblBilletTax;
        protected Literal litRechargeTitle;
        protected GridView grdRechargeOrder;
        protected uc_Paging Wuc_PaginacaoRechargeOrder;
        protected Literal litCardTitle;
        protected GridView grdCardOrder;
        protected uc_Paging Wuc_PaginacaoCardOrder;
        protected Button btnBack;
        protected HtmlGenericControl fdsMainRechargeOrder;

        #region Properties

        /// <summary>
        /// Casts the current context's profile to the default profile type. The cast throws
        /// InvalidCastException if the profile object is of another type.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return (System.Web.Profile.DefaultProfile)Context.Profile;
            }
        }

        protected HttpApplication ApplicationInstance
        {
            get
            {
                return Context.ApplicationInstance;
            }
        }

        /// <summary>
        /// Overload with no arguments that loads the card-order grid at the page its own pager
        /// currently reports.
        /// </summary>
        private void Interface_LoadCardOrderMtList()
        {
            Interface_LoadCardOrderMtList(Wuc_PaginacaoCardOrder.atualpage);
        }

        /// <summary>
        /// Queries the card-order lines of the order whose id is in ViewState and binds them to
        /// grdCardOrder, one page of PageSize rows at a time. The pager and title are only made
        /// visible when the page returned has at least one row. Otherwise they keep whatever
        /// visibility they already had.
        /// </summary>
        private void Interface_LoadCardOrderMtList(int pPage)
        {
            OperationResult lobjResult = new OperationResult();

            DataFieldCollection lClauses = new DataFieldCollection();
            // The filter value comes from ViewState, so this depends on getQueryString having
            // stored the order id on the first request.
            lClauses.Add(TableDefinitions.OrderMtTd._OD_ID, ViewState[TableDefinitions.OrderMtTd._OD_ID.Name]);

            // PageSize is a setting converted with Convert.ToInt32, so a non-numeric value throws
            // here before any query is run.
            lobjResult = CardOrderMt.List(LocalInstance.ConnectionInfo, lClauses, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));

            if (lobjResult.IsValid)
            {
                Data LRes = (Data)lobjResult.ReturnObject;

                grdCardOrder.DataSource = LRes.dataTable;
                grdCardOrder.DataBind();

                // Paging receives the paging data that came back with the result, so the pager can
                // show the current page and the page count for this order's lines.
                if (LRes.dataTable.Rows.Count > 0)
                {
                    Wuc_PaginacaoCardOrder.Visible = true;
                    Wuc_PaginacaoCardOrder.Paging(LRes.paging);
                    litCardTitle.Visible = true;
                }
            }
            else
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(lobjResult.GetErrorMessages(), OperationResult.MessageIcon.EXCLAMATION_ICON);
            }
        }

        /// <summary>
        /// Overload with no arguments for the recharge-order grid. It starts from the page number
        /// held by Wuc_PaginacaoCardOrder.
        /// </summary>
        private void Interface_LoadRechargeOrderMtList()
        {
            Interface_LoadRechargeOrderMtList(Wuc_PaginacaoCardOrder.atualpage);
        }

        /// <summary>
        /// Same flow as the card-order list, but it reads RechargeOrderMt lines into
        /// grdRechargeOrder and drives the recharge pager. The recharge pager is shown only when
        /// rows come back.
        /// </summary>
        private void Interface_LoadRechargeOrderMtList(int pPage)
        {
            OperationResult lobjResult = new OperationResult();

            DataFieldCollection lClauses = new DataFieldCollection();
            // Uses the same ViewState order id as the card-order list, so both grids always
            // describe the same order.
            lClauses.Add(TableDefinitions.OrderMtTd._OD_ID, ViewState[TableDefinitions.OrderMtTd._OD_ID.Name]);

            lobjResult = RechargeOrderMt.List(LocalInstance.ConnectionInfo, lClauses, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));

            if (lobjResult.IsValid)
            {
                Data LRes = (Data)lobjResult.ReturnObject;

                grdRechargeOrder.DataSource = LRes.dataTable;
                grdRechargeOrder.DataBind();

                if (LRes.dataTable.Rows.Count > 0)
                {
                    Wuc_PaginacaoRechargeOrder.Visible = true;
                    Wuc_PaginacaoRechargeOrder.Paging(LRes.paging);
                }
            }
            else
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(lobjResult.GetErrorMessages(), OperationResult.MessageIcon.EXCLAMATION_ICON);
            }
        }

        /// <summary>
        /// Overload with no arguments for the summary query, passing the card pager's current page.
        /// </summary>
        private void Interface_LoadRequestInformation()
        {
            Interface_LoadRequestInformation(Wuc_PaginacaoCardOrder.atualpage);
        }

        /// <summary>
        /// Fills the summary labels from the first row of a combined query. That row carries
        /// columns from the order, recharge order, card order, provider, scheduled payment and
        /// recharge-provider-account tables. When no row comes back, the labels are left untouched.
        /// </summary>
        private void Interface_LoadRequestInformation(int pPage)
        {
            OperationResult lobjResult = new OperationResult();

            DataFieldCollection lClauses = new DataFieldCollection();
            lClauses.Add(TableDefinitions.OrderMtTd._OD_ID, ViewState[TableDefinitions.OrderMtTd._OD_ID.Name]);

            lobjResult = CardOrderMt.GetRequesteInformation(LocalInstance.ConnectionInfo, lClauses, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));
            if (lobjResult.IsValid)
            {
                Data LRes = (Data)lobjResult.ReturnObject;

                if (LRes.dataTable.Rows.Count > 0)
                {
                    // Each null column shows "-". Money columns are parsed back from their string
                    // form and printed with two decimals behind "R$". For example, 12.5 becomes
                    // "R$ 12.50", with the decimal separator taken from the current culture.
                    if (LRes.dataTable.Rows[0][TableDefinitions.OrderMtTd._OD_ADMINTAX.Name] != System.DBNull.Value)
                        lblAdminTax.Text = string.Format("R$ {0:0.00}", decimal.Parse(LRes.dataTable.Rows[0][TableDefinitions.OrderMtTd._OD_ADMINTAX.Name].ToString()));
                    else
                        lblAdminTax.Text = "-";

                    // Dates are shown with the default ToString of the stored value, so their
                    // format follows the current culture and is not fixed here.
                    if (LRes.dataTable.Rows[0][TableDefinitions.OrderMtTd._OD_PAYDATE.Name] != System.DBNull.Value)
                        lblDayPay.Text = LRes.dataTable.Rows[0][TableDefinitions.OrderMtTd._OD_PAYDATE.Name].ToString();
                    else
                        lblDayPay.Text = "-";

                    if (LRes.dataTable.Rows[0][TableDefinitions.OrderMtTd._OD_DATE.Name] != System.DBNull.Value)
                        lblDate.Text = LRes.dataTable.Rows[0][TableDefinitions.OrderMtTd._OD_DATE.Name].ToString();
                    else
                        lblDate.Text = "-";

                    if (LRes.dataTable.Rows[0][TableDefinitions.OrderMtTd._OD_LIBDATE.Name] != System.DBNull.Value)
                        lblMemoDate.Text = LRes.dataTable.Rows[0][TableDefinitions.OrderMtTd._OD_LIBDATE.Name].ToString();
                    else
                        lblMemoDate.Text = "-";

                    // The order number falls back in this order: the recharge receipt number
                    // first, then the card order id, and "-" only when both are null.
                    if (LRes.dataTable.Rows[0][TableDefinitions.RechargeOrderMtTd._ROM_RECEIPTNBR.Name] != System.DBNull.Value)
                        lblOrderNumber.Text = LRes.dataTable.Rows[0][TableDefinitions.RechargeOrderMtTd._ROM_RECEIPTNBR.Name].ToString();
                    else if (LRes.dataTable.Rows[0][TableDefinitions.CardOrderMtTd._COM_ID.Name] != System.DBNull.Value)
                        lblOrderNumber.Text = LRes.dataTable.Rows[0][TableDefinitions.CardOrderMtTd._COM_ID.Name].ToString();
                    else
                        lblOrderNumber.Text = "-";

                    if (LRes.dataTable.Rows[0][TableDefinitions.ProviderTd._PRV_DESC.Name] != System.DBNull.Value)
                        lblProviderDesc.Text = LRes.dataTable.Rows[0][TableDefinitions.ProviderTd._PRV_DESC.Name].ToString();
                    else
                        lblProviderDesc.Text = "-";

                    // The provider id comes from the order table's own provider column, not from
                    // the provider table whose description fills the label just above.
                    if (LRes.dataTable.Rows[0][TableDefinitions.OrderMtTd._PRV_ID.Name] != System.DBNull.Value)
                        lblProviderID.Text = LRes.dataTable.Rows[0][TableDefinitions.OrderMtTd._PRV_ID.Name].ToString();
                    else
                        lblProviderID.Text = "-";

                    if (LRes.dataTable.Rows[0][TableDefinitions.OrderMtTd._OD_VALUE.Name] != System.DBNull.Value)
                        lblValue.Text = string.Format("R$ {0:0.00}", decimal.Parse(LRes.dataTable.Rows[0][TableDefinitions.OrderMtTd._OD_VALUE.Name].ToString()));
                    else
                        lblValue.Text = "-";

                    if (LRes.dataTable.Rows[0][TableDefinitions.ScheduledPaymentTd._SP_VALUE.Name] != System.DBNull.Value)
                        lblBilletValue.Text = string.Format("R$ {0:0.00}", decimal.Parse(LRes.dataTable.Rows[0][TableDefinitions.ScheduledPaymentTd._SP_VALUE.Name].ToString()));
                    else
                        lblBilletValue.Text = "-";

                    if (LRes.dataTable.Rows[0][TableDefinitions.ScheduledPaymentTd._SP_VALORBOLETO.Name] != System.DBNull.Value)
                        lblBilletTax.Text = string.Format("R$ {0:0.00}", decimal.Parse(LRes.dataTable.Rows[0][TableDefinitions.ScheduledPaymentTd._SP_VALORBOLETO.Name].ToString()));
                    else
                        lblBilletTax.Text = "-";

                    if (LRes.dataTable.Rows[0][TableDefinitions.RechargeProviderAccountDtTd._RPAD_AMOUNT.Name] != System.DBNull.Value)
                        lblValuePay.Text = string.Format("R$ {0:0.00}", decimal.Parse(LRes.dataTable.Rows[0][TableDefinitions.RechargeProviderAccountDtTd._RPAD_AMOUNT.Name].ToString()));
                    else
                        lblValuePay.Text = "-";

                    // Maps the one-letter order status to a localized text. Each case uses the
                    // resource key "OD_STATUS." followed by the letter. Any other value, including
                    // an empty string from a null column, leaves lblStatus as it was.
                    switch (LRes.dataTable.Rows[0][TableDefinitions.OrderMtTd._OD_STATUS.Name].ToString())
                    {
                        case "N":
                            lblStatus.Text = GetLocalResourceObject("OD_STATUS.N").ToString();
                            break;
                        case "R":
                            lblStatus.Text = GetLocalResourceObject("OD_STATUS.R").ToString();
                            break;
                        case "D":
                            lblStatus.Text = GetLocalResourceObject("OD_STATUS.D").ToString();
                            break;
                        case "Q":
                            lblStatus.Text = GetLocalResourceObject("OD_STATUS.Q").ToString();
                            break;
                        case "P":
                            lblStatus.Text = GetLocalResourceObject("OD_STATUS.P").ToString();
                            break;
                        case "I":
                            lblStatus.Text = GetLocalResourceObject("OD_STATUS.I").ToString();
                            break;
                    }
                }
            }
            else
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(lobjResult.GetErrorMessages(), OperationResult.MessageIcon.EXCLAMATION_ICON);
            }
        }

        /// <summary>
        /// Sets the base page flags for grid and validation and loads the header on every request.
        /// The order id and the three data loads run only on the first GET. On postbacks this
        /// method loads no data itself.
        /// </summary>
        private void Interface_LoadPage()
        {

            // Grid 
            HasGrid = true;

            // Validation
            HasValidation = true;

            // Carrega Cabeçalho
            LoadHeader();

            if (!Page.IsPostBack)
            {
                // This call must come before the three loads, because they all filter on the
                // ViewState order id it writes. Its OperationResult is discarded, so a failure
                // here does not stop the loads.
                getQueryString();

                // The two grids are filled before the summary labels. Each call reports its own
                // errors through a separate alert.
                Interface_LoadCardOrderMtList();
                Interface_LoadRechargeOrderMtList();
                Interface_LoadRequestInformation();
            }
        }

        /// <summary>
        /// Reads the `_Params` query value, splits it on '|', and keeps the first segment as the
        /// order id in ViewState. For example, "1234|x" stores "1234". When the parameter is
        /// absent, ViewState is not touched. An exception is caught and wrapped into the returned
        /// result along with its message.
        /// </summary>
        private OperationResult getQueryString()
        {
            OperationResult lobjResult = new OperationResult();
            try
            {
                if (Request.QueryString["_Params"] != null)
                {
                    // Split always returns at least one element, so strParam[0] exists even when
                    // the value has no '|'.
                    string[] strParam = Request.QueryString["_Params"].Split('|');
                    ViewState[TableDefinitions.OrderMtTd._OD_ID.Name] = strParam[0].ToString();
                }
            }
            catch (Exception ex)
            {
                lobjResult.OperationException = new SerializableException(new Exception("getQueryString(Leitura dos parametros) - " + ex.Message, ex));
            }
            return lobjResult;
        }
        #endregion
        #region UI Event Handlers


        /// <summary>
        /// Every request goes through Interface_LoadPage, which decides on its own whether to load
        /// data.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }

        /// <summary>
        /// Navigation is left entirely to the base page's GoBackPage.
        /// </summary>
        protected void btnBack_Click(object sender, EventArgs e)
        {
            GoBackPage();
        }

        /// <summary>
        /// Formats each recharge-order row from the grid's DataKeys rather than from cell text.
        /// This means ISS_ID, CD_ID, CRD_SNR and ROD_STATUS must be among the grid's key names.
        /// </summary>
        protected void grdRechargeOrder_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            int x = e.Row.RowIndex;

            // Header and footer rows have a RowIndex of -1. Checking the row type first keeps
            // DataKeys from being indexed with that value.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                Label lblCard = (Label)e.Row.FindControl("lblCard");
                Label lblStatus = (Label)e.Row.FindControl("lblStatus");
                DataKey key = grdRechargeOrder.DataKeys[x];
                // Builds the card number as two, two and eight digits padded with zeros. For
                // example, 3, 7 and 12345 give "03.07.00012345". PadLeft never shortens, so longer
                // values are printed in full.
                lblCard.Text = key["ISS_ID"].ToString().PadLeft(2, '0') + "." + key["CD_ID"].ToString().PadLeft(2, '0') + "." + key["CRD_SNR"].ToString().PadLeft(8, '0');

                // Maps recharge line statuses "0" through "11" to keys of the form "ROD_STATUS.n".
                // Any other value leaves the row's status label with the text it had from the
                // template.
                switch (key["ROD_STATUS"].ToString())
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
        /// Same card-number formatting as the recharge grid, with the keys read from grdCardOrder's
        /// DataKeys.
        /// </summary>
        protected void grdCardOrder_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            int x = e.Row.RowIndex;

            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                Label lblCard = (Label)e.Row.FindControl("lblCard");
                Label lblStatus = (Label)e.Row.FindControl("lblStatus");
                DataKey key = grdCardOrder.DataKeys[x];
                lblCard.Text = key["ISS_ID"].ToString().PadLeft(2, '0') + "." + key["CD_ID"].ToString().PadLeft(2, '0') + "." + key["CRD_SNR"].ToString().PadLeft(8, '0');
                // The status key is built by concatenation, "CARD_STATUS." plus CRDUSR_STATUS, so
                // every status value that reaches this page needs a matching local resource entry.
                lblStatus.Text = GetLocalResourceObject("CARD_STATUS." + key["CRDUSR_STATUS"].ToString()).ToString();
            }
        }

        #endregion
        #region Business Event Handlers

        /// <summary>
        /// Método para popular a informação do grid de acordo com a página
        /// </summary>
        /// <param name="paging">Informações da página</param>
        public void PopulateSource(Data.Paging paging)
        {
            // Each grid is reloaded at the page held by its own pager, so moving one grid to
            // another page leaves the other on its current page.
            Interface_LoadCardOrderMtList(Wuc_PaginacaoCardOrder.atualpage);
            Interface_LoadRechargeOrderMtList(Wuc_PaginacaoRechargeOrder.atualpage);
        }

        #endregion
    }
}
