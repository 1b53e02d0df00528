using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using Xunit;

namespace WebAdmin.Tests
{
    /// <summary>The test classes share one site: it starts once for them all.</summary>
    [CollectionDefinition("Site")]
    public sealed class SiteCollection : ICollectionFixture<SiteFixture> { }

    /// <summary>The site at 127.0.0.1 ($MERCURY_WEB_PORT, 8088): started with start.sh --no-build
    /// when nothing answers there, and stopped again afterwards.</summary>
    public sealed class SiteFixture : IDisposable
    {
        public readonly string Url;
        private readonly string gRoot;
        private readonly bool gStarted;

        public SiteFixture()
        {
            Url = "http://127.0.0.1:" + (Environment.GetEnvironmentVariable("MERCURY_WEB_PORT") ?? "8088") + "/";
            if (!Answers())
            {
                gRoot = Root();
                StartSh("--no-build");
                gStarted = true;
            }
        }

        /// <summary>The repository: the folder above the tests' bin/ that holds start.sh.</summary>
        public static string Root()
        {
            string lRoot = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(lRoot, "start.sh")))
                lRoot = Path.GetDirectoryName(lRoot.TrimEnd('/'));
            return lRoot;
        }

        private bool Answers()
        {
            try
            {
                using (HttpResponseMessage lResponse = NewClient().GetAsync(Url + "LoginRedirect.aspx").Result)
                    return (int)lResponse.StatusCode < 500;
            }
            catch (AggregateException) { return false; }
        }

        private void StartSh(string pArgument)
        {
            ProcessStartInfo lInfo = new ProcessStartInfo("bash", "start.sh " + pArgument)
            { WorkingDirectory = gRoot, UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            using (Process lProcess = Process.Start(lInfo))
            {
                string lOutput = lProcess.StandardOutput.ReadToEnd() + lProcess.StandardError.ReadToEnd();
                lProcess.WaitForExit();
                if (lProcess.ExitCode != 0)
                    throw new InvalidOperationException("start.sh " + pArgument + " failed:\n" + lOutput);
            }
        }

        /// <summary>A browser of its own: its own session cookie, redirects not followed.</summary>
        public HttpClient NewClient()
        {
            return new HttpClient(new HttpClientHandler { AllowAutoRedirect = false, CookieContainer = new CookieContainer() });
        }

        /// <summary>A browser of its own signed in as the administrator (ADMIN / admin) through the sign-in
        /// system's link, which would send it on to pPage.</summary>
        public HttpClient SignedIn(string pPage)
        {
            HttpClient lClient = NewClient();
            Assert.Equal(HttpStatusCode.Found, lClient.GetAsync(SignIn.Program.Link(Url, "ADMIN", "admin", pPage)).Result.StatusCode);
            return lClient;
        }

        public void Dispose()
        {
            if (gStarted)
                StartSh("stop");
        }
    }
}
