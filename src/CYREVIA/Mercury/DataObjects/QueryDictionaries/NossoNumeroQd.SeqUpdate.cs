/*
 * Supplies SQL statements as text through read-only static properties, split across two partial
 * static classes: one advances a sequence counter in NOSSONUMERO, the other reads orders with
 * their recharge, card, payment-mode, scheduled-payment and user data. No property runs anything
 * or keeps state; each getter returns a literal and the caller executes it. Names prefixed with >>
 * inside the text are placeholders the caller must supply values for before the statement can run.
 * The syntax is Oracle's (ROWNUM, NVL, TO_CHAR, ||). Recharge queries follow ORDERMT to
 * ORDERDETAIL to RECHARGEORDERMT to RECHARGEORDERDT, and card queries go ORDERMT to ORDERDETAIL to
 * CARDORDERMT.
 */
using System;

namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    public static partial class NossoNumeroQd
    {
        #region SELECT

        /// <summary>
        /// Adds 1 to NN_SEQVALUE inside the database, so the new value comes from the stored one
        /// rather than from a value the caller read earlier. The IN subquery picks active
        /// NOSSONUMERO rows whose bank and CED_CARTEIRA match the active CEDENTE given by
        /// &gt;&gt;BK_ID and &gt;&gt;CED_ID. Every such row is incremented, and with no match the
        /// statement updates zero rows. A matching row holding 41 holds 42 afterwards. The text has
        /// no RETURNING clause, so the new number has to be read separately.
        /// </summary>
        public static String qUpdateNnSeqValue
        {
            get
            {
                return @" 
	                    UPDATE NOSSONUMERO SET 
                                NN_SEQVALUE = NN_SEQVALUE + 1  
                            WHERE 
                                NN_STATUS = 'A' 
                                AND NN_ID IN(SELECT 
                                                NN.NN_ID            
                                             FROM 
                                                CEDENTE CED JOIN NOSSONUMERO NN ON CED.CED_CARTEIRA = NN.CED_CARTEIRA AND CED.BK_ID = NN.BK_ID 
                                             WHERE                                   
                                                CED.BK_ID           = >>BK_ID
                                                AND CED.CED_ID      = >>CED_ID                                                
                                                AND CED_STATUS      = 'A' 
                                                AND NN.NN_STATUS    = 'A')";
            }
        }

        #endregion
    }

    public static partial class OrderMtQd
    {
        #region SELECT

        /// <summary>
        /// Lists orders with their payment mode's code, description and PAYGATECODE. The inner join
        /// drops orders whose PM_CODE has no PAYMENTMODES row, including orders with a null
        /// PM_CODE.
        /// </summary>
        public static String qReturnOrderMtPaymentMode
        {
            get
            {
                // WHERE 1 = 1 matches every row, so the text alone returns all orders, and
                // narrowing it takes AND conditions appended after it.
                return @"
                        SELECT OD.OD_ID, 
                               PM.PM_CODE, 
                               PM.PM_DESC,
                               PM.PM_PAYGATECODE,
                               OD.OD_STATUS
						  FROM ORDERMT OD
                         INNER JOIN PAYMENTMODES PM
                            ON OD.PM_CODE = PM.PM_CODE							
						 WHERE 1 = 1
						";
            }
        }

        /// <summary>
        /// Returns one row for order &gt;&gt;OD_ID with the credit values of all its detail lines
        /// summed: lines of 10.00 and 15.50 give ODDT_CREDITVALUE 25.50. Both joins are inner, so
        /// an order with no detail lines or no USERS row yields no row rather than a zero total.
        /// </summary>
        public static String qReturnOrderMtToCreateScheduledPayments
        {
            get
            {
                return @"
                        SELECT 
							OD.OD_ID, OD.PRV_ID, OD.USR_ID, USR.USR_NAME,
                            OD.OD_DATE, OD.OD_ADMINTAX, 
                            SUM(ODDT.ODDT_CREDITVALUE) AS ODDT_CREDITVALUE                            
						FROM 
							OrderMt OD INNER JOIN OrderDetail ODDT ON OD.OD_ID = ODDT.OD_ID
                            INNER JOIN Users USR ON OD.USR_ID = USR.USR_ID
						WHERE
							OD.OD_ID = >>OD_ID                            
                        GROUP BY 
                            OD.OD_ID, OD.PRV_ID, OD.USR_ID, USR.USR_NAME, OD.OD_DATE, OD.OD_ADMINTAX
						";
            }
        }

        /// <summary>
        /// Lists a user's active recharge orders, newest receipt number first, with one row per
        /// order and receipt. Only ORDERDETAIL lines with ODT_ID 1 are joined; that is the value
        /// every recharge query here pairs with RECHARGEORDERMT, while the card queries use 2 with
        /// CARDORDERMT.
        /// </summary>
        public static String qRechargeOrderMtByUserId
        {
            get
            {
                // The join repeats each RECHARGEORDERMT row once per RECHARGEORDERDT line, so
                // amounts are summed per line while the ungrouped ROM_ADMINTAX goes through MAX to
                // be taken once. For example, a receipt with lines of 20, 30 and 50 and a tax of 2
                // returns ROD_AMOUNT 100 and ROM_ADMINTAX 2, where SUM would give 6.
                return @"
						SELECT
                          OD.OD_ID, OD.PRV_ID, OD.OD_STATUS, ROM.ROM_RECEIPTNBR, ROM.ROM_DATE,                           
                          MAX(ROM.ROM_ADMINTAX) AS ROM_ADMINTAX,
                          SUM(ROD.ROD_AMOUNT) AS ROD_AMOUNT
                        FROM
                          ORDERMT OD INNER JOIN ORDERDETAIL ODT ON OD.OD_ID = ODT.OD_ID
                          INNER JOIN RECHARGEORDERMT ROM ON ODT.ODDT_ORDER_ID = ROM.ROM_TRANID AND ODT.ODT_ID = 1 AND OD.PRV_ID = ROM.PRV_ID
                          INNER JOIN RECHARGEORDERDT ROD ON ROM.ROM_TRANID = ROD.ROM_TRANID AND ROM.PRV_ID = ROD.PRV_ID AND ROM.ROM_SEQNBR = ROD.ROM_SEQNBR
                        WHERE
                          OD.USR_ID = >>USR_ID
                          AND ROM.ROM_RECSTAT = 'A'
                        GROUP BY 
                          OD.OD_ID, OD.PRV_ID, OD.OD_STATUS, ROM.ROM_RECEIPTNBR, ROM.ROM_DATE
                        ORDER BY 
                          ROM.ROM_RECEIPTNBR DESC
						";
            }
        }

        /// <summary>
        /// Same grouping as qRechargeOrderMtByUserId, limited to detail lines whose APP_ISS_ID and
        /// APP_ID match, so ROD_AMOUNT sums only that application's lines. Payment-mode fields come
        /// through a LEFT JOIN, so orders without a payment mode still appear with nulls there.
        /// </summary>
        public static String qRechargeOrderMtByUserIdAndApp
        {
            get
            {
                // OD_CONDITIONAL_STATUS is 'L' when none of the matching lines has ROD_STATUS 0 or
                // 1 and at least one has 2; otherwise it is OD_STATUS. Each inner CASE has no
                // ELSE, so other rows yield NULL and COUNT skips them. Statuses {2, 3} give 'L',
                // while {2, 1} and {3, 3} give OD_STATUS. A null ROD_STATUS counts in neither
                // group.
                return @"SELECT  OD.OD_ID 
                                ,OD.PRV_ID 
                                ,OD.PM_CODE 
                                ,PM.PM_DESC 
                                ,PM.PM_PAYGATECODE 
                                ,OD.OD_STATUS
                                ,ROM.ROM_RECEIPTNBR, ROM.ROM_DATE                           
                                ,MAX(ROM.ROM_ADMINTAX) AS ROM_ADMINTAX
                                ,SUM(ROD.ROD_AMOUNT) AS ROD_AMOUNT            
                                ,CASE
                                    WHEN COUNT(CASE 
                                                   WHEN (ROD.ROD_STATUS = 0 OR ROD.ROD_STATUS = 1) THEN 1 
                                               END) = 0 
                                         AND 
                                         COUNT(CASE 
                                                   WHEN ROD.ROD_STATUS = 2 THEN 1 
                                               END) > 0 
                                         
                                         THEN 'L' 
                                    ELSE OD.OD_STATUS
                                END  AS OD_CONDITIONAL_STATUS
                          FROM  ORDERMT OD 
                         INNER  JOIN ORDERDETAIL ODT 
                            ON  OD.OD_ID = ODT.OD_ID
                         INNER  JOIN RECHARGEORDERMT ROM 
                            ON  ODT.ODDT_ORDER_ID = ROM.ROM_TRANID 
                           AND  ODT.ODT_ID = 1 
                           AND  OD.PRV_ID = ROM.PRV_ID
                         INNER  JOIN RECHARGEORDERDT ROD 
                            ON  ROM.ROM_TRANID = ROD.ROM_TRANID 
                           AND  ROM.PRV_ID = ROD.PRV_ID 
                           AND  ROM.ROM_SEQNBR = ROD.ROM_SEQNBR
                          LEFT  JOIN PAYMENTMODES PM 
                            ON  OD.PM_CODE = PM.PM_CODE
                         WHERE  OD.USR_ID = >>USR_ID
                           AND  ROD.APP_ISS_ID = >>APP_ISS_ID
                           AND  ROD.APP_ID = >>APP_ID
                           AND  ROM.ROM_RECSTAT = 'A'
                         GROUP  BY OD.OD_ID, 
                                OD.PRV_ID, 
                                OD.PM_CODE, 
                                PM.PM_DESC, 
                                PM.PM_PAYGATECODE, 
                                OD.OD_STATUS, 
                                ROM.ROM_RECEIPTNBR, 
                                ROM.ROM_DATE
                         ORDER  BY  ROM.ROM_RECEIPTNBR DESC";
            }
        }

        /// <summary>
        /// Lists a user's card orders, newest COM_ID first, one row per detail line with ODT_ID 2
        /// joined to its CARDORDERMT row. There is no status filter, so orders in any status come
        /// back.
        /// </summary>
        public static String qCardOrderMtByUserId
        {
            get
            {
                return @"
						SELECT
                          OD.OD_ID, OD.OD_STATUS, COM.COM_ID, COM.COM_DATE, COM.COM_VALUE
                        FROM
                          ORDERMT OD INNER JOIN ORDERDETAIL ODT ON OD.OD_ID = ODT.OD_ID
                          INNER JOIN CARDORDERMT COM ON ODT.ODDT_ORDER_ID = COM.COM_ID AND ODT.ODT_ID = 2 AND OD.PRV_ID = COM.PRV_ID
                        WHERE
                          OD.USR_ID = >>USR_ID
                        ORDER BY 
                          COM.COM_ID DESC
						";
            }
        }

        /// <summary>
        /// Narrows a user's card orders to one application through COM.APP_ISS_ID and COM.APP_ID.
        /// Payment-mode fields come through a LEFT JOIN, so orders without a payment mode are kept.
        /// </summary>
        public static String qCardOrderMtByUserIdAndApp
        {
            get
            {
                // SP_FILEGENERATED is a correlated subquery giving the largest value among the
                // order's active scheduled payments. MAX over no rows yields NULL, so an order
                // without such payments still appears.
                return @"
						SELECT
                          OD.OD_ID, OD.PM_CODE, PM.PM_DESC, PM.PM_PAYGATECODE, OD.OD_STATUS, COM.COM_ID, COM.COM_DATE, COM.COM_VALUE, (SELECT MAX(SP.SP_FILEGENERATED)
                                                                                                                                         FROM SCHEDULEDPAYMENTS SP
                                                                                                                                        WHERE SP.SP_STATUS = 'A' AND SP.OD_ID = OD.OD_ID) SP_FILEGENERATED
                        FROM
                          ORDERMT OD INNER JOIN ORDERDETAIL ODT ON OD.OD_ID = ODT.OD_ID
                          INNER JOIN CARDORDERMT COM ON ODT.ODDT_ORDER_ID = COM.COM_ID AND ODT.ODT_ID = 2 AND OD.PRV_ID = COM.PRV_ID
                          LEFT JOIN PAYMENTMODES PM ON OD.PM_CODE = PM.PM_CODE
                        WHERE
                          OD.USR_ID = >>USR_ID
                          AND COM.APP_ISS_ID = >>APP_ISS_ID
                          AND COM.APP_ID = >>APP_ID
                        ORDER BY 
                          COM.COM_ID DESC
						";
            }
        }

        /// <summary>
        /// Returns provider, transaction, sequence and receipt number of the active recharge orders
        /// linked to order &gt;&gt;OD_ID. The ROM_RECSTAT test sits in an inner join's ON clause,
        /// where it filters exactly as a WHERE condition would. An order with no active recharge
        /// returns no rows.
        /// </summary>
        public static String qReturnRechargeOrderByOrderMt
        {
            get
            {
                return @"
                        SELECT 
                          ROM.PRV_ID, ROM.ROM_TRANID, ROM.ROM_SEQNBR, ROM.ROM_RECEIPTNBR
                        FROM
                          ORDERMT OD INNER JOIN ORDERDETAIL ODT ON OD.OD_ID = ODT.OD_ID  AND ODT.ODT_ID = 1
                          INNER JOIN RECHARGEORDERMT ROM ON ODT.ODDT_ORDER_ID = ROM.ROM_TRANID AND OD.PRV_ID = ROM.PRV_ID AND  ROM.ROM_RECSTAT = 'A'
                        WHERE   
                          OD.OD_ID = >>OD_ID
						";
            }
        }

        /// <summary>
        /// Returns one row per recharge detail line of order &gt;&gt;OD_ID, with both admin taxes
        /// repeated on each line. The subquery adds SP_OVERDUEPENALTYAMNT over the order's active
        /// scheduled payments, and NVL turns null penalties into 0, so 5, null and 3 give 8. With
        /// no active scheduled payment, SUM gives NULL rather than 0. The same total repeats on
        /// every line, so it must be taken once per order.
        /// </summary>
        public static String qReturnRechargeOrderToOrderHistoryDetail
        {
            get
            {
                return @"
                       SELECT 
                          ROD.ISS_ID, ROD.CD_ID, ROD.CRD_SNR, ROD.ROD_AMOUNT, ROM.ROM_ADMINTAX, OD.OD_ADMINTAX, ROD.ROD_STATUS, (SELECT SUM(NVL(SP.SP_OVERDUEPENALTYAMNT,0))
                                                                                                                                   FROM SCHEDULEDPAYMENTS SP
                                                                                                                                  WHERE SP.SP_STATUS = 'A' 
                                                                                                                                    AND SP.OD_ID = OD.OD_ID) SP_OVERDUEPENALTYAMNT
                       FROM
                          ORDERMT OD INNER JOIN ORDERDETAIL ODT ON OD.OD_ID = ODT.OD_ID  AND ODT.ODT_ID = 1
                          INNER JOIN RECHARGEORDERMT ROM ON ODT.ODDT_ORDER_ID = ROM.ROM_TRANID AND OD.PRV_ID = ROM.PRV_ID AND  ROM.ROM_RECSTAT = 'A'
                          INNER JOIN RECHARGEORDERDT ROD ON ROM.PRV_ID      = ROD.PRV_ID        AND 
                                                            ROM.ROM_TRANID  = ROD.ROM_TRANID    AND 
                                                            ROM.ROM_SEQNBR  = ROD.ROM_SEQNBR
                       WHERE   
                          OD.OD_ID = >>OD_ID
						";
            }
        }

        /// <summary>
        /// Returns the card order value and both admin taxes for order &gt;&gt;OD_ID through its
        /// ODT_ID 2 detail line. No status filter is applied to CARDORDERMT.
        /// </summary>
        public static String qReturnCardOrderToOrderHistoryDetail
        {
            get
            {
                return @"
                       SELECT 
                          COM.COM_VALUE, COM.COM_ADMINTAX, OD.OD_ADMINTAX
                       FROM
                          ORDERMT OD INNER JOIN ORDERDETAIL ODT ON OD.OD_ID = ODT.OD_ID  AND ODT.ODT_ID = 2
                          INNER JOIN CARDORDERMT COM ON ODT.ODDT_ORDER_ID = COM.COM_ID AND OD.PRV_ID = COM.PRV_ID 
                       WHERE   
                          OD.OD_ID = >>OD_ID  
						";
            }
        }

        /// <summary>
        /// Gathers one order with the buyer's name, address and contact details for a receipt. The
        /// address comes from a LEFT JOIN on active addresses with AT_ID 1, so a missing address
        /// leaves nulls, and each additional matching address adds another row.
        /// </summary>
        public static String qOrderMtToPrintReceipt
        {
            get
            {
                // The RG and CPF columns are scalar subqueries without ROWNUM, so they need at
                // most one active document of DT_ID 1 or 6 per user, because Oracle rejects a
                // scalar subquery that returns several rows. Phone and e-mail use ROWNUM = 1 with
                // no ORDER BY, so any one active entry may be picked. The phone is the area code,
                // a space, then the number: 21 and 12345678 give '21 12345678'.
                return @"
                        SELECT   OD.OD_ID
                                ,OD.OD_DATE
                                ,OD.OD_VALUE
                                ,OD.OD_PAYDATE
                                ,OD.OD_ADMINTAX 
                                ,OD.PRV_ID                               
                                ,USR.USR_NAME
                                ,USR.USR_ID
                                ,USRADD_AUX.USRADD_ADDRESS
                                ,USRADD_AUX.ST_CODE
                                ,USRADD_AUX.USRADD_ZIP
                                ,USRADD_AUX.USRADD_CITY
                                ,(SELECT USRDOC.USRDOC_NUMBER FROM USERDOCUMENTS USRDOC WHERE USRDOC.USR_ID = USR.USR_ID AND USRDOC.DT_ID = 1 AND USRDOC.USRDOC_STATUS = 'A') AS USRDOC_NUMBER_RG
                                ,(SELECT USRDOC.USRDOC_NUMBER FROM USERDOCUMENTS USRDOC WHERE USRDOC.USR_ID = USR.USR_ID AND USRDOC.DT_ID = 6 AND USRDOC.USRDOC_STATUS = 'A') AS USRDOC_NUMBER_CPF
                                ,(SELECT TO_CHAR(USRTEL.USRTEL_AREACODE) || ' ' || USRTEL.USRTEL_NUMBER FROM USERTELEPHONES USRTEL WHERE USRTEL.USR_ID = USR.USR_ID AND USRTEL.USRTEL_STATUS = 'A' AND ROWNUM = 1) AS USRTEL
                                ,(SELECT USRMAIL.USREM_ACCOUNT FROM USEREMAILS USRMAIL WHERE USRMAIL.USR_ID = USR.USR_ID AND USRMAIL.USREM_STATUS = 'A' AND ROWNUM = 1) AS USRMAIL
                                                         
                        FROM    ORDERMT OD 
                  INNER JOIN    USERS USR 
                          ON    OD.USR_ID = USR.USR_ID
                   LEFT JOIN    (
                                SELECT       USRADD.USR_ID
                                            ,USRADD.USRADD_ADDRESS
                                            ,USRADD.ST_CODE
                                            ,USRADD.USRADD_ZIP
                                            ,USRADD.USRADD_CITY                                                 
                                  FROM      USERADDRESSES USRADD
                                 WHERE      USRADD.USRADD_STATUS = 'A'
                                   AND      USRADD.AT_ID = 1
                                ) USRADD_AUX
                          ON   USR.USR_ID = USRADD_AUX.USR_ID                                    

                    
                        WHERE
                            OD.OD_ID = >>OD_ID                        
						";
            }
        }

        /// <summary>
        /// Returns up to &gt;&gt;LASTORDERSCREATED recharge detail rows for one card (provider,
        /// issuer, CD_ID, CRD_SNR) dated on or after &gt;&gt;LIMITDATE. Rows are per
        /// RECHARGEORDERDT line, not per order. The inner join to PAYMENTMODES leaves out orders
        /// without a payment mode.
        /// </summary>
        public static string qGetLastOrderMt
        {
            get
            {
                // Sorting is in the inner query and ROWNUM in the outer one because Oracle assigns
                // ROWNUM before ORDER BY within one query block. In a single block it would keep
                // arbitrary rows and only then sort them. With a limit of 3 and five matching
                // rows, the three latest by OD_DATE come back.
                return @"SELECT ROM_RECEIPTNBR,
                                OD_ID,
                                OD_DATE,
                                OD_VALUE,
                                OD_STATUS,
                                PM_CODE,
                                PM_DESC,
                                PM_PAYGATECODE 
                           FROM (SELECT ROM.ROM_RECEIPTNBR,
                                        OD.OD_ID,
                                        OD.OD_DATE,
                                        OD.OD_VALUE,
                                        OD.OD_STATUS,
                                        PM.PM_CODE,
                                        PM.PM_DESC,
                                        PM.PM_PAYGATECODE 
                                   FROM ORDERMT OD 
                                  INNER JOIN ORDERDETAIL ODT 
                                     ON OD.OD_ID = ODT.OD_ID  
                                    AND ODT.ODT_ID = 1
                                  INNER JOIN RECHARGEORDERMT ROM 
                                     ON ODT.ODDT_ORDER_ID = ROM.ROM_TRANID 
                                    AND OD.PRV_ID = ROM.PRV_ID   
                                    AND ROM.ROM_RECSTAT = 'A'
                                  INNER JOIN RECHARGEORDERDT ROD
                                     ON ROM.PRV_ID = ROD.PRV_ID
                                    AND ROM.ROM_TRANID = ROD.ROM_TRANID
                                    AND ROM.ROM_SEQNBR = ROD.ROM_SEQNBR
                                  INNER JOIN PAYMENTMODES PM
                                     ON OD.PM_CODE = PM.PM_CODE
                                  WHERE ROD.PRV_ID = >>PRV_ID
                                    AND ROD.ISS_ID = >>ISS_ID
                                    AND ROD.CD_ID = >>CD_ID
                                    AND ROD.CRD_SNR = >>CRD_SNR
                                    AND OD.OD_DATE >= >>LIMITDATE
                                  ORDER BY OD.OD_DATE DESC)
                          WHERE ROWNUM <= >>LASTORDERSCREATED";
            }
        }

        /// <summary>
        /// Lists a user's recharge orders filtered by their originating software or web product.
        /// Rows are grouped per order and receipt with the same OD_CONDITIONAL_STATUS rule as
        /// qRechargeOrderMtByUserIdAndApp, and it adds the latest SP_FILEGENERATED of the order's
        /// active scheduled payments.
        /// </summary>
        public static string qGetRechargeOrderBySoftware
        {
            // REJECT_DESCRIPTION uses ROWNUM = 1 without ordering, so with several coded active
            // payments any one description may be returned. Payments lacking a matching
            // return-code row are dropped by the inner join, and with none the column is null.
            get
            {
                // An order is kept when SF_ID_ORIG equals >>SF_ID, or when NVL(SF_ID_ORIG, WPD_ID)
                // equals >>WPD_ID. When SF_ID_ORIG is null the first test is unknown, and NVL
                // falls back to the web product joined on the line's APP_ISS_ID, APP_ID and
                // PRV_ID. A null origin with WPD_ID 7 and parameter 7 keeps the row. Lines without
                // a WEBPRODUCT match drop out and add nothing to ROD_AMOUNT.
                return @"SELECT OD.OD_ID, 
                                OD.PRV_ID, 
                                OD.PM_CODE, 
                                PM.PM_DESC, 
                                PM.PM_PAYGATECODE, 
                                OD.OD_STATUS, 
                                ROM.ROM_RECEIPTNBR, 
                                ROM.ROM_DATE,                           
                                MAX(ROM.ROM_ADMINTAX) AS ROM_ADMINTAX,
                                SUM(ROD.ROD_AMOUNT) AS ROD_AMOUNT,
                                CASE
                                    WHEN COUNT(CASE 
                                                   WHEN (ROD.ROD_STATUS = 0 OR ROD.ROD_STATUS = 1) THEN 1 
                                               END) = 0 
                                         AND 
                                         COUNT(CASE 
                                                   WHEN ROD.ROD_STATUS = 2 THEN 1 
                                               END) > 0 
                                         
                                         THEN 'L' 
                                    ELSE OD.OD_STATUS
                                END  AS OD_CONDITIONAL_STATUS,
                              (SELECT MAX(SP.SP_FILEGENERATED)
                                 FROM SCHEDULEDPAYMENTS SP
                                WHERE SP.SP_STATUS = 'A' AND SP.OD_ID = OD.OD_ID) SP_FILEGENERATED,
                              (SELECT SPRC.SPRC_DESCRIPTION
                                 FROM SCHEDULEDPAYMENTS SP
                                INNER JOIN SCHEDULEDPAYMENTSRETURNCODES SPRC
                                   ON SPRC.SPRC_ID = SP.SPRC_ID
                                WHERE SP.SP_STATUS = 'A' 
                                  AND SP.OD_ID = OD.OD_ID
                                  AND ROWNUM = 1) REJECT_DESCRIPTION
                           FROM ORDERMT OD 
                          INNER JOIN ORDERDETAIL ODT 
                             ON OD.OD_ID = ODT.OD_ID
                          INNER JOIN RECHARGEORDERMT ROM 
                             ON ODT.ODDT_ORDER_ID = ROM.ROM_TRANID 
                            AND ODT.ODT_ID = 1 
                            AND OD.PRV_ID = ROM.PRV_ID
                          INNER JOIN RECHARGEORDERDT ROD 
                             ON ROM.ROM_TRANID = ROD.ROM_TRANID 
                            AND ROM.PRV_ID = ROD.PRV_ID 
                            AND ROM.ROM_SEQNBR = ROD.ROM_SEQNBR
                          INNER JOIN WEBPRODUCT WPD
                             ON WPD.ISS_ID = ROD.APP_ISS_ID
                            AND WPD.APP_ID = ROD.APP_ID
                            AND WPD.PRV_ID = ROD.PRV_ID
                           LEFT JOIN PAYMENTMODES PM 
                             ON OD.PM_CODE = PM.PM_CODE
                          WHERE OD.USR_ID = >>USR_ID
                            AND ROM.ROM_RECSTAT = 'A'
                            AND (OD.SF_ID_ORIG = >>SF_ID
                             OR NVL(OD.SF_ID_ORIG, WPD.WPD_ID) = >>WPD_ID)
                          GROUP BY OD.OD_ID, 
                                OD.PRV_ID, 
                                OD.PM_CODE, 
                                PM.PM_DESC, 
                                PM.PM_PAYGATECODE, 
                                OD.OD_STATUS, 
                                ROM.ROM_RECEIPTNBR, 
                                ROM.ROM_DATE
                          ORDER BY ROM.ROM_RECEIPTNBR DESC";
            }
        }

        #endregion
    }
}
