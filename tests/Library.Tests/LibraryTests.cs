using System;
using System.Collections.Generic;
using System.IO;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.Class;
using CYREVIA.Mercury.Library.Collections;
using CYREVIA.Mercury.Library.DataBase;
using Xunit;

#pragma warning disable 618 // CollectionBase and its collections are marked obsolete as a warning only.

namespace CYREVIA.Mercury.Library.Tests
{
    /// <summary>The Library's jobs against the MariaDB of db/start (db/009_shared.sql, db/014_*.sql).</summary>
    public partial class LibraryTests
    {
        private static readonly Random gRandom = new Random();

        private static string NewName()
        {
            return "T" + Guid.NewGuid().ToString("N").Substring(0, 12).ToUpper();
        }

        private static decimal NewProvider()
        {
            lock (gRandom) return gRandom.Next(1, int.MaxValue);
        }

        private static SqlQuery Query(string pSql, object[] pValues)
        {
            SqlQuery query = new SqlQuery(Instance.CreateDatabase(), pSql);
            for (int i = 0; i < pValues.Length; i++)
                query.AddParameter("P" + i, pValues[i]);
            return query;
        }

        private static void Run(string pSql, params object[] pValues)
        {
            Query(pSql, pValues).ExecuteNonQuery();
        }

        private static object Scalar(string pSql, params object[] pValues)
        {
            return Query(pSql, pValues).ExecuteScalar();
        }

        /// <summary>Status of the batch run whose log (RUNNINGSERVICESEXEC) holds the message.</summary>
        private static object RunStatus(string pMessage)
        {
            return Scalar(@"SELECT RSR.RSR_STATUS FROM RUNNINGSERVICES RSR WHERE RSR.RSR_ID =
                (SELECT MAX(RSR_ID) FROM RUNNINGSERVICESEXEC WHERE UPPER(RSRE_DESC) = UPPER(>>P0))", pMessage);
        }

        /// <summary>Card 1.4.pSerial of user pUser, its image 1 carrying application 1.1 (db/951_services_rows.sql).</summary>
        private static void AddCard(decimal pSerial, decimal pUser)
        {
            Run("INSERT INTO CARDS (ISS_ID, CD_ID, CRD_SNR, CTY_ID, CRD_STATUS, CRD_REGDATE, CRD_REGUSER) VALUES (1, 4, >>P0, 1, 'A', SYSDATE, 'TESTE')", pSerial);
            Run("INSERT INTO CARDSXUSERS (ISS_ID, CD_ID, CRD_SNR, CI_ID, USR_ID, CRDUSR_STATUS, CRDUSR_REGDATE) VALUES (1, 4, >>P0, 1, >>P1, 'A', SYSDATE)", pSerial, pUser);
            Run("INSERT INTO CARDIMAGES (USR_ID, CI_ID, CD_ID, CTY_ID, CI_STATUS, CI_REGDATE, CI_REGUSER) VALUES (>>P0, 1, 4, 1, 'A', SYSDATE, 'TESTE')", pUser);
            Run("INSERT INTO CARDIMAGESXAPPLICATIONS (USR_ID, CI_ID, ISS_ID, APP_ID, CIAPP_SEQNBR, CIAPP_STATUS) VALUES (>>P0, 1, 1, 1, 1, 'A')", pUser);
            Run("INSERT INTO CARDSXUSERSXAPPLICATIONS (ISS_ID, CD_ID, CRD_SNR, USR_ID, APP_ISS_ID, APP_ID, CI_ID, CIAPP_SEQNBR, CRDUSRAPP_STATUS) VALUES (1, 4, >>P0, >>P1, 1, 1, 1, 1, 'A')", pSerial, pUser);
        }

        /// <summary>Recharge order pTran/1 of provider pProvider in status P, one item of 25 on card 1.4.pSerial.</summary>
        private static void AddRechargeOrder(decimal pProvider, decimal pTran, decimal pSerial)
        {
            Run("INSERT INTO RECHARGEINFO (RI_ID, PRV_ID, USR_ID, RI_STATUS, RI_REGDATE, RI_REGUSER) VALUES (>>P0, >>P1, >>P0, 'A', SYSDATE, 'TESTE')", pTran, pProvider);
            AddCard(pSerial, pTran);
            Run(@"INSERT INTO RECHARGEORDERMT (PRV_ID, ROM_TRANID, ROM_SEQNBR, ROM_DATE, ROM_MEMODATE, ROM_REMOTEORDERDATE, ROM_RECEIPTNBR, ROM_ADMINTAX, ROM_RECSTAT, ROM_STATUS, ROM_TYPE)
                  VALUES (>>P0, >>P1, 1, SYSDATE, SYSDATE, SYSDATE, >>P1, 0, 'A', 'P', 'VTW')", pProvider, pTran);
            Run(@"INSERT INTO RECHARGEORDERDT (PRV_ID, ROM_TRANID, ROM_SEQNBR, ROD_SEQNBR, ISS_ID, CD_ID, CRD_SNR, APP_ISS_ID, APP_ID, ROD_AMOUNT, ROD_CREDITS, ROD_STATUS, RI_ID)
                  VALUES (>>P0, >>P1, 1, 1, 1, 4, >>P2, 1, 1, 25, 25, '0', >>P1)", pProvider, pTran, pSerial);
        }

        private static decimal AddZip(decimal pProvider, string pZip, decimal pStart, decimal pEnd)
        {
            new ProviderNearZIPs(pProvider, 0, pStart, pEnd, pZip, "A", DateTime.Today, "TESTE").Add();
            return Convert.ToDecimal(ProviderNearZIPs.GetNearZipByProviderAndCep(pProvider.ToString(), pZip)["PNZ_ID"]);
        }

        [Fact]
        public void ObjectSavesLoadsAndEditsItsRow()
        {
            decimal provider = NewProvider();
            decimal id = AddZip(provider, "01310100", 10, 20);

            ProviderNearZIPs loaded = new ProviderNearZIPs(id);
            Assert.Equal(provider, loaded.PRV_ID);
            Assert.Equal("01310100", loaded.PNZ_ZIP);
            Assert.Equal(20m, loaded.PNZ_ENDNUMBER);
            Assert.Equal("01310100", loaded.Row["PNZ_ZIP"]);

            // A one-sided range is stored as none: the bounds become null and load as 0.
            loaded.PNZ_ZIP = "01310200";
            loaded.PNZ_ENDNUMBER = 0;
            loaded.Edit();
            ProviderNearZIPs edited = new ProviderNearZIPs(id);
            Assert.Equal("01310200", edited.PNZ_ZIP);
            Assert.Equal(0m, edited.PNZ_STARTNUMBER);
        }

        [Fact]
        public void SystemParametersAddUpdateAndReadValues()
        {
            string type = NewName(), code = NewName();
            SystemParameters.Add(type, code, "STRING", "ab12", "TESTE", "0");
            Assert.Equal("AB12", Settings.ReturnSPValue(code, type));

            SystemParameters.Update(type, code, "STRING", "cd34", "TESTE", "0");
            Assert.Equal("CD34", Settings.ReturnSPValue(code, type));
            Assert.Equal(code, SystemParameters.GetSystemParametersReader(type).Rows[0]["SP_CODE"]);
        }

        [Fact]
        public void SequencesHandOutTheNextValue()
        {
            string name = NewName();
            Run("INSERT INTO SEQUENCES (SEQ_NAME, SEQ_VALUE, SEQ_END) VALUES (>>P0, 41, 100)", name);
            Assert.Equal(42m, Sequence.NextValue(name));

            // The highest value among the rows the filter keeps, plus one.
            List<DBItem> rows = new List<DBItem> { new DBItem("SEQ_NAME", name, ItemType.String) };
            Assert.Equal(43m, Max.NextValue("SEQUENCES", "SEQ_VALUE", null, rows));

            // A control counter starts after the table's highest value, then counts on.
            string control = NewName();
            decimal first = SequenceControl.NextValue(control, "SEQUENCES", "SEQ_VALUE");
            Assert.Equal(first + 1, SequenceControl.NextValue(control, "SEQUENCES", "SEQ_VALUE"));
        }

        [Fact]
        public void CollectionListsOnePageAndCountsAll()
        {
            decimal provider = NewProvider();
            AddZip(provider, "01000001", 1, 9);
            AddZip(provider, "01000002", 1, 9);
            AddZip(provider, "01000003", 1, 9);

            ProviderNearZIPsCollection page = new ProviderNearZIPsCollection(2, 2, "WHERE PRV_ID = " + provider + " ORDER BY PNZ_ZIP");
            Assert.Equal(1, page.CountList());
            Assert.Equal(3, page.Count());
            Assert.Equal("01000003", page[0].PNZ_ZIP);
        }
            [Fact]
        public void ParametersMissingFromTheTableComeFromSystemParametersXml()
        {
            // tests/Library.Tests/SystemParameters.xml lies beside the Library assembly.
            Assert.Equal("250", SystemParameters.IMPORTORDERMAXLENGTH);
            Assert.Equal(string.Empty, Settings.ReturnSPValue(NewName(), NewName()));
        }

        [Fact]
        public void SequencesStopAtTheirEndOrWhenMissing()
        {
            string name = NewName();
            Run("INSERT INTO SEQUENCES (SEQ_NAME, SEQ_VALUE, SEQ_END) VALUES (>>P0, 100, 100)", name);
            Assert.Contains("SEQUENCIA MÁXIMA", Assert.ThrowsAny<Exception>(() => Sequence.NextValue(name)).Message);
            Assert.Contains("Sequence não existe", Assert.ThrowsAny<Exception>(() => Sequence.NextValue(NewName())).Message);
        }

        [Fact]
        public void RechargeInfoBecomesAUserWithACard()
        {
            decimal provider = NewProvider(), ri = NewProvider();
            string cpf = ri.ToString("00000000000");
            Run("INSERT INTO PROVIDERS (PRV_ID, PRV_SHORTDESC, PRV_STATUS, PRV_REGDATE) VALUES (>>P0, 'EMPRESA', 'A', SYSDATE)", provider);
            Run("INSERT INTO RECHARGEINFO (RI_ID, PRV_ID, RI_STATUS, RI_REGDATE, RI_REGUSER) VALUES (>>P0, >>P1, 'A', SYSDATE, 'TESTE')", ri, provider);
            Run(@"INSERT INTO RECHARGEINFOSTAFFS (RI_ID, RISTF_ID, PRV_ID, DT_ID, RISTF_NAME, RISTF_NAMEMOTHER, RISTF_BIRTHDATE, RISTF_DOCNBR, RISTF_STATUS, RISTF_REGDATE, RISTF_EMAIL)
                  VALUES (>>P0, 1, >>P1, 6, 'ANA TESTE', 'MAE TESTE', SYSDATE, >>P2, 'A', SYSDATE, 'ana@127.0.0.1')", ri, provider, cpf);

            new ProcessRechargeInfoToUser().StartService();

            object user = Scalar("SELECT USR_ID FROM RECHARGEINFO WHERE RI_ID = >>P0", ri);
            Assert.Equal("ANA TESTE", Scalar("SELECT USR_NAME FROM USERS WHERE USR_ID = >>P0", user));
            Assert.Equal(user, Scalar("SELECT USR_ID FROM USERDOCUMENTS WHERE DT_ID = 6 AND USRDOC_NUMBER = >>P0", cpf));
            Assert.Equal(1m, Convert.ToDecimal(Scalar("SELECT COUNT(1) FROM CARDSXUSERS WHERE USR_ID = >>P0 AND CD_ID = 4 AND CRDUSR_STATUS = 'T'", user)));
            Assert.Equal("A", Scalar("SELECT RISTF_STATUSGENERATIONCARD FROM RECHARGEINFOSTAFFS WHERE RI_ID = >>P0", ri));
            Assert.Equal("C", RunStatus("Fim de processamento - RI_ID = " + ri));
        }

        [Fact]
        public void ReleaseOrderReleasesTheCardAndRechargeOrdersOfAPurchase()
        {
            decimal provider = NewProvider(), order = NewProvider();
            AddRechargeOrder(provider, order, order);
            Run("INSERT INTO CARDORDERMT (COM_ID, PRV_ID, COM_DATE, COM_STATUS, COM_RECSTAT) VALUES (>>P0, >>P1, SYSDATE, 'P', 'A')", order, provider);
            Run("INSERT INTO ORDERMT (OD_ID, PRV_ID, OD_DATE, OD_STATUS) VALUES (>>P0, >>P1, SYSDATE, 'P')", order, provider);
            Run("INSERT INTO ORDERDETAIL (ODDT_ID, OD_ID, ODT_ID, ODDT_ORDER_ID) VALUES (>>P0, >>P0, 1, >>P0)", order);
            Run("INSERT INTO ORDERDETAIL (ODDT_ID, OD_ID, ODT_ID, ODDT_ORDER_ID) VALUES (>>P0 + 1, >>P0, 2, >>P0)", order);

            new ProcessReleaseOrder(order).StartService();

            Assert.Equal("Q", Scalar("SELECT OD_STATUS FROM ORDERMT WHERE OD_ID = >>P0", order));
            Assert.Equal("Q", Scalar("SELECT COM_STATUS FROM CARDORDERMT WHERE COM_ID = >>P0", order));
            Assert.Equal("M", Scalar("SELECT ROM_RECSTAT FROM RECHARGEORDERMT WHERE PRV_ID = >>P0 AND ROM_TRANID = >>P1 AND ROM_SEQNBR = 1", provider, order));
            Assert.Equal("Q", Scalar("SELECT ROM_STATUS FROM RECHARGEORDERMT WHERE PRV_ID = >>P0 AND ROM_TRANID = >>P1 AND ROM_SEQNBR = 2", provider, order));
            Assert.Equal("25", Scalar("SELECT CAC_TRANVALUE FROM CARDACCOUNT WHERE CRD_SNR = >>P0 AND CAC_KEY3 = '2'", order));
            Assert.Equal("C", RunStatus("ATUALIZANDO STATUS DO PEDIDO - (OD_ID ->" + order + ")"));
        }

        [Fact]
        public void OrderReleaseProcessReleasesPaidOrdersAndQueuesTheirMail()
        {
            decimal provider = NewProvider(), order = NewProvider();
            Run("INSERT INTO PROVIDERS (PRV_ID, PRV_SHORTDESC, PRV_STATUS, PRV_REGDATE) VALUES (>>P0, 'EMPRESA', 'A', SYSDATE)", provider);
            Run("INSERT INTO PROVIDEREMAILS (PRV_ID, EMT_ID, PRVEM_SEQNBR, PRVEM_ACCOUNT, PRVEM_STATUS) VALUES (>>P0, 2, 1, 'empresa@127.0.0.1', 'A')", provider);
            AddRechargeOrder(provider, order, order);
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "config", "OrderReleaseMessages.txt")))
                root = Path.GetDirectoryName(root.TrimEnd('/'));

            new OrderReleaseProcess(Path.Combine(root, "config"), "OrderReleaseMessages.txt") { FilterOrderListPay = " AND ROM.PRV_ID = " + provider }.StartService();

            Assert.Equal("Q", Scalar("SELECT ROM_STATUS FROM RECHARGEORDERMT WHERE PRV_ID = >>P0 AND ROM_TRANID = >>P1", provider, order));
            Assert.Equal("25", Scalar("SELECT CAC_TRANVALUE FROM CARDACCOUNT WHERE CRD_SNR = >>P0", order));
            Assert.Equal("EMPRESA@127.0.0.1", Scalar("SELECT UPPER(SMA_TO) FROM SENDMAILS WHERE UPPER(SMA_SUBJECT) = UPPER(>>P0)", "Pedido " + order + " liberado"));
            Assert.Equal("C", RunStatus("Liberando pedido - " + order));
        }

        [Fact]
        public void CollectionReportsTheDatabaseError()
        {
            Exception error = Record.Exception(() => new ProviderNearZIPsCollection(1, 2, "WHERE NOCOLUMN = 1"));
            Assert.NotNull(error);
            Assert.IsNotType<NullReferenceException>(error);
        }
    }
}
