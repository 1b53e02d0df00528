/*
 * Holds SQL for equivalence values: a list joined to credit groups, and the row of one id.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries.WebAdminExternalInterfaces
{
    public static class ClrEquivalenceValuesQd
    {
        #region Queries

        public static string qList
        {
            get
            {
                // The INNER JOIN adds CLRCG_DESC and drops values whose CLRCG_ID has no credit
                // group. Conditions appended after WHERE 1 = 1 must use the CLREV or CLRCG alias
                // for CLRCG_ID, which both tables have.
                return @"
                        SELECT  
                            CLREV.CLREV_ID, CLREV.CLRCG_ID, CLREV.CLREV_DESC, CLREV.CLREV_STARTDATE, CLREV.CLREV_PERCENTAGE, CLREV.CLREV_STATUS, 
                            CLREV.CLREV_REGDATE, CLREV.CLREV_REGUSER,
                            CLRCG.CLRCG_DESC
                        FROM
                            CLREQUIVALENCEVALUES CLREV INNER JOIN CLRCREDITGROUPS CLRCG ON CLRCG.CLRCG_ID = CLREV.CLRCG_ID
                        WHERE
                            1 = 1
						";
            }
        }

        public static string qGetRow
        {
            get
            {
                // Reads the table alone, so a value whose group is missing is still found here.
                return @"
                        SELECT  
                            CLREV_ID, CLRCG_ID, CLREV_DESC, CLREV_STARTDATE, CLREV_PERCENTAGE, CLREV_STATUS, CLREV_REGDATE, CLREV_REGUSER
                        FROM
                            CLREQUIVALENCEVALUES  
                        WHERE
                            CLREV_ID = >>CLREV_ID
						";
            }
        }

        #endregion
    }
}
