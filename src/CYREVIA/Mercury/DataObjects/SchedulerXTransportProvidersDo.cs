using System;
using System.ComponentModel;

using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Classe estática no DataObject 
    /// </summary>
    public static class SchedulerXTransportProvidersDo
    {
        /// <summary>
        /// Insere na tabela SchedulerXTransportProviders 
        /// </summary>
        /// <param name="pValues">DataFieldCollection com as Informações a serem adicionadas</param>
        /// <param name="pTransaction">Transação ativa para Execução</param>
        /// <returns>Retorna o OperationResult desse método</returns>
        public static OperationResult Insert(DataFieldCollection pValues, Transaction pTransaction)
        {
            //--
            InsertCommand lInsert;
            // Exceptions raised inside the try block are stored on this result instead of being
            // thrown. Callers must therefore check the result to learn whether the insert ran.
            OperationResult lResult = new OperationResult(SchedulerXTransportProvidersTd.TableName, "SchedulerXTransportProvidersDo");

            //valida se o objeto de operação foi criado com sucesso
            if (lResult.IsValid)
            {
                try
                {
                    //cria objeto de insert
                    lInsert = new InsertCommand(SchedulerXTransportProvidersTd.TableName);

                    // Adiciona a chave e valor 
                    lResult.Trace("SchedulerXTransportProvidersDo: Adicionando campos ao objeto de insert");
                    // Keys that are not in TableFields are dropped without notice, so the
                    // collection may carry fields meant for other tables. If none of the keys
                    // match, the command still reaches Execute.
                    foreach (DataField df in pValues.Keys)
                    {
                        if (SchedulerXTransportProvidersTd.TableFields.Contains(df))
                            lInsert.Fields.Add(df.Name, pValues[df]);
                    }

                    // Executa a operação
                    lResult.Trace("SchedulerXTransportProvidersDo: Executando o Insert");
                    // This runs inside the caller's transaction. Commit and rollback stay with the
                    // caller, so a failure here does not undo earlier steps on its own.
                    lInsert.Execute(pTransaction);
                }
                catch (Exception ex)
                {
                    // The exception is wrapped and kept rather than rethrown. Code that calls this
                    // method in sequence has to stop on OperationException itself.
                    lResult.OperationException = new SerializableException(ex);
                }
            }
            return lResult;
        }
        /// <summary>
        /// Atualiza o registro na tabela SchedulerXTransportProviders 
        /// </summary>
        /// <param name="pTransaction">Transação ativa para Execução</param>
        /// <param name="pValues">DataFieldCollection com as Informações a serem atualizadas</param>
        /// <returns>Retorna o OperationResult desse método</returns>
        public static OperationResult Update(Transaction pTransaction, DataFieldCollection pValues)
        {
            //--
            UpdateCommand lUpdate;
            OperationResult lResult = new OperationResult(SchedulerXTransportProvidersTd.TableName, "SchedulerXTransportProvidersDo");

            //valida se o objeto de operação foi criado com sucesso
            if (lResult.IsValid)
            {
                try
                {
                    //cria objeto de update 
                    lUpdate = new UpdateCommand(SchedulerXTransportProvidersTd.TableName);

                    // Adiciona as chaves de filtragem 
                    lUpdate.Condition = string.Format(@" WHERE {0} = <<{0} AND {1} = <<{1}", SchedulerXTransportProvidersTd._SCH_ID.Name, SchedulerXTransportProvidersTd._TP_ID.Name);

                    // Adiciona a chave e valor 
                    lResult.Trace("SchedulerXTransportProvidersDo: Adicionando campos ao objeto de update");
                    foreach (DataField df in pValues.Keys)
                    {
                        // Primary-key fields feed only the condition and are never written as new
                        // values. The WHERE clause names both SCH_ID and TP_ID placeholders, so
                        // both must be present in pValues.
                        if (SchedulerXTransportProvidersTd.PKFields.Contains(df))
                            lUpdate.Conditions.Add(df.Name, pValues[df], (ItemType)df.DBType);
                        else if (SchedulerXTransportProvidersTd.TableFields.Contains(df))
                            lUpdate.Fields.Add(df.Name, pValues[df], (ItemType)df.DBType);
                    }

                    // Executa a operação
                    lResult.Trace("SchedulerXTransportProvidersDo: Executando o Update");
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
