/*
 * Writes rows of the pre-insert users table through the framework's command objects and returns an
 * OperationResult that carries traces, any caught exception and, for inserts, the new key. Insert
 * draws the key from a database sequence, adds it to the caller's value collection and runs in a
 * transaction the caller supplies. Update sorts the values into key conditions and SET fields, in
 * that same kind of caller transaction. Delete marks a row inactive instead of removing it, and
 * its overloads open and close a local transaction when none is given.
 */
using System;
using CYREVIA.Framework.DataBase;
using System.Linq; 

namespace CYREVIA.Mercury.DataObjects
{
    public static class PreInsertUsersDo
    {
        #region ValidateMethod

        /// <summary>
        /// Runs the generic conversion check over the values, then a required check for each of the
        /// seven listed fields, all reporting into pResult; PIU_ID is not among them because Insert
        /// assigns it itself.
        /// </summary>
        private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult)
        {

            GenericDataObject.ValidateConversion(pValues, pResult);

            GenericDataObject.ValidateRequired(TableDefinitions.PreInsertUsersTd._UT_ID, pValues, pResult);
            GenericDataObject.ValidateRequired(TableDefinitions.PreInsertUsersTd._PIU_NAME, pValues, pResult);
            GenericDataObject.ValidateRequired(TableDefinitions.PreInsertUsersTd._PIU_BIRTHDATE, pValues, pResult);
            GenericDataObject.ValidateRequired(TableDefinitions.PreInsertUsersTd._PIU_NAMEMOTHER, pValues, pResult);
            GenericDataObject.ValidateRequired(TableDefinitions.PreInsertUsersTd._PIU_STATUS, pValues, pResult);
            GenericDataObject.ValidateRequired(TableDefinitions.PreInsertUsersTd._PIU_REGDATE, pValues, pResult);
            GenericDataObject.ValidateRequired(TableDefinitions.PreInsertUsersTd._PIU_REGUSER, pValues, pResult);

        }


        #endregion

        #region Insert

        // Insere em uma transação
        public static OperationResult Insert(DataFieldCollection pValues, Transaction pTransaction, ConnectionInfo pConnInfo)
        {

            OperationResult lRes = new OperationResult(TableDefinitions.PreInsertUsersTd.TableName, "PreInsertUsers");

            if (lRes.IsValid)
            {
                try
                {

                    // Cria o comando de insert
                    InsertCommand lComm = new InsertCommand(TableDefinitions.PreInsertUsersTd.TableName);

                    // The sequence value is fetched through pConnInfo, not through pTransaction,
                    // so it is obtained separately from the command that later runs in the
                    // transaction.
                    lRes.Trace("PreInsertUsersDo: Pegando Sequence");

                    // constroi a sequence e a adiciona ao comando
                    Decimal lPIU_ID = DataBaseSequence.GetNext(pConnInfo, TableDefinitions.PreInsertUsersTd.SequenceName);

                    // Adding PIU_ID changes the caller's own collection, so after this call
                    // pValues also holds the generated key, and the loop below sends it as an
                    // ordinary insert column.
                    lRes.Trace("PreInsertUsersDo: Adicionando campos ao objeto de insert");

                    // inclui o parâmetro da sequence
                    pValues.Add(TableDefinitions.PreInsertUsersTd._PIU_ID, lPIU_ID);

                    // pega os campos no BD
                    foreach (DataField lField in pValues.Keys)
                    {
                        // inclui um parâmetro para cada campo
                        lComm.Fields.Add(lField.Name, pValues[lField], (ItemType)lField.DBType);
                    }

                    lRes.Trace("PreInsertUsersDo: Executando o Insert");

                    // executa o comando
                    lComm.Execute(pTransaction);

                    // The key is returned only after Execute completes without throwing; if the
                    // insert fails, ReturnObject stays unset even though a sequence value was
                    // already drawn.
                    lRes.ReturnObject = lPIU_ID;

                }
                catch (Exception ex)
                {
                    // Errors from the sequence, the command or the execution all end up here.
                    // Nothing is committed or rolled back in this method, so the outcome of the
                    // transaction is left to the caller.
                    lRes.OperationException = new SerializableException(ex);
                }
            }

            return lRes;

        }

        #endregion

        #region Update

        // Update em uma transação
        public static OperationResult Update(Transaction pTransaction, DataFieldCollection pValues)
        {

            OperationResult lRes = new OperationResult(TableDefinitions.PreInsertUsersTd.TableName, "PreInsertUsers");

            if (lRes.IsValid)
            {
                // Fields found in PKFields become condition parameters that fill the placeholder
                // in the WHERE text, and every other field becomes a SET column. For a key column
                // named X, the condition reads WHERE X = <<X.
                try
                {
                    // Cria o comando de update
                    UpdateCommand lComm = new UpdateCommand(TableDefinitions.PreInsertUsersTd.TableName);

                    // gera a clausula Where
                    lComm.Condition = string.Format(" WHERE {0} = <<{0} ", TableDefinitions.PreInsertUsersTd._PIU_ID.Name);
                    
                    // pega os campos no BD
                    foreach (DataField lField in pValues.Keys)
                    {
                        // verifica se é um campo chave
                        if (TableDefinitions.PreInsertUsersTd.PKFields.Contains(lField))
                        {
                            // usa como parâmetro, caso positivo
                            lComm.Conditions.Add(lField.Name, pValues[lField], (ItemType)lField.DBType);
                        }
                        else
                        {
                            // inclui um parâmetro para cada campo
                            lComm.Fields.Add(lField.Name, pValues[lField], (ItemType)lField.DBType);
                        }
                    }

                    lRes.Trace("PreInsertUsersDo: Executando o Update");

                    // executa o comando
                    lComm.Execute(pTransaction);

                }
                catch (Exception ex)
                {
                    // Like Insert, this works only inside the caller's transaction and never
                    // commits or rolls back.
                    lRes.OperationException = new SerializableException(ex);
                }
            }

            return lRes;

        }

        #endregion

        #region Delete

        // Delete fora de uma transação
        public static OperationResult Delete(DataFieldCollection pValues, ConnectionInfo pInfo)
        {
            // Builds a database from the connection info and forwards to the overload below, which
            // runs the delete in a local transaction.
            return PreInsertUsersDo.Delete(Instance.CreateDatabase(pInfo), pValues);
        }

        // Delete fora de uma transação
        public static OperationResult Delete(DataBase pDataBase, DataFieldCollection pValues)
        {
            // A null database is rejected here before any transaction is attempted. The null
            // transaction that is passed on makes the three-argument overload open and own its own
            // transaction.
            if (pDataBase == null) throw new Exception(ErrorCodes.DataBase_CannotBeNull);
            return Delete(pDataBase, null, pValues);
        }

        // Delete em uma transação
        public static OperationResult Delete(DataBase pDataBase, Transaction pTransaction, DataFieldCollection pValues)
        {
            // Records whether this call owns the transaction, which decides if the closing block
            // commits or rolls back.
            bool lNewTransaction = pTransaction == null;

            OperationResult lRes = new OperationResult(TableDefinitions.PreInsertUsersTd.TableName, "PreInsertUsers");

            if (lRes.IsValid)
            {
                // The row is not removed: an update sets PIU_STATUS to "I" on the row whose PIU_ID
                // matches, and all other columns stay as they were.
                try
                {
                    // verifica se está usando uma transação externa
                    if (lNewTransaction)
                    {
                        lRes.Trace("PreInsertUsersDo: Transação local, instanciando banco...");

                        // cria uma nova transação
                        pTransaction = new Transaction(pDataBase);
                    }

                    // Cria o comando de delete
                    UpdateCommand lComm = new UpdateCommand(TableDefinitions.PreInsertUsersTd.TableName);

                    // gera a clausula Where
                    lComm.Condition = string.Format(" WHERE {0} = <<{0} ", TableDefinitions.PreInsertUsersTd._PIU_ID.Name);

                    // pega os campos no BD
                    lComm.Conditions.Add(TableDefinitions.PreInsertUsersTd._PIU_ID.Name, pValues[TableDefinitions.PreInsertUsersTd._PIU_ID], (ItemType)TableDefinitions.PreInsertUsersTd._PIU_ID.DBType);
                    // inclui um parâmetro para cada campo
                    lComm.Fields.Add(TableDefinitions.PreInsertUsersTd._PIU_STATUS.Name, "I", (ItemType)TableDefinitions.PreInsertUsersTd._PIU_STATUS.DBType);

                    lRes.Trace("PreInsertUsersDo: Executando o Delete");

                    // executa o comando
                    lComm.Execute(pTransaction);

                }
                catch (Exception ex)
                {
                    // After the exception is recorded, control falls through to the closing block,
                    // so a local transaction is still rolled back.
                    lRes.OperationException = new SerializableException(ex);
                }
                // fecha a transação, caso seja local
                if (lNewTransaction)
                {
                    // se não deu nenhum erro executa o commit
                    if (lRes.IsValid)
                    {
                        // Reached only for a local transaction with a valid result. With a
                        // caller's transaction, nothing is committed here.
                        lRes.Trace("PreInsertUsersDo: Delete finalizado, executando commit");
                        pTransaction.Commit();
                    }
                    else
                    {
                        // The null check matters because, if the Transaction constructor throws,
                        // pTransaction stays null while lNewTransaction is still true.
                        lRes.Trace("PreInsertUsersDo: Delete com erros, executando rollback");
                        // se não executa rollback
                        if (pTransaction != null) pTransaction.Rollback();
                    }

                }
            }

            return lRes;

        }

        #endregion
    }
}
