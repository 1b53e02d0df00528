/*
 * Writes order detail rows. Insert validates the field collection, draws a new detail ID from a
 * database sequence, copies every field into an insert command and runs it. Cancel changes the
 * status of rows matched on the _OD_ID column. The Insert overloads all funnel into the
 * three-argument form, which holds the transaction logic. When no transaction is passed, that form
 * opens one on the given DataBase and commits or rolls it back from the result; a caller-supplied
 * transaction is left for the caller to finish. Apart from the null-argument guards, failures come
 * back in the returned OperationResult rather than as exceptions.
 */
namespace CYREVIA.Mercury.DataObjects
{
    using CYREVIA.Framework.DataBase;
    using CYREVIA.Mercury.DataObjects.TableDefinitions;
    using System;
    using System.Data.OracleClient;

    public static class OrderDetailDo
    {
        /// <summary>
        /// All the checks run even when an earlier one has already failed, each writing into the
        /// same pResult. Insert reads result.IsValid afterwards to decide whether to touch the
        /// database at all.
        /// </summary>
        private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);
            GenericDataObject.ValidateRequired(OrderDetailTd._OD_ID, pValues, pResult);
            GenericDataObject.ValidateRequired(OrderDetailTd._ODDT_ORDER_ID, pValues, pResult);
            GenericDataObject.ValidateRequired(OrderDetailTd._ODDT_STATUS, pValues, pResult);
            GenericDataObject.ValidateRequired(OrderDetailTd._ODDT_REGDATE, pValues, pResult);
            GenericDataObject.ValidateRequired(OrderDetailTd._ODDT_REGUSER, pValues, pResult);
        }

        public static OperationResult Insert(DataFieldCollection pValues, ConnectionInfo pInfo)
        {
            // Builds a new DataBase from the connection info on every call; the sequence read and
            // the local transaction then both use that instance.
            return Insert(pValues, Instance.CreateDatabase(pInfo));
        }

        public static OperationResult Insert(DataFieldCollection pValues, DataBase pDataBase)
        {
            // A null transaction sent on makes the three-argument Insert open its own transaction
            // on this DataBase and finish it before returning.
            if (pDataBase != null)
                return Insert(pValues, pDataBase, null);
            else
                throw new Exception(ErrorCodes.DataBase_CannotBeNull);
        }

        public static OperationResult Insert(DataFieldCollection pValues, Transaction pTransaction)
        {
            // A null DataBase sent on makes the three-argument Insert read the sequence through
            // pTransaction.DataBase and leave commit or rollback to the owner of pTransaction.
            if (pTransaction != null)
                return Insert(pValues, null, pTransaction);
            else
                throw new Exception(ErrorCodes.Transaction_CannotBeNull);
        }

        public static OperationResult Insert(DataFieldCollection pValues, DataBase pDataBase, Transaction pTransaction)
        {
            // A null transaction means this call owns it: it is created below and must be
            // committed or rolled back here.
            bool localTransaction = (pTransaction == null);
            InsertCommand pInsertCommand;

            OperationResult result = new OperationResult(OrderMtTd.TableName, "OrderDetailDo");

            ValidateInsert(pValues, result);
            // When validation fails nothing reaches the database and no transaction is created;
            // the result carries the validation errors back.
            if (result.IsValid)
            {
                try
                {
                    //Criando o DataBase e Transaction...
                    if (localTransaction)
                    {
                        result.Trace("OrderDetail: Transação local, instanciando banco...");
                        pTransaction = new Transaction(pDataBase);
                    }

                    pInsertCommand = new InsertCommand(OrderDetailTd.TableName);
                    result.Trace("OrderDetail: Pegando Sequence");
                    // The sequence is named after the ID field and is read from pDataBase when
                    // given, otherwise from the transaction's DataBase, so the Transaction-only
                    // overload still gets an ID.
                    decimal lID = DataBaseSequence.GetNext(pDataBase != null ? pDataBase : pTransaction.DataBase, OrderDetailTd._ODDT_ID.Name);
                    result.Trace("OrderDetail: Adicionando campos ao objeto de insert");
                    // pValues is changed in place, so the caller's collection holds the generated
                    // ID afterwards and the loop below writes it with the other keys.
                    pValues.Add(OrderDetailTd._ODDT_ID, lID);
                    foreach (DataField fld in pValues.Keys)
                    {
                        // Every key in pValues becomes a column of the insert, with its DBType
                        // cast to ItemType.
                        pInsertCommand.Fields.Add(fld.Name, pValues[fld], (ItemType)fld.DBType);
                    }

                    result.Trace("OrderDetail: Executando o Insert");
                    pInsertCommand.Execute(pTransaction);

                }
                catch (Exception x)
                {
                    // The exception is kept on the result instead of being rethrown, so callers
                    // learn of a failed insert only by inspecting the returned OperationResult.
                    result.OperationException = new SerializableException(x);
                }

                // Only a transaction created in this call is finished here. The null check covers
                // a Transaction constructor that threw, which leaves nothing to commit or roll
                // back.
                if (localTransaction && pTransaction != null)
                {
                    if (result.IsValid)
                    {
                        result.Trace("OrderDetail: Insert finalizado, executando commit");
                        pTransaction.Commit();
                    }
                    else
                    {
                        result.Trace("OrderDetail: Insert com erros, executando rollback");
                        pTransaction.Rollback();
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Writes the fixed status "I" to every detail row whose _OD_ID column equals the value in
        /// pValues, so pValues must hold that key. A null pTransaction opens a local transaction on
        /// pDataBase, which is finished before returning.
        /// </summary>
        public static OperationResult Cancel(DataBase pDataBase, Transaction pTransaction, DataFieldCollection pValues)
        {
            bool localTransaction = (pTransaction == null);
            UpdateCommand pUpdateCommand;

            OperationResult result = new OperationResult(OrderDetailTd.TableName, "OrderDetailtDo");

			if (result.IsValid)
			{
				try
				{
					//Criando o DataBase e Transaction...
					if (localTransaction)
					{
						result.Trace("OrderDetailDo: Transação local, instanciando banco...");
						pTransaction = new Transaction(pDataBase);
					}

					pUpdateCommand = new UpdateCommand(OrderDetailTd.TableName);
					// The condition text and the Conditions entry below use the same _OD_ID field
					// name, which ties the <<name marker to the bound value.
					pUpdateCommand.Condition = string.Format(" WHERE {0} = <<{0} ",  OrderDetailTd._OD_ID.Name);
					pUpdateCommand.Conditions.Add(OrderDetailTd._OD_ID.Name, pValues[OrderDetailTd._OD_ID], (ItemType)OrderDetailTd ._OD_ID.DBType);
					pUpdateCommand.Fields.Add(OrderDetailTd._ODDT_STATUS .Name, "I", ItemType.String);
					result.Trace("OrderDetailDo: Executando o Update");
					// An error here, including a missing _OD_ID key, is caught below and leads to
					// the rollback branch for a local transaction.
					pUpdateCommand.Execute(pTransaction);

				}
				catch (Exception x)
				{
					result.OperationException = new SerializableException(x);
				}

				if (localTransaction && pTransaction != null)
				{
					if (result.IsValid)
					{
						result.Trace("OrderDetailDo: Cancel finalizado, executando commit");
						pTransaction.Commit();
					}
					else
					{
						result.Trace("OrderDetailDo: Cancel com erros, executando rollback");
						pTransaction.Rollback();
					}
				}
			}
			return result;
        }
    }
}
