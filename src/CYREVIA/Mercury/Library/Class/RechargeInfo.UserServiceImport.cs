/*
 * Imports fixed-width user-service records from an uploaded provider file into the database, one
 * stored-procedure call and one transaction per line, then files the upload as accepted or failed.
 * Each method drops the first line and logs every line whose length differs from the layout. It
 * then parses each remaining line through a TokenSequence, checks the required fields and calls
 * WADM_IMPORTUSERSERVICE with ids read from a semicolon-separated setting. A ProcessStatus carries
 * the line count, error sequence and error log through all these stages, and an empty log at the
 * end decides between the success and error branches.
 */
#region NameSpaces

using System;
using System.Data;
using System.Configuration;
using System.Security.Cryptography;
using System.Linq;

using System.Data.OracleClient;

using CYREVIA.Framework.DataBase;
using CYREVIA.Framework.Text;
using CYREVIA.Framework.IO;
using CYREVIA.Framework.IO.Parser;
using System.Collections.Generic;
using CYREVIA.Mercury.Library.Base;
using Token = CYREVIA.Mercury.Library.Base.Token;
using TokenSequence = CYREVIA.Mercury.Library.Base.TokenSequence;

#endregion


namespace CYREVIA.Mercury.Library.Class
{
   public sealed partial class RechargeInfo : CYREVIA.Mercury.Library.Base.Object
   {

      /// <summary>
      /// Handles a layout whose data lines carry a 100-character name followed by a 2-character use
      /// limit; pPupId identifies the upload record whose status is changed at the end. Lines are
      /// committed one at a time, so a file that ends in the error branch can still have inserted
      /// its valid lines.
      /// </summary>
      private static void ProcessFile9003(FileReader pDataFile, decimal pProviderId, decimal pPupId, string pFileName)
      {

         // The widths given to the two tokens add up to the 102 characters that the length check
         // below expects, so changing a width means changing that check too.
         TokenSequence tReader = new TokenSequence();
         tReader.Add(new Token("NOME", 100));
         tReader.Add(new Token("QTD_USO", 2));

         // The same status object is shared by the length check, the import loop and the final
         // move: Sequence numbers every logged error across all of them, while LineCount follows
         // the data line being imported, starting at 1 for the first line after the removed one.
         ProcessStatus tStatus = new ProcessStatus();
         tStatus.LineCount = 1;
         tStatus.Sequence = 1;
         tStatus.CountErrorCurrentLine = 0;
         tStatus.ErrorMessage = string.Empty;
         // Drops the first line of the file before both passes, so it is neither length-checked
         // nor imported.
         pDataFile.Lines.RemoveAt(0);

         // Verificando se o arquivo esta conforme o layout.
         int tFormatError = 0;
         // A length mismatch is only logged here; the line still goes through the import loop
         // below, but the logged entry alone is enough to send the whole file to the error branch
         // at the end.
         foreach (string tText in pDataFile.Lines)
         {
            if (tText.Length != 102)
            {
               tStatus.LogError.Add(FormatLogMessage(tStatus.Sequence.ToString(), tFormatError.ToString(), tText, String.Format("Formato incorreto na linha {0}", tFormatError.ToString())));
               tStatus.Sequence++;
               tFormatError++;
            }
         }

         // This outer try catches what escapes the per-line handling, such as a failed move to the
         // success directory or a failed status change, and reports it with the last ErrorMessage
         // as prefix.
         try
         {
            foreach (string tInformation in pDataFile.Lines)
            {

               tStatus.CountErrorCurrentLine = 0;
               // The cleaned text is what gets parsed and what goes into every log entry for this
               // line, not the raw text read from the file.
               tStatus.Line = Field.CleanStringSpecialCharacters(tInformation);

               tReader.SetLine(tStatus.Line);

               // Stays null until the required fields pass, so the catch below rolls back only
               // when a transaction was actually opened for this line.
               Transaction tTransaction = null;
               bool tFormatOk = true;

               try
               {
                  // The message is set before the check so the log entry below carries it; when
                  // the name is present it is simply overwritten later by a procedure message or
                  // an exception.
                  tStatus.ErrorMessage = String.Format("Nome é obrigatório", tStatus.LineCount);
                  // A blank name skips the database call for this line; tFormatOk carries that
                  // decision into the block below.
                  if (tReader["NOME"].ToString().Trim() == string.Empty)
                  {
                     tStatus.LogError.Add(FormatLogMessage(tStatus.Sequence.ToString(), tStatus.LineCount.ToString(), tStatus.Line, tStatus.ErrorMessage));
                     tStatus.CountErrorCurrentLine++;
                     tStatus.Sequence++;
                     tFormatOk = false;
                  }

                  if (tFormatOk)
                  {

                     // Each valid line gets its own transaction, committed or rolled back before
                     // the next line starts.
                     tTransaction = new Transaction(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());

                     List<IDataParameter> tParameters = new List<IDataParameter>();

                     IDataParameter tParameter;
                     SqlQuery tCommand = null;

                     // Buscando nas configurações os valores do CTE_ID, CTY_ID, CD_ID, ISS_ID, UT_ID

                     int tCatId = 0;
                     int tCitId = 0;
                     int tCdId = 0;
                     int tIssId = 0;
                     int tUtId = 0;
                     int tPrdId = 0;

                     // The setting holds five integers in the order
                     // CTE_ID;CTY_ID;CD_ID;ISS_ID;UT_ID, so "1;2;3;4;5" gives tCatId 1 through
                     // tUtId 5. If it does not split into exactly five parts, all ids stay 0 and
                     // the procedure still runs; a non-numeric part throws in Convert.ToInt32 and
                     // the line is logged by the catch.
                     string[] tConfigKey = Settings.ReturnSPValue("IMPLAYOUT0903_CIDIDT", "VTWEB").ToString().Split(';');
                     /* Chave x Valor
                      * CTE_ID = 0 (tab TIISSUINGTICKETCATEGORY)
                      * CTY_ID = 1 (Card type ID, tab TICARDTYPE)
                      * CD_ID  = 2 (Card definition ID, tab TICARDDEF)
                      * ISS_ID = 3 (Issuer ID, tab TIISSUER)
                      * UT_ID  = 4 (User ID, tab TIUSUARIO)
                      */

                     if (tConfigKey.Count() == 5) {
                        tCatId                     = Convert.ToInt32(tConfigKey[0]);
                        tCitId                    = Convert.ToInt32(tConfigKey[1]);
                        tCdId                      = Convert.ToInt32(tConfigKey[2]);
                        tIssId                      = Convert.ToInt32(tConfigKey[3]);
                        tUtId                      = Convert.ToInt32(tConfigKey[4]);
                     }

                     // The result checks below read Parameters[1] and Parameters[2], which rely on
                     // P_RESULT and P_RESULT_MSG staying second and third in the order the
                     // parameters are added; reordering the adds would read the wrong values.
                     tCommand = new SqlQuery(tTransaction, "WADM_IMPORTUSERSERVICE");

                     tParameter = tCommand.DataBase.CreateParameter();
                     ((OracleParameter)tParameter).OracleType = OracleType.UInt32;
                     tParameter.ParameterName = "P_PROC_VERSION";
                     tParameter.Direction = ParameterDirection.Input;
                     tParameter.Value = "24001";
                     tParameters.Add(tParameter);

                     tParameter = tCommand.DataBase.CreateParameter();
                     ((OracleParameter)tParameter).OracleType = OracleType.Int32;
                     // P_RESULT is the procedure's status code for this line: 0 commits the
                     // transaction, any other value rolls it back and logs P_RESULT_MSG.
                     tParameter.ParameterName = "P_RESULT";
                     tParameter.Direction = ParameterDirection.Output;
                     tParameter.Value = 0;
                     tParameters.Add(tParameter);

                     tParameter = tCommand.DataBase.CreateParameter();
                     ((OracleParameter)tParameter).OracleType = OracleType.VarChar;
                     ((OracleParameter)tParameter).Size = 3000;
                     // Output strings need a buffer size; the 3000 set above bounds how long a
                     // message the procedure can return.
                     tParameter.ParameterName = "P_RESULT_MSG";
                     tParameter.Direction = ParameterDirection.Output;
                     tParameter.Value = string.Empty;
                     tParameters.Add(tParameter);

                     tParameter = tCommand.DataBase.CreateParameter();
                     ((OracleParameter)tParameter).OracleType = OracleType.Number;
                     tParameter.ParameterName = "P_CTE_ID";
                     tParameter.Direction = ParameterDirection.Input;
                     tParameter.Value = tCatId;
                     tParameters.Add(tParameter);

                     tParameter = tCommand.DataBase.CreateParameter();
                     ((OracleParameter)tParameter).OracleType = OracleType.Number;
                     tParameter.ParameterName = "P_CTY_ID";
                     tParameter.Direction = ParameterDirection.Input;
                     tParameter.Value = tCitId;
                     tParameters.Add(tParameter);

                     tParameter = tCommand.DataBase.CreateParameter();
                     ((OracleParameter)tParameter).OracleType = OracleType.Number;
                     tParameter.ParameterName = "P_CD_ID";
                     tParameter.Direction = ParameterDirection.Input;
                     tParameter.Value = tCdId;
                     tParameters.Add(tParameter);

                     tParameter = tCommand.DataBase.CreateParameter();
                     ((OracleParameter)tParameter).OracleType = OracleType.Number;
                     tParameter.ParameterName = "P_ISS_ID";
                     tParameter.Direction = ParameterDirection.Input;
                     tParameter.Value = tIssId;
                     tParameters.Add(tParameter);

                     tParameter = tCommand.DataBase.CreateParameter();
                     ((OracleParameter)tParameter).OracleType = OracleType.Number;
                     tParameter.ParameterName = "P_UT_ID";
                     tParameter.Direction = ParameterDirection.Input;
                     tParameter.Value = tUtId;
                     tParameters.Add(tParameter);

                     tParameter = tCommand.DataBase.CreateParameter();
                     ((OracleParameter)tParameter).OracleType = OracleType.Number;
                     // Declared as output and started from tPrdId, which this method leaves at 0.
                     tParameter.ParameterName = "P_USR_ID";
                     tParameter.Direction = ParameterDirection.Output;
                     tParameter.Value = tPrdId;
                     tParameters.Add(tParameter);

                     tParameter = tCommand.DataBase.CreateParameter();
                     ((OracleParameter)tParameter).OracleType = OracleType.VarChar;
                     ((OracleParameter)tParameter).Size = 100;
                     tParameter.ParameterName = "P_USR_NAME";
                     tParameter.Direction = ParameterDirection.Input;
                     // The name is trimmed before being sent, and its 100-character size matches
                     // the NOME token width.
                     tParameter.Value = tReader["NOME"].ToString().Trim();
                     tParameters.Add(tParameter);

                     tParameter = tCommand.DataBase.CreateParameter();
                     ((OracleParameter)tParameter).OracleType = OracleType.Number;
                     ((OracleParameter)tParameter).Size = 2;
                     tParameter.ParameterName = "P_CIAPP_PERUSELIMIT";
                     tParameter.Direction = ParameterDirection.Input;
                     // A blank use limit is sent as DBNull so the procedure receives NULL rather
                     // than 0; a non-numeric value such as "a1" throws in Convert.ToInt32, and the
                     // catch rolls back and logs the line.
                     if (tReader["QTD_USO"].ToString().Trim() != string.Empty)
                        tParameter.Value = Convert.ToInt32(tReader["QTD_USO"].ToString().Trim());
                     else
                        tParameter.Value = DBNull.Value;
                     tParameters.Add(tParameter);

                     tCommand.Parameters.AddRange(tParameters);
                     tCommand.ExecuteNonQueryProc();

                     Int32 tResult = Convert.ToInt32(tCommand.Parameters[1].Value);

                     if (tResult == 0)
                        tTransaction.Commit();
                     else
                     {
                        // On a non-zero result the procedure's own message becomes the log text,
                        // so the error log shows what the database rejected for that line.
                        tStatus.ErrorMessage = tCommand.Parameters[2].Value.ToString();
                        tStatus.LogError.Add(FormatLogMessage(tStatus.Sequence.ToString(), tStatus.LineCount.ToString(), tStatus.Line, tStatus.ErrorMessage));
                        tStatus.CountErrorCurrentLine++;
                        tStatus.Sequence++;
                        tTransaction.Rollback();
                     }

                  }

               }
               catch (Exception e)
               {
                  // Any exception in this line, such as a bad configured id or use limit, rolls
                  // back only this line's transaction and is logged with the exception text; the
                  // loop then continues with the next line.
                  if (tTransaction != null)
                     tTransaction.Rollback();
                  tStatus.ErrorMessage = e.Message;
                  tStatus.LogError.Add(FormatLogMessage(tStatus.Sequence.ToString(), tStatus.LineCount.ToString(), tStatus.Line, tStatus.ErrorMessage));
                  tStatus.CountErrorCurrentLine++;
                  tStatus.Sequence++;
               }

               // Advances for every line, failed or not, so logged line numbers stay aligned with
               // data lines, 1 being the first line after the removed one.
               tStatus.LineCount++;

            }

            // An empty log means every line passed both the length check and the import; a single
            // error anywhere, even a length mismatch on a line that later committed, sends the
            // whole file to the error branch.
            if (tStatus.LogError.Count == 0)
            {
               // Set before the move so that, if the move throws, the outer catch reports this
               // text followed by the exception message.
               tStatus.ErrorMessage = "Erro ao tentar mover o arquivo";
               // Status "A" is set only after the move succeeds, so a failed move leaves the
               // upload status unchanged and goes to the outer catch.
               System.IO.File.Move(System.Configuration.ConfigurationManager.AppSettings["Diretorio"] + @"\" + pFileName,
                  System.Configuration.ConfigurationManager.AppSettings["DiretorioSucesso"] + @"\" + pFileName);
               ProviderFileUpload tProviderFileUpload = new ProviderFileUpload();
               tProviderFileUpload.PUP_ID = pPupId;
               tProviderFileUpload.ChangeStatus("A");
               tProviderFileUpload = null;
            }
            else
            {
               // Status "E" is set and the errors are written to a file and to the database before
               // the move, so they are recorded even when the move to the error directory fails.
               ProviderFileUpload tProviderFileUpload = new ProviderFileUpload();
               tProviderFileUpload.PUP_ID = pPupId;
               tProviderFileUpload.ChangeStatus("E");
               tProviderFileUpload = null;
               WriteLogError(pFileName, tStatus.LogError);
               InsertLogErrorDB(pPupId, tStatus.LogError, pFileName);
               // A failed move to the error directory is handled here rather than by the outer
               // catch, so LogUploadMasterError is not called for it.
               try
               {
                  System.IO.File.Move(ConfigurationManager.AppSettings["Diretorio"] + @"/" + pFileName
                     , ConfigurationManager.AppSettings["DiretorioErro"] + @"/" + pFileName);
               }
               catch (Exception)
               {
                  tStatus.LogError.Add(FormatLogMessage(tStatus.Sequence.ToString(), "0", string.Empty, "Erro ao tentar mover o arquivo" + tStatus.ErrorMessage));
                  tStatus.Sequence++;
               }
            }
         }
         catch (Exception eX)
         {
            // Uses the last ErrorMessage set, which may come from the move step or from an earlier
            // line, joined with the exception text for the master log.
            tStatus.LogError.Add(FormatLogMessage(tStatus.Sequence.ToString(), "0", string.Empty, tStatus.ErrorMessage));
            tStatus.Sequence++;
            ProviderFileUpload.LogUploadMasterError(tStatus.ErrorMessage + eX.Message, pPupId, pFileName);
         }
      }

      /// <summary>
      /// Follows the same path as ProcessFile9003 for a layout with a 100-character name, a
      /// 5-character company code and a 2-character use limit, sending the company as P_PRV_ID and
      /// a sixth configured id as P_PRD_ID.
      /// </summary>
      private static void ProcessFile9004(FileReader pDataFile, decimal pProviderId, decimal pPupId, string pFileName)
      {

         TokenSequence tReader = new TokenSequence();
         tReader.Add(new Token("NOME", 100));
         tReader.Add(new Token("EMPRESA", 5));
         tReader.Add(new Token("QTD_USO", 2));

         ProcessStatus tStatus = new ProcessStatus();
         tStatus.LineCount = 1;
         tStatus.Sequence = 1;
         tStatus.CountErrorCurrentLine = 0;
         tStatus.ErrorMessage = string.Empty;
         // As in ProcessFile9003, the first line is dropped before both passes and is never
         // imported.
         pDataFile.Lines.RemoveAt(0);

         int tFormatError = 0;
         foreach (string tText in pDataFile.Lines)
         {
            int tTamanho = tText.Length;
            // 107 is the sum of the three token widths above, 100 + 5 + 2.
            if (tText.Length != 107)
            {
               tStatus.LogError.Add(FormatLogMessage(tStatus.Sequence.ToString(), tFormatError.ToString(), tText, String.Format("Formato incorreto na linha {0}", tFormatError.ToString())));
               tStatus.Sequence++;
               tFormatError++;
            }
         }

         try
         {
            foreach (string tInformation in pDataFile.Lines)
            {

               tStatus.CountErrorCurrentLine = 0;
               tStatus.Line = Field.CleanStringSpecialCharacters(tInformation);

               tReader.SetLine(tStatus.Line);

               Transaction tTransaction = null;
               bool tFormatOk = true;

               try
               {
                  // Both required-field checks run even when the first fails, so a line with a
                  // blank name and a blank company logs two entries and advances Sequence by two.
                  tStatus.ErrorMessage = String.Format("Nome é obrigatório", tStatus.LineCount);
                  if (tReader["NOME"].ToString().Trim() == string.Empty)
                  {
                     tStatus.LogError.Add(FormatLogMessage(tStatus.Sequence.ToString(), tStatus.LineCount.ToString(), tStatus.Line, tStatus.ErrorMessage));
                     tStatus.CountErrorCurrentLine++;
                     tStatus.Sequence++;
                     tFormatOk = false;
                  }

                  // The message is set before the company check so the entry logged below names
                  // the missing company rather than the name.
                  tStatus.ErrorMessage = String.Format("Empresa é obrigatório", tStatus.LineCount);
                  if (tReader["EMPRESA"].ToString().Trim() == string.Empty)
                  {
                     tStatus.LogError.Add(FormatLogMessage(tStatus.Sequence.ToString(), tStatus.LineCount.ToString(), tStatus.Line, tStatus.ErrorMessage));
                     tStatus.CountErrorCurrentLine++;
                     tStatus.Sequence++;
                     tFormatOk = false;
                  }

                  if (tFormatOk)
                  {

                     tTransaction = new Transaction(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());

                     List<IDataParameter> tParameters = new List<IDataParameter>();

                     IDataParameter tParameter;
                     SqlQuery tCommand = null;

                     // Buscando nas configurações os valores do CTE_ID, CTY_ID, CD_ID, ISS_ID, UT_ID, PRD_ID

                     int tCatId = 0;
                     int tCitId = 0;
                     int tCdId = 0;
                     int tIssId = 0;
                     int tUtId = 0;
                     int tProId = 0;
                     int tPrdId = 0;

                     // Here the setting must split into exactly six parts; the sixth goes to
                     // tPrdId and is sent as P_PRD_ID. With only five parts, all six ids stay 0.
                     string[] tConfigKey = Settings.ReturnSPValue("IMPORT_LAYOUT0904_VT", "VTWEB").ToString().Split(';');
                     /* Chave x Valor
                      * CTE_ID = 0 (tab TIISSUINGTICKETCATEGORY)
                      * CTY_ID = 1 (Card type ID, tab TICARDTYPE)
                      * CD_ID  = 2 (Card definition ID, tab TICARDDEF)
                      * ISS_ID = 3 (Issuer ID, tab TIISSUER)
                      * UT_ID  = 4 (User ID, tab TIUSUARIO)
                      * PRD_ID = 5 (Provider ID, tab TIPROVIDER)
                      */

                     if (tConfigKey.Count() == 6) {
                        tCatId                     = Convert.ToInt32(tConfigKey[0]);
                        tCitId                     = Convert.ToInt32(tConfigKey[1]);
                        tCdId                      = Convert.ToInt32(tConfigKey[2]);
                        tIssId                      = Convert.ToInt32(tConfigKey[3]);
                        tUtId                      = Convert.ToInt32(tConfigKey[4]);
                        tPrdId                      = Convert.ToInt32(tConfigKey[5]);
                     }

                     tCommand = new SqlQuery(tTransaction, "WADM_IMPORTUSERSERVICE");

                     tParameter = tCommand.DataBase.CreateParameter();
                     ((OracleParameter)tParameter).OracleType = OracleType.UInt32;
                     tParameter.ParameterName = "P_PROC_VERSION";
                     tParameter.Direction = ParameterDirection.Input;
                     tParameter.Value = 24001;
                     tParameters.Add(tParameter);

                     tParameter = tCommand.DataBase.CreateParameter();
                     ((OracleParameter)tParameter).OracleType = OracleType.Int32;
                     tParameter.ParameterName = "P_RESULT";
                     tParameter.Direction = ParameterDirection.Output;
                     tParameter.Value = 0;
                     tParameters.Add(tParameter);

                     tParameter = tCommand.DataBase.CreateParameter();
                     ((OracleParameter)tParameter).OracleType = OracleType.VarChar;
                     ((OracleParameter)tParameter).Size = 3000;
                     tParameter.ParameterName = "P_RESULT_MSG";
                     tParameter.Direction = ParameterDirection.Output;
                     tParameter.Value = string.Empty;
                     tParameters.Add(tParameter);

                     tParameter = tCommand.DataBase.CreateParameter();
                     ((OracleParameter)tParameter).OracleType = OracleType.Number;
                     tParameter.ParameterName = "P_CTE_ID";
                     tParameter.Direction = ParameterDirection.Input;
                     tParameter.Value = tCatId;
                     tParameters.Add(tParameter);

                     tParameter = tCommand.DataBase.CreateParameter();
                     ((OracleParameter)tParameter).OracleType = OracleType.Number;
                     tParameter.ParameterName = "P_CTY_ID";
                     tParameter.Direction = ParameterDirection.Input;
                     tParameter.Value = tCitId;
                     tParameters.Add(tParameter);

                     tParameter = tCommand.DataBase.CreateParameter();
                     ((OracleParameter)tParameter).OracleType = OracleType.Number;
                     tParameter.ParameterName = "P_CD_ID";
                     tParameter.Direction = ParameterDirection.Input;
                     tParameter.Value = tCdId;
                     tParameters.Add(tParameter);

                     tParameter = tCommand.DataBase.CreateParameter();
                     ((OracleParameter)tParameter).OracleType = OracleType.Number;
                     tParameter.ParameterName = "P_ISS_ID";
                     tParameter.Direction = ParameterDirection.Input;
                     tParameter.Value = tIssId;
                     tParameters.Add(tParameter);

                     tParameter = tCommand.DataBase.CreateParameter();
                     ((OracleParameter)tParameter).OracleType = OracleType.Number;
                     tParameter.ParameterName = "P_UT_ID";
                     tParameter.Direction = ParameterDirection.Input;
                     tParameter.Value = tUtId;
                     tParameters.Add(tParameter);

                     tParameter = tCommand.DataBase.CreateParameter();
                     ((OracleParameter)tParameter).OracleType = OracleType.Number;
                     // P_PRD_ID is added after the first three parameters, so P_RESULT and
                     // P_RESULT_MSG keep the indexes 1 and 2 read below.
                     tParameter.ParameterName = "P_PRD_ID";
                     tParameter.Direction = ParameterDirection.Input;
                     tParameter.Value = tPrdId;
                     tParameters.Add(tParameter);

                     tParameter = tCommand.DataBase.CreateParameter();
                     ((OracleParameter)tParameter).OracleType = OracleType.Number;
                     tParameter.ParameterName = "P_USR_ID";
                     tParameter.Direction = ParameterDirection.Output;
                     // Declared as output and started from tProId, which stays 0 here; the
                     // configured sixth id goes to P_PRD_ID instead.
                     tParameter.Value = tProId;
                     tParameters.Add(tParameter);

                     tParameter = tCommand.DataBase.CreateParameter();
                     ((OracleParameter)tParameter).OracleType = OracleType.VarChar;
                     ((OracleParameter)tParameter).Size = 100;
                     tParameter.ParameterName = "P_USR_NAME";
                     tParameter.Direction = ParameterDirection.Input;
                     tParameter.Value = tReader["NOME"].ToString().Trim();
                     tParameters.Add(tParameter);

                     tParameter = tCommand.DataBase.CreateParameter();
                     ((OracleParameter)tParameter).OracleType = OracleType.Number;
                     ((OracleParameter)tParameter).Size = 5;
                     tParameter.ParameterName = "P_PRV_ID";
                     tParameter.Direction = ParameterDirection.Input;
                     // The blank case was rejected above, but a non-numeric company such as "12a"
                     // throws here, after the transaction was opened, so the catch rolls it back
                     // and logs the line without calling the procedure.
                     tParameter.Value = Convert.ToInt32(tReader["EMPRESA"].ToString().Trim());
                     tParameters.Add(tParameter);

                     tParameter = tCommand.DataBase.CreateParameter();
                     ((OracleParameter)tParameter).OracleType = OracleType.Number;
                     ((OracleParameter)tParameter).Size = 2;
                     tParameter.ParameterName = "P_CIAPP_PERUSELIMIT";
                     tParameter.Direction = ParameterDirection.Input;
                     if (tReader["QTD_USO"].ToString().Trim() != string.Empty)
                        tParameter.Value = Convert.ToInt32(tReader["QTD_USO"].ToString().Trim());
                     else
                        tParameter.Value = DBNull.Value;
                     tParameters.Add(tParameter);

                     tCommand.Parameters.AddRange(tParameters);
                     tCommand.ExecuteNonQueryProc();

                     Int32 tResult = Convert.ToInt32(tCommand.Parameters[1].Value);

                     if (tResult == 0)
                        tTransaction.Commit();
                     else
                     {
                        tStatus.ErrorMessage = tCommand.Parameters[2].Value.ToString();
                        tStatus.LogError.Add(FormatLogMessage(tStatus.Sequence.ToString(), tStatus.LineCount.ToString(), tStatus.Line, tStatus.ErrorMessage));
                        tStatus.CountErrorCurrentLine++;
                        tStatus.Sequence++;
                        tTransaction.Rollback();
                     }

                  }

               }
               catch (Exception e)
               {
                  if (tTransaction != null)
                     tTransaction.Rollback();
                  tStatus.ErrorMessage = e.Message;
                  tStatus.LogError.Add(FormatLogMessage(tStatus.Sequence.ToString(), tStatus.LineCount.ToString(), tStatus.Line, tStatus.ErrorMessage));
                  tStatus.CountErrorCurrentLine++;
                  tStatus.Sequence++;
               }

               tStatus.LineCount++;

            }

            // As in ProcessFile9003, any logged entry, including a length mismatch, sends the
            // whole file to the error branch even if its other lines were committed.
            if (tStatus.LogError.Count == 0)
            {
               tStatus.ErrorMessage = "Erro ao tentar mover o arquivo";
               System.IO.File.Move(System.Configuration.ConfigurationManager.AppSettings["Diretorio"] + @"\" + pFileName,
                  System.Configuration.ConfigurationManager.AppSettings["DiretorioSucesso"] + @"\" + pFileName);
               ProviderFileUpload tProviderFileUpload = new ProviderFileUpload();
               tProviderFileUpload.PUP_ID = pPupId;
               tProviderFileUpload.ChangeStatus("A");
               tProviderFileUpload = null;
            }
            else
            {
               ProviderFileUpload tProviderFileUpload = new ProviderFileUpload();
               tProviderFileUpload.PUP_ID = pPupId;
               tProviderFileUpload.ChangeStatus("E");
               tProviderFileUpload = null;
               WriteLogError(pFileName, tStatus.LogError);
               InsertLogErrorDB(pPupId, tStatus.LogError, pFileName);
               try
               {
                  System.IO.File.Move(ConfigurationManager.AppSettings["Diretorio"] + @"/" + pFileName
                     , ConfigurationManager.AppSettings["DiretorioErro"] + @"/" + pFileName);
               }
               catch (Exception)
               {
                  tStatus.LogError.Add(FormatLogMessage(tStatus.Sequence.ToString(), "0", string.Empty, "Erro ao tentar mover o arquivo" + tStatus.ErrorMessage));
                  tStatus.Sequence++;
               }
            }
         }
         catch (Exception eX)
         {
            tStatus.LogError.Add(FormatLogMessage(tStatus.Sequence.ToString(), "0", string.Empty, tStatus.ErrorMessage));
            tStatus.Sequence++;
            ProviderFileUpload.LogUploadMasterError(tStatus.ErrorMessage + eX.Message, pPupId, pFileName);
         }
      }

   }
}
