/*
 * Looks up a card's expired recharge orders and lets an operator reactivate them one at a time.
 * The card is typed as three dot-separated integers, and the query returns one page of order rows.
 * The cardholder's name, document and birth date are read from those same rows and shown above a
 * paged grid. Page_Load runs on every request and hides the card panel. The Filter button and the
 * paging control's PopulateSource callback both reload orders through Interface_LoadOrdersList,
 * which shows the panel again. Each grid row carries a Reactivate link whose semicolon-joined
 * command argument grdOrders_RowCommand splits back into four order keys.
 */
#region ' NAMESPACES '
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;
using CYREVIA.Framework.DataBase;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;
#endregion

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    /// <summary>
    /// OrderReactivation page
    /// </summary>
    public partial class OrderReactivation : BaseSeltefenPage, System.Web.SessionState.IRequiresSessionState, CYREVIA.Framework.DataBase.IPaging
        {
            #region " PROPERTIES "

            /// <summary>
            /// Profile
            /// </summary>
            protected System.Web.Profile.DefaultProfile Profile
            {
                get
                {
                    return (System.Web.Profile.DefaultProfile)this.Context.Profile;
                }
            }

            /// <summary>
            /// ApplicationInstance
            /// </summary>
            protected System.Web.HttpApplication ApplicationInstance
            {
                get
                {
                    return this.Context.ApplicationInstance;
                }
            }

            #endregion

            #region " PRIVATE METHODS "

            /// <summary>
            /// Clear the available fields
            /// </summary>
            private void Interface_ClearFields()
            {
                // Empties the card box, the labels and the grid source, hides the panel and puts
                // the cursor back in the card box for the next entry.
                txtCard.Text = string.Empty;

                ClearCardInfo();
                ControlCardInfoPanelState(false);
                txtCard.Focus();
            }

            /// <summary>
            /// Load orders list
            /// </summary>
            private void Interface_LoadOrders()
            {
                // Uses the page number held by the paging control rather than a fixed first page.
                Interface_LoadOrdersList(Wuc_Paginacao1.atualpage);
            }

            /// <summary>
            /// Load the orders list paged
            /// </summary>
            private void Interface_LoadOrdersList(Int32 pPage)
            {
                OperationResult oOpResult = new OperationResult();
                DataFieldCollection oDfcCardInfo = new DataFieldCollection();
                // Whitespace-only input counts as empty and gets the same alert as a malformed
                // number.
                if (!string.IsNullOrEmpty(txtCard.Text.Trim()))
                {
                    string[] vCardInfo = txtCard.Text.Split(new Char[] { '.' });
                    int iCardPart;
                    if (vCardInfo.Length < 3 || !Int32.TryParse(vCardInfo[0], out iCardPart) || !Int32.TryParse(vCardInfo[1], out iCardPart) || !Int32.TryParse(vCardInfo[2], out iCardPart))
                    {
                        MasterPage.JavaScriptAlert(GetLocalResourceObject("CardNumberRequired").ToString(), BaseMaster.JavaScriptAlertType.Error);
                        return;
                    }
                    // These parts already passed TryParse above, so these conversions only ever
                    // see text that parses.
                    oDfcCardInfo.Add(TableDefinitions.RechargeOrderDtTd._ISS_ID, (int)Convert.ChangeType(vCardInfo[0], typeof(Int32)));
                    oDfcCardInfo.Add(TableDefinitions.RechargeOrderDtTd._CD_ID, (int)Convert.ChangeType(vCardInfo[1], typeof(Int32)));
                    oDfcCardInfo.Add(TableDefinitions.RechargeOrderDtTd._CRD_SNR, (int)Convert.ChangeType(vCardInfo[2], typeof(Int32)));
                }
                else 
                {
                    MasterPage.JavaScriptAlert(GetLocalResourceObject("CardNumberRequired").ToString(), BaseMaster.JavaScriptAlertType.Error);
                    return;
                }
                
                // The page size comes from settings as text and is converted here. A valid result
                // carries a Data object holding both the rows and the paging details.
                oOpResult = RechargeOrderMt.GetExpiratedOrders(LocalInstance.ConnectionInfo, oDfcCardInfo, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));

                if (oOpResult.IsValid)
                {
                    CYREVIA.Framework.DataBase.Data oData = (CYREVIA.Framework.DataBase.Data)oOpResult.ReturnObject;

                    grdOrders.DataSource = oData.dataTable;
                    grdOrders.DataBind();

                    // The card details are taken from the order rows themselves. With no rows the
                    // labels are blanked, but the panel is still shown with an empty grid.
                    if (oData.dataTable.Rows.Count > 0)
                        LoadCardInfo(oData.dataTable);
                    else
                        ClearCardInfo();

                    //Show the card info panel
                    ControlCardInfoPanelState(true);

                    //List pagination
                    Wuc_Paginacao1.Paging(oData.paging);
                    
                }
                else
                {
                    // On failure the panel stays hidden, as Page_Load left it, and the errors are
                    // shown as an alert.
                    MasterPage.JavaScriptAlert(oOpResult.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
                }
            }

            /// <summary>
            /// Load the interface
            /// </summary>
            private void Interface_LoadPage()
            {
                try
                {
                    // Sets flags on the base page, then loads the header. Any exception in this
                    // setup is shown as an alert instead of ending the request.
                    HasGrid = true;
                    HasCalendar = true;
                    HasMaskedInput = true;

                    LoadHeader();

                    ControlCardInfoPanelState(false);
                }
                catch (Exception ex)
                {
                    MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
                }

            }

            private void LoadCardInfo(DataTable pDTRechargeOrders)
            {
                // An empty filter keeps all rows, sorted by DT_PRINTPRIORITY ascending. Row 0 is
                // the row with the lowest priority value. The caller only calls this with at least
                // one row, so row 0 exists.
                DataRow[] dataRows = pDTRechargeOrders.Select(string.Empty, "DT_PRINTPRIORITY ASC");

                lblName.Text = dataRows[0][TableDefinitions.UserTd._USR_NAME.Name].ToString();
                // Shown as "document type - document number".
                lblDocument.Text = dataRows[0][TableDefinitions.DocumentTypesTd._DT_DESC.Name].ToString() + " - " +  dataRows[0][TableDefinitions.UserDocumentsTd._USRDOC_NUMBER.Name].ToString();
                // The stored value is turned to text, parsed back to a date, then formatted with
                // the configured output pattern.
                lblBirthDate.Text = Convert.ToDateTime(dataRows[0][TableDefinitions.UserTd._USR_BIRTHDATE.Name].ToString()).ToString(LocalInstance.ValidatedSettings.DateOutPut);
            }

            private void ClearCardInfo()
            {
                lblName.Text = string.Empty;
                lblDocument.Text = string.Empty;
                lblBirthDate.Text = string.Empty;

                // Only drops the data source. The grid is not re-bound here.
                grdOrders.DataSource = null;
            }

            private void ControlCardInfoPanelState(bool pVisible)
            {
                // This panel holds the cardholder labels and the orders grid, so hiding it hides
                // both.
                divCardInfo.Visible = pVisible;
            }

        #endregion

        #region " EVENTS "

        /// <summary>
        /// Row command event of the order grid
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void grdOrders_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // Only the "Reactivate" command is handled; every other grid command is ignored.
            if ((e.CommandName == "Reactivate"))
            {
                DataFieldCollection oDfcOrder = new DataFieldCollection();
                // The argument is built in grdOrders_RowDataBound as
                // "TRANID;SEQNBR;PRV_ID;ROD_SEQNBR". For example, "1001;2;7;1" yields four
                // strings, which are passed on unconverted.
                string[] vCommandArgument = e.CommandArgument.ToString().Split(new Char[] { ';' });
                oDfcOrder.Add(TableDefinitions.RechargeOrderDtTd._ROM_TRANID, vCommandArgument[0]);
                oDfcOrder.Add(TableDefinitions.RechargeOrderDtTd._ROM_SEQNBR, vCommandArgument[1]);
                oDfcOrder.Add(TableDefinitions.RechargeOrderDtTd._PRV_ID, vCommandArgument[2]);
                oDfcOrder.Add(TableDefinitions.RechargeOrderDtTd._ROD_SEQNBR, vCommandArgument[3]);

                // Only an alert follows; the grid is not reloaded after reactivation.
                OperationResult oOpResult = RechargeOrderMtDo.Reactivate(oDfcOrder, LocalInstance.ConnectionInfo);
                if (oOpResult.IsValid)
                    MasterPage.JavaScriptAlert(GetLocalResourceObject("OrderReactivatedSuccessfully").ToString(), BaseMaster.JavaScriptAlertType.Information);
                else
                    MasterPage.JavaScriptAlert(GetLocalResourceObject("OrderReactivationError").ToString(), BaseMaster.JavaScriptAlertType.Error);
                    
            }
        }

        /// <summary>
        /// Row data bound event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void grdOrders_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Header and footer rows have no data item and are skipped.
            if (e.Row.DataItem != null)
            {
                DataRowView drOrders = (DataRowView)e.Row.DataItem;

                // Cell indexes 2, 3 and 4 must match the column order defined in the grid markup.
                TableCell tdOrderDate = e.Row.Cells[3];
                tdOrderDate.Text = Convert.ToDateTime(drOrders[TableDefinitions.RechargeOrderMtTd._ROM_MEMODATE.Name].ToString()).ToString(LocalInstance.ValidatedSettings.DateOutPut);

                TableCell tdExpirationDate = e.Row.Cells[4];
                // The expiry shown is the memo date plus RVG_DAYSTORECHARGE days. For example, an
                // order with 30 days to recharge shows a date 30 days after its memo date.
                DateTime dOrderDate = Convert.ToDateTime(drOrders[TableDefinitions.RechargeOrderMtTd._ROM_MEMODATE.Name].ToString());
                dOrderDate = dOrderDate.AddDays(Convert.ToDouble(drOrders[TableDefinitions.RechargeValidityGroupsTd._RVG_DAYSTORECHARGE.Name]));
                tdExpirationDate.Text = dOrderDate.ToString(LocalInstance.ValidatedSettings.DateOutPut);

                // Shows the application as "id - short description".
                e.Row.Cells[2].Text = drOrders[TableDefinitions.ApplicationTd._APP_ID.Name].ToString() + " - " + drOrders[TableDefinitions.ApplicationTd._APP_DESCSHORT.Name].ToString();

                // The row template must contain a LinkButton with this id, or the cast fails.
                LinkButton lkReactivate = (LinkButton)e.Row.FindControl("lnkReactivate");
                lkReactivate.CommandName = "Reactivate";
                lkReactivate.CommandArgument =
                    drOrders[TableDefinitions.RechargeOrderMtTd._ROM_TRANID.Name].ToString() + ";" +
                    drOrders[TableDefinitions.RechargeOrderMtTd._ROM_SEQNBR.Name].ToString() + ";" +
                    drOrders[TableDefinitions.RechargeOrderMtTd._PRV_ID.Name].ToString() + ";" +
                    drOrders[TableDefinitions.RechargeOrderDtTd._ROD_SEQNBR.Name].ToString();
                lkReactivate.Text = GetLocalResourceObject("lnkReactivateText").ToString();
                // If the browser confirm returns false, the postback is cancelled, so the row
                // command never runs.
                lkReactivate.OnClientClick = "return confirm('" + GetLocalResourceObject("MessageConfirmReactivate").ToString() + "')";
                
            }
        }

        /// <summary>
        /// Page load event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on postbacks too, before the button handlers. That is why the panel is hidden
            // here and then re-shown by a reload.
            Interface_LoadPage();
        }

        /// <summary>
        /// "Filter" button click event 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnFilter_Click(object sender, EventArgs e)
        {
            Interface_LoadOrders();
        }

        /// <summary>
        /// "Clear" button click event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnClear_Click(object sender, EventArgs e)
        {
            Interface_ClearFields();
        }

        /// <summary>
        /// "Back" button click event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnBack_Click(object sender, EventArgs e)
        {
            GoBackPage();
        }

        /// <summary>
        /// Interface responsable to paging and the orders list
        /// </summary>
        /// <param name="paging"></param>
        public void PopulateSource(CYREVIA.Framework.DataBase.Data.Paging paging)
        {
            // Called by the paging control. The paging argument is unused; the page number is read
            // from the control itself.
            Interface_LoadOrdersList(Wuc_Paginacao1.atualpage);
        }

        #endregion
    }
}
