/*
 * Drives the student-transport and official-letter admin pages through Browser against the site
 * that SiteFixture shares across the "Site" collection, and checks the HTML, alerts and redirect
 * locations each page returns. Tests that change data first write their rows with
 * SiteDatabase.Run, either through the Reset helpers or by deleting and inserting rows with their
 * own ids, so a run does not depend on what an earlier run left. Most tests open a page, post a
 * button or a grid row's control with given field values, and then read the same page or reopen a
 * list filtered to the changed row. Because the class belongs to a collection, xUnit does not run
 * it in parallel with the other classes of that collection.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static WebAdmin.Tests.TestRun;

namespace WebAdmin.Tests
{
    /// <summary>Student transport: user groups and their permissions, pre-registration limits,
    /// official letters, the schools' operators and passwords, batches of students and their changes, staff
    /// cards, with the rows of db/117_wsch.sql, db/117_wsch_limits.sql and db/917_wsch_rows.sql; a test that
    /// changes a row puts it in place first.</summary>
    [Collection("Site")]
    public class StudentTransportTests
    {
        /// <summary>
        /// Folders of the two groups of pages. Each test appends a page name and, where needed, its
        /// query string.
        /// </summary>
        private const string Wsch = "Seltefen/Admin/WSCH/";
        private const string Letters = "Seltefen/Admin/RequestForm/";
        /// <summary>
        /// The one site of the "Site" collection, which is passed to every Browser this class
        /// opens.
        /// </summary>
        private readonly SiteFixture gSite;

        /// <summary>
        /// xUnit passes in the shared SiteFixture. The class keeps no other state of its own.
        /// </summary>
        public StudentTransportTests(SiteFixture pSite)
        {
            gSite = pSite;
        }

        /// <summary>
        /// Puts batch 3601 back to pending with no limit attached and a record count of 2, and
        /// moves students 3601 and 3602 back into it. It also sets limit 11 to active with 3
        /// authorized. Batch tests call it first, and the ones that shrink the batch or lower the
        /// limit call it again at the end.
        /// </summary>
        private static void ResetBatches()
        {
            SiteDatabase.Run("UPDATE PREREGISTRATIONBATCH SET PRB_STATUS = 'P', PRLI_ID = NULL, PRS_RECORDQTY = 2 WHERE PRB_ID = 3601;"
                + "UPDATE PREREGISTRATIONSTUDENT SET PRB_ID = 3601 WHERE PRSTU_ID IN (3601, 3602);"
                + "UPDATE PREREGISTRATIONLIMITS SET PRLI_STATUS = 'A', PRLI_AUTHORIZEDQTY = 3 WHERE PRLI_ID = 11;");
        }

        /// <summary>
        /// Sets change rows 3601 and 3602 back to pending ('P'). It also restores the two fields in
        /// which student 3601's change differs from the registration, as the details page shows:
        /// the mother's name and the school period.
        /// </summary>
        private static void ResetHistory()
        {
            SiteDatabase.Run("UPDATE PREREGISTRATIONHISTORY SET PRSTU_STATUS = 'P' WHERE PRH_ID IN (3601, 3602);"
                + "UPDATE PREREGISTRATIONSTUDENT SET PRSTU_NAMEMOTHER = 'MARIA SOUZA', PRC_ID_SCHOOLPERIOD = 4 WHERE PRSTU_ID = 3601;");
        }

        /// <summary>
        /// Restores the stored password and status of operators 3601 ('A') and 3602 ('B'). The
        /// password tests need these values because generating, blocking and unblocking all rewrite
        /// them.
        /// </summary>
        private static void ResetOperators()
        {
            SiteDatabase.Run("UPDATE PREREGISTRATIONOPERATOR SET PRO_PASSWORD = '3026363A3934', PRO_STATUS = 'A' WHERE PRO_ID = 3601;"
                + "UPDATE PREREGISTRATIONOPERATOR SET PRO_PASSWORD = '383026212730', PRO_STATUS = 'B' WHERE PRO_ID = 3602;");
        }

        // User groups

        [Fact]
        public void UserGroupListShowsTheSeededActiveGroup()
        {
            Browser lList = new Browser(gSite, Wsch + "UsersGroupsList.aspx");

            // Seeded group 1 appears as one row of id, description and status cells.
            Assert.Contains("<td>1</td><td>SECRETARIA DE EDUCACAO</td><td>A</td>", lList.Html);
        }

        [Fact]
        public void UserGroupListFilterLeavesOutOtherGroups()
        {
            // No group has this filter text, so the seeded group must drop out of the list.
            Browser lList = new Browser(gSite, Wsch + "UsersGroupsList.aspx").Click("btnFilter", "txtDesc=NENHUM GRUPO");

            Assert.DoesNotContain("SECRETARIA DE EDUCACAO", lList.Html);
        }

        [Fact]
        public void UserGroupListPagerCountsEveryMatchingGroup()
        {
            // Replaces any leftovers of ids 3700 to 3724 with 25 fresh groups whose descriptions
            // share the prefix that the filter below uses.
            SiteDatabase.Run(new[] { "DELETE FROM SECURITYUSERSGROUPS WHERE SG_GROUPID BETWEEN 3700 AND 3724" }.Concat(Enumerable.Range(0, 25).Select(i =>
                "INSERT INTO SECURITYUSERSGROUPS (SG_GROUPID, SG_DESC, SG_STATUS) VALUES (" + (3700 + i) + ", 'GRUPO PAGINADO " + i + "', 'A')")).ToArray());
            // Only the first page's HTML is read, before the rows are deleted again.
            string lHtml = new Browser(gSite, Wsch + "UsersGroupsList.aspx").Click("btnFilter", "txtDesc=GRUPO PAGINADO").Html;
            // The groups are removed right after the page is read, so the list stays as seeded for
            // the other group tests.
            SiteDatabase.Run("DELETE FROM SECURITYUSERSGROUPS WHERE SG_GROUPID BETWEEN 3700 AND 3724");

            // 25 groups at 10 a page: 3 pages, not the 2 that the first page's 10 rows would give
            Assert.Matches("lblPaginaAtual\">[^<]*<b>1</b>[^<]*<b>3</b>", lHtml);
        }

        [Fact]
        public void UserGroupFormInsertsAGroup()
        {
            string lDesc = "GRUPO TESTE " + Unique();
            // Groups left by earlier runs of this test are removed first, so only the one inserted
            // now carries the prefix.
            SiteDatabase.Run("DELETE FROM SECURITYUSERSGROUPS WHERE SG_DESC LIKE 'GRUPO TESTE %';");
            Browser lForm = new Browser(gSite, Wsch + "UserGroupForm.aspx").Click("btnInsert", "txtDesc=" + lDesc);

            // Assert.Equal against a one-item array also checks that the page raised no other
            // alert.
            Assert.Equal(new[] { "Grupo salvo com sucesso" }, lForm.Alerts);
            Assert.Contains("<td>" + lDesc + "</td><td>A</td>", lForm.Open(Wsch + "UsersGroupsList.aspx").Click("btnFilter", "txtDesc=" + lDesc).Html);
        }

        [Fact]
        public void UserGroupListDeleteDeactivatesTheGroup()
        {
            // Group 3690 is written fresh and active, so the delete always has a row to act on.
            SiteDatabase.Run("DELETE FROM SECURITYUSERSGROUPS WHERE SG_GROUPID = 3690;"
                + "INSERT INTO SECURITYUSERSGROUPS (SG_GROUPID, SG_DESC, SG_STATUS) VALUES (3690, 'GRUPO A EXCLUIR', 'A');");
            Browser lList = new Browser(gSite, Wsch + "UsersGroupsList.aspx").Click("btnFilter", "txtDesc=A EXCLUIR");
            // Raises, with an empty argument, the lnkDelete of the grdGroups row that holds the
            // cell 3690.
            lList.Raise(lList.RowControl("<td>3690</td>", "lnkDelete", "grdGroups"), "");

            Assert.Equal(new[] { "Operação realizada com sucesso." }, lList.Alerts);
            // Only the group's absence from the filtered list is checked, not its status in the
            // table.
            Assert.DoesNotContain("GRUPO A EXCLUIR", lList.Html);
        }

        [Fact]
        public void UserGroupListPermissionsOpenTheGroupsSecurityObjects()
        {
            // Sets group 1's permission on object 3601 to '1111', which the assertion below
            // expects to appear as a checked VIS_3601 box.
            SiteDatabase.Run("UPDATE SECURITYUSERSGROUPSDT SET SGD_PERMISSION = '1111' WHERE SG_GROUPID = 1 AND SO_OBJECTID = 3601;");
            Browser lList = new Browser(gSite, Wsch + "UsersGroupsList.aspx");
            lList.Raise(lList.RowControl("<td>1</td>", "lnkPermission", "grdGroups"), "");

            // The link redirects to the permissions form with the group id in the query string,
            // and the test then opens that address itself.
            Assert.EndsWith(Wsch + "UserGroupPermissionsForm.aspx?GroupId=1", lList.Location);
            // The pattern ties the VIS_3601 box to the label PRE-CADASTRO DE ALUNOS before it, and
            // requires that box to be checked.
            Assert.Matches("PRE-CADASTRO DE ALUNOS</span><input [^>]*myname=\"VIS_3601\"[^>]*checked=\"checked\"", lList.Open(Wsch + "UserGroupPermissionsForm.aspx?GroupId=1").Html);
        }

        [Fact]
        public void UserGroupPermissionsFormSavesTheCheckedObjects()
        {
            // Removes object 3602 from group 1 first, so a checked box afterwards can only come
            // from this save.
            SiteDatabase.Run("DELETE FROM SECURITYUSERSGROUPSDT WHERE SG_GROUPID = 1 AND SO_OBJECTID = 3602;");
            // hidSOIds carries one id;permission pair per object, separated by commas, here for
            // objects 3601 and 3602.
            Browser lForm = new Browser(gSite, Wsch + "UserGroupPermissionsForm.aspx?GroupId=1").Click("btnUpdate", "hidSOIds=3601;1111,3602;1111");

            Assert.Equal(new[] { "Operação realizada com sucesso." }, lForm.Alerts);
            // Html is the form returned by the save, so the new permission must already show on
            // it.
            Assert.Matches("LOTES DE ALUNOS</span><input [^>]*myname=\"VIS_3602\"[^>]*checked=\"checked\"", lForm.Html);
        }

        // Limits

        [Fact]
        public void LimitListShowsTheSeededLimit()
        {
            Browser lList = new Browser(gSite, Wsch + "ListLimits.aspx").Click("btnFilter", "txtIdLimits=10");

            Assert.Contains("<td>10</td><td>POSTO CENTRO</td><td>01/02/2026</td><td>31/03/2026</td>", lList.Html);
        }

        [Fact]
        public void LimitListFiltersByLocation()
        {
            // Filtering on location 11 must keep location 10's limits out.
            Browser lList = new Browser(gSite, Wsch + "ListLimits.aspx").Click("btnFilter", "ddlLocal=11");

            Assert.Contains("<td>11</td><td>POSTO ESCOLAR CAMPINAS</td>", lList.Html);
            Assert.DoesNotContain("POSTO CENTRO</td>", lList.Html);
        }

        [Fact]
        public void LimitListEditOpensTheLimitForm()
        {
            Browser lList = new Browser(gSite, Wsch + "ListLimits.aspx").Click("btnFilter", "txtIdLimits=10");
            // The Edit link of limit 10 redirects to the form with LimitId in the query string.
            lList.Raise(lList.RowControl("<td>10</td>", "lnkEdit", "grdLimits"), "");

            Assert.EndsWith(Wsch + "LimitsForm.aspx?LimitId=10", lList.Location);
        }

        [Fact]
        public void LimitListActivatingALimitInactivatesTheOthersOfItsLocation()
        {
            // Builds location 3690 with two limits in different halves of 2030: 3691 is active
            // with 10 authorized, and 3692 is inactive with 20. The limits are deleted before
            // their location, and the quantities are what tell the two rows apart below.
            SiteDatabase.Run("DELETE FROM PREREGISTRATIONLIMITS WHERE PRL_ID = 3690; DELETE FROM PREREGISTRATIONLOCAL WHERE PRL_ID = 3690;"
                + "INSERT INTO PREREGISTRATIONLOCAL (PRL_ID, PRL_DESC, PRL_STATUS) VALUES (3690, 'POSTO DE TESTE', 'A');"
                + "INSERT INTO PREREGISTRATIONLIMITS (PRLI_ID, PRL_ID, PRLI_DATESTART, PRLI_DATEEND, PRLI_AUTHORIZEDQTY, PRLI_STATUS) VALUES (3691, 3690, DATE '2030-01-01', DATE '2030-06-30', 10, 'A');"
                + "INSERT INTO PREREGISTRATIONLIMITS (PRLI_ID, PRL_ID, PRLI_DATESTART, PRLI_DATEEND, PRLI_AUTHORIZEDQTY, PRLI_STATUS) VALUES (3692, 3690, DATE '2030-07-01', DATE '2030-12-31', 20, 'I');");
            Browser lList = new Browser(gSite, Wsch + "ListLimits.aspx").Click("btnFilter", "ddlLocal=3690");
            // Activates 3692 through its btnAtivar. Afterwards the row with 20 reads ATIVO and the
            // row with 10 reads INATIVO, which leaves one active limit at this location.
            lList.Click(lList.RowControl("<td>3692</td>", "btnAtivar", "grdLimits"));

            Assert.Equal(new[] { "Status alterado com sucesso." }, lList.Alerts);
            Assert.Contains("<td>20</td><td>ATIVO</td>", lList.Html);
            Assert.Contains("<td>10</td><td>INATIVO</td>", lList.Html);
        }

        [Fact]
        public void LimitFormShowsTheSeededLimit()
        {
            Browser lForm = new Browser(gSite, Wsch + "LimitsForm.aspx?LimitId=10");

            // On edit, the form fills in limit 10's authorized quantity, 250, and disables the
            // location list.
            Assert.Contains("value=\"250\" name=\"ctl00$ContentPlaceHolder1$txtQtdAutorizada\"", lForm.Html);
            Assert.Contains("id=\"ctl00_ContentPlaceHolder1_ddlLocal\" disabled=\"disabled\"", lForm.Html);
            Assert.Contains("<option selected=\"selected\" value=\"10\">POSTO CENTRO</option>", lForm.Html);
        }

        [Fact]
        public void LimitFormInsertsALimit()
        {
            // Removes location 10's limits past 2099 left by earlier runs. Otherwise the 2100
            // period would overlap its own copy and be refused, as in the overlap test below.
            SiteDatabase.Run("DELETE FROM PREREGISTRATIONLIMITS WHERE PRL_ID = 10 AND PRLI_DATESTART > DATE '2099-01-01';");
            Browser lForm = new Browser(gSite, Wsch + "LimitsForm.aspx")
                .Click("btnSalvar", "txtDataInicio=01/01/2100", "txtDataFinal=31/12/2100", "txtQtdAutorizada=45", "ddlLocal=10");

            Assert.Equal(new[] { "Periodo salvo com sucesso" }, lForm.Alerts);
            Assert.Contains("<td>POSTO CENTRO</td><td>01/01/2100</td><td>31/12/2100</td><td>45</td>", lForm.Open(Wsch + "ListLimits.aspx").Click("btnFilter", "ddlLocal=10").Html);
        }

        [Fact]
        public void LimitFormRefusesAPeriodOverlappingAnother()
        {
            // The period 15/03/2026 to 15/04/2026 overlaps seeded limit 10 (01/02/2026 to
            // 31/03/2026) from 15/03 to 31/03. Nothing is saved, so no cleanup follows.
            Browser lForm = new Browser(gSite, Wsch + "LimitsForm.aspx")
                .Click("btnSalvar", "txtDataInicio=15/03/2026", "txtDataFinal=15/04/2026", "txtQtdAutorizada=5", "ddlLocal=10");

            Assert.Equal(new[] { "Já existe um Período para as datas cadastradas" }, lForm.Alerts);
        }

        [Fact]
        public void LimitFormUpdatesTheLimit()
        {
            // Limit 3693 is written fresh at location 11 with 30 authorized. The form posts only
            // the new quantity, 35, and the list must keep the dates as they were.
            SiteDatabase.Run("DELETE FROM PREREGISTRATIONLIMITS WHERE PRLI_ID = 3693;"
                + "INSERT INTO PREREGISTRATIONLIMITS (PRLI_ID, PRL_ID, PRLI_DATESTART, PRLI_DATEEND, PRLI_AUTHORIZEDQTY, PRLI_STATUS) VALUES (3693, 11, DATE '2031-01-01', DATE '2031-06-30', 30, 'I');");
            Browser lForm = new Browser(gSite, Wsch + "LimitsForm.aspx?LimitId=3693").Click("btnSalvar", "txtQtdAutorizada=35");

            Assert.Equal(new[] { "Periodo salvo com sucesso" }, lForm.Alerts);
            Assert.Contains("<td>3693</td><td>POSTO ESCOLAR CAMPINAS</td><td>01/01/2031</td><td>30/06/2031</td><td>35</td>",
                lForm.Open(Wsch + "ListLimits.aspx").Click("btnFilter", "txtIdLimits=3693").Html);
        }

        // Official letters

        private static void PutLetter(int pId, string pDesc, string pStatus)
        {
            // Rewrites letter pId for provider 160, opened on 03/02/2026. Only status 'C' gets a
            // close date (20/02/2026); every other status gets NULL, which the list shows as
            // &nbsp;. Each test passes its own id from 36900 upward, so no two tests share a
            // letter.
            SiteDatabase.Run("DELETE FROM DEPOTREQUESTFORMMT WHERE DRFM_ID = " + pId + ";"
                + "INSERT INTO DEPOTREQUESTFORMMT (DRFM_ID, TP_ID, DRFM_DESC, DRFM_DATEOPEN, DRFM_DATECLOSE, DRFM_STATUS) VALUES (" + pId
                + ", 160, '" + pDesc + "', DATE '2026-02-03', " + (pStatus == "C" ? "DATE '2026-02-20'" : "NULL") + ", '" + pStatus + "');");
        }

        [Fact]
        public void LetterListShowsTheSeededLetter()
        {
            // Letter 3600 comes from the seed, and no test here writes it, so its row stays fixed.
            Browser lList = new Browser(gSite, Letters + "RequestFormList.aspx").Click("btnFilter", "txtNRequestForm=3600");

            Assert.Contains("<td>3600</td><td>1</td><td>OFICIO DE CARTOES ESCOLARES</td><td>02/02/2026</td>", lList.Html);
        }

        [Fact]
        public void LetterListFiltersByStatus()
        {
            PutLetter(36900, "OFICIO INATIVO", "I");
            Browser lList = new Browser(gSite, Letters + "RequestFormList.aspx").Click("btnFilter", "ddlStatus=I", "ddlTransportProvider=160");

            Assert.Contains("<td>36900</td>", lList.Html);
            Assert.DoesNotContain("<td>3600</td>", lList.Html);
        }

        [Fact]
        public void LetterListAlterOpensTheLetter()
        {
            Browser lList = new Browser(gSite, Letters + "RequestFormList.aspx").Click("btnFilter", "txtNRequestForm=3600");
            // The lnkAlterar link of letter 3600 redirects to the form with DRFM_ID in the query
            // string.
            lList.Raise(lList.RowControl("<td>3600</td>", "lnkAlterar", "grdRequestForm"), "");

            Assert.EndsWith(Letters + "RequestForm.aspx?DRFM_ID=3600", lList.Location);
        }

        [Fact]
        public void LetterListClosesTheLetter()
        {
            PutLetter(36901, "OFICIO A FECHAR", "O");
            Browser lList = new Browser(gSite, Letters + "RequestFormList.aspx").Click("btnFilter", "txtNRequestForm=36901");
            // Closing stamps the close date, so the check builds today's date in dd/MM/yyyy from
            // DateTime.Today.
            lList.Raise(lList.RowControl("<td>36901</td>", "lnkClose", "grdRequestForm"), "");

            Assert.Equal(new[] { "Ofício Fechado com sucesso!" }, lList.Alerts);
            Assert.Contains("<td>" + DateTime.Today.ToString("dd/MM/yyyy") + "</td><td>FECHADO</td>", lList.Html);
        }

        [Fact]
        public void LetterListInactivatesTheLetter()
        {
            PutLetter(36902, "OFICIO A EXCLUIR", "O");
            Browser lList = new Browser(gSite, Letters + "RequestFormList.aspx").Click("btnFilter", "txtNRequestForm=36902");
            // lnkExcluir leaves the letter in the list, now with status INATIVO.
            lList.Raise(lList.RowControl("<td>36902</td>", "lnkExcluir", "grdRequestForm"), "");

            Assert.Equal(new[] { "Ofício Inativo com sucesso!" }, lList.Alerts);
            Assert.Contains("<td>INATIVO</td>", lList.Html);
        }

        [Fact]
        public void LetterFormInsertsALetter()
        {
            string lDesc = "OFICIO " + Unique();
            // A new letter for provider 2 with status O. The list shows it as ABERTO with an empty
            // close date.
            Browser lForm = new Browser(gSite, Letters + "RequestForm.aspx")
                .Click("btnSalvar", "ddlTransportProvider=2", "txtOpenDate=10/03/2026", "txtObservacao=" + lDesc, "ddlStatus=O");

            Assert.Equal(new[] { "Ofício salvo com sucesso" }, lForm.Alerts);
            Assert.Contains("<td>2</td><td>" + lDesc + "</td><td>10/03/2026</td><td>&nbsp;</td><td>ABERTO</td>",
                lForm.Open(Letters + "RequestFormList.aspx").Click("btnFilter", "ddlTransportProvider=2").Html);
        }

        [Fact]
        public void LetterFormUpdatesTheLetter()
        {
            PutLetter(36903, "OFICIO A ALTERAR", "O");
            Browser lForm = new Browser(gSite, Letters + "RequestForm.aspx?DRFM_ID=36903");
            // The form must first load the letter's description into txtObservacao before the new
            // description is posted.
            Assert.Equal("OFICIO A ALTERAR", lForm.Value("txtObservacao"));
            lForm.Click("btnSalvar", "txtObservacao=OFICIO ALTERADO", "ddlStatus=A");

            Assert.Equal(new[] { "Ofício salvo com sucesso" }, lForm.Alerts);
            // Status A appears in the list as EM ANDAMENTO, and the close date stays empty.
            Assert.Contains("<td>36903</td><td>160</td><td>OFICIO ALTERADO</td><td>03/02/2026</td><td>&nbsp;</td><td>EM ANDAMENTO</td>",
                lForm.Open(Letters + "RequestFormList.aspx").Click("btnFilter", "txtNRequestForm=36903").Html);
        }

        [Fact]
        public void LetterFormKeepsTheStatusItDoesNotChange()
        {
            PutLetter(36905, "OFICIO EM ANDAMENTO", "A");
            Browser lForm = new Browser(gSite, Letters + "RequestForm.aspx?DRFM_ID=36905");
            // The status list loads as A, and the post below sends only a new description.
            Assert.Equal("A", lForm.Value("ddlStatus"));
            lForm.Click("btnSalvar", "txtObservacao=OFICIO ALTERADO");

            Assert.Contains("<td>OFICIO ALTERADO</td><td>03/02/2026</td><td>&nbsp;</td><td>EM ANDAMENTO</td>",
                lForm.Open(Letters + "RequestFormList.aspx").Click("btnFilter", "txtNRequestForm=36905").Html);
        }

        [Fact]
        public void LetterFormSavesTheCardBatchOfAClosedLetter()
        {
            PutLetter(36904, "OFICIO FECHADO", "C");
            // A closed letter keeps its close date of 20/02/2026. Posting ddlBatchNbr=3600
            // attaches card batch 3600, which appears in the row's last cell.
            Browser lForm = new Browser(gSite, Letters + "RequestForm.aspx?DRFM_ID=36904").Click("btnSalvar", "ddlBatchNbr=3600");

            Assert.Equal(new[] { "Ofício salvo com sucesso" }, lForm.Alerts);
            Assert.Contains("<td>20/02/2026</td><td>FECHADO</td><td>3600</td>",
                lForm.Open(Letters + "RequestFormList.aspx").Click("btnFilter", "txtNRequestForm=36904").Html);
        }

        // The schools' operators and their passwords

        private Browser OperatorList()
        {
            // Lists only school 3600's operators. The password tests read the DIR3600 and SEC3600
            // rows from this filtered list.
            return new Browser(gSite, Wsch + "PasswordGeneratorList.aspx").Click("btnFilter", "ddlNameSchool=3600");
        }

        [Fact]
        public void PasswordListShowsTheSchoolsOperatorsWithTheirPasswords()
        {
            // ResetOperators runs first because other tests change these passwords and statuses.
            ResetOperators();

            Assert.Contains("<td>DIRETOR ESCOLA CENTRAL</td><td>DIR3600</td><td>ESCOLA</td><td>A</td>", OperatorList().Html);
        }

        [Fact]
        public void PasswordListCityLoadsItsSchools()
        {
            // Raising ddlCidade with city 3509502 fills the school list, and school 3600 must be
            // among the options.
            Browser lList = new Browser(gSite, Wsch + "PasswordGeneratorList.aspx").Raise("ddlCidade", "", "ddlCidade=3509502");

            Assert.Contains("<option value=\"3600\">3600 - ESCOLA ESTADUAL CENTRAL</option>", lList.Html);
        }

        [Fact]
        public void PasswordListSendsTheDirectorsPasswordMail()
        {
            ResetOperators();
            Browser lList = OperatorList();
            // Raises DIR3600's lnkSendMail with that row's chkRow posted as checked.
            lList.Raise(lList.RowControl("<td>DIR3600</td>", "lnkSendMail", "grdSendMails"), "", lList.RowControl("<td>DIR3600</td>", "chkRow", "grdSendMails") + "=on");

            Assert.Equal(new[] { "E-mail enviado com sucesso." }, lList.Alerts);
            // the password as the list shows it, not as it is stored
            Assert.Equal("OPERADOR: DIR3600 SENHA: ESCOLA", SiteDatabase.Query("SELECT SMA_BODY FROM SENDMAILS WHERE SMA_BODY LIKE 'Operador: DIR3600 %' ORDER BY SMA_ID DESC LIMIT 1").Rows[0][0]);
        }

        [Fact]
        public void PasswordListUnblocksTheSchoolsOperators()
        {
            ResetOperators();
            Browser lList = OperatorList();
            // After ResetOperators, SEC3600 is blocked, as the generate-all test shows. Unblocking
            // from its row turns it to A in the list reloaded by btnFilter.
            lList.Raise(lList.RowControl("<td>SEC3600</td>", "lnkUnblock", "grdSendMails"), "");

            Assert.Equal(new[] { "Usuários Desbloqueados com sucesso!" }, lList.Alerts);
            Assert.Contains("<td>SEC3600</td><td>MESTRE</td><td>A</td>", lList.Click("btnFilter").Html);
        }

        [Fact]
        public void PasswordListGeneratesTheCheckedSchoolsPassword()
        {
            ResetOperators();
            Browser lList = OperatorList();
            // With only DIR3600 checked, the page generates a six-letter password. SEC3600 of the
            // same school must show that same password, and it must differ from the one restored
            // earlier.
            lList.Click("btnPassGeneration", lList.RowControl("<td>DIR3600</td>", "chkRow", "grdSendMails") + "=on");

            Assert.Equal(new[] { "Senha(s) gerada(s) com sucesso." }, lList.Alerts);
            string lPassword = Regex.Match(lList.Html, "<td>DIR3600</td><td>([A-Z]{6})</td>").Groups[1].Value;
            Assert.NotEqual("ESCOLA", lPassword);
            Assert.Contains("<td>SEC3600</td><td>" + lPassword + "</td>", lList.Html);
        }

        [Fact]
        public void PasswordListGeneratesEveryActiveOperatorsPassword()
        {
            ResetOperators();
            // btnPassGenerationAll needs no filter. Afterwards DIR3600's old password is gone,
            // while blocked SEC3600 keeps MESTRE, so only active operators get a new one.
            Browser lList = new Browser(gSite, Wsch + "PasswordGeneratorList.aspx").Click("btnPassGenerationAll");

            Assert.Equal(new[] { "Senha(s) gerada(s) com sucesso." }, lList.Alerts);
            Assert.DoesNotContain("<td>DIR3600</td><td>ESCOLA</td>", lList.Click("btnFilter", "ddlNameSchool=3600").Html);
            Assert.Contains("<td>SEC3600</td><td>MESTRE</td><td>B</td>", lList.Html);
        }

        [Fact]
        public void PasswordListBlocksTheCitysOperators()
        {
            ResetOperators();
            // Blocking by city 3509502 reaches school 3600's operators, so DIR3600 turns to B with
            // its password unchanged.
            Browser lList = new Browser(gSite, Wsch + "PasswordGeneratorList.aspx").Click("btnBlockPeriod", "ddlCidade=3509502");

            Assert.Equal(new[] { "Usuários Bloqueados com sucesso!" }, lList.Alerts);
            Assert.Contains("<td>DIR3600</td><td>ESCOLA</td><td>B</td>", lList.Click("btnFilter", "ddlNameSchool=3600").Html);
        }

        [Fact]
        public void PasswordListExportsTheOperatorsSpreadsheet()
        {
            Browser lList = new Browser(gSite, Wsch + "PasswordGeneratorList.aspx").Click("btnExportar");

            // The body starts with PK, which begins every ZIP archive, and an .xlsx spreadsheet is
            // stored in that format.
            Assert.StartsWith("PK", lList.Html);
        }

        // Batches of students

        private Browser BatchList()
        {
            // Lists the batches of school 3600, whose period is tied to POSTO ESCOLAR CAMPINAS
            // through limit 11.
            return new Browser(gSite, Wsch + "BatchList.aspx").Click("btnFilter", "ddlNameSchool=3600");
        }

        [Fact]
        public void BatchListShowsTheSchoolsPeriodAndBatches()
        {
            ResetBatches();
            Browser lList = BatchList();

            Assert.Contains("POSTO DE ATENDIMENTO: POSTO ESCOLAR CAMPINAS", lList.Html);
            // The 3 is limit 11's authorized quantity. The 2 drops to 0 once batch 3601's 2
            // students are approved, as the release test shows.
            Assert.Contains("<td>3</td><td>2</td>", lList.Html);
            Assert.Contains("<td>3601</td><td>2026/0001</td><td>PENDENTE</td><td>2</td><td>PENDENTE</td>", lList.Html);
        }

        [Fact]
        public void BatchListDetailOpensTheBatch()
        {
            ResetBatches();
            Browser lList = BatchList();
            // The image button in batch 3601's row redirects to that batch's details page.
            lList.Click(lList.RowControl("<td>3601</td>", "imbDetailBatch", "grdBatch"));

            Assert.EndsWith(Wsch + "BatchDetails.aspx?BatchId=3601", lList.Location);
        }

        [Fact]
        public void BatchListReleasesTheCheckedBatchWithinTheLimit()
        {
            ResetBatches();
            Browser lList = BatchList();
            // Batch 3601's box is posted with the value 2. Its 2 students fit within the limit of
            // 3, so the batch turns APROVADO and the second summary cell goes from 2 to 0.
            lList.Click("btnLiberar", lList.RowControl("<td>3601</td>", "chkRowBatch", "grdBatch") + "=2");

            Assert.Equal(new[] { "Lotes Aprovados com sucesso." }, lList.Alerts);
            Assert.Contains("<td>3601</td><td>2026/0001</td><td>PENDENTE</td><td>2</td><td>APROVADO</td>", lList.Html);
            Assert.Contains("<td>3</td><td>0</td>", lList.Html);
        }

        [Fact]
        public void BatchListRefusesBatchesOverTheLimit()
        {
            ResetBatches();
            // With the limit lowered from 3 to 2, the same batch of 2 is refused.
            SiteDatabase.Run("UPDATE PREREGISTRATIONLIMITS SET PRLI_AUTHORIZEDQTY = 2 WHERE PRLI_ID = 11;");
            Browser lList = BatchList();
            lList.Click("btnLiberar", lList.RowControl("<td>3601</td>", "chkRowBatch", "grdBatch") + "=2");
            // Restores the limit of 3 before the assertion, so a failing assertion cannot leave
            // the limit at 2 for other tests.
            ResetBatches();

            Assert.Equal(new[] { "Quantidade de alunos no lote ultrapassa o limite permitido." }, lList.Alerts);
        }

        [Fact]
        public void BatchDetailsListsAndFiltersTheBatchStudents()
        {
            ResetBatches();
            Browser lDetails = new Browser(gSite, Wsch + "BatchDetails.aspx?BatchId=3601");
            Assert.Contains("<td>3602</td><td>BRUNO LIMA</td><td>2026-0002</td><td>20/07/2014</td>", lDetails.Html);

            // The filter text "ana" keeps ANA SOUZA and drops BRUNO LIMA, so lower-case input
            // matches the upper-case name.
            Assert.DoesNotContain("BRUNO LIMA", lDetails.Click("btnFilter", "txtNameStudent=ana").Html);
            Assert.Contains("<td>3601</td><td>ANA SOUZA</td>", lDetails.Html);
        }

        [Fact]
        public void BatchDetailsRemovesTheCheckedStudent()
        {
            ResetBatches();
            Browser lDetails = new Browser(gSite, Wsch + "BatchDetails.aspx?BatchId=3601");
            // Removing student 3602 leaves 1 student in batch 3601, which the batch list then
            // shows. ResetBatches at the end moves the student back.
            lDetails.Click("btnRemoveStudents", lDetails.RowControl("<td>3602</td>", "chkRow", "grdDetailBatch") + "=on");

            Assert.Equal(new[] { "Alunos Removidos do lote" }, lDetails.Alerts);
            Assert.DoesNotContain("BRUNO LIMA", lDetails.Html);
            Assert.Contains("<td>3601</td><td>2026/0001</td><td>PENDENTE</td><td>1</td>", BatchList().Html);
            ResetBatches();
        }

        // The students' changes

        private Browser HistoryList(params string[] pFilter)
        {
            // With no fields given, the list still holds the pending changes 3601 and 3602.
            return new Browser(gSite, Wsch + "StudentHistoryList.aspx").Click("btnFilter", pFilter);
        }

        [Fact]
        public void StudentHistoryListShowsThePendingChanges()
        {
            ResetHistory();

            Assert.Contains("<td>3601</td><td>ANA SOUZA</td><td>ESCOLA ESTADUAL CENTRAL</td><td>PENDENTE</td><td>P</td>", HistoryList().Html);
        }

        [Fact]
        public void StudentHistoryListFiltersByName()
        {
            ResetHistory();
            // The name filter "bruno", together with school 3600 and situation P, keeps only
            // change 3602.
            Browser lList = HistoryList("txtNameStudent=bruno", "ddlNameSchool=3600", "ddlSituation=P");

            Assert.Contains("<td>3602</td><td>BRUNO LIMA</td>", lList.Html);
            Assert.DoesNotContain("ANA SOUZA", lList.Html);
        }

        [Fact]
        public void StudentHistoryListSelectOpensTheDetails()
        {
            ResetHistory();
            Browser lList = HistoryList();
            lList.Raise(lList.RowControl("<td>3601</td>", "lnkSelect", "grdHistory"), "");

            // The details address carries the student id and _EscolaId=0.
            Assert.EndsWith(Wsch + "StudentHistoryDetails.aspx?StudentId=3601&_EscolaId=0", lList.Location);
        }

        [Fact]
        public void StudentHistoryListDeleteRemovesTheChange()
        {
            ResetHistory();
            Browser lList = HistoryList();
            // Deletes change 3602 through lnkDelete. The list reloaded by btnFilter must no longer
            // show it.
            lList.Raise(lList.RowControl("<td>3602</td>", "lnkDelete", "grdHistory"), "");

            Assert.Equal(new[] { "Operação realizada com sucesso." }, lList.Alerts);
            Assert.DoesNotContain("BRUNO LIMA", lList.Click("btnFilter").Html);
            ResetHistory();
        }

        [Fact]
        public void StudentHistoryDetailsShowsTheChangeBesideTheRegistration()
        {
            ResetHistory();
            Browser lDetails = new Browser(gSite, Wsch + "StudentHistoryDetails.aspx?StudentId=3601&_EscolaId=0");

            // Each row pairs the registered value with the pending one, shown in blue.
            Assert.Contains("<td>MARIA SOUZA</td><td><span style='color:blue'>MARIA DE SOUZA</span></td>", lDetails.Html);
            Assert.Contains("<td>MANHA</td><td><span style='color:blue'>TARDE</span></td>", lDetails.Html);
        }

        [Fact]
        public void StudentHistoryDetailsApproveTakesTheChange()
        {
            ResetHistory();
            Browser lDetails = new Browser(gSite, Wsch + "StudentHistoryDetails.aspx?StudentId=3601&_EscolaId=0").Click("btnApprove");

            Assert.EndsWith(Wsch + "StudentHistoryList.aspx", lDetails.Location);
            // After approval, both columns for the mother's name read MARIA DE SOUZA. ResetHistory
            // then puts back MARIA SOUZA.
            Assert.Contains("<td>MARIA DE SOUZA</td><td>MARIA DE SOUZA</td>", lDetails.Open(Wsch + "StudentHistoryDetails.aspx?StudentId=3601&_EscolaId=0").Html);
            ResetHistory();
        }

        [Fact]
        public void StudentHistoryDetailsApproveGivesTheBirthDateTheRegistrationLacks()
        {
            ResetHistory();
            // Clears student 3602's birth date, so approving must fill it in.
            SiteDatabase.Run("UPDATE PREREGISTRATIONSTUDENT SET PRSTU_BIRTHDATE = NULL WHERE PRSTU_ID = 3602;");

            Browser lDetails = new Browser(gSite, Wsch + "StudentHistoryDetails.aspx?StudentId=3602&_EscolaId=0").Click("btnApprove");

            Assert.EndsWith(Wsch + "StudentHistoryList.aspx", lDetails.Location);
            // DATE_FORMAT turns the stored date into text, here 2014-07-20, the same date the
            // batch details show for this student as 20/07/2014.
            Assert.Equal("2014-07-20", SiteDatabase.Value("SELECT DATE_FORMAT(PRSTU_BIRTHDATE, '%Y-%m-%d') FROM PREREGISTRATIONSTUDENT WHERE PRSTU_ID = 3602;"));
            ResetHistory();
        }

        [Fact]
        public void StudentHistoryDetailsOverruleRefusesTheChange()
        {
            ResetHistory();
            Browser lDetails = new Browser(gSite, Wsch + "StudentHistoryDetails.aspx?StudentId=3602&_EscolaId=0").Click("btnOverrule");

            Assert.EndsWith(Wsch + "StudentHistoryList.aspx", lDetails.Location);
            // Overruling leaves change 3602 in the list, with its last cell reading D instead of
            // P.
            Assert.Contains("<td>3602</td><td>BRUNO LIMA</td><td>ESCOLA ESTADUAL CENTRAL</td><td>PENDENTE</td><td>D</td>", HistoryList().Html);
            ResetHistory();
        }

        // Staff cards

        [Fact]
        public void PreLimitsFormMakesTheStaffUsersWithTheirPhoto()
        {
            // Posts btnSalvar with a small file named foto.jpg in fUpload along with the staff
            // fields. The page must then report that the cards are pending printing.
            Browser lForm = new Browser(gSite, Wsch + "PreLimitsForm.aspx").Upload("btnSalvar", "fUpload", "foto.jpg", new byte[] { 0xFF, 0xD8, 0xFF, 0xE0, 1, 2, 3 },
                "txtName=MOTORISTA " + Unique(), "txtRegistry=M-77", "ddlTransportProvider=1", "ddlFunction=3601", "txtQtyGenerated=2");

            Assert.Contains("Os cartões estão pendentes para impressão.", lForm.Html);
        }
    }
}
