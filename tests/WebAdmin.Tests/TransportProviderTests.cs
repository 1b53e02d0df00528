using System.Net;
using System.Net.Http;
using Xunit;

namespace WebAdmin.Tests
{
    /// <summary>Transport providers and stores (area A14): the store list shows the store of db/114_transportproviders.sql.</summary>
    [Collection("Site")]
    public class TransportProviderTests
    {
        private const string ListPage = "Seltefen/TransportProvider/TransportProviderStoreList.aspx";
        private readonly SiteFixture gSite;

        public TransportProviderTests(SiteFixture pSite)
        {
            gSite = pSite;
        }

        [Fact]
        public void StoreListShowsTheSeededActiveStoreWithItsProvider()
        {
            HttpClient lBrowser = gSite.NewClient();
            Assert.Equal(HttpStatusCode.Found, lBrowser.GetAsync(SignIn.Program.Link(gSite.Url, "ADMIN", "admin", ListPage)).Result.StatusCode);

            HttpResponseMessage lList = lBrowser.GetAsync(gSite.Url + ListPage).Result;
            string lHtml = lList.Content.ReadAsStringAsync().Result;

            Assert.Equal(HttpStatusCode.OK, lList.StatusCode);
            Assert.Contains("id=\"ctl00_ContentPlaceHolder1_grdTranspProviderStore\"", lHtml);
            Assert.Contains("<td>1</td><td>POSTO RODOVIARIA</td><td>1</td><td>VIACAO CENTRAL</td><td>RUA DA ESTACAO 100</td>", lHtml);
        }
    }
}
