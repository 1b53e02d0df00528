using System;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Classe que representa os procedimentos (PROCEDURE) que rodam no banco de dados para inserir, editar e excluir os itens da tabela SCHEDULED_HOURS na base de dados.
    /// </summary>
    public static partial class ScheduledHoursDo
    {
        #region Métodos Privados

        /// <summary>
        /// Realiza as validações de campo obrigatório que são feitos em todas as procedures.
        /// </summary>
        /// <param name="pValues">Coleção de valores.</param>
        /// <param name="pResult">Objeto que representa o resultado da operação.</param>
        private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult)
        {
            // The conversion check runs first. The required-field checks still run after it and
            // can add further messages to the same result.
            GenericDataObject.ValidateConversion(pValues, pResult);
            GenericDataObject.ValidateRequired(ScheduledHoursTd._SHO_ID, pValues, pResult);
            GenericDataObject.ValidateRequired(ScheduledHoursTd._SHO_HOUR, pValues, pResult);
            GenericDataObject.ValidateRequired(ScheduledHoursTd._SHO_STATUS, pValues, pResult);
            GenericDataObject.ValidateRequired(ScheduledHoursTd._SHO_REGDATE, pValues, pResult);
            GenericDataObject.ValidateRequired(ScheduledHoursTd._SHO_REGUSER, pValues, pResult);
        }

        /// <summary>
        /// Realiza as validações de campo obrigatório que são feitos em todas as procedures.
        /// </summary>
        /// <param name="pValues">Coleção de valores.</param>
        /// <param name="pResult">Objeto que representa o resultado da operação.</param>
        /// <param name="pDataBase">Conexão com o banco de dados.</param>
        private static void ValidateUpdate(DataFieldCollection pValues, OperationResult pResult, DataBase pDataBase)
        {
            // Unlike ValidateInsert, the required-field checks are skipped once conversion fails,
            // so only conversion errors are reported.
            GenericDataObject.ValidateConversion(pValues, pResult);

            if (pResult.IsValid)
            {
                GenericDataObject.ValidateRequired(ScheduledHoursTd._SHO_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(ScheduledHoursTd._SHO_HOUR, pValues, pResult);
                GenericDataObject.ValidateRequired(ScheduledHoursTd._SHO_STATUS, pValues, pResult);
                GenericDataObject.ValidateRequired(ScheduledHoursTd._SHO_REGDATE, pValues, pResult);
                GenericDataObject.ValidateRequired(ScheduledHoursTd._SHO_REGUSER, pValues, pResult);
            }
        }

        #endregion

        /// <summary>
        /// This overload creates a database from the connection info and delegates, so the insert
        /// runs in a local transaction that is committed or rolled back here.
        /// </summary>
        public static OperationResult Insert(DataFieldCollection pValues, ConnectionInfo pInfo)
        {
            return Insert(Instance.CreateDatabase(pInfo), pValues);
        }

        /// <summary>
        /// Executa um comando para inserir valores na tabela SCHEDULED_HOURS com base em um DataFieldCollection.
        /// </summary>
        /// <param name="pDataBase">Conexão com o banco de dados.</param>
        /// <param name="pValues">DataFieldCollection contendo os valores a serem inseridos na tabela SCHEDULED_HOURS.</param>
        /// <returns>Retorna um OperationResult paramétrico contendo as propriedades de controle da operação, incluindo as mensagens de erro e o resultado no banco de dados.</returns>
        /// <exception cref="Exception">Esta exceção é lançada caso ocorra alguma exceção.</exception>
        public static OperationResult Insert(DataBase pDataBase, DataFieldCollection pValues)
        {
            // A null database is rejected with an exception, not a result message. With no
            // transaction, the core Insert needs the database to open its own.
            if (pDataBase != null)
                return Insert(pDataBase, null, pValues);
            throw new Exception(ErrorCodes.DataBase_CannotBeNull);
        }
        
        /// <summary>
        /// Executa um comando para inserir valores na tabela SCHEDULED_HOURS com base em um DataFieldCollection.
        /// </summary>
        /// <param name="pTransaction">Conexão com o banco de dados.</param>
        /// <param name="pValues">DataFieldCollection contendo os valores a serem inseridos na tabela SCHEDULED_HOURS.</param>
        /// <returns>Retorna um OperationResult paramétrico contendo as propriedades de controle da operação, incluindo as mensagens de erro e o resultado no banco de dados.</returns>
        /// <exception cref="Exception">Esta exceção é lançada caso ocorra alguma exceção.</exception>
        public static OperationResult Insert(Transaction pTransaction, DataFieldCollection pValues)
        {
            // A null transaction is rejected. Passing null for the database is valid only because
            // the transaction is supplied.
            if (pTransaction != null)
                return Insert(null, pTransaction, pValues);
            throw new Exception(ErrorCodes.Transaction_CannotBeNull);
        }

        /// <summary>
        /// Executa um comando para inserir valores na tabela SCHEDULED_HOURS com base em um DataFieldCollection.
        /// </summary>
        /// <param name="pDataBase">Conexão com o banco de dados.</param>
        /// <param name="pTransaction">Transaction.</param>
        /// <param name="pValues">DataFieldCollection contendo os valores a serem inseridos na tabela SCHEDULED_HOURS.</param>
        /// <returns>Retorna um OperationResult paramétrico contendo as propriedades de controle da operação, incluindo as mensagens de erro e o resultado no banco de dados.</returns>
        /// <exception cref="Exception">Esta exceção é lançada caso ocorra alguma exceção.</exception>
        public static OperationResult Insert(DataBase pDataBase, Transaction pTransaction, DataFieldCollection pValues)
        {
            // A null transaction means this method owns a local transaction. It opens the
            // transaction after validation and ends it before returning.
            var lLocalTransaction = pTransaction == null;
            InsertCommand lInsertCommand;
            OperationResult lResult = new OperationResult(ScheduledHoursTd.TableName, ScheduledHoursTd.TableName);

            // Validation happens before any transaction exists, so invalid input returns without
            // touching the database.
            ValidateInsert(pValues, lResult);

            if (lResult.IsValid)
            {
                try
                {
                    if (lLocalTransaction)
                    {
                        lResult.Trace("ScheduledHoursDo: Transação local, instanciando banco...");
                        pTransaction = new Transaction(pDataBase);
                    }

                    lInsertCommand = new InsertCommand(ScheduledHoursTd.TableName);

                    lResult.Trace("ScheduledHoursDo: Adicionando campos ao objeto de insert");

                    foreach (DataField lField in pValues.Keys)
                    {
                        // Every key in the collection is written, including SHO_ID. The caller
                        // supplies the id instead of it being generated here.
                        lInsertCommand.Fields.Add(lField.Name, pValues[lField], (ItemType) lField.DBType);
                    }

                    lResult.Trace("ScheduledHoursDo: Executando o Insert");

                    lInsertCommand.Execute(pTransaction);
                }
                catch (Exception ex)
                {
                    lResult.OperationException = new SerializableException(ex);
                }
            }

            // The pTransaction != null check covers the case where the Transaction constructor
            // itself threw. Commit or rollback follows the result's validity, so a caught
            // exception triggers a rollback. A caller-supplied transaction is never ended here.
            if (lLocalTransaction && pTransaction != null)
            {
                if (lResult.IsValid)
                {
                    lResult.Trace("ScheduledHoursDo: Insert finalizado, executando commit");
                    pTransaction.Commit();
                }
                else
                {
                    lResult.Trace("ScheduledHoursDo: Insert realizado com erros, executando rollback");
                    pTransaction.Rollback();
                }
            }

            return lResult;
        }

        /// <summary>
        /// Executa um comando para atualizar valores na tabela SCHEDULED_HOURS.
        /// </summary>
        /// <param name="pDataBase">Conexão com o banco de dados.</param>
        /// <param name="pTransaction">Objeto da classe CYREVIA.Framework.DataBase.Transaction.</param>
        /// <param name="pValues">DataFieldCollection contendo os valores a serem atualizados na tabela SCHEDULED_HOURS.</param>
        /// <returns>Retorna um OperationResult paramétrico contendo as propriedades de controle da operação, incluindo as mensagens de erro e o resultado no banco de dados.</returns>
        /// <exception cref="Exception">Esta exceção é lançada caso ocorra alguma exceção.</exception>
        public static OperationResult Update(DataBase pDataBase, Transaction pTransaction, DataFieldCollection pValues)
        {
            // Update follows the same local-transaction rule as Insert: a null transaction means
            // one is opened from pDataBase.
            var lLocalTransaction = pTransaction == null;
            UpdateCommand lUpdateCommand;
            OperationResult lResult = new OperationResult(ScheduledHoursTd.TableName, "ScheduledHours");

            ValidateUpdate(pValues, lResult, pDataBase);

            if (lResult.IsValid)
            {
                try
                {
                    if (lLocalTransaction)
                    {
                        lResult.Trace("ScheduledHoursDo: Transação local, instanciando banco...");
                        pTransaction = new Transaction(pDataBase);
                    }

                    lUpdateCommand = new UpdateCommand(ScheduledHoursTd.TableName);

                    lResult.Trace("ScheduledHoursDo: Adicionando campos ao objeto de update");

                    foreach (DataField lField in pValues.Keys)
                    {
                        // SHO_ID is left out of the SET list because it identifies the row. It is
                        // used only in the condition below.
                        if (lField != ScheduledHoursTd._SHO_ID)
                        {
                            lUpdateCommand.Fields.Add(
                                lField.Name,
                                pValues[lField],
                                (ItemType) lField.DBType);
                        }
                    }

                    // The condition names SHO_ID both as the column and, after the "<<" marker, as
                    // the name of the condition value added next. The two names must match.
                    lUpdateCommand.Condition = string.Format("WHERE {0} = <<{0}", ScheduledHoursTd._SHO_ID.Name);

                    lUpdateCommand.Conditions.Add(
                        ScheduledHoursTd._SHO_ID.Name,
                        pValues[ScheduledHoursTd._SHO_ID]);

                    lResult.Trace("ScheduledHoursDo: Executando o Update");

                    lUpdateCommand.Execute(pTransaction);

                    // A local transaction is committed only after the update runs without an
                    // exception. On the failure path of this method, the local transaction is
                    // rolled back in the catch block.
                    if (lLocalTransaction && lResult.IsValid)
                    {
                        lResult.Trace("ScheduledHoursDo: Update finalizado, executando commit");
                        pTransaction.Commit();
                    }
                }
                catch (Exception ex)
                {
                    lResult.OperationException = new SerializableException(ex);

                    if (lLocalTransaction && pTransaction != null)
                    {
                        lResult.Trace("ScheduledHoursDo: Update realizado com erros, executando rollback");
                        pTransaction.Rollback();
                    }
                }
            }

            return lResult;
        }
    }
}
