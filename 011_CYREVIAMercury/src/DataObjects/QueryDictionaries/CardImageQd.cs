/*
 * Supplies the SQL that picks the next card image id for one user: that user's highest CI_ID plus
 * one.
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
							CI.USR_ID			= >>USR_ID
						";
            }
        }
    }
}
