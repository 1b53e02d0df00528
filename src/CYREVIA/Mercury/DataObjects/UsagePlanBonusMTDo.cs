/*
 * Inserts and updates UsagePlanBonusMt rows within the caller's transaction, wrapping every
 * outcome in an OperationResult. Insert gets a fresh key from the sequence named in
 * UsagePlanBonusMtTd and stores it in pValues as _UPBMT_ID. It then builds an InsertCommand from
 * the fields the table defines and returns the key. Update targets the row whose _UPBMT_ID
 * matches, sending key fields to the WHERE conditions and other defined fields to the SET list.
 * Commit and rollback are left to the caller.
 */
using System;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// DO do objeto UsagePlanBonusMt 
    /// </summary>
    public static class UsagePlanBonusMTDo
    {
        #region Validações

        #endregion

        #region metodos

        #region Insert
        /// <summary>
        /// Método de insert do objeto UsagePlanBonusMt
        /// </summary>   
        /// <param name="pValues">Campos e valores do objeto UsagePlanBonusMt a serem inseridos </param>
        /// <param name="pTransaction">Transação com o banco de dados</param>
        /// <param name="pConnInfo">Informações de conexção com o banco de dados</param>
        /// <returns>Retorna o resultado da operação</returns>
        public static OperationResult Insert(DataFieldCollection pValues, Transaction pTransaction, ConnectionInfo pConnInfo)
        {
            OperationResult vOperationResult = new OperationResult(TableDefinitions.UsagePlanBonusMtTd.TableName, "UsagePlanBonusMt");

            // Work proceeds only if the result is still valid right after construction; no
            // validation step runs first here.
            if (vOperationResult.IsValid)
            {
                try
                {
                    InsertCommand vInsertCommand = new InsertCommand(TableDefinitions.UsagePlanBonusMtTd.TableName);

                    vOperationResult.Trace("UsagePlanBonusMt: Pegando Sequence");
                    // The key is taken through pConnInfo, separately from pTransaction, before any
                    // field is copied.
                    decimal vID = DataBaseSequence.GetNext(pConnInfo, TableDefinitions.UsagePlanBonusMtTd.SequenceName);

                    vOperationResult.Trace("UsagePlanBonusMt: Adicionando campos ao objeto de insert");
                    // The key has to be in pValues before the loop so it can be copied with the
                    // rest; it stays in the collection the caller passed in.
                    pValues.Add(TableDefinitions.UsagePlanBonusMtTd._UPBMT_ID, vID);

                    foreach (DataField vField in pValues.Keys)
                    {
                        // Only fields listed in TableFields reach the InsertCommand.
                        if (TableDefinitions.UsagePlanBonusMtTd.TableFields.Contains(vField))
                            vInsertCommand.Fields.Add(vField.Name, pValues[vField]);
                    }

                    vOperationResult.Trace("UsagePlanBonusMtDo: Executando o Insert");
                    vInsertCommand.Execute(pTransaction);

                    // Returns the sequence value itself.
                    vOperationResult.ReturnObject = vID;
                }
                catch (System.Exception exception)
                {
                    // Any exception from GetNext, the field copy or Execute ends up here and is
                    // returned on the result, not rethrown.
                    vOperationResult.OperationException = new SerializableException(exception);
                }
            }

            return vOperationResult;
        }

        #endregion

        #region Update
        /// <summary>
        /// Método de update do objeto UsagePlanBonusMt
        /// </summary>
        /// <param name="pValues">Campos e valores do objeto UsagePlanBonusMt a serem atualizados </param>
        /// <param name="pTransaction">Transação com o banco de dados</param>
        /// <returns>Retorna o resultado da operação</returns>
        public static OperationResult Update(Transaction pTransaction, DataFieldCollection pValues)
        {
            OperationResult vOperationResult = new OperationResult(TableDefinitions.UsagePlanBonusMtTd.TableName, "UsagePlanBonusMt");

            if (vOperationResult.IsValid)
            {
                try
                {
                    UpdateCommand vUpdateCommand = new UpdateCommand(TableDefinitions.UsagePlanBonusMtTd.TableName);

                    // The WHERE names only _UPBMT_ID, whose value is bound from the Conditions
                    // entry of the same name.
                    vUpdateCommand.Condition = string.Format(" WHERE {0} = <<{0} ", TableDefinitions.UsagePlanBonusMtTd._UPBMT_ID.Name);

                    foreach (DataField vField in pValues.Keys)
                    {
                        // Key fields are tested first so they never become SET values; fields the
                        // table does not define are dropped.
                        if (TableDefinitions.UsagePlanBonusMtTd.PKFields.Contains(vField))
                        {
                            vUpdateCommand.Conditions.Add(vField.Name, pValues[vField], (ItemType)vField.DBType);
                        }
                        else if (TableDefinitions.UsagePlanBonusMtTd.TableFields.Contains(vField))
                            vUpdateCommand.Fields.Add(vField.Name, pValues[vField], (ItemType)vField.DBType);
                    }

                    vOperationResult.Trace("UsagePlanBonusMtDo: Executando o Update");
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
