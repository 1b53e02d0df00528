/*
 * Wraps three Oracle stored procedures for quota use: a paged query, the insert of a quota use
 * record and the insert of its details. Each method builds the same first three parameters (a
 * fixed procedure version, a numeric status and a message), then the procedure's own arguments,
 * runs the call and reads status and message back by position. Errors never escape: a failing
 * status becomes an error message on the returned OperationResult and any exception is wrapped as
 * its OperationException. Save and SaveDetails run inside a caller's Transaction and both return
 * the P_AAURM_ID output, so an id from Save can be placed under _AAURM_ID for SaveDetails.
 */
using System;
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;
using System.Data;
using System.Data.OracleClient;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Rotinas do banco de dados para acesso à utilização de cotas
    /// </summary>
    public static class QuoteLimitUseDo
    {
        /// <summary>
        /// Consulta Utilização de uma cota
        /// </summary>
        /// <param name="pConnInfo">Conexão</param>
        /// <param name="pFieldValues">Dados de consulta</param>
        /// <param name="pPage">Página atual</param>
        /// <param name="pRowCount">Número de registros por página</param>
        /// <returns>Resultado da operação contendo dados solicitados</returns>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFieldValues, int pPage, int pRowCount)
        {
            // The result is always returned, never thrown; success or failure is carried by its
            // error messages and OperationException.
            OperationResult result = new OperationResult();
            List<IDataParameter> DbParams = new List<IDataParameter>();
            // Declared before the parameters only so the cursor parameter below can be given it;
            // the returned table is assigned to it after execution.
            Data dt = null;

            // No Transaction is involved in this read, unlike Save and SaveDetails.
            DataBase db = pConnInfo.CreateDatabase();

            try
            {
                SqlQuery dbq = new SqlQuery(db, "WADM_SEL_QUOTELIMITUSE");

                IDataParameter dbParam;
                dbParam = dbq.DataBase.CreateParameter();
                ((OracleParameter)dbParam).OracleType = OracleType.UInt32;
                dbParam.ParameterName = "P_PROC_VERSION";
                dbParam.Direction = ParameterDirection.Input;
                dbParam.Value = "17001";
                DbParams.Add(dbParam);

                dbParam = dbq.DataBase.CreateParameter();
                ((OracleParameter)dbParam).OracleType = OracleType.UInt32;
                // P_RESULT and the next parameter, P_RESULT_MSG, sit at positions 1 and 2; the
                // check after execution reads them by index, so their order must not change.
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

                // Each filter is optional: a key missing from pFieldValues is sent as DBNull,
                // leaving that argument null for the procedure.
                dbParam = dbq.DataBase.CreateParameter();
                ((OracleParameter)dbParam).OracleType = OracleType.UInt32;
                dbParam.ParameterName = "P_AAURM_ID";
                dbParam.Direction = ParameterDirection.Input;
                // Ids are converted with DBToDecimal, while the month, quota code and status
                // filters below are sent as their ToString text.
                if (pFieldValues.ContainsKey(TableDefinitions.QuoteLimitUseTd._AAURM_ID))
                    dbParam.Value = pFieldValues[TableDefinitions.QuoteLimitUseTd._AAURM_ID].DBToDecimal();
                else
                    dbParam.Value = DBNull.Value;
                DbParams.Add(dbParam);

                dbParam = dbq.DataBase.CreateParameter();
                ((OracleParameter)dbParam).OracleType = OracleType.UInt32;
                dbParam.ParameterName = "P_APP_ID";
                dbParam.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(TableDefinitions.QuoteLimitUseTd._APP_ID))
                    dbParam.Value = pFieldValues[TableDefinitions.QuoteLimitUseTd._APP_ID].DBToDecimal();
                else
                    dbParam.Value = DBNull.Value;
                DbParams.Add(dbParam);

                dbParam = dbq.DataBase.CreateParameter();
                ((OracleParameter)dbParam).OracleType = OracleType.UInt32;
                dbParam.ParameterName = "P_STARTMONTH";
                dbParam.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(TableDefinitions.QuoteLimitUseTd._AAURM_MMSTART))
                    dbParam.Value = pFieldValues[TableDefinitions.QuoteLimitUseTd._AAURM_MMSTART].ToString();
                else
                    dbParam.Value = DBNull.Value;
                DbParams.Add(dbParam);

                dbParam = dbq.DataBase.CreateParameter();
                ((OracleParameter)dbParam).OracleType = OracleType.UInt32;
                // P_QUOTACODE takes the _UQT_CODE value and P_STARTMONTH above takes
                // _AAURM_MMSTART, so filter keys and parameter names do not match one for one.
                dbParam.ParameterName = "P_QUOTACODE";
                dbParam.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(TableDefinitions.QuoteLimitUseTd._UQT_CODE))
                    dbParam.Value = pFieldValues[TableDefinitions.QuoteLimitUseTd._UQT_CODE].ToString();
                else
                    dbParam.Value = DBNull.Value;
                DbParams.Add(dbParam);

                dbParam = dbq.DataBase.CreateParameter();
                ((OracleParameter)dbParam).OracleType = OracleType.VarChar;
                dbParam.ParameterName = "P_AAURM_STATUS";
                dbParam.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(TableDefinitions.QuoteLimitUseTd._AAURM_STATUS))
                    dbParam.Value = pFieldValues[TableDefinitions.QuoteLimitUseTd._AAURM_STATUS].ToString();
                else
                    dbParam.Value = DBNull.Value;
                DbParams.Add(dbParam);

                dbParam = dbq.DataBase.CreateParameter();
                ((OracleParameter)dbParam).OracleType = OracleType.Cursor;
                dbParam.ParameterName = "P_CUR";
                dbParam.Direction = ParameterDirection.Output;
                // dt is still null here; the table the caller receives comes from
                // ExecuteDataTableProc, not from this parameter's value.
                dbParam.Value = dt;
                DbParams.Add(dbParam);

                dbq.Parameters.AddRange(DbParams);

                // Unlike DeniedReasonDo.List there is no 0/0 branch: pPage and pRowCount always go
                // to the paged overload, whatever their values.
                dt = dbq.ExecuteDataTableProc(pPage, pRowCount);
                result.ReturnObject = dt;

                // Only a status of exactly "1" records the procedure's message; any other value
                // leaves the result without an error message, and the table stays in ReturnObject
                // either way.
                if (dbq.Parameters[1].Value.ToString() == "1")
                    result.AddErrorMessage(dbq.Parameters[2].Value.ToString());
            }
            catch (Exception e)
            {
                // The exception is wrapped, not rethrown, and a ReturnObject set before the
                // failure stays in place; e.g. a null P_RESULT value makes ToString throw after
                // the table was assigned, so the caller gets both the table and the exception.
                result.OperationException = new SerializableException(e);
            }
            return result;
        }

        /// <summary>
        /// Inclui Utilização de uma cota
        /// </summary>
        /// <param name="pValues">Dados da Utilização da cota</param>
        /// <param name="pTransaction">Objeto de transação do banco de dados</param>
        /// <returns>Resultado da operação contendo ID</returns>
        public static OperationResult Save(DataFieldCollection pValues, Transaction pTransaction)
        {
            IDataParameter dbParam = null;
            // Starts with no ReturnObject; it is set only when the procedure reports status 0.
            OperationResult result = new OperationResult();
            List<IDataParameter> DbParams = new List<IDataParameter>();
            try
            {
                // The query is bound to the caller's Transaction, so nothing here commits or rolls
                // back; that is left to whoever owns pTransaction.
                SqlQuery dbq = new SqlQuery(pTransaction, "WADM_ADD_QUOTELIMITUSE");

                dbParam = dbq.DataBase.CreateParameter();
                ((OracleParameter)dbParam).OracleType = OracleType.UInt32;
                dbParam.ParameterName = "P_PROC_VERSION";
                dbParam.Direction = ParameterDirection.Input;
                dbParam.Value = "17001";
                DbParams.Add(dbParam);

                dbParam = dbq.DataBase.CreateParameter();
                ((OracleParameter)dbParam).OracleType = OracleType.UInt32;
                dbParam.ParameterName = "P_RESULT";
                dbParam.Direction = ParameterDirection.Output;
                dbParam.Value = 0;
                DbParams.Add(dbParam);

                dbParam = dbq.DataBase.CreateParameter();
                ((OracleParameter)dbParam).OracleType = OracleType.VarChar;
                ((OracleParameter)dbParam).Size = 200;
                dbParam.ParameterName = "P_RESULT_MSG";
                dbParam.Direction = ParameterDirection.Output;
                dbParam.Value = string.Empty;
                DbParams.Add(dbParam);

                dbParam = dbq.DataBase.CreateParameter();
                ((OracleParameter)dbParam).OracleType = OracleType.Number;
                dbParam.ParameterName = "P_AAURM_ID";
                // P_AAURM_ID is InputOutput: a value in pValues is sent in, DBNull goes in when
                // the key is absent, and the value the parameter holds after the call is what this
                // method returns.
                dbParam.Direction = ParameterDirection.InputOutput;
                if (pValues.ContainsKey(TableDefinitions.QuoteLimitUseTd._AAURM_ID))
                    dbParam.Value = pValues[TableDefinitions.QuoteLimitUseTd._AAURM_ID].DBToDecimal();
                else
                    dbParam.Value = DBNull.Value;
                DbParams.Add(dbParam);

                dbParam = dbq.DataBase.CreateParameter();
                ((OracleParameter)dbParam).OracleType = OracleType.Number;
                dbParam.ParameterName = "P_ISS_ID";
                dbParam.Direction = ParameterDirection.Input;
                // Unlike the id above, this and the following numeric fields are passed as their
                // ToString text although the parameters are typed Number.
                if (pValues.ContainsKey(TableDefinitions.QuoteLimitUseTd._ISS_ID))
                    dbParam.Value = pValues[TableDefinitions.QuoteLimitUseTd._ISS_ID].ToString();
                else
                    dbParam.Value = DBNull.Value;
                DbParams.Add(dbParam);

                dbParam = dbq.DataBase.CreateParameter();
                ((OracleParameter)dbParam).OracleType = OracleType.Number;
                dbParam.ParameterName = "P_APP_ID";
                dbParam.Direction = ParameterDirection.Input;
                if (pValues.ContainsKey(TableDefinitions.QuoteLimitUseTd._APP_ID))
                    dbParam.Value = pValues[TableDefinitions.QuoteLimitUseTd._APP_ID].ToString();
                else
                    dbParam.Value = DBNull.Value;
                DbParams.Add(dbParam);

                dbParam = dbq.DataBase.CreateParameter();
                ((OracleParameter)dbParam).OracleType = OracleType.Number;
                // The four bounds here (MMSTART, MMEND, DDSTART, DDEND) follow the same optional
                // pattern: each missing key goes in as DBNull.
                dbParam.ParameterName = "P_AAURM_MMSTART";
                dbParam.Direction = ParameterDirection.Input;
                if (pValues.ContainsKey(TableDefinitions.QuoteLimitUseTd._AAURM_MMSTART))
                    dbParam.Value = pValues[TableDefinitions.QuoteLimitUseTd._AAURM_MMSTART].ToString();
                else
                    dbParam.Value = DBNull.Value;
                DbParams.Add(dbParam);

                dbParam = dbq.DataBase.CreateParameter();
                ((OracleParameter)dbParam).OracleType = OracleType.Number;
                dbParam.ParameterName = "P_AAURM_MMEND";
                dbParam.Direction = ParameterDirection.Input;
                if (pValues.ContainsKey(TableDefinitions.QuoteLimitUseTd._AAURM_MMEND))
                    dbParam.Value = pValues[TableDefinitions.QuoteLimitUseTd._AAURM_MMEND].ToString();
                else
                    dbParam.Value = DBNull.Value;
                DbParams.Add(dbParam);

                dbParam = dbq.DataBase.CreateParameter();
                ((OracleParameter)dbParam).OracleType = OracleType.Number;
                dbParam.ParameterName = "P_AAURM_DDSTART";
                dbParam.Direction = ParameterDirection.Input;
                if (pValues.ContainsKey(TableDefinitions.QuoteLimitUseTd._AAURM_DDSTART))
                    dbParam.Value = pValues[TableDefinitions.QuoteLimitUseTd._AAURM_DDSTART].ToString();
                else
                    dbParam.Value = DBNull.Value;
                DbParams.Add(dbParam);

                dbParam = dbq.DataBase.CreateParameter();
                ((OracleParameter)dbParam).OracleType = OracleType.Number;
                dbParam.ParameterName = "P_AAURM_DDEND";
                dbParam.Direction = ParameterDirection.Input;
                if (pValues.ContainsKey(TableDefinitions.QuoteLimitUseTd._AAURM_DDEND))
                    dbParam.Value = pValues[TableDefinitions.QuoteLimitUseTd._AAURM_DDEND].ToString();
                else
                    dbParam.Value = DBNull.Value;
                DbParams.Add(dbParam);

                dbParam = dbq.DataBase.CreateParameter();
                ((OracleParameter)dbParam).OracleType = OracleType.VarChar;
                dbParam.ParameterName = "P_AAURM_STATUS";
                dbParam.Direction = ParameterDirection.Input;
                if (pValues.ContainsKey(TableDefinitions.QuoteLimitUseTd._AAURM_STATUS))
                    dbParam.Value = pValues[TableDefinitions.QuoteLimitUseTd._AAURM_STATUS].ToString();
                else
                    dbParam.Value = DBNull.Value;
                DbParams.Add(dbParam);

                dbParam = dbq.DataBase.CreateParameter();
                ((OracleParameter)dbParam).OracleType = OracleType.VarChar;
                // No validation runs before the call: every field, including this one, may be
                // absent from pValues and is then passed as null.
                dbParam.ParameterName = "P_AAURM_REGUSER";
                dbParam.Direction = ParameterDirection.Input;
                if (pValues.ContainsKey(TableDefinitions.QuoteLimitUseTd._AAURM_REGUSER))
                    dbParam.Value = pValues[TableDefinitions.QuoteLimitUseTd._AAURM_REGUSER].ToString();
                else
                    dbParam.Value = DBNull.Value;
                DbParams.Add(dbParam);

                dbq.Parameters.AddRange(DbParams);
                dbq.ExecuteNonQueryProc();

                // Status "0" yields the id from position 3; any other status yields only the
                // message with ReturnObject unset, e.g. status 2 with message M gives error M and
                // no id.
                if (dbq.Parameters[1].Value.ToString() != "0")
                    result.AddErrorMessage(dbq.Parameters[2].Value.ToString());
                else
                    result.ReturnObject = dbq.Parameters[3].Value;
            }
            catch (Exception e)
            {
                // Exceptions from building or running the call end up here; the caller's
                // transaction is left untouched, so rolling it back is the caller's decision.
                result.OperationException = new SerializableException(e);
            }
            return result;
        }

        /// <summary>
        /// Inclui detalhes da Utilização de uma cota
        /// </summary>
        /// <param name="pValues">Dados da Utilização da cota</param>
        /// <param name="pTransaction">Objeto de transação do banco de dados</param>
        /// <returns>Resultado da operação contendo ID</returns>
        public static OperationResult SaveDetails(DataFieldCollection pValues, Transaction pTransaction)
        {
            IDataParameter dbParam = null;
            OperationResult result = new OperationResult();
            List<IDataParameter> DbParams = new List<IDataParameter>();
            try
            {
                // Runs on a caller transaction just as Save does, so a quota use record from Save
                // and its details can be committed together by the transaction's owner.
                SqlQuery dbq = new SqlQuery(pTransaction, "WADM_ADD_QUOTELIMITUSEDETAILS");

                dbParam = dbq.DataBase.CreateParameter();
                ((OracleParameter)dbParam).OracleType = OracleType.UInt32;
                dbParam.ParameterName = "P_PROC_VERSION";
                dbParam.Direction = ParameterDirection.Input;
                dbParam.Value = "17001";
                DbParams.Add(dbParam);

                dbParam = dbq.DataBase.CreateParameter();
                ((OracleParameter)dbParam).OracleType = OracleType.UInt32;
                dbParam.ParameterName = "P_RESULT";
                dbParam.Direction = ParameterDirection.Output;
                dbParam.Value = 0;
                DbParams.Add(dbParam);

                dbParam = dbq.DataBase.CreateParameter();
                ((OracleParameter)dbParam).OracleType = OracleType.VarChar;
                ((OracleParameter)dbParam).Size = 200;
                dbParam.ParameterName = "P_RESULT_MSG";
                dbParam.Direction = ParameterDirection.Output;
                dbParam.Value = string.Empty;
                DbParams.Add(dbParam);

                dbParam = dbq.DataBase.CreateParameter();
                ((OracleParameter)dbParam).OracleType = OracleType.Number;
                dbParam.ParameterName = "P_AAURM_ID";
                // The id is read from the same _AAURM_ID key Save uses and is sent InputOutput;
                // its value after the call becomes the ReturnObject.
                dbParam.Direction = ParameterDirection.InputOutput;
                if (pValues.ContainsKey(TableDefinitions.QuoteLimitUseTd._AAURM_ID))
                    dbParam.Value = pValues[TableDefinitions.QuoteLimitUseTd._AAURM_ID].DBToDecimal();
                else
                    dbParam.Value = DBNull.Value;
                DbParams.Add(dbParam);

                dbParam = dbq.DataBase.CreateParameter();
                ((OracleParameter)dbParam).OracleType = OracleType.Number;
                dbParam.ParameterName = "P_PUT_ID";
                dbParam.Direction = ParameterDirection.Input;
                // PUT_ID and UQT_CODE are optional like the other fields and go in as their
                // ToString text.
                if (pValues.ContainsKey(TableDefinitions.QuoteLimitUseTd._PUT_ID))
                    dbParam.Value = pValues[TableDefinitions.QuoteLimitUseTd._PUT_ID].ToString();
                else
                    dbParam.Value = DBNull.Value;
                DbParams.Add(dbParam);

                dbParam = dbq.DataBase.CreateParameter();
                ((OracleParameter)dbParam).OracleType = OracleType.Number;
                dbParam.ParameterName = "P_UQT_CODE";
                dbParam.Direction = ParameterDirection.Input;
                if (pValues.ContainsKey(TableDefinitions.QuoteLimitUseTd._UQT_CODE))
                    dbParam.Value = pValues[TableDefinitions.QuoteLimitUseTd._UQT_CODE].ToString();
                else
                    dbParam.Value = DBNull.Value;
                DbParams.Add(dbParam);

                dbParam = dbq.DataBase.CreateParameter();
                ((OracleParameter)dbParam).OracleType = OracleType.VarChar;
                // The P_AAURD status and user parameters are filled from the keys _AAURM_STATUS
                // and _AAURM_REGUSER, so the same collection used for Save also supplies them.
                dbParam.ParameterName = "P_AAURD_STATUS";
                dbParam.Direction = ParameterDirection.Input;
                if (pValues.ContainsKey(TableDefinitions.QuoteLimitUseTd._AAURM_STATUS))
                    dbParam.Value = pValues[TableDefinitions.QuoteLimitUseTd._AAURM_STATUS].ToString();
                else
                    dbParam.Value = DBNull.Value;
                DbParams.Add(dbParam);

                dbParam = dbq.DataBase.CreateParameter();
                ((OracleParameter)dbParam).OracleType = OracleType.VarChar;
                dbParam.ParameterName = "P_AAURD_REGUSER";
                dbParam.Direction = ParameterDirection.Input;
                if (pValues.ContainsKey(TableDefinitions.QuoteLimitUseTd._AAURM_REGUSER))
                    dbParam.Value = pValues[TableDefinitions.QuoteLimitUseTd._AAURM_REGUSER].ToString();
                else
                    dbParam.Value = DBNull.Value;
                DbParams.Add(dbParam);

                dbq.Parameters.AddRange(DbParams);
                // Nothing is written back into pValues; callers read the id from ReturnObject.
                dbq.ExecuteNonQueryProc();

                // Same outcome rule as Save: only status "0" returns the id from position 3.
                if (dbq.Parameters[1].Value.ToString() != "0")
                    result.AddErrorMessage(dbq.Parameters[2].Value.ToString());
                else
                    result.ReturnObject = dbq.Parameters[3].Value;
            }
            catch (Exception e)
            {
                result.OperationException = new SerializableException(e);
            }
            return result;
        }
    }
}
