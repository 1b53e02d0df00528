/*
 * Holds the SQL texts for reading card records. The texts use Oracle syntax such as NVL, TO_CHAR,
 * CONNECT BY and || concatenation. Each property getter returns a fixed string literal, and the
 * class keeps no state. Before a text can run, the caller must replace its >>NAME markers, or fill
 * the {0} slot with string.Format in the case of qCardListGrid. Most queries take the card key
 * ISS_ID, CD_ID and CRD_SNR. Three of them walk the replacement chain between CARDIMAGES rows,
 * where an image's CI_HLSID holds the CI_ID of the image before it.
 */
using System.Data.OleDb;

namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    /// <summary>
    /// Query texts whose parameters are written as &gt;&gt;NAME. These markers must be replaced
    /// before the text is run. The texts are not valid SQL as they stand.
    /// </summary>
    public static class CardQd
    {




        #region qCardCheckExists
        /// <summary>
        /// Takes the three parts of the card key, and all three must be replaced. The caller reads
        /// a single scalar: 0 means no card, and any higher value means at least one CARDS row
        /// matches.
        /// </summary>
        public static string qCardCheckExists
        {
            // Each call returns the same literal text. Calling Replace on it gives a new string
            // and leaves the property unchanged, so the markers must be replaced again for every
            // run.
            get
            {
                // Returns a count rather than rows, so the result is 0 when the card does not
                // exist.
                return @"
                        SELECT 
							COUNT(ISS_ID)	                            
						FROM 
							CARDS
						WHERE
								ISS_ID  = >>ISS_ID
	                        AND	CD_ID	= >>CD_ID
	                        AND	CRD_SNR = >>CRD_SNR
						";
            }
        }
        #endregion

        /// <summary>
        /// Lists the stock rows of every card linked to &gt;&gt;USR_ID, with the user id placed
        /// first. Because the CARDSTOCK join is an inner join, a card with no stock row does not
        /// appear. CS.* means the columns after USR_ID follow the CARDSTOCK table definition, so
        /// readers should read them by name.
        /// </summary>
        public static string qCardHibridbyUsrId
        {
            get
            {
                // NOT IN ('A', 'I') also drops rows whose CRDSTK_STATUS is NULL, because a
                // comparison with NULL is never true. One user with three linked cards in stock
                // gives up to three rows.
                return @"
                         SELECT CU.USR_ID, CS.*
                           FROM CARDSXUSERS CU
                          INNER JOIN CARDSTOCK CS ON CU.ISS_ID = CS.ISS_ID
                                                 AND CU.CD_ID = CS.CD_ID
                                                 AND CU.CRD_SNR = CS.CRD_SNR
                          WHERE CU.USR_ID = >>USR_ID
                            AND CS.CRDSTK_STATUS NOT IN ('A', 'I')
                         ";
            }
        }

        #region qCardExternalCheckExists
        /// <summary>
        /// Takes the card key and &gt;&gt;USR_ID. A row is returned only when the card is linked to
        /// that user and the link's CI_ID has a matching CARDIMAGES row, because both of those
        /// joins are inner joins. Stock data and external-record data are optional.
        /// </summary>
        public static string qCardExternalCheckExists
        {
            get
            {
                // NVL takes CRD_INTSNR from CARDSTOCK and falls back to CARDS when there is no
                // stock row or its value is NULL. The ERCD_STATUS != 'I' test sits in the join, so
                // a card whose only external rows are inactive still comes back, with NULL
                // external columns. Each non-inactive external row repeats the card row, and
                // ERCD_ID tells those rows apart.
                return @"
                        SELECT 
                                C.ISS_ID,
                                C.CD_ID,
                                C.CRD_SNR,
                                C.DC_CODE,
                                C.CTY_ID,
                                C.CRD_CHKDG,
                                NVL(CS.CRD_INTSNR,C.CRD_INTSNR) CRD_INTSNR,
                                C.CRD_SIZE,
                                C.CRD_TYPE,
                                C.CRD_VERSION,
                                C.CRD_LOTE,
                                C.CRD_UPDATESTATUS,
                                C.CRD_CERTIFICATE,
                                C.CRD_STATUS,
                                C.CRD_REGDATE,
                                C.CRD_REGUSER,
                                CXU.CI_ID,
                                CI.CI_HLSID,
                                CS.CTE_ID,
                                CXU.USR_ID,
                                CS.CRDSTK_STATUS,
                                ERC.ERCD_STATUS,
                                ERC.ERCD_ID
						FROM 
							    CARDS C
                                LEFT JOIN CARDSTOCK CS ON C.ISS_ID = CS.ISS_ID AND C.CD_ID = CS.CD_ID AND C.CRD_SNR = CS.CRD_SNR
                                LEFT JOIN EXTERNALRECORDCARDDT ERC ON C.ISS_ID = ERC.ISS_ID AND C.CD_ID = ERC.CD_ID AND C.CRD_SNR = ERC.CRD_SNR AND ERC.ERCD_STATUS != 'I'
                                INNER JOIN CARDSXUSERS CXU ON C.ISS_ID = CXU.ISS_ID AND C.CD_ID = CXU.CD_ID AND C.CRD_SNR = CXU.CRD_SNR
                                INNER JOIN CARDIMAGES CI ON CXU.USR_ID = CI.USR_ID AND CXU.CI_ID = CI.CI_ID
						WHERE
								C.ISS_ID  = >>ISS_ID
	                    AND	    C.CD_ID	= >>CD_ID
	                    AND	    C.CRD_SNR = >>CRD_SNR
	                    AND	    CXU.USR_ID = >>USR_ID
						";
            }
        }
        #endregion

        #region qCardList
        /// <summary>
        /// Its only marker is &gt;&gt;PRV_ID. Card status is not filtered, so inactive cards are
        /// listed too. PRVGRP_DESC is NULL when the staff row's group has no PROVIDERGROUPS row for
        /// this provider. RICUSR_NAME is NULL when there is no active corporate user.
        /// </summary>
        public static string qCardList
        {
            // There is no ORDER BY, so rows come back in whatever order the database gives.
            get
            {

                // Cards of users who hold active recharge info under >>PRV_ID. A user with several
                // active staff rows, or with several active corporate users, produces repeated
                // card rows.
                return @"SELECT
                              CRD.ISS_ID, 
                              CRD.CD_ID,
                              CRD.CRD_SNR,                              
                              CRD.CRD_REGDATE,
                              CRD.CRD_STATUS ,
                              PRVGRP.PRVGRP_DESC,
                              CRDUSR.CRDUSR_DATEPRINT,
                              RICU.RICUSR_NAME
                          FROM CARDS CRD 
                         INNER JOIN CARDSXUSERS CRDUSR 
                            ON CRD.ISS_ID  = CRDUSR.ISS_ID 
                           AND CRD.CD_ID   = CRDUSR.CD_ID  
                           AND CRD.CRD_SNR = CRDUSR.CRD_SNR 
                         INNER JOIN RECHARGEINFO RI 
                            ON RI.USR_ID = CRDUSR.USR_ID AND RI.RI_STATUS = 'A'
                         INNER JOIN RECHARGEINFOSTAFFS RISTF 
                            ON RI.RI_ID = RISTF.RI_ID AND RISTF.RISTF_STATUS = 'A'
                          LEFT JOIN RECHARGEINFOCORPUSER RICU 
                            ON RICU.RI_ID = RI.RI_ID
                           AND RICU.RICUSR_STATUS = 'A'
                          LEFT OUTER JOIN PROVIDERGROUPS PRVGRP 
                            ON RISTF.PRVGRP_SEQNBR = PRVGRP.PRVGRP_SEQNBR 
                           AND RI.PRV_ID = PRVGRP.PRV_ID  
                         WHERE RI.PRV_ID = >>PRV_ID";
            }
        }
        #endregion

        #region qCardListByProvider
        /// <summary>
        /// Uses the same recharge-info and staff joins as qCardList but without the corporate-user
        /// join, and returns only the key columns. CRD_SNR uses an eight-zero mask, so 1234 becomes
        /// ' 00001234'. In Oracle, a number too wide for its mask, such as ISS_ID 100 under '00',
        /// comes out as hash marks instead of digits.
        /// </summary>
        public static string qCardListByProvider
        {
            // The second sort key orders the repeated rows of one card by group sequence. In an
            // ascending Oracle sort, NULLs come last by default, so rows with no group follow that
            // card's grouped rows.
            get
            {


                // The key columns come back as text: TO_CHAR with '00' gives 2 digits plus a sign
                // position, for example 5 becomes ' 05'. Callers may need to trim the result. Only
                // cards with CD_ID 12 are listed, highest serial first.
                return @"
                       SELECT TO_CHAR(CRD.ISS_ID,'00') AS ISS_ID,
                              TO_CHAR(CRD.CD_ID,'00') AS CD_ID,
                              TO_CHAR(CRD.CRD_SNR,'00000000') AS CRD_SNR
                         FROM CARDS CRD
                        INNER JOIN CARDSXUSERS CRDUSR
                           ON CRD.ISS_ID = CRDUSR.ISS_ID
                          AND CRD.CD_ID = CRDUSR.CD_ID
                          AND CRD.CRD_SNR = CRDUSR.CRD_SNR
                        INNER JOIN RECHARGEINFO RI
                           ON RI.USR_ID = CRDUSR.USR_ID
                          AND RI.RI_STATUS = 'A'
                        INNER JOIN RECHARGEINFOSTAFFS RISTF
                           ON RI.RI_ID = RISTF.RI_ID
                          AND RISTF.RISTF_STATUS = 'A'
                         LEFT OUTER JOIN PROVIDERGROUPS PRVGRP
                           ON RISTF.PRVGRP_SEQNBR = PRVGRP.PRVGRP_SEQNBR
                          AND RI.PRV_ID = PRVGRP.PRV_ID
                        WHERE RI.PRV_ID = >>PRV_ID
                          AND CRD.CD_ID IN (12)
                     ORDER BY CRD.CRD_SNR DESC, 
                              PRVGRP.PRVGRP_SEQNBR ASC                                            
                        ";
            }
        }
        #endregion

        #region qCardCount
        /// <summary>
        /// Has no markers, so the text can run as it is. It counts across every issuer and card
        /// type. COUNT always returns exactly one row, so an empty table gives a single 0, not an
        /// empty result.
        /// </summary>
        public static string qCardCount
        {
            get
            {
                // Counts only cards with status A.
                return @"
                        SELECT 
                                COUNT(C.ISS_ID)
						FROM 
							CARDS C
                         WHERE
							C.CRD_STATUS = 'A' 
						";
            }
        }
        #endregion

        #region qCardExternalByCpf
        /// <summary>
        /// Its only marker is &gt;&gt;USRDOC_NUMBER. The subquery compares it by plain equality, so
        /// the value must be formatted exactly as it is stored. CRD_INTSNR comes only from
        /// CARDSTOCK here, with no fallback to CARDS, so it is NULL when the card has no stock row.
        /// </summary>
        public static string qCardExternalByCpf
        {
            // Unlike qCardExternalCheckExists, the EXTERNALRECORDCARDDT join has no status filter,
            // so inactive external rows also appear. HLR_ACTION is NULL for a card with no hotlist
            // entry. A user with two such documents under one number still shows each card once
            // per join match, because IN does not multiply rows.
            get
            {
                // Returns every card, except those with status I, whose holder has an active
                // document of DT_ID 6 matching >>USRDOC_NUMBER. The hotlist and external-record
                // joins are unfiltered, so one card can appear on several rows.
                return @"
                        SELECT C.ISS_ID,
                               C.CD_ID,
                               C.CRD_SNR,
                               C.DC_CODE,
                               C.CTY_ID,
                               C.CRD_CHKDG,
                               CS.CRD_INTSNR,
                               C.CRD_SIZE,
                               C.CRD_TYPE,
                               C.CRD_VERSION,
                               C.CRD_LOTE,
                               C.CRD_UPDATESTATUS,
                               C.CRD_CERTIFICATE,
                               C.CRD_STATUS,
                               C.CRD_REGDATE,
                               C.CRD_REGUSER,
                               CXU.CI_ID,
                               CS.CTE_ID,
                               CXU.USR_ID,
                               CS.CRDSTK_STATUS,
                               ERC.ERCD_STATUS,
                               HLR.HLR_ACTION
                          FROM CARDS C
                          LEFT JOIN CARDSTOCK CS ON C.ISS_ID = CS.ISS_ID
                                                AND C.CD_ID = CS.CD_ID
                                                AND C.CRD_SNR = CS.CRD_SNR
                          LEFT JOIN hotlistsingle hls ON C.ISS_ID = hls.ISS_ID
                                                AND C.CD_ID = hls.CD_ID
                                                AND C.CRD_SNR = hls.CRD_SNR
                          LEFT JOIN hotlistreason hlr ON hlr.hlr_ID = hls.hlr_ID
                          LEFT JOIN EXTERNALRECORDCARDDT ERC ON C.ISS_ID = ERC.ISS_ID
                                                            AND C.CD_ID = ERC.CD_ID
                                                            AND C.CRD_SNR = ERC.CRD_SNR
                         INNER JOIN CARDSXUSERS CXU ON C.ISS_ID = CXU.ISS_ID
                                                   AND C.CD_ID = CXU.CD_ID
                                                   AND C.CRD_SNR = CXU.CRD_SNR
                         WHERE CXU.USR_ID IN   (SELECT USR_ID
                                                  FROM USERDOCUMENTS UD
                                                 WHERE UD.DT_ID = 6
                                                   AND UD.USRDOC_STATUS = 'A'
                                                   AND UD.USRDOC_NUMBER = >>USRDOC_NUMBER
                                                   )
                           AND C.CRD_STATUS != 'I'
						";
            }
        }
        #endregion

        #region qCardVtByCardHibryd
        /// <summary>
        /// Markers are ISS_ID, CD_ID, CRD_SNR and CD_ID_SOURCE. Replacing the last one with 12,13
        /// gives IN (12,13). Trace: the given card sits on image 30, image 30 has CI_HLSID 20, and
        /// image 20 has CI_HLSID 10. The chain then yields cards on images 30, 20 and 10, listed in
        /// that order.
        /// </summary>
        public static string qCardVtByCardHibryd
        {
            // If the CI_HLSID links form a loop, CONNECT BY without NOCYCLE makes Oracle raise an
            // error. Every row whose CI_ID equals the start image begins its own walk. Several
            // cards on one image, or several hotlist rows for one card, therefore multiply the
            // output.
            get
            {

                // Replacement-card trace for the card given by ISS_ID, CD_ID and CRD_SNR. The
                // inner select gathers every card of the same user. CONNECT BY then walks from the
                // card's own image through CI_HLSID to earlier images. >>CD_ID_SOURCE is placed
                // inside IN (...), so it takes a comma-separated list. The filters on CRD_INTSNR
                // and CD_ID are applied after the hierarchy is built, so a filtered row can still
                // link the chain. Rows come out newest image first by CI_ID.
                return @"
                            SELECT *
                              FROM (SELECT CXU.USR_ID,
                                           CXU2.ISS_ID,
                                           CXU2.CD_ID,
                                           CXU2.CRD_SNR,
                                           C.CRD_INTSNR,
                                           C.CRD_STATUS,
                                           CXU2.CI_ID,
                                           CI_HLSID,
                                           CXU.CI_ID CXU_CI_ID,
                                           CXU2.CRDUSR_STATUS,
                                           HLR.HLR_ID,
                                           HLR.HLR_ACTION
                                      FROM CARDSXUSERS CXU
                                     INNER JOIN CARDIMAGES CI ON CI.USR_ID = CXU.USR_ID
                                     INNER JOIN CARDSXUSERS CXU2 ON CI.USR_ID = CXU2.USR_ID
                                                                AND CI.CI_ID = CXU2.CI_ID
                                     INNER JOIN CARDS C ON C.ISS_ID = CXU2.ISS_ID
                                                       AND C.CD_ID = CXU2.CD_ID
                                                       AND C.CRD_SNR = CXU2.CRD_SNR
                                      LEFT JOIN HOTLISTSINGLE HLS ON HLS.ISS_ID = CXU2.ISS_ID
                                                                 AND HLS.CD_ID = CXU2.CD_ID
                                                                 AND HLS.CRD_SNR = CXU2.CRD_SNR
                                      LEFT JOIN HOTLISTREASON HLR ON HLS.HLR_ID = HLR.HLR_ID
                                     WHERE CXU.ISS_ID = >>ISS_ID
                                       AND CXU.CD_ID = >>CD_ID
                                       AND CXU.CRD_SNR = >>CRD_SNR)
                             WHERE CRD_INTSNR IS NOT NULL
                               AND CD_ID IN (>>CD_ID_SOURCE)
                             START WITH CI_ID = CXU_CI_ID
                            CONNECT BY PRIOR CI_HLSID = CI_ID
                             ORDER BY CI_ID DESC
                          ";
            }
        }
        #endregion
        #region qCardListGrid
        /// <summary>
        /// Has no &gt;&gt;markers. For example, string.Format(qCardListGrid, " AND C.CD_ID = 12")
        /// ends the WHERE clause with CRD_STATUS = 'A' AND C.CD_ID = 12. PRVGRP_DESC is a single
        /// space on every row, so the column exists even though no group table is joined.
        /// CRD_IDENTIFYNBR joins the key parts without padding or separator: ISS_ID 1, CD_ID 12 and
        /// CRD_SNR 345 give 112345.
        /// </summary>
        public static string qCardListGrid
        {
            // Calling string.Format with no argument for {0} throws FormatException. If the text
            // is sent without formatting, the literal {0} reaches Oracle and the statement fails
            // to parse.
            get
            {

                // The identifier column is built with Oracle TO_CHAR and ||, like the other texts in
                // this class that use Oracle NVL, TO_CHAR and CONNECT BY. {0} is filled by string.Format, so the
                // caller must supply either an empty string or a condition that starts with AND.
                // Literal braces cannot be added to this text without escaping them.
                return @"
                        SELECT 
                                C.ISS_ID,
                                C.CD_ID,
                                C.CRD_SNR,
                                C.DC_CODE,
                                C.CTY_ID,
                                C.CRD_CHKDG,
                                C.CRD_INTSNR,
                                C.CRD_SIZE,
                                C.CRD_TYPE,
                                C.CRD_VERSION,
                                C.CRD_LOTE,
                                C.CRD_UPDATESTATUS,
                                C.CRD_CERTIFICATE,
                                C.CRD_STATUS,
                                C.CRD_REGDATE,
                                C.CRD_REGUSER,
                                ' ' as PRVGRP_DESC,
                                TO_CHAR(C.ISS_ID) || TO_CHAR(C.CD_ID) || TO_CHAR(C.CRD_SNR) AS CRD_IDENTIFYNBR
						FROM 
							CARDS C
                         WHERE
							C.CRD_STATUS = 'A' {0}
						";
            }
        }
        #endregion qCardListGrid

        #region qCardAtiveListByUsrIdCdId
        /// <summary>
        /// Markers are &gt;&gt;CD_ID and &gt;&gt;USR_ID; replacing &gt;&gt;CD_ID with 12, 13 lists
        /// both types. Because the user is fixed, the result has one row per active card link of
        /// that user. CI_ID lets the caller go on to the link's image, as the chain queries do.
        /// </summary>
        public  static string qCardAtiveListByUsrIdCdId
        {
            // Has no ORDER BY. An empty result means the user is not active or not exported, or
            // has no active card of the given types.
            get
            {
                // >>CD_ID is placed inside IN (...), so it can be a list. Only active, exported
                // users whose card and link are both active are returned.
                return @"
                        SELECT 
	                           CRD.ISS_ID, 
	                           CRD.CD_ID,
	                           CRD.CRD_SNR,
	                           USR.USR_ID,
	                           USR.USR_NAME,
	                           CRD.CRD_REGDATE,
	                           CRDUSR.CI_ID
                        FROM
	                           CARDS CRD
	                    INNER  JOIN CARDSXUSERS CRDUSR
		                         ON CRD.ISS_ID  = CRDUSR.ISS_ID AND
		                            CRD.CD_ID   = CRDUSR.CD_ID  AND
		                            CRD.CRD_SNR = CRDUSR.CRD_SNR 
	                    INNER  JOIN USERS USR
		                         ON CRDUSR.USR_ID = USR.USR_ID   
                        WHERE  USR.USR_STATUS		= 'A'
	                    AND    CRDUSR.CRDUSR_STATUS = 'A'
	                    AND    CRD.CRD_STATUS       = 'A'
                        AND    USR.USR_EXPORTDATE   IS NOT NULL
                        AND    CRD.CD_ID            IN  (>>CD_ID)
                        and    USR.USR_ID           = >>USR_ID   

						";
            }
        }
        #endregion

        #region qCardForCiIdByUsrIdNewCardId
        /// <summary>
        /// Takes the user and the card key. Trace: the card is on image 30, and image 30 has
        /// CI_HLSID 20. CU2 then matches every link of the same user on image 20, whatever its
        /// CD_ID or status, so more than one row can come back. The USR columns always describe the
        /// given user.
        /// </summary>
        public  static string qCardForCiIdByUsrIdNewCardId
        {
            // When the starting image's CI_HLSID is NULL, the CU2 join matches nothing and the
            // result is empty, which marks the start of the chain. HLR_EXTACTION and ERCD_STATUS
            // are NULL when the earlier card has no hotlist or external row.
            get
            {
                // Follows one step back through the chain. It starts from the given card's image
                // and reads CI_HLSID from it, then returns the card whose CI_ID equals that value.
                // Both subselects must give at most one row per card, or Oracle raises an error.
                // ERCD_STATUS is taken from the row with the highest ERCM_ID. If that ERCM_ID has
                // more than one detail row, the query fails.
                return @"
                         SELECT CRD.ISS_ID,
                                CRD.CD_ID,
                                CRD.CRD_SNR,
                                CRD.CRD_INTSNR,
                                CRD.CRD_STATUS,
                                CRD.CRD_CHKDG,
                                USR.USR_ID,
                                USR.USR_NAME,
                                CRD.CRD_REGDATE,
                                CU2.CI_ID,
                                (SELECT HLR.HLR_EXTACTION
                                   FROM HOTLISTSINGLE HLS
                                  INNER JOIN HOTLISTREASON HLR ON HLS.HLR_ID = HLR.HLR_ID
                                  WHERE CRD.ISS_ID = HLS.ISS_ID
                                    AND CRD.CD_ID = HLS.CD_ID
                                    AND CRD.CRD_SNR = HLS.CRD_SNR) HLR_EXTACTION,
                                (SELECT ERCD.ERCD_STATUS
                                 FROM   EXTERNALRECORDCARDDT ERCD
                                 WHERE  CRD.ISS_ID = ERCD.ISS_ID
                                 AND    CRD.CD_ID = ERCD.CD_ID
                                 AND    CRD.CRD_SNR = ERCD.CRD_SNR
                                 AND    ERCM_ID = (SELECT MAX(ERCD1.ERCM_ID)
                                                    FROM EXTERNALRECORDCARDDT ERCD1
                                                   WHERE ERCD1.ISS_ID = ERCD.ISS_ID
                                                     AND ERCD1.CD_ID = ERCD.CD_ID
                                                     AND ERCD1.CRD_SNR = ERCD.CRD_SNR)) ERCD_STATUS
                           FROM CARDSXUSERS CU1
                          INNER JOIN CARDIMAGES CI ON CU1.USR_ID = CI.USR_ID
                                                  AND CU1.CI_ID = CI.CI_ID
                          INNER JOIN CARDSXUSERS CU2 ON CU1.USR_ID = CU2.USR_ID
                                                    AND CI.CI_HLSID = CU2.CI_ID
                          INNER JOIN USERS USR ON CU1.USR_ID = USR.USR_ID
                          INNER JOIN CARDS CRD ON CRD.ISS_ID = CU2.ISS_ID
                                              AND CRD.CD_ID = CU2.CD_ID
                                              AND CRD.CRD_SNR = CU2.CRD_SNR
                          WHERE USR.USR_EXPORTDATE IS NOT NULL
                            AND USR.USR_STATUS = 'A'
                            AND CU1.USR_ID = >>USR_ID
                            AND CU1.CRD_SNR = >>CRD_SNR
                            AND CU1.CD_ID = >>CD_ID
                            AND CU1.ISS_ID = >>ISS_ID
						";
            }
        }
        #endregion

        #region qNextCardForCiIdByCard
        /// <summary>
        /// Trace: the card is on image 20, and image 30 has CI_HLSID 20. The result holds cards of
        /// the same user on image 30 that have the card's own CD_ID and status T or A. A newer card
        /// of another type, or one with a different status, is not returned, whereas the backward
        /// step applies neither filter.
        /// </summary>
        public  static string qNextCardForCiIdByCard
        {
            // An empty result means no later image points at this card's image, or that image has
            // no follow-on card of the same type with status T or A. The scalar subselects follow
            // the same one-row rule as in the backward query.
            get
            {
                // Follows one step forward, the opposite of qCardForCiIdByUsrIdNewCardId. It finds
                // images whose CI_HLSID points at the given card's CI_ID, then keeps the card of
                // the same CD_ID with status T or A. No USR_ID is asked for, because the user
                // comes from the card itself. Several follow-on cards give several rows.
                return @"
                         SELECT CRD.ISS_ID,
                                CRD.CD_ID,
                                CRD.CRD_SNR,
                                CRD.CRD_INTSNR,
                                CRD.CRD_STATUS,
                                CRD.CRD_CHKDG,
                                USR.USR_ID,
                                USR.USR_NAME,
                                CRD.CRD_REGDATE,
                                CU2.CI_ID,
                                (SELECT HLR.HLR_EXTACTION
                                   FROM HOTLISTSINGLE HLS
                                  INNER JOIN HOTLISTREASON HLR ON HLS.HLR_ID = HLR.HLR_ID
                                  WHERE CRD.ISS_ID = HLS.ISS_ID
                                    AND CRD.CD_ID = HLS.CD_ID
                                    AND CRD.CRD_SNR = HLS.CRD_SNR) HLR_EXTACTION,
                                (SELECT ERCD.ERCD_STATUS
                                 FROM   EXTERNALRECORDCARDDT ERCD
                                 WHERE  CRD.ISS_ID = ERCD.ISS_ID
                                 AND    CRD.CD_ID = ERCD.CD_ID
                                 AND    CRD.CRD_SNR = ERCD.CRD_SNR
                                 AND    ERCM_ID = (SELECT MAX(ERCD1.ERCM_ID)
                                                    FROM EXTERNALRECORDCARDDT ERCD1
                                                   WHERE ERCD1.ISS_ID = ERCD.ISS_ID
                                                     AND ERCD1.CD_ID = ERCD.CD_ID
                                                     AND ERCD1.CRD_SNR = ERCD.CRD_SNR)) ERCD_STATUS
                           FROM CARDSXUSERS CU1
                          INNER JOIN CARDIMAGES CI ON CU1.USR_ID = CI.USR_ID
                                                  AND CU1.CI_ID = CI.CI_HLSID
                          INNER JOIN CARDSXUSERS CU2 ON CU1.USR_ID = CU2.USR_ID
                                                    AND CU1.CD_ID = CU2.CD_ID
                                                    AND CI.CI_ID = CU2.CI_ID
                          INNER JOIN USERS USR ON CU1.USR_ID = USR.USR_ID
                          INNER JOIN CARDS CRD ON CRD.ISS_ID = CU2.ISS_ID
                                              AND CRD.CD_ID = CU2.CD_ID
                                              AND CRD.CRD_SNR = CU2.CRD_SNR
                                              AND CRD_STATUS IN ('T','A')
                          WHERE USR.USR_EXPORTDATE IS NOT NULL
                            AND USR.USR_STATUS = 'A'
                            AND CU1.CRD_SNR = >>CRD_SNR
                            AND CU1.CD_ID = >>CD_ID
                            AND CU1.ISS_ID = >>ISS_ID
						";
            }
        }
        #endregion

        #region qLastCardTransactionsByApplication
        /// <summary>
        /// Takes the card key. Example: a card with two CARDSXUSERSXAPPLICATIONS rows and one
        /// CARDSXUSERS row gives two rows. If the card has two CARDSXUSERS rows, it gives four. The
        /// third alias is MAX_TNS_CARDACCOUNT, so readers must use that exact name.
        /// </summary>
        public  static string qLastCardTransactionsByApplication
        {
            // The CARDACCOUNT subselect has no CUT_ID filter, so every account row of the
            // application counts toward its maximum. The usage and account tables are matched on
            // APP_ID and APP_ISS_ID, not on the link.
            get
            {
                // For each application on the card, this returns the highest transaction sequence
                // numbers in CARDUSAGE, CARDUSAGEVALIDPASSENGERS and CARDACCOUNT. The usage counts
                // look only at CUT_ID 1 and 2. Any of the three values is NULL when that table has
                // no matching row. One row is returned per application row, repeated for each
                // CARDSXUSERS row of the card.
                return @"   
                          SELECT
                                CRD.ISS_ID, CRD.CD_ID, CRD.CRD_SNR, CRDUSRAPP.APP_ID, CRDUSRAPP.APP_ISS_ID,

                                (SELECT MAX(CU.CU_TSN) FROM CARDUSAGE CU WHERE CU.ISS_ID     = CRD.ISS_ID
                                                                           AND CU.CD_ID      = CRD.CD_ID
                                                                           AND CU.CRD_SNR    = CRD.CRD_SNR
                                                                           AND CU.APP_ID     = CRDUSRAPP.APP_ID
                                                                           AND CU.APP_ISS_ID = CRDUSRAPP.APP_ISS_ID
                                                                           AND CU.CUT_ID IN (1, 2)) AS MAX_TSN_CARDUSAGE, 
                                                                          
                                (SELECT MAX(CU.CU_TSN) FROM CARDUSAGEVALIDPASSENGERS CU WHERE CU.ISS_ID     = CRD.ISS_ID
                                                                                          AND CU.CD_ID      = CRD.CD_ID
                                                                                          AND CU.CRD_SNR    = CRD.CRD_SNR
                                                                                          AND CU.APP_ID     = CRDUSRAPP.APP_ID
                                                                                          AND CU.APP_ISS_ID = CRDUSRAPP.APP_ISS_ID
                                                                                          AND CU.CUT_ID IN (1, 2)) AS MAX_TSN_CARDUSAGEVP, 
                                                                                                                       
                                (SELECT MAX(CAC.CAC_TSN) FROM CARDACCOUNT CAC WHERE CAC.ISS_ID     = CRD.ISS_ID
                                                                                AND CAC.CD_ID      = CRD.CD_ID
                                                                                AND CAC.APP_ID     = CRDUSRAPP.APP_ID
                                                                                AND CAC.APP_ISS_ID = CRDUSRAPP.APP_ISS_ID  
                                                                                AND CAC.CRD_SNR = CRD.CRD_SNR) AS MAX_TNS_CARDACCOUNT                                              
                             FROM
                                 CARDS CRD INNER JOIN CARDSXUSERS CRDUSR ON CRD.ISS_ID  = CRDUSR.ISS_ID
                                                                        AND CRD.CD_ID   = CRDUSR.CD_ID
                                                                        AND CRD.CRD_SNR = CRDUSR.CRD_SNR 
                                 INNER JOIN CARDSXUSERSXAPPLICATIONS CRDUSRAPP ON CRDUSR.ISS_ID  = CRDUSRAPP.ISS_ID                                               
                                                                              AND CRDUSR.CD_ID   = CRDUSRAPP.CD_ID
                                                                              AND CRDUSR.CRD_SNR = CRDUSRAPP.CRD_SNR                                                
                             WHERE 
                                 CRD.ISS_ID         = >>ISS_ID
                                 AND CRD.CD_ID      = >>CD_ID
                                 AND CRD.CRD_SNR    = >>CRD_SNR                                                      
                            ";
            }
        }        
        #endregion qLastCardTransactionsByApplication

        #region qCardListGridByProviderGroup
        /// <summary>
        /// &gt;&gt;PRV_ID appears twice, once in the group join and once in WHERE. Both must be
        /// replaced, or the leftover marker makes the statement invalid.
        /// </summary>
        public static string qCardListGridByProviderGroup
        {
            get
            {

                // No PROVIDERGROUPS column is selected, so the left join can change the result
                // only by matching more than one group row. NOT IN ('H', 'I') also drops cards and
                // links whose status is NULL. Each active staff row of a recharge info repeats the
                // card key.
                return @"
                        SELECT 
							CRDUSR.ISS_ID, CRDUSR.CD_ID, CRDUSR.CRD_SNR                          								
						FROM 	 
                            RECHARGEINFO RI INNER JOIN RECHARGEINFOSTAFFS RISTF ON RI.RI_ID = RISTF.RI_ID 
							INNER JOIN USERS USR ON RI.USR_ID = USR.USR_ID
							INNER JOIN CARDSXUSERS CRDUSR ON CRDUSR.USR_ID = USR.USR_ID
							INNER JOIN CARDS CRD ON CRD.ISS_ID = CRDUSR.ISS_ID 
								                AND CRD.CD_ID = CRDUSR.CD_ID 
								                AND CRD.CRD_SNR = CRDUSR.CRD_SNR
                            LEFT OUTER JOIN PROVIDERGROUPS PRVGRP ON RISTF.PRVGRP_SEQNBR = PRVGRP.PRVGRP_SEQNBR AND PRVGRP.PRV_ID = >>PRV_ID                                                                     
						WHERE 								                            
							RI.PRV_ID                   = >>PRV_ID
                            AND RI.RI_STATUS            = 'A' 
                            AND RISTF.RISTF_STATUS      = 'A' 
                            AND CRD.CRD_STATUS          NOT IN ('H', 'I')
                            AND CRDUSR.CRDUSR_STATUS    NOT IN ('H', 'I')
                        ";
            }
        }
        #endregion qCardListGridByProviderGroup

        #region qGetCard
        /// <summary>
        /// SELECT * means the columns follow the CARDS table definition, so readers should use
        /// column names rather than positions.
        /// </summary>
        public static string qGetCard
        {
            get
            {
                // At most one row per card key, assuming that key is unique in CARDS.
                return @"
                        SELECT 
							*
						FROM 
							CARDS
						WHERE
							ISS_ID  = >>ISS_ID
	                        AND	CD_ID	= >>CD_ID
	                        AND	CRD_SNR = >>CRD_SNR
						";
            }
        }
        #endregion

        #region qRechargeOrderCard                                         
        /// <summary>
        /// Takes &gt;&gt;PRV_ID and the card key. The master join uses provider, transaction id and
        /// sequence number together. Each order detail line for the card gives one row, and
        /// ROD_STATUS is not filtered, so lines of any status appear.
        /// </summary>
        public static string qRechargeOrderCard
        {
            get
            {
                // Only master rows with ROM_RECSTAT A are included, ordered by receipt number.
                return @"
                        SELECT      
                              ROM.ROM_RECEIPTNBR,
                              ROM.ROM_STATUS,
                              ROD.ROD_AMOUNT, 
                              ROD.ROD_STATUS,
                              ROD.ISS_ID, 
                              ROD.CD_ID,
                              ROD.CRD_SNR
                        FROM
                              RECHARGEORDERDT ROD INNER JOIN RECHARGEORDERMT ROM ON ROD.PRV_ID = ROM.PRV_ID AND ROD.ROM_TRANID = ROM.ROM_TRANID
                                                                                                            AND ROD.ROM_SEQNBR = ROM.ROM_SEQNBR                                                                                                                                                    
                        WHERE     
                              ROD.PRV_ID              = >>PRV_ID
                              AND ROD.ISS_ID          = >>ISS_ID
                              AND ROD.CD_ID           = >>CD_ID
                              AND ROD.CRD_SNR         = >>CRD_SNR
                              AND ROM.ROM_RECSTAT = 'A'
                        ORDER BY 
                              ROM.ROM_RECEIPTNBR ASC
                        ";
            }
        }
        #endregion qRechargeOrderCard

        #region qGetNameUsersByCard                                        
        /// <summary>
        /// The link's CRDUSR_STATUS is not checked, so a user joined through an inactive link is
        /// still listed. Several links to the same user give repeated rows.
        /// </summary>
        public static string qGetNameUsersByCard
        {
            get
            {
                // Lists only users with status A. A card linked to no such user returns no rows.
                return @"SELECT U.USR_ID, U.USR_NAME
                        FROM CARDSXUSERS CXU
                            INNER JOIN USERS U
                            ON CXU.USR_ID = U.USR_ID
                            AND U.USR_STATUS='A'
                        WHERE CXU.ISS_ID = >>ISS_ID
                            AND CXU.CD_ID = >>CD_ID
                            AND CXU.CRD_SNR = >>CRD_SNR";
            }
        }      
        #endregion

        #region qCardInfo
        /// <summary>
        /// Takes &gt;&gt;PRV_ID and the card key. RI_STATUS is not filtered here, but an active
        /// staff row is required, so a card whose recharge info has no active staff row returns
        /// nothing. Trace: with no card order, CRDMT.TPS_ID is NULL, NVL turns it into 0, and the
        /// provider-address branch is chosen. PRVAD cannot match a NULL PRVADD_SEQNBR, so every
        /// address column is NULL.
        /// </summary>
        public static string qCardInfo
        {
            // The RECHARGEINFOCORPUSER join has no status filter, unlike qCardList, so inactive
            // corporate users appear. With several of them, the card row repeats once for each.
            get
            {
                // Full card detail for one provider. When the card order has no store (TPS_ID null
                // or 0), the address comes from the provider's address row. Otherwise it comes
                // from the store, and the number, complement, district, city and ZIP columns are
                // left blank. NVL(...,'') returns NULL in Oracle, because an empty string is NULL
                // there. The DT_ID = 8 document join adds no columns, but each matching document
                // repeats the row. So do extra order, hotlist, staff and corporate-user rows.
                return @"
                     SELECT PRVGRP.PRVGRP_SEQNBR,
                            PRVGRP.PRVGRP_DESC,
                            CRD.ISS_ID, 
                            CRD.CD_ID,
                            CRD.CRD_SNR,
                            P.PRV_ID,
                            P.PRV_DESC,
                            USR.USR_ID,
                            USR.USR_NAME,
                            CRD.CRD_REGDATE,
                            CRDUSR.CI_ID,                             
                            CRD.CRD_STATUS,
                            CRDUSR.CRDUSR_DATEPRINT,
                            NVL(CASE WHEN NVL(CRDMT.TPS_ID,0) = 0 THEN PRVAD.PRVADD_ADDRESS ELSE TPS.TPS_ADDRESS END,'') ADDRESS,                                                       
                            NVL(CASE WHEN NVL(CRDMT.TPS_ID,0) = 0 THEN PRVAD.PRVADD_ADDNBR ELSE ''  END,'')  ADDNBR,                            
                            NVL(CASE WHEN NVL(CRDMT.TPS_ID,0) = 0 THEN PRVAD.PRVADD_ADDCOMP ELSE '' END,'')  ADDCOMP,                            
                            NVL(CASE WHEN NVL(CRDMT.TPS_ID,0) = 0 THEN PRVAD.PRVADD_DISTRICT ELSE '' END,'') DISTRICT,                            
                            NVL(CASE WHEN NVL(CRDMT.TPS_ID,0) = 0 THEN PRVAD.PRVADD_CITY ELSE '' END,'')     CITY,
                            NVL(CASE WHEN NVL(CRDMT.TPS_ID,0) = 0 THEN PRVAD.PRVADD_ZIP ELSE '' END,'')      ZIP,
                            TPS.TPS_DESC,
                            HLR.HLR_ID,
                            HLR.HLR_DESC,
                            RI.RI_ID,
                            RCP.RICUSR_ID,
                            RCP.RICUSR_NAME,
                            RCP.RICUSR_DOCNBR1,           
                            RCP.RICUSR_PHONENUMBER
                       FROM CARDS CRD
                INNER  JOIN CARDSXUSERS CRDUSR
                         ON CRD.ISS_ID  = CRDUSR.ISS_ID AND
                            CRD.CD_ID   = CRDUSR.CD_ID  AND
                            CRD.CRD_SNR = CRDUSR.CRD_SNR 
                INNER  JOIN USERS USR
                         ON CRDUSR.USR_ID = USR.USR_ID                                                         
                  LEFT JOIN  (SELECT UD.*
                                FROM USERDOCUMENTS UD
                               WHERE UD.DT_ID = 8
                                 AND UD.USRDOC_STATUS = 'A') UD
                         ON UD.USR_ID  = USR.USR_ID                                  
                 INNER JOIN RECHARGEINFO RI
                         ON USR.USR_ID = RI.USR_ID       
                 INNER JOIN RECHARGEINFOSTAFFS RISTF 
                         ON RI.RI_ID = RISTF.RI_ID AND RISTF.RISTF_STATUS = 'A'                              
                 INNER JOIN PROVIDERS P
                         ON RI.PRV_ID = P.PRV_ID
                  LEFT JOIN CARDORDERDT CRDDT
                         ON CRD.ISS_ID  = CRDDT.ISS_ID AND
                            CRD.CD_ID   = CRDDT.CD_ID  AND
                            CRD.CRD_SNR = CRDDT.CRD_SNR
                  LEFT JOIN CARDORDERMT CRDMT
                         ON CRDMT.COM_ID     = CRDDT.COM_ID                       
                  LEFT JOIN TranspProviderStore TPS
                         ON TPS.TPS_ID    = CRDMT.TPS_ID
                  LEFT JOIN PROVIDERADDRESSES PRVAD
                         ON PRVAD.PRV_ID        = P.PRV_ID
                        AND PRVAD.PRVADD_SEQNBR = CRDMT.PRVADD_SEQNBR
                  LEFT JOIN HotListSingle HLS
                         ON CRD.ISS_ID  = HLS.ISS_ID AND
                            CRD.CD_ID   = HLS.CD_ID  AND
                            CRD.CRD_SNR = HLS.CRD_SNR                             
                  LEFT JOIN HotListReason HLR
                         ON HLR.HLR_ID = HLS.HLR_ID          
            LEFT OUTER JOIN PROVIDERGROUPS PRVGRP                   
                         ON RISTF.PRVGRP_SEQNBR = PRVGRP.PRVGRP_SEQNBR AND RI.PRV_ID = PRVGRP.PRV_ID   
                  LEFT JOIN RECHARGEINFOCORPUSER RCP
                         ON RI.RI_ID = RCP.RI_ID                               
                      WHERE RI.PRV_ID     = >>PRV_ID AND
                            CRD.ISS_ID    = >>ISS_ID AND
                            CRD.CD_ID     = >>CD_ID  AND
                            CRD.CRD_SNR   = >>CRD_SNR";
            }
        }
        #endregion qCardInfo

        #region qCardInfoActive
        /// <summary>
        /// Takes &gt;&gt;PRV_ID and the card key, and only the key and status are returned.
        /// RI_STATUS is not checked, so inactive recharge info still qualifies. An empty result
        /// means the card has another status or is not linked to a user with recharge info under
        /// that provider.
        /// </summary>
        public static string qCardInfoActive
        {
            // The caller can count rows to test whether the card is active for the provider.
            // Reading only the first row is enough, since every repeat carries the same values.
            get
            {
                // Returns a row only for cards with status A or T. The row repeats for each
                // recharge-info row the user has under >>PRV_ID.
                return @"
                     SELECT 
                            CRD.ISS_ID, 
                            CRD.CD_ID,
                            CRD.CRD_SNR,                            
                            CRD.CRD_STATUS                           
                       FROM 
                            CARDS CRD
                INNER  JOIN CARDSXUSERS CRDUSR
                         ON CRD.ISS_ID  = CRDUSR.ISS_ID AND
                            CRD.CD_ID   = CRDUSR.CD_ID  AND
                            CRD.CRD_SNR = CRDUSR.CRD_SNR 
                 INNER JOIN RECHARGEINFO RI
                         ON CRDUSR.USR_ID = RI.USR_ID 
                 WHERE 
                       
                       CRD.CRD_STATUS IN ('A', 'T') AND
                       RI.PRV_ID         = >>PRV_ID AND
                       CRD.ISS_ID        = >>ISS_ID AND
                       CRD.CD_ID         = >>CD_ID  AND
                       CRD.CRD_SNR       = >>CRD_SNR";
            }
        }
        #endregion qCardInfoActive
    }
}
