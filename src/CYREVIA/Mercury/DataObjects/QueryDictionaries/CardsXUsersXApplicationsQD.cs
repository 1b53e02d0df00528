/*
 * Holds the SQL that reads user application rows on a card, keyed by ISS_ID, CD_ID and CRD_SNR.
 * One query gathers the sector and counter data needed to unblock a card, one pairs the
 * applications of an origin card and a destination card for a credit transfer, and one reads a
 * single row by its full key. Each query uses >>NAME tokens that must be replaced before
 * execution.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    public static class CardsXUsersXApplicationsQd
    {
        #region 02/09/2015 - Sistema MVC
        /// <summary>
        /// Each row describes one application on the card, with its card-type sector, sector BU and
        /// the counter index of the external template version recorded for the card. Every join is
        /// inner, so a card with no ERCD row in status 'A', or whose recorded template version has
        /// no EXTERNALCARDTEMPLATE row for the application, returns nothing. The CI_ID match sits
        /// in the APPLICATIONS join but still filters like any other condition.
        /// </summary>
        public static string qReturnCardsXUsersXApplicationsToUnblockCard
        {
            get
            {
                return @" 
                            SELECT C.ISS_ID,
                                   C.CD_ID,
                                   C.CRD_SNR,
                                   CXUXA.USR_ID,
                                   CXUXA.CI_ID,
                                   APP_ISS_ID,
                                   CIXA.APP_ID,
                                   CIXA.CIAPP_SEQNBR,
                                   CTXAS.CTYAPPSEC_SECTOR,
                                   CTXAS.CTYAPPSEC_SECBU,
                                   ECT.ECTE_CTRINDEX
                              FROM CARDS C
                             INNER JOIN CARDSXUSERSXAPPLICATIONS CXUXA ON CXUXA.ISS_ID     = C.ISS_ID
                                                                      AND CXUXA.CD_ID      = C.CD_ID
                                                                      AND CXUXA.CRD_SNR    = C.CRD_SNR
                             INNER JOIN CARDIMAGESXAPPLICATIONS  CIXA  ON C.ISS_ID         = CIXA.ISS_ID
                                                                      AND CXUXA.USR_ID     = CIXA.USR_ID
                                                                      AND CXUXA.APP_ID     = CIXA.APP_ID
                             INNER JOIN CARDTYPESXAPPSSECTORS    CTXAS ON CXUXA.ISS_ID     = CTXAS.ISS_ID
                                                                      AND CXUXA.APP_ID     = CTXAS.APP_ID
                                                                      AND CTXAS.CTY_ID     = C.CTY_ID
                             INNER JOIN EXTERNALRECORDCARDDT      ERCD ON ERCD.ISS_ID      = C.ISS_ID
                                                                      AND ERCD.CD_ID       = C.CD_ID
                                                                      AND ERCD.CRD_SNR     = C.CRD_SNR
                             INNER JOIN APPLICATIONS                 A ON A.ISS_ID         = C.ISS_ID
                                                                      AND A.APP_ID         = CIXA.APP_ID
                                                                      AND CIXA.CI_ID       = CXUXA.CI_ID
                             INNER JOIN EXTERNALCARDTEMPLATE       ECT ON ECT.ISS_ID       = C.ISS_ID
                                                                      AND ECT.APP_ID       = CIXA.APP_ID
                                                                      AND ECT.CTE_ID       = ERCD.ERCD_CTE_ID
                                                                      AND ECT.ECTE_VERSION = ERCD.ERCD_TEMPLATEVERSION
                                                                      AND ERCD.ERCD_STATUS = 'A'
                             WHERE  
	                                  C.ISS_ID  = >>ISS_ID
                             AND	  C.CD_ID	= >>CD_ID
                             AND	  C.CRD_SNR = >>CRD_SNR ";
            }
        }

        /// <summary>
        /// Returns the origin card's rows only for applications, matched on APP_ISS_ID and APP_ID,
        /// that also exist on the destination card. For example, with origin apps A and B and
        /// destination apps B and C, only B is returned, with CIAPP_SEQNBR_DEST taken from the
        /// destination's B row. The scalar subquery needs at most one destination row per
        /// application, or the database raises an error. Each destination token appears twice and
        /// each occurrence must be replaced.
        /// </summary>
        public static string qReturnCardsXUsersXApplicationsToTransferCredit
        {
            get
            {
                return @"
                         SELECT CUA.* ,
                                  ( SELECT CUA1.CIAPP_SEQNBR CIAPP_SEQNBR_DEST
                                    FROM   CARDSXUSERSXAPPLICATIONS CUA1
                                    WHERE  CUA1.ISS_ID = >>ISS_ID_DEST
                                    AND    CUA1.CD_ID = >>CD_ID_DEST
                                    AND    CUA1.CRD_SNR = >>CRD_SNR_DEST
                                    AND    CUA.APP_ISS_ID = CUA1.APP_ISS_ID
                                    AND    CUA.APP_ID = CUA1.APP_ID ) CIAPP_SEQNBR_DEST
                         FROM   CARDSXUSERSXAPPLICATIONS CUA
                         WHERE  CUA.ISS_ID  = >>ISS_ID_ORIG
                         AND    CUA.CD_ID   = >>CD_ID_ORIG
                         AND    CUA.CRD_SNR = >>CRD_SNR_ORIG
                         AND    1 = 1
                         AND    2 = 2
                         AND    EXISTS( SELECT 1
                                        FROM   CARDSXUSERSXAPPLICATIONS CUA1
                                        WHERE  CUA1.ISS_ID = >>ISS_ID_DEST
                                        AND    CUA1.CD_ID = >>CD_ID_DEST
                                        AND    CUA1.CRD_SNR = >>CRD_SNR_DEST
                                        AND    CUA.APP_ISS_ID = CUA1.APP_ISS_ID
                                        AND    CUA.APP_ID = CUA1.APP_ID )
                        ";
            }
        }

        /// <summary>
        /// Matches all seven key columns, so every token must be replaced and a missing value gives
        /// no rows.
        /// </summary>
        public static string qReturnCardsXUsersXApplicationsById
        {
            get
            {
                return @"
                         SELECT CUA.*
                         FROM   CARDSXUSERSXAPPLICATIONS CUA
                         WHERE  CUA.ISS_ID  = >>ISS_ID
                         AND    CUA.CD_ID   = >>CD_ID
                         AND    CUA.CRD_SNR = >>CRD_SNR
                         AND    CUA.USR_ID = >>USR_ID
                         AND    CUA.APP_ISS_ID = >>APP_ISS_ID
                         AND    CUA.APP_ID = >>APP_ID
                         AND    CUA.CI_ID = >>CI_ID

                        ";
            }
        }
        #endregion
    }
}
