using System.Net;
using System.Net.Http;
using Xunit;

namespace WebAdmin.Tests
{
    /// <summary>Recharge orders and restrictions (area A12): the recharge validity groups list shows the
    /// group of db/112_recharge.sql.</summary>
    [Collection("Site")]
    public class RechargeTests
    {
        private const string ListPage = "Seltefen/Admin/RechargeValidityGroupsList.aspx";
        private readonly SiteFixture gSite;

        public RechargeTests(SiteFixture pSite)
        {
            gSite = pSite;
        }

        [Fact]
        public void RechargeValidityGroupsListShowsTheSeededGroup()
        {
            HttpClient lBrowser = gSite.NewClient();
            Assert.Equal(HttpStatusCode.Found, lBrowser.GetAsync(SignIn.Program.Link(gSite.Url, "ADMIN", "admin", ListPage)).Result.StatusCode);

            HttpResponseMessage lList = lBrowser.GetAsync(gSite.Url + ListPage).Result;
            string lHtml = lList.Content.ReadAsStringAsync().Result;

            Assert.Equal(HttpStatusCode.OK, lList.StatusCode);
            Assert.Contains("id=\"ctl00_ContentPlaceHolder1_grdRechargeValidityGroupsList\"", lHtml);
            Assert.Contains("<td>1</td><td>MONTHLY PASS</td><td>30</td><td>A</td>", lHtml);
        }
    }
}
