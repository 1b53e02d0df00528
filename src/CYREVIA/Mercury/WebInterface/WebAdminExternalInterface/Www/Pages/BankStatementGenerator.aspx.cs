/*
 * Builds bank remittance files for the pending scheduled payments of one payee, records each file
 * and its detail rows in the database, and lists earlier files in a paged grid where they can be
 * downloaded and marked as sent. The payee comes from a drop-down whose values read
 * "BK_ID|CED_ID". btnProcess_Click loads the payee and its pending rows, then sends them to one of
 * two generators. GenerateFile drives the CobreBemX COM component and can afterwards rewrite
 * fixed-width lines from a custom layout and swap bank codes. GenerateFileV2 builds BoletoNet
 * boletos inside one database transaction, either as one file or as two files split into active
 * and inactive titles. Both generators save details in batches of 150 under one header and fill
 * bank instructions from %Pn% templates, with much of the behaviour switched by local resources
 * and SystemParameters values.
 */
#region Includes

using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using BoletoNet;
using CobreBemX;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using System.Globalization;
using CYREVIA.Mercury.Library.Class;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using System.Data.SqlClient;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using ScheduledPayments = CYREVIA.Mercury.DataObjects.ScheduledPayments;

#endregion

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    /// <summary>
    /// Implements IPaging so the paging user control can call PopulateSource when the user changes
    /// page, and marks the handler as needing session state.
    /// </summary>
    public class BankStatementGenerator : BaseSeltefenPage, System.Web.SessionState.IRequiresSessionState, CYREVIA.Framework.DataBase.IPaging
    {
        #region Controls

        protected System.Web.UI.WebControls.Literal litConfirmSentFile;
        protected System.Web.UI.WebControls.Literal litSelectCED;
        protected System.Web.UI.WebControls.Literal litCED_ID;
        protected System.Web.UI.WebControls.DropDownList ddlCED_ID;
        protected System.Web.UI.WebControls.Button btnProcess;
        protected System.Web.UI.WebControls.Button btnSearch;
        protected System.Web.UI.WebControls.Button btnPendingIncomplete;
        protected System.Web.UI.WebControls.Button btnBack;
        protected System.Web.UI.WebControls.Literal litResult;
        protected System.Web.UI.WebControls.Literal litPopTitle;
        protected System.Web.UI.WebControls.GridView grdScheduledPaymentsFile;
        /// <summary>
        /// Paging control for the file history grid. PopulateFileGrid shows it and feeds it the
        /// paging data only when the current page has rows, and its atualpage value is what
        /// PopulateSource reloads.
        /// </summary>
        protected CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls.uc_Paging Wuc_PaginacaoSPFM;
        protected System.Web.UI.HtmlControls.HtmlGenericControl fdsMainForm;

        #endregion

        #region Fields

        /// <summary>
        /// Page size used by PopulateFileGrid for every history query, read from the validated
        /// settings when the page object is built.
        /// </summary>
        private int gPageSize = Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize);
        /// <summary>
        /// Highest remittance sequence handed out during this request. ASP.NET builds a new page
        /// object per request, so it starts at 0 each time. GenerateFileV2 raises each new sequence
        /// above it, so the active and inactive files made by one click never share a number: if
        /// the database lookup returns 7 twice, the files get 7 and 8.
        /// </summary>
        private int gLastFileSequence = 0;

        #endregion

        #region Properties

        protected System.Web.Profile.DefaultProfile Profile
        {
            get { return (System.Web.Profile.DefaultProfile)Context.Profile; }
        }
        protected System.Web.HttpApplication ApplicationInstance
        {
            get { return this.Context.ApplicationInstance; }
        }
        #endregion

        #region methods

        /// <summary>
        /// Called on every load, postbacks included. Insert rights on permission 1659 decide
        /// whether btnProcess can be clicked, while missing edit rights on the same permission only
        /// raise an alert and disable nothing. The confirm-transmission command checks edit rights
        /// again by itself.
        /// </summary>
        private void ApplyPermissions()
        {
            //Botão para processar cobrança
            btnProcess.Enabled = Permissions.CanInsert(1659);

            // Botão 'Confirmar Envio'
            bool allowed = Permissions.CanEdit(1659);
            if (!allowed)
            {
                this.MasterPage.JavaScriptAlert(GetLocalResourceObject("NotAllowed").ToString(), 0);
            } 
        }
        #endregion
        /// <summary>
        /// Sets up the grid flag, header and permissions on every request. The payee list is built
        /// only on the first request; on postbacks the drop-down keeps its items and selection from
        /// view state, and btnProcess_Click and PopulateFileGrid read that selection.
        /// </summary>
        protected void Page_Load(Object sender, EventArgs e)
        {
            base.HasGrid = true;
            this.LoadHeader();

            ApplyPermissions();

            //Popula combo de cedentes na tela inicial
            if (!IsPostBack)
            {
                PopulateCedenteCombo();

                // The paging control stays hidden until PopulateFileGrid finds rows to show.
                Wuc_PaginacaoSPFM.Visible = false;
            }
        }
        /// <summary>
        /// Handles the generate button. The selected value must split into exactly two parts, BK_ID
        /// and CED_ID; the placeholder item "-1" yields one part and stops here with an alert. The
        /// payee row and its pending scheduled payments are loaded, then one of three paths runs:
        /// CobreBemX when the ShippingCobreBem resource is "1", BoletoNet inside a transaction when
        /// CED_BILLETCOMPONENT is 1 or 2, and CobreBemX otherwise.
        /// </summary>
        protected void btnProcess_Click(object sender, EventArgs e)
        {
            //SP do CedId a ser processado
            string[] SP_Data = ddlCED_ID.SelectedValue.Split('|');

            if (SP_Data == null || SP_Data.Length != 2)
            {
                this.MasterPage.
                    JavaScriptAlert(String.Format(GetLocalResourceObject("litSelectCED.Text").ToString(), ddlCED_ID.SelectedItem.Text), 0);
                return;
            }

            DataFieldCollection searchFields = new DataFieldCollection();
            // The same BK_ID and CED_ID pair keys the payee lookup here and the pending lookup
            // below. Only the first returned payee row is used afterwards.
            searchFields.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.CedenteTd._BK_ID, SP_Data[0]);
            searchFields.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.CedenteTd._CED_ID, SP_Data[1]);

            OperationResult result = CYREVIA.Mercury.DataObjects.Cedente.ReturnCedente(searchFields, LocalInstance.ConnectionInfo);

            if (!result.IsValid)
            {
                this.MasterPage.
                    JavaScriptAlert(String.Format(GetLocalResourceObject("SelectPayeeError").ToString(),
                    ddlCED_ID.SelectedItem.Text), 0);

                return;
            }

            DataTable payeeInfo = (DataTable)result.ReturnObject;
            
            // A valid result whose table is null or has zero rows gets its own message, separate
            // from a failed query.
            if (payeeInfo == null || payeeInfo.Rows == null || payeeInfo.Rows.Count <= 0)
            {
                this.MasterPage.
                    JavaScriptAlert(String.Format(GetLocalResourceObject("NoPayee").ToString(), ddlCED_ID.SelectedItem.Text), 0);
                return;
            }

            //Agendamentos sem pendências
            DataFieldCollection searchSP = new DataFieldCollection();
            searchSP.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.ScheduledPaymentTd._BK_ID, SP_Data[0]);
            searchSP.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.ScheduledPaymentTd._CED_ID, SP_Data[1]);

            // The generators read columns such as SP_ID, SP_STATUS, SP_VALUE, SP_NN, SP_DTVCTO,
            // OD_ID and the PRV and PRVADD address fields by name from these rows, so this query
            // result has to supply them.
            OperationResult resultSP = CYREVIA.Mercury.DataObjects.ScheduledPayments.GetFilePendencies(searchSP, LocalInstance.ConnectionInfo);

            if (!resultSP.IsValid)
            {
                this.MasterPage.
                    JavaScriptAlert(String.Format(GetLocalResourceObject("SelectError").ToString(),
                    ddlCED_ID.SelectedItem.Text), 0);

                return;
            }

            DataTable pending = (DataTable)resultSP.ReturnObject;

            //Caso não seja encontrado nenhum registro
            if (pending == null || pending.Rows == null || pending.Rows.Count <= 0)
            {
                 //Mensagem de alerta
                this.MasterPage.
                    JavaScriptAlert(String.Format(GetLocalResourceObject("NoPendencies").ToString(), ddlCED_ID.SelectedItem.Text), 0);

                //Apresenta o grid com o histórico de arquivos já gerados
                PopulateFileGrid(1);

                return;
            }

            //CobreBem deve ser tratado por um banco de remessas específico
            if (GetLocalResourceObject("ShippingCobreBem") != null && GetLocalResourceObject("ShippingCobreBem").ToString() == "1")
            {
                GenerateFile(pending.Rows, payeeInfo.Rows[0]);
                return;
            }

            // CED_BILLETCOMPONENT values 1 and 2 select the BoletoNet generator. Any other value,
            // including an empty one, falls through to GenerateFile at the end.
            if (payeeInfo.Rows[0]["CED_BILLETCOMPONENT"].ToString() == "1" || payeeInfo.Rows[0]["CED_BILLETCOMPONENT"].ToString() == "2")
            {
                // GenerateTransmissionCode calls ToString on the resource
                // TransmissionCode_Pattern_<CED_ID>, so the pattern is checked here first. Without
                // it the run stops before a transaction is opened.
                if (GetLocalResourceObject("TransmissionCode_Pattern_" + payeeInfo.Rows[0]["CED_ID"].ToString()) == null)
                {
                    //Mensagem de alerta
                    this.MasterPage.
                        JavaScriptAlert(String.Format(GetLocalResourceObject("NoTransmissionCodePattern").ToString(), ddlCED_ID.SelectedItem.Text), 0);
                    
                    return;
                }

                // One transaction spans every GenerateFileV2 call of this click, so the header and
                // detail rows of both the active and the inactive file are committed or rolled
                // back together. Files already written to disk are not deleted by a rollback.
                Transaction t = new Transaction(Instance.CreateDatabase(LocalInstance.ConnectionInfo));
                // processOk chooses between Commit and Rollback. teste records that the split path
                // ran, which is the only case where this method shows the success alert itself,
                // because GenerateFileV2 suppresses its own alert when pMultiple is true.
                bool processOk = false;
                bool teste = false;

                DataTable activesBilletComponents = null;
                DataTable inactivesBillerComponents = null;


                try
                {
                    //Nao precisa de relatorio de alteracao, relatorio gerado por ele mesmo somente uma vez.
                    //Separa os títulos ativos dos inativos
                    if (CreateFileInativeSP(payeeInfo.Rows[0]))
                    {
                        // CreateFileInativeSP only checks whether this BK_ID/CED_ID pair is listed
                        // in a system parameter. When it is listed, titles are split into two
                        // files; otherwise all pending rows go into a single file.
                        processOk = true;

                        teste = true;

                        // Clone copies only the schema of pending, so both tables start empty with
                        // matching columns. ImportRow then copies each row across and leaves
                        // pending untouched.
                        activesBilletComponents = pending.Clone();

                        inactivesBillerComponents = pending.Clone();

                        foreach (DataRow titulo in pending.Rows)
                        {
                            if (titulo["SP_STATUS"].ToString().Equals("I") ||
                                 CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.ScheduledPaymentsFileDt.ExistsCreatingFile(LocalInstance.ConnectionInfo, GetDouble(titulo, "SP_ID")))
                            {
                                //Inativo
                                inactivesBillerComponents.ImportRow(titulo);
                            }
                            else
                            {
                                activesBilletComponents.ImportRow(titulo);
                            }
                        }

                        // Each file is generated only when its table has rows. The inactive file
                        // runs only if the active one succeeded, so a failure in the first leaves
                        // processOk false and skips the second.
                        if (activesBilletComponents.Rows.Count > 0)
                        {
                            processOk = GenerateFileV2(activesBilletComponents.Rows, payeeInfo.Rows[0], true, t);
                        }

                        if (processOk && inactivesBillerComponents.Rows.Count > 0)
                        {
                            processOk = GenerateFileV2(inactivesBillerComponents.Rows, payeeInfo.Rows[0], true, t);
                        }
                    }
                    else
                    {
                        // Payees not listed for the split get one file with pMultiple false, so
                        // GenerateFileV2 handles the download, grid refresh and messages itself.
                        processOk = GenerateFileV2(pending.Rows, payeeInfo.Rows[0], false, t);                        
                    }
                }
                catch (Exception ex)
                {
                    // Any exception from the generators is shown to the user with only the
                    // innermost message: an exception wrapping a database error shows just the
                    // database error text.
                    processOk = false;
                    
                    string errorMessage = ex.Message;
                    for (Exception inner = ex.InnerException; inner != null; inner = inner.InnerException)
                    {
                        errorMessage = inner.Message;
                    }
                    
                    string errorMsg = String.Format(GetLocalResourceObject("Failure").ToString(), errorMessage);

                    this.MasterPage.JavaScriptAlert(errorMsg, 0);
                }

                if (processOk)
                {
                    // Commit runs only when every generator call returned true. On the split path,
                    // the grid refresh and a success alert follow, counting both tables' rows: 12
                    // active plus 3 inactive titles report 15.
                    t.Commit();

                    //Caso tenha sido gerado os arquivos separadamente, o de ativo e o de inativo
                    //se os dois arquivos foram gerados
                    if (teste && inactivesBillerComponents != null && activesBilletComponents != null)
                    {
                        //Apresenta o grid com o histórico de arquivos já gerados
                        PopulateFileGrid(1);

                        //Mensagem de alerta
                        this.MasterPage.JavaScriptAlert(
                            String.Format(GetLocalResourceObject("Success").ToString(), (inactivesBillerComponents.Rows.Count + activesBilletComponents.Rows.Count)
                            ), 1);
                    }
                }
                else
                {
                    t.Rollback();
                }
            }
            else
            {
                // Payees without a BoletoNet billet component use the CobreBemX generator, which
                // raises its own messages and opens no transaction.
                GenerateFile(pending.Rows, payeeInfo.Rows[0]);
            }
        }

        /// <summary>
        /// Verifica se é necessário criar o arquivo único de títulos inativos e ativos, caso tenha algum
        /// título inativo ou existir renegociação em aberto de um título, no cedente
        /// </summary>
        /// <param name="pPayeeInfo"></param>
        /// <returns></returns>
        private bool CreateFileInativeSP(DataRow pPayeeInfo)
        {
            // The parameter lists pairs as BK_ID;CED_ID separated by "|", e.g. "33;10|41;7"; a
            // payee with BK_ID 41 and CED_ID 7 matches the second pair. Entries that don't split
            // into exactly two parts are ignored, and the comparison is an exact string match
            // against the row values.
            if (String.IsNullOrEmpty(SystemParameters.CREATEFILEINATIVESP))
            {
                return false;
            }

            string sysParam = SystemParameters.CREATEFILEINATIVESP;

            foreach (string lBkCedId in sysParam.Split('|'))
            {
                string[] lArrayBkCedId = lBkCedId.Split(';');

                if (lArrayBkCedId.Length == 2 && lArrayBkCedId[0] == pPayeeInfo["BK_ID"].ToString() && lArrayBkCedId[1] == pPayeeInfo["CED_ID"].ToString())
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Parses the column text with double.Parse under the current culture. An empty or DBNull
        /// value throws, so callers rely on the column holding a number, as with SP_ID.
        /// </summary>
        private double GetDouble(DataRow pData, string pProperty)
        {
            return Double.Parse(pData[pProperty].ToString());
        }

        /// <summary>
        /// Integer counterpart of GetDouble, used for BK_ID, CED_ID and CED_FATORVCTO. Text such as
        /// "10.0" or an empty value throws.
        /// </summary>
        private int GetInt(DataRow pData, string pProperty)
        {
            return int.Parse(pData[pProperty].ToString());
        }

        /// <summary>
        /// Returns pLength zeros: 5 gives "00000". PadLeft never shortens, so a length of 0 or 1
        /// still returns "0".
        /// </summary>
        private string GetZeros(int pLength)
        {
            return "0".PadLeft(pLength, '0');
        }

        /// <summary>
        /// Builds the file name by replacing tokens in the FileName_Pattern resource with parts of
        /// the current time, the CED_ID and the day's file count; the trailing "-" of each token is
        /// consumed. Order matters: "YYYY-" goes before "YY-" because "YY-" is the tail of "YYYY-",
        /// and minutes use "MI-" so they don't clash with month "MM-". Example: "CED-_SEQ-.rem"
        /// with CED_ID 7 and count 2 gives "7_2.rem".
        /// </summary>
        private string GenerateBankStatementFilename(DataRow pCedenteData, Transaction pTransaction = null)
        {
            string filename = GetLocalResourceObject("FileName_Pattern").ToString();

            filename = filename.Replace("YYYY-", DateTime.Now.ToString("yyyy"));
            filename = filename.Replace("YY-", DateTime.Now.ToString("yy"));
            filename = filename.Replace("MM-", DateTime.Now.ToString("MM"));
            filename = filename.Replace("DD-", DateTime.Now.ToString("dd"));
            filename = filename.Replace("HH-", DateTime.Now.ToString("HH"));
            filename = filename.Replace("MI-", DateTime.Now.ToString("mm"));
            filename = filename.Replace("SS-", DateTime.Now.ToString("ss"));
            filename = filename.Replace("SS-", DateTime.Now.ToString("ss"));
            filename = filename.Replace("FFF-", DateTime.Now.ToString("fff"));
            filename = filename.Replace("CED-", pCedenteData["CED_ID"].ToString());

            DataFieldCollection searchFields = new DataFieldCollection();
            searchFields.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.CedenteTd._BK_ID, pCedenteData["BK_ID"].ToString());
            searchFields.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.CedenteTd._CED_ID, pCedenteData["CED_ID"].ToString());

            // The day's file count comes from ReturnCedenteCountDay, with pTransaction passed
            // along when one exists. If the call fails or returns null, the COUNT_DAY_FILES column
            // of the payee row loaded earlier is used instead.
            OperationResult result = CYREVIA.Mercury.DataObjects.Cedente.ReturnCedenteCountDay(searchFields, LocalInstance.ConnectionInfo, pTransaction);

            if (result.IsValid && result.ReturnObject != null)
            {
                filename = filename.Replace("SEQ-", result.ReturnObject.ToString());
            }
            else
            {
                filename = filename.Replace("SEQ-", pCedenteData["COUNT_DAY_FILES"].ToString());
            }

            return filename;
        }

        /// <summary>
        /// Builds the transmission code from the per-payee resource pattern. Numeric tokens drop
        /// the dash and parse to int, losing leading zeros, while STR tokens keep the text. For
        /// CED_AGENCY "0123-4": AGENCY- gives "1234", AGENCYNODV- gives "123", AGENCYSTR- gives
        /// "01234" and AGENCYSTRNODV- gives "0123". A numeric token whose text does not parse, such
        /// as a value too large for Int32, becomes an empty string.
        /// </summary>
        private string GenerateTransmissionCode(DataRow pCedenteData)
        {
            string transmissionCode = GetLocalResourceObject("TransmissionCode_Pattern_" + pCedenteData["CED_ID"].ToString()).ToString();

            Int32 parseConvert = 0;

            transmissionCode = transmissionCode.Replace("BKID-", pCedenteData["BK_ID"].ToString().Replace("-",string.Empty)); 
            transmissionCode = transmissionCode.Replace("CEDID-", pCedenteData["CED_ID"].ToString().Replace("-",string.Empty));

            if (int.TryParse(pCedenteData["CED_AGENCY"].ToString().Replace("-", string.Empty), out parseConvert))
            {
                transmissionCode = transmissionCode.Replace("AGENCY-", parseConvert.ToString());
            }
            else
            {
                transmissionCode = transmissionCode.Replace("AGENCY-", string.Empty);
            }

            if (int.TryParse(pCedenteData["CED_AGENCY"].ToString().Split('-')[0], out parseConvert))
            {
                transmissionCode = transmissionCode.Replace("AGENCYNODV-", parseConvert.ToString());
            }
            else
            {
                transmissionCode = transmissionCode.Replace("AGENCYNODV-", string.Empty);
            }

            if (int.TryParse(pCedenteData["CED_CC"].ToString().Replace("-", string.Empty), out parseConvert))
            {
                transmissionCode = transmissionCode.Replace("CED_CC-", parseConvert.ToString());
            }
            else
            {
                transmissionCode = transmissionCode.Replace("CED_CC-", string.Empty);
            }

            if (int.TryParse(pCedenteData["CED_CC"].ToString().Split('-')[0], out parseConvert))
            {
                transmissionCode = transmissionCode.Replace("CEDCCNODV-", parseConvert.ToString());
            }
            else
            {
                transmissionCode = transmissionCode.Replace("CEDCCNODV-", string.Empty);
            }

            // NOLASTDIGIT drops the final character after parsing: CED_CC "45678-9" becomes 45678
            // and then "4567". A parsed single digit gives an empty string.
            if (int.TryParse(pCedenteData["CED_CC"].ToString().Split('-')[0], out parseConvert))
            {
                transmissionCode = transmissionCode.Replace("CEDCCNOLASTDIGIT-", parseConvert.ToString().Substring(0, parseConvert.ToString().Length - 1));
            }
            else
            {
                transmissionCode = transmissionCode.Replace("CEDCCNOLASTDIGIT-", string.Empty);
            }

            // Payee codes and the wallet only lose their dashes here; unlike the numeric tokens
            // they keep leading zeros.
            transmissionCode = transmissionCode.Replace("CODCEDENTE-", pCedenteData["CED_CODCEDENTE"].ToString().Replace("-", string.Empty));
            transmissionCode = transmissionCode.Replace("CEDCARTEIRA-", pCedenteData["CED_CARTEIRA"].ToString().Replace("-", string.Empty));
            transmissionCode = transmissionCode.Replace("AGENCYSTR-", pCedenteData["CED_AGENCY"].ToString().Replace("-", string.Empty));
            transmissionCode = transmissionCode.Replace("AGENCYSTRNODV-", pCedenteData["CED_AGENCY"].ToString().Split('-').FirstOrDefault());
            transmissionCode = transmissionCode.Replace("CEDCCSTR-", pCedenteData["CED_CC"].ToString().Replace("-", string.Empty));
            transmissionCode = transmissionCode.Replace("CEDCCSTRNODV-", pCedenteData["CED_CC"].ToString().Split('-').FirstOrDefault());
            // The string form cuts the text before the first dash without parsing, so "04567-8"
            // gives "0456". An empty CED_CC makes the Substring length -1, and that throws.
            transmissionCode = transmissionCode.Replace("CEDCCSTRNOLASTDIGIT-", pCedenteData["CED_CC"].ToString()
                .Split('-').FirstOrDefault().Substring(0, pCedenteData["CED_CC"].ToString().Split('-').FirstOrDefault().Length - 1));

            return transmissionCode;
        }

        /// <summary>
        /// Generates one BoletoNet remittance file for pPendencies and records it. The file goes
        /// under OutputFilePath/&lt;CED_ID&gt;/, and a header row with status "P" plus one detail
        /// per title are saved through pTransaction in batches of 150. pMultiple true suppresses
        /// the immediate download, grid refresh and alerts, which the caller then handles. It
        /// returns false after an alert on a missing layout, a failed save or a generation error;
        /// other exceptions reach the caller's catch.
        /// </summary>
        private bool GenerateFileV2(DataRowCollection pPendencies, DataRow pPayeeData, bool pMultiple, Transaction pTransaction)
        {
            //Objeto que guardará os dados que serão guardados no banco de dados
            DataFieldCollection fileHeaderFields = new DataFieldCollection();

            List<DataFieldCollection> detailsCollection = new List<DataFieldCollection>();

            // The output folder is relative to the application. MapPath turns it into a physical
            // path with one subfolder per CED_ID, created on first use.
            string cobreBemOutputPath = GetLocalResourceObject("OutputFilePath").ToString();

            string defaultExtraValue = GetLocalResourceObject("DefaultExtraValue").ToString();

            // VALUETOOTHEREXTRAS overrides the DefaultExtraValue resource when it can be read. The
            // value "1" means a boleto is charged SP_VALUE only; any other value adds
            // SP_VALORBOLETO and SP_DELIVERYTAX.
            OperationResult syspExtraValue = CYREVIA.Mercury.DataObjects.Select.SystemParameter("VTWEB", "VALUETOOTHEREXTRAS", LocalInstance.ConnectionInfo);

            OperationResult recordsSaved = new OperationResult();

            int counter = 0;

            DateTime detailRegdate = DateTime.Now;

            int headerFileId = 0;

            decimal totalAmnt = 0;

            //Verifica se existe diretorio destino, caso não existir é criado
            string outputFilePath = this.Server.MapPath(cobreBemOutputPath + pPayeeData["CED_ID"].ToString() + "/");

            if (!Directory.Exists(outputFilePath))
            {
                Directory.CreateDirectory(outputFilePath);
            }

            string lFileName = this.GenerateBankStatementFilename(pPayeeData, pTransaction);

            // This stream is the target GerarArquivoRemessa writes into further down; it is closed
            // after a successful generation.
            FileStream outStream = new FileStream(outputFilePath + lFileName, FileMode.Create, FileAccess.Write);

            //Layout
            string lFileLayout = GetLocalResourceObject("OutputFormat").ToString();

            // The BILLORDERFILEFORMAT system parameter wins over the OutputFormat resource. The
            // run stops only when the parameter cannot be read and the resource is empty as well.
            OperationResult layoutResult = CYREVIA.Mercury.DataObjects.Select.SystemParameter("VTWEB", "BILLORDERFILEFORMAT", LocalInstance.ConnectionInfo);

            // CED_INSTRUCT2 is the instruction template whose %Pn% placeholders
            // GenerateInstruction or GenerateInstructionAttendance fill for each title.
            string deliveryMessage = pPayeeData["CED_INSTRUCT2"].ToString();

            if (layoutResult.IsValid)
            {
                lFileLayout = layoutResult.ReturnObject.ToString();
            }
            else if (String.IsNullOrEmpty(lFileLayout))
            {
                string errorMsg = String.Format(GetLocalResourceObject("FileLayoutNotSet").ToString());

                this.MasterPage.JavaScriptAlert(errorMsg, 0);

                return false;
            }

            if (syspExtraValue.IsValid)
            {
                defaultExtraValue = syspExtraValue.ReturnObject.ToString();
            }  

            //Busca próxima sequencia do arquivo
            DataFieldCollection searchFields = new DataFieldCollection();
            searchFields.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._BK_ID,
                pPayeeData["BK_ID"]);
            searchFields.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._CED_ID,
                pPayeeData["CED_ID"]);

            CYREVIA.Framework.DataBase.DataBase databaseTransaction = CYREVIA.Mercury.DataObjects.Instance.CreateDatabase(LocalInstance.ConnectionInfo);

            //Dados do Cedente A
            BoletoNet.Cedente cedente = new BoletoNet.Cedente();

            cedente.CPFCNPJ = pPayeeData["CED_DOCNUMBER"].ToString();
            cedente.Nome = pPayeeData["CED_DESC"].ToString();
            cedente.Carteira = pPayeeData["CED_CARTEIRA"].ToString();
            // CED_CODCEDENTE loses its dashes and dots and is parsed as Int64, so leading zeros
            // go: "0012.345-6" becomes code "123456", and the same number becomes the convenio. A
            // value with letters throws.
            cedente.Codigo = Int64.Parse(pPayeeData["CED_CODCEDENTE"].ToString().Replace("-", string.Empty).Replace(".", string.Empty)).ToString();
            cedente.Convenio = Int64.Parse(pPayeeData["CED_CODCEDENTE"].ToString().Replace("-", string.Empty).Replace(".", string.Empty));

            // Relies on the TransmissionCode_Pattern resource that btnProcess_Click has already
            // checked for this CED_ID.
            cedente.CodigoTransmissao = GenerateTransmissionCode(pPayeeData);

            //Agencia e conta
            cedente.ContaBancaria = new ContaBancaria();
            // The agency number before the dash is parsed as Int32, dropping leading zeros:
            // "0123-4" gives "123" with digit "4". The account number keeps its text as typed, and
            // each check digit is set only when a dash is present.
            cedente.ContaBancaria.Agencia = Int32.Parse(pPayeeData["CED_AGENCY"].ToString().Split('-')[0]).ToString();
            if (pPayeeData["CED_AGENCY"].ToString().Split('-').Length > 1)
            {
                cedente.ContaBancaria.DigitoAgencia = Int32.Parse(pPayeeData["CED_AGENCY"].ToString().Split('-')[1]).ToString();
            }
            cedente.ContaBancaria.Conta = pPayeeData["CED_CC"].ToString().Split('-')[0].ToString();
            if (pPayeeData["CED_CC"].ToString().Split('-').Length > 1)
            {
                cedente.ContaBancaria.DigitoConta = Int32.Parse(pPayeeData["CED_CC"].ToString().Split('-')[1]).ToString();
            }

            //Arquivo de Remessa
            ArquivoRemessa arquivoRemessa = new ArquivoRemessa(lFileLayout);

            //Adiciona o header de Co-participação
            if (!String.IsNullOrEmpty(pPayeeData["CED_CODPART1"].ToString()) ||
                !String.IsNullOrEmpty(pPayeeData["CED_CODPART2"].ToString()) ||
                !String.IsNullOrEmpty(pPayeeData["CED_CODPART3"].ToString()) ||
                !String.IsNullOrEmpty(pPayeeData["CED_CODPART4"].ToString()))
            {
                // Any non-empty CED_CODPART code is enough to flag the file as shared. The same
                // test runs per title below to copy the participant codes and values.
                arquivoRemessa.Partilhado = "1";
            }

            // GetNextSeqSPFM gives the next sequence for this BK_ID/CED_ID through its own
            // database object, not pTransaction. The value is then forced above gLastFileSequence
            // so two files made in one request get distinct numbers, and the final value goes both
            // into SPFM_SEQ and to GerarArquivoRemessa.
            int sequence = Convert.ToInt32(CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.ScheduledPaymentsFileMt.GetNextSeqSPFM(databaseTransaction, searchFields));
            if (sequence <= gLastFileSequence)
                sequence = gLastFileSequence + 1;
            gLastFileSequence = sequence;

            //Adciona na coleção de campos a serem gravados no banco, informacoes do header data
            fileHeaderFields.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._BK_ID,
                pPayeeData["BK_ID"]);
            fileHeaderFields.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._CED_ID,
                pPayeeData["CED_ID"]);
            fileHeaderFields.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_FILENAME,
                lFileName);
            fileHeaderFields.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_FILELAYOUT,
                lFileLayout);
            fileHeaderFields.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_FOLDERNAME,
                outputFilePath);
            // SPFM_RECORDQTY is the full count of pPendencies, known up front, while
            // SPFM_TOTALAMOUNT is filled later from the running total. Status "P" stays until the
            // grid's confirm command sets "S".
            fileHeaderFields.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_RECORDQTY, pPendencies.Count);
            fileHeaderFields.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_STATUS,
                "P");
            fileHeaderFields.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_REGUSER,
                SessionUser.TruncName);
            fileHeaderFields.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_SEQ,
                sequence);

            // bts collects every boleto, and nothing is written into the stream until all detail
            // rows are saved, so a failed save returns before any remittance content is generated.
            Boletos bts = new Boletos();

            //Para cada titulo agendado successo na coleção gera boleto
            foreach (DataRow pendency in pPendencies)
            {
                Boleto b = new Boleto();

                //Apenas Registrar
                if (GetLocalResourceObject("OnlyRegister") != null && GetLocalResourceObject("OnlyRegister").ToString() == "1")
                {
                    b.ApenasRegistrar = true;
                }
                else
                {
                    b.ApenasRegistrar = false;
                }

                //Debito Automatico
                if (GetLocalResourceObject("AutoDebit") != null && GetLocalResourceObject("AutoDebit").ToString() == "1")
                {
                    b.DebitoAutomatico = true;
                }
                else
                {
                    b.DebitoAutomatico = false;
                }

                // The document kind code "1" and the bank instance are both built from the payee's
                // BK_ID for each title.
                b.EspecieDocumento = new EspecieDocumento(this.GetInt(pPayeeData, "BK_ID"), "1"); //Duplicata Mercantil

                b.Banco = BoletoNet.BancoFactory.InstanciaBanco(this.GetInt(pPayeeData, "BK_ID"));
                
                b.DataVencimento = Convert.ToDateTime(pendency["SP_DTVCTO"]);

                decimal totalValue = 0;

                // Example with SP_VALUE 100.00, SP_VALORBOLETO 3.50 and SP_DELIVERYTAX 10.00: when
                // the extra-value setting is "1" the boleto is 100.00, otherwise 113.50.
                // GetDecimal turns empty columns into 0, and the same figure is added to totalAmnt
                // for the header.
                if (defaultExtraValue.Equals("1"))
                {
                    totalValue = this.GetDecimal(pendency, "SP_VALUE");
                }
                else
                {
                    totalValue = this.GetDecimal(pendency, "SP_VALUE") + this.GetDecimal(pendency, "SP_VALORBOLETO") + this.GetDecimal(pendency, "SP_DELIVERYTAX");
                }

                totalAmnt += totalValue;

                b.ValorBoleto = totalValue;
                
                b.Carteira = pPayeeData["CED_CARTEIRA"].ToString();
                
                b.NossoNumero = pendency["SP_NN"].ToString();

                b.Cedente = cedente; //Preenche Dados do Cedente

                b.Aceite = pPayeeData["CED_ACEITE"].ToString();

                // The document number is the OD_ID when present and the ROM_RECEIPTNBR otherwise;
                // only a DBNull OD_ID switches to the receipt number.
                if (pendency["OD_ID"] != System.DBNull.Value)
                {
                    b.NumeroDocumento = pendency["OD_ID"].ToString();
                }
                else
                {
                    b.NumeroDocumento = pendency["ROM_RECEIPTNBR"].ToString();
                }

                b.DataDocumento = DateTime.Parse(pendency["SP_DTPROCESS"].ToString());

                //Informações do Sacado
                b.Sacado = new Sacado(pendency["PRV_DOCUMENT"].ToString(), pendency["PRV_SHORTDESC"].ToString());
                b.Sacado.Endereco.End = pendency["PRVADD_ADDRESS_ADDNBR_ADDCOMP"].ToString();
                b.Sacado.Endereco.Bairro = pendency["PRVADD_DISTRICT"].ToString();
                b.Sacado.Endereco.Cidade = pendency["PRVADD_CITY"].ToString();
                b.Sacado.Endereco.CEP = pendency["PRVADD_ZIP"].ToString();
                b.Sacado.Endereco.UF = pendency["ST_CODE"].ToString();

                // Each boleto gets its own Remessa to carry the movement code chosen below.
                Remessa remessa = new Remessa();

                // Adiciona o rateio de crédito caso habilitado.
                if (!String.IsNullOrEmpty(pPayeeData["CED_CODPART1"].ToString()) ||
                    !String.IsNullOrEmpty(pPayeeData["CED_CODPART2"].ToString()) ||
                    !String.IsNullOrEmpty(pPayeeData["CED_CODPART3"].ToString()) ||
                    !String.IsNullOrEmpty(pPayeeData["CED_CODPART4"].ToString()))
                {
                    // Participant codes come from the payee and their amounts from each title's
                    // SP_PARTnVALUE columns. All four pairs are copied once any one code is set,
                    // so an empty code is copied too.
                    b.CedId1 = pPayeeData["CED_CODPART1"].ToString();
                    b.ValorCedId1 = this.GetDecimal(pendency, "SP_PART1VALUE");

                    b.CedId2 = pPayeeData["CED_CODPART2"].ToString();
                    b.ValorCedId2 = this.GetDecimal(pendency, "SP_PART2VALUE");

                    b.CedId3 = pPayeeData["CED_CODPART3"].ToString();
                    b.ValorCedId3 = this.GetDecimal(pendency, "SP_PART3VALUE");

                    b.CedId4 = pPayeeData["CED_CODPART4"].ToString();
                    b.ValorCedId4 = this.GetDecimal(pendency, "SP_PART4VALUE");
                }

                //Para contratos particulares os parametros de juros e multa ja passam 
                //formatado na stored procedure de titulos a processar
                if (pPayeeData["CED_HASPARTICULARCONTRACT"] == System.DBNull.Value || pPayeeData["CED_HASPARTICULARCONTRACT"].DBToDecimal() == 0)
                {
                    // Penalty type "0" means a fixed amount, and any other type a percentage.
                    // Interest is divided by 30 the same way for both kinds: SP_INTERESTAMNT 3.00
                    // with type "0" gives JurosMora 0.10.
                    if (pendency["SP_PENALTYTYPE"].ToString().Equals("0"))
                    {
                        b.ValorMulta = this.GetDecimal(pendency, "SP_PENALTYAMNT");
                    }
                    else
                    {
                        b.PercMulta = this.GetDecimal(pendency, "SP_PENALTYAMNT");
                    }

                    if (pendency["SP_INTERESTTYPE"].ToString().Equals("0"))
                    {
                        b.JurosMora = this.GetDecimal(pendency, "SP_INTERESTAMNT") / 30;
                    }
                    else
                    {
                        b.PercJurosMora = this.GetDecimal(pendency, "SP_INTERESTAMNT") / 30;
                    }
                }

                string lInstruction = null;

                //Caso tenha valor da tarifa
                if (SystemParameters.USEATTDESCONBILLET == "1")
                {
                    DataRow currentAttendance = this.GetBilletAttendance(pendency);

                    if (currentAttendance != null)
                    {
                        lInstruction = this.GenerateInstructionAttendance(pendency, currentAttendance, deliveryMessage);
                    }
                    else
                    {
                        lInstruction = GenerateInstruction(pendency, deliveryMessage);
                    }
                }
                else
                {
                    lInstruction = GenerateInstruction(pendency, deliveryMessage);
                }

                //Transformando a instrucao em uma lista de instrucoes de 100 caracteres por *n limitado
                int maxLimit = GetLocalResourceObject("MaxInstructionNumber") != null
                    ? Int32.Parse(GetLocalResourceObject("MaxInstructionNumber").ToString()) : 3;

                string[] lInstructionArray = lInstruction.Split(new string[] { "<br>", "<br/>", "<br />" }, maxLimit, StringSplitOptions.None);

                for (int i = 0; i < lInstructionArray.Length; i++)
                {
                    string newInstruction = lInstructionArray[i];

                    Instrucao instruction = new Instrucao(b.Banco.Codigo);
                    instruction.Descricao = newInstruction;
                    b.Sacado.Instrucoes.Add(instruction);
                }
                
                // Stays 1 unless the checks below pick another movement code.
                int changingTitleCommand = 1;

                //
                // Controle de quando vai ocorrer uma baixa ou alteração de vencimento, no caso de o
                // título ter sido encerrado no mesmo dia em que foi feita a correção via atendimento,
                // o que alteraria a data de vencimento para antes da data de inclusão do título (a atual).
                // Assim, o parametro abaixo instrui o sistema que ao terminar a obra o que acontecerá é a baixa do título
                // ao invés de alteração de vencimento
                //

                string lTempSP_VALUE = SystemParameters.CHANGEDELIVERYFIELDS;

                // When CHANGEDELIVERYFIELDS is "0", an inactive title (SP_STATUS "I") gets code 2,
                // a title ExistsCreatingFile finds in an earlier file gets 6, and any other title
                // gets 1. For any other parameter value the code stays 1.
                if (lTempSP_VALUE == "0")
                {

                    if (lTempSP_VALUE == "0")
                    {
                        if (pendency["SP_STATUS"].ToString().Equals("I"))
                        {
                            changingTitleCommand = 2;
                        }
                        else if (CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.ScheduledPaymentsFileDt.ExistsCreatingFile(LocalInstance.ConnectionInfo, GetDouble(pendency, "SP_ID")))
                        {
                            changingTitleCommand = 6;
                        }
                        
                        remessa.CodigoOcorrencia = changingTitleCommand.ToString().PadLeft(2, '0');
                    }
                    else
                    {
                        if (pendency["SP_STATUS"].ToString().Equals("I"))
                        {
                            changingTitleCommand = 1;
                        }
                    }
                }

                // The code is zero-padded to two characters, so 6 becomes "06". The same number is
                // also stored unpadded in SPFD_COMMAND below.
                remessa.CodigoOcorrencia = changingTitleCommand.ToString().PadLeft(2, '0');
                b.Remessa = remessa;

                //Dados da coleção de pendências
                DataFieldCollection detailsField = new DataFieldCollection();
                // One detail per title, holding its SP_ID, status "A", the current time, the user
                // and the movement code.
                detailsField.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.ScheduledPaymentsFileDtTd._SP_ID,
                    this.GetDouble(pendency, "SP_ID"));
                detailsField.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.ScheduledPaymentsFileDtTd._SPFD_STATUS,
                    "A");
                detailsField.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.ScheduledPaymentsFileDtTd._SPFD_REGDATE,
                    DateTime.Now);
                detailsField.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.ScheduledPaymentsFileDtTd._SPFD_REGUSER,
                    SessionUser.TruncName);
                detailsField.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.ScheduledPaymentsFileDtTd._SPFD_COMMAND,
                    changingTitleCommand);

                detailsCollection.Add(detailsField);

                //Envia em blocos de 150 registros a instrução de pendências
                if (detailsCollection.Count == 150)
                {
                    detailRegdate = DateTime.Now;

                    // SPFM_ID is added only once, after the first batch returned an id; the Keys
                    // check keeps later batches from adding the key again.
                    if (headerFileId > 0 && !fileHeaderFields.Keys.Contains(CYREVIA.Mercury.DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_ID))
                    {
                        fileHeaderFields.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_ID, headerFileId);
                        fileHeaderFields.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._FL_UPDONLYSTATUS, 0);
                    }

                    if (!fileHeaderFields.Keys.Contains(CYREVIA.Mercury.DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_TOTALAMOUNT))
                    {
                        // totalAmnt here covers all titles seen so far, the current one included,
                        // so the header holds a partial total until the last save.
                        fileHeaderFields.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_TOTALAMOUNT, totalAmnt);
                    }
                    else
                    {
                        fileHeaderFields[CYREVIA.Mercury.DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_TOTALAMOUNT] = totalAmnt;
                    }

                    if (!fileHeaderFields.Keys.Contains(CYREVIA.Mercury.DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_CREATIONDATE))
                    {
                        fileHeaderFields.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_CREATIONDATE, detailRegdate);
                    }
                    else
                    {
                        fileHeaderFields[CYREVIA.Mercury.DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_CREATIONDATE] = detailRegdate;
                    }

                    if (!fileHeaderFields.Keys.Contains(CYREVIA.Mercury.DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_REGDATE))
                    {
                        fileHeaderFields.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_REGDATE, detailRegdate);
                    }
                    else
                    {
                        fileHeaderFields[CYREVIA.Mercury.DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_REGDATE] = detailRegdate; 
                    }

                    recordsSaved = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.ScheduledPaymentsFileMt.Save(fileHeaderFields, detailsCollection,
                        LocalInstance.ConnectionInfo, pTransaction);

                    if (!recordsSaved.IsValid)
                    {
                        //Mensagem de erro
                        string msg = String.Format(GetLocalResourceObject("Failure").ToString(), "Erro ao salvar arquivo");

                        this.MasterPage.JavaScriptAlert(msg, 0);

                        return false;
                    }

                    // The returned object becomes the header id for later batches. A failed batch
                    // returns false, and the caller then rolls back.
                    headerFileId = Convert.ToInt32(recordsSaved.ReturnObject);

                    detailsCollection.Clear();
                }

                // counter counts the titles added to bts and is the number shown in the success
                // messages.
                counter++;
                bts.Add(b);
            }

            //Insere no banco os que sobraram
            detailRegdate = DateTime.Now;

            // The remaining details follow the same header rules as a full batch. When no batch
            // has run yet, this single save creates the header.
            if (headerFileId > 0 && !fileHeaderFields.Keys.Contains(CYREVIA.Mercury.DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_ID))
            {
                fileHeaderFields.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_ID, headerFileId);
                fileHeaderFields.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._FL_UPDONLYSTATUS, 0);
            }

            if (!fileHeaderFields.Keys.Contains(CYREVIA.Mercury.DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_TOTALAMOUNT))
            {
                fileHeaderFields.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_TOTALAMOUNT, totalAmnt);
            }
            else
            {
                fileHeaderFields[CYREVIA.Mercury.DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_TOTALAMOUNT] = totalAmnt;
            }

            if (!fileHeaderFields.Keys.Contains(CYREVIA.Mercury.DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_CREATIONDATE))
            {
                fileHeaderFields.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_CREATIONDATE, detailRegdate);
            }
            else
            {
                fileHeaderFields[CYREVIA.Mercury.DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_CREATIONDATE] = detailRegdate;
            }

            if (!fileHeaderFields.Keys.Contains(CYREVIA.Mercury.DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_REGDATE))
            {
                fileHeaderFields.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_REGDATE, detailRegdate);
            }
            else
            {
                fileHeaderFields[CYREVIA.Mercury.DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_REGDATE] = detailRegdate;             
            }

            if (detailsCollection.Count > 0)
            {
                //Insere registros restantes no banco
                recordsSaved = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.ScheduledPaymentsFileMt.Save(fileHeaderFields, detailsCollection,
                LocalInstance.ConnectionInfo, pTransaction);

                if (!recordsSaved.IsValid)
                {
                    //Mensagem de erro
                    string msg = String.Format(GetLocalResourceObject("Failure").ToString(), "Erro ao salvar arquivo");

                    this.MasterPage.JavaScriptAlert(msg, 0);

                    return false;
                }
            }

            //Associa os títulos ao banco
            bts.Banco = BancoFactory.InstanciaBanco(this.GetInt(pPayeeData, "BK_ID"));

            //Gera arquivo remessa e salva direto no Stream(FileStream) 
            MemoryStream ms = new MemoryStream();

            bool lTrailerDetails = false;
            
            //Verifica combinação para receber trailler options
            string trailerOptions = SystemParameters.GERATRAILERDETALHES;

            // GERATRAILERDETALHES uses the same BK_ID;CED_ID|... format as CREATEFILEINATIVESP. A
            // matching pair turns on the trailer-details flag for GerarArquivoRemessa, and
            // scanning on after a match does not change the result.
            if (!String.IsNullOrEmpty(trailerOptions))
            { 
                foreach (string lBkCedId in trailerOptions.Split('|'))
                {
                    string[] lArrayBkCedId = lBkCedId.Split(';');

                    if (lArrayBkCedId.Length == 2 
                        && lArrayBkCedId[0] == pPayeeData["BK_ID"].ToString()  //Banco
                        && lArrayBkCedId[1] == pPayeeData["CED_ID"].ToString()) //Cedente
                    {
                        lTrailerDetails = true;
                    }
                }
            }

            //Preenche o arquivo
            ms.WriteTo(outStream);

            try
            {
                // Writes the remittance content for all boletos into outStream, using the
                // convenio, bank, payee, sequence and trailer flag.
                arquivoRemessa.GerarArquivoRemessa(cedente.Convenio.ToString(), bts.Banco, cedente, bts, outStream, sequence, lTrailerDetails);
                outStream.Close();
            }
            catch (Exception ex)
            {
                // An exception here is shown with its innermost message and turned into false, so
                // the caller rolls back the header and details already saved.
                string errorMsg = ex.Message;
                for (Exception inner = ex.InnerException; inner != null; inner = inner.InnerException)
                {
                    errorMsg = inner.Message;
                }


                string msg = String.Format(GetLocalResourceObject("Failure").ToString(), errorMsg);

                this.MasterPage.JavaScriptAlert(msg, 0);
                            
                return false;
            }
            
            // For a single file with DownloadType "0", the file is pushed to the browser right
            // away. With "1", an extra message follows the success alert, and the grid offers a
            // direct link instead.
            if (!pMultiple && GetLocalResourceObject("DownloadType").ToString() == "0")
            {
                this.PushOutputFile(GetInt(pPayeeData, "CED_ID"), outputFilePath, lFileName);
            }

            if (!pMultiple)
            {
                //Apresenta o grid com o histórico de arquivos já gerados
                PopulateFileGrid(1);

                //Mensagem de alerta
                this.MasterPage.JavaScriptAlert(
                    String.Format(GetLocalResourceObject("Success").ToString(), counter
                    ), 1);

                if (GetLocalResourceObject("DownloadType").ToString() == "1")
                {
                    this.MasterPage.JavaScriptAlert(
                        String.Format(GetLocalResourceObject("DownloadMessage").ToString(), counter
                        ), 1);
                }
            }

            return true;
        }

        /// <summary>
        /// Builds a code from the agency digits, a literal "0" and the cedente code, each with
        /// dashes removed and parsed as int: agency "1234-5" and code "678-9" give "12345" + "0" +
        /// "6789" = "1234506789". The switch has one branch, shared by "33" and every other bank
        /// id.
        /// </summary>
        private string GetTransmissionCode(DataRow pPayeeData)
        {
            string transmissionCode = string.Empty;

            switch (pPayeeData["BK_ID"].ToString())
            {

                case "33":
                default:
                    {
                        //Código Transmissão
                        int cedAgency = int.Parse(pPayeeData["CED_AGENCY"].ToString().Replace("-", ""));
                        transmissionCode = cedAgency + "0" + int.Parse(pPayeeData["CED_CODCEDENTE"].ToString().Replace("-", ""));
                        break;
                    }
            }

            return transmissionCode;
        }
        
        /// <summary>
        /// Generates a remittance file through the CobreBemX COM component. A ContaCorrente is
        /// configured from the payee, one document is added per pending title, GravaArquivoRemessa
        /// writes the file, and the file may then be post-processed line by line. Detail rows are
        /// saved in batches of 150 with no transaction argument. A DetailP per title keeps the
        /// values the line rewrites need, and the method returns false after an alert on a missing
        /// license, a failed save or a bad CHANGEBANKCOD parameter.
        /// </summary>
        private bool GenerateFile(DataRowCollection pPendencies, DataRow pPayeeData)
        {
            int counter = 0;

            // Holds one DetailP per title in the order the documents are added. The custom layout
            // code pairs them with matching detail lines in that same order.
            List<DetailP> detailPCollection = new List<DetailP>();
            DetailP tempDetailP = null;
            int counterDet = 0;

            OperationResult recordsSaved = new OperationResult();

            DateTime detailRegdate = DateTime.Now;

            int headerFileId = 0;

            string cobreBemXConfigPath = GetLocalResourceObject("CobreBemXConfigPath").ToString();
            string cobreBemOutputPath = GetLocalResourceObject("OutputFilePath").ToString();
            string deliveryMessage = pPayeeData["CED_INSTRUCT2"].ToString();

            //Objeto que guardará os dados que serão guardados no banco de dados
            DataFieldCollection fields = new DataFieldCollection();

            List<DataFieldCollection> detailsCollection = new List<DataFieldCollection>();

            //Layout
            string lFileLayout = GetLocalResourceObject("OutputFormat").ToString();

            //System Param - Layout de Arquivos de Remessa
            OperationResult layoutResult = CYREVIA.Mercury.DataObjects.Select.SystemParameter("VTWEB", "BILLORDERFILEFORMAT", LocalInstance.ConnectionInfo);
            if (layoutResult.IsValid)
            {
                lFileLayout = layoutResult.ReturnObject.ToString();
            }

            string defaultExtraValue = GetLocalResourceObject("DefaultExtraValue").ToString();

            OperationResult syspExtraValue = CYREVIA.Mercury.DataObjects.Select.SystemParameter("VTWEB", "VALUETOOTHEREXTRAS", LocalInstance.ConnectionInfo);

            if (syspExtraValue.IsValid)
            {
                defaultExtraValue = syspExtraValue.ReturnObject.ToString();
            }  

            //Verifica se existe diretorio destino, caso não existir é criado
            string outputFilePath = this.Server.MapPath(cobreBemOutputPath + pPayeeData["CED_ID"].ToString() + "/");

            if (!Directory.Exists(outputFilePath))
            {
                Directory.CreateDirectory(outputFilePath);
            }

            // No transaction is passed here, so the day's file count is read without one.
            string lFileName = this.GenerateBankStatementFilename(pPayeeData, null);

            // Totals on this path use double, unlike the decimal arithmetic of GenerateFileV2.
            double totalAmnt = 0;

            //Carrego o mecanismo de comunicação com a COM
            ContaCorrente lContaCorrente = new ContaCorrenteClass();
            
            string licenseFile = pPayeeData["CED_ARQUIVOLICENCA"].ToString();
            // The license path is the CobreBemXConfigPath resource plus the payee's
            // CED_ARQUIVOLICENCA, mapped to a physical path. The null check below tests what the
            // component reports back after this assignment.
            lContaCorrente.ArquivoLicenca = this.Server.MapPath(cobreBemXConfigPath + licenseFile);

            if (lContaCorrente.ArquivoLicenca == null)
            {
                //Licença informada não encontrada
                string msg = String.Format(GetLocalResourceObject("LicenseFileNotFound").ToString(), this.Server.MapPath(cobreBemXConfigPath + licenseFile));

                this.MasterPage.JavaScriptAlert(msg, 0);

                return false;
            }

            //Busca próxima sequencia do arquivo
            DataFieldCollection searchFields = new DataFieldCollection();
            searchFields.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._BK_ID,
                pPayeeData["BK_ID"]);
            searchFields.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._CED_ID,
                pPayeeData["CED_ID"]);

            CYREVIA.Framework.DataBase.DataBase databaseTransaction = CYREVIA.Mercury.DataObjects.Instance.CreateDatabase(LocalInstance.ConnectionInfo);

            lContaCorrente.CodigoAgencia = pPayeeData["CED_AGENCY"].ToString();
            
            lContaCorrente.NumeroContaCorrente = pPayeeData["CED_CC"].ToString();

            lContaCorrente.CodigoCedente = pPayeeData["CED_CODCEDENTE"].ToString();
                
            // CED_FATORVCTO above zero sets NaoUsarFatorVencimento. GetInt throws if the column is
            // empty.
            lContaCorrente.NaoUsarFatorVencimento = GetInt(pPayeeData, "CED_FATORVCTO") > 0;
            lContaCorrente.OutroDadoConfiguracao1 = pPayeeData["CED_OBS01"].ToString();
            lContaCorrente.OutroDadoConfiguracao2 = pPayeeData["CED_OBS02"].ToString();
            // The nosso numero range runs from all zeros up to CED_FIMNOSSONUMERO at the same
            // width: "99999999" gives a start of "00000000".
            lContaCorrente.InicioNossoNumero = this.GetZeros(pPayeeData["CED_FIMNOSSONUMERO"].ToString().Length);
            lContaCorrente.FimNossoNumero = pPayeeData["CED_FIMNOSSONUMERO"].ToString();
            
            // The account's remittance object receives the folder, layout, file name and sequence;
            // GravaArquivoRemessa later writes the file there.
            CobreBemX.IArquivoRemessa remessa = lContaCorrente.ArquivoRemessa;
            remessa.Diretorio = outputFilePath;
            remessa.Layout = lFileLayout;
            remessa.Arquivo = lFileName;
            // The sequence is used as GetNextSeqSPFM returns it, with no gLastFileSequence
            // adjustment, since this path makes one file per click.
            remessa.Sequencia = Convert.ToInt32(CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.ScheduledPaymentsFileMt.GetNextSeqSPFM(databaseTransaction, searchFields));
                
            //Adciona a coleção que será preenchida no banco de dados o header do arquivo que está sendo processado
            fields.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._BK_ID,
                pPayeeData["BK_ID"]);
            fields.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._CED_ID,
                pPayeeData["CED_ID"]);
            fields.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_FILENAME,
                lFileName);
            fields.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_FILELAYOUT,
                lFileLayout);
            fields.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_FOLDERNAME,
                outputFilePath);
            fields.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_RECORDQTY,
                pPendencies.Count);
            fields.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_STATUS, 
                "P");
            fields.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_REGUSER,
                SessionUser.TruncName);
            fields.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_SEQ,
                remessa.Sequencia);
                
            CobreBemX.IDocumentosCobranca documents = lContaCorrente.DocumentosCobranca;

            //Adicionando as pendências de pagamento
            foreach(DataRow pendency in pPendencies)
            {
                // Reading documents.Add yields a new document in the component's collection for
                // each title.
                CobreBemX.IDocumentoCobranca newDocument = documents.Add;

                newDocument.NomeSacado = pendency["PRV_SHORTDESC"].ToString();
                newDocument.CPFSacado = pendency["PRV_DOCUMENT"].ToString();
                newDocument.EnderecoSacado = pendency["PRVADD_ADDRESS_ADDNBR_ADDCOMP"].ToString();
                newDocument.BairroSacado = pendency["PRVADD_DISTRICT"].ToString();
                newDocument.CidadeSacado = pendency["PRVADD_CITY"].ToString();
                newDocument.EstadoSacado = pendency["ST_CODE"].ToString();
                newDocument.CepSacado = pendency["PRVADD_ZIP"].ToString();
                // Dates go to the component as dd/MM/yyyy text. In a custom format, "/" stands for
                // the current culture's date separator.
                newDocument.DataDocumento = Convert.ToDateTime(pendency["SP_DTPROCESS"]).ToString("dd/MM/yyyy");
                newDocument.DataVencimento = Convert.ToDateTime(pendency["SP_DTVCTO"]).ToString("dd/MM/yyyy");
                // The document number here is always ROM_RECEIPTNBR, whereas GenerateFileV2
                // prefers OD_ID.
                newDocument.NumeroDocumento = pendency["ROM_RECEIPTNBR"].ToString();

                double totalValue = 0;

                // Same value rule as GenerateFileV2, in double arithmetic. GetDouble throws on an
                // empty column where GetDecimal would give 0, so SP_VALORBOLETO and SP_DELIVERYTAX
                // need values when the extra-value setting is not "1".
                if (defaultExtraValue.Equals("1"))
                {
                    totalValue = this.GetDouble(pendency, "SP_VALUE");
                }
                else
                {
                    totalValue = this.GetDouble(pendency, "SP_VALUE") + this.GetDouble(pendency, "SP_VALORBOLETO") + this.GetDouble(pendency, "SP_DELIVERYTAX");
                }

                totalAmnt += totalValue;

                newDocument.ValorDocumento = totalValue;
                newDocument.NossoNumero =  pendency["SP_NN"].ToString();
                CobreBemX.IPadroesBoleto lPattern = newDocument.PadroesBoleto;

                //Caso tenha valor da tarifa
                
                if (SystemParameters.USEATTDESCONBILLET == "1")
                {
                    DataRow currentAttendance = this.GetBilletAttendance(pendency);

                    if (currentAttendance != null)
                    {
                        lPattern.InstrucoesCaixa = this.GenerateInstructionAttendance(pendency, currentAttendance, deliveryMessage);
                    }
                    else
                    {
                        lPattern.InstrucoesCaixa = GenerateInstruction(pendency, deliveryMessage);
                    }
                }
                else
                {
                    lPattern.InstrucoesCaixa = GenerateInstruction(pendency, deliveryMessage);
                }

                //Para contratos particulares os parametros de juros e multa virão zerados e
                //preenchidos novamente com base nas configurações do cedente no momento da geração da cobrança
                //no caso de cobrancas de fornecedores é outro processo(SP_CriarProvidersFinanceScheduledPayment)
                if (pPayeeData["CED_HASPARTICULARCONTRACT"] == System.DBNull.Value || pPayeeData["CED_HASPARTICULARCONTRACT"].DBToDecimal() == 0)
                {
                    // With no particular contract, penalty type "0" sets ValorMultaAtraso and any
                    // other type PercentualMultaAtraso. Interest is divided by 30 into the daily
                    // field: 1.5 gives 0.05.
                    if (pendency["SP_PENALTYTYPE"].ToString().Equals("0"))
                    {
                        newDocument.ValorMultaAtraso = this.GetDouble(pendency, "SP_PENALTYAMNT");
                    }
                    else
                    {
                        newDocument.PercentualMultaAtraso = this.GetDouble(pendency, "SP_PENALTYAMNT");
                    }
                    if (pendency["SP_INTERESTTYPE"].ToString().Equals("0"))
                    {
                        newDocument.ValorJurosDiaAtraso = this.GetDouble(pendency, "SP_INTERESTAMNT") / 30;
                    }
                    else
                    {
                        newDocument.PercentualJurosDiaAtraso = this.GetDouble(pendency, "SP_INTERESTAMNT") / 30;
                    }
                }

                //Dados da coleção de pendências
                int commandToSend = 1;
                int changingTitleCommand = 1;

                //
                // Controle de quando vai ocorrer uma baixa ou alteração de vencimento, no caso de o
                // título ter sido encerrado no mesmo dia em que foi feita a correção via atendimento,
                // o que alteraria a data de vencimento para antes da data de inclusão do título (a atual).
                // Assim, o parametro abaixo instrui o sistema que ao terminar a obra o que acontecerá é a baixa do título
                // ao invés de alteração de vencimento
                //
                string lTempSP_VALUE = SystemParameters.CHANGEDELIVERYFIELDS;

                if (lTempSP_VALUE == "0")
                {
                    if (pendency["SP_STATUS"].ToString().Equals("I"))
                    {
                        commandToSend = 2;
                    }
                    else if (CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.ScheduledPaymentsFileDt.ExistsCreatingFile(LocalInstance.ConnectionInfo, GetDouble(pendency, "SP_ID")))
                    {
                        commandToSend = 6;
                    }

                    newDocument.AcaoCobrancaRemessa = commandToSend.ToString().PadLeft(2, '0');
                }
                else
                {
                    if (pendency["SP_STATUS"].ToString().Equals("I"))
                    {
                        changingTitleCommand = 2;
                        commandToSend = 1;
                    }
                    else
                    {
                        changingTitleCommand = 1;
                    }

                    newDocument.AcaoCobrancaRemessa = commandToSend.ToString().PadLeft(2, '0');
                }

                DataFieldCollection singlePendencyField = new DataFieldCollection();
                singlePendencyField.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.ScheduledPaymentsFileDtTd._SP_ID,
                    this.GetDouble(pendency, "SP_ID"));
                singlePendencyField.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.ScheduledPaymentsFileDtTd._SPFD_STATUS,
                    "A");
                singlePendencyField.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.ScheduledPaymentsFileDtTd._SPFD_REGDATE,
                    DateTime.Now);
                singlePendencyField.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.ScheduledPaymentsFileDtTd._SPFD_REGUSER,
                    SessionUser.TruncName);
                singlePendencyField.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.ScheduledPaymentsFileDtTd._SPFD_COMMAND,
                    commandToSend);

                detailsCollection.Add(singlePendencyField);

                //Envia em blocos de 150 registros a instrução de pendências
                if (detailsCollection.Count == 150)
                {
                    // Same 150-row batching as GenerateFileV2, but Save is called without a
                    // transaction argument here.
                    detailRegdate = DateTime.Now;

                    if (headerFileId > 0 && !fields.Keys.Contains(CYREVIA.Mercury.DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_ID))
                    {
                        fields.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_ID, headerFileId);
                        fields.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._FL_UPDONLYSTATUS, 0);
                    }

                    if (!fields.Keys.Contains(CYREVIA.Mercury.DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_TOTALAMOUNT))
                    {
                        fields.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_TOTALAMOUNT, totalAmnt);
                    }
                    else
                    {
                        fields[CYREVIA.Mercury.DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_TOTALAMOUNT] = totalAmnt;
                    }

                    if (!fields.Keys.Contains(CYREVIA.Mercury.DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_CREATIONDATE))
                    {
                        fields.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_CREATIONDATE, detailRegdate);
                    }
                    else
                    {
                        fields[CYREVIA.Mercury.DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_CREATIONDATE] = detailRegdate;
                    }

                    if (!fields.Keys.Contains(CYREVIA.Mercury.DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_REGDATE))
                    {
                        fields.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_REGDATE, detailRegdate);
                    }
                    else
                    {
                        fields[CYREVIA.Mercury.DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_REGDATE] = detailRegdate;
                    }

                    recordsSaved = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.ScheduledPaymentsFileMt.Save(fields, detailsCollection,
                        LocalInstance.ConnectionInfo);

                    if (!recordsSaved.IsValid)
                    {
                        //Mensagem de erro
                        string msg = String.Format(GetLocalResourceObject("Failure").ToString(), "Erro ao salvar arquivo");

                        this.MasterPage.JavaScriptAlert(msg, 0);

                        return false;
                    }

                    headerFileId = Convert.ToInt32(recordsSaved.ReturnObject);

                    detailsCollection.Clear();
                }

                // PenaltyAmnt is the component's penalty amount with two invariant decimals and
                // the point removed: 12.5 gives "12.50" and then "1250".
                tempDetailP = new DetailP();
                tempDetailP.Action = changingTitleCommand.ToString();
                tempDetailP.NossoNumero = newDocument.NossoNumero;
                tempDetailP.PenaltyAmnt = newDocument.ValorMultaAtraso.ToString("0.00", CultureInfo.InvariantCulture).Replace(".", "");
                
                detailPCollection.Add(tempDetailP);
                
                counter++;
            }

            // Writes the file to the folder and name set on the remittance object; everything
            // below edits that file on disk.
            lContaCorrente.GravaArquivoRemessa();

            //Bradesco tem problemas quando gera o arquivo pelo componente, sua última linha vem concatenada
            //com a última remessa possível, com este método dá um enter antes de salvar.
            if (pPayeeData["BK_ID"].ToString() == "237")
            {
                this.ReleaseLastLine(outputFilePath, lFileName);
            }

            //Verifica se existe layout customizado de remessa para o cedente, caso exista executa o bloco
            OperationResult pDetailInclusion = CYREVIA.Mercury.DataObjects.Select.SystemParameter("VTWEB", "CNABCUSTOM_" + pPayeeData["CED_ID"].ToString(), LocalInstance.ConnectionInfo);

            //Altera o arquivo que foi gerado
            if (pDetailInclusion.IsValid && File.Exists(pDetailInclusion.ReturnObject.ToString()))
            {
                string lFileLayoutHelper = Path.GetFileName(pDetailInclusion.ReturnObject.ToString());
                string currentAction = "0";
                string currentNN = "0";
                string currentPenaltyAmnt = "0";
            
                CNABCustom lFileCnabCustom = new CNABCustom(lFileName, lFileLayoutHelper);
            
                //stream de leitura para edição do arquivo
                string outputExistingFile = Path.Combine(outputFilePath, lFileName);
                System.IO.FileInfo fi = new System.IO.FileInfo(outputExistingFile);

                //Linha que recebera o campo valor alterado
                string lFileLasLine = String.Empty;

                // The whole file is loaded as a list of lines, edited field by field, and written
                // back once at the end. Each edit is Remove(Start, Length) followed by
                // Insert(Start, text), so inserted text longer or shorter than Length changes the
                // width of that line.
                List<string> outputLinesList = new List<string>(File.ReadAllLines(outputExistingFile)); 
                
                //Verifica campos customizados para geração de arquivo de remessa
                foreach (CNABCustom.DeliveryFields lField in lFileCnabCustom.FieldData)
                {
                    // counterDet restarts at 0 for each field, so every field that walks detail
                    // lines pairs them with detailPCollection from the first title again.
                    counterDet = 0;

                    if (lField.Group == "HeaderArquivo")
                    {
                        string lGroup = String.Empty;
                        int lRowNumber = 0;
                        
                        lFileLasLine = outputLinesList[lRowNumber].ToString();

                        
                        if (lField.Id == "horageracaoarquivo")
                        {
                            lGroup = lFileLasLine.Remove(lField.Start, lField.Length).Insert(lField.Start, DateTime.Now.ToString("HHmmss"));
                        }
                        else
                        {
                            lGroup = lFileLasLine.Remove(lField.Start, lField.Length).Insert(lField.Start, lField.Value);
                        }

                        outputLinesList[lRowNumber] = lGroup;
                    }
                    else if (lField.Group == "HeaderLote")
                    {
                        string lGroup = String.Empty;
                        int lRowNumber = 1;

                        lFileLasLine = outputLinesList[lRowNumber].ToString();

                        if (lField.Id == "datagravacaoarqremessa")
                        {
                            lGroup = lFileLasLine.Remove(lField.Start, lField.Length).Insert(lField.Start, DateTime.Now.ToString("ddMMyyyy"));
                        }
                        else
                        {
                            lGroup = lFileLasLine.Remove(lField.Start, lField.Length).Insert(lField.Start, lField.Value);
                        }

                        outputLinesList[lRowNumber] = lGroup;
                    }
                    else if (lField.Group == "InicioLote")
                    {
                        string lGroup = String.Empty;
                        int lRowNumber = 2;

                        lFileLasLine = outputLinesList[lRowNumber].ToString();

                        lGroup = lFileLasLine.Remove(lField.Start, lField.Length).Insert(lField.Start, lField.Value);
                        
                        outputLinesList[lRowNumber] = lGroup;
                    }
                    else if (lField.Group == "DetailP")
                    {
                        // For BK_ID 33, DetailP fields touch segment lines with "P" at offset 13
                        // and lines starting with "1". Each such line takes the next DetailP, so
                        // the file needs no more matching lines than there are titles, in the same
                        // order.
                        if (pPayeeData["BK_ID"].ToString() == "33")
                        {
                            for (int k = 0; k < outputLinesList.Count; k++)
                            {
                                //seleciona as linhas referentes ao detalhe P
                                if (outputLinesList[k].Substring(13, 1) == "P")
                                {
                                    if (detailPCollection != null)
                                    {
                                        currentNN = detailPCollection[counterDet].NossoNumero;
                                        currentAction = detailPCollection[counterDet].Action;
                                        
                                        counterDet++;
                                    }

                                    string lGroup = String.Empty;

                                    if (lField.Id == "nossonumero")
                                    {
                                        // nossonumero writes the title's number followed by its
                                        // Module11Base9 check digit, left-padded with zeros to the
                                        // field length: "1234" with check digit d in a 10-wide
                                        // field gives "000001234d".
                                        int counterFactor = 0;

                                        counterFactor = Module11.Module11Base9(currentNN);
                             
                                        lGroup = outputLinesList[k].ToString().Remove(lField.Start, lField.Length).Insert(lField.Start,
                                            (currentNN + counterFactor.ToString()).PadLeft(lField.Length, '0'));
                                    }
                                    else if (lField.Id == "numerocontacorrente")
                                    {
                                        // numerocontacorrente uses the account as given to the
                                        // component, with dashes removed and zero-padded:
                                        // "45678-9" in a 12-wide field gives "000000456789".
                                        string tempCCNO = lContaCorrente.NumeroContaCorrente.Replace("-", "");

                                        lGroup = outputLinesList[k].ToString().Remove(lField.Start, lField.Length).Insert(lField.Start, tempCCNO.PadLeft(lField.Length, '0'));
                                    }
                                    else if (lField.Id == "codmovimentoremessa")
                                    {
                                        lGroup = outputLinesList[k].ToString().Remove(lField.Start, lField.Length).Insert(lField.Start, currentAction.PadLeft(lField.Length, '0'));
                                    }
                                    else
                                    {
                                        lGroup = outputLinesList[k].ToString().Remove(lField.Start, lField.Length).Insert(lField.Start, lField.Value);
                                    }

                                    //carrego a linha referente ao lField para edição
                                    outputLinesList[k] = lGroup;
                                }
                                else
                                {
                                    if (outputLinesList[k].Substring(0, 1) == "1")
                                    {
                                        if (detailPCollection != null)
                                        {
                                            currentNN = detailPCollection[counterDet].NossoNumero;
                                            currentAction = detailPCollection[counterDet].Action;
                                            currentPenaltyAmnt = detailPCollection[counterDet].PenaltyAmnt;

                                            counterDet++;
                                        }

                                        string lGroup = String.Empty;

                                        if (lField.Id == "nossonumero")
                                        {
                                            int counterFactor = 0;

                                            counterFactor = Module11.Module11Base9(currentNN);

                                            lGroup = outputLinesList[k].ToString().Remove(lField.Start, lField.Length).Insert(lField.Start, (currentNN + counterFactor.ToString()).PadLeft(lField.Length, '0'));
                                        }
                                        else if (lField.Id == "codmovimentoremessa")
                                        {
                                            lGroup = outputLinesList[k].ToString().Remove(lField.Start, lField.Length).Insert(lField.Start, currentAction.PadLeft(lField.Length, '0'));
                                        }
                                        else if (lField.Id == "multa")
                                        {
                                            lGroup = outputLinesList[k].ToString().Remove(lField.Start, lField.Length).Insert(lField.Start, currentPenaltyAmnt.PadLeft(lField.Length, '0'));
                                        }
                                        else
                                        {
                                            lGroup = outputLinesList[k].ToString().Remove(lField.Start, lField.Length).Insert(lField.Start, lField.Value);
                                        }

                                        //carrego a linha referente ao lField para edição
                                        outputLinesList[k] = lGroup;
                                    }
                                }
                            }
                        }
                        else if (lFileLayout == "CNAB400")
                        {
                            if (pPayeeData["BK_ID"].ToString() == "41")
                            {
                                int tlCounter = 0;

                                for (int k = 0; k < outputLinesList.Count; k++)
                                {
                                    if ((String.IsNullOrEmpty(lField.FirstChar) && outputLinesList[k].Substring(0, 1) == "1") || (!String.IsNullOrEmpty(lField.FirstChar) && outputLinesList[k].Substring(0, 1) == lField.FirstChar))
                                    {
                                        bool lValidIndex = true;

                                        if (detailPCollection != null && tlCounter % 2 == 0)
                                        {
                                            currentNN = detailPCollection[counterDet].NossoNumero;
                                            currentAction = detailPCollection[counterDet].Action;
                                            currentPenaltyAmnt = detailPCollection[counterDet].PenaltyAmnt;

                                            counterDet++;
                                        }

                                        string lGroup = String.Empty;

                                        //Nosso Numero
                                        if (lField.Id == "nossonumero" && lValidIndex != false)
                                        {
                                            int counterFactor = 0;

                                            counterFactor = Module11.Module11Base9(currentNN);

                                            lGroup = outputLinesList[k].ToString().Remove(lField.Start, lField.Length).Insert(lField.Start, (currentNN + counterFactor.ToString()).PadLeft(lField.Length, '0'));

                                        }
                                        //Action
                                        else if (lField.Id == "codmovimentoremessa" && lValidIndex != false)
                                        {
                                            lGroup = outputLinesList[k].ToString().Remove(lField.Start, lField.Length).Insert(lField.Start, currentAction.PadLeft(lField.Length, '0'));
                                        }
                                        //Multa
                                        else if (lField.Id == "multa" && lValidIndex != false)
                                        {
                                            lGroup = outputLinesList[k].ToString().Remove(lField.Start, lField.Length).Insert(lField.Start, currentPenaltyAmnt.PadLeft(lField.Length, '0'));
                                        }
                                        else
                                        {
                                            lGroup = outputLinesList[k].ToString().Remove(lField.Start, lField.Length).Insert(lField.Start, lField.Value);
                                        }

                                        outputLinesList[k] = lGroup;

                                        tlCounter++;
                                    }
                                }
                            }
                            else
                            {
                                // Other CNAB400 banks take one DetailP per matching line. Once the
                                // titles run out, lValidIndex turns false and the line gets the
                                // field's fixed Value instead of title data.
                                for (int k = 0; k < outputLinesList.Count; k++)
                                {
                                    if ((String.IsNullOrEmpty(lField.FirstChar) && outputLinesList[k].Substring(0, 1) == "1") || (!String.IsNullOrEmpty(lField.FirstChar) && outputLinesList[k].Substring(0, 1) == lField.FirstChar))
                                    {
                                        bool lValidIndex = true;

                                        if (detailPCollection != null)
                                        {
                                            if (counterDet < detailPCollection.Count)
                                            {
                                                currentNN = detailPCollection[counterDet].NossoNumero;
                                                currentAction = detailPCollection[counterDet].Action;
                                                currentPenaltyAmnt = detailPCollection[counterDet].PenaltyAmnt;

                                                counterDet++;
                                            }
                                            else
                                            {
                                                lValidIndex = false;
                                            }
                                        }

                                        string lGroup = String.Empty;

                                        //Nosso Numero
                                        if (lField.Id == "nossonumero" && lValidIndex != false)
                                        {
                                            int counterFactor = 0;

                                            counterFactor = Module11.Module11Base9(currentNN);

                                            lGroup = outputLinesList[k].ToString().Remove(lField.Start, lField.Length).Insert(lField.Start, (currentNN + counterFactor.ToString()).PadLeft(lField.Length, '0'));          

                                        }
                                        //Action
                                        else if (lField.Id == "codmovimentoremessa" && lValidIndex != false)
                                        {
                                            lGroup = outputLinesList[k].ToString().Remove(lField.Start, lField.Length).Insert(lField.Start, currentAction.PadLeft(lField.Length, '0'));
                                        }
                                        //Multa
                                        else if (lField.Id == "multa" && lValidIndex != false)
                                        {
                                            lGroup = outputLinesList[k].ToString().Remove(lField.Start, lField.Length).Insert(lField.Start, currentPenaltyAmnt.PadLeft(lField.Length, '0'));
                                        }
                                        else
                                        {
                                            lGroup = outputLinesList[k].ToString().Remove(lField.Start, lField.Length).Insert(lField.Start, lField.Value);
                                        }

                                        //carrego a linha referente ao lField para edição
                                        outputLinesList[k] = lGroup;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Remaining layouts work like the BK_ID 33 case, but only on segment
                            // lines with "P" at offset 13.
                            for (int k = 0; k < outputLinesList.Count; k++)
                            {
                                //seleciona as linhas de remessa dos títulos
                                if (outputLinesList[k].Substring(13, 1) == "P")
                                {
                                    if (detailPCollection != null)
                                    {
                                        currentNN = detailPCollection[counterDet].NossoNumero;
                                        currentAction = detailPCollection[counterDet].Action;
                                        
                                        counterDet++;
                                    }

                                    string lGroup = String.Empty;

                                    // O dígito verificador do Nosso Número é gerado via Base9 (o correto para
                                    // o Banco do Brasil), e o Nosso Número já é passado com o dígito verificador.
                                    //
                                    if (lField.Id == "nossonumero")
                                    {
                                        int counterFactor = 0;

                                        counterFactor = Module11.Module11Base9(currentNN);

                                        lGroup = outputLinesList[k].ToString().Remove(lField.Start, lField.Length).Insert(lField.Start, (currentNN + counterFactor.ToString()).PadLeft(lField.Length, '0'));          

                                    }
                                    else if (lField.Id == "numerocontacorrente")
                                    {
                                        string tempCCNO = lContaCorrente.NumeroContaCorrente.Replace("-", "");

                                        lGroup = outputLinesList[k].ToString().Remove(lField.Start, lField.Length).Insert(lField.Start, tempCCNO.PadLeft(lField.Length, '0'));
                                    }
                                    else if (lField.Id == "codmovimentoremessa")
                                    {
                                        lGroup = outputLinesList[k].ToString().Remove(lField.Start, lField.Length).Insert(lField.Start, currentAction.PadLeft(lField.Length, '0'));
                                    }
                                    else
                                    {
                                        lGroup = outputLinesList[k].ToString().Remove(lField.Start, lField.Length).Insert(lField.Start, lField.Value);
                                    }

                                    //carrego a linha referente ao lField para edição
                                    outputLinesList[k] = lGroup;
                                }
                            }
                        }

                    }
                    else if (lField.Group == "DetailQ")
                    {
                        // For BK_ID 33, DetailQ fields set the movement code on segment "Q" lines,
                        // taking the next DetailP each time. Lines starting with "7" or "2" get
                        // the fixed Value without consuming a title.
                        if (pPayeeData["BK_ID"].ToString() == "33")
                        {
                            for (int k = 0; k < outputLinesList.Count; k++)
                            {
                                if (outputLinesList[k].Substring(13, 1) == "Q")
                                {
                                    if (detailPCollection != null)
                                    {
                                        currentNN = detailPCollection[counterDet].NossoNumero;
                                        currentAction = detailPCollection[counterDet].Action;
                                        
                                        counterDet++;
                                    }

                                    string lGroup = String.Empty;

                                    if (lField.Id == "codmovimentoremessa")
                                    {
                                        lGroup = outputLinesList[k].ToString().Remove(lField.Start, lField.Length).Insert(lField.Start, currentAction.PadLeft(lField.Length, '0'));
                                    }
                                    else
                                    {
                                        lGroup = outputLinesList[k].ToString().Remove(lField.Start, lField.Length).Insert(lField.Start, lField.Value);
                                    }

                                    //carrego a linha referente ao lField para edição
                                    outputLinesList[k] = lGroup;
                                }
                                else
                                {
                                    string lGroup = String.Empty;

                                    if (outputLinesList[k].Substring(0, 1) == "7")
                                    {
                                        lGroup = outputLinesList[k].ToString().Remove(lField.Start, lField.Length).Insert(lField.Start, lField.Value);

                                        outputLinesList[k] = lGroup;
                                    }
                                    else if (outputLinesList[k].Substring(0, 1) == "2")
                                    {
                                        lGroup = outputLinesList[k].ToString().Remove(lField.Start, lField.Length).Insert(lField.Start, lField.Value);

                                        outputLinesList[k] = lGroup;
                                    }
                                }
                            }
                        }
                        else if (lFileLayout == "CNAB400")
                        {
                            // In CNAB400, DetailQ matches lines starting with "2" by default, or
                            // with FirstChar when it is set, under the same run-out rule as
                            // DetailP.
                            for (int k = 0; k < outputLinesList.Count; k++)
                            {
                                if ((String.IsNullOrEmpty(lField.FirstChar) && outputLinesList[k].Substring(0, 1) == "2") || (!String.IsNullOrEmpty(lField.FirstChar) && outputLinesList[k].Substring(0, 1) == lField.FirstChar))
                                {
                                    bool lValidIndex = true;

                                    if (detailPCollection != null)
                                    {
                                        if (counterDet < detailPCollection.Count)
                                        {
                                            currentNN = detailPCollection[counterDet].NossoNumero;
                                            currentAction = detailPCollection[counterDet].Action;
                                            currentPenaltyAmnt = detailPCollection[counterDet].PenaltyAmnt;

                                            counterDet++;
                                        }
                                        else
                                        {
                                            lValidIndex = false;
                                        }
                                    }

                                    string lGroup = String.Empty;

                                    //Nosso Numero
                                    if (lField.Id == "nossonumero" && lValidIndex != false)
                                    {
                                        int counterFactor = 0;

                                        counterFactor = Module11.Module11Base9(currentNN);

                                        lGroup = outputLinesList[k].ToString().Remove(lField.Start, lField.Length).Insert(lField.Start, (currentNN + counterFactor.ToString()).PadLeft(lField.Length, '0'));

                                    }
                                    //Action
                                    else if (lField.Id == "codmovimentoremessa" && lValidIndex != false)
                                    {
                                        lGroup = outputLinesList[k].ToString().Remove(lField.Start, lField.Length).Insert(lField.Start, currentAction.PadLeft(lField.Length, '0'));
                                    }
                                    //Multa
                                    else if (lField.Id == "multa" && lValidIndex != false)
                                    {
                                        lGroup = outputLinesList[k].ToString().Remove(lField.Start, lField.Length).Insert(lField.Start, currentPenaltyAmnt.PadLeft(lField.Length, '0'));
                                    }
                                    else
                                    {
                                        lGroup = outputLinesList[k].ToString().Remove(lField.Start, lField.Length).Insert(lField.Start, lField.Value);
                                    }

                                    //carrego a linha referente ao lField para edição
                                    outputLinesList[k] = lGroup;
                                }
                            }
                        }
                        else
                        {
                            for (int k = 0; k < outputLinesList.Count; k++)
                            {
                                //seleciona as linhas referente ao detalhe Q
                                if (outputLinesList[k].Substring(13, 1) == "Q")
                                {
                                    if (detailPCollection != null)
                                    {
                                        currentNN = detailPCollection[counterDet].NossoNumero;
                                        currentAction = detailPCollection[counterDet].Action;
                                        
                                        counterDet++;
                                    }

                                    string lGroup = String.Empty;

                                    if (lField.Id == "codmovimentoremessa")
                                    {
                                        lGroup = outputLinesList[k].ToString().Remove(lField.Start, lField.Length).Insert(lField.Start, currentAction.PadLeft(lField.Length, '0'));
                                    }
                                    else
                                    {
                                        lGroup = outputLinesList[k].ToString().Remove(lField.Start, lField.Length).Insert(lField.Start, lField.Value);
                                    }

                                    //carrego a linha referente ao lField para edição
                                    outputLinesList[k] = lGroup;
                                }
                            }
                        }
                    }
                    else if (lField.Group == "DetailR")
                    {
                        // DetailR targets lines starting with "3" (or FirstChar) in CNAB400 and
                        // segment "R" lines otherwise. Only the movement code comes from the
                        // title.
                        if (lFileLayout == "CNAB400")
                        {
                            for (int k = 0; k < outputLinesList.Count; k++)
                            {
                                //seleciona as linhas de remessa dos títulos
                                if ((String.IsNullOrEmpty(lField.FirstChar) && outputLinesList[k].Substring(0, 1) == "3") || (!String.IsNullOrEmpty(lField.FirstChar) && outputLinesList[k].Substring(0, 1) == lField.FirstChar))
                                {
                                    bool lValidIndex = true;

                                    if (detailPCollection != null)
                                    {
                                        if (counterDet < detailPCollection.Count)
                                        {
                                            currentNN = detailPCollection[counterDet].NossoNumero;
                                            currentAction = detailPCollection[counterDet].Action;

                                            counterDet++;
                                        }
                                        else
                                        {
                                            lValidIndex = false;
                                        }
                                    }

                                    string lGroup = String.Empty;

                                    if (lField.Id == "codmovimentoremessa" && lValidIndex != false)
                                    {
                                        lGroup = outputLinesList[k].ToString().Remove(lField.Start, lField.Length).Insert(lField.Start, currentAction.PadLeft(lField.Length, '0'));
                                    }
                                    else
                                    {
                                        lGroup = outputLinesList[k].ToString().Remove(lField.Start, lField.Length).Insert(lField.Start, lField.Value);
                                    }

                                    //carrego a linha referente ao lField para edição
                                    outputLinesList[k] = lGroup;
                                }
                            }
                        }
                        else
                        {
                            for (int k = 0; k < outputLinesList.Count; k++)
                            {
                                //seleciona as linhas referente ao detalhe R
                                if (outputLinesList[k].Substring(13, 1) == "R")
                                {
                                    if (detailPCollection != null)
                                    {
                                        currentNN = detailPCollection[counterDet].NossoNumero;
                                        currentAction = detailPCollection[counterDet].Action;

                                        counterDet++;
                                    }

                                    string lGroup = String.Empty;

                                    if (lField.Id == "codmovimentoremessa")
                                    {
                                        lGroup = outputLinesList[k].ToString().Remove(lField.Start, lField.Length).Insert(lField.Start, currentAction.PadLeft(lField.Length, '0'));
                                    }
                                    else
                                    {
                                        lGroup = outputLinesList[k].ToString().Remove(lField.Start, lField.Length).Insert(lField.Start, lField.Value);
                                    }

                                    //carrego a linha referente ao lField para edição
                                    outputLinesList[k] = lGroup;
                                }
                            }
                        }
                    }
                    else if (lField.Group == "FinalLote")
                    {
                        // Trailer groups count back from the end: FinalLote is the third-to-last
                        // line, TrailerLote the second-to-last and TrailerArquivo the last. The Id
                        // qtdtituloscobrancasimples writes counter as six digits: 42 titles give
                        // "000042".
                        int lRowNumber = 0;
                        string lGroup = String.Empty;

                        //detalhestrailler (1)
                        //finallote (1)
                        //trailerlote (1)
                        lRowNumber = outputLinesList.Count - 3;

                        lFileLasLine = outputLinesList[lRowNumber].ToString();
                        
                        lGroup = lFileLasLine.Remove(lField.Start, lField.Length).Insert(lField.Start, lField.Value);

                        outputLinesList[lRowNumber] = lGroup;
                    }
                    else if (lField.Group == "TrailerLote")
                    {
                        string lGroup = String.Empty;
                        int lRowNumber = outputLinesList.Count - 2;

                        lFileLasLine = outputLinesList[lRowNumber].ToString();

                        if (lField.Id == "qtdtituloscobrancasimples")
                        {
                            //Ao final do arquivo gravo os dados do trailler
                            lGroup = lFileLasLine.Remove(lField.Start, lField.Length).Insert(lField.Start, counter.ToString().PadLeft(6, '0'));
                        }
                        else
                        {
                            lGroup = lFileLasLine.Remove(lField.Start, lField.Length).Insert(lField.Start, lField.Value);
                        }

                        outputLinesList[lRowNumber] = lGroup;
                    }
                    else if (lField.Group == "TrailerArquivo")
                    {
                        string lGroup = String.Empty;
                        //Linha (Trailler Arquivo)
                        int lRowNumber = outputLinesList.Count - 1;

                        lFileLasLine = outputLinesList[lRowNumber].ToString();

                        if (lField.Id == "qtdtituloscobrancasimples")
                        {
                            //Ao final do arquivo gravo os dados do trailler
                            lGroup = lFileLasLine.Remove(lField.Start, lField.Length).Insert(lField.Start, counter.ToString().PadLeft(6, '0'));
                        }
                        else
                        {
                            lGroup = lFileLasLine.Remove(lField.Start, lField.Length).Insert(lField.Start, lField.Value);
                        }

                        outputLinesList[lRowNumber] = lGroup;
                    }
                }

                //Ao final salvo as linhas de edição no arquivo
                File.WriteAllLines(outputExistingFile, outputLinesList.ToArray());
                // For BK_ID 237, ReleaseLastLine runs again because File.WriteAllLines ends every
                // line, the last included, with a newline.
                if (pPayeeData["BK_ID"].ToString() == "237")
                {
                    this.ReleaseLastLine(outputFilePath, lFileName);
                }
                //fim de geração de layout
            }
                

            // Bank code replacement runs only when CHANGEBANKCOD is set and BILLORDERFILEFORMAT is
            // "INTERCHANGE". The parameter must read code|name|carteira|currency; fewer parts
            // raise IndexOutOfRangeException, which shows an alert and returns false. The finally
            // block still runs first, but the parts left empty keep ChangeBankCod from being
            // called.
            string changeBankCodSysParameter = SystemParameters.CHANGEBANKCOD;

            //Alteração de Codigo de banco por banco
            if (!String.IsNullOrEmpty(changeBankCodSysParameter) && SystemParameters.BILLORDERFILEFORMAT == "INTERCHANGE")
            {

                string newBankCod = string.Empty;
                string newBankName = string.Empty;
                string carteira = string.Empty;
                string currency = string.Empty;

                string tempChangeBankCodSysParameter = changeBankCodSysParameter;

                string[] temp = tempChangeBankCodSysParameter.Split('|');

                try
                {
                    newBankCod = temp[0];
                    newBankName = temp[1];
                    carteira = temp[2];
                    currency = temp[3];
                }
                catch (System.IndexOutOfRangeException)
                {
                    string errorMsg = GetLocalResourceObject("ChangeBankCodParameter").ToString();

                    this.MasterPage.JavaScriptAlert(errorMsg, 0);

                    return false;
                }
                finally
                {
                    if (!string.IsNullOrEmpty(newBankCod) && !string.IsNullOrEmpty(newBankName)
                         && !string.IsNullOrEmpty(carteira) && !string.IsNullOrEmpty(currency))
                    {
                        // The nosso numero passed comes from detailPCollection at counterDet,
                        // clamped to the last index. counterDet holds whatever the last
                        // custom-layout field left in it, or 0 when no custom layout ran.
                        this.ChangeBankCod(outputFilePath, lFileName, newBankCod, newBankName, carteira, currency, detailPCollection[Math.Min(counterDet, detailPCollection.Count - 1)].NossoNumero);
                    }
                }
            }

            //Apresenta o botão para download do arquivo gerado
            if (GetLocalResourceObject("DownloadType").ToString() == "0")
            {
                // With DownloadType "0", the finished file is streamed to the browser before the
                // last batch of details is saved.
                this.PushOutputFile(GetInt(pPayeeData, "CED_ID"), outputFilePath, lFileName);
            }

            //Insere salva novamente o último lote, caso este conter que ser gerado
            detailRegdate = DateTime.Now;

            // The last partial batch is saved after all file edits. As in GenerateFileV2, the save
            // is skipped when nothing is left.
            if (headerFileId > 0 && !fields.Keys.Contains(CYREVIA.Mercury.DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_ID))
            {
                fields.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_ID, headerFileId);
                fields.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._FL_UPDONLYSTATUS, 0);
            }

            if (!fields.Keys.Contains(CYREVIA.Mercury.DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_TOTALAMOUNT))
            {
                fields.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_TOTALAMOUNT, totalAmnt);
            }
            else
            {
                fields[CYREVIA.Mercury.DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_TOTALAMOUNT] = totalAmnt;
            }

            if (!fields.Keys.Contains(CYREVIA.Mercury.DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_CREATIONDATE))
            {
                fields.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_CREATIONDATE, detailRegdate);
            }
            else
            {
                fields[CYREVIA.Mercury.DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_CREATIONDATE] = detailRegdate;
            }

            if (!fields.Keys.Contains(CYREVIA.Mercury.DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_REGDATE))
            {
                fields.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_REGDATE, detailRegdate);
            }
            else
            {
                fields[CYREVIA.Mercury.DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_REGDATE] = detailRegdate;
            }

            if (detailsCollection.Count > 0)
            {
                //Insere registros restantes no banco
                recordsSaved = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.ScheduledPaymentsFileMt.Save(fields, detailsCollection,
                LocalInstance.ConnectionInfo);

                if (!recordsSaved.IsValid)
                {
                    //Mensagem de erro
                    string msg = String.Format(GetLocalResourceObject("Failure").ToString(), "Erro ao salvar arquivo");

                    this.MasterPage.JavaScriptAlert(msg, 0);

                    return false;
                }
            }

            //Apresenta o grid com o histórico de arquivos já gerados
            PopulateFileGrid(1);
                
            //Mensagem de alerta
            this.MasterPage.JavaScriptAlert(
                String.Format(GetLocalResourceObject("Success").ToString(), counter
                ), 1);

            if (GetLocalResourceObject("DownloadType").ToString() == "1")
            {
                this.MasterPage.JavaScriptAlert(
                    String.Format(GetLocalResourceObject("DownloadMessage").ToString(), counter
                    ), 1);
            }

            return true;
        }

        /// <summary>
        /// Rewrites the file so it does not end with a line break. All lines but the last are
        /// written back with WriteAllLines, each ending in a newline, and the last line is then
        /// appended without one. Nothing happens when the file is missing; an empty file makes the
        /// Count - 1 index throw.
        /// </summary>
        private void ReleaseLastLine(string pFilePath, string pFilename)
        {
            string outputExistingFile = Path.Combine(pFilePath, pFilename);
            System.IO.FileInfo fi = new System.IO.FileInfo(outputExistingFile);

            if (fi.Exists)
            {
                List<string> lOutputLinesList = new List<string>(File.ReadAllLines(outputExistingFile));
                string lFileLasLine = lOutputLinesList[lOutputLinesList.Count - 1].ToString();
                lOutputLinesList.RemoveAt(lOutputLinesList.Count - 1);
                File.WriteAllLines(outputExistingFile, lOutputLinesList.ToArray());

                //Stream para ter a ultima linha sem nenhum CARRIAGE RETURN
                using (System.IO.StreamWriter file = new System.IO.StreamWriter(outputExistingFile, true))
                {
                    file.Write(lFileLasLine); 
                }
            }
        }

        /// <summary>
        /// Sends the file as a plain-text attachment named pFilename. The response is cleared,
        /// TransmitFile streams the file from disk, and Flush and Close end the response. A missing
        /// file only raises an alert.
        /// </summary>
        private void PushOutputFile(int pCedId, string pFilePath, string pFilename)
        {
            string currentFile = Path.Combine(pFilePath, pFilename);
            System.IO.FileInfo fi = new System.IO.FileInfo(currentFile);

            if (!fi.Exists)
            {
                //Arquivo de remessa não localizado
                string msg = String.Format(GetLocalResourceObject("StatementFileNotFound").ToString(), pFilename);

                this.MasterPage.JavaScriptAlert(msg, 0);

                return;
            }

            //Pergunta o caminho do diretorio para gravar
            this.Response.ClearContent();
            this.Response.ClearHeaders();
            this.Response.ContentType = "text/plain";
            this.Response.AppendHeader("Content-Disposition", "attachment; filename=" + pFilename);
            this.Response.TransmitFile(fi.FullName);
            this.Response.Flush();
            this.Response.Close();
        }

        /// <summary>
        /// Fills the attendance template. Example with SP_VALORBOLETO 3.50, SP_VALUE 100.00,
        /// SP_TAXAADMINISTRATIVA 5.00 and SP_DELIVERYTAX 10.00: %P1% is the 5.00 fee and %P2% the
        /// 118.50 total, both through GetFinance. Placeholders whose condition fails, such as %P6%
        /// with no day count or %P8% with no delivery date, stay in the text as written.
        /// </summary>
        private string GenerateInstructionAttendance(DataRow lPending, DataRow pAttendance, string pInstructionBase)
        {   
            decimal attendanceFee = this.GetDecimal(lPending, "SP_TAXAADMINISTRATIVA");

            decimal totalFee = this.GetDecimal(lPending, "SP_VALORBOLETO")
                             + this.GetDecimal(lPending, "SP_VALUE")
                             + ( this.GetDecimal(lPending, "SP_TAXAADMINISTRATIVA")
                             + this.GetDecimal(lPending, "SP_DELIVERYTAX"));

            string newInstruction = pInstructionBase;
            
            newInstruction = newInstruction.Replace("%P1%", GetFinance(attendanceFee));

            newInstruction = newInstruction.Replace("%P2%", GetFinance(totalFee));

            newInstruction = newInstruction.Replace("%P3%", GetFinance(attendanceFee));

            newInstruction = newInstruction.Replace("%P3%", GetFinance(attendanceFee));
            newInstruction = newInstruction.Replace("%P4%", GetStringDate(pAttendance, "ATTENDANCEDATE"));

            // %P5% shows PRL_DESC when PRL_ID is above zero, wrapped as "ALBENO (...)" when the
            // attendance has a CTA_ID. Otherwise it falls back to PRV_DESC.
            if (!String.IsNullOrEmpty(pAttendance["PRL_ID"].ToString()) && this.GetDecimal(pAttendance, "PRL_ID") > 0)
            {
                if (!String.IsNullOrEmpty(pAttendance["CTA_ID"].ToString()))
                {
                    newInstruction = newInstruction.Replace("%P5%", "ALBENO (" + pAttendance["PRL_DESC"].ToString() + ")");
                }
                else
                {
                    newInstruction = newInstruction.Replace("%P5%", pAttendance["PRL_DESC"].ToString()); 
                }
            }
            else
            {
                newInstruction = newInstruction.Replace("%P5%", pAttendance["PRV_DESC"].ToString());
            }

            if (!String.IsNullOrEmpty(pAttendance["DLVP_DAYQTY"].ToString()) && this.GetDecimal(pAttendance, "DLVP_DAYQTY") > 0)
            {
                decimal dayQty = this.GetDecimal(pAttendance, "DLVP_DAYQTY");

                // %P6% shows the day count as a number, its NumberInFull wording in lower case in
                // parentheses, then "dia útil" below 2 and "dias úteis" otherwise. The decimal is
                // truncated, so 1.5 reads as 1 with the singular label.
                newInstruction = newInstruction.Replace("%P6%", ((int)(dayQty)).ToString() + " (" + Library.Extensions.NumberInFull((int)(dayQty)).ToLower() + ") " + ((dayQty < 2) ? "dia útil" : "dias úteis"));
            }

            if (!String.IsNullOrEmpty(pAttendance["SESSIONID"].ToString()))
            {
                // %P7% is "Protocolo: " plus ATTENDANCEID, with "-SESSIONID" appended when a
                // session id exists. GetBilletAttendance may have replaced both values with those
                // of another attendance row.
                newInstruction = newInstruction.Replace("%P7%", "Protocolo: " + pAttendance["ATTENDANCEID"].ToString()
                    + "-" + pAttendance["SESSIONID"].ToString());
            }
            else
            {
                newInstruction = newInstruction.Replace("%P7%", "Protocolo: " + pAttendance["ATTENDANCEID"].ToString());
            }

            if (!String.IsNullOrEmpty(pAttendance["PRA_DATEDELIVERY"].ToString()))
            {
                newInstruction = newInstruction.Replace("%P8%", this.GetStringDate(pAttendance, "PRA_DATEDELIVERY"));
            }

            //Busca descricao do UT_ID
            newInstruction = newInstruction.Replace("%P9%",
                this.GetUserTypeDescription(this.GetDecimal(pAttendance, "UT_ID")));

            //servico sem ocorrencia
            if (!String.IsNullOrEmpty(pAttendance["PRA_DATEDELIVERY"].ToString()) && this.GetDecimal(pAttendance, "PRA_FLAGOCCURRENCE") == 0)
            {
                // %P10% takes the resource NoOcurrenceMsg_<UT_ID> only when a delivery date exists
                // and PRA_FLAGOCCURRENCE is 0: UT_ID 3 reads NoOcurrenceMsg_3, and ToString throws
                // if that key is missing.
                string key = string.Format("NoOcurrenceMsg_{0}",
                    (int)this.GetDecimal(pAttendance, "UT_ID"));

                newInstruction = newInstruction.Replace("%P10%", GetLocalResourceObject(key).ToString());
            }
            else
            {
                newInstruction = newInstruction.Replace("%P10%", String.Empty);
            }

            newInstruction = newInstruction.Replace("%P11%", pAttendance["SU_LOGINNAME"].ToString());

            return newInstruction;
        }

        /// <summary>
        /// Retorna line do atendimento
        /// </summary>
        /// <param name="lPending"></param>
        /// <returns></returns>
        private DataRow GetBilletAttendance(DataRow lPending)
        {
            //Retorna nulo sem atendimento
            if (String.IsNullOrEmpty(lPending["OD_ID"].ToString()) || GetDecimal(lPending, "OD_ID") == 0)
            {
                return null;
            }

            // OD_ID links the title to an attendance, and an empty or zero OD_ID already returned
            // null above. A failed or empty lookup gives null too, and a single row is returned as
            // is.
            OperationResult result = ScheduledPayments.GetBilletAttendance(GetDecimal(lPending, "OD_ID"), LocalInstance.ConnectionInfo);

            if (!result.IsValid)
            {
                return null;
            }

            DataTable lBilletAttendance = (DataTable)result.ReturnObject;

            if (lBilletAttendance == null || lBilletAttendance.Rows == null || lBilletAttendance.Rows.Count <= 0)
            {
                return null;
            }

            if (lBilletAttendance.Rows.Count == 1)
            {
                return lBilletAttendance.Rows[0];
            }

            //Caso tenha + de um atendimento ordeno pelo atendimento 
            //com albeno e seguindo com o ultimo na query
            bool albeno = false;
            string billingSessionId = null;
            decimal billingAttendanceid = 0;
            DataRow albenoRow = null;

            // With several rows, the last row with an empty CTA_ID or with CTA_ID 28 becomes
            // albenoRow, and the last row with CTA_ID 12 supplies SESSIONID and ATTENDANCEID.
            // Without any CTA_ID 28 row, the last row of the query comes back unchanged. Example:
            // rows with CTA_ID 12, 28 and empty give the empty-CTA row, carrying the ids of the
            // CTA 12 row.
            foreach (DataRow n in lBilletAttendance.Rows)
            {
                //Caso não tenha nenhum controle traz a ultima
                if (String.IsNullOrEmpty(n["CTA_ID"].ToString()))
                {
                    albenoRow = n;
                }

                if (GetDecimal(n, "CTA_ID") == 28) //ALBENO SAP
                {
                    albeno = true;
                    albenoRow = n;
                }

                if (GetDecimal(n, "CTA_ID") == 12)//ALBENO MANUAL
                {
                    billingSessionId = n["SESSIONID"].ToString();
                    billingAttendanceid = this.GetDecimal(n, "ATTENDANCEID");
                }
            }

            //Caso não tenha nenhum atendimento nao pendente de operacao eu retorno o ultimo da
            //query que está ordenado por atendimento
            if (!albeno)
            {
                return lBilletAttendance.Rows[lBilletAttendance.Rows.Count - 1];
            }

            // Overwrites the chosen row inside the lookup result. When no CTA_ID 12 row was seen,
            // the defaults set before the loop are written.
            albenoRow["SESSIONID"] = billingSessionId;
            albenoRow["ATTENDANCEID"] = billingAttendanceid;

            return albenoRow;
        }
         
        /// <summary>
        /// Looks up the user type by UT_ID and returns "Usuário " followed by UT_DESC from the
        /// first row. A failed or empty lookup gives an empty string, which removes %P9% from the
        /// text.
        /// </summary>
        private string GetUserTypeDescription(decimal pUtId)
        {
            DataFieldCollection lParams = new DataFieldCollection();
            lParams.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.UserTypesTd._UT_ID, pUtId);

            OperationResult lResult = CYREVIA.Mercury.DataObjects.UserType.List(lParams, LocalInstance.ConnectionInfo);

            string description = string.Empty;

            if (!lResult.IsValid)
            {
                return description;
            }

            DataTable lRetDataSet = (DataTable)lResult.ReturnObject;

            if (lRetDataSet == null || lRetDataSet.Rows == null || lRetDataSet.Rows.Count <= 0)
            {
                return description;
            }

            description = String.Format("Usuário {0}",
                lRetDataSet.Rows[0]["UT_DESC"]);
            
            return description;
        }
        
        /// <summary>
        /// Fills the non-attendance template. Example with SP_VALUE 100.00, SP_TAXAADMINISTRATIVA
        /// 5.00, SP_SERVICEFEE 2.00 and SP_VALORBOLETO 3.50: %P3% is 100 − (5 + 2) = 93.00 and %P8%
        /// is 3.50 + 93.00 = 96.50. %P1%, %P2% and %P7% print the fee, the billet value and the
        /// service fee, and %P5% the SRTX_VALUE delivery tax. Empty columns count as 0 through
        /// GetDecimal.
        /// </summary>
        private string GenerateInstruction(DataRow lPending, string pInstructionBase)
        {
            CultureInfo brCult = System.Globalization.CultureInfo.CurrentCulture;

            //Valor atendimento com o descontado a taxa administrativa
            decimal lAttendanceAmntMinusAdmTax = this.GetDecimal(lPending, "SP_VALUE")
                - (this.GetDecimal(lPending, "SP_TAXAADMINISTRATIVA")
                + this.GetDecimal(lPending, "SP_SERVICEFEE"));

            //Valor desconto. Valor do atendimento original menos o valor atendimento com a taxa desconta
            decimal lAttendanceDiscount = this.GetDecimal(lPending, "SP_VALUE")
                - (this.GetDecimal(lPending, "SP_TAXAADMINISTRATIVA")
                + this.GetDecimal(lPending, "SP_SERVICEFEE"));

            //Taxa de Entrega
            decimal lDeliveryTax = this.GetDecimal(lPending, "SRTX_VALUE");

            //Valor Total em Boleto (Valor Boleto - Desconto)
            decimal lTotalAmntMinusAdmTax = this.GetDecimal(lPending, "SP_VALORBOLETO")
                + this.GetDecimal(lPending, "SP_VALUE")
                - (this.GetDecimal(lPending, "SP_TAXAADMINISTRATIVA")
                + this.GetDecimal(lPending, "SP_SERVICEFEE"));

            // %P6% is the provider group text from ResolveGroup, keyed by the title's
            // PRVGRP_SEQNBR and PRV_ID.
            string lGroupDescription = this.ResolveGroup(this.GetDecimal(lPending, "PRVGRP_SEQNBR"),
                this.GetDecimal(lPending, "PRV_ID"), brCult);

            string lPrlId = lPending["PRL_ID"].ToString();
            
            string newInstruction = pInstructionBase;

            newInstruction = newInstruction.Replace("%P1%",
                this.GetFinance(lPending, "SP_TAXAADMINISTRATIVA"));

            newInstruction = newInstruction.Replace("%P2%",
                this.GetFinance(lPending, "SP_VALORBOLETO"));

            newInstruction = newInstruction.Replace("%P3%",
                this.GetFinance(lAttendanceAmntMinusAdmTax));

            newInstruction = newInstruction.Replace("%P4%",
                this.GetFinance(lAttendanceDiscount));

            newInstruction = newInstruction.Replace("%P5%",
                this.GetFinance(lDeliveryTax));

            newInstruction = newInstruction.Replace("%P6%", lGroupDescription);

            newInstruction = newInstruction.Replace("%P7%",
                this.GetFinance(lPending, "SP_SERVICEFEE"));

            newInstruction = newInstruction.Replace("%P8%",
                this.GetFinance(lTotalAmntMinusAdmTax));

            //Parâmetro do sistema com a lista de PRL_ID separados por ;
            string parameteredPrlId = SystemParameters.LOCALDELORDERPRLID;

            // With LOCALDELORDERPRLID "4;9", a title with PRL_ID "9" gets the
            // LocalDeliveryOrderBilletDesc resource in %P10% and any other title an empty string.
            // The match is on the exact text of PRL_ID, and a missing PRL_ID or parameter also
            // empties %P10%.
            if (!String.IsNullOrEmpty(lPrlId) && !String.IsNullOrEmpty(parameteredPrlId))
            {
                //Teste para ver se o codigo pertence a lista do parametro
                string[] arrayParameterPrlId = parameteredPrlId.Split(';');

                if (Array.IndexOf(arrayParameterPrlId, lPrlId) > -1)
                {
                    //Local Rota - Mudei de boleto p/ confirmação
                    newInstruction = newInstruction.Replace("%P10%", GetLocalResourceObject("LocalDeliveryOrderBilletDesc").ToString());
                }
                else
                {
                    newInstruction = newInstruction.Replace("%P10%", String.Empty);
                }
            }
            else
            {
                newInstruction = newInstruction.Replace("%P10%", String.Empty);
            }

            return newInstruction;
        }

        /// <summary>
        /// Maps a group sequence to display text. A positive value is looked up in PROVIDERGROUPS
        /// for the provider among rows with PRVGRPTP_ID null, giving PRVGRP_DESC or an empty string
        /// when absent. -1 gives the NoGroups resource, any other value above -2, such as 0, gives
        /// AllGroups, and -2 or below gives an empty string.
        /// </summary>
        private string ResolveGroup(decimal pGroupSequence, decimal pProviderId, CultureInfo pCult)
        {
            if (pGroupSequence > 0)
            {
                SelectCommand scom = new SelectCommand(
                "SELECT PRVGRP_SEQNBR, " +
				"			  PRVGRP_DESC, " +
				"			  PRVGRP_STATUS" +
                "         FROM PROVIDERGROUPS" +
                "        WHERE PRV_ID = >>PRV_ID " +
                "          AND PRVGRP_SEQNBR =>>PRVGRP_SEQNBR" +
                "          AND PRVGRPTP_ID IS NULL" +
                "        ORDER BY PRVGRP_SEQNBR");

                string strRet = String.Empty;
                scom.Fields.Add("PRV_ID", pProviderId);
                scom.Fields.Add("PRVGRP_SEQNBR", pGroupSequence);
                DataBase db = CYREVIA.Mercury.DataObjects.Instance.CreateDatabase(LocalInstance.ConnectionInfo);

                DataRow dr = scom.ReturnDataRow(db);


                if (dr != null)
                {
                    strRet = dr["PRVGRP_DESC"].ToString();
                }

                return String.Format(pCult, "{0:c}", strRet.ToString());
            }
            else if (pGroupSequence > -2)
            {
                //Nenhum grupo
                if (pGroupSequence == -1)
                {
                    return GetLocalResourceObject("NoGroups").ToString();
                }

                //Todos os grupos
                return GetLocalResourceObject("AllGroups").ToString();
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Empty text, DBNull included, gives 0. Other text is parsed with decimal.Parse under the
        /// current culture, so a value that is not a number throws.
        /// </summary>
        private decimal GetDecimal(DataRow pData, string pProperty)
        {
            if (!String.IsNullOrEmpty(pData[pProperty].ToString()))
            {
                return decimal.Parse(pData[pProperty].ToString());
            }

            return 0;
        }

        /// <summary>
        /// Parses the column text with the current culture; an empty value throws.
        /// </summary>
        private DateTime GetDate(DataRow pData, string pProperty)
        {
            return DateTime.Parse(pData[pProperty].ToString());
        }

        /// <summary>
        /// Formats as dd/MM/yyyy, where "/" becomes the current culture's date separator.
        /// </summary>
        private string GetStringDate(DataRow pData, string pProperty)
        {
            DateTime date = this.GetDate(pData, pProperty);

            System.Globalization.CultureInfo brCult = System.Globalization.CultureInfo.CurrentCulture;
			return String.Format(brCult, "{0:dd/MM/yyyy}", date);
        }

        /// <summary>
        /// Both GetFinance overloads pass the value through Library.Extensions.FromFinance and
        /// format the result as currency in the current culture.
        /// </summary>
        private string GetFinance(DataRow pData, string pProperty)
        {
            decimal temp = this.GetDecimal(pData, pProperty);
            System.Globalization.CultureInfo brCult = System.Globalization.CultureInfo.CurrentCulture;
            return String.Format(brCult, "{0:c}", Library.Extensions.FromFinance(temp));
        }

        private string GetFinance(decimal pValue)
        {
            System.Globalization.CultureInfo brCult = System.Globalization.CultureInfo.CurrentCulture;
            return String.Format(brCult, "{0:c}", Library.Extensions.FromFinance(pValue));
        }

        /// <summary>
        /// A search reloads the first page of the history for the selected payee.
        /// </summary>
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            PopulateFileGrid(1);
        }

        /// <summary>
        /// Handles the grid's two commands, matched case-insensitively. "download" takes an
        /// argument of the form CED_ID|filename, and "confirmtransmission" takes the SPFM_ID.
        /// </summary>
        protected void grdScheduledPaymentsFile_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName.ToLower().Equals("download"))
            {
                string cobreBemOutputPath = GetLocalResourceObject("OutputFilePath").ToString();
                string[] paramArgument = e.CommandArgument.ToString().Split('|');

                // The base folder is resolved to a full path ending in a separator, and the
                // requested file is combined and resolved the same way. A request whose full path
                // does not start with the base folder gets the not-found message instead of a
                // download: a file name of "..\..\web.config" resolves outside and is refused.
                string outputBaseFolder = Path.GetFullPath(this.Server.MapPath(cobreBemOutputPath));
                if (!outputBaseFolder.EndsWith(Path.DirectorySeparatorChar.ToString()))
                {
                    outputBaseFolder += Path.DirectorySeparatorChar;
                }

                cobreBemOutputPath = this.Server.MapPath(cobreBemOutputPath + "/" + paramArgument[0] + "/");

                string requestedFile = Path.GetFullPath(Path.Combine(cobreBemOutputPath, paramArgument[1]));
                if (!requestedFile.StartsWith(outputBaseFolder, StringComparison.OrdinalIgnoreCase))
                {
                    string msg = String.Format(GetLocalResourceObject("StatementFileNotFound").ToString(), Path.GetFileName(paramArgument[1]));

                    this.MasterPage.JavaScriptAlert(msg, 0);

                    return;
                }

                this.PushOutputFile(int.Parse(paramArgument[0]), cobreBemOutputPath, paramArgument[1]);

                return;
            }

            if (e.CommandName.ToLower().Equals("confirmtransmission"))
            {
                // Edit rights on permission 1659 are checked here, since ApplyPermissions only
                // alerts and leaves this command reachable.
                if (!Permissions.CanEdit(1659))
                {
                    this.MasterPage.JavaScriptAlert(GetLocalResourceObject("NotAllowed").ToString(), 0);

                    return;
                }

                string transmissionArgument = e.CommandArgument.ToString();

                int transmissionId = int.Parse(transmissionArgument);

                DataFieldCollection searchFields = new DataFieldCollection();
                // These fields are the update payload: SPFM_STATUS "S", the current time and user,
                // and FL_UPDONLYSTATUS 1 (against 0 in the generators' batch saves), with no
                // detail list passed.
                searchFields.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_ID, transmissionId);
                searchFields.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_STATUS, "S");
                searchFields.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_REGDATE, DateTime.Now);
                searchFields.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_REGUSER, SessionUser.TruncName);
                searchFields.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._FL_UPDONLYSTATUS, 1);

                OperationResult result = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.ScheduledPaymentsFileMt.Save(searchFields, null,
                    LocalInstance.ConnectionInfo);

                if (!result.IsValid)
                {
                    // A failed save shows the exception text; the grid is reloaded either way.
                    this.MasterPage.JavaScriptAlert(result.OperationException.ToString(), 0);
                }

                PopulateFileGrid(1);
            }
        }

        protected void grdScheduledPaymentsFile_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                DataRowView data = (DataRowView)e.Row.DataItem;

                //Link para o download do arquivo
                if (GetLocalResourceObject("DownloadType").ToString() == "0")
                {
                    LinkButton divDownload = (LinkButton)e.Row.FindControl("lnkDownload");
                    divDownload.Text = "<span style='display: inline-block;height: 100%;vertical-align: middle;'>" + data[CYREVIA.Mercury.DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_FILENAME.Name].ToString() + "</span>" + 
                        "<img style='margin-left:10px; vertical-align: middle;' src='" + this.ResolveUrl("~/Images/IconDownload.png") + "'/>";
                }
                else
                {
                    HyperLink divDownload = (HyperLink)e.Row.FindControl("hlnkDownload");
                    divDownload.ImageUrl = "";
                    divDownload.Text = "<span style='display: inline-block;height: 100%;vertical-align: middle;'>" + data[CYREVIA.Mercury.DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_FILENAME.Name].ToString() + "</span>" +
                        "</span>" +
                        "<img style='margin-left:10px; vertical-align: middle;' src='" + this.ResolveUrl("~/Images/IconDownload.png") + "'/>";
                    divDownload.NavigateUrl = "~/BankFile/" + data[CYREVIA.Mercury.DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._CED_ID.Name].ToString() + "/" + data[CYREVIA.Mercury.DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_FILENAME.Name].ToString();
                }

                //Link para detalhes do arquivo
                LinkButton divDetails = (LinkButton)e.Row.FindControl("lnkDetails");
                divDetails.Text = "<span style='display: inline-block;height: 100%;vertical-align: middle;'>" + data[CYREVIA.Mercury.DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_RECORDQTY.Name].ToString() + "</span>" +
                    "<img style='margin-left:10px; vertical-align: middle;' src='" + this.ResolveUrl("~/Images/book_open.png") + "'/>";
                divDetails.OnClientClick = "OpenDetails(" + data[CYREVIA.Mercury.DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_ID.Name].ToString() + "); return false;";

                //Botão de confirmação de transmissão
                ImageButton confTransDiv = (ImageButton)e.Row.FindControl("btnConfirmTransmission");
                confTransDiv.Attributes.Add("style", "width:auto;height:auto;text-align:center;float:none;");
                
                if (data[CYREVIA.Mercury.DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._SPFM_STATUS.Name].ToString().ToLower().Equals("p"))
                {

                    confTransDiv.ToolTip = GetLocalResourceObject("Pending").ToString();
                    confTransDiv.Enabled = true;
                    confTransDiv.ImageUrl = "~/Images/transmit.png";
                }
                else
                {
                    confTransDiv.ToolTip = GetLocalResourceObject("Sent").ToString();
                    confTransDiv.Enabled = false;
                    confTransDiv.ImageUrl = "~/Images/icon-reativar.gif";
                }
            }
        }

        /// <summary>
        /// Loads page pPage of the files generated for the selected BK_ID|CED_ID using gPageSize,
        /// binds the grid, and shows the grid and paging control only when the page has rows. A
        /// failed query or an empty page raises the NoData alert, and with no payee selected it
        /// alerts and leaves the grid as it was.
        /// </summary>
        private void PopulateFileGrid(int pPage)
        {
            //SP do CedId a ser processado
            string[] SP_Data = ddlCED_ID.SelectedValue.Split('|');

            if (SP_Data == null || SP_Data.Length != 2)
            {
                this.MasterPage.
                    JavaScriptAlert(String.Format(GetLocalResourceObject("litSelectCED.Text").ToString(), ddlCED_ID.SelectedItem.Text), 0);
                       
                return;
            }

            DataFieldCollection cedIdFields = new DataFieldCollection();
            cedIdFields.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._BK_ID, SP_Data[0]);
            cedIdFields.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.ScheduledPaymentsFileMtTd._CED_ID, SP_Data[1]);

            OperationResult result = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.ScheduledPaymentsFileMt.List(LocalInstance.ConnectionInfo, cedIdFields,
                pPage, gPageSize);

            if (!result.IsValid)
            {
                this.MasterPage.
                    JavaScriptAlert(String.Format(GetLocalResourceObject("NoData").ToString(), ddlCED_ID.SelectedItem.Text), 0);
                        
                return;
            }
            
            Data datTemp = (Data)result.ReturnObject;

            grdScheduledPaymentsFile.DataSource = datTemp.dataTable;
            grdScheduledPaymentsFile.DataBind();

            if (datTemp.dataTable.Rows.Count > 0)
            {
                grdScheduledPaymentsFile.Visible = true;
                Wuc_PaginacaoSPFM.Visible = true;
                Wuc_PaginacaoSPFM.Paging(datTemp.paging);
            }
            else
            {
                Wuc_PaginacaoSPFM.Visible = false;
                grdScheduledPaymentsFile.Visible = false;
                this.MasterPage.
                    JavaScriptAlert(String.Format(GetLocalResourceObject("NoData").ToString(), ddlCED_ID.SelectedItem.Text), 0);
            }
        }

        protected void btnBack_Click(object sender, EventArgs e)
        {
            this.GoBackPage();
        }

        /// <summary>
        /// Rebuilds the payee list. The placeholder with value "-1" comes first, and
        /// AppendDataBoundItems keeps it when the active payees are bound. Payees are sorted by
        /// CED_DESCSHORT through a DataView and keyed "BK_ID|CED_ID", the format btnProcess_Click
        /// and PopulateFileGrid split on "|". Two rows with the same pair make Dictionary.Add
        /// throw.
        /// </summary>
        private void PopulateCedenteCombo()
        {
            ddlCED_ID.Items.Clear();
            ddlCED_ID.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
            
            OperationResult result = CYREVIA.Mercury.DataObjects.Cedente.GetBasicActivePayee(LocalInstance.ConnectionInfo);
            
            if (result.IsValid)
            {
                DataTable fields = (DataTable)result.ReturnObject;

                if (fields != null && fields.Rows != null && fields.Rows.Count > 0)
                {
                    Dictionary<String, String> cedIdCollection = new Dictionary<String, String>();

                    //Ordena com base na descrição 
                    DataView dataView = fields.DefaultView;

                    dataView.Sort = CYREVIA.Mercury.DataObjects.TableDefinitions.CedenteTd._CED_DESCSHORT.Name + " asc";

                    DataTable sortedDT = dataView.ToTable();

                    foreach (DataRow lCedenteRow in sortedDT.Rows)
                    {
                        string key = lCedenteRow[CYREVIA.Mercury.DataObjects.TableDefinitions.CedenteTd._BK_ID.Name].ToString() + "|"
                            + lCedenteRow[CYREVIA.Mercury.DataObjects.TableDefinitions.CedenteTd._CED_ID.Name].ToString();

                        string value = lCedenteRow[CYREVIA.Mercury.DataObjects.TableDefinitions.CedenteTd._CED_DESCSHORT.Name].ToString();

                        cedIdCollection.Add(key, value);                   
                    }

                    ddlCED_ID.AppendDataBoundItems = true;
                    ddlCED_ID.DataTextField = "Value";
                    ddlCED_ID.DataValueField = "Key";
                    ddlCED_ID.DataSource = cedIdCollection;

                    ddlCED_ID.DataBind();
                }
            }
        }
        
        /// <summary>
        /// Called by the paging control; the page to show is read from Wuc_PaginacaoSPFM.atualpage.
        /// </summary>
        public void PopulateSource(CYREVIA.Framework.DataBase.Data.Paging paging)
        {
            PopulateFileGrid(Wuc_PaginacaoSPFM.atualpage);
        }

        private void ChangeBankCod(string pFilePath, string pFilename, string pBankCod, 
            string pBankName, string pCedCarteira, string pCurrency, string pNossoNumero)
        {
            string outputExistingFile = Path.Combine(pFilePath, pFilename);
            System.IO.FileInfo fi = new System.IO.FileInfo(outputExistingFile);

            if (fi.Exists)
            { 
                //Stream de leitura para edição do arquivo
                string outputLinesArrayTemp = string.Empty;

                List<string> outputLinesList = new List<string>(File.ReadAllLines(outputExistingFile));

                string fileHeaderLine = outputLinesList[0].ToString();

                string fileHeaderLineCorrect = fileHeaderLine.Remove(76, 3).Insert(76, pBankCod);

                fileHeaderLineCorrect = fileHeaderLineCorrect.Remove(79, 15).Insert(79, pBankName.PadRight(15, ' '));

                outputLinesList[0] = fileHeaderLineCorrect;

                string outputLines = string.Empty;

                string[] outputLinesArray = new string[outputLinesList.Count()];

                string lNossoNumeroCalc = string.Empty;
                int lNossoNumeroDigit = 0;
                string firstSeek = string.Empty;

                lNossoNumeroCalc = pCedCarteira + pNossoNumero.PadLeft(11, '0');
                lNossoNumeroDigit = CYREVIA.Mercury.DataObjects.Module11.Module11Base7(lNossoNumeroCalc);

                firstSeek = (lNossoNumeroDigit <= 9) ? lNossoNumeroDigit.ToString() : "P";

                for (int i = 0; i < outputLinesList.Count(); i++)
                {
                    outputLines = outputLinesList[i].ToString();

                    //Linha de Transacao
                    if (outputLines.Substring(0, 1) == "1")
                    {
                        outputLines = outputLines.ToString().Remove(70, 12).Insert(70, pNossoNumero.PadLeft(12, '0'));
                        
                        //Pegar as variaveis pelas configurações
                        outputLines = outputLines.ToString().Remove(82, 1).Insert(82, firstSeek);

                        outputLines = outputLines.ToString().Remove(107, 1).Insert(107, pCedCarteira);

                        outputLines = outputLines.ToString().Remove(393, 1).Insert(393, pCurrency);
                    }
                    else if (outputLines.Substring(0, 1) == "9")
                    {
                        string newLastLine = " ";

                        outputLines = outputLines.ToString().Remove(1, 393).Insert(1, newLastLine.PadLeft(393, ' '));
                    }

                    outputLinesArray[i] = outputLines;
                }
                
                // After writing, ReleaseLastLine removes the trailing line break that
                // WriteAllLines adds.
                File.WriteAllLines(outputExistingFile, outputLinesArray.ToArray());
                ReleaseLastLine(pFilePath, pFilename);
            }
        }

        /// <summary>
        /// Per-title values that GenerateFile keeps in document order for the custom layout
        /// rewrite. Action is the movement code as text, NossoNumero the number as given to the
        /// component, and PenaltyAmnt the penalty digits without a decimal point.
        /// </summary>
        private class DetailP
        {
            public string Action { get; set; }

            public string NossoNumero { get; set; }

            public string PenaltyAmnt { get; set; }
        }
    }
}
