/*
 * Tests the bank-statement admin pages, which cover invoices, payment orders and remittance files,
 * by driving them through Browser and, for invoices, by writing and reading rows directly with
 * SiteDatabase. OurNumbers pulls the listed payment orders from a page's HTML, and most order
 * assertions compare those numbers. Cancel and send-again tests each consume one of provider
 * 1003's prepared orders. When none are left, FirstOrDefault returns null and the test fails with
 * a message. Generator tests that list files poll with short sleeps because a file they make may
 * not be listed at once.
 */
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;


namespace WebAdmin.Tests
{
    /// <summary>Bank slips, remittance files, payment orders and invoices: the jobs of the pages under
    /// Seltefen/Admin/BankStatement on the rows of db/110_invoices.sql, db/111_bankstatement.sql and
    /// db/960_bankstatement.sql (payee 1|10, payment orders 1 to 10 with our numbers 101 to 110, remittance file 1).
    /// A remittance file is made anew by each run; cancel and send again each take the next of provider 1003's
    /// orders kept for them (100 each).</summary>
    [Collection("Site")]
    public class InvoiceTests
    {
        private const string InvoicePage = "Seltefen/Admin/BankStatement/InvoiceList.aspx";
        private const string OrderPage = "Seltefen/Admin/BankStatement/PaymentOrderList.aspx";
        private const string OrderAsync = "Seltefen/Admin/BankStatement/PaymentOrderList_Async.aspx";
        private const string GeneratorPage = "Seltefen/Admin/BankStatement/BankStatementGenerator.aspx";
        private const string ManualPage = "Seltefen/Admin/BankStatement/BankStatementGeneratorManual.aspx";
        private const string Folder = "Seltefen/Admin/BankStatement/";
        /// <summary>
        /// Payee value posted to the payee dropdown. It is also used, URL-encoded, as the CEDID of
        /// the pending-incomplete page.
        /// </summary>
        private const string Payee = "ddlCED_ID=1|10";
        private readonly SiteFixture gSite;

        public InvoiceTests(SiteFixture pSite)
        {
            gSite = pSite;
        }

        /// <summary>The our numbers (SP_NN) of the payment order list's rows, in their order.</summary>
        private static string[] OurNumbers(Browser pList)
        {
            // Counts any cell whose whole text is 1 followed by two or three digits, for example
            // 101 or 1003. The provider code 1001 sits inside a link, so its cell is not counted.
            return Regex.Matches(pList.Html, "<td>(1\\d\\d\\d?)</td>").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
        }

        [Fact]
        public void InvoiceListFilterShowsTheRefusedInvoiceWithItsReissueButton()
        {
            // Status 4 is the refused status that the rows below show as Rejeitada.
            Browser lList = new Browser(gSite, InvoicePage).Click("btnFilter", "ddlStatus=4");

            Assert.Contains("<td>2</td><td>88001</td><td>&nbsp;</td><td>07/01/2026</td><td>Rejeitada</td>", lList.Html);
            // The reissue image button sits in the cell right after the refusal message, in the
            // first data row (ctl02).
            Assert.Contains("CNPJ DO TOMADOR INVALIDO</td><td><input type=\"image\" name=\"ctl00$ContentPlaceHolder1$grdInvoice$ctl02$changeStatus\"", lList.Html);
            Assert.DoesNotContain("<td>Autorizada</td>", lList.Html);
        }

        [Fact]
        public void InvoiceListReissueSendsTheRefusedInvoiceBackToWaitingWithANewText()
        {
            // a refused invoice of order 88001 like invoice 2, which the other tests keep refused
            SiteDatabase.Run("DELETE FROM INVOICE WHERE INV_ID = 90; INSERT INTO INVOICE (INV_ID, INV_ROMRECEIPTNBR, INV_INVOICESTATUS, INV_STATUS, " +
                "INV_REGDATE, INV_REGUSER, INV_EXTERNALMESSAGERECEIPT, INV_RPSNUMBER) VALUES (90, 88001, 4, 'A', DATE '2026-01-06', 'ADMIN', 'E160 CNPJ DO TOMADOR INVALIDO', 90);");
            // Filtering by id 90 puts the freshly inserted invoice in the first row, so the
            // reissue button is that row's changeStatus.
            Browser lList = new Browser(gSite, InvoicePage).Click("btnFilter", "txtId=90");

            lList.Click("ctl00$ContentPlaceHolder1$grdInvoice$ctl02$changeStatus");

            // After the reissue, the invoice keeps its order and date but changes to waiting
            // status.
            Assert.Contains("<td>90</td><td>88001</td><td>&nbsp;</td><td>06/01/2026</td><td>Aguardando</td>", lList.Html);
            string lText = SiteDatabase.Value("SELECT INV_TXDATA FROM INVOICE WHERE INV_ID = 90");
            string lRps = SiteDatabase.Value("SELECT INV_RPSNUMBER FROM INVOICE WHERE INV_ID = 90");
            // Reissuing gives the invoice a new RPS number, and the following count shows that no
            // other invoice shares it.
            Assert.NotEqual("90", lRps);
            Assert.Equal("1", SiteDatabase.Value("SELECT COUNT(*) FROM INVOICE WHERE INV_RPSNUMBER = " + lRps));
            // the client's batch output writes the text's line ends as \n
            Assert.Contains("NumeroRps=" + lRps + "\\n", lText);
            Assert.Contains("ValorServicos=100\\n", lText);
            Assert.Contains("CpfCnpjPrestador=12345678000199\\n", lText);
            Assert.Contains("CpfCnpjTomador=11222333000181\\n", lText);
        }

        [Fact]
        public void InvoiceListExportWritesTheCheckedInvoiceFromItsReceipt()
        {
            Browser lList = new Browser(gSite, InvoicePage).Click("btnFilter", "txtId=1");

            // The checkbox of the first row is posted as on, and the export replies with the text
            // file instead of a page.
            lList.Click("btnExport", "ctl00$ContentPlaceHolder1$grdInvoice$ctl02$checkInvoice=on");

            Assert.StartsWith("\ufeff9001; AB12CD34; 2026-01-06T10:00:00; 1; CRP; 1;", lList.Html);
            // the taker's address (6 columns), contact (2) and generating body (2) the note lacks stay empty
            Assert.Contains("; PADARIA CENTRAL LTDA; ; ; ; ; ; ; ; ; ; ; AUTORIZADA; ", lList.Html);
        }

        [Fact]
        public void PaymentOrderListShowsTheOrdersDueAroundToday()
        {
            Browser lList = new Browser(gSite, OrderPage);

            // Order 101 is due in the page's default window, while order 110 is outside it.
            Assert.Contains("101", OurNumbers(lList));
            Assert.Contains(">1001</a></td>", lList.Html);
            Assert.DoesNotContain("110", OurNumbers(lList));
        }

        [Fact]
        public void PaymentOrderListSortsByTheClickedColumn()
        {
            // Raises the postback of a header sort link of the grid.
            Browser lList = new Browser(gSite, OrderPage).Raise("grdPaymentOrders$ctl00$ctl02", "");

            string[] lNumbers = OurNumbers(lList);
            // The order is compared as strings, which matches numeric order only while all numbers
            // have the same length, such as 101 and 102.
            Assert.Equal(lNumbers.OrderBy(n => n).ToArray(), lNumbers);
            // At least two rows are needed for the order check to mean anything.
            Assert.True(lNumbers.Length > 1);
        }

        [Fact]
        public void PaymentOrderListFiltersByTheProviderChosenInItsPopup()
        {
            Browser lList = new Browser(gSite, OrderPage);
            // The popup URL comes from the provider control's search link. It is HTML-decoded
            // because the href encodes & as &amp;, and it is relative to the bank-statement
            // folder.
            string lPopup = WebUtility.HtmlDecode(Regex.Match(lList.Html, "id=\"ctl00_ContentPlaceHolder1_ucProvider_lnkSearch\" href=\"([^\"]*)\"").Groups[1].Value);
            Browser lSearch = new Browser(gSite, Folder + lPopup);
            Assert.Contains("<td>1002</td><td>MERCADO DO BAIRRO</td>", lSearch.Html);

            lSearch.Click(Regex.Match(lSearch.Html, "name=\"([^\"]*imgSelect)\"[^>]*/></td><td>1002</td>").Groups[1].Value);
            // Selecting a provider makes the popup return script that hands 1002 to the list's
            // provider control.
            Assert.Contains("LoadItemSelected('LoadItemSelected_ctl00_ContentPlaceHolder1_ucProvider','1002'", lSearch.Html);

            // Posting that id in the control's hidden field does what the popup's script would do
            // on the list.
            lList.Click("btnSearch", "ucProvider$hidId=1002");
            Assert.Equal(new[] { "102" }, OurNumbers(lList));
            Assert.Contains("[1002] MERCADO DO BAIRRO ME", lList.Html);
        }

        [Fact]
        public void PaymentOrderListCancelCancelsTheOrder()
        {
            // Flag 0 lists the orders not yet in a file. The first one is the order this run
            // cancels.
            Browser lList = OrdersOfProvider1003("cboFileGenerated=0");
            string lNumber = OurNumbers(lList).FirstOrDefault();
            Assert.True(lNumber != null, "no open order of provider 1003 left to cancel");

            // Cancels the first listed row, the same order whose number was just read.
            lList.Click("grdPaymentOrders$ctl01$btnCancel");

            Assert.Contains("Payment order " + lNumber + " of provider 1003 cancelled", lList.Alerts);
            Assert.Equal(new[] { lNumber }, OurNumbers(lList.Click("btnSearch", "txtInternalSequence=" + lNumber, "cboScheduledPaymentStatus=I")));
        }

        [Fact]
        public void PaymentOrderListResendSendsTheRefusedSlipAgain()
        {
            // Flag 4 lists the orders whose slip was refused.
            Browser lList = OrdersOfProvider1003("cboFileGenerated=4");
            string lNumber = OurNumbers(lList).FirstOrDefault();
            Assert.True(lNumber != null, "no refused order of provider 1003 left to send again");

            lList.Click("grdPaymentOrders$ctl01$btnResendBillet");

            Assert.Contains("The slip of provider 1003 will be sent again", lList.Alerts);
            // Flag -1 searches any file state, so the order is found after the resend moves it out
            // of its file.
            lList.Click("btnSearch", "txtInternalSequence=" + lNumber, "cboFileGenerated=-1");
            Assert.Contains("<td>Not in a file</td>", lList.Html);
        }

        /// <summary>The payment order list of provider 1003's active orders due in January 2030 (db/960_bankstatement.sql),
        /// with the file flag of pFileFlag.</summary>
        private Browser OrdersOfProvider1003(string pFileFlag)
        {
            // The date range and provider 1003 match only the prepared orders. The caller adds the
            // file-state filter.
            return new Browser(gSite, OrderPage).Click("btnSearch", "ucProvider$hidId=1003", "txtDueDateStart=01/01/2030", "txtDueDateEnd=31/01/2030", pFileFlag);
        }

        [Fact]
        public void PaymentOrderListProviderLinkOpensTheProvider()
        {
            Assert.EndsWith("/Pages/UCA/wfm_Provider_Mnu.aspx?PAGE_TYPE=2&PRV_ID=1001", RowLinkOfOrder101("lnkProvider"));
        }

        [Fact]
        public void PaymentOrderListOrderLinkOpensTheRechargeOrder()
        {
            Assert.EndsWith("/Pages/Client/wfm_Orders_Det.aspx?PAGE_TYPE=2&PRV_ID=1001&ROM_TRANID=7001&ROM_SEQNBR=1", RowLinkOfOrder101("lnkOrder"));
        }

        /// <summary>Where the link pLink of payment order 1's row (our number 101) sends the browser.</summary>
        private string RowLinkOfOrder101(string pLink)
        {
            // The link raises a postback that redirects, so Location gives the page the link leads
            // to.
            return new Browser(gSite, OrderPage).Click("btnSearch", "txtInternalSequence=101").Raise("grdPaymentOrders$ctl01$" + pLink, "").Location;
        }

        [Fact]
        public void PaymentOrderListDetailsShowTheOrderFromItsAsyncPage()
        {
            Browser lList = new Browser(gSite, OrderPage).Click("btnSearch", "txtInternalSequence=101");
            // The detail button calls SpDetail with the order's id, which is 1 for our number 101.
            Assert.Contains("onclick=\"return SpDetail(1);\"", lList.Html);

            // The async page answers the spdetail command with the order's fields as JSON.
            string lDetail = lList.Send(OrderAsync + "?Command=spdetail&spid=1", null);

            Assert.Contains("\"PRV_ID\":\"1001\",\"SP_TYPE\":\"0\",\"SP_NN\":\"101\"", lDetail);
            Assert.Contains("\"SP_VALORBOLETO\":\"R$ 2,50\"", lDetail);
            Assert.Contains("\"SP_FILEGENERATED\":\"Not in a file\",\"SP_STATUS\":\"Active\"", lDetail);
        }

        [Fact]
        public void GeneratorFileRecordsListTheFilesOrders()
        {
            // the seeded file is the oldest: on the last page, behind the files the runs make
            Browser lList = new Browser(gSite, GeneratorPage).Click("btnSearch", Payee);
            // Reads the pager's second bold number, the page count, and goes to that page. For
            // example, a label showing 1 and 3 posts txtPage=3.
            lList.Click("Wuc_PaginacaoSPFM$btnGo", "Wuc_PaginacaoSPFM$txtPage=" + Regex.Match(lList.Html, "lblPaginaAtual\">[^<]*<b>\\d+</b>[^<]*<b>(\\d+)</b>").Groups[1].Value);
            Assert.Contains("onclick=\"OpenDetails(1); return false;\"", lList.Html);
            // The details script opens the order list with the file id in the query string, which
            // the next step does directly.
            Assert.Contains("window.open('PaymentOrderList.aspx?file=' + pFileId)", lList.Html);

            lList.Open(OrderPage + "?file=1");

            // File 1 holds only order 109, shown as paid.
            Assert.Equal(new[] { "109" }, OurNumbers(lList));
            Assert.Contains("<td>Paid</td>", lList.Html);
        }

        [Fact]
        public void GeneratorProcessWritesTheRemittanceFileOfThePendingOrders()
        {
            // btnProcess answers with the remittance file's text instead of a page.
            Browser lPage = new Browser(gSite, GeneratorPage).Click("btnProcess", Payee);

            Assert.StartsWith("01REMESSA01COBRANCA", lPage.Html);
            Assert.Contains("11222333000181PADARIA CENTRAL", lPage.Html);
            // The order with incomplete payer data, listed by the pending-incomplete page, is left
            // out of the file.
            Assert.DoesNotContain("MERCADO DO BAIRRO", lPage.Html);
        }

        [Fact]
        public void GeneratorConfirmTransmissionMarksTheFileSent()
        {
            Browser lPage = new Browser(gSite, GeneratorPage).Click("btnProcess", Payee);
            Match lPending = Match.Empty;
            // Tries up to ten times, 300 ms apart, about three seconds in all.
            for (int i = 0; i < 10 && !lPending.Success; i++)
            {
                // the page commits the file it has just sent back, so the list may need a moment to show it
                Thread.Sleep(300);
                lPage.Open(GeneratorPage).Click("btnSearch", Payee);
                // The tempered pattern keeps the file id and the Pending confirm button inside one
                // table row. Group 1 is the file id, and group 3 is the button's posted name.
                lPending = Regex.Match(lPage.Html, "<td>(\\d+)</td>((?!</tr>).)*name=\"([^\"]*btnConfirmTransmission)\" id=\"[^\"]*\" title=\"Pending\"", RegexOptions.Singleline);
            }
            Assert.True(lPending.Success, "no pending file listed");

            lPage.Click(lPending.Groups[3].Value);

            // Newlines are replaced with spaces because Assert.Matches runs without Singleline, so
            // dot would not cross them.
            Assert.Matches("<td>" + lPending.Groups[1].Value + "</td>((?!</tr>).)*btnConfirmTransmission\" id=\"[^\"]*\" title=\"Sent\"", lPage.Html.Replace("\n", " "));
        }

        [Fact]
        public void GeneratorDownloadSendsTheListedFile()
        {
            Browser lPage = new Browser(gSite, GeneratorPage).Click("btnProcess", Payee);
            do
            {
                // the newest file first; the seeded file 1 (CB0501261.REM) is not on disk
                Thread.Sleep(300);
                lPage.Open(GeneratorPage).Click("btnSearch", Payee);
            }
            while (Regex.IsMatch(lPage.Html, "ctl02_lnkDownload\"[^>]*><span[^>]*>CB0501261.REM<"));

            // The first row's download link then belongs to a file this run made, and the postback
            // returns that file's text.
            lPage.Raise("grdScheduledPaymentsFile$ctl02$lnkDownload", "");

            Assert.StartsWith("01REMESSA01COBRANCA", lPage.Html);
            Assert.Contains("PADARIA CENTRAL", lPage.Html);
        }

        [Fact]
        public void GeneratorPendingIncompleteListsTheOrdersWithIncompletePayerData()
        {
            Browser lPage = new Browser(gSite, GeneratorPage);
            Assert.Contains("window.open('BankStatementPendingIncomplete.aspx?CEDID='", lPage.Html);

            // %7C is the URL-encoded pipe, so CEDID carries the payee 1|10.
            lPage.Open(Folder + "BankStatementPendingIncomplete.aspx?CEDID=1%7C10");

            // The incomplete order shows its id, its numbers and the payer data it lacks.
            Assert.Contains("<td>2</td><td>102</td><td>102</td><td>&nbsp;</td><td>MERCADO DO BAIRRO</td><td>ENDERECO SEM CEP, USUARIO SEM DOCUMENTO</td>", lPage.Html);
        }

        [Fact]
        public void GeneratorManualProcessWritesTheFileOfTheOrdersRegisteredInTheDates()
        {
            Browser lPage = new Browser(gSite, ManualPage);

            // The wide date range takes in every order registered in the seed.
            lPage.Click("btnProcess", Payee, "txtSTARTDATE=01/01/2000 00:00:00", "txtENDDATE=31/12/2099 23:59:59");

            Assert.StartsWith("01REMESSA01COBRANCA", lPage.Html);
            Assert.Contains("11222333000181PADARIA CENTRAL", lPage.Html);
        }
    }
}
