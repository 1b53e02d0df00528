/*
 * Lists scheduled payment records in a paged, sortable grid and lets the user cancel a row or
 * resend it. The rows are filtered by provider, transmission file, order, internal sequence,
 * due-date range and several drop-downs. Page_Load configures the two search pickers and checks
 * permissions on every request. On the first request only, it fills the origin drop-down, applies
 * any preselection and loads page 1. Every reload goes through LoadPaymentOrderGrid, which
 * rebuilds the filter from the current control values and reads the sort expression that the sort
 * handler keeps in view state. During binding, the Render methods format each row and pack
 * pipe-separated values into the command buttons' CommandArgument, which
 * grdPaymentOrders_ItemCommand later splits, so the field order on both sides must stay the same.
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
using CYREVIA.Framework.DataBase;
using static CYREVIA.Framework.DataBase.Data;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;
using CYREVIA.Mercury.Library.Class;
using System.Data.OleDb;
using System.Globalization;
using System.Collections.Generic;
using ScheduledPayments = CYREVIA.Mercury.DataObjects.ScheduledPayments;
using Softwares = CYREVIA.Mercury.DataObjects.Softwares;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class PaymentOrderList : BaseSeltefenPage, IPaging
    {
        #region Constants

        /// <summary>
        /// View-state key for the current ORDER BY text. Paging, commands and searches reuse it
        /// across postbacks, and LoadPaymentOrderGrid seeds it with "SP_ID DESC" the first time it
        /// runs.
        /// </summary>
        private const string SortExpressionKey = "grdPaymentOrders_SortExpression";

        #endregion

        #region Properties

        /// <summary>
        /// A direct cast, so it throws InvalidCastException if the request's profile is not a
        /// DefaultProfile.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return (System.Web.Profile.DefaultProfile)this.Context.Profile;
            }
        }

        protected System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return this.Context.ApplicationInstance;
            }
        }

        #endregion

        #region Events

        protected void Page_Load(object sender, EventArgs e)
        {
            base.HasLookup = true;
            base.HasGrid = true;
            base.HasMaskedInput = true;
            base.HasCalendar = true;

            // LoadPickerControls and ApplyPermissions also run on postbacks. The pickers are
            // reconfigured on each request, and a user without view permission has the search
            // button disabled and the grid hidden each time.
            base.LoadHeader();
            LoadPickerControls();
            ApplyPermissions();

            // Drop-down filling, preselection and the first query happen only on the initial
            // request. After that, the grid is reloaded only by the search, clear, sort, paging
            // and row-command handlers.
            if (!IsPostBack)
            {
                LoadCombos();
                // Runs after LoadCombos and before the first load so that a "file" query value or
                // the default due-date range is part of the first query.
                VerifyPreSelection();
                Wuc_PaginacaoSPFM.Visible = false;
                LoadPaymentOrderGrid(1);
            }
        }

        /// <summary>
        /// Toggles the sort direction. If the stored expression equals the clicked column's
        /// expression, " DESC" is appended; otherwise the plain expression is stored. Example:
        /// stored "SP_NN", a click on SP_NN stores "SP_NN DESC". A further click compares "SP_NN
        /// DESC" with "SP_NN", finds no match and stores "SP_NN" again.
        /// </summary>
        protected void grdPaymentOrders_OnSortCommand(object sender, DataGridSortCommandEventArgs e)
        {
            if (this.ViewState[SortExpressionKey] != null && e.SortExpression == this.ViewState[SortExpressionKey].ToString())
            {
                this.ViewState[SortExpressionKey] = e.SortExpression + " DESC";
            }
            else
            {
                this.ViewState[SortExpressionKey] = e.SortExpression;
            }
            // A new sort order always restarts at page 1.
            LoadPaymentOrderGrid(1);
        }

        /// <summary>
        /// Fills the origin drop-down with only the software rows whose ID appears in the
        /// AvailableSoftwareFilter resource. It then puts the "all" entry (selected) at index 0 and
        /// the web-client entry at index 1.
        /// </summary>
        private void LoadCombos()
        {
            // Spaces are removed and the list is wrapped in commas so that each ID is matched as a
            // whole ",id," token. Example: "1, 12" becomes ",1,12,". ID 12 matches ",12,", but ID
            // 2 does not, because ",2," never occurs.
            string lDefaultOrderOrigin = "," + GetLocalResourceObject("AvailableSoftwareFilter").ToString().Replace(" ", string.Empty) + ",";
            cboOrderOrigin.Items.Clear();

            // When the list call fails or returns no rows, the drop-down still receives the two
            // fixed entries below.
            OperationResult lResult = Softwares.List(null, Www.LocalInstance.ConnectionInfo);
            if (lResult.IsValid)
            {
                DataTable lDataTable = (DataTable)lResult.ReturnObject;
                if (lDataTable != null && lDataTable.Rows != null && lDataTable.Rows.Count > 0)
                {
                    foreach (DataRow lRow in lDataTable.Rows)
                    {
                        if (lDefaultOrderOrigin.IndexOf("," + lRow[TableDefinitions.SoftwaresTd._SF_ID.Name].ToString() + ",") >= 0)
                        {
                            ListItem lItem = new ListItem(lRow[TableDefinitions.SoftwaresTd._SF_DESC.Name].ToString(), lRow[TableDefinitions.SoftwaresTd._SF_ID.Name].ToString());
                            lItem.Selected = false;
                            cboOrderOrigin.Items.Add(lItem);
                        }
                    }
                }
            }
            // These entries are inserted after the loop so they always sit at the top, and
            // btnClear_Click relies on index 0 being "all". LoadPaymentOrderGrid parses the
            // selected value with int.Parse, so both Value resources must hold integers.
            ListItem lListItemAll = new ListItem(GetLocalResourceObject("ListItemAll.Text").ToString(), GetLocalResourceObject("ListItemAll.Value").ToString());
            lListItemAll.Selected = true;
            cboOrderOrigin.Items.Insert(0, lListItemAll);

            ListItem lListItemFilterWebClient = new ListItem(GetLocalResourceObject("SoftwareFilterWebClient.Text").ToString(), GetLocalResourceObject("SoftwareFilterWebClient.Value").ToString());
            lListItemFilterWebClient.Selected = false;
            cboOrderOrigin.Items.Insert(1, lListItemFilterWebClient);
        }

        /// <summary>
        /// Each picker is given a class, method, namespace and assembly as plain strings. A rename
        /// of any of those targets is therefore not detected when this page is compiled.
        /// </summary>
        private void LoadPickerControls()
        {
            // provider
            ucProvider._Description = GetLocalResourceObject("litCompany.Text").ToString();
            ucProvider._Enabled = true;
            ucProvider._Class = "Provider";
            ucProvider._Method = "Search";
            ucProvider._Namespace = "CYREVIA.Mercury.DataObjects";
            ucProvider._AssemblyName = "CYREVIA.Mercury.DataObjects.WebSales";
            ucProvider._ClassTxtSearch = "txtProvider";
            ucProvider._SearchButtonDescription = GetLocalResourceObject("CompanySearchPopup").ToString();

            // sent files
            ucTransmissionFile._Description = GetLocalResourceObject("litTransmissionFile.Text").ToString();
            ucTransmissionFile._Enabled = true;
            ucTransmissionFile._Class = "ScheduledPaymentsFileMt";
            ucTransmissionFile._Method = "Search";
            ucTransmissionFile._Namespace = "CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces";
            ucTransmissionFile._AssemblyName = "WebAdminExternalInterfaces";
            ucTransmissionFile._ClassTxtSearch = "txtTransmissionFile";
            // A new dictionary is built on every request, with two entries keyed "S" and "P" whose
            // labels come from local resources.
            ucTransmissionFile._CustomStatusList = new Dictionary<string, string>();
            ucTransmissionFile._CustomStatusList.Add("S", GetLocalResourceObject("SentFile").ToString());
            ucTransmissionFile._CustomStatusList.Add("P", GetLocalResourceObject("PendingFile").ToString());
            ucTransmissionFile._SearchButtonDescription = GetLocalResourceObject("SentFileSearchPopup").ToString();
        }

        protected void grdPaymentOrders_ItemCommand(object sender, DataGridCommandEventArgs e)
        {
            // The permission is checked again here, so a posted command is ignored for a user
            // without view rights even if the button was rendered.
            if (!Permissions.CanView(51))
            {
                return;
            }

            // Base address for the provider and order links. If the app setting is missing, the
            // null concatenates as an empty string and the redirects become relative paths.
            string ProlinkBaseUrl = ConfigurationManager.AppSettings["WebSiteWebAdmin"];

            // Command names are lower-cased, so matching ignores case. A name not listed below
            // falls through with no action.
            switch (e.CommandName.ToLower())
            {
                case "provider":
                    Response.Redirect(ProlinkBaseUrl + "/Pages/UCA/wfm_Provider_Mnu.aspx?PAGE_TYPE=2&PRV_ID=" + e.CommandArgument);
                    break;
                case "order":
                    // RenderOrder builds this as "ROM_TRANID|PRV_ID|ROM_SEQNBR|OD_ID", so index 3
                    // holds the row's OD_ID.
                    string[] lParams = e.CommandArgument.ToString().Split('|');
                    string lOrderId = lParams[0];
                    string lProviderId = lParams[1];
                    string lOrderSequence = lParams[2];
                    string lRedirectUrl = lParams[3];

                    // A positive transaction ID goes to the order detail page under the base
                    // address. An empty ID or "0" goes to the local OrderDetailForm with the OD_ID
                    // as _Params. Example: "1234|7|1|55" goes to the detail page with
                    // ROM_TRANID=1234; "0|7||55" ends in "?&_Params=55". Non-numeric, non-empty
                    // text makes Int32.Parse throw.
                    if (!string.IsNullOrEmpty(lOrderId) && Int32.Parse(lOrderId) > 0)
                    {
                        string lNewUrl = ProlinkBaseUrl + "/Pages/Client/wfm_Orders_Det.aspx?PAGE_TYPE=2";
                        lNewUrl += "&PRV_ID=" + lProviderId;
                        lNewUrl += "&ROM_TRANID=" + lOrderId;
                        lNewUrl += "&ROM_SEQNBR=" + lOrderSequence;
                        // Response.Redirect(string) ends the response, so the break after it is
                        // not reached on this path.
                        Response.Redirect(lNewUrl);
                    }
                    else
                    {
                        Response.Redirect(ResolveUrl("~/Seltefen/Admin/OrderDetailForm.aspx") + "?&_Params=" + lRedirectUrl);
                    }
                    break;
                case "cancelcollect":
                    // RenderCommandCancel builds this as "SP_ID|SP_FILEGENERATED|PRV_ID|SP_NN".
                    // The part count is checked before any decimal.Parse, so a value containing an
                    // extra pipe produces the InvalidParameterCount alert rather than a parse on
                    // the wrong field.
                    string[] lScheduledPaymentParameters = e.CommandArgument.ToString().Split('|');
                    if (lScheduledPaymentParameters.Length != 4)
                    {
                        MasterPage.JavaScriptAlert(GetLocalResourceObject("InvalidParameterCount").ToString(), BaseMaster.JavaScriptAlertType.Error);
                        return;
                    }

                    decimal lScheduledPaymentId = decimal.Parse(lScheduledPaymentParameters[0]);
                    decimal lFileGeneratedStatusId = decimal.Parse(lScheduledPaymentParameters[1]);
                    decimal lProviderIdNn = decimal.Parse(lScheduledPaymentParameters[2]);
                    decimal lScheduledPaymentNumber = decimal.Parse(lScheduledPaymentParameters[3]);

                    // The cancel writes status "I", the status-only flag value 2, and the current
                    // time and user. RenderCommandCancel disables the button for any row whose
                    // status is already "I".
                    DataFieldCollection lValues = new DataFieldCollection();
                    lValues.Add(TableDefinitions.ScheduledPaymentTd._SP_ID, lScheduledPaymentId);
                    lValues.Add(TableDefinitions.ScheduledPaymentTd._FL_UPDONLYSTATUS, 2);
                    lValues.Add(TableDefinitions.ScheduledPaymentTd._SP_STATUS, "I");
                    lValues.Add(TableDefinitions.ScheduledPaymentTd._SP_REGDATE, DateTime.Now);
                    lValues.Add(TableDefinitions.ScheduledPaymentTd._SP_REGUSER, SessionUser.TruncName);

                    // The int literal converts to decimal, so this is a numeric comparison. A
                    // file-generated value of 1 is written as 6, and any other value is written
                    // back unchanged.
                    if (lFileGeneratedStatusId.Equals(1))
                    {
                        lValues.Add(TableDefinitions.ScheduledPaymentTd._SP_FILEGENERATED, 6); // Pronto
                    }
                    else
                    {
                        lValues.Add(TableDefinitions.ScheduledPaymentTd._SP_FILEGENERATED, lFileGeneratedStatusId);
                    }

                    OperationResult lResult = ScheduledPayments.CancelScheduledPayment(lValues, Www.LocalInstance.ConnectionInfo);
                    // On failure, the error messages are shown and the grid is not reloaded, so
                    // the page keeps its earlier rows.
                    if (lResult.IsValid == false)
                    {
                        MasterPage.JavaScriptAlert(lResult.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
                        return;
                    }
                    // Reloads the pager's current page so the row's new state appears where the
                    // user was. The success text receives PRV_ID and SP_NN as its first and second
                    // format arguments.
                    LoadPaymentOrderGrid(Wuc_PaginacaoSPFM.atualpage);
                    string lCancelSuccessful = GetLocalResourceObject("CancelSuccessful").ToString();
                    this.MasterPage.JavaScriptAlert(string.Format(lCancelSuccessful, lProviderIdNn, lScheduledPaymentNumber), BaseMaster.JavaScriptAlertType.Information);
                    break;
                case "details":
                    string lSpId = e.CommandArgument.ToString();
                    break;
                case "resendcollect":
                    // RenderCommandUpdate builds this as "SP_ID|PRV_ID|SP_STATUS" and enables the
                    // button only when SP_FILEGENERATED is "4".
                    string[] lParameters = e.CommandArgument.ToString().Split('|');
                    if (lParameters.Length != 3)
                    {
                        MasterPage.JavaScriptAlert(GetLocalResourceObject("InvalidParameterCount").ToString(), BaseMaster.JavaScriptAlertType.Error);
                        return;
                    }

                    decimal lSpId2 = decimal.Parse(lParameters[0]);
                    decimal lProviderNn = decimal.Parse(lParameters[1]);
                    string lStatus = lParameters[2];

                    // The resend writes back the status the row had when it was rendered and
                    // resets SP_FILEGENERATED to 0. It uses the same status-only flag and the same
                    // time and user stamps as the cancel.
                    DataFieldCollection lUpdateStatusValues = new DataFieldCollection();
                    lUpdateStatusValues.Add(TableDefinitions.ScheduledPaymentTd._SP_ID, lSpId2);
                    lUpdateStatusValues.Add(TableDefinitions.ScheduledPaymentTd._FL_UPDONLYSTATUS, 2);
                    lUpdateStatusValues.Add(TableDefinitions.ScheduledPaymentTd._SP_REGDATE, DateTime.Now);
                    lUpdateStatusValues.Add(TableDefinitions.ScheduledPaymentTd._SP_REGUSER, SessionUser.TruncName);
                    lUpdateStatusValues.Add(TableDefinitions.ScheduledPaymentTd._SP_STATUS, lStatus);
                    lUpdateStatusValues.Add(TableDefinitions.ScheduledPaymentTd._SP_FILEGENERATED, 0);

                    OperationResult lUpdateStatusResult = ScheduledPayments.UpdateScheduledPayment(lUpdateStatusValues, Www.LocalInstance.ConnectionInfo);
                    if (lUpdateStatusResult.IsValid == false)
                    {
                        MasterPage.JavaScriptAlert(lUpdateStatusResult.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
                        return;
                    }

                    // As in the cancel case, the current page is reloaded before the confirmation
                    // is shown. Here the confirmation receives only PRV_ID.
                    LoadPaymentOrderGrid(Wuc_PaginacaoSPFM.atualpage);
                    string lSuccessMessage = GetLocalResourceObject("ResendSuccessful").ToString();
                    this.MasterPage.JavaScriptAlert(string.Format(lSuccessMessage, lProviderNn), BaseMaster.JavaScriptAlertType.Information);
                    break;
            }
        }

        protected void grdPaymentOrders_ItemDataBound(object sender, DataGridItemEventArgs e)
        {
            // Only data rows are decorated. Header, footer and pager items have no DataRowView to
            // cast. Each Render method looks up its own control and skips when the template does
            // not contain it.
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                DataRowView lRow = (DataRowView)e.Item.DataItem;

                RenderPenalty(e, lRow);
                RenderInterest(e, lRow);
                RenderOrder(e, lRow);
                RenderValue(e, lRow);
                RenderPaidValue(e, lRow);
                RenderStatus(e, lRow);
                RenderFileStatus(e, lRow);
                RenderCommandCancel(e, lRow);
                RenderCommandUpdate(e, lRow);
                RenderOrigin(e, lRow);
            }
        }

        /// <summary>
        /// The cancel button is disabled in three cases: the status is "I"; the SP_DTPAYMENT text
        /// is not exactly one character long (so an empty value or a ten-character date disables
        /// it); or ALLOWCANCELORDER is "1" and SP_FILEGENERATED is not "0". Example: status "A",
        /// one-character payment text, ALLOWCANCELORDER "0" leaves the button enabled.
        /// </summary>
        private void RenderCommandCancel(DataGridItemEventArgs e, DataRowView lRow)
        {
            ImageButton btnCancel = (ImageButton)e.Item.FindControl("btnCancel");
            if (btnCancel == null)
            {
                return;
            }

            string lDtPayment = lRow["SP_DTPAYMENT"].ToString(); // data do pagamento do pedido (somente qdo nao tiver data de pagamento do pedido)
            string lStatus = lRow["SP_STATUS"].ToString(); // status do pedido
            bool lAllowCancelOrder = (SystemParameters.ALLOWCANCELORDER == "1" && lRow["SP_FILEGENERATED"].ToString() != "0");

            if (lStatus == "I" || lDtPayment.Length != 1 || lAllowCancelOrder)
            {
                btnCancel.Enabled = false;
                btnCancel.ImageUrl = "~/Images/icon-delete-disabled.gif";
                btnCancel.Style.Add(HtmlTextWriterStyle.Cursor, "default");
                return;
            }

            btnCancel.Enabled = true;
            btnCancel.ImageUrl = "~/Images/icon-delete.gif";
            string lFileGenerated = lRow["SP_FILEGENERATED"].ToString(); // Flag que informa se o registro foi enviado ao banco e qual o status.
            string lScheduledPaymentId = lRow["SP_ID"].ToString();
            string lProviderIdNn = lRow["PRV_ID"].ToString();
            string lScheduledPaymentNumber = lRow["SP_NN"].ToString();
            // The field order must match the parsing in the "cancelcollect" case: SP_ID,
            // SP_FILEGENERATED, PRV_ID, SP_NN.
            btnCancel.CommandArgument = lScheduledPaymentId + "|" + lFileGenerated + "|" + lProviderIdNn + "|" + lScheduledPaymentNumber;
            btnCancel.ToolTip = GetLocalResourceObject("CancelCommand").ToString();
        }

        private void RenderCommandUpdate(DataGridItemEventArgs e, DataRowView lRow)
        {
            ImageButton btnResendBillet = (ImageButton)e.Item.FindControl("btnResendBillet");
            if (btnResendBillet == null)
            {
                return;
            }

            string lFileGenerated = lRow["SP_FILEGENERATED"].ToString(); // Flag que informa se o registro foi enviado ao banco e qual o status.

            // Only a file-generated value of exactly "4" enables resending. The enabled branch
            // does not set ImageUrl, so it keeps the image from the markup.
            if (lFileGenerated != "4")
            {
                btnResendBillet.Enabled = false;
                btnResendBillet.ImageUrl = "~/Images/resend-icon-disabled.png";
                btnResendBillet.Style.Add(HtmlTextWriterStyle.Cursor, "default");
                return;
            }

            btnResendBillet.Enabled = true;
            string lScheduledPaymentId = lRow["SP_ID"].ToString();
            string lProviderIdNn = lRow["PRV_ID"].ToString();
            string lStatus = lRow["SP_STATUS"].ToString();
            // The field order must match the "resendcollect" parsing: SP_ID, PRV_ID, SP_STATUS.
            btnResendBillet.CommandArgument = lScheduledPaymentId + "|" + lProviderIdNn + "|" + lStatus;
            btnResendBillet.ToolTip = GetLocalResourceObject("ResendCommand").ToString();
        }

        private void RenderOrder(DataGridItemEventArgs e, DataRowView lRow)
        {
            LinkButton lnkOrder = (LinkButton)e.Item.FindControl("lnkOrder");
            if (lnkOrder != null)
            {
                string lOrderId = lRow["ROM_TRANID"].ToString();
                string lOrderReceipt = lRow["ROM_RECEIPTNBR"].ToString();
                string lOrderDetailId = lRow["OD_ID"].ToString();
                string lCompanyId = lRow["COM_ID"].ToString();
                string lProviderIdNn = lRow["PRV_ID"].ToString();
                string lOrderSequence = lRow["ROM_SEQNBR"].ToString();

                // The argument always carries all four IDs, whichever one is used as the link
                // text, because the "order" command chooses its target from the transaction ID.
                lnkOrder.CommandArgument = lOrderId + "|" + lProviderIdNn + "|" + lOrderSequence + "|" + lOrderDetailId;
                string lOrderCommandText = GetLocalResourceObject("OrderCommand").ToString();

                // When there is no transaction ID (empty or "0"), the label prefers COM_ID, then
                // the receipt number, then OD_ID. Example: COM_ID empty, receipt "R9", OD_ID "55"
                // gives the text formatted with "R9".
                if (!string.IsNullOrEmpty(lOrderId) && lOrderId != "0")
                {
                    lnkOrder.Text = string.Format(lOrderCommandText, lOrderReceipt);
                }
                else
                {
                    string lDisplayOrderId = string.Format(lOrderCommandText, lOrderDetailId);
                    if (!string.IsNullOrEmpty(lCompanyId))
                    {
                        lDisplayOrderId = string.Format(lOrderCommandText, lCompanyId);
                    }
                    else if (!string.IsNullOrEmpty(lOrderReceipt))
                    {
                        lDisplayOrderId = string.Format(lOrderCommandText, lOrderReceipt);
                    }

                    lnkOrder.Text = lDisplayOrderId;
                }
            }
        }

        private void RenderInterest(DataGridItemEventArgs e, DataRowView lRow)
        {
            Literal lInterest = (Literal)e.Item.FindControl("litInterest");
            if (lInterest != null)
            {
                string lInterestValue = "-";

                // A DBNull amount becomes an empty string, which decimal.Parse rejects with a
                // FormatException. Zero or negative amounts keep the "-" placeholder.
                decimal lInterestAmount = decimal.Parse(lRow[TableDefinitions.ScheduledPaymentTd._SP_INTERESTAMNT.Name].ToString());
                if (lInterestAmount > 0)
                {
                    if (int.Parse(lRow[TableDefinitions.ScheduledPaymentTd._SP_INTERESTTYPE.Name].ToString()).Equals(0)) // currency
                    {
                        lInterestValue = lInterestAmount.ToString("C");
                    }
                    else // percentage
                    {
                        // Interest type 0 is shown as currency; any other type is a percentage.
                        // The division is needed because the "P" format multiplies by 100: a
                        // stored 2 becomes 0.02 and is shown as 2.00 % in the current thread
                        // culture.
                        lInterestAmount = lInterestAmount / 100;
                        lInterestValue = lInterestAmount.ToString("P");
                    }
                    // The per-day suffix is added to both the currency and the percentage forms,
                    // but only when there is interest.
                    lInterestValue = lInterestValue + " " + GetLocalResourceObject("Day").ToString();
                }

                lInterest.Text = lInterestValue;
            }
        }

        private void RenderOrigin(DataGridItemEventArgs e, DataRowView lRow)
        {
            Literal lOrigin = (Literal)e.Item.FindControl("litOrigin");
            string lValueWebClient = GetLocalResourceObject("SoftwareFilterWebClient.Value").ToString();
            string lTextWebClient = GetLocalResourceObject("SoftwareFilterWebClient.Text").ToString();

            if (lOrigin != null)
            {
                string lOriginValue = lRow["ORIGIN"].ToString();
                // Only the web-client filter value is replaced with its display text; any other
                // origin value is shown as stored.
                if (lOriginValue.Equals(lValueWebClient))
                {
                    lOriginValue = lTextWebClient;
                }
                lOrigin.Text = lOriginValue;
            }
        }

        private void RenderValue(DataGridItemEventArgs e, DataRowView lRow)
        {
            Literal lValueDue = (Literal)e.Item.FindControl("litDueValue");
            if (lValueDue != null)
            {
                decimal lAmount1 = decimal.Parse(lRow[TableDefinitions.ScheduledPaymentTd._SP_VALUE.Name].ToString());
                decimal lAmount2 = decimal.Parse(lRow[TableDefinitions.ScheduledPaymentTd._SP_VALORBOLETO.Name].ToString());
                // The shown due value is the sum of the two columns. Example: 100.00 + 2.50 is
                // displayed as 102.50 in the current culture's currency format.
                decimal lTotalValue = lAmount1 + lAmount2;

                lValueDue.Text = lTotalValue.ToString("C");
            }
        }

        private void RenderPenalty(DataGridItemEventArgs e, DataRowView lRow)
        {
            Literal lPenalty = (Literal)e.Item.FindControl("litPenalty");
            if (lPenalty != null)
            {
                string lPenaltyValue = "-";
                decimal lPenaltyAmount = decimal.Parse(lRow[TableDefinitions.ScheduledPaymentTd._SP_PENALTYAMNT.Name].ToString());
                // Uses the same type 0 currency / otherwise percentage rule as RenderInterest,
                // including the division by 100, but adds no per-day suffix.
                if (lPenaltyAmount > 0)
                {
                    if (int.Parse(lRow[TableDefinitions.ScheduledPaymentTd._SP_PENALTYTYPE.Name].ToString()).Equals(0)) // currency
                    {
                        lPenaltyValue = lPenaltyAmount.ToString("C");
                    }
                    else // percentage
                    {
                        lPenaltyAmount = lPenaltyAmount / 100;
                        lPenaltyValue = lPenaltyAmount.ToString("P");
                    }
                }

                lPenalty.Text = lPenaltyValue;
            }
        }

        private void RenderPaidValue(DataGridItemEventArgs e, DataRowView lRow)
        {
            Literal lPaidValue = (Literal)e.Item.FindControl("litPaidValue");
            if (lPaidValue != null)
            {
                string lPaidValueText = "-";
                decimal lPaidValueAmount = decimal.Parse(lRow[TableDefinitions.ScheduledPaymentTd._SP_PAIDVALUE.Name].ToString());
                // Zero or negative paid amounts show "-" instead of a currency value.
                if (lPaidValueAmount > 0)
                {
                    lPaidValueText = lPaidValueAmount.ToString("C");
                }
                lPaidValue.Text = lPaidValueText;
            }
        }

        private void RenderStatus(DataGridItemEventArgs e, DataRowView lRow)
        {
            Literal lStatus = (Literal)e.Item.FindControl("litStatus");
            if (lStatus != null)
            {
                string lPaymentOpen = GetLocalResourceObject("PaymentOpen").ToString();
                string lPaymentInconsistent = GetLocalResourceObject("PaymentInconsistent").ToString();
                string lPaymentPaid = GetLocalResourceObject("PaymentPaid").ToString();
                string lPaymentUnpaid = GetLocalResourceObject("PaymentUnpaid").ToString();
                string lOrderDeleted = GetLocalResourceObject("OrderDeleted").ToString();

                string lDtPayment = lRow[TableDefinitions.ScheduledPaymentTd._SP_DTPAYMENT.Name].ToString();
                string lOrderStatus = lRow[TableDefinitions.ScheduledPaymentTd._SP_ORDERSTATUS.Name].ToString().ToLower();

                // "(default)" remains only when a ten-character payment date is present and the
                // lower-cased order status is none of q, p, i or d.
                lStatus.Text = "(default)";

                // A payment-date text of exactly ten characters counts as paid. With it: q or p
                // shows paid, i shows inconsistent, d shows deleted. Without it: q or p shows
                // open, d shows deleted, and anything else, including i, shows unpaid.
                if (lDtPayment.Length == 10)
                {
                    if (lOrderStatus == "q" || lOrderStatus == "p")
                    {
                        lStatus.Text = lPaymentPaid;
                    }
                    else if (lOrderStatus == "i")
                    {
                        lStatus.Text = lPaymentInconsistent;
                    }
                    else if (lOrderStatus == "d")
                    {
                        lStatus.Text = lOrderDeleted;
                    }
                }
                else
                {
                    if (lOrderStatus == "q" || lOrderStatus == "p")
                    {
                        lStatus.Text = lPaymentOpen;
                    }
                    else if (lOrderStatus == "d")
                    {
                        lStatus.Text = lOrderDeleted;
                    }
                    else
                    {
                        lStatus.Text = lPaymentUnpaid;
                    }
                }
            }
        }

        private void LoadPaymentOrderGrid(int pPage)
        {
            // Grid and pager are hidden first, so every early return (no permission, query error,
            // no rows) leaves no rows from an earlier load on screen.
            Wuc_PaginacaoSPFM.Visible = false;
            grdPaymentOrders.Visible = false;

            if (!Permissions.CanView(51))
            {
                return;
            }

            // The configured culture is used only to parse the due dates with the exact
            // "dd/MM/yyyy" pattern. Any text not in that pattern makes ParseExact throw.
            CultureInfo lCulture = new CultureInfo(Www.LocalInstance.ValidatedSettings.Culture);
            int lPageSize = Convert.ToInt32(Www.LocalInstance.ValidatedSettings.PageSize);

            DataFieldCollection lFilter = new DataFieldCollection();
            string lPrvId = ucProvider._IdSelected;
            if (!string.IsNullOrEmpty(lPrvId))
            {
                lFilter.Add(TableDefinitions.ScheduledPaymentQueryTd._PRV_ID, lPrvId);
            }

            string lSentFile = ucTransmissionFile._IdSelected;
            if (!string.IsNullOrEmpty(lSentFile))
            {
                lFilter.Add(TableDefinitions.ScheduledPaymentQueryTd._SPFM_ID, lSentFile);
            }

            string lOrder = txtOrder.Text;
            if (!string.IsNullOrEmpty(lOrder))
            {
                lFilter.Add(TableDefinitions.ScheduledPaymentQueryTd._ORDER_ID, lOrder);
            }

            string lInternalSequence = txtInternalSequence.Text;
            if (!string.IsNullOrEmpty(lInternalSequence))
            {
                // Text filters are added only when filled. The internal sequence is parsed as an
                // int, so non-numeric input throws.
                lFilter.Add(TableDefinitions.ScheduledPaymentQueryTd._SP_NN, int.Parse(lInternalSequence));
            }

            string lScheduledPaymentDueDateStart = txtDueDateStart.Text;
            if (!string.IsNullOrEmpty(lScheduledPaymentDueDateStart))
            {
                lFilter.Add(TableDefinitions.ScheduledPaymentQueryTd._SP_DTVCTO_START, DateTime.ParseExact(lScheduledPaymentDueDateStart, "dd/MM/yyyy", lCulture));
            }

            string lScheduledPaymentDueDateEnd = txtDueDateEnd.Text;
            if (!string.IsNullOrEmpty(lScheduledPaymentDueDateEnd))
            {
                lFilter.Add(TableDefinitions.ScheduledPaymentQueryTd._SP_DTVCTO_END, DateTime.ParseExact(lScheduledPaymentDueDateEnd, "dd/MM/yyyy", lCulture));
            }

            // These four drop-downs are always sent, and each selected value is parsed as an int.
            // The status filter is added only when its value is non-empty, which is the item
            // VerifyPreSelection selects when a file is given.
            lFilter.Add(TableDefinitions.ScheduledPaymentQueryTd._SF_ID, int.Parse(cboOrderOrigin.SelectedItem.Value));
            lFilter.Add(TableDefinitions.ScheduledPaymentQueryTd._PAYMENT_TYPE, int.Parse(cboScheduledPaymentType.SelectedItem.Value));
            lFilter.Add(TableDefinitions.ScheduledPaymentQueryTd._ORDER_STATUS, int.Parse(cboOrderStatus.SelectedItem.Value));
            lFilter.Add(TableDefinitions.ScheduledPaymentQueryTd._SP_FILEGENERATED, int.Parse(cboFileGenerated.SelectedItem.Value));
            if (!string.IsNullOrEmpty(cboScheduledPaymentStatus.SelectedItem.Value))
            {
                lFilter.Add(TableDefinitions.ScheduledPaymentQueryTd._SCHEDULEDPAYMENT_STATUS, cboScheduledPaymentStatus.SelectedItem.Value);
            }

            string lOrderByExpression = "SP_ID DESC";
            if (this.ViewState[SortExpressionKey] == null)
            {
                this.ViewState[SortExpressionKey] = lOrderByExpression;
            }
            else
            {
                lOrderByExpression = this.ViewState[SortExpressionKey].ToString();
            }

            // The page number and the configured page size are passed down. The returned Data
            // object carries both the rows and the paging details handed to the pager.
            OperationResult lResult = ScheduledPayments.ListScheduledPaymentGrid(lFilter,
                                                                                 pPage,
                                                                                 lPageSize,
                                                                                 lOrderByExpression,
                                                                                 Www.LocalInstance.ConnectionInfo);

            if (!lResult.IsValid)
            {
                // item inexistente na Data Base
                if (lResult.OperationException.Message.Contains("ORA-01403"))
                {
                    Wuc_PaginacaoSPFM.Visible = false;
                    grdPaymentOrders.Visible = false;
                    MasterPage.JavaScriptAlert(GetLocalResourceObject("NoData").ToString(), BaseMaster.JavaScriptAlertType.Error);
                    return;
                }

                MasterPage.JavaScriptAlert(lResult.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
                return;
            }

            Data lData = (Data)lResult.ReturnObject;
            grdPaymentOrders.DataSource = lData.dataTable;
            // DataBind raises grdPaymentOrders_ItemDataBound for every row, so all Render methods
            // run here, before the visibility below is decided.
            grdPaymentOrders.DataBind();

            // Grid and pager become visible only when rows came back, and the pager is refreshed
            // from the returned paging data.
            if (lData.dataTable.Rows.Count > 0)
            {
                this.grdPaymentOrders.Visible = true;

                Wuc_PaginacaoSPFM.Visible = true;
                Wuc_PaginacaoSPFM.Paging(lData.paging);
            }
            else
            {
                Wuc_PaginacaoSPFM.Visible = false;
                this.grdPaymentOrders.Visible = false;
                MasterPage.JavaScriptAlert(GetLocalResourceObject("NoData").ToString(), BaseMaster.JavaScriptAlertType.Error);
            }
        }

        private void RenderFileStatus(DataGridItemEventArgs e, DataRowView lRow)
        {
            Literal lFileGenerated = (Literal)e.Item.FindControl("litFileStatus");
            if (lFileGenerated != null)
            {
                // The label is read from the resource key "SP_FILEGENERATED_" followed by the
                // value. For example, 4 reads "SP_FILEGENERATED_4", so every value that can appear
                // needs a matching resource entry.
                lFileGenerated.Text = GetLocalResourceObject("SP_FILEGENERATED_" + lRow["SP_FILEGENERATED"].ToString()).ToString();
            }
        }

        private void VerifyPreSelection()
        {
            // selected transmission files
            string lTransmissionFile = Request["file"];
            if (lTransmissionFile != null)
            {
                ucTransmissionFile._IdSelected = lTransmissionFile;

                // All items are deselected first because a DropDownList with more than one
                // selected item throws when rendered. Selecting the empty-value item then removes
                // the status filter.
                foreach (ListItem item in cboScheduledPaymentStatus.Items)
                {
                    item.Selected = false;
                }

                foreach (ListItem item in cboScheduledPaymentStatus.Items)
                {
                    if (item.Value == string.Empty)
                    {
                        item.Selected = true;
                    }
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(GetLocalResourceObject("DefaultDateRange").ToString()))
                {
                    // Without a file, the due-date range spans DefaultDateRange days on each side
                    // of today. Example: 30 gives today minus 30 days to today plus 30 days. An
                    // empty resource leaves both boxes blank.
                    txtDueDateStart.Text = DateTime.Now.AddDays(double.Parse(GetLocalResourceObject("DefaultDateRange").ToString()) * -1).ToString("dd/MM/yyyy");
                    txtDueDateEnd.Text = DateTime.Now.AddDays(double.Parse(GetLocalResourceObject("DefaultDateRange").ToString())).ToString("dd/MM/yyyy");
                }
            }
        }

        private void ApplyPermissions()
        {
            // Only the visible controls are changed here. LoadPaymentOrderGrid and
            // grdPaymentOrders_ItemCommand repeat the same CanView check themselves.
            bool lAllow = Permissions.CanView(51);

            if (!lAllow)
            {
                MasterPage.JavaScriptAlert(GetLocalResourceObject("NOT_ALLOWED").ToString(), BaseMaster.JavaScriptAlertType.Error);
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
            cboScheduledPaymentType.SelectedIndex = 0;
            // The status drop-down is reset to index 1, not 0. cboFileGenerated and the stored
            // sort expression are left as they are, so they still apply to the reload.
            cboScheduledPaymentStatus.SelectedIndex = 1;
            cboOrderOrigin.SelectedIndex = 0;
            cboOrderStatus.SelectedIndex = 0;
            LoadPaymentOrderGrid(1);
        }

        protected void btnSearch_Click(object sender, EventArgs e)
        {
            // A new search always restarts at page 1 but keeps the stored sort.
            LoadPaymentOrderGrid(1);
        }

        /// <summary>
        /// Called by the pager. The paging argument is not read; the page number comes from the
        /// pager's atualpage, so filters and sort come from the current controls and view state.
        /// </summary>
        public void PopulateSource(Paging paging) // called by pagination
        {
            LoadPaymentOrderGrid(Wuc_PaginacaoSPFM.atualpage);
        }

        #endregion
    }
}
