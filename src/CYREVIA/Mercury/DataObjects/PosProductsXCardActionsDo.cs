/*
 * Deletes, inserts and updates POS_PRODUCTSXCARDACTIONS rows in a caller-owned Transaction,
 * reporting each outcome through an OperationResult. One Delete overload removes the rows for a
 * single CA_CODE. The other repeats that delete for every collection in a list, using one
 * SqlQuery. Insert validates the values and writes every supplied field without generating a key.
 * Update turns the primary-key fields into an AND-joined WHERE clause and the remaining fields
 * into SET columns. Exceptions from the database calls are stored on the result instead of
 * propagating.
 */
using System;
using System.Collections.Generic;

using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
	public  class PosProductsXCardActionsDo
	{

		public static OperationResult Delete(Transaction pTransaction, DataFieldCollection pPosCardActionsValues)
		{
			OperationResult r_Result = new OperationResult(PosProductsXCardActionsTd.TableName, "Pos_ProductsXCardActions");

			try
			{
				SqlQuery s_QueryExec = new SqlQuery(pTransaction, 
                                                      @"
                                                      DELETE FROM 
                                                          POS_PRODUCTSXCARDACTIONS
                                                      WHERE
                                                          CA_CODE = >>CA_CODE
					                                  ");

				// CA_CODE must be present in the values; it is converted to decimal before
				// binding, and every row carrying it is removed.
				s_QueryExec.AddParameter(PosProductsXCardActionsTd._CA_CODE.Name, pPosCardActionsValues[PosProductsXCardActionsTd._CA_CODE].DBToDecimal());

				r_Result.Trace("PosProductsXCardActionsDo: Executando o Delete");
				s_QueryExec.ExecuteNonQuery();

			}
			catch (Exception ex)
			{
				r_Result.OperationException = new SerializableException(ex);
			}

			return r_Result;
		}

		/// <summary>
		/// List overload: one DELETE statement is built and run once per element, with that
		/// element's CA_CODE.
		/// </summary>
		public static OperationResult Delete(Transaction pTransaction, List<DataFieldCollection> pPosCardActionsValues)
		{
			// One result covers the whole list, so a success or failure is reported for the batch,
			// not for each element.
			OperationResult r_Result = new OperationResult(PosProductsXCardActionsTd.TableName, "Pos_ProductsXCardActions");

			try
			{
				// A single query object is reused for every element, so its parameters have to be
				// reset on each pass.
				SqlQuery s_QueryExec = new SqlQuery(pTransaction, 
													@"
                                                      DELETE FROM 
                                                          POS_PRODUCTSXCARDACTIONS
                                                      WHERE
                                                          CA_CODE = >>CA_CODE
					                                  ");

				// The statement runs once per element, bound to that element's CA_CODE alone; an
				// empty list runs nothing.
				foreach(DataFieldCollection values in pPosCardActionsValues)
				{
					s_QueryExec.Parameters.Clear();
					s_QueryExec.AddParameter(PosProductsXCardActionsTd._CA_CODE.Name, values[PosProductsXCardActionsTd._CA_CODE].DBToDecimal());

					r_Result.Trace("PosProductsXCardActionsDo: Executando o Delete");
					// A failure on any element ends the loop at once. Deletes already run stay
					// within pTransaction, later elements are not attempted, and the exception is
					// stored on the result.
					s_QueryExec.ExecuteNonQuery();
				}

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

			r_Result = new OperationResult(PosProductsXCardActionsTd.TableName, PosProductsXCardActionsTd.TableName);
			// When validation marks the result invalid, no INSERT is built or executed.
			GenericDataObject.ValidateConversion(pValues, r_Result);

			if (r_Result.IsValid)
			{
				try
				{
					s_InsertCommand = new InsertCommand(PosProductsXCardActionsTd.TableName);

					r_Result.Trace("PosProductsXCardActionsDo: Adicionando campos ao objeto de insert");

					foreach(DataField s_Field in pValues.Keys)
					{
						// Every entry in pValues is inserted with no TableFields filter, so each
						// key must be a real column, cast from DBType to ItemType by numeric
						// value.
						s_InsertCommand.Fields.Add(s_Field.Name, pValues[s_Field], (ItemType)((int)s_Field.DBType));
					}

					r_Result.Trace("PosProductsXCardActionsDo: Executando o Insert");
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
			OperationResult r_Result = new OperationResult(PosProductsXCardActionsTd.TableName, "Pos_ProductsXCardAactions");

			if (r_Result.IsValid)
			{
				try
				{
					s_UpdateCommand = new UpdateCommand(PosProductsXCardActionsTd.TableName);
					r_Result.Trace("PosProductsXCardActionsDo: Adicionando campos ao objeto de update");

					foreach(DataField s_Field in pValues.Keys)
					{
						if (PosProductsXCardActionsTd.PKFields.Contains(s_Field))
						{
							// One clause is appended per key field, joined with AND. For example,
							// keys P and Q produce "P = >>P AND Q = >>Q". With no key fields the
							// condition is empty.
							if (string.IsNullOrEmpty(s_strPk))
								s_strPk = String.Concat(s_Field.Name, " = >>", s_Field.Name);
							else
								s_strPk += String.Concat(" AND ", s_Field.Name, " = >>", s_Field.Name);

							// Key values are bound as decimals, so they must be numeric.
							s_UpdateCommand.Conditions.Add(s_Field.Name, pValues[s_Field].DBToDecimal());
						}
						else
						{

							// Every entry outside PKFields becomes a SET column.
							s_UpdateCommand.Fields.Add(s_Field.Name, pValues[s_Field], (ItemType)((int)s_Field.DBType));
						}
					}

					s_UpdateCommand.Condition = s_strPk;
					r_Result.Trace("PosProductsXCardActionsDo: Executando o Update");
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
