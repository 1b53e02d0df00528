/*
 * Holds SQL over CLRCONTROL: the full list, the row of one id, and two period combos sorted by
 * CLRC_PERIOD. One combo takes an extra filter from the caller; the other is limited to statuses
 * 'P' and 'X'.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries.WebAdminExternalInterfaces
{
    public static class ClrControlQd
    {
        #region Queries

        public static string qList
        {
            get
            {
                // WHERE 1 = 1 returns every period, whatever its status, and accepts appended AND
                // conditions.
                return @"
                        SELECT  
                            CLRC_ID, CLRC_PERIOD, CLRC_STARTDATE, CLRC_ENDDATE, CLRC_STATUS, CLRC_REGDATE, CLRC_REGUSER
                        FROM
                            CLRCONTROL  
                        WHERE
                            1 = 1
						";
            }
        }

        public static string qGetRow
        {
            get
            {
                return @"
                        SELECT  
                            CLRC_ID, CLRC_PERIOD, CLRC_STARTDATE, CLRC_ENDDATE, CLRC_STATUS, CLRC_REGDATE, CLRC_REGUSER
                        FROM
                            CLRCONTROL  
                        WHERE
                            CLRC_ID = >>CLRC_ID
						";
            }
        }

        public static string qLoadComboPeriod
        {
            get
            {
                // {0} sits between 1 = 1 and ORDER BY, so its replacement must be empty or start
                // with AND. Text appended after the string would land after ORDER BY instead.
                return @"
                        SELECT  
                            CLRC_ID, CLRC_PERIOD
                        FROM
                            CLRCONTROL  
                        WHERE
                            1 = 1 {0}
                        ORDER BY
                            CLRC_PERIOD
						";
            }
        }

        public static string qLoadComboPeriodPartialCloseProcess
        {
            get
            {
                // The status list is fixed to 'P' and 'X'; periods in any other status never
                // appear.
                return @"
                        SELECT  
                            CLRC_ID, CLRC_PERIOD
                        FROM
                            CLRCONTROL  
                        WHERE
                            CLRC_STATUS IN ('P','X')
                        ORDER BY
                            CLRC_PERIOD
						";
            }
        }

        #endregion
    }
}
