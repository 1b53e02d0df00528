using System.Net;
using System.Net.Http;
using Xunit;

namespace WebAdmin.Tests
{
    /// <summary>POS product catalogue (area A04): the product list shows the product of db/104_posproducts.sql.</summary>
    [Collection("Site")]
    public class PosProductsTests
    {
        private const string ListPage = "Seltefen/POSSys/Pos_Products_List.aspx";
        private readonly SiteFixture gSite;

        public PosProductsTests(SiteFixture pSite)
        {
            gSite = pSite;
        }

        [Fact]
        public void ProductListShowsTheSeededProductWithItsStatus()
        {
            HttpClient lBrowser = gSite.NewClient();
            Assert.Equal(HttpStatusCode.Found, lBrowser.GetAsync(SignIn.Program.Link(gSite.Url, "ADMIN", "admin", ListPage)).Result.StatusCode);

            HttpResponseMessage lList = lBrowser.GetAsync(gSite.Url + ListPage).Result;
            string lHtml = lList.Content.ReadAsStringAsync().Result;

            Assert.Equal(HttpStatusCode.OK, lList.StatusCode);
            Assert.Contains("id=\"ctl00_ContentPlaceHolder1_grdPos_Products\"", lHtml);
            Assert.Contains("<td>1</td><td>VALE TRANSPORTE</td><td>RECARGA VALE TRANSPORTE</td><td>Select active</td>", lHtml);
        }
    }
}
