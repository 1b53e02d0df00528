using System.Net;
using System.Net.Http;
using Xunit;

namespace WebAdmin.Tests
{
    /// <summary>Cardholders / users registration (area A16): the external users list shows the user of
    /// db/116_externalusers.sql with the name of the user it belongs to.</summary>
    [Collection("Site")]
    public class ExternalUsersTests
    {
        private const string ListPage = "Seltefen/ExternalUser/ExternalUserList.aspx";
        private readonly SiteFixture gSite;

        public ExternalUsersTests(SiteFixture pSite)
        {
            gSite = pSite;
        }

        [Fact]
        public void ExternalUserListShowsTheSeededUserWithTheUsersName()
        {
            HttpClient lBrowser = gSite.NewClient();
            Assert.Equal(HttpStatusCode.Found, lBrowser.GetAsync(SignIn.Program.Link(gSite.Url, "ADMIN", "admin", ListPage)).Result.StatusCode);

            HttpResponseMessage lList = lBrowser.GetAsync(gSite.Url + ListPage).Result;
            string lHtml = lList.Content.ReadAsStringAsync().Result;

            Assert.Equal(HttpStatusCode.OK, lList.StatusCode);
            Assert.Contains("id=\"ctl00_ContentPlaceHolder1_grdExternalUser\"", lHtml);
            Assert.Contains("<td>MSILVA</td><td>MSILVA@EXAMPLE.COM</td><td>MARIA DA SILVA</td><td>A</td>", lHtml);
        }
    }
}
