/*
 * Holds the SQL text and per-instance fields for a serializable card object, plus two constructors
 * that hand all loading to Build. Almost every query identifies a card by the key triple ISS_ID,
 * CD_ID and CRD_SNR, and links it to a user through CARDSXUSERS. Inputs are written as >>NAME
 * placeholders inside the SQL text; the one exception carries a {0} format slot instead. The
 * public CONST_ strings can be read by other classes, while the remaining constants are private to
 * Card. The only choice between the two constructors is whether Build receives a
 * Framework.DataBase.Transaction.
 */
using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.Globalization;

namespace CYREVIA.Mercury.Library.Class
{
    [Serializable]
    public partial class Card : Base.Object
    {
        /// <summary>
        /// Returns the key triple and CRD_CHKDG for each card linked to one user. The status filter
        /// sits in the INNER JOIN condition, so a link row whose card is not in status 'A' or 'T'
        /// drops out exactly as it would under a WHERE clause. Example: a user with three links
        /// whose cards have statuses 'A', 'B' and 'T' gets two rows back. There is no ORDER BY, so
        /// row order is up to the database.
        /// </summary>
        public const String CONST_CardInfoAtivo = @"
                                                    SELECT CXU.ISS_ID,
                                                           CXU.CD_ID,
                                                           CXU.CRD_SNR,
                                                           CRD.CRD_CHKDG
                                                      FROM CARDSXUSERS CXU
                                                     INNER JOIN CARDS CRD ON CXU.ISS_ID = CRD.ISS_ID
                                                                         AND CXU.CD_ID = CRD.CD_ID
                                                                         AND CXU.CRD_SNR = CRD.CRD_SNR
                                                                         AND CRD.CRD_STATUS IN ('A', 'T')
                                                     WHERE CXU.USR_ID = >>USR_ID";

        /// <summary>
        /// Same columns and status filter as CONST_CardInfoAtivo, but also narrowed to one card
        /// design through &gt;&gt;CD_ID. It yields at most the user's qualifying cards of that
        /// design. The placeholders are written as "=&gt;&gt;" with no space, which is still the
        /// same &gt;&gt;NAME marker form used elsewhere.
        /// </summary>
        public const String CONST_CardInfoAtivoByCD = @"
                                                    SELECT CXU.ISS_ID,
                                                           CXU.CD_ID,
                                                           CXU.CRD_SNR,
                                                           CRD.CRD_CHKDG
                                                      FROM CARDSXUSERS CXU
                                                     INNER JOIN CARDS CRD ON CXU.ISS_ID = CRD.ISS_ID
                                                                         AND CXU.CD_ID = CRD.CD_ID
                                                                         AND CXU.CRD_SNR = CRD.CRD_SNR
                                                                         AND CRD.CRD_STATUS IN ('A', 'T')
                                                     WHERE CXU.USR_ID =>>USR_ID
                                                       AND CXU.CD_ID =>>CD_ID";

        /// <summary>
        /// Finds credit transfers that originate from the user and whose CTS_CODE is anything other
        /// than 'C'. The transfer is matched to the given card only through the CI_ID on that
        /// card's CARDSXUSERS row, so transfers made under a different CI_ID of the same user are
        /// not returned. The text is built by concatenation with explicit "\r\n" breaks rather than
        /// as a verbatim string. It returns the transfer code plus its registration and effective
        /// dates.
        /// </summary>
        public const String CONST_VerifyCreditTransfer =
                                                "SELECT CRED.CTS_CODE,\r\n" +
                                                "                                                                  CRED.CT_REGDATE,\r\n" +
                                                "                                                                  CRED.CT_EFFECTDATE\r\n" +
                                                "                                                             FROM CARDSXUSERS CU\r\n" +
                                                "                                                             JOIN CREDITTRANSFER CRED \r\n" +
                                                "                                                               ON CRED.USR_ID_ORIG = CU.USR_ID\r\n" +
                                                "                                                              AND CRED.CI_ID_ORIG = CU.CI_ID\r\n" +
                                                "                                                            WHERE CRED.CTS_CODE NOT IN ('C')                                                             \r\n" +
                                                "                                                              AND CRED.USR_ID_ORIG = >>USR_ID\r\n" +
                                                "                                                              AND CU.ISS_ID = >>ISS_ID\r\n" +
                                                "                                                              AND CU.CD_ID = >>CD_ID\r\n" +
                                                "                                                              AND CU.CRD_SNR = >>CRD_SNR";

        /// <summary>
        /// Lists every card linked to the user with no status filter. This is the wider counterpart
        /// of CONST_CardInfoAtivo and adds the link dates, CRD_STATUS and CRD_SECONDCOPYTAX. Rows
        /// are sorted by ISS_ID, then CD_ID, then CRD_SNR, so callers can rely on key order.
        /// Example: keys (1,5,20) and (1,3,99) come back as (1,3,99) first.
        /// </summary>
        public const String CONST_CardInfo =
                                                @"SELECT CXU.ISS_ID, 
                                                      CXU.CD_ID, 
                                                      CXU.CRD_SNR, 
                                                      CXU.CRDUSR_REGDATE,
                                                      CXU.CRDUSR_DATEPRINT,
                                                      CXU.CRDUSR_DATERECORD,
                                                      CRD.CRD_STATUS, 
                                                      CRD.CRD_CHKDG, 
                                                      CRD.CRD_SECONDCOPYTAX
                                                 FROM CARDSXUSERS CXU
                                                INNER JOIN CARDS CRD 
                                                   ON CXU.ISS_ID = CRD.ISS_ID
                                                  AND CXU.CD_ID = CRD.CD_ID
                                                  AND CXU.CRD_SNR = CRD.CRD_SNR
                                                WHERE CXU.USR_ID = >>USR_ID
                                                ORDER BY CXU.ISS_ID,
                                                         CXU.CD_ID,
                                                         CXU.CRD_SNR
                                                         ";

        /// <summary>
        /// Pairs each card key with the owning user's name, aliased as MF_ISS_ID, MF_CD_ID,
        /// MF_CRD_SNR and USERNAME. The {0} slot between the join and the ORDER BY must be filled
        /// by string formatting before the text is run, or it reaches the database literally.
        /// Results are ordered by USR_NAME.
        /// </summary>
        public const String CONST_CardInfo_UserName =
                                                @"SELECT CARDSXUSERS.ISS_ID AS  MF_ISS_ID,
                                                               CARDSXUSERS.CD_ID AS MF_CD_ID ,
                                                               CARDSXUSERS.CRD_SNR AS MF_CRD_SNR,
                                                               USERS.USR_NAME AS USERNAME
                                                          FROM CARDSXUSERS JOIN USERS ON CARDSXUSERS.USR_ID = USERS.USR_ID
                                                            {0}
                                                         ORDER BY USR_NAME";

        

        #region Const Querys

        /// <summary>
        /// Private variant of CONST_CardInfo with only the key triple, CRD_STATUS and CRD_CHKDG. It
        /// has no ORDER BY, so row order is not guaranteed.
        /// </summary>
        const String QUERY_CardInfo =                       @"SELECT CXU.ISS_ID, 
                                                       CXU.CD_ID, 
                                                       CXU.CRD_SNR,  
                                                       CRD.CRD_STATUS,  
                                                       CRD.CRD_CHKDG 
                                                  FROM CARDSXUSERS CXU
                                                 INNER JOIN CARDS CRD 
                                                    ON CXU.ISS_ID = CRD.ISS_ID
                                                   AND CXU.CD_ID = CRD.CD_ID
                                                   AND CXU.CRD_SNR = CRD.CRD_SNR
                                                 WHERE CXU.USR_ID = >>USR_ID";

        /// <summary>
        /// Private variant of CONST_CardInfo_UserName with no format slot, no WHERE and no ORDER
        /// BY. As written it returns every card-to-user link in the table, in no set order.
        /// </summary>
        const String QUERY_CardInfo_UserName =          @"SELECT CARDSXUSERS.ISS_ID AS  MF_ISS_ID,
                                                                CARDSXUSERS.CD_ID AS MF_CD_ID ,
                                                                CARDSXUSERS.CRD_SNR AS MF_CRD_SNR,
                                                                USERS.USR_NAME AS USERNAME
                                                           FROM CARDSXUSERS JOIN USERS 
                                                             ON CARDSXUSERS.USR_ID = USERS.USR_ID";

        /// <summary>
        /// Reads CRDUSR_JOBNBR from the link row or rows of one card. If a card has more than one
        /// CARDSXUSERS row, each row's job number is returned.
        /// </summary>
        const String QUERY_CARDJOBNBR =                     @"SELECT CRDUSR_JOBNBR 
                                                    FROM CARDSXUSERS 
                                                   WHERE ISS_ID = >>ISS_ID 
                                                     AND CD_ID = >>CD_ID 
                                                     AND CRD_SNR = >>CRD_SNR";

        /// <summary>
        /// Resolves a card's key triple from its internal serial CRD_INTSNR. The serial is also
        /// echoed back in the result. More than one row comes back if that serial is not unique in
        /// CARDS.
        /// </summary>
        const String QUERYCARDDATA =                        @"SELECT ISS_ID,
                                                      CD_ID, 
                                                      CRD_SNR, 
                                                      CRD_INTSNR 
                                                 FROM CARDS 
                                                WHERE CRD_INTSNR = >>CRD_INTSNR";

        /// <summary>
        /// Counts the user's link rows for a design whose CRDUSR_STATUS is 'A' or 'T'. It returns 0
        /// rather than no row when nothing matches. The text is identical to QUERYOTHERCDID.
        /// </summary>
        const String QUERYHAVEOTHERCDID =                    @"SELECT COUNT(1) 
                                                      FROM CARDSXUSERS 
                                                     WHERE CRDUSR_STATUS IN ('A','T') 
                                                       AND CD_ID = >>CD_ID 
                                                       AND USR_ID = >>USR_ID";

        /// <summary>
        /// Reads CRD_STATUS straight from CARDS for one key triple, without touching CARDSXUSERS.
        /// </summary>
        const String QUERYDCARDSTATUS =                 @"SELECT CRD_STATUS 
                                                    FROM CARDS 
                                                   WHERE CARDS.ISS_ID = >>ISS_ID 
                                                     AND CARDS.CD_ID  = >>CD_ID 
                                                     AND CRD_SNR = >>CRD_SNR";

        /// <summary>
        /// Returns the card's CD_ID when the card's user holds a RECHARGEINFO row in status 'A' for
        /// provider &gt;&gt;PRV_ID whose RI_ID differs from &gt;&gt;RI_ID. An empty result
        /// therefore means no other active recharge record for that provider exists. The join to
        /// PROVIDERS only requires the provider row to exist, since none of its columns are
        /// selected. Each qualifying recharge row adds a row, so duplicates are possible.
        /// </summary>
        const String QUERYCARDPROVIDER =                @"SELECT C.CD_ID 
							                     FROM CARDS             B 
							                     JOIN CARDSXUSERS       C 
							                     ON C.ISS_ID = B.ISS_ID 
							                     AND C.CD_ID = B.CD_ID 
							                     AND C.CRD_SNR = B.CRD_SNR 
							                     JOIN RECHARGEINFO      D
                                                 ON D.RI_STATUS = 'A'
							                     AND C.USR_ID = D.USR_ID 
							                     JOIN PROVIDERS         E 
							                     ON D.PRV_ID = E.PRV_ID 
							                     WHERE B.ISS_ID  = >>ISS_ID
							                     AND B.CD_ID   = >>CD_ID
							                     AND B.CRD_SNR = >>CRD_SNR
							                     AND D.PRV_ID = >>PRV_ID
							                     AND RI_ID <> >>RI_ID";

        /// <summary>
        /// Returns the full CARDSXUSERSXAPPLICATIONS rows for one card and one application id, with
        /// no status filter.
        /// </summary>
        const String QUERYAPPLICATIONVT =               @"SELECT * FROM 
							CARDSXUSERSXAPPLICATIONS 
                            WHERE ISS_ID = >>ISS_ID
							AND CD_ID = >>CD_ID
							AND CRD_SNR = >>CRD_SNR
							AND APP_ID = >>APP_ID";

        /// <summary>
        /// Same as QUERYAPPLICATIONVT, but the application id sits inside IN (...). Whatever is
        /// placed at &gt;&gt;APP_ID must therefore form a valid IN list; a single id also works.
        /// </summary>
        const String QUERYAPPLICATIONVT_2 =             @"SELECT * FROM 
							CARDSXUSERSXAPPLICATIONS 
                            WHERE ISS_ID = >>ISS_ID
							AND CD_ID = >>CD_ID
							AND CRD_SNR = >>CRD_SNR
							AND APP_ID in (>>APP_ID)";

        /// <summary>
        /// Finds the user's link rows in status 'T' or 'A' for the requested design or for any
        /// design that CARDDESIGNTRANSFER maps from it with CDT_STATUS 'A'. The inner join to
        /// CARDSXUSERSXAPPLICATIONS drops cards that have no application row and repeats a card
        /// once per application row. Example: with a transfer 10→12 in status 'A' and a user card
        /// on design 12 holding two applications, &gt;&gt;CD_ID = 10 returns that card twice.
        /// </summary>
        const String QUERYWAITINGCARD =                 @"SELECT CXU.ISS_ID,
                                                         CXU.CD_ID,
                                                         CXU.CRD_SNR,
                                                         CXU.USR_ID,
                                                         CXU.CI_ID 
                                                    FROM CARDSXUSERS CXU
                                                   INNER JOIN CARDSXUSERSXAPPLICATIONS CXUXA
                                                      ON CXUXA.ISS_ID = CXU.ISS_ID
                                                     AND CXUXA.CD_ID = CXU.CD_ID
                                                     AND CXUXA.CRD_SNR = CXU.CRD_SNR
                                                   WHERE CXU.USR_ID = >>USR_ID 
                                                     AND (CXU.CD_ID = >>CD_ID OR (CXU.CD_ID IN (SELECT CD_ID_DEST
                                                                                                  FROM CARDDESIGNTRANSFER
                                                                                                 WHERE CD_ID_ORIG = >>CD_ID
                                                                                                   AND CDT_STATUS = 'A')
                                                        )) 
                                                     AND CRDUSR_STATUS IN ('T','A')";
        /// <summary>
        /// Looser form of QUERYWAITINGCARD that returns all of the user's 'T' or 'A' link rows. It
        /// applies no design filter and no application join, so cards without applications are
        /// included and none are repeated.
        /// </summary>
        const String QUERYWAITINGCARDSPARK =            @"SELECT ISS_ID,
                                                              CD_ID,
                                                              CRD_SNR,
                                                              USR_ID,
                                                              CI_ID 
                                                         FROM CARDSXUSERS 
                                                        WHERE USR_ID = >>USR_ID 
                                                          AND CRDUSR_STATUS IN ('T','A')";

        /// <summary>
        /// Loads one card with SELECT * across its hotlist entry, design, type, user link, recharge
        /// info and hotlist reason. Design and type are inner joins, so a card missing either
        /// yields no row at all. Only hotlist entries in status 'A' are attached, and the reason is
        /// reached through that entry. Several users or recharge rows multiply the result, and
        /// shared column names such as ISS_ID appear more than once.
        /// </summary>
        const String QUERYCARDBUILDDATA =               @"SELECT * FROM CARDS 
					LEFT JOIN HOTLISTSINGLE ON (CARDS.ISS_ID = HOTLISTSINGLE.ISS_ID AND CARDS.CD_ID = HOTLISTSINGLE.CD_ID AND CARDS.CRD_SNR = HOTLISTSINGLE.CRD_SNR AND HOTLISTSINGLE.HLS_STATUS = 'A') 
					INNER JOIN CARDDESIGN ON (CARDS.CD_ID = CARDDESIGN.CD_ID) 
					INNER JOIN CARDTYPES ON (CARDS.CTY_ID = CARDTYPES.CTY_ID) 
					LEFT JOIN CARDSXUSERS ON (CARDS.ISS_ID = CARDSXUSERS.ISS_ID AND CARDS.CD_ID = CARDSXUSERS.CD_ID AND CARDS.CRD_SNR = CARDSXUSERS.CRD_SNR) 
					LEFT JOIN RECHARGEINFO ON (CARDSXUSERS.USR_ID = RECHARGEINFO.USR_ID)
					LEFT JOIN HOTLISTREASON ON (HOTLISTSINGLE.HLR_ID = HOTLISTREASON.HLR_ID)  
					WHERE CARDS.ISS_ID = >>ISS_ID AND CARDS.CD_ID = >>CD_ID AND CARDS.CRD_SNR = >>CRD_SNR";

        /// <summary>
        /// Lists the distinct PRV_ID values reachable from one card. The path runs card → user link
        /// → CARDIMAGESXAPPSXRECHARGEINFO by user → RECHARGEINFO by RI_ID. DISTINCT collapses
        /// repeats that arise when several images or applications point at the same provider.
        /// </summary>
        const String QUERYCARDRIID =                      @"SELECT DISTINCT RI.PRV_ID 
					FROM CARDS C 
					JOIN CARDSXUSERS CU 
					  ON C.ISS_ID = CU.ISS_ID
					 AND C.CD_ID  = CU.CD_ID 
					 AND C.CRD_SNR = CU.CRD_SNR 
					JOIN CARDIMAGESXAPPSXRECHARGEINFO CIRI 
					  ON CIRI.USR_ID = CU.USR_ID 
					 JOIN RECHARGEINFO RI
					  ON CIRI.RI_ID = RI.RI_ID 
					WHERE C.ISS_ID  = >>ISS_ID
					  AND C.CD_ID   = >>CD_ID
					  AND C.CRD_SNR = >>CRD_SNR";

        /// <summary>
        /// Reads the per-application settings of one card template by CTE_ID. The same
        /// twelve-column list appears in QUERYCARDTEMPLATESXAPPLICATIONS and
        /// QUERYCARDTEMPLATEXAPPS, so a single reader can consume all three.
        /// </summary>
        const String QUERYCARDSELECTTEMPLATE =       @"SELECT ISS_ID,
                                                                APP_ID,
                                                                PUT_ID,
                                                                TG_ID,
                                                                VP_ID,
                                                                LG_ID,
                                                                LM_ID,
                                                                VT_ID,
                                                                DS_ID,
                                                                CTA_VALDATEQTY,
                                                                CTA_PERUSELIMIT,
                                                                CTA_RESTRICT 
                                                           FROM CARDTEMPLATESXAPPLICATIONS 
                                                          WHERE CTE_ID = >>CTE_ID";

 /// <summary>
 /// Selects template-application settings by APP_ID. The inner join to CARDTEMPLATES keeps only
 /// rows whose CTE_ID exists there, which is what separates it from QUERYCARDTEMPLATEXAPPS.
 /// </summary>
 const String QUERYCARDTEMPLATESXAPPLICATIONS =      @"SELECT ISS_ID,
                                                                        APP_ID,
                                                                        PUT_ID,
                                                                        TG_ID,
                                                                        VP_ID,
                                                                        LG_ID,
                                                                        LM_ID,
                                                                        VT_ID,
                                                                        DS_ID,
                                                                        CTA_VALDATEQTY,
                                                                        CTA_PERUSELIMIT,
                                                                        CTA_RESTRICT 
                                                                   FROM CARDTEMPLATESXAPPLICATIONS 
                                                                  INNER JOIN CARDTEMPLATES 
                                                                     ON CARDTEMPLATESXAPPLICATIONS.CTE_ID = CARDTEMPLATES.CTE_ID 
                                                                  WHERE APP_ID = >>APP_ID";

        /// <summary>
        /// Counts recharge order detail rows for one card whose master row has ROM_RECSTAT 'A' and
        /// ROM_STATUS 'N'. The master is matched on transaction id, sequence number and provider
        /// together. Several filter columns are unqualified, so each must exist in only one of the
        /// two tables for the query to parse.
        /// </summary>
        const String QUERYCOUNTCARDSROD =                       @"SELECT COUNT(1) 
                                                      FROM RECHARGEORDERDT 
                                                      JOIN RECHARGEORDERMT  
                                                        ON RECHARGEORDERDT.ROM_TRANID = RECHARGEORDERMT.ROM_TRANID 
                                                       AND RECHARGEORDERDT.ROM_SEQNBR = RECHARGEORDERMT.ROM_SEQNBR 
                                                       AND RECHARGEORDERDT.PRV_ID = RECHARGEORDERMT.PRV_ID  
                                                     WHERE ISS_ID = >>ISS_ID 
                                                       AND CD_ID = >>CD_ID 
                                                       AND CRD_SNR = >>CRD_SNR 
                                                       AND ROM_RECSTAT = 'A' 
                                                       AND ROM_STATUS = 'N'";

        /// <summary>
        /// Returns USR_ID from RECHARGEINFO for every user linked to the card. A user with no
        /// recharge row is absent, and a user with several recharge rows appears several times.
        /// </summary>
        const String QUERYUSERSCARDS =                          @"SELECT USR_ID 
                                                   FROM RECHARGEINFO 
                                                  WHERE USR_ID IN (SELECT USR_ID 
                                                                     FROM CARDSXUSERS 
                                                                    WHERE ISS_ID = >>ISS_ID 
                                                                      AND CD_ID = >>CD_ID 
                                                                      AND CRD_SNR = >>CRD_SNR)";

        /// <summary>
        /// Returns the full CARDACCOUNT rows for one key triple; the WHERE lists CD_ID before
        /// ISS_ID, but the same three columns are matched.
        /// </summary>
        const String QUERYCARDACCOUNT =                         @"SELECT * 
                                                    FROM CARDACCOUNT 
                                                   WHERE CD_ID = >>CD_ID 
                                                     AND ISS_ID = >>ISS_ID 
                                                     AND CRD_SNR = >>CRD_SNR";

        /// <summary>
        /// Counts the user's 'A' or 'T' link rows for one design and returns 0 when there are none.
        /// QUERYOTHERCDIDINHL below is its counterpart for status 'H'.
        /// </summary>
        const String QUERYOTHERCDID =                           @"SELECT COUNT(1) 
                                                  FROM CARDSXUSERS 
                                                 WHERE CRDUSR_STATUS IN ('A','T') 
                                                   AND CD_ID = >>CD_ID 
                                                   AND USR_ID = >>USR_ID";

        /// <summary>
        /// Counts the user's link rows for one design whose CRDUSR_STATUS is 'H'. Together with
        /// QUERYOTHERCDID it lets a caller tell apart 'A'/'T' rows from 'H' rows for the same
        /// design and user.
        /// </summary>
        const String QUERYOTHERCDIDINHL =               @"SELECT COUNT(1) 
                                                      FROM CARDSXUSERS 
                                                     WHERE CRDUSR_STATUS = 'H' 
                                                       AND CD_ID = >>CD_ID 
                                                       AND USR_ID = >>USR_ID";


        /// <summary>
        /// Returns the CI_ID values of CARDIMAGES for a design and user; there may be zero, one or
        /// several.
        /// </summary>
        const String QUERYRETCDID =                     @"SELECT CI_ID 
                                                FROM CARDIMAGES 
                                               WHERE CD_ID = >>CD_ID 
                                                 AND USR_ID = >>USR_ID";

        /// <summary>
        /// Reads the CI_ID stored on the exact link row that matches both the user and the card's
        /// key triple.
        /// </summary>
        const String QUERYCIIDBYCARDSXUSERS =                   @"SELECT CARDSXUSERS.CI_ID 
                                                          FROM CARDSXUSERS 
                                                         WHERE USR_ID = >>USR_ID 
                                                           AND ISS_ID = >>ISS_ID 
                                                           AND CD_ID = >>CD_ID 
                                                           AND CRD_SNR = >>CRD_SNR";

        /// <summary>
        /// Looks up the issuer owning an application. More than one row comes back if APP_ID
        /// repeats across issuers in APPLICATIONS.
        /// </summary>
        const String QUERYISSIDAPPLICATIONS =                   @"SELECT ISS_ID 
                                                          FROM APPLICATIONS 
                                                         WHERE APP_ID = >>APP_ID";

        /// <summary>
        /// Counts CARDIMAGESXAPPLICATIONS rows for a user, card image and issuer-qualified
        /// application. A count of 0 means that image does not yet carry the application.
        /// </summary>
        const String QUERYCARDIMAGESXAPPLICATIONS =             @"SELECT COUNT(1) 
                                                                FROM CARDIMAGESXAPPLICATIONS 
                                                               WHERE USR_ID = >>USR_ID 
                                                                 AND CI_ID = >>CI_ID 
                                                                 AND ISS_ID = >>ISS_ID 
                                                                 AND APP_ID = >>APP_ID";

        /// <summary>
        /// Same settings as QUERYCARDTEMPLATESXAPPLICATIONS filtered by APP_ID, but with no join to
        /// CARDTEMPLATES. Rows whose CTE_ID has no template are still returned.
        /// </summary>
        const String QUERYCARDTEMPLATEXAPPS =                   @"SELECT ISS_ID,
                                                               APP_ID,
                                                               PUT_ID,
                                                               TG_ID,
                                                               VP_ID,
                                                               LG_ID,
                                                               LM_ID,
                                                               VT_ID,
                                                               DS_ID,
                                                               CTA_VALDATEQTY,
                                                               CTA_PERUSELIMIT,
                                                               CTA_RESTRICT 
                                                          FROM CARDTEMPLATESXAPPLICATIONS 
                                                         WHERE APP_ID = >>APP_ID";

        /// <summary>
        /// Reads the year, month, day and week quantities of one validation period by VP_ID.
        /// </summary>
        const String QUERYVALIDATIONPERIODS =                  @"SELECT VP_YEARQTY, 
                                                               VP_MONTHQTY, 
                                                               VP_DAYQTY, 
                                                               VP_WEEKQTY 
                                                          FROM VALIDATIONPERIODS 
                                                         WHERE VP_ID = >>VP_ID";

        /// <summary>
        /// Counts TRANSFERRECORDER rows whose TR_CODE equals the value bound to &gt;&gt;FILENAME.
        /// The placeholder name differs from the column it is compared with.
        /// </summary>
        const String QUERYTRANSFERRECORDER =                   @"SELECT COUNT(1) 
                                                         FROM TRANSFERRECORDER 
                                                        WHERE TR_CODE = >>FILENAME";

        /// <summary>
        /// Returns the recorded card key columns and TR_ERROR for every TRANSFERRECORDER row with
        /// that code.
        /// </summary>
        const String QUERYTRANSFERRECORDERDATA =               @"SELECT TR_ISSID,
                                                                  TR_CDID, 
                                                                  TR_CRDSNR, 
                                                                  TR_ERROR 
                                                             FROM TRANSFERRECORDER 
                                                            WHERE TR_CODE = >>FILENAME";

        /// <summary>
        /// Lists the TPS_ID values linked to one user in USERSXTRANSPPROVSTORE.
        /// </summary>
        const String QUERYUSERSXTRANSPPROVSTORE =              @"SELECT TPS_ID 
                                                              FROM USERSXTRANSPPROVSTORE 
                                                             WHERE USR_ID = >>USR_ID";

        /// <summary>
        /// Lists the application ids on one user's card whose CRDUSRAPP_STATUS is 'A' or 'T',
        /// echoing back the user and key triple in every row.
        /// </summary>
        const String QUERYCARDAPPLICATIONS =                   @"SELECT USR_ID, 
                                                              ISS_ID, 
                                                              CD_ID, 
                                                              CRD_SNR, 
                                                              APP_ID 
                                                         FROM CARDSXUSERSXAPPLICATIONS 
                                                        WHERE USR_ID = >>USR_ID
                                                          AND ISS_ID = >>ISS_ID
                                                          AND CD_ID = >>CD_ID
                                                          AND CRD_SNR = >>CRD_SNR
                                                          AND (CRDUSRAPP_STATUS = 'A' OR CRDUSRAPP_STATUS = 'T')";


        /// <summary>
        /// Lists the applications on one card whose CRDUSRAPP_VALENDDATE is earlier than
        /// CURRENT_DATE and whose AF_ID is in the fixed list. The derived table joins applications
        /// by ISS_ID and APP_ID, then is tied back to CARDS through CARDSXUSERS. A card with
        /// several link rows repeats each expired application. APP_DESCLONG is read inside the
        /// derived table but not returned.
        /// </summary>
        private const string QUERY_GetExpiredApplications = @"SELECT CRD.ISS_ID,
                                                                     CRD.CD_ID,
                                                                     CRD.CRD_SNR,
                                                                     CRDAPP.APP_ID,
                                                                     CRDAPP.APP_DESCSHORT,
                                                                     CRDAPP.CRDUSRAPP_VALENDDATE
                                                                FROM CARDS CRD
	                                                           INNER JOIN CARDSXUSERS CRDUSR 
	 	                                                          ON CRD.ISS_ID = CRDUSR.ISS_ID
		                                                         AND CRD.CD_ID = CRDUSR.CD_ID
		                                                         AND CRD.CRD_SNR = CRDUSR.CRD_SNR
                                                               INNER JOIN (SELECT CRDUSRAPP.ISS_ID,
                                                                                  CRDUSRAPP.CD_ID,
                                                                                  CRDUSRAPP.CRD_SNR,
                                                                                  CRDUSRAPP.CRDUSRAPP_VALENDDATE,
                                                                                  APP.APP_ID,
                                                                                  APP.APP_DESCLONG,
                                                                                  APP.APP_DESCSHORT                     
                                                                             FROM CARDSXUSERSXAPPLICATIONS CRDUSRAPP
                                                                            INNER JOIN APPLICATIONS APP 
                                                                               ON CRDUSRAPP.ISS_ID = APP.ISS_ID
                                                                              AND CRDUSRAPP.APP_ID = APP.APP_ID
                                                                            WHERE CRDUSRAPP.CRDUSRAPP_VALENDDATE < CURRENT_DATE
                                                                              AND APP.AF_ID IN (5, 6, 7, 8, 14, 28, 29, 30, 31, 32, 33)) CRDAPP
                                                                  ON CRD.ISS_ID  = CRDAPP.ISS_ID
                                                                 AND CRD.CD_ID   = CRDAPP.CD_ID
                                                                 AND CRD.CRD_SNR = CRDAPP.CRD_SNR
                                                               WHERE CRD.ISS_ID = >>ISS_ID
                                                                 AND CRD.CD_ID = >>CD_ID
                                                                 AND CRD.CRD_SNR = >>CRD_SNR";

        /// <summary>
        /// Loads one HOTLISTREASON row by HLR_ID, including HLR_ACTION and HLR_REACTIVATIONDAYQTY.
        /// </summary>
        private const string gQueryHotlistReason = @"SELECT HLR_ID,
                                                            HLR_DESC,
                                                            HLR_TYPE,
                                                            HLR_ACTION,
                                                            HLR_STATUS,
                                                            HLR_REGDATE,
                                                            HLR_REGUSER,
                                                            HLR_REACTIVATIONDAYQTY
                                                       FROM HOTLISTREASON
                                                      WHERE HLR_ID = >>HLR_ID";

        /// <summary>
        /// Counts HOTLISTAPPLICATIONS rows that match all eight keys: the card triple, the user,
        /// the card image, the application's issuer and id, and CIAPP_SEQNBR. A result above 0
        /// means that exact application entry is already present.
        /// </summary>
        private const string gQueryCountHotlist = @" SELECT COUNT(1) 
                                                       FROM HOTLISTAPPLICATIONS
                                                      WHERE ISS_ID = >>ISS_ID 
                                                        AND CD_ID = >>CD_ID 
                                                        AND CRD_SNR = >>CRD_SNR 
                                                        AND USR_ID = >>USR_ID 
                                                        AND CI_ID = >>CI_ID 
                                                        AND APP_ISS_ID = >>APP_ISS_ID 
                                                        AND APP_ID = >>APP_ID 
                                                        AND CIAPP_SEQNBR = >>CIAPP_SEQNBR";

        /// <summary>
        /// Returns a user's card applications whose status is 'A' or 'T', or whose status is 'H'
        /// while a hotlist entry for the same card and application has a reason with HLR_ACTION 5
        /// or 6. APPLICATIONS is joined on APP_ISS_ID rather than ISS_ID, and the SAM destination
        /// issuer and application are added. The names inside the AF_ID list carry no &gt;&gt;
        /// marker, so they stay in the SQL text as written.
        /// </summary>
        private const string gQueryGetValueApplications = @"SELECT CRDUSRAPP.USR_ID, 
                                                                   CRDUSRAPP.ISS_ID, 
                                                                   CRDUSRAPP.CD_ID, 
                                                                   CRDUSRAPP.CRD_SNR, 
                                                                   CRDUSRAPP.APP_ID,
                                                                   APP.ISS_ID_SAMDESTINATION,
                                                                   APP.APP_ID_SAMDESTINATION
                                                              FROM CARDSXUSERSXAPPLICATIONS CRDUSRAPP
                                                             INNER JOIN APPLICATIONS APP
                                                                ON APP.ISS_ID = CRDUSRAPP.APP_ISS_ID
                                                               AND APP.APP_ID = CRDUSRAPP.APP_ID
                                                             WHERE CRDUSRAPP.USR_ID = >>USR_ID
                                                               AND CRDUSRAPP.ISS_ID = >>ISS_ID
                                                               AND CRDUSRAPP.CD_ID = >>CD_ID
                                                               AND CRDUSRAPP.CRD_SNR = >>CRD_SNR
                                                               AND (CRDUSRAPP.CRDUSRAPP_STATUS IN ('A','T') 
                                                                   OR (CRDUSRAPP.CRDUSRAPP_STATUS = 'H' 
                                                                       AND Exists (SELECT 'X' 
                                                                                     FROM HOTLISTAPPLICATIONS HLAPP
                                                                                    INNER JOIN HOTLISTREASON HLR
                                                                                       ON HLR.HLR_ID=HLAPP.HLR_ID
                                                                                    WHERE HLAPP.ISS_ID=CRDUSRAPP.ISS_ID
                                                                                      AND HLAPP.CD_ID=CRDUSRAPP.CD_ID
                                                                                      AND HLAPP.CRD_SNR=CRDUSRAPP.CRD_SNR
                                                                                      AND HLAPP.APP_ISS_ID=CRDUSRAPP.APP_ISS_ID
                                                                                      AND HLAPP.APP_ID=CRDUSRAPP.APP_ID
                                                                                      AND HLR.HLR_ACTION in (5,6)) 
                                                                      )
                                                                   )
                                                               AND APP.AF_ID IN (CAF_VALUE, CAF_VALUE_SAM, CAF_VALUESPK, CAF_EPURSE)";

        /// <summary>
        /// Returns WEBPRODUCT rows for the card's application that has the lowest APP_PRIORITY
        /// among the card's applications that also have a web product for the same design. The
        /// outer APPLICATIONS join matches on APP_ID only. Equal lowest priorities return several
        /// rows. Example: applications with priorities 2 and 5, both with web products, yield only
        /// the priority-2 row.
        /// </summary>
        private const string gQueryCardDate = @"SELECT WPD.PRV_ID,
				                                       WPD.APP_ID,
				                                       WPD.ISS_ID,
				                                       WPD.CTE_ID,
				                                       WPD.CD_ID,
				                                       WPD.UT_ID
		                                          FROM CARDSXUSERSXAPPLICATIONS CRDUSRAPP
		                                         INNER JOIN APPLICATIONS APP
			                                        ON  APP.APP_ID = CRDUSRAPP.APP_ID
		                                         INNER JOIN WEBPRODUCT WPD
			                                        ON WPD.APP_ID = CRDUSRAPP.APP_ID
			                                       AND WPD.CD_ID  = CRDUSRAPP.CD_ID
		                                         WHERE CRDUSRAPP.CD_ID = >>CD_ID
			                                       AND CRDUSRAPP.ISS_ID = >>ISS_ID
			                                       AND CRDUSRAPP.CRD_SNR = >>CRD_SNR
			                                       AND APP.APP_PRIORITY = (SELECT MIN(APPAUX.APP_PRIORITY)
						                                                     FROM APPLICATIONS APPAUX
					                                                        WHERE APPAUX.APP_ID IN (SELECT CRDUSRAPPAUX.APP_ID 
											                                                              FROM CARDSXUSERSXAPPLICATIONS CRDUSRAPPAUX
					                                                                                     INNER JOIN WEBPRODUCT WPDAUX
						                                                                                    ON WPDAUX.APP_ID = CRDUSRAPPAUX.APP_ID
					                                                                                       AND WPDAUX.CD_ID  = CRDUSRAPPAUX.CD_ID
					                                                                                     WHERE CRDUSRAPPAUX.CD_ID = CRDUSRAPP.CD_ID
																		                                       AND CRDUSRAPPAUX.ISS_ID = CRDUSRAPP.ISS_ID
						                                                                                   AND CRDUSRAPPAUX.CRD_SNR = CRDUSRAPP.CRD_SNR))";


        /// <summary>
        /// Returns the constant 1 when the user's card holds the given application, and no row
        /// otherwise. Callers can test for existence without reading any columns.
        /// </summary>
        private const string QUERYSELECTCARDSXUSERSXAPPLICATIONS = @"SELECT 1 FROM CARDSXUSERSXAPPLICATIONS WHERE USR_ID =  >>USR_ID AND APP_ID = >>APP_ID AND ISS_ID = >>ISS_ID AND CD_ID = >>CD_ID AND CRD_SNR = >>CRD_SNR";

        #endregion

        /// <summary>
        /// Card Configs
        /// </summary>
        decimal _CRD_INTSNR;
        /// <summary>
        /// Holds a string code for the card; nothing in these constructors sets it.
        /// </summary>
        String code;
        /// <summary>
        /// Card serial number, the third part of the ISS_ID, CD_ID, CRD_SNR key that the queries
        /// filter on.
        /// </summary>
        decimal _CRD_SNR;
        /// <summary>
        /// User name string kept as a plain field with no default.
        /// </summary>
        string _REGUSER;
        /// <summary>
        /// Card status held as Base.StatusType, separate from the _cardStatusType field below.
        /// </summary>
        Base.StatusType _status;
        /// <summary>
        /// Second-copy tax setting held as Base.SecondCopyTax; CONST_CardInfo returns the matching
        /// CRD_SECONDCOPYTAX column.
        /// </summary>
        Base.SecondCopyTax _CRD_SECONDCOPYTAX;
        /// <summary>
        /// Related card design, issuer, type, image and recharge objects. Each stays null until
        /// something assigns it, since the constructors here only call Build.
        /// </summary>
        CardDesign design;
        Issuer issuer;
        CardType type;
        CardImage image;
        RechargeInfo user;
        /// <summary>
        /// User id kept as a decimal, the same numeric type as the key fields.
        /// </summary>
        decimal _USR_ID;
        /// <summary>
        /// Second status field, of type CardStatusType, distinct from _status.
        /// </summary>
        CardStatusType _cardStatusType;
        /// <summary>
        /// Typed as object, so any reader has to cast or check the stored value before use.
        /// </summary>
        object _RecieverName;
        object _RecieverDate;

        /// <summary>
        /// Class Applications
        /// </summary>
        private Interface.IObject[] applications;

        /// <summary>
        /// Builders
        /// </summary>
        /// <param name="pIssuerID"></param>
        /// <param name="pCardDesignID"></param>
        /// <param name="pSerial"></param>
        /// <summary>
        /// Loads the card by issuer, design and serial without a transaction.
        /// </summary>
        public Card(decimal pIssuerID, decimal pCardDesignID, decimal pSerial)
        {
            // Delegates all loading to Build with the three key values and no transaction; this
            // constructor sets no field by itself.
            Build(pIssuerID, pCardDesignID, pSerial);
        }

        /// <summary>
        /// Same as the three-argument constructor but hands the caller's transaction to Build. Any
        /// reads Build performs can then join work already open on that transaction.
        /// </summary>
        public Card(decimal pIssuerID, decimal pCardDesignID, decimal pSerial, Framework.DataBase.Transaction pTransaction)
        {
            // Passes the transaction through unchanged; the constructor neither opens, commits nor
            // disposes it, so the caller keeps ownership of it.
            Build(pIssuerID, pCardDesignID, pSerial, pTransaction);
        }

    }
    
}
