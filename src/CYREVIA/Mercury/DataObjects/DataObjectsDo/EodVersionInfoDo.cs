/*
 * Runs two Oracle stored procedures for end-of-day version records. One lists the records into a
 * DataTable, with optional paging. The other updates their processing flags inside a transaction
 * the caller supplies. Both build one parameter list in a fixed order: a version number, a status
 * output, a message output, then the inputs. After the call both read the status and the message
 * back by position, and only a status of "0" counts as success. Procedure failures become error
 * messages in the OperationResult, and exceptions raised inside the try are stored on the result
 * instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.DataObjectsDo;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using System.Data.OracleClient;

namespace CYREVIA.Mercury.DataObjects.DataObjectsDo
{
    /// <summary>
    /// Data access for end-of-day version records: listing them and updating their processing
    /// flags.
    /// </summary>
    public class EodVersionInfoDo
    {
        #region ListProcessingContext

        /// <param name="pConnInfo">Conexión a la BD</param>
        /// <param name="pFieldValues">Valores de filtro</param>
        /// <returns>OperationResult</returns>
        public static OperationResult ListProcessingContext(ConnectionInfo pConnInfo, DataFieldCollection pFieldValues)
        {
            // Page and row count of 0 mean no paging.
            return ListProcessingContext(pConnInfo, pFieldValues, 0, 0);
        }

        /// <param name="pConnInfo">Conexión a la BD</param>
        /// <param name="pFieldValues">Valores de filtro</param>
        /// <returns>OperationResult</returns>
        public static OperationResult ListProcessingContext(ConnectionInfo pConnInfo, DataFieldCollection pFieldValues,
            int pPage, int pRowCount)
        {
            // The result is returned on every path, so callers inspect its error messages and
            // OperationException instead of catching exceptions.
            var mReturn = new OperationResult();
            var mlstParameters = new List<IDataParameter>();
            // This is created before the try, so a failure while creating the database reaches the
            // caller instead of being recorded in the result.
            DataBase mclsDatabase = Instance.CreateDatabase(pConnInfo);

            try
            {
                // Parameter order matches the procedure; P_RESULT and P_RESULT_MSG are read back
                // by position 1 and 2.
                var mclsSqlQuery = new SqlQuery(mclsDatabase, "WADM_SEL_EODVERSIONINFPROCESS");

                // The generic parameter is cast to OracleParameter to set OracleType and Size,
                // which IDataParameter does not expose, so this code depends on the
                // System.Data.OracleClient provider.
                IDataParameter mclsParam = mclsSqlQuery.DataBase.CreateParameter();
                ((OracleParameter) mclsParam).OracleType = OracleType.Number;
                mclsParam.ParameterName = "P_PROC_VERSION";
                mclsParam.Direction = ParameterDirection.Input;
                // A fixed version number is always sent as the first argument; it is not taken
                // from pFieldValues.
                mclsParam.Value = 15001;
                mlstParameters.Add(mclsParam);

                mclsParam = mclsSqlQuery.DataBase.CreateParameter();
                ((OracleParameter) mclsParam).OracleType = OracleType.Number;
                mclsParam.ParameterName = "P_RESULT";
                // No input value is set because the provider fills this output; it is read back
                // with ToString after execution.
                mclsParam.Direction = ParameterDirection.Output;
                mlstParameters.Add(mclsParam);

                mclsParam = mclsSqlQuery.DataBase.CreateParameter();
                ((OracleParameter) mclsParam).OracleType = OracleType.VarChar;
                ((OracleParameter) mclsParam).Size = 1000;
                mclsParam.ParameterName = "P_RESULT_MSG";
                mclsParam.Direction = ParameterDirection.Output;
                mlstParameters.Add(mclsParam);

                mclsParam = mclsSqlQuery.DataBase.CreateParameter();
                ((OracleParameter) mclsParam).OracleType = OracleType.VarChar;
                // This is an optional filter; when the key is absent the procedure receives NULL.
                mclsParam.ParameterName = "P_EVI_CODE";
                mclsParam.Direction = ParameterDirection.Input;
                // The field value is passed as stored in the collection, without converting it to
                // a string.
                if (pFieldValues.ContainsKey(EodVersionInfoTd._EVI_CODE))
                    mclsParam.Value = pFieldValues[EodVersionInfoTd._EVI_CODE];
                else
                    mclsParam.Value = System.DBNull.Value;
                mlstParameters.Add(mclsParam);

                mclsParam = mclsSqlQuery.DataBase.CreateParameter();
                ((OracleParameter) mclsParam).OracleType = OracleType.Number;
                mclsParam.ParameterName = "P_FL_QTY_RECORDS";
                mclsParam.Direction = ParameterDirection.Input;
                // When present, the quantity is converted with DBToDecimal so the Number parameter
                // receives a decimal rather than the raw stored object.
                if (pFieldValues.ContainsKey(EodVersionInfoTd._FL_QTY_RECORDS))
                    mclsParam.Value = pFieldValues[EodVersionInfoTd._FL_QTY_RECORDS].DBToDecimal();
                else
                    mclsParam.Value = System.DBNull.Value;
                mlstParameters.Add(mclsParam);

                mclsParam = mclsSqlQuery.DataBase.CreateParameter();
                ((OracleParameter) mclsParam).OracleType = OracleType.Cursor;
                // This ref cursor output is what ExecuteDataTableProc reads into the DataTable
                // stored as ReturnObject.
                mclsParam.ParameterName = "P_CUR";
                mclsParam.Direction = ParameterDirection.Output;
                mlstParameters.Add(mclsParam);

                // The list is added in one call, which keeps the build order; the index reads
                // after execution depend on that order.
                mclsSqlQuery.Parameters.AddRange(mlstParameters);

                // Paging applies only when at least one of page or row count is non-zero; for
                // example page 2 with row count 0 still takes the paged overload.
                if (pPage == 0 && pRowCount == 0)
                    mReturn.ReturnObject = mclsSqlQuery.ExecuteDataTableProc();
                else
                    mReturn.ReturnObject = mclsSqlQuery.ExecuteDataTableProc(pPage, pRowCount);

                // Unlike the student methods, any status other than "0" counts as an error here.
                if (mclsSqlQuery.Parameters[1].Value.ToString() != "0")
                    mReturn.AddErrorMessage(mclsSqlQuery.Parameters[2].Value.ToString());
            }
            catch (Exception _e)
            {
                // The exception is kept on the result rather than rethrown; if it was raised after
                // execution, ReturnObject may already hold the table.
                mReturn.OperationException = new SerializableException(_e);
            }

            return mReturn;
        }

        #endregion
        #region UpdateProcessingFlag

        /// <param name="pValues">Valores a actualizar</param>
        /// <param name="pTransaction">Transacción</param>
        /// <returns>OperationResult</returns>
        public static OperationResult UpdateProcessingFlag(DataFieldCollection pValues, Transaction pTransaction)
        {
            // The result is tagged with the SamValidityParameterTd table name rather than an
            // EodVersionInfo name.
            var mReturn = new OperationResult(SamValidityParameterTd.TableName, "EodVersionInfoDo");
            // This is declared outside the try and first assigned inside it, where every parameter
            // is created.
            IDataParameter mclsParam;
            var mlstParameters = new List<IDataParameter>();

            try
            {
                // The query is built on the caller's transaction rather than on a database created
                // from connection info, so the update runs inside the caller's unit of work.
                var mclsSqlQuery = new SqlQuery(pTransaction, "WADM_UPD_EODVERSIONINFPROCESS");

                mclsParam = mclsSqlQuery.DataBase.CreateParameter();
                ((OracleParameter) mclsParam).OracleType = OracleType.Number;
                mclsParam.ParameterName = "P_PROC_VERSION";
                mclsParam.Direction = ParameterDirection.Input;
                // This sends the same fixed version number as the listing procedure.
                mclsParam.Value = 15001;
                mlstParameters.Add(mclsParam);

                mclsParam = mclsSqlQuery.DataBase.CreateParameter();
                ((OracleParameter) mclsParam).OracleType = OracleType.Number;
                mclsParam.ParameterName = "P_RESULT";
                mclsParam.Direction = ParameterDirection.Output;
                // Status output: "0" means success, and any other value adds the message from
                // position 2 as an error.
                mlstParameters.Add(mclsParam);

                mclsParam = mclsSqlQuery.DataBase.CreateParameter();
                ((OracleParameter) mclsParam).OracleType = OracleType.VarChar;
                ((OracleParameter) mclsParam).Size = 1000;
                mclsParam.ParameterName = "P_RESULT_MSG";
                mclsParam.Direction = ParameterDirection.Output;
                mlstParameters.Add(mclsParam);

                // This parameter must stay fourth in the list (index 3), because the success
                // branch returns the value at that position.
                mclsParam = mclsSqlQuery.DataBase.CreateParameter();
                ((OracleParameter) mclsParam).OracleType = OracleType.VarChar;
                mclsParam.ParameterName = "P_EVI_CODE";
                mclsParam.Direction = ParameterDirection.Input;
                // Required: the direct cast and indexer throw if the code is missing or not a
                // string, and the exception is captured in the result.
                mclsParam.Value = (string) pValues[EodVersionInfoTd._EVI_CODE];
                mlstParameters.Add(mclsParam);

                mclsParam = mclsSqlQuery.DataBase.CreateParameter();
                ((OracleParameter) mclsParam).OracleType = OracleType.DateTime;
                mclsParam.ParameterName = "P_EVI_REGDATE";
                mclsParam.Direction = ParameterDirection.Input;
                // Required registration date, converted with DBToDateTime.
                mclsParam.Value = pValues[EodVersionInfoTd._EVI_REGDATE].DBToDateTime();
                mlstParameters.Add(mclsParam);

                mclsParam = mclsSqlQuery.DataBase.CreateParameter();
                ((OracleParameter) mclsParam).OracleType = OracleType.VarChar;
                mclsParam.ParameterName = "P_EVI_REGUSER";
                mclsParam.Direction = ParameterDirection.Input;
                // The registering user is required in the same way as the code: a missing key or a
                // non-string value throws, and the exception is recorded in the result.
                mclsParam.Value = (string) pValues[EodVersionInfoTd._EVI_REGUSER];
                mlstParameters.Add(mclsParam);

                mclsParam = mclsSqlQuery.DataBase.CreateParameter();
                ((OracleParameter) mclsParam).OracleType = OracleType.VarChar;
                mclsParam.ParameterName = "P_FL_ACTIVATELIST";
                mclsParam.Direction = ParameterDirection.Input;
                // Optional lists; when they are absent NULL is sent.
                if (pValues.ContainsKey(EodVersionInfoTd._FL_ACTIVATELIST))
                    mclsParam.Value = (string) pValues[EodVersionInfoTd._FL_ACTIVATELIST];
                else
                    mclsParam.Value = System.DBNull.Value;
                // Even though the key is optional, a present value that is not a string makes the
                // cast throw.
                mlstParameters.Add(mclsParam);

                mclsParam = mclsSqlQuery.DataBase.CreateParameter();
                ((OracleParameter) mclsParam).OracleType = OracleType.VarChar;
                mclsParam.ParameterName = "P_FL_REMOVELIST";
                mclsParam.Direction = ParameterDirection.Input;
                if (pValues.ContainsKey(EodVersionInfoTd._FL_REMOVELIST))
                    mclsParam.Value = (string) pValues[EodVersionInfoTd._FL_REMOVELIST];
                else
                    mclsParam.Value = System.DBNull.Value;
                // Both flag lists can be absent together, in which case the procedure receives
                // NULL for each of them.
                mlstParameters.Add(mclsParam);

                mclsSqlQuery.Parameters.AddRange(mlstParameters);

                // A non-query execution returns no rows; the outputs at positions 1 and 2 are read
                // right after it.
                mclsSqlQuery.ExecuteNonQueryProc();
                // On success the returned object is the value of parameter 3, which is the
                // P_EVI_CODE input.
                if (mclsSqlQuery.Parameters[1].Value.ToString() != "0")
                    mReturn.AddErrorMessage(mclsSqlQuery.Parameters[2].Value.ToString());
                else
                    mReturn.ReturnObject = mclsSqlQuery.Parameters[3].Value;
            }
            catch (Exception _e)
            {
                // On an exception ReturnObject stays unset, so callers must not read the code back
                // without checking the result first.
                mReturn.OperationException = new SerializableException(_e);
            }

            return mReturn;
        }

        #endregion
    }
}
