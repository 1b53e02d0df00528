/*
 * Imports comma-separated fiscal data files into the database, exports sales, cash-register and
 * trip data as CDI text files packed into one zip, and records each run's progress in the
 * RUNNINGSERVICES table. ProcessFile picks an importer from the two-digit prefix that
 * FormatNameToProcess puts on a file name. Each importer hands parsed fields to PosFiscalDo inside
 * a transaction and commits or rolls back by a numeric return code, where 0 means success. Export
 * runs three builders, each filling a header and quoted rows from a stored procedure through
 * ExecuteProc. The logging state (gLogStart, _LOG_ID, gRunningServicesExec) is static and shared
 * by every call: Log and LogExport open a row on demand, and StopLog or StopLogWithError closes
 * it.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.OracleClient;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.Library.Base;
using Ionic.Zip;
using ItemType = CYREVIA.Framework.DataBase.ItemType;
using EventLog = System.Diagnostics.EventLog;
using Object = System.Object;

namespace CYREVIA.Mercury.Library.Class
{
  public sealed class Pos_Fiscal
  {
    #region Constants

    /// <summary>
    /// Finds an export run (type 7) that is still open: status 'O' and no end time.
    /// </summary>
    private const String QUERYRETURNPROCESSINGEXPORTDATA = "select * from runningservices where rsr_status = 'O' and rsr_end is null and rsrt_id = 7";
    /// <summary>
    /// Oracle form of the recent export runs: newest first, and rownum &lt; 10 keeps at most nine
    /// rows.
    /// </summary>
    private const String QUERYDATAPROCESSEXPORT = "select * from (select * from runningservices where rsrt_id = 7 order by rsr_id desc)where rownum < 10";
    /// <summary>
    /// Form used for any non-Oracle database type: the ten newest export runs, using TOP.
    /// </summary>
    private const String QUERYDATAPROCESSEXPORTSQL = "select top 10 * from runningservices where rsrt_id = 7 order by rsr_id desc";
    /// <summary>
    /// Same open-run lookup as the export query, but for import runs (type 6), which StartLog
    /// creates.
    /// </summary>
    private const String QUERYRETURNPROCESSINGDATA = "select * from runningservices where rsr_status = 'O' and rsr_end is null and rsrt_id = 6";
    /// <summary>
    /// Oracle form of the recent import runs, at most nine rows, newest first.
    /// </summary>
    private const String QUERYDATAPROCESS = "select * from (select * from runningservices where rsrt_id = 6 order by rsr_id desc)where rownum < 10";
    private const String QUERYDATAPROCESSSQL = "select top 10 * from runningservices where rsrt_id = 6 order by rsr_id desc";
    /// <summary>
    /// Every importer needs these two markers in the first two fields, after quotes are stripped,
    /// before it reads the line. The == comparison is ordinal and case-sensitive, so "0X00000000"
    /// does not match.
    /// </summary>
    private const String gValidLinePosition0 = "0x00000000";
    private const String gValidLinePosition1 = "0x0000";
    /// <summary>
    /// Quotes are removed before the split, so a comma inside a quoted value still splits it into
    /// two fields.
    /// </summary>
    private const Char gSeparatorCharacter = ',';

    #endregion // Constants

    #region Internal Enum

    /// <summary>
    /// Picks the quoting rule that Format applies to one output field.
    /// </summary>
    public enum FieldType
    {
      Caracter,
      Numeric,
      Decimal,
      Date
    };

    #endregion // Internal Enum

    #region Static Properties

    #region _LOG_ID

    /// <summary>
    /// RSR_ID of the RUNNINGSERVICES row that Log updates. StopLog and StopLogWithError reset it to
    /// -1.
    /// </summary>
    private static Decimal gLOG_ID;
    /// <summary>
    /// Created when a log run opens and collects each message through AddLogMessage. The stop
    /// methods pass it the run id and then set it to null.
    /// </summary>
    private static RunningServicesExec gRunningServicesExec;

    public static Decimal _LOG_ID
    {
      get
      {
        return gLOG_ID;
      }
      set
      {
        gLOG_ID = value;
      }
    }

    #endregion // _LOG_ID

    #endregion // Static Properties

    #region Private Static Methods

    #region HasDecimal

    /// <summary>
    /// Returns false when the text parses as an int. Otherwise it parses the text as a decimal in
    /// the current culture and compares it with Convert.ToInt32 of the same value, which rounds.
    /// Under a culture with a period as decimal separator, "12.00" gives 12 == 12, so false, and
    /// "12.5" gives 12 != 12.5, so true. Text that is not numeric, or that rounds outside the int
    /// range, throws.
    /// </summary>
    private static Boolean HasDecimal(String pValue)
    {
      Boolean hasDecimalValues;
      int integerValue;
      if (int.TryParse(pValue, out integerValue))
      {
        hasDecimalValues = false;
      }
      else
      {
        if (Convert.ToInt32(Convert.ToDecimal(pValue)) != Convert.ToDecimal(pValue))
          hasDecimalValues = true;
        else
          hasDecimalValues = false;
      }
      return hasDecimalValues;
    }

    #endregion // HasDecimal

    #region Format

    /// <summary>
    /// Returns an empty string for any FieldType value outside the four handled cases.
    /// </summary>
    private static String Format(String pValue, FieldType pType)
    {
      String returnValue = String.Empty;

      switch (pType)
      {
        case FieldType.Decimal:
          returnValue = FormatDecimalValue(pValue);
          break;      
        case FieldType.Numeric:
          returnValue = FormatIntegerValue(pValue);
          break;
        case FieldType.Caracter:
          returnValue = FormatStringValue(pValue);
          break;
        // Dates are already formatted to text by the callers, so they are quoted like any string.
        case FieldType.Date:
          returnValue = FormatStringValue(pValue);
          break;
      }
      
      return returnValue;
    }
    
    #endregion // Format

    #region Format Values

    /// <summary>
    /// Empty input becomes "0". A value with a fractional part is quoted exactly as given. A whole
    /// value is rewritten as a plain int, so "7.00" is written as 7 under a culture with a period
    /// as decimal separator.
    /// </summary>
    private static String FormatDecimalValue(String pValue)
    {
       
        String returnValue = String.Empty;
        if (pValue != String.Empty)
        {
           if (HasDecimal(pValue))
             returnValue = "\"" + pValue + "\""; 
           else
             returnValue = Convert.ToInt32(Convert.ToDecimal(pValue)).ToString();
        }
        else
        {
          returnValue = "0";
        }
       

        return returnValue;
    }

    /// <summary>
    /// Passes the text through unchanged and unquoted, with no check that it is numeric. Empty
    /// input becomes "0".
    /// </summary>
    private static String FormatIntegerValue(String pValue)
    {
      String returnValue = String.Empty;

      if(pValue != String.Empty)
        returnValue = pValue;
      else
        returnValue = "0";

      return returnValue;
    }

    /// <summary>
    /// Wraps the value in double quotes. Empty input becomes an empty quoted pair rather than a
    /// bare gap between commas.
    /// </summary>
    private static String FormatStringValue(String pValue)
    { 
        String returnValue = String.Empty;
        if (pValue != String.Empty)
          returnValue = "\"" + pValue + "\"";
        else
          returnValue = "\"\"";

        return returnValue;
    }
    #endregion // Format Values 
 
    #region ProcessFileEstado

    /// <summary>
    /// Imports one record per marked line from field[5]. The loop stops only on return code 1, so
    /// any other non-zero code lets the loop continue and is committed with the rest. A marked line
    /// with fewer than six fields throws inside the try, which counts as code 1 and rolls back
    /// everything imported so far.
    /// </summary>
    private static String ProcessFileEstado(out Decimal pReturnId, String pFileName, String pUserName)
    {
      String message = String.Empty;
      FileReader fileEstado = null;
      Decimal returnId = 0;
      // Created outside the try, so a failure to open the database is not caught here; ProcessFile
      // catches it.
      Transaction transaction = new Transaction(DataBase.Instance.CreateDatabase());

      try
      {
        fileEstado = new FileReader(pFileName);
        String[] field;

        foreach (Object fileLine in fileEstado.Lines)
        {
          field = fileLine.ToString().Replace("\"", String.Empty).Split(new Char[] { gSeparatorCharacter });
          if (field != null && field.Length > 2 && field[0] == gValidLinePosition0 && field[1] == gValidLinePosition1)
          {
            Log("3", String.Format("Processando a taxa {0} para estado {1}.", field[4], field[5]), EventLogEntryType.Information, EventLogLevel.MethodProcessInfo);
            // message is overwritten by every call, so the caller receives the text from the last
            // line processed.
            returnId = PosFiscalDo.ImportTaxes(transaction, out message, field[5], pUserName);
            if (returnId == 1)
              break;
          }
        }
      }
      catch (Exception ex)
      {
        returnId = 1;
        message = ex.Message;
      }

      if(returnId == 1)
        transaction.Rollback();
      else
        transaction.Commit();

      pReturnId = returnId;
      return message;
    }

    #endregion // ProcessFileEstado

    #region ProcessFileLinh

    /// <summary>
    /// field[2] is the numeric line id and field[4] the description. The first non-zero return code
    /// stops the loop, and the whole file is committed only when every line returned 0.
    /// </summary>
    private static String ProcessFileLinh(out Decimal pReturnId, String pFileName, String pUserName)
    {
      String message = String.Empty;
      FileReader fileLinh = null;
      Decimal returnId = 0;
      Transaction transaction = new Transaction(DataBase.Instance.CreateDatabase());

      try
      {
        fileLinh = new FileReader(pFileName);
        String[] field;

        foreach (Object fileLine in fileLinh.Lines)
        {
          field = fileLine.ToString().Replace("\"", String.Empty).Split(new Char[] { gSeparatorCharacter });
          if (field != null && field.Length > 2 && field[0] == gValidLinePosition0 && field[1] == gValidLinePosition1)
          {
            Log("3", String.Format("Processando a linha {0} com a descrição {1}.", field[2], field[4]), EventLogEntryType.Information, EventLogLevel.MethodProcessInfo);
            returnId = PosFiscalDo.ImportLine(transaction, out message, field[2].DBToDecimal(), field[4], field[5], pUserName);
            if (returnId != 0)
            {
              break;
            }
          }
        }
      }
      catch (Exception ex)
      {
        returnId = 1;
        message = ex.Message;
      }

      if(returnId == 0)
        transaction.Commit();
      else
        transaction.Rollback();

      pReturnId = returnId;      
      return message;
    }

    #endregion // ProcessFileLinh

    #region ProcessFileLoca

    /// <summary>
    /// field[2] is passed twice, once converted to a decimal and once as raw text. Any non-zero
    /// code stops the loop and rolls back the whole file.
    /// </summary>
    private static String ProcessFileLoca(out Decimal pReturnId, String pFileName, String pUserName)
    {
      String message = String.Empty;
      FileReader fileLoca = null;
      Decimal returnId = 0;
      Transaction transaction = new Transaction(DataBase.Instance.CreateDatabase());

      try
      {
        fileLoca = new FileReader(pFileName);
        String[] field;

        foreach (Object fileLine in fileLoca.Lines)
        {
          field = fileLine.ToString().Replace("\"", String.Empty).Split(new Char[] { gSeparatorCharacter });
          if (field != null && field.Length > 2 && field[0] == gValidLinePosition0 && field[1] == gValidLinePosition1)
          {
            Log("3", String.Format("Processando o ponto {0} com a descrição {1}.", field[2], field[3]), EventLogEntryType.Information, EventLogLevel.MethodProcessInfo);
            returnId = PosFiscalDo.ImportPoint(transaction, out message, field[2].DBToDecimal(), field[2], field[3], pUserName);

            if (returnId != 0)
            {
              break;
            }
          }
        }
      }
      catch (Exception ex)
      {
        returnId = 1;
       message = ex.Message;
      }

      if (returnId == 0)
        transaction.Commit();
      else
        transaction.Rollback();

      pReturnId = returnId;
      return message;
    }

    #endregion // ProcessFileLoca

    #region ProcessFileDeho

    /// <summary>
    /// Does not split lines or check markers. The whole file is read as one string and handed to
    /// ImportRouteXPoint, which does all the parsing in one call.
    /// </summary>
    private static String ProcessFileDeho(out Decimal pReturnId, String pFileName, String pUserName)
    {
      Decimal returnId = 0;
      String message = String.Empty;
      String fileContent = String.Empty;
      Transaction transaction = new Transaction(DataBase.Instance.CreateDatabase());
      try
      {
        using (StreamReader stream = new StreamReader(pFileName))
        {
          fileContent = stream.ReadToEnd();
        }

        returnId = PosFiscalDo.ImportRouteXPoint(transaction, out message, fileContent, pUserName);
      }
      catch (Exception ex)
      {
        returnId = 1;
        message = ex.Message;
      }

      if(returnId == 0)
        transaction.Commit();
      else
        transaction.Rollback();

      pReturnId = returnId;
      return message;
    }

    #endregion // ProcessFileDeho

    #region ProcessFileHora

    /// <summary>
    /// Loads departure times in a single transaction. It first calls UpdateStatusAll with "X", then
    /// imports each marked line into both the departure table and a temporary table, and finally
    /// calls InactivateStatusX. Any failure rolls back all three steps together.
    /// </summary>
    private static String ProcessFileHora(out Decimal pReturnId, String pFileName, String pUserName)
    {
      OperationResult operationResult = new OperationResult();
      Decimal returnId = 0;
      DateTime departureTime;
      Decimal statusTypeDirection = 0;
      Boolean onForAllInNextOperation = true;
      String message = string.Empty;
      String field33Old = string.Empty;
      FileReader fileHour = null;
      Transaction transaction = new Transaction(DataBase.Instance.CreateDatabase());

      try
      {
        operationResult = PosFiscalDo.UpdateStatusAll(transaction, "X");
        // When the initial status update fails, the file is never read, and the error text from
        // operationResult becomes the message.
        if (operationResult.IsValid)
        {
          fileHour = new FileReader(pFileName);
          String[] field;

          foreach (Object fileLine in fileHour.Lines)
          {
            field = fileLine.ToString().Replace("\"", String.Empty).Split(new Char[] { gSeparatorCharacter });
            if (field != null && field.Length > 2 && field[0] == gValidLinePosition0 && field[1] == gValidLinePosition1)
            {
              // field[6] holds the time as digits: the last two are minutes and the rest are
              // hours. "0730" and "730" both give 07:30 on day 0001-01-01. Fewer than two
              // characters, or an hour above 23, throws and rolls back the file.
              departureTime = new DateTime(1, 1, 1, field[6].Substring(0, field[6].Length - 2).DBToUInt16(), field[6].Substring(field[6].Length - 2, 2).DBToUInt16(), 0);

              Log("3", String.Format("Processando a linha {0} para o sentido {1} com o horário {2}.", field[2], field[9], departureTime.ToString("HH:mm")), EventLogEntryType.Information, EventLogLevel.MethodProcessInfo);
            
              // "V" maps to 1 and "I" maps to 0. Any other value keeps the direction from the
              // previous line, which starts at 0.
              if (field[9].ToString() == "V")
                statusTypeDirection = 1;
              else if (field[9].ToString() == "I")
                statusTypeDirection = 0;

              returnId = PosFiscalDo.ImportLineDeParture(transaction ,out message, field[2].DBToDecimal(), statusTypeDirection,
                                                              departureTime, pUserName, field[3].DBToDecimal());

              if (returnId != 0)
              {
                break;
              }

              Log("3", String.Format("Inserindo na tabela temporária a linha {0} para o sentido {1} com o horário {2}.", field[2], field[9], departureTime.ToString("HH:mm")), EventLogEntryType.Information, EventLogLevel.MethodProcessInfo);
              // onForAllInNextOperation is true only for the first line that reaches this call; it
              // is cleared after a successful insert.
              returnId = PosFiscalDo.ImportTmpLineDeParture(transaction, out message, field[2].DBToDecimal(), field[3].DBToDecimal(), field[4],
                                                              field[5], departureTime, field[7].DBToDecimal(), field[8].DBToDecimal(),
                                                              field[9], onForAllInNextOperation);

              if (returnId != 0)
              {
                break;
              }
  
              field33Old = field[2];
              onForAllInNextOperation = false;
            }
          }
        }

        // This still runs after the loop breaks on a non-zero code. The commit test below then
        // rejects the transaction because returnId is not 0.
        if (operationResult.IsValid)
          operationResult = PosFiscalDo.InactivateStatusX(transaction);

        // An invalid result from either status step replaces any import message with the collected
        // error text.
        if (!operationResult.IsValid)
        {
          returnId = 1;
          message = operationResult.GetFullErrorMessages();
        }
      }
      catch (Exception ex)
      {
        returnId = 1;
        message = ex.Message;
      }

      if (returnId == 0 && operationResult.IsValid)
        transaction.Commit();
      else
        transaction.Rollback();

      pReturnId = returnId;
      return message;
    }

    #endregion // ProcessFileHora

    #region ProcessFileTipa

    /// <summary>
    /// Reads user-type fares into a temporary table and takes no user name. The first inserted line
    /// is flagged through onTmpExternalUserForAllInNextOperation. Any non-zero code stops the loop
    /// and rolls back the file.
    /// </summary>
    private static String ProcessFileTipa(out Decimal pReturnId, String pFileName)
    {
      String message = String.Empty;
      FileReader fileTipa = null;
      Decimal returnId = 0;
      Boolean onTmpExternalUserForAllInNextOperation = true;
      Transaction transaction = new Transaction(DataBase.Instance.CreateDatabase());

      try
      {
        fileTipa = new FileReader(pFileName);
        String[] field;

        foreach (Object fileLine in fileTipa.Lines)
        {
          field = fileLine.ToString().Replace("\"", String.Empty).Split(new Char[] { gSeparatorCharacter });
          if (field != null && field.Length > 2 && field[0] == gValidLinePosition0 && field[1] == gValidLinePosition1)
          {
            Log("3", String.Format("Inserindo na tabela temporária a linha {0} com o tipo de usuário {1} e o valor {2}.", field[5], field[2], field[4]), EventLogEntryType.Information, EventLogLevel.MethodProcessInfo);
            // Periods are turned into commas before parsing with pt-BR, where the comma is the
            // decimal separator, so "12.50" becomes "12,50" and parses as 12.50.
            returnId = PosFiscalDo.ImportTmpExternalUserTypes(transaction, out message, field[2], field[3],
                                                                   Convert.ToDecimal(field[4].Replace(".", ","), new CultureInfo("pt-BR")),
                                                                   field[5].DBToDecimal(), field[6], field[7], field[8],
                                                                   onTmpExternalUserForAllInNextOperation);

            if (returnId != 0)
            {
              break;
            }

            onTmpExternalUserForAllInNextOperation = false;
          }
        }
      }
      catch (Exception ex)
      {
        returnId = 1;
        message = ex.Message;
      }

      if (returnId == 0)
        transaction.Commit();
      else
        transaction.Rollback();

      pReturnId = returnId;
      return message;
    }

    #endregion // ProcessFileTipa


    #region ProcessFileOper

    /// <summary>
    /// Unlike the other importers, this one commits or rolls back each line separately, so earlier
    /// lines stay saved when a later line fails. The loop never breaks on a return code, so
    /// pReturnId and the message reflect the last marked line. Only an exception sets code 1 for
    /// the file as a whole.
    /// </summary>
    private static String ProcessFileOper(out Decimal pReturnId, String pFileName, String pUserName)
    {
      String message = String.Empty;
      FileReader fileOper = null;
      Decimal returnId = 0;
      Transaction transaction = null;
      String logMessage = String.Empty;

      try
      {
        fileOper = new FileReader(pFileName);
        String[] field = null;

        foreach (Object fileLine in fileOper.Lines)
        {
          // A new transaction is opened for every line read, before the marker check decides
          // whether the line is used.
          transaction = new Transaction(DataBase.Instance.CreateDatabase());
          field = fileLine.ToString().Replace("\"", String.Empty).Split(new Char[] { gSeparatorCharacter });
          if (field != null && field.Length > 2 && field[0] == gValidLinePosition0 && field[1] == gValidLinePosition1)
          {
            Log("3", String.Format("Processando o ponto de origem {0}, ponto de destino {1} para a rota {2} com a data de vigência da tarifa {3}.", new Object[]{field[3], field[4], 
                                                                                                               field[2], field[15]}), EventLogEntryType.Information, EventLogLevel.MethodProcessInfo);
      
            // field[15] is read as yyMMdd: characters 0-1 plus 2000 give the year, 2-3 the month
            // and 4-5 the day. Fields 8 to 12 are decimals that go through the same
            // period-to-comma pt-BR parse as the fare file.
            returnId = PosFiscalDo.ImportEcfPointXPriceMT(transaction, out message, field[3].DBToDecimal(), field[4].DBToDecimal(), field[2].DBToDecimal(),
                                                    Convert.ToDecimal(field[8].Replace(".", ","), new CultureInfo("pt-BR")),
                                                    new DateTime(field[15].Substring(0, 2).DBToUInt16() + 2000, field[15].Substring(2, 2).DBToUInt16(), field[15].Substring(4,2).DBToUInt16()),
                                                    Convert.ToDecimal(field[9].Replace(".", ","), new CultureInfo("pt-BR")),
                                                    Convert.ToDecimal(field[10].Replace(".", ","), new CultureInfo("pt-BR")),
                                                    Convert.ToDecimal(field[11].Replace(".", ","), new CultureInfo("pt-BR")),
                                                    Convert.ToDecimal(field[12].Replace(".", ","), new CultureInfo("pt-BR")),
                                                    pUserName);

            if (returnId != 0)
            {
              // Codes 2, 3 and 4 mean the origin point, the destination point, or both are not
              // linked to the route. These are logged as errors but still committed. Any higher
              // code logs an empty message.
              if (returnId > 1)
              {
                logMessage = String.Empty;
                if (returnId == 2)
                  logMessage = String.Format("Ponto de Origem ({0}) não associado a rota ({1}).", field[3], field[2]);
                else if (returnId == 3)
                  logMessage = String.Format("Ponto de destino ({0}) não associado a rota ({1}).", field[4], field[2]);
                else if (returnId == 4)
                  logMessage = String.Format("Ponto de Origem ({0}) e Ponto de Destino ({1}) não associado a rota ({2}).", field[3], field[4], field[2]);
              
                Log("3", logMessage, EventLogEntryType.Error, EventLogLevel.Error);
              }
            }

            // Only code 1 rolls back, so codes 2 to 4 commit whatever the call wrote.
            if (returnId == 1)
              transaction.Rollback();
            else
              transaction.Commit();

            transaction = null;
          }
        }

        logMessage = String.Empty;
        // Runs on a fresh database object outside any transaction. A failure here is only logged
        // and does not change the return code.
        if (!PosFiscalDo.DeleteTempTable(DataBase.Instance.CreateDatabase(), out logMessage))
          Log("3", logMessage, EventLogEntryType.Error, EventLogLevel.Error);
      }
      catch (Exception ex)
      {
        // Rolls back the line in progress when the exception came after its transaction was
        // opened. Lines committed earlier stay saved.
        if(transaction != null)
          transaction.Rollback();
        returnId = 1;
        message = ex.Message;
      }

      pReturnId = returnId;
      return message;
    }

    #endregion // ProcessFileOper

    #region ExecuteProc

    /// <summary>
    /// Calls an export procedure with a fixed version 10001, operator id and date range, and reads
    /// the P_CUR cursor into a table. Any failure is thrown on to the caller.
    /// </summary>
    private static DataTable ExecuteProc(String pProcName, Decimal pTpId, DateTime pStartDate, DateTime pEndDate)
    {
      DataTable returnTable = new DataTable();
      
      SqlQuery procQuery;
      List<IDataParameter> parametros = new List<IDataParameter>();
      int paramResult = 0;
      string paramResultMsg = string.Empty;
      int procVersion = 10001;
      DataTable paramOut = null;
      CYREVIA.Framework.DataBase.DataBase dataBase = DataBase.Instance.CreateDatabase();
      
      try
      {
        procQuery = new SqlQuery(dataBase, pProcName);

        IDataParameter parameter = procQuery.DataBase.CreateParameter();
        ((OracleParameter) parameter).OracleType = OracleType.UInt32;
        parameter.ParameterName = "P_PROC_VERSION";
        parameter.Direction = ParameterDirection.Input;
        parameter.Value = procVersion;
        parametros.Add(parameter);

        parameter = procQuery.DataBase.CreateParameter();
        ((OracleParameter)parameter).OracleType = OracleType.UInt32;
        // P_RESULT and P_RESULT_MSG are declared as outputs, but this method never reads them
        // after execution. Only the P_CUR cursor reaches the caller.
        parameter.ParameterName = "P_RESULT";
        parameter.Direction = ParameterDirection.Output;
        parameter.Value = paramResult;
        parametros.Add(parameter);

        parameter = procQuery.DataBase.CreateParameter();
        ((OracleParameter)parameter).OracleType = OracleType.VarChar;
        ((OracleParameter)parameter).Size = 1000;
        parameter.ParameterName = "P_RESULT_MSG";
        parameter.Direction = ParameterDirection.Output;
        parameter.Value = paramResultMsg;
        parametros.Add(parameter);

        parameter = procQuery.DataBase.CreateParameter();
        ((OracleParameter)parameter).OracleType = OracleType.UInt32;
        parameter.ParameterName = "P_TP_ID";
        parameter.Direction = ParameterDirection.Input;
        // The decimal operator id is sent through a parameter typed as unsigned 32-bit.
        parameter.Value = pTpId;
        parametros.Add(parameter);

        parameter = procQuery.DataBase.CreateParameter();
        ((OracleParameter)parameter).OracleType = OracleType.DateTime;
        parameter.ParameterName = "P_START_DATE";
        parameter.Direction = ParameterDirection.Input;
        parameter.Value = pStartDate;
        parametros.Add(parameter);

        parameter = procQuery.DataBase.CreateParameter();
        ((OracleParameter)parameter).OracleType = OracleType.DateTime;
        parameter.ParameterName = "P_END_DATE";
        parameter.Direction = ParameterDirection.Input;
        parameter.Value = pEndDate;
        parametros.Add(parameter);

        parameter = procQuery.DataBase.CreateParameter();
        ((OracleParameter)parameter).OracleType = OracleType.Cursor;
        parameter.ParameterName = "P_CUR";
        parameter.Direction = ParameterDirection.Output;
        parameter.Value = paramOut;
        parametros.Add(parameter);

        procQuery.Parameters.AddRange(parametros);

        // The table returned is built from the output cursor of the procedure named in pProcName.
        returnTable = procQuery.ExecuteDataTableProc();
      }
      catch (Exception)
      {
        throw;
      }

      return returnTable;
    }

    #endregion // ExecuteProc

    #endregion // Private Static Methods
      
    #region Public Static Methods

    #region Export

    /// <summary>
    /// Writes the three CDI files into pDir, overwriting any earlier copies, and then zips the
    /// directory into a file named pDir plus ".zip" next to it. For example, "out/run1" produces
    /// "out/run1.zip". LogExport rethrows its own failures, so a failed log write stops the export.
    /// </summary>
    public static void Export(String pDir, DateTime pUdtmDtStartDvs, DateTime pUdtmDtStopDvs, Decimal pTpId)
    {
      try
      {
        LogExport("3", String.Format("Exportando arquivo SGVEVEND.CDI"), EventLogEntryType.Information);
        StringWriter csv = ExportSGVEVEND(pUdtmDtStartDvs, pUdtmDtStopDvs, pTpId);
        StreamWriter sw = new StreamWriter(System.IO.Path.Combine(pDir, "SGVEVEND.CDI"));
        sw.Write(csv.ToString());
        sw.Close();
        LogExport("3", String.Format("Fim da exportação do arquivo SGVEVEND.CDI"), EventLogEntryType.Information);
        
        LogExport("3", String.Format("Exportando arquivo SGVECAIX.CDI"), EventLogEntryType.Information);
        csv = ExportSGVECAIX(pUdtmDtStartDvs, pUdtmDtStopDvs, pTpId);
        sw = new StreamWriter(System.IO.Path.Combine(pDir, "SGVECAIX.CDI"));
        sw.Write(csv.ToString());
        sw.Close();
        LogExport("3", String.Format("Fim da exportação do arquivo SGVECAIX.CDI"), EventLogEntryType.Information);
        
        LogExport("3", String.Format("Exportando arquivo SGVEVIAG.CDI"), EventLogEntryType.Information);
        csv = ExportSGVEVIAG(pUdtmDtStartDvs, pUdtmDtStopDvs, pTpId);
        sw = new StreamWriter(System.IO.Path.Combine(pDir, "SGVEVIAG.CDI"));
        sw.Write(csv.ToString());
        sw.Close();
        LogExport("3", String.Format("Fim da exportação do arquivo SGVEVIAG.CDI"), EventLogEntryType.Information);
          
        LogExport("3", String.Format("Compactando arquivos e criando pacote único."), EventLogEntryType.Information);
        ZipFile zipFile = new ZipFile(pDir + ".zip");
        // add the directory to the zip archive
        zipFile.AddDirectory(pDir, string.Empty);
        zipFile.Save();
        LogExport("3", String.Format("Arquivos compactados corretamente."), EventLogEntryType.Information);
      }
      catch (Exception ex)
      {
        throw ex;
      }
    }

    #endregion // Export

    #region ExportSGVEVEND

    /// <summary>
    /// Builds the sales file: a header naming 27 fields, then one line per row returned by
    /// EXT_ECF_SALES. Each line starts with the two markers that the importers also check. When the
    /// procedure returns null, only the first four header lines are written.
    /// </summary>
    public static StringWriter ExportSGVEVEND(DateTime pUdtmDtStartDvs, DateTime pUdtmDtStopDvs, Decimal pTpId)
    {
      DataTable sgvevend = null;
      StringWriter csv = new StringWriter();
      String line = string.Empty;
      try
      {

        csv.WriteLine("#CDBID: CASL");
        csv.WriteLine("#MAJREV: 2");
        csv.WriteLine("#MINREV: 0");
        csv.WriteLine("#FLDCNT: 27");

        sgvevend = ExecuteProc("EXT_ECF_SALES", pTpId, pUdtmDtStartDvs, pUdtmDtStopDvs);
        if (sgvevend != null)
        {
          // The record count comes from the same table that the loop below writes, so it always
          // matches the number of data lines.
          csv.WriteLine("#RECCNT: " + sgvevend.Rows.Count.ToString());
          csv.WriteLine("#SYNCMODE: PDA_TO_PC");
          csv.WriteLine("#FLDNUM:1 TYPE:N SIZE:0");
          csv.WriteLine("#FLDNUM:2 TYPE:S SIZE:0");
          csv.WriteLine("#FLDNUM:3 TYPE:N SIZE:0");
          csv.WriteLine("#FLDNUM:4 TYPE:S SIZE:0");
          csv.WriteLine("#FLDNUM:5 TYPE:S SIZE:0");
          csv.WriteLine("#FLDNUM:6 TYPE:S SIZE:0");
          csv.WriteLine("#FLDNUM:7 TYPE:S SIZE:0");
          csv.WriteLine("#FLDNUM:8 TYPE:S SIZE:0");
          csv.WriteLine("#FLDNUM:9 TYPE:N SIZE:0");
          csv.WriteLine("#FLDNUM:10 TYPE:S SIZE:0");
          csv.WriteLine("#FLDNUM:11 TYPE:N SIZE:0");
          csv.WriteLine("#FLDNUM:12 TYPE:S SIZE:0");
          csv.WriteLine("#FLDNUM:13 TYPE:N SIZE:0");
          csv.WriteLine("#FLDNUM:14 TYPE:S SIZE:0");
          csv.WriteLine("#FLDNUM:15 TYPE:S SIZE:0");
          csv.WriteLine("#FLDNUM:16 TYPE:S SIZE:0");
          csv.WriteLine("#FLDNUM:17 TYPE:S SIZE:0");
          csv.WriteLine("#FLDNUM:18 TYPE:S SIZE:0");
          csv.WriteLine("#FLDNUM:19 TYPE:N SIZE:0");
          csv.WriteLine("#FLDNUM:20 TYPE:S SIZE:0");
          csv.WriteLine("#FLDNUM:21 TYPE:N SIZE:0");
          csv.WriteLine("#FLDNUM:22 TYPE:N SIZE:0");
          csv.WriteLine("#FLDNUM:23 TYPE:N SIZE:0");
          csv.WriteLine("#FLDNUM:24 TYPE:N SIZE:0");
          csv.WriteLine("#FLDNUM:25 TYPE:N SIZE:0");
          csv.WriteLine("#FLDNUM:26 TYPE:N SIZE:0");
          csv.WriteLine("#FLDNUM:27 TYPE:N SIZE:0");
          Decimal fareValue;
          foreach (DataRow rowSales in sgvevend.Rows)
          {
            line = "0X00000000,0X0000";

            line += "," + Format(rowSales["ECFT_CCF"].ToString(), FieldType.Numeric);
            line += "," + Format(rowSales["ECFT_COO"].ToString(), FieldType.Caracter);
            line += "," + Format(rowSales["ECFLD_EXTSRVCODE"].ToString(), FieldType.Numeric);
            line += "," + Format(rowSales["OPENINGDATE"].DBToDateTime().ToString("dd/MM/yyyy"), FieldType.Caracter);
            line += "," + Format(rowSales["SALEDATE"].DBToDateTime().ToString("dd/MM/yyyy"), FieldType.Caracter);
            line += "," + Format(rowSales["SALEDATE"].DBToDateTime().ToString("HH:mm"), FieldType.Caracter);
            line += "," + Format(rowSales["ECFT_PAYMENTMODE"].ToString(), FieldType.Caracter);
            line += "," + Format(rowSales["UDS_PRSHRIDCOB"].ToString(), FieldType.Caracter);
            line += "," + Format(rowSales["UDS_ID"].ToString(), FieldType.Numeric);
            line += "," + Format(rowSales["CD_SALE"].ToString(), FieldType.Caracter);
            // The total fare is the sum of seven columns. For example, 10.50 + 1.25 + 0.75 with
            // the rest at 0 gives 12.50, written as "12,50" once the period is swapped for a
            // comma.
            fareValue = new Decimal(0);
            fareValue += rowSales["ECFT_FAREVALUE"].DBToDecimal();
            fareValue += rowSales["ECFT_FARETAXVALUE"].DBToDecimal();
            fareValue += rowSales["TAXA_EMBARQUE"].DBToDecimal();
            fareValue += rowSales["TAXA_SEGURO"].DBToDecimal();
            fareValue += rowSales["TAXA_PEDAGIO"].DBToDecimal();
            fareValue += rowSales["OUTRAS_TAXAS"].DBToDecimal();
            fareValue += rowSales["ECFAFA_FEETAXVALUE"].DBToDecimal();
            
            // The swap runs on the text produced by decimal.ToString in the current culture, so it
            // only changes a period that culture produced.
            line += "," + Format(fareValue.ToString(), FieldType.Caracter).Replace(".", ",");
            line += "," + Format(rowSales["TP_SALE"].ToString(), FieldType.Caracter);
            line += "," + Format(rowSales["UDTM_ID"].ToString(), FieldType.Numeric);
            line += "," + Format(rowSales["PALM"].ToString(), FieldType.Caracter);
            line += "," + Format(rowSales["TP_EXTCODE"].ToString(), FieldType.Caracter);
            line += "," + Format(rowSales["VEH_ID"].ToString(), FieldType.Caracter);
			      line += "," + Format(rowSales["ECFLD_TIME"].DBToDateTime().ToString("dd/MM/yyyy"), FieldType.Caracter);
            line += "," + Format(rowSales["ECFLD_TIME"].DBToDateTime().ToString("HH:mm"), FieldType.Caracter);
            line += "," + Format(rowSales["SALE"].ToString(), FieldType.Caracter);
            line += "," + Format(rowSales["COORDINATED"].ToString(), FieldType.Caracter);
            line += "," + Format(rowSales["ECFLN_ID"].ToString(), FieldType.Numeric);
            line += "," + Format(rowSales["CU_SECIDENTRY"].ToString(), FieldType.Numeric);
            line += "," + Format(rowSales["CU_SECIDEXIT"].ToString(), FieldType.Numeric);
            // These four tax columns are written again on their own, even though the fare total
            // above already includes them.
            line += "," + Format(rowSales["TAXA_EMBARQUE"].ToString(), FieldType.Caracter).Replace(".", ",");
            line += "," + Format(rowSales["TAXA_SEGURO"].ToString(), FieldType.Caracter).Replace(".", ",");
            line += "," + Format(rowSales["TAXA_PEDAGIO"].ToString(), FieldType.Caracter).Replace(".", ",");
            line += "," + Format(rowSales["OUTRAS_TAXAS"].ToString(), FieldType.Caracter).Replace(".", ",");

            csv.WriteLine(line);
          }
        }
      }
      catch (Exception ex)
      {
        throw ex;
      }

      return csv;
    }
    #endregion // ExportSGVEVEND

    #region ExportSGVECAIX

    /// <summary>
    /// Builds the cash-register file: 13 fields per row from EXT_ECF_CASHES, with each link date
    /// split into separate date and time fields. Money columns are quoted, and any period is
    /// replaced with a comma.
    /// </summary>
    public static StringWriter ExportSGVECAIX(DateTime pUdtmDtStartDvs, DateTime pUdtmDtStopDvs, Decimal pTpId)
    {
      DataTable sgvecaix = null;
      StringWriter csv = new StringWriter();
      String line = string.Empty;
      try
      {

        csv.WriteLine("#CDBID: CASL");
        csv.WriteLine("#MAJREV: 2");
        csv.WriteLine("#MINREV: 0");
        csv.WriteLine("#FLDCNT: 13");

        sgvecaix = ExecuteProc("EXT_ECF_CASHES", pTpId, pUdtmDtStartDvs, pUdtmDtStopDvs);
        if (sgvecaix != null)
        {
          csv.WriteLine("#RECCNT: " + sgvecaix.Rows.Count.ToString());
          csv.WriteLine("#SYNCMODE: PDA_TO_PC");
          csv.WriteLine("#FLDNUM:1 TYPE:N SIZE:0");
          csv.WriteLine("#FLDNUM:2 TYPE:S SIZE:0");
          csv.WriteLine("#FLDNUM:3 TYPE:S SIZE:0");
          csv.WriteLine("#FLDNUM:4 TYPE:S SIZE:0");
          csv.WriteLine("#FLDNUM:5 TYPE:S SIZE:0");
          csv.WriteLine("#FLDNUM:6 TYPE:S SIZE:0");
          csv.WriteLine("#FLDNUM:7 TYPE:S SIZE:0");
          csv.WriteLine("#FLDNUM:8 TYPE:N SIZE:0");
          csv.WriteLine("#FLDNUM:9 TYPE:N SIZE:0");
          csv.WriteLine("#FLDNUM:10 TYPE:N SIZE:0");
          csv.WriteLine("#FLDNUM:11 TYPE:N SIZE:0");
          csv.WriteLine("#FLDNUM:12 TYPE:N SIZE:0");
          csv.WriteLine("#FLDNUM:13 TYPE:S SIZE:0");

          foreach (DataRow rowSales in sgvecaix.Rows)
          {
            line = "0X00000000,0X0000";
            line += "," + Format(rowSales["UDS_ID"].ToString(), FieldType.Numeric);
            line += "," + Format(rowSales["UDS_PRSHRIDMOT"].ToString(), FieldType.Caracter);
            line += "," + Format(rowSales["TP_EXTCODE"].ToString(), FieldType.Caracter);
            line += "," + Format(rowSales["UDS_STADATE_VINC_MOT"].DBToDateTime().ToString("dd/MM/yyyy"), FieldType.Caracter);
            line += "," + Format(rowSales["UDS_STADATE_VINC_MOT"].DBToDateTime().ToString("HH:mm"), FieldType.Caracter);
            line += "," + Format(rowSales["UDS_ENDDATE_VINC_MOT"].DBToDateTime().ToString("dd/MM/yyyy"), FieldType.Caracter);
            line += "," + Format(rowSales["UDS_ENDDATE_VINC_MOT"].DBToDateTime().ToString("HH:mm"), FieldType.Caracter);
            line += "," + Format(rowSales["VL_SALE"].ToString(), FieldType.Caracter).Replace(".", ",");
            line += "," + Format(rowSales["VL_COMISSAO"].ToString(), FieldType.Caracter).Replace(".", ",");
            line += "," + Format(rowSales["VL_TROCO"].ToString(), FieldType.Caracter).Replace(".", ",");
            line += "," + Format(rowSales["VL_ACERTO"].ToString(), FieldType.Caracter).Replace(".", ",");
            line += "," + Format(rowSales["VL_CASH"].ToString(), FieldType.Caracter).Replace(".", ",");
            line += "," + Format(rowSales["PALM"].ToString(), FieldType.Caracter);

            csv.WriteLine(line);
          }
        }
      }
      catch (Exception ex)
      {
        throw ex;
      }

      return csv;
    }

    #endregion // ExportSGVECAIX

    #region ExportSGVEVIAG

    /// <summary>
    /// Builds the trips file: 9 fields per row from EXT_ECF_TRIPS, with start and stop times each
    /// split into date and time fields.
    /// </summary>
    public static StringWriter ExportSGVEVIAG(DateTime pUdtmDtStartDvs, DateTime pUdtmDtStopDvs, Decimal pTpId)
    {
      DataTable sgvevviag = null;
      StringWriter csv = new StringWriter();
      String line = string.Empty;
      try
      {

        csv.WriteLine("#CDBID: CASL");
        csv.WriteLine("#MAJREV: 2");
        csv.WriteLine("#MINREV: 0");
        csv.WriteLine("#FLDCNT: 9");

        sgvevviag = ExecuteProc("EXT_ECF_TRIPS", pTpId, pUdtmDtStartDvs, pUdtmDtStopDvs);
        if (sgvevviag != null)
        {
          csv.WriteLine("#RECCNT: " + sgvevviag.Rows.Count.ToString());
          csv.WriteLine("#SYNCMODE: PDA_TO_PC");
          csv.WriteLine("#FLDNUM:1 TYPE:N SIZE:0");
          csv.WriteLine("#FLDNUM:2 TYPE:S SIZE:0");
          csv.WriteLine("#FLDNUM:3 TYPE:N SIZE:0");
          csv.WriteLine("#FLDNUM:4 TYPE:N SIZE:0");
          csv.WriteLine("#FLDNUM:5 TYPE:S SIZE:0");
          csv.WriteLine("#FLDNUM:6 TYPE:S SIZE:0");
          csv.WriteLine("#FLDNUM:7 TYPE:S SIZE:0");
          csv.WriteLine("#FLDNUM:8 TYPE:S SIZE:0");
          csv.WriteLine("#FLDNUM:9 TYPE:S SIZE:0");
          
          foreach (DataRow rowSales in sgvevviag.Rows)
          {
            line = "0X00000000,0X0000";
            line += "," + Format(rowSales["UDTM_ID"].ToString(),FieldType.Numeric);
            line += "," + Format(rowSales["VEH_ID"].ToString(), FieldType.Caracter);
            line += "," + Format(rowSales["ECFLN_ID"].ToString(), FieldType.Numeric);
            line += "," + Format(rowSales["ECFLD_EXTSRVCODE"].ToString(), FieldType.Numeric);
            line += "," + Format(rowSales["UDTM_DTSTART_DVS"].DBToDateTime().ToString("dd/MM/yyyy"), FieldType.Caracter);
            line += "," + Format(rowSales["UDTM_DTSTART_DVS"].DBToDateTime().ToString("HH:mm"), FieldType.Caracter);
            line += "," + Format(rowSales["SITUATION"].ToString(), FieldType.Caracter);
            line += "," + Format(rowSales["UDTM_DTSTOP_DVS"].DBToDateTime().ToString("dd/MM/yyyy"), FieldType.Caracter);
            line += "," + Format(rowSales["UDTM_DTSTOP_DVS"].DBToDateTime().ToString("HH:mm"), FieldType.Caracter);

            csv.WriteLine(line);
          }
        }
      }
      catch (Exception ex)
      {
        throw ex;
      }

      return csv;
    }
    #endregion // ExportSGVEVIAG

    #region FormatNameToProcess

    /// <summary>
    /// Matches the name case-insensitively and accepts either a .CDI or .TXT extension. It returns
    /// a two-digit order prefix, the base name and 14 timestamp digits (day, month, year, hour,
    /// minute, second), with no extension. Sorting these names ordinally puts the importers in
    /// order 00 to 06. Any other name returns an empty string.
    /// </summary>
    public static String FormatNameToProcess(String pFileName, DateTime pCurrentDate)
    {
      String formatedName = String.Empty;

      switch (pFileName.ToUpper())
      {
        case "SGVEESTADO.CDI":
        case "SGVEESTADO.TXT":
          formatedName = "00.SGVEESTADO" + pCurrentDate.ToString("ddMMyyyyHHmmss");
          break;
        case "SGVELINH.CDI":
        case "SGVELINH.TXT":
          formatedName = "01.SGVELINH" + pCurrentDate.ToString("ddMMyyyyHHmmss");
          break;
        case "SGVELOCA.CDI":
        case "SGVELOCA.TXT":
          formatedName = "02.SGVELOCA" + pCurrentDate.ToString("ddMMyyyyHHmmss");
          break;
        case "SGVEDEHO.CDI":
        case "SGVEDEHO.TXT":
          formatedName = "03.SGVEDEHO" + pCurrentDate.ToString("ddMMyyyyHHmmss");
          break;
        case "SGVEHORA.CDI":
        case "SGVEHORA.TXT":
          formatedName = "04.SGVEHORA" + pCurrentDate.ToString("ddMMyyyyHHmmss");
          break;
        case "SGVETIPA.CDI":
        case "SGVETIPA.TXT":
          formatedName = "05.SGVETIPA" + pCurrentDate.ToString("ddMMyyyyHHmmss");
          break;
        case "SGVEOPER.CDI":
        case "SGVEOPER.TXT":
          formatedName = "06.SGVEOPER" + pCurrentDate.ToString("ddMMyyyyHHmmss");
          break;
      }

      return formatedName;
    }

    #endregion //FormatNameToProcess

    #region ProcessFile

    /// <summary>
    /// Picks the importer from the first two characters of the file name, not the path, and returns
    /// its message and code. A name shorter than two characters throws and is reported as code 1.
    /// An unknown prefix does nothing and returns code 0 with an empty message.
    /// </summary>
    public static String ProcessFile(out Decimal pReturnId, String pFileName, String pUserName)
    {
      String message = String.Empty;
      Decimal returnId = 0;

      // Parsed outside the try, so a missing or non-numeric EventLogLevel setting throws to the
      // caller. 0 means Error, 1 MethodStartEndAudit and 2 MethodProcessInfo.
      gLevel = (EventLogLevel)int.Parse(ConfigurationManager.AppSettings["EventLogLevel"].ToString());

      try
      {
        FileInfo fileInfo = new FileInfo(pFileName);
        
        Log("2", String.Format("Processando o arquivo {0}.", fileInfo.Name), EventLogEntryType.Information, EventLogLevel.MethodStartEndAudit);
        switch (fileInfo.Name.Substring(0,2))
        {
          case "00":    // SGVEESTADO
            message = ProcessFileEstado(out returnId, pFileName, pUserName);
            break;
          case "01":    // SGVELINH
            message = ProcessFileLinh(out returnId, pFileName, pUserName);
            break;
          case "02":    // SGVELOCA
            message = ProcessFileLoca(out returnId, pFileName, pUserName);
            break;
          case "03":    // SGVEDEHO
            message = ProcessFileDeho(out returnId, pFileName, pUserName);
            break;
          case "04":    // SGVEHORA
            message = ProcessFileHora(out returnId, pFileName, pUserName);
            break;
          case "05":    // SGVETIPA
            message = ProcessFileTipa(out returnId, pFileName);
            break;
          case "06":    // SGVEOPER
            message = ProcessFileOper(out returnId, pFileName, pUserName);
            break;
          
        }
      }
      catch (Exception ex)
      {
          returnId = 1;
          message = ex.Message;
      }

      pReturnId = returnId;
      return message;
    }

    #endregion // ProcessFile

    #region StartLog

    /// <summary>
    /// Import and export logging share this flag, so whichever run is already open receives the
    /// messages of both.
    /// </summary>
    private static Boolean gLogStart = false;
    /// <summary>
    /// Stays at Error until ProcessFile reads the configured level. LogExport ignores it.
    /// </summary>
    private static EventLogLevel gLevel = EventLogLevel.Error;
    /// <summary>
    /// The declaration order matters: Log writes to the event log when pLevel &lt;= gLevel, so a
    /// higher value means more detail.
    /// </summary>
    public enum EventLogLevel
    {
      Error,
      MethodStartEndAudit,
      MethodProcessInfo
    }

    /// <summary>
    /// Opens an import run (RSRT_ID 6) with status 'O' under a new sequence id, and makes it the
    /// target of later Log calls. When a run is already open, nothing happens.
    /// </summary>
    public static void StartLog()
    {
      try
      {
        if (!gLogStart)
        {
          gRunningServicesExec = new RunningServicesExec();
          Decimal newLOG_ID =  DataBase.SequenceControl.NextValue("RSR_ID", "RUNNINGSERVICES", "RSR_ID");
          InsertCommand insertRunningServices = new InsertCommand("RUNNINGSERVICES");
          insertRunningServices.Fields.Add("RSR_ID", newLOG_ID, ItemType.Number);
          insertRunningServices.Fields.Add("RSRT_ID", 6, ItemType.Number);
          insertRunningServices.Fields.Add("RSR_START", DateTime.Now, ItemType.Date);
          insertRunningServices.Fields.Add("RSR_STATUS", "O", ItemType.String);
          insertRunningServices.Fields.Add("RSR_REGDATE", DateTime.Now, ItemType.Date);
          insertRunningServices.Fields.Add("RSR_REGUSER", "SRV_RITOUSER", ItemType.String);

          insertRunningServices.Execute(DataBase.Instance.CreateDatabase());
          _LOG_ID = newLOG_ID;
          // Set only after the insert succeeds. When the insert fails, the flag stays false and
          // the next Log call tries again.
          gLogStart = true;
        }
      }
      catch (Exception ex)
      {
        // Start failures are swallowed and written to the event log with the Information type.
        EventLog.WriteEntry("servico", String.Format("Erro ao iniciar o controle de log do POS - Fiscal, erro: {0}.", ex.Message), EventLogEntryType.Information);
      }
    }


    /// <summary>
    /// Same steps as StartLog, but the run is typed 7 so the export queries find it.
    /// </summary>
    public static void StartLogExport()
    {
      try
      {
        if (!gLogStart)
        {
          gRunningServicesExec = new RunningServicesExec();
          Decimal newLOG_ID =  DataBase.SequenceControl.NextValue("RSR_ID", "RUNNINGSERVICES", "RSR_ID");
          InsertCommand insertRunningServices = new InsertCommand("RUNNINGSERVICES");
          insertRunningServices.Fields.Add("RSR_ID", newLOG_ID, ItemType.Number);
          insertRunningServices.Fields.Add("RSRT_ID", 7, ItemType.Number);
          insertRunningServices.Fields.Add("RSR_START", DateTime.Now, ItemType.Date);
          insertRunningServices.Fields.Add("RSR_STATUS", "O", ItemType.String);
          insertRunningServices.Fields.Add("RSR_REGDATE", DateTime.Now, ItemType.Date);
          insertRunningServices.Fields.Add("RSR_REGUSER", "SRV_RITOUSER", ItemType.String);

          insertRunningServices.Execute(DataBase.Instance.CreateDatabase());
          _LOG_ID = newLOG_ID;
          gLogStart = true;
        }
      }
      catch (Exception ex)
      {
        EventLog.WriteEntry("servico", String.Format("Erro ao iniciar o controle de log do POS - Fiscal, erro: {0}.", ex.Message), EventLogEntryType.Information);
      }
    }

    #endregion // StartLog

    #region StopLog

    /// <summary>
    /// Does nothing when no run is open. It hands the run id to gRunningServicesExec, then closes
    /// the row with status 'C' and an end time, and resets the shared state so the next log call
    /// opens a new run.
    /// </summary>
    public static void StopLog()
    {
      try
      {
        if (gLogStart)
        {
          gRunningServicesExec.Insert(_LOG_ID);
          UpdateCommand updateRunningServices = new UpdateCommand("RUNNINGSERVICES");
          updateRunningServices.Fields.Add("RSR_STATUS", "C", ItemType.String);
          updateRunningServices.Fields.Add("RSR_END", DateTime.Now, ItemType.Date);
          // The <<LOG_ID token in the condition is bound to _LOG_ID through the Conditions entry
          // below.
          updateRunningServices.Condition = "  WHERE RSR_ID = <<LOG_ID";
          updateRunningServices.Conditions.Add("LOG_ID", _LOG_ID, ItemType.Number);

          updateRunningServices.Execute(DataBase.Instance.CreateDatabase());
          gLogStart = false;
          gRunningServicesExec = null;
          _LOG_ID = -1;
        }
      }
      catch (Exception ex)
      {
        EventLog.WriteEntry("servico", String.Format("Erro ao parar o controle de log do POS - Fiscal, erro: {0}.", ex.Message), EventLogEntryType.Information);
      }
    }

    #endregion // StopLog

    #region StopLogWithError

    /// <summary>
    /// Same as StopLog, but closes the row with status 'E'.
    /// </summary>
    public static void StopLogWithError()
    {
      try
      {
        if (gLogStart)
        {

          gRunningServicesExec.Insert(_LOG_ID);
          UpdateCommand updateRunningServices = new UpdateCommand("RUNNINGSERVICES");
          updateRunningServices.Fields.Add("RSR_STATUS", "E", ItemType.String);
          updateRunningServices.Fields.Add("RSR_END", DateTime.Now, ItemType.Date);
          updateRunningServices.Condition = "  WHERE RSR_ID = <<LOG_ID";
          updateRunningServices.Conditions.Add("LOG_ID", _LOG_ID, ItemType.Number);

          updateRunningServices.Execute(DataBase.Instance.CreateDatabase());
          // When the update throws, these resets are skipped, so gLogStart stays true and later
          // messages still target the same row.
          gLogStart = false;
          gRunningServicesExec = null;
          _LOG_ID = -1;
        }
      }
      catch (Exception ex)
      {
        EventLog.WriteEntry("servico", String.Format("Erro ao parar o controle de log do POS - Fiscal, erro: {0}.", ex.Message), EventLogEntryType.Information);
      }
    }

    #endregion // StopLogWithError

    #region Log

    /// <summary>
    /// Writes the description into the RSR_PROCESS column named by pField, so "3" targets
    /// RSR_PROCESS3. Each call overwrites the previous text in that column. The message is also
    /// added to gRunningServicesExec. Database failures are swallowed, and the event log entry
    /// still runs.
    /// </summary>
    public static void Log(String pField, String pDescription, EventLogEntryType pType, EventLogLevel pLevel)
    {
      try
      {
        if (!gLogStart)
          StartLog();

        // Text longer than 200 characters is cut to its first 199.
        if (pDescription.Length > 200)
          pDescription = pDescription.Substring(0, 199);
 
        UpdateCommand updateRunningServices = new UpdateCommand("RUNNINGSERVICES");
        updateRunningServices.Fields.Add("RSR_PROCESS" + pField, pDescription, ItemType.String);
        updateRunningServices.Condition = "  WHERE RSR_ID = <<LOG_ID";
        updateRunningServices.Conditions.Add("LOG_ID", _LOG_ID, ItemType.Number);

        updateRunningServices.Execute(DataBase.Instance.CreateDatabase());
        gRunningServicesExec.AddLogMessage("0", "0", DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), pDescription);
      }
      catch (Exception ex)
      {
        EventLog.WriteEntry("servico", String.Format("Erro ao gravar o log {0} - ({1}) do POS - Fiscal, erro: {2}.", pField, pDescription, ex.Message), EventLogEntryType.Information);
      }
      
      // With gLevel set to MethodStartEndAudit (1), Error and MethodStartEndAudit messages reach
      // the event log and MethodProcessInfo (2) messages do not.
      if (pLevel <= gLevel)
      {
        EventLog.WriteEntry("servico", pDescription, pType);
      }
    }


    #endregion // Log

    #region LogExport

    /// <summary>
    /// Differs from Log in three ways: it opens an export run when none is open, always writes to
    /// the event log, and rethrows any failure to the caller.
    /// </summary>
    public static void LogExport(String pField, String pDescription, EventLogEntryType pType)
    {
      try
      {
        if (!gLogStart)
          StartLogExport();

        if (pDescription.Length > 200)
          pDescription = pDescription.Substring(0, 199);

        UpdateCommand updateRunningServices = new UpdateCommand("RUNNINGSERVICES");
        updateRunningServices.Fields.Add("RSR_PROCESS" + pField, pDescription, ItemType.String);
        updateRunningServices.Condition = "  WHERE RSR_ID = <<LOG_ID";
        updateRunningServices.Conditions.Add("LOG_ID", _LOG_ID, ItemType.Number);

        updateRunningServices.Execute(DataBase.Instance.CreateDatabase());
        gRunningServicesExec.AddLogMessage("0", "0", DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), pDescription);
        EventLog.WriteEntry("servico", pDescription, pType);
      }
      catch (Exception ex)
      {
        throw ex;
      }
    }


    #endregion // LogExport

    #region ReturnProcessingData

    /// <summary>
    /// Returns the open import run, or null when there is none or the query throws, so a database
    /// error looks the same as "no run open".
    /// </summary>
    public static DataRow ReturnProcessingData()
    {
      DataRow row = null;

      try
      {
        SelectCommand selectProcess = new SelectCommand(QUERYRETURNPROCESSINGDATA);
        row = selectProcess.ReturnDataRow(DataBase.Instance.CreateDatabase());
      }
      catch
      {
        row = null;
      }

      return row;
    }

    #endregion // ReturnProcessingData

    #region DataProcess

    /// <summary>
    /// Chooses the Oracle or the TOP form of the recent-import query from the database type, then
    /// runs it on a newly created database object.
    /// </summary>
    public static DataTable DataProcess()
    {
      if (DataBase.Instance.CreateDatabase().DataBaseType == DataBaseType.Oracle)
      {
        SelectCommand select = new SelectCommand(QUERYDATAPROCESS);
        return select.ReturnData(DataBase.Instance.CreateDatabase());
      }
      else
      {
        SelectCommand select = new SelectCommand(QUERYDATAPROCESSSQL);
        return select.ReturnData(DataBase.Instance.CreateDatabase());
      }
    }

    #endregion // DataProcess

    #region DataProcessExport

    /// <summary>
    /// Export counterpart of DataProcess: the recent type-7 runs, with the query form chosen by
    /// database type.
    /// </summary>
    public static DataTable DataProcessExport()
    {
      if (DataBase.Instance.CreateDatabase().DataBaseType == DataBaseType.Oracle)
      {
        SelectCommand select = new SelectCommand(QUERYDATAPROCESSEXPORT);
        return select.ReturnData(DataBase.Instance.CreateDatabase());
      }
      else
      {
        SelectCommand select = new SelectCommand(QUERYDATAPROCESSEXPORTSQL);
        return select.ReturnData(DataBase.Instance.CreateDatabase());
      }
    }

    #endregion // DataProcessExport
  
    #region ReturnProcessingExportData

    /// <summary>
    /// Returns the open export run, or null when there is none or the query throws.
    /// </summary>
    public static DataRow ReturnProcessingExportData()
    {
      DataRow row = null;
        
      try
      {
        SelectCommand selectProcess = new SelectCommand(QUERYRETURNPROCESSINGEXPORTDATA);
        row = selectProcess.ReturnDataRow(DataBase.Instance.CreateDatabase());
      }
      catch
      {
        row = null;
      }

      return row;
    }

    #endregion // ReturnProcessingExportData

    #endregion // Public Static Methods
  }
}
