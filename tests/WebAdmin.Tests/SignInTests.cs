using System.Net;
using System.Net.Http;
using Xunit;

namespace WebAdmin.Tests
{
    /// <summary>Signing in through LoginRedirect.aspx with the link of the sign-in system
    /// (stubs/SignIn), as the administrator of db/138_web.sql (ADMIN / admin).</summary>
    public class SignInTests : IClassFixture<SiteFixture>
    {
        // A page of the site that wants a signed-in user.
        private const string ProtectedPage = "Seltefen/Default.aspx";
        private readonly SiteFixture gSite;

        public SignInTests(SiteFixture pSite)
        {
            gSite = pSite;
        }

        private HttpResponseMessage Get(HttpClient pBrowser, string pUrl)
        {
            return pBrowser.GetAsync(pUrl).Result;
        }

        private static void AssertRefused(HttpResponseMessage pResponse)
        {
            Assert.NotEqual(HttpStatusCode.OK, pResponse.StatusCode);
            Assert.True((int)pResponse.StatusCode < 500, "server error: " + pResponse.Content.ReadAsStringAsync().Result);
        }

        [Fact]
        public void RightPasswordSetsTheSessionUserAndRedirectsToPageRedirect()
        {
            HttpClient lBrowser = gSite.NewClient();
            HttpResponseMessage lSignIn = Get(lBrowser, SignIn.Program.Link(gSite.Url, "ADMIN", "admin", ProtectedPage));

            Assert.Equal(HttpStatusCode.Found, lSignIn.StatusCode);
            Assert.Contains(ProtectedPage + "?_PageBack=", lSignIn.Headers.Location.OriginalString);
            Assert.Equal(HttpStatusCode.OK, Get(lBrowser, gSite.Url + ProtectedPage).StatusCode);
        }

        [Fact]
        public void WrongPasswordNeitherRedirectsNorSignsIn()
        {
            HttpClient lBrowser = gSite.NewClient();
            HttpResponseMessage lSignIn = Get(lBrowser, SignIn.Program.Link(gSite.Url, "ADMIN", "wrong", ProtectedPage));

            Assert.Equal(HttpStatusCode.OK, lSignIn.StatusCode);
            AssertRefused(Get(lBrowser, gSite.Url + ProtectedPage));
        }

        [Fact]
        public void PageWithoutSessionUserIsRefused()
        {
            AssertRefused(Get(gSite.NewClient(), gSite.Url + ProtectedPage));
        }
    }
}
