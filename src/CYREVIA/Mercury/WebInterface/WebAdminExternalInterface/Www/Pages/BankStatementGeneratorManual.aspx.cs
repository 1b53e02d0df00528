/*
 * Generates a bank remittance file for one payee row from the scheduled payments registered
 * between two dates. It records the file, plus one detail entry per payment, through
 * ScheduledPaymentsFileMt.Save, and can send the file to the browser. btnProcess_Click checks the
 * BK_ID|CED_ID dropdown value, the dates and the MANUALPROCESSFILE parameter, loads the payee and
 * its pending rows, then picks a generator by CED_BILLETCOMPONENT. Values 1 and 2 go to
 * GenerateFileV2, which builds BoletoNet boletos inside one database transaction; other values go
 * to GenerateFile, which drives CobreBemX without a transaction and then rewrites fixed-width
 * lines from an optional CNABCUSTOM_ layout and an optional bank swap. Both generators fill
 * instruction text through GenerateInstruction or GenerateInstructionAttendance and save in
 * batches of 150 rows, and the grid command handler downloads a stored file again or sets a file's
 * status to S.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Linq;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.IO;
using System.Text.RegularExpressions;
using System.Globalization;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.Class;
using CobreBemX;
using BoletoNet;
using DataFieldCollection = CYREVIA.Mercury.DataObjects.DataFieldCollection;
using OperationResult = CYREVIA.Mercury.DataObjects.OperationResult;
using ScheduledPayments = CYREVIA.Mercury.DataObjects.ScheduledPayments;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
	public partial class BankStatementGeneratorManual : BaseSeltefenPage
	{
		/// <summary>
		/// Converted when the page object is created, before any event handler runs; if the
		/// PageSize setting holds text that is not an integer, Convert.ToInt32 throws and the page
		/// cannot be constructed.
		/// </summary>
		int gPageSize = Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize);

		/// <summary>
		/// Enable or Disable actions, if the current user does or not have the necessary privileges
		/// </summary>
		private void ApplyPermissions()
		{
			// Processing needs insert rights; without edit rights the page shows an alert and
			// refuses the transmission confirmation.
			btnProcess.Enabled = Permissions.CanInsert(Convert.ToInt32(MenuValue.BankStatementGenerator));

            bool IsEditAllowed = Permissions.CanEdit(Convert.ToInt32(MenuValue.BankStatementGenerator));
            // ApplyPermissions runs from Page_Load on every request, so a user without edit rights
            // gets this alert on each postback as well as on the first load; the alert itself
            // disables no control.
            if (!IsEditAllowed)
                MasterPage.JavaScriptAlert(GetLocalResourceObject("NotAllowed").ToString(), 0);
		}

		/// <summary>
		/// Load events of Page
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected void Page_Load(object sender, EventArgs e)
		{
			HasGrid = true;
			LoadHeader();
			// Permissions are applied before the IsPostBack test, so btnProcess.Enabled is
			// recomputed on every request, not only on the first load.
			ApplyPermissions();

			// Filling the dropdown only on the first request keeps the posted choice; rebuilding
			// its items on a postback would reset ddlCED_ID before btnProcess_Click reads
			// SelectedValue.
			if (!IsPostBack)
			{
                //Populate comobox values
                PopulateCedenteCombo();
			}
		}

        /// <summary>
        /// Btn process click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnProcess_Click(object sender, EventArgs e)
        {
            // PopulateCedenteCombo builds each value as BK_ID|CED_ID, so 33|12 splits into 33 and
            // 12; the placeholder item's value -1 splits into a single element and is caught by
            // the length test below.
            string[] SelectedItem = ddlCED_ID.SelectedValue.Split('|');

            //Check items selected on combobox, if not, return message
            if (SelectedItem == null || SelectedItem.Length != 2)
            {
                // The alert text gets the selected item's display text through string.Format, so
                // the litSelectCED.Text resource can place it with {0}.
                MasterPage.JavaScriptAlert(
                    string.Format(GetLocalResourceObject("litSelectCED.Text").ToString(), ddlCED_ID.SelectedItem.Text), 0);
                return;
            }
            
            // The handler stops here only when both boxes are empty; when just one is empty,
            // ParseExact below throws and the catch shows the same dateNotFound alert.
            if (string.IsNullOrEmpty(txtSTARTDATE.Text) && string.IsNullOrEmpty(txtENDDATE.Text))
            {
                MasterPage.JavaScriptAlert(GetLocalResourceObject("dateNotFound").ToString(), 0);
                return;
            }

            DateTime lSTARTDATE;
            DateTime lENDDATE;
            try
            {
                // Both values must match dd/MM/yyyy HH:mm:ss exactly under the invariant culture:
                // two-digit day and month, a four-digit year, then the full time. A value with
                // only the date part fails and ends the click.
                lSTARTDATE = DateTime.ParseExact(txtSTARTDATE.Text, "dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture);
                lENDDATE = DateTime.ParseExact(txtENDDATE.Text, "dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture);
            }
            catch(Exception err)
            {
                MasterPage.JavaScriptAlert(GetLocalResourceObject("dateNotFound").ToString(), 0);
                return;
            }

            //If items are valid, select items to process
            DataFieldCollection gWhereSelect = new DataFieldCollection();
            // The lookup uses both halves of the selection, SelectedItem[0] as BK_ID and
            // SelectedItem[1] as CED_ID, so a payee is identified by the pair and not by CED_ID
            // alone.
            gWhereSelect.Add(DataObjects.TableDefinitions.CedenteTd._BK_ID, SelectedItem[0]);
            gWhereSelect.Add(DataObjects.TableDefinitions.CedenteTd._CED_ID, SelectedItem[1]);
            
            DataObjects.OperationResult gOpResult =
                DataObjects.Cedente.ReturnCedente(gWhereSelect, LocalInstance.ConnectionInfo);

            // A failed query and an empty result get different alerts, SelectPayeeError here and
            // NoPayee below, both filled with the dropdown text.
            if (!gOpResult.IsValid)
            {
                //If returns is invalid shows message
                MasterPage.JavaScriptAlert(
                    string.Format(GetLocalResourceObject("SelectPayeeError").ToString(), ddlCED_ID.SelectedItem.Text), 0);
                return;
            }

            // The cast expects a DataTable in ReturnObject when IsValid is true; only Rows[0] is
            // used from here on, so every payee field read by both generators comes from that
            // single row.
            DataTable gPayeeInfo = (DataTable)gOpResult.ReturnObject;
            if (gPayeeInfo == null || gPayeeInfo.Rows == null || gPayeeInfo.Rows.Count <= 0)
            {
                //If no payee found, show message
                MasterPage.JavaScriptAlert(
                    string.Format(GetLocalResourceObject("NoPayee").ToString(), ddlCED_ID.SelectedItem.Text), 0);
                return;
            }

            //Gets items saved on SystemParameter table 
            string[] lManualProcessFile = SystemParameters.MANUALPROCESSFILE.Split(';');
            // The parameter is read as two semicolon-separated fields, such as 12;341. A first
            // field of 0 turns manual processing off for all payees, and the second field is read
            // at index 1 below.
            if (lManualProcessFile[0] == "0")
            {
                MasterPage.JavaScriptAlert(GetLocalResourceObject("ManualProcessFile").ToString(), 0);
                return;
            }

            // The first field is compared with SelectedItem[1], the CED_ID half of the dropdown
            // value, so only that payee id may be processed by hand while the parameter is set.
            string gBK_ID = lManualProcessFile[0];
            // This second field is handed to GenerateFileV2 as its pBK_ID argument, where
            // int.Parse turns it into the bank number given to BancoFactory.InstanciaBanco;
            // GenerateFile does not receive it.
            string gPathMtError = lManualProcessFile[1];
            
            //Verify if items selected on combobox are the same as system parameters
            if (gBK_ID != SelectedItem[1])
            {
                //Show message if not valid
                MasterPage.JavaScriptAlert(
                    GetLocalResourceObject("ManualProcessFileCedInvalid").ToString(), 0);
                return;
            }

            //Critical Part
            //Gets Pendencies Information
            DataFieldCollection gWhereSelectPendencies = new DataFieldCollection();
            // Pending rows are filtered by the same BK_ID and CED_ID pair as the payee lookup,
            // plus the start and end dates passed to GetFileRegistered.
            gWhereSelectPendencies.Add(DataObjects.TableDefinitions.ScheduledPaymentTd._BK_ID, SelectedItem[0]);
            gWhereSelectPendencies.Add(DataObjects.TableDefinitions.ScheduledPaymentTd._CED_ID, SelectedItem[1]);

            gOpResult = ScheduledPayments.GetFileRegistered(
                gWhereSelectPendencies, LocalInstance.ConnectionInfo, lSTARTDATE, lENDDATE);

            if (!gOpResult.IsValid)
            {
                //If returns is invalid shows message
                MasterPage.JavaScriptAlert(
                    string.Format(GetLocalResourceObject("SelectError").ToString(), ddlCED_ID.SelectedItem.Text), 0);
                return;
            }
            
            DataTable gPendencies = (DataTable)gOpResult.ReturnObject;
            // With no pending rows the click ends before any folder, file or database record is
            // created.
            if (gPendencies == null || gPendencies.Rows == null || gPendencies.Rows.Count <= 0)
            {
                //If no have pendencies, show message
                MasterPage.JavaScriptAlert(
                    string.Format(GetLocalResourceObject("NoPendencies").ToString(), ddlCED_ID.SelectedItem.Text), 0);
                return;
            }

            // CED_BILLETCOMPONENT is compared as text. 1 or 2 selects the BoletoNet path with a
            // transaction; any other value, an empty one included, goes to GenerateFile in the
            // else branch, whose return value is not read.
            if (gPayeeInfo.Rows[0]["CED_BILLETCOMPONENT"].ToString() == "1" || gPayeeInfo.Rows[0]["CED_BILLETCOMPONENT"].ToString() == "2")
            {
                // Checked before any work because GenerateTransmissionCode calls ToString on this
                // same resource; without this test an absent key would surface as an exception in
                // the middle of generation instead of as this alert.
                if (GetLocalResourceObject("TransmissionCode_Pattern_" + gPayeeInfo.Rows[0]["CED_ID"].ToString()) == null)
                {
                    //If no transmission code pattern, show message
                    MasterPage.JavaScriptAlert(
                        string.Format(GetLocalResourceObject("NoTransmissionCodePattern").ToString(), ddlCED_ID.SelectedItem.Text), 0);
                    return;
                }

                // One transaction spans both GenerateFileV2 calls in the two-file case, so the
                // records of the good file and the error file are committed or rolled back
                // together.
                Transaction lTransaction = new Transaction(DataObjects.Instance.CreateDatabase(LocalInstance.ConnectionInfo));
                bool lProcessed = false;
                // lMultipleFile only decides whether the combined success alert appears after
                // commit; in the one-file case GenerateFileV2 shows its own alert because
                // pMultiple is false.
                bool lMultipleFile = false;
                
                //Variables to log mts where "Code can not be sent"
                DataTable lPendenciesMtError = null;
                DataTable lPendenciesGood = null;
                
                //Create CNAB400 File
                try
                {
                    // When CREATEFILEINATIVESP lists this payee, the rows are split into two lists
                    // and each list is written to a separate file with pMultiple true; otherwise
                    // all rows go into one file.
                    if (CreateFileInativeSP(gPayeeInfo.Rows[0]))
                    {
                        lProcessed = true;
                        lMultipleFile = true;
                        // Clone copies only the columns, so ImportRow below can copy each pending
                        // row into either table while gPendencies stays as it is.
                        lPendenciesMtError = gPendencies.Clone();
                        lPendenciesGood = gPendencies.Clone();

                        foreach (DataRow pendency in gPendencies.Rows)
                        {
                            //Validates if Pendency Status is Inative or if there is another file being processed
                            //If so, insert in mt error datatable
                            if (pendency["SP_STATUS"].ToString().Equals("I") ||
                                DataObjects.WebAdminExternalInterfaces.ScheduledPaymentsFileDt.ExistsCreatingFile(LocalInstance.ConnectionInfo, GetDouble(pendency, "SP_ID")))
                                lPendenciesMtError.ImportRow(pendency);
                            else
                                lPendenciesGood.ImportRow(pendency);
                        }

                        // If every row went to the error list, this call is skipped and lProcessed
                        // keeps the true set above, so the error file is still written and the
                        // transaction committed.
                        if (lPendenciesGood.Rows.Count > 0)
                            lProcessed = GenerateFileV2(lPendenciesGood.Rows, gPayeeInfo.Rows[0], true, lTransaction, gPathMtError);

                        // The error file is written only when the good file succeeded; a false
                        // from it rolls back both.
                        if (lProcessed)
                        {
                            if (lPendenciesMtError.Rows.Count > 0)
                                lProcessed = GenerateFileV2(lPendenciesMtError.Rows, gPayeeInfo.Rows[0], true, lTransaction, gPathMtError);
                        }
                    }
                    else
                        lProcessed = GenerateFileV2(gPendencies.Rows, gPayeeInfo.Rows[0], false, lTransaction, gPathMtError);
                }
                catch (Exception err)
                {
                    // Any exception thrown during generation, including int.Parse in the
                    // helpers, lands here and causes a rollback below.
                    lProcessed = false;
                    // Walks to the innermost exception so the alert shows the root message; an
                    // exception wrapping a FormatException, for example, reports the
                    // FormatException text rather than the wrapper's.
                    string lMessageException = err.Message;
                    Exception lInner = err.InnerException;
                    while (lInner != null)
                    {
                        lMessageException = lInner.Message;
                        lInner = lInner.InnerException;
                    };
                    string gMessage = string.Format(GetLocalResourceObject("Failure").ToString(), lMessageException);
                    MasterPage.JavaScriptAlert(gMessage, 0);
                }

                // Only database work is undone by the rollback; remittance files already written
                // to the output folder stay there after a false result.
                if (lProcessed)
                {
                    lTransaction.Commit();
                    // The count is the sum of both lists, so 8 good rows and 2 error rows give 10.
                    // It is shown once here because the per-file alerts were skipped with
                    // pMultiple true.
                    if (lMultipleFile && lPendenciesMtError != null && lPendenciesGood != null)
                    {
                        MasterPage.JavaScriptAlert(
                            string.Format(GetLocalResourceObject("Success").ToString(), lPendenciesMtError.Rows.Count + lPendenciesGood.Rows.Count), 1);
                    }
                    
                }
                else
                    lTransaction.Rollback();
            }
            else
            {
                //Calls GenerateFile function--old modality
                GenerateFile(gPendencies.Rows, gPayeeInfo.Rows[0]);
            }
        }
        
        /// <summary>
        /// Checks if exists BK_ID|CED_ID on  CREATEFILEINATIVESP System Parameter variable
        /// </summary>
        private bool CreateFileInativeSP(DataRow pPayeeInfo)
        {
            //Value placed on database should look like this
            //If there is more than one payee, separate by pipe
            //BK_ID;CED_ID|BK_ID;CED_ID
            
            if (string.IsNullOrEmpty(SystemParameters.CREATEFILEINATIVESP))
               return false;

            // Groups are split on | and each group on ;, and the parts are compared as exact text.
            // For 33;5|237;12 and a payee with BK_ID 237 and CED_ID 12, the second group matches,
            // while 0237;12 would not. Groups without exactly two parts are skipped.
            string Values = SystemParameters.CREATEFILEINATIVESP;
            string[] lCREATEFILEINATIVESP_Groups = Values.Split('|');

            string[] lCREATEFILEINATIVESPItems;
            string lItem;

            for (int j = 0; j < lCREATEFILEINATIVESP_Groups.Length; j++)
            {
                lItem = lCREATEFILEINATIVESP_Groups[j];

                lCREATEFILEINATIVESPItems = lItem.Split(';');
                if(lCREATEFILEINATIVESPItems.Length == 2)
                {
                    if (lCREATEFILEINATIVESPItems[0] == pPayeeInfo["BK_ID"].ToString() &&
                        lCREATEFILEINATIVESPItems[1] == pPayeeInfo["CED_ID"].ToString())
                       return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Function to convert object to double
        /// </summary>
        /// <param name="pData"></param>
        /// <param name="pProperty"></param>
        /// <returns></returns>
        private double GetDouble(DataRow pData, string pProperty)
        {
            // The column goes through ToString and back through double.Parse under the current
            // culture; a DBNull column becomes an empty string and throws FormatException, whereas
            // GetDecimal returns zero for it.
            return double.Parse(pData[pProperty].ToString());
        }

        /// <summary>
        /// Function to convert object to int
        /// </summary>
        /// <param name="pData"></param>
        /// <param name="pProperty"></param>
        /// <returns></returns>
        private int GetInt(DataRow pData, string pProperty)
        {
            // Used for BK_ID, CED_ID and CED_FATORVCTO; an empty column or text such as 12.5
            // throws FormatException, which ends the request unless a caller's try block catches
            // it.
            return int.Parse(pData[pProperty].ToString());
        }

        /// <summary>
        /// Returns a string containing zeros
        /// </summary>
        /// <param name="pLength"></param>
        /// <returns></returns>
        private string GetZeros(int pLength)
        {
            // Gives pLength zeros, so 5 gives 00000. PadLeft never shortens, so a length of 0
            // still returns a single zero, and a negative length throws
            // ArgumentOutOfRangeException.
            return "0".PadLeft(pLength, '0');
        }

        /// <summary>
        /// Generate a exclusive filename for each cedente
        /// </summary>
        /// <param name="pCedenteData"></param>
        /// <param name="pTransaction"></param>
        /// <returns></returns>
        private string GenerateBankStatementFilename(DataRow pCedenteData, Transaction pTransaction = null)
        {
            // Each token ends in a hyphen that the replacement consumes. A pattern
            // CED-_YYYY-MM-DD- for CED_ID 12 becomes 12_ followed by four year digits, two month
            // digits and two day digits, with no separators between them.
            string lFilenamePattern = GetLocalResourceObject("FileName_Pattern").ToString();
            
            // YYYY- must be replaced before YY-: in the other order, the YY- inside YYYY- would be
            // hit first, leaving YY followed by a two-digit year.
            lFilenamePattern = lFilenamePattern.Replace("YYYY-", DateTime.Now.ToString("yyyy"));
            lFilenamePattern = lFilenamePattern.Replace("YY-", DateTime.Now.ToString("yy"));
            lFilenamePattern = lFilenamePattern.Replace("MM-", DateTime.Now.ToString("MM"));
            lFilenamePattern = lFilenamePattern.Replace("DD-", DateTime.Now.ToString("dd"));
            lFilenamePattern = lFilenamePattern.Replace("HH-", DateTime.Now.ToString("HH"));
            lFilenamePattern = lFilenamePattern.Replace("MI-", DateTime.Now.ToString("mm"));
            lFilenamePattern = lFilenamePattern.Replace("SS-", DateTime.Now.ToString("ss"));
            lFilenamePattern = lFilenamePattern.Replace("SS-", DateTime.Now.ToString("ss"));
            lFilenamePattern = lFilenamePattern.Replace("FFF-", DateTime.Now.ToString("fff"));
            lFilenamePattern = lFilenamePattern.Replace("CED-", pCedenteData["CED_ID"].ToString());

            DataFieldCollection lWhere = new DataFieldCollection();
            lWhere.Add(DataObjects.TableDefinitions.CedenteTd._BK_ID, pCedenteData["BK_ID"].ToString());
            lWhere.Add(DataObjects.TableDefinitions.CedenteTd._CED_ID, pCedenteData["CED_ID"].ToString());

            // pTransaction is passed on to the counter query. When the query fails or yields null,
            // the COUNT_DAY_FILES column already on the payee row fills SEQ-, so a value of 3
            // there turns SEQ- into 3.
            DataObjects.OperationResult lOpResult = 
                DataObjects.Cedente.ReturnCedenteCountDay(lWhere, LocalInstance.ConnectionInfo, pTransaction);

            if (lOpResult.IsValid && lOpResult.ReturnObject != null)
            {
                lFilenamePattern = lFilenamePattern.Replace("SEQ-", lOpResult.ReturnObject.ToString());
            }
            else
                lFilenamePattern = lFilenamePattern.Replace("SEQ-", pCedenteData["COUNT_DAY_FILES"].ToString());
            
            return lFilenamePattern;
        }

        #region "Methods Cedente Generate File"
        /// <summary>
        /// Generates transmission code filename used on Cedente Cnab
        /// </summary>
        /// <param name="pCedenteData"></param>
        /// <returns></returns>
        /// 
        private string GenerateTransmissionCode(DataRow pCedenteData) {

            // The pattern resource is chosen per payee, such as TransmissionCode_Pattern_12 for
            // CED_ID 12; btnProcess_Click confirms the key exists before the BoletoNet path can
            // reach this method.
            string lTransmissionCodePattern = GetLocalResourceObject("TransmissionCode_Pattern_" + pCedenteData["CED_ID"].ToString()).ToString();
            int lNumberHolder = 0;

            // Tokens end in a hyphen, so replacing AGENCY- leaves AGENCYNODV- and AGENCYSTR-
            // intact, and CEDCCSTR- leaves CEDCCSTRNODV- intact; for these names the order of the
            // replacements does not change the result.
            lTransmissionCodePattern = lTransmissionCodePattern.Replace("BKID-", pCedenteData["BK_ID"].ToString().Replace("-", string.Empty));
            lTransmissionCodePattern = lTransmissionCodePattern.Replace("CEDID-", pCedenteData["CED_ID"].ToString().Replace("-", string.Empty));
            
            // Numeric tokens lose leading zeros. CED_AGENCY 0123-4 gives 1234 for AGENCY- and 123
            // for AGENCYNODV-, while AGENCYSTR- and AGENCYSTRNODV- below keep 01234 and 0123.
            if ( int.TryParse( pCedenteData["CED_AGENCY"].ToString().Replace("-", string.Empty) , out lNumberHolder) )
                lTransmissionCodePattern = lTransmissionCodePattern.Replace("AGENCY-", lNumberHolder.ToString() );
            else
                lTransmissionCodePattern = lTransmissionCodePattern.Replace("AGENCY-", string.Empty);

            if( int.TryParse(pCedenteData["CED_AGENCY"].ToString().Split('-').FirstOrDefault(), out lNumberHolder) )
                lTransmissionCodePattern = lTransmissionCodePattern.Replace("AGENCYNODV-", lNumberHolder.ToString());
            else
                lTransmissionCodePattern = lTransmissionCodePattern.Replace("AGENCYNODV-", string.Empty);

            // A CED_CC that does not fit an int, or that holds letters, empties CED_CC- and the
            // NODV token instead of throwing; 12345-6 gives 123456 and 12345.
            if ( int.TryParse( pCedenteData["CED_CC"].ToString().Replace("-", string.Empty) , out lNumberHolder) )
                lTransmissionCodePattern = lTransmissionCodePattern.Replace("CED_CC-", lNumberHolder.ToString() );
            else
                lTransmissionCodePattern = lTransmissionCodePattern.Replace("CED_CC-", string.Empty);

            if ( int.TryParse(pCedenteData["CED_CC"].ToString().Split('-').FirstOrDefault(), out lNumberHolder) )
                lTransmissionCodePattern = lTransmissionCodePattern.Replace("CEDCCNODV-", lNumberHolder.ToString() );
            else
                lTransmissionCodePattern = lTransmissionCodePattern.Replace("CEDCCNODV-", string.Empty);

            // Drops the last digit of the parsed account, so 12345-6 gives 1234. An account part
            // of 0 gives an empty token, since Substring(0, 0) is empty.
            if( int.TryParse(pCedenteData["CED_CC"].ToString().Split('-').FirstOrDefault(), out lNumberHolder))
                lTransmissionCodePattern = lTransmissionCodePattern.Replace("CEDCCNOLASTDIGIT-", lNumberHolder.ToString().Substring(0, lNumberHolder.ToString().Length - 1));
            else
                lTransmissionCodePattern = lTransmissionCodePattern.Replace("CEDCCNOLASTDIGIT-", string.Empty);
            
            // Only hyphens are removed here, whereas GenerateFileV2 also strips dots from
            // CED_CODCEDENTE before parsing it.
            lTransmissionCodePattern = lTransmissionCodePattern.Replace("CODCEDENTE-", pCedenteData["CED_CODCEDENTE"].ToString().Replace("-", string.Empty));

            lTransmissionCodePattern = lTransmissionCodePattern.Replace("CEDCARTEIRA-", pCedenteData["CED_CARTEIRA"].ToString().Replace("-", string.Empty));

            lTransmissionCodePattern = lTransmissionCodePattern.Replace("AGENCYSTR-", pCedenteData["CED_AGENCY"].ToString().Replace("-", string.Empty));
            // Split('-')[0] keeps the text before the first hyphen, leading zeros included, or the
            // whole value when there is no hyphen.
            lTransmissionCodePattern = lTransmissionCodePattern.Replace("AGENCYSTRNODV-", pCedenteData["CED_AGENCY"].ToString().Split('-')[0]);
            lTransmissionCodePattern = lTransmissionCodePattern.Replace("CEDCCSTR-", pCedenteData["CED_CC"].ToString().Replace("-", string.Empty));
            lTransmissionCodePattern = lTransmissionCodePattern.Replace("CEDCCSTRNODV-", pCedenteData["CED_CC"].ToString().Split('-')[0]);
            // The replacement text is computed before Replace runs, so this line needs a non-empty
            // account part whatever the pattern holds. An empty CED_CC makes Substring(0, -1)
            // throw; the exception reaches btnProcess_Click's catch and ends in a rollback.
            lTransmissionCodePattern = lTransmissionCodePattern.Replace("CEDCCSTRNOLASTDIGIT-", 
                pCedenteData["CED_CC"].ToString().Split('-')[0].Substring(0, pCedenteData["CED_CC"].ToString().Split('-')[0].Length-1));

            return lTransmissionCodePattern;
        }
        #endregion

        /// <summary>
        /// Builds one BoletoNet remittance file for the given rows and saves the file header, plus
        /// one detail record per row, through ScheduledPaymentsFileMt.Save inside pTransaction. It
        /// returns false after an alert on any handled failure so the caller can roll back. pBK_ID
        /// is the bank number parsed for BancoFactory, and pMultiple true suppresses the download
        /// and the per-file alerts.
        /// </summary>
        private bool GenerateFileV2(DataRowCollection pPendencies, DataRow pPayeeData, bool pMultiple, 
            Transaction pTransaction, string pBK_ID)
        {
            //Columns to be inserted in DataBase
            DataFieldCollection lColsValues = new DataFieldCollection();
            //Array to control details to register on database
            List<DataFieldCollection> lArrayRowValues = new List<DataFieldCollection>();

            //Get Output file path from resources
            string lBaseOutputFilePath = GetLocalResourceObject("OutputFilePath").ToString();
            // DefaultExtraValue is the fallback for VALUETOOTHEREXTRAS. After the override below,
            // 1 means each boleto carries SP_VALUE alone, and any other value adds the boleto and
            // delivery charges.
            string lDefaultExtraValue = GetLocalResourceObject("DefaultExtraValue").ToString();
            
            //Check System Parameter table, if user wants to show extra value with nominal
            DataObjects.OperationResult lOpResult = DataObjects.Select.SystemParameter(
                "VTWEB",
                "VALUETOOTHEREXTRAS",
                LocalInstance.ConnectionInfo);

            //Working variables            
            OperationResult lOpResultForFileRegistering = new OperationResult();
            int lFileControlRegisteringSeq = 0;
            DateTime lRegDate = DateTime.Now;
            // Stays zero until the first batch save returns the new record id; every later save
            // then carries that id in _SPFM_ID together with _FL_UPDONLYSTATUS 0.
            int lSPFMId = 0;
            // Running total of boleto values, written as _SPFM_TOTALAMOUNT at each save, so a
            // batch save records the total of all rows processed so far, not only of that batch.
            decimal lRecordValue = 0;

            //Generate file path
            string lDbFilePath = Server.MapPath(lBaseOutputFilePath + pPayeeData["CED_ID"].ToString() + "/");
            // Files for a payee go under OutputFilePath in a folder named after its CED_ID, the
            // same folder the grid's download command rebuilds from the CED_ID in its argument.
            if (!Directory.Exists(lDbFilePath))
                Directory.CreateDirectory(lDbFilePath);

            // pTransaction is passed on to the filename builder, so in the two-file case both
            // calls ask for the day counter through the same transaction.
            string lDbFilename = GenerateBankStatementFilename(pPayeeData, pTransaction);
            // The output file is created here and closed once the remittance file is written (the
            // download reads it); an early return further down leaves it open and on disk.
            FileStream lDbOutputFile = new FileStream(lDbFilePath + lDbFilename, FileMode.Create, FileAccess.Write);

            //OutputFormat
            string lOutputFormat = GetLocalResourceObject("OutputFormat").ToString();
            DataObjects.OperationResult lOpResult1 = DataObjects.Select.SystemParameter(
                    "VTWEB", "BILLORDERFILEFORMAT", LocalInstance.ConnectionInfo);

            string lInstructionOption = pPayeeData["CED_INSTRUCT2"].ToString();
            // BILLORDERFILEFORMAT overrides the OutputFormat resource. Generation stops only when
            // the parameter query fails and the resource is empty too; the chosen name is passed
            // to new ArquivoRemessa below.
            if (lOpResult1.IsValid)
                lOutputFormat = lOpResult1.ReturnObject.ToString();
            else if( string.IsNullOrEmpty(lOutputFormat) )
            {
                string lMessage = string.Format(
                    GetLocalResourceObject("FileLayoutNotSet").ToString());
                MasterPage.JavaScriptAlert(lMessage, 0);
                return false;
            }

            //is extra value

            if (lOpResult.IsValid)
                lDefaultExtraValue = lOpResult.ReturnObject.ToString();
            
            //Get Scheduled Paytmenet File Mt last record
            DataFieldCollection lWhereMT = new DataFieldCollection();
            lWhereMT.Add(DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._BK_ID, pPayeeData["BK_ID"]);
            lWhereMT.Add(DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._CED_ID, pPayeeData["CED_ID"]);
            DataBase lDatabase = DataObjects.Instance.CreateDatabase(LocalInstance.ConnectionInfo);
            
            // lAgency splits CED_CC and lCedTest splits CED_AGENCY. Account 12345-6 becomes Conta
            // 12345 with DigitoConta 6, and a value without a hyphen leaves the digit unset.
            string[] lAgency = pPayeeData["CED_CC"].ToString().Split('-');
            string[] lCedTest = pPayeeData["CED_AGENCY"].ToString().Split('-');

            // Hyphens and dots are stripped so Convenio can parse the code as a long, and 1.234-5
            // becomes 12345. Any other non-digit character throws FormatException, which
            // btnProcess_Click catches before rolling back.
            string lCodCedente = pPayeeData["CED_CODCEDENTE"].ToString().Replace("-","").Replace(".","");
            BoletoNet.Cedente lCedente = new BoletoNet.Cedente();
            lCedente.CPFCNPJ = pPayeeData["CED_DOCNUMBER"].ToString();
            lCedente.Nome = pPayeeData["CED_DESC"].ToString();
            lCedente.Codigo = lCodCedente;
            lCedente.Convenio = long.Parse(lCodCedente);
            lCedente.CodigoTransmissao = GenerateTransmissionCode(pPayeeData);

            lCedente.ContaBancaria = new BoletoNet.ContaBancaria();
            // int.Parse drops leading zeros from the agency, so 0123-4 gives Agencia 123 and
            // DigitoAgencia 4, while a check digit such as X throws; Conta below keeps its zeros
            // because it is not parsed.
            lCedente.ContaBancaria.Agencia = int.Parse(lCedTest[0]).ToString();

            if( lCedTest.Length > 1 )
                lCedente.ContaBancaria.DigitoAgencia = int.Parse(lCedTest[1]).ToString();

            lCedente.ContaBancaria.Conta = lAgency[0].ToString();
            
            if(lAgency.Length > 1)
                 lCedente.ContaBancaria.DigitoConta = int.Parse(lAgency[1]).ToString();

            BoletoNet.ArquivoRemessa arquivoRemessa = new BoletoNet.ArquivoRemessa(lOutputFormat);

            // If any of the four CED_CODPART columns is non-empty, the whole file is marked as
            // shared with Partilhado 1; the same test is repeated per boleto below to copy the
            // four ids and their SP_PARTnVALUE amounts.
            if (!string.IsNullOrEmpty(pPayeeData["CED_CODPART1"].ToString()) ||
                    !string.IsNullOrEmpty(pPayeeData["CED_CODPART2"].ToString()) ||
                    !string.IsNullOrEmpty(pPayeeData["CED_CODPART3"].ToString()) ||
                    !string.IsNullOrEmpty(pPayeeData["CED_CODPART4"].ToString()))
            {
                arquivoRemessa.Partilhado = "1";
            }
            
            // Next sequence for this BK_ID and CED_ID, read through lDatabase, which is created
            // from the connection info rather than from pTransaction. The number is saved as
            // _SPFM_SEQ and passed to GerarArquivoRemessa.
            int seqSPFM = System.Convert.ToInt32(DataObjects.WebAdminExternalInterfaces.ScheduledPaymentsFileMt.GetNextSeqSPFM(lDatabase, lWhereMT));
            

            // Header fields for the file record; _SPFM_RECORDQTY is set up front from the full row
            // count, and status P is stored with it.
            lColsValues.Add(DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._BK_ID, pPayeeData["BK_ID"]);
            lColsValues.Add(DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._CED_ID, pPayeeData["CED_ID"]);
            lColsValues.Add(DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_FILENAME, lDbFilename);
            lColsValues.Add(DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_FILELAYOUT, lOutputFormat);
            lColsValues.Add(DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_FOLDERNAME, lDbFilePath);
            lColsValues.Add(DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_RECORDQTY, pPendencies.Count);
            lColsValues.Add(DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_STATUS, "P");
            lColsValues.Add(DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_REGUSER, SessionUser.TruncName);
            lColsValues.Add(DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_SEQ, seqSPFM);

            BoletoNet.Boletos boletos = new BoletoNet.Boletos();

            foreach (DataRow pendency in pPendencies)
            {
                //Generates Header
                BoletoNet.Boleto boleto = new BoletoNet.Boleto();

                // EspecieDocumento takes the payee's BK_ID while Banco takes pBK_ID from
                // MANUALPROCESSFILE, so the two bank numbers can differ for the same boleto.
                boleto.EspecieDocumento = new BoletoNet.EspecieDocumento(GetInt(pPayeeData, "BK_ID"), "1");
                boleto.Banco = BancoFactory.InstanciaBanco(int.Parse(pBK_ID));
                boleto.DataVencimento = System.Convert.ToDateTime(pendency["SP_DTVCTO"]);
                
                decimal lValorBruto = new decimal(0);
                // With DefaultExtraValue 1 the boleto is SP_VALUE alone. Otherwise SP_VALUE
                // 100.00, SP_VALORBOLETO 2.50 and SP_DELIVERYTAX 5.00 give 107.50. Empty columns
                // count as zero through GetDecimal.
                if (lDefaultExtraValue.Equals("1"))
                    lValorBruto = GetDecimal(pendency, "SP_VALUE");
                else
                    lValorBruto = GetDecimal(pendency, "SP_VALUE") + GetDecimal(pendency, "SP_VALORBOLETO") + GetDecimal(pendency, "SP_DELIVERYTAX");

                lRecordValue += lValorBruto;
                boleto.ValorBoleto = lValorBruto;
                boleto.Carteira = pPayeeData["CED_CARTEIRA"].ToString();
                boleto.NossoNumero = pendency["SP_NN"].ToString();
                boleto.Cedente = lCedente;
                boleto.Aceite = pPayeeData["CED_ACEITE"].ToString();
                boleto.NumeroDocumento = pendency["ROM_RECEIPTNBR"].ToString();
                // DateTime.Parse reads SP_DTPROCESS through ToString under the current culture,
                // whereas SP_DTVCTO above goes through Convert.ToDateTime on the raw value.
                boleto.DataDocumento = DateTime.Parse(pendency["SP_DTPROCESS"].ToString());
                boleto.Sacado = new BoletoNet.Sacado(pendency["PRV_DOCUMENT"].ToString(), pendency["PRV_SHORTDESC"].ToString());
                boleto.Sacado.Endereco.End = pendency["PRVADD_ADDRESS_ADDNBR_ADDCOMP"].ToString();
                boleto.Sacado.Endereco.Bairro = pendency["PRVADD_DISTRICT"].ToString();
                boleto.Sacado.Endereco.Cidade = pendency["PRVADD_CITY"].ToString();
                boleto.Sacado.Endereco.CEP = pendency["PRVADD_ZIP"].ToString();
                boleto.Sacado.Endereco.UF = pendency["ST_CODE"].ToString();

                BoletoNet.Remessa lRemessaHeader = new BoletoNet.Remessa();
                
                if (!string.IsNullOrEmpty(pPayeeData["CED_CODPART1"].ToString()) ||
                    !string.IsNullOrEmpty(pPayeeData["CED_CODPART2"].ToString()) ||
                    !string.IsNullOrEmpty(pPayeeData["CED_CODPART3"].ToString()) ||
                    !string.IsNullOrEmpty(pPayeeData["CED_CODPART4"].ToString()))
                {
                    boleto.CedId1 = pPayeeData["CED_CODPART1"].ToString();
                    boleto.ValorCedId1 = GetDecimal(pendency, "SP_PART1VALUE");

                    boleto.CedId2 = pPayeeData["CED_CODPART2"].ToString();
                    boleto.ValorCedId2 = GetDecimal(pendency, "SP_PART2VALUE");

                    boleto.CedId3 = pPayeeData["CED_CODPART3"].ToString();
                    boleto.ValorCedId3 = GetDecimal(pendency, "SP_PART3VALUE");

                    boleto.CedId4 = pPayeeData["CED_CODPART4"].ToString();
                    boleto.ValorCedId4 = GetDecimal(pendency, "SP_PART4VALUE");
                }

                // Penalty and interest are set only when CED_HASPARTICULARCONTRACT is null or
                // zero. Type 0 means a fixed amount and any other type a percentage. Interest is
                // divided by 30, so SP_INTERESTAMNT 3 becomes 0.1.
                if (pPayeeData["CED_HASPARTICULARCONTRACT"] == DBNull.Value || DataObjects.Extensions.DBToDecimal(pPayeeData["CED_HASPARTICULARCONTRACT"]) == new decimal(0) )
                {
                    if (pendency["SP_PENALTYTYPE"].ToString().Equals("0"))
                        boleto.ValorMulta = GetDecimal(pendency, "SP_PENALTYAMNT");
                    else
                        boleto.PercMulta = GetDecimal(pendency, "SP_PENALTYAMNT");

                    if (pendency["SP_INTERESTTYPE"].ToString().Equals("0"))
                        boleto.JurosMora = GetDecimal(pendency, "SP_INTERESTAMNT") / 30; //30 days = 1 month
                    else
                        boleto.PercJurosMora = GetDecimal(pendency, "SP_INTERESTAMNT") / 30; //30 days = 1 month
                }
                
                string txtInstruction = null;

                // With USEATTDESCONBILLET 1, a row whose order has an attendance record uses the
                // attendance template. Rows without one use GenerateInstruction, as does every row
                // when the parameter holds anything else.
                if (SystemParameters.USEATTDESCONBILLET == "1") // if 1 attendance, if not 0
                {
                    DataRow 
                        lPrevBillet = GetBilletAttendance(pendency);
                    
                    if (lPrevBillet != null) // if not null previous billet
                        txtInstruction = GenerateInstructionAttendance(pendency, lPrevBillet, lInstructionOption);
                    else
                        txtInstruction = GenerateInstruction(pendency, lInstructionOption);
                } else {
                    txtInstruction = GenerateInstruction(pendency, lInstructionOption);
                }

                // Defaults to 3 when the resource is absent. The count caps the split, so with 3,
                // a text of five <br>-separated parts yields three instructions, the last still
                // holding the remaining two parts and their tags.
                int lMaxInstructionNumber = (GetLocalResourceObject("MaxInstructionNumber") != null ? int.Parse(GetLocalResourceObject("MaxInstructionNumber").ToString()) : 3);

                string[] lInstructionsParts = txtInstruction.Split(new string[] { "<br>", "<br/>", "<br />" }, lMaxInstructionNumber,
                    StringSplitOptions.None);

                for (int j = 0; j < lInstructionsParts.Length; j++)
                {
                    string lFre = lInstructionsParts[j];
                    // Each part becomes one BoletoNet instruction tied to the boleto's bank code
                    // and added to the sacado's list; an instruction text without any break tag
                    // yields a single entry.
                    BoletoNet.Instrucao lInstructionCurrent = new BoletoNet.Instrucao(boleto.Banco.Codigo);
                    lInstructionCurrent.Descricao = lFre;
                    boleto.Sacado.Instrucoes.Add(lInstructionCurrent);
                }

                int liAction = 1;

                if (pendency["SP_STATUS"].ToString().Equals("I"))
                    liAction = 2;
                else if (DataObjects.WebAdminExternalInterfaces.ScheduledPaymentsFileDt.ExistsCreatingFile(
                    LocalInstance.ConnectionInfo, GetDouble(pendency, "SP_ID")))
                    liAction = 6;

                lRemessaHeader.CodigoOcorrencia = liAction.ToString().PadLeft(2, '0');
                boleto.Remessa = lRemessaHeader;

                //Prepare array for registering information
                DataFieldCollection lRowValues = new DataFieldCollection();
                // One detail record per row, status A, keyed by SP_ID; the records wait in
                // lArrayRowValues until a batch save.
                lRowValues.Add(
                    DataObjects.TableDefinitions.ScheduledPaymentsFileDtTd._SP_ID,
                    GetDouble(pendency, "SP_ID"));
                lRowValues.Add(
                    DataObjects.TableDefinitions.ScheduledPaymentsFileDtTd._SPFD_STATUS,
                    "A");
                lRowValues.Add(
                    DataObjects.TableDefinitions.ScheduledPaymentsFileDtTd._SPFD_REGDATE,
                    DateTime.Now);
                lRowValues.Add(
                    DataObjects.TableDefinitions.ScheduledPaymentsFileDtTd._SPFD_REGUSER,
                    SessionUser.TruncName);
                lRowValues.Add(
                    DataObjects.TableDefinitions.ScheduledPaymentsFileDtTd._SPFD_COMMAND,
                    liAction);

                lArrayRowValues.Add(lRowValues);

                // Every 150 rows the header and the batch are saved and the list is cleared. For
                // 320 rows, saves run after rows 150 and 300, and the final save after the loop
                // sends the last 20.
                if (lArrayRowValues.Count == 150)
                {
                    lRegDate = DateTime.Now;
                    
                    // The id is attached once, from the second batch save on, because lSPFMId is
                    // only known after the first save returns; the first save goes out without
                    // _SPFM_ID.
                    if(lSPFMId > 0 && !lColsValues.Keys.Contains(DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_ID))
                    {
                        lColsValues.Add(
                        DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_ID,
                        lSPFMId);
                        lColsValues.Add(
                        DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._FL_UPDONLYSTATUS,
                        0);
                    }

                    // Each key is added on first use and overwritten afterwards, so the collection
                    // keeps one entry per key while the total and the dates change from batch to
                    // batch.
                    if (!lColsValues.Keys.Contains(DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_TOTALAMOUNT))
                    {
                        lColsValues.Add(DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_TOTALAMOUNT, lRecordValue);
                    }
                    else
                    {
                        lColsValues[DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_TOTALAMOUNT] = lRecordValue;
                    }

                    if (!lColsValues.Keys.Contains(DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_CREATIONDATE))
                    {
                        lColsValues.Add(DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_CREATIONDATE, lRegDate);
                    }
                    else
                    {
                        lColsValues[DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_CREATIONDATE] = lRegDate;
                    }

                    if (!lColsValues.Keys.Contains(DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_REGDATE))
                    {
                        lColsValues.Add(DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_REGDATE, lRegDate);
                    }
                    else
                    {
                        lColsValues[DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_REGDATE] = lRegDate;
                    }

                    // Batch saves pass no process type, while the save after the loop passes
                    // MANUALPROCESS; all of them run in pTransaction.
                    lOpResultForFileRegistering = DataObjects.WebAdminExternalInterfaces.ScheduledPaymentsFileMt.Save(lColsValues, lArrayRowValues, LocalInstance.ConnectionInfo, pTransaction);

                    if (!lOpResultForFileRegistering.IsValid)
                    {
                        //If failue, then show message to user
                        string lMessage = string.Format(GetLocalResourceObject("Failure").ToString(), "Erro ao salvar arquivo");
                        MasterPage.JavaScriptAlert(lMessage, 0);
                        return false;
                    }

                    //Record the File Control Registering ID
                    lSPFMId = (Convert.ToInt32(lOpResultForFileRegistering.ReturnObject));

                    // The returned object has just become the record id used by later saves, and
                    // clearing the list makes the next save send only the rows added since.
                    lArrayRowValues.Clear();
                }


                // Counts the boletos added; the one-file success alerts report this number.
                lFileControlRegisteringSeq++;
                boletos.Add(boleto);
            }

            //Update Scheduled Payment File Mt
            lRegDate = DateTime.Now;

            if (lSPFMId > 0 && !lColsValues.Keys.Contains(DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_ID))
            {
                lColsValues.Add(
                DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_ID,
                lSPFMId);
                lColsValues.Add(
                DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._FL_UPDONLYSTATUS,
                0);
            }

            if (!lColsValues.Keys.Contains(DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_TOTALAMOUNT))
            {
                lColsValues.Add(DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_TOTALAMOUNT, lRecordValue);
            }
            else
            {
                lColsValues[DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_TOTALAMOUNT] = lRecordValue;
            }

            if (!lColsValues.Keys.Contains(DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_CREATIONDATE))
            {
                lColsValues.Add(DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_CREATIONDATE, lRegDate);
            }
            else
            {
                lColsValues[DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_CREATIONDATE] = lRegDate;
            }

            if (!lColsValues.Keys.Contains(DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_REGDATE))
            {
                lColsValues.Add(DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_REGDATE, lRegDate);
            }
            else
            {
                lColsValues[DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_REGDATE] = lRegDate;
            }

            // The final save runs only when rows remain after the last full batch. With exactly
            // 300 rows it is skipped, and the header keeps the total and dates from the save after
            // row 300, which already included every row.
            if (lArrayRowValues.Count > 0)
            {
                lOpResultForFileRegistering = DataObjects.WebAdminExternalInterfaces.ScheduledPaymentsFileMt.Save(lColsValues, lArrayRowValues, LocalInstance.ConnectionInfo, pTransaction, DataObjects.DataObjectsDo.ScheduledPaymentsFileMtDo.ProcessType.MANUALPROCESS);

                if (!lOpResultForFileRegistering.IsValid)
                {
                    //If failue, then show message to user
                    string lMessage = string.Format(GetLocalResourceObject("Failure").ToString(), "Erro ao salvar arquivo");
                    MasterPage.JavaScriptAlert(lMessage, 0);
                    return false;
                }
                
            }

            // The collection's bank comes from pBK_ID, the same number given to each boleto, and
            // is passed to GerarArquivoRemessa.
            boletos.Banco = BancoFactory.InstanciaBanco(int.Parse(pBK_ID));
            MemoryStream os = new MemoryStream();
            bool lGeraTrailerDetalhes = false;
            // GERATRAILERDETALHES uses the same BK_ID;CED_ID|BK_ID;CED_ID layout as
            // CREATEFILEINATIVESP; a group matching this payee sets the flag passed to
            // GerarArquivoRemessa.
            string lConfigValues = SystemParameters.GERATRAILERDETALHES;
            if (!string.IsNullOrEmpty(lConfigValues))
            {
                string[] lConfig = lConfigValues.Split('|');
                string[] lSubValues;

                for (int j = 0; j < lConfig.Length; j++)
                {
                    string lSubValuesXT = lConfig[j];
                    lSubValues = lSubValuesXT.Split(';');

                    if (lSubValues.Length == 2)
                    {
                        if (lSubValues[0] == pPayeeData["BK_ID"].ToString() && lSubValues[1] == pPayeeData["CED_ID"].ToString())
                            lGeraTrailerDetalhes = true;
                    }
                }
            }
            os.WriteTo(lDbOutputFile);

            try
            {
                // BoletoNet writes the file into the open stream, which is closed only after a
                // successful write. The Convenio text, the bank, the cedente, the boletos and
                // seqSPFM were all built above.
                arquivoRemessa.GerarArquivoRemessa(lCedente.Convenio.ToString(), boletos.Banco, lCedente, boletos,
                    lDbOutputFile, seqSPFM, lGeraTrailerDetalhes);
                lDbOutputFile.Close();
            }
            catch (Exception err)
            {
                // Reports the innermost exception's message, the same walk btnProcess_Click
                // performs.
                string lMessageException = err.Message;
                Exception lInner = err.InnerException;
                while (lInner != null)
                {
                    lMessageException = lInner.Message;
                    lInner = lInner.InnerException;
                };
                string lMessage = string.Format(GetLocalResourceObject("Failure").ToString(), lMessageException);
                MasterPage.JavaScriptAlert(lMessage, 0);
                return false;
            }

            // With DownloadType 0 the file is streamed before btnProcess_Click commits the
            // transaction, and PushOutputFile closes the response at that point.
            if (!pMultiple)
            {
                if (GetLocalResourceObject("DownloadType").ToString() == "0")
                    PushOutputFile(GetInt(pPayeeData, "CED_ID"), lDbFilePath, lDbFilename);
            }

            //Show success message
            if (!pMultiple)
            {
                // The alert reports lFileControlRegisteringSeq, the number of boletos in this
                // file; DownloadType 1 adds a second alert in place of the direct download.
                MasterPage.JavaScriptAlert(string.Format(
                    GetLocalResourceObject("Success").ToString(), lFileControlRegisteringSeq), 1);
                if (GetLocalResourceObject("DownloadType").ToString() == "1")
                    MasterPage.JavaScriptAlert(string.Format(
                        GetLocalResourceObject("DownloadMessage").ToString(), lFileControlRegisteringSeq), 1);
            }
                

            return true;
        }

        /// <summary>
        /// Joins the agency digits, a 0, then the code digits, each without hyphens and with
        /// leading zeros dropped: agency 0123-4 and code 567-8 give 123405678. Non-numeric parts
        /// throw FormatException.
        /// </summary>
        private string GetTransmissionCode(DataRow pPayeeData) {
            string lTransmissionCode = string.Empty;

            lTransmissionCode = 
                int.Parse(pPayeeData["CED_AGENCY"].ToString().Replace("-", "")).ToString() + 
                "0" +
                int.Parse(pPayeeData["CED_CODCEDENTE"].ToString().Replace("-", "")).ToString();

            return lTransmissionCode;
        }

        /// <summary>
        /// Builds the file with CobreBemX for payees whose CED_BILLETCOMPONENT is neither 1 nor 2,
        /// then edits its fixed-width lines from an optional CNABCUSTOM_ layout and an optional
        /// bank-code swap. Saves here pass no transaction, so each batch save stands on its own.
        /// The method runs outside btnProcess_Click's try block and returns false after an alert on
        /// handled failures.
        /// </summary>
        private bool GenerateFile(DataRowCollection pPendencies, DataRow pPayeeData)
        {
            //For old CNAB240 model generation
            int lGridRow = 0; //counter to iterate DataRow
            // One DetailP per pending row, in loop order, holding the action, the nosso numero and
            // the penalty text that the custom-layout pass writes into detail lines.
            List<DetailP> lDetailPArray = new List<DetailP>();
            DetailP lDetailInformation = null;

            int lRecordQty = 0;

            //Columns to be inserted in DataBase
            DataFieldCollection lColsValues = new DataFieldCollection();
            OperationResult lOpResult = new OperationResult();

            //Control Information
            DateTime lRegDate = DateTime.Now;
            int lSPFMId = 0;

            //Get CobreBemX Config Path from resources
            string lCobreBemXConfigPath = GetLocalResourceObject("CobreBemXConfigPath").ToString();

            //Get Output file path from resources
            string lBaseOutputFilePath = GetLocalResourceObject("OutputFilePath").ToString();
            string lInstructionOption = pPayeeData["CED_INSTRUCT2"].ToString();

            //Array to control details to register on database
            List<DataFieldCollection> lArrayRowValues = new List<DataFieldCollection>();
            
            //Get Output file path from resources
            string lOutputFormat = GetLocalResourceObject("OutputFormat").ToString();
            DataObjects.OperationResult lOpResult1 = DataObjects.Select.SystemParameter(
                    "VTWEB",
                    "BILLORDERFILEFORMAT",
                    LocalInstance.ConnectionInfo);

            // Unlike in GenerateFileV2, an empty format is not checked here; the resource value is
            // used whenever the parameter query fails.
            if (lOpResult1.IsValid)
                lOutputFormat = lOpResult1.ReturnObject.ToString();

            //Check System Parameter table, if user wants to show extra value with nominal
            DataObjects.OperationResult lOpResult2 = DataObjects.Select.SystemParameter(
                "VTWEB",
                "VALUETOOTHEREXTRAS",
                LocalInstance.ConnectionInfo);

            string lDefaultExtraValue = GetLocalResourceObject("DefaultExtraValue").ToString();

            if (lOpResult2.IsValid)
                lDefaultExtraValue = lOpResult2.ReturnObject.ToString();
            
            //Generate file path
            string lDbFilePath = Server.MapPath(lBaseOutputFilePath + pPayeeData["CED_ID"].ToString() + "/");
            if (!Directory.Exists(lDbFilePath))
                Directory.CreateDirectory(lDbFilePath);

            string lDbFilename = GenerateBankStatementFilename(pPayeeData);

            // Running total kept as a double, since this path converts amounts with GetDouble; it
            // becomes _SPFM_TOTALAMOUNT at each save.
            double lSPFP_VALUE = 0.0;

            //Generate URS file, based on CobreBem
            CobreBemX.ContaCorrente lAccount = new CobreBemX.ContaCorrenteClass();
            
            //Search for a license file of a cedente
            string lLicenseFile = pPayeeData["CED_ARQUIVOLICENCA"].ToString();
            // The license path is CobreBemXConfigPath plus the payee's CED_ARQUIVOLICENCA, mapped
            // to a server path.
            lAccount.ArquivoLicenca = Server.MapPath(lCobreBemXConfigPath + lLicenseFile);

            //Checks if the file exists
            if(lAccount.ArquivoLicenca == null)
            {
                //If failue, then show message to user
                string gMessage = string.Format(GetLocalResourceObject("LicenseFileNotFound").ToString(), Server.MapPath(lCobreBemXConfigPath + lLicenseFile));
                MasterPage.JavaScriptAlert(gMessage, 0);
                return false;
            }

            //Else, continue with files generation/call methods to do so
            //Account configurations
            //Get Scheduled Paytmenet File last record
            DataFieldCollection lWhereMT = new DataFieldCollection();
            lWhereMT.Add(DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._BK_ID, pPayeeData["BK_ID"]);
            lWhereMT.Add(DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._CED_ID, pPayeeData["CED_ID"]);
            DataBase lDatabase = DataObjects.Instance.CreateDatabase(LocalInstance.ConnectionInfo);

            lAccount.CodigoAgencia = pPayeeData["CED_AGENCY"].ToString();
            lAccount.NumeroContaCorrente = pPayeeData["CED_CC"].ToString();
            lAccount.CodigoCedente = pPayeeData["CED_CODCEDENTE"].ToString();
            // A CED_FATORVCTO above zero sets NaoUsarFatorVencimento. An empty value throws in
            // GetInt, and nothing in this method catches it.
            lAccount.NaoUsarFatorVencimento = GetInt(pPayeeData, "CED_FATORVCTO") > 0;
            lAccount.OutroDadoConfiguracao1 = pPayeeData["CED_OBS01"].ToString();
            lAccount.OutroDadoConfiguracao2 = pPayeeData["CED_OBS02"].ToString();
            // The start is a run of zeros as long as the end value, so CED_FIMNOSSONUMERO 99999
            // gives the range 00000 to 99999.
            lAccount.InicioNossoNumero = GetZeros(pPayeeData["CED_FIMNOSSONUMERO"].ToString().Length);
            lAccount.FimNossoNumero = pPayeeData["CED_FIMNOSSONUMERO"].ToString();

            //Bank Statement
            CobreBemX.IArquivoRemessa lFile = lAccount.ArquivoRemessa;
            lFile.Diretorio = lDbFilePath;
            lFile.Layout = lOutputFormat;
            lFile.Arquivo = lDbFilename;
            // Sequence from GetNextSeqSPFM for this BK_ID and CED_ID, also stored as _SPFM_SEQ in
            // the header below.
            lFile.Sequencia = System.Convert.ToInt32(DataObjects.WebAdminExternalInterfaces.ScheduledPaymentsFileMt.GetNextSeqSPFM(lDatabase, lWhereMT));

            lColsValues.Add(DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._BK_ID, pPayeeData["BK_ID"]);
            lColsValues.Add(DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._CED_ID, pPayeeData["CED_ID"]);
            lColsValues.Add(DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_FILENAME, lDbFilename);
            lColsValues.Add(DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_FILELAYOUT, lOutputFormat);
            lColsValues.Add(DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_FOLDERNAME, lDbFilePath);
            lColsValues.Add(DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_RECORDQTY, pPendencies.Count);
            lColsValues.Add(DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_STATUS, "P");
            lColsValues.Add(DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_REGUSER, SessionUser.TruncName);
            lColsValues.Add(DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_SEQ, lFile.Sequencia);

            CobreBemX.IDocumentosCobranca lDocumentos = lAccount.DocumentosCobranca;
            foreach (DataRow lPending in pPendencies)
            {
                //Generates Header
                CobreBemX.IDocumentoCobranca lDocument = lDocumentos.Add;

                lDocument.NomeSacado = lPending["PRV_SHORTDESC"].ToString();
                lDocument.CPFSacado = lPending["PRV_DOCUMENT"].ToString();
                lDocument.EnderecoSacado = lPending["PRVADD_ADDRESS_ADDNBR_ADDCOMP"].ToString();
                lDocument.BairroSacado = lPending["PRVADD_DISTRICT"].ToString();
                lDocument.CidadeSacado = lPending["PRVADD_CITY"].ToString();
                lDocument.EstadoSacado = lPending["ST_CODE"].ToString();
                lDocument.CepSacado = lPending["PRVADD_ZIP"].ToString();
                // CobreBemX receives both dates as dd/MM/yyyy text; ToString with a custom format
                // puts the current culture's date separator in place of the slashes.
                lDocument.DataDocumento = Convert.ToDateTime(lPending["SP_DTPROCESS"]).ToString("dd/MM/yyyy");
                lDocument.DataVencimento = Convert.ToDateTime(lPending["SP_DTVCTO"]).ToString("dd/MM/yyyy");
                lDocument.NumeroDocumento = lPending["ROM_RECEIPTNBR"].ToString();

                double lValorBruto = 0;
                // Same value rule as GenerateFileV2, but computed in double through GetDouble,
                // which throws on an empty SP_VALORBOLETO or SP_DELIVERYTAX where GetDecimal would
                // return zero.
                if (lDefaultExtraValue.Equals("1"))
                    lValorBruto = GetDouble(lPending, "SP_VALUE");
                else
                    lValorBruto = GetDouble(lPending, "SP_VALUE") + GetDouble(lPending, "SP_VALORBOLETO") + ( GetDouble(lPending, "SP_DELIVERYTAX") );

                lSPFP_VALUE += lValorBruto;
                lDocument.ValorDocumento = lValorBruto;

                lDocument.NossoNumero = lPending["SP_NN"].ToString();

                //Generates Detail
                

                CobreBemX.IPadroesBoleto lModel = lDocument.PadroesBoleto;

                if (SystemParameters.USEATTDESCONBILLET == "1") // if 1 attendance, if not 0
                {
                    DataRow
                        lPrevBillet = GetBilletAttendance(lPending);

                    if (lPrevBillet != null) // if not null previous billet
                        lModel.InstrucoesCaixa = GenerateInstructionAttendance(lPending, lPrevBillet, lInstructionOption);
                    else
                        lModel.InstrucoesCaixa = GenerateInstruction(lPending, lInstructionOption);
                }
                else {
                    lModel.InstrucoesCaixa = GenerateInstruction(lPending, lInstructionOption);
                }

                if (pPayeeData["CED_HASPARTICULARCONTRACT"] == DBNull.Value || DataObjects.Extensions.DBToDecimal(pPayeeData["CED_HASPARTICULARCONTRACT"]) == new decimal(0))
                {
                    if (lPending["SP_PENALTYTYPE"].ToString().Equals("0"))
                        lDocument.ValorMultaAtraso = GetDouble(lPending, "SP_PENALTYAMNT");
                    else
                        lDocument.PercentualMultaAtraso = GetDouble(lPending, "SP_PENALTYAMNT");

                    if (lPending["SP_INTERESTTYPE"].ToString().Equals("0"))
                        lDocument.ValorJurosDiaAtraso = GetDouble(lPending, "SP_INTERESTAMNT") / 30; //30 days = 1 month 
                    else
                        lDocument.PercentualJurosDiaAtraso = GetDouble(lPending, "SP_INTERESTAMNT") / 30; //30 days = 1 month 
                }
                
                // With CHANGEDELIVERYFIELDS 0 the command follows the 1, 2, 6 rule of
                // GenerateFileV2. With any other value, the document and _SPFD_COMMAND keep 1, and
                // an inactive row is marked only through liProtocolAction 2. That value goes into
                // DetailP.Action and reaches the file when a custom layout writes
                // codmovimentoremessa.
                int lAction = 1;
                int liProtocolAction = 1;
                string lProtocolExtraValue = SystemParameters.CHANGEDELIVERYFIELDS;

                if (lProtocolExtraValue == "0")
                {
                    if (lPending["SP_STATUS"].ToString().Equals("I"))
                        lAction = 2;
                    else if (DataObjects.WebAdminExternalInterfaces.ScheduledPaymentsFileDt.ExistsCreatingFile(LocalInstance.ConnectionInfo, GetDouble(lPending, "SP_ID")))
                        lAction = 6;

                    lDocument.AcaoCobrancaRemessa = lAction.ToString().PadLeft(2, '0');
                } else
                {
                    if (lPending["SP_STATUS"].ToString().Equals("I"))
                    {
                        liProtocolAction = 2;
                        lAction = 1;
                    }

                    lDocument.AcaoCobrancaRemessa = lAction.ToString().PadLeft(2, '0');
                }


                //Prepare array for registering information
                DataFieldCollection lRowValues = new DataFieldCollection();
                lRowValues.Add(
                    DataObjects.TableDefinitions.ScheduledPaymentsFileDtTd._SP_ID,
                    GetDouble(lPending, "SP_ID"));
                lRowValues.Add(
                    DataObjects.TableDefinitions.ScheduledPaymentsFileDtTd._SPFD_STATUS,
                    "A");
                lRowValues.Add(
                    DataObjects.TableDefinitions.ScheduledPaymentsFileDtTd._SPFD_REGDATE,
                    DateTime.Now);
                lRowValues.Add(
                    DataObjects.TableDefinitions.ScheduledPaymentsFileDtTd._SPFD_REGUSER,
                    SessionUser.TruncName);
                lRowValues.Add(
                    DataObjects.TableDefinitions.ScheduledPaymentsFileDtTd._SPFD_COMMAND,
                    lAction);

                lArrayRowValues.Add(lRowValues);

                // Batches of 150 as in GenerateFileV2, but Save gets no transaction here, so a
                // batch saved before a later failure stays in the database.
                if (lArrayRowValues.Count == 150)
                {
                    lRegDate = DateTime.Now;

                    if (lSPFMId > 0 && !lColsValues.Keys.Contains(DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_ID))
                    {
                        lColsValues.Add(
                        DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_ID,
                        lSPFMId);
                        lColsValues.Add(
                        DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._FL_UPDONLYSTATUS,
                        0);
                    }

                    if (!lColsValues.Keys.Contains(DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_TOTALAMOUNT))
                    {
                        lColsValues.Add(DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_TOTALAMOUNT, lSPFP_VALUE);
                    }
                    else
                    {
                        lColsValues[DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_TOTALAMOUNT] = lSPFP_VALUE;
                    }

                    if (!lColsValues.Keys.Contains(DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_CREATIONDATE))
                    {
                        lColsValues.Add(DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_CREATIONDATE, lRegDate);
                    }
                    else
                    {
                        lColsValues[DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_CREATIONDATE] = lRegDate;
                    }

                    if (!lColsValues.Keys.Contains(DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_REGDATE))
                    {
                        lColsValues.Add(DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_REGDATE, lRegDate);
                    }
                    else
                    {
                        lColsValues[DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_REGDATE] = lRegDate;
                    }

                    //Save File Register
                    lOpResult = DataObjects.WebAdminExternalInterfaces.ScheduledPaymentsFileMt.Save(lColsValues, lArrayRowValues, LocalInstance.ConnectionInfo);

                    if (!lOpResult.IsValid)
                    {
                        //If failue, then show message to user
                        string lMessage = string.Format(GetLocalResourceObject("Failure").ToString(), "Erro ao salvar arquivo");
                        MasterPage.JavaScriptAlert(lMessage, 0);
                        return false;
                    }

                    //Record the File Control Registering seq (or ID)
                    lSPFMId = (Convert.ToInt32(lOpResult.ReturnObject));

                    lArrayRowValues.Clear();
                }

                // Captured per row in the same order as the documents, which the custom-layout
                // pass relies on when it pairs detail lines with rows by position.
                lDetailInformation = new DetailP();
                lDetailInformation.Action = liProtocolAction.ToString();
                lDetailInformation.NossoNumero = lDocument.NossoNumero;
                // The penalty text has two decimals and no separator, so 2.50 becomes
                // "250", ready for a zero-padded numeric field.
                lDetailInformation.PenaltyAmnt = lDocument.ValorMultaAtraso.ToString("0.00", CultureInfo.InvariantCulture).Replace(".", "");
                lDetailPArray.Add(lDetailInformation);

                lRecordQty += 1;
            }

            // Writes the remittance file configured on lFile into lDbFilePath; every step below
            // reads that file back from disk and rewrites it.
            lAccount.GravaArquivoRemessa();

            // For BK_ID 237 the file is rewritten so its last line has no trailing line break.
            if (pPayeeData["BK_ID"].ToString() == "237")
                ReleaseLastLine(lDbFilePath, lDbFilename);

            //CNAB400 modification
            //Get CNABCustom row from SystemParamter table
            DataObjects.OperationResult lCNABCustomResult = DataObjects.Select.SystemParameter(
                            "VTWEB",
                            "CNABCUSTOM_" + pPayeeData["CED_ID"].ToString(),
                             LocalInstance.ConnectionInfo);

            // The parameter name is CNABCUSTOM_ plus the CED_ID, such as CNABCUSTOM_12, and its
            // value is the path of a layout XML file; the rewrite runs only when that file exists.
            if (lCNABCustomResult.IsValid)
            {
                string lCNABCustomXMLPath = lCNABCustomResult.ReturnObject.ToString();
                if (File.Exists(lCNABCustomXMLPath))
                {
                    //Get Name for Cnab400 XML file
                    string lCNABFileName = Path.GetFileName(lCNABCustomXMLPath);

                    //Declare 3 variables that can be changed
                    string lCNABCustomNossoNumero = "0";
                    string lCNABCustomAcaoCodigoRemessa = "0";
                    string lCNABCustomPenaltyAmnt = "0";

                    //Get CNAB400 model class
                    CNABCustom lCustomFile = new CNABCustom(lDbFilename, lCNABFileName);
                    // CNABCustom receives the output filename and the XML file name; each entry of
                    // its FieldData supplies the Group, Id, Start, Length, Value and optional
                    // FirstChar used below.
                    string lCurrentFilePath = Path.Combine(lDbFilePath, lDbFilename);
                    FileInfo lCurrentFiles = new FileInfo(lCurrentFilePath);
                    string lCurrentLine = "";
                    // All lines are loaded into memory, changed field by field, and written back
                    // once after the last layout entry.
                    var lLines = new List<string>(File.ReadAllLines(lCurrentFilePath));

                    foreach (CNABCustom.DeliveryFields lCustomFindings in lCustomFile.FieldData)
                    {
                        lGridRow = 0; //Reset Loop
                        //Check if this cnab400 file is for Header, Trailler or Other (DETAIL)

                        if (lCustomFindings.Group == "HeaderArquivo")
                        {
                            string lTempLine1 = string.Empty;
                            int lTempI = 0;
                            lCurrentLine = lLines[lTempI].ToString();

                            // Remove(Start, Length) followed by Insert(Start, text) keeps the line
                            // width only when the text has exactly Length characters; Start 10,
                            // Length 3 and text 12345 push every later column two places right.
                            // The horageracaoarquivo field gets the current time as HHmmss.
                            if(lCustomFindings.Id == "horageracaoarquivo")
                                lTempLine1 = lCurrentLine.Remove(lCustomFindings.Start, lCustomFindings.Length).Insert(lCustomFindings.Start, DateTime.Now.ToString("HHmmss"));
                            else
                                lTempLine1 = lCurrentLine.Remove(lCustomFindings.Start, lCustomFindings.Length).Insert(lCustomFindings.Start, lCustomFindings.Value);

                            lLines[lTempI] = lTempLine1;
                        } else if (lCustomFindings.Group == "HeaderLote")
                        {
                            string lTempLine2 = string.Empty;
                            int lTempI = 1;
                            lCurrentLine = lLines[lTempI].ToString();

                            // datagravacaoarqremessa gets the current date as ddMMyyyy; every
                            // other field in this group takes the static Value.
                            if(lCustomFindings.Id == "datagravacaoarqremessa")
                                lTempLine2 = lCurrentLine.Remove(lCustomFindings.Start, lCustomFindings.Length).Insert(lCustomFindings.Start, DateTime.Now.ToString("ddMMyyyy"));
                            else
                                lTempLine2 = lCurrentLine.Remove(lCustomFindings.Start, lCustomFindings.Length).Insert(lCustomFindings.Start, lCustomFindings.Value);

                            lLines[lTempI] = lTempLine2;
                            
                        } else if (lCustomFindings.Group == "InicioLote")
                        {
                            string lTempLine3 = string.Empty;
                            int lTempI = 2;
                            lCurrentLine = lLines[lTempI].ToString();
                            lTempLine3 = lCurrentLine.Remove(lCustomFindings.Start, lCustomFindings.Length).Insert(lCustomFindings.Start, lCustomFindings.Value);
                            lLines[lTempI] = lTempLine3;

                        } else if (lCustomFindings.Group == "DetailP")
                        {
                            //If BK is 33 detail record is identified by P on column 14 of the file, or by 1 as first character
                            if (pPayeeData["BK_ID"].ToString() == "33")
                            {
                                // For BK_ID 33, each line with P at index 13, and each other line
                                // starting with 1, takes the next DetailP in order. The file
                                // therefore needs no more such lines than pending rows, and a line
                                // shorter than 14 characters makes Substring throw.
                                for (int j = 0; j < lLines.Count; j++)
                                {
                                    if (lLines[j].Substring(13, 1) == "P")
                                    {
                                        if (lDetailPArray != null)
                                        {
                                            lCNABCustomNossoNumero = lDetailPArray[lGridRow].NossoNumero;
                                            lCNABCustomAcaoCodigoRemessa = lDetailPArray[lGridRow].Action;

                                            lGridRow += 1;
                                        }

                                        string lTempLine = string.Empty;

                                        //If has something to change
                                        //NossoNumero
                                        if (lCustomFindings.Id == "nossonumero")
                                        {
                                            // The check digit from Module11Base9 is appended and
                                            // the result zero-padded to the field length; if it
                                            // returned 5 for 1234, a Length of 8 would give
                                            // 00012345.
                                            int lNossoNumeroBase9 = 0;

                                            //Calculates modulo 9 for lCNABCustomNossoNumero variable
                                            lNossoNumeroBase9 = DataObjects.Module11.Module11Base9(lCNABCustomNossoNumero);

                                            //Adds the modulo 9 value
                                            lTempLine = lLines[j].ToString().Remove(lCustomFindings.Start, lCustomFindings.Length).Insert(lCustomFindings.Start, 
                                                (lCNABCustomNossoNumero + lNossoNumeroBase9.ToString()).PadLeft(lCustomFindings.Length, '0'));
                                        }
                                        else if (lCustomFindings.Id == "numerocontacorrente")
                                        {
                                            // The account keeps its digits without the hyphen and
                                            // is zero-padded, so 12345-6 in a 10-column field
                                            // gives 0000123456.
                                            string lCurrentAccount = lAccount.NumeroContaCorrente.Replace("-", "");
                                            //ContaCorrente

                                            lTempLine = lLines[j].ToString().Remove(lCustomFindings.Start, lCustomFindings.Length).Insert(lCustomFindings.Start, lCurrentAccount.PadLeft(lCustomFindings.Length, '0'));
                                        }
                                        else if (lCustomFindings.Id == "codmovimentoremessa")
                                        {
                                            //ActionCode
                                            lTempLine = lLines[j].ToString().Remove(lCustomFindings.Start, lCustomFindings.Length).Insert(lCustomFindings.Start, lCNABCustomAcaoCodigoRemessa.PadLeft(lCustomFindings.Length, '0'));
                                        } else //Default Value Replace
                                            lTempLine = lLines[j].ToString().Remove(lCustomFindings.Start, lCustomFindings.Length).Insert(lCustomFindings.Start, lCustomFindings.Value);
                                        
                                        //Replaces actual "line" with the new value
                                        //If had a change, then replaces with the new one
                                        //else replaces with the old one
                                        lLines[j] = lTempLine;
                                    }
                                    else if (lLines[j].Substring(0, 1) == "1")
                                    {
                                        if (lDetailPArray != null)
                                        {
                                            lCNABCustomNossoNumero = lDetailPArray[lGridRow].NossoNumero;
                                            lCNABCustomAcaoCodigoRemessa = lDetailPArray[lGridRow].Action;
                                            // Lines starting with 1 also pick up the penalty text,
                                            // which in this BK_ID 33 path is written only for a
                                            // multa field on those lines.
                                            lCNABCustomPenaltyAmnt = lDetailPArray[lGridRow].PenaltyAmnt;

                                            lGridRow += 1;
                                        }

                                        string lTempLine = string.Empty;

                                        //If has something to change
                                        //NossoNumero
                                        if (lCustomFindings.Id == "nossonumero")
                                        {
                                            int lNossoNumeroBase9 = 0;

                                            //Calculates modulo 9 for lCNABCustomNossoNumero variable
                                            lNossoNumeroBase9 = DataObjects.Module11.Module11Base9(lCNABCustomNossoNumero);

                                            //Adds the modulo 9 value
                                            lTempLine = lLines[j].ToString().Remove(lCustomFindings.Start, lCustomFindings.Length).Insert(lCustomFindings.Start,
                                                (lCNABCustomNossoNumero + lNossoNumeroBase9.ToString()).PadLeft(lCustomFindings.Length, '0'));
                                        }
                                        else if (lCustomFindings.Id == "codmovimentoremessa")
                                        {
                                            //ActionCode
                                            lTempLine = lLines[j].ToString().Remove(lCustomFindings.Start, lCustomFindings.Length).Insert(lCustomFindings.Start, lCNABCustomAcaoCodigoRemessa.PadLeft(lCustomFindings.Length, '0'));
                                        }
                                        else if (lCustomFindings.Id == "multa")
                                        {
                                            //Penalty Amount
                                            lTempLine = lLines[j].ToString().Remove(lCustomFindings.Start, lCustomFindings.Length).Insert(lCustomFindings.Start, lCNABCustomPenaltyAmnt.PadLeft(lCustomFindings.Length, '0'));
                                        }
                                        else //Default Value Replace
                                            lTempLine = lLines[j].ToString().Remove(lCustomFindings.Start, lCustomFindings.Length).Insert(lCustomFindings.Start, lCustomFindings.Value);

                                        //Replaces actual "line" with the new value
                                        lLines[j] = lTempLine;
                                    }
                                }
                            } else if (lOutputFormat == "CNAB400")
                            {
                                //Else, if its CNAB400
                                if (pPayeeData["BK_ID"].ToString() == "41")
                                {
                                    // For BK_ID 41, lCurrentCounter counts matching lines, and
                                    // only the even ones (0, 2, 4) take the next DetailP. Each
                                    // pending row therefore spans two consecutive matching lines,
                                    // and the odd line reuses the values of the line before it.
                                    int lCurrentCounter = 0;
                                    for (int j = 0; j < lLines.Count; j++)
                                    {
                                        // An empty FirstChar selects lines starting with 1;
                                        // otherwise lines starting with FirstChar are selected. An
                                        // empty line makes Substring(0, 1) throw.
                                        if ((string.IsNullOrEmpty(lCustomFindings.FirstChar) && lLines[j].Substring(0, 1) == "1") ||
                                            (!string.IsNullOrEmpty(lCustomFindings.FirstChar) && lLines[j].Substring(0, 1) == lCustomFindings.FirstChar) )
                                        {
                                            //Set OK flag
                                            bool lOK = true;

                                            if (lDetailPArray != null)
                                            {
                                                if( (lCurrentCounter % 2) == 0)
                                                {
                                                    lCNABCustomNossoNumero = lDetailPArray[lGridRow].NossoNumero;
                                                    lCNABCustomAcaoCodigoRemessa = lDetailPArray[lGridRow].Action;
                                                    lCNABCustomPenaltyAmnt = lDetailPArray[lGridRow].PenaltyAmnt;
                                                    lGridRow += 1;
                                                    
                                                } 
                                            }

                                            string lTempLine = string.Empty;

                                            //If has something to change
                                            //NossoNumero
                                            if (lCustomFindings.Id == "nossonumero" && lOK)
                                            {
                                                int lNossoNumeroBase9 = 0;

                                                //Calculates modulo 9 for lCNABCustomNossoNumero variable
                                                lNossoNumeroBase9 = DataObjects.Module11.Module11Base9(lCNABCustomNossoNumero);

                                                //Adds the modulo 9 value
                                                lTempLine = lLines[j].ToString().Remove(lCustomFindings.Start, lCustomFindings.Length).Insert(lCustomFindings.Start,
                                                    (lCNABCustomNossoNumero + lNossoNumeroBase9.ToString()).PadLeft(lCustomFindings.Length, '0'));
                                            }
                                            else if (lCustomFindings.Id == "codmovimentoremessa" && lOK)
                                            {
                                                //ActionCode
                                                lTempLine = lLines[j].ToString().Remove(lCustomFindings.Start, lCustomFindings.Length).Insert(lCustomFindings.Start, lCNABCustomAcaoCodigoRemessa.PadLeft(lCustomFindings.Length, '0'));
                                            }
                                            else if (lCustomFindings.Id == "multa" && lOK)
                                            {
                                                //Penalty Amount
                                                lTempLine = lLines[j].ToString().Remove(lCustomFindings.Start, lCustomFindings.Length).Insert(lCustomFindings.Start, lCNABCustomPenaltyAmnt.PadLeft(lCustomFindings.Length, '0'));
                                            }
                                            else //Default Value Replace
                                                lTempLine = lLines[j].ToString().Remove(lCustomFindings.Start, lCustomFindings.Length).Insert(lCustomFindings.Start, lCustomFindings.Value);

                                            //Replaces actual "line" with the new value
                                            //If had a change, then replaces with the new one
                                            //else replaces with the old one
                                            lLines[j] = lTempLine;

                                            lCurrentCounter++;
                                        }
                                    }
                                } //Else, if CNAB400 for another bank
                                else
                                {
                                    for (int j = 0; j < lLines.Count; j++)
                                    {
                                        if ((string.IsNullOrEmpty(lCustomFindings.FirstChar) && lLines[j].Substring(0, 1) == "1") ||
                                            (!string.IsNullOrEmpty(lCustomFindings.FirstChar) && lLines[j].Substring(0, 1) == lCustomFindings.FirstChar))
                                        {
                                            //Set OK flag
                                            bool lOK = true;

                                            if (lDetailPArray != null)
                                            {
                                                // Once lGridRow reaches the DetailP count, lOK false
                                                // makes the remaining matching lines take the static
                                                // Value instead of per-row data.
                                                if(lGridRow < lDetailPArray.Count())
                                                {
                                                    lCNABCustomNossoNumero = lDetailPArray[lGridRow].NossoNumero;
                                                    lCNABCustomAcaoCodigoRemessa = lDetailPArray[lGridRow].Action;
                                                    lCNABCustomPenaltyAmnt = lDetailPArray[lGridRow].PenaltyAmnt;
                                                    lGridRow += 1;

                                                } else
                                                    lOK = false;
                                                
                                            }

                                            string lTempLine = string.Empty;

                                            //If has something to change
                                            //NossoNumero
                                            if (lCustomFindings.Id == "nossonumero" && lOK)
                                            {
                                                int lNossoNumeroBase9 = 0;

                                                //Calculates modulo 9 for lCNABCustomNossoNumero variable
                                                lNossoNumeroBase9 = DataObjects.Module11.Module11Base9(lCNABCustomNossoNumero);

                                                //Adds the modulo 9 value
                                                lTempLine = lLines[j].ToString().Remove(lCustomFindings.Start, lCustomFindings.Length).Insert(lCustomFindings.Start,
                                                    (lCNABCustomNossoNumero + lNossoNumeroBase9.ToString()).PadLeft(lCustomFindings.Length, '0'));
                                            }
                                            else if (lCustomFindings.Id == "codmovimentoremessa" && lOK)
                                            {
                                                //ActionCode
                                                lTempLine = lLines[j].ToString().Remove(lCustomFindings.Start, lCustomFindings.Length).Insert(lCustomFindings.Start, lCNABCustomAcaoCodigoRemessa.PadLeft(lCustomFindings.Length, '0'));
                                            }
                                            else if (lCustomFindings.Id == "multa" && lOK)
                                            {
                                                //Penalty Amount
                                                lTempLine = lLines[j].ToString().Remove(lCustomFindings.Start, lCustomFindings.Length).Insert(lCustomFindings.Start, lCNABCustomPenaltyAmnt.PadLeft(lCustomFindings.Length, '0'));
                                            }
                                            else //Default Value Replace
                                                lTempLine = lLines[j].ToString().Remove(lCustomFindings.Start, lCustomFindings.Length).Insert(lCustomFindings.Start, lCustomFindings.Value);

                                            //Replaces actual "line" with the new value
                                            //If had a change, then replaces with the new one
                                            //else replaces with the old one
                                            lLines[j] = lTempLine;
                                        }
                                    }
                                }
                            } else
                            {
                                //If other format than CNAB400, record is identified by P on column 14 of file
                                for (int j = 0; j < lLines.Count; j++)
                                {
                                    // Formats other than CNAB400 mark detail P lines by the letter
                                    // at index 13; each such line takes the next DetailP in order.
                                    if (lLines[j].Substring(13, 1) == "P")
                                    {
                                        if (lDetailPArray != null)
                                        {
                                            lCNABCustomNossoNumero = lDetailPArray[lGridRow].NossoNumero;
                                            lCNABCustomAcaoCodigoRemessa = lDetailPArray[lGridRow].Action;

                                            lGridRow += 1;
                                        }

                                        string lTempLine = string.Empty;

                                        //If has something to change
                                        //NossoNumero
                                        if (lCustomFindings.Id == "nossonumero")
                                        {
                                            int lNossoNumeroBase9 = 0;

                                            //Calculates modulo 9 for lCNABCustomNossoNumero variable
                                            lNossoNumeroBase9 = DataObjects.Module11.Module11Base9(lCNABCustomNossoNumero);

                                            //Adds the modulo 9 value
                                            lTempLine = lLines[j].ToString().Remove(lCustomFindings.Start, lCustomFindings.Length).Insert(lCustomFindings.Start,
                                                (lCNABCustomNossoNumero + lNossoNumeroBase9.ToString()).PadLeft(lCustomFindings.Length, '0'));
                                        }
                                        else if (lCustomFindings.Id == "numerocontacorrente")
                                        {
                                            string lCurrentAccount = lAccount.NumeroContaCorrente.Replace("-", "");
                                            //ContaCorrente

                                            lTempLine = lLines[j].ToString().Remove(lCustomFindings.Start, lCustomFindings.Length).Insert(lCustomFindings.Start, lCurrentAccount.PadLeft(lCustomFindings.Length, '0'));
                                        }
                                        else if (lCustomFindings.Id == "codmovimentoremessa")
                                        {
                                            //ActionCode
                                            lTempLine = lLines[j].ToString().Remove(lCustomFindings.Start, lCustomFindings.Length).Insert(lCustomFindings.Start, lCNABCustomAcaoCodigoRemessa.PadLeft(lCustomFindings.Length, '0'));
                                        }
                                        else //Default Value Replace
                                            lTempLine = lLines[j].ToString().Remove(lCustomFindings.Start, lCustomFindings.Length).Insert(lCustomFindings.Start, lCustomFindings.Value);

                                        //Replaces actual "line" with the new value
                                        //If had a change, then replaces with the new one
                                        //else replaces with the old one
                                        lLines[j] = lTempLine;
                                    }
                                }
                            }
                        } else if (lCustomFindings.Group == "DetailQ")
                        {
                            //If BK is 33
                            if (pPayeeData["BK_ID"].ToString() == "33")
                            {
                                // For BK_ID 33, Q lines start again from the first DetailP because
                                // lGridRow was reset for this field, and they take the action
                                // codes in order.
                                for (int j = 0; j < lLines.Count; j++)
                                {
                                    if (lLines[j].Substring(13, 1) == "Q")
                                    {
                                        if (lDetailPArray != null)
                                        {
                                            lCNABCustomNossoNumero = lDetailPArray[lGridRow].NossoNumero;
                                            lCNABCustomAcaoCodigoRemessa = lDetailPArray[lGridRow].Action;

                                            lGridRow += 1;
                                        }
                                        
                                        string lTempLine = string.Empty;
                                        
                                        //If has something to change
                                        //ActionCode
                                        if (lCustomFindings.Id == "codmovimentoremessa")
                                        {
                                            //ActionCode
                                            lTempLine = lLines[j].ToString().Remove(lCustomFindings.Start, lCustomFindings.Length).Insert(lCustomFindings.Start, lCNABCustomAcaoCodigoRemessa.PadLeft(lCustomFindings.Length, '0'));
                                        }
                                        else //Default Value Replace
                                            lTempLine = lLines[j].ToString().Remove(lCustomFindings.Start, lCustomFindings.Length).Insert(lCustomFindings.Start, lCustomFindings.Value);

                                        //Replaces actual "line" with the new value
                                        //If had a change, then replaces with the new one
                                        //else replaces with the old one
                                        lLines[j] = lTempLine;
                                    } else
                                    {
                                        // Lines that are not Q records but start with 7 or 2 get
                                        // the static Value at the same position, whatever the
                                        // field Id.
                                        string lTempLine = string.Empty;

                                        //Check if exists a pattern like ex. 7130305
                                        if (lLines[j].Substring(0, 1) == "7")
                                        {
                                            //Replace for new static code
                                            lTempLine = lLines[j].ToString().Remove(lCustomFindings.Start, lCustomFindings.Length).Insert(lCustomFindings.Start, lCustomFindings.Value);

                                            lLines[j] = lTempLine;

                                            //Replaces actual "line" with the new value
                                            //If had a change, then replaces with the new one
                                            //else replaces with the old one
                                        } else if (lLines[j].Substring(0, 1) == "2")
                                        {
                                            //Replace for new static code
                                            lTempLine = lLines[j].ToString().Remove(lCustomFindings.Start, lCustomFindings.Length).Insert(lCustomFindings.Start, lCustomFindings.Value);

                                            lLines[j] = lTempLine;

                                        }
                                    }
                                }
                            } else if (lOutputFormat == "CNAB400")
                            {
                                for (int j = 0; j < lLines.Count; j++)
                                {
                                    // For CNAB400 the default detail Q marker is a leading 2,
                                    // which FirstChar can replace.
                                    if ((string.IsNullOrEmpty(lCustomFindings.FirstChar) && lLines[j].Substring(0, 1) == "2") ||
                                            (!string.IsNullOrEmpty(lCustomFindings.FirstChar) && lLines[j].Substring(0, 1) == lCustomFindings.FirstChar))
                                    {
                                        //Set OK flag
                                        bool lOK = true;

                                        if (lDetailPArray != null)
                                        {
                                            if (lGridRow < lDetailPArray.Count())
                                            {
                                                
                                                lCNABCustomNossoNumero = lDetailPArray[lGridRow].NossoNumero;
                                                lCNABCustomAcaoCodigoRemessa = lDetailPArray[lGridRow].Action;
                                                lCNABCustomPenaltyAmnt = lDetailPArray[lGridRow].PenaltyAmnt;
                                                lGridRow += 1;

                                            }
                                            else
                                                lOK = false;
                                            
                                        }

                                        string lTempLine = string.Empty;

                                        //If has something to change
                                        //NossoNumero
                                        if (lCustomFindings.Id == "nossonumero" && lOK)
                                        {
                                            int lNossoNumeroBase9 = 0;

                                            //Calculates modulo 9 for lCNABCustomNossoNumero variable
                                            lNossoNumeroBase9 = DataObjects.Module11.Module11Base9(lCNABCustomNossoNumero);

                                            //Adds the modulo 9 value
                                            lTempLine = lLines[j].ToString().Remove(lCustomFindings.Start, lCustomFindings.Length).Insert(lCustomFindings.Start,
                                                (lCNABCustomNossoNumero + lNossoNumeroBase9.ToString()).PadLeft(lCustomFindings.Length, '0'));
                                        }
                                        else if (lCustomFindings.Id == "codmovimentoremessa" && lOK)
                                        {
                                            //ActionCode
                                            lTempLine = lLines[j].ToString().Remove(lCustomFindings.Start, lCustomFindings.Length).Insert(lCustomFindings.Start, lCNABCustomAcaoCodigoRemessa.PadLeft(lCustomFindings.Length, '0'));
                                        }
                                        else if (lCustomFindings.Id == "multa" && lOK)
                                        {
                                            //Penalty Amount
                                            lTempLine = lLines[j].ToString().Remove(lCustomFindings.Start, lCustomFindings.Length).Insert(lCustomFindings.Start, lCNABCustomPenaltyAmnt.PadLeft(lCustomFindings.Length, '0'));
                                        }
                                        else //Default Value Replace
                                            lTempLine = lLines[j].ToString().Remove(lCustomFindings.Start, lCustomFindings.Length).Insert(lCustomFindings.Start, lCustomFindings.Value);

                                        //Replaces actual "line" with the new value
                                        //If had a change, then replaces with the new one
                                        //else replaces with the old one
                                        lLines[j] = lTempLine;
                                    }
                                }
                            } else //else other format than CNAB400
                            {
                                for (int j = 0; j < lLines.Count; j++)
                                {
                                    if (lLines[j].Substring(13, 1) == "Q")
                                    {
                                        if (lDetailPArray != null)
                                        {
                                            lCNABCustomNossoNumero = lDetailPArray[lGridRow].NossoNumero;
                                            lCNABCustomAcaoCodigoRemessa = lDetailPArray[lGridRow].Action;

                                            lGridRow += 1;
                                        }

                                        string lTempLine = string.Empty;

                                        //If has something to change
                                        //ActionCode
                                        if (lCustomFindings.Id == "codmovimentoremessa")
                                        {
                                            //ActionCode
                                            lTempLine = lLines[j].ToString().Remove(lCustomFindings.Start, lCustomFindings.Length).Insert(lCustomFindings.Start, lCNABCustomAcaoCodigoRemessa.PadLeft(lCustomFindings.Length, '0'));
                                        } else //Default Value Replace
                                            lTempLine = lLines[j].ToString().Remove(lCustomFindings.Start, lCustomFindings.Length).Insert(lCustomFindings.Start, lCustomFindings.Value);

                                        //Replaces actual "line" with the new value
                                        //If had a change, then replaces with the new one
                                        //else replaces with the old one
                                        lLines[j] = lTempLine;
                                    }
                                }
                            }
                        }
                        else if (lCustomFindings.Group == "DetailR")
                        {
                            if (lOutputFormat == "CNAB400")
                            {
                                for (int j = 0; j < lLines.Count; j++)
                                {
                                    // For CNAB400 the default detail R marker is a leading 3,
                                    // which FirstChar can replace.
                                    if ((string.IsNullOrEmpty(lCustomFindings.FirstChar) && lLines[j].Substring(0, 1) == "3") ||
                                        (!string.IsNullOrEmpty(lCustomFindings.FirstChar) && lLines[j].Substring(0, 1) == lCustomFindings.FirstChar))
                                    {
                                        //Set OK flag
                                        bool lOK = true;

                                        if (lDetailPArray != null)
                                        {
                                            if (lGridRow < lDetailPArray.Count())
                                            {
                                                lCNABCustomNossoNumero = lDetailPArray[lGridRow].NossoNumero;
                                                lCNABCustomAcaoCodigoRemessa = lDetailPArray[lGridRow].Action;
                                                lGridRow += 1;

                                            }
                                            else
                                                lOK = false;
                                           
                                        }

                                        string lTempLine = string.Empty;

                                        //If has something to change
                                        //ActionCode
                                        if (lCustomFindings.Id == "codmovimentoremessa" && lOK)
                                        {
                                            //ActionCode
                                            lTempLine = lLines[j].ToString().Remove(lCustomFindings.Start, lCustomFindings.Length).Insert(lCustomFindings.Start, lCNABCustomAcaoCodigoRemessa.PadLeft(lCustomFindings.Length, '0'));
                                        }
                                        else //Default Value Replace
                                            lTempLine = lLines[j].ToString().Remove(lCustomFindings.Start, lCustomFindings.Length).Insert(lCustomFindings.Start, lCustomFindings.Value);

                                        //Replaces actual "line" with the new value
                                        //If had a change, then replaces with the new one
                                        //else replaces with the old one
                                        lLines[j] = lTempLine;
                                    }
                                }
                            } else //else other format than CNAB400
                            {
                                for (int j = 0; j < lLines.Count; j++)
                                {
                                    // Outside CNAB400, R records are found by the letter at index
                                    // 13, as P and Q records are.
                                    if (lLines[j].Substring(13, 1) == "R")
                                    {
                                        if (lDetailPArray != null)
                                        {
                                            lCNABCustomNossoNumero = lDetailPArray[lGridRow].NossoNumero;
                                            lCNABCustomAcaoCodigoRemessa = lDetailPArray[lGridRow].Action;

                                            lGridRow += 1;
                                        }

                                        string lTempLine = string.Empty;

                                        //If has something to change
                                        //ActionCode
                                        if (lCustomFindings.Id == "codmovimentoremessa")
                                        {
                                            //ActionCode
                                            lTempLine = lLines[j].ToString().Remove(lCustomFindings.Start, lCustomFindings.Length).Insert(lCustomFindings.Start, lCNABCustomAcaoCodigoRemessa.PadLeft(lCustomFindings.Length, '0'));
                                        }
                                        else //Default Value Replace
                                            lTempLine = lLines[j].ToString().Remove(lCustomFindings.Start, lCustomFindings.Length).Insert(lCustomFindings.Start, lCustomFindings.Value);

                                        //Replaces actual "line" with the new value
                                        //If had a change, then replaces with the new one
                                        //else replaces with the old one
                                        lLines[j] = lTempLine;
                                    }
                                }
                            }
                        } else if (lCustomFindings.Group == "FinalLote")
                        {
                            string lTempLine4 = string.Empty;
                            // FinalLote edits the third line from the end, so the file needs at
                            // least three lines.
                            int lTempI = lLines.Count - 3;
                            lCurrentLine = lLines[lTempI].ToString();

                            lTempLine4 = lCurrentLine.Remove(lCustomFindings.Start, lCustomFindings.Length).Insert(lCustomFindings.Start, lCustomFindings.Value);
                            lLines[lTempI] = lTempLine4;
                        } else if (lCustomFindings.Group == "TrailerLote")
                        {
                            string lTempLine5 = string.Empty;
                            int lTempI = lLines.Count - 2;
                            lCurrentLine = lLines[lTempI].ToString();

                            // lRecordQty is padded to six digits whatever the field Length: 42
                            // rows give 000042, and a Length other than 6 changes the line's
                            // width.
                            if (lCustomFindings.Id == "qtdtituloscobrancasimples")
                                lTempLine5 = lCurrentLine.Remove(lCustomFindings.Start, lCustomFindings.Length).Insert(lCustomFindings.Start, lRecordQty.ToString().PadLeft(6, '0'));
                            else
                                lTempLine5 = lCurrentLine.Remove(lCustomFindings.Start, lCustomFindings.Length).Insert(lCustomFindings.Start, lCustomFindings.Value);

                            lLines[lTempI] = lTempLine5;
                        } else if(lCustomFindings.Group == "TrailerArquivo")
                        {
                            string lTempLine6 = string.Empty;
                            int lTempI = lLines.Count - 1;
                            lCurrentLine = lLines[lTempI].ToString();

                            // Same count rule as the lot trailer, applied to the file's last line.
                            if (lCustomFindings.Id == "qtdtituloscobrancasimples")
                                lTempLine6 = lCurrentLine.Remove(lCustomFindings.Start, lCustomFindings.Length).Insert(lCustomFindings.Start, lRecordQty.ToString().PadLeft(6, '0'));
                            else
                                lTempLine6 = lCurrentLine.Remove(lCustomFindings.Start, lCustomFindings.Length).Insert(lCustomFindings.Start, lCustomFindings.Value);

                            lLines[lTempI] = lTempLine6;
                        }
                    }

                    //Rewrite the lines to the file
                    File.WriteAllLines(lCurrentFilePath, lLines.ToArray());
                }
            }

            //Gets SystemParameter to change Bank
            string lChangeBankSystemParameter = SystemParameters.CHANGEBANKCOD;
            // The swap runs only when CHANGEBANKCOD is set and the BILLORDERFILEFORMAT system
            // parameter reads INTERCHANGE; the check reads that parameter, not lOutputFormat.
            string lLayout = SystemParameters.BILLORDERFILEFORMAT;

            if (!string.IsNullOrEmpty(lChangeBankSystemParameter) && lLayout == "INTERCHANGE")
            {
                //codbanco|nmbanco|carteira|moeda
                string snew_cod_bank_cnab = string.Empty;
                string snew_name_bank_cnab = string.Empty;
                string snew_carteira_cnab = string.Empty;
                string snew_moeda_cnab = string.Empty;

                // The value holds code|name|carteira|currency. With fewer fields the catch shows
                // ChangeBankCodParameter and returns false; the finally block still runs, but the
                // unread fields are still empty, so ChangeBankCod is not called.
                string[] params_new_bank_cnab = lChangeBankSystemParameter.Split('|');
                try
                {
                    snew_cod_bank_cnab = params_new_bank_cnab[0];
                    snew_name_bank_cnab = params_new_bank_cnab[1];
                    snew_carteira_cnab = params_new_bank_cnab[2];
                    snew_moeda_cnab = params_new_bank_cnab[3];
                }
                catch (IndexOutOfRangeException)
                {
                    string lMessage = GetLocalResourceObject("ChangeBankCodParameter").ToString();
                    MasterPage.JavaScriptAlert(lMessage, 0);
                    return false;
                }
                finally
                {
                    // The nosso numero passed is the one in the DetailP at lGridRow as the layout
                    // pass left it, index 0 when no layout ran, and ChangeBankCod writes that one
                    // value into every billet line.
                    if (!string.IsNullOrEmpty(snew_cod_bank_cnab) && !string.IsNullOrEmpty(snew_name_bank_cnab) && !string.IsNullOrEmpty(snew_carteira_cnab) && !string.IsNullOrEmpty(snew_moeda_cnab))
                    {
                        //Change Bank
                        ChangeBankCod(lDbFilePath, lDbFilename, snew_cod_bank_cnab, snew_name_bank_cnab, snew_carteira_cnab, snew_moeda_cnab, lDetailPArray[lGridRow].NossoNumero);
                    }
                }
            }

            // With DownloadType 0 the file is streamed, and the response closed, before the final
            // batch below is saved.
            if (GetLocalResourceObject("DownloadType").ToString() == "0")
                PushOutputFile(GetInt(pPayeeData, "CED_ID"), lDbFilePath, lDbFilename);

            //Update Scheduled Payment File Mt control protocol
            lRegDate = DateTime.Now;

            if (lSPFMId > 0 && !lColsValues.Keys.Contains(DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_ID))
            {
                lColsValues.Add(
                DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_ID,
                lSPFMId);
                lColsValues.Add(
                DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._FL_UPDONLYSTATUS,
                0);
            }

            if (!lColsValues.Keys.Contains(DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_TOTALAMOUNT))
            {
                lColsValues.Add(DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_TOTALAMOUNT, lSPFP_VALUE);
            }
            else
            {
                lColsValues[DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_TOTALAMOUNT] = lSPFP_VALUE;
            }

            if (!lColsValues.Keys.Contains(DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_CREATIONDATE))
            {
                lColsValues.Add(DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_CREATIONDATE, lRegDate);
            }
            else
            {
                lColsValues[DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_CREATIONDATE] = lRegDate;
            }

            if (!lColsValues.Keys.Contains(DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_REGDATE))
            {
                lColsValues.Add(DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_REGDATE, lRegDate);
            }
            else
            {
                lColsValues[DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_REGDATE] = lRegDate;
            }

            // The last partial batch is saved without a transaction; a failure here alerts and
            // returns false after the file has been written and possibly sent.
            if(lArrayRowValues.Count > 0)
            {
                //Update File control register
                lOpResult = DataObjects.WebAdminExternalInterfaces.ScheduledPaymentsFileMt.Save(lColsValues, lArrayRowValues, LocalInstance.ConnectionInfo);

                if (!lOpResult.IsValid)
                {
                    //If failue, then show message to user
                    string lMessage = string.Format(GetLocalResourceObject("Failure").ToString(), "Erro ao salvar arquivo");
                    MasterPage.JavaScriptAlert(lMessage, 0);
                    return false;
                }
            }

            //Show success message
            MasterPage.JavaScriptAlert(string.Format(
                GetLocalResourceObject("Success").ToString(), lRecordQty), 1);
            // DownloadType 1 leaves retrieval to the grid, so this alert replaces the direct
            // download.
            if(GetLocalResourceObject("DownloadType").ToString() == "1")
                MasterPage.JavaScriptAlert(string.Format(
                    GetLocalResourceObject("DownloadMessage").ToString(), lRecordQty), 1);

            return true;
        }

        /// <summary>
        /// Rewrites the file so its last line has no trailing line break. All lines but the last
        /// are written with WriteAllLines, which ends each with a break, and the last is then
        /// appended without one. An empty file makes the index -1 and throws.
        /// </summary>
        private void ReleaseLastLine(string pFilePath, string pFilename)
        {
            string lCurrentFilePath = Path.Combine(pFilePath, pFilename);
            FileInfo lCurrentFiles = new FileInfo(lCurrentFilePath);

            if (lCurrentFiles.Exists)
            {
                var lLines = new List<string>(File.ReadAllLines(lCurrentFilePath));
                string lLastLine = lLines[lLines.Count() - 1].ToString();

                //Remove last line of the arrayList
                lLines.RemoveAt(lLines.Count() - 1);
                //Writes the new array list without the last row
                File.WriteAllLines(lCurrentFilePath, lLines.ToArray());

                //Inserts the actual last row into the archive without a line break
                using (StreamWriter sw = new StreamWriter(lCurrentFilePath, true))
                {
                    sw.Write(lLastLine);
                }
            }
        }

        /// <summary>
        /// Resolves both paths to full form and rejects a filename whose full path falls outside
        /// the folder, such as one starting with ..\, as well as a file that does not exist.
        /// Otherwise the response is replaced by the file as a text/plain attachment and closed, so
        /// later output in the request does not reach the browser.
        /// </summary>
        private void PushOutputFile(int pCedId, string pFilePath, string pFilename)
        {
            string lBaseFilePath = Path.GetFullPath(pFilePath);
            // The trailing separator stops a sibling folder such as 123 from passing the prefix
            // test meant for folder 12.
            if (!lBaseFilePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                lBaseFilePath += Path.DirectorySeparatorChar;

            string lCurrentFilePath = Path.GetFullPath(Path.Combine(pFilePath, pFilename));
            FileInfo lCurrentFiles = new FileInfo(lCurrentFilePath);

            if (!lCurrentFilePath.StartsWith(lBaseFilePath, StringComparison.OrdinalIgnoreCase) || !lCurrentFiles.Exists)
            {
                string lMessage = string.Format(GetLocalResourceObject("StatementFileNotFound").ToString(), pFilename);
                MasterPage.JavaScriptAlert(lMessage, 0);
                return;
            }
            Response.ClearContent();
            Response.ClearHeaders();
            Response.ContentType = "text/plain";
            Response.AppendHeader("Content-Disposition", "attachment; filename=" + pFilename);
            Response.TransmitFile(lCurrentFiles.FullName);
            Response.Flush();
            Response.Close();
        }

        /// <summary>
        /// Fills the %Pn% placeholders for a row that has an attendance record: P1 and P3 the admin
        /// fee, P2 a total, P4 the attendance date, P5 a protocol or provider description, P6 the
        /// estimated working days, P7 the protocol number, P8 the delivery date, P9 the user type,
        /// P10 an occurrence message and P11 the login name.
        /// </summary>
        private string GenerateInstructionAttendance(DataRow lPending, DataRow pAttendance, string pInstructionBase)
        {
            string lOutput = pInstructionBase;
            //Protocol
            //Info01 - Prev Receipt
            decimal lDoubleSPTAXAADMINISTRATIVA = GetDecimal(lPending, "SP_TAXAADMINISTRATIVA");
            // Adds all four amounts, whereas GenerateInstruction subtracts the fees.
            // SP_VALORBOLETO 2.50, SP_VALUE 100.00, SP_TAXAADMINISTRATIVA 3.00 and SP_DELIVERYTAX
            // 5.00 give 110.50.
            decimal lDoubleSPVALORBOLETO = GetDecimal(lPending, "SP_VALORBOLETO") + GetDecimal(lPending, "SP_VALUE") + (GetDecimal(lPending, "SP_TAXAADMINISTRATIVA") + GetDecimal(lPending, "SP_DELIVERYTAX"));
            //Info04 - Service Date
            //Info05 - Prev Client/Service Name
            //Info06 - Days Estimated
            //Info07 - Order Protocol
            //Info08 - Delivery Date
            //Info09 - User Type
            //Info10 - Has Occurence
            //Info11 - Login User
            lOutput = lOutput.Replace("%P1%", GetFinance(lDoubleSPTAXAADMINISTRATIVA));
            lOutput = lOutput.Replace("%P2%", GetFinance(lDoubleSPVALORBOLETO));
            lOutput = lOutput.Replace("%P3%", GetFinance(lDoubleSPTAXAADMINISTRATIVA));
            lOutput = lOutput.Replace("%P3%", GetFinance(lDoubleSPTAXAADMINISTRATIVA));
            // GetStringDate parses with DateTime.Parse, so an empty ATTENDANCEDATE throws here.
            lOutput = lOutput.Replace("%P4%", GetStringDate(pAttendance, "ATTENDANCEDATE"));
            // %P5% shows the protocol description when PRL_ID is positive, wrapped in "ALBENO
            // (...)" when CTA_ID is present; otherwise the provider description is used.
            if (!string.IsNullOrEmpty(pAttendance["PRL_ID"].ToString()) && GetDecimal(pAttendance, "PRL_ID") > 0)
            {
                if (!string.IsNullOrEmpty(pAttendance["CTA_ID"].ToString()))
                    lOutput = lOutput.Replace("%P5%", "ALBENO (" + pAttendance["PRL_DESC"].ToString() + ")");
                else
                    lOutput = lOutput.Replace("%P5%", pAttendance["PRL_DESC"].ToString());
            }
            else
                lOutput = lOutput.Replace("%P5%", pAttendance["PRV_DESC"].ToString());

            decimal mDLVPDAYQTY = 0;
            // %P6% is replaced only for a positive DLVP_DAYQTY; otherwise the placeholder stays in
            // the text. A value of 1 gives 1, the spelled-out number and dia útil, while 3 gives
            // the plural dias úteis.
            if (!string.IsNullOrEmpty(pAttendance["DLVP_DAYQTY"].ToString()) && GetDecimal(pAttendance, "DLVP_DAYQTY") > 0)
            {
                mDLVPDAYQTY = GetDecimal(pAttendance, "DLVP_DAYQTY");
                lOutput = lOutput.Replace("%P6%", ((int)mDLVPDAYQTY).ToString() + " (" + Library.Extensions.NumberInFull((int)mDLVPDAYQTY).ToLower() + ") " + (mDLVPDAYQTY < 2 ? "dia útil" : "dias úteis"));
            }

            // ATTENDANCEID 55 and SESSIONID 9 give Protocolo: 55-9; without a session, only the
            // attendance id follows the label.
            if (!string.IsNullOrEmpty(pAttendance["SESSIONID"].ToString()))
                lOutput = lOutput.Replace("%P7%", "Protocolo: " + pAttendance["ATTENDANCEID"].ToString() + "-" + pAttendance["SESSIONID"].ToString());
            else
                lOutput = lOutput.Replace("%P7%", "Protocolo: " + pAttendance["ATTENDANCEID"].ToString());
            
            // Without PRA_DATEDELIVERY, %P8% is left in the text.
            if (!string.IsNullOrEmpty(pAttendance["PRA_DATEDELIVERY"].ToString()))
                lOutput = lOutput.Replace("%P8%", GetStringDate(pAttendance, "PRA_DATEDELIVERY"));

            // Runs one user-type query per row; an empty UT_ID becomes 0 through GetDecimal.
            lOutput = lOutput.Replace("%P9%", GetUserTypeDescription(GetDecimal(pAttendance, "UT_ID")));

            string lLocalResourceLiteral;
            // The message resource is keyed by UT_ID, such as NoOcurrenceMsg_2, so each user type
            // that can reach this branch needs such a resource; an absent key makes ToString
            // throw.
            if (!string.IsNullOrEmpty(pAttendance["PRA_DATEDELIVERY"].ToString()) && GetDecimal(pAttendance, "PRA_FLAGOCCURRENCE") == 0)
            {
                //Ocorrencia on Localresources
                lLocalResourceLiteral = String.Format("NoOcurrenceMsg_{0}", (int)GetDecimal(pAttendance, "UT_ID"));
                lOutput = lOutput.Replace("%P10%", GetLocalResourceObject(lLocalResourceLiteral).ToString());
                lLocalResourceLiteral = null;
            }
            else
                lOutput = lOutput.Replace("%P10%", string.Empty);

            lOutput = lOutput.Replace("%P11%", pAttendance["SU_LOGINNAME"].ToString());
            return lOutput;
        }

        /// <summary>
        /// Will be used to select the attendance for a Out or COD Payroll. 
        /// This will make a decision about what attendance should be used the one from the out or from the cod delivery
        /// if the out expired uses the cod delivery if not used uses the out. But, has to check if exists a COD attendance too.
        /// </summary>
        /// <param name="lPending"></param>
        /// <returns></returns>
        /// 
        private System.Data.DataRow GetBilletAttendance(System.Data.DataRow lPending)
        {
            //Check if service order is null or not
            if(string.IsNullOrEmpty(lPending["OD_ID"].ToString()) || GetDecimal(lPending, "OD_ID") == 0)
                return null;

            // Rows with no OD_ID, or with 0, have already returned null above, which sends callers
            // to GenerateInstruction; a failed query or an empty result returns null the same way.
            DataObjects.OperationResult lOpResult =
                DataObjects.ScheduledPayments.GetBilletAttendance(GetDecimal(lPending, "OD_ID"), LocalInstance.ConnectionInfo);
             if (!lOpResult.IsValid)
                    //If returns is invalid shows message
                    return null;

                System.Data.DataTable lAttendance = (DataTable)lOpResult.ReturnObject;
                if (lAttendance == null || lAttendance.Rows == null || lAttendance.Rows.Count <= 0)
                {
                    //If no attendance
                    return null;
                }

                // A single attendance row is used as it is.
                if (lAttendance.Rows.Count == 1)
                    return lAttendance.Rows[0];

                //Else, it means its getting two attendances
                bool lVerifyOSDForOutService = false;
                string lSessionID = null;

                decimal lAttendanceID = new decimal(0);

                DataRow lRowOD = null;

                // Among several rows, a row with an empty CTA_ID or with CTA_ID 28 becomes lRowOD,
                // a later match replacing an earlier one, while a CTA_ID 12 row supplies the
                // session and attendance ids. GetDecimal turns an empty CTA_ID into 0, so that row
                // fails the 28 and 12 tests.
                foreach (DataRow row in lAttendance.Rows)
                {

                    //Works when OSD OUT Service is confirmed, uses the Gis Attendance
                    if (string.IsNullOrEmpty(row["CTA_ID"].ToString()))
                    {
                        lRowOD = row;
                    }

                    if (GetDecimal(row, "CTA_ID") == 28)
                    {
                        lVerifyOSDForOutService = true;
                        lRowOD = row;
                    }

                    //Works when OSD OUT Service is cancelled, uses the Guarda COD Attendance
                    if (GetDecimal(row, "CTA_ID") == 12)
                    {
                        lSessionID = row["SESSIONID"].ToString();
                        lAttendanceID = GetDecimal(row, "ATTENDANCEID");
                    }
                }

                //OSD OUT Service is cancelled, uses the Guarda COD Attendance
                //Passing Session ID and Attendance ID
                //Concat then for the Protocol field on Billet
                if (lVerifyOSDForOutService == false)
                    return lAttendance.Rows[lAttendance.Rows.Count - 1];

                //OSD OUT Service is confirmed, uses the Gis Attendance
                lRowOD["SESSIONID"] = lSessionID;
                // Without a CTA_ID 28 row, the last row is returned unchanged. With one, lRowOD is
                // given the ids of the CTA_ID 12 row, which changes that row inside the query's
                // table; when no 12 row exists, the attendance id written is 0.
                lRowOD["ATTENDANCEID"] = lAttendanceID;
                return lRowOD;

        }
        
        /// <summary>
        /// Returns Usuário followed by UT_DESC, or an empty string when the query fails or finds no
        /// row; the empty string then removes %P9% from the text.
        /// </summary>
        private string GetUserTypeDescription(decimal pUtId)
        {
            DataFieldCollection lWhere = new DataFieldCollection();
            lWhere.Add(DataObjects.TableDefinitions.UserTypesTd._UT_ID, pUtId);

            DataObjects.OperationResult lOpResult =
                DataObjects.UserType.List(lWhere, LocalInstance.ConnectionInfo);

            string lUserType = string.Empty;
            if (!lOpResult.IsValid)
            {
                //If returns is invalid shows message
                return lUserType;
            }

            DataTable lUsers = (DataTable)lOpResult.ReturnObject;
            if (lUsers == null || lUsers.Rows == null || lUsers.Rows.Count <= 0)
            {
                //If no user, return empty string
                return lUserType;
            }

            lUserType = string.Format("Usuário {0}", lUsers.Rows[0]["UT_DESC"]);

            return lUserType;
        }

        /// <summary>
        /// Generate instruction line
        /// </summary>
        /// <param name="pPending"></param>
        /// <returns></returns>
        private string GenerateInstruction(DataRow lPending, string pInstructionBase)
        {
            System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
            // lDoubleSPPRICE and lDoubleVALUE use the same formula, so %P3% and %P4% show the same
            // amount. SP_VALUE 100.00 minus SP_TAXAADMINISTRATIVA 3.00 and SP_SERVICEFEE 2.00
            // gives 95.00, and %P8% adds SP_VALORBOLETO 2.50 for 97.50.
            decimal lDoubleSPPRICE  = GetDecimal(lPending, "SP_VALUE") - (GetDecimal(lPending, "SP_TAXAADMINISTRATIVA") + GetDecimal(lPending, "SP_SERVICEFEE"));
            decimal lDoubleVALUE = GetDecimal(lPending, "SP_VALUE") - (GetDecimal(lPending, "SP_TAXAADMINISTRATIVA") + GetDecimal(lPending, "SP_SERVICEFEE"));
            decimal lDoubleSERVICEVALUE = GetDecimal(lPending, "SRTX_VALUE");
            decimal lSPVALORBOLETO = GetDecimal(lPending, "SP_VALORBOLETO") + GetDecimal(lPending, "SP_VALUE") - (GetDecimal(lPending, "SP_TAXAADMINISTRATIVA") + GetDecimal(lPending, "SP_SERVICEFEE") );
            // An empty PRVGRP_SEQNBR becomes 0, which ResolveGroup maps to the AllGroups text.
            string lDoubleGROUP  = ResolveGroup(GetDecimal(lPending, "PRVGRP_SEQNBR"), GetDecimal(lPending, "PRV_ID"), culture);
            string lINT_PRL_ID = lPending["PRL_ID"].ToString();
            
            string lOutput = pInstructionBase;
            lOutput = lOutput.Replace("%P1%", GetFinance(lPending, "SP_TAXAADMINISTRATIVA"));
            lOutput = lOutput.Replace("%P2%", GetFinance(lPending, "SP_VALORBOLETO"));
            lOutput = lOutput.Replace("%P3%", GetFinance(lDoubleSPPRICE));
            lOutput = lOutput.Replace("%P4%", GetFinance(lDoubleVALUE));
            lOutput = lOutput.Replace("%P5%", GetFinance(lDoubleSERVICEVALUE));
            lOutput = lOutput.Replace("%P6%", lDoubleGROUP);
            lOutput = lOutput.Replace("%P7%", GetFinance(lPending, "SP_SERVICEFEE"));
            lOutput = lOutput.Replace("%P8%", GetFinance(lSPVALORBOLETO));

            // LOCALDELORDERPRLID is a semicolon list matched as exact text. With 4;7, a PRL_ID of
            // 7 puts LocalDeliveryOrderBilletDesc into %P10%; every other case clears the
            // placeholder.
            string lLocalDeliveryorderBillet = SystemParameters.LOCALDELORDERPRLID;
            if (!string.IsNullOrEmpty(lINT_PRL_ID) && !string.IsNullOrEmpty(lLocalDeliveryorderBillet))
            {
                string[] lPRLIDLocalDelOrder = lLocalDeliveryorderBillet.Split(';');
                
                if (Array.IndexOf(lPRLIDLocalDelOrder, lINT_PRL_ID) > -1)
                    lOutput = lOutput.Replace("%P10%", GetLocalResourceObject("LocalDeliveryOrderBilletDesc").ToString());
                else
                    lOutput = lOutput.Replace("%P10%", string.Empty);
            }
            else
                lOutput = lOutput.Replace("%P10%", string.Empty);

            return lOutput;
        }

        /// <summary>
        /// A positive sequence returns PRVGRP_DESC for that provider and sequence where PRVGRPTP_ID
        /// is null, or an empty text if no row is found. -1 returns NoGroups, 0 and other values
        /// between -2 and 0 return AllGroups, and -2 or lower returns an empty string.
        /// </summary>
        private string ResolveGroup(decimal pGroupSequence, decimal pProviderId, System.Globalization.CultureInfo pCult)
        {
            //group
            if (pGroupSequence > 0)
            {
                // The >>PRV_ID and >>PRVGRP_SEQNBR markers are bound by the two Fields added below
                // under the same names.
                SelectCommand lProviderGroupsSC = new SelectCommand(
                    @"SELECT PRVGRP_SEQNBR, 
										  PRVGRP_DESC, 
										  PRVGRP_STATUS
                                                                 FROM PROVIDERGROUPS
                                                                WHERE PRV_ID = >>PRV_ID 
                                                                  AND PRVGRP_SEQNBR =>>PRVGRP_SEQNBR
                                                                  AND PRVGRPTP_ID IS NULL
                                                                ORDER BY PRVGRP_SEQNBR");

                lProviderGroupsSC.Fields.Add("PRV_ID", pProviderId);
                lProviderGroupsSC.Fields.Add("PRVGRP_SEQNBR", pGroupSequence);

                DataBase lDatabase = DataObjects.Instance.CreateDatabase(LocalInstance.ConnectionInfo);
                DataRow lRet = lProviderGroupsSC.ReturnDataRow(lDatabase);
                string lResolveGroup = string.Empty;
                if (lRet != null)
                    lResolveGroup = lRet["PRVGRP_DESC"].ToString();

                // A string does not implement IFormattable, so the c format is ignored and the
                // description comes back unchanged.
                return string.Format(pCult, "{0:c}", lResolveGroup.ToString());
            } else if(pGroupSequence > -2)
            {
                //No_groups
                if (pGroupSequence == -1)
                    return GetLocalResourceObject("NoGroups").ToString();
                else
                    return GetLocalResourceObject("AllGroups").ToString();
            }

            return string.Empty;
        }

        /// <summary>
        /// Empty or DBNull columns give zero; other text goes through decimal.Parse under the
        /// current culture, so a value such as abc throws FormatException.
        /// </summary>
        private decimal GetDecimal(System.Data.DataRow pData, string pProperty)
        {
            if(!string.IsNullOrEmpty(pData[pProperty].ToString()))
            {
                return decimal.Parse(pData[pProperty].ToString());
            }

            return new decimal(0);
        }

        private DateTime GetDate(System.Data.DataRow pData, string pProperty)
        {
            // Parses under the current culture; an empty or DBNull column throws FormatException.
            return DateTime.Parse(pData[pProperty].ToString());
        }

        private string GetStringDate(System.Data.DataRow pData, string pProperty)
        {
            DateTime lCheckDate = GetDate(pData, pProperty);

            // In a custom format the slash stands for the culture's date separator, so under a
            // culture that uses hyphens the result reads dd-MM-yyyy.
            return string.Format(CultureInfo.CurrentCulture, "{0:dd/MM/yyyy}", lCheckDate);
        }

        private string GetFinance(System.Data.DataRow pData, string pProperty)
        {
            decimal lFromFinance = GetDecimal(pData, pProperty);
            // The decimal first goes through Library.Extensions.FromFinance and is then formatted
            // as currency under the current culture; an empty column reaches it as zero.
            return string.Format(CultureInfo.CurrentCulture, "{0:c}", Library.Extensions.FromFinance(lFromFinance));
        }

        private string GetFinance(decimal pValue)
        {
            // Same formatting as the overload above, for an amount the caller has already
            // computed.
            return string.Format(CultureInfo.CurrentCulture, "{0:c}", Library.Extensions.FromFinance(pValue));
        }

        /// <summary>
        /// Grid that shows all current file that were generated 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void grdScheduledPaymentsFile_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            //Event triggered by clicking a command button in the gridview
            //Download       => download
            //Confirm Sent   => confirmtransmission

            if (e.CommandName.ToLower().Equals("download"))
            {
                //Get the out put file path from resources
                string lOutputFilePath = GetLocalResourceObject("OutputFilePath").ToString();

                // CommandArgument carries CED_ID|filename, such as 12|file.txt. The folder is
                // rebuilt from OutputFilePath and that CED_ID, matching where the generators
                // write, and PushOutputFile still rejects names that leave it.
                string[] lSeparetedFilename = e.CommandArgument.ToString().Split('|');
                lOutputFilePath = Server.MapPath(lOutputFilePath + "/" + lSeparetedFilename[0] + "/");

                PushOutputFile(int.Parse(lSeparetedFilename[0]), lOutputFilePath, lSeparetedFilename[1]);
            }
            else if (e.CommandName.ToLower().Equals("confirmtransmission"))
            {
                if (!Permissions.CanEdit(Convert.ToInt32(MenuValue.BankStatementGenerator)))
                {
                    MasterPage.JavaScriptAlert(GetLocalResourceObject("NotAllowed").ToString(), 0);
                    return;
                }

                //Get information to save new status of a File Control Generation
                string lCurrentFileID = e.CommandArgument.ToString();
                
                //Parse into INT, because its inside a HiddenField
                int lSPFMId = int.Parse(lCurrentFileID);

                // _FL_UPDONLYSTATUS 1 and a null detail list send only status S, the date and the
                // user for the record whose id came from the command argument through int.Parse.
                DataFieldCollection lColumns = new DataFieldCollection();
                lColumns.Add(DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_ID, lSPFMId);
                lColumns.Add(DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_STATUS, "S");
                lColumns.Add(DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_REGDATE, DateTime.Now);
                lColumns.Add(DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_REGUSER, SessionUser.TruncName);
                lColumns.Add(DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._FL_UPDONLYSTATUS, 1);

                DataObjects.WebAdminExternalInterfaces.ScheduledPaymentsFileMt.Save(lColumns, (List<DataFieldCollection>)null, LocalInstance.ConnectionInfo);
            }
        }

        protected void btnBack_Click(object sender, EventArgs e)
        {
            GoBackPage();
        }

        /// <summary>
        /// Populate combo box with cedente values
        /// </summary>
        private void PopulateCedenteCombo()
        {
            //Clear Combo
            ddlCED_ID.Items.Clear();
            // The placeholder's value -1 has no pipe, so btnProcess_Click rejects it with the
            // litSelectCED.Text alert.
            ddlCED_ID.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));

            DataObjects.OperationResult lOpResult = DataObjects.Cedente.GetBasicActivePayee(LocalInstance.ConnectionInfo);

            if(lOpResult.IsValid == true)
            {
                //Populate Cedente combo
                DataTable lCedenteList = (DataTable)lOpResult.ReturnObject;
                if (lCedenteList != null && lCedenteList.Rows != null && lCedenteList.Rows.Count > 0)
                {
                    //Create key dictionary
                    Dictionary<string, string> lItens = new Dictionary<string, string>();

                    DataView lView = lCedenteList.DefaultView;
                    // Rows are sorted by CED_DESCSHORT before the dictionary is filled, so items
                    // are added in description order.
                    lView.Sort = DataObjects.TableDefinitions.CedenteTd._CED_DESCSHORT.Name + " asc";
                    DataTable lCedenteListSort = lView.ToTable();
                    foreach (DataRow lRow in lCedenteListSort.Rows)
                    {
                        string lKey = lRow[DataObjects.TableDefinitions.CedenteTd._BK_ID.Name].ToString() + "|" + lRow[DataObjects.TableDefinitions.CedenteTd._CED_ID.Name].ToString();
                        string lValue = lRow[DataObjects.TableDefinitions.CedenteTd._CED_DESCSHORT.Name].ToString();

                        // Keys are BK_ID|CED_ID; two rows with the same pair make Dictionary.Add
                        // throw ArgumentException.
                        lItens.Add(lKey, lValue);
                    }

                    //Apend data values
                    ddlCED_ID.AppendDataBoundItems = true;

                    //Set the display and value fields
                    ddlCED_ID.DataTextField = "Value";
                    // Binding a Dictionary exposes each KeyValuePair's Key and Value, so items get
                    // BK_ID|CED_ID as value and the short description as text; they are appended
                    // after the placeholder because AppendDataBoundItems is set.
                    ddlCED_ID.DataValueField = "Key";

                    //Set the data source
                    ddlCED_ID.DataSource = lItens;

                    //Data bind
                    ddlCED_ID.DataBind();
                }
            }
        }

        /// <summary>
        /// Rewrites the file in place for a different bank. The first line gets the bank code at
        /// index 76 and the name at 79; lines starting with 1 get the nosso numero, its check
        /// digit, the carteira and the currency; lines starting with 9 are blanked after the first
        /// character. ReleaseLastLine then drops the final line break, and billet and trailer lines
        /// need at least 394 characters.
        /// </summary>
        private void ChangeBankCod(string pFilePath, string pFilename, string pBankCod, string pBankName, string pCedCarteira, string pCurrency, string pNossoNumero) {
            string lCurrentFilePath = Path.Combine(pFilePath, pFilename);
            FileInfo lCurrentFiles = new FileInfo(lCurrentFilePath);

            if (lCurrentFiles.Exists)
            {
                var lLines = new List<string>(File.ReadAllLines(lCurrentFilePath));

                //this first 077 is on 76 '77 and 78'
                string lTempLine1 = lLines[0].ToString().Remove(76, 3).Insert(76, pBankCod);
                lTempLine1 = lTempLine1.Remove(79, 15).Insert(79, pBankName.PadRight(15,' '));

                //Replaces the first row with the new bank information
                lLines[0] = lTempLine1;

                string lLine = string.Empty;
                string[] lArrayLines = new string[lLines.Count()];
                string lAuxNN = string.Empty;
                int lResult = 0;
                string ltempValue = string.Empty;
                // Carteira plus the nosso numero padded to 11 digits: 09 and 1234 give
                // 0900000001234, the input to Module11Base7.
                lAuxNN = (pCedCarteira) + (pNossoNumero.PadLeft(11, '0'));
                lResult = DataObjects.Module11.Module11Base7(lAuxNN);
                // Results from 0 to 9 are used as the digit; 10 or more are replaced by the letter
                // P.
                if (lResult <= 9)
                {
                    ltempValue = lResult.ToString();
                    lResult.ToString();
                }
                else
                {
                    ltempValue = "P";
                    ltempValue = "P";
                }

                // The nosso numero and its check digit were both computed once above, so every
                // billet line receives the same two values.
                for (int j = 0; j < lLines.Count(); j++)
                {
                    lLine = lLines[j].ToString();

                    //Check if first character is 1, its a BILLET
                    if (lLine.Substring(0, 1) == "1")
                    {
                        //Insert nosso numero
                        lLine = lLine.ToString().Remove(70, 12).Insert(70, pNossoNumero.PadLeft(12, '0'));

                        //Calculates modulo for nossonumero and adding on the Modulo Verification value
                        lLine = lLine.ToString().Remove(82, 1).Insert(82, ltempValue);

                        //Insert cedard carteira
                        lLine = lLine.ToString().Remove(107, 1).Insert(107, pCedCarteira);

                        //Insert currency
                        lLine = lLine.ToString().Remove(393, 1).Insert(393, pCurrency);
                    } else if(lLine.Substring(0, 1) == "9")
                    {
                        //Blank the trailer content
                        string lAuxOwn = " ";
                        // Columns 1 to 393 of a trailer line become spaces, keeping the leading 9
                        // and anything from column 394 on.
                        lLine = lLine.ToString().Remove(1, 393).Insert(1, lAuxOwn.PadLeft(393, ' '));
                    }

                    //Replaces actual "line" with the new value
                    lArrayLines[j] = lLine;
                }

                //Rewrite the lines to the file
                File.WriteAllLines(lCurrentFilePath, lArrayLines.ToArray());


                //Update last line with correct values
                ReleaseLastLine(pFilePath, pFilename);
            }
        }
        #region "Auxiliar Object"
        /// <summary>
        /// Per-row values captured in GenerateFile's document loop for the custom-layout pass: the
        /// action code as text, the nosso numero and the penalty amount written without a decimal
        /// separator.
        /// </summary>
        private class DetailP
        {
            private string sAction;
            private string sNossoNumero;
            private string sPenaltyAmnt;

            public string Action { get { return sAction; } set { sAction = value; } }
            public string NossoNumero { get { return sNossoNumero; } set { sNossoNumero = value; } }
            public string PenaltyAmnt { get { return sPenaltyAmnt; } set { sPenaltyAmnt = value; } }

        }
        #endregion
    }
}
