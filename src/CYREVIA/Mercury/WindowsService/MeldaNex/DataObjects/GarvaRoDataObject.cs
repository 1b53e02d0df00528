/*
 * Reads users due for export and records an export batch for them. UserBr builds and runs the user
 * query, choosing its text and filling its placeholders from system parameters. It leaves the
 * value of the first EXTRECORDCARD_DESIGN entry in the shared static lCD_ID.
 * UserExportBr.CreateUserExportBatch takes a user table and creates a batch row. For each distinct
 * USR_ID it writes a UserExport record and updates the Users row, then stores on the batch how
 * many records got status id 1. Exceptions caught inside these methods are returned as
 * OperationException on the OperationResult.
 */
using System;
using System.Collections.Generic;
using System.Data;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;

namespace CYREVIA.Mercury.WindowsService.MeldaNex.DataObjects
{
    public static class UserBr
    {
        /// <summary>
        /// Set by ReturnUserToExport to the text after "=" in the first EXTRECORDCARD_DESIGN entry.
        /// As a public static field, it keeps the value from the latest call and is shared by all
        /// callers and threads.
        /// </summary>
        public static string lCD_ID = string.Empty;

        /// <summary>
        /// Returns in ReturnObject a DataTable from the user export query, capped by pMaxQtyExport
        /// and optionally narrowed by pFilterUser. Three system parameters are read under
        /// pGarvaRoApp to shape the query before it runs.
        /// </summary>
        public static OperationResult ReturnUserToExport(string pGarvaRoApp, ConnectionInfo pConnectionInfo, int pMaxQtyExport, string pFilterUser)
        {
            OperationResult lOperationResult = new OperationResult();
            DataFieldCollection lDataFieldCollection = new DataFieldCollection();

            try
            {
                string lqUserExportListByUsrId = "";
                string lEXTUSER_CPFCONTROL = "";
                string lEXPORTUSER_QTYDAYS = "";
                DataBase lDataBase = Instance.CreateDatabase(pConnectionInfo);

                lEXTUSER_CPFCONTROL = Select.SystemParameter(pGarvaRoApp, "EXTUSER_CPFCONTROL", pConnectionInfo).ReturnObject.ToString();

                // Only the exact string "1" selects the query with CPF. Any other value, including
                // "1 " or "true", selects the query without it.
                if ((lEXTUSER_CPFCONTROL == "1")) lqUserExportListByUsrId = Mercury.DataObjects.QueryDictionaries.UserQd.qUserExportListWithCPF;
                else lqUserExportListByUsrId = Mercury.DataObjects.QueryDictionaries.UserQd.qUserExportListWithoutCPF;

		        lEXPORTUSER_QTYDAYS = Select.SystemParameter(pGarvaRoApp, "EXPORTUSER_QTYDAYS", pConnectionInfo).ReturnObject.ToString();
                
                string lSYSD_VALUE;
                string[] lSYSD_VALUE_Q, lSYSD_VALUE_Q2;
                string lFIELDS = string.Empty;
                
                lSYSD_VALUE = Select.SystemParameter(pGarvaRoApp, "EXTRECORDCARD_DESIGN", pConnectionInfo).ReturnObject.ToString();
                
                // The value is parsed as comma-separated name=value pairs, so "A=1,B=2" gives
                // lFIELDS "A,B" and lCD_ID "1". Only the first pair needs "=", and a later entry
                // without one is taken whole as a name. An empty value, or a first entry without
                // "=", makes GetValue(1) throw, and the method returns with that exception and no
                // table.
                try
                {
                    lSYSD_VALUE_Q = lSYSD_VALUE.Split(new char[] { ',' });
                    for (int i = 0; (i < lSYSD_VALUE_Q.Length); i++)
                    {
                        lSYSD_VALUE_Q2 = lSYSD_VALUE_Q.GetValue(i).ToString().Split(new char[] { '=' });
                        lFIELDS = lFIELDS + lSYSD_VALUE_Q2.GetValue(0).ToString() + ",";
                        if ((i == 0)) lCD_ID = lSYSD_VALUE_Q2.GetValue(1).ToString() ;
                      
                    }
                    // Drops the comma appended after the last name.
                    lFIELDS = lFIELDS.Substring(0, lFIELDS.Length - 1);
                }
                catch (Exception ex)
                {
                    lOperationResult.OperationException = new SerializableException(ex);
                    return lOperationResult;
                }
                // These are plain text substitutions into the SQL: ">>CD_ID" becomes the name list
                // and ">>ROWNUM" the number, such as 500. pFilterUser replaces the literal "AND 1
                // = 1" as raw SQL text. When pFilterUser is null or empty, that literal stays and
                // filters nothing.
                lqUserExportListByUsrId = lqUserExportListByUsrId.Replace(">>CD_ID", lFIELDS);
                lqUserExportListByUsrId = lqUserExportListByUsrId.Replace(">>ROWNUM", pMaxQtyExport.ToString());
                if (!String.IsNullOrEmpty(pFilterUser)) lqUserExportListByUsrId = lqUserExportListByUsrId.Replace("AND 1 = 1", pFilterUser);
                
                SqlQuery lSqlQuery = new SqlQuery(lDataBase, lqUserExportListByUsrId);

                decimal teste = new decimal(0);
		        // EXPORTUSER_QTYDAYS sets USR_USERDATE: "30" gives the current time minus 30 days.
		        // A value that does not parse as a decimal in the current culture gives
		        // DateTime.MinValue.
		        if ((decimal.TryParse(lEXPORTUSER_QTYDAYS, out teste)))
                    lSqlQuery.AddParameter("USR_USERDATE", DateTime.Now.AddDays((double)teste * -1));
                else lSqlQuery.AddParameter("USR_USERDATE", DateTime.MinValue);
            
                DataTable lDataTable = lSqlQuery.ExecuteDataTable();
                
                lOperationResult.ReturnObject = lDataTable;
            }
            catch (Exception ex)
            {
                lOperationResult.OperationException = new SerializableException(ex);
            }

            return lOperationResult;
        }
        /// <summary>
        /// Runs the offline user query with "&gt;&gt;USR_ID" replaced by pFilterUser as raw SQL
        /// text; no system parameter is read here. If pFilterUser is null, String.Replace removes
        /// the placeholder.
        /// </summary>
        public static OperationResult ReturnUserToExportOffLine(string pGarvaRoApp, ConnectionInfo pConnectionInfo, int pMaxQtyExport, string pFilterUser)
        {
            OperationResult lOperationResult = new OperationResult();
            DataFieldCollection lDataFieldCollection = new DataFieldCollection();

            try
            {
                string lqUserExportListByUsrId = "";
                string lEXPORTUSER_QTYDAYS = "";

                DataBase lDataBase = Instance.CreateDatabase(pConnectionInfo);

                lqUserExportListByUsrId = Mercury.DataObjects.QueryDictionaries.UserQd.qUserExportListWithoutCPFOffLine;              
                lqUserExportListByUsrId = lqUserExportListByUsrId.Replace(">>USR_ID", pFilterUser);

                SqlQuery lSqlQuery = new SqlQuery(lDataBase, lqUserExportListByUsrId);

                DataTable lDataTable = lSqlQuery.ExecuteDataTable();

                lOperationResult.ReturnObject = lDataTable;
            }
            catch (Exception ex)
            {
                lOperationResult.OperationException = new SerializableException(ex);
            }

            return lOperationResult;
        }        
    }

    public static class UserExportBr
    {
        /// <summary>
        /// Creates one UserExportBatch row. For each distinct USR_ID in pDtUser, it inactivates
        /// that user's active UserExport records, inserts a new active one tied to the batch, and
        /// stamps the Users row. Finally it writes the count of records given status id 1 into
        /// USREB_REGQTY. pUserExportList is replaced with a new list of the USR_IDs handled.
        /// pCPFList is not cleared, so CPFs the caller already put there count as taken.
        /// </summary>
        public static OperationResult CreateUserExportBatch(DateTime pDtStartProcess, DataTable pDtUser, string pSystemUser, ConnectionInfo pConnectionInfo, Transaction pTransaction, int pLogLevel, ref List<string> pCPFList, ref List<string> pUserExportList)
        {
            OperationResult lOperationResult = new OperationResult(pLogLevel);
            DataFieldCollection lDataFieldCollection = null;
            DataFieldCollection lDataFieldCollectionCondition = null;
            DataTable lDataTable = null;
            string lFilter = string.Empty;

            decimal lUsrEbId = new decimal();
            decimal lRegQty = new decimal();

            DataRow[] lDataRows = null;

            Transaction lTransaction = null;

            lDataFieldCollection = new DataFieldCollection();

            lOperationResult.Trace("Início criação de lote de exportação.");

            try
            {
                pUserExportList = new List<string>();

                // The batch row is created and committed in its own transaction, so it remains
                // even when every user later fails.
                lTransaction = new Transaction(Mercury.DataObjects.Instance.CreateDatabase(pConnectionInfo));

                lDataFieldCollection.Add(Mercury.DataObjects.TableDefinitions.UserExportBatchTd._USREB_DATE, pDtStartProcess);
                lDataFieldCollection.Add(Mercury.DataObjects.TableDefinitions.UserExportBatchTd._USREB_REGQTY, 0);

                lOperationResult.ChildOperationResults.Add(UserExportBatchDo.Insert(Mercury.DataObjects.Instance.CreateDatabase(pConnectionInfo), lTransaction, lDataFieldCollection));
                // An invalid insert result makes the method return before any user is handled.
                if (!lOperationResult.IsValid) { lTransaction.Rollback(); return lOperationResult; }
                lTransaction.Commit();
            }
            catch (Exception lException)
            {
                if (lTransaction != null) lTransaction.Rollback();

                lOperationResult.Trace(0, "Erro na criação do lote de exportação.", "USEREXPORT");
                lOperationResult.OperationException = new SerializableException(lException);

                return lOperationResult;
            }

            // The batch id is read from the first child result, the batch insert added above. That
            // result must be a boxed decimal for this cast to succeed.
            lUsrEbId = (decimal)lOperationResult.ChildOperationResults[0].ReturnObject;

            lOperationResult.Trace("Lote de exportação de usuário criado: " + lUsrEbId.ToString() + ".");

            foreach (DataRow lDataRow in pDtUser.Rows)
            {
                try
                {
                    // A USR_ID already in pUserExportList skips the row, so an id repeated in
                    // pDtUser is exported once, from its first row. The Select expression inserts
                    // the id unquoted, so it suits numeric ids. If Select finds nothing, the row
                    // is still processed and only the list entry is left out.
                    if (!pUserExportList.Contains(lDataRow[Mercury.DataObjects.TableDefinitions.UserExportTd._USR_ID.Name].ToString()))
                    {
                        DataRow[] rowsToUpdate = pDtUser.Select(Mercury.DataObjects.TableDefinitions.UserTd._USR_ID.Name + " = " + lDataRow[Mercury.DataObjects.TableDefinitions.UserExportTd._USR_ID.Name].ToString());
                        if (rowsToUpdate.Length > 0)
                        {
                            pUserExportList.Add(lDataRow[Mercury.DataObjects.TableDefinitions.UserExportTd._USR_ID.Name].ToString());
                        }
                    }
                    else continue;

                    // A new lTransaction is opened for each user and committed at the end of its
                    // row. The writes for the row are passed the caller's pTransaction.
                    lTransaction = new Transaction(Mercury.DataObjects.Instance.CreateDatabase(pConnectionInfo));

                    lOperationResult.Trace("Início de exportação do usuário USR_ID = " + lDataRow[Mercury.DataObjects.TableDefinitions.UserExportTd._USR_ID.Name]);
                    
                    #region Inativar registro de exportação do usuário que está sendo exportado
                    lOperationResult.Trace("Inativar registro de exportação do usuário que está sendo exportado...");

                    lDataFieldCollection = new DataFieldCollection();
                    lDataFieldCollectionCondition = new DataFieldCollection();

                    // Every UserExport record of this user with status "A" is set to "I" before
                    // the new record is inserted with "A".
                    lDataFieldCollection.Add(Mercury.DataObjects.TableDefinitions.UserExportTd._USRE_RECSTATUS, "I");

                    lDataFieldCollectionCondition.Add(Mercury.DataObjects.TableDefinitions.UserExportTd._USR_ID, lDataRow[Mercury.DataObjects.TableDefinitions.UserExportTd._USR_ID.Name]);
                    lDataFieldCollectionCondition.Add(Mercury.DataObjects.TableDefinitions.UserExportTd._USRE_RECSTATUS, "A");

                    lOperationResult.ChildOperationResults.Add(UserExportDo.UpdateRecStatusByUsrId(pConnectionInfo, pTransaction, lDataFieldCollection, lDataFieldCollectionCondition));
                    #endregion

                    lOperationResult.Trace("Inserir registro na tabela UserExport...");

                    lDataFieldCollection = new DataFieldCollection();

                    lDataFieldCollection.Add(Mercury.DataObjects.TableDefinitions.UserExportTd._USR_ID, lDataRow[Mercury.DataObjects.TableDefinitions.UserTd._USR_ID.Name]);
                    lDataFieldCollection.Add(Mercury.DataObjects.TableDefinitions.UserExportTd._USREB_ID, lUsrEbId);
                    lDataFieldCollection.Add(Mercury.DataObjects.TableDefinitions.UserExportTd._USRE_EXPORTDATE, pDtStartProcess);
                    // USRES_ID is 1 only when the row's USRE_RECSTATUS is empty and its CPF is
                    // empty or not yet in pCPFList; otherwise it is 4. Null columns count as
                    // empty, because DBNull.ToString returns an empty string. Only status 1 raises
                    // lRegQty, and a non-empty CPF that gets 1 is added to pCPFList. For example,
                    // two rows with CPF "123" and empty status get 1, then 4, while rows with no
                    // CPF can all get 1.
                    if (!pCPFList.Contains(lDataRow[Mercury.DataObjects.TableDefinitions.UserTd._USRDOC_DOCNUMBER_CPF.Name].ToString()) || string.IsNullOrEmpty(lDataRow[Mercury.DataObjects.TableDefinitions.UserTd._USRDOC_DOCNUMBER_CPF.Name].ToString()))
                    {
                        if (!string.IsNullOrEmpty(lDataRow[Mercury.DataObjects.TableDefinitions.UserTd._USRDOC_DOCNUMBER_CPF.Name].ToString()) && string.IsNullOrEmpty(lDataRow[Mercury.DataObjects.TableDefinitions.UserExportTd._USRE_RECSTATUS.Name].ToString()))
                        {
                            lDataFieldCollection.Add(Mercury.DataObjects.TableDefinitions.UserExportTd._USRES_ID, (decimal)1);
                            pCPFList.Add(lDataRow[Mercury.DataObjects.TableDefinitions.UserTd._USRDOC_DOCNUMBER_CPF.Name].ToString());
                            lRegQty ++;
                        }
                        else if (string.IsNullOrEmpty(lDataRow[Mercury.DataObjects.TableDefinitions.UserTd._USRDOC_DOCNUMBER_CPF.Name].ToString()) && string.IsNullOrEmpty(lDataRow[Mercury.DataObjects.TableDefinitions.UserExportTd._USRE_RECSTATUS.Name].ToString()))
                        {
                            lDataFieldCollection.Add(Mercury.DataObjects.TableDefinitions.UserExportTd._USRES_ID, (decimal)1);
                            lRegQty ++;
                        }
                        else
                        {
                            lDataFieldCollection.Add(Mercury.DataObjects.TableDefinitions.UserExportTd._USRES_ID, (decimal)4);
                        }
                    }
                    else { lDataFieldCollection.Add(Mercury.DataObjects.TableDefinitions.UserExportTd._USRES_ID, (decimal)4); }

                    lDataFieldCollection.Add(Mercury.DataObjects.TableDefinitions.UserExportTd._USRE_RECSTATUS, "A");

                    // Optional columns are copied only when their text is non-empty, so null
                    // values are left out of the insert.
                    if (!string.IsNullOrEmpty(lDataRow[Mercury.DataObjects.TableDefinitions.UserTd._USR_NAME.Name].ToString())) lDataFieldCollection.Add(Mercury.DataObjects.TableDefinitions.UserExportTd._USRE_NAME, lDataRow[Mercury.DataObjects.TableDefinitions.UserTd._USR_NAME.Name]);
                    if (!string.IsNullOrEmpty(lDataRow[Mercury.DataObjects.TableDefinitions.UserTd._USR_BIRTHDATE.Name].ToString())) lDataFieldCollection.Add(Mercury.DataObjects.TableDefinitions.UserExportTd._USRE_BIRTHDATE, lDataRow[Mercury.DataObjects.TableDefinitions.UserTd._USR_BIRTHDATE.Name]);
                    if (!string.IsNullOrEmpty(lDataRow[Mercury.DataObjects.TableDefinitions.UserTd._USR_NAMEMOTHER.Name].ToString())) lDataFieldCollection.Add(Mercury.DataObjects.TableDefinitions.UserExportTd._USRE_NAMEMOTHER, lDataRow[Mercury.DataObjects.TableDefinitions.UserTd._USR_NAMEMOTHER.Name]);
                    if (!string.IsNullOrEmpty(lDataRow[Mercury.DataObjects.TableDefinitions.UserTd._USRDOC_DOCNUMBER_CPF.Name].ToString())) lDataFieldCollection.Add(Mercury.DataObjects.TableDefinitions.UserExportTd._USRE_DOCNUMBER_CPF, lDataRow[Mercury.DataObjects.TableDefinitions.UserTd._USRDOC_DOCNUMBER_CPF.Name]);
                    if (!string.IsNullOrEmpty(lDataRow[Mercury.DataObjects.TableDefinitions.UserTd._USRDOC_DOCNUMBER_RG.Name].ToString())) lDataFieldCollection.Add(Mercury.DataObjects.TableDefinitions.UserExportTd._USRE_DOCNUMBER_RG, lDataRow[Mercury.DataObjects.TableDefinitions.UserTd._USRDOC_DOCNUMBER_RG.Name]);

                    // The batch, every UserExport record and every Users update share the single
                    // pDtStartProcess timestamp.
                    lDataFieldCollection.Add(Mercury.DataObjects.TableDefinitions.UserExportTd._USRE_REGDATE, pDtStartProcess);
                    lDataFieldCollection.Add(Mercury.DataObjects.TableDefinitions.UserExportTd._USRE_REGUSER, pSystemUser);

                    lOperationResult.ChildOperationResults.Add(UserExportDo.Insert(Mercury.DataObjects.Instance.CreateDatabase(pConnectionInfo), pTransaction, lDataFieldCollection));
                    // On an invalid result the method returns at once. Remaining rows are skipped
                    // and the USREB_REGQTY update below does not run, so the batch keeps 0.
                    if (!lOperationResult.IsValid) return lOperationResult;

                    lOperationResult.Trace("Atualizar registro na tabela Users...");

                    lDataFieldCollection = new DataFieldCollection();

                    // USR_ID goes in the same collection as the new values; no separate condition
                    // collection is passed to UserDo.Update.
                    lDataFieldCollection.Add(Mercury.DataObjects.TableDefinitions.UserTd._USR_ID, lDataRow[Mercury.DataObjects.TableDefinitions.UserTd._USR_ID.Name]);                    
                    lDataFieldCollection.Add(Mercury.DataObjects.TableDefinitions.UserTd._USR_REGDATE, pDtStartProcess);
                    lDataFieldCollection.Add(Mercury.DataObjects.TableDefinitions.UserTd._USR_REGUSER, pSystemUser);
                    lDataFieldCollection.Add(Mercury.DataObjects.TableDefinitions.UserTd._USR_EXPORTDATE, pDtStartProcess);
                    
                    lOperationResult.ChildOperationResults.Add(UserDo.Update(lDataFieldCollection, Mercury.DataObjects.Instance.CreateDatabase(pConnectionInfo), pTransaction));
                    if (!lOperationResult.IsValid) return lOperationResult;

                    // The batch id is set as ReturnObject only after a user is written, so with an
                    // empty pDtUser this method does not set it.
                    lOperationResult.ReturnObject = lUsrEbId;

                    lOperationResult.Trace("Fim de exportação do usuário USR_ID = " + lDataRow[Mercury.DataObjects.TableDefinitions.UserExportTd._USR_ID.Name] + ".");

                    lTransaction.Commit();
                }
                catch (Exception lException)
                {
                    // An exception rolls back lTransaction, records the error and leaves the loop.
                    // Unlike an invalid result, this still lets the count reached so far be
                    // written below.
                    if (lTransaction != null) lTransaction.Rollback();

                    lOperationResult.Trace(0, "Erro na exportação do usuário USR_ID = " + lDataRow[Mercury.DataObjects.TableDefinitions.UserExportTd._USR_ID.Name] + ".", "USEREXPORT");
                    lOperationResult.OperationException = new SerializableException(lException);

                    break;
                }
            }

            // Stores lRegQty on the batch row in a separate transaction. A failure here rolls back
            // and returns with the exception.
            try
            {
                lOperationResult.Trace(5, "Início da atualizacao do campo USREB_REGQTY na tabela UserExportBatch.", "USEREXPORT");

                lTransaction = new Transaction(Mercury.DataObjects.Instance.CreateDatabase(pConnectionInfo));

                lDataFieldCollection = new DataFieldCollection();
                lDataFieldCollectionCondition = new DataFieldCollection();

                lDataFieldCollection.Add(Mercury.DataObjects.TableDefinitions.UserExportBatchTd._USREB_REGQTY, lRegQty);
                lDataFieldCollectionCondition.Add(Mercury.DataObjects.TableDefinitions.UserExportBatchTd._USREB_ID, lUsrEbId);

                lOperationResult.ChildOperationResults.Add(UserExportBatchDo.Update(pConnectionInfo, lTransaction, lDataFieldCollection, lDataFieldCollectionCondition));

                lTransaction.Commit();

                lOperationResult.Trace("Fim da atualizacao do campo USREB_REGQTY na tabela UserExportBatch.");
            }
            catch (Exception lException)
            {
                if (lTransaction != null) lTransaction.Rollback();
                                
                lOperationResult.Trace(0, "Erro no processamento da atualizacao do campo USREB_REGQTY na tabela UserExportBatch.", "USEREXPORT");
                lOperationResult.OperationException = new SerializableException(lException);

                return lOperationResult;
            }

            lOperationResult.Trace(5, "Fim criação de lote de exportação.", "USEREXPORT");

            return lOperationResult;
        }

        /// <summary>
        /// Runs qUserExportById with pUsrId as the USR_ID parameter. It returns the DataTable in
        /// ReturnObject, or the caught exception in OperationException.
        /// </summary>
        public static OperationResult ReturnUserExportByUsrId(decimal pUsrId, ConnectionInfo pConnectionInfo)
        {
            DataTable lDataReturn;
            DataBase lDataBase;
            OperationResult lOperationResult = new OperationResult();
            string lqUserExportByUsrId = "";
            DataFieldCollection lDataFieldCollection = new DataFieldCollection();

            try
            {
                lDataBase = Mercury.DataObjects.Instance.CreateDatabase(pConnectionInfo);

                lqUserExportByUsrId = Mercury.DataObjects.QueryDictionaries.UserExportQd.qUserExportById;

                SqlQuery lSqlQuery = new SqlQuery(lDataBase, lqUserExportByUsrId);
                lSqlQuery.AddParameter("USR_ID", pUsrId);

                lDataReturn = lSqlQuery.ExecuteDataTable();

                lOperationResult.ReturnObject = lDataReturn;

            }
            catch (Exception ex)
            {
                lOperationResult.OperationException = new SerializableException(ex);

            }

            return lOperationResult;
        }        
    }
}
