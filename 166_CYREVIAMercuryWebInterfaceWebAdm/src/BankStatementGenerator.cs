/*
 * Builds bank remittance files of billets for one payee chosen in a drop-down, records each file
 * as a master row with one detail row per title, and lists, downloads and confirms the generated
 * files in a paged grid. btnProcess_Click loads the payee and its pending scheduled payments, then
 * picks one of two writers. GenerateFileV2 fills BoletoNet billets inside a database transaction
 * and may be called twice to split the titles into two files. GenerateFile drives the CobreBemX
 * component and can afterwards patch fixed-width fields from a CNAB custom definition and rewrite
 * bank codes. Both writers take their instruction text from GenerateInstruction or
 * GenerateInstructionAttendance, name the file through GenerateBankStatementFilename, and save
 * detail rows in batches of 150 under the master id returned by the first save. Every grid refresh
 * and every file action depends on ddlCED_ID holding a value of the form BK_ID|CED_ID.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using BoletoNet;
using CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;
using CYREVIA.Mercury.Library.Class;
using CYREVIA.Framework;
using CobreBemX;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    /// <summary>
    /// Web admin page that also implements IPaging, so the uc_Paging control can call back into
    /// PopulateSource when the user changes the grid page.
    /// </summary>
    public class BankStatementGenerator : BaseSeltefenPage, IRequiresSessionState, CYREVIA.Framework.DataBase.IPaging
    {
        protected Literal litConfirmSentFile;
        protected Literal litSelectCED;
        protected Literal litCED_ID;
        /// <summary>
        /// Payee selector. Its first item has the value "-1" and every other item is
        /// "BK_ID|CED_ID", which btnProcess_Click and PopulateFileGrid split on the pipe.
        /// </summary>
        protected DropDownList ddlCED_ID;
        protected Button btnProcess;
        protected Button btnSearch;
        protected Button btnPendingIncomplete;
        protected Button btnBack;
        protected Literal litResult;
        protected Literal litPopTitle;
        /// <summary>
        /// Lists the master rows of generated files. RowDataBound fills the link and button cells,
        /// and RowCommand handles the download and confirm commands they raise.
        /// </summary>
        protected GridView grdScheduledPaymentsFile;
        /// <summary>
        /// Pager for grdScheduledPaymentsFile. It is hidden until a search returns rows, and it
        /// calls back through PopulateSource with the page the user picks.
        /// </summary>
        protected uc_Paging Wuc_PaginacaoSPFM;
        protected System.Web.UI.HtmlControls.HtmlGenericControl fdsMainForm;

        /// <summary>
        /// Rows per grid page, converted from the validated setting when the page object is built.
        /// A setting that is not a whole number makes the conversion throw at that point.
        /// </summary>
        private int gPageSize = Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize);
        /// <summary>
        /// Highest file sequence handed out by GenerateFileV2 during this page instance. A new page
        /// object serves each request, so this value starts at 0 on every postback.
        /// </summary>
        private int gLastFileSequence = 0;

        /// <summary>
        /// Hides the base member and exposes the current context's profile cast to DefaultProfile.
        /// The cast throws if the profile is of another type.
        /// </summary>
        protected new System.Web.Profile.DefaultProfile Profile
        {
            get { return (System.Web.Profile.DefaultProfile)Context.Profile; }
        }

        /// <summary>
        /// Hides the base member so that the page reads the HttpApplication straight from the
        /// current context.
        /// </summary>
        protected new HttpApplication ApplicationInstance
        {
            get { return Context.ApplicationInstance; }
        }

        /// <summary>
        /// Both checks use permission 1659. The Process button is enabled only with insert rights.
        /// Without edit rights the user gets an alert, but the page still loads.
        /// </summary>
        private void ApplyPermissions()
        {
            btnProcess.Enabled = Permissions.CanInsert(1659);
            if (!Permissions.CanEdit(1659))
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(GetLocalResourceObject("NotAllowed").ToString(), 0);
            }
        }

        /// <summary>
        /// Runs on every request, postbacks included, so the header and the permission checks are
        /// applied each time before any button handler runs.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            HasGrid = true;
            LoadHeader();
            ApplyPermissions();
            // The payee list is loaded only on the first request, so the user's selection survives
            // postbacks through view state.
            if (!IsPostBack)
            {
                PopulateCedenteCombo();
                Wuc_PaginacaoSPFM.Visible = false;
            }
        }

        /// <summary>
        /// Generates the remittance for the payee in ddlCED_ID. It validates the selection, loads
        /// the payee and its pending titles, and picks the writer. The CobreBemX writer is used
        /// when the ShippingCobreBem resource is "1" or when CED_BILLETCOMPONENT is neither "1" nor
        /// "2". Otherwise the BoletoNet writer runs inside a transaction.
        /// </summary>
        protected void btnProcess_Click(object sender, EventArgs e)
        {
            // The placeholder value "-1" splits into one part and fails the next check, so nothing
            // runs until a real payee is chosen.
            var info = ddlCED_ID.SelectedValue.Split('|');
            if (info == null || info.Length != 2)
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(string.Format(GetLocalResourceObject("litSelectCED.Text").ToString(), ddlCED_ID.SelectedItem.Text), 0);
                return;
            }
            // Both keys are needed, because a payee is identified by its bank plus its own id.
            var filters = new DataFieldCollection();
            filters.Add(TableDefinitions.CedenteTd._BK_ID, info[0]);
            filters.Add(TableDefinitions.CedenteTd._CED_ID, info[1]);

            // Only the first returned row is used later as the payee record for every writer.
            var result = DataObjects.Cedente.ReturnCedente(filters, LocalInstance.ConnectionInfo);
            if (!result.IsValid)
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(string.Format(GetLocalResourceObject("SelectPayeeError").ToString(), ddlCED_ID.SelectedItem.Text), 0);
                return;
            }
            var payeeData = (DataTable)result.ReturnObject;
            // A valid query that returns no row ends the click with the NoPayee alert.
            if (payeeData == null || payeeData.Rows == null || payeeData.Rows.Count <= 0)
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(string.Format(GetLocalResourceObject("NoPayee").ToString(), ddlCED_ID.SelectedItem.Text), 0);
                return;
            }
            // Pendencies are filtered by the same bank and payee pair, so one click never mixes
            // titles of different payees.
            var filtersScheduledPayments = new DataFieldCollection();
            filtersScheduledPayments.Add(TableDefinitions.ScheduledPaymentTd._BK_ID, info[0]);
            filtersScheduledPayments.Add(TableDefinitions.ScheduledPaymentTd._CED_ID, info[1]);

            var resultPendencies = ScheduledPayments.GetFilePendencies(filtersScheduledPayments, LocalInstance.ConnectionInfo);
            if (!resultPendencies.IsValid)
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(string.Format(GetLocalResourceObject("SelectError").ToString(), ddlCED_ID.SelectedItem.Text), 0);
                return;
            }
            var Pendencies = (DataTable)resultPendencies.ReturnObject;
            // With nothing pending, the grid is still refreshed so the user sees the files
            // generated before.
            if (Pendencies == null || Pendencies.Rows == null || Pendencies.Rows.Count <= 0)
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(string.Format(GetLocalResourceObject("NoPendencies").ToString(), ddlCED_ID.SelectedItem.Text), 0);
                PopulateFileGrid(1);
                return;
            }

            // The resource is read twice. A missing resource counts as off, and any value other
            // than "1" also counts as off.
            if (GetLocalResourceObject("ShippingCobreBem") != null && GetLocalResourceObject("ShippingCobreBem").ToString() == "1")
            {
                GenerateFile(Pendencies.Rows, payeeData.Rows[0]);
            }
            else
            {
                // CED_BILLETCOMPONENT "1" or "2" selects the BoletoNet writer. Any other value,
                // including an empty one, falls through to the CobreBemX writer.
                if (payeeData.Rows[0]["CED_BILLETCOMPONENT"].ToString() == "1" || payeeData.Rows[0]["CED_BILLETCOMPONENT"].ToString() == "2")
                {
                    // GenerateTransmissionCode later calls ToString on this per-payee resource, so
                    // a missing pattern is caught here, before a transaction is opened.
                    if (GetLocalResourceObject("TransmissionCode_Pattern_" + payeeData.Rows[0]["CED_ID"].ToString()) == null)
                    {
                        ((BaseMaster)MasterPage).JavaScriptAlert(string.Format(GetLocalResourceObject("NoTransmissionCodePattern").ToString(), ddlCED_ID.SelectedItem.Text), 0);
                        return;
                    }


                    // One transaction covers every master and detail save of this click, including
                    // the day-count read made while the file name is built.
                    var transaction = new Transaction(CYREVIA.Mercury.DataObjects.Instance.CreateDatabase(LocalInstance.ConnectionInfo));
                    // result2 decides between commit and rollback. valid marks that the split path
                    // ran and controls the combined success alert.
                    bool result2 = false, valid = false;
                    DataTable Pendencies_para_SemanticoAtivo = null;
                    DataTable Pendencies_para_SemanticoInativo = null;
                    try
                    {
                        // When the payee is listed in CREATEFILEINATIVESP, the titles are split
                        // across two files: one for plain registrations and one for cancellations
                        // and changes.
                        if (CreateFileInativeSP(payeeData.Rows[0]))
                        {
                            result2 = true;
                            valid = true;
                            // Clone copies only the columns, so both tables start empty and take
                            // the same schema as Pendencies, which lets ImportRow accept each row.
                            Pendencies_para_SemanticoAtivo = Pendencies.Clone();
                            Pendencies_para_SemanticoInativo = Pendencies.Clone();

                            foreach (DataRow Pendency in Pendencies.Rows)
                            {
                                if (Pendency["SP_STATUS"].ToString().Equals("I") || DataObjects.WebAdminExternalInterfaces.ScheduledPaymentsFileDt.ExistsCreatingFile(LocalInstance.ConnectionInfo, GetDouble(Pendency, "SP_ID")))//existeinclusao
                                    Pendencies_para_SemanticoInativo.ImportRow(Pendency);
                                else
                                    Pendencies_para_SemanticoAtivo.ImportRow(Pendency);
                            }
                            // When no title is active, result2 keeps its initial true, so the
                            // inactive file is still generated.
                            if (Pendencies_para_SemanticoAtivo.Rows.Count > 0)
                            {
                                result2 = GenerateFileV2(Pendencies_para_SemanticoAtivo.Rows, payeeData.Rows[0], true, transaction);

                            }

                            // The second file is attempted only if the first one succeeded or was
                            // skipped, so a failure in the first file leaves the second
                            // ungenerated and leads to a rollback.
                            if (result2 == true)
                            {
                                if (Pendencies_para_SemanticoInativo.Rows.Count > 0)
                                {
                                    // This call's return value decides, together with the first
                                    // file's, whether the work is committed.
                                    result2 = GenerateFileV2(Pendencies_para_SemanticoInativo.Rows, payeeData.Rows[0], true, transaction);
                                }
                            }


                        }
                        else
                        {
                            // pMultiple false lets GenerateFileV2 itself push the download,
                            // refresh the grid and show the success alert.
                            result2 = GenerateFileV2(Pendencies.Rows, payeeData.Rows[0], false, transaction);
                        }
                    }
                    catch (System.Exception ex)
                    {
                        // Any exception thrown by either writer call leads to a rollback below.
                        result2 = false;

                        // The loop ends on the innermost exception, so the alert shows the deepest
                        // message. For example, a wrapper around a database error shows the
                        // database text.
                        var errorMsg = ex.Message;
                        for (var loopEx = ex.InnerException; loopEx != null; loopEx = loopEx.InnerException)
                        {
                            errorMsg = loopEx.Message;
                        }
                        var message = string.Format(GetLocalResourceObject("Failure").ToString(), errorMsg);
                        ((BaseMaster)MasterPage).JavaScriptAlert(message, 0);
                    }
                    // The commit covers both files of the split path. The alert below counts the
                    // rows of both tables, for example 2 + 1 = 3.
                    if (result2)
                    {
                        transaction.Commit();

                        // Only the split path sets valid. The single-file path already showed its
                        // own alert inside GenerateFileV2.
                        if (valid && Pendencies_para_SemanticoInativo != null && Pendencies_para_SemanticoAtivo != null)
                        {
                            PopulateFileGrid(1);
                            ((BaseMaster)MasterPage).JavaScriptAlert(string.Format(GetLocalResourceObject("Success").ToString(), Pendencies_para_SemanticoInativo.Rows.Count + Pendencies_para_SemanticoAtivo.Rows.Count), 1);
                        }
                    }
                    else
                    {
                        // A writer that returned false has already shown its own alert. Master and
                        // detail rows saved in the transaction are undone here.
                        transaction.Rollback();
                    }
                }
                else
                {
                    // Payees whose component is neither "1" nor "2" use the CobreBemX writer
                    // without a transaction.
                    GenerateFile(Pendencies.Rows, payeeData.Rows[0]);
                }
            }
        }

        /// <summary>
        /// Returns true when the payee's BK_ID;CED_ID pair appears in the pipe-separated
        /// CREATEFILEINATIVESP parameter. For a value such as "1;10|2;20", a payee with BK_ID 2 and
        /// CED_ID 20 matches. An empty parameter returns false.
        /// </summary>
        private bool CreateFileInativeSP(DataRow pPayeeInfo)
        {
            if (String.IsNullOrEmpty(SystemParameters.CREATEFILEINATIVESP)) return false;
            string strGenerateTrailerDetails = SystemParameters.CREATEFILEINATIVESP;
            foreach (string fieldSplit in strGenerateTrailerDetails.Split('|'))
            {
                string[] parDor = fieldSplit.Split(';');
                // Entries that do not split into exactly two parts are skipped, not treated as
                // errors.
                if (parDor.Length == 2)
                {
                    if (parDor[0] == pPayeeInfo["BK_ID"].ToString() && parDor[1] == pPayeeInfo["CED_ID"].ToString()) return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Parses the cell's text with the current culture. An empty or DBNull cell gives "" and
        /// throws, unlike GetDecimal, which returns 0.
        /// </summary>
        private double GetDouble(DataRow pData, string pProperty)
        {
            return Double.Parse(pData[pProperty].ToString());
        }

        /// <summary>
        /// Same parsing rule as GetDouble. Used for BK_ID and CED_ID, which must hold whole
        /// numbers.
        /// </summary>
        private int GetInt(DataRow pData, string pProperty)
        {
            return Int32.Parse(pData[pProperty].ToString());
        }

        /// <summary>
        /// Returns pLength zeros, for example 5 gives "00000". For 0 or less it returns "0",
        /// because PadLeft never shortens a string.
        /// </summary>
        private string GetZeros(int pLength)
        {
            return "0".PadLeft(pLength, '0');
        }

        /// <summary>
        /// Builds the file name from the FileName_Pattern resource by replacing tokens that end in
        /// a hyphen with parts of the current time, the payee id and a per-day sequence. For
        /// example, the pattern "CED-_SEQ-.rem" with CED_ID 12 and a day count of 3 gives
        /// "12_3.rem".
        /// </summary>
        private string GenerateBankStatementFilename(DataRow pCedenteData, Transaction pTransaction = null)
        {
            string result = GetLocalResourceObject("FileName_Pattern").ToString();
            // "YYYY-" must be replaced before "YY-", because "YY-" also matches the tail of
            // "YYYY-" and would leave two stray "YY" characters.
            result = result.Replace("YYYY-", DateTime.Now.ToString("yyyy"));
            result = result.Replace("YY-", DateTime.Now.ToString("yy"));
            result = result.Replace("MM-", DateTime.Now.ToString("MM"));
            result = result.Replace("DD-", DateTime.Now.ToString("dd"));
            result = result.Replace("HH-", DateTime.Now.ToString("HH"));
            // MM- is the month and MI- the minutes. The pattern has to use MI- for minutes.
            result = result.Replace("MI-", DateTime.Now.ToString("mm"));
            result = result.Replace("SS-", DateTime.Now.ToString("ss"));
            result = result.Replace("SS-", DateTime.Now.ToString("ss"));
            result = result.Replace("FFF-", DateTime.Now.ToString("fff"));
            // DateTime.Now is read again for each token, so the parts can come from slightly
            // different instants.
            result = result.Replace("CED-", pCedenteData["CED_ID"].ToString());

            DataFieldCollection filtersCedente = new DataFieldCollection();
            filtersCedente.Add(TableDefinitions.CedenteTd._BK_ID, pCedenteData["BK_ID"].ToString());
            filtersCedente.Add(TableDefinitions.CedenteTd._CED_ID, pCedenteData["CED_ID"].ToString());
            // The day count is read through the caller's transaction when one is given, so it can
            // see rows saved earlier in the same click.
            OperationResult resultCedenteDayCount = DataObjects.Cedente.ReturnCedenteCountDay(filtersCedente, LocalInstance.ConnectionInfo, pTransaction);
            if (resultCedenteDayCount.IsValid && resultCedenteDayCount.ReturnObject != null)
            {
                result = result.Replace("SEQ-", resultCedenteDayCount.ReturnObject.ToString());
            }
            else
                result = result.Replace("SEQ-", pCedenteData["COUNT_DAY_FILES"].ToString());


            return result;
        }

        /// <summary>
        /// Builds CodigoTransmissao from the payee's TransmissionCode_Pattern_&lt;CED_ID&gt;
        /// resource by replacing tokens with the agency, account and code fields. Numeric tokens
        /// lose leading zeros and the hyphen. The STR tokens keep the text as stored.
        /// </summary>
        private string GenerateTransmissionCode(DataRow pCedenteData)
        {
            string result = GetLocalResourceObject("TransmissionCode_Pattern_" + pCedenteData["CED_ID"].ToString()).ToString();

            int tempValue = 0;

            // Hyphens are removed from the ids so that a value such as "1-2" fills the token as
            // "12".
            result = result.Replace("BKID-", pCedenteData["BK_ID"].ToString().Replace("-", string.Empty));
            result = result.Replace("CEDID-", pCedenteData["CED_ID"].ToString().Replace("-", string.Empty));

            // With CED_AGENCY "1234-5", AGENCY- becomes 12345. A value that is not numeric once
            // the hyphen is gone yields an empty string.
            if (Int32.TryParse(pCedenteData["CED_AGENCY"].ToString().Replace("-", string.Empty), out tempValue))
                result = result.Replace("AGENCY-", tempValue.ToString());
            else
                result = result.Replace("AGENCY-", string.Empty);

            // AGENCYNODV- keeps only the part before the hyphen, so "1234-5" gives 1234.
            if (Int32.TryParse(pCedenteData["CED_AGENCY"].ToString().Split('-').FirstOrDefault(), out tempValue))
                result = result.Replace("AGENCYNODV-", tempValue.ToString());
            else
                result = result.Replace("AGENCYNODV-", string.Empty);

            // With CED_CC "00123-4", CED_CC- becomes 1234, because the int parse drops the leading
            // zeros of "001234".
            if (Int32.TryParse(pCedenteData["CED_CC"].ToString().Replace("-", string.Empty), out tempValue))
                result = result.Replace("CED_CC-", tempValue.ToString());
            else
                result = result.Replace("CED_CC-", string.Empty);

            // CEDCCNODV- keeps the part before the hyphen as a number, so "00123-4" gives 123.
            if (Int32.TryParse(pCedenteData["CED_CC"].ToString().Split('-').FirstOrDefault(), out tempValue))
                result = result.Replace("CEDCCNODV-", tempValue.ToString());
            else
                result = result.Replace("CEDCCNODV-", string.Empty);

            // CEDCCNOLASTDIGIT- drops the last digit of that number, so "00123-4" gives 123 and
            // then "12".
            if (Int32.TryParse(pCedenteData["CED_CC"].ToString().Split('-').FirstOrDefault(), out tempValue))
                result = result.Replace("CEDCCNOLASTDIGIT-", tempValue.ToString().Substring(0, tempValue.ToString().Length - 1));
            else
                result = result.Replace("CEDCCNOLASTDIGIT-", string.Empty);

            // These two tokens keep the stored text, with only the hyphens removed.
            result = result.Replace("CODCEDENTE-", pCedenteData["CED_CODCEDENTE"].ToString().Replace("-", string.Empty));
            result = result.Replace("CEDCARTEIRA-", pCedenteData["CED_CARTEIRA"].ToString().Replace("-", string.Empty));


            // The STR variants keep leading zeros. For "00123-4", CEDCCSTR- gives "001234" and
            // CEDCCSTRNODV- gives "00123".
            result = result.Replace("AGENCYSTR-", pCedenteData["CED_AGENCY"].ToString().Replace("-", string.Empty));
            result = result.Replace("AGENCYSTRNODV-", pCedenteData["CED_AGENCY"].ToString().Split('-').FirstOrDefault());
            result = result.Replace("CEDCCSTR-", pCedenteData["CED_CC"].ToString().Replace("-", string.Empty));
            result = result.Replace("CEDCCSTRNODV-", pCedenteData["CED_CC"].ToString().Split('-').FirstOrDefault());
            // Takes the text before the hyphen and drops its last character, so "00123-4" gives
            // "0012". An empty CED_CC makes Substring throw.
            result = result.Replace("CEDCCSTRNOLASTDIGIT-", pCedenteData["CED_CC"].ToString().Split('-').FirstOrDefault().Substring(0, pCedenteData["CED_CC"].ToString().Split('-').FirstOrDefault().Length - 1));



            return result;
        }

        /// <summary>
        /// Writes one BoletoNet remittance file for the given titles and saves its master and
        /// detail rows through pTransaction. It returns false after showing an alert on any handled
        /// failure. With pMultiple true it leaves the download and the success alert to the caller.
        /// </summary>
        private bool GenerateFileV2(DataRowCollection pPendencies, DataRow pPayeeData, bool pMultiple, Transaction pTransaction)
        {
            // Master row fields. They are reused for every batch save, and the id is added to them
            // after the first save.
            DataFieldCollection filtersSaveSPFM = new DataFieldCollection();//MT
            // Detail rows waiting to be saved. The list is flushed every 150 titles and once more
            // after the loop.
            List<DataFieldCollection> listSaveSPFD = new List<DataFieldCollection>();//DT

            // Relative base folder for output files. Server.MapPath resolves it together with the
            // payee id below.
            string outputFilePath = GetLocalResourceObject("OutputFilePath").ToString();

            //Verify if deliveryorder is using additional provider
            string deliveryorderValueToOtherExtras = GetLocalResourceObject("DefaultExtraValue").ToString();
            // VALUETOOTHEREXTRAS set to "1" bills only SP_VALUE. Any other value, or the resource
            // default when the parameter cannot be read, adds the billet and delivery charges.
            OperationResult result = DataObjects.Select.SystemParameter("VTWEB", "VALUETOOTHEREXTRAS", LocalInstance.ConnectionInfo);

            OperationResult resultSaveSPFM = new OperationResult();
            int recordQty = 0;

            // Reset before each batch save, so every save stamps creation and registration with
            // the time it happens.
            DateTime SystemDate = DateTime.Now;

            int SPFM_ID = 0;
            decimal totalAmount = 0;

            // Each payee has its own folder under the output path. The folder is created on first
            // use.
            string outputFilePathFinal = Server.MapPath(outputFilePath + pPayeeData["CED_ID"].ToString() + "/");
            if (!Directory.Exists(outputFilePathFinal))
            {
                Directory.CreateDirectory(outputFilePathFinal);
            }

            string outputfilename = GenerateBankStatementFilename(pPayeeData, pTransaction);
            // FileMode.Create truncates a file of the same name, so a name that repeats within one
            // second, as the pattern allows, reuses the file.
            FileStream outputFileStream = new FileStream(outputFilePathFinal + outputfilename, FileMode.Create, FileAccess.Write);
            string outputFileLayout = GetLocalResourceObject("OutputFormat").ToString();


            // The BILLORDERFILEFORMAT system parameter takes precedence over the OutputFormat
            // resource. The resource is used only when the parameter cannot be read, and it must
            // not be empty then.
            var layout = DataObjects.Select.SystemParameter("VTWEB", "BILLORDERFILEFORMAT", LocalInstance.ConnectionInfo);
            var instructionRelativeA = pPayeeData["CED_INSTRUCT2"].ToString();

            if (layout.IsValid)
                outputFileLayout = layout.ReturnObject.ToString();
            else
            {
                if (String.IsNullOrEmpty(outputFileLayout))
                {
                    var errorMessage = String.Format(GetLocalResourceObject("FileLayoutNotSet").ToString());
                    ((BaseMaster)MasterPage).JavaScriptAlert(errorMessage, 0);
                    return false;
                }
            }

            if (result.IsValid)
                deliveryorderValueToOtherExtras = result.ReturnObject.ToString();



            // Keys for the next-sequence lookup. The lookup is scoped by bank and payee.
            DataFieldCollection fields = new DataFieldCollection();
            fields.Add(TableDefinitions.ScheduledPaymentsFileMtTd._BK_ID, pPayeeData["BK_ID"]);
            fields.Add(TableDefinitions.ScheduledPaymentsFileMtTd._CED_ID, pPayeeData["CED_ID"]);

            DataBase database = DataObjects.Instance.CreateDatabase(LocalInstance.ConnectionInfo);

            // Account and agency are split on the hyphen. The first part is the number and the
            // second, if present, is the check digit.
            string[] agenciaCC1 = pPayeeData["CED_CC"].ToString().Split('-');
            string[] agenciaCC2 = pPayeeData["CED_AGENCY"].ToString().Split('-');

            // The payee code without hyphens and dots must be all digits, because long.Parse below
            // throws otherwise.
            string transmissionCode = pPayeeData["CED_CODCEDENTE"].ToString().Replace("-", string.Empty).Replace(".", string.Empty);

            // One BoletoNet Cedente object is shared by every billet of the file.
            BoletoNet.Cedente loadedCedente = new BoletoNet.Cedente();
            loadedCedente.CPFCNPJ = pPayeeData["CED_DOCNUMBER"].ToString();
            loadedCedente.Nome = pPayeeData["CED_DESC"].ToString();
            loadedCedente.Carteira = pPayeeData["CED_CARTEIRA"].ToString();
            // Parsing through long drops leading zeros, so "001.234-5" becomes "0012345" and then
            // 12345, used both as the code text and as Convenio.
            loadedCedente.Codigo = long.Parse(transmissionCode).ToString();
            loadedCedente.Convenio = long.Parse(transmissionCode);
            loadedCedente.CodigoTransmissao = GenerateTransmissionCode(pPayeeData);
            loadedCedente.ContaBancaria = new BoletoNet.ContaBancaria();
            // Agency "1234-5" gives Agencia "1234" and DigitoAgencia "5". The int parse strips
            // leading zeros, so "0012" gives "12".
            loadedCedente.ContaBancaria.Agencia = int.Parse(agenciaCC2[0]).ToString();
            if (agenciaCC2.Length > 1)
                loadedCedente.ContaBancaria.DigitoAgencia = int.Parse(agenciaCC2[1]).ToString();
            // The account number is kept as text with its zeros. Only the check digit is parsed as
            // an int.
            loadedCedente.ContaBancaria.Conta = agenciaCC1[0].ToString();
            if (agenciaCC1.Length > 1)
                loadedCedente.ContaBancaria.DigitoConta = int.Parse(agenciaCC1[1]).ToString();

            // The remittance writer is built for the layout chosen above.
            BoletoNet.ArquivoRemessa arquivoRemessa = new BoletoNet.ArquivoRemessa(outputFileLayout);

            // Marks the file as shared when any of the four partner codes is filled. The same test
            // decides below whether each billet carries the partner values.
            if (!String.IsNullOrEmpty(pPayeeData["CED_CODPART1"].ToString()) ||
                !String.IsNullOrEmpty(pPayeeData["CED_CODPART2"].ToString()) ||
                !String.IsNullOrEmpty(pPayeeData["CED_CODPART3"].ToString()) ||
                !String.IsNullOrEmpty(pPayeeData["CED_CODPART4"].ToString()))
            {
                arquivoRemessa.Partilhado = "1";
            }

            // The sequence is read through a separate database object, not through pTransaction.
            // In the split path, a master row saved earlier in the transaction may not be visible
            // to this read.
            // A value not above the one used earlier in this request is moved past it.
            int fileSequence = Convert.ToInt32(ScheduledPaymentsFileMt.GetNextSeqSPFM(database, fields));
            if (fileSequence <= gLastFileSequence)
                fileSequence = gLastFileSequence + 1;
            gLastFileSequence = fileSequence;

            // The master row starts with status "P". The confirm command in the grid later changes
            // it to "S".
            filtersSaveSPFM.Add(TableDefinitions.ScheduledPaymentsFileMtTd._BK_ID, pPayeeData["BK_ID"]);
            filtersSaveSPFM.Add(TableDefinitions.ScheduledPaymentsFileMtTd._CED_ID, pPayeeData["CED_ID"]);
            filtersSaveSPFM.Add(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_FILENAME, outputfilename);
            filtersSaveSPFM.Add(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_FILELAYOUT, outputFileLayout);
            filtersSaveSPFM.Add(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_FOLDERNAME, outputFilePathFinal);
            // The record count comes from the input collection before any title is processed.
            // recordQty counts the same titles for the alert.
            filtersSaveSPFM.Add(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_RECORDQTY, pPendencies.Count);
            filtersSaveSPFM.Add(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_STATUS, "P");
            filtersSaveSPFM.Add(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_REGUSER, SessionUser.TruncName);
            // Stores the adjusted sequence, the same number later passed to the file writer.
            filtersSaveSPFM.Add(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_SEQ, fileSequence);


            // Billets are collected in memory and written in one call after every title is
            // processed.
            Boletos boletos = new Boletos();

            //Execute for each pending
            foreach (DataRow lPending in pPendencies)
            {
                Boleto billet = new Boleto();
                // Both flags are read from resources for each billet and apply the same way to
                // every billet of the file.
                if (GetLocalResourceObject("OnlyRegister") != null && GetLocalResourceObject("OnlyRegister").ToString() == "1")
                    billet.ApenasRegistrar = true;
                else
                    billet.ApenasRegistrar = false;

                if (GetLocalResourceObject("AutoDebit") != null && GetLocalResourceObject("AutoDebit").ToString() == "1")
                    billet.DebitoAutomatico = true;
                else
                    billet.DebitoAutomatico = false;


                // BK_ID must parse as an int. It selects both the document kind and the bank
                // implementation.
                billet.EspecieDocumento = new EspecieDocumento(GetInt(pPayeeData, "BK_ID"), "1");
                billet.Banco = BoletoNet.BancoFactory.InstanciaBanco(GetInt(pPayeeData, "BK_ID"));

                // The due date comes from SP_DTVCTO and the document date from SP_DTPROCESS. Both
                // conversions use the current culture when the cell is text.
                billet.DataVencimento = Convert.ToDateTime(lPending["SP_DTVCTO"]);
                decimal ammount = 0;

                // Example: with SP_VALUE 100, SP_VALORBOLETO 3 and SP_DELIVERYTAX 7, the flag "1"
                // bills 100 and any other flag bills 110.
                if (deliveryorderValueToOtherExtras.Equals("1"))
                    ammount = GetDecimal(lPending, "SP_VALUE");
                else
                    ammount = GetDecimal(lPending, "SP_VALUE") + GetDecimal(lPending, "SP_VALORBOLETO") + GetDecimal(lPending, "SP_DELIVERYTAX");

                // The running total is written to the master row on each batch save, so the row
                // holds the full sum once the last batch is saved.
                totalAmount += ammount;
                billet.ValorBoleto = ammount;
                billet.Carteira = pPayeeData["CED_CARTEIRA"].ToString();
                // Nosso numero and the receipt number are passed through unchanged from the
                // pending row.
                billet.NossoNumero = lPending["SP_NN"].ToString();
                billet.Cedente = loadedCedente;
                billet.Aceite = pPayeeData["CED_ACEITE"].ToString();
                billet.NumeroDocumento = lPending["ROM_RECEIPTNBR"].ToString();
                billet.DataDocumento = DateTime.Parse(lPending["SP_DTPROCESS"].ToString());
                // The payer is built from the provider document and short name, and its address
                // from the PRVADD_ and ST_CODE columns.
                billet.Sacado = new Sacado(lPending["PRV_DOCUMENT"].ToString(), lPending["PRV_SHORTDESC"].ToString());
                billet.Sacado.Endereco.End = lPending["PRVADD_ADDRESS_ADDNBR_ADDCOMP"].ToString();
                billet.Sacado.Endereco.Bairro = lPending["PRVADD_DISTRICT"].ToString();
                billet.Sacado.Endereco.Cidade = lPending["PRVADD_CITY"].ToString();
                billet.Sacado.Endereco.CEP = lPending["PRVADD_ZIP"].ToString();
                billet.Sacado.Endereco.UF = lPending["ST_CODE"].ToString();

                billet.Remessa = new Remessa();

                // Partner ids and their per-title values are copied only for shared payees. An
                // empty SP_PART*VALUE becomes 0 through GetDecimal.
                if (!String.IsNullOrEmpty(pPayeeData["CED_CODPART1"].ToString()) ||
                    !String.IsNullOrEmpty(pPayeeData["CED_CODPART2"].ToString()) ||
                    !String.IsNullOrEmpty(pPayeeData["CED_CODPART3"].ToString()) ||
                    !String.IsNullOrEmpty(pPayeeData["CED_CODPART4"].ToString()))
                {
                    billet.CedId1 = pPayeeData["CED_CODPART1"].ToString();
                    billet.ValorCedId1 = GetDecimal(lPending, "SP_PART1VALUE");
                    billet.CedId2 = pPayeeData["CED_CODPART2"].ToString();
                    billet.ValorCedId2 = GetDecimal(lPending, "SP_PART2VALUE");
                    billet.CedId3 = pPayeeData["CED_CODPART3"].ToString();
                    billet.ValorCedId3 = GetDecimal(lPending, "SP_PART3VALUE");
                    billet.CedId4 = pPayeeData["CED_CODPART4"].ToString();
                    billet.ValorCedId4 = GetDecimal(lPending, "SP_PART4VALUE");
                }



                // Penalty and interest are sent only when the payee has no particular contract,
                // meaning DBNull or 0 in CED_HASPARTICULARCONTRACT.
                if (pPayeeData["CED_HASPARTICULARCONTRACT"] == System.DBNull.Value || pPayeeData["CED_HASPARTICULARCONTRACT"].DBToDecimal() == 0)
                {
                    // Type "0" treats SP_PENALTYAMNT as an amount. Any other type treats it as a
                    // percentage.
                    if (lPending["SP_PENALTYTYPE"].ToString().Equals("0"))
                        billet.ValorMulta = GetDecimal(lPending, "SP_PENALTYAMNT");
                    else
                        billet.PercMulta = GetDecimal(lPending, "SP_PENALTYAMNT");

                    // The stored interest is divided by 30 for both the amount and the percentage
                    // form. For example, 3.00 becomes 0.10.
                    if (lPending["SP_INTERESTTYPE"].ToString().Equals("0"))
                        billet.JurosMora = GetDecimal(lPending, "SP_INTERESTAMNT") / 30;
                    else
                        billet.PercJurosMora = GetDecimal(lPending, "SP_INTERESTAMNT") / 30;
                }


                string InstructionBase;

                // Attendance-based text is used only when USEATTDESCONBILLET is "1" and the title
                // has an attendance row. Otherwise the plain instruction template is filled.
                if (SystemParameters.USEATTDESCONBILLET == "1")
                {
                    DataRow lAttendance = GetBilletAttendance(lPending);
                    if (lAttendance != null)
                        InstructionBase = GenerateInstructionAttendance(lPending, lAttendance, instructionRelativeA);
                    else
                        InstructionBase = GenerateInstruction(lPending, instructionRelativeA);
                }
                else
                {
                    InstructionBase = GenerateInstruction(lPending, instructionRelativeA);
                }


                // At most MaxInstructionNumber instruction lines, 3 when the resource is missing.
                // A value that is not an int makes Int32.Parse throw.
                int instructionsLength = GetLocalResourceObject("MaxInstructionNumber") != null ? Int32.Parse(GetLocalResourceObject("MaxInstructionNumber").ToString()) : 3;
                // With a count limit, the last part keeps the rest of the text, tags included.
                // With limit 3, "A<br>B<br>C<br>D" gives "A", "B" and "C<br>D".
                string[] instructions = InstructionBase.Split(new string[] { "<br>", "<br/>", "<br />" }, instructionsLength, StringSplitOptions.None);
                foreach (string dataStr in instructions)
                {
                    // Each part becomes one instruction bound to the billet bank's code and is
                    // attached to the payer.
                    Instrucao instruction = new Instrucao(billet.Banco.Codigo);
                    instruction.Descricao = dataStr;
                    billet.Sacado.Instrucoes.Add(instruction);
                }


                #region Remesa
                //Comando para envio ao banco
                int OccorenceType = 1;// default    ::  // 1 - Registrar o boleto; 2 - Solicitar baixa; 6 - Alteração de outros dados


                // Any value other than "0", including empty, keeps the code at 1 for every title
                // in this writer.
                string OnlyRegister = SystemParameters.CHANGEDELIVERYFIELDS;
                if (OnlyRegister == "0")
                {
                    // With CHANGEDELIVERYFIELDS "0", status "I" sends 2, an existing creating-file
                    // entry sends 6, and anything else stays 1.
                    if (lPending["SP_STATUS"].ToString().Equals("I"))
                        OccorenceType = 2;
                    else
                        if (ScheduledPaymentsFileDt.ExistsCreatingFile(LocalInstance.ConnectionInfo, GetDouble(lPending, "SP_ID")))//existeinclusao
                        OccorenceType = 6;
                }
                // The command is sent as two digits, so 2 becomes "02".
                billet.Remessa.CodigoOcorrencia = OccorenceType.ToString().PadLeft(2, '0');
                #endregion



                // One detail row per title. SP_ID links it to the scheduled payment, and the
                // command saved is the same code sent to the bank.
                DataFieldCollection filtersSaveSPFD = new DataFieldCollection();
                filtersSaveSPFD.Add(TableDefinitions.ScheduledPaymentsFileDtTd._SP_ID, GetDouble(lPending, "SP_ID"));
                filtersSaveSPFD.Add(TableDefinitions.ScheduledPaymentsFileDtTd._SPFD_STATUS, "A");
                filtersSaveSPFD.Add(TableDefinitions.ScheduledPaymentsFileDtTd._SPFD_REGDATE, DateTime.Now);
                filtersSaveSPFD.Add(TableDefinitions.ScheduledPaymentsFileDtTd._SPFD_REGUSER, SessionUser.TruncName);
                filtersSaveSPFD.Add(TableDefinitions.ScheduledPaymentsFileDtTd._SPFD_COMMAND, OccorenceType);
                listSaveSPFD.Add(filtersSaveSPFD);

                // Detail rows are flushed every 150 titles. With 320 titles, saves happen at 150
                // and 300, and the last 20 are saved after the loop.
                if (listSaveSPFD.Count == 150)
                {
                    SystemDate = DateTime.Now;
                    // The first save has no SPFM_ID and creates the master row. Later saves carry
                    // the returned id and FL_UPDONLYSTATUS 0, so they update the master fields
                    // rather than only its status.
                    if (SPFM_ID > 0 && !filtersSaveSPFM.Keys.Contains(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_ID))
                    {
                        filtersSaveSPFM.Add(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_ID, SPFM_ID);
                        //update only status
                        filtersSaveSPFM.Add(TableDefinitions.ScheduledPaymentsFileMtTd._FL_UPDONLYSTATUS, 0);
                    }
                    // The Contains checks let the same collection be reused: the first batch adds
                    // the keys, later batches overwrite their values.
                    if (!filtersSaveSPFM.Keys.Contains(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_TOTALAMOUNT))
                    {
                        filtersSaveSPFM.Add(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_TOTALAMOUNT, totalAmount);
                    }
                    else
                    {
                        filtersSaveSPFM[TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_TOTALAMOUNT] = totalAmount;

                    }
                    if (!filtersSaveSPFM.Keys.Contains(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_CREATIONDATE))
                    {
                        filtersSaveSPFM.Add(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_CREATIONDATE, SystemDate);
                    }
                    else
                    {
                        filtersSaveSPFM[TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_CREATIONDATE] = SystemDate;

                    }
                    if (!filtersSaveSPFM.Keys.Contains(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_REGDATE))
                    {
                        filtersSaveSPFM.Add(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_REGDATE, SystemDate);
                    }
                    else
                    {
                        filtersSaveSPFM[TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_REGDATE] = SystemDate;

                    }
                    // The save runs in pTransaction, so a later failure or exception in this click
                    // rolls these rows back in the caller.
                    resultSaveSPFM = ScheduledPaymentsFileMt.Save(filtersSaveSPFM, listSaveSPFD, LocalInstance.ConnectionInfo, pTransaction);
                    if (!resultSaveSPFM.IsValid)
                    {
                        var message = string.Format(GetLocalResourceObject("Failure").ToString(), "Erro ao salvar arquivo");
                        ((BaseMaster)MasterPage).JavaScriptAlert(message, 0);
                        return false;
                    }
                    // The returned master id is kept for the later batch saves.
                    SPFM_ID = Convert.ToInt32(resultSaveSPFM.ReturnObject);
                    // Clearing the list after a save keeps rows from being saved twice. With
                    // exactly 150 or 300 titles the list is empty after the loop and no further
                    // save runs.
                    listSaveSPFD.Clear();
                }
                // Counted after the batch check, so recordQty ends up equal to the number of
                // billets added.
                recordQty += 1;
                boletos.Add(billet);

            }
            // The fields are refreshed once more for the remainder. The save runs only when rows
            // are left, so a count that is an exact multiple of 150 relies on the in-loop save for
            // the final total.
            SystemDate = DateTime.Now;
            if (SPFM_ID > 0 && !filtersSaveSPFM.Keys.Contains(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_ID))
            {
                filtersSaveSPFM.Add(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_ID, SPFM_ID);
                //update only status
                filtersSaveSPFM.Add(TableDefinitions.ScheduledPaymentsFileMtTd._FL_UPDONLYSTATUS, 0);
            }
            if (!filtersSaveSPFM.Keys.Contains(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_TOTALAMOUNT))
            {
                filtersSaveSPFM.Add(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_TOTALAMOUNT, totalAmount);
            }
            else
            {
                filtersSaveSPFM[TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_TOTALAMOUNT] = totalAmount;

            }
            if (!filtersSaveSPFM.Keys.Contains(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_CREATIONDATE))
            {
                filtersSaveSPFM.Add(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_CREATIONDATE, SystemDate);
            }
            else
            {
                filtersSaveSPFM[TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_CREATIONDATE] = SystemDate;

            }
            if (!filtersSaveSPFM.Keys.Contains(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_REGDATE))
            {
                filtersSaveSPFM.Add(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_REGDATE, SystemDate);
            }
            else
            {
                filtersSaveSPFM[TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_REGDATE] = SystemDate;

            }
            // A failed save here returns false before any file content is written.
            if (listSaveSPFD.Count > 0)
            {
                resultSaveSPFM = ScheduledPaymentsFileMt.Save(filtersSaveSPFM, listSaveSPFD, LocalInstance.ConnectionInfo, pTransaction);
                if (!resultSaveSPFM.IsValid)
                {
                    var message = string.Format(GetLocalResourceObject("Failure").ToString(), "Erro ao salvar arquivo");
                    ((BaseMaster)MasterPage).JavaScriptAlert(message, 0);
                    return false;
                }
            }

            // The collection's bank is set from the payee's BK_ID, the same bank each billet uses.
            boletos.Banco = BoletoNet.BancoFactory.InstanciaBanco(GetInt(pPayeeData, "BK_ID"));
            MemoryStream m = new MemoryStream();
            bool fl_Delivery = false;
            // GERATRAILERDETALHES uses the same "BK_ID;CED_ID|..." form as CREATEFILEINATIVESP. A
            // match sets the flag passed to the writer for trailer details.
            string strGenerateTrailerDetails = SystemParameters.GERATRAILERDETALHES;
            if (!string.IsNullOrEmpty(strGenerateTrailerDetails))
            {
                foreach (string fieldSplit in strGenerateTrailerDetails.Split('|'))
                {
                    string[] parDor = fieldSplit.Split(';');
                    if (parDor.Length == 2)
                    {
                        if (parDor[0] == pPayeeData["BK_ID"].ToString() && parDor[1] == pPayeeData["CED_ID"].ToString()) fl_Delivery = true;
                    }
                }
            }

            m.WriteTo(outputFileStream);
            try
            {
                // BoletoNet writes the whole file to the stream. The convenio is passed as text,
                // together with the sequence chosen above.
                arquivoRemessa.GerarArquivoRemessa(loadedCedente.Convenio.ToString(), boletos.Banco, loadedCedente, boletos, outputFileStream, fileSequence, fl_Delivery);
            }
            catch (System.Exception ex)
            {
                // The loop ends on the innermost exception, so the alert shows its message. The
                // method then returns false and the caller rolls back.
                var errorMsg = ex.Message;
                for (var loopEx = ex.InnerException; loopEx != null; loopEx = loopEx.InnerException)
                {
                    errorMsg = loopEx.Message;
                }

                var message = string.Format(GetLocalResourceObject("Failure").ToString(), errorMsg);
                ((BaseMaster)MasterPage).JavaScriptAlert(message, 0);
                return false;
            }


            // In the split path neither file is pushed to the browser here. DownloadType "0"
            // streams the file only in single-file mode.
            if (!pMultiple)
            {
                if (GetLocalResourceObject("DownloadType").ToString() == "0")
                    PushOutputFile(GetInt(pPayeeData, "CED_ID"), outputFilePathFinal, outputfilename);
            }

            // In single-file mode the grid refresh and the alerts happen here. The split path
            // shows one combined alert in btnProcess_Click.
            if (!pMultiple)
            {
                PopulateFileGrid(1);
                ((BaseMaster)MasterPage).JavaScriptAlert(string.Format(GetLocalResourceObject("Success").ToString(), recordQty), 1);
                if (GetLocalResourceObject("DownloadType").ToString() == "1")
                    ((BaseMaster)MasterPage).JavaScriptAlert(string.Format(GetLocalResourceObject("DownloadMessage").ToString(), recordQty), 1);
            }
            return true;
        }

        /// <summary>
        /// Returns the agency number, a "0", then the payee code, each parsed as an int after
        /// removing hyphens. Agency "1234-5" and code "678" give "123450678". Any value that is not
        /// numeric makes int.Parse throw.
        /// </summary>
        private string GetTransmissionCode(DataRow pPayeeData)
        {
            string result = string.Empty;
            switch (pPayeeData["BK_ID"].ToString())
            {
                case "33":
                    break;
            }
            result = int.Parse(pPayeeData["CED_AGENCY"].ToString().Replace("-", "")).ToString() + "0" + int.Parse(pPayeeData["CED_CODCEDENTE"].ToString().Replace("-", "")).ToString();
            return result;
        }

        /// <summary>
        /// Writes the remittance through the CobreBemX component and saves master and detail rows
        /// without a transaction. It can then rewrite fields from a CNAB custom definition and, for
        /// the INTERCHANGE layout, replace the bank code. It finishes with the download, the last
        /// save, the grid refresh and the alerts.
        /// </summary>
        private bool GenerateFile(DataRowCollection pPendencies, DataRow pPayeeData)
        {
            // Index into detailPs shared by the CNAB custom patching. It is reset for each field
            // definition and read again by ChangeBankCod.
            int i = 0;
            

            // Per-title values in pendency order. The patch pass pairs them with the matching
            // record lines of the file in the same order.
            List<DetailP> detailPs = new List<DetailP>();
            DetailP detailP = null;
            
            // Number of titles written. It fills the count fields of the batch and file trailers.
            var detailPRegistersCount = 0;
            OperationResult resultSaveSPFM = new OperationResult();
            DateTime SystemDate = DateTime.Now;
            int SPFM_ID = 0;
            // Folder of the CobreBemX license files, relative to the site and resolved with
            // Server.MapPath.
            string cobreBemXConfigPath = GetLocalResourceObject("CobreBemXConfigPath").ToString();

            string outputFilePath = GetLocalResourceObject("OutputFilePath").ToString();
            string InstructionBase = pPayeeData["CED_INSTRUCT2"].ToString();

            DataFieldCollection filtersSaveSPFM = new DataFieldCollection();//MT
            List<DataFieldCollection> listSaveSPFD = new List<DataFieldCollection>();//DT

            // Unlike GenerateFileV2, an empty layout is not rejected here. The parameter value
            // replaces the resource value whenever it can be read.
            string OutputFormat = GetLocalResourceObject("OutputFormat").ToString();

            OperationResult layout = DataObjects.Select.SystemParameter("VTWEB", "BILLORDERFILEFORMAT", LocalInstance.ConnectionInfo);

            if (layout.IsValid)
                OutputFormat = layout.ReturnObject.ToString();

            //Verify if deliveryorder is using additional provider
            string deliveryorderValueToOtherExtras = GetLocalResourceObject("DefaultExtraValue").ToString();

            OperationResult result = DataObjects.Select.SystemParameter("VTWEB", "VALUETOOTHEREXTRAS", LocalInstance.ConnectionInfo);


            if (result.IsValid)
                deliveryorderValueToOtherExtras = result.ReturnObject.ToString();

            string outputFilePathFinal = Server.MapPath(outputFilePath + pPayeeData["CED_ID"].ToString() + "/");
            if (!Directory.Exists(outputFilePathFinal))
            {
                Directory.CreateDirectory(outputFilePathFinal);
            }

            // No transaction is passed, so the day count is read outside of any transaction.
            string outputfilename = GenerateBankStatementFilename(pPayeeData);
            double totalAmount = 0;


            // COM object from CobreBemX. The payee settings, the output file and the documents are
            // all set on it before GravaArquivoRemessa writes the file.
            CobreBemX.IContaCorrente cobreBemX = new ContaCorrenteClass();

            string licenseFileName = pPayeeData["CED_ARQUIVOLICENCA"].ToString();

            // The license file name comes from the payee row and is resolved under the configured
            // folder.
            cobreBemX.ArquivoLicenca = Server.MapPath(cobreBemXConfigPath + licenseFileName);
            if (cobreBemX.ArquivoLicenca == null)
            {
                var errorMessage = string.Format(GetLocalResourceObject("LicenseFileNotFound").ToString(), Server.MapPath(cobreBemXConfigPath + licenseFileName));
                ((BaseMaster)MasterPage).JavaScriptAlert(errorMessage, 0);
                return false;
            }

            DataFieldCollection fields = new DataFieldCollection();
            fields.Add(TableDefinitions.ScheduledPaymentsFileMtTd._BK_ID, pPayeeData["BK_ID"]);
            fields.Add(TableDefinitions.ScheduledPaymentsFileMtTd._CED_ID, pPayeeData["CED_ID"]);

            DataBase database = DataObjects.Instance.CreateDatabase(LocalInstance.ConnectionInfo);

            // Agency, account and payee code are passed exactly as stored, hyphens included.
            cobreBemX.CodigoAgencia = pPayeeData["CED_AGENCY"].ToString();
            cobreBemX.NumeroContaCorrente = pPayeeData["CED_CC"].ToString();
            cobreBemX.CodigoCedente = pPayeeData["CED_CODCEDENTE"].ToString();
            // CED_FATORVCTO must parse as an int. Any positive value sets NaoUsarFatorVencimento
            // to true.
            cobreBemX.NaoUsarFatorVencimento = (GetInt(pPayeeData, "CED_FATORVCTO") > 0);
            cobreBemX.OutroDadoConfiguracao1 = pPayeeData["CED_OBS01"].ToString();
            cobreBemX.OutroDadoConfiguracao2 = pPayeeData["CED_OBS02"].ToString();
            // The nosso numero range starts at as many zeros as the end value has characters, so
            // "99999" gives "00000".
            cobreBemX.InicioNossoNumero = GetZeros(pPayeeData["CED_FIMNOSSONUMERO"].ToString().Length);
            cobreBemX.FimNossoNumero = pPayeeData["CED_FIMNOSSONUMERO"].ToString();

            // The component writes into the payee folder under the generated name. The sequence
            // comes straight from GetNextSeqSPFM, with no check against gLastFileSequence.
            CobreBemX.IArquivoRemessa outputBankFile = cobreBemX.ArquivoRemessa;
            outputBankFile.Diretorio = outputFilePathFinal;
            outputBankFile.Layout = OutputFormat;
            outputBankFile.Arquivo = outputfilename;
            outputBankFile.Sequencia = Convert.ToInt32(ScheduledPaymentsFileMt.GetNextSeqSPFM(database, fields));

            filtersSaveSPFM.Add(TableDefinitions.ScheduledPaymentsFileMtTd._BK_ID, pPayeeData["BK_ID"]);
            filtersSaveSPFM.Add(TableDefinitions.ScheduledPaymentsFileMtTd._CED_ID, pPayeeData["CED_ID"]);
            filtersSaveSPFM.Add(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_FILENAME, outputfilename);
            filtersSaveSPFM.Add(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_FILELAYOUT, OutputFormat);
            filtersSaveSPFM.Add(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_FOLDERNAME, outputFilePathFinal);
            filtersSaveSPFM.Add(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_RECORDQTY, pPendencies.Count);
            filtersSaveSPFM.Add(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_STATUS, "P");
            filtersSaveSPFM.Add(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_REGUSER, SessionUser.TruncName);
            // The master row stores the same sequence number that the component writes into the
            // file.
            filtersSaveSPFM.Add(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_SEQ, outputBankFile.Sequencia);



            // Documents added to this collection become the records of the file.
            CobreBemX.IDocumentosCobranca documents = cobreBemX.DocumentosCobranca;

            //Execute for each pending
            foreach (DataRow lPending in pPendencies)
            {
                // Reading Add creates a new document and returns it, ready to be filled.
                CobreBemX.IDocumentoCobranca document = documents.Add;
                document.NomeSacado = lPending["PRV_SHORTDESC"].ToString();
                document.CPFSacado = lPending["PRV_DOCUMENT"].ToString();
                document.EnderecoSacado = lPending["PRVADD_ADDRESS_ADDNBR_ADDCOMP"].ToString();
                document.BairroSacado = lPending["PRVADD_DISTRICT"].ToString();
                document.CidadeSacado = lPending["PRVADD_CITY"].ToString();
                document.EstadoSacado = lPending["ST_CODE"].ToString();
                document.CepSacado = lPending["PRVADD_ZIP"].ToString();
                // Dates are passed as text. In a custom format "/" is the culture's date
                // separator, so the separator follows the current culture.
                document.DataDocumento = Convert.ToDateTime(lPending["SP_DTPROCESS"]).ToString("dd/MM/yyyy");
                document.DataVencimento = Convert.ToDateTime(lPending["SP_DTVCTO"]).ToString("dd/MM/yyyy");
                document.NumeroDocumento = lPending["ROM_RECEIPTNBR"].ToString();
                // Same amount rule as GenerateFileV2, computed in double. With 100, 3 and 7 and a
                // flag other than "1", the amount is 110.
                Double ammount = 0;
                if (deliveryorderValueToOtherExtras.Equals("1"))
                    ammount = GetDouble(lPending, "SP_VALUE");
                else
                    ammount = GetDouble(lPending, "SP_VALUE") + GetDouble(lPending, "SP_VALORBOLETO") + GetDouble(lPending, "SP_DELIVERYTAX");

                totalAmount += ammount;
                document.ValorDocumento = ammount;
                document.NossoNumero = lPending["SP_NN"].ToString();
                CobreBemX.IPadroesBoleto padroesBoleto = document.PadroesBoleto;


                // Both instruction builders fill the cashier instructions of the document's billet
                // defaults. The template is CED_INSTRUCT2 in both writers.
                if (SystemParameters.USEATTDESCONBILLET == "1")
                {
                    DataRow lAttendance = GetBilletAttendance(lPending);
                    if (lAttendance != null)
                        padroesBoleto.InstrucoesCaixa = GenerateInstructionAttendance(lPending, lAttendance, InstructionBase);
                    else
                        padroesBoleto.InstrucoesCaixa = GenerateInstruction(lPending, InstructionBase);
                }
                else
                {
                    padroesBoleto.InstrucoesCaixa = GenerateInstruction(lPending, InstructionBase);
                }


                // Same penalty and interest rules as GenerateFileV2, including the division by 30
                // for interest.
                if (pPayeeData["CED_HASPARTICULARCONTRACT"] == System.DBNull.Value || pPayeeData["CED_HASPARTICULARCONTRACT"].DBToDecimal() == 0)
                {
                    if (lPending["SP_PENALTYTYPE"].ToString().Equals("0"))
                        document.ValorMultaAtraso = GetDouble(lPending, "SP_PENALTYAMNT");
                    else
                        document.PercentualMultaAtraso = GetDouble(lPending, "SP_PENALTYAMNT");

                    if (lPending["SP_INTERESTTYPE"].ToString().Equals("0"))
                        document.ValorJurosDiaAtraso = GetDouble(lPending, "SP_INTERESTAMNT") / 30;
                    else
                        document.PercentualJurosDiaAtraso = GetDouble(lPending, "SP_INTERESTAMNT") / 30;
                }

                #region Remesa

                //Comando para envio ao banco
                int OccorenceType = 1;// default    ::  // 1 - Registrar o boleto; 2 - Solicitar baixa; 6 - Alteração de outros dados
                // The code actually meant for the bank. It differs from OccorenceType only when
                // CHANGEDELIVERYFIELDS is not "0" and the status is "I".
                int OccorenceTypeReal = 1;// default  


                // With CHANGEDELIVERYFIELDS "0", the component is given 2, 6 or 1 as in
                // GenerateFileV2.
                string OnlyRegister = SystemParameters.CHANGEDELIVERYFIELDS;
                if (OnlyRegister == "0")
                {
                    if (lPending["SP_STATUS"].ToString().Equals("I"))
                        OccorenceType = 2;
                    else
                        if (ScheduledPaymentsFileDt.ExistsCreatingFile(LocalInstance.ConnectionInfo, GetDouble(lPending, "SP_ID")))//existeinclusao
                        OccorenceType = 6;
                    document.AcaoCobrancaRemessa = OccorenceType.ToString().PadLeft(2, '0');
                }
                else
                {
                    // Otherwise a status "I" title is written as "01" by the component, while
                    // OccorenceTypeReal 2 goes into DetailP. The custom patch then overwrites
                    // codmovimentoremessa with it.
                    if (lPending["SP_STATUS"].ToString().Equals("I"))
                    {
                        OccorenceTypeReal = 2;
                        OccorenceType = 1;
                    }
                    document.AcaoCobrancaRemessa = OccorenceType.ToString().PadLeft(2, '0');
                }
                #endregion
                // The detail row records OccorenceType, the code given to the component, not
                // OccorenceTypeReal.
                DataFieldCollection filtersSaveSPFD = new DataFieldCollection();
                filtersSaveSPFD.Add(TableDefinitions.ScheduledPaymentsFileDtTd._SP_ID, GetDouble(lPending, "SP_ID"));
                filtersSaveSPFD.Add(TableDefinitions.ScheduledPaymentsFileDtTd._SPFD_STATUS, "A");
                filtersSaveSPFD.Add(TableDefinitions.ScheduledPaymentsFileDtTd._SPFD_REGDATE, DateTime.Now);
                filtersSaveSPFD.Add(TableDefinitions.ScheduledPaymentsFileDtTd._SPFD_REGUSER, SessionUser.TruncName);
                filtersSaveSPFD.Add(TableDefinitions.ScheduledPaymentsFileDtTd._SPFD_COMMAND, OccorenceType);
                listSaveSPFD.Add(filtersSaveSPFD);

                // Same 150-row batching as GenerateFileV2, but each save commits on its own.
                if (listSaveSPFD.Count == 150)
                {
                    SystemDate = DateTime.Now;
                    if (SPFM_ID > 0 && !filtersSaveSPFM.Keys.Contains(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_ID))
                    {
                        filtersSaveSPFM.Add(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_ID, SPFM_ID);
                        //update only status
                        filtersSaveSPFM.Add(TableDefinitions.ScheduledPaymentsFileMtTd._FL_UPDONLYSTATUS, 0);
                    }
                    if (!filtersSaveSPFM.Keys.Contains(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_TOTALAMOUNT))
                    {
                        filtersSaveSPFM.Add(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_TOTALAMOUNT, totalAmount);
                    }
                    else
                    {
                        filtersSaveSPFM[TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_TOTALAMOUNT] = totalAmount;

                    }
                    if (!filtersSaveSPFM.Keys.Contains(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_CREATIONDATE))
                    {
                        filtersSaveSPFM.Add(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_CREATIONDATE, SystemDate);
                    }
                    else
                    {
                        filtersSaveSPFM[TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_CREATIONDATE] = SystemDate;

                    }
                    if (!filtersSaveSPFM.Keys.Contains(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_REGDATE))
                    {
                        filtersSaveSPFM.Add(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_REGDATE, SystemDate);
                    }
                    else
                    {
                        filtersSaveSPFM[TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_REGDATE] = SystemDate;

                    }
                    // A failed save alerts and stops the run. Otherwise SPFM_ID takes the
                    // returned master id, and the batch is cleared.
                    resultSaveSPFM = ScheduledPaymentsFileMt.Save(filtersSaveSPFM, listSaveSPFD, LocalInstance.ConnectionInfo);
                    if (!resultSaveSPFM.IsValid)
                    {
                        var message = string.Format(GetLocalResourceObject("Failure").ToString(), "Erro ao salvar arquivo");
                        ((BaseMaster)MasterPage).JavaScriptAlert(message, 0);
                        return false;
                    }
                    SPFM_ID = Convert.ToInt32(resultSaveSPFM.ReturnObject);
                    listSaveSPFD.Clear();
                }


                // The Action carries the real code, for example "2" for an inactive title that was
                // written as "01".
                detailP = new DetailP();
                detailP.Action = OccorenceTypeReal.ToString();
                detailP.NossoNumero = document.NossoNumero;
                // The penalty amount is written with two fraction digits and no separator,
                // whatever the culture. For example, 2.5 becomes "250".
                detailP.PenaltyAmnt = document.ValorMultaAtraso.ToString("0.00", CultureInfo.InvariantCulture).Replace(".", "");
                detailPs.Add(detailP);
                detailPRegistersCount += 1;
            }


            // The component writes the file to disk. Bank 237 then has the line break after its
            // last line removed.
            cobreBemX.GravaArquivoRemessa();
            if (pPayeeData["BK_ID"].ToString() == "237")
            {
                ReleaseLastLine(outputFilePathFinal, outputfilename);
            }



            #region CNAB Custom

            //Verify if exists a file settings
            OperationResult resultCNABCustom = DataObjects.Select.SystemParameter("VTWEB", ("CNABCUSTOM_" + pPayeeData["CED_ID"].ToString()), LocalInstance.ConnectionInfo);

            // The parameter must hold the path of an existing file. Otherwise the whole patch step
            // is skipped.
            if (resultCNABCustom.IsValid && System.IO.File.Exists(resultCNABCustom.ReturnObject.ToString()))
            {
                // Only the file name part of the configured path is passed on, together with the
                // output file name.
                string configPath = System.IO.Path.GetFileName(resultCNABCustom.ReturnObject.ToString());
                string stUsoBanco = "0";
                string nossoNumero = "0";
                string vlMulta = "0";


                CNABCustom c = new
                    CNABCustom(outputfilename, configPath);
                string path = System.IO.Path.Combine(outputFilePathFinal, outputfilename);
                System.IO.FileInfo t = new System.IO.FileInfo(path);


                string fieldValue = string.Empty;

                // The file is read fully into memory, patched line by line, and written back at
                // the end.
                var lines = new List<String>(System.IO.File.ReadAllLines(path));

                // Each field definition is applied in turn. A field changes the text at Start over
                // Length characters in the lines its group selects.
                foreach (CNABCustom.DeliveryFields line in c.FieldData)
                {

                    // Each detail field walks the DetailP list from the start again. For example,
                    // a nossonumero field and a multa field each pair the first matching line with
                    // detailPs[0].
                    i = 0;


                    if (line.Group == "HeaderArquivo")
                    {
                        string replacePattern = string.Empty;
                        int goLine = 0;

                        fieldValue = lines[goLine].ToString();

                        // Remove then Insert replaces exactly Length characters. A value longer
                        // than Length makes the line grow instead of being cut.
                        if (line.Id == "horageracaoarquivo")
                            replacePattern = fieldValue.Remove(line.Start, (int)line.Length).Insert(line.Start, DateTime.Now.ToString("HHmmss"));
                        else
                            replacePattern = fieldValue.Remove(line.Start, (int)line.Length).Insert(line.Start, line.Value);

                        lines[goLine] = replacePattern;

                    }
                    //Set the header
                    else if (line.Group == "HeaderLote")
                    {

                        string replacePattern = string.Empty;
                        int goLine = 1;

                        fieldValue = lines[goLine].ToString();

                        // The recording date takes today's date as ddMMyyyy and the generation
                        // time takes HHmmss. Other fields take the configured Value.
                        if (line.Id == "datagravacaoarqremessa")
                            replacePattern = fieldValue.Remove(line.Start, (int)line.Length).Insert(line.Start, DateTime.Now.ToString("ddMMyyyy"));
                        else
                            replacePattern = fieldValue.Remove(line.Start, (int)line.Length).Insert(line.Start, line.Value);

                        lines[goLine] = replacePattern;
                    }

                    else if (line.Group == "InicioLote")
                    {
                        string replacePattern = string.Empty;
                        int goLine = 2;

                        fieldValue = lines[goLine].ToString();
                        replacePattern = fieldValue.Remove(line.Start, (int)line.Length).Insert(line.Start, line.Value);

                        lines[goLine] = replacePattern;
                    }
                    //Set the DetailP
                    else if (line.Group == "DetailP")
                    {
                        // For bank 33 a P segment is a line whose character at index 13 is "P".
                        // Lines starting with "1" also take a DetailP, so every line must be at
                        // least 14 characters long.
                        if (pPayeeData["BK_ID"].ToString() == "33")
                        {
                            for (int goLine = 0; goLine < lines.Count; goLine++)
                            {

                                if (lines[goLine].Substring(13, 1) == "P")
                                {
                                    if (detailPs != null)
                                    {
                                        // Each matching line takes the next DetailP. There is no
                                        // bounds check here, so the file must not hold more
                                        // matching lines than titles.
                                        nossoNumero = detailPs[i].NossoNumero;
                                        stUsoBanco = detailPs[i].Action;
                                        i += 1;
                                    }

                                    string replacePattern = string.Empty;




                                    // The nosso numero gets the digit from Module11Base9 appended
                                    // and is left-padded with zeros to Length. For example "1234"
                                    // with digit d and Length 8 gives "0001234d".
                                    if (line.Id == "nossonumero")
                                    {
                                        int moduleResult = 0;
                                        moduleResult = Module11.Module11Base9(nossoNumero);
                                        replacePattern = lines[goLine].ToString().Remove(line.Start, (int)line.Length).Insert(line.Start, (nossoNumero + moduleResult.ToString()).PadLeft((int)line.Length, '0'));
                                    }
                                    else if (line.Id == "numerocontacorrente")
                                    {
                                        // The account number comes from the component's own value,
                                        // hyphen removed and left-padded with zeros.
                                        string numberCC = cobreBemX.NumeroContaCorrente.Replace("-", "");
                                        replacePattern = lines[goLine].ToString().Remove(line.Start, (int)line.Length).Insert(line.Start, numberCC.PadLeft((int)line.Length, '0'));

                                    }
                                    else if (line.Id == "codmovimentoremessa")
                                    {
                                        // The movement code is the DetailP Action, left-padded
                                        // with zeros, so 2 with Length 2 gives "02".
                                        replacePattern = lines[goLine].ToString().Remove(line.Start, (int)line.Length).Insert(line.Start, stUsoBanco.PadLeft((int)line.Length, '0'));
                                    }
                                    else
                                        replacePattern = lines[goLine].ToString().Remove(line.Start, (int)line.Length).Insert(line.Start, line.Value);

                                    lines[goLine] = replacePattern;

                                }
                                else if (lines[goLine].Substring(0, 1) == "1")
                                {

                                    // Record type "1" lines also carry the penalty text prepared
                                    // from ValorMulta, for the multa field.
                                    if (detailPs != null)
                                    {
                                        nossoNumero = detailPs[i].NossoNumero;
                                        stUsoBanco = detailPs[i].Action;
                                        vlMulta = detailPs[i].PenaltyAmnt;
                                        i += 1;
                                    }

                                    string replacePattern = string.Empty;


                                    if (line.Id == "nossonumero")
                                    {
                                        int moduleResult = 0;
                                        moduleResult = Module11.Module11Base9(nossoNumero);
                                        replacePattern = lines[goLine].ToString().Remove(line.Start, (int)line.Length).Insert(line.Start, (nossoNumero + moduleResult.ToString()).PadLeft((int)line.Length, '0'));
                                    }

                                    else if (line.Id == "codmovimentoremessa")
                                    {
                                        replacePattern = lines[goLine].ToString().Remove(line.Start, (int)line.Length).Insert(line.Start, stUsoBanco.PadLeft((int)line.Length, '0'));
                                    }

                                    else if (line.Id == "multa")
                                    {
                                        replacePattern = lines[goLine].ToString().Remove(line.Start, (int)line.Length).Insert(line.Start, vlMulta.PadLeft((int)line.Length, '0'));
                                    }

                                    else
                                        replacePattern = lines[goLine].ToString().Remove(line.Start, (int)line.Length).Insert(line.Start, line.Value);

                                    lines[goLine] = replacePattern;
                                }
                            }

                        }
                        //Using fragment from layout
                        else if (OutputFormat == "CNAB400")
                        {
                            // In CNAB400 for bank 41, two matching lines share one title. A
                            // DetailP is taken only on even occurrences, so occurrences 0 and 1
                            // use detailPs[0], and 2 and 3 use detailPs[1].
                            if (pPayeeData["BK_ID"].ToString() == "41")
                            {
                                int occurences = 0;
                                for (int goLine = 0; goLine < lines.Count; goLine++)
                                {

                                    // FirstChar, when set, replaces the default record type "1" as
                                    // the line selector.
                                    if ((String.IsNullOrEmpty(line.FirstChar) && lines[goLine].Substring(0, 1) == "1") || (!String.IsNullOrEmpty(line.FirstChar) && lines[goLine].Substring(0, 1) == line.FirstChar))
                                    {
                                        bool valid = true;

                                        if (detailPs != null)
                                        {
                                            if (occurences % 2 == 0)
                                            {
                                                nossoNumero = detailPs[i].NossoNumero;
                                                stUsoBanco = detailPs[i].Action;
                                                vlMulta = detailPs[i].PenaltyAmnt;
                                                i += 1;
                                            }
                                        }

                                        string replacePattern = string.Empty;


                                        if (line.Id == "nossonumero" && valid)
                                        {
                                            int moduleResult = 0;
                                            moduleResult = Module11.Module11Base9(nossoNumero);
                                            replacePattern = lines[goLine].ToString().Remove(line.Start, (int)line.Length).Insert(line.Start, (nossoNumero + moduleResult.ToString()).PadLeft((int)line.Length, '0'));
                                        }

                                        else if (line.Id == "codmovimentoremessa" && valid)
                                        {
                                            replacePattern = lines[goLine].ToString().Remove(line.Start, (int)line.Length).Insert(line.Start, stUsoBanco.PadLeft((int)line.Length, '0'));
                                        }

                                        else if (line.Id == "multa" && valid)
                                        {
                                            replacePattern = lines[goLine].ToString().Remove(line.Start, (int)line.Length).Insert(line.Start, vlMulta.PadLeft((int)line.Length, '0'));
                                        }

                                        else
                                            replacePattern = lines[goLine].ToString().Remove(line.Start, (int)line.Length).Insert(line.Start, line.Value);

                                        lines[goLine] = replacePattern;

                                        occurences += 1;
                                    }

                                }
                            }
                            else
                            {

                                // For other CNAB400 banks each matching line takes the next
                                // DetailP. Once the list runs out, valid turns false and the
                                // special fields fall back to the configured Value.
                                for (int goLine = 0; goLine < lines.Count; goLine++)
                                {

                                    if ((String.IsNullOrEmpty(line.FirstChar) && lines[goLine].Substring(0, 1) == "1") || (!String.IsNullOrEmpty(line.FirstChar) && lines[goLine].Substring(0, 1) == line.FirstChar))
                                    {
                                        bool valid = true;

                                        if (detailPs != null)
                                        {
                                            if (i < detailPs.Count())
                                            {
                                                nossoNumero = detailPs[i].NossoNumero;
                                                stUsoBanco = detailPs[i].Action;
                                                vlMulta = detailPs[i].PenaltyAmnt;
                                                i += 1;
                                            }
                                            else
                                                valid = false;

                                        }

                                        string replacePattern = string.Empty;


                                        if (line.Id == "nossonumero" && valid)
                                        {
                                            int moduleResult = 0;
                                            moduleResult = Module11.Module11Base9(nossoNumero);
                                            replacePattern = lines[goLine].ToString().Remove(line.Start, (int)line.Length).Insert(line.Start, (nossoNumero + moduleResult.ToString()).PadLeft((int)line.Length, '0'));
                                        }

                                        else if (line.Id == "codmovimentoremessa" && valid)
                                        {
                                            replacePattern = lines[goLine].ToString().Remove(line.Start, (int)line.Length).Insert(line.Start, stUsoBanco.PadLeft((int)line.Length, '0'));
                                        }

                                        else if (line.Id == "multa" && valid)
                                        {
                                            replacePattern = lines[goLine].ToString().Remove(line.Start, (int)line.Length).Insert(line.Start, vlMulta.PadLeft((int)line.Length, '0'));
                                        }

                                        else
                                            replacePattern = lines[goLine].ToString().Remove(line.Start, (int)line.Length).Insert(line.Start, line.Value);

                                        lines[goLine] = replacePattern;
                                    }

                                }
                            }
                        }
                        else
                        {
                            // other banks
                            for (int goLine = 0; goLine < lines.Count; goLine++)
                            {

                                // Other formats select P segments by the character at index 13. As
                                // in the bank 33 branch, each P line takes the next DetailP
                                // without a bounds check.
                                if (lines[goLine].Substring(13, 1) == "P")
                                {
                                    if (detailPs != null)
                                    {
                                        nossoNumero = detailPs[i].NossoNumero;
                                        stUsoBanco = detailPs[i].Action;
                                        i += 1;
                                    }

                                    string replacePattern = string.Empty;


                                    if (line.Id == "nossonumero")
                                    {
                                        int moduleResult = 0;
                                        moduleResult = Module11.Module11Base9(nossoNumero);
                                        replacePattern = lines[goLine].ToString().Remove(line.Start, (int)line.Length).Insert(line.Start, (nossoNumero + moduleResult.ToString()).PadLeft((int)line.Length, '0'));
                                    }

                                    else if (line.Id == "numerocontacorrente")
                                    {
                                        string numberCC = cobreBemX.NumeroContaCorrente.Replace("-", "");
                                        replacePattern = lines[goLine].ToString().Remove(line.Start, (int)line.Length).Insert(line.Start, numberCC.PadLeft((int)line.Length, '0'));
                                    }

                                    else if (line.Id == "codmovimentoremessa")
                                    {
                                        replacePattern = lines[goLine].ToString().Remove(line.Start, (int)line.Length).Insert(line.Start, stUsoBanco.PadLeft((int)line.Length, '0'));
                                    }

                                    else
                                        replacePattern = lines[goLine].ToString().Remove(line.Start, (int)line.Length).Insert(line.Start, line.Value);
                                    lines[goLine] = replacePattern;


                                }
                            }
                        }


                    }
                    else if (line.Group == "DetailQ")
                    {
                        // For bank 33 a Q line takes the next DetailP for its movement code. Lines
                        // starting with "7" or "2" that are not Q segments get the configured
                        // Value at the same position.
                        if (pPayeeData["BK_ID"].ToString() == "33")
                        {
                            for (int goLine = 0; goLine < lines.Count; goLine++)
                            {
                                if (lines[goLine].Substring(13, 1) == "Q")
                                {
                                    if (detailPs != null)
                                    {
                                        nossoNumero = detailPs[i].NossoNumero;
                                        stUsoBanco = detailPs[i].Action;
                                        i += 1;
                                    }


                                    string replacePattern = string.Empty;

                                    if (line.Id == "codmovimentoremessa")
                                    {
                                        replacePattern = lines[goLine].ToString().Remove(line.Start, (int)line.Length).Insert(line.Start, stUsoBanco.PadLeft((int)line.Length, '0'));
                                    }
                                    else
                                        replacePattern = lines[goLine].ToString().Remove(line.Start, (int)line.Length).Insert(line.Start, line.Value);

                                    lines[goLine] = replacePattern;

                                }
                                else
                                {
                                    string replacePattern = string.Empty;
                                    if (lines[goLine].Substring(0, 1) == "7")
                                    {
                                        replacePattern = lines[goLine].ToString().Remove(line.Start, (int)line.Length).Insert(line.Start, line.Value);
                                        lines[goLine] = replacePattern;
                                    }
                                    else if (lines[goLine].Substring(0, 1) == "2")
                                    {
                                        replacePattern = lines[goLine].ToString().Remove(line.Start, (int)line.Length).Insert(line.Start, line.Value);
                                        lines[goLine] = replacePattern;
                                    }



                                }




                            }

                        }
                        //Using fragment from layout
                        else if (OutputFormat == "CNAB400")
                        {
                            // In CNAB400 the Q group selects record type "2", or FirstChar when
                            // set, with the same bounds-checked pairing as the P group.
                            for (int goLine = 0; goLine < lines.Count; goLine++)
                            {
                                if ((String.IsNullOrEmpty(line.FirstChar) && lines[goLine].Substring(0, 1) == "2") || (!String.IsNullOrEmpty(line.FirstChar) && lines[goLine].Substring(0, 1) == line.FirstChar))
                                {
                                    bool valid = true;

                                    if (detailPs != null)
                                    {
                                        if (i < detailPs.Count())
                                        {
                                            nossoNumero = detailPs[i].NossoNumero;
                                            stUsoBanco = detailPs[i].Action;
                                            vlMulta = detailPs[i].PenaltyAmnt;
                                            i += 1;
                                        }
                                        else
                                            valid = false;

                                    }

                                    string replacePattern = string.Empty;


                                    if (line.Id == "nossonumero" && valid)
                                    {
                                        int moduleResult = 0;
                                        moduleResult = Module11.Module11Base9(nossoNumero);
                                        replacePattern = lines[goLine].ToString().Remove(line.Start, (int)line.Length).Insert(line.Start, (nossoNumero + moduleResult.ToString()).PadLeft((int)line.Length, '0'));
                                    }

                                    else if (line.Id == "codmovimentoremessa" && valid)
                                    {
                                        replacePattern = lines[goLine].ToString().Remove(line.Start, (int)line.Length).Insert(line.Start, stUsoBanco.PadLeft((int)line.Length, '0'));
                                    }

                                    else if (line.Id == "multa" && valid)
                                    {
                                        replacePattern = lines[goLine].ToString().Remove(line.Start, (int)line.Length).Insert(line.Start, vlMulta.PadLeft((int)line.Length, '0'));
                                    }

                                    else
                                        replacePattern = lines[goLine].ToString().Remove(line.Start, (int)line.Length).Insert(line.Start, line.Value);

                                    lines[goLine] = replacePattern;

                                }

                            }
                        }
                        else
                        {
                            //other banks
                            for (int goLine = 0; goLine < lines.Count; goLine++)
                            {
                                if (lines[goLine].Substring(13, 1) == "Q")
                                {
                                    if (detailPs != null)
                                    {
                                        nossoNumero = detailPs[i].NossoNumero;
                                        stUsoBanco = detailPs[i].Action;
                                        i += 1;
                                    }

                                    string replacePattern = string.Empty;

                                    if (line.Id == "codmovimentoremessa")
                                    {
                                        replacePattern = lines[goLine].ToString().Remove(line.Start, (int)line.Length).Insert(line.Start, stUsoBanco.PadLeft((int)line.Length, '0'));
                                    }

                                    else
                                        replacePattern = lines[goLine].ToString().Remove(line.Start, (int)line.Length).Insert(line.Start, line.Value);

                                    lines[goLine] = replacePattern;

                                }
                            }
                        }
                    }
                    else if (line.Group == "DetailR")
                    {
                        //Using fragment from layout
                        if (OutputFormat == "CNAB400")
                        {
                            // In CNAB400 the R group selects record type "3", or FirstChar when
                            // set. Only the movement code is taken from DetailP.
                            for (int goLine = 0; goLine < lines.Count; goLine++)
                            {
                                if ((String.IsNullOrEmpty(line.FirstChar) && lines[goLine].Substring(0, 1) == "3") || (!String.IsNullOrEmpty(line.FirstChar) && lines[goLine].Substring(0, 1) == line.FirstChar))
                                {
                                    bool valid = true;

                                    if (detailPs != null)
                                    {
                                        if (i < detailPs.Count())
                                        {
                                            nossoNumero = detailPs[i].NossoNumero;
                                            stUsoBanco = detailPs[i].Action;
                                            i += 1;
                                        }
                                        else
                                            valid = false;

                                    }

                                    string replacePattern = string.Empty;
                                    if (line.Id == "codmovimentoremessa" && valid)
                                    {
                                        replacePattern = lines[goLine].ToString().Remove(line.Start, (int)line.Length).Insert(line.Start, stUsoBanco.PadLeft((int)line.Length, '0'));
                                    }


                                    else
                                        replacePattern = lines[goLine].ToString().Remove(line.Start, (int)line.Length).Insert(line.Start, line.Value);

                                    lines[goLine] = replacePattern;

                                }
                            }
                        }
                        else
                        {
                            // Otherwise R segments are found by the character at index 13, pairing
                            // each with the next DetailP.
                            for (int goLine = 0; goLine < lines.Count; goLine++)
                            {
                                if (lines[goLine].Substring(13, 1) == "R")
                                {
                                    if (detailPs != null)
                                    {
                                        nossoNumero = detailPs[i].NossoNumero;
                                        stUsoBanco = detailPs[i].Action;
                                        i += 1;
                                    }

                                    string replacePattern = string.Empty;
                                    if (line.Id == "codmovimentoremessa")
                                    {
                                        replacePattern = lines[goLine].ToString().Remove(line.Start, (int)line.Length).Insert(line.Start, stUsoBanco.PadLeft((int)line.Length, '0'));
                                    }

                                    else
                                        replacePattern = lines[goLine].ToString().Remove(line.Start, (int)line.Length).Insert(line.Start, line.Value);

                                    lines[goLine] = replacePattern;

                                }
                            }
                        }
                    }


                    else if (line.Group == "FinalLote")
                    {
                        string replacePattern = string.Empty;
                        // FinalLote is the third line from the end and TrailerLote the second.
                        // TrailerArquivo below is the last line.
                        int goLine = lines.Count - 3;

                        fieldValue = lines[goLine].ToString();

                        replacePattern = fieldValue.Remove(line.Start, (int)line.Length).Insert(line.Start, line.Value);

                        lines[goLine] = replacePattern;
                    }

                    else if (line.Group == "TrailerLote")
                    {
                        string replacePattern = string.Empty;
                        int goLine = lines.Count - 2;

                        fieldValue = lines[goLine].ToString();

                        // The title count is padded to 6 digits, whatever the field Length, so 42
                        // becomes "000042".
                        if (line.Id == "qtdtituloscobrancasimples")
                            replacePattern = fieldValue.Remove(line.Start, (int)line.Length).Insert(line.Start, detailPRegistersCount.ToString().PadLeft(6, '0'));
                        else
                            replacePattern = fieldValue.Remove(line.Start, (int)line.Length).Insert(line.Start, line.Value);

                        lines[goLine] = replacePattern;
                    }
                    else if (line.Group == "TrailerArquivo")
                    {
                        string replacePattern = string.Empty;
                        int goLine = lines.Count - 1;

                        fieldValue = lines[goLine].ToString();

                        if (line.Id == "qtdtituloscobrancasimples")
                            replacePattern = fieldValue.Remove(line.Start, (int)line.Length).Insert(line.Start, detailPRegistersCount.ToString().PadLeft(6, '0'));
                        else
                            replacePattern = fieldValue.Remove(line.Start, (int)line.Length).Insert(line.Start, line.Value);

                        lines[goLine] = replacePattern;
                    }
                }

                // The patched lines are written back with a line break after each line. For bank
                // 237 the final line break is removed again afterwards.
                System.IO.File.WriteAllLines(path, lines.ToArray());
                // WriteAllLines ends the file with a line break, so bank 237 has it removed once
                // more after the patch.
                if (pPayeeData["BK_ID"].ToString() == "237")
                {
                    ReleaseLastLine(outputFilePathFinal, outputfilename);
                }
            }
            #endregion

            var bankCodChange = SystemParameters.CHANGEBANKCOD;
            var layoutFormat = SystemParameters.BILLORDERFILEFORMAT;
            // The bank code is replaced only when CHANGEBANKCOD is set and the layout parameter is
            // INTERCHANGE. The parameter has the form "code|name|carteira|currency".
            if (!String.IsNullOrEmpty(bankCodChange) && layoutFormat == "INTERCHANGE")
            {
                string newBankCode = string.Empty;
                string bankName = string.Empty;
                string cedCarteira = string.Empty;
                string currency = string.Empty;
                // Fewer than four parts throw on indexing. The catch then alerts and returns false
                // before the download and the final save.
                var bankSettings = bankCodChange.Split('|');
                try
                {
                    newBankCode = bankSettings[0];
                    bankName = bankSettings[1];
                    cedCarteira = bankSettings[2];
                    currency = bankSettings[3];

                }
                catch (IndexOutOfRangeException)
                {
                    var errorMessage = GetLocalResourceObject("ChangeBankCodParameter").ToString();
                    ((BaseMaster)MasterPage).JavaScriptAlert(errorMessage, 0);
                    return false;
                }
                finally
                {
                    // The finally block also runs after the catch, but a missing part leaves its
                    // variable empty, so ChangeBankCod is called only when all four values are
                    // set.
                    if (!String.IsNullOrEmpty(newBankCode) && !String.IsNullOrEmpty(bankName) && !String.IsNullOrEmpty(cedCarteira) && !String.IsNullOrEmpty(currency))
                    {
                        // i still holds the last value left by the custom patching, capped at the
                        // last title. If no patching ran, it is 0 and the first title's "nosso
                        // numero" is used.
                        ChangeBankCod(outputFilePathFinal, outputfilename, newBankCode, bankName, cedCarteira, currency, detailPs[Math.Min(i, detailPs.Count - 1)].NossoNumero);
                    }
                }
            }

            // DownloadType "0" streams the file in this response. Other values leave the file to
            // the grid's direct link.
            if (GetLocalResourceObject("DownloadType").ToString() == "0")
                PushOutputFile(GetInt(pPayeeData, "CED_ID"), outputFilePathFinal, outputfilename);

            // The last partial batch, if any, is saved after the file work. A title count that is
            // an exact multiple of 150 was fully saved in the loop.
            SystemDate = DateTime.Now;
            if (SPFM_ID > 0 && !filtersSaveSPFM.Keys.Contains(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_ID))
            {
                filtersSaveSPFM.Add(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_ID, SPFM_ID);
                //update only status
                filtersSaveSPFM.Add(TableDefinitions.ScheduledPaymentsFileMtTd._FL_UPDONLYSTATUS, 0);
            }
            if (!filtersSaveSPFM.Keys.Contains(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_TOTALAMOUNT))
            {
                filtersSaveSPFM.Add(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_TOTALAMOUNT, totalAmount);
            }
            else
            {
                filtersSaveSPFM[TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_TOTALAMOUNT] = totalAmount;

            }
            if (!filtersSaveSPFM.Keys.Contains(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_CREATIONDATE))
            {
                filtersSaveSPFM.Add(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_CREATIONDATE, SystemDate);
            }
            else
            {
                filtersSaveSPFM[TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_CREATIONDATE] = SystemDate;

            }
            if (!filtersSaveSPFM.Keys.Contains(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_REGDATE))
            {
                filtersSaveSPFM.Add(TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_REGDATE, SystemDate);
            }
            else
            {
                filtersSaveSPFM[TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_REGDATE] = SystemDate;

            }
            if (listSaveSPFD.Count > 0)
            {
                // This final save runs outside any transaction, like the batch saves.
                ScheduledPaymentsFileMt.Save(filtersSaveSPFM, listSaveSPFD, LocalInstance.ConnectionInfo);
            }
            // The success alert counts the titles written to the file.
            PopulateFileGrid(1);
            ((BaseMaster)MasterPage).JavaScriptAlert(string.Format(GetLocalResourceObject("Success").ToString(), detailPRegistersCount), 1);
            if (GetLocalResourceObject("DownloadType").ToString() == "1")
                ((BaseMaster)MasterPage).JavaScriptAlert(string.Format(GetLocalResourceObject("DownloadMessage").ToString(), detailPRegistersCount), 1);
            return true;
        }

        /// <summary>
        /// Rewrites the file so that it has no line break after its last line. For lines A, B and
        /// C, the file becomes A, break, B, break, C. A missing file is left alone.
        /// </summary>
        private void ReleaseLastLine(string pFilePath, string pFilename)
        {

            string outputFile = System.IO.Path.Combine(pFilePath, pFilename);

            System.IO.FileInfo outfilePath = new System.IO.FileInfo(outputFile);
            if (outfilePath.Exists)
            {
                // Every line but the last is written back with a break after each. The last line
                // is then appended without one.
                var lines = new List<String>(System.IO.File.ReadAllLines(outputFile));
                var lastLine = lines[lines.Count() - 1].ToString();
                lines.RemoveAt((lines.Count() - 1));
                System.IO.File.WriteAllLines(outputFile, lines.ToArray());
                using (var fileTemp = new System.IO.StreamWriter(outputFile, append: true))
                {

                    fileTemp.Write(lastLine);

                }
            }

        }

        /// <summary>
        /// Streams a generated file to the browser as a text attachment. The full path must stay
        /// inside pFilePath. A name that resolves elsewhere, such as one with ..\, or a file that
        /// does not exist gets the StatementFileNotFound alert instead.
        /// </summary>
        private void PushOutputFile(int pCedId, string pFilePath, string pFilename)
        {
            // A trailing separator is added so that a sibling folder whose name only starts the
            // same way does not pass the prefix test.
            string baseFolder = System.IO.Path.GetFullPath(pFilePath);
            if (!baseFolder.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
                baseFolder += System.IO.Path.DirectorySeparatorChar;
            string outputFile = System.IO.Path.GetFullPath(System.IO.Path.Combine(pFilePath, pFilename));

            System.IO.FileInfo outfilePath = new System.IO.FileInfo(outputFile);
            if (!outputFile.StartsWith(baseFolder, StringComparison.OrdinalIgnoreCase) || !outfilePath.Exists)
            {
                var errorMessage = string.Format(GetLocalResourceObject("StatementFileNotFound").ToString(), pFilename);
                ((BaseMaster)MasterPage).JavaScriptAlert(errorMessage, 0);
            }
            else
            {

                // Headers and buffered content are cleared before the file is sent, so only the
                // file reaches the client. The response is then flushed and closed.
                Response.ClearContent();
                Response.ClearHeaders();
                Response.ContentType = "text/plain";
                Response.AppendHeader("Content-Disposition", "attachment; filename=" + pFilename);
                Response.TransmitFile(outfilePath.FullName);
                Response.Flush();
                Response.Close();
            }
        }

        /// <summary>
        /// Fills the attendance instruction template from the title's amounts and the attendance
        /// row. Placeholders whose condition fails are either blanked or left in the text,
        /// depending on the placeholder.
        /// </summary>
        private string GenerateInstructionAttendance(DataRow lPending, DataRow pAttendance, string pInstructionBase)
        {

            // %P1% and %P3% show the administrative fee. %P2% shows the sum of billet charge,
            // value, fee and delivery tax, so 3 + 100 + 10 + 7 gives 120.
            var originalAmount = GetDecimal(lPending, "SP_TAXAADMINISTRATIVA");
            var totalAmount = GetDecimal(lPending, "SP_VALORBOLETO") + GetDecimal(lPending, "SP_VALUE") + GetDecimal(lPending, "SP_TAXAADMINISTRATIVA") + GetDecimal(lPending, "SP_DELIVERYTAX");

            string InstructionBase = pInstructionBase;
            InstructionBase = InstructionBase.Replace("%P1%", GetFinance(originalAmount));
            InstructionBase = InstructionBase.Replace("%P2%", GetFinance(totalAmount));
            InstructionBase = InstructionBase.Replace("%P3%", GetFinance(originalAmount));
            InstructionBase = InstructionBase.Replace("%P3%", GetFinance(originalAmount));
            // The attendance date is parsed from text and printed as dd/MM/yyyy.
            InstructionBase = InstructionBase.Replace("%P4%", GetStringDate(pAttendance, "ATTENDANCEDATE"));

            // If the attendance has a location (PRL_ID > 0), %P5% shows the location, wrapped as
            // "ALBENO (...)" when CTA_ID is set. Without a location, it shows the primary
            // provider.
            if (!String.IsNullOrEmpty(pAttendance["PRL_ID"].ToString()) && GetDecimal(pAttendance, "PRL_ID") > 0)
            {
                if (!String.IsNullOrEmpty(pAttendance["CTA_ID"].ToString()))
                    InstructionBase = InstructionBase.Replace("%P5%", "ALBENO (" + pAttendance["PRL_DESC"].ToString() + ")");
                else
                    InstructionBase = InstructionBase.Replace("%P5%", pAttendance["PRL_DESC"].ToString());
            }
            else
                InstructionBase = InstructionBase.Replace("%P5%", pAttendance["PRV_DESC"].ToString()); //primary provider

            // %P6% is filled only for a positive day count, so an empty or zero DLVP_DAYQTY leaves
            // the placeholder in the text. The label is singular below 2.
            if (!String.IsNullOrEmpty(pAttendance["DLVP_DAYQTY"].ToString()) && GetDecimal(pAttendance, "DLVP_DAYQTY") > 0)
            {

                var writtenNumber = (decimal)GetDecimal(pAttendance, "DLVP_DAYQTY");
                // The count is printed as an integer followed by its NumberInFull text in lower
                // case, in parentheses.
                InstructionBase = InstructionBase.Replace("%P6%", ((int)writtenNumber).ToString() + " (" + Library.Class.Extensions.NumberInFull((int)writtenNumber).ToLower() + ") " + (writtenNumber < 2 ? "dia útil" : "dias úteis"));
            }
            // The protocol shows ATTENDANCEID alone, or ATTENDANCEID-SESSIONID when a session id
            // is present.
            if (!String.IsNullOrEmpty(pAttendance["SESSIONID"].ToString()))
                InstructionBase = InstructionBase.Replace("%P7%", "Protocolo: " + pAttendance["ATTENDANCEID"].ToString() + "-" + pAttendance["SESSIONID"].ToString());
            else
                InstructionBase = InstructionBase.Replace("%P7%", "Protocolo: " + pAttendance["ATTENDANCEID"].ToString());

            // %P8% is replaced only when a delivery date exists. Otherwise it stays in the text.
            if (!String.IsNullOrEmpty(pAttendance["PRA_DATEDELIVERY"].ToString()))
                InstructionBase = InstructionBase.Replace("%P8%", GetStringDate(pAttendance, "PRA_DATEDELIVERY"));

            // %P9% shows "Usuário" plus the user type description, or is blanked when the type
            // cannot be found.
            InstructionBase = InstructionBase.Replace("%P9%", GetUserTypeDescription(GetDecimal(pAttendance, "UT_ID")));

            // With a delivery date and PRA_FLAGOCCURRENCE 0, %P10% takes the
            // NoOcurrenceMsg_<UT_ID> resource, which must exist for that user type. In every other
            // case it is blanked.
            if (!String.IsNullOrEmpty(pAttendance["PRA_DATEDELIVERY"].ToString()) && GetDecimal(pAttendance, "PRA_FLAGOCCURRENCE") == 0)
            {
                string keyReason = "NoOcurrenceMsg_" + (int)GetDecimal(pAttendance, "UT_ID");
                InstructionBase = InstructionBase.Replace("%P10%", GetLocalResourceObject(keyReason).ToString());
            }
            else
                InstructionBase = InstructionBase.Replace("%P10%", string.Empty);


            // %P11% shows the login name from the attendance row.
            InstructionBase = InstructionBase.Replace("%P11%", pAttendance["SU_LOGINNAME"].ToString());

            return InstructionBase;
        }

        /// <summary>
        /// Finds the attendance row for the title's OD_ID, or returns null when OD_ID is empty or
        /// 0, the query fails, or it returns no row. With several rows it returns the last row,
        /// unless a CTA_ID 28 row exists.
        /// </summary>
        private DataRow GetBilletAttendance(DataRow lPending)
        {
            if (string.IsNullOrEmpty(lPending["OD_ID"].ToString()) || GetDecimal(lPending, "OD_ID") == 0) return null;
            OperationResult result = ScheduledPayments.GetBilletAttendance(GetDecimal(lPending, "OD_ID"), LocalInstance.ConnectionInfo);
            if (!result.IsValid) return null;
            DataTable attendanceData = (DataTable)result.ReturnObject;
            if (attendanceData == null || attendanceData.Rows == null || attendanceData.Rows.Count <= 0) return null;
            // A single row is returned as it is, whatever its CTA_ID.
            if (attendanceData.Rows.Count == 1)
                return attendanceData.Rows[0];
            else
            {

                var countWay = false;
                string sessionId = null;
                decimal attendanceID = 0;
                DataRow originalWay = null;
                foreach (DataRow typesAttendance in attendanceData.Rows)
                {
                    // A row with an empty CTA_ID becomes the candidate. A later CTA_ID 28 row, or
                    // a later empty one, replaces it.
                    if (String.IsNullOrEmpty(typesAttendance["CTA_ID"].ToString()))
                        originalWay = typesAttendance;

                    // An empty CTA_ID reads as 0 through GetDecimal, so these checks do not throw
                    // on such rows.
                    if (GetDecimal(typesAttendance, "CTA_ID") == 28)
                    {
                        countWay = true;
                        originalWay = typesAttendance;
                    }

                    // The session and attendance ids are taken from the CTA_ID 12 row. If several
                    // exist, the last one wins.
                    if (GetDecimal(typesAttendance, "CTA_ID") == 12)
                    {
                        sessionId = typesAttendance["SESSIONID"].ToString();
                        attendanceID = GetDecimal(typesAttendance, "ATTENDANCEID");
                    }

                }
                // Without a CTA_ID 28 row the last row of the result is used.
                if (!countWay)
                {
                    return attendanceData.Rows[attendanceData.Rows.Count - 1];
                }
                else
                {
                    // The chosen row is changed in place. With rows of CTA_ID empty, 12 (session
                    // S, id 7) and 28, the 28 row is returned with SESSIONID S and ATTENDANCEID 7.
                    // Without a 12 row the values become null and 0.
                    originalWay["SESSIONID"] = sessionId;
                    originalWay["ATTENDANCEID"] = attendanceID;
                    return originalWay;
                }

            }
        }

        /// <summary>
        /// Looks up the user type and returns "Usuário " plus its UT_DESC from the first row. A
        /// failed query or no rows gives an empty string.
        /// </summary>
        private string GetUserTypeDescription(decimal pUtId)
        {
            DataFieldCollection filterUserType = new DataFieldCollection();
            filterUserType.Add(TableDefinitions.UserTypesTd._UT_ID, pUtId);
            OperationResult resultUserType = DataObjects.UserType.List(filterUserType, LocalInstance.ConnectionInfo);
            string strUserType = string.Empty;
            if (!resultUserType.IsValid)
            {
                return strUserType;
            }
            DataTable dtUserType = (DataTable)resultUserType.ReturnObject;
            if (dtUserType == null || dtUserType.Rows == null || dtUserType.Rows.Count <= 0)
            {
                return strUserType;
            }
            strUserType = string.Format("Usuário {0}", dtUserType.Rows[0]["UT_DESC"]);
            return strUserType;
        }

        /// <summary>
        /// Fills the plain instruction template with amounts of the title. Amounts are formatted as
        /// currency in the current culture after FromFinance.
        /// </summary>
        private string GenerateInstruction(DataRow lPending, string pInstructionBase)
        {
            CultureInfo lCult = System.Globalization.CultureInfo.CurrentCulture;

            // Subtrai o valor que ficará com a provedora
            var desconto = GetDecimal(lPending, "SP_VALUE") - (GetDecimal(lPending, "SP_TAXAADMINISTRATIVA") + GetDecimal(lPending, "SP_SERVICEFEE"));
            // %P3% and %P4% get the same value. With SP_VALUE 100, fee 10 and service fee 5, both
            // are 85.
            var desconto2 = GetDecimal(lPending, "SP_VALUE") - (GetDecimal(lPending, "SP_TAXAADMINISTRATIVA") + GetDecimal(lPending, "SP_SERVICEFEE"));
            // %P5% shows SRTX_VALUE as it is.
            var desconto3 = GetDecimal(lPending, "SRTX_VALUE");

            // %P8% also adds the billet charge, so with SP_VALORBOLETO 3 the example gives 88.
            var desconto4 = GetDecimal(lPending, "SP_VALORBOLETO") + GetDecimal(lPending, "SP_VALUE") - (GetDecimal(lPending, "SP_TAXAADMINISTRATIVA") + GetDecimal(lPending, "SP_SERVICEFEE"));

            // %P6% shows the provider group text from ResolveGroup.
            var grupo = ResolveGroup(GetDecimal(lPending, "PRVGRP_SEQNBR"), GetDecimal(lPending, "PRV_ID"), lCult);
            var localId = lPending["PRL_ID"].ToString();

            string InstructionBase = pInstructionBase;
            InstructionBase = InstructionBase.Replace("%P1%", GetFinance(lPending, "SP_TAXAADMINISTRATIVA"));
            InstructionBase = InstructionBase.Replace("%P2%", GetFinance(lPending, "SP_VALORBOLETO"));
            InstructionBase = InstructionBase.Replace("%P3%", GetFinance(desconto));
            InstructionBase = InstructionBase.Replace("%P4%", GetFinance(desconto2));
            InstructionBase = InstructionBase.Replace("%P5%", GetFinance(desconto3));
            InstructionBase = InstructionBase.Replace("%P6%", grupo);
            InstructionBase = InstructionBase.Replace("%P7%", GetFinance(lPending, "SP_SERVICEFEE"));
            InstructionBase = InstructionBase.Replace("%P8%", GetFinance(desconto4));

            // LOCALDELORDERPRLID is a semicolon-separated list of PRL_ID values. When the title's
            // PRL_ID is in it, %P10% takes the LocalDeliveryOrderBilletDesc resource. In every
            // other case it is blanked.
            var localOrderDeliveryBilletDesc = SystemParameters.LOCALDELORDERPRLID;
            if (!string.IsNullOrEmpty(localId) && !string.IsNullOrEmpty(localOrderDeliveryBilletDesc))
            {
                var temporder = localOrderDeliveryBilletDesc.Split(';');
                if (Array.IndexOf(temporder, localId) > -1)
                    InstructionBase = InstructionBase.Replace("%P10%", GetLocalResourceObject("LocalDeliveryOrderBilletDesc").ToString());
                else
                    InstructionBase = InstructionBase.Replace("%P10%", string.Empty);
            }
            else
                InstructionBase = InstructionBase.Replace("%P10%", string.Empty);
            return InstructionBase;
        }

        /// <summary>
        /// Returns the group description for a positive sequence. A sequence of -1 gives the
        /// NoGroups resource. Any other value above -2, such as 0, gives AllGroups. Anything at -2
        /// or below gives an empty string.
        /// </summary>
        private string ResolveGroup(decimal pGroupSequence, decimal pProviderId, CultureInfo pCult)
        {
            if (pGroupSequence > 0)
            {
                // Looks up the group by provider and sequence, limited to rows with no group type,
                // with both values bound as parameters.
                SelectCommand sel = new SelectCommand(@"SELECT PRVGRP_SEQNBR, 
																		PRVGRP_DESC, 
																		PRVGRP_STATUS
                                                                 FROM PROVIDERGROUPS
                                                                WHERE PRV_ID = >>PRV_ID 
                                                                  AND PRVGRP_SEQNBR =>>PRVGRP_SEQNBR
                                                                  AND PRVGRPTP_ID IS NULL
                                                                ORDER BY PRVGRP_SEQNBR");
                sel.Fields.Add("PRV_ID", pProviderId);
                sel.Fields.Add("PRVGRP_SEQNBR", pGroupSequence);

                DataBase database = DataObjects.Instance.CreateDatabase(LocalInstance.ConnectionInfo);
                DataRow data = sel.ReturnDataRow(database);
                string strGrpDesc = string.Empty;
                if (data != null)
                {
                    strGrpDesc = data["PRVGRP_DESC"].ToString();
                }
                // The "c" format has no effect on a string argument, so the description comes out
                // unchanged. It is empty when no group row was found.
                return string.Format(pCult, "{0:c}", strGrpDesc.ToString());
            }
            else if (pGroupSequence > -2)
            {
                if (pGroupSequence == -1)
                    return GetLocalResourceObject("NoGroups").ToString();
                else
                    return GetLocalResourceObject("AllGroups").ToString();
            }
            else
                return string.Empty;

        }

        /// <summary>
        /// Empty and DBNull cells give 0. Other text is parsed with the current culture and throws
        /// if it is not a number.
        /// </summary>
        private decimal GetDecimal(DataRow pData, string pProperty)
        {
            if (!string.IsNullOrEmpty(pData[pProperty].ToString()))
            {
                return Decimal.Parse(pData[pProperty].ToString());
            }
            else
                return 0;
        }

        /// <summary>
        /// Parses the cell's text with the current culture. An empty cell throws.
        /// </summary>
        private DateTime GetDate(DataRow pData, string pProperty)
        {
            return DateTime.Parse(pData[pProperty].ToString());
        }

        /// <summary>
        /// The date is printed as day, month and year, joined by the current culture's date
        /// separator.
        /// </summary>
        private string GetStringDate(DataRow pData, string pProperty)
        {
            var date = GetDate(pData, pProperty);
            return string.Format(CultureInfo.CurrentCulture, "{0:dd/MM/yyyy}", date);
        }

        /// <summary>
        /// Reads the column as a decimal, with empty as 0, and formats it as currency in the
        /// current culture after FromFinance.
        /// </summary>
        private string GetFinance(DataRow pData, string pProperty)
        {
            var money = GetDecimal(pData, pProperty);
            return string.Format(CultureInfo.CurrentCulture, "{0:c}", money.FromFinance());
        }

        /// <summary>
        /// Same formatting as the column overload, for a value computed by the caller.
        /// </summary>
        private string GetFinance(decimal pValue)
        {
            var money = pValue;
            return string.Format(CultureInfo.CurrentCulture, "{0:c}", money.FromFinance());
        }

        /// <summary>
        /// Shows the first page of files for the selected payee.
        /// </summary>
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            PopulateFileGrid(1);
        }

        /// <summary>
        /// "download" streams a generated file. "confirmtransmission" marks a file as sent. Command
        /// names are compared without regard to case.
        /// </summary>
        protected void grdScheduledPaymentsFile_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName.ToLower().Equals("download"))
            {
                string bankFilePath = GetLocalResourceObject("OutputFilePath").ToString();
                // The argument has the form "CED_ID|filename". The id picks the payee folder and
                // must parse as an int.
                string[] info = e.CommandArgument.ToString().Split('|');
                int cedId = Int32.Parse(info[0]);
                bankFilePath = Server.MapPath(bankFilePath + "/" + info[0] + "/");
                PushOutputFile(cedId, bankFilePath, info[1]);
            }
            else if (e.CommandName.ToLower().Equals("confirmtransmission"))
            {
                // The argument is the master row id.
                string info = e.CommandArgument.ToString();
                var idFileControl = Int32.Parse(info);

                var filter = new DataFieldCollection();
                filter.Add(ScheduledPaymentsFileMtTd._SPFM_ID, idFileControl);
                filter.Add(ScheduledPaymentsFileMtTd._SPFM_STATUS, "S");
                filter.Add(ScheduledPaymentsFileMtTd._SPFM_REGDATE, DateTime.Now);
                filter.Add(ScheduledPaymentsFileMtTd._SPFM_REGUSER, SessionUser.TruncName);
                // Status "S" is saved with FL_UPDONLYSTATUS 1, so only the status and registration
                // fields change. This differs from the 0 used by the batch saves.
                filter.Add(ScheduledPaymentsFileMtTd._FL_UPDONLYSTATUS, 1);

                // No detail rows are passed with a status-only update. The grid is refreshed
                // whether or not the save succeeded.
                var result = ScheduledPaymentsFileMt.Save(filter, null, LocalInstance.ConnectionInfo);
                if (!result.IsValid)
                    ((BaseMaster)MasterPage).JavaScriptAlert(result.OperationException.ToString(), 0);
                PopulateFileGrid(1);
            }

        }



        /// <summary>
        /// Fills the file name link, the record count link and the confirm button for each data row
        /// of the grid.
        /// </summary>
        protected void grdScheduledPaymentsFile_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                DataRowView lData = (DataRowView)e.Row.DataItem;
                // DownloadType "0" uses a postback link, so the file goes through PushOutputFile.
                // Any other value uses a plain link to the file under ~/BankFile.
                if (GetLocalResourceObject("DownloadType").ToString() == "0")
                {
                    LinkButton lnkDownload = (LinkButton)e.Row.FindControl("lnkDownload");
                    lnkDownload.Text = "<span style='display: inline-block;height: 100%;vertical-align: middle;'>" + lData[ScheduledPaymentsFileMtTd._SPFM_FILENAME.Name].ToString() + "</span>" +
                    "<img style='margin-left:10px; vertical-align: middle;' src='" + ResolveUrl("~/Images/IconDownload.png") + "'/>";
                }
                else
                {
                    HyperLink hlnkDownload = (HyperLink)e.Row.FindControl("hlnkDownload");
                    hlnkDownload.ImageUrl = "";
                    hlnkDownload.Text = "<span style='display: inline-block;height: 100%;vertical-align: middle;'>" + lData[ScheduledPaymentsFileMtTd._SPFM_FILENAME.Name].ToString() + "</span>" +
                    "</span>" +
                    "<img style='margin-left:10px; vertical-align: middle;' src='" + ResolveUrl("~/Images/IconDownload.png") + "'/>";
                    // The direct link is built from CED_ID and the file name, the same folder
                    // layout the writers use below the output path.
                    hlnkDownload.NavigateUrl = "~/BankFile/" + lData[ScheduledPaymentsFileMtTd._CED_ID.Name].ToString() + "/" + lData[ScheduledPaymentsFileMtTd._SPFM_FILENAME.Name].ToString();
                }



                LinkButton lnkDetails = (LinkButton)e.Row.FindControl("lnkDetails");
                lnkDetails.Text = "<span style='display: inline-block;height: 100%;vertical-align: middle;'>" + lData[ScheduledPaymentsFileMtTd._SPFM_RECORDQTY.Name].ToString() + "</span>" +
                "<img style='margin-left:10px; vertical-align: middle;' src='" + ResolveUrl("~/Images/book_open.png") + "'/>";
                // The count link runs the client function OpenDetails with the master id and
                // cancels the postback.
                lnkDetails.OnClientClick = "OpenDetails(" + lData[ScheduledPaymentsFileMtTd._SPFM_ID.Name].ToString() + "); return false;";



                //Confirm Sent
                ImageButton btnConfirmTransmission = (ImageButton)e.Row.FindControl("btnConfirmTransmission");

                btnConfirmTransmission.Attributes.Add("style", "width:auto;height:auto;text-align:center;float:none;");

                // Only files still in status "p", compared without case, can be confirmed. Every
                // other status shows as sent with the button disabled.
                if (lData[ScheduledPaymentsFileMtTd._SPFM_STATUS.Name].ToString().ToLower().Equals("p"))
                {
                    btnConfirmTransmission.ToolTip = GetLocalResourceObject("Pending").ToString();
                    btnConfirmTransmission.Enabled = true;
                    btnConfirmTransmission.ImageUrl = "~/Images/transmit.png";
                }
                else
                {
                    btnConfirmTransmission.ToolTip = GetLocalResourceObject("Sent").ToString();
                    btnConfirmTransmission.Enabled = false;
                    btnConfirmTransmission.ImageUrl = "~/Images/icon-reativar.gif";
                }
            }
        }

        /// <summary>
        /// Loads one page of file master rows for the selected bank and payee into the grid. It
        /// shows the pager only when the page has rows, and alerts when the query fails or returns
        /// nothing.
        /// </summary>
        private void PopulateFileGrid(int pPage)
        {
            // Same selection check as btnProcess_Click. The placeholder only triggers an alert.
            var info = ddlCED_ID.SelectedValue.Split('|');
            if (info == null || info.Length != 2)
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(string.Format(GetLocalResourceObject("litSelectCED.Text").ToString(), ddlCED_ID.SelectedItem.Text), 0);
                return;
            }
            DataFieldCollection filters = new DataFieldCollection();
            filters.Add(ScheduledPaymentsFileMtTd._BK_ID, info[0]);
            filters.Add(ScheduledPaymentsFileMtTd._CED_ID, info[1]);

            // pPage is the page number to show and gPageSize the number of rows per page.
            OperationResult result = ScheduledPaymentsFileMt.List(LocalInstance.ConnectionInfo, filters, pPage, gPageSize);

            if (!result.IsValid)
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(string.Format(GetLocalResourceObject("NoData").ToString(), ddlCED_ID.SelectedItem.Text), 0);
                return;
            }

            // The result carries the table for the grid and the paging data that the pager needs.
            Data returnData = (Data)result.ReturnObject;
            grdScheduledPaymentsFile.DataSource = returnData.dataTable;
            grdScheduledPaymentsFile.DataBind();
            if (returnData.dataTable.Rows.Count > 0)
            {
                grdScheduledPaymentsFile.Visible = true;
                Wuc_PaginacaoSPFM.Visible = true;
                Wuc_PaginacaoSPFM.Paging(returnData.paging);

            }
            else
            {
                Wuc_PaginacaoSPFM.Visible = false;
                grdScheduledPaymentsFile.Visible = false;
                ((BaseMaster)MasterPage).JavaScriptAlert(string.Format(GetLocalResourceObject("NoData").ToString(), ddlCED_ID.SelectedItem.Text), 0);
            }

        }

        /// <summary>
        /// Returns to the previous page through the base page helper.
        /// </summary>
        protected void btnBack_Click(object sender, EventArgs e)
        {
            this.GoBackPage();
        }

        /// <summary>
        /// Rebuilds the payee list. It holds the "-1" placeholder first, then the active payees
        /// sorted by short description.
        /// </summary>
        private void PopulateCedenteCombo()
        {
            ddlCED_ID.Items.Clear();
            ddlCED_ID.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
            OperationResult returnBankData = DataObjects.Cedente.GetBasicActivePayee(LocalInstance.ConnectionInfo);
            if (returnBankData.IsValid)
            {
                DataTable Cedentes = (DataTable)returnBankData.ReturnObject;
                if (Cedentes != null)
                {
                    if (Cedentes.Rows != null && Cedentes.Rows.Count > 0)
                    {
                        // Keys are "BK_ID|CED_ID". Dictionary.Add throws if the same pair comes
                        // back twice.
                        Dictionary<string, string> data = new Dictionary<string, string>();

                        //Order table for alphabetical form
                        DataView Order = Cedentes.DefaultView;
                        // The sort runs on the table's default view. ToTable then copies the rows
                        // in that order.
                        Order.Sort = CedenteTd._CED_DESCSHORT.Name + " asc";
                        DataTable CedentesOrder = Order.ToTable();

                        foreach (DataRow lData in CedentesOrder.Rows)
                        {
                            var index = lData[CedenteTd._BK_ID.Name].ToString() + "|" + lData[CedenteTd._CED_ID.Name].ToString();
                            var value = lData[CedenteTd._CED_DESCSHORT.Name].ToString();
                            data.Add(index, value);
                        }
                        // AppendDataBoundItems keeps the placeholder added above in front of the
                        // bound items.
                        ddlCED_ID.AppendDataBoundItems = true;
                        ddlCED_ID.DataTextField = "Value";
                        ddlCED_ID.DataValueField = "Key";
                        ddlCED_ID.DataSource = data;
                        ddlCED_ID.DataBind();

                    }
                }
            }
        }

        /// <summary>
        /// Callback from the paging control. It reloads the grid at the page the control holds in
        /// atualpage.
        /// </summary>
        public void PopulateSource(CYREVIA.Framework.DataBase.Data.Paging paging)
        {
            PopulateFileGrid(Wuc_PaginacaoSPFM.atualpage);
        }

        /// <summary>
        /// Rewrites the generated file for the INTERCHANGE layout. It puts the new bank code and
        /// name into the header, sets the nosso numero, check digit, carteira and currency on each
        /// record starting with "1", and blanks records starting with "9". It ends by dropping the
        /// final line break.
        /// </summary>
        private void ChangeBankCod(string pFilePath, string pFilename, string pBankCod, string pBankName, string pCedCarteira, string pCurrency, string pNossoNumero)
        {
            string outputFile = System.IO.Path.Combine(pFilePath, pFilename);

            System.IO.FileInfo outfilePath = new System.IO.FileInfo(outputFile);
            if (outfilePath.Exists)
            {
                var lines = new List<String>(System.IO.File.ReadAllLines(outputFile));
                var headerBatch = lines[0].ToString();
                var headerBatchChange = headerBatch.Remove(76, 3).Insert(76, pBankCod);
                headerBatchChange = headerBatchChange.Remove(79, 15).Insert(79, pBankName.PadRight(15, ' '));
                lines[0] = headerBatchChange;

                var tmpStrFixedColumns = string.Empty;
                var tmpLines = new String[lines.Count()];
                Int32 tmpCalc = 0;
                string tmpCalcRest = string.Empty;


                // The check value is computed once from the carteira followed by the nosso numero
                // padded to 11 digits. A result of 9 or less is used as the digit, and anything
                // higher becomes "P".
                var tmpValue1 = pCedCarteira + pNossoNumero.PadLeft(11, '0');
                tmpCalc = Module11.Module11Base7(tmpValue1);
                if (tmpCalc <= 9)
                {
                    var hcaToVerify = tmpCalc.ToString();

                    tmpCalcRest = hcaToVerify;
                }
                else
                {
                    var hcaToVerify = "P";

                    tmpCalcRest = hcaToVerify;
                }
                for (int i = 0; i < lines.Count(); i++)
                {
                    tmpStrFixedColumns = lines[i].ToString();

                    // Every record starting with "1" gets the same pNossoNumero and check digit.
                    if (tmpStrFixedColumns.Substring(0, 1) == "1")
                    {
                        // Index 70 takes the nosso numero padded to 12 digits and index 82 the
                        // check character.
                        tmpStrFixedColumns = tmpStrFixedColumns.ToString().Remove(70, 12).Insert(70, pNossoNumero.PadLeft(12, '0'));
                        tmpStrFixedColumns = tmpStrFixedColumns.ToString().Remove(82, 1).Insert(82, tmpCalcRest);

                        // Index 107 takes pCedCarteira. A carteira longer than one character
                        // shifts the rest of the line to the right.
                        tmpStrFixedColumns = tmpStrFixedColumns.ToString().Remove(107, 1).Insert(107, pCedCarteira);
                        // Index 393 takes the currency, so a detail line must be at least 394
                        // characters long.
                        tmpStrFixedColumns = tmpStrFixedColumns.ToString().Remove(393, 1).Insert(393, pCurrency);
                    }

                    else if (tmpStrFixedColumns.Substring(0, 1) == "9")
                    {
                        // Records starting with "9" keep their first character, and the 393
                        // characters after it are replaced with spaces.
                        string pSpace = " ";
                        tmpStrFixedColumns = tmpStrFixedColumns.ToString().Remove(1, 393).Insert(1, pSpace.PadLeft(393, ' '));
                    }

                    tmpLines[i] = tmpStrFixedColumns;
                }

                // The rewritten lines are written with line breaks, and ReleaseLastLine then
                // removes the final one.
                System.IO.File.WriteAllLines(outputFile, tmpLines.ToArray());

                ReleaseLastLine(pFilePath, pFilename);

            }

        }

        /// <summary>
        /// Per-title values gathered in GenerateFile for the CNAB custom patching and for
        /// ChangeBankCod.
        /// </summary>
        private class DetailP
        {
            /// <summary>
            /// The movement code meant for the bank, from OccorenceTypeReal, as text such as "2".
            /// </summary>
            public string Action { get; set; }
            /// <summary>
            /// Nosso numero without its check digit. The patch appends the digit.
            /// </summary>
            public string NossoNumero { get; set; }
            /// <summary>
            /// Penalty amount as digits with two implied decimals, ready to be left-padded into the
            /// multa field.
            /// </summary>
            public string PenaltyAmnt { get; set; }
        }

    }
}
