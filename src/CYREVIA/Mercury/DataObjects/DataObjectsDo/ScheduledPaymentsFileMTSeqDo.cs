/*
 * Asks the stored procedure WAEI_SEL_GETNEXTSPFMSEQ for a sequence number keyed by a bank id and a
 * cedente id. It uses a DataBase object the caller already holds rather than opening its own.
 * Parameters are built in a fixed order because the outputs are read back by position. The
 * procedure's status code decides whether the number is converted and returned or an exception is
 * raised.
 */
using System;
using System.Data;
using System.Data.OracleClient;
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects.DataObjectsDo
{
    /// <summary>
    /// Rotinas do arquivo de pagamento agendado sequence
    /// </summary>
    public static class ScheduledPaymentsFileMTSeqDo
    {
        
        /// <summary>
        /// Consulta tabela para trazer a próxima sequencia
        /// </summary>
        /// <param name="pFilterValues">Parametros da consulta</param>
        /// <returns>Retorna a sequencia</returns>
        public static uint GetNextSeqSPFM(DataBase pDB, DataFieldCollection pFilterValues)
        {
            // Returns the next scheduled-payment file sequence for a bank and a cedente. On any
            // failure an exception is thrown to the caller.
            OperationResult Result = new OperationResult(CedenteTd.TableName, "ScheduledPaymentsFileMTSeqDo");
            IDataParameter dbParam;
            List<IDataParameter> DbParams = new List<IDataParameter>();
            SqlQuery dbq = null;
            uint sequence = 0;
            if (Result.IsValid)
            {
                try
                {
                    dbq = new SqlQuery(pDB, "WAEI_SEL_GETNEXTSPFMSEQ");

                    dbParam = dbq.DataBase.CreateParameter();
                    ((OracleParameter)dbParam).OracleType = OracleType.Number;
                    dbParam.ParameterName = "P_PROC_VERSION";
                    dbParam.Direction = ParameterDirection.Input;
                    dbParam.Value = "16001";
                    DbParams.Add(dbParam);

                    // P_RESULT must stay at position 1 and P_RESULT_MSG at position 2, because the
                    // status check after the call reads them by index; adding a parameter ahead of
                    // them would shift both reads.
                    dbParam = dbq.DataBase.CreateParameter();
                    ((OracleParameter)dbParam).OracleType = OracleType.Number;
                    dbParam.ParameterName = "P_RESULT";
                    dbParam.Direction = ParameterDirection.Output;
                    dbParam.Value = 0;
                    DbParams.Add(dbParam);

                    dbParam = dbq.DataBase.CreateParameter();
                    ((OracleParameter)dbParam).OracleType = OracleType.VarChar;
                    ((OracleParameter)dbParam).Size = 1000;
                    dbParam.ParameterName = "P_RESULT_MSG";
                    dbParam.Direction = ParameterDirection.Output;
                    dbParam.Value = string.Empty;
                    DbParams.Add(dbParam);

                    dbParam = dbq.DataBase.CreateParameter();
                    ((OracleParameter)dbParam).OracleType = OracleType.Number;
                    dbParam.ParameterName = "P_BK_ID";
                    dbParam.Direction = ParameterDirection.Input;
                    // The indexer is used without a ContainsKey check, unlike the optional filters
                    // in the other data objects, so the bank id and the cedente id (next
                    // parameter) are both expected in pFilterValues.
                    dbParam.Value = pFilterValues[ScheduledPaymentsFileMtTd._BK_ID];
                    DbParams.Add(dbParam);

                    dbParam = dbq.DataBase.CreateParameter();
                    ((OracleParameter)dbParam).OracleType = OracleType.Number;
                    dbParam.ParameterName = "P_CED_ID";
                    dbParam.Direction = ParameterDirection.Input;
                    dbParam.Value = pFilterValues[ScheduledPaymentsFileMtTd._CED_ID];
                    DbParams.Add(dbParam);

                    dbParam = dbq.DataBase.CreateParameter();
                    ((OracleParameter)dbParam).OracleType = OracleType.Number;
                    // Output at position 5; its value after the call is what gets converted into
                    // the returned sequence.
                    dbParam.ParameterName = "P_SPFM_SEQ";
                    dbParam.Direction = ParameterDirection.Output;
                    dbParam.Value = 0;
                    DbParams.Add(dbParam);

                    dbq.Parameters.AddRange(DbParams);
                    // A non-query call: the procedure's answers come back only through the output
                    // parameters, so nothing is read until it returns.
                    dbq.ExecuteNonQueryProc();

                    if (dbq.Parameters[1].Value.ToString() != "0")
                    {
                        // Any status other than "0" becomes an InvalidOperationException carrying
                        // the procedure's message, e.g. status 1 with message M throws with M, and
                        // the catch below passes it on.
                        throw new InvalidOperationException(dbq.Parameters[2].Value.ToString());
                    }
                    else
                    {
                        // The sequence is read from position 5, the output P_SPFM_SEQ.
                        // Convert.ToUInt32 throws on a negative value or DBNull, and the catch
                        // then passes the exception on.
                        Result.ReturnObject = dbq.Parameters[5].Value;
                        sequence = Convert.ToUInt32(Result.ReturnObject);
                    }
                }
                catch (Exception e)
                {
                    Result.OperationException = new SerializableException(e);
                    // A bare throw rethrows the same exception with its original stack trace, so
                    // the caller sees the procedure's message or the conversion error directly.
                    throw;
                }
            }
            return sequence;
        }
    }
}
