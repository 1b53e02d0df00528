using System.Net;
using System.Net.Http;
using Xunit;

namespace WebAdmin.Tests
{
    /// <summary>Student transport (area A17): the user-group list shows the group of db/117_wsch.sql.</summary>
    [Collection("Site")]
    public class StudentTransportTests
    {
        private const string ListPage = "Seltefen/Admin/WSCH/UsersGroupsList.aspx";
        private readonly SiteFixture gSite;

        public StudentTransportTests(SiteFixture pSite)
        {
            gSite = pSite;
        }

        [Fact]
        public void UserGroupListShowsTheSeededActiveGroup()
        {
            HttpClient lBrowser = gSite.NewClient();
            Assert.Equal(HttpStatusCode.Found, lBrowser.GetAsync(SignIn.Program.Link(gSite.Url, "ADMIN", "admin", ListPage)).Result.StatusCode);

            HttpResponseMessage lList = lBrowser.GetAsync(gSite.Url + ListPage).Result;
            string lHtml = lList.Content.ReadAsStringAsync().Result;

            Assert.Equal(HttpStatusCode.OK, lList.StatusCode);
            Assert.Contains("id=\"ctl00_ContentPlaceHolder1_grdGroups\"", lHtml);
            Assert.Contains("<td>1</td><td>SECRETARIA DE EDUCACAO</td><td>A</td>", lHtml);
        }
    }
}
