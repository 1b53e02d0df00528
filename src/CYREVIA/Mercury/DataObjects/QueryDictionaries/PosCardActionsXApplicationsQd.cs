/*
 * Returns SQL text that lists card-action-to-application links from POS_CARDACTIONSXAPPLICATIONS,
 * joined to APPLICATIONS on both ISS_ID and APP_ID.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    public static class PosCardActionsXApplicationsQd
    {
        public static string qPosCardactionsXApplications
        {
            get
            {
                // No APPLICATIONS column is selected, so the join only drops links that have no
                // matching application. WHERE 1 = 1 lets callers append AND conditions.
                return @" 
                        SELECT
                            PCAAPP.PCA_CODE,
                            PCAAPP.ISS_ID,
                            PCAAPP.APP_ID
                        FROM
                                  POS_CARDACTIONSXAPPLICATIONS PCAAPP 
                            INNER JOIN APPLICATIONS APP                            ON PCAAPP.ISS_ID = APP.ISS_ID AND PCAAPP.APP_ID = APP.APP_ID
                        WHERE 1 = 1
                        ";
            }
        }
    }
}
