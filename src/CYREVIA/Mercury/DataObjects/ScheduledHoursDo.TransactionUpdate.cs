/*
 * Updates one row of the scheduled hours table in a transaction the caller supplies: every
 * supplied value except the key becomes a SET column, and the key becomes the WHERE parameter.
 */
using System;
using CYREVIA.Framework.DataBase;


namespace CYREVIA.Mercury.DataObjects
{
    public static partial class ScheduledHoursDo
    {
        #region Insert

        #endregion

        #region Update

        // Update em uma transação
        public static OperationResult Update(Transaction pTransaction, DataFieldCollection pValues)
        {

            OperationResult lRes = new OperationResult(TableDefinitions.ScheduledHoursTd.TableName, "ScheduledHours");

            try
            {

                // Cria o comando de update
                UpdateCommand lComm = new UpdateCommand(TableDefinitions.ScheduledHoursTd.TableName);

                lRes.Trace("ScheduledHoursDo: Adicionando campos ao objeto de update");

                // pega os campos no BD
                foreach (DataField lField in pValues.Keys)
                {
                    // Keeping the key out of the SET list means the identifier is only used to
                    // find the row and is never rewritten. For a key column named X, the condition
                    // reads WHERE X = <<X, bound from pValues.
                    if (lField != TableDefinitions.ScheduledHoursTd._SHO_ID)
                        // inclui um parâmetro para cada campo
                        lComm.Fields.Add(lField.Name, pValues[lField], (ItemType)lField.DBType);
                }
               

                lComm.Condition = string.Format("WHERE {0} = <<{0}", TableDefinitions.ScheduledHoursTd._SHO_ID.Name);
                // pega as chaves
                lComm.Conditions.Add(TableDefinitions.ScheduledHoursTd._SHO_ID.Name, pValues[TableDefinitions.ScheduledHoursTd._SHO_ID]);

                lRes.Trace("ScheduledHoursDo: Executando o Update");

                // executa o comando
                lComm.Execute(pTransaction);

            }
            catch (Exception ex)
            {
                // Exceptions are stored in the result rather than thrown. No commit or rollback
                // happens here, so the caller decides what happens to the transaction.
                lRes.OperationException = new SerializableException(ex);
            }

            return lRes;

        }

        #endregion
    }
}
