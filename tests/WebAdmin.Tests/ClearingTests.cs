/*
 * Drives the site's clearing pages through Browser, a signed-in client that posts each page's form
 * back, and checks the HTML and alerts that come back. Each test opens a list or form, reaches
 * records through row commands, insert buttons or postbacks, saves, and reopens or filters a list
 * to see the result; AssertUpdated, AssertInserted and AssertEntryInsertedAndDeleted hold the
 * sequences several tests share. Saved values carry gRun, so a filter finds this run's rows and
 * not those of earlier runs. One test puts its own rows in place with SiteDatabase and deletes
 * them again.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static WebAdmin.Tests.TestRun;

namespace WebAdmin.Tests
{
    /// <summary>Clearing, each page reached from the one that leads to it: the lists show the
    /// rows of db/109_clearing.sql, their row commands open the forms, the forms insert and update, the
    /// external entries are deleted, ExecuteClearing moves a period through its statuses and the line
    /// groups of a provider's rate keep their lines and rates. New rows carry a number of this run.</summary>
    [Collection("Site")]
    public class ClearingTests
    {
        /// <summary>
        /// Kept without a leading slash so that Browser, which resolves page addresses against the
        /// site's URL with Uri, keeps any path the site URL has.
        /// </summary>
        private const string Admin = "Seltefen/Admin/";
        /// <summary>
        /// The query string is percent-encoded (%3D is '=', %2C is ','), so it carries
        /// TP_ID=1,TPR_ID= and each test appends the rate's id.
        /// </summary>
        private const string GroupList = Admin + "ClrTransportProvidersRates/frmLineGroupRatesList.aspx?_Params=TP_ID%3D1%2CTPR_ID%3D";
        /// <summary>
        /// Opens a line group's form directly; tests append the group's id.
        /// </summary>
        private const string GroupForm = Admin + "ClrTransportProvidersRates/frmLineGroupRatesForm.aspx?TP_ID=1&TPR_ID=1&LGRM_ID=";
        /// <summary>
        /// Unique(5) gives 0 to 99999 and the format pads it to five characters (4217 becomes
        /// "04217"), so taking the first two digits as decimals always works. Being static, one
        /// value serves every test of the class in a run.
        /// </summary>
        private static readonly string gRun = Unique(5).ToString("00000");
        /// <summary>A whole number of this run above 10000 as typed and as the lists print it (pt-BR).</summary>
        private static readonly int gUnits = 10000 + int.Parse(gRun);
        /// <summary>
        /// pt-BR groups thousands with '.', so gRun "04217" gives 14217, listed as "14.217"; the
        /// tests add ",25" and the like as the pt-BR decimal part.
        /// </summary>
        private static readonly string gUnitsShown = gUnits.ToString("#,##0", new System.Globalization.CultureInfo("pt-BR"));
        private readonly SiteFixture gSite;

        public ClearingTests(SiteFixture pSite)
        {
            gSite = pSite;
        }

        /// <summary>
        /// The cells are matched as the grid writes them, so a change in column order or date
        /// format fails this test.
        /// </summary>
        [Fact]
        public void CheckingAccountTypesListShowsTheSeededTypeWithItsStatusText()
        {
            Browser lList = new Browser(gSite, Admin + "ClrCheckingAccountTypes/CheckingAccountTypesList.aspx");

            Assert.Contains("id=\"ctl00_ContentPlaceHolder1_grdCheckingAccountTypes\"", lList.Html);
            Assert.Contains("<td>1</td><td>FARE REVENUE</td><td>C</td><td>Active</td><td>05/01/2026</td>", lList.Html);
        }

        /// <summary>Opens the list row holding pRow with pCommand (its ButtonField's command, or its
        /// image button imbEdit), checks the form shows pShown, saves pFields: the form shows pSaved.</summary>
        private void AssertUpdated(string pList, string pRow, string pCommand, string pShown, string pSaved, params string[] pFields)
        {
            // A new Browser per call, so each use starts signed in on the list, whatever earlier
            // tests left on other pages.
            Browser lPage = new Browser(gSite, Admin + pList);
            // imbEdit is an image button in the row: RowControl finds its full name and Click
            // posts its .x/.y coordinates. Any other command is a postback link ("Edit$n") that
            // RowCommand raises.
            if (pCommand == "imbEdit")
                lPage.Click(lPage.RowControl(pRow, pCommand));
            else
                lPage.RowCommand(pRow, pCommand);
            // Checked before saving, so the test proves the row command opened that record and not
            // another.
            Assert.Contains(pShown, lPage.Html);

            // Click posts every field the form already holds, with only pFields changed.
            lPage.Click("btnSave", pFields);

            // FirstOrDefault gives null when the page raised no alert, so the check fails instead
            // of throwing. The text must match exactly as the page writes it.
            Assert.Equal("UpdateSucessfuly", lPage.Alerts.FirstOrDefault());
            Assert.Contains(pSaved, lPage.Html);
        }

        /// <summary>Saves pFields from the list's insert button; the list filtered with pFilter shows pRow.</summary>
        private Browser AssertInserted(string pList, string pFilter, string pRow, params string[] pFields)
        {
            // Click returns the same browser, so lPage is now on the empty insert form.
            Browser lPage = new Browser(gSite, Admin + pList).Click("btnInsert");
            lPage.Click("btnSave", pFields);
            Assert.Equal("InsertSucessfuly", lPage.Alerts.FirstOrDefault());

            // The list is opened anew instead of being reached from the form, then filtered; the
            // page is returned for further checks.
            lPage.Open(Admin + pList).Click("btnFilter", pFilter);

            Assert.Contains(pRow, lPage.Html);
            return lPage;
        }

        [Fact]
        public void CheckingAccountTypeOpenedFromTheListIsUpdated()
        {
            // The description is typed in lower case and expected back in upper case.
            AssertUpdated("ClrCheckingAccountTypes/CheckingAccountTypesList.aspx", "<td>2</td>", "Edit",
                "value=\"ADJUSTMENTS", "value=\"ADJUSTMENTS " + gRun + "\"", "txtDescription=adjustments " + gRun);
        }

        [Fact]
        public void CheckingAccountTypeSavedFromInsertIsFoundByTheFilter()
        {
            // The filter holds gRun, so it must list the new row and leave out the seeded ones.
            Browser lPage = AssertInserted("ClrCheckingAccountTypes/CheckingAccountTypesList.aspx", "txtDescription=TYPE " + gRun,
                "<td>TYPE " + gRun + "</td><td>D</td><td>Active</td>", "txtDescription=type " + gRun, "ddlDebitCredit=D");
            Assert.DoesNotContain("FARE REVENUE", lPage.Html);
        }

        [Fact]
        public void PeriodOpenedFromTheControlListIsUpdated()
        {
            // The seeded period shows its start date with a time before it is saved.
            AssertUpdated("ClrControl/ControlList.aspx", "<td>4</td>", "Edit",
                "value=\"01/11/2025 00:00:00\"", "value=\"2025/11 " + gRun + "\"", "txtPeriod=2025/11 " + gRun);
        }

        [Fact]
        public void PeriodSavedFromInsertIsOpenAndFoundByThePeriodFilter()
        {
            Browser lPage = new Browser(gSite, Admin + "ClrControl/ControlList.aspx").Click("btnInsert");
            lPage.Click("btnSave", "txtPeriod=C" + gRun, "txtStartDate=01/04/2026", "txtEndDate=30/04/2026");
            Assert.Equal("InsertSucessfuly", lPage.Alerts.FirstOrDefault());

            lPage.Open(Admin + "ClrControl/ControlList.aspx");
            // The new period's id is unknown, so its option value is looked up by its text; Option
            // gives "" when the text is missing.
            lPage.Click("btnFilter", "ddlPeriod=" + lPage.Option("ddlPeriod", "C" + gRun));

            Assert.Contains("<td>C" + gRun + "</td><td>01/04/2026</td><td>30/04/2026</td><td>Open</td>", lPage.Html);
            // Shows that the filter narrowed the list and did not just list everything.
            Assert.DoesNotContain("<td>2026/01</td>", lPage.Html);
        }

        [Fact]
        public void ExecuteClearingOpensAPeriodAndClosesIt()
        {
            Browser lPage = new Browser(gSite, Admin + "ClrControl/ControlForm.aspx");
            // Saved straight from the form, with no alert checked: only the ExecuteClearing steps
            // below are under test.
            lPage.Click("btnSave", "txtPeriod=E" + gRun, "txtStartDate=01/05/2026", "txtEndDate=31/05/2026");

            lPage.Open(Admin + "ClrControl/ExecuteClearing.aspx");
            string lPeriod = lPage.Option("ddlPeriod", "E" + gRun);
            lPage.Click("btnExecute", "ddlPeriod=" + lPeriod);
            Assert.Equal("OpenProcessSucessfuly", lPage.Alerts.FirstOrDefault());
            // Raises the auto-postback of the status radio item rdbStatus$2 with Z as the list's
            // value, so the page lists the periods of that status.
            lPage.Raise("rdbStatus$2", "", "rdbStatus=Z");
            // The period must still be offered under the new status, with the same id.
            Assert.Equal(lPeriod, lPage.Option("ddlPeriod", "E" + gRun));
            // A second execute on the same period must close it.
            lPage.Click("btnExecute", "ddlPeriod=" + lPeriod);
            Assert.Equal("CloseProcessSucessfuly", lPage.Alerts.FirstOrDefault());

            lPage.Open(Admin + "ClrControl/ControlList.aspx").Click("btnFilter", "ddlPeriod=" + lPeriod);
            Assert.Contains("<td>E" + gRun + "</td><td>01/05/2026</td><td>31/05/2026</td><td>Closed</td>", lPage.Html);
        }

        [Fact]
        public void ExecuteClearingPartialCloseListsPeriodsInProcessAndClosesOne()
        {
            Browser lPage = new Browser(gSite, Admin + "ClrControl/ExecuteClearing.aspx");
            // Needs seeded period 2025/12 left out under the default status and offered with value
            // 3 under X, as the next assertion checks.
            Assert.Equal("", lPage.Option("ddlPeriod", "2025/12"));
            lPage.Raise("rdbStatus$1", "", "rdbStatus=X");
            Assert.Equal("3", lPage.Option("ddlPeriod", "2025/12"));

            lPage.Click("btnExecute", "ddlPeriod=3");
            Assert.Equal("PartialCloseProcessSucessfuly", lPage.Alerts.FirstOrDefault());

            lPage.Open(Admin + "ClrControl/ControlList.aspx").Click("btnFilter", "ddlPeriod=3");
            Assert.Contains("<td>2025/12</td><td>01/12/2025</td><td>31/12/2025</td><td>Partially closed</td>", lPage.Html);
        }

        [Fact]
        public void CreditGroupOpenedFromTheListIsUpdated()
        {
            // Opening shows the seeded row's classification chosen in its select; the new
            // description is saved in upper case.
            AssertUpdated("ClrCreditGroups/CreditGroupsList.aspx", "<td>2</td>", "Edit",
                "<option selected=\"selected\" value=\"2\">GRATUIDADE</option>", "value=\"ESCOLAR " + gRun + "\"", "txtDesc=escolar " + gRun);
        }

        [Fact]
        public void CreditGroupSavedFromInsertIsFoundByTheFilter()
        {
            Browser lPage = AssertInserted("ClrCreditGroups/CreditGroupsList.aspx", "txtDesc=group " + gRun,
                "<td>GROUP " + gRun + "</td><td>VALE TRANSPORTE</td>", "txtDesc=group " + gRun, "ddlClassification=1", "ddlBoardingType=1");
            Assert.DoesNotContain("<td>COMUM</td>", lPage.Html);
        }

        [Fact]
        public void EquivalenceValueOpenedFromTheListIsUpdated()
        {
            // Percentages are typed with a comma for decimals, as pt-BR writes them.
            AssertUpdated("ClrEquivalenceValues/EquivalenceValuesList.aspx", "<td>2</td>", "Edit",
                "value=\"MEIA", "value=\"55,5\"", "txtDescription=meia " + gRun, "txtPercentage=55,5");
        }

        [Fact]
        public void EquivalenceValueSavedFromInsertIsFoundByTheFilter()
        {
            AssertInserted("ClrEquivalenceValues/EquivalenceValuesList.aspx", "txtDescription=EV " + gRun,
                "<td>EV " + gRun + "</td><td>COMUM</td><td>01/03/2026</td><td>Active</td><td>25</td>",
                "txtDescription=ev " + gRun, "ddlGroup=1", "txtStartDate=01/03/2026", "txtPercentage=25");
        }

        [Fact]
        public void EquivalenceValueFilterFromALaterPageStartsOnTheFirstPage()
        {
            // The DELETE first removes rows a failed earlier run left behind; SEQ_0_TO_20
            // (MariaDB's sequence engine) gives 0 to 20, so 21 rows with ids 930 to 950 are added.
            SiteDatabase.Run("DELETE FROM CLREQUIVALENCEVALUES WHERE CLREV_ID BETWEEN 930 AND 950;"
                + "INSERT INTO CLREQUIVALENCEVALUES (CLREV_ID, CLRCG_ID, CLREV_DESC, CLREV_STARTDATE, CLREV_PERCENTAGE) SELECT 930 + SEQ, 1, CONCAT('EV PAGINADO ', 930 + SEQ), DATE '2026-01-01', 10 FROM SEQ_0_TO_20;");
            // Filters on all 21 rows and moves to the list's second page.
            Browser lList = new Browser(gSite, Admin + "ClrEquivalenceValues/EquivalenceValuesList.aspx").Click("btnFilter", "txtDescription=PAGINADO").Raise("Wuc_Paginacao1$lnkProxima", "");
            // Only one row matches this filter, so it shows only if filtering from the second page
            // starts again on the first.
            string lHtml = lList.Click("btnFilter", "txtDescription=PAGINADO 940").Html;
            // The rows are deleted before the assertion so that a failed assertion does not leave
            // them in place.
            SiteDatabase.Run("DELETE FROM CLREQUIVALENCEVALUES WHERE CLREV_ID BETWEEN 930 AND 950;");

            Assert.Contains("<td>EV PAGINADO 940</td>", lHtml);
        }

        /// <summary>Saves a new entry (its list row pRow among provider 150's) and deletes it with the
        /// row's delete button.</summary>
        private void AssertEntryInsertedAndDeleted(string pList, string pRow, params string[] pFields)
        {
            // Filtering on provider 150 keeps the new entry among the listed rows.
            Browser lPage = AssertInserted(pList, "ddlTransportProvider=150", pRow, pFields);

            // The row's delete image button is found by its full name; Click posts its
            // coordinates.
            lPage.Click(lPage.RowControl(pRow, "imbDelete"));

            Assert.Equal("DELETE_SUCCESSFUL", lPage.Alerts.FirstOrDefault());
            Assert.DoesNotContain(pRow, lPage.Html);
        }

        [Fact]
        public void ExternalCheckingAccountEntryOpenedFromTheListIsUpdated()
        {
            // Two run digits as decimals ("04217" gives "81,04"), so the saved value differs from
            // run to run.
            string lValue = "81," + gRun.Substring(0, 2);
            AssertUpdated("ClrExternalCheckingAccount/ExternalCheckingAccountList.aspx", "<td>16/01/2026</td>", "imbEdit",
                "<option selected=\"selected\" value=\"2\">ADJUSTMENTS", "value=\"" + lValue + "\"", "txtValue=" + lValue);
        }

        [Fact]
        public void ExternalCheckingAccountEntrySavedFromInsertIsListedAndDeleted()
        {
            AssertEntryInsertedAndDeleted("ClrExternalCheckingAccount/ExternalCheckingAccountList.aspx",
                "<td>2026/01</td><td>EXPRESSO METROPOLITANA</td><td>22/01/2026</td><td>FARE REVENUE</td><td>" + gUnitsShown + ",25</td>",
                "ddlPeriod=1", "ddlTransportProvider=150", "txtDate=22/01/2026", "ddlType=1", "txtValue=" + gUnits + ",25");
        }

        [Fact]
        public void ExternalExpenseOpenedFromTheListIsUpdated()
        {
            string lValue = "46," + gRun.Substring(0, 2);
            AssertUpdated("ClrExternalExpenses/ExternalExpensesList.aspx", "<td>21/01/2026</td>", "imbEdit",
                "value=\"21/01/2026\"", "value=\"" + lValue + "\"", "txtValue=" + lValue);
        }

        [Fact]
        public void ExternalExpenseSavedFromInsertIsListedAndDeleted()
        {
            AssertEntryInsertedAndDeleted("ClrExternalExpenses/ExternalExpensesList.aspx",
                "<td>2026/01</td><td>EXPRESSO METROPOLITANA</td><td>23/01/2026</td><td>" + gUnitsShown + ",75</td>",
                "ddlPeriod=1", "ddlTransportProvider=150", "txtDate=23/01/2026", "txtValue=" + gUnits + ",75");
        }

        [Fact]
        public void ExternalPassengersOpenedFromTheListAreUpdated()
        {
            // The row is matched only up to the quantity's first digit, because earlier runs saved
            // quantities of "3" followed by their run number.
            AssertUpdated("ClrExternalTranspPassengers/ExternalTranspPassengersList.aspx", "<td>EXPRESSO METROPOLITANA</td><td>INTEIRA</td><td>3", "imbEdit",
                "<option selected=\"selected\" value=\"150\">", "value=\"3" + gRun + "\"", "txtQty=3" + gRun);
        }

        [Fact]
        public void ExternalPassengersSavedFromInsertAreListedAndDeleted()
        {
            AssertEntryInsertedAndDeleted("ClrExternalTranspPassengers/ExternalTranspPassengersList.aspx",
                "<td>2026/01</td><td>EXPRESSO METROPOLITANA</td><td>INTEIRA</td><td>" + gUnitsShown + "</td>",
                "ddlPeriod=1", "ddlTransportProvider=150", "ddlCreditType=1", "txtQty=" + gUnits);
        }

        [Fact]
        public void LineGroupOpenedFromTheListShowsItsRateAndLineAndIsUpdated()
        {
            Browser lPage = new Browser(gSite, GroupList + "1");
            // EditStatus opens the seeded group 1 of rate 1, whose form lists its rates and its
            // lines.
            lPage.RowCommand("<td>1</td>", "EditStatus");
            Assert.Contains("<td>1</td><td>12,0000 %</td><td>01/01/2026</td><td>&nbsp;</td>", lPage.Html);
            Assert.Contains("<td>100</td><td>CENTRO - AEROPORTO</td>", lPage.Html);

            lPage.Click("btnSave", "txtDescription=GRUPO CENTRO " + gRun);

            Assert.Contains("<td>1</td><td>GRUPO CENTRO " + gRun + "</td>", lPage.Html);
        }

        [Fact]
        public void LineGroupSavedFromInsertIsFoundByTheFilter()
        {
            Browser lPage = new Browser(gSite, GroupList + "1").Click("btnInsert");
            lPage.Click("btnSave", "txtDescription=GRUPO " + gRun);
            // This page's insert alert text differs from the other pages'.
            Assert.Equal("Saved.", lPage.Alerts.FirstOrDefault());

            lPage.Open(GroupList + "1").Click("btnSearch", "txtDesc=GRUPO " + gRun);
            lPage.RowCommand("GRUPO " + gRun, "EditStatus");

            Assert.Contains("value=\"GRUPO " + gRun + "\"", lPage.Html);
        }

        [Fact]
        public void LineGroupTakesALineAndLetsItGo()
        {
            Browser lPage = new Browser(gSite, GroupForm + "3");
            // Adding a line is kept only by btnSave; reopening the form shows what was stored.
            lPage.Click("btnInsertLine", "ddlLine=101").Click("btnSave");
            lPage.Open(GroupForm + "3");
            Assert.Contains("<td>101</td><td>CENTRO - RODOVIARIA</td>", lPage.Html);
            // "" means the line is no longer offered once it belongs to the group.
            Assert.Equal("", lPage.Option("ddlLine", "CENTRO - RODOVIARIA"));

            // The imbStatus button in the line's row takes the line out of the group; it is saved
            // again.
            lPage.Click(lPage.RowControl("<td>101</td>", "imbStatus")).Click("btnSave");
            lPage.Open(GroupForm + "3");

            Assert.DoesNotContain("<td>101</td>", lPage.Html);
            Assert.Equal("101", lPage.Option("ddlLine", "CENTRO - RODOVIARIA"));
        }

        [Fact]
        public void LineGroupRateIsReplacedByANewOne()
        {
            Browser lPage = new Browser(gSite, GroupForm + "2");
            // Takes the current rate dated 01/01/2026 off before a new rate with the same start
            // date is added.
            lPage.Click(lPage.RowControl("01/01/2026", "imbStatus"));
            lPage.Click("btnInsertValidity", "txtStartDate=01/01/2026", "txtValuePercent=9," + gRun.Substring(0, 2)).Click("btnSave");

            lPage.Open(GroupForm + "2");

            // "9,04" (gRun "04217") is listed with a leading zero and four decimals as "09,0400
            // %".
            Assert.Contains("<td>09," + gRun.Substring(0, 2) + "00 %</td><td>01/01/2026</td>", lPage.Html);
            // Exactly one imbStatus button must remain on the form after the old rate is taken
            // off.
            Assert.Single(Regex.Matches(lPage.Html, "name=\"[^\"]*imbStatus\""));
        }

        [Fact]
        public void LineGroupListPagesOnToTheRateSGroupsBeyondTheFirstPage()
        {
            Browser lPage = new Browser(gSite, GroupList + "2");
            // Group 121 of rate 2 lies beyond the first page of the list.
            Assert.DoesNotContain("GRUPO 121", lPage.Html);

            lPage.Raise("Wuc_Paginacao1$lnkProxima", "");

            Assert.Contains("<td>121</td><td>GRUPO 121</td>", lPage.Html);
        }
    }
}
