/*
 * Inserts one system-user row and returns its id. When the caller passes no transaction, it opens
 * its own from pDataBase and commits or rolls it back itself. The id returned is the highest
 * RCSYSTEMUSERID read after the insert.
 */
using System;
using System.Xml.Serialization;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
	public static class RCSystemUserDo
	{
		public static OperationResult Insert(DataFieldCollection pValues, DataBase pDataBase, Transaction pTransaction)
		{	
			// A null pTransaction means this method owns the transaction and must finish it below.
			bool ownTransaction = pTransaction == null;
			InsertCommand m_Command;
			OperationResult o_Result = new OperationResult(RCSystemUserTd.TableName, "RCSystemUser");


			//Só executa caso Result seja válido pelos validadores anteriores.
			if (o_Result.IsValid)
			{
				try 
				{
					if (ownTransaction)
					{
						o_Result.Trace("RCSystemUser: Transação local, instanciando banco...");
						pTransaction = new Transaction(pDataBase);
					}

					m_Command = new InsertCommand(RCSystemUserTd.TableName);

					foreach (DataField m_Field in pValues.Keys)
					{
						// Every entry in pValues is written, typed from its DBType; no table-field
						// filter is applied.
						m_Command.Fields.Add(m_Field.Name, pValues[m_Field], (ItemType)((int)m_Field.DBType));
					}

					decimal returnvalue = -1;

					o_Result.Trace("RCSystemUser: Executando o Insert");
					m_Command.Execute(pTransaction);

                    // The maximum id is read through the same transaction after the insert, so the
                    // new row is visible to it.
                    returnvalue = DataBaseSequence.GetMaxValueField(RCSystemUserTd.TableName, RCSystemUserTd._RCSYSTEMUSERID.Name, pTransaction);
					
					o_Result.ReturnObject = returnvalue;
				}
				catch (Exception exc)
				{
					o_Result.OperationException = new SerializableException(exc);
				}

				// Commit runs only when the result is still valid; a transaction passed in by the
				// caller is never committed or rolled back here.
				if (ownTransaction)
				{
					if (o_Result.IsValid)
					{
						o_Result.Trace("RCSystemUser: Insert finalizado, executando commit");
						pTransaction.Commit();
					}
					else
					{
						o_Result.Trace("RCSystemUser: Insert com erros, executando rollback");
						if (pTransaction != null)
						{
							pTransaction.Rollback();
						}
					}
				}
			}
			return o_Result;
		}
		
	}
}
