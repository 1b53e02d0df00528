using System;
using System.ComponentModel;

using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Classe estática para a comunicação com ScmDeviceParameters no DataObject
    /// </summary>
    public static class ScmDeviceParametersDo
    {
        #region Validações
        /// <summary>
        /// Realiza as validações de conversão do DataType dos parametros são condizentes com seu valor
        /// </summary> 
        /// <param name="pValues">DataFieldCollection com as Informações a serem adicionadas</param>
        /// <param name="pResult">OperationResult do resultado da operação</param>
        private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult)
        {
            //Valida se o valores do parâmetros são correspondetes a seu DataType
            GenericDataObject.ValidateConversion(pValues, pResult);
        }

        #endregion Validações

        #region Insert

        /// <summary>
        /// Insere na tabela ScmDeviceParameters 
        /// </summary>
        /// <param name="pValues">DataFieldCollection com as Informações a serem adicionadas</param>
        /// <param name="pTransaction">Transação ativa para Execução</param>
        /// <param name="pConnInfo">ConnectionInfo da base de dados</param>
        /// <returns>Retorna o OperationResult desse método</returns>
        public static OperationResult Insert(DataFieldCollection pValues, Transaction pTransaction, ConnectionInfo pConnInfo)
        {
            //--
            InsertCommand lInsert;
             OperationResult lResult = new OperationResult(ScmDeviceParametersTd.TableName, "Scm_DeviceParameters");

            //Validações de DataType 
            ValidateInsert(pValues, lResult);

            //valida se o objeto de operação foi criado com sucesso
            if (lResult.IsValid)
            {
                try
                {
                    //cria objeto de insert
                    lInsert = new InsertCommand(ScmDeviceParametersTd.TableName);

                    // Adiciona a chave e valor 
                    lResult.Trace("ScmDeviceParametersDo: Adicionando campos ao objeto de insert");
                    // Fields outside ScmDeviceParametersTd.TableFields are ignored. Unlike the
                    // other inserts, no key is generated here, so the caller must supply every key
                    // column.
                    foreach (DataField df in pValues.Keys)
                    {
                        if (ScmDeviceParametersTd.TableFields.Contains(df))
                            lInsert.Fields.Add(df.Name, pValues[df]);
                    }

                    // Executa a operação
                    lResult.Trace("ScmDeviceParametersDo: Executando o Insert");
                    // The command joins the caller's transaction. Nothing is committed here, so
                    // later steps in the same transaction can still roll this row back.
                    lInsert.Execute(pTransaction);
                }
                catch (Exception ex)
                {
                    // Errors are kept on the result instead of being thrown. A failed insert
                    // leaves the transaction open for the caller to roll back.
                    lResult.OperationException = new SerializableException(ex);
                }
            }
            return lResult;
        }

        #endregion Insert

        #region UPDATE

        /// <summary>
        /// Atualiza o registro na tabela ScmDeviceParameters  
        /// </summary>
        /// <param name="pTransaction">Transação ativa para Execução</param>
        /// <param name="pValues">DataFieldCollection com as Informações a serem atualizadas</param>
        /// <returns>Retorna o OperationResult desse método</returns>
        public static OperationResult Update(Transaction pTransaction, DataFieldCollection pValues)
        {
            //--
            UpdateCommand lUpdate; 
            OperationResult lResult = new OperationResult(ScmDeviceParametersTd.TableName, "Scm_DeviceParameters");

            //valida se o objeto de operação foi criado com sucesso
            if (lResult.IsValid)
            {
                try
                {
                    //cria objeto de update 
                    lUpdate = new UpdateCommand(ScmDeviceParametersTd.TableName);

                    // Adiciona as chaves de filtragem 
                    lUpdate.Condition = string.Format(@" WHERE {0} = <<{0} ", ScmDeviceParametersTd._SD_ID.Name) +
                                        string.Format(@" AND {0} = <<{0}", ScmDeviceParametersTd._SDP_DATATYPE.Name) +
                                        string.Format(@" AND {0} = <<{0}", ScmDeviceParametersTd._SDP_CODE.Name);

                    // Adiciona a chave e valor 
                    lResult.Trace("ScmDeviceParametersDo: Adicionando campos ao objeto de update");
                    foreach (DataField df in pValues.Keys)
                    {
                      // The WHERE clause names SD_ID, DATATYPE and CODE placeholders. All three
                      // must be present as key fields, otherwise the condition has nothing to bind
                      // for them. Key fields are matched but never rewritten, so changing a
                      // parameter's code or datatype cannot go through this method.
                      if (ScmDeviceParametersTd.PKFields.Contains(df))
                            lUpdate.Conditions.Add(df.Name, pValues[df], (ItemType)df.DBType);
                      else if (ScmDeviceParametersTd.TableFields.Contains(df))
                         lUpdate.Fields.Add(df.Name, pValues[df], (ItemType)df.DBType);
                    }

                    // Executa a operação
                    lResult.Trace("ScmDeviceParametersDo: Executando o Update"); 
                    // Runs in the caller's transaction, and no row count is checked. An update
                    // that matches no row is not turned into an error here.
                    lUpdate.Execute(pTransaction);
                }
                catch (Exception ex)
                {
                    lResult.OperationException = new SerializableException(ex);
                }
            }
            return lResult;
        }
        #endregion UPDATE

        #region DELETE
        /// <summary>
        /// Operação de exclusão da tabela ScmDeviceParameters; nenhum comando é executado
        /// </summary>
        /// <param name="pTransaction">Transação ativa para Execução</param>
        /// <param name="pScmDeviceParametersValues">DataFieldCollection com as Informações a serem usadas como filtro</param>
        /// <returns>Retorna o OperationResult desse método</returns>
        public static OperationResult Delete(Transaction pTransaction, DataFieldCollection pScmDeviceParametersValues)
        {
            //--
            return new OperationResult(ScmDeviceParametersTd.TableName, "Scm_DeviceParameters");
        }

        #endregion DELETE
    }
}
