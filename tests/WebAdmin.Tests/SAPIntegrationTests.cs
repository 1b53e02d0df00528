/*
 * Tests drive the integration admin pages with a Browser on the shared site fixture and check them
 * against seeded rows, grouped into regions by page family. Tests that alter database rows first
 * reset them with SiteDatabase.Run, or remove the rows they added in a finally block. Tests that
 * write files under the site folder delete or restore those files afterwards. Two tests start a
 * program that runs on its own, then poll every 500 ms for up to 120 tries until its result shows
 * up in the list or in the settings file. The Site helper builds paths under the repository's site
 * folder for the file checks.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace WebAdmin.Tests
{
    /// <summary>External integrations on the rows of db/120_sapintegration.sql and
    /// db/970_integrations_rows.sql: the SAP integration runs with their trips and logs, the POS fiscal
    /// export and upload, the GarvaRo imports, card and user exports with their rejections, and the GarvaRo
    /// program's settings page.</summary>
    [Collection("Site")]
    public class SAPIntegrationTests
    {
        /// <summary>
        /// Path prefixes relative to the site root for the integration, export and import page
        /// families.
        /// </summary>
        private const string Sap = "Seltefen/SAPIntegration/";
        private const string ListPage = Sap + "SAPIntegrationList.aspx";
        private const string Export = "Seltefen/ExportFiles/";
        private const string Zalri = "Seltefen/IntegrZalriTro/";
        private readonly SiteFixture gSite;

        public SAPIntegrationTests(SiteFixture pSite)
        {
            gSite = pSite;
        }

        /// <summary>site/ of the repository (the folder above the tests' bin/ that holds start.sh).</summary>
        private static string Site(params string[] pPath)
        {
            // Joins Root(), "site" and the given parts; with no parts it returns the site folder
            // itself, which the settings helper uses to reach the sibling config folder through
            // "..".
            return Path.Combine(new[] { SiteFixture.Root(), "site" }.Concat(pPath).ToArray());
        }

        #region SAP integration

        [Fact]
        public void IntegrationListShowsTheSeededRunWithItsProgressAndTexts()
        {
            string lHtml = new Browser(gSite, ListPage).Html;

            Assert.Contains("id=\"ctl00_ContentPlaceHolder1_grdSAPIntegration\"", lHtml);
            // 10 succeeded + 1 failed of 12: "11 de 12"; type A and status S from the page's resources
            Assert.Contains("<td>10</td><td>1</td><td>11 de 12</td><td>Automatic</td><td>05/01/2026&nbsp|&nbsp12</td><td>Success</td>", lHtml);
        }

        [Fact]
        public void IntegrationListFiltersByStatus()
        {
            Browser lPage = new Browser(gSite, ListPage);

            // Click posts the form with the listed field overrides: status S keeps the seeded
            // automatic run, status E leaves no automatic row.
            Assert.Contains("<td>Automatic</td>", lPage.Click("btnFilter", "ddlStatus=S").Html);
            Assert.DoesNotContain("<td>Automatic</td>", lPage.Click("btnFilter", "ddlStatus=E").Html);
        }

        [Fact]
        public void ManualRequestAddsAWaitingRunThatCanBeCancelled()
        {
            Browser lPage = new Browser(gSite, ListPage);
            try
            {
                // The date's slashes are sent URL-encoded as %2f; a ReturnCode of 0 in the JSON
                // answer is taken as success.
                Assert.Contains("\"ReturnCode\":0", lPage.Send(Sap + "SAPIntegration_Async.aspx?Command=insertmanualrequest&date=20%2f01%2f2026&vehicles=7", null));
                // Opening the list with ManualRequest=0 makes the page raise its confirmation
                // alert, which the Browser collects in Alerts.
                string lList = lPage.Open(ListPage + "?ManualRequest=0").Html;
                Assert.Contains("Manual request registered.", lPage.Alerts);
                // The new run's id is read from the cancelExecution(id) call next to the Waiting
                // status, so only a waiting manual row with this date and vehicle count matches.
                string lId = Regex.Match(lList, "<td>Manual</td><td>20/01/2026&nbsp\\|&nbsp7</td><td>Waiting<img[^>]*cancelExecution\\((\\d+)\\)").Groups[1].Value;
                Assert.NotEmpty(lId);

                Assert.Contains("\"ReturnCode\":0", lPage.Send(Sap + "SAPIntegration_Async.aspx?Command=cancel&SIMT_ID=" + lId, null));
                Assert.Contains("<td>20/01/2026&nbsp|&nbsp7</td><td>Cancelled</td>", lPage.Open(ListPage).Html);
            }
            finally
            {
                // Removes every manual run with these arguments, even after a failed assert, so
                // reruns start without leftover rows; SIMT_ARGS holds the date and the vehicle
                // count joined by ';'.
                SiteDatabase.Run("DELETE FROM SAPINTEGRATIONMT WHERE SIMT_TYPE = 'M' AND SIMT_ARGS = '20/01/2026;7';");
            }
        }

        [Fact]
        public void RunDetailsListItsTripsAndFilterByStatus()
        {
            Browser lPage = new Browser(gSite, ListPage);
            Assert.Contains("href=\"SAPIntegrationDetailsList.aspx?SIMT_ID=1\"", lPage.Html);

            lPage.Open(Sap + "SAPIntegrationDetailsList.aspx?SIMT_ID=1");
            Assert.Contains("00:07:30", lPage.Html);
            Assert.Contains("<td>1205</td><td>05/01/2026</td><td>4512</td><td>1</td><td>&nbsp;</td><td>121</td><td>VOLTA</td><td>Error</td>", lPage.Html);
            Assert.Contains("<td>120</td><td>IDA</td><td>Success</td>", lPage.Html);

            // Filtering on status E keeps the rejected trip 121 and drops the successful trip 120.
            lPage.Click("btnFilter", "ddlStatus=E");
            Assert.Contains("<td>121</td>", lPage.Html);
            Assert.DoesNotContain("<td>120</td>", lPage.Html);
        }

        [Fact]
        public void TripDetailsGiveTheApplicationsOfATrip()
        {
            Browser lPage = new Browser(gSite, Sap + "SAPIntegrationDetailsList.aspx?SIMT_ID=1");
            // The page calls tripDetails(120) from its script, and the async request below replays
            // that call.
            Assert.Contains("tripDetails(120)", lPage.Html);

            string lAnswer = lPage.Send(Sap + "SAPIntegration_Async.aspx?Command=gettripdetails&UDTM_ID=120", null);

            Assert.Contains("\"ReturnCode\":0", lAnswer);
            // The data comes back as a JSON string inside the JSON reply, so its quotes appear
            // escaped.
            Assert.Contains("\\\"APP_DESCSHORT\\\":\\\"VALE TRANSPORTE\\\",\\\"BS_DESC\\\":\\\"PAGANTE\\\",\\\"FAREVALUE\\\":4.5,\\\"TDT_QTYPSG\\\":30.0", lAnswer);
        }

        [Fact]
        public void LogListShowsARunsAndATripsMessages()
        {
            Browser lPage = new Browser(gSite, Sap + "SAPIntegrationLogList.aspx?SIMT_ID=1");
            Assert.Contains("INICIO DA INTEGRACAO: 12 VIAGENS", lPage.Html);
            Assert.Contains("VIAGEM 121 RECUSADA PELO SAP", lPage.Html);

            // the trip's Log link of the run's details
            lPage.Open(Sap + "SAPIntegrationDetailsList.aspx?SIMT_ID=1");
            // Picks the Log link of detail row SIDT_ID=2; the href is in single quotes and its
            // ampersands are HTML-encoded, so it is decoded before use.
            string lLink = WebUtility.HtmlDecode(Regex.Match(lPage.Html, "href='(SAPIntegrationLogList.aspx\\?Origin=Detail[^']*SIDT_ID=2[^']*)'").Groups[1].Value);
            lPage.Open(Sap + lLink);
            Assert.Contains("VIAGEM 121 RECUSADA PELO SAP", lPage.Html);
            // A trip's log shows only that trip's messages, not the run-level start message.
            Assert.DoesNotContain("INICIO DA INTEGRACAO", lPage.Html);
            Assert.Contains("VOLTA", lPage.Html);
            // Back on a trip's log must lead to the details of the same run.
            Assert.EndsWith("SAPIntegrationDetailsList.aspx?SIMT_ID=1", lPage.Click("btnBack").Location);
        }

        [Fact]
        public void TripListShowsTheTripsWithTheirTotalsAndSummary()
        {
            Browser lPage = new Browser(gSite, Sap + "SAPIntegrationTripList.aspx");

            lPage.Click("btnFilter", "txtIdValue=120");
            // Analytic row for trip 120: fare 4,5 times 30 passengers gives 135, with the comma as
            // the decimal separator.
            Assert.Contains("<td>1205</td><td>120</td><td>4512</td><td>1</td><td>&nbsp;</td><td>IDA</td><td>100 - VALE TRANSPORTE</td><td>PAGANTE</td><td>4,5</td><td>30</td><td>135</td>", lPage.Html);
            Assert.Contains("<td align=\"center\">Total</td><td align=\"center\">4,5</td><td align=\"center\">35</td><td align=\"center\">135</td>", lPage.Html);

            // Clearing the id and choosing the synthetic option gives one summary row per trip.
            lPage.Click("btnFilter", "txtIdValue=", "Opcao=rbtOpcaoSintetic");
            Assert.Contains("<td>1205</td><td>120</td><td>35</td><td>135</td>", lPage.Html);
        }

        [Fact]
        public void TripListExportsTheTripsToExcel()
        {
            Browser lPage = new Browser(gSite, Sap + "SAPIntegrationTripList.aspx");

            // The filter runs first so the grid has rows; the export answer is the bare grid
            // markup, with no form around it.
            lPage.Click("btnFilter").Click("btnExportAnalitic");

            Assert.Contains("grdSAPIntegrationDetailsAnaliticExport", lPage.Html);
            // VOLTA row: fare 4,5 times 20 passengers gives 90.
            Assert.Contains("<td>VOLTA</td><td>100 - VALE TRANSPORTE</td><td>PAGANTE</td><td>4,5</td><td>20</td><td>90</td>", lPage.Html);
            Assert.DoesNotContain("<form", lPage.Html);
        }

        #endregion

        #region POS fiscal export and upload

        [Fact]
        public void ExportStartsTheProgramWhoseRunTheListShows()
        {
            Browser lPage = new Browser(gSite, Export + "ExportFilesForm.aspx");
            Assert.Contains("<option value=\"2\">VIACAO SELTEFEN</option>", lPage.Html);
            // Records the newest run id before starting, or 0 on an empty list, so an older
            // completed run is never taken for this one.
            Match lNewest = Regex.Match(lPage.Send(Export + "ExportFilesForm_Async.aspx?page=1", null), "RSR_ID=(\\d+)");
            int lBefore = lNewest.Success ? int.Parse(lNewest.Groups[1].Value) : 0;

            lPage.Click("btnProcess", "txtStartDate=01/02/2026", "txtEndDate=28/02/2026", "ddlCompany=2");

            // the program runs on its own: the list (the page's frame) shows its run when it has ended
            string lRun = null;
            // Up to 120 tries of 500 ms each: about a minute before the assert fails.
            for (int i = 0; i < 120 && lRun == null; i++)
            {
                Thread.Sleep(500);
                Match lRow = Regex.Match(lPage.Send(Export + "ExportFilesForm_Async.aspx?page=1", null),
                    "RSR_ID=(\\d+)\">\\d+</a></td><td>[^<]*</td><td>01/02/2026 00:00:00 - 28/02/2026 23:59:59</td><td>2</td><td>Completed</td><td><a[^>]*href=\"../../POSFiscal/(\\d+).zip\"");
                // Only a run newer than lBefore counts, and only once its row shows Completed, the
                // requested period, company 2 and a zip link named by its id.
                if (lRow.Success && int.Parse(lRow.Groups[1].Value) > lBefore)
                    lRun = lRow.Groups[1].Value;
            }
            Assert.NotNull(lRun);
            Assert.Contains("ARQUIVOS COMPACTADOS CORRETAMENTE.", lPage.Open(Export + "ExportFilesDetForm.aspx?RSR_ID=" + lRun).Html);
        }

        [Fact]
        public void ExportAsksForThePeriod()
        {
            Browser lPage = new Browser(gSite, Export + "ExportFilesForm.aspx");

            // Both dates left empty; the page's alert joins its two required-field messages with a
            // literal backslash-n, hence the escaped backslash.
            lPage.Click("btnProcess", "txtStartDate=", "txtEndDate=");

            Assert.Contains("Required_txtStartDate\\nRequired_txtEndDate", lPage.Alerts);
        }

        [Fact]
        public void UploadPutsAPosFiscalFileInTheImportFolder()
        {
            // Deleting the file first means the Exists check proves this upload wrote it; the test
            // expects the stored name in upper case although the upload uses lower case.
            string lFile = Site("App_Data", "POSFiscal", "Upload", "SGVEOPER.TXT");
            File.Delete(lFile);
            Browser lForm = new Browser(gSite, Export + "LowManual.aspx");
            // The form has to post as multipart for the file field to carry content.
            Assert.Contains("enctype=\"multipart/form-data\"", lForm.Html);
            try
            {
                string lAnswer = lForm.Upload("btnProcess", "upl_Archive", "sgveoper.txt", new byte[] { 0x23, 0x43, 0x44, 0x42, 0x49, 0x44, 0x0D, 0x0A }).Html;

                Assert.Contains("alert(\"File uploaded.\");", lAnswer);
                Assert.True(File.Exists(lFile));
            }
            finally
            {
                // Removes the uploaded file whether or not the asserts passed.
                File.Delete(lFile);
            }
        }

        #endregion

        #region GarvaRo imports, exports and rejections

        [Fact]
        public void ImportListShowsTheFilesAndOpensTheirLines()
        {
            Browser lPage = new Browser(gSite, Zalri + "frmExternalFileImportMtList.aspx");
            Assert.Contains("Operação</span></td>", lPage.Html);
            Assert.Contains("OPE1001202601050200000120.TXT</td><td style=\"width:90px;white-space:nowrap;\">3</td>", lPage.Html);
            // Lot 999 matches no file, so the filtered list no longer shows it.
            Assert.DoesNotContain("OPE1001202601050200000120.TXT", lPage.Click("btnResearch", "txtLot=999").Html);

            // Raise posts the grid's event with argument Consultar$0, the command of its first
            // row, which redirects to that file's lines.
            lPage.Click("btnResearch", "txtLot=120").Raise("gvExternalFileImportMt", "Consultar$0");
            Assert.EndsWith("frmExternalFileImportDtList.aspx?RowId=120", lPage.Location);
            Assert.Contains("value=\"OPE1001202601050200000120.TXT\"", lPage.Html);
            Assert.Contains("<td>01;0104920003;X</td>", lPage.Html);
        }

        [Fact]
        public void ImportLineInErrorIsSentBackToProcessing()
        {
            SiteDatabase.Run("UPDATE EXTERNALFILEIMPORTDT SET EFID_STATUS = 'E', EFID_ERROR = 'CARTAO NAO ENCONTRADO' WHERE EFID_ID = 1202;");
            Browser lPage = new Browser(gSite, Zalri + "frmExternalFileImportDtList.aspx?RowId=120");
            // The checkbox's name carries generated prefixes, so it is found in the markup instead
            // of being written out.
            string lBox = Regex.Match(lPage.Html, "name=\"([^\"]*chkadd)\"").Groups[1].Value;

            lPage.Click("btnProcess", lBox + "=on");

            // Hidden inputs can sit between the cells, so they are stripped before matching; after
            // reprocessing the error cell is empty.
            Assert.Contains("<td>1202</td><td>01;0104920003;X</td><td>&nbsp;</td>", Regex.Replace(lPage.Html, "<input type=\"hidden\"[^>]*>", ""));
            Assert.Contains("Aguardando", lPage.Html);
        }

        [Fact]
        public void RejectedImportLineOpensItsRejections()
        {
            Browser lPage = new Browser(gSite, Zalri + "frmExternalFileImportDtList.aspx?RowId=120");

            lPage.Raise("gvExternalFileImportDt$ctl04$btnStatus", "");

            Assert.EndsWith("frmExternalRejectCardList.aspx?RowId=1203", lPage.Location);
            Assert.Contains("<td>01.04.00920002</td>", lPage.Html);
            Assert.DoesNotContain("ANA RECUSADA", lPage.Html);
        }

        [Fact]
        public void RejectionListFiltersByFileType()
        {
            Browser lPage = new Browser(gSite, Zalri + "frmExternalRejectCardList.aspx");
            Assert.Contains("ANA RECUSADA", lPage.Html);
            Assert.Contains("01.04.00920002", lPage.Html);

            // File type 3 keeps the card rejection and drops the one named ANA RECUSADA.
            lPage.Click("btnResearch", "ddlFileType=3");

            Assert.Contains("01.04.00920002", lPage.Html);
            Assert.DoesNotContain("ANA RECUSADA", lPage.Html);
        }

        [Fact]
        public void TreatingACardRejectionMarksTheCardTreated()
        {
            // Resets card record 1202 to E and clears the file date of rejection 1201, so the
            // rejection shows as Rejeitado and can be treated again.
            SiteDatabase.Run("UPDATE EXTERNALRECORDCARDDT SET ERCD_STATUS = 'E' WHERE ERCD_ID = 1202; UPDATE EXTERNALREJECTCARD SET ERJC_FILEDATE = NULL WHERE ERJC_ID = '1201';");
            Browser lPage = new Browser(gSite, Zalri + "frmExternalRejectCardList.aspx?RowId=1203");
            Assert.Contains("Rejeitado</span>", lPage.Html);

            lPage.Click("btnProcess", "ctl00$ContentPlaceHolder1$dgdExternalRejectCard$ctl01$chkAdd=on");

            Assert.Contains("<td>1202</td><td>R</td><td><span id=\"ctl00_ContentPlaceHolder1_dgdExternalRejectCard_ctl02_lblERJC_STATUS\">Tratado</span>", lPage.Html);
            // Treating the rejection also changes the card's own status, as the card list shows.
            Assert.Contains("ctl03_colERCD_STATUS\">Tratado</span>", lPage.Open(Zalri + "frmExternalRecordCardDtList.aspx?RowId=120").Html);
        }

        [Fact]
        public void UserRejectionOpensFromTheExportAndIsTreated()
        {
            // Resets user export 9122 to status A with no return date, so its rejection is open
            // again.
            SiteDatabase.Run("UPDATE USEREXPORT SET USRE_RECSTATUS = 'A', USRE_RETURNDATE = NULL WHERE USRE_ID = '9122';");
            Browser lPage = new Browser(gSite, Zalri + "frmUserExportList.aspx?RowId=9120");
            Assert.Contains("value=\"LEG1001202601050200009120.TXT\"", lPage.Html);

            lPage.Raise("gvUserExport$ctl03$btnStatus", "");
            // A user rejection is opened with its batch id prefixed by L.
            Assert.EndsWith("frmExternalRejectCardList.aspx?RowId=L9120", lPage.Location);
            lPage.Click("btnProcess", "ctl00$ContentPlaceHolder1$dgdExternalRejectCard$ctl01$chkAdd=on");

            Assert.Contains("<td>9122</td><td>920</td><td>9122</td><td>R</td>", lPage.Html);
            Assert.Contains("Tratado</span></td>", lPage.Open(Zalri + "frmUserExportList.aspx?RowId=9120").Html);
        }

        [Fact]
        public void CardBatchListShowsItsCountsAndOpensItsCards()
        {
            Browser lPage = new Browser(gSite, Zalri + "frmExternalRecordCardMtList.aspx");
            // Besides the file name, the row shows the batch's two counts, 2 and 1.
            Assert.Contains("<td>EXT1001202601050300000120.TXT</td><td>2</td><td>1</td>", lPage.Html);
            // A date with no batch empties the list.
            Assert.DoesNotContain("EXT1001", lPage.Click("btnResearch", "txtDateERCM=04/01/2026").Html);

            lPage.Click("btnResearch", "txtDateERCM=05/01/2026").Raise("gvExternalRecordCardMt", "Consultar$0");
            Assert.EndsWith("frmExternalRecordCardDtList.aspx?RowId=120", lPage.Location);
            Assert.Contains("<td>01.04.00920001</td><td>&nbsp;</td><td>&nbsp;</td><td><span id=\"ctl00_ContentPlaceHolder1_gvExternalRecordCardDt_ctl02_colERCD_BIRTHDATE\">12/03/1980</span>", lPage.Html);
            Assert.Contains("Pronto", lPage.Html);
        }

        [Fact]
        public void UserBatchListShowsItsCountsAndOpensItsUsers()
        {
            Browser lPage = new Browser(gSite, Zalri + "frmUserExportBatchList.aspx");
            Assert.Contains("<td>LEG1001202601050200009120.TXT</td><td>2</td><td>2</td><td>0</td><td>1</td>", lPage.Click("btnResearch", "txtLot=9120").Html);
            // The lot is cleared so that the date alone decides; this date matches no batch.
            Assert.DoesNotContain("LEG1001202601050200009120.TXT", lPage.Click("btnResearch", "txtLot=", "txtDateUSREB=04/01/2026").Html);

            // The lot is set again and the date cleared before the first row's command is raised.
            lPage.Click("btnResearch", "txtLot=9120", "txtDateUSREB=").Raise("gvUserExportBatch", "Consultar$0");
            Assert.EndsWith("frmUserExportList.aspx?RowId=9120", lPage.Location);
            Assert.Contains("<td>9121</td><td>1</td><td>MARIA DA SILVA</td>", lPage.Html);
            Assert.Contains("Aprovado", lPage.Html);
        }

        /// <summary>Runs pTest on the GarvaRo program's settings as config/GarvaRo.config has them (start.sh's
        /// copy), and puts the file back as it was; pTest gets the file's path.</summary>
        private static void OnGarvaRoTemplate(Action<string> pTest)
        {
            string lConfig = Site("App_Data", "GarvaRo", "GarvaRo.config");
            // The live file is read before it is overwritten, so the finally block can put back
            // its exact text.
            string lKept = File.ReadAllText(lConfig);
            // Site() plus ".." reaches the repository's config folder; true lets the copy
            // overwrite the live file.
            File.Copy(Path.Combine(Site(), "..", "config", "GarvaRo.config"), lConfig, true);
            try
            {
                pTest(lConfig);
            }
            finally
            {
                File.WriteAllText(lConfig, lKept);
            }
        }

        [Fact]
        public void GarvaRoSettingsAreSavedWithEverySection()
        {
            OnGarvaRoTemplate(lConfig =>
            {
                Browser lPage = new Browser(gSite, Zalri + "frmExecuteGarvaRo.aspx");
                Assert.Contains("value=\"1000\" name=\"ctl00$ContentPlaceHolder1$txtUserExportMaxQtyExport\"", lPage.Html);

                // Only the user export is ticked; the import operation stays unticked, so its
                // Enable is saved as False while its periodicity and time are still written.
                lPage.Click("btnSave", "cbUserExport=on", "txtUserExportMaxQtyExport=500", "ddlImportOperation=3", "txtImportOperationScheduleTime=03:30");

                string lSaved = File.ReadAllText(lConfig);
                // Singleline lets the dot span lines, so the match covers the whole UserExport
                // section.
                string lExport = Regex.Match(lSaved, "<UserExport>.*</UserExport>", RegexOptions.Singleline).Value;
                Assert.Contains("<add key=\"Enable\" value=\"True\" />", lExport);
                Assert.Contains("<add key=\"MaxQtyExport\" value=\"500\" />", lExport);
                Assert.Matches("<ImportOperation>\\s*<add key=\"Enable\" value=\"False\" />\\s*<add key=\"SchedulePeriodicity\" value=\"3\" />\\s*<add key=\"ScheduleTime\" value=\"03:30\" />", lSaved);
                // Eleven MaxQtyExport entries must remain, which shows that the save writes back
                // the sections it did not touch.
                Assert.Equal(11, Regex.Matches(lSaved, "<add key=\"MaxQtyExport\" value=\"\\d+\" />").Count);
            });
        }

        [Fact]
        public void GarvaRoExecuteStartsTheProgram()
        {
            OnGarvaRoTemplate(lConfig =>
            {
                Browser lPage = new Browser(gSite, Zalri + "frmExecuteGarvaRo.aspx");

                lPage.Click("btnExecute", "cbUserExport=on");

                // Starting the program redirects to the import file list without waiting for the
                // run to end.
                Assert.EndsWith("Seltefen/IntegrZalriTro/frmExternalFileImportMtList.aspx", lPage.Location);
                // the program writes its last run into the settings when it ends
                bool lRan = false;
                for (int i = 0; i < 120 && !lRan; i++)
                {
                    Thread.Sleep(500);
                    // The run counts as done once LastProcess starts with today's date in
                    // yyyy/MM/dd form.
                    lRan = Regex.IsMatch(File.ReadAllText(lConfig), "key=\"LastProcess\" value=\"" + DateTime.Now.ToString("yyyy/MM/dd"));
                }
                Assert.True(lRan);
            });
        }

        #endregion
    }
}
