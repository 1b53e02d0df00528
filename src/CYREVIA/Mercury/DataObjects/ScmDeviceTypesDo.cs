/*
 * Inserts, updates and deletes rows of SCM_DEVICETYPES on the caller's transaction. Insert checks
 * conversions, takes SDT_ID from a database sequence, adds it to the caller's values and returns
 * it. Update finds its row by SDT_ID. Delete hands the whole value collection to the query as
 * parameters. Each method catches its exceptions and returns them in the OperationResult, so
 * callers must check it.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using System.Text;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
	public static class ScmDeviceTypesDo
	{
		/// <summary>
		/// Only the generic conversion check runs; its errors go on pResult, and Insert stops if
		/// pResult is invalid.
		/// </summary>
		private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult)
		{
			GenericDataObject.ValidateConversion(pValues, pResult);
		}
		
		public static OperationResult Insert(DataFieldCollection pValues, Transaction pTransaction, ConnectionInfo pConnInfo)
		{
			InsertCommand m_Command;
			OperationResult o_Result = new OperationResult(ScmDeviceTypesTd.TableName, "Scm_DeviceTypes");

			ValidateInsert(pValues, o_Result);
			if (o_Result.IsValid)
			{
				try 
				{
					m_Command = new InsertCommand(ScmDeviceTypesTd.TableName);
					
					o_Result.Trace("ScmDeviceTypesDo: Pegando Sequence");
					// SDT_ID is drawn from the sequence through pConnInfo before any field is
					// added, so callers never supply it.
					decimal _SDT_ID = DataBaseSequence.GetNext(pConnInfo, ScmDeviceTypesTd.SequenceName);
					
					o_Result.Trace("ScmDeviceTypesDo: Adicionando campos ao objeto de insert");
					// The caller's collection gains the new key and still holds it after the
					// method returns.
					pValues.Add(ScmDeviceTypesTd._SDT_ID, _SDT_ID);
					foreach (DataField m_Field in pValues.Keys)
					{
						// Fields not defined for the table are left out of the INSERT.
						if (ScmDeviceTypesTd.TableFields.Contains(m_Field))
							m_Command.Fields.Add(m_Field.Name, pValues[m_Field]);
					}
					
					o_Result.Trace("ScmDeviceTypesDo: Executando o Insert");
					m_Command.Execute(pTransaction);

					// Assigned only after Execute succeeds; on an exception the result holds the
					// error and no id.
					o_Result.ReturnObject = _SDT_ID;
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
			OperationResult o_Result = new OperationResult(ScmDeviceTypesTd.TableName, "Scm_DeviceTypes");
			
			if (o_Result.IsValid)
			{
				try 
				{
					m_Command = new UpdateCommand(ScmDeviceTypesTd.TableName);
					m_Command.Condition = string.Format(" WHERE {0} = <<{0} ", ScmDeviceTypesTd._SDT_ID.Name);
	
					// Key fields become condition values and other table columns become SET
					// values; for {SDT_ID = 2, one other column}, that column is updated on row 2,
					// and unknown entries are ignored.
					foreach (DataField m_Field in pValues.Keys)
					{
						if (ScmDeviceTypesTd.PKFields.Contains(m_Field))
						{
							m_Command.Conditions.Add(m_Field.Name, pValues[m_Field], (ItemType)((int)m_Field.DBType));
						}
						else if (ScmDeviceTypesTd.TableFields.Contains(m_Field))
						{
							m_Command.Fields.Add(m_Field.Name, pValues[m_Field], (ItemType)((int)m_Field.DBType));
						}
					}
					
					o_Result.Trace("ScmDeviceTypesDo: Executando o Update");
					m_Command.Execute(pTransaction);
				}
				catch (Exception exc)
				{
					o_Result.OperationException = new SerializableException(exc);
				}
			}
			return o_Result;
		}
		
		public static OperationResult Delete(Transaction pTransaction, DataFieldCollection pScmDeviceTypesValues)
		{
			SqlQuery m_SqlQuery;
			OperationResult o_Result = new OperationResult(ScmDeviceTypesTd.TableName, "Scm_DeviceTypes");
			StringBuilder m_Sql = new StringBuilder();
			try
			{
				m_Sql.Append("\r\n" +
                                                      "DELETE FROM \r\n" +
                                                      "    SCM_DEVICETYPES\r\n" +
                                                      "WHERE\r\n" +
                                                      "    1 = 1\r\n\t\t\t\t\t" +
                                                      "");
                
				m_SqlQuery = new SqlQuery(pTransaction, m_Sql.ToString());
 
                // Every entry of the caller's collection is added as a query parameter.
                m_SqlQuery.AddParameter(pScmDeviceTypesValues);

				o_Result.Trace("ScmDeviceTypesDo: Executando o Delete");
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
