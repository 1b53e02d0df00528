/*
 * Tests the pages for validator images, SAMs and validator systems by driving them through
 * Browser. After each Click, Raise, Open or Send, a test reads Browser's Html, Alerts, Location or
 * a field's Value. Three private helpers cover the list-page pattern that images and validator
 * systems share: insert from the list, edit a filtered row, and turn a row's status. Each helper
 * checks its result by reading the page back. Written values come from Unique so that a rerun on
 * the same database does not meet its earlier rows. Some tests put a value back at the end so that
 * the seeded rows stay usable. The display tests post JSON straight to the form's async page.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;
using static WebAdmin.Tests.TestRun;

namespace WebAdmin.Tests
{
    /// <summary>Validator configuration, displays and SAMs: the jobs of the pages under
    /// Seltefen/Admin/Images, Seltefen/Admin/Sam and Seltefen/Admin/ValidatorSys on the rows of db/106_images.sql
    /// and db/140_validators.sql. Rows that a test changes are its own (a new one, or a seeded one no other
    /// test reads), so the tests can run again on the same database.</summary>
    [Collection("Site")]
    public class ImagesTests
    {
        /// <summary>
        /// Site-relative page paths. Browser and Open resolve them against the site fixture's base
        /// address.
        /// </summary>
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
        /// <summary>
        /// Fixture shared by the "Site" collection. All tests in the collection use the same
        /// running site and database.
        /// </summary>
        private readonly SiteFixture gSite;

        public ImagesTests(SiteFixture pSite)
        {
            gSite = pSite;
        }

        [Fact]
        public void ImageListShowsTheSeededImageWithItsType()
        {
            string lHtml = new Browser(gSite, ListPage).Html;

            Assert.Contains("id=\"ctl00_ContentPlaceHolder1_grdImages\"", lHtml);
            // The seeded image 1 must show its id, description and type name in adjacent cells.
            Assert.Contains("<td>1</td><td>LOGO DA CIDADE</td><td>FUNDO DE VALIDADOR</td>", lHtml);
        }

        [Fact]
        public void ImageListFilterKeepsOnlyTheMatchingImages()
        {
            // A lower-case filter text is expected to match the upper-case seeded description, so
            // the assertion depends on the filter ignoring case.
            Browser lList = new Browser(gSite, ListPage).Click("btnFilter", "txtDescription=cidade");

            Assert.Contains("<td>LOGO DA CIDADE</td>", lList.Html);
            Assert.DoesNotContain("<td>FUNDO DE NATAL</td>", lList.Html);
        }

        [Fact]
        public void ImageFormInsertSavesANewImage()
        {
            // Type 1 and change time 4 are the other fields this form requires. Saving the form
            // empty reports them as missing.
            InsertFromListSaves(ListPage, "IMAGEM ", "ddlImageType=1", "txtChangeTime=4");
        }

        /// <summary>The list's Insert opens the form; saving a new row (pFields, a description of this run)
        /// inserts it, and the list filtered by its description shows it.</summary>
        private void InsertFromListSaves(string pList, string pName, params string[] pFields)
        {
            // A run-unique name lets the filter in the last step find only this run's row, even
            // after earlier runs have inserted theirs.
            string lName = pName + Unique(9);
            // Insert navigates from the list to the empty form. The same Browser then holds the
            // form.
            Browser lForm = new Browser(gSite, pList).Click("btnInsert");
            // The caller's fields and the generated description are posted together as name=value
            // pairs with the Save click.
            lForm.Click("btnSave", pFields.Concat(new[] { "txtDescription=" + lName }).ToArray());

            // Alerts holds the messages the response shows. The page reports the message key
            // rather than translated text.
            Assert.Contains("INSERT_SUCCESSFULLY", lForm.Alerts);
            // The list is opened again and filtered by the new description, so the new row is
            // found on its first page.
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
            // A fresh number gives the field a value that differs from the one an earlier run may
            // have saved.
            string lValue = Unique(4).ToString();
            // Filtering by id 2 makes that row the grid's only row, so the Edit command with row
            // index 0 ("Edit$0") opens it.
            Browser lPage = new Browser(gSite, pList).Click("btnFilter", "txtID=2").Raise(pGrid, "Edit$0");
            // Edit redirects to the form with the row id in the query string.
            Assert.EndsWith(pForm + "?RowEditId=2", lPage.Location);

            lPage.Click("btnSave", pField + "=" + lValue);

            // A successful save redirects back to the list page.
            Assert.EndsWith(pList, lPage.Location);
            // Opening the form again for row 2 reads the stored value, not the value that was just
            // typed.
            Assert.Equal(lValue, lPage.Open(pForm + "?RowEditId=2").Value(pField));
        }

        /// <summary>The status button of row 3 (filtered by its id, any status) turns its status over.</summary>
        private void StatusButtonTurns(string pList, string pGrid)
        {
            // ddlStatus=-1 keeps row 3 listed whether it is active or inactive. In the GridView's
            // naming, ctl02 is the first data row after the header.
            Browser lList = new Browser(gSite, pList).Click("btnFilter", "txtID=3", "ddlStatus=-1");
            // The hidden status field holds the row's status letter, such as A or I.
            string lBefore = lList.Value(pGrid + "$ctl02$hidStatus");

            // The status image button posts back. The list is filtered again so that row 3 is read
            // under the same conditions as before.
            lList.Click(pGrid + "$ctl02$imbStatus").Click("btnFilter", "txtID=3", "ddlStatus=-1");

            // A row read as A must now read I. Any other letter must now read A.
            Assert.Equal(lBefore == "A" ? "I" : "A", lList.Value(pGrid + "$ctl02$hidStatus"));
        }

        [Fact]
        public void ImageFormSavesTheUploadedFileAndItsStatusButtonRemovesIt()
        {
            string lFile = "fundo" + Unique(9) + ".gif";
            // The Upload/Images folder under the repository's site folder. CreateDirectory does
            // nothing if the folder already exists.
            string lFolder = Path.Combine(SiteFixture.Root(), "site", "Upload", "Images");
            Directory.CreateDirectory(lFolder);
            // The file holds only the GIF signature. The form receives its up___ name in
            // hidImageFilePath, and the assertions then check that the grid lists the name without
            // the prefix and that the up___ file is gone.
            File.WriteAllBytes(Path.Combine(lFolder, "up___" + lFile), Encoding.ASCII.GetBytes("GIF89a"));

            // Row 2's form saves an image entry with order 7 through its own save button, separate
            // from the main form's Save.
            Browser lForm = new Browser(gSite, ImageForm + "?RowEditId=2").Click("btnSaveImage", "txtImageOrder=7", "hidImageFilePath=up___" + lFile);
            Assert.Contains("INSERT_SUCCESSFULLY", lForm.Alerts);
            Assert.Contains("<td>" + lFile + "</td>", lForm.Html);
            Assert.False(File.Exists(Path.Combine(lFolder, "up___" + lFile)));

            // A singleline lazy match runs from the new file's cell to the first status button
            // after it. Group 1 keeps the name from grdImages on, dropping the content-placeholder
            // prefix.
            string lRow = Regex.Match(lForm.Html, "<td>" + lFile + "</td>.*?name=\"[^\"]*(grdImages\\$ctl\\d+\\$imbStatus)\"", RegexOptions.Singleline).Groups[1].Value;
            lForm.Click(lRow);
            Assert.Contains("UPDATE_SUCCESSFULLY", lForm.Alerts);
            // A status click on an image entry takes the entry off the form's grid.
            Assert.DoesNotContain("<td>" + lFile + "</td>", lForm.Html);
        }

        [Fact]
        public void SamValidityListsTheParametersAndInsertAddsOne()
        {
            // A run-unique validity day count makes the inserted row distinct from earlier runs'
            // rows.
            string lDays = "4" + Unique(3);
            Browser lForm = new Browser(gSite, SamValidity);
            // The seeded parameter 1 shows its id, start date, validity days and warning days in
            // adjacent cells.
            Assert.Contains("<td>1</td><td>05/01/2026</td><td>365</td><td>30</td>", lForm.Html);

            lForm.Click("btnInsert", "txtSVP_STARTDATE=05/05/2026", "txtSVP_QTYDAYSVALIDITY=" + lDays, "txtSVP_QTYDAYSWARNING=15");

            Assert.Contains("INSERT_SUCCESSFULLY", lForm.Alerts);
            Assert.Contains("<td>05/05/2026</td><td>" + lDays + "</td><td>15</td>", lForm.Html);
        }

        [Fact]
        public void SamValidityStatusButtonTurnsTheParameterStatus()
        {
            Browser lForm = new Browser(gSite, SamValidity);
            // Group 1 captures the status letter of seeded parameter 2. Group 2 captures the name
            // of the first btnEdit after it, which is the button this test expects to turn the
            // status.
            string lRow = "<td>2</td><td>05/01/2025</td><td>180</td><td>20</td><td>(\\w)</td>.*?name=\"[^\"]*(grdSamValidityParameter\\$ctl\\d+\\$btnEdit)\"";
            Match lBefore = Regex.Match(lForm.Html, lRow, RegexOptions.Singleline);

            lForm.Click(lBefore.Groups[2].Value);

            Assert.Contains("UPDATE_SUCCESSFULLY", lForm.Alerts);
            // The same pattern is matched against the new page, and the letter must have flipped
            // from A to I, or from anything else to A.
            Assert.Equal(lBefore.Groups[1].Value == "A" ? "I" : "A", Regex.Match(lForm.Html, lRow, RegexOptions.Singleline).Groups[1].Value);
        }

        [Fact]
        public void SamProvidersListTheSamsLinkedToTheChosenProvider()
        {
            // Raises the provider dropdown's postback with provider 1 selected, so the linked-SAM
            // list for provider 1 is rendered.
            Browser lForm = new Browser(gSite, SamProviders).Raise("ddlTP_ID", "", "ddlTP_ID=1");

            Assert.Contains("<option value=\"1|1|1002|1\">01.01.00001002-7 (CENTRAL) </option>", lForm.Html);
        }

        [Fact]
        public void SamProvidersSaveLinksAndRemovesTheMovedSams()
        {
            Browser lForm = new Browser(gSite, SamProviders).Raise("ddlTP_ID", "", "ddlTP_ID=2");

            // hidLinked posts a colon-led list of option values. Sending SAM 1003 with 0 in its
            // last field links it to provider 2, and the option's last field then reads 2.
            lForm.Click("btnSave", "hidLinked=:1|1|1003|0").Raise("ddlTP_ID", "", "ddlTP_ID=2");
            Assert.Contains("value=\"1|1|1003|2\"", lForm.Html);

            // Sending the same SAM back in hidAvailable unlinks it, so its last field returns to 0
            // and the next run starts from the same state.
            lForm.Click("btnSave", "hidAvailable=:1|1|1003|2").Raise("ddlTP_ID", "", "ddlTP_ID=2");
            Assert.Contains("value=\"1|1|1003|0\"", lForm.Html);
        }

        [Fact]
        public void SamProvidersWithoutAProviderListNoLinksAndSaveNothing()
        {
            // Choosing provider 1 and then -1 must clear the provider 1 links that the first
            // choice rendered.
            Browser lForm = new Browser(gSite, SamProviders).Raise("ddlTP_ID", "", "ddlTP_ID=1").Raise("ddlTP_ID", "", "ddlTP_ID=-1");
            Assert.DoesNotContain("value=\"1|1|1002|1\"", lForm.Html);

            lForm.Click("btnSave", "hidLinked=:1|1|1001|0");
            // With no provider chosen, the only alert is the select-a-provider message.
            Assert.Equal(new[] { "Lit selecttp text" }, lForm.Alerts);
            // A fresh page still offers SAM 1001 with 0 in its last field, so the save stored
            // nothing.
            Assert.Contains("value=\"1|1|1001|0\"", lForm.Open(SamProviders).Html);
        }

        [Fact]
        public void ValidatorSysListShowsTheSystemsWithTheirSecurityTypeAndFilters()
        {
            Browser lList = new Browser(gSite, SysList);
            // The seeded system 1 shows its id, description, a numeric column, its security type's
            // text and key type M in adjacent cells.
            Assert.Contains("<td>1</td><td>SISTEMA METROPOLITANO</td><td>1</td><td>Sec type 1</td><td>M</td>", lList.Html);

            lList.Click("btnFilter", "txtDescription=metro");
            Assert.Contains("<td>SISTEMA METROPOLITANO</td>", lList.Html);
            Assert.DoesNotContain("<td>SISTEMA PROPRIO</td>", lList.Html);
        }

        [Fact]
        public void ValidatorSysFormInsertSavesANewSystem()
        {
            // The fields besides the description that the form needs. The empty-save test lists
            // them as required.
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
        public void ValidatorSysAndImageFormsSavedEmptyAskForTheRequiredFieldsAndStoreNothing()
        {
            // Row counts of both tables read in one query. The result is compared before and after
            // the empty saves.
            string lRows = "SELECT (SELECT COUNT(*) FROM VALIDATORSYS), (SELECT COUNT(*) FROM IMAGESMT)";
            string lBefore = SiteDatabase.Value(lRows);

            // An empty save gives one alert that lists every required field. The entries are
            // joined by a literal backslash-n escape, which is how the alert text appears in the
            // page source.
            Assert.Equal(new[] { "Required_ISS_ID\\nRequired_KT_CODE\\nRequired_VST_DESC\\nRequired_VST_PRIORITY\\nRequired_VST_SECTOR\\nRequired_VST_SECTYPE\\nRequired_VST_SLOT" },
                new Browser(gSite, SysForm).Click("btnSave").Alerts);
            Assert.Equal(new[] { "Required_IMGT_ID\\nRequired_IMGMT_DESC\\nRequired_IMGMT_CHANGETIME" }, new Browser(gSite, ImageForm).Click("btnSave").Alerts);
            // Unchanged counts show that neither empty save inserted a row.
            Assert.Equal(lBefore, SiteDatabase.Value(lRows));
        }

        [Fact]
        public void ValidatorSysProvidersSaveStoresTheProviderCodeInTheOtherSystem()
        {
            string lCode = Unique(4).ToString();
            Browser lForm = new Browser(gSite, SysProviders);

            // The box name is looked up on the loaded page because ProviderBox matches it either
            // with or without an extra number segment.
            lForm.Click("btnSave", ProviderBox(lForm, "2_1") + "=" + lCode);

            Assert.Contains("SAVE_SUCCESSFULLY", lForm.Alerts);
            // Open runs before its argument is evaluated, so ProviderBox reads the reopened page.
            // The box is therefore found again if its name changed after the save.
            Assert.Equal(lCode, lForm.Open(SysProviders).Value(ProviderBox(lForm, "2_1")));
        }

        [Fact]
        public void ValidatorSysProvidersSaveWithAnEmptyBoxRemovesTheCode()
        {
            Browser lForm = new Browser(gSite, SysProviders);
            // A code is stored first, so the empty save that follows has something to remove.
            lForm.Click("btnSave", ProviderBox(lForm, "2_2") + "=77");

            lForm.Click("btnSave", ProviderBox(lForm, "2_2") + "=");

            Assert.Contains("SAVE_SUCCESSFULLY", lForm.Alerts);
            // After the empty save, the reopened box is empty.
            Assert.Equal("", lForm.Open(SysProviders).Value(ProviderBox(lForm, "2_2")));
        }

        /// <summary>The box of provider and system pTpVst ("2_1": provider 2 in system 1), TXT_[link_]provider_system.</summary>
        private static string ProviderBox(Browser pForm, string pTpVst)
        {
            // Group 1 is the whole posted name, content-placeholder prefix included. For example,
            // "2_1" matches TXT_2_1 and also TXT_5_2_1. A page with no such box yields an empty
            // string.
            return Regex.Match(pForm.Html, "name=\"(ctl00\\$ContentPlaceHolder1\\$TXT_(\\d+_)?" + pTpVst + ")\"").Groups[1].Value;
        }

        [Fact]
        public void ValidatorSysDisplaysSaveStoresTheDisplayCodesOfTheOtherSystem()
        {
            // The run-unique tail makes the saved matrix differ from the last run's. The page must
            // give the whole string back unchanged.
            string lMatrix = "1;1=7|12;8|" + Unique(4);
            Browser lForm = new Browser(gSite, SysDisplays);
            Assert.Contains("1 - TELA DE BOAS-VINDAS", lForm.Html);

            lForm.Click("btnSave", "hidVsDm=" + lMatrix);

            Assert.Contains("SAVE_SUCCESSFULLY", lForm.Alerts);
            // The reopened page's hidden field must equal the posted string exactly.
            Assert.Equal(lMatrix, lForm.Open(SysDisplays).Value("hidVsDm"));
        }

        [Fact]
        public void ValidatorSysDisplaysSaveOfAnEmptyMatrixEmptiesIt()
        {
            Browser lForm = new Browser(gSite, SysDisplays);

            lForm.Click("btnSave", "hidVsDm=");

            Assert.Contains("SAVE_SUCCESSFULLY", lForm.Alerts);
            Assert.Equal("", lForm.Open(SysDisplays).Value("hidVsDm"));
            // Puts a non-empty matrix back so the page is not left empty after this test.
            lForm.Click("btnSave", "hidVsDm=1;1=7|12");
        }

        [Fact]
        public void ValidatorSysSectionsSaveStoresTheLineAndSectionOfTheOtherSystem()
        {
            string lLine = Unique(4).ToString();
            Browser lForm = new Browser(gSite, SysSections);
            // The seeded line and section entry is rendered as an lsvalue attribute.
            Assert.Contains("lsvalue=\"1;100;1;1\"", lForm.Html);

            // The posted inputs repeat the seeded entry's four values and add a run-unique line
            // with 2.
            lForm.Click("btnSave", "hidLSInputs=1;100;1;1;" + lLine + ";2");

            Assert.Contains("SAVE_SUCCESSFULLY", lForm.Alerts);
            // The reopened page shows the new line as an input value, with the seeded entry's
            // later values in ldvalue.
            Assert.Contains("value=\"" + lLine + "\" ldvalue=\"100;1;1\"", lForm.Open(SysSections).Html);
        }

        [Fact]
        public void ValidatorDisplayFormOpensTheDisplayWithItsTexts()
        {
            Browser lForm = new Browser(gSite, DisplayForm + "?RowEditId=1");

            Assert.Equal("TELA DE BOAS-VINDAS", lForm.Value("txtDesc"));
            Assert.Equal("1", lForm.Value("ddlConfig"));
            // hidConfigs holds HTML-encoded JSON, so it is decoded before the display text is
            // looked for.
            Assert.Contains("\"Text\":\"BEM-VINDO\"", WebUtility.HtmlDecode(lForm.Value("hidConfigs")));
        }

        [Fact]
        public void ValidatorDisplaySaveInsertsTheDisplayAndSavingItAgainUpdatesIt()
        {
            string lName = "TELA " + Unique(9);
            Browser lPage = new Browser(gSite, DisplayForm);
            // TP=2 saves a display from a JSON body. An empty Id inserts a new display, and
            // Details maps the index "0" to one text line.
            string lNew = lPage.Send(DisplayAsync + "?TP=2", "{\"Id\":\"\",\"Desc\":\"" + lName + "\",\"Image\":\"1\",\"Config\":\"1\"," +
                "\"Details\":{\"0\":{\"FontId\":\"2\",\"FontSize\":\"10\",\"Color\":\"#FF0000\",\"Text\":\"OLA\",\"MarginLeft\":\"3\",\"MarginTop\":\"1\",\"MarginBotton\":\"0\"}}}");
            // IdReturn in the JSON reply carries the new display's id.
            string lId = Regex.Match(lNew, "\"IdReturn\":\"(\\d+)\"").Groups[1].Value;
            Assert.Contains("\"DsReturn\":\"INSERT_SUCCESSFULLY\"", lNew);

            // The same body with the returned Id and a new text must update that display instead
            // of inserting another.
            string lSaved = lPage.Send(DisplayAsync + "?TP=2", "{\"Id\":\"" + lId + "\",\"Desc\":\"" + lName + "\",\"Image\":\"1\",\"Config\":\"1\"," +
                "\"Details\":{\"0\":{\"FontId\":\"2\",\"FontSize\":\"10\",\"Color\":\"#FF0000\",\"Text\":\"ATE LOGO\",\"MarginLeft\":\"3\",\"MarginTop\":\"1\",\"MarginBotton\":\"0\"}}}");
            Assert.Contains("\"DsReturn\":\"UPDATE_SUCCESSFULLY\"", lSaved);

            // The form opened with RowEditId reads the stored display back, so the update is
            // checked in the database and not only in the reply.
            lPage.Open(DisplayForm + "?RowEditId=" + lId);
            Assert.Equal(lName, lPage.Value("txtDesc"));
            Assert.Contains("\"Text\":\"ATE LOGO\"", WebUtility.HtmlDecode(lPage.Value("hidConfigs")));
        }

        [Fact]
        public void ValidatorDisplayAsyncGivesTheLedTimingsAndTheBackgroundImage()
        {
            Browser lPage = new Browser(gSite, DisplayForm);

            // TP=1 with VLS_ID and no body returns an HTML table of the LED timings.
            Assert.Contains("<td>1</td><td>500</td><td>250</td><td>3</td>", lPage.Send(DisplayAsync + "?TP=1&VLS_ID=1", null));
            // TP=3 returns the chosen background image's URL in DsReturn.
            string lImage = Regex.Match(lPage.Send(DisplayAsync + "?TP=3", "{\"Image\":\"1\"}"), "\"DsReturn\":\"([^\"]+)\"").Groups[1].Value;
            Assert.EndsWith("/Upload/Displays/logo.gif", lImage);
            // The URL is fetched with a new client, and the first six bytes must be the GIF
            // signature. A body shorter than six bytes makes GetString throw, which fails the
            // test.
            Assert.Equal("GIF89a", Encoding.ASCII.GetString(gSite.NewClient().GetByteArrayAsync(lImage).Result, 0, 6));
        }

        [Fact]
        public void ValidatorDisplayAsyncGivesEveryOfferedBackgroundImageItsFile()
        {
            Browser lPage = new Browser(gSite, DisplayForm);

            Assert.Contains("/Upload/Displays/natal.gif\"", lPage.Send(DisplayAsync + "?TP=3", "{\"Image\":\"2\"}"));
            Assert.Contains("/Upload/Displays/carnaval.gif\"", lPage.Send(DisplayAsync + "?TP=3", "{\"Image\":\"3\"}"));
        }
    }
}
