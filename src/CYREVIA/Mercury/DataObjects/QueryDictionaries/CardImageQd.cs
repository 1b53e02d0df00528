/*
 * Computes a user's next card image id as that user's highest CI_ID plus one. MAX over no rows
 * yields NULL, so a user with no images gets NULL.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    public static class CardImageQd
    {
        public static string qNextCiIdByUsrId
        {
            get 
            {
                return @"    
						SELECT
							MAX(CI_ID) + 1 AS CI_ID
						FROM
							CardImages CI
						WHERE
							CI.USR_ID = >>USR_ID
						"; 
            }
        }
    }
}
