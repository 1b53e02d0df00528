/*
 * Runs the bank-file jobs end to end against rows it seeds. AddSlip seeds a provider, its recharge
 * order and a scheduled payment (the slip) of payee 600/1. RunJob runs the built job in a separate
 * mono process and returns the status that run logged, after which the assertions read rows and
 * files back. ReturnFile and Line build a fixed-width return file, and RegisterReturnFile loads
 * one straight into the return-file tables so the processing job needs no transfer.
 * RemittanceFileOf follows the slip's file detail row to its master row to read the remittance
 * file that was written.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using CYREVIA.Mercury.Library.Class;
using Xunit;

namespace CYREVIA.Mercury.Library.Tests
{
    /// <summary>
    /// The bank-file jobs through their start (build/Services), for payee 1 of bank 600
    /// (db/253_bankfiles.sql), with the SFTP server of build/sftp/start.
    /// </summary>
    public partial class LibraryTests
    {
        /// <summary>Runs pJob through Services.exe from the checkout root; the status its run logged (pRunType).</summary>
        private static object RunJob(string pJob, int pRunType)
        {
            // mono runs the built Services.exe with the job name as its only argument. The working
            // directory is the checkout root, so paths the job gives relative to its own folder
            // resolve there. UseShellExecute must be false, or Process.Start refuses the
            // environment variable set below.
            ProcessStartInfo info = new ProcessStartInfo("mono", "build/Services/bin/Debug/Services.exe " + pJob)
            {
                WorkingDirectory = Root(),
                UseShellExecute = false
            };
            // Mono's path mapping, so the job's file names match the files on disk whatever the
            // case or separator the job uses.
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (Process job = Process.Start(info))
            {
                // A job still running after 120000 ms (two minutes) fails the test instead of
                // hanging it. A nonzero exit code fails it before any row is read.
                Assert.True(job.WaitForExit(120000), pJob + " did not end");
                Assert.Equal(0, job.ExitCode);
            }
            // The newest run of type pRunType is taken as the row with the highest RSR_ID, so the
            // job must have logged its run for its own status to come back. Query binds pRunType
            // to >>P0.
            return Scalar("SELECT RSR_STATUS FROM RUNNINGSERVICES WHERE RSR_ID = (SELECT MAX(RSR_ID) FROM RUNNINGSERVICES WHERE RSRT_ID = >>P0)", pRunType);
        }

        /// <summary>
        /// Slip pOrder (our number pOrder, 25 + fee 2.50, due in 45 days: out of the payment order list's default
        /// range) of payee 600/1 for recharge order pOrder (status N, one item of 25) of provider pProvider, who has an
        /// address and a CNPJ; pFileFlag 0 is pending for the remittance file.
        /// </summary>
        private static void AddSlip(decimal pProvider, decimal pOrder, int pFileFlag)
        {
            // The remittance line puts this short description right after the document number, and
            // the delivery tests look for the two together.
            Run("INSERT INTO PROVIDERS (PRV_ID, PRV_SHORTDESC, PRV_STATUS, PRV_REGDATE) VALUES (>>P0, 'PADARIA DO PORTO', 'A', SYSDATE)", pProvider);
            Run(@"INSERT INTO PROVIDERADDRESSES (PRV_ID, AT_ID, PRVADD_SEQNBR, ST_CODE, PRVADD_ADDRESS, PRVADD_ADDNBR, PRVADD_DISTRICT, PRVADD_CITY, PRVADD_ZIP, PRVADD_STATUS)
                  VALUES (>>P0, 1, 1, 'SP', 'RUA DO PORTO', '10', 'CENTRO', 'SANTOS', '11010000', 'A')", pProvider);
            // Document type 8 holds the number that the remittance and invoice assertions search
            // for.
            Run("INSERT INTO PROVIDERDOCUMENTS (PRV_ID, DT_ID, PRVDOC_SEQNBR, PRVDOC_NUMBER, PRVDOC_STATUS) VALUES (>>P0, 8, 1, '44555666000177', 'A')", pProvider);
            // The order header starts in status N, and its receipt number is the order number
            // itself. The invoice test finds the invoice by that receipt number
            // (INV_ROMRECEIPTNBR).
            Run(@"INSERT INTO RECHARGEORDERMT (PRV_ID, ROM_TRANID, ROM_SEQNBR, ROM_DATE, ROM_MEMODATE, ROM_REMOTEORDERDATE, ROM_RECEIPTNBR, ROM_ADMINTAX, ROM_RECSTAT, ROM_STATUS, ROM_TYPE)
                  VALUES (>>P0, >>P1, 1, SYSDATE, SYSDATE, SYSDATE, >>P1, 0, 'A', 'N', 'VTW')", pProvider, pOrder);
            // The order has one item of 25 on card serial pOrder. The invoice text later carries
            // this 25 as ValorServicos, not the amount paid.
            Run(@"INSERT INTO RECHARGEORDERDT (PRV_ID, ROM_TRANID, ROM_SEQNBR, ROD_SEQNBR, ISS_ID, CD_ID, CRD_SNR, APP_ISS_ID, APP_ID, ROD_AMOUNT, ROD_CREDITS, ROD_STATUS)
                  VALUES (>>P0, >>P1, 1, 1, 1, 4, >>P1, 1, 1, 25, 25, '0')", pProvider, pOrder);
            // SP_ID and our number SP_NN are both pOrder, so a return line carrying pOrder finds
            // this slip. Its value of 25 plus the 2.5 fee makes 27.50, and a payment of that
            // amount is the full payment the paid tests send. SP_ROMTRANID ties the slip to the
            // order its payment releases. Flag 0 leaves the slip for the delivery job; the
            // return-file tests pass 1.
            Run(@"INSERT INTO SCHEDULEDPAYMENTS (SP_ID, BK_ID, CED_ID, PRV_ID, SP_NN, SP_VALUE, SP_VALORBOLETO, SP_DTVCTO, SP_DTPROCESS, SP_STATUS, SP_REGDATE,
                  SP_ROMTRANID, SP_TYPE, SP_FILEGENERATED) VALUES (>>P0, 600, 1, >>P1, >>P0, 25, 2.5, ADDDATE(TRUNC(SYSDATE), 45), SYSDATE, 'A', SYSDATE, >>P0, 0, >>P2)", pOrder, pProvider, pFileFlag);
        }

        /// <summary>A CNAB 400 return file of bank 600 (config/BankTemplate/600.xml) with one line for our number pOrder.</summary>
        private static string ReturnFile(decimal pOrder, string pOccurrence, string pPaid)
        {
            // A two-digit day, month and year, the form the detail line's date fields take. Both
            // dates in the detail line are today.
            string today = DateTime.Today.ToString("ddMMyy");
            // A header, one detail line and a trailer, each closed by CR LF and numbered 000001 to
            // 000003 in the last six columns (394 to 399). The detail line holds the 11-digit our
            // number plus a trailing 0 at 70, the occurrence at 108, the payment date at 110, and
            // the amount paid at 253, zero-padded to 13 digits with two implied decimals. For
            // example, pOrder 123 and pPaid 2750 give 000000001230 and 0000000002750, and the
            // latter is read as 27.50.
            return Line("02RETORNO01COBRANCA", 76, "600", 394, "000001") + "\r\n"
                + Line("1", 70, pOrder.ToString("00000000000") + "0", 108, pOccurrence, 110, today, 253, pPaid.PadLeft(13, '0'), 295, today, 318, "0000000001", 394, "000002") + "\r\n"
                + Line("9", 394, "000003") + "\r\n";
        }

        /// <summary>Registers (RETURNFILESMT/DT) the return file R&lt;pOrder&gt;.RET of ReturnFile, as the receiving job does.</summary>
        private static void RegisterReturnFile(decimal pOrder, string pOccurrence, string pPaid)
        {
            // The file is written under the temporary folder as R<number>.ret. Its rows are later
            // looked up by the upper-case name R<number>.RET.
            string file = Path.Combine(Path.GetTempPath(), "R" + pOrder + ".ret");
            File.WriteAllText(file, ReturnFile(pOrder, pOccurrence, pPaid));
            new ReturnFileBank(file, ReturnFileBank.FileLayout.CNAB400).Add("TESTE", Path.Combine(Root(), "config", "BankTemplate") + "/");
            // Only the rows that Add wrote are used from here on, so the file is deleted right
            // away.
            File.Delete(file);
        }

        /// <summary>A 400-character line starting pStart, with the texts of pAt (position, text pairs) put in.</summary>
        private static string Line(string pStart, params object[] pAt)
        {
            // pStart is padded with spaces to 400 characters; a longer start is kept whole. Each
            // (position, text) pair then overwrites the line from its zero-based position, and a
            // later text wins where two overlap. Positions must be boxed ints and texts strings,
            // or the casts throw, and a text that runs past the line's end makes CopyTo throw. For
            // example, Line("9", 394, "000003") gives 9, then 393 spaces, then 000003.
            char[] line = pStart.PadRight(400).ToCharArray();
            for (int i = 0; i < pAt.Length; i += 2)
                ((string)pAt[i + 1]).CopyTo(0, line, (int)pAt[i], ((string)pAt[i + 1]).Length);
            return new string(line);
        }

        /// <summary>The remittance file that holds slip pSlip, read from the folder its file row names.</summary>
        private static string RemittanceFileOf(decimal pSlip, out string pName, out object pStatus)
        {
            // Each of the three queries picks the file master row with the highest SPFM_ID among
            // the slip's detail rows, which is the latest file that holds the slip. MAX over the
            // outer select still returns one row when nothing matches, with a null value. A slip
            // that was never put in a file therefore gives a null folder, and Path.Combine then
            // throws.
            string folder = (string)Scalar("SELECT MAX(SPFM_FOLDERNAME) FROM SCHEDULEDPAYMENTSFILEMT WHERE SPFM_ID = (SELECT MAX(SPFM_ID) FROM SCHEDULEDPAYMENTSFILEDT WHERE SP_ID = >>P0)", pSlip);
            pName = (string)Scalar("SELECT MAX(SPFM_FILENAME) FROM SCHEDULEDPAYMENTSFILEMT WHERE SPFM_ID = (SELECT MAX(SPFM_ID) FROM SCHEDULEDPAYMENTSFILEDT WHERE SP_ID = >>P0)", pSlip);
            pStatus = Scalar("SELECT MAX(SPFM_STATUS) FROM SCHEDULEDPAYMENTSFILEMT WHERE SPFM_ID = (SELECT MAX(SPFM_ID) FROM SCHEDULEDPAYMENTSFILEDT WHERE SP_ID = >>P0)", pSlip);
            // The folder is taken relative to the checkout root, the directory RunJob starts the
            // job in.
            return File.ReadAllText(Path.Combine(Root(), folder, pName));
        }

        [Fact]
        public void DeliveryFileBankWritesTheRemittanceFileThroughCobreBemX()
        {
            decimal provider = NewProvider(), slip = NewProvider();
            // Flag 0 makes the slip pending, so the delivery job takes it into its file.
            AddSlip(provider, slip, 0);
            // Component '0' is the path that needs the licence file made below; the next test
            // selects component '1'.
            Run("UPDATE CEDENTE SET CED_BILLETCOMPONENT = '0' WHERE BK_ID = 600 AND CED_ID = 1");
            // The licence file the payee names (CED_ARQUIVOLICENCA) in CobreBemXConfigPath; the stand-in reads that it is there.
            Directory.CreateDirectory(Path.Combine(Root(), "run", "services", "CobreBemX"));
            File.WriteAllText(Path.Combine(Root(), "run", "services", "CobreBemX", "cobrebemx.lic"), "licença do stand-in de testes");

            // Run type 11 belongs to the delivery job, so RunJob reads this run's status. C is the
            // status that finished runs end in throughout these tests; a run stopped by the
            // operator ends in P instead.
            Assert.Equal("C", RunJob("ProcessDeliveryFileBank", 11));

            string name;
            object status;
            string file = RemittanceFileOf(slip, out name, out status);
            // The remittance header begins 01REMESSA01COBRANCA, where the return file's header
            // begins 02RETORNO01COBRANCA.
            Assert.StartsWith("01REMESSA01COBRANCA", file);
            Assert.Contains("44555666000177PADARIA DO PORTO", file);
            // The file row is left in P, the same status as in the host-key test where nothing
            // reached the server. The next test's uploaded file ends in S.
            Assert.Equal("P", status);
        }

        [Fact]
        public void DeliveryFileBankWritesTheRemittanceFileThroughBoletoNetAndSendsItToTheBank()
        {
            decimal provider = NewProvider(), slip = NewProvider();
            AddSlip(provider, slip, 0);
            // Component '1' is the path that also uploads the file to the SFTP server.
            Run("UPDATE CEDENTE SET CED_BILLETCOMPONENT = '1' WHERE BK_ID = 600 AND CED_ID = 1");

            Assert.Equal("C", RunJob("ProcessDeliveryFileBank", 11));

            string name;
            object status;
            string file = RemittanceFileOf(slip, out name, out status);
            Assert.Contains("44555666000177PADARIA DO PORTO", file);
            // run/sftp/root is the folder the local SFTP server serves, and the upload lands in
            // its retorno folder. The uploaded copy must match the written file character for
            // character, under the same name.
            Assert.Equal(file, File.ReadAllText(Path.Combine(Root(), "run", "sftp", "root", "retorno", name)));
            // S once the upload went through, against P in the tests where it did not.
            Assert.Equal("S", status);
        }

        [Fact]
        public void ReceiveFileBankTakesTheReturnFileFromTheSftpFolderPaysTheSlipAndReleasesItsOrder()
        {
            decimal provider = NewProvider(), slip = NewProvider();
            // Flag 1 instead of the pending 0, as in every return-file test here, so the delivery
            // job does not count on this slip.
            AddSlip(provider, slip, 1);
            string sent = Path.Combine(Root(), "run", "sftp", "root", "retorno", "R" + slip + ".ret");
            // The return file is placed where the receive job fetches it from. It carries
            // occurrence 06 and 27.50 paid, which is the slip's 25 plus its 2.50 fee.
            File.WriteAllText(sent, ReturnFile(slip, "06", "2750"));

            // Run type 12 belongs to the receive job. This single run fetches the file, registers
            // it and pays the slip, as the checks below show.
            Assert.Equal("C", RunJob("ProcessReceiveFileBank", 12));

            // The job must have taken the file off the server after fetching it.
            Assert.False(File.Exists(sent));
            // The file is registered under the upper-case name R<slip>.RET, in status A.
            Assert.Equal("A", Scalar("SELECT RFM_STATUSFILE FROM RETURNFILESMT WHERE RFM_FILENAME = >>P0", "R" + slip + ".RET"));
            // The slip is paid 27.50 with today's payment date, the date the return line carried.
            Assert.Equal(27.5m, Convert.ToDecimal(Scalar("SELECT SP_PAIDVALUE FROM SCHEDULEDPAYMENTS WHERE SP_ID = >>P0 AND SP_DTPAYMENT = TRUNC(SYSDATE)", slip)));
            // The order moves from N to Q, the released status that the release tests also end in.
            Assert.Equal("Q", Scalar("SELECT ROM_STATUS FROM RECHARGEORDERMT WHERE PRV_ID = >>P0 AND ROM_TRANID = >>P1", provider, slip));
        }

        [Fact]
        public void BankFileJobsSendAndTakeNothingWhenTheSftpServerHasAnotherHostKey()
        {
            decimal provider = NewProvider(), slip = NewProvider();
            AddSlip(provider, slip, 0);
            // Component '1' is the one that uploads, so a missing upload can only come from the
            // host key.
            Run("UPDATE CEDENTE SET CED_BILLETCOMPONENT = '1' WHERE BK_ID = 600 AND CED_ID = 1");
            string sent = Path.Combine(Root(), "run", "sftp", "root", "retorno", "R" + slip + ".ret");
            // This return file would be fetched under the real key, as the previous test shows.
            File.WriteAllText(sent, ReturnFile(slip, "06", "2750"));
            // the start's settings trusting another server's host key, put back afterwards
            string config = Path.Combine(Root(), "build", "Services", "bin", "Debug", "Services.exe.config");
            // The original config text is written back in finally, even when RunJob's assertions
            // throw, so later tests run with the real key.
            string kept = File.ReadAllText(config);
            // Whatever value HostKeySFTP currently has is swapped for a different key. The pattern
            // stops at the value's closing quote, so the other settings stay as they are.
            File.WriteAllText(config, Regex.Replace(kept, "key=\"HostKeySFTP\" value=\"[^\"]*\"",
                "key=\"HostKeySFTP\" value=\"AAAAC3NzaC1lZDI1NTE5AAAAIAn3RXDzP1TKXLexNjE7287V0GBd9vXqoMCyWbya/ike\""));
            try
            {
                // Neither run's status is asserted; only the files and rows below are checked.
                RunJob("ProcessDeliveryFileBank", 11);
                RunJob("ProcessReceiveFileBank", 12);
            }
            finally
            {
                File.WriteAllText(config, kept);
            }

            string name;
            object status;
            // The remittance file was still written and registered locally, so its name and status
            // are found.
            RemittanceFileOf(slip, out name, out status);
            Assert.False(File.Exists(Path.Combine(Root(), "run", "sftp", "root", "retorno", name)));
            // P is the written-but-unsent status of the first delivery test.
            Assert.Equal("P", status);
            // The return file is still on the server because neither job took it. The test removes
            // it afterwards so it cannot reach a later run.
            Assert.True(File.Exists(sent));
            File.Delete(sent);
        }

        [Fact]
        public void ReturnBankFileMakesThePaidOrdersInvoiceThatGenerateInvoiceIssues()
        {
            decimal provider = NewProvider(), slip = NewProvider();
            AddSlip(provider, slip, 1);
            // The file is loaded straight into the tables with 06 and 27.50, as in the receive
            // test, but without the SFTP fetch.
            RegisterReturnFile(slip, "06", "2750");

            // Run type 2 belongs to the return-file processing job.
            Assert.Equal("C", RunJob("ProcessReturnBankFile", 2));

            // issued by provider 1000 (PROVIDERISSUERS, db/961_invoice_issuer.sql) to the slip's provider, for the order's item
            Assert.Equal("0", Convert.ToString(Scalar("SELECT INV_INVOICESTATUS FROM INVOICE WHERE INV_ROMRECEIPTNBR = >>P0", slip)));
            // The waiting invoice (status 0) carries, in its text, the order item's 25 rather than
            // the 27.50 paid.
            string text = Convert.ToString(Scalar("SELECT INV_TXDATA FROM INVOICE WHERE INV_ROMRECEIPTNBR = >>P0", slip));
            Assert.Contains("ValorServicos=25\n", text);
            Assert.Contains("CpfCnpjPrestador=12345678000199\n", text);
            Assert.Contains("CpfCnpjTomador=44555666000177\n", text);

            // The listener serves what BanksResource.xml in the test output's Config folder
            // describes, and the invoice job calls it. It is closed in finally, which frees its
            // prefixes for the next test even when the job fails.
            HttpListener hosts = TranGateHosts.Program.Start(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config", "BanksResource.xml"));
            try
            {
                Assert.Equal("C", RunJob("GenerateInvoice", 15));
            }
            finally
            {
                hosts.Close();
            }
            // Status 2 after the issue, against 0 before it. The receipt XML names the taker's
            // CNPJ.
            Assert.Equal(2m, Convert.ToDecimal(Scalar("SELECT INV_INVOICESTATUS FROM INVOICE WHERE INV_ROMRECEIPTNBR = >>P0", slip)));
            Assert.Contains("<Cnpj>44555666000177</Cnpj>", Convert.ToString(Scalar("SELECT INV_XMLRECEIPT FROM INVOICE WHERE INV_ROMRECEIPTNBR = >>P0", slip)));
        }

        [Fact]
        public void ReturnBankFileLeavesUnpaidTheSlipWhosePaidLineHasNoPaymentDate()
        {
            decimal provider = NewProvider(), slip = NewProvider();
            AddSlip(provider, slip, 1);
            string file = Path.Combine(Path.GetTempPath(), "R" + slip + ".ret");
            // The same return file as in the paid case; the next lines strip its payment date.
            string text = ReturnFile(slip, "06", "2750");
            // the detail line (after the 400 characters and CR LF of the header) without its payment date
            File.WriteAllText(file, text.Substring(0, 402 + 110) + "      " + text.Substring(402 + 116));
            new ReturnFileBank(file, ReturnFileBank.FileLayout.CNAB400).Add("TESTE", Path.Combine(Root(), "config", "BankTemplate") + "/");
            File.Delete(file);

            // The run's status is not asserted; only the line's status and the slip's status are.
            RunJob("ProcessReturnBankFile", 2);

            // E marks the line that failed processing.
            Assert.Equal("E", Scalar("SELECT RFD_STATUS FROM RETURNFILESDT WHERE RFM_FILENAME = >>P0", "R" + slip + ".RET"));
            // The `as DateTime?` turns both a null column (DBNull) and a missing row into null, so
            // either one counts as unpaid.
            Assert.Null(Scalar("SELECT SP_DTPAYMENT FROM SCHEDULEDPAYMENTS WHERE SP_ID = >>P0", slip) as DateTime?);
            // The order stays in N and is not released.
            Assert.Equal("N", Scalar("SELECT ROM_STATUS FROM RECHARGEORDERMT WHERE PRV_ID = >>P0 AND ROM_TRANID = >>P1", provider, slip));
        }

        [Fact]
        public void VerifyingAReturnFileLineLeavesTheSameLineOfTheFilesOtherLoadInError()
        {
            // the same file loaded twice (sequences 1 and 2), line 1 in error in both
            string file = NewName() + ".RET";
            // Rows are keyed by file name and sequence, so the two loads differ only in
            // RFM_SEQNBR.
            foreach (decimal seq in new[] { 1m, 2m })
            {
                Run("INSERT INTO RETURNFILESMT (RFM_FILENAME, RFM_SEQNBR, RFM_STATUSFILE, BK_ID) VALUES (>>P0, >>P1, 'E', 600)", file, seq);
                Run("INSERT INTO RETURNFILESDT (RFM_FILENAME, RFM_SEQNBR, RFD_ID, RFD_NN, RFD_STATUS) VALUES (>>P0, >>P1, 1, '1', 'E')", file, seq);
            }

            // Called with the file name, 1 and 1. The assertion shows that only the sequence-1 row
            // changed.
            ReturnFileBankItem.VerifyRegistry(file, 1, 1);
            object verified = Scalar("SELECT RFD_STATUS FROM RETURNFILESDT WHERE RFM_FILENAME = >>P0 AND RFM_SEQNBR = 1", file);
            object other = Scalar("SELECT RFD_STATUS FROM RETURNFILESDT WHERE RFM_FILENAME = >>P0 AND RFM_SEQNBR = 2", file);
            // The rows are removed before asserting, so a failed assertion does not leave them
            // behind.
            Run("DELETE FROM RETURNFILESDT WHERE RFM_FILENAME = >>P0", file);
            Run("DELETE FROM RETURNFILESMT WHERE RFM_FILENAME = >>P0", file);

            // V for the verified line, while the same line of load 2 keeps its E.
            Assert.Equal(new object[] { "V", "E" }, new[] { verified, other });
        }

        [Fact]
        public void ReturnBankFileMarksTheSlipTheBankRefused()
        {
            decimal provider = NewProvider(), slip = NewProvider();
            AddSlip(provider, slip, 1);
            // Occurrence 03 with nothing paid is the line the bank refused.
            RegisterReturnFile(slip, "03", "0");

            Assert.Equal("C", RunJob("ProcessReturnBankFile", 2));

            // T marks the refused line.
            Assert.Equal("T", Scalar("SELECT RFD_STATUS FROM RETURNFILESDT WHERE RFM_FILENAME = >>P0", "R" + slip + ".RET"));
            // The slip's file flag moves from 1 to 4.
            Assert.Equal(4m, Convert.ToDecimal(Scalar("SELECT SP_FILEGENERATED FROM SCHEDULEDPAYMENTS WHERE SP_ID = >>P0", slip)));
            // The order stays in N because nothing was paid.
            Assert.Equal("N", Scalar("SELECT ROM_STATUS FROM RECHARGEORDERMT WHERE PRV_ID = >>P0 AND ROM_TRANID = >>P1", provider, slip));
        }

        [Fact]
        public void ReturnBankFileStoppedByTheOperatorLeavesTheNextFileWaiting()
        {
            decimal provider = NewProvider(), slip = NewProvider(), otherProvider = NewProvider(), otherSlip = NewProvider();
            AddSlip(provider, slip, 1);
            AddSlip(otherProvider, otherSlip, 1);
            RegisterReturnFile(slip, "06", "2750");
            // Two files, with one paid line each, both waiting for the same processing run.
            RegisterReturnFile(otherSlip, "06", "2750");
            // the operator stops the run (stop and commit) once the line of one of the two files is done
            string trigger = "T" + slip;
            // The trigger fires after any update of either file's line. It sets RSRC_ID to 1 on
            // the open type-2 run (status O, no end), which the job takes as a stop once the
            // current line is done. The trigger is named after the slip, so its name is unique to
            // this test.
            Run("CREATE TRIGGER " + trigger + " AFTER UPDATE ON RETURNFILESDT FOR EACH ROW UPDATE RUNNINGSERVICES SET RSRC_ID = 1 WHERE NEW.RFM_FILENAME IN ('R"
                + slip + ".RET', 'R" + otherSlip + ".RET') AND RSRT_ID = 2 AND RSR_STATUS = 'O' AND RSR_END IS NULL");
            try
            {
                // P is the stopped status, where a finished run gives C.
                Assert.Equal("P", RunJob("ProcessReturnBankFile", 2));
            }
            finally
            {
                // The trigger is dropped in finally, even when the assertion fails.
                Run("DROP TRIGGER " + trigger);
            }

            // Exactly one of the two lines is still W (waiting): the other line was processed
            // before the stop took effect.
            Assert.Equal(1m, Convert.ToDecimal(Scalar("SELECT COUNT(1) FROM RETURNFILESDT WHERE RFM_FILENAME IN (>>P0, >>P1) AND RFD_STATUS = 'W'", "R" + slip + ".RET", "R" + otherSlip + ".RET")));
        }
    }
}
