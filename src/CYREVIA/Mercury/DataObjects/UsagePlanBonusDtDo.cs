using System;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// DO do objeto UsagePlanBonusDt 
    /// </summary>
    public static class UsagePlanBonusDtDo
    {
        #region Validações

        #endregion

        #region metodos

        #region Insert
        /// <summary>
        /// Método de insert do objeto UsagePlanBonusDt
        /// </summary>   
        /// <param name="pValues">Campos e valores do objeto UsagePlanBonusDt a serem inseridos </param>
        /// <param name="pTransaction">Transação com o banco de dados</param>
        /// <param name="pConnInfo">Informações de conexção com o banco de dados</param>
        /// <returns>Retorna o resultado da operação</returns>
        public static OperationResult Insert(DataFieldCollection pValues, Transaction pTransaction, ConnectionInfo pConnInfo)
        {
            // The caller supplies the whole row including its key; no id is generated.
            OperationResult vOperationResult = new OperationResult(TableDefinitions.UsagePlanBonusDtTd.TableName, "UsagePlanBonusDt");
            
            if (vOperationResult.IsValid)
            {
                try
                {
                    InsertCommand vInsertCommand = new InsertCommand(TableDefinitions.UsagePlanBonusDtTd.TableName);
                    
                    // Fields outside the table definition are dropped silently.
                    foreach (DataField vField in pValues.Keys)
                    {
                        if (TableDefinitions.UsagePlanBonusDtTd.TableFields.Contains(vField))
                            vInsertCommand.Fields.Add(vField.Name, pValues[vField]);
                    }

                    vOperationResult.Trace("UsagePlanBonusDtDo: Executando o Insert");
                    // Unlike the other inserts, ReturnObject is left unset, so callers get no key
                    // back.
                    vInsertCommand.Execute(pTransaction);
                }
                catch (System.Exception exception)
                {
                    // Failure is reported through OperationException, not by throwing.
                    vOperationResult.OperationException = new SerializableException(exception);
                }
            }
            
            return vOperationResult;
        }

        #endregion

        #region Update
        /// <summary>
        /// Método de update do objeto UsagePlanBonusDt
        /// </summary>
        /// <param name="pValues">Campos e valores do objeto UsagePlanBonusDt a serem atualizados </param>
        /// <param name="pTransaction">Transação com o banco de dados</param>
        /// <returns>Retorna o resultado da operação</returns>
        public static OperationResult Update(Transaction pTransaction, DataFieldCollection pValues)
        {
            OperationResult vOperationResult = new OperationResult(TableDefinitions.UsagePlanBonusDtTd.TableName, "UsagePlanBonusDt");

            if (vOperationResult.IsValid)
            {
                try
                {
                    UpdateCommand vUpdateCommand = new UpdateCommand(TableDefinitions.UsagePlanBonusDtTd.TableName);

                    // Rows are matched on _UPBDT_ID, bound from the PK entry in pValues.
                    vUpdateCommand.Condition = string.Format(" WHERE {0} = <<{0} ", TableDefinitions.UsagePlanBonusDtTd._UPBDT_ID.Name);

                    foreach (DataField vField in pValues.Keys)
                    {
                        // PK fields only bind the condition and are never written.
                        if (TableDefinitions.UsagePlanBonusDtTd.PKFields.Contains(vField))
                        {
                            vUpdateCommand.Conditions.Add(vField.Name, pValues[vField], (ItemType)vField.DBType);
                        }
                        else if (TableDefinitions.UsagePlanBonusDtTd.TableFields.Contains(vField))
                            vUpdateCommand.Fields.Add(vField.Name, pValues[vField], (ItemType)vField.DBType);
                    }

                    vOperationResult.Trace("UsagePlanBonusDtDo: Executando o Update");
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
