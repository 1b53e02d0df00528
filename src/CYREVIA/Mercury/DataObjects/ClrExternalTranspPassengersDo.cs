/*
 * Inserts, updates and deletes rows of the external transport passengers table using the caller's
 * transaction. Insert runs a stored procedure with status, message and new-id output parameters
 * ahead of the record's inputs, then reads them by position to decide between an error message and
 * a returned id. Update routes primary-key fields to conditions and other table fields to SET
 * values of an UpdateCommand, while Delete binds the row id into a DELETE statement. Exceptions in
 * these steps end up on the returned OperationResult.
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
	public static class ClrExternalTranspPassengersDo
	{public static OperationResult Insert(DataFieldCollection pValues, Transaction pTransaction, ConnectionInfo pConnInfo)
		{
			// Insert needs the CLRC, TP, CLRCT and passenger-quantity entries in pValues; the
			// row's own id is produced by the procedure.
			OperationResult o = new OperationResult(ClrExternalTranspPassengersTd.TableName, "ClrExternalTranspPassengersDo");
			IDataParameter oParam;
			List<IDataParameter> aOutput = new List<IDataParameter>();
			SqlQuery oQuery = null;
			// Nothing is sent to the database unless the freshly built result is valid.
			if (o.IsValid)
			{
				try
				{
                    // Oracle calls the procedure without a schema, while other engines use the
                    // MERCURY prefix and must supply SqlParameter instances for the casts below.
                    if (pTransaction.DataBase.DataBaseType == DataBaseType.Oracle)
                        oQuery = new SqlQuery(pTransaction, "INS_CLREXTERNALTRANSPPASSENG");
                    else
                        oQuery = new SqlQuery(pTransaction, "MERCURY.INS_CLREXTERNALTRANSPPASSENG");
					// The order of these four leading parameters is relied on later: index 1 is
					// the status, 2 the message and 3 the generated id.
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
					
					// A size of 200 is declared so the varchar output parameter can carry the
					// procedure's message back.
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
					// P_CLRETPSG_ID starts at 0 and is filled by the procedure with the new row's
					// id.
					oParam.ParameterName = "P_CLRETPSG_ID";
					oParam.Direction = ParameterDirection.Output;
					oParam.Value = 0;
					aOutput.Add(oParam);
					

					oParam = oQuery.DataBase.CreateParameter();if (pTransaction.DataBase.DataBaseType == DataBaseType.Oracle)
						((OracleParameter)oParam).OracleType = OracleType.UInt32;
						else
						((SqlParameter)oParam).SqlDbType = SqlDbType.Int;
					oParam.ParameterName = "P_CLRC_ID";
					oParam.Direction = ParameterDirection.Input;
					// Key values pass through DBToDecimal before binding to the integer-typed
					// parameters.
					oParam.Value = pValues[ClrExternalTranspPassengersTd._CLRC_ID].DBToDecimal();
					aOutput.Add(oParam);
					

					oParam = oQuery.DataBase.CreateParameter();if (pTransaction.DataBase.DataBaseType == DataBaseType.Oracle)
						((OracleParameter)oParam).OracleType = OracleType.UInt32;
						else
						((SqlParameter)oParam).SqlDbType = SqlDbType.Int;
					oParam.ParameterName = "P_TP_ID";
					oParam.Direction = ParameterDirection.Input;
					oParam.Value = pValues[ClrExternalTranspPassengersTd._TP_ID].DBToDecimal();
					aOutput.Add(oParam);
					

					oParam = oQuery.DataBase.CreateParameter();if (pTransaction.DataBase.DataBaseType == DataBaseType.Oracle)
						((OracleParameter)oParam).OracleType = OracleType.UInt32;
						else
						((SqlParameter)oParam).SqlDbType = SqlDbType.Int;
					oParam.ParameterName = "P_CLRCT_ID";
					oParam.Direction = ParameterDirection.Input;
					oParam.Value = pValues[ClrExternalTranspPassengersTd._CLRCT_ID].DBToDecimal();
					aOutput.Add(oParam);
					

					oParam = oQuery.DataBase.CreateParameter();if (pTransaction.DataBase.DataBaseType == DataBaseType.Oracle)
						((OracleParameter)oParam).OracleType = OracleType.UInt32;
						else
						((SqlParameter)oParam).SqlDbType = SqlDbType.Int;
					oParam.ParameterName = "P_CLRETPSG_PSGQTY";
					oParam.Direction = ParameterDirection.Input;
					// The passenger quantity is bound in its string form to an integer parameter,
					// so it must be text the provider can read as a whole number.
					oParam.Value = pValues[ClrExternalTranspPassengersTd._CLRETPSG_PSGQTY].ToString();
					aOutput.Add(oParam);
					
					
					oQuery.Parameters.AddRange(aOutput);
					// The procedure runs as a stored-procedure call in the caller's transaction.
					oQuery.ExecuteNonQueryProc();
					
					// Success is a status whose text is "0", which returns the id from index 3.
					// For example, a status of 2 adds the text at index 2 as an error message
					// instead.
					if (oQuery.Parameters[1].Value.ToString() != "0")
						o.AddErrorMessage(oQuery.Parameters[2].Value.ToString());
						else
						o.ReturnObject = oQuery.Parameters[3].Value;
				}
				catch(Exception ex)
				{
					// Failures are wrapped in a SerializableException on the result instead of
					// being thrown.
					o.OperationException = new SerializableException(ex);
				}
			}
			return o;
		}
	
		/// <summary>
		/// Update modifies the passenger row that matches the CLRETPSG_ID key supplied in pValues.
		/// </summary>
		public static OperationResult Update(Transaction pTransaction, DataFieldCollection pValues)
		{
			UpdateCommand oUpdateCommand;
			OperationResult o = new OperationResult(ClrExternalTranspPassengersTd.TableName, "ClrExternalTranspPassengersDo");
		
			if (o.IsValid)
			{
				try
				{
					oUpdateCommand = new UpdateCommand(ClrExternalTranspPassengersTd.TableName);
					oUpdateCommand.Condition = String.Format(" WHERE {0} = <<{0} ", ClrExternalTranspPassengersTd._CLRETPSG_ID.Name);
					
					// Key fields go to Conditions to fill the WHERE clause above, the table's
					// other fields go to Fields, and unrelated fields are skipped. For example,
					// {CLRETPSG_ID, CLRETPSG_PSGQTY} updates only the quantity of that row.
					foreach (DataField oField in pValues.Keys)
					{
						if ((ClrExternalTranspPassengersTd.PKFields).Contains(oField))
						{
							oUpdateCommand.Conditions.Add(oField.Name, pValues[oField], (ItemType)oField.DBType);
						}
						else
							if ((ClrExternalTranspPassengersTd.TableFields).Contains(oField))
							{
								oUpdateCommand.Fields.Add(oField.Name, pValues[oField], (ItemType)oField.DBType);
							}
					}
					o.Trace("ClrExternalTranspPassengersDo: Executando o Update");
					// The update runs in the caller's transaction, and committing stays with the
					// caller.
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
		/// Delete removes the passenger row whose id is given in pValues.
		/// </summary>
		public static OperationResult Delete(Transaction pTransaction, DataFieldCollection pValues)
		{
			String sSQL;
			SqlQuery oQuery;
			OperationResult o = new OperationResult(ScmDevicesTd.TableName, "ClrExternalTranspPassengersDo");
			try
			{
				// The id column name appears twice, once as the column and once after >> as the
				// name of the bound parameter.
				sSQL = "DELETE FROM " + ClrExternalTranspPassengersTd.TableName + 
						" WHERE " + ClrExternalTranspPassengersTd._CLRETPSG_ID.Name + " = >>" + ClrExternalTranspPassengersTd._CLRETPSG_ID.Name;
				
				oQuery = new SqlQuery(pTransaction, sSQL);
				// The id is bound as a string under the column's name so that it matches the token
				// in the SQL text.
				oQuery.AddParameter(ClrExternalTranspPassengersTd._CLRETPSG_ID.Name, pValues[ClrExternalTranspPassengersTd._CLRETPSG_ID].ToString());
				o.Trace("ClrExternalTranspPassengersDo: Executando o Delete");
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
