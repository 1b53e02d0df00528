/*
 * Validates and writes rows of the card table, and checks whether a given card exists. Callers
 * pass either a ConnectionInfo or a DataBase, and the method then creates its own transaction and
 * finishes it. Or they pass an existing Transaction, which the method uses but never commits or
 * rolls back. Each write validates the field collection into an OperationResult first. It then
 * builds an insert or update command from the collection's keys, and records exceptions from the
 * write on that result.
 */
using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.DataObjects.QueryDictionaries;

namespace CYREVIA.Mercury.DataObjects
{
	public static class CardDo
	{
		#region Insert

		/// <summary>
		/// Insert only checks that the values convert; no field is marked required here.
		/// </summary>
		private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult)
		{
			GenericDataObject.ValidateConversion(pValues, pResult);
		}

		#endregion

		#region UPDATE

		/// <summary>
		/// Required-field checks run only after conversion passes. The three required fields are
		/// the composite key that Update uses in its WHERE clause.
		/// </summary>
		private static void ValidateUpdate(DataFieldCollection pValues, OperationResult pResult, DataBase pDataBase)
		{
			GenericDataObject.ValidateConversion(pValues, pResult);

			if (pResult.IsValid == true)
			{
				GenericDataObject.ValidateRequired(CardTd._ISS_ID, pValues, pResult);
				GenericDataObject.ValidateRequired(CardTd._CD_ID, pValues, pResult);
				GenericDataObject.ValidateRequired(CardTd._CRD_SNR, pValues, pResult);
			}
		}

		#endregion

		#region ValidateCardExists

		/// <summary>
		/// Método estático que contém as regras para verificar se o cartão existe
		/// </summary>
		public static void ValidateCardExists(decimal pISS_ID, decimal pCD_ID, decimal pCRD_SNR,OperationResult pResult, Transaction pTransaction)
		{
			// Runs the existence query inside the caller's transaction, binding the three key
			// parts by name.
			SqlQuery q = new SqlQuery(pTransaction, CardQd.qCardCheckExists);
			q.AddParameter("ISS_ID", pISS_ID);
			q.AddParameter("CD_ID", pCD_ID);
			q.AddParameter("CRD_SNR", pCRD_SNR);

			object resultado = q.ExecuteScalar();
			int result;
			
			// The scalar is parsed as an integer. Only a value of 0 marks CRD_SNR as not existing;
			// any other number, or text that is not an integer, leaves pResult unchanged.
			if (int.TryParse(resultado.ToString(), out result))
			{
				if (result == 0)
				{
					pResult.InvalidField(CardTd._CRD_SNR.Name, "Doesnt_Exists", null);
				}
			}

		}

		#endregion

		#region INSERT

		/// <summary>
		/// Método estático que contém as regras para inclusão de dados
		/// </summary>
		public static OperationResult Insert(DataFieldCollection pValues, ConnectionInfo pInfo)
		{
			// Opens a database from the connection info and goes through the DataBase overload, so
			// the insert gets a transaction of its own.
			return Insert(Instance.CreateDatabase(pInfo), pValues);			
		}

		public static OperationResult Insert(DataBase pDataBase, DataFieldCollection pValues)
		{
			if (pDataBase != null)
				return Insert(pDataBase, null, pValues);
			else
				throw new Exception(ErrorCodes.DataBase_CannotBeNull);
		}

		/// <summary>
		/// With a caller transaction the DataBase argument is null, because the core overload only
		/// needs it when it must create a transaction.
		/// </summary>
		public static OperationResult Insert(Transaction pTransaction, DataFieldCollection pValues)
		{
			if (pTransaction != null)
				return Insert(null, pTransaction, pValues);
			else
				throw new Exception(ErrorCodes.Transaction_CannotBeNull); ;
		}

		public static OperationResult Insert(DataBase pDataBase, Transaction pTransaction, DataFieldCollection pValues)
		{
			// A null transaction means this call owns it: it creates the transaction below and
			// commits or rolls it back at the end.
			bool localTransaction = (pTransaction == null);
			InsertCommand insert;
			OperationResult result = new OperationResult(CardTd.TableName,  CardTd.TableName);
			#region Validate

			ValidateInsert(pValues, result);


			#endregion

			if (result.IsValid)
			{
				try
				{
					#region Local transaction
					// take over pTransaction
					if (localTransaction)
					{
						result.Trace("CardDo: Transação local, instanciando banco...");
						pTransaction = new Transaction(pDataBase);
					}
					#endregion

					#region Insert
					insert = new InsertCommand(CardTd.TableName);
					result.Trace("CardDo: Adicionando campos ao objeto de insert");

					// Every key in pValues becomes an insert column typed from its DataField's
					// DBType, so any field present is written.
					foreach (DataField field in pValues.Keys)
					{
						insert.Fields.Add(field.Name, pValues[field], (ItemType)field.DBType);
					}

					result.Trace("CardDo: Executando o Insert");
					insert.Execute(pTransaction);
					#endregion
				}
				catch (Exception genericException)
				{
					result.OperationException = new SerializableException(genericException);
				}
			}
			#region Local transaction
			// Runs only when a local transaction was created; the commit/rollback choice follows
			// result.IsValid after the insert.
			if (localTransaction && pTransaction != null)
			{
				if (result.IsValid)
				{
					result.Trace("CardDo: Insert finalizado, executando commit");
					pTransaction.Commit();
				}
				else
				{
					result.Trace("CardDo: Insert realizado com erros, executando rollback");
					pTransaction.Rollback();
				}
			}
			#endregion

			return result;
		}

		#endregion
		
		#region UPDATE

		public static OperationResult Update(DataBase pDataBase, Transaction pTransaction, DataFieldCollection pValues)
		{
			bool localTransaction = (pTransaction == null);
			UpdateCommand update;
			OperationResult result = new OperationResult(CardTd.TableName,"Cards");

			#region Validate

			ValidateUpdate(pValues, result, pDataBase);

			#endregion

			if (result.IsValid)
			{
				try
				{
					#region Local transaction
					// take over pTransaction
					if (localTransaction)
					{
						result.Trace("Cards: Transação local, instanciando banco...");
						pTransaction = new Transaction(pDataBase);
					}
					#endregion

					#region Update
					update = new UpdateCommand(CardTd.TableName);
					result.Trace("Cards: Adicionando campos ao objeto de update");
					foreach (DataField field in pValues.Keys)
					{
						// Key fields stay out of the SET list because they identify the row. For
						// example, ISS_ID 1, CD_ID 2, CRD_SNR 3 plus one other field gives one SET
						// column and three conditions.
						if (field != CardTd._ISS_ID && field != CardTd._CD_ID && field !=CardTd._CRD_SNR)
						{
							update.Fields.Add(field.Name, pValues[field], (ItemType)field.DBType);
						}
					}
					// Each <<name marker must match a name added to Conditions just below.
					update.Condition = string.Format("WHERE {0} = <<{0} AND {1} = <<{1} AND {2} = <<{2} ", CardTd._ISS_ID.Name, CardTd._CD_ID.Name, CardTd._CRD_SNR.Name);
					update.Conditions.Add(CardTd._ISS_ID.Name, pValues[CardTd._ISS_ID]);
					update.Conditions.Add(CardTd._CD_ID.Name, pValues[CardTd._CD_ID]);
					update.Conditions.Add(CardTd._CRD_SNR.Name, pValues[CardTd._CRD_SNR]);

					result.Trace("Cards: Executando o Update");
					update.Execute(pTransaction);
					#endregion

					#region Local transaction
					// A local transaction is committed only on success; an exception rolls it
					// back.
					if (localTransaction)
					{
						// The commit sits inside the try, so it runs only when the update did not
						// throw.
						if (result.IsValid)
						{
							result.Trace("Cards: Update finalizado, executando commit");
							pTransaction.Commit();
						}
					}
					#endregion
				}
				catch (Exception genericException)
				{
					result.OperationException = new SerializableException(genericException);
					// Rolls back only a transaction this call created, and only once it was
					// actually constructed.
					if (localTransaction && pTransaction != null)
						pTransaction.Rollback();
				}
			}

			return result;
		}
		#endregion
       
	}
}
