using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Text.RegularExpressions;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using Xunit;

namespace WebAdmin.Tests
{
    /// <summary>A signed-in browser on one page: posts the page's form back as a browser does (its fields
    /// with their values, some changed, and the button clicked or the event raised), follows the redirects
    /// and keeps the answer (its HTML and alerts, and where it redirected to). Controls and fields are
    /// named by the end of their names (or of their client ids).</summary>
    internal sealed class Browser
    {
        private readonly HttpClient gClient;
        private readonly string gSite;
        private Tuple<string, string, byte[]> gFile;
        /// <summary>The address of the page (the last one a redirect led to).</summary>
        public string Url;
        public string Html;
        /// <summary>Where the last answer redirected the browser (null when it did not).</summary>
        public string Location;
        /// <summary>The media type of the last answer.</summary>
        public string ContentType;

        public Browser(SiteFixture pSite, string pPage) : this(pSite.SignedIn(pPage), pSite.Url, pPage) { }

        /// <summary>A pop-up window of this browser (the same session) on pPage.</summary>
        public Browser(Browser pOpener, string pPage) : this(pOpener.gClient, pOpener.gSite, pPage) { }

        private Browser(HttpClient pClient, string pSite, string pPage)
        {
            gClient = pClient;
            gSite = pSite;
            Open(pPage);
        }

        public List<string> Alerts
        {
            get { return Regex.Matches(Html, "alert\\(\"(.*?)\"\\);").Cast<Match>().Select(m => m.Groups[1].Value).ToList(); }
        }

        public Browser Open(string pPage)
        {
            Url = new Uri(new Uri(gSite), pPage).ToString();
            return Keep(gClient.GetAsync(Url).Result);
        }

        /// <summary>This browser, which the last answer must have redirected (it shows the page it was sent to).</summary>
        public Browser Redirected()
        {
            Assert.NotNull(Location);
            return this;
        }

        /// <summary>The answer of an asynchronous call of the page's script (a POST of pBody, else a GET).</summary>
        public string Send(string pPage, string pBody)
        {
            HttpResponseMessage lAnswer = pBody == null ? gClient.GetAsync(gSite + pPage).Result
                : gClient.PostAsync(gSite + pPage, new StringContent(pBody, Encoding.UTF8, "text/plain")).Result;
            Assert.Equal(HttpStatusCode.OK, lAnswer.StatusCode);
            return lAnswer.Content.ReadAsStringAsync().Result;
        }

        /// <summary>The value of the field whose name ends with pName (a select's chosen option).</summary>
        public string Value(string pName)
        {
            return WebUtility.HtmlDecode(Fields(true).Last(f => f.Key.EndsWith(pName)).Value);
        }

        /// <summary>Clicks the control pControl: a button or image button, else a link or an auto-postback
        /// control (its postback), with the fields pSets ("name=value"; "name=" unchecks a box).</summary>
        public Browser Click(string pControl, params string[] pSets)
        {
            string lName = Name(pControl);
            string lInput = Regex.Match(Html, "<input[^>]*\\sname=\"" + Regex.Escape(lName) + "\"[^>]*>").Value;
            string lType = Attribute(lInput, "type");
            if (lType == "image")
                return Post(pSets, lName + ".x=1", lName + ".y=1");
            if (lType == "submit")
                return Post(pSets, lName + "=" + WebUtility.HtmlDecode(Attribute(lInput, "value") ?? ""));
            return Raise(lName, "", pSets);
        }

        /// <summary>Clicks pButton sending pContent as file pFileName in the upload field whose name ends with
        /// pField (a multipart post, as a browser sends a form holding a file).</summary>
        public Browser Upload(string pButton, string pField, string pFileName, byte[] pContent, params string[] pSets)
        {
            gFile = Tuple.Create(Name(pField), pFileName, pContent);
            try { return Click(pButton, pSets); }
            finally { gFile = null; }
        }

        /// <summary>Raises __doPostBack(target, argument) of the control pTarget.</summary>
        public Browser Raise(string pTarget, string pArgument, params string[] pSets)
        {
            return Post(pSets, "__EVENTTARGET=" + Name(pTarget), "__EVENTARGUMENT=" + pArgument);
        }

        /// <summary>The grid row (its tr) that shows pText, in the grid whose id ends with pGrid if one is named.</summary>
        public string Row(string pText, string pGrid = null)
        {
            string lHtml = pGrid == null ? Html : Regex.Match(Html, "<table[^>]*id=\"[^\"]*_" + pGrid + "\".*?</table>", RegexOptions.Singleline).Value;
            Match lRow = Regex.Matches(lHtml, "<tr[^>]*>.*?</tr>", RegexOptions.Singleline).Cast<Match>().FirstOrDefault(m => m.Value.Contains(pText));
            Assert.True(lRow != null, "no row with " + pText);
            return lRow.Value;
        }

        /// <summary>The name of the control pControl (the end of its name or postback target) in the row that shows pText.</summary>
        public string RowControl(string pText, string pControl, string pGrid = null)
        {
            return Regex.Match(Row(pText, pGrid), "(?:\\sname=\"|__doPostBack\\(&#39;)([^\"&]*\\$" + Regex.Escape(pControl) + ")[\"&]").Groups[1].Value;
        }

        /// <summary>Raises the grid command pCommand ("Edit", its postback "Edit$row") of the row that shows pText.</summary>
        public Browser RowCommand(string pText, string pCommand)
        {
            Match lLink = Regex.Match(Row(pText), "__doPostBack\\(&#39;([^&]*)&#39;,&#39;(" + pCommand + "\\$\\d+)&#39;\\)");
            Assert.True(lLink.Success, "no " + pCommand + " in the row with " + pText);
            return Raise(lLink.Groups[1].Value, lLink.Groups[2].Value);
        }

        /// <summary>The value of the option pText of the select pSelect ("" when it has none).</summary>
        public string Option(string pSelect, string pText)
        {
            string lOptions = Regex.Match(Html, "<select[^>]*name=\"[^\"]*" + pSelect + "\"[^>]*>(.*?)</select>", RegexOptions.Singleline).Groups[1].Value;
            return Regex.Match(lOptions, "<option[^>]*value=\"([^\"]*)\">" + Regex.Escape(pText) + "</option>").Groups[1].Value;
        }

        /// <summary>The form's fields with pSets (their names' ends) set, and pFields as they are, posted to its action.</summary>
        private Browser Post(string[] pSets, params string[] pFields)
        {
            List<KeyValuePair<string, string>> lFields = Fields(false);
            foreach (string lSet in pSets)
                Set(lFields, Name(lSet.Substring(0, lSet.IndexOf('='))), lSet.Substring(lSet.IndexOf('=') + 1));
            foreach (string lField in pFields)
                Set(lFields, lField.Substring(0, lField.IndexOf('=')), lField.Substring(lField.IndexOf('=') + 1));
            string lAction = WebUtility.HtmlDecode(Regex.Match(Html, "<form[^>]*action=\"([^\"]*)\"").Groups[1].Value);
            Url = new Uri(new Uri(Url), lAction).ToString();
            if (gFile == null)
                return Keep(gClient.PostAsync(Url, new FormUrlEncodedContent(lFields)).Result);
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
            return Keep(gClient.PostAsync(Url, lForm).Result);
        }

        /// <summary>Sets the field pName to pValue ("" for a box: unchecked).</summary>
        private void Set(List<KeyValuePair<string, string>> pFields, string pName, string pValue)
        {
            pFields.RemoveAll(f => f.Key == pName);
            if (pValue.Length > 0 || Attribute(Regex.Match(Html, "<input[^>]*\\sname=\"" + Regex.Escape(pName) + "\"[^>]*>").Value, "type") != "checkbox")
                pFields.Add(new KeyValuePair<string, string>(pName, pValue));
        }

        /// <summary>Keeps the answer (a page or a redirect, which it follows), which must not be the site's error page.</summary>
        private Browser Keep(HttpResponseMessage pAnswer)
        {
            Assert.True(pAnswer.StatusCode == HttpStatusCode.OK || pAnswer.StatusCode == HttpStatusCode.Found, pAnswer.Content.ReadAsStringAsync().Result);
            Location = pAnswer.Headers.Location == null ? null : pAnswer.Headers.Location.OriginalString;
            while (pAnswer.StatusCode == HttpStatusCode.Found)
            {
                Url = new Uri(new Uri(Url), pAnswer.Headers.Location).ToString();
                pAnswer = gClient.GetAsync(Url).Result;
            }
            Html = pAnswer.Content.ReadAsStringAsync().Result;
            ContentType = pAnswer.Content.Headers.ContentType == null ? null : pAnswer.Content.Headers.ContentType.MediaType;
            Assert.DoesNotContain("id=\"Error\"", Html);
            return this;
        }

        /// <summary>The full name of a field or postback target on the page: the one ending with "$" + pEnd, else
        /// with pEnd, else the one whose client id (its name with '_' for '$') ends with pEnd.</summary>
        private string Name(string pEnd)
        {
            List<string> lNames = Regex.Matches(Html, "\\sname=\"([^\"]*)\"|__doPostBack\\(\\\\?(?:&#39;|')([^&'\\\\]*)").Cast<Match>()
                .Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value).ToList();
            string lName = lNames.FirstOrDefault(n => n == pEnd || n.EndsWith("$" + pEnd)) ?? lNames.FirstOrDefault(n => n.EndsWith(pEnd))
                ?? lNames.FirstOrDefault(n => n.Replace('$', '_').EndsWith(pEnd.Replace('$', '_')));
            Assert.True(lName != null, "no control " + pEnd + " on " + Url);
            return lName;
        }

        /// <summary>The form's fields as a browser sends them: inputs (no buttons, checked boxes only) and the
        /// chosen options of the selects (a single one's first when none is chosen); the disabled ones too if pDisabled.</summary>
        private List<KeyValuePair<string, string>> Fields(bool pDisabled)
        {
            List<KeyValuePair<string, string>> lFields = new List<KeyValuePair<string, string>>();
            foreach (Match lInput in Regex.Matches(Html, "<input[^>]*>"))
            {
                string lTag = lInput.Value, lName = Attribute(lTag, "name"), lType = Attribute(lTag, "type") ?? "text";
                if (lName == null || (!pDisabled && lTag.Contains("disabled=\"disabled\"")) || lType == "submit" || lType == "button" || lType == "image") continue;
                if ((lType == "checkbox" || lType == "radio") && !lTag.Contains("checked=\"checked\"")) continue;
                lFields.Add(new KeyValuePair<string, string>(lName, WebUtility.HtmlDecode(Attribute(lTag, "value") ?? (lType == "checkbox" ? "on" : ""))));
            }
            foreach (Match lSelect in Regex.Matches(Html, "(<select[^>]*>)(.*?)</select>", RegexOptions.Singleline))
            {
                string lTag = lSelect.Groups[1].Value;
                if (!pDisabled && lTag.Contains("disabled=\"disabled\"")) continue;
                List<string> lOptions = Regex.Matches(lSelect.Groups[2].Value, "<option[^>]*>").Cast<Match>().Select(m => m.Value).ToList();
                List<string> lChosen = lOptions.Where(o => o.Contains("selected=\"selected\"")).ToList();
                bool lList = lTag.Contains("multiple") || Regex.IsMatch(lTag, "\\ssize=\"([2-9]|\\d\\d+)\"");
                if (!lList)
                    lChosen = lChosen.Concat(lOptions).Take(1).ToList();
                foreach (string lOption in lChosen)
                    lFields.Add(new KeyValuePair<string, string>(Attribute(lTag, "name"), WebUtility.HtmlDecode(Attribute(lOption, "value") ?? "")));
            }
            return lFields;
        }

        private static string Attribute(string pTag, string pName)
        {
            Match lMatch = Regex.Match(pTag, "\\s" + pName + "=\"([^\"]*)\"");
            return lMatch.Success ? lMatch.Groups[1].Value : null;
        }
    }

    /// <summary>The site's database, for a test that puts in place the rows it changes or reads what a page wrote.</summary>
    internal static class SiteDatabase
    {
        private static readonly string gPort = Environment.GetEnvironmentVariable("MERCURY_DB_PORT") ?? "13306";

        /// <summary>Runs SQL statements on the site's database (the mariadb client): puts in place a row a test changes.</summary>
        public static void Run(params string[] pStatements)
        {
            Client(string.Join("\n", pStatements.Select(s => s.TrimEnd().EndsWith(";") ? s : s + ";")), "");
        }

        /// <summary>The first value a query gives (text, "" for none): what a page wrote where no page shows it.</summary>
        public static string Value(string pQuery)
        {
            return Client(pQuery, " -N -B").Split('\n')[0];
        }

        /// <summary>The rows a query gives, their values typed as the site's data layer reads them.</summary>
        public static DataTable Query(string pQuery)
        {
            ConnectionInfo lConn = new ConnectionInfo("Data Source=127.0.0.1;Port=" + gPort + ";Database=mercury;User ID=mercury;Password=mercury",
                (int)DataBaseType.Oracle, CultureInfo.InvariantCulture);
            return new SelectCommand(pQuery).ReturnData(Instance.CreateDatabase(lConn));
        }

        private static string Client(string pStatements, string pOptions)
        {
            ProcessStartInfo lInfo = new ProcessStartInfo("mariadb", "--no-defaults -h127.0.0.1 -P" + gPort + " -umercury -pmercury mercury" + pOptions)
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

    /// <summary>What tells this run's rows from those of earlier runs.</summary>
    internal static class TestRun
    {
        /// <summary>The last pDigits digits of the clock's milliseconds: a number no recent run has had
        /// (9 digits turn over every 11 days, 6 every 16 minutes).</summary>
        public static long Unique(int pDigits = 9)
        {
            return DateTime.Now.Ticks / 10000 % (long)Math.Pow(10, pDigits);
        }
    }
}
