/*
 * Wraps three Oracle stored procedures for records that link an application, an ISS_ID and a
 * VA_ID: insert, delete and list. Insert and Delete run inside the caller's Transaction. Each
 * first validates the field collection, then builds a parameter list with three technical
 * parameters in front (procedure version, result code, result message), then the key values. After
 * the call, the returned code becomes either an error message or a success message on the
 * OperationResult. List opens its own DataBase from connection info, adds an output cursor, and
 * hands back the rows as a DataTable in ReturnObject. All three catch exceptions into
 * OperationException instead of throwing, so callers must inspect the returned result rather than
 * rely on try/catch.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Data.OracleClient;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects {

	/// <summary>
	/// Stateless set of static operations. Every call builds its own SqlQuery and parameter list,
	/// so nothing is shared between calls.
	/// </summary>
	public static class AppsXValidatorActionsDo {

		/// <summary>
		/// Runs the required-field checks only when type conversion succeeded, so a badly typed
		/// value reports a conversion problem rather than a missing field. An insert needs all
		/// three keys: APP_ID, ISS_ID and VA_ID.
		/// </summary>
		private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult) {
			GenericDataObject.ValidateConversion(pValues, pResult);
			if (pResult.IsValid) {

#region BTI:: REQ
 
						GenericDataObject.ValidateRequired(TableDefinitions.ApplicationXValidatorActionTd._APP_ID, pValues, pResult);
					
						GenericDataObject.ValidateRequired(TableDefinitions.ApplicationXValidatorActionTd._ISS_ID, pValues, pResult);
					
						GenericDataObject.ValidateRequired(TableDefinitions.ApplicationXValidatorActionTd._VA_ID, pValues, pResult);
					
#endregion BTI:: REQ
			}
		}

		/// <summary>
		/// A delete needs only APP_ID and ISS_ID, which matches the two key parameters that Delete
		/// sends; VA_ID is neither checked nor passed.
		/// </summary>
		private static void ValidateDelete(DataFieldCollection pValues, OperationResult pResult) {
			GenericDataObject.ValidateConversion(pValues, pResult);
			if (pResult.IsValid) {

#region BTI:: REQ
 
						GenericDataObject.ValidateRequired(TableDefinitions.ApplicationXValidatorActionTd._APP_ID, pValues, pResult);
					
						GenericDataObject.ValidateRequired(TableDefinitions.ApplicationXValidatorActionTd._ISS_ID, pValues, pResult);
					#endregion BTI:: REQ
			}
		}


		/// <summary>
		/// Deletes the link row through DEL_APPSXVALIDATORACTIONS within the supplied transaction.
		/// Committing or rolling back is left to whoever owns pTransaction.
		/// </summary>
		public static OperationResult Delete(Transaction pTransaction, DataFieldCollection pFieldValues) {
			OperationResult vResult = new OperationResult();
			List<IDataParameter> operationParams = new List<IDataParameter>();
			try {
				// If validation fails, the procedure is never called and vResult carries only the
				// validators' messages.
				ValidateDelete(pFieldValues, vResult);
				if (vResult.IsValid) {
					// The SqlQuery is bound to the caller's transaction, so the delete joins
					// whatever unit of work is already open.
					var mSqlQuery = new SqlQuery(pTransaction, "DEL_APPSXVALIDATORACTIONS");
					//-- PV
					/// <summary>
					/// Parámetro que determina la versión del procedimiento PL
					/// </summary>
					#region Param. Tecnico - P_PROC_VERSION
					var cmdParam = mSqlQuery.DataBase.CreateParameter();
					((OracleParameter)cmdParam).OracleType = OracleType.UInt32;
					// The version is sent as the number 11001 with an unsigned 32-bit Oracle type.
					cmdParam.ParameterName = "P_PROC_VERSION";
					cmdParam.Direction = ParameterDirection.Input;
					cmdParam.Value = 11001;

					operationParams.Add(cmdParam);
					#endregion Param. Tecnico - P_PROC_VERSION 
					//-- RV
					/// <summary>
					/// Parametro numerico de salida que indica si el procedimiento funciono correctamente
					/// </summary>
					#region Param. Tecnico - P_RESULT
					cmdParam = mSqlQuery.DataBase.CreateParameter();
					((OracleParameter)cmdParam).OracleType = OracleType.Int32;
					cmdParam.ParameterName = "P_RESULT";
					cmdParam.Direction = ParameterDirection.Output;
					cmdParam.Value = default(int);

					operationParams.Add(cmdParam);
					#endregion Param. Tecnico - P_RESULT 
					//-- RV
					/// <summary>
					/// Parametro alfanumerico de salida que contiene el mensaje de error si es que hubo.
					/// </summary>
					#region Param. Tecnico - P_RESULT_MSG
					cmdParam = mSqlQuery.DataBase.CreateParameter();
					((OracleParameter)cmdParam).OracleType = OracleType.VarChar;
					((OracleParameter)cmdParam).Size = 1000;
					// The output VarChar is given a Size of 1000, which sets how many characters
					// of the procedure's message can come back.
					cmdParam.ParameterName = "P_RESULT_MSG";
					cmdParam.Direction = ParameterDirection.Output;
					cmdParam.Value = String.Empty;

					operationParams.Add(cmdParam);
					#endregion Param. Tecnico - P_RESULT_MSG

#region REQUEST

#region BTI:: PARAM OPEN
					
					#region Param.Pv -- Param Adapter: P_APP_ID
					cmdParam = mSqlQuery.DataBase.CreateParameter();
					((OracleParameter)cmdParam).OracleType = OracleType.UInt32;
					cmdParam.ParameterName = "P_APP_ID";
					cmdParam.Direction = ParameterDirection.Input;
					// The stored value is converted with DBToDecimal before binding; if the key is
					// absent, database NULL is sent instead.
					if(pFieldValues.ContainsKey(TableDefinitions.ApplicationXValidatorActionTd._APP_ID))
						cmdParam.Value = pFieldValues[TableDefinitions.ApplicationXValidatorActionTd._APP_ID].DBToDecimal();
					else
						cmdParam.Value = System.DBNull.Value;

					operationParams.Add(cmdParam);
					#endregion Param.Pv -- Param Adapter: P_APP_ID
				
					#region Param.Pv -- Param Adapter: P_ISS_ID
					cmdParam = mSqlQuery.DataBase.CreateParameter();
					((OracleParameter)cmdParam).OracleType = OracleType.UInt32;
					cmdParam.ParameterName = "P_ISS_ID";
					cmdParam.Direction = ParameterDirection.Input;
					if(pFieldValues.ContainsKey(TableDefinitions.ApplicationXValidatorActionTd._ISS_ID))
						cmdParam.Value = pFieldValues[TableDefinitions.ApplicationXValidatorActionTd._ISS_ID].DBToDecimal();
					else
						cmdParam.Value = System.DBNull.Value;

					operationParams.Add(cmdParam);
					#endregion Param.Pv -- Param Adapter: P_ISS_ID
				
#endregion BTI:: PARAM OPEN

#endregion REQUEST
					// The checks below read Parameters[1] and Parameters[2] by position. P_RESULT
					// and P_RESULT_MSG must therefore stay second and third in this list, or the
					// wrong values will be inspected.
					mSqlQuery.Parameters.AddRange(operationParams);

					mSqlQuery.ExecuteNonQueryProc();

					// Any code other than "0" counts as failure. For example, P_RESULT = 5 adds
					// the text of P_RESULT_MSG as an error; 0 adds the DELETE_SUCCESFULLY
					// operation message.
					if (mSqlQuery.Parameters[1].Value.ToString() != "0")
						vResult.AddErrorMessage(mSqlQuery.Parameters[2].Value.ToString());
					else
						vResult.AddOperationMessage("DELETE_SUCCESFULLY");
				}
			} catch (Exception ex) {
				// The exception is wrapped in SerializableException, and messages added before the
				// failure stay on vResult.
				vResult.OperationException = new SerializableException(ex);
			}
			return vResult;
		}
		/// <summary>
		/// Inserts a link row through INS_APPSXVALIDATORACTIONS within the caller's transaction. It
		/// follows the same validate, build, execute and check sequence as Delete, but sends three
		/// keys.
		/// </summary>
		public static OperationResult Insert(Transaction pTransaction, DataFieldCollection pFieldValues) {
			OperationResult vResult = new OperationResult();
			List<IDataParameter> operationParams = new List<IDataParameter>();
			try {
				// ValidateInsert requires all three keys, so a record missing VA_ID never reaches
				// the database.
				ValidateInsert(pFieldValues, vResult);
				if (vResult.IsValid) {
					var mSqlQuery = new SqlQuery(pTransaction, "INS_APPSXVALIDATORACTIONS");
					//-- PV
					/// <summary>
					/// Parámetro que determina la versión del procedimiento PL
					/// </summary>
					#region Param. Tecnico - P_PROC_VERSION
					var cmdParam = mSqlQuery.DataBase.CreateParameter();
					((OracleParameter)cmdParam).OracleType = OracleType.UInt32;
					cmdParam.ParameterName = "P_PROC_VERSION";
					cmdParam.Direction = ParameterDirection.Input;
					cmdParam.Value = 11001;

					operationParams.Add(cmdParam);
					#endregion Param. Tecnico - P_PROC_VERSION 
					//-- RV
					/// <summary>
					/// Parametro numerico de salida que indica si el procedimiento funciono correctamente
					/// </summary>
					#region Param. Tecnico - P_RESULT
					cmdParam = mSqlQuery.DataBase.CreateParameter();
					((OracleParameter)cmdParam).OracleType = OracleType.Int32;
					cmdParam.ParameterName = "P_RESULT";
					cmdParam.Direction = ParameterDirection.Output;
					cmdParam.Value = default(int);

					operationParams.Add(cmdParam);
					#endregion Param. Tecnico - P_RESULT 
					//-- RV
					/// <summary>
					/// Parametro alfanumerico de salida que contiene el mensaje de error si es que hubo.
					/// </summary>
					#region Param. Tecnico - P_RESULT_MSG
					cmdParam = mSqlQuery.DataBase.CreateParameter();
					((OracleParameter)cmdParam).OracleType = OracleType.VarChar;
					((OracleParameter)cmdParam).Size = 1000;
					cmdParam.ParameterName = "P_RESULT_MSG";
					cmdParam.Direction = ParameterDirection.Output;
					cmdParam.Value = String.Empty;

					operationParams.Add(cmdParam);
					#endregion Param. Tecnico - P_RESULT_MSG

#region REQUEST

#region BTI:: PARAM OPEN
					
					#region Param.Pv -- Param Adapter: P_ISS_ID
					// The key parameters here are added in the order ISS_ID, APP_ID, VA_ID, which
					// differs from Delete's order. The positional result checks depend only on the
					// first three technical parameters.
					cmdParam = mSqlQuery.DataBase.CreateParameter();
					((OracleParameter)cmdParam).OracleType = OracleType.UInt32;
					cmdParam.ParameterName = "P_ISS_ID";
					cmdParam.Direction = ParameterDirection.Input;
					if(pFieldValues.ContainsKey(TableDefinitions.ApplicationXValidatorActionTd._ISS_ID))
						cmdParam.Value = pFieldValues[TableDefinitions.ApplicationXValidatorActionTd._ISS_ID].DBToDecimal();
					else
						cmdParam.Value = System.DBNull.Value;

					operationParams.Add(cmdParam);
					#endregion Param.Pv -- Param Adapter: P_ISS_ID
				
					#region Param.Pv -- Param Adapter: P_APP_ID
					cmdParam = mSqlQuery.DataBase.CreateParameter();
					((OracleParameter)cmdParam).OracleType = OracleType.UInt32;
					cmdParam.ParameterName = "P_APP_ID";
					cmdParam.Direction = ParameterDirection.Input;
					if(pFieldValues.ContainsKey(TableDefinitions.ApplicationXValidatorActionTd._APP_ID))
						cmdParam.Value = pFieldValues[TableDefinitions.ApplicationXValidatorActionTd._APP_ID].DBToDecimal();
					else
						cmdParam.Value = System.DBNull.Value;

					operationParams.Add(cmdParam);
					#endregion Param.Pv -- Param Adapter: P_APP_ID
				
					#region Param.Pv -- Param Adapter: P_VA_ID
					cmdParam = mSqlQuery.DataBase.CreateParameter();
					((OracleParameter)cmdParam).OracleType = OracleType.UInt32;
					cmdParam.ParameterName = "P_VA_ID";
					cmdParam.Direction = ParameterDirection.Input;
					if(pFieldValues.ContainsKey(TableDefinitions.ApplicationXValidatorActionTd._VA_ID))
						cmdParam.Value = pFieldValues[TableDefinitions.ApplicationXValidatorActionTd._VA_ID].DBToDecimal();
					else
						cmdParam.Value = System.DBNull.Value;

					operationParams.Add(cmdParam);
					#endregion Param.Pv -- Param Adapter: P_VA_ID
				
#endregion BTI:: PARAM OPEN

#endregion REQUEST
					// As in Delete, the technical parameters come first, so indices 1 and 2 below
					// still point to P_RESULT and P_RESULT_MSG.
					mSqlQuery.Parameters.AddRange(operationParams);

					mSqlQuery.ExecuteNonQueryProc();

					// Any non-zero code is an error. Zero adds INSERT_SUCCESFULLY.
					if (mSqlQuery.Parameters[1].Value.ToString() != "0")
						vResult.AddErrorMessage(mSqlQuery.Parameters[2].Value.ToString());
					else
						vResult.AddOperationMessage("INSERT_SUCCESFULLY");
				}
			} catch (Exception ex) {
				// The exception is captured on the result, so a failed insert is seen only through
				// OperationException.
				vResult.OperationException = new SerializableException(ex);
			}
			return vResult;
		}
		/// <summary>
		/// Lists link rows through WADM_SEL_APPSXVALIDATORACTIONS. This method does not validate,
		/// and it runs on a DataBase created from pConnInfo rather than on a transaction. Absent
		/// keys are sent as NULL, and the procedure decides what NULL filters mean.
		/// </summary>
		public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pValues) {
			OperationResult vResult = new OperationResult();
			List<IDataParameter> operationParams = new List<IDataParameter>();
			DataTable mResultCursor = null;
			// The database object is created outside the try block, so a failure in CreateDatabase
			// propagates to the caller instead of landing in OperationException.
			DataBase mDataBase = Instance.CreateDatabase(pConnInfo);
			try {
				var mSqlQuery = new SqlQuery(mDataBase, "WADM_SEL_APPSXVALIDATORACTIONS");
				//-- PV
				/// <summary>
				/// Parámetro que determina la versión del procedimiento PL
				/// </summary>
				#region Param. Tecnico - P_PROC_VERSION
				var cmdParam = mSqlQuery.DataBase.CreateParameter();
				((OracleParameter)cmdParam).OracleType = OracleType.UInt32;
				cmdParam.ParameterName = "P_PROC_VERSION";
				cmdParam.Direction = ParameterDirection.Input;
				// Here the version is assigned as the string "11001" rather than the number used
				// by Insert and Delete.
				cmdParam.Value = "11001";

				operationParams.Add(cmdParam);
				#endregion Param. Tecnico - P_PROC_VERSION 
				//-- RV
				/// <summary>
				/// Parametro numerico de salida que indica si el procedimiento funciono correctamente
				/// </summary>
				#region Param. Tecnico - P_RESULT
				cmdParam = mSqlQuery.DataBase.CreateParameter();
				((OracleParameter)cmdParam).OracleType = OracleType.UInt32;
				cmdParam.ParameterName = "P_RESULT";
				cmdParam.Direction = ParameterDirection.Output;
				cmdParam.Value = default(int);

				operationParams.Add(cmdParam);
				#endregion Param. Tecnico - P_RESULT 
				//-- RV
				/// <summary>
				/// Parametro alfanumerico de salida que contiene el mensaje de error si es que hubo.
				/// </summary>
				#region Param. Tecnico - P_RESULT_MSG
				cmdParam = mSqlQuery.DataBase.CreateParameter();
				((OracleParameter)cmdParam).OracleType = OracleType.VarChar;
				((OracleParameter)cmdParam).Size = 1000;
				cmdParam.ParameterName = "P_RESULT_MSG";
				cmdParam.Direction = ParameterDirection.Output;
				cmdParam.Value = String.Empty;

				operationParams.Add(cmdParam);
				#endregion Param. Tecnico - P_RESULT_MSG

#region REQUEST

#region BTI:: PARAM OPEN
					
				#region Param.Pv -- Param Adapter: P_APP_ID
				cmdParam = mSqlQuery.DataBase.CreateParameter();
				((OracleParameter)cmdParam).OracleType = OracleType.UInt32;
				cmdParam.ParameterName = "P_APP_ID";
				cmdParam.Direction = ParameterDirection.Input;
				if(pValues.ContainsKey(TableDefinitions.ApplicationXValidatorActionTd._APP_ID))
					cmdParam.Value = pValues[TableDefinitions.ApplicationXValidatorActionTd._APP_ID].DBToDecimal();
				else
					cmdParam.Value = System.DBNull.Value;

				operationParams.Add(cmdParam);
				#endregion Param.Pv -- Param Adapter: P_APP_ID
				
				#region Param.Pv -- Param Adapter: P_ISS_ID
				cmdParam = mSqlQuery.DataBase.CreateParameter();
				((OracleParameter)cmdParam).OracleType = OracleType.UInt32;
				cmdParam.ParameterName = "P_ISS_ID";
				cmdParam.Direction = ParameterDirection.Input;
				if(pValues.ContainsKey(TableDefinitions.ApplicationXValidatorActionTd._ISS_ID))
					cmdParam.Value = pValues[TableDefinitions.ApplicationXValidatorActionTd._ISS_ID].DBToDecimal();
				else
					cmdParam.Value = System.DBNull.Value;

				operationParams.Add(cmdParam);
				#endregion Param.Pv -- Param Adapter: P_ISS_ID
				
#endregion BTI:: PARAM OPEN


#region BTI:: CURSOR OPEN (para pasar la referencia y recibir el resultado)
				// The cursor output parameter goes last, after the key inputs. The procedure fills
				// it with the result set.
				cmdParam = mSqlQuery.DataBase.CreateParameter();
				((OracleParameter)cmdParam).OracleType = OracleType.Cursor;
				cmdParam.ParameterName = "P_CUR";
				cmdParam.Direction = ParameterDirection.Output;
				// mResultCursor is still null at this point, so the parameter starts with a null
				// value.
				cmdParam.Value = mResultCursor;
				operationParams.Add(cmdParam);


#endregion BTI:: CURSOR OPEN (para pasar la referencia y recibir el resultado)

#endregion REQUEST
				
				mSqlQuery.Parameters.AddRange(operationParams);
				// ExecuteDataTableProc returns the table read from the procedure, and that table
				// replaces the null placeholder.
				mResultCursor = mSqlQuery.ExecuteDataTableProc();
				// ReturnObject is set before the result code is checked, so callers receive the
				// table even when the procedure reports an error.
				vResult.ReturnObject = mResultCursor;

				// Unlike Insert and Delete, only the code "1" is treated as failure. For example,
				// a code of 2 adds no error, and no success message is added in any case.
				if (mSqlQuery.Parameters[1].Value.ToString() == "1")
					vResult.AddErrorMessage(mSqlQuery.Parameters[2].Value.ToString());
			} catch (Exception ex) {
				// An exception after execution leaves any table already stored in ReturnObject in
				// place next to OperationException.
				vResult.OperationException = new SerializableException(ex);
			}
			return vResult;
		}
	}
}
