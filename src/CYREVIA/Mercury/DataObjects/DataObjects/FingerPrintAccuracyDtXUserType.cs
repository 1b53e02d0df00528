/*
 * Reads the user-type links of detail records into a DataTable through qList, using the caller's
 * transaction when one is given or else opening one that it commits or rolls back itself.
 */
using System;
using System.Data;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.QueryDictionaries.Base;
using CYREVIA.Mercury.DataObjects.TableDefinitions;


namespace CYREVIA.Mercury.DataObjects.DataObjects
{
    public class FingerPrintAccuracyDtXUserType
    {

        /// <summary>
        /// The keys in pValuesFields are bound as qList parameters, so they must match its
        /// parameter names. On success, ReturnObject holds the DataTable.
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
                query = new SqlQuery(transaction, FingerPrintAccuracyDtXUserTypeQd.qList);
                query.AddParameter(pValuesFields);

                dtReturn = query.ExecuteDataTable();
                returnMsg.ReturnObject = dtReturn;
                // Only a transaction opened here is committed, so a caller's transaction stays
                // open for its later steps.
                if (pTransaction == null)
                    transaction.Commit();
            }
            catch (Exception ex)
            {
                if (pTransaction == null)
                    transaction.Rollback();
                // Errors are returned in the result and never thrown, so callers must check it.
                returnMsg.OperationException = new SerializableException(ex);
            }

            return returnMsg;
        }

    }
}
