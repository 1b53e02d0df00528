/*
 * Validates and writes rows of the card order group table, keyed by a COMGRP_ID taken from a
 * database sequence. Insert follows the local-transaction pattern used by the other data objects.
 * Update works only inside a transaction the caller supplies and leaves it open. Update splits the
 * incoming fields into key conditions and SET columns using the table's PK field list.
 */
using System;

using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.QueryDictionaries;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
	public static class CardOrderMtGroupDo
	{
		#region ValidateInsert
		/// <summary>
		/// Unlike the order table, required fields are checked even after a conversion failure, so
		/// one result may list both kinds of errors.
		/// </summary>
		private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult)
		{
			GenericDataObject.ValidateConversion(pValues, pResult);
			GenericDataObject.ValidateRequired(CardOrderMtGroupTd._PRV_ID,						pValues, pResult);
			GenericDataObject.ValidateRequired(CardOrderMtGroupTd._COM_ID,						pValues, pResult);
			GenericDataObject.ValidateRequired(CardOrderMtGroupTd._COMGRP_QUANTITY,				pValues, pResult);
			GenericDataObject.ValidateRequired(CardOrderMtGroupTd._COMGRP_CARDVALUE,			pValues, pResult);
			GenericDataObject.ValidateRequired(CardOrderMtGroupTd._COMGRP_STATUS,				pValues, pResult);
			GenericDataObject.ValidateRequired(CardOrderMtGroupTd._COMGRP_REGDATE,				pValues, pResult);
			GenericDataObject.ValidateRequired(CardOrderMtGroupTd._COMGRP_REGUSER,				pValues, pResult);
		}
		#endregion

		#region INSERT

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
			bool localTransaction = (pTransaction == null);
			InsertCommand insert;
			OperationResult result = new OperationResult(CardOrderMtGroupTd.TableName, "CardOrderMtGroupDo");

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
						result.Trace("CardOrderMtGroup: Transação local, instanciando banco...");
						pTransaction = new Transaction(pDataBase);
					}
					#endregion

					#region Insert
					insert = new InsertCommand(CardOrderMtGroupTd.TableName);
					result.Trace("CardOrderMtGroup: Pegando Sequence");
					// A caller transaction leaves pDataBase null, so the sequence is read through
					// the transaction's DataBase.
					decimal comgrp_id = DataBaseSequence.GetNext(pDataBase ?? pTransaction.DataBase, CardOrderMtGroupTd._COMGRP_ID.Name);
					result.Trace("CardOrderMtGroup: Adicionando campos ao objeto de insert");
					// The new key is added to the caller's pValues, so it is written along with
					// the other fields.
					pValues.Add(CardOrderMtGroupTd._COMGRP_ID, comgrp_id);
					foreach (DataField field in pValues.Keys)
					{
						insert.Fields.Add(field.Name, pValues[field], (ItemType)field.DBType);
					}

					result.Trace("CardOrderMtGroup: Executando o Insert");
					insert.Execute(pTransaction);
					#endregion
				}
				catch (Exception genericException)
				{
					result.OperationException = new SerializableException(genericException);
				}
				#region Local transaction
				// Because this block is inside the IsValid check, the transaction is finished only
				// when validation passed.
				if (localTransaction && pTransaction != null)
				{
					if (result.IsValid)
					{
						result.Trace("CardOrderMtGroup: Insert finalizado, executando commit");
						pTransaction.Commit();
					}
					else
					{
						result.Trace("CardOrderMtGroup: Insert com erro, executando rollback");
						pTransaction.Rollback();
					}
				}
				#endregion
			}
			return result;
		}

		#endregion
        #region UPDATE

        /// <summary>
        /// No transaction is created here. The update runs in pTransaction, and the caller must
        /// commit or roll it back.
        /// </summary>
        public static OperationResult Update(Transaction pTransaction, DataFieldCollection pValues)
        {
            UpdateCommand update;
            OperationResult result = new OperationResult(CardOrderMtGroupTd.TableName, "CardOrderMtGroup");

            #region Validate

            GenericDataObject.ValidateConversion(pValues, result);
            #endregion

            if (result.IsValid)
            {
                try
                {

                    #region Update
                    update = new UpdateCommand(CardOrderMtGroupTd.TableName);
                    result.Trace("CardOrderMtGroup: Adicionando campos ao objeto de update");
                    foreach (DataField field in pValues.Keys)
                    {
                        // Fields in PKFields become named conditions and all other fields become
                        // SET columns. For example, COMGRP_ID plus a status gives one condition
                        // and one SET column.
                        if (!CardOrderMtGroupTd.PKFields.Contains(field))
                        {
                            update.Fields.Add(field.Name, pValues[field], (ItemType)field.DBType);
                        }
                        else
                        {
                            update.Conditions.Add(field.Name, pValues[field]);
                        }

                    }
                    // The condition text names only COMGRP_ID, so that key must be among the
                    // values passed in.
                    update.Condition = string.Format("WHERE {0} = <<{0} ", CardOrderMtGroupTd._COMGRP_ID.Name);

                    result.Trace("CardOrderMtGroup: Executando o Update");
                    // Exceptions from the update are kept on the result, and the transaction is
                    // left untouched for the caller.
                    update.Execute(pTransaction);
                    #endregion
                }
                catch (Exception genericException)
                {
                    result.OperationException = new SerializableException(genericException);
                }
            }

            return result;
        }
        #endregion
    }
}
