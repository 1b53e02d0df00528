/*
 * Writes rows of the RechargeProviderAccountMt table through the framework's command and
 * transaction types, and returns each outcome as an OperationResult instead of throwing, apart
 * from the null-transaction guard. Insert and Update turn a DataFieldCollection into an
 * InsertCommand or UpdateCommand. UpdateIncrementRPAM_NXTTRANID instead builds raw SQL that adds
 * three numeric amounts to the row matching a provider id. Each writer accepts either a caller's
 * Transaction, which it leaves open, or a null transaction plus a DataBase, in which case it opens
 * its own transaction and commits or rolls it back before returning. Validation runs first, and
 * when it fails no transaction is opened.
 */
using System;
using System.Globalization;

using CYREVIA.Framework.DataBase;

using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
    public static class RechargeProviderAccountMtDo
    {
        #region Validations
        /// <summary>
        /// Conversion of every value is checked first, and the required check on _PRV_ID runs only
        /// when conversion passed, so a bad value is not also reported as a missing key.
        /// </summary>
        private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult, Transaction pTransaction)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);
            if (pResult.IsValid)
            {
                GenericDataObject.ValidateRequired(RechargeProviderAccountMtTd._PRV_ID, pValues, pResult);
            }
        }

        /// <summary>
        /// Checks the four strings that UpdateIncrementRPAM_NXTTRANID will put into its SQL. Each
        /// one that fails Decimal.TryParse under the current culture is recorded as Invalid along
        /// with its raw value, so all bad inputs are reported together rather than stopping at the
        /// first.
        /// </summary>
        private static void ValidateUpdate(String pPRV_ID, String pIncrement, String pValueCredit, String pValueDebit, OperationResult pResult)
        {
            Decimal parsedValue;

            if (!Decimal.TryParse(pPRV_ID.ToString(), out parsedValue))
            {
                pResult.InvalidField(RechargeProviderAccountMtTd._PRV_ID.Name, "Invalid", pPRV_ID);
            }

            if (!Decimal.TryParse(pIncrement.ToString(), out parsedValue))
            {
                pResult.InvalidField("INCREMENT", "Invalid", pIncrement);
            }

            if (!Decimal.TryParse(pValueCredit, out parsedValue))
            {
                pResult.InvalidField("VALUECREDIT", "Invalid", pValueCredit);
            }

            if (!Decimal.TryParse(pValueDebit, out parsedValue))
            {
                pResult.InvalidField("VALUEDEBIT", "Invalid", pValueDebit);
            }

            // The Required checks run only when every parse above succeeded.
            if (pResult.IsValid)
            {
                if (String.IsNullOrEmpty(pPRV_ID))
                    pResult.InvalidField(RechargeProviderAccountMtTd._PRV_ID.Name, "Required", null);

                if (String.IsNullOrEmpty(pIncrement))
                    pResult.InvalidField("INCREMENT", "Required", null);
            }
        }
        #endregion

        #region Insert
        /// <summary>
        /// Requires an existing transaction and passes the database as null. With a caller-owned
        /// transaction the general overload never creates, commits or rolls back a transaction of
        /// its own.
        /// </summary>
        public static OperationResult Insert(Transaction pTransaction, DataFieldCollection pValues)
        {
            if (pTransaction != null)
                return (Insert(null, pTransaction, pValues));
            else
                throw new Exception(ErrorCodes.Transaction_CannotBeNull);
        }

        public static OperationResult Insert(DataBase pDataBase, Transaction pTransaction, DataFieldCollection pValues)
        {
            // A null transaction means this call owns the transaction: it builds one from
            // pDataBase and must finish it before returning.
            Boolean localTransaction = (pTransaction == null);

            InsertCommand insert;
            OperationResult result = new OperationResult(RechargeProviderAccountMtTd.TableName, "RechargeProviderAccountMtDo");

            ValidateInsert(pValues, result, pTransaction);

            if (result.IsValid)
            {
                try
                {
                    if (localTransaction)
                    {
                        result.Trace(String.Concat("RechargeProviderAccountMtDo: Transação local, instanciando banco..."));
                        pTransaction = new Transaction(pDataBase);
                    }

                    insert = new InsertCommand(RechargeProviderAccountMtTd.TableName);

                    // Every field in pValues becomes an insert column, with its DBType cast to
                    // ItemType for the command.
                    foreach (DataField field in pValues.Keys)
                        insert.Fields.Add(field.Name, pValues[field], (ItemType)field.DBType);

                    result.Trace(String.Concat("RechargeProviderAccountMtDo: Executando o Insert"));

                    insert.Execute(pTransaction);
                }
                catch (Exception ex)
                {
                    // Exceptions from opening the transaction or from building or running the
                    // insert are stored on the result instead of propagating.
                    result.OperationException = new SerializableException(ex);
                }
            }

            // pTransaction is still null here when validation failed before a local transaction
            // was created, so there is nothing to finish.
            if (localTransaction && pTransaction != null)
            {
                if (result.IsValid)
                {
                    result.Trace(String.Concat("RechargeProviderAccountMtDo: Insert finalizado, executando commit"));
                    pTransaction.Commit();
                }
                else
                {
                    result.Trace(String.Concat("RechargeProviderAccountMtDo: Insert realizado com erros, executando rollback"));
                    pTransaction.Rollback();
                }
            }
            return (result);
        }
        #endregion

        #region Update
        /// <summary>
        /// Unlike Insert, this method does not write the key field _PRV_ID as a column. The loop
        /// skips it, and it appears only in the WHERE condition.
        /// </summary>
        public static OperationResult Update(DataBase pDataBase, Transaction pTransaction, DataFieldCollection pValues)
        {
            Boolean localTransaction = (pTransaction == null);
            UpdateCommand update;

            OperationResult result = new OperationResult(RechargeProviderAccountMtTd.TableName, "RechargeProviderAccountMtDo");

            GenericDataObject.ValidateConversion(pValues, result);

            if (result.IsValid)
            {
                try
                {
                    if (localTransaction)
                    {
                        result.Trace(String.Concat("RechargeProviderAccountMtDo: Transação local, instanciando banco..."));
                        pTransaction = new Transaction(pDataBase);
                    }

                    update = new UpdateCommand(RechargeProviderAccountMtTd.TableName);

                    result.Trace(String.Concat("RechargeProviderAccountMtDo: Adicionando campos ao objeto de update"));
                    foreach (DataField field in pValues.Keys)
                    {
                        if (field != RechargeProviderAccountMtTd._PRV_ID)
                        {
                            update.Fields.Add(field.Name, pValues[field], (ItemType)field.DBType);
                        }
                    }

                    // If _PRV_ID's name were PRV_ID, this gives "WHERE PRV_ID = <<PRV_ID ". The
                    // <<-marked name is left in the text for UpdateCommand to handle.
                    update.Condition = String.Format("WHERE {0} = <<{0} ", RechargeProviderAccountMtTd._PRV_ID.Name);

                    result.Trace(String.Concat("RechargeProviderAccountMtDo: Executando o Update"));
                    update.Execute(pTransaction);

                    // The commit sits inside the try, so a failing commit lands in the catch and
                    // triggers the rollback there.
                    if (localTransaction && result.IsValid)
                    {
                        result.Trace(String.Concat("RechargeProviderAccountMtDo: Update finalizado, executando commit"));
                        pTransaction.Commit();
                    }
                }
                catch (Exception ex)
                {
                    result.OperationException = new SerializableException(ex);
                    // The null guard covers an exception thrown by the Transaction constructor
                    // itself, where no transaction exists to roll back.
                    if (localTransaction && pTransaction != null)
                        pTransaction.Rollback();
                }
            }

            return (result);
        }
        #endregion
        #region Atualiza o campo NxTranId da RechargeProviderAccountMt

        /// <summary>
        /// Adds pIncrement, pValueCredit and pValueDebit to three numeric columns of the row whose
        /// key equals pPRV_ID, in one UPDATE statement built as text. NVL turns a null column into
        /// 0 before adding, so a never-set column simply becomes the added value.
        /// </summary>
        public static OperationResult UpdateIncrementRPAM_NXTTRANID(DataBase pDataBase, Transaction pTransaction, String pPRV_ID, String pIncrement,
                                                                    String pValueCredit, String pValueDebit)
        {
            Boolean localTransaction = (pTransaction == null);

            SqlQuery queryExecute;

            String query = String.Empty;

            OperationResult result = new OperationResult(RechargeProviderAccountMtTd.TableName, "RechargeProviderAccountMtTd");

            ValidateUpdate(pPRV_ID, pIncrement, pValueCredit, pValueDebit, result);

            if (result.IsValid)
            {
                try
                {
                    if (localTransaction)
                    {
                        result.Trace(String.Concat("RechargeProviderAccountMt: Transação local, instanciando banco..."));
                        pTransaction = new Transaction(pDataBase);
                    }

                    // The format puts >>-prefixed markers where the numbers go, and the Replace
                    // calls below swap each marker for its parsed value.
                    query += string.Format(" UPDATE {0} \r\n" +
                                            "                                             SET {1} = NVL({1},0) + >>{2}, \r\n" +
                                            "                                                 {3} = NVL({3},0) + >>{4}, \r\n" +
                                            "                                                 {5} = NVL({5},0) + >>{6}\r\n" +
                                            "                                             WHERE {7} = >>{7} ",
                                                                                                   RechargeProviderAccountMtTd.TableName,                                         //0
                                                                                                   RechargeProviderAccountMtTd._RPAM_NXTTRANID.Name,                                  //1
                                                                                                   "INCREMENT",                                                                       //2
                                                                                                   RechargeProviderAccountMtTd._RPAM_CREDIT.Name,                                     //3
                                                                                                   "VALUECREDIT",                                                                     //4
                                                                                                   RechargeProviderAccountMtTd._RPAM_DEBIT.Name,                                      //5
                                                                                                   "VALUEDEBIT",                                                                      //6
                                                                                                   RechargeProviderAccountMtTd._PRV_ID.Name);                                         //7

                    result.Trace(String.Concat("RechargeProviderAccountMt: Adicionando condicao ao objeto de update"));
                    // Each input is parsed and written back with the invariant culture, so the SQL
                    // always uses '.' as the decimal separator. Under a comma-decimal culture,
                    // "10,5" parses to 10.5 and is written as 10.5. Example: pPRV_ID "42",
                    // pIncrement "1", pValueCredit "0" and pValueDebit "25" give "+ 1", "+ 0", "+
                    // 25" and a key compared with 42. These parses cannot fail, because
                    // ValidateUpdate accepted the same strings with TryParse under the same
                    // culture.
                    query = query.Replace(String.Concat(">>", RechargeProviderAccountMtTd._PRV_ID.Name), Decimal.Parse(pPRV_ID).ToString(CultureInfo.InvariantCulture));
                    query = query.Replace(String.Concat(">>INCREMENT"), Decimal.Parse(pIncrement).ToString(CultureInfo.InvariantCulture));
                    query = query.Replace(String.Concat(">>VALUECREDIT"), Decimal.Parse(pValueCredit).ToString(CultureInfo.InvariantCulture));
                    query = query.Replace(String.Concat(">>VALUEDEBIT"), Decimal.Parse(pValueDebit).ToString(CultureInfo.InvariantCulture));

                    result.Trace(String.Concat("RechargeProviderAccountMt: Executando o Update"));
                    // The statement runs on pTransaction, which is either the caller's or the one
                    // just created above.
                    queryExecute = new SqlQuery(pTransaction, query);
                    queryExecute.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    result.OperationException = new SerializableException(ex);
                }
            }

            // Only a transaction this call opened is committed or rolled back here.
            if (localTransaction && pTransaction != null)
            {
                if (result.IsValid)
                {
                    result.Trace(String.Concat("RechargeProviderAccountMt: Update finalizado, executando commit"));
                    pTransaction.Commit();
                }
                else
                {
                    result.Trace(String.Concat("RechargeProviderAccountMt: Update realizado com erros, executando rollback"));
                    pTransaction.Rollback();
                }
            }

            return (result);
        }
        #endregion
    }
}
