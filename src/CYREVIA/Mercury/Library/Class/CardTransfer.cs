/*
 * Holds the SQL text and small helpers that a card transfer works from. The queries read a card's
 * latest usage, balance and account purse states per application, its pending credit movements,
 * recharge order details and hotlist entries. Properties carry the origin card, destination card,
 * purse list and transfer total between steps. Each query names its inputs with ">>NAME" markers.
 * The two order lookups show the pattern: they add a value under the same name to
 * SelectCommand.Fields, then call ReturnScalar against a database created through
 * DataBase.Instance. The null helpers turn DBNull values from such reads into defaults, so callers
 * can convert without checking first.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Windows.Forms;


using System.Xml.Serialization;


using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.Globalization;
using CYREVIA.Mercury.Utility;

using CYREVIA.Framework.DataBase;
using CYREVIA.Framework.IO;
using CYREVIA.Framework.Math;

using CYREVIA.TranGate; // Components
using System.Data.OracleClient;

namespace CYREVIA.Mercury.Library.Class
{
    public partial class CardTransfer
    {
        /// <summary>
        /// For one card (ISS_ID, CD_ID, CRD_SNR), returns one row per application issuer and
        /// application, holding the highest CU_TSN among usage rows of the listed CUT_ID values. A
        /// usage row counts only when a CARDACCOUNT row of the same card and application carries a
        /// CAC_RSN equal to the row's purse A or purse B RSN, and that account row links to a
        /// CARDIMAGESXAPPLICATIONS row whose status is not 'I'. Passing -1 as APP_ID turns off the
        /// application filter, so every application of the card comes back; passing 7 keeps only
        /// application 7.
        /// </summary>
        private const String QUERY_CARDUSAGE = @"
                                                SELECT CU.APP_ISS_ID, CU.APP_ID, MAX(CU.CU_TSN) CU_TSN
                                                  FROM CARDUSAGEVALIDPASSENGERS CU
                                                 WHERE CU.ISS_ID  = >>ISS_ID
                                                   AND CU.CD_ID   = >>CD_ID
                                                   AND CU.CRD_SNR = >>CRD_SNR
                                                   AND (CU.APP_ID  = >>APP_ID OR >>APP_ID = -1)
                                                   AND CU.CUT_ID IN (1, 2, 11, 12, 14, 15, 16)
                                                   AND CU.APP_ISS_ID IS NOT NULL
                                                   AND CU.APP_ID IS NOT NULL
                                                   AND EXISTS  (SELECT 1
                                                                  FROM CARDACCOUNT CAC
                                                                 INNER JOIN CARDIMAGESXAPPLICATIONS CIA ON CAC.USR_ID       = CIA.USR_ID
                                                                                                       AND CIA.CI_ID        = CAC.CI_ID
                                                                                                       AND CAC.APP_ISS_ID   = CIA.ISS_ID
                                                                                                       AND CAC.APP_ID       = CIA.APP_ID
                                                                                                       AND CAC.CIAPP_SEQNBR = CIA.CIAPP_SEQNBR
                                                                 WHERE CAC.CRD_SNR  = CU.CRD_SNR
                                                                   AND CAC.CD_ID    = CU.CD_ID
                                                                   AND CAC.ISS_ID   = CU.ISS_ID
                                                                   AND CAC.APP_ID   = CU.APP_ID
                                                                   AND CIA.CIAPP_STATUS <> 'I'
                                                                   AND (CAC.CAC_RSN = CU.CU_PURSEARSN OR
                                                                        CAC.CAC_RSN = CU.CU_PURSEBRSN))
                                                 GROUP BY CU.APP_ISS_ID, CU.APP_ID";
        /// <summary>
        /// Uses the same grouping and filters as QUERY_CARDUSAGE but drops the EXISTS test against
        /// CARDACCOUNT. Usage rows therefore count even when no account row with a matching RSN or
        /// active image application exists. For the same card it can return more applications, or a
        /// higher CU_TSN, than QUERY_CARDUSAGE.
        /// </summary>
        private const String QUERY_CARDUSAGE_WITHCHECKRSN = @"  SELECT CU.APP_ISS_ID, CU.APP_ID, MAX(CU.CU_TSN) CU_TSN
                                                                  FROM CARDUSAGEVALIDPASSENGERS CU
                                                                 WHERE CU.ISS_ID  = >>ISS_ID
                                                                   AND CU.CD_ID   = >>CD_ID
                                                                   AND CU.CRD_SNR = >>CRD_SNR
                                                                   AND (CU.APP_ID  = >>APP_ID OR >>APP_ID = -1)
                                                                   AND CU.CUT_ID IN (1, 2, 11, 12, 14, 15, 16)
                                                                   AND CU.APP_ISS_ID IS NOT NULL
                                                                   AND CU.APP_ID IS NOT NULL                                                                     
                                                                 GROUP BY CU.APP_ISS_ID, CU.APP_ID";
        /// <summary>
        /// Reads purse A and purse B state from the usage row identified by the card, application
        /// issuer, application and a given CU_TSN, such as the MAX(CU_TSN) the usage queries
        /// return, and joins APPLICATIONS to add AF_ID. When several rows match, the inner ORDER BY
        /// CU_PARTFARESEQNBR DESC with the outer ROWNUM = 1 keeps the one with the highest
        /// part-fare sequence. Purse values are null-coalesced to 0 and multiplied by 100, so a
        /// stored 12.5 returns 1250 and a null returns 0. Columns carry CAC_ aliases.
        /// </summary>
        private const String QUERY_CARDUSAGE_ORACLEONLY = @"
                                                        SELECT
                                                            *
                                                        FROM
                                                        (        
                                                            SELECT 
                                                                CU_PARTFARESEQNBR, 
                                                                AF_ID, 
                                                                NVL(CU_PURSEAVALUE, 0) * 100 CAC_PURSEAVALUE,
                                                                CU_PURSEADATE CAC_PURSEADATE,
                                                                CU_PURSEASERIE CAC_PURSEASERIE,
                                                                NVL(CU_PURSEBVALUE, 0) * 100 CAC_PURSEBVALUE,
                                                                CU_PURSEBDATE CAC_PURSEBDATE,
                                                                CU_PURSEBSERIE CAC_PURSEBSERIE
                                                            
                                                            FROM 
                                                                CARDUSAGE CU,
                                                                APPLICATIONS APP
                                                            
                                                            WHERE 
                                                                    CU.ISS_ID       = >>ISS_ID
                                                                AND CU.CD_ID        = >>CD_ID 
                                                                AND CU.CRD_SNR      = >>CRD_SNR
                                                                AND CU.APP_ISS_ID   = >>APP_ISS_ID
                                                                AND CU.APP_ID       = >>APP_ID
                                                                AND CU_TSN          = >>CU_TSN
                                                                AND CU.APP_ISS_ID   = APP.ISS_ID
                                                                AND CU.APP_ID       = APP.APP_ID
                                                            
                                                            ORDER BY
                                                                CU_PARTFARESEQNBR DESC                                                            
                                                        )
                                                        WHERE
                                                            ROWNUM = 1";
        /// <summary>
        /// Performs the same read as QUERY_CARDUSAGE_ORACLEONLY in SQL Server syntax: ISNULL
        /// instead of NVL, and TOP 1 over the ordered derived table instead of ROWNUM. It returns
        /// the same columns with the same times-100 scaling, so the two texts have to change
        /// together to keep their results alike.
        /// </summary>
        private const String QUERY_CARDUSAGE_SQLONLY = @"
                                                        SELECT 
                                                            TOP 1
                                                            * 
                                                        FROM
                                                            (SELECT 
                                                                CU_PARTFARESEQNBR, 
                                                                AF_ID, 
                                                                ISNULL(CU_PURSEAVALUE, 0) * 100 CAC_PURSEAVALUE,
                                                                CU_PURSEADATE CAC_PURSEADATE,
                                                                CU_PURSEASERIE CAC_PURSEASERIE,
                                                                ISNULL(CU_PURSEBVALUE, 0) * 100 CAC_PURSEBVALUE,
                                                                CU_PURSEBDATE CAC_PURSEBDATE,
                                                                CU_PURSEBSERIE CAC_PURSEBSERIE

                                                            FROM 
                                                                CARDUSAGE CU,
                                                                APPLICATIONS APP
                                                            WHERE 
                                                                CU.ISS_ID		= >>ISS_ID
                                                            AND CU.CD_ID		= >>CD_ID 
                                                            AND CU.CRD_SNR		= >>CRD_SNR
                                                            AND CU.APP_ISS_ID	= >>APP_ISS_ID
                                                            AND CU.APP_ID		= >>APP_ID
                                                            AND CU_TSN			= >>CU_TSN
                                                            AND CU.APP_ISS_ID	= APP.ISS_ID
                                                            AND CU.APP_ID		= APP.APP_ID
                                                            ) TBLSELECT
                                                        ORDER BY
                                                            TBLSELECT.CU_PARTFARESEQNBR DESC";

        /// <summary>
        /// Returns the stored balance row per application for one card, with AF_ID from
        /// APPLICATIONS and CB_LASTTSN as the last transaction sequence. APP_ID = -1 returns every
        /// application the card has a balance row for. Purse values get the same NVL-to-0 and
        /// times-100 treatment as the usage reads. The CAC_ aliases give the purse columns the same
        /// names as in those results.
        /// </summary>
        private const String QUERY_CARDBALANCE = @"
                                                        SELECT 
                                                                AF_ID, 
                                                                CB.APP_ID APP_ID,
                                                                CB.APP_ISS_ID APP_ISS_ID,
                                                                CB.CB_LASTTSN CB_LASTTSN,
                                                                NVL(CB_PURSEAVALUE, 0) * 100 CAC_PURSEAVALUE,
                                                                CB_PURSEADATE CAC_PURSEADATE,
                                                                CB_PURSEASERIE CAC_PURSEASERIE,
                                                                NVL(CB_PURSEBVALUE, 0) * 100 CAC_PURSEBVALUE,
                                                                CB_PURSEBDATE CAC_PURSEBDATE,
                                                                CB_PURSEBSERIE CAC_PURSEBSERIE
                                                            
                                                            FROM 
                                                                CARDBALANCE CB,
                                                                APPLICATIONS APP
                                                            
                                                            WHERE 
                                                                    CB.ISS_ID       = >>ISS_ID
                                                                AND CB.CD_ID        = >>CD_ID 
                                                                AND CB.CRD_SNR      = >>CRD_SNR
                                                                AND (CB.APP_ID       = >>APP_ID OR >>APP_ID = -1)
                                                                AND CB.APP_ISS_ID   = APP.ISS_ID
                                                                AND CB.APP_ID       = APP.APP_ID ";

        /// <summary>
        /// Looks up the CIAPP_SEQNBR of a card image application by user, card image, issuer and
        /// application; the ISS_ID condition narrows the match to one issuer's application.
        /// </summary>
        private const string QUERY_ORIGINALCIAPSEQNBR = @"SELECT CIAPP_SEQNBR FROM CARDIMAGESXAPPLICATIONS WHERE USR_ID = >>USR_ID AND CI_ID =>>CI_ID AND ISS_ID = >>ISS_ID AND APP_ID = >>APP_ID";
        /// <summary>
        /// Works like QUERY_ORIGINALCIAPSEQNBR but has no ISS_ID condition. When the same APP_ID
        /// exists under several issuers for one card image, it can return more than one row.
        /// </summary>
        private const String QUERYCIAPP_SEQNBR = @"SELECT CIAPP_SEQNBR FROM CARDIMAGESXAPPLICATIONS WHERE USR_ID = >>USR_ID AND CI_ID = >>CI_ID AND APP_ID = >>APP_ID";
        /// <summary>
        /// Reads CRDUSRAPP_CACSEQNBR from CARDSXUSERSXAPPLICATIONS. All eight key columns must be
        /// supplied: card (ISS_ID, CD_ID, CRD_SNR), user, card image, application issuer,
        /// application and image sequence. Each is compared with plain equality, and none has a -1
        /// bypass.
        /// </summary>
        private const String QUERYCAC_SEQNBR_OBJ = @"SELECT CRDUSRAPP_CACSEQNBR FROM CARDSXUSERSXAPPLICATIONS
                                                    WHERE USR_ID = >>USR_ID
                                                    AND CI_ID = >>CI_ID
                                                    AND APP_ISS_ID = >>APP_ISS_ID
                                                    AND APP_ID = >>APP_ID
                                                    AND CIAPP_SEQNBR = >>CIAPP_SEQNBR
                                                    AND ISS_ID = >>ISS_ID
                                                    AND CD_ID = >>CD_ID
                                                    AND CRD_SNR = >>CRD_SNR";
        /// <summary>
        /// Per application of one card, finds the latest transaction sequence and reads the purse A
        /// and B values, dates and series from the account row holding it. The UNION collects the
        /// top CU_TSN of usage rows backed by a non-'I' account row with a matching RSN, and the
        /// top CAC_TSN of account rows linked with status 'A', or 'H' under a hotlist action of 5
        /// or 6. The outer GROUP BY keeps the larger of the two. Example: 40 from usage and 35 from
        /// accounts keeps 40; if no account row has CAC_TSN 40, all six purse columns come back
        /// null. Values are not multiplied by 100.
        /// </summary>
        private const String QUERY_CARDACCOUNT = @"  
                                                    SELECT CARDACCOUNTREMAIND.*,
                                                           (SELECT CAC_PURSEAVALUE
                                                              FROM CARDACCOUNT CAC
                                                             WHERE CAC.ISS_ID     = >>ISS_ID
                                                               AND CAC.CD_ID      = >>CD_ID
                                                               AND CAC.CRD_SNR    = >>CRD_SNR
                                                               AND (CAC.APP_ID    = >>APP_ID OR >>APP_ID = -1)  
                                                               AND CAC_STATUS    <> 'I'
                                                               AND CAC.APP_ID     = CARDACCOUNTREMAIND.APP_ID
                                                               AND CAC.APP_ISS_ID = CARDACCOUNTREMAIND.APP_ISS_ID
                                                               AND CAC.CAC_TSN    = CARDACCOUNTREMAIND.CAC_TSN
                                                               AND ROWNUM         = 1) CAC_PURSEAVALUE,
                                                           (SELECT CAC_PURSEADATE
                                                              FROM CARDACCOUNT CAC
                                                             WHERE CAC.ISS_ID     = >>ISS_ID
                                                               AND CAC.CD_ID      = >>CD_ID
                                                               AND CAC.CRD_SNR    = >>CRD_SNR
                                                              AND (CAC.APP_ID     = >>APP_ID OR >>APP_ID = -1)
                                                               AND CAC_STATUS    <> 'I'
                                                               AND CAC.APP_ID     = CARDACCOUNTREMAIND.APP_ID
                                                               AND CAC.APP_ISS_ID = CARDACCOUNTREMAIND.APP_ISS_ID
                                                               AND CAC.CAC_TSN    = CARDACCOUNTREMAIND.CAC_TSN
                                                               AND ROWNUM         = 1) CAC_PURSEADATE,
                                                           (SELECT CAC_PURSEASERIE
                                                              FROM CARDACCOUNT CAC
                                                             WHERE CAC.ISS_ID     = >>ISS_ID
                                                               AND CAC.CD_ID      = >>CD_ID
                                                               AND CAC.CRD_SNR    = >>CRD_SNR
                                                               AND (CAC.APP_ID    = >>APP_ID OR >>APP_ID = -1)
                                                               AND CAC_STATUS    <> 'I'
                                                               AND CAC.APP_ID     = CARDACCOUNTREMAIND.APP_ID
                                                               AND CAC.APP_ISS_ID = CARDACCOUNTREMAIND.APP_ISS_ID
                                                               AND CAC.CAC_TSN    = CARDACCOUNTREMAIND.CAC_TSN
                                                               AND ROWNUM         = 1) CAC_PURSEASERIE,
                                                           (SELECT CAC_PURSEBVALUE
                                                              FROM CARDACCOUNT CAC
                                                             WHERE CAC.ISS_ID     = >>ISS_ID
                                                               AND CAC.CD_ID      = >>CD_ID
                                                               AND CAC.CRD_SNR    = >>CRD_SNR
                                                               AND (CAC.APP_ID    = >>APP_ID OR >>APP_ID = -1)
                                                               AND CAC_STATUS    <> 'I'
                                                               AND CAC.APP_ID     = CARDACCOUNTREMAIND.APP_ID
                                                               AND CAC.APP_ISS_ID = CARDACCOUNTREMAIND.APP_ISS_ID
                                                               AND CAC.CAC_TSN    = CARDACCOUNTREMAIND.CAC_TSN
                                                               AND ROWNUM         = 1) CAC_PURSEBVALUE,
                                                           (SELECT CAC_PURSEBDATE
                                                              FROM CARDACCOUNT CAC
                                                             WHERE CAC.ISS_ID     = >>ISS_ID
                                                               AND CAC.CD_ID      = >>CD_ID
                                                               AND CAC.CRD_SNR    = >>CRD_SNR
                                                               AND (CAC.APP_ID    = >>APP_ID OR >>APP_ID = -1)
                                                               AND CAC_STATUS    <> 'I'
                                                               AND CAC.APP_ID     = CARDACCOUNTREMAIND.APP_ID
                                                               AND CAC.APP_ISS_ID = CARDACCOUNTREMAIND.APP_ISS_ID
                                                               AND CAC.CAC_TSN    = CARDACCOUNTREMAIND.CAC_TSN
                                                               AND ROWNUM         = 1) CAC_PURSEBDATE,
                                                           (SELECT CAC_PURSEBSERIE
                                                              FROM CARDACCOUNT CAC
                                                             WHERE CAC.ISS_ID     = >>ISS_ID
                                                               AND CAC.CD_ID      = >>CD_ID
                                                               AND CAC.CRD_SNR    = >>CRD_SNR
                                                               AND (CAC.APP_ID    = >>APP_ID OR >>APP_ID = -1)
                                                               AND CAC_STATUS    <> 'I'
                                                               AND CAC.APP_ID     = CARDACCOUNTREMAIND.APP_ID
                                                               AND CAC.APP_ISS_ID = CARDACCOUNTREMAIND.APP_ISS_ID
                                                               AND CAC.CAC_TSN    = CARDACCOUNTREMAIND.CAC_TSN
                                                               AND ROWNUM         = 1) CAC_PURSEBSERIE
                                                      FROM (SELECT SS.APP_ID, SS.APP_ISS_ID, MAX(SS.CAC_TSN) CAC_TSN
                                                              FROM (SELECT CU.APP_ID, CU.APP_ISS_ID, MAX(CU.CU_TSN) CAC_TSN
                                                                      FROM CARDUSAGEVALIDPASSENGERS CU
                                                                     WHERE CU.ISS_ID  = >>ISS_ID
                                                                       AND CU.CD_ID   = >>CD_ID
                                                                       AND CU.CRD_SNR = >>CRD_SNR
                                                                       AND (CU.APP_ID = >>APP_ID OR >>APP_ID = -1)
                                                                       AND EXISTS  (SELECT 1
                                                                                      FROM CARDACCOUNT CAC
                                                                                     INNER JOIN CARDIMAGESXAPPLICATIONS CIA ON CAC.USR_ID       = CIA.USR_ID
                                                                                                                           AND CIA.CI_ID        = CAC.CI_ID
                                                                                                                           AND CAC.APP_ISS_ID   = CIA.ISS_ID
                                                                                                                           AND CAC.APP_ID       = CIA.APP_ID
                                                                                                                           AND CAC.CIAPP_SEQNBR = CIA.CIAPP_SEQNBR
                                                                                     WHERE CAC.CRD_SNR       = CU.CRD_SNR
                                                                                       AND CAC.CD_ID         = CU.CD_ID
                                                                                       AND CAC.ISS_ID        = CU.ISS_ID
                                                                                       AND CAC.APP_ID        = CU.APP_ID
                                                                                       AND CIA.CIAPP_STATUS <> 'I'
                                                                                       AND (CAC.CAC_RSN      = CU.CU_PURSEARSN OR
                                                                                           CAC.CAC_RSN       = CU.CU_PURSEBRSN)
                                                                                       AND CAC.CAC_STATUS <> 'I')
                                                                     GROUP BY CU.APP_ISS_ID, CU.APP_ID
                                                                    
                                                                    UNION
                                                                    
                                                                    SELECT CAC.APP_ID, CAC.APP_ISS_ID, MAX(CAC.CAC_TSN) CAC_TSN
                                                                      FROM CARDACCOUNT CAC
                                                                      JOIN CARDSXUSERSXAPPLICATIONS CXUXA ON CAC.ISS_ID             = CXUXA.ISS_ID
                                                                                                         AND CAC.CD_ID              = CXUXA.CD_ID
                                                                                                         AND CAC.CRD_SNR            = CXUXA.CRD_SNR
                                                                                                         AND CAC.APP_ID             = CXUXA.APP_ID
                                                                                                         AND (CXUXA.CRDUSRAPP_STATUS = 'A'
                                                                                                              OR (CXUXA.CRDUSRAPP_STATUS = 'H' 
                                                                                                                     AND Exists (SELECT 'X' 
                                                                                                                                   FROM HOTLISTAPPLICATIONS HLAPP
                                                                                                                                  INNER JOIN HOTLISTREASON HLR
                                                                                                                                     ON HLR.HLR_ID=HLAPP.HLR_ID
                                                                                                                                  WHERE HLAPP.ISS_ID=CXUXA.ISS_ID
                                                                                                                                    AND HLAPP.CD_ID=CXUXA.CD_ID
                                                                                                                                    AND HLAPP.CRD_SNR=CXUXA.CRD_SNR
                                                                                                                                    AND HLAPP.APP_ISS_ID=CXUXA.APP_ISS_ID
                                                                                                                                    AND HLAPP.APP_ID=CXUXA.APP_ID
                                                                                                                                    AND HLR.HLR_ACTION in (5,6)) 
                                                                                                                 )
                                                                                                             )
                                                                                                         AND CXUXA.CIAPP_SEQNBR     = CAC.CIAPP_SEQNBR
                                                                     WHERE CAC.ISS_ID  = >>ISS_ID
                                                                       AND CAC.CD_ID   = >>CD_ID
                                                                       AND CAC.CRD_SNR = >>CRD_SNR
                                                                       AND (CAC.APP_ID    = >>APP_ID OR >>APP_ID = -1)
                                                                       AND CAC.CAC_STATUS <> 'I'
                                                                     GROUP BY CAC.APP_ID, CAC.APP_ISS_ID) ss
                                                             GROUP BY APP_ID, APP_ISS_ID) CARDACCOUNTREMAIND";
        /// <summary>
        /// Lists account movements of one card whose CAC_STATUS is 'O' or 'R', leaving out any
        /// movement whose CAC_RSN equals the purse A or B RSN of a usage row with CUT_ID 1 or 2.
        /// CAC_TRANVALUE is signed by CAC_TYPE: a 'C' row of 500 stays 500, and any other type
        /// gives -500. CAC_TRANDATE is the memo date of the recharge order whose PRV_ID, ROM_TRANID
        /// and ROM_SEQNBR equal CAC_KEY1 to CAC_KEY3, or null when no order matches. The four keys
        /// come back under the order column names the lookups below take.
        /// </summary>
        private const String QUERY_UNRELEASED_CREDITS = @"SELECT APP_ID, APP_ISS_ID, CAC_TRANDATE, CAC_TRANVALUE
                                                        , CAC_KEY1 as PRV_ID
                                                        , CAC_KEY2 as ROM_TRANID
                                                        , CAC_KEY3 as ROM_SEQNBR
                                                        , CAC_KEY4 as ROD_SEQNBR
                                                        FROM 
                                                       ( 
                                                        SELECT CRD_SNR, APP_ID, APP_ISS_ID, CRS_ID, CSAM_TRANNBR, CSAD_SEQNBR, 
                                                               (SELECT ROM_MEMODATE FROM RECHARGEORDERMT WHERE PRV_ID = CAC.CAC_KEY1 AND ROM_TRANID = CAC.CAC_KEY2 AND ROM_SEQNBR = CAC.CAC_KEY3) CAC_TRANDATE, 
                                                               CASE CAC_TYPE WHEN 'C' THEN CAC_TRANVALUE ELSE CAC_TRANVALUE * (-1) END CAC_TRANVALUE,
                                                                CAC.CAC_KEY1,CAC.CAC_KEY2,CAC.CAC_KEY3,CAC.CAC_KEY4 
                                                        FROM CARDACCOUNT CAC 
                                                        WHERE ISS_ID       =   >>ISS_ID 
                                                        AND  CD_ID         =  >>CD_ID 
                                                        AND  CRD_SNR       =  >>CRD_SNR 
                                                        AND  (APP_ID        =  >>APP_ID OR >>APP_ID = -1)
                                                        AND CAC_STATUS IN ('O', 'R' ) 
                                                        AND NOT EXISTS (SELECT CUT_ID FROM CARDUSAGE CU 
                                                                         WHERE CU.CUT_ID IN (1,2) 
                                                                           AND CU.ISS_ID = CAC.ISS_ID 
                                                                           AND CU.CD_ID = CAC.CD_ID 
                                                                           AND CU.CRD_SNR = CAC.CRD_SNR 
                                                                           AND CU.APP_ISS_ID = CAC.APP_ISS_ID AND CU.APP_ID = CAC.APP_ID 
                                                                           AND (CU.CU_PURSEARSN = CAC.CAC_RSN OR CU.CU_PURSEBRSN = CAC.CAC_RSN) 
                                                                       )
                                                        ) TEMPTABLECU";

        /// <summary>
        /// Reads the expiration date of one recharge order header by its three key columns;
        /// GetOrderExpirationDate runs it.
        /// </summary>
        private const String QUERY_GETORDEREXPIRATIONDATE = @"SELECT ROM_EXPDATE FROM RECHARGEORDERMT 
                                                            WHERE 
                                                            PRV_ID = >>PRV_ID
                                                            AND
                                                            ROM_TRANID = >>ROM_TRANID
                                                            AND
                                                            ROM_SEQNBR = >>ROM_SEQNBR";
        /// <summary>
        /// Reads the RDT_ID of one recharge order detail line, identified by the three header keys
        /// plus ROD_SEQNBR; GetOrderRdtId runs it.
        /// </summary>
        private const String QUERY_GETORDERRECHARGEDETAILTYPES = @"SELECT RDT_ID 
                                                                     FROM RECHARGEORDERDT
                                                                    WHERE PRV_ID = >>PRV_ID
                                                                      AND ROM_TRANID = >>ROM_TRANID
                                                                      AND ROM_SEQNBR = >>ROM_SEQNBR
                                                                      AND ROD_SEQNBR = >>ROD_SEQNBR";
        /// <summary>
        /// Finds the ATT_ID of the account movement whose CAC_KEY1 to CAC_KEY4 equal one recharge
        /// order detail's four keys. Only ATT_ID 2 or 3 is kept, so a movement with any other
        /// ATT_ID gives no row.
        /// </summary>
        private const String gQUERYGETATT_ID = @"SELECT CAC.ATT_ID 
                                                   FROM CARDACCOUNT CAC
                                                  WHERE CAC.CAC_KEY1= >>PRV_ID
                                                    AND CAC.CAC_KEY2= >>ROM_TRANID
                                                    AND CAC.CAC_KEY3= >>ROM_SEQNBR
                                                    AND CAC.CAC_KEY4= >>ROD_SEQNBR
                                                    AND CAC.ATT_ID IN (2,3)";

        /// <summary>
        /// Lists hotlist entries of the origin card, selected by the _ORIG card keys, whose reason
        /// has HLR_ACTION 5 or 6. Each entry is paired with the image application row of the
        /// destination card image (CI_ID_DEST) for the same user, issuer and application; the join
        /// maps the hotlist's APP_ISS_ID to the image application's ISS_ID. An origin entry with no
        /// such application on the destination image yields no row. One with several CIAPP_SEQNBR
        /// rows yields one row each.
        /// </summary>
        private const String gQueryGetApplicationsHotlist = @"SELECT HLA.HLR_ID, 
                                                                     HLA.HLA_DATEOUT, 
                                                                     HLA.HLA_DATE, 
                                                                     HLA.HLA_DETECTDATE, 
                                                                     HLA.HLA_LASTUSE, 
                                                                     HLA.HLA_STATUS, 
                                                                     HLA.HLA_REGDATE, 
                                                                     HLA.HLA_REACTIVATIONDATE, 
                                                                     CIAPP.USR_ID, 
                                                                     CIAPP.CI_ID, 
                                                                     CIAPP.ISS_ID, 
                                                                     CIAPP.APP_ID, 
                                                                     CIAPP.CIAPP_SEQNBR
                                                                FROM HOTLISTAPPLICATIONS HLA
                                                               INNER JOIN HOTLISTREASON HLR
                                                                  ON HLR.HLR_ID = HLA.HLR_ID
                                                               INNER JOIN CARDIMAGESXAPPLICATIONS CIAPP
                                                                  ON CIAPP.USR_ID=HLA.USR_ID
                                                                 AND CIAPP.ISS_ID=HLA.APP_ISS_ID
                                                                 AND CIAPP.APP_ID=HLA.APP_ID
                                                               WHERE HLA.ISS_ID=>>ISS_ID_ORIG
                                                                 AND HLA.CD_ID=>>CD_ID_ORIG
                                                                 AND HLA.CRD_SNR=>>CRD_SNR_ORIG
                                                                 AND CIAPP.CI_ID=>>CI_ID_DEST
                                                                 AND HLR.HLR_ACTION in (5, 6)";

        #region Properties

        /// <summary>
        /// Purses involved in the transfer. The setter stores the given reference as is, null
        /// included, and the getter hands back that same list, so changes made through either side
        /// are shared.
        /// </summary>
        public List<PurseCard> PurseCards
        {
            get { return _PurseCards; }
            set { _PurseCards = value; }
        }
        /// <summary>
        /// Total amount of the transfer, stored without any check on sign or range.
        /// </summary>
        public decimal TransferTotalValue
        {
            get { return _TransferTotalValue; }
            set { _TransferTotalValue = value; }
        }
        /// <summary>
        /// Card the value moves from; a plain stored reference with no validation.
        /// </summary>
        public Card OriginCard
        {
            get { return _OriginCard; }
            set { _OriginCard = value; }
        }
        /// <summary>
        /// Card the value moves to; it is set independently of OriginCard, with no check between
        /// the two.
        /// </summary>
        public Card DestinationCard
        {
            get { return _DestinationCard; }
            set { _DestinationCard = value; }
        }
       
        #endregion

        #region Methods
        /// <summary>
        /// Converts a date read from a row, replacing DBNull with the current local time at the
        /// moment of the call rather than a fixed default, so two nulls read a moment apart get
        /// different values. Any other value goes through Convert.ToDateTime, which gives
        /// DateTime.MinValue for a null reference and throws for a value that is neither a date nor
        /// a parsable string.
        /// </summary>
        private DateTime ProcessNullDate(object pObject)
        {
            if (pObject == DBNull.Value) return DateTime.Now;
            else return Convert.ToDateTime(pObject);
        }
        /// <summary>
        /// Replaces DBNull with a boxed int 0 and passes every other value through untouched,
        /// including a null reference. A null decimal column therefore comes back as an int.
        /// Example: Convert.ToDecimal on the result gives 0m, while a direct (decimal) unboxing
        /// cast would throw InvalidCastException.
        /// </summary>
        private object ProcessDbNull(object pObject)
        {
            if (pObject == DBNull.Value) return 0;
            else return pObject;
        }
        #endregion

        /// <summary>
        /// Plain stored decimal property with no validation or change tracking.
        /// </summary>
        public decimal CT_IDOrig
        {
            get
            {
                return _CT_IDOrig;
            }

            set
            {
                _CT_IDOrig = value;
            }
        }

        /// <summary>
        /// Returns the expiration date of the recharge order identified by PRV_ID, ROM_TRANID and
        /// ROM_SEQNBR, the values QUERY_UNRELEASED_CREDITS returns under those names. A null
        /// ROM_EXPDATE comes back as DateTime.MinValue, so an order without an expiration date is
        /// recognised by comparing with MinValue.
        /// </summary>
        private DateTime GetOrderExpirationDate(int pPRV_ID, int pROM_TRANID, int pROM_SEQNBR)
        {
            try
            {
                // The fields added below are named after the >>PRV_ID, >>ROM_TRANID and
                // >>ROM_SEQNBR markers in the query text, which is how each value reaches its
                // condition.
                SelectCommand loQuery = new SelectCommand(QUERY_GETORDEREXPIRATIONDATE);

                loQuery.Fields.Add("PRV_ID", pPRV_ID);
                loQuery.Fields.Add("ROM_TRANID", pROM_TRANID);
                loQuery.Fields.Add("ROM_SEQNBR", pROM_SEQNBR);

                // Each call creates its database object through DataBase.Instance for this single
                // read.
                Object loOut = loQuery.ReturnScalar(DataBase.Instance.CreateDatabase());

                // MinValue is the result for a DBNull read. If the read instead gives a null
                // reference, Convert.ToDateTime(null) also yields MinValue, so both cases end the
                // same way.
                DateTime loDateRet = DateTime.MinValue;
                if (loOut != DBNull.Value) loDateRet = Convert.ToDateTime(loOut);
                return loDateRet;

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns the RDT_ID of the recharge order detail identified by the four keys
        /// QUERY_UNRELEASED_CREDITS returns as PRV_ID, ROM_TRANID, ROM_SEQNBR and ROD_SEQNBR. A
        /// result of 0 covers both a null RDT_ID and a stored 0, which cannot be told apart here.
        /// </summary>
        private int GetOrderRdtId(int pPRV_ID, int pROM_TRANID, int pROM_SEQNBR, int pROD_SEQNBR)
        {
            try
            {
                // The four fields below are named after the markers in the detail query, so each
                // value fills its own key condition.
                SelectCommand loQuery = new SelectCommand(QUERY_GETORDERRECHARGEDETAILTYPES);

                loQuery.Fields.Add("PRV_ID", pPRV_ID);
                loQuery.Fields.Add("ROM_TRANID", pROM_TRANID);
                loQuery.Fields.Add("ROM_SEQNBR", pROM_SEQNBR);
                loQuery.Fields.Add("ROD_SEQNBR", pROD_SEQNBR);

                Object loOut = loQuery.ReturnScalar(DataBase.Instance.CreateDatabase());

                // DBNull falls through to 0, and a null reference would also give 0, because
                // Convert.ToInt32(null) returns 0. A decimal value is rounded to the nearest
                // integer with halves going to even, so 2.5 becomes 2 and 3.5 becomes 4.
                if (loOut != DBNull.Value)
                    return Convert.ToInt32(loOut);
                return 0;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
