using System.Net;
using System.Net.Http;
using Xunit;

namespace WebAdmin.Tests
{
    /// <summary>Card applications and provider conditions (area A13): the provider-condition list shows the
    /// condition of db/113_providerconditions.sql, active, so offering to inactivate it.</summary>
    [Collection("Site")]
    public class ProviderConditionsTests
    {
        private const string ListPage = "Seltefen/Admin/ProviderConditions/ProviderConditionsList.aspx";
        private readonly SiteFixture gSite;

        public ProviderConditionsTests(SiteFixture pSite)
        {
            gSite = pSite;
        }

        [Fact]
        public void ProviderConditionListShowsTheSeededConditionWithItsInactivateAction()
        {
            HttpClient lBrowser = gSite.NewClient();
            Assert.Equal(HttpStatusCode.Found, lBrowser.GetAsync(SignIn.Program.Link(gSite.Url, "ADMIN", "admin", ListPage)).Result.StatusCode);

            HttpResponseMessage lList = lBrowser.GetAsync(gSite.Url + ListPage).Result;
            string lHtml = lList.Content.ReadAsStringAsync().Result;

            Assert.Equal(HttpStatusCode.OK, lList.StatusCode);
            Assert.Contains("id=\"ctl00_ContentPlaceHolder1_grdProviderConditions\"", lHtml);
            Assert.Contains("src=\"../../../Images/icon-delete.gif\"", lHtml);
            Assert.Contains("<td>PRE-PAGO MENSAL</td><td>1</td><td>1</td><td>1</td><td>1</td><td>1</td><td>A</td>", lHtml);
        }
    }
}
