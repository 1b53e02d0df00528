/*
 * Validates and saves condo records and reads them through CondoDo. Save checks conversions first
 * and then requires CND_DESC, opens a transaction only after that validation passes, commits when
 * CondoDo's result is valid and adds an insert or update message. The List overloads forward
 * straight to CondoDo, and GetRow reduces a list by id to its first row.
 */
using System;
using System.Data;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.QueryDictionaries;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces
{
    [Serializable]
    public static class Condo
    {
        #region Validate
        private static void Validate(DataFieldCollection pValues, OperationResult pResult)
        {            
            GenericDataObject.ValidateConversion(pValues, pResult);

            // The required check runs only when every conversion succeeded, so a conversion error
            // is reported on its own.
            if (pResult.IsValid)
            {
                GenericDataObject.ValidateRequired(CondoTd._CND_DESC, pValues, pResult);
            }
        }

        #endregion

        #region Persist Methods
        public static OperationResult Save(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            Transaction pTrans = null;
            OperationResult result = null;
            try
            {
                result = new OperationResult();
                Validate(pValues, result);
                if (result.IsValid)
                {                    
                    // The transaction is created only after validation passes, so invalid input
                    // returns without creating one.
                    pTrans = new Transaction(Instance.CreateDatabase(pConnInfo));
                    result.ChildOperationResults.Add(CondoDo.Save(pValues, pTrans));

                    if (result.IsValid)
                    {
                        pTrans.Commit();

                        // Whether CND_ID is in pValues picks the message key: if absent the save
                        // is reported as an insert, if present as an update.
                        if (!pValues.ContainsKey(CondoTd._CND_ID))
                            result.AddOperationMessage("INSERT_SUCCESSFULLY");
                        else
                            result.AddOperationMessage("UPDATE_SUCCESSFULLY");
                    }
                    else
                    {
                        pTrans.Rollback();
                    }
                }
            }
            catch (Exception ex)
            {
                // pTrans is still null when the exception came before it was created, so rollback
                // happens only if a transaction exists.
                if (pTrans != null)
                    pTrans.Rollback();

                result.OperationException = new SerializableException(ex);
            }

            return result;
            
        }
        #endregion        

        #region Select Methods
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues, int pPage, int pRowCount)
        {
            OperationResult result = new OperationResult();
            // The new result is replaced by CondoDo's; there is no try/catch here, so exceptions
            // from CondoDo reach the caller.
            result = CondoDo.List(pConnInfo, pFilterValues, pPage, pRowCount);
            return result;
        }


        public static OperationResult List(ConnectionInfo pConnInfo, string pCND_STATUS)
        {
            OperationResult result = new OperationResult();
            result = CondoDo.List(pConnInfo, pCND_STATUS);
            return result;
        }


        public static OperationResult GetRow(ConnectionInfo pConnInfo, int pCND_ID)
        {
            DataBase pDb;
            OperationResult result = new OperationResult();
            DataRow returnRow = null;
            try
            {
                pDb = Instance.CreateDatabase(pConnInfo);
                result = CondoDo.List(pConnInfo, pCND_ID);
                if (result.IsValid)
                {

                    DataTable table = (DataTable)result.ReturnObject;                 
                   
                    // An empty table leaves returnRow null, and when there are several rows only
                    // the first is kept.
                    if (table.Rows.Count > 0)
                        returnRow = table.Rows[0];
                 
                }
            }
            catch (Exception ex)
            {
                result.OperationException = new SerializableException(ex);
            }
            // ReturnObject is replaced with the row or null even when the list was invalid or
            // threw, so on failure callers get null rather than the table.
            result.ReturnObject = returnRow;
            return result;
        }
        #endregion
    }
}
