/*
 * Imports pipe-delimited upload files into Oracle through stored procedures, with one procedure
 * call per data line. ProcessFile9005 sends participant records (MATRICULA, NOME, CPF, RG, FUNCAO,
 * COD_ENTIDADE and two dates) to WADM_IMPORTPERSONNELV2. ProcessFile9006 sends a name and a use
 * limit, plus default IDs read from a setting, to WADM_IMPORTUSERSERVICE. Both methods drop the
 * header, scan every line for the expected field count, then reread each line, check the required
 * fields and call the procedure in a transaction of its own, committing when P_RESULT is 0 and
 * rolling back otherwise. Every problem goes into the shared ProcessStatus log; an empty log moves
 * the file to the success directory with status A, otherwise status E is set, the log is written
 * and the file moves to the error directory.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.OracleClient;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using CYREVIA.Framework.DataBase;
using CYREVIA.Framework.Text;
using CYREVIA.Framework.Math;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.Utility;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Object = CYREVIA.Mercury.Library.Base.Object;

namespace CYREVIA.Mercury.Library.Class
{
    public sealed partial class RechargeInfo : Object
    {
        #region ProcessFile9005 - Implant Participant

        /// <summary>
        /// Imports one participant file. pDataFile must still hold its header as the first line,
        /// since that line is removed without a check. pFileName is the bare file name, combined
        /// with the Diretorio setting to find the file. Each data line is committed or rolled back
        /// on its own, so a file marked E can still leave its good lines in the database.
        /// </summary>
        private static void ProcessFile9005(FileReader pDataFile, decimal pProviderId, decimal pPupId
            , string pFileName)
        {
            #region Settings variables

            // Current File Line Data
            Hashtable lCurrentLineValues = new Hashtable();

            // Add Columns map
            lCurrentLineValues.Add("MATRICULA", "P_PRS_HRID");
            // Keys are the file's column names; the initial values are procedure parameter names.
            // If no line ever has the right field count, these strings stay as the values the
            // checks below read.
            lCurrentLineValues.Add("NOME", "P_USR_NAME");
            lCurrentLineValues.Add("CPF", "P_USRDOC_CPF");
            lCurrentLineValues.Add("RG", "P_USRDOC_RG");
            lCurrentLineValues.Add("FUNCAO", "P_USR_COMMENT");
            lCurrentLineValues.Add("COD_ENTIDADE", "P_TP_ID");

            // Remove unused columns in V2
            lCurrentLineValues.Remove("TIPO_DE_CARTAO");
            // Hashtable.Remove on a key that is not present does nothing, so these removals leave
            // the table as it is. Those keys appear only later, through indexer assignment, when a
            // 15-field line is read.
            lCurrentLineValues.Remove("DOCIDO_DO_PERIODO");
            lCurrentLineValues.Remove("DEBITO_MAXIMO");
            // Add throws ArgumentException on a duplicate key, so each name can be added only once
            // here; indexer assignment further down has no such limit.
            lCurrentLineValues.Add("DATA_NASCIMENTO", "P_USR_BIRTHDATE");
            lCurrentLineValues.Add("DATA_VALIDADE", "P_CIAPP_VALENDATE");
            lCurrentLineValues.Remove("FLAG_PRINCIPAL");
            lCurrentLineValues.Remove("PRIORIDADE");
            lCurrentLineValues.Remove("TIPO_AREA");
            lCurrentLineValues.Remove("USA_CCM");

            // Shared progress state for the whole file: LineCount is the file line number shown in
            // log entries, Sequence numbers each log entry, CountErrorCurrentLine counts errors on
            // the current line, and ErrorMessage holds the text the next failure logs, including
            // in the outer catch.
            var lPS = new ProcessStatus
                {
                    LineCount = 1,
                    Sequence = 1,
                    CountErrorCurrentLine = 0,
                    ErrorMessage = string.Empty
                };

            // Drops the header before both passes. This runs outside the try, so anything it
            // throws reaches the caller instead of being logged.
            pDataFile.Lines.RemoveAt(0);
            int line = 0;

            // Positional layout of a data line: field i of the split line is stored under
            // colNames[i] in the second pass, so this order must match the file.
            string[] colNames = new string[] {    "MATRICULA"
                                                , "NOME"
                                                , "CPF"
                                                , "RG"
                                                , "FUNCAO"
                                                , "COD_ENTIDADE"
                                                , "TIPO_DE_CARTAO"
                                                , "DOCIDO_DO_PERIODO"
                                                , "DEBITO_MAXIMO"
                                                , "DATA_NASCIMENTO"
                                                , "DATA_VALIDADE"
                                                , "FLAG_PRINCIPAL"
                                                , "PRIORIDADE"
                                                , "TIPO_AREA"
                                                , "USA_CCM" };
            // First pass over every line: a line with exactly 15 fields is copied into the
            // hashtable, and any other count adds log entries. Those entries alone make LogError
            // non-empty, so one malformed line sends the whole file down the error branch at the
            // end, even when every other line imports.
            foreach (var line_ in pDataFile.Lines)
            {
                string[] linestring = line_.Split('|');
                if (linestring.Length == 15)
                {
                    lCurrentLineValues["MATRICULA"] = linestring[0];
                    lCurrentLineValues["NOME"] = linestring[1];
                    lCurrentLineValues["CPF"] = linestring[2];
                    lCurrentLineValues["RG"] = linestring[3];
                    lCurrentLineValues["FUNCAO"] = linestring[4];
                    lCurrentLineValues["COD_ENTIDADE"] = linestring[5];
                    lCurrentLineValues["TIPO_DE_CARTAO"] = linestring[6];
                    lCurrentLineValues["DOCIDO_DO_PERIODO"] = linestring[7];
                    lCurrentLineValues["DEBITO_MAXIMO"] = linestring[8];
                    lCurrentLineValues["DATA_NASCIMENTO"] = linestring[9];
                    lCurrentLineValues["DATA_VALIDADE"] = linestring[10];
                    lCurrentLineValues["FLAG_PRINCIPAL"] = linestring[11];
                    lCurrentLineValues["PRIORIDADE"] = linestring[12];
                    lCurrentLineValues["TIPO_AREA"] = linestring[13];
                    lCurrentLineValues["USA_CCM"] = linestring[14];
                }
                else
                {
                    foreach (string col in colNames)
                    {
                        if (!linestring.Equals(col))
                        {
                            lPS.LogError.Add(FormatLogMessage(lPS.Sequence.ToString(),
                                line.ToString(), line_, string.Format("Formato incorreto na linha {0}", line.ToString())));
                            lPS.Sequence += 1;
                        }
                    }
                }
            }

            // LineCount starts at 1 for the removed header, so this step makes the first data line
            // log as 2, matching its place in the uploaded file; the third data line, for example,
            // logs as 4.
            lPS.LineCount += 1;

            #endregion
            #region Loop lines

            // The outer try covers both the line loop and the final file moves. Its catch logs
            // whatever ErrorMessage was set last, which is why ErrorMessage is assigned just
            // before the success move.
            try
            {
                foreach (string line_ in pDataFile.Lines)
                {
                    // Reset so that it counts only this line's errors.
                    lPS.CountErrorCurrentLine = 0;

                    // Log entries show this cleaned text, while the split below still works on the
                    // raw line.
                    lPS.Line = Field.CleanStringSpecialCharacters(line_);

                    // Stays null unless the line passes validation, so the catch rolls back only a
                    // transaction that was actually opened.
                    Transaction lTran = null;
                    bool lIsValid = true;

                    string[] lLineFields = line_.Split('|');
                    // A wrong field count only marks the line invalid here; the first pass has
                    // already logged it. The hashtable then still holds the previous line's
                    // values, or the initial parameter names, so the checks below may pass or fail
                    // on those values, but no insert runs.
                    if (lLineFields.Length == colNames.Length)
                    {
                        for (int i = 0; i < colNames.Length; i++)
                            lCurrentLineValues[colNames[i]] = lLineFields[i];
                    }
                    else
                    {
                        lIsValid = false;
                    }

                    try
                    {
                        // The required-field checks do not stop at the first failure. Each empty
                        // field adds its own entry and its own Sequence step, so a line missing
                        // both MATRICULA and NOME produces two entries with consecutive Sequence
                        // numbers.
                        lPS.ErrorMessage = string.Format("Matrícula é obrigatório", lPS.LineCount);

                        // Trim makes a value of only spaces count as empty.
                        if (string.IsNullOrEmpty(lCurrentLineValues["MATRICULA"].ToString().Trim()))
                        {
                            lPS.LogError.Add(FormatLogMessage(lPS.Sequence.ToString(),
                                lPS.LineCount.ToString(), lPS.Line, lPS.ErrorMessage));
                            lPS.CountErrorCurrentLine += 1;
                            lPS.Sequence += 1;
                            lIsValid = false;
                        }

                        lPS.ErrorMessage = string.Format("Nome é obrigatório", lPS.LineCount);

                        if (string.IsNullOrEmpty(lCurrentLineValues["NOME"].ToString().Trim()))
                        {
                            lPS.LogError.Add(FormatLogMessage(lPS.Sequence.ToString(),
                                lPS.LineCount.ToString(), lPS.Line, lPS.ErrorMessage));
                            lPS.CountErrorCurrentLine += 1;
                            lPS.Sequence += 1;
                            lIsValid = false;
                        }

                        lPS.ErrorMessage = string.Format("CPF é obrigatório", lPS.LineCount);

                        if (string.IsNullOrEmpty(lCurrentLineValues["CPF"].ToString().Trim()))
                        {
                            lPS.LogError.Add(FormatLogMessage(lPS.Sequence.ToString(),
                                lPS.LineCount.ToString(), lPS.Line, lPS.ErrorMessage));
                            lPS.CountErrorCurrentLine += 1;
                            lPS.Sequence += 1;
                            lIsValid = false;
                        }

                        lPS.ErrorMessage = string.Format("Cargo é obrigatório", lPS.LineCount);

                        if (string.IsNullOrEmpty(lCurrentLineValues["FUNCAO"].ToString().Trim()))
                        {
                            lPS.LogError.Add(FormatLogMessage(lPS.Sequence.ToString(),
                                lPS.LineCount.ToString(), lPS.Line, lPS.ErrorMessage));
                            lPS.CountErrorCurrentLine += 1;
                            lPS.Sequence += 1;
                            lIsValid = false;
                        }

                        lPS.ErrorMessage = string.Format("Código da Entidade é obrigatório", lPS.LineCount);

                        if (string.IsNullOrEmpty(lCurrentLineValues["COD_ENTIDADE"].ToString().Trim()))
                        {
                            lPS.LogError.Add(FormatLogMessage(lPS.Sequence.ToString(),
                                lPS.LineCount.ToString(), lPS.Line, lPS.ErrorMessage));
                            lPS.CountErrorCurrentLine += 1;
                            lPS.Sequence += 1;
                            lIsValid = false;
                        }

                        // Only a line with the right field count and all five required fields
                        // reaches the procedure. RG and both dates are optional, and an empty or
                        // unparsable date becomes DBNull.
                        if (lIsValid)
                        {
                            #region Add new participant

                            // Each line is a transaction
                            lTran = new Transaction(DataBase.Instance.CreateDatabase());

                            // The transaction created just above belongs to this line alone. It
                            // ends in Commit or Rollback below, or in Rollback from the catch if
                            // anything throws after it was created.
                            List<IDataParameter> lColumnsValues = new List<IDataParameter>();
                            SqlQuery lSql = null;
                            OracleParameter lParameter;
                            decimal lUsrId = 0;

                            // ReSharper disable once JoinDeclarationAndInitializer
                            int lRct;

                            // The parameters are collected in lColumnsValues and added together.
                            // Output values are read back below at index 1 and index 2, which
                            // correspond to the second and third parameters added here.
                            lSql = new SqlQuery(lTran, "WADM_IMPORTPERSONNELV2");

                            lParameter = (OracleParameter)lSql.DataBase.CreateParameter();
                            lParameter.OracleType = OracleType.Number;
                            lParameter.ParameterName = "P_PROC_VERSION";
                            lParameter.Direction = ParameterDirection.Input;
                            lParameter.Value = "24001";
                            lColumnsValues.Add(lParameter);

                            // P_RESULT is the procedure's status code. 0 leads to Commit; any
                            // other value leads to Rollback, with P_RESULT_MSG logged for the
                            // line.
                            lParameter = (OracleParameter)lSql.DataBase.CreateParameter();
                            lParameter.OracleType = OracleType.Number;
                            lParameter.ParameterName = "P_RESULT";
                            lParameter.Direction = ParameterDirection.Output;
                            lParameter.Value = 0;
                            lColumnsValues.Add(lParameter);

                            lParameter = (OracleParameter)lSql.DataBase.CreateParameter();
                            lParameter.OracleType = OracleType.VarChar;
                            // An output VarChar needs a Size to receive text; P_RESULT_MSG has
                            // room for 3000 characters.
                            lParameter.Size = 3000;
                            lParameter.ParameterName = "P_RESULT_MSG";
                            lParameter.Direction = ParameterDirection.Output;
                            lParameter.Value = string.Empty;
                            lColumnsValues.Add(lParameter);

                            lParameter = (OracleParameter)lSql.DataBase.CreateParameter();
                            lParameter.OracleType = OracleType.Number;
                            lParameter.ParameterName = "P_USR_ID";
                            lParameter.Direction = ParameterDirection.Output;
                            lParameter.Value = lUsrId;
                            lColumnsValues.Add(lParameter);

                            lParameter = (OracleParameter)lSql.DataBase.CreateParameter();
                            lParameter.OracleType = OracleType.Number;
                            lParameter.ParameterName = "P_PRS_HRID";
                            lParameter.Direction = ParameterDirection.Input;
                            // Convert.ToInt32 throws FormatException for non-numeric text and
                            // OverflowException past Int32.MaxValue. Either one is caught below,
                            // where the transaction is rolled back and the exception message is
                            // logged for this line.
                            lParameter.Value = Convert.ToInt32(lCurrentLineValues["MATRICULA"].ToString().Trim());
                            lColumnsValues.Add(lParameter);

                            lParameter = (OracleParameter)lSql.DataBase.CreateParameter();
                            lParameter.OracleType = OracleType.VarChar;
                            lParameter.ParameterName = "P_USR_NAME";
                            lParameter.Direction = ParameterDirection.Input;
                            lParameter.Value = lCurrentLineValues["NOME"].ToString().Trim();
                            lColumnsValues.Add(lParameter);

                            lParameter = (OracleParameter)lSql.DataBase.CreateParameter();
                            lParameter.OracleType = OracleType.VarChar;
                            lParameter.Size = 200;
                            lParameter.ParameterName = "P_USRDOC_CPF";
                            lParameter.Direction = ParameterDirection.Input;
                            lParameter.Value = lCurrentLineValues["CPF"].ToString().Trim();
                            lColumnsValues.Add(lParameter);

                            lParameter = (OracleParameter)lSql.DataBase.CreateParameter();
                            lParameter.OracleType = OracleType.VarChar;
                            lParameter.Size = 200;
                            lParameter.ParameterName = "P_USRDOC_RG";
                            lParameter.Direction = ParameterDirection.Input;
                            lParameter.Value = lCurrentLineValues["RG"].ToString().Trim();
                            lColumnsValues.Add(lParameter);

                            lParameter = (OracleParameter)lSql.DataBase.CreateParameter();
                            lParameter.OracleType = OracleType.VarChar;
                            lParameter.Size = 200;
                            lParameter.ParameterName = "P_USR_COMMENT";
                            lParameter.Direction = ParameterDirection.Input;
                            lParameter.Value = lCurrentLineValues["FUNCAO"].ToString().Trim();
                            lColumnsValues.Add(lParameter);

                            lParameter = (OracleParameter)lSql.DataBase.CreateParameter();
                            lParameter.OracleType = OracleType.Number;
                            lParameter.ParameterName = "P_TP_ID";
                            lParameter.Direction = ParameterDirection.Input;
                            // Same conversion rule as MATRICULA: a non-numeric entity code fails
                            // the line through the catch.
                            lParameter.Value = Convert.ToInt32(lCurrentLineValues["COD_ENTIDADE"].ToString().Trim());
                            lColumnsValues.Add(lParameter);

                            DateTime dt;
                            lParameter = (OracleParameter)lSql.DataBase.CreateParameter();
                            lParameter.OracleType = OracleType.DateTime;
                            lParameter.ParameterName = "P_USR_BIRTHDATE";
                            lParameter.Direction = ParameterDirection.Input;
                            // A date must be exactly eight digits, ordered as day, month and
                            // four-digit year. TryParseExact returns false for empty or
                            // differently shaped text, and the parameter then gets DBNull instead
                            // of failing the line. The same dt variable is reused for the next
                            // date.
                            lParameter.Value = DateTime.TryParseExact(lCurrentLineValues["DATA_NASCIMENTO"].ToString().Trim(), "ddMMyyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out dt) ? (object)dt : DBNull.Value;
                            lColumnsValues.Add(lParameter);

                            lParameter = (OracleParameter)lSql.DataBase.CreateParameter();
                            lParameter.OracleType = OracleType.DateTime;
                            lParameter.ParameterName = "P_CIAPP_VALENDDATE";
                            lParameter.Direction = ParameterDirection.Input;
                            lParameter.Value = DateTime.TryParseExact(lCurrentLineValues["DATA_VALIDADE"].ToString().Trim(), "ddMMyyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out dt) ? (object)dt : DBNull.Value;
                            lColumnsValues.Add(lParameter);

                            lSql.Parameters.AddRange(lColumnsValues);
                            lSql.ExecuteNonQueryProc();

                            // Index 1 is P_RESULT and index 2 is P_RESULT_MSG, following the Add
                            // order above. Reordering those Add calls changes what is read here. A
                            // DBNull result makes Convert.ToInt32 throw, which the catch turns
                            // into a rollback and a log entry.
                            lRct = Convert.ToInt32(lSql.Parameters[1].Value);

                            if (lRct == 0)
                            {
                                lTran.Commit();
                            }
                            else
                            {
                                // The procedure's own message replaces the last validation text,
                                // so the log says why the database rejected the line.
                                lPS.ErrorMessage = lSql.Parameters[2].Value.ToString();

                                lPS.LogError.Add(FormatLogMessage(lPS.Sequence.ToString(),
                                    lPS.LineCount.ToString(), lPS.Line, lPS.ErrorMessage));
                                lPS.CountErrorCurrentLine += 1;
                                lPS.Sequence += 1;
                                lTran.Rollback();
                            }

                            #endregion
                        }
                    }
                    catch (Exception ex)
                    {
                        // lTran is null when the exception came before the transaction was
                        // created.
                        if (lTran != null)
                        {
                            lTran.Rollback();
                        }

                        // The exception text becomes this line's log message, and processing goes
                        // on with the next line.
                        lPS.ErrorMessage = ex.Message;

                        lPS.LogError.Add(FormatLogMessage(lPS.Sequence.ToString(),
                            lPS.LineCount.ToString(), lPS.Line, lPS.ErrorMessage));
                        lPS.CountErrorCurrentLine += 1;
                        lPS.Sequence += 1;
                    }

                    // Advanced whether the line succeeded, failed validation or threw, so
                    // LineCount keeps tracking the file line number.
                    lPS.LineCount += 1;
                }

                #endregion

                // se importou as linhas sem erro, move pra sucesso, se não, status = erro e escreve o arquivo de erro
                if (lPS.LogError.Count == 0)
                    {
                        // Set before File.Move so that, if the move throws, the outer catch logs
                        // and reports this text followed by the exception message.
                        lPS.ErrorMessage = "Erro ao tentar mover o arquivo";
                        // Moves the file from the Diretorio setting to DiretorioSucesso under the
                        // same name. File.Move throws if the destination already exists, which
                        // sends control to the outer catch after every line has already been
                        // committed.
                        File.Move(ConfigurationManager.AppSettings["Diretorio"] + "\\" + pFileName, ConfigurationManager.AppSettings["DiretorioSucesso"] + "\\" + pFileName);

                        var  fu = new ProviderFileUpload();
                        fu.PUP_ID = pPupId;
                        // Status A is set only after the move succeeded, because a throwing move
                        // skips this call.
                        fu.ChangeStatus("A");
                        fu = null;
                    }
                    else
                    {
                        var fu = new ProviderFileUpload();
                        fu.PUP_ID = pPupId;
                        // Status E is recorded before the error log is written and before the
                        // move, so it stays set even if those steps throw.
                        fu.ChangeStatus("E");
                        fu = null;

                        // WriteLogError receives the file name and every entry collected in both
                        // passes.
                        WriteLogError(pFileName, lPS.LogError);
                        try
                        {
                            // A failed move to DiretorioErro is caught here rather than in the
                            // outer catch, so the status stays E and the method returns normally.
                            File.Move(ConfigurationManager.AppSettings["Diretorio"] + "/" + pFileName, ConfigurationManager.AppSettings["DiretorioErro"] + "/" + pFileName);
                        }
                        catch (Exception)
                        {
                            lPS.LogError.Add(FormatLogMessage(lPS.Sequence.ToString(),
                                "0", string.Empty, "Erro ao tentar mover o arquivo" + lPS.ErrorMessage));
                            lPS.Sequence += 1;
                        }

                    }
                }
                catch (Exception ex)
                {
                    // Reached only by exceptions outside the per-line try, such as a failing
                    // success move or a throw from ChangeStatus or WriteLogError. ErrorMessage
                    // then holds whatever was set last.
                    lPS.LogError.Add(FormatLogMessage(lPS.Sequence.ToString(),
                        "0", string.Empty, lPS.ErrorMessage));
                    lPS.Sequence += 1;

                    // The upload record gets the last ErrorMessage with the exception text
                    // appended; a failed success move, for example, reports the move text followed
                    // by the IOException message.
                    ProviderFileUpload.LogUploadMasterError(lPS.ErrorMessage + ex.Message, pPupId, pFileName);
                }
        }

        #endregion

        #region ProcessFile9006 - Implant User Service

        /// <summary>
        /// Imports a use-limit file through the same two passes as ProcessFile9005. Here each line
        /// has only NOME and QTD_USO, only NOME is required, and the five ID parameters come from a
        /// setting instead of the file.
        /// </summary>
        private static void ProcessFile9006(FileReader pDataFile, decimal pProviderId, decimal pPupId
            , string pFileName)
        {
            #region Settings variables

            // Current File Line Data
            Hashtable lCurrentLineValues = new Hashtable();

            // Add Columns map
            lCurrentLineValues.Add("NOME", "P_USR_NAME");
            // The initial values are parameter names and are replaced by field text once a
            // two-field line is read.
            lCurrentLineValues.Add("QTD_USO", "P_CIAPP_PERUSELIMIT");


            var lPS = new ProcessStatus
            {
                LineCount = 1,
                Sequence = 1,
                CountErrorCurrentLine = 0,
                ErrorMessage = string.Empty
            };

            // Header removed outside the try; anything thrown here reaches the caller.
            pDataFile.Lines.RemoveAt(0);
            int line = 0;

            // Field order of a data line: the name first, then the use limit.
            string[] colNames = new string[] {    "NOME"
                                                , "QTD_USO" };
            // First pass: any line that does not split into exactly two fields adds log entries,
            // and those alone send the file to the error branch at the end.
            foreach (var line_ in pDataFile.Lines)
            {
                // A '|' inside the name adds a field, so such a line fails the count check.
                string[] linestring = line_.Split('|');
                if (linestring.Length == 2)
                {
                    lCurrentLineValues["NOME"] = linestring[0];
                    lCurrentLineValues["QTD_USO"] = linestring[1];
                }
                else
                {
                    foreach (string col in colNames)
                    {
                        if (!linestring.Equals(col))
                        {
                            lPS.LogError.Add(FormatLogMessage(lPS.Sequence.ToString(),
                                line.ToString(), line_, string.Format("Formato incorreto na linha {0}", line.ToString())));
                            lPS.Sequence += 1;
                        }
                    }
                }
            }

            lPS.LineCount += 1;

            #endregion
            #region Loop lines

            try
            {
                // Second pass: one procedure call, in a transaction of its own, for each valid
                // line.
                foreach (string line_ in pDataFile.Lines)
                {
                    lPS.CountErrorCurrentLine = 0;

                    lPS.Line = Field.CleanStringSpecialCharacters(line_);

                    Transaction lTran = null;
                    bool lIsValid = true;

                    string[] lLineFields = line_.Split('|');
                    // On a wrong field count the line is only marked invalid. The hashtable keeps
                    // earlier values, but no insert runs.
                    if (lLineFields.Length == colNames.Length)
                    {
                        for (int i = 0; i < colNames.Length; i++)
                            lCurrentLineValues[colNames[i]] = lLineFields[i];
                    }
                    else
                    {
                        lIsValid = false;
                    }

                    try
                    {
                        lPS.ErrorMessage = string.Format("Nome é obrigatório", lPS.LineCount);

                        // NOME is the only required field. An empty QTD_USO is allowed and becomes
                        // DBNull further down.
                        if (string.IsNullOrEmpty(lCurrentLineValues["NOME"].ToString().Trim()))
                        {
                            lPS.LogError.Add(FormatLogMessage(lPS.Sequence.ToString(),
                                lPS.LineCount.ToString(), lPS.Line, lPS.ErrorMessage));
                            lPS.CountErrorCurrentLine += 1;
                            lPS.Sequence += 1;
                            lIsValid = false;
                        }

                        if (lIsValid)
                        {
                            #region Add new participant

                            // Each line is a transaction
                            lTran = new Transaction(DataBase.Instance.CreateDatabase());

                            // The transaction created just above belongs to this line. It ends in
                            // Commit, in Rollback, or in Rollback from the catch.
                            List<IDataParameter> lColumnsValues = new List<IDataParameter>();
                            SqlQuery lSql = null;
                            OracleParameter lParameter;
                            int lUsrId = 0;

                            // ReSharper disable once JoinDeclarationAndInitializer
                            int lRct;

                            // These stay 0 when the setting does not split into exactly five
                            // parts, and the zeros are then sent to the procedure.
                            int lIMP_CTE_ID = 0, lIMP_CTY_ID = 0, lIMP_CD_ID = 0, lIMP_ISS_ID = 0, lIMP_UT_ID = 0;

                            // The default IDs are read from the IMPLAYOUT0903_CIDIDT setting on
                            // every valid line, not once per file. The value is a semicolon list
                            // in CTE, CTY, CD, ISS, UT order; "1;2;3;4;5", for example, gives
                            // P_CTE_ID 1 and P_UT_ID 5. A non-numeric part makes Convert.ToInt32
                            // throw, which fails the line through the catch after the transaction
                            // was opened.
                            string[] lDefaultValues = Settings.ReturnSPValue("IMPLAYOUT0903_CIDIDT", "VTWEB").ToString().Split(';');

                            if (lDefaultValues.Length == 5)
                            {
                                lIMP_CTE_ID = Convert.ToInt32(lDefaultValues[0]); // CTE_ID 
                                lIMP_CTY_ID = Convert.ToInt32(lDefaultValues[1]); // CTY_ID 
                                lIMP_CD_ID = Convert.ToInt32(lDefaultValues[2]); // CD_ID 
                                lIMP_ISS_ID = Convert.ToInt32(lDefaultValues[3]); // ISS_ID 
                                lIMP_UT_ID = Convert.ToInt32(lDefaultValues[4]); // UT_ID 
                            }


                            // Output values are read back by index after the call, so the second
                            // and third parameters added must stay P_RESULT and P_RESULT_MSG.
                            lSql = new SqlQuery(lTran, "WADM_IMPORTUSERSERVICE");

                            lParameter = (OracleParameter)lSql.DataBase.CreateParameter();
                            lParameter.OracleType = OracleType.UInt32;
                            lParameter.ParameterName = "P_PROC_VERSION";
                            lParameter.Direction = ParameterDirection.Input;
                            lParameter.Value = "24001";
                            lColumnsValues.Add(lParameter);

                            // A P_RESULT of 0 commits the line; any other value rolls it back and
                            // logs P_RESULT_MSG.
                            lParameter = (OracleParameter)lSql.DataBase.CreateParameter();
                            lParameter.OracleType = OracleType.Int32;
                            lParameter.ParameterName = "P_RESULT";
                            lParameter.Direction = ParameterDirection.Output;
                            lParameter.Value = 0;
                            lColumnsValues.Add(lParameter);

                            lParameter = (OracleParameter)lSql.DataBase.CreateParameter();
                            lParameter.OracleType = OracleType.VarChar;
                            lParameter.Size = 3000;
                            lParameter.ParameterName = "P_RESULT_MSG";
                            lParameter.Direction = ParameterDirection.Output;
                            lParameter.Value = string.Empty;
                            lColumnsValues.Add(lParameter);

                            lParameter = (OracleParameter)lSql.DataBase.CreateParameter();
                            lParameter.OracleType = OracleType.Number;
                            lParameter.ParameterName = "P_CTE_ID";
                            lParameter.Direction = ParameterDirection.Input;
                            lParameter.Value = lIMP_CTE_ID;
                            lColumnsValues.Add(lParameter);

                            lParameter = (OracleParameter)lSql.DataBase.CreateParameter();
                            lParameter.OracleType = OracleType.Number;
                            lParameter.ParameterName = "P_CTY_ID";
                            lParameter.Direction = ParameterDirection.Input;
                            lParameter.Value = lIMP_CTY_ID;
                            lColumnsValues.Add(lParameter);

                            lParameter = (OracleParameter)lSql.DataBase.CreateParameter();
                            lParameter.OracleType = OracleType.Number;
                            lParameter.ParameterName = "P_CD_ID";
                            lParameter.Direction = ParameterDirection.Input;
                            lParameter.Value = lIMP_CD_ID;
                            lColumnsValues.Add(lParameter);

                            lParameter = (OracleParameter)lSql.DataBase.CreateParameter();
                            lParameter.OracleType = OracleType.Number;
                            lParameter.ParameterName = "P_ISS_ID";
                            lParameter.Direction = ParameterDirection.Input;
                            lParameter.Value = lIMP_ISS_ID;
                            lColumnsValues.Add(lParameter);

                            lParameter = (OracleParameter)lSql.DataBase.CreateParameter();
                            lParameter.OracleType = OracleType.Number;
                            lParameter.ParameterName = "P_UT_ID";
                            lParameter.Direction = ParameterDirection.Input;
                            lParameter.Value = lIMP_UT_ID;
                            lColumnsValues.Add(lParameter);

                            lParameter = (OracleParameter)lSql.DataBase.CreateParameter();
                            lParameter.OracleType = OracleType.Number;
                            lParameter.ParameterName = "P_USR_ID";
                            lParameter.Direction = ParameterDirection.Output;
                            lParameter.Value = lUsrId;
                            lColumnsValues.Add(lParameter);

                            lParameter = (OracleParameter)lSql.DataBase.CreateParameter();
                            lParameter.OracleType = OracleType.VarChar;
                            lParameter.ParameterName = "P_USR_NAME";
                            lParameter.Direction = ParameterDirection.Input;
                            lParameter.Value = lCurrentLineValues["NOME"].ToString().Trim();
                            lColumnsValues.Add(lParameter);

                            lParameter = (OracleParameter)lSql.DataBase.CreateParameter();
                            lParameter.OracleType = OracleType.Number;
                            lParameter.ParameterName = "P_CIAPP_PERUSELIMIT";
                            lParameter.Direction = ParameterDirection.Input;
                            // An empty QTD_USO sends DBNull; otherwise the text must be a valid
                            // Int32. "12" becomes 12, while "12a" throws FormatException, and the
                            // line is then rolled back and logged with the exception message.
                            lParameter.Value = lCurrentLineValues["QTD_USO"].ToString().Trim() != String.Empty ? Convert.ToInt32(lCurrentLineValues["QTD_USO"].ToString().Trim()) : (object)DBNull.Value;
                            lColumnsValues.Add(lParameter);

                            lSql.Parameters.AddRange(lColumnsValues);
                            lSql.ExecuteNonQueryProc();

                            // Index 1 is P_RESULT. A DBNull value would throw in Convert.ToInt32
                            // and be handled by the catch.
                            lRct = Convert.ToInt32(lSql.Parameters[1].Value);

                            if (lRct == 0)
                            {
                                lTran.Commit();
                            }
                            else
                            {
                                // The procedure's message is what the log shows for a rejected
                                // line.
                                lPS.ErrorMessage = lSql.Parameters[2].Value.ToString();

                                lPS.LogError.Add(FormatLogMessage(lPS.Sequence.ToString(),
                                    lPS.LineCount.ToString(), lPS.Line, lPS.ErrorMessage));
                                lPS.CountErrorCurrentLine += 1;
                                lPS.Sequence += 1;
                                lTran.Rollback();
                            }

                            #endregion
                        }
                    }
                    catch (Exception ex)
                    {
                        // Null when the failure happened before the transaction existed.
                        if (lTran != null)
                        {
                            lTran.Rollback();
                        }

                        lPS.ErrorMessage = ex.Message;

                        lPS.LogError.Add(FormatLogMessage(lPS.Sequence.ToString(),
                            lPS.LineCount.ToString(), lPS.Line, lPS.ErrorMessage));
                        lPS.CountErrorCurrentLine += 1;
                        lPS.Sequence += 1;
                    }

                    // Advanced for every line, whatever its outcome.
                    lPS.LineCount += 1;
                }

                #endregion

                // se importou as linhas sem erro, move pra sucesso, se não, status = erro e escreve o arquivo de erro
                if (lPS.LogError.Count == 0)
                {
                    // Set before the move so the outer catch reports this text if File.Move
                    // throws, for example when the name already exists in DiretorioSucesso.
                    lPS.ErrorMessage = "Erro ao tentar mover o arquivo";
                    File.Move(ConfigurationManager.AppSettings["Diretorio"] + "\\" + pFileName, ConfigurationManager.AppSettings["DiretorioSucesso"] + "\\" + pFileName);

                    var fu = new ProviderFileUpload();
                    fu.PUP_ID = pPupId;
                    // Status A is set only after the file has left the input directory.
                    fu.ChangeStatus("A");
                    fu = null;
                }
                else
                {
                    var fu = new ProviderFileUpload();
                    fu.PUP_ID = pPupId;
                    // Status E is recorded before the error log and the move, so later failures do
                    // not undo it.
                    fu.ChangeStatus("E");
                    fu = null;

                    WriteLogError(pFileName, lPS.LogError);
                    try
                    {
                        // A failure here is logged in memory and does not reach the outer catch;
                        // the method still returns normally.
                        File.Move(ConfigurationManager.AppSettings["Diretorio"] + "/" + pFileName, ConfigurationManager.AppSettings["DiretorioErro"] + "/" + pFileName);
                    }
                    catch (Exception)
                    {
                        lPS.LogError.Add(FormatLogMessage(lPS.Sequence.ToString(),
                            "0", string.Empty, "Erro ao tentar mover o arquivo" + lPS.ErrorMessage));
                        lPS.Sequence += 1;
                    }

                }
            }
            catch (Exception ex)
            {
                // Handles exceptions outside the per-line try, using the last ErrorMessage for the
                // log entry.
                lPS.LogError.Add(FormatLogMessage(lPS.Sequence.ToString(),
                    "0", string.Empty, lPS.ErrorMessage));
                lPS.Sequence += 1;

                // Reports the failure on the upload record, with the exception text appended to
                // ErrorMessage.
                ProviderFileUpload.LogUploadMasterError(lPS.ErrorMessage + ex.Message, pPupId, pFileName);
            }
        }
        #endregion
    }
}
