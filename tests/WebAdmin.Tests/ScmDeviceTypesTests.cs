using System.Net;
using System.Net.Http;
using Xunit;

namespace WebAdmin.Tests
{
    /// <summary>Field devices (area A05): the SCM device type list shows the type of db/105_scmdevicetypes.sql.</summary>
    [Collection("Site")]
    public class ScmDeviceTypesTests
    {
        private const string ListPage = "Seltefen/POSSys/Scm_DeviceTypes_List.aspx";
        private readonly SiteFixture gSite;

        public ScmDeviceTypesTests(SiteFixture pSite)
        {
            gSite = pSite;
        }

        [Fact]
        public void DeviceTypeListShowsTheSeededTypeWithItsStatus()
        {
            HttpClient lBrowser = gSite.NewClient();
            Assert.Equal(HttpStatusCode.Found, lBrowser.GetAsync(SignIn.Program.Link(gSite.Url, "ADMIN", "admin", ListPage)).Result.StatusCode);

            HttpResponseMessage lList = lBrowser.GetAsync(gSite.Url + ListPage).Result;
            string lHtml = lList.Content.ReadAsStringAsync().Result;

            Assert.Equal(HttpStatusCode.OK, lList.StatusCode);
            Assert.Contains("id=\"ctl00_ContentPlaceHolder1_grdScmDeviceTypes\"", lHtml);
            Assert.Contains("<td>1</td><td>VALIDADOR EMBARCADO</td><td>Status active</td>", lHtml);
        }
    }
}
