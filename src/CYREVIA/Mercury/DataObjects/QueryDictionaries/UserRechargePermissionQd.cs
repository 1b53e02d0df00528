/*
 * Provides SQL text for the USERRECHARGEPERMISSION table, each query as a read-only property
 * returning a fixed string. Rows tie USR_ID to USR_ID_DEST within an ISS_ID and APP_ID, and the
 * queries divide by status: 'A' rows, 'T' rows, a status passed in, or both 'T' and 'A'. Markers
 * such as >>USR_ID stay in the text for the caller to replace, since nothing here runs the SQL.
 * The listing queries join USERS and USERDOCUMENTS to add a user name and document number.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    public static class UserRechargePermissionQd
    {
        #region UserRechargePermission

        /// <summary>
        /// Matches one pair of users within an application but filters only on status 'A'; the
        /// start and end dates come back unfiltered, so any check of the date window falls to the
        /// code that reads the rows.
        /// </summary>
        public static string qCheckUserRechargePermission
        {
            get
            {
                return @"
                        SELECT
                            USRRP.USR_ID, USRRP.USRRP_STARTDATE, USRRP.USRRP_ENDDATE
                        FROM
                            USERRECHARGEPERMISSION USRRP
                        WHERE
                            USRRP.USR_ID            = >>USR_ID
                            AND USRRP.USR_ID_DEST   = >>USR_ID_DEST                                                        
                            AND USRRP.APP_ID        = >>APP_ID                                                        
                            AND USRRP.USRRP_STATUS  = 'A'";
            }
        }
        /// <summary>
        /// Has no real filter: WHERE 1 = 1 lets appended conditions start with AND, and as returned
        /// it reads every column of every row.
        /// </summary>
        public static string qListWithoutFilter
        {
            get
            {
                return @"
                        SELECT
                            USR_ID          
                            ,USRRP_SEQNBR    
                            ,USR_ID_DEST     
                            ,ISS_ID          
                            ,APP_ID          
                            ,USRRP_STARTDATE 
                            ,USRRP_ENDDATE   
                            ,USRRP_STATUS    
                            ,USRRP_REGDATE   
                            ,USRRP_REGUSER                               
                        FROM
                            USERRECHARGEPERMISSION 
                        WHERE
                            1 = 1";
            }
        }

        /// <summary>
        /// Joins on USR_ID_DEST, so the name and document number belong to the destination user.
        /// Both joins are inner, so a destination user with no USERDOCUMENTS row in status 'A' with
        /// DT_ID 88 drops out of the result. A permission with a null end date always passes the
        /// date test; otherwise its end date must be on or after &gt;&gt;USRRP_ENDDATE, so an end
        /// date equal to that value still matches.
        /// </summary>
        public static string qListWithUserInfo
        {
            get
            {
                return @"
                        SELECT
                             USRPERM.USR_ID
                            ,USRPERM.USR_ID_DEST                                
                            ,USRPERM.USRRP_SEQNBR
                            ,USRPERM.ISS_ID
                            ,USRPERM.APP_ID
                            ,USR.USR_NAME        
                            ,USRDOC_NUMBER    
                            ,USRRP_STARTDATE    
                            ,USRRP_ENDDATE	

                        FROM
                                        USERRECHARGEPERMISSION USRPERM
                            INNER JOIN  USERS USR                       ON      USRPERM.USR_ID_DEST     = USR.USR_ID
                            INNER JOIN  USERDOCUMENTS USRDOC            ON      USRPERM.USR_ID_DEST     = USRDOC.USR_ID 
                                                                            AND USRDOC.USRDOC_STATUS    = 'A'
                                                                            AND USRDOC.DT_ID            = 88

                        WHERE
                                USRPERM.USRRP_STATUS    = 'A'
                            AND USRPERM.USR_ID          = >>USR_ID
                            AND USRPERM.ISS_ID          = >>ISS_ID
                            AND USRPERM.APP_ID          = >>APP_ID
                            AND (USRPERM.USRRP_ENDDATE   IS NULL OR USRPERM.USRRP_ENDDATE >= >>USRRP_ENDDATE)";
            }
        }

        /// <summary>
        /// Mirrors the query above from the other side: it filters on USR_ID_DEST and joins on
        /// USR_ID, so the name and document describe the USR_ID user. Status comes from the
        /// &gt;&gt;USRRP_STATUS marker instead of a fixed 'A', no date filter applies, and
        /// USRRP_REGDATE is added to the columns.
        /// </summary>
        public static string qListByUsrDestWithUserInfo
        {
            get
            {
                return @"
                        SELECT
                             USRPERM.USR_ID
                            ,USRPERM.USR_ID_DEST                                
                            ,USRPERM.USRRP_SEQNBR
                            ,USRPERM.ISS_ID
                            ,USRPERM.APP_ID
                            ,USR.USR_NAME        
                            ,USRDOC_NUMBER    
                            ,USRRP_STARTDATE    
                            ,USRRP_ENDDATE
                            ,USRRP_REGDATE	

                        FROM
                                        USERRECHARGEPERMISSION USRPERM
                            INNER JOIN  USERS USR                       ON      USRPERM.USR_ID          = USR.USR_ID
                            INNER JOIN  USERDOCUMENTS USRDOC            ON      USRPERM.USR_ID          = USRDOC.USR_ID 
                                                                            AND USRDOC.USRDOC_STATUS    = 'A'
                                                                            AND USRDOC.DT_ID            = 88

                        WHERE
                                USRPERM.USRRP_STATUS    = >>USRRP_STATUS
                            AND USRPERM.USR_ID_DEST     = >>USR_ID_DEST
                            AND USRPERM.ISS_ID          = >>ISS_ID
                            AND USRPERM.APP_ID          = >>APP_ID";
            }
        }

        /// <summary>
        /// Returns rows in status 'T' for USR_ID, joined to the USR_ID_DEST user's name and
        /// document under the same status 'A' and DT_ID 88 rule, so a 'T' row whose destination
        /// user lacks that document is not listed.
        /// </summary>
        public static string qListPermissionRequestForOther
        {
            get
            {
                return @"
                        SELECT
                             USRPERM.USR_ID
                            ,USRPERM.USRRP_SEQNBR
                            ,USRPERM.ISS_ID
                            ,USRPERM.APP_ID
                            ,USR.USR_NAME        
                            ,USRDOC_NUMBER    
                            ,USRRP_REGDATE

                        FROM
                                        USERRECHARGEPERMISSION USRPERM
                            INNER JOIN  USERS USR                       ON      USRPERM.USR_ID_DEST     = USR.USR_ID
                            INNER JOIN  USERDOCUMENTS USRDOC            ON      USRPERM.USR_ID_DEST     = USRDOC.USR_ID 
                                                                            AND USRDOC.USRDOC_STATUS    = 'A'
                                                                            AND USRDOC.DT_ID            = 88

                        WHERE
                                USRPERM.USRRP_STATUS    = 'T'
                            AND USRPERM.USR_ID          = >>USR_ID
                            AND USRPERM.ISS_ID          = >>ISS_ID
                            AND USRPERM.APP_ID          = >>APP_ID";
            }
        }

        /// <summary>
        /// Looks for an existing row in status 'T' or 'A' between the two users, using the same
        /// open-ended end-date test as qListWithUserInfo. It has no joins, so unlike the listing
        /// queries a row is found even without a matching user or document record; an empty result
        /// means no such pair exists in either status.
        /// </summary>
        public static string qValidatePermissionRequestExists
        {
            get
            {
                return @"
                        SELECT
                             USRPERM.USR_ID
                            ,USRPERM.USR_ID_DEST
                            ,USRPERM.USRRP_SEQNBR
                            ,USRPERM.ISS_ID
                            ,USRPERM.APP_ID                            

                        FROM
                            USERRECHARGEPERMISSION USRPERM
                            

                        WHERE                                
                                USRPERM.USR_ID          = >>USR_ID
                            AND USRPERM.USR_ID_DEST     = >>USR_ID_DEST
                            AND USRPERM.ISS_ID          = >>ISS_ID
                            AND USRPERM.APP_ID          = >>APP_ID
                            AND USRPERM.USRRP_STATUS    IN ('T', 'A')
                            AND (USRPERM.USRRP_ENDDATE  IS NULL OR  USRPERM.USRRP_ENDDATE >= >>USRRP_ENDDATE)";
            }
        }

        #endregion
    }
}
