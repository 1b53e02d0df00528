/*
 * Lists a card's expired recharge orders one page at a time and lets an operator reactivate a
 * single order. The operator types a card number in dotted form. The filter button and the IPaging
 * callback both go through Interface_LoadOrdersList, which parses the card into three integer keys
 * and asks RechargeOrderMt for one page of expired orders. It then binds the grid, fills the
 * holder labels from the rows and refreshes the pager. Each bound row gets a link whose command
 * argument packs four order keys separated by semicolons, and the RowCommand handler splits them
 * in the same order and passes them to RechargeOrderMtDo.Reactivate.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class OrderReactivation : BaseSeltefenPage, IPaging
    {
        #region Interface Methods

        /// <summary>
        /// Returns the page to its starting state: empty card box, blank holder labels, hidden info
        /// panel and focus back on the card box.
        /// </summary>
        private void Interface_ClearFields()
        {
            this.txtCard.Text = String.Empty;
            this.ClearCardInfo();
            this.ControlCardInfoPanelState(false);
            this.txtCard.Focus();
        }

        private void Interface_LoadOrders()
        {
            // Passes the pager's current atualpage, not the first page, so a new filter asks for
            // whatever page the pager holds.
            Interface_LoadOrdersList(this.Wuc_Paginacao1.atualpage);
        }

        private void Interface_LoadOrdersList(int pPage)
        {
            OperationResult wOperationResult = new OperationResult();
            DataFieldCollection wDFDataField = new DataFieldCollection();
            Data wCard;

            if (!String.IsNullOrEmpty(this.txtCard.Text.Trim()))
            {
                // The card text is read as three dot-separated integers. For example, "12.3.4567"
                // gives ISS_ID 12, CD_ID 3 and CRD_SNR 4567.
                string[] wCardArray = this.txtCard.Text.Split('.');

                wDFDataField.Add(RechargeOrderDtTd._ISS_ID, Int32.Parse(wCardArray[0]));
                wDFDataField.Add(RechargeOrderDtTd._CD_ID, Int32.Parse(wCardArray[1]));
                wDFDataField.Add(RechargeOrderDtTd._CRD_SNR, Int32.Parse(wCardArray[2]));
            }
            else
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(GetLocalResourceObject("CardNumberRequired").ToString(), MessageType.Error);
                // A blank or whitespace-only card only raises an alert, and no query runs.
                return;
            }

            // The query gets the card keys, the requested page and the PageSize setting converted
            // to an int.
            wOperationResult = RechargeOrderMt.GetExpiratedOrders(LocalInstance.ConnectionInfo, wDFDataField, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));

            if(wOperationResult.IsValid)
            {
                wCard = (Data)wOperationResult.ReturnObject;
                this.grdOrders.DataSource = wCard.dataTable;
                this.grdOrders.DataBind();

                // Holder details come from the returned rows, so a card with no expired orders
                // gets cleared labels, but the panel is still shown below with an empty grid.
                if (wCard.dataTable.Rows.Count > 0)
                {
                    this.LoadCardInfo(wCard.dataTable);
                }
                else
                {
                    this.ClearCardInfo();
                }

                this.ControlCardInfoPanelState(true);
                this.Wuc_Paginacao1.Paging(wCard.paging);
            }
            else
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(wOperationResult.GetErrorMessages(), MessageType.Error);
            }
        }

        private void Interface_LoadPage()
        {
            try
            {
                this.HasGrid = true;
                this.HasCalendar = true;
                this.HasMaskedInput = true;

                base.LoadHeader();

                // Runs on every request, postbacks included, so the panel starts hidden and only a
                // successful query in a later button handler shows it.
                this.ControlCardInfoPanelState(false);
            }
            catch(Exception ex)
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message, MessageType.Error);
            }
        }

        private void LoadCardInfo(DataTable pDTRechargeOrders)
        {
            // Sorting by DT_PRINTPRIORITY ascending and taking the first row means the labels come
            // from the lowest-priority row. The caller only calls this when at least one row
            // exists.
            DataRow[] wDataRows = pDTRechargeOrders.Select(String.Empty, "DT_PRINTPRIORITY ASC");

            this.lblName.Text = wDataRows[0][UserTd._USR_NAME.Name].ToString();
            this.lblDocument.Text = wDataRows[0][DocumentTypesTd._DT_DESC.Name].ToString() + " - " + wDataRows[0][UserDocumentsTd._USRDOC_NUMBER.Name].ToString();
            // The birth date is converted to text, parsed to a DateTime, then formatted with the
            // configured DateOutPut pattern.
            this.lblBirthDate.Text = Convert.ToDateTime(wDataRows[0][UserTd._USR_BIRTHDATE.Name].ToString()).ToString(LocalInstance.ValidatedSettings.DateOutPut);
        }

        private void ClearCardInfo()
        {
            this.lblName.Text = String.Empty;
            this.lblDocument.Text = String.Empty;
            this.lblBirthDate.Text = String.Empty;
            this.grdOrders.DataSource = null;
        }

        private void ControlCardInfoPanelState(bool pVisible)
        {
            this.divCardInfo.Visible = pVisible;
        }

        #endregion

        #region Events

        protected void grdOrders_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // Only "Reactivate" is handled, which is the command name RowDataBound gives each
            // row's link.
            if (e.CommandName == "Reactivate")
            {
                DataFieldCollection wDFDataField = new DataFieldCollection();
                // The argument has the form "TRANID;SEQNBR;PRV_ID;ROD_SEQNBR". For example,
                // "9001;2;7;1" maps to the four keys in that order, and they are passed on as
                // strings.
                string[] wArgument = e.CommandArgument.ToString().Split(';');
                wDFDataField.Add(RechargeOrderDtTd._ROM_TRANID, wArgument[0]);
                wDFDataField.Add(RechargeOrderDtTd._ROM_SEQNBR, wArgument[1]);
                wDFDataField.Add(RechargeOrderDtTd._PRV_ID, wArgument[2]);
                wDFDataField.Add(RechargeOrderDtTd._ROD_SEQNBR, wArgument[3]);

                OperationResult wOperationResult = RechargeOrderMtDo.Reactivate(wDFDataField, LocalInstance.ConnectionInfo);

                if (wOperationResult.IsValid)
                {
                    ((BaseMaster)this.MasterPage).JavaScriptAlert(GetLocalResourceObject("OrderReactivatedSuccessfully").ToString(), MessageType.Info);
                }
                else
                {
                    ((BaseMaster)this.MasterPage).JavaScriptAlert(GetLocalResourceObject("OrderReactivationError").ToString(), MessageType.Error);
                }
            }
        }

        protected void grdOrders_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Header and footer rows carry no DataItem, so only data rows are formatted.
            if (e.Row.DataItem != null)
            {
                DataRowView row = (DataRowView)e.Row.DataItem;

                // Cells are addressed by position: 2 is the application, 3 the memo date and 4 the
                // validity date. Reordering the grid's columns would write into the wrong cells.
                TableCell tblMemoDate = e.Row.Cells[3];
                tblMemoDate.Text = Convert.ToDateTime(row[RechargeOrderMtTd._ROM_MEMODATE.Name].ToString()).ToString(LocalInstance.ValidatedSettings.DateOutPut);

                TableCell tblValidityDate = e.Row.Cells[4];
                // The validity date is the memo date plus RVG_DAYSTORECHARGE days. For example, a
                // memo date plus 30 shows the day 30 days later, in DateOutPut format.
                tblValidityDate.Text = Convert.ToDateTime(row[RechargeOrderMtTd._ROM_MEMODATE.Name].ToString()).AddDays(Convert.ToDouble(row[RechargeValidityGroupsTd._RVG_DAYSTORECHARGE.Name])).ToString(LocalInstance.ValidatedSettings.DateOutPut);

                // The application shows as "id - short description".
                e.Row.Cells[2].Text = row[ApplicationTd._APP_ID.Name].ToString() + " - " + row[ApplicationTd._APP_DESCSHORT.Name].ToString();

                LinkButton lnkView = (LinkButton)e.Row.FindControl("lnkReactivate");
                lnkView.CommandName = "Reactivate";
                // The keys are joined with ';' in exactly the order grdOrders_RowCommand reads
                // them back, so both sides must change together.
                lnkView.CommandArgument = row[RechargeOrderMtTd._ROM_TRANID.Name].ToString() + ";"
                                            + row[RechargeOrderMtTd._ROM_SEQNBR.Name].ToString() + ";"
                                            + row[RechargeOrderMtTd._PRV_ID.Name].ToString() + ";"
                                            + row[RechargeOrderDtTd._ROD_SEQNBR.Name].ToString();
                lnkView.Text = GetLocalResourceObject("lnkReactivateText").ToString();
                // If the user declines the confirm dialog, false is returned and the postback is
                // cancelled, so no reactivation runs.
                lnkView.OnClientClick = "return confirm('" + GetLocalResourceObject("MessageConfirmReactivate").ToString() + "')";
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }

        protected void btnFilter_Click(object sender, EventArgs e)
        {
            this.Interface_LoadOrders();
        }

        protected void btnClear_Click(object sender, EventArgs e)
        {
            this.Interface_ClearFields();
        }

        protected void btnBack_Click(object sender, EventArgs e)
        {
            this.GoBackPage();
        }

        #endregion

  
        #region IPaging Members
        /// <summary>
        /// IPaging callback: ignores its paging argument and reloads using the pager's atualpage.
        /// </summary>
        public void PopulateSource(Framework.DataBase.Data.Paging paging)
        {
            Interface_LoadOrdersList(this.Wuc_Paginacao1.atualpage);
        }
        #endregion   
    }
}
