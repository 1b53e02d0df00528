/*
 * Runs three fixed, parameterless queries from PaymentModesQd and hands each resulting DataTable
 * back inside an OperationResult. Every method creates its own database object from the connection
 * info, so no state is shared between calls and they can run in any order. A failure does not
 * throw to the caller: it is stored as a SerializableException on the result, and ReturnObject is
 * left unassigned.
 */
using System;
using System.Data.OleDb;
using CYREVIA.Mercury.DataObjects.QueryDictionaries;
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects
{
    public static class PaymentModes
    {
        /// <summary>
        /// Returns the rows of PaymentModesQd.qPayGateList unfiltered; the query text alone decides
        /// the columns and order.
        /// </summary>
        public static OperationResult PayGateList(ConnectionInfo pConnInfo)
        {
            CYREVIA.Framework.DataBase.DataBase tDataBase;
            CYREVIA.Framework.DataBase.SqlQuery tSqlQuery;
            OperationResult tOperationResult = new OperationResult();

            try
            {
                tDataBase = Instance.CreateDatabase(pConnInfo);
                tSqlQuery = new CYREVIA.Framework.DataBase.SqlQuery(tDataBase, PaymentModesQd.qPayGateList);
                tOperationResult.ReturnObject = tSqlQuery.ExecuteDataTable();
            }
            catch (System.Exception ex)
            {
                tOperationResult.OperationException = new SerializableException(ex);
            }
            return tOperationResult;
        }

        /// <summary>
        /// Follows the same pattern as PayGateList, using the web-product-to-payment-mode query.
        /// </summary>
        public static OperationResult WebProductXPaymentModesList(ConnectionInfo pConnInfo)
        {
            CYREVIA.Framework.DataBase.DataBase tDataBase;
            CYREVIA.Framework.DataBase.SqlQuery tSqlQuery;
            OperationResult tOperationResult = new OperationResult();

            try
            {
                tDataBase = Instance.CreateDatabase(pConnInfo);
                tSqlQuery = new CYREVIA.Framework.DataBase.SqlQuery(tDataBase, PaymentModesQd.qWebProductXPaymentModesList);
                tOperationResult.ReturnObject = tSqlQuery.ExecuteDataTable();
            }
            catch (System.Exception ex)
            {
                tOperationResult.OperationException = new SerializableException(ex);
            }
            return tOperationResult;
        }

        /// <summary>
        /// Lists payment modes with PaymentModesQd.qList. There is no filter argument, so any
        /// narrowing has to be done on the returned table.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo)
        {
            CYREVIA.Framework.DataBase.DataBase tDataBase;
            CYREVIA.Framework.DataBase.SqlQuery tSqlQuery;
            OperationResult tOperationResult = new OperationResult();

            try
            {
                tDataBase = Instance.CreateDatabase(pConnInfo);
                tSqlQuery = new CYREVIA.Framework.DataBase.SqlQuery(tDataBase, PaymentModesQd.qList);
                tOperationResult.ReturnObject = tSqlQuery.ExecuteDataTable();
            }
            catch (System.Exception ex)
            {
                tOperationResult.OperationException = new SerializableException(ex);
            }
            return tOperationResult;
        }
    }
}
