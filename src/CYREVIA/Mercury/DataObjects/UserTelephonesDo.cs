/*
 * Stores telephone rows for a user in the UserTelephones table through the framework's
 * InsertCommand and UpdateCommand, and reports outcomes in an OperationResult instead of throwing.
 * Each insert needs a USRTEL_SEQNBR value, taken from the caller or from DataBaseSequence.GetNext
 * with the user id as a parameter. The obsolete three-argument Insert also marks the user's active
 * rows of the same telephone type as "I" before it allocates the next number, through
 * ReturnNextUsrTelSeqnbr and the conditional Update. The overloads that take a ConnectionInfo open
 * their own Transaction when none is given and commit or roll it back themselves.
 */
using System;
using System.Collections.Generic;
using CYREVIA.Mercury;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Framework.DataBase;
using System.Diagnostics;

namespace CYREVIA.Mercury.DataObjects
{
    public static class UserTelephonesDo
    {
        /// <summary>
        /// Sets the rows that match USR_ID, TT_ID and status "A" to the values in pValues, then
        /// reads the next sequence number into ReturnObject as a decimal. When the update fails,
        /// its result is returned and no number is read.
        /// </summary>
        [Obsolete("O método Return Próxima sequência deve apenas retornar a próxima sequência do registro e não inativar os registros existentes.")]
        private static OperationResult ReturnNextUsrTelSeqnbr(ConnectionInfo pConnInfo, Transaction pTransaction, DataFieldCollection pValues)
        {
            OperationResult result = new OperationResult(UserTelephonesTd.TableName, "UserTelephones");
            List<DBItem> param = new List<DBItem>();
            // These fields replace the primary key list in ValidateInsert, which still also
            // requires status, registration date and registration user.
            List<DataField> fields_user_required = new List<DataField>
            {
                UserTelephonesTd._USR_ID,
                UserTelephonesTd._TT_ID,
                UserTelephonesTd._USRTEL_REGUSER,
                UserTelephonesTd._USRTEL_REGDATE,
            };

            ValidateInsert(pValues, result, fields_user_required);
            if (result.IsValid)
            {
                try
                {
                    DataFieldCollection valuesUpdate = new DataFieldCollection();
                    valuesUpdate.Add(UserTelephonesTd._USR_ID, pValues[UserTelephonesTd._USR_ID].ToString());
                    valuesUpdate.Add(UserTelephonesTd._TT_ID, pValues[UserTelephonesTd._TT_ID].ToString());
                    valuesUpdate.Add(UserTelephonesTd._USRTEL_STATUS, "A");
                    // pValues holds the new values and valuesUpdate the filter, so USR_ID, TT_ID
                    // and status are matched through the renamed "_2" placeholders of the
                    // conditional Update. A null ConnectionInfo is passed, so this runs only
                    // inside the given transaction.
                    OperationResult resultUpdate = Update(null, pTransaction, pValues, valuesUpdate);
                    if (!resultUpdate.IsValid) return resultUpdate;
                    param.Add(new DBItem(UserTelephonesTd._USR_ID.Name, pValues[UserTelephonesTd._USR_ID]));
                    // pConnInfo is used only here, so the number is read outside the update's
                    // transaction.
                    decimal retorno = DataBaseSequence.GetNext(UserTelephonesTd.TableName, UserTelephonesTd._USRTEL_SEQNBR.Name, pConnInfo, param);
                    result.ReturnObject = retorno;
                }
                catch (Exception ex)
                {
                    // The exception is stored, not thrown; the obsolete Insert checks IsValid and
                    // raises its own exception.
                    result.OperationException = new SerializableException(ex);
                }
            }
            return result;
        }

        private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult)
        {
            ValidateInsert(pValues, pResult, UserTelephonesTd.PKFields);
        }

        /// <summary>
        /// Type conversion is checked first; the required-field checks run only if conversion
        /// passed. Status, registration date and registration user are always required, whatever
        /// pPkFields holds.
        /// </summary>
        private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult, List<DataField> pPkFields)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);

            if (pResult.IsValid)
            {
                foreach (DataField d in pPkFields)
                {
                    GenericDataObject.ValidateRequired(d, pValues, pResult);
                }

                GenericDataObject.ValidateRequired(UserTelephonesTd._USRTEL_STATUS, pValues, pResult);
                GenericDataObject.ValidateRequired(UserTelephonesTd._USRTEL_REGDATE, pValues, pResult);
                GenericDataObject.ValidateRequired(UserTelephonesTd._USRTEL_REGUSER, pValues, pResult);
            }
        }

        /// <summary>
        /// This runs the insert validation with PKFields, so status, registration date and
        /// registration user must also be present for an update.
        /// </summary>
        private static void ValidateUpdate(DataFieldCollection pValues, OperationResult pResult)
        {
            ValidateInsert(pValues, pResult, UserTelephonesTd.PKFields);
        }

        /// <summary>
        /// Only conversion and the listed fields are checked; an empty list leaves a conversion
        /// check alone.
        /// </summary>
        private static void ValidateUpdate(DataFieldCollection pValues, OperationResult pResult, List<DataField> pPkFields)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);
            if (pResult.IsValid)
            {
                foreach (DataField d in pPkFields)
                {
                    GenericDataObject.ValidateRequired(d, pValues, pResult);
                }
            }
        }

        public static OperationResult Insert(Transaction pTransaction, DataFieldCollection pValues, ConnectionInfo pConnInfo)
        {
            // A sequence of 0 means the next number is read from the database.
            return Insert(pTransaction, pValues, pConnInfo, 0);
        }

        /// <summary>
        /// Builds an insert from every entry in pValues, using the DataField DBType as the column
        /// type. A failure is recorded in OperationException and the result is returned. The
        /// caller's transaction is neither committed nor rolled back here.
        /// </summary>
        public static OperationResult Insert(Transaction pTransaction, DataFieldCollection pValues, ConnectionInfo pConnInfo, decimal pSeqTel)
        {
            InsertCommand command;
            List<DBItem> param = new List<DBItem>();
            OperationResult result = new OperationResult(UserTelephonesTd.TableName, UserTelephonesTd.TableName);

            try
            {
                command = new InsertCommand(UserTelephonesTd.TableName);
                param.Add(new DBItem(UserTelephonesTd._USR_ID.Name, pValues[UserTelephonesTd._USR_ID]));
                decimal value = 0;
                // Example: pSeqTel 5 stores 5 as USRTEL_SEQNBR, while pSeqTel 0 stores whatever
                // GetNext returns for this user id.
                if (pSeqTel == 0) value = DataBaseSequence.GetNext(UserTelephonesTd.TableName, UserTelephonesTd._USRTEL_SEQNBR.Name, pConnInfo, param);
                else value = pSeqTel;

                result.Trace("UserTelephoneDo: Adicionando campos ao objeto de insert");
                // The sequence number is added to the caller's collection before validation,
                // because it is part of the key that ValidateInsert checks.
                pValues.Add(UserTelephonesTd._USRTEL_SEQNBR, value);
                ValidateInsert(pValues, result);
                if (result.IsValid)
                {
                    foreach (DataField key in pValues.Keys)
                    {
                        command.Fields.Add(key.Name, pValues[key], (ItemType)key.DBType);
                    }
                    result.Trace("UserTelephoneDo: Executando o Insert");
                    command.Execute(pTransaction);
                }
            }
            catch (Exception ex)
            {
                result.OperationException = new SerializableException(ex);
            }
            return result;
        }

        /// <summary>
        /// With a null transaction, a local one is created, then committed if the result is valid
        /// and rolled back if not. A supplied transaction is left open for the caller.
        /// </summary>
        [Obsolete("O método Insert deve fazer apenas a inserção do registro e não a inativação dos registros existente.")]
        public static OperationResult Insert(ConnectionInfo pConnInfo, Transaction pTransaction, DataFieldCollection pValues)
        {
            Boolean local = pTransaction == null;
            List<DBItem> param = new List<DBItem>();
            InsertCommand command;
            OperationResult result = new OperationResult(UserTelephonesTd.TableName, UserTelephonesTd.TableName);
            // The sequence number may not be present yet, so only the minimum key fields are
            // checked here; the full key is checked after the number is added.
            ValidateInsert(pValues, result, UserTelephonesTd.PKFieldsMinimum);

            if (result.IsValid)
            {
                try
                {
                    if (local)
                    {
                        result.Trace("UserTelephonesDo: Transação local, instanciando banco...");
                        pTransaction = new Transaction(Instance.CreateDatabase(pConnInfo));
                    }

                    result.Trace("UserTelephonesDo: Adicionando campos ao objeto de insert");
                    // A caller-supplied sequence number is used as given, and no existing rows are
                    // inactivated.
                    if (!pValues.ContainsKey(UserTelephonesTd._USRTEL_SEQNBR))
                    {
                        DataFieldCollection dfc = new DataFieldCollection();
                        dfc.Add(UserTelephonesTd._USR_ID, pValues[UserTelephonesTd._USR_ID].ToString());
                        dfc.Add(UserTelephonesTd._TT_ID, pValues[UserTelephonesTd._TT_ID].ToString());
                        dfc.Add(UserTelephonesTd._USRTEL_REGDATE, pValues[UserTelephonesTd._USRTEL_REGDATE].ToString());
                        dfc.Add(UserTelephonesTd._USRTEL_REGUSER, pValues[UserTelephonesTd._USRTEL_REGUSER].ToString());
                        // "I" is the status written to the matched active rows, together with this
                        // call's registration date and user.
                        dfc.Add(UserTelephonesTd._USRTEL_STATUS, "I");

                        // The local transaction already exists here, so the inactivation runs
                        // inside it and is undone by the rollback if the insert fails.
                        OperationResult resultado = ReturnNextUsrTelSeqnbr(pConnInfo, pTransaction, dfc);

                        if (!resultado.IsValid)
                        {
                            throw new Exception("Erro ao pesquisar lUSRTEL_SEQNBR");
                        }

                        // The cast works because ReturnNextUsrTelSeqnbr stores the decimal from
                        // GetNext.
                        decimal val = (decimal)resultado.ReturnObject;
                        pValues.Add(UserTelephonesTd._USRTEL_SEQNBR, val);
                    }

                    ValidateInsert(pValues, result, UserTelephonesTd.PKFields);
                    if (result.IsValid)
                    {
                        command = new InsertCommand(UserTelephonesTd.TableName);
                        foreach (DataField key in pValues.Keys)
                        {
                            command.Fields.Add(key.Name, pValues[key], (ItemType)key.DBType);
                        }
                        result.Trace("UserTelephonesDo: Executando o Insert");
                        command.Execute(pTransaction);
                    }
                }
                catch (Exception ex)
                {
                    result.OperationException = new SerializableException(ex);
                }
            }

            // A null pTransaction here means the local database could not be created, so there is
            // nothing to end.
            if (local && pTransaction != null)
            {
                if (result.IsValid)
                {
                    result.Trace("UserTelephonesDo: Insert finalizado, executando commit");
                    pTransaction.Commit();
                }
                else
                {
                    result.Trace("UserTelephonesDo: Insert realizado com erros, executando rollback");
                    pTransaction.Rollback();
                }
            }
            return result;
        }

        /// <summary>
        /// Updates the single row that the full key identifies. pValues must hold USR_ID, TT_ID and
        /// USRTEL_SEQNBR, which feed the WHERE clause, along with the new values.
        /// </summary>
        public static OperationResult Update(Transaction pTransaction, DataFieldCollection pValues)
        {
            UpdateCommand command;
            OperationResult result = new OperationResult(UserTelephonesTd.TableName, "UserTelephones");
            ValidateUpdate(pValues, result);

            if (result.IsValid)
            {
                try
                {
                    command = new UpdateCommand(UserTelephonesTd.TableName);
                    result.Trace("UserTelephoneDo: Adicionando campos ao objeto de update");
                    foreach (DataField key in pValues.Keys)
                    {
                        // The three key columns go into the WHERE clause only and are never
                        // written to SET.
                        if (key != UserTelephonesTd._USR_ID && key != UserTelephonesTd._TT_ID && key != UserTelephonesTd._USRTEL_SEQNBR)
                        {
                            command.Fields.Add(key.Name, pValues[key], (ItemType)key.DBType);
                        }
                    }
                    command.Condition = string.Format("WHERE {0} = <<{0} AND {1} = <<{1} AND {2} = <<{2} ",
                                                      UserTelephonesTd._USR_ID.Name,
                                                      UserTelephonesTd._TT_ID.Name,
                                                      UserTelephonesTd._USRTEL_SEQNBR.Name);
                    command.Conditions.Add(UserTelephonesTd._USR_ID.Name, pValues[UserTelephonesTd._USR_ID]);
                    command.Conditions.Add(UserTelephonesTd._TT_ID.Name, pValues[UserTelephonesTd._TT_ID]);
                    command.Conditions.Add(UserTelephonesTd._USRTEL_SEQNBR.Name, pValues[UserTelephonesTd._USRTEL_SEQNBR]);

                    result.Trace("UserTelephoneDo: Executando o Update");
                    command.Execute(pTransaction);
                }
                catch (Exception ex)
                {
                    result.OperationException = new SerializableException(ex);
                }
            }

            return result;
        }

        /// <summary>
        /// Passes an empty field list, so only PKFieldsMinimum is required in the conditions.
        /// </summary>
        public static OperationResult Update(ConnectionInfo pConnInfo, Transaction pTransaction, DataFieldCollection pValues, DataFieldCollection pCondit)
        {
            return Update(pConnInfo, pTransaction, pValues, pCondit, new List<DataField>());
        }

        /// <summary>
        /// Writes the non-key fields of pValues to every row that matches all entries of pCondit.
        /// pListFields names extra fields that pCondit must contain. A local transaction is
        /// committed after execution and rolled back in the catch block.
        /// </summary>
        public static OperationResult Update(ConnectionInfo pConnInfo, Transaction pTransaction, DataFieldCollection pValues, DataFieldCollection pCondit, List<DataField> pListFields)
        {
            Boolean local = pTransaction == null;
            UpdateCommand command;
            OperationResult result = new OperationResult(UserTelephonesTd.TableName, "UserTelephonesDo");
            List<List<DataField>> lstValidate = new List<List<DataField>>();

            try
            {
                lstValidate.Add(UserTelephonesTd.PKFieldsMinimum);
                if (pListFields == null) pListFields = new List<DataField>();
                lstValidate.Add(pListFields);
                // An empty list means pValues is only checked for type conversion.
                ValidateUpdate(pValues, result, new List<DataField>());
                // Each list is checked against pCondit, so PKFieldsMinimum and the fields in
                // pListFields must all be present in the conditions.
                foreach (List<DataField> validateList in lstValidate)
                {
                    ValidateUpdate(pCondit, result, validateList);
                }
                if (result.IsValid)
                {
                    if (local)
                    {
                        result.Trace("UserTelephonesDo: Transação local, instanciando banco...");
                        pTransaction = new Transaction(Instance.CreateDatabase(pConnInfo));
                    }

                    command = new UpdateCommand(UserTelephonesTd.TableName);
                    result.Trace("UserTelephonesDo: Adicionando campos ao objeto de update");
                    foreach (DataField key in pValues.Keys)
                    {
                        // Fields in PKFields are not written here; they can only filter rows
                        // through pCondit.
                        if (!UserTelephonesTd.PKFields.Contains(key))
                        {
                            command.Fields.Add(key.Name, pValues[key], (ItemType)key.DBType);
                        }
                    }
                    // "1=1" lets each condition start with " AND" even when it is the first one.
                    // An empty pCondit leaves this as the whole clause.
                    String condit = " WHERE 1=1 ";
                    foreach (DataField key in pCondit.Keys)
                    {
                        // A field that is both set and filtered gets two parameters. Example:
                        // STATUS set to "I" and filtered on "A" gives "AND USRTEL_STATUS =
                        // >>USRTEL_STATUS_2", with "A" bound to that name.
                        if (pValues.ContainsKey(key))
                        {
                            // se o campo dos valores também estiver nas condições usar um valor de condição com outro nome
                            condit += string.Format(" AND {0} = >>{1} ", key.Name, key.Name + "_2");
                            command.Conditions.Add(key.Name + "_2", pCondit[key], (ItemType)key.DBType);
                        }
                        else
                        {
                            condit += string.Format(" AND {0} = >>{0} ", key.Name);
                            command.Conditions.Add(key.Name, pCondit[key], (ItemType)key.DBType);
                        }
                    }
                    command.Condition = condit;

                    result.Trace("UserTelephonesDo: Executando o Update");
                    command.Execute(pTransaction);

                    if (local)
                    {
                        if (result.IsValid)
                        {
                            result.Trace("UserTelephonesDo: Update finalizado, executando commit");
                            pTransaction.Commit();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Only a transaction opened here is rolled back; a caller's transaction is left
                // for the caller to end.
                if (local)
                {
                    //Encerrar Transacao
                    if (pTransaction != null) pTransaction.Rollback();
                }
                result.OperationException = new SerializableException(ex);
            }

            return result;
        }
    }
}
