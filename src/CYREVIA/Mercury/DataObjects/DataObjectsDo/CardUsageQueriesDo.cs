/*
 * Lists rows returned by the stored procedure WADM_SEL_USAGEWITHDENIEDREASON, filtered by optional
 * values from a dictionary and paged. List creates its own database from the connection info and
 * builds the procedure's parameters in a fixed order. It fetches rows from the P_CUR cursor into a
 * DataTable stored on ReturnObject, then reads the procedure's status outputs. Errors, whether
 * reported by the procedure or thrown, are recorded on the OperationResult.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects.DataObjectsDo
{
    public static class CardUsageQueriesDo
    {
        /// <summary>
        /// List the data.
        /// </summary>
        /// <param name="pConnInfo">-> Database connection info.</param>
        /// <param name="pFilterValues">-> Conditional fields for selecting the data.</param>
        /// <param name="pPage">-> Page number.</param>
        /// <param name="pRowCount">-> Max number of rows to be returned.</param>
        /// <returns>Operation result with information returned from the query in DataTable format.</returns>
        public static OperationResult List(ConnectionInfo pConnInfo, Dictionary<string, object> pFilterValues, int pPage, int pRowCount)
        {
            OperationResult mRet = new OperationResult();
            List<IDataParameter> mParameters = new List<IDataParameter>();

            try
            {
                // No transaction is involved; the procedure runs directly against a database
                // created from pConnInfo.
                var mQuery = new SqlQuery(Instance.CreateDatabase(pConnInfo), "WADM_SEL_USAGEWITHDENIEDREASON");

                IDataParameter mParam;

                mParam = mQuery.DataBase.CreateParameter();
                ((OracleParameter)mParam).OracleType = OracleType.Number;
                // The order of parameters matters: P_RESULT and P_RESULT_MSG are read back by
                // position 1 and 2 after execution, so any new parameter must be added after them.
                mParam.ParameterName = "P_PROC_VERSION";
                mParam.Direction = ParameterDirection.Input;
                mParam.Value = "15001";
                mParameters.Add(mParam);

                mParam = mQuery.DataBase.CreateParameter();
                ((OracleParameter)mParam).OracleType = OracleType.Number;
                mParam.ParameterName = "P_RESULT";
                mParam.Direction = ParameterDirection.Output;
                mParam.Value = 0;
                mParameters.Add(mParam);

                mParam = mQuery.DataBase.CreateParameter();
                ((OracleParameter)mParam).OracleType = OracleType.VarChar;
                ((OracleParameter)mParam).Size = 1000;
                mParam.ParameterName = "P_RESULT_MSG";
                mParam.Direction = ParameterDirection.Output;
                mParam.Value = string.Empty;
                mParameters.Add(mParam);

                mParam = mQuery.DataBase.CreateParameter();
                ((OracleParameter)mParam).OracleType = OracleType.Number;
                mParam.ParameterName = "P_VEH_ID";
                mParam.Direction = ParameterDirection.Input;
                // Each filter is optional and looked up under the parameter name without its P_
                // prefix; a missing key sends DBNull to the procedure.
                if (pFilterValues.ContainsKey("VEH_ID"))
                    mParam.Value = pFilterValues["VEH_ID"].DBToDecimal();
                else
                    mParam.Value = DBNull.Value;
                mParameters.Add(mParam);

                mParam = mQuery.DataBase.CreateParameter();
                ((OracleParameter)mParam).OracleType = OracleType.Number;
                mParam.ParameterName = "P_ISS_ID";
                mParam.Direction = ParameterDirection.Input;
                if (pFilterValues.ContainsKey("ISS_ID"))
                    mParam.Value = pFilterValues["ISS_ID"].DBToDecimal();
                else
                    mParam.Value = DBNull.Value;
                mParameters.Add(mParam);

                mParam = mQuery.DataBase.CreateParameter();
                ((OracleParameter)mParam).OracleType = OracleType.Number;
                mParam.ParameterName = "P_CD_ID";
                mParam.Direction = ParameterDirection.Input;
                if (pFilterValues.ContainsKey("CD_ID"))
                    mParam.Value = pFilterValues["CD_ID"].DBToDecimal();
                else
                    mParam.Value = DBNull.Value;
                mParameters.Add(mParam);

                mParam = mQuery.DataBase.CreateParameter();
                ((OracleParameter)mParam).OracleType = OracleType.Number;
                mParam.ParameterName = "P_CRD_SNR";
                mParam.Direction = ParameterDirection.Input;
                if (pFilterValues.ContainsKey("CRD_SNR"))
                    mParam.Value = pFilterValues["CRD_SNR"].DBToDecimal();
                else
                    mParam.Value = DBNull.Value;
                mParameters.Add(mParam);

                mParam = mQuery.DataBase.CreateParameter();
                ((OracleParameter)mParam).OracleType = OracleType.DateTime;
                mParam.ParameterName = "P_STARTDATE";
                mParam.Direction = ParameterDirection.Input;
                // STARTDATE and ENDDATE are converted with DBToDateTime and bound independently,
                // so either may be given without the other.
                if (pFilterValues.ContainsKey("STARTDATE"))
                    mParam.Value = pFilterValues["STARTDATE"].DBToDateTime();
                else
                    mParam.Value = DBNull.Value;
                mParameters.Add(mParam);

                mParam = mQuery.DataBase.CreateParameter();
                ((OracleParameter)mParam).OracleType = OracleType.DateTime;
                mParam.ParameterName = "P_ENDDATE";
                mParam.Direction = ParameterDirection.Input;
                if (pFilterValues.ContainsKey("ENDDATE"))
                    mParam.Value = pFilterValues["ENDDATE"].DBToDateTime();
                else
                    mParam.Value = DBNull.Value;
                mParameters.Add(mParam);

                mParam = mQuery.DataBase.CreateParameter();
                ((OracleParameter)mParam).OracleType = OracleType.Number;
                mParam.ParameterName = "P_DRM_ID";
                mParam.Direction = ParameterDirection.Input;
                // DRM_ID and DR_ID also send DBNull when the key is present but holds null; the
                // earlier filters check only whether the key exists.
                if (pFilterValues.ContainsKey("DRM_ID") && pFilterValues["DRM_ID"] != null)
                    mParam.Value = pFilterValues["DRM_ID"].DBToDecimal();
                else
                    mParam.Value = DBNull.Value;
                mParameters.Add(mParam);

                mParam = mQuery.DataBase.CreateParameter();
                ((OracleParameter)mParam).OracleType = OracleType.VarChar;
                mParam.ParameterName = "P_DR_ID";
                mParam.Direction = ParameterDirection.Input;
                // DR_ID is bound as text through ToString, unlike the numeric filters.
                if (pFilterValues.ContainsKey("DR_ID") && pFilterValues["DR_ID"] != null)
                    mParam.Value = pFilterValues["DR_ID"].ToString();
                else
                    mParam.Value = DBNull.Value;
                mParameters.Add(mParam);

                mParam = mQuery.DataBase.CreateParameter();
                ((OracleParameter)mParam).OracleType = OracleType.Cursor;
                // The cursor output carries the result rows and needs no initial value;
                // ExecuteDataTableProc reads it into the DataTable.
                mParam.ParameterName = "P_CUR";
                mParam.Direction = ParameterDirection.Output;
                mParameters.Add(mParam);


                mQuery.Parameters.AddRange(mParameters);

                // The DataTable is stored before the status check, so when the procedure reports
                // an error the result carries both the rows and the message.
                mRet.ReturnObject = mQuery.ExecuteDataTableProc(pPage, pRowCount);

                // Positions 1 and 2 are P_RESULT and P_RESULT_MSG, in the order added above; any
                // value other than "0" turns the message into an error.
                if (mQuery.Parameters[1].Value.ToString() != "0")
                    mRet.AddErrorMessage(((OracleParameter)(mQuery.Parameters[2])).Value.ToString());

            }
            catch (Exception e)
            {
                // An exception raised before or during execution leaves ReturnObject unset, and
                // the exception is stored on the result.
                mRet.OperationException = new SerializableException(e);

            }
            return mRet;
        }

    }
}
