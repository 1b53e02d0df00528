/*
 * Inserts, updates and deletes rows of POS_LOCATIONS, each call running on the transaction the
 * caller passes. Insert checks value conversions, draws a new PL_CODE from a database sequence,
 * adds it to the caller's values and returns it in the result. Update finds the row by its key
 * field, and Delete runs a hand-written DELETE with PL_CODE as its parameter. Database errors are
 * not thrown: each method catches the exception and stores it in the returned OperationResult, so
 * callers must check that result.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using System.Text;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
	public static class PosLocationsDo
	{
		/// <summary>
		/// Only conversion checks run here; a failure is recorded on pResult, and Insert reads
		/// IsValid before it touches the database.
		/// </summary>
		private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult)
		{
			GenericDataObject.ValidateConversion(pValues, pResult);
		}
		
		public static OperationResult Insert(DataFieldCollection pValues, Transaction pTransaction, ConnectionInfo pConnInfo)
		{
			InsertCommand m_Command;
			OperationResult o_Result = new OperationResult(PosLocationsTd.TableName, "Pos_Locations");

			ValidateInsert(pValues, o_Result);
			if (o_Result.IsValid)
			{
				try 
				{
					m_Command = new InsertCommand(PosLocationsTd.TableName);
					
					o_Result.Trace("PosLocationsDo: Pegando Sequence");
					// The key is taken from the sequence through pConnInfo before the insert is
					// built, so callers never supply PL_CODE themselves.
					decimal _PL_CODE = DataBaseSequence.GetNext(pConnInfo, PosLocationsTd.SequenceName);
					
					o_Result.Trace("PosLocationsDo: Adicionando campos ao objeto de insert");
					// This writes into the caller's collection, so after the call pValues also
					// holds the new key.
					pValues.Add(PosLocationsTd._PL_CODE, _PL_CODE);
					foreach (DataField m_Field in pValues.Keys)
					{
						// Entries that are not columns of the table are skipped instead of
						// reaching the INSERT.
						if (PosLocationsTd.TableFields.Contains(m_Field))
							m_Command.Fields.Add(m_Field.Name, pValues[m_Field]);
					}
					
					o_Result.Trace("PosLocationsDo: Executando o Insert");
					m_Command.Execute(pTransaction);

					// ReturnObject is set only after Execute returns; if the insert throws, it
					// stays unset and OperationException holds the error.
					o_Result.ReturnObject = _PL_CODE;
				}
				catch (Exception exc)
				{
					o_Result.OperationException = new SerializableException(exc);
				}
			}
			return o_Result;
		}
		
		public static OperationResult Update(Transaction pTransaction, DataFieldCollection pValues)
		{
			UpdateCommand m_Command;
			OperationResult o_Result = new OperationResult(PosLocationsTd.TableName, "Pos_Locations");
			
			if (o_Result.IsValid)
			{
				try 
				{
					m_Command = new UpdateCommand(PosLocationsTd.TableName);
					m_Command.Condition = string.Format(" WHERE {0} = <<{0} ", PosLocationsTd._PL_CODE.Name);
	
					// Key fields become condition values and other table columns become SET
					// values; for example {PL_CODE = 5, one other column} sets that column on row
					// 5, and entries the table does not define are dropped.
					foreach (DataField m_Field in pValues.Keys)
					{
						if (PosLocationsTd.PKFields.Contains(m_Field))
						{
							m_Command.Conditions.Add(m_Field.Name, pValues[m_Field], (ItemType)((int)m_Field.DBType));
						}
						else if (PosLocationsTd.TableFields.Contains(m_Field))
						{
							m_Command.Fields.Add(m_Field.Name, pValues[m_Field], (ItemType)((int)m_Field.DBType));
						}
					}
					
					o_Result.Trace("PosLocationsDo: Executando o Update");
					m_Command.Execute(pTransaction);
				}
				catch (Exception exc)
				{
					o_Result.OperationException = new SerializableException(exc);
				}
			}
			return o_Result;
		}
		
		public static OperationResult Delete(Transaction pTransaction, DataFieldCollection pPosLocationsValues)
		{
			SqlQuery m_SqlQuery;
			OperationResult o_Result = new OperationResult(PosLocationsTd.TableName, "Pos_Locations");
			StringBuilder m_Sql = new StringBuilder();
			try
			{
				m_Sql.Append("\r\n" +
                                                      "DELETE FROM \r\n" +
                                                      "    POS_LOCATIONS\r\n" +
                                                      "WHERE\r\n" +
                                                      "    1 = 1\r\n" +
                                                      "    AND PL_CODE = >> PL_CODE\r\n\t\t\t\t\t" +
                                                      "");
                
				m_SqlQuery = new SqlQuery(pTransaction, m_Sql.ToString());
 
                // The key value is passed as a string for the ">> PL_CODE" placeholder in the
                // statement above.
                m_SqlQuery.AddParameter(PosLocationsTd._PL_CODE.Name, pPosLocationsValues[PosLocationsTd._PL_CODE].DBToString());

				o_Result.Trace("PosLocationsDo: Executando o Delete");
				m_SqlQuery.ExecuteNonQuery();
			}
			catch (Exception exc)
			{
				o_Result.OperationException = new SerializableException(exc);
			}
			return o_Result;
		}
	}
}
