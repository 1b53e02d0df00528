/*
 * Deletes, inserts and updates POS_CARDACTIONSXAPPLICATIONS rows inside a caller-supplied
 * Transaction, reporting through an OperationResult instead of throwing. No key is generated here:
 * Insert writes each supplied field as given. Update splits the supplied fields into a WHERE
 * clause built from the primary-key fields and a SET list built from the rest. Delete removes
 * every row carrying a given PCA_CODE. Exceptions from the database calls are caught and stored on
 * the result.
 */
using System;

using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
	public  class PosCardActionsXApplicationsDo
	{
		
		public static OperationResult Delete(Transaction pTransaction, DataFieldCollection pPosCardActionsValues)
		{
			OperationResult r_Result = new OperationResult(PosLocationsTd.TableName, "Pos_CardActionsXApplications");

			try
			{
				SqlQuery s_QueryExec = new SqlQuery(pTransaction, 
                                                      @"
                                                      DELETE FROM 
                                                          POS_CARDACTIONSXAPPLICATIONS
                                                      WHERE
                                                          PCA_CODE = >>PCA_CODE
					                                  ");

				// The value is looked up under PosCardActionsTd's PCA_CODE field, converted to
				// decimal, and bound under the link table's PCA_CODE name.
				s_QueryExec.AddParameter(PosCardActionsXApplicationsTd._PCA_CODE.Name, pPosCardActionsValues[PosCardActionsTd._PCA_CODE].DBToDecimal());

				r_Result.Trace("PosCardActionsXApplicationsDo: Executando o Delete");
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

			r_Result = new OperationResult(PosCardActionsXApplicationsTd.TableName, PosCardActionsXApplicationsTd.TableName);
			// Validation runs first. If it marks the result invalid, no command is built.
			GenericDataObject.ValidateConversion(pValues, r_Result);

			if (r_Result.IsValid)
			{
				try
				{
					s_InsertCommand = new InsertCommand(PosCardActionsXApplicationsTd.TableName);

					r_Result.Trace("PosCardActionsXApplicationsDo: Adicionando campos ao objeto de insert");

					foreach(DataField s_Field in pValues.Keys)
					{
						// Every key in pValues is written and none is filtered against
						// TableFields, so each key must name a real column of the table.
						s_InsertCommand.Fields.Add(s_Field.Name, pValues[s_Field], (ItemType)((int)s_Field.DBType));
					}

					r_Result.Trace("PosCardActionsXApplicationsDo: Executando o Insert");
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
			OperationResult r_Result = new OperationResult(PosCardActionsXApplicationsTd.TableName, "Pos_CardActionsXApplications");

			if (r_Result.IsValid)
			{
				try
				{
					s_UpdateCommand = new UpdateCommand(PosCardActionsXApplicationsTd.TableName);
					r_Result.Trace("PosCardActionsXApplicationsDo: Adicionando campos ao objeto de update");

					foreach(DataField s_Field in pValues.Keys)
					{
						if (PosCardActionsXApplicationsTd.PKFields.Contains(s_Field))
						{
							// The WHERE text grows by one clause per key field. With key fields A
							// and B it becomes "A = >>A AND B = >>B". If pValues holds no key
							// field, the condition stays empty.
							if (string.IsNullOrEmpty(s_strPk))
								s_strPk = String.Concat(s_Field.Name, " = >>", s_Field.Name);
							else
								s_strPk += String.Concat(" AND ", s_Field.Name, " = >>", s_Field.Name);

							// Key values are converted to decimal, so key fields must hold numeric
							// values.
							s_UpdateCommand.Conditions.Add(s_Field.Name, pValues[s_Field].DBToDecimal());
						}
						else
						{

							// Every non-key entry becomes a SET column, again without a
							// TableFields check.
							s_UpdateCommand.Fields.Add(s_Field.Name, pValues[s_Field], (ItemType)((int)s_Field.DBType));
						}
					}

					s_UpdateCommand.Condition = s_strPk;
					r_Result.Trace("PosCardActionsXApplicationsDo: Executando o Update");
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
