/*
 * Drives the usage-plan admin pages through a Browser bound to the shared site, checking alerts
 * and exact HTML fragments of grid rows and selected options against seeded rows. Each test opens
 * a page, posts a filter or button with field values, and often reopens a list to see that the
 * change was stored. Rows a test creates carry a Unique number or a Day of their own, so reruns
 * and other tests in the shared database never match them by accident. SiteDatabase is used beside
 * the pages to seed provider and holder rows or to read back stored columns. Tests that change
 * seeded rows toggle between two values, so every run makes a real change.
 */
using System;
using System.Text.RegularExpressions;
using Xunit;
using static WebAdmin.Tests.TestRun;

namespace WebAdmin.Tests
{
    /// <summary>Usage plans (Seltefen/CityBus): bonuses and their ranges, application fares, the
    /// plans of providers and card holders, the usage history, the denied uses and the usage bills, with
    /// the rows of db/130_usageplans.sql and db/930_usageplans.sql, each job as the administrator does it.</summary>
    [Collection("Site")]
    public class UsagePlanTests
    {
        /// <summary>
        /// Page paths relative to the site root; the two form paths end in a query key so an id or
        /// provider can be appended.
        /// </summary>
        private const string BonusList = "Seltefen/CityBus/UsagePlanBonus/UsagePlanBonusList.aspx";
        private const string BonusForm = "Seltefen/CityBus/UsagePlanBonus/UsagePlanBonusMtForm.aspx?RowEditId=";
        private const string FareList = "Seltefen/CityBus/UsagePlanAppFare/UsagePlanAppFareList.aspx";
        private const string BillList = "Seltefen/CityBus/UsageBill/UsageBillList.aspx";
        private const string BillClosureList = "Seltefen/CityBus/UsagePlanBillClosure/UsagePlanBillClosureList.aspx";
        private const string UsageHistory = "Seltefen/CityBus/CardUsageHistory/CardUsageHistoryList.aspx";
        private const string DeniedList = "Seltefen/CityBus/DeniedReason/DeniedReasonList.aspx";
        // the query string LoginRedirect builds for the page the signing-in system names, with its _params
        private const string ProviderPlan = "Seltefen/CityBus/ProviderUsagePlan/ProviderUsagePlanForm.aspx?_PageBack=&_Params=";
        private const string HolderPlan = "Seltefen/CityBus/RechargeInfoXUsagePlanApp/RechargeInfoXUsagePlanAppForm.aspx?_PageBack=&_Params=";
        /// <summary>
        /// Shared by every test of the Site collection, so all of them work against one site and
        /// one database.
        /// </summary>
        private readonly SiteFixture gSite;

        public UsagePlanTests(SiteFixture pSite)
        {
            gSite = pSite;
        }

        /// <summary>A day of its own for a period, from a Unique(6) (six digits keep it a date).</summary>
        private static string Day(long pUnique)
        {
            // A Unique of 31 gives 01/02/2100; the '/' in the format is the current culture's date
            // separator, which the filters and the asserted cells must both use.
            return new DateTime(2100, 1, 1).AddDays(pUnique).ToString("dd/MM/yyyy");
        }

        private static string Selected(string pValue, string pText)
        {
            // Matches an option exactly as the pages render it, with the selected attribute before
            // the value, so a different attribute order would not match.
            return "<option selected=\"selected\" value=\"" + pValue + "\">" + pText + "</option>";
        }

        [Fact]
        public void BonusListShowsTheSeededBonusWithItsValidity()
        {
            // The leading input tail ties the match to the start of seeded bonus row 1, not to a
            // stray "1" elsewhere on the page.
            Assert.Contains("value=\"1\" /></td><td>1</td><td>BONUS PRE-PAGO 2026</td><td>30</td><td>01/01/2026</td><td>31/12/2026</td><td>A</td>", new Browser(gSite, BonusList).Html);
        }

        [Fact]
        public void BonusListFilterByPlanKeepsItsBonusOnly()
        {
            Browser lList = new Browser(gSite, BonusList).Click("btnFilter", "ddlUsagePlan=1");

            Assert.Contains("<td>1</td><td>BONUS PRE-PAGO 2026</td>", lList.Html);
            // This checks the whole page, so any cell reading exactly 2 fails it, not only a row
            // for bonus 2.
            Assert.DoesNotContain("<td>2</td>", lList.Html);
        }

        [Fact]
        public void BonusInsertFromTheListSavesANewBonus()
        {
            long lUnique = Unique(6);
            string lDay = Day(lUnique);
            // Only this bonus carries this day, so filtering by it on both period fields finds
            // just the new row.
            Browser lPage = new Browser(gSite, BonusList).Click("btnInsertBonus")
                .Click("btnSave", "txtDescription=BONUS " + lUnique, "ddlPlanBonus=1", "txtValidityQtyDay=7", "txtValidityStart=" + lDay, "txtValidityEnd=" + lDay);

            Assert.Equal(new[] { "InsertSucessfuly" }, lPage.Alerts);
            // The match starts at "</td>" because the new bonus's id is not known.
            Assert.Contains("</td><td>BONUS " + lUnique + "</td><td>7</td><td>" + lDay + "</td><td>" + lDay + "</td><td>A</td>",
                lPage.Open(BonusList).Click("btnFilter", "txtValidityStart=" + lDay, "txtValidityEnd=" + lDay).Html);
        }

        [Fact]
        public void BonusEditFromTheListUpdatesIt()
        {
            string lDesc = "BONUS POS " + Unique(6);
            // After filtering to id 2, Edit$0 is the edit command of the grid's first row, which
            // must be bonus 2, as the URL check proves.
            Browser lPage = new Browser(gSite, BonusList).Click("btnFilter", "txtId=2").Raise("grdUsagePlanBonus", "Edit$0");

            Assert.EndsWith("UsagePlanBonusMtForm.aspx?RowEditId=2", lPage.Url);
            // The description is new on each run, so finding it in the list shows this save was
            // stored.
            Assert.Equal(new[] { "UpdateSucessfuly" }, lPage.Click("btnSave", "txtDescription=" + lDesc).Alerts);
            Assert.Contains("<td>2</td><td>" + lDesc + "</td>", lPage.Open(BonusList).Click("btnFilter", "txtId=2").Html);
        }

        [Fact]
        public void BonusDeleteRowInactivatesIt()
        {
            long lUnique = Unique(6);
            string lDay = Day(lUnique);
            // No validity quantity is given, which is why the deleted row shows &nbsp; in that
            // cell.
            new Browser(gSite, BonusList).Click("btnInsertBonus")
                .Click("btnSave", "txtDescription=APAGAR " + lUnique, "ddlPlanBonus=2", "txtValidityStart=" + lDay, "txtValidityEnd=" + lDay);
            Browser lList = new Browser(gSite, BonusList).Click("btnFilter", "txtValidityStart=" + lDay, "txtValidityEnd=" + lDay);

            // ctl02 names the grid's first data row, which after the day filter is the bonus just
            // inserted.
            lList.Click("ctl02$imbDelete");

            Assert.Equal(new[] { "DeleteSucessfuly" }, lList.Alerts);
            // The deleted bonus stays listed, with its status cell turned from A to I.
            Assert.Contains("<td>APAGAR " + lUnique + "</td><td>&nbsp;</td><td>" + lDay + "</td><td>" + lDay + "</td><td>I</td>", lList.Html);
        }

        [Fact]
        public void BonusFormListsTheRangesOfItsBonusByValueType()
        {
            Browser lForm = new Browser(gSite, BonusForm + "1");

            Assert.Contains(Selected("1", "CITYBUS PRE-PAGO"), lForm.Html);
            // A percentage range shows its return as "10,00%" and a value range as "R$ 1,50", so
            // the return's format follows the value type.
            Assert.Contains("<td>ATE 20 VIAGENS</td><td>0</td><td>20</td><td>10,00%</td><td>QUANTIDADE DE VIAGENS</td><td>PERCENTUAL</td>", lForm.Html);
            Assert.Contains("<td>ACIMA DE 20 VIAGENS</td><td>21</td><td>999</td><td>R$ 1,50</td>", lForm.Html);
            // Ranges of other bonuses must not appear on bonus 1's form.
            Assert.DoesNotContain("TODAS AS VIAGENS", lForm.Html);
        }

        [Fact]
        public void RangeNewFromTheBonusFormSavesItUnderTheBonus()
        {
            long lMin = Unique(6);
            Browser lPage = new Browser(gSite, BonusForm + "1").Click("btnNewRangeBonus");
            // The new range form opens without a RowEditId, so saving inserts under the bonus
            // being viewed.
            Assert.EndsWith("UsagePlanBonusDtForm.aspx", lPage.Url);

            Assert.Equal(new[] { "InsertSucessfuly" }, lPage.Click("btnSave", "txtDescription=FAIXA " + lMin, "ddlReferenceType=2", "ddlReferenceValueType=1",
                "txtMinValue=" + lMin, "txtMaxValue=" + (lMin + 10), "txtReturnValue=2,50").Alerts);
            // btnBack returns to the bonus form, whose range grid shows reference type 2 as "VALOR
            // UTILIZADO" and value type 1 as "VALOR".
            Assert.Contains("<td>FAIXA " + lMin + "</td><td>" + lMin + "</td><td>" + (lMin + 10) + "</td><td>R$ 2,50</td><td>VALOR UTILIZADO</td><td>VALOR</td>",
                lPage.Click("btnBack").Html);
        }

        [Fact]
        public void RangeEditFromTheBonusFormUpdatesIt()
        {
            string lDesc = "TODAS " + Unique(6);
            Browser lPage = new Browser(gSite, BonusForm + "2").Raise("grdRangeBonus", "Edit$0");

            // The first range of bonus 2 is range 3, as the edit URL shows.
            Assert.EndsWith("UsagePlanBonusDtForm.aspx?RowEditId=3", lPage.Url);
            Assert.Equal(new[] { "UpdateSucessfuly" }, lPage.Click("btnSave", "txtDescription=" + lDesc).Alerts);
            Assert.Contains("<td>" + lDesc + "</td><td>0</td><td>999</td><td>5,00%</td>", lPage.Click("btnBack").Html);
        }

        [Fact]
        public void RangeDeleteRowRemovesItFromTheBonus()
        {
            long lMin = Unique(6);
            Browser lForm = new Browser(gSite, BonusForm + "2").Click("btnNewRangeBonus")
                .Click("btnSave", "txtDescription=APAGAR " + lMin, "ddlReferenceType=1", "ddlReferenceValueType=2", "txtMinValue=" + lMin, "txtMaxValue=" + lMin, "txtReturnValue=1")
                .Click("btnBack");
            Assert.Contains("<td>APAGAR " + lMin + "</td>", lForm.Html);
            // The range's row position is not known, so the delete control is taken from the row
            // holding its description.
            lForm.Click(lForm.RowControl("<td>APAGAR " + lMin + "</td>", "imbDelete"));

            Assert.Equal(new[] { "DeleteSucessfuly" }, lForm.Alerts);
            Assert.DoesNotContain("<td>APAGAR " + lMin + "</td>", lForm.Html);
        }

        [Fact]
        public void FareListShowsTheSeededFares()
        {
            Assert.Contains("value=\"2\" /></td><td>2</td><td>CITYBUS POS</td><td>01/01/2026</td><td>31/12/2026</td>", new Browser(gSite, FareList).Html);
        }

        [Fact]
        public void FareListFilterByApplicationKeepsItsFaresOnly()
        {
            // Application 30 keeps the CITYBUS PRE fare and drops every CITYBUS POS fare.
            Browser lList = new Browser(gSite, FareList).Click("btnFilter", "ddlAplication=30");

            Assert.Contains("<td>1</td><td>CITYBUS PRE</td><td>01/01/2026</td><td>31/12/2026</td><td>R$ 4,50</td>", lList.Html);
            Assert.DoesNotContain("CITYBUS POS</td>", lList.Html);
        }

        [Fact]
        public void FareInsertFromTheListSavesANewFare()
        {
            string lDay = Day(Unique(6));
            // The day keeps this fare apart from the seeded 2026 fares and from fares of earlier
            // runs.
            Browser lPage = new Browser(gSite, FareList).Click("btnInsertFare")
                .Click("btnSave", "ddlAplication=31", "txtStartPeriod=" + lDay, "txtEndPeriod=" + lDay, "txtFareValue=5,75");

            Assert.Equal(new[] { "InsertSucessfuly" }, lPage.Alerts);
            Assert.Contains("</td><td>CITYBUS POS</td><td>" + lDay + "</td><td>" + lDay + "</td><td>R$ 5,75</td><td>A</td>",
                lPage.Open(FareList).Click("btnFilter", "txtStartPeriod=" + lDay, "txtEndPeriod=" + lDay).Html);
        }

        [Fact]
        public void FareEditFromTheListUpdatesIt()
        {
            // A Unique of 123456 gives "56,25"; the remainder keeps the fare at two digits at
            // most, and 0 gives "0,25".
            string lFare = (Unique(6) % 100) + ",25";
            // Application 31 with the 2026 period leaves seeded fare 2 first, since fares inserted
            // by other tests use days from 2100 on.
            Browser lPage = new Browser(gSite, FareList).Click("btnFilter", "ddlAplication=31", "txtStartPeriod=01/01/2026", "txtEndPeriod=31/12/2026")
                .Raise("grdUsagePlanAppFare", "Edit$0");

            Assert.EndsWith("UsagePlanAppFareForm.aspx?RowEditId=2", lPage.Url);
            Assert.Contains(Selected("31", "CITYBUS POS"), lPage.Html);
            Assert.Equal(new[] { "UpdateSucessfuly" }, lPage.Click("btnSave", "txtFareValue=" + lFare).Alerts);
            // The unfiltered list shows fare 2 with the new value, so the update changed the
            // seeded row itself.
            Assert.Contains("<td>2</td><td>CITYBUS POS</td><td>01/01/2026</td><td>31/12/2026</td><td>R$ " + lFare + "</td>", lPage.Open(FareList).Html);
        }

        [Fact]
        public void FareSavedAfterAnEditIsANewFare()
        {
            string lDay = Day(Unique(6));
            // Edit, then a save with no changes; the form then stays open for the next save.
            Browser lPage = new Browser(gSite, FareList).Click("btnFilter", "ddlAplication=31", "txtStartPeriod=01/01/2026", "txtEndPeriod=31/12/2026")
                .Raise("grdUsagePlanAppFare", "Edit$0").Click("btnSave");

            // A second save on the same form inserts, and fare 2 below keeps its 2026 period, so
            // that save did not overwrite the edited fare.
            Assert.Equal(new[] { "InsertSucessfuly" }, lPage.Click("btnSave", "ddlAplication=31", "txtStartPeriod=" + lDay, "txtEndPeriod=" + lDay, "txtFareValue=5,75").Alerts);
            Assert.Contains("<td>2</td><td>CITYBUS POS</td><td>01/01/2026</td><td>31/12/2026</td>", lPage.Open(FareList).Html);
        }

        [Fact]
        public void FareDeleteRowInactivatesIt()
        {
            string lDay = Day(Unique(6));
            new Browser(gSite, FareList).Click("btnInsertFare")
                .Click("btnSave", "ddlAplication=30", "txtStartPeriod=" + lDay, "txtEndPeriod=" + lDay, "txtFareValue=1");
            Browser lList = new Browser(gSite, FareList).Click("btnFilter", "txtStartPeriod=" + lDay, "txtEndPeriod=" + lDay);

            lList.Click("ctl02$imbDelete");

            Assert.Equal(new[] { "DeleteSucessfuly" }, lList.Alerts);
            // Value 1 is shown as "R$ 1,00", and the deleted fare stays listed with status I.
            Assert.Contains("<td>" + lDay + "</td><td>R$ 1,00</td><td>I</td>", lList.Html);
        }

        [Fact]
        public void UsageBillFilterByStatusListsThePaidBill()
        {
            Browser lList = new Browser(gSite, BillList).Click("btnFilter", "ddlStatus=P");

            // Only paid bills show, so no "Pendente" status may appear.
            Assert.Contains("<td>2</td><td>300</td><td>31/12/2025</td><td>10/01/2026</td><td>R$ 40,00</td><td>08/01/2026</td><td>R$ 40,00</td><td>Pago</td>", lList.Html);
            Assert.DoesNotContain("Pendente</td>", lList.Html);
        }

        [Fact]
        public void UsageBillFilterByClosureDateShowsTheBillsProviderAndStatus()
        {
            Browser lList = new Browser(gSite, BillList).Click("btnFilter", "txtClosureDateIni=05/01/2026", "txtClosureDateEnd=05/01/2026");

            // Setting both closure dates to one day gives a one-day range; an unpaid bill shows an
            // empty payment date and "R$ 0,00" paid.
            Assert.Contains("<td>901</td><td>300</td><td>05/01/2026</td><td>20/01/2026</td><td>R$ 40,00</td><td></td><td>R$ 0,00</td><td>Pendente</td>", lList.Html);
        }

        [Fact]
        public void UsageBillWithoutAFilterAsksForOne()
        {
            // Posting with every filter empty gives only this alert.
            Assert.Equal(new[] { "Fill in at least one filter." }, new Browser(gSite, BillList).Click("btnFilter").Alerts);
        }

        [Fact]
        public void UsageBillProviderPopUpHandsBackTheProviderItFiltersBy()
        {
            Browser lList = new Browser(gSite, BillList);
            // The onclick is HTML-encoded, &#39; for the quote and &amp; for the ampersand; the
            // two groups are joined with "&" and the leading "../" is dropped, since from the
            // UsageBill folder it leads to Seltefen/CityBus/.
            string lPopUp = Regex.Match(lList.Html, "popUpSearchList\\(&#39;\\.\\./([^&]*)&amp;([^&]*)&#39;").Result("$1&$2");
            Assert.Equal("WebProduct/ProviderSearchPopUp.aspx?ParentFieldId=ctl00_ContentPlaceHolder1_hidProviderId&ParentFieldText=ctl00_ContentPlaceHolder1_txtProvider", lPopUp);

            // The pop-up's select link for provider 300 names the same hidden field and text box
            // that the list passed in its query.
            Assert.Contains("SelectValue(&#39;300&#39;,&#39;CITYBUS TRANSPORTES&#39;,&#39;ctl00_ContentPlaceHolder1_hidProviderId&#39;,&#39;ctl00_ContentPlaceHolder1_txtProvider&#39;);",
                new Browser(gSite, "Seltefen/CityBus/" + lPopUp).Html);
            // Posts the two values the pop-up's select would set.
            lList.Click("btnFilter", "hidProviderId=300", "txtProvider=CITYBUS TRANSPORTES");
            Assert.Contains("<td>1</td><td>300</td><td>31/01/2026</td><td>10/02/2026</td><td>R$ 45,00</td><td></td><td>R$ 0,00</td><td>Pendente</td>", lList.Html);
            // The provider's name stays in the text box after filtering.
            Assert.Contains("value=\"CITYBUS TRANSPORTES\"", lList.Html);
        }

        [Fact]
        public void BillClosureListShowsTheBills()
        {
            Browser lList = new Browser(gSite, BillClosureList);

            Assert.Contains("<td>1</td><td>31/01/2026</td><td>10/02/2026</td><td>45</td><td>N</td>", lList.Html);
            // Paid bill 2 shows its payment date after the status, while unpaid bill 1 has none.
            Assert.Contains("<td>2</td><td>31/12/2025</td><td>10/01/2026</td><td>40</td><td>P</td><td>08/01/2026</td>", lList.Html);
        }

        [Fact]
        public void BillClosureFilterByUserKeepsTheUsersBills()
        {
            Browser lList = new Browser(gSite, BillClosureList).Click("btnFilter", "txtIdUser=300");

            Assert.Contains("<td>2</td><td>31/12/2025</td>", lList.Html);
            // User 300 has bill 2 only, so bill 1 must not be listed.
            Assert.DoesNotContain("<td>1</td><td>31/01/2026</td>", lList.Html);
        }

        [Fact]
        public void UsageHistoryFilterByMonthShowsTheUsagesWithTheirBonus()
        {
            Browser lList = new Browser(gSite, UsageHistory).Click("btnFilter", "ddlMonth=1", "ddlYear=2026", "txtUserName=maria");

            // The fare of 4,50 less the range's 10,00% bonus gives the charged 4,05 (4,50 × 0,90).
            Assert.Contains("<td>MARIA DA SILVA</td><td>1.1.4567</td><td>12/01/2026 08:15:00</td><td>CENTRO - AEROPORTO</td><td>ATE 20 VIAGENS</td><td>R$ 4,50</td><td>10,00%</td><td>R$ 4,05</td>", lList.Html);
            // A February usage of the same user must be left out of January.
            Assert.DoesNotContain("03/02/2026", lList.Html);
        }

        [Fact]
        public void UsageHistoryFilterByUserLeavesOutOtherUsers()
        {
            Browser lList = new Browser(gSite, UsageHistory).Click("btnFilter", "ddlMonth=2", "ddlYear=2026", "txtUserId=1");
            Assert.Contains("<td>03/02/2026 18:40:00</td>", lList.Html);

            // The second filter changes only the user id, keeping the February period from the
            // first.
            Assert.DoesNotContain("MARIA DA SILVA", lList.Click("btnFilter", "txtUserId=300").Html);
        }

        [Fact]
        public void UsageHistoryListsAUsageWithoutAFare()
        {
            // Deleting usage 90 first lets the insert run again on every run without a duplicate
            // key.
            SiteDatabase.Run("DELETE FROM USAGEPLANCLOSUREDT WHERE UPCDT_ID = 90",
                "INSERT INTO USAGEPLANCLOSUREDT (UPCDT_ID, UPCMT_ID, USR_ID, UPCDT_USRNAME, ISS_ID, CD_ID, CRD_SNR, UPCDT_CARDNUMBER, UPCDT_USAGEDATE, UPCDT_LINEDESC, UPCDT_STATUS)"
                + " VALUES (90, 1, 1, 'MARIA DA SILVA', 1, 1, 4567, '1.1.4567', TIMESTAMP '2026-02-10 07:00:00', 'CENTRO - AEROPORTO', 'A')");

            Browser lList = new Browser(gSite, UsageHistory).Click("btnFilter", "ddlMonth=2", "ddlYear=2026", "txtUserId=1");

            // With no fare or bonus range stored, the range shows &nbsp;, the fare and charged
            // cells are empty and the bonus shows 0,00%.
            Assert.Contains("<td>10/02/2026 07:00:00</td><td>CENTRO - AEROPORTO</td><td>&nbsp;</td><td></td><td>0,00%</td><td></td>", lList.Html);
        }

        [Fact]
        public void DeniedReasonFilterListsTheDeniedUsesOfThePeriod()
        {
            Browser lList = new Browser(gSite, DeniedList).Click("btnFilter", "txtStartDate=12/01/2026", "txtEndDate=12/01/2026", "txtCard=1.1.4567-0", "txtVehicle=1502");

            // The matching use shows the card split into its three parts, 1, 1 and 4567.
            Assert.Contains("<td>9001</td><td>1</td><td>1</td><td>4567</td><td>12/01/2026</td>", lList.Html);
            Assert.Contains("<td>CARTAO BLOQUEADO</td><td>1</td><td>VALIDADOR</td>", lList.Html);
        }

        [Fact]
        public void DeniedReasonCardWithoutItsSerialListsNoUses()
        {
            Browser lList = new Browser(gSite, DeniedList).Click("btnFilter", "txtStartDate=12/01/2026", "txtEndDate=12/01/2026", "txtCard=1.1");

            // A card given only as its first two parts matches no use.
            Assert.DoesNotContain("<td>9001</td>", lList.Html);
        }

        [Fact]
        public void DeniedReasonWithoutThePeriodAsksForIt()
        {
            // Posting without a period gives this alert, whatever other filters are set.
            Assert.Equal(new[] { "NoDateFilterSelected" }, new Browser(gSite, DeniedList).Click("btnFilter").Alerts);
        }

        [Fact]
        public void DeniedReasonModeLoadsItsReasonsToFilterBy()
        {
            // Changing the mode posts back and loads only the reasons of mode 1 into the reason
            // list.
            Browser lList = new Browser(gSite, DeniedList).Raise("ddlDeniedReasonMode", "", "ddlDeniedReasonMode=1");
            Assert.Contains("<option value=\"1\">CARTAO BLOQUEADO</option>", lList.Html);
            Assert.DoesNotContain("SALDO INSUFICIENTE", lList.Html);

            lList.Click("btnFilter", "ddlDeniedReason=1", "txtStartDate=01/01/2026", "txtEndDate=31/01/2026");

            Assert.Contains("<td>CARTAO BLOQUEADO</td><td>1</td><td>VALIDADOR</td>", lList.Html);
        }

        [Fact]
        public void ProviderPlanFormShowsTheProvidersPlan()
        {
            Browser lForm = new Browser(gSite, ProviderPlan + "300");

            Assert.Contains(Selected("2", "CITYBUS POS-PAGO"), lForm.Html);
            Assert.Contains(Selected("31", "CITYBUS POS"), lForm.Html);
            // The bonus list starts with a -1 option and bonus 2 is the selected entry right after
            // it.
            Assert.Matches("ddlUsagePlanBonusMT\"[^>]*>\\s*<option value=\"-1\">[^<]*</option>\\s*<option selected=\"selected\" value=\"2\">", lForm.Html);
        }

        [Fact]
        public void ProviderPlanSaveInsertsThePlanOfAProviderWithoutOne()
        {
            // A Unique of 42 gives provider "1000042", and appending "1" gives its holder
            // 10000421, away from the seeded ids.
            string lProvider = (1000000 + Unique(6)).ToString();
            SiteDatabase.Run("INSERT INTO RECHARGEINFO (RI_ID, PRV_ID, RI_STATUS) VALUES (" + lProvider + "1, " + lProvider + ", 'A')");
            // Choosing plan 1 posts back and loads that plan's applications, among them 30.
            Browser lForm = new Browser(gSite, ProviderPlan + lProvider).Raise("ddlUsagePlan", "", "ddlUsagePlan=1");
            Assert.Contains("<option value=\"30\">CITYBUS PRE</option>", lForm.Html);

            lForm.Click("btnSave", "ddlApplication=30", "ddlUsagePlanBonusMT=1", "ddlPayDayOption=20");

            // After the save the hidden plan id is no longer empty, so a provider plan was
            // inserted.
            Assert.DoesNotContain("$hidPrvUpId\" value=\"\"", lForm.Html);
            Assert.Contains(Selected("20", "20"), lForm.Open(ProviderPlan + lProvider).Html);
            Assert.Contains(Selected("30", "CITYBUS PRE"), lForm.Html);
            // The holder of the new provider gets its own plan row, recorded with ADMIN as the
            // registering user.
            Assert.Equal("ADMIN", SiteDatabase.Value("SELECT RIUPAPP_REGUSER FROM RECHARGEINFOXUSAGEPLANAPP WHERE RI_ID = " + lProvider + "1"));
        }

        [Fact]
        public void ProviderPlanSaveUpdatesThePayDay()
        {
            Browser lForm = new Browser(gSite, ProviderPlan + "300");
            // Toggles between 15 and 5 against the stored day, so every run stores a different
            // one.
            string lPayDay = lForm.Html.Contains(Selected("15", "15")) ? "5" : "15";

            lForm.Click("btnSave", "ddlPayDayOption=" + lPayDay);

            Assert.Contains(Selected(lPayDay, lPayDay), lForm.Open(ProviderPlan + "300").Html);
            // The plan id stays 1, so the save updated the existing plan instead of adding one.
            Assert.Contains("$hidPrvUpId\" value=\"1\"", lForm.Html);
        }

        [Fact]
        public void ProviderPlanSaveKeepsNoHolderPlanWhenTheSecondFails()
        {
            string lProvider = (1000000 + Unique(6)).ToString();
            // two holders of the provider without a plan; the key the second holder's plan takes is in use
            SiteDatabase.Run("INSERT INTO RECHARGEINFO (RI_ID, PRV_ID, RI_STATUS) VALUES (" + lProvider + "1, " + lProvider + ", 'A')",
                "INSERT INTO RECHARGEINFO (RI_ID, PRV_ID, RI_STATUS) VALUES (" + lProvider + "2, " + lProvider + ", 'A')",
                "INSERT INTO RECHARGEINFOXUSAGEPLANAPP (RIUPAPP_ID, RIUPAPP_STATUS) SELECT SEQ_VALUE + 3, 'I' FROM SEQUENCES WHERE SEQ_NAME = 'RIUPAPP_ID'");

            new Browser(gSite, ProviderPlan + lProvider).Raise("ddlUsagePlan", "", "ddlUsagePlan=1")
                .Click("btnSave", "ddlApplication=30", "ddlUsagePlanBonusMT=1", "ddlPayDayOption=20");

            // A count of 0 shows that the first holder's plan row, written before the second
            // failed, was not kept either.
            Assert.Equal("0", SiteDatabase.Value("SELECT COUNT(*) FROM RECHARGEINFOXUSAGEPLANAPP WHERE RI_ID IN (" + lProvider + "1, " + lProvider + "2)"));
        }

        [Fact]
        public void HolderPlanFormShowsTheHolderAndThePlan()
        {
            Browser lForm = new Browser(gSite, HolderPlan + "300");

            // Holder 300's name and its stored plan and application come up selected.
            Assert.Contains("value=\"MARIA DA SILVA\"", lForm.Html);
            Assert.Contains(Selected("1", "CITYBUS PRE-PAGO"), lForm.Html);
            Assert.Contains(Selected("30", "CITYBUS PRE"), lForm.Html);
        }

        [Fact]
        public void HolderPlanSaveStoresTheChosenPlan()
        {
            Browser lForm = new Browser(gSite, HolderPlan + "301");
            Assert.Contains("value=\"JOAO PEREIRA\"", lForm.Html);
            // Switches holder 301 to the plan it does not have, so each run stores a real change.
            string[] lPlan = lForm.Html.Contains(Selected("1", "CITYBUS PRE-PAGO")) ? new[] { "2", "31", "CITYBUS POS" } : new[] { "1", "30", "CITYBUS PRE" };

            lForm.Raise("ddlUsagePlan", "", "ddlUsagePlan=" + lPlan[0]).Click("btnSave", "ddlApplication=" + lPlan[1]);

            // The single alert is an insert or an update, depending on whether holder 301 already
            // had a plan.
            Assert.Matches("^(Insert|Update)Sucessfuly$", Assert.Single(lForm.Alerts));
            // Reopening the form shows the chosen application selected, so the plan was stored.
            Assert.Contains(Selected(lPlan[1], lPlan[2]), lForm.Open(HolderPlan + "301").Html);
        }
    }
}
