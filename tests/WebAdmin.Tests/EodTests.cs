using System.Net;
using System.Net.Http;
using Xunit;

namespace WebAdmin.Tests
{
    /// <summary>EOD profiles (area A07): the profile list shows the profile of db/107_eod.sql with its status text.</summary>
    [Collection("Site")]
    public class EodTests
    {
        private const string ListPage = "Seltefen/Admin/EOD/frmEodProfileList.aspx";
        private readonly SiteFixture gSite;

        public EodTests(SiteFixture pSite)
        {
            gSite = pSite;
        }

        [Fact]
        public void EodProfileListShowsTheSeededProfileWithItsStatusText()
        {
            HttpClient lBrowser = gSite.NewClient();
            Assert.Equal(HttpStatusCode.Found, lBrowser.GetAsync(SignIn.Program.Link(gSite.Url, "ADMIN", "admin", ListPage)).Result.StatusCode);

            HttpResponseMessage lList = lBrowser.GetAsync(gSite.Url + ListPage).Result;
            string lHtml = lList.Content.ReadAsStringAsync().Result;

            Assert.Equal(HttpStatusCode.OK, lList.StatusCode);
            Assert.Contains("id=\"ctl00_ContentPlaceHolder1_gvProfiles\"", lHtml);
            Assert.Contains("$hidRowId\" value=\"1\"", lHtml);
            Assert.Contains(">Active</span></td><td>1</td><td>URBAN BUSES</td><td>30</td><td>A</td>", lHtml);
        }
    }
}
