/*
 * Saves and reads external-line records through Oracle stored procedures and reports each outcome
 * in an OperationResult. Save runs ADD_DTDIEXTERNALLINES on the caller's transaction. The two List
 * overloads open their own database from connection info and run WADM_SEL_DTDIEXTERNALLINES with
 * the same filters, one with page arguments and one without. Each method adds the fixed version
 * value, the P_RESULT and P_RESULT_MSG outputs, then field values keyed by DTDIExternalLinesTd
 * constants, and after the call it reads the result code and message back by position. Missing
 * optional keys become DBNull for numbers and an empty string for text.
 */
namespace CYREVIA.Mercury.DataObjects
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.OracleClient;
    using CYREVIA.Framework.DataBase;
    using TableDefinitions;

    /// <summary>
    /// Clase de acceso a datos para la Capa Negocio
    /// </summary>
    public static class DTDIExternalLinesDo
    {
        /// <summary>
        /// GrabarLineasExternas
        /// </summary>
        /// <param name="pValues">Valores externas</param>
        /// <param name="pTransaction">Transacción Base de datos</param>
        /// <returns>Resultado de Operación</returns>
        public static OperationResult Save(DataFieldCollection pValues, Transaction pTransaction)
        {
            // The body runs only while this result reports IsValid; otherwise it is returned
            // unchanged, with no query built or executed.
            OperationResult oReturn = new OperationResult(DTDIExternalLinesTd.TableName, "DTDIExternalLines");
            IDataParameter oParameter;
            // Parameters are added in a fixed order. After execution Parameters[1], [2] and [3]
            // are read as P_RESULT, P_RESULT_MSG and P_DEL_ID, so a parameter inserted ahead of
            // P_DEL_ID would break those reads.
            List<IDataParameter> oParameters = new List<IDataParameter>();
            SqlQuery sqlChild = null;

            if (oReturn.IsValid)
            {
                try
                {
                    // The query is bound to pTransaction, so the procedure call takes part in the
                    // caller's transaction; commit and rollback happen outside this method.
                    sqlChild = new SqlQuery(pTransaction, "ADD_DTDIEXTERNALLINES");

                    oParameter = sqlChild.DataBase.CreateParameter();
                    ((OracleParameter)oParameter).OracleType = OracleType.UInt32;
                    oParameter.ParameterName = "P_PROC_VERSION";
                    oParameter.Direction = ParameterDirection.Input;
                    // The version text is fixed and identical to the one both List overloads send.
                    oParameter.Value = "11001";
                    oParameters.Add(oParameter);

                    oParameter = sqlChild.DataBase.CreateParameter();
                    ((OracleParameter)oParameter).OracleType = OracleType.Number;
                    oParameter.ParameterName = "P_RESULT";
                    oParameter.Direction = ParameterDirection.Output;
                    // This is only a starting value; the code tests what the procedure writes to
                    // P_RESULT.
                    oParameter.Value = Constants.C_INT_ZERO;
                    oParameters.Add(oParameter);

                    oParameter = sqlChild.DataBase.CreateParameter();
                    ((OracleParameter)oParameter).OracleType = OracleType.VarChar;
                    ((OracleParameter)oParameter).Size = Constants.C_INT_DOS_CIENTOS;
                    // The message buffer here is sized by Constants.C_INT_DOS_CIENTOS, while both
                    // List overloads use Constants.C_INT_MIL.
                    oParameter.ParameterName = "P_RESULT_MSG";
                    oParameter.Direction = ParameterDirection.Output;
                    oParameter.Value = string.Empty;
                    oParameters.Add(oParameter);

                    oParameter = sqlChild.DataBase.CreateParameter();
                    ((OracleParameter)oParameter).OracleType = OracleType.UInt32;
                    oParameter.ParameterName = "P_DEL_ID";
                    // P_DEL_ID is InputOutput: the caller's value goes in, or DBNull when pValues
                    // lacks it. The value left by the procedure becomes ReturnObject when P_RESULT
                    // is "0".
                    oParameter.Direction = ParameterDirection.InputOutput;
                    // A missing numeric key sends DBNull, so the procedure sees NULL rather than
                    // zero; a present key is passed through DBToDecimal first.
                    if (pValues.ContainsKey(DTDIExternalLinesTd._DEL_ID))
                        oParameter.Value = pValues[DTDIExternalLinesTd._DEL_ID].DBToDecimal();
                    else
                        oParameter.Value = DBNull.Value;
                    oParameters.Add(oParameter);

                    oParameter = sqlChild.DataBase.CreateParameter();
                    ((OracleParameter)oParameter).OracleType = OracleType.UInt32;
                    oParameter.ParameterName = "P_ISS_ID";
                    oParameter.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(DTDIExternalLinesTd._ISS_ID))
                        oParameter.Value = pValues[DTDIExternalLinesTd._ISS_ID].DBToDecimal();
                    else
                        oParameter.Value = DBNull.Value;
                    oParameters.Add(oParameter);

                    oParameter = sqlChild.DataBase.CreateParameter();
                    ((OracleParameter)oParameter).OracleType = OracleType.UInt32;
                    oParameter.ParameterName = "P_DEL_LINEID";
                    oParameter.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(DTDIExternalLinesTd._DEL_LINEID))
                        oParameter.Value = pValues[DTDIExternalLinesTd._DEL_LINEID].DBToDecimal();
                    else
                        oParameter.Value = DBNull.Value;
                    oParameters.Add(oParameter);

                    oParameter = sqlChild.DataBase.CreateParameter();
                    ((OracleParameter)oParameter).OracleType = OracleType.VarChar;
                    oParameter.ParameterName = "P_DEL_DESCSHORT";
                    oParameter.Direction = ParameterDirection.Input;
                    // P_DEL_DESCSHORT falls back to an empty string, not DBNull, when the key is
                    // absent.
                    if (pValues.ContainsKey(DTDIExternalLinesTd._DEL_DESCSHORT))
                        oParameter.Value = pValues[DTDIExternalLinesTd._DEL_DESCSHORT].ToString();
                    else
                        oParameter.Value = string.Empty;
                    oParameters.Add(oParameter);

                    oParameter = sqlChild.DataBase.CreateParameter();
                    ((OracleParameter)oParameter).OracleType = OracleType.Char;
                    oParameter.ParameterName = "P_DEL_STATUS";
                    oParameter.Direction = ParameterDirection.Input;
                    // P_DEL_STATUS, P_DEL_REGDATE and P_DEL_REGUSER are read without a ContainsKey
                    // guard. An exception from any of these reads is caught below, and the
                    // procedure is never run.
                    oParameter.Value = pValues[DTDIExternalLinesTd._DEL_STATUS].ToString();
                    oParameters.Add(oParameter);

                    oParameter = sqlChild.DataBase.CreateParameter();
                    ((OracleParameter)oParameter).OracleType = OracleType.DateTime;
                    oParameter.ParameterName = "P_DEL_REGDATE";
                    oParameter.Direction = ParameterDirection.Input;
                    oParameter.Value = pValues[DTDIExternalLinesTd._DEL_REGDATE].DBToDateTime();
                    oParameters.Add(oParameter);

                    oParameter = sqlChild.DataBase.CreateParameter();
                    ((OracleParameter)oParameter).OracleType = OracleType.VarChar;
                    oParameter.ParameterName = "P_DEL_REGUSER";
                    oParameter.Direction = ParameterDirection.Input;
                    oParameter.Value = pValues[DTDIExternalLinesTd._DEL_REGUSER].ToString();
                    oParameters.Add(oParameter);

                    oParameter = sqlChild.DataBase.CreateParameter();
                    ((OracleParameter)oParameter).OracleType = OracleType.UInt32;
                    // P_FL_UPDONLYSTATUS is optional and sent as DBNull when absent; here it is
                    // typed UInt32.
                    oParameter.ParameterName = "P_FL_UPDONLYSTATUS";
                    oParameter.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(DTDIExternalLinesTd._FL_UPDONLYSTATUS))
                        oParameter.Value = pValues[DTDIExternalLinesTd._FL_UPDONLYSTATUS].DBToDecimal();
                    else
                        oParameter.Value = DBNull.Value;
                    oParameters.Add(oParameter);

                    sqlChild.Parameters.AddRange(oParameters);
                    // Runs the procedure without a result set; its outcome is read only from the
                    // output parameters.
                    sqlChild.ExecuteNonQueryProc();

                    // Any code but "0" is a failure. With a P_RESULT of 7, the message from
                    // P_RESULT_MSG is added and ReturnObject stays unset. A NULL code also fails,
                    // since DBNull turns into an empty string.
                    if (sqlChild.Parameters[1].Value.ToString() != "0")
                        oReturn.AddErrorMessage(sqlChild.Parameters[2].Value.ToString());
                    else
                        oReturn.ReturnObject = sqlChild.Parameters[3].Value;
                }
                catch (Exception ex)
                {
                    // Exceptions are wrapped and kept in the result, not rethrown, so callers have
                    // to check OperationException alongside the error messages.
                    oReturn.OperationException = new SerializableException(ex);
                }
            }

            return oReturn;
        }

        /// <summary>
        /// ListarLineasExternas
        /// </summary>
        /// <param name="pConnInfo">Información de la Conexión</param>
        /// <param name="pFieldValues">Atributos</param>
        /// <param name="pPage">Página</param>
        /// <param name="pRowCount">Número de registros a devolver</param>
        /// <returns>Resultado de Operación</returns>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFieldValues, int pPage, int pRowCount)
        {
            // This paged List uses no transaction; it queries through a database created from
            // pConnInfo for this call.
            OperationResult oReturn = new OperationResult();
            // The same order rule as Save applies: P_RESULT and P_RESULT_MSG must stay at
            // positions 1 and 2, where they are read after execution.
            List<IDataParameter> oParameters = new List<IDataParameter>();
            // oData is declared as Data, unlike the unpaged overload's DataTable; it holds what
            // the paged ExecuteDataTableProc returns and becomes ReturnObject.
            Data oData = null;
            // The database is created before the try block, so a failure here propagates to the
            // caller instead of landing in OperationException.
            DataBase oDataBase = Instance.CreateDatabase(pConnInfo);
            try
            {
                SqlQuery sqlChild = new SqlQuery(oDataBase, "WADM_SEL_DTDIEXTERNALLINES");

                IDataParameter paramProcVersion = sqlChild.DataBase.CreateParameter();
                ((OracleParameter)paramProcVersion).OracleType = OracleType.UInt32;
                paramProcVersion.ParameterName = "P_PROC_VERSION";
                paramProcVersion.Direction = ParameterDirection.Input;
                paramProcVersion.Value = "11001";
                oParameters.Add(paramProcVersion);

                IDataParameter paramResult = sqlChild.DataBase.CreateParameter();
                ((OracleParameter)paramResult).OracleType = OracleType.UInt32;
                paramResult.ParameterName = "P_RESULT";
                paramResult.Direction = ParameterDirection.Output;
                // In both List overloads P_RESULT is typed UInt32, while Save types it Number.
                paramResult.Value = Constants.C_INT_ZERO;
                oParameters.Add(paramResult);

                IDataParameter paramResultMsg = sqlChild.DataBase.CreateParameter();
                ((OracleParameter)paramResultMsg).OracleType = OracleType.VarChar;
                ((OracleParameter)paramResultMsg).Size = Constants.C_INT_MIL;
                paramResultMsg.ParameterName = "P_RESULT_MSG";
                paramResultMsg.Direction = ParameterDirection.Output;
                paramResultMsg.Value = string.Empty;
                oParameters.Add(paramResultMsg);

                IDataParameter paramDel_ID = sqlChild.DataBase.CreateParameter();
                ((OracleParameter)paramDel_ID).OracleType = OracleType.UInt32;
                paramDel_ID.ParameterName = "P_DEL_ID";
                // P_DEL_ID is input only in the List overloads. Each numeric filter below is
                // DBNull when its key is absent, and how NULL filters select rows is decided by
                // the procedure.
                paramDel_ID.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(DTDIExternalLinesTd._DEL_ID))
                    paramDel_ID.Value = pFieldValues[DTDIExternalLinesTd._DEL_ID].DBToDecimal();
                else
                    paramDel_ID.Value = DBNull.Value;
                oParameters.Add(paramDel_ID);

                IDataParameter paramIss_ID = sqlChild.DataBase.CreateParameter();
                ((OracleParameter)paramIss_ID).OracleType = OracleType.UInt32;
                paramIss_ID.ParameterName = "P_ISS_ID";
                paramIss_ID.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(DTDIExternalLinesTd._ISS_ID))
                    paramIss_ID.Value = pFieldValues[DTDIExternalLinesTd._ISS_ID].DBToDecimal();
                else
                    paramIss_ID.Value = DBNull.Value;
                oParameters.Add(paramIss_ID);

                IDataParameter paramDel_LineId = sqlChild.DataBase.CreateParameter();
                ((OracleParameter)paramDel_LineId).OracleType = OracleType.UInt32;
                paramDel_LineId.ParameterName = "P_DEL_LINEID";
                paramDel_LineId.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(DTDIExternalLinesTd._DEL_LINEID))
                    paramDel_LineId.Value = pFieldValues[DTDIExternalLinesTd._DEL_LINEID].DBToDecimal();
                else
                    paramDel_LineId.Value = DBNull.Value;
                oParameters.Add(paramDel_LineId);

                IDataParameter paramDel_Status = sqlChild.DataBase.CreateParameter();
                ((OracleParameter)paramDel_Status).OracleType = OracleType.VarChar;
                paramDel_Status.ParameterName = "P_DEL_STATUS";
                paramDel_Status.Direction = ParameterDirection.Input;
                // P_DEL_STATUS is optional in List and defaults to an empty string instead of
                // DBNull, whereas Save reads it without a guard.
                if (pFieldValues.ContainsKey(DTDIExternalLinesTd._DEL_STATUS))
                    paramDel_Status.Value = pFieldValues[DTDIExternalLinesTd._DEL_STATUS].ToString();
                else
                    paramDel_Status.Value = string.Empty;
                oParameters.Add(paramDel_Status);

                IDataParameter paramCur = sqlChild.DataBase.CreateParameter();
                ((OracleParameter)paramCur).OracleType = OracleType.Cursor;
                paramCur.ParameterName = "P_CUR";
                paramCur.Direction = ParameterDirection.Output;
                // oData is null here; the cursor's rows come back through the return value of
                // ExecuteDataTableProc, not through this parameter value.
                paramCur.Value = oData;
                oParameters.Add(paramCur);

                sqlChild.Parameters.AddRange(oParameters);
                // pPage and pRowCount are handed to the paging overload unchanged; no range check
                // is made here, so how zero or negative values behave depends on SqlQuery.
                oData = sqlChild.ExecuteDataTableProc(pPage, pRowCount);

                // ReturnObject is assigned before the result code is checked, so an error message
                // and data can come back together.
                oReturn.ReturnObject = oData;

                // Unlike the applications List, which only flags "1", any code other than "0" adds
                // P_RESULT_MSG here; a NULL code, turned into an empty string, is flagged too.
                if (sqlChild.Parameters[1].Value.ToString() != "0")
                    oReturn.AddErrorMessage(sqlChild.Parameters[2].Value.ToString());
            }
            catch (Exception ex)
            {
                // The exception is stored, not rethrown; if it came from execution, ReturnObject
                // was never assigned.
                oReturn.OperationException = new SerializableException(ex);
            }

            return oReturn;
        }

        /// <summary>
        /// ListarLineasExternas
        /// </summary>
        /// <param name="pConnInfo">Información de la Conexión</param>
        /// <param name="pFieldValues">Atributos</param>
        /// <returns>Resultado de Operación</returns>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFieldValues)
        {
            // This overload uses the same procedure, filters and parameter order as the paged
            // overload, but takes no page arguments and returns a DataTable; it too runs outside
            // any transaction.
            OperationResult oReturn = new OperationResult();
            List<IDataParameter> oParameters = new List<IDataParameter>();
            DataTable oData = null;
            // The database is also created outside the try block, so its exceptions reach the
            // caller directly.
            DataBase oDataBase = Instance.CreateDatabase(pConnInfo);
            try
            {
                SqlQuery sqlChild = new SqlQuery(oDataBase, "WADM_SEL_DTDIEXTERNALLINES");

                IDataParameter paramProcVersion = sqlChild.DataBase.CreateParameter();
                ((OracleParameter)paramProcVersion).OracleType = OracleType.UInt32;
                paramProcVersion.ParameterName = "P_PROC_VERSION";
                paramProcVersion.Direction = ParameterDirection.Input;
                paramProcVersion.Value = "11001";
                oParameters.Add(paramProcVersion);

                IDataParameter paramResult = sqlChild.DataBase.CreateParameter();
                ((OracleParameter)paramResult).OracleType = OracleType.UInt32;
                paramResult.ParameterName = "P_RESULT";
                paramResult.Direction = ParameterDirection.Output;
                paramResult.Value = Constants.C_INT_ZERO;
                oParameters.Add(paramResult);

                IDataParameter paramResultMsg = sqlChild.DataBase.CreateParameter();
                ((OracleParameter)paramResultMsg).OracleType = OracleType.VarChar;
                ((OracleParameter)paramResultMsg).Size = Constants.C_INT_MIL;
                paramResultMsg.ParameterName = "P_RESULT_MSG";
                paramResultMsg.Direction = ParameterDirection.Output;
                paramResultMsg.Value = string.Empty;
                oParameters.Add(paramResultMsg);

                IDataParameter paramDel_ID = sqlChild.DataBase.CreateParameter();
                ((OracleParameter)paramDel_ID).OracleType = OracleType.UInt32;
                paramDel_ID.ParameterName = "P_DEL_ID";
                paramDel_ID.Direction = ParameterDirection.Input;
                // As in the paged overload, a numeric filter goes as DBNull when its key is
                // missing, and a present key is converted with DBToDecimal.
                if (pFieldValues.ContainsKey(DTDIExternalLinesTd._DEL_ID))
                    paramDel_ID.Value = pFieldValues[DTDIExternalLinesTd._DEL_ID].DBToDecimal();
                else
                    paramDel_ID.Value = DBNull.Value;
                oParameters.Add(paramDel_ID);

                IDataParameter paramIss_ID = sqlChild.DataBase.CreateParameter();
                ((OracleParameter)paramIss_ID).OracleType = OracleType.UInt32;
                paramIss_ID.ParameterName = "P_ISS_ID";
                paramIss_ID.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(DTDIExternalLinesTd._ISS_ID))
                    paramIss_ID.Value = pFieldValues[DTDIExternalLinesTd._ISS_ID].DBToDecimal();
                else
                    paramIss_ID.Value = DBNull.Value;
                oParameters.Add(paramIss_ID);

                IDataParameter paramDel_LineId = sqlChild.DataBase.CreateParameter();
                ((OracleParameter)paramDel_LineId).OracleType = OracleType.UInt32;
                paramDel_LineId.ParameterName = "P_DEL_LINEID";
                paramDel_LineId.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(DTDIExternalLinesTd._DEL_LINEID))
                    paramDel_LineId.Value = pFieldValues[DTDIExternalLinesTd._DEL_LINEID].DBToDecimal();
                else
                    paramDel_LineId.Value = DBNull.Value;
                oParameters.Add(paramDel_LineId);

                IDataParameter paramDel_Status = sqlChild.DataBase.CreateParameter();
                ((OracleParameter)paramDel_Status).OracleType = OracleType.VarChar;
                paramDel_Status.ParameterName = "P_DEL_STATUS";
                paramDel_Status.Direction = ParameterDirection.Input;
                // A missing status is sent as an empty string, matching the paged overload.
                if (pFieldValues.ContainsKey(DTDIExternalLinesTd._DEL_STATUS))
                    paramDel_Status.Value = pFieldValues[DTDIExternalLinesTd._DEL_STATUS].ToString();
                else
                    paramDel_Status.Value = string.Empty;
                oParameters.Add(paramDel_Status);

                IDataParameter paramCur = sqlChild.DataBase.CreateParameter();
                ((OracleParameter)paramCur).OracleType = OracleType.Cursor;
                paramCur.ParameterName = "P_CUR";
                paramCur.Direction = ParameterDirection.Output;
                // oData is null at this point; the table comes from the return value of
                // ExecuteDataTableProc below.
                paramCur.Value = oData;
                oParameters.Add(paramCur);

                sqlChild.Parameters.AddRange(oParameters);
                oData = sqlChild.ExecuteDataTableProc();

                // ReturnObject is set before the code check, so a DataTable and an error message
                // can arrive together.
                oReturn.ReturnObject = oData;

                // A P_RESULT of 4, or a NULL one read as an empty string, adds P_RESULT_MSG; only
                // "0" skips it.
                if (sqlChild.Parameters[1].Value.ToString() != "0")
                    oReturn.AddErrorMessage(sqlChild.Parameters[2].Value.ToString());
            }
            catch (Exception ex)
            {
                // The exception is kept in OperationException rather than rethrown; ReturnObject
                // stays unassigned if execution failed.
                oReturn.OperationException = new SerializableException(ex);
            }

            return oReturn;
        }
    }
}
