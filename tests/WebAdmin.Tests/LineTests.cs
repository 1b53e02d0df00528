using System.Net;
using System.Net.Http;
using Xunit;

namespace WebAdmin.Tests
{
    /// <summary>Lines and sections (area A08): the section list shows the section of db/108_lines.sql with its provider and line.</summary>
    [Collection("Site")]
    public class LineTests
    {
        private const string ListPage = "Seltefen/LineConnection/LineSectionsList.aspx";
        private readonly SiteFixture gSite;

        public LineTests(SiteFixture pSite)
        {
            gSite = pSite;
        }

        [Fact]
        public void SectionListShowsTheSeededSectionWithItsProviderAndLine()
        {
            HttpClient lBrowser = gSite.NewClient();
            Assert.Equal(HttpStatusCode.Found, lBrowser.GetAsync(SignIn.Program.Link(gSite.Url, "ADMIN", "admin", ListPage)).Result.StatusCode);

            HttpResponseMessage lList = lBrowser.GetAsync(gSite.Url + ListPage).Result;
            string lHtml = lList.Content.ReadAsStringAsync().Result;

            Assert.Equal(HttpStatusCode.OK, lList.StatusCode);
            Assert.Contains("id=\"ctl00_ContentPlaceHolder1_grdLineSections\"", lHtml);
            Assert.Contains("<td>VIACAO CENTRAL</td><td>1</td><td>CENTRO - AEROPORTO (IDA)</td><td>TERMINAL CENTRAL</td><td>100</td><td>1</td>", lHtml);
        }
    }
}
