namespace CYREVIA.Mercury.DataObjects.QueryDictionaries.Base
{
    /// <summary>
    /// Queries of the biometric accuracy settings (master FPAM, details FPAD by user type FPADUT).
    /// </summary>
    public static class FingerPrintAccuracyMtQd
    {
        /// <summary>
        /// Masters; the caller appends "AND ..." filters and the ORDER BY.
        /// </summary>
        public static string qList
        {
            get
            {
                return @"SELECT FPAM.FPAM_ID, 
                                FPAM.FPAM_DESC, 
                                FPAM.FPAM_ALLOWSYSTEMUPDATE, 
                                FPAM.FPAM_QTYMINRETRY, 
                                FPAM.FPAM_STATUS, 
                                FPAM.FPAM_REGDATE, 
                                FPAM.FPAM_REGUSER 
                           FROM FINGERPRINTACCURACYMT FPAM 
                          WHERE 1 = 1 ";
            }
        }

        /// <summary>
        /// Active settings (master with its details) for the user types of the user USR_ID.
        /// </summary>
        public static string qListByUserId
        {
            get
            {
                return @"SELECT FPAM.FPAM_ID, 
                                FPAM.FPAM_DESC, 
                                FPAM.FPAM_ALLOWSYSTEMUPDATE, 
                                FPAM.FPAM_QTYMINRETRY, 
                                FPAD.FPAD_ID, 
                                FPAD.FPAD_REGISTERACCURACY, 
                                FPAD.FPAD_REQUESTACCURACY, 
                                FPAD.FPAD_PRIORITY 
                           FROM FINGERPRINTACCURACYMT FPAM 
                          INNER JOIN FINGERPRINTACCURACYDT FPAD 
                             ON FPAD.FPAM_ID = FPAM.FPAM_ID 
                          INNER JOIN FINGERPRINTACCURACYDTXUSERTYPE FPADUT 
                             ON FPADUT.FPAD_ID = FPAD.FPAD_ID 
                          INNER JOIN USERSXUSERTYPES USRUT 
                             ON USRUT.UT_ID = FPADUT.UT_ID 
                          WHERE USRUT.USR_ID = >>USR_ID 
                            AND FPAM.FPAM_STATUS = 'A' 
                            AND FPAD.FPAD_STATUS = 'A' 
                            AND FPADUT.FPADUT_STATUS = 'A' 
                          ORDER BY FPAD.FPAD_PRIORITY, FPAD.FPAD_ID";
            }
        }

        /// <summary>
        /// Active settings by card design (CD_ID of the web products of each user type), for the
        /// XML file.
        /// </summary>
        public static string qToGenerateXml
        {
            get
            {
                return @"SELECT DISTINCT WPD.CD_ID, 
                                FPAM.FPAM_ID, 
                                FPAM.FPAM_DESC, 
                                FPAM.FPAM_QTYMINRETRY, 
                                FPAD.FPAD_ID, 
                                FPAD.FPAD_REGISTERACCURACY, 
                                FPAD.FPAD_PRIORITY 
                           FROM FINGERPRINTACCURACYMT FPAM 
                          INNER JOIN FINGERPRINTACCURACYDT FPAD 
                             ON FPAD.FPAM_ID = FPAM.FPAM_ID 
                          INNER JOIN FINGERPRINTACCURACYDTXUSERTYPE FPADUT 
                             ON FPADUT.FPAD_ID = FPAD.FPAD_ID 
                          INNER JOIN WEBPRODUCT WPD 
                             ON WPD.UT_ID = FPADUT.UT_ID 
                          WHERE FPAM.FPAM_STATUS = 'A' 
                            AND FPAD.FPAD_STATUS = 'A' 
                            AND FPADUT.FPADUT_STATUS = 'A' 
                          ORDER BY WPD.CD_ID, FPAD.FPAD_PRIORITY, FPAD.FPAD_ID";
            }
        }

        /// <summary>
        /// Number of restriction rows giving the security object SO_OBJECTID the setting SRD_ITEM.
        /// </summary>
        public static string qVerifyExistPermission
        {
            get
            {
                return @"SELECT COUNT(*) 
                           FROM SECURITYRESTRICTIONDT SRD 
                          WHERE SRD.SO_OBJECTID = >>SO_OBJECTID 
                            AND SRD.SRD_ITEM = >>SRD_ITEM";
            }
        }
    }
}
