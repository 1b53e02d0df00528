using System.Net;
using System.Net.Http;
using Xunit;

namespace WebAdmin.Tests
{
    /// <summary>POS receipts (area A03): the receipt list shows the receipt of db/103_posreceipts.sql.</summary>
    [Collection("Site")]
    public class PosReceiptsTests
    {
        private const string ListPage = "Seltefen/POSSys/Pos_Receipt_List.aspx";
        private readonly SiteFixture gSite;

        public PosReceiptsTests(SiteFixture pSite)
        {
            gSite = pSite;
        }

        [Fact]
        public void ReceiptListShowsTheSeededReceiptWithItsStatus()
        {
            HttpClient lBrowser = gSite.NewClient();
            Assert.Equal(HttpStatusCode.Found, lBrowser.GetAsync(SignIn.Program.Link(gSite.Url, "ADMIN", "admin", ListPage)).Result.StatusCode);

            HttpResponseMessage lList = lBrowser.GetAsync(gSite.Url + ListPage).Result;
            string lHtml = lList.Content.ReadAsStringAsync().Result;

            Assert.Equal(HttpStatusCode.OK, lList.StatusCode);
            Assert.Contains("id=\"ctl00_ContentPlaceHolder1_grdPos_Receipt\"", lHtml);
            Assert.Contains("<td>1</td><td>RECIBO PADRAO</td><td>StatusActive</td>", lHtml);
        }
    }
}
