/*
 * Inserts, updates and deletes POS_MAINGROUPS rows in a caller-supplied Transaction, reporting
 * through an OperationResult. Insert validates the values, takes PMG_CODE from the table's
 * sequence, writes only fields the table definition knows, and returns the new code in
 * ReturnObject. Update targets the row by PMG_CODE and sets the remaining table fields. Delete
 * removes the row with a given PMG_CODE. Exceptions raised during database work are stored on the
 * result, not thrown.
 */
using System;

using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
	public static class PosMainGroupsDo
	{
		#region Private methods
		/// <summary>
		/// Insert's only validation. Failures land on pResult, which Insert checks through IsValid
		/// before doing any database work.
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

			r_Result = new OperationResult(PosMainGroupsTd.TableName, "Pos_MainGroups");
			ValidateInsert(pValues, r_Result);

			if (r_Result.IsValid)
			{
				try
				{
					s_InsertCommand = new InsertCommand(PosMainGroupsTd.TableName);

					r_Result.Trace("PosMainGroupsDo: Pegando Sequence");
					// The sequence is read through pConnInfo, outside pTransaction. The key is
					// then written into the caller's pValues.
					decimal d_Pk = DataBaseSequence.GetNext(pConnInfo, PosMainGroupsTd.SequenceName);

					r_Result.Trace("PosMainGroupsDo: Adicionando campos ao objeto de insert");
					pValues.Add(PosMainGroupsTd._PMG_CODE, d_Pk);

					// Only fields found in TableFields are inserted; other keys in pValues are
					// dropped without error.
					foreach(DataField s_Field in pValues.Keys)
					{
						if (PosMainGroupsTd.TableFields.Contains(s_Field))
							s_InsertCommand.Fields.Add(s_Field.Name, pValues[s_Field]);
					}
					r_Result.Trace("PosMainGroupsDo: Executando o Insert");
					s_InsertCommand.Execute(pTransaction);
					// Reached only after a successful Execute, so a failure leaves ReturnObject
					// unset and OperationException set.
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
			OperationResult r_Result = new OperationResult(PosMainGroupsTd.TableName, "Pos_MainGroups");

			if (r_Result.IsValid)
			{
				try
				{
					s_UpdateCommand = new UpdateCommand(PosMainGroupsTd.TableName);
					// The WHERE clause always names PMG_CODE. Key fields in pValues supply its
					// bound value, and fields in neither PKFields nor TableFields are ignored.
					s_UpdateCommand.Condition = String.Format(" WHERE {0} = <<{0} ", PosMainGroupsTd._PMG_CODE.Name);

					foreach(DataField s_Field in pValues.Keys)
					{
						if (PosMainGroupsTd.PKFields.Contains(s_Field))
						{
							// The cast maps DBType to ItemType by numeric value, so both enums
							// must use matching numbers.
							s_UpdateCommand.Conditions.Add(s_Field.Name, pValues[s_Field], (ItemType)((int)s_Field.DBType));
						}
						else if (PosMainGroupsTd.TableFields.Contains(s_Field))
						{
							s_UpdateCommand.Fields.Add(s_Field.Name, pValues[s_Field], (ItemType)((int)s_Field.DBType));
						}
					}

					r_Result.Trace("PosMainGroupsDo: Executando o Update");
					s_UpdateCommand.Execute(pTransaction);
				}
				catch(Exception ex)
				{
					r_Result.OperationException = new SerializableException(ex);
				}
			}

			return r_Result;
		}

		public static OperationResult Delete(Transaction pTransaction, DataFieldCollection pPosMainGroupsValues)
		{
			OperationResult r_Result = new OperationResult(PosMainGroupsTd.TableName, "Pos_MainGroups");

			try
			{
				SqlQuery s_QueryExec = new SqlQuery(pTransaction, 
                                                      @"
                                                      DELETE FROM 
                                                          POS_MAINGROUPS
                                                      WHERE
                                                          1 = 1
                                                          AND PMG_CODE = >>PMG_CODE
					                                  ");

				// PMG_CODE must be present in pPosMainGroupsValues, and it is bound as a string.
				s_QueryExec.AddParameter(PosMainGroupsTd._PMG_CODE.Name, pPosMainGroupsValues[PosMainGroupsTd._PMG_CODE].DBToString());

				r_Result.Trace("PosMainGroupsDo: Executando o Delete");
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
