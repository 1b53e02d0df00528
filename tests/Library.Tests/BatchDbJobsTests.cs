/*
 * Runs batch jobs that need only the database and mail, either in process through the job classes
 * or as a child process through RunFromRoot. Each test seeds rows under random ids from
 * NewProvider, runs one job, and then checks the rows it changed. Many also check the run's status
 * through RunStatus, which finds the run by a message it logged. Root locates the checkout by
 * walking up from the test binaries to the folder that holds build/Services/smtp, and the other
 * files' helpers resolve their paths from it as well.
 */
using System;
using System.Diagnostics;
using System.IO;
using CYREVIA.Mercury.Library.Class;
using Xunit;

namespace CYREVIA.Mercury.Library.Tests
{
    /// <summary>The batch jobs that need only the database and mail (db/253_batch_db.sql, build/Services).</summary>
    public partial class LibraryTests
    {
        /// <summary>
        /// Each pass strips the trailing slash before taking the parent, because GetDirectoryName
        /// of a path ending in '/' returns that same folder. For example, /src/tests/bin/Debug/
        /// becomes /src/tests/bin, then /src/tests, and so on up to the folder holding the marker
        /// file.
        /// </summary>
        private static string Root()
        {
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "build", "Services", "smtp")))
                root = Path.GetDirectoryName(root.TrimEnd('/'));
            return root;
        }

        /// <summary>Runs a command from the checkout root; fails the test with its output when it fails.</summary>
        private static void RunFromRoot(string pFile, string pArguments)
        {
            // Both streams are redirected so that a failing command's output can go into the
            // assertion message. UseShellExecute false is required both for the redirection and
            // for the environment variable.
            ProcessStartInfo info = new ProcessStartInfo(pFile, pArguments)
            {
                WorkingDirectory = Root(), UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true
            };
            // Mono's path mapping, as in RunJob, so the job's file names match the files on disk.
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (Process process = Process.Start(info))
            {
                // Both streams are read to their end before WaitForExit, so the exit code is read
                // after the command has closed its output.
                string output = process.StandardOutput.ReadToEnd() + process.StandardError.ReadToEnd();
                process.WaitForExit();
                // The failure message carries the command line and everything the command printed.
                Assert.True(process.ExitCode == 0, pFile + " " + pArguments + ": " + output);
            }
        }

        [Fact]
        public void UsagePlanClosureClosesTheUsesAndMakesBonusOrdersAndBills()
        {
            // plan numbers the plan rows; pre is a user with no billing link, and post is a user
            // billed through PROVIDERXUSAGEPLAN.
            decimal plan = NewProvider(), pre = NewProvider(), post = NewProvider();
            Run("INSERT INTO USAGEPLANXAPPLICATION (UPAPP_ID, ISS_ID, APP_ID, UP_ID, UPAPP_STATUS) VALUES (>>P0, 1, >>P0, >>P0, 'A')", plan);
            // The plan's application has a fare of 4.5 starting a year ago, so the fare covers the
            // uses below.
            Run("INSERT INTO USAGEPLANAPPFARE (UPFRE_ID, ISS_ID, APP_ID, UPFRE_STARTPERIOD, UPFRE_FAREVALUE, UPFRE_STATUS) VALUES (>>P0, 1, >>P0, >>P1, 4.5, 'A')", plan, DateTime.Today.AddYears(-1));
            // with its validity, as the bonus list (UsagePlanBonusList) shows every bonus's dates
            Run("INSERT INTO USAGEPLANBONUSMT (UPBMT_ID, UP_ID, UPBMT_VALIDITYSTART, UPBMT_VALIDITYEND, UPBMT_STATUS) VALUES (>>P0, >>P0, >>P1, >>P2, 'A')",
                plan, DateTime.Today.AddYears(-1), DateTime.Today.AddYears(1));
            // A bonus tier for 2 to 99 uses that returns 10 (percent). Three uses at 4.5 come to
            // 4.05 each after the bonus.
            Run(@"INSERT INTO USAGEPLANBONUSDT (UPBDT_ID, UPBMT_ID, UPBDT_DESC, UPBDT_MINVALUE, UPBDT_MAXVALUE, UPBDT_RETURNVALUE, UPBRT_ID, UPBRVT_ID, UPBDT_STATUS)
                  VALUES (>>P0, >>P0, '10% A PARTIR DE 2 USOS', 2, 99, 10, 1, 2, 'A')", plan);
            // Only post is linked to the plan, with pay day 10. So post is billed, while pre gets
            // a bonus recharge instead.
            Run("INSERT INTO PROVIDERXUSAGEPLAN (PRVUP_ID, PRV_ID, UPAPP_ID, PRVUP_PAYLIMITDAY, PRVUP_STATUS) VALUES (>>P0, >>P0, >>P1, 10, 'A')", post, plan);
            foreach (decimal user in new[] { pre, post })
            {
                Run("INSERT INTO USERS (USR_ID, USR_NAME) VALUES (>>P0, 'USUARIO TESTE')", user);
                // RI_ID and PRV_ID both take the user's id, which is why the bonus recharge order
                // is looked up under PRV_ID = pre.
                Run("INSERT INTO RECHARGEINFO (RI_ID, PRV_ID, USR_ID, RI_STATUS) VALUES (>>P0, >>P0, >>P0, 'A')", user);
                // The next closure fell an hour ago, so the closure is already due.
                Run(@"INSERT INTO RECHARGEINFOXUSAGEPLANAPP (RIUPAPP_ID, RI_ID, UPAPP_ID, UPBMT_ID, RIUPAPP_NEXTCLOSUREPROCESS, RIUPAPP_STATUS)
                      VALUES (>>P0, >>P0, >>P1, >>P1, >>P2, 'A')", user, plan, DateTime.Now.AddHours(-1));
                Run("INSERT INTO CARDSXUSERS (ISS_ID, CD_ID, CRD_SNR, CI_ID, USR_ID, CRDUSR_STATUS) VALUES (1, 4, >>P0, 1, >>P0, 'A')", user);
                // Three uses, one, two and three days back, on card serial = user id. CU_FAREVALUE
                // holds '9', yet the closure lines are asserted at the plan's 4.5.
                for (int day = 1; day <= 3; day++)
                    Run(@"INSERT INTO CARDUSAGE (ISS_ID, CD_ID, CRD_SNR, APP_ISS_ID, APP_ID, CU_DATETIME, LD_ID, CU_FAREVALUE)
                          VALUES (1, 4, >>P0, 1, >>P1, >>P2, 100, '9')", user, plan, DateTime.Now.AddDays(-day));
            }

            // Runs in process as user TESTE.
            new ProcessUsagePlanClosure("TESTE").StartService();

            // Three closure lines for pre, each at 4.5, or 4.05 with the 10% bonus.
            Assert.Equal(3m, Convert.ToDecimal(Scalar("SELECT COUNT(1) FROM USAGEPLANCLOSUREDT WHERE USR_ID = >>P0 AND UPCDT_FAREVALUE = 4.5 AND UPCDT_FAREVALUEWITHBONUS = 4.05", pre)));
            // pre's bonus recharge is 3 × (4.5 − 4.05) = 1.35, in an order in status P.
            Assert.Equal(1.35m, Convert.ToDecimal(Scalar(@"SELECT ROD.ROD_AMOUNT FROM RECHARGEORDERDT ROD JOIN RECHARGEORDERMT ROM ON ROM.PRV_ID = ROD.PRV_ID
                AND ROM.ROM_TRANID = ROD.ROM_TRANID AND ROM.ROM_SEQNBR = ROD.ROM_SEQNBR AND ROM.ROM_STATUS = 'P' WHERE ROD.PRV_ID = >>P0 AND ROD.CRD_SNR = >>P0", pre)));
            // post's bill is 3 × 4.05 = 12.15. It appears both in the bill summary and in its
            // scheduled payment.
            Assert.Equal(12.15m, Convert.ToDecimal(Scalar(@"SELECT SP.SP_VALUE FROM USAGEPLANBILLCLOSURE UPBC JOIN SCHEDULEDPAYMENTS SP ON SP.UPBC_ID = UPBC.UPBC_ID
                WHERE UPBC.USR_ID = >>P0 AND UPBC.PRVUP_ID = >>P0 AND UPBC.UPBC_SUMMARYVALUE = 12.15 AND SP.PRV_ID = >>P0", post)));
            // The run is found by its closing message.
            Assert.Equal("C", RunStatus("Fim de processamento de fechamento de uso."));
        }

        [Fact]
        public void ProcessSendBilletsClosesTheProvidersPeriodAndQueuesItsSlipMail()
        {
            decimal provider = NewProvider();
            Run("INSERT INTO PROVIDERS (PRV_ID, PRV_SHORTDESC, PRV_STATUS, PRV_REGDATE) VALUES (>>P0, 'REVENDA', 'A', SYSDATE)", provider);
            // Email type 2 gives the address that the slip mail is queued to.
            Run("INSERT INTO PROVIDEREMAILS (PRV_ID, EMT_ID, PRVEM_SEQNBR, PRVEM_ACCOUNT, PRVEM_STATUS) VALUES (>>P0, 2, 1, 'revenda@127.0.0.1', 'A')", provider);
            // Type 1 with PPR_QUANTITY set to today's DayOfWeek number (Sunday is 0), so the
            // closing falls on today.
            Run("INSERT INTO PROVIDERPOSREGULARITY (PRV_ID, PPR_ID, PPR_TYPE, PPR_INIDATE, PPR_QUANTITY, PPR_STATUS) VALUES (>>P0, 1, 1, >>P1, >>P2, 'A')",
                provider, DateTime.Today.AddDays(-30), (int)DateTime.Now.DayOfWeek);
            Run("INSERT INTO PROVIDERSXPROVIDERSSTORE (PRV_ID, PRVS_ID, PRVPRVS_STATUS) VALUES (>>P0, >>P0, 'A')", provider);
            // The point of sale's terms: administration tax 1 and commission 2.5 (percent), valid
            // from 30 days back to 30 days ahead.
            Run(@"INSERT INTO PROVIDERSSTOREXPOS (PRVS_ID, PD_CODE, PRVSPD_SEQNBR, PRVSPD_ADMINTAX, PRVSPD_COMISSION, PRVSPD_STATUS, PRVSPD_INITVIG, PRVSPD_ENDVIG)
                  VALUES (>>P0, >>P0, 1, 1, 2.5, 'A', >>P1, >>P2)", provider, DateTime.Today.AddDays(-30), DateTime.Today.AddDays(30));
            // A completed sale yesterday, with one item of 200 below, inside the period being
            // closed.
            Run("INSERT INTO POS_TRANMT (PTM_TRANNBR, PD_CODE, PTM_DATE, PTM_STATUS) VALUES (1, >>P0, >>P1, 'C')", provider, DateTime.Now.AddDays(-1));
            Run("INSERT INTO POS_TRANDT (PTM_TRANNBR, PD_CODE, PTD_SEQNBR, PTD_AMOUNT) VALUES (1, >>P0, 1, 200)", provider);

            // ProcessBillets closes the period and makes the slip; SendBillets then queues its
            // mail. This order of calls is needed, since the mail needs the slip.
            ProcessSendBillets.ProcessBillets();
            ProcessSendBillets.SendBillets();

            // The closing header row names the slip it made.
            object slip = Scalar("SELECT SP_ID FROM PROVIDERCLOSEDTRANSMT WHERE PRV_ID = >>P0", provider);
            // The commission is 2.5% of 200, which is 5.
            Assert.Equal(5m, Convert.ToDecimal(Scalar("SELECT PCTD_COMISSION FROM PROVIDERCLOSEDTRANSDT WHERE PD_CODE = >>P0 AND PTM_TRANNBR = 1", provider)));
            // The slip, of type 3 and status S, is for that same 196.
            Assert.Equal(196m, Convert.ToDecimal(Scalar("SELECT SP_VALUE FROM SCHEDULEDPAYMENTS WHERE SP_ID = >>P0 AND SP_TYPE = 3 AND SP_STATUS = 'S'", slip)));
            // the provider's account is debited the slip's total, sales + fee - commission (200 + 1 - 5)
            Assert.Equal(196m, Convert.ToDecimal(Scalar("SELECT RPAD_AMOUNT FROM RECHARGEPROVIDERACCOUNTDT WHERE PRV_ID = >>P0 AND RPAD_DC = 'D'", provider)));
            // The mail body ends with the slip's and the provider's ids, since no % follows them
            // in the pattern.
            Assert.Equal("REVENDA@127.0.0.1", Scalar("SELECT UPPER(SMA_TO) FROM SENDMAILS WHERE SMA_BODY LIKE >>P0", "%SP_ID=" + slip + "&PRV_ID=" + provider));
        }

        [Fact]
        public void ProcessSendBilletsClosesAProviderOnTheDayOfAnIntervalRuleStartedWeeksAgo()
        {
            decimal provider = NewProvider();
            Run("INSERT INTO PROVIDERS (PRV_ID, PRV_SHORTDESC, PRV_STATUS, PRV_REGDATE) VALUES (>>P0, 'REVENDA', 'A', SYSDATE)", provider);
            // every 7 days from four weeks ago, so today is a closing day
            Run("INSERT INTO PROVIDERPOSREGULARITY (PRV_ID, PPR_ID, PPR_TYPE, PPR_INIDATE, PPR_QUANTITY, PPR_STATUS) VALUES (>>P0, 1, 3, >>P1, 7, 'A')",
                provider, DateTime.Today.AddDays(-28));
            Run("INSERT INTO PROVIDERSXPROVIDERSSTORE (PRV_ID, PRVS_ID, PRVPRVS_STATUS) VALUES (>>P0, >>P0, 'A')", provider);
            Run(@"INSERT INTO PROVIDERSSTOREXPOS (PRVS_ID, PD_CODE, PRVSPD_SEQNBR, PRVSPD_ADMINTAX, PRVSPD_COMISSION, PRVSPD_STATUS, PRVSPD_INITVIG, PRVSPD_ENDVIG)
                  VALUES (>>P0, >>P0, 1, 1, 2.5, 'A', >>P1, >>P2)", provider, DateTime.Today.AddDays(-30), DateTime.Today.AddDays(30));
            Run("INSERT INTO POS_TRANMT (PTM_TRANNBR, PD_CODE, PTM_DATE, PTM_STATUS) VALUES (1, >>P0, >>P1, 'C')", provider, DateTime.Now.AddDays(-1));
            Run("INSERT INTO POS_TRANDT (PTM_TRANNBR, PD_CODE, PTD_SEQNBR, PTD_AMOUNT) VALUES (1, >>P0, 1, 200)", provider);

            ProcessSendBillets.ProcessBillets();

            // The closing copied the sale's 200 into its line.
            Assert.Equal(200m, Convert.ToDecimal(Scalar("SELECT PCTD_AMOUNT FROM PROVIDERCLOSEDTRANSDT WHERE PD_CODE = >>P0 AND PTM_TRANNBR = 1", provider)));
        }

        [Fact]
        public void ClosedLineUpdateLeavesTheSameLineOfAnotherClosing()
        {
            // line "line" of two closings, as the numbers restart at 1 for each closing
            decimal closing = NewProvider(), line = NewProvider();
            // Two rows in one insert, for closings closing and closing + 1, with the same line
            // number.
            Run("INSERT INTO PROVIDERCLOSEDTRANSDT (PCTM_ID, PCTD_SEQNBR, PTM_TRANNBR, PD_CODE, PCTD_STATUS) VALUES (>>P0, >>P1, 1, 1, 'A'), (>>P0 + 1, >>P1, 1, 1, 'A')", closing, line);

            // Sets line 'line' of closing 'closing' to status I.
            new ProviderClosedTransdt(line, 1, 1, DateTime.Now, "TESTE", "I", closing).Update();

            Assert.Equal("I", Scalar("SELECT PCTD_STATUS FROM PROVIDERCLOSEDTRANSDT WHERE PCTM_ID = >>P0 AND PCTD_SEQNBR = >>P1", closing, line));
            // The other closing's row keeps A, so the update's key includes the closing.
            Assert.Equal("A", Scalar("SELECT PCTD_STATUS FROM PROVIDERCLOSEDTRANSDT WHERE PCTM_ID = >>P0 + 1 AND PCTD_SEQNBR = >>P1", closing, line));
        }

        [Fact]
        public void EodDbSyncFromTheStartSynchronisesTheWaitingSchedules()
        {
            decimal schedule = NewProvider();
            // W before the run, Y after it.
            Run("INSERT INTO SCHEDULER (SCH_ID, SCH_DESC, SCH_STATUS, SCH_SYNCSTATUS) VALUES (>>P0, 'TESTE', 'A', 'W')", schedule);

            // Runs through the built start with the job name as its argument.
            RunFromRoot("mono", "build/Services/bin/Debug/Services.exe ProcessEodDbSync");

            Assert.Equal("Y", Scalar("SELECT SCH_SYNCSTATUS FROM SCHEDULER WHERE SCH_ID = >>P0", schedule));
            // The log message names the schedule, which singles out this run.
            Assert.Equal("C", RunStatus("Agendamento " + schedule + " (TESTE) sincronizado."));
        }

        [Fact]
        public void EodDbSyncRecordsTheErrorOfAFailedProcedureCall()
        {
            // a run already holds the number the procedure takes next, so its call fails on the key
            decimal run = CYREVIA.Mercury.Library.DataBase.SequenceControl.NextValue("RSR_ID", "RUNNINGSERVICES", "RSR_ID") + 1;
            // Seeded as a finished run of type 3.
            Run("INSERT INTO RUNNINGSERVICES (RSR_ID, RSRT_ID, RSR_STATUS) VALUES (>>P0, 3, 'C')", run);

            // Returns before the procedure call ends, hence the wait below.
            ProcessEodDbSync.StartProcessByProc();

            // the call runs on a thread of its own: its error is waited for up to 10 s
            object count = 0m;
            // Up to 50 tries, 200 ms apart, ending as soon as the error row appears.
            for (int i = 0; i < 50 && Convert.ToDecimal(count) == 0; i++)
            {
                System.Threading.Thread.Sleep(200);
                // Matched case-insensitively on DUPLICATE and the quoted run id, since the
                // database's duplicate-key message quotes the value that clashed.
                count = Scalar("SELECT COUNT(1) FROM WEBEXCEPTIONS WHERE UPPER(WE_DESC) LIKE >>P0", "%DUPLICATE%'" + run + "'%");
            }
            // Exactly one error row is recorded for this run id.
            Assert.Equal(1m, Convert.ToDecimal(count));
        }

        [Fact]
        public void ProcessQRCodesFlagsTheUsesNetSalesHolds()
        {
            decimal use = NewProvider();
            // used is cut to whole seconds and set an hour back, so the value stored in both
            // tables compares equal even where a column keeps no fractions of a second.
            DateTime now = DateTime.Now, used = new DateTime(now.Year, now.Month, now.Day, now.Hour, now.Minute, now.Second).AddHours(-1);
            Run("INSERT INTO USAGEDATAFILE (UDF_ID, VEH_ID) VALUES (>>P0, 501)", use);
            Run("INSERT INTO USAGEDATASERVICE (UDS_ID, UDF_ID) VALUES (>>P0, >>P0)", use);
            Run("INSERT INTO USAGEDATATRIPMT (UDTM_ID, UDS_ID, LD_ID) VALUES (>>P0, >>P0, 100)", use);
            // Two media uses at the same moment on the same trip. Only the first, QRM_ID use, has
            // a net-sales record below.
            Run("INSERT INTO USAGEDATAQRCODEMEDIA (UDQRM_ID, QRM_ID, UDTM_ID, UDQRM_DATETIME) VALUES (>>P0, >>P0, >>P0, >>P1), (>>P0 + 1, >>P0 + 1, >>P0, >>P1)", use, used);
            Run("INSERT INTO NETSALES.QRCODEMEDIAUSAGE (QRMU_ID, QRM_ID, QRMU_VEHID, QRMU_LDID, QRMU_DATEUSE) VALUES (>>P0, >>P0, 501, 100, >>P1)", use, used);

            Assert.True(new ProcessQRCodes().StartService());

            // 1 for the use that net sales holds, and 0 for the other use on the same trip.
            Assert.Equal(1m, Convert.ToDecimal(Scalar("SELECT UDQRM_NETSALESCONFIRMATION FROM USAGEDATAQRCODEMEDIA WHERE UDQRM_ID = >>P0", use)));
            Assert.Equal(0m, Convert.ToDecimal(Scalar("SELECT UDQRM_NETSALESCONFIRMATION FROM USAGEDATAQRCODEMEDIA WHERE UDQRM_ID = >>P0 + 1", use)));
        }

        [Fact]
        public void SendMailsFromTheStartSendsThePendingMailsThroughSmtp()
        {
            decimal mail = NewProvider();
            // The subject carries the id, so the delivered mail can be told apart from others.
            string subject = "Teste " + mail;
            Run(@"INSERT INTO SENDMAILS (SMA_ID, SMA_FROM, SMA_TO, SMA_SUBJECT, SMA_BODY, SMA_STATUS, SMA_NBROFRETRIES)
                  VALUES (>>P0, 'mercury@127.0.0.1', 'cliente@127.0.0.1', >>P1, 'Corpo', 'N', 0)", mail, subject);

            // Runs the smtp script under build/Services before the job. The delivered mail is then
            // looked for under run/mail/new.
            RunFromRoot("bash", "build/Services/smtp");
            RunFromRoot("mono", "build/Services/bin/Debug/Services.exe SendMails");

            // S after sending, with one attempt counted.
            Assert.Equal("S", Scalar("SELECT SMA_STATUS FROM SENDMAILS WHERE SMA_ID = >>P0", mail));
            Assert.Equal(1m, Convert.ToDecimal(Scalar("SELECT SMA_NBROFRETRIES FROM SENDMAILS WHERE SMA_ID = >>P0", mail)));
            // Some delivered file holds this subject line.
            Assert.Contains(Directory.GetFiles(Path.Combine(Root(), "run", "mail", "new")), f => File.ReadAllText(f).Contains("Subject: " + subject));
        }

        [Fact]
        public void PayOrderNoCardGivesThePaidOrderItemsTheUsersCard()
        {
            decimal provider = NewProvider(), user = NewProvider();
            Run("INSERT INTO USERS (USR_ID, USR_NAME) VALUES (>>P0, 'USUARIO TESTE')", user);
            Run("INSERT INTO RECHARGEINFO (RI_ID, PRV_ID, USR_ID, RI_STATUS) VALUES (>>P0, >>P1, >>P0, 'A')", user, provider);
            // Card 1.4.user is linked to the user in status T.
            Run("INSERT INTO CARDSXUSERS (ISS_ID, CD_ID, CRD_SNR, CI_ID, USR_ID, CRDUSR_STATUS) VALUES (1, 4, >>P0, 1, >>P0, 'T')", user);
            Run("INSERT INTO RECHARGEORDERMT (PRV_ID, ROM_TRANID, ROM_SEQNBR, ROM_STATUS) VALUES (>>P0, 1, 1, 'P')", provider);
            // An item of 10 tied to the user's recharge info but to no card.
            Run("INSERT INTO RECHARGEORDERDT (PRV_ID, ROM_TRANID, ROM_SEQNBR, ROD_SEQNBR, RI_ID, ROD_AMOUNT) VALUES (>>P0, 1, 1, 1, >>P1, 10)", provider, user);

            PayOrderNoCard.ProcessPayOrderNoCard();

            // The item now carries the user's card serial, with issuer 1 and card type 4.
            Assert.Equal(user, Convert.ToDecimal(Scalar("SELECT CRD_SNR FROM RECHARGEORDERDT WHERE PRV_ID = >>P0 AND CD_ID = 4 AND ISS_ID = 1", provider)));
        }
    }
}
