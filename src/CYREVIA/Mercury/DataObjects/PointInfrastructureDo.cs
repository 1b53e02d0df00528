using System;
using System.ComponentModel;

using CYREVIA.Framework.DataBase;

using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Classe estática para a comunicação com PointInfrastructure no DataObject
    /// </summary>
    public static class PointInfrastructureDo
    {
        /// <summary>
        /// Insere na tabela PointInfrastructure 
        /// </summary>
        /// <param name="pValues">DataFieldCollection com as Informações a serem adicionadas</param>
        /// <param name="pTransaction">Transação ativa para Execução</param>
        /// <param name="pConnInfo">ConnectionInfo da base de dados</param>
        /// <returns>Retorna o OperationResult desse método</returns>
        public static OperationResult Insert(DataFieldCollection pValues, Transaction pTransaction, ConnectionInfo pConnInfo)
        {
            //--
            InsertCommand lInsert;
            OperationResult lResult = new OperationResult(PointInfrastructureTd.TableName, "PointInfrastructureDo");

            //valida se o objeto de operação foi criado com sucesso
            if (lResult.IsValid)
            {
                try
                {
                    //cria objeto de insert
                    lInsert = new InsertCommand(PointInfrastructureTd.TableName);

                    lResult.Trace("PointInfrastructureDo: Pegando Sequence");
                    // The new identifier comes from the table's sequence before any row exists. A
                    // failed insert leaves the value used and unassigned.
                    decimal lSeqValue = DataBaseSequence.GetNext(pConnInfo, PointInfrastructureTd.SequenceName);

                    // Adiciona a chave e valor 
                    lResult.Trace("PointInfrastructureDo: Adicionando campos ao objeto de insert");
                    // This adds PTI_ID to the caller's collection, so the same pValues object
                    // carries the generated key after the call.
                    pValues.Add(PointInfrastructureTd._PTI_ID, lSeqValue);
                    foreach (DataField df in pValues.Keys)
                    {
                        // Only columns in TableFields are copied. Extra entries in the collection
                        // are skipped without error.
                        if (PointInfrastructureTd.TableFields.Contains(df))
                            lInsert.Fields.Add(df.Name, pValues[df]);
                    }

                    // Executa a operação
                    lResult.Trace("PointInfrastructureDo: Executando o Insert");
                    lInsert.Execute(pTransaction);
                    // The generated key is handed back only after Execute succeeds. On failure,
                    // ReturnObject is left as the constructor set it.
                    lResult.ReturnObject = lSeqValue;
                }
                catch (Exception ex)
                {
                    lResult.OperationException = new SerializableException(ex);
                }
            }
            return lResult;
        }

        /// <summary>
        /// Atualiza o registro na tabela PointInfrastructure 
        /// </summary>
        /// <param name="pTransaction">Transação ativa para Execução</param>
        /// <param name="pValues">DataFieldCollection com as Informações a serem atualizadas</param>
        /// <returns>Retorna o OperationResult desse método</returns>
        public static OperationResult Update(Transaction pTransaction, DataFieldCollection pValues)
        {
            //--
            UpdateCommand lUpdate;
            OperationResult lResult = new OperationResult(PointInfrastructureTd.TableName, "PointInfrastructureDo");

            //valida se o objeto de operação foi criado com sucesso
            if (lResult.IsValid)
            {
                try
                {
                    //cria objeto de update 
                    lUpdate = new UpdateCommand(PointInfrastructureTd.TableName);

                    // Adiciona as chaves de filtragem 
                    lUpdate.Condition = string.Format(@" WHERE {0} = <<{0} ", PointInfrastructureTd._PTI_ID.Name);

                    // Adiciona a chave e valor 
                    lResult.Trace("PointInfrastructureDo: Adicionando campos ao objeto de update");
                    foreach (DataField df in pValues.Keys)
                    {
                      // PTI_ID is the only placeholder in the WHERE clause, so it must be
                      // supplied. It goes to the conditions, never to the updated fields, so a
                      // row's key cannot be changed here.
                      if (PointInfrastructureTd.PKFields.Contains(df))
                            lUpdate.Conditions.Add(df.Name, pValues[df], (ItemType)df.DBType);
                      else if (PointInfrastructureTd.TableFields.Contains(df))
                         lUpdate.Fields.Add(df.Name, pValues[df], (ItemType)df.DBType);
                    }

                    // Executa a operação
                    lResult.Trace("PointInfrastructureDo: Executando o Update"); 
                    // Executes within the caller's transaction. Commit and rollback remain the
                    // caller's duty.
                    lUpdate.Execute(pTransaction);
                }
                catch (Exception ex)
                {
                    lResult.OperationException = new SerializableException(ex);
                }
            }
            return lResult;
        }
    }
}
