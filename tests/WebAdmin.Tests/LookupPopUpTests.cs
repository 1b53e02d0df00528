using System.Net;
using System.Net.Http;
using Xunit;

namespace WebAdmin.Tests
{
    /// <summary>Shared lookup pop-ups (area A02): the line-detail pop-up lists the active line details of
    /// db/150_popups.sql with their provider, each selectable into the calling form's fields.</summary>
    [Collection("Site")]
    public class LookupPopUpTests
    {
        private const string PopUp = "Seltefen/LineConnection/LineDetailsSearchPopUp.aspx";
        private readonly SiteFixture gSite;

        public LookupPopUpTests(SiteFixture pSite)
        {
            gSite = pSite;
        }

        [Fact]
        public void LineDetailsPopUpListsActiveDetailsSelectableIntoTheParentFields()
        {
            HttpClient lBrowser = gSite.NewClient();
            Assert.Equal(HttpStatusCode.Found, lBrowser.GetAsync(SignIn.Program.Link(gSite.Url, "ADMIN", "admin", PopUp)).Result.StatusCode);

            HttpResponseMessage lList = lBrowser.GetAsync(gSite.Url + PopUp + "?ParentFieldId=txtLineId&ParentFieldText=txtLineDesc").Result;
            string lHtml = lList.Content.ReadAsStringAsync().Result;

            Assert.Equal(HttpStatusCode.OK, lList.StatusCode);
            Assert.Contains("SelectValue(&#39;110&#39;,&#39;CENTRO - AEROPORTO (VOLTA)&#39;,&#39;txtLineId&#39;,&#39;txtLineDesc&#39;);", lHtml);
            Assert.Contains("<td>110</td><td>CENTRO - AEROPORTO (VOLTA)</td><td>VIACAO CENTRAL</td><td>1</td>", lHtml);
            Assert.DoesNotContain("(EXTINTA)", lHtml);
        }
    }
}
