using System;
using CYREVIA.Framework.DataBase;
using DataBase = CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects
{
    public static class CardOrderDtDo
    {
        /// <summary>
        /// The required checks, which include the registration date and user, run only once
        /// conversion has succeeded, so after a conversion failure only conversion errors are
        /// reported.
        /// </summary>
        private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);
            if (pResult.IsValid)
            {
                GenericDataObject.ValidateRequired(TableDefinitions.CardOrderDtTd._COM_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.CardOrderDtTd._COD_SEQNBR, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.CardOrderDtTd._COD_VALUE, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.CardOrderDtTd._COD_STATUS, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.CardOrderDtTd._COD_REGDATE, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.CardOrderDtTd._COD_REGUSER, pValues, pResult);
            }
        }

        /// <summary>
        /// Inseri um objeto no banco
        /// </summary>
        /// <param name="pValues"></param>
        /// <param name="pInfo"></param>
        /// <returns></returns>
        public static OperationResult Insert(DataFieldCollection pValues, ConnectionInfo pInfo)
        {
            // The created database is null-checked by the next overload, so a failed creation
            // throws DataBase_CannotBeNull.
            return Insert(Instance.CreateDatabase(pInfo), pValues);
        }

        /// <summary>
        /// Inseri um objeto no banco
        /// </summary>
        /// <param name="pDataBase"></param>
        /// <param name="pValues"></param>
        /// <returns></returns>
        public static OperationResult Insert(DataBase.DataBase pDataBase, DataFieldCollection pValues)
        {
            // A null transaction here makes the core Insert open and settle a local transaction on
            // pDataBase.
            if (pDataBase != null)
                return Insert(pDataBase, null, pValues);
            throw new Exception(ErrorCodes.DataBase_CannotBeNull);
        }

        /// <summary>
        /// Inseri um objeto no banco
        /// </summary>
        /// <param name="pTransaction"></param>
        /// <param name="pValues"></param>
        /// <returns></returns>
        public static OperationResult Insert(DataBase.Transaction pTransaction, DataFieldCollection pValues)
        {
            // The database argument is null because a caller transaction suppresses the local
            // transaction; the caller commits or rolls back.
            if (pTransaction != null)
                return Insert(null, pTransaction, pValues);
            throw new Exception(ErrorCodes.Transaction_CannotBeNull);
        }

        /// <summary>
        /// Inseri um objeto no banco
        /// </summary>
        /// <param name="pDataBase"></param>
        /// <param name="pTransaction"></param>
        /// <param name="pValues"></param>
        /// <returns></returns>
        public static OperationResult Insert(DataBase.DataBase pDataBase, DataBase.Transaction pTransaction, DataFieldCollection pValues)
        {
            // Records whether this call owns the transaction before pTransaction is reassigned,
            // and this flag alone decides settlement at the end.
            bool lIsLocalTransaction = pTransaction == null;
            InsertCommand lCommand;
            var result = new OperationResult(TableDefinitions.CardOrderDtTd.TableName, "CardOderDtDo");

            //Valida os parametros
            ValidateInsert(pValues, result);
            GenericDataObject.ValidateConversion(pValues, result);
            // Both validation passes write to the same result. Any failure skips the insert and,
            // in the local case, leaves pTransaction null so nothing is settled.
            if (result.IsValid)
            {
                try
                {
                    //Prepara os comandos
                    if (lIsLocalTransaction)
                    {
                        result.Trace("CardOrderDt: Transação local, instanciando banco...");
                        pTransaction = new DataBase.Transaction(pDataBase);
                    }

                    lCommand = new InsertCommand(TableDefinitions.CardOrderDtTd.TableName);

                    // Every key in pValues is inserted as a column, typed by its DBType, whether
                    // or not it is one of the required fields.
                    foreach (DataField f in pValues.Keys)
                    {
                        lCommand.Fields.Add(f.Name, pValues[f], (DataBase.ItemType)f.DBType);
                    }
                    
                    //Executa no Banco
                    result.Trace("CardOrderDt: Executando o Insert");
                    lCommand.Execute(pTransaction);
                }
                catch (Exception ex)
                {
                    // The exception is kept on the result and not rethrown, so the insert's
                    // failure is visible only through the returned result.
                    result.OperationException = new SerializableException(ex);
                }
            }
            // Only a transaction opened above is committed or rolled back; a caller's transaction
            // is left as it was.
            if (lIsLocalTransaction && pTransaction != null)
            {
                if (result.IsValid)
                {
                    result.Trace("CardOrderDt: Insert finalizado, executando commit");
                    pTransaction.Commit();
                }
                else
                {
                    result.Trace("CardOrderDt: Insert com erro, executando rollback");
                    pTransaction.Rollback();
                }
            }

            return result;
        }
        

        /// <summary>
        /// Atualiza os dados do objeto
        /// </summary>
        /// <param name="pTransaction"></param>
        /// <param name="pValues"></param>
        /// <returns></returns>
        public static OperationResult Update(Transaction pTransaction, DataFieldCollection pValues)
        {
            // No local transaction is opened and nothing is committed here. The update runs inside
            // pTransaction and lasts only if the caller commits it.
            UpdateCommand lCommand;
            var result = new OperationResult(TableDefinitions.CardOrderDtTd.TableName, "CardOrderDt");
            // Only conversion is validated before the command is built.
            GenericDataObject.ValidateConversion(pValues, result);
            if (result.IsValid)
            {
                try
                {
                    //Prepara os comandos
                    lCommand = new UpdateCommand(TableDefinitions.CardOrderDtTd.TableName);
                    result.Trace("CardOrderDtDo: Adicionando campos ao objeto de update");
                    // Primary-key fields become WHERE parameters and all other fields become SET
                    // columns. For example, pValues holding COM_ID 10, COD_SEQNBR 2 and COD_STATUS
                    // A sets COD_STATUS to A on the row matched by COM_ID 10 and COD_SEQNBR 2,
                    // provided those two are in PKFields.
                    foreach (DataField f in pValues.Keys)
                    {
                        if (!TableDefinitions.CardOrderDtTd.PKFields.Contains(f))
                        {
                            lCommand.Fields.Add(f.Name, pValues[f], (ItemType)f.DBType);    
                        }
                        else
                        {
                            lCommand.Conditions.Add(f.Name, pValues[f]);
                        }
                    }

                    // The condition names COM_ID and COD_SEQNBR, so pValues should carry both for
                    // the << tokens to have matching entries in Conditions.
                    lCommand.Condition = string.Format("WHERE {0} = <<{0} AND {1} = <<{1} ",
                                                        TableDefinitions.CardOrderDtTd._COM_ID.Name,
                                                        TableDefinitions.CardOrderDtTd._COD_SEQNBR.Name);
                    
                    //Executa no Banco
                    result.Trace("CardOrderDtDo: Executando o Update");
                    lCommand.Execute(pTransaction);
                }
                catch (Exception ex)
                {
                    // Failures are stored on the result, and the caller decides whether to roll
                    // back its transaction.
                    result.OperationException = new SerializableException(ex);
                }
            }
            return result;
        }

        /// <summary>
        /// Atualiza os dados do objeto pelo ri_id e cd_id
        /// </summary>
        /// <param name="pTransaction"></param>
        /// <param name="pValues"></param>
        /// <returns></returns>
        public static OperationResult UpdateByRiId(Transaction pTransaction, DataFieldCollection pValues)
        {
            // Like Update, this runs only inside the caller's transaction and neither commits nor
            // rolls back.
            UpdateCommand lCommand;
            var result = new OperationResult(TableDefinitions.CardOrderDtTd.TableName, "CardOrderDt");
            GenericDataObject.ValidateConversion(pValues, result);
            if (result.IsValid)
            {
                try
                {
                    //Prepara os comandos
                    lCommand = new UpdateCommand(TableDefinitions.CardOrderDtTd.TableName);
                    result.Trace("CardOrderDtDo: Adicionando campos ao objeto de update");
                    foreach (DataField f in pValues.Keys)
                    {
                        // Only RI_ID and CD_ID filter the rows. Every other key, including COM_ID
                        // or COD_SEQNBR if supplied, is written as a new column value, and all
                        // rows sharing that RI_ID and CD_ID are changed.
                        if ( f != TableDefinitions.CardOrderDtTd._RI_ID && f != TableDefinitions.CardOrderDtTd._CD_ID )
                            lCommand.Fields.Add(f.Name, pValues[f], (ItemType)f.DBType);
                        else
                            lCommand.Conditions.Add(f.Name, pValues[f]);
                    }

                    // The verbatim string keeps its line break and spaces, which only add
                    // whitespace inside the WHERE text.
                    lCommand.Condition = string.Format(@"WHERE     {0} = <<{0} 
                                                            AND {1} = <<{1} ",                                                        
                                                        TableDefinitions.CardOrderDtTd._RI_ID.Name,
                                                        TableDefinitions.CardOrderDtTd._CD_ID.Name);

                    //Executa no Banco
                    result.Trace("CardOrderDtDo: Executando o Update");
                    lCommand.Execute(pTransaction);
                }
                catch (Exception ex)
                {
                    // Errors are recorded on the result instead of propagating, so the caller's
                    // transaction is still usable for its own rollback.
                    result.OperationException = new SerializableException(ex);
                }
            }
            return result;
        }

        /// <summary>
        /// Deletar CardOrderDt pelo ComID
        /// </summary>
        /// <param name="pDataBase"></param>
        /// <param name="pTransaction"></param>
        /// <param name="pValues"></param>
        public static OperationResult DeleteByComId(DataBase.DataBase pDataBase, DataBase.Transaction pTransaction, DataFieldCollection pValues)
        {
            // A null pTransaction makes this call open its own transaction on pDataBase and settle
            // it at the end.
            bool lIsLocalTransaction = pTransaction == null;
            UpdateCommand lCommand;
            var result = new OperationResult(TableDefinitions.CardOrderDtTd.TableName, "CardOrderDt");
            if (result.IsValid)
            {
                try
                {
                    //Prepara os comandos
                    if (lIsLocalTransaction)
                    {
                        result.Trace("CardOrderDt: Transação local, instanciando banco...");
                        pTransaction = new DataBase.Transaction(pDataBase);
                    }

                    lCommand = new UpdateCommand(TableDefinitions.CardOrderDtTd.TableName);

                    // Only COM_ID filters, so every detail row of that order is affected, whatever
                    // its sequence number.
                    lCommand.Condition = string.Format(" WHERE {0} = <<{0} ", TableDefinitions.CardOrderDtTd._COM_ID.Name);
                    lCommand.Conditions.Add(TableDefinitions.CardOrderDtTd._COM_ID.Name, pValues[TableDefinitions.CardOrderDtTd._COM_ID], (ItemType)TableDefinitions.CardOrderDtTd._COM_ID.DBType);
                    // The rows are kept and only their status is set to I, typed as a string.
                    lCommand.Fields.Add(TableDefinitions.CardOrderDtTd._COD_STATUS.Name, "I", ItemType.String);

                    //Executa no Banco
                    result.Trace("CardOrderDtDo: Executando o Delete");
                    // With no pTransaction, a local transaction on pDataBase is settled below;
                    // otherwise the change lasts only if the caller commits pTransaction.
                    lCommand.Execute(pTransaction);
                }
                catch (Exception ex)
                {
                    result.OperationException = new SerializableException(ex);
                }
            }
            // Commits or rolls back only the locally opened transaction, depending on whether the
            // result is still valid.
            if (lIsLocalTransaction && pTransaction != null)
            {
                if (result.IsValid)
                {
                    result.Trace("CardOrderDt: Delete finalizado, executando commit");
                    pTransaction.Commit();
                }
                else
                {
                    result.Trace("CardOrderDt: Delete com erro, executando rollback");
                    pTransaction.Rollback();
                }
            }
            return result;
        }

    }
}
