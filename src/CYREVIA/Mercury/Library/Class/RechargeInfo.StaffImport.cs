/*
 * Imports a fixed-width staff file into recharge records for one provider and moves the file
 * according to the result. The first line of the file is dropped. Every remaining line is first
 * checked for length, and a required-field list is built from a settings value. Each line is then
 * parsed through the shared token parser, validated, matched to a user and card, and inserted in
 * its own database transaction only when that line raised no error. Errors collect in one list,
 * numbered by a running counter, while a `location` string names the current step for the catch
 * blocks. After the last line, the file's upload status and destination folder depend on whether
 * any error was collected.
 */
using System;
using System.Collections;
using System.IO;
using System.Configuration;

using CYREVIA.Framework.DataBase;
using CYREVIA.Framework.Text;
using CYREVIA.Framework.IO.Parser;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.Library.Resources;
using CYREVIA.Mercury.Utility;
using System.Linq;
using TokenSequence = CYREVIA.Mercury.Library.Base.TokenSequence;
using Token = CYREVIA.Mercury.Library.Base.Token;
using Messages = CYREVIA.Mercury.Library.Resources.Messages;

namespace CYREVIA.Mercury.Library.Class
{
    public sealed partial class RechargeInfo : Base.Object
    {
        /// <summary>
        /// pTokenParser must already hold the field tokens that are read by name below; this method
        /// only appends CD_ID. pFileName is used both as the source name in the "Diretorio" folder
        /// and as the destination name. pPupId identifies the upload record whose status is set at
        /// the end.
        /// </summary>
        private static void ProcessFile7000(FileReader pDataFile, TokenSequence pTokenParser, decimal pProviderId, decimal pPupId, string pFileName)
        {
            ArrayList alErrors = new System.Collections.ArrayList();

            // 1-based position of the data line being imported. It is advanced in the finally
            // block, so it stays in step even when a line throws.
            int lineIndex = 1;
            // Running number of error entries, incremented after each entry is added to alErrors,
            // across all lines.
            int m_lineNumber = 1;
            // Count of errors for the current line only. It is reset at the start of each line and
            // decides commit or rollback.
            int lineFormatError = 0;

            decimal l_cte_id = 0;
            decimal l_ut_id = 0;

            // Describes the step currently running. The catch blocks log it, so an exception is
            // reported with the stage where it happened.
            string location = string.Empty;

            // Appends a CD_ID token so the field can be read later as pTokenParser["CD_ID"].
            pTokenParser.Add(new Token("CD_ID", 2));

            // The first line is removed before both loops, so it is neither length-checked nor
            // imported.
            pDataFile.Lines.RemoveAt(0);

            int lineCounter = 0;

            foreach (string line in pDataFile.Lines)
            {
                // A line that is not exactly 729 characters is logged here but still goes through
                // the import loop below. Because the error list is then non-empty, the whole file
                // ends with error status.
                if (line.Length != 729)
            {
                    alErrors.Add(FormatLogMessage(m_lineNumber.ToString(), lineCounter.ToString(), line,
                    string.Format("Formato incorreto na linha {0}", lineCounter.ToString())));

                    m_lineNumber++;
                    lineCounter++;
                }
            }

            #region Validações dos campos opcionais

            //Screen Flow Extra + CPF
            #region "ScreenFlow Extra fields"

            string RequiredFields = Mercury.Library.Class.Settings.ReturnSPValue("RQDUSERFIELDS", "VTWEB").ToUpper();
            System.Collections.ArrayList alRequiredFields = new System.Collections.ArrayList();

            // Maps setting names to parser field names. Setting names not present in this table
            // are ignored.
            Hashtable htReqFields = new Hashtable();
            htReqFields.Add("RISTDOCNBR", "Valor_Documento");
            htReqFields.Add("RISTF_NAME", "Nome_Usuario");
            htReqFields.Add("RISTF_BIRTHDATE", "Data_Nascimento");
            htReqFields.Add("RISTF_NAMEMOTHER", "Nome_Mae_Usuario");
            htReqFields.Add("RISTF_DOCNBR2", "RG");

            // Example: "ADDRESS, RISTF_NAME" adds the six address fields, then " RISTF_NAME" is
            // trimmed and maps to NOME_USUARIO.
            foreach (string req in RequiredFields.Split(','))
            {
                if (req.ToUpper().Trim() == "ADDRESS")
                {
                    alRequiredFields.Add("ESTADO");
                    alRequiredFields.Add("CEP");
                    alRequiredFields.Add("CIDADE");
                    alRequiredFields.Add("DISTRITO");
                    alRequiredFields.Add("ENDERECO");
                    alRequiredFields.Add("NUMERO");
                    continue;
                }

                if (htReqFields.ContainsKey(req.Trim()))
                    if (htReqFields[req.Trim()] != null)
                        alRequiredFields.Add(htReqFields[req.Trim()].ToString().ToUpper());
            }
            #endregion

            #endregion
            try
            {
                #region "Processamento linha a linha..."

                foreach (string line in pDataFile.Lines)
                {
                    lineFormatError = 0;
                    // The cleaned text is what the parser reads, and it is also what appears in
                    // every error message for this line.
                    string inputLine = Field.CleanStringSpecialCharacters(line);
                    pTokenParser.SetLine(inputLine);

                    #region "Validações dos campos"
                    foreach (Token token in pTokenParser)
                    {
                        // A field counts as missing only when it is blank after trimming and its
                        // key is in the required list.
                        if (pTokenParser[token.Key].ToString().Trim().Length == 0 && alRequiredFields.Contains(token.Key))
                        {
                            alErrors.Add(FormatLogMessage(m_lineNumber.ToString(), lineIndex.ToString(), inputLine,
                                string.Format(Resources.Messages.RechargeInfo_ProcessFiles_ReqField, token.Key)));
                            m_lineNumber++;
                            lineFormatError++;
                        }
                    }
                    #region "CPF"
                    // The CPF check runs on every line, whether or not the document field was
                    // listed as required.
                    if (!Validation.CPF(pTokenParser["VALOR_Documento"].Trim()))
                    {
                        alErrors.Add(FormatLogMessage(m_lineNumber.ToString(), lineIndex.ToString(), inputLine, Messages.RechargeInfo_ProcessFiles_InvalidCPF));

                        lineFormatError++;
                        m_lineNumber++;
                    }

                    #endregion
                    #endregion

                    Transaction tran = null;
                    try
                    {
                        // Each line gets its own transaction, so a failing line is rolled back
                        // without affecting lines already committed.
                        tran = new Transaction(DataBase.Instance.CreateDatabase());
                        #region "Add Recharge Info"
                        location = string.Format(Messages.RechargeInfo_ProcessFiles_ErrorInLine, lineIndex);

                        RechargeInfo l_ri = new RechargeInfo();
                        l_ri.RISTF_NAME = Field.CleanField(pTokenParser["Nome_Usuario"].Trim());

                        DateTime birthDate;
                        if (pTokenParser["Data_Nascimento"].Trim().Length == 0)
                            birthDate = DateTime.MinValue;
                        else
                        {
                            location = string.Format(Messages.RechargeInfo_ProcessFiles_InvalidBirtDate, lineIndex);
                            string[] birthDateSplitted = pTokenParser["Data_Nascimento"].Trim().Split('/');
                            // The date is read as day/month/year, so "15/03/1980" becomes new
                            // DateTime(1980, 3, 15). A value without two slashes, or with
                            // non-numeric parts, throws. The per-line catch then logs the
                            // invalid-birth-date location set just above.
                            birthDate = new DateTime(int.Parse(birthDateSplitted[2]), int.Parse(birthDateSplitted[1]), int.Parse(birthDateSplitted[0]));
                            // Years before 1900 are logged as an error, but processing of the line
                            // continues so that other errors are also reported.
                            if (birthDate.Year < 1900)
                            {
                                alErrors.Add(FormatLogMessage(m_lineNumber.ToString(), lineIndex.ToString(), inputLine,
                                    Messages.RechargeInfo_ProcessFiles_BirtDate));
                                lineFormatError++;
                                m_lineNumber++;
                            }
                        }

                        l_ri.RISTF_BIRTHDATE = birthDate;

                        // The amount is taken as hundredths: "1250" becomes 12.50, and a blank
                        // field becomes 0.
                        l_ri.RI_QTYPERDAY = Convert.ToDecimal(pTokenParser["Valor_Uso_Diario"].Trim() == string.Empty ? "0" : pTokenParser["Valor_Uso_Diario"].Trim()) / 100;
                        l_ri.RISTF_HRID = pTokenParser["Matricula"].Trim();

                        l_ri.RISTF_NAMEMOTHER = Field.CleanField(pTokenParser["NOME_MAE_USUARIO"].Trim());
                        l_ri.documentType = RetornaEnumDocumento("CPF");
                        // The secondary document and its type are set only when RG has a value;
                        // otherwise both stay untouched.
                        if (pTokenParser["RG"].Trim().Length != 0)
                        {
                            l_ri._DT_ID2 = 1;
                            l_ri._RISTF_DOCNBR2 = pTokenParser["RG"].Trim();
                        }

                        // O documento primário é gravado em todos os casos; o documento secundário só quando houver informação no campo RG
                        // Obtém o CTE_ID e o UT_ID através do CD_ID
                        l_ri._CD_ID = Convert.ToDecimal(pTokenParser["CD_ID"].ToString());

                        // Both values are reset before the lookup so that a value from the
                        // previous line cannot carry over if the lookup leaves them unchanged.
                        l_cte_id = 0;
                        l_ut_id = 0;
                        GetCteIdUtIdByCdId(Convert.ToDecimal(pTokenParser["CD_ID"].ToString()).ToString(), ref l_cte_id, ref l_ut_id);

                        l_ri._CTE_ID = l_cte_id != 0 ? l_cte_id : 0;
                        l_ri.UT_ID = l_ut_id != 0 ? l_ut_id : 0;

                        l_ri.PRV_ID = pProviderId;

                        // The provider is loaded for every line only to copy its card type onto
                        // the record.
                        Provider l_prov = new Provider(pProviderId);

                        l_ri.RI_CARDTYPE = l_prov.PRV_CARDTYPE;

                        l_ri.RI_STATUS = RechargeInfoStatus.Active;

                        #region "Card"
                        if (pTokenParser["CARTAO"].Trim() != string.Empty)
                        {
                            //Insere o cartão na recarga
                            try
                            {
                                // If the card cannot be built from the given number, the card is
                                // cleared and the line is counted as an error, so it will be
                                // rolled back.
                                l_ri.Card = new Card(pTokenParser["CARTAO"].Trim());
                            }
                            catch
                            {
                                l_ri.Card = null;
                                alErrors.Add(FormatLogMessage(m_lineNumber.ToString(), lineIndex.ToString(), inputLine,
                                    string.Format(Resources.Messages.RechargeInfo_ProcessFiles_RechCard, lineIndex.ToString())));
                                m_lineNumber++;
                                lineFormatError++;
                            }
                        }
                        else
                            l_ri.Card = null;

                        #endregion
                        #region "Validar documento."
                        // Validation..
                        location = string.Format(Messages.RechargeInfo_ProcessFiles_ExistDoc, lineIndex);

                        #region "by = 6 (CPF)"
                        // Document-type code passed to the provider and user lookups below; the
                        // region label marks it as CPF.
                        decimal by = 6;

                        // A record with this document under the same provider and CD_ID is
                        // reported as an existing user. The check runs inside this line's
                        // transaction.
                        if (isRechargeInfoFromProvider(l_ri.PRV_ID, Convert.ToInt32(by), pTokenParser["VALOR_DOCUMENTO"].Trim(), tran, l_ri._CD_ID ))
                        {
                            location = string.Format(Messages.RechargeInfo_ProcessFiles_ExistUser, lineIndex);
                            alErrors.Add(FormatLogMessage(m_lineNumber.ToString(), lineIndex.ToString(), inputLine,
                                location));
                            m_lineNumber++;
                            lineFormatError++;
                        }

                        #region "Convertendo os dados informados para criar o cartão"
                        // When ValidateDocument returns false, the user is resolved through
                        // ExistsUser instead: by the masked card number if one was given,
                        // otherwise by CD_ID.
                        if (!l_ri.ValidateDocument(pTokenParser["VALOR_DOCUMENTO"].Trim(), 6))
                        {
                            string esticket = pTokenParser["CARTAO"].Trim();
                            if ((pTokenParser["CARTAO"].Trim() != string.Empty))
                            {
                                // Each Insert position counts the characters added before it:
                                // "1234567890123" becomes "12.34.56789012-3". A number shorter
                                // than 12 characters makes Insert throw, and the per-line catch
                                // logs it.
                                esticket = esticket.Insert(2, ".").Insert(5, ".").Insert(14, "-"); // máscara 
                                User.ExistsUserClass fd = User.ExistsUser(by, pTokenParser["VALOR_DOCUMENTO"].Trim(), pTokenParser["NOME_USUARIO"].Trim(), pTokenParser["NOME_MAE_USUARIO"].Trim(), birthDate, esticket);
                                // Only a RET of "OK" lets the card and user id be attached. Any
                                // other result appends ProcessValidate's text to the location and
                                // logs a document error.
                                if (fd.RET == "OK")
                                {
                                    try
                                    {
                                        // The card is rebuilt from the masked number, and the user
                                        // id is fetched with the name and mother's name that
                                        // ExistsUser returned rather than the file's values.
                                        l_ri.Card = new Card(esticket);
                                        l_ri.USR_ID = User.ReturnUserId(by, pTokenParser["VALOR_DOCUMENTO"].Trim(), fd.NAMEUSER, fd.NAMEMOTHER, birthDate, esticket);
                                    }
                                    catch
                                    {
                                        alErrors.Add(FormatLogMessage(m_lineNumber.ToString(), lineIndex.ToString(), inputLine,
                                             Resources.Messages.RechargeInfo_ProcessFiles_RechAdd));
                                        m_lineNumber++;
                                        lineFormatError++;
                                        l_ri.Card = null;
                                        l_ri.CardCode = "";
                                    }
                                }
                                else
                                {
                                    location += ProcessValidate(by, pTokenParser["VALOR_DOCUMENTO"].Trim(), pTokenParser["NOME_USUARIO"].Trim(), pTokenParser["NOME_MAE_USUARIO"].Trim(), birthDate);
                                    alErrors.Add(FormatLogMessage(m_lineNumber.ToString(), lineIndex.ToString(), inputLine, string.Format(Resources.Messages.RechargeInfo_ProcessFiles_DocError, location)));
                                    m_lineNumber++;
                                    lineFormatError++;
                                }
                            }
                            else
                            {
                                #region "Search person information inside web in order the generate ticket"
                                // Without a card number the lookup passes CD_ID instead, and on
                                // success only USR_ID is filled.
                                User.ExistsUserClass f = User.ExistsUser(by, pTokenParser["VALOR_DOCUMENTO"].Trim(), pTokenParser["NOME_USUARIO"].Trim(), pTokenParser["NOME_MAE_USUARIO"].Trim(), birthDate, "", pTokenParser["CD_ID"].ToString());
                                if (f.RET == "OK")
                                {
                                    #region "Add user"
                                    l_ri.USR_ID = User.ReturnUserId(by, pTokenParser["VALOR_DOCUMENTO"].Trim(), f.NAMEUSER, f.NAMEMOTHER, birthDate, "", pTokenParser["CD_ID"].ToString());

                                    #endregion
                                }
                                else
                                {
                                    location += ProcessValidate(by, pTokenParser["VALOR_DOCUMENTO"].Trim(), pTokenParser["NOME_USUARIO"].Trim(), pTokenParser["NOME_MAE_USUARIO"].Trim(), birthDate);
                                    alErrors.Add(FormatLogMessage(m_lineNumber.ToString(), lineIndex.ToString(), inputLine,
                                        string.Format(Resources.Messages.RechargeInfo_ProcessFiles_DocError, location)));
                                    m_lineNumber++;
                                    lineFormatError++;
                                }
                                #endregion

                            }

                        }

                        // The document number is stored whether or not any of the user lookups
                        // above succeeded.
                        l_ri.RISTF_DOCNBR = pTokenParser["VALOR_DOCUMENTO"].Trim();
                        #endregion
                        #endregion

                        #endregion
                        #endregion
                        #region "Add Address"
                        location = "PROCESSANDO ENDERECO - ERRO LINHA " + lineIndex;


                        l_ri.RISTF_ADDCOMP = pTokenParser["Complemento"].Trim();
                        l_ri.RISTF_ADDNBR = pTokenParser["Numero"].Trim();
                        l_ri.RISTF_ADDRESS = pTokenParser["Endereco"].Trim();
                        l_ri.RISTF_CITY = pTokenParser["Cidade"].Trim();
                        l_ri.RISTF_ST_CODE = pTokenParser["Estado"].Trim();
                        l_ri.RISTF_ZIP = pTokenParser["CEP"].Trim();
                        l_ri.RISTF_DISTRICT = pTokenParser["Distrito"].Trim();

                        #endregion
                        // A USR_ID of 0 means no earlier step matched a user. Then name, birth
                        // date, mother's name and document type are checked, and a match of either
                        // kind, with or without a document, is an error.
                        if (l_ri.USR_ID == 0)
                        {
                            User.ExistsUserClass f = User.CheckUserInfoOnAdd(l_ri.RISTF_NAME, l_ri.RISTF_BIRTHDATE, l_ri.RISTF_NAMEMOTHER, l_ri.documentType);
                            // The location is set to the existing-user message, which is also the
                            // argument formatted into that same message below.
                            location = Messages.RechargeInfo_ProcessFiles_ExistUser;

                            if (f.Result == User.ExistsUserResult.UserFoundWithDocument)
                            {
                                alErrors.Add(FormatLogMessage(m_lineNumber.ToString(), lineIndex.ToString(), inputLine,
                                    string.Format(Resources.Messages.RechargeInfo_ProcessFiles_ExistUser, location)));

                                m_lineNumber++;
                                lineFormatError++;
                            }
                            else if (f.Result == User.ExistsUserResult.UserFoundWithoutDocument)
                            {
                                alErrors.Add(FormatLogMessage(m_lineNumber.ToString(), lineIndex.ToString(), inputLine,
                                    string.Format(Resources.Messages.RechargeInfo_ProcessFiles_ExistUser, location)));

                                m_lineNumber++;
                                lineFormatError++;
                            }
                        }

                        location = Messages.RechargeInfo_ProcessFiles_RechAdd;

                        // Insert and card-generation status are done only for a line with no
                        // errors. Otherwise the rollback discards all work done through tran for
                        // this line.
                        if (lineFormatError == 0)
                        {
                            Add(l_ri, "APBSERVICO", tran);
                            RechargeInfoStaffs.UpdateStatusGenerationCard(tran, l_ri.RI_ID, RechargeInfoStaffs.StatusGenerationCard.Waiting, "APBSERVICO");
                        }

                        l_ri = null;

                        if (lineFormatError == 0)
                            tran.Commit();
                        else
                            tran.Rollback();
                    }
                    catch
                    {
                        // Any exception on this line is logged with the last location set, and the
                        // line's work is rolled back. lineFormatError is not incremented here, but
                        // the new entry in alErrors still fails the file.
                        tran.Rollback();
                        alErrors.Add(FormatLogMessage(m_lineNumber.ToString(), lineIndex.ToString(), inputLine, location));
                        m_lineNumber++;
                    }
                    finally
                    {
                        // Runs for every line, whether it was committed, rolled back or threw.
                        lineIndex++;

                    }
                }

                // The file outcome depends on the whole error list, including length errors from
                // the first loop. A clean file is moved to "DiretorioSucesso" and its upload is
                // marked "A".
                if (alErrors.Count == 0)
                {
                    location = Messages.RechargeInfo_ProcessFiles_MovFile;

                    File.Move(ConfigurationManager.AppSettings["Diretorio"] + "\\" + pFileName,
                        ConfigurationManager.AppSettings["DiretorioSucesso"] + "\\" + pFileName);

                    ProviderFileUpload l_pfu = new ProviderFileUpload();
                    l_pfu.PUP_ID = pPupId;
                    l_pfu.ChangeStatus("A");
                    l_pfu = null;
                }
                else
                {
                    // With any error, the upload is marked "E". The errors are written to a log
                    // file and to the database, then the file is moved to "DiretorioErro".
                    ProviderFileUpload l_pfu = new ProviderFileUpload();
                    l_pfu.PUP_ID = pPupId;
                    l_pfu.ChangeStatus("E");

                    l_pfu = null;

                    WriteLogError(pFileName, alErrors);
                    InsertLogErrorDB(pPupId, alErrors, pFileName);

                    try
                    {
                        File.Move(ConfigurationManager.AppSettings["Diretorio"] + "/" + pFileName,
                            ConfigurationManager.AppSettings["DiretorioErro"] + "/" + pFileName);
                    }
                    catch
                    {
                        // A failed move to the error folder is recorded with line "0" and no line
                        // text, since it belongs to no data line.
                        alErrors.Add(FormatLogMessage(m_lineNumber.ToString(), "0", string.Empty,
                            Messages.RechargeInfo_ProcessFiles_MovFileErr + location));
                        m_lineNumber++;
                    }
                }

                #endregion
            }
            catch (Exception e)
            {
                // Catches failures outside the per-line try, such as the move to the success
                // folder or a status change. They are reported through LogUploadMasterError with
                // the last location and the exception message.
                alErrors.Add(FormatLogMessage(m_lineNumber.ToString(), "0", string.Empty, location));
                m_lineNumber++;
                ProviderFileUpload.LogUploadMasterError(location + e.Message, pPupId, pFileName);
            }
        }
    }
}
