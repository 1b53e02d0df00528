using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace WebAdmin.Tests
{
    /// <summary>Validator configuration, displays and SAMs (area A06): the jobs of the pages under
    /// Seltefen/Admin/Images, Seltefen/Admin/Sam and Seltefen/Admin/ValidatorSys on the rows of db/106_images.sql
    /// and db/140_validators.sql. Rows that a test changes are its own (a new one, or a seeded one no other
    /// test reads), so the tests can run again on the same database.</summary>
    [Collection("Site")]
    public class ImagesTests
    {
        private const string ListPage = "Seltefen/Admin/Images/ImagesList.aspx";
        private const string ImageForm = "Seltefen/Admin/Images/ImagesForm.aspx";
        private const string SamValidity = "Seltefen/Admin/Sam/SamValidityForm.aspx";
        private const string SamProviders = "Seltefen/Admin/Sam/SamXTransportProvidersForm.aspx";
        private const string SysList = "Seltefen/Admin/ValidatorSys/ValidatorSysList.aspx";
        private const string SysForm = "Seltefen/Admin/ValidatorSys/ValidatorSysForm.aspx";
        private const string SysProviders = "Seltefen/Admin/ValidatorSys/ValidatorSysXTranspProvForm.aspx";
        private const string SysDisplays = "Seltefen/Admin/ValidatorSys/ValidatorSysXDisplaysMTForm.aspx";
        private const string SysSections = "Seltefen/Admin/ValidatorSys/ValidatorSysXLineXSectionForm.aspx";
        private const string DisplayForm = "Seltefen/Admin/ValidatorSys/ValidatorDisplayForm.aspx";
        private const string DisplayAsync = "Seltefen/Admin/ValidatorSys/ValidatorDisplayForm_Async.aspx";
        private readonly SiteFixture gSite;

        public ImagesTests(SiteFixture pSite)
        {
            gSite = pSite;
        }

        /// <summary>A number no earlier run used, to tell this run's values apart.</summary>
        private static string Fresh(int pDigits)
        {
            return (DateTime.Now.Ticks / 10000 % (long)Math.Pow(10, pDigits)).ToString();
        }

        [Fact]
        public void ImageListShowsTheSeededImageWithItsType()
        {
            HttpClient lBrowser = gSite.NewClient();
            Assert.Equal(HttpStatusCode.Found, lBrowser.GetAsync(SignIn.Program.Link(gSite.Url, "ADMIN", "admin", ListPage)).Result.StatusCode);

            HttpResponseMessage lList = lBrowser.GetAsync(gSite.Url + ListPage).Result;
            string lHtml = lList.Content.ReadAsStringAsync().Result;

            Assert.Equal(HttpStatusCode.OK, lList.StatusCode);
            Assert.Contains("id=\"ctl00_ContentPlaceHolder1_grdImages\"", lHtml);
            Assert.Contains("<td>1</td><td>LOGO DA CIDADE</td><td>FUNDO DE VALIDADOR</td>", lHtml);
        }

        [Fact]
        public void ImageListFilterKeepsOnlyTheMatchingImages()
        {
            Browser lList = new Browser(gSite, ListPage).Click("btnFilter", "txtDescription=cidade");

            Assert.Contains("<td>LOGO DA CIDADE</td>", lList.Html);
            Assert.DoesNotContain("<td>FUNDO DE NATAL</td>", lList.Html);
        }

        [Fact]
        public void ImageFormInsertSavesANewImage()
        {
            InsertFromListSaves(ListPage, "IMAGEM ", "ddlImageType=1", "txtChangeTime=4");
        }

        /// <summary>The list's Insert opens the form; saving a new row (pFields, a description of this run)
        /// inserts it, and the list filtered by its description shows it.</summary>
        private void InsertFromListSaves(string pList, string pName, params string[] pFields)
        {
            string lName = pName + Fresh(9);
            Browser lForm = new Browser(gSite, pList).Click("btnInsert");
            lForm.Open(lForm.Location).Click("btnSave", pFields.Concat(new[] { "txtDescription=" + lName }).ToArray());

            Assert.Contains("INSERT_SUCCESSFULLY", lForm.Alerts);
            Assert.Contains("<td>" + lName + "</td>", lForm.Open(pList).Click("btnFilter", "txtDescription=" + lName).Html);
        }

        [Fact]
        public void ImageListEditOpensTheImageAndSavingUpdatesIt()
        {
            EditFromListUpdates(ListPage, "grdImages", ImageForm, "txtChangeTime");
        }

        [Fact]
        public void ImageListStatusButtonTurnsTheImageStatus()
        {
            StatusButtonTurns(ListPage, "grdImages");
        }

        /// <summary>The list's Edit on row 2 (filtered by its id) opens pForm?RowEditId=2; saving a new pField
        /// there goes back to the list, and the row opened again shows it.</summary>
        private void EditFromListUpdates(string pList, string pGrid, string pForm, string pField)
        {
            string lValue = Fresh(4);
            Browser lPage = new Browser(gSite, pList).Click("btnFilter", "txtID=2").Raise(pGrid, "Edit$0");
            Assert.EndsWith(pForm + "?RowEditId=2", lPage.Location);

            lPage.Open(lPage.Location).Click("btnSave", pField + "=" + lValue);

            Assert.EndsWith(pList, lPage.Location);
            Assert.Equal(lValue, lPage.Open(pForm + "?RowEditId=2").Value(pField));
        }

        /// <summary>The status button of row 3 (filtered by its id, any status) turns its status over.</summary>
        private void StatusButtonTurns(string pList, string pGrid)
        {
            Browser lList = new Browser(gSite, pList).Click("btnFilter", "txtID=3", "ddlStatus=-1");
            string lBefore = lList.Value(pGrid + "$ctl02$hidStatus");

            lList.Click(pGrid + "$ctl02$imbStatus").Click("btnFilter", "txtID=3", "ddlStatus=-1");

            Assert.Equal(lBefore == "A" ? "I" : "A", lList.Value(pGrid + "$ctl02$hidStatus"));
        }

        [Fact]
        public void ImageFormSavesTheUploadedFileAndItsStatusButtonRemovesIt()
        {
            string lFile = "fundo" + Fresh(9) + ".gif";
            string lFolder = Path.Combine(SiteFolder(), "Upload", "Images");
            Directory.CreateDirectory(lFolder);
            File.WriteAllBytes(Path.Combine(lFolder, "up___" + lFile), Encoding.ASCII.GetBytes("GIF89a"));

            Browser lForm = new Browser(gSite, ImageForm + "?RowEditId=2").Click("btnSaveImage", "txtImageOrder=7", "hidImageFilePath=up___" + lFile);
            Assert.Contains("INSERT_SUCCESSFULLY", lForm.Alerts);
            Assert.Contains("<td>" + lFile + "</td>", lForm.Html);
            Assert.False(File.Exists(Path.Combine(lFolder, "up___" + lFile)));

            string lRow = Regex.Match(lForm.Html, "<td>" + lFile + "</td>.*?name=\"[^\"]*(grdImages\\$ctl\\d+\\$imbStatus)\"", RegexOptions.Singleline).Groups[1].Value;
            lForm.Click(lRow);
            Assert.Contains("UPDATE_SUCCESSFULLY", lForm.Alerts);
            Assert.DoesNotContain("<td>" + lFile + "</td>", lForm.Html);
        }

        [Fact]
        public void SamValidityListsTheParametersAndInsertAddsOne()
        {
            string lDays = "4" + Fresh(3);
            Browser lForm = new Browser(gSite, SamValidity);
            Assert.Contains("<td>1</td><td>05/01/2026</td><td>365</td><td>30</td>", lForm.Html);

            lForm.Click("btnInsert", "txtSVP_STARTDATE=05/05/2026", "txtSVP_QTYDAYSVALIDITY=" + lDays, "txtSVP_QTYDAYSWARNING=15");

            Assert.Contains("INSERT_SUCCESSFULLY", lForm.Alerts);
            Assert.Contains("<td>05/05/2026</td><td>" + lDays + "</td><td>15</td>", lForm.Html);
        }

        [Fact]
        public void SamValidityStatusButtonTurnsTheParameterStatus()
        {
            Browser lForm = new Browser(gSite, SamValidity);
            string lRow = "<td>2</td><td>05/01/2025</td><td>180</td><td>20</td><td>(\\w)</td>.*?name=\"[^\"]*(grdSamValidityParameter\\$ctl\\d+\\$btnEdit)\"";
            Match lBefore = Regex.Match(lForm.Html, lRow, RegexOptions.Singleline);

            lForm.Click(lBefore.Groups[2].Value);

            Assert.Contains("UPDATE_SUCCESSFULLY", lForm.Alerts);
            Assert.Equal(lBefore.Groups[1].Value == "A" ? "I" : "A", Regex.Match(lForm.Html, lRow, RegexOptions.Singleline).Groups[1].Value);
        }

        [Fact]
        public void SamProvidersListTheSamsLinkedToTheChosenProvider()
        {
            Browser lForm = new Browser(gSite, SamProviders).Raise("ddlTP_ID", "", "ddlTP_ID=1");

            Assert.Contains("<option value=\"1|1|1002|1\">01.01.00001002-7 (CENTRAL) </option>", lForm.Html);
        }

        [Fact]
        public void SamProvidersSaveLinksAndRemovesTheMovedSams()
        {
            Browser lForm = new Browser(gSite, SamProviders).Raise("ddlTP_ID", "", "ddlTP_ID=2");

            lForm.Click("btnSave", "hidLinked=:1|1|1003|0").Raise("ddlTP_ID", "", "ddlTP_ID=2");
            Assert.Contains("value=\"1|1|1003|2\"", lForm.Html);

            lForm.Click("btnSave", "hidAvailable=:1|1|1003|2").Raise("ddlTP_ID", "", "ddlTP_ID=2");
            Assert.Contains("value=\"1|1|1003|0\"", lForm.Html);
        }

        [Fact]
        public void ValidatorSysListShowsTheSystemsWithTheirSecurityTypeAndFilters()
        {
            Browser lList = new Browser(gSite, SysList);
            Assert.Contains("<td>1</td><td>SISTEMA METROPOLITANO</td><td>1</td><td>Sec type 1</td><td>M</td>", lList.Html);

            lList.Click("btnFilter", "txtDescription=metro");
            Assert.Contains("<td>SISTEMA METROPOLITANO</td>", lList.Html);
            Assert.DoesNotContain("<td>SISTEMA PROPRIO</td>", lList.Html);
        }

        [Fact]
        public void ValidatorSysFormInsertSavesANewSystem()
        {
            InsertFromListSaves(SysList, "SISTEMA ", "txtPriority=9", "txtSector=2", "ddlIssuer=1", "ddlSecType=2", "ddlKeyType=M", "txtSlot=1");
        }

        [Fact]
        public void ValidatorSysListEditOpensTheSystemAndSavingUpdatesIt()
        {
            EditFromListUpdates(SysList, "grdValidatorSys", SysForm, "txtSlot");
        }

        [Fact]
        public void ValidatorSysListStatusButtonTurnsTheSystemStatus()
        {
            StatusButtonTurns(SysList, "grdValidatorSys");
        }

        [Fact]
        public void ValidatorSysProvidersSaveStoresTheProviderCodeInTheOtherSystem()
        {
            string lCode = Fresh(4);
            Browser lForm = new Browser(gSite, SysProviders);

            lForm.Click("btnSave", ProviderBox(lForm, "2_1") + "=" + lCode);

            Assert.Contains("SAVE_SUCCESSFULLY", lForm.Alerts);
            Assert.Equal(lCode, lForm.Open(SysProviders).Value(ProviderBox(lForm, "2_1")));
        }

        [Fact]
        public void ValidatorSysProvidersSaveWithAnEmptyBoxRemovesTheCode()
        {
            Browser lForm = new Browser(gSite, SysProviders);
            lForm.Click("btnSave", ProviderBox(lForm, "2_2") + "=77");

            lForm.Click("btnSave", ProviderBox(lForm, "2_2") + "=");

            Assert.Contains("SAVE_SUCCESSFULLY", lForm.Alerts);
            Assert.Equal("", lForm.Open(SysProviders).Value(ProviderBox(lForm, "2_2")));
        }

        /// <summary>The box of provider and system pTpVst ("2_1": provider 2 in system 1), TXT_[link_]provider_system.</summary>
        private static string ProviderBox(Browser pForm, string pTpVst)
        {
            return Regex.Match(pForm.Html, "name=\"(ctl00\\$ContentPlaceHolder1\\$TXT_(\\d+_)?" + pTpVst + ")\"").Groups[1].Value;
        }

        [Fact]
        public void ValidatorSysDisplaysSaveStoresTheDisplayCodesOfTheOtherSystem()
        {
            string lMatrix = "1;1=7|12;8|" + Fresh(4);
            Browser lForm = new Browser(gSite, SysDisplays);
            Assert.Contains("1 - TELA DE BOAS-VINDAS", lForm.Html);

            lForm.Click("btnSave", "hidVsDm=" + lMatrix);

            Assert.Contains("SAVE_SUCCESSFULLY", lForm.Alerts);
            Assert.Equal(lMatrix, lForm.Open(SysDisplays).Value("hidVsDm"));
        }

        [Fact]
        public void ValidatorSysSectionsSaveStoresTheLineAndSectionOfTheOtherSystem()
        {
            string lLine = Fresh(4);
            Browser lForm = new Browser(gSite, SysSections);
            Assert.Contains("lsvalue=\"1;100;1;1\"", lForm.Html);

            lForm.Click("btnSave", "hidLSInputs=1;100;1;1;" + lLine + ";2");

            Assert.Contains("SAVE_SUCCESSFULLY", lForm.Alerts);
            Assert.Contains("value=\"" + lLine + "\" ldvalue=\"100;1;1\"", lForm.Open(SysSections).Html);
        }

        [Fact]
        public void ValidatorDisplayFormOpensTheDisplayWithItsTexts()
        {
            Browser lForm = new Browser(gSite, DisplayForm + "?RowEditId=1");

            Assert.Equal("TELA DE BOAS-VINDAS", lForm.Value("txtDesc"));
            Assert.Equal("1", lForm.Value("ddlConfig"));
            Assert.Contains("\"Text\":\"BEM-VINDO\"", WebUtility.HtmlDecode(lForm.Value("hidConfigs")));
        }

        [Fact]
        public void ValidatorDisplaySaveInsertsTheDisplayAndSavingItAgainUpdatesIt()
        {
            string lName = "TELA " + Fresh(9);
            Browser lPage = new Browser(gSite, DisplayForm);
            string lNew = lPage.Send(DisplayAsync + "?TP=2", "{\"Id\":\"\",\"Desc\":\"" + lName + "\",\"Image\":\"1\",\"Config\":\"1\"," +
                "\"Details\":{\"0\":{\"FontId\":\"2\",\"FontSize\":\"10\",\"Color\":\"#FF0000\",\"Text\":\"OLA\",\"MarginLeft\":\"3\",\"MarginTop\":\"1\",\"MarginBotton\":\"0\"}}}");
            string lId = Regex.Match(lNew, "\"IdReturn\":\"(\\d+)\"").Groups[1].Value;
            Assert.Contains("\"DsReturn\":\"INSERT_SUCCESSFULLY\"", lNew);

            string lSaved = lPage.Send(DisplayAsync + "?TP=2", "{\"Id\":\"" + lId + "\",\"Desc\":\"" + lName + "\",\"Image\":\"1\",\"Config\":\"1\"," +
                "\"Details\":{\"0\":{\"FontId\":\"2\",\"FontSize\":\"10\",\"Color\":\"#FF0000\",\"Text\":\"ATE LOGO\",\"MarginLeft\":\"3\",\"MarginTop\":\"1\",\"MarginBotton\":\"0\"}}}");
            Assert.Contains("\"DsReturn\":\"UPDATE_SUCCESSFULLY\"", lSaved);

            lPage.Open(DisplayForm + "?RowEditId=" + lId);
            Assert.Equal(lName, lPage.Value("txtDesc"));
            Assert.Contains("\"Text\":\"ATE LOGO\"", WebUtility.HtmlDecode(lPage.Value("hidConfigs")));
        }

        [Fact]
        public void ValidatorDisplayAsyncGivesTheLedTimingsAndTheBackgroundImage()
        {
            Browser lPage = new Browser(gSite, DisplayForm);

            Assert.Contains("<td>1</td><td>500</td><td>250</td><td>3</td>", lPage.Send(DisplayAsync + "?TP=1&VLS_ID=1", null));
            string lImage = Regex.Match(lPage.Send(DisplayAsync + "?TP=3", "{\"Image\":\"1\"}"), "\"DsReturn\":\"([^\"]+)\"").Groups[1].Value;
            Assert.EndsWith("/Upload/Displays/logo.gif", lImage);
            Assert.Equal("GIF89a", Encoding.ASCII.GetString(gSite.NewClient().GetByteArrayAsync(lImage).Result, 0, 6));
        }

        /// <summary>site/ of the repository (the folder above the tests' bin/ that holds start.sh).</summary>
        private static string SiteFolder()
        {
            string lRoot = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(lRoot, "start.sh")))
                lRoot = Path.GetDirectoryName(lRoot.TrimEnd('/'));
            return Path.Combine(lRoot, "site");
        }

        /// <summary>A signed-in browser on one page: posts the page's form back as a browser does (every field
        /// with its value, some changed), and keeps the answer (its HTML, alerts and redirect).</summary>
        internal sealed class Browser
        {
            private readonly HttpClient gClient;
            private readonly string gUrl;
            private string gAddress;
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
                return Keep(gClient.PostAsync(gAddress, new FormUrlEncodedContent(lFields)).Result);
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
    }
}
