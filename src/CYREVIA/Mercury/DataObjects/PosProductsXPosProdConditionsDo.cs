using System;

using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Links products to product conditions. Unlike the other classes, this one is not static and
    /// has no separate validation helper.
    /// </summary>
    public class PosProductsXPosProdConditionsDo
    {
        #region PRIVATE METHODS
        #endregion

        #region GENERATED FUNCTIONS

        //*****************************************************************************
        /// <summary>Description: Método utilizado para efetuar uma deleção.
        /// </summary>
        /// <param name="pTransaction">Transação em andamento.</param>
        /// <param name="pValues">Colunas e Valores correspondentes para a cláusula WHERE</param>
        //*****************************************************************************
        public static OperationResult Delete(Transaction pTransaction, DataFieldCollection pPosProdConditionsValues)
        {
            OperationResult vResult = new OperationResult(PosProductsXPosProdConditionsTd.TableName,"Pos_ProductsXPosProdConditions");

            try
            {
                // Removes every link of one condition; when PP_CODE is given too (the product
                // form's condition tab), only that product's link.
                var vQuery = new SqlQuery(pTransaction,
                                          @"
                                                      DELETE FROM 
                                                          POS_PRODUCTSXPOSPRODCONDITIONS
                                                      WHERE
                                                          PPC_CODE = >>PPC_CODE
					                                  ");
                // A partir do DataFieldCollection são adicionados os parametros que serão utilizados na query.
                vQuery.AddParameter(PosProductsXPosProdConditionsTd._PPC_CODE.Name, pPosProdConditionsValues[PosProductsXPosProdConditionsTd._PPC_CODE].DBToString());
                if (pPosProdConditionsValues.ContainsKey(PosProductsXPosProdConditionsTd._PP_CODE))
                {
                    vQuery.Query += " AND PP_CODE = >>PP_CODE";
                    vQuery.AddParameter(PosProductsXPosProdConditionsTd._PP_CODE.Name, pPosProdConditionsValues[PosProductsXPosProdConditionsTd._PP_CODE].DBToString());
                }

                // executa a query.
                vResult.Trace("PosProductsXPosProdConditionsDo: Executando o Delete");
                vQuery.ExecuteNonQuery();

            }
            catch (Exception ex)
            {
                // Ocorreu algum erro inesperado durante o processo.
                vResult.OperationException = new SerializableException(ex);
            }

            return vResult;
        } 

        //*****************************************************************************
        /// <summary> Description: Método utilizado para Inserir no banco de dados
        /// </summary>
        /// <param name="pValues">Colunas e Valores correspondentes para Inserir.</param>
        //*****************************************************************************
        public static OperationResult Insert(Transaction pTransaction, DataFieldCollection pValues)
        {
            // Criando a variável que conterá o objeto para Inserir.
            OperationResult vResult = new OperationResult(PosProductsXPosProdConditionsTd.TableName, PosProductsXPosProdConditionsTd.TableName);
            GenericDataObject.ValidateConversion(pValues, vResult);
            if (vResult.IsValid)
            {
                try
                {
                    InsertCommand vCommand = new InsertCommand(PosProductsXPosProdConditionsTd.TableName);
                                        
                    // The sequence is read through the transaction's database object rather than
                    // through ConnectionInfo. The result is converted to decimal before it is used
                    // as the key.
                    decimal vPPPPCCode = DataBaseSequence.GetNext(pTransaction.DataBase, PosProductsXPosProdConditionsTd.SequenceName).DBToDecimal();

                    // Adicionando o campo PK.
                    vResult.Trace("PosProductsXPosProdConditionsDo: Adicionando campos ao objeto de insert");
                    // Adds the generated link key to the caller's collection.
                    pValues.Add(PosProductsXPosProdConditionsTd._PPPPC_CODE, vPPPPCCode);


                    //Realizando a inserção dos campos de acordo com as configurações em memória.
                    foreach (DataField vField in pValues.Keys)
                        vCommand.Fields.Add(vField.Name, pValues[vField], (ItemType)vField.DBType);

                    // Executando o comando de Insert
                    vResult.Trace("PosProductsXPosProdConditionsDo: Executando o Insert");
                    vCommand.Execute(pTransaction);

                }
                catch (Exception ex)
                {
                    // Ocorreu algum erro durante os processos. Informar a condição no objeto de resultado.
                    vResult.OperationException = new SerializableException(ex);
                }
            }

            // Unlike the other Insert methods, this one never sets ReturnObject, so callers do not
            // get the new link key.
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
            UpdateCommand vCommand;
            OperationResult vResult = new OperationResult(PosProductsXPosProdConditionsTd.TableName,"PosProductsXPosProdConditionsDo");

            if (vResult.IsValid)
            {
                try
                {
                    vCommand = new UpdateCommand(PosProductsXPosProdConditionsTd.TableName);

                    vResult.Trace("PosProductsXPosProdConditionsDo: Adicionando campos ao objeto de update");
                    // The PK goes into Conditions; all other fields go into SET.
                    foreach (DataField kField in pValues.Keys)
                    {
                        if (kField.Name == PosProductsXPosProdConditionsTd._PPPPC_CODE.Name)
                        {
                            vCondition = kField.Name + " = >>" + kField.Name;
                            vCommand.Conditions.Add(kField.Name, pValues[kField], (ItemType)kField.DBType);
                        }
                        else
                            vCommand.Fields.Add(kField.Name, pValues[kField], (ItemType)kField.DBType);
                    }
                    // vCondition restricts the update to the row with the given link key.
                    vCommand.Condition = vCondition;

                    vResult.Trace("PosProductsXPosProdConditionsDo: Executando o Update");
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

        #endregion

    }
}
