/*
 * Inserts and updates RechargeInfoCorpUser rows through generic InsertCommand and UpdateCommand
 * objects rather than stored procedures. Insert validates the fields, draws a new RICUSR_ID from a
 * sequence query, adds it to the caller's field collection and sends every field as a column; when
 * no transaction is given it opens, commits or rolls back its own. Update sets fields only on rows
 * still in the active status, uses key fields as conditions and works in the caller's Transaction.
 */
using System;
using System.Data;
using System.Data.OracleClient;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Rotinas do banco de dados para acesso aos usuários corporativos das recargas
    /// </summary>
    public static class RechargeInfoCorpUserDo
    {
        #region Validations
        /// <summary>
        /// Conversion is checked first and the required-field checks run only when it passed, so
        /// unconvertible input gets only conversion errors. RICUSR_ID is not required because
        /// Insert generates it.
        /// </summary>
        private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);
            if (pResult.IsValid)
            {
            GenericDataObject.ValidateRequired(RechargeInfoCorpUserTd._RICUSR_NAME, pValues, pResult);
            GenericDataObject.ValidateRequired(RechargeInfoCorpUserTd._RICUSR_STATUS, pValues, pResult);
            GenericDataObject.ValidateRequired(RechargeInfoCorpUserTd._RICUSR_REGDATE, pValues, pResult);
            GenericDataObject.ValidateRequired(RechargeInfoCorpUserTd._RICUSR_REGUSER, pValues, pResult);
            GenericDataObject.ValidateRequired(RechargeInfoCorpUserTd._RICUSR_DATEACTIVE, pValues, pResult);
            }
        }
        #endregion

        /// <summary>
        /// Insere dados do usuário que adicicionou a recarga do cartão
        /// </summary>
        /// <param name="pValues">Dados</param>
        /// <param name="pTransaction">Objeto de transação do banco de dados</param>
        /// <param name="pConnInfo">Configuração de conexão</param>
        /// <param name="pDataBase">Objeto de banco de dados</param>
        /// <returns></returns>
        public static OperationResult Insert(DataFieldCollection pValues, Transaction pTransaction, ConnectionInfo pConnInfo, DataBase pDataBase)
        {
            // A null transaction means the method owns the whole unit of work; with a given
            // transaction it neither commits nor rolls back.
            bool OnlyCommand = (pTransaction == null);
            InsertCommand Command;
            DataTable dt;
            DataFieldCollection nextSequenceFilter = new DataFieldCollection();
            nextSequenceFilter = null;

            OperationResult result = new OperationResult(RechargeInfoCorpUserTd.TableName, "RechargeInfoCorpUserDo");
            // Validation runs before any transaction is created, so when the method would own the
            // transaction a failure here leaves pTransaction null and the commit block is skipped.
            ValidateInsert(pValues, result);
            if (result.IsValid)
            {
                try
                {
                    if (OnlyCommand)
                    {
                        result.Trace("RechargeInfoCorpUser: Transação local, instanciando banco...");
                        // An explicit pDataBase wins; only when it is null is a new database
                        // created from pConnInfo.
                        pTransaction = new Transaction(pDataBase ?? pConnInfo.CreateDatabase());
                    }

                    Command = new InsertCommand(RechargeInfoCorpUserTd.TableName);

                    result.Trace("RechargeInfoCorpUserDo: Adicionando campos ao objeto de insert");

                    // The sequence query is given pConnInfo rather than pTransaction, with a null
                    // filter. The first row's RICUSR_ID column becomes the new id; an empty table
                    // makes Rows[0] throw, which lands in OperationException.
                    dt = Select.TableFrom(QueryDictionaries.Base.RechargeInfoCorpUserQd.qGetSequence, nextSequenceFilter, pConnInfo);
                    decimal generatedSequence = Convert.ToDecimal(dt.Rows[0][RechargeInfoCorpUserTd._RICUSR_ID.Name]);
                    // The id is added to the caller's own collection, so after the call pValues
                    // carries RICUSR_ID.
                    pValues.Add(RechargeInfoCorpUserTd._RICUSR_ID, generatedSequence);

                    // Every key in pValues becomes a column, with no check against the table's
                    // fields as Update makes.
                    foreach (DataField fld in pValues.Keys)
                    {
                        Command.Fields.Add(fld.Name, pValues[fld], (ItemType) fld.DBType);
                    }

                    result.Trace("RechargeInfoCorpUserDo: Executando o Insert");
                    Command.Execute(pTransaction);
                }
                catch (Exception e)
                {
                    result.OperationException = new SerializableException(e);
                }
            }
            // The commit or rollback runs only for a transaction this method opened.
            if (OnlyCommand && pTransaction != null)
            {
                if (result.IsValid)
                {
                    result.Trace("RechargeInfoCorpUserDo: Insert finalizado, executando commit");
                    pTransaction.Commit();
                }
                else
                {
                    result.Trace("RechargeInfoCorpUserDo: Insert realizado com erros, executando rollback");
                    pTransaction.Rollback();
                }
            }
            return result;
        }

        /// <summary>
        /// Atualiza o status dos usuários que adicicionaram a recarga do cartão
        /// </summary>
        /// <param name="pTransaction"></param>
        /// <param name="pValues"></param>
        /// <returns></returns>
        public static OperationResult Update(Transaction pTransaction, DataFieldCollection pValues)
        {
            UpdateCommand Command;
            OperationResult result = new OperationResult(RechargeInfoCorpUserTd.TableName, "RechargeInfoCorpUser");
            if (result.IsValid)
            {
                try
                {
                    Command = new UpdateCommand(RechargeInfoCorpUserTd.TableName);
                    // Only the recharge's active users are updated. The status they must have is a
                    // parameter of its own, apart from a new RICUSR_STATUS the fields may set.
                    Command.Condition = string.Format(" WHERE {0} = <<{0} AND {1} = <<{1}_ACTIVE ", RechargeInfoCorpUserTd._RI_ID.Name, RechargeInfoCorpUserTd._RICUSR_STATUS.Name);
                    Command.Conditions.Add(RechargeInfoCorpUserTd._RICUSR_STATUS.Name + "_ACTIVE", RegStatus.Active, ItemType.String);

                    foreach (DataField fld in pValues.Keys)
                    {
                        // Key fields become conditions; other table fields are set.
                        if (RechargeInfoCorpUserTd.PKFields.Contains(fld))
                        {
                            // Each key field fills its <<name placeholder; the <<RI_ID placeholder
                            // in the condition is filled only when RI_ID is in pValues and among
                            // PKFields.
                            Command.Conditions.Add(fld.Name, pValues[fld], (ItemType) fld.DBType);
                        }
                        else if (RechargeInfoCorpUserTd.TableFields.Contains(fld))
                        {
                            // Fields that are neither key nor table fields are dropped without
                            // notice.
                            Command.Fields.Add(fld.Name, pValues[fld], (ItemType) fld.DBType);
                        }
                    }

                    result.Trace("RechargeInfoStaffsDo: Executando o Update");
                    // Runs in the caller's transaction with no commit or rollback here.
                    Command.Execute(pTransaction);
                }
                catch (Exception e)
                {
                    result.OperationException = new SerializableException(e);
                }
            }
            return result;
        }
    }
}
