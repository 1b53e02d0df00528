/*
 * Inserts and updates UsagePlanBillClosure rows inside a caller-owned transaction and reports the
 * outcome through an OperationResult. Insert draws a new key from the sequence named in the table
 * definition and writes it into pValues as _UPBC_ID. It then copies only the fields TableFields
 * lists into an InsertCommand, executes it and returns the key. Update matches rows on _UPBC_ID,
 * taking key fields from pValues as WHERE values and the remaining table fields as SET values.
 * Errors are caught and stored rather than thrown.
 */
using System;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// DO do objeto UsagePlanBillClosure 
    /// </summary>
    public static class UsagePlanBillClosureDo
    {
        #region Validações

        #endregion

        #region metodos

        #region Insert
        /// <summary>
        /// Método de insert do objeto UsagePlanBillClosure
        /// </summary>   
        /// <param name="pValues">Campos e valores do objeto UsagePlanBillClosure a serem inseridos </param>
        /// <param name="pTransaction">Transação com o banco de dados</param>
        /// <param name="pConnInfo">Informações de conexção com o banco de dados</param>
        /// <returns>Retorna o resultado da operação</returns>
        public static OperationResult Insert(DataFieldCollection pValues, Transaction pTransaction, ConnectionInfo pConnInfo)
        {
            OperationResult vOperationResult = new OperationResult(TableDefinitions.UsagePlanBillClosureTd.TableName, "UsagePlanBillClosure");

            if (vOperationResult.IsValid)
            {
                try
                {
                    InsertCommand vInsertCommand = new InsertCommand(TableDefinitions.UsagePlanBillClosureTd.TableName);

                    vOperationResult.Trace("UsagePlanBillClosureDo: Pegando Sequence");

                    // This overload takes the sequence name from
                    // UsagePlanBillClosureTd.SequenceName and goes through pConnInfo, not the
                    // insert's transaction.
                    decimal vID = DataBaseSequence.GetNext(pConnInfo, TableDefinitions.UsagePlanBillClosureTd.SequenceName);

                    vOperationResult.Trace("UsagePlanBillClosureDo: Adicionando campos ao objeto de insert");
                    
                    // Adding the key before the loop lets it be copied with the other fields; the
                    // key is also left in the pValues collection the caller passed in.
                    pValues.Add(TableDefinitions.UsagePlanBillClosureTd._UPBC_ID, vID);

                    foreach (DataField vField in pValues.Keys)
                    {
                        // Fields the table does not define are skipped without error.
                        if (TableDefinitions.UsagePlanBillClosureTd.TableFields.Contains(vField))
                            vInsertCommand.Fields.Add(vField.Name, pValues[vField]);
                    }

                    vOperationResult.Trace("UsagePlanBillClosureDo: Executando o Insert");
                    vInsertCommand.Execute(pTransaction);

                    // ReturnObject holds the same vID that was sent in the insert.
                    vOperationResult.ReturnObject = vID;
                }
                catch (System.Exception exception)
                {
                    // Catching here means a failed GetNext or Execute still returns normally;
                    // callers must look at OperationException.
                    vOperationResult.OperationException = new SerializableException(exception);
                }
            }

            return vOperationResult;
        }

        #endregion

        #region Update
        /// <summary>
        /// Método de update do objeto UsagePlanBillClosure
        /// </summary>
        /// <param name="pValues">Campos e valores do objeto UsagePlanBillClosure a serem atualizados </param>
        /// <param name="pTransaction">Transação com o banco de dados</param>
        /// <returns>Retorna o resultado da operação</returns>
        public static OperationResult Update(Transaction pTransaction, DataFieldCollection pValues)
        {
            OperationResult vOperationResult = new OperationResult(TableDefinitions.UsagePlanBillClosureTd.TableName, "UsagePlanBillClosure");

            if (vOperationResult.IsValid)
            {
                try
                {
                    UpdateCommand vUpdateCommand = new UpdateCommand(TableDefinitions.UsagePlanBillClosureTd.TableName);

                    // With a key named X this reads " WHERE X = <<X"; the matching value comes
                    // from the Conditions entry added in the loop.
                    vUpdateCommand.Condition = string.Format(" WHERE {0} = <<{0} ", TableDefinitions.UsagePlanBillClosureTd._UPBC_ID.Name);

                    foreach (DataField vField in pValues.Keys)
                    {
                        // A key field goes only to Conditions, never to the SET list.
                        if (TableDefinitions.UsagePlanBillClosureTd.PKFields.Contains(vField))
                        {
                            vUpdateCommand.Conditions.Add(vField.Name, pValues[vField], (ItemType)vField.DBType);
                        }
                        else if (TableDefinitions.UsagePlanBillClosureTd.TableFields.Contains(vField)) 
                            vUpdateCommand.Fields.Add(vField.Name, pValues[vField], (ItemType)vField.DBType);
                    }

                    vOperationResult.Trace("UsagePlanBillClosureDo: Executando o Update");
                    vUpdateCommand.Execute(pTransaction);
                }
                catch (System.Exception exception)
                {
                    vOperationResult.OperationException = new SerializableException(exception);
                }
            }

            return vOperationResult;
        }
        #endregion

        #endregion
    }
}
