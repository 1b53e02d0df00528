/*
 * Holds the SQL text, as read-only static properties, for reading, checking and deleting
 * EXTERNALUSER rows and for reaching the users, pre-registrations, cards, web products and
 * recharge data linked to them. Nothing is executed here and no state is shared; each getter only
 * returns a constant verbatim string. Inputs appear as named markers written >>NAME rather than
 * literal values, and a marker used twice, such as >>EUSR_EMAIL, stands for the same value in both
 * places. Queries ending in WHERE 1 = 1 are bases that match every row until further conditions,
 * each starting with AND, are appended.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    /// <summary>
    /// Classe que define as queries do Banco de dados para tabela ExternalUser
    /// </summary>
    public static class ExternalUsersQd
    {

        /// <summary>
        /// Finds active (status 'A') external users of type 2 by email. UNION ALL joins two
        /// branches with the same column list. The first takes the name from PREINSERTUSERS through
        /// PIU_ID. The second takes it from USERS through USR_ID and aliases USR_NAME to PIU_NAME,
        /// so both branches fill one column. A row linked to both tables comes back twice, once per
        /// name source, and a row linked to neither is not returned.
        /// </summary>
        public static string qExternalUserByEmail
        {
            get
            {
                return @"
                        SELECT
                            EXUSR.EUSR_ID,
                            EXUSR.EUSR_LOGIN,
                            EXUSR.EUSR_EMAIL,
                            EXUSR.EUSR_PASSWORD,
                            EXUSR.EUSR_TYPE,
                            EXUSR.USR_ID,
                            EXUSR.EUSR_STATUS,
                            EXUSR.EUSR_REGDATE,
                            EXUSR.EUSR_REGUSER,
                            EXUSR.PIU_ID,
                            PIU.PIU_NAME
                        FROM
                            EXTERNALUSER EXUSR
                                JOIN PREINSERTUSERS PIU ON EXUSR.PIU_ID = PIU.PIU_ID
                        WHERE
                            EUSR_EMAIL = >>EUSR_EMAIL
                        AND EUSR_TYPE = 2
                        AND EUSR_STATUS = 'A'

                        UNION ALL

                        SELECT
                            EXUSR.EUSR_ID,
                            EXUSR.EUSR_LOGIN,
                            EXUSR.EUSR_EMAIL,
                            EXUSR.EUSR_PASSWORD,
                            EXUSR.EUSR_TYPE,
                            EXUSR.USR_ID,
                            EXUSR.EUSR_STATUS,
                            EXUSR.EUSR_REGDATE,
                            EXUSR.EUSR_REGUSER,
                            EXUSR.PIU_ID,
                            USR.USR_NAME PIU_NAME
                        FROM
                            EXTERNALUSER EXUSR
                                JOIN USERS USR ON EXUSR.USR_ID = USR.USR_ID
                        WHERE
                            EUSR_EMAIL = >>EUSR_EMAIL
                        AND EUSR_TYPE = 2
                        AND EUSR_STATUS = 'A'
					";
            }
        }

        /// <summary>
        /// Lists the ids of other active rows with the same email and type. EUSR_ID &lt;&gt;
        /// &gt;&gt;EUSR_ID leaves out the row being edited, so an empty result means that record
        /// may keep or take the email. Unlike qExternalUsersCheckExistsForUpdate, the type here is
        /// a parameter.
        /// </summary>
        public static string qExternalUsersCheckExistsWithEusrId
        {
            get
            {
                return @"
                        SELECT 
							EUSR_ID	                           
						FROM 
							EXTERNALUSER
						WHERE								
	                        EUSR_EMAIL = >>EUSR_EMAIL   
                            AND EUSR_TYPE = >>EUSR_TYPE
                            AND EUSR_STATUS = 'A'                         
                            AND EUSR_ID <> >>EUSR_ID
					";
            }
        }

        /// <summary>
        /// Base select of the EXTERNALUSER columns with no join. WHERE 1 = 1 matches every row, so
        /// run as is it returns the whole table, and any filter appended must begin with AND.
        /// </summary>
        public static string qExternalUser
        {
            get
            {
                return @"
                        SELECT
                            EUSR_ID,
                            EUSR_LOGIN,
                            EUSR_EMAIL,
                            EUSR_PASSWORD,
                            EUSR_TYPE,
                            EUSR.USR_ID,
                            EUSR_STATUS,
                            EUSR_REGDATE,
                            EUSR_REGUSER,
                            PIU_ID
                        FROM 
                            EXTERNALUSER EUSR
                        WHERE
                            1 = 1
                        ";
            }
        }

        /// <summary>
        /// Lists a user's external records whose status is 'T' or 'A'; rows in any other status are
        /// left out.
        /// </summary>
        public static string qListByUsrId
        {
            get
            {
                return @"
                        SELECT
                            EUSR_ID,
                            EUSR_LOGIN,
                            EUSR_EMAIL,
                            EUSR_PASSWORD,
                            EUSR_TYPE,
                            EUSR.USR_ID,
                            EUSR_STATUS,
                            EUSR_REGDATE,
                            EUSR_REGUSER,
                            PIU_ID
                        FROM 
                            EXTERNALUSER EUSR
                        WHERE
                                USR_ID      = >>USR_ID
                            AND EUSR_STATUS IN ('T','A')
                        ";
            }
        }

        /// <summary>
        /// Returns the ids of rows holding this email and type with status 'A' or 'T', and excludes
        /// no id. Unlike qExternalUsersCheckExistsWithEusrId, a record therefore matches itself,
        /// and a 'T' row also counts as taken.
        /// </summary>
        public static string qExternalUsersCheckExists
        {
            get
            {
                return @"
                        SELECT 
							EUSR_ID	                           
						FROM 
							EXTERNALUSER
						WHERE								
	                        EUSR_EMAIL = >>EUSR_EMAIL   
                            AND EUSR_TYPE = >>EUSR_TYPE
                            AND EUSR_STATUS IN ('A','T')
					";
            }
        }

        /// <summary>
        /// Matches on login, not email, plus password and a caller-given status, with type fixed at
        /// 2. Both joins are LEFT joins with the status test inside ON, so the external row still
        /// comes back when its USERS or PREINSERTUSERS row is missing or not 'A'; those columns are
        /// then null. No match gives an empty result.
        /// </summary>
        public static string qExternalUsersValidateLoginByEmail
        {
            get
            {
                return @"
                        SELECT 
							EUSR.EUSR_ID,
                            EUSR.EUSR_EMAIL,
                            EUSR.EUSR_LOGIN,
                            USR.USR_ID,
                            USR.USR_NAME,
                            PIU.PIU_ID,
                            PIU_NAME,
                            EUSR.WPD_ID
						FROM 
							EXTERNALUSER EUSR LEFT OUTER JOIN USERS USR ON EUSR.USR_ID = USR.USR_ID AND USR.USR_STATUS = 'A'
                            LEFT OUTER JOIN PREINSERTUSERS PIU ON EUSR.PIU_ID = PIU.PIU_ID AND PIU.PIU_STATUS = 'A'   
						WHERE								
	                        EUSR_LOGIN          = >>EUSR_LOGIN                               
                            AND EUSR_PASSWORD   = >>EUSR_PASSWORD
                            AND EUSR_STATUS     = >>EUSR_STATUS
                            AND EUSR_TYPE       = 2
					";
            }
        }

        /// <summary>
        /// Counts active type-2 rows other than &gt;&gt;EUSR_ID that hold the email. A result of 0
        /// means the email is not in use by another active record; any higher number means it is.
        /// </summary>
        public static string qExternalUsersCheckExistsForUpdate
        {
            get
            {
                return @"
                        SELECT 
							COUNT(EUSR_ID)	                            
						FROM 
							EXTERNALUSER
						WHERE								
	                        EUSR_EMAIL = >>EUSR_EMAIL   
                            AND EUSR_TYPE = 2
                            AND EUSR_STATUS = 'A'              
                            AND EUSR_ID <> >>EUSR_ID           
					";
            }
        }

        /// <summary>
        /// Counts active type-2 rows with this id and password; 0 means the pair does not match an
        /// active type-2 row.
        /// </summary>
        public static string qExternalUsersValidatePassWordByUser
        {
            get
            {
                return @"
                        SELECT 
							COUNT(EUSR_ID)	                            
						FROM 
							EXTERNALUSER
						WHERE								
	                        EUSR_ID = >>EUSR_ID   
                            AND EUSR_PASSWORD = >>EUSR_PASSWORD                         
                            AND EUSR_TYPE = 2
                            AND EUSR_STATUS = 'A'
					";
            }
        }

        /// <summary>
        /// Returns the provider of web product &gt;&gt;WPD_ID, found through the inner join with
        /// WEBPRODUCT, together with the user's RECHARGEINFO id for that provider. The outer join
        /// leaves RI_ID null when &gt;&gt;USR_ID has no recharge data for the provider. An unknown
        /// product gives no rows, and several recharge rows give several result rows.
        /// </summary>
        public static string qExternalUsersValidateProvider
        {
            get
            {
                return @"
                        SELECT
                          RI.RI_ID, PRV.PRV_ID, PRV.PRV_DESC
                        FROM
                          PROVIDERS PRV INNER JOIN WEBPRODUCT WPD ON PRV.PRV_ID = WPD.PRV_ID AND WPD.WPD_ID = >>WPD_ID
                          LEFT OUTER JOIN RECHARGEINFO RI ON PRV.PRV_ID = RI.PRV_ID AND RI.USR_ID = >>USR_ID
					";
            }
        }

        /// <summary>
        /// Counts active type-2 rows holding the email; 0 means no such login exists for it.
        /// </summary>
        public static string qValidateExternalUserByEmail
        {
            get
            {
                return @"
                        SELECT 
							COUNT(EUSR_ID)	                            
						FROM 
							EXTERNALUSER
						WHERE								
	                        EUSR_EMAIL = >>EUSR_EMAIL
                            AND EUSR_TYPE = 2
                            AND EUSR_STATUS = 'A'                               
					";
            }
        }

        /// <summary>
        /// Returns the row only when it is already linked to a USERS record; an empty result means
        /// &gt;&gt;EUSR_ID is unknown or not yet linked.
        /// </summary>
        public static string qReturnExternalUserByEusrIdAlreadyAssociated
        {
            get
            {
                return @"
                        SELECT 
							EUSR_ID, USR_ID	                           
						FROM 
							EXTERNALUSER
						WHERE								
	                        EUSR_ID = >>EUSR_ID                            
                            AND USR_ID IS NOT NULL                               
					";
            }
        }

        /// <summary>
        /// Lists every external record linked to the user, with no status or type filter.
        /// </summary>
        public static string qReturnExternalUserByUsrId
        {
            get
            {
                return @"
                        SELECT 
							EUSR_ID, USR_ID	                           
						FROM 
							EXTERNALUSER
						WHERE								
	                        USR_ID = >>USR_ID                            
					";
            }
        }

        /// <summary>
        /// Lists the user's cards in status 'T' or 'A' together with the web products that share
        /// the card's CD_ID. A card whose CD_ID matches two products yields two rows, and the inner
        /// join drops a card with no matching product.
        /// </summary>
        public static string qReturnCardExternalUserByWebProduct
        {
            get
            {
                return @"
                        SELECT
                            USR.USR_ID, CRDUSR.ISS_ID, CRDUSR.CD_ID, CRDUSR.CRD_SNR,
                            WPD.WPD_ID, WPD.WPD_SHORTDESC
                        FROM
                            EXTERNALUSER EUSR INNER JOIN USERS USR ON EUSR.USR_ID = USR.USR_ID
                            INNER JOIN CARDSXUSERS CRDUSR ON EUSR.USR_ID = CRDUSR.USR_ID
                            INNER JOIN CARDS CRD ON CRDUSR.ISS_ID  = CRD.ISS_ID
                                                AND CRDUSR.CD_ID   = CRD.CD_ID
                                                AND CRDUSR.CRD_SNR = CRD.CRD_SNR
                            INNER JOIN WEBPRODUCT WPD ON CRDUSR.CD_ID = WPD.CD_ID  
						WHERE								
	                        USR.USR_ID = >>USR_ID                            
                            AND CRD.CRD_STATUS IN('T','A')
					";
            }
        }

        /// <summary>
        /// Base select like qExternalUser, plus WPD_ID and the linked user's name. The LEFT join
        /// keeps unlinked rows with USR_NAME null, and conditions are appended after WHERE 1 = 1.
        /// </summary>
        public static string qExternalUserWithoutFilter
        {
            get
            {
                return @"
                        SELECT
                            EUSR_ID,
                            EUSR_LOGIN,
                            EUSR_EMAIL,
                            EUSR_PASSWORD,
                            EUSR_TYPE,
                            EUSR.USR_ID,
                            EUSR_STATUS,
                            EUSR_REGDATE,
                            EUSR_REGUSER,
                            PIU_ID,
                            USR.USR_NAME,
                            EUSR.WPD_ID
 
                        FROM 
                                            EXTERNALUSER EUSR
                            LEFT OUTER JOIN USERS USR         ON USR.USR_ID = EUSR.USR_ID
                        WHERE
                            1 = 1
                        ";
            }
        }

        /// <summary>
        /// Deletes from EXTERNALUSER. With nothing appended after WHERE 1 = 1, every row is
        /// removed, so each added condition must start with AND.
        /// </summary>
        public static string qDeleteWithoutFilter
        {
            get
            {
                return @"
                        DELETE FROM 
                            EXTERNALUSER
                        WHERE
                            1 = 1
					";
            }
        }

        /// <summary>
        /// Lists the user's cards and matching web products where a card application equals an
        /// application the user holds a recharge permission for; the APP_ID comparison is in WHERE.
        /// Joining through applications and permissions can repeat the same card and product, and
        /// DISTINCT collapses those repeats into one row. No status of card or permission is
        /// checked.
        /// </summary>
        public static string qReturnCardExternalUserByUserRechargePermission
        {
            get
            {
                return @"
                        SELECT DISTINCT
                            USR.USR_ID, USR.USR_NAME, CUSR.ISS_ID, CUSR.CD_ID, CUSR.CRD_SNR,
                            WPD.WPD_ID, WPD.WPD_SHORTDESC
                        FROM
                            EXTERNALUSER EUSR INNER JOIN USERS USR ON EUSR.USR_ID = USR.USR_ID
                            INNER JOIN CARDSXUSERS CUSR ON EUSR.USR_ID = CUSR.USR_ID
                            INNER JOIN CARDSXUSERSXAPPLICATIONS CRDUSRAPP ON CUSR.ISS_ID  = CRDUSRAPP.ISS_ID
                                                                         AND CUSR.CD_ID   = CRDUSRAPP.CD_ID
                                                                         AND CUSR.CRD_SNR = CRDUSRAPP.CRD_SNR
                            INNER JOIN WEBPRODUCT WPD ON CUSR.CD_ID = WPD.CD_ID  
                            INNER JOIN USERRECHARGEPERMISSION USRRP ON USR.USR_ID = USRRP.USR_ID
                        WHERE						
	                        USR.USR_ID = >>USR_ID                                                        
                            AND CRDUSRAPP.APP_ID = USRRP.APP_ID
					";
            }
        }

        /// <summary>
        /// Lists active web products reached through the user's active RECHARGEINFO rows, matched
        /// on UT_ID, for which the user has no card yet. The LEFT join with CRDUSR.USR_ID IS NULL
        /// keeps a product only when no CARDSXUSERS row of the user shares its CD_ID. For example,
        /// a user holding a card with CD_ID 5 does not see products with CD_ID 5.
        /// </summary>
        public static string qReturnRelatedProductsWithoutCardCreated
        {
            get
            {
                return @"
                        SELECT
                            USR.USR_ID, USR.USR_NAME, RI.RI_ID, 
                            WPD.WPD_ID, WPD.WPD_SHORTDESC, WPD.WPD_CARDVALUE
                        FROM
                            EXTERNALUSER EUSR INNER JOIN USERS USR ON EUSR.USR_ID = USR.USR_ID
                            INNER JOIN RECHARGEINFO RI ON USR.USR_ID = RI.USR_ID
                            INNER JOIN WEBPRODUCT WPD ON RI.UT_ID = WPD.UT_ID  
                            LEFT OUTER JOIN CARDSXUSERS CRDUSR ON USR.USR_ID = CRDUSR.USR_ID AND WPD.CD_ID = CRDUSR.CD_ID
                        WHERE								
                            USR.USR_ID = >>USR_ID
                            AND RI.RI_STATUS = 'A'
                            AND WPD.WPD_STATUS = 'A'
                            AND CRDUSR.USR_ID IS NULL
					";
            }
        }

        /// <summary>
        /// Same product lookup, but without the card exclusion and without WPD_CARDVALUE, so
        /// products the user already holds a card for are listed too.
        /// </summary>
        public static string qReturnRelatedProductsWithExternalUser
        {
            get
            {
                return @"
                        SELECT
                            USR.USR_ID, USR.USR_NAME, RI.RI_ID, 
                            WPD.WPD_ID, WPD.WPD_SHORTDESC
                        FROM
                            EXTERNALUSER EUSR INNER JOIN USERS USR ON EUSR.USR_ID = USR.USR_ID
                            INNER JOIN RECHARGEINFO RI ON USR.USR_ID = RI.USR_ID
                            INNER JOIN WEBPRODUCT WPD ON RI.UT_ID = WPD.UT_ID                              
                        WHERE								
                            USR.USR_ID = >>USR_ID
                            AND RI.RI_STATUS = 'A'
                            AND WPD.WPD_STATUS = 'A'                            
					";
            }
        }
    }
}
