/*
 * Reads the active issuers through a stored query, either on a new connection or inside a caller's
 * open transaction. Exceptions are captured in the returned result instead of being thrown.
 */
using CYREVIA.Framework.DataBase;
using System;
using System.Data;

namespace CYREVIA.Mercury.DataObjects.DataObjects
{
    [System.Serializable]
    public class Issuers
    {
        public Issuers()
        {

        }

        /// <summary>
        /// Builds its own database handle from the connection info. ReturnObject gets the DataTable
        /// only when it has at least one row; with zero rows it is left unset.
        /// </summary>
        public static OperationResult ActiveList(ConnectionInfo pConnInfo)
        {
            OperationResult lfrResult = new OperationResult();
            try
            {
                DataBase dbControl = Instance.CreateDatabase(pConnInfo);
                SqlQuery lspSqlQuery = new SqlQuery(dbControl, QueryDictionaries.Base.IssuersQd.qActiveList);
                DataTable dtb = lspSqlQuery.ExecuteDataTable();
                if (dtb.Rows.Count > 0)
                {
                    lfrResult.ReturnObject = dtb;
                }
            }
            catch (Exception ex)
            {
                lfrResult.OperationException = new SerializableException(ex);
            }
            return lfrResult;
        }

        /// <summary>
        /// Same query and zero-row rule, but it runs on the caller's transaction, so the caller
        /// decides when to commit or roll back.
        /// </summary>
        public static OperationResult ActiveList(Transaction pTransaction)
        {
            OperationResult lfrResult = new OperationResult();
            try
            {
                SqlQuery lspSqlQuery = new SqlQuery(pTransaction, QueryDictionaries.Base.IssuersQd.qActiveList);
                DataTable dtb = lspSqlQuery.ExecuteDataTable();
                if (dtb.Rows.Count > 0)
                {
                    lfrResult.ReturnObject = dtb;
                }
            }
            catch (Exception ex)
            {
                lfrResult.OperationException = new SerializableException(ex);
            }
            return lfrResult;
        }
    }
}
