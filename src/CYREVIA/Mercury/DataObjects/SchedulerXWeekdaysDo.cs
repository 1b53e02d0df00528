using System;
using System.ComponentModel;

using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Classe estática no DataObject 
    /// </summary>
    public static class SchedulerXWeekdaysDo
    {
        /// <summary>
        /// Insere na tabela SchedulerXWeekdays 
        /// </summary>
        /// <param name="pValues">DataFieldCollection com as Informações a serem adicionadas</param>
        /// <param name="pTransaction">Transação ativa para Execução</param>
        /// <param name="pConnInfo">ConnectionInfo da base de dados</param> 
        /// <returns>Retorna o OperationResult desse método</returns>
        public static OperationResult Insert(DataFieldCollection pValues, Transaction pTransaction, ConnectionInfo pConnInfo)
        {
            //--
            InsertCommand lInsert;
            OperationResult lResult = new OperationResult(SchedulerTd.TableName, "SchedulerXWeekdaysDo");

            //valida se o objeto de operação foi criado com sucesso
            if (lResult.IsValid)
            {
                try
                {
                    //cria objeto de insert
                    lInsert = new InsertCommand(SchedulerXWeekdaysTd.TableName);

                    lResult.Trace("SchedulerXWeekdaysDo: Pegando Sequence");
                    // The key is taken from the sequence through the connection info, not the
                    // transaction. If the insert later fails, this number stays consumed and
                    // leaves a gap.
                    decimal lSeqValue = DataBaseSequence.GetNextValue(pConnInfo, SchedulerXWeekdaysTd.SequenceName);

                    // Adiciona a chave e valor 
                    lResult.Trace("SchedulerXWeekdaysDo: Adicionando campos ao objeto de insert");
                    // This writes the new key into the caller's own collection, so the caller's
                    // pValues is changed after the call.
                    pValues.Add(SchedulerXWeekdaysTd._SCHWKD_ID, lSeqValue);
                    foreach (DataField df in pValues.Keys)
                    {
                        // Only fields listed in TableFields are inserted. Any other key in the
                        // collection, including ones added by the caller, is skipped.
                        if (SchedulerXWeekdaysTd.TableFields.Contains(df))
                            lInsert.Fields.Add(df.Name, pValues[df]);
                    }

                    // Executa a operação
                    lResult.Trace("SchedulerXWeekdaysDo: Executando o Insert");
                    lInsert.Execute(pTransaction);
                    // ReturnObject is set only after Execute returns. A caller therefore receives
                    // the generated key only when the row was stored.
                    lResult.ReturnObject = lSeqValue;
                }
                catch (Exception ex)
                {
                    // The key drawn from the sequence is lost here. The caller sees only the
                    // exception and no ReturnObject.
                    lResult.OperationException = new SerializableException(ex);
                }
            }
            return lResult;
        }

        /// <summary>
        /// Inativa os registros da tabela SchedulerXWeekdays pelo SchId
        /// </summary>
        /// <param name="pTransaction">Transação ativa para Execução</param>
        /// <param name="pValues">DataFieldCollection com as Informações a serem atualizadas</param>
        /// <returns>Retorna o OperationResult desse método</returns>
        public static OperationResult InactiveBySchId(Transaction pTransaction, DataFieldCollection pValues)
        {
            //--
            UpdateCommand lUpdate;
            OperationResult lResult = new OperationResult(SchedulerXWeekdaysTd.TableName, "SchedulerXWeekdaysDo");

            //valida se o objeto de operação foi criado com sucesso
            if (lResult.IsValid)
            {
                try
                {
                    //cria objeto de update 
                    lUpdate = new UpdateCommand(SchedulerXWeekdaysTd.TableName);

                    // Adiciona as chaves de filtragem 
                    lUpdate.Condition = string.Format(@" WHERE {0} = <<{0} ", SchedulerXWeekdaysTd._SCH_ID.Name);
                    // pValues must hold both SCH_ID and the status value. Every weekday row of
                    // that schedule is updated together, not a single weekday.
                    lUpdate.Conditions.Add(SchedulerXWeekdaysTd._SCH_ID.Name, pValues[SchedulerXWeekdaysTd._SCH_ID], (ItemType)SchedulerXWeekdaysTd._SCH_ID.DBType);

                    // Adiciona os campos de atualização
                    lUpdate.Fields.Add(SchedulerXWeekdaysTd._SCHWKD_STATUS.Name, pValues[SchedulerXWeekdaysTd._SCHWKD_STATUS], (ItemType)SchedulerXWeekdaysTd._SCHWKD_STATUS.DBType);

                    // Executa a operação
                    lResult.Trace("SchedulerXWeekdaysDo: Executando o Update");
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
