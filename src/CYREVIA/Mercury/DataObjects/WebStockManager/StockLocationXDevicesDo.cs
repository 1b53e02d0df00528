/*
 * Writes and reads rows of StockLocationXDevicesTd.TableName through Oracle stored procedures, and
 * returns each outcome in an OperationResult. Every call builds an ordered parameter list led by a
 * version, a numeric P_RESULT and a P_RESULT_MSG, reads status and message back at positions 1 and
 * 2, and turns any exception into OperationException. Save and InactiveRegister run on the
 * caller's Transaction. Only InactiveRegister first passes pValues through ValidateInactive, which
 * needs registration date, user and status plus at least one of _SL_ID, _DVT_ID or _DV_ID.
 * SelStockLocationXDevices opens its own database from ConnectionInfo and returns the cursor rows
 * for one optional _SL_ID.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;
using System.Data;
using CYREVIA.Framework;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects.WebStockManager
{
    public static class StockLocationXDevicesDo
    {
        #region Validate
        /// <summary>
        /// Records any conversion error and then any missing required field in pResult; it returns
        /// nothing, so callers read pResult.IsValid afterwards.
        /// </summary>
        static private void ValidateInactive(DataFieldCollection pValues, OperationResult pResult)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);
            // Required-field checks run only when ValidateConversion left pResult valid, so a
            // conversion error is reported without missing-field errors beside it.
            if (pResult.IsValid)
            {
                // All three checks run before IsValid is read again, so one call can record
                // several missing fields at once.
                GenericDataObject.ValidateRequired(StockLocationXDevicesTd._SLDV_REGDATE, pValues, pResult);
                GenericDataObject.ValidateRequired(StockLocationXDevicesTd._SLDV_REGUSER, pValues, pResult);
                GenericDataObject.ValidateRequired(StockLocationXDevicesTd._SLDV_STATUS, pValues, pResult);
                if (pResult.IsValid)
                {
                    // Scratch results keep a missing _SL_ID or _DVT_ID from marking pResult
                    // invalid, since one identifier is enough. With only _DV_ID present, both
                    // scratch checks fail and then the _DV_ID check on pResult passes; with only
                    // _SL_ID present, the first check passes and the other two never run.
                    OperationResult validationResult = new OperationResult();
                    GenericDataObject.ValidateRequired(StockLocationXDevicesTd._SL_ID, pValues, validationResult);
                    if (!validationResult.IsValid)
                    {
                        // A fresh result is used because the previous one already holds the _SL_ID
                        // failure, so the _DVT_ID check is judged on its own.
                        validationResult = new OperationResult();
                        GenericDataObject.ValidateRequired(StockLocationXDevicesTd._DVT_ID, pValues, validationResult);
                    }
                    // When neither of those was present, _DV_ID is checked on the result object
                    // the caller passed in, so a missing identifier is reported there.
                    if (!validationResult.IsValid)
                        GenericDataObject.ValidateRequired(StockLocationXDevicesTd._DV_ID, pValues, pResult);
                }
            }
        }
        #endregion

        #region Save
        /// <summary>
        /// Calls WSTM_ADD_STOCKLOCATIONXDEVICES on the caller's transaction without running
        /// ValidateInactive or any other check on pValues, so every absent key reaches the
        /// procedure as DBNull. Nothing here commits or rolls back.
        /// </summary>
        public static OperationResult Save(DataFieldCollection pValues, Transaction pTransaction)
        {
            OperationResult myResult = new OperationResult(StockLocationXDevicesTd.TableName, "StockLocationXDevices");
            IDataParameter param;
            List<IDataParameter> parameters = new List<IDataParameter>();
            SqlQuery proc = null;
            try
            {
                if (myResult.IsValid)
                {
                    proc = new SqlQuery(pTransaction, "WSTM_ADD_STOCKLOCATIONXDEVICES");
                    #region Parameters
                    param = proc.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.UInt32;
                    param.ParameterName = "P_PROC_VERSION";
                    param.Direction = ParameterDirection.Input;
                    param.Value = 11001;
                    parameters.Add(param);

                    param = proc.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.UInt32;
                    param.ParameterName = "P_RESULT";
                    param.Direction = ParameterDirection.Output;
                    param.Value = 0;
                    parameters.Add(param);

                    param = proc.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.VarChar;
                    ((OracleParameter)param).Size = 200;
                    param.ParameterName = "P_RESULT_MSG";
                    param.Direction = ParameterDirection.Output;
                    param.Value = String.Empty;
                    parameters.Add(param);

                    //------------------------------------------------

                    param = proc.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.UInt32;
                    // _SLDV_ID is sent in and read back. On success ReturnObject is this
                    // parameter's value after the call, taken from position 3, so it must stay the
                    // fourth parameter.
                    param.ParameterName = "P_SLDV_ID";
                    param.Direction = ParameterDirection.InputOutput;

                    if (pValues.ContainsKey(StockLocationXDevicesTd._SLDV_ID))
                        param.Value = pValues[StockLocationXDevicesTd._SLDV_ID].DBToDecimal();
                    else
                        param.Value = DBNull.Value;

                    parameters.Add(param);

                    //------------------------------------------------
                    param = proc.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.UInt32;
                    param.ParameterName = "P_SL_ID";
                    param.Direction = ParameterDirection.Input;

                    if (pValues.ContainsKey(StockLocationXDevicesTd._SL_ID))
                        param.Value = pValues[StockLocationXDevicesTd._SL_ID].DBToDecimal();
                    else
                        param.Value = DBNull.Value;

                    parameters.Add(param);

                    param = proc.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.UInt32;
                    param.ParameterName = "P_DVT_ID";
                    param.Direction = ParameterDirection.Input;

                    if (pValues.ContainsKey(StockLocationXDevicesTd._DVT_ID))
                        param.Value = pValues[StockLocationXDevicesTd._DVT_ID].DBToDecimal();
                    else
                        param.Value = DBNull.Value;

                    parameters.Add(param);

                    param = proc.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.UInt32;
                    param.ParameterName = "P_DV_ID";
                    param.Direction = ParameterDirection.Input;

                    if (pValues.ContainsKey(StockLocationXDevicesTd._DV_ID))
                        param.Value = pValues[StockLocationXDevicesTd._DV_ID].DBToDecimal();
                    else
                        param.Value = DBNull.Value;

                    parameters.Add(param);

                    // Text fields go through ToString, ids through DBToDecimal and the
                    // registration date through DBToDateTime, each matching the OracleType set on
                    // its parameter.
                    param = proc.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.VarChar;
                    param.ParameterName = "P_SLDV_STATUS";
                    param.Direction = ParameterDirection.Input;

                    if (pValues.ContainsKey(StockLocationXDevicesTd._SLDV_STATUS))
                        param.Value = pValues[StockLocationXDevicesTd._SLDV_STATUS].ToString();
                    else
                        param.Value = DBNull.Value;
                    parameters.Add(param);

                    param = proc.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.DateTime;
                    param.ParameterName = "P_SLDV_REGDATE";
                    param.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(StockLocationXDevicesTd._SLDV_REGDATE))
                        param.Value = pValues[StockLocationXDevicesTd._SLDV_REGDATE].DBToDateTime();
                    else
                        param.Value = DBNull.Value;
                    parameters.Add(param);

                    param = proc.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.VarChar;
                    param.ParameterName = "P_SLDV_REGUSER";
                    param.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(StockLocationXDevicesTd._SLDV_REGUSER))
                        param.Value = pValues[StockLocationXDevicesTd._SLDV_REGUSER].ToString();
                    else
                        param.Value = DBNull.Value;
                    parameters.Add(param);

                    param = proc.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.UInt32;
                    // The _FL_UPDONLYSTATUS flag is sent as a number, and an absent key sends
                    // DBNull like the other inputs.
                    param.ParameterName = "P_FL_UPDONLYSTATUS";
                    param.Direction = ParameterDirection.Input;

                    if (pValues.ContainsKey(StockLocationXDevicesTd._FL_UPDONLYSTATUS))
                        param.Value = pValues[StockLocationXDevicesTd._FL_UPDONLYSTATUS].DBToDecimal();
                    else
                        param.Value = DBNull.Value;
                    parameters.Add(param);

                    #endregion

                    proc.Parameters.AddRange(parameters);
                    proc.ExecuteNonQueryProc();

                    // Any P_RESULT other than "0" is failure: the message at position 2 becomes an
                    // error and ReturnObject stays unset.
                    if (proc.Parameters[1].Value.ToString() != "0")
                        myResult.AddErrorMessage(proc.Parameters[2].Value.ToString());
                    else
                        myResult.ReturnObject = proc.Parameters[3].Value;

                }
            }
            catch (Exception ex)
            {
                // No exception leaves this method; it is kept in OperationException, which callers
                // must check besides the error messages.
                myResult.OperationException = new SerializableException(ex);
            }
            return myResult;
        }
        #endregion

        #region InactiveRegister
        /// <summary>
        /// Runs ValidateInactive first and, only if pValues passes, calls
        /// UPD_INACTIVE_STKLOCXDEVICES on the caller's transaction with the ids, status and
        /// registration fields. Unlike Save, it sends no P_SLDV_ID and no update-only flag.
        /// </summary>
        public static OperationResult InactiveRegister(DataFieldCollection pValues, Transaction pTransaction)
        {
            OperationResult myResult = new OperationResult(StockLocationXDevicesTd.TableName, "StockLocationXDevices");
            IDataParameter param;
            List<IDataParameter> parameters = new List<IDataParameter>();
            SqlQuery proc = null;
            try
            {
                // Validation is inside the try, so an exception thrown while validating is
                // captured in the same way as one from the database call.
                ValidateInactive(pValues, myResult);
                if (myResult.IsValid)
                {
                    proc = new SqlQuery(pTransaction, "UPD_INACTIVE_STKLOCXDEVICES");
                    #region Parameters
                    param = proc.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.UInt32;
                    param.ParameterName = "P_PROC_VERSION";
                    param.Direction = ParameterDirection.Input;
                    param.Value = "11001";
                    parameters.Add(param);

                    param = proc.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.UInt32;
                    param.ParameterName = "P_RESULT";
                    param.Direction = ParameterDirection.Output;
                    param.Value = 0;
                    parameters.Add(param);

                    param = proc.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.VarChar;
                    ((OracleParameter)param).Size = 200;
                    param.ParameterName = "P_RESULT_MSG";
                    param.Direction = ParameterDirection.Output;
                    param.Value = String.Empty;
                    parameters.Add(param);

                    //------------------------------------------------
                    param = proc.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.UInt32;
                    param.ParameterName = "P_SL_ID";
                    param.Direction = ParameterDirection.Input;

                    // Each id falls back to DBNull when absent; ValidateInactive guarantees only
                    // one of _SL_ID, _DVT_ID or _DV_ID, so the others may be DBNull.
                    if (pValues.ContainsKey(StockLocationXDevicesTd._SL_ID))
                        param.Value = pValues[StockLocationXDevicesTd._SL_ID].DBToDecimal();
                    else
                        param.Value = DBNull.Value;

                    parameters.Add(param);

                    param = proc.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.UInt32;
                    param.ParameterName = "P_DVT_ID";
                    param.Direction = ParameterDirection.Input;

                    if (pValues.ContainsKey(StockLocationXDevicesTd._DVT_ID))
                        param.Value = pValues[StockLocationXDevicesTd._DVT_ID].DBToDecimal();
                    else
                        param.Value = DBNull.Value;

                    parameters.Add(param);

                    param = proc.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.UInt32;
                    // The single _DV_ID value, converted with DBToDecimal, is what goes into
                    // P_DV_IDS.
                    param.ParameterName = "P_DV_IDS";
                    param.Direction = ParameterDirection.Input;

                    if (pValues.ContainsKey(StockLocationXDevicesTd._DV_ID))
                        param.Value = pValues[StockLocationXDevicesTd._DV_ID].DBToDecimal();
                    else
                        param.Value = DBNull.Value;

                    parameters.Add(param);

                    param = proc.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.VarChar;
                    param.ParameterName = "P_SLDV_STATUS";
                    param.Direction = ParameterDirection.Input;

                    if (pValues.ContainsKey(StockLocationXDevicesTd._SLDV_STATUS))
                        param.Value = pValues[StockLocationXDevicesTd._SLDV_STATUS].ToString();
                    else
                        param.Value = DBNull.Value;
                    parameters.Add(param);

                    param = proc.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.DateTime;
                    param.ParameterName = "P_SLDV_REGDATE";
                    param.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(StockLocationXDevicesTd._SLDV_REGDATE))
                        param.Value = pValues[StockLocationXDevicesTd._SLDV_REGDATE].DBToDateTime();
                    else
                        param.Value = DBNull.Value;
                    parameters.Add(param);

                    param = proc.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.VarChar;
                    param.ParameterName = "P_SLDV_REGUSER";
                    param.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(StockLocationXDevicesTd._SLDV_REGUSER))
                        param.Value = pValues[StockLocationXDevicesTd._SLDV_REGUSER].ToString();
                    else
                        param.Value = DBNull.Value;
                    parameters.Add(param);

                    #endregion

                    // Parameters keep the order they were added in, and the index reads below
                    // depend on the three status parameters coming first.
                    proc.Parameters.AddRange(parameters);
                    proc.ExecuteNonQueryProc();

                    // Same status rule as Save: anything but "0" adds the procedure's message as
                    // an error.
                    if (proc.Parameters[1].Value.ToString() != "0")
                        myResult.AddErrorMessage(proc.Parameters[2].Value.ToString());
                    else
                        myResult.ReturnObject = proc.Parameters[3].Value;

                }
            }
            catch (Exception ex)
            {
                myResult.OperationException = new SerializableException(ex);
            }
            return myResult;
        }
        #endregion

        #region Querys

        /// <summary>
        /// Returns the rows of WSTM_SEL_STOCKLOCATIONXDEVICES for the optional _SL_ID in pValues,
        /// sending DBNull as the filter when it is absent; there is no sorting or paging here.
        /// </summary>
        public static OperationResult SelStockLocationXDevices(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            OperationResult myResult = new OperationResult();
            List<IDataParameter> parameters = new List<IDataParameter>();
            DataTable plcursor = null;
            // The database is created before the try, so a failure to create it reaches the caller
            // as an exception, not as OperationException.
            DataBase database = Instance.CreateDatabase(pConnInfo);
            int result = 0;
            string result_msg = string.Empty;
            try
            {
                SqlQuery proc = new SqlQuery(database, "WSTM_SEL_STOCKLOCATIONXDEVICES");

                #region Parameters

                IDataParameter param = proc.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.UInt32;
                param.ParameterName = "P_PROC_VERSION";
                param.Direction = ParameterDirection.Input;
                param.Value = "11001";
                parameters.Add(param);

                param = proc.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.UInt32;
                param.ParameterName = "P_RESULT";
                param.Direction = ParameterDirection.Output;
                param.Value = result;
                parameters.Add(param);

                param = proc.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.VarChar;
                ((OracleParameter)param).Size = 1000;
                param.ParameterName = "P_RESULT_MSG";
                param.Direction = ParameterDirection.Output;
                param.Value = result_msg;
                parameters.Add(param);

                param = proc.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.UInt32;
                param.ParameterName = "P_SL_ID";
                param.Direction = ParameterDirection.Input;
                if (pValues.ContainsKey(StockLocationXDevicesTd._SL_ID))
                    param.Value = pValues[StockLocationXDevicesTd._SL_ID].DBToDecimal();
                else
                    param.Value = DBNull.Value;
                parameters.Add(param);


                // plcursor starts as null only to fill the Output cursor's Value, and is then
                // reused to hold the returned table.
                param = proc.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.Cursor;
                param.ParameterName = "P_CUR";
                param.Direction = ParameterDirection.Output;
                param.Value = plcursor;
                parameters.Add(param);
                proc.Parameters.AddRange(parameters);
                plcursor = proc.ExecuteDataTableProc();
                myResult.ReturnObject = plcursor;

                // Only a P_RESULT of exactly "1" adds an error here; the table stays in
                // ReturnObject either way, and other status values add nothing.
                if (proc.Parameters[1].Value.ToString() == "1")
                    myResult.AddErrorMessage(proc.Parameters[2].Value.ToString());

                #endregion
            }
            catch (Exception ex)
            {
                myResult.OperationException = new SerializableException(ex);
            }
            return myResult;
        }

        #endregion

    }
}
