using System;
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Text lines of a receipt. The key is the receipt code plus the line number, both supplied by
    /// the caller.
    /// </summary>
    public static class PosReceiptTextDo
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
            OperationResult vResult = new OperationResult(PosReceiptTextTd.TableName, "Pos_ReceiptText");
            ValidateInsert(pValues, vResult);
            if (vResult.IsValid)
            {
                try
                {
                    InsertCommand vCommand = new InsertCommand(PosReceiptTextTd.TableName);

                    //Realizando a inserção dos campos de acordo com as configurações em memória. Realizar a seguinte verificação para garantir a coesão do comando.
                    vResult.Trace("PosReceiptTextDo: Adicionando campos ao objeto de insert");
                    foreach (DataField vField in pValues.Keys)
                        if (PosReceiptTextTd.TableFields.Contains(vField))
                            vCommand.Fields.Add(vField.Name, pValues[vField]);

                    // Executando o comando de Insert
                    vResult.Trace("PosReceiptTextDo: Executando o Insert");
                    vCommand.Execute(pTransaction);

                    // No sequence is used here. The returned value is the caller-supplied line
                    // number, and this line throws if that field is absent.
                    vResult.ReturnObject = pValues[PosReceiptTextTd._PRT_LINENBR].DBToDecimal();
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
            OperationResult vResult = new OperationResult(PosReceiptTextTd.TableName, "Pos_ReceiptText");

            if (vResult.IsValid)
            {
                try
                {
                    UpdateCommand vCommand = new UpdateCommand(PosReceiptTextTd.TableName);

                    // Matches on both key columns, receipt code and line number, so the values
                    // must include both PK fields. The old line number is bound as OLD..., apart
                    // from the new one that the SET list binds under the column's own name.
                    vCommand.Condition = string.Format(" WHERE {0} = <<{0} AND {1} = <<OLD{1}", PosReceiptTextTd._PR_CODE.Name, PosReceiptTextTd._PRT_LINENBR.Name);

                    foreach (DataField kField in pValues.Keys)
                    {
                        if (PosReceiptTextTd.PKFields.Contains(kField))
                        {
                            vCommand.Conditions.Add((kField == PosReceiptTextTd._PRT_LINENBR ? "OLD" : "") + kField.Name, pValues[kField], (ItemType)kField.DBType);
                        }
                        else if (PosReceiptTextTd.TableFields.Contains(kField))
                        {
                            // A line can be renumbered. The new number travels in _NEWPRT_LINENBR
                            // so that it does not collide with the old number, which is used in
                            // the WHERE clause.
                            if (kField == PosReceiptTextTd._NEWPRT_LINENBR)
                            {
                                // The first three characters of the field name are dropped so the
                                // SET targets the real column. This relies on the field name being
                                // exactly the line-number column name with a three-character
                                // prefix.
                                vCommand.Fields.Add(kField.Name.Remove(0, 3), pValues[kField], (ItemType)kField.DBType);
                            }
                            else
                            {
                                vCommand.Fields.Add(kField.Name, pValues[kField], (ItemType)kField.DBType);
                            }

                        }
                    }

                    // Executando o comando de Update.
                    vResult.Trace("PosReceiptTextDo: Executando o Update");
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
        public static OperationResult Delete(Transaction pTransaction, DataFieldCollection pPosReceiptTextValues)
        {
            OperationResult vResult = new OperationResult(PosReceiptTextTd.TableName, "Pos_ReceiptText");

            try
            {
                var vQuery = new SqlQuery(pTransaction,
                                          @"
                                                      DELETE FROM 
                                                          POS_RECEIPTTEXT
                                                      WHERE
                                                          1 = 1
					                                  ");
                // A partir do DataFieldCollection são adicionados os parametros que serão utilizados na query.
                vQuery.AddParameter(pPosReceiptTextValues);

                // executa a query.
                vResult.Trace("PosReceiptTextDo: Executando o Delete");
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
