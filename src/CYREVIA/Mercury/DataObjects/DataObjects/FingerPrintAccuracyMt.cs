/*
 * Reads and maintains master records, each owning detail records handled through
 * FingerPrintAccuracyDt. Queries either run a fixed statement or, in List, extend qList with one
 * filter per field the caller passes; writes go through FingerPrintAccuracyMtDo. All methods that
 * take pTransaction use the caller's transaction when given and otherwise open one, committing or
 * rolling it back by the final IsValid. Delete ties the two levels together: it lists the details,
 * marks the master inactive and then soft-deletes each detail in the same transaction.
 */
using System;

using System.Collections.Generic;

using System.Data;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.QueryDictionaries.Base;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

using CYREVIA.Framework.Security;
using CYREVIA.Framework.Security.Enums;


namespace CYREVIA.Mercury.DataObjects.DataObjects
{
    public class FingerPrintAccuracyMt
    {

        /// <summary>
        /// Returns the raw data of qToGenerateXml; a transaction opened here is closed before returning.
        /// </summary>
        public static OperationResult ReturnDataToCreateXML(ConnectionInfo pConnInfo, Transaction pTransaction)
        {
            Transaction transaction;
            SelectCommand query;
            OperationResult returnMsg = new OperationResult();
            if (pTransaction == null)
                transaction = new Transaction(Instance.CreateDatabase(pConnInfo));
            else
                transaction = pTransaction;
            try
            {
                query = new SelectCommand(FingerPrintAccuracyMtQd.qToGenerateXml);

                returnMsg.ReturnObject = query.ReturnData(transaction);
            }
            catch (Exception ex)
            {
                returnMsg.OperationException = new SerializableException(ex);
            }
            // Commit or rollback is decided after the try/catch from IsValid, not inside it as in
            // the detail classes' List methods.
            if (returnMsg.IsValid)
            {
                if (pTransaction == null)
                    transaction.Commit();
            }
            else
            {
                if (pTransaction == null)
                    transaction.Rollback();
            }

            return returnMsg;
        }

        /// <summary>
        /// Builds a filter from pValuesFields: each key appends an AND condition to qList, so qList
        /// must end in a form that accepts further AND terms, and the value is added to fieldList
        /// under the same name as its &gt;&gt; placeholder.
        /// </summary>
        public static OperationResult List(DataFieldCollection pValuesFields, ConnectionInfo pConnInfo, Transaction pTransaction)
        {

            FieldList fieldList = new FieldList();
            string strSql;
            SelectCommand query;
            Transaction transaction;
            OperationResult returnMsg = new OperationResult();
            if (pTransaction == null)
                transaction = new Transaction(Instance.CreateDatabase(pConnInfo));
            else
                transaction = pTransaction;
            try
            {
                strSql = FingerPrintAccuracyMtQd.qList;
                // The operator depends on the field type: String fields match exactly, DateTime
                // fields match on the calendar day, and any other type is matched as a substring.
                foreach (DataField df in pValuesFields.Keys)
                {

                    if (df.DBType == DataFieldType.String)
                    {
                        // Only FPAM_ID is prefixed with TableAlias; every other column name is
                        // written bare, so it must be unambiguous across the tables in qList.
                        if (df.Name == FingerPrintAccuracyMtTd._FPAM_ID.Name)
                        {
                            strSql += " AND " + FingerPrintAccuracyMtTd.TableAlias + "." + df.Name + " = " + ">>" + df.Name;
                            fieldList.Add(df.Name, pValuesFields[df]);
                        }
                        else
                        {
                            strSql += " AND " + df.Name + " = " + ">>" + df.Name;
                            fieldList.Add(df.Name, pValuesFields[df]);
                        }
                  }
                    else if (df.DBType == DataFieldType.DateTime)
                    {
                        // trunc on both sides drops the time of day, so a value of 14:05 on a
                        // given date matches any row on that date.
                        strSql += " AND trunc(" + df.Name + ") = " + " Trunc( >>" + df.Name + " ) ";
                        fieldList.Add(df.Name, pValuesFields[df]);
                    }
                    else
                    {
                        // Example: a numeric field QTY with value 12 adds QTY LIKE '%' || >>QTY ||
                        // '%' bound to "12", which also matches 112 and 120; the value is turned
                        // into an upper-case string first.
                        strSql += " AND " + df.Name + " LIKE '%' || >>" + df.Name + " || '%'";
                        fieldList.Add(df.Name, Extensions.DBToString(pValuesFields[df]).ToUpper());
                    }
                }
                // The sort names the alias FPAM literally, so qList must define that alias.
                strSql += " ORDER BY FPAM.FPAM_ID";
                query = new SelectCommand(strSql);
                query.Fields.AddRange(fieldList);
                // The query is run on a new database object from pConnInfo rather than on
                // transaction, unlike the other readers in this class.
                returnMsg.ReturnObject = query.ReturnData(Instance.CreateDatabase(pConnInfo));
            }
            catch (Exception ex)
            {
                returnMsg.OperationException = new SerializableException(ex);
            }
            if (returnMsg.IsValid)
            {
                if (pTransaction == null)
                    transaction.Commit();
            }
            else
            {
                if (pTransaction == null)
                    transaction.Rollback();
            }

            return returnMsg;
        }


        /// <summary>
        /// Binds pUserId under the name USR_ID, which qListByUserId must use as its parameter name.
        /// </summary>
        public static OperationResult ListByUserId(decimal pUserId, ConnectionInfo pConnInfo, Transaction pTransaction)
        {
            Transaction transaction;
            string strSql;
            SelectCommand query;
            OperationResult returnMsg = new OperationResult();
            if (pTransaction == null)
                transaction = new Transaction(Instance.CreateDatabase(pConnInfo));
            else
                transaction = pTransaction;

            try
            {
                strSql = FingerPrintAccuracyMtQd.qListByUserId;
                query = new SelectCommand(strSql);
                query.Fields.Add("USR_ID", pUserId);
                returnMsg.ReturnObject = query.ReturnData(transaction);
            }
            catch (Exception ex)
            {
                returnMsg.OperationException = new SerializableException(ex);
            }
            if (returnMsg.IsValid)
            {
                if (pTransaction == null)
                    transaction.Commit();
            }
            else
            {
                if (pTransaction == null)
                    transaction.Rollback();
            }

            return returnMsg;
        }

        /// <summary>
        /// Single-table update through FingerPrintAccuracyMtDo; with an owned transaction a success
        /// commits and adds the UpdateSucessfuly message, a failure rolls back.
        /// </summary>
        public static OperationResult Update(DataFieldCollection pFingerPrintAccMtValues, ConnectionInfo pConnInfo, Transaction pTransaction)
        {
            Transaction transaction;
            OperationResult returnMsg = new OperationResult();
            if (pTransaction == null)
                transaction = new Transaction(Instance.CreateDatabase(pConnInfo));
            else
                transaction = pTransaction;


            returnMsg = FingerPrintAccuracyMtDo.Update(transaction, pFingerPrintAccMtValues);
            if (returnMsg.IsValid)
            {
                if (pTransaction == null)
                    transaction.Commit();
                returnMsg.AddOperationMessage("UpdateSucessfuly");
            }
            else
            {
                if (pTransaction == null)
                    transaction.Rollback();
            }

            return returnMsg;
        }
        /// <summary>
        /// Same pattern as Update around the Do insert; the Do result, including its ReturnObject,
        /// is returned with only the success message added.
        /// </summary>
        public static OperationResult Insert(DataFieldCollection pFingerPrintAccuracyMt, ConnectionInfo pConnInfo, Transaction pTransaction)
        {
            Transaction transaction;
            OperationResult returnMsg = new OperationResult();
            if (pTransaction == null)
                transaction = new Transaction(Instance.CreateDatabase(pConnInfo));
            else
                transaction = pTransaction;


            returnMsg = FingerPrintAccuracyMtDo.Insert(pFingerPrintAccuracyMt, transaction, pConnInfo);

            if (returnMsg.IsValid)
            {
                if (pTransaction == null)
                    transaction.Commit();
                returnMsg.AddOperationMessage("InsertSucessfuly");
            }
            else
            {
                if (pTransaction == null)
                    transaction.Rollback();
            }

            return returnMsg;
        }

        /// <summary>
        /// Soft-deletes a master and its details in one transaction: Fields first holds only
        /// FPAM_ID to list the details, then gains FPAM_STATUS "I" for the master update, so both
        /// calls share the key.
        /// </summary>
        public static OperationResult Delete(decimal pFPAM_ID, ConnectionInfo pConnInfo, Transaction pTransaction)
        {
            Transaction transaction;
            OperationResult returnMsg = new OperationResult();
            DataFieldCollection Fields = new DataFieldCollection();
            DataTable dtDt = new DataTable() ;
      
            if (pTransaction == null)
                transaction = new Transaction(Instance.CreateDatabase(pConnInfo));
            else
                transaction = pTransaction;

            Fields.Add(FingerPrintAccuracyMtTd._FPAM_ID, pFPAM_ID);

            // Passing transaction makes List skip its own commit and rollback, so the listing
            // joins this unit of work.
            returnMsg = FingerPrintAccuracyDt.List(Fields, pConnInfo, transaction);

            // If listing fails, no details are touched and the master update does not run,
            // so that error is returned.
            if (returnMsg.IsValid)
            {
                dtDt = (DataTable) returnMsg.ReturnObject;

            Fields.Add(FingerPrintAccuracyMtTd._FPAM_STATUS, "I");
            returnMsg = FingerPrintAccuracyMtDo.Update(transaction, Fields);
            }
            
            if (returnMsg.IsValid)
            {
                // Details are deleted after the master is marked inactive; each
                // FingerPrintAccuracyDt.Delete gets the shared transaction, and the loop stops at
                // the first failure, so with three details a failure on the second leaves the
                // third untouched and an owned transaction is rolled back.
                if (dtDt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dtDt.Rows)
                    {

                    returnMsg = FingerPrintAccuracyDt.Delete(Extensions.DBToDecimal(dr[FingerPrintAccuracyDtTd._FPAD_ID.Name]), pConnInfo, transaction);
                    if (!returnMsg.IsValid)
                    break;
                    } 
                }
            }
            if (returnMsg.IsValid)
            {
                if (pTransaction == null)
                    transaction.Commit();
                returnMsg.AddOperationMessage("DeleteSucessfuly");

            }
            else
            {
                if (pTransaction == null)
                    transaction.Rollback();
            }

            return returnMsg;
        }

        public static OperationResult VerifyPermissionToUser(decimal pFingerMtId, int pSystemUserId)
        {
            OperationResult returnMsg = new OperationResult();
            int COD_Modulo_Funcao = 899;
            Framework.Security.RestrictionSet restrictionList = new Framework.Security.RestrictionSet(pSystemUserId, COD_Modulo_Funcao, RestrictionType.COMPANY);
            if (restrictionList.RestrictionListItems.Length > 0)
            {
            }
            return returnMsg;
        }
        /// <summary>
        /// Returns true only when FingerPrintAccuracyMtDo.VerifyExistPermission succeeds and its
        /// ReturnObject converts to a count above zero; for example 3 gives true, 0 gives false,
        /// and a failed check also gives false with its error discarded.
        /// </summary>
        public static bool VerifyShowPermission(decimal pFingerMtId, ConnectionInfo pConnInfo)
        {
            OperationResult returnMsg = new OperationResult();
            bool showExclusively = false;
            returnMsg = FingerPrintAccuracyMtDo.VerifyExistPermission(pFingerMtId, pConnInfo);
            if (returnMsg.IsValid)
            {
                decimal existRecords = Extensions.DBToDecimal(returnMsg.ReturnObject);
                if (existRecords > 0)
                    showExclusively = true;
                else
                    showExclusively = false;
            }
            return showExclusively;
        }
  }
}
