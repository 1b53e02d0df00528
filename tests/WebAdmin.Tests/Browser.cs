using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

namespace WebAdmin.Tests
{
    /// <summary>The administrator's browser on one page: posts its form back as its buttons, image
    /// buttons and links do (controls named by the end of their names), following redirects.</summary>
    internal sealed class Browser
    {
        private readonly SiteFixture gSite;
        private readonly HttpClient gClient;

        public string Url { get; private set; }
        public string Html { get; private set; }
        public string ContentType { get; private set; }

        /// <summary>The page's alert() messages, one a line.</summary>
        public string Alerts
        {
            get
            {
                List<string> lAlerts = new List<string>();
                foreach (Match lAlert in Regex.Matches(Html, "alert\\(\"(.*?)\"\\);"))
                    lAlerts.Add(Regex.Unescape(lAlert.Groups[1].Value));
                return string.Join("\n", lAlerts);
            }
        }

        public Browser(SiteFixture pSite, string pPage)
        {
            gSite = pSite;
            gClient = pSite.NewClient();
            Assert.Equal(HttpStatusCode.Found, gClient.GetAsync(SignIn.Program.Link(pSite.Url, "ADMIN", "admin", pPage)).Result.StatusCode);
            Open(pPage);
        }

        public Browser Open(string pPage)
        {
            return Follow(gClient.GetAsync(gSite.Url + pPage).Result, gSite.Url + pPage);
        }

        public Browser Click(string pButton, params string[] pValues)
        {
            return Follow(Post(pValues, Name(pButton), "x"), Url);
        }

        public Browser ClickImage(string pButton, params string[] pValues)
        {
            return Follow(Post(pValues, Name(pButton) + ".x", "1", Name(pButton) + ".y", "1"), Url);
        }

        public Browser PostBack(string pTarget, string pArgument, params string[] pValues)
        {
            return Follow(Post(pValues, "__EVENTTARGET", Name(pTarget), "__EVENTARGUMENT", pArgument), Url);
        }

        /// <summary>Where the postback sends the browser.</summary>
        public Uri PostBackRedirect(string pTarget, string pArgument)
        {
            HttpResponseMessage lResponse = Post(new string[0], "__EVENTTARGET", Name(pTarget), "__EVENTARGUMENT", pArgument);
            Assert.Equal(HttpStatusCode.Found, lResponse.StatusCode);
            return lResponse.Headers.Location;
        }

        private string Name(string pEnd)
        {
            Match lName = Regex.Match(Html, "name=\"([^\"]*" + Regex.Escape(pEnd) + ")\"");
            if (lName.Success) return lName.Groups[1].Value;
            return Regex.Match(Html, "__doPostBack\\(&#39;([^&]*" + Regex.Escape(pEnd) + ")&#39;").Groups[1].Value;
        }

        /// <summary>The form's fields as the page rendered them, pValues ("end of name=value") set, and pSend.</summary>
        private HttpResponseMessage Post(string[] pValues, params string[] pSend)
        {
            Dictionary<string, string> lFields = new Dictionary<string, string>();
            foreach (Match lInput in Regex.Matches(Html, "<input [^>]*>"))
            {
                string lName = Attribute(lInput.Value, "name"), lType = Attribute(lInput.Value, "type");
                if (lName != null && lType != "submit" && lType != "image" && !lInput.Value.Contains("disabled=\""))
                    lFields[lName] = WebUtility.HtmlDecode(Attribute(lInput.Value, "value") ?? "");
            }
            foreach (Match lSelect in Regex.Matches(Html, "<select [^>]*name=\"([^\"]*)\"[^>]*>(.*?)</select>", RegexOptions.Singleline))
            {
                Match lOption = Regex.Match(lSelect.Groups[2].Value, "<option selected=\"selected\" value=\"([^\"]*)\"");
                if (!lOption.Success && !lSelect.Value.Contains("multiple=")) lOption = Regex.Match(lSelect.Groups[2].Value, "<option value=\"([^\"]*)\"");
                if (lOption.Success) lFields[lSelect.Groups[1].Value] = WebUtility.HtmlDecode(lOption.Groups[1].Value);
            }
            foreach (string lValue in pValues)
            {
                string[] lPair = lValue.Split(new[] { '=' }, 2);
                lFields[Name(lPair[0])] = lPair[1];
            }
            for (int i = 0; i < pSend.Length; i += 2)
                lFields[pSend[i]] = pSend[i + 1];
            string lAction = WebUtility.HtmlDecode(Regex.Match(Html, "<form [^>]*action=\"([^\"]*)\"").Groups[1].Value);
            return gClient.PostAsync(new Uri(new Uri(Url), lAction), new FormUrlEncodedContent(lFields)).Result;
        }

        private static string Attribute(string pTag, string pName)
        {
            Match lValue = Regex.Match(pTag, " " + pName + "=\"([^\"]*)\"");
            return lValue.Success ? lValue.Groups[1].Value : null;
        }

        private Browser Follow(HttpResponseMessage pResponse, string pUrl)
        {
            while (pResponse.StatusCode == HttpStatusCode.Found)
            {
                pUrl = new Uri(new Uri(pUrl), pResponse.Headers.Location).ToString();
                pResponse = gClient.GetAsync(pUrl).Result;
            }
            Assert.Equal(HttpStatusCode.OK, pResponse.StatusCode);
            Url = pUrl;
            ContentType = pResponse.Content.Headers.ContentType == null ? null : pResponse.Content.Headers.ContentType.MediaType;
            if (ContentType == "text/html")
                Html = pResponse.Content.ReadAsStringAsync().Result;
            return this;
        }
    }

    /// <summary>The site's database, for a test that puts in place the rows it changes.</summary>
    internal static class SiteDatabase
    {
        /// <summary>Runs SQL on the site's database (the mariadb client): puts in place a row a test deletes.</summary>
        public static void Run(string pStatements)
        {
            ProcessStartInfo lInfo = new ProcessStartInfo("mariadb", "--no-defaults -h127.0.0.1 -P" + (Environment.GetEnvironmentVariable("MERCURY_DB_PORT") ?? "13306") + " -umercury -pmercury mercury")
            { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardError = true };
            using (Process lProcess = Process.Start(lInfo))
            {
                lProcess.StandardInput.Write(pStatements);
                lProcess.StandardInput.Close();
                string lError = lProcess.StandardError.ReadToEnd();
                lProcess.WaitForExit();
                Assert.True(lProcess.ExitCode == 0, lError);
            }
        }
    }
}
