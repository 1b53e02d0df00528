/*
 * Writes rows to the SendMails table through the framework's command objects. Both Insert
 * overloads run the same validation, take the next key from the table's sequence, add it to the
 * caller's collection as SMA_ID and insert only the fields the table defines. They differ in where
 * the sequence value is read and how Execute is called. Update splits the collection into key
 * conditions and SET columns. Exceptions raised inside each method's try block are stored in the
 * returned OperationResult instead of propagating, and no method here commits or rolls back the
 * transaction it is given.
 */
using System;

using CYREVIA.Framework;
using CYREVIA.Framework.Exceptions;

using CYREVIA.Framework.DataBase;

using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Summary description for SendMails.
    /// </summary>
    public static class SendMailsDo
    {
        #region Validacao do DataObject

        /// <summary>
        /// Method responsible for validating inserting rules
        /// </summary>
        /// <param name="pValues"></param>
        /// <param name="pResult"></param>
        private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult)
        {
            // Conversion of the supplied values is checked first, and every check below writes
            // into the same pResult; Insert continues only if the result is still valid
            // afterwards.
            GenericDataObject.ValidateConversion(pValues, pResult);

            // SMA_ID is not among the required fields because both Insert overloads generate it
            // from the sequence before building the command.
            GenericDataObject.ValidateRequired(SendMailsTd._SMA_FROM, pValues, pResult);
            GenericDataObject.ValidateRequired(SendMailsTd._SMA_TO, pValues, pResult);
            GenericDataObject.ValidateRequired(SendMailsTd._SMA_SUBJECT, pValues, pResult);
            GenericDataObject.ValidateRequired(SendMailsTd._SMA_BODY, pValues, pResult);
            GenericDataObject.ValidateRequired(SendMailsTd._SMA_STATUS, pValues, pResult);
            GenericDataObject.ValidateRequired(SendMailsTd._SMA_REGDATE, pValues, pResult);
            GenericDataObject.ValidateRequired(SendMailsTd._SMA_REGUSER, pValues, pResult);
        }
        #endregion
        #region Insert Methods

        /// <summary>
        /// The key comes from DataBaseSequence.GetNext called with pConnInfo, not through
        /// pTransaction, while the row itself is written with pTransaction.
        /// </summary>
        public static OperationResult Insert(DataFieldCollection pValues, ConnectionInfo pConnInfo, Transaction pTransaction)
        {
            OperationResult result = new OperationResult(SendMailsTd.TableName, "SendMails");
            ValidateInsert(pValues, result);

            if (result.IsValid)
            {
                try
                {
                    InsertCommand insert = new InsertCommand(SendMailsTd.TableName);

                    result.Trace("SendMailsDo: Pegando Sequence");
                    decimal value = DataBaseSequence.GetNext(pConnInfo, SendMailsTd.SequenceName);

                    result.Trace("SendMailsDo: Adicionando campos ao objeto de insert");
                    // The caller's collection is changed here, so after the call pValues holds the
                    // generated SMA_ID and the caller can read the new key from it.
                    pValues.Add(SendMailsTd._SMA_ID, value);
                    // Only fields listed in SendMailsTd.TableFields are copied into the command
                    // and any other entries in pValues are ignored; each field's DBType is cast to
                    // the command's ItemType.
                    foreach (DataField field in pValues.Keys)
                        if (SendMailsTd.TableFields.Contains(field))
                            insert.Fields.Add(field.Name, pValues[field], (ItemType)field.DBType);

                    result.Trace("SendMailsDo: Executando o Insert");
                    insert.Execute(pTransaction);

                }
                catch (Exception ex)
                {
                    // The exception is not rethrown, so the caller has to inspect the returned
                    // result and decide what to do with its transaction.
                    result.OperationException = new SerializableException(ex);
                }
            }
            return result;
        }

        /// <summary>
        /// Sobrecarga do método Insert que obtém a sequence pelo banco da transação informada
        /// </summary>
        /// <param name="pValues"></param>
        /// <param name="pTransaction"></param>
        /// <returns></returns>
        public static OperationResult Insert(DataFieldCollection pValues, Transaction pTransaction)
        {
            OperationResult result = new OperationResult(SendMailsTd.TableName, "SendMails");
            ValidateInsert(pValues, result);

            if (result.IsValid)
            {
                try
                {
                    InsertCommand insert = new InsertCommand(SendMailsTd.TableName);

                    result.Trace("SendMailsDo: Pegando Sequence");
                    // The next key is read with an Oracle-style NEXTVAL query run on the
                    // transaction's own database, so this overload needs no connection info.
                    SelectCommand seqencia = new SelectCommand(string.Format("SELECT {0}.NEXTVAL FROM DUAL", SendMailsTd.SequenceName));
                    // The scalar is converted through its string form into a decimal; a null
                    // scalar throws here, and that exception ends up in the result.
                    decimal value = decimal.Parse(seqencia.ReturnScalar(pTransaction.DataBase).ToString());
                    
                    result.Trace("SendMailsDo: Adicionando campos ao objeto de insert");
                    pValues.Add(SendMailsTd._SMA_ID, value);
                    foreach (DataField field in pValues.Keys)
                        if (SendMailsTd.TableFields.Contains(field))
                            insert.Fields.Add(field.Name, pValues[field], (ItemType)field.DBType);

                    result.Trace("SendMailsDo: Executando o Insert");
                    insert.Execute(pTransaction, false);

                }
                catch (Exception ex)
                {
                    result.OperationException = new SerializableException(ex);
                }
            }
            return result;
        }
        #endregion
        #region Update Methods
        /// <summary>
        /// Entries whose field is in PKFields become WHERE values and all others become SET
        /// columns. The Condition text names only SMA_ID, so the value for &lt;&lt;SMA_ID is
        /// expected among the key entries of pValues. No conversion or required-field check runs
        /// before the command is built.
        /// </summary>
        public static OperationResult Update(DataFieldCollection pValues, ConnectionInfo pConnInfo, Transaction pTransaction)
        {
            OperationResult result = new OperationResult(SendMailsTd.TableName, "SendMails");

            if (result.IsValid)
            {
                try
                {
                    UpdateCommand update = new UpdateCommand(SendMailsTd.TableName);
                    update.Condition = string.Format(" WHERE {0} = <<{0} ", SendMailsTd._SMA_ID.Name);
                    foreach (DataField field in pValues.Keys)
                    {
                        if (SendMailsTd.PKFields.Contains(field))
                            update.Conditions.Add(field.Name, pValues[field], (ItemType)field.DBType);
                        else
                            update.Fields.Add(field.Name, pValues[field], (ItemType)field.DBType);
                    }
                    result.Trace("SendMailsDo: Executando o Update");
                    update.Execute(pTransaction);
                }
                catch (Exception ex)
                {
                    result.OperationException = new SerializableException(ex);
                }
            }
            return result;
        }
        #endregion
    }
}
