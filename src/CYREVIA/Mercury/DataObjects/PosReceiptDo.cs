using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Data-access class for receipts. New keys come from the receipt sequence.
    /// </summary>
    public static class PosReceiptDo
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
            OperationResult vResult = new OperationResult(PosReceiptTd.TableName, "Pos_Receipt");
            ValidateInsert(pValues, vResult);
            if (vResult.IsValid)
            {
                try
                {
                    InsertCommand vCommand = new InsertCommand(PosReceiptTd.TableName);

                    vResult.Trace("PosReceiptDo: Pegando Sequence");
                    // The sequence value is consumed even if the insert later fails, so receipt
                    // codes can have gaps.
                    decimal vId = DataBaseSequence.GetNext(pConnInfo, PosReceiptTd.SequenceName);

                    // Adicionando o campo PK.
                    vResult.Trace("PosReceiptDo: Adicionando campos ao objeto de insert");
                    // Adds the generated PR_CODE to the caller's collection so that it is
                    // available after the call, for example for the receipt's lines.
                    pValues.Add(PosReceiptTd._PR_CODE, vId);

                    //Realizando a inserção dos campos de acordo com as configurações em memória. Realizar a seguinte verificação para garantir a coesão do comando.
                    foreach (DataField vField in pValues.Keys)
                        if (PosReceiptTd.TableFields.Contains(vField))
                            vCommand.Fields.Add(vField.Name, pValues[vField]);

                    // Executando o comando de Insert
                    vResult.Trace("PosReceiptDo: Executando o Insert");
                    vCommand.Execute(pTransaction);

                    vResult.ReturnObject = vId;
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
            OperationResult vResult = new OperationResult(PosReceiptTd.TableName, "Pos_Receipt");

            if (vResult.IsValid)
            {
                try
                {
                    UpdateCommand vCommand = new UpdateCommand(PosReceiptTd.TableName);
                    // Only PR_CODE is matched. Other fields that are not table columns are dropped
                    // by the loop.
                    vCommand.Condition = string.Format(" WHERE {0} = <<{0} ", PosReceiptTd._PR_CODE.Name);

                    foreach (DataField kField in pValues.Keys)
                    {
                        if (PosReceiptTd.PKFields.Contains(kField))
                        {
                            vCommand.Conditions.Add(kField.Name, pValues[kField], (ItemType)kField.DBType);
                        }
                        else if (PosReceiptTd.TableFields.Contains(kField))
                        {
                            vCommand.Fields.Add(kField.Name, pValues[kField], (ItemType)kField.DBType);
                        }
                    }

                    // Executando o comando de Update.
                    vResult.Trace("PosReceiptDo: Executando o Update");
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
        public static OperationResult Delete(Transaction pTransaction, DataFieldCollection pPosReceiptValues)
        {
            OperationResult vResult = new OperationResult(PosReceiptTd.TableName, "Pos_Receipt");

            try
            {
                var vQuery = new SqlQuery(pTransaction,
                                          @"
                                                      DELETE FROM 
                                                          POS_RECEIPT
                                                      WHERE
                                                          1 = 1
                                                          AND PR_CODE = >>PR_CODE
					                                  ");
                // A partir do DataFieldCollection são adicionados os parametros que serão utilizados na query.
                vQuery.AddParameter(PosReceiptTd._PR_CODE.Name, pPosReceiptValues[PosReceiptTd._PR_CODE].DBToString());

                // executa a query.
                vResult.Trace("PosReceiptDo: Executando o Delete");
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
