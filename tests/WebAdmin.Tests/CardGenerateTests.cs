/*
 * Drives the card-generation pages of the admin site through Browser against the shared
 * SiteFixture, and checks results in the returned HTML or alerts and directly in the database
 * through SiteDatabase. Tests that record a delivery first clear it with Undeliver, then count
 * matching deliveries with Delivered, so they give the same result on repeated runs over the same
 * data. Most receive tests start from Batch1801, which narrows the receive page to batch 1801, and
 * some then open that row's card list. Being in the Site collection, these tests share the fixture
 * with the other classes there, and xUnit runs them one after another.
 */
using System;
using Xunit;

namespace WebAdmin.Tests
{
    /// <summary>Card generation and delivery batches: the batch page's user types, single
    /// cards and batch generation, the receipt of batch 1801 and its cards, their return and the
    /// students' delivery protocol, with the rows of db/118_cardgenerate.sql and db/918_cardgenerate_rows.sql.</summary>
    [Collection("Site")]
    public class CardGenerateTests
    {
        private const string BatchPage = "Seltefen/Admin/CardGenerate/BatchList.aspx";
        private const string ReceivePage = "Seltefen/Admin/CardGenerate/ReceiveBatchCards.aspx";
        /// <summary>
        /// Success alert of the batch and receive actions; receiving a card from the card grid
        /// answers with a differently worded text, asserted literally in ACardOfTheListIsReceived.
        /// </summary>
        private const string Done = "Operação realizada com sucesso.";
        private readonly SiteFixture gSite;

        /// <summary>
        /// xUnit injects the one SiteFixture of the Site collection, so every test here reaches the
        /// same running site and database.
        /// </summary>
        public CardGenerateTests(SiteFixture pSite)
        {
            gSite = pSite;
        }

        /// <summary>ReceiveBatchCards listing batch 1801 alone.</summary>
        private Browser Batch1801()
        {
            // Begin and end ids are both 1801, so the grid holds a single batch and
            // grdBatch$ctl02, the first data row in ASP.NET's naming, is that batch.
            return new Browser(gSite, ReceivePage).Click("btnSearch", "txtIdBeggin=1801", "txtIdEnd=1801");
        }

        /// <summary>Empties the delivery of the cards pCards (their numbers, or a query giving them).</summary>
        private static void Undeliver(string pCards)
        {
            // pCards is spliced into an IN list, so callers pass either a comma list of card
            // numbers or a SELECT yielding them, as ACheckedBatchIsReceivedAtTheDeliveryLocal
            // does.
            SiteDatabase.Run("UPDATE CARDSXUSERS SET CRDUSR_USERDELIVERY = NULL WHERE CRD_SNR IN (" + pCards + ");");
        }

        /// <summary>How many of the cards pCards have a delivery like pDelivery.</summary>
        private static string Delivered(string pCards, string pDelivery)
        {
            // pDelivery is a LIKE pattern, so % can stand for the accented letters of the expected
            // text; the count comes back as a string for comparison with Assert.Equal.
            return SiteDatabase.Value("SELECT COUNT(*) FROM CARDSXUSERS WHERE CRD_SNR IN (" + pCards + ") AND CRDUSR_USERDELIVERY LIKE '" + pDelivery + "';");
        }

        [Fact]
        public void BatchPageOffersTheSeededUserType()
        {
            string lHtml = new Browser(gSite, BatchPage).Html;

            Assert.Contains("id=\"ctl00_ContentPlaceHolder1_ddlUserType\"", lHtml);
            Assert.Contains("<option value=\"2\">ESTUDANTE</option>", lHtml);
        }

        [Fact]
        public void SingleFirstCopiesOfferTheStudentsWithoutACard()
        {
            Browser lPage = new Browser(gSite, BatchPage).Raise("rbtAvulso1Via", "", "ddlUserType=2", "ctl00$ContentPlaceHolder1$rbtTransType=rbtAvulso1Via");

            Assert.Contains("<option value=\"1801\">ANA BEATRIZ COSTA</option>", lPage.Html);
            Assert.DoesNotContain("MARIA DA SILVA", lPage.Html);
        }

        [Fact]
        public void APreRegistrationLocalAsksForTheUserTypeFirst()
        {
            Browser lPage = new Browser(gSite, BatchPage).Raise("ddlPreRegistrationLocal", "", "ddlPreRegistrationLocal=10");

            Assert.Contains("Selecione um tipo de usuário", lPage.Alerts);
        }

        [Fact]
        public void GeneratingABatchTakesTheCardsTheFiltersChoose()
        {
            // Removes any earlier batch holding card 1802, batch row first and link rows second,
            // so the card is free to be taken again by this run's generation.
            SiteDatabase.Run("DELETE FROM REMOTEPRINTERCARDS_BATCH WHERE RPCB_ID IN (SELECT RPCB_ID FROM REMOTEPRINTERCARDSXBATCH WHERE CRD_SNR = 1802);"
                + " DELETE FROM REMOTEPRINTERCARDSXBATCH WHERE CRD_SNR = 1802;");

            new Browser(gSite, BatchPage).Click("btnBatch", "ddlUserType=2", "ctl00$ContentPlaceHolder1$rbtTransType=rbt1Via",
                "txtLetterBegin=B", "txtLetterEnd=B", "ddlDeliveryLocal=1801");
            // Only the begin id is given, so batches from 1802 upward are listed and the first row
            // is taken as the one just generated.
            Browser lBatch = new Browser(gSite, ReceivePage).Click("btnSearch", "txtIdBeggin=1802").Raise("grdBatch$ctl02$lnkListCards", "");

            Assert.Contains("<td>1802</td><td>BRUNO ALVES LIMA</td>", lBatch.Html);
        }

        [Fact]
        public void SearchListsTheBatchesOfTheDeliveryLocal()
        {
            Browser lList = new Browser(gSite, ReceivePage).Click("btnSearch", "ddlStatus=P", "ddlFilterDeliveryLocal=1801");

            // The last cell is the batch's card count; eleven cards means the card list needs a
            // second page, which TheCardListPages relies on.
            Assert.Contains("<td>1801</td><td>P</td><td>10/01/2026</td><td>ADMIN</td><td>CENTRAL DE ENTREGA</td><td>11</td>", lList.Html);
        }

        [Fact]
        public void ABatchListsItsCards()
        {
            Browser lCards = Batch1801().Raise("grdBatch$ctl02$lnkListCards", "");

            Assert.Contains("<td>1811</td><td>ALUNO 01</td>", lCards.Html);
            // The eleventh card is not on the first page of the card list.
            Assert.DoesNotContain("ALUNO 11", lCards.Html);
        }

        [Fact]
        public void TheCardListPages()
        {
            // The paging control's next link brings the eleventh card, 1821, into view.
            Browser lCards = Batch1801().Raise("grdBatch$ctl02$lnkListCards", "").Raise("Wuc_Paginacao2$lnkProxima", "");

            Assert.Contains("<td>1821</td><td>ALUNO 11</td>", lCards.Html);
        }

        [Fact]
        public void ACardOfTheListIsReceived()
        {
            Undeliver("1811");
            // Receive$0 is the Receive command of the first card row, card 1811; clearing its
            // delivery first means the count below reflects only this receipt.
            Browser lCards = Batch1801().Raise("grdBatch$ctl02$lnkListCards", "").Raise("grvCards", "Receive$0");

            Assert.Contains("Operação Realizada com sucesso!", lCards.Alerts);
            // The pattern has no wildcard, so the delivery must be exactly ADMIN.
            Assert.Equal("1", Delivered("1811", "ADMIN"));
        }

        [Fact]
        public void ACheckedBatchIsReceivedAtTheDeliveryLocal()
        {
            string lDate = DateTime.Today.ToString("dd/MM/yyyy");
            Undeliver("SELECT CRD_SNR FROM REMOTEPRINTERCARDSXBATCH WHERE RPCB_ID = 1801");
            // The event argument is pipe-separated with today's date inside it; the delivery
            // written to each card joins the status text and the local name with " - ", as the
            // pattern on the next assertion shows.
            Browser lList = Batch1801().Click("btnBatchLocal", "__EVENTARGUMENT=1801|DISPONÍVEL NA CENTRAL||||" + lDate + "|CENTRAL DE ENTREGA|");

            Assert.Contains(Done, lList.Alerts);
            // All eleven cards of the batch, cleared just before, must now carry the delivery at
            // the central.
            Assert.Equal("11", Delivered("SELECT CRD_SNR FROM REMOTEPRINTERCARDSXBATCH WHERE RPCB_ID = 1801", "DISPON%VEL NA CENTRAL - CENTRAL DE ENTREGA"));
        }

        [Fact]
        public void ACheckedBatchIsSentWithItsCarrier()
        {
            string lDate = DateTime.Today.ToString("dd/MM/yyyy");
            // Clearing the batch's carrier rows makes the single TPD_ID read afterwards come from
            // this save.
            SiteDatabase.Run("DELETE FROM BATCHCARDSVTINFO WHERE BTC_LOTE = 1801;");
            Browser lList = Batch1801().Click("btnReceiveLocal", "__EVENTARGUMENT=1801|1|" + lDate + "|1|");

            Assert.Contains(Done, lList.Alerts);
            Assert.Equal("1", SiteDatabase.Value("SELECT TPD_ID FROM BATCHCARDSVTINFO WHERE BTC_LOTE = 1801;"));
        }

        [Fact]
        public void TheCheckedCardsOfABatchGoBackToTheCentral()
        {
            Undeliver("1812, 1813");
            // btnDevolucao with hdnCardIdBatch opens the batch's cards for return, showing the
            // card rows and the button for returning several at once.
            Browser lPage = Batch1801().Click("btnDevolucao", "hdnCardIdBatch=1801");
            Assert.Contains("<td>1811</td><td>ALUNO 01</td>", lPage.Html);
            Assert.Contains("id=\"ctl00_ContentPlaceHolder1_btnMultDevolucao\"", lPage.Html);

            // Cards are named in their formatted number form and separated by |; the comment typed
            // becomes the last part of the delivery text.
            lPage.Click("btnReceiveCard", "hdnCards=01.01.00001812-0|01.01.00001813-0", "txtCommentDevolucao=ENDERECO ERRADO");

            Assert.Contains(Done, lPage.Alerts);
            // Both returned cards must hold the return text ending in the comment; the % covers
            // the accented letter of the place name.
            Assert.Equal("2", Delivered("1812, 1813", "DEVOLVIDO A CENTRAL - BEL%M - ENDERECO ERRADO"));
        }

        [Fact]
        public void ACardTypedIsReceived()
        {
            Undeliver("1814");
            // The card is typed in a short dotted form, yet the delivery lands on card 1814.
            Browser lPage = new Browser(gSite, ReceivePage).Click("btnReceiveCard", "txtCardNumber=1.1.1814", "txtDateReceiveCard=" + DateTime.Today.ToString("dd/MM/yyyy"));

            Assert.Contains(Done, lPage.Alerts);
            Assert.Equal("1", Delivered("1814", "DISPON%VEL NA CENTRAL - CENTRAL DE ENTREGA"));
        }

        [Fact]
        public void TheDeliveryProtocolListsTheStudents()
        {
            // The user id goes in wrapped in ^( )$ and URL-escaped, so those characters reach the
            // page intact in the query string.
            Browser lProtocol = new Browser(gSite, "Seltefen/Admin/CardGenerate/DeliveryProtocolStudent.aspx?UsrId=" + Uri.EscapeDataString("^(1801)$"));

            Assert.Contains("<td>ANA BEATRIZ COSTA</td>", lProtocol.Html);
            Assert.Contains("<td>ENSINO FUNDAMENTAL</td>", lProtocol.Html);
        }
    }
}
