/*
 * Drives the admin site's biometrics pages through Browser, which posts each form back as a
 * browser would. Each test checks both the alerts the page returns and the rows it wrote, read
 * through SiteDatabase. Tests that change an accuracy setting first call PutSetting190, so they
 * start from the same master, detail and user-type rows; the others rely on the seeded setting 1
 * and application 200. AppRow and SettingRow pull a grid row's generated name prefix out of the
 * page, and tests append a control name to it before clicking or setting a field.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;
using static WebAdmin.Tests.TestRun;

namespace WebAdmin.Tests
{
    /// <summary>Biometrics: the fingerprint settings page (readers, tries, the applications that ask
    /// for the fingerprint, the accuracy settings), the accuracy setting and detail pages it leads to and the
    /// fingerprint import, on the rows of db/119_biometrics.sql and db/919_biometrics_rows.sql. A test that
    /// changes a setting puts setting 190 (detail 190, user type 5) in place first.</summary>
    [Collection("Site")]
    public class BiometricsTests
    {
        /// <summary>
        /// These paths are relative to the site root; Browser resolves them against the site
        /// address.
        /// </summary>
        private const string Config = "Seltefen/Finger/FingerConfigForm.aspx";
        /// <summary>
        /// This is the accuracy page of seeded setting 1.
        /// </summary>
        private const string Page = "Seltefen/Finger/FingerAccuracy.aspx?fpamid=1";
        private const string Import = "Seltefen/Finger/ImportFinger.aspx";
        /// <summary>
        /// These are the last five digits of the clock's milliseconds, which repeat only every
        /// 100000 ms (100 s). Descriptions carry this number so a query can single out this run's
        /// row.
        /// </summary>
        private static readonly long gRun = Unique(5);
        private readonly SiteFixture gSite;

        /// <summary>
        /// xUnit injects the fixture of the "Site" collection. Every class in that collection
        /// shares one signed-in site, and its tests do not run in parallel with each other.
        /// </summary>
        public BiometricsTests(SiteFixture pSite)
        {
            gSite = pSite;
        }

        /// <summary>Setting 190 with detail 190 (70 / 50, user type 5), and nothing else under it.</summary>
        private static void PutSetting190()
        {
            // Link rows are removed before the detail, and the detail before the master, so no row
            // is left pointing at one that is gone. Re-inserting with fixed ids also restores the
            // A statuses an earlier delete test changed to I.
            SiteDatabase.Run("DELETE FROM FINGERPRINTACCURACYDTXUSERTYPE WHERE FPAD_ID IN (SELECT FPAD_ID FROM FINGERPRINTACCURACYDT WHERE FPAM_ID = 190);"
                + "DELETE FROM FINGERPRINTACCDTXCONDITION WHERE FPAD_ID IN (SELECT FPAD_ID FROM FINGERPRINTACCURACYDT WHERE FPAM_ID = 190);"
                + "DELETE FROM FINGERPRINTACCURACYDT WHERE FPAM_ID = 190; DELETE FROM FINGERPRINTACCURACYMT WHERE FPAM_ID = 190;"
                + "INSERT INTO FINGERPRINTACCURACYMT (FPAM_ID, FPAM_DESC, FPAM_ALLOWSYSTEMUPDATE, FPAM_QTYMINRETRY, FPAM_STATUS) VALUES (190, 'PRECISAO 190', 0, 3, 'A');"
                + "INSERT INTO FINGERPRINTACCURACYDT (FPAD_ID, FPAM_ID, FPAD_REGISTERACCURACY, FPAD_REQUESTACCURACY, FPAD_PRIORITY, FPAD_STATUS) VALUES (190, 190, 70, 50, 1, 'A');"
                + "INSERT INTO FINGERPRINTACCURACYDTXUSERTYPE (FPADUT_ID, FPAD_ID, UT_ID, FPADUT_STATUS) VALUES (190, 190, 5, 'A');");
        }

        /// <summary>The name prefix of an application's row in the settings page's grid.</summary>
        private static string AppRow(Browser pPage, int pAppId)
        {
            // Matches the row whose first cell is the application id, then any name cell, then the
            // chkNumberFinger input. It returns that input's name up to and including the row's
            // "$", such as ...$grdApplicationFinger$ctl03$, or "" when no such row is shown.
            return Regex.Match(pPage.Html, "<td>" + pAppId + "</td><td>[^<]*</td><td>\\s*<input name=\"([^\"]*\\$grdApplicationFinger\\$ctl\\d+\\$)chkNumberFinger\"").Groups[1].Value;
        }

        /// <summary>The settings page's row of an accuracy setting ("parentRepeater$ctlNN$").</summary>
        private static string SettingRow(Browser pPage, int pFpamId)
        {
            // Finds the imgDelete input whose next cell is the setting id and returns its
            // "parentRepeater$ctlNN$" part. It returns "" when the setting has no row, and the
            // delete test relies on that.
            return Regex.Match(pPage.Html, "\\$(parentRepeater\\$ctl\\d+\\$)imgDelete\"[^>]*/></td>\\s*<td>" + pFpamId + "</td>").Groups[1].Value;
        }

        // FingerConfigForm

        [Fact]
        public void SettingsPageListsTheApplicationAskingForTheFingerprintAndTheAccuracySettings()
        {
            Browser lPage = new Browser(gSite, Config);

            // Application 200 is seeded to ask for the fingerprint, so its chkSolicitFinger box
            // must be rendered checked.
            Assert.Contains("<td>200</td><td>ESCOLAR</td>", lPage.Html);
            Assert.Matches("name=\"" + Regex.Escape(AppRow(lPage, 200)) + "chkSolicitFinger\"[^>]*checked=\"checked\"", lPage.Html);
            // Seeded setting 1 shows its description, 3 tries and its detail's accuracies 80 / 60,
            // the same values the accuracy page shows.
            Assert.Matches("<td>1</td>\\s*<td>PRECISAO PADRAO</td>\\s*<td>3</td>\\s*<td><div>80 / 60</div>", lPage.Html);
        }

        [Fact]
        public void ReaderTypeChoiceShowsItsInformation()
        {
            // Resetting the reader type first makes FT_TERMICAL a change whatever an earlier test
            // saved. Raise then sends the drop-down's auto-postback with the new value.
            SiteDatabase.Run("UPDATE SYSTEMPARAMETERS SET SP_VALUE = 'FT_FIM10' WHERE SP_TYPE = 'GENERAL' AND SP_CODE = 'FINGERPRINTTYPE';");
            Browser lPage = new Browser(gSite, Config).Raise("ddlEquipamentType", "", "ddlEquipamentType=FT_TERMICAL");

            Assert.Contains("id=\"ctl00_ContentPlaceHolder1_EquipmentInfo\" title=\"Leitor de digital térmico (deslizar o dedo).\"", lPage.Html);
        }

        [Fact]
        public void SaveKeepsTheReaderTypeAndTheTries()
        {
            // The same reset gives the save a known starting value.
            SiteDatabase.Run("UPDATE SYSTEMPARAMETERS SET SP_VALUE = 'FT_FIM10' WHERE SP_TYPE = 'GENERAL' AND SP_CODE = 'FINGERPRINTTYPE';");
            Browser lPage = new Browser(gSite, Config);
            lPage.Click("btnSave", "ddlEquipamentType=FT_TERMICAL", "txtNumberUtil=5");

            Assert.Equal("Record sucesfuly", Assert.Single(lPage.Alerts));
            Assert.Equal("FT_TERMICAL", SiteDatabase.Query("SELECT SP_VALUE FROM SYSTEMPARAMETERS WHERE SP_TYPE = 'GENERAL' AND SP_CODE = 'FINGERPRINTTYPE'").Rows[0][0]);
            // The tries are stored as key and value joined by "$", so 5 is saved as TRYFINGER$5.
            Assert.Equal("TRYFINGER$5", SiteDatabase.Query("SELECT SP_VALUE FROM SYSTEMPARAMETERS WHERE SP_TYPE = 'PARAMBUSVAL' AND SP_CODE = 'TRYFINGER'").Rows[0][0]);
        }

        [Fact]
        public void ApplicationChosenInThePopUpAsksForTheFingerprintOnSave()
        {
            // Removes application 100's validator rows and clears its finger count, so the save
            // has to create all three values itself.
            SiteDatabase.Run("DELETE FROM APPSXVALIDATORACTIONS WHERE APP_ID = 100 AND VA_ID = 19; DELETE FROM APPSXVALIDATORCONDITIONS WHERE APP_ID = 100 AND VC_ID = 19;"
                + "UPDATE APPLICATIONS SET APP_RANDOMFINGER = NULL WHERE APP_ID = 100;");
            // the applications pop-up writes "code - name" into txtApplication
            Browser lPage = new Browser(gSite, Config).Click("btnInsertApp", "txtApplication=100 - VALE TRANSPORTE");
            // Application 100's grid row exists only after the insert postback, so its name prefix
            // is read from the page that postback returned.
            string lRow = AppRow(lPage, 100);
            lPage.Click("btnSave", lRow + "chkNumberFinger=on", lRow + "txtNumberFingers=2", lRow + "chkSolicitFinger=on");

            Assert.Equal("Record sucesfuly", Assert.Single(lPage.Alerts));
            // The save adds one action row and one condition row for application 100 and stores
            // the finger count 2 in APP_RANDOMFINGER.
            Assert.Equal(1, SiteDatabase.Query("SELECT 1 FROM APPSXVALIDATORACTIONS WHERE ISS_ID = 1 AND APP_ID = 100 AND VA_ID = 19").Rows.Count);
            Assert.Equal(1, SiteDatabase.Query("SELECT 1 FROM APPSXVALIDATORCONDITIONS WHERE ISS_ID = 1 AND APP_ID = 100 AND VC_ID = 19").Rows.Count);
            Assert.Equal(2m, Convert.ToDecimal(SiteDatabase.Query("SELECT APP_RANDOMFINGER FROM APPLICATIONS WHERE APP_ID = 100").Rows[0][0]));
        }

        [Fact]
        public void DeletedApplicationNoLongerAsksForTheFingerprint()
        {
            // Deleting before inserting leaves exactly one pair of links, whether or not an
            // earlier test left some behind.
            SiteDatabase.Run("DELETE FROM APPSXVALIDATORACTIONS WHERE APP_ID = 100 AND VA_ID = 19; DELETE FROM APPSXVALIDATORCONDITIONS WHERE APP_ID = 100 AND VC_ID = 19;"
                + "INSERT INTO APPSXVALIDATORACTIONS (ISS_ID, APP_ID, VA_ID) VALUES (1, 100, 19); INSERT INTO APPSXVALIDATORCONDITIONS (ISS_ID, APP_ID, VC_ID) VALUES (1, 100, 19);");
            Browser lPage = new Browser(gSite, Config);
            // imgDelete is an image button, so Click posts its .x and .y coordinates.
            lPage.Click(AppRow(lPage, 100) + "imgDelete");

            Assert.Equal("Delete success", Assert.Single(lPage.Alerts));
            Assert.DoesNotContain("<td>100</td>", lPage.Html);
            Assert.Equal(0, SiteDatabase.Query("SELECT 1 FROM APPSXVALIDATORACTIONS WHERE APP_ID = 100 AND VA_ID = 19").Rows.Count);
            Assert.Equal(0, SiteDatabase.Query("SELECT 1 FROM APPSXVALIDATORCONDITIONS WHERE APP_ID = 100 AND VC_ID = 19").Rows.Count);
        }

        [Fact]
        public void AccuracySettingEditOpensItsPage()
        {
            Browser lPage = new Browser(gSite, Config);

            // Location is the redirect header of the postback's answer, kept before Browser
            // follows the redirect.
            Assert.Equal("/Seltefen/Finger/FingerAccuracy.aspx?fpamid=1", lPage.Click(SettingRow(lPage, 1) + "imgEdit").Location);
        }

        [Fact]
        public void DeletedAccuracySettingIsInactivatedWithItsDetails()
        {
            PutSetting190();
            Browser lPage = new Browser(gSite, Config);
            // Deleting a setting removes no rows. The master and its detail both change to status
            // I, and the setting's row leaves the grid.
            lPage.Click(SettingRow(lPage, 190) + "imgDelete");

            Assert.Equal("Delete sucessfuly", Assert.Single(lPage.Alerts));
            Assert.Equal("", SettingRow(lPage, 190));
            Assert.Equal("I", SiteDatabase.Query("SELECT FPAM_STATUS FROM FINGERPRINTACCURACYMT WHERE FPAM_ID = 190").Rows[0][0]);
            Assert.Equal("I", SiteDatabase.Query("SELECT FPAD_STATUS FROM FINGERPRINTACCURACYDT WHERE FPAD_ID = 190").Rows[0][0]);
        }

        [Fact]
        public void GenerateFilesWritesTheEncryptedAccuracyFile()
        {
            string lFile = Path.Combine(SiteFixture.Root(), "site", "App_Data", "FingerAccuracy.xml");
            // Deleting the file first makes the assertions read a file the button wrote.
            File.Delete(lFile);

            Browser lPage = new Browser(gSite, Config).Click("btnGenerateFiles");

            Assert.Contains("Generate finger acc success", lPage.Alerts);
            // The file must be a single line of Base64 that decodes to at least one byte.
            Assert.True(Convert.FromBase64String(File.ReadAllLines(lFile).Single()).Length > 0);
        }

        // FingerAccuracy

        [Fact]
        public void AccuracyPageShowsTheSeededSettingAndItsDetail()
        {
            string lHtml = new Browser(gSite, Page).Html;

            Assert.Contains("value=\"PRECISAO PADRAO\"", lHtml);
            Assert.Contains("type=\"checkbox\" checked=\"checked\"", lHtml);
            // ctl02 names the first row of the detail grid, and the detail tests click controls
            // under that same name.
            Assert.Contains("id=\"ctl00_ContentPlaceHolder1_grdDetails_ctl02_imgDelete\"", lHtml);
            Assert.Contains("<td>1</td><td>1</td><td>80</td><td>60</td><td>1</td><td>A</td>", lHtml);
        }

        [Fact]
        public void NewAccuracySettingIsSaved()
        {
            // btnNewPrecision redirects from the settings page to an empty accuracy page, and
            // Redirected asserts that the redirect happened.
            Browser lPage = new Browser(gSite, Config).Click("btnNewPrecision").Redirected();
            // The description carries gRun so the query below finds this run's row alone. The
            // checked box must store FPAM_ALLOWSYSTEMUPDATE as 1.
            lPage.Click("btnSave", "txtDescription=PRECISAO " + gRun, "txtQtyMinAttempts=2", "ctl00$ContentPlaceHolder1$chkAllowSystemAlter=on");

            Assert.Equal("Insert sucessfuly", Assert.Single(lPage.Alerts));
            DataRow lRow = SiteDatabase.Query("SELECT FPAM_QTYMINRETRY, FPAM_ALLOWSYSTEMUPDATE, FPAM_STATUS FROM FINGERPRINTACCURACYMT WHERE FPAM_DESC = 'PRECISAO " + gRun + "'").Rows.Cast<DataRow>().Single();
            Assert.Equal(2m, Convert.ToDecimal(lRow[0]));
            Assert.Equal(1m, Convert.ToDecimal(lRow[1]));
            Assert.Equal("A", lRow[2]);
        }

        [Fact]
        public void AccuracySettingEditIsSaved()
        {
            PutSetting190();
            Browser lPage = new Browser(gSite, Config);
            // The edit image redirects to the accuracy page of setting 190, and its description
            // must already be loaded before it is changed.
            lPage = lPage.Click(SettingRow(lPage, 190) + "imgEdit").Redirected();
            Assert.Equal("PRECISAO 190", lPage.Value("txtDescription"));
            lPage.Click("btnSave", "txtDescription=PRECISAO 190 " + gRun, "txtQtyMinAttempts=5");

            Assert.Equal("Update sucessfuly", Assert.Single(lPage.Alerts));
            DataRow lRow = SiteDatabase.Query("SELECT FPAM_DESC, FPAM_QTYMINRETRY FROM FINGERPRINTACCURACYMT WHERE FPAM_ID = 190").Rows[0];
            Assert.Equal("PRECISAO 190 " + gRun, lRow[0]);
            Assert.Equal(5m, Convert.ToDecimal(lRow[1]));
        }

        [Fact]
        public void DeletedDetailIsInactivatedWithItsLinks()
        {
            PutSetting190();
            // Detail 190 is the only row under setting 190, so it is the grid's ctl02 row.
            Browser lPage = new Browser(gSite, "Seltefen/Finger/FingerAccuracy.aspx?fpamid=190").Click("grdDetails$ctl02$imgDelete");

            Assert.Equal("Delete sucessfuly", Assert.Single(lPage.Alerts));
            Assert.DoesNotContain("grdDetails$ctl02", lPage.Html);
            Assert.Equal("I", SiteDatabase.Query("SELECT FPAD_STATUS FROM FINGERPRINTACCURACYDT WHERE FPAD_ID = 190").Rows[0][0]);
            Assert.Equal("I", SiteDatabase.Query("SELECT FPADUT_STATUS FROM FINGERPRINTACCURACYDTXUSERTYPE WHERE FPADUT_ID = 190").Rows[0][0]);
        }

        // FingerAccuracyDetails

        [Fact]
        public void DetailPageShowsTheDetailWithItsUserTypesAndConditions()
        {
            // The first detail of setting 1 opens its own page, which lists only its assigned user
            // type 5 and condition 1.
            Browser lPage = new Browser(gSite, Page).Click("grdDetails$ctl02$imgEdit").Redirected();

            Assert.Equal("80", lPage.Value("txtRegisterAccuracy"));
            Assert.Equal("60", lPage.Value("txtRequestAccuracy"));
            Assert.Matches("id=\"ctl00_ContentPlaceHolder1_lstUserTypesXFingerAccuracy\">\\s*<option value=\"5\">VALE TRANSPORTE</option>\\s*</select>", lPage.Html);
            Assert.Matches("id=\"ctl00_ContentPlaceHolder1_lstConditionsXFingerAccuracy\">\\s*<option value=\"1\">PRIMEIRO CADASTRO</option>\\s*</select>", lPage.Html);
        }

        [Fact]
        public void NewDetailIsSavedWithItsUserTypesAndConditions()
        {
            PutSetting190();
            Browser lPage = new Browser(gSite, "Seltefen/Finger/FingerAccuracy.aspx?fpamid=190").Click("btnInsertPrecision").Redirected();
            // The hidden fields hold the chosen ids separated by commas, as the page's script
            // would fill them: user types 2 and 5, and condition 2.
            lPage.Click("btnSave", "txtRegisterAccuracy=90", "txtRequestAccuracy=75", "hdnUserTypesSelected=2,5", "hdnConditionsSeleted=2");

            Assert.Equal("Insert sucessfuly", Assert.Single(lPage.Alerts));
            // The new detail has no fixed id, so it is found by its accuracies 90 and 75 under
            // setting 190, and that id is then used to read its links.
            string lId = SiteDatabase.Query("SELECT FPAD_ID FROM FINGERPRINTACCURACYDT WHERE FPAM_ID = 190 AND FPAD_REGISTERACCURACY = 90 AND FPAD_REQUESTACCURACY = 75 AND FPAD_STATUS = 'A'").Rows[0][0].ToString();
            Assert.Equal("2,5", string.Join(",", SiteDatabase.Query("SELECT UT_ID FROM FINGERPRINTACCURACYDTXUSERTYPE WHERE FPADUT_STATUS = 'A' AND FPAD_ID = " + lId + " ORDER BY UT_ID").Rows.Cast<DataRow>().Select(r => r[0].ToString())));
            Assert.Equal("2", SiteDatabase.Query("SELECT FPAC_ID FROM FINGERPRINTACCDTXCONDITION WHERE FPAFPAC_STATUS = 'A' AND FPAD_ID = " + lId).Rows.Cast<DataRow>().Single()[0].ToString());
        }

        [Fact]
        public void DetailEditIsSavedWithItsUserTypes()
        {
            PutSetting190();
            Browser lPage = new Browser(gSite, "Seltefen/Finger/FingerAccuracy.aspx?fpamid=190").Click("grdDetails$ctl02$imgEdit").Redirected();
            // Only user type 2 is posted, so the link to type 5 made by PutSetting190 must not
            // stay active and type 2 must be the single active one.
            lPage.Click("btnSave", "txtRegisterAccuracy=85", "txtRequestAccuracy=65", "hdnUserTypesSelected=2");

            Assert.Equal("Update sucessfuly", Assert.Single(lPage.Alerts));
            DataRow lRow = SiteDatabase.Query("SELECT FPAD_REGISTERACCURACY, FPAD_REQUESTACCURACY FROM FINGERPRINTACCURACYDT WHERE FPAD_ID = 190").Rows[0];
            // Both accuracies are compared in one string, "85 65".
            Assert.Equal("85 65", Convert.ToDecimal(lRow[0]) + " " + Convert.ToDecimal(lRow[1]));
            Assert.Equal("2", SiteDatabase.Query("SELECT UT_ID FROM FINGERPRINTACCURACYDTXUSERTYPE WHERE FPADUT_STATUS = 'A' AND FPAD_ID = 190").Rows.Cast<DataRow>().Single()[0].ToString());
        }

        // ImportFinger

        [Fact]
        public void ImportedLineIsStoredAsTheUsersActiveFingerprint()
        {
            // A Guid's 16 random bytes make a template that no earlier import stored.
            byte[] lTemplate = Guid.NewGuid().ToByteArray();
            // Each line of the upload is a code and a Base64 template separated by ";". Browser
            // posts it as a multipart form through btnImport.
            string lHtml = new Browser(gSite, Import).Upload("btnImport", "upl_Archive", "fingers.txt", Encoding.ASCII.GetBytes("FP0001;" + Convert.ToBase64String(lTemplate) + "\n")).Html;

            Assert.Contains("alert(\"File imported successfully\")", lHtml);
            DataTable lActive = SiteDatabase.Query("SELECT USRFP_FINGERPRINT, USRFP_REGUSER FROM USERFINGERPRINTS WHERE USR_ID = 1 AND USRFP_STATUS = 'A'");
            // After the import, user 1 has exactly one active fingerprint; it holds these bytes
            // and is registered by ADMIN.
            Assert.Single(lActive.Rows);
            Assert.Equal(lTemplate, (byte[])lActive.Rows[0]["USRFP_FINGERPRINT"]);
            Assert.Equal("ADMIN", lActive.Rows[0]["USRFP_REGUSER"]);
        }
    }
}
