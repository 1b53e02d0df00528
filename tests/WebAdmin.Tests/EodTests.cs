/*
 * Exercises the EOD admin pages (profiles, scheduling and monitoring) through Browser on the
 * shared SiteFixture, judging them only by the HTML, alerts and redirect locations they return.
 * Saving tests add DateTime.Now.Ticks to a description or observation and then find their own row
 * by that text, so they work again on a database that kept earlier runs. Several pages are
 * fragments fetched by query string, and tests compare their raw markup with Contains, StartsWith
 * or regular expressions. Rows such as profile 3, schedule 4 and the run with edit id 3 come from
 * the seeded data and are changed in place by some tests.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

namespace WebAdmin.Tests
{
    /// <summary>EOD profiles, scheduling and monitoring, on the rows of db/107_eod.sql and
    /// db/907_eod_rows.sql: each page's list, filter, row commands, saves, pop-ups and the fragments the
    /// monitoring page loads.</summary>
    [Collection("Site")]
    public class EodTests
    {
        /// <summary>
        /// Relative path prefix of every EOD page used here.
        /// </summary>
        private const string Eod = "Seltefen/Admin/EOD/";
        private readonly SiteFixture gSite;

        public EodTests(SiteFixture pSite)
        {
            gSite = pSite;
        }

        #region Profiles

        [Fact]
        public void EodProfileListShowsTheSeededProfileWithItsStatusText()
        {
            string lHtml = new Browser(gSite, Eod + "frmEodProfileList.aspx").Html;

            // The assertion stops at the start of the generated id of the row's hidden status
            // input, since the rest of that id depends on the row index.
            Assert.Contains("<td>1</td><td>URBAN BUSES</td><td>30</td><td><input type=\"hidden\" id=\"ctl00_ContentPlaceHolder1_gvProfiles_", lHtml);
            // The hidden status value 1 is shown as the Active label in the same cell.
            Assert.Matches("value=\"1\" /><span id=\"[^\"]*lblStatus\">Active</span>", lHtml);
        }

        [Fact]
        public void EodProfileListFilterByStatusLeavesOutTheActiveProfiles()
        {
            string lHtml = new Browser(gSite, Eod + "frmEodProfileList.aspx").Click("btnFilter", "ddlStatus=I").Html;

            Assert.DoesNotContain("URBAN BUSES", lHtml);
        }

        [Fact]
        public void EodProfileListEditOpensTheRowsProfile()
        {
            Browser lList = new Browser(gSite, Eod + "frmEodProfileList.aspx");

            // Fires the Edit command of the grid row whose markup has id 3; the page answers with
            // a redirect that Location exposes.
            lList.RowCommand("<td>3</td>", "Edit");

            // EndsWith compares case-sensitively, and the redirect spells the folder Eod, unlike
            // the EOD that other pages produce.
            Assert.EndsWith("Seltefen/Admin/Eod/frmEodProfileForm.aspx?Profile=3", lList.Location);
        }

        [Fact]
        public void EodProfileFormShowsTheProfileAndItsOperators()
        {
            string lHtml = new Browser(gSite, Eod + "frmEodProfileForm.aspx?Profile=1").Html;

            Assert.Contains("value=\"URBAN BUSES\" name=\"ctl00$ContentPlaceHolder1$txtDescription\"", lHtml);
            Assert.Contains("value=\"30\" name=\"ctl00$ContentPlaceHolder1$txtTimeout\"", lHtml);
            // The profile's operator is the first option of the chosen list lstIns.
            Assert.Matches("lstIns\"[^>]*>\\s*<option value=\"70\">EXPRESSO METROPOLITANO</option>", lHtml);
            Assert.Contains("id=\"ctl00_ContentPlaceHolder1_hidLoadTableApp\" type=\"hidden\" value=\"True\"", lHtml);
        }

        [Fact]
        public void EodProfileAsyncTableRendersTheProfilesApplications()
        {
            // Function=2 with a profile answers only the table rows of its applications, starting
            // at the first template row.
            string lHtml = new Browser(gSite, Eod + "frmEodProfileForm_Async.aspx?Function=2&Profile=1").Html;

            Assert.StartsWith("<tr id=\"trTemplate1\" class=\"GridLinha\">", lHtml);
            Assert.Contains("<option selected=\"selected\" value=\"701|70\">COMUM - METRO</option>", lHtml);
            // The hidden value carries the row's stored choices as a pipe-separated string,
            // compared as a whole.
            Assert.Contains("id=\"hidIdAppXValid1\" type=\"hidden\" value=\"2|2|1|1|60\"", lHtml);
            Assert.Contains("<span id=\"lblValCondic1\">-SALDO SUFICIENTE</span>", lHtml);
            Assert.Contains("onclick=\"OpenPageValidAction(1)\"", lHtml);
        }

        [Fact]
        public void EodProfileAsyncRowOfAChosenApplicationCarriesItsDefaults()
        {
            // Function=0 returns an empty template row numbered by Row.
            Browser lPage = new Browser(gSite, Eod + "frmEodProfileForm_Async.aspx?Function=0&Row=2");
            Assert.Contains("<tr id=\"trTemplate2\" class=\"GridLinha\">", lPage.Html);

            // %7C is an encoded |, so AppIss names application 701 of issuer 70; ProfileXApp=-1
            // asks for a row not yet linked to a profile.
            string lHtml = lPage.Open(Eod + "frmEodProfileForm_Async.aspx?Function=1&Row=2&AppIss=701%7C70&ProfileXApp=-1").Html;

            Assert.StartsWith("<td><select name=\"ddlApp2\"", lHtml);
            // A freshly chosen application carries different defaults from the stored row checked
            // in the previous test.
            Assert.Contains("id=\"hidIdAppXValid2\" type=\"hidden\" value=\"1|1|1|1|60\"", lHtml);
            Assert.Contains("<span id=\"lblValAction2\">-DEBITAR TARIFA</span>", lHtml);
        }

        [Fact]
        public void EodProfileAsyncRemoveInactivatesTheApplicationOfTheProfile()
        {
            // Function=3 removes the profile-application link 3 and answers the plain text OK.
            Browser lPage = new Browser(gSite, Eod + "frmEodProfileForm_Async.aspx?Function=3&ProfileXApp=3");

            Assert.Equal("OK", lPage.Html);
            // Afterwards the table fragment for profile 3 is empty.
            Assert.Equal("", lPage.Open(Eod + "frmEodProfileForm_Async.aspx?Function=2&Profile=3").Html);
        }

        [Fact]
        public void EodProfileFormSaveInsertsTheProfileWithItsApplication()
        {
            // The tick count makes the description unique, so the filter below finds only this
            // run's profile.
            string lDescription = "INTERMUNICIPAL " + DateTime.Now.Ticks;

            Browser lPage = new Browser(gSite, Eod + "frmEodProfileForm.aspx").Click("btnInsert",
                "txtDescription=" + lDescription, "txtTimeout=45", "hidIdApps=702|70", "hidIdAppXValid=1|2|2|1|45");

            // Absence of any alert means the save was accepted.
            Assert.DoesNotContain("alert(\"", lPage.Html);
            string lList = lPage.Open(Eod + "frmEodProfileList.aspx").Click("btnFilter", "txtDescription=" + lDescription).Html;
            // Reads the new profile's id from the list row that has this description and timeout
            // 45; an unmatched row would give an empty id and fail the next assertion.
            string lId = Regex.Match(lList, "<td>(\\d+)</td><td>" + lDescription + "</td><td>45</td>").Groups[1].Value;
            // The saved application 702 of issuer 70 must come back selected in the new profile's
            // table.
            Assert.Contains("<option selected=\"selected\" value=\"702|70\">", lPage.Open(Eod + "frmEodProfileForm_Async.aspx?Function=2&Profile=" + lId).Html);
        }

        [Fact]
        public void EodProfileFormOpenedForAMissingProfileInsertsOnSave()
        {
            string lDescription = "METROPOLITANO " + DateTime.Now.Ticks;

            // Profile 999 has no row, and the save still inserts the profile.
            Browser lPage = new Browser(gSite, Eod + "frmEodProfileForm.aspx?Profile=999").Click("btnInsert",
                "txtDescription=" + lDescription, "txtTimeout=45", "hidIdApps=702|70", "hidIdAppXValid=1|2|2|1|45");

            Assert.Contains("<td>" + lDescription + "</td>", lPage.Open(Eod + "frmEodProfileList.aspx").Click("btnFilter", "txtDescription=" + lDescription).Html);
        }

        [Fact]
        public void EodProfileFormSaveWithoutApplicationShowsItIsRequired()
        {
            // No hidIdApps is posted, so the page refuses the save with the REQUIRED_APPLICATION
            // alert.
            string lHtml = new Browser(gSite, Eod + "frmEodProfileForm.aspx").Click("btnInsert", "txtDescription=SEM APLICACAO").Html;

            Assert.Contains("alert(\"REQUIRED_APPLICATION\");", lHtml);
        }

        [Fact]
        public void EodProfileFormSaveUpdatesTheProfile()
        {
            string lDescription = "RODOVIARIO " + DateTime.Now.Ticks;

            // No timeout is posted here; only the description is checked afterwards.
            Browser lPage = new Browser(gSite, Eod + "frmEodProfileForm.aspx?Profile=2").Click("btnInsert",
                "txtDescription=" + lDescription, "hidIdApps=702|70", "hidIdAppXValid=||0|0|30");

            // A redirect after the save is taken as success.
            Assert.NotNull(lPage.Location);
            Assert.Contains("value=\"" + lDescription + "\"", lPage.Open(Eod + "frmEodProfileForm.aspx?Profile=2").Html);
        }

        [Fact]
        public void EodProfileFormSaveInactivatesTheProfile()
        {
            Browser lPage = new Browser(gSite, Eod + "frmEodProfileForm.aspx?Profile=3").Click("btnInsert", "ddlStatus=I");

            Assert.NotNull(lPage.Location);
            string lList = lPage.Open(Eod + "frmEodProfileList.aspx").Click("btnFilter", "ddlStatus=I").Html;
            // The inactive filter shows profile 3 with the Inactive label.
            Assert.Matches("<td>3</td><td>ESCOLAR</td><td>20</td><td><input [^>]*/><span [^>]*>Inactive</span>", lList);
        }

        [Fact]
        public void EodProfileConditionPopUpOffersTheConditionsWithTheRowsChoiceSelected()
        {
            // VC is the row's current condition; it must appear alone in lstIns while the other
            // conditions stay in lstAll.
            string lHtml = new Browser(gSite, Eod + "frmEodProfileCondValidForm.aspx?Row=1&App=701&Iss=70&VC=2").Html;

            Assert.Contains("COMUM - METRO", lHtml);
            Assert.Matches("lstAll\"[^>]*>\\s*<option value=\"1\">CARTAO DENTRO DA VALIDADE</option>\\s*<option value=\"19\">DIGITAL RECONHECIDA</option>\\s*</select>", lHtml);
            Assert.Matches("lstIns\"[^>]*>\\s*<option value=\"2\">SALDO SUFICIENTE</option>\\s*</select>", lHtml);
        }

        [Fact]
        public void EodProfileActionPopUpOffersTheActionsWithTheRowsChoiceSelected()
        {
            // VA is the row's current action; it goes to lstIns and the rest stay in lstAll.
            string lHtml = new Browser(gSite, Eod + "frmEodProfileActionValidForm.aspx?Row=1&App=701&Iss=70&VA=1").Html;

            Assert.Matches("lstAll\"[^>]*>\\s*<option value=\"2\">LIBERAR CATRACA</option>\\s*<option value=\"19\">SOLICITAR DIGITAL</option>\\s*</select>", lHtml);
            Assert.Matches("lstIns\"[^>]*>\\s*<option value=\"1\">DEBITAR TARIFA</option>\\s*</select>", lHtml);
        }

        [Fact]
        public void EodProfileRulePopUpShowsTheRowsRulesAndGracePeriod()
        {
            // Fr and Ir choose the selected fare rule and its second rule, and Data fills the
            // grace period.
            string lHtml = new Browser(gSite, Eod + "frmEodProfileFareRuleForm.aspx?Row=1&App=701&Iss=70&Fr=2&Ir=1&Data=45").Html;

            // (.|\n)*? lazily spans line breaks, which . alone does not match without Singleline.
            Assert.Matches("lstFR\"(.|\\n)*?<option selected=\"selected\" value=\"2\">Total", lHtml);
            Assert.Matches("lstIR\"(.|\\n)*?<option selected=\"selected\" value=\"1\">Partial", lHtml);
            Assert.Contains("value=\"45\" name=\"ctl00$ContentPlaceHolder1$txtFareGracePeriod\"", lHtml);
        }

        #endregion

        #region Scheduling

        [Fact]
        public void ScheduleListShowsTheSeededScheduleWithItsTimeAndSyncText()
        {
            string lHtml = new Browser(gSite, Eod + "frmScheduleProcess_Lst.aspx").Html;

            Assert.Contains("<td>1</td><td>GERACAO DE LISTAS EOD</td><td>DIARIO</td><td>02:00:00</td><td>Sincronizado</td><td>Ativo</td>", lHtml);
        }

        [Fact]
        public void ScheduleListFilterByExecutionTypeKeepsOnlyThatType()
        {
            // Filter value 4 keeps the SEMANAL row and drops the DIARIO one.
            string lHtml = new Browser(gSite, Eod + "frmScheduleProcess_Lst.aspx").Click("btnSearch", "ddlExecutionType=4").Html;

            Assert.Contains("<td>GERACAO DE LISTAS EOD</td><td>SEMANAL</td>", lHtml);
            Assert.DoesNotContain("<td>DIARIO</td>", lHtml);
        }

        [Fact]
        public void ScheduleListEditOpensTheFormOfTheRowsExecutionType()
        {
            Browser lList = new Browser(gSite, Eod + "frmScheduleProcess_Lst.aspx");

            // Row 1 is a daily schedule and opens the scheduling form; row 3 is an immediate one
            // and opens the immediate-generation form.
            string lDaily = lList.RowCommand("<td>1</td>", "Edit").Location;
            // The list is opened again so the second row command is raised from a fresh list page.
            string lImmediate = lList.Open(Eod + "frmScheduleProcess_Lst.aspx").RowCommand("<td>3</td>", "Edit").Location;

            Assert.EndsWith("Seltefen/Admin/EOD/frmScheduleProcess_Ins.aspx?RowEditId=1", lDaily);
            Assert.EndsWith("Seltefen/Admin/EOD/frmImmediateGenerationForm.aspx?RowEditId=3", lImmediate);
        }

        [Fact]
        public void ScheduleFormSaveInsertsAWeeklySchedule()
        {
            string lObservation = "SEMANAL " + DateTime.Now.Ticks;

            // ddlType=2 is listed as the distribution process; chkDay3 and chkDay5 post their day
            // numbers as the checked weekdays.
            Browser lPage = new Browser(gSite, Eod + "frmScheduleProcess_Ins.aspx").Click("btnSave",
                "ddlType=2", "ddlStatus=I", "txtTime=04:10", "ExecType=4", "txtObservation=" + lObservation, "chkDay3=3", "chkDay5=5");

            Assert.Contains("alert(\"Insert sucessfuly\");", lPage.Html);
            // Locates the new schedule by process, weekly type and the time saved as 04:10:00.
            string lId = Regex.Match(lPage.Open(Eod + "frmScheduleProcess_Lst.aspx").Html, "<td>(\\d+)</td><td>DISTRIBUICAO DE LISTAS EOD</td><td>SEMANAL</td><td>04:10:00</td>").Groups[1].Value;
            string lForm = lPage.Open(Eod + "frmScheduleProcess_Ins.aspx?RowEditId=" + lId).Html;
            Assert.Contains("value=\"" + lObservation + "\"", lForm);
            Assert.Contains("id=\"ctl00_ContentPlaceHolder1_chkDay3\" type=\"checkbox\" value=\"3\" checked=\"checked\"", lForm);
        }

        [Fact]
        public void ScheduleFormSaveUpdatesTheSchedule()
        {
            string lObservation = "ALTERADA " + DateTime.Now.Ticks;

            // Only the observation is posted; the reply must be the update alert, not the insert
            // one.
            Browser lPage = new Browser(gSite, Eod + "frmScheduleProcess_Ins.aspx?RowEditId=2").Click("btnSave", "txtObservation=" + lObservation);

            Assert.Contains("alert(\"Update sucessfuly\");", lPage.Html);
            Assert.Contains("value=\"" + lObservation + "\"", lPage.Open(Eod + "frmScheduleProcess_Ins.aspx?RowEditId=2").Html);
        }

        [Fact]
        public void ScheduleFormWithoutTimeShowsItIsRequired()
        {
            // An empty time fails validation, shown as a summary item, and nothing is inserted.
            string lHtml = new Browser(gSite, Eod + "frmScheduleProcess_Ins.aspx").Click("btnSave", "ddlType=1", "txtTime=").Html;

            Assert.Contains("<li>Time required</li>", lHtml);
            Assert.DoesNotContain("Insert sucessfuly", lHtml);
        }

        [Fact]
        public void ImmediateFormStartInsertsAnImmediateGenerationForTheChosenOperators()
        {
            string lObservation = "AGORA " + DateTime.Now.Ticks;
            // Raising ddlType=1 makes the form add the validity date field.
            Browser lForm = new Browser(gSite, Eod + "frmImmediateGenerationForm.aspx").Raise("ddlType", "", "ddlType=1");
            Assert.Contains("txtValDate", lForm.Html);
            // btnInsAll moves every available operator into the selected list.
            lForm.Raise("btnInsAll", "");

            lForm.Click("btnStart", "txtValDate=15/03/2026", "txtObs=" + lObservation);

            Assert.Contains("alert(\"Insert sucessfuly\");", lForm.Html);
            // Picks the id of an immediate generation row from the list.
            string lId = Regex.Match(lForm.Open(Eod + "frmScheduleProcess_Lst.aspx").Html, "<td>(\\d+)</td><td>GERACAO DE LISTAS EOD</td><td>IMEDIATO</td>").Groups[1].Value;
            string lEdit = lForm.Open(Eod + "frmImmediateGenerationForm.aspx?RowEditId=" + lId).Html;
            Assert.Contains("value=\"" + lObservation + "\"", lEdit);
            Assert.Contains("value=\"15/03/2026\" name=\"ctl00$ContentPlaceHolder1$txtValDate\"", lEdit);
            // Singleline lets .*? run across the lines inside the select.
            string lSelected = Regex.Match(lEdit, "lstSelected\"[^>]*>(.*?)</select>", RegexOptions.Singleline).Groups[1].Value;
            Assert.Contains("<option value=\"1\">CENTRAL</option>", lSelected);
            Assert.Contains("<option value=\"70\">METROPOLITANO</option>", lSelected);
        }

        [Fact]
        public void ImmediateFormStartUpdatesTheOperatorsOfTheSchedule()
        {
            Browser lForm = new Browser(gSite, Eod + "frmImmediateGenerationForm.aspx?RowEditId=4");
            Assert.Contains("value=\"10/01/2026\" name=\"ctl00$ContentPlaceHolder1$txtValDate\"", lForm.Html);
            // Empties the selection, then adds operator 1 alone from lstAvailable.
            lForm.Raise("btnRemoveAll", "").Raise("btnInsOne", "", "lstAvailable=1");

            lForm.Click("btnStart");

            Assert.Contains("alert(\"Update sucessfuly\");", lForm.Html);
            // After the update, schedule 4 keeps only the operator added back.
            Assert.Matches("lstSelected\"[^>]*>\\s*<option value=\"1\">CENTRAL</option>\\s*</select>", lForm.Open(Eod + "frmImmediateGenerationForm.aspx?RowEditId=4").Html);
        }

        [Fact]
        public void ImmediateFormStartWithoutTypeAndOperatorsShowsWhatIsMissing()
        {
            // Posting neither a type nor operators raises both alerts in one reply.
            string lHtml = new Browser(gSite, Eod + "frmImmediateGenerationForm.aspx").Click("btnStart").Html;

            Assert.Contains("alert(\"Invalid type\");", lHtml);
            Assert.Contains("alert(\"Invalid itens\");", lHtml);
        }

        #endregion

        #region Monitoring

        [Fact]
        public void MonitoringListShowsTheRunsWithTheirStatusAndType()
        {
            string lHtml = new Browser(gSite, Eod + "frmMonitoringList.aspx").Html;

            // \d stands for the grid's row index in the Details link; &nbsp; is the empty end time
            // of the run still in execution.
            Assert.Matches("<td>1</td><td>GERACAO DE LISTAS EOD</td><td>2</td><td>07/01/2026 02:00:00</td><td>&nbsp;</td><td>In exec</td><td>OK</td><td>OK</td><td><a [^>]*Edit\\$\\d[^>]*>Details</a></td><td>Generate binary</td>", lHtml);
            Assert.Contains("<td>3</td><td>DISTRIBUICAO DE LISTAS EOD</td><td>1</td><td>06/01/2026 08:00:00</td><td>06/01/2026 08:05:00</td><td>Processed</td><td>PENDENTE</td><td>PENDENTE</td>", lHtml);
        }

        [Fact]
        public void MonitoringListFilterByStatusKeepsTheRunningRun()
        {
            string lHtml = new Browser(gSite, Eod + "frmMonitoringList.aspx").Click("btnFilter", "ddlStatus=R").Html;

            Assert.Contains("<td>In exec</td>", lHtml);
            Assert.DoesNotContain("<td>Processed</td>", lHtml);
        }

        [Fact]
        public void MonitoringListDetailsOpensTheRunWithItsProcess()
        {
            Browser lList = new Browser(gSite, Eod + "frmMonitoringList.aspx");

            lList.RowCommand("<td>In exec</td>", "Edit");

            // The running row's redirect carries edit id 3 and process 1.
            Assert.EndsWith("Seltefen/Admin/EOD/frmMonitoringDetails.aspx?RowEditId=3&_ProcessId=1", lList.Location);
        }

        [Fact]
        public void MonitoringListAsyncAnswersTheLastVersionOfTheProcess()
        {
            // The fragment answers only the version number as its body.
            Assert.Equal("2", new Browser(gSite, Eod + "frmMonitoringList_Async.aspx?GetLatestVersion=1&_Type=1").Html);
        }

        [Fact]
        public void MonitoringDetailsFilterLoadsTheChosenOperatorsGeneration()
        {
            Browser lPage = new Browser(gSite, Eod + "frmMonitoringDetails.aspx?RowEditId=3&_ProcessId=1");
            // The page writes the edit id into a script variable; the spacing inside the string is
            // compared exactly.
            Assert.Contains("var lEditId  ='3';", lPage.Html);

            lPage.Click("btnFilter", "ddlProviders=70");

            // Filtering on operator 70 writes that id into lTpId.
            Assert.Contains("var lTpId    ='70';", lPage.Html);
        }

        [Fact]
        public void GenerationFileAsyncShowsTheRunsProcessAndStatus()
        {
            string lHtml = new Browser(gSite, Eod + "frmGenerationFile_Async.aspx?_EditId=1").Html;

            Assert.StartsWith("<div id=\"DivMain\">", lHtml);
            Assert.Contains("<td>GERACAO DE LISTAS EOD</td>", lHtml);
            Assert.Contains("<td>Processed</td>", lHtml);
        }

        [Fact]
        public void GenerationVersionAsyncShowsTheRunsVersion()
        {
            string lHtml = new Browser(gSite, Eod + "frmGenerationVersion_Async.aspx?_EditId=3").Html;

            Assert.Contains("<td>Version</td><td>2</td>", lHtml);
            Assert.Contains("<td>Status</td><td>In exec</td>", lHtml);
        }

        [Fact]
        public void GenerationBinaryAsyncShowsTheOperatorsStatusFile()
        {
            // the folder of SCHEDULEDPROCESS 1 (SCHPRC_STATUSFILEPATH, relative to the site), as StatusBinaryFile writes it
            string lFolder = Path.Combine(SiteFixture.Root(), "site", "App_Data", "EOD");
            Directory.CreateDirectory(lFolder);
            // WriteAllText overwrites the file on each run, so the page always reads this content.
            File.WriteAllText(Path.Combine(lFolder, "STATUSBINARYFILE_70.xml"), "<?xml version=\"1.0\"?><Process><TransportProvider name=\"EXPRESSO METROPOLITANO\" "
                + "statusProcess=\"Em execucao\"><Files><File name=\"LISTA_70.BIN\" status=\"GetValues 10%\" /></Files></TransportProvider></Process>");

            string lHtml = new Browser(gSite, Eod + "frmGenerationBinary_Async.aspx?_EditId=3&_ProcessId=1&_TpId=70&_Url=" + gSite.Url).Html;

            // The page joins the operator name and its status with five spaces, and brackets the
            // file's status.
            Assert.Contains("<span class=\"folder\">EXPRESSO METROPOLITANO     Em execucao</span>", lHtml);
            Assert.Contains("<li class=\"last\"><span class=\"file\">LISTA_70.BIN     [GetValues 10%]</span></li>", lHtml);
        }

        [Fact]
        public void DistributionListAsyncShowsThePointsOfTheRunsVersion()
        {
            string lHtml = new Browser(gSite, Eod + "frmDistributionList_Async.aspx?_EditId=1").Html;

            // The middle cells of point 1 are matched loosely; only their presence is checked.
            Assert.Matches("<td>1</td><td>[^<]+</td><td>[^<]+</td><td>1</td>", lHtml);
            Assert.Contains("<td>2</td><td>Not send</td><td>Not active</td><td>70</td>", lHtml);
        }

        [Fact]
        public void VersionProcessingCheckChangesTheVersionsProcessingFlag()
        {
            Browser lPage = new Browser(gSite, Eod + "EODVersionProcessing.aspx");
            // Group 1 captures the checkbox's posted name and group 2 whether it is checked, for
            // the row whose hidden EVI_ID is 2.
            Match lCheck = Regex.Match(lPage.Html, "<input id=\"[^\"]*\" type=\"checkbox\" name=\"([^\"]*chkEVI_KEY)\"( checked=\"checked\")?[^>]*/><input type=\"hidden\"[^>]*hidEVI_ID\" value=\"2\"");
            bool lChecked = lCheck.Groups[2].Success;

            // Posts on when the box was unchecked and an empty value otherwise, so each run flips
            // the flag from whatever state the last run left.
            string lHtml = lPage.Raise(lCheck.Groups[1].Value, "", lCheck.Groups[1].Value + "=" + (lChecked ? "" : "on")).Html;

            Assert.Contains("alert(\"UPDATE_SUCCESSFULLY\");", lHtml);
            // The checked state read back from the reply must be the opposite of the state before.
            Assert.Equal(!lChecked, Regex.Match(lHtml, "name=\"[^\"]*chkEVI_KEY\"( checked=\"checked\")?[^>]*/><input type=\"hidden\"[^>]*hidEVI_ID\" value=\"2\"").Groups[1].Success);
        }

        #endregion
    }
}
