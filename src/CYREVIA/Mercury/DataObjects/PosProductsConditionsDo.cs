using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Data-access class for product conditions. Its PPC_CODE is also the key used by the link
    /// table PosProductsXPosProdConditions.
    /// </summary>
    public static class PosProductsConditionsDo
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
            OperationResult vResult = new OperationResult(PosProductsConditionsTd.TableName, "Pos_ProductsConditions");
            ValidateInsert(pValues, vResult);
            if (vResult.IsValid)
            {
                try
                {
                    InsertCommand vCommand = new InsertCommand(PosProductsConditionsTd.TableName);

                    vResult.Trace("PosProductsConditionsDo: Pegando Sequence");
                    // The key is read through the connection info rather than through the
                    // transaction.
                    decimal vId = DataBaseSequence.GetNext(pConnInfo, PosProductsConditionsTd.SequenceName);

                    // Adicionando o campo PK.
                    vResult.Trace("PosProductsConditionsDo: Adicionando campos ao objeto de insert");
                    // Adds the generated PPC_CODE to the caller's collection so that links to
                    // products can then be inserted with the same code.
                    pValues.Add(PosProductsConditionsTd._PPC_CODE, vId);

                    //Realizando a inserção dos campos de acordo com as configurações em memória. Realizar a seguinte verificação para garantir a coesão do comando.
                    foreach (DataField vField in pValues.Keys)
                        if (PosProductsConditionsTd.TableFields.Contains(vField))
                            vCommand.Fields.Add(vField.Name, pValues[vField]);

                    // Executando o comando de Insert
                    vResult.Trace("PosProductsConditionsDo: Executando o Insert");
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
            OperationResult vResult = new OperationResult(PosProductsConditionsTd.TableName, "Pos_ProductsConditions");

            if (vResult.IsValid)
            {
                try
                {
                    UpdateCommand vCommand = new UpdateCommand(PosProductsConditionsTd.TableName);
                    // Only PPC_CODE is matched. The loop binds it from the PK fields and ignores
                    // fields that are not columns.
                    vCommand.Condition = string.Format(" WHERE {0} = <<{0} ", PosProductsConditionsTd._PPC_CODE.Name);

                    foreach (DataField kField in pValues.Keys)
                    {
                        if (PosProductsConditionsTd.PKFields.Contains(kField))
                        {
                            vCommand.Conditions.Add(kField.Name, pValues[kField], (ItemType)kField.DBType);
                        }
                        else if (PosProductsConditionsTd.TableFields.Contains(kField))
                        {
                            vCommand.Fields.Add(kField.Name, pValues[kField], (ItemType)kField.DBType);
                        }
                    }

                    // Executando o comando de Update.
                    vResult.Trace("PosProductsConditionsDo: Executando o Update");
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
        public static OperationResult Delete(Transaction pTransaction, DataFieldCollection pPosProductsConditionsValues)
        {
            OperationResult vResult = new OperationResult(PosProductsConditionsTd.TableName, "Pos_ProductsConditions");

            try
            {
                var vQuery = new SqlQuery(pTransaction,
                                          @"
                                                      DELETE FROM 
                                                          POS_PRODUCTSCONDITIONS
                                                      WHERE
                                                          1 = 1
                                                          AND PPC_CODE = >>PPC_CODE
					                                  ");
                // A partir do DataFieldCollection são adicionados os parametros que serão utilizados na query.
                vQuery.AddParameter(PosProductsConditionsTd._PPC_CODE.Name, pPosProductsConditionsValues[PosProductsConditionsTd._PPC_CODE].DBToString());

                // executa a query.
                vResult.Trace("PosProductsConditionsDo: Executando o Delete");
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
