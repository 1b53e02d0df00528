using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace WebAdmin.Tests
{
    /// <summary>A signed-in browser on one page: posts the page's form back as a browser does (every field
    /// with its value, some changed), and keeps the answer (its HTML, alerts and redirect).</summary>
    internal sealed class Browser
    {
        private readonly HttpClient gClient;
        private readonly string gUrl;
        private string gAddress;
        private Tuple<string, string, byte[]> gFile;
        public string Html;
        public string Location;

        public Browser(SiteFixture pSite, string pPage)
        {
            gClient = pSite.NewClient();
            gUrl = pSite.Url;
            Assert.Equal(HttpStatusCode.Found, gClient.GetAsync(SignIn.Program.Link(gUrl, "ADMIN", "admin", pPage)).Result.StatusCode);
            Open(pPage);
        }

        public List<string> Alerts
        {
            get { return Regex.Matches(Html, "alert\\(\"(.*?)\"\\);").Cast<Match>().Select(m => m.Groups[1].Value).ToList(); }
        }

        public Browser Open(string pPage)
        {
            gAddress = new Uri(new Uri(gUrl), pPage).ToString();
            return Keep(gClient.GetAsync(gAddress).Result);
        }

        /// <summary>The answer of an asynchronous call of the page's script (a POST of pBody, else a GET).</summary>
        public string Send(string pPage, string pBody)
        {
            HttpResponseMessage lAnswer = pBody == null ? gClient.GetAsync(gUrl + pPage).Result
                : gClient.PostAsync(gUrl + pPage, new StringContent(pBody, Encoding.UTF8, "text/plain")).Result;
            Assert.Equal(HttpStatusCode.OK, lAnswer.StatusCode);
            return lAnswer.Content.ReadAsStringAsync().Result;
        }

        /// <summary>The value of the field whose name ends with pName (a select's chosen option).</summary>
        public string Value(string pName)
        {
            return WebUtility.HtmlDecode(Fields().Last(f => f.Key.EndsWith(pName)).Value);
        }

        /// <summary>Clicks the button (or image button) whose name ends with pButton.</summary>
        public Browser Click(string pButton, params string[] pSets)
        {
            string lName = Regex.Match(Html, "name=\"([^\"]*" + Regex.Escape(pButton) + ")\"").Groups[1].Value;
            bool lImage = Regex.IsMatch(Html, "<input type=\"image\" name=\"" + Regex.Escape(lName) + "\"");
            return Post(pSets, lImage ? new[] { lName + ".x=1", lName + ".y=1" } : new[] { lName + "=" + pButton });
        }

        /// <summary>Clicks pButton sending pContent as file pFileName in the upload field whose name ends with
        /// pField (a multipart post, as a browser sends a form holding a file).</summary>
        public Browser Upload(string pButton, string pField, string pFileName, byte[] pContent, params string[] pSets)
        {
            gFile = Tuple.Create(Regex.Match(Html, "name=\"([^\"]*" + Regex.Escape(pField) + ")\"").Groups[1].Value, pFileName, pContent);
            try { return Click(pButton, pSets); }
            finally { gFile = null; }
        }

        /// <summary>Raises __doPostBack(target, argument) of the control whose id ends with pTarget.</summary>
        public Browser Raise(string pTarget, string pArgument, params string[] pSets)
        {
            string lTarget = Regex.Match(Html, "name=\"([^\"]*\\$" + Regex.Escape(pTarget) + ")\"|id=\"ctl00_ContentPlaceHolder1_" + pTarget + "\"").Groups[1].Value;
            if (lTarget.Length == 0) lTarget = "ctl00$ContentPlaceHolder1$" + pTarget;
            return Post(pSets, new[] { "__EVENTTARGET=" + lTarget, "__EVENTARGUMENT=" + pArgument });
        }

        private Browser Post(string[] pSets, string[] pExtra)
        {
            List<KeyValuePair<string, string>> lFields = Fields();
            foreach (string lSet in pSets.Concat(pExtra))
            {
                string lKey = lSet.Substring(0, lSet.IndexOf('=')), lValue = lSet.Substring(lSet.IndexOf('=') + 1);
                int lAt = lFields.FindIndex(f => f.Key.EndsWith(lKey));
                if (lAt >= 0) lFields[lAt] = new KeyValuePair<string, string>(lFields[lAt].Key, lValue);
                else lFields.Add(new KeyValuePair<string, string>(lKey, lValue));
            }
            string lAction = WebUtility.HtmlDecode(Regex.Match(Html, "<form[^>]*action=\"([^\"]*)\"").Groups[1].Value);
            gAddress = new Uri(new Uri(gAddress), lAction).ToString();
            if (gFile == null)
                return Keep(gClient.PostAsync(gAddress, new FormUrlEncodedContent(lFields)).Result);
            MultipartFormDataContent lForm = new MultipartFormDataContent();
            // as a browser sends them: names quoted (Mono's System.Web reads no other), a field with no Content-Type
            foreach (KeyValuePair<string, string> lField in lFields)
            {
                StringContent lValue = new StringContent(lField.Value);
                lValue.Headers.ContentType = null;
                lForm.Add(lValue, "\"" + lField.Key + "\"");
            }
            ByteArrayContent lFile = new ByteArrayContent(gFile.Item3);
            lFile.Headers.ContentDisposition = new ContentDispositionHeaderValue("form-data") { Name = "\"" + gFile.Item1 + "\"", FileName = "\"" + gFile.Item2 + "\"" };
            lForm.Add(lFile);
            return Keep(gClient.PostAsync(gAddress, lForm).Result);
        }

        private Browser Keep(HttpResponseMessage pAnswer)
        {
            Html = pAnswer.Content.ReadAsStringAsync().Result;
            Location = pAnswer.Headers.Location == null ? null : pAnswer.Headers.Location.ToString();
            Assert.True(pAnswer.StatusCode == HttpStatusCode.OK || pAnswer.StatusCode == HttpStatusCode.Found, Html);
            return this;
        }

        /// <summary>The form's fields as a browser sends them: inputs (checked boxes only, no buttons)
        /// and single selects with their chosen option.</summary>
        private List<KeyValuePair<string, string>> Fields()
        {
            List<KeyValuePair<string, string>> lFields = new List<KeyValuePair<string, string>>();
            foreach (Match lInput in Regex.Matches(Html, "<input[^>]*>"))
            {
                string lName = Attribute(lInput.Value, "name"), lType = Attribute(lInput.Value, "type") ?? "text";
                if (lName == null || lType == "submit" || lType == "button" || lType == "image") continue;
                if ((lType == "checkbox" || lType == "radio") && !lInput.Value.Contains("checked")) continue;
                lFields.Add(new KeyValuePair<string, string>(lName, WebUtility.HtmlDecode(Attribute(lInput.Value, "value") ?? "")));
            }
            foreach (Match lSelect in Regex.Matches(Html, "<select([^>]*)>(.*?)</select>", RegexOptions.Singleline))
            {
                if (lSelect.Groups[1].Value.Contains("multiple")) continue;
                Match lOption = Regex.Match(lSelect.Groups[2].Value, "<option selected=\"selected\" value=\"([^\"]*)\"");
                if (!lOption.Success) lOption = Regex.Match(lSelect.Groups[2].Value, "<option[^>]*value=\"([^\"]*)\"");
                lFields.Add(new KeyValuePair<string, string>(Attribute(lSelect.Value, "name"), WebUtility.HtmlDecode(lOption.Groups[1].Value)));
            }
            return lFields;
        }

        private static string Attribute(string pTag, string pName)
        {
            Match lMatch = Regex.Match(pTag, "\\s" + pName + "=\"([^\"]*)\"");
            return lMatch.Success ? lMatch.Groups[1].Value : null;
        }
    }

    /// <summary>The site's database, for a test that puts in place the rows it changes.</summary>
    internal static class SiteDatabase
    {
        /// <summary>Runs SQL on the site's database (the mariadb client): puts in place a row a test deletes.</summary>
        public static void Run(string pStatements)
        {
            Client(pStatements, "");
        }

        /// <summary>The first value a query gives (text, "" for none): what a page wrote where no page shows it.</summary>
        public static string Value(string pQuery)
        {
            return Client(pQuery, " -N -B").Split('\n')[0];
        }

        private static string Client(string pStatements, string pOptions)
        {
            ProcessStartInfo lInfo = new ProcessStartInfo("mariadb", "--no-defaults -h127.0.0.1 -P" + (Environment.GetEnvironmentVariable("MERCURY_DB_PORT") ?? "13306") + " -umercury -pmercury mercury" + pOptions)
            { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true };
            using (Process lProcess = Process.Start(lInfo))
            {
                lProcess.StandardInput.Write(pStatements);
                lProcess.StandardInput.Close();
                string lOutput = lProcess.StandardOutput.ReadToEnd();
                string lError = lProcess.StandardError.ReadToEnd();
                lProcess.WaitForExit();
                Assert.True(lProcess.ExitCode == 0, lError);
                return lOutput;
            }
        }
    }
}
