/*
 * Inserts and updates rows of the table linking scheduled hours to actions, where a row is
 * identified by three columns together. Every insert overload leads to one four-argument worker,
 * and update has one worker. Each validates the field collection into an OperationResult, builds a
 * command from the fields, and executes it in either the caller's transaction or one it opens
 * itself. A transaction it opened is committed when the result stays valid and rolled back
 * otherwise. A caller's transaction is never finished here. Execution failures come back inside
 * the result.
 */
using System;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// No fields; the class keeps no state between calls.
    /// </summary>
    public static class ScheduledHoursxTpsActionDo
    {
        #region Consultas

        #region Validação
        /// <summary>
        /// Six fields are required, the three key columns among them. These required checks still
        /// run after a conversion failure, so a single result can hold both kinds of error.
        /// </summary>
        private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);
            GenericDataObject.ValidateRequired(TableDefinitions.ScheduledHoursxTpsActionTd._SHO_ID, pValues, pResult);
            GenericDataObject.ValidateRequired(TableDefinitions.ScheduledHoursxTpsActionTd._TPSA_ID, pValues, pResult);
            GenericDataObject.ValidateRequired(TableDefinitions.ScheduledHoursxTpsActionTd._TPSASHO_SEQNBR, pValues, pResult);
            GenericDataObject.ValidateRequired(TableDefinitions.ScheduledHoursxTpsActionTd._TPSSHO_STATUS, pValues, pResult);
            GenericDataObject.ValidateRequired(TableDefinitions.ScheduledHoursxTpsActionTd._TPSSHO_REGDATE, pValues, pResult);
            GenericDataObject.ValidateRequired(TableDefinitions.ScheduledHoursxTpsActionTd._TPSSHO_REGUSER, pValues, pResult);
        }

        /// <summary>
        /// Required checks run only once conversion has passed, and they cover the same six fields
        /// as insert. So an update must resend the full key plus status and registration data.
        /// </summary>
        private static void ValidateUpdate(DataFieldCollection pValues, OperationResult pResult, DataBase pDataBase)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);
            if (pResult.IsValid)
            {
                GenericDataObject.ValidateRequired(TableDefinitions.ScheduledHoursxTpsActionTd._SHO_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.ScheduledHoursxTpsActionTd._TPSA_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.ScheduledHoursxTpsActionTd._TPSASHO_SEQNBR, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.ScheduledHoursxTpsActionTd._TPSSHO_STATUS, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.ScheduledHoursxTpsActionTd._TPSSHO_REGDATE, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.ScheduledHoursxTpsActionTd._TPSSHO_REGUSER, pValues, pResult);
            }
        }
        #endregion

        #region Insert
        /// <summary>
        /// Creates the database from the connection info and passes it on, so a null database meets
        /// the guard in the next overload.
        /// </summary>
        public static OperationResult Insert(DataFieldCollection pValues, ConnectionInfo pInfo)
        {
            return Insert(Instance.CreateDatabase(pInfo), pValues);
        }

        /// <summary>
        /// A database alone makes the worker open and finish its own transaction.
        /// </summary>
        public static OperationResult Insert(DataBase pDataBase, DataFieldCollection pValues)
        {
            if (pDataBase == null)
                throw new Exception(ErrorCodes.DataBase_CannotBeNull);

            return Insert(pDataBase, null, pValues);
        }

        /// <summary>
        /// Passes null for the database because, with a caller's transaction, the worker never
        /// creates one and so never uses it.
        /// </summary>
        public static OperationResult Insert(Framework.DataBase.Transaction pTransaction, DataFieldCollection pValues)
        {
            if (pTransaction == null)
                throw new Exception(ErrorCodes.Transaction_CannotBeNull);

            return Insert(null, pTransaction, pValues);
        }

        public static OperationResult Insert(DataBase pDataBase, Framework.DataBase.Transaction pTransaction, DataFieldCollection pValues)
        {
            // Set before pTransaction can be replaced, so later steps still know whether the
            // transaction is local.
            bool localTransaction = pTransaction == null;
            InsertCommand sqlCommand;
            var result = new OperationResult(TableDefinitions.ScheduledHoursxTpsActionTd.TableName, TableDefinitions.ScheduledHoursxTpsActionTd.TableName);

            // If validation fails, no transaction is opened and no command runs.
            ValidateInsert(pValues, result);

            if (result.IsValid)
            {
                try
                {
                    if (localTransaction)
                    {
                        result.Trace("ScheduledHoursxTpsActionDo: Transação local, instanciando banco...");
                        // Opened inside the try so that an opening failure is caught. pTransaction
                        // then remains null and the finishing block skips commit and rollback.
                        pTransaction = new Framework.DataBase.Transaction(pDataBase);
                    }

                    sqlCommand = new InsertCommand(TableDefinitions.ScheduledHoursxTpsActionTd.TableName);
                    result.Trace("ScheduledHoursxTpsActionDo: Adicionando campos ao objeto de insert");
                    // Each supplied field, all three key columns included, is added to the insert
                    // with its DBType cast to ItemType.
                    foreach (DataField field in pValues.Keys)
                    {
                        sqlCommand.Fields.Add(field.Name, pValues[field], (ItemType)field.DBType);
                    }

                    result.Trace("ScheduledHoursxTpsActionDo: Executando o Insert");
                    sqlCommand.Execute(pTransaction);
                }
                catch (Exception ex)
                {

                    result.OperationException = new SerializableException(ex);
                }
            }

            // Placed after the try, so exceptions from Commit or Rollback are not caught and
            // propagate to the caller. Skipped entirely for a caller's transaction.
            if (localTransaction && pTransaction != null)
            {
                if (result.IsValid)
                {
                    result.Trace("ScheduledHoursxTpsActionDo: Insert finalizado, executando commit");
                    pTransaction.Commit();
                }
                else
                {
                    result.Trace("ScheduledHoursxTpsActionDo: Insert realizado com erros, executando rollback");
                    pTransaction.Rollback();
                }
            }

            return result;
        }
        #endregion
        
        #region Update
         
        /// <summary>
        /// Sole update method; pDataBase is needed only when pTransaction is null, to open a local
        /// transaction.
        /// </summary>
        public static OperationResult Update(DataBase pDataBase, Framework.DataBase.Transaction pTransaction, DataFieldCollection pValues)
        {
            bool localTransaction = pTransaction == null;
            UpdateCommand sqlCommand;
            var result = new OperationResult(TableDefinitions.ScheduledHoursxTpsActionTd.TableName, "ScheduledHoursxTpsAction");
            ValidateUpdate(pValues, result, pDataBase);
            if (result.IsValid)
            {
                try
                {
                    if (localTransaction)
                    {
                        result.Trace("ScheduledHoursxTpsActionDo: Transação local, instanciando banco...");
                        pTransaction = new Framework.DataBase.Transaction(pDataBase);
                    }
                    sqlCommand = new UpdateCommand(TableDefinitions.ScheduledHoursxTpsActionTd.TableName);
                    result.Trace("ScheduledHoursxTpsActionDo: Adicionando campos ao objeto de update");

                    foreach (DataField field in pValues.Keys)
                    {
                        // Only SHO_ID is kept out of the SET list. TPSA_ID and TPSASHO_SEQNBR are
                        // added as columns here and also used as conditions below, each with the
                        // same value from pValues.
                        if (field != TableDefinitions.ScheduledHoursxTpsActionTd._SHO_ID)
                        {
                            sqlCommand.Fields.Add(field.Name, pValues[field], (ItemType)field.DBType);
                        }
                    }

                    // The row is chosen by all three key columns, each written as "<<" followed by
                    // the column's name. For example, values 5, 7 and 2 for SHO_ID, TPSA_ID and
                    // TPSASHO_SEQNBR update only the row matching all three.
                    sqlCommand.Condition = $"WHERE {TableDefinitions.ScheduledHoursxTpsActionTd._SHO_ID.Name} = <<{TableDefinitions.ScheduledHoursxTpsActionTd._SHO_ID.Name} AND {TableDefinitions.ScheduledHoursxTpsActionTd._TPSA_ID.Name} = <<{TableDefinitions.ScheduledHoursxTpsActionTd._TPSA_ID.Name} AND {TableDefinitions.ScheduledHoursxTpsActionTd._TPSASHO_SEQNBR.Name} = <<{TableDefinitions.ScheduledHoursxTpsActionTd._TPSASHO_SEQNBR.Name}";
                    // Each condition is added under the same column name its placeholder uses in
                    // the condition text above.
                    sqlCommand.Conditions.Add(TableDefinitions.ScheduledHoursxTpsActionTd._SHO_ID.Name, pValues[TableDefinitions.ScheduledHoursxTpsActionTd._SHO_ID]);
                    sqlCommand.Conditions.Add(TableDefinitions.ScheduledHoursxTpsActionTd._TPSA_ID.Name, pValues[TableDefinitions.ScheduledHoursxTpsActionTd._TPSA_ID]);
                    sqlCommand.Conditions.Add(TableDefinitions.ScheduledHoursxTpsActionTd._TPSASHO_SEQNBR.Name, pValues[TableDefinitions.ScheduledHoursxTpsActionTd._TPSASHO_SEQNBR]);

                    result.Trace("ScheduledHoursxTpsActionDo: Executando o Update");
                    sqlCommand.Execute(pTransaction);

                    // If Execute throws, the local transaction is rolled back in the catch block
                    // and the error goes into the result.
                    if (localTransaction && result.IsValid)
                    {
                        result.Trace("ScheduledHoursxTpsActionDo: Update finalizado, executando commit");
                        pTransaction.Commit();
                    }
                }
                catch (Exception ex)
                {
                    // Commit is inside the try, so a commit failure is also stored here and
                    // followed by rollback. When opening the transaction failed, pTransaction is
                    // null and rollback is skipped.
                    result.OperationException = new SerializableException(ex);
                    if (localTransaction && pTransaction != null)
                    {
                        result.Trace("ScheduledHoursxTpsActionDo: Update realizado com erros, executando rollback");
                        pTransaction.Rollback();
                    }
                }
            }

            return result;
        }
        #endregion
        
        #endregion
    }
}
