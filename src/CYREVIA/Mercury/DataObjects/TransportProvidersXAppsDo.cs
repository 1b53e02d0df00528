/*
 * Calls stored procedures that insert, delete and list links between transport providers and apps.
 * Each method builds an ordered parameter list. The list starts with a fixed procedure version,
 * followed by the P_RESULT and P_RESULT_MSG outputs and then the row's inputs. Those inputs are
 * taken from the DataFieldCollection, and DBNull is sent when a key is absent. After execution the
 * two outputs are read back by index, so the first three parameters must keep their order. Insert
 * and Delete run on the caller's transaction and never commit or roll back, while List creates its
 * own database from connection info. Exceptions raised inside each method's try are recorded on
 * the returned OperationResult.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects
{
    public static class TransportProvidersXAppsDo
    {

        #region Validate
        /// <summary>
        /// Required checks run only after conversion succeeded; the fare grace period is not
        /// required here even though Insert sends it.
        /// </summary>
        private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);

            if (pResult.IsValid)
            {
                GenericDataObject.ValidateRequired(TableDefinitions.TransportProvidersXAppsTd._APP_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.TransportProvidersXAppsTd._ISS_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.TransportProvidersXAppsTd._TP_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.TransportProvidersXAppsTd._TPAPP_REGDATE, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.TransportProvidersXAppsTd._TPAPP_REGUSER, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.TransportProvidersXAppsTd._TPAPP_STATUS, pValues, pResult);
            }

        }

        /// <summary>
        /// A link is identified by APP_ID and ISS_ID together, so only those two are required to
        /// delete; TP_ID is not checked.
        /// </summary>
        private static void ValidateDelete(DataFieldCollection pValues, OperationResult pResult)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);

            if (pResult.IsValid)
            {
                GenericDataObject.ValidateRequired(TableDefinitions.TransportProvidersXAppsTd._APP_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.TransportProvidersXAppsTd._ISS_ID, pValues, pResult);
            }
        }

        #endregion

        #region Delete

        /// <summary>
        /// Deletes one provider-app link through the delete procedure on pTransaction; the
        /// procedure's status decides between an error message and a success message.
        /// </summary>
        public static OperationResult Delete(Transaction pTransaction, DataFieldCollection pFieldValues)
        {
            OperationResult result = new OperationResult();
            List<IDataParameter> paramsList = new List<IDataParameter>();
            IDataParameter param;
            // Validation sits inside the try, so an exception raised by the validators also ends
            // up as OperationException on the result.
            try
            {
                ValidateDelete(pFieldValues, result);
                if (result.IsValid)
                {
                    // The query runs on pTransaction, and its DataBase creates the parameters;
                    // each cast to OracleParameter throws if another parameter type is created,
                    // and the catch below records that.
                    SqlQuery sql = new SqlQuery(pTransaction, "DEL_TRANSPORTPROVIDERSXAPPS");

                    // Versão da procedure
                    param = sql.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.UInt32;
                    // The version goes first; P_RESULT and P_RESULT_MSG follow as the second and
                    // third entries, which the status check after execution reads as Parameters[1]
                    // and Parameters[2].
                    param.ParameterName = "P_PROC_VERSION";
                    param.Direction = ParameterDirection.Input;
                    param.Value = 11001;
                    paramsList.Add(param);

                    param = sql.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.Int32;
                    param.ParameterName = "P_RESULT";
                    param.Direction = ParameterDirection.Output;
                    param.Value = 0;
                    paramsList.Add(param);

                    param = sql.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.VarChar;
                    ((OracleParameter)param).Size = 1000;
                    // Size 1000 gives the output message a capacity the procedure can write into;
                    // an output VarChar needs a size to receive text.
                    param.ParameterName = "P_RESULT_MSG";
                    param.Direction = ParameterDirection.Output;
                    param.Value = string.Empty;
                    paramsList.Add(param);


                    param = sql.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.UInt32;
                    param.ParameterName = "P_APP_ID";
                    param.Direction = ParameterDirection.Input;
                    // A present value is converted with DBToDecimal; an absent key is sent as
                    // DBNull instead.
                    if (pFieldValues.ContainsKey(TableDefinitions.TransportProvidersXAppsTd._APP_ID))
                        param.Value = pFieldValues[TableDefinitions.TransportProvidersXAppsTd._APP_ID].DBToDecimal();
                    else
                        param.Value = DBNull.Value;
                    paramsList.Add(param);
                    param = sql.DataBase.CreateParameter();

                    ((OracleParameter)param).OracleType = OracleType.UInt32;
                    param.ParameterName = "P_ISS_ID";
                    param.Direction = ParameterDirection.Input;
                    if (pFieldValues.ContainsKey(TableDefinitions.TransportProvidersXAppsTd._ISS_ID))
                        param.Value = pFieldValues[TableDefinitions.TransportProvidersXAppsTd._ISS_ID].DBToDecimal();
                    else
                        param.Value = DBNull.Value;
                    paramsList.Add(param);

                    sql.Parameters.AddRange(paramsList);

                    // The procedure is run for its output parameters only; no rows are read.
                    sql.ExecuteNonQueryProc();

                    // Any P_RESULT other than "0" counts as failure and the procedure's message
                    // becomes the error; for example, both 1 and -1 report P_RESULT_MSG, while 0
                    // adds DELETE_SUCCESFULLY.
                    if (sql.Parameters[1].Value.ToString() != "0")
                        result.AddErrorMessage(sql.Parameters[2].Value.ToString());
                    else
                        result.AddOperationMessage("DELETE_SUCCESFULLY");
                }
            }
            catch (Exception exc)
            {
                // Exceptions from validation, parameter setup or execution are stored rather than
                // rethrown; nothing here rolls back pTransaction.
                result.OperationException = new SerializableException(exc);

            }

            return result;
        }

        #endregion


        #region Insert


        /// <summary>
        /// Adds one provider-app link through the insert procedure on pTransaction; the fixed
        /// parameters and the handling of the status outputs match Delete.
        /// </summary>
        public static OperationResult Insert(Transaction pTransaction, DataFieldCollection pFieldValues)
        {
            OperationResult result = new OperationResult();
            List<IDataParameter> paramsList = new List<IDataParameter>();
            IDataParameter param;
            try
            {
                ValidateInsert(pFieldValues, result);
                if (result.IsValid)
                {
                    SqlQuery sql = new SqlQuery(pTransaction, "INS_TRANSPORTPROVIDERSXAPPS");

                    // Versão da procedure
                    param = sql.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.UInt32;
                    param.ParameterName = "P_PROC_VERSION";
                    param.Direction = ParameterDirection.Input;
                    param.Value = 11001;
                    paramsList.Add(param);

                    param = sql.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.Int32;
                    param.ParameterName = "P_RESULT";
                    param.Direction = ParameterDirection.Output;
                    param.Value = 0;
                    paramsList.Add(param);

                    param = sql.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.VarChar;
                    ((OracleParameter)param).Size = 1000;
                    param.ParameterName = "P_RESULT_MSG";
                    param.Direction = ParameterDirection.Output;
                    param.Value = string.Empty;
                    paramsList.Add(param);


                    param = sql.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.UInt32;
                    // The row inputs follow the three fixed parameters in the order TP, ISS, APP,
                    // status, registration date, registration user and grace period; each absent
                    // key is sent as DBNull.
                    param.ParameterName = "P_TP_ID";
                    param.Direction = ParameterDirection.Input;
                    if (pFieldValues.ContainsKey(TableDefinitions.TransportProvidersXAppsTd._TP_ID))
                        param.Value = pFieldValues[TableDefinitions.TransportProvidersXAppsTd._TP_ID].DBToDecimal();
                    else
                        param.Value = DBNull.Value;
                    paramsList.Add(param);
                    param = sql.DataBase.CreateParameter();

                    ((OracleParameter)param).OracleType = OracleType.UInt32;
                    param.ParameterName = "P_ISS_ID";
                    param.Direction = ParameterDirection.Input;
                    if (pFieldValues.ContainsKey(TableDefinitions.TransportProvidersXAppsTd._ISS_ID))
                        param.Value = pFieldValues[TableDefinitions.TransportProvidersXAppsTd._ISS_ID].DBToDecimal();
                    else
                        param.Value = DBNull.Value;
                    paramsList.Add(param);

                    param = sql.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.UInt32;
                    param.ParameterName = "P_APP_ID";
                    param.Direction = ParameterDirection.Input;
                    if (pFieldValues.ContainsKey(TableDefinitions.TransportProvidersXAppsTd._APP_ID))
                        param.Value = pFieldValues[TableDefinitions.TransportProvidersXAppsTd._APP_ID].DBToDecimal();
                    else
                        param.Value = DBNull.Value;
                    paramsList.Add(param);
                    param = sql.DataBase.CreateParameter();

                    ((OracleParameter)param).OracleType = OracleType.VarChar;
                    // Status and registration user are sent as text through ToString, and the
                    // registration date is converted with DBToDateTime.
                    param.ParameterName = "P_TPAPP_STATUS";
                    param.Direction = ParameterDirection.Input;
                    if (pFieldValues.ContainsKey(TableDefinitions.TransportProvidersXAppsTd._TPAPP_STATUS))
                        param.Value = pFieldValues[TableDefinitions.TransportProvidersXAppsTd._TPAPP_STATUS].ToString();
                    else
                        param.Value = DBNull.Value;
                    paramsList.Add(param);
                    param = sql.DataBase.CreateParameter();
                    
                    ((OracleParameter)param).OracleType = OracleType.DateTime;
                    param.ParameterName = "P_TPAPP_REGDATE";
                    param.Direction = ParameterDirection.Input;
                    if (pFieldValues.ContainsKey(TableDefinitions.TransportProvidersXAppsTd._TPAPP_REGDATE))
                        param.Value = pFieldValues[TableDefinitions.TransportProvidersXAppsTd._TPAPP_REGDATE].DBToDateTime();
                    else
                        param.Value = DBNull.Value;
                    paramsList.Add(param);
                    param = sql.DataBase.CreateParameter();
                    
                    ((OracleParameter)param).OracleType = OracleType.VarChar;
                    param.ParameterName = "P_TPAPP_REGUSER";
                    param.Direction = ParameterDirection.Input;
                    if (pFieldValues.ContainsKey(TableDefinitions.TransportProvidersXAppsTd._TPAPP_REGUSER))
                        param.Value = pFieldValues[TableDefinitions.TransportProvidersXAppsTd._TPAPP_REGUSER].ToString();
                    else
                        param.Value = DBNull.Value;
                    paramsList.Add(param);

                    param = sql.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.Number;
                    // The grace period is typed Number and converted with DBToDecimal; since
                    // ValidateInsert does not require it, DBNull is sent when the key is missing.
                    param.ParameterName = "P_TPAPP_FAREGRACEPERIOD";
                    param.Direction = ParameterDirection.Input;
                    if (pFieldValues.ContainsKey(TableDefinitions.TransportProvidersXAppsTd._TPAPP_FAREGRACEPERIOD))
                        param.Value = pFieldValues[TableDefinitions.TransportProvidersXAppsTd._TPAPP_FAREGRACEPERIOD].DBToDecimal();
                    else
                        param.Value = DBNull.Value;
                    paramsList.Add(param);
                    
                    
                   sql.Parameters.AddRange(paramsList);

                    // As in Delete, only the output parameters are read after this call.
                    sql.ExecuteNonQueryProc();

                    // A P_RESULT of "0" adds INSERT_SUCCESFULLY; any other value adds the
                    // procedure's P_RESULT_MSG as an error.
                    if (sql.Parameters[1].Value.ToString() != "0")
                        result.AddErrorMessage(sql.Parameters[2].Value.ToString());
                    else
                        result.AddOperationMessage("INSERT_SUCCESFULLY");
                }
            }
            catch (Exception exc)
            {
                result.OperationException = new SerializableException(exc);

            }

            return result;
        }

        #endregion



        #region List

        /// <summary>
        /// Reads links through a select procedure. pValues is not validated, so either filter may
        /// be absent and is then sent as DBNull; the rows come back as a DataTable in ReturnObject.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            OperationResult result = new OperationResult();
            List<IDataParameter> paramsList = new List<IDataParameter>();
            DataTable tb = null;

            // The database is created before the try, so an exception from CreateDatabase reaches
            // the caller instead of being stored on the result.
            DataBase db = Instance.CreateDatabase(pConnInfo);
            IDataParameter param;
            try
            {
                SqlQuery sql = new SqlQuery(db, "WADM_SEL_TRANSPORTPROVIDERXAPP");

                // Versão da procedure
                param = sql.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.UInt32;
                param.ParameterName = "P_PROC_VERSION";
                param.Direction = ParameterDirection.Input;
                param.Value = "11001"; 
                paramsList.Add(param);

                param = sql.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.UInt32;
                param.ParameterName = "P_RESULT";
                param.Direction = ParameterDirection.Output;
                param.Value = 0;
                paramsList.Add(param);

                param = sql.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.VarChar;
                ((OracleParameter)param).Size = 1000;
                param.ParameterName = "P_RESULT_MSG";
                param.Direction = ParameterDirection.Output;
                param.Value = string.Empty;
                paramsList.Add(param);

                param = sql.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.UInt32;
                param.ParameterName = "P_APP_ID";
                param.Direction = ParameterDirection.Input;
                if (pValues.ContainsKey(TableDefinitions.TransportProvidersXAppsTd._APP_ID))
                    param.Value = pValues[TableDefinitions.TransportProvidersXAppsTd._APP_ID].DBToDecimal();
                else
                    param.Value = DBNull.Value;
                paramsList.Add(param);

                param = sql.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.UInt32;
                param.ParameterName = "P_ISS_ID";
                param.Direction = ParameterDirection.Input;
                if (pValues.ContainsKey(TableDefinitions.TransportProvidersXAppsTd._ISS_ID))
                    param.Value = pValues[TableDefinitions.TransportProvidersXAppsTd._ISS_ID].DBToDecimal();
                else
                    param.Value = DBNull.Value;
                paramsList.Add(param);

                // Cursor
                param = sql.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.Cursor;
                // P_CUR is an output cursor; tb is still null when assigned here, and the rows
                // arrive through ExecuteDataTableProc instead.
                param.ParameterName = "P_CUR";
                param.Direction = ParameterDirection.Output;
                param.Value = tb;
                paramsList.Add(param);

                sql.Parameters.AddRange(paramsList);
                tb = sql.ExecuteDataTableProc();
               
                // ReturnObject is set before the status check, so it holds whatever the call
                // returned even when P_RESULT reports an error.
                result.ReturnObject = tb;

                // Only a P_RESULT of exactly "1" adds an error here; any other value, for example
                // "2", leaves the result without an error message.
                if (sql.Parameters[1].Value.ToString() == "1")
                    result.AddErrorMessage(sql.Parameters[2].Value.ToString());

            }
            catch (Exception exc)
            {
                // If the procedure call threw, ReturnObject was never assigned and only the
                // exception is recorded.
                result.OperationException = new SerializableException(exc);
            }

            return result;

        }
       #endregion

    }

   
    
}
