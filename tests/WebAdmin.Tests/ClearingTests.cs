using System.Net;
using System.Net.Http;
using Xunit;

namespace WebAdmin.Tests
{
    /// <summary>Clearing (area A09): the checking-account types list shows the type of db/109_clearing.sql.</summary>
    [Collection("Site")]
    public class ClearingTests
    {
        private const string ListPage = "Seltefen/Admin/ClrCheckingAccountTypes/CheckingAccountTypesList.aspx";
        private readonly SiteFixture gSite;

        public ClearingTests(SiteFixture pSite)
        {
            gSite = pSite;
        }

        [Fact]
        public void CheckingAccountTypesListShowsTheSeededTypeWithItsStatusText()
        {
            HttpClient lBrowser = gSite.NewClient();
            Assert.Equal(HttpStatusCode.Found, lBrowser.GetAsync(SignIn.Program.Link(gSite.Url, "ADMIN", "admin", ListPage)).Result.StatusCode);

            HttpResponseMessage lList = lBrowser.GetAsync(gSite.Url + ListPage).Result;
            string lHtml = lList.Content.ReadAsStringAsync().Result;

            Assert.Equal(HttpStatusCode.OK, lList.StatusCode);
            Assert.Contains("id=\"ctl00_ContentPlaceHolder1_grdCheckingAccountTypes\"", lHtml);
            Assert.Contains("<td>1</td><td>FARE REVENUE</td><td>C</td><td>Active</td><td>05/01/2026</td>", lHtml);
        }
    }
}
