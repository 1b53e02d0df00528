/*
 * Inserts, updates and deletes rows of the external checking account table inside a transaction
 * the caller supplies. Insert calls a stored procedure with a fixed parameter layout and reads a
 * status code, a message and the new id back from output parameters. Update hands an UpdateCommand
 * the caller's key fields as conditions and its other table fields as columns to set. Delete runs
 * a parameterised DELETE keyed on the account id. Exceptions raised inside the try blocks are
 * stored on the returned OperationResult rather than thrown, so callers must inspect it.
 */
using System;
using CYREVIA.Framework.DataBase;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;
using System.Data.SqlClient;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
	public static class ClrExternalCheckingAccountDo
	{public static OperationResult Insert(DataFieldCollection pValues, Transaction pTransaction, ConnectionInfo pConnInfo)
		{
			// Insert takes the CLRC, TP, CLRCAT, date and value entries from pValues; the account
			// id is not read, because the procedure generates it and returns it through an output
			// parameter.
			OperationResult o = new OperationResult(ClrExternalCheckingAccountTd.TableName, "ClrExternalCheckingAccountDo");
			IDataParameter oParam;
			List<IDataParameter> aOutput = new List<IDataParameter>();
			SqlQuery oQuery = null;
			// Database work happens only when the new OperationResult reports itself valid;
			// otherwise it is returned with no procedure call made.
			if (o.IsValid)
			{
				try
				{
                    // Oracle gets the bare procedure name and every other engine gets it with the
                    // MERCURY schema prefix. The else branches below cast to SqlParameter, so a
                    // non-Oracle database must hand out SqlParameter objects or the cast throws
                    // into the catch.
                    if (pTransaction.DataBase.DataBaseType == DataBaseType.Oracle)
                        oQuery = new SqlQuery(pTransaction, "INS_CLREXTERNALCHECKINGACCOUNT");
                    else
                        oQuery = new SqlQuery(pTransaction, "MERCURY.INS_CLREXTERNALCHECKINGACCOUNT");
					// Parameters are added in a fixed order because the check after execution
					// reads them by position: P_RESULT must stay at index 1, P_RESULT_MSG at 2 and
					// P_CLRECA_ID at 3, ahead of every input.
					oParam = oQuery.DataBase.CreateParameter();if (pTransaction.DataBase.DataBaseType == DataBaseType.Oracle)
                        ((OracleParameter)oParam).OracleType = OracleType.UInt32;
                        else
                        ((SqlParameter)oParam).SqlDbType = SqlDbType.Int;oParam.ParameterName = "P_PROC_VERSION";
					oParam.Direction = ParameterDirection.Input;
					oParam.Value = "10001";
					aOutput.Add(oParam);
					
					oParam = oQuery.DataBase.CreateParameter();if (pTransaction.DataBase.DataBaseType == DataBaseType.Oracle)
						((OracleParameter)oParam).OracleType = OracleType.UInt32;
						else
						((SqlParameter)oParam).SqlDbType = SqlDbType.Int;
					// P_RESULT is an output parameter holding the procedure's status; it starts at
					// 0 and is read back once the call returns.
					oParam.ParameterName = "P_RESULT";
					oParam.Direction = ParameterDirection.Output;
					oParam.Value = 0;
					aOutput.Add(oParam);
					
					// The message output is given an explicit Size of 200 because a
					// variable-length output parameter needs a length to receive text.
					oParam = oQuery.DataBase.CreateParameter();if (pTransaction.DataBase.DataBaseType == DataBaseType.Oracle)
					{
						((OracleParameter)oParam).OracleType = OracleType.VarChar;
						((OracleParameter)oParam).Size = 200;
					}
					else
					{
						((SqlParameter)oParam).SqlDbType = SqlDbType.VarChar;
						((SqlParameter)oParam).Size = 200;
					}
					oParam.ParameterName = "P_RESULT_MSG";
					oParam.Direction = ParameterDirection.Output;
					oParam.Value = String.Empty;
					aOutput.Add(oParam);
					
					oParam = oQuery.DataBase.CreateParameter();if (pTransaction.DataBase.DataBaseType == DataBaseType.Oracle)
						((OracleParameter)oParam).OracleType = OracleType.UInt32;
						else
						((SqlParameter)oParam).SqlDbType = SqlDbType.Int;
					// This output receives the id the procedure generates and becomes ReturnObject
					// on success.
					oParam.ParameterName = "P_CLRECA_ID";
					oParam.Direction = ParameterDirection.Output;
					oParam.Value = 0;
					aOutput.Add(oParam);
					

					oParam = oQuery.DataBase.CreateParameter();if (pTransaction.DataBase.DataBaseType == DataBaseType.Oracle)
						((OracleParameter)oParam).OracleType = OracleType.UInt32;
						else
						((SqlParameter)oParam).SqlDbType = SqlDbType.Int;
					oParam.ParameterName = "P_CLRC_ID";
					oParam.Direction = ParameterDirection.Input;
					// Numeric keys are converted with DBToDecimal before they are assigned to the
					// integer-typed parameters.
					oParam.Value = pValues[ClrExternalCheckingAccountTd._CLRC_ID].DBToDecimal();
					aOutput.Add(oParam);
					

					oParam = oQuery.DataBase.CreateParameter();if (pTransaction.DataBase.DataBaseType == DataBaseType.Oracle)
						((OracleParameter)oParam).OracleType = OracleType.UInt32;
						else
						((SqlParameter)oParam).SqlDbType = SqlDbType.Int;
					oParam.ParameterName = "P_TP_ID";
					oParam.Direction = ParameterDirection.Input;
					oParam.Value = pValues[ClrExternalCheckingAccountTd._TP_ID].DBToDecimal();
					aOutput.Add(oParam);
					

					oParam = oQuery.DataBase.CreateParameter();if (pTransaction.DataBase.DataBaseType == DataBaseType.Oracle)
						((OracleParameter)oParam).OracleType = OracleType.UInt32;
						else
						((SqlParameter)oParam).SqlDbType = SqlDbType.Int;
					oParam.ParameterName = "P_CLRCAT_ID";
					oParam.Direction = ParameterDirection.Input;
					oParam.Value = pValues[ClrExternalCheckingAccountTd._CLRCAT_ID].DBToDecimal();
					aOutput.Add(oParam);
					

					oParam = oQuery.DataBase.CreateParameter();if (pTransaction.DataBase.DataBaseType == DataBaseType.Oracle)
						((OracleParameter)oParam).OracleType = OracleType.DateTime;
						else
						((SqlParameter)oParam).SqlDbType = SqlDbType.DateTime;
					oParam.ParameterName = "P_CLRECA_DATE";
					oParam.Direction = ParameterDirection.Input;
					oParam.Value = pValues[ClrExternalCheckingAccountTd._CLRECA_DATE].DBToDateTime();
					aOutput.Add(oParam);
					

					oParam = oQuery.DataBase.CreateParameter();if (pTransaction.DataBase.DataBaseType == DataBaseType.Oracle)
						((OracleParameter)oParam).OracleType = OracleType.Number;
						else
						((SqlParameter)oParam).SqlDbType = SqlDbType.Decimal;
					oParam.ParameterName = "P_CLRECA_VALUE";
					oParam.Direction = ParameterDirection.Input;
					// The amount is passed in its string form and left to the provider to convert
					// to the Number or Decimal type set above.
					oParam.Value = pValues[ClrExternalCheckingAccountTd._CLRECA_VALUE].ToString();
					aOutput.Add(oParam);
					
					
					oQuery.Parameters.AddRange(aOutput);
					oQuery.ExecuteNonQueryProc();
					
					// The status is compared through its string form. For example, a status of 0
					// with an id of 42 sets ReturnObject to 42, while a status of 3 adds the text
					// of P_RESULT_MSG as an error and leaves ReturnObject unset.
					if (oQuery.Parameters[1].Value.ToString() != "0")
						o.AddErrorMessage(oQuery.Parameters[2].Value.ToString());
						else
						o.ReturnObject = oQuery.Parameters[3].Value;
				}
				catch(Exception ex)
				{
					// Any failure while building, executing or reading the parameters is wrapped
					// in a SerializableException and stored on the result.
					o.OperationException = new SerializableException(ex);
				}
			}
			return o;
		}
	
		/// <summary>
		/// Update changes the row whose CLRECA_ID matches the key supplied in pValues; only the
		/// fields present in pValues are written.
		/// </summary>
		public static OperationResult Update(Transaction pTransaction, DataFieldCollection pValues)
		{
			UpdateCommand oUpdateCommand;
			OperationResult o = new OperationResult(ClrExternalCheckingAccountTd.TableName, "ClrExternalCheckingAccountDo");
		
			if (o.IsValid)
			{
				try
				{
					oUpdateCommand = new UpdateCommand(ClrExternalCheckingAccountTd.TableName);
					// The condition names the id column twice: once as the column and once after
					// the << marker, which matches the name under which the loop below adds the
					// key's value to Conditions.
					oUpdateCommand.Condition = String.Format(" WHERE {0} = <<{0} ", ClrExternalCheckingAccountTd._CLRECA_ID.Name);
					
					// Each field is sorted: key fields become conditions, other fields of this
					// table become SET columns, and fields of any other table are dropped. For
					// example, {CLRECA_ID, CLRECA_VALUE} gives one condition and one column.
					foreach (DataField oField in pValues.Keys)
					{
						if ((ClrExternalCheckingAccountTd.PKFields).Contains(oField))
						{
							oUpdateCommand.Conditions.Add(oField.Name, pValues[oField], (ItemType)oField.DBType);
						}
						else
							if ((ClrExternalCheckingAccountTd.TableFields).Contains(oField))
							{
								oUpdateCommand.Fields.Add(oField.Name, pValues[oField], (ItemType)oField.DBType);
							}
					}
					o.Trace("ClrExternalCheckingAccountDo: Executando o Update");
					// The command runs in the caller's transaction, and committing or rolling back
					// is left to the caller.
					oUpdateCommand.Execute(pTransaction);
				}
				catch(Exception ex)
				{
					o.OperationException = new SerializableException(ex);
				}
			}
			return o;
		}
		
		/// <summary>
		/// Delete removes the single row whose CLRECA_ID equals the value in pValues, running
		/// inside the caller's transaction.
		/// </summary>
		public static OperationResult Delete(Transaction pTransaction, DataFieldCollection pValues)
		{
			String sSQL;
			SqlQuery oQuery;
			OperationResult o = new OperationResult(ScmDevicesTd.TableName, "ClrExternalCheckingAccountDo");
			try
			{
				// The SQL text carries only column names, and the id value is bound as a parameter
				// named after the column through the >> marker.
				sSQL = "DELETE FROM " + ClrExternalCheckingAccountTd.TableName + 
						" WHERE " + ClrExternalCheckingAccountTd._CLRECA_ID.Name + " = >>" + ClrExternalCheckingAccountTd._CLRECA_ID.Name;
				
				oQuery = new SqlQuery(pTransaction, sSQL);
				// The id is added in its string form under the same name as the marker in the SQL.
				oQuery.AddParameter(ClrExternalCheckingAccountTd._CLRECA_ID.Name, pValues[ClrExternalCheckingAccountTd._CLRECA_ID].ToString());
				o.Trace("ClrExternalCheckingAccountDo: Executando o Delete");
				oQuery.ExecuteNonQuery();
			}
			catch(Exception ex)
			{
				o.OperationException = new SerializableException(ex);
			}
			return o;
		}
	}
}
