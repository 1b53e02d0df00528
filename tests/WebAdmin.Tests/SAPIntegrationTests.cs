using System.Net;
using System.Net.Http;
using Xunit;

namespace WebAdmin.Tests
{
    /// <summary>External integrations (area A20): the SAP integration list shows the run of
    /// db/120_sapintegration.sql with its progress, type, arguments and status as text.</summary>
    [Collection("Site")]
    public class SAPIntegrationTests
    {
        private const string ListPage = "Seltefen/SAPIntegration/SAPIntegrationList.aspx";
        private readonly SiteFixture gSite;

        public SAPIntegrationTests(SiteFixture pSite)
        {
            gSite = pSite;
        }

        [Fact]
        public void IntegrationListShowsTheSeededRunWithItsProgressAndTexts()
        {
            HttpClient lBrowser = gSite.NewClient();
            Assert.Equal(HttpStatusCode.Found, lBrowser.GetAsync(SignIn.Program.Link(gSite.Url, "ADMIN", "admin", ListPage)).Result.StatusCode);

            HttpResponseMessage lList = lBrowser.GetAsync(gSite.Url + ListPage).Result;
            string lHtml = lList.Content.ReadAsStringAsync().Result;

            Assert.Equal(HttpStatusCode.OK, lList.StatusCode);
            Assert.Contains("id=\"ctl00_ContentPlaceHolder1_grdSAPIntegration\"", lHtml);
            // 10 succeeded + 1 failed of 12: "11 de 12"; type A and status S from the page's resources
            Assert.Contains("<td>10</td><td>1</td><td>11 de 12</td><td>Automatic</td><td>05/01/2026&nbsp|&nbsp12</td><td>Success</td>", lHtml);
        }
    }
}
