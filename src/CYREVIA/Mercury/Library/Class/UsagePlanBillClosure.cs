/*
 * Reads the scheduled payments linked to one usage plan bill closure and returns them as a
 * DataTable inside an OperationResult.
 */
using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Framework.Exceptions;

namespace CYREVIA.Mercury.Library.Class
{
    [System.Serializable]
    public class UsagePlanBillClosure : Base.Object
    {

        #region Contructors

        /// <summary>
        /// Returns one row per scheduled payment of the closure, each with the closure's dates
        /// beside the payment's amounts and dates.
        /// </summary>
        public const string gReturnReceipt =
                                             @"SELECT
                                                   UPBC.UPBC_ID, UPBC.UPBC_REGDATE, UPBC.UPBC_GENERATIONDATE, SP.SP_TAXAADMINISTRATIVA, SP.PRV_ID, SP.SP_VALUE, SP.SP_VALORBOLETO, SP.SP_DTPAYMENT, SP.SP_DTVCTO
                                               FROM
                                                   USAGEPLANBILLCLOSURE UPBC INNER JOIN SCHEDULEDPAYMENTS SP ON UPBC.UPBC_ID = SP.UPBC_ID
                                               WHERE
                                                   SP.UPBC_ID = >>UPBC_ID";

        #endregion

        #region business

        /// <summary>
        /// Runs the query on a new database connection from DataBase.Instance and only sets
        /// ReturnObjectDataTable. Query errors are not caught here.
        /// </summary>
        public OperationResult ReturnReceipt(decimal pUpbcId)
        {
            OperationResult opRet = new OperationResult();

            SqlQuery vSqlQueryReturnReceipt = new SqlQuery(DataBase.Instance.CreateDatabase(), gReturnReceipt);
            vSqlQueryReturnReceipt.AddParameter("UPBC_ID", pUpbcId);

            opRet.ReturnObjectDataTable = vSqlQueryReturnReceipt.ExecuteDataTable();

            return opRet;
        }

        #endregion

    }
}
