using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

namespace WebAdmin.Tests
{
    /// <summary>EOD profiles, scheduling and monitoring (area A07), on the rows of db/107_eod.sql and
    /// db/907_eod_rows.sql: each page's list, filter, row commands, saves, pop-ups and the fragments the
    /// monitoring page loads.</summary>
    [Collection("Site")]
    public class EodTests
    {
        private const string Eod = "Seltefen/Admin/EOD/";
        private readonly SiteFixture gSite;

        public EodTests(SiteFixture pSite)
        {
            gSite = pSite;
        }

        #region Browser

        private HttpClient SignedIn()
        {
            HttpClient lBrowser = gSite.NewClient();
            Assert.Equal(HttpStatusCode.Found, lBrowser.GetAsync(SignIn.Program.Link(gSite.Url, "ADMIN", "admin", "Seltefen/Default.aspx")).Result.StatusCode);
            return lBrowser;
        }

        private string Get(HttpClient pBrowser, string pPage)
        {
            HttpResponseMessage lResponse = pBrowser.GetAsync(gSite.Url + Eod + pPage).Result;
            Assert.Equal(HttpStatusCode.OK, lResponse.StatusCode);
            return lResponse.Content.ReadAsStringAsync().Result;
        }

        /// <summary>Posts the form of pHtml (opened at pPage) back as a browser does on a click of the submit
        /// button whose name ends with pControl, or, given pArgument, of a postback link or auto-postback
        /// control; pValues are pairs of a field's name (or its end) and value, a null value leaving the field out.</summary>
        private HttpResponseMessage PostBack(HttpClient pBrowser, string pPage, string pHtml, string pControl, string pArgument, params string[] pValues)
        {
            Dictionary<string, string> lFields = new Dictionary<string, string>();
            foreach (Match lInput in Regex.Matches(pHtml, "<input[^>]*>"))
            {
                string lTag = lInput.Value, lType = Attribute(lTag, "type") ?? "text", lName = Attribute(lTag, "name");
                if (lName == null || lTag.Contains("disabled=\"disabled\"") || lType == "submit" || lType == "button"
                    || ((lType == "checkbox" || lType == "radio") && !lTag.Contains("checked=\"checked\"")))
                    continue;
                lFields[lName] = WebUtility.HtmlDecode(Attribute(lTag, "value") ?? (lType == "checkbox" ? "on" : ""));
            }
            foreach (Match lSelect in Regex.Matches(pHtml, "(<select[^>]*>)(.*?)</select>", RegexOptions.Singleline))
            {
                Match lOption = Regex.Match(lSelect.Groups[2].Value, "<option selected=\"selected\" value=\"([^\"]*)\"");
                if (!lOption.Success && !lSelect.Groups[1].Value.Contains("size="))
                    lOption = Regex.Match(lSelect.Groups[2].Value, "<option[^>]* value=\"([^\"]*)\"");
                if (lOption.Success)
                    lFields[Attribute(lSelect.Groups[1].Value, "name")] = WebUtility.HtmlDecode(lOption.Groups[1].Value);
            }
            for (int i = 0; i < pValues.Length; i += 2)
            {
                string lName = lFields.Keys.FirstOrDefault(k => k.EndsWith(pValues[i]))
                    ?? (pValues[i].Contains("$") ? pValues[i] : "ctl00$ContentPlaceHolder1$" + pValues[i]);
                if (pValues[i + 1] == null)
                    lFields.Remove(lName);
                else
                    lFields[lName] = pValues[i + 1];
            }
            // a control's name, or the target its postback links name (a grid's)
            Match lControl = Regex.Match(pHtml, "name=\"([^\"]*" + Regex.Escape(pControl) + ")\"|__doPostBack\\(&#39;([^&]*" + Regex.Escape(pControl) + ")&#39;");
            string lTarget = lControl.Groups[1].Success ? lControl.Groups[1].Value : lControl.Groups[2].Value;
            if (pArgument == null)
                lFields[lTarget] = "x";
            else
            {
                lFields["__EVENTTARGET"] = lTarget;
                lFields["__EVENTARGUMENT"] = pArgument;
            }
            string lAction = WebUtility.HtmlDecode(Regex.Match(pHtml, "<form[^>]*action=\"([^\"]*)\"").Groups[1].Value);
            return pBrowser.PostAsync(new Uri(new Uri(gSite.Url + Eod + pPage), lAction), new FormUrlEncodedContent(lFields)).Result;
        }

        private static string Attribute(string pTag, string pName)
        {
            Match lMatch = Regex.Match(pTag, " " + pName + "=\"([^\"]*)\"");
            return lMatch.Success ? lMatch.Groups[1].Value : null;
        }

        private static string Body(HttpResponseMessage pResponse)
        {
            Assert.Equal(HttpStatusCode.OK, pResponse.StatusCode);
            return pResponse.Content.ReadAsStringAsync().Result;
        }

        /// <summary>Index of the grid row whose first cell is pFirstCell (the CommandArgument of its row commands).</summary>
        private static int RowIndex(string pHtml, string pGrid, string pFirstCell)
        {
            string lGrid = pHtml.Substring(pHtml.IndexOf("id=\"ctl00_ContentPlaceHolder1_" + pGrid + "\""));
            string[] lRows = Regex.Split(lGrid.Substring(0, lGrid.IndexOf("</table>")), "<tr>").Skip(2).ToArray();
            return Array.FindIndex(lRows, r => r.TrimStart().StartsWith("<td>" + pFirstCell + "</td>"));
        }

        #endregion

        #region Profiles

        [Fact]
        public void EodProfileListShowsTheSeededProfileWithItsStatusText()
        {
            string lHtml = Get(SignedIn(), "frmEodProfileList.aspx");

            Assert.Contains("<td>1</td><td>URBAN BUSES</td><td>30</td><td><input type=\"hidden\" id=\"ctl00_ContentPlaceHolder1_gvProfiles_", lHtml);
            Assert.Matches("value=\"1\" /><span id=\"[^\"]*lblStatus\">Active</span>", lHtml);
        }

        [Fact]
        public void EodProfileListFilterByStatusLeavesOutTheActiveProfiles()
        {
            HttpClient lBrowser = SignedIn();
            string lHtml = Body(PostBack(lBrowser, "frmEodProfileList.aspx", Get(lBrowser, "frmEodProfileList.aspx"), "btnFilter", null, "ddlStatus", "I"));

            Assert.DoesNotContain("URBAN BUSES", lHtml);
        }

        [Fact]
        public void EodProfileListEditOpensTheRowsProfile()
        {
            HttpClient lBrowser = SignedIn();
            string lList = Get(lBrowser, "frmEodProfileList.aspx");
            int lRow = RowIndex(lList, "gvProfiles", "3");

            HttpResponseMessage lEdit = PostBack(lBrowser, "frmEodProfileList.aspx", lList, "gvProfiles", "Edit$" + lRow);

            Assert.Equal(HttpStatusCode.Found, lEdit.StatusCode);
            Assert.EndsWith("Seltefen/Admin/Eod/frmEodProfileForm.aspx?Profile=3", lEdit.Headers.Location.ToString());
        }

        [Fact]
        public void EodProfileFormShowsTheProfileAndItsOperators()
        {
            string lHtml = Get(SignedIn(), "frmEodProfileForm.aspx?Profile=1");

            Assert.Contains("value=\"URBAN BUSES\" name=\"ctl00$ContentPlaceHolder1$txtDescription\"", lHtml);
            Assert.Contains("value=\"30\" name=\"ctl00$ContentPlaceHolder1$txtTimeout\"", lHtml);
            Assert.Matches("lstIns\"[^>]*>\\s*<option value=\"70\">EXPRESSO METROPOLITANO</option>", lHtml);
            Assert.Contains("id=\"ctl00_ContentPlaceHolder1_hidLoadTableApp\" type=\"hidden\" value=\"True\"", lHtml);
        }

        [Fact]
        public void EodProfileAsyncTableRendersTheProfilesApplications()
        {
            string lHtml = Get(SignedIn(), "frmEodProfileForm_Async.aspx?Function=2&Profile=1");

            Assert.StartsWith("<tr id=\"trTemplate1\" class=\"GridLinha\">", lHtml);
            Assert.Contains("<option selected=\"selected\" value=\"701|70\">COMUM - METRO</option>", lHtml);
            Assert.Contains("id=\"hidIdAppXValid1\" type=\"hidden\" value=\"2|2|1|1|60\"", lHtml);
            Assert.Contains("<span id=\"lblValCondic1\">-SALDO SUFICIENTE</span>", lHtml);
            Assert.Contains("onclick=\"OpenPageValidAction(1)\"", lHtml);
        }

        [Fact]
        public void EodProfileAsyncRowOfAChosenApplicationCarriesItsDefaults()
        {
            HttpClient lBrowser = SignedIn();
            Assert.Contains("<tr id=\"trTemplate2\" class=\"GridLinha\">", Get(lBrowser, "frmEodProfileForm_Async.aspx?Function=0&Row=2"));

            string lHtml = Get(lBrowser, "frmEodProfileForm_Async.aspx?Function=1&Row=2&AppIss=701%7C70&ProfileXApp=-1");

            Assert.StartsWith("<td><select name=\"ddlApp2\"", lHtml);
            Assert.Contains("id=\"hidIdAppXValid2\" type=\"hidden\" value=\"1|1|1|1|60\"", lHtml);
            Assert.Contains("<span id=\"lblValAction2\">-DEBITAR TARIFA</span>", lHtml);
        }

        [Fact]
        public void EodProfileAsyncRemoveInactivatesTheApplicationOfTheProfile()
        {
            HttpClient lBrowser = SignedIn();

            Assert.Equal("OK", Get(lBrowser, "frmEodProfileForm_Async.aspx?Function=3&ProfileXApp=3"));
            Assert.Equal("", Get(lBrowser, "frmEodProfileForm_Async.aspx?Function=2&Profile=3"));
        }

        [Fact]
        public void EodProfileFormSaveInsertsTheProfileWithItsApplication()
        {
            HttpClient lBrowser = SignedIn();
            string lDescription = "INTERMUNICIPAL " + DateTime.Now.Ticks;

            HttpResponseMessage lSave = PostBack(lBrowser, "frmEodProfileForm.aspx", Get(lBrowser, "frmEodProfileForm.aspx"), "btnInsert", null,
                "txtDescription", lDescription, "txtTimeout", "45", "hidIdApps", "702|70", "hidIdAppXValid", "1|2|2|1|45");

            Assert.DoesNotContain("alert(\"", Body(lSave));
            string lList = Body(PostBack(lBrowser, "frmEodProfileList.aspx", Get(lBrowser, "frmEodProfileList.aspx"), "btnFilter", null, "txtDescription", lDescription));
            string lId = Regex.Match(lList, "<td>(\\d+)</td><td>" + lDescription + "</td><td>45</td>").Groups[1].Value;
            Assert.Contains("<option selected=\"selected\" value=\"702|70\">", Get(lBrowser, "frmEodProfileForm_Async.aspx?Function=2&Profile=" + lId));
        }

        [Fact]
        public void EodProfileFormSaveWithoutApplicationShowsItIsRequired()
        {
            HttpClient lBrowser = SignedIn();

            string lHtml = Body(PostBack(lBrowser, "frmEodProfileForm.aspx", Get(lBrowser, "frmEodProfileForm.aspx"), "btnInsert", null, "txtDescription", "SEM APLICACAO"));

            Assert.Contains("alert(\"REQUIRED_APPLICATION\");", lHtml);
        }

        [Fact]
        public void EodProfileFormSaveUpdatesTheProfile()
        {
            HttpClient lBrowser = SignedIn();
            string lDescription = "RODOVIARIO " + DateTime.Now.Ticks;

            HttpResponseMessage lSave = PostBack(lBrowser, "frmEodProfileForm.aspx?Profile=2", Get(lBrowser, "frmEodProfileForm.aspx?Profile=2"), "btnInsert", null,
                "txtDescription", lDescription, "hidIdApps", "702|70", "hidIdAppXValid", "||0|0|30");

            Assert.Equal(HttpStatusCode.Found, lSave.StatusCode);
            Assert.Contains("value=\"" + lDescription + "\"", Get(lBrowser, "frmEodProfileForm.aspx?Profile=2"));
        }

        [Fact]
        public void EodProfileFormSaveInactivatesTheProfile()
        {
            HttpClient lBrowser = SignedIn();

            HttpResponseMessage lSave = PostBack(lBrowser, "frmEodProfileForm.aspx?Profile=3", Get(lBrowser, "frmEodProfileForm.aspx?Profile=3"), "btnInsert", null, "ddlStatus", "I");

            Assert.Equal(HttpStatusCode.Found, lSave.StatusCode);
            string lList = Body(PostBack(lBrowser, "frmEodProfileList.aspx", Get(lBrowser, "frmEodProfileList.aspx"), "btnFilter", null, "ddlStatus", "I"));
            Assert.Matches("<td>3</td><td>ESCOLAR</td><td>20</td><td><input [^>]*/><span [^>]*>Inactive</span>", lList);
        }

        [Fact]
        public void EodProfileConditionPopUpOffersTheConditionsWithTheRowsChoiceSelected()
        {
            string lHtml = Get(SignedIn(), "frmEodProfileCondValidForm.aspx?Row=1&App=701&Iss=70&VC=2");

            Assert.Contains("COMUM - METRO", lHtml);
            Assert.Matches("lstAll\"[^>]*>\\s*<option value=\"1\">CARTAO DENTRO DA VALIDADE</option>\\s*<option value=\"19\">DIGITAL RECONHECIDA</option>\\s*</select>", lHtml);
            Assert.Matches("lstIns\"[^>]*>\\s*<option value=\"2\">SALDO SUFICIENTE</option>\\s*</select>", lHtml);
        }

        [Fact]
        public void EodProfileActionPopUpOffersTheActionsWithTheRowsChoiceSelected()
        {
            string lHtml = Get(SignedIn(), "frmEodProfileActionValidForm.aspx?Row=1&App=701&Iss=70&VA=1");

            Assert.Matches("lstAll\"[^>]*>\\s*<option value=\"2\">LIBERAR CATRACA</option>\\s*<option value=\"19\">SOLICITAR DIGITAL</option>\\s*</select>", lHtml);
            Assert.Matches("lstIns\"[^>]*>\\s*<option value=\"1\">DEBITAR TARIFA</option>\\s*</select>", lHtml);
        }

        [Fact]
        public void EodProfileRulePopUpShowsTheRowsRulesAndGracePeriod()
        {
            string lHtml = Get(SignedIn(), "frmEodProfileFareRuleForm.aspx?Row=1&App=701&Iss=70&Fr=2&Ir=1&Data=45");

            Assert.Matches("lstFR\"(.|\\n)*?<option selected=\"selected\" value=\"2\">Total", lHtml);
            Assert.Matches("lstIR\"(.|\\n)*?<option selected=\"selected\" value=\"1\">Partial", lHtml);
            Assert.Contains("value=\"45\" name=\"ctl00$ContentPlaceHolder1$txtFareGracePeriod\"", lHtml);
        }

        #endregion

        #region Scheduling

        [Fact]
        public void ScheduleListShowsTheSeededScheduleWithItsTimeAndSyncText()
        {
            string lHtml = Get(SignedIn(), "frmScheduleProcess_Lst.aspx");

            Assert.Contains("<td>1</td><td>GERACAO DE LISTAS EOD</td><td>DIARIO</td><td>02:00:00</td><td>Sincronizado</td><td>Ativo</td>", lHtml);
        }

        [Fact]
        public void ScheduleListFilterByExecutionTypeKeepsOnlyThatType()
        {
            HttpClient lBrowser = SignedIn();

            string lHtml = Body(PostBack(lBrowser, "frmScheduleProcess_Lst.aspx", Get(lBrowser, "frmScheduleProcess_Lst.aspx"), "btnSearch", null, "ddlExecutionType", "4"));

            Assert.Contains("<td>GERACAO DE LISTAS EOD</td><td>SEMANAL</td>", lHtml);
            Assert.DoesNotContain("<td>DIARIO</td>", lHtml);
        }

        [Fact]
        public void ScheduleListEditOpensTheFormOfTheRowsExecutionType()
        {
            HttpClient lBrowser = SignedIn();
            string lList = Get(lBrowser, "frmScheduleProcess_Lst.aspx");

            HttpResponseMessage lDaily = PostBack(lBrowser, "frmScheduleProcess_Lst.aspx", lList, "gvList", "Edit$" + RowIndex(lList, "gvList", "1"));
            HttpResponseMessage lImmediate = PostBack(lBrowser, "frmScheduleProcess_Lst.aspx", lList, "gvList", "Edit$" + RowIndex(lList, "gvList", "3"));

            Assert.EndsWith("Seltefen/Admin/EOD/frmScheduleProcess_Ins.aspx?RowEditId=1", lDaily.Headers.Location.ToString());
            Assert.EndsWith("Seltefen/Admin/EOD/frmImmediateGenerationForm.aspx?RowEditId=3", lImmediate.Headers.Location.ToString());
        }

        [Fact]
        public void ScheduleFormSaveInsertsAWeeklySchedule()
        {
            HttpClient lBrowser = SignedIn();
            string lObservation = "SEMANAL " + DateTime.Now.Ticks;

            string lSave = Body(PostBack(lBrowser, "frmScheduleProcess_Ins.aspx", Get(lBrowser, "frmScheduleProcess_Ins.aspx"), "btnSave", null,
                "ddlType", "2", "ddlStatus", "I", "txtTime", "04:10", "ExecType", "4", "txtObservation", lObservation,
                "chkDay3", "3", "chkDay5", "5"));

            Assert.Contains("alert(\"Insert sucessfuly\");", lSave);
            string lId = Regex.Match(Get(lBrowser, "frmScheduleProcess_Lst.aspx"), "<td>(\\d+)</td><td>DISTRIBUICAO DE LISTAS EOD</td><td>SEMANAL</td><td>04:10:00</td>").Groups[1].Value;
            string lForm = Get(lBrowser, "frmScheduleProcess_Ins.aspx?RowEditId=" + lId);
            Assert.Contains("value=\"" + lObservation + "\"", lForm);
            Assert.Contains("id=\"ctl00_ContentPlaceHolder1_chkDay3\" type=\"checkbox\" value=\"3\" checked=\"checked\"", lForm);
        }

        [Fact]
        public void ScheduleFormSaveUpdatesTheSchedule()
        {
            HttpClient lBrowser = SignedIn();
            string lObservation = "ALTERADA " + DateTime.Now.Ticks;

            string lSave = Body(PostBack(lBrowser, "frmScheduleProcess_Ins.aspx?RowEditId=2", Get(lBrowser, "frmScheduleProcess_Ins.aspx?RowEditId=2"), "btnSave", null, "txtObservation", lObservation));

            Assert.Contains("alert(\"Update sucessfuly\");", lSave);
            Assert.Contains("value=\"" + lObservation + "\"", Get(lBrowser, "frmScheduleProcess_Ins.aspx?RowEditId=2"));
        }

        [Fact]
        public void ScheduleFormWithoutTimeShowsItIsRequired()
        {
            HttpClient lBrowser = SignedIn();

            string lHtml = Body(PostBack(lBrowser, "frmScheduleProcess_Ins.aspx", Get(lBrowser, "frmScheduleProcess_Ins.aspx"), "btnSave", null, "ddlType", "1", "txtTime", ""));

            Assert.Contains("<li>Time required</li>", lHtml);
            Assert.DoesNotContain("Insert sucessfuly", lHtml);
        }

        [Fact]
        public void ImmediateFormStartInsertsAnImmediateGenerationForTheChosenOperators()
        {
            HttpClient lBrowser = SignedIn();
            string lObservation = "AGORA " + DateTime.Now.Ticks;
            string lForm = Body(PostBack(lBrowser, "frmImmediateGenerationForm.aspx", Get(lBrowser, "frmImmediateGenerationForm.aspx"), "ddlType", "", "ddlType", "1"));
            Assert.Contains("txtValDate", lForm);
            lForm = Body(PostBack(lBrowser, "frmImmediateGenerationForm.aspx", lForm, "btnInsAll", ""));

            string lSave = Body(PostBack(lBrowser, "frmImmediateGenerationForm.aspx", lForm, "btnStart", null, "txtValDate", "15/03/2026", "txtObs", lObservation));

            Assert.Contains("alert(\"Insert sucessfuly\");", lSave);
            string lId = Regex.Match(Get(lBrowser, "frmScheduleProcess_Lst.aspx"), "<td>(\\d+)</td><td>GERACAO DE LISTAS EOD</td><td>IMEDIATO</td>").Groups[1].Value;
            string lEdit = Get(lBrowser, "frmImmediateGenerationForm.aspx?RowEditId=" + lId);
            Assert.Contains("value=\"" + lObservation + "\"", lEdit);
            Assert.Contains("value=\"15/03/2026\" name=\"ctl00$ContentPlaceHolder1$txtValDate\"", lEdit);
            string lSelected = Regex.Match(lEdit, "lstSelected\"[^>]*>(.*?)</select>", RegexOptions.Singleline).Groups[1].Value;
            Assert.Contains("<option value=\"1\">CENTRAL</option>", lSelected);
            Assert.Contains("<option value=\"70\">METROPOLITANO</option>", lSelected);
        }

        [Fact]
        public void ImmediateFormStartUpdatesTheOperatorsOfTheSchedule()
        {
            HttpClient lBrowser = SignedIn();
            string lForm = Get(lBrowser, "frmImmediateGenerationForm.aspx?RowEditId=4");
            Assert.Contains("value=\"10/01/2026\" name=\"ctl00$ContentPlaceHolder1$txtValDate\"", lForm);
            lForm = Body(PostBack(lBrowser, "frmImmediateGenerationForm.aspx?RowEditId=4", lForm, "btnRemoveAll", ""));
            lForm = Body(PostBack(lBrowser, "frmImmediateGenerationForm.aspx?RowEditId=4", lForm, "btnInsOne", "", "lstAvailable", "1"));

            string lSave = Body(PostBack(lBrowser, "frmImmediateGenerationForm.aspx?RowEditId=4", lForm, "btnStart", null));

            Assert.Contains("alert(\"Update sucessfuly\");", lSave);
            Assert.Matches("lstSelected\"[^>]*>\\s*<option value=\"1\">CENTRAL</option>\\s*</select>", Get(lBrowser, "frmImmediateGenerationForm.aspx?RowEditId=4"));
        }

        [Fact]
        public void ImmediateFormStartWithoutTypeAndOperatorsShowsWhatIsMissing()
        {
            HttpClient lBrowser = SignedIn();

            string lHtml = Body(PostBack(lBrowser, "frmImmediateGenerationForm.aspx", Get(lBrowser, "frmImmediateGenerationForm.aspx"), "btnStart", null));

            Assert.Contains("alert(\"Invalid type\");", lHtml);
            Assert.Contains("alert(\"Invalid itens\");", lHtml);
        }

        #endregion

        #region Monitoring

        [Fact]
        public void MonitoringListShowsTheRunsWithTheirStatusAndType()
        {
            string lHtml = Get(SignedIn(), "frmMonitoringList.aspx");

            Assert.Matches("<td>1</td><td>GERACAO DE LISTAS EOD</td><td>2</td><td>07/01/2026 02:00:00</td><td>&nbsp;</td><td>In exec</td><td>OK</td><td>OK</td><td><a [^>]*Edit\\$\\d[^>]*>Details</a></td><td>Generate binary</td>", lHtml);
            Assert.Contains("<td>3</td><td>DISTRIBUICAO DE LISTAS EOD</td><td>1</td><td>06/01/2026 08:00:00</td><td>06/01/2026 08:05:00</td><td>Processed</td><td>PENDENTE</td><td>PENDENTE</td>", lHtml);
        }

        [Fact]
        public void MonitoringListFilterByStatusKeepsTheRunningRun()
        {
            HttpClient lBrowser = SignedIn();

            string lHtml = Body(PostBack(lBrowser, "frmMonitoringList.aspx", Get(lBrowser, "frmMonitoringList.aspx"), "btnFilter", null, "ddlStatus", "R"));

            Assert.Contains("<td>In exec</td>", lHtml);
            Assert.DoesNotContain("<td>Processed</td>", lHtml);
        }

        [Fact]
        public void MonitoringListDetailsOpensTheRunWithItsProcess()
        {
            HttpClient lBrowser = SignedIn();
            string lList = Get(lBrowser, "frmMonitoringList.aspx");
            int lRow = Regex.Split(lList.Substring(lList.IndexOf("gvExecutedScheduler")), "<tr>").Skip(2).ToList().FindIndex(r => r.Contains("<td>In exec</td>"));

            HttpResponseMessage lDetails = PostBack(lBrowser, "frmMonitoringList.aspx", lList, "gvExecutedScheduler", "Edit$" + lRow);

            Assert.EndsWith("Seltefen/Admin/EOD/frmMonitoringDetails.aspx?RowEditId=3&_ProcessId=1", lDetails.Headers.Location.ToString());
        }

        [Fact]
        public void MonitoringListAsyncAnswersTheLastVersionOfTheProcess()
        {
            Assert.Equal("2", Get(SignedIn(), "frmMonitoringList_Async.aspx?GetLatestVersion=1&_Type=1"));
        }

        [Fact]
        public void MonitoringDetailsFilterLoadsTheChosenOperatorsGeneration()
        {
            HttpClient lBrowser = SignedIn();
            string lHtml = Get(lBrowser, "frmMonitoringDetails.aspx?RowEditId=3&_ProcessId=1");
            Assert.Contains("var lEditId  ='3';", lHtml);

            lHtml = Body(PostBack(lBrowser, "frmMonitoringDetails.aspx?RowEditId=3&_ProcessId=1", lHtml, "btnFilter", null, "ddlProviders", "70"));

            Assert.Contains("var lTpId    ='70';", lHtml);
        }

        [Fact]
        public void GenerationFileAsyncShowsTheRunsProcessAndStatus()
        {
            string lHtml = Get(SignedIn(), "frmGenerationFile_Async.aspx?_EditId=1");

            Assert.StartsWith("<div id=\"DivMain\">", lHtml);
            Assert.Contains("<td>GERACAO DE LISTAS EOD</td>", lHtml);
            Assert.Contains("<td>Processed</td>", lHtml);
        }

        [Fact]
        public void GenerationVersionAsyncShowsTheRunsVersion()
        {
            string lHtml = Get(SignedIn(), "frmGenerationVersion_Async.aspx?_EditId=3");

            Assert.Contains("<td>Version</td><td>2</td>", lHtml);
            Assert.Contains("<td>Status</td><td>In exec</td>", lHtml);
        }

        [Fact]
        public void GenerationBinaryAsyncShowsTheOperatorsStatusFile()
        {
            string lRoot = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(lRoot, "start.sh")))
                lRoot = Path.GetDirectoryName(lRoot.TrimEnd('/'));
            // the folder of SCHEDULEDPROCESS 1 (SCHPRC_STATUSFILEPATH, relative to the site), as 010 StatusBinaryFile writes it
            string lFolder = Path.Combine(lRoot, "site", "App_Data", "EOD");
            Directory.CreateDirectory(lFolder);
            File.WriteAllText(Path.Combine(lFolder, "STATUSBINARYFILE_70.xml"), "<?xml version=\"1.0\"?><Process><TransportProvider name=\"EXPRESSO METROPOLITANO\" "
                + "statusProcess=\"Em execucao\"><Files><File name=\"LISTA_70.BIN\" status=\"GetValues 10%\" /></Files></TransportProvider></Process>");

            string lHtml = Get(SignedIn(), "frmGenerationBinary_Async.aspx?_EditId=3&_ProcessId=1&_TpId=70&_Url=" + gSite.Url);

            Assert.Contains("<span class=\"folder\">EXPRESSO METROPOLITANO     Em execucao</span>", lHtml);
            Assert.Contains("<li class=\"last\"><span class=\"file\">LISTA_70.BIN     [GetValues 10%]</span></li>", lHtml);
        }

        [Fact]
        public void DistributionListAsyncShowsThePointsOfTheRunsVersion()
        {
            string lHtml = Get(SignedIn(), "frmDistributionList_Async.aspx?_EditId=1");

            Assert.Matches("<td>1</td><td>[^<]+</td><td>[^<]+</td><td>1</td>", lHtml);
            Assert.Contains("<td>2</td><td>Not send</td><td>Not active</td><td>70</td>", lHtml);
        }

        [Fact]
        public void VersionProcessingCheckChangesTheVersionsProcessingFlag()
        {
            HttpClient lBrowser = SignedIn();
            string lHtml = Get(lBrowser, "EODVersionProcessing.aspx");
            Match lCheck = Regex.Match(lHtml, "<input id=\"[^\"]*\" type=\"checkbox\" name=\"([^\"]*chkEVI_KEY)\"( checked=\"checked\")?[^>]*/><input type=\"hidden\"[^>]*hidEVI_ID\" value=\"2\"");
            bool lChecked = lCheck.Groups[2].Success;

            lHtml = Body(PostBack(lBrowser, "EODVersionProcessing.aspx", lHtml, lCheck.Groups[1].Value, "", lCheck.Groups[1].Value, lChecked ? null : "on"));

            Assert.Contains("alert(\"UPDATE_SUCCESSFULLY\");", lHtml);
            Assert.Equal(!lChecked, Regex.Match(lHtml, "name=\"[^\"]*chkEVI_KEY\"( checked=\"checked\")?[^>]*/><input type=\"hidden\"[^>]*hidEVI_ID\" value=\"2\"").Groups[1].Success);
        }

        #endregion
    }
}
