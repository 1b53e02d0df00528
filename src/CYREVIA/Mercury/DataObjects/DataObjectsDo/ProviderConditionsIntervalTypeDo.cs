/*
 * Writes and reads rows of the provider conditions interval type table through Oracle stored
 * procedures, and returns every outcome in an OperationResult instead of throwing. Save runs the
 * add procedure inside a Transaction owned by the caller and hands back the id that the procedure
 * leaves in its in-out parameter. The three List overloads all end in the five-argument one, which
 * opens its own database from a ConnectionInfo, calls the select procedure and returns a data
 * table, sorted and paged only when asked. Both methods read the status and message outputs at
 * positions 1 and 2 of the parameter list, so the order in which parameters are added is fixed.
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
	/// Operations over table ProviderConditionsIntervalType.
	/// </summary>
	public static class ProviderConditionsIntervalTypeDo
	{
		/// <summary>
		/// Save operation.
		/// </summary>
		/// <param name="pValues">DataFieldCollection</param>
		/// <param name="pTransaction">Transaction</param>
		/// <returns>OperationResult</returns>
		public static OperationResult Save(DataFieldCollection pValues, Transaction pTransaction)
		{
			// The result carries the table and class names; when IsValid is already false, the
			// procedure is never called and this object is returned as it is.
			OperationResult vDataOperationResult = new OperationResult(ProviderConditionsIntervalTypeTd.TableName, "ProviderConditionsIntervalTypeDo");
			IDataParameter vParam;
			List<IDataParameter> vParams = new List<IDataParameter>();
			SqlQuery vDo = null;

			if (vDataOperationResult.IsValid)
			{
				try
				{
					// Runs in the caller's transaction, so commit or rollback stays with the
					// caller; the name passed is the stored procedure to call.
					vDo = new SqlQuery(pTransaction, "WADM_ADD_PROVIDERCONDINTERTYPE");
					vParam = vDo.DataBase.CreateParameter();
					((OracleParameter)vParam).OracleType = OracleType.UInt32;
					vParam.ParameterName = "P_PROC_VERSION";
					vParam.Direction = ParameterDirection.Input;
					// A fixed version value sent on every call, the same one List sends.
					vParam.Value = "12001";
					vParams.Add(vParam);

					vParam = vDo.DataBase.CreateParameter();
					((OracleParameter)vParam).OracleType = OracleType.UInt32;
					// Index 1 in the list; the status check after the call reads it by position.
					vParam.ParameterName = "P_RESULT";
					vParam.Direction = ParameterDirection.Output;
					vParam.Value = 0;
					vParams.Add(vParam);

					vParam = vDo.DataBase.CreateParameter();
					((OracleParameter)vParam).OracleType = OracleType.VarChar;
					((OracleParameter)vParam).Size = 200;
					// Index 2; Size 200 sets the length of the buffer the procedure's message
					// comes back in.
					vParam.ParameterName = "P_RESULT_MSG";
					vParam.Direction = ParameterDirection.Output;
					vParam.Value = string.Empty;
					vParams.Add(vParam);

					vParam = vDo.DataBase.CreateParameter();
					((OracleParameter)vParam).OracleType = OracleType.UInt32;
					vParam.ParameterName = "P_PCIT_ID";
					// Index 3, in both directions: DBNull is sent when the key is absent, and
					// whatever the procedure writes back is what Save returns on success.
					vParam.Direction = ParameterDirection.InputOutput;
					if (pValues.ContainsKey(ProviderConditionsIntervalTypeTd._PCIT_ID))
						vParam.Value = pValues[ProviderConditionsIntervalTypeTd._PCIT_ID].DBToDecimal();
					else
						vParam.Value = DBNull.Value;
					vParams.Add(vParam);

					vParam = vDo.DataBase.CreateParameter();
					((OracleParameter)vParam).OracleType = OracleType.VarChar;
					vParam.ParameterName = "P_PCIT_DESCRIPTION";
					vParam.Direction = ParameterDirection.Input;
					// Fields absent from pValues are sent to the procedure as DBNull rather than
					// skipped, so every procedure argument is always bound; present values are
					// passed as their ToString text.
					if (pValues.ContainsKey(ProviderConditionsIntervalTypeTd._PCIT_DESCRIPTION))
						vParam.Value = pValues[ProviderConditionsIntervalTypeTd._PCIT_DESCRIPTION].ToString();
					else
						vParam.Value = DBNull.Value;
					vParams.Add(vParam);

					vParam = vDo.DataBase.CreateParameter();
					((OracleParameter)vParam).OracleType = OracleType.VarChar;
					vParam.ParameterName = "P_PCIT_LABEL";
					vParam.Direction = ParameterDirection.Input;
					if (pValues.ContainsKey(ProviderConditionsIntervalTypeTd._PCIT_LABEL))
						vParam.Value = pValues[ProviderConditionsIntervalTypeTd._PCIT_LABEL].ToString();
					else
						vParam.Value = DBNull.Value;
					vParams.Add(vParam);

					vParam = vDo.DataBase.CreateParameter();
					((OracleParameter)vParam).OracleType = OracleType.VarChar;
					vParam.ParameterName = "P_PCIT_FORMAT";
					vParam.Direction = ParameterDirection.Input;
					if (pValues.ContainsKey(ProviderConditionsIntervalTypeTd._PCIT_FORMAT))
						vParam.Value = pValues[ProviderConditionsIntervalTypeTd._PCIT_FORMAT].ToString();
					else
						vParam.Value = DBNull.Value;
					vParams.Add(vParam);

					// Parameters are attached only after all are built; the indexes 1, 2 and 3
					// used below rely on this exact order.
					vDo.Parameters.AddRange(vParams);
					vDo.ExecuteNonQueryProc();
					// Any status other than "0" counts as failure: the message becomes an error
					// and ReturnObject is not set. On "0" the in-out id is returned, so status 0
					// with id 57 written back yields ReturnObject 57.
					if (vDo.Parameters[1].Value.ToString() != "0")
						vDataOperationResult.AddErrorMessage(vDo.Parameters[2].Value.ToString());
					else
						vDataOperationResult.ReturnObject = vDo.Parameters[3].Value;
				}
				catch (Exception e)
				{
					// Database and conversion errors are not rethrown; callers must check
					// OperationException as well as the error messages.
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
			// An empty sort, page 0 and row count 0 send the call down the unpaged branch of the
			// full overload.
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
			// A non-zero page or row count takes the full overload's sorted/paged branch even
			// though the sort text is empty; for example, page 2 with 20 rows ends in
			// ExecuteDataTableProc("", 2, 20).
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
			// Unlike Save, this result gets no table name and has no IsValid gate, so the
			// procedure is always attempted.
			OperationResult vDataOperationResult = new OperationResult();
			List<IDataParameter> vParams = new List<IDataParameter>();
			int _P_RESULT = 0;
			string _P_RESULT_MSG = string.Empty;
			Data _P_CUR = null;
			// Created before the try, so a failure here reaches the caller instead of landing in
			// OperationException.
			DataBase vDbExtended = Instance.CreateDatabase(pConnInfo);

			try
			{
				SqlQuery vDO = new SqlQuery(vDbExtended, "WADM_SEL_PROVIDERCONDINTERTYPE");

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

				IDataParameter vParamPCIT_ID = vDO.DataBase.CreateParameter();
				((OracleParameter)vParamPCIT_ID).OracleType = OracleType.UInt32;
				vParamPCIT_ID.ParameterName = "P_PCIT_ID";
				vParamPCIT_ID.Direction = ParameterDirection.Input;
				// Only the id key of pFieldValues is used as a filter; without it DBNull is sent,
				// and other keys are ignored.
				if (pFieldValues.ContainsKey(ProviderConditionsIntervalTypeTd._PCIT_ID))
					vParamPCIT_ID.Value = pFieldValues[ProviderConditionsIntervalTypeTd._PCIT_ID].DBToDecimal();
				else
					vParamPCIT_ID.Value = DBNull.Value;
				vParams.Add(vParamPCIT_ID);

				IDataParameter vParamCUR = vDO.DataBase.CreateParameter();
				((OracleParameter)vParamCUR).OracleType = OracleType.Cursor;
				vParamCUR.ParameterName = "P_CUR";
				vParamCUR.Direction = ParameterDirection.Output;
				vParamCUR.Value = _P_CUR;
				vParams.Add(vParamCUR);


				vDO.Parameters.AddRange(vParams);

				// Only all three defaults together (empty sort, page 0 and row count 0) pick the
				// plain call; setting any one of them picks the sorted/paged call.
				if (string.IsNullOrEmpty(pSortExpression) && pPage == 0 && pRowCount == 0)
					vDataOperationResult.ReturnObject = vDO.ExecuteDataTableProc();
				else
					vDataOperationResult.ReturnObject = vDO.ExecuteDataTableProc(pSortExpression, pPage, pRowCount);

				// Read after the table has been fetched, so ReturnObject is already set when an
				// error is added; here only a status of exactly "1" adds an error, while Save
				// treats any non-zero status as failure.
				if (vDO.Parameters[1].Value.ToString() == "1")
					vDataOperationResult.AddErrorMessage(vDO.Parameters[2].Value.ToString());
			}
			catch (Exception e)
			{
				vDataOperationResult.OperationException = new SerializableException(e);
			}

			return vDataOperationResult;
		}
	}
}
