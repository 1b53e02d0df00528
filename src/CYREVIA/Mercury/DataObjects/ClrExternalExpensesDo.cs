/*
 * Inserts, updates and deletes rows of the external expenses table within the caller's
 * transaction. Insert fills a stored-procedure call whose first four parameters are version,
 * status, message and generated id, then the record's values. It reads the outcome back by
 * parameter position. Update splits the supplied fields into key conditions and SET columns for an
 * UpdateCommand, and Delete binds the expense id into a DELETE statement. Every method reports its
 * outcome on the returned OperationResult, with caught exceptions stored there instead of
 * propagating.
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
	public static class ClrExternalExpensesDo
	{public static OperationResult Insert(DataFieldCollection pValues, Transaction pTransaction, ConnectionInfo pConnInfo)
		{
			// Insert reads the CLRC, TP, date and value entries from pValues. The expense id comes
			// back from the procedure rather than from the caller.
			OperationResult o = new OperationResult(ClrExternalExpensesTd.TableName, "ClrExternalExpensesDo");
			IDataParameter oParam;
			List<IDataParameter> aOutput = new List<IDataParameter>();
			SqlQuery oQuery = null;
			// When the result reports itself invalid, the method skips the call and returns that
			// result unchanged.
			if (o.IsValid)
			{
				try
				{
                    // The procedure name is unqualified for Oracle and prefixed with the MERCURY
                    // schema for other engines, whose parameters are then treated as SqlParameter.
                    if (pTransaction.DataBase.DataBaseType == DataBaseType.Oracle)
                        oQuery = new SqlQuery(pTransaction, "INS_CLREXTERNALEXPENSES");
                    else
                        oQuery = new SqlQuery(pTransaction, "MERCURY.INS_CLREXTERNALEXPENSES");
					// Adding the parameters in this order matters, because after execution the
					// status, message and new id are read at positions 1, 2 and 3.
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
					oParam.ParameterName = "P_RESULT";
					oParam.Direction = ParameterDirection.Output;
					oParam.Value = 0;
					aOutput.Add(oParam);
					
					// The message output needs a declared length to receive text, and 200 is the
					// length given on both providers.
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
					// P_CLREE_ID is output only, starting at 0, and receives the id of the
					// inserted expense.
					oParam.ParameterName = "P_CLREE_ID";
					oParam.Direction = ParameterDirection.Output;
					oParam.Value = 0;
					aOutput.Add(oParam);
					

					oParam = oQuery.DataBase.CreateParameter();if (pTransaction.DataBase.DataBaseType == DataBaseType.Oracle)
						((OracleParameter)oParam).OracleType = OracleType.UInt32;
						else
						((SqlParameter)oParam).SqlDbType = SqlDbType.Int;
					oParam.ParameterName = "P_CLRC_ID";
					oParam.Direction = ParameterDirection.Input;
					// DBToDecimal turns the stored key values into numbers before they are bound
					// to the integer parameters.
					oParam.Value = pValues[ClrExternalExpensesTd._CLRC_ID].DBToDecimal();
					aOutput.Add(oParam);
					

					oParam = oQuery.DataBase.CreateParameter();if (pTransaction.DataBase.DataBaseType == DataBaseType.Oracle)
						((OracleParameter)oParam).OracleType = OracleType.UInt32;
						else
						((SqlParameter)oParam).SqlDbType = SqlDbType.Int;
					oParam.ParameterName = "P_TP_ID";
					oParam.Direction = ParameterDirection.Input;
					oParam.Value = pValues[ClrExternalExpensesTd._TP_ID].DBToDecimal();
					aOutput.Add(oParam);
					

					oParam = oQuery.DataBase.CreateParameter();if (pTransaction.DataBase.DataBaseType == DataBaseType.Oracle)
						((OracleParameter)oParam).OracleType = OracleType.DateTime;
						else
						((SqlParameter)oParam).SqlDbType = SqlDbType.DateTime;
					oParam.ParameterName = "P_CLREE_DATE";
					oParam.Direction = ParameterDirection.Input;
					// The date goes through DBToDateTime so the parameter receives a DateTime
					// value for the DateTime type set above.
					oParam.Value = pValues[ClrExternalExpensesTd._CLREE_DATE].DBToDateTime();
					aOutput.Add(oParam);
					

					oParam = oQuery.DataBase.CreateParameter();if (pTransaction.DataBase.DataBaseType == DataBaseType.Oracle)
						((OracleParameter)oParam).OracleType = OracleType.Number;
						else
						((SqlParameter)oParam).SqlDbType = SqlDbType.Decimal;
					oParam.ParameterName = "P_CLREE_VALUE";
					oParam.Direction = ParameterDirection.Input;
					// The expense value is bound as a string, and the provider converts it to the
					// decimal column type.
					oParam.Value = pValues[ClrExternalExpensesTd._CLREE_VALUE].ToString();
					aOutput.Add(oParam);
					
					
					// The list is attached in one AddRange, so the parameter positions match the
					// order in which they were built.
					oQuery.Parameters.AddRange(aOutput);
					oQuery.ExecuteNonQueryProc();
					
					// A status that reads "0" counts as success and stores the new id as
					// ReturnObject. For example, a status of 1 instead adds the message text as an
					// error, and no id is returned.
					if (oQuery.Parameters[1].Value.ToString() != "0")
						o.AddErrorMessage(oQuery.Parameters[2].Value.ToString());
						else
						o.ReturnObject = oQuery.Parameters[3].Value;
				}
				catch(Exception ex)
				{
					// Exceptions are captured on the result, so the method still returns normally.
					o.OperationException = new SerializableException(ex);
				}
			}
			return o;
		}
	
		/// <summary>
		/// Update writes the fields in pValues to the expense row identified by its CLREE_ID key.
		/// </summary>
		public static OperationResult Update(Transaction pTransaction, DataFieldCollection pValues)
		{
			UpdateCommand oUpdateCommand;
			OperationResult o = new OperationResult(ClrExternalExpensesTd.TableName, "ClrExternalExpensesDo");
		
			if (o.IsValid)
			{
				try
				{
					oUpdateCommand = new UpdateCommand(ClrExternalExpensesTd.TableName);
					// The WHERE clause refers to the id by column name, and the key's value is
					// supplied through Conditions in the loop below.
					oUpdateCommand.Condition = String.Format(" WHERE {0} = <<{0} ", ClrExternalExpensesTd._CLREE_ID.Name);
					
					// A key field becomes a condition, any other field belonging to this table
					// becomes a value to set, and a field from another table is ignored.
					foreach (DataField oField in pValues.Keys)
					{
						if ((ClrExternalExpensesTd.PKFields).Contains(oField))
						{
							oUpdateCommand.Conditions.Add(oField.Name, pValues[oField], (ItemType)oField.DBType);
						}
						else
							if ((ClrExternalExpensesTd.TableFields).Contains(oField))
							{
								oUpdateCommand.Fields.Add(oField.Name, pValues[oField], (ItemType)oField.DBType);
							}
					}
					o.Trace("ClrExternalExpensesDo: Executando o Update");
					// The update takes part in the caller's transaction and does not commit it.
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
		/// Delete removes one expense row by id within the caller's transaction.
		/// </summary>
		public static OperationResult Delete(Transaction pTransaction, DataFieldCollection pValues)
		{
			String sSQL;
			SqlQuery oQuery;
			OperationResult o = new OperationResult(ScmDevicesTd.TableName, "ClrExternalExpensesDo");
			try
			{
				// The id is not concatenated into the SQL; the >> token names the parameter that
				// AddParameter fills in next.
				sSQL = "DELETE FROM " + ClrExternalExpensesTd.TableName + 
						" WHERE " + ClrExternalExpensesTd._CLREE_ID.Name + " = >>" + ClrExternalExpensesTd._CLREE_ID.Name;
				
				oQuery = new SqlQuery(pTransaction, sSQL);
				oQuery.AddParameter(ClrExternalExpensesTd._CLREE_ID.Name, pValues[ClrExternalExpensesTd._CLREE_ID].ToString());
				o.Trace("ClrExternalExpensesDo: Executando o Delete");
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
