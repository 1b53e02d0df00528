/*
 * Reads the list of position functions through one Oracle stored procedure, with an optional
 * status filter taken from a field collection. It follows the same pattern as the other data
 * objects: parameters are added in a fixed order and the cursor output becomes a table. Status and
 * message are read back by position, and exceptions are stored in the OperationResult rather than
 * thrown.
 */
using CYREVIA.Framework.DataBase;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    ///Functions available for the positions
    /// </summary>
    public static class PosFunctionsDo
    {
        /// <summary>
        /// Brings the functions available for the positions,
        /// optionally filtered by status
        /// </summary>
        /// <param name="pConnInfo"></param>
        /// <param name="pFilters"></param>
        /// <returns></returns>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilters)
        {
            OperationResult vResult = new OperationResult();
            List<IDataParameter> vPrms = new List<IDataParameter>();

            // This call sits outside the try, so a failure while creating the database reaches the
            // caller as an exception.
            var vDataBase = Instance.CreateDatabase(pConnInfo);

            try
            {
                SqlQuery vSql = new SqlQuery(vDataBase, "WADM_SEL_POS_FUNCTIONS");

                IDataParameter vPrm = vSql.DataBase.CreateParameter();
                ((OracleParameter)vPrm).OracleType = OracleType.UInt32;
                vPrm.ParameterName = "P_PROC_VERSION";
                vPrm.Direction = ParameterDirection.Input;
                vPrm.Value = 11001;
                vPrms.Add(vPrm);

                vPrm = vSql.DataBase.CreateParameter();
                ((OracleParameter)vPrm).OracleType = OracleType.Number;
                vPrm.ParameterName = "P_RESULT";
                vPrm.Direction = ParameterDirection.Output;
                vPrms.Add(vPrm);

                vPrm = vSql.DataBase.CreateParameter();
                ((OracleParameter)vPrm).OracleType = OracleType.VarChar;
                ((OracleParameter)vPrm).Size = 1000;
                vPrm.ParameterName = "P_RESULT_MSG";
                vPrm.Direction = ParameterDirection.Output;
                vPrms.Add(vPrm);

                vPrm = vSql.DataBase.CreateParameter();
                ((OracleParameter)vPrm).OracleType = OracleType.VarChar;
                vPrm.ParameterName = "P_POSF_STATUS";
                vPrm.Direction = ParameterDirection.Input;
                // The status filter is optional. If the key is absent, NULL is sent; if it is
                // present, its value is sent as a string. pFilters itself must not be null, or the
                // call ends in the catch below.
                if (pFilters.ContainsKey(TableDefinitions.PosFunctionsTd._POSF_STATUS))
                    vPrm.Value = pFilters[TableDefinitions.PosFunctionsTd._POSF_STATUS].ToString();
                else
                    vPrm.Value = DBNull.Value;
                vPrms.Add(vPrm);

                vPrm = vSql.DataBase.CreateParameter();
                ((OracleParameter)vPrm).OracleType = OracleType.Cursor;
                vPrm.ParameterName = "P_CUR";
                vPrm.Direction = ParameterDirection.Output;
                vPrms.Add(vPrm);

                vSql.Parameters.AddRange(vPrms);
                // The table is kept even if the status check below records an error.
                vResult.ReturnObject = vSql.ExecuteDataTableProc();

                // Only the exact status "1" is treated as a procedure failure.
                if (vSql.Parameters[1].Value.ToString() == "1")
                    vResult.AddErrorMessage(vSql.Parameters[2].Value.ToString());
            }
            catch (Exception ex)
            {
                // Exceptions are wrapped into the result, so the caller gets an OperationResult in
                // every case.
                vResult.OperationException = new SerializableException(ex);
            }

            return vResult;
        }
    }
}
