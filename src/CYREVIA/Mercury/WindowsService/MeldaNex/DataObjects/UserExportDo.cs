/*
 * Writes rows of the UserExport table and keeps a history of them in UserExportHist. Insert checks
 * required fields and adds a sequence-generated USRE_ID; Update first copies the row's current
 * status data into the history table, then changes the row matched on both USRE_ID and
 * USRE_RECSTATUS; UpdateRecStatusByUsrId updates by any set of equality conditions; Delete runs a
 * query from UserExportQd. Each write opens and finishes its own transaction only when none is
 * passed in, and errors in the database work are returned on the OperationResult.
 */
using System;
using System.Data;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.QueryDictionaries;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.WindowsService.MeldaNex.DataObjects
{
    public static class UserExportDo
    {
        /// <summary>
        /// The six required checks run only after every value in pValues converted, and their
        /// failures accumulate in pResult.
        /// </summary>
        private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);

            if (pResult.IsValid)
            {
                GenericDataObject.ValidateRequired(UserExportTd._USR_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(UserExportTd._USREB_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(UserExportTd._USRE_EXPORTDATE, pValues, pResult);
                GenericDataObject.ValidateRequired(UserExportTd._USRES_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(UserExportTd._USRE_REGDATE, pValues, pResult);
                GenericDataObject.ValidateRequired(UserExportTd._USRE_REGUSER, pValues, pResult);
            }
        }
        /// <summary>
        /// Builds the database from the connection info; the DataBase overload below throws if it
        /// is null.
        /// </summary>
        public static OperationResult Insert(DataFieldCollection pValues, ConnectionInfo pInfo)
        {
            return Insert(Instance.CreateDatabase(pInfo), pValues);
        }
        /// <summary>
        /// A null transaction lets the full Insert manage a local one.
        /// </summary>
        public static OperationResult Insert(DataBase pDataBase, DataFieldCollection pValues)
        {
            if (null != pDataBase)
            {
                return Insert(pDataBase, null, pValues);
            }
            else
            {
                throw new Exception(ErrorCodes.DataBase_CannotBeNull);
            }
        }
        /// <summary>
        /// Uses the caller's transaction, which the caller must commit or roll back.
        /// </summary>
        public static OperationResult Insert(Transaction pTransaction, DataFieldCollection pValues)
        {
            if (null != pTransaction)
            {
                return Insert(null, pTransaction, pValues);
            }
            else
            {
                throw new Exception(ErrorCodes.Transaction_CannotBeNull);
            }
        }
        /// <summary>
        /// Validates, takes the next value of the table sequence through pDataBase, adds it as
        /// USRE_ID, inserts every field, then commits or rolls back only a transaction opened here.
        /// </summary>
        public static OperationResult Insert(DataBase pDataBase, Transaction pTransaction, DataFieldCollection pValues)
        {
            // Taken before pTransaction is reassigned, so only a transaction created here is
            // finished below.
            bool vLocalTransaction = null == pTransaction;
            InsertCommand vInsertCommand;

            OperationResult vResult = new OperationResult(UserExportTd.TableName, "UserExportDo");
            vResult.Trace("Início do insert na tabela UserExport.");

            ValidateInsert(pValues, vResult);

            if (vResult.IsValid)
            {
                try
                {
                    if (vLocalTransaction)
                    {
                        vResult.Trace("Iniciar transação local...");
                        pTransaction = new Transaction(pDataBase);
                    }

                    vInsertCommand = new InsertCommand(UserExportTd.TableName);
                    vResult.Trace("Obter sequence " + UserExportTd.SequenceName + "...");
                    decimal vNextId = DataBaseSequence.GetNext(pDataBase, UserExportTd.SequenceName);

                    vResult.Trace("Montar comando insert...");
                    pValues.Add(UserExportTd._USRE_ID, vNextId);

                    foreach (DataField vField in pValues.Keys)
                    {
                        vInsertCommand.Fields.Add(vField.Name, pValues[vField], (ItemType)vField.DBType);
                    }
                    vResult.Trace("Executar comando insert na tabela UserExport...");
                    vInsertCommand.Execute(pTransaction);
                }
                catch (Exception vOperationException)
                {
                    vResult.Trace("Erro ao executar comando insert na tabela UserExport.");
                    vResult.OperationException = new SerializableException(vOperationException);
                }
            }

            // Placed after the try block so it runs whether or not the insert threw;
            // vResult.IsValid alone picks commit or rollback.
            if (vLocalTransaction && null != pTransaction)
            {
                if (vResult.IsValid)
                {
                    vResult.Trace("Executar commit do insert na tabela UserExport...");
                    pTransaction.Commit();
                }
                else
                {
                    vResult.Trace("Executar rollback do insert na tabela UserExport....");
                    pTransaction.Rollback();
                }
            }

            vResult.Trace("Fim do insert na tabela UserExport.");
            return vResult;
        }

        /// <summary>
        /// Keeps a history trail before changing a row: the current row, looked up by the USRE_ID
        /// in pCondit, is copied into UserExportHist, and the update is applied only if the result
        /// is still valid after that child insert. Both writes are given the same pTransaction.
        /// </summary>
        public static OperationResult Update(ConnectionInfo pConnInfo, Transaction pTransaction, DataFieldCollection pValues, DataFieldCollection pCondit)
        {
            bool vLocalTransaction = null == pTransaction;
            UpdateCommand vUpdateCommand;
            DataTable vTable;
            OperationResult vResult = new OperationResult(UserExportTd.TableName, "UserExportDo");
            // Both collections are conversion-checked; no fields are required for an update.
            GenericDataObject.ValidateConversion(pValues, vResult);
            GenericDataObject.ValidateConversion(pCondit, vResult);

            if (vResult.IsValid)
            { 
                try
                {
                    if (vLocalTransaction)
                    {
                        vResult.Trace("UserExportDo: Transação local, instanciando banco...");
                        pTransaction = new Transaction(Instance.CreateDatabase(pConnInfo));
                    }

                    vResult.Trace("UserExportDo: inserindo UserExportHist");

                    DataFieldCollection vParms = new DataFieldCollection();
                    // The lookup parameter is keyed by the history table's USRE_ID field but takes
                    // its value from pCondit, which is expected to carry USRE_ID.
                    vParms.Add(UserExportHistTd._USRE_ID, pCondit[UserExportTd._USRE_ID]);
                    vTable = Select.TableFrom(UserExportQd.qUserExportByUSRE_ID, vParms, pTransaction);

                    // When no row matches, no history is written but the update below still runs.
                    if (vTable.Rows.Count > 0)
                    {
                        vResult.Trace("Inserir na tabela UserExportHist ...");
                        DataRow vRow = vTable.Rows[0];

                        // Values come from the row as it stands before this update, so the history
                        // holds the previous state, and the current USRE_RECSTATUS becomes
                        // USREH_STATUS. vParms still holds USRE_ID from the lookup; a NULL column
                        // arrives as DBNull, whose ToString gives an empty string.
                        vParms.Add(UserExportHistTd._USRES_ID, vRow[UserExportHistTd._USRES_ID.Name].ToString());
                        vParms.Add(UserExportHistTd._USREH_STATUS, vRow[UserExportTd._USRE_RECSTATUS.Name].ToString());
                        vParms.Add(UserExportHistTd._USREH_REGDATE, vRow[UserExportTd._USRE_REGDATE.Name].ToString());
                        vParms.Add(UserExportHistTd._USREH_REGUSER, vRow[UserExportTd._USRE_REGUSER.Name].ToString());

                        // The history insert gets a fresh database from pConnInfo plus this
                        // method's transaction, and its result is attached as a child of vResult.
                        vResult.ChildOperationResults.Add(UserExportHistDo.Insert(Instance.CreateDatabase(pConnInfo), pTransaction, vParms));
                        // A local transaction is rolled back before returning here.
                        if (!vResult.IsValid)
                        {
                            if (vLocalTransaction) pTransaction.Rollback();
                            return vResult;
                        }
                    }

                    vUpdateCommand = new UpdateCommand(UserExportTd.TableName);

                    vResult.Trace("UserExportDo: Adicionando campos ao objeto de update");
                    foreach (DataField vField in pValues.Keys)
                    {
                        // Primary-key columns and those in DisableForUpdateFields are never
                        // written, whatever pValues contains.
                        if (!UserExportTd.PKFields.Contains(vField) && !UserExportTd.DisableForUpdateFields.Contains(vField))
                        {
                            vUpdateCommand.Fields.Add(vField.Name, pValues[vField], (ItemType)vField.DBType);
                        }
                    }

                    // Matching on USRE_RECSTATUS as well as USRE_ID means the row changes only
                    // while it still has the status the caller expects. The _Condition suffix
                    // keeps these parameters apart from SET values of the same columns, such as a
                    // new USRE_RECSTATUS in pValues.
                    vUpdateCommand.Condition = string.Format("WHERE {0} = <<{0}_Condition AND {1} = <<{1}_Condition ",
                        UserExportTd._USRE_ID.Name, UserExportTd._USRE_RECSTATUS.Name);

                    foreach (DataField vField in pCondit.Keys)
                    {
                        // Every pCondit entry gets the same suffix, so pCondit must hold USRE_ID
                        // and USRE_RECSTATUS to fill both placeholders; for a column X the
                        // parameter is X_Condition.
                        vUpdateCommand.Conditions.Add(vField.Name + "_Condition", pCondit[vField]);
                    }

                    vResult.Trace("UserExportDo: Executando o Update");
                    vUpdateCommand.Execute(pTransaction);

                    if (vLocalTransaction && vResult.IsValid)
                    {
                        vResult.Trace("UserExportDo: Update finalizado, executando commit");
                        pTransaction.Commit();
                    }
                }
                catch (Exception ex)
                {
                    vResult.Trace(ex.Message);
                    vResult.OperationException = new SerializableException(ex);
                    if (vLocalTransaction && null != pTransaction)
                    {
                        pTransaction.Rollback();
                    }
                }
            }
            return vResult;
        }

        /// <summary>
        /// Filters on whatever pCondit holds, one equality test per entry joined with AND; fields
        /// other than USRE_ID from pValues form the SET list.
        /// </summary>
        public static OperationResult UpdateRecStatusByUsrId(ConnectionInfo pConnInfo, Transaction pTransaction, DataFieldCollection pValues, DataFieldCollection pCondit)
        {
            bool vLocalTransaction = null == pTransaction;
            UpdateCommand vUpdateCommand;

            OperationResult vResult = new OperationResult(UserExportTd.TableName, "UserExportDo");
            vResult.Trace("Início de inativação de registro de usuário exportado.");

            if (vResult.IsValid)
            {
                try
                {
                    if (vLocalTransaction)
                    {
                        vResult.Trace("Iniciar transação local...");
                        pTransaction = new Transaction(Instance.CreateDatabase(pConnInfo));
                    }

                    vUpdateCommand = new UpdateCommand(UserExportTd.TableName);

                    vResult.Trace("Montar comando update...");
                    foreach (DataField vField in pValues.Keys)
                    {
                        if (vField != UserExportTd._USRE_ID)
                        {
                            vUpdateCommand.Fields.Add(vField.Name, pValues[vField], (ItemType)vField.DBType);
                        }
                    }

                    // Starting with 1 = 1 lets every condition be appended with a leading AND;
                    // with an empty pCondit the clause stays "WHERE 1 = 1 " and the update reaches
                    // every row of the table.
                    string vSqlWhere = "WHERE 1 = 1 ";
                    
                    foreach (DataField vField in pCondit.Keys)
                    {
                        // For a pCondit holding only a field named USR_ID the clause becomes
                        // "WHERE 1 = 1  AND USR_ID = >>USR_ID_2 "; the _2 suffix keeps condition
                        // parameters apart from SET parameters of the same column.
                        vSqlWhere += string.Format(" AND {0} = >>{1} ", vField.Name, vField.Name + "_2");
                        vUpdateCommand.Conditions.Add(vField.Name + "_2", pCondit[vField], (ItemType)vField.DBType);
                    }

                    vUpdateCommand.Condition = vSqlWhere;

                    vResult.Trace("Executar comando update...");
                    vUpdateCommand.Execute(pTransaction);
                    
                    if (vLocalTransaction && vResult.IsValid)
                    {
                        vResult.Trace("Update finalizado, executar commit...");
                        pTransaction.Commit();
                    }
                }
                catch (Exception ex)
                {
                    vResult.Trace(ex.Message);
                    vResult.Trace("Erro na inativação de registro de usuário exportado.");
                    vResult.OperationException = new SerializableException(ex);
                    if (vLocalTransaction && null != pTransaction)
                    {
                        pTransaction.Rollback();
                    }
                }
            }

            vResult.Trace("Fim de inativação de registro de usuário exportado.");
            return vResult;
        }

        /// <summary>
        /// Runs the delete query inside the caller's transaction with all pExternalUserValues
        /// entries as parameters; nothing is committed here and a failure only sets
        /// OperationException.
        /// </summary>
        public static OperationResult Delete(Transaction pTransaction, DataFieldCollection pExternalUserValues)
        {
            SqlQuery vSqlQuery;
            OperationResult vResult = new OperationResult(UserExportTd.TableName, "UserExport");
			
            try
            {
                vSqlQuery = new SqlQuery(pTransaction, UserExportQd.qDeleteUserExport);
                vSqlQuery.AddParameter(pExternalUserValues);
                vResult.Trace("ExternalUserDo: Executando o Delete");
                vSqlQuery.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                vResult.OperationException = new SerializableException(ex);
            }

            return vResult;
        }
    }
}
