/*
 * Drives the POS administration pages through a Browser and checks two things: what each page
 * shows or alerts, and what the database holds afterwards, read through SiteDatabase. Tests are
 * grouped by page family: terminals and their tabs, terminal lines and sections, locations,
 * receipts and their lines, receipt types, terminal conditions and operator groups. Helpers create
 * fresh rows whose descriptions carry a Unique suffix (NewTerminal, NewReceipt, NewReceiptText,
 * NewOperatorGroup), or run a tab scenario shared by several tests (TerminalLinkIsDeletedAndAdded,
 * TerminalLinkIsAddedOnce). Tests that insert fixed codes delete those codes before inserting
 * them.
 */
using System;
using System.Data;
using System.Globalization;
using System.Linq;
using Xunit;
using static WebAdmin.Tests.TestRun;

namespace WebAdmin.Tests
{
    /// <summary>POS devices, locations, operators and receipts: each job of the pages of
    /// Seltefen/POSSys and Seltefen/Admin/PosOperatorGroups on the rows of db/103_posdevices.sql,
    /// db/103_posreceipts.sql and db/903_posdevices_rows.sql. Rows a test changes are its own, or
    /// changed so that running it again gives the same result.</summary>
    [Collection("Site")]
    public class PosDevicesTests
    {
        /// <summary>
        /// Site-relative folder of the terminal, location and receipt pages; Groups is the folder
        /// of the operator group pages.
        /// </summary>
        private const string PosSys = "Seltefen/POSSys/";
        private const string Groups = "Seltefen/Admin/PosOperatorGroups/";
        private readonly SiteFixture gSite;

        public PosDevicesTests(SiteFixture pSite)
        {
            gSite = pSite;
        }

        // Terminals: Pos_Device_List and Pos_Device_Form with its tabs

        [Fact]
        public void DeviceListShowsTheSeededTerminal()
        {
            // Click posts btnFilter with the listed field values. The row must show code,
            // description, location and the status text exactly as asserted.
            Browser lList = new Browser(gSite, PosSys + "Pos_Device_List.aspx").Click("btnFilter", "txtID=1");
            Assert.Contains("<td>1</td><td>POS LOJA CENTRO</td><td>1</td><td>SelectStatusActive</td>", lList.Html);
        }

        [Fact]
        public void DeviceListFiltersByDescription()
        {
            // The lower-case filter must find the upper-case description, and it must exclude the
            // other seeded terminal.
            Browser lList = new Browser(gSite, PosSys + "Pos_Device_List.aspx").Click("btnFilter", "txtDescription=quiosque");
            Assert.Contains("<td>POS QUIOSQUE</td>", lList.Html);
            Assert.DoesNotContain("<td>POS LOJA CENTRO</td>", lList.Html);
        }

        [Fact]
        public void DeviceListFilterFromALaterPageStartsOnTheFirstPage()
        {
            // Removes, then inserts, terminals 930 to 950 (930 + SEQ for each SEQ row of
            // SEQ_0_TO_20), enough rows for the pager to offer a next page. Deleting first lets a
            // rerun start from the same state.
            SiteDatabase.Run("DELETE FROM POS_DEVICE WHERE PD_CODE BETWEEN 930 AND 950;"
                + "INSERT INTO POS_DEVICE (PD_CODE, PL_CODE, PD_DESC, PD_STATUS) SELECT 930 + SEQ, 1, CONCAT('POS PAGINADO ', 930 + SEQ), 'A' FROM SEQ_0_TO_20;");
            // Filters, then follows the pager's lnkProxima postback, so the grid sits on a later
            // page before the narrower filter is posted.
            Browser lList = new Browser(gSite, PosSys + "Pos_Device_List.aspx").Click("btnFilter", "txtDescription=PAGINADO").Raise("Wuc_Paginacao1$lnkProxima", "");
            // A new filter that matches one row must send the grid back to its first page; left on
            // the later page, the single match would not show.
            string lHtml = lList.Click("btnFilter", "txtDescription=PAGINADO 940").Html;
            // Cleanup runs before the assertion, so a failing check still leaves no rows behind.
            // The delete at the start covers a run that stopped earlier.
            SiteDatabase.Run("DELETE FROM POS_DEVICE WHERE PD_CODE BETWEEN 930 AND 950;");

            Assert.Contains("<td>POS PAGINADO 940</td>", lHtml);
        }

        [Fact]
        public void DeviceListEditOpensTheTerminal()
        {
            // Edit$0 is the grid command name and the row index joined by $, here the first row.
            // The list then redirects to the form for terminal 1.
            Browser lForm = new Browser(gSite, PosSys + "Pos_Device_List.aspx").Click("btnFilter", "txtDescription=loja centro").Raise("grdPos_Device", "Edit$0");
            Assert.EndsWith("Pos_Device_Form.aspx?RowEditId=1", lForm.Location);
            Assert.Equal("POS LOJA CENTRO", lForm.Value("txtDescription"));
        }

        /// <summary>
        /// Creates a terminal through Pos_Device_Form and returns the Browser left on that form
        /// after saving. Its hidRowEditId then holds the new PD_CODE, as
        /// NewTerminalIsSavedWithItsScmDevice checks.
        /// </summary>
        private Browser NewTerminal(string pDescription)
        {
            // Issuer and SAM type are each posted on their own, in that order, before btnSave
            // sends the other fields. Those fields include SAM number 1002, which the save test
            // reads back.
            return new Browser(gSite, PosSys + "Pos_Device_Form.aspx").Click("ddlIssuer", "ddlIssuer=1").Click("ddlSAMType", "ddlSAMType=1")
                .Click("btnSave", "txtDescription=" + pDescription, "ddlLocation=1", "ddlDeviceType=1", "ddlSCMDeviceType=1", "ddlSAMNumber=1002");
        }

        [Fact]
        public void NewTerminalIsSavedWithItsScmDevice()
        {
            // Unique(8) keeps the description distinct, so the query by PD_DESC finds only this
            // terminal.
            string lDescription = "POS " + Unique(8);
            Browser lForm = NewTerminal(lDescription);

            Assert.Equal(new[] { "InsertSucessfuly" }, lForm.Alerts);
            // The join through SD_ID requires the save to create an SCM_DEVICES row whose
            // description equals the terminal's.
            DataTable lRow = SiteDatabase.Query("SELECT PD.PD_CODE, PD.SAM_SNR, SD.SD_DESC FROM POS_DEVICE PD, SCM_DEVICES SD WHERE SD.SD_ID = PD.SD_ID AND PD.PD_DESC = '" + lDescription + "'");
            Assert.Equal(1002m, Convert.ToDecimal(lRow.Rows[0]["SAM_SNR"]));
            Assert.Equal(lDescription, lRow.Rows[0]["SD_DESC"]);
            // After an insert the form stays open with the new code in hidRowEditId; the later
            // tests use that code to address their terminal.
            Assert.Equal(lRow.Rows[0]["PD_CODE"].ToString(), lForm.Value("hidRowEditId"));
        }

        [Fact]
        public void EditedTerminalIsUpdatedWithItsScmDevice()
        {
            // Saving an existing terminal redirects to the list. The end time typed as 19:30 is
            // expected in SD_ENDTIME with 59 seconds.
            Browser lList = new Browser(gSite, PosSys + "Pos_Device_Form.aspx?RowEditId=1").Click("btnSave", "txtEndTime=19:30");
            Assert.EndsWith("Pos_Device_List.aspx", lList.Location);
            Assert.Equal(new DateTime(1900, 1, 1, 19, 30, 59), SiteDatabase.Query("SELECT SD_ENDTIME FROM SCM_DEVICES WHERE SD_ID = 1").Rows[0][0]);
        }

        [Fact]
        public void DeletedTerminalIsRemovedWithItsScmDevice()
        {
            string lDescription = "POS " + Unique(8);
            // The SCM device id is read while the terminal row still exists; after the delete
            // nothing is left to find it through.
            string lCode = NewTerminal(lDescription).Value("hidRowEditId");
            string lScmDevice = SiteDatabase.Query("SELECT SD_ID FROM POS_DEVICE WHERE PD_CODE = " + lCode).Rows[0][0].ToString();

            // Filtering by the new code leaves one row, so grdPos_Device_ctl02_lnkDelete is this
            // terminal's delete link.
            Browser lList = new Browser(gSite, PosSys + "Pos_Device_List.aspx").Click("btnFilter", "txtID=" + lCode).Click("grdPos_Device_ctl02_lnkDelete");

            Assert.Equal(new[] { "DELETE_SUCCESSFUL" }, lList.Alerts);
            Assert.Empty(SiteDatabase.Query("SELECT PD_CODE FROM POS_DEVICE WHERE PD_CODE = " + lCode).Rows);
            // Both rows must be gone: the terminal and the SCM device it pointed to.
            Assert.Empty(SiteDatabase.Query("SELECT SD_ID FROM SCM_DEVICES WHERE SD_ID = " + lScmDevice).Rows);
        }

        [Fact]
        public void TerminalWhoseDeleteFailsKeepsItsScmDevice()
        {
            string lCode = NewTerminal("POS " + Unique(8)).Value("hidRowEditId");
            string lScmDevice = SiteDatabase.Query("SELECT SD_ID FROM POS_DEVICE WHERE PD_CODE = " + lCode).Rows[0][0].ToString();
            // The database refuses this terminal's row, as Oracle does while rows of its tabs refer to it.
            SiteDatabase.Run("DELIMITER $$\nCREATE TRIGGER TEST_KEEP_POS_DEVICE BEFORE DELETE ON POS_DEVICE FOR EACH ROW BEGIN IF :OLD.PD_CODE = "
                + lCode + " THEN SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'CHILD RECORD FOUND'; END IF; END $$\nDELIMITER ;");
            // The finally block drops the trigger even when the click throws, so later tests and
            // reruns can delete terminals again.
            try
            {
                new Browser(gSite, PosSys + "Pos_Device_List.aspx").Click("btnFilter", "txtID=" + lCode).Click("grdPos_Device_ctl02_lnkDelete");
            }
            finally
            {
                SiteDatabase.Run("DROP TRIGGER TEST_KEEP_POS_DEVICE");
            }

            // The refused delete must leave the SCM device in place, still found exactly once.
            Assert.Single(SiteDatabase.Query("SELECT SD_ID FROM SCM_DEVICES WHERE SD_ID = " + lScmDevice).Rows);
        }

        [Fact]
        public void TerminalReceiptLinkIsUpdated()
        {
            // Editing the first receipt link loads receipt 1 into ddlReceipt. Saving with
            // chkSaturday on must store 1, the same value on every run.
            Browser lForm = new Browser(gSite, PosSys + "Pos_Device_Form.aspx?RowEditId=1").Raise("grdPos_DeviceXReceipt", "Edit$0");
            Assert.Equal("1", lForm.Value("ddlReceipt"));
            lForm.Click("btnSaveReceipt", "chkSaturday=on");
            Assert.Equal(new[] { "UPDATE_SUCCESSFULLY" }, lForm.Alerts);
            Assert.Equal(1m, Convert.ToDecimal(SiteDatabase.Query("SELECT PDR_SATURDAY FROM POS_DEVICEXRECEIPT WHERE PD_CODE = 1 AND PR_CODE = 1").Rows[0][0]));
        }

        /// <summary>On a tab of terminal 1: the row showing pRow is deleted (pLinks then finds none),
        /// and pInsert adds the choice pChoice back, shown as pRow.</summary>
        private void TerminalLinkIsDeletedAndAdded(string pRow, string pLinks, string pInsert, string pChoice)
        {
            Browser lForm = new Browser(gSite, PosSys + "Pos_Device_Form.aspx?RowEditId=1");
            // The row is picked by its cell text pRow rather than by an index, so the helper fits
            // any of the terminal's tabs.
            lForm.Click(lForm.RowControl(pRow, "imbDelete"));
            Assert.Equal(new[] { "DELETE_SUCCESSFULLY" }, lForm.Alerts);
            // pLinks must find nothing after the delete. Adding the same choice back then restores
            // the seeded link for the next run.
            Assert.Empty(SiteDatabase.Query(pLinks).Rows);

            // pInsert is posted with pChoice as a form field, for example ddlPaymentMode=1.
            lForm.Click(pInsert, pChoice);
            Assert.Equal(new[] { "INSERT_SUCCESSFULLY" }, lForm.Alerts);
            Assert.Contains(pRow, lForm.Html);
        }

        [Fact]
        public void TerminalPaymentModeIsDeletedAndAdded()
        {
            // Payment mode 1 is shown as id and name; the query checks only terminal 1's link to
            // it.
            TerminalLinkIsDeletedAndAdded("<td>1</td><td>DINHEIRO</td>", "SELECT PPM_CODE FROM POS_DEVICEXPAYMENTMODES WHERE PD_CODE = 1 AND PPM_CODE = 1", "btnInsertPaymentMode", "ddlPaymentMode=1");
        }

        [Fact]
        public void TerminalConditionIsDeletedAndAdded()
        {
            TerminalLinkIsDeletedAndAdded("<td>1</td><td>CARTAO ESTUDANTE</td>", "SELECT DC_ID FROM POS_DEVICEXDEVICECONDITIONS WHERE PD_CODE = 1", "btnInsertCondition", "ddlCondition=1");
        }

        [Fact]
        public void TerminalTransportProviderIsDeletedAndAdded()
        {
            // Transport providers are linked to the SCM device, so the check uses SD_ID 1, which
            // EditedTerminalIsUpdatedWithItsScmDevice also treats as terminal 1's device.
            TerminalLinkIsDeletedAndAdded("<td>1</td><td>CENTRAL</td>", "SELECT TP_ID FROM TRANSPORTPROVIDERSXSCM_DEVICES WHERE SD_ID = 1", "btnInsertTransportProvider", "ddlTransportProvider=1");
        }

        /// <summary>On a tab of the terminal in pForm, pInsert adds the choice pChoice (after pOpen, which opens the
        /// tab's form, if given); a second add answers AlreadyExists and pLinks still finds one row.</summary>
        private static void TerminalLinkIsAddedOnce(Browser pForm, string pInsert, string pChoice, string pLinks, string pOpen = null)
        {
            // The same add runs twice, expecting the success alert first and AlreadyExists second.
            // pOpen, when given, is clicked before each pass.
            foreach (string lAlert in new[] { "INSERT_SUCCESSFULLY", "AlreadyExists" })
            {
                if (pOpen != null) pForm.Click(pOpen);
                pForm.Click(pInsert, pChoice);
                Assert.Equal(new[] { lAlert }, pForm.Alerts);
            }
            // The refused duplicate must not add a row, so exactly one link remains.
            Assert.Single(SiteDatabase.Query(pLinks).Rows);
        }

        [Fact]
        public void TerminalLinkAddedTwiceAlreadyExists()
        {
            // A fresh terminal has no links, so each first add really inserts.
            string lCode = NewTerminal("POS " + Unique(8)).Value("hidRowEditId");
            string lScmDevice = SiteDatabase.Query("SELECT SD_ID FROM POS_DEVICE WHERE PD_CODE = " + lCode).Rows[0][0].ToString();
            Browser lForm = new Browser(gSite, PosSys + "Pos_Device_Form.aspx?RowEditId=" + lCode);
            TerminalLinkIsAddedOnce(lForm, "btnInsertPaymentMode", "ddlPaymentMode=1", "SELECT PPM_CODE FROM POS_DEVICEXPAYMENTMODES WHERE PD_CODE = " + lCode);
            TerminalLinkIsAddedOnce(lForm, "btnInsertTransportProvider", "ddlTransportProvider=1", "SELECT TP_ID FROM TRANSPORTPROVIDERSXSCM_DEVICES WHERE SD_ID = " + lScmDevice);
            // Receipts are saved with btnSaveReceipt after btnInsertReceipt opens the receipt
            // form, which is why it is passed as pOpen.
            TerminalLinkIsAddedOnce(lForm, "btnSaveReceipt", "ddlReceipt=1", "SELECT PR_CODE FROM POS_DEVICEXRECEIPT WHERE PD_CODE = " + lCode, "btnInsertReceipt");
        }

        [Fact]
        public void TerminalParameterIsAdded()
        {
            Browser lForm = NewTerminal("POS " + Unique(8));
            string lScmDevice = SiteDatabase.Query("SELECT SD_ID FROM POS_DEVICE WHERE PD_CODE = " + lForm.Value("hidRowEditId")).Rows[0][0].ToString();
            // btnInsertParameter opens the parameter form and btnInsertParam saves it. The row is
            // stored against the terminal's SCM device.
            lForm.Click("btnInsertParameter").Click("btnInsertParam", "DeviceXParameters_Ins_TxtId=MODO", "txtDataType=S", "txtValue=ONLINE");
            Assert.Equal(new[] { "INSERT_SUCCESSFULLY" }, lForm.Alerts);
            // The stored row is expected as data type S, value ONLINE and status A; the status is
            // not typed in the form.
            Assert.Equal("S ONLINE A", string.Join(" ", SiteDatabase.Query("SELECT SDP_DATATYPE, SDP_VALUE, SDP_STATUS FROM SCM_DEVICEPARAMETERS WHERE SDP_CODE = 'MODO' AND SD_ID = " + lScmDevice).Rows[0].ItemArray));
        }

        [Fact]
        public void TerminalParameterIsUpdated()
        {
            Browser lForm = new Browser(gSite, PosSys + "Pos_Device_Form.aspx?RowEditId=1");
            // RowCommand issues Edit on the row showing TIMEOUT. The form then holds that
            // parameter, so the save that follows is an update.
            lForm.RowCommand("<td>TIMEOUT</td>", "Edit");
            Assert.Equal("TIMEOUT", lForm.Value("DeviceXParameters_Ins_TxtId"));
            lForm.Click("btnInsertParam", "txtValue=45");
            Assert.Equal(new[] { "UPDATE_SUCCESSFULLY" }, lForm.Alerts);
            // The row shows code, data type and the new value 45.
            Assert.Contains("<td>TIMEOUT</td><td>N</td><td>45</td>", lForm.Html);
        }

        [Fact]
        public void TerminalLineIsAddedAndExcluded()
        {
            Browser lForm = new Browser(gSite, PosSys + "Pos_Device_Form.aspx?RowEditId=1").Click("btnInsertLine", "ddlLines=110");
            Assert.Equal(new[] { "InsertSucessfuly" }, lForm.Alerts);
            Assert.Contains("<td>110</td><td>CENTRO - AEROPORTO (VOLTA)</td>", lForm.Html);

            // After ExcludeLine the query looks only for PDLD_STATUS 'A', so an excluded link kept
            // with another status still passes.
            lForm.RowCommand("<td>110</td>", "ExcludeLine");
            Assert.DoesNotContain("<td>110</td>", lForm.Html);
            Assert.Empty(SiteDatabase.Query("SELECT PDLD_ID FROM POS_DEVICEXLINEDETAILS WHERE PD_CODE = 1 AND LD_ID = 110 AND PDLD_STATUS = 'A'").Rows);
        }

        [Fact]
        public void TerminalLineSectionsOpenTheSectionPopup()
        {
            string lLink = SiteDatabase.Query("SELECT PDLD_ID FROM POS_DEVICEXLINEDETAILS WHERE PD_CODE = 1 AND LD_ID = 100 AND PDLD_STATUS = 'A'").Rows[0][0].ToString();
            Browser lForm = new Browser(gSite, PosSys + "Pos_Device_Form.aspx?RowEditId=1").Raise("grdLine", "OpenLine$0");
            Assert.Contains("popUpSearchList('Pos_SectionSearch_popup.aspx?Value1=100&Value2=" + lLink + "', 'SectionSearch');", lForm.Html);
        }

        // Sections of a terminal's line: Pos_SectionSearch_popup

        [Fact]
        public void SectionPopupSavesTheChosenSections()
        {
            string lLink = SiteDatabase.Query("SELECT PDLD_ID FROM POS_DEVICEXLINEDETAILS WHERE PD_CODE = 1 AND LD_ID = 100 AND PDLD_STATUS = 'A'").Rows[0][0].ToString();
            // Rows ctl02 and ctl03 of the section grid are its first two rows. The first is ticked
            // only as going, the second only as back.
            Browser lPopup = new Browser(gSite, PosSys + "Pos_SectionSearch_popup.aspx?Value1=100&Value2=" + lLink)
                .Click("btnSelect", "ctl02$chkSelectGone=on", "ctl02$chkSelectBack=", "ctl03$chkSelectGone=", "ctl03$chkSelectBack=on");
            Assert.Equal(new[] { "Save successfully" }, lPopup.Alerts);
            DataTable lSections = SiteDatabase.Query("SELECT PDLDS_SECTIONNBR, LDR_ID FROM POS_DEVICEXLINEDETAILSSECTIONS WHERE PDLDS_STATUS = 'A' AND PDLD_ID = " + lLink + " ORDER BY PDLDS_SECTIONNBR");
            // Rows are printed as section number and LDR_ID. So "1-0 2-1" expects section 1 saved
            // with LDR_ID 0 (ticked as going) and section 2 with 1 (ticked as back).
            Assert.Equal("1-0 2-1", string.Join(" ", lSections.Rows.Cast<DataRow>().Select(r => r[0] + "-" + r[1])));
        }

        // Lines of terminals: Pos_DevicexLine_List, Pos_DevicexLine_Form with Pos_TerminalSearch,
        // Pos_DevicexLine_Maintenance and Pos_DeviceXLine_MainTenance_Edit

        [Fact]
        public void LineListAddsALineToTheTerminal()
        {
            Browser lList = new Browser(gSite, PosSys + "Pos_DevicexLine_List.aspx?RowEditId=2").Click("btnInsertLine", "ddlLines=111");
            Assert.Contains("alert('Inserte concluído com sucesso.');", lList.Html);
            Assert.NotEmpty(SiteDatabase.Query("SELECT PDLD_ID FROM POS_DEVICEXLINEDETAILS WHERE PD_CODE = 2 AND LD_ID = 111 AND PDLD_STATUS = 'A'").Rows);
        }

        [Fact]
        public void LineListSectionsOpenTheSectionPopup()
        {
            string lLink = SiteDatabase.Query("SELECT PDLD_ID FROM POS_DEVICEXLINEDETAILS WHERE PD_CODE = 1 AND LD_ID = 100 AND PDLD_STATUS = 'A'").Rows[0][0].ToString();
            Browser lList = new Browser(gSite, PosSys + "Pos_DevicexLine_List.aspx");
            // The row is found by line description plus terminal code 1, since the list shows the
            // links of several terminals.
            lList.RowCommand("<td>CENTRO - AEROPORTO (IDA)</td><td>1</td>", "OpenLine");
            Assert.Contains("popUpSearchList('Pos_SectionSearch_popup.aspx?Value1=100&Value2=" + lLink + "', 'SectionSearch');", lList.Html);
        }

        [Fact]
        public void TerminalSearchHandsTheChosenTerminalBack()
        {
            // The search button only writes the popUpSearchList script; the pop-up is then
            // requested as a page of its own.
            Browser lForm = new Browser(gSite, PosSys + "Pos_DevicexLine_Form.aspx").Click("imgbtnSearchTerminal");
            Assert.Contains("popUpSearchList('Pos_TerminalSearch.aspx', 'TerminalSearch');", lForm.Html);

            Browser lPopup = new Browser(gSite, PosSys + "Pos_TerminalSearch.aspx").Click("btnSearch", "txtDescription=quiosque").Click("btnSelect", "grdTerminalSearch$ctl02$chkSelect=on");
            // The chosen terminal is written into the opener's txtTerminal as its description
            // followed by |.
            Assert.Contains("getElementById('ctl00_ContentPlaceHolder1_txtTerminal').value = 'POS QUIOSQUE|';", lPopup.Html);
        }

        [Fact]
        public void LinesAreSavedForTheChosenTerminal()
        {
            Browser lForm = new Browser(gSite, PosSys + "Pos_DevicexLine_Form.aspx");
            // The pop-up is opened with lForm instead of the site. The lines later saved are
            // expected under terminal 2, so the pop-up's choice must reach the form before
            // btnPesquisar.
            new Browser(lForm, PosSys + "Pos_TerminalSearch.aspx").Click("btnSearch", "txtDescription=quiosque").Click("btnSelect", "grdTerminalSearch$ctl02$chkSelect=on");
            lForm.Click("btnPesquisar");
            // The line row is found by its id cell, and its checkbox is posted as on.
            lForm.Click("btnInsert", lForm.RowControl("<td>100</td>", "chkSelect") + "=on");

            Assert.Equal(new[] { "MessageSaveSucessfully" }, lForm.Alerts);
            DataTable lSections = SiteDatabase.Query("SELECT S.PDLDS_SECTIONNBR FROM POS_DEVICEXLINEDETAILS L, POS_DEVICEXLINEDETAILSSECTIONS S WHERE S.PDLD_ID = L.PDLD_ID AND L.PD_CODE = 2 AND L.LD_ID = 100 AND L.PDLD_STATUS = 'A'");
            Assert.Equal(4, lSections.Rows.Count);
        }

        [Fact]
        public void MaintenanceEditsTheLinesOfTheTerminalFound()
        {
            // Editar$0 opens the first terminal found. The edit page gets the code and the
            // description, with spaces as +, in its query string.
            Browser lEdit = new Browser(gSite, PosSys + "Pos_DevicexLine_Maintenance.aspx").Click("btnSearch", "txtDescription=loja centro").Raise("grdTerminal", "Editar$0");
            Assert.EndsWith("Pos_DeviceXLine_MainTenance_Edit.aspx?value1=1&value2=POS+LOJA+CENTRO", lEdit.Location);
            Assert.Contains("<td>100</td><td>CENTRO - AEROPORTO (IDA)</td>", lEdit.Html);
        }

        [Fact]
        public void MaintenanceEditSavesTheSectionsChosenInThePopup()
        {
            // Here Value3=1 carries the terminal code, whereas the terminal form's URL carries the
            // link id as Value2.
            Browser lEdit = new Browser(gSite, PosSys + "Pos_DeviceXLine_MainTenance_Edit.aspx?value1=1&value2=POS").Raise("grdLine", "OpenLine$0");
            Assert.Contains("popUpSearchList('Pos_SectionSearch_popup.aspx?Value1=100&Value3=1', 'SectionSearch');", lEdit.Html);

            // The pop-up posts only section 2 ticked as going. btnUpdate on the edit page then
            // saves the choice.
            new Browser(lEdit, PosSys + "Pos_SectionSearch_popup.aspx?Value1=100&Value3=1").Click("btnSelect", "ctl02$chkSelectGone=", "ctl02$chkSelectBack=", "ctl03$chkSelectGone=on", "ctl03$chkSelectBack=");
            lEdit.Click("btnUpdate");

            Assert.Equal(new[] { "Message save sucessfully" }, lEdit.Alerts);
            DataTable lSections = SiteDatabase.Query("SELECT S.PDLDS_SECTIONNBR, S.LDR_ID FROM POS_DEVICEXLINEDETAILS L, POS_DEVICEXLINEDETAILSSECTIONS S WHERE S.PDLD_ID = L.PDLD_ID AND L.PD_CODE = 1 AND L.LD_ID = 100 AND L.PDLD_STATUS = 'A' AND S.PDLDS_STATUS = 'A'");
            // Only active sections are counted, so the earlier choices for this link must no
            // longer be active, leaving section 2 with LDR_ID 0.
            Assert.Equal("2-0", string.Join(" ", lSections.Rows.Cast<DataRow>().Select(r => r[0] + "-" + r[1])));
        }

        // Locations: Pos_Locations_List and Pos_Locations_Form

        [Fact]
        public void LocationListShowsTheSeededLocation()
        {
            Browser lList = new Browser(gSite, PosSys + "Pos_Locations_List.aspx").Click("btnFilter", "txtDescription=centro");
            // The row must show code, description, type L and the status text as asserted.
            Assert.Contains("<td>1</td><td>LOJA CENTRO</td><td>L</td><td>SelectStatusActive</td>", lList.Html);
        }

        [Fact]
        public void NewLocationIsSaved()
        {
            string lDescription = "LOJA " + Unique(8);
            // btnInsert moves from the list to an empty form; type Q and site 1 are saved with the
            // description.
            Browser lForm = new Browser(gSite, PosSys + "Pos_Locations_List.aspx").Click("btnInsert").Click("btnSave", "txtDescription=" + lDescription, "txtType=Q", "ddlLocation=1");
            Assert.Equal(new[] { "INSERT_SUCCESSFULLY" }, lForm.Alerts);
            Assert.Equal(lForm.Value("hidRowEditId"), SiteDatabase.Query("SELECT PL_CODE FROM POS_LOCATIONS WHERE PL_SHORTDESC = '" + lDescription + "'").Rows[0][0].ToString());
        }

        [Fact]
        public void LocationIsUpdatedWithItsProducts()
        {
            // Remove-all followed by adding product 1 leaves exactly that product before the save,
            // so every run ends the same.
            Browser lList = new Browser(gSite, PosSys + "Pos_Locations_List.aspx").Click("btnFilter", "txtDescription=centro").Raise("grdPos_Locations", "Edit$0")
                .Click("btnRemoveAll").Click("btnInsertSelected", "lstProducts=1").Click("btnSave", "txtLongDescription=LOJA DA PRACA");
            Assert.EndsWith("Pos_Locations_List.aspx", lList.Location);
            Assert.Equal("LOJA DA PRACA", SiteDatabase.Query("SELECT PL_LONGDESC FROM POS_LOCATIONS WHERE PL_CODE = 1").Rows[0][0]);
            Assert.Equal(1m, Convert.ToDecimal(SiteDatabase.Query("SELECT PP_CODE FROM POS_LOCATIONSXPRODUCTS WHERE PL_CODE = 1").Rows[0][0]));
        }

        [Fact]
        public void LocationWhoseSiteIsInactiveKeepsItOnSave()
        {
            // Sets up site 966 as inactive, with a location on it. Both rows are deleted first so
            // reruns start alike.
            SiteDatabase.Run(@"DELETE FROM POS_LOCATIONS WHERE PL_CODE = 966; DELETE FROM LOCATIONS WHERE LOC_CODE = '966';
                INSERT INTO LOCATIONS (LOC_CODE, LOC_DESC, LOC_STATUS, LOC_REGUSER) VALUES ('966', 'FECHADO', 'I', 'ADMIN');
                INSERT INTO POS_LOCATIONS (PL_CODE, LOC_CODE, PL_SHORTDESC, PL_TYPE, PL_STATUS) VALUES (966, '966', 'LOJA 966', 'L', 'A');");
            Browser lList = new Browser(gSite, PosSys + "Pos_Locations_Form.aspx?RowEditId=966").Click("btnSave", "txtLongDescription=LOJA FECHADA");
            Assert.EndsWith("Pos_Locations_List.aspx", lList.Location);
            // After the save the row must still point to site 966, printed with the new long
            // description as "LOJA FECHADA 966".
            Assert.Equal("LOJA FECHADA 966", string.Join(" ", SiteDatabase.Query("SELECT PL_LONGDESC, LOC_CODE FROM POS_LOCATIONS WHERE PL_CODE = 966").Rows[0].ItemArray));
        }

        [Fact]
        public void DeletedLocationIsRemoved()
        {
            string lDescription = "LOJA " + Unique(8);
            // Saving the form opened without RowEditId inserts a location whose code is then read
            // from hidRowEditId.
            string lCode = new Browser(gSite, PosSys + "Pos_Locations_Form.aspx").Click("btnSave", "txtDescription=" + lDescription).Value("hidRowEditId");
            Browser lList = new Browser(gSite, PosSys + "Pos_Locations_List.aspx").Click("btnFilter", "txtID=" + lCode).Click("grdPos_Locations_ctl02_lnkDelete");
            Assert.Equal(new[] { "DELETE_SUCCESSFULLY" }, lList.Alerts);
            Assert.Empty(SiteDatabase.Query("SELECT PL_CODE FROM POS_LOCATIONS WHERE PL_CODE = " + lCode).Rows);
        }

        // Receipts: Pos_Receipt_List and Pos_Receipt_Form with its lines and terminals

        [Fact]
        public void ReceiptListShowsTheSeededReceipt()
        {
            Browser lList = new Browser(gSite, PosSys + "Pos_Receipt_List.aspx").Click("btnFilter", "txtID=1");
            Assert.Contains("<td>1</td><td>RECIBO PADRAO</td><td>StatusActive</td>", lList.Html);
        }

        private Browser NewReceipt(string pDescription)
        {
            // Returns the Browser left on the receipt form after the insert, with the new PR_CODE
            // in hidRowEditId.
            return new Browser(gSite, PosSys + "Pos_Receipt_List.aspx").Click("btnInsertPosReceipt").Click("btnSave", "txtDescription=" + pDescription);
        }

        [Fact]
        public void NewReceiptIsSaved()
        {
            string lDescription = "RECIBO " + Unique(8);
            Browser lForm = NewReceipt(lDescription);
            Assert.Equal(new[] { "InsertSucessfuly" }, lForm.Alerts);
            Assert.Equal(lForm.Value("hidRowEditId"), SiteDatabase.Query("SELECT PR_CODE FROM POS_RECEIPT WHERE PR_DESC = '" + lDescription + "'").Rows[0][0].ToString());
        }

        [Fact]
        public void EditedReceiptIsUpdated()
        {
            string lCode = NewReceipt("RECIBO " + Unique(8)).Value("hidRowEditId");
            Browser lList = new Browser(gSite, PosSys + "Pos_Receipt_Form.aspx?RowEditId=" + lCode).Click("btnSave", "txtDescription=RECIBO " + lCode, "ddlStatus=I");
            Assert.EndsWith("Pos_Receipt_List.aspx", lList.Location);
            Assert.Equal("RECIBO " + lCode + " I", string.Join(" ", SiteDatabase.Query("SELECT PR_DESC, PR_STATUS FROM POS_RECEIPT WHERE PR_CODE = " + lCode).Rows[0].ItemArray));
        }

        [Fact]
        public void DeletedReceiptIsRemoved()
        {
            string lCode = NewReceipt("RECIBO " + Unique(8)).Value("hidRowEditId");
            Browser lList = new Browser(gSite, PosSys + "Pos_Receipt_List.aspx").Click("btnFilter", "txtID=" + lCode).Click("grdPos_Receipt_ctl02_lnkDelete");
            Assert.Equal(new[] { "DELETE_SUCCESSFULLY" }, lList.Alerts);
            // Seeded receipt 1 must survive; only the filtered row is deleted.
            Assert.Single(SiteDatabase.Query("SELECT PR_CODE FROM POS_RECEIPT WHERE PR_CODE = 1").Rows);
            Assert.Empty(SiteDatabase.Query("SELECT PR_CODE FROM POS_RECEIPT WHERE PR_CODE = " + lCode).Rows);
        }

        [Fact]
        public void ReceiptLineIsAddedAsFooter()
        {
            // The radio value rblFooter picks footer; the grid shows number, text, Footer and
            // status A.
            Browser lForm = NewReceipt("RECIBO " + Unique(8)).Click("btnInsertPosReceiptText").Click("ReceiptText_btnSave", "ReceiptText_ID=2", "ReceiptText_text=VOLTE SEMPRE", "rblFooter=rblFooter");
            Assert.Equal(new[] { "INSERT_SUCCESSFULLY" }, lForm.Alerts);
            Assert.Contains("<td>2</td><td>VOLTE SEMPRE</td><td>Footer</td><td>A</td>", lForm.Html);
        }

        [Fact]
        public void ReceiptLineIsRenumbered()
        {
            Browser lForm = NewReceipt("RECIBO " + Unique(8)).Click("btnInsertPosReceiptText").Click("ReceiptText_btnSave", "ReceiptText_ID=2", "ReceiptText_text=OBRIGADO", "rblHeader=rblHeader")
                .Raise("grdPos_ReceiptText", "Edit$0");
            Assert.Equal("OBRIGADO", lForm.Value("ReceiptText_text"));
            // After Edit$0 loaded the line, saving with number 5 must update that same line rather
            // than add a second one.
            lForm.Click("ReceiptText_btnSave", "ReceiptText_ID=5");
            Assert.Equal(new[] { "UPDATE_SUCCESSFULLY" }, lForm.Alerts);
            Assert.Contains("<td>5</td><td>OBRIGADO</td><td>Header</td>", lForm.Html);
        }

        [Fact]
        public void ReceiptIsRelatedToTheChosenTerminals()
        {
            Browser lForm = NewReceipt("RECIBO " + Unique(8));
            string lCode = lForm.Value("hidRowEditId");
            // Terminal 2 is moved to the related list, then confirmed with start and end dates,
            // hours and Monday ticked.
            lForm.Click("btnInsertSelected", "lstAvaliableDevices=2").Click("btnConfirm", "TextStartDate=02/01/2026", "TextStartHour=08:00", "txtEndDate=31/12/2026", "txtEndHour=18:00", "chkMonday=on");
            Assert.Equal(new[] { "UPDATE_SUCCESSFULLY" }, lForm.Alerts);
            DataTable lLink = SiteDatabase.Query("SELECT PD_CODE, PDR_STARTDATE, PDR_MONDAY FROM POS_DEVICEXRECEIPT WHERE PR_CODE = " + lCode);
            // Each value is printed as an invariant-culture decimal, so the expected string is
            // terminal code, stored start value and 1 for Monday.
            Assert.Equal("2 26002 1", string.Join(" ", lLink.Rows[0].ItemArray.Select(v => Convert.ToDecimal(v).ToString(CultureInfo.InvariantCulture))));
        }

        [Fact]
        public void ReceiptRelatedWithoutDatesOpensAgain()
        {
            Browser lForm = NewReceipt("RECIBO " + Unique(8));
            string lCode = lForm.Value("hidRowEditId");
            // Blank dates and hours must still save the relation.
            lForm.Click("btnInsertSelected", "lstAvaliableDevices=2").Click("btnConfirm", "TextStartDate=", "TextStartHour=", "txtEndDate=", "txtEndHour=");
            Assert.Equal(new[] { "UPDATE_SUCCESSFULLY" }, lForm.Alerts);

            lForm.Open(PosSys + "Pos_Receipt_Form.aspx?RowEditId=" + lCode);
            Assert.Empty(lForm.Alerts);
            // Reopening the form must raise no alert, and the related list must open with terminal
            // 2.
            Assert.Matches("lstRelatedDevices\"[^>]*>\\s*<option value=\"2\">POS QUIOSQUE</option>", lForm.Html);
        }

        // Receipt lines on their own: Pos_ReceiptText_List and Pos_ReceiptText_Form (?PosReceiptID=)

        [Fact]
        public void ReceiptTextListShowsTheLinesOfTheReceipt()
        {
            Browser lList = new Browser(gSite, PosSys + "Pos_ReceiptText_List.aspx?PosReceiptID=1");
            Assert.Contains("<td>1</td><td>BEM-VINDO</td><td>A</td>", lList.Html);
        }

        /// <summary>A new receipt (Pos_Receipt_Form) with one line "line:text" added through Pos_ReceiptText_Form.</summary>
        private string NewReceiptText(string pLine, string pText)
        {
            string lReceipt = NewReceipt("RECIBO " + Unique(8)).Value("hidRowEditId");
            // The form is reached from the list of the receipt just created; the line is saved as
            // a footer through rblHeaderFooterFlag.
            Browser lForm = new Browser(gSite, PosSys + "Pos_ReceiptText_List.aspx?PosReceiptID=" + lReceipt).Click("btnInsertPosReceiptText")
                .Click("btnSave", "txtID=" + pLine, "txtText=" + pText, "rblHeaderFooterFlag=Footer");
            Assert.Equal(new[] { "INSERT_SUCCESSFULLY" }, lForm.Alerts);
            return lReceipt;
        }

        [Fact]
        public void NewReceiptTextIsSaved()
        {
            string lReceipt = NewReceiptText("3", "ATE LOGO");
            // The footer choice is expected as header flag 0 and footer flag 1.
            Assert.Equal("ATE LOGO 0 1", string.Join(" ", SiteDatabase.Query("SELECT PRT_TEXT, PRT_HEADERFLAG, PRT_FOOTERFLAG FROM POS_RECEIPTTEXT WHERE PRT_LINENBR = 3 AND PR_CODE = " + lReceipt).Rows[0].ItemArray));
        }

        [Fact]
        public void EditedReceiptTextIsUpdated()
        {
            string lReceipt = NewReceiptText("3", "ATE LOGO");
            Browser lList = new Browser(gSite, PosSys + "Pos_ReceiptText_List.aspx?PosReceiptID=" + lReceipt).Raise("grdPos_ReceiptText", "Edit$0");
            // Edit of the first line redirects to the form with the receipt id and the line number
            // as RowEditId.
            Assert.EndsWith("Pos_ReceiptText_Form.aspx?PosReceiptID=" + lReceipt + "&RowEditId=3", lList.Location);
            lList.Click("btnSave", "txtText=ATE BREVE");
            Assert.Equal(new[] { "UPDATE_SUCCESSFULLY" }, lList.Alerts);
            Assert.Equal("ATE BREVE", SiteDatabase.Query("SELECT PRT_TEXT FROM POS_RECEIPTTEXT WHERE PRT_LINENBR = 3 AND PR_CODE = " + lReceipt).Rows[0][0]);
        }

        [Fact]
        public void DeletedReceiptTextIsRemoved()
        {
            string lReceipt = NewReceiptText("3", "ATE LOGO");
            // The receipt has only the line added above, so the first row's delete removes it and
            // no line remains.
            Browser lList = new Browser(gSite, PosSys + "Pos_ReceiptText_List.aspx?PosReceiptID=" + lReceipt).Click("grdPos_ReceiptText_ctl02_imbDelete");
            Assert.Equal(new[] { "DELETE_SUCCESSFULLY" }, lList.Alerts);
            Assert.Empty(SiteDatabase.Query("SELECT PRT_LINENBR FROM POS_RECEIPTTEXT WHERE PR_CODE = " + lReceipt).Rows);
        }

        // Receipt types: Pos_ReceiptTypes_Form

        [Fact]
        public void NewReceiptTypeIsSaved()
        {
            string lDescription = "TIPO " + Unique(8);
            // This form's new code is read from txtID rather than hidRowEditId.
            Browser lForm = new Browser(gSite, PosSys + "Pos_ReceiptTypes_Form.aspx").Click("btnSave", "txtShortDescription=" + lDescription);
            Assert.Equal(new[] { "INSERT_SUCCESSFULLY" }, lForm.Alerts);
            Assert.Equal(lForm.Value("txtID"), SiteDatabase.Query("SELECT PRT_CODE FROM POS_RECEIPTTYPES WHERE PRT_SHORTDESC = '" + lDescription + "'").Rows[0][0].ToString());
        }

        [Fact]
        public void EditedReceiptTypeIsUpdated()
        {
            Browser lForm = new Browser(gSite, PosSys + "Pos_ReceiptTypes_Form.aspx?RowEditId=1");
            Assert.Equal("VENDA", lForm.Value("txtShortDescription"));
            // Saving an existing type redirects to Pos_ReceiptTypes_List; only the long
            // description changes.
            lForm.Click("btnSave", "txtLongDescription=RECIBO DE VENDA AVULSA");
            Assert.EndsWith("Pos_ReceiptTypes_List.aspx", lForm.Location);
            Assert.Equal("RECIBO DE VENDA AVULSA", SiteDatabase.Query("SELECT PRT_LONGDESC FROM POS_RECEIPTTYPES WHERE PRT_CODE = 1").Rows[0][0]);
        }

        // Terminal conditions: Pos_DeviceConditions_List and Pos_DeviceConditions_Form

        [Fact]
        public void DeviceConditionListShowsTheSeededConditionWithItsStatusText()
        {
            Browser lList = new Browser(gSite, PosSys + "Pos_DeviceConditions_List.aspx");
            // The device type list already offers value 1 before any filter is posted.
            Assert.Contains("<option value=\"1\">VALIDADOR</option>", lList.Html);
            lList.Click("btnFilter", "txtID=1");
            Assert.Contains("<td>4</td><td>1</td><td>CARTAO ESTUDANTE</td><td>Status select active</td>", lList.Html);
        }

        [Fact]
        public void NewDeviceConditionIsSaved()
        {
            string lDescription = "CONDICAO " + Unique(8);
            Browser lForm = new Browser(gSite, PosSys + "Pos_DeviceConditions_List.aspx").Click("BntInsertDeviceConditions")
                .Click("btnSave", "txtDescription=" + lDescription, "txtBin=8", "ddlDeviceType=1");
            Assert.Equal(new[] { "INSERT_SUCCESSFULLY" }, lForm.Alerts);
            Assert.Equal(lForm.Value("hidRowEditId"), SiteDatabase.Query("SELECT DC_ID FROM DEVICECONDITIONS WHERE DC_BINID = 8 AND DC_DESC = '" + lDescription + "'").Rows[0][0].ToString());
        }

        [Fact]
        public void DeviceConditionIsUpdatedWithItsTerminals()
        {
            // Removing all terminals and then inserting all must leave terminals 1 and 2 linked.
            // Only codes below 3 are checked, since other tests add terminals.
            Browser lList = new Browser(gSite, PosSys + "Pos_DeviceConditions_List.aspx").Click("btnFilter", "txtID=1").Raise("grdPos_DeviceConditions", "Edit$0")
                .Click("btnRemoveAll").Click("btnInsertAll").Click("btnSave");
            Assert.EndsWith("Pos_DeviceConditions_List.aspx", lList.Location);
            Assert.Equal("1 2", string.Join(" ", SiteDatabase.Query("SELECT PD_CODE FROM POS_DEVICEXDEVICECONDITIONS WHERE DC_ID = 1 AND PD_CODE < 3 ORDER BY PD_CODE").Rows.Cast<DataRow>().Select(r => r[0])));
        }

        [Fact]
        public void DeviceConditionInsertAllKeepsTheTerminalsAlreadyChosen()
        {
            // Terminal 2's link is removed first. Insert-all must add it back while keeping
            // terminal 1's link once, not twice.
            SiteDatabase.Run("DELETE FROM POS_DEVICEXDEVICECONDITIONS WHERE DC_ID = 1 AND PD_CODE = 2;");
            Browser lList = new Browser(gSite, PosSys + "Pos_DeviceConditions_Form.aspx?RowEditId=1").Click("btnInsertAll").Click("btnSave");
            Assert.EndsWith("Pos_DeviceConditions_List.aspx", lList.Location);
            Assert.Equal("1 2", string.Join(" ", SiteDatabase.Query("SELECT PD_CODE FROM POS_DEVICEXDEVICECONDITIONS WHERE DC_ID = 1 AND PD_CODE < 3 ORDER BY PD_CODE").Rows.Cast<DataRow>().Select(r => r[0])));
        }

        [Fact]
        public void DeviceConditionBinUpDoublesTheBin()
        {
            // One press is expected to give 8. No save follows, so only the form value is checked.
            Browser lForm = new Browser(gSite, PosSys + "Pos_DeviceConditions_Form.aspx?RowEditId=1").Click("imgbtnBinUp");
            Assert.Equal("8", lForm.Value("txtBin"));
        }

        // Operator groups: PosOperatorGroupsList, PosOperatorGroupsForm and the group's functions
        // and operators

        [Fact]
        public void OperatorGroupListShowsTheSeededGroupWithItsLinks()
        {
            // ddlStatus=-1 is posted with the id filter. The row must link to the form, the
            // functions page and the operators page, each carrying the group id.
            Browser lList = new Browser(gSite, Groups + "PosOperatorGroupsList.aspx").Click("btnFilter", "txtID=1", "ddlStatus=-1");
            Assert.Contains("<td>1</td><td>CAIXAS</td><td><a href=\"PosOperatorGroupsForm.aspx?RowEditId=1\">", lList.Html);
            Assert.Contains("<a href=\"PosOperatorGroupsXFunctionsForm.aspx?POG_ID=1\">", lList.Html);
            Assert.Contains("<a href=\"PosOperatorGroupsXOperatorsForm.aspx?POG_ID=1\">", lList.Html);
        }

        private string NewOperatorGroup(string pDescription)
        {
            // The new group's id is read back from the database by its unique description.
            Browser lForm = new Browser(gSite, Groups + "PosOperatorGroupsList.aspx").Click("btnInsert").Click("btnSave", "txtDescription=" + pDescription);
            Assert.Equal(new[] { "SAVE_SUCCESSFULLY" }, lForm.Alerts);
            return SiteDatabase.Query("SELECT POG_ID FROM POS_OPERATORGROUPS WHERE POG_DESC = '" + pDescription + "'").Rows[0][0].ToString();
        }

        [Fact]
        public void NewOperatorGroupIsSaved()
        {
            string lDescription = "GRUPO " + Unique(8);
            // A new group is expected to be stored as active.
            Assert.Equal("A", SiteDatabase.Query("SELECT POG_STATUS FROM POS_OPERATORGROUPS WHERE POG_ID = " + NewOperatorGroup(lDescription)).Rows[0][0]);
        }

        [Fact]
        public void EditedOperatorGroupIsUpdated()
        {
            string lCode = NewOperatorGroup("GRUPO " + Unique(8));
            Browser lList = new Browser(gSite, Groups + "PosOperatorGroupsForm.aspx?RowEditId=" + lCode).Click("btnSave", "txtDescription=supervisores " + lCode);
            Assert.EndsWith("PosOperatorGroupsList.aspx", lList.Location);
            Assert.Equal("SUPERVISORES " + lCode, SiteDatabase.Query("SELECT POG_DESC FROM POS_OPERATORGROUPS WHERE POG_ID = " + lCode).Rows[0][0]);
        }

        [Fact]
        public void OperatorGroupStatusIsSwitched()
        {
            string lCode = NewOperatorGroup("GRUPO " + Unique(8));
            // imbStatus switches the status; a new group starts active, so one press must store I.
            Browser lList = new Browser(gSite, Groups + "PosOperatorGroupsList.aspx").Click("btnFilter", "txtID=" + lCode).Click("grdPosOperatorGroup_ctl02_imbStatus");
            Assert.Equal(new[] { "SAVE_SUCCESSFULLY" }, lList.Alerts);
            Assert.Equal("I", SiteDatabase.Query("SELECT POG_STATUS FROM POS_OPERATORGROUPS WHERE POG_ID = " + lCode).Rows[0][0]);
        }

        [Fact]
        public void OperatorGroupFunctionsAreSaved()
        {
            string lCode = NewOperatorGroup("GRUPO " + Unique(8));
            Browser lForm = new Browser(gSite, Groups + "PosOperatorGroupsXFunctionsForm.aspx?POG_ID=1");
            // Group 1's saved functions show in hidSelFunctions; selections travel there as ids
            // joined by ;.
            Assert.Equal("1", lForm.Value("hidSelFunctions"));
            lForm.Open(Groups + "PosOperatorGroupsXFunctionsForm.aspx?POG_ID=" + lCode);
            // On this page btnFilter saves, with the hidden field set to functions 1 and 2.
            lForm.Click("btnFilter", "hidSelFunctions=1;2");
            Assert.EndsWith("PosOperatorGroupsList.aspx", lForm.Location);
            Assert.Equal("1 2", string.Join(" ", SiteDatabase.Query("SELECT POSF_ID FROM POS_OPERATORGROUPSXFUNCTIONS WHERE POG_ID = " + lCode + " ORDER BY POSF_ID").Rows.Cast<DataRow>().Select(r => r[0])));
        }

        [Fact]
        public void OperatorGroupOperatorsAreSaved()
        {
            Browser lForm = new Browser(gSite, Groups + "PosOperatorGroupsXOperatorsForm.aspx?POG_ID=1");
            Assert.Contains("<option value=\"1\">MARIA DA SILVA</option>", lForm.Html);
            lForm.Click("btnSave", "hidSelOperators=1;2");
            Assert.EndsWith("PosOperatorGroupsList.aspx", lForm.Location);
            // Both operators must be linked to group 1, so the two rows print as "1 1".
            Assert.Equal("1 1", string.Join(" ", SiteDatabase.Query("SELECT POG_ID FROM PERSONNELXPOS_USERLEVELS WHERE PRS_ID IN (1, 2)").Rows.Cast<DataRow>().Select(r => r[0])));
        }
    }
}
