/*
 * Runs WADM_SEL_PERIODUSETYPES with no filters and returns its cursor as a DataTable inside an
 * OperationResult, using the same version, result and message parameter layout as the other data
 * objects.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Data.OracleClient;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
	public static class PeriodUseTypesDo
	{
		#region List
		public static OperationResult List(ConnectionInfo pConnInfo)
		{
			OperationResult lOpResult = new OperationResult();
			IDataParameter lParam;
			List<IDataParameter> lParameters = new List<IDataParameter>();
			DataTable lData = null;
			DataBase lDataBase;

			// The database is created outside the try, so a connection failure is thrown rather
			// than recorded in the result.
			lDataBase = Instance.CreateDatabase(pConnInfo);

			try
			{
				SqlQuery lQuery = new SqlQuery(lDataBase, "WADM_SEL_PERIODUSETYPES");

				lParam = lQuery.DataBase.CreateParameter();
				((OracleParameter)lParam).OracleType = OracleType.UInt32;
				lParam.ParameterName = "P_PROC_VERSION";
				lParam.Direction = ParameterDirection.Input;
				lParam.Value = "11001";
				lParameters.Add(lParam);

				lParam = lQuery.DataBase.CreateParameter();
				((OracleParameter)lParam).OracleType = OracleType.UInt32;
				lParam.ParameterName = "P_RESULT";
				lParam.Direction = ParameterDirection.Output;
				lParam.Value = 0;
				lParameters.Add(lParam);

				lParam = lQuery.DataBase.CreateParameter();
				((OracleParameter)lParam).OracleType = OracleType.VarChar;
				((OracleParameter)lParam).Size = 1000;
				lParam.ParameterName = "P_RESULT_MSG";
				lParam.Direction = ParameterDirection.Output;
				lParam.Value = string.Empty;
				lParameters.Add(lParam);

				lParam = lQuery.DataBase.CreateParameter();
				((OracleParameter)lParam).OracleType = OracleType.Cursor;
				lParam.ParameterName = "P_CUR";
				lParam.Direction = ParameterDirection.Output;
				// lData is null here; the rows come from the return value of ExecuteDataTableProc.
				lParam.Value = lData;
				lParameters.Add(lParam);

				lQuery.Parameters.AddRange(lParameters);

				lData = lQuery.ExecuteDataTableProc();

				lOpResult.ReturnObject = lData;

				// Only a result of "1" adds the message; the table is already in ReturnObject, so
				// both can be present.
				if (lQuery.Parameters[1].Value.ToString() == "1")
				{
					lOpResult.AddErrorMessage(lQuery.Parameters[2].Value.ToString());
				}
			}
			catch (Exception ex)
			{
				lOpResult.OperationException = new SerializableException(ex);
			}

			return lOpResult;
		}
		#endregion

	}
}
