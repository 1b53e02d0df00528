using System.Net;
using System.Net.Http;
using Xunit;

namespace WebAdmin.Tests
{
    /// <summary>Signing in through LoginRedirect.aspx with the link of the sign-in system
    /// (stubs/SignIn), as the administrator of db/138_web.sql (ADMIN / admin).</summary>
    [Collection("Site")]
    public class SignInTests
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

        // Refused: 401, as the site is set up (no WebSiteWebAdmin to send the browser to).
        private static void AssertRefused(HttpResponseMessage pResponse)
        {
            Assert.Equal(HttpStatusCode.Unauthorized, pResponse.StatusCode);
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
