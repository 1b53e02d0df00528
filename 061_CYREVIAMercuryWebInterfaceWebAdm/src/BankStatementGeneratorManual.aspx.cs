/*
 * Builds bank remittance files for a chosen payee's open scheduled payments and records each file
 * and its lines in the database. The process button checks the payee, the date range and the
 * manual-processing parameter, then loads the pendencies. Payees whose billet component is "1" or
 * "2" go through GenerateFileV2 with BoletoNet inside one transaction, sometimes split into two
 * files. Other payees go through GenerateFile with CobreBemX. Both generators fill billets from
 * the pendency rows, build instruction text from placeholder templates, save detail records in
 * batches of 150 and may push the file to the browser.
 */
namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    using System;
    using System.Collections.Generic;
    using System.Configuration;
    using System.Data;
    using System.Globalization;
    using System.Linq;
    using System.IO;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using CYREVIA.Framework.DataBase;
    using CYREVIA.Mercury.DataObjects;
    using CYREVIA.Mercury.DataObjects.WebSales;
    using CYREVIA.Mercury.Library.Class;
    using System.Text.RegularExpressions;
    using Newtonsoft.Json;
    using CYREVIA.Mercury.DataObjects.DataObjectsDo;
    using CobreBemX;
    using Newtonsoft.Json.Converters;

    /// <summary>
    /// Class that represents the BankStatementGeneratorManual page.
    /// </summary>
    public partial class BankStatementGeneratorManual : BaseSeltefenPage
    {
        /// <summary>
        /// Page size from the validated settings, converted to an integer whenever a page instance
        /// is created, so a setting Convert.ToInt32 cannot read fails page construction itself.
        /// </summary>
        private int gPageSize = Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize);

        #region Apply Permissions

        /// <summary>
        /// User's permissions Method.
        /// </summary>
        private void ApplyPermissions()
        {
            // Permission 1659 gates the process button: without insert rights the button is
            // disabled and no file can be generated from this page.
            this.btnProcess.Enabled = this.Permissions.CanInsert(1659);

            bool canEdit = this.Permissions.CanEdit(1659);

            // Missing edit rights only raise an error alert; the page still renders and the insert
            // check above alone decides whether processing is possible. Page_Load calls this on
            // every request, postbacks included, so the alert repeats on each round trip.
            if (!canEdit)
            {
                ((CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster)this.MasterPage)
                    .JavaScriptAlert(this.GetLocalResourceObject("NotAllowed").ToString(), Enums.JavaScriptMessageIcon.Error);
            }
        }

        #endregion Apply Permissions

        #region Pages Events

        /// <summary>
        /// Page Load method.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Set on every request before the header is loaded, postbacks included.
            this.HasGrid = true;
            this.LoadHeader();

            this.ApplyPermissions();

            // The payee list is filled only on the first load; clearing and rebinding it on a
            // postback would discard the selection that btnProcess_Click reads from ddlCED_ID.
            if (!this.IsPostBack)
            {
                this.PopulateCedenteCombo();
            }
        }

        /// <summary>
        /// Handles processing of the file.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        protected void btnProcess_Click(object sender, EventArgs e)
        {
            // Item values are built as "BK_ID|CED_ID" in PopulateCedenteCombo, so a real payee
            // splits into exactly two parts. The placeholder item "-1" has no '|' and splits into
            // one part, which the length test below rejects with the litSelectCED alert.
            var payeeInfo = this.ddlCED_ID.SelectedValue.Split('|');

            if (payeeInfo == null || payeeInfo.Length != 2)
            {
                ((CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster)this.MasterPage)
                    .JavaScriptAlert(string.Format(this.GetLocalResourceObject("litSelectCED.Text").ToString(), this.ddlCED_ID.SelectedItem.Text), Enums.JavaScriptMessageIcon.Error);
                return;
            }

            // Only the case with both dates blank is caught here; a single blank date goes on to
            // ParseExact, fails there and gets the same dateNotFound alert.
            if (string.IsNullOrEmpty(this.txtSTARTDATE.Text) && string.IsNullOrEmpty(this.txtENDDATE.Text))
            {
                ((CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster)this.MasterPage)
                    .JavaScriptAlert(this.GetLocalResourceObject("dateNotFound").ToString(), Enums.JavaScriptMessageIcon.Error);

                return;
            }

            DateTime start;
            DateTime end;

            try
            {
                // Both values must match dd/MM/yyyy HH:mm:ss exactly, time part included, such as
                // one ending in 14:30:00. A date typed without its time throws and is reported as
                // not found. The parsed pair later bounds the pendency search.
                start = DateTime.ParseExact(this.txtSTARTDATE.Text, "dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture);
                end = DateTime.ParseExact(this.txtENDDATE.Text, "dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                ((CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster)this.MasterPage)
                  .JavaScriptAlert(this.GetLocalResourceObject("dateNotFound").ToString(), Enums.JavaScriptMessageIcon.Error);

                return;
            }

            //Get Cedente Return
            DataFieldCollection paramSearch = new DataFieldCollection();
            // The payee is looked up by bank id and payee id, taken in that order from the two
            // parts of the selected value.
            paramSearch.Add(TableDefinitions.CedenteTd._BK_ID, payeeInfo[0]);
            paramSearch.Add(TableDefinitions.CedenteTd._CED_ID, payeeInfo[1]);
            OperationResult or = Cedente.ReturnCedente(paramSearch, LocalInstance.ConnectionInfo);

            // A failed lookup and an empty result use different messages (SelectPayeeError and
            // NoPayee), so a query error can be told apart from a payee that no longer exists.
            if (!or.IsValid)
            {
                ((CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster)this.MasterPage)
                    .JavaScriptAlert(string.Format(this.GetLocalResourceObject("SelectPayeeError").ToString(), this.ddlCED_ID.SelectedItem.Text), Enums.JavaScriptMessageIcon.Error);

                return;
            }

            var payeeData = (DataTable)or.ReturnObject;
            if (payeeData == null || payeeData.Rows == null || payeeData.Rows.Count <= 0)
            {
                ((CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster)this.MasterPage)
                    .JavaScriptAlert(string.Format(this.GetLocalResourceObject("NoPayee").ToString(), this.ddlCED_ID.SelectedItem.Text), Enums.JavaScriptMessageIcon.Error);

                return;
            }

            //verificar permissao de processamento manual
            var manualProcessFile = SystemParameters.MANUALPROCESSFILE.Split(';');
            // MANUALPROCESSFILE is read as a ';' separated pair. A first part of "0" switches
            // manual processing off. Otherwise that same first part must equal the selected
            // CED_ID, and the second part is the bank id handed to GenerateFileV2, so the
            // parameter needs two parts once the first is not "0". Example: "12;7" allows only
            // payee 12 and builds its billets for bank 7.
            if (manualProcessFile[0] == "0")
            {
                ((CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster)this.MasterPage)
                    .JavaScriptAlert(this.GetLocalResourceObject("ManualProcessFile").ToString(), Enums.JavaScriptMessageIcon.Error);

                return;
            }

            // Bank id later given to BoletoNet's bank factory for every billet and for the
            // collection; it is separate from the payee's own BK_ID.
            var manualBankId = manualProcessFile[1];

            //verificar se o cedente é o mesmo com que pode processar.
            if (manualProcessFile[0] != payeeInfo[1])
            {
                ((CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster)this.MasterPage)
                    .JavaScriptAlert(this.GetLocalResourceObject("ManualProcessFileCedInvalid").ToString(), Enums.JavaScriptMessageIcon.Error);

                return;
            }

            //Get Pendencies Regitered Open
            DataFieldCollection paramSearchFiledt = new DataFieldCollection();
            // Open pendencies are filtered by bank and payee, and the parsed start and end are
            // passed as a separate range.
            paramSearchFiledt.Add(TableDefinitions.ScheduledPaymentTd._BK_ID, payeeInfo[0]);
            paramSearchFiledt.Add(TableDefinitions.ScheduledPaymentTd._CED_ID, payeeInfo[1]);
            OperationResult orGetFileRegistered = ScheduledPayments.GetFileRegistered(paramSearchFiledt, LocalInstance.ConnectionInfo, start, end);

            if (!orGetFileRegistered.IsValid)
            {
                ((CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster)this.MasterPage)
                    .JavaScriptAlert(string.Format(this.GetLocalResourceObject("SelectError").ToString(), this.ddlCED_ID.SelectedItem.Text), Enums.JavaScriptMessageIcon.Error);

                return;
            }

            var pendencies = (DataTable)orGetFileRegistered.ReturnObject;
            // With nothing to send in the range the request ends here with NoPendencies, before
            // any folder or file is created.
            if (pendencies == null || pendencies.Rows == null || pendencies.Rows.Count <= 0)
            {
                ((CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster)this.MasterPage)
                    .JavaScriptAlert(string.Format(this.GetLocalResourceObject("NoPendencies").ToString(), this.ddlCED_ID.SelectedItem.Text), Enums.JavaScriptMessageIcon.Error);

                return;
            }

            // Billet component "1" or "2" selects the BoletoNet path with a shared transaction.
            // Any other value, an empty cell included, falls to GenerateFile at the end, which
            // works through CobreBemX and passes no transaction to its saves.
            if ((payeeData.Rows[0]["CED_BILLETCOMPONENT"].ToString() == "1") || (payeeData.Rows[0]["CED_BILLETCOMPONENT"].ToString() == "2"))
            {
                // GenerateTransmissionCode calls ToString on the TransmissionCode_Pattern_<CED_ID>
                // resource, so checking for it here turns a missing entry into an alert instead of
                // an exception in the middle of generation.
                if (this.GetLocalResourceObject("TransmissionCode_Pattern_" + payeeData.Rows[0]["CED_ID"].ToString()) == null)
                {
                    ((CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster)this.MasterPage)
                        .JavaScriptAlert(string.Format(this.GetLocalResourceObject("NoTransmissionCodePattern").ToString(), this.ddlCED_ID.SelectedItem.Text), Enums.JavaScriptMessageIcon.Error);

                    return;
                }

                // Set only on the split path. It decides whether this method shows the combined
                // success alert, because GenerateFileV2 skips its own alert and download when
                // pMultiple is true.
                bool multiple = false;

                // One transaction spans every GenerateFileV2 call below, so the records of both
                // files are committed or rolled back together.
                Transaction transaction = new Transaction(Instance.CreateDatabase(LocalInstance.ConnectionInfo));
                bool success = false;
                DataTable totalDAta1 = null;
                DataTable totalDAta2 = null;

                try
                {
                    // Payees listed in CREATEFILEINATIVESP have their pendencies split into two
                    // files. Clone copies the pendency table's columns but no rows, so ImportRow
                    // can fill each set.
                    if (CreateFileInativeSP(payeeData.Rows[0]))
                    {
                        success = true;
                        multiple = true;
                        totalDAta1 = pendencies.Clone();
                        totalDAta2 = pendencies.Clone();

                        // Rows with status "I", or already present in an earlier file, go to the
                        // second set; all others go to the first. Example: pendencies A (new), B
                        // (status I) and C (already in a file) give a first file with A and a
                        // second with B and C. GenerateFileV2 repeats these tests when it picks
                        // command 02 or 06 for each line.
                        foreach (var pendency in pendencies.Rows.OfType<DataRow>())
                        {
                            //1 => CRIAR ARQUIVO com o que ja tem //2 => SEGUNDO ARQUIVO
                            if (pendency["SP_STATUS"].ToString().Equals("I") ||
                              CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.ScheduledPaymentsFileDt.ExistsCreatingFile(LocalInstance.ConnectionInfo, this.GetDouble(pendency, "SP_ID")))
                            {
                                totalDAta2.ImportRow(pendency);
                            }
                            else
                            {
                                totalDAta1.ImportRow(pendency);
                            }
                        }

                        // An empty set is skipped so no empty file is produced. If the first file
                        // fails, the second is never attempted and success stays false for the
                        // rollback below.
                        if (totalDAta1.Rows.Count > 0)
                        {
                            success = this.GenerateFileV2(totalDAta1.Rows, payeeData.Rows[0], true, transaction, manualBankId);
                        }

                        if (success && totalDAta2.Rows.Count > 0)
                        {
                            success = this.GenerateFileV2(totalDAta2.Rows, payeeData.Rows[0], true, transaction, manualBankId);
                        }
                    }
                    else
                    {
                        // Unlisted payees get one file with every pendency; pMultiple false lets
                        // GenerateFileV2 show its own success alert and push the download.
                        success = this.GenerateFileV2(pendencies.Rows, payeeData.Rows[0], false, transaction, manualBankId);
                    }
                }
                catch (Exception error)
                {
                    // The loop leaves errorString with the innermost exception's message, or the
                    // outer message when there is no inner exception.
                    var errorString = error.Message;

                    for (var ex = error.InnerException; ex != null; ex = ex.InnerException)
                    {
                        errorString = ex.Message;
                    }

                    success = false;

                    var errorMessage = string.Format(this.GetLocalResourceObject("Failure").ToString(), errorString);
                    ((CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster)this.MasterPage)
                        .JavaScriptAlert(errorMessage, Enums.JavaScriptMessageIcon.Error);
                }

                // Commit happens only after every generation step returned true. Any false result,
                // including those that already showed their own alert, rolls back the file records
                // saved through the transaction.
                if (success)
                {
                    transaction.Commit();

                    // Example: 30 rows in the first file and 5 in the second are reported as 35 in
                    // the Success message.
                    if (multiple && totalDAta2 != null && totalDAta1!=null)
                    {
                        ((CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster)this.MasterPage)
                            .JavaScriptAlert(string.Format(this.GetLocalResourceObject("Success").ToString(), totalDAta2.Rows.Count + totalDAta1.Rows.Count), Enums.JavaScriptMessageIcon.Success);
                    }
                }
                else
                {
                    transaction.Rollback();
                }
            }
            else
            {
                // GenerateFile reports success or failure through its own alerts and performs its
                // saves without a transaction.
                this.GenerateFile(pendencies.Rows, payeeData.Rows[0]);
            }
        }

        #region Private method

        /// <summary>
        /// Gera arquivo a parte
        /// </summary>
        /// <param name="pPayeeData"></param>
        /// <returns></returns>
        private bool CreateFileInativeSP(DataRow pPayeeData)
        {
            // An empty or missing CREATEFILEINATIVESP parameter means no payee gets split files.
            if (String.IsNullOrEmpty(SystemParameters.CREATEFILEINATIVESP))
                return false;


            // The parameter is a '|' separated list of "BK_ID;CED_ID" pairs compared as text with
            // the payee row. Example: "1;5|2;7" matches a payee with BK_ID 2 and CED_ID 7. An
            // entry without exactly one ';' is ignored, and since the comparison is textual, "07"
            // would not match 7.
            foreach(var key in SystemParameters.CREATEFILEINATIVESP.Split('|'))
            {
                var keyPayee = key.Split(';');

                if (keyPayee.Length==2 && keyPayee[0]==pPayeeData["BK_ID"].ToString() && keyPayee[1]== pPayeeData["CED_ID"].ToString())
                    return true;
            }

            return false;
        }


        /// <summary>
        /// Attempt to convert a data row value to a double.
        /// </summary>
        /// <param name="pData">The row.</param>
        /// <param name="pProperty">The column name.</param>
        /// <returns>The double value from the row.</returns>
        private double GetDouble(DataRow pData, string pProperty)
        {
            // Unlike GetDecimal, an empty or DBNull cell turns into an empty string here and
            // double.Parse throws; parsing follows the current culture.
            return double.Parse(pData[pProperty].ToString());
        }

        /// <summary>
        /// Attempt to convert a data row value to an integer.
        /// </summary>
        /// <param name="pData">The row.</param>
        /// <param name="pProperty">The column name.</param>
        /// <returns>The integer value from the row.</returns>
        private int GetInt(DataRow pData, string pProperty)
        {
            // Same as GetDouble for integers: an empty cell, or a value with a decimal part such
            // as "12.5", throws FormatException.
            return int.Parse(pData[pProperty].ToString());
        }

        /// <summary>
        /// Gets a string containing zeros.
        /// </summary>
        /// <param name="pLength">The desired output length.</param>
        /// <returns>A string containing only zeros.</returns>
        private string GetZeros(int pLength)
        {
            // Build the output file
            return "0".PadLeft(pLength, '0');
        }


        /// <summary>
        /// Generates a statement filename based on the pattern from localized resources.
        /// </summary>
        /// <returns>The generated filename.</returns>
        private string GenerateBankStatementFilename(DataRow pCedenteData, Transaction pTransaction = null)
        {
            // FileName_Pattern holds tokens that each end in '-'. The four-letter year token is
            // replaced before the two-letter one; otherwise "YY-" would match the tail of "YYYY-"
            // and leave "YY" followed by two digits. Minutes use "MI-" because "MM-" is already
            // the month.
            string filename = this.GetLocalResourceObject("FileName_Pattern").ToString();
            filename = filename.Replace("YYYY-", DateTime.Now.ToString("yyyy"));
            filename = filename.Replace("YY-", DateTime.Now.ToString("yy"));
            filename = filename.Replace("MM-", DateTime.Now.ToString("MM"));
            filename = filename.Replace("DD-", DateTime.Now.ToString("dd"));
            // Each time token reads the clock and writes fixed-width digits. Example: at
            // 14:05:09.250 the text "HH-MI-SS-FFF-" becomes "140509250".
            filename = filename.Replace("HH-", DateTime.Now.ToString("HH"));
            filename = filename.Replace("MI-", DateTime.Now.ToString("mm"));
            filename = filename.Replace("SS-", DateTime.Now.ToString("ss"));
            filename = filename.Replace("SS-", DateTime.Now.ToString("ss"));
            filename = filename.Replace("FFF-", DateTime.Now.ToString("fff"));
            // CED- becomes the payee id exactly as stored in the row, without padding.
            filename = filename.Replace("CED-", pCedenteData["CED_ID"].ToString());
            

            // The SEQ- token takes the day's file count for this bank and payee from the database,
            // and the query is given the caller's transaction when one is passed, as
            // GenerateFileV2 does.
            DataFieldCollection paramSearchCountCDayFiles = new DataFieldCollection();
            paramSearchCountCDayFiles.Add(TableDefinitions.CedenteTd._BK_ID, pCedenteData["BK_ID"].ToString());
            paramSearchCountCDayFiles.Add(TableDefinitions.CedenteTd._CED_ID, pCedenteData["CED_ID"].ToString());
            OperationResult orReturnCedenteCountDay = CYREVIA.Mercury.DataObjects.Cedente.ReturnCedenteCountDay(paramSearchCountCDayFiles, LocalInstance.ConnectionInfo, pTransaction);

            // When that query fails or returns null, the COUNT_DAY_FILES column already loaded
            // with the payee row is used instead. A pattern without SEQ- is unaffected either way.
            if (orReturnCedenteCountDay.IsValid && orReturnCedenteCountDay.ReturnObject != null)
            {
                filename = filename.Replace("SEQ-", orReturnCedenteCountDay.ReturnObject.ToString());
            }
            else
            {
                filename = filename.Replace("SEQ-", pCedenteData["COUNT_DAY_FILES"].ToString());
            }

            
            
            return filename;
        }

        /// <summary>
        /// Generates a transmission code based on the pattern from localized resources.
        /// </summary>
        /// <returns>The generated transmission code.</returns>
        private string GenerateTransmissionCode(DataRow pCedenteData)
        {
            // Each token ending in '-' is replaced by a piece of the payee row, mostly with
            // hyphens removed, yielding the code BoletoNet receives as CodigoTransmissao.
            string strReturn = this.GetLocalResourceObject("TransmissionCode_Pattern_" + pCedenteData["CED_ID"].ToString()).ToString();

            int myInt = 0;

            // BK_ID and CED_ID lose their hyphens but are otherwise copied as text.
            strReturn = strReturn.Replace("BKID-", pCedenteData["BK_ID"].ToString().Replace("-", string.Empty));
            strReturn = strReturn.Replace("CEDID-", pCedenteData["CED_ID"].ToString().Replace("-",string.Empty));

            // Integer forms drop hyphens and leading zeros. Example: CED_AGENCY "0123-4" gives
            // AGENCY- as 1234 and AGENCYNODV- as 123, while the text forms further down give
            // AGENCYSTR- as 01234 and AGENCYSTRNODV- as 0123. A value int.TryParse rejects, one
            // with letters or too many digits for an int, empties the token.
            if (int.TryParse(pCedenteData["CED_AGENCY"].ToString().Replace("-", string.Empty), out myInt))
            {
                strReturn = strReturn.Replace("AGENCY-", myInt.ToString());
            } else
            {
                strReturn = strReturn.Replace("AGENCY-", string.Empty);
            }

            if (int.TryParse(pCedenteData["CED_AGENCY"].ToString().Split('-').FirstOrDefault(), out myInt))
            {
                strReturn = strReturn.Replace("AGENCYNODV-", myInt.ToString());
            } else
            {
                strReturn = strReturn.Replace("AGENCYNODV-", string.Empty);
            }

            // The account follows the agency's rules: CED_CC "0045678-9" gives CED_CC- as 456789
            // and CEDCCNODV- as 45678.
            if (int.TryParse(pCedenteData["CED_CC"].ToString().Replace("-", string.Empty), out myInt))
            {
                strReturn = strReturn.Replace("CED_CC-", myInt.ToString());
            } else
            {
                strReturn = strReturn.Replace("CED_CC-", string.Empty);
            }
            if (int.TryParse(pCedenteData["CED_CC"].ToString().Split('-').FirstOrDefault(), out myInt))
            {
                strReturn = strReturn.Replace("CEDCCNODV-", myInt.ToString());
            }
            else
            {
                strReturn = strReturn.Replace("CEDCCNODV-", string.Empty);
            }

            // Drops the last digit of the integer account without its check digit: "0045678-9"
            // gives 45678 and then 4567. A one-digit account yields an empty string.
            if (int.TryParse(pCedenteData["CED_CC"].ToString().Split('-').FirstOrDefault(), out myInt))
            {
                strReturn = strReturn.Replace("CEDCCNOLASTDIGIT-", myInt.ToString().Substring(0,myInt.ToString().Length-1));
            }
            else
            {
                strReturn = strReturn.Replace("CEDCCNOLASTDIGIT-", string.Empty);
            }

            // Payee code and carteira are copied as text with hyphens removed, leading zeros kept.
            strReturn = strReturn.Replace("CODCEDENTE-", pCedenteData["CED_CODCEDENTE"].ToString().Replace("-", string.Empty));
            strReturn = strReturn.Replace("CEDCARTEIRA-", pCedenteData["CED_CARTEIRA"].ToString().Replace("-", string.Empty));

            // The STR variants keep the text form with leading zeros, instead of passing through
            // int.TryParse as the tokens above do.
            strReturn = strReturn.Replace("AGENCYSTR-", pCedenteData["CED_AGENCY"].ToString().Replace("-", string.Empty));
            strReturn = strReturn.Replace("AGENCYSTRNODV-", pCedenteData["CED_AGENCY"].ToString().Split('-').FirstOrDefault());

            strReturn = strReturn.Replace("CEDCCSTR-", pCedenteData["CED_CC"].ToString().Replace("-", string.Empty));
            strReturn = strReturn.Replace("CEDCCSTRNODV-", pCedenteData["CED_CC"].ToString().Split('-').FirstOrDefault());
            // Takes the text before the first hyphen and drops its last character, so "0045678-9"
            // gives "004567". This runs whether or not the pattern uses the token, and an empty
            // CED_CC makes the length -1, so Substring throws.
            strReturn = strReturn.Replace("CEDCCSTRNOLASTDIGIT-", pCedenteData["CED_CC"].ToString().Split('-').FirstOrDefault().Substring(0, pCedenteData["CED_CC"].ToString().Split('-').FirstOrDefault().Length - 1));

            return strReturn;
        }

        /// <summary>
        /// Generates a CNAB file from given information.
        /// </summary>
        /// <param name="pPendencies">List of pendencies to be processed.</param>
        /// <param name="pPayeeData">Payee data.</param>
        private bool GenerateFileV2(DataRowCollection pPendencies, DataRow pPayeeData, bool pMultiple, Transaction pTransaction, string pBK_ID)
        {
            // Builds one BoletoNet remittance file for the given rows, saves a master record plus
            // one detail record per row through pTransaction, and returns false after an alert on
            // any handled failure. pBK_ID chooses the BoletoNet bank, and pMultiple suppresses the
            // download and success alert so the caller can report once for both files.
            var scheduledPaymentsFileMt = new DataFieldCollection();
            List<DataFieldCollection> scheduledPaymentsFileDtCollection = new List<DataFieldCollection>();

            string strExportFilePath = this.GetLocalResourceObject("OutputFilePath").ToString();
            var defaultExtra = this.GetLocalResourceObject("DefaultExtraValue").ToString();
            // VALUETOOTHEREXTRAS, when readable, overrides the DefaultExtraValue resource further
            // down; a value of "1" means a billet carries SP_VALUE alone.
            OperationResult ORValue = Select.SystemParameter("VTWEB", "VALUETOOTHEREXTRAS", LocalInstance.ConnectionInfo);
            OperationResult ordrHistory = new OperationResult();

            // Number of processed pendencies
            var totalPendencies = 0;

            // dateCreation and idControl carry state across the batch saves in the loop: idControl
            // stays 0 until the first Save returns the master id.
            DateTime dateCreation = DateTime.Now;
            int idControl = 0;
            // Running sum of billet values, written to SPFM_TOTALAMOUNT at every save.
            decimal decimalCNAB = new decimal(0);

            // Output File Generation
            var strFullPath = this.Server.MapPath(strExportFilePath + pPayeeData["CED_ID"].ToString() + "/");
            // Files go to a per-payee folder under OutputFilePath, mapped to a physical path and
            // created on first use.
            if (!System.IO.Directory.Exists(strFullPath)) { System.IO.Directory.CreateDirectory(strFullPath); }

            // Generate Filename
            string strArquivoRemessa = this.GenerateBankStatementFilename(pPayeeData, pTransaction);
            // FileMode.Create truncates any existing file of the same name, so two runs that
            // generate the same name overwrite each other. The stream is filled only at the end by
            // GerarArquivoRemessa.
            System.IO.FileStream remessaStream = new System.IO.FileStream(strFullPath + strArquivoRemessa, System.IO.FileMode.Create, System.IO.FileAccess.Write);

            string outputFormat = this.GetLocalResourceObject("OutputFormat").ToString();
            OperationResult ORFormat = Select.SystemParameter("VTWEB", "BILLORDERFILEFORMAT", LocalInstance.ConnectionInfo);
            var instructionBase = pPayeeData["CED_INSTRUCT2"].ToString();

            // The BILLORDERFILEFORMAT system parameter wins over the OutputFormat resource.
            // Generation stops only when the parameter cannot be read and the resource is empty;
            // by then the empty remittance file already exists on disk.
            if (ORFormat.IsValid)
            {
                outputFormat = ORFormat.ReturnObject.ToString();
            }
            else if (string.IsNullOrEmpty(outputFormat))
            {
                var layoutMessage = string.Format(this.GetLocalResourceObject("FileLayoutNotSet").ToString());
                ((CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster)this.MasterPage)
                    .JavaScriptAlert(layoutMessage, Enums.JavaScriptMessageIcon.Error);

                return false;
            }

            if (ORValue.IsValid)
            {
                defaultExtra = ORValue.ReturnObject.ToString();
            }

            // Filter for the next file sequence of this bank and payee; the query goes through its
            // own database object, not pTransaction.
            var seqWhere = new DataFieldCollection();
            seqWhere.Add(TableDefinitions.ScheduledPaymentsFileMtTd._BK_ID, pPayeeData["BK_ID"]);
            seqWhere.Add(TableDefinitions.ScheduledPaymentsFileMtTd._CED_ID, pPayeeData["CED_ID"]);
            DataBase seqDataBase = Instance.CreateDatabase(LocalInstance.ConnectionInfo);

            // Account and agency are split on '-' into number and check digit; a value without a
            // hyphen yields one part and no digit is set below.
            string[] convenioSrc = pPayeeData["CED_CC"].ToString().Split('-');
            string[] agenciaSrc = pPayeeData["CED_AGENCY"].ToString().Split('-');
            // Hyphens and dots are stripped and the result must be numeric, because long.Parse
            // below throws otherwise: "12.345-6" becomes "123456".
            string codCedente = pPayeeData["CED_CODCEDENTE"].ToString().Replace("-", string.Empty).Replace(".", string.Empty);

            ////// New Data of boleto
            var cedenteBoleto = new BoletoNet.Cedente();
            cedenteBoleto.CPFCNPJ = (pPayeeData["CED_DOCNUMBER"].ToString());
            cedenteBoleto.Nome = pPayeeData["CED_DESC"].ToString();
            cedenteBoleto.Codigo = codCedente;
            // Convenio is the numeric form of the cleaned code, so leading zeros survive in Codigo
            // but not in Convenio.
            cedenteBoleto.Convenio = long.Parse(codCedente);

            cedenteBoleto.CodigoTransmissao = this.GenerateTransmissionCode(pPayeeData);

            // setup Conta Bancaria
            cedenteBoleto.ContaBancaria = new BoletoNet.ContaBancaria();
            // int.Parse drops leading zeros from agency and digit: "0123-4" sets Agencia "123" and
            // DigitoAgencia "4". The account keeps its text, so "0045678-9" sets Conta "0045678"
            // and DigitoConta "9". A non-numeric agency or digit throws.
            cedenteBoleto.ContaBancaria.Agencia = int.Parse(agenciaSrc[0]).ToString();
            if (agenciaSrc.Length > 1)
            {
                cedenteBoleto.ContaBancaria.DigitoAgencia = int.Parse(agenciaSrc[1]).ToString();
            }
            cedenteBoleto.ContaBancaria.Conta = convenioSrc[0].ToString();
            if (convenioSrc.Length > 1)
            {
                cedenteBoleto.ContaBancaria.DigitoConta = int.Parse(convenioSrc[1]).ToString();
            }

            // The layout name chosen above tells BoletoNet which remittance format to write.
            var arcRemessa = new BoletoNet.ArquivoRemessa(outputFormat);

            // Any non-empty CODPART column marks the file as shared; each billet in the loop then
            // also receives the four partner codes and their values.
            if (!string.IsNullOrEmpty(pPayeeData["CED_CODPART1"].ToString())
                || !string.IsNullOrEmpty(pPayeeData["CED_CODPART2"].ToString())
                || !string.IsNullOrEmpty(pPayeeData["CED_CODPART3"].ToString())
                || !string.IsNullOrEmpty(pPayeeData["CED_CODPART4"].ToString()))
            {
                arcRemessa.Partilhado = "1";
            }

            // The next sequence number is fetched before any save; it goes into the master record
            // and, through GerarArquivoRemessa, into the file.
            var sequencei = Convert.ToInt32(CYREVIA.Mercury.DataObjects
                .WebAdminExternalInterfaces.ScheduledPaymentsFileMt.GetNextSeqSPFM(seqDataBase, seqWhere));

            // Generates the record
            scheduledPaymentsFileMt.Add(TableDefinitions.ScheduledPaymentsFileMtTd._BK_ID, pPayeeData["BK_ID"]);
            scheduledPaymentsFileMt.Add(TableDefinitions.ScheduledPaymentsFileMtTd._CED_ID, pPayeeData["CED_ID"]);
            scheduledPaymentsFileMt.Add(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_FILENAME, strArquivoRemessa);
            scheduledPaymentsFileMt.Add(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_FILELAYOUT, outputFormat);
            scheduledPaymentsFileMt.Add(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_FOLDERNAME, strFullPath);
            // SPFM_RECORDQTY is the full row count from the start, while SPFM_TOTALAMOUNT is added
            // only at save time with the running sum.
            scheduledPaymentsFileMt.Add(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_RECORDQTY, pPendencies.Count);
            // New files start with status "P"; the grid's confirmtransmission command later sets
            // "S" on the master record by its id.
            scheduledPaymentsFileMt.Add(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_STATUS, "P");
            scheduledPaymentsFileMt.Add(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_REGUSER, this.SessionUser.TruncName);
            scheduledPaymentsFileMt.Add(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_SEQ, sequencei);

            BoletoNet.Boletos boletoCol = new BoletoNet.Boletos();
            // Generate Arq REmessa Datafile
            foreach (DataRow row in pPendencies)
            {
                BoletoNet.Boleto boleto = new BoletoNet.Boleto();

                // The document species uses the payee's own BK_ID, while the bank instance uses
                // pBK_ID from MANUALPROCESSFILE; both must parse as integers.
                boleto.EspecieDocumento = new BoletoNet.EspecieDocumento(this.GetInt(pPayeeData, "BK_ID"), "1");
                boleto.Banco = BoletoNet.BancoFactory.InstanciaBanco(int.Parse(pBK_ID));
                boleto.DataVencimento = Convert.ToDateTime(row["SP_DTVCTO"]);

                var valor = new decimal(0);
                // Example with SP_VALUE 100, SP_VALORBOLETO 2.50 and SP_DELIVERYTAX 10: the billet
                // is worth 100 when the setting is "1" and 112.50 otherwise. Empty cells count as
                // 0 through GetDecimal.
                if (defaultExtra.Equals("1"))
                {
                    valor = GetDecimal(row, "SP_VALUE");
                }
                else
                {
                    valor = GetDecimal(row, "SP_VALUE") + GetDecimal(row, "SP_VALORBOLETO")
                        + GetDecimal(row, "SP_DELIVERYTAX");
                }
                decimalCNAB += valor;
                boleto.ValorBoleto = valor;
                boleto.Carteira = pPayeeData["CED_CARTEIRA"].ToString();
                boleto.NossoNumero = row["SP_NN"].ToString();
                boleto.Cedente = cedenteBoleto;
                boleto.Aceite = pPayeeData["CED_ACEITE"].ToString();
                boleto.NumeroDocumento = row["ROM_RECEIPTNBR"].ToString();
                // SP_DTPROCESS goes through its string form and DateTime.Parse in the current
                // culture, whereas the due date above goes through Convert.ToDateTime directly.
                boleto.DataDocumento = DateTime.Parse(row["SP_DTPROCESS"].ToString());
                // The payer is built from the provider's document and short name, then given the
                // address columns below.
                boleto.Sacado = new BoletoNet.Sacado(row["PRV_DOCUMENT"].ToString(), row["PRV_SHORTDESC"].ToString());
                boleto.Sacado.Endereco.End = row["PRVADD_ADDRESS_ADDNBR_ADDCOMP"].ToString();
                boleto.Sacado.Endereco.Bairro = row["PRVADD_DISTRICT"].ToString();
                boleto.Sacado.Endereco.Cidade = row["PRVADD_CITY"].ToString();
                boleto.Sacado.Endereco.CEP = row["PRVADD_ZIP"].ToString();
                boleto.Sacado.Endereco.UF = row["ST_CODE"].ToString();

                BoletoNet.Remessa remessa = new BoletoNet.Remessa();

                // Shared billing among partners
                if (!string.IsNullOrEmpty(pPayeeData["CED_CODPART1"].ToString())
                    || !string.IsNullOrEmpty(pPayeeData["CED_CODPART2"].ToString())
                    || !string.IsNullOrEmpty(pPayeeData["CED_CODPART3"].ToString())
                    || !string.IsNullOrEmpty(pPayeeData["CED_CODPART4"].ToString()))
                {
                    boleto.CedId1 = pPayeeData["CED_CODPART1"].ToString();
                    boleto.ValorCedId1 = this.GetDecimal(row, "SP_PART1VALUE");
                    boleto.CedId2 = pPayeeData["CED_CODPART2"].ToString();
                    boleto.ValorCedId2 = this.GetDecimal(row, "SP_PART2VALUE");
                    boleto.CedId3 = pPayeeData["CED_CODPART3"].ToString();
                    boleto.ValorCedId3 = this.GetDecimal(row, "SP_PART3VALUE");
                    boleto.CedId4 = pPayeeData["CED_CODPART4"].ToString();
                    boleto.ValorCedId4 = this.GetDecimal(row, "SP_PART4VALUE");
                }

                // Penalty and interest when the payee has no particular contract
                if (pPayeeData["CED_HASPARTICULARCONTRACT"] == DBNull.Value
                    || CYREVIA.Mercury.DataObjects.Extensions.DBToDecimal(pPayeeData["CED_HASPARTICULARCONTRACT"]) == new decimal(0))
                {
                    // Penalty and interest are set only when CED_HASPARTICULARCONTRACT is null or
                    // 0. Type "0" means a fixed amount; any other type, empty included, means a
                    // percentage.
                    if (row["SP_PENALTYTYPE"].ToString().Equals("0"))
                    {
                        boleto.ValorMulta = this.GetDecimal(row, "SP_PENALTYAMNT");
                    }
                    else
                    {
                        boleto.PercMulta = this.GetDecimal(row, "SP_PENALTYAMNT");
                    }

                    if (row["SP_INTERESTTYPE"].ToString().Equals("0"))
                    {
                        // The interest figure is divided by 30 under either type, so 4.50 becomes
                        // 0.15.
                        boleto.JurosMora = this.GetDecimal(row, "SP_INTERESTAMNT") / new decimal(30);
                    }
                    else
                    {
                        boleto.PercJurosMora = this.GetDecimal(row, "SP_INTERESTAMNT") / new decimal(30);
                    }
                }
                
                // Generates the boleto instructions
                string Instrucoes;

                // With USEATTDESCONBILLET "1", a pendency linked to an attendance uses the
                // attendance template; without a linked row, or with the setting off, the ordinary
                // template is used. Both start from the payee's CED_INSTRUCT2 text.
                if (SystemParameters.USEATTDESCONBILLET == "1")
                {
                    DataRow billetAttendance = this.GetBilletAttendance(row);

                    if (billetAttendance != null)
                    {
                        Instrucoes = this.GenerateInstructionAttendance(row, billetAttendance, instructionBase);
                    }
                    else
                    {
                        Instrucoes = this.GenerateInstruction(row, instructionBase);
                    }
                }
                else
                {
                    Instrucoes = this.GenerateInstruction(row, instructionBase);
                }

                int instructionMaxLenght;
                // MaxInstructionNumber caps the number of instruction lines, 3 when the resource
                // is missing; a present but non-numeric value throws in int.Parse.
                instructionMaxLenght = this.GetLocalResourceObject("MaxInstructionNumber") != null ? int.Parse(this.GetLocalResourceObject("MaxInstructionNumber").ToString()) : 3;

                // Splits the instruction lines
                string[] instructionArray = Instrucoes.Split(new string[] { "<br>", "<br/>", "<br />" }, instructionMaxLenght, StringSplitOptions.None);

                // adding Instruction lines
                for (int i = 0; i < instructionArray.Length; i++)
                {
                    // Split with a count keeps the rest of the text, tags included, in the last
                    // element: "A<br>B<br>C<br>D" with a cap of 3 gives "A", "B" and "C<br>D".
                    // Each piece becomes one instruction created with the bank's code.
                    string instructionLine = instructionArray[i];

                    BoletoNet.Instrucao instrucao = new BoletoNet.Instrucao(boleto.Banco.Codigo);
                    instrucao.Descricao = instructionLine;

                    boleto.Sacado.Instrucoes.Add(instrucao);
                }

                // setup CNAB command
                int command = 1; // "01";
                // Command 01 is for a new billet, 02 when SP_STATUS is "I" and 06 when the row
                // already appears in an earlier file; status "I" wins and skips the file query.
                // The billet gets the two-digit text, while the detail record stores the integer.
                if (row["SP_STATUS"].ToString().Equals("I"))
                    command = 2;// "02";
                else if (CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.ScheduledPaymentsFileDt.ExistsCreatingFile(LocalInstance.ConnectionInfo, this.GetDouble(row, "SP_ID")))
                    command = 6;// "06";

                remessa.CodigoOcorrencia = command.ToString().PadLeft(2, '0');
                boleto.Remessa = remessa;

                // One detail record per row, status "A", carrying the same command the file line
                // gets.
                var insert = new DataFieldCollection();
                insert.Add(TableDefinitions.ScheduledPaymentsFileDtTd._SP_ID, this.GetDouble(row, "SP_ID"));
                insert.Add(TableDefinitions.ScheduledPaymentsFileDtTd._SPFD_STATUS, "A");
                insert.Add(TableDefinitions.ScheduledPaymentsFileDtTd._SPFD_REGDATE, DateTime.Now);
                insert.Add(TableDefinitions.ScheduledPaymentsFileDtTd._SPFD_REGUSER, this.SessionUser.TruncName);
                insert.Add(TableDefinitions.ScheduledPaymentsFileDtTd._SPFD_COMMAND, command);
                scheduledPaymentsFileDtCollection.Add(insert);

                // Every 150 will be saved
                if (scheduledPaymentsFileDtCollection.Count == 150)
                {
                    // Every 150 rows the batch is saved and cleared. Example with 320 rows: saves
                    // after rows 150 and 300 inside the loop, and one for the last 20 after it.
                    // The first save returns the master id held in idControl; later saves add that
                    // id and FL_UPDONLYSTATUS 0 to the master fields.
                    dateCreation = DateTime.Now;
                    if (idControl > 0 && !scheduledPaymentsFileMt.Keys.Contains(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_ID))
                    {
                        scheduledPaymentsFileMt.Add(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_ID, idControl);
                        scheduledPaymentsFileMt.Add(TableDefinitions.ScheduledPaymentsFileMtTd._FL_UPDONLYSTATUS, 0);
                    }
                    // Each master field is added on the first save and overwritten on later ones;
                    // at row 150, TOTALAMOUNT is the sum of those 150 values, not yet the whole
                    // file.
                    if (!scheduledPaymentsFileMt.Keys.Contains(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_TOTALAMOUNT))
                    {
                        scheduledPaymentsFileMt.Add(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_TOTALAMOUNT, decimalCNAB);
                    }
                    else
                    {
                        scheduledPaymentsFileMt[TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_TOTALAMOUNT] = decimalCNAB;
                    }
                    if (!scheduledPaymentsFileMt.Keys.Contains(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_CREATIONDATE))
                    {
                        scheduledPaymentsFileMt.Add(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_CREATIONDATE, dateCreation);
                    }
                    else
                    {
                        scheduledPaymentsFileMt[TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_CREATIONDATE] = dateCreation;
                    }
                    if (!scheduledPaymentsFileMt.Keys.Contains(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_REGDATE))
                    {
                        scheduledPaymentsFileMt.Add(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_REGDATE, dateCreation);
                    }
                    else
                    {
                        scheduledPaymentsFileMt[TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_REGDATE] = dateCreation;
                    }

                    // The batch save runs inside pTransaction, so nothing is committed until
                    // btnProcess_Click commits; a failure shows a Failure alert and returns false,
                    // which leads to rollback there.
                    ordrHistory = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.ScheduledPaymentsFileMt.Save(
                        scheduledPaymentsFileMt, scheduledPaymentsFileDtCollection, LocalInstance.ConnectionInfo, pTransaction);

                    if (!ordrHistory.IsValid)
                    {
                        var HSQMorMessage = string.Format(this.GetLocalResourceObject("Failure").ToString(), "Erro ao salvar arquivo");
                        ((CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster)this.MasterPage)
                            .JavaScriptAlert(HSQMorMessage, Enums.JavaScriptMessageIcon.Error);

                        return false;
                    }

                    // Every following save reuses the id returned here, and clearing the batch
                    // keeps each detail from being saved twice.
                    idControl = Convert.ToInt32(ordrHistory.ReturnObject);
                    scheduledPaymentsFileDtCollection.Clear();
                }

                // Counts rows for the Success message; it equals pPendencies.Count once the loop
                // ends.
                ++totalPendencies;

                boletoCol.Add(boleto);
            }

            // Final master values after the loop get a fresh timestamp and the complete total.
            dateCreation = DateTime.Now;

            if (idControl > 0 && !scheduledPaymentsFileMt.Keys.Contains(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_ID))
            {
                scheduledPaymentsFileMt.Add(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_ID, idControl);
                scheduledPaymentsFileMt.Add(TableDefinitions.ScheduledPaymentsFileMtTd._FL_UPDONLYSTATUS, 0);
            }
            if (!scheduledPaymentsFileMt.Keys.Contains(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_TOTALAMOUNT))
            {
                scheduledPaymentsFileMt.Add(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_TOTALAMOUNT, decimalCNAB);
            }
            else
            {
                scheduledPaymentsFileMt[TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_TOTALAMOUNT] = decimalCNAB;

            }
            if (!scheduledPaymentsFileMt.Keys.Contains(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_CREATIONDATE))
            {
                scheduledPaymentsFileMt.Add(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_CREATIONDATE, dateCreation);
            }
            else
            {
                scheduledPaymentsFileMt[TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_CREATIONDATE] = dateCreation;
            }
            if (!scheduledPaymentsFileMt.Keys.Contains(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_REGDATE))
            {
                scheduledPaymentsFileMt.Add(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_REGDATE, dateCreation);
            }
            else
            {
                scheduledPaymentsFileMt[TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_REGDATE] = dateCreation;
            }

            // Skipped when the row count is a multiple of 150, exactly 150 for example, because
            // the last in-loop save already stored every detail together with the full total. This
            // save also passes the manual process type.
            if (scheduledPaymentsFileDtCollection.Count > 0)
            {
                ordrHistory = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.ScheduledPaymentsFileMt.Save(
                    scheduledPaymentsFileMt, scheduledPaymentsFileDtCollection, LocalInstance.ConnectionInfo, pTransaction,
                    ScheduledPaymentsFileMtDo.ProcessType.MANUALPROCESS);

                if (!ordrHistory.IsValid)
                {
                    var HSQMorMessage = string.Format(this.GetLocalResourceObject("Failure").ToString(), "Erro ao salvar arquivo");

                    ((CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster)this.MasterPage)
                        .JavaScriptAlert(HSQMorMessage, Enums.JavaScriptMessageIcon.Error);

                    return false;
                }
            }

            // The collection uses the same pBK_ID bank as each billet.
            boletoCol.Banco = BoletoNet.BancoFactory.InstanciaBanco(int.Parse(pBK_ID));

            MemoryStream tmpStream = new MemoryStream();

            // Checks whether the trailer details must be generated for this payee
            bool generateTrailerDetails = false;
            // GERATRAILERDETALHES uses the same '|' separated "BK_ID;CED_ID" list format as
            // CREATEFILEINATIVESP; a match asks BoletoNet for trailer details in this file.
            string trailerDetailsParameter = SystemParameters.GERATRAILERDETALHES;
            if (!string.IsNullOrEmpty(trailerDetailsParameter))
            {
                foreach (var key in trailerDetailsParameter.Split('|'))
                {
                    var keyPayee = key.Split(';');

                    if (keyPayee.Length == 2 && keyPayee[0] == pPayeeData["BK_ID"].ToString() && keyPayee[1] == pPayeeData["CED_ID"].ToString())
                    {
                        generateTrailerDetails = true;
                    }
                }
            }

            tmpStream.WriteTo(remessaStream);

            try
            {
                // BoletoNet writes the whole file into the stream opened at the start, with the
                // sequence fetched before the saves. The database records are already saved inside
                // pTransaction, so returning false here makes the caller roll them back.
                arcRemessa.GerarArquivoRemessa(cedenteBoleto.Convenio.ToString(), boletoCol.Banco, cedenteBoleto, boletoCol,
                    remessaStream, sequencei, generateTrailerDetails);
            }
            catch (Exception error)
            {
                var errorString = error.Message;

                for (var ex = error.InnerException; ex != null; ex = ex.InnerException)
                {
                    errorString = ex.Message;
                }

                var errorMessage = string.Format(this.GetLocalResourceObject("Failure").ToString(), errorString);
                ((CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster)this.MasterPage)
                    .JavaScriptAlert(errorMessage, Enums.JavaScriptMessageIcon.Error);

                return false;
            }

            // Single-file runs with DownloadType "0" send the file to the browser at once. Split
            // runs never download here, and DownloadType "1" only adds a DownloadMessage alert.
            if (!pMultiple && this.GetLocalResourceObject("DownloadType").ToString() == "0")
            {
                this.PushOutputFile(this.GetInt(pPayeeData, "CED_ID"), strFullPath, strArquivoRemessa);
            }

            if (!pMultiple)
            {
                ((CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster)this.MasterPage)
                .JavaScriptAlert(string.Format(this.GetLocalResourceObject("Success").ToString(), totalPendencies), Enums.JavaScriptMessageIcon.Success);

                if (this.GetLocalResourceObject("DownloadType").ToString() == "1")
                {
                    ((CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster)this.MasterPage)
                    .JavaScriptAlert(string.Format(this.GetLocalResourceObject("DownloadMessage").ToString(), totalPendencies), Enums.JavaScriptMessageIcon.Success);
                }
            }

            return true;
        }

        /// <summary>
        /// Returns the Bank Transmission Code for identification.
        /// </summary>
        /// <param name="pPayeeData"></param>
        /// <returns></returns>
        private string GetTransmissionCode(DataRow pPayeeData)
        {
            string transCode = string.Empty;

            // Every BK_ID reaches the same branch, since the "33" case falls into default. The
            // code is the agency as an integer, a literal "0", then the payee code as an integer:
            // agency "0123-4" with code "0056789" gives "1234056789". A non-numeric value throws.
            switch (pPayeeData["BK_ID"].ToString())
            {
                case "33": //Santander
                default:
                    var agencyInteger = int.Parse(pPayeeData["CED_AGENCY"].ToString().Replace("-", ""));
                    transCode = agencyInteger.ToString() +
                        "0" +
                        int.Parse(pPayeeData["CED_CODCEDENTE"].ToString().Replace("-", "")).ToString();
                    break;
            }

            return transCode;
        }

        /// <summary>
        /// Generates a CNAB file from given information.
        /// </summary>
        /// <param name="pPendencies">List of pendencies to be processed.</param>
        /// <param name="pPayeeData">Payee data.</param>
        private bool GenerateFile(DataRowCollection pPendencies, DataRow pPayeeData)
        {
            //Total de registros gerados.
            int totalRegister = 0;
            //Lista de registros a serem atualizados.
            List<DetailP> detailList = new List<DetailP>();
            //Nosso numero para ser atualizado.
            DetailP detail = null;
            // Builds the file through the CobreBemX component, which writes it only at
            // GravaArquivoRemessa. The text is then patched when custom CNAB fields or a bank code
            // change are configured, and the records are saved with no transaction. controle
            // indexes detailList during that patch pass.
            int controle = 0;
            OperationResult opSPF = new OperationResult();

            DateTime dateCreation = DateTime.Now;
            int idControl = 0;

            string strCobreBemXPath = this.GetLocalResourceObject("CobreBemXConfigPath").ToString();
            string strExportFilePath = this.GetLocalResourceObject("OutputFilePath").ToString();

            var defaultExtra = this.GetLocalResourceObject("DefaultExtraValue").ToString();
            var instructionBase = pPayeeData["CED_INSTRUCT2"].ToString();

            // Scheduled Payments File master record
            DataFieldCollection scheduledPaymentsFileMt = new DataFieldCollection();

            // Collection of Payments FIle Details
            List<DataFieldCollection> scheduledPaymentsFileDtCollection = new List<DataFieldCollection>();

            // Unlike GenerateFileV2, an unreadable BILLORDERFILEFORMAT parameter together with an
            // empty OutputFormat resource does not stop generation here; the empty layout goes to
            // the component.
            string outputFormat = this.GetLocalResourceObject("OutputFormat").ToString();
            OperationResult ORFormat = Select.SystemParameter("VTWEB", "BILLORDERFILEFORMAT", LocalInstance.ConnectionInfo);
            if (ORFormat.IsValid)
            {
                outputFormat = ORFormat.ReturnObject.ToString();
            }

            OperationResult ORValue = Select.SystemParameter("VTWEB", "VALUETOOTHEREXTRAS", LocalInstance.ConnectionInfo);
            if (ORValue.IsValid)
            {
                defaultExtra = ORValue.ReturnObject.ToString();
            }

            // Output File Generation
            var strFullPath = this.Server.MapPath(strExportFilePath + pPayeeData["CED_ID"].ToString() + "/");
            if (!System.IO.Directory.Exists(strFullPath)) { System.IO.Directory.CreateDirectory(strFullPath); }

            // Generate Filename
            string strArquivoRemessa = this.GenerateBankStatementFilename(pPayeeData);

            // Running total kept as a double and written to SPFM_TOTALAMOUNT at each save, where
            // GenerateFileV2 keeps a decimal.
            double decimalValue = 0;

            // The component's account object carries the payee setup, the remittance file settings
            // and the billet collection, so all three are configured through cedenteConta.
            CobreBemX.IContaCorrente cedenteConta = (CobreBemX.IContaCorrente)new CobreBemX.ContaCorrenteClass();

            // get the corresponding license file
            var licenseFileName = pPayeeData["CED_ARQUIVOLICENCA"].ToString();

            // Change Archive Configuration
            cedenteConta.ArquivoLicenca = this.Server.MapPath(strCobreBemXPath + licenseFileName);

            // The license path comes from CED_ARQUIVOLICENCA under CobreBemXConfigPath; a null
            // read-back stops generation and the alert shows the mapped path.
            if (cedenteConta.ArquivoLicenca == null)
            {
                var license = string.Format(this.GetLocalResourceObject("LicenseFileNotFound").ToString(), this.Server.MapPath(strCobreBemXPath + licenseFileName));
                ((CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster)this.MasterPage)
                .JavaScriptAlert(license, Enums.JavaScriptMessageIcon.Error);

                return false;
            }

            var seqWhere = new DataFieldCollection();
            seqWhere.Add(TableDefinitions.ScheduledPaymentsFileMtTd._BK_ID, pPayeeData["BK_ID"]);
            seqWhere.Add(TableDefinitions.ScheduledPaymentsFileMtTd._CED_ID, pPayeeData["CED_ID"]);
            DataBase seqDataBase = Instance.CreateDatabase(LocalInstance.ConnectionInfo);

            #region Config Account

            // Start Config Account
            cedenteConta.CodigoAgencia = pPayeeData["CED_AGENCY"].ToString();
            cedenteConta.NumeroContaCorrente = pPayeeData["CED_CC"].ToString();
            cedenteConta.CodigoCedente = pPayeeData["CED_CODCEDENTE"].ToString();

            // A CED_FATORVCTO above 0 sets NaoUsarFatorVencimento; an empty cell throws in GetInt.
            cedenteConta.NaoUsarFatorVencimento = this.GetInt(pPayeeData, "CED_FATORVCTO") > 0;

            // Other configuration data
            cedenteConta.OutroDadoConfiguracao1 = pPayeeData["CED_OBS01"].ToString();
            cedenteConta.OutroDadoConfiguracao2 = pPayeeData["CED_OBS02"].ToString();

            // The our-number range starts at all zeros with the width of the end value, so
            // "9999999" gives "0000000". An empty end gives "0", because PadLeft never shortens
            // its input.
            cedenteConta.InicioNossoNumero = this.GetZeros(pPayeeData["CED_FIMNOSSONUMERO"].ToString().Length);
            cedenteConta.FimNossoNumero = pPayeeData["CED_FIMNOSSONUMERO"].ToString();

            // Setup Archive
            CobreBemX.IArquivoRemessa fileRemessa = cedenteConta.ArquivoRemessa;
            // Directory, layout, name and sequence are set before any billet is added; the
            // sequence comes from the same next-sequence lookup GenerateFileV2 uses.
            fileRemessa.Diretorio = strFullPath;
            fileRemessa.Layout = outputFormat;

            fileRemessa.Arquivo = strArquivoRemessa;
            fileRemessa.Sequencia = Convert.ToInt32(CYREVIA.Mercury.DataObjects
                .WebAdminExternalInterfaces.ScheduledPaymentsFileMt.GetNextSeqSPFM(seqDataBase, seqWhere));

            // Generates the record
            scheduledPaymentsFileMt.Add(TableDefinitions.ScheduledPaymentsFileMtTd._BK_ID, pPayeeData["BK_ID"]);
            scheduledPaymentsFileMt.Add(TableDefinitions.ScheduledPaymentsFileMtTd._CED_ID, pPayeeData["CED_ID"]);
            scheduledPaymentsFileMt.Add(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_FILENAME, strArquivoRemessa);
            scheduledPaymentsFileMt.Add(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_FILELAYOUT, outputFormat);
            scheduledPaymentsFileMt.Add(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_FOLDERNAME, strFullPath);
            scheduledPaymentsFileMt.Add(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_RECORDQTY, pPendencies.Count);
            scheduledPaymentsFileMt.Add(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_STATUS, "P");
            scheduledPaymentsFileMt.Add(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_REGUSER, this.SessionUser.TruncName);
            // The master record stores the same sequence number the component writes into the
            // file.
            scheduledPaymentsFileMt.Add(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_SEQ, fileRemessa.Sequencia);
            #endregion

            CobreBemX.IDocumentosCobranca cedenteAccountBoleto = cedenteConta.DocumentosCobranca;

            // Implementation for Boleto Generation.
            foreach (DataRow row in pPendencies)
            {
                // Add yields the billet object for this row, which is then filled from the
                // pendency columns.
                var boleto = cedenteAccountBoleto.Add;

                boleto.NomeSacado = row["PRV_SHORTDESC"].ToString();
                boleto.CPFSacado = row["PRV_DOCUMENT"].ToString();
                boleto.EnderecoSacado = row["PRVADD_ADDRESS_ADDNBR_ADDCOMP"].ToString();
                boleto.BairroSacado = row["PRVADD_DISTRICT"].ToString();
                boleto.CidadeSacado = row["PRVADD_CITY"].ToString();
                boleto.EstadoSacado = row["ST_CODE"].ToString();
                boleto.CepSacado = row["PRVADD_ZIP"].ToString();

                // Dates go to the component as dd/MM/yyyy text rather than DateTime values.
                boleto.DataDocumento = Convert.ToDateTime(row["SP_DTPROCESS"]).ToString("dd/MM/yyyy");
                boleto.DataVencimento = Convert.ToDateTime(row["SP_DTVCTO"]).ToString("dd/MM/yyyy");

                boleto.NumeroDocumento = row["ROM_RECEIPTNBR"].ToString();

                double documentValue = 0;
                // Same value rule as GenerateFileV2, in doubles: 100, 2.5 and 10 give 100 with
                // setting "1" and 112.5 otherwise. Here an empty cell throws in GetDouble instead
                // of counting as 0.
                if (defaultExtra.Equals("1"))
                {
                    documentValue = this.GetDouble(row, "SP_VALUE");
                }
                else
                {
                    documentValue = this.GetDouble(row, "SP_VALUE") + this.GetDouble(row, "SP_VALORBOLETO")
                        + this.GetDouble(row, "SP_DELIVERYTAX");
                }
                decimalValue += documentValue;
                boleto.ValorDocumento = documentValue;
                boleto.NossoNumero = row["SP_NN"].ToString();

                CobreBemX.IPadroesBoleto padroesBoleto = boleto.PadroesBoleto;

                // The whole instruction text goes into InstrucoesCaixa, with no line cap and no
                // splitting on line-break tags as in GenerateFileV2.
                if (SystemParameters.USEATTDESCONBILLET == "1")
                {
                    DataRow billetAttendance = this.GetBilletAttendance(row);

                    if (billetAttendance != null)
                    {
                        padroesBoleto.InstrucoesCaixa = this.GenerateInstructionAttendance(row, billetAttendance, instructionBase);
                    }
                    else
                    {
                        padroesBoleto.InstrucoesCaixa = this.GenerateInstruction(row, instructionBase);
                    }
                }
                else
                {
                    padroesBoleto.InstrucoesCaixa = this.GenerateInstruction(row, instructionBase);
                }

                // Penalty and interest when the payee has no particular contract
                if (pPayeeData["CED_HASPARTICULARCONTRACT"] == DBNull.Value
                    || CYREVIA.Mercury.DataObjects.Extensions.DBToDecimal(pPayeeData["CED_HASPARTICULARCONTRACT"]) == new decimal(0))
                {
                    if (row["SP_PENALTYTYPE"].ToString().Equals("0"))
                    {
                        boleto.ValorMultaAtraso = this.GetDouble(row, "SP_PENALTYAMNT");
                    }
                    else
                    {
                        boleto.PercentualMultaAtraso = this.GetDouble(row, "SP_PENALTYAMNT");
                    }

                    if (row["SP_INTERESTTYPE"].ToString().Equals("0"))
                    {
                        boleto.ValorJurosDiaAtraso = this.GetDouble(row, "SP_INTERESTAMNT") / 30d;
                    }
                    else
                    {
                        boleto.PercentualJurosDiaAtraso = this.GetDouble(row, "SP_INTERESTAMNT") / 30d;
                    }
                }

                // setup CNAB command
                int command = 1;
                // deliveryAction feeds DetailP.Action, which the custom-field pass writes into
                // codmovimentoremessa positions.
                int deliveryAction = 1;
                string changeDeliveryFields = SystemParameters.CHANGEDELIVERYFIELDS;
                // With CHANGEDELIVERYFIELDS "0" the command follows the 01/02/06 rule and
                // deliveryAction stays 1. With any other value the component always gets 01,
                // status "I" shows only as deliveryAction 2 for the custom-field patch, and the
                // detail record stores command 1 for every row.
                if (changeDeliveryFields == "0")
                {
                    if (row["SP_STATUS"].ToString().Equals("I"))
                        command = 2;
                    else if (CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.ScheduledPaymentsFileDt.ExistsCreatingFile(LocalInstance.ConnectionInfo, this.GetDouble(row, "SP_ID")))
                        command = 6;

                    boleto.AcaoCobrancaRemessa = command.ToString().PadLeft(2, '0');
                }
                else
                {
                    if (row["SP_STATUS"].ToString().Equals("I"))
                    {
                        deliveryAction = 2;
                        command = 1;
                    }

                    boleto.AcaoCobrancaRemessa = command.ToString().PadLeft(2, '0');
                }

                var insert = new DataFieldCollection();
                insert.Add(TableDefinitions.ScheduledPaymentsFileDtTd._SP_ID, this.GetDouble(row, "SP_ID"));
                insert.Add(TableDefinitions.ScheduledPaymentsFileDtTd._SPFD_STATUS, "A");
                insert.Add(TableDefinitions.ScheduledPaymentsFileDtTd._SPFD_REGDATE, DateTime.Now);
                insert.Add(TableDefinitions.ScheduledPaymentsFileDtTd._SPFD_REGUSER, this.SessionUser.TruncName);
                insert.Add(TableDefinitions.ScheduledPaymentsFileDtTd._SPFD_COMMAND, command);
                scheduledPaymentsFileDtCollection.Add(insert);

                // Every 150 will be saved
                if (scheduledPaymentsFileDtCollection.Count == 150)
                {
                    // Same 150-row batching and master-id reuse as GenerateFileV2, but Save gets
                    // no transaction argument here.
                    dateCreation = DateTime.Now;
                    if (idControl > 0 && !scheduledPaymentsFileMt.Keys.Contains(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_ID))
                    {
                        scheduledPaymentsFileMt.Add(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_ID, idControl);
                        scheduledPaymentsFileMt.Add(TableDefinitions.ScheduledPaymentsFileMtTd._FL_UPDONLYSTATUS, 0);
                    }
                    if (!scheduledPaymentsFileMt.Keys.Contains(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_TOTALAMOUNT))
                    {
                        scheduledPaymentsFileMt.Add(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_TOTALAMOUNT, decimalValue);
                    }
                    else
                    {
                        scheduledPaymentsFileMt[TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_TOTALAMOUNT] = decimalValue;
                    }
                    if (!scheduledPaymentsFileMt.Keys.Contains(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_CREATIONDATE))
                    {
                        scheduledPaymentsFileMt.Add(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_CREATIONDATE, dateCreation);
                    }
                    else
                    {
                        scheduledPaymentsFileMt[TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_CREATIONDATE] = dateCreation;
                    }
                    if (!scheduledPaymentsFileMt.Keys.Contains(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_REGDATE))
                    {
                        scheduledPaymentsFileMt.Add(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_REGDATE, dateCreation);
                    }
                    else
                    {
                        scheduledPaymentsFileMt[TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_REGDATE] = dateCreation;
                    }

                    opSPF = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.ScheduledPaymentsFileMt.Save(
                        scheduledPaymentsFileMt, scheduledPaymentsFileDtCollection, LocalInstance.ConnectionInfo);

                    if (!opSPF.IsValid)
                    {
                        var HSQMorMessage = string.Format(this.GetLocalResourceObject("Failure").ToString(), "Erro ao salvar arquivo");
                        ((CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster)this.MasterPage)
                            .JavaScriptAlert(HSQMorMessage, Enums.JavaScriptMessageIcon.Error);

                        return false;
                    }

                    idControl = Convert.ToInt32(opSPF.ReturnObject);
                    scheduledPaymentsFileDtCollection.Clear();
                }

                // One DetailP per row in row order; the custom-field pass hands the entries to
                // matching file lines in that same order.
                detail = new DetailP();
                detail.Action = deliveryAction.ToString();
                detail.NossoNumero = boleto.NossoNumero;
                // Penalty text is the double's current-culture form with commas stripped: 12.5
                // shown as "12,5" becomes "125", and 0 stays "0".
                detail.PenaltyAmnt = boleto.ValorMultaAtraso.ToString().Replace(",", "");
                detailList.Add(detail);

                totalRegister++;

            }// end data foreach fro banks

            // closing the file
            cedenteConta.GravaArquivoRemessa();

            // For BK_ID "237" the file just written loses its final line break through
            // ReleaseLastLine.
            if (pPayeeData["BK_ID"].ToString() == "237")
            {
                this.ReleaseLastLine(strFullPath, strArquivoRemessa);
            }

            #region Custom CNAB fields

            // A CNABCUSTOM_<CED_ID> parameter naming an existing file turns on the custom-field
            // pass; CNABCustom receives the remittance name and that file's name alone. The whole
            // remittance is read into memory, patched field by field and written back once.
            OperationResult orCnabCustom = Select.SystemParameter("VTWEB", "CNABCUSTOM_" + pPayeeData["CED_ID"].ToString(), LocalInstance.ConnectionInfo);

            if (orCnabCustom.IsValid && System.IO.File.Exists(orCnabCustom.ReturnObject.ToString()))
            {
                string customFileName = System.IO.Path.GetFileName(orCnabCustom.ReturnObject.ToString());
                string action = "0";
                string nossoNumero = "0";
                string penaltyAmnt = "0";
                CNABCustom cnabCustom = new CNABCustom(strArquivoRemessa, customFileName);
                string fullFileName = System.IO.Path.Combine(strFullPath, strArquivoRemessa);
                string currentLine = string.Empty;
                List<string> allLines = new List<string>(File.ReadAllLines(fullFileName));

                // controle restarts at 0 for each configured field, so every field walks
                // detailList from its first entry. A patch removes field.Length characters at
                // field.Start and inserts the new text there; text of another length shifts the
                // rest of the line, and PadLeft never truncates a longer value.
                foreach (CNABCustom.DeliveryFields field in cnabCustom.FieldData)
                {
                    controle = 0;

                    // Header groups patch fixed lines: 0 for HeaderArquivo, 1 for HeaderLote, 2
                    // for InicioLote. The generation time and recording date fields get the
                    // current time as HHmmss and today's date as ddMMyyyy instead of field.Value.
                    if (field.Group == "HeaderArquivo")
                    {
                        currentLine = allLines[0].ToString();
                        if (field.Id == "horageracaoarquivo")
                        {
                            allLines[0] = currentLine.Remove(field.Start, field.Length).Insert(field.Start, DateTime.Now.ToString("HHmmss"));
                        }
                        else
                        {
                            allLines[0] = currentLine.Remove(field.Start, field.Length).Insert(field.Start, field.Value);
                        }
                    }
                    else if (field.Group == "HeaderLote")
                    {
                        currentLine = allLines[1].ToString();
                        if (field.Id == "datagravacaoarqremessa")
                        {
                            allLines[1] = currentLine.Remove(field.Start, field.Length).Insert(field.Start, DateTime.Now.ToString("ddMMyyyy"));
                        }
                        else
                        {
                            allLines[1] = currentLine.Remove(field.Start, field.Length).Insert(field.Start, field.Value);
                        }
                    }
                    else if (field.Group == "InicioLote")
                    {
                        currentLine = allLines[2].ToString();
                        allLines[2] = currentLine.Remove(field.Start, field.Length).Insert(field.Start, field.Value);
                    }
                    else if (field.Group == "DetailP")
                    {
                        // For BK_ID "33" a line is patched when its character at index 13 is the
                        // segment letter "P", or when it starts with "1"; each such line takes the
                        // next detailList entry, so the third matching line uses the third entry.
                        if (pPayeeData["BK_ID"].ToString() == "33")
                        {
                            for (int index = 0; index < allLines.Count; index++)
                            {
                                if (allLines[index].Substring(13, 1) == "P")
                                {
                                    if (detailList != null)
                                    {
                                        nossoNumero = detailList[controle].NossoNumero;
                                        action = detailList[controle].Action;
                                        controle++;
                                    }

                                    string newLine;
                                    if (field.Id == "nossonumero")
                                    {
                                        // Our number plus its Module11Base9 digit, zero padded on
                                        // the left: number 12345 with digit d and Length 8 gives
                                        // "0012345d".
                                        int dvNossoNumero = Module11.Module11Base9(nossoNumero);
                                        newLine = allLines[index].Remove(field.Start, field.Length).Insert(field.Start, (nossoNumero + dvNossoNumero.ToString()).PadLeft(field.Length, '0'));
                                    }
                                    else if (field.Id == "numerocontacorrente")
                                    {
                                        // Account without hyphen, zero padded: "45678-9" with
                                        // Length 10 gives "0000456789".
                                        string contaCorrente = cedenteConta.NumeroContaCorrente.Replace("-", "");
                                        newLine = allLines[index].Remove(field.Start, field.Length).Insert(field.Start, contaCorrente.PadLeft(field.Length, '0'));
                                    }
                                    else if (field.Id == "codmovimentoremessa")
                                    {
                                        newLine = allLines[index].Remove(field.Start, field.Length).Insert(field.Start, action.PadLeft(field.Length, '0'));
                                    }
                                    else
                                    {
                                        newLine = allLines[index].Remove(field.Start, field.Length).Insert(field.Start, field.Value);
                                    }
                                    allLines[index] = newLine;
                                }
                                else if (allLines[index].Substring(0, 1) == "1")
                                {
                                    if (detailList != null)
                                    {
                                        nossoNumero = detailList[controle].NossoNumero;
                                        action = detailList[controle].Action;
                                        penaltyAmnt = detailList[controle].PenaltyAmnt;
                                        controle++;
                                    }

                                    string newLine;
                                    if (field.Id == "nossonumero")
                                    {
                                        int dvNossoNumero = Module11.Module11Base9(nossoNumero);
                                        newLine = allLines[index].Remove(field.Start, field.Length).Insert(field.Start, (nossoNumero + dvNossoNumero.ToString()).PadLeft(field.Length, '0'));
                                    }
                                    else if (field.Id == "codmovimentoremessa")
                                    {
                                        newLine = allLines[index].Remove(field.Start, field.Length).Insert(field.Start, action.PadLeft(field.Length, '0'));
                                    }
                                    else if (field.Id == "multa")
                                    {
                                        newLine = allLines[index].Remove(field.Start, field.Length).Insert(field.Start, penaltyAmnt.PadLeft(field.Length, '0'));
                                    }
                                    else
                                    {
                                        newLine = allLines[index].Remove(field.Start, field.Length).Insert(field.Start, field.Value);
                                    }
                                    allLines[index] = newLine;
                                }
                            }
                        }
                        else if (outputFormat == "CNAB400")
                        {
                            // For BK_ID "41" matching lines come in pairs that share one entry:
                            // detailList advances only when detailCount is even, so lines one and
                            // two use entry 0 and lines three and four use entry 1.
                            if (pPayeeData["BK_ID"].ToString() == "41")
                            {
                                int detailCount = 0;
                                for (int index = 0; index < allLines.Count; index++)
                                {
                                    // Detail lines are those starting with "1", unless the field
                                    // sets FirstChar, in which case that character selects the
                                    // lines instead.
                                    if ((string.IsNullOrEmpty(field.FirstChar) && allLines[index].Substring(0, 1) == "1")
                                        || (!string.IsNullOrEmpty(field.FirstChar) && allLines[index].Substring(0, 1) == field.FirstChar))
                                    {
                                        if (detailList != null && detailCount % 2 == 0)
                                        {
                                            nossoNumero = detailList[controle].NossoNumero;
                                            action = detailList[controle].Action;
                                            penaltyAmnt = detailList[controle].PenaltyAmnt;
                                            controle++;
                                        }

                                        string newLine;
                                        if (field.Id == "nossonumero")
                                        {
                                            int dvNossoNumero = Module11.Module11Base9(nossoNumero);
                                            newLine = allLines[index].Remove(field.Start, field.Length).Insert(field.Start, (nossoNumero + dvNossoNumero.ToString()).PadLeft(field.Length, '0'));
                                        }
                                        else if (field.Id == "codmovimentoremessa")
                                        {
                                            newLine = allLines[index].Remove(field.Start, field.Length).Insert(field.Start, action.PadLeft(field.Length, '0'));
                                        }
                                        else if (field.Id == "multa")
                                        {
                                            newLine = allLines[index].Remove(field.Start, field.Length).Insert(field.Start, penaltyAmnt.PadLeft(field.Length, '0'));
                                        }
                                        else
                                        {
                                            newLine = allLines[index].Remove(field.Start, field.Length).Insert(field.Start, field.Value);
                                        }
                                        allLines[index] = newLine;
                                        detailCount++;
                                    }
                                }
                            }
                            else
                            {
                                // In other CNAB400 files each matching line takes the next entry;
                                // once entries run out, hasDetail turns false and the line gets
                                // field.Value instead of row data.
                                for (int index = 0; index < allLines.Count; index++)
                                {
                                    if ((string.IsNullOrEmpty(field.FirstChar) && allLines[index].Substring(0, 1) == "1")
                                        || (!string.IsNullOrEmpty(field.FirstChar) && allLines[index].Substring(0, 1) == field.FirstChar))
                                    {
                                        bool hasDetail = true;
                                        if (detailList != null)
                                        {
                                            if (controle < detailList.Count())
                                            {
                                                nossoNumero = detailList[controle].NossoNumero;
                                                action = detailList[controle].Action;
                                                penaltyAmnt = detailList[controle].PenaltyAmnt;
                                                controle++;
                                            }
                                            else
                                            {
                                                hasDetail = false;
                                            }
                                        }

                                        string newLine;
                                        if (field.Id == "nossonumero" && hasDetail)
                                        {
                                            int dvNossoNumero = Module11.Module11Base9(nossoNumero);
                                            newLine = allLines[index].Remove(field.Start, field.Length).Insert(field.Start, (nossoNumero + dvNossoNumero.ToString()).PadLeft(field.Length, '0'));
                                        }
                                        else if (field.Id == "codmovimentoremessa" && hasDetail)
                                        {
                                            newLine = allLines[index].Remove(field.Start, field.Length).Insert(field.Start, action.PadLeft(field.Length, '0'));
                                        }
                                        else if (field.Id == "multa" && hasDetail)
                                        {
                                            newLine = allLines[index].Remove(field.Start, field.Length).Insert(field.Start, penaltyAmnt.PadLeft(field.Length, '0'));
                                        }
                                        else
                                        {
                                            newLine = allLines[index].Remove(field.Start, field.Length).Insert(field.Start, field.Value);
                                        }
                                        allLines[index] = newLine;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Other layouts patch segment P lines, found by the letter at index
                            // 13, with the next entry per line.
                            for (int index = 0; index < allLines.Count; index++)
                            {
                                if (allLines[index].Substring(13, 1) == "P")
                                {
                                    if (detailList != null)
                                    {
                                        nossoNumero = detailList[controle].NossoNumero;
                                        action = detailList[controle].Action;
                                        controle++;
                                    }

                                    string newLine;
                                    if (field.Id == "nossonumero")
                                    {
                                        int dvNossoNumero = Module11.Module11Base9(nossoNumero);
                                        newLine = allLines[index].Remove(field.Start, field.Length).Insert(field.Start, (nossoNumero + dvNossoNumero.ToString()).PadLeft(field.Length, '0'));
                                    }
                                    else if (field.Id == "numerocontacorrente")
                                    {
                                        string contaCorrente = cedenteConta.NumeroContaCorrente.Replace("-", "");
                                        newLine = allLines[index].Remove(field.Start, field.Length).Insert(field.Start, contaCorrente.PadLeft(field.Length, '0'));
                                    }
                                    else if (field.Id == "codmovimentoremessa")
                                    {
                                        newLine = allLines[index].Remove(field.Start, field.Length).Insert(field.Start, action.PadLeft(field.Length, '0'));
                                    }
                                    else
                                    {
                                        newLine = allLines[index].Remove(field.Start, field.Length).Insert(field.Start, field.Value);
                                    }
                                    allLines[index] = newLine;
                                }
                            }
                        }
                    }
                    else if (field.Group == "DetailQ")
                    {
                        // For BK_ID "33" segment Q lines take the next entry for the movement
                        // code; lines starting with "7" or "2" that are not Q get field.Value at
                        // the same position.
                        if (pPayeeData["BK_ID"].ToString() == "33")
                        {
                            for (int index = 0; index < allLines.Count; index++)
                            {
                                if (allLines[index].Substring(13, 1) == "Q")
                                {
                                    if (detailList != null)
                                    {
                                        nossoNumero = detailList[controle].NossoNumero;
                                        action = detailList[controle].Action;
                                        controle++;
                                    }

                                    string newLine;
                                    if (field.Id == "codmovimentoremessa")
                                    {
                                        newLine = allLines[index].Remove(field.Start, field.Length).Insert(field.Start, action.PadLeft(field.Length, '0'));
                                    }
                                    else
                                    {
                                        newLine = allLines[index].Remove(field.Start, field.Length).Insert(field.Start, field.Value);
                                    }
                                    allLines[index] = newLine;
                                }
                                else
                                {
                                    if (allLines[index].Substring(0, 1) == "7")
                                    {
                                        allLines[index] = allLines[index].Remove(field.Start, field.Length).Insert(field.Start, field.Value);
                                    }
                                    else if (allLines[index].Substring(0, 1) == "2")
                                    {
                                        allLines[index] = allLines[index].Remove(field.Start, field.Length).Insert(field.Start, field.Value);
                                    }
                                }
                            }
                        }
                        else if (outputFormat == "CNAB400")
                        {
                            // CNAB400 Q fields apply to lines starting with "2", or with FirstChar
                            // when set, falling back to field.Value once the entries run out.
                            for (int index = 0; index < allLines.Count; index++)
                            {
                                if ((string.IsNullOrEmpty(field.FirstChar) && allLines[index].Substring(0, 1) == "2")
                                    || (!string.IsNullOrEmpty(field.FirstChar) && allLines[index].Substring(0, 1) == field.FirstChar))
                                {
                                    bool hasDetail = true;
                                    if (detailList != null)
                                    {
                                        if (controle < detailList.Count())
                                        {
                                            nossoNumero = detailList[controle].NossoNumero;
                                            action = detailList[controle].Action;
                                            penaltyAmnt = detailList[controle].PenaltyAmnt;
                                            controle++;
                                        }
                                        else
                                        {
                                            hasDetail = false;
                                        }
                                    }

                                    string newLine;
                                    if (field.Id == "nossonumero" && hasDetail)
                                    {
                                        int dvNossoNumero = Module11.Module11Base9(nossoNumero);
                                        newLine = allLines[index].Remove(field.Start, field.Length).Insert(field.Start, (nossoNumero + dvNossoNumero.ToString()).PadLeft(field.Length, '0'));
                                    }
                                    else if (field.Id == "codmovimentoremessa" && hasDetail)
                                    {
                                        newLine = allLines[index].Remove(field.Start, field.Length).Insert(field.Start, action.PadLeft(field.Length, '0'));
                                    }
                                    else if (field.Id == "multa" && hasDetail)
                                    {
                                        newLine = allLines[index].Remove(field.Start, field.Length).Insert(field.Start, penaltyAmnt.PadLeft(field.Length, '0'));
                                    }
                                    else
                                    {
                                        newLine = allLines[index].Remove(field.Start, field.Length).Insert(field.Start, field.Value);
                                    }
                                    allLines[index] = newLine;
                                }
                            }
                        }
                        else
                        {
                            for (int index = 0; index < allLines.Count; index++)
                            {
                                if (allLines[index].Substring(13, 1) == "Q")
                                {
                                    if (detailList != null)
                                    {
                                        nossoNumero = detailList[controle].NossoNumero;
                                        action = detailList[controle].Action;
                                        controle++;
                                    }

                                    string newLine;
                                    if (field.Id == "codmovimentoremessa")
                                    {
                                        newLine = allLines[index].Remove(field.Start, field.Length).Insert(field.Start, action.PadLeft(field.Length, '0'));
                                    }
                                    else
                                    {
                                        newLine = allLines[index].Remove(field.Start, field.Length).Insert(field.Start, field.Value);
                                    }
                                    allLines[index] = newLine;
                                }
                            }
                        }
                    }
                    else if (field.Group == "DetailR")
                    {
                        // R fields hit CNAB400 lines starting with "3", or FirstChar when set; in
                        // other layouts they hit segment R lines, with the same entry order as
                        // above.
                        if (outputFormat == "CNAB400")
                        {
                            for (int index = 0; index < allLines.Count; index++)
                            {
                                if ((string.IsNullOrEmpty(field.FirstChar) && allLines[index].Substring(0, 1) == "3")
                                    || (!string.IsNullOrEmpty(field.FirstChar) && allLines[index].Substring(0, 1) == field.FirstChar))
                                {
                                    bool hasDetail = true;
                                    if (detailList != null)
                                    {
                                        if (controle < detailList.Count())
                                        {
                                            nossoNumero = detailList[controle].NossoNumero;
                                            action = detailList[controle].Action;
                                            controle++;
                                        }
                                        else
                                        {
                                            hasDetail = false;
                                        }
                                    }

                                    string newLine;
                                    if (field.Id == "codmovimentoremessa" && hasDetail)
                                    {
                                        newLine = allLines[index].Remove(field.Start, field.Length).Insert(field.Start, action.PadLeft(field.Length, '0'));
                                    }
                                    else
                                    {
                                        newLine = allLines[index].Remove(field.Start, field.Length).Insert(field.Start, field.Value);
                                    }
                                    allLines[index] = newLine;
                                }
                            }
                        }
                        else
                        {
                            for (int index = 0; index < allLines.Count; index++)
                            {
                                if (allLines[index].Substring(13, 1) == "R")
                                {
                                    if (detailList != null)
                                    {
                                        nossoNumero = detailList[controle].NossoNumero;
                                        action = detailList[controle].Action;
                                        controle++;
                                    }

                                    string newLine;
                                    if (field.Id == "codmovimentoremessa")
                                    {
                                        newLine = allLines[index].Remove(field.Start, field.Length).Insert(field.Start, action.PadLeft(field.Length, '0'));
                                    }
                                    else
                                    {
                                        newLine = allLines[index].Remove(field.Start, field.Length).Insert(field.Start, field.Value);
                                    }
                                    allLines[index] = newLine;
                                }
                            }
                        }
                    }
                    else if (field.Group == "FinalLote")
                    {
                        // Lines are counted from the end: file trailer last, batch trailer second
                        // to last, so FinalLote is the third line from the end.
                        int lineIndex = allLines.Count - 3;
                        currentLine = allLines[lineIndex].ToString();
                        allLines[lineIndex] = currentLine.Remove(field.Start, field.Length).Insert(field.Start, field.Value);
                    }
                    else if (field.Group == "TrailerLote")
                    {
                        int lineIndex = allLines.Count - 2;
                        currentLine = allLines[lineIndex].ToString();
                        if (field.Id == "qtdtituloscobrancasimples")
                        {
                            // The quantity field always receives six characters: 42 rows give
                            // "000042", whatever field.Length removes.
                            allLines[lineIndex] = currentLine.Remove(field.Start, field.Length).Insert(field.Start, totalRegister.ToString().PadLeft(6, '0'));
                        }
                        else
                        {
                            allLines[lineIndex] = currentLine.Remove(field.Start, field.Length).Insert(field.Start, field.Value);
                        }
                    }
                    else if (field.Group == "TrailerArquivo")
                    {
                        int lineIndex = allLines.Count - 1;
                        currentLine = allLines[lineIndex].ToString();
                        if (field.Id == "qtdtituloscobrancasimples")
                        {
                            allLines[lineIndex] = currentLine.Remove(field.Start, field.Length).Insert(field.Start, totalRegister.ToString().PadLeft(6, '0'));
                        }
                        else
                        {
                            allLines[lineIndex] = currentLine.Remove(field.Start, field.Length).Insert(field.Start, field.Value);
                        }
                    }
                }

                // WriteAllLines ends every line with a line break, the last line included.
                File.WriteAllLines(fullFileName, allLines.ToArray());
            }

            #endregion Custom CNAB fields

            #region Change bank code

            // A bank code change rewrites the header and detail lines of the finished file through
            // ChangeBankCod.
            string changeBankCodParameter = SystemParameters.CHANGEBANKCOD;
            string billOrderFileFormat = SystemParameters.BILLORDERFILEFORMAT;

            // Applies only when CHANGEBANKCOD is set and the BILLORDERFILEFORMAT system parameter
            // is "INTERCHANGE"; that parameter is read here directly, not through outputFormat.
            if (!string.IsNullOrEmpty(changeBankCodParameter) && billOrderFileFormat == "INTERCHANGE")
            {
                string bankCod = string.Empty;
                string bankName = string.Empty;
                string cedCarteira = string.Empty;
                string currency = string.Empty;
                string[] changeBankCodParams = changeBankCodParameter.Split('|');

                try
                {
                    // CHANGEBANKCOD is "code|name|carteira|currency". With fewer parts the read
                    // throws, the alert shows and false is returned; the finally block still runs,
                    // but with currency left empty it skips ChangeBankCod. Extra parts are
                    // ignored.
                    bankCod = changeBankCodParams[0];
                    bankName = changeBankCodParams[1];
                    cedCarteira = changeBankCodParams[2];
                    currency = changeBankCodParams[3];
                }
                catch (IndexOutOfRangeException)
                {
                    var parameterMessage = this.GetLocalResourceObject("ChangeBankCodParameter").ToString();
                    ((CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster)this.MasterPage)
                        .JavaScriptAlert(parameterMessage, Enums.JavaScriptMessageIcon.Error);

                    return false;
                }
                finally
                {
                    if (!string.IsNullOrEmpty(bankCod) && !string.IsNullOrEmpty(bankName) && !string.IsNullOrEmpty(cedCarteira) && !string.IsNullOrEmpty(currency))
                    {
                        this.ChangeBankCod(strFullPath, strArquivoRemessa, bankCod, bankName, cedCarteira, currency, detailList[controle].NossoNumero);
                    }
                }
            }

            #endregion Change bank code

            // The download starts before the final save below, so the file goes out even if that
            // save then fails.
            if (this.GetLocalResourceObject("DownloadType").ToString() == "0")
            {
                this.PushOutputFile(this.GetInt(pPayeeData, "CED_ID"), strFullPath, strArquivoRemessa);
            }

            // Final master values with a fresh timestamp and the full double total, as in
            // GenerateFileV2.
            dateCreation = DateTime.Now;
            if (idControl > 0 && !scheduledPaymentsFileMt.Keys.Contains(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_ID))
            {
                scheduledPaymentsFileMt.Add(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_ID, idControl);
                scheduledPaymentsFileMt.Add(TableDefinitions.ScheduledPaymentsFileMtTd._FL_UPDONLYSTATUS, 0);
            }
            if (!scheduledPaymentsFileMt.Keys.Contains(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_TOTALAMOUNT))
            {
                scheduledPaymentsFileMt.Add(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_TOTALAMOUNT, decimalValue);
            }
            else
            {
                scheduledPaymentsFileMt[TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_TOTALAMOUNT] = decimalValue;
            }
            if (!scheduledPaymentsFileMt.Keys.Contains(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_CREATIONDATE))
            {
                scheduledPaymentsFileMt.Add(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_CREATIONDATE, dateCreation);
            }
            else
            {
                scheduledPaymentsFileMt[TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_CREATIONDATE] = dateCreation;
            }
            if (!scheduledPaymentsFileMt.Keys.Contains(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_REGDATE))
            {
                scheduledPaymentsFileMt.Add(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_REGDATE, dateCreation);
            }
            else
            {
                scheduledPaymentsFileMt[TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_REGDATE] = dateCreation;
            }

            // Skipped when the row count is a multiple of 150, as in GenerateFileV2.
            if (scheduledPaymentsFileDtCollection.Count > 0)
            {
                opSPF = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.ScheduledPaymentsFileMt.Save(
                    scheduledPaymentsFileMt, scheduledPaymentsFileDtCollection, LocalInstance.ConnectionInfo);

                if (!opSPF.IsValid)
                {
                    var HSQMorMessage = string.Format(this.GetLocalResourceObject("Failure").ToString(), "Erro ao salvar arquivo");
                    ((CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster)this.MasterPage)
                        .JavaScriptAlert(HSQMorMessage, Enums.JavaScriptMessageIcon.Error);

                    return false;
                }
            }

            ((CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster)this.MasterPage)
                .JavaScriptAlert(string.Format(this.GetLocalResourceObject("Success").ToString(), totalRegister), Enums.JavaScriptMessageIcon.Success);

            if (this.GetLocalResourceObject("DownloadType").ToString() == "1")
            {
                ((CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster)this.MasterPage)
                    .JavaScriptAlert(string.Format(this.GetLocalResourceObject("DownloadMessage").ToString(), totalRegister), Enums.JavaScriptMessageIcon.Success);
            }

            return true;
        }

        /// <summary>
        /// Releases the last line of the generated file, without the trailing line break.
        /// </summary>
        /// <param name="pFilePath">The file path.</param>
        /// <param name="pFilename">The filename.</param>
        private void ReleaseLastLine(string pFilePath, string pFilename)
        {
            // Rewrites the file so it ends without a line break: all lines but the last are
            // written with WriteAllLines, each followed by a newline, then the last is appended
            // with Write. Example: lines H, D, T end as "H", "D" and a bare "T". A missing file is
            // left alone; an empty file makes the index -1 and RemoveAt throws.
            string Full_PreFile = System.IO.Path.Combine(pFilePath, pFilename);

            System.IO.FileInfo file = new System.IO.FileInfo(Full_PreFile);

            if (file.Exists)
            {
                // Adjust text.
                List<string> allLines = new List<string>(File.ReadAllLines(Full_PreFile));

                // getting the end
                string setting_end = allLines[allLines.Count() - 1].ToString();

                // Remove the end
                allLines.RemoveAt(allLines.Count() - 1);
                File.WriteAllLines(Full_PreFile, allLines.ToArray());

                // The writer opens in append mode so the last line follows the rewritten lines.
                using (StreamWriter w = new StreamWriter(Full_PreFile, true))
                {
                    w.Write(setting_end);
                }
            }
        }

        /// <summary>
        /// Allow file for file download
        /// </summary>
        /// <param name="pFilePath">The file pah.</param>
        /// <param name="pFilename">The filename.</param>
        private void PushOutputFile(int pCedId, string pFilePath, string pFilename)
        {
            string Full_PreFile = System.IO.Path.Combine(pFilePath, pFilename);

            System.IO.FileInfo file = new System.IO.FileInfo(Full_PreFile);

            // A missing file shows StatementFileNotFound and returns before the response is
            // touched.
            if (!file.Exists)
            {
                var noFile = string.Format(this.GetLocalResourceObject("StatementFileNotFound").ToString(),
                    pFilename);

                ((CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster)this.MasterPage)
                    .JavaScriptAlert(noFile, Enums.JavaScriptMessageIcon.Error);

                return;
            }

            // Start download
            this.Response.ClearContent();
            // Content and headers are cleared so the reply holds only the file, sent as a
            // plain-text attachment under its own name; Close ends the client connection after the
            // flush.
            this.Response.ClearHeaders();
            this.Response.ContentType = "text/plain";
            this.Response.AppendHeader("Content-Disposition", "attachment; filename=" + pFilename);
            this.Response.TransmitFile(file.FullName);
            this.Response.Flush();
            this.Response.Close();

        }

        /// <summary>
        /// Generates the instruction for the billet.
        /// </summary>
        /// <param name="lPending">The pending information.</param>
        /// <param name="pInstructionBase">The instructions for the billet.</param>
        /// <returns>An string representing the completed instructions.</returns>
        private string GenerateInstructionAttendance(DataRow lPending, DataRow pAttendance, string pInstructionBase)
        {
            // Fills the attendance template: each %Pn% token gets a value from the pendency or
            // attendance row. The closing percent sign keeps "%P1%" from matching inside "%P10%"
            // or "%P11%".
            var adminTax = this.GetDecimal(lPending, "SP_TAXAADMINISTRATIVA");
            // The original billet adds billet fee, value, admin tax and delivery tax: 2.50 + 100 +
            // 5 + 10 = 117.50.
            var originalBillet = this.GetDecimal(lPending, "SP_VALORBOLETO") + this.GetDecimal(lPending, "SP_VALUE")
                + (this.GetDecimal(lPending, "SP_TAXAADMINISTRATIVA") + this.GetDecimal(lPending, "SP_DELIVERYTAX"));

            var strReturn = pInstructionBase;
            strReturn = strReturn.Replace("%P1%", this.GetFinance(adminTax));
            strReturn = strReturn.Replace("%P2%", this.GetFinance(originalBillet));
            strReturn = strReturn.Replace("%P3%", this.GetFinance(adminTax));
            strReturn = strReturn.Replace("%P3%", this.GetFinance(adminTax));
            // %P4% shows the attendance date as dd/MM/yyyy; an empty ATTENDANCEDATE throws in
            // DateTime.Parse.
            strReturn = strReturn.Replace("%P4%", this.GetStringDate(pAttendance, "ATTENDANCEDATE"));

            // %P5%: with a positive PRL_ID it uses PRL_DESC, wrapped in a fixed prefix and
            // parentheses when CTA_ID is present; otherwise it uses the provider's PRV_DESC.
            if (!string.IsNullOrEmpty(pAttendance["PRL_ID"].ToString()) && this.GetDecimal(pAttendance, "PRL_ID") > new decimal(0))
            {
                if (!string.IsNullOrEmpty(pAttendance["CTA_ID"].ToString()))
                {
                    strReturn = strReturn.Replace("%P5%", "ALBENO (" + pAttendance["PRL_DESC"] + ")");
                }
                else
                {
                    strReturn = strReturn.Replace("%P5%", pAttendance["PRL_DESC"].ToString());
                }
            }
            else
            {
                strReturn = strReturn.Replace("%P5%", pAttendance["PRV_DESC"].ToString());
            }

            //Caso o Dia Util não esteja presente não exibe o dia util
            if (!string.IsNullOrEmpty(pAttendance["DLVP_DAYQTY"].ToString()) && this.GetDecimal(pAttendance, "DLVP_DAYQTY") > new decimal(0))
            {
                decimal deliveryDay = this.GetDecimal(pAttendance, "DLVP_DAYQTY");
                strReturn = strReturn.Replace("%P6%", ((int)deliveryDay).ToString() + " (" + CYREVIA.Mercury.Library.Class.Extensions.NumberInFull((int)deliveryDay).ToLower() + ") " + (deliveryDay < new decimal(2) ? "dia útil" : "dias úteis"));
            }

            if (!string.IsNullOrEmpty(pAttendance["SESSIONID"].ToString()))
            {
                // The attendance and session ids may come from another attendance row when
                // GetBilletAttendance copied them into the returned row.
                strReturn = strReturn.Replace("%P7%", "Protocolo: " + pAttendance["ATTENDANCEID"].ToString() + "-" + pAttendance["SESSIONID"].ToString());
            }
            else
            {
                strReturn = strReturn.Replace("%P7%", "Protocolo: " + pAttendance["ATTENDANCEID"].ToString());
            }

            // %P8% is replaced only when a delivery date exists; otherwise the token stays in the
            // text.
            if (!string.IsNullOrEmpty(pAttendance["PRA_DATEDELIVERY"].ToString()))
            {
                strReturn = strReturn.Replace("%P8%", this.GetStringDate(pAttendance, "PRA_DATEDELIVERY"));
            }

            // %P9% becomes the user type text, or empty when the lookup finds nothing.
            strReturn = strReturn.Replace("%P9%", this.GetUserTypeDescription(this.GetDecimal(pAttendance, "UT_ID")));

            // %P10% uses the NoOcurrenceMsg_<UT_ID> resource only when a delivery date exists and
            // PRA_FLAGOCCURRENCE is 0; otherwise it is cleared.
            if (!string.IsNullOrEmpty(pAttendance["PRA_DATEDELIVERY"].ToString()) && this.GetDecimal(pAttendance, "PRA_FLAGOCCURRENCE") == 0)
            {

                var occurrenceMsg = string.Format("NoOcurrenceMsg_{0}", (int)this.GetDecimal(pAttendance, "UT_ID"));
                strReturn = strReturn.Replace("%P10%", this.GetLocalResourceObject(occurrenceMsg).ToString());
            }
            else
            {
                strReturn = strReturn.Replace("%P10%", string.Empty);
            }

            strReturn = strReturn.Replace("%P11%", pAttendance["SU_LOGINNAME"].ToString());

            return strReturn;
        }

        /// <summary>
        /// Returns the billing attendance associated with the pending. 
        /// </summary>
        /// <param name="lPending">The pending information.</param>
        /// <returns>The billing attendance data as a DataRow.</returns>
        private DataRow GetBilletAttendance(DataRow lPending)
        {
            // No order link, or OD_ID 0, means no attendance, and the callers fall back to the
            // ordinary template.
            if (String.IsNullOrEmpty(lPending["OD_ID"].ToString()) || this.GetDecimal(lPending, "OD_ID") == new decimal(0))
            {
                return null;
            }

            OperationResult orBilleAttendance = ScheduledPayments.GetBilletAttendance(this.GetDecimal(lPending, "OD_ID"), LocalInstance.ConnectionInfo);
            if (!orBilleAttendance.IsValid)
            {
                return null;
            }

            DataTable billetAttendance = (DataTable)orBilleAttendance.ReturnObject;
            if (billetAttendance == null || billetAttendance.Rows == null || billetAttendance.Rows.Count <= 0)
            {
                return null;
            }

            // A single row is used as it is; with several rows the CTA_ID values decide which one
            // wins.
            if (billetAttendance.Rows.Count == 1)
            {
                return billetAttendance.Rows[0];
            }
            else
            {
                //Caso seja um FOCS na OD silenciamos o atendimento sem FOCS caso exista
                //Caso não exista FOCS pegamos o ultimo OCS
                bool existsFocs = false;
                string routeOCS = null;
                decimal attendanceIdOCS = 0;
                DataRow freeOCS = null;

                // GetDecimal reads an empty CTA_ID as 0, so the numeric tests below are safe for
                // every row. freeOCS ends as the last row whose CTA_ID is empty or 28, and
                // routeOCS with attendanceIdOCS come from the last row with CTA_ID 12.
                foreach (DataRow Cr in billetAttendance.Rows)
                {
                    //Verificamos que houve um atendimento sem FOCS e no primeiro momento consideramos ele como atendimento valido
                    if (string.IsNullOrEmpty(Cr["CTA_ID"].ToString()))
                    {
                        freeOCS = Cr;
                    }

                    //Caso exista o atendimento com FOCS consideramos ele como atendimento valido
                    if (this.GetDecimal(Cr, "CTA_ID") == new decimal(28))
                    {
                        existsFocs = true;
                        freeOCS = Cr;
                    }

                    //Caso exista o atendimento de OCS observamos qual o numero do processo e qual o protocolo de atendimento
                    if (this.GetDecimal(Cr, "CTA_ID") == new decimal(12))
                    {
                        routeOCS = Cr["SESSIONID"].ToString();
                        attendanceIdOCS = this.GetDecimal(Cr, "ATTENDANCEID");
                    }
                }

                //Sem atendimento FOCS consideramos o ultimo registro de atendimento
                if (!existsFocs)
                {
                    // Without a CTA_ID 28 row the last row returned by the query wins.
                    return billetAttendance.Rows[billetAttendance.Rows.Count - 1];
                }
                //Caso exista um atendimento FOCS atualizamos o numero e protocolo de processo com os dados do atendimento de OCS
                else
                {
                    // The chosen row is changed in the query's table before it is returned.
                    // Example: rows with CTA_ID empty, 12 (session S, attendance 77) and 28 return
                    // the 28 row carrying session S and attendance 77.
                    freeOCS["SESSIONID"] = routeOCS;
                    freeOCS["ATTENDANCEID"] = attendanceIdOCS;

                    return freeOCS;
                }
            }
        }

        /// <summary>
        /// Returns the description of the user type.
        /// </summary>
        /// <param name="pUtId">The user type id.</param>
        /// <returns>The user type description.</returns>
        private string GetUserTypeDescription(decimal pUtId)
        {
            // Looks up the user type by id and returns "Usuário " plus its UT_DESC, or an empty
            // string when the query fails or returns no rows.
            DataFieldCollection paramSearchUT = new DataFieldCollection();
            paramSearchUT.Add(TableDefinitions.UserTypesTd._UT_ID, pUtId);
            OperationResult OPUT = CYREVIA.Mercury.DataObjects.UserType.List(paramSearchUT, LocalInstance.ConnectionInfo);

            string strReturn = string.Empty;
            if (!OPUT.IsValid)
            {
                return strReturn;
            }

            DataTable userTypes = (DataTable)OPUT.ReturnObject;
            if (userTypes == null || userTypes.Rows == null || userTypes.Rows.Count <= 0)
            {
                return strReturn;
            }

            strReturn = string.Format("Usuário {0}", userTypes.Rows[0]["UT_DESC"]);
            return strReturn;
        }

        /// <summary>
        /// Generates the instruction for the billet.
        /// </summary>
        /// <param name="lPending">The pending information.</param>
        /// <param name="pInstructionBase">The instructions for the billet.</param>
        /// <returns>An string representing the completed instructions.</returns>
        private string GenerateInstruction(DataRow lPending, string pInstructionBase)
        {
            System.Globalization.CultureInfo cult = CultureInfo.CurrentCulture;

            // Both amounts are SP_VALUE minus admin tax and service fee: value 100, tax 5 and fee
            // 3 give 92 for %P3% and %P4%, and with billet fee 2 the original billet for %P8% is
            // 94.
            decimal remainingAmount = this.GetDecimal(lPending, "SP_VALUE") - (this.GetDecimal(lPending, "SP_TAXAADMINISTRATIVA") + this.GetDecimal(lPending, "SP_SERVICEFEE"));
            decimal amountWoFee = this.GetDecimal(lPending, "SP_VALUE") - (this.GetDecimal(lPending, "SP_TAXAADMINISTRATIVA") + this.GetDecimal(lPending, "SP_SERVICEFEE"));
            decimal taxValue = this.GetDecimal(lPending, "SRTX_VALUE");
            decimal originalBillet = this.GetDecimal(lPending, "SP_VALORBOLETO") + this.GetDecimal(lPending, "SP_VALUE") - (this.GetDecimal(lPending, "SP_TAXAADMINISTRATIVA") + this.GetDecimal(lPending, "SP_SERVICEFEE"));
            // The current culture is passed to ResolveGroup and also formats every currency value
            // in this template.
            string providerGroupDesc = this.ResolveGroup(this.GetDecimal(lPending, "PRVGRP_SEQNBR"), this.GetDecimal(lPending, "PRV_ID"), cult);
            string prlID = lPending["PRL_ID"].ToString();
            var strReturn = pInstructionBase;

            strReturn = strReturn.Replace("%P1%", this.GetFinance(lPending, "SP_TAXAADMINISTRATIVA"));
            strReturn = strReturn.Replace("%P2%", this.GetFinance(lPending, "SP_VALORBOLETO"));
            strReturn = strReturn.Replace("%P3%", this.GetFinance(remainingAmount));
            strReturn = strReturn.Replace("%P4%", this.GetFinance(amountWoFee));
            strReturn = strReturn.Replace("%P5%", this.GetFinance(taxValue));
            strReturn = strReturn.Replace("%P6%", providerGroupDesc);
            strReturn = strReturn.Replace("%P7%", this.GetFinance(lPending, "SP_SERVICEFEE"));
            strReturn = strReturn.Replace("%P8%", this.GetFinance(originalBillet));

            // %P10% gets LocalDeliveryOrderBilletDesc when PRL_ID appears in the ';' separated
            // LOCALDELORDERPRLID list. With "4;7" a PRL_ID of "7" matches, while "07" does not,
            // since the comparison is textual.
            var prlIdString = SystemParameters.LOCALDELORDERPRLID;
            if (!string.IsNullOrEmpty(prlID) && !string.IsNullOrEmpty(prlIdString))
            {
                var prlIdArray = prlIdString.Split(new char[] { ';' });

                if (Array.IndexOf(prlIdArray, prlID) > -1)
                {
                    strReturn = strReturn.Replace("%P10%", this.GetLocalResourceObject("LocalDeliveryOrderBilletDesc").ToString());
                }
                else
                {
                    strReturn = strReturn.Replace("%P10%", string.Empty);
                }
            }
            else
            {
                strReturn = strReturn.Replace("%P10%", string.Empty);
            }

            return strReturn;
        }

        /// <summary>
        /// Resolves group.
        /// </summary>
        /// <param name="pGroupSequence">The group sequence.</param>
        /// <param name="pProviderId">The provider id.</param>
        /// <param name="pCult">The cult.</param>
        /// <returns>The group description.</returns>
        private string ResolveGroup(decimal pGroupSequence, decimal pProviderId, System.Globalization.CultureInfo pCult)
        {
            // Positive sequences are looked up in PROVIDERGROUPS; -1 gives NoGroups, other values
            // above -2 such as 0 give AllGroups, and -2 or below gives an empty string.
            if (pGroupSequence > 0)
            {
                // Only groups with no PRVGRPTP_ID qualify, filtered by provider and sequence; when
                // no row matches, the description stays empty.
                SelectCommand scGetProviderBillingGroupDesc = new SelectCommand(
                    @"SELECT PRVGRP_SEQNBR, 
						  PRVGRP_DESC, 
						  PRVGRP_STATUS
                     FROM PROVIDERGROUPS
                    WHERE PRV_ID = >>PRV_ID 
                      AND PRVGRP_SEQNBR =>>PRVGRP_SEQNBR
                      AND PRVGRPTP_ID IS NULL
                    ORDER BY PRVGRP_SEQNBR");
                string strReturn = string.Empty;
                DataRow drGetProviderBillingGroupDesc;

                scGetProviderBillingGroupDesc.Fields.Add("PRV_ID", pProviderId);
                scGetProviderBillingGroupDesc.Fields.Add("PRVGRP_SEQNBR", pGroupSequence);

                DataBase infoDB = Instance.CreateDatabase(LocalInstance.ConnectionInfo);
                drGetProviderBillingGroupDesc = scGetProviderBillingGroupDesc.ReturnDataRow(infoDB);

                if (drGetProviderBillingGroupDesc != null)
                {
                    strReturn = drGetProviderBillingGroupDesc["PRVGRP_DESC"].ToString();
                }

                // The currency format specifier has no effect on a string argument, so the group
                // description comes back unchanged.
                return string.Format(pCult, "{0:c}", strReturn.ToString());
            }
            else if (pGroupSequence > -2)
            {
                if (pGroupSequence == -1)
                {
                    return this.GetLocalResourceObject("NoGroups").ToString();
                }

                return this.GetLocalResourceObject("AllGroups").ToString();
            }

            return string.Empty;
        }

        /// <summary>
        /// Attempt to convert a data row value to a decimal.
        /// </summary>
        /// <param name="pData">The row.</param>
        /// <param name="pProperty">The column name.</param>
        /// <returns>The decimal value from the row.</returns>
        private decimal GetDecimal(DataRow pData, string pProperty)
        {
            // DBNull and empty cells both give an empty string and yield 0; any other text goes
            // through decimal.Parse in the current culture.
            if (!string.IsNullOrEmpty(pData[pProperty].ToString()))
            {
                return decimal.Parse(pData[pProperty].ToString());
            }

            return new decimal(0);
        }

        /// <summary>
        /// Attempt to convert a data row value to a Date.
        /// </summary>
        /// <param name="pData">The row.</param>
        /// <param name="pProperty">The column name.</param>
        /// <returns>The date from the row value.</returns>
        private DateTime GetDate(DataRow pData, string pProperty)
        {
            // Parses the cell's string form in the current culture; an empty cell throws
            // FormatException.
            return DateTime.Parse(pData[pProperty].ToString());
        }

        /// <summary>
        /// Attempt to convert a data row value to a string date.
        /// </summary>
        /// <param name="pData">The row.</param>
        /// <param name="pProperty">The column name.</param>
        /// <returns>The date from the row value.</returns>
        private string GetStringDate(DataRow pData, string pProperty)
        {
            DateTime dateTmp = GetDate(pData, pProperty);

            // Callers receive day/month/year text using the current culture's date separator.
            return string.Format(CultureInfo.CurrentCulture, "{0:dd/MM/yyyy}", dateTmp);

        }

        /// <summary>
        /// Attempt to convert a data row value to a finance value.
        /// </summary>
        /// <param name="pData">The row.</param>
        /// <param name="pProperty">The column name.</param>
        /// <returns>The formatted finance value from the row.</returns>
        private string GetFinance(DataRow pData, string pProperty)
        {
            decimal dtmp = this.GetDecimal(pData, pProperty);
            // Formats with the current culture's currency pattern after FromFinance; an empty cell
            // is formatted as 0.
            return string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0:c}", dtmp.FromFinance());
        }

        /// <summary>
        /// Helper method to return a formated finance string with currency symbol.
        /// </summary>
        /// <param name="pValue">A decimal value.</param>
        /// <returns>A formated string containing the currency.</returns>
        private string GetFinance(decimal pValue)
        {
            return string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0:c}", pValue.FromFinance());
        }

        #endregion Private method

        /// <summary>
        /// Event to handle the Download Click event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="GridViewCommandEventArgs"/> instance containing the event data.</param>
        protected void grdScheduledPaymentsFile_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // Command names are compared in lower case, so "Download" and "download" both match.
            if ((e.CommandName.ToLower()).Equals("download"))
            {
                var strFullPath = this.GetLocalResourceObject("OutputFilePath").ToString();

                // The argument is "CED_ID|fileName". The id must parse as an integer, and
                // Path.GetFileName keeps only the name part of the second piece, so the file is
                // always looked up inside that payee's folder.
                var chunks = e.CommandArgument.ToString().Split('|');

                var cedId = int.Parse(chunks[0]);
                var fileName = System.IO.Path.GetFileName(chunks[1]);

                // Full path to file
                strFullPath = this.Server.MapPath(strFullPath + "/" + chunks[0] + "/");

                this.PushOutputFile(cedId, strFullPath, fileName);
            }
            else if ((e.CommandName.ToLower()).Equals("confirmtransmission"))
            {
                // The argument is the master record id. The save sets status "S" with
                // FL_UPDONLYSTATUS 1 and passes no detail list.
                string spfm_id = e.CommandArgument.ToString();
                int id = int.Parse(spfm_id);

                DataFieldCollection spfm = new DataFieldCollection();
                spfm.Add(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_ID, id);
                spfm.Add(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_STATUS, "S");
                spfm.Add(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_REGDATE, DateTime.Now);
                spfm.Add(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_REGUSER, this.SessionUser.TruncName);
                spfm.Add(TableDefinitions.ScheduledPaymentsFileMtTd._FL_UPDONLYSTATUS, 1);

                OperationResult ORspfm = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.ScheduledPaymentsFileMt.Save(spfm, (List<DataFieldCollection>)null, LocalInstance.ConnectionInfo);
            }
        }

        /// <summary>
        /// Event handler for back button.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        protected void btnBack_Click(object sender, EventArgs e)
        {
            this.GoBackPage();
        }

        #endregion Pages Events

        #region Populate Combo

        /// <summary>
        /// Populates Cedente DropDownList
        /// </summary>
        private void PopulateCedenteCombo()
        {
            // The placeholder item "-1" goes first; AppendDataBoundItems keeps it when the
            // dictionary is bound.
            ddlCED_ID.Items.Clear();
            ddlCED_ID.Items.Add(new ListItem(this.GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));

            OperationResult orCedenteList = Cedente.GetBasicActivePayee(LocalInstance.ConnectionInfo);
            if (orCedenteList.IsValid)
            {
                DataTable cedenteList = (DataTable)orCedenteList.ReturnObject;
                if (cedenteList != null && cedenteList.Rows != null && cedenteList.Rows.Count > 0)
                {
                    Dictionary<string, string> cedenteDict = new Dictionary<string, string>();
                    DataView dv = cedenteList.DefaultView;
                    // Payees are sorted by short description before binding; the dictionary keeps
                    // insertion order for this binding.
                    dv.Sort = TableDefinitions.CedenteTd._CED_DESCSHORT.Name + " asc";
                    DataTable sortedDT = dv.ToTable();

                    foreach (DataRow row in sortedDT.Rows)
                    {
                        // Keys are "BK_ID|CED_ID", the form btnProcess_Click splits. A duplicate
                        // pair makes Dictionary.Add throw ArgumentException.
                        var key = row[TableDefinitions.CedenteTd._BK_ID.Name].ToString() + "|" +
                            row[TableDefinitions.CedenteTd._CED_ID.Name].ToString();
                        var value = row[TableDefinitions.CedenteTd._CED_DESCSHORT.Name].ToString();
                        cedenteDict.Add(key, value);
                    }

                    ddlCED_ID.AppendDataBoundItems = true;
                    ddlCED_ID.DataTextField = "Value";
                    ddlCED_ID.DataValueField = "Key";
                    ddlCED_ID.DataSource = cedenteDict;
                    ddlCED_ID.DataBind();
                }
            }
        }
        #endregion Populate Combo
        #region ChangeBankCod

        private void ChangeBankCod(string pFilePath, string pFilename, string pBankCod, string pBankName, string pCedCarteira, string pCurrency, string pNossoNumero)
        {
            // Rewrites an existing file for another bank: header columns 76 to 78 take the bank
            // code and 79 to 93 the name padded to 15 characters. The code must be three
            // characters, or the rest of the header shifts.
            string Full_PreFile = System.IO.Path.Combine(pFilePath, pFilename);

            System.IO.FileInfo file = new System.IO.FileInfo(Full_PreFile);

            if (file.Exists)
            {
                // Adjust text.
                List<string> allLines = new List<string>(File.ReadAllLines(Full_PreFile));

                // getting the header line
                string strReturn = allLines[0].ToString();

                // Set the new bank code
                string headerString = strReturn.Remove(76, 3).Insert(76, pBankCod);

                // Set the new default bank name
                headerString = headerString.Remove(79, 15).Insert(79, pBankName.PadRight(15, ' '));

                // Replace the current lines
                allLines[0] = headerString;

                string lineString = string.Empty;
                string[] arrayTmp = new string[allLines.Count()];

                string numero = string.Empty;
                int dv = 0;

                string dv1 = string.Empty;

                // Proceed with the bank code conversion
                numero = pCedCarteira + pNossoNumero.PadLeft(11, '0');
                // The check digit is Module11Base7 of carteira followed by our number padded to
                // 11; a result of 10 or more is written as "P".
                dv = Module11.Module11Base7(numero);

                if (dv <= 9)
                {
                    dv1 = dv.ToString();
                }
                else
                {
                    dv1 = "P";
                }

                for (int i = 0; i < allLines.Count(); i++)
                {
                    lineString = allLines[i].ToString();

                    // Detail line of the FILE
                    if (lineString.Substring(0, 1) == "1")
                    {
                        // Detail lines starting with "1" get our number padded to 12 at column 70,
                        // its digit at 82, the carteira at 107 and the currency at 393. Only one
                        // character is removed at 107 and 393, so longer values lengthen the line.
                        lineString = lineString.Remove(70, 12).Insert(70, pNossoNumero.PadLeft(12, '0'));
                        lineString = lineString.Remove(82, 1).Insert(82, dv1);

                        lineString = lineString.Remove(107, 1).Insert(107, pCedCarteira);

                        lineString = lineString.Remove(393, 1).Insert(393, pCurrency);
                    }
                    // Footer
                    else if (lineString.Substring(0, 1) == "9")
                    {
                        string sEspace = " ";
                        // Trailer lines starting with "9" keep their first character and have
                        // columns 1 to 393 replaced with spaces.
                        lineString = lineString.Remove(1, 393).Insert(1, sEspace.PadLeft(393, ' '));
                    }

                    arrayTmp[i] = lineString;
                }

                // WriteAllLines adds a break after every line, so ReleaseLastLine then removes the
                // final one.
                File.WriteAllLines(Full_PreFile, arrayTmp.ToArray());

                this.ReleaseLastLine(pFilePath, pFilename);
            }
        }
        #endregion ChangeBankCod

        /// <summary>
        /// Billet data used to adjust the detail lines of the remittance file.
        /// </summary>
        private class DetailP
        {
            /// <summary>
            /// Movement code as text, "1" or "2" from deliveryAction in GenerateFile, written into
            /// codmovimentoremessa fields.
            /// </summary>
            public string Action { get; set; }

            /// <summary>
            /// Our number without check digit; the custom-field pass appends Module11Base9 before
            /// writing it.
            /// </summary>
            public string NossoNumero { get; set; }

            /// <summary>
            /// Penalty value with commas stripped, such as "125" for 12,5, written into multa
            /// fields.
            /// </summary>
            public string PenaltyAmnt { get; set; }
        }
    }
}
