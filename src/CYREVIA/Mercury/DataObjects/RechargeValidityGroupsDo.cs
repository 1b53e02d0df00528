/*
 * Updates rows of the recharge validity groups table on the caller's transaction; there is no
 * insert or delete. The caller's values are split into key values and column values, and any
 * exception is stored in the returned OperationResult instead of being thrown.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
	public static class RechargeValidityGroupsDo
	{
		
		public static OperationResult Update(Transaction pTransaction, DataFieldCollection pValues)
		{
			UpdateCommand m_Command;
			OperationResult o_Result = new OperationResult(RechargeValidityGroupsTd.TableName, "RechargeValidityGroups");
			
			if (o_Result.IsValid)
			{
				try 
				{
					m_Command = new UpdateCommand(RechargeValidityGroupsTd.TableName);
					// The condition is fixed to RVG_ID; the matching value must be present in
					// pValues as a field listed in PKFields.
					m_Command.Condition = string.Format(" WHERE {0} = <<{0} ", RechargeValidityGroupsTd._RVG_ID.Name);
	
					// Entries that are neither keys nor table fields contribute nothing, so extra
					// fields in pValues are harmless.
					foreach (DataField m_Field in pValues.Keys)
					{
						if (RechargeValidityGroupsTd.PKFields.Contains(m_Field))
						{
							m_Command.Conditions.Add(m_Field.Name, pValues[m_Field], (ItemType)((int)m_Field.DBType));
						}
						else if (RechargeValidityGroupsTd.TableFields.Contains(m_Field))
						{
							m_Command.Fields.Add(m_Field.Name, pValues[m_Field], (ItemType)((int)m_Field.DBType));
						}
					}
					
					o_Result.Trace("RechargeValidityGroupsDo: Executando o Update");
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
