/*
 * Wraps two Oracle stored procedures for document protocol records behind four static methods that
 * return an OperationResult instead of throwing. The two List overloads that take a field
 * collection run WADM_SEL_DOCUMENTPROTOCOL with filters picked from that collection. The int
 * overload runs the same procedure filtered by one DOCP_ID. Save runs WADM_ADD_DOCUMENTPROTOCOL
 * inside a Transaction supplied by the caller. Every method adds P_PROC_VERSION, P_RESULT and
 * P_RESULT_MSG first, in that order, so the status code and message sit at parameter indexes 1 and
 * 2 when they are read back after execution. Procedure failures become error messages on the
 * result, and exceptions raised inside the try blocks are stored as a SerializableException.
 */
namespace CYREVIA.Mercury.DataObjects
{
	#region Using Derivated Namespace
using DbCommand = System.Data.IDbCommand;
	#endregion Using Derivated Namespace
	
	#region Using Directives
using System;
using System.Data;
using System.Data.OracleClient;
using CYREVIA.Framework.DataBase;
	#endregion Using Directives

    /// <summary>Class that represents the data object DocumentProtocol.</summary>
    public static class DocumentProtocolDo
    {
        /// <summary>
        /// Convenience overload: passing 0 for both the page and the row count makes the paged
        /// overload run the query without paging.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFieldValues)
        {
            return List(pConnInfo, pFieldValues, 0, 0);
        }
        /// <summary>
        /// Runs WADM_SEL_DOCUMENTPROTOCOL and puts the returned table in ReturnObject. Paging
        /// applies only when pPage or pRowCount is nonzero. For example, (0, 0) takes the unpaged
        /// ExecuteDataTableProc call, while both (0, 20) and (3, 0) go to the paged overload with
        /// those two numbers.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFieldValues, int pPage, int pRowCount)
        {
            OperationResult lReturn = new OperationResult();
            IDataParameter lParameter = null;
            System.Collections.Generic.List<IDataParameter> lParameters = new System.Collections.Generic.List<IDataParameter>();
            // Initial values bound to the P_RESULT and P_RESULT_MSG outputs; the returned status
            // and message are read back from lQuery.Parameters, never from these locals.
            Int32 _uv_Result = 0;
            string _uv_ResultMsg = string.Empty;
            Data _Cur = null;
			// Created before the try block, so an exception from CreateDatabase reaches the caller
			// instead of being stored in OperationException.
			DataBase lBase = Instance.CreateDatabase(pConnInfo);
            try
            {
                SqlQuery lQuery = new SqlQuery(lBase, "WADM_SEL_DOCUMENTPROTOCOL");

				// Parameters are appended in a fixed order, and the check after execution reads
				// P_RESULT and P_RESULT_MSG by position 1 and 2. Inserting a parameter ahead of
				// them would make that check read the wrong values.
				lParameter = lQuery.DataBase.CreateParameter();
				((OracleParameter)lParameter).OracleType = OracleType.UInt32;
				lParameter.ParameterName = "P_PROC_VERSION";
				lParameter.Direction = ParameterDirection.Input;
				// Fixed version value, sent as a string on a UInt32 parameter; the same value is
				// sent by every method in this class.
				lParameter.Value = "13001";
				lParameters.Add(lParameter);

				lParameter = lQuery.DataBase.CreateParameter();
				((OracleParameter)lParameter).OracleType = OracleType.UInt32;
				lParameter.ParameterName = "P_RESULT";
				lParameter.Direction = ParameterDirection.Output;
				lParameter.Value = _uv_Result;
				lParameters.Add(lParameter);

				lParameter = lQuery.DataBase.CreateParameter();
				((OracleParameter)lParameter).OracleType = OracleType.VarChar;
				((OracleParameter)lParameter).Size = 1000;
				lParameter.ParameterName = "P_RESULT_MSG";
				lParameter.Direction = ParameterDirection.Output;
				lParameter.Value = _uv_ResultMsg;
				lParameters.Add(lParameter);

				lParameter = lQuery.DataBase.CreateParameter();
				((OracleParameter)lParameter).OracleType = OracleType.UInt32;
				lParameter.ParameterName = "P_DOCP_ID";
				lParameter.Direction = ParameterDirection.Input;
				// Each filter is optional: when the key is missing from pFieldValues, the
				// parameter is sent as DBNull rather than as a default number. A key that is
				// present is converted with DBToDecimal.
				if(pFieldValues.ContainsKey(TableDefinitions.DocumentProtocolTd._DOCP_ID))
					lParameter.Value = pFieldValues[TableDefinitions.DocumentProtocolTd._DOCP_ID].DBToDecimal();
				else
					lParameter.Value = DBNull.Value;
				lParameters.Add(lParameter);

				lParameter = lQuery.DataBase.CreateParameter();
				((OracleParameter)lParameter).OracleType = OracleType.UInt32;
				lParameter.ParameterName = "P_CD_ID";
				lParameter.Direction = ParameterDirection.Input;
				if(pFieldValues.ContainsKey(TableDefinitions.DocumentProtocolTd._CD_ID))
					lParameter.Value = pFieldValues[TableDefinitions.DocumentProtocolTd._CD_ID].DBToDecimal();
				else
					lParameter.Value = DBNull.Value;
				lParameters.Add(lParameter);

				lParameter = lQuery.DataBase.CreateParameter();
				((OracleParameter)lParameter).OracleType = OracleType.UInt32;
				lParameter.ParameterName = "P_DOCPT_ID";
				lParameter.Direction = ParameterDirection.Input;
				if(pFieldValues.ContainsKey(TableDefinitions.DocumentProtocolTd._DOCPT_ID))
					lParameter.Value = pFieldValues[TableDefinitions.DocumentProtocolTd._DOCPT_ID].DBToDecimal();
				else
					lParameter.Value = DBNull.Value;
				lParameters.Add(lParameter);

				lParameter = lQuery.DataBase.CreateParameter();
				((OracleParameter)lParameter).OracleType = OracleType.VarChar;
				lParameter.ParameterName = "P_DOCP_STATUS";
				lParameter.Direction = ParameterDirection.Input;
				// Status is sent as its string form, without the DBToDecimal conversion used for
				// the id filters.
				if(pFieldValues.ContainsKey(TableDefinitions.DocumentProtocolTd._DOCP_STATUS))
					lParameter.Value = pFieldValues[TableDefinitions.DocumentProtocolTd._DOCP_STATUS].ToString();
				else
					lParameter.Value = DBNull.Value;
				lParameters.Add(lParameter);

				lParameter = lQuery.DataBase.CreateParameter();
				((OracleParameter)lParameter).OracleType = OracleType.Cursor;
				lParameter.ParameterName = "P_CUR";
				lParameter.Direction = ParameterDirection.Output;
				// _Cur is null here, so the cursor output starts with no value; the rows arrive
				// through ExecuteDataTableProc.
				lParameter.Value = _Cur;
				lParameters.Add(lParameter);

				// All parameters are added in one step, keeping the order built above, which the
				// index-based reads below depend on.
				lQuery.Parameters.AddRange(lParameters);
				if(pPage== 0 && pRowCount== 0)
					lReturn.ReturnObject=lQuery.ExecuteDataTableProc();
				else
					lReturn.ReturnObject=lQuery.ExecuteDataTableProc(pPage, pRowCount);
                
                // Only the exact text "1" in P_RESULT adds P_RESULT_MSG as an error. ReturnObject
                // has already been set at this point, so whatever table came back is still
                // returned alongside the message.
                if (lQuery.Parameters[1].Value.ToString() == "1")
                    lReturn.AddErrorMessage(lQuery.Parameters[2].Value.ToString());
            }
            catch (Exception ex)
            {
                #region Return Serializable Object
                // Any exception thrown inside the try, whether from building parameters,
                // executing, or reading the outputs, is stored on the result and not rethrown.
                lReturn.OperationException = new SerializableException(ex);
                #endregion Return Serializable Object;
            }
            return lReturn;
        }
        /// <summary>
        /// Looks up rows for one DOCP_ID through the same procedure and parameter layout as the
        /// filtered overload. Every other filter is sent as DBNull, and no paging is applied.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, int pDOCP_ID)
        {
            OperationResult lReturn = new OperationResult();
            IDataParameter lParameter = null;
            System.Collections.Generic.List<IDataParameter> lParameters = new System.Collections.Generic.List<IDataParameter>();
            // Bound as the initial cursor value while still null, then reassigned to the table
            // returned by ExecuteDataTableProc.
            System.Data.DataTable _Cur = null;
            DataBase lBase = Instance.CreateDatabase(pConnInfo);
            try
            {
                SqlQuery lQuery = new SqlQuery(lBase, "WADM_SEL_DOCUMENTPROTOCOL");

                lParameter = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lParameter).OracleType = OracleType.UInt32;
                lParameter.ParameterName = "P_PROC_VERSION";
                lParameter.Direction = ParameterDirection.Input;
                lParameter.Value = "13001";
                lParameters.Add(lParameter);

                lParameter = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lParameter).OracleType = OracleType.UInt32;
                lParameter.ParameterName = "P_RESULT";
                lParameter.Direction = ParameterDirection.Output;
                lParameter.Value = 0;
                lParameters.Add(lParameter);

                lParameter = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lParameter).OracleType = OracleType.VarChar;
                ((OracleParameter)lParameter).Size = 1000;
                lParameter.ParameterName = "P_RESULT_MSG";
                lParameter.Direction = ParameterDirection.Output;
                lParameter.Value = string.Empty;
                lParameters.Add(lParameter);

                lParameter = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lParameter).OracleType = OracleType.UInt32;
                lParameter.ParameterName = "P_DOCP_ID";
                lParameter.Direction = ParameterDirection.Input;
                // pDOCP_ID is always sent as given, so a value of 0 reaches the procedure as 0,
                // not as DBNull.
                lParameter.Value = pDOCP_ID;
                lParameters.Add(lParameter);

                lParameter = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lParameter).OracleType = OracleType.UInt32;
                lParameter.ParameterName = "P_CD_ID";
                lParameter.Direction = ParameterDirection.Input;
                lParameter.Value = DBNull.Value;
                lParameters.Add(lParameter);

                lParameter = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lParameter).OracleType = OracleType.UInt32;
                lParameter.ParameterName = "P_DOCPT_ID";
                lParameter.Direction = ParameterDirection.Input;
                lParameter.Value = DBNull.Value;
                lParameters.Add(lParameter);

                lParameter = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lParameter).OracleType = OracleType.VarChar;
                lParameter.ParameterName = "P_DOCP_STATUS";
                lParameter.Direction = ParameterDirection.Input;
                lParameter.Value = DBNull.Value;
                lParameters.Add(lParameter);

                lParameter = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lParameter).OracleType = OracleType.Cursor;
                lParameter.ParameterName = "P_CUR";
                lParameter.Direction = ParameterDirection.Output;
                lParameter.Value = _Cur;
                lParameters.Add(lParameter);

                lQuery.Parameters.AddRange(lParameters);
                _Cur =lQuery.ExecuteDataTableProc();
                lReturn.ReturnObject=_Cur;

                // Same rule as the filtered overload: only "1" counts as failure, and the table
                // stays in ReturnObject.
                if (lQuery.Parameters[1].Value.ToString() == "1")
                    lReturn.AddErrorMessage(lQuery.Parameters[2].Value.ToString());
            }
            catch (Exception ex)
            {
                #region Return Serializable Object
                // Exceptions from execution or from reading the outputs end up here; a failure in
                // CreateDatabase above the try is not captured.
                lReturn.OperationException = new SerializableException(ex);
                #endregion Return Serializable Object;
            }
            return lReturn;
        }

        /// <summary>
        /// Runs WADM_ADD_DOCUMENTPROTOCOL on the caller's pTransaction rather than on a database
        /// built from connection info. On success, ReturnObject holds the value found in P_DOCP_ID
        /// after the call. When P_RESULT is nonzero, the message is added as an error instead.
        /// </summary>
        public static OperationResult Save(DataFieldCollection pValues, Transaction pTransaction)
        {
            OperationResult lReturn = new OperationResult();
            IDataParameter lParameter = null;
			System.Collections.Generic.List<IDataParameter> lParameters = new System.Collections.Generic.List<IDataParameter>();
            // The body runs only when the freshly created result reports IsValid; otherwise the
            // empty result is returned without building or running the query.
            if(lReturn.IsValid)
            {
                try
                {
                    SqlQuery lQuery = new SqlQuery(pTransaction,"WADM_ADD_DOCUMENTPROTOCOL");

                    lParameter = lQuery.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = OracleType.UInt32;
                    lParameter.ParameterName = "P_PROC_VERSION";
                    lParameter.Direction = ParameterDirection.Input;
                    lParameter.Value = "13001";
                    lParameters.Add(lParameter);

					lParameter = lQuery.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = OracleType.Number;
                    lParameter.ParameterName = "P_RESULT";
                    lParameter.Direction = ParameterDirection.Output;
                    lParameter.Value = 0;
                    lParameters.Add(lParameter);

					lParameter = lQuery.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = OracleType.VarChar;
                    ((OracleParameter)lParameter).Size = 200;
                    lParameter.ParameterName ="P_RESULT_MSG";
                    lParameter.Direction = ParameterDirection.Output;
                    lParameter.Value = string.Empty;
                    lParameters.Add(lParameter);

                    lParameter = lQuery.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = OracleType.UInt32;
                    lParameter.ParameterName = "P_DOCP_ID";
                    // InputOutput direction: the id is sent when present (DBNull otherwise), and
                    // the same parameter is read back after execution as the ReturnObject.
                    lParameter.Direction = ParameterDirection.InputOutput;

                    if(pValues.ContainsKey(TableDefinitions.DocumentProtocolTd._DOCP_ID))
                        lParameter.Value = pValues[TableDefinitions.DocumentProtocolTd._DOCP_ID].DBToDecimal();
                    else
                        lParameter.Value = DBNull.Value;
                    lParameters.Add(lParameter);

                    lParameter = lQuery.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = OracleType.UInt32;
                    lParameter.ParameterName = "P_DOCPT_ID";
                    lParameter.Direction = ParameterDirection.Input;

                    if(pValues.ContainsKey(TableDefinitions.DocumentProtocolTd._DOCPT_ID))
                        lParameter.Value = pValues[TableDefinitions.DocumentProtocolTd._DOCPT_ID].DBToDecimal();
                    else
                        lParameter.Value = DBNull.Value;
                    lParameters.Add(lParameter);

                    lParameter = lQuery.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = OracleType.UInt32;
                    lParameter.ParameterName = "P_CD_ID";
                    lParameter.Direction = ParameterDirection.Input;

                    if(pValues.ContainsKey(TableDefinitions.DocumentProtocolTd._CD_ID))
                        lParameter.Value = pValues[TableDefinitions.DocumentProtocolTd._CD_ID].DBToDecimal();
                    else
                        lParameter.Value = DBNull.Value;
                    lParameters.Add(lParameter);

                    lParameter = lQuery.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = OracleType.Blob;
                    lParameter.ParameterName = "P_DOCP_RPT";
                    lParameter.Direction = ParameterDirection.Input;
                    // The report value is bound as the raw collection entry, with no conversion,
                    // unlike every other field in this method.
                    if(pValues.ContainsKey(TableDefinitions.DocumentProtocolTd._DOCP_RPT))
						lParameter.Value = pValues[TableDefinitions.DocumentProtocolTd._DOCP_RPT];
					else
						lParameter.Value = DBNull.Value;
					lParameters.Add(lParameter);

                    lParameter = lQuery.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = OracleType.Char;
                    lParameter.ParameterName = "P_DOCP_STATUS";
                    lParameter.Direction = ParameterDirection.Input;

                    if(pValues.ContainsKey(TableDefinitions.DocumentProtocolTd._DOCP_STATUS))
                        lParameter.Value = pValues[TableDefinitions.DocumentProtocolTd._DOCP_STATUS].ToString();
                    else
                        lParameter.Value = DBNull.Value;
                    lParameters.Add(lParameter);

                    lParameter = lQuery.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = OracleType.DateTime;
                    lParameter.ParameterName = "P_DOCP_REGDATE";
                    lParameter.Direction = ParameterDirection.Input;

                    // Registration date is converted with DBToDateTime, and DBNull is sent when
                    // the key is absent.
                    if(pValues.ContainsKey(TableDefinitions.DocumentProtocolTd._DOCP_REGDATE))
                        lParameter.Value = pValues[TableDefinitions.DocumentProtocolTd._DOCP_REGDATE].DBToDateTime();
                    else
                        lParameter.Value = DBNull.Value;
                    lParameters.Add(lParameter);

                    lParameter = lQuery.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = OracleType.VarChar;
                    lParameter.ParameterName = "P_DOCP_REGUSER";
                    lParameter.Direction = ParameterDirection.Input;

                    if(pValues.ContainsKey(TableDefinitions.DocumentProtocolTd._DOCP_REGUSER))
                        lParameter.Value = pValues[TableDefinitions.DocumentProtocolTd._DOCP_REGUSER].ToString();
                    else
                        lParameter.Value = DBNull.Value;
                    lParameters.Add(lParameter);

                    lParameter = lQuery.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = OracleType.Number;
                    lParameter.ParameterName = "P_FL_UPDONLYSTATUS";
                    lParameter.Direction = ParameterDirection.Input;

                    // Unlike the other fields, a missing update-only-status flag is sent as 0
                    // instead of DBNull.
                    if(pValues.ContainsKey(TableDefinitions.DocumentProtocolTd._FL_UPDONLYSTATUS))
                        lParameter.Value = pValues[TableDefinitions.DocumentProtocolTd._FL_UPDONLYSTATUS].DBToDecimal();
                    else
                        lParameter.Value = 0;
                    lParameters.Add(lParameter);

                    lQuery.Parameters.AddRange(lParameters);
                    lQuery.ExecuteNonQueryProc();
                    // Any P_RESULT other than "0" is treated as failure here, so both "1" and "2"
                    // add P_RESULT_MSG as an error and leave ReturnObject unset.
                    if (lQuery.Parameters[1].Value.ToString() != "0")
                        lReturn.AddErrorMessage(lQuery.Parameters[2].Value.ToString());
                    else
                        lReturn.ReturnObject = lQuery.Parameters[3].Value;
                }
                catch (Exception ex)
                {
                    #region Return Serializable Object
                    // Exceptions are stored on the result, so callers must check
                    // OperationException as well as the error messages.
                    lReturn.OperationException = new SerializableException(ex);
                    #endregion Return Serializable Object;
                }
            }
            return lReturn;
        }
    }
}
