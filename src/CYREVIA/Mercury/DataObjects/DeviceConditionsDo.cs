/*
 * Inserts, updates and deletes DEVICECONDITIONS rows inside a caller-supplied Transaction; each
 * method returns an OperationResult instead of throwing. Insert validates the values, draws a new
 * DC_ID from the table's sequence, writes only fields known to the table definition and returns
 * the key in ReturnObject. Update matches a row by DC_ID, and Delete removes the row whose DC_ID
 * is given. Exceptions from the database steps are caught and stored on the result, so callers
 * must inspect it to detect failure.
 */
using System;

using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
	public static class DeviceConditionsDo
	{
		#region Private methods
		/// <summary>
		/// This is Insert's only check. ValidateConversion records any problems on pResult, and
		/// Insert reads pResult.IsValid before touching the database.
		/// </summary>
		private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult)
		{
			GenericDataObject.ValidateConversion(pValues, pResult);
		}
		#endregion

		public static OperationResult Insert(DataFieldCollection pValues, Transaction pTransaction, ConnectionInfo pConnInfo)
		{			
			InsertCommand s_InsertCommand;
			OperationResult r_Result;

			r_Result = new OperationResult(DeviceConditionsTd.TableName, "DeviceConditions");
			ValidateInsert(pValues, r_Result);

			if (r_Result.IsValid)
			{
				try
				{
					s_InsertCommand = new InsertCommand(DeviceConditionsTd.TableName);

					r_Result.Trace("DeviceConditionsDo: Pegando Sequence");
					// The key is taken through pConnInfo rather than pTransaction. It is then
					// added to the caller's own pValues, so that collection holds DC_ID after the
					// call.
					decimal d_Pk = DataBaseSequence.GetNext(pConnInfo, DeviceConditionsTd.SequenceName);

					r_Result.Trace("DeviceConditionsDo: Adicionando campos ao objeto de insert");
					pValues.Add(DeviceConditionsTd._DC_ID, d_Pk);

					// Keys missing from TableFields are skipped without error, so extra entries in
					// pValues never reach the INSERT.
					foreach(DataField s_Field in pValues.Keys)
					{
						if (DeviceConditionsTd.TableFields.Contains(s_Field))
							s_InsertCommand.Fields.Add(s_Field.Name, pValues[s_Field]);
					}
					r_Result.Trace("DeviceConditionsDo: Executando o Insert");
					s_InsertCommand.Execute(pTransaction);
					// This is set only after Execute returns, so a failed insert leaves
					// ReturnObject unset.
					r_Result.ReturnObject = d_Pk;
				}
				catch(Exception ex)
				{
					r_Result.OperationException = new SerializableException(ex);
				}
			}

			return r_Result;
		}

		public static OperationResult Update(Transaction pTransaction, DataFieldCollection pValues)
		{
			UpdateCommand s_UpdateCommand;
			OperationResult r_Result = new OperationResult(DeviceConditionsTd.TableName, "DeviceConditions");

			if (r_Result.IsValid)
			{
				try
				{
					s_UpdateCommand = new UpdateCommand(DeviceConditionsTd.TableName);
					// The WHERE text is fixed to DC_ID. In the loop below, key fields from pValues
					// are bound as conditions, other table fields form the SET list, and unknown
					// keys are ignored.
					s_UpdateCommand.Condition = String.Format(" WHERE {0} = <<{0} ", DeviceConditionsTd._DC_ID.Name);

					foreach(DataField s_Field in pValues.Keys)
					{
						if (DeviceConditionsTd.PKFields.Contains(s_Field))
						{
							s_UpdateCommand.Conditions.Add(s_Field.Name, pValues[s_Field], (ItemType)((int)s_Field.DBType));
						}
						else if (DeviceConditionsTd.TableFields.Contains(s_Field))
						{
							s_UpdateCommand.Fields.Add(s_Field.Name, pValues[s_Field], (ItemType)((int)s_Field.DBType));
						}
					}

					r_Result.Trace("DeviceConditionsDo: Executando o Update");
					s_UpdateCommand.Execute(pTransaction);
				}
				catch(Exception ex)
				{
					r_Result.OperationException = new SerializableException(ex);
				}
			}

			return r_Result;
		}

		public static OperationResult Delete(Transaction pTransaction, DataFieldCollection pDeviceConditionsValues)
		{
			OperationResult r_Result = new OperationResult(DeviceConditionsTd.TableName, "DeviceConditions");

			try
			{
				SqlQuery s_QueryExec = new SqlQuery(pTransaction, 
                                                      @"
                                                      DELETE FROM 
                                                          DEVICECONDITIONS
                                                      WHERE
                                                          DC_ID = >>DC_ID
					                                  ");

				// pDeviceConditionsValues must contain DC_ID, and its value is bound as a string.
				s_QueryExec.AddParameter(DeviceConditionsTd._DC_ID.Name, pDeviceConditionsValues[DeviceConditionsTd._DC_ID].DBToString());

				r_Result.Trace("DeviceConditionsDo: Executando o Delete");
				s_QueryExec.ExecuteNonQuery();

			}
			catch (Exception ex)
			{
				r_Result.OperationException = new SerializableException(ex);
			}

			return r_Result;
		}
	}
}
