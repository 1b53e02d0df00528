/*
 * Inserts and updates rows of the ExternalUser table inside a transaction supplied by the caller,
 * which this code never commits or rolls back. Insert checks that email and password are present
 * and draws a new id from a sequence through separate connection info. It inserts only values that
 * are table fields and returns the id on the result. Update matches the row by its key fields and
 * sets the remaining table fields. Neither method throws for a failed statement; the exception is
 * kept on the OperationResult.
 */
using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
    public static class ExternalUserDo
    {
        private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult)
        {

            GenericDataObject.ValidateConversion(pValues, pResult);

            GenericDataObject.ValidateRequired(ExternalUserTd._EUSR_EMAIL, pValues, pResult);
            GenericDataObject.ValidateRequired(ExternalUserTd._EUSR_PASSWORD, pValues, pResult);
        }

        public static OperationResult Insert(DataFieldCollection pValues, Transaction pTransaction, ConnectionInfo pConnInfo)
        {
            OperationResult lResult = new OperationResult(ExternalUserTd.TableName, "ExternalUser");


            // The insert goes ahead only if conversion and both required-field checks leave the
            // result valid.
            ValidateInsert(pValues, lResult);

            if (lResult.IsValid)
            {

            try
            {
                var lInsertCommand = new InsertCommand(ExternalUserTd.TableName);

                //Pegando Sequence
                lResult.Trace("ExternalUserDo: Pegando Sequence");                
                // The sequence is read with pConnInfo, not the transaction, and the id is added to
                // pValues before the loop so it is inserted with the other fields.
                decimal lNextId = DataBaseSequence.GetNext(pConnInfo, ExternalUserTd.SequenceName);

                lResult.Trace("ExternalUserDo: Adicionando campos ao objeto de insert");
                pValues.Add(ExternalUserTd._EUSR_ID, lNextId);

                foreach (DataField item in pValues.Keys)
                {
                    // Keys not in TableFields are skipped, so extra values in the collection do
                    // not reach the statement.
                    if (ExternalUserTd.TableFields.Contains(item))
                        lInsertCommand.Fields.Add(item.Name, pValues[item]);

                }

                lResult.Trace("ExternalUserDo: Executando o Insert");
                lInsertCommand.Execute(pTransaction);

                // The new id is set on the result only after the insert has run without an
                // exception.
                lResult.ReturnObject = lNextId;
            }
            catch (Exception ex)
            {

                lResult.OperationException = new SerializableException(ex);
            }
            }

            return lResult;
        }

        public static OperationResult Update(Transaction pTransaction, DataFieldCollection pValues)
        {
            OperationResult lResult = new OperationResult(ExternalUserTd.TableName, "ExternalUser");

            if (lResult.IsValid)
            {
                try
                {
                    var lUdpCommand = new UpdateCommand(ExternalUserTd.TableName);

                    lUdpCommand.Condition = String.Format(" WHERE {0} = <<{0} ", ExternalUserTd._EUSR_ID.Name);

                    // Key fields in PKFields become conditions of the update, other table fields
                    // become SET columns, and a key in neither list is dropped.
                    foreach (DataField item in pValues.Keys)
                    {

                        if (ExternalUserTd.PKFields.Contains(item))
                        {
                         
                                lUdpCommand.Conditions.Add(item.Name, pValues[item], (ItemType)item.DBType);
                        }
                        else
                            if (ExternalUserTd.TableFields.Contains(item))
                                lUdpCommand.Fields.Add(item.Name, pValues[item], (ItemType)item.DBType);

                    }

                    lResult.Trace("ExternalUserDo: Executando o Update");
                    lUdpCommand.Execute(pTransaction);
                }
                catch (Exception ex)
                {

                    // The caller learns of a failed update from the result; the transaction is
                    // left as it is.
                    lResult.OperationException = new SerializableException(ex);
                }
            }
            return lResult;
        }
    }
}
