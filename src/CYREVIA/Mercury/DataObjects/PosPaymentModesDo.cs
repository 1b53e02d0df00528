/*
 * Inserts, updates and deletes rows of POS_PAYMENTMODES on the caller's transaction. Insert checks
 * conversions first, then takes PPM_CODE from a database sequence, adds it to the caller's values
 * and returns it as ReturnObject. Update matches the row by its key field, and Delete issues a
 * DELETE filtered on PPM_CODE. Exceptions are caught and stored in the returned OperationResult,
 * so the caller learns about failure only by inspecting it.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using System.Text;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
	public static class PosPaymentModesDo
	{
		/// <summary>
		/// Wraps the generic conversion check; any error is recorded on pResult, which Insert then
		/// tests.
		/// </summary>
		private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult)
		{
			GenericDataObject.ValidateConversion(pValues, pResult);
		}
		
		public static OperationResult Insert(DataFieldCollection pValues, Transaction pTransaction, ConnectionInfo pConnInfo)
		{
			InsertCommand m_Command;
			OperationResult o_Result = new OperationResult(PosPaymentModesTd.TableName, "Pos_PaymentModes");

			ValidateInsert(pValues, o_Result);
			if (o_Result.IsValid)
			{
				try 
				{
					m_Command = new InsertCommand(PosPaymentModesTd.TableName);
					
					o_Result.Trace("PosPaymentModesDo: Pegando Sequence");
					// The new code comes from the sequence through pConnInfo, so callers must not
					// supply PPM_CODE.
					decimal _PPM_CODE = DataBaseSequence.GetNext(pConnInfo, PosPaymentModesTd.SequenceName);
					
					o_Result.Trace("PosPaymentModesDo: Adicionando campos ao objeto de insert");
					// The caller's collection is changed here and keeps the generated key after
					// the method returns.
					pValues.Add(PosPaymentModesTd._PPM_CODE, _PPM_CODE);
					foreach (DataField m_Field in pValues.Keys)
					{
						// Entries whose field is not a column of this table are left out of the
						// INSERT.
						if (PosPaymentModesTd.TableFields.Contains(m_Field))
							m_Command.Fields.Add(m_Field.Name, pValues[m_Field]);
					}
					
					o_Result.Trace("PosPaymentModesDo: Executando o Insert");
					m_Command.Execute(pTransaction);

					// Set only after a successful Execute; when the insert throws, the result
					// carries the exception and no code.
					o_Result.ReturnObject = _PPM_CODE;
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
			OperationResult o_Result = new OperationResult(PosPaymentModesTd.TableName, "Pos_PaymentModes");
			
			if (o_Result.IsValid)
			{
				try 
				{
					m_Command = new UpdateCommand(PosPaymentModesTd.TableName);
					m_Command.Condition = string.Format(" WHERE {0} = <<{0} ", PosPaymentModesTd._PPM_CODE.Name);
	
					// Key fields go to the condition and other table columns to the SET list; for
					// {PPM_CODE = 3, one other column}, row 3 gets that column, and entries not
					// defined for the table are ignored.
					foreach (DataField m_Field in pValues.Keys)
					{
						if (PosPaymentModesTd.PKFields.Contains(m_Field))
						{
							m_Command.Conditions.Add(m_Field.Name, pValues[m_Field], (ItemType)((int)m_Field.DBType));
						}
						else if (PosPaymentModesTd.TableFields.Contains(m_Field))
						{
							m_Command.Fields.Add(m_Field.Name, pValues[m_Field], (ItemType)((int)m_Field.DBType));
						}
					}
					
					o_Result.Trace("PosPaymentModesDo: Executando o Update");
					m_Command.Execute(pTransaction);
				}
				catch (Exception exc)
				{
					o_Result.OperationException = new SerializableException(exc);
				}
			}
			return o_Result;
		}
		
		public static OperationResult Delete(Transaction pTransaction, DataFieldCollection pPosPaymentModesValues)
		{
			SqlQuery m_SqlQuery;
			OperationResult o_Result = new OperationResult(PosPaymentModesTd.TableName, "Pos_PaymentModes");
			StringBuilder m_Sql = new StringBuilder();
			try
			{
				m_Sql.Append("\r\n" +
                                                      "DELETE FROM \r\n" +
                                                      "    POS_PAYMENTMODES\r\n" +
                                                      "WHERE\r\n" +
                                                      "    1 = 1\r\n" +
                                                      "    AND PPM_CODE = >> PPM_CODE\r\n\t\t\t\t\t" +
                                                      "");
                
				m_SqlQuery = new SqlQuery(pTransaction, m_Sql.ToString());
 
                // PPM_CODE is read from the caller's values and bound as a string to the ">>
                // PPM_CODE" placeholder.
                m_SqlQuery.AddParameter(PosPaymentModesTd._PPM_CODE.Name, pPosPaymentModesValues[PosPaymentModesTd._PPM_CODE].DBToString());

				o_Result.Trace("PosPaymentModesDo: Executando o Delete");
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
