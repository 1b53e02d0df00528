/*
 * Provides one query returning all validation point ids and descriptions, with an always-true
 * WHERE 1 = 1 so AND conditions can be appended.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries.WebAdminExternalInterfaces
{
    public static class ValidationPointQd
    {
        public static string qValidationPoint
        {
            get
            {
                return @"
                        SELECT
                            VPT_ID, VPT_DESC
                        FROM
                            VALIDATIONPOINT
                        WHERE
                            1 = 1
						";
            }
        }
    }
}
