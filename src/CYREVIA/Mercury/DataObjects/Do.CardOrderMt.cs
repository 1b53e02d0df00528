/*
 * Validates and writes rows of the card order table and marks orders as cancelled. An insert takes
 * its key from a database sequence, adds it and a sequence number of 1 to the caller's values, and
 * returns the new key in the result. Update and Cancel address a row by its COM_ID. As in the
 * other data objects, a null transaction makes the method create, commit and roll back its own. A
 * supplied transaction is left for the caller to finish.
 */
using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.QueryDictionaries;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
	public static class CardOrderMtDo
	{
		#region ValidateInsert

		/// <summary>
		/// The five required fields are checked only when every value converts.
		/// </summary>
		private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult)
		{
			GenericDataObject.ValidateConversion(pValues, pResult);
			if (pResult.IsValid == true)
			{
				GenericDataObject.ValidateRequired(CardOrderMtTd._PRV_ID,						pValues, pResult);
				GenericDataObject.ValidateRequired(CardOrderMtTd._COM_VALUE,					pValues, pResult);
				GenericDataObject.ValidateRequired(CardOrderMtTd._COM_STATUS,					pValues, pResult);
				GenericDataObject.ValidateRequired(CardOrderMtTd._COM_REGDATE,					pValues, pResult);
				GenericDataObject.ValidateRequired(CardOrderMtTd._COM_REGUSER,					pValues, pResult);
			}
		}

		#endregion

		#region INSERT

		/// <summary>
		/// Opens a database from the connection info, so the insert runs in a transaction created
		/// for this call.
		/// </summary>
		public static OperationResult Insert(DataFieldCollection pValues, ConnectionInfo pInfo)
		{
			return Insert(Instance.CreateDatabase(pInfo), pValues);			
		}

		public static OperationResult Insert(DataBase pDataBase, DataFieldCollection pValues)
		{
			if (pDataBase != null)			
				return Insert(pDataBase, null, pValues);			
			else
				throw new Exception(ErrorCodes.DataBase_CannotBeNull);
		}

		public static OperationResult Insert(Transaction pTransaction, DataFieldCollection pValues)
		{
			if (pTransaction != null)
				return Insert(null, pTransaction, pValues);
			else
				throw new Exception(ErrorCodes.Transaction_CannotBeNull); ;
		}

		/// <summary>
		/// Método estático que contém as regras para inclusão de dados
		/// </summary>
		public static OperationResult Insert(DataBase pDataBase, Transaction pTransaction, DataFieldCollection pValues)
		{
			// A null transaction marks it as local, to be created and finished inside this method.
			bool localTransaction = (pTransaction == null);
			InsertCommand insert;
			OperationResult result = new OperationResult(CardOrderMtTd.TableName, "CardOderMtDo");
			// Stays -1 unless the sequence is read, and is copied to ReturnObject only after the
			// insert executes.
			decimal com_id = -1; // pega o ID gerado pela sequence
			#region Validate

			ValidateInsert(pValues, result);

			#endregion

			#region Conversion

			GenericDataObject.ValidateConversion(pValues, result);
			#endregion

			if (result.IsValid)
			{
				try
				{
					#region Local transaction
					// take over pTransaction
					if (localTransaction)
					{
						result.Trace("CardOrderMt: Transação local, instanciando banco...");
						pTransaction = new Transaction(pDataBase);
					}
					#endregion

					#region Insert
					insert = new InsertCommand(CardOrderMtTd.TableName);
					result.Trace("CardOrderMt: Pegando Sequence");
					// With a caller transaction pDataBase is null, so the sequence is read through
					// the transaction's DataBase.
					com_id = DataBaseSequence.GetNext(pDataBase ?? pTransaction.DataBase, CardOrderMtTd._COM_ID.Name);
					result.Trace("CardOrderMt: Adicionando campos ao objeto de insert");
					
					// COM_ID and COM_SEQNBR are added to pValues itself, before the loop, so they
					// are written with the caller's fields.
					pValues.Add(CardOrderMtTd._COM_ID, com_id);
					pValues.Add(CardOrderMtTd._COM_SEQNBR, 1);

					foreach (DataField field in pValues.Keys)
					{
						insert.Fields.Add(field.Name, pValues[field], (ItemType)field.DBType);
					}

					result.Trace("CardOrderMt: Executando o Insert");
					insert.Execute(pTransaction);
					// Callers read the new order key from ReturnObject.
					result.ReturnObject = com_id;
					#endregion
				}
				catch (Exception genericException)
				{
					result.OperationException = new SerializableException(genericException);
				}
			}
			#region Local transaction
			// Commit or rollback depends on result.IsValid once validation and the insert have
			// run.
			if (localTransaction && pTransaction != null)
			{
				if (result.IsValid)
				{
					result.Trace("CardOrderMt: Insert finalizado, executando commit");
					pTransaction.Commit();
				}
				else
				{
					result.Trace("CardOrderMt: Insert com erro, executando rollback");
					pTransaction.Rollback();
				}
			}
			#endregion

			return result;
		}

        #endregion

        #region UPDATE

        /// <summary>
        /// Passes a null transaction, so the core overload creates and finishes its own.
        /// </summary>
        public static OperationResult Update(DataFieldCollection pCardOrderMtValues, DataBase pDataBase)
        {
            if (pDataBase != null)
                return Update(pCardOrderMtValues, pDataBase, null);
            else
                throw new Exception(ErrorCodes.DataBase_CannotBeNull);
        }

        /// <summary>
        /// Opens a database from the connection info and reuses the DataBase overload.
        /// </summary>
        public static OperationResult Update(DataFieldCollection pCardOrderMtValues, ConnectionInfo pInfo)
        {
            return Update(pCardOrderMtValues, Instance.CreateDatabase(pInfo));
        }

        public static OperationResult Update(DataFieldCollection pCardOrderMtValues, DataBase pDataBase, Transaction pTransaction)
        {
            // This overload does no field validation before building the update.
            bool localTransaction = (pTransaction == null);
            UpdateCommand update;
            OperationResult result = new OperationResult(CardOrderMtTd.TableName, "CardOrderMt");

			if (result.IsValid)
            {
                try
                {
                    #region Local transaction
                    // take over pTransaction
                    if (localTransaction)
                    {
                        result.Trace("CardOrderMt: Transação local, instanciando banco...");
                        pTransaction = new Transaction(pDataBase);
                    }
                    #endregion
                    
                    #region Update
                    update = new UpdateCommand(CardOrderMtTd.TableName);
                    result.Trace("CardOrderMt: Adicionando campos ao objeto de update");
                    // Every field in the collection, COM_ID included, is added to the SET list.
                    foreach (DataField field in pCardOrderMtValues.Keys)
                    {
                        update.Fields.Add(field.Name, pCardOrderMtValues[field], (ItemType)field.DBType);
                    }

                    // COM_ID is also the row filter: its value is converted with DBToDecimal and
                    // bound to the <<COM_ID marker.
                    update.Condition = string.Format("{0} = <<{0}", CardOrderMtTd._COM_ID.Name);
                    update.Conditions.Add(CardOrderMtTd._COM_ID.Name, pCardOrderMtValues[CardOrderMtTd._COM_ID].DBToDecimal());

                    result.Trace("cardOrderMt: Executando o Update");
                    update.Execute(pTransaction);

                    #region Local transaction
                    // Commit runs whenever the update succeeds with a local transaction.
                    if (localTransaction)
                    {
                        // Commit and rollback happen inside the try, so a thrown update skips them
                        // and reaches the catch instead.
                        if (result.IsValid)
                        {
                            result.Trace("CardOrderMt: Update finalizado, executando commit");
                            pTransaction.Commit();
                        }
                        else
                        {
                            pTransaction.Rollback();
                        }
                    }
                    #endregion
                    #endregion
                }
                catch (Exception genericException)
                {
                    result.OperationException = new SerializableException(genericException);
                    // Only a transaction created by this call is rolled back.
                    if (localTransaction)
                        pTransaction.Rollback();
                }
            }
            return result;
        }

        #endregion

        /// <summary>
        /// Cancelling rewrites the status of the order chosen by COM_ID. Only that key is read from
        /// pValues.
        /// </summary>
        public static OperationResult Cancel(DataBase pDataBase, Transaction pTransaction, DataFieldCollection pValues)
        {
            bool localTransaction = (pTransaction == null);
            UpdateCommand update;
            OperationResult result = new OperationResult(CardOrderMtTd.TableName, "CardOrderMtDo");

            if (result.IsValid)
            {
                try
                {
                    #region Local transaction
                    // take over pTransaction
                    if (localTransaction)
                    {
                        result.Trace("CardOrder: Transação local, instanciando banco...");
                        pTransaction = new Transaction(pDataBase);
                    }
                    #endregion

                    #region Update
                    update = new UpdateCommand(CardOrderMtTd.TableName);

                    update.Condition = string.Format(" WHERE {0} = <<{0}", CardOrderMtTd._COM_ID.Name);
                    // The key is bound with its column's declared DBType.
                    update.Conditions.Add(CardOrderMtTd._COM_ID.Name, pValues[CardOrderMtTd._COM_ID], (ItemType)CardOrderMtTd._COM_ID.DBType);

                    // The status is set to the fixed value "D".
                    update.Fields.Add(CardOrderMtTd._COM_STATUS.Name, "D", (ItemType)DataFieldType.Varchar);
                    result.Trace("CardOrder: Executando o Update");
                    update.Execute(pTransaction);
                    #endregion
                }
                catch (Exception genericException)
                {
                    result.OperationException = new SerializableException(genericException);
                }
                #region Local transaction
                // This block sits inside the IsValid check, so it runs once the transaction has
                // been set up and the update attempted.
                if (localTransaction)
                {
                    if (result.IsValid)
                    {
                        result.Trace("CardOrder: Cancel finalizado, executando commit");
                        pTransaction.Commit();
                    }
                    else
                    {
                        result.Trace("CardOrder: Cancel com erros, executando rollback");
                        pTransaction.Rollback();
                    }
                }
                #endregion
            }

            return result;
        }

    }
}
