using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using Xunit;

namespace WebAdmin.Tests
{
    /// <summary>Biometrics (area A19): the fingerprint settings page (readers, tries, the applications that ask
    /// for the fingerprint, the accuracy settings), the accuracy setting and detail pages it leads to and the
    /// fingerprint import, on the rows of db/119_biometrics.sql and db/919_biometrics_rows.sql. A test that
    /// changes a setting puts setting 190 (detail 190, user type 5) in place first.</summary>
    [Collection("Site")]
    public class BiometricsTests
    {
        private const string Config = "Seltefen/Finger/FingerConfigForm.aspx";
        private const string Page = "Seltefen/Finger/FingerAccuracy.aspx?fpamid=1";
        private const string Import = "Seltefen/Finger/ImportFinger.aspx";
        private static readonly long gRun = DateTime.Now.Ticks / 10000 % 100000;
        private readonly SiteFixture gSite;

        public BiometricsTests(SiteFixture pSite)
        {
            gSite = pSite;
        }

        private static DataTable Query(string pSql)
        {
            ConnectionInfo lConn = new ConnectionInfo("Data Source=127.0.0.1;Port=" + (Environment.GetEnvironmentVariable("MERCURY_DB_PORT") ?? "13306")
                + ";Database=mercury;User ID=mercury;Password=mercury", (int)DataBaseType.Oracle, CultureInfo.InvariantCulture);
            return new SelectCommand(pSql).ReturnData(Instance.CreateDatabase(lConn));
        }

        /// <summary>Setting 190 with detail 190 (70 / 50, user type 5), and nothing else under it.</summary>
        private static void PutSetting190()
        {
            SiteDatabase.Run("DELETE FROM FINGERPRINTACCURACYDTXUSERTYPE WHERE FPAD_ID IN (SELECT FPAD_ID FROM FINGERPRINTACCURACYDT WHERE FPAM_ID = 190);"
                + "DELETE FROM FINGERPRINTACCDTXCONDITION WHERE FPAD_ID IN (SELECT FPAD_ID FROM FINGERPRINTACCURACYDT WHERE FPAM_ID = 190);"
                + "DELETE FROM FINGERPRINTACCURACYDT WHERE FPAM_ID = 190; DELETE FROM FINGERPRINTACCURACYMT WHERE FPAM_ID = 190;"
                + "INSERT INTO FINGERPRINTACCURACYMT (FPAM_ID, FPAM_DESC, FPAM_ALLOWSYSTEMUPDATE, FPAM_QTYMINRETRY, FPAM_STATUS) VALUES (190, 'PRECISAO 190', 0, 3, 'A');"
                + "INSERT INTO FINGERPRINTACCURACYDT (FPAD_ID, FPAM_ID, FPAD_REGISTERACCURACY, FPAD_REQUESTACCURACY, FPAD_PRIORITY, FPAD_STATUS) VALUES (190, 190, 70, 50, 1, 'A');"
                + "INSERT INTO FINGERPRINTACCURACYDTXUSERTYPE (FPADUT_ID, FPAD_ID, UT_ID, FPADUT_STATUS) VALUES (190, 190, 5, 'A');");
        }

        /// <summary>Follows the redirect the last answer made.</summary>
        private static Browser Follow(Browser pPage)
        {
            Assert.NotNull(pPage.Location);
            return pPage.Open(pPage.Location);
        }

        /// <summary>The name prefix of an application's row in the settings page's grid (its boxes unchecked are
        /// not among the fields posted back, so they are set by their whole name).</summary>
        private static string AppRow(Browser pPage, int pAppId)
        {
            return Regex.Match(pPage.Html, "<td>" + pAppId + "</td><td>[^<]*</td><td>\\s*<input name=\"([^\"]*\\$grdApplicationFinger\\$ctl\\d+\\$)chkNumberFinger\"").Groups[1].Value;
        }

        /// <summary>The checked boxes as a browser posts them ("on").</summary>
        private static string[] Checked(Browser pPage, params string[] pSets)
        {
            return Regex.Matches(pPage.Html, "<input name=\"([^\"]*)\"[^>]*type=\"checkbox\"[^>]*checked=\"checked\"")
                .Cast<Match>().Select(m => m.Groups[1].Value + "=on").Concat(pSets).ToArray();
        }

        /// <summary>The settings page's row of an accuracy setting ("parentRepeater$ctlNN$").</summary>
        private static string SettingRow(Browser pPage, int pFpamId)
        {
            return Regex.Match(pPage.Html, "\\$(parentRepeater\\$ctl\\d+\\$)imgDelete\"[^>]*/></td>\\s*<td>" + pFpamId + "</td>").Groups[1].Value;
        }

        // FingerConfigForm

        [Fact]
        public void SettingsPageListsTheApplicationAskingForTheFingerprintAndTheAccuracySettings()
        {
            Browser lPage = new Browser(gSite, Config);

            Assert.Contains("<td>200</td><td>ESCOLAR</td>", lPage.Html);
            Assert.Matches("name=\"" + Regex.Escape(AppRow(lPage, 200)) + "chkSolicitFinger\"[^>]*checked=\"checked\"", lPage.Html);
            Assert.Matches("<td>1</td>\\s*<td>PRECISAO PADRAO</td>\\s*<td>3</td>\\s*<td><div>80 / 60</div>", lPage.Html);
        }

        [Fact]
        public void ReaderTypeChoiceShowsItsInformation()
        {
            SiteDatabase.Run("UPDATE SYSTEMPARAMETERS SET SP_VALUE = 'FT_FIM10' WHERE SP_TYPE = 'GENERAL' AND SP_CODE = 'FINGERPRINTTYPE';");
            Browser lPage = new Browser(gSite, Config).Raise("ddlEquipamentType", "", "ddlEquipamentType=FT_TERMICAL");

            Assert.Contains("id=\"ctl00_ContentPlaceHolder1_EquipmentInfo\" title=\"Leitor de digital térmico (deslizar o dedo).\"", lPage.Html);
        }

        [Fact]
        public void SaveKeepsTheReaderTypeAndTheTries()
        {
            SiteDatabase.Run("UPDATE SYSTEMPARAMETERS SET SP_VALUE = 'FT_FIM10' WHERE SP_TYPE = 'GENERAL' AND SP_CODE = 'FINGERPRINTTYPE';");
            Browser lPage = new Browser(gSite, Config);
            lPage.Click("btnSave", Checked(lPage, "ddlEquipamentType=FT_TERMICAL", "txtNumberUtil=5"));

            Assert.Equal("Record sucesfuly", Assert.Single(lPage.Alerts));
            Assert.Equal("FT_TERMICAL", Query("SELECT SP_VALUE FROM SYSTEMPARAMETERS WHERE SP_TYPE = 'GENERAL' AND SP_CODE = 'FINGERPRINTTYPE'").Rows[0][0]);
            Assert.Equal("TRYFINGER$5", Query("SELECT SP_VALUE FROM SYSTEMPARAMETERS WHERE SP_TYPE = 'PARAMBUSVAL' AND SP_CODE = 'TRYFINGER'").Rows[0][0]);
        }

        [Fact]
        public void ApplicationChosenInThePopUpAsksForTheFingerprintOnSave()
        {
            SiteDatabase.Run("DELETE FROM APPSXVALIDATORACTIONS WHERE APP_ID = 100 AND VA_ID = 19; DELETE FROM APPSXVALIDATORCONDITIONS WHERE APP_ID = 100 AND VC_ID = 19;"
                + "UPDATE APPLICATIONS SET APP_RANDOMFINGER = NULL WHERE APP_ID = 100;");
            // the applications pop-up writes "code - name" into txtApplication
            Browser lPage = new Browser(gSite, Config).Click("btnInsertApp", "txtApplication=100 - VALE TRANSPORTE");
            string lRow = AppRow(lPage, 100);
            lPage.Click("btnSave", Checked(lPage, lRow + "chkNumberFinger=on", lRow + "txtNumberFingers=2", lRow + "chkSolicitFinger=on"));

            Assert.Equal("Record sucesfuly", Assert.Single(lPage.Alerts));
            Assert.Equal(1, Query("SELECT 1 FROM APPSXVALIDATORACTIONS WHERE ISS_ID = 1 AND APP_ID = 100 AND VA_ID = 19").Rows.Count);
            Assert.Equal(1, Query("SELECT 1 FROM APPSXVALIDATORCONDITIONS WHERE ISS_ID = 1 AND APP_ID = 100 AND VC_ID = 19").Rows.Count);
            Assert.Equal(2m, Convert.ToDecimal(Query("SELECT APP_RANDOMFINGER FROM APPLICATIONS WHERE APP_ID = 100").Rows[0][0]));
        }

        [Fact]
        public void DeletedApplicationNoLongerAsksForTheFingerprint()
        {
            SiteDatabase.Run("DELETE FROM APPSXVALIDATORACTIONS WHERE APP_ID = 100 AND VA_ID = 19; DELETE FROM APPSXVALIDATORCONDITIONS WHERE APP_ID = 100 AND VC_ID = 19;"
                + "INSERT INTO APPSXVALIDATORACTIONS (ISS_ID, APP_ID, VA_ID) VALUES (1, 100, 19); INSERT INTO APPSXVALIDATORCONDITIONS (ISS_ID, APP_ID, VC_ID) VALUES (1, 100, 19);");
            Browser lPage = new Browser(gSite, Config);
            lPage.Click(AppRow(lPage, 100) + "imgDelete");

            Assert.Equal("Delete success", Assert.Single(lPage.Alerts));
            Assert.DoesNotContain("<td>100</td>", lPage.Html);
            Assert.Equal(0, Query("SELECT 1 FROM APPSXVALIDATORACTIONS WHERE APP_ID = 100 AND VA_ID = 19").Rows.Count);
            Assert.Equal(0, Query("SELECT 1 FROM APPSXVALIDATORCONDITIONS WHERE APP_ID = 100 AND VC_ID = 19").Rows.Count);
        }

        [Fact]
        public void AccuracySettingEditOpensItsPage()
        {
            Browser lPage = new Browser(gSite, Config);

            Assert.Equal("/Seltefen/Finger/FingerAccuracy.aspx?fpamid=1", lPage.Click(SettingRow(lPage, 1) + "imgEdit").Location);
        }

        [Fact]
        public void DeletedAccuracySettingIsInactivatedWithItsDetails()
        {
            PutSetting190();
            Browser lPage = new Browser(gSite, Config);
            lPage.Click(SettingRow(lPage, 190) + "imgDelete");

            Assert.Equal("Delete sucessfuly", Assert.Single(lPage.Alerts));
            Assert.Equal("", SettingRow(lPage, 190));
            Assert.Equal("I", Query("SELECT FPAM_STATUS FROM FINGERPRINTACCURACYMT WHERE FPAM_ID = 190").Rows[0][0]);
            Assert.Equal("I", Query("SELECT FPAD_STATUS FROM FINGERPRINTACCURACYDT WHERE FPAD_ID = 190").Rows[0][0]);
        }

        [Fact]
        public void GenerateFilesWritesTheEncryptedAccuracyFile()
        {
            string lRoot = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(lRoot, "start.sh")))
                lRoot = Path.GetDirectoryName(lRoot.TrimEnd('/'));
            string lFile = Path.Combine(lRoot, "site", "App_Data", "FingerAccuracy.xml");
            File.Delete(lFile);

            Browser lPage = new Browser(gSite, Config).Click("btnGenerateFiles");

            Assert.Contains("Generate finger acc success", lPage.Alerts);
            Assert.True(Convert.FromBase64String(File.ReadAllLines(lFile).Single()).Length > 0);
        }

        // FingerAccuracy

        [Fact]
        public void AccuracyPageShowsTheSeededSettingAndItsDetail()
        {
            HttpClient lBrowser = gSite.NewClient();
            Assert.Equal(HttpStatusCode.Found, lBrowser.GetAsync(SignIn.Program.Link(gSite.Url, "ADMIN", "admin", Page)).Result.StatusCode);

            HttpResponseMessage lForm = lBrowser.GetAsync(gSite.Url + Page).Result;
            string lHtml = lForm.Content.ReadAsStringAsync().Result;

            Assert.Equal(HttpStatusCode.OK, lForm.StatusCode);
            Assert.Contains("value=\"PRECISAO PADRAO\"", lHtml);
            Assert.Contains("type=\"checkbox\" checked=\"checked\"", lHtml);
            Assert.Contains("id=\"ctl00_ContentPlaceHolder1_grdDetails_ctl02_imgDelete\"", lHtml);
            Assert.Contains("<td>1</td><td>1</td><td>80</td><td>60</td><td>1</td><td>A</td>", lHtml);
        }

        [Fact]
        public void NewAccuracySettingIsSaved()
        {
            Browser lPage = Follow(new Browser(gSite, Config).Click("btnNewPrecision"));
            lPage.Click("btnSave", "txtDescription=PRECISAO " + gRun, "txtQtyMinAttempts=2", "ctl00$ContentPlaceHolder1$chkAllowSystemAlter=on");

            Assert.Equal("Insert sucessfuly", Assert.Single(lPage.Alerts));
            DataRow lRow = Query("SELECT FPAM_QTYMINRETRY, FPAM_ALLOWSYSTEMUPDATE, FPAM_STATUS FROM FINGERPRINTACCURACYMT WHERE FPAM_DESC = 'PRECISAO " + gRun + "'").Rows.Cast<DataRow>().Single();
            Assert.Equal(2m, Convert.ToDecimal(lRow[0]));
            Assert.Equal(1m, Convert.ToDecimal(lRow[1]));
            Assert.Equal("A", lRow[2]);
        }

        [Fact]
        public void AccuracySettingEditIsSaved()
        {
            PutSetting190();
            Browser lPage = new Browser(gSite, Config);
            lPage = Follow(lPage.Click(SettingRow(lPage, 190) + "imgEdit"));
            Assert.Equal("PRECISAO 190", lPage.Value("txtDescription"));
            lPage.Click("btnSave", "txtDescription=PRECISAO 190 " + gRun, "txtQtyMinAttempts=5");

            Assert.Equal("Update sucessfuly", Assert.Single(lPage.Alerts));
            DataRow lRow = Query("SELECT FPAM_DESC, FPAM_QTYMINRETRY FROM FINGERPRINTACCURACYMT WHERE FPAM_ID = 190").Rows[0];
            Assert.Equal("PRECISAO 190 " + gRun, lRow[0]);
            Assert.Equal(5m, Convert.ToDecimal(lRow[1]));
        }

        [Fact]
        public void DeletedDetailIsInactivatedWithItsLinks()
        {
            PutSetting190();
            Browser lPage = new Browser(gSite, "Seltefen/Finger/FingerAccuracy.aspx?fpamid=190").Click("grdDetails$ctl02$imgDelete");

            Assert.Equal("Delete sucessfuly", Assert.Single(lPage.Alerts));
            Assert.DoesNotContain("grdDetails$ctl02", lPage.Html);
            Assert.Equal("I", Query("SELECT FPAD_STATUS FROM FINGERPRINTACCURACYDT WHERE FPAD_ID = 190").Rows[0][0]);
            Assert.Equal("I", Query("SELECT FPADUT_STATUS FROM FINGERPRINTACCURACYDTXUSERTYPE WHERE FPADUT_ID = 190").Rows[0][0]);
        }

        // FingerAccuracyDetails

        [Fact]
        public void DetailPageShowsTheDetailWithItsUserTypesAndConditions()
        {
            Browser lPage = Follow(new Browser(gSite, Page).Click("grdDetails$ctl02$imgEdit"));

            Assert.Equal("80", lPage.Value("txtRegisterAccuracy"));
            Assert.Equal("60", lPage.Value("txtRequestAccuracy"));
            Assert.Matches("id=\"ctl00_ContentPlaceHolder1_lstUserTypesXFingerAccuracy\">\\s*<option value=\"5\">VALE TRANSPORTE</option>\\s*</select>", lPage.Html);
            Assert.Matches("id=\"ctl00_ContentPlaceHolder1_lstConditionsXFingerAccuracy\">\\s*<option value=\"1\">PRIMEIRO CADASTRO</option>\\s*</select>", lPage.Html);
        }

        [Fact]
        public void NewDetailIsSavedWithItsUserTypesAndConditions()
        {
            PutSetting190();
            Browser lPage = Follow(new Browser(gSite, "Seltefen/Finger/FingerAccuracy.aspx?fpamid=190").Click("btnInsertPrecision"));
            lPage.Click("btnSave", "txtRegisterAccuracy=90", "txtRequestAccuracy=75", "hdnUserTypesSelected=2,5", "hdnConditionsSeleted=2");

            Assert.Equal("Insert sucessfuly", Assert.Single(lPage.Alerts));
            string lId = Query("SELECT FPAD_ID FROM FINGERPRINTACCURACYDT WHERE FPAM_ID = 190 AND FPAD_REGISTERACCURACY = 90 AND FPAD_REQUESTACCURACY = 75 AND FPAD_STATUS = 'A'").Rows[0][0].ToString();
            Assert.Equal("2,5", string.Join(",", Query("SELECT UT_ID FROM FINGERPRINTACCURACYDTXUSERTYPE WHERE FPADUT_STATUS = 'A' AND FPAD_ID = " + lId + " ORDER BY UT_ID").Rows.Cast<DataRow>().Select(r => r[0].ToString())));
            Assert.Equal("2", Query("SELECT FPAC_ID FROM FINGERPRINTACCDTXCONDITION WHERE FPAFPAC_STATUS = 'A' AND FPAD_ID = " + lId).Rows.Cast<DataRow>().Single()[0].ToString());
        }

        [Fact]
        public void DetailEditIsSavedWithItsUserTypes()
        {
            PutSetting190();
            Browser lPage = Follow(new Browser(gSite, "Seltefen/Finger/FingerAccuracy.aspx?fpamid=190").Click("grdDetails$ctl02$imgEdit"));
            lPage.Click("btnSave", "txtRegisterAccuracy=85", "txtRequestAccuracy=65", "hdnUserTypesSelected=2");

            Assert.Equal("Update sucessfuly", Assert.Single(lPage.Alerts));
            DataRow lRow = Query("SELECT FPAD_REGISTERACCURACY, FPAD_REQUESTACCURACY FROM FINGERPRINTACCURACYDT WHERE FPAD_ID = 190").Rows[0];
            Assert.Equal("85 65", Convert.ToDecimal(lRow[0]) + " " + Convert.ToDecimal(lRow[1]));
            Assert.Equal("2", Query("SELECT UT_ID FROM FINGERPRINTACCURACYDTXUSERTYPE WHERE FPADUT_STATUS = 'A' AND FPAD_ID = 190").Rows.Cast<DataRow>().Single()[0].ToString());
        }

        // ImportFinger

        [Fact]
        public void ImportedLineIsStoredAsTheUsersActiveFingerprint()
        {
            HttpClient lBrowser = gSite.NewClient();
            Assert.Equal(HttpStatusCode.Found, lBrowser.GetAsync(SignIn.Program.Link(gSite.Url, "ADMIN", "admin", Import)).Result.StatusCode);
            string lForm = lBrowser.GetAsync(gSite.Url + Import).Result.Content.ReadAsStringAsync().Result;

            byte[] lTemplate = Guid.NewGuid().ToByteArray();
            MultipartFormDataContent lPost = new MultipartFormDataContent();
            foreach (Match lHidden in Regex.Matches(lForm, "name=\"(__[A-Z]+)\" id=\"__[A-Z]+\" value=\"([^\"]*)\""))
                lPost.Add(new StringContent(lHidden.Groups[2].Value), lHidden.Groups[1].Value);
            lPost.Add(new ByteArrayContent(Encoding.ASCII.GetBytes("FP0001;" + Convert.ToBase64String(lTemplate) + "\n")), "ctl00$ContentPlaceHolder1$upl_Archive", "fingers.txt");
            lPost.Add(new StringContent("Import"), "ctl00$ContentPlaceHolder1$btnImport");
            string lHtml = lBrowser.PostAsync(gSite.Url + Import, lPost).Result.Content.ReadAsStringAsync().Result;

            Assert.Contains("alert(\"File imported successfully\")", lHtml);
            DataTable lActive = Query("SELECT USRFP_FINGERPRINT, USRFP_REGUSER FROM USERFINGERPRINTS WHERE USR_ID = 1 AND USRFP_STATUS = 'A'");
            Assert.Single(lActive.Rows);
            Assert.Equal(lTemplate, (byte[])lActive.Rows[0]["USRFP_FINGERPRINT"]);
            Assert.Equal("ADMIN", lActive.Rows[0]["USRFP_REGUSER"]);
        }
    }
}
