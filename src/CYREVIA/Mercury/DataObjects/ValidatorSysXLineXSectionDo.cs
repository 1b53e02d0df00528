/*
 * Saves and lists ValidatorSysXLineXSection records through Oracle stored procedures, building
 * each parameter list by hand and returning an OperationResult instead of throwing. Save runs on
 * the caller's Transaction and sends origin and destination ids plus status, registration and flag
 * fields. List opens its own database from a ConnectionInfo and filters by status only. Both
 * methods put the fixed version, result code and result message first, and read the code and
 * message back at indexes 1 and 2 after execution. Caught exceptions land in OperationException,
 * so callers check that as well as the error messages.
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
    /// Esta clase define los mêtodos y operaciones para el manejo de ValidatorSysXLineXSection
    /// </summary>
    public static class ValidatorSysXLineXSectionDo
    {
        /// <summary>
        /// Salva los datos configurados para un ValidatorSysXLineXSection (Incorporar y Modificar)
        /// </summary>
        /// <param name="pValues"> de valores a insertar</param>
        public static OperationResult Save(DataFieldCollection pValues, Transaction pTransaction)
        {
            // Se arma el OperationResult con información básica
            OperationResult Result = new OperationResult(ValidatorSysXLineXSectionTd.TableName, "ValidatorSysXLineXSection");

            // Variables necesarias
            IDataParameter objParam;
            // Parameters are gathered here and attached in one AddRange call, so their order fixes
            // the indexes used after execution.
            List<IDataParameter> PamList = new List<IDataParameter>();
            SqlQuery oSql = null;

            // When the new OperationResult reports itself invalid, no database work happens and
            // Result is returned as built.
            if (Result.IsValid)
            {
                try
                {
                    // Se inicializa la clase de Base de datos.
                    oSql = new SqlQuery(pTransaction, "ADD_VALIDATORSYSXLINEXSECTION");

                    // Index 0: the same fixed version string that every call in these data objects
                    // sends, typed UInt32 here.
                    objParam = oSql.DataBase.CreateParameter();
                    ((OracleParameter)objParam).OracleType = OracleType.UInt32;
                    objParam.ParameterName = "P_PROC_VERSION";
                    objParam.Direction = ParameterDirection.Input;
                    objParam.Value = "11001";
                    PamList.Add(objParam);

                    objParam = oSql.DataBase.CreateParameter();
                    ((OracleParameter)objParam).OracleType = OracleType.Number;
                    // Index 1: the result code the procedure writes back; only "0" counts as
                    // success in Save.
                    objParam.ParameterName = "P_RESULT";
                    objParam.Direction = ParameterDirection.Output;
                    objParam.Value = 0;
                    PamList.Add(objParam);

                    objParam = oSql.DataBase.CreateParameter();
                    ((OracleParameter)objParam).OracleType = OracleType.VarChar;
                    ((OracleParameter)objParam).Size = 200;
                    // Index 2: the message written back by the procedure, sized 200 in Save
                    // against 1000 in List.
                    objParam.ParameterName = "P_RESULT_MSG";
                    objParam.Direction = ParameterDirection.Output;
                    objParam.Value = string.Empty;
                    PamList.Add(objParam);

                    objParam = oSql.DataBase.CreateParameter();
                    ((OracleParameter)objParam).OracleType = OracleType.UInt32;
                    // Index 3 is InputOutput: the id from pValues or DBNull goes in, and whatever
                    // the procedure writes back becomes ReturnObject on success.
                    objParam.ParameterName = "P_VSLS_ID";
                    objParam.Direction = ParameterDirection.InputOutput;
                    if (pValues.ContainsKey(ValidatorSysXLineXSectionTd._VSLS_ID)) objParam.Value = pValues[ValidatorSysXLineXSectionTd._VSLS_ID].DBToDecimal(); else objParam.Value = DBNull.Value;
                    PamList.Add(objParam);

                    objParam = oSql.DataBase.CreateParameter();
                    ((OracleParameter)objParam).OracleType = OracleType.UInt32;
                    objParam.ParameterName = "P_LD_ID_ORIG";
                    objParam.Direction = ParameterDirection.Input;
                    // Optional ids follow one pattern: a present key goes through DBToDecimal and
                    // an absent key sends DBNull. For example, pValues without _LD_ID_ORIG sends
                    // NULL for P_LD_ID_ORIG.
                    if (pValues.ContainsKey(ValidatorSysXLineXSectionTd._LD_ID_ORIG)) objParam.Value = pValues[ValidatorSysXLineXSectionTd._LD_ID_ORIG].DBToDecimal(); else objParam.Value = DBNull.Value;
                    PamList.Add(objParam);

                    objParam = oSql.DataBase.CreateParameter();
                    ((OracleParameter)objParam).OracleType = OracleType.UInt32;
                    objParam.ParameterName = "P_LS_ID_ORIG";
                    objParam.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(ValidatorSysXLineXSectionTd._LS_ID_ORIG)) objParam.Value = pValues[ValidatorSysXLineXSectionTd._LS_ID_ORIG].DBToDecimal(); else objParam.Value = DBNull.Value;
                    PamList.Add(objParam);

                    objParam = oSql.DataBase.CreateParameter();
                    ((OracleParameter)objParam).OracleType = OracleType.UInt32;
                    objParam.ParameterName = "P_VST_ID_ORIG";
                    objParam.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(ValidatorSysXLineXSectionTd._VST_ID_ORIG)) objParam.Value = pValues[ValidatorSysXLineXSectionTd._VST_ID_ORIG].DBToDecimal(); else objParam.Value = DBNull.Value;
                    PamList.Add(objParam);

                    objParam = oSql.DataBase.CreateParameter();
                    ((OracleParameter)objParam).OracleType = OracleType.UInt32;
                    // The destination ids mirror the three origin ids above, and each is optional
                    // in the same way.
                    objParam.ParameterName = "P_LD_ID_DEST";
                    objParam.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(ValidatorSysXLineXSectionTd._LD_ID_DEST)) objParam.Value = pValues[ValidatorSysXLineXSectionTd._LD_ID_DEST].DBToDecimal(); else objParam.Value = DBNull.Value;
                    PamList.Add(objParam);

                    objParam = oSql.DataBase.CreateParameter();
                    ((OracleParameter)objParam).OracleType = OracleType.UInt32;
                    objParam.ParameterName = "P_LS_ID_DEST";
                    objParam.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(ValidatorSysXLineXSectionTd._LS_ID_DEST)) objParam.Value = pValues[ValidatorSysXLineXSectionTd._LS_ID_DEST].DBToDecimal(); else objParam.Value = DBNull.Value;
                    PamList.Add(objParam);

                    objParam = oSql.DataBase.CreateParameter();
                    ((OracleParameter)objParam).OracleType = OracleType.UInt32;
                    objParam.ParameterName = "P_VST_ID_DEST";
                    objParam.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(ValidatorSysXLineXSectionTd._VST_ID_DEST)) objParam.Value = pValues[ValidatorSysXLineXSectionTd._VST_ID_DEST].DBToDecimal(); else objParam.Value = DBNull.Value;
                    PamList.Add(objParam);

                    objParam = oSql.DataBase.CreateParameter();
                    ((OracleParameter)objParam).OracleType = OracleType.UInt32;
                    objParam.ParameterName = "P_FL_UPDONLYSTATUS";
                    objParam.Direction = ParameterDirection.Input;
                    // The flag is converted to a decimal and only passed through; Save does not
                    // branch on it.
                    if (pValues.ContainsKey(ValidatorSysXLineXSectionTd._FL_UPDONLYSTATUS)) objParam.Value = pValues[ValidatorSysXLineXSectionTd._FL_UPDONLYSTATUS].DBToDecimal(); else objParam.Value = DBNull.Value;
                    PamList.Add(objParam);

                    objParam = oSql.DataBase.CreateParameter();
                    ((OracleParameter)objParam).OracleType = OracleType.Char;
                    objParam.ParameterName = "P_VSLS_STATUS";
                    objParam.Direction = ParameterDirection.Input;
                    // Unlike the fields above, status, registration date and registration user are
                    // read without a ContainsKey check, so no DBNull fallback applies to them.
                    objParam.Value = pValues[ValidatorSysXLineXSectionTd._VSLS_STATUS].ToString();
                    PamList.Add(objParam);

                    objParam = oSql.DataBase.CreateParameter();
                    ((OracleParameter)objParam).OracleType = OracleType.DateTime;
                    objParam.ParameterName = "P_VSLS_REGDATE";
                    objParam.Direction = ParameterDirection.Input;
                    // The date goes through DBToDateTime to match the DateTime parameter type.
                    objParam.Value = pValues[ValidatorSysXLineXSectionTd._VSLS_REGDATE].DBToDateTime();
                    PamList.Add(objParam);

                    objParam = oSql.DataBase.CreateParameter();
                    ((OracleParameter)objParam).OracleType = OracleType.VarChar;
                    objParam.ParameterName = "P_VSLS_REGUSER";
                    objParam.Direction = ParameterDirection.Input;
                    objParam.Value = pValues[ValidatorSysXLineXSectionTd._VSLS_REGUSER].ToString();
                    PamList.Add(objParam);

                    // The indexed reads below depend on the parameters keeping the order in which
                    // they were added to PamList.
                    oSql.Parameters.AddRange(PamList);
                    oSql.ExecuteNonQueryProc();
                    // Any code other than "0" adds the returned message as an error and leaves
                    // ReturnObject unset; a 0 copies the index 3 value into ReturnObject.
                    if (oSql.Parameters[1].Value.ToString() != "0") Result.AddErrorMessage(oSql.Parameters[2].Value.ToString());
                    else Result.ReturnObject = oSql.Parameters[3].Value;
                }
                catch (Exception ex)
                {
                    // Any exception from reading pValues or running the call is stored here rather
                    // than thrown to the caller.
                    Result.OperationException = new SerializableException(ex);
                }
            }
            return Result;
        }

        /// <summary>
        /// Metodo que retorna el listado de ValidatorSysXLineXSection
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFieldValues)
        {
            // Se arma el OperationResult con información básica
            OperationResult Result = new OperationResult();

            // Variables a utilizar 
            List<IDataParameter> objParams = new List<IDataParameter>();
            // The database is created before the try, so a failure in CreateDatabase propagates to
            // the caller instead of landing in OperationException.
            DataBase oDB = Instance.CreateDatabase(pConnInfo);
            // dtResult is still null when it is assigned to the cursor parameter below; the filled
            // table comes only from ExecuteDataTableProc.
            DataTable dtResult = null;
            try
            {
                // Runs WADM_SEL_VALIDATORSYSXLINEXSEC on the connection from pConnInfo, outside
                // any caller transaction.
                SqlQuery oSql = new SqlQuery(oDB, "WADM_SEL_VALIDATORSYSXLINEXSEC");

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
                ((OracleParameter)objParam).OracleType = OracleType.VarChar;
                objParam.ParameterName = "P_VSLS_STATUS";
                objParam.Direction = ParameterDirection.Input;
                // The status filter is typed VarChar here but Char in Save; an absent key sends
                // DBNull.
                if (pFieldValues.ContainsKey(ValidatorSysXLineXSectionTd._VSLS_STATUS)) objParam.Value = pFieldValues[ValidatorSysXLineXSectionTd._VSLS_STATUS].ToString(); else objParam.Value = DBNull.Value;
                objParams.Add(objParam);

                objParam = oSql.DataBase.CreateParameter();
                ((OracleParameter)objParam).OracleType = OracleType.Cursor;
                objParam.ParameterName = "P_CUR";
                objParam.Direction = ParameterDirection.Output;
                objParam.Value = dtResult;
                objParams.Add(objParam);

                oSql.Parameters.AddRange(objParams);
                dtResult = oSql.ExecuteDataTableProc();
                // ReturnObject is set before the code check, so a call that returns code 1 carries
                // both the table and the error message.
                Result.ReturnObject = dtResult;
                // Only a code of exactly "1" becomes an error; any other value, such as 2, is
                // treated as success here.
                if (oSql.Parameters[1].Value.ToString() == "1") Result.AddErrorMessage(oSql.Parameters[2].Value.ToString());
            }
            catch (Exception ex)
            {
                // When execution throws, the exception is kept in the result and ReturnObject
                // stays unassigned.
                Result.OperationException = new SerializableException(ex);
            }
            return Result;
        }
    }

}
