using System.Net;
using System.Net.Http;
using Xunit;

namespace WebAdmin.Tests
{
    /// <summary>The site's error module (the Library's Global, site/Web.config): an unhandled error of a page
    /// lands on the URLError page, which shows the exception's message inside the master.</summary>
    [Collection("Site")]
    public class ErrorPageTests
    {
        private const string Form = "Seltefen/Admin/UserBlockedPayModes/UserBlockedPayModesForm.aspx";
        private readonly SiteFixture gSite;

        public ErrorPageTests(SiteFixture pSite)
        {
            gSite = pSite;
        }

        [Fact]
        public void UnhandledErrorLandsOnTheErrorPageWithItsMessage()
        {
            HttpClient lBrowser = gSite.SignedIn(Form);

            // The form's user search box looks up what is typed in it: letters make LookupEntity's
            // Convert.ToDecimal throw.
            HttpResponseMessage lLookup = lBrowser.GetAsync(gSite.Url + "Seltefen/PopUp/LookupEntity.aspx?AssemblyName=CYREVIA.Mercury.DataObjects.WebSales" +
                "&Namespace=CYREVIA.Mercury.DataObjects&EntityLookupClass=User&EntityLookupMethod=GetUserString&Id=abc").Result;
            string lHtml = lLookup.Content.ReadAsStringAsync().Result;

            Assert.Equal(HttpStatusCode.OK, lLookup.StatusCode);
            Assert.Contains("<h2>Mercury</h2>", lHtml);
            Assert.Contains("<p id=\"Error\">Input string was not in a correct format.</p>", lHtml);
        }
    }
}
