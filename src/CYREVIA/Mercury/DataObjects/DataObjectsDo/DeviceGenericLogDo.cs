/*
 * Runs the stored procedure WADM_SEL_DEVICEGENERICLOG and hands back its rows as a data table
 * inside an OperationResult. The caller passes optional filter values keyed by DeviceGenericLogTd
 * column names. Each key that is present becomes a typed input parameter, and each absent key
 * becomes a database null. The procedure reports its own status through two output parameters,
 * which are read after execution and turned into an error message when the status is not zero.
 * Failures while building parameters or executing are stored on the result instead of being
 * thrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects.DataObjectsDo
{
	public class DeviceGenericLogDo
	{
		/// <summary>
		/// Passing page 0 and row count 0 sends the call down the unpaged branch of the full
		/// overload, so every row the procedure returns is kept.
		/// </summary>
		public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues)
		{
			return List(pConnInfo, pFilterValues, 0, 0);
		}


		/// <summary>
		/// List records from table.
		/// </summary>
		/// <param name="pConnInfo">Connection info object, with username and password strings.</param>
		/// <param name="pFilterValues">Values what will used on where conditions. (not null)</param>
		/// <param name="pPage">Página que deseja visualizar.</param>
		/// <param name="pRowCount">Número de linhas que deseja exibir.</param>
		/// <returns>A consistent operation result. The ReturnObject contains the datatable.</returns>
		public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues,
			int pPage, int pRowCount)
		{
			// Callers check this object for errors or an exception instead of catching them,
			// because the try block below stores failures here.
			OperationResult vResult = new OperationResult();
			List<IDataParameter> vParamList = new List<IDataParameter>();
			// Created outside the try block, so an exception raised while creating the database
			// propagates to the caller rather than landing in OperationException.
			DataBase vDataBase = Instance.CreateDatabase(pConnInfo);

			try
			{
				SqlQuery vQuery = new SqlQuery(vDataBase, "WADM_SEL_DEVICEGENERICLOG");


				// Fixed input sent on every call, whatever filters are given.
				IDataParameter vParamResult = vQuery.DataBase.CreateParameter();
				((OracleParameter)vParamResult).OracleType = OracleType.Number;
				vParamResult.ParameterName = "P_PROC_VERSION";
				vParamResult.Direction = ParameterDirection.Input;
				vParamResult.Value = "15001";
				vParamList.Add(vParamResult);


				// Status output, added second so it sits at index 1 of the parameter list; the
				// check after execution reads it by that position, so adding parameters before it
				// would break that check.
				vParamResult = vQuery.DataBase.CreateParameter();
				((OracleParameter)vParamResult).OracleType = OracleType.Number;
				vParamResult.ParameterName = "P_RESULT";
				vParamResult.Direction = ParameterDirection.Output;
				vParamResult.Value = 0;
				vParamList.Add(vParamResult);

				// Message output at index 2; an output VarChar needs a Size so the provider can
				// reserve room for the returned text, here up to 1000 characters.
				vParamResult = vQuery.DataBase.CreateParameter();
				((OracleParameter)vParamResult).OracleType = OracleType.VarChar;
				((OracleParameter)vParamResult).Size = 1000;
				vParamResult.ParameterName = "P_RESULT_MSG";
				vParamResult.Direction = ParameterDirection.Output;
				vParamResult.Value = string.Empty;
				vParamList.Add(vParamResult);


				// Optional filter pattern used for each input from here on: a present key is
				// converted and bound, and a missing key is bound as DBNull. For example, if only
				// _VEH_ID is supplied, P_VEH_ID carries that number and the other filter inputs
				// carry null.
				vParamResult = vQuery.DataBase.CreateParameter();
				((OracleParameter)vParamResult).OracleType = OracleType.Number;
				vParamResult.ParameterName = "P_TP_ID";
				vParamResult.Direction = ParameterDirection.Input;
				if (pFilterValues.ContainsKey(DeviceGenericLogTd._TP_ID))
					vParamResult.Value = pFilterValues[DeviceGenericLogTd._TP_ID].DBToDecimal();
				else
					vParamResult.Value = DBNull.Value;
				vParamList.Add(vParamResult);

				vParamResult = vQuery.DataBase.CreateParameter();
				((OracleParameter)vParamResult).OracleType = OracleType.Number;
				vParamResult.ParameterName = "P_VEH_ID";
				vParamResult.Direction = ParameterDirection.Input;
				if (pFilterValues.ContainsKey(DeviceGenericLogTd._VEH_ID))
					vParamResult.Value = pFilterValues[DeviceGenericLogTd._VEH_ID].DBToDecimal();
				else
					vParamResult.Value = DBNull.Value;
				vParamList.Add(vParamResult);

				vParamResult = vQuery.DataBase.CreateParameter();
				((OracleParameter)vParamResult).OracleType = OracleType.Number;
				vParamResult.ParameterName = "P_ISS_ID";
				vParamResult.Direction = ParameterDirection.Input;
				if (pFilterValues.ContainsKey(DeviceGenericLogTd._ISS_ID))
					vParamResult.Value = pFilterValues[DeviceGenericLogTd._ISS_ID].DBToDecimal();
				else
					vParamResult.Value = DBNull.Value;
				vParamList.Add(vParamResult);

				vParamResult = vQuery.DataBase.CreateParameter();
				((OracleParameter)vParamResult).OracleType = OracleType.Number;
				vParamResult.ParameterName = "P_CD_ID";
				vParamResult.Direction = ParameterDirection.Input;
				if (pFilterValues.ContainsKey(DeviceGenericLogTd._CD_ID))
					vParamResult.Value = pFilterValues[DeviceGenericLogTd._CD_ID].DBToDecimal();
				else
					vParamResult.Value = DBNull.Value;
				vParamList.Add(vParamResult);

				vParamResult = vQuery.DataBase.CreateParameter();
				((OracleParameter)vParamResult).OracleType = OracleType.Number;
				// The card serial number filter is converted to decimal like the id filters,
				// because the parameter is typed as Number.
				vParamResult.ParameterName = "P_CRD_SNR";
				vParamResult.Direction = ParameterDirection.Input;
				if (pFilterValues.ContainsKey(DeviceGenericLogTd._CRD_SNR))
					vParamResult.Value = pFilterValues[DeviceGenericLogTd._CRD_SNR].DBToDecimal();
				else
					vParamResult.Value = DBNull.Value;
				vParamList.Add(vParamResult);
				
				vParamResult = vQuery.DataBase.CreateParameter();
				((OracleParameter)vParamResult).OracleType = OracleType.Number;
				vParamResult.ParameterName = "P_APP_ID";
				vParamResult.Direction = ParameterDirection.Input;
				if (pFilterValues.ContainsKey(DeviceGenericLogTd._APP_ID))
					vParamResult.Value = pFilterValues[DeviceGenericLogTd._APP_ID].DBToDecimal();
				else
					vParamResult.Value = DBNull.Value;
				vParamList.Add(vParamResult);
				
				// The date range bounds use DBToDateTime, so a caller can give just one bound and
				// leave the other null.
				vParamResult = vQuery.DataBase.CreateParameter();
				((OracleParameter)vParamResult).OracleType = OracleType.DateTime;
				vParamResult.ParameterName = "P_STARTDATE";
				vParamResult.Direction = ParameterDirection.Input;
				if (pFilterValues.ContainsKey(DeviceGenericLogTd._STARTDATE))
					vParamResult.Value = pFilterValues[DeviceGenericLogTd._STARTDATE].DBToDateTime();
				else
					vParamResult.Value = DBNull.Value;
				vParamList.Add(vParamResult);
				
				vParamResult = vQuery.DataBase.CreateParameter();
				((OracleParameter)vParamResult).OracleType = OracleType.DateTime;
				vParamResult.ParameterName = "P_ENDDATE";
				vParamResult.Direction = ParameterDirection.Input;
				if (pFilterValues.ContainsKey(DeviceGenericLogTd._ENDDATE))
					vParamResult.Value = pFilterValues[DeviceGenericLogTd._ENDDATE].DBToDateTime();
				else
					vParamResult.Value = DBNull.Value;
				vParamList.Add(vParamResult);

				// Output cursor with no value assigned; the procedure fills it.
				vParamResult = vQuery.DataBase.CreateParameter();
				((OracleParameter)vParamResult).OracleType = OracleType.Cursor;
				vParamResult.ParameterName = "P_CUR";
				vParamResult.Direction = ParameterDirection.Output;
				vParamList.Add(vParamResult);

				// The parameters are attached in list order, which is the order the index reads
				// below rely on.
				vQuery.Parameters.AddRange(vParamList);

				// Paging is skipped only when both page and row count are zero; page 0 with a row
				// count of 20, for example, still takes the paged overload.
				if (pPage == 0 && pRowCount == 0)
					vResult.ReturnObject = vQuery.ExecuteDataTableProc();
				else
					vResult.ReturnObject = vQuery.ExecuteDataTableProc(pPage, pRowCount);

				// A table can still be returned when the status is not zero, so callers should
				// check for error messages as well as reading ReturnObject.
				if (vQuery.Parameters[1].Value.ToString() != "0")
					vResult.AddErrorMessage(vQuery.Parameters[2].Value.ToString());
			}
			catch (Exception ex)
			{
                // Any failure in building or executing the query is wrapped here, so the method
                // returns normally with the exception attached.
                vResult.OperationException = new SerializableException(ex);
			}
			return vResult;
		}
	}
}
