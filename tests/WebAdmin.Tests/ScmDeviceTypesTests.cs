/*
 * Drives the SCM device pages through Browser on the shared site and checks what each page shows
 * or alerts after a filter, insert, edit, delete or export. Each test opens its own Browser on one
 * of the page paths below. It chains Click and Raise calls that post field values or raise grid
 * commands, then asserts on Html, Alerts, Url, Location or ContentType. Tests that add rows key
 * them with a value from Unique and filter on that value, so they check their own row. The
 * parameter tests set up or clear their rows in SCM_DEVICEPARAMETERS through SiteDatabase.
 */
using System.Text.RegularExpressions;
using Xunit;
using static WebAdmin.Tests.TestRun;

namespace WebAdmin.Tests
{
    /// <summary>Field devices: SCM device types, parameters and transport providers, device
    /// suppliers, firmware versions, the device log, the usage data files and the SCM monitoring, with the
    /// rows of db/105_scmdevicetypes.sql and db/905_fielddevices.sql, each job as the administrator does it.</summary>
    [Collection("Site")]
    public class ScmDeviceTypesTests
    {
        private const string TypeList = "Seltefen/POSSys/Scm_DeviceTypes_List.aspx";
        private const string ParameterList = "Seltefen/POSSys/Scm_DeviceParameters_List.aspx";
        private const string ProviderList = "Seltefen/POSSys/TranspProvXScmDevice_List.aspx";
        private const string SupplierList = "Seltefen/Admin/DeviceSupplier/DeviceSupplierList.aspx";
        private const string FirmwareList = "Seltefen/Admin/DeviceFirmwareVersion/DeviceFirmwareVersionList.aspx";
        private const string DeviceLog = "Seltefen/Devices/DeviceGenericLog.aspx";
        private const string FileStatus = "Seltefen/Devices/FileStatusList.aspx";
        private const string Monitoring = "Seltefen/Devices/SCMMonitoring.aspx";
        /// <summary>
        /// Fixture of the Site collection, so every test here shares one running site and one
        /// database; a test must not depend on another having run first.
        /// </summary>
        private readonly SiteFixture gSite;

        public ScmDeviceTypesTests(SiteFixture pSite)
        {
            gSite = pSite;
        }

        [Fact]
        public void DeviceTypeListShowsTheSeededTypeWithItsStatus()
        {
            Browser lList = new Browser(gSite, TypeList);

            // The ctl00_ContentPlaceHolder1_ prefix is how WebForms names a control inside a
            // master page's content placeholder, so renaming the grid or the placeholder changes
            // this id.
            Assert.Contains("id=\"ctl00_ContentPlaceHolder1_grdScmDeviceTypes\"", lList.Html);
            // Type 1 comes from the seed; its status is expected as the words Status active, not
            // as a stored code.
            Assert.Contains("<td>1</td><td>VALIDADOR EMBARCADO</td><td>Status active</td>", lList.Html);
        }

        [Fact]
        public void DeviceTypeFormInsertsAType()
        {
            string lDesc = "TIPO " + Unique();
            // Two steps: the insert button leads to the form, and btnSave posts the description
            // there.
            Browser lPage = new Browser(gSite, TypeList).Click("btnInsertdeviceType").Click("btnSave", "txtDescription=" + lDesc);

            // Alerts is compared as a whole array, so an extra alert fails the test, and the text
            // must match the page's message letter for letter.
            Assert.Equal(new[] { "Insert sucessfuly" }, lPage.Alerts);
            // The list is reopened and filtered on the description, so the match is on the row
            // just saved and not on a page of older test rows.
            Assert.Contains(lDesc + "</td><td>Status active</td>", lPage.Open(TypeList).Click("btnFilter", "txtDescription=" + lDesc).Html);
        }

        [Fact]
        public void DeviceTypeEditFromTheListUpdatesIt()
        {
            string lDesc = "CATRACA " + Unique();
            // The filter to type 2 makes it row index 0, which the grid's Edit$0 command then
            // targets.
            Browser lPage = new Browser(gSite, TypeList).Click("btnFilter", "txtDeviceTypeID=2").Raise("grdScmDeviceTypes", "Edit$0");

            Assert.EndsWith("Scm_DeviceTypes_Form.aspx?RowEditId=2", lPage.Url);
            Assert.Contains("<td>2</td><td>" + lDesc + "</td><td>Status inactive</td>", lPage.Click("btnSave", "txtDescription=" + lDesc, "ddlStatus=I").Html);
        }

        [Fact]
        public void DeviceTypeDeleteRowRemovesIt()
        {
            string lDesc = "TIPO " + Unique();
            // The row to delete is inserted first, so the delete never touches a seeded type.
            new Browser(gSite, TypeList).Click("btnInsertdeviceType").Click("btnSave", "txtDescription=" + lDesc);
            Browser lList = new Browser(gSite, TypeList).Click("btnFilter", "txtDescription=" + lDesc);
            Assert.Contains("<td>" + lDesc + "</td>", lList.Html);

            // ctl02 is the first data row after the header in WebForms naming, so the filter above
            // must leave the new type as the first row.
            lList.Raise("ctl02$lnkDelete", "");

            Assert.Equal(new[] { "DELETE_SUCCESSFULLY" }, lList.Alerts);
            Assert.DoesNotContain("<td>" + lDesc + "</td>", lList.Html);
        }

        [Fact]
        public void DeviceParameterListShowsTheParametersOfTheDevice()
        {
            Assert.Contains("<td>1</td><td>N</td><td>30</td>", new Browser(gSite, ParameterList).Html);
        }

        [Fact]
        public void DeviceParameterEditSendsItsCodeToTheForm()
        {
            // Location, not Url, is read, because the Edit command is expected to answer with a
            // redirect whose target is checked.
            string lForm = new Browser(gSite, ParameterList).Raise("grdScm_DeviceParameters", "Edit$0").Location;

            Assert.EndsWith("Seltefen/POSSys/Scm_DeviceParameters_Form.aspx?RowEditId=1", lForm);
        }

        [Fact]
        public void DeviceParameterFormInsertsAParameter()
        {
            // The code is both the parameter id posted to the form and the key of the clean-up
            // below.
            long lCode = Unique();
            Browser lForm = new Browser(gSite, ParameterList).Click("btnInsertParameter");
            // The finally block removes the inserted parameter even when an assertion fails, so
            // failed runs leave no rows behind.
            try
            {
                Assert.Equal(new[] { "INSERT_SUCCESSFULLY" }, lForm.Click("btnInsert", "txtId=" + lCode, "txtDataType=N", "txtValue=45").Alerts);
                // The trailing A is the status the new parameter is expected to get without one
                // being posted.
                Assert.Contains("<td>" + lCode + "</td><td>N</td><td>45</td><td>A</td>", lForm.Open(ParameterList).Html);
            }
            finally
            {
                // The clean-up assumes the form stores a new parameter under SD_ID 0 with the code
                // as SDP_CODE.
                SiteDatabase.Run("DELETE FROM SCM_DEVICEPARAMETERS WHERE SD_ID = 0 AND SDP_CODE = '" + lCode + "';");
            }
        }

        [Fact]
        public void DeviceParameterFormUpdatesTheParameter()
        {
            // Parameter 2 is reset to value 10 and status A first, so the update below always
            // starts from the same row.
            SiteDatabase.Run("DELETE FROM SCM_DEVICEPARAMETERS WHERE SD_ID = 0 AND SDP_CODE = '2';" +
                "INSERT INTO SCM_DEVICEPARAMETERS (SD_ID, SDP_CODE, SDP_DATATYPE, SDP_VALUE, SDP_STATUS) VALUES (0, '2', 'N', '10', 'A');");
            Browser lForm = new Browser(gSite, "Seltefen/POSSys/Scm_DeviceParameters_Form.aspx?RowEditId=2");
            // Confirms the form has loaded the stored value before it is changed.
            Assert.Contains("value=\"10\"", lForm.Html);

            // Only value and status are posted; the code and data type are expected to stay as
            // loaded.
            Assert.Equal(new[] { "UPDATE_SUCCESSFULLY" }, lForm.Click("btnInsert", "txtValue=20", "ddlStatus=I").Alerts);
            Assert.Contains("<td>2</td><td>N</td><td>20</td><td>I</td>", lForm.Open(ParameterList).Html);
        }

        [Fact]
        public void TransportProviderInsertLinksItToTheDevice()
        {
            Browser lList = new Browser(gSite, ProviderList);
            // Existing CENTRAL links are counted first, because each run adds one and their number
            // is not known beforehand.
            int lLinks = Regex.Matches(lList.Html, "<td>CENTRAL</td><td>VALIDADOR GARAGEM NORTE</td>").Count;

            Assert.Equal(new[] { "INSERT_SUCCESSFULLY" }, lList.Click("btnInsert", "ddlTransportProvider=1").Alerts);
            // A count of exactly one more is used instead of Contains, since matching rows may
            // already exist from earlier runs.
            Assert.Equal(lLinks + 1, Regex.Matches(lList.Click("btnFilter").Html, "<td>CENTRAL</td><td>VALIDADOR GARAGEM NORTE</td>").Count);
        }

        [Fact]
        public void TransportProviderDeleteRowUnlinksIt()
        {
            // A link is inserted first, so there is a CENTRAL row to delete.
            Browser lList = new Browser(gSite, ProviderList).Click("btnInsert", "ddlTransportProvider=1").Click("btnFilter");
            Assert.Contains("<td>CENTRAL</td>", lList.Html);

            // The delete image button of the first data row, ctl02, is clicked.
            lList.Click("ctl02$imbDelete");

            Assert.Equal(new[] { "DELETE_SUCCESSFULLY" }, lList.Alerts);
            Assert.DoesNotContain("<td>CENTRAL</td>", lList.Html);
        }

        [Fact]
        public void DeviceSupplierListShowsTheSeededSupplier()
        {
            Assert.Contains("<td>10</td><td>ELETRO VALIDADORES</td><td>Status a</td><td>05/01/2026</td>", new Browser(gSite, SupplierList).Html);
        }

        [Fact]
        public void DeviceSupplierFormInsertsASupplier()
        {
            long lCode = Unique();
            // The name is posted in lower case; the list is expected to show it in upper case.
            Browser lPage = new Browser(gSite, SupplierList).Click("btnInsert").Click("btnSave", "txtDSU_CODE=" + lCode, "txtDSU_NAME=novo fornecedor");

            Assert.Equal(new[] { "SAVE_SUCCESSFULLY" }, lPage.Alerts);
            Assert.Contains("<td>" + lCode + "</td><td>NOVO FORNECEDOR</td><td>Status a</td>", lPage.Open(SupplierList).Click("btnFilter", "txtDSU_CODE=" + lCode).Html);
        }

        [Fact]
        public void DeviceSupplierEditFromTheListUpdatesIt()
        {
            string lName = "FORNECEDOR " + Unique();
            // After filtering to supplier 20, btnEdit is clicked by its bare name.
            Browser lPage = new Browser(gSite, SupplierList).Click("btnFilter", "txtDSU_CODE=20").Click("btnEdit");

            Assert.EndsWith("DeviceSupplierForm.aspx?RowEditId=20", lPage.Url);
            Assert.Equal(new[] { "SAVE_SUCCESSFULLY" }, lPage.Click("btnSave", "txtDSU_NAME=" + lName).Alerts);
            Assert.Contains("<td>20</td><td>" + lName + "</td>", lPage.Open(SupplierList).Click("btnFilter", "txtDSU_CODE=20").Html);
        }

        [Fact]
        public void FirmwareVersionListShowsTheSeededVersion()
        {
            Browser lList = new Browser(gSite, FirmwareList);

            Assert.Contains("<option value=\"10\">ELETRO VALIDADORES</option>", lList.Html);
            // The &nbsp; cell is the grid's rendering of an empty value, here the end date.
            Assert.Contains("<td>1</td><td>VALIDADOR</td><td>ELETRO VALIDADORES</td><td>305</td><td>10/01/2026</td><td>&nbsp;</td><td>Status a</td>", lList.Html);
        }

        [Fact]
        public void FirmwareVersionListIgnoresAPageNumberThatIsNotANumber()
        {
            // A page number that is not a number, posted with btnGo, must still leave the first
            // page listed rather than fail.
            Browser lList = new Browser(gSite, FirmwareList).Click("btnGo", "txtPage=abc");

            Assert.Contains("<td>1</td><td>VALIDADOR</td><td>ELETRO VALIDADORES</td><td>305</td>", lList.Html);
        }

        [Fact]
        public void FirmwareVersionFormInsertsAVersion()
        {
            long lVersion = Unique();
            // Type 1, supplier 10, the unique version and a start date make up the insert.
            Browser lPage = new Browser(gSite, FirmwareList).Click("btnInsert")
                .Click("btnSave", "ddlDVT_ID=1", "ddlDSU_CODE=10", "txtDFV_VERSION=" + lVersion, "txtDFV_DATESTART=01/02/2026");

            Assert.Equal(new[] { "INSERT_SUCCESSFULLY" }, lPage.Alerts);
            Assert.Contains("<td>ELETRO VALIDADORES</td><td>" + lVersion + "</td><td>01/02/2026</td>", lPage.Open(FirmwareList).Click("btnFilter", "txtDFV_VERSION=" + lVersion).Html);
        }

        [Fact]
        public void FirmwareVersionEditFromTheListUpdatesIt()
        {
            long lVersion = Unique();
            // The filter on supplier 20 is expected to leave version row 2 for btnEdit to open.
            Browser lPage = new Browser(gSite, FirmwareList).Click("btnFilter", "ddlDSU_CODE=20").Click("btnEdit");

            Assert.EndsWith("DeviceFirmwareVersionForm.aspx?RowEditId=2", lPage.Url);
            // Only the version is posted; the other fields are expected to stay as loaded.
            Assert.Equal(new[] { "UPDATE_SUCCESSFULLY" }, lPage.Click("btnSave", "txtDFV_VERSION=" + lVersion).Alerts);
            // The row is checked in two parts, its start and then the version with dates and
            // status, because the supplier name between them is not pinned.
            Assert.Contains("<td>2</td><td>VALIDADOR</td><td>FORNECEDOR", lPage.Open(FirmwareList).Click("btnFilter", "ddlDSU_CODE=20").Html);
            Assert.Contains("</td><td>" + lVersion + "</td><td>01/06/2025</td><td>31/12/2025</td><td>Status i</td>", lPage.Html);
        }

        [Fact]
        public void DeviceLogFilterListsTheLogsOfThePeriod()
        {
            // Equal start and end dates select the logs of a single day.
            Browser lPage = new Browser(gSite, DeviceLog).Click("btnFilter", "txtStartDate=12/01/2026", "txtEndDate=12/01/2026");

            Assert.Contains("<td>VIACAO CENTRAL</td><td>1502</td><td>1.1.4567</td><td>VT</td><td>12/01/2026 08:15:00</td><td>LEITURA DE CARTAO RECUSADA</td>", lPage.Html);
        }

        [Fact]
        public void DeviceLogExportSendsTheSpreadsheet()
        {
            // btnExport answers with a file instead of a page; only its content type, the xlsx
            // media type, is checked.
            Browser lPage = new Browser(gSite, DeviceLog).Click("btnExport", "txtStartDate=12/01/2026", "txtEndDate=12/01/2026");

            Assert.Equal("application/vnd.openxmlformats-officedocument.spreadsheetml.sheet", lPage.ContentType);
        }

        [Fact]
        public void FileStatusFilterListsTheProcessedFilesOfThePeriod()
        {
            Browser lPage = new Browser(gSite, FileStatus).Click("btnFilter", "txtStartDate=12/01/2026", "txtEndDate=12/01/2026");

            // The size is expected with a decimal comma, 20,0 Kb.
            Assert.Contains("<td>UD_7001_20260112.DAT</td><td>Status c</td><td>VALIDADOR</td><td>Sem erro</td><td>20,0 Kb</td>", lPage.Html);
        }

        [Fact]
        public void FileStatusOpenedFromTheCalendarListsTheFilesOfTheDay()
        {
            // The DATE query parameter alone, with nothing posted, must select the files of that
            // day.
            Assert.Contains("<td>UD_7001_20260112.DAT</td>", new Browser(gSite, FileStatus + "?DATE=12/01/2026").Html);
        }

        [Fact]
        public void FileStatusFilterByErrorTypeListsTheFileInError()
        {
            // The status list is changed by its own postback first; only then is the filter posted
            // with an error type, in the order a user would follow.
            Browser lPage = new Browser(gSite, FileStatus).Raise("lstStatus", "", "lstStatus=E")
                .Click("btnFilter", "txtStartDate=12/01/2026", "txtEndDate=12/01/2026", "lstErrors=Structural");

            Assert.Contains("<td>UD_7001_20260112B.DAT</td><td>Status null</td><td>VALIDADOR</td><td>Estrutura</td>", lPage.Html);
            // The file of the same day that has no error must be left out.
            Assert.DoesNotContain("UD_7001_20260112.DAT", lPage.Html);
        }

        [Fact]
        public void FileStatusSortsByTheClickedColumn()
        {
            // Status -1 and a filename part shared by both files list the plain file and the B
            // file together.
            Browser lPage = new Browser(gSite, FileStatus).Raise("lstStatus", "", "lstStatus=-1")
                .Click("btnFilter", "txtFilename=20260112", "lstErrors=Structural");
            // Before any sort, the B file comes first in the page.
            Assert.True(lPage.Html.IndexOf("20260112B.DAT") < lPage.Html.IndexOf("20260112.DAT"));

            // Sort$UDF_FILENAME is the grid's sort command for that column; afterwards the plain
            // file must come first.
            lPage.Raise("grdUsageDataFile", "Sort$UDF_FILENAME");

            Assert.True(lPage.Html.IndexOf("20260112.DAT") < lPage.Html.IndexOf("20260112B.DAT"));
        }

        [Fact]
        public void ScmMonitoringShowsATabPerActiveCreditSeries()
        {
            Browser lPage = new Browser(gSite, Monitoring);

            // Each tab's li carries crs_id and scm_tab_index; credit series 1 is expected on tab
            // index 0.
            Assert.Contains("<li crs_id=\"1\" scm_tab_index=\"0\"><a href=\"#tabs-1\"", lPage.Html);
            Assert.Contains("value=\"60000\"", lPage.Html);
        }

        [Fact]
        public void ScmMonitoringAsyncAnswersTheContentOfTheSeries()
        {
            // The async page is called directly with the series and tab index of the first tab.
            Browser lPage = new Browser(gSite, "Seltefen/Devices/SCMMonitoring_Async.aspx?CRS_ID=1&TABINDEX=0");

            // The answer is expected with its values quoted, so numbers are matched as strings.
            Assert.Contains("\"RequestGroup\":\"0\"", lPage.Html);
            Assert.Contains("\"ReturnId\":\"0\"", lPage.Html);
            Assert.Contains("01.01.00000345", lPage.Html);
        }
    }
}
