/*
 * Calls stored procedures that take an LI_ID and LIG_ID pair. Insert and Delete run
 * INS_LINEINTEGXLINEINTEGGROUPS and DEL_LINEINTXLINEINTGROUPS inside a Transaction supplied by the
 * caller. The List overloads run WADM_SEL_LINEINTXLINEINTGROUPS on a database built from
 * ConnectionInfo. Each method adds P_PROC_VERSION, P_RESULT and P_RESULT_MSG first, so the status
 * and message are read back from parameter indexes 1 and 2. Outcomes travel back in an
 * OperationResult, and exceptions inside the try blocks are stored as a SerializableException
 * rather than thrown.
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

    /// <summary>Class that represents the data object LineIntegXLineIntegGroups.</summary>
    public static class LineIntegXLineIntegGroupsDo
    {

        /// <summary>
        /// Sends P_LI_ID and P_LIG_ID, each converted with DBToDecimal or sent as DBNull when its
        /// key is missing. A nonzero P_RESULT adds P_RESULT_MSG as an error.
        /// </summary>
        public static OperationResult Insert(DataFieldCollection pValues, Transaction pTransaction)
        {
            OperationResult lReturn = new OperationResult();
            IDataParameter lParameter = null;
			System.Collections.Generic.List<IDataParameter> lParameters = new System.Collections.Generic.List<IDataParameter>();
            SqlQuery lQuery = null;
            // The body runs only when the new result reports IsValid; otherwise the empty result
            // is returned without touching the database.
            if(lReturn.IsValid)
            {
                try
                {
                    // Bound to the caller's transaction, so the insert runs within whatever unit
                    // of work pTransaction represents.
                    lQuery = new SqlQuery(pTransaction,"INS_LINEINTEGXLINEINTEGGROUPS");

                    lParameter = lQuery.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = OracleType.UInt32;
                    lParameter.ParameterName = "P_PROC_VERSION";
                    lParameter.Direction = ParameterDirection.Input;
                    // Insert sends "12001", while Delete and List send "13001".
                    lParameter.Value = "12001";
                    lParameters.Add(lParameter);

		            lParameter = lQuery.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = OracleType.UInt32;
                    lParameter.ParameterName = "P_RESULT";
                    lParameter.Direction = ParameterDirection.Output;
                    lParameter.Value = 0;
                    lParameters.Add(lParameter);

		            // Output buffer for the procedure's message, capped at 200.
		            lParameter = lQuery.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = OracleType.VarChar;
                    ((OracleParameter)lParameter).Size = 200;
                    lParameter.ParameterName ="P_RESULT_MSG";
                    lParameter.Direction = ParameterDirection.Output;
                    lParameter.Value = string.Empty;
                    lParameters.Add(lParameter);

                    lParameter = lQuery.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = OracleType.UInt32;
                    lParameter.ParameterName = "P_LI_ID";
                    lParameter.Direction = ParameterDirection.Input;

                    // A missing LI_ID key is sent as DBNull, not as 0.
                    if(pValues.ContainsKey(TableDefinitions.LineIntegXLineIntegGroupsTd._LI_ID))
                        lParameter.Value = pValues[TableDefinitions.LineIntegXLineIntegGroupsTd._LI_ID].DBToDecimal();
                    else
                        lParameter.Value = DBNull.Value;
                    lParameters.Add(lParameter);

                    lParameter = lQuery.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = OracleType.UInt32;
                    lParameter.ParameterName = "P_LIG_ID";
                    lParameter.Direction = ParameterDirection.Input;

                    if(pValues.ContainsKey(TableDefinitions.LineIntegXLineIntegGroupsTd._LIG_ID))
                        lParameter.Value = pValues[TableDefinitions.LineIntegXLineIntegGroupsTd._LIG_ID].DBToDecimal();
                    else
                        lParameter.Value = DBNull.Value;
                    lParameters.Add(lParameter);

                    // The parameters are added in the order built above; positions 1, 2 and 3 are
                    // read after execution.
                    lQuery.Parameters.AddRange(lParameters);
                    lQuery.ExecuteNonQueryProc();
                    // Any P_RESULT other than "0" is treated as failure, for example "1" or "2".
                    if (lQuery.Parameters[1].Value.ToString() != "0")
                        lReturn.AddErrorMessage(lQuery.Parameters[2].Value.ToString());
                    else
                        lReturn.ReturnObject = lQuery.Parameters[3].Value;
                }
                catch (Exception ex)
                {
                    #region Return Serializable Object
                    // Exceptions from execution or from reading the outputs are stored on the
                    // result instead of being rethrown.
                    lReturn.OperationException = new SerializableException(ex);
                    #endregion Return Serializable Object;
                }
            }
            return lReturn;
        }
        /// <summary>
        /// Same parameter layout and result handling as Insert, differing in the procedure name and
        /// the version value sent.
        /// </summary>
        public static OperationResult Delete(DataFieldCollection pValues, Transaction pTransaction)
        {
            OperationResult lReturn = new OperationResult();
            IDataParameter lParameter = null;
			System.Collections.Generic.List<IDataParameter> lParameters = new System.Collections.Generic.List<IDataParameter>();
            SqlQuery lQuery = null;
            if(lReturn.IsValid)
            {
                try
                {
                    // Runs on the caller's pTransaction, like Insert.
                    lQuery = new SqlQuery(pTransaction,"DEL_LINEINTXLINEINTGROUPS");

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
                    ((OracleParameter)lParameter).Size = 200;
                    lParameter.ParameterName ="P_RESULT_MSG";
                    lParameter.Direction = ParameterDirection.Output;
                    lParameter.Value = string.Empty;
                    lParameters.Add(lParameter);

                    lParameter = lQuery.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = OracleType.UInt32;
                    lParameter.ParameterName = "P_LI_ID";
                    lParameter.Direction = ParameterDirection.Input;

                    // Both keys are optional here as well: a missing one is sent as DBNull.
                    if(pValues.ContainsKey(TableDefinitions.LineIntegXLineIntegGroupsTd._LI_ID))
                        lParameter.Value = pValues[TableDefinitions.LineIntegXLineIntegGroupsTd._LI_ID].DBToDecimal();
                    else
                        lParameter.Value = DBNull.Value;
                    lParameters.Add(lParameter);

                    lParameter = lQuery.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = OracleType.UInt32;
                    lParameter.ParameterName = "P_LIG_ID";
                    lParameter.Direction = ParameterDirection.Input;

                    if(pValues.ContainsKey(TableDefinitions.LineIntegXLineIntegGroupsTd._LIG_ID))
                        lParameter.Value = pValues[TableDefinitions.LineIntegXLineIntegGroupsTd._LIG_ID].DBToDecimal();
                    else
                        lParameter.Value = DBNull.Value;
                    lParameters.Add(lParameter);

                    lQuery.Parameters.AddRange(lParameters);
                    lQuery.ExecuteNonQueryProc();
                    // Same failure rule as Insert: any text other than "0" adds the message.
                    if (lQuery.Parameters[1].Value.ToString() != "0")
                        lReturn.AddErrorMessage(lQuery.Parameters[2].Value.ToString());
                    else
                        lReturn.ReturnObject = lQuery.Parameters[3].Value;
                }
                catch (Exception ex)
                {
                    #region Return Serializable Object
                    lReturn.OperationException = new SerializableException(ex);
                    #endregion Return Serializable Object;
                }
            }
            return lReturn;
        }
        /// <summary>
        /// Passes 0 for both the page and the row count, which the paged overload treats as "no
        /// paging".
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFieldValues)
        {
            return List(pConnInfo, pFieldValues, 0, 0);
        }
        /// <summary>
        /// Runs the select procedure and returns its table in ReturnObject. Unlike Save and Insert,
        /// its output parameters get no initial Value before execution.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFieldValues, int pPage, int pRowCount)
        {
            OperationResult lReturn = new OperationResult();
            IDataParameter lParameter = null;
		    System.Collections.Generic.List<IDataParameter> lParameters = new System.Collections.Generic.List<IDataParameter>();
            // Created outside the try block, so an exception from CreateDatabase propagates to the
            // caller.
            DataBase lBase = Instance.CreateDatabase(pConnInfo);
            try
            {
                SqlQuery lQuery = new SqlQuery(lBase, "WADM_SEL_LINEINTXLINEINTGROUPS");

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
				// P_RESULT is left without an initial value; it is read only after execution.
				lParameters.Add(lParameter);

				lParameter = lQuery.DataBase.CreateParameter();
				((OracleParameter)lParameter).OracleType = OracleType.VarChar;
				((OracleParameter)lParameter).Size = 1000;
				lParameter.ParameterName = "P_RESULT_MSG";
				lParameter.Direction = ParameterDirection.Output;
				lParameters.Add(lParameter);

				lParameter = lQuery.DataBase.CreateParameter();
				((OracleParameter)lParameter).OracleType = OracleType.UInt32;
				// P_LIG_ID is added before P_LI_ID here, the reverse of Insert and Delete. Both
				// still come after the three leading parameters, so indexes 1 and 2 are
				// unaffected.
				lParameter.ParameterName = "P_LIG_ID";
				lParameter.Direction = ParameterDirection.Input;
				if(pFieldValues.ContainsKey(TableDefinitions.LineIntegXLineIntegGroupsTd._LIG_ID))
					lParameter.Value = pFieldValues[TableDefinitions.LineIntegXLineIntegGroupsTd._LIG_ID].DBToDecimal();
				else
					lParameter.Value = DBNull.Value;
				lParameters.Add(lParameter);

				lParameter = lQuery.DataBase.CreateParameter();
				((OracleParameter)lParameter).OracleType = OracleType.UInt32;
				lParameter.ParameterName = "P_LI_ID";
				lParameter.Direction = ParameterDirection.Input;
				if(pFieldValues.ContainsKey(TableDefinitions.LineIntegXLineIntegGroupsTd._LI_ID))
					lParameter.Value = pFieldValues[TableDefinitions.LineIntegXLineIntegGroupsTd._LI_ID].DBToDecimal();
				else
					lParameter.Value = DBNull.Value;
				lParameters.Add(lParameter);

				lParameter = lQuery.DataBase.CreateParameter();
				((OracleParameter)lParameter).OracleType = OracleType.Cursor;
				lParameter.ParameterName = "P_CUR";
				lParameter.Direction = ParameterDirection.Output;
				// The cursor output has no value set; the rows come back through
				// ExecuteDataTableProc.
				lParameters.Add(lParameter);

				lQuery.Parameters.AddRange(lParameters);
				// Unpaged only when both numbers are 0. For example, page 2 with row count 0 still
				// takes the paged call.
				if(pPage== 0 && pRowCount== 0)
					lReturn.ReturnObject=lQuery.ExecuteDataTableProc();
				else
					lReturn.ReturnObject=lQuery.ExecuteDataTableProc(pPage, pRowCount);

                // Only the exact text "1" adds P_RESULT_MSG as an error, and the table set just
                // above is still returned in ReturnObject.
                if (lQuery.Parameters[1].Value.ToString() == "1")
                    lReturn.AddErrorMessage(lQuery.Parameters[2].Value.ToString());
            }
            catch (Exception ex)
            {
                #region Return Serializable Object
                // Any exception inside the try ends up here as a SerializableException, and the
                // partly filled result is still returned.
                lReturn.OperationException = new SerializableException(ex);
                #endregion Return Serializable Object;
            }
            return lReturn;
        }
    }
}
