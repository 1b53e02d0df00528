/*
 * Inserts and updates rows of the recharge-info/usage-plan link table on the caller's transaction.
 * Insert does no conversion check and draws no key, so the caller supplies every column,
 * identifier included. Update locates its row by RIUPAPP_ID. Failures are caught and returned in
 * the OperationResult, never thrown.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
	public static class RechargeInfoXUsagePlanAppDo
	{
		
		public static OperationResult Insert(DataFieldCollection pValues, Transaction pTransaction, ConnectionInfo pConnInfo)
		{
			InsertCommand m_Command;
			OperationResult o_Result = new OperationResult(RechargeInfoXUsagePlanAppTd.TableName, "RechargeInfoXUsagePlanApp");

			
			if (o_Result.IsValid)
			{
				try 
				{
					m_Command = new InsertCommand(RechargeInfoXUsagePlanAppTd.TableName);
					
					foreach (DataField m_Field in pValues.Keys)
					{
						// Only fields listed in TableFields reach the INSERT; the caller's
						// collection is left unchanged and ReturnObject stays unset.
						if (RechargeInfoXUsagePlanAppTd.TableFields.Contains(m_Field))
							m_Command.Fields.Add(m_Field.Name, pValues[m_Field]);
					}
					
					o_Result.Trace("RechargeInfoXUsagePlanAppDo: Executando o Insert");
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
			OperationResult o_Result = new OperationResult(RechargeInfoXUsagePlanAppTd.TableName, "RechargeInfoXUsagePlanApp");
			
			if (o_Result.IsValid)
			{
				try 
				{
					m_Command = new UpdateCommand(RechargeInfoXUsagePlanAppTd.TableName);
					// The condition names only RIUPAPP_ID; its value has to come from pValues as a
					// key field.
					m_Command.Condition = string.Format(" WHERE {0} = <<{0} ", RechargeInfoXUsagePlanAppTd._RIUPAPP_ID.Name);
	
					foreach (DataField m_Field in pValues.Keys)
					{
						// Other table columns become SET values, and entries the table does not
						// define are dropped.
						if (RechargeInfoXUsagePlanAppTd.PKFields.Contains(m_Field))
						{
							m_Command.Conditions.Add(m_Field.Name, pValues[m_Field], (ItemType)((int)m_Field.DBType));
						}
						else if (RechargeInfoXUsagePlanAppTd.TableFields.Contains(m_Field))
						{
							m_Command.Fields.Add(m_Field.Name, pValues[m_Field], (ItemType)((int)m_Field.DBType));
						}
					}
					
					o_Result.Trace("RechargeInfoXUsagePlanAppDo: Executando o Update");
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
