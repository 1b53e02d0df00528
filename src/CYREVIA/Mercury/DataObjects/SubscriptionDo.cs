/*
 * Saves a subscription's edits across several provider tables in a fixed order: the provider row,
 * two provider e-mail rows, the system user row, the provider's telephones and its addresses. When
 * no transaction is passed, one is opened on pDataBase and each stage is checked as soon as it
 * ends. The first failing stage is rolled back and its own result returned, and the only commit
 * comes after the addresses succeed. With a caller's transaction nothing is committed or rolled
 * back here, later stages run even after a failure, and the address stage's result is returned.
 * Each stage keeps its own OperationResult.
 */
using System;
using System.Collections.Generic;
using CYREVIA.Framework;
using CYREVIA.Framework.Exceptions;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
    public static class SubscriptionDo
    {
        #region Public Methods
        /// <summary>
        /// pProviderValues must hold PRV_ID, since both the provider update and any newly inserted
        /// e-mail row take it from there. The two e-mail collections each describe one row, and the
        /// two lists hold one collection per telephone or address. A null list throws inside its
        /// stage's try block and becomes that stage's exception.
        /// </summary>
        public static OperationResult UpdateSubscription(DataBase pDataBase, Transaction pTransaction, DataFieldCollection pProviderValues, DataFieldCollection pEmailValues, DataFieldCollection pSystemUserValues, List<DataFieldCollection> pTelephonesValues, List<DataFieldCollection> pAddressesValues, DataFieldCollection pEmailValues2)
        {
            bool transactionIsNull = (pTransaction == null) ? true : false;
            OperationResult resultProvider  = new OperationResult(ProviderTd.TableName, "Provider");
            OperationResult resultEmail     = new OperationResult(ProviderEmailTd.TableName, "ProviderEmailsDo");
            OperationResult resultSUser     = new OperationResult(SystemUserTd.TableName, "SystemUserDo");
            OperationResult resultTelephone = new OperationResult(ProviderTelephoneTd.TableName, "ProviderTelephonesDo");
            OperationResult resultAddress   = new OperationResult(ProviderAddressTd.TableName, "ProviderAddressDo");

            if (resultProvider.IsValid && resultEmail.IsValid && resultTelephone.IsValid)
            {
                // The transaction created here is the one that is committed or rolled back below;
                // a transaction supplied by the caller is left to the caller.
                if (transactionIsNull)                
                    pTransaction = new Transaction(pDataBase);

                UpdateCommand update = null;

                try
                {
                    update = new UpdateCommand(ProviderTd.TableName);

                    // The key column name is written literally, and the value for <<PRV_ID is
                    // expected among the key fields that the loop below adds to Conditions. Every
                    // other provider entry becomes a SET column.
                    update.Condition = " WHERE PRV_ID = <<PRV_ID";

                    foreach (DataField field in pProviderValues.Keys)
                    {
                        DataField dbField = field;

                        if (ProviderTd.PKFields.Contains(dbField))
                        {
                            update.Conditions.Add(dbField.Name, pProviderValues[dbField], (CYREVIA.Framework.DataBase.ItemType)dbField.DBType);
                        }
                        else
                        {
                            update.Fields.Add(dbField.Name, pProviderValues[dbField], (CYREVIA.Framework.DataBase.ItemType)dbField.DBType);
                        }
                    }

                    resultProvider.Trace("Providers: Executando o Update");
                    update.Execute(pTransaction.DataBase, true, ProviderTd._PRV_STATUS.Name);
                }
                catch (Exception exception)
                {
                    resultProvider.OperationException = new SerializableException(exception);
                }
                
                // Only with a local transaction does a failed provider update stop the method
                // here, after a rollback; with a caller's transaction execution falls through to
                // the e-mail stage.
                if (transactionIsNull)
                {
                    if (resultProvider.IsValid)
                    {
                        resultProvider.Trace("Providers: Insert finalizado");
                    }
                    else
                    {
                        resultProvider.Trace("Providers: Insert com erros, executando rollback");
                        pTransaction.Rollback();
                        return resultProvider;
                    }
                }

                try
                {
                    // A non-null sequence number means the first e-mail row already exists, and it
                    // is updated by PRV_ID and sequence number. Without one, a new row is built
                    // and inserted instead.
                    if (pEmailValues[ProviderEmailTd._PRVEM_SEQNBR] != null)
                    {
                        update = new UpdateCommand(ProviderEmailTd.TableName);

                        update.Condition = string.Format(" WHERE {0} = <<{0} AND {1} = <<{1}", ProviderEmailTd._PRV_ID.Name, ProviderEmailTd._PRVEM_SEQNBR.Name);

                        foreach (DataField field in pEmailValues.Keys)
                        {
                            DataField dbField = field;

                            if (ProviderEmailTd.PKFields.Contains(dbField))
                            {
                                update.Conditions.Add(dbField.Name, pEmailValues[dbField], (CYREVIA.Framework.DataBase.ItemType)dbField.DBType);
                            }
                            else
                            {
                                update.Fields.Add(dbField.Name, pEmailValues[dbField], (CYREVIA.Framework.DataBase.ItemType)dbField.DBType);
                            }
                        }

                        resultEmail.Trace("Provider Emails: Executando o Update");
                        update.Execute(pTransaction.DataBase, true, ProviderEmailTd._PRVEM_STATUS.Name);
                    }
                    else
                    {
                        DataFieldCollection emailInsert = new DataFieldCollection();
                        // Only the account comes from pEmailValues. The other columns are fixed:
                        // PRV_ID from the provider values, type id 3, status A, the current local
                        // time and a fixed registering user.
                        emailInsert.Add(ProviderEmailTd._PRV_ID, pProviderValues[ProviderTd._PRV_ID]);
                        emailInsert.Add(ProviderEmailTd._PRVEM_ACCOUNT, pEmailValues[ProviderEmailTd._PRVEM_ACCOUNT]);
                        emailInsert.Add(ProviderEmailTd._EMT_ID, 3);
                        emailInsert.Add(ProviderEmailTd._PRVEM_STATUS, "A"); //Ativo
                        emailInsert.Add(ProviderEmailTd._PRVEM_REGDATE, DateTime.Now);
                        emailInsert.Add(ProviderEmailTd._PRVEM_REGUSER, "WEB SUBSCRIPTION");

                        resultEmail.Trace("Provider Emails: Inserindo Email 1");
                        // A failure that ProviderEmailDo reports in its result is kept in resultEmail.
                        OperationResult emailResult = ProviderEmailDo.Insert(pTransaction, emailInsert);
                        if (!emailResult.IsValid)
                            resultEmail = emailResult;
                    }

                    // The second e-mail follows the same update-or-insert rule and writes to the
                    // same resultEmail. A failing second insert replaces any result kept from the
                    // first e-mail, and a failing second update records its exception on that same
                    // object.
                    if (pEmailValues2[ProviderEmailTd._PRVEM_SEQNBR] != null)
                    {
                        update = new UpdateCommand(ProviderEmailTd.TableName);

                        update.Condition = string.Format(" WHERE {0} = <<{0} AND {1} = <<{1}", ProviderEmailTd._PRV_ID.Name, ProviderEmailTd._PRVEM_SEQNBR.Name);

                        foreach (DataField field in pEmailValues2.Keys)
                        {
                            DataField dbField = field;

                            if (ProviderEmailTd.PKFields.Contains(dbField))
                            {
                                update.Conditions.Add(dbField.Name, pEmailValues2[dbField], (CYREVIA.Framework.DataBase.ItemType)dbField.DBType);
                            }
                            else
                            {
                                update.Fields.Add(dbField.Name, pEmailValues2[dbField], (CYREVIA.Framework.DataBase.ItemType)dbField.DBType);
                            }
                        }

                        resultEmail.Trace("Provider Emails: Executando o Update");
                        update.Execute(pTransaction.DataBase, true, ProviderEmailTd._PRVEM_STATUS.Name);
                    }
                    else
                    {
                        DataFieldCollection emailInsert = new DataFieldCollection();
                        emailInsert.Add(ProviderEmailTd._PRV_ID, pProviderValues[ProviderTd._PRV_ID]);
                        emailInsert.Add(ProviderEmailTd._PRVEM_ACCOUNT, pEmailValues2[ProviderEmailTd._PRVEM_ACCOUNT]);
                        // The inserted second row differs from the first only in its account
                        // source and in using type id 4.
                        emailInsert.Add(ProviderEmailTd._EMT_ID, 4); //Pessoal
                        emailInsert.Add(ProviderEmailTd._PRVEM_STATUS, "A"); //Ativo
                        emailInsert.Add(ProviderEmailTd._PRVEM_REGDATE, DateTime.Now);
                        emailInsert.Add(ProviderEmailTd._PRVEM_REGUSER, "WEB SUBSCRIPTION");

                        resultEmail.Trace("Provider Emails: Inserindo Email 2");
                        OperationResult emailResult = ProviderEmailDo.Insert(pTransaction, emailInsert);
                        if (!emailResult.IsValid)
                            resultEmail = emailResult;
                    }
                }
                catch (Exception exception)
                {
                    resultEmail.OperationException = new SerializableException(exception);
                }
                // Both e-mail rows are checked together here, through the single resultEmail.
                if (transactionIsNull)
                {
                    if (resultEmail.IsValid)
                    {
                        resultEmail.Trace("Provider Emails: Update finalizado, executando commit");                        
                    }
                    else
                    {
                        resultEmail.Trace("Provider Emails: Update com erros, executando rollback");
                        pTransaction.Rollback();
                        return resultEmail;
                    }
                }

                try
                {
                    update = new UpdateCommand(SystemUserTd.TableName);

                    // The system user row is matched only by SU_ID, and the value is expected
                    // among the key entries of pSystemUserValues.
                    update.Condition = string.Format(" WHERE {0} = <<{0}", SystemUserTd._SU_ID.Name);

                    foreach (DataField field in pSystemUserValues.Keys)
                    {
                        DataField dbField = field;

                        if (SystemUserTd.PKFields.Contains(dbField))
                        {
                            update.Conditions.Add(dbField.Name, pSystemUserValues[dbField], (CYREVIA.Framework.DataBase.ItemType)dbField.DBType);
                        }
                        else
                        {
                            update.Fields.Add(dbField.Name, pSystemUserValues[dbField], (CYREVIA.Framework.DataBase.ItemType)dbField.DBType);
                        }
                    }

                    resultSUser.Trace("SystemUsers: Executando o Update");
                    update.Execute(pTransaction.DataBase, true, SystemUserTd._SU_STATUS.Name);
                }
                    catch (Exception exception)
                {
                    resultSUser.OperationException = new SerializableException(exception);
                }
                if (transactionIsNull)
                {
                    if (resultSUser.IsValid)
                    {
                        resultSUser.Trace("SystemUsers: Update finalizado, executando commit");
                    }
                    else
                    {
                        resultSUser.Trace("SystemUsers: Update com erros, executando rollback");
                        pTransaction.Rollback();
                        return resultSUser;
                    }
                }

                try
                {
                    // Each telephone is replaced rather than updated: the row described by the
                    // collection is deleted, and then the same collection is inserted again.
                    foreach (DataFieldCollection phone in pTelephonesValues)
                    {
                        DataFieldCollection pValues = phone;

                        resultTelephone = ProviderTelephoneDo.Delete(pValues, pTransaction.DataBase, pTransaction);
                        if (!resultTelephone.IsValid)
                            break;
                        // The sequence number is removed from the caller's collection before the
                        // insert, so Insert does not receive the deleted row's number from
                        // pValues.
                        pValues.Remove(ProviderTelephoneTd._PRVTEL_SEQNBR);

                        // The loop stops at the first invalid result, so that result reaches the
                        // check below.
                        resultTelephone = ProviderTelephoneDo.Insert(pDataBase, pTransaction, pValues);
                        if (!resultTelephone.IsValid)
                            break;
                    }
                }
                catch (Exception exception)
                {
                    // If an exception is thrown, it is recorded on whichever telephone result was
                    // assigned last, or on the fresh one if the list was empty.
                    resultTelephone.OperationException = new SerializableException(exception);
                }
                if (transactionIsNull)
                {
                    if (resultTelephone.IsValid)
                    {
                        resultTelephone.Trace("ProviderTelephones: Update finalizado, executando commit");
                    }
                    else
                    {
                        resultTelephone.Trace("ProviderTelephones: Update com erros, executando rollback");
                        pTransaction.Rollback();
                        return resultTelephone;
                    }
                }

                try
                {
                    foreach (DataFieldCollection address in pAddressesValues)
                    {
                        DataFieldCollection pValues = address;

                        // An empty sequence number marks a new address, so the empty key is
                        // removed and the row is inserted. Any other value means an existing row,
                        // which is updated. For example, a collection whose PRVADD_SEQNBR is an
                        // empty string goes to Insert without that field.
                        if (pValues[ProviderAddressTd._PRVADD_SEQNBR].ToString() == string.Empty)
                        {
                            pValues.Remove(ProviderAddressTd._PRVADD_SEQNBR);
                            // As with phones, the loop stops at the first invalid address result.
                            // With an empty list it stays the fresh, valid result.
                            resultAddress = ProviderAddressDo.Insert(pTransaction.DataBase, pTransaction, pValues);
                        }
                        else
                        {
                            resultAddress = ProviderAddressDo.Update(pTransaction.DataBase, pTransaction, pValues);
                        }
                        if (!resultAddress.IsValid)
                            break;
                    }
                }
                catch (Exception exception)
                {
                    resultAddress.OperationException = new SerializableException(exception);
                }
                if (transactionIsNull)
                {
                    if (resultAddress.IsValid)
                    {
                        resultAddress.Trace("Provider Address: Update finalizado, executando commit");
                        // This is the only commit of a local transaction. Every earlier failure
                        // has already returned, so it covers all the provider, e-mail, system
                        // user, telephone and address changes made above.
                        pTransaction.Commit();
                    }
                    else
                    {
                        resultAddress.Trace("Provider Address: Update com erros, executando rollback");
                        pTransaction.Rollback();
                    }
                }
            }

            // With a local transaction, reaching this line means every earlier stage was valid, so
            // resultAddress carries the final outcome.
            return resultAddress;
        }
        #endregion
    }
}
