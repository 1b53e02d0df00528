using System.Net;
using System.Net.Http;
using Xunit;

namespace WebAdmin.Tests
{
    /// <summary>Student transport (area A17): the limit form opens the limit of db/117_wsch_limits.sql
    /// as ListLimits links to it, with its quantity and its location selected and locked.</summary>
    [Collection("Site")]
    public class LimitsFormTests
    {
        private const string FormPage = "Seltefen/Admin/WSCH/LimitsForm.aspx";
        private readonly SiteFixture gSite;

        public LimitsFormTests(SiteFixture pSite)
        {
            gSite = pSite;
        }

        [Fact]
        public void LimitFormShowsTheSeededLimit()
        {
            HttpClient lBrowser = gSite.NewClient();
            Assert.Equal(HttpStatusCode.Found, lBrowser.GetAsync(SignIn.Program.Link(gSite.Url, "ADMIN", "admin", FormPage)).Result.StatusCode);

            HttpResponseMessage lForm = lBrowser.GetAsync(gSite.Url + FormPage + "?LimitId=10").Result;
            string lHtml = lForm.Content.ReadAsStringAsync().Result;

            Assert.Equal(HttpStatusCode.OK, lForm.StatusCode);
            Assert.Contains("value=\"250\" name=\"ctl00$ContentPlaceHolder1$txtQtdAutorizada\"", lHtml);
            Assert.Contains("id=\"ctl00_ContentPlaceHolder1_ddlLocal\" disabled=\"disabled\"", lHtml);
            Assert.Contains("<option selected=\"selected\" value=\"10\">POSTO CENTRO</option>", lHtml);
        }
    }
}
