/*
 * Inserts, updates and deletes POS_PRODGROUPS rows inside a Transaction supplied by the caller,
 * and returns an OperationResult from each method. Insert runs validation, obtains PPG_CODE from
 * the table's sequence, inserts only fields listed in the table definition, and returns the code
 * in ReturnObject. Update locates the row by PPG_CODE and sets the other known fields. Delete
 * removes the row for a given PPG_CODE. Any exception in the database steps ends up on the result.
 */
using System;

using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
	public static class PosProdGroupsDo
	{
		#region Private methods
		/// <summary>
		/// This is the only pre-insert check. It records conversion problems on pResult, and Insert
		/// gates on IsValid.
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

			r_Result = new OperationResult(PosProdGroupsTd.TableName, "Pos_ProdGroups");
			ValidateInsert(pValues, r_Result);

			if (r_Result.IsValid)
			{
				try
				{
					s_InsertCommand = new InsertCommand(PosProdGroupsTd.TableName);

					r_Result.Trace("PosProdGroupsDo: Pegando Sequence");
					// The code comes from the sequence via pConnInfo and is added to the caller's
					// pValues, which therefore holds PPG_CODE afterwards.
					decimal d_Pk = DataBaseSequence.GetNext(pConnInfo, PosProdGroupsTd.SequenceName);

					r_Result.Trace("PosProdGroupsDo: Adicionando campos ao objeto de insert");
					pValues.Add(PosProdGroupsTd._PPG_CODE, d_Pk);

					// Entries not in TableFields are left out of the INSERT without any error.
					foreach(DataField s_Field in pValues.Keys)
					{
						if (PosProdGroupsTd.TableFields.Contains(s_Field))
							s_InsertCommand.Fields.Add(s_Field.Name, pValues[s_Field]);
					}
					r_Result.Trace("PosProdGroupsDo: Executando o Insert");
					s_InsertCommand.Execute(pTransaction);
					// This runs only when Execute does not throw; on failure ReturnObject stays
					// unset.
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
			OperationResult r_Result = new OperationResult(PosProdGroupsTd.TableName, "Pos_ProdGroups");

			if (r_Result.IsValid)
			{
				try
				{
					s_UpdateCommand = new UpdateCommand(PosProdGroupsTd.TableName);
					// Rows are always matched on PPG_CODE. Key fields supply the condition values,
					// known non-key fields become SET columns, and any other key in pValues is
					// ignored.
					s_UpdateCommand.Condition = String.Format(" WHERE {0} = <<{0} ", PosProdGroupsTd._PPG_CODE.Name);

					foreach(DataField s_Field in pValues.Keys)
					{
						if (PosProdGroupsTd.PKFields.Contains(s_Field))
						{
							// DBType is reinterpreted as ItemType through its integer value.
							s_UpdateCommand.Conditions.Add(s_Field.Name, pValues[s_Field], (ItemType)((int)s_Field.DBType));
						}
						else if (PosProdGroupsTd.TableFields.Contains(s_Field))
						{
							s_UpdateCommand.Fields.Add(s_Field.Name, pValues[s_Field], (ItemType)((int)s_Field.DBType));
						}
					}

					r_Result.Trace("PosProdGroupsDo: Executando o Update");
					s_UpdateCommand.Execute(pTransaction);
				}
				catch(Exception ex)
				{
					r_Result.OperationException = new SerializableException(ex);
				}
			}

			return r_Result;
		}

		public static OperationResult Delete(Transaction pTransaction, DataFieldCollection pPosProdGroupsValues)
		{
			OperationResult r_Result = new OperationResult(PosProdGroupsTd.TableName, "Pos_ProdGroups");

			try
			{
				SqlQuery s_QueryExec = new SqlQuery(pTransaction, 
                                                      @"
                                                      DELETE FROM 
                                                          POS_PRODGROUPS
                                                      WHERE
                                                          1 = 1
                                                          AND PPG_CODE = >>PPG_CODE
					                                  ");

				// pPosProdGroupsValues must carry PPG_CODE; its value is bound as a string.
				s_QueryExec.AddParameter(PosProdGroupsTd._PPG_CODE.Name, pPosProdGroupsValues[PosProdGroupsTd._PPG_CODE].DBToString());

				r_Result.Trace("PosProdGroupsDo: Executando o Delete");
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
