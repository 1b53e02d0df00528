using System.Net;
using System.Net.Http;
using Xunit;

namespace WebAdmin.Tests
{
    /// <summary>Web contents (area A15): the content list shows the content of db/133_webcontent.sql.</summary>
    [Collection("Site")]
    public class WebContentTests
    {
        private const string ListPage = "Seltefen/WebContent/WebContentList.aspx";
        private readonly SiteFixture gSite;

        public WebContentTests(SiteFixture pSite)
        {
            gSite = pSite;
        }

        [Fact]
        public void WebContentListShowsTheSeededContentWithItsDates()
        {
            HttpClient lBrowser = gSite.NewClient();
            Assert.Equal(HttpStatusCode.Found, lBrowser.GetAsync(SignIn.Program.Link(gSite.Url, "ADMIN", "admin", ListPage)).Result.StatusCode);

            HttpResponseMessage lList = lBrowser.GetAsync(gSite.Url + ListPage).Result;
            string lHtml = lList.Content.ReadAsStringAsync().Result;

            Assert.Equal(HttpStatusCode.OK, lList.StatusCode);
            Assert.Contains("id=\"ctl00_ContentPlaceHolder1_grdWebContent\"", lHtml);
            Assert.Contains("<td>7</td><td>RECHARGE RECEIPT</td><td>05/01/2026</td><td>31/12/2026</td>", lHtml);
        }
    }
}
