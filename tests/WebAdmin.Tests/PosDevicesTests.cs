using System.Net;
using System.Net.Http;
using Xunit;

namespace WebAdmin.Tests
{
    /// <summary>POS devices (area A03): the device-condition list shows the condition of db/103_posdevices.sql
    /// (its id column hidden, its status as text) and offers the device type as a filter.</summary>
    [Collection("Site")]
    public class PosDevicesTests
    {
        private const string ListPage = "Seltefen/POSSys/Pos_DeviceConditions_List.aspx";
        private readonly SiteFixture gSite;

        public PosDevicesTests(SiteFixture pSite)
        {
            gSite = pSite;
        }

        [Fact]
        public void DeviceConditionListShowsTheSeededConditionWithItsStatusText()
        {
            HttpClient lBrowser = gSite.NewClient();
            Assert.Equal(HttpStatusCode.Found, lBrowser.GetAsync(SignIn.Program.Link(gSite.Url, "ADMIN", "admin", ListPage)).Result.StatusCode);

            HttpResponseMessage lList = lBrowser.GetAsync(gSite.Url + ListPage).Result;
            string lHtml = lList.Content.ReadAsStringAsync().Result;

            Assert.Equal(HttpStatusCode.OK, lList.StatusCode);
            Assert.Contains("<option value=\"1\">VALIDADOR</option>", lHtml);
            Assert.Contains("id=\"ctl00_ContentPlaceHolder1_grdPos_DeviceConditions\"", lHtml);
            Assert.Contains("<td>4</td><td>1</td><td>CARTAO ESTUDANTE</td><td>Status select active</td>", lHtml);
        }
    }
}
