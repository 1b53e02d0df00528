/*
 * Holds SQL for external transport passenger counts: a list showing each entry's control period,
 * credit type and transport provider, and the row of one id with its raw ids.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries.WebAdminExternalInterfaces
{
    public static class ClrExternalTranspPassengersQd
    {
        #region Queries

        public static string qList
        {
            get
            {
                // The INNER JOINs leave out entries whose control, credit type or provider has no
                // row. The text ends right after 1 = 1 with no trailing space, so appended
                // conditions must start with one.
                return @"SELECT
                            CLRETPSG.CLRETPSG_ID, CLRETPSG.CLRETPSG_PSGQTY,
                            CLRC.CLRC_ID, CLRC.CLRC_PERIOD, CLRC.CLRC_STATUS,
                            CLRCT.CLRCT_ID, CLRCT.CLRCT_DESC,
                            TP.TP_ID, TP.TP_DESC 
                        FROM
                            CLREXTERNALTRANSPPASSENGERS CLRETPSG INNER JOIN CLRCONTROL CLRC ON CLRC.CLRC_ID = CLRETPSG.CLRC_ID
                            INNER JOIN CLRCREDITTYPES CLRCT ON CLRCT.CLRCT_ID = CLRETPSG.CLRCT_ID
                            INNER JOIN TRANSPORTPROVIDERS TP ON TP.TP_ID = CLRETPSG.TP_ID
                        WHERE
                            1 = 1";
            }
        }

        public static string qGetRow
        {
            get
            {
                // Reads the ids without joins for the entry given by >>CLRETPSG_ID.
                return @"
                        SELECT
                            CLRETPSG_ID, CLRC_ID, TP_ID, CLRCT_ID, CLRETPSG_PSGQTY
                        FROM
                            CLREXTERNALTRANSPPASSENGERS
                        WHERE
                            CLRETPSG_ID = >>CLRETPSG_ID
						";
            }
        }
        #endregion
    }
}
