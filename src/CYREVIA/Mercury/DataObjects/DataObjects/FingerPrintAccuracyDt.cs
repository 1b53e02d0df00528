/*
 * Reads and maintains a detail record together with its user-type and condition child rows,
 * handing each table write to the matching Do class. Every method takes an optional caller
 * transaction: when pTransaction is null it opens its own on pConnInfo and commits or rolls it
 * back itself, otherwise it leaves that to the caller, which lets FingerPrintAccuracyMt chain
 * these calls in one transaction. Writes run in sequence and each step is tried only while the
 * OperationResult so far is valid, so the first failure stops the chain and is what gets returned.
 * Delete marks rows inactive rather than removing them.
 */
using System;
using System.Data;
using System.Collections.Generic;

using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.QueryDictionaries.Base;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects.DataObjects
{
    public class FingerPrintAccuracyDt
  {

        /// <summary>
        /// Fills ReturnObject with a DataTable from qList, binding pValuesFields by name; an
        /// exception becomes OperationException and, for an owned transaction, a rollback.
        /// </summary>
        public static OperationResult List(DataFieldCollection pValuesFields, ConnectionInfo pConnInfo, Transaction pTransaction)
        {
            DataTable dtReturn;
            SqlQuery query;
            Transaction transaction;
            OperationResult returnMsg = new OperationResult();
            if (pTransaction == null)
                transaction = new Transaction(Instance.CreateDatabase(pConnInfo));
            else
                transaction = pTransaction;
            try
            {
                query = new SqlQuery(transaction, FingerPrintAccuracyDtQd.qList);
                query.AddParameter(pValuesFields);

                dtReturn = query.ExecuteDataTable();
                returnMsg.ReturnObject = dtReturn;
                if (pTransaction == null)
                    transaction.Commit();
            }
            catch (Exception ex)
            {
                if (pTransaction == null)
                    transaction.Rollback();
                returnMsg.OperationException = new SerializableException(ex);
            }

            return returnMsg;
        }

        /// <summary>
        /// Rewrites the header from pFingerPrintAccuracyDt, then replaces its children: the user
        /// types for the header's FPAD_ID are inactivated and pListUserType is inserted, then the
        /// same for conditions with pListCondition. Unlike Insert, no FPAD_ID is added to the child
        /// collections here, so they are inserted exactly as passed.
        /// </summary>
        public static OperationResult Update(DataFieldCollection pFingerPrintAccuracyDt, List<DataFieldCollection> pListCondition, List<DataFieldCollection> pListUserType, ConnectionInfo pConnInfo, Transaction pTransaction)
        {
             Transaction transaction;
             OperationResult returnMsg = new OperationResult();
        
        if (pTransaction == null)
                transaction = new Transaction(Instance.CreateDatabase(pConnInfo));
            else
              transaction = pTransaction;
        // Read once up front and handed back as ReturnObject on success, replacing whatever the
        // last Do call returned.
        decimal fPAD_ID = Extensions.DBToDecimal(pFingerPrintAccuracyDt[FingerPrintAccuracyDtTd._FPAD_ID]);

        returnMsg = FingerPrintAccuracyDtDo.Update(transaction,pFingerPrintAccuracyDt);
        if(returnMsg.IsValid)
        {
				//Inactive user type
            returnMsg = FingerPrintAccuracyDtXUserTypeDo.Inactive(transaction,Extensions.DBToDecimal(pFingerPrintAccuracyDt[FingerPrintAccuracyDtTd._FPAD_ID]),0);
            if(returnMsg.IsValid)
            {
            	//Insert User Type
                foreach (DataFieldCollection df in pListUserType)
                {
                   DataFieldCollection paramns = df;
                    if(returnMsg.IsValid)
                        returnMsg = FingerPrintAccuracyDtXUserTypeDo.Insert(paramns, transaction, pConnInfo);
                    // Stops at the first failed insert; rows inserted before it stay pending in
                    // the transaction until the final commit or rollback.
                    if (!returnMsg.IsValid)
                        break;
                }
            }
        }
        // Reached with a failed result when the header or user-type steps failed, in which case
        // the condition steps are skipped and that failure is kept.
        if(returnMsg.IsValid)
        {
        		//Inactive cond
    
            returnMsg = FingerPrintAccDtXConditionDo.Inactive(transaction,Extensions.DBToDecimal(pFingerPrintAccuracyDt[FingerPrintAccuracyDtTd._FPAD_ID]),0);
            if(returnMsg.IsValid)
            {
            //Insert Cond
                foreach (DataFieldCollection df in pListCondition)
                {
                    DataFieldCollection paramns = df;
                    if(returnMsg.IsValid)
                        returnMsg = FingerPrintAccDtXConditionDo.Insert(paramns, transaction, pConnInfo);
                    if (!returnMsg.IsValid)
                        break;
                }
            }
        }
        // Only an all-valid run commits and reports success; for example a failure on the second
        // of three conditions leaves returnMsg invalid, and an owned transaction is rolled back,
        // undoing the header update and user-type changes too.
        if (returnMsg.IsValid)
				{
					returnMsg.ReturnObject = fPAD_ID;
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
        public static OperationResult Insert(DataFieldCollection pFingerPrintAccuracyDt, List<DataFieldCollection> pListCondition, List<DataFieldCollection> pListUserType, ConnectionInfo pConnInfo, Transaction pTransaction)
        {
                Transaction transaction;
                OperationResult returnMsg = new OperationResult();
                decimal fPAD_ID = 0;
                if (pTransaction == null)
                    transaction = new Transaction(Instance.CreateDatabase(pConnInfo));
                else
                    transaction = pTransaction;


                returnMsg = FingerPrintAccuracyDtDo.Insert(pFingerPrintAccuracyDt, transaction, pConnInfo);

                if (returnMsg.IsValid)
                {

                    // The header insert returns the new key in ReturnObject; it is added as
                    // FPAD_ID to each child collection before that child's insert, so the children
                    // point at the row just created.
                    fPAD_ID = Extensions.DBToDecimal(returnMsg.ReturnObject);
                    //Insert User Type
                    foreach (DataFieldCollection df in pListUserType)
                    {

                        DataFieldCollection paramns = df;
                        paramns.Add(FingerPrintAccuracyDtXUserTypeTd._FPAD_ID, fPAD_ID);
                        if (returnMsg.IsValid)
                            returnMsg = FingerPrintAccuracyDtXUserTypeDo.Insert(paramns, transaction, pConnInfo);
                        if (!returnMsg.IsValid)
                            break;
                    }
                    // Conditions are inserted only if every user type went in.
                    if (returnMsg.IsValid)
                    {
                        //Insert Cond
                        foreach (DataFieldCollection df in pListCondition)
                        {
                         
                            DataFieldCollection paramns = df;
                            paramns.Add(FingerPrintAccDtXConditionTd._FPAD_ID, fPAD_ID);
                            if (returnMsg.IsValid)
                                returnMsg = FingerPrintAccDtXConditionDo.Insert(paramns, transaction, pConnInfo);
                            if (!returnMsg.IsValid)
                                break;
                        }
                    }

                }
                if (returnMsg.IsValid)
                {
                    // This branch needs a successful header insert, so fPAD_ID here holds the key
                    // converted from that insert rather than its initial 0.
                    returnMsg.ReturnObject = fPAD_ID;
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
        /// Soft delete in three steps: inactivate the user types, then the conditions, then set the
        /// header's FPAD_STATUS to "I"; each step runs only if the previous one succeeded.
        /// </summary>
        public static OperationResult Delete(decimal pFPAD_ID, ConnectionInfo pConnInfo, Transaction pTransaction)
        {
            Transaction transaction;
            OperationResult returnMsg = new OperationResult();
            if (pTransaction == null)
                transaction = new Transaction(Instance.CreateDatabase(pConnInfo));
            else
                transaction = pTransaction;

            returnMsg = FingerPrintAccuracyDtXUserTypeDo.Inactive(transaction, pFPAD_ID, 0);
           
            if(returnMsg.IsValid)
            {
                returnMsg = FingerPrintAccDtXConditionDo.Inactive(transaction, pFPAD_ID, 0);
            }
            if (returnMsg.IsValid)
            {
                // A collection with only the key and the status, so FingerPrintAccuracyDtDo.Update
                // is given just those two fields.
                DataFieldCollection paramns = new DataFieldCollection();
                paramns.Add(FingerPrintAccuracyDtTd._FPAD_ID, pFPAD_ID);
                paramns.Add(FingerPrintAccuracyDtTd._FPAD_STATUS, "I");
                returnMsg = FingerPrintAccuracyDtDo.Update(transaction, paramns);
            }

            if (returnMsg.IsValid)
            {
                returnMsg.ReturnObject = pFPAD_ID;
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


    }
}
