using System.Net;
using System.Net.Http;
using Xunit;

namespace WebAdmin.Tests
{
    /// <summary>Biometrics (area A19): the accuracy page opens the setting of db/119_biometrics.sql with its
    /// active detail listed, ready to delete.</summary>
    [Collection("Site")]
    public class BiometricsTests
    {
        private const string Page = "Seltefen/Finger/FingerAccuracy.aspx?fpamid=1";
        private readonly SiteFixture gSite;

        public BiometricsTests(SiteFixture pSite)
        {
            gSite = pSite;
        }

        [Fact]
        public void AccuracyPageShowsTheSeededSettingAndItsDetail()
        {
            HttpClient lBrowser = gSite.NewClient();
            Assert.Equal(HttpStatusCode.Found, lBrowser.GetAsync(SignIn.Program.Link(gSite.Url, "ADMIN", "admin", Page)).Result.StatusCode);

            HttpResponseMessage lForm = lBrowser.GetAsync(gSite.Url + Page).Result;
            string lHtml = lForm.Content.ReadAsStringAsync().Result;

            Assert.Equal(HttpStatusCode.OK, lForm.StatusCode);
            Assert.Contains("value=\"PRECISAO PADRAO\"", lHtml);
            Assert.Contains("type=\"checkbox\" checked=\"checked\"", lHtml);
            Assert.Contains("id=\"ctl00_ContentPlaceHolder1_grdDetails_ctl02_imgDelete\"", lHtml);
            Assert.Contains("<td>1</td><td>1</td><td>80</td><td>60</td><td>1</td><td>A</td>", lHtml);
        }
    }
}
