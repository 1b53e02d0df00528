/*
 * Imports a fixed-width personnel file into the database, one record per line, after a header
 * line. Each line is cut into named fields by a TokenSequence and checked field by field. Only
 * when every check passes is the line sent to the WADM_IMPORTPERSONNEL stored procedure, inside
 * its own transaction, which is committed or rolled back according to the procedure's result code.
 * Every failure, whether from a check, the procedure or an exception, is added to the shared
 * ProcessStatus log with a running sequence number. When all lines are done, an empty log sends
 * the file to the success directory; otherwise the upload is marked failed, the log is written out
 * and the file is moved to the error directory.
 */
using System;
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;
using CYREVIA.Framework.Text;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.Library.Interface;
using System.Data;
using System.Data.SqlClient;
using static CYREVIA.Mercury.DataObjects.Constants;
using System.IO;
using System.Configuration;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.Globalization;
using System.Globalization;
using CYREVIA.Framework.IO.Parser;
using CYREVIA.Framework.Math;
using System.Data.OracleClient;
using Token = CYREVIA.Mercury.Library.Base.Token;
using TokenSequence = CYREVIA.Mercury.Library.Base.TokenSequence;

namespace CYREVIA.Mercury.Library.Class
{
    public sealed partial class RechargeInfo : Mercury.Library.Base.Object
    {

        /// <summary>
        /// Processes the personnel layout. pDataFile holds the lines with the header still first.
        /// pPupId identifies the upload record whose status is changed and under which errors are
        /// stored. pFileName is the bare file name, joined to the configured directories for the
        /// final move. Lines committed earlier stay committed even when a later line fails and the
        /// file ends up in the error directory.
        /// </summary>
        private static void ProcessFile9002(FileReader pDataFile, decimal pProviderId, decimal pPupId, string pFileName)
        {
            // Field layout of one record, in file order. The widths add up to 506, the length
            // every data line must have. For example, CNPJ has width 14, NOME 90 and CPF 11.
            // Fields are looked up by these names below, so renaming a token means renaming every
            // lookup that uses it.
            TokenSequence ltTokens = new TokenSequence();
            ltTokens.Add(new Token("CNPJ", 14));
            ltTokens.Add(new Token("NOME", 90));
            ltTokens.Add(new Token("CPF", 11));
            // Single-character code that is later converted with Convert.ToInt32 for P_PRST_ID, so
            // any non-digit throws inside the per-line try and is logged as that line's error.
            ltTokens.Add(new Token("FUNCAO", 1));
            // Dates in this layout are eight characters in ddMMyyyy form, parsed with the
            // invariant culture; for example 05031990 parses to 5 March 1990.
            ltTokens.Add(new Token("DATA_ADMISSAO", 8));
            ltTokens.Add(new Token("RG", 14));
            ltTokens.Add(new Token("RG_EXPEDIDOR", 10));
            ltTokens.Add(new Token("RG_EMISSAO", 8));
            ltTokens.Add(new Token("CERTIDAO_NUMERO", 7));
            ltTokens.Add(new Token("CERTIDAO_FOLHA", 5));
            ltTokens.Add(new Token("CERTIDAO_LIVRO", 4));
            ltTokens.Add(new Token("CARTEIRA_TRABALHO", 10));
            ltTokens.Add(new Token("CARTEIRA_TRABALHO_SERIE", 6));
            ltTokens.Add(new Token("CARTEIRA_EMISSAO", 8));
            // Optional numeric code: a blank value is sent as DBNull, and a filled value must
            // convert to an integer for P_CS_ID.
            ltTokens.Add(new Token("ESTADO_CIVIL", 1));
            ltTokens.Add(new Token("SEXO", 1));
            ltTokens.Add(new Token("TIPO_LOGRADOURO", 10));
            ltTokens.Add(new Token("ENDERECO", 50));
            ltTokens.Add(new Token("NUMERO", 10));
            ltTokens.Add(new Token("COMPLEMENTO", 30));
            ltTokens.Add(new Token("BAIRRO", 30));
            ltTokens.Add(new Token("CEP", 8));
            ltTokens.Add(new Token("TELEFONE", 15));
            ltTokens.Add(new Token("DATA_NASCIMENTO", 8));
            ltTokens.Add(new Token("NOME_MAE", 60));
            ltTokens.Add(new Token("NOME_PAI", 60));
            // Only three characters wide, and converted to an integer for P_CIT_ID.
            ltTokens.Add(new Token("CIDADE", 3));
            // Photo path, required by the checks below and passed as P_USRPH_PATH with a
            // 300-character buffer.
            ltTokens.Add(new Token("FOTO", 24));

            // Scratch target for every TryParseExact; each parse overwrites it, and it is only
            // read straight after a successful parse.
            DateTime dtAux;
            // Shared state for the whole file. LineCount is the 1-based data-line number used in
            // log entries. Sequence numbers every log entry across the file. CountErrorCurrentLine
            // counts the errors of the line being processed. ErrorMessage holds the text that the
            // next log entry or catch will use.
            ProcessStatus lsStatus = new ProcessStatus();
            lsStatus.LineCount = 1;
            lsStatus.Sequence = 1;
            lsStatus.CountErrorCurrentLine = 0;
            lsStatus.ErrorMessage = String.Empty;

            // Drops the first line before any processing, which changes the caller's list. This
            // runs outside the try blocks, so an empty list makes RemoveAt throw straight to the
            // caller.
            pDataFile.Lines.RemoveAt(0); //remove header

            // Zero-based index over the data lines, used only by the length pre-check, since the
            // header is already gone.
            int lnIndex = 0;

            // Length pre-check over the raw lines before any parsing. A line flagged here is not
            // removed: it still goes through the validation loop below and may collect more
            // errors. Its log entry alone is enough to keep the file out of the success directory.
            foreach (string stBuffer in pDataFile.Lines)
            {
                // 506 is the sum of the token widths above; a line of 505 or 507 characters, for
                // example, is logged here with its index.
                if (stBuffer.Length != 506)
                {
                    lsStatus.LogError.Add(FormatLogMessage(lsStatus.Sequence.ToString(), lnIndex.ToString(), stBuffer, String.Format("Formato incorreto na linha {0}", lnIndex.ToString())));
                    lsStatus.Sequence++;
                }
                lnIndex++;
            }

            // The outer try covers the per-line loop and the final file handling. An exception
            // that reaches it is logged with whatever ErrorMessage was last set.
            try
            {
                foreach (string stBuffer in pDataFile.Lines)
                {
                    // Reset for each line so the counter reflects only the errors of the current
                    // record.
                    lsStatus.CountErrorCurrentLine = 0;
                    // Cleaning happens before the line is split into fields, so fields are read
                    // from the cleaned text, and the cleaned text is what appears in log entries.
                    lsStatus.Line = stBuffer.CleanStringSpecialCharacters();
                    ltTokens.SetLine(lsStatus.Line);
                    // Left null until all checks pass. This lets the catch below roll back only
                    // when a transaction was actually opened.
                    Transaction ltTransaction = null;
                    // Turns false on the first failed check, but checking continues. One line can
                    // therefore log several errors, each with its own Sequence number.
                    Boolean lbStatus = true;

                    try
                    {
                        // ErrorMessage is set before each check so that the log entry carries the
                        // right text. The format strings contain no placeholder, so String.Format
                        // returns the text unchanged.
                        lsStatus.ErrorMessage = String.Format("CNPJ inválido", lsStatus.LineCount);
                        // Validation.CNPJ receives the trimmed 14-character field; whether a blank
                        // value passes is decided by that method alone.
                        if (!Validation.CNPJ(ltTokens["CNPJ"].ToString().Trim()))
                        {
                            lsStatus.LogError.Add(FormatLogMessage(lsStatus.Sequence.ToString(), lsStatus.LineCount.ToString(), lsStatus.Line, lsStatus.ErrorMessage));
                            lsStatus.CountErrorCurrentLine++;
                            lsStatus.Sequence++;
                            lbStatus = false;
                        }

                        lsStatus.ErrorMessage = String.Format("Nome é obrigatório", lsStatus.LineCount);
                        // Required text fields are only checked for being non-blank after
                        // trimming; their content is not otherwise validated.
                        if (ltTokens["NOME"].ToString().Trim() == String.Empty)
                        {
                            lsStatus.LogError.Add(FormatLogMessage(lsStatus.Sequence.ToString(), lsStatus.LineCount.ToString(), lsStatus.Line, lsStatus.ErrorMessage));
                            lsStatus.CountErrorCurrentLine++;
                            lsStatus.Sequence++;
                            lbStatus = false;
                        }

                        lsStatus.ErrorMessage = String.Format("CPF inválido", lsStatus.LineCount);
                        // Same pattern as the CNPJ check: a failure logs the cleaned line with its
                        // LineCount, increments both counters and blocks the database call for
                        // this line.
                        if (!Validation.CPF(ltTokens["CPF"].ToString().Trim()))
                        {
                            lsStatus.LogError.Add(FormatLogMessage(lsStatus.Sequence.ToString(), lsStatus.LineCount.ToString(), lsStatus.Line, lsStatus.ErrorMessage));
                            lsStatus.CountErrorCurrentLine++;
                            lsStatus.Sequence++;
                            lbStatus = false;
                        }

                        lsStatus.ErrorMessage = String.Format("Função é obrigatório", lsStatus.LineCount);
                        // Only non-blank is checked here. Whether the code is numeric is found out
                        // later, when Convert.ToInt32 runs while the parameters are built.
                        if (ltTokens["FUNCAO"].ToString().Trim() == String.Empty)
                        {
                            lsStatus.LogError.Add(FormatLogMessage(lsStatus.Sequence.ToString(), lsStatus.LineCount.ToString(), lsStatus.Line, lsStatus.ErrorMessage));
                            lsStatus.CountErrorCurrentLine++;
                            lsStatus.Sequence++;
                            lbStatus = false;
                        }

                        lsStatus.ErrorMessage = String.Format("Sexo é obrigatório", lsStatus.LineCount);
                        // A non-numeric value passes this check and only fails later in
                        // Convert.ToInt32 for P_USR_GENDER, where the catch logs the exception
                        // text instead of this message.
                        if (ltTokens["SEXO"].ToString().Trim() == String.Empty)
                        {
                            lsStatus.LogError.Add(FormatLogMessage(lsStatus.Sequence.ToString(), lsStatus.LineCount.ToString(), lsStatus.Line, lsStatus.ErrorMessage));
                            lsStatus.CountErrorCurrentLine++;
                            lsStatus.Sequence++;
                            lbStatus = false;
                        }

                        lsStatus.ErrorMessage = String.Format("Tipo Logradouro é obrigatório", lsStatus.LineCount);
                        // Ten characters wide but converted to a 32-bit integer for P_AT_ID.
                        // Letters throw FormatException and values above 2147483647 throw
                        // OverflowException, both inside the per-line try.
                        if (ltTokens["TIPO_LOGRADOURO"].ToString().Trim() == String.Empty)
                        {
                            lsStatus.LogError.Add(FormatLogMessage(lsStatus.Sequence.ToString(), lsStatus.LineCount.ToString(), lsStatus.Line, lsStatus.ErrorMessage));
                            lsStatus.CountErrorCurrentLine++;
                            lsStatus.Sequence++;
                            lbStatus = false;
                        }

                        lsStatus.ErrorMessage = String.Format("Endereço é obrigatório", lsStatus.LineCount);
                        if (ltTokens["ENDERECO"].ToString().Trim() == String.Empty)
                        {
                            lsStatus.LogError.Add(FormatLogMessage(lsStatus.Sequence.ToString(), lsStatus.LineCount.ToString(), lsStatus.Line, lsStatus.ErrorMessage));
                            lsStatus.CountErrorCurrentLine++;
                            lsStatus.Sequence++;
                            lbStatus = false;
                        }

                        lsStatus.ErrorMessage = String.Format("Número do endereço é obrigatório", lsStatus.LineCount);
                        if (ltTokens["NUMERO"].ToString().Trim() == String.Empty)
                        {
                            lsStatus.LogError.Add(FormatLogMessage(lsStatus.Sequence.ToString(), lsStatus.LineCount.ToString(), lsStatus.Line, lsStatus.ErrorMessage));
                            lsStatus.CountErrorCurrentLine++;
                            lsStatus.Sequence++;
                            lbStatus = false;
                        }

                        lsStatus.ErrorMessage = String.Format("Bairro é obrigatório", lsStatus.LineCount);
                        if (ltTokens["BAIRRO"].ToString().Trim() == String.Empty)
                        {
                            lsStatus.LogError.Add(FormatLogMessage(lsStatus.Sequence.ToString(), lsStatus.LineCount.ToString(), lsStatus.Line, lsStatus.ErrorMessage));
                            lsStatus.CountErrorCurrentLine++;
                            lsStatus.Sequence++;
                            lbStatus = false;
                        }

                        lsStatus.ErrorMessage = String.Format("Município é obrigatório", lsStatus.LineCount);
                        // Because CIDADE is required here, a line that passes the checks never
                        // takes the DBNull branch used later for P_CIT_ID.
                        if (ltTokens["CIDADE"].ToString().Trim() == String.Empty)
                        {
                            lsStatus.LogError.Add(FormatLogMessage(lsStatus.Sequence.ToString(), lsStatus.LineCount.ToString(), lsStatus.Line, lsStatus.ErrorMessage));
                            lsStatus.CountErrorCurrentLine++;
                            lsStatus.Sequence++;
                            lbStatus = false;
                        }

                        lsStatus.ErrorMessage = String.Format("Caminho da foto é obrigatório", lsStatus.LineCount);
                        // Only presence is checked; the path itself is passed through without
                        // further validation.
                        if (ltTokens["FOTO"].ToString().Trim() == String.Empty)
                        {
                            lsStatus.LogError.Add(FormatLogMessage(lsStatus.Sequence.ToString(), lsStatus.LineCount.ToString(), lsStatus.Line, lsStatus.ErrorMessage));
                            lsStatus.CountErrorCurrentLine++;
                            lsStatus.Sequence++;
                            lbStatus = false;
                        }

                        lsStatus.ErrorMessage = String.Format("Data de admissão inválida", lsStatus.LineCount);
                        // Optional date: an empty field passes, and a filled one must parse
                        // exactly as ddMMyyyy. For example, 31022020 fails because February has no
                        // 31st, while 15012020 passes.
                        if (ltTokens["DATA_ADMISSAO"].ToString().Trim() != String.Empty && !DateTime.TryParseExact(ltTokens["DATA_ADMISSAO"].ToString().Trim(), "ddMMyyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out dtAux))
                        {
                            lsStatus.LogError.Add(FormatLogMessage(lsStatus.Sequence.ToString(), lsStatus.LineCount.ToString(), lsStatus.Line, lsStatus.ErrorMessage));
                            lsStatus.CountErrorCurrentLine++;
                            lsStatus.Sequence++;
                            lbStatus = false;
                        }

                        lsStatus.ErrorMessage = String.Format("Data de emissão do RG inválida", lsStatus.LineCount);
                        // Same optional rule, applied to the RG issue date.
                        if (ltTokens["RG_EMISSAO"].ToString().Trim() != String.Empty && !DateTime.TryParseExact(ltTokens["RG_EMISSAO"].ToString().Trim(), "ddMMyyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out dtAux))
                        {
                            lsStatus.LogError.Add(FormatLogMessage(lsStatus.Sequence.ToString(), lsStatus.LineCount.ToString(), lsStatus.Line, lsStatus.ErrorMessage));
                            lsStatus.CountErrorCurrentLine++;
                            lsStatus.Sequence++;
                            lbStatus = false;
                        }

                        lsStatus.ErrorMessage = String.Format("Data de emissão da carteira de trabalho inválida", lsStatus.LineCount);
                        // Same optional rule, applied to the work card issue date.
                        if (ltTokens["CARTEIRA_EMISSAO"].ToString().Trim() != String.Empty && !DateTime.TryParseExact(ltTokens["CARTEIRA_EMISSAO"].ToString().Trim(), "ddMMyyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out dtAux))
                        {
                            lsStatus.LogError.Add(FormatLogMessage(lsStatus.Sequence.ToString(), lsStatus.LineCount.ToString(), lsStatus.Line, lsStatus.ErrorMessage));
                            lsStatus.CountErrorCurrentLine++;
                            lsStatus.Sequence++;
                            lbStatus = false;
                        }

                        lsStatus.ErrorMessage = String.Format("Data de nascimento inválida", lsStatus.LineCount);
                        // The birth date has no empty exemption, because a blank field fails
                        // TryParseExact and is logged. This makes the date mandatory.
                        if (!DateTime.TryParseExact(ltTokens["DATA_NASCIMENTO"].ToString().Trim(), "ddMMyyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out dtAux))
                        {
                            lsStatus.LogError.Add(FormatLogMessage(lsStatus.Sequence.ToString(), lsStatus.LineCount.ToString(), lsStatus.Line, lsStatus.ErrorMessage));
                            lsStatus.CountErrorCurrentLine++;
                            lsStatus.Sequence++;
                            lbStatus = false;
                        }

                        // The database is used only when every check above passed for this line.
                        if (lbStatus)
                        {
                            // Each valid line gets its own transaction, so a commit here is
                            // permanent even if a later line fails.
                            ltTransaction = new Transaction(DataBase.Instance.CreateDatabase());
                            List<IDataParameter> ltParameters = new List<IDataParameter>();
                            SqlQuery ltSqlQuery = null;
                            // Initial value of the P_USR_ID output parameter. Only P_RESULT and
                            // P_RESULT_MSG are read back after the call.
                            Decimal lnUsrId = 0;

                            // Parameters are bound by name but two of them are read back by
                            // position below. P_RESULT must therefore stay second and P_RESULT_MSG
                            // third in the order they are added.
                            ltSqlQuery = new SqlQuery(ltTransaction, "WADM_IMPORTPERSONNEL");
                            IDataParameter lpParameter;

                            lpParameter = ltSqlQuery.DataBase.CreateParameter();
                            ((OracleParameter)lpParameter).OracleType = OracleType.UInt32;
                            // A fixed version string is sent on every call, ahead of the output
                            // parameters.
                            lpParameter.ParameterName = "P_PROC_VERSION";
                            lpParameter.Direction = ParameterDirection.Input;
                            lpParameter.Value = "23001";
                            ltParameters.Add(lpParameter);

                            lpParameter = ltSqlQuery.DataBase.CreateParameter();
                            ((OracleParameter)lpParameter).OracleType = OracleType.Int32;
                            // Result code returned by the procedure; zero leads to a commit, and
                            // any other value to a logged error and a rollback.
                            lpParameter.ParameterName = "P_RESULT";
                            lpParameter.Direction = ParameterDirection.Output;
                            lpParameter.Value = 0;
                            ltParameters.Add(lpParameter);

                            lpParameter = ltSqlQuery.DataBase.CreateParameter();
                            ((OracleParameter)lpParameter).OracleType = OracleType.VarChar;
                            ((OracleParameter)lpParameter).Size = 3000;
                            // Message returned by the procedure, logged as the line's error when
                            // the result code is non-zero; its buffer is 3000 characters.
                            lpParameter.ParameterName = "P_RESULT_MSG";
                            lpParameter.Direction = ParameterDirection.Output;
                            lpParameter.Value = String.Empty;
                            ltParameters.Add(lpParameter);

                            lpParameter = ltSqlQuery.DataBase.CreateParameter();
                            ((OracleParameter)lpParameter).OracleType = OracleType.Number;
                            lpParameter.ParameterName = "P_USR_ID";
                            lpParameter.Direction = ParameterDirection.Output;
                            lpParameter.Value = lnUsrId;
                            ltParameters.Add(lpParameter);

                            lpParameter = ltSqlQuery.DataBase.CreateParameter();
                            ((OracleParameter)lpParameter).OracleType = OracleType.VarChar;
                            ((OracleParameter)lpParameter).Size = 100;
                            lpParameter.ParameterName = "P_CNPJ";
                            lpParameter.Direction = ParameterDirection.Input;
                            // Text fields are passed trimmed, so the padding of the fixed-width
                            // layout never reaches the database.
                            lpParameter.Value = ltTokens["CNPJ"].ToString().Trim();
                            ltParameters.Add(lpParameter);

                            lpParameter = ltSqlQuery.DataBase.CreateParameter();
                            ((OracleParameter)lpParameter).OracleType = OracleType.VarChar;
                            ((OracleParameter)lpParameter).Size = 300;
                            lpParameter.ParameterName = "P_USR_NAME";
                            lpParameter.Direction = ParameterDirection.Input;
                            lpParameter.Value = ltTokens["NOME"].ToString().Trim();
                            ltParameters.Add(lpParameter);

                            lpParameter = ltSqlQuery.DataBase.CreateParameter();
                            ((OracleParameter)lpParameter).OracleType = OracleType.VarChar;
                            ((OracleParameter)lpParameter).Size = 100;
                            lpParameter.ParameterName = "P_USRDOC_CPF";
                            lpParameter.Direction = ParameterDirection.Input;
                            lpParameter.Value = ltTokens["CPF"].ToString().Trim();
                            ltParameters.Add(lpParameter);

                            lpParameter = ltSqlQuery.DataBase.CreateParameter();
                            ((OracleParameter)lpParameter).OracleType = OracleType.Number;
                            lpParameter.ParameterName = "P_PRST_ID";
                            lpParameter.Direction = ParameterDirection.Input;
                            // Throws FormatException for a non-numeric code. The catch below then
                            // rolls back the open transaction and logs the exception text for this
                            // line.
                            lpParameter.Value = Convert.ToInt32(ltTokens["FUNCAO"].ToString().Trim());
                            ltParameters.Add(lpParameter);

                            lpParameter = ltSqlQuery.DataBase.CreateParameter();
                            ((OracleParameter)lpParameter).OracleType = OracleType.DateTime;
                            lpParameter.ParameterName = "P_PRS_DTACTIVE";
                            lpParameter.Direction = ParameterDirection.Input;
                            // The date was already validated above. A failed parse here can only
                            // come from an empty field, which is sent as DBNull.
                            if (DateTime.TryParseExact(ltTokens["DATA_ADMISSAO"].ToString().Trim(), "ddMMyyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out dtAux))
                                lpParameter.Value = dtAux;
                            else
                                lpParameter.Value = DBNull.Value;
                            ltParameters.Add(lpParameter);

                            lpParameter = ltSqlQuery.DataBase.CreateParameter();
                            ((OracleParameter)lpParameter).OracleType = OracleType.VarChar;
                            ((OracleParameter)lpParameter).Size = 100;
                            lpParameter.ParameterName = "P_USRDOC_RG";
                            lpParameter.Direction = ParameterDirection.Input;
                            lpParameter.Value = ltTokens["RG"].ToString().Trim();
                            ltParameters.Add(lpParameter);

                            lpParameter = ltSqlQuery.DataBase.CreateParameter();
                            ((OracleParameter)lpParameter).OracleType = OracleType.VarChar;
                            ((OracleParameter)lpParameter).Size = 100;
                            lpParameter.ParameterName = "P_USRDOC_INSTITUTION";
                            lpParameter.Direction = ParameterDirection.Input;
                            lpParameter.Value = ltTokens["RG_EXPEDIDOR"].ToString().Trim();
                            ltParameters.Add(lpParameter);

                            lpParameter = ltSqlQuery.DataBase.CreateParameter();
                            ((OracleParameter)lpParameter).OracleType = OracleType.DateTime;
                            lpParameter.ParameterName = "P_USRDOC_EMISSION";
                            lpParameter.Direction = ParameterDirection.Input;
                            // As with the admission date, the earlier check leaves only an empty
                            // field to fall into the DBNull branch.
                            if (DateTime.TryParseExact(ltTokens["RG_EMISSAO"].ToString().Trim(), "ddMMyyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out dtAux))
                                lpParameter.Value = dtAux;
                            else
                                lpParameter.Value = DBNull.Value;
                            ltParameters.Add(lpParameter);

                            lpParameter = ltSqlQuery.DataBase.CreateParameter();
                            ((OracleParameter)lpParameter).OracleType = OracleType.VarChar;
                            ((OracleParameter)lpParameter).Size = 100;
                            lpParameter.ParameterName = "P_USRDOC_CERTIFICATE";
                            lpParameter.Direction = ParameterDirection.Input;
                            lpParameter.Value = ltTokens["CERTIDAO_NUMERO"].ToString().Trim();
                            ltParameters.Add(lpParameter);

                            lpParameter = ltSqlQuery.DataBase.CreateParameter();
                            ((OracleParameter)lpParameter).OracleType = OracleType.VarChar;
                            ((OracleParameter)lpParameter).Size = 100;
                            lpParameter.ParameterName = "P_USRDOC_FOLHA";
                            lpParameter.Direction = ParameterDirection.Input;
                            lpParameter.Value = ltTokens["CERTIDAO_FOLHA"].ToString().Trim();
                            ltParameters.Add(lpParameter);

                            lpParameter = ltSqlQuery.DataBase.CreateParameter();
                            ((OracleParameter)lpParameter).OracleType = OracleType.VarChar;
                            ((OracleParameter)lpParameter).Size = 100;
                            lpParameter.ParameterName = "P_USRDOC_LIVRO";
                            lpParameter.Direction = ParameterDirection.Input;
                            lpParameter.Value = ltTokens["CERTIDAO_LIVRO"].ToString().Trim();
                            ltParameters.Add(lpParameter);

                            lpParameter = ltSqlQuery.DataBase.CreateParameter();
                            ((OracleParameter)lpParameter).OracleType = OracleType.VarChar;
                            ((OracleParameter)lpParameter).Size = 100;
                            lpParameter.ParameterName = "P_USRDOC_WORKCARD";
                            lpParameter.Direction = ParameterDirection.Input;
                            lpParameter.Value = ltTokens["CARTEIRA_TRABALHO"].ToString().Trim();
                            ltParameters.Add(lpParameter);

                            lpParameter = ltSqlQuery.DataBase.CreateParameter();
                            ((OracleParameter)lpParameter).OracleType = OracleType.VarChar;
                            ((OracleParameter)lpParameter).Size = 100;
                            lpParameter.ParameterName = "P_USRDOC_COMPLEMENT";
                            lpParameter.Direction = ParameterDirection.Input;
                            lpParameter.Value = ltTokens["CARTEIRA_TRABALHO_SERIE"].ToString().Trim();
                            ltParameters.Add(lpParameter);

                            lpParameter = ltSqlQuery.DataBase.CreateParameter();
                            ((OracleParameter)lpParameter).OracleType = OracleType.DateTime;
                            ((OracleParameter)lpParameter).Size = 100;
                            lpParameter.ParameterName = "P_USRDOC_WORKCARD_EMISSION";
                            lpParameter.Direction = ParameterDirection.Input;
                            // Same rule for the work card issue date: either a valid parsed date
                            // or DBNull for a blank field.
                            if (DateTime.TryParseExact(ltTokens["CARTEIRA_EMISSAO"].ToString().Trim(), "ddMMyyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out dtAux))
                                lpParameter.Value = dtAux;
                            else
                                lpParameter.Value = DBNull.Value;
                            ltParameters.Add(lpParameter);


                            lpParameter = ltSqlQuery.DataBase.CreateParameter();
                            ((OracleParameter)lpParameter).OracleType = OracleType.Number;
                            lpParameter.ParameterName = "P_CS_ID";
                            lpParameter.Direction = ParameterDirection.Input;
                            // Marital status is optional: a blank value becomes DBNull, and a
                            // filled value must convert to an integer or the line fails in the
                            // catch.
                            if (ltTokens["ESTADO_CIVIL"].ToString().Trim() != String.Empty)
                                lpParameter.Value = Convert.ToInt32(ltTokens["ESTADO_CIVIL"].ToString().Trim());
                            else
                                lpParameter.Value = DBNull.Value;
                            ltParameters.Add(lpParameter);

                            lpParameter = ltSqlQuery.DataBase.CreateParameter();
                            ((OracleParameter)lpParameter).OracleType = OracleType.Number;
                            lpParameter.ParameterName = "P_USR_GENDER";
                            lpParameter.Direction = ParameterDirection.Input;
                            // SEXO is required, so it is converted without a blank test; a
                            // non-digit still throws here.
                            lpParameter.Value = Convert.ToInt32(ltTokens["SEXO"].ToString().Trim());
                            ltParameters.Add(lpParameter);

                            lpParameter = ltSqlQuery.DataBase.CreateParameter();
                            ((OracleParameter)lpParameter).OracleType = OracleType.Number;
                            lpParameter.ParameterName = "P_AT_ID";
                            lpParameter.Direction = ParameterDirection.Input;
                            lpParameter.Value = Convert.ToInt32(ltTokens["TIPO_LOGRADOURO"].ToString().Trim());
                            ltParameters.Add(lpParameter);

                            lpParameter = ltSqlQuery.DataBase.CreateParameter();
                            ((OracleParameter)lpParameter).OracleType = OracleType.VarChar;
                            ((OracleParameter)lpParameter).Size = 100;
                            lpParameter.ParameterName = "P_USRADD_ADDRESS";
                            lpParameter.Direction = ParameterDirection.Input;
                            lpParameter.Value = ltTokens["ENDERECO"].ToString().Trim();
                            ltParameters.Add(lpParameter);

                            lpParameter = ltSqlQuery.DataBase.CreateParameter();
                            ((OracleParameter)lpParameter).OracleType = OracleType.VarChar;
                            ((OracleParameter)lpParameter).Size = 100;
                            lpParameter.ParameterName = "P_USRADD_ADDNBR";
                            lpParameter.Direction = ParameterDirection.Input;
                            lpParameter.Value = ltTokens["NUMERO"].ToString().Trim();
                            ltParameters.Add(lpParameter);

                            lpParameter = ltSqlQuery.DataBase.CreateParameter();
                            ((OracleParameter)lpParameter).OracleType = OracleType.VarChar;
                            ((OracleParameter)lpParameter).Size = 100;
                            lpParameter.ParameterName = "P_USRADD_ADDCOMP";
                            lpParameter.Direction = ParameterDirection.Input;
                            lpParameter.Value = ltTokens["COMPLEMENTO"].ToString().Trim();
                            ltParameters.Add(lpParameter);

                            lpParameter = ltSqlQuery.DataBase.CreateParameter();
                            ((OracleParameter)lpParameter).OracleType = OracleType.VarChar;
                            ((OracleParameter)lpParameter).Size = 100;
                            lpParameter.ParameterName = "P_USRADD_DISTRICT";
                            lpParameter.Direction = ParameterDirection.Input;
                            lpParameter.Value = ltTokens["BAIRRO"].ToString().Trim();
                            ltParameters.Add(lpParameter);

                            lpParameter = ltSqlQuery.DataBase.CreateParameter();
                            ((OracleParameter)lpParameter).OracleType = OracleType.VarChar;
                            ((OracleParameter)lpParameter).Size = 100;
                            lpParameter.ParameterName = "P_USRADD_ZIP";
                            lpParameter.Direction = ParameterDirection.Input;
                            lpParameter.Value = ltTokens["CEP"].ToString().Trim();
                            ltParameters.Add(lpParameter);

                            lpParameter = ltSqlQuery.DataBase.CreateParameter();
                            ((OracleParameter)lpParameter).OracleType = OracleType.VarChar;
                            ((OracleParameter)lpParameter).Size = 100;
                            // The same TELEFONE field is passed as both P_USRTEL_AREACODE and
                            // P_USRTEL_NUMBER, because the layout has no separate area code field.
                            lpParameter.ParameterName = "P_USRTEL_AREACODE";
                            lpParameter.Direction = ParameterDirection.Input;
                            lpParameter.Value = ltTokens["TELEFONE"].ToString().Trim();
                            ltParameters.Add(lpParameter);

                            lpParameter = ltSqlQuery.DataBase.CreateParameter();
                            ((OracleParameter)lpParameter).OracleType = OracleType.VarChar;
                            ((OracleParameter)lpParameter).Size = 100;
                            lpParameter.ParameterName = "P_USRTEL_NUMBER";
                            lpParameter.Direction = ParameterDirection.Input;
                            lpParameter.Value = ltTokens["TELEFONE"].ToString().Trim();
                            ltParameters.Add(lpParameter);

                            lpParameter = ltSqlQuery.DataBase.CreateParameter();
                            ((OracleParameter)lpParameter).OracleType = OracleType.DateTime;
                            lpParameter.ParameterName = "P_USR_BIRTHDATE";
                            lpParameter.Direction = ParameterDirection.Input;
                            // The birth date passed the mandatory check before this point, so for
                            // a line that reaches here the parsed value is the one sent.
                            if (DateTime.TryParseExact(ltTokens["DATA_NASCIMENTO"].ToString().Trim(), "ddMMyyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out dtAux))
                                lpParameter.Value = dtAux;
                            else
                                lpParameter.Value = DBNull.Value;
                            ltParameters.Add(lpParameter);

                            lpParameter = ltSqlQuery.DataBase.CreateParameter();
                            ((OracleParameter)lpParameter).OracleType = OracleType.VarChar;
                            ((OracleParameter)lpParameter).Size = 100;
                            lpParameter.ParameterName = "P_USR_NAMEMOTHER";
                            lpParameter.Direction = ParameterDirection.Input;
                            lpParameter.Value = ltTokens["NOME_MAE"].ToString().Trim();
                            ltParameters.Add(lpParameter);

                            lpParameter = ltSqlQuery.DataBase.CreateParameter();
                            ((OracleParameter)lpParameter).OracleType = OracleType.VarChar;
                            ((OracleParameter)lpParameter).Size = 100;
                            lpParameter.ParameterName = "P_USR_NAMEFATHER";
                            lpParameter.Direction = ParameterDirection.Input;
                            lpParameter.Value = ltTokens["NOME_PAI"].ToString().Trim();
                            ltParameters.Add(lpParameter);

                            lpParameter = ltSqlQuery.DataBase.CreateParameter();
                            ((OracleParameter)lpParameter).OracleType = OracleType.Number;
                            lpParameter.ParameterName = "P_CIT_ID";
                            lpParameter.Direction = ParameterDirection.Input;
                            // The blank test mirrors the optional fields, but the required-field
                            // check above has already ensured CIDADE is filled.
                            if (ltTokens["CIDADE"].ToString().Trim() != String.Empty)
                                lpParameter.Value = Convert.ToInt32(ltTokens["CIDADE"].ToString().Trim());
                            else
                                lpParameter.Value = DBNull.Value;
                            ltParameters.Add(lpParameter);

                            lpParameter = ltSqlQuery.DataBase.CreateParameter();
                            ((OracleParameter)lpParameter).OracleType = OracleType.VarChar;
                            ((OracleParameter)lpParameter).Size = 300;
                            lpParameter.ParameterName = "P_USRPH_PATH";
                            lpParameter.Direction = ParameterDirection.Input;
                            lpParameter.Value = ltTokens["FOTO"].ToString().Trim();
                            ltParameters.Add(lpParameter);

                            // All parameters are attached at once after building, in the list
                            // order that the positional reads below depend on.
                            ltSqlQuery.Parameters.AddRange(ltParameters);
                            // Runs the procedure inside the line's transaction. Any database
                            // exception goes to the per-line catch, which rolls back.
                            ltSqlQuery.ExecuteNonQueryProc();

                            // Reads P_RESULT by position (index 1). A returned 0 commits, while
                            // any other value, such as 1, logs and rolls back.
                            decimal lnResult = Convert.ToInt32(ltSqlQuery.Parameters[1].Value);

                            if (lnResult == 0)
                            {
                                ltTransaction.Commit();
                            }
                            else
                            {
                                // P_RESULT_MSG, at index 2, becomes the logged error text for the
                                // line.
                                lsStatus.ErrorMessage = ltSqlQuery.Parameters[2].Value.ToString();
                                lsStatus.LogError.Add(FormatLogMessage(lsStatus.Sequence.ToString(), lsStatus.LineCount.ToString(), lsStatus.Line, lsStatus.ErrorMessage));
                                lsStatus.CountErrorCurrentLine++;
                                lsStatus.Sequence++;

                                // The rollback comes after logging, so whatever the procedure
                                // wrote for this line is discarded.
                                ltTransaction.Rollback();
                            }
                        }
                    }
                    catch (Exception erro)
                    {
                        // The transaction is null when the exception came before the database work
                        // began. The exception text replaces the check message in the log.
                        if (ltTransaction != null)
                            ltTransaction.Rollback();

                        lsStatus.ErrorMessage = erro.Message;
                        lsStatus.LogError.Add(FormatLogMessage(lsStatus.Sequence.ToString(), lsStatus.LineCount.ToString(), lsStatus.Line, lsStatus.ErrorMessage));
                        lsStatus.CountErrorCurrentLine++;
                        lsStatus.Sequence++;
                    }
                    // Incremented for every line, whether it succeeded or not, so LineCount stays
                    // equal to the data-line number in later log entries.
                    lsStatus.LineCount++;
                }

                // Success requires an empty log over the whole file, including the length
                // pre-check, so a single bad line sends the entire file to the error path.
                if (lsStatus.LogError.Count == 0)
                {
                    // Set before the move so that, if File.Move throws, the outer catch logs this
                    // message.
                    lsStatus.ErrorMessage = "Erro ao tentar mover o arquivo";
                    // Both paths come from the Diretorio and DiretorioSucesso settings, joined
                    // with a backslash. File.Move throws if the destination file already exists.
                    System.IO.File.Move(String.Concat(ConfigurationManager.AppSettings["Diretorio"], @"\", pFileName), String.Concat(ConfigurationManager.AppSettings["DiretorioSucesso"], @"\", pFileName));

                    ProviderFileUpload ltProviderFileUpload;
                    ltProviderFileUpload = new ProviderFileUpload();
                    ltProviderFileUpload.PUP_ID = pPupId;
                    // The status changes only after a successful move; a failed move skips this
                    // and goes to the outer catch.
                    ltProviderFileUpload.ChangeStatus("A"); //SUCCESS
                    ltProviderFileUpload = null;
                }
                else
                {
                    ProviderFileUpload ltProviderFileUpload;
                    ltProviderFileUpload = new ProviderFileUpload();
                    ltProviderFileUpload.PUP_ID = pPupId;
                    // The status is set before the logs are written. A failure in WriteLogError or
                    // InsertLogErrorDB therefore still leaves the upload marked as failed while
                    // the exception reaches the outer catch.
                    ltProviderFileUpload.ChangeStatus("E"); //ERROR
                    ltProviderFileUpload = null;

                    // The accumulated log is written both to a file and to the database for this
                    // upload, before the file is moved.
                    WriteLogError(pFileName, lsStatus.LogError);
                    InsertLogErrorDB(pPupId, lsStatus.LogError, pFileName);
                    try
                    {
                        // On the error path, both paths come from the Diretorio and DiretorioErro
                        // settings, joined with a forward slash.
                        System.IO.File.Move(String.Concat(ConfigurationManager.AppSettings["Diretorio"], "/", pFileName), String.Concat(ConfigurationManager.AppSettings["DiretorioErro"], "/", pFileName));
                    }
                    catch
                    {
                        // A failed move is recorded in the in-memory log rather than thrown.
                        // ErrorMessage here still holds the last message set while processing
                        // lines.
                        lsStatus.LogError.Add(FormatLogMessage(lsStatus.Sequence.ToString(), "0", string.Empty, String.Concat("Erro ao tentar mover o arquivo", lsStatus.ErrorMessage)));
                        lsStatus.Sequence++;
                    }
                }
            }
            catch (Exception erro)
            {
                // ErrorMessage holds the text set just before the failing step, for instance the
                // move message from the success branch.
                lsStatus.LogError.Add(FormatLogMessage(lsStatus.Sequence.ToString(), "0", string.Empty, lsStatus.ErrorMessage));
                lsStatus.Sequence++;
                // Reports the failure for the whole upload, combining the last status message with
                // the exception text.
                ProviderFileUpload.LogUploadMasterError(lsStatus.ErrorMessage + erro.Message, pPupId, pFileName);
            }
        }
    }
}
