using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Static data-access class for the terminal table. Every public method returns an
    /// OperationResult and reports failures through its OperationException instead of throwing.
    /// </summary>
    public static class PosDeviceDo
    {

        #region PRIVATE METHODS
        /// <summary>
        /// Runs only the shared conversion check on the values. Any problem it records makes
        /// vResult invalid, so Insert skips the database entirely.
        /// </summary>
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
            OperationResult vResult = new OperationResult(PosDeviceTd.TableName, "Pos_Device");
            ValidateInsert(pValues, vResult);
            if (vResult.IsValid)
            {
                try
                {
                    InsertCommand vCommand = new InsertCommand(PosDeviceTd.TableName);

                    vResult.Trace("PosDeviceDo: Pegando Sequence");
                    // The key is read from the database sequence before the command is built. If
                    // Execute later fails, that sequence value is consumed and never reused.
                    decimal vId = DataBaseSequence.GetNext(pConnInfo, PosDeviceTd.SequenceName);

                    // Adicionando o campo PK.
                    vResult.Trace("PosDeviceDo: Adicionando campos ao objeto de insert");
                    // Adds the generated key to the caller's own collection, so the caller sees
                    // the PK after the call. If the collection already holds this field, the
                    // outcome depends on how DataFieldCollection.Add handles duplicates.
                    pValues.Add(PosDeviceTd._PD_CODE, vId);

                    //Realizando a inserção dos campos de acordo com as configurações em memória. Realizar a seguinte verificação para garantir a coesão do comando.
                    foreach (DataField vField in pValues.Keys)
                        if (PosDeviceTd.TableFields.Contains(vField))
                            vCommand.Fields.Add(vField.Name, pValues[vField]);

                    // Executando o comando de Insert
                    vResult.Trace("PosDeviceDo: Executando o Insert");
                    // Runs inside the caller's transaction. Commit or rollback is left to the
                    // caller.
                    vCommand.Execute(pTransaction);

                    // On success the caller gets the new sequence key. When an exception occurs,
                    // ReturnObject stays unset.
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
            OperationResult vResult = new OperationResult(PosDeviceTd.TableName, "Pos_Device");

            // The result was just created and nothing has marked it invalid yet, so this branch
            // always runs here.
            if (vResult.IsValid)
            {
                try
                {
                    UpdateCommand vCommand = new UpdateCommand(PosDeviceTd.TableName);
                    // Only the single key column is matched. The <<name placeholder is bound by
                    // the PK value that the loop adds to Conditions.
                    vCommand.Condition = string.Format(" WHERE {0} = <<{0} ", PosDeviceTd._PD_CODE.Name);

                    // Key fields go to the WHERE bindings and other table fields go to SET. Keys
                    // that belong to neither set are silently ignored.
                    foreach (DataField kField in pValues.Keys)
                    {
                        if (PosDeviceTd.PKFields.Contains(kField))
                        {
                            vCommand.Conditions.Add(kField.Name, pValues[kField], (ItemType)kField.DBType);
                        }
                        else if (PosDeviceTd.TableFields.Contains(kField))
                        {
                            vCommand.Fields.Add(kField.Name, pValues[kField], (ItemType)kField.DBType);
                        }
                    }
                    vResult.Trace("PosDeviceDo: Executando o Update");
                    vCommand.Execute(pTransaction);
                }
                catch (Exception ex)
                {
                    // Ocorreu algum erro inesperado durante o processo.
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
        public static OperationResult Delete(Transaction pTransaction, DataFieldCollection pPosDeviceValues)
        {
            OperationResult vResult = new OperationResult(PosDeviceTd.TableName, "Pos_Device");

            try
            {
                var vQuery = new SqlQuery(pTransaction,
                                          @"
                                                      DELETE FROM 
                                                          POS_Device
                                                      WHERE
                                                          1 = 1
                                                          AND PD_CODE = >>PD_CODE
					                                  ");
                // A partir do DataFieldCollection são adicionados os parametros que serão utilizados na query.
                vQuery.AddParameter(PosDeviceTd._PD_CODE.Name, pPosDeviceValues[PosDeviceTd._PD_CODE].ToString());

                // executa a query.
                vResult.Trace("PosDeviceDo: Executando o Delete");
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
