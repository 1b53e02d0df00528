using CYREVIA.Framework.DataBase;
using System;
using CYREVIA.Mercury.DataObjects.TableDefinitions;



namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Data access for USERACCOUNT_MT. Every public method reports failure through the returned
    /// OperationResult instead of throwing, except the null checks on the database and transaction
    /// overloads.
    /// </summary>
    public static class UserAccountMtDo
    {
       

        #region Validações de campos
        /// <summary>
        /// Adds an error to pResult for each of these fields that is missing. The rule covers
        /// _USRA_ID too, even though Insert fills that field itself after this check runs.
        /// </summary>
        private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);
            GenericDataObject.ValidateRequired(UserAccountMtTd._USRA_ID, pValues, pResult);
            GenericDataObject.ValidateRequired(UserAccountMtTd._USR_ID, pValues, pResult);
            GenericDataObject.ValidateRequired(UserAccountMtTd._USRA_DEBIT, pValues, pResult);
            GenericDataObject.ValidateRequired(UserAccountMtTd._USRA_CREDIT, pValues, pResult);
            GenericDataObject.ValidateRequired(UserAccountMtTd._USRA_AMOUNT, pValues, pResult);
            GenericDataObject.ValidateRequired(UserAccountMtTd._USRA_STATUS, pValues, pResult);
            GenericDataObject.ValidateRequired(UserAccountMtTd._USRA_REGDATE, pValues, pResult);
            GenericDataObject.ValidateRequired(UserAccountMtTd._USRA_REGUSER, pValues, pResult);
        }

        #endregion

        #region Metodo Insert
        /// <summary>
        /// Realiza a inserção de um registro em USERACCOUNT_MT via transação local
        /// </summary>
        /// <param name="pValues">Coleção de itens (campo, valor)</param>
        /// <param name="pInfo">Objeto de conexão com o banco a ser utilizado</param>
        /// <returns>Objeto OperationResult contendo os resultados da operação</returns>
        public static OperationResult Insert(DataFieldCollection pValues, ConnectionInfo pInfo)
        {
            // Builds a new database from pInfo and then goes through the local-transaction path,
            // so the insert is committed or rolled back here.
            return Insert(pValues, Instance.CreateDatabase(pInfo));
        }

        /// <summary>
        /// Realiza a inserção de um registro em USERACCOUNT_MT via transação local
        /// </summary>
        /// <param name="pValues">Coleção de itens (campo, valor)</param>
        /// <param name="pDataBase">Objeto de Banco já inserido</param>
        /// <returns>Objeto OperationResult contendo os resultados da operação</returns>
        public static OperationResult Insert(DataFieldCollection pValues, DataBase pDataBase)
        {
            // A null database is refused at this point. Further down, the database is needed both
            // to open the local transaction and to read the sequence.
            if (pDataBase != null)
		        return Insert(pValues, pDataBase, null);
	        else
		        throw new Exception(ErrorCodes.DataBase_CannotBeNull);
        }

        /// <summary>
        /// Realiza a inserção de um registro em USERACCOUNT_MT via transação local
        /// </summary>
        /// <param name="pValues">Coleção de itens (campo, valor)</param>
        /// <param name="pTransaction">Transação a ser utilizada (independente de local)</param>
        /// <returns>Objeto OperationResult contendo os resultados da operação</returns>
        public static OperationResult Insert(DataFieldCollection pValues, Transaction pTransaction)
        {
            // Passes a null database. The sequence read further down still receives that null, so
            // this overload depends on DataBaseSequence.GetNext accepting it.
            if (pTransaction != null)
		        return Insert(pValues, null, pTransaction);
	        else
		        throw new Exception(ErrorCodes.Transaction_CannotBeNull);
        }

        /// <summary>
        /// Realiza a inserção de um registro em USERACCOUNT_MT
        /// </summary>
        /// <param name="pValues">Coleção de itens (campo, valor)</param>
        /// <param name="pDataBase">Objeto de Banco já inserido</param>
        /// <param name="pTransaction">Transação a ser utilizada (independente de local)</param>
        /// <returns>Objeto OperationResult contendo os resultados da operação</returns>
        public static OperationResult Insert(DataFieldCollection pValues, DataBase pDataBase, Transaction pTransaction)
        {
            // When the caller supplies no transaction, this method owns one. It opens it, then
            // commits or rolls it back itself. A transaction the caller supplies is never
            // committed or rolled back here.
            bool localTransaction = (pTransaction == null);

            InsertCommand cInsert;
            OperationResult opResult = new OperationResult(UserAccountMtTd.TableName, "UserAccountMtDo");

            // Validation runs before any database work. If it fails, no transaction is opened and
            // the result comes back with its errors.
            ValidateInsert(pValues, opResult);

            if (opResult.IsValid)
            {
                try
                {
                    if (localTransaction)
                    {
                        opResult.Trace("UserAccountMt: Transação local, instanciando banco...");
                        pTransaction = new Transaction(pDataBase);
                    }

                    cInsert = new InsertCommand(UserAccountMtTd.TableName);

                    opResult.Trace("UserAccountMt: Pegando Sequence");

                    // The key comes from a sequence named after the USRA_ID column. Any value the
                    // caller put in for USRA_ID is replaced here.
                    decimal vUSRA_ID = DataBaseSequence.GetNext(pDataBase, UserAccountMtTd._USRA_ID.Name);

                    opResult.Trace("UserAccountMt: Adicionando campos ao objeto de insert");
                    // This sets the key in the caller's own collection, so pValues leaves this
                    // call holding USRA_ID.
                    pValues[UserAccountMtTd._USRA_ID] = vUSRA_ID;

                    foreach (DataField f in pValues.Keys)
                    {
                        cInsert.Fields.Add(f.Name, pValues[f], (ItemType)f.DBType);
                    }

                    
                    opResult.Trace("UserAccountMt: Executando o Insert");
                    cInsert.Execute(pTransaction);
                }
                catch(Exception e)
		        {
			        // Recording the exception makes IsValid false, and that is what triggers the
			        // rollback below.
			        opResult.OperationException = new SerializableException(e);
		        }

                // This step sits outside the try. An exception from Commit or Rollback reaches the
                // caller instead of being stored in opResult.
                if (localTransaction)
		        {
			        if (opResult.IsValid)
			        {
				        opResult.Trace("UserAccountMt: Insert finalizado, executando commit");
				        pTransaction.Commit();
			        }
			        else
			        {
				        opResult.Trace("UserAccountMt: Insert com erros, executando rollback");
				        pTransaction.Rollback();
			        }
		        }
            }


            return opResult;
        }
        #endregion

        #region Metodo Update
         /// <summary>
        ///  Realiza a atualização de registro em USERACCOUNT_MT
        /// </summary>
        /// <param name="pValues">Coleção de itens (campo, valor)</param>
        /// <param name="pTransaction">Transação a ser utilizada</param>
        public static OperationResult Update(DataFieldCollection pValues, Transaction pTransaction)
        {
            UpdateCommand cUpdate;
            OperationResult opResult = new OperationResult(UserAccountMtTd.TableName, "UserAccountMt");

            // Nothing has been validated at this point, so this check passes whenever a new
            // OperationResult starts out valid.
            if (opResult.IsValid)
            {
                try
                {
                    cUpdate = new UpdateCommand(UserAccountMtTd.TableName);

                    // Matches on USRA_ID alone. The <<name placeholder is bound to the condition
                    // parameter that has the same name.
                    cUpdate.Condition = string.Format(" WHERE {0} = <<{0} "
                                                    , UserAccountMtTd._USRA_ID.Name);

                    foreach (DataField f in pValues.Keys)
                    {
                        // Primary-key fields from pValues become WHERE parameters, and all the
                        // other fields become SET columns.
                        if (UserAccountMtTd.PKFields.Contains(f))
                        {
                            cUpdate.Conditions.Add(f.Name, pValues[f], (ItemType)f.DBType);
                        }
                        else
                        {
                            cUpdate.Fields.Add(f.Name, pValues[f], (ItemType)f.DBType);
                        }
                    }

                    opResult.Trace("UserAccountMtDo: Executando o Update");
                    // Works only inside the caller's transaction. This method never commits or
                    // rolls back.
                    cUpdate.Execute(pTransaction);
                }
                catch (Exception e)
                {
                    opResult.OperationException = new SerializableException(e);
                }
            }
            return opResult;
        }
        #endregion
    }
}
