/*
 * Exercises the admin pages for lines, fare integration groups, exported fare types, DTDI
 * applications and lines, integration tolls, and sections with their connection fares. Each test
 * builds a Browser on the shared SiteFixture, posts clicks or grid events with name=value field
 * settings, and checks the alerts, the redirect location, the rendered rows or the form values.
 * Most saves are checked by reopening the form, so the test proves the value was stored and not
 * only echoed back. NewLine and AddComingToll create rows for this run, and Unique values make the
 * text written by one run differ from that of earlier runs. A few tests write to or read the
 * tables directly through SiteDatabase.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;
using static WebAdmin.Tests.TestRun;

namespace WebAdmin.Tests
{
    /// <summary>Lines, sections, fares and fare integration: the jobs of the pages under
    /// Seltefen/Admin/Line, LineIntegrationGroup, ExportLineFareType, DTDI, Clearing/LineIntegrationDTTollForm and
    /// Seltefen/LineConnection on the rows of db/108_lines.sql and db/960_lines.sql. Rows that a test changes are
    /// its own (a new one, or a seeded one no other test reads), so the tests can run again on the same database.</summary>
    [Collection("Site")]
    public class LineTests
    {
        /// <summary>
        /// These page paths are relative to the site. A form opens in edit mode when a query such
        /// as ?RowEditId= is appended, or ?RowEditLdId=&amp;RowEditLsId= for the section form.
        /// </summary>
        private const string LineList = "Seltefen/Admin/Line/LineMtList.aspx";
        private const string LineForm = "Seltefen/Admin/Line/LineMtForm.aspx";
        private const string GroupList = "Seltefen/Admin/LineIntegrationGroup/LineIntegrationGroupList.aspx";
        private const string GroupForm = "Seltefen/Admin/LineIntegrationGroup/LineIntegrationGroupForm.aspx";
        private const string FareTypeList = "Seltefen/Admin/ExportLineFareType/ExportLineFareTypeList.aspx";
        private const string FareTypeForm = "Seltefen/Admin/ExportLineFareType/ExportLineFareTypeForm.aspx";
        private const string DtdiApps = "Seltefen/Admin/DTDI/DTDIExternalApplicationsForm.aspx";
        private const string DtdiLines = "Seltefen/Admin/DTDI/DTDIExternalLines.aspx";
        private const string TollForm = "Seltefen/Admin/Clearing/LineIntegrationDTTollForm.aspx";
        private const string SectionList = "Seltefen/LineConnection/LineSectionsList.aspx";
        private const string SectionForm = "Seltefen/LineConnection/LineSectionsForm.aspx";
        private const string FareList = "Seltefen/LineConnection/LineConnectionFareList.aspx";
        /// <summary>
        /// This is the collection fixture that xUnit injects for the "Site" collection and shares
        /// across its tests. Every Browser in this class is built on it.
        /// </summary>
        private readonly SiteFixture gSite;

        public LineTests(SiteFixture pSite)
        {
            gSite = pSite;
        }

        // Lines (LineMtList, LineMtForm)

        [Fact]
        public void LineListShowsTheSeededLineLinkedToItsForm()
        {
            Assert.Contains("<td><a href=\"LineMtForm.aspx?RowEditId=100\">100</a></td><td>CEN-AER</td><td>CENTRO - AEROPORTO</td>",
                new Browser(gSite, LineList).Html);
        }

        [Fact]
        public void LineListFilterBySectionShowsTheSectionedLine()
        {
            string lHtml = new Browser(gSite, LineList).Click("btnFilter", "ddlSection=1").Html;

            Assert.Contains("RowEditId=200\"", lHtml);
            Assert.DoesNotContain("RowEditId=100\"", lHtml);
        }

        [Fact]
        public void LineFormSaveUpdatesTheLineAndGoesBackToTheList()
        {
            // The Unique part makes the route differ from whatever an earlier run saved, so the
            // reread value can only come from this save.
            string lRoute = "AV. " + Unique(6);
            // A successful update redirects to the list, and the Browser follows that redirect.
            Browser lForm = new Browser(gSite, LineForm + "?RowEditId=200").Click("btnSave", "txtRoute=" + lRoute);

            Assert.EndsWith(LineList, lForm.Location);
            // The form is reopened instead of reading lForm, so the check shows that the route
            // reached the database.
            Assert.Equal(lRoute, lForm.Open(LineForm + "?RowEditId=200").Value("txtRoute"));
        }

        [Fact]
        public void LineFormSaveInactivatesTheLine()
        {
            // The hidden field holds the id of the line NewLine just inserted. Only a line from
            // this run is inactivated.
            string lEdit = LineForm + "?RowEditId=" + NewLine().Value("hidRowEditId");
            Browser lForm = new Browser(gSite, lEdit).Click("btnSave", "ddlStatus=I");

            Assert.EndsWith(LineList, lForm.Location);
            Assert.Equal("I", lForm.Open(lEdit).Value("ddlStatus"));
        }

        [Fact]
        public void LineListNewOpensTheFormAndSavingInsertsTheLine()
        {
            string lName = "LINHA " + Unique(9);
            // The New button leads to the empty form, and the Browser stays on that form for the
            // save that follows.
            Browser lPage = new Browser(gSite, LineList).Click("btnInsertLines");
            // The line group is set to seeded group 1 so the save has a group to reference.
            lPage.Click("btnSave", "txtBasicDescription=L" + Unique(6), "txtDescription=" + lName, "ddlLineGroupIntegration=1");

            Assert.Contains("INSERT_SUCCESSFULLY", lPage.Alerts);
            // Filtering by the unique description narrows the list to the line this test inserted.
            Assert.Contains("<td>" + lName + "</td>", lPage.Open(LineList).Click("btnFilter", "txtDesc=" + lName).Html);
        }

        [Fact]
        public void LineFormVariantEditShowsTheVariantAndSavingUpdatesIt()
        {
            string lShort = "V" + Unique(6);
            Browser lForm = new Browser(gSite, LineForm + "?RowEditId=200").Raise("grdLineDetails$ctl03$lnkEdit", "");
            Assert.Equal("BAIRRO - CENTRO (VOLTA)", lForm.Value("txtLineDetailDescription"));

            // Only the short name and the section count change; the description stays as loaded.
            lForm.Click("btnSaveLineDetails", "txtLine=" + lShort, "txtSectionQty=2");

            Assert.Contains("LD_UPDATE_SUCCESSFULLY", lForm.Alerts);
            // The grid row of variant 210 must show the new short name and a section count of 2.
            Assert.Contains("<td>210</td><td>" + lShort + "</td><td>BAIRRO - CENTRO (VOLTA)</td><td>2</td>", lForm.Html);
        }

        [Fact]
        public void LineFormVariantSaveInsertsAVariantOfTheNewLine()
        {
            string lName = "VARIANTE " + Unique(9);
            // NewLine leaves the form in edit mode on a line with no variants, and this save adds
            // its first one.
            Browser lForm = NewLine().Click("btnSaveLineDetails", "txtLine=V1", "txtLineDetailDescription=" + lName, "txtSectionQty=3", "ddlLineDetailType=1");

            Assert.Contains("LD_INSERT_SUCCESSFULLY", lForm.Alerts);
            Assert.Contains("<td>" + lName + "</td><td>3</td>", lForm.Html);
        }

        [Fact]
        public void LineFormFrequencySaveAddsAFrequencyToTheVariant()
        {
            // The vehicle count changes on each run, so the grid cell can only match this insert.
            string lVehicles = Unique(5).ToString();
            // This chain inserts a variant, opens it for editing through row ctl02 (the new line's
            // only variant), and then saves a frequency from 05:30 to 08:00 on it.
            Browser lForm = NewLine().Click("btnSaveLineDetails", "txtLine=V1", "txtLineDetailDescription=IDA", "txtSectionQty=1")
                .Raise("grdLineDetails$ctl02$lnkEdit", "")
                .Click("btnLineDetailFrequencySave", "ddlFrequencyType=1", "txtStartDate=05:30", "txtEndDate=08:00", "txtFrequency=" + lVehicles);

            Assert.Contains("LDF_INSERT_SUCCESSFULLY", lForm.Alerts);
            Assert.Contains("<td>05:30</td><td>08:00</td><td>" + lVehicles + "</td>", lForm.Html);
        }

        /// <summary>The form of a line it has just saved (a new one of this run), in edit mode.</summary>
        private Browser NewLine()
        {
            // Saving the empty form with only the two descriptions inserts a line and leaves the
            // form in edit mode on it. Callers then read hidRowEditId or save variants there.
            return new Browser(gSite, LineForm).Click("btnSave", "txtBasicDescription=L" + Unique(6), "txtDescription=LINHA " + Unique(9));
        }

        [Fact]
        public void LineFormOperatorsSaveReplacesTheLinesOperators()
        {
            Browser lForm = new Browser(gSite, LineForm + "?RowEditId=100").Click("btnSaveTransportProvider", "hidListProvidersSel=1");
            Assert.Equal("1", lForm.Open(LineForm + "?RowEditId=100").Value("hidListProvidersSel"));

            // Operator ids are posted as a semicolon-separated list in the hidden field.
            lForm.Click("btnSaveTransportProvider", "hidListProvidersSel=1;2");

            Assert.Contains("TPXLM_INSERT_SUCCEFULL", lForm.Alerts);
            // The reread list must be exactly "1;2", which shows that the save replaced the
            // operators rather than only adding to them.
            Assert.Equal("1;2", lForm.Open(LineForm + "?RowEditId=100").Value("hidListProvidersSel"));
        }

        // Groups of fare integrations (LineIntegrationGroupList, LineIntegrationGroupForm)

        [Fact]
        public void IntegrationGroupListEditOpensTheSeededGroup()
        {
            Browser lList = new Browser(gSite, GroupList);
            Assert.Contains("<td>1</td><td>INTEGRACAO CENTRO</td><td>Active</td>", lList.Html);

            // Row ctl02 is the first data row, which is seeded group 1.
            lList.Raise("grdLineIntegrationGroup$ctl02$lnkEdit", "");

            Assert.EndsWith(GroupForm + "?RowEditId=1", lList.Location);
            // The hidden field carries the group's integration ids, and for group 1 that is just
            // "1".
            Assert.Equal("1", lList.Value("hidListIntegrationsSel"));
        }

        [Fact]
        public void IntegrationGroupFormSaveInsertsAGroup()
        {
            string lName = "GRUPO " + Unique(9);
            Browser lPage = new Browser(gSite, GroupList).Click("btnInsertLineIntegrationGroup");
            lPage.Click("btnSave", "txtDescription=" + lName);

            Assert.Contains("INSERT_SUCCESSFULLY", lPage.Alerts);
            Assert.Contains("<td>" + lName + "</td>", lPage.Open(GroupList).Click("btnFilter", "txtDescription=" + lName).Html);
        }

        [Fact]
        public void IntegrationGroupFormSaveUpdatesTheGroupAndItsIntegrations()
        {
            string lName = "INTEGRACAO " + Unique(6);
            // Group 2 gets a new name and exactly one integration, 2. Both are reread after the
            // redirect.
            Browser lForm = new Browser(gSite, GroupForm + "?RowEditId=2").Click("btnSave", "txtDescription=" + lName, "hidListIntegrationsSel=2");

            Assert.EndsWith(GroupList, lForm.Location);
            lForm.Open(GroupForm + "?RowEditId=2");
            Assert.Equal(lName, lForm.Value("txtDescription"));
            Assert.Equal("2", lForm.Value("hidListIntegrationsSel"));
        }

        // Exported fare types (ExportLineFareTypeList, ExportLineFareTypeForm)

        [Fact]
        public void FareTypeListShowsTheSeededRuleAndItsOriginFilter()
        {
            Browser lList = new Browser(gSite, FareTypeList);
            // The seeded rule shows its destination line, its origin line, origin type "Line" and
            // code 1.
            Assert.Contains("<td>100 - CEN-AER</td><td>100 - CENTRO - AEROPORTO</td><td>Line</td><td>1</td>", lList.Html);

            // Filtering to the line-group origin must drop every row whose origin type cell reads
            // "Line".
            Assert.DoesNotContain("<td>Line</td>", lList.Click("btnFilter", "rbOrig=rbLineGroups").Html);
        }

        [Fact]
        public void FareTypeListEditOpensTheRuleAndSavingUpdatesIt()
        {
            string lCode = Unique(4).ToString();
            // Editing the first row opens rule 1 on its form.
            Browser lPage = new Browser(gSite, FareTypeList).Raise("grdExportLineFareType$ctl02$lnkEdit", "");
            Assert.EndsWith(FareTypeForm + "?RowEditId=1", lPage.Location);

            // In edit mode btnInsert saves the existing rule and returns to the list.
            lPage.Click("btnInsert", "txtBilletType=" + lCode);

            Assert.EndsWith(FareTypeList, lPage.Location);
            Assert.Equal(lCode, lPage.Open(FareTypeForm + "?RowEditId=1").Value("txtBilletType"));
        }

        [Fact]
        public void FareTypeFormSavesOnlyTheOriginOfTheChosenType()
        {
            SiteDatabase.Run("DELETE FROM EXPORTLINEFARETYPE WHERE ELFT_ID = 901;"
                + "INSERT INTO EXPORTLINEFARETYPE (ELFT_ID, ELFT_ORIG_TYPE, LM_ID_DEST, LM_ID_ORIG, ELFT_EXTCODE, ELFT_STATUS) VALUES (901, 'L', 100, 100, 7, 'A');");
            // This switches the rule's origin to line group 1.
            new Browser(gSite, FareTypeForm + "?RowEditId=901").Click("btnInsert", "rbOrig=rbLineGroups", "ddlIntegrationOriginLineGroups=1");

            System.Data.DataRow lRule = SiteDatabase.Query("SELECT ELFT_ORIG_TYPE, LM_ID_ORIG, LG_ID_ORIG FROM EXPORTLINEFARETYPE WHERE ELFT_ID = 901").Rows[0];
            // A null column concatenates as an empty string, so "G||1" reads as type G, no origin
            // line and origin group 1. Switching the type therefore clears the old line origin.
            Assert.Equal("G||1", lRule[0] + "|" + lRule[1] + "|" + lRule[2]);
        }

        [Fact]
        public void FareTypeListNewOpensTheFormAndSavingInsertsTheRule()
        {
            string lCode = Unique(5).ToString();
            Browser lPage = new Browser(gSite, FareTypeList).Click("btnInsertPassageType");
            lPage.Click("btnInsert", "rbOrig=rbLineGroups", "ddlIntegrationOriginLineGroups=1", "ddlDestinationLine=200", "txtBilletType=" + lCode);

            Assert.EndsWith(FareTypeList, lPage.Location);
            // The filter on the new code isolates the row. The row must show the destination line,
            // origin group 1 and type LineGroups.
            Assert.Contains("<td>200 - BAI-CEN</td><td>1 - GRUPO CENTRO</td><td>LineGroups</td>",
                lPage.Open(FareTypeList).Click("btnFilter", "txtBilletType=" + lCode).Html);
        }

        // DTDI external applications and lines

        [Fact]
        public void DtdiApplicationEditShowsItAndSavingUpdatesIt()
        {
            string lQty = Unique(3).ToString();
            // The first application row opens with origin application 10 loaded into the form.
            Browser lPage = new Browser(gSite, DtdiApps).Raise("grdExternalApps$ctl02$lnkEdit", "");
            Assert.Equal("10", lPage.Value("txtApplicationOrig"));

            lPage.Click("btnSave", "txtItgQty=" + lQty);

            Assert.Contains("UPDATE_SUCCESSFULLY", lPage.Alerts);
            // The grid row of application 1 must now end with the new integration quantity.
            Assert.Contains("<td>1</td><td>10</td><td>1</td><td>20</td><td>" + lQty + "</td>", lPage.Html);
        }

        [Fact]
        public void DtdiApplicationSaveInsertsAndItsStatusButtonInactivatesIt()
        {
            string lApp = Unique(6).ToString();
            // The origin application number differs from run to run, so the inserted row can be
            // found by it.
            Browser lPage = new Browser(gSite, DtdiApps).Click("btnSave", "ddlIssuerOrig=1", "txtApplicationOrig=" + lApp, "ddlIssuerDest=1", "txtApplicationDest=1", "txtItgQty=1");
            Assert.Contains("INSERT_SUCCESSFULLY", lPage.Alerts);
            // The new row starts with status A.
            string lRow = lPage.Row("<td>" + lApp + "</td>");
            Assert.Contains("<td>A</td>", lRow);

            // The status image button of that same row inactivates it, which the row then shows as
            // I.
            lPage.Click(lPage.RowControl("<td>" + lApp + "</td>", "imbStatus"));

            Assert.Contains("<td>I</td>", lPage.Row("<td>" + lApp + "</td>"));
        }

        [Fact]
        public void DtdiLineEditShowsItAndSavingUpdatesIt()
        {
            string lName = "METRO " + Unique(6);
            Browser lPage = new Browser(gSite, DtdiLines).Raise("grdDTDIExternalLines$ctl02$lnkEdit", "");
            Assert.Equal("500", lPage.Value("txtLineId"));

            lPage.Click("btnSave", "txtLineDesc=" + lName);

            Assert.Contains("<td>1</td><td>500</td><td>" + lName + "</td>", lPage.Html);
        }

        [Fact]
        public void DtdiLineSaveInsertsAndItsDeleteButtonTakesItOutOfTheList()
        {
            // The line id differs from run to run, so the inserted row can be found and deleted by
            // it.
            string lLine = Unique(6).ToString();
            Browser lPage = new Browser(gSite, DtdiLines).Click("btnSave", "ddlIssId=1", "txtLineId=" + lLine, "txtLineDesc=LINHA " + lLine);
            Assert.Contains("INSERT_SUCCESSFULLY", lPage.Alerts);

            // Clicking the row's delete button must remove the line from the grid.
            lPage.Click(lPage.RowControl("<td>" + lLine + "</td>", "imbDelete"));

            Assert.DoesNotContain("<td>" + lLine + "</td>", lPage.Html);
        }

        // Origin percentage and tolls of the integrations (LineIntegrationDTTollForm)

        [Fact]
        public void TollFormListsTheSeededTollsOfARule()
        {
            // This is the seeded toll row of rule 1, with its dates and amounts in the site's
            // comma-decimal format.
            Assert.Contains("<td>1</td><td>1 - CEN-AER X GRUPO CENTRO</td><td>05/01/2026</td><td>60,00</td><td>0,50</td><td>0,25</td>",
                new Browser(gSite, TollForm).Html);
        }

        [Fact]
        public void TollFormAddInsertsAComingRowAndDeleteRemovesIt()
        {
            string lDate;
            // This adds a toll row for rule 2 with an origin percentage of 41 and reads back its
            // start date.
            Browser lPage = AddComingToll("41", out lDate);
            Assert.Contains("Percentuais inserido com sucesso para a Integração", lPage.Alerts);
            // The percentage 41 is rendered as 41,00, in the same comma-decimal format the grid
            // uses for all amounts.
            Assert.Contains("<td>2</td><td>2 - GRUPO CENTRO X CEN-AER</td><td>" + lDate + "</td><td>41,00</td>", lPage.Html);

            // Row 0 is the newest row, so this deletes the row just added.
            lPage.Raise("grdLineIntegrationToll", "Excluir$0");

            Assert.DoesNotContain("<td>" + lDate + "</td>", lPage.Html);
        }

        [Fact]
        public void TollFormEditOfAComingRowAndUpdateChangeItsValues()
        {
            string lDate;
            // The new row is row 0, so the edit loads its origin percentage of 42.
            Browser lPage = AddComingToll("42", out lDate).Raise("grdLineIntegrationToll", "Editar$0");
            Assert.Equal("42", lPage.Value("txtPercentOrig"));

            // This saves the edited row with an origin percentage of 43.
            lPage.Click("btnUpdate", "txtPercentOrig=43");

            Assert.Contains("Percentuais atualizado com sucesso para a Integração", lPage.Alerts);
            Assert.Contains("<td>" + lDate + "</td><td>43,00</td>", lPage.Html);
            // Deleting the row keeps the seeded toll on the list's first page for the other tests.
            lPage.Raise("grdLineIntegrationToll", "Excluir$0");
        }

        /// <summary>Adds the tolls of rule 2, origin percentage pPercent, from pDate: the day after today and after
        /// the latest date the list shows (a new date must come after those of the rule; only a coming row can be
        /// edited or deleted). The list shows the newest first: the new row is row 0. The tests delete their rows,
        /// so the seeded one stays on the list's first page.</summary>
        private Browser AddComingToll(string pPercent, out string pDate)
        {
            Browser lPage = new Browser(gSite, TollForm);
            // Take the latest grid date or today, whichever is later, and add one day. If the
            // grid's latest date is after today, the new date is that date plus one; otherwise it
            // is tomorrow. The invariant culture makes "/" a literal slash.
            pDate = Dates(lPage.Html).Concat(new[] { DateTime.Today }).Max().AddDays(1).ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
            // The rule list is posted under its full control name, with rule 2 selected. Toll
            // values of 1 at the origin and 0 at the destination complete the row.
            return lPage.Click("btnADD", "ctl00$ContentPlaceHolder1$listIntegration=2",
                "txtStartDate=" + pDate, "txtPercentOrig=" + pPercent, "txtTollOrig=1", "txtTollDest=0");
        }

        /// <summary>The dates of the toll grid's rows.</summary>
        private static DateTime[] Dates(string pHtml)
        {
            // Every td cell on the page that holds a dd/dd/dddd value counts as a date. A cell
            // that fits the pattern but is not a valid date makes ParseExact throw.
            return Regex.Matches(pHtml, "<td>(\\d\\d/\\d\\d/\\d{4})</td>").Cast<Match>()
                .Select(m => DateTime.ParseExact(m.Groups[1].Value, "dd/MM/yyyy", CultureInfo.InvariantCulture)).ToArray();
        }

        // Sections, their validation points and connection fares (LineSectionsList, LineSectionsForm,
        // LineConnectionFareList)

        [Fact]
        public void SectionListShowsTheSeededSectionWithItsProviderAndLine()
        {
            Assert.Contains("<td>VIACAO CENTRAL</td><td>CENTRO - AEROPORTO (IDA)</td><td>1</td><td>TERMINAL CENTRAL</td>",
                new Browser(gSite, SectionList).Html);
        }

        [Fact]
        public void SectionListFilterByOperatorKeepsItsSections()
        {
            // The provider filter is posted as both its display text and hidden id 160, the same
            // pair the search would fill in.
            string lHtml = new Browser(gSite, SectionList).Click("btnFilter", "txtTranspProvider=VIACAO SUL", "hidTranspProviderId=160").Html;

            Assert.Contains("<td>VIACAO SUL</td><td>BAIRRO - CENTRO (IDA)</td><td>1</td><td>ESTACAO BAIRRO</td>", lHtml);
            Assert.DoesNotContain("<td>VIACAO CENTRAL</td>", lHtml);
        }

        [Fact]
        public void SectionListLineSearchOpensThePopUpThatHandsTheLineBack()
        {
            Browser lList = new Browser(gSite, SectionList).Click("imgLineSearch");
            // The lookup click writes a script call, and the pop-up's relative URL is taken from
            // its first argument.
            string lPopUp = Regex.Match(lList.Html, "popUpSearchList\\('(LineDetailsSearchPopUp\\.aspx\\?[^']*)'").Groups[1].Value;
            // The parent field ids in the URL name the hidden id field and the text field that the
            // pop-up fills on the list page.
            Assert.Contains("ParentFieldId=ctl00_ContentPlaceHolder1_hidLineDetailsId&ParentFieldText=ctl00_ContentPlaceHolder1_txtLine", lPopUp);

            // The extracted URL is relative to the LineConnection folder, so that folder is
            // prefixed before opening it.
            string lHtml = lList.Open("Seltefen/LineConnection/" + lPopUp).Html;

            // The apostrophes come HTML-encoded as &#39;. The pop-up must offer variant 200 with
            // its description for the two parent fields.
            Assert.Contains("return SelectValue(&#39;200&#39;,&#39;BAIRRO - CENTRO (IDA)&#39;,&#39;ctl00_ContentPlaceHolder1_hidLineDetailsId&#39;,&#39;ctl00_ContentPlaceHolder1_txtLine&#39;)", lHtml);
        }

        [Fact]
        public void SectionListEditOpensTheSectionWithItsLine()
        {
            // The filter on TERMINAL leaves the seeded section first, and its edit redirects with
            // both the variant id and the section id.
            Browser lList = new Browser(gSite, SectionList).Click("btnFilter", "txtSection=TERMINAL").Raise("grdLineSections$ctl02$lnkEdit", "");
            Assert.EndsWith(SectionForm + "?RowEditLdId=100&RowEditLsId=1", lList.Location);

            Assert.Equal("CENTRO - AEROPORTO (IDA)", lList.Value("txtLine"));
            Assert.Equal("TERMINAL CENTRAL", lList.Value("txtDesc"));
        }

        [Fact]
        public void SectionFormSaveInsertsAndTheListDeleteRemovesTheSection()
        {
            string lName = "PRACA " + Unique(9);
            // This inserts a section for provider 160 on variant 200 with a name that differs from
            // run to run.
            Browser lPage = new Browser(gSite, SectionForm).Click("btnSave", "hidTranspProviderId=160", "hidLineDetailsId=200", "txtDesc=" + lName);
            Assert.Contains("INSERT_SUCCESSFULLY", lPage.Alerts);
            lPage.Open(SectionList).Click("btnFilter", "txtSection=" + lName);
            Assert.Contains("<td>" + lName + "</td>", lPage.Html);

            // After filtering on the unique name, row ctl02 is the only row, the one just
            // inserted.
            lPage.Click("grdLineSections$ctl02$imbDelete");

            Assert.Contains("DELETE_SUCCESSFULLY", lPage.Alerts);
            Assert.DoesNotContain("<td>" + lName + "</td>", lPage.Html);
        }

        [Fact]
        public void SectionFormSaveUpdatesTheSection()
        {
            string lName = "PRACA DO BAIRRO " + Unique(4);
            // Section 1 of variant 210 is updated here and reread after a fresh open.
            Browser lForm = new Browser(gSite, SectionForm + "?RowEditLdId=210&RowEditLsId=1").Click("btnSave", "txtDesc=" + lName);

            Assert.Contains("UPDATE_SUCCESSFULLY", lForm.Alerts);
            Assert.Equal(lName, lForm.Open(SectionForm + "?RowEditLdId=210&RowEditLsId=1").Value("txtDesc"));
        }

        [Fact]
        public void SectionFormSavesAValidationPointWithItsDevice()
        {
            string lName = "PORTAO " + Unique(9);
            // This adds a validation point with a unique name to section 1 of variant 210.
            Browser lForm = new Browser(gSite, SectionForm + "?RowEditLdId=210&RowEditLsId=1").Click("btnSaveValPoint", "txtValPointDesc=" + lName);
            Assert.Contains("InsertValidationPointSucessfuly", lForm.Alerts);

            // Device mode 2 is saved on that point, and the grid shows it as SAIDA.
            lForm.Click("btnSavePointInfra", "ddlDeviceMode=2");

            Assert.Contains("InsertPointInfrastructureSucessfuly", lForm.Alerts);
            Assert.Contains("<td>1</td><td>SAIDA</td>", lForm.Html);
            Assert.Contains(">" + lName + "</span>", lForm.Html);
        }

        [Fact]
        public void SectionFormDeviceEditChangesItsModeAndDeleteRemovesIt()
        {
            // On section 2 this chain adds a point and a mode-1 device, then opens that device,
            // the first grid row, for editing.
            Browser lForm = new Browser(gSite, SectionForm + "?RowEditLdId=210&RowEditLsId=2").Click("btnSaveValPoint", "txtValPointDesc=PORTAO " + Unique(9))
                .Click("btnSavePointInfra", "ddlDeviceMode=1").Raise("grdPointInfra$ctl02$lnkEdit", "");
            Assert.Equal("1", lForm.Value("ddlDeviceMode"));

            lForm.Click("btnSavePointInfra", "ddlDeviceMode=2");
            Assert.Contains("UpdatePointInfrastructureSucessfuly", lForm.Alerts);
            Assert.Contains("<td>1</td><td>SAIDA</td>", lForm.Html);

            lForm.Click("grdPointInfra$ctl02$imbDelete");
            // Once the grid's only row is deleted, no control named with its row prefix remains.
            Assert.DoesNotContain("grdPointInfra$ctl02", lForm.Html);
        }

        [Fact]
        public void SectionFormPointOfTheListOpensForEditing()
        {
            // The first repeater item is seeded point PORTAO NORTE with one ENTRADA device.
            Browser lForm = new Browser(gSite, SectionForm + "?RowEditLdId=100&RowEditLsId=1").Raise("rptValPoint$ctl00$lnkValPoint", "");

            Assert.Equal("PORTAO NORTE", lForm.Value("txtValPointDesc"));
            Assert.Contains("<td>1</td><td>ENTRADA</td>", lForm.Html);
        }

        [Fact]
        public void SectionFormFilterByDestinationLineListsItsSections()
        {
            // Filtering by destination variant 210 must list that variant's section ESTACAO
            // CENTRO.
            Browser lForm = new Browser(gSite, SectionForm + "?RowEditLdId=100&RowEditLsId=1").Click("btnFilter", "hidLineDetailsDestId=210");

            Assert.Contains("<td>ESTACAO CENTRO</td>", lForm.Html);
        }

        [Fact]
        public void SectionFormFareSaveClosesTheOldFareAndTheFareListShowsTheNewOne()
        {
            // The two-digit Unique value followed by ",25" makes a comma-decimal price that
            // differs from run to run.
            string lPrice = Unique(2) + ",25";
            // This loads the connection fares of section 1 of variant 200, one of which is ESTACAO
            // BAIRRO.
            Browser lForm = new Browser(gSite, SectionForm + "?RowEditLdId=200&RowEditLsId=1").Click("btnFilterConnectionFare");
            Assert.Contains("<td>ESTACAO BAIRRO</td>", lForm.Html);

            // The first fare row is filled with today's date so the new fare starts today.
            lForm.Click("btnInsertFare", "rptFares$ctl00$txtPrice=" + lPrice, "rptFares$ctl00$txtStartDate=" + DateTime.Today.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture),
                "rptFares$ctl00$txtTimeConnection=40", "rptFares$ctl00$txtTimeoutFare=90");
            Assert.Contains("InsertSucessfulyFare", lForm.Alerts);

            // The fare list is filtered by origin provider 160, again posted as both its name and
            // its hidden id.
            string lHtml = lForm.Open(FareList).Click("btnFilter", "txtTranspProviderOrig=VIACAO SUL", "hidTranspProviderOrigId=160").Html;
            Assert.Contains("ESTACAO CENTRO &nbsp</td>", lHtml);
            // The crosstab cell next to ESTACAO BAIRRO must show the new price, as the site
            // renders it with "&nbsp" and the R$ prefix.
            Assert.Contains("ESTACAO BAIRRO&nbsp</td><td align=\"center\" class=\"CrossTabCellContent\">R$ " + lPrice + "</td>", lHtml);
        }
    }
}
