/*
 * Reads and writes order master rows. Insert validates the fields and requires a positive _PRV_ID.
 * It then takes the next order ID from a database sequence, inserts every supplied field and
 * returns the new ID in ReturnObject. Update splits the supplied fields into key conditions and
 * set values, while Delete and Cancel only change the status column rather than removing rows. In
 * the write methods, a null transaction makes the method open one on the given DataBase and commit
 * or roll back from the result, while a supplied transaction is left to its owner.
 * SelPendingPayGateRequest calls a stored procedure and puts its result in ReturnObject.
 */
namespace CYREVIA.Mercury.DataObjects
{
    using CYREVIA.Framework.DataBase;
    using CYREVIA.Mercury.DataObjects.TableDefinitions;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.OracleClient;

    public static class OrderMtDo
    {
        /// <summary>
        /// Every check runs even after an earlier one fails, so the result can hold several errors
        /// at once.
        /// </summary>
        private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);
            GenericDataObject.ValidateRequired(OrderMtTd._PRV_ID, pValues, pResult);
            GenericDataObject.ValidateRequired(OrderMtTd._OD_DATE, pValues, pResult);
            GenericDataObject.ValidateRequired(OrderMtTd._OD_VALUE, pValues, pResult);
            GenericDataObject.ValidateRequired(OrderMtTd._OD_STATUS, pValues, pResult);
            GenericDataObject.ValidateRequired(OrderMtTd._OD_REGDATE, pValues, pResult);
            GenericDataObject.ValidateRequired(OrderMtTd._OD_REGUSER, pValues, pResult);

			// The ContainsKey test keeps a missing _PRV_ID, already reported by the required
			// check, from being read here. For example, a _PRV_ID of 0 passes the required check,
			// but DBToDecimal gives 0, so InvalidField records it with that value.
			if (pValues.ContainsKey(OrderMtTd._PRV_ID) && pValues[OrderMtTd._PRV_ID ].DBToDecimal() <= 0)
				pResult.InvalidField(OrderMtTd._PRV_ID.Name, "Invalid", pValues[OrderMtTd._PRV_ID].DBToDecimal());
		}

        public static OperationResult Insert(DataFieldCollection pValues, ConnectionInfo pInfo)
        {
            // Creates a new DataBase from the connection info on each call.
            return Insert(pValues, Instance.CreateDatabase(pInfo));
        }

        public static OperationResult Insert(DataFieldCollection pValues, DataBase pDataBase)
        {
            // A null transaction sent on makes the three-argument Insert own and finish its
            // transaction.
            if (pDataBase != null)
                return Insert(pValues, pDataBase, null);
            else
                throw new Exception(ErrorCodes.DataBase_CannotBeNull);
        }

        public static OperationResult Insert(DataFieldCollection pValues, Transaction pTransaction)
        {
            // With a null DataBase, the sequence is read through pTransaction.DataBase, and the
            // caller keeps responsibility for commit or rollback.
            if (pTransaction != null)
                return Insert(pValues, null, pTransaction);
            else
                throw new Exception(ErrorCodes.Transaction_CannotBeNull);
        }

        public static OperationResult Insert(DataFieldCollection pValues, DataBase pDataBase, Transaction pTransaction)
        {
            // True when this call must create, commit and roll back its own transaction.
            bool localTransaction = (pTransaction == null);
            InsertCommand pInsertCommand;

            OperationResult result = new OperationResult(OrderMtTd.TableName, "OrderDo");

            ValidateInsert(pValues, result);
            // Invalid input returns at once with the validation errors and without opening a
            // transaction.
            if (result.IsValid)
            {
                try
                {
                    //Criando o DataBase e Transaction...
                    if (localTransaction)
                    {
                        result.Trace("Orders: Transação local, instanciando banco...");
                        pTransaction = new Transaction(pDataBase);
                    }

                    pInsertCommand = new InsertCommand(OrderMtTd.TableName);
                    result.Trace("Orders: Pegando Sequence");
                    // The ID sequence is named after the _OD_ID field and comes from pDataBase
                    // when given, otherwise from the supplied transaction's DataBase.
                    decimal lID = DataBaseSequence.GetNext(pDataBase !=null ? pDataBase : pTransaction.DataBase, OrderMtTd._OD_ID.Name);
                    result.Trace("Orders: Adicionando campos ao objeto de insert");
                    // The generated ID is added to the caller's pValues, so the collection holds
                    // it after this call and the loop writes it as a column.
                    pValues.Add(OrderMtTd._OD_ID, lID);
                    foreach (DataField fld in pValues.Keys)
                    {
                        pInsertCommand.Fields.Add(fld.Name, pValues[fld], (ItemType)fld.DBType);
                    }

                    result.Trace("Orders: Executando o Insert");
                    pInsertCommand.Execute(pTransaction);
                    // Set only after Execute returns, so a failed insert leaves ReturnObject
                    // without the ID. On success it equals the sequence value just written as
                    // _OD_ID.
                    result.ReturnObject = lID;

                }
                catch (Exception x)
                {
                    // Kept on the result, not rethrown, so callers detect failure through the
                    // returned OperationResult.
                    result.OperationException = new SerializableException(x);
                }

                // A caller-supplied transaction is never finished here. The null check covers a
                // Transaction constructor that threw before assignment.
                if (localTransaction && pTransaction != null)
                {
                    if (result.IsValid)
                    {
                        result.Trace("Orders: Insert finalizado, executando commit");
                        pTransaction.Commit();
                    }
                    else
                    {
                        result.Trace("Orders: Insert com erros, executando rollback");
                        pTransaction.Rollback();
                    }
                }
            }
            return result;
        }

        public static OperationResult Update(DataBase pDataBase, DataFieldCollection pValues)
        {
            // The DataBase-only form sends a null transaction, so the three-argument Update opens
            // and finishes its own.
            if (pDataBase != null)
                return Update(pDataBase, null, pValues);
            else
                throw new Exception(ErrorCodes.DataBase_CannotBeNull);
        }

        /// <summary>
        /// The condition text names only _OD_ID, so its value must reach Conditions through the
        /// PKFields test in the loop. Every other key in pValues becomes a SET value.
        /// </summary>
        public static OperationResult Update(DataBase pDataBase, Transaction pTransaction, DataFieldCollection pValues)
        {
            bool localTransaction = (pTransaction == null);
            UpdateCommand pUpdateCommand;

            OperationResult result = new OperationResult(OrderMtTd.TableName, "OrderDo");

            if (result.IsValid)
            {
                try
                {
                    //Criando o DataBase e Transaction...
                    if (localTransaction)
                    {
                        result.Trace("OrderDo: Transação local, instanciando banco...");
                        pTransaction = new Transaction(pDataBase);
                    }

                    pUpdateCommand = new UpdateCommand(OrderMtTd.TableName);
                    pUpdateCommand.Condition = string.Format(" WHERE {0} = <<{0} ", OrderMtTd._OD_ID.Name);

                    foreach (DataField fld in pValues.Keys)
                    {
                        // Key fields go to Conditions to fill the <<name markers, and all
                        // remaining fields are written as new column values.
                        if (OrderMtTd.PKFields.Contains(fld))
                        {
                            pUpdateCommand.Conditions.Add(fld.Name, pValues[fld], (ItemType)fld.DBType);
                        }
                        else
                        {
                            pUpdateCommand.Fields.Add(fld.Name, pValues[fld], (ItemType)fld.DBType);
                        }
                    }

                    result.Trace("OrderDo: Executando o Update");
                    pUpdateCommand.Execute(pTransaction.DataBase, false, OrderMtTd._OD_STATUS.Name);

                }
                catch (Exception x)
                {
                    // An exception lands on the result and, for a local transaction, triggers the
                    // rollback branch below.
                    result.OperationException = new SerializableException(x);
                }

                if (localTransaction && pTransaction != null)
                {
                    if (result.IsValid)
                    {
                        result.Trace("Provider Address: Update finalizado, executando commit");
                        pTransaction.Commit();
                    }
                    else
                    {
                        result.Trace("Provider Address: Update com erros, executando rollback");
                        pTransaction.Rollback();
                    }
                }
            }
            return result;
        }

        public static OperationResult Delete(DataFieldCollection pValues, ConnectionInfo pInfo)
        {
            // Creates a new DataBase from the connection info and runs with a local transaction.
            return Delete(Instance.CreateDatabase(pInfo), pValues);
        }

        public static OperationResult Delete(DataBase pDataBase, DataFieldCollection pValues)
        {
            if (pDataBase != null)
                return Delete(pDataBase, null, pValues);
            else
                throw new Exception(ErrorCodes.DataBase_CannotBeNull);
        }

        /// <summary>
        /// Delete does not remove the row: it sets the status to "D" on the row matching both
        /// _PRV_ID and _OD_ID. An order ID paired with a different provider ID is left unchanged.
        /// </summary>
        public static OperationResult Delete(DataBase pDataBase, Transaction pTransaction, DataFieldCollection pValues)
        {
            bool localTransaction = (pTransaction == null);
            UpdateCommand pUpdateCommand;

            OperationResult result = new OperationResult(OrderMtTd.TableName, "OrderDo");

            if (result.IsValid)
            {
                try
                {
                    //Criando o DataBase e Transaction...
                    if (localTransaction)
                    {
                        result.Trace("OrderDo: Transação local, instanciando banco...");
                        pTransaction = new Transaction(pDataBase);
                    }

                    pUpdateCommand = new UpdateCommand(OrderMtTd.TableName);
                    // Two markers, one per key. Each Conditions entry below uses the same field
                    // name as its marker.
                    pUpdateCommand.Condition = string.Format(" WHERE {0} = <<{0} AND {1} = <<{1} ", OrderMtTd._PRV_ID.Name, OrderMtTd._OD_ID.Name);
					pUpdateCommand.Conditions.Add(OrderMtTd._PRV_ID.Name, pValues[OrderMtTd._PRV_ID], (ItemType)OrderMtTd._PRV_ID.DBType);
					pUpdateCommand.Conditions.Add(OrderMtTd._OD_ID.Name, pValues[OrderMtTd._OD_ID], (ItemType)OrderMtTd._OD_ID.DBType);
					pUpdateCommand.Fields.Add(OrderMtTd._OD_STATUS.Name, "D", ItemType.String);
					result.Trace("OrderDo: Executando o Delete");
                    pUpdateCommand.Execute(pTransaction);

                }
                catch (Exception x)
                {
                    // Failures, such as a missing key in pValues, are stored on the result instead
                    // of propagating.
                    result.OperationException = new SerializableException(x);
                }

                if (localTransaction && pTransaction != null)
                {
                    if (result.IsValid)
                    {
                        result.Trace("OrderDo: Delete finalizado, executando commit");
                        pTransaction.Commit();
                    }
                    else
                    {
                        result.Trace("OrderDo: Delete com erros, executando rollback");
                        pTransaction.Rollback();
                    }
                }
            }
            return result;
        }
        public static OperationResult Cancel(DataFieldCollection pValues, ConnectionInfo pInfo)
        {
            // Opens a new DataBase from the connection info and lets the three-argument Cancel own
            // the transaction.
            return Cancel(Instance.CreateDatabase(pInfo), pValues);
        }

        public static OperationResult Cancel(DataBase pDataBase, DataFieldCollection pValues)
        {
            if (pDataBase != null)
                return Cancel(pDataBase, null, pValues);
            else
                throw new Exception(ErrorCodes.DataBase_CannotBeNull);
        }

        /// <summary>
        /// Writes status "D" to the row matched on _OD_ID alone, so any _PRV_ID in pValues is not
        /// checked. With a null pTransaction, a local transaction is opened on pDataBase and
        /// finished here.
        /// </summary>
        public static OperationResult Cancel(DataBase pDataBase, Transaction pTransaction, DataFieldCollection pValues)
        {
            bool localTransaction = (pTransaction == null);
            UpdateCommand pUpdateCommand;

            OperationResult result = new OperationResult(OrderMtTd.TableName, "OrderDo");

            if (result.IsValid)
            {
                try
                {
                    //Criando o DataBase e Transaction...
                    if (localTransaction)
                    {
                        result.Trace("OrderDo: Transação local, instanciando banco...");
                        pTransaction = new Transaction(pDataBase);
                    }

                    pUpdateCommand = new UpdateCommand(OrderMtTd.TableName);
                    pUpdateCommand.Condition = string.Format(" WHERE {0} = <<{0} ", OrderMtTd._OD_ID.Name);
                    pUpdateCommand.Conditions.Add(OrderMtTd._OD_ID.Name, pValues[OrderMtTd._OD_ID], (ItemType)OrderMtTd._OD_ID.DBType);
                    pUpdateCommand.Fields.Add(OrderMtTd._OD_STATUS.Name, "D", ItemType.String);
                    result.Trace("OrderDo: Executando o Update");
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
                        result.Trace("OrderDo: Cancel finalizado, executando commit");
                        pTransaction.Commit();
                    }
                    else
                    {
                        result.Trace("OrderDo: Cancel com erros, executando rollback");
                        pTransaction.Rollback();
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Calls SEL_PENDINGPAYGATEREQUEST with no transaction handling of its own. The procedure
        /// reports its status through the P_RESULT and P_RESULT_MSG outputs, alongside the P_CUR
        /// cursor output.
        /// </summary>
        public static OperationResult SelPendingPayGateRequest(DataBase pDataBase, DataFieldCollection pFieldValues)
        {
            OperationResult result = new OperationResult();
            List<IDataParameter> parameters = new List<IDataParameter>();

            int lResult = 0;
            int lProcVersion = 13001;
            string lResultMessage = string.Empty;

            try
            {
                SqlQuery query = new SqlQuery(pDataBase, "SEL_PENDINGPAYGATEREQUEST");

                IDataParameter param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.UInt32;
                param.ParameterName = "P_PROC_VERSION";
                param.Direction = ParameterDirection.Input;
                param.Value = lProcVersion;
                parameters.Add(param);

                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.Int32;
                // The starting values of lResult and lResultMessage only seed the output
                // parameters. The returned values are read back from query.Parameters, and the
                // locals are never read again.
                param.ParameterName = "P_RESULT";
                param.Direction = ParameterDirection.Output;
                param.Value = lResult;
                parameters.Add(param);

                // For an output VarChar, Size sets how much room is reserved for the returned
                // message text.
                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.VarChar;
                ((OracleParameter)param).Size = 1000;
                param.ParameterName = "P_RESULT_MSG";
                param.Direction = ParameterDirection.Output;
                param.Value = lResultMessage;
                parameters.Add(param);

                param = query.DataBase.CreateParameter();
                ((OracleParameter)param).OracleType = OracleType.UInt32;
                param.ParameterName = "P_USR_ID";
                param.Direction = ParameterDirection.Input;
                // P_USR_ID is optional: without a _USR_ID key in pFieldValues, DBNull is sent, so
                // the procedure receives SQL NULL.
                if (pFieldValues.ContainsKey(OrderMtTd._USR_ID))
                    param.Value = pFieldValues[OrderMtTd._USR_ID].DBToDecimal();

                else
                {
                    param.Value = DBNull.Value;
                }
                parameters.Add(param);

                param = query.DataBase.CreateParameter();
                // The cursor output starts as DBNull and is filled by the procedure.
                param.DbType = DbType.Object;
                ((OracleParameter)param).OracleType = OracleType.Cursor;
                param.ParameterName = "P_CUR";
                param.Direction = ParameterDirection.Output;
                param.Value = DBNull.Value;
                parameters.Add(param);

                // The order of additions matters, because the check below reads index 1 as
                // P_RESULT and index 2 as P_RESULT_MSG. Inserting or reordering parameters would
                // break it.
                query.Parameters.AddRange(parameters);
                result.ReturnObject = query.ExecuteDataTableProc();
                // Any P_RESULT other than "0" counts as failure and adds P_RESULT_MSG as an error.
                // ReturnObject keeps what ExecuteDataTableProc returned even then.
                if (query.Parameters[1].Value.ToString() != "0")
                    result.AddErrorMessage(query.Parameters[2].Value.ToString());
                

            }
            catch (Exception x)
            {
                // Errors are reported through the result, never thrown to the caller.
                result.OperationException = new SerializableException(x);
            }
            return result;
        }
    }
}
