/*
 * Holds the SQL that reads LINEGROUPRATESMT rows, whose LGRM_ID also appears in
 * LINEGROUPRATEVALIDITY and LINEGROUPRATESDT.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    #region LineGroupRatesMT

    public static class LineGroupRatesMTQd
    {
        public static string qList
        {
            get
            {
                // There is no WHERE clause, so rows of every LGRM_STATUS are returned.
                return @"SELECT
                            LGRM_ID                     ,
                            TPR_ID                      ,
                            LGRM_DESC                   ,
                            LGRM_STATUS                 ,
                            LGRM_REGDATE                ,
                            LGRM_REGUSER
                        FROM
                            LINEGROUPRATESMT            ";
            }
        }
    }

    #endregion

}
