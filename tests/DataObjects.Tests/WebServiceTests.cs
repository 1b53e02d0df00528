/*
 * Drives the web-service data objects end to end against live databases. Each test builds an XML
 * wsinput request by string concatenation, passes it with a ConnectionInfo to a service method,
 * and reads the wsoutput string that comes back. Ok parses the answer and fails the test unless
 * the return element carries id 0. Value reads one node under wsoutput/content by a relative
 * XPath. Rows the services should write are checked with direct SQL through Scalar, Run and Text,
 * and rows the services should read are seeded with Run first. Keys come from NewId, a random
 * value, so rows left by earlier runs seldom share them.
 */
using System;
using System.Globalization;
using System.Xml;
using CYREVIA.Framework.DataBase;
using Xunit;
using EODLinePriceSyncWs = CYREVIA.Mercury.DataObjects.WebServiceMercury.EODLinePriceSync.EODLinePriceSync;
using ExternalHotListAppsWs = CYREVIA.Mercury.DataObjects.WebServiceMercury.ExternalHotList.ExternalHotListApplications;
using ExternalHotListWs = CYREVIA.Mercury.DataObjects.WebServiceMercury.ExternalHotList.ExternalHotList;
using HotListSAMWs = CYREVIA.Mercury.DataObjects.WebServiceMercury.HotListSAM.HotListSAM;
using LineDetailsWs = CYREVIA.Mercury.DataObjects.WebServiceMercury.LineDetails.LineDetails;
using NetSalesWs = CYREVIA.Mercury.DataObjects.WebServiceMercury.NetSales.NetSales;
using OrderWs = CYREVIA.Mercury.DataObjects.WebServiceMercury.Order.Order;
using PersonnelWs = CYREVIA.Mercury.DataObjects.WebServiceMercury.Personnel.Personnel;
using ProviderWs = CYREVIA.Mercury.DataObjects.WebServiceMercury.Provider.Provider;
using RechargeWs = CYREVIA.Mercury.DataObjects.WebServiceMercury.Recharge.Recharge;
using VehiclesWs = CYREVIA.Mercury.DataObjects.WebServiceMercury.Vehicles.Vehicles;
using VersionSyncWs = CYREVIA.Mercury.DataObjects.WebServiceMercury.ExternalHotlistVersionSync.ExternalHotlistVersionSync;

namespace CYREVIA.Mercury.DataObjects.Tests
{
    /// <summary>The web-service data objects (WebServiceMercury) against the WS_ procedures of db/308_procs_ws.sql
    /// and the SNW_ ones of db/netsales: each request does its work and is answered in wsoutput.</summary>
    public class WebServiceTests
    {
        /// <summary>
        /// The database name goes into {0}; gConn and gNetSales fill it with the two schemas the
        /// services use.
        /// </summary>
        private const string CONN = "Data Source=127.0.0.1;Port=13306;Database={0};User ID=mercury;Password=mercury";
        /// <summary>
        /// Built once and shared by every test; each helper call makes a new database object from
        /// it through CreateDatabase.
        /// </summary>
        private static readonly ConnectionInfo gConn = new ConnectionInfo(string.Format(CONN, "mercury"), (int)DataBaseType.Oracle, CultureInfo.InvariantCulture);
        private static readonly ConnectionInfo gNetSales = new ConnectionInfo(string.Format(CONN, "netsales"), (int)DataBaseType.Oracle, CultureInfo.InvariantCulture);
        private static readonly Random gRandom = new Random();

        /// <summary>
        /// Random.Next excludes its upper bound, so ids run from 1000000 to int.MaxValue - 1. The
        /// lock keeps the one shared Random from being used by two threads at once, which Random
        /// does not support.
        /// </summary>
        private static int NewId()
        {
            lock (gRandom) return gRandom.Next(1000000, int.MaxValue);
        }

        /// <summary>
        /// Binds the values in order as P0, P1 and so on, which the SQL refers to as &gt;&gt;P0,
        /// &gt;&gt;P1; the result is the first column of the first row.
        /// </summary>
        private static object Scalar(ConnectionInfo pConn, string pSql, params object[] pValues)
        {
            SqlQuery query = new SqlQuery(pConn.CreateDatabase(), pSql);
            for (int i = 0; i < pValues.Length; i++)
                query.AddParameter("P" + i, pValues[i]);
            return query.ExecuteScalar();
        }

        /// <summary>
        /// Same binding as Scalar, for statements that return no rows, such as the seeding inserts.
        /// </summary>
        private static void Run(ConnectionInfo pConn, string pSql, params object[] pValues)
        {
            SqlQuery query = new SqlQuery(pConn.CreateDatabase(), pSql);
            for (int i = 0; i < pValues.Length; i++)
                query.AddParameter("P" + i, pValues[i]);
            query.ExecuteNonQuery();
        }

        /// <summary>
        /// Converts with the invariant culture, so a decimal 4.5 compares as "4.5" whatever the
        /// machine's culture; a null result becomes an empty string.
        /// </summary>
        private static string Text(ConnectionInfo pConn, string pSql, params object[] pValues)
        {
            return Convert.ToString(Scalar(pConn, pSql, pValues), CultureInfo.InvariantCulture);
        }

        /// <summary>The answer, checked to be a wsoutput of result 0.</summary>
        private static XmlDocument Ok(string pAnswer)
        {
            // LoadXml throws if the service answer is not well-formed XML, which also fails the
            // test.
            XmlDocument answer = new XmlDocument();
            answer.LoadXml(pAnswer);
            // The whole answer is the assertion message, so a failing service shows its error
            // description in the test output.
            Assert.True(answer.SelectSingleNode("/wsoutput/return[@id='0']") != null, pAnswer);
            return answer;
        }

        private static string Value(XmlDocument pAnswer, string pPath)
        {
            // The path is relative to content and may carry a predicate. When nothing matches,
            // SelectSingleNode gives null and InnerText throws, failing the test; with several
            // matches only the first is read.
            return pAnswer.SelectSingleNode("/wsoutput/content/" + pPath).InnerText;
        }

        [Fact]
        public void RechargeOrderIsAddedReadMovedToAnotherCardAndCancelled()
        {
            // Random provider and card numbers keep this order apart from rows of other runs;
            // other is the card the detail is later moved to.
            int prv = NewId(), card = NewId(), other = NewId();
            RechargeWs ws = new RechargeWs();
            // Insert answers with the new master key in ROM_TRANID; the detail nested in the
            // master is stored by the same request.
            string tran = Value(Ok(ws.Insert("<wsinput><RECHARGEORDERMT><PRV_ID>" + prv + "</PRV_ID><ROM_REGUSER>WS</ROM_REGUSER>"
                + "<RECHARGEORDERDT><ISS_ID>1</ISS_ID><CD_ID>1</CD_ID><CRD_SNR>" + card + "</CRD_SNR><APP_ISS_ID>1</APP_ISS_ID>"
                + "<APP_ID>1</APP_ID><ROD_AMOUNT>25</ROD_AMOUNT></RECHARGEORDERDT></RECHARGEORDERMT></wsinput>", gConn)), "RECHARGEORDERMT/ROM_TRANID");
            // PRV_ID and ROM_TRANID together identify the order for Get and Cancel.
            string key = "<PRV_ID>" + prv + "</PRV_ID><ROM_TRANID>" + tran + "</ROM_TRANID>";

            Assert.Equal(card.ToString(), Value(Ok(ws.Get("<wsinput><RECHARGEORDERMT>" + key + "</RECHARGEORDERMT></wsinput>", gConn)),
                "RECHARGEORDERMT/RECHARGEORDERDT/CRD_SNR"));

            // The transfer names the open order only by provider and origin card; the destination
            // fields give the card its detail must move to, which is checked next directly in
            // RECHARGEORDERDT.
            Ok(ws.TransfProviderOpenOrder("<wsinput><RECHARGEORDERDT><PRV_ID>" + prv + "</PRV_ID><ISS_ID_ORIG>1</ISS_ID_ORIG><CD_ID_ORIG>1</CD_ID_ORIG>"
                + "<CRD_SNR_ORIG>" + card + "</CRD_SNR_ORIG><ISS_ID_DEST>1</ISS_ID_DEST><CD_ID_DEST>1</CD_ID_DEST><CRD_SNR_DEST>" + other
                + "</CRD_SNR_DEST></RECHARGEORDERDT></wsinput>", gConn));
            Assert.Equal(other.ToString(), Text(gConn, "SELECT CRD_SNR FROM RECHARGEORDERDT WHERE PRV_ID = >>P0 AND ROM_TRANID = >>P1", prv, tran));

            Ok(ws.Cancel("<wsinput><RECHARGEORDERMT>" + key + "</RECHARGEORDERMT></wsinput>", gConn));
            // The master row is still found after Cancel, now with status D, so cancelling changes
            // the status and does not delete the row.
            Assert.Equal("D", Text(gConn, "SELECT ROM_STATUS FROM RECHARGEORDERMT WHERE PRV_ID = >>P0 AND ROM_TRANID = >>P1", prv, tran));
        }

        [Fact]
        public void ProviderIsAddedUpdatedRekeyedAndSynced()
        {
            ProviderWs ws = new ProviderWs();
            // The description is sent XML-escaped, and the stored text must hold the plain
            // ampersand, so the request is read as XML before the insert. PRV_ID in the answer is
            // the key the service assigned.
            string prv = Value(Ok(ws.Insert("<wsinput><PROVIDERS><PRV_DESC>Loja &amp; Cia</PRV_DESC></PROVIDERS></wsinput>", gConn)), "PROVIDERS/PRV_ID");
            Assert.Equal("Loja & Cia", Text(gConn, "SELECT PRV_DESC FROM PROVIDERS WHERE PRV_ID = >>P0", prv));

            // Only PRV_CONTACT is sent, so this checks a partial update by key.
            Ok(ws.Update("<wsinput><PROVIDERS><PRV_ID>" + prv + "</PRV_ID><PRV_CONTACT>Ana</PRV_CONTACT></PROVIDERS></wsinput>", gConn));
            Assert.Equal("Ana", Text(gConn, "SELECT PRV_CONTACT FROM PROVIDERS WHERE PRV_ID = >>P0", prv));

            int newId = NewId(), synced = NewId();
            // After rekeying, the description stored earlier must be found under the new id, so
            // the row itself moves to it.
            Ok(ws.UpdateProviderId("<wsinput><PROVIDERS><PRV_ID>" + prv + "</PRV_ID><PRV_ID_NEW>" + newId + "</PRV_ID_NEW></PROVIDERS></wsinput>", gConn));
            Assert.Equal("Loja & Cia", Text(gConn, "SELECT PRV_DESC FROM PROVIDERS WHERE PRV_ID = >>P0", newId));

            // Two providers go in one request: newId exists and gets its status changed, while
            // synced does not exist yet and is created, so the sync covers both update and insert.
            Ok(ws.ProviderSync("<wsinput><PROVIDERS><PRV_ID>" + newId + "</PRV_ID><PRV_STATUS>I</PRV_STATUS></PROVIDERS>"
                + "<PROVIDERS><PRV_ID>" + synced + "</PRV_ID><PRV_DESC>Nova</PRV_DESC></PROVIDERS></wsinput>", gConn));
            Assert.Equal("I", Text(gConn, "SELECT PRV_STATUS FROM PROVIDERS WHERE PRV_ID = >>P0", newId));
            Assert.Equal("Nova", Text(gConn, "SELECT PRV_DESC FROM PROVIDERS WHERE PRV_ID = >>P0", synced));
        }

        [Fact]
        public void PersonnelSyncedIsListedForItsTransportProvider()
        {
            int hrid = NewId();
            PersonnelWs ws = new PersonnelWs();
            // TP_ID 1 is not inserted here and has to exist in the database; the element name
            // PERSONNNEL is used as the service expects it.
            Ok(ws.PersonnelSync("<wsinput><PERSONNNEL><TP_ID>1</TP_ID><PRS_HRID>" + hrid + "</PRS_HRID><USR_NAME>JOSE</USR_NAME>"
                + "<PRS_LICENSE>D</PRS_LICENSE></PERSONNNEL></wsinput>", gConn));
            XmlDocument answer = Ok(ws.PersonnelGet("<wsinput><PERSONNNEL><TP_ID>1</TP_ID></PERSONNNEL></wsinput>", gConn));
            // TP_ID 1 may list other people too, so the XPath picks this one by its random
            // PRS_HRID.
            Assert.Equal("JOSE", Value(answer, "PERSONNNEL[PRS_HRID='" + hrid + "']/USR_NAME"));
        }

        [Fact]
        public void ExternalHotListIsStoredWithItsCardsAndReadBack()
        {
            int card = NewId();
            ExternalHotListWs ws = new ExternalHotListWs();
            // The master and its card detail go in one request; the answer gives the new EHLMT_ID
            // used to read them back.
            string id = Value(Ok(ws.Insert("<wsinput><EXTERNALHOTLISTMT><EHLMT_FILENAME>HL.TXT</EHLMT_FILENAME>"
                + "<EXTERNALHOTLISTDT><EHLDT_CRDINTSNR>" + card + "</EHLDT_CRDINTSNR><EHLDT_ACTION>1</EHLDT_ACTION></EXTERNALHOTLISTDT>"
                + "</EXTERNALHOTLISTMT></wsinput>", gConn)), "EXTERNALHOTLISTMT/EHLMT_ID");
            XmlDocument answer = Ok(ws.Get("<wsinput><EXTERNALHOTLISTMT><EHLMT_ID>" + id + "</EHLMT_ID></EXTERNALHOTLISTMT></wsinput>", gConn));
            Assert.Equal(card.ToString(), Value(answer, "EXTERNALHOTLISTMT/EXTERNALHOTLISTDT/EHLDT_CRDINTSNR"));
        }

        [Fact]
        public void ExternalHotListApplicationsAreStoredAndReadBack()
        {
            int card = NewId();
            ExternalHotListAppsWs ws = new ExternalHotListAppsWs();
            // Keyed by a random card number, so the Get below finds only this row.
            Ok(ws.Insert("<wsinput><EXTERNALHOTLISTAPPLICATIONS><EHLDT_CRDINTSNR>" + card + "</EHLDT_CRDINTSNR><ISS_ID>1</ISS_ID>"
                + "<APP_ID>7</APP_ID></EXTERNALHOTLISTAPPLICATIONS></wsinput>", gConn));
            XmlDocument answer = Ok(ws.Get("<wsinput><EXTERNALHOTLISTAPPLICATIONS><EHLDT_CRDINTSNR>" + card
                + "</EHLDT_CRDINTSNR></EXTERNALHOTLISTAPPLICATIONS></wsinput>", gConn));
            Assert.Equal("7", Value(answer, "EXTERNALHOTLISTAPPLICATIONS/APP_ID"));
        }

        [Fact]
        public void ExternalHotListVersionIsReadAndItsStatusSynced()
        {
            // NVL(MAX, 0) + 1 gives a version above every stored one, for example 1 on an empty
            // table or 8 when the highest is 7, so the seeded row holds the newest version.
            object version = Scalar(gConn, "SELECT NVL(MAX(EHLMT_ORIGSEQNBR), 0) + 1 FROM EXTERNALHOTLISTMT");
            int id = NewId();
            Run(gConn, "INSERT INTO EXTERNALHOTLISTMT (EHLMT_ID, EHLMT_ORIGSEQNBR, EHLMT_STATUS) VALUES (>>P0, >>P1, 'A')", id, version);
            VersionSyncWs ws = new VersionSyncWs();
            // Get is sent with no key and is expected to answer with the row just inserted, the
            // one with the highest EHLMT_ORIGSEQNBR.
            Assert.Equal(id.ToString(), Value(Ok(ws.Get("<wsinput><EXTERNALHOTLISTMT/></wsinput>", gConn)), "EXTERNALHOTLISTMT/EHLMT_ID"));

            // Sync finds the row by EHLMT_ORIGSEQNBR, not by id, and sets the status read back
            // below.
            Ok(ws.Sync("<wsinput><EXTERNALHOTLISTMT><EHLMT_ORIGSEQNBR>" + version + "</EHLMT_ORIGSEQNBR><EHLMT_STATUS>S</EHLMT_STATUS>"
                + "</EXTERNALHOTLISTMT></wsinput>", gConn));
            Assert.Equal("S", Text(gConn, "SELECT EHLMT_STATUS FROM EXTERNALHOTLISTMT WHERE EHLMT_ID = >>P0", id));
        }

        [Fact]
        public void HotListedSamIsStoredAndListed()
        {
            // A random issuer makes the listing hold only the SAM stored here, so the first match
            // is this one.
            int issuer = NewId();
            HotListSAMWs ws = new HotListSAMWs();
            Ok(ws.HotListSAMInsert("<wsinput><HOTLISTSAM><ISS_ID>" + issuer + "</ISS_ID><STP_ID>2</STP_ID><SAM_SNR>99</SAM_SNR>"
                + "<HLR_ID>1</HLR_ID></HOTLISTSAM></wsinput>", gConn));
            XmlDocument answer = Ok(ws.HotListSAMGet("<wsinput><HOTLISTSAM><ISS_ID>" + issuer + "</ISS_ID></HOTLISTSAM></wsinput>", gConn));
            Assert.Equal("99", Value(answer, "HOTLISTSAM/SAM_SNR"));
        }

        [Fact]
        public void HotListSamReadGivesItsConnectionBack()
        {
            // a pool of one connection: the second read gets it only if the first gave it back
            ConnectionInfo conn = new ConnectionInfo(string.Format(CONN, "mercury") + ";Maximum Pool Size=1;Connect Timeout=2", (int)DataBaseType.Oracle, CultureInfo.InvariantCulture);
            HotListSAMWs ws = new HotListSAMWs();
            Ok(ws.HotListSAMGet("<wsinput><HOTLISTSAM><ISS_ID>1</ISS_ID></HOTLISTSAM></wsinput>", conn));
            // The second call can only reach the database through the same single pooled
            // connection, so its result 0 shows the first call released it.
            Ok(ws.HotListSAMGet("<wsinput><HOTLISTSAM><ISS_ID>1</ISS_ID></HOTLISTSAM></wsinput>", conn));
        }

        [Fact]
        public void LineDetailsOfALineAreListed()
        {
            // Nothing is inserted here: LM_ID 100 and its detail LD_ID 100 must already be in the
            // database.
            XmlDocument answer = Ok(new LineDetailsWs().GetLineDetails("<wsinput><LINEDETAILS><LM_ID>100</LM_ID></LINEDETAILS></wsinput>", gConn));
            Assert.Equal("CENTRO - AEROPORTO (IDA)", Value(answer, "LINEDETAILS[LD_ID='100']/LD_DESC"));
        }

        [Fact]
        public void LineZonePricesOfALineDetailAreListed()
        {
            int line = NewId();
            // The price is seeded for a random LD_ID, so the answer holds only this row, and it
            // must be rendered with a dot as "4.25".
            Run(gConn, "INSERT INTO LINEZONEPRICES (LD_ID, LZP_DATE, LZP_SECTION, LZP_SEQNBR, LZP_SCT2_IDA) VALUES (>>P0, SYSDATE, 1, 1, 4.25)", line);
            XmlDocument answer = Ok(new EODLinePriceSyncWs().Get("<wsinput><LINEZONEPRICES><LD_ID>" + line + "</LD_ID></LINEZONEPRICES></wsinput>", gConn));
            Assert.Equal("4.25", Value(answer, "LINEZONEPRICES/LZP_SCT2_IDA"));
        }

        [Fact]
        public void VehiclesOfATransportProviderAreListedWithTheirType()
        {
            int tp = NewId(), type = NewId();
            // VEHT_DESC exists only in VEHICLETYPES, so finding it in the vehicle listing shows
            // the service joins each vehicle to its type by VEHT_ID.
            Run(gConn, "INSERT INTO VEHICLETYPES (VEHT_ID, VEHT_DESC) VALUES (>>P0, 'ONIBUS')", type);
            Run(gConn, "INSERT INTO VEHICLES (TP_ID, VEH_ID, VEHT_ID, VEH_PLATE) VALUES (>>P0, 1, >>P1, 'ABC1D23')", tp, type);
            XmlDocument answer = Ok(new VehiclesWs().GetVehicles("<wsinput><VEHICLES><TP_ID>" + tp + "</TP_ID></VEHICLES></wsinput>", gConn));
            Assert.Equal("ONIBUS", Value(answer, "VEHICLES[VEH_PLATE='ABC1D23']/VEHT_DESC"));
        }

        [Fact]
        public void NetSalesAreConfirmedByATerminalAndPendenciesResolved()
        {
            int sale = NewId(), pending = NewId();
            // Both sales go into the netsales schema, which the NetSales calls reach through
            // gNetSales.
            Run(gNetSales, "INSERT INTO SALES (SL_ID, SL_VALUE) VALUES (>>P0, 4.5)", sale);
            Run(gNetSales, "INSERT INTO SALES (SL_ID, SL_VALUE) VALUES (>>P0, 4.5)", pending);
            NetSalesWs ws = new NetSalesWs();
            // The last argument, 57, must end up in SD_ID of the confirmed sale; concatenating
            // SL_STATUS and SD_ID checks both in one query, giving "C57".
            Ok(ws.ConfirmSales("<wsinput><SALES><SL_ID>" + sale + "</SL_ID><SL_STATUS>C</SL_STATUS></SALES></wsinput>", gNetSales, 57));
            Assert.Equal("C57", Text(gNetSales, "SELECT SL_STATUS || SD_ID FROM SALES WHERE SL_ID = >>P0", sale));

            // ResolvePendency takes no terminal number and sets only the status sent.
            Ok(ws.ResolvePendency("<wsinput><SALES><SL_ID>" + pending + "</SL_ID><SL_STATUS>X</SL_STATUS></SALES></wsinput>", gNetSales));
            Assert.Equal("X", Text(gNetSales, "SELECT SL_STATUS FROM SALES WHERE SL_ID = >>P0", pending));
        }

        [Fact]
        public void PendingPaymentOfAnOrderIsUpdated()
        {
            int order = NewId();
            Run(gConn, "INSERT INTO ORDERMT (OD_ID, OD_STATUS) VALUES (>>P0, 'N')", order);
            // One update sets status, payment code and payment order id; the check concatenates
            // the three, so "P3555" is P, 3 and 555.
            Ok(new OrderWs().Update("<wsinput><ORDERMT><OD_ID>" + order + "</OD_ID><OD_STATUS>P</OD_STATUS><PM_CODE>3</PM_CODE>"
                + "<OD_PAYGATEORDERID>555</OD_PAYGATEORDERID></ORDERMT></wsinput>", gConn));
            Assert.Equal("P3555", Text(gConn, "SELECT OD_STATUS || PM_CODE || OD_PAYGATEORDERID FROM ORDERMT WHERE OD_ID = >>P0", order));
        }

        [Fact]
        public void MalformedRequestIsAnsweredWithTheErrorEnvelope()
        {
            XmlDocument answer = new XmlDocument();
            // The request stops after an opening tag, so it is not well-formed XML; the service
            // still answers with a well-formed wsoutput instead of throwing.
            answer.LoadXml(new ExternalHotListWs().Insert("<wsinput><EXTERNALHOTLISTMT>", gConn));
            // Result 1, a description attribute and an empty content element make up the error
            // form of the envelope.
            Assert.Equal("1", answer.SelectSingleNode("/wsoutput/return/@id").Value);
            Assert.StartsWith("XML de entrada inválido", answer.SelectSingleNode("/wsoutput/return/description/@descriptionvalue").Value);
            Assert.Equal("", answer.SelectSingleNode("/wsoutput/content").InnerXml);
        }
    }
}
