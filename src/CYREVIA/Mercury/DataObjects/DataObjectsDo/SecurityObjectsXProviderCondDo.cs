/*
 * Calls Oracle stored procedures that save and list rows of
 * SecurityObjectsXProviderCondTd.TableName, and reports each outcome in an OperationResult instead
 * of throwing. Each method builds an ordered parameter list. The list starts with a procedure
 * version, a numeric P_RESULT and a P_RESULT_MSG text, then adds the call-specific inputs, and
 * P_RESULT and P_RESULT_MSG are read back by position 1 and 2 after execution. Save runs on the
 * caller's Transaction and returns the P_PC_ID value, while the List overloads return the table
 * read from the P_CUR cursor. Any exception is caught and kept in OperationException.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;
using CYREVIA.Framework;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.DataObjectsTd;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects.DataObjectsDo
{
    /// <summary>
    /// Every method builds its own SqlQuery and parameter list, so calls share no state.
    /// </summary>
    public static class SecurityObjectsXProviderCondDo
    {
        #region Save
        /// <summary>
        /// Adds a row through WADM_ADD_SECOBJECTXPROVIDERCON on the caller's transaction, taking
        /// P_PC_ID from pValues when present and pList as one text value. Nothing here commits or
        /// rolls back, so the caller's Transaction decides whether the write stays. On success
        /// ReturnObject is the P_PC_ID value after the call; on failure the procedure's message is
        /// added as an error instead.
        /// </summary>
        public static OperationResult Save(DataFieldCollection pValues, Transaction pTransaction, string pList)
        {
            OperationResult myResult = new OperationResult(SecurityObjectsXProviderCondTd.TableName, "SecurityObjectsXProviderCondDo");
            IDataParameter param;
            List<IDataParameter> parameters = new List<IDataParameter>();
            SqlQuery proc = null;
            // No validation of pValues runs before this point, so the values reach the procedure
            // as given, with each missing key sent as DBNull.
            if (myResult.IsValid)
            {
                try
                {
                    proc = new SqlQuery(pTransaction, "WADM_ADD_SECOBJECTXPROVIDERCON");
                    #region Parameters
                    // The three leading parameters must stay first and in this order, because
                    // after execution P_RESULT and P_RESULT_MSG are read back as Parameters[1] and
                    // Parameters[2], and the key as Parameters[3].
                    param = proc.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.UInt32;
                    param.ParameterName = "P_PROC_VERSION";
                    param.Direction = ParameterDirection.Input;
                    param.Value = "12001";
                    parameters.Add(param);

                    param = proc.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.UInt32;
                    param.ParameterName = "P_RESULT";
                    param.Direction = ParameterDirection.Output;
                    param.Value = 0;
                    parameters.Add(param);

                    // Output VarChar parameters need an explicit Size so the provider can hold the
                    // returned text; it is 200 here against 1000 in the List calls.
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
                    // InputOutput: a missing _PC_ID goes in as DBNull, and whatever the procedure
                    // leaves in this parameter is what Save returns, so it must remain the fourth
                    // parameter.
                    param.ParameterName = "P_PC_ID";
                    param.Direction = ParameterDirection.InputOutput;

                    if (pValues.ContainsKey(SecurityObjectsXProviderCondTd._PC_ID))
                        param.Value = pValues[SecurityObjectsXProviderCondTd._PC_ID].DBToDecimal();
                    else
                        param.Value = DBNull.Value;

                    parameters.Add(param);

                    //------------------------------------------------

                    param = proc.DataBase.CreateParameter();
                    ((OracleParameter)param).OracleType = OracleType.VarChar;
                    param.ParameterName = "P_LIST";
                    param.Direction = ParameterDirection.Input;

                    // pList is sent as a single VarChar after DBToString; this method neither
                    // splits nor checks it.
                    param.Value = pList.DBToString();
                    parameters.Add(param);

                    #endregion

                    proc.Parameters.AddRange(parameters);
                    proc.ExecuteNonQueryProc();

                    // Any P_RESULT other than "0" counts as failure, compared in its string form;
                    // a status of 3 gives "3", so P_RESULT_MSG becomes an error and ReturnObject
                    // stays unset.
                    if (proc.Parameters[1].Value.ToString() != "0")
                        myResult.AddErrorMessage(proc.Parameters[2].Value.ToString());
                    else
                        myResult.ReturnObject = proc.Parameters[3].Value;

                }
                catch (Exception ex)
                {
                    // Exceptions from building or executing the query are not rethrown, so callers
                    // must check OperationException as well as the error messages.
                    myResult.OperationException = new SerializableException(ex);
                }
            }
            return myResult;
        }
        #endregion

        #region List
        /// <summary>
        /// An empty sort together with zero page and zero row count selects the unpaged execution
        /// path in the overload below.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFieldValues)
        {
            return List(pConnInfo, pFieldValues, string.Empty, 0, 0);
        }
        /// <summary>
        /// Reads rows through WADM_SEL_SECOBJECTSXPROVIDERCO, filtered by the optional _SO_CLASS
        /// and _PC_ID entries of pFieldValues; an absent entry is sent as DBNull.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFieldValues, string pSortExpression, int pPage, int pRowCount)
        {
            OperationResult myResult = new OperationResult();
            List<IDataParameter> parameters = new List<IDataParameter>();
            int result = 0;
            string result_msg = string.Empty;
            Data plcursor = null;

            // The database is created before the try block, so a failure here reaches the caller
            // as an exception rather than as OperationException.
            DataBase database = Instance.CreateDatabase(pConnInfo);

            try
            {
                SqlQuery proc = new SqlQuery(database, "WADM_SEL_SECOBJECTSXPROVIDERCO");
                #region Parameters

                IDataParameter param = proc.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.UInt32;
                param.ParameterName = "P_PROC_VERSION";
                param.Direction = ParameterDirection.Input;
                param.Value = "12001";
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
                ((OracleParameter)param).OracleType = OracleType.VarChar;
                param.ParameterName = "P_SO_CLASS";
                param.Direction = ParameterDirection.Input;

                // The class filter is looked up with the SecurityObjectsTd key, while the id
                // filter below uses SecurityObjectsXProviderCondTd, so callers must fill
                // pFieldValues under those two definitions.
                if (pFieldValues.ContainsKey(SecurityObjectsTd._SO_CLASS))
                    param.Value = pFieldValues[SecurityObjectsTd._SO_CLASS].ToString();
                else
                    param.Value = DBNull.Value;
                parameters.Add(param);

                param = proc.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.UInt32;
                param.ParameterName = "P_PC_ID";
                param.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(SecurityObjectsXProviderCondTd._PC_ID))
                    param.Value = pFieldValues[SecurityObjectsXProviderCondTd._PC_ID].DBToDecimal();
                else
                    param.Value = DBNull.Value;
                parameters.Add(param);

                // The cursor parameter is Output; plcursor is only a null placeholder, and the
                // rows come back as the return value of ExecuteDataTableProc.
                param = proc.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.Cursor;
                param.ParameterName = "P_CUR";
                param.Direction = ParameterDirection.Output;
                param.Value = plcursor;
                parameters.Add(param);
                proc.Parameters.AddRange(parameters);

                // Paging is used as soon as any of the three arguments is set. "", 0, 0 takes the
                // plain call, while "", 2, 0, or a sort expression with zeros, takes the overload
                // with sort, page and row count.
                if (string.IsNullOrEmpty(pSortExpression) && pPage == 0 && pRowCount == 0)
                    myResult.ReturnObject = proc.ExecuteDataTableProc();
                else
                    myResult.ReturnObject = proc.ExecuteDataTableProc(pSortExpression, pPage, pRowCount);
                // Only a P_RESULT of exactly "1" adds the message here, unlike the non-"0" rule in
                // Save, and ReturnObject keeps the table already assigned either way.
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


        /// <summary>
        /// Runs the same query and parameters as the ConnectionInfo overload, but on a DataBase the
        /// caller supplies and with no sorting or paging. The query is built inside the try, so
        /// failures from the supplied database end up in OperationException.
        /// </summary>
        public static OperationResult List(DataBase pDatabase, DataFieldCollection pFieldValues)
        {
            OperationResult myResult = new OperationResult();
            List<IDataParameter> parameters = new List<IDataParameter>();
            int result = 0;
            string result_msg = string.Empty;
            Data plcursor = null;

            try
            {
                SqlQuery proc = new SqlQuery(pDatabase, "WADM_SEL_SECOBJECTSXPROVIDERCO");

                #region Parameters

                IDataParameter param = proc.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.UInt32;
                param.ParameterName = "P_PROC_VERSION";
                param.Direction = ParameterDirection.Input;
                param.Value = "12001";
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
                ((OracleParameter)param).OracleType = OracleType.VarChar;
                param.ParameterName = "P_SO_CLASS";
                param.Direction = ParameterDirection.Input;

                if (pFieldValues.ContainsKey(SecurityObjectsTd._SO_CLASS))
                    param.Value = pFieldValues[SecurityObjectsTd._SO_CLASS].ToString();
                else
                    param.Value = DBNull.Value;
                parameters.Add(param);



                param = proc.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.UInt32;
                param.ParameterName = "P_PC_ID";
                param.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(SecurityObjectsXProviderCondTd._PC_ID))
                    param.Value = pFieldValues[SecurityObjectsXProviderCondTd._PC_ID].DBToDecimal();
                else
                    param.Value = DBNull.Value;
                parameters.Add(param);

                param = proc.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.Cursor;
                param.ParameterName = "P_CUR";
                param.Direction = ParameterDirection.Output;
                param.Value = plcursor;
                parameters.Add(param);
                proc.Parameters.AddRange(parameters);
                // ReturnObject is set before P_RESULT is checked, so whatever the call returned
                // stays there even when an error message is added.
                myResult.ReturnObject = proc.ExecuteDataTableProc();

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
