/*
 * Writes rows of the Security_ObjectsXWebProducts table through the framework's InsertCommand and
 * UpdateCommand, inside a transaction the caller owns. Both methods take a DataFieldCollection and
 * copy over only the fields the table definition lists. They run the command on pTransaction and
 * report through an OperationResult instead of throwing. Insert expects the caller to have put the
 * key into pValues already and hands it back, while Update uses the key fields as WHERE values and
 * the rest as SET values. Nothing here commits or rolls back the transaction.
 */
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// DO do objeto Security_ObjectsXWebProducts 
    /// </summary>
    public static class SecurityObjectsXWebProductsDo
    {
        /// <summary>
        /// Método de insert do objeto Security_ObjectsXWebProducts
        /// </summary>   
        /// <param name="pValues">Campos e valores do objeto Security_ObjectsXWebProducts a serem inseridos </param>
        /// <param name="pTransaction">Transação com o banco de dados</param>
        /// <returns>Retorna o resultado da operação</returns>
        public static OperationResult Insert(DataFieldCollection pValues, Transaction pTransaction)
        {
            OperationResult vOperationResult = new OperationResult(TableDefinitions.SecurityObjectsXWebProductsTd.TableName, "SecurityObjectsXWebProducts");

            // The work runs only while the newly built result is valid; otherwise the result comes
            // back with no command executed.
            if (vOperationResult.IsValid)
            {
                try
                {
                    InsertCommand vInsertCommand = new InsertCommand(TableDefinitions.SecurityObjectsXWebProductsTd.TableName);

                    foreach (DataField vField in pValues.Keys)
                    {
                        // Fields not in TableFields are skipped without error, so stray entries in
                        // pValues never reach the statement.
                        if (TableDefinitions.SecurityObjectsXWebProductsTd.TableFields.Contains(vField))
                            vInsertCommand.Fields.Add(vField.Name, pValues[vField]);
                    }

                    vOperationResult.Trace("SecurityObjectsXWebProductsDo: Executando o Insert");
                    vInsertCommand.Execute(pTransaction);

                    // No key is generated here: the value is read back from pValues after Execute
                    // has run, so the caller must supply _SOWPD_ID; a failure while reading it is
                    // caught like any other.
                    vOperationResult.ReturnObject = pValues[TableDefinitions.SecurityObjectsXWebProductsTd._SOWPD_ID].DBToDecimal();
                }
                catch (System.Exception exception)
                {
                    // Exceptions are stored on the result, not rethrown, so callers must check
                    // OperationException to learn that the insert or update failed.
                    vOperationResult.OperationException = new SerializableException(exception);
                }
            }

            return vOperationResult;
        }

        /// <summary>
        /// Método de update do objeto Security_ObjectsXWebProducts
        /// </summary>
        /// <param name="pValues">Campos e valores do objeto Security_ObjectsXWebProducts a serem atualizados </param>
        /// <param name="pTransaction">Transação com o banco de dados</param>
        /// <returns>Retorna o resultado da operação</returns>
        public static OperationResult Update(Transaction pTransaction, DataFieldCollection pValues)
        {
            OperationResult vOperationResult = new OperationResult(TableDefinitions.SecurityObjectsXWebProductsTd.TableName, "SecurityObjectsXWebProducts");

            if (vOperationResult.IsValid)
            {
                try
                {
                    UpdateCommand vUpdateCommand = new UpdateCommand(TableDefinitions.SecurityObjectsXWebProductsTd.TableName);

                    // For a key named X the text reads " WHERE X = <<X", and the loop below adds
                    // the key's value to Conditions under that same name.
                    vUpdateCommand.Condition = string.Format(" WHERE {0} = <<{0}", TableDefinitions.SecurityObjectsXWebProductsTd._SOWPD_ID.Name);

                    foreach (DataField vField in pValues.Keys)
                    {
                        // Key fields are checked first, so a key never lands in the SET list even
                        // though it is also a table field.
                        if (TableDefinitions.SecurityObjectsXWebProductsTd.PKFields.Contains(vField))
                        {
                            vUpdateCommand.Conditions.Add(vField.Name, pValues[vField], (ItemType)vField.DBType);
                        }
                        else if (TableDefinitions.SecurityObjectsXWebProductsTd.TableFields.Contains(vField)) 
                            vUpdateCommand.Fields.Add(vField.Name, pValues[vField], (ItemType)vField.DBType);
                    }

                    vOperationResult.Trace("SecurityObjectsXWebProductsDo: Executando o Update");
                    vUpdateCommand.Execute(pTransaction);
                }
                catch (System.Exception exception)
                {
                    vOperationResult.OperationException = new SerializableException(exception);
                }
            }

            return vOperationResult;
        }
    }
}
