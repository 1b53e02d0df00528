using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Link table between terminals and receipts. Its key is composite and supplied by the caller,
    /// not taken from a sequence.
    /// </summary>
    public static class PosDeviceXReceiptDo
    {

        #region PRIVATE METHODS
        private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult)
        {
            // Efetuando validações para a rotina de Insert
            GenericDataObject.ValidateConversion(pValues, pResult);
        }
        #endregion

        #region GENERATED FUNCTIONS

        //*****************************************************************************
        /// <summary> Description: Método utilizado para Inserir no banco de dados
        /// </summary>
        /// <param name="pValues">Colunas e Valores correspondentes para Inserir.</param>
        //*****************************************************************************
        public static OperationResult Insert(DataFieldCollection pValues, Transaction pTransaction, ConnectionInfo pConnInfo)
        {
            // Criando a variável que conterá o objeto para Inserir.
            OperationResult vResult = new OperationResult(PosDeviceXReceiptTd.TableName, "Pos_DeviceXReceipt");
            ValidateInsert(pValues, vResult);
            if (vResult.IsValid)
            {
                try
                {
                    InsertCommand vCommand = new InsertCommand(PosDeviceXReceiptTd.TableName);

                    //Realizando a inserção dos campos de acordo com as configurações em memória. Realizar a seguinte verificação para garantir a coesão do comando.
                    vResult.Trace("PosDeviceXReceiptDo: Adicionando campos ao objeto de insert");
                    foreach (DataField vField in pValues.Keys)
                        if (PosDeviceXReceiptTd.TableFields.Contains(vField))
                            vCommand.Fields.Add(vField.Name, pValues[vField]);

                    // Executando o comando de Insert
                    vResult.Trace("PosDeviceXReceiptDo: Executando o Insert");
                    vCommand.Execute(pTransaction);

                    // The link has no generated key, so 1 is returned on success only to show that
                    // the insert ran.
                    vResult.ReturnObject = 1;
                }
                catch (Exception ex)
                {
                    // Ocorreu algum erro durante os processos. Informar a condição no objeto de resultado.
                    vResult.OperationException = new SerializableException(ex);
                }
            }

            return vResult;
        }

        //*****************************************************************************
        /// <summary> Description: Método utilizado para efetuar o update do item.
        /// </summary>
        /// <param name="pTransaction">Transação em andamento..</param>
        /// <param name="pValues">Colunas e Valores correspondentes para Atualizar.</param>
        //*****************************************************************************
        public static OperationResult Update(Transaction pTransaction, DataFieldCollection pValues)
        {
            string vCondition = String.Empty;
            OperationResult vResult = new OperationResult(PosDeviceXReceiptTd.TableName, "Pos_DeviceXReceipt");

            if (vResult.IsValid)
            {
                try
                {

                    UpdateCommand vCommand = new UpdateCommand(PosDeviceXReceiptTd.TableName);
                    vResult.Trace("PosDeviceXReceiptDo: Adicionando campos ao objeto de update");
                    // Unlike the other Update methods, every non-PK key is written as a SET column
                    // without checking TableFields.
                    foreach (DataField kField in pValues.Keys)
                    {

                        if (PosDeviceXReceiptTd.PKFields.Contains(kField))
                        {
                            // Builds the WHERE text from the PK fields in the collection's order.
                            // For example, two keys A and B give "A = >>A AND B = >>B".
                            if (string.IsNullOrEmpty(vCondition))
                                vCondition = kField.Name + " = >>" + kField.Name;
                            else
                                vCondition += " AND " + kField.Name + " = >>" + kField.Name;

                            // Each key value is converted to decimal, so every PK column of this
                            // table must be numeric.
                            vCommand.Conditions.Add(kField.Name, pValues[kField].DBToDecimal());
                        }
                        else
                        {
                            vCommand.Fields.Add(kField.Name, pValues[kField], (ItemType)kField.DBType);
                        }
                    }

                    // If the collection holds no PK field, the condition stays empty.
                    vCommand.Condition = vCondition;

                    // Executando o comando de Update.
                    vResult.Trace("PosDeviceXReceiptDo: Executando o Update");
                    vCommand.Execute(pTransaction);

                }
                catch (Exception ex)
                {
                    // Ocorre algum erro inesperado durante o processo.
                    vResult.OperationException = new SerializableException(ex);
                }
            }

            return vResult;
        }

        //*****************************************************************************
        /// <summary>Description: Método utilizado para efetuar uma deleção.
        /// </summary>
        /// <param name="pTransaction">Transação em andamento.</param>
        /// <param name="pValues">Colunas e Valores correspondentes para a cláusula WHERE</param>
        //*****************************************************************************
        public static OperationResult Delete(Transaction pTransaction, DataFieldCollection pPosDeviceXReceiptValues)
        {
            OperationResult vResult = new OperationResult(PosDeviceXReceiptTd.TableName, "Pos_DeviceXReceipt");

            try
            {
                var vQuery = new SqlQuery(pTransaction, "DELETE FROM POS_DEVICEXRECEIPT WHERE 1 = 1");

                // A partir do DataFieldCollection são adicionados os parametros que serão utilizados na query.
                vQuery.AddParameter(pPosDeviceXReceiptValues);

                // executa a query.
                vResult.Trace("PosDeviceXReceiptDo: Executando o Delete");
                vQuery.ExecuteNonQuery();

            }
            catch (Exception ex)
            {
                // Ocorreu algum erro inesperado durante o processo.
                vResult.OperationException = new SerializableException(ex);
            }

            return vResult;
        }
        #endregion
    }
}
