/*
 * Links a provider to the default usage plan by inserting one PROVIDERXUSAGEPLAN row. Add reads
 * the default plan id from a settings parameter, then looks up that plan's active application and
 * any bonus valid at the current moment. It writes the row with a key from the table's sequence.
 * It works inside the caller's transaction when one is given, and otherwise opens, commits or
 * rolls back its own. Success and failure both come back through an OperationResult rather than as
 * exceptions.
 */
using System;
using System.Data;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.Library.DataBase;

namespace CYREVIA.Mercury.Library.Class
{
    [Serializable]
    public class ProviderXUsagePlan : CYREVIA.Mercury.Library.Base.Object
    {
        #region SQL

        /// <summary>
        /// Picks the active application of the plan, and, when found, a bonus in force now: one
        /// whose range covers the date, or an open-ended one starting on or before it.
        /// </summary>
        private const string gGetCurrentUsagePlanBonusMt = @"SELECT
                                                                UPAPP.UPAPP_ID, UPBMT.UPBMT_ID
                                                             FROM
                                                                USAGEPLAN UP INNER JOIN USAGEPLANXAPPLICATION UPAPP ON UP.UP_ID = UPAPP.UP_ID AND UPAPP.UPAPP_STATUS = 'A'
                                                                LEFT OUTER JOIN USAGEPLANBONUSMT UPBMT ON UPAPP.UP_ID = UPBMT.UP_ID AND UPBMT.UPBMT_STATUS = 'A' 
                                                                                AND ((UPBMT.UPBMT_VALIDITYSTART <= >>UPBMT_VALIDITYSTART AND UPBMT.UPBMT_VALIDITYEND >= >>UPBMT_VALIDITYEND) 
                                                                                    OR (UPBMT.UPBMT_VALIDITYSTART <= >>UPBMT_VALIDITYSTART AND UPBMT.UPBMT_VALIDITYEND IS NULL))
                                                            WHERE          
                                                                UP.UP_ID = >>UP_ID";

        #endregion

        #region Static Methods

        /// <summary>
        /// pValues must carry PRV_ID, PRVUP_PAYLIMITDAY, PRVUP_NEXTBILLPROCESS and PRVUP_REGUSER,
        /// which go into the insert as given. Failures are reported on the returned result, not
        /// thrown.
        /// </summary>
        public static OperationResult Add(DataFieldCollection pValues, Transaction pTransaction)
        {
            decimal lUP_ID = new decimal();
            decimal lPRVUP_ID = new decimal();
            // A single timestamp serves both the bonus validity check and the registration date,
            // so the two match.
            DateTime lCurrentDate = DateTime.Now;

            // Records who owns the transaction: only a transaction created here is committed or
            // rolled back here.
            bool lInTransaction = true;

            OperationResult lOperationResult = new OperationResult();

            try
            {
                if (pTransaction == null)
                {
                    pTransaction = new Transaction(DataBase.Instance.CreateDatabase());
                    lInTransaction = false;
                }

                lPRVUP_ID = Sequence.GetNextValue(ProviderXUsagePlanTd.SequenceName);

                try
                {
                    // Any failure reading or converting the parameter becomes a validation
                    // message, which skips the insert below.
                    lUP_ID = Settings.ReturnSPValue("USAGEPLANPOSDEFAULT", "VTWEB").DBToDecimal();
                }
                catch 
                {
                    lOperationResult.AddErrorMessage("Parâmetro USAGEPLANPOSDEFAULT inválido ou inexistente.");
                }
                if (lOperationResult.IsValid)
                {
                    // Both validity parameters get the same current time. The query's bonus test
                    // then means a start on or before now, and an end on or after now or no end.
                    SqlQuery lSqlQueryUsagePlanBonusMt = new SqlQuery(pTransaction, gGetCurrentUsagePlanBonusMt);
                    lSqlQueryUsagePlanBonusMt.AddParameter(UsagePlanBonusMtTd._UP_ID.Name, lUP_ID);
                    lSqlQueryUsagePlanBonusMt.AddParameter(UsagePlanBonusMtTd._UPBMT_VALIDITYSTART.Name, lCurrentDate);
                    lSqlQueryUsagePlanBonusMt.AddParameter(UsagePlanBonusMtTd._UPBMT_VALIDITYEND.Name, lCurrentDate);
                    DataTable lDataTableBonus = lSqlQueryUsagePlanBonusMt.ExecuteDataTable();

                    InsertCommand lInsertCommand = new InsertCommand("PROVIDERXUSAGEPLAN");
                    lInsertCommand.Fields.Add(ProviderXUsagePlanTd._PRVUP_ID.Name, lPRVUP_ID);
                    lInsertCommand.Fields.Add(ProviderXUsagePlanTd._PRV_ID.Name, pValues[ProviderXUsagePlanTd._PRV_ID]);
                    // With no active application, the row goes in without UPAPP_ID or UPBMT_ID.
                    // With an application but no bonus, the left join leaves UPBMT_ID null and
                    // only UPAPP_ID is set. When several rows match, only the first is used.
                    if (lDataTableBonus.Rows.Count > 0)
                    {   
                        lInsertCommand.Fields.Add(ProviderXUsagePlanTd._UPAPP_ID.Name, lDataTableBonus.Rows[0][UsagePlanXApplicationTd._UPAPP_ID.Name].DBToDecimal());
                        if (lDataTableBonus.Rows[0][UsagePlanBonusMtTd._UPBMT_ID.Name] != DBNull.Value)
                            lInsertCommand.Fields.Add(ProviderXUsagePlanTd._UPBMT_ID.Name, lDataTableBonus.Rows[0][UsagePlanBonusMtTd._UPBMT_ID.Name].DBToDecimal());
                    }
                    lInsertCommand.Fields.Add(ProviderXUsagePlanTd._PRVUP_PAYLIMITDAY.Name, pValues[ProviderXUsagePlanTd._PRVUP_PAYLIMITDAY]);
                    lInsertCommand.Fields.Add(ProviderXUsagePlanTd._PRVUP_NEXTBILLPROCESS.Name, pValues[ProviderXUsagePlanTd._PRVUP_NEXTBILLPROCESS]);
                    // New links always start with status A.
                    lInsertCommand.Fields.Add(ProviderXUsagePlanTd._PRVUP_STATUS.Name, "A");
                    lInsertCommand.Fields.Add(ProviderXUsagePlanTd._PRVUP_REGDATE.Name, lCurrentDate);
                    lInsertCommand.Fields.Add(ProviderXUsagePlanTd._PRVUP_REGUSER.Name, pValues[ProviderXUsagePlanTd._PRVUP_REGUSER]);
                    lInsertCommand.Execute(pTransaction);

                    // A transaction passed in by the caller is left open for the caller to finish.
                    if (!lInTransaction)
                        pTransaction.Commit();

                    lOperationResult.AddOperationMessage("InsertSuccess");
                }
                else
                {
                    // Closes the transaction opened here when the parameter check failed.
                    if (!lInTransaction)
                        pTransaction.Rollback();
                }
            }
            catch (Exception e)
            {
                if (!lInTransaction)
                    pTransaction.Rollback();

                // The exception is stored, not rethrown, and a caller's transaction is not rolled
                // back here, so the caller must check OperationException.
                lOperationResult.OperationException = new DataObjects.SerializableException(e);
            }

            return lOperationResult;
        }

        #endregion
    }
}
