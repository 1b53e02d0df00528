/*
 * Returns every transport delivery row as a DataTable in an OperationResult, using a query without
 * filters; any exception is stored on the result instead of being thrown.
 */
namespace CYREVIA.Mercury.DataObjects
{
    using System;

    using CYREVIA.Framework.DataBase;

    public static class TransportDelivery
    {
        #region Public Methods and Operators

        /// <summary>
        /// Takes no filter or paging, so the whole result set is loaded at once.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo)
        {
            DataBase db = null;
            SqlQuery qCmd = null;
            DataFieldCollection fList = new DataFieldCollection();

            OperationResult xRes = new OperationResult();

            try
            {
                db = Instance.CreateDatabase(pConnInfo);
                
                qCmd = new SqlQuery(db, QueryDictionaries.TransportDeliveryQd.qTransportDeliveryWithoutFilter);

                xRes.ReturnObject = qCmd.ExecuteDataTable();
            }
            catch (Exception ex)
            {
                xRes.OperationException = new SerializableException(ex);
            }

            return xRes;
        }
        
        #endregion
    }
}
