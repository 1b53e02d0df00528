/*
 * Saves and reads external-application records through Oracle stored procedures and reports each
 * outcome in an OperationResult. Save runs ADD_DTDIEXTERNALAPPLICATIONS on the caller's
 * transaction. List opens its own database from connection info and runs
 * WADM_SEL_DTDIEXTERNALAPPS. Both build their parameters in a fixed order: the fixed version
 * value, the P_RESULT and P_RESULT_MSG outputs, then field values looked up in a
 * DataFieldCollection by DTDIExternalApplicationsTd keys. After the call, the code reads the
 * result code and message back by position, so the order of the parameters is part of the contract
 * with the procedures.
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
    public static class DTDIExternalApplicationsDo
    {
        /// <summary>
        /// GrabarAplicacionesExternas
        /// </summary>
        /// <param name="pValues">Valores externas</param>
        /// <param name="pTransaction">Transacción Base de datos</param>
        /// <returns>Resultado de Operación</returns>
        public static OperationResult Save(DataFieldCollection pValues, Transaction pTransaction)
        {
            // The body runs only while the new result reports IsValid; otherwise the result is
            // returned as created, with no query built and no procedure called.
            OperationResult oReturn = new OperationResult(ImagesMTTd.TableName, "DTDIExternalApplicationsDo");
            IDataParameter oParameter;
            // The order of this list matters: after execution the outcome is read by position, as
            // Parameters[1] (P_RESULT), Parameters[2] (P_RESULT_MSG) and Parameters[3] (P_DEA_ID).
            // Inserting a parameter before P_DEA_ID would shift those reads.
            List<IDataParameter> oParameters = new List<IDataParameter>();
            SqlQuery sqlChild = null;

            if (oReturn.IsValid)
            {
                try
                {
                    // The query is bound to the caller's transaction and nothing here commits or
                    // rolls back, so that is left to whoever owns pTransaction.
                    sqlChild = new SqlQuery(pTransaction, "ADD_DTDIEXTERNALAPPLICATIONS");

                    oParameter = sqlChild.DataBase.CreateParameter();
                    ((OracleParameter)oParameter).OracleType = OracleType.UInt32;
                    oParameter.ParameterName = "P_PROC_VERSION";
                    oParameter.Direction = ParameterDirection.Input;
                    // The same fixed version text is sent on every call; it does not come from
                    // pValues.
                    oParameter.Value = "11001";
                    oParameters.Add(oParameter);

                    oParameter = sqlChild.DataBase.CreateParameter();
                    ((OracleParameter)oParameter).OracleType = OracleType.Number;
                    oParameter.ParameterName = "P_RESULT";
                    oParameter.Direction = ParameterDirection.Output;
                    // The zero is only an initial value for this output; the code tests what the
                    // procedure leaves in P_RESULT after execution.
                    oParameter.Value = Constants.C_INT_ZERO;
                    oParameters.Add(oParameter);

                    oParameter = sqlChild.DataBase.CreateParameter();
                    ((OracleParameter)oParameter).OracleType = OracleType.VarChar;
                    ((OracleParameter)oParameter).Size = Constants.C_INT_DOS_CIENTOS;
                    // Size sets the buffer for the returned message from
                    // Constants.C_INT_DOS_CIENTOS, while List uses Constants.C_INT_MIL for the
                    // same output.
                    oParameter.ParameterName = "P_RESULT_MSG";
                    oParameter.Direction = ParameterDirection.Output;
                    oParameter.Value = string.Empty;
                    oParameters.Add(oParameter);

                    oParameter = sqlChild.DataBase.CreateParameter();
                    ((OracleParameter)oParameter).OracleType = OracleType.UInt32;
                    oParameter.ParameterName = "P_DEA_ID";
                    // P_DEA_ID is InputOutput: it carries the caller's id in, or DBNull when
                    // pValues has none. Whatever the procedure leaves in it becomes ReturnObject
                    // on success.
                    oParameter.Direction = ParameterDirection.InputOutput;
                    // Each guarded field follows this rule: a missing key sends DBNull, so the
                    // procedure receives NULL rather than zero, and a present key is converted
                    // with DBToDecimal before being sent.
                    if (pValues.ContainsKey(DTDIExternalApplicationsTd._DEA_ID))
                        oParameter.Value = pValues[DTDIExternalApplicationsTd._DEA_ID].DBToDecimal();
                    else
                        oParameter.Value = DBNull.Value;
                    oParameters.Add(oParameter);

                    oParameter = sqlChild.DataBase.CreateParameter();
                    ((OracleParameter)oParameter).OracleType = OracleType.UInt32;
                    oParameter.ParameterName = "P_ISS_ID_ORIG";
                    oParameter.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(DTDIExternalApplicationsTd._ISS_ID_ORIG))
                        oParameter.Value = pValues[DTDIExternalApplicationsTd._ISS_ID_ORIG].DBToDecimal();
                    else
                        oParameter.Value = DBNull.Value;
                    oParameters.Add(oParameter);

                    oParameter = sqlChild.DataBase.CreateParameter();
                    ((OracleParameter)oParameter).OracleType = OracleType.UInt32;
                    oParameter.ParameterName = "P_APP_ID_ORIG";
                    oParameter.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(DTDIExternalApplicationsTd._APP_ID_ORIG))
                        oParameter.Value = pValues[DTDIExternalApplicationsTd._APP_ID_ORIG].DBToDecimal();
                    else
                        oParameter.Value = DBNull.Value;
                    oParameters.Add(oParameter);

                    oParameter = sqlChild.DataBase.CreateParameter();
                    ((OracleParameter)oParameter).OracleType = OracleType.UInt32;
                    oParameter.ParameterName = "P_ISS_ID_DEST";
                    oParameter.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(DTDIExternalApplicationsTd._ISS_ID_DEST))
                        oParameter.Value = pValues[DTDIExternalApplicationsTd._ISS_ID_DEST].DBToDecimal();
                    else
                        oParameter.Value = DBNull.Value;
                    oParameters.Add(oParameter);

                    oParameter = sqlChild.DataBase.CreateParameter();
                    ((OracleParameter)oParameter).OracleType = OracleType.UInt32;
                    oParameter.ParameterName = "P_APP_ID_DEST";
                    oParameter.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(DTDIExternalApplicationsTd._APP_ID_DEST))
                        oParameter.Value = pValues[DTDIExternalApplicationsTd._APP_ID_DEST].DBToDecimal();
                    else
                        oParameter.Value = DBNull.Value;
                    oParameters.Add(oParameter);

                    oParameter = sqlChild.DataBase.CreateParameter();
                    ((OracleParameter)oParameter).OracleType = OracleType.UInt32;
                    oParameter.ParameterName = "P_DEA_ITGQTY";
                    oParameter.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(DTDIExternalApplicationsTd._DEA_ITGQTY))
                        oParameter.Value = pValues[DTDIExternalApplicationsTd._DEA_ITGQTY].DBToDecimal();
                    else
                        oParameter.Value = DBNull.Value;
                    oParameters.Add(oParameter);

                    oParameter = sqlChild.DataBase.CreateParameter();
                    ((OracleParameter)oParameter).OracleType = OracleType.Char;
                    oParameter.ParameterName = "P_DEA_STATUS";
                    oParameter.Direction = ParameterDirection.Input;
                    // Status, registration date and registration user are read without a
                    // ContainsKey guard, unlike the fields above. Any exception raised while
                    // reading them is caught below, and the procedure is then never executed.
                    oParameter.Value = pValues[DTDIExternalApplicationsTd._DEA_STATUS].ToString();
                    oParameters.Add(oParameter);

                    oParameter = sqlChild.DataBase.CreateParameter();
                    ((OracleParameter)oParameter).OracleType = OracleType.DateTime;
                    oParameter.ParameterName = "P_DEA_REGDATE";
                    oParameter.Direction = ParameterDirection.Input;
                    oParameter.Value = pValues[DTDIExternalApplicationsTd._DEA_REGDATE].DBToDateTime();
                    oParameters.Add(oParameter);

                    oParameter = sqlChild.DataBase.CreateParameter();
                    ((OracleParameter)oParameter).OracleType = OracleType.VarChar;
                    oParameter.ParameterName = "P_DEA_REGUSER";
                    oParameter.Direction = ParameterDirection.Input;
                    oParameter.Value = pValues[DTDIExternalApplicationsTd._DEA_REGUSER].ToString();
                    oParameters.Add(oParameter);

                    oParameter = sqlChild.DataBase.CreateParameter();
                    ((OracleParameter)oParameter).OracleType = OracleType.Number;
                    // P_FL_UPDONLYSTATUS is optional like the ids and is sent as DBNull when
                    // absent, but unlike them it is typed OracleType.Number.
                    oParameter.ParameterName = "P_FL_UPDONLYSTATUS";
                    oParameter.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(DTDIExternalApplicationsTd._FL_UPDONLYSTATUS))
                        oParameter.Value = pValues[DTDIExternalApplicationsTd._FL_UPDONLYSTATUS].DBToDecimal();
                    else
                        oParameter.Value = DBNull.Value;
                    oParameters.Add(oParameter);

                    sqlChild.Parameters.AddRange(oParameters);
                    // Executes the procedure without reading rows; its outcome is available only
                    // through the output parameters in sqlChild.Parameters afterwards.
                    sqlChild.ExecuteNonQueryProc();

                    // Any P_RESULT other than "0" is an error. A returned 3 adds P_RESULT_MSG to
                    // the result and leaves ReturnObject unset. A NULL result also counts as an
                    // error, because DBNull converts to an empty string, which is not "0".
                    if (sqlChild.Parameters[1].Value.ToString() != "0")
                        oReturn.AddErrorMessage(sqlChild.Parameters[2].Value.ToString());
                    else
                        oReturn.ReturnObject = sqlChild.Parameters[3].Value;
                }
                catch (Exception ex)
                {
                    // Exceptions from building parameters, executing or reading outputs are
                    // wrapped and stored instead of rethrown, so callers must check
                    // OperationException as well as the error messages.
                    oReturn.OperationException = new SerializableException(ex);
                }
            }

            return oReturn;
        }

        /// <summary>
        /// ListarAplicacionesExternas
        /// </summary>
        /// <param name="pConnInfo">Información de la Conexión</param>
        /// <param name="pFieldValues">Atributos</param>
        /// <returns>Resultado de Operación</returns>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFieldValues)
        {
            // List reads without a transaction, through a database created from pConnInfo for this
            // call.
            OperationResult oReturn = new OperationResult();
            List<IDataParameter> oParameters = new List<IDataParameter>();
            DataTable oData = null;
            // CreateDatabase is called before the try block, so an exception from it reaches the
            // caller instead of being stored in OperationException.
            DataBase oDataBase = Instance.CreateDatabase(pConnInfo);
            try
            {
                SqlQuery sqlChild = new SqlQuery(oDataBase, "WADM_SEL_DTDIEXTERNALAPPS");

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

                IDataParameter paramDea_Id = sqlChild.DataBase.CreateParameter();
                ((OracleParameter)paramDea_Id).OracleType = OracleType.UInt32;
                paramDea_Id.ParameterName = "P_DEA_ID";
                // Here P_DEA_ID is input only and acts as the filter; with no key in pFieldValues
                // it is sent as DBNull, and the procedure decides what that selects.
                paramDea_Id.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(DTDIExternalApplicationsTd._DEA_ID))
                    paramDea_Id.Value = pFieldValues[DTDIExternalApplicationsTd._DEA_ID].DBToDecimal();
                else
                    paramDea_Id.Value = DBNull.Value;
                oParameters.Add(paramDea_Id);

                IDataParameter paramCur = sqlChild.DataBase.CreateParameter();
                ((OracleParameter)paramCur).OracleType = OracleType.Cursor;
                paramCur.ParameterName = "P_CUR";
                paramCur.Direction = ParameterDirection.Output;
                // oData is still null at this point; the rows arrive through the P_CUR cursor and
                // come back as the return value of ExecuteDataTableProc, not through this
                // assignment.
                paramCur.Value = oData;
                oParameters.Add(paramCur);

                sqlChild.Parameters.AddRange(oParameters);
                oData = sqlChild.ExecuteDataTableProc();

                // ReturnObject is set before the result code is checked, so a caller can receive
                // both a table and an error message from the same call.
                oReturn.ReturnObject = oData;

                // Only a P_RESULT of exactly "1" adds the message; a code such as 2, or a NULL
                // result read as an empty string, leaves the result without an error message.
                if (sqlChild.Parameters[1].Value.ToString() == "1")
                    oReturn.AddErrorMessage(sqlChild.Parameters[2].Value.ToString());
            }
            catch (Exception ex)
            {
                // On failure the exception is stored; if it was thrown during execution,
                // ReturnObject has not been set.
                oReturn.OperationException = new SerializableException(ex);
            }

            return oReturn;
        }
    }
}
