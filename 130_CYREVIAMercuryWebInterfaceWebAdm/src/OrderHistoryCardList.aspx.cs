/*
 * Code-behind for a web admin page that lists the recharge order history of one card number. A
 * search click or a pager callback calls Interface_LoadOrderHistoryCardList with a page number.
 * That method validates the card, splits its number into issuer, card and serial values, and
 * fetches one page of orders. It binds the rows to the grid and passes the paging data to the
 * pager control. grdOrderHistory_RowDataBound then reformats each row's cells for display.
 */
using System;
using System.Data;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using CYREVIA.Framework.Text;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.WebSales;

using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class OrderHistoryCardList : BaseSeltefenPage, IRequiresSessionState, IPaging
    {
        #region Interface events

        /// <summary>
        /// Casts the request's profile to the default profile type.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile
        {
            get { return (System.Web.Profile.DefaultProfile)Context.Profile; }
        }

        protected System.Web.HttpApplication ApplicationInstance
        {
            get { return Context.ApplicationInstance; }
        }

        /// <summary>
        /// Any exception, including a card number with fewer than three segments, is caught and
        /// shown as a browser alert.
        /// </summary>
        private void Interface_LoadOrderHistoryCardList(int pPage)
        {
            try
            {
                OperationResult result = new OperationResult();
                DataFieldCollection parameters = new DataFieldCollection();

                // The checks run in order: check digit, then existence. Only when both pass is the
                // number parsed and the query run.
                if (!Card.ValidityCardDigit(txtCardNumber.Text.Trim()))
                    ((BaseMaster)MasterPage).JavaScriptAlert(GetLocalResourceObject("InvalidCardNumber").ToString(), 0);

                else if (!Card.CardExists(txtCardNumber.Text.Trim(), LocalInstance.ConnectionInfo))
                    ((BaseMaster)MasterPage).JavaScriptAlert(GetLocalResourceObject("CardNumberNotFound").ToString(), 0);

                else if (!string.IsNullOrEmpty(txtCardNumber.Text.Trim()))
                {
                    // Splits on either '-' or '.', so segment 0 is the issuer, 1 the card id and 2
                    // the serial.
                    string[] arrayCardNumber = txtCardNumber.Text.Trim().Split(new Char[] { '-', '.' });

                    // If the serial without leading zeros has 8 or fewer digits, its last 8
                    // characters are kept. For example, "0012345678" becomes "12345678". A longer
                    // value keeps all its significant digits: "0123456789" becomes "123456789".
                    if (arrayCardNumber[2].ToString().TrimStart('0').Length <= 8)
                        arrayCardNumber[2] = arrayCardNumber[2].ToString().Substring(arrayCardNumber[2].ToString().Length - 8, 8);
                    else
                        arrayCardNumber[2] = arrayCardNumber[2].ToString().TrimStart('0');

                    parameters.Add(TableDefinitions.RechargeOrderDtTd._ISS_ID, Convert.ToDecimal(arrayCardNumber[0]));
                    parameters.Add(TableDefinitions.RechargeOrderDtTd._CD_ID, Convert.ToDecimal(arrayCardNumber[1]));
                    parameters.Add(TableDefinitions.RechargeOrderDtTd._CRD_SNR, Convert.ToDecimal(arrayCardNumber[2]));

                    // The page size comes from the validated settings, so each call returns only
                    // the rows of page pPage.
                    result = WebAdminExternalInterfaces.RechargeOrderMt.OrderHistoryCardList(LocalInstance.ConnectionInfo, parameters, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));

                    if (result.IsValid)
                    {
                        // On success, ReturnObject holds both the table rows and the paging state.
                        Data data = (Data)result.ReturnObject;
                        grdOrderHistory.DataSource = data.dataTable;
                        grdOrderHistory.DataBind();

                        Wuc_Paginacao1.Paging(data.paging);
                        // The pager is hidden when the requested page returned no rows.
                        Wuc_Paginacao1.Visible = data.dataTable.Rows.Count > 0;
                    }
                    else
                        ((BaseMaster)MasterPage).JavaScriptAlert(result.GetErrorMessages(), 0);
                }
            }
            catch (Exception Ex)
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(Ex.Message, 0);
            }
        }

        #endregion

        #region Methods

        private void Interface_LoadPage()
        {
            try
            {
                // These flags tell the base page to support a grid and masked input fields.
                base.HasGrid = true;
                base.HasMaskedInput = true;

                LoadHeader();

                // Paginação
                if (!Page.IsPostBack)
                {
                    // The pager stays hidden until a search has bound results.
                    Wuc_Paginacao1.Visible = false;
                }
            }
            catch (Exception ex)
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(ex.Message, 0);
            }
        }
        #endregion

        #region Event Handlers

        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }

        protected void btnResearch_Click(object sender, EventArgs e)
        {
            // A new search always restarts at the first page.
            Interface_LoadOrderHistoryCardList(1);
        }

        protected void grdOrderHistory_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            try
            {
                if (e.Row.RowType == DataControlRowType.DataRow)
                {
                    DataRowView dataRow = (DataRowView)e.Row.DataItem;

                    // Reparses the bound cell text as a decimal and rewrites it as currency in the
                    // configured UI culture. The parse uses the thread's current culture. Cell
                    // indexes 1 to 4 depend on the grid's column order.
                    e.Row.Cells[2].Text = String.Format(new System.Globalization.CultureInfo(LocalInstance.ValidatedSettings.UICulture), "{0:c}", Convert.ToDecimal(e.Row.Cells[2].Text));

                    if (dataRow["ROM_REMOTEORDERDATE"] != DBNull.Value)
                        e.Row.Cells[1].Text = Convert.ToDateTime(dataRow["ROM_REMOTEORDERDATE"]).ToString("dd/MM/yyyy");

                    if (dataRow["ROM_MEMODATE"] != DBNull.Value)
                        e.Row.Cells[3].Text = Convert.ToDateTime(dataRow["ROM_MEMODATE"]).ToString("dd/MM/yyyy");

                    if (dataRow["ROM_STATUS"] != DBNull.Value)
                    {
                        // The stored status is a single character, cast to the order status enum
                        // to get its display description.
                        OrderStatusType OrderStatus = (OrderStatusType)Convert.ToChar(dataRow["ROM_STATUS"]);
                        e.Row.Cells[4].Text = OrderStatus.GetDescription();
                    }
                }
            }
            catch (Exception Ex)
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(Ex.Message, 0);
            }
        }

        #endregion

        #region Paginate

        /// <summary>
        /// Ignores the paging argument and reloads using the pager's current page.
        /// </summary>
        void IPaging.PopulateSource(Data.Paging paging)
        {
            try
            {
                Interface_LoadOrderHistoryCardList(Wuc_Paginacao1.atualpage);
            }
            catch (Exception Ex)
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(Ex.Message, 0);
            }
        }
        #endregion
    }
}
