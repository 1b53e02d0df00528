/*
 * Runs this table's fixed qList query with the caller's fields as parameters and returns the rows
 * as a DataTable in ReturnObject, or the caught exception in OperationException. It uses the
 * caller's transaction when one is given and otherwise opens its own on pConnInfo.
 */
using System;
using System.Data;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.QueryDictionaries.Base;
using CYREVIA.Mercury.DataObjects.TableDefinitions;


namespace CYREVIA.Mercury.DataObjects.DataObjects
{
    public class FingerPrintAccuracyCondition
    {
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
                query = new SqlQuery(transaction, FingerPrintAccuracyConditionQd.qList);
                query.AddParameter(pValuesFields);

                dtReturn = query.ExecuteDataTable();
                returnMsg.ReturnObject = dtReturn;
            }
            catch (Exception ex)
            {
                // Any failure while building or running the query is wrapped here, so callers
                // check the result rather than catch.
                returnMsg.OperationException = new SerializableException(ex);
            }

            return returnMsg;
        }
    }
}
