/*
 * Deletes, inserts and updates POS_DEVICEXPAYMENTMODES rows within a Transaction the caller owns,
 * and returns an OperationResult for each call. Insert validates the fields and then writes all of
 * them unchanged, with no key lookup. Update builds its WHERE clause from whichever primary-key
 * fields appear in the values and sets every other field. Delete removes every row with a given
 * PPM_CODE. Database exceptions are captured on the result rather than rethrown.
 */
using System;

using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
	public  class PosDeviceXPosPaymentModesDo
	{
		
		public static OperationResult Delete(Transaction pTransaction, DataFieldCollection pPosPaymentModeValues)
		{
			OperationResult r_Result = new OperationResult(PosLocationsTd.TableName, "Pos_DeviceXPaymentModes");

			try
			{
				SqlQuery s_QueryExec = new SqlQuery(pTransaction, 
                                                      @"
                                                      DELETE FROM 
                                                          POS_DEVICEXPAYMENTMODES
                                                      WHERE
                                                          PPM_CODE = >> PPM_CODE
					                                  ");

				// The value is read under PosPaymentModesTd's PPM_CODE field and bound as a string
				// under the link table's PPM_CODE name.
				s_QueryExec.AddParameter(PosDeviceXPosPaymentModesTd._PPM_CODE.Name, pPosPaymentModeValues[PosPaymentModesTd._PPM_CODE].DBToString());

				r_Result.Trace("PosDeviceXPosPaymentModesDo: Executando o Delete");
				s_QueryExec.ExecuteNonQuery();

			}
			catch (Exception ex)
			{
				r_Result.OperationException = new SerializableException(ex);
			}

			return r_Result;
		}

		public static OperationResult Insert(Transaction pTransaction, DataFieldCollection pValues)
		{			
			InsertCommand s_InsertCommand;
			OperationResult r_Result;

			r_Result = new OperationResult(PosDeviceXPosPaymentModesTd.TableName, PosDeviceXPosPaymentModesTd.TableName);
			// If ValidateConversion marks the result invalid, the method returns without running
			// any SQL.
			GenericDataObject.ValidateConversion(pValues, r_Result);

			if (r_Result.IsValid)
			{
				try
				{
					s_InsertCommand = new InsertCommand(PosDeviceXPosPaymentModesTd.TableName);

					r_Result.Trace("PosDeviceXPosPaymentModesDo: Adicionando campos ao objeto de insert");

					foreach(DataField s_Field in pValues.Keys)
					{
						// No filter applies here: each entry in pValues becomes an INSERT column,
						// cast from its DBType to ItemType by numeric value.
						s_InsertCommand.Fields.Add(s_Field.Name, pValues[s_Field], (ItemType)((int)s_Field.DBType));
					}

					r_Result.Trace("PosDeviceXPosPaymentModesDo: Executando o Insert");
					s_InsertCommand.Execute(pTransaction);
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
			string s_strPk = string.Empty;

			UpdateCommand s_UpdateCommand;
			OperationResult r_Result = new OperationResult(PosDeviceXPosPaymentModesTd.TableName, "Pos_DeviceXPaymentModes");

			if (r_Result.IsValid)
			{
				try
				{
					s_UpdateCommand = new UpdateCommand(PosDeviceXPosPaymentModesTd.TableName);
					r_Result.Trace("PosDeviceXPosPaymentModesDo: Adicionando campos ao objeto de update");

					foreach(DataField s_Field in pValues.Keys)
					{
						if (PosDeviceXPosPaymentModesTd.PKFields.Contains(s_Field))
						{
							// Key conditions are joined with AND in the order the keys are
							// enumerated. For example, keys X and Y give "X = >>X AND Y = >>Y".
							if (string.IsNullOrEmpty(s_strPk))
								s_strPk = String.Concat(s_Field.Name, " = >>", s_Field.Name);
							else
								s_strPk += String.Concat(" AND ", s_Field.Name, " = >>", s_Field.Name);

							// Key values are bound as decimals, so non-numeric key values fail the
							// conversion.
							s_UpdateCommand.Conditions.Add(s_Field.Name, pValues[s_Field].DBToDecimal());
						}
						else
						{

							// Any field outside PKFields is treated as a column to set.
							s_UpdateCommand.Fields.Add(s_Field.Name, pValues[s_Field], (ItemType)((int)s_Field.DBType));
						}
					}

					s_UpdateCommand.Condition = s_strPk;
					r_Result.Trace("PosDeviceXPosPaymentModesDo: Executando o Update");
					s_UpdateCommand.Execute(pTransaction);
				}
				catch(Exception ex)
				{
					r_Result.OperationException = new SerializableException(ex);
				}
			}

			return r_Result;
		}
	}
}
