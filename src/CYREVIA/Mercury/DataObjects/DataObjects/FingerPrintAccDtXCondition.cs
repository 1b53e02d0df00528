using System;
using System.Data;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.QueryDictionaries.Base;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
namespace CYREVIA.Mercury.DataObjects.DataObjects
{
    /// <summary>
    /// Read-only access to the condition links of a detail record.
    /// </summary>
    public class FingerPrintAccDtXCondition
    {
        /// <summary>
        /// pValuesFields is passed as query parameters, so its keys must match the parameters of
        /// qList. A new transaction opened here is committed, or rolled back on an error.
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
                query = new SqlQuery(transaction, FingerPrintAccDtXConditionQd.qList);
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
                // Errors are returned in the result, never thrown, so callers must check it.
                returnMsg.OperationException = new SerializableException(ex);
            }

            return returnMsg;
        }
    }
}
