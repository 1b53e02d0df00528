/*
 * Static access to the APPSXVALIDATORACTIONS link table, which joins ISS_ID, APP_ID and VA_ID. It
 * lists rows by BIN id, inserts, reads a single VA id, lists by any fields and deletes by the full
 * three-column key. Insert, GetValidatorActionByBINID and List take an optional transaction. When
 * it is null they open their own and commit it themselves; otherwise the caller owns the commit
 * and the rollback. Delete always needs the caller's transaction and never commits.
 */
using System;
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.QueryDictionaries.Base;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.DataObjects.DataObjectsDo;
using System.Data;


namespace CYREVIA.Mercury.DataObjects.DataObjects
{
    public class ApplicationsXValidatorActions
    {

        /// <summary>
        /// The paged variant runs qListByBinId through a SelectCommand and returns a Data object
        /// limited by pPage and pRowCount, not a DataTable.
        /// </summary>
        public static OperationResult ListApplicationByBinId(decimal pBinId, ConnectionInfo pConnInfo, int pPage, int pRowCount)
        {
            Data vData;
            DataBase vDataBase;
            SelectCommand vSelectCommand;
            OperationResult vResult = new OperationResult();
            try
            {
                vDataBase = Instance.CreateDatabase(pConnInfo);
                vSelectCommand = new SelectCommand(vDataBase, ApplicationsXValidatorActionsQd.qListByBinId);

                vSelectCommand.Fields.Add("VA_BINID", pBinId);

                vData = vSelectCommand.ReturnData(vDataBase, pPage, pRowCount);
                vResult.ReturnObject = vData;
            }
            catch (Exception ex)
            {

                vResult.OperationException = new SerializableException(ex);
            }

            return vResult;
        }

        /// <summary>
        /// Runs the same query with no paging through SqlQuery and returns the whole DataTable, so
        /// callers must know which overload produced ReturnObject.
        /// </summary>
        public static OperationResult ListApplicationByBinId(decimal pBinId, ConnectionInfo pConnInfo)
        {

            DataTable data;
            DataBase vDataBase;
            SqlQuery vSqlQuery;
            OperationResult vResult = new OperationResult();
            try
            {
                vDataBase = Instance.CreateDatabase(pConnInfo);
                vSqlQuery = new SqlQuery(vDataBase, ApplicationsXValidatorActionsQd.qListByBinId);
                vSqlQuery.AddParameter("VA_BINID", pBinId);
                data = vSqlQuery.ExecuteDataTable();
                vResult.ReturnObject = data;
            }
            catch (Exception ex)
            {

                vResult.OperationException = new SerializableException(ex);
            }

            return vResult;
        }

        /// <summary>
        /// Errors come back as an error message string on the result, not as an OperationException
        /// as in the other methods here. Callers must look for messages.
        /// </summary>
        public static OperationResult Insert(decimal pISS_ID, decimal pAPP_ID, decimal pVA_ID, ConnectionInfo pConnInfo, Transaction pTransaction)
        {
            Transaction vTransaction;
            if (pTransaction == null)
                vTransaction = new Transaction(Instance.CreateDatabase(pConnInfo));
            else
                vTransaction = pTransaction;

            // The table name is a literal here, while the column names come from
            // ApplicationXValidatorActionTd.
            InsertCommand vInsertCommand = new InsertCommand("APPSXVALIDATORACTIONS");
            OperationResult vErrMessage = new OperationResult();
            try
            {
                //Preenchendo os campos da tabela
                vInsertCommand.Fields.Add(ApplicationXValidatorActionTd._ISS_ID.Name, pISS_ID);
                vInsertCommand.Fields.Add(ApplicationXValidatorActionTd._APP_ID.Name, pAPP_ID);
                vInsertCommand.Fields.Add(ApplicationXValidatorActionTd._VA_ID.Name, pVA_ID);
                vInsertCommand.Execute(vTransaction);
                // Commit only a transaction this method opened; a caller's transaction stays open
                // so later steps can join the same unit of work.
                if (pTransaction == null)
                    vTransaction.Commit();
            }
            catch (Exception ex)
            {
                // A caller-supplied transaction is not rolled back here; the caller decides
                // whether the whole unit fails.
                if (pTransaction == null)
                    vTransaction.Rollback();
                vErrMessage.AddErrorMessage(ex.Message);
            }
            return vErrMessage;
        }

        /// <summary>
        /// Returns 0 on any exception, so a caller cannot tell a failed query from a stored value
        /// of 0.
        /// </summary>
        public static decimal GetValidatorActionByBINID(decimal pBinId, ConnectionInfo pConnInfo, Transaction pTransaction)
        {
            decimal ret;
            SqlQuery vSqlQuery;
            Transaction vTransaction;
            if (pTransaction == null)
                vTransaction = new Transaction(Instance.CreateDatabase(pConnInfo));
            else
                vTransaction = pTransaction;

            try
            {
                vSqlQuery = new SqlQuery(vTransaction, ApplicationsXValidatorActionsQd.qGetVA_IDByBinId);
                vSqlQuery.AddParameter("VA_BINID", pBinId);
                // The single scalar from qGetVA_IDByBinId goes through the DBToDecimal extension
                // before it is returned.
                ret = vSqlQuery.ExecuteScalar().DBToDecimal();
                if (pTransaction == null)
                    vTransaction.Commit();
            }
            catch (Exception)
            {
                ret = 0;
            }
            return ret;
        }


        /// <summary>
        /// Lista os dados no APPSXVALIDATORACTIONS
        /// </summary>
        /// <param name="pValuesFields"></param>
        /// <param name="pConnInfo"></param>
        /// <param name="pTransaction"></param>
        /// <returns></returns>
        public static OperationResult List(DataFieldCollection pValuesFields, ConnectionInfo pConnInfo, Transaction pTransaction)
        {
            DataTable vResult;
            SqlQuery vSqlQuery;
            Transaction vTransaction;
            OperationResult vReturn = new OperationResult();

            if (pTransaction == null)
                vTransaction = new Transaction(Instance.CreateDatabase(pConnInfo));
            else
                vTransaction = pTransaction;
            try
            {
                vSqlQuery = new SqlQuery(vTransaction, ApplicationsXValidatorActionsQd.qList);
                // Every entry in pValuesFields becomes a query parameter, so its keys must match
                // the parameter names qList uses.
                vSqlQuery.AddParameter(pValuesFields);
                vResult = vSqlQuery.ExecuteDataTable();
                vReturn.ReturnObject = vResult;
                if (pTransaction == null)
                    vTransaction.Commit();
            }
            catch (Exception ex)
            {
                if (pTransaction == null)
                    vTransaction.Rollback();
                vReturn.OperationException = new SerializableException(ex);
            }
            return vReturn;
        }




        /// <summary>
        /// Deletes the rows that match all three key values, inside the caller's transaction.
        /// Nothing is committed here, and pTransaction must not be null.
        /// </summary>
        public static OperationResult Delete(Transaction pTransaction, DataFieldCollection pValuesFields)
        {

            SqlQuery vSqlQuery;

            OperationResult vResult = new OperationResult(ApplicationXValidatorActionTd.TableName, "APPSXVALIDATORACTIONS");

            try
            {
                // Parameters are written as >>NAME, and the three AddParameter calls below bind
                // them by the same names.
                vSqlQuery = new SqlQuery(pTransaction, @"
                                                      DELETE 
                                                        FROM APPSXVALIDATORACTIONS
                                                       WHERE APP_ID = >>APP_ID
                                                         AND ISS_ID = >>ISS_ID
                                                         AND VA_ID  = >>VA_ID
                                                      ");

                // All three keys are read from pValuesFields and passed as strings, so the
                // collection must carry APP_ID, ISS_ID and VA_ID.
                vSqlQuery.AddParameter(ApplicationXValidatorActionTd._APP_ID.Name, pValuesFields[ApplicationXValidatorActionTd._APP_ID].ToString());
                vSqlQuery.AddParameter(ApplicationXValidatorActionTd._ISS_ID.Name, pValuesFields[ApplicationXValidatorActionTd._ISS_ID].ToString());
                vSqlQuery.AddParameter(ApplicationXValidatorActionTd._VA_ID.Name, pValuesFields[ApplicationXValidatorActionTd._VA_ID].ToString());

                vResult.Trace("PosDeviceDo: Executando o Delete");
                vSqlQuery.ExecuteNonQuery();
            }
            catch (Exception pException)
            {
                vResult.OperationException = new SerializableException(pException);
            }

            return vResult;
        }

    }
}
