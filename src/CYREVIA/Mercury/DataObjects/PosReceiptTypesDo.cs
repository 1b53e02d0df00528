/*
 * Inserts, updates and deletes rows of POS_RECEIPTTYPES inside the caller's transaction. Insert
 * validates conversions, draws PRT_CODE from a database sequence, adds it to the passed values and
 * returns it in the result. Update selects the row by its key field, and Delete runs a DELETE
 * whose only real filter is PRT_CODE. None of the methods throws on a database error; the
 * exception is wrapped into the returned OperationResult.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using System.Text;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
	public static class PosReceiptTypesDo
	{
		/// <summary>
		/// Only conversion checks run; a failure is recorded on pResult, and Insert checks IsValid
		/// before it touches the database.
		/// </summary>
		private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult)
		{
			GenericDataObject.ValidateConversion(pValues, pResult);
		}
		
		public static OperationResult Insert(DataFieldCollection pValues, Transaction pTransaction, ConnectionInfo pConnInfo)
		{
			InsertCommand m_Command;
			OperationResult o_Result = new OperationResult(PosReceiptTypesTd.TableName, "Pos_ReceiptTypes");

			ValidateInsert(pValues, o_Result);
			if (o_Result.IsValid)
			{
				try 
				{
					m_Command = new InsertCommand(PosReceiptTypesTd.TableName);
					
					o_Result.Trace("PosReceiptTypesDo: Pegando Sequence");
					// The key comes from the sequence through pConnInfo before the insert is
					// built, so callers leave PRT_CODE out.
					decimal _PRT_CODE = DataBaseSequence.GetNext(pConnInfo, PosReceiptTypesTd.SequenceName);
					
					o_Result.Trace("PosReceiptTypesDo: Adicionando campos ao objeto de insert");
					// The generated key is written into the caller's pValues, which keeps it after
					// the call.
					pValues.Add(PosReceiptTypesTd._PRT_CODE, _PRT_CODE);
					foreach (DataField m_Field in pValues.Keys)
					{
						// Fields not defined for the table are skipped, so extra entries in
						// pValues do no harm to the INSERT.
						if (PosReceiptTypesTd.TableFields.Contains(m_Field))
							m_Command.Fields.Add(m_Field.Name, pValues[m_Field]);
					}
					
					o_Result.Trace("PosReceiptTypesDo: Executando o Insert");
					m_Command.Execute(pTransaction);

					// ReturnObject receives the code only after Execute succeeds; on failure it
					// stays unset.
					o_Result.ReturnObject = _PRT_CODE;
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
			OperationResult o_Result = new OperationResult(PosReceiptTypesTd.TableName, "Pos_ReceiptTypes");
			
			if (o_Result.IsValid)
			{
				try 
				{
					m_Command = new UpdateCommand(PosReceiptTypesTd.TableName);
					m_Command.Condition = string.Format(" WHERE {0} = <<{0} ", PosReceiptTypesTd._PRT_CODE.Name);
	
					foreach (DataField m_Field in pValues.Keys)
					{
						// Key fields feed the condition and other table columns the SET list; for
						// example {PRT_CODE = 7, one other column} updates that column on row 7,
						// and unknown entries are dropped.
						if (PosReceiptTypesTd.PKFields.Contains(m_Field))
						{
							m_Command.Conditions.Add(m_Field.Name, pValues[m_Field], (ItemType)((int)m_Field.DBType));
						}
						else if (PosReceiptTypesTd.TableFields.Contains(m_Field))
						{
							m_Command.Fields.Add(m_Field.Name, pValues[m_Field], (ItemType)((int)m_Field.DBType));
						}
					}
					
					o_Result.Trace("PosReceiptTypesDo: Executando o Update");
					m_Command.Execute(pTransaction);
				}
				catch (Exception exc)
				{
					o_Result.OperationException = new SerializableException(exc);
				}
			}
			return o_Result;
		}
		
		public static OperationResult Delete(Transaction pTransaction, DataFieldCollection pPosReceiptTypesValues)
		{
			SqlQuery m_SqlQuery;
			OperationResult o_Result = new OperationResult(PosReceiptTypesTd.TableName, "Pos_ReceiptTypes");
			StringBuilder m_Sql = new StringBuilder();
			try
			{
				m_Sql.Append("\r\n" +
                                                      "DELETE FROM \r\n" +
                                                      "    POS_RECEIPTTYPES\r\n" +
                                                      "WHERE\r\n" +
                                                      "    1 = 1\r\n" +
                                                      "    AND PRT_CODE = >> PRT_CODE\r\n\t\t\t\t\t" +
                                                      "");
                
				m_SqlQuery = new SqlQuery(pTransaction, m_Sql.ToString());
 
                // The code is taken from the caller's values and bound as a string to the ">>
                // PRT_CODE" placeholder.
                m_SqlQuery.AddParameter(PosReceiptTypesTd._PRT_CODE.Name, pPosReceiptTypesValues[PosReceiptTypesTd._PRT_CODE].DBToString());

				o_Result.Trace("PosReceiptTypesDo: Executando o Delete");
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
