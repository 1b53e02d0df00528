/*
 * Supplies SQL that lists only the active week days, in ID order.
 */
namespace CYREVIA.Mercury.DataObjects
{
    public static class WeekDaysQd
    {

        #region qList

        public static string qList
        {
            get
            {
                // The text ends in ORDER BY WKD_ID, so any extra condition must be inserted before
                // it. Days whose WKD_STATUS is not 'A' never appear.
                return @"
                        SELECT
                            WKD_ID, WKD_NAME, WKD_ABBREVIATION, WKD_STATUS, WKD_REGDATE, WKD_REGUSER
                        FROM
                            WEEKDAYS
                        WHERE
                            WKD_STATUS = 'A'
                        ORDER BY
                            WKD_ID ASC
						";
            }
        }

        #endregion

    }
}
