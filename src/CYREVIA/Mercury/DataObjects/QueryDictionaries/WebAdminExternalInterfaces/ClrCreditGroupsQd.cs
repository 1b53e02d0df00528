/*
 * Holds SQL for credit groups: the raw list, an active-group combo with a column the caller
 * chooses, the active boarding statuses, and a grid list that adds each group's class type
 * description.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries.WebAdminExternalInterfaces
{
    public static class ClrCreditGroupsQd
    {
        #region Queries

        public static string qList
        {
            get
            {
                return @"
                        SELECT  
                            CLRCG_ID, BS_ID, CLRCCT_ID, CLRCG_DESC, CLRCG_STATUS, CLRCG_REGDATE, CLRCG_REGUSER
                        FROM
                            CLRCREDITGROUPS  
                        WHERE
                            1 = 1
						";
            }
        }

        public static string qLoadCombo
        {
            get
            {
                // {0} must be replaced by a column list before running; only status 'A' groups are
                // listed.
                return @"
                        SELECT  
                            CLRCG_ID, {0}
                        FROM
                            CLRCREDITGROUPS  
                        WHERE
                            CLRCG_STATUS = 'A'                        
						";
            }
        }

        public static string qListComboBoardingType
        {
            get
            {
                // Reads BOARDINGSTATUS rather than credit groups, returning active rows sorted by
                // description.
                return @"SELECT BS.BS_ID           ,
                                BS.BS_DESC
                           FROM BOARDINGSTATUS BS
                          WHERE BS.BS_STATUS = 'A'
                         ORDER BY BS.BS_DESC ASC
						";
            }
        }

        public static string qListGridCreditGroups
        {
            get
            {
                // The LEFT JOIN keeps groups with no matching class type. CLRCCT_ID is read from
                // the class type table, so it comes back null for those groups even when the group
                // holds a value.
                return @"SELECT CLRCG.CLRCG_ID       ,
                                CLRCG.CLRCG_DESC     ,
                                CLRCG.CLRCG_STATUS   ,
                                CLRCG.BS_ID          ,
                                CLRCCT.CLRCCT_ID     ,
                                CLRCCT.CLRCCT_DESC   ,
                                CLRCG.CLRCG_REGDATE  ,
                                CLRCG.CLRCG_REGUSER       
                           FROM CLRCREDITGROUPS CLRCG 
                           LEFT JOIN CLRCREDITCLASSTYPE CLRCCT
                             ON CLRCCT.CLRCCT_ID = CLRCG.CLRCCT_ID
                          WHERE 1=1
						";
            }
        }

        #endregion

    }
}
