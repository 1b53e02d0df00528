/*
 * Holds two Oracle queries on the recharge corporate user table: a name lookup by recharge id and
 * the next id value.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries.Base
{
    public static class RechargeInfoCorpUserQd
    {

        public static string qGetName
        {
            get
            {
                return @"
                        SELECT 
							RICUSR_NAME	                            
						FROM 
							RECHARGEINFOCORPUSER
						WHERE
								RI_ID  = >>RI_ID
	                        
						";
            }

        }
        public static string qGetSequence
        {
            get
            {
                // Returns the highest id plus one. On an empty table MAX is null, so the result is
                // null too.
                return @"
                        SELECT MAX(RICUSR_ID) + 1 FROM RECHARGEINFOCORPUSER
						";
            }

        }
    }
}
