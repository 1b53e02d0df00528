/*
 * Holds the helpers shared by the three test files and the tests of the Library's classes against
 * the database. Query binds its values in order as parameters P0, P1 and so on, which the SQL
 * refers to as >>P0, >>P1; Run and Scalar execute such queries on a new database object each time.
 * NewName, NewProvider and NewSerial give each test its own keys, and the Add helpers seed cards,
 * orders, reasons, zip ranges and schedulers. Tests that feed shared lists or queries delete their
 * rows before asserting or in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Net;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.Class;
using CYREVIA.Mercury.Library.Collections;
using CYREVIA.Mercury.DataObjects.EOD.DataObjects;
using CYREVIA.Mercury.Library.DataBase;
using Xunit;

#pragma warning disable 618 // CollectionBase and its collections are marked obsolete as a warning only.

namespace CYREVIA.Mercury.Library.Tests
{
    /// <summary>The Library's jobs against the MariaDB of db/start (db/009_shared.sql, db/014_*.sql).</summary>
    public partial class LibraryTests
    {
        /// <summary>
        /// A single generator for every id, locked on use because Random is not meant for
        /// concurrent calls.
        /// </summary>
        private static readonly Random gRandom = new Random();

        /// <summary>The jobs the tests create run in the culture the start gives them (App.config's Culture).</summary>
        public LibraryTests()
        {
            // xUnit creates a new instance for each test, so every test runs under the culture
            // that the start applies to its jobs.
            global::Services.Program.ApplyCulture();
        }

        /// <summary>
        /// Returns T plus the first 12 hex digits of a new Guid in upper case, 13 characters in
        /// all, such as T3F9A0C2D17BE. It is used where a key is text.
        /// </summary>
        private static string NewName()
        {
            return "T" + Guid.NewGuid().ToString("N").Substring(0, 12).ToUpper();
        }

        private static decimal NewProvider()
        {
            // Returns any int from 1 to int.MaxValue − 1, since Next excludes its upper bound. It
            // serves every kind of numeric id, not only providers, so a clash with a seeded row is
            // unlikely rather than ruled out.
            lock (gRandom) return gRandom.Next(1, int.MaxValue);
        }

        private static SqlQuery Query(string pSql, object[] pValues)
        {
            SqlQuery query = new SqlQuery(Instance.CreateDatabase(), pSql);
            // Value i becomes parameter Pi, so its position in pValues decides its name, and one
            // value can appear several times in the SQL (>>P0 twice).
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
            // Takes the highest run id among the log rows whose text equals the message, ignoring
            // case, and returns that run's status. The tests put an id in each message to single
            // out their own run.
            return Scalar(@"SELECT RSR.RSR_STATUS FROM RUNNINGSERVICES RSR WHERE RSR.RSR_ID =
                (SELECT MAX(RSR_ID) FROM RUNNINGSERVICESEXEC WHERE UPPER(RSRE_DESC) = UPPER(>>P0))", pMessage);
        }

        /// <summary>Card 1.4.pSerial of user pUser, its image 1 carrying application 1.1 (db/951_services_rows.sql).</summary>
        private static void AddCard(decimal pSerial, decimal pUser)
        {
            // The card has type 1 and status A. The rows after it link the card to the user on
            // image 1, create that image, put application 1.1 on the image, and put the
            // application on the card.
            Run("INSERT INTO CARDS (ISS_ID, CD_ID, CRD_SNR, CTY_ID, CRD_STATUS, CRD_REGDATE, CRD_REGUSER) VALUES (1, 4, >>P0, 1, 'A', SYSDATE, 'TESTE')", pSerial);
            Run("INSERT INTO CARDSXUSERS (ISS_ID, CD_ID, CRD_SNR, CI_ID, USR_ID, CRDUSR_STATUS, CRDUSR_REGDATE) VALUES (1, 4, >>P0, 1, >>P1, 'A', SYSDATE)", pSerial, pUser);
            Run("INSERT INTO CARDIMAGES (USR_ID, CI_ID, CD_ID, CTY_ID, CI_STATUS, CI_REGDATE, CI_REGUSER) VALUES (>>P0, 1, 4, 1, 'A', SYSDATE, 'TESTE')", pUser);
            Run("INSERT INTO CARDIMAGESXAPPLICATIONS (USR_ID, CI_ID, ISS_ID, APP_ID, CIAPP_SEQNBR, CIAPP_STATUS) VALUES (>>P0, 1, 1, 1, 1, 'A')", pUser);
            Run("INSERT INTO CARDSXUSERSXAPPLICATIONS (ISS_ID, CD_ID, CRD_SNR, USR_ID, APP_ISS_ID, APP_ID, CI_ID, CIAPP_SEQNBR, CRDUSRAPP_STATUS) VALUES (1, 4, >>P0, >>P1, 1, 1, 1, 1, 'A')", pSerial, pUser);
        }

        /// <summary>Recharge order pTran/1 of provider pProvider in status P, one item of 25 on card 1.4.pSerial.</summary>
        private static void AddRechargeOrder(decimal pProvider, decimal pTran, decimal pSerial)
        {
            // RI_ID and USR_ID are both pTran, and AddCard then gives user pTran the card, so the
            // item's RI_ID leads to its card.
            Run("INSERT INTO RECHARGEINFO (RI_ID, PRV_ID, USR_ID, RI_STATUS, RI_REGDATE, RI_REGUSER) VALUES (>>P0, >>P1, >>P0, 'A', SYSDATE, 'TESTE')", pTran, pProvider);
            AddCard(pSerial, pTran);
            // The header is in status P with receipt number pTran; the release tests move it to Q.
            Run(@"INSERT INTO RECHARGEORDERMT (PRV_ID, ROM_TRANID, ROM_SEQNBR, ROM_DATE, ROM_MEMODATE, ROM_REMOTEORDERDATE, ROM_RECEIPTNBR, ROM_ADMINTAX, ROM_RECSTAT, ROM_STATUS, ROM_TYPE)
                  VALUES (>>P0, >>P1, 1, SYSDATE, SYSDATE, SYSDATE, >>P1, 0, 'A', 'P', 'VTW')", pProvider, pTran);
            // Item 1 is 25 on card 1.4.pSerial for application 1.1, tied back to its holder
            // through RI_ID.
            Run(@"INSERT INTO RECHARGEORDERDT (PRV_ID, ROM_TRANID, ROM_SEQNBR, ROD_SEQNBR, ISS_ID, CD_ID, CRD_SNR, APP_ISS_ID, APP_ID, ROD_AMOUNT, ROD_CREDITS, ROD_STATUS, RI_ID)
                  VALUES (>>P0, >>P1, 1, 1, 1, 4, >>P2, 1, 1, 25, 25, '0', >>P1)", pProvider, pTran, pSerial);
        }

        private static decimal NewSerial()
        {
            // Returns 1 to 99999998, so serials stay below 100 million.
            lock (gRandom) return gRandom.Next(1, 99999999);
        }

        /// <summary>Hot-list reason pId, taking cards off the list after pDays days (0 never), unless it stands.</summary>
        private static void AddReason(decimal pId, decimal pDays)
        {
            // INSERT … SELECT FROM DUAL guarded by NOT EXISTS makes a second call for the same id
            // do nothing, so AddReason(99, 0) can run in any test. An existing row keeps its old
            // day count.
            Run(@"INSERT INTO HOTLISTREASON (HLR_ID, HLR_DESC, HLR_TYPE, HLR_ACTION, HLR_STATUS, HLR_REGDATE, HLR_REGUSER, HLR_REACTIVATIONDAYQTY)
                  SELECT >>P0, 'MOTIVO TESTE', 'C', 1, 'A', SYSDATE, 'TESTE', >>P1 FROM DUAL WHERE NOT EXISTS (SELECT 1 FROM HOTLISTREASON WHERE HLR_ID = >>P0)", pId, pDays);
        }

        private static decimal AddZip(decimal pProvider, string pZip, decimal pStart, decimal pEnd)
        {
            // Adds the range and then reads back its generated PNZ_ID by provider and zip, so one
            // provider should not hold two rows for the same zip.
            new ProviderNearZIPs(pProvider, 0, pStart, pEnd, pZip, "A", DateTime.Today, "TESTE").Add();
            return Convert.ToDecimal(ProviderNearZIPs.GetNearZipByProviderAndCep(pProvider.ToString(), pZip)["PNZ_ID"]);
        }

        [Fact]
        public void ObjectSavesLoadsAndEditsItsRow()
        {
            decimal provider = NewProvider();
            decimal id = AddZip(provider, "01310100", 10, 20);

            ProviderNearZIPs loaded = new ProviderNearZIPs(id);
            // Both the typed fields and Row hold the loaded values.
            Assert.Equal(provider, loaded.PRV_ID);
            Assert.Equal("01310100", loaded.PNZ_ZIP);
            Assert.Equal(20m, loaded.PNZ_ENDNUMBER);
            Assert.Equal("01310100", loaded.Row["PNZ_ZIP"]);

            // A one-sided range is stored as none: the bounds become null and load as 0.
            loaded.PNZ_ZIP = "01310200";
            loaded.PNZ_ENDNUMBER = 0;
            // Edit writes the changed zip together with the cleared end.
            loaded.Edit();
            ProviderNearZIPs edited = new ProviderNearZIPs(id);
            Assert.Equal("01310200", edited.PNZ_ZIP);
            // The start of 10 also comes back as 0.
            Assert.Equal(0m, edited.PNZ_STARTNUMBER);
        }

        [Fact]
        public void CardDesignKeepsTheLinksSavedBeforeAnEntryMarkedForDeletion()
        {
            // application 1.1 kept (ID 00100001: issuer 1, application 1), then application 1.2 taken off
            decimal design = NewProvider();
            CrossReferenceCollection links = new CrossReferenceCollection();
            links.Add(new CrossReference(100001, design, DateTime.Now, "TESTE", false));
            links.Add(new CrossReference(100002, design, DateTime.Now, "TESTE", true));

            // The kept link is saved even though an entry marked for deletion follows it in the
            // collection.
            new CardDesign().AddApplication(links);

            // One row for application 1.1 and none added for the deleted entry.
            Assert.Equal(1m, Convert.ToDecimal(Scalar("SELECT COUNT(1) FROM CARDDESIGNXAPPLICATIONS WHERE CD_ID = >>P0 AND ISS_ID = 1 AND APP_ID = 1", design)));
        }

        [Fact]
        public void LineKeepsTheOperatorsAddedAroundAnEntryMarkedForDeletion()
        {
            // operators 1 and 3 of a new line kept, operator 2 taken off (TPXLINEMT_REQUIRED 0: the collection is the new set)
            decimal line = NewProvider();
            CrossReferenceCollection operators = new CrossReferenceCollection();
            operators.Add(new CrossReference(1, line, DateTime.Now, "TESTE", false));
            operators.Add(new CrossReference(2, line, DateTime.Now, "TESTE", true));
            operators.Add(new CrossReference(3, line, DateTime.Now, "TESTE", false));

            // Saves the set to the line; operator 2's entry sits between the two kept ones.
            new Linemt().AddTransportProvider(operators);

            // Both kept operators are saved, on either side of the deleted entry.
            Assert.Equal(2m, Convert.ToDecimal(Scalar("SELECT COUNT(1) FROM TRANSPORTPROVIDERSXLINEMT WHERE LM_ID = >>P0 AND TP_ID IN (1, 3)", line)));
        }

        [Fact]
        public void LineIntegrationRefusesTheSameRuleBetweenTwoLinesTwice()
        {
            decimal origin = NewProvider(), destination = NewProvider();
            // A factory, so each Add gets a fresh object with the same origin, destination,
            // directions and type.
            Func<LineIntegration> rule = () => new LineIntegration
            {
                LI_ORIG_TYPE = "L", LI_ORIG_LMID = origin, LI_ORIG_DIR = 1,
                LI_DEST_TYPE = "L", LI_DEST_LMID = destination, LI_DEST_DIR = 1,
                LI_INTEG_TYPE = 1, LI_STATUS = "A", LI_REGDATE = DateTime.Now, LI_REGUSER = "TESTE"
            };
            rule().Add();

            // The second Add throws with a message containing 'já existe' (already exists).
            Assert.Contains("já existe", Assert.ThrowsAny<Exception>(() => rule().Add()).Message);
            // The refused rule left no second row.
            Assert.Equal(1m, Convert.ToDecimal(Scalar("SELECT COUNT(1) FROM LINEINTEGRATION WHERE LI_ORIG_LMID = >>P0", origin)));
        }

        [Fact]
        public void SystemParametersAddUpdateAndReadValues()
        {
            string type = NewName(), code = NewName();
            // Stored as ab12 and read back as AB12, so the value comes back in upper case.
            SystemParameters.Add(type, code, "STRING", "ab12", "TESTE", "0");
            Assert.Equal("AB12", Settings.ReturnSPValue(code, type));

            SystemParameters.Update(type, code, "STRING", "cd34", "TESTE", "0");
            Assert.Equal("CD34", Settings.ReturnSPValue(code, type));
            // The reader for the type lists the code that was added.
            Assert.Equal(code, SystemParameters.GetSystemParametersReader(type).Rows[0]["SP_CODE"]);
        }

        [Fact]
        public void SequencesHandOutTheNextValue()
        {
            string name = NewName();
            // Value 41 with end 100 hands out 42.
            Run("INSERT INTO SEQUENCES (SEQ_NAME, SEQ_VALUE, SEQ_END) VALUES (>>P0, 41, 100)", name);
            Assert.Equal(42m, Sequence.NextValue(name));

            // The highest value among the rows the filter keeps, plus one.
            List<DBItem> rows = new List<DBItem> { new DBItem("SEQ_NAME", name, ItemType.String) };
            // The row with this name now holds 42, so the highest value plus one is 43.
            Assert.Equal(43m, Max.NextValue("SEQUENCES", "SEQ_VALUE", null, rows));

            // A control counter starts after the table's highest value, then counts on.
            string control = NewName();
            // The first value is computed from the table; the second call must count on from it.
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

            // Two rows per page, second page: of the three rows in zip order, only the third is
            // listed.
            ProviderNearZIPsCollection page = new ProviderNearZIPsCollection(2, 2, "WHERE PRV_ID = " + provider + " ORDER BY PNZ_ZIP");
            // CountList counts the page, while Count counts every row the filter matches.
            Assert.Equal(1, page.CountList());
            Assert.Equal(3, page.Count());
            Assert.Equal("01000003", page[0].PNZ_ZIP);
        }

        [Fact]
        public void TelephoneCollectionListsThePhonesOfTheProviderGiven()
        {
            decimal provider = NewProvider();
            // One phone of type 2 for the provider.
            Run("INSERT INTO PROVIDERTELEPHONES (PRV_ID, TT_ID, PRVTEL_SEQNBR, PRVTEL_AREACODE, PRVTEL_NUMBER, PRVTEL_STATUS) VALUES (>>P0, 2, 1, 13, '32221111', 'A')", provider);

            // marked obsolete as an error, so made through reflection
            Type collection = typeof(Telephone).Assembly.GetType("CYREVIA.Mercury.Library.Collections.TelephoneCollection");
            // The collection's constructor takes the Provider whose phones it lists.
            System.Collections.ICollection phones = (System.Collections.ICollection)Activator.CreateInstance(collection, new Provider(provider, "EMPRESA"));

            Assert.Equal("32221111", ((Telephone)Assert.Single(phones.Cast<object>())).Number);
        }

            [Fact]
        public void ParametersMissingFromTheTableComeFromSystemParametersXml()
        {
            // tests/Library.Tests/SystemParameters.xml lies beside the Library assembly.
            Assert.Equal("250", SystemParameters.IMPORTORDERMAXLENGTH);
            // An unknown type and code read as an empty string rather than throwing.
            Assert.Equal(string.Empty, Settings.ReturnSPValue(NewName(), NewName()));
        }

        [Fact]
        public void SequencesStopAtTheirEndOrWhenMissing()
        {
            string name = NewName();
            // A sequence whose value already equals its end has nothing left to hand out.
            Run("INSERT INTO SEQUENCES (SEQ_NAME, SEQ_VALUE, SEQ_END) VALUES (>>P0, 100, 100)", name);
            Assert.Contains("SEQUENCIA MÁXIMA", Assert.ThrowsAny<Exception>(() => Sequence.NextValue(name)).Message);
            Assert.Contains("Sequence não existe", Assert.ThrowsAny<Exception>(() => Sequence.NextValue(NewName())).Message);
        }

        /// <summary>A user with 100 inactive documents, D1 the oldest and D100 the newest.</summary>
        private decimal UserWithInactiveDocuments()
        {
            decimal user = NewProvider();
            Run("INSERT INTO USERS (USR_ID, USR_NAME, USR_STATUS, USR_REGUSER) VALUES (>>P0, 'ANA TESTE', 'A', 'TESTE')", user);
            // Documents D1 to D100 in sequence order, all inactive (I).
            for (int seq = 1; seq <= 100; seq++)
                Run("INSERT INTO USERDOCUMENTS (DT_ID, USR_ID, USRDOC_SEQNBR, USRDOC_NUMBER, USRDOC_STATUS) VALUES (1, >>P0, >>P1, >>P2, 'I')", user, seq, "D" + seq);
            return user;
        }

        [Fact]
        public void NewDocumentPastTheSequenceLimitKeepsTheLastInactiveDocuments()
        {
            decimal user = UserWithInactiveDocuments();

            // Adds document type 6, numbered NOVO, past the sequence limit.
            new User(user).AddDocuments(6, "NOVO");

            // the five newest stay, numbered 1 to 5 in their order, and the new one follows them
            Assert.Equal(6m, Convert.ToDecimal(Scalar("SELECT COUNT(1) FROM USERDOCUMENTS WHERE USR_ID = >>P0", user)));
            Assert.Equal(1m, Convert.ToDecimal(Scalar("SELECT USRDOC_SEQNBR FROM USERDOCUMENTS WHERE USR_ID = >>P0 AND USRDOC_NUMBER = 'D96'", user)));
            Assert.Equal(5m, Convert.ToDecimal(Scalar("SELECT USRDOC_SEQNBR FROM USERDOCUMENTS WHERE USR_ID = >>P0 AND USRDOC_NUMBER = 'D100'", user)));
            Assert.Equal(6m, Convert.ToDecimal(Scalar("SELECT USRDOC_SEQNBR FROM USERDOCUMENTS WHERE USR_ID = >>P0 AND USRDOC_NUMBER = 'NOVO'", user)));
        }

        [Fact]
        public void SequenceClearingWithoutATransactionKeepsTheLastInactiveDocuments()
        {
            decimal user = UserWithInactiveDocuments();

            // Clear (internal to the Library) with no transaction of the caller's
            object cleared = typeof(User).Assembly.GetType("CYREVIA.Mercury.Library.DataBase.Clear").GetMethod("OnlyLastSequences").Invoke(null, new object[] {
                "USERDOCUMENTS", 99m, 0m, null, new List<DBItem> { new DBItem("USR_ID", user) }, new DBItem("USRDOC_SEQNBR", null), null,
                new List<DBItem> { new DBItem("USRDOC_STATUS", "I") } });

            // Invoke returns the method's bool boxed, and it is true here.
            Assert.Equal(true, cleared);
            // Five rows are left and D100 ends at 5, the same result AddDocuments gives.
            Assert.Equal(5m, Convert.ToDecimal(Scalar("SELECT COUNT(1) FROM USERDOCUMENTS WHERE USR_ID = >>P0", user)));
            Assert.Equal(5m, Convert.ToDecimal(Scalar("SELECT USRDOC_SEQNBR FROM USERDOCUMENTS WHERE USR_ID = >>P0 AND USRDOC_NUMBER = 'D100'", user)));
        }

        [Fact]
        public void UserIsFoundByNameAndBirthDateWhenNoMotherOrDocumentIsGiven()
        {
            decimal user = NewProvider();
            string name = NewName();
            // A mother's name and a document are stored, yet the lookup below passes neither.
            Run("INSERT INTO USERS (USR_ID, USR_NAME, USR_NAMEMOTHER, USR_BIRTHDATE, USR_STATUS, USR_REGUSER) VALUES (>>P0, >>P1, 'MAE TESTE', >>P2, 'A', 'TESTE')", user, name, new DateTime(1980, 5, 17));
            // Document type 6 is numbered with the unique name, so it cannot match another user.
            Run("INSERT INTO USERDOCUMENTS (DT_ID, USR_ID, USRDOC_SEQNBR, USRDOC_NUMBER, USRDOC_STATUS) VALUES (6, >>P0, 1, >>P1, 'A')", user, name);

            // Passes an empty mother's name, 0 and an empty document, together with the birth date
            // and name.
            Assert.True(User.HaveUserforData(string.Empty, 0, string.Empty, new DateTime(1980, 5, 17), name));
        }

        [Fact]
        public void SlipNumberRestartsAtTheNewRangesFirstValueWhenTheRangeRunsOut()
        {
            // a cedente whose active range (from 5000) is one number short of NOSSONUMERO_FINAL (9999999999)
            decimal bank = NewProvider();
            Run("INSERT INTO CEDENTE (BK_ID, CED_ID, CED_CARTEIRA, CED_STATUS) VALUES (>>P0, 1, '18', 'A')", bank);
            Run(@"INSERT INTO NOSSONUMERO (BK_ID, NN_ID, NN_SEQINI, NN_SEQEND, NN_SEQVALUE, NN_STATUS, CED_CARTEIRA)
                  VALUES (>>P0, >>P0, 5000, 9999999999, 9999999998, 'A', '18')", bank);
            CYREVIA.Mercury.DataObjects.DataFieldCollection cedente = new CYREVIA.Mercury.DataObjects.DataFieldCollection();
            cedente.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.CedenteTd._BK_ID, bank);
            cedente.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.CedenteTd._CED_ID, 1m);

            // The payee's keys go in a DataFieldCollection, and the result wraps the NOSSONUMERO
            // fields in ReturnObject.
            CYREVIA.Mercury.DataObjects.OperationResult result = NossoNumero.ReturnNextNnSeqValue(cedente, "VTWEB", Instance.GetConnectionInfo(), 1);

            // the number handed out is the new range's first, the one its row holds
            Assert.True(result.IsValid);
            Assert.Equal(5000m, ((CYREVIA.Mercury.DataObjects.DataFieldCollection)result.ReturnObject)[CYREVIA.Mercury.DataObjects.TableDefinitions.NossoNumeroTd._NN_SEQVALUE]);
            // The active row itself was reset to 5000, so the next call continues from there.
            Assert.Equal(5000m, Convert.ToDecimal(Scalar("SELECT NN_SEQVALUE FROM NOSSONUMERO WHERE BK_ID = >>P0 AND NN_STATUS = 'A'", bank)));
        }

        [Fact]
        public void CedenteLoadedAndSavedKeepsItsStoredValues()
        {
            decimal bank = NewProvider();
            Run(@"INSERT INTO CEDENTE (BK_ID, CED_ID, CED_DESC, CED_OBS01, CED_INSTRUCT1, CED_ACEITE, CED_CARTEIRA, CED_STATUS, CED_REGUSER)
                  VALUES (>>P0, 1, 'CEDENTE TESTE', 'NAO RECEBER APOS O VENCIMENTO', 'PAGAVEL EM QUALQUER BANCO', 'N', '18', 'A', 'TESTE')", bank);
            Run(@"INSERT INTO NOSSONUMERO (BK_ID, NN_ID, NN_SEQINI, NN_SEQEND, NN_SEQVALUE, NN_STATUS, CED_CARTEIRA)
                  VALUES (>>P0, >>P0, 1, 9999, 1, 'A', '18')", bank);

            // Loads payee bank/1 and saves it back unchanged; the fields below must survive the
            // round trip.
            new Cedente((int)bank, 1).Update();

            Assert.Equal("CEDENTE TESTE", Scalar("SELECT CED_DESC FROM CEDENTE WHERE BK_ID = >>P0", bank));
            Assert.Equal("NAO RECEBER APOS O VENCIMENTO", Scalar("SELECT CED_OBS01 FROM CEDENTE WHERE BK_ID = >>P0", bank));
            Assert.Equal("PAGAVEL EM QUALQUER BANCO", Scalar("SELECT CED_INSTRUCT1 FROM CEDENTE WHERE BK_ID = >>P0", bank));
            Assert.Equal("A", Scalar("SELECT CED_STATUS FROM CEDENTE WHERE BK_ID = >>P0", bank));
        }

        [Fact]
        public void ProviderApplicationsRemovedInTheCallersTransactionComeBackWhenItRollsBack()
        {
            decimal provider = NewProvider();
            Run("INSERT INTO PROVXPROVTYPESXAPPS (PRV_ID, PRVT_CODE, ISS_ID, APP_ID, PRVPRVTAPP_STATUS) VALUES (>>P0, 'R', 1, 1, 'A')", provider);

            // An open transaction is handed to RemoveFromProvider.
            Transaction transaction = new Transaction(Instance.CreateDatabase());
            Application.RemoveFromProvider(provider, "R", "TESTE", transaction);
            // The rollback can only bring the row back if the removal ran inside that transaction.
            transaction.Rollback();

            Assert.Equal("A", Scalar("SELECT PRVPRVTAPP_STATUS FROM PROVXPROVTYPESXAPPS WHERE PRV_ID = >>P0", provider));
        }

        [Fact]
        public void ProviderAccountKeepsTheCentsOfALargeBalance()
        {
            decimal provider = NewProvider();
            // The balance 123456.78 is the credit 124456.83 minus the debit 1000.05, with cents on
            // six-digit amounts.
            Run("INSERT INTO RECHARGEPROVIDERACCOUNTMT (PRV_ID, RPAM_DEBIT, RPAM_CREDIT, RPAM_SALDO) VALUES (>>P0, 1000.05, 124456.83, 123456.78)", provider);

            Account account = new Provider(provider, "EMPRESA").Account;
            // All three values are read through Provider.Account with their cents intact.
            Assert.Equal(new[] { 123456.78m, 1000.05m, 124456.83m }, new[] { account.RPAM_SALDO, account.RPAM_DEBIT, account.RPAM_CREDIT });
        }

        [Fact]
        public void TwoCreditsToOneUsersAccountAtOnceBothCount()
        {
            // an account of 100; a credit of 5 runs while a credit of 10 waits uncommitted in another transaction
            decimal user = NewProvider();
            // The account starts at 100.
            Run("INSERT INTO USERACCOUNTMT (USRA_ID, USR_ID, USRA_DEBIT, USRA_CREDIT, USRA_AMOUNT, USRA_STATUS) VALUES (>>P0, >>P0, 0, 100, 100, 'A')", user);
            Transaction first = new Transaction(Instance.CreateDatabase());
            // The first credit, of 10, is left uncommitted.
            new UserAccountMt().Credit(first, user, 10, 1, null, "TESTE");
            // The second credit, of 5, runs on another thread with its own transaction and commits
            // as soon as it is done.
            System.Threading.Tasks.Task second = System.Threading.Tasks.Task.Run(() =>
            {
                Transaction transaction = new Transaction(Instance.CreateDatabase());
                new UserAccountMt().Credit(transaction, user, 5, 1, null, "TESTE");
                transaction.Commit();
            });
            // The pause lets the second credit start while the first is still open.
            System.Threading.Thread.Sleep(1000);
            first.Commit();
            second.Wait();

            // 115 = 100 + 10 + 5, so neither credit overwrote the other.
            Assert.Equal(115m, Convert.ToDecimal(Scalar("SELECT USRA_AMOUNT FROM USERACCOUNTMT WHERE USR_ID = >>P0", user)));
        }

        [Fact]
        public void UnblockTakesAHotlistedCardBackToActive()
        {
            decimal serial = NewSerial();
            AddCard(serial, serial);
            // The card is hotlisted (H), with second-copy tax '0'.
            Run("UPDATE CARDS SET CRD_STATUS = 'H', CRD_SECONDCOPYTAX = '0' WHERE ISS_ID = 1 AND CD_ID = 4 AND CRD_SNR = >>P0", serial);

            // Unblocking must reactivate both the card and its user link.
            new Card(1, 4, serial).Unblock();
            Assert.Equal("A", Scalar("SELECT CRD_STATUS FROM CARDS WHERE ISS_ID = 1 AND CD_ID = 4 AND CRD_SNR = >>P0", serial));
            Assert.Equal("A", Scalar("SELECT CRDUSR_STATUS FROM CARDSXUSERS WHERE ISS_ID = 1 AND CD_ID = 4 AND CRD_SNR = >>P0", serial));
        }

        [Fact]
        public void BookingAndCancellingASlotMovesItsCountUpAndBackDown()
        {
            // a slot of hour 08:00 (SHO_ID 1, db/914_transportproviders_rows.sql) today, 3 of its 10 places booked
            decimal slot = NewProvider();
            // Places 10, with 3 booked; UT_ID reuses the slot id.
            Run("INSERT INTO DATASCHEDULEDHOURS (DSH_ID, SHO_ID, UT_ID, DSH_DATE, DSH_QTMAX, DSH_QTCAD, DSH_STATUS) VALUES (>>P0, 1, >>P0, >>P1, 10, 3, 'A')",
                slot, DateTime.Today.AddHours(8));

            // Booked by hour text and a yyyy-MM-dd date, which takes the count from 3 to 4.
            DataScheduledHours.UpdateNumberOfCads("08:00", DateTime.Today.ToString("yyyy-MM-dd"), slot);
            Assert.Equal(4m, Convert.ToDecimal(Scalar("SELECT DSH_QTCAD FROM DATASCHEDULEDHOURS WHERE DSH_ID = >>P0", slot)));

            // Cancelling takes the count back to 3.
            DataScheduledHours.SubtractNumberOfCads(slot, slot);
            Assert.Equal(3m, Convert.ToDecimal(Scalar("SELECT DSH_QTCAD FROM DATASCHEDULEDHOURS WHERE DSH_ID = >>P0", slot)));
        }

        [Fact]
        public void RechargeInfoBecomesAUserWithACard()
        {
            decimal provider = NewProvider(), ri = NewProvider();
            // The CPF is the id zero-padded to 11 digits; for example, 42 gives 00000000042.
            string cpf = ri.ToString("00000000000");
            Run("INSERT INTO PROVIDERS (PRV_ID, PRV_SHORTDESC, PRV_STATUS, PRV_REGDATE) VALUES (>>P0, 'EMPRESA', 'A', SYSDATE)", provider);
            Run("INSERT INTO RECHARGEINFO (RI_ID, PRV_ID, RI_STATUS, RI_REGDATE, RI_REGUSER) VALUES (>>P0, >>P1, 'A', SYSDATE, 'TESTE')", ri, provider);
            // The staff row holds the person's data, with document type 6 carrying that CPF.
            Run(@"INSERT INTO RECHARGEINFOSTAFFS (RI_ID, RISTF_ID, PRV_ID, DT_ID, RISTF_NAME, RISTF_NAMEMOTHER, RISTF_BIRTHDATE, RISTF_DOCNBR, RISTF_STATUS, RISTF_REGDATE, RISTF_EMAIL)
                  VALUES (>>P0, 1, >>P1, 6, 'ANA TESTE', 'MAE TESTE', SYSDATE, >>P2, 'A', SYSDATE, 'ana@127.0.0.1')", ri, provider, cpf);

            new ProcessRechargeInfoToUser().StartService();

            // The job writes the new user's id into the recharge info.
            object user = Scalar("SELECT USR_ID FROM RECHARGEINFO WHERE RI_ID = >>P0", ri);
            Assert.Equal("ANA TESTE", Scalar("SELECT USR_NAME FROM USERS WHERE USR_ID = >>P0", user));
            Assert.Equal(user, Scalar("SELECT USR_ID FROM USERDOCUMENTS WHERE DT_ID = 6 AND USRDOC_NUMBER = >>P0", cpf));
            // The new user has one card link of type 4 in status T.
            Assert.Equal(1m, Convert.ToDecimal(Scalar("SELECT COUNT(1) FROM CARDSXUSERS WHERE USR_ID = >>P0 AND CD_ID = 4 AND CRDUSR_STATUS = 'T'", user)));
            // The staff row's card generation status ends in A.
            Assert.Equal("A", Scalar("SELECT RISTF_STATUSGENERATIONCARD FROM RECHARGEINFOSTAFFS WHERE RI_ID = >>P0", ri));
            Assert.Equal("C", RunStatus("Fim de processamento - RI_ID = " + ri));
        }

        [Fact]
        public void RechargeInfoSecondCopyTransfersTheOldCardsCredit()
        {
            decimal id = NewProvider();
            Run("INSERT INTO PROVIDERS (PRV_ID, PRV_SHORTDESC, PRV_STATUS, PRV_REGDATE) VALUES (>>P0, 'EMPRESA', 'A', SYSDATE)", id);
            Run("INSERT INTO RECHARGEINFO (RI_ID, PRV_ID, USR_ID, RI_STATUS, RI_REGDATE, RI_REGUSER) VALUES (>>P0, >>P0, >>P0, 'A', SYSDATE, 'TESTE')", id);
            // The staff row has card generation status S, the second-copy case.
            Run("INSERT INTO RECHARGEINFOSTAFFS (RI_ID, RISTF_ID, PRV_ID, RISTF_NAME, RISTF_STATUS, RISTF_STATUSGENERATIONCARD) VALUES (>>P0, 1, >>P0, 'ANA TESTE', 'A', 'S')", id);
            Run("INSERT INTO CARDORDERMT (COM_ID, PRV_ID, COM_DATE, COM_STATUS, COM_RECSTAT) VALUES (>>P0, >>P0, SYSDATE, 'P', 'A')", id);
            // A pending card order with one item in T for user type 5.
            Run("INSERT INTO CARDORDERDT (COM_ID, COD_SEQNBR, RI_ID, ISS_ID, CD_ID, UT_ID, CTE_ID, COD_STATUS) VALUES (>>P0, 1, >>P0, 1, 4, 5, 1, 'T')", id);
            // The old card, cancelled, holds 12.50 on application 130 (AF_ID 5, CAF_VALUE: db/913_providerconditions_rows.sql).
            AddCard(id, id);
            Run("UPDATE CARDSXUSERS SET CRDUSR_STATUS = 'I' WHERE USR_ID = >>P0", id);
            Run("UPDATE CARDIMAGESXAPPLICATIONS SET APP_ID = 130 WHERE USR_ID = >>P0", id);
            Run("UPDATE CARDSXUSERSXAPPLICATIONS SET APP_ID = 130 WHERE USR_ID = >>P0", id);
            Run("INSERT INTO CARDBALANCE (ISS_ID, CD_ID, CRD_SNR, USR_ID, CI_ID, APP_ISS_ID, APP_ID, CIAPP_SEQNBR, CB_LASTTSN, CB_PURSEAVALUE) VALUES (1, 4, >>P0, >>P0, 1, 1, 130, 1, 7, 12.5)", id);

            new ProcessRechargeInfoToUser().StartService();

            object image = Scalar("SELECT CI_ID FROM CARDSXUSERS WHERE USR_ID = >>P0 AND CRDUSR_STATUS = 'T'", id);
            // The new card link is on image 2, next to the old image 1.
            Assert.Equal(2m, Convert.ToDecimal(image));
            // A credit transfer in W runs from the old image's application 130 to the new image.
            Assert.Equal("W", Scalar("SELECT CTS_CODE FROM CREDITTRANSFER WHERE USR_ID_ORIG = >>P0 AND CI_ID_ORIG = 1 AND APP_ID_ORIG = 130 AND CI_ID_DST = >>P1", id, image));
        }

        [Fact]
        public void RechargeInfoSecondCopyTakesThePendingOrdersOfTheBlockedCard()
        {
            decimal id = NewProvider();
            Run("INSERT INTO PROVIDERS (PRV_ID, PRV_SHORTDESC, PRV_STATUS, PRV_REGDATE) VALUES (>>P0, 'EMPRESA', 'A', SYSDATE)", id);
            Run("INSERT INTO RECHARGEINFO (RI_ID, PRV_ID, USR_ID, RI_STATUS, RI_REGDATE, RI_REGUSER) VALUES (>>P0, >>P0, >>P0, 'A', SYSDATE, 'TESTE')", id);
            Run("INSERT INTO RECHARGEINFOSTAFFS (RI_ID, RISTF_ID, PRV_ID, RISTF_NAME, RISTF_STATUS, RISTF_STATUSGENERATIONCARD) VALUES (>>P0, 1, >>P0, 'ANA TESTE', 'A', 'S')", id);
            Run("INSERT INTO CARDORDERMT (COM_ID, PRV_ID, COM_DATE, COM_STATUS, COM_RECSTAT) VALUES (>>P0, >>P0, SYSDATE, 'P', 'A')", id);
            Run("INSERT INTO CARDORDERDT (COM_ID, COD_SEQNBR, RI_ID, ISS_ID, CD_ID, UT_ID, CTE_ID, COD_STATUS) VALUES (>>P0, 1, >>P0, 1, 4, 5, 1, 'T')", id);
            AddCard(id, id);
            Run("UPDATE CARDSXUSERS SET CRDUSR_STATUS = 'I' WHERE USR_ID = >>P0", id);
            // a recharge of the holder's not yet tied to a card
            Run(@"INSERT INTO RECHARGEORDERDT (PRV_ID, ROM_TRANID, ROM_SEQNBR, ROD_SEQNBR, APP_ISS_ID, APP_ID, ROD_AMOUNT, ROD_CREDITS, ROD_STATUS, RI_ID)
                  VALUES (>>P0, >>P0, 1, 1, 1, 1, 25, 25, '0', >>P0)", id);

            new ProcessRechargeInfoToUser().StartService();

            // both go to the new card, not to the blocked one
            decimal card = Convert.ToDecimal(Scalar("SELECT CRD_SNR FROM CARDSXUSERS WHERE USR_ID = >>P0 AND CRDUSR_STATUS = 'T'", id));
            // The recharge item is now on the new card.
            Assert.Equal(card, Convert.ToDecimal(Scalar("SELECT CRD_SNR FROM RECHARGEORDERDT WHERE PRV_ID = >>P0 AND ROM_TRANID = >>P0", id)));
            // So is the card order's item.
            Assert.Equal(card, Convert.ToDecimal(Scalar("SELECT CRD_SNR FROM CARDORDERDT WHERE COM_ID = >>P0", id)));
        }

        [Fact]
        public void CardUpdateAddsANewApplicationWithTheSettingsOfItsOwnTemplate()
        {
            // the new application in two templates, the one asked for (tag 2) entered after another (tag 1)
            decimal serial = NewSerial(), app = NewSerial(), template = NewProvider();
            AddCard(serial, serial);
            Run("INSERT INTO CARDTEMPLATESXAPPLICATIONS (CTE_ID, ISS_ID, APP_ID, TG_ID) VALUES (>>P0 - 1, 1, >>P1, 1)", template, app);
            // The template asked for gives tag 2, and the other template, template − 1, gives tag
            // 1.
            Run("INSERT INTO CARDTEMPLATESXAPPLICATIONS (CTE_ID, ISS_ID, APP_ID, TG_ID) VALUES (>>P0, 1, >>P1, 2)", template, app);

            // Adds application app with CTE_ID template.
            new Card(1, 4, serial).Update(serial, new[] { new CardApplication { APP_ID = app, ISS_ID = 1, CTE_ID = template } }, "TESTE");

            // Tag 2 shows the settings came from the template asked for, not from the other one.
            Assert.Equal(2m, Convert.ToDecimal(Scalar("SELECT TG_ID FROM CARDIMAGESXAPPLICATIONS WHERE USR_ID = >>P0 AND APP_ID = >>P1", serial, app)));
        }

        [Fact]
        public void TransferOfANegativeItemCreditsTheOriginCardOnItsOwnApplicationImage()
        {
            // application 1.1 at image sequence 2 on the origin card, at 1 on the destination
            decimal origin = NewSerial(), destination = NewSerial();
            AddCard(origin, origin);
            AddCard(destination, destination);
            Run("UPDATE CARDIMAGESXAPPLICATIONS SET CIAPP_SEQNBR = 2 WHERE USR_ID = >>P0", origin);
            // Both the image row and the card-user row move to sequence 2.
            Run("UPDATE CARDSXUSERSXAPPLICATIONS SET CIAPP_SEQNBR = 2 WHERE USR_ID = >>P0", origin);
            CardTransfer transfer = new CardTransfer { OriginCard = new Card(1, 4, origin) };
            // A purse item of −500, of type A, for application 1.1.
            transfer.PurseCards.Add(new PurseCard(PurseType.A, -500, DateTime.Today, 1, 1, 1, 1, 0, 0));

            Transaction transaction = new Transaction(Instance.CreateDatabase());
            // Releasing to the destination credits the origin card back, since the item is
            // negative.
            transfer.ReleaseTransferCredit("TESTE", new Card(1, 4, destination), transaction);
            transaction.Commit();

            // The origin's credit (C) account row uses sequence 2, the origin's own, not the
            // destination's 1.
            Assert.Equal(2m, Convert.ToDecimal(Scalar("SELECT CIAPP_SEQNBR FROM CARDACCOUNT WHERE CRD_SNR = >>P0 AND CAC_TYPE = 'C'", origin)));
            // The origin's card-user application points at that same account sequence.
            Assert.Equal(2m, Convert.ToDecimal(Scalar("SELECT CRDUSRAPP_CACSEQNBR FROM CARDSXUSERSXAPPLICATIONS WHERE CRD_SNR = >>P0", origin)));
        }

        [Fact]
        public void ReleaseOrderReleasesTheCardAndRechargeOrdersOfAPurchase()
        {
            decimal provider = NewProvider(), order = NewProvider();
            AddRechargeOrder(provider, order, order);
            Run("INSERT INTO CARDORDERMT (COM_ID, PRV_ID, COM_DATE, COM_STATUS, COM_RECSTAT) VALUES (>>P0, >>P1, SYSDATE, 'P', 'A')", order, provider);
            Run("INSERT INTO ORDERMT (OD_ID, PRV_ID, OD_DATE, OD_STATUS) VALUES (>>P0, >>P1, SYSDATE, 'P')", order, provider);
            Run("INSERT INTO ORDERDETAIL (ODDT_ID, OD_ID, ODT_ID, ODDT_ORDER_ID) VALUES (>>P0, >>P0, 1, >>P0)", order);
            // Two details of the purchase, types 1 and 2, both point at the id order: the card
            // order and the recharge order.
            Run("INSERT INTO ORDERDETAIL (ODDT_ID, OD_ID, ODT_ID, ODDT_ORDER_ID) VALUES (>>P0 + 1, >>P0, 2, >>P0)", order);

            new ProcessReleaseOrder(order).StartService();

            Assert.Equal("Q", Scalar("SELECT OD_STATUS FROM ORDERMT WHERE OD_ID = >>P0", order));
            Assert.Equal("Q", Scalar("SELECT COM_STATUS FROM CARDORDERMT WHERE COM_ID = >>P0", order));
            // The original recharge order (sequence 1) is marked M, and a copy at sequence 2 is
            // released in Q.
            Assert.Equal("M", Scalar("SELECT ROM_RECSTAT FROM RECHARGEORDERMT WHERE PRV_ID = >>P0 AND ROM_TRANID = >>P1 AND ROM_SEQNBR = 1", provider, order));
            Assert.Equal("Q", Scalar("SELECT ROM_STATUS FROM RECHARGEORDERMT WHERE PRV_ID = >>P0 AND ROM_TRANID = >>P1 AND ROM_SEQNBR = 2", provider, order));
            // Its card account row holds the 25 as text, under key3 '2', the new sequence.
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
            // Walks up from the test binaries to the folder holding
            // config/OrderReleaseMessages.txt, as Root does with another marker.
            while (!File.Exists(Path.Combine(root, "config", "OrderReleaseMessages.txt")))
                root = Path.GetDirectoryName(root.TrimEnd('/'));

            // The condition on ROM.PRV_ID limits the orders the job releases to this provider's.
            new OrderReleaseProcess(Path.Combine(root, "config"), "OrderReleaseMessages.txt") { FilterOrderListPay = " AND ROM.PRV_ID = " + provider }.StartService();

            Assert.Equal("Q", Scalar("SELECT ROM_STATUS FROM RECHARGEORDERMT WHERE PRV_ID = >>P0 AND ROM_TRANID = >>P1", provider, order));
            Assert.Equal("25", Scalar("SELECT CAC_TRANVALUE FROM CARDACCOUNT WHERE CRD_SNR = >>P0", order));
            // The release mail goes to the provider's email type 2 under the subject Pedido
            // <order> liberado.
            Assert.Equal("EMPRESA@127.0.0.1", Scalar("SELECT UPPER(SMA_TO) FROM SENDMAILS WHERE UPPER(SMA_SUBJECT) = UPPER(>>P0)", "Pedido " + order + " liberado"));
            // numbered past the seeded mails 340 to 342 (db/933_webproducts_rows.sql)
            Assert.True(Convert.ToDecimal(Scalar("SELECT SMA_ID FROM SENDMAILS WHERE UPPER(SMA_SUBJECT) = UPPER(>>P0)", "Pedido " + order + " liberado")) > 342);
            Assert.Equal("C", RunStatus("Liberando pedido - " + order));
        }

        [Fact]
        public void CardOrderReleaseReleasesEveryRechargeOrderOfTheCardOrder()
        {
            // a card order with all its cards made (none asked) holding two paid recharge orders
            decimal provider = NewProvider(), order = NewProvider();
            Run("INSERT INTO PROVIDERS (PRV_ID, PRV_SHORTDESC, PRV_STATUS, PRV_REGDATE) VALUES (>>P0, 'EMPRESA', 'A', SYSDATE)", provider);
            AddRechargeOrder(provider, order, order);
            AddRechargeOrder(provider, order + 1, order + 1);
            // Both recharge orders of the provider are tied to the card order and given a
            // registration date.
            Run("UPDATE RECHARGEORDERMT SET COM_ID = >>P0, ROM_REGDATE = SYSDATE WHERE PRV_ID = >>P1", order, provider);
            Run("INSERT INTO CARDORDERMT (COM_ID, COM_SEQNBR, PRV_ID, COM_DATE, COM_STATUS, COM_RECSTAT, COM_QUANTITY) VALUES (>>P0, 1, >>P1, SYSDATE, 'P', 'A', 0)", order, provider);

            Transaction transaction = new Transaction(Instance.CreateDatabase());
            // Release returns true and works inside the caller's transaction, which is committed
            // below.
            Assert.True(new CardOrdermt().Release(transaction, order, DateTime.Now, "TESTE"));
            transaction.Commit();

            Assert.Equal("Q", Scalar("SELECT COM_STATUS FROM CARDORDERMT WHERE COM_ID = >>P0", order));
            // Each recharge order is released in place and keeps RECSTAT A, unlike
            // ProcessReleaseOrder, which marks the original M.
            Assert.Equal("Q", Scalar("SELECT ROM_STATUS FROM RECHARGEORDERMT WHERE PRV_ID = >>P0 AND ROM_TRANID = >>P1 AND ROM_RECSTAT = 'A'", provider, order));
            Assert.Equal("Q", Scalar("SELECT ROM_STATUS FROM RECHARGEORDERMT WHERE PRV_ID = >>P0 AND ROM_TRANID = >>P1 AND ROM_RECSTAT = 'A'", provider, order + 1));
        }

        [Fact]
        public void RechargeOrderDetailsOfACardCarryOnlyTheirOwnProvidersHeader()
        {
            // two providers' orders under the same transaction and sequence number, the item on the first one's
            decimal provider = NewProvider(), tran = NewProvider(), serial = NewSerial();
            // The receipt number equals the provider id, so a returned row shows whose header it
            // carries.
            foreach (decimal prv in new[] { provider, provider + 1 })
                Run(@"INSERT INTO RECHARGEORDERMT (PRV_ID, ROM_TRANID, ROM_SEQNBR, ROM_DATE, ROM_RECEIPTNBR, ROM_RECSTAT, ROM_STATUS, ROM_TYPE)
                      VALUES (>>P0, >>P1, 1, SYSDATE, >>P0, 'A', 'D', 'VTW')", prv, tran);
            Run(@"INSERT INTO RECHARGEORDERDT (PRV_ID, ROM_TRANID, ROM_SEQNBR, ROD_SEQNBR, ISS_ID, CD_ID, CRD_SNR, APP_ISS_ID, APP_ID, ROD_AMOUNT, ROD_CREDITS, ROD_STATUS)
                  VALUES (>>P0, >>P1, 1, 1, 1, 4, >>P2, 1, 1, 25, 25, '0')", provider, tran, serial);

            // The query is formatted with the provider, issuer 1, card type 4 and the serial.
            System.Data.DataTable rows = new SqlQuery(Instance.CreateDatabase(), string.Format(
                DataObjects.QueryDictionaries.RechargeOrderQd.qRechargeOrderDetailsList, provider, 1, 4, serial)).ExecuteDataTable();
            // The rows are removed before asserting, so the order number's rows do not reach other
            // queries.
            Run("DELETE FROM RECHARGEORDERDT WHERE ROM_TRANID = >>P0", tran);
            Run("DELETE FROM RECHARGEORDERMT WHERE ROM_TRANID = >>P0", tran);

            // A single row, carrying the first provider's header.
            Assert.Equal(provider, Convert.ToDecimal(Assert.Single(rows.Rows.Cast<System.Data.DataRow>())["ROM_RECEIPTNBR"]));
        }

        [Fact]
        public void RechargeOrdersOfAProviderListedByUserNameAreOnlyThatUsersOrders()
        {
            // two open orders of the provider, one for ANA's staff row and one for BIA's
            decimal provider = NewProvider(), ana = NewProvider(), bia = ana + 1;
            foreach (decimal id in new[] { ana, bia })
            {
                Run("INSERT INTO USERS (USR_ID, USR_NAME, USR_STATUS) VALUES (>>P0, >>P1, 'A')", id, id == ana ? "ANA TESTE" : "BIA TESTE");
                Run("INSERT INTO RECHARGEINFO (RI_ID, PRV_ID, USR_ID, RI_STATUS, RI_REGDATE, RI_REGUSER) VALUES (>>P0, >>P1, >>P0, 'A', SYSDATE, 'TESTE')", id, provider);
                Run(@"INSERT INTO RECHARGEORDERMT (PRV_ID, ROM_TRANID, ROM_SEQNBR, ROM_DATE, ROM_RECEIPTNBR, ROM_ADMINTAX, ROM_RECSTAT, ROM_STATUS, ROM_TYPE)
                      VALUES (>>P0, >>P1, 1, SYSDATE, >>P1, 0, 'A', 'N', 'VTW')", provider, id);
                Run(@"INSERT INTO RECHARGEORDERDT (PRV_ID, ROM_TRANID, ROM_SEQNBR, ROD_SEQNBR, APP_ISS_ID, APP_ID, ROD_AMOUNT, ROD_CREDITS, ROD_STATUS, RI_ID)
                      VALUES (>>P0, >>P1, 1, 1, 1, 1, 25, 25, '0', >>P1)", provider, id);
            }

            // The search text 'ana' is given in lower case and matched against ANA TESTE.
            System.Data.DataTable rows = new RechargeOrderMt().ListByPrvId(provider, "ana", "-1", 1, 10, false).dataTable;
            Run("DELETE FROM RECHARGEORDERDT WHERE PRV_ID = >>P0", provider);
            Run("DELETE FROM RECHARGEORDERMT WHERE PRV_ID = >>P0", provider);
            Run("DELETE FROM RECHARGEINFO WHERE PRV_ID = >>P0", provider);
            Run("DELETE FROM USERS WHERE USR_ID IN (>>P0, >>P1)", ana, bia);

            // Only ANA's order (ROM_TRANID = ana) is listed.
            Assert.Equal(ana, Convert.ToDecimal(Assert.Single(rows.Rows.Cast<System.Data.DataRow>())["ROM_TRANID"]));
        }

        [Fact]
        public void RemovingACardLeavesTheCardSummaryAtTheRemainingCardsValue()
        {
            DataObjects.SessionBuyList cart = new DataObjects.SessionBuyList();
            cart.SessionCardOrderMt.SessionCardOrderDt.Add(new DataObjects.SessionCardOrderDt(1, 0, 0, 0, 0, 0, 0, 0, 10m, "A", false, false, 0));
            cart.SessionCardOrderMt.SessionCardOrderDt.Add(new DataObjects.SessionCardOrderDt(2, 0, 0, 0, 0, 0, 0, 0, 15m, "B", false, false, 0));
            // Two card items of 10 and 15, with one card-order summary of 25.
            cart.SessionOrderDetail.Add(new DataObjects.SessionOrderDetail(DataObjects.OrderDetailType.Type.PedidoCartao, 25m));

            Assert.True(cart.RemoveCardOrder(1).IsValid);
            // The summary drops to the remaining 15.
            Assert.Equal(15m, Assert.Single(cart.SessionOrderDetail).OrderDtValue);
            Assert.True(cart.RemoveCardOrder(2).IsValid);
            // With no card left, the summary line is removed rather than kept at 0.
            Assert.Empty(cart.SessionOrderDetail);
        }

        [Fact]
        public void HotlistBatchPutsCardsOnAndTakesThemOffTheHotList()
        {
            decimal serial = NewSerial(), reason = NewProvider();
            Run("INSERT INTO USERS (USR_ID, USR_NAME, USR_STATUS) VALUES (>>P0, 'ANA TESTE', 'A')", serial);
            AddCard(serial, serial);
            // A reason that reactivates cards after 30 days.
            AddReason(reason, 30);
            AddReason(99, 0);
            Run("INSERT INTO ORDERMT (OD_ID, PRV_ID, OD_DATE, OD_STATUS) VALUES (>>P0, 1, SYSDATE, 'P')", serial);
            // An attendance of kind 29 on the card, carrying the order whose status the removal
            // changes.
            Run("INSERT INTO CC_ATENDIMENTO (CC_ID, CC_DATAHORA, CTA_ID, USR_ID, ISS_ID, CD_ID, CRD_SNR, OD_ID, CC_STATUS) VALUES (>>P0, SYSDATE, 29, >>P0, 1, 4, >>P0, >>P0, 'A')", serial);
            // missing names card serial 0, which has no row.
            string card = Card.FormatCard(1, 4, serial), missing = Card.FormatCard(1, 4, 0);
            int ok, failed, total;
            string failedCards;

            // Returns ok 1, failed 1 and total 2; each failed card is listed followed by '|'.
            HotlistBatch.InsereHotList(new[] { card, missing }, reason.ToString(), "TESTE", out ok, out failed, out total, out failedCards);
            Assert.Equal(new object[] { 1, 1, 2, missing + "|" }, new object[] { ok, failed, total, failedCards });
            Assert.Equal("H", Scalar("SELECT CRD_STATUS FROM CARDS WHERE ISS_ID = 1 AND CD_ID = 4 AND CRD_SNR = >>P0", serial));
            System.Data.DataRow hotlisted = HotlistBatch.ReturnHotList(1, 4, serial).Rows[0];
            Assert.Equal(reason, Convert.ToDecimal(hotlisted["HLR_ID"]));
            // The reactivation date is 30 days from today, taken from the reason's day count.
            Assert.Equal(DateTime.Today.AddDays(30), Convert.ToDateTime(hotlisted["HLS_REACTIVATIONDATE"]).Date);
            // The R list, filtered to this card, shows it.
            Assert.Equal(1, HotlistBatch.alimentaGridBatch("R", " AND CRD.CRD_SNR = " + serial, 0).Rows.Count);

            // Another reason only moves the card's hot-list row to it; reason 99 takes the card off.
            HotlistBatch.RetiraHotList(new[] { card }, reason.ToString(), "TESTE", out ok, out failed, out total, out failedCards);
            Assert.Equal(1, ok);
            HotlistBatch.RetiraHotList(new[] { card }, "99", "TESTE", out ok, out failed, out total, out failedCards);
            // failedCards is empty when no card fails.
            Assert.Equal(new object[] { 1, 0, 1, "" }, new object[] { ok, failed, total, failedCards });
            Assert.Equal("A", Scalar("SELECT CRDUSR_STATUS FROM CARDSXUSERS WHERE ISS_ID = 1 AND CD_ID = 4 AND CRD_SNR = >>P0", serial));
            Assert.Equal(99m, Convert.ToDecimal(Scalar("SELECT HLR_ID FROM HOTLISTSINGLE WHERE ISS_ID = 1 AND CD_ID = 4 AND CRD_SNR = >>P0", serial)));
            // The order of the card's last attendance of kind 29 is set I.
            Assert.Equal("I", Scalar("SELECT OD_STATUS FROM ORDERMT WHERE OD_ID = >>P0", serial));
        }

        [Fact]
        public void RemotePrinterBatchIsMadeSentRefreshedAndCancelled()
        {
            decimal serial = NewSerial(), provider = NewProvider();
            Run("INSERT INTO PROVIDERS (PRV_ID, PRV_DESC, PRV_SHORTDESC, PRV_STATUS, PRV_REGDATE) VALUES (>>P0, 'POSTO TESTE', 'POSTO', 'A', SYSDATE)", provider);
            Run("INSERT INTO USERS (USR_ID, USR_NAME, USR_STATUS) VALUES (>>P0, 'ANA TESTE', 'A')", serial);
            // The user has type 5.
            Run("INSERT INTO USERSXUSERTYPES (USR_ID, UT_ID, USRUT_SEQNBR, USRUT_STATUS) VALUES (>>P0, 5, 1, 'A')", serial);
            Run("INSERT INTO RECHARGEINFO (RI_ID, PRV_ID, USR_ID, RI_STATUS, RI_REGDATE, RI_REGUSER) VALUES (>>P0, >>P1, >>P0, 'A', SYSDATE, 'TESTE')", serial, provider);
            AddCard(serial, serial);
            // The card is in status T.
            Run("UPDATE CARDS SET CRD_STATUS = 'T' WHERE ISS_ID = 1 AND CD_ID = 4 AND CRD_SNR = >>P0", serial);
            decimal quantity;
            string expired = null;

            // A batch for provider with serial range serial to serial; quantity returns how many
            // cards it took.
            decimal batch = RemotePrinterCards_Batch.CreateBatch("TESTE", out quantity, provider, -1, serial, serial, null, null, null, null, 1,
                provider.ToString(), null, null, null, null, -1, RemotePrinterCards_Batch.HotList_Status.All, 10, null, null, "1", ref expired);
            Assert.Equal(1m, quantity);
            Assert.Equal(provider, Convert.ToDecimal(Scalar("SELECT PRV_ID FROM REMOTEPRINTERCARDS_BATCHXPRV WHERE RPCB_ID = >>P0", batch)));

            // Sends the batch with 1 as its selected order.
            RemotePrinterCards_Batch.Send_Batch_ToPrint(batch, 1, "TESTE");
            Assert.Equal("W", new RemotePrinterCards_Batch(batch).RPCB_STATUS);
            Assert.Equal("1", Scalar("SELECT RPCB_SELECTEDORDERBY FROM REMOTEPRINTERCARDS_BATCH WHERE RPCB_ID = >>P0", batch));
            Assert.Equal(provider, Convert.ToDecimal(Scalar(@"SELECT P.PRV_ID FROM REMOTEPRINTERCARDSXBATCH X
                JOIN REMOTEPRINTERCARDS_BATCHXPRV P ON P.RPCBPRV_ID = X.RPCBPRV_ID WHERE X.RPCB_ID = >>P0", batch)));
            Assert.Equal("W", Scalar("SELECT RPC.RPC_STATUS FROM REMOTEPRINTERCARDS RPC JOIN REMOTEPRINTERCARDSXBATCH X ON X.RPC_ID = RPC.RPC_ID WHERE X.RPCB_ID = >>P0", batch));

            // The printer (outside the sources) fails the card: the batch ends in error, is sent again, then its reprint cancelled.
            Run("UPDATE REMOTEPRINTERCARDS SET RPC_STATUS = 'E' WHERE CRD_SNR = >>P0", serial);
            // The card's E puts the concluded batch in E.
            RemotePrinterCards_Batch.Refresh_Concluded_Batch_Status();
            Assert.Equal("E", new RemotePrinterCards_Batch(batch).RPCB_STATUS);
            RemotePrinterCards_Batch.Reprint_Batch(batch);
            // Reprinting puts the card back in W.
            Assert.Equal("W", Scalar("SELECT RPC_STATUS FROM REMOTEPRINTERCARDS WHERE CRD_SNR = >>P0", serial));
            Run("UPDATE REMOTEPRINTERCARDS SET RPC_STATUS = 'E' WHERE CRD_SNR = >>P0", serial);
            RemotePrinterCards_Batch.CancelReprint_Batch(batch);
            // Cancelling the reprint sets the card to I.
            Assert.Equal("I", Scalar("SELECT RPC_STATUS FROM REMOTEPRINTERCARDS WHERE CRD_SNR = >>P0", serial));
            // Found by the provider's name, the batch lists in A.
            Assert.Equal("A", RemotePrinterCards_Batch.List(1, 10, batch, batch, null, null, "POSTO TESTE", null).dataTable.Rows[0]["RPCB_STATUS"]);

            RemotePrinterCards_Batch.CancelBatch(batch);
            // Cancelling the batch removes its card links.
            Assert.Equal(0m, Convert.ToDecimal(Scalar("SELECT COUNT(1) FROM REMOTEPRINTERCARDSXBATCH WHERE RPCB_ID = >>P0", batch)));
        }

        [Fact]
        public void BelnetecListShowsABatchNotDeliveredAndCancelsItBeforePrint()
        {
            decimal serial = NewSerial(), provider = NewProvider();
            Run("INSERT INTO PROVIDERS (PRV_ID, PRV_DESC, PRV_SHORTDESC, PRV_STATUS, PRV_REGDATE) VALUES (>>P0, 'POSTO TESTE', 'POSTO', 'A', SYSDATE)", provider);
            AddCard(serial, serial);
            Run(@"INSERT INTO REMOTEPRINTERCARDS_BATCH (RPCB_ID, RPCB_STATUS, RPCB_REGDATE, RPCB_REGUSER, PRV_ID, RPCB_FILTER_CD_ID, RPCB_FILTER_UT_ID, RPCB_FILTER_QTD_CARDS)
                  VALUES (>>P0, 'T', SYSDATE, 'TESTE', >>P1, 4, 4, 1)", serial, provider);
            Run("INSERT INTO REMOTEPRINTERCARDSXBATCH (RPCB_ID, RPCXB_ID, ISS_ID, CD_ID, CRD_SNR, USR_ID) VALUES (>>P0, 1, 1, 4, >>P0, >>P0)", serial);
            // A student log row in situation 7000 for the user.
            Run("INSERT INTO STUDENTLOG (STL_ID, USR_ID, SIT_ID, STL_DATE, STL_COD) VALUES (>>P0, >>P0, 7000, SYSDATE, >>P0)", serial);

            // Listed as not delivered for '1 VIA' and card type 4, showing that card type's
            // description.
            System.Data.DataRow listed = RemotePrinterCards_Batch.Not_Delivered_Belnetec(1, 10, serial, serial, null, null, null, null, "1 VIA", 4).dataTable.Rows[0];
            Assert.Equal("VALE TRANSPORTE", listed["CD_DESC"]);

            RemotePrinterCards_Batch.CancelBatchBeforePrint_Belnetec(serial);
            Assert.Equal("I", new RemotePrinterCards_Batch(serial).RPCB_STATUS);
            // Cancelling before print moves the log from 7000 to 7080.
            Assert.Equal(7080m, Convert.ToDecimal(Scalar("SELECT SIT_ID FROM STUDENTLOG WHERE STL_ID = >>P0", serial)));
        }

        [Fact]
        public void TempUsersBatchIsMadeAndClosed()
        {
            decimal provider = NewProvider(), certificate = NewProvider();
            TempUsersMTBatch batch = new TempUsersMTBatch();
            // A provider with no batch yet may start one.
            Assert.True(batch.CanInsert(provider));

            batch.Add("TESTE", provider, "LOTE TESTE");
            // It may not start a second one.
            Assert.False(batch.CanInsert(provider));
            batch.AddTempUserMt(certificate, batch.TUMB_ID, null);
            batch.Close("TESTE", batch.TUMB_ID);

            // Closing leaves the batch in W.
            Assert.Equal("W", new TempUsersMTBatch(batch.TUMB_ID).TUMB_STATUS);
            Assert.Equal(batch.TUMB_ID, Convert.ToDecimal(Scalar("SELECT TUMB_ID FROM TEMPUSERSMTBATCHXTEMPUSERMT WHERE TUM_CERTIFICATE = >>P0", certificate)));
        }

        [Fact]
        public void GenerateInvoiceIssuesTheWaitingInvoiceAtTheNfseService()
        {
            decimal invoice = NewProvider();
            // The invoice is in status 0, and its text uses its id as both lot and RPS number,
            // with a value of 50.00.
            Run(@"INSERT INTO INVOICE (INV_ID, INV_INVOICESTATUS, INV_STATUS, INV_REGDATE, INV_REGUSER, INV_RPSNUMBER, INV_TXDATA)
                  VALUES (>>P0, 0, 'A', SYSDATE, 'TESTE', >>P0, >>P1)", invoice, string.Format(
                "formato=tx2\ncnpj=12345678000199\n\nINCLUIR\nNumeroLote={0}\nSALVAR\n\nINCLUIRRPS\nNumeroRps={0}\nSerieRps=CRP\nTipoRps=1\n" +
                "DataEmissao=10/01/2026 09:30:00\nValorServicos=50.00\nCpfCnpjPrestador=12345678000199\nCpfCnpjTomador=11222333000181\n" +
                "RazaoSocialTomador=PADARIA CENTRAL LTDA\nSALVARRPS\n", invoice));

            HttpListener hosts = TranGateHosts.Program.Start(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config", "BanksResource.xml"));
            try
            {
                // Main runs in process with the job name and returns 0.
                Assert.Equal(0, global::Services.Program.Main(new[] { "GenerateInvoice" }));
            }
            finally
            {
                hosts.Close();
            }

            Assert.Equal(2m, Convert.ToDecimal(Scalar("SELECT INV_INVOICESTATUS FROM INVOICE WHERE INV_ID = >>P0", invoice)));
            // The external batch number comes back as the lot number sent, which is the invoice
            // id.
            Assert.Equal(invoice, Convert.ToDecimal(Scalar("SELECT INV_EXTERNALBATCHNBR FROM INVOICE WHERE INV_ID = >>P0", invoice)));
            Assert.NotEqual(DBNull.Value, Scalar("SELECT INV_EXTERNALRECEIPTNBR FROM INVOICE WHERE INV_ID = >>P0", invoice));
            // The receipt XML carries the RPS number that was sent.
            Assert.Contains("<IdentificacaoRps><Numero>" + invoice + "</Numero>", Convert.ToString(Scalar("SELECT INV_XMLRECEIPT FROM INVOICE WHERE INV_ID = >>P0", invoice)));
            // The latest run of type 15 ended in C.
            Assert.Equal("C", Scalar("SELECT RSR_STATUS FROM RUNNINGSERVICES WHERE RSR_ID = (SELECT MAX(RSR_ID) FROM RUNNINGSERVICES WHERE RSRT_ID = 15)"));
        }

        [Fact]
        public void InvoiceByOrderQueryReadsOnlyTheInvoiceOfThatOrder()
        {
            // invoice 1 of order 500 among the invoices of db/110_invoices.sql
            SqlQuery query = new SqlQuery(Instance.CreateDatabase(), DataObjects.QueryDictionaries.WebAdminExternalInterfaces.InvoiceQd.qInvoiceByOrder);
            query.AddParameter("OD_ID", 500m);
            // A single row, with INV_ID 1.
            Assert.Equal(1m, Convert.ToDecimal(Assert.Single(query.ExecuteDataTable().Rows.Cast<System.Data.DataRow>())["INV_ID"]));
        }

        [Fact]
        public void CollectionReportsTheDatabaseError()
        {
            // A query on a missing column fails in the constructor.
            Exception error = Record.Exception(() => new ProviderNearZIPsCollection(1, 2, "WHERE NOCOLUMN = 1"));
            Assert.NotNull(error);
            // The database's error reaches the caller rather than a NullReferenceException.
            Assert.IsNotType<NullReferenceException>(error);
        }

        /// <summary>Scheduler pSch for operator 70 of scheduled process pProcess (db/907_eod_rows.sql: 1 generates, 2 distributes package 1).</summary>
        private static void AddScheduler(decimal pSch, int pProcess)
        {
            // A scheduler of type 5, with an empty description and sync status W, linked to
            // operator 70.
            Run("INSERT INTO SCHEDULER (SCH_ID, SCHT_ID, SCH_DESC, SCHPRC_ID, SCH_STATUS, SCH_COMMENT, SCH_SYNCSTATUS, SCH_REGDATE, SCH_REGUSER) VALUES (>>P0, 5, '', >>P1, 'A', 'TESTE', 'W', SYSDATE, 'TESTE')", pSch, pProcess);
            Run("INSERT INTO SCHEDULERXTRANSPORTPROVIDERS (SCH_ID, TP_ID, SCHTP_STATUS, SCHTP_REGDATE, SCHTP_REGUSER) VALUES (>>P0, 70, 'A', SYSDATE, 'TESTE')", pSch);
        }

        /// <summary>Takes the scheduler and its runs away again, so that the EOD monitoring list keeps its seeded runs on its first page.</summary>
        private static void RemoveScheduler(decimal pSch)
        {
            // The child rows are deleted first, then the scheduler.
            Run("DELETE FROM EXECUTEDSCHEDULER WHERE SCH_ID = >>P0", pSch);
            Run("DELETE FROM SCHEDULERXTRANSPORTPROVIDERS WHERE SCH_ID = >>P0", pSch);
            Run("DELETE FROM SCHEDULER WHERE SCH_ID = >>P0", pSch);
        }

        /// <summary>Folder of the binaries of the last version of package 1 (EVI_CODE EOD).</summary>
        private static string EodFolder(out decimal pVersion)
        {
            // The highest EVI_VERSION under code EOD.
            pVersion = Convert.ToDecimal(Scalar("SELECT MAX(EVI_VERSION) FROM EOD_VERSIONINFO WHERE EVI_CODE = 'EOD'"));
            return EODControlFile.GetBinFolder(pVersion, "EOD", Instance.GetConnectionInfo());
        }

        [Fact]
        public void EodGeneratorWritesThePackagesBinaryFilesAndShowsAsARun()
        {
            decimal sch = NewProvider();
            AddScheduler(sch, 1);
            try
            {
                // Runs the generator in process for this scheduler.
                Assert.Equal(0, global::Services.Program.Main(new[] { "EODGenerator", sch.ToString() }));

                string folder = EodFolder(out decimal version);
                // The B row for this scheduler and version is in P.
                Assert.Equal("P", Scalar("SELECT ESCH_EXECSTATUS FROM EXECUTEDSCHEDULER WHERE SCH_ID = >>P0 AND ESCH_TYPE = 'B' AND EVI_VERSION = >>P1", sch, version));
                byte[] operators = File.ReadAllBytes(Path.Combine(folder, "OPERATORS.BIN"));
                Assert.Equal("EODOPR", Encoding.ASCII.GetString(operators, 0, 6));
                // A 6-byte tag, then a 16-bit count at offset 6 read in the machine's byte order,
                // then 28 bytes per operator. For example, 3 operators make 8 + 84 = 92 bytes.
                Assert.Equal(8 + 28 * BitConverter.ToInt16(operators, 6), operators.Length);
                // Operator 70's profile 1 holds application 701 of issuer 70, fare rule 17, grace period 60.
                Assert.Equal(Encoding.ASCII.GetBytes("EODAPP").Concat(new byte[] { 1, 0, 70, 0, 0xBD, 0x02, 17, 60, 0 }), File.ReadAllBytes(Path.Combine(folder, "70", "APPLICATIONS.BIN")));
            }
            finally
            {
                RemoveScheduler(sch);
            }
        }

        [Fact]
        public void EodDistributorPlacesTheFileSignedByVTransInTheDepotsExportLocation()
        {
            decimal generation = NewProvider(), distribution = NewProvider();
            AddScheduler(generation, 1);
            AddScheduler(distribution, 2);
            string folder = EodFolder(out decimal version);
            // The last sequence sent to depot 2 for this version, or 0 when none was sent, so this
            // run's row is sent + 1.
            decimal sent = Convert.ToDecimal(Scalar("SELECT NVL(MAX(DD_SEQNBR), 0) FROM DATADISTRIBUTION WHERE EL_CODE = 'EOD' AND DP_ID = 2 AND DD_BATCHID = >>P0", version));
            // Listens on the port held by the EODSYSTEM parameter PORT_VTRANS.
            TcpListener vtrans = VTransSigner.Server.Listen(Convert.ToInt32(Scalar("SELECT SP_VALUE FROM SYSTEMPARAMETERS WHERE SP_TYPE = 'EODSYSTEM' AND SP_CODE = 'PORT_VTRANS'")));
            try
            {
                Assert.Equal(0, global::Services.Program.Main(new[] { "EODGenerator", generation.ToString() }));
                // The distributor runs only after the generator has made the files.
                Assert.Equal(0, global::Services.Program.Main(new[] { "EODDistributor", distribution.ToString() }));

                // Depot 2 (operator 70) takes the general file and operator 70's in one file signed by the VTrans stand-in.
                byte[] files = File.ReadAllBytes(Path.Combine(folder, "OPERATORS.BIN")).Concat(File.ReadAllBytes(Path.Combine(folder, "70", "APPLICATIONS.BIN"))).ToArray();
                string location = Scalar("SELECT EXL_PATH FROM EXPORTLOCATIONS WHERE EPKG_ID = 1 AND DP_ID = 2").ToString();
                // Named EOD plus the version in five digits; for example, version 12 gives
                // EOD00012.SIG.
                byte[] signed = File.ReadAllBytes(Path.Combine(location, "EOD" + version.ToString("00000") + ".SIG"));
                Assert.Equal("EOD", Encoding.ASCII.GetString(signed, 0, 3));
                Assert.Equal(2, signed[8]);
                // The payload starts at offset 10 and leaves 22 bytes after it, so a 92-byte
                // payload makes a 124-byte file.
                Assert.Equal(files, signed.Skip(10).Take(signed.Length - 32));
                // The last 16 bytes are not all 0xFF.
                Assert.NotEqual(Enumerable.Repeat((byte)0xFF, 16), signed.Skip(signed.Length - 16));
                Assert.Equal("P", Scalar("SELECT ESCH_EXECSTATUS FROM EXECUTEDSCHEDULER WHERE SCH_ID = >>P0 AND ESCH_TYPE = 'D' AND EVI_VERSION = >>P1", distribution, version));
                // Row sent + 1 holds status W followed by operator 70.
                Assert.Equal("W70", Scalar("SELECT DD_STATUS || TP_ID FROM DATADISTRIBUTION WHERE EL_CODE = 'EOD' AND DP_ID = 2 AND DD_BATCHID = >>P0 AND DD_SEQNBR = >>P1", version, sent + 1));
            }
            finally
            {
                vtrans.Stop();
                // Deletes only the rows this test added, those above sent.
                Run("DELETE FROM DATADISTRIBUTION WHERE EL_CODE = 'EOD' AND DP_ID = 2 AND DD_BATCHID = >>P0 AND DD_SEQNBR > >>P1", version, sent);
                RemoveScheduler(generation);
                RemoveScheduler(distribution);
            }
        }



        [Fact]
        public void PosFiscalExportWritesTheCompanysSalesIntoFilesAndAZip()
        {
            decimal company = NewProvider();
            Run("INSERT INTO TRANSPORTPROVIDERS (TP_ID, TP_DESC, TP_EXTCODE, TP_STATUS) VALUES (>>P0, 'EMPRESA', 'EXT', 'A')", company);
            Run("INSERT INTO USAGEDATAFILE (UDF_ID, TP_ID, VEH_ID, DV_ID) VALUES (>>P0, >>P0, 12, 34)", company);
            Run("INSERT INTO USAGEDATASERVICE (UDS_ID, UDF_ID, UDS_PRSHRIDMOT, UDS_STADATE_VINC_MOT) VALUES (>>P0, >>P0, 'M1', DATE '2026-02-10')", company);
            Run("INSERT INTO USAGEDATATRIPMT (UDTM_ID, UDS_ID, UDTM_DTSTART_DVS) VALUES (>>P0, >>P0, DATE '2026-02-10')", company);
            // One ticket of 12.5 whose COO is C<company>, so the export file can be searched for
            // it.
            Run("INSERT INTO ECFTICKETS (ECFT_ID, UDTM_ID, ECFT_CCF, ECFT_COO, ECFT_SALEDATE, ECFT_FAREVALUE) VALUES (>>P0, >>P0, 1, >>P1, DATE '2026-02-10', 12.5)", company, "C" + company);

            // The page's arguments: the period in its culture (pt-BR) and the company.
            RunFromRoot(Path.Combine(Root(), "build/Services/PosFiscalExport.sh"), "\"01/02/2026 00:00:00\" \"28/02/2026 23:59:59\" \"" + company + "\"");

            // The export's run is of type 7, with the company id as RSR_PROCESS2.
            object run = Scalar("SELECT MAX(RSR_ID) FROM RUNNINGSERVICES WHERE RSRT_ID = 7 AND RSR_PROCESS2 = >>P0", company.ToString());
            Assert.Equal("C", Scalar("SELECT RSR_STATUS FROM RUNNINGSERVICES WHERE RSR_ID = >>P0", run));
            // The zip's site path is named by the run id.
            Assert.Equal("~/POSFiscal/" + run + ".zip", Scalar("SELECT RSR_PROCESS3 FROM RUNNINGSERVICES WHERE RSR_ID = >>P0", run));
            // The sales file sits in a folder named by the run.
            string sales = File.ReadAllText(Path.Combine(Root(), "site", "POSFiscal", run.ToString(), "SGVEVEND.CDI"));
            // One record, the ticket seeded above.
            Assert.Contains("#RECCNT: 1", sales);
            Assert.Contains("C" + company, sales);
            Assert.True(File.Exists(Path.Combine(Root(), "site", "POSFiscal", run + ".zip")));
        }

        [Fact]
        public void PosFiscalImportReadsTheUploadedFiles()
        {
            decimal line = NewProvider();
            string upload = Path.Combine(Root(), "site", "App_Data", "POSFiscal", "Upload");
            Directory.CreateDirectory(upload);
            // A line file with a header and one quoted record carrying the id and LINHA <id>.
            File.WriteAllText(Path.Combine(upload, "SGVELINH.TXT"), "#CDBID: CASL\r\n\"0x00000000\",\"0x0000\",\"" + line + "\",\"X\",\"LINHA " + line + "\",\"L\"\r\n");

            // Services.exe is started directly as the file, with PosFiscalImport as its argument.
            RunFromRoot(Path.Combine(Root(), "build/Services/bin/Debug/Services.exe"), "PosFiscalImport");

            // The line was imported, and the uploaded file was removed.
            Assert.Equal("LINHA " + line, Scalar("SELECT ECFLN_DESC FROM ECFLINES WHERE ECFLN_ID = >>P0", line));
            Assert.False(File.Exists(Path.Combine(upload, "SGVELINH.TXT")));
        }

        [Fact]
        public void GarvaRoUserExportPutsTheUsersToExportIntoABatch()
        {
            decimal user = NewProvider();
            string config = Path.Combine(Root(), "site", "App_Data", "GarvaRo", "GarvaRo.config");
            Directory.CreateDirectory(Path.GetDirectoryName(config));
            // The template overwrites any copy left by an earlier run.
            File.Copy(Path.Combine(Root(), "config", "GarvaRo.config"), config, true);
            Run("INSERT INTO USERS (USR_ID, USR_NAME, USR_STATUS, USR_BIRTHDATE) VALUES (>>P0, 'ANA EXPORTADA', 'A', DATE '1980-03-12')", user);
            // A card link with a print date.
            Run("INSERT INTO CARDSXUSERS (ISS_ID, CD_ID, CRD_SNR, USR_ID, CRDUSR_STATUS, CRDUSR_DATEPRINT) VALUES (1, 4, >>P0, >>P0, 'A', DATE '2000-01-05')", user);
            Run("INSERT INTO RECHARGEINFO (RI_ID, PRV_ID, USR_ID, RI_STATUS) VALUES (>>P0, 1, >>P0, 'A')", user);
            // The CPF is the id zero-padded to 11 digits.
            Run("INSERT INTO USERDOCUMENTS (DT_ID, USR_ID, USRDOC_SEQNBR, USRDOC_NUMBER, USRDOC_STATUS) VALUES (6, >>P0, 1, >>P1, 'A')", user, user.ToString("00000000000"));

            // frmExecuteGarvaRo's start and arguments; the template enables UserExport alone.
            RunFromRoot(Path.Combine(Root(), "build/Services/GarvaRo.sh"), "now web");

            // The user's active (A) export row names its batch.
            object batch = Scalar("SELECT USREB_ID FROM USEREXPORT WHERE USR_ID = >>P0 AND USRE_RECSTATUS = 'A'", user);
            Assert.Equal(1m, Convert.ToDecimal(Scalar("SELECT COUNT(1) FROM USEREXPORTBATCH WHERE USREB_ID = >>P0", batch)));
            // The user's export date is set.
            Assert.IsType<DateTime>(Scalar("SELECT USR_EXPORTDATE FROM USERS WHERE USR_ID = >>P0", user));
            // The job writes LastProcess back into the config, starting with a yyyy/MM/dd date.
            Assert.Matches("key=\"LastProcess\" value=\"\\d{4}/\\d\\d/\\d\\d ", File.ReadAllText(config));
        }
    }
}
