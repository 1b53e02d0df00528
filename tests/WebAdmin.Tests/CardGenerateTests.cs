using System.Net;
using System.Net.Http;
using Xunit;

namespace WebAdmin.Tests
{
    /// <summary>Card generation (area A18): the batch page offers the user type of db/118_cardgenerate.sql.</summary>
    [Collection("Site")]
    public class CardGenerateTests
    {
        private const string BatchPage = "Seltefen/Admin/CardGenerate/BatchList.aspx";
        private readonly SiteFixture gSite;

        public CardGenerateTests(SiteFixture pSite)
        {
            gSite = pSite;
        }

        [Fact]
        public void BatchPageOffersTheSeededUserType()
        {
            HttpClient lBrowser = gSite.NewClient();
            Assert.Equal(HttpStatusCode.Found, lBrowser.GetAsync(SignIn.Program.Link(gSite.Url, "ADMIN", "admin", BatchPage)).Result.StatusCode);

            HttpResponseMessage lPage = lBrowser.GetAsync(gSite.Url + BatchPage).Result;
            string lHtml = lPage.Content.ReadAsStringAsync().Result;

            Assert.Equal(HttpStatusCode.OK, lPage.StatusCode);
            Assert.Contains("id=\"ctl00_ContentPlaceHolder1_ddlUserType\"", lHtml);
            Assert.Contains("<option value=\"2\">ESTUDANTE</option>", lHtml);
        }
    }
}
