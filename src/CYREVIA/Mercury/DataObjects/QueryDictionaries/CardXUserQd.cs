/*
 * Fixed SQL texts for reading links between users and cards. Each property returns one query built
 * around CARDSXUSERS, joined as needed to CARDS, USERS, WEBPRODUCT, RECHARGEINFO, CARDIMAGES or
 * CARDSXUSERSXAPPLICATIONS. A card is identified by the three-part key ISS_ID, CD_ID, CRD_SNR, and
 * every join between card tables matches all three columns. Input values are not built into the
 * text; it carries >>NAME placeholders that whoever runs the query must supply. The properties
 * share no state and can be read in any order.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    public static class CardXUserQd
    {
        /// <summary>
        /// Returns the link rows between one user and cards with one CD_ID, including the link's
        /// CI_ID. Any serial number and any link status qualify. The user filter is applied on the
        /// joined USERS row, so a link whose USR_ID has no USERS row is not returned.
        /// </summary>
        public static string qCardUserByUsrIdCdId
        {
            get
            {
                string sql;

                return sql =
                    @"
                        SELECT 
	                           CRD.ISS_ID, CRD.CD_ID, CRD.CRD_SNR, CRDUSR.CI_ID
                        FROM
	                           CARDS CRD INNER  JOIN CARDSXUSERS CRDUSR ON CRD.ISS_ID  = CRDUSR.ISS_ID AND
		                                                                   CRD.CD_ID   = CRDUSR.CD_ID  AND
		                                                                   CRD.CRD_SNR = CRDUSR.CRD_SNR 
	                           INNER  JOIN USERS USR ON CRDUSR.USR_ID = USR.USR_ID   
                        WHERE  
                               USR.USR_ID           = >>USR_ID   
                               AND CRD.CD_ID        = >>CD_ID                                                              	                           
                        ";
            }
        }

        /// <summary>
        /// Returns the user's links with status 'T' or 'A' that belong to one web product. A CD_ID
        /// of -1 turns off the card filter: with CD_ID 5, only CD_ID 5 rows pass, while with -1 the
        /// OR branch is true for every row and only the WPD_ID filter narrows the result.
        /// &gt;&gt;CD_ID appears twice, so both places must get the same value.
        /// </summary>
        public static  string qReturnActiveCardUser
        {
            get
            {
                string sql;

                return sql = @"
                           SELECT 
                             CRDUSR.ISS_ID, CRDUSR.CD_ID, CRDUSR.CRD_SNR, CRD.CRD_STATUS, WPD.WPD_ID, WPD.WPD_SECONDCARDVALUE
                           FROM 
                             CARDSXUSERS CRDUSR INNER JOIN CARDS CRD ON CRDUSR.ISS_ID   = CRD.ISS_ID
                                                                    AND CRDUSR.CD_ID    = CRD.CD_ID
                                                                    AND CRDUSR.CRD_SNR  = CRD.CRD_SNR                             
                             INNER JOIN WEBPRODUCT WPD ON CRDUSR.CD_ID = WPD.CD_ID                                                                                     
                           WHERE
                             CRDUSR.USR_ID = >>USR_ID                              
                             AND CRDUSR.CRDUSR_STATUS IN ('T','A')
                             AND (CRDUSR.CD_ID = >>CD_ID OR >>CD_ID = -1 )
                             AND  WPD.WPD_ID = >>WPD_ID ";
            }
        }

        /// <summary>
        /// Returns the user's links with status 'T', but only for web products whose UT_ID matches
        /// a RECHARGEINFO row of that user with status 'A'. RECHARGEINFO is joined on USR_ID alone,
        /// so two active recharge rows with the same UT_ID return each card row twice. The query
        /// has no CD_ID or WPD_ID filter.
        /// </summary>
        public static string qReturnNoPrintedCard
        {
            get
            {
                string sql;

                return sql = @"
                           SELECT 
                             CRDUSR.ISS_ID, CRDUSR.CD_ID, CRDUSR.CRD_SNR, CRD.CRD_STATUS, WPD.WPD_ID, WPD.WPD_SECONDCARDVALUE 
                           FROM 
                             CARDSXUSERS CRDUSR INNER JOIN CARDS CRD ON CRDUSR.ISS_ID   = CRD.ISS_ID
                                                                    AND CRDUSR.CD_ID    = CRD.CD_ID
                                                                    AND CRDUSR.CRD_SNR  = CRD.CRD_SNR
                             INNER JOIN RECHARGEINFO RI ON CRDUSR.USR_ID = RI.USR_ID                                                                                     
                             INNER JOIN WEBPRODUCT WPD ON CRDUSR.CD_ID = WPD.CD_ID                                                                                     
                           WHERE 
                             CRDUSR.USR_ID = >>USR_ID 
                             AND WPD.UT_ID = RI.UT_ID                            
                             AND RI.RI_STATUS = 'A'                                
                             AND CRDUSR.CRDUSR_STATUS = 'T'                             
                          ";
            }
        }

        /// <summary>
        /// Returns links with status 'I' or 'H' whose CD_ID has no 'T' or 'A' link for the same
        /// user, as tested by the correlated NOT IN subquery. For example, a user with an 'H' link
        /// and a 'T' link for CD_ID 5 gets no rows for CD_ID 5. Only the link whose CI_ID equals
        /// the user's highest CARDIMAGES id for that CD_ID is kept, so links tied to older images
        /// drop out. -1 for CD_ID turns off the card filter, as in qReturnActiveCardUser.
        /// </summary>
        public static string qReturnCanceledCardWithoutRequestNewCard
        {
            get
            {
                string sql;

                return sql = @"
                        SELECT 
                            CRDUSR.ISS_ID, CRDUSR.CD_ID, CRDUSR.CRD_SNR, CRD.CRD_STATUS, WPD.WPD_ID, WPD.WPD_SECONDCARDVALUE 
                        FROM 
                            CARDSXUSERS CRDUSR INNER JOIN CARDS CRD ON CRDUSR.ISS_ID   = CRD.ISS_ID
                                                                   AND CRDUSR.CD_ID    = CRD.CD_ID
                                                                   AND CRDUSR.CRD_SNR  = CRD.CRD_SNR
                            INNER JOIN WEBPRODUCT WPD ON CRDUSR.CD_ID = WPD.CD_ID                                                                                     
                        WHERE 
                            CRDUSR.USR_ID = >>USR_ID
                            AND CRDUSR.CRDUSR_STATUS IN('I', 'H')
                            AND CRDUSR.CD_ID NOT IN (SELECT 
                                                        CRDUSR_B.CD_ID 
                                                    FROM 
                                                        CARDSXUSERS CRDUSR_B INNER JOIN CARDS CRD_B ON CRDUSR_B.ISS_ID   = CRD_B.ISS_ID
                                                                                                   AND CRDUSR_B.CD_ID    = CRD_B.CD_ID
                                                                                                   AND CRDUSR_B.CRD_SNR  = CRD_B.CRD_SNR                                                                                           
                                                   WHERE 
                                                        CRDUSR_B.USR_ID = CRDUSR.USR_ID
                                                        AND CRDUSR_B.CRDUSR_STATUS IN('T', 'A')) 
                            AND CRDUSR.CI_ID IN(SELECT MAX(CI_ID) FROM CARDIMAGES CI WHERE CI.USR_ID = CRDUSR.USR_ID AND CI.CD_ID = CRDUSR.CD_ID)
                            AND (CRDUSR.CD_ID = >>CD_ID OR >>CD_ID = -1 )
                            AND  WPD.WPD_ID = >>WPD_ID                            
                    
                          ";
            }
        }

        /// <summary>
        /// Returns every listed CARDS column for one card, found by its three-part key, together
        /// with the link's CI_ID and USR_ID. Link status is not filtered, so every link of that
        /// card is returned. CRD.CRD_TYPE appears twice in the select list, so code that reads
        /// columns by position must count it at both positions.
        /// </summary>
        public static string qReturnCardUserToCreateSecondCard
        {
            get
            {
                string sql;

                return sql = @"
                           SELECT 
                                CRD.ISS_ID,
                                CRD.CD_ID,
                                CRD.CRD_SNR,
                                CRD.DC_CODE,
                                CRD.CTY_ID,
                                CRD.CRD_CHKDG,                                
                                CRD.CRD_SIZE,
                                CRD.CRD_TYPE,
                                CRD.CRD_VERSION,
                                CRD.CRD_LOTE,
                                CRD.CRD_UPDATESTATUS,
                                CRD.CRD_CERTIFICATE,
                                CRD.CRD_STATUS,
                                CRD.CRD_REGDATE,
                                CRD.CRD_REGUSER,
                                CRD.CRD_TYPE,
                                CRDUSR.CI_ID,                                
                                CRDUSR.USR_ID                                
                           FROM 
                             CARDSXUSERS CRDUSR INNER JOIN CARDS CRD ON CRDUSR.ISS_ID   = CRD.ISS_ID
                                                                    AND CRDUSR.CD_ID    = CRD.CD_ID
                                                                    AND CRDUSR.CRD_SNR  = CRD.CRD_SNR                                                              
                           WHERE 
                             CRDUSR.ISS_ID = >>ISS_ID
                             AND CRDUSR.CD_ID = >>CD_ID
                             AND CRDUSR.CRD_SNR = >>CRD_SNR 
                             
                          ";
            }
        }

        /// <summary>
        /// Uses the same joins and RECHARGEINFO pairing as qReturnNoPrintedCard and repeats rows in
        /// the same way, but accepts link status 'T' or 'A'. It has no CD_ID or WPD_ID filter, so
        /// every qualifying card of the user is returned.
        /// </summary>
        public static string qReturnCardRequested
        {
            get
            {
                string sql;

                return sql = @"
                           SELECT 
                             CRDUSR.ISS_ID, CRDUSR.CD_ID, CRDUSR.CRD_SNR, CRD.CRD_STATUS, WPD.WPD_ID, WPD.WPD_SECONDCARDVALUE
                           FROM 
                             CARDSXUSERS CRDUSR INNER JOIN CARDS CRD ON CRDUSR.ISS_ID   = CRD.ISS_ID
                                                                    AND CRDUSR.CD_ID    = CRD.CD_ID
                                                                    AND CRDUSR.CRD_SNR  = CRD.CRD_SNR
                             INNER JOIN RECHARGEINFO RI ON CRDUSR.USR_ID = RI.USR_ID                                                                                     
                             INNER JOIN WEBPRODUCT WPD ON CRDUSR.CD_ID = WPD.CD_ID                                                                                     
                           WHERE 
                             CRDUSR.USR_ID = >>USR_ID 
                             AND WPD.UT_ID = RI.UT_ID                            
                             AND RI.RI_STATUS = 'A'                                
                             AND CRDUSR.CRDUSR_STATUS IN ('T','A')";
            }
        }

        /// <summary>
        /// Returns one card by its three-part key, with the card's CRD_STATUS and the link's CI_ID
        /// and USR_ID. No status is filtered, so a card linked to several users gives one row per
        /// link.
        /// </summary>
        public static string qGetCardXUser
        {
            get
            {
                string sql;

                return sql = @"
						SELECT 
                                CRD.ISS_ID, CRD.CD_ID, CRD.CRD_SNR, CRD.CRD_STATUS, CRDUSR.CI_ID, CRDUSR.USR_ID																						
							FROM 
								Cards CRD INNER JOIN CardsXUsers CRDUSR ON CRD.ISS_ID   = CRDUSR.ISS_ID
                                                                       AND CRD.CD_ID    = CRDUSR.CD_ID
                                                                       AND CRD.CRD_SNR  = CRDUSR.CRD_SNR
                            WHERE
                                CRD.ISS_ID      = >>ISS_ID    
                                AND CRD.CD_ID   = >>CD_ID   
                                AND CRD.CRD_SNR = >>CRD_SNR
						";
            }
        }

        /// <summary>
        /// Returns card keys from CARDSXUSERSXAPPLICATIONS for one user and application, keeping
        /// only those whose matching CARDSXUSERS row has status 'T'. The user filter reads USR_ID
        /// from the application row, not from the CARDSXUSERS row.
        /// </summary>
        public static string qGetCardWaitingPrintByAppId
        {
            get
            {
                string sql;

                return sql = @"
						SELECT 
                             CRDUSRAPP.ISS_ID, CRDUSRAPP.CD_ID, CRDUSRAPP.CRD_SNR
                        FROM 
                             CARDSXUSERS CRDUSR INNER JOIN CARDSXUSERSXAPPLICATIONS CRDUSRAPP ON CRDUSR.ISS_ID  = CRDUSRAPP.ISS_ID 
                                                                                             AND CRDUSR.CD_ID   = CRDUSRAPP.CD_ID 
                                                                                             AND CRDUSR.CRD_SNR = CRDUSRAPP.CRD_SNR
                        WHERE
                             CRDUSRAPP.USR_ID         = >>USR_ID
                             AND CRDUSRAPP.APP_ID     = >>APP_ID   
                             AND CRDUSR.CRDUSR_STATUS = 'T'                                   
						";
            }
        }

        /// <summary>
        /// Returns the user's links for one issuer and CD_ID across all serial numbers and all
        /// statuses. CRDUSR_STATUS is returned so the caller can choose among them.
        /// </summary>
        public static string qGetCardUserByCdId
        {
            get
            {
                string sql;

                return sql = @"
						SELECT CRDUSR.ISS_ID, 
                               CRDUSR.CD_ID, 
                               CRDUSR.CRD_SNR, 
                               CRDUSR.CRDUSR_STATUS
                          FROM CARDSXUSERS CRDUSR 
                         WHERE CRDUSR.USR_ID = >>USR_ID  
                           AND CRDUSR.ISS_ID = >>ISS_ID  
                           AND CRDUSR.CD_ID  = >>CD_ID                                                          
						";
            }
        }

        /// <summary>
        /// Finds the user tied to one card. Because MAX is an aggregate with no GROUP BY, the query
        /// always returns exactly one row: the highest USR_ID when several links exist, or a null
        /// USR_ID when none exist. The caller must therefore test for null, not for an empty
        /// result.
        /// </summary>
        public static string qGetUserIdByCard
        {
            get
            {
                string sql;

                return sql = @"
						SELECT MAX(CRDUSR.USR_ID) AS USR_ID
                          FROM CARDSXUSERS CRDUSR 
                         WHERE CRDUSR.ISS_ID   = >>ISS_ID  
                           AND CRDUSR.CD_ID    = >>CD_ID                                                          
                           AND CRDUSR.CRD_SNR  = >>CRD_SNR
						";
            }
        }
    }
}
