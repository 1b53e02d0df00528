/*
 * Holds SQL for external expenses: a list showing each entry's control period and transport
 * provider, and the row of one id with its raw ids.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries.WebAdminExternalInterfaces
{
    public static class ClrExternalExpensesQd
    {
        #region Queries

        public static string qList
        {
            get
            {
                // Both joins are INNER, so an expense whose CLRC_ID or TP_ID has no match is left
                // out. WHERE 1 = 1 accepts appended AND conditions.
                return @"
                        SELECT
                            CLREE.CLREE_ID, CLREE.CLREE_DATE, CLREE.CLREE_VALUE,
                            CLRC.CLRC_ID, CLRC.CLRC_PERIOD, CLRC.CLRC_STATUS,
                            TP.TP_ID, TP.TP_DESC 
                        FROM
                            CLREXTERNALEXPENSES CLREE INNER JOIN CLRCONTROL CLRC ON CLRC.CLRC_ID = CLREE.CLRC_ID
                            INNER JOIN TRANSPORTPROVIDERS TP ON TP.TP_ID = CLREE.TP_ID
                        WHERE
                            1 = 1
						";
            }
        }

        public static string qGetRow
        {
            get
            {
                // Reads the ids without joins for the expense given by >>CLREE_ID.
                return @"
                        SELECT
                            CLREE_ID, CLRC_ID, TP_ID, CLREE_DATE, CLREE_VALUE                          
                        FROM
                            CLREXTERNALEXPENSES
                        WHERE
                            CLREE_ID = >>CLREE_ID
						";
            }
        }

        #endregion
    }
}
