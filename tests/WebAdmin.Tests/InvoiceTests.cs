using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

namespace WebAdmin.Tests
{
    /// <summary>Invoices (area A10): the invoice list, filtered with no conditions, shows the invoice of
    /// db/110_invoices.sql with its order id taken from OD_ID.</summary>
    [Collection("Site")]
    public class InvoiceTests
    {
        private const string ListPage = "Seltefen/Admin/BankStatement/InvoiceList.aspx";
        private readonly SiteFixture gSite;

        public InvoiceTests(SiteFixture pSite)
        {
            gSite = pSite;
        }

        private static string Hidden(string pHtml, string pId)
        {
            return Regex.Match(pHtml, "id=\"" + pId + "\" value=\"([^\"]*)\"").Groups[1].Value;
        }

        [Fact]
        public void FilterListsTheSeededInvoice()
        {
            HttpClient lBrowser = gSite.NewClient();
            Assert.Equal(HttpStatusCode.Found, lBrowser.GetAsync(SignIn.Program.Link(gSite.Url, "ADMIN", "admin", ListPage)).Result.StatusCode);
            string lForm = lBrowser.GetAsync(gSite.Url + ListPage).Result.Content.ReadAsStringAsync().Result;

            HttpResponseMessage lList = lBrowser.PostAsync(gSite.Url + ListPage, new FormUrlEncodedContent(new Dictionary<string, string>
            {
                { "__VIEWSTATE", Hidden(lForm, "__VIEWSTATE") },
                { "__EVENTVALIDATION", Hidden(lForm, "__EVENTVALIDATION") },
                { "ctl00$ContentPlaceHolder1$btnFilter", "" }
            })).Result;
            string lHtml = lList.Content.ReadAsStringAsync().Result;

            Assert.Equal(HttpStatusCode.OK, lList.StatusCode);
            Assert.Contains("id=\"ctl00_ContentPlaceHolder1_grdInvoice\"", lHtml);
            Assert.Contains("<td>1</td><td>500</td><td>&nbsp;</td><td>2</td>", lHtml);
            Assert.Contains("<td>9001</td><td>&nbsp;</td><td>500</td>", lHtml);
        }
    }
}
