/*
 * Drives the store, store calendar and scheduled-hours pages through Browser and checks grids,
 * form values, alerts and redirect targets. Tests that change data first write the rows they need
 * through SiteDatabase.Run. CalendarStore rebuilds store 903 and its calendar rows, and Hour
 * rewrites one scheduled hour, each deleting before inserting. Rows are found by their visible
 * cell text through RowControl or RowCommand rather than by grid index, so seeded or leftover rows
 * do not shift the target. The two calendar pages share theory tests in which each case gives the
 * page, the row text and the field names that differ between them.
 */
using System;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace WebAdmin.Tests
{
    /// <summary>Transport providers, stores and opening schedules: each job of the pages of
    /// Seltefen/TransportProvider (stores and their calendars) and Seltefen/Scheduled (hours, hours groups,
    /// the actions of an hour) on the rows of db/114_transportproviders.sql and
    /// db/914_transportproviders_rows.sql. A test that changes a row puts the row it needs in place
    /// first (keys 901-903), so that running it again gives the same result.</summary>
    [Collection("Site")]
    public class TransportProviderTests
    {
        private const string ListPage = "Seltefen/TransportProvider/TransportProviderStoreList.aspx";
        private const string Stores = "Seltefen/TransportProvider/";
        private const string Scheduled = "Seltefen/Scheduled/";
        /// <summary>
        /// TimeLimits and HoursDays end in TPS_ID=, so the tests append the store id, as in
        /// TimeLimits + "1".
        /// </summary>
        private const string TimeLimits = Stores + "TranspProviderStoreXScheduleTimeLimitsForm.aspx?TPS_ID=";
        private const string HoursDays = Stores + "TransportProviderStoreScheduleHoursDaysForm.aspx?TPS_ID=";
        private readonly SiteFixture gSite;

        public TransportProviderTests(SiteFixture pSite)
        {
            gSite = pSite;
        }

        /// <summary>Store 903 with a time limit (901, weekdays) and a dated group (901, 02/03/2026) to
        /// change, and a time limit (902, Saturday) and a dated group (902, 21/04/2026) to delete.</summary>
        private static void CalendarStore()
        {
            // Each DELETE comes before its INSERT, so the fixed keys can be written again on every
            // run; the calendar rows are cleared by store, removing any row a test added to store
            // 903.
            SiteDatabase.Run("DELETE FROM TRANSPPROVIDERSTORE WHERE TPS_ID = 903",
                "INSERT INTO TRANSPPROVIDERSTORE (TPS_ID, TP_ID, TPS_DESC, TPS_STATUS) VALUES (903, 1, 'POSTO DOS CALENDARIOS', 'A')",
                "DELETE FROM TPSXSCHEDULETIMELIMITS WHERE TPS_ID = 903",
                "INSERT INTO TPSXSCHEDULETIMELIMITS (TPSSTL_ID, TPS_ID, STL_ID, SHOG_ID, TPSSTL_STATUS) VALUES (901, 903, 1, 1, 'A')",
                "INSERT INTO TPSXSCHEDULETIMELIMITS (TPSSTL_ID, TPS_ID, STL_ID, SHOG_ID, TPSSTL_STATUS) VALUES (902, 903, 2, 2, 'A')",
                "DELETE FROM TPSSCHEDULEHOURSDAYS WHERE TPS_ID = 903",
                "INSERT INTO TPSSCHEDULEHOURSDAYS (TSHD_ID, TPS_ID, SHOG_ID, TSHD_DATE, TSHD_STATUS) VALUES (901, 903, 1, DATE '2026-03-02', 'A')",
                "INSERT INTO TPSSCHEDULEHOURSDAYS (TSHD_ID, TPS_ID, SHOG_ID, TSHD_DATE, TSHD_STATUS) VALUES (902, 903, 2, DATE '2026-04-21', 'A')");
        }

        /// <summary>Hour pId of hours group 2 at pHour, for at most 10.</summary>
        private static void Hour(int pId, string pHour)
        {
            // Deleting by SHO_ID first lets each test put the hour it needs on a fixed id, even
            // after another test changed or removed it.
            SiteDatabase.Run("DELETE FROM SCHEDULEDHOURS WHERE SHO_ID = " + pId,
                "INSERT INTO SCHEDULEDHOURS (SHO_ID, SHO_HOUR, SHOG_ID, SHO_QTYMAX, SHO_STATUS) VALUES (" + pId + ", '" + pHour + "', '2', '10', 'A')");
        }

        // Stores: TransportProviderStoreList and TransportProviderStoreForm

        [Fact]
        public void StoreListShowsTheSeededActiveStoreWithItsProvider()
        {
            string lHtml = new Browser(gSite, ListPage).Html;

            Assert.Contains("id=\"ctl00_ContentPlaceHolder1_grdTranspProviderStore\"", lHtml);
            // Columns in order: id, description, provider id, provider name, address.
            Assert.Contains("<td>1</td><td>POSTO RODOVIARIA</td><td>1</td><td>VIACAO CENTRAL</td><td>RUA DA ESTACAO 100</td>", lHtml);
        }

        [Fact]
        public void StoreListFiltersByDescriptionAndProvider()
        {
            // CalendarStore makes sure store 903, a second store of provider 1, exists, so the
            // description filter has something to exclude.
            CalendarStore();
            // The lower-case rodov is expected to match POSTO RODOVIARIA, so the filter must
            // ignore case and match part of the text.
            Browser lList = new Browser(gSite, ListPage).Click("btnFilter", "txtDescription=rodov", "ddlTransportProvider=1");

            Assert.Contains("<td>POSTO RODOVIARIA</td>", lList.Html);
            Assert.DoesNotContain("POSTO DOS CALENDARIOS", lList.Html);
        }

        [Fact]
        public void StoreListFilterFromALaterPageStartsOnTheFirstPage()
        {
            // SEQ_0_TO_20 is read as the numbers 0 to 20, giving 21 stores numbered 930 to 950,
            // enough for the filtered list to have a next page.
            SiteDatabase.Run("DELETE FROM TRANSPPROVIDERSTORE WHERE TPS_ID BETWEEN 930 AND 950;"
                + "INSERT INTO TRANSPPROVIDERSTORE (TPS_ID, TP_ID, TPS_DESC, TPS_ADDRESS, TPS_STATUS) SELECT 930 + SEQ, 1, CONCAT('POSTO PAGINADO ', 930 + SEQ), 'RUA 1', 'A' FROM SEQ_0_TO_20;");
            // Moves to the next page through the paging control's lnkProxima link.
            Browser lList = new Browser(gSite, ListPage).Click("btnFilter", "txtDescription=PAGINADO").Raise("Wuc_Paginacao1$lnkProxima", "");
            // A new filter posted from page 2 must show the first page of its result; PAGINADO 940
            // matches one store, which would not be shown if the page index stayed at 2.
            string lHtml = lList.Click("btnFilter", "txtDescription=PAGINADO 940").Html;
            // The clean-up runs before the assertion, so a failed check does not leave the 21 rows
            // behind.
            SiteDatabase.Run("DELETE FROM TRANSPPROVIDERSTORE WHERE TPS_ID BETWEEN 930 AND 950;");

            Assert.Contains("<td>POSTO PAGINADO 940</td>", lHtml);
        }

        [Fact]
        public void StoreListEditOpensTheStoreForm()
        {
            Browser lList = new Browser(gSite, ListPage);
            // The row is picked by its description cell rather than by position.
            lList.RowCommand("<td>POSTO RODOVIARIA</td>", "Edit");

            Assert.EndsWith("Seltefen/TransportProvider/TransportProviderStoreForm.aspx?RowEditId=1", lList.Location);
        }

        [Fact]
        public void StoreListDeleteDeactivatesTheStore()
        {
            SiteDatabase.Run("DELETE FROM TRANSPPROVIDERSTORE WHERE TPS_ID = 901",
                "INSERT INTO TRANSPPROVIDERSTORE (TPS_ID, TP_ID, TPS_DESC, TPS_STATUS) VALUES (901, 1, 'POSTO A EXCLUIR', 'A')");
            Browser lList = new Browser(gSite, ListPage);
            // The delete button is taken from the row that holds the description.
            lList.Click(lList.RowControl("<td>POSTO A EXCLUIR</td>", "imbDelete"));

            // The store only has to disappear from the list; whether its row stays in the table is
            // not checked.
            Assert.Equal(new[] { "DELETE_SUCCESSFUL" }, lList.Alerts);
            Assert.DoesNotContain("POSTO A EXCLUIR", lList.Html);
        }

        [Fact]
        public void StoreFormSavesANewStoreWithTheProviderChosenInThePopUp()
        {
            SiteDatabase.Run("DELETE FROM TRANSPPROVIDERSTORE WHERE TPS_DESC = 'POSTO NOVO'");
            Browser lForm = new Browser(gSite, Stores + "TransportProviderStoreForm.aspx");
            // Takes the first argument of the popUpSearchList call from the HTML-encoded markup,
            // where &#39; are the quotes and &amp; may appear for the ampersands of a query
            // string, hence the repeated group; HtmlDecode turns them back into plain characters.
            string lPopUp = WebUtility.HtmlDecode(Regex.Match(lForm.Html, "popUpSearchList\\(&#39;([^&]*(&amp;[^&]*)*)&#39;").Groups[1].Value);
            // Reads the first SelectValue call of the pop-up. Group 1 is the provider id and group
            // 2 its name. Groups 3 and 4 are the control names after the last underscore of each
            // target id, so ctl00_ContentPlaceHolder1_hidTranspProviderId gives
            // hidTranspProviderId.
            Match lChoice = Regex.Match(lForm.Open(Stores + lPopUp).Html, "SelectValue\\(&#39;(\\d+)&#39;,&#39;([^&]*)&#39;,&#39;\\w*_(\\w+)&#39;,&#39;\\w*_(\\w+)&#39;\\)");
            // Guards the group order; if the pop-up's arguments changed order, the fields posted
            // below would be swapped.
            Assert.Equal("hidTranspProviderId", lChoice.Groups[3].Value);

            // The form is opened again because lForm has moved to the pop-up; the chosen id and
            // name are posted into the named fields in place of the pop-up's script.
            lForm.Open(Stores + "TransportProviderStoreForm.aspx").Click("btnSave", "txtDescription=POSTO NOVO", "txtAddress=AV BRASIL 5",
                lChoice.Groups[3].Value + "=" + lChoice.Groups[1].Value, lChoice.Groups[4].Value + "=" + lChoice.Groups[2].Value);

            Assert.EndsWith("Seltefen/TransportProvider/TransportProviderStoreList.aspx", lForm.Location);
            // A fresh Browser reads the list, so the row is checked on a page of its own and not
            // on the form's answer.
            Assert.Contains("<td>POSTO NOVO</td><td>" + lChoice.Groups[1].Value + "</td><td>" + lChoice.Groups[2].Value + "</td><td>AV BRASIL 5</td>",
                new Browser(gSite, ListPage).Click("btnFilter", "txtDescription=POSTO NOVO").Html);
        }

        [Fact]
        public void StoreFormShowsTheStoreAndSavesItsChanges()
        {
            SiteDatabase.Run("DELETE FROM TRANSPPROVIDERSTORE WHERE TPS_ID = 902",
                "INSERT INTO TRANSPPROVIDERSTORE (TPS_ID, TP_ID, TPS_DESC, TPS_ADDRESS, TPS_STATUS) VALUES (902, 1, 'POSTO A ALTERAR', 'RUA UM 1', 'A')");
            Browser lForm = new Browser(gSite, Stores + "TransportProviderStoreForm.aspx?RowEditId=902");
            Assert.Equal("RUA UM 1", lForm.Value("txtAddress"));
            // The provider is shown by name, though the store row holds its id 1.
            Assert.Equal("VIACAO CENTRAL", lForm.Value("txtTranspProvider"));

            // Only the address is posted; description and provider must remain as loaded.
            lForm.Click("btnSave", "txtAddress=RUA DOIS 2");

            Assert.EndsWith("Seltefen/TransportProvider/TransportProviderStoreList.aspx", lForm.Location);
            Assert.Equal("RUA DOIS 2", lForm.Open(Stores + "TransportProviderStoreForm.aspx?RowEditId=902").Value("txtAddress"));
        }

        [Fact]
        public void StoreFormLinksOpenTheStoresCalendars()
        {
            Browser lForm = new Browser(gSite, Stores + "TransportProviderStoreForm.aspx?RowEditId=1");
            Assert.EndsWith(TimeLimits + "1", lForm.Raise("lnkDefaultCalendar", "").Location);
            // The form is opened again before the second link, because raising the first leaves
            // lForm on its redirect answer.
            Assert.EndsWith(HoursDays + "1", lForm.Open(Stores + "TransportProviderStoreForm.aspx?RowEditId=1").Raise("lnkPeriodsExceptions", "").Location);
        }

        // A store's calendars: its time limits (TranspProviderStoreXScheduleTimeLimitsForm) and its dated
        // hours groups (TransportProviderStoreScheduleHoursDaysForm), twin pages

        [Theory]
        [InlineData(TimeLimits, "<td>SEGUNDA A SEXTA</td><td>HORARIO COMERCIAL</td>")]
        [InlineData(HoursDays, "<td>16/02/2026</td><td>PLANTAO DE FERIADO</td>")]
        public void CalendarListShowsTheStoresRow(string pPage, string pRow)
        {
            Assert.Contains(pRow, new Browser(gSite, pPage + "1").Html);
        }

        [Theory]
        [InlineData(TimeLimits, "DELETE FROM TPSXSCHEDULETIMELIMITS WHERE TPS_ID = 1 AND STL_ID = 2", "ddlScheduleTimeLimits=2", "<td>SABADO</td><td>PLANTAO DE FERIADO</td>")]
        [InlineData(HoursDays, "DELETE FROM TPSSCHEDULEHOURSDAYS WHERE TPS_ID = 1 AND TSHD_DATE = DATE '2026-12-25'", "txtTpsHoursDaysDate=25/12/2026", "<td>25/12/2026</td><td>PLANTAO DE FERIADO</td>")]
        public void CalendarInsertAddsARow(string pPage, string pClear, string pSet, string pRow)
        {
            // The row the insert will create is removed first, so every run starts from the same
            // state.
            SiteDatabase.Run(pClear);
            // pSet chooses the weekday set or the date; both pages take the hours group from
            // ddlScheduledHoursGroup.
            Browser lPage = new Browser(gSite, pPage + "1").Click("btnInsert", pSet, "ddlScheduledHoursGroup=2");

            Assert.Equal(new[] { "InsertSucessfuly" }, lPage.Alerts);
            Assert.Contains(pRow, lPage.Html);
        }

        [Theory]
        [InlineData(TimeLimits, "<td>SEGUNDA A SEXTA</td>", "ddlScheduleTimeLimits", "1", "ddlScheduledHoursGroup=2", "<td>SEGUNDA A SEXTA</td><td>PLANTAO DE FERIADO</td>")]
        [InlineData(HoursDays, "<td>02/03/2026</td>", "txtTpsHoursDaysDate", "02/03/2026", "txtTpsHoursDaysDate=03/03/2026", "<td>03/03/2026</td><td>HORARIO COMERCIAL</td>")]
        public void CalendarEditShowsTheRowAndUpdateSavesIt(string pPage, string pRow, string pField, string pValue, string pSet, string pSaved)
        {
            CalendarStore();
            Browser lPage = new Browser(gSite, pPage + "903");
            lPage.Raise(lPage.RowControl(pRow, "lnkEdit"), "");
            // pField is the control that must show the loaded row: the time-limit dropdown with 1,
            // or the date box with 02/03/2026.
            Assert.Equal(pValue, lPage.Value(pField));

            // btnUpate is the name the update button has on both pages.
            lPage.Click("btnUpate", pSet);

            Assert.Equal(new[] { "UpdateSucessfuly" }, lPage.Alerts);
            // On the time-limits page the group changes to 2; on the dated page the date moves to
            // 03/03/2026 and the group stays 1.
            Assert.Contains(pSaved, lPage.Html);
        }

        [Theory]
        [InlineData(TimeLimits, "<td>SABADO</td>", "DeletedSucessfuly")]
        [InlineData(HoursDays, "<td>21/04/2026</td>", "DeleteSucessfuly")]
        public void CalendarDeleteRemovesTheRow(string pPage, string pRow, string pAlert)
        {
            CalendarStore();
            Browser lPage = new Browser(gSite, pPage + "903");
            lPage.Click(lPage.RowControl(pRow, "imbDelete"));

            // The two pages answer with differently spelled alerts, DeletedSucessfuly and
            // DeleteSucessfuly, so each case names its own.
            Assert.Equal(new[] { pAlert }, lPage.Alerts);
            Assert.DoesNotContain(pRow, lPage.Html);
        }

        // Hours: ScheduledHoursList, ScheduledHoursForm and ScheduledHoursXTpsAction

        [Fact]
        public void HoursListFiltersByGroupAndHour()
        {
            Browser lList = new Browser(gSite, Scheduled + "ScheduledHoursList.aspx").Click("btnFilter", "ddlScheduledHoursGroup=1", "txtHours=08:00");

            Assert.Contains("<td>HORARIO COMERCIAL</td><td>08:00</td><td>10</td>", lList.Html);
            // The seeded 09:00 must be left out by the hour filter.
            Assert.DoesNotContain("<td>09:00</td>", lList.Html);
        }

        [Fact]
        public void HoursListEditOpensTheHoursForm()
        {
            Browser lList = new Browser(gSite, Scheduled + "ScheduledHoursList.aspx");
            lList.Raise(lList.RowControl("<td>08:00</td>", "lnkEdit"), "");

            Assert.EndsWith("Seltefen/Scheduled/ScheduledHoursForm.aspx?RowEditId=1", lList.Location);
        }

        [Fact]
        public void HoursListActionsOpensTheActionsOfTheHour()
        {
            Browser lList = new Browser(gSite, Scheduled + "ScheduledHoursList.aspx");
            // lnkAction leads to the hour's action quantities, keyed by the same RowEditId as the
            // form.
            lList.Raise(lList.RowControl("<td>08:00</td>", "lnkAction"), "");

            Assert.EndsWith("Seltefen/Scheduled/ScheduledHoursXTpsAction.aspx?RowEditId=1", lList.Location);
        }

        [Fact]
        public void HoursListDeleteRemovesTheHour()
        {
            // Hour 902 at 23:00 gives a row to delete whose hour cell the test expects no seeded
            // hour to share.
            Hour(902, "23:00");
            Browser lList = new Browser(gSite, Scheduled + "ScheduledHoursList.aspx");
            lList.Click(lList.RowControl("<td>23:00</td>", "imbDelete"));

            Assert.Equal(new[] { "DELETE_SUCCESSFUL" }, lList.Alerts);
            Assert.DoesNotContain("<td>23:00</td>", lList.Html);
        }

        [Fact]
        public void HoursFormSavesANewHour()
        {
            // Every 12:00 hour is cleared, whatever its id, since the new hour's id is not known
            // to the test.
            SiteDatabase.Run("DELETE FROM SCHEDULEDHOURS WHERE SHO_HOUR = '12:00'");
            Browser lForm = new Browser(gSite, Scheduled + "ScheduledHoursForm.aspx").Click("btnSave", "ddlScheduledHoursGroup=2", "txtHours=12:00", "txtMaxQtde=4");

            Assert.EndsWith("Seltefen/Scheduled/ScheduledHoursList.aspx", lForm.Location);
            Assert.Contains("<td>PLANTAO DE FERIADO</td><td>12:00</td><td>4</td>", new Browser(gSite, Scheduled + "ScheduledHoursList.aspx").Html);
        }

        [Fact]
        public void HoursFormAsksForTheGroup()
        {
            // With no group posted, the form must refuse with InvalidScheduledGroup instead of
            // saving.
            Browser lForm = new Browser(gSite, Scheduled + "ScheduledHoursForm.aspx").Click("btnSave", "txtHours=13:00", "txtMaxQtde=4");

            Assert.Equal(new[] { "InvalidScheduledGroup" }, lForm.Alerts);
        }

        [Fact]
        public void HoursFormShowsTheHourAndSavesItsChanges()
        {
            Hour(901, "21:00");
            Browser lForm = new Browser(gSite, Scheduled + "ScheduledHoursForm.aspx?RowEditId=901");
            Assert.Equal("21:00", lForm.Value("txtHours"));
            // The group dropdown is expected to hold 2, the group Hour writes.
            Assert.Equal("2", lForm.Value("ddlScheduledHoursGroup"));

            // Only the maximum is changed.
            lForm.Click("btnSave", "txtMaxQtde=7");

            Assert.EndsWith("Seltefen/Scheduled/ScheduledHoursList.aspx", lForm.Location);
            Assert.Equal("7", lForm.Open(Scheduled + "ScheduledHoursForm.aspx?RowEditId=901").Value("txtMaxQtde"));
        }

        [Fact]
        public void HourActionsSavesTheQuantityOfEachAction()
        {
            Hour(903, "07:00");
            SiteDatabase.Run("DELETE FROM SCHEDULEDHOURSXTPSACTION WHERE SHO_ID = 903",
                "INSERT INTO SCHEDULEDHOURSXTPSACTION (SHO_ID, TPSA_ID, TPSASHO_SEQNBR, TPSSHO_QTYMAX, TPSSHO_STATUS) VALUES (903, 1, 1, 2, 'A')");
            Browser lPage = new Browser(gSite, Scheduled + "ScheduledHoursXTpsAction.aspx?RowEditId=903");
            // The quantity boxes are found by the text of their action, PRIMEIRA VIA and SEGUNDA
            // VIA, in their rows.
            string lFirst = lPage.RowControl("PRIMEIRA VIA", "txtTPSA_QTY"), lSecond = lPage.RowControl("SEGUNDA VIA", "txtTPSA_QTY");
            Assert.Equal("2", lPage.Value(lFirst));

            // 4 + 5 = 9 stays within the hour's maximum of 10.
            lPage.Click("btnSave", lFirst + "=4", lSecond + "=5");

            // Saving redirects to the hours list, carrying the hour's id.
            Assert.EndsWith("Seltefen/Scheduled/ScheduledHoursList.aspx?RowEditId=903", lPage.Location);
            lPage.Open(Scheduled + "ScheduledHoursXTpsAction.aspx?RowEditId=903");
            Assert.Equal("4", lPage.Value(lFirst));
            Assert.Equal("5", lPage.Value(lSecond));
        }

        [Fact]
        public void HourActionsRefuseMoreThanTheHoursMaximum()
        {
            Hour(903, "07:00");
            Browser lPage = new Browser(gSite, Scheduled + "ScheduledHoursXTpsAction.aspx?RowEditId=903");
            // 6 + 5 = 11 exceeds the maximum of 10 that Hour set, though each quantity alone stays
            // below it, so the check is expected on the sum.
            lPage.Click("btnSave", lPage.RowControl("PRIMEIRA VIA", "txtTPSA_QTY") + "=6", lPage.RowControl("SEGUNDA VIA", "txtTPSA_QTY") + "=5");

            Assert.Equal(new[] { "MaxQuantityExceeded" }, lPage.Alerts);
        }

        // Hours groups: ScheduledHoursGroupForm

        [Fact]
        public void HoursGroupsListShowsTheSeededGroups()
        {
            Browser lPage = new Browser(gSite, Scheduled + "ScheduledHoursGroupForm.aspx");

            Assert.Contains("<td>1</td><td>HORARIO COMERCIAL</td>", lPage.Html);
            Assert.Contains("<td>2</td><td>PLANTAO DE FERIADO</td>", lPage.Html);
        }

        [Fact]
        public void HoursGroupsInsertAddsAGroup()
        {
            SiteDatabase.Run("DELETE FROM SCHEDULEDHOURSGROUP WHERE SHOG_DESC = 'GRUPO NOVO'");
            Browser lPage = new Browser(gSite, Scheduled + "ScheduledHoursGroupForm.aspx").Click("btnInsert", "txtShogDesc=GRUPO NOVO");

            Assert.Equal(new[] { "InsertSucessfuly" }, lPage.Alerts);
            Assert.Contains("<td>GRUPO NOVO</td>", lPage.Html);
        }

        [Fact]
        public void HoursGroupsEditShowsTheGroupAndUpdateSavesIt()
        {
            SiteDatabase.Run("DELETE FROM SCHEDULEDHOURSGROUP WHERE SHOG_ID = 901",
                "INSERT INTO SCHEDULEDHOURSGROUP (SHOG_ID, SHOG_DESC, SHOG_STATUS) VALUES (901, 'GRUPO A ALTERAR', 'A')");
            Browser lPage = new Browser(gSite, Scheduled + "ScheduledHoursGroupForm.aspx");
            // The group is picked by its id cell, 901.
            lPage.Raise(lPage.RowControl("<td>901</td>", "lnkEdit"), "");
            Assert.Equal("GRUPO A ALTERAR", lPage.Value("txtShogDesc"));

            // Only the description is changed, then posted with the update button.
            lPage.Click("btnUpate", "txtShogDesc=GRUPO ALTERADO");

            Assert.Equal(new[] { "UpdateSucessfuly" }, lPage.Alerts);
            Assert.Contains("<td>901</td><td>GRUPO ALTERADO</td>", lPage.Html);
        }

        [Fact]
        public void HoursGroupsDeleteRemovesTheGroup()
        {
            SiteDatabase.Run("DELETE FROM SCHEDULEDHOURSGROUP WHERE SHOG_ID = 902",
                "INSERT INTO SCHEDULEDHOURSGROUP (SHOG_ID, SHOG_DESC, SHOG_STATUS) VALUES (902, 'GRUPO A EXCLUIR', 'A')");
            Browser lPage = new Browser(gSite, Scheduled + "ScheduledHoursGroupForm.aspx");
            // The delete button is taken from the row of group 902.
            lPage.Click(lPage.RowControl("<td>902</td>", "imbDelete"));

            Assert.Equal(new[] { "DeletedSucessfuly" }, lPage.Alerts);
            Assert.DoesNotContain("GRUPO A EXCLUIR", lPage.Html);
        }
    }
}
