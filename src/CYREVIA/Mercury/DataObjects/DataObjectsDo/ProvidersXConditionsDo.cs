/*
 * Maintains the link rows between providers and conditions. Save calls an add procedure inside the
 * caller's Transaction, List calls a select procedure over a database built from a ConnectionInfo,
 * and GetPermission runs a query text under a transaction of its own. Each method collects its
 * parameters in a list, attaches them in one step and reports the outcome through an
 * OperationResult, capturing exceptions rather than throwing them. Save and List read the status
 * and message outputs at positions 1 and 2, so those parameters must stay second and third. Save
 * returns the in-out row id, List returns a table (sorted and paged on request), and GetPermission
 * returns a table in ReturnObjectDataTable.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.DataObjectsQd;
using CYREVIA.Mercury.DataObjects.DataObjectsTd;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects.DataObjectsDo
{
	/// <summary>
	/// Operations over table ProvidersXConditions.
	/// </summary>
	public static class ProvidersXConditionsDo
	{
		/// <summary>
		/// Save operation.
		/// </summary>
		/// <param name="pValues">DataFieldCollection</param>
		/// <param name="pTransaction">Transaction</param>
		/// <returns>OperationResult</returns>
		public static OperationResult Save(DataFieldCollection pValues, Transaction pTransaction)
		{
			// When IsValid is false from the start, nothing is executed and this result is
			// returned as built.
			OperationResult vDataOperationResult = new OperationResult(ProvidersXConditionsTd.TableName, "ProvidersXConditionsDo");
			IDataParameter vParam;
			List<IDataParameter> vParams = new List<IDataParameter>();
			SqlQuery vDo = null;

			if (vDataOperationResult.IsValid)
			{
				try
				{
					// Uses the caller's transaction; committing or rolling back remains with the
					// caller.
					vDo = new SqlQuery(pTransaction, "WADM_ADD_PROVIDERSXCONDITIONS");
					vParam = vDo.DataBase.CreateParameter();
					((OracleParameter)vParam).OracleType = OracleType.UInt32;
					vParam.ParameterName = "P_PROC_VERSION";
					vParam.Direction = ParameterDirection.Input;
					// A fixed version value, the same one List sends.
					vParam.Value = "12001";
					vParams.Add(vParam);

					vParam = vDo.DataBase.CreateParameter();
					((OracleParameter)vParam).OracleType = OracleType.UInt32;
					// Position 1: the status the procedure returns, checked after the call.
					vParam.ParameterName = "P_RESULT";
					vParam.Direction = ParameterDirection.Output;
					vParam.Value = 0;
					vParams.Add(vParam);

					vParam = vDo.DataBase.CreateParameter();
					((OracleParameter)vParam).OracleType = OracleType.VarChar;
					((OracleParameter)vParam).Size = 200;
					// Position 2: the message output, with a buffer limited to 200 characters.
					vParam.ParameterName = "P_RESULT_MSG";
					vParam.Direction = ParameterDirection.Output;
					vParam.Value = string.Empty;
					vParams.Add(vParam);

					vParam = vDo.DataBase.CreateParameter();
					((OracleParameter)vParam).OracleType = OracleType.UInt32;
					vParam.ParameterName = "P_PRVC_ID";
					// Position 3, in both directions: DBNull is sent when the key is absent, and
					// the value written back becomes ReturnObject on success.
					vParam.Direction = ParameterDirection.InputOutput;
					if (pValues.ContainsKey(ProvidersXConditionsTd._PRVC_ID))
						vParam.Value = pValues[ProvidersXConditionsTd._PRVC_ID].DBToDecimal();
					else
						vParam.Value = DBNull.Value;
					vParams.Add(vParam);

					vParam = vDo.DataBase.CreateParameter();
					((OracleParameter)vParam).OracleType = OracleType.UInt32;
					// The condition and provider ids are converted with DBToDecimal; either one,
					// if absent, is sent as DBNull.
					vParam.ParameterName = "P_PC_ID";
					vParam.Direction = ParameterDirection.Input;
					if (pValues.ContainsKey(ProvidersXConditionsTd._PC_ID))
						vParam.Value = pValues[ProvidersXConditionsTd._PC_ID].DBToDecimal();
					else
						vParam.Value = DBNull.Value;
					vParams.Add(vParam);

					vParam = vDo.DataBase.CreateParameter();
					((OracleParameter)vParam).OracleType = OracleType.UInt32;
					vParam.ParameterName = "P_PRV_ID";
					vParam.Direction = ParameterDirection.Input;
					if (pValues.ContainsKey(ProvidersXConditionsTd._PRV_ID))
						vParam.Value = pValues[ProvidersXConditionsTd._PRV_ID].DBToDecimal();
					else
						vParam.Value = DBNull.Value;
					vParams.Add(vParam);

					vParam = vDo.DataBase.CreateParameter();
					((OracleParameter)vParam).OracleType = OracleType.DateTime;
					vParam.ParameterName = "P_PRVC_REGDATE";
					vParam.Direction = ParameterDirection.Input;
					// The registration date goes through DBToDateTime into a DateTime parameter;
					// if absent, DBNull is sent.
					if (pValues.ContainsKey(ProvidersXConditionsTd._PRVC_REGDATE))
						vParam.Value = pValues[ProvidersXConditionsTd._PRVC_REGDATE].DBToDateTime();
					else
						vParam.Value = DBNull.Value;
					vParams.Add(vParam);

					vParam = vDo.DataBase.CreateParameter();
					((OracleParameter)vParam).OracleType = OracleType.VarChar;
					vParam.ParameterName = "P_PRVC_REGUSER";
					vParam.Direction = ParameterDirection.Input;
					// User and status are sent as ToString text; an absent key sends DBNull.
					if (pValues.ContainsKey(ProvidersXConditionsTd._PRVC_REGUSER))
						vParam.Value = pValues[ProvidersXConditionsTd._PRVC_REGUSER].ToString();
					else
						vParam.Value = DBNull.Value;
					vParams.Add(vParam);

					vParam = vDo.DataBase.CreateParameter();
					((OracleParameter)vParam).OracleType = OracleType.VarChar;
					vParam.ParameterName = "P_PRVC_STATUS";
					vParam.Direction = ParameterDirection.Input;
					if (pValues.ContainsKey(ProvidersXConditionsTd._PRVC_STATUS))
						vParam.Value = pValues[ProvidersXConditionsTd._PRVC_STATUS].ToString();
					else
						vParam.Value = DBNull.Value;
					vParams.Add(vParam);

					vParam = vDo.DataBase.CreateParameter();
					((OracleParameter)vParam).OracleType = OracleType.UInt32;
					vParam.ParameterName = "P_PCIM_ID";
					vParam.Direction = ParameterDirection.Input;
					// Added last; its place after position 3 does not affect the positional reads
					// below.
					if (pValues.ContainsKey(ProvidersXConditionsTd._PCIM_ID))
						vParam.Value = pValues[ProvidersXConditionsTd._PCIM_ID].DBToDecimal();
					else
						vParam.Value = DBNull.Value;
					vParams.Add(vParam);

					// Attached in one call in the order built, which fixes indexes 1 to 3.
					vDo.Parameters.AddRange(vParams);
					vDo.ExecuteNonQueryProc();
					// A non-zero status sends the message to the errors and sets no ReturnObject;
					// on "0" the id from position 3 is returned.
					if (vDo.Parameters[1].Value.ToString() != "0")
						vDataOperationResult.AddErrorMessage(vDo.Parameters[2].Value.ToString());
					else
						vDataOperationResult.ReturnObject = vDo.Parameters[3].Value;
				}
				catch (Exception e)
				{
					// Not rethrown; callers must check OperationException.
					vDataOperationResult.OperationException = new SerializableException(e);
				}
			}
			return vDataOperationResult;
		}

		/// <summary>
		/// List operation.
		/// </summary>
		/// <param name="pConnInfo">ConnectionInfo</param>
		/// <param name="pFieldValues">DataFieldCollection</param>
		/// <returns>OperationResult</returns>
		public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFieldValues)
		{
			// An empty sort with page and row count 0 selects the unpaged branch.
			return List(pConnInfo, pFieldValues, string.Empty, 0, 0);
		}

		/// <summary>
		/// List operation.
		/// </summary>
		/// <param name="pConnInfo">ConnectionInfo</param>
		/// <param name="pFieldValues">DataFieldCollection</param>
		/// <param name="pPage">Page</param>
		/// <param name="pRowCount">RowCount</param>
		/// <returns>OperationResult</returns>
		public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFieldValues, int pPage, int pRowCount)
		{
			// A non-zero page or row count selects the paged branch with an empty sort text; for
			// example, page 3 with 10 rows becomes ExecuteDataTableProc("", 3, 10).
			return List(pConnInfo, pFieldValues, string.Empty, pPage, pRowCount);
		}

		/// <summary>
		/// List operation.
		/// </summary>
		/// <param name="pConnInfo">ConnectionInfo</param>
		/// <param name="pFieldValues">DataFieldCollection</param>
		/// <param name="pSortExpression">SortExpression</param>
		/// <param name="pPage">Page</param>
		/// <param name="pRowCount">RowCount</param>
		/// <returns>OperationResult</returns>
		public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFieldValues, string pSortExpression, int pPage, int pRowCount)
		{
			// No table name and no IsValid gate here, so the call is always attempted.
			OperationResult vDataOperationResult = new OperationResult();
			List<IDataParameter> vParams = new List<IDataParameter>();
			int _P_RESULT = 0;
			string _P_RESULT_MSG = string.Empty;
			Data _P_CUR = null;
			// Outside the try, so a failure while creating the database propagates to the caller.
			DataBase vDbExtended = Instance.CreateDatabase(pConnInfo);

			try
			{
				SqlQuery vDO = new SqlQuery(vDbExtended, "WADM_SEL_PROVIDERSXCONDITIONS");

				IDataParameter vParamProcVersion = vDO.DataBase.CreateParameter();
				((OracleParameter)vParamProcVersion).OracleType = OracleType.UInt32;
				vParamProcVersion.ParameterName = "P_PROC_VERSION";
				vParamProcVersion.Direction = ParameterDirection.Input;
				vParamProcVersion.Value = "12001";
				vParams.Add(vParamProcVersion);

				IDataParameter vParamP_RESULT = vDO.DataBase.CreateParameter();
				((OracleParameter)vParamP_RESULT).OracleType = OracleType.UInt32;
				vParamP_RESULT.ParameterName = "P_RESULT";
				vParamP_RESULT.Direction = ParameterDirection.Output;
				vParamP_RESULT.Value = _P_RESULT;
				vParams.Add(vParamP_RESULT);

				IDataParameter vParamP_RESULT_MSG = vDO.DataBase.CreateParameter();
				((OracleParameter)vParamP_RESULT_MSG).OracleType = OracleType.VarChar;
				((OracleParameter)vParamP_RESULT_MSG).Size = 1000;
				vParamP_RESULT_MSG.ParameterName = "P_RESULT_MSG";
				vParamP_RESULT_MSG.Direction = ParameterDirection.Output;
				vParamP_RESULT_MSG.Value = _P_RESULT_MSG;
				vParams.Add(vParamP_RESULT_MSG);

				IDataParameter vParamPRVC_ID = vDO.DataBase.CreateParameter();
				((OracleParameter)vParamPRVC_ID).OracleType = OracleType.UInt32;
				vParamPRVC_ID.ParameterName = "P_PRVC_ID";
				vParamPRVC_ID.Direction = ParameterDirection.Input;
				// The filters come from two keys, row id and status; other keys in pFieldValues
				// are not sent, and an absent key is sent as DBNull.
				if (pFieldValues.ContainsKey(ProvidersXConditionsTd._PRVC_ID))
					vParamPRVC_ID.Value = pFieldValues[ProvidersXConditionsTd._PRVC_ID].DBToDecimal();
				else
					vParamPRVC_ID.Value = DBNull.Value;
				vParams.Add(vParamPRVC_ID);

				IDataParameter vParamPRVC_STATUS = vDO.DataBase.CreateParameter();
				((OracleParameter)vParamPRVC_STATUS).OracleType = OracleType.VarChar;
				vParamPRVC_STATUS.ParameterName = "P_PRVC_STATUS";
				vParamPRVC_STATUS.Direction = ParameterDirection.Input;
				if (pFieldValues.ContainsKey(ProvidersXConditionsTd._PRVC_STATUS))
					vParamPRVC_STATUS.Value = pFieldValues[ProvidersXConditionsTd._PRVC_STATUS].ToString();
				else
					vParamPRVC_STATUS.Value = DBNull.Value;
				vParams.Add(vParamPRVC_STATUS);

				vDO.Parameters.AddRange(vParams);

				// All three defaults together mean the plain call; any sort text, page or row
				// count means the sorted/paged call.
				if (string.IsNullOrEmpty(pSortExpression) && pPage == 0 && pRowCount == 0)
					vDataOperationResult.ReturnObject = vDO.ExecuteDataTableProc();
				else
					vDataOperationResult.ReturnObject = vDO.ExecuteDataTableProc(pSortExpression, pPage, pRowCount);

				// Runs after the table is read, so the rows stay in ReturnObject even when a
				// status of "1" adds the message; other non-zero statuses add no error.
				if (vDO.Parameters[1].Value.ToString() == "1")
					vDataOperationResult.AddErrorMessage(vDO.Parameters[2].Value.ToString());
			}
			catch (Exception e)
			{
				vDataOperationResult.OperationException = new SerializableException(e);
			}

			return vDataOperationResult;
		}
		/// <summary>
		/// GetPermission operation.
		/// </summary>
		/// <param name="pConnInfo">ConnectionInfo</param>
		/// <param name="pFieldValues">DataFieldCollection</param>
		/// <returns>OperationResult</returns>
		public static OperationResult GetPermission(ConnectionInfo pConnInfo, DataFieldCollection pFieldValues)
		{
			// The result comes back in ReturnObjectDataTable, not ReturnObject.
			OperationResult vDataOperationResult = new OperationResult();
			DataBase vDb = Instance.CreateDatabase(pConnInfo);
			// The query runs through a new Transaction opened on a database created just for this
			// call; it only reads, so it is rolled back in finally, which also closes its connection.
			Transaction vTransaction = new Transaction(vDb);
			List<IDataParameter> vParams = new List<IDataParameter>();
			DataBase vDbExtended = Instance.CreateDatabase(pConnInfo);
			
			try
			{
				// A query text held in ProvidersXConditionsQd, run as plain SQL rather than as a
				// stored procedure, under the transaction opened above.
				SqlQuery vDO = new SqlQuery(vTransaction, ProvidersXConditionsQd.qGetProviderCondition);

				IDataParameter vParamPRV_ID = vDO.DataBase.CreateParameter();
				((OracleParameter)vParamPRV_ID).OracleType = OracleType.UInt32;
				vParamPRV_ID.ParameterName = "P_PRV_ID";
				vParamPRV_ID.Direction = ParameterDirection.Input;
				// The provider id is read with this table's key; DBNull is sent when it is absent.
				if (pFieldValues.ContainsKey(ProvidersXConditionsTd._PRV_ID))
					vParamPRV_ID.Value = pFieldValues[ProvidersXConditionsTd._PRV_ID].DBToDecimal();
				else
					vParamPRV_ID.Value = DBNull.Value;
				vParams.Add(vParamPRV_ID);

				IDataParameter vParamSO_CLASS = vDO.DataBase.CreateParameter();
				((OracleParameter)vParamSO_CLASS).OracleType = OracleType.VarChar;
				vParamSO_CLASS.ParameterName = "P_SO_CLASS";
				vParamSO_CLASS.Direction = ParameterDirection.Input;
				// The class and code keys come from the security objects and software table
				// definitions and are converted with DBToString; an absent key sends DBNull.
				if (pFieldValues.ContainsKey(SecurityObjectsTd._SO_CLASS))
					vParamSO_CLASS.Value = pFieldValues[SecurityObjectsTd._SO_CLASS].DBToString();
				else
					vParamSO_CLASS.Value = DBNull.Value;
				vParams.Add(vParamSO_CLASS);

				IDataParameter vParamSF_COD = vDO.DataBase.CreateParameter();
				((OracleParameter)vParamSF_COD).OracleType = OracleType.VarChar;
				vParamSF_COD.ParameterName = "P_SF_COD";
				vParamSF_COD.Direction = ParameterDirection.Input;
				if (pFieldValues.ContainsKey(SoftwaresTd._SF_COD))
					vParamSF_COD.Value = pFieldValues[SoftwaresTd._SF_COD].DBToString();
				else
					vParamSF_COD.Value = DBNull.Value;
				vParams.Add(vParamSF_COD);
				// All three parameters are attached before execution.
				vDO.Parameters.AddRange(vParams);

				// Uses ExecuteDataTable, not the procedure variant, with no sort or paging
				// options.
				vDataOperationResult.ReturnObjectDataTable = vDO.ExecuteDataTable();

				if (vDO.Parameters[1].Value.ToString() == "1")
					vDataOperationResult.AddErrorMessage(vDO.Parameters[2].Value.ToString());
			}
			catch (Exception e)
			{
				vDataOperationResult.OperationException = new SerializableException(e);
			}
			finally
			{
				// Runs both on success and after a caught exception; an exception thrown by
				// Rollback itself is outside the catch and would leave the method.
				vTransaction.Rollback();
			}
			return vDataOperationResult;
		}
	}
}
