/*
 * Exposes SQL text through read-only static properties for reading user types, a user's active
 * link to a type, and active hot-list reasons. No property runs anything, and names prefixed with
 * >> are placeholders the caller has to supply.
 */
using System;

namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    public static class UserTypeQd
    {
        #region SELECT

        public static string qListUserType
        {
            get
            {
                // WHERE 1 = 1 matches every row, so all user types come back with their age bounds
                // unless AND conditions are appended.
                return @" 
			                 SELECT  
                                UT_ID, 
                                UT_DESC,
                                UT_MINAGEALLOWED,
                                UT_MAXAGEALLOWED
			                 FROM 
                                USERTYPES
                             WHERE
                                1 = 1";
            }
        }

        #endregion

    }

    public static class UserXUserTypesQd
    {
        #region SELECT

        public static String qListByUsrIdAndUtId
        {
            get
            {
                // Only links with USRUT_STATUS 'A' are returned, and a user and type pair yields
                // one row for each active USRUT_SEQNBR.
                return @"
                        SELECT 
                           USR_ID       
                           ,UT_ID        
                           ,USRUT_SEQNBR 
                           ,USRUT_STATUS 
                           ,USRUT_REGDATE
                           ,USRUT_REGUSER

                        FROM 
                            USERSXUSERTYPES

                        WHERE
                                USR_ID = >>USR_ID
                            AND UT_ID  = >>UT_ID
                            AND USRUT_STATUS = 'A'
						";
            }
        }
        #endregion
    }

    public static partial class HotListReasonQd
    {
        #region SELECT

        /// <summary>
        /// HLR.* returns whatever columns HotListReason has, so the result's shape follows the
        /// table. This differs from qReturnHotListReason only in the HLR_TYPE filter.
        /// </summary>
        public static String qReturnHotListReasonByType
        {
            get
            {
                return @" 
                         SELECT 
                            HLR.* 
                         FROM 
                            HotListReason HLR
                         WHERE
                            HLR.HLR_STATUS = 'A'
                            AND HLR.HLR_TYPE = >>HLR_TYPE";
            }
        }

        public static String qReturnHotListReason
        {
            get
            {
                return @" 
                         SELECT 
                            HLR.* 
                         FROM 
                            HotListReason HLR
                         WHERE
                            HLR.HLR_STATUS = 'A'";
            }
        }

        #endregion

    }

}
