using System;

using CYREVIA.Framework.DataBase;

using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Data access for the Providers table (ProviderTd).
    /// </summary>
    public static partial class ProviderDo
    {
        /// <summary>
        /// Updates one provider by PRV_ID: key fields become the condition, the other fields of
        /// the table are set. When pTransaction is null, a local transaction is opened on
        /// pDataBase and committed or rolled back here; a caller's transaction is left to the
        /// caller.
        /// </summary>
        public static OperationResult Update(DataFieldCollection pValues, DataBase pDataBase, Transaction pTransaction)
        {
            bool transactionIsNull = pTransaction == null;
            OperationResult result = new OperationResult(ProviderTd.TableName, "Providers");

            GenericDataObject.ValidateConversion(pValues, result);

            if (result.IsValid)
            {
                try
                {
                    if (transactionIsNull)
                    {
                        result.Trace("ProviderDo: Transação local, instanciando banco...");
                        pTransaction = new Transaction(pDataBase);
                    }

                    UpdateCommand update = new UpdateCommand(ProviderTd.TableName);
                    update.Condition = string.Format(" WHERE {0} = <<{0} ", ProviderTd._PRV_ID.Name);

                    foreach (DataField field in pValues.Keys)
                    {
                        if (ProviderTd.PKFields.Contains(field))
                            update.Conditions.Add(field.Name, pValues[field], (ItemType)field.DBType);
                        else
                            update.Fields.Add(field.Name, pValues[field], (ItemType)field.DBType);
                    }

                    result.Trace("ProviderDo: Executando o Update");
                    update.Execute(pTransaction);
                }
                catch (Exception exception)
                {
                    result.OperationException = new SerializableException(exception);
                }

                if (transactionIsNull && pTransaction != null)
                {
                    if (result.IsValid)
                        pTransaction.Commit();
                    else
                        pTransaction.Rollback();
                }
            }

            return result;
        }
    }
}
