using System.Net;
using System.Net.Http;
using Xunit;

namespace WebAdmin.Tests
{
    /// <summary>Validator configuration (area A06): the image list shows the image of db/106_images.sql with its type.</summary>
    [Collection("Site")]
    public class ImagesTests
    {
        private const string ListPage = "Seltefen/Admin/Images/ImagesList.aspx";
        private readonly SiteFixture gSite;

        public ImagesTests(SiteFixture pSite)
        {
            gSite = pSite;
        }

        [Fact]
        public void ImageListShowsTheSeededImageWithItsType()
        {
            HttpClient lBrowser = gSite.NewClient();
            Assert.Equal(HttpStatusCode.Found, lBrowser.GetAsync(SignIn.Program.Link(gSite.Url, "ADMIN", "admin", ListPage)).Result.StatusCode);

            HttpResponseMessage lList = lBrowser.GetAsync(gSite.Url + ListPage).Result;
            string lHtml = lList.Content.ReadAsStringAsync().Result;

            Assert.Equal(HttpStatusCode.OK, lList.StatusCode);
            Assert.Contains("id=\"ctl00_ContentPlaceHolder1_grdImages\"", lHtml);
            Assert.Contains("<td>1</td><td>LOGO DA CIDADE</td><td>FUNDO DE VALIDADOR</td>", lHtml);
        }
    }
}
