/*
 * Reads the list of pre-registration situations by calling the stored procedure
 * WSCH_STUDENTSTATUS, which takes no caller input, and returns its table inside an
 * OperationResult. After the call, the procedure's status output is checked. Any exception raised
 * inside the try block is stored on the result rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.DataObjectsTd;

namespace CYREVIA.Mercury.DataObjects.DataObjectsDo
{
    public static class PreRegistrationSituationDo
    {

      

        /// <summary>
        /// Listar las situaciones de pre-matricula
        /// </summary>
        /// <param name="pConnInfo"></param>
        /// <returns>OperationResult</returns>
        public static OperationResult List(ConnectionInfo pConnInfo)
        {
            // The result object is returned on every path, so callers check its error messages and
            // OperationException instead of catching exceptions.
            OperationResult mReturn = new OperationResult();

            List<IDataParameter> mlstParameters = new List<IDataParameter>();

            string mstrMessageError = String.Empty;
            // This is created outside the try block, so a failure while building the database
            // object is not caught here and reaches the caller.
            DataBase mclsDatabase = Instance.CreateDatabase(pConnInfo);
            try
            {
                SqlQuery mclsSqlQuery = new SqlQuery(mclsDatabase, "WSCH_STUDENTSTATUS");

                IDataParameter mclsParam = mclsSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)mclsParam).OracleType = OracleType.Number;
                mclsParam.ParameterName = "P_PROC_VERSION";
                mclsParam.Direction = ParameterDirection.Input;
                mclsParam.Value = 15001;
                mlstParameters.Add(mclsParam);

                mclsParam = mclsSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)mclsParam).OracleType = OracleType.Number;
                mclsParam.ParameterName = "P_RESULT";
                mclsParam.Direction = ParameterDirection.Output;
                mclsParam.Value = 0;
                mlstParameters.Add(mclsParam);

                mclsParam = mclsSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)mclsParam).OracleType = OracleType.VarChar;
                ((OracleParameter)mclsParam).Size = 1000;
                mclsParam.ParameterName = "P_RESULT_MSG";
                mclsParam.Direction = ParameterDirection.Output;
                // This is an output buffer of up to 1000 characters for the procedure's message,
                // and it starts as an empty string.
                mclsParam.Value = mstrMessageError;
                mlstParameters.Add(mclsParam);

                mclsParam = mclsSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)mclsParam).OracleType = OracleType.Cursor;
                mclsParam.ParameterName = "P_CURSOR";
                mclsParam.Direction = ParameterDirection.Output;
                mclsParam.Value = System.DBNull.Value;
                mlstParameters.Add(mclsParam);

                // The order matters because P_RESULT and P_RESULT_MSG must stay at positions 1 and
                // 2, where they are read back by index after execution.
                mclsSqlQuery.Parameters.AddRange(mlstParameters);

                mReturn.ReturnObject = mclsSqlQuery.ExecuteDataTableProc();
                // Only a status of exactly "1" counts as failure, and any other value is treated
                // as success. ReturnObject is already set before this check, so it holds the table
                // even when an error message is added.
                if (mclsSqlQuery.Parameters[1].Value.ToString() == "1")
                    mReturn.AddErrorMessage(mclsSqlQuery.Parameters[2].Value.ToString());
            }

            catch (Exception _e)
            {
                // An exception here leaves ReturnObject unset and keeps the exception in a
                // serializable wrapper on the result.
                mReturn.OperationException = new SerializableException(_e);
            }

            return mReturn;
        }

    }
}
