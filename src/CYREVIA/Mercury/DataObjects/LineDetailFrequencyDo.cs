/*
 * Wraps two stored procedures for line detail frequency rows behind static calls that report
 * through an OperationResult instead of throwing. List opens its own database from connection
 * information and sends up to three optional filters. It also adds output slots for a result code,
 * a message and a cursor, then returns the cursor rows, paged or not. Save runs inside a
 * transaction the caller supplies, sends every row field with an input-output id slot, and returns
 * the value the procedure leaves in that slot. Both methods build their parameters in a fixed
 * order and read outputs back by index, so the order of the Add calls is part of the contract.
 */
namespace CYREVIA.Mercury.DataObjects
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.OracleClient;
    using CYREVIA.Framework;
    using CYREVIA.Framework.DataBase;

    /// <summary>
    /// Holds no fields; each call builds its own query and parameter list, so calls share nothing
    /// through this class.
    /// </summary>
    public static class LineDetailFrequencyDo
    {
        /// <summary>
        /// Filters come from pFieldValues, keyed by LineDetailFrequencyTd names. When pPage and
        /// pRowCount are both zero every row is requested, and any other pair goes to the paged
        /// overload. A procedure failure shows up as an error message on the result, and an
        /// exception shows up as OperationException.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFieldValues, Int32 pPage, Int32 pRowCount)
        {
            var vResult = new OperationResult();
            var vParameters = new List<IDataParameter>();
            Int32 vResultok = 0;
            string vResultMsg = string.Empty;
            Data vDataResult = null;

            // The database is created before the try, so an exception raised here reaches the
            // caller directly instead of being stored in OperationException.
            var vDB = Instance.CreateDatabase(pConnInfo);
            try
            {
                var vSqlQuery = new SqlQuery(vDB, "WADM_SEL_LINEDETAILFREQUENCY");

                // Index order matters from here on: P_PROC_VERSION is 0, P_RESULT 1 and
                // P_RESULT_MSG 2. The check after execution reads indexes 1 and 2 directly, so
                // inserting a parameter ahead of them would make it read the wrong values.
                var arParam = vSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)arParam).OracleType = OracleType.UInt32;
                // The same literal is sent as P_PROC_VERSION by both List and Save.
                arParam.ParameterName = "P_PROC_VERSION";
                arParam.Direction = ParameterDirection.Input;
                arParam.Value = "13001";
                vParameters.Add(arParam);

                arParam = vSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)arParam).OracleType = OracleType.UInt32;
                arParam.ParameterName = "P_RESULT";
                arParam.Direction = ParameterDirection.Output;
                arParam.Value = vResultok;
                vParameters.Add(arParam);
                arParam = vSqlQuery.DataBase.CreateParameter();

                ((OracleParameter)arParam).OracleType = OracleType.VarChar;
                ((OracleParameter)arParam).Size = 1000;
                // Size sets the room for the returned message: 1000 here, 200 in Save.
                arParam.ParameterName = "P_RESULT_MSG";
                arParam.Direction = ParameterDirection.Output;
                arParam.Value = vResultMsg;
                vParameters.Add(arParam);

                arParam = vSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)arParam).OracleType = OracleType.Int32;
                arParam.ParameterName = "P_LDF_ID";
                arParam.Direction = ParameterDirection.Input;
                // A missing key sends DBNull, so the procedure receives NULL for this filter;
                // P_LD_ID and P_LDF_STATUS follow the same pattern.
                if (pFieldValues.ContainsKey(TableDefinitions.LineDetailFrequencyTd._LDF_ID))
                    arParam.Value = pFieldValues[TableDefinitions.LineDetailFrequencyTd._LDF_ID].DBToDecimal();
                else     
                    arParam.Value = DBNull.Value;
                vParameters.Add(arParam);

                arParam = vSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)arParam).OracleType = OracleType.Int32;
                arParam.ParameterName = "P_LD_ID";
                arParam.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(TableDefinitions.LineDetailFrequencyTd._LD_ID))
                    arParam.Value = pFieldValues[TableDefinitions.LineDetailFrequencyTd._LD_ID].DBToDecimal();
                else     
                    arParam.Value = DBNull.Value;
                vParameters.Add(arParam);

                arParam = vSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)arParam).OracleType = OracleType.Char;
                arParam.ParameterName = "P_LDF_STATUS";
                arParam.Direction = ParameterDirection.Input;
                // The status goes in as the text from ToString, while the two id filters go
                // through DBToDecimal.
                if (pFieldValues.ContainsKey(TableDefinitions.LineDetailFrequencyTd._LDF_STATUS))
                    arParam.Value = pFieldValues[TableDefinitions.LineDetailFrequencyTd._LDF_STATUS].ToString();
                else     
                    arParam.Value = DBNull.Value;
                vParameters.Add(arParam);

                // Output only: vDataResult is null, so no value goes in through this slot.
                arParam = vSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)arParam).OracleType = OracleType.Cursor;
                arParam.ParameterName = "P_CUR";
                arParam.Direction = ParameterDirection.Output;
                arParam.Value = vDataResult;
                vParameters.Add(arParam);

                vSqlQuery.Parameters.AddRange(vParameters);
                // Only the pair of zeros selects the unpaged call. For example, pPage 0 with
                // pRowCount 0 returns all rows, while pPage 2 with pRowCount 0 still takes the
                // paged overload.
                if (pPage == 0 && pRowCount == 0)
                    vResult.ReturnObject = vSqlQuery.ExecuteDataTableProc();
                else
                    vResult.ReturnObject = vSqlQuery.ExecuteDataTableProc(pPage, pRowCount);
                
                // ReturnObject is already set when this check runs, so a caller can get rows and
                // an error message together. Only a code of exactly "1" becomes an error here,
                // whereas Save treats anything other than "0" as a failure.
                if (vSqlQuery.Parameters[1].Value.ToString() == "1")      
                    vResult.AddErrorMessage(vSqlQuery.Parameters[2].Value.ToString());
            }
            catch (Exception ex)
            {
                // The exception is kept on the result instead of rethrown; ReturnObject is not
                // assigned if the failure came before execution finished.
                vResult.OperationException = new SerializableException(ex);
            }

            return vResult;
        }

        /// <summary>
        /// Writes one row through the caller's transaction and neither commits nor rolls back here,
        /// so the caller decides what to do with a failed result. Every field except
        /// P_FL_UPDONLYSTATUS is optional and is sent as NULL when its key is missing.
        /// </summary>
        public static OperationResult Save(DataFieldCollection pValues, Transaction pTransaction)
        {
            var vResult = new OperationResult();
            IDataParameter arParam;

            var vParameters = new List<IDataParameter>();

            SqlQuery vSqlQuery = null;
            if (vResult.IsValid)
            {
                try
                {
                    // Built on pTransaction rather than on connection information, so the call
                    // joins whatever work the caller has already done in that transaction.
                    vSqlQuery = new SqlQuery(pTransaction, "WADM_ADD_LINEDETAILFREQUENCY");

                    arParam = vSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)arParam).OracleType = OracleType.UInt32;
                    arParam.ParameterName = "P_PROC_VERSION";
                    arParam.Direction = ParameterDirection.Input;
                    arParam.Value = "13001";
                    vParameters.Add(arParam);

                    arParam = vSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)arParam).OracleType = OracleType.UInt32;
                    arParam.ParameterName = "P_RESULT";
                    arParam.Direction = ParameterDirection.Output;
                    arParam.Value = 0;
                    vParameters.Add(arParam);

                    arParam = vSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)arParam).OracleType = OracleType.VarChar;
                    ((OracleParameter)arParam).Size = 200;
                    arParam.ParameterName = "P_RESULT_MSG";
                    arParam.Direction = ParameterDirection.Output;
                    arParam.Value = string.Empty;
                    vParameters.Add(arParam);

                    arParam = vSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)arParam).OracleType = OracleType.UInt32;
                    arParam.ParameterName = "P_LDF_ID";
                    // InputOutput lets one slot carry a caller's id in and the procedure's value
                    // back out; with no id in pValues it goes in as DBNull. It sits at index 3,
                    // which the success branch returns.
                    arParam.Direction = ParameterDirection.InputOutput;
                    if (pValues.ContainsKey(TableDefinitions.LineDetailFrequencyTd._LDF_ID))
                        arParam.Value = pValues[TableDefinitions.LineDetailFrequencyTd._LDF_ID].DBToDecimal();
                    else 
                        arParam.Value = DBNull.Value;
                    vParameters.Add(arParam);

                    arParam = vSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)arParam).OracleType = OracleType.UInt32;
                    arParam.ParameterName = "P_LD_ID";
                    arParam.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(TableDefinitions.LineDetailFrequencyTd._LD_ID))
                        arParam.Value = pValues[TableDefinitions.LineDetailFrequencyTd._LD_ID].DBToDecimal();
                    else 
                        arParam.Value = DBNull.Value;
                    vParameters.Add(arParam);

                    arParam = vSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)arParam).OracleType = OracleType.UInt32;
                    arParam.ParameterName = "P_LDFT_ID";
                    arParam.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(TableDefinitions.LineDetailFrequencyTd._LDFT_ID))
                        arParam.Value = pValues[TableDefinitions.LineDetailFrequencyTd._LDFT_ID].DBToDecimal();
                    else 
                        arParam.Value = DBNull.Value;
                    vParameters.Add(arParam);

                    arParam = vSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)arParam).OracleType = OracleType.DateTime;
                    arParam.ParameterName = "P_LDF_TIMESTART";
                    arParam.Direction = ParameterDirection.Input;
                    // Both time bounds and P_LDF_REGDATE go through DBToDateTime; a missing key
                    // sends NULL, not a default time.
                    if (pValues.ContainsKey(TableDefinitions.LineDetailFrequencyTd._LDF_TIMESTART))
                        arParam.Value = pValues[TableDefinitions.LineDetailFrequencyTd._LDF_TIMESTART].DBToDateTime();
                    else 
                        arParam.Value = DBNull.Value;
                    vParameters.Add(arParam);

                    arParam = vSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)arParam).OracleType = OracleType.DateTime;
                    arParam.ParameterName = "P_LDF_TIMEEND";
                    arParam.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(TableDefinitions.LineDetailFrequencyTd._LDF_TIMEEND))
                        arParam.Value = pValues[TableDefinitions.LineDetailFrequencyTd._LDF_TIMEEND].DBToDateTime();
                    else 
                        arParam.Value = DBNull.Value;
                    vParameters.Add(arParam);

                    arParam = vSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)arParam).OracleType = OracleType.UInt32;
                    arParam.ParameterName = "P_LDF_VEHICLEQTY";
                    arParam.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(TableDefinitions.LineDetailFrequencyTd._LDF_VEHICLEQTY))
                        arParam.Value = pValues[TableDefinitions.LineDetailFrequencyTd._LDF_VEHICLEQTY].DBToDecimal();
                    else 
                        arParam.Value = DBNull.Value;
                    vParameters.Add(arParam);

                    arParam = vSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)arParam).OracleType = OracleType.Char;
                    arParam.ParameterName = "P_LDF_STATUS";
                    arParam.Direction = ParameterDirection.Input;
                    // As in List, the status is sent as text through ToString.
                    if (pValues.ContainsKey(TableDefinitions.LineDetailFrequencyTd._LDF_STATUS))
                        arParam.Value = pValues[TableDefinitions.LineDetailFrequencyTd._LDF_STATUS].ToString();
                    else 
                        arParam.Value = DBNull.Value;
                    vParameters.Add(arParam);

                    arParam = vSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)arParam).OracleType = OracleType.DateTime;
                    arParam.ParameterName = "P_LDF_REGDATE";
                    arParam.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(TableDefinitions.LineDetailFrequencyTd._LDF_REGDATE))
                        arParam.Value = pValues[TableDefinitions.LineDetailFrequencyTd._LDF_REGDATE].DBToDateTime();
                    else 
                        arParam.Value = DBNull.Value;
                    vParameters.Add(arParam);

                    arParam = vSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)arParam).OracleType = OracleType.VarChar;
                    arParam.ParameterName = "P_LDF_REGUSER";
                    arParam.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(TableDefinitions.LineDetailFrequencyTd._LDF_REGUSER))
                        arParam.Value = pValues[TableDefinitions.LineDetailFrequencyTd._LDF_REGUSER].ToString();
                    else 
                        arParam.Value = DBNull.Value;
                    vParameters.Add(arParam);

                    arParam = vSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)arParam).OracleType = OracleType.Number;
                    arParam.ParameterName = "P_FL_UPDONLYSTATUS";
                    arParam.Direction = ParameterDirection.Input;
                    // This field has no ContainsKey check and no DBNull fallback, so pValues must
                    // contain the flag.
                    arParam.Value = pValues[TableDefinitions.LineDetailFrequencyTd._FL_UPDONLYSTATUS].DBToDecimal();
                    vParameters.Add(arParam);
   
                    // After this call the indexes follow the Add order: 1 is P_RESULT, 2
                    // P_RESULT_MSG and 3 P_LDF_ID.
                    vSqlQuery.Parameters.AddRange(vParameters);
                    vSqlQuery.ExecuteNonQueryProc();

                    // Any code other than "0" counts as failure. For example, a code of 2 adds
                    // P_RESULT_MSG as an error and leaves ReturnObject unassigned.
                    if (vSqlQuery.Parameters[1].Value.ToString() != "0")
                    {
                        vResult.AddErrorMessage(vSqlQuery.Parameters[2].Value.ToString());
                    }
                    else
                    {
                        // On success, a non-empty message is still passed on, as an operation
                        // message rather than an error, so notes from the procedure reach the
                        // caller alongside a successful save.
                        if(!string.IsNullOrEmpty(vSqlQuery.Parameters[2].Value.ToString()))
                            vResult.AddOperationMessage(vSqlQuery.Parameters[2].Value.ToString());

                        // Returns the raw value left in P_LDF_ID after execution, without
                        // converting it to a number here.
                        vResult.ReturnObject = vSqlQuery.Parameters[3].Value;
                    }
                }
                catch (Exception ex)
                {
                    // Any exception, including one raised while building parameters, ends up here
                    // and no ReturnObject is set by this call.
                    vResult.OperationException = new SerializableException(ex);
                }
            }
            return vResult;
        }
    }
}
