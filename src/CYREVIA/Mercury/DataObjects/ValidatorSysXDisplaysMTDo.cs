/*
 * Calls Oracle stored procedures to save, delete and list ValidatorSysXDisplaysMT records,
 * building each call's parameter list by hand. Results come back in an OperationResult rather than
 * by throwing. Save and Delete run on the caller's Transaction, so commit and rollback stay with
 * the caller, while List opens its own database from a ConnectionInfo. Every call adds the same
 * three parameters first: a fixed version value, then a result code and a result message, both
 * outputs. After execution each method reads the code and message back by index, so the order in
 * which parameters are added is part of the contract with the procedures. Exceptions are caught
 * into OperationException, so callers must check that as well as the error messages.
 */
using CYREVIA.Framework.DataBase;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Esta clase define los mêtodos y operaciones para Incorporar, ValidatorSysXDisplaysMT en WADM_MRC
    /// </summary>
    public static class ValidatorSysXDisplaysMTDo
    {
        /// <summary>
        /// Sends one record to ADD_VALIDATORSYSXDISPLAYSMT, taking each field from pValues when
        /// present. On success, ReturnObject holds whatever the procedure leaves in P_VSDM_ID; on
        /// failure, the result carries an error message or an exception.
        /// </summary>
        public static OperationResult Save(DataFieldCollection pValues, Transaction pTransaction)
        {
            // Se arma el OperationResult con información básica
            OperationResult Result = new OperationResult(ImagesMTTd.TableName, "ValidatorSysXDisplaysMTDo");

            // Variables necesarias
            IDataParameter objParam;
            // Parameters are collected here and attached in one AddRange call, so their order in
            // this list fixes the indexes read back after execution.
            List<IDataParameter> PamList = new List<IDataParameter>();
            SqlQuery oSql = null;

            // When the newly built OperationResult reports itself invalid, Save skips the call
            // entirely and returns that result unchanged.
            if (Result.IsValid)
            {
                try
                {
                    // Se inicializa la clase de Base de datos.
                    oSql = new SqlQuery(pTransaction, "ADD_VALIDATORSYSXDISPLAYSMT");

                    // Index 0: the same fixed version string is sent as input by every method in
                    // this file.
                    objParam = oSql.DataBase.CreateParameter();
                    ((OracleParameter)objParam).OracleType = OracleType.Number;
                    objParam.ParameterName = "P_PROC_VERSION";
                    objParam.Direction = ParameterDirection.Input;
                    objParam.Value = "11001";
                    PamList.Add(objParam);

                    objParam = oSql.DataBase.CreateParameter();
                    ((OracleParameter)objParam).OracleType = OracleType.Number;
                    // Index 1: the result code the procedure writes back; Save treats only "0" as
                    // success.
                    objParam.ParameterName = "P_RESULT";
                    objParam.Direction = ParameterDirection.Output;
                    objParam.Value = 0;
                    PamList.Add(objParam);

                    objParam = oSql.DataBase.CreateParameter();
                    ((OracleParameter)objParam).OracleType = OracleType.VarChar;
                    ((OracleParameter)objParam).Size = 200;
                    // Index 2: the message text the procedure writes back, sized 200 here against
                    // 1000 in Delete and List.
                    objParam.ParameterName = "P_RESULT_MSG";
                    objParam.Direction = ParameterDirection.Output;
                    objParam.Value = string.Empty;
                    PamList.Add(objParam);

                    objParam = oSql.DataBase.CreateParameter();
                    ((OracleParameter)objParam).OracleType = OracleType.Number;
                    // Index 3 is InputOutput: the id from pValues goes in, or DBNull when the key
                    // is absent, and the value the procedure writes back becomes ReturnObject on
                    // success.
                    objParam.ParameterName = "P_VSDM_ID";
                    objParam.Direction = ParameterDirection.InputOutput;
                    if (pValues.ContainsKey(ValidatorSysXDisplaysMTTd._VSDM_ID)) objParam.Value = pValues[ValidatorSysXDisplaysMTTd._VSDM_ID].DBToDecimal(); else objParam.Value = DBNull.Value;
                    PamList.Add(objParam);

                    objParam = oSql.DataBase.CreateParameter();
                    ((OracleParameter)objParam).OracleType = OracleType.Number;
                    objParam.ParameterName = "P_VDM_CODE_ORIG";
                    objParam.Direction = ParameterDirection.Input;
                    // Each optional field follows one pattern: a present key is converted with
                    // DBToDecimal, DBToDateTime or ToString to match its declared OracleType, and
                    // an absent key sends DBNull. For example, pValues without _VDM_CODE_ORIG
                    // sends NULL for P_VDM_CODE_ORIG.
                    if (pValues.ContainsKey(ValidatorSysXDisplaysMTTd._VDM_CODE_ORIG)) objParam.Value = pValues[ValidatorSysXDisplaysMTTd._VDM_CODE_ORIG].DBToDecimal(); else objParam.Value = DBNull.Value;
                    PamList.Add(objParam);

                    objParam = oSql.DataBase.CreateParameter();
                    ((OracleParameter)objParam).OracleType = OracleType.Number;
                    objParam.ParameterName = "P_VDM_CODE_DEST";
                    objParam.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(ValidatorSysXDisplaysMTTd._VDM_CODE_DEST)) objParam.Value = pValues[ValidatorSysXDisplaysMTTd._VDM_CODE_DEST].DBToDecimal(); else objParam.Value = DBNull.Value;
                    PamList.Add(objParam);

                    objParam = oSql.DataBase.CreateParameter();
                    ((OracleParameter)objParam).OracleType = OracleType.Char;
                    objParam.ParameterName = "P_VSDM_STATUS";
                    objParam.Direction = ParameterDirection.Input;
                    // Status is sent as Char text through ToString rather than through one of the
                    // DB conversion helpers.
                    if (pValues.ContainsKey(ValidatorSysXDisplaysMTTd._VSDM_STATUS)) objParam.Value = pValues[ValidatorSysXDisplaysMTTd._VSDM_STATUS].ToString(); else objParam.Value = DBNull.Value;
                    PamList.Add(objParam);

                    objParam = oSql.DataBase.CreateParameter();
                    ((OracleParameter)objParam).OracleType = OracleType.DateTime;
                    objParam.ParameterName = "P_VSDM_REGDATE";
                    objParam.Direction = ParameterDirection.Input;
                    // The registration date goes through DBToDateTime to match the DateTime
                    // parameter type.
                    if (pValues.ContainsKey(ValidatorSysXDisplaysMTTd._VSDM_REGDATE)) objParam.Value = pValues[ValidatorSysXDisplaysMTTd._VSDM_REGDATE].DBToDateTime(); else objParam.Value = DBNull.Value;
                    PamList.Add(objParam);

                    objParam = oSql.DataBase.CreateParameter();
                    ((OracleParameter)objParam).OracleType = OracleType.VarChar;
                    objParam.ParameterName = "P_VSDM_REGUSER";
                    objParam.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(ValidatorSysXDisplaysMTTd._VSDM_REGUSER)) objParam.Value = pValues[ValidatorSysXDisplaysMTTd._VSDM_REGUSER].ToString(); else objParam.Value = DBNull.Value;
                    PamList.Add(objParam);

                    objParam = oSql.DataBase.CreateParameter();
                    ((OracleParameter)objParam).OracleType = OracleType.Number;
                    objParam.ParameterName = "P_ISS_ID_ORIG";
                    objParam.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(ValidatorSysXDisplaysMTTd._ISS_ID_ORIG)) objParam.Value = pValues[ValidatorSysXDisplaysMTTd._ISS_ID_ORIG].DBToDecimal(); else objParam.Value = DBNull.Value;
                    PamList.Add(objParam);

                    objParam = oSql.DataBase.CreateParameter();
                    ((OracleParameter)objParam).OracleType = OracleType.Number;
                    objParam.ParameterName = "P_APP_ID_ORIG";
                    objParam.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(ValidatorSysXDisplaysMTTd._APP_ID_ORIG)) objParam.Value = pValues[ValidatorSysXDisplaysMTTd._APP_ID_ORIG].DBToDecimal(); else objParam.Value = DBNull.Value;
                    PamList.Add(objParam);

                    objParam = oSql.DataBase.CreateParameter();
                    ((OracleParameter)objParam).OracleType = OracleType.Number;
                    objParam.ParameterName = "P_FL_UPDONLYSTATUS";
                    objParam.Direction = ParameterDirection.Input;
                    // This flag is converted to a decimal like the id fields; Save itself never
                    // branches on it and only passes it to the procedure.
                    if (pValues.ContainsKey(ValidatorSysXDisplaysMTTd._FL_UPDONLYSTATUS)) objParam.Value = pValues[ValidatorSysXDisplaysMTTd._FL_UPDONLYSTATUS].DBToDecimal(); else objParam.Value = DBNull.Value;
                    PamList.Add(objParam);

                    // Parameters must be attached before execution, and the indexed reads below
                    // assume they keep the order in which they were added to PamList.
                    oSql.Parameters.AddRange(PamList);
                    oSql.ExecuteNonQueryProc();
                    // Any code other than "0" counts as failure. A returned 2 adds the
                    // P_RESULT_MSG text as an error and leaves ReturnObject unset, while 0 copies
                    // index 3 into ReturnObject.
                    if (oSql.Parameters[1].Value.ToString() != "0") Result.AddErrorMessage(oSql.Parameters[2].Value.ToString());
                    else Result.ReturnObject = oSql.Parameters[3].Value;
                }
                catch (Exception ex)
                {
                    // Any exception from building or running the call is wrapped here, so nothing
                    // inside the try reaches the caller as a thrown exception.
                    Result.OperationException = new SerializableException(ex);
                }
            }
            return Result;
        }

        /// <summary>
        /// Calls DEL_VALIDATORSYSXDISPLAYSMT on the caller's transaction with only the version,
        /// result code and message parameters; no record values are passed in.
        /// </summary>
        public static OperationResult Delete(Transaction pTransaction) // Delete Method
        {
            // Se arma el OperationResult con información básica
            OperationResult Result = new OperationResult();

            // Var. a utilizar
            List<IDataParameter> objParams = new List<IDataParameter>();
            try
            {
                // Se inicializa la clase de Base de datos.
                SqlQuery oSql = new SqlQuery(pTransaction, "DEL_VALIDATORSYSXDISPLAYSMT");

                // Same leading layout as Save, except that the version and result code are typed
                // UInt32 here.
                IDataParameter oParam = oSql.DataBase.CreateParameter();
                ((OracleParameter)oParam).OracleType = OracleType.UInt32;
                oParam.ParameterName = "P_PROC_VERSION";
                oParam.Direction = ParameterDirection.Input;
                oParam.Value = "11001";
                objParams.Add(oParam);

                oParam = oSql.DataBase.CreateParameter();
                ((OracleParameter)oParam).OracleType = OracleType.UInt32;
                oParam.ParameterName = "P_RESULT";
                oParam.Direction = ParameterDirection.Output;
                oParam.Value = 0;
                objParams.Add(oParam);

                oParam = oSql.DataBase.CreateParameter();
                ((OracleParameter)oParam).OracleType = OracleType.VarChar;
                ((OracleParameter)oParam).Size = 1000;
                oParam.ParameterName = "P_RESULT_MSG";
                oParam.Direction = ParameterDirection.Output;
                oParam.Value = string.Empty;
                objParams.Add(oParam);

                oSql.Parameters.AddRange(objParams);
                oSql.ExecuteNonQueryProc();
                // Only a code of exactly "1" becomes an error here. Any other code, such as 2,
                // leaves Result without messages, unlike Save's non-zero test.
                if (oSql.Parameters[1].Value.ToString() == "1") Result.AddErrorMessage(oSql.Parameters[2].Value.ToString());
            }
            catch (Exception ex)
            {
                // Exceptions are stored in the result rather than rethrown, matching Save.
                Result.OperationException = new SerializableException(ex);
            }
            return Result;
        }

        /// <summary>
        /// Método que retorna una lista de ValidatorSysXDisplaysMT (WADM_MIG) dado un filtro
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFieldValues)
        {
            // Se arma el OperationResult con información básica
            OperationResult Result = new OperationResult();

            // Variables a utilizar
            List<IDataParameter> objParams = new List<IDataParameter>();
            // The database is created before the try, so an exception from CreateDatabase reaches
            // the caller directly instead of landing in OperationException.
            DataBase oDB = Instance.CreateDatabase(pConnInfo);

            try
            {
                // Runs WADM_SEL_VALIDATORSYSXDISPLAYS on the connection described by pConnInfo,
                // outside any caller transaction.
                SqlQuery oSql = new SqlQuery(oDB, "WADM_SEL_VALIDATORSYSXDISPLAYS");

                IDataParameter objParam = oSql.DataBase.CreateParameter();
                ((OracleParameter)objParam).OracleType = OracleType.UInt32;
                objParam.ParameterName = "P_PROC_VERSION";
                objParam.Direction = ParameterDirection.Input;
                objParam.Value = "11001";
                objParams.Add(objParam);

                objParam = oSql.DataBase.CreateParameter();
                ((OracleParameter)objParam).OracleType = OracleType.UInt32;
                objParam.ParameterName = "P_RESULT";
                objParam.Direction = ParameterDirection.Output;
                objParam.Value = 0;
                objParams.Add(objParam);

                objParam = oSql.DataBase.CreateParameter();
                ((OracleParameter)objParam).OracleType = OracleType.VarChar;
                ((OracleParameter)objParam).Size = 1000;
                objParam.ParameterName = "P_RESULT_MSG";
                objParam.Direction = ParameterDirection.Output;
                objParam.Value = string.Empty;
                objParams.Add(objParam);

                objParam = oSql.DataBase.CreateParameter();
                ((OracleParameter)objParam).OracleType = OracleType.Char;
                objParam.ParameterName = "P_VSDM_STATUS";
                objParam.Direction = ParameterDirection.Input;
                // This is an optional status filter: an absent key sends DBNull, leaving the
                // procedure to decide what an unfiltered call returns.
                if (pFieldValues.ContainsKey(ValidatorSysXDisplaysMTTd._VSDM_STATUS)) objParam.Value = pFieldValues[ValidatorSysXDisplaysMTTd._VSDM_STATUS].ToString(); else objParam.Value = DBNull.Value;
                objParams.Add(objParam);

                objParam = oSql.DataBase.CreateParameter();
                ((OracleParameter)objParam).OracleType = OracleType.Cursor;
                objParam.ParameterName = "P_CUR";
                objParam.Direction = ParameterDirection.Output;
                objParams.Add(objParam);

                oSql.Parameters.AddRange(objParams);
                // ReturnObject is set before the code is checked, so a call that returns code 1
                // carries both the table and the error message.
                Result.ReturnObject = oSql.ExecuteDataTableProc();
                if (oSql.Parameters[1].Value.ToString() == "1") Result.AddErrorMessage(oSql.Parameters[2].Value.ToString());
            }
            catch (Exception ex)
            {
                // The caught exception is kept in the result; ReturnObject is not assigned when
                // ExecuteDataTableProc throws.
                Result.OperationException = new SerializableException(ex);
            }
            return Result;
        }
    }
}
