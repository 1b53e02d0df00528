/*
 * Checks the shared lookup pop-ups by opening each with the query string its opener would build,
 * then searching the returned HTML for the expected row and for the client call that hands that
 * row back. AssertHandsBack makes the request, runs both checks and returns the page, so a test
 * can add its own assertions. Select builds the SelectValue call text the pages are expected to
 * write. Opener is the control-name prefix of every parent field passed in the query strings. The
 * last two tests differ: one reads a lookup endpoint's bare response, and the other posts back a
 * grid selection through a Browser.
 */
using Xunit;

namespace WebAdmin.Tests
{
    /// <summary>Shared lookup pop-ups, each opened with the query string its opener builds: each
    /// lists the rows of db/950_popups.sql (and of the areas' files) and hands the chosen one back to the
    /// opener's fields (SelectValue of Js/Pages/SearchPopUp.js, or the opener's LoadItemSelected).</summary>
    [Collection("Site")]
    public class LookupPopUpTests
    {
        /// <summary>
        /// Prefix shared by every parent field id in the query strings. The expected calls are
        /// built from the same constant, so a page must write back exactly the ids it received.
        /// </summary>
        private const string Opener = "ctl00_ContentPlaceHolder1_";
        /// <summary>
        /// Fixture shared through the "Site" collection; every Browser in these tests is opened
        /// against it.
        /// </summary>
        private readonly SiteFixture gSite;

        public LookupPopUpTests(SiteFixture pSite)
        {
            gSite = pSite;
        }

        /// <summary>Opens the pop-up: it lists the row (its cells) and its select button hands it back
        /// with the client call pChoice.</summary>
        private string AssertHandsBack(string pPage, string pRow, string pChoice)
        {
            // Both checks below run on the HTML of the page as first opened, so the row and its
            // select call must be there without any postback.
            string lHtml = new Browser(gSite, pPage).Html;
            Assert.Contains(pRow, lHtml);
            Assert.Contains(pChoice, lHtml);
            return lHtml;
        }

        /// <summary>The client call SelectValue('id','text','field','field(s)') as the page writes it.</summary>
        private static string Select(string pId, string pText, string pField, string pTextFields)
        {
            // Quotes are expected in their HTML-encoded form &#39;. For example,
            // Select("1","X","a","b") gives
            // SelectValue(&#39;1&#39;,&#39;X&#39;,&#39;a&#39;,&#39;b&#39;);.
            return "SelectValue(&#39;" + pId + "&#39;,&#39;" + pText + "&#39;,&#39;" + pField + "&#39;,&#39;" + pTextFields + "&#39;);";
        }

        /// <summary>
        /// The select button is expected to fill the provider fields first and then return the
        /// result of the line's own SelectValue call. The two calls are joined by " return ".
        /// </summary>
        [Fact]
        public void LineDetailsPopUpHandsBackActiveLineAndItsProvider()
        {
            // LineConnectionFareList's origin line search
            string lHtml = AssertHandsBack("Seltefen/LineConnection/LineDetailsSearchPopUp.aspx?ParentFieldId=" + Opener + "hidLineDetailsOrigId&ParentFieldText=" + Opener + "txtLineOrig&TranspProviderId=1&ParentTransportProviderFieldId=" + Opener + "hidTranspProviderOrigId&ParentTransportProviderFieldDesc=" + Opener + "txtTranspProviderOrig",
                "<td>110</td><td>CENTRO - AEROPORTO (VOLTA)</td><td>VIACAO CENTRAL</td><td>1</td>",
                Select("1", "VIACAO CENTRAL", Opener + "hidTranspProviderOrigId", Opener + "txtTranspProviderOrig") + " return "
                + Select("110", "CENTRO - AEROPORTO (VOLTA)", Opener + "hidLineDetailsOrigId", Opener + "txtLineOrig"));
            // The line list must leave out rows marked (EXTINTA) anywhere on the page, not just in
            // the row checked above.
            Assert.DoesNotContain("(EXTINTA)", lHtml);
        }

        /// <summary>
        /// Here TranspProviderId is -1 and LineDetailsId is 100. The row carries its provider and
        /// line, and its button writes three id/text pairs in the order provider, line, station,
        /// returning the station's call.
        /// </summary>
        [Fact]
        public void LineSectionsPopUpHandsBackSectionWithItsLineAndProvider()
        {
            // LineConnectionFareList's origin station search
            AssertHandsBack("Seltefen/LineConnection/LineSectionsSearchPopUp.aspx?ParentFieldId=" + Opener + "hidStationOrigId&ParentFieldText=" + Opener + "txtStationOrig&TranspProviderId=-1&ParentTransportProviderFieldId=" + Opener + "hidTranspProviderOrigId&ParentTransportProviderFieldDesc=" + Opener + "txtTranspProviderOrig&LineDetailsId=100&ParentLineDetailsFieldId=" + Opener + "hidLineDetailsOrigId&ParentLineDetailsFieldDesc=" + Opener + "txtLineOrig",
                "<td>VIACAO CENTRAL</td><td>1</td><td>CENTRO - AEROPORTO (IDA)</td><td>TERMINAL CENTRAL</td><td>100</td><td>1</td>",
                Select("1", "VIACAO CENTRAL", Opener + "hidTranspProviderOrigId", Opener + "txtTranspProviderOrig")
                + Select("100", "CENTRO - AEROPORTO (IDA)", Opener + "hidLineDetailsOrigId", Opener + "txtLineOrig") + " return "
                + Select("1", "TERMINAL CENTRAL", Opener + "hidStationOrigId", Opener + "txtStationOrig"));
        }

        /// <summary>
        /// A single handback: the provider's id and name go to one id/text pair. The row's two
        /// further columns are fixed by the assertion but not passed in the call.
        /// </summary>
        [Fact]
        public void TransportProviderPopUpHandsBackProviderWithItsEntity()
        {
            // TransportProviderStoreForm's provider search, beside that form
            AssertHandsBack("Seltefen/TransportProvider/TransportProviderSearchPopUp.aspx?ParentFieldId=" + Opener + "hidTranspProviderId&ParentFieldText=" + Opener + "txtTranspProvider",
                "<td>150</td><td>EXPRESSO METROPOLITANA</td><td>150</td><td>1500</td>",
                "return " + Select("150", "EXPRESSO METROPOLITANA", Opener + "hidTranspProviderId", Opener + "txtTranspProvider"));
        }

        /// <summary>
        /// RowEditId=1 picks the external user whose linked user is listed. The extra check below
        /// requires the number column to appear in the HTML as well.
        /// </summary>
        [Fact]
        public void UserPopUpOfAnExternalUserHandsBackItsUser()
        {
            // ExternalUserForm's user search for external user 1 (found through the CPF)
            string lHtml = AssertHandsBack("Seltefen/ExternalUser/UserSearchPopUp.aspx?ParentFieldId=" + Opener + "hidUserId&ParentFieldText=" + Opener + "txtUser&RowEditId=1",
                "<td>1</td><td>&nbsp;</td><td>MARIA DA SILVA</td>",
                "return " + Select("1", "MARIA DA SILVA", Opener + "hidUserId", Opener + "txtUser"));
            Assert.Contains("<td>52998224725</td>", lHtml);
        }

        /// <summary>
        /// The endpoint's whole response body is the answer. It is the name for a known id, and the
        /// text -1 for an id that yields no name (7 here).
        /// </summary>
        [Fact]
        public void LookupEntityAnswersTheUsersNameOrMinusOne()
        {
            // uc_UserSearch's lookup of the typed user code (UserBlockedPayModesForm)
            string lLookup = "Seltefen/Admin/PopUp/LookupEntity.aspx?AssemblyName=CYREVIA.Mercury.DataObjects.WebSales&Namespace=CYREVIA.Mercury.DataObjects&EntityLookupClass=User&EntityLookupMethod=GetUserString&Id=";
            // The query string names an assembly, namespace, class and method; only the trailing
            // Id changes between the two requests.
            Browser lBrowser = new Browser(gSite, lLookup + "1");

            Assert.Equal("MARIA DA SILVA", lBrowser.Html);
            // Open reuses the same Browser for a second request, whose body must be exactly -1.
            Assert.Equal("-1", lBrowser.Open(lLookup + "7").Html);
        }

        /// <summary>
        /// ParentFieldText may hold several field ids joined by |. The pop-up must pass that text
        /// unchanged as the fourth argument, so both the visible box and its hidden copy get the
        /// name.
        /// </summary>
        [Fact]
        public void ProviderPopUpHandsBackProviderToIdAndBothTextFields()
        {
            // WebProductForm's provider search: the name goes to the box and its hidden copy
            AssertHandsBack("Seltefen/WebProduct/ProviderSearchPopUp.aspx?ParentFieldId=" + Opener + "hidProviderId&ParentFieldText=" + Opener + "txtProvider|" + Opener + "hiddenTxtProvider",
                "<td>150</td><td>EXPRESSO METROPOLITANA</td>",
                "return " + Select("150", "EXPRESSO METROPOLITANA", Opener + "hidProviderId", Opener + "txtProvider|" + Opener + "hiddenTxtProvider"));
        }

        [Fact]
        public void SecurityObjectsPopUpHandsBackActiveObject()
        {
            // WebProductSecurityObjectsForm's object search
            AssertHandsBack("Seltefen/WebProduct/SecurityObjectsSearchPopUp.aspx?ParentFieldId=" + Opener + "hidSoObjectId&ParentFieldText=" + Opener + "txtSecurityObject",
                "<td>2100</td><td>RECARGA PELA INTERNET</td>",
                "return " + Select("2100", "RECARGA PELA INTERNET", Opener + "hidSoObjectId", Opener + "txtSecurityObject"));
        }

        /// <summary>
        /// Unlike the other pop-ups, this one only lists rows when opened. The handback appears
        /// after the grid's select button posts back, as a LoadItemSelected call named
        /// LoadItemSelected_ plus the CallBackLoadItemMethodSufix value, followed by
        /// window.close().
        /// </summary>
        [Fact]
        public void SearchPopupSelectingALineCallsTheOpenersLoadItemSelected()
        {
            // uc_Search's line search (BatchIntegrationForm's srcOriginLine): the class is found by reflection
            string lPage = "Seltefen/SearchPopup.aspx?Class=LineMT&Method=Search&Namespace=CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces&AssemblyName=WebAdminExternalInterfaces&CallBackLoadItemMethodSufix=" + Opener + "srcOriginLine&AditionalFilter=";
            Browser lBrowser = new Browser(gSite, lPage);
            Assert.Contains("<td>100</td><td>CEN-AER</td><td>CENTRO - AEROPORTO</td>", lBrowser.Html);

            string lHtml = lBrowser.Click("grdProvider$ctl02$imgSelect").Html;

            // Arguments come in the order id, description, short code. That differs from the
            // grid's column order of id, code, description.
            Assert.Contains("page.LoadItemSelected('LoadItemSelected_" + Opener + "srcOriginLine','100','CENTRO - AEROPORTO','CEN-AER');", lHtml);
            Assert.Contains("window.close();", lHtml);
        }
    }
}
