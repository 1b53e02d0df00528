/*
 * Holds SQL for external checking account entries: a list showing each entry's control period,
 * account type and transport provider, and the row of one id with its raw ids.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries.WebAdminExternalInterfaces
{
    public static class ClrExternalCheckingAccountQd
    {
        #region Queries

        public static string qList
        {
            get
            {
                // All three joins are INNER, so an entry whose CLRC_ID, CLRCAT_ID or TP_ID has no
                // match is left out. Conditions appended after WHERE 1 = 1 need the table aliases.
                return @"
                        SELECT
                            CLRECA.CLRECA_ID, CLRECA.CLRECA_DATE, CLRECA.CLRECA_VALUE,
                            CLRC.CLRC_ID, CLRC.CLRC_PERIOD, CLRC.CLRC_STATUS,
                            CLRCAT.CLRCAT_ID, CLRCAT.CLRCAT_DESC,
                            TP.TP_ID, TP.TP_DESC 
                        FROM
                            CLREXTERNALCHECKINGACCOUNT CLRECA INNER JOIN CLRCONTROL CLRC ON CLRC.CLRC_ID = CLRECA.CLRC_ID
                            INNER JOIN CLRCHECKINGACCOUNTTYPES CLRCAT ON CLRCAT.CLRCAT_ID = CLRECA.CLRCAT_ID
                            INNER JOIN TRANSPORTPROVIDERS TP ON TP.TP_ID = CLRECA.TP_ID
                        WHERE
                            1 = 1
						";
            }
        }

        public static string qGetRow
        {
            get
            {
                // Reads the ids without joins, so an entry given by >>CLRECA_ID is found even if
                // its references are missing.
                return @"
                        SELECT
                            CLRECA_ID, CLRC_ID, TP_ID, CLRCAT_ID, CLRECA_DATE, CLRECA_VALUE                          
                        FROM
                            CLREXTERNALCHECKINGACCOUNT
                        WHERE
                            CLRECA_ID = >>CLRECA_ID
						";
            }
        }

        #endregion
    }
}
