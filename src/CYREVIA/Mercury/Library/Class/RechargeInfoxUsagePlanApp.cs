/*
 * Writes rows of RECHARGEINFOXUSAGEPLANAPP that link an RI_ID to an UPAPP_ID, and reads a
 * provider's active rows from PROVIDERXUSAGEPLAN. Add takes its key from the RIUPAPP_ID sequence
 * and inserts one row. It works either inside a caller's transaction or in one it opens, commits
 * and rolls back itself. Add reports errors through OperationResult, while GetProviderxUsagePlan
 * has no handler and lets exceptions reach its caller.
 */
using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.Library;

namespace CYREVIA.Mercury.Library.Class
{
    [Serializable()]
    public class RechargeInfoxUsagePlanApp : Base.Object
    {
        public OperationResult Add(DataFieldCollection pValues, Framework.DataBase.Transaction pTransaction)
        {
            decimal iResult = 0;
            // Set to false only when this method opens the transaction itself, and only then does
            // it commit or roll back.
            bool bHadTransaction = true;
            OperationResult oOperationResult = new OperationResult();

            try
            {
                #region Preparing transaction
                if (pTransaction == null)
                {
                    // No transaction was given, so one is opened here on a new database object.
                    pTransaction = new Framework.DataBase.Transaction(DataBase.Instance.CreateDatabase());
                    bHadTransaction = false;
                }
                #endregion

                #region Obtain NextValue
                // The new row's id comes from the sequence before the insert, so pValues does not
                // need to carry RIUPAPP_ID.
                iResult = DataBase.Sequence.NextValue("RIUPAPP_ID");
                #endregion

                #region Persist Information
                Framework.DataBase.InsertCommand oInsertCommand = new Framework.DataBase.InsertCommand("RECHARGEINFOXUSAGEPLANAPP");
                oInsertCommand.Fields.Add(RechargeInfoXUsagePlanAppTd._RIUPAPP_ID.Name, iResult);
                oInsertCommand.Fields.Add(RechargeInfoXUsagePlanAppTd._RI_ID.Name, pValues[RechargeInfoXUsagePlanAppTd._RI_ID]);
                oInsertCommand.Fields.Add(RechargeInfoXUsagePlanAppTd._UPAPP_ID.Name, pValues[RechargeInfoXUsagePlanAppTd._UPAPP_ID]);
                // Both last-closure columns are written as null on every insert. The next-closure
                // date and the remaining columns are read from pValues by their table-definition
                // keys.
                oInsertCommand.Fields.Add(RechargeInfoXUsagePlanAppTd._UPCMT_ID_LASTCLOSUREPROCESS.Name, null);
                oInsertCommand.Fields.Add(RechargeInfoXUsagePlanAppTd._RIUPAPP_LASTCLOSUREPROCESS.Name, null);
                oInsertCommand.Fields.Add(RechargeInfoXUsagePlanAppTd._RIUPAPP_NEXTCLOSUREPROCESS.Name, pValues[RechargeInfoXUsagePlanAppTd._RIUPAPP_NEXTCLOSUREPROCESS]);
                oInsertCommand.Fields.Add(RechargeInfoXUsagePlanAppTd._UPBMT_ID.Name, pValues[RechargeInfoXUsagePlanAppTd._UPBMT_ID]);
                oInsertCommand.Fields.Add(RechargeInfoXUsagePlanAppTd._RIUPAPP_REGDATE.Name, pValues[RechargeInfoXUsagePlanAppTd._RIUPAPP_REGDATE]);
                oInsertCommand.Fields.Add(RechargeInfoXUsagePlanAppTd._RIUPAPP_REGUSER.Name, pValues[RechargeInfoXUsagePlanAppTd._RIUPAPP_REGUSER]);
                oInsertCommand.Fields.Add(RechargeInfoXUsagePlanAppTd._RIUPAPP_STATUS.Name, pValues[RechargeInfoXUsagePlanAppTd._RIUPAPP_STATUS]);
                // Runs inside pTransaction; with a caller's transaction, nothing is committed
                // until the caller commits.
                oInsertCommand.Execute(pTransaction);
                #endregion

                #region Finishing transaction
                if (!bHadTransaction) pTransaction.Commit();
                #endregion

                // Added only after the insert, and the commit when the transaction is owned here,
                // completed without an exception.
                oOperationResult.AddOperationMessage("InsertSuccess");

            }
            catch (Exception exception)
            {
                // Rolls back only a transaction opened here; a caller's transaction is left for
                // the caller to roll back.
                if (!bHadTransaction) pTransaction.Rollback();
                oOperationResult.OperationException = new SerializableException(exception);
            }

            return oOperationResult;
        }

        /// <summary>
        /// Overload that always runs the insert in a transaction of its own.
        /// </summary>
        public OperationResult Add(DataFieldCollection pValues)
        {
            return Add(pValues, null);
        }

        /// <summary>
        /// Selects only the provider's rows with status 'A'; the &gt;&gt;PRV_ID marker receives the
        /// PRV_ID parameter.
        /// </summary>
        private const string gGetProviderXUsagePlan = @"SELECT
                                                            pxup.prvup_id, pxup.prv_id, pxup.upapp_id, pxup.upbmt_id, pxup.prvup_paylimitday,
                                                            pxup.prvup_status, pxup.prvup_regdate, pxup.prvup_reguser
                                                        FROM
                                                            providerxusageplan pxup
                                                        WHERE
                                                            pxup.prv_id = >>PRV_ID
                                                        AND
                                                            pxup.prvup_status = 'A'";

        /// <summary>
        /// The rows are returned in ReturnObjectDataTable. There is no try/catch here, so database
        /// errors propagate instead of being stored in the result.
        /// </summary>
        public OperationResult GetProviderxUsagePlan(decimal pPRV_ID)
        {
            OperationResult oOperationResult = new OperationResult();

            SqlQuery oSqlQuery = new SqlQuery(DataBase.Instance.CreateDatabase(), gGetProviderXUsagePlan);
            oSqlQuery.AddParameter("PRV_ID", pPRV_ID);
            oOperationResult.ReturnObjectDataTable = oSqlQuery.ExecuteDataTable();

            return oOperationResult;
        }
    }
}
