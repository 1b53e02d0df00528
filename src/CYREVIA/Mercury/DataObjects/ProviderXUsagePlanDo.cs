/*
 * Inserts and updates rows of the provider/usage-plan table on the caller's transaction. Insert
 * runs no conversion check and generates no key, so the caller must supply every column,
 * identifier included, and nothing is returned in ReturnObject. Update finds its row by PRVUP_ID.
 * Errors are caught and handed back in the OperationResult rather than thrown.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
	public static class ProviderXUsagePlanDo
	{		
		public static OperationResult Insert(DataFieldCollection pValues, Transaction pTransaction, ConnectionInfo pConnInfo)
		{
			InsertCommand m_Command;
			OperationResult o_Result = new OperationResult(ProviderXUsagePlanTd.TableName, "ProviderXUsagePlan");

			
			if (o_Result.IsValid)
			{
				try 
				{
					m_Command = new InsertCommand(ProviderXUsagePlanTd.TableName);
					
					foreach (DataField m_Field in pValues.Keys)
					{
						// Only fields listed in TableFields are written; the caller's collection
						// is not modified.
						if (ProviderXUsagePlanTd.TableFields.Contains(m_Field))
							m_Command.Fields.Add(m_Field.Name, pValues[m_Field]);
					}
					
					o_Result.Trace("ProviderXUsagePlanDo: Executando o Insert");
					m_Command.Execute(pTransaction);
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
			OperationResult o_Result = new OperationResult(ProviderXUsagePlanTd.TableName, "ProviderXUsagePlan");
			
			if (o_Result.IsValid)
			{
				try 
				{
					m_Command = new UpdateCommand(ProviderXUsagePlanTd.TableName);
					// The condition names only PRVUP_ID; its value must arrive in pValues as a key
					// field and is added to Conditions below.
					m_Command.Condition = string.Format(" WHERE {0} = <<{0} ", ProviderXUsagePlanTd._PRVUP_ID.Name);
	
					foreach (DataField m_Field in pValues.Keys)
					{
						// Other table columns become SET values, and entries the table does not
						// define are ignored.
						if (ProviderXUsagePlanTd.PKFields.Contains(m_Field))
						{
							m_Command.Conditions.Add(m_Field.Name, pValues[m_Field], (ItemType)((int)m_Field.DBType));
						}
						else if (ProviderXUsagePlanTd.TableFields.Contains(m_Field))
						{
							m_Command.Fields.Add(m_Field.Name, pValues[m_Field], (ItemType)((int)m_Field.DBType));
						}
					}
					
					o_Result.Trace("ProviderXUsagePlanDo: Executando o Update");
					m_Command.Execute(pTransaction);
				}
				catch (Exception exc)
				{
					o_Result.OperationException = new SerializableException(exc);
				}
			}
			return o_Result;
		}

	}
}
