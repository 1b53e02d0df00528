/*
 * Tests drive the report list page through a Browser on the shared site fixture. Each test opens
 * the list page and rebuilds, by hand, the asynchronous grid request that the page's script would
 * send. It then checks the returned rows: their order, how many there are, and the details page
 * reached through one row's link.
 */
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace WebAdmin.Tests
{
    /// <summary>Report requests, on the demands of db/921_reports.sql, which the MRC report service's
    /// stand-in (stubs/MRCReportServer, started by start.sh) answers: the requested-report list the list page's
    /// script loads, its quantity, and a demand's details from its row's link.</summary>
    [Collection("Site")]
    public class ReportsTests
    {
        /// <summary>
        /// Path prefix, relative to the site root, for every report page and async handler these
        /// tests open.
        /// </summary>
        private const string Reports = "Seltefen/Reports/";
        private readonly SiteFixture gSite;

        public ReportsTests(SiteFixture pSite)
        {
            gSite = pSite;
        }

        /// <summary>The list page's grid as its RefreshForm loads it, with pQuantity chosen in the combo.</summary>
        private static string RequestedReports(Browser pList, string pQuantity)
        {
            // Checking the script text first ties the hand-built query below to the page: if the
            // script changes how it composes this request, the test fails here instead of quietly
            // sending a request the page no longer makes.
            Assert.Contains("'frmRequestReportList_Async.aspx?_NumberMaxRec=' + lCombo.value + '&_ExternalSystemId=' + lExternalSystemId.value + '&_ExternalUserId=' + lUserSystemId.value", pList.Html);
            // The system and user ids come from the page's hidden fields, as the script reads
            // them; null sends the request without a body.
            return pList.Send(Reports + "frmRequestReportList_Async.aspx?_NumberMaxRec=" + pQuantity + "&_ExternalSystemId="
                + pList.Value("hidExternalSystemId") + "&_ExternalUserId=" + pList.Value("hidExternalUserId"), null);
        }

        [Fact]
        public void RequestListShowsTheUsersDemandsNewestFirst()
        {
            Browser lList = new Browser(gSite, Reports + "frmRequestReportList.aspx");
            // The combo's default is 10, so the first test lists up to ten demands.
            Assert.Equal("10", lList.Value("ddlQtdRecord"));

            string lGrid = RequestedReports(lList, lList.Value("ddlQtdRecord"));

            Assert.Contains("<td>2102</td><td>2</td><td>02/12/2026 08:00:00</td><td>02/12/2026 08:00:00</td><td>3</td>", lGrid);
            // Newest-first order is checked by position in the markup: demand 2106 must come
            // before 2101.
            Assert.True(lGrid.IndexOf("<td>2106</td>") < lGrid.IndexOf("<td>2101</td>"));
            Assert.DoesNotContain("<td>2107</td>", lGrid);
        }

        [Fact]
        public void QuantityChosenListsThatManyNewestDemands()
        {
            string lGrid = RequestedReports(new Browser(gSite, Reports + "frmRequestReportList.aspx"), "5");

            // Each grid row carries exactly one details link, so counting these ids counts the
            // rows; with 5 chosen, the newest demand 2106 stays and the older 2101 falls off.
            Assert.Equal(5, Regex.Matches(lGrid, "id=\"gvRequestedReports_ctl\\d+_lnkDetails\"").Count);
            Assert.Contains("<td>2106</td>", lGrid);
            Assert.DoesNotContain("<td>2101</td>", lGrid);
        }

        [Fact]
        public void DetailsLinkShowsTheDemandsFiltersEmailsAndErrors()
        {
            Browser lList = new Browser(gSite, Reports + "frmRequestReportList.aspx");
            string lGrid = RequestedReports(lList, lList.Value("ddlQtdRecord"));
            // Group 1 is the href inside the quotes, still HTML-encoded (its ampersands as
            // entities), hence the decode before opening it; no match gives an empty string.
            string lDetails = Regex.Match(lGrid, "href=\"(frmDetailsReport\\.aspx\\?RCReportDemandID=2102&[^\"]*)\"").Groups[1].Value;

            lList.Open(Reports + WebUtility.HtmlDecode(lDetails));

            Assert.Contains("Empresa: 1 - Viacao Central", lList.Html);
            Assert.Contains("operacao@mercury.local; diretoria@mercury.local", lList.Html);
            Assert.Contains("<td>02/12/2026 08:05:00</td><td>Empresa 1 sem movimento no periodo</td>", lList.Html);
        }
    }
}
