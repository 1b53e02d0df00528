/*
 * Updates the EXTERNAL_DATA_USER row chosen by EDUSR_ID, setting every other field found in
 * pValues. It runs on the caller's transaction with no validation, commit or rollback, and catches
 * database exceptions into the returned OperationResult.
 */
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using System;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Classe para manipulação de dados da EXTERNAL_DATA_USER.
    /// </summary>
    public static class ExternalDataUserDo
    {
        /// <summary>
        /// Atualiza os dados de uma External_Data_User.
        /// </summary>
        /// <param name="pTransaction">Transação do banco de dados.</param>
        /// <param name="pValues">Valores a serem atualizados.</param>
        /// <returns>Resultado da operação.</returns>
        public static OperationResult Update(Transaction pTransaction, DataFieldCollection pValues)
        {
            UpdateCommand xUpdate;
            OperationResult xResult = new OperationResult(ExternalDataUserTd.TableName, "ExternalDataUser");

            if (xResult.IsValid)
            {
                try
                {
                    xUpdate = new UpdateCommand(ExternalDataUserTd.TableName);

                    xResult.Trace("ExternalDataUser: Adicionando campos ao objeto de update");

                    foreach (DataField xField in pValues.Keys)
                    {
                        // EDUSR_ID picks the row and is kept out of the SET list, so it is never
                        // rewritten. Fields absent from pValues keep their stored values.
                        if (xField != ExternalDataUserTd._EDUSR_ID)
                        {
                            xUpdate.Fields.Add(xField.Name, pValues[xField], (ItemType)xField.DBType);
                        }
                    }

                    // Produces WHERE col = <<col, with the placeholder bound by name to the key
                    // value added on the next line.
                    xUpdate.Condition = string.Format("WHERE {0} = <<{0} ", ExternalDataUserTd._EDUSR_ID.Name);
                    xUpdate.Conditions.Add(ExternalDataUserTd._EDUSR_ID.Name, pValues[ExternalDataUserTd._EDUSR_ID]);

                    xResult.Trace("ExternalDataUser: Executando o Update");

                    xUpdate.Execute(pTransaction);
                }
                catch (Exception xException)
                {
                    xResult.OperationException = new SerializableException(xException);
                }
            }

            return xResult;
        }
    }
}
