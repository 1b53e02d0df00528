using System;
using System.Linq;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// DO do objeto UsagePlanAppFare 
    /// </summary>
    public static class UsagePlanAppFareDo
    {
        #region Validações

        #endregion

        #region metodos

        #region Insert
        /// <summary>
        /// Método de insert do objeto UsagePlanAppFare
        /// </summary>   
        /// <param name="pValues">Campos e valores do objeto UsagePlanAppFare a serem inseridos </param>
        /// <param name="pTransaction">Transação com o banco de dados</param>
        /// <param name="pConnInfo">Informações de conexção com o banco de dados</param>
        /// <returns>Retorna o resultado da operação</returns>
        public static OperationResult Insert(DataFieldCollection pValues, Transaction pTransaction, ConnectionInfo pConnInfo)
        {
            // The key is not generated here; the caller must put _UPFRE_ID into pValues before
            // calling.
            OperationResult vOperationResult = new OperationResult(TableDefinitions.UsagePlanAppFareTd.TableName, "UsagePlanAppFare");
            
            if (vOperationResult.IsValid)
            {
                try
                {
                    InsertCommand vInsertCommand = new InsertCommand(TableDefinitions.UsagePlanAppFareTd.TableName);
                    
                    // Entries that are not columns of the table are skipped without error.
                    foreach (DataField vField in pValues.Keys)
                    {
                        if (TableDefinitions.UsagePlanAppFareTd.TableFields.Contains(vField))
                            vInsertCommand.Fields.Add(vField.Name, pValues[vField]);
                    }

                    vOperationResult.Trace("UsagePlanAppFareDo: Executando o Insert");
                    vInsertCommand.Execute(pTransaction);

                    // Returns the caller-supplied key; the row is already inserted when this read
                    // happens, so a missing _UPFRE_ID surfaces as an exception after the write.
                    vOperationResult.ReturnObject = pValues[TableDefinitions.UsagePlanAppFareTd._UPFRE_ID].DBToDecimal();
                }
                catch (System.Exception exception)
                {
                    // The exception is kept on the result; the caller decides whether to roll back
                    // the transaction.
                    vOperationResult.OperationException = new SerializableException(exception);
                }
            }

            return vOperationResult;
        }

        #endregion

        #region Update
        /// <summary>
        /// Método de update do objeto UsagePlanAppFare
        /// </summary>
        /// <param name="pValues">Campos e valores do objeto UsagePlanAppFare a serem atualizados </param>
        /// <param name="pTransaction">Transação com o banco de dados</param>
        /// <returns>Retorna o resultado da operação</returns>
        public static OperationResult Update(Transaction pTransaction, DataFieldCollection pValues)
        {
            OperationResult vOperationResult = new OperationResult(TableDefinitions.UsagePlanAppFareTd.TableName, "UsagePlanAppFare");

            if (vOperationResult.IsValid)
            {
                try
                {
                    UpdateCommand vUpdateCommand = new UpdateCommand(TableDefinitions.UsagePlanAppFareTd.TableName);

                    // Rows are matched on _UPFRE_ID alone, bound from the PK entry in pValues.
                    vUpdateCommand.Condition = string.Format(" WHERE {0} = <<{0} ", TableDefinitions.UsagePlanAppFareTd._UPFRE_ID.Name);

                    foreach (DataField vField in pValues.Keys)
                    {
                        // Primary key values only feed the condition and are never updated.
                        if (TableDefinitions.UsagePlanAppFareTd.PKFields.Contains(vField))
                        {
                            vUpdateCommand.Conditions.Add(vField.Name, pValues[vField], (ItemType)vField.DBType);
                        }
                        else if (TableDefinitions.UsagePlanAppFareTd.TableFields.Contains(vField)) 
                            vUpdateCommand.Fields.Add(vField.Name, pValues[vField], (ItemType)vField.DBType);
                    }

                    vOperationResult.Trace("UsagePlanAppFareDo: Executando o Update");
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
