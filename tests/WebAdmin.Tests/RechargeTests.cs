/*
 * Exercises the recharge admin pages through Browser and checks listed rows, alert texts and the
 * URL each action ends on. Tests that add rows give them Unique() text or values, or compare row
 * counts before and after, so rows left by earlier runs do not matter. The restriction-group tests
 * are theories run once on the recharge pages and once on the use pages, which share their field
 * and button ids. The low-manual tests first call OpenRequest, because the write-off test turns
 * that request to C, and the order-reactivation tests reset their order with SQL for the same
 * reason.
 */
using System.Net;
using System.Text.RegularExpressions;
using Xunit;
using static WebAdmin.Tests.TestRun;

namespace WebAdmin.Tests
{
    /// <summary>Recharge orders and restrictions: recharge validity groups, recharge and use
    /// restriction groups with their limits, quota use, users' blocked payment modes, a card's order history,
    /// reactivation of expired orders, a payment order's detail and the manual write-off of open requests,
    /// with the rows of db/112_recharge.sql and db/912_recharge_rows.sql; a test that changes an order puts
    /// its rows back first.</summary>
    [Collection("Site")]
    public class RechargeTests
    {
        private const string ListPage = "Seltefen/Admin/RechargeValidityGroupsList.aspx";
        private const string ValidityForm = "Seltefen/Admin/RechargeValidityGroupsForm.aspx";
        /// <summary>
        /// A folder, not a page: the restriction tests append the list or form page name to it.
        /// </summary>
        private const string Restrictions = "Seltefen/Admin/RestrictionGroups/";
        private const string QuoteList = "Seltefen/Admin/Sys/QuoteLimitUseList.aspx";
        private const string BlockedList = "Seltefen/Admin/UserBlockedPayModes/UserBlockedPayModesList.aspx";
        private const string History = "Seltefen/Admin/OrderHistoryCardList.aspx";
        private const string Reactivation = "Seltefen/Admin/OrderReactivation.aspx";
        private const string LowManual = "Seltefen/Admin/LowManual.aspx";
        private readonly SiteFixture gSite;

        /// <summary>
        /// xUnit hands in the Site collection's fixture, and classes in that collection do not run
        /// in parallel.
        /// </summary>
        public RechargeTests(SiteFixture pSite)
        {
            gSite = pSite;
        }

        [Fact]
        public void RechargeValidityGroupsListShowsTheSeededGroup()
        {
            string lHtml = new Browser(gSite, ListPage).Html;

            // The grid's client id carries the master page's content-placeholder prefix.
            Assert.Contains("id=\"ctl00_ContentPlaceHolder1_grdRechargeValidityGroupsList\"", lHtml);
            Assert.Contains("<td>1</td><td>MONTHLY PASS</td><td>30</td><td>A</td>", lHtml);
        }

        [Fact]
        public void RechargeValidityGroupsFilterKeepsTheMatchingGroup()
        {
            // A filter of 7 days keeps group 2 and drops the seeded 30-day group.
            string lHtml = new Browser(gSite, ListPage).Click("btnFilter", "txtQtDias=7").Html;

            Assert.Contains("<td>2</td><td>", lHtml);
            Assert.DoesNotContain("MONTHLY PASS", lHtml);
        }

        [Fact]
        public void RechargeValidityGroupsFormInsertsAGroup()
        {
            // The unique description is what the list filter below finds.
            string lDesc = "GRUPO " + Unique();
            Browser lPage = new Browser(gSite, ValidityForm).Click("btnSave", "txtDescricao=" + lDesc, "txtQtDias=15");

            // Comparing with an array checks that this is the only alert, spelled as the page
            // sends it.
            Assert.Equal(new[] { "InsertSucessfuly" }, lPage.Alerts);
            Assert.Contains("<td>" + lDesc + "</td><td>15</td><td>A</td>", lPage.Open(ListPage).Click("btnFilter", "txtDescricao=" + lDesc).Html);
        }

        [Fact]
        public void RechargeValidityGroupsEditFromTheListUpdatesIt()
        {
            string lDesc = "SEMANAL " + Unique();
            // ctl02$lnkEdit is the first row's edit link, which is group 2 after the id filter.
            // Raise follows it to the form.
            Browser lPage = new Browser(gSite, ListPage).Click("btnFilter", "txtId=2").Raise("ctl02$lnkEdit", "");

            Assert.EndsWith("RechargeValidityGroupsForm.aspx?RowEditId=2", lPage.Url);
            Assert.Equal(new[] { "UpdateSucessfuly" }, lPage.Click("btnSave", "txtDescricao=" + lDesc).Alerts);
            // The day count stays 7 because only the description was sent.
            Assert.Contains("<td>2</td><td>" + lDesc + "</td><td>7</td>", lPage.Open(ListPage).Click("btnFilter", "txtId=2").Html);
        }

        [Theory]
        [InlineData("RechargeRestrictionGroupsList.aspx", "grdRechargeRestrictionGroups", "RECARGA ESCOLAR")]
        [InlineData("UseRestrictionGroupsList.aspx", "grdUseRestrictionGroups", "USO ESCOLAR")]
        public void RestrictionGroupListShowsTheActiveSeededGroup(string pList, string pGrid, string pDesc)
        {
            string lHtml = new Browser(gSite, Restrictions + pList).Html;

            // The grid id differs between the two pages, so the theory passes it in.
            Assert.Contains("id=\"ctl00_ContentPlaceHolder1_" + pGrid + "\"", lHtml);
            Assert.Contains("<td>1</td><td>" + pDesc + "</td><td>05/01/2026</td><td>A</td>", lHtml);
        }

        [Theory]
        [InlineData("RechargeRestrictionGroupsList.aspx", "grdRechargeRestrictionGroups")]
        [InlineData("UseRestrictionGroupsList.aspx", "grdUseRestrictionGroups")]
        public void RestrictionGroupStatusButtonSwitchesTheStatus(string pList, string pGrid)
        {
            // ddlStatus=-1 lists group 2 whichever status an earlier run left it in.
            Browser lList = new Browser(gSite, Restrictions + pList).Click("btnFilter", "txtID=2", "ddlStatus=-1");
            string lBefore = Regex.Match(lList.Html, "<td>2</td><td>[^<]*</td><td>[^<]*</td><td>(A|I)</td>").Groups[1].Value;

            // The status button is looked up in the page's own grid, by the row whose id cell is
            // 2.
            lList.Click(lList.RowControl("<td>2</td>", "imbStatus", pGrid));

            Assert.Equal(new[] { "UpdateSucessfuly" }, lList.Alerts);
            Assert.Contains("</td><td>" + (lBefore == "A" ? "I" : "A") + "</td>", lList.Click("btnFilter", "txtID=2", "ddlStatus=-1").Html);
        }

        [Theory]
        [InlineData("RechargeRestrictionGroupsList.aspx", "RechargeRestrictionGroupsForm.aspx")]
        [InlineData("UseRestrictionGroupsList.aspx", "UseRestrictionGroupsForm.aspx")]
        public void RestrictionGroupEditFromTheListUpdatesIt(string pList, string pForm)
        {
            string lDesc = "GRUPO " + Unique();
            Browser lPage = new Browser(gSite, Restrictions + pList).Click("btnFilter", "txtID=2", "ddlStatus=-1").Raise("ctl02$lnkEdit", "");

            Assert.EndsWith(pForm + "?RowEditId=2", lPage.Url);
            // Saving leads back to the list page, which the URL check confirms; the filter is then
            // applied there again.
            lPage.Click("btnSave", "txtDescription=" + lDesc);

            Assert.EndsWith(pList, lPage.Url);
            Assert.Contains("<td>2</td><td>" + lDesc + "</td>", lPage.Click("btnFilter", "txtID=2", "ddlStatus=-1").Html);
        }

        [Theory]
        [InlineData("RechargeRestrictionGroupsList.aspx")]
        [InlineData("UseRestrictionGroupsList.aspx")]
        public void RestrictionGroupFormInsertsAGroupAndOpensItsLimits(string pList)
        {
            string lDesc = "NOVO " + Unique();
            // Saving from the insert form keeps the browser on the form, which now offers the
            // limit periods (option 4 is checked).
            Browser lPage = new Browser(gSite, Restrictions + pList).Click("btnInsert").Click("btnSave", "txtDescription=" + lDesc);

            Assert.Equal(new[] { "InsertSucessfuly" }, lPage.Alerts);
            Assert.Contains("<option value=\"4\">4 - MENSAL</option>", lPage.Html);
            Assert.Contains("<td>" + lDesc + "</td>", lPage.Open(Restrictions + pList).Click("btnFilter", "txtDescription=" + lDesc).Html);
        }

        [Theory]
        [InlineData("RechargeRestrictionGroupsForm.aspx", "Required_RRG_DESC")]
        [InlineData("UseRestrictionGroupsForm.aspx", "Required_URG_DESC")]
        public void RestrictionGroupFormAsksForTheDescription(string pForm, string pMessage)
        {
            // An empty save returns only the required-field message of that page's description.
            Assert.Equal(new[] { pMessage }, new Browser(gSite, Restrictions + pForm).Click("btnSave").Alerts);
        }

        [Theory]
        [InlineData("RechargeRestrictionGroupsForm.aspx")]
        [InlineData("UseRestrictionGroupsForm.aspx")]
        public void RestrictionFormAddsALimitOfThePeriod(string pForm)
        {
            // A unique limit makes this row the only one with that value among the limits that
            // seeded group 1 gathers over runs.
            long lLimit = Unique();
            Browser lForm = new Browser(gSite, Restrictions + pForm + "?RowEditId=1").Click("btnInsertRestriction", "ddlPeriodUseType=3", "txtLimit=" + lLimit);

            Assert.Equal(new[] { "InsertSucessfuly" }, lForm.Alerts);
            // The limit row shows period 3 with its description next to the limit.
            Assert.Contains("<td>3</td><td>QUINZENAL</td><td>" + lLimit + "</td>", lForm.Html);
        }

        [Theory]
        [InlineData("RechargeRestrictionGroupsForm.aspx")]
        [InlineData("UseRestrictionGroupsForm.aspx")]
        public void RestrictionFormStatusButtonInactivatesTheLimit(string pForm)
        {
            long lLimit = Unique();
            Browser lForm = new Browser(gSite, Restrictions + pForm + "?RowEditId=1").Click("btnInsertRestriction", "ddlPeriodUseType=2", "txtLimit=" + lLimit);

            // The status button is found in grdRestrictions by the limit cell, because group 1
            // holds limits from every run.
            lForm.Click(lForm.RowControl("<td>" + lLimit + "</td>", "imbStatus", "grdRestrictions"));

            Assert.Equal(new[] { "UpdateSucessfuly" }, lForm.Alerts);
            Assert.Matches("<td>" + lLimit + "</td><td>[^<]*</td><td>I</td>", lForm.Html);
        }

        [Fact]
        public void QuoteLimitUseListShowsTheSeededRule()
        {
            Browser lList = new Browser(gSite, QuoteList);

            // The seeded rule's application appears in the drop-down with its fields joined by |,
            // and in the list with its start and end dates.
            Assert.Contains("<option value=\"1\">52 | 1 | VT COMUM | VT</option>", lList.Html);
            Assert.Contains("<td>1</td><td>VT COMUM</td><td>01/01</td><td>31/12</td>", lList.Html);
        }

        [Fact]
        public void QuoteLimitUseFilterByStartMonthKeepsTheMatchingRules()
        {
            Browser lList = new Browser(gSite, QuoteList);

            // The month filter matches the start month: the seeded rule starts in month 1, so it
            // is kept for 1 and dropped for 2.
            Assert.Contains("<td>1</td><td>VT COMUM</td>", lList.Click("btnSearch", "ddlMonths=1").Html);
            Assert.DoesNotContain("<td>1</td><td>VT COMUM</td>", lList.Click("btnSearch", "ddlMonths=2").Html);
        }

        [Fact]
        public void QuoteLimitUseEditFromTheListUpdatesTheDailyQuota()
        {
            // The first row's edit link is raised without a filter and is expected to open rule 1.
            Browser lPage = new Browser(gSite, QuoteList).Raise("ctl02$lnkEdit", "");
            Assert.EndsWith("QuoteLimitUseForm.aspx?AAURM_ID=1", lPage.Url);
            // Reads the daily quota option currently selected (Singleline lets .*? span lines) and
            // picks the other one: a selected 1 gives 2, anything else gives 1, so the save always
            // changes it.
            string lDaily = Regex.Match(lPage.Html, "ddlQuotaTypePeriodDaily\".*?<option selected=\"selected\" value=\"(\\d)\"", RegexOptions.Singleline).Groups[1].Value == "1" ? "2" : "1";

            lPage.Click("btnSave", "ddlQuotaTypePeriodDaily=" + lDaily);

            Assert.EndsWith("QuoteLimitUseList.aspx", lPage.Url);
            Assert.Contains("<td>1</td><td>VT COMUM</td><td>01/01</td><td>31/12</td><td>" + lDaily + "</td>", lPage.Html);
        }

        [Fact]
        public void QuoteLimitUseFormInsertsARule()
        {
            // The month drop-downs are raised one at a time with their new values before the day
            // fields are sent on save.
            Browser lPage = new Browser(gSite, QuoteList).Click("btnInsert")
                .Raise("ddlStartMonths", "", "ddlStartMonths=3").Raise("ddlEndMonths", "", "ddlEndMonths=6");

            lPage.Click("btnSave", "ddlApplications=2", "ddlStartDate=10", "ddlEndDate=20", "ddlQuotaTypePeriodDaily=1");

            Assert.Equal(new[] { "Insert success" }, lPage.Alerts);
            // Start day 10 of month 3 and end day 20 of month 6 are listed as 10/03 and 20/06. The
            // search field is ddlApplication, while the form's field is ddlApplications.
            Assert.Contains("</td><td>VT INTEGRADO</td><td>10/03</td><td>20/06</td><td>1</td>", lPage.Open(QuoteList).Click("btnSearch", "ddlApplication=2").Html);
        }

        [Fact]
        public void QuoteLimitUseFormAsksForTheApplication()
        {
            // Saving the insert form with no application gives only this message.
            Assert.Equal(new[] { "Campo Aplicação obrigatório!" }, new Browser(gSite, QuoteList).Click("btnInsert").Click("btnSave").Alerts);
        }

        [Fact]
        public void BlockedPayModesListShowsTheSeededBlock()
        {
            // The seeded block of user 1 with its mode, date and the administrator who made it.
            Assert.Contains(">MARIA DA SILVA</a></td><td>BOLETO</td><td>05/01/2026 00:00:00</td><td>ADMIN</td>", new Browser(gSite, BlockedList).Html);
        }

        [Fact]
        public void BlockedPayModesFilterByNameKeepsTheUsersBlocks()
        {
            Browser lList = new Browser(gSite, BlockedList);

            // The name filter is given in lower case and still finds the name shown in capitals.
            Assert.Contains(">MARIA DA SILVA</a>", lList.Click("btnFilter", "txtUser=maria").Html);
            Assert.DoesNotContain(">MARIA DA SILVA</a>", lList.Click("btnFilter", "txtUser=ninguem").Html);
        }

        [Fact]
        public void BlockedPayModesFormBlocksAModeForTheUser()
        {
            // Blocks for mode 2 are counted first, because each run adds another one; afterwards
            // there must be exactly one more.
            int lBlocks = Regex.Matches(new Browser(gSite, BlockedList).Click("btnFilter", "ddlPaymentForm=2").Html, ">MARIA DA SILVA</a>").Count;

            // Both the visible code and the hidden user id, which the user search control would
            // otherwise fill, are set by hand.
            Browser lPage = new Browser(gSite, BlockedList).Click("btnInsert").Click("btnConfirm", "ddlPaymentForm=2", "ucUserSearch$txtCode=1", "ucUserSearch$hidUserId=1");

            Assert.Equal(new[] { "INSERT_SUCCESSFULLY" }, lPage.Alerts);
            Assert.Equal(lBlocks + 1, Regex.Matches(lPage.Open(BlockedList).Click("btnFilter", "ddlPaymentForm=2").Html, ">MARIA DA SILVA</a></td><td>CARTAO DE CREDITO</td>").Count);
        }

        [Fact]
        public void BlockedPayModesExcludeLiftsTheBlock()
        {
            // A block is inserted first so there is one to delete, whatever earlier runs removed.
            new Browser(gSite, BlockedList).Click("btnInsert").Click("btnConfirm", "ddlPaymentForm=2", "ucUserSearch$txtCode=1", "ucUserSearch$hidUserId=1");
            Browser lList = new Browser(gSite, BlockedList).Click("btnFilter", "ddlPaymentForm=2");
            int lBlocks = Regex.Matches(lList.Html, ">MARIA DA SILVA</a>").Count;

            // Deletes the first listed block; the same Browser then shows the refreshed list, one
            // row shorter.
            lList.Click("ctl02$imbDelete");

            Assert.Equal(lBlocks - 1, Regex.Matches(lList.Html, ">MARIA DA SILVA</a>").Count);
        }

        [Fact]
        public void BlockedPayModesUserLinkShowsTheUsersBlocks()
        {
            Browser lList = new Browser(gSite, BlockedList);
            // The detail link is read from the list and HTML-decoded, and the spaces in its query
            // are escaped before it is opened.
            string lLink = WebUtility.HtmlDecode(Regex.Match(lList.Html, "href=\"(UserBlockedPayModesDetails.aspx[^\"]*)\">MARIA DA SILVA").Groups[1].Value);

            Browser lDetails = lList.Open("Seltefen/Admin/UserBlockedPayModes/" + lLink.Replace(" ", "%20"));

            Assert.Contains("User MARIA DA SILVA", lDetails.Html);
            // Empty cells are rendered as &nbsp;.
            Assert.Contains("<td>BOLETO</td><td>05/01/2026 00:00:00</td><td>ADMIN</td><td>&nbsp;</td><td>&nbsp;</td><td>A</td>", lDetails.Html);
        }

        [Fact]
        public void BlockedPayModesUserSearchPopUpHandsTheUserBack()
        {
            Browser lForm = new Browser(gSite, BlockedList).Click("btnInsert");
            // The pop-up URL comes from the window.open call in the decoded insert page. The ../
            // is dropped because the form lies one folder below Seltefen/Admin.
            string lPopUp = Regex.Match(WebUtility.HtmlDecode(lForm.Html), "window.open\\('\\.\\./(PopUp/UserSearchPopUp.aspx[^']*)'").Groups[1].Value;
            const string lUc = "ctl00_ContentPlaceHolder1_ucUserSearch_";

            // The query names the client ids the pop-up writes back into: the code field, then the
            // description and hidden-id fields joined by |.
            Assert.Equal("PopUp/UserSearchPopUp.aspx?ParentFieldId=" + lUc + "txtCode&ParentFieldText=" + lUc + "txtDescription|" + lUc + "hidUserId", lPopUp);
            // The pop-up's SelectValue call carries the user id and name and the same field ids,
            // with single quotes encoded as &#39;.
            Assert.Contains("SelectValue(&#39;1&#39;,&#39;MARIA DA SILVA&#39;,&#39;" + lUc + "txtCode&#39;,&#39;" + lUc + "txtDescription|" + lUc + "hidUserId&#39;)",
                lForm.Open("Seltefen/Admin/" + lPopUp).Html);
        }

        [Fact]
        public void OrderHistoryListsTheOrdersOfTheCard()
        {
            // The card number is given dotted, with a check digit after the dash; both orders of
            // the card are listed.
            string lHtml = new Browser(gSite, History).Click("btnRsearch", "txtCardNumber=01.01.00001201-2").Html;

            Assert.Contains("<td>5002</td><td>11/01/2026</td><td>R$ 20,00</td><td>12/01/2026</td><td>Liberado</td>", lHtml);
            Assert.Contains("<td>5001</td><td>09/01/2026</td><td>R$ 50,00</td>", lHtml);
        }

        [Fact]
        public void OrderHistoryRefusesAWrongCheckDigit()
        {
            // The same card with the digit after the dash changed gives only this alert.
            Assert.Equal(new[] { "Invalid card number" }, new Browser(gSite, History).Click("btnRsearch", "txtCardNumber=01.01.00001201-3").Alerts);
        }

        [Fact]
        public void OrderReactivationReactivatesTheExpiredOrder()
        {
            // Puts order 1203 back into status Q with an old memo date and sets its card account,
            // sequence 3, to X, so each run has the order to reactivate.
            SiteDatabase.Run("UPDATE RECHARGEORDERMT SET ROM_STATUS = 'Q', ROM_MEMODATE = DATE '2025-10-01' WHERE PRV_ID = 1200 AND ROM_TRANID = 1203;" +
                " UPDATE CARDACCOUNT SET CAC_STATUS = 'X' WHERE CRD_SNR = 1201 AND CAC_SEQNBR = 3;");
            Browser lPage = new Browser(gSite, Reactivation).Click("btnFilter", "txtCard=01.01.00001201");
            Assert.Contains("<td>5003</td><td>RECARGA CENTRAL</td><td>100 - VALE TRANSPORTE</td><td>01/10/2025</td><td>31/10/2025</td>", lPage.Html);
            Assert.Contains(">JOAO PEREIRA</span>", lPage.Html);

            // The first row's reactivate link is raised for order 5003.
            lPage.Raise("ctl02$lnkReactivate", "");

            Assert.Equal(new[] { "Order reactivated successfully" }, lPage.Alerts);
            // Filtering again no longer lists the reactivated order.
            Assert.DoesNotContain("<td>5003</td>", lPage.Click("btnFilter").Html);
        }

        [Fact]
        public void OrderReactivationAsksForTheCardNumberWhenItHasNoDots()
        {
            // A card number without dots is refused with this single alert.
            Browser lPage = new Browser(gSite, Reactivation).Click("btnFilter", "txtCard=0101000012");

            Assert.Equal(new[] { "Card number required" }, lPage.Alerts);
        }

        [Fact]
        public void OrderReactivationListsTheOrderWhenTheUsersFirstDocumentIsInactive()
        {
            // Besides resetting the order, replaces the user's type-1 document with an inactive
            // one at sequence 2, so the listing has to work when that document is inactive.
            SiteDatabase.Run("UPDATE RECHARGEORDERMT SET ROM_STATUS = 'Q', ROM_MEMODATE = DATE '2025-10-01' WHERE PRV_ID = 1200 AND ROM_TRANID = 1203;" +
                " UPDATE CARDACCOUNT SET CAC_STATUS = 'X' WHERE CRD_SNR = 1201 AND CAC_SEQNBR = 3;" +
                " DELETE FROM USERDOCUMENTS WHERE USR_ID = 1201 AND DT_ID = 1;" +
                " INSERT INTO USERDOCUMENTS (DT_ID, USR_ID, USRDOC_SEQNBR, USRDOC_NUMBER, USRDOC_STATUS) VALUES (1, 1201, 2, '123456', 'I');");
            try
            {
                Assert.Contains("<td>5003</td>", new Browser(gSite, Reactivation).Click("btnFilter", "txtCard=01.01.00001201").Html);
            }
            finally
            {
                // Removes the user's type-1 documents again whether or not the assertion passed.
                SiteDatabase.Run("DELETE FROM USERDOCUMENTS WHERE USR_ID = 1201 AND DT_ID = 1;");
            }
        }

        [Fact]
        public void OrderDetailShowsThePaymentOrderWithItsRechargeAndCard()
        {
            // _Params passes two ids joined by |.
            string lHtml = new Browser(gSite, "Seltefen/Admin/OrderDetailForm.aspx?&_Params=1201|1200").Html;

            Assert.Contains("_lblOrderNumber\">5002</span>", lHtml);
            Assert.Contains("_lblProviderDesc\">POSTO DE RECARGA CENTRAL</span>", lHtml);
            Assert.Contains("_lblValuePay\">R$ 31,50</span>", lHtml);
            // Both recharge lines of the payment order are listed against the same card.
            Assert.Matches("<td>1202</td><td><span [^>]*>01.01.00001201</span></td>", lHtml);
            Assert.Matches("<td>1201</td><td><span [^>]*>01.01.00001201</span></td>", lHtml);
        }

        /// <summary>Puts order 1201 back as the card's open request.</summary>
        private static void OpenRequest()
        {
            // Resets both the card account status and the request line status, which
            // LowManualProcessWritesOffTheRequest changes.
            SiteDatabase.Run("UPDATE CARDACCOUNT SET CAC_STATUS = 'R' WHERE CRD_SNR = 1201 AND CAC_SEQNBR = 1;" +
                " UPDATE RECHARGEORDERDT SET ROD_STATUS = 1 WHERE PRV_ID = 1200 AND ROM_TRANID = 1201;");
        }

        [Fact]
        public void LowManualCardOfAnOpenRequestLeadsToItsRequests()
        {
            OpenRequest();
            // With rdbSelectCard=0 the search takes an issue date; the next test uses 1 with a
            // card number.
            Browser lPage = new Browser(gSite, LowManual).Click("btnSeach", "rdbSelectCard=0", "txtIssueDate=01/01/2026");
            Assert.Contains(">01.01.00001201</a></td><td>1200</td><td>5001</td><td>10/01/2026</td><td>50</td><td>10</td>", lPage.Html);

            // Raising the card link answers with a script that sends the browser on, so the test
            // then opens the process page itself.
            lPage.Raise(lPage.RowControl("<td>5001</td>", "lbtnCard", "dgdOpenCards"), "");

            Assert.Contains("<script>location.href=\"LowManualProcess.aspx\"</script>", lPage.Html);
            Assert.Contains("value=\"JOAO PEREIRA\"", lPage.Open("Seltefen/Admin/LowManualProcess.aspx").Html);
        }

        [Fact]
        public void LowManualProcessWritesOffTheRequest()
        {
            OpenRequest();
            // The radio button is raised first with its new value; the card search then lands
            // directly on the process page.
            Browser lPage = new Browser(gSite, LowManual).Raise("rdbSelectCard", "", "rdbSelectCard=1").Click("btnSeach", "txtCardNumber=01.01.00001201");
            Assert.EndsWith("LowManualProcess.aspx", lPage.Url);
            Assert.Contains("<td>5001</td><td>1201</td><td>1200</td><td>10/01/2026</td><td>10</td><td>50</td><td>R</td><td>Liberado</td>", lPage.Html);

            // Raises the action link of order 5001's row in dgdRequest.
            lPage.Raise(lPage.RowControl("<td>5001</td>", "lbtnAction", "dgdRequest"), "");

            // The same request line now shows C and its new description where it showed R before.
            Assert.Contains("<td>5001</td><td>1201</td><td>1200</td><td>10/01/2026</td><td>10</td><td>50</td><td>C</td><td>Carregado</td>", lPage.Html);
        }
    }
}
