/*
 * Builds the SQL text for user lookups and returns it as strings. The lookups cover users, their
 * documents, addresses, phones, e-mails, external logins and linked cards. Tokens of the form
 * >>NAME must be replaced by the caller before running; a few queries end in an open WHERE so the
 * caller can append "AND ..." filters. Several lookups attach active documents of DT_ID 1 and
 * DT_ID 6 through separate subqueries, exposed under the _RG and _CPF column aliases. Outer joins
 * to addresses, phones and e-mails give one row per combination of matching records, not one row
 * per user.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    public static partial class UserQd
    {
        #region User

        /// <summary>
        /// Returns every column of every user until the caller appends conditions. The always-true
        /// WHERE means each appended condition can begin with AND, whether or not another was added
        /// before it.
        /// </summary>
        public static string qUserParameters
        {
            get
            {
                return @"
                        SELECT 
							*	                            
						FROM USERS 
                       WHERE 1 = 1 ";
            }
        }

        /// <summary>
        /// Counts users matching name, mother's name and a DT_ID 1 document number. Document status
        /// is not filtered, so inactive documents still count. The count can exceed 1 when several
        /// users or documents match.
        /// </summary>
        public static string qUserStudentCheckExists
        {
            get
            {
                // The document number token is >>USR_DOC_NUMBER, not the column name
                // USRDOC_NUMBER, so the caller must supply that exact token. COUNT returns a
                // single row holding 0 when nothing matches, never an empty result.
                return @"
                        SELECT 
							COUNT(USR.USR_ID)	                            
						FROM 
							USERS USR INNER JOIN USERDOCUMENTS USR_DOC ON USR.USR_ID = USR_DOC.USR_ID
						WHERE
							USR.USR_NAME  = >>USR_NAME
	                        AND	USR.USR_NAMEMOTHER = >>USR_NAMEMOTHER	                        
                            AND USR_DOC.USRDOC_NUMBER = >>USR_DOC_NUMBER
                            AND USR_DOC.DT_ID = 1
						";
            }
        }

        /// <summary>
        /// Counts external logins with the given login name in any status. A result of 0 means the
        /// name is unused, and a result above 0 means at least one record holds it.
        /// </summary>
        public static string qUserCommonCheckExists
        {
            get
            {
                return @"
                        SELECT 
							COUNT(EUSR_ID)	                            
						FROM 
							EXTERNALUSER
						WHERE
							EUSR_LOGIN  = >>EUSR_LOGIN	                        
						";
            }
        }

        /// <summary>
        /// Finds users by an active document of the given type and number. The DOCUMENTTYPES join
        /// only requires the type to exist, since filtering is on DT_ID. User status is not
        /// checked, and several rows come back if more than one user holds the same number.
        /// </summary>
        public static string qReturnUserByDocument
        {
            get
            {
                return @"
                        SELECT 
	                        USR.USR_ID, USR.USR_NAME	                            
                        FROM 
	                        USERS USR INNER JOIN USERDOCUMENTS DOC ON USR.USR_ID = DOC.USR_ID
                          INNER JOIN DOCUMENTTYPES DTP ON DOC.DT_ID = DTP.DT_ID
                        WHERE
	                        DOC.USRDOC_NUMBER = >>USRDOC_NUMBER
                            AND DTP.DT_ID = >>DT_ID
                            AND DOC.USRDOC_STATUS = 'A'
						";
            }
        }

        /// <summary>
        /// Same lookup as by document, with USR_ID added. A row comes back only when that active
        /// document belongs to that user; otherwise the result is empty.
        /// </summary>
        public static string qReturnUserByIdAndDocument
        {
            get
            {
                return @"
                        SELECT 
	                        USR.USR_ID, USR.USR_NAME	                            
                        FROM 
	                        USERS USR INNER JOIN USERDOCUMENTS DOC ON USR.USR_ID = DOC.USR_ID
                          INNER JOIN DOCUMENTTYPES DTP ON DOC.DT_ID = DTP.DT_ID
                        WHERE
                            USR.USR_ID = >>USR_ID
	                        AND DOC.USRDOC_NUMBER = >>USRDOC_NUMBER
                            AND DTP.DT_ID = >>DT_ID
                            AND DOC.USRDOC_STATUS = 'A'
						";
            }
        }

        /// <summary>
        /// Loads one active user with an active address, phone, e-mail and RG/CPF documents. The
        /// phone and e-mail types are chosen by &gt;&gt;TT_ID and &gt;&gt;EMT_ID. Because
        /// EXTERNALUSER is an inner join, a user without an external record returns no row at all.
        /// Other joined parts come back as nulls when absent.
        /// </summary>
        public static string qReturnUserByUsrId
        {
            get
            {
                // Rows multiply across the outer joins. For example, 2 active addresses and 2
                // active phones of type >>TT_ID give 2 × 2 = 4 rows, each repeating the user
                // columns. Callers that expect one row must pick among them.
                return @"
                     SELECT USR.USR_ID, 
                            USR.USR_BIRTHDATE,
                            USR.USR_NAME,
                            USR.USR_NAMEMOTHER, 
                            USR.USR_NAMEFATHER, 
                            USR.USR_GENDER, 
                            USR.CS_ID, 
                            USR.USR_COMMENT,
                            USRDOC_RG.USRDOC_SEQNBR AS USRDOC_SEQNBR_RG,
                            USRDOC_RG.USRDOC_NUMBER AS USRDOC_NUMBER_RG,
                            USRDOC_CPF.USRDOC_SEQNBR AS USRDOC_SEQNBR_CPF,
                            USRDOC_CPF.USRDOC_NUMBER AS USRDOC_NUMBER_CPF,
                            USRADD.USRADD_SEQNBR, 
                            USRADD.USRADD_ZIP, 
                            USRADD.USRADD_ADDRESS, 
                            USRADD.ST_CODE, 
                            USRADD.LTR_CODE,
                            USRADD.USRADD_CITY, 
                            USRADD.USRADD_ADDNBR,  
                            USRADD.USRADD_DISTRICT, 
                            USRADD.USRADD_ADDCOMP, 
                            USRTEL.USRTEL_SEQNBR, 
                            USRTEL.USRTEL_AREACODE, 
                            USRTEL.USRTEL_NUMBER, 
                            USREM.USREM_SEQNBR, 
                            USREM.USREM_ACCOUNT, 
                            EUSR.EUSR_EMAIL                           
                       FROM USERS USR 
                 INNER JOIN EXTERNALUSER EUSR
                         ON USR.USR_ID = EUSR.USR_ID
                 LEFT OUTER JOIN USERADDRESSES USRADD 
                         ON USR.USR_ID = USRADD.USR_ID 
                        AND USRADD.USRADD_STATUS = 'A'
                 LEFT OUTER JOIN USERTELEPHONES USRTEL 
                         ON USR.USR_ID = USRTEL.USR_ID 
                        AND USRTEL.USRTEL_STATUS = 'A' 
                        AND USRTEL.TT_ID = >>TT_ID
                 LEFT OUTER JOIN USEREMAILS USREM 
                         ON USR.USR_ID = USREM.USR_ID 
                        AND USREM.USREM_STATUS = 'A' 
                        AND USREM.EMT_ID = >>EMT_ID
                 LEFT OUTER JOIN (SELECT USRDOC_RG.USR_ID,
                            USRDOC_RG.USRDOC_SEQNBR,
                            USRDOC_RG.USRDOC_NUMBER      
                       FROM USERDOCUMENTS USRDOC_RG
                      WHERE USRDOC_RG.USRDOC_STATUS = 'A'
                        AND USRDOC_RG.DT_ID = 1) USRDOC_RG
                         ON USR.USR_ID = USRDOC_RG.USR_ID
                 LEFT OUTER JOIN (SELECT USRDOC_CPF.USR_ID,
                            USRDOC_CPF.USRDOC_SEQNBR,
                            USRDOC_CPF.USRDOC_NUMBER       
                       FROM USERDOCUMENTS USRDOC_CPF
                      WHERE USRDOC_CPF.USRDOC_STATUS = 'A'
                        AND USRDOC_CPF.DT_ID = 6) USRDOC_CPF
                         ON USR.USR_ID = USRDOC_CPF.USR_ID                                                    
                      WHERE USR.USR_ID = >>USR_ID
                            AND USR.USR_STATUS = 'A'
						";
            }
        }

        /// <summary>
        /// Lists active users holding an active user type whose UT_TYPE also appears among the
        /// types linked from WEBPRODUCT. DISTINCT collapses the copies a user gets from several
        /// qualifying types. The query has no tokens and no ORDER BY; the caller may append "AND
        /// ..." after the existing WHERE to narrow it.
        /// </summary>
        public static string qReturnUserWithoutFilter
        {
            get
            {
                // A user with two active documents of the same type still shows up twice after
                // DISTINCT, once per document, because the document columns differ between the
                // rows.
                return @"
                  SELECT DISTINCT USERS.USR_ID, 
                         USERS.USR_BIRTHDATE,
                         USERS.USR_NAME, 
                         USERS.USR_NAMEMOTHER, 
                         USERS.USR_NAMEFATHER, 
                         USERS.USR_GENDER, 
                         USERS.CS_ID, 
                         USERS.USR_COMMENT,
                         USRDOC_RG.USRDOC_SEQNBR AS USRDOC_SEQNBR_RG,
                         USRDOC_RG.USRDOC_NUMBER AS USRDOC_NUMBER_RG,
                         USRDOC_CPF.USRDOC_SEQNBR AS USRDOC_SEQNBR_CPF,
                         USRDOC_CPF.USRDOC_NUMBER AS USRDOC_NUMBER_CPF
                    FROM USERS  
              INNER JOIN USERSXUSERTYPES UXUT    
                      ON USERS.USR_ID   = UXUT.USR_ID  
                     AND UXUT.USRUT_STATUS = 'A'
              INNER JOIN USERTYPES  UT     
                      ON UXUT.UT_ID   = UT.UT_ID     
                     AND UT.UT_TYPE IN 
                    (SELECT DISTINCT UT.UT_TYPE 
                       FROM WEBPRODUCT WPD
                      INNER JOIN USERTYPES UT
                         ON WPD.UT_ID = UT.UT_ID)
              LEFT OUTER JOIN (SELECT USRDOC_RG.USR_ID,
                         USRDOC_RG.USRDOC_SEQNBR,
                         USRDOC_RG.USRDOC_NUMBER      
                    FROM USERDOCUMENTS USRDOC_RG
                   WHERE USRDOC_RG.USRDOC_STATUS = 'A'
                     AND USRDOC_RG.DT_ID = 1) USRDOC_RG
                      ON USERS.USR_ID = USRDOC_RG.USR_ID
              LEFT OUTER JOIN (SELECT USRDOC_CPF.USR_ID,
                         USRDOC_CPF.USRDOC_SEQNBR,
                         USRDOC_CPF.USRDOC_NUMBER       
                    FROM USERDOCUMENTS USRDOC_CPF
                   WHERE USRDOC_CPF.USRDOC_STATUS = 'A'
                     AND USRDOC_CPF.DT_ID = 6) USRDOC_CPF
                      ON USERS.USR_ID = USRDOC_CPF.USR_ID                                                    
                   WHERE USERS.USR_STATUS = 'A'";
            }
        }

        /// <summary>
        /// Searches active users before an insert, returning address, CPF/RG numbers, a phone of
        /// any active type, and EUSR_ID. The external user joins only with status 'A' or 'T';
        /// otherwise EUSR_ID is null. The text ends after the active-user condition, so the caller
        /// appends the search filters with AND.
        /// </summary>
        public static string gUserForPreInsertUserSearch
        {
            get
            {
                // DISTINCT removes rows that would otherwise repeat across the joins. Rows still
                // differ when a user has more than one active address or phone, so one user can
                // appear several times.
                return @"
                        SELECT DISTINCT USR.USR_ID,
                               USR.USR_NAME,
                               USR.USR_BIRTHDATE,
                               USR.USR_GENDER,
                               USR.USR_NAMEMOTHER,
                               USR.USR_NAMEFATHER,
                               USRADD.USRADD_ADDRESS,
                               USRADD.USRADD_ADDNBR,
                               USRADD.USRADD_ADDCOMP,
                               USRADD.USRADD_ZIP,
                               USRADD.ST_CODE,
                               USRADD.CIT_ID,
                               USRDOC_CPF.USRDOC_NUMBER AS USRDOC_NUMBER_CPF,
                               USRDOC_RG.USRDOC_NUMBER AS USRDOC_NUMBER_RG,
                               USRTEL.USRTEL_AREACODE,
                               USRTEL.USRTEL_NUMBER,
                               EUSR.EUSR_ID
                          FROM USERS USR
                          LEFT JOIN USERADDRESSES USRADD        
                            ON USR.USR_ID = USRADD.USR_ID 
                           AND USRADD.USRADD_STATUS = 'A'
                          LEFT JOIN USERTELEPHONES USRTEL       
                            ON USR.USR_ID = USRTEL.USR_ID       
                           AND USRTEL.USRTEL_STATUS = 'A'
                          LEFT JOIN USERDOCUMENTS USRDOC_CPF    
                            ON USR.USR_ID = USRDOC_CPF.USR_ID   
                           AND USRDOC_CPF.USRDOC_STATUS = 'A' 
                           AND USRDOC_CPF.DT_ID = 6
                          LEFT JOIN USERDOCUMENTS USRDOC_RG     
                            ON USR.USR_ID = USRDOC_RG.USR_ID    
                           AND USRDOC_RG.USRDOC_STATUS = 'A'                                                                                                             AND USRDOC_RG.DT_ID = 1                                                                                                     
                          LEFT JOIN USERDOCUMENTS USRDOC        
                            ON USR.USR_ID = USRDOC.USR_ID       
                           AND USRDOC.USRDOC_STATUS = 'A'                                            
                          LEFT JOIN CARDSXUSERS CRDUSR          
                            ON CRDUSR.USR_ID = USR.USR_ID                            
                          LEFT JOIN EXTERNALUSER EUSR 
                            ON USR.USR_ID = EUSR.USR_ID 
                           AND EUSR.EUSR_STATUS IN('A','T')
                         WHERE USR.USR_STATUS = 'A'                        
                        ";
            }
        }

        /// <summary>
        /// Loads the same user columns as the lookup by user id, with three differences. No
        /// external user record is required, EUSR_EMAIL is not returned, and phone and e-mail types
        /// are fixed to 1. An active user with no related records still returns one row, with
        /// nulls.
        /// </summary>
        public static string qReturnUserByOnlyUsrId
        {
            get
            {
                return @"
                     SELECT USR.USR_ID, 
                            USR.USR_BIRTHDATE,
                            USR.USR_NAME,
                            USR.USR_NAMEMOTHER, 
                            USR.USR_NAMEFATHER, 
                            USR.USR_GENDER, 
                            USR.CS_ID, 
                            USR.USR_COMMENT,
                            USRDOC_RG.USRDOC_SEQNBR AS USRDOC_SEQNBR_RG,
                            USRDOC_RG.USRDOC_NUMBER AS USRDOC_NUMBER_RG,
                            USRDOC_CPF.USRDOC_SEQNBR AS USRDOC_SEQNBR_CPF,
                            USRDOC_CPF.USRDOC_NUMBER AS USRDOC_NUMBER_CPF,
                            USRADD.USRADD_SEQNBR, 
                            USRADD.USRADD_ZIP, 
                            USRADD.USRADD_ADDRESS, 
                            USRADD.ST_CODE, 
                            USRADD.LTR_CODE,
                            USRADD.USRADD_CITY, 
                            USRADD.USRADD_ADDNBR,  
                            USRADD.USRADD_DISTRICT, 
                            USRADD.USRADD_ADDCOMP, 
                            USRTEL.USRTEL_SEQNBR, 
                            USRTEL.USRTEL_AREACODE, 
                            USRTEL.USRTEL_NUMBER, 
                            USREM.USREM_SEQNBR, 
                            USREM.USREM_ACCOUNT                               
                       FROM USERS USR 
                 LEFT OUTER JOIN USERADDRESSES USRADD 
                         ON USR.USR_ID = USRADD.USR_ID 
                        AND USRADD.USRADD_STATUS = 'A'
                 LEFT OUTER JOIN USERTELEPHONES USRTEL 
                         ON USR.USR_ID = USRTEL.USR_ID 
                        AND USRTEL.USRTEL_STATUS = 'A' 
                        AND USRTEL.TT_ID = 1
                 LEFT OUTER JOIN USEREMAILS USREM 
                         ON USR.USR_ID = USREM.USR_ID 
                        AND USREM.USREM_STATUS = 'A' 
                        AND USREM.EMT_ID = 1
                 LEFT OUTER JOIN (SELECT USRDOC_RG.USR_ID,
                            USRDOC_RG.USRDOC_SEQNBR,
                            USRDOC_RG.USRDOC_NUMBER      
                       FROM USERDOCUMENTS USRDOC_RG
                      WHERE USRDOC_RG.USRDOC_STATUS = 'A'
                        AND USRDOC_RG.DT_ID = 1) USRDOC_RG
                         ON USR.USR_ID = USRDOC_RG.USR_ID
                 LEFT OUTER JOIN (SELECT USRDOC_CPF.USR_ID,
                            USRDOC_CPF.USRDOC_SEQNBR,
                            USRDOC_CPF.USRDOC_NUMBER       
                       FROM USERDOCUMENTS USRDOC_CPF
                      WHERE USRDOC_CPF.USRDOC_STATUS = 'A'
                        AND USRDOC_CPF.DT_ID = 6) USRDOC_CPF
                         ON USR.USR_ID = USRDOC_CPF.USR_ID 
                        WHERE
	                        USR.USR_ID = >>USR_ID
                            AND USR.USR_STATUS = 'A'
						";
            }
        }

        /// <summary>
        /// Returns grantor and receiver ids and names for one recharge permission, plus the
        /// grantor's external e-mail. Permission status is not filtered. The inner join on
        /// EXTERNALUSER drops the row when the grantor has no external record, and gives one row
        /// per external record when there are several.
        /// </summary>
        public static string qReturnUserBySendMailRequestAuthotization
        {
            get
            {
                return @"
                        SELECT
                           USR_CON.USR_ID AS USR_ID_GRANTOR, USR_CON.USR_NAME AS USR_NAME_GRANTOR, EUSR.EUSR_EMAIL, 
                           USR_COM.USR_ID AS USR_ID_BYER,    USR_COM.USR_NAME AS USR_NAME_BYER   
                        FROM 
                           USERRECHARGEPERMISSION USRRP INNER JOIN USERS USR_CON ON USRRP.USR_ID = USR_CON.USR_ID
                           INNER JOIN EXTERNALUSER EUSR ON USR_CON.USR_ID = EUSR.USR_ID 
                           INNER JOIN USERS USR_COM ON USRRP.USR_ID_DEST = USR_COM.USR_ID
                            
                        WHERE 
                           USRRP.USR_ID = >>USR_ID
                           AND USRRP.USR_ID_DEST = >>USR_ID_DEST
						";
            }
        }

        /// <summary>
        /// Returns a user with the external request type and each linked card. A user with no
        /// external record or no card still comes back once, with nulls in those columns. User
        /// status is not filtered.
        /// </summary>
        public static string qReturnUsersRequirement
        {
            get
            {
                // A card link whose CRDUSR_STATUS is 'I' or null fails the ON condition and is
                // treated as no card, because <> is not true for nulls. With three qualifying card
                // links, the user comes back on three rows.
                return @"SELECT USR.USR_ID,
                                USR.USR_NAME,
                                USR.USR_BIRTHDATE,
                                USR.USR_NAMEMOTHER,
                                EUSR.EUSR_REQTYPE,
                                CRD.ISS_ID,
                                CRD.CD_ID,
                                CRD.CRD_SNR,
                                CRD.CRD_CHKDG
                           FROM USERS USR
                           LEFT JOIN EXTERNALUSER EUSR
                             ON EUSR.USR_ID = USR.USR_ID
                           LEFT JOIN CARDSXUSERS CRDUSR
                             ON CRDUSR.USR_ID = USR.USR_ID
                            AND CRDUSR.CRDUSR_STATUS <> 'I'
                           LEFT JOIN CARDS CRD
                             ON CRDUSR.ISS_ID = CRD.ISS_ID
                            AND CRDUSR.CD_ID = CRD.CD_ID
                            AND CRDUSR.CRD_SNR = CRD.CRD_SNR
                          WHERE USR.USR_ID = >>USR_ID";
            }

        }

        #endregion
    }
}
