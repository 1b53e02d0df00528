/*
 * Holds the SQL that reads every APPLICATIONFUNCTIONS row with its description, status and
 * registration data.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries.WebAdminExternalInterfaces
{
    public static class ApplicationFunctionQd
    {
        #region Queries

        public static string qLoadCombo
        {
            get
            {
                // WHERE 1 = 1 filters nothing, so conditions can be appended with AND.
                return @"
                        SELECT  
                            AF_ID, AF_DESC, AF_STATUS, AF_REGDATE, AF_REGUSER
                        FROM
                            APPLICATIONFUNCTIONS  
                        WHERE
                            1 = 1
						";
            }
        }

        #endregion
    }
}
