/*
 * Imports provider upload files into RechargeInfo records: an upload of type 2000 is rejected at
 * once, while a type 3000 upload is read line by line after its header line is dropped. For each
 * data line the 3000 path loads one shared TokenSequence, checks required and formatted fields,
 * builds a RechargeInfo, resolves an existing user through the User lookups and adds the record,
 * all inside one Transaction for the whole file. Each step writes a message into a shared pERROR
 * string before it can fail, so the per-line catch can log the latest message for that line. A
 * failed line rolls back every line and moves the file to the error folder; a clean run marks the
 * upload, commits and moves the file to the success folder. The remaining helpers build, write or
 * store '#'-delimited log lines and compare a stored user with given details.
 */
namespace CYREVIA.Mercury.Library.Class
{
    #region Imports Directives
    using System;
    using System.Collections;
    using System.Configuration;
    using System.Data;
    using System.IO;

    using CYREVIA.Framework.Math;
    using CYREVIA.Framework.DataBase;
    using CYREVIA.Framework.Text;
    using CYREVIA.Framework.IO;

    using CYREVIA.Mercury.Library.Base;
    using CYREVIA.Mercury.Globalization;
    using CYREVIA.Mercury.Library.DataBase;
    using CYREVIA.Framework.IO.Parser;
    using System.Linq;

    using TokenSequence = CYREVIA.Mercury.Library.Base.TokenSequence;
    using DataBase = CYREVIA.Mercury.Library.DataBase;
    using Token = CYREVIA.Mercury.Library.Base.Token;
    #endregion

    /// <summary>
    /// Represents a instance of <see cref="RechargeInfo"/>.
    /// </summary>
    public sealed partial class RechargeInfo : CYREVIA.Mercury.Library.Base.Object
    {
        #region Private Methods
        #region  ProcessFile : UploadType - 2000
        /// <summary>
        /// Processes the file2000.
        /// </summary>
        /// <param name="pDataFile">The p data file.</param>
        /// <param name="pProviderID">The p provider ID.</param>
        /// <param name="pPUP_ID">The p PUP_ID.</param>
        /// <param name="pFileName">Name of the p file.</param>
        private static void ProcessFile2000(FileReader pDataFile, decimal pProviderID, decimal pPUP_ID, string pFileName)
        {

            // Reads no line of pDataFile: every upload of this type is logged as an invalid
            // version against pPUP_ID and then moved out of the input folder.
            ProviderFileUpload.LogUploadMasterError("A VERSÃO 0200 É INVÁLIDA.", pPUP_ID, pFileName);

            // The move from the Diretorio folder to DiretorioErro swallows any exception, so a
            // missing source or an existing target leaves the file where it is and the method
            // still returns normally.
            try
            {
                File.Move(ConfigurationManager.AppSettings["Diretorio"] + "/" + pFileName, ConfigurationManager.AppSettings["DiretorioErro"] + "/" + pFileName);
            }
            catch
            { }
        }
        #endregion
        #region ProcessFile : UploadType - 3000
        #region ProcessFile3000_Step1_GetRequiredFields()
        /// <summary>
        /// Processes the file3000_ step1_ get required fields.
        /// </summary>
        /// <returns>ArrayList.</returns>
        private static ArrayList ProcessFile3000_Step1_GetRequiredFields()
        {
            string strHeaderRequiredField = "";
            string[] arrayHeaderRequiredField = null;

            ArrayList arrRequiredFields = new ArrayList();

            // Maps the upper-case names that the RQDUSERFIELDS setting may list to parser token
            // names; each value is upper-cased when added, so RISTF_GENDER becomes SEXO in the
            // result.
            Hashtable headerFields = new Hashtable();
            headerFields.Add("RISTDOCNBR", "Valor_Documento");
            headerFields.Add("RISTF_NAME", "Nome_Usuario");
            headerFields.Add("RISTF_BIRTHDATE", "Data_Nascimento");
            headerFields.Add("RISTF_NAMEMOTHER", "Nome_Mae_Usuario");
            headerFields.Add("RISTF_DOCNBR2", "RG");
            headerFields.Add("RISTF_GENDER", "Sexo");

            // The setting is one comma-separated string upper-cased as a whole, so a value such as
            // "ristf_name, address" yields the entries RISTF_NAME and ADDRESS once each piece is
            // trimmed.
            strHeaderRequiredField = Settings.ReturnSPValue("RQDUSERFIELDS", "VTWEB").ToUpper();
            arrayHeaderRequiredField = strHeaderRequiredField.Split(',');
            foreach (string field in arrayHeaderRequiredField)
            {

                // ADDRESS is not a key of the table; it stands for six address fields at once,
                // added in upper case like the mapped entries.
                if (field.Trim().ToUpper().Trim() == "ADDRESS")
                {
                    arrRequiredFields.Add("ESTADO");
                    arrRequiredFields.Add("CEP");
                    arrRequiredFields.Add("CIDADE");
                    arrRequiredFields.Add("DISTRITO");
                    arrRequiredFields.Add("ENDERECO");
                    arrRequiredFields.Add("NUMERO");
                }
                else
                {
                    // A name that is neither ADDRESS nor a table key makes the indexer return null
                    // and ToString then throws, so an unknown setting entry fails before any line
                    // is read; a name listed twice is added twice.
                    arrRequiredFields.Add(headerFields[field.Trim()].ToString().ToUpper());
                }
            }

            return arrRequiredFields;
        }
        #endregion
        #region ProcessFile3000_Step2_GenerateTokenParser()
        /// <summary>
        /// Processes the file3000_ step2_ generate token parser.
        /// </summary>
        /// <returns>TokenSequence.</returns>
        private static TokenSequence ProcessFile3000_Step2_GenerateTokenParser()
        {
            // Builds the field layout for one data line: each Token is created from a field name
            // and a number, and the names are the keys that the later steps read through the
            // sequence indexer.
            TokenSequence tokenSequence = new TokenSequence();
            tokenSequence.Add(new Token("Valor_Documento", 25));
            tokenSequence.Add(new Token("Nome_Usuario", 100));
            tokenSequence.Add(new Token("Data_Nascimento", 10));
            tokenSequence.Add(new Token("Matricula", 30));
            tokenSequence.Add(new Token("Nome_Mae_Usuario", 49));
            tokenSequence.Add(new Token("Valor_Uso_Diario", 10));
            tokenSequence.Add(new Token("Cartao", 13));
            tokenSequence.Add(new Token("Estado", 2));
            tokenSequence.Add(new Token("Endereco", 200));
            tokenSequence.Add(new Token("Numero", 15));
            tokenSequence.Add(new Token("Complemento", 50));
            tokenSequence.Add(new Token("Distrito", 100));
            tokenSequence.Add(new Token("Cidade", 100));
            tokenSequence.Add(new Token("CEP", 8));
            tokenSequence.Add(new Token("RG", 15));
            tokenSequence.Add(new Token("Email", 100));
            tokenSequence.Add(new Token("Tel_AreaCode", 2));
            tokenSequence.Add(new Token("Tel_Numero", 30));
            tokenSequence.Add(new Token("Sexo", 1));
            tokenSequence.Add(new Token("Renda", 3));
            tokenSequence.Add(new Token("Escolaridade", 3));
            tokenSequence.Add(new Token("Grupo", 3));

            return tokenSequence;
        }
        #endregion
        #region ProcessFile3000_Step3_ValidateLine()
        /// <summary>
        /// Processes the file3000_ step3_ validate line.
        /// </summary>
        /// <param name="pTokenSequence">The p token sequence.</param>
        /// <param name="pLine">The p line.</param>
        /// <param name="pRequiredFields">The p required fields.</param>
        /// <param name="pLineCount">The p line count.</param>
        /// <param name="pERROR">The p ERROR.</param>
        private static void ProcessFile3000_Step3_ValidateLine(ref TokenSequence pTokenSequence, string pLine, ArrayList pRequiredFields, int pLineCount, ref string pERROR)
        {
            // Loads the line into the shared sequence; every later read in this step and in the
            // save step sees the values of this line until the next call.
            pTokenSequence.SetLine(pLine);

            // The first token whose trimmed value is empty and whose key is in the required list
            // stops the line; the message names that field, with DISTRITO reported as BAIRRO.
            foreach (Token field in pTokenSequence)
            {
                if (pTokenSequence[field.Key].ToString().Trim().Length == 0 && pRequiredFields.Contains(field.Key))
                {
                    var strField = field.Key.ToUpper() == "DISTRITO" ? "BAIRRO" : field.Key;

                    // Only pERROR reaches the log; the per-line catch in ProcessFile3000 discards
                    // the thrown message, so each check must set pERROR before it throws.
                    pERROR = "CAMPO OBRIGATORIO " + strField + " EM BRANCO - LINHA: " + pLineCount;
                    throw new Exception("CAMPO OBRIGATORIO");
                }
            }

            // The trimmed document value must pass Validation.CPF; a failure sets the line's error
            // and throws before any object is built.
            if (!Validation.CPF(pTokenSequence["VALOR_Documento"].Trim()))
            {
                pERROR = "DIGITO VERIFICADOR CPF INVÁLIDO - LINHA: " + pLineCount;
                throw new Exception("Erro ao validar o digito do cpf");
            }

            // Rejects a daily-use value that has a point or comma after its first character,
            // because the save step treats the whole number as hundredths; for example "1500" is
            // later stored as 15.
            if (pTokenSequence["Valor_Uso_Diario"].IndexOf(".") > 0 ||
                pTokenSequence["Valor_Uso_Diario"].IndexOf(",") > 0)
            {
                pERROR = "VALOR DO USO DIARIO NAO DEVE CONTER PONTOS OU VIRGULA - LINHA: " + pLineCount;
                throw new Exception("Erro ao validar valor do uso diário");
            }
        }
        #endregion
        #region ProcessFile3000_Step4_SaveRechargeInfo()

        /// <summary>
        /// Builds and adds one RechargeInfo from the current line inside the shared transaction;
        /// every check throws after setting pERROR, so nothing is added for a line that fails any
        /// of them, and the new object is handed back through pRechargeInfo.
        /// </summary>
        private static void ProcessFile3000_Step4_SaveRechargeInfo(ref RechargeInfo pRechargeInfo, TokenSequence pTokenSequence, ref Transaction pTransaction, 
            decimal pProviderID, ref string pCard, int pLineCount, ref string pERROR)
        {
            decimal pUserID = -1;
            decimal DocType;
            DateTime birthDate = DateTime.MinValue;
            
            // Both name checks run before the object is created, so a rejected name leaves
            // pRechargeInfo as the caller created it.
            if (!ValidStringSC(pTokenSequence["Nome_Usuario"].Trim()))
            {
                pERROR = "O NOME DO USUARIO CONTEM PONTO, ACENTO OU OUTROS CARACTERES ESPECIAIS - ERRO LINHA " + pLineCount;
                throw new Exception("O NOME DO USUARIO CONTEM PONTO, ACENTO OU OUTROS CARACTERES ESPECIAIS - ERRO LINHA " + pLineCount);                
            }

            if (!ValidStringSC(pTokenSequence["NOME_MAE_USUARIO"].Trim()))
            {
                pERROR = "O NOME DA MAE DO USUARIO CONTEM PONTO, ACENTO OU OUTROS CARACTERES ESPECIAIS - ERRO LINHA " + pLineCount;
                throw new Exception("O NOME DA MAE DO USUARIO CONTEM PONTO, ACENTO OU OUTROS CARACTERES ESPECIAIS - ERRO LINHA " + pLineCount);
            }

            // Until the card step replaces it, this text is what gets logged for a failure that
            // sets no message of its own, such as a non-numeric Renda, Escolaridade or Grupo
            // field.
            pERROR = "CRIANDO RECHARGEINFO 2 - ERRO LINHA " + pLineCount;

            pRechargeInfo = new RechargeInfo();
            // Must run before the fields are copied, since birthDate is only filled here; a bad
            // date throws with the step's own message.
            ProcessFile3000_Step4a_PopulateBirthDate(ref pTokenSequence, ref birthDate, pLineCount, ref pERROR);

            pRechargeInfo.RISTF_NAME = Field.CleanField(pTokenSequence["Nome_Usuario"].Trim());
            pRechargeInfo.RISTF_BIRTHDATE = birthDate;

            // An empty or missing daily use is allowed and stored as 0; any other text must parse
            // as a decimal before the conversion below runs.
            if (pTokenSequence["Valor_Uso_Diario"] != null && pTokenSequence["Valor_Uso_Diario"].Trim() != String.Empty)
            {
                decimal outValor;
                if (!decimal.TryParse(pTokenSequence["Valor_Uso_Diario"].Trim(), out outValor))
                {
                    pERROR = "VALOR DO USO DIÁRIO NÃO ESTÁ NO FORMATO CORRETO - ERRO LINHA " + pLineCount;
                    throw new Exception("VALOR DO USO DIÁRIO NÃO ESTÁ NO FORMATO CORRETO - ERRO LINHA " + pLineCount);
                }
            }
            
            // The value is taken as hundredths: "1500" gives 1500 / 100 = 15, and an empty field
            // gives 0 / 100 = 0.
            pRechargeInfo.RI_QTYPERDAY = Convert.ToDecimal(pTokenSequence["Valor_Uso_Diario"] == null || pTokenSequence["Valor_Uso_Diario"].Trim() == String.Empty ? "0" :
                pTokenSequence["Valor_Uso_Diario"].Trim()) / decimal.Parse("100");

            pRechargeInfo.RISTF_HRID = pTokenSequence["Matricula"].Trim();

            pRechargeInfo.RISTF_NAMEMOTHER = Field.CleanField(pTokenSequence["NOME_MAE_USUARIO"].Trim());
            // The document type is the same CPF value for every line of this upload, independent
            // of the file content.
            pRechargeInfo.documentType = RechargeInfo.RetornaEnumDocumento("CPF");

            // The second document fields are set only when RG has text; otherwise they keep what a
            // new RechargeInfo holds.
            if (pTokenSequence["RG"].Trim().Length > 0)
            {
                pRechargeInfo._DT_ID2 = 1;
                pRechargeInfo._RISTF_DOCNBR2 = pTokenSequence["RG"].Trim();
            }

            pRechargeInfo.PRV_ID = pProviderID;
            pRechargeInfo.RI_STATUS = RechargeInfoStatus.Active;

            pRechargeInfo.RISTF_EMAIL = pTokenSequence["Email"].Trim();
            pRechargeInfo.RISTF_TEL_AREACODE = pTokenSequence["Tel_AreaCode"].Trim();
            pRechargeInfo.RISTF_TEL_NUMBER = pTokenSequence["Tel_Numero"].Trim();
            pRechargeInfo.RISTF_GENDER = pTokenSequence["Sexo"].Trim();
            // Renda and Escolaridade map an empty field or any zero such as "000" to null and
            // other numbers to their value; non-numeric text makes Convert.ToDecimal throw, logged
            // with the message set before the object was created.
            pRechargeInfo.FG_ID = ((pTokenSequence["Renda"].Trim() == string.Empty) || (Convert.ToDecimal(pTokenSequence["Renda"].Trim()) == 0)) ? (Nullable<decimal>)null : Convert.ToDecimal(pTokenSequence["Renda"].Trim());
            pRechargeInfo.SC_ID = ((pTokenSequence["Escolaridade"].Trim() == string.Empty) || (Convert.ToDecimal(pTokenSequence["Escolaridade"].Trim()) == 0)) ? (Nullable<decimal>)null : Convert.ToDecimal(pTokenSequence["Escolaridade"].Trim());

            // Grupo is applied only when it is a non-zero number; an empty or zero field leaves
            // PRVGRP_SEQNBR untouched.
            if (pTokenSequence["Grupo"].Trim() != string.Empty && (Convert.ToDecimal(pTokenSequence["Grupo"].Trim()) != 0))
                pRechargeInfo.PRVGRP_SEQNBR = Convert.ToDecimal(pTokenSequence["Grupo"].Trim());

            ProcessFile3000_Step4b_PopulateCard(ref pRechargeInfo, ref pTokenSequence, pLineCount, ref pERROR);

            // The same type 6 is later passed to ValidateDocument; the provider check runs first,
            // so a document already registered for this provider is rejected before any user
            // lookup.
            DocType = 6;
            if (RechargeInfo.isRechargeInfoFromProvider(pRechargeInfo.PRV_ID, Convert.ToInt32(DocType),
                pTokenSequence["VALOR_DOCUMENTO"].Trim(), pTransaction))
            {
                pERROR = "DOCUMENTO " + pTokenSequence["VALOR_DOCUMENTO"].Trim() + " JÁ EXISTE PARA ESSA EMPRESA - LINHA " + pLineCount;
                throw new Exception("ERRO PROVIDER");                                    
            }
            string auxErrorMessage;

            // Returns an empty string when the document passes ValidateDocument or the user lookup
            // reports no message; any other text becomes the logged error for the line.
            auxErrorMessage = ProcessFile3000_Step4c_ValidateDocValue(ref pRechargeInfo, ref pTokenSequence,
                out pUserID, ref pCard, DocType, birthDate);


            if (auxErrorMessage != string.Empty)
            {
                pERROR = auxErrorMessage;
                throw new Exception("Erro de validação da chave do usuário");
            }

            // Document and address are copied only after the user lookup, and the object is still
            // not saved until every check below passes.
            pRechargeInfo.RISTF_DOCNBR = pTokenSequence["VALOR_DOCUMENTO"].Trim();
            pRechargeInfo.RISTF_ADDCOMP = pTokenSequence["Complemento"].Trim();
            pRechargeInfo.RISTF_ADDNBR = pTokenSequence["Numero"].Trim();
            pRechargeInfo.RISTF_ADDRESS = pTokenSequence["Endereco"].Trim();
            pRechargeInfo.RISTF_CITY = pTokenSequence["Cidade"].Trim();

            // State.Exists decides whether the Estado code is known; the check runs after the city
            // is set but before the state code is stored.
            if (!State.Exists(pTokenSequence["Estado"].Trim()))
            {
                pERROR = "O ESTADO PRESENTE NO ENDEREÇO É INVÁLIDO - ERRO LINHA " + pLineCount;
                throw new Exception("O ESTADO PRESENTE NO ENDEREÇO É INVÁLIDO - ERRO LINHA " + pLineCount);
            }
                
            pRechargeInfo.RISTF_ST_CODE = pTokenSequence["Estado"].Trim();
            pRechargeInfo.RISTF_ZIP = pTokenSequence["CEP"].Trim();
            pRechargeInfo.RISTF_DISTRICT = pTokenSequence["Distrito"].Trim();

            try
            {
                // The converted number is discarded; the call only proves CEP is an integer, so
                // "01310100" passes as 1310100 while letters, an inner space or an empty field
                // throw.
                Convert.ToInt32(pTokenSequence["CEP"].Trim());
            }
            catch
            {
                pERROR = "CEP INVÁLIDO - CAMPO DEVE SER NUMÉRICO - ERRO LINHA " + pLineCount;
                throw new Exception("CEP INVÁLIDO - CAMPO DEVE SER NUMÉRICO - FORMATO dd/mm/yyyy ");
            }

            // Runs only for a line matched to an existing user and when VERIFYDESIGNRESTRICT is
            // "1"; a comma is appended to the RESTRICTIONCDIDS list so each id is matched with its
            // comma, e.g. "3,7" becomes "3,7," and a card design 7 matches "7,".
            if (pRechargeInfo.USR_ID != 0 && Settings.ReturnSPValue("VERIFYDESIGNRESTRICT", "VTWEB") == "1")
            {
                User user = new User(pRechargeInfo.USR_ID);
                string restrictionDesigns = Settings.ReturnSPValue("RESTRICTIONCDIDS", "VTWEB") + ",";

                // Any card design of that user found in the list rejects the line with the
                // exemption-card message.
                DataTable designsUser = user.ReturnCardDesings(pTransaction);
                foreach (DataRow designUser in designsUser.Rows)
                {
                    if (restrictionDesigns.IndexOf(designUser["CD_ID"] + ",") >= 0)
                    {
                        pERROR = "ESSE USUÁRIO JÁ POSSUI UM CARTÃO DE ISENÇÃO - ERRO LINHA " + pLineCount;
                        throw new Exception("ESSE USUÁRIO JÁ POSSUI UM CARTÃO DE ISENÇÃO - ERRO LINHA " + pLineCount);
                    }
                }
            }

            // With no user matched, CheckUserInfoOnAdd is asked whether name, birth date, mother's
            // name and document type already belong to a user; both found results reject the line
            // with the same message.
            if (pRechargeInfo.USR_ID == 0)
            {
                var userWithoutKeyReturn = User.CheckUserInfoOnAdd(pRechargeInfo.RISTF_NAME, pRechargeInfo.RISTF_BIRTHDATE, 
                    pRechargeInfo.RISTF_NAMEMOTHER, pRechargeInfo.documentType);

                // Set before the lookup so this message is also logged if CheckUserInfoOnAdd
                // itself throws; it is replaced below when the line passes.
                pERROR = "FUNCIONÁRIO JÁ CADASTRADO NO SISTEMA - ERRO LINHA " + pLineCount;

                if (userWithoutKeyReturn.Result == User.ExistsUserResult.UserFoundWithDocument)
                {
                    throw new Exception("FUNCIONÁRIO JÁ CADASTRADO NO SISTEMA - ERRO LINHA " + pLineCount);
                }
                else if (userWithoutKeyReturn.Result == User.ExistsUserResult.UserFoundWithoutDocument)
                {
                    throw new Exception("FUNCIONÁRIO JÁ CADASTRADO NO SISTEMA - ERRO LINHA " + pLineCount);
                }
            }

            // Any exception from Add or from the status update is logged with this message; the
            // update reads pRechargeInfo.RI_ID after Add has run and marks the card generation as
            // waiting.
            pERROR = "ESSE REGISTRO DEVE SER PROCESSADO MANUALMENTE - ERRO LINHA " + pLineCount;
            Add(pRechargeInfo, "APBSERVICO", pTransaction);

            RechargeInfoStaffs.UpdateStatusGenerationCard(pTransaction,
                pRechargeInfo.RI_ID, RechargeInfoStaffs.StatusGenerationCard.Waiting, "APBSERVICO");
        }
        #endregion
            
        /// <summary>
        /// Processes a file3000_ step4a_ populate birth date.
        /// </summary>
        /// <param name="pTokenSequence">The p token sequence.</param>
        /// <param name="pBirthDate">The p birth date.</param>
        /// <param name="pLineCount">The p line count.</param>
        /// <param name="pERROR">The p ERROR.</param>
        /// <exception cref="System.Exception">Data de nascimento menor que 1900</exception>
        private static void ProcessFile3000_Step4a_PopulateBirthDate(ref TokenSequence pTokenSequence, ref DateTime pBirthDate, int pLineCount,
            ref string pERROR)
        {
            // Parses Data_Nascimento as day/month/year split on '/': "05/03/1980" gives new
            // DateTime(1980, 3, 5), and an empty field gives DateTime.MinValue.
            try
            {
                if (pTokenSequence["Data_Nascimento"].Trim().Length == 0)
                {
                    pBirthDate = DateTime.MinValue;
                }
                else
                {
                    string[] arr_date_birth = pTokenSequence["Data_Nascimento"].Trim().Split('/');
                    pBirthDate = new DateTime(int.Parse(arr_date_birth[2]), int.Parse(arr_date_birth[1]), int.Parse(arr_date_birth[0]));

                    // Years before 1900 are rejected, but because this throw sits inside the try,
                    // the catch below replaces its message and the format message is what gets
                    // logged.
                    if (pBirthDate.Year < 1900)
                    {
                        pERROR = "Data de nascimento menor que 1900 - LINHA" + pLineCount;
                        throw new Exception("Data de nascimento menor que 1900");
                    }
                }
            }
            catch
            {
                // Every failure ends here, whether too few parts, a non-numeric part, an
                // impossible date or the year check, and is rethrown as a plain Exception.
                pERROR = "Data de nascimento Formato inválido - FORMATO dd/mm/yyyy LINHA:" + pLineCount;
                throw new Exception("Data de nascimento Formato inválido - FORMATO dd/mm/yyyy ");
            }
        }

        /// <summary>
        /// Processes a file3000_ step4b_ populate card.
        /// </summary>
        /// <param name="pRechargeInfo">The p recharge info.</param>
        /// <param name="pTokenSequence">The p token sequence.</param>
        /// <param name="pLineCount">The p line count.</param>
        /// <param name="pERROR">The p ERROR.</param>
        private static void ProcessFile3000_Step4b_PopulateCard(ref RechargeInfo pRechargeInfo, ref TokenSequence pTokenSequence, int pLineCount, ref string pERROR)
        {
            // This text stays in pERROR after the card step and is the one logged if the provider
            // check or the user lookup that follow throw.
            pERROR = "CARTAO RECHARGEINFO 2 - ERRO LINHA " + pLineCount;
            // A blank card leaves Card null, and a card text the Card constructor rejects is also
            // turned into null without failing the line.
            if (pTokenSequence["CARTAO"].Trim() != String.Empty)
            {
                try
                {
                    pRechargeInfo.Card = new Card(pTokenSequence["CARTAO"].Trim());
                }
                catch
                {
                    pRechargeInfo.Card = null;
                }
            }
            else
                pRechargeInfo.Card = null;
        }

        /// <summary>
        /// Processes a file3000_ step4c_ validate doc value.
        /// </summary>
        /// <param name="pRechargeInfo">The p recharge info.</param>
        /// <param name="pTokenSequence">The p token sequence.</param>
        /// <param name="pUserID">The p user ID.</param>
        /// <param name="pCard">The p card.</param>
        /// <param name="pDocType">Type of the p document.</param>
        /// <param name="pBirthDate">The p birth date.</param>
        /// <returns>System.String.</returns>
        private static string ProcessFile3000_Step4c_ValidateDocValue(ref RechargeInfo pRechargeInfo, ref TokenSequence pTokenSequence, out decimal pUserID, ref string pCard, decimal pDocType,
            DateTime pBirthDate)
        {
            string validateMessage = "";
            pUserID = -1;
            // The user lookup runs only when ValidateDocument rejects the document value with type
            // 6; otherwise the method returns an empty message and leaves USR_ID as it was.
            if (!pRechargeInfo.ValidateDocument(pTokenSequence["VALOR_DOCUMENTO"].Trim(), 6))
            {
                // The card text is copied into a local that the card branch reformats; this
                // method's own pCard argument is left as it came.
                string pKeyDocument = pTokenSequence["CARTAO"].Trim();
                if (pTokenSequence["CARTAO"].Trim() != String.Empty)
                {
                    validateMessage += ProcessFile3000_Step5c_HasCard(ref pRechargeInfo, ref pTokenSequence,
                        out pUserID, ref pKeyDocument, pDocType, pBirthDate);
                }
                else
                {
                    validateMessage += ProcessFile3000_Step5c_NoCard(ref pRechargeInfo, ref pTokenSequence,
                        out pUserID, ref pKeyDocument, pDocType, pBirthDate);
                }
            }
            return validateMessage;
        }

        private static string ProcessFile3000_Step5c_HasCard(ref RechargeInfo pRechargeInfo, ref TokenSequence pTokenSequence, out decimal pUserID, ref string pCard, decimal pDocType,
            DateTime pBirthDate)
        {
            pUserID = -1;
            // Inserts separators at fixed positions: "1234567890123" becomes "12.34.56789012-3"; a
            // text shorter than 12 characters makes the last Insert throw.
            pCard = pCard.Insert(2, ".").Insert(5, ".").Insert(14, "-");
            User.ExistsUserClass existsUserReturn = User.ExistsUser(pDocType, pTokenSequence["VALOR_DOCUMENTO"].Trim(), pTokenSequence["NOME_USUARIO"].Trim(),
                pTokenSequence["NOME_MAE_USUARIO"].Trim(), pBirthDate, pCard);

            // When ExistsUser returns RET "OK", the formatted card and the user id for the
            // returned names are set together; if either call throws, Card and CardCode are
            // cleared and USR_ID keeps its earlier value.
            if (existsUserReturn.RET == "OK")
            {
                try
                {
                    pRechargeInfo.Card = new Card(pCard);
                    pRechargeInfo.USR_ID = User.ReturnUserId(pDocType, pTokenSequence["VALOR_DOCUMENTO"].Trim(), existsUserReturn.NAMEUSER.Trim(),
                        existsUserReturn.NAMEMOTHER.Trim(), pBirthDate, pCard);
                }
                catch
                {
                    pRechargeInfo.Card = null;
                    pRechargeInfo.CardCode = "";
                }
            }
            else if (Settings.ReturnSPValue("SECOND_RI_KEY", "VTWEB") == "1" && User.Get_USR_ID(out pUserID, pRechargeInfo.RISTF_NAME.ToUpper(), pRechargeInfo.RISTF_NAMEMOTHER.ToUpper(),
                pRechargeInfo.RISTF_BIRTHDATE.Date))
            {
                // Reached only when SECOND_RI_KEY is "1" and Get_USR_ID finds a user by
                // upper-cased name, mother's name and birth date: the line is tied to that user
                // without a card.
                pRechargeInfo.Card = null;
                pRechargeInfo.CardCode = "";
                pRechargeInfo.USR_ID = pUserID;
            }

            // VALIDATEMSG is returned from every branch, so a non-empty message makes the save
            // step reject the line even when a user was matched.
            return existsUserReturn.VALIDATEMSG;
        }

        private static string ProcessFile3000_Step5c_NoCard(ref RechargeInfo pRechargeInfo, ref TokenSequence pTokenSequence, out decimal pUserID, ref string pCard, decimal pDocType,
            DateTime pBirthDate)
        {
            pUserID = -1;

            // Same lookup as the card branch but with an empty card text, so only document, names
            // and birth date identify the user.
            User.ExistsUserClass existsUserReturn = User.ExistsUser(pDocType, pTokenSequence["VALOR_DOCUMENTO"].Trim(), pTokenSequence["NOME_USUARIO"].Trim(),
                pTokenSequence["NOME_MAE_USUARIO"].Trim(), pBirthDate, "");

            if (existsUserReturn.RET == "OK")
            {
                // A failure of ReturnUserId here is not caught, so it propagates to the per-line
                // catch of ProcessFile3000.
                pRechargeInfo.USR_ID = User.ReturnUserId(pDocType, pTokenSequence["VALOR_DOCUMENTO"].Trim(), existsUserReturn.NAMEUSER, existsUserReturn.NAMEMOTHER, pBirthDate, "");
            }
            else if (Settings.ReturnSPValue("SECOND_RI_KEY", "VTWEB") == "1" && User.Get_USR_ID(out pUserID, pRechargeInfo.RISTF_NAME.ToUpper(), pRechargeInfo.RISTF_NAMEMOTHER.ToUpper(), 
                pRechargeInfo.RISTF_BIRTHDATE.Date))
            {
                // The fallback behaves as in the card branch; Card and CardCode are cleared even
                // though this branch never set a card.
                pRechargeInfo.Card = null;
                pRechargeInfo.CardCode = "";
                pRechargeInfo.USR_ID = pUserID;
            }

            return existsUserReturn.VALIDATEMSG;
        }

        /// <summary>
        /// Processes the file3000_ step6_ save provider file upload.
        /// </summary>
        /// <param name="pUploadID">The p upload ID.</param>
        /// <param name="pTransaction">The p transaction.</param>
        private static void ProcessFile3000_Step6_SaveProviderFileUpload(decimal pUploadID, ref Transaction pTransaction)
        {
            // Marks the upload with status "A" through the open transaction, so the change is
            // committed or rolled back together with the records.
            ProviderFileUpload pProviderFileUploadObject = new ProviderFileUpload();
            pProviderFileUploadObject.PUP_ID = pUploadID;
            pProviderFileUploadObject.ChangeStatus("A", pTransaction);
        }

        private static void ProcessFile3000_Step7_MoveFile(bool pFailedUpload, string pFileName, ref string pERROR)
        {
            // pERROR is set before each move, but any exception from the move is swallowed, so a
            // failed move leaves the file in Diretorio with no log entry.
            if (pFailedUpload)
            {
                try
                {
                    pERROR = "MOVENDO ARQUIVO APOS FALHA NA IMPORTAÇÃO";
                    File.Move(ConfigurationManager.AppSettings["Diretorio"] + "/" + pFileName, ConfigurationManager.AppSettings["DiretorioErro"] + "/" + pFileName);
                }
                catch
                { }
            }
            else
            {
                try
                {
                    pERROR = "MOVENDO ARQUIVO APOS SUCESSO DE IMPORTAÇÃO";
                    File.Move(ConfigurationManager.AppSettings["Diretorio"] + "\\" + pFileName, ConfigurationManager.AppSettings["DiretorioSucesso"] + "\\" + pFileName);
                }
                catch
                { }
            }
        }

        /// <summary>
        /// Processes the file3000.
        /// </summary>
        /// <param name="pDataFile">The p data file.</param>
        /// <param name="pProviderID">The p provider ID.</param>
        /// <param name="pPUP_ID">The p PUP_ID.</param>
        /// <param name="pFileName">Name of the p file.</param>
        private static void ProcessFile3000(FileReader pDataFile, decimal pProviderID, decimal pPUP_ID, string pFileName)
        {
            Transaction pTransaction;
            // Numbers the logged line errors 1, 2, 3 in the order they occur, independent of the
            // file line numbers.
            int sequentialError = 1;
            bool errorFound = false;
            string pERROR = string.Empty;
            string pCard = string.Empty;

            // One transaction covers every line of the file, so the records are kept only if all
            // lines succeed.
            pTransaction = new Transaction(DataBase.Instance.CreateDatabase());

            // The required list and parser are built once per file, before the try, so a bad
            // RQDUSERFIELDS entry propagates to the caller instead of being logged here.
            ArrayList arrRequiredFields = ProcessFile3000_Step1_GetRequiredFields();
            TokenSequence tokenSequence = ProcessFile3000_Step2_GenerateTokenParser();

            pDataFile.Lines.RemoveAt(0);
            try
            {
                RechargeInfo pRechargeInfo;
                for (int i = 0; i < pDataFile.Lines.Count; i++)
                {
                    // A fresh object for each line; the save step replaces it with the one it
                    // builds.
                    pRechargeInfo = new RechargeInfo();

                    // Every failure of a line is caught and logged with the current pERROR, then
                    // processing moves to the next line so all bad lines of the file are reported.
                    try
                    {
                        ProcessFile3000_Step3_ValidateLine(ref tokenSequence, pDataFile.Lines[i].ToString(), arrRequiredFields, i + 2, ref pERROR);
                        ProcessFile3000_Step4_SaveRechargeInfo(ref pRechargeInfo, tokenSequence, ref pTransaction, pProviderID, ref pCard, i + 2, ref pERROR);
                    }
                    catch
                    {
                        ProviderFileUpload.LogUploadDetailError(sequentialError, i + 2, pDataFile.Lines[i].ToString(),
                                    pPUP_ID, pERROR, false);
                        sequentialError++;
                        errorFound = true;
                    }
                }

                // One or more failed lines roll back every record added for the file, write a
                // master error and move the file to the error folder; the upload status is not
                // changed.
                if (errorFound)
                {
                    pTransaction.Rollback();
                    ProviderFileUpload.LogUploadMasterError("ERRO NO PROCESSAMENTO - DETALHES DO ERRO NO STATUS", pPUP_ID, pFileName);
                    ProcessFile3000_Step7_MoveFile(true, pFileName, ref pERROR);
                    return;
                }

                // The status change and commit happen only after all lines passed, and the file is
                // moved only after the commit.
                ProcessFile3000_Step6_SaveProviderFileUpload(pPUP_ID, ref pTransaction);
                pTransaction.Commit();

                ProcessFile3000_Step7_MoveFile(false, pFileName, ref pERROR);
            }
            catch (Exception e)
            {
                // Reached by failures outside the per-line catch, such as the status change or the
                // commit; the master error joins the last pERROR text with the exception message.
                pTransaction.Rollback();

                ProviderFileUpload.LogUploadMasterError(pERROR + e.Message, pPUP_ID, pFileName);

                try
                {
                    // The same swallowed move to the error folder as in the failure path of the
                    // move step.
                    File.Move(ConfigurationManager.AppSettings["Diretorio"] + "/" + pFileName, ConfigurationManager.AppSettings["DiretorioErro"] + "/" + pFileName);
                }
                catch
                { }
            }
        }

        /// <summary>
        /// Validates the process.
        /// </summary>
        /// <param name="pDOCTYPE">The p DOCTYPE.</param>
        /// <param name="pDocument">The p document.</param>
        /// <param name="pName">Name of the p.</param>
        /// <param name="pNameMother">The p name mother.</param>
        /// <param name="pBirthDate">The p birth date.</param>
        /// <returns>System.String.</returns>
        private static string ProcessValidate(decimal pDOCTYPE, string pDocument, string  pName, string pNameMother, DateTime pBirthDate)
        {
            // Loads the user stored for this document and type and compares exactly, in the order
            // name, mother's name, birth date; the first mismatch returns its label with a leading
            // " - ", and a full match returns an empty string, so a stored birth date with a time
            // part never equals a date at midnight.
            User user = new User(pDocument, pDOCTYPE);
            if(user.USR_NAME != pName)
            {
                return " - NOME DO FUNCIONÁRIO";
            }
            else if(user.USR_NAMEMOTHER != pNameMother)
            {
                return " - NOME DA MÃE";
            }
            else if(user.USR_BIRTHDATE != pBirthDate)
            {
                return " - DATA DE NASCIMENTO";
            }
            else
                return "";
        }
        #endregion
        #endregion
        #region FormatLogMessage
        /// <summary>
        /// Formats the log message.
        /// </summary>
        /// <param name="sequence">The sequence.</param>
        /// <param name="pLine">The p line.</param>
        /// <param name="pData">The p data.</param>
        /// <param name="pErrorMessage">The p error message.</param>
        /// <returns>System.String.</returns>
        private static string FormatLogMessage(string sequence, string pLine, string pData, string pErrorMessage)
        {
            // Builds a '#'-delimited entry whose split positions InsertLogErrorDB relies on: after
            // splitting on '#', index 2 is the line, 4 the message, 6 the data with a trailing
            // space and 8 the sequence; a '#' inside any piece shifts these indices.
            string strLog = DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss") + "#";
            strLog = strLog + " - Linha: #" + pLine + "#";
            strLog = strLog + " [#" + pErrorMessage + "#] :: #";
            strLog += pData;
            strLog = strLog + " # seq: #" + sequence;

            return strLog;
        }
        #endregion
        #region WriteLogError
        /// <summary>
        /// Writes the log error.
        /// </summary>
        /// <param name="pFileName">Name of the p file.</param>
        /// <param name="pLogError">The p log error.</param>
        private static void WriteLogError(string pFileName, ArrayList pLogError)
        {
            try
            {
                // Drops the last four characters of the file name, so "lote.txt" gives
                // "lote_log.txt" in the DiretorioErro folder; a name shorter than four characters
                // throws and is swallowed below.
                string extensionLess = pFileName.Substring(0, pFileName.Length - 4);

                string fileName = extensionLess + "_log.txt";
                string filePath = ConfigurationManager.AppSettings["DiretorioErro"] + "/" + fileName;

                // This StreamWriter constructor overwrites an existing log of the same name; the
                // '#' markers are removed so each written line reads as plain text.
                StreamWriter lines = new StreamWriter(filePath);
                foreach (string line in pLogError)
                {
                    lines.WriteLine(line.Replace("#", string.Empty));
                }
                lines.Close();
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region InsertLog in DB
        /// <summary>
        /// Inserts the log error database.
        /// </summary>
        /// <param name="PUP_ID">The PUP_ID.</param>
        /// <param name="pArrLog">The p arr log.</param>
        /// <param name="pFileName">Name of the p file.</param>
        private static void InsertLogErrorDB(decimal PUP_ID, ArrayList pArrLog, string pFileName)
        {
            string strErro;

            try
            {
                string[] strLogData;
                foreach (string strLog in pArrLog)
                {
                    // Reads the pieces at the positions FormatLogMessage gives them: index 8 is
                    // the sequence, 2 the line number, 6 the data and 4 the message; the final
                    // argument is true, where the per-line catch of the 3000 path passes false.
                    strLogData = strLog.Split('#');
                    ProviderFileUpload.LogUploadDetailError(Convert.ToInt32(strLogData[8]), Convert.ToInt32(strLogData[2]), strLogData[6],
                        PUP_ID, strLogData[4], true);
                }

                // Written only after every entry was stored; any exception, such as a non-numeric
                // sequence or line piece, skips the remaining entries and this master error and is
                // caught below without being rethrown.
                ProviderFileUpload.LogUploadMasterError("O processamento não foi realizado com sucesso. Consulte os detalhes para maiores informações.", PUP_ID, pFileName);
            }
            catch (Exception e)
            {
                strErro = e.Message;
            }

        }
        #endregion
    }
}
