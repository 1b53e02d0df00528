/*
 * Maps provider-condition field collections onto Oracle stored-procedure parameters. Save sends
 * one record to WADM_ADD_PROVIDERCONDITIONS inside the caller's transaction. The List overloads
 * send filter values to WADM_SEL_PROVIDERCONDITIONS and return the rows. Each call builds its
 * parameters in a fixed order, starting with a version value and the P_RESULT and P_RESULT_MSG
 * outputs, and reads those outputs back by position after execution. Results come back in an
 * OperationResult: data in ReturnObject, a status the procedure reports as an error message, and
 * any thrown exception wrapped as a SerializableException rather than rethrown.
 */
using System;
using System.Data;
using System.Data.OracleClient;
using CYREVIA.Framework.DataBase;
using System.Collections.Generic;
using CYREVIA.Mercury.DataObjects.DataObjectsTd;

namespace CYREVIA.Mercury.DataObjects.DataObjectsDo
{
    /// <summary>
    ///		Clase ProviderConditionsDo.<br />
    /// </summary>
    public static class ProviderConditionsDo
    {
        /// <summary>
        /// Sends the fields of pValues to the add procedure on the transaction's connection, with
        /// absent keys sent as DBNull. On success, ReturnObject holds the P_PC_ID value that comes
        /// back from the procedure, because that parameter is input-output. On a non-zero status,
        /// the procedure's message is recorded instead.
        /// </summary>
        public static OperationResult Save(DataFieldCollection pValues, Transaction pTransaction)
        {
            // The result is tagged with the table name and this class name, and its IsValid is
            // checked before any database work starts.
            OperationResult oOperationResult = new OperationResult(ProviderConditionsTd.TableName, "ProviderConditionsDo");
            IDataParameter oParam;
            List<IDataParameter> oParams = new List<IDataParameter>();
            SqlQuery sqlSP = null;

            // When the new result is not valid, nothing is sent to the database and the result is
            // returned as built.
            if (oOperationResult.IsValid)
            {

                try
                {
                    // The query runs on the caller's transaction, so committing or rolling back
                    // stays with the caller.
                    sqlSP = new SqlQuery(pTransaction, "WADM_ADD_PROVIDERCONDITIONS");

                    oParam = sqlSP.DataBase.CreateParameter();
                    ((OracleParameter)oParam).OracleType = OracleType.UInt32;
                    // The version is given as a string literal to a UInt32 parameter. The same
                    // literal is sent by each of the three methods in this class that build
                    // parameters.
                    oParam.ParameterName = "P_PROC_VERSION";
                    oParam.Direction = ParameterDirection.Input;
                    oParam.Value = "12001";
                    oParams.Add(oParam);

                    oParam = sqlSP.DataBase.CreateParameter();
                    ((OracleParameter)oParam).OracleType = OracleType.UInt32;
                    oParam.ParameterName = "P_RESULT";
                    // This output holds the procedure's status code and is read back as
                    // Parameters[1]. In Save, "0" means success.
                    oParam.Direction = ParameterDirection.Output;
                    oParam.Value = 0;
                    oParams.Add(oParam);

                    oParam = sqlSP.DataBase.CreateParameter();
                    ((OracleParameter)oParam).OracleType = OracleType.VarChar;
                    ((OracleParameter)oParam).Size = 200;
                    // This output message is read back as Parameters[2]. Its Size reserves room
                    // for 200 characters here, against 1000 in the listing methods.
                    oParam.ParameterName = "P_RESULT_MSG";
                    oParam.Direction = ParameterDirection.Output;
                    oParam.Value = String.Empty;
                    oParams.Add(oParam);

                    oParam = sqlSP.DataBase.CreateParameter();
                    ((OracleParameter)oParam).OracleType = OracleType.UInt32;
                    oParam.ParameterName = "P_PC_ID";
                    // The parameter is InputOutput so that a given id goes in and the id set by
                    // the procedure comes back as ReturnObject. When the key is absent, the input
                    // is DBNull.
                    oParam.Direction = ParameterDirection.InputOutput;
                    if (pValues.ContainsKey(ProviderConditionsTd._PC_ID))
                        oParam.Value = pValues[ProviderConditionsTd._PC_ID].DBToDecimal();
                    else
                        oParam.Value = DBNull.Value;
                    oParams.Add(oParam);

                    oParam = sqlSP.DataBase.CreateParameter();
                    ((OracleParameter)oParam).OracleType = OracleType.VarChar;
                    oParam.ParameterName = "P_PC_DESCRIPTION";
                    oParam.Direction = ParameterDirection.Input;
                    // Text fields are converted with ToString. An absent key becomes DBNull, so
                    // the procedure receives a null rather than an empty string.
                    if (pValues.ContainsKey(ProviderConditionsTd._PC_DESCRIPTION))
                        oParam.Value = pValues[ProviderConditionsTd._PC_DESCRIPTION].ToString();
                    else
                        oParam.Value = DBNull.Value;
                    oParams.Add(oParam);

                    oParam = sqlSP.DataBase.CreateParameter();
                    ((OracleParameter)oParam).OracleType = OracleType.UInt32;
                    oParam.ParameterName = "P_PCIT_ID";
                    oParam.Direction = ParameterDirection.Input;
                    // Besides a missing key, a key that holds DBNull is also passed through as
                    // DBNull instead of going through DBToDecimal. Only this field and P_PCPM_ID
                    // have this extra check.
                    if (pValues.ContainsKey(ProviderConditionsTd._PCIT_ID) && !pValues[ProviderConditionsTd._PCIT_ID].Equals(DBNull.Value))
                        oParam.Value = pValues[ProviderConditionsTd._PCIT_ID].DBToDecimal();
                    else
                        oParam.Value = DBNull.Value;
                    oParams.Add(oParam);

                    oParam = sqlSP.DataBase.CreateParameter();
                    ((OracleParameter)oParam).OracleType = OracleType.UInt32;
                    oParam.ParameterName = "P_PCPM_ID";
                    oParam.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(ProviderConditionsTd._PCPM_ID) && !pValues[ProviderConditionsTd._PCPM_ID].Equals(DBNull.Value))
                        oParam.Value = pValues[ProviderConditionsTd._PCPM_ID].DBToDecimal();
                    else
                        oParam.Value = DBNull.Value;
                    oParams.Add(oParam);

                    oParam = sqlSP.DataBase.CreateParameter();
                    ((OracleParameter)oParam).OracleType = OracleType.UInt32;
                    oParam.ParameterName = "P_PC_PRIORITY";
                    oParam.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(ProviderConditionsTd._PC_PRIORITY))
                        oParam.Value = pValues[ProviderConditionsTd._PC_PRIORITY].DBToDecimal();
                    else
                        oParam.Value = DBNull.Value;
                    oParams.Add(oParam);

                    oParam = sqlSP.DataBase.CreateParameter();
                    ((OracleParameter)oParam).OracleType = OracleType.UInt32;
                    // The flag is converted with DBToDecimal like the other UInt32 fields. When
                    // the key is absent, it is sent as DBNull.
                    oParam.ParameterName = "P_PC_UPDATEABLE";
                    oParam.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(ProviderConditionsTd._PC_UPDATEABLE))
                        oParam.Value = pValues[ProviderConditionsTd._PC_UPDATEABLE].DBToDecimal();
                    else
                        oParam.Value = DBNull.Value;
                    oParams.Add(oParam);

                    oParam = sqlSP.DataBase.CreateParameter();
                    ((OracleParameter)oParam).OracleType = OracleType.VarChar;
                    oParam.ParameterName = "P_PC_STATUS";
                    oParam.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(ProviderConditionsTd._PC_STATUS))
                        oParam.Value = pValues[ProviderConditionsTd._PC_STATUS].ToString();
                    else
                        oParam.Value = DBNull.Value;
                    oParams.Add(oParam);

                    oParam = sqlSP.DataBase.CreateParameter();
                    ((OracleParameter)oParam).OracleType = OracleType.DateTime;
                    oParam.ParameterName = "P_PC_REGDATE";
                    oParam.Direction = ParameterDirection.Input;
                    // The date is converted with DBToDateTime, and an absent key means DBNull.
                    if (pValues.ContainsKey(ProviderConditionsTd._PC_REGDATE))
                        oParam.Value = pValues[ProviderConditionsTd._PC_REGDATE].DBToDateTime();
                    else
                        oParam.Value = DBNull.Value;
                    oParams.Add(oParam);

                    oParam = sqlSP.DataBase.CreateParameter();
                    ((OracleParameter)oParam).OracleType = OracleType.VarChar;
                    oParam.ParameterName = "P_PC_REGUSER";
                    oParam.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(ProviderConditionsTd._PC_REGUSER))
                        oParam.Value = pValues[ProviderConditionsTd._PC_REGUSER].ToString();
                    else
                        oParam.Value = DBNull.Value;
                    oParams.Add(oParam);

                    oParam = sqlSP.DataBase.CreateParameter();
                    ((OracleParameter)oParam).OracleType = OracleType.Number;
                    oParam.ParameterName = "P_FL_UPDONLYSTATUS";
                    oParam.Direction = ParameterDirection.Input;
                    // Unlike every other field, this one is read without a ContainsKey check, so
                    // pValues must carry the key. It is also the only parameter typed Number.
                    oParam.Value = pValues[ProviderConditionsTd._FL_UPDONLYSTATUS].DBToDecimal();
                    oParams.Add(oParam);

                    oParam = sqlSP.DataBase.CreateParameter();
                    ((OracleParameter)oParam).OracleType = OracleType.UInt32;
                    oParam.ParameterName = "P_SF_ID";
                    oParam.Direction = ParameterDirection.Input;
                    // The id is sent in its string form through a UInt32 parameter, the same way
                    // both listing methods send it.
                    if (pValues.ContainsKey(ProviderConditionsTd._SF_ID))
                        oParam.Value = pValues[ProviderConditionsTd._SF_ID].ToString();
                    else
                        oParam.Value = DBNull.Value;
                    oParams.Add(oParam);

                    // The parameters are added in one batch in the order built above. The
                    // positional reads after execution depend on that order.
                    sqlSP.Parameters.AddRange(oParams);

                    sqlSP.ExecuteNonQueryProc();
                    // Any P_RESULT other than "0" records P_RESULT_MSG as an error and leaves
                    // ReturnObject unset. Otherwise index 3, which is P_PC_ID, becomes the result.
                    // Inserting or moving a parameter block above would shift these indexes and
                    // read the wrong values.
                    if (sqlSP.Parameters[1].Value.ToString() != "0") oOperationResult.AddErrorMessage(sqlSP.Parameters[2].Value.ToString());
                    else oOperationResult.ReturnObject = sqlSP.Parameters[3].Value;
                }
                catch (Exception ex)
                {
                    // Any exception thrown while building or running the call is captured into the
                    // result. Callers must therefore check OperationException as well as the error
                    // messages.
                    oOperationResult.OperationException = new SerializableException(ex);
                }
            }
            return oOperationResult;
        }

        /// <summary>
        /// This overload lists without sorting or paging. It forwards an empty sort and a page and
        /// row count of zero, which the full overload treats as a plain execution.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFieldValues)
        {
            return List(pConnInfo, pFieldValues, string.Empty, 0, 0);
        }

        /// <summary>
        /// This overload gives a paged listing with no sort expression. It forwards to the full
        /// overload with an empty sort.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFieldValues, int pPage, int pRowCount)
        {
            return List(pConnInfo, pFieldValues, string.Empty, pPage, pRowCount);
        }

        /// <summary>
        /// Método que devuelve todos los registros de ProviderConditions respetando los filtros.
        /// </summary>
        /// <param name="pConnInfo">Instancia de ConnectionInfo.</param>
        /// <param name="pFieldValues">DataFieldCollection. Valores de Filtro de la Búsqueda</param>
        /// <param name="pSortExpression">string. Expresión de Ordenamiento.</param>
        /// <param name="pPage">int. Página actual.</param>
        /// <param name="pRowCount">int. Cantidad de Registros.</param>
        /// <returns>DataTable</returns>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFieldValues, string pSortExpression, int pPage, int pRowCount)
        {
            // The result is built without a table name, unlike in Save, and is not checked with
            // IsValid before the query runs.
            OperationResult oOperationResult = new OperationResult();
            List<IDataParameter> oParams = new List<IDataParameter>();
            int _result = 0;
            string _resultMsg = string.Empty;
            Data _curProviderConditions = null;

            // A database is created from pConnInfo for this call only. The overload that takes a
            // DataBase reuses the caller's instead.
            DataBase db = Instance.CreateDatabase(pConnInfo);

            try
            {
                SqlQuery sqlSP = new SqlQuery(db, "WADM_SEL_PROVIDERCONDITIONS");
                IDataParameter oParam;

                oParam = sqlSP.DataBase.CreateParameter();
                ((OracleParameter)oParam).OracleType = OracleType.UInt32;
                oParam.ParameterName = "P_PROC_VERSION";
                oParam.Direction = ParameterDirection.Input;
                oParam.Value = "12001";
                oParams.Add(oParam);

                oParam = sqlSP.DataBase.CreateParameter();
                ((OracleParameter)oParam).OracleType = OracleType.UInt32;
                oParam.ParameterName = "P_RESULT";
                oParam.Direction = ParameterDirection.Output;
                // The output parameters start from the local defaults, 0 and an empty string,
                // which the procedure overwrites.
                oParam.Value = _result;
                oParams.Add(oParam);

                oParam = sqlSP.DataBase.CreateParameter();
                ((OracleParameter)oParam).OracleType = OracleType.VarChar;
                ((OracleParameter)oParam).Size = 1000;
                oParam.ParameterName = "P_RESULT_MSG";
                oParam.Direction = ParameterDirection.Output;
                oParam.Value = _resultMsg;
                oParams.Add(oParam);

                oParam = sqlSP.DataBase.CreateParameter();
                ((OracleParameter)oParam).OracleType = OracleType.UInt32;
                oParam.ParameterName = "P_PC_ID";
                // Only the id, description, status and sf id reach the query as filters. Each
                // absent key is sent as DBNull, and any other keys in pFieldValues are ignored.
                oParam.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(ProviderConditionsTd._PC_ID)) oParam.Value = pFieldValues[ProviderConditionsTd._PC_ID].DBToDecimal();
                else oParam.Value = DBNull.Value;
                oParams.Add(oParam);

                oParam = sqlSP.DataBase.CreateParameter();
                ((OracleParameter)oParam).OracleType = OracleType.VarChar;
                oParam.ParameterName = "P_PC_DESCRIPTION";
                oParam.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(ProviderConditionsTd._PC_DESCRIPTION)) oParam.Value = pFieldValues[ProviderConditionsTd._PC_DESCRIPTION].ToString();
                else oParam.Value = DBNull.Value;
                oParams.Add(oParam);


                oParam = sqlSP.DataBase.CreateParameter();
                ((OracleParameter)oParam).OracleType = OracleType.VarChar;
                oParam.ParameterName = "P_PC_STATUS";
                oParam.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(ProviderConditionsTd._PC_STATUS)) oParam.Value = pFieldValues[ProviderConditionsTd._PC_STATUS].ToString();
                else oParam.Value = DBNull.Value;
                oParams.Add(oParam);

                oParam = sqlSP.DataBase.CreateParameter();
                ((OracleParameter)oParam).OracleType = OracleType.UInt32;
                oParam.ParameterName = "P_SF_ID";
                oParam.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(ProviderConditionsTd._SF_ID)) oParam.Value = pFieldValues[ProviderConditionsTd._SF_ID].ToString();
                else oParam.Value = DBNull.Value;
                oParams.Add(oParam);

                oParam = sqlSP.DataBase.CreateParameter();
                ((OracleParameter)oParam).OracleType = OracleType.Cursor;
                oParam.ParameterName = "P_CUR";
                oParam.Direction = ParameterDirection.Output;
                oParam.Value = _curProviderConditions;
                oParams.Add(oParam);

                sqlSP.Parameters.AddRange(oParams);

                // The plain execution runs only when there is no sort and both the page and row
                // count are zero. For example, List(conn, f) forwards "", 0, 0 and takes the plain
                // call. List(conn, f, 2, 20) has page 2, so the sort-and-page overload runs even
                // though the sort expression is empty.
                if (string.IsNullOrEmpty(pSortExpression) && pPage == 0 && pRowCount == 0)
                    oOperationResult.ReturnObject = sqlSP.ExecuteDataTableProc();
                else
                    oOperationResult.ReturnObject = sqlSP.ExecuteDataTableProc(pSortExpression, pPage, pRowCount);

                // Only a P_RESULT of exactly "1" counts as an error here, whereas Save treats any
                // non-zero value as one. The table already in ReturnObject is kept in both cases.
                if (sqlSP.Parameters[1].Value.ToString() == "1") oOperationResult.AddErrorMessage(sqlSP.Parameters[2].Value.ToString());
            }
            catch (Exception ex)
            {
                // If the exception happens before execution completes, ReturnObject stays unset
                // and only the wrapped exception is reported.
                oOperationResult.OperationException = new SerializableException(ex);
            }

            return oOperationResult;
        }

        /// <summary>
        /// Método que devuelve todos los registros de ProviderConditions respetando los filtros.
        /// </summary>
        /// <param name="pData">Instancia de Data.</param>
        /// <param name="pFieldValues">DataFieldCollection. Valores de Filtro de la Búsqueda</param>
        /// <returns>DataTable</returns>
        public static OperationResult List(DataBase pData, DataFieldCollection pFieldValues)
        {
            // This does the same call as the full overload but on the caller's DataBase, with no
            // sort or paging, so it always takes the plain execution.
            OperationResult oOperationResult = new OperationResult();
            List<IDataParameter> oParams = new List<IDataParameter>();
            int _result = 0;
            string _resultMsg = string.Empty;
            Data _curProviderConditions = null;

            try
            {
                // The query is bound to pData, so this listing shares that database object, and
                // whatever connection state it holds, with the caller.
                SqlQuery sqlSP = new SqlQuery(pData, "WADM_SEL_PROVIDERCONDITIONS");
                IDataParameter oParam;

                oParam = sqlSP.DataBase.CreateParameter();
                ((OracleParameter)oParam).OracleType = OracleType.UInt32;
                oParam.ParameterName = "P_PROC_VERSION";
                oParam.Direction = ParameterDirection.Input;
                oParam.Value = "12001";
                oParams.Add(oParam);

                oParam = sqlSP.DataBase.CreateParameter();
                ((OracleParameter)oParam).OracleType = OracleType.UInt32;
                oParam.ParameterName = "P_RESULT";
                oParam.Direction = ParameterDirection.Output;
                oParam.Value = _result;
                oParams.Add(oParam);

                oParam = sqlSP.DataBase.CreateParameter();
                ((OracleParameter)oParam).OracleType = OracleType.VarChar;
                ((OracleParameter)oParam).Size = 1000;
                oParam.ParameterName = "P_RESULT_MSG";
                oParam.Direction = ParameterDirection.Output;
                oParam.Value = _resultMsg;
                oParams.Add(oParam);

                oParam = sqlSP.DataBase.CreateParameter();
                ((OracleParameter)oParam).OracleType = OracleType.UInt32;
                oParam.ParameterName = "P_PC_ID";
                oParam.Direction = ParameterDirection.Input;
                // The filter parameters are built exactly as in the overload above, in the same
                // order, so the same positional indexes apply.
                if (pFieldValues.ContainsKey(ProviderConditionsTd._PC_ID)) oParam.Value = pFieldValues[ProviderConditionsTd._PC_ID].DBToDecimal();
                else oParam.Value = DBNull.Value;
                oParams.Add(oParam);

                oParam = sqlSP.DataBase.CreateParameter();
                ((OracleParameter)oParam).OracleType = OracleType.VarChar;
                oParam.ParameterName = "P_PC_DESCRIPTION";
                oParam.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(ProviderConditionsTd._PC_DESCRIPTION)) oParam.Value = pFieldValues[ProviderConditionsTd._PC_DESCRIPTION].ToString();
                else oParam.Value = DBNull.Value;
                oParams.Add(oParam);

                oParam = sqlSP.DataBase.CreateParameter();
                ((OracleParameter)oParam).OracleType = OracleType.VarChar;
                oParam.ParameterName = "P_PC_STATUS";
                oParam.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(ProviderConditionsTd._PC_STATUS)) oParam.Value = pFieldValues[ProviderConditionsTd._PC_STATUS].ToString();
                else oParam.Value = DBNull.Value;
                oParams.Add(oParam);

                oParam = sqlSP.DataBase.CreateParameter();
                ((OracleParameter)oParam).OracleType = OracleType.UInt32;
                oParam.ParameterName = "P_SF_ID";
                oParam.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(ProviderConditionsTd._SF_ID)) oParam.Value = pFieldValues[ProviderConditionsTd._SF_ID].ToString();
                else oParam.Value = DBNull.Value;
                oParams.Add(oParam);

                oParam = sqlSP.DataBase.CreateParameter();
                ((OracleParameter)oParam).OracleType = OracleType.Cursor;
                oParam.ParameterName = "P_CUR";
                oParam.Direction = ParameterDirection.Output;
                // The cursor output is declared last, after all the filter inputs.
                oParam.Value = _curProviderConditions;
                oParams.Add(oParam);

                sqlSP.Parameters.AddRange(oParams);

                // Only the plain execution is available here, because this overload takes no sort
                // expression, page or row count.
                oOperationResult.ReturnObject = sqlSP.ExecuteDataTableProc();

                // The same status rule applies as in the other listing: only "1" adds P_RESULT_MSG
                // as an error.
                if (sqlSP.Parameters[1].Value.ToString() == "1") oOperationResult.AddErrorMessage(sqlSP.Parameters[2].Value.ToString());
            }
            catch (Exception ex)
            {
                // Failures are returned inside the result, not thrown, just as in the other
                // methods of this class.
                oOperationResult.OperationException = new SerializableException(ex);
            }

            return oOperationResult;
        }
    }
}
