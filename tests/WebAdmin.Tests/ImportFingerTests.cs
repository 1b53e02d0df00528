using System;
using System.Data;
using System.Globalization;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using Xunit;

namespace WebAdmin.Tests
{
    /// <summary>Fingerprint import (area A19): a file line "card;Base64 template" for the card of
    /// db/115_importfinger.sql becomes that user's active fingerprint.</summary>
    [Collection("Site")]
    public class ImportFingerTests
    {
        private const string Page = "Seltefen/Finger/ImportFinger.aspx";
        private readonly SiteFixture gSite;

        public ImportFingerTests(SiteFixture pSite)
        {
            gSite = pSite;
        }

        [Fact]
        public void ImportedLineIsStoredAsTheUsersActiveFingerprint()
        {
            HttpClient lBrowser = gSite.NewClient();
            Assert.Equal(HttpStatusCode.Found, lBrowser.GetAsync(SignIn.Program.Link(gSite.Url, "ADMIN", "admin", Page)).Result.StatusCode);
            string lForm = lBrowser.GetAsync(gSite.Url + Page).Result.Content.ReadAsStringAsync().Result;

            byte[] lTemplate = Guid.NewGuid().ToByteArray();
            MultipartFormDataContent lPost = new MultipartFormDataContent();
            foreach (Match lHidden in Regex.Matches(lForm, "name=\"(__[A-Z]+)\" id=\"__[A-Z]+\" value=\"([^\"]*)\""))
                lPost.Add(new StringContent(lHidden.Groups[2].Value), lHidden.Groups[1].Value);
            lPost.Add(new ByteArrayContent(Encoding.ASCII.GetBytes("FP0001;" + Convert.ToBase64String(lTemplate) + "\n")), "ctl00$ContentPlaceHolder1$upl_Archive", "fingers.txt");
            lPost.Add(new StringContent("Import"), "ctl00$ContentPlaceHolder1$btnImport");
            string lHtml = lBrowser.PostAsync(gSite.Url + Page, lPost).Result.Content.ReadAsStringAsync().Result;

            Assert.Contains("alert(\"File imported successfully\")", lHtml);
            ConnectionInfo lConn = new ConnectionInfo("Data Source=127.0.0.1;Port=" + (Environment.GetEnvironmentVariable("MERCURY_DB_PORT") ?? "13306")
                + ";Database=mercury;User ID=mercury;Password=mercury", (int)DataBaseType.Oracle, CultureInfo.InvariantCulture);
            DataTable lActive = new SelectCommand("SELECT USRFP_FINGERPRINT, USRFP_REGUSER FROM USERFINGERPRINTS WHERE USR_ID = 1 AND USRFP_STATUS = 'A'")
                .ReturnData(Instance.CreateDatabase(lConn));
            Assert.Single(lActive.Rows);
            Assert.Equal(lTemplate, (byte[])lActive.Rows[0]["USRFP_FINGERPRINT"]);
            Assert.Equal("ADMIN", lActive.Rows[0]["USRFP_REGUSER"]);
        }
    }
}
