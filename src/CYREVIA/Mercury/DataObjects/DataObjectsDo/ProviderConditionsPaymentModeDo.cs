/*
 * Saves and lists rows of the provider conditions payment mode table by calling Oracle stored
 * procedures; it never throws, and reports errors and exceptions inside an OperationResult. Save
 * binds an id and a description to the add procedure within the caller's Transaction and returns
 * the id value the procedure writes back. Every List overload ends in the five-argument form,
 * which creates a database from the ConnectionInfo, runs the select procedure filtered by id and
 * returns its rows as a table. Status and message are read back by list position, 1 and 2, so the
 * parameter order must stay as written.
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
	/// Operations over table ProviderConditionsPaymentMode.
	/// </summary>
	public static class ProviderConditionsPaymentModeDo
	{
		/// <summary>
		/// Save operation.
		/// </summary>
		/// <param name="pValues">DataFieldCollection</param>
		/// <param name="pTransaction">Transaction</param>
		/// <returns>OperationResult</returns>
		public static OperationResult Save(DataFieldCollection pValues, Transaction pTransaction)
		{
			// If IsValid is false on creation, the try block is skipped and the result comes back
			// without any database call.
			OperationResult vDataOperationResult = new OperationResult(ProviderConditionsPaymentModeTd.TableName, "ProviderConditionsPaymentModeDo");
			IDataParameter vParam;
			List<IDataParameter> vParams = new List<IDataParameter>();
			SqlQuery vDo = null;

			if (vDataOperationResult.IsValid)
			{
				try
				{
					// Bound to the caller's transaction; this method neither commits nor rolls
					// back.
					vDo = new SqlQuery(pTransaction, "WADM_ADD_PROVIDERCONDPAYMODE");
					vParam = vDo.DataBase.CreateParameter();
					((OracleParameter)vParam).OracleType = OracleType.UInt32;
					vParam.ParameterName = "P_PROC_VERSION";
					vParam.Direction = ParameterDirection.Input;
					vParam.Value = "12001";
					vParams.Add(vParam);

					vParam = vDo.DataBase.CreateParameter();
					((OracleParameter)vParam).OracleType = OracleType.UInt32;
					// Position 1: the result status set by the procedure, read after execution.
					vParam.ParameterName = "P_RESULT";
					vParam.Direction = ParameterDirection.Output;
					vParam.Value = 0;
					vParams.Add(vParam);

					vParam = vDo.DataBase.CreateParameter();
					((OracleParameter)vParam).OracleType = OracleType.VarChar;
					((OracleParameter)vParam).Size = 200;
					// Position 2: the output message text, in a 200-character buffer.
					vParam.ParameterName = "P_RESULT_MSG";
					vParam.Direction = ParameterDirection.Output;
					vParam.Value = string.Empty;
					vParams.Add(vParam);

					vParam = vDo.DataBase.CreateParameter();
					((OracleParameter)vParam).OracleType = OracleType.UInt32;
					vParam.ParameterName = "P_PCPM_ID";
					// Position 3, in and out: an absent id key sends DBNull, and on success the
					// value the procedure leaves here becomes ReturnObject.
					vParam.Direction = ParameterDirection.InputOutput;
					if (pValues.ContainsKey(ProviderConditionsPaymentModeTd._PCPM_ID))
						vParam.Value = pValues[ProviderConditionsPaymentModeTd._PCPM_ID].DBToDecimal();
					else
						vParam.Value = DBNull.Value;
					vParams.Add(vParam);

					vParam = vDo.DataBase.CreateParameter();
					((OracleParameter)vParam).OracleType = OracleType.VarChar;
					vParam.ParameterName = "P_PCPM_DESCRIPTION";
					vParam.Direction = ParameterDirection.Input;
					// A missing description is sent as DBNull; a present one is sent as its
					// ToString text.
					if (pValues.ContainsKey(ProviderConditionsPaymentModeTd._PCPM_DESCRIPTION))
						vParam.Value = pValues[ProviderConditionsPaymentModeTd._PCPM_DESCRIPTION].ToString();
					else
						vParam.Value = DBNull.Value;
					vParams.Add(vParam);

					vDo.Parameters.AddRange(vParams);
					vDo.ExecuteNonQueryProc();
					// A status other than "0" records P_RESULT_MSG as an error and does not set
					// ReturnObject; only "0" returns the id.
					if (vDo.Parameters[1].Value.ToString() != "0")
						vDataOperationResult.AddErrorMessage(vDo.Parameters[2].Value.ToString());
					else
						vDataOperationResult.ReturnObject = vDo.Parameters[3].Value;
				}
				catch (Exception e)
				{
					// Exceptions are stored in OperationException and never rethrown.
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
			// The defaults (empty sort, page 0, 0 rows) lead to the unpaged call below.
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
			// Any non-zero page or row count routes to the paged execution with an empty sort
			// text.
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
			OperationResult vDataOperationResult = new OperationResult();
			List<IDataParameter> vParams = new List<IDataParameter>();
			int _P_RESULT = 0;
			string _P_RESULT_MSG = string.Empty;
			Data _P_CUR = null;
			// Outside the try, so an exception while opening this database reaches the caller
			// directly.
			DataBase vDbExtended = Instance.CreateDatabase(pConnInfo);

			try
			{
				SqlQuery vDO = new SqlQuery(vDbExtended, "WADM_SEL_PROVIDERCONDPAYMODE");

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

				IDataParameter vParamPCPM_ID = vDO.DataBase.CreateParameter();
				((OracleParameter)vParamPCPM_ID).OracleType = OracleType.UInt32;
				vParamPCPM_ID.ParameterName = "P_PCPM_ID";
				vParamPCPM_ID.Direction = ParameterDirection.Input;
				// The id is the only filter taken from pFieldValues; DBNull is sent when it is
				// absent.
				if (pFieldValues.ContainsKey(ProviderConditionsPaymentModeTd._PCPM_ID))
					vParamPCPM_ID.Value = pFieldValues[ProviderConditionsPaymentModeTd._PCPM_ID].DBToDecimal();
				else
					vParamPCPM_ID.Value = DBNull.Value;
				vParams.Add(vParamPCPM_ID);

				IDataParameter vParamCUR = vDO.DataBase.CreateParameter();
				((OracleParameter)vParamCUR).OracleType = OracleType.Cursor;
				vParamCUR.ParameterName = "P_CUR";
				vParamCUR.Direction = ParameterDirection.Output;
				vParamCUR.Value = _P_CUR;
				vParams.Add(vParamCUR);


				vDO.Parameters.AddRange(vParams);

				// For example, ("", 0, 0) calls ExecuteDataTableProc() with no arguments, while
				// ("", 1, 50), or a sort text with 0 and 0, calls the three-argument form.
				if (string.IsNullOrEmpty(pSortExpression) && pPage == 0 && pRowCount == 0)
					vDataOperationResult.ReturnObject = vDO.ExecuteDataTableProc();
				else
					vDataOperationResult.ReturnObject = vDO.ExecuteDataTableProc(pSortExpression, pPage, pRowCount);

				// Checked after the rows are fetched: a status of "1" adds the message but keeps
				// the table in ReturnObject, and other non-zero values add nothing.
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
