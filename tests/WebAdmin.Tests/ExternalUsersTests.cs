/*
 * Drives the cardholder registration admin pages through the Browser helper, one xUnit fact per
 * page job. Each fact opens a page, sets fields and presses controls, then checks the resulting
 * HTML, alert texts or redirect location. Most facts then query the database through SiteDatabase
 * to confirm what was stored. All facts share one site fixture and the same seeded rows: users
 * 1601 to 1604, external users 1 and 2, apartments and condominiums 1 and 2, and protocol 1.
 * Values that must be new on every run carry the six-digit suffix gRun, so a fact can find its own
 * row and cannot pass on what an earlier run left behind.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;
using static WebAdmin.Tests.TestRun;

namespace WebAdmin.Tests
{
    /// <summary>Cardholders / users registration: each job of its pages (apartments, condominiums,
    /// document protocols, external users, pending documents, the handicapped's renewal, elderly, students and
    /// their pendencies, temporary personnel and temporary users) on the rows of db/116_externalusers.sql and
    /// db/916_externalusers_rows.sql. A test that changes a row puts it back in place first, or makes its own.</summary>
    [Collection("Site")]
    public class ExternalUsersTests
    {
        /// <summary>
        /// Page paths are relative to the site root; the other constants are folder prefixes that
        /// each fact completes with a page name.
        /// </summary>
        private const string ListPage = "Seltefen/ExternalUser/ExternalUserList.aspx";
        private const string ExternalUser = "Seltefen/ExternalUser/";
        private const string Apartment = "Seltefen/Admin/Apartment/";
        /// <summary>
        /// A prefix, not a folder: facts append List.aspx or Form.aspx to it. The accented folder
        /// name is percent-encoded as UTF-8.
        /// </summary>
        private const string Condo = "Seltefen/Admin/Condom%C3%ADnio/Condom%C3%ADnio";
        private const string Protocol = "Seltefen/Admin/ProtocolDocument/";
        private const string User = "Seltefen/Admin/User/";
        /// <summary>
        /// Computed once for the class, so every fact in a run uses the same suffix. The format
        /// pads it to six digits, so 42 becomes "000042". Facts that parse it back, such as the
        /// temporary personnel one, rely on it being all digits.
        /// </summary>
        private static readonly string gRun = Unique(6).ToString("000000");
        /// <summary>
        /// xUnit supplies this fixture to every class in the "Site" collection. Those classes do
        /// not run in parallel with each other, which the shared database rows depend on.
        /// </summary>
        private readonly SiteFixture gSite;

        public ExternalUsersTests(SiteFixture pSite)
        {
            gSite = pSite;
        }

        // The external users' list and form (Seltefen/ExternalUser)

        [Fact]
        public void ExternalUserListShowsTheSeededUserWithTheUsersName()
        {
            // A Browser built with only a path loads the page and exposes its markup.
            string lHtml = new Browser(gSite, ListPage).Html;

            // The grid id carries the master page's ctl00_ContentPlaceHolder1_ prefix that ASP.NET
            // gives controls inside a content placeholder.
            Assert.Contains("id=\"ctl00_ContentPlaceHolder1_grdExternalUser\"", lHtml);
            // Login, email, name and status A of the seeded external user 1, in grid column order.
            Assert.Contains("<td>MSILVA</td><td>MSILVA@EXAMPLE.COM</td><td>MARIA DA SILVA</td><td>A</td>", lHtml);
        }

        [Fact]
        public void ExternalUserListFiltersByLogin()
        {
            // The login filter matches on a part of the value: JSOU finds JSOUZA and leaves MSILVA
            // out.
            Browser lList = new Browser(gSite, ListPage).Click("btnFilter", "txtLogin=JSOU");
            Assert.Contains("<td>JSOUZA</td>", lList.Html);
            Assert.DoesNotContain("<td>MSILVA</td>", lList.Html);
        }

        [Fact]
        public void ExternalUserEditOpensTheLogin()
        {
            Browser lList = new Browser(gSite, ListPage);
            // RowControl picks the btnEdit of the grid row whose cells include JSOUZA, and Click
            // presses it.
            lList.Click(lList.RowControl("<td>JSOUZA</td>", "btnEdit"));
            // The edit button redirects to the form with that user's id in RowEditId; 2 is the
            // seeded JSOUZA.
            Assert.EndsWith("ExternalUserForm.aspx?RowEditId=2", lList.Location);
            // The same Browser object, named for the page it now shows after the redirect.
            Browser lForm = lList;
            Assert.Equal("JSOUZA", lForm.Value("txtLogin"));
            Assert.Equal("JOSE ALVES DE SOUZA", lForm.Value("txtUser"));
        }

        [Fact]
        public void ExternalUserSaveUpdatesTheEmailAndOperators()
        {
            // Sets every operator link of user 2 to inactive first, so the save has to reactivate
            // operator 2. Without this, an active row left by an earlier run would satisfy the
            // last assert on its own.
            SiteDatabase.Run("UPDATE EXTERNALUSERXTRANSPORTPROVIDER SET EUSRTP_STATUS = 'I' WHERE EUSR_ID = 2");
            // Moves operator 2 into the selected list before saving. The list box is named by its
            // full posted name.
            Browser lForm = new Browser(gSite, ExternalUser + "ExternalUserForm.aspx?RowEditId=2")
                .Click("btnInsertSelected", "ctl00$ContentPlaceHolder1$lstTransProv=2");
            // The email gets the run suffix, so the stored value differs on every run and proves
            // this save wrote it.
            lForm.Click("btnSave", "txtEmail=JSOUZA" + gRun + "@EXAMPLE.COM");
            Assert.EndsWith("ExternalUserList.aspx", lForm.Location);
            Assert.Equal("JSOUZA" + gRun + "@EXAMPLE.COM", SiteDatabase.Query("SELECT EUSR_EMAIL FROM EXTERNALUSER WHERE EUSR_ID = 2").Rows[0][0]);
            // Exactly one active row for user 2 and operator 2. A save that added a second link
            // instead of reactivating the first would give a count of 2.
            Assert.Equal(1, SiteDatabase.Query("SELECT TP_ID FROM EXTERNALUSERXTRANSPORTPROVIDER WHERE EUSR_ID = 2 AND TP_ID = 2 AND EUSRTP_STATUS = 'A'").Rows.Count);
        }

        [Fact]
        public void ExternalUserInsertAllKeepsTheOperatorsAlreadySelected()
        {
            // Same reset as the save fact, so operator 2 starts inactive.
            SiteDatabase.Run("UPDATE EXTERNALUSERXTRANSPORTPROVIDER SET EUSRTP_STATUS = 'I' WHERE EUSR_ID = 2");
            // Operator 2 is selected first, then Insert All adds the rest; the fact checks that
            // this does not add operator 2 a second time.
            Browser lForm = new Browser(gSite, ExternalUser + "ExternalUserForm.aspx?RowEditId=2")
                .Click("btnInsertSelected", "ctl00$ContentPlaceHolder1$lstTransProv=2")
                .Click("btnInsertAll");
            // Saved with no field changes; only the operator lists matter here.
            lForm.Click("btnSave");
            Assert.EndsWith("ExternalUserList.aspx", lForm.Location);
            // A count of exactly 1 shows that operator 2 has neither a duplicate row nor stays
            // inactive.
            Assert.Equal(1, SiteDatabase.Query("SELECT TP_ID FROM EXTERNALUSERXTRANSPORTPROVIDER WHERE EUSR_ID = 2 AND TP_ID = 2 AND EUSRTP_STATUS = 'A'").Rows.Count);
        }

        [Fact]
        public void ExternalUserSaveReactivatesALinkedOperatorListedAfterANewOne()
        {
            // operator 1 not linked yet, operator 2 linked once and inactive
            SiteDatabase.Run("DELETE FROM EXTERNALUSERXTRANSPORTPROVIDER WHERE EUSR_ID = 2 AND (TP_ID <> 2 OR EUSRTP_SEQNBR <> 1)",
                "DELETE FROM SEQUENCESCONTROL WHERE CONTROLNAME = 'EXTUSRXTP_2_1'",
                @"INSERT INTO EXTERNALUSERXTRANSPORTPROVIDER (EUSR_ID, TP_ID, EUSRTP_SEQNBR, EUSRTP_STATUS)
                  SELECT 2, 2, 1, 'I' FROM DUAL WHERE NOT EXISTS (SELECT 1 FROM EXTERNALUSERXTRANSPORTPROVIDER WHERE EUSR_ID = 2 AND TP_ID = 2)",
                "UPDATE EXTERNALUSERXTRANSPORTPROVIDER SET EUSRTP_STATUS = 'I' WHERE EUSR_ID = 2");
            // The new operator 1 is selected before the already linked operator 2. The save
            // therefore meets an insert first and a reactivation after it, which is the order this
            // fact covers.
            Browser lForm = new Browser(gSite, ExternalUser + "ExternalUserForm.aspx?RowEditId=2")
                .Click("btnInsertSelected", "ctl00$ContentPlaceHolder1$lstTransProv=1")
                .Click("btnInsertSelected", "ctl00$ContentPlaceHolder1$lstTransProv=2");
            lForm.Click("btnSave");
            Assert.EndsWith("ExternalUserList.aspx", lForm.Location);
            // Operator 1 now has an active link.
            Assert.Equal("A", SiteDatabase.Value("SELECT EUSRTP_STATUS FROM EXTERNALUSERXTRANSPORTPROVIDER WHERE EUSR_ID = 2 AND TP_ID = 1"));
            // Joins the row count and the highest status with a space. "1 A" means operator 2
            // still has its single row and it is active; a duplicate insert would give "2 A".
            Assert.Equal("1 A", SiteDatabase.Value("SELECT COUNT(1) || ' ' || MAX(EUSRTP_STATUS) FROM EXTERNALUSERXTRANSPORTPROVIDER WHERE EUSR_ID = 2 AND TP_ID = 2"));
        }

        [Fact]
        public void ExternalUserSaveInsertsAGarageLogin()
        {
            // Removes any login user 1604 already has, so the insert does not meet an existing
            // one.
            SiteDatabase.Run("DELETE FROM EXTERNALUSER WHERE USR_ID = 1604");
            // Login type 1 with an explicit login. hidUserId names the user the login belongs to,
            // which a lookup would normally fill in.
            Browser lForm = new Browser(gSite, ExternalUser + "ExternalUserForm.aspx")
                .Click("btnSave", "ddlLoginType=1", "txtLogin=CLIMA", "txtEmail=CLIMA@EXAMPLE.COM", "hidUserId=1604",
                    "txtPassword=abc123", "txtPasswordConf=abc123");
            // Alerts holds the message keys or texts the page raised.
            Assert.Contains("InsertSucessfuly", lForm.Alerts);
            // The row's login, type and status joined by spaces: the typed login, type 1 and
            // active.
            Assert.Equal("CLIMA 1 A", string.Join(" ", SiteDatabase.Query("SELECT EUSR_LOGIN, EUSR_TYPE, EUSR_STATUS FROM EXTERNALUSER WHERE USR_ID = 1604").Rows[0].ItemArray));
        }

        [Fact]
        public void ExternalUserSaveInsertsASalesLoginWithTheUsersKeyDocument()
        {
            // Local helper that clears user 1604's login and the type 88 document before each
            // insert, so both calls below start from the same rows.
            Browser Save()
            {
                SiteDatabase.Run("DELETE FROM EXTERNALUSER WHERE USR_ID = 1604");
                SiteDatabase.Run("DELETE FROM USERDOCUMENTS WHERE USR_ID = 1604 AND DT_ID = 88");
                return new Browser(gSite, ExternalUser + "ExternalUserForm.aspx")
                    .Click("btnSave", "ddlLoginType=2", "ddlWebProduct=340", "txtEmail=CLIMAV@EXAMPLE.COM", "hidUserId=1604",
                        "txtPassword=abc123", "txtPasswordConf=abc123");
            }
            // Reads the number of the type 88 document the sales login stores for the user.
            string Key()
            {
                return SiteDatabase.Query("SELECT USRDOC_NUMBER FROM USERDOCUMENTS WHERE USR_ID = 1604 AND DT_ID = 88").Rows[0][0].ToString();
            }

            // A type 2 login has no login field posted. The row shows that the email is stored as
            // EUSR_LOGIN.
            Assert.Contains("InsertSucessfuly", Save().Alerts);
            Assert.Equal("CLIMAV@EXAMPLE.COM 2 A", string.Join(" ", SiteDatabase.Query("SELECT EUSR_LOGIN, EUSR_TYPE, EUSR_STATUS FROM EXTERNALUSER WHERE USR_ID = 1604").Rows[0].ItemArray));
            string lKey = Key();
            // The stored key is sixteen characters long.
            Assert.Equal(16, lKey.Length);

            // the same user, system, issuer and sequence again: the key can't be worked out from them
            Save();
            // The second call posts the same inputs after the same cleanup.
            Assert.NotEqual(lKey, Key());
        }

        [Fact]
        public void ExternalUserDeleteInactivatesTheLogin()
        {
            // Makes login 2 active first, so the delete has something to change.
            SiteDatabase.Run("UPDATE EXTERNALUSER SET EUSR_STATUS = 'A' WHERE EUSR_ID = 2");
            Browser lList = new Browser(gSite, ListPage);
            lList.Click(lList.RowControl("<td>JSOUZA</td>", "imbDelete"));
            // The delete is soft: the row stays and only its status moves to I.
            Assert.Contains("DELETE_SUCCESSFUL", lList.Alerts);
            Assert.Equal("I", SiteDatabase.Query("SELECT EUSR_STATUS FROM EXTERNALUSER WHERE EUSR_ID = 2").Rows[0][0]);
        }

        [Fact]
        public void ExternalUserNewPasswordQueuesItsMail()
        {
            // Counts the queued mails first, because earlier runs leave theirs in the table. The
            // fact then expects exactly one more.
            int lMails = SiteDatabase.Query("SELECT SMA_ID FROM SENDMAILS WHERE SMA_TO = 'MSILVA@EXAMPLE.COM'").Rows.Count;
            // Raise fires the link's postback event with an empty argument instead of pressing a
            // button.
            Browser lForm = new Browser(gSite, ExternalUser + "ExternalUserForm.aspx?RowEditId=1").Raise("lnkNewPasswordRequest", "");
            Assert.Contains("GenerateNewPasswordSucessfuly", lForm.Alerts);
            Assert.Equal(lMails + 1, SiteDatabase.Query("SELECT SMA_ID FROM SENDMAILS WHERE SMA_TO = 'MSILVA@EXAMPLE.COM'").Rows.Count);
        }

        // Apartments (Seltefen/Admin/Apartment)

        [Fact]
        public void ApartmentListShowsTheActiveFreightApartments()
        {
            // Condominium, number, identification, freight flag and RGI of seeded apartment 1.
            Browser lList = new Browser(gSite, Apartment + "ApartmentList.aspx");
            Assert.Contains("<td>RESIDENCIAL DAS FLORES</td><td>101</td><td>BLOCO A</td><td>Sim</td><td>RGI101</td>", lList.Html);
            // Seeded apartment RGI303 exists but the list leaves it out.
            Assert.DoesNotContain("<td>RGI303</td>", lList.Html);
        }

        [Fact]
        public void ApartmentListOpensTheOneApartmentItFinds()
        {
            // A search that finds a single apartment goes straight to its form instead of listing
            // it; number 202 is apartment 2.
            Browser lList = new Browser(gSite, Apartment + "ApartmentList.aspx").Click("btnResearch", "txtNumber=202");
            Assert.EndsWith("ApartmentForm.aspx?RowEditId=2", lList.Location);
        }

        [Fact]
        public void ApartmentEditOpensTheApartment()
        {
            Browser lList = new Browser(gSite, Apartment + "ApartmentList.aspx");
            lList.Click(lList.RowControl("<td>RGI101</td>", "btnAlter"));
            Browser lForm = lList;
            // The form keeps the id being edited in hidRowEditId; the save facts read the same
            // field.
            Assert.Equal("1", lForm.Value("hidRowEditId"));
            Assert.Equal("RGI101", lForm.Value("txtRGI"));
            Assert.Equal("1", lForm.Value("ddlCondominium"));
        }

        [Fact]
        public void ApartmentSaveUpdatesTheApartment()
        {
            // Identification is typed in lower case.
            Browser lForm = new Browser(gSite, Apartment + "ApartmentForm.aspx?RowEditId=2").Click("btnConfirm", "txtIdentification=bloco " + gRun);
            Assert.EndsWith("ApartmentList.aspx", lForm.Location);
            // It is stored in upper case, so the page uppercases the text before saving.
            Assert.Equal("BLOCO " + gRun, SiteDatabase.Query("SELECT AP_REFERENCENAME FROM APARTMENT WHERE AP_ID = 2").Rows[0][0]);
        }

        [Fact]
        public void ApartmentSaveInsertsAnApartment()
        {
            Browser lForm = new Browser(gSite, Apartment + "ApartmentForm.aspx")
                .Click("btnConfirm", "ddlCondominium=2", "txtNumber=" + gRun, "txtIdentification=torre 2", "ddlFreightage=0");
            Assert.Contains("INSERT_SUCCESSFULLY", lForm.Alerts);
            // After an insert the form stays open with the new AP_ID in hidRowEditId, which must
            // match the row found by number.
            Assert.Equal(lForm.Value("hidRowEditId"), SiteDatabase.Query("SELECT AP_ID FROM APARTMENT WHERE AP_APARTMENTNUMBER = '" + gRun + "'").Rows[0][0].ToString());
        }

        [Fact]
        public void ApartmentStatusCommandInactivatesTheApartment()
        {
            // Sets the apartment active before pressing the status button, so one press must move
            // it to I.
            SiteDatabase.Run("UPDATE APARTMENT SET AP_STATUS = 'A' WHERE AP_ID = 1");
            Browser lList = new Browser(gSite, Apartment + "ApartmentList.aspx");
            lList.Click(lList.RowControl("<td>RGI101</td>", "imbStatus"));
            Assert.Equal("I", SiteDatabase.Query("SELECT AP_STATUS FROM APARTMENT WHERE AP_ID = 1").Rows[0][0]);
            // Puts apartment 1 back to active for facts that expect it listed.
            SiteDatabase.Run("UPDATE APARTMENT SET AP_STATUS = 'A' WHERE AP_ID = 1");
        }

        // Condominiums (Seltefen/Admin/Condomínio)

        [Fact]
        public void CondoListFindsTheCondominiumByName()
        {
            // A lower-case part of the name finds the upper-case seeded condominium.
            Browser lList = new Browser(gSite, Condo + "List.aspx").Click("btnResearch", "txtDesc=flores");
            Assert.Contains("<td>1</td><td>RESIDENCIAL DAS FLORES</td><td>A</td>", lList.Html);
        }

        [Fact]
        public void CondoListAsksForTheName()
        {
            // An empty name is refused with a required-field alert instead of a search.
            Assert.Contains("O campo Nome é obrigatório.", new Browser(gSite, Condo + "List.aspx").Click("btnResearch").Alerts);
        }

        [Fact]
        public void CondoEditOpensTheCondominium()
        {
            Browser lList = new Browser(gSite, Condo + "List.aspx").Click("btnResearch", "txtDesc=flores");
            lList.Click(lList.RowControl("<td>RESIDENCIAL DAS FLORES</td>", "btnAlter"));
            Assert.EndsWith("Form.aspx?RowEditId=1", lList.Location);
            // Open loads the form page directly to read the description it shows.
            Assert.Equal("RESIDENCIAL DAS FLORES", lList.Open(Condo + "Form.aspx?RowEditId=1").Value("txtDescription"));
        }

        [Fact]
        public void CondoSaveUpdatesTheName()
        {
            new Browser(gSite, Condo + "Form.aspx?RowEditId=2").Click("btnSave", "txtDescription=edificio aurora " + gRun);
            // The name is stored in upper case with the run suffix.
            Assert.Equal("EDIFICIO AURORA " + gRun, SiteDatabase.Query("SELECT CND_DESC FROM CONDO WHERE CND_ID = 2").Rows[0][0]);
        }

        [Fact]
        public void CondoSaveInsertsACondominium()
        {
            Browser lForm = new Browser(gSite, Condo + "Form.aspx").Click("btnSave", "txtDescription=condominio " + gRun);
            Assert.Contains("INSERT_SUCCESSFULLY", lForm.Alerts);
            // The new id shown on the form must match the row found by the uppercased name.
            Assert.Equal(lForm.Value("hidRowEditId"), SiteDatabase.Query("SELECT CND_ID FROM CONDO WHERE CND_DESC = 'CONDOMINIO " + gRun + "'").Rows[0][0].ToString());
        }

        [Fact]
        public void CondoStatusCommandInactivatesTheCondominium()
        {
            SiteDatabase.Run("UPDATE CONDO SET CND_STATUS = 'A' WHERE CND_ID = 2");
            Browser lList = new Browser(gSite, Condo + "List.aspx").Click("btnResearch", "txtDesc=aurora");
            lList.Click(lList.RowControl("<td>2</td>", "imbStatus"));
            Assert.Contains("<td>I</td>", lList.Html);
            // Restores condominium 2 to active.
            SiteDatabase.Run("UPDATE CONDO SET CND_STATUS = 'A' WHERE CND_ID = 2");
        }

        // Document protocols (Seltefen/Admin/ProtocolDocument)

        [Fact]
        public void ProtocolListShowsTheSeededProtocol()
        {
            // Product, document name and status label of seeded protocol 1.
            Assert.Contains("<td>VALE TRANSPORTE</td><td>CARTA DE ENTREGA</td><td>Ativo</td>", new Browser(gSite, Protocol + "ProtocolDocumentList.aspx").Html);
        }

        [Fact]
        public void ProtocolEditOpensTheProtocol()
        {
            Browser lList = new Browser(gSite, Protocol + "ProtocolDocumentList.aspx");
            // The edit control is a link, so its postback is raised rather than clicked.
            lList.Raise(lList.RowControl("<td>CARTA DE ENTREGA</td>", "lnkEdit"), "");
            Assert.EndsWith("ProtocolDocumentEdit.aspx?RowEditId=1", lList.Location);
            Browser lForm = lList;
            // Card design 4 and protocol type 1 are the seeded protocol's values.
            Assert.Equal("4", lForm.Value("ddlCardDesign"));
            Assert.Equal("1", lForm.Value("ddlProtocolType"));
        }

        [Fact]
        public void ProtocolSaveUpdatesItsCardStatuses()
        {
            Browser lForm = new Browser(gSite, Protocol + "ProtocolDocumentEdit.aspx?RowEditId=1");
            // The assigned card statuses travel as one hidden field separated by semicolons.
            // Saving T;H replaces the protocol's set.
            lForm.Click("btnInsert", "hidListStatusAssigned=T;H");
            Assert.EndsWith("ProtocolDocumentList.aspx", lForm.Location);
            // Active statuses sorted by value, giving "H T".
            Assert.Equal("H T", string.Join(" ", SiteDatabase.Query("SELECT DOCPTS_CARDSTATUS FROM DOCUMENTPROTOCOLTYPESTATUS WHERE DOCPT_ID = 1 AND DOCPTS_STATUS = 'A' ORDER BY 1").Rows.Cast<DataRow>().Select(r => r[0])));
            // Saves T;A again through the page so protocol 1 is back to its seeded statuses.
            new Browser(gSite, Protocol + "ProtocolDocumentEdit.aspx?RowEditId=1").Click("btnInsert", "hidListStatusAssigned=T;A");
        }

        [Fact]
        public void ProtocolTypeChoiceLoadsItsCardStatuses()
        {
            // Choosing a protocol type posts back and fills the hidden list with that type's
            // statuses, so it can no longer be empty.
            Browser lForm = new Browser(gSite, Protocol + "ProtocolDocumentEdit.aspx").Raise("ddlProtocolType", "", "ddlProtocolType=1");
            Assert.NotEqual("", lForm.Value("hidListStatusAssigned"));
        }

        [Fact]
        public void ProtocolSaveInsertsAProtocolWithItsReport()
        {
            // Upload sends the named file with the given bytes plus the listed fields and presses
            // btnInsert. Type 2 is chosen first so the form has its statuses loaded.
            Browser lForm = new Browser(gSite, Protocol + "ProtocolDocumentEdit.aspx").Raise("ddlProtocolType", "", "ddlProtocolType=2")
                .Upload("btnInsert", "uplRPTDocument", "protocolo.rpt", Encoding.ASCII.GetBytes("RPT " + gRun), "ddlCardDesign=4", "ddlStatus=A", "hidListStatusAssigned=A");
            Assert.Contains("INSERT_SUCCESSFULLY", lForm.Alerts);
            // The async page returns the stored report as the response body, so it must equal the
            // uploaded bytes.
            Assert.Equal("RPT " + gRun, lForm.Open(Protocol + "ProtocolDocumentEdit_Async.aspx?DOCP_ID=" + lForm.Value("hidRowEditId")).Html);
        }

        [Fact]
        public void ProtocolDownloadSendsTheReport()
        {
            // The seeded report of protocol 1 comes back as its raw text.
            Assert.Equal("RPT DE TESTE", new Browser(gSite, Protocol + "ProtocolDocumentEdit_Async.aspx?DOCP_ID=1").Html);
        }

        // Pending documents (Seltefen/Admin/User/PendingDoc*)

        [Fact]
        public void PendingDocListShowsTheSeededDocuments()
        {
            // Id, description and status of seeded pending document 1.
            Assert.Contains("<td>1</td><td>COMPROVANTE DE MATRICULA</td><td>A</td>", new Browser(gSite, User + "PendingDocList.aspx").Html);
        }

        [Fact]
        public void PendingDocListFiltersByDescription()
        {
            // A lower-case part of the description filters the list; the other seeded document is
            // left out.
            Browser lList = new Browser(gSite, User + "PendingDocList.aspx").Click("btnFilter", "txtPEND_DESCRIPTION=declaracao");
            Assert.Contains("<td>DECLARACAO ESCOLAR</td>", lList.Html);
            Assert.DoesNotContain("<td>COMPROVANTE DE MATRICULA</td>", lList.Html);
        }

        [Fact]
        public void PendingDocEditOpensTheDocument()
        {
            Browser lList = new Browser(gSite, User + "PendingDocList.aspx");
            lList.Click(lList.RowControl("<td>COMPROVANTE DE MATRICULA</td>", "btnEdit"));
            // The edit button leads to a form showing the document's description.
            Assert.Equal("COMPROVANTE DE MATRICULA", lList.Value("txtPEND_DESCRIPTION"));
        }

        [Fact]
        public void PendingDocSaveUpdatesTheDescription()
        {
            // The description carries the run suffix so the update is new on every run.
            Browser lForm = new Browser(gSite, User + "PendingDocForm.aspx?RowEditId=2").Click("btnSave", "txtPEND_DESCRIPTION=FOTO 3X4 " + gRun);
            Assert.Contains("UPDATE_SUCCESSFULLY", lForm.Alerts);
            Assert.Equal("FOTO 3X4 " + gRun, SiteDatabase.Query("SELECT PEND_DESCRIPTION FROM PENDINGDOCS WHERE PEND_ID = 2").Rows[0][0]);
        }

        [Fact]
        public void PendingDocSaveInsertsADocument()
        {
            Browser lForm = new Browser(gSite, User + "PendingDocForm.aspx").Click("btnSave", "txtPEND_DESCRIPTION=DOCUMENTO " + gRun);
            Assert.Contains("INSERT_SUCCESSFULLY", lForm.Alerts);
            // Exactly one row with the new description; a double insert would give 2.
            Assert.Equal(1, SiteDatabase.Query("SELECT PEND_ID FROM PENDINGDOCS WHERE PEND_DESCRIPTION = 'DOCUMENTO " + gRun + "'").Rows.Count);
        }

        // The handicapped's renewal (Seltefen/Admin/User/RegistrationHandicapped*)

        [Fact]
        public void HandicappedListFindsThePersonByBirthDate()
        {
            // The birth date is typed day first, as the grid shows it.
            Browser lList = new Browser(gSite, User + "RegistrationHandicappedList.aspx").Click("btnFilter", "txtBirthDate=05/03/1960");
            Assert.Contains("<td>1601</td><td>ANTONIO PEREIRA DOS SANTOS</td><td>JOSEFA PEREIRA DOS SANTOS</td><td>05/03/1960</td>", lList.Html);
        }

        [Fact]
        public void HandicappedListPagesOnToTheEleventhPerson()
        {
            // Clears users and handicapped rows 1660 to 1670 first, in case an earlier run failed
            // before its own cleanup.
            string lDelete = "DELETE FROM HANDICAPPED WHERE HC_ID BETWEEN 1660 AND 1670; DELETE FROM USERS WHERE USR_ID BETWEEN 1660 AND 1670;";
            // SEQ_0_TO_10 yields 0 through 10, so this inserts eleven matching people, 1660 to
            // 1670, each with a handicapped row.
            SiteDatabase.Run(lDelete + "INSERT INTO USERS (USR_ID, USR_NAME, USR_STATUS) SELECT 1660 + SEQ, CONCAT('DEFICIENTE PAGINADO ', 1660 + SEQ), 'A' FROM SEQ_0_TO_10;"
                + "INSERT INTO HANDICAPPED (HC_ID, USR_ID, HC_STATUS) SELECT 1660 + SEQ, 1660 + SEQ, 'A' FROM SEQ_0_TO_10;");
            Browser lList = new Browser(gSite, User + "RegistrationHandicappedList.aspx").Click("btnFilter", "txtName=deficiente paginado");
            // Raises the pager's next link to move to the second page of results.
            string lHtml = lList.Raise("Wuc_Paginacao1$lnkProxima", "").Html;
            // Cleans up before asserting, so the rows go away even when the assert throws.
            SiteDatabase.Run(lDelete);

            // The last person, 1670, appears once the list has moved past its first page.
            Assert.Contains("<td>1670</td><td>DEFICIENTE PAGINADO 1670</td>", lHtml);
        }

        [Fact]
        public void HandicappedSelectOpensTheRenewals()
        {
            Browser lList = new Browser(gSite, User + "RegistrationHandicappedList.aspx").Click("btnFilter", "txtName=antonio");
            // Selecting the person opens the renewal form for that user id.
            lList.Click(lList.RowControl("<td>1601</td>", "imgSelect"));
            Assert.EndsWith("RegistrationHandicappedForm.aspx?UsrId=1601", lList.Location);
            // Date, origin and operator of the seeded renewal of user 1601.
            Assert.Contains("<td>01/06/2025</td><td>W</td><td>ADMIN</td>", lList.Html);
        }

        [Fact]
        public void HandicappedRenewAddsARenewal()
        {
            // Counts renewals first, since each run adds one.
            int lRenewals = SiteDatabase.Query("SELECT CRH_ID FROM CARDRENEWHISTORY WHERE USR_ID = 1601").Rows.Count;
            Browser lForm = new Browser(gSite, User + "RegistrationHandicappedForm.aspx?UsrId=1601").Click("btnRenew");
            // Success alert text of the renewal.
            Assert.Contains("Recadastro efetuado com sucesso!", lForm.Alerts);
            Assert.Equal(lRenewals + 1, SiteDatabase.Query("SELECT CRH_ID FROM CARDRENEWHISTORY WHERE USR_ID = 1601").Rows.Count);
        }

        // Elderly (Seltefen/Admin/User/ElderlyForm.aspx) and a user's cards (CardsxUsersList.aspx)

        [Fact]
        public void ElderlySearchListsThePersonByNameAndMother()
        {
            // Searches by both name and mother's name, typed in lower case.
            Browser lForm = new Browser(gSite, User + "ElderlyForm.aspx").Click("btnSearch", "txtNome=jose alves", "txtMae=maria alves");
            Assert.Contains("<td>1602</td><td>JOSE ALVES DE SOUZA</td><td>MARIA ALVES DE SOUZA</td><td>20/07/1950</td>", lForm.Html);
        }

        [Fact]
        public void ElderlySelectLoadsThePerson()
        {
            // Searching by CPF lists the seeded person 1602.
            Browser lForm = new Browser(gSite, User + "ElderlyForm.aspx").Click("btnSearch", "txtCpf=123.456.789-09");
            // Raising the row's edit link loads the person into the form fields.
            lForm.Raise(lForm.RowControl("<td>1602</td>", "lnkEdit"), "");
            Assert.Equal("JOSE ALVES DE SOUZA", lForm.Value("txtNome"));
            Assert.Equal("20/07/1950", lForm.Value("txtNascimento"));
            Assert.Equal("1234567", lForm.Value("txtNrDoc"));
            Assert.Equal("000123", lForm.Value("txtNrRegistro"));
            Assert.Equal("1", lForm.Value("ddlBairro"));
        }

        [Fact]
        public void ElderlySaveUpdatesThePerson()
        {
            Browser lForm = new Browser(gSite, User + "ElderlyForm.aspx").Click("btnSearch", "txtCpf=123.456.789-09");
            // Saves with only the address number changed to the run suffix.
            lForm.Raise(lForm.RowControl("<td>1602</td>", "lnkEdit"), "").Click("btnSalvar", "txtNumero=" + gRun);
            Assert.Contains("Registro atualizado com sucesso. Id do usuário: 1602", lForm.Alerts);
            // The number lands in the user's address of type 1.
            Assert.Equal(gRun, SiteDatabase.Query("SELECT USRADD_ADDNBR FROM USERADDRESSES WHERE USR_ID = 1602 AND AT_ID = 1").Rows[0][0]);
        }

        [Fact]
        public void ElderlySaveStoresTheEmailAsTheUsersEmail()
        {
            string lEmail = "IDOSO" + gRun + "@EXAMPLE.COM";
            Browser lForm = new Browser(gSite, User + "ElderlyForm.aspx").Click("btnSearch", "txtCpf=123.456.789-09");
            lForm.Raise(lForm.RowControl("<td>1602</td>", "lnkEdit"), "").Click("btnSalvar", "txtEmail=" + lEmail);
            // The email is stored among the user's emails with email type 1.
            Assert.Equal("1", SiteDatabase.Value("SELECT EMT_ID FROM USEREMAILS WHERE USR_ID = 1602 AND USREM_ACCOUNT = '" + lEmail + "'"));
        }

        [Fact]
        public void ElderlySaveRegistersANewElderly()
        {
            // Registers a new person from the form with no search first; the name and registration
            // number carry the run suffix.
            new Browser(gSite, User + "ElderlyForm.aspx").Click("btnSalvar", "txtNome=BENEDITA " + gRun, "txtNascimento=10/10/1945",
                "txtMae=RITA COSTA", "txtEndereco=RUA A", "txtNumero=5", "txtNrRegistro=" + gRun, "txtDtCadastro=01/02/2026", "ddlPosto=1");
            // Registration number and UT_ID of the new elderly row, found through the user's name.
            Assert.Equal(gRun + " 1602", string.Join(" ", SiteDatabase.Query("SELECT E.EY_REGISTRATIONNBR, E.UT_ID FROM ELDERLIES E JOIN USERS U ON U.USR_ID = E.USR_ID WHERE U.USR_NAME = 'BENEDITA " + gRun + "'").Rows[0].ItemArray));
        }

        [Fact]
        public void ElderlySaveRefusesAPersonUnderTheElderlyAge()
        {
            // A birth date in 1990 falls outside the accepted age range, so the save is refused
            // with an alert.
            Browser lForm = new Browser(gSite, User + "ElderlyForm.aspx").Click("btnSalvar", "txtNome=JOVEM " + gRun, "txtNascimento=10/10/1990");
            Assert.Contains("O usuário deve ter entre 60 a 120 anos", lForm.Alerts);
        }

        [Fact]
        public void ElderlyCardListOpensTheUsersCards()
        {
            Browser lForm = new Browser(gSite, User + "ElderlyForm.aspx").Click("btnSearch", "txtCpf=123.456.789-09");
            // The cards link answers with a script that opens the user's card list in a new
            // window.
            lForm.Raise(lForm.RowControl("<td>1602</td>", "lnkCardList"), "");
            // Takes the first single-quoted URL passed to window.open.
            string lUrl = Regex.Match(lForm.Html, "window.open\\('([^']*)'").Groups[1].Value;
            Assert.EndsWith("/Seltefen/Admin/User/CardsXUserslist.aspx?id=1602", lUrl);
            // Card number and status text of user 1602's seeded card.
            Assert.Contains("<td>01.04.00001602</td><td>Gravado com sucesso</td>", lForm.Open(lUrl).Html);
        }

        [Fact]
        public void ElderlyZipCodeFillsTheAddress()
        {
            // The zip code button fills the street from the zip code typed.
            Browser lForm = new Browser(gSite, User + "ElderlyForm.aspx").Click("imgCep", "txtCep=01310-100");
            Assert.Equal("AVENIDA PAULISTA 1000", lForm.Value("txtEndereco"));
        }

        // Students (StudentForm.aspx) and their pendencies (PendencyStudentForm.aspx)

        [Fact]
        public void StudentSearchLoadsThePreRegistration()
        {
            // Looks up a pre-registration by its number and fills the student fields from it.
            Browser lForm = new Browser(gSite, User + "StudentForm.aspx").Click("btnSearch", "txtInscricao=2026001");
            Assert.Equal("1603", lForm.Value("txtCodUsuario"));
            Assert.Equal("ANA CLARA MENDES", lForm.Value("txtAluno"));
            Assert.Equal("UNIVERSIDADE DO PARA", lForm.Value("txtEscola"));
            // The city list holds the seeded city's code.
            Assert.Equal("1501402", lForm.Value("ddlCidade"));
        }

        [Fact]
        public void StudentSaveUpdatesTheStudent()
        {
            // Loads the pre-registration first so the save updates user 1603.
            Browser lForm = new Browser(gSite, User + "StudentForm.aspx").Click("btnSearch", "txtInscricao=2026001")
                .Click("btnSalvar", "txtPai=ROBERTO " + gRun, "txtRg=555", "txtCpf=123.456.789-00");
            Assert.Contains("UPDATE_SUCCESSFULLY", lForm.Alerts);
            // The father's name, with the run suffix, is stored on user 1603.
            Assert.Equal("ROBERTO " + gRun, SiteDatabase.Query("SELECT USR_NAMEFATHER FROM USERS WHERE USR_ID = 1603").Rows[0][0]);
        }

        [Fact]
        public void StudentUploadStoresThePhoto()
        {
            // Loads the student, then uploads a small file as the photo.
            Browser lForm = new Browser(gSite, User + "StudentForm.aspx").Click("btnSearch", "txtInscricao=2026001")
                .Upload("btnUpload", "fUpload", "foto.png", Encoding.ASCII.GetBytes("PNG " + gRun));
            // The page shows the photo inline as a base64 data URI of exactly the uploaded bytes.
            Assert.Contains("src=\"data:image/png;base64," + Convert.ToBase64String(Encoding.ASCII.GetBytes("PNG " + gRun)) + "\"", lForm.Html);
        }

        [Fact]
        public void PendencySearchListsTheStudentsPendencies()
        {
            // Here the search box takes the user id 1603, not a registration number.
            Browser lForm = new Browser(gSite, User + "PendencyStudentForm.aspx").Click("btnSearch", "txtInscricao=1603");
            Assert.Equal("ANA CLARA MENDES", lForm.Value("txtAluno"));
            // Seeded pendency and its date.
            Assert.Contains("<td>COMPROVANTE DE MATRICULA</td><td>05/01/2026</td>", lForm.Html);
        }

        [Fact]
        public void PendencyInsertAddsAPendency()
        {
            // Counts active type 2 pendencies first, since each run adds one.
            int lPendencies = SiteDatabase.Query("SELECT USRPD_ID FROM USERSXPENDINGDOCS WHERE USR_ID = 1603 AND PEND_ID = 2 AND USRPD_STATUS = 'A'").Rows.Count;
            // Loads the student, then inserts a pendency of type 2.
            Browser lForm = new Browser(gSite, User + "PendencyStudentForm.aspx").Click("btnSearch", "txtInscricao=1603").Click("btnInserirPend", "ddlPendencia=2");
            Assert.Contains("INSERT_SUCCESSFULLY", lForm.Alerts);
            Assert.Equal(lPendencies + 1, SiteDatabase.Query("SELECT USRPD_ID FROM USERSXPENDINGDOCS WHERE USR_ID = 1603 AND PEND_ID = 2 AND USRPD_STATUS = 'A'").Rows.Count);
        }

        [Fact]
        public void PendencyDeleteInactivatesThePendency()
        {
            // Deletes and reinserts pendency 16031 with a fixed id, so every run starts from one
            // active type 3 row.
            SiteDatabase.Run("DELETE FROM USERSXPENDINGDOCS WHERE USRPD_ID = 16031");
            SiteDatabase.Run("INSERT INTO USERSXPENDINGDOCS (USRPD_ID, USR_ID, PEND_ID, USRPD_STATUS, USRPD_REGDATE, USRPD_REGUSER) VALUES (16031, 1603, 3, 'A', SYSDATE, 'TESTE')");
            Browser lForm = new Browser(gSite, User + "PendencyStudentForm.aspx").Click("btnSearch", "txtInscricao=1603");
            // Pressing the row's ibtnEdit inactivates the pendency.
            lForm.Click(lForm.RowControl("<td>DECLARACAO ESCOLAR</td>", "ibtnEdit"));
            Assert.Equal("I", SiteDatabase.Query("SELECT USRPD_STATUS FROM USERSXPENDINGDOCS WHERE USRPD_ID = 16031").Rows[0][0]);
            // Inactive pendencies drop out of the student's list.
            Assert.DoesNotContain("<td>DECLARACAO ESCOLAR</td>", lForm.Html);
        }

        // Temporary personnel (TempPersonnelRequest.aspx) and temporary users (UserTemporaryInfoList.aspx)

        [Fact]
        public void TempPersonnelRequestMakesTheUsers()
        {
            // Starting HR id from the run suffix: "000042" gives 100420, and the two people made
            // get 100421 and 100422. Multiplying by ten leaves room for both below the next run's
            // range.
            int lFirst = 100000 + int.Parse(gRun) * 10;
            // the user counter UserDo takes keys from, above the users other jobs made with the highest key + 1
            SiteDatabase.Run("UPDATE SEQUENCESCONTROL SET CONTROLVALUE = (SELECT MAX(USR_ID) FROM USERS) WHERE CONTROLNAME = 'USR_ID' AND CONTROLVALUE < (SELECT MAX(USR_ID) FROM USERS)");
            // Choosing operator 1 and 1601 in ddlPF_ID posts back and fills the user name from
            // them.
            Browser lForm = new Browser(gSite, User + "TempPersonnelRequest.aspx").Raise("ddlPF_ID", "", "ddlTP_ID=1", "ddlPF_ID=1601");
            Assert.Equal("VIACAO CENTRAL MOTORISTA", lForm.Value("txtUSR_NAME"));
            // Uploads a three-byte photo and asks for two temporary people starting after HR id
            // lFirst.
            lForm.Upload("btnUpload", "fUpload", "foto.png", Encoding.ASCII.GetBytes("PNG"), "txtPRS_HRID=" + lFirst, "txtQty=2");
            Assert.Contains("Usuário temporário gerado com sucesso.", lForm.Alerts);
            // Finds the people by their HR ids, lFirst + 1 and lFirst + 2, in that order.
            DataTable lPersonnel = SiteDatabase.Query("SELECT P.UT_ID, P.PRS_TEMPCARD, U.USR_NAME FROM PERSONNNEL P JOIN USERS U ON U.USR_ID = P.USR_ID WHERE P.PRS_HRID IN (" + (lFirst + 1) + ", " + (lFirst + 2) + ") ORDER BY P.PRS_HRID");
            Assert.Equal(2, lPersonnel.Rows.Count);
            // The second person has UT_ID 1603, temporary card flag 1, and a name made of the
            // filled name plus its HR id.
            Assert.Equal("1603 1 VIACAO CENTRAL MOTORISTA " + (lFirst + 2), string.Join(" ", lPersonnel.Rows[1].ItemArray));
            // The stored photo is three bytes long, the size of the uploaded bytes.
            Assert.Equal("3", SiteDatabase.Query("SELECT LENGTH(F.USRPH_PHOTO) FROM USERPHOTOS F JOIN PERSONNNEL P ON P.USR_ID = F.USR_ID WHERE P.PRS_HRID = " + (lFirst + 2)).Rows[0][0].ToString());
        }

        [Fact]
        public void UserTemporaryInfoListFindsTheUserByCpf()
        {
            // The CPF filter finds seeded temporary user 1604.
            Browser lList = new Browser(gSite, User + "UserTemporaryInfoList.aspx").Click("btnFilter", "txtUTI_DOCUMENTNBR=987.654.321-00");
            // User, CPF, document, phone and birth date columns of that temporary user.
            Assert.Contains("<td>1604</td><td>987.654.321-00</td><td>7654321</td><td>(91) 9 8888-7777</td><td>15/05/1990</td>", lList.Html);
        }

        [Fact]
        public void UserTemporaryInfoListAsksForAFilter()
        {
            // Pressing filter with every field empty is refused with an alert asking for at least
            // one filter.
            Assert.Contains("Informe ao menos um filtro.", new Browser(gSite, User + "UserTemporaryInfoList.aspx").Click("btnFilter").Alerts);
        }
    }
}
