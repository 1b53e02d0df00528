/*
 * Lists scheduled payments in a paged, sortable grid, filtered by provider, transmission file,
 * order, internal sequence, due-date range and several combos. Page_Load configures the two
 * lookups and checks permission on every request; on the first request it also fills the origin
 * combo, applies a preselection from the query string or a default date window, and loads page 1.
 * Search, clear, sort, paging and the row commands all reload through LoadPaymentOrderGrid, which
 * reads the current filters and the sort expression kept in ViewState. ItemDataBound formats each
 * row and packs pipe-separated CommandArguments into its links and buttons, which ItemCommand
 * later splits to redirect, cancel or resend a scheduled payment.
 */
using System;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Collections.Generic;

using CYREVIA.Framework.DataBase;
using CYREVIA.Framework.DataBase.Data;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.Library;
using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Mercury.Library.Class;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using System.Globalization;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class PaymentOrderList : BaseSeltefenPage, IPaging
    {
        //--------------------------------------------------------------------------
        #region " Constants "

        private const string SortExpressionKey = "grdPaymentOrders_SortExpression";

        #endregion

        //--------------------------------------------------------------------------
        #region " Control Events "

        protected void Page_Load(object sender, EventArgs e)
        {
            HasLookup = true;
            HasGrid = true;
            HasMaskedInput = true;
            HasCalendar = true;

            // Picker setup and the permission check run on postbacks too, so the lookups keep
            // their class, method and status list between requests.
            LoadHeader();
            LoadPickerControls();
            ApplyPermissions();

            // On postback the grid is rebuilt only by the event handlers (search, clear, sort,
            // paging, row commands), not here.
            if (!IsPostBack)
            {
                LoadCombos();
                // Must run before the first grid load, because it fills the due-date boxes and the
                // transmission file id that LoadPaymentOrderGrid reads as filters.
                VerifyPreSelection();
                Wuc_PaginacaoSPFM.Visible = false;
                LoadPaymentOrderGrid(1);
            }

        }

        /// <summary>
        /// Clicking the same column twice sorts descending. For example, a first click on SP_VALUE
        /// stores "SP_VALUE", a second click matches and stores "SP_VALUE DESC", and a third click
        /// no longer matches, so it stores "SP_VALUE" again. Because the stored default is "SP_ID
        /// DESC", the first click on SP_ID sorts ascending. Any sort returns to page 1.
        /// </summary>
        protected void grdPaymentOrders_OnSortCommand(object sender, DataGridSortCommandEventArgs e)
        {
            if (ViewState[SortExpressionKey] != null && e.SortExpression == ViewState[SortExpressionKey].ToString())
            {
                ViewState[SortExpressionKey] = e.SortExpression + " DESC";
            }
            else
            {
                ViewState[SortExpressionKey] = e.SortExpression;
            }

            LoadPaymentOrderGrid(1);
        }

        /// <summary>
        /// Fills cboOrderOrigin with the software rows allowed by the AvailableSoftwareFilter
        /// resource, then puts the fixed "all" and web-client items on top.
        /// </summary>
        private void LoadCombos()
        {
            // Tipos de Origem -> Parametrizaveis, de acordo com recurso local
            string lAvailableSoftware = "," + GetLocalResourceObject("AvailableSoftwareFilter").ToString().Replace(" ", string.Empty) + ",";

            cboOrderOrigin.Items.Clear();

            // If the list call fails or returns no rows, the combo ends up with only the two fixed
            // items.
            var lOperationResultSoftware = CYREVIA.Mercury.DataObjects.Softwares.List(null, LocalInstance.ConnectionInfo);
            if (lOperationResultSoftware.IsValid)
            {
                var lDataTableSoftware = (DataTable)lOperationResultSoftware.ReturnObject;

                if (lDataTableSoftware != null && lDataTableSoftware.Rows != null && lDataTableSoftware.Rows.Count > 0)
                {
                    foreach (DataRow lDataRow in lDataTableSoftware.Rows)
                    {
                        if (lAvailableSoftware.IndexOf("," + lDataRow[TableDefinitions.SoftwaresTd._SF_ID.Name].ToString() + ",") >= 0)
                        {
                            var lSoftwareItem = new ListItem(lDataRow[TableDefinitions.SoftwaresTd._SF_DESC.Name].ToString(), lDataRow[TableDefinitions.SoftwaresTd._SF_ID.Name].ToString());
                            lSoftwareItem.Selected = false;
                            cboOrderOrigin.Items.Add(lSoftwareItem);
                        }
                    }
                }
            }

            // Inserted after the loop so it stays at index 0 whatever the rows were.
            // LoadPaymentOrderGrid int.Parses the selected value, so this resource value must be
            // an integer.
            ListItem lAllItem = new ListItem(GetLocalResourceObject("ListItemAll.Text").ToString(), GetLocalResourceObject("ListItemAll.Value").ToString());
            lAllItem.Selected = true;
            cboOrderOrigin.Items.Insert(0, lAllItem);

            // Index 1 puts the web-client item right under "all". RenderOrigin compares rows
            // against the same resource value to show this item's label.
            ListItem lWebClientItem = new ListItem(GetLocalResourceObject("SoftwareFilterWebClient.Text").ToString(), GetLocalResourceObject("SoftwareFilterWebClient.Value").ToString());
            lWebClientItem.Selected = false;
            cboOrderOrigin.Items.Insert(1, lWebClientItem);
        }

        /// <summary>
        /// Each lookup is wired by class, method, namespace and assembly names that the user
        /// control resolves; the transmission file lookup also gets a status list mapping "S" and
        /// "P" to localized labels.
        /// </summary>
        private void LoadPickerControls()
        {
            //Lookup: Operator
            ucProvider._Description = base.GetLocalResourceObject("litCompany.Text").ToString();
            ucProvider._Enabled = true;
            ucProvider._Class = "Provider";
            ucProvider._Method = "Search";
            ucProvider._Namespace = "CYREVIA.Mercury.DataObjects";
            ucProvider._AssemblyName = "CYREVIA.Mercury.DataObjects.WebSales";
            ucProvider._ClassTxtSearch = "txtProvider";
            ucProvider._SearchButtonDescription = base.GetLocalResourceObject("CompanySearchPopup").ToString();

            //Lookup: Transmission File
            ucTransmissionFile._Description = base.GetLocalResourceObject("litTransmissionFile.Text").ToString();
            ucTransmissionFile._Enabled = true;
            ucTransmissionFile._Class = "ScheduledPaymentsFileMt";
            ucTransmissionFile._Method = "Search";
            ucTransmissionFile._Namespace = "CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces";
            ucTransmissionFile._AssemblyName = "WebAdminExternalInterfaces";
            ucTransmissionFile._ClassTxtSearch = "txtTransmissionFile";
            ucTransmissionFile._CustomStatusList = new Dictionary<string, string>();
            ucTransmissionFile._CustomStatusList.Add("S", base.GetLocalResourceObject("SentFile").ToString());
            ucTransmissionFile._CustomStatusList.Add("P", base.GetLocalResourceObject("PendingFile").ToString());
            ucTransmissionFile._SearchButtonDescription = base.GetLocalResourceObject("SentFileSearchPopup").ToString();
        }

        /// <summary>
        /// Handles row commands; the lowercased name makes matching case-insensitive. Every
        /// CommandArgument handled here is a pipe-separated string built by a Render method below.
        /// </summary>
        protected void grdPaymentOrders_ItemCommand(object pSender, DataGridCommandEventArgs pEventArgs)
        {
            // Base address from AppSettings; the redirects below append page paths and query
            // strings to it.
            string WebSite = ConfigurationManager.AppSettings["WebSiteWebAdmin"];
            string lCmdName = pEventArgs.CommandName.ToLower();
            switch (lCmdName)
            {
                // Codigo da Empresa  - Link para o UCA
                //-------------------------------------------------------------------------------------------------------------------
                case "provider":
                    Response.Redirect(WebSite + "/Pages/UCA/wfm_Provider_Mnu.aspx?PAGE_TYPE=2&PRV_ID=" + pEventArgs.CommandArgument);
                    break;

                // Codigo Pedido  - Link para o Pedido
                //-------------------------------------------------------------------------------------------------------------------
                case "order":

                    // RenderOrder builds this argument as ROM_TRANID|PRV_ID|ROM_SEQNBR|OD_ID, so
                    // the fourth field holds the row's OD_ID.
                    string[] lOrder = pEventArgs.CommandArgument.ToString().Split('|');
                    string lROM_TRANID = lOrder[0];
                    string lPRV_ID = lOrder[1];
                    string lROM_SEQNBR = lOrder[2];
                    string lSF_ID = lOrder[3];

                    // A positive transaction id opens the order details page with three keys;
                    // anything else passes the fourth field as _Params. For example, "0|15|3|882"
                    // fails the > 0 test and redirects with _Params=882.
                    if (!string.IsNullOrEmpty(lROM_TRANID) && int.Parse(lROM_TRANID) > 0)
                    {
                        string lUrlOrderDetails = WebSite + "/Pages/Client/wfm_Orders_Det.aspx?PAGE_TYPE=2";
                        lUrlOrderDetails += "&PRV_ID=" + lPRV_ID;
                        lUrlOrderDetails += "&ROM_TRANID=" + lROM_TRANID;
                        lUrlOrderDetails += "&ROM_SEQNBR=" + lROM_SEQNBR;
                        Response.Redirect(lUrlOrderDetails);
                    }
                    else
                    {
                        // redirect to OrderDetailForm
                        Response.Redirect(ResolveUrl("~/Seltefen/Admin/OrderDetailForm.aspx") + "?&_Params=" + lSF_ID);
                    }
                    break;

                // Cancelamento de Cobranca
                //-------------------------------------------------------------------------------------------------------------------
                case "cancelcollect":

                    // RenderCommandCancel builds this as SP_ID|SP_FILEGENERATED|PRV_ID|SP_NN; the
                    // count check guards only the number of fields, and each field is parsed as a
                    // decimal.
                    string[] lCancelParams = pEventArgs.CommandArgument.ToString().Split('|');
                    if (lCancelParams.Length != 4)
                    {
                        MasterPage.JavaScriptAlert(GetLocalResourceObject("InvalidParameterCount").ToString());
                        return;
                    }

                    decimal scheduledPaymentId = decimal.Parse(lCancelParams[0]); // key
                    decimal transmissionCode = decimal.Parse(lCancelParams[1]); // file status
                    decimal companyId = decimal.Parse(lCancelParams[2]); // company code
                    decimal numberNN = decimal.Parse(lCancelParams[3]); // nro NN - used for msg.

                    DataFieldCollection updateFields = new DataFieldCollection();
                    updateFields.Add(TableDefinitions.ScheduledPaymentTd._SP_ID, scheduledPaymentId);
                    updateFields.Add(TableDefinitions.ScheduledPaymentTd._FL_UPDONLYSTATUS, 2);
                    // Status "I" is also the value that disables the cancel button in
                    // RenderCommandCancel, so a row cancelled here cannot be cancelled again.
                    updateFields.Add(TableDefinitions.ScheduledPaymentTd._SP_STATUS, "I");
                    updateFields.Add(TableDefinitions.ScheduledPaymentTd._SP_REGDATE, DateTime.Now);
                    updateFields.Add(TableDefinitions.ScheduledPaymentTd._SP_REGUSER, SessionUser.TruncName);
                    // A transmission code of 1 is stored as 6, and any other code is written back
                    // unchanged. For example, "55|1|10|7" stores 6, while "55|0|10|7" stores 0.
                    if (transmissionCode.Equals(1m)) updateFields.Add(TableDefinitions.ScheduledPaymentTd._SP_FILEGENERATED, 6);
                    else updateFields.Add(TableDefinitions.ScheduledPaymentTd._SP_FILEGENERATED, transmissionCode);

                    var operationResult = ScheduledPayments.CancelScheduledPayment(updateFields, LocalInstance.ConnectionInfo);

                    if (!operationResult.IsValid)
                    {
                        MasterPage.JavaScriptAlert(operationResult.GetErrorMessages());
                        return;
                    }

                    // Reloads the current page so the grid shows the new status before the success
                    // alert; the message gets companyId as {0} and numberNN as {1}.
                    LoadPaymentOrderGrid(Wuc_PaginacaoSPFM.atualpage);
                    MasterPage.JavaScriptAlert(string.Format(GetLocalResourceObject("CancelSuccessful").ToString(), companyId, numberNN), MsgIcons.Success);
                    break;

                // No action for this command.
                case "details":
                    break;

                // Reenviar boleto ao Itau 
                //-------------------------------------------------------------------------------------------------------------------
                case "resendcollect":

                    // RenderCommandUpdate builds this as SP_ID|PRV_ID|SP_STATUS and enables the
                    // button only when SP_FILEGENERATED is "4".
                    string[] lResendParams = pEventArgs.CommandArgument.ToString().Split('|');
                    if (lResendParams.Length != 3)
                    {
                        MasterPage.JavaScriptAlert(GetLocalResourceObject("InvalidParameterCount").ToString());
                        return;
                    }
                    decimal scheduledPaymentIdResend = decimal.Parse(lResendParams[0]); // key
                    decimal provIdResend = decimal.Parse(lResendParams[1]); // brokerage code
                    string status = lResendParams[2]; // status

                    DataFieldCollection updateFieldResend = new DataFieldCollection();
                    updateFieldResend.Add(TableDefinitions.ScheduledPaymentTd._SP_ID, scheduledPaymentIdResend);
                    updateFieldResend.Add(TableDefinitions.ScheduledPaymentTd._FL_UPDONLYSTATUS, 2);
                    updateFieldResend.Add(TableDefinitions.ScheduledPaymentTd._SP_REGDATE, DateTime.Now);
                    updateFieldResend.Add(TableDefinitions.ScheduledPaymentTd._SP_REGUSER, SessionUser.TruncName);
                    // The row's status is written back unchanged, and SP_FILEGENERATED is reset to
                    // 0 below. This moves the row out of code 4, so the resend button is disabled
                    // after the reload.
                    updateFieldResend.Add(TableDefinitions.ScheduledPaymentTd._SP_STATUS, status);
                    updateFieldResend.Add(TableDefinitions.ScheduledPaymentTd._SP_FILEGENERATED, 0);

                    var operationResulResend = ScheduledPayments.UpdateScheduledPayment(updateFieldResend, LocalInstance.ConnectionInfo);

                    if (!operationResulResend.IsValid)
                    {
                        MasterPage.JavaScriptAlert(operationResulResend.GetErrorMessages());
                    }
                    else
                    {
                        // Reloads only on success; on failure the grid is left as rendered and
                        // only the error messages are shown.
                        LoadPaymentOrderGrid(Wuc_PaginacaoSPFM.atualpage);
                        MasterPage.JavaScriptAlert(string.Format(GetLocalResourceObject("ResendSuccessful").ToString(), provIdResend), MsgIcons.Success);
                    }
                    break;
            }
        }

        /// <summary>
        /// Only data rows are formatted, because header, footer and pager items carry no
        /// DataRowView. Each Render method finds its own control and does nothing if that control
        /// is not in the template.
        /// </summary>
        protected void grdPaymentOrders_ItemDataBound(object pSender, DataGridItemEventArgs pEventArgs)
        {
            if (pEventArgs.Item.ItemType == ListItemType.Item || pEventArgs.Item.ItemType == ListItemType.AlternatingItem)
            {
                DataRowView lRow = (DataRowView)pEventArgs.Item.DataItem;
                RenderPenalty(pEventArgs, lRow);
                RenderInterest(pEventArgs, lRow);
                RenderOrder(pEventArgs, lRow);
                RenderValue(pEventArgs, lRow);
                RenderPaidValue(pEventArgs, lRow);
                RenderStatus(pEventArgs, lRow);
                RenderFileStatus(pEventArgs, lRow);
                RenderCommandCancel(pEventArgs, lRow);
                RenderCommandUpdate(pEventArgs, lRow);
                RenderOrigin(pEventArgs, lRow);
            }
        }

        /// <summary>
        /// The cancel button is disabled when the row already has status "I", when SP_DTPAYMENT is
        /// not exactly one character long (for example, an empty value gives length 0), or when
        /// ALLOWCANCELORDER is "1" and the file code is not "0".
        /// </summary>
        private void RenderCommandCancel(DataGridItemEventArgs pEventArgs, DataRowView lRow)
        {
            // Image cancel option
            //--------------------------------------------------------------------------------------------------
            ImageButton btnCancel = (ImageButton)pEventArgs.Item.FindControl("btnCancel");
            if (btnCancel != null)
            {
                String paymentStatusPOCASL = lRow["SP_DTPAYMENT"].ToString(); // "POCASL" - PO = paid, CA = can, SL = slip
                String status = lRow["SP_STATUS"].ToString();

                if (status == "I" || paymentStatusPOCASL.Length != 1 || (SystemParameters.ALLOWCANCELORDER == "1" && lRow["SP_FILEGENERATED"].ToString() != "0"))
                {
                    btnCancel.Enabled = false;
                    // The disabled branch sets no CommandArgument, so only enabled rows can reach
                    // the cancelcollect case.
                    btnCancel.ImageUrl = "~/Images/icon-delete-disabled.gif";
                    btnCancel.Style.Add(HtmlTextWriterStyle.Cursor, "default");
                }
                else
                {
                    btnCancel.Enabled = true;
                    btnCancel.ImageUrl = "~/Images/icon-delete.gif";
                    string lParam1 = lRow["SP_FILEGENERATED"].ToString(); // code
                    string lParam2 = lRow["SP_ID"].ToString();
                    string lParam3 = lRow["PRV_ID"].ToString();
                    string lParam4 = lRow["SP_NN"].ToString();
                    // The field order (SP_ID first, file code second) must stay in step with the
                    // decimal.Parse order in the cancelcollect case.
                    btnCancel.CommandArgument = lParam2 + "|" + lParam1 + "|" + lParam3 + "|" + lParam4;
                    btnCancel.ToolTip = GetLocalResourceObject("CancelCommand").ToString();
                }
            }
        }

        private void RenderCommandUpdate(DataGridItemEventArgs pEventArgs, DataRowView lRow)
        {
            // Image Resend
            //--------------------------------------------------------------------------------------------------
            ImageButton btnResendBillet = (ImageButton)pEventArgs.Item.FindControl("btnResendBillet");
            if (btnResendBillet != null)
            {
                string lTransmissionCode = lRow["SP_FILEGENERATED"].ToString();

                // Only transmission code "4" enables resend. The enabled branch keeps the
                // template's image and does not set an ImageUrl.
                if (lTransmissionCode != "4")
                {
                    btnResendBillet.Enabled = false;
                    btnResendBillet.ImageUrl = "~/Images/resend-icon-disabled.png";
                    btnResendBillet.Style.Add(HtmlTextWriterStyle.Cursor, "default");
                }
                else
                {
                    btnResendBillet.Enabled = true; 

                    string lParam1 = lRow["SP_ID"].ToString();
                    string lParam3 = lRow["PRV_ID"].ToString();
                    string lParam4 = lRow["SP_STATUS"].ToString();
                    // Three fields, matching the Length != 3 check in the resendcollect case.
                    btnResendBillet.CommandArgument = lParam1 + "|" + lParam3 + "|" + lParam4;
                    btnResendBillet.ToolTip = GetLocalResourceObject("ResendCommand").ToString();
                }
            }
        }

        private void RenderOrder(DataGridItemEventArgs pEventArgs, DataRowView lRow)
        {
            LinkButton lnkOrder = (LinkButton)pEventArgs.Item.FindControl("lnkOrder");
            if (lnkOrder != null)
            {
                string lParam1 = lRow["ROM_TRANID"].ToString();              //ROM_TRANID
                string lParam2 = lRow["ROM_RECEIPTNBR"].ToString();          //ROM_RECEIPTNBR
                string lParam3 = lRow["OD_ID"].ToString();                   //OD_ID
                string lParam4 = lRow["COM_ID"].ToString();                  //COM_ID
                string lParam5 = lRow["PRV_ID"].ToString();                  //PRV_ID
                string lParam6 = lRow["ROM_SEQNBR"].ToString();              //ROM_SEQNBR

                // Four fields in the order ItemCommand's "order" case reads them. ROM_RECEIPTNBR
                // and COM_ID are used only for the link text below.
                lnkOrder.CommandArgument = lParam1 + "|" + lParam5 + "|" + lParam6 + "|" + lParam3;

                string lOrderCommand = GetLocalResourceObject("OrderCommand").ToString();
                // A real transaction id shows the receipt number. Otherwise the text prefers
                // COM_ID, then ROM_RECEIPTNBR, and falls back to OD_ID. For example, TRANID "0",
                // an empty COM_ID and RECEIPTNBR "A12" display "A12" through the OrderCommand
                // format. A database null prints as an empty string, so it counts as missing.
                if (!string.IsNullOrEmpty(lParam1) && lParam1 != "0")
                {
                    lnkOrder.Text = string.Format(lOrderCommand, lParam2);
                }
                else
                {
                    string resultOrderID = string.Format(lOrderCommand, lParam3);
                    if (!string.IsNullOrEmpty(lParam4)) resultOrderID = string.Format(lOrderCommand, lParam4);
                    else if (!string.IsNullOrEmpty(lParam2)) resultOrderID = string.Format(lOrderCommand, lParam2);
                    lnkOrder.Text = resultOrderID;
                }
            }
        }

        private void RenderInterest(DataGridItemEventArgs pEventArgs, DataRowView lRow)
        {
            Literal litInterest = (Literal)pEventArgs.Item.FindControl("litInterest");
            if (litInterest != null)
            {
                string lResult = "-";
                // The column is parsed with the current culture; a value of zero or less keeps the
                // "-" placeholder.
                decimal lInterest = decimal.Parse(lRow[TableDefinitions.ScheduledPaymentTd._SP_INTERESTAMNT.Name].ToString());
                if (lInterest > 0)
                {
                    // Amount
                    if (int.Parse(lRow[TableDefinitions.ScheduledPaymentTd._SP_INTERESTTYPE.Name].ToString()).Equals((int)SpInterestType.Amount))
                        lResult = (lInterest.ToString("C"));
                    else // Percentual
                    {
                        // The rate is stored as a whole percentage, and the "P" format multiplies
                        // by 100, so a stored 2 becomes 0.02 and prints as about 2% (the exact
                        // layout depends on culture).
                        lInterest = lInterest / 100;
                        lResult = (lInterest.ToString("P"));
                    }
                    // Interest apply only by late payment. After DUE DATE
                    lResult = lResult + " " + GetLocalResourceObject("Day").ToString();
                }
                litInterest.Text = lResult;
            }
        }

        private void RenderOrigin(DataGridItemEventArgs pEventArgs, DataRowView lRow)
        {
            // The resource strings are read even when the literal is missing from the template.
            Literal litOrigin = (Literal)pEventArgs.Item.FindControl("litOrigin");

            string valueWebClientOrigin = GetLocalResourceObject("SoftwareFilterWebClient.Value").ToString();
            string webClientOrigin = GetLocalResourceObject("SoftwareFilterWebClient.Text").ToString();

            if (litOrigin != null)
            {
                string lResult = lRow["ORIGIN"].ToString();
                // Only the web-client code is replaced by its label; any other ORIGIN value is
                // shown as it is stored.
                if (lResult.Equals(valueWebClientOrigin)) lResult = webClientOrigin;
                litOrigin.Text = lResult;
            }
        }

        private void RenderValue(DataGridItemEventArgs pEventArgs, DataRowView lRow)
        {
            Literal litDueValue = (Literal)pEventArgs.Item.FindControl("litDueValue");

            if (litDueValue != null)
            {
                // The amount due is SP_VALUE plus SP_VALORBOLETO. For example, 100.00 + 2.50 shows
                // as 102.50 in currency format, and the total is shown even when it is zero.
                decimal resultValue = decimal.Parse(lRow[TableDefinitions.ScheduledPaymentTd._SP_VALUE.Name].ToString());
                decimal resultValueBoleto = decimal.Parse(lRow[TableDefinitions.ScheduledPaymentTd._SP_VALORBOLETO.Name].ToString());
                decimal resultValueTotal = resultValue + resultValueBoleto;
                litDueValue.Text = (resultValueTotal.ToString("C"));
            }
        }

        private void RenderPenalty(DataGridItemEventArgs pEventArgs, DataRowView lRow)
        {
            Literal litPenalty = (Literal)pEventArgs.Item.FindControl("litPenalty");
            if (litPenalty != null)
            {
                string lResult = "-";
                // Same as RenderInterest, except there is no per-day suffix: a stored 2 with a
                // non-amount type shows as 2%, and zero shows "-".
                decimal lPenalty = decimal.Parse(lRow[TableDefinitions.ScheduledPaymentTd._SP_PENALTYAMNT.Name].ToString());
                if (lPenalty > 0)
                {
                    // Amount
                    if (int.Parse(lRow[TableDefinitions.ScheduledPaymentTd._SP_PENALTYTYPE.Name].ToString()).Equals((int)SpPenaltyType.Amount))
                        lResult = (lPenalty.ToString("C"));
                    else // Percentual
                    {
                        lPenalty = lPenalty / 100;
                        lResult = (lPenalty.ToString("P"));
                    }
                }
                litPenalty.Text = lResult;
            }
        }

        private void RenderPaidValue(DataGridItemEventArgs pEventArgs, DataRowView lRow)
        {
            Literal litPaidValue = (Literal)pEventArgs.Item.FindControl("litPaidValue");
            if (litPaidValue != null)
            {
                string lResult = "-";
                decimal lPaidValue = decimal.Parse(lRow[TableDefinitions.ScheduledPaymentTd._SP_PAIDVALUE.Name].ToString());
                // Zero or a negative amount shows "-" instead of a currency value.
                if (lPaidValue > 0) lResult = (lPaidValue.ToString("C"));
                litPaidValue.Text = lResult;
            }
        }

        private void RenderStatus(DataGridItemEventArgs pEventArgs, DataRowView lRow)
        {
            Literal litStatus = (Literal)pEventArgs.Item.FindControl("litStatus");
            if (litStatus != null)
            {
                string paymentOpen = GetLocalResourceObject("PaymentOpen").ToString();
                string paymentInconsistent = GetLocalResourceObject("PaymentInconsistent").ToString();
                string paymentPaid = GetLocalResourceObject("PaymentPaid").ToString();
                string paymentUnpaid = GetLocalResourceObject("PaymentUnpaid").ToString();
                string paymentDeleted = GetLocalResourceObject("OrderDeleted").ToString();

                string paymentStatus = lRow[TableDefinitions.ScheduledPaymentTd._SP_DTPAYMENT.Name].ToString();
                string orderStatus = lRow[TableDefinitions.ScheduledPaymentTd._SP_ORDERSTATUS.Name].ToString();

                // This text stays when no branch below matches, for example a 10-character
                // SP_DTPAYMENT with an order status other than q, p, i or d.
                litStatus.Text = "(default)";

                // A 10-character SP_DTPAYMENT maps q/p to paid, i to inconsistent and d to
                // deleted. Any other length maps q/p to open, d to deleted, and everything else
                // (including i and empty) to unpaid. The comparisons ignore case.
                if (paymentStatus.Length.Equals(10))
                {
                    if (orderStatus.ToLower().Equals("q") ||
                        orderStatus.ToLower().Equals("p")) litStatus.Text = paymentPaid;
                    else if (orderStatus.ToLower().Equals("i")) litStatus.Text = paymentInconsistent;
                    else if (orderStatus.ToLower().Equals("d")) litStatus.Text = paymentDeleted;
                }
                else
                {
                    if (!orderStatus.ToLower().Equals("q") &&
                        !orderStatus.ToLower().Equals("p") &&
                        !orderStatus.ToLower().Equals("d")) litStatus.Text = paymentUnpaid;
                    else if (orderStatus.ToLower().Equals("q") ||
                        orderStatus.ToLower().Equals("p")) litStatus.Text = paymentOpen;
                    else if (orderStatus.ToLower().Equals("d")) litStatus.Text = paymentDeleted;
                }

            }
        }

        private void RenderFileStatus(DataGridItemEventArgs pEventArgs, DataRowView lRow)
        {
            Literal litFileStatus = (Literal)pEventArgs.Item.FindControl("litFileStatus");
            // The resource key is built from the code, for example "SP_FILEGENERATED_4", so every
            // code the query can return needs a matching resource entry.
            if (litFileStatus != null) litFileStatus.Text = GetLocalResourceObject("SP_FILEGENERATED_" + lRow["SP_FILEGENERATED"].ToString()).ToString();
        }

        private void VerifyPreSelection()
        {
            // A "file" query parameter preselects that transmission file. It also selects the
            // status item with an empty value, which LoadPaymentOrderGrid treats as no status
            // filter, so all of that file's payments show.
            string fileChecked = Request["file"];
            if (fileChecked != null)
            {
               ucTransmissionFile._IdSelected = fileChecked;
                foreach (ListItem n in cboScheduledPaymentStatus.Items) n.Selected = false;
                foreach (ListItem n in cboScheduledPaymentStatus.Items) if (n.Value == string.Empty) n.Selected = true;
            } 
            else if (!string.IsNullOrEmpty(GetLocalResourceObject("DefaultDateRange").ToString()))
            {
                // With DefaultDateRange N, the window runs from N days before today to N days
                // after (N = 30 gives 60 days). The format matches the ParseExact pattern in
                // LoadPaymentOrderGrid.
                txtDueDateStart.Text = DateTime.Now.AddDays(-double.Parse(GetLocalResourceObject("DefaultDateRange").ToString())).ToString("dd/MM/yyyy");
                txtDueDateEnd.Text = DateTime.Now.AddDays(double.Parse(GetLocalResourceObject("DefaultDateRange").ToString())).ToString("dd/MM/yyyy");                
            }            
        }

        private void ApplyPermissions()
        {
            // Without view permission, an alert is shown, search is disabled and the grid is
            // hidden. LoadPaymentOrderGrid repeats the check, so sort, clear and paging also
            // return nothing.
            if (!Permissions.CanView(FunctionId.Installments))
            {
                MasterPage.JavaScriptAlert(GetLocalResourceObject("NOT_ALLOWED").ToString());
                btnSearch.Enabled = false;
                grdPaymentOrders.Visible = false;
                return;
            }
        }

        protected void btnClear_Click(object sender, EventArgs e)
        {
            ucProvider.Clear();

            ucTransmissionFile.Clear();

            txtOrder.Text = string.Empty;

            txtInternalSequence.Text = string.Empty;

            txtDueDateStart.Text = string.Empty;

            txtDueDateEnd.Text = string.Empty;

            // Every combo goes back to its first item except the status combo, which goes to its
            // second. cboFileGenerated keeps its current selection.
            cboScheduledPaymentType.SelectedIndex = 0;

            cboScheduledPaymentStatus.SelectedIndex = 1;

            cboOrderOrigin.SelectedIndex = 0;

            cboOrderStatus.SelectedIndex = 0;

            LoadPaymentOrderGrid(1);
        }

        protected void btnSearch_Click(object sender, EventArgs e)
        {
            LoadPaymentOrderGrid(1);
        }

        /// <summary>
        /// Paging callback for IPaging. The paging argument is not read; the page number comes from
        /// Wuc_PaginacaoSPFM.atualpage.
        /// </summary>
        public void PopulateSource(Paging paging)
        {
            LoadPaymentOrderGrid(Wuc_PaginacaoSPFM.atualpage);
        }

        #endregion

        //--------------------------------------------------------------------------
        #region " Private Methods "

        private void LoadPaymentOrderGrid(int pPage)
        {
            // Both controls are hidden first, so no permission, a failed query or an empty result
            // all leave them hidden; they are shown again only when rows come back.
            grdPaymentOrders.Visible = false;
            Wuc_PaginacaoSPFM.Visible = false;
            if (!Permissions.CanView(FunctionId.Installments)) return;

            // The culture from settings is used to parse the dd/MM/yyyy due dates below.
            CultureInfo lCulture = new CultureInfo(LocalInstance.ValidatedSettings.Culture);
            int pageSize = Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize);

            DataFieldCollection queryFields = new DataFieldCollection();

            // Text filters are added only when filled in. The sequence text is int.Parsed and the
            // dates are parsed exactly, so input in another format throws here.
            if (!string.IsNullOrEmpty(ucProvider._IdSelected)) queryFields.Add(TableDefinitions.ScheduledPaymentQueryTd._PRV_ID, ucProvider._IdSelected);
            if (!string.IsNullOrEmpty(ucTransmissionFile._IdSelected)) queryFields.Add(TableDefinitions.ScheduledPaymentQueryTd._SPFM_ID, ucTransmissionFile._IdSelected);
            if (!string.IsNullOrEmpty(txtOrder.Text)) queryFields.Add(TableDefinitions.ScheduledPaymentQueryTd._ORDER_ID, txtOrder.Text);
            if (!string.IsNullOrEmpty(txtInternalSequence.Text)) queryFields.Add(TableDefinitions.ScheduledPaymentQueryTd._SP_NN, int.Parse(txtInternalSequence.Text));
            if (!string.IsNullOrEmpty(txtDueDateStart.Text)) queryFields.Add(TableDefinitions.ScheduledPaymentQueryTd._SP_DTVCTO_START, DateTime.ParseExact(txtDueDateStart.Text, "dd/MM/yyyy", lCulture));
            if (!string.IsNullOrEmpty(txtDueDateEnd.Text)) queryFields.Add(TableDefinitions.ScheduledPaymentQueryTd._SP_DTVCTO_END, DateTime.ParseExact(txtDueDateEnd.Text, "dd/MM/yyyy", lCulture));

            // The four combos are always added and parsed as integers, so every item, including
            // "all", needs an integer value.
            queryFields.Add(TableDefinitions.ScheduledPaymentQueryTd._SF_ID, int.Parse(cboOrderOrigin.SelectedItem.Value));
            queryFields.Add(TableDefinitions.ScheduledPaymentQueryTd._PAYMENT_TYPE, int.Parse(cboScheduledPaymentType.SelectedItem.Value));
            queryFields.Add(TableDefinitions.ScheduledPaymentQueryTd._ORDER_STATUS, int.Parse(cboOrderStatus.SelectedItem.Value));
            queryFields.Add(TableDefinitions.ScheduledPaymentQueryTd._SP_FILEGENERATED, int.Parse(cboFileGenerated.SelectedItem.Value));
            // An empty status value adds no status filter; any other value is passed on as text.
            if (!string.IsNullOrEmpty(cboScheduledPaymentStatus.SelectedItem.Value)) queryFields.Add(TableDefinitions.ScheduledPaymentQueryTd._SCHEDULEDPAYMENT_STATUS, cboScheduledPaymentStatus.SelectedItem.Value);

            string lSortExpression = "SP_ID DESC"; // default sort order
            // On first use the default is stored, so OnSortCommand can later compare a clicked
            // column against "SP_ID DESC".
            if (ViewState[SortExpressionKey] == null) ViewState[SortExpressionKey] = lSortExpression;
            else lSortExpression = ViewState[SortExpressionKey].ToString();


            // The query returns one page of pageSize rows in the requested order, wrapped in a
            // Data object that carries the table and the paging info.
            var operationResult = ScheduledPayments.ListScheduledPaymentGrid(queryFields, pPage, pageSize, lSortExpression, LocalInstance.ConnectionInfo);
            if (!operationResult.IsValid)
            {
                // When the exception message contains this error code, it is treated as an empty
                // result and shows the NoData message; any other error shows the result's
                // messages.
                if (operationResult.OperationException.Message.Contains("ORA-01403"))
                {
                    Wuc_PaginacaoSPFM.Visible = false;
                    grdPaymentOrders.Visible = false;
                    MasterPage.JavaScriptAlert(GetLocalResourceObject("NoData").ToString());
                }
                else
                {
                    MasterPage.JavaScriptAlert(operationResult.GetErrorMessages());
                }
            }
            else
            {
                Data lDataPub = (Data)operationResult.ReturnObject;
                grdPaymentOrders.DataSource = lDataPub.dataTable;
                grdPaymentOrders.DataBind();

                if (lDataPub.dataTable.Rows.Count > 0)
                {
                    grdPaymentOrders.Visible = true;
                    Wuc_PaginacaoSPFM.Visible = true;
                    // The pager is refreshed from the returned paging info; PopulateSource later
                    // reads its atualpage when the user changes page.
                    Wuc_PaginacaoSPFM.Paging(lDataPub.paging);
                }
                else
                {
                    Wuc_PaginacaoSPFM.Visible = false;
                    grdPaymentOrders.Visible = false;
                    MasterPage.JavaScriptAlert(GetLocalResourceObject("NoData").ToString());
                }
            }
        }

        #endregion
    }
}
