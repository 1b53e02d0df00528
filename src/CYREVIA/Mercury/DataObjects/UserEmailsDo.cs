/*
 * Reads and writes rows of the user e-mail table through the framework's InsertCommand and
 * UpdateCommand, with each public method reporting success or failure in an OperationResult.
 * Insert and Update take either a caller's Transaction or, in some overloads, a null one, in which
 * case they open a transaction from the ConnectionInfo and commit or roll it back themselves. New
 * rows get their USREM_SEQNBR from DataBaseSequence unless the caller passes one. The obsolete
 * Insert path first marks the user's existing active rows of the same e-mail type as "I" through
 * ReturnNextUsrEmSeqnbr and the condition-based Update, then inserts the new row with the fetched
 * sequence. Validation always runs through ValidateInsert/ValidateUpdate before any command is
 * built.
 */
using System;
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
    public static class UserEmailsDo
    {
        [Obsolete("O método Return Próxima sequência deve apenas retornar a próxima sequência do registro e não inativar os registros existentes.")]
        static OperationResult ReturnNextUsrEmSeqnbr(ConnectionInfo pConnInfo, CYREVIA.Framework.DataBase.Transaction pTransaction, DataFieldCollection pValues)
        {
            OperationResult retorno;
            OperationResult closeRes;
            decimal proximaSeq;
            retorno = new OperationResult(TableDefinitions.UserEmailsTd.TableName, "UserEmails");
            List<DBItem> resultadosMsg;
            resultadosMsg = new List<DBItem>();

            #region [Validação dos dados]
            //PKs que NÃO PODEM ser nulas para o registro existente
            List<DataField> ltPks;
            // pValues must carry these four fields, because they are read or copied into the
            // update below.
            ltPks = new List<DataField>
            {
                TableDefinitions.UserEmailsTd._USR_ID,
                TableDefinitions.UserEmailsTd._EMT_ID,
                TableDefinitions.UserEmailsTd._USREM_REGUSER,
                TableDefinitions.UserEmailsTd._USREM_REGDATE
            };

            ValidateUpdate(pValues, retorno, ltPks);
            #endregion
            if (retorno.IsValid)
            {
                try
                {
                    #region [Fecha os antigos e realiza o insert]
                    //Fecha anteriores
                    DataFieldCollection updateValues;
                    updateValues = new DataFieldCollection();
                    updateValues.Add(TableDefinitions.UserEmailsTd._USR_ID, pValues[TableDefinitions.UserEmailsTd._USR_ID].ToString());
                    updateValues.Add(TableDefinitions.UserEmailsTd._EMT_ID, pValues[TableDefinitions.UserEmailsTd._EMT_ID].ToString());
                    // The status goes into the condition set, not the new values, so only rows
                    // currently "A" are matched.
                    updateValues.Add(TableDefinitions.UserEmailsTd._USREM_STATUS, "A");
                    // The connection argument is null, so the update runs on the caller's
                    // transaction, and pValues supplies the new values while updateValues is the
                    // WHERE filter. From the obsolete Insert this sets STATUS to "I" on rows where
                    // USR_ID, EMT_ID and STATUS = "A" match.
                    closeRes = Update(null, pTransaction, pValues, updateValues);
                    if (!closeRes.IsValid)
                    {
                        return closeRes;
                    }


                    // The user id is handed to the sequence lookup along with the table and column
                    // names.
                    resultadosMsg.Add(new DBItem(TableDefinitions.UserEmailsTd._USR_ID.Name, pValues[TableDefinitions.UserEmailsTd._USR_ID]));
                    //Retorno o próximo Código
                    proximaSeq = DataBaseSequence.GetNext(TableDefinitions.UserEmailsTd.TableName, TableDefinitions.UserEmailsTd._USREM_SEQNBR.Name, pConnInfo, resultadosMsg);
                    // Callers cast this back with (decimal), so it must stay a decimal.
                    retorno.ReturnObject = proximaSeq;
                    #endregion
                }
                catch (Exception ex)
                {
                    retorno.OperationException = new SerializableException(ex);
                }
            }
            return retorno;
        }

        /// <summary>
        /// Uses the table's full PKFields list as the required keys.
        /// </summary>
        static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult)
        {
            ValidateInsert(pValues, pResult, TableDefinitions.UserEmailsTd.PKFields);
        }
        /// <summary>
        /// Conversion is checked first, and the required-field checks run only if it passed.
        /// Besides the given keys, an insert always needs account, status, registration date and
        /// registration user.
        /// </summary>
        static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult, List<DataField> pPkFields)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);
            if (pResult.IsValid)
            {
                foreach (DataField pk in pPkFields)
                {
                    GenericDataObject.ValidateRequired(pk, pValues, pResult);
                }

                GenericDataObject.ValidateRequired(TableDefinitions.UserEmailsTd._USREM_ACCOUNT, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.UserEmailsTd._USREM_STATUS, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.UserEmailsTd._USREM_REGDATE, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.UserEmailsTd._USREM_REGUSER, pValues, pResult);
            }
        }
        /// <summary>
        /// Delegates to ValidateInsert, so this path also demands account, status, registration
        /// date and registration user, not just the keys.
        /// </summary>
        static void ValidateUpdate(DataFieldCollection pValues, OperationResult pResult)
        {
            ValidateInsert(pValues, pResult, TableDefinitions.UserEmailsTd.PKFields);
        }
        /// <summary>
        /// Only conversion and the given key fields are checked here; passing an empty list reduces
        /// it to a conversion check.
        /// </summary>
        static void ValidateUpdate(DataFieldCollection pValues, OperationResult pResult, List<DataField> pPkFields)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);
            if (pResult.IsValid)
            {
                foreach (DataField pk in pPkFields)
                {
                    GenericDataObject.ValidateRequired(pk, pValues, pResult);
                }
            }
        }
        /// <summary>
        /// A sequence of 0 tells the main overload to fetch a new one.
        /// </summary>
        public static OperationResult Insert(Transaction pTransaction, DataFieldCollection pValues, ConnectionInfo pConnInfo)
        {
            return Insert( pTransaction,  pValues,  pConnInfo, 0);
        }
        public static OperationResult Insert(Transaction pTransaction, DataFieldCollection pValues, ConnectionInfo pConnInfo, decimal pSeqEmail)
        {
            InsertCommand insert;
            List<DBItem> resultadosMsg;
            OperationResult retorno;
            retorno = new OperationResult(TableDefinitions.UserEmailsTd.TableName, TableDefinitions.UserEmailsTd.TableName);
            try
            {
                insert = new InsertCommand(TableDefinitions.UserEmailsTd.TableName);
                resultadosMsg = new List<DBItem>();
                // The user id is given to the sequence lookup.
                resultadosMsg.Add(new DBItem(TableDefinitions.UserEmailsTd._USR_ID.Name, pValues[TableDefinitions.UserEmailsTd._USR_ID]));
                decimal seqEmail;
                seqEmail = 0;
                // Any nonzero pSeqEmail is used as is. For example, 0 draws the next value from
                // DataBaseSequence, while 7 inserts with USREM_SEQNBR = 7.
                if (pSeqEmail == 0)
                {
                    seqEmail = DataBaseSequence.GetNext(TableDefinitions.UserEmailsTd.TableName, TableDefinitions.UserEmailsTd._USREM_SEQNBR.Name, pConnInfo, resultadosMsg);
                }
                else
                    seqEmail = pSeqEmail;
                // This adds the key to the caller's own collection before validation, so the
                // PKFields check sees the sequence.
                pValues.Add(TableDefinitions.UserEmailsTd._USREM_SEQNBR, seqEmail);

                #region [Validação dos dados]
                ValidateInsert(pValues, retorno);
                #endregion
                if (retorno.IsValid)
                {
                    retorno.Trace("UserEmailsDo: Adicionando campos ao objeto de insert");
                    foreach (DataField dataField in pValues.Keys)
                    {
                        // Every key in pValues becomes a column. The DBType enum is converted to
                        // ItemType by its numeric value, so both enums must share the same
                        // numbers.
                        insert.Fields.Add(dataField.Name, pValues[dataField], (ItemType)((int)dataField.DBType));
                    }
                    retorno.Trace("UserEmailsDo: Executando o Insert");
                    // This runs on the caller's transaction; the method neither commits nor rolls
                    // back.
                    insert.Execute(pTransaction);
                }
            }
            catch (Exception ex)
            {
                retorno.OperationException = new SerializableException(ex);
            }
            return retorno;
        }

        /// <summary>
        /// Inserts a row and, when no USREM_SEQNBR is supplied, first sets the user's active rows
        /// of the same e-mail type to "I" and takes the next sequence. A null transaction makes
        /// this method own one: it is created from pConnInfo and committed on success or rolled
        /// back on failure.
        /// </summary>
        [Obsolete("O método Insert deve fazer apenas a inserção do registro e não a inativação dos registros existente.")]
        public static OperationResult Insert(ConnectionInfo pConnInfo, Transaction pTransaction, DataFieldCollection pValues)
        {
            bool locTransaction;
            // This remembers whether the transaction was created here, since pTransaction is
            // reassigned below.
            locTransaction = (pTransaction == null);
            List<DBItem> resultadosMsg;
            resultadosMsg = new List<DBItem>();
            InsertCommand insert;

            OperationResult retorno;
            retorno = new OperationResult(TableDefinitions.UserEmailsTd.TableName, TableDefinitions.UserEmailsTd.TableName);

            #region [Validação dos dados]
            // At this point only the minimum key set is required, because the sequence may not
            // exist yet; the full key check follows once it is filled.
            ValidateInsert(pValues, retorno, TableDefinitions.UserEmailsTd.PKFieldsMinimum);
            #endregion

            if (retorno.IsValid)

            {
                try
                {
                    if (locTransaction)
                    {
                        retorno.Trace("UserEmailsDo: Transação local, instanciando banco...");
                        pTransaction = new Transaction(Instance.CreateDatabase(pConnInfo));
                    }

                    retorno.Trace("UserEmailsDo: Adicionando campos ao objeto de insert");
                    //Se o código não foi preenchido, pego uma nova sequência

                    if (!pValues.ContainsKey(TableDefinitions.UserEmailsTd._USREM_SEQNBR))
                    {

                        // The values applied to matching active rows are status "I" plus the new
                        // row's user, type, registration date and registration user. For example,
                        // with user 10 and type 2, every row having USR_ID 10, EMT_ID 2 and status
                        // "A" becomes "I" with the new registration data.
                        DataFieldCollection updateValues;
                        updateValues = new DataFieldCollection();
                        updateValues.Add(TableDefinitions.UserEmailsTd._USR_ID, pValues[TableDefinitions.UserEmailsTd._USR_ID].ToString());
                        updateValues.Add(TableDefinitions.UserEmailsTd._EMT_ID, pValues[TableDefinitions.UserEmailsTd._EMT_ID].ToString());
                        updateValues.Add(TableDefinitions.UserEmailsTd._USREM_REGDATE, pValues[TableDefinitions.UserEmailsTd._USREM_REGDATE].ToString());
                        updateValues.Add(TableDefinitions.UserEmailsTd._USREM_REGUSER, pValues[TableDefinitions.UserEmailsTd._USREM_REGUSER].ToString());
                        updateValues.Add(TableDefinitions.UserEmailsTd._USREM_STATUS, "I");

                        OperationResult RetProxSeqNbr;
                        // The close and the sequence lookup run inside pTransaction, so a later
                        // rollback also undoes the status change.
                        RetProxSeqNbr = ReturnNextUsrEmSeqnbr(pConnInfo, pTransaction, updateValues);
                        if (!RetProxSeqNbr.IsValid)
                        {
                            throw new Exception("Erro ao pesquisar lUSREM_SEQNBR");
                        }
                        decimal pProxSeqNo;
                        // This unboxes the decimal set by ReturnNextUsrEmSeqnbr; any other boxed
                        // type would throw and be caught below.
                        pProxSeqNo = (decimal)RetProxSeqNbr.ReturnObject;

                        pValues.Add(TableDefinitions.UserEmailsTd._USREM_SEQNBR, pProxSeqNo);
                    }

                    //Agora que tenho o código, valido as pks
                    ValidateInsert(pValues, retorno, TableDefinitions.UserEmailsTd.PKFields);
                    if (retorno.IsValid)
                    {
                        insert = new InsertCommand(TableDefinitions.UserEmailsTd.TableName);
                        foreach (DataField dataField in pValues.Keys)
                        {
                            insert.Fields.Add(dataField.Name, pValues[dataField], (ItemType)((int)dataField.DBType));
                        }

                        retorno.Trace("UserEmailsDo: Executando o Insert");
                        insert.Execute(pTransaction);
                    }
                }
                catch (Exception ex)
                {
                    retorno.OperationException = new SerializableException(ex);
                }
            }

            // Only a transaction created here is finished here. A caller's transaction is left
            // open for the caller.
            if (locTransaction)
            {
                if (retorno.IsValid)
                {
                    retorno.Trace("UserEmailsDo: Insert finalizado, executando commit");
                    pTransaction.Commit();
                }
                else
                {
                    retorno.Trace("UserEmailsDo: Insert realizado com erros, executando rollback");
                    // If validation failed before the transaction was created, pTransaction is
                    // still null, hence the check.
                    if (pTransaction != null) pTransaction.Rollback();
                }
            }

            return retorno;
        }

        /// <summary>
        /// Updates one row found by USR_ID, EMT_ID and USREM_SEQNBR on the caller's transaction;
        /// all three must be present in pValues, since they are read for the condition.
        /// </summary>
        public static OperationResult Update(Transaction pTransaction, DataFieldCollection pValues)
        {
            UpdateCommand update;

            OperationResult retorno;
            retorno = new OperationResult(TableDefinitions.UserEmailsTd.TableName, "UserEmails");

            #region [Validação dos dados]
            ValidateUpdate(pValues, retorno);
            #endregion

            if (retorno.IsValid)
            {
                try
                {
                    update = new UpdateCommand(TableDefinitions.UserEmailsTd.TableName);

                    retorno.Trace("UserEmailsDo: Adicionando campos ao objeto de update");
                    //Adiciona os campos, ignorando as PKs
                    foreach (DataField dataField in pValues.Keys)
                    {
                        // The three key columns are left out of the SET list because they identify
                        // the row.
                        if ((dataField != TableDefinitions.UserEmailsTd._USR_ID) && (dataField != TableDefinitions.UserEmailsTd._EMT_ID) && (dataField != TableDefinitions.UserEmailsTd._USREM_SEQNBR))
                        {
                            update.Fields.Add(dataField.Name, pValues[dataField], (ItemType)((int)dataField.DBType));
                        }
                    }

                    // Each placeholder carries the column name, and the Conditions entries below
                    // bind values under those same names.
                    update.Condition = String.Format("WHERE {0} = <<{0} AND {1} = <<{1} AND {2} = <<{2} "
                            , TableDefinitions.UserEmailsTd._USR_ID.Name
                            , TableDefinitions.UserEmailsTd._EMT_ID.Name
                            , TableDefinitions.UserEmailsTd._USREM_SEQNBR.Name
                        );

                    update.Conditions.Add(TableDefinitions.UserEmailsTd._USR_ID.Name, pValues[TableDefinitions.UserEmailsTd._USR_ID]);
                    update.Conditions.Add(TableDefinitions.UserEmailsTd._EMT_ID.Name, pValues[TableDefinitions.UserEmailsTd._EMT_ID]);
                    update.Conditions.Add(TableDefinitions.UserEmailsTd._USREM_SEQNBR.Name, pValues[TableDefinitions.UserEmailsTd._USREM_SEQNBR]);

                    retorno.Trace("UserEmailsDo: Executando o Update");
                    update.Execute(pTransaction);
                }
                catch (Exception ex)
                {
                    retorno.OperationException = new SerializableException(ex);
                }
            }
            return retorno;
        }

        /// <summary>
        /// Delegates with an empty list, so only PKFieldsMinimum is required in the conditions.
        /// </summary>
        public static OperationResult Update(ConnectionInfo pConnInfo, Transaction pTransaction, DataFieldCollection pValues, DataFieldCollection pCondit)
        {
            return UserEmailsDo.Update(pConnInfo, pTransaction, pValues, pCondit, new List<DataField>());
        }

        /// <summary>
        /// Sets pValues on every row matching pCondit; pListFields names extra fields that pCondit
        /// must contain. Owns a transaction created from pConnInfo when pTransaction is null.
        /// </summary>
        public static OperationResult Update(ConnectionInfo pConnInfo, Transaction pTransaction, DataFieldCollection pValues, DataFieldCollection pCondit, List<DataField> pListFields)
        {
            bool locTransaction;
            locTransaction = (pTransaction == null);
            UpdateCommand update;
            OperationResult retorno;
            retorno = new OperationResult(TableDefinitions.UserEmailsTd.TableName, "UserEmailsDo");
            List<List<DataField>> tdList;
            tdList = new List<List<DataField>>();
            try
            {
                // The conditions are validated once against the minimum keys and once against the
                // extra fields; a null extra list is treated as empty.
                tdList.Add(TableDefinitions.UserEmailsTd.PKFieldsMinimum);
                if (pListFields == null) pListFields = new List<DataField>();
                tdList.Add(pListFields);
                #region [Validação dos dados]
                // The new values are only checked for conversion, with no required fields.
                ValidateUpdate(pValues, retorno, new List<DataField>());
                foreach (List<DataField> ltPkFields in tdList)
                {
                    ValidateUpdate(pCondit, retorno, ltPkFields);
                }
                #endregion

                if (retorno.IsValid)
                {
                    if (locTransaction)
                    {
                        retorno.Trace("UserEmailsDo: Transação local, instanciando banco...");
                        pTransaction = new Transaction(Instance.CreateDatabase(pConnInfo));
                    }
                    update = new UpdateCommand(TableDefinitions.UserEmailsTd.TableName);

                    retorno.Trace("UserEmailsDo: Adicionando campos ao objeto de update");
                    //Adiciona os campos, ignorando as PKs
                    foreach (DataField dataField in pValues.Keys)
                    {
                        // Fields in PKFields are not written, even if present in pValues.
                        if (!TableDefinitions.UserEmailsTd.PKFields.Contains(dataField))
                        {
                            update.Fields.Add(dataField.Name, pValues[dataField], (ItemType)((int)dataField.DBType));
                        }
                    }

                    // The clause starts with 1=1 so every condition can be appended with AND. If
                    // pCondit has no keys, it stays WHERE 1=1 and matches all rows.
                    String where;
                    where = " WHERE 1=1 ";
                    foreach (var dataField in pCondit.Keys)
                    {

                        // When a column is both set and filtered, its condition parameter gets a
                        // "_2" suffix so it does not collide with the SET parameter. For example,
                        // STATUS set to "I" with condition STATUS = "A" binds the filter as
                        // USREM_STATUS_2.
                        if (pValues.ContainsKey(dataField))
                        {
                            where = where + String.Format(" AND {0} = >>{1} ", dataField.Name, dataField.Name + "_2");
                            update.Conditions.Add(dataField.Name + "_2", pCondit[dataField], (ItemType)((int)dataField.DBType));
                        }
                        else
                        {
                            where = where + String.Format(" AND {0} = >>{0} ", dataField.Name);
                            update.Conditions.Add(dataField.Name, pCondit[dataField], (ItemType)((int)dataField.DBType));
                        }

                    }

                    update.Condition = where;

                    retorno.Trace("UserEmailsDo: Executando o Update");
                    update.Execute(pTransaction);

                    // Commit happens only for a local transaction; a failed validation returns
                    // before one is created.
                    if (locTransaction)
                    {
                        if (retorno.IsValid)
                        {
                            retorno.Trace("UserEmailsDo: Update finalizado, executando commit");
                            pTransaction.Commit();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // On any exception, only a transaction opened here is rolled back, and the error
                // is stored rather than rethrown.
                if (locTransaction)
                {
                    if (pTransaction != null) pTransaction.Rollback();
                }
                retorno.OperationException = new SerializableException(ex);
            }
            return retorno;
        }
    }
}
