using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Data-access class for card actions. The key comes from the card-action sequence.
    /// </summary>
    public static class PosCardActionsDo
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
            OperationResult vResult = new OperationResult(PosCardActionsTd.TableName, "Pos_CardActions");
            ValidateInsert(pValues, vResult);
            if (vResult.IsValid)
            {
                try
                {
                    InsertCommand vCommand = new InsertCommand(PosCardActionsTd.TableName);

                    vResult.Trace("PosCardActionsDo: Pegando Sequence");
                    // The sequence value is taken before the insert, so a failed insert leaves a
                    // gap in PCA_CODE.
                    decimal vId = DataBaseSequence.GetNext(pConnInfo, PosCardActionsTd.SequenceName);

                    // Adicionando o campo PK.
                    vResult.Trace("PosCardActionsDo: Adicionando campos ao objeto de insert");
                    // Adds the generated PCA_CODE to the caller's collection as well as returning
                    // it in ReturnObject.
                    pValues.Add(PosCardActionsTd._PCA_CODE, vId);

                    //Realizando a inserção dos campos de acordo com as configurações em memória. Realizar a seguinte verificação para garantir a coesão do comando.
                    foreach (DataField vField in pValues.Keys)
                        if (PosCardActionsTd.TableFields.Contains(vField))
                            vCommand.Fields.Add(vField.Name, pValues[vField]);

                    // Executando o comando de Insert
                    vResult.Trace("PosCardActionsDo: Executando o Insert");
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
            OperationResult vResult = new OperationResult(PosCardActionsTd.TableName, "Pos_CardActions");

            if (vResult.IsValid)
            {
                try
                {
                    UpdateCommand vCommand = new UpdateCommand(PosCardActionsTd.TableName);
                    // Only PCA_CODE is matched. Its value must be present in the values so the
                    // loop can bind it through Conditions.
                    vCommand.Condition = string.Format(" WHERE {0} = <<{0} ", PosCardActionsTd._PCA_CODE.Name);

                    foreach (DataField kField in pValues.Keys)
                    {
                        // Key fields are bound as conditions and the remaining table columns as
                        // SET. Unknown fields are ignored.
                        if (PosCardActionsTd.PKFields.Contains(kField))
                        {
                            vCommand.Conditions.Add(kField.Name, pValues[kField], (ItemType)kField.DBType);
                        }
                        else if (PosCardActionsTd.TableFields.Contains(kField))
                        {
                            vCommand.Fields.Add(kField.Name, pValues[kField], (ItemType)kField.DBType);
                        }
                    }

                    // Executando o comando de Update.
                    vResult.Trace("PosCardActionsDo: Executando o Update");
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
        public static OperationResult Delete(Transaction pTransaction, DataFieldCollection pPosCardActionsValues)
        {
            OperationResult vResult = new OperationResult(PosCardActionsTd.TableName, "Pos_CardActions");

            try
            {
                var vQuery = new SqlQuery(pTransaction,
                                          @"
                                                      DELETE FROM 
                                                          POS_CARDACTIONS
                                                      WHERE
                                                          1 = 1
                                                          AND PCA_CODE = >>PCA_CODE
					                                  ");
                // A partir do DataFieldCollection são adicionados os parametros que serão utilizados na query.
                vQuery.AddParameter(PosCardActionsTd._PCA_CODE.Name, pPosCardActionsValues[PosCardActionsTd._PCA_CODE].DBToString());

                // executa a query.
                vResult.Trace("PosCardActionsDo: Executando o Delete");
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
