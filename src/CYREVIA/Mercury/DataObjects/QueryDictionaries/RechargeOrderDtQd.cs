/*
 * Holds SQL text for recharge order detail lines in RECHARGEORDERDT; each query is read from a
 * static property and uses >>NAME markers that must be replaced before execution. A detail line is
 * keyed by PRV_ID, ROM_TRANID, ROM_SEQNBR and ROD_SEQNBR, and belongs to the RECHARGEORDERMT
 * master that shares the first three. Most queries join the two and keep only masters with
 * ROM_RECSTAT 'A'. The queries reach detail lines from different starting points: a card account,
 * a card, or an order in ORDERMT through its ORDERDETAIL row with ODT_ID 1.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    public static class RechargeOrderDtQd
    {
        public static string qRechargeOrderDtListByCard
        {
            get 
            {
                // Lists detail lines credited through the origin card's card-account entries,
                // whose CAC_KEY1 to CAC_KEY4 hold the four key parts of a detail line. Only
                // entries with ATT_ID 3 whose detail has status >>ROD_STATUS are kept, in
                // CAC_SEQNBR order. The EXISTS keeps only entries whose application is also linked
                // to the destination card, and the scalar subquery returns that link's APP_ISS_ID
                // as APP_ISS_ID_DEST. The destination markers appear twice, so every occurrence
                // must be replaced.
                return @"
                         SELECT ROD.*,
                               (SELECT CUA1.APP_ISS_ID
                                FROM   CARDSXUSERSXAPPLICATIONS CUA1
                                WHERE  CUA1.ISS_ID = >>ISS_ID_DEST
                                AND    CUA1.CD_ID = >>CD_ID_DEST
                                AND    CUA1.CRD_SNR = >>CRD_SNR_DEST
                                AND    CA.APP_ISS_ID = CUA1.APP_ISS_ID
                                AND    CA.APP_ID = CUA1.APP_ID) APP_ISS_ID_DEST,
                                CA.CRS_ID
                         FROM   CARDACCOUNT CA
                         INNER  JOIN RECHARGEORDERDT ROD ON ROD.PRV_ID = CA.CAC_KEY1
                                                        AND ROD.ROM_TRANID = CA.CAC_KEY2
                                                        AND ROD.ROM_SEQNBR = CA.CAC_KEY3
                                                        AND ROD.ROD_SEQNBR = CA.CAC_KEY4
                                                        AND ROD.ROD_STATUS = >>ROD_STATUS
                         WHERE  CA.ATT_ID = 3
                         AND    CA.ISS_ID = >>ISS_ID_ORIG
                         AND    CA.CD_ID = >>CD_ID_ORIG
                         AND    CA.CRD_SNR = >>CRD_SNR_ORIG
                         AND    EXISTS( SELECT 1
                                        FROM   CARDSXUSERSXAPPLICATIONS CUA1
                                        WHERE  CUA1.ISS_ID = >>ISS_ID_DEST
                                        AND    CUA1.CD_ID = >>CD_ID_DEST
                                        AND    CUA1.CRD_SNR = >>CRD_SNR_DEST
                                        AND    CA.APP_ISS_ID = CUA1.APP_ISS_ID
                                        AND    CA.APP_ID = CUA1.APP_ID )
                         ORDER BY CA.CAC_SEQNBR

                        ";
            }
        }

        public static string qOrdersToCard
        {
            get
            {
                // Returns the receipt number, amount, both statuses and date of each recharge line
                // for one card and provider. The ROM_RECSTAT = 'A' test sits in the PROVIDERS
                // join's ON clause, which for an inner join filters the same as a WHERE condition.
                // Lines whose provider row is missing are dropped. Because the WHERE fixes the
                // card, the ORDER BY in effect sorts by ROM_TRANID, highest first.
                return @"
                        SELECT RECHARGEORDERMT.ROM_RECEIPTNBR, 
                               RECHARGEORDERDT.ROD_AMOUNT,
                               RECHARGEORDERMT.ROM_STATUS,
                               RECHARGEORDERDT.ROD_STATUS,
                               RECHARGEORDERMT.ROM_DATE
                        FROM CARDSXUSERS INNER JOIN RECHARGEORDERDT ON CARDSXUSERS.ISS_ID = RECHARGEORDERDT.ISS_ID
                                                                    AND CARDSXUSERS.CD_ID = RECHARGEORDERDT.CD_ID
                                                                    AND CARDSXUSERS.CRD_SNR = RECHARGEORDERDT.CRD_SNR
                                         INNER JOIN RECHARGEORDERMT ON RECHARGEORDERDT.ROM_TRANID = RECHARGEORDERMT.ROM_TRANID
                                                                    AND RECHARGEORDERDT.ROM_SEQNBR = RECHARGEORDERMT.ROM_SEQNBR
                                                                    AND RECHARGEORDERDT.PRV_ID = RECHARGEORDERMT.PRV_ID
                                         INNER JOIN PROVIDERS ON RECHARGEORDERDT.PRV_ID = PROVIDERS.PRV_ID 
                                                                    AND RECHARGEORDERMT.ROM_RECSTAT = 'A'
                        WHERE 
                            RECHARGEORDERDT.PRV_ID  = >>PRV_ID 
                            AND CARDSXUSERS.ISS_ID  = >>ISS_ID
                            AND CARDSXUSERS.CD_ID   = >>CD_ID
                            AND CARDSXUSERS.CRD_SNR = >>CRD_SNR
                        ORDER BY 
                            CARDSXUSERS.ISS_ID, CARDSXUSERS.CD_ID, CARDSXUSERS.CRD_SNR,RECHARGEORDERDT.ROM_TRANID DESC";
            }
        }

        public static string qRechargeOrderDtToReceiptByOrderId
        {
            get
            {
                // Starts from order >>OD_ID and follows its ORDERDETAIL row with ODT_ID 1, whose
                // ODDT_ORDER_ID is matched to ROM_TRANID under the same provider. It returns every
                // detail line of that recharge master. The LEFT JOIN keeps the lines when no
                // scheduled payment exists, leaving SP_DTPAYMENT null; if an order has several
                // scheduled payments, each detail line is repeated once per payment.
                return @"
                         SELECT ROD.ISS_ID,
                                ROD.CD_ID,
                                ROD.CRD_SNR,
                                ROD.APP_ID,
                                ROD.ROD_AMOUNT,
                                ROD.ROD_CREDITS,
                                ROD.ROD_STATUS,
                                ROM.ROM_DATE,
                                ROM.ROM_RECEIPTNBR,
                                ROM.ROM_TRANID,
                                SP.SP_DTPAYMENT,
                                OD.OD_PAYDATE
                           FROM ORDERMT OD
                          INNER JOIN ORDERDETAIL ODT
                             ON OD.OD_ID = ODT.OD_ID
                            AND ODT.ODT_ID = 1
                          INNER JOIN RECHARGEORDERMT ROM
                             ON ODT.ODDT_ORDER_ID = ROM.ROM_TRANID
                            AND OD.PRV_ID = ROM.PRV_ID
                          INNER JOIN RECHARGEORDERDT ROD
                             ON ROM.PRV_ID = ROD.PRV_ID
                            AND ROM.ROM_TRANID = ROD.ROM_TRANID
                            AND ROM.ROM_SEQNBR = ROD.ROM_SEQNBR
                            AND ROM.ROM_RECSTAT = 'A'
                           LEFT JOIN SCHEDULEDPAYMENTS SP
                             ON SP.OD_ID = OD.OD_ID
                          WHERE OD.OD_ID = >>OD_ID";
            }
        }

        public static string qRechargeOrderDtToCollectionBilletByOrderId
        {
            get
            {
                // Follows the same order-to-detail chain as qRechargeOrderDtToReceiptByOrderId but
                // without the scheduled-payment join, so no row is repeated per payment and only
                // line-level columns are returned.
                return @"
                        SELECT 
                            ROD.ISS_ID, ROD.CD_ID, ROD.CRD_SNR, ROD.APP_ID, 
                            ROD.ROD_AMOUNT, ROD.ROD_CREDITS, ROD.ROD_STATUS
                        FROM
                            ORDERMT OD INNER JOIN ORDERDETAIL ODT ON OD.OD_ID = ODT.OD_ID AND ODT.ODT_ID = 1   
                            INNER JOIN RECHARGEORDERMT ROM ON ODT.ODDT_ORDER_ID = ROM.ROM_TRANID AND OD.PRV_ID = ROM.PRV_ID
                            INNER JOIN RECHARGEORDERDT ROD ON ROM.PRV_ID = ROD.PRV_ID AND ROM.ROM_TRANID = ROD.ROM_TRANID 
                                                                                      AND ROM.ROM_SEQNBR = ROD.ROM_SEQNBR
                                                                                      AND ROM.ROM_RECSTAT = 'A'                                                              
                        WHERE
                            OD.OD_ID = >>OD_ID";
            }
        }

        public static string qListById
        {
            get
            {
                // Selects all listed RECHARGEORDERDT columns with WHERE 1 = 1, so a caller can
                // append AND conditions, for example on the four key columns to fetch a single
                // line. With nothing appended, the whole table is returned.
                return @"
                        SELECT 
                            PRV_ID          
                            ,ROM_TRANID      
                            ,ROM_SEQNBR      
                            ,ROD_SEQNBR      
                            ,ISS_ID          
                            ,CD_ID           
                            ,CRD_SNR         
                            ,APP_ISS_ID      
                            ,APP_ID          
                            ,ROD_AMOUNT      
                            ,ROD_CREDITS     
                            ,ROD_STATUS      
                            ,ROD_UPLOADED    
                            ,ROD_RECTYPE     
                            ,ROD_LNKPRVID    
                            ,ROD_LNKROMTRANID
                            ,ROD_LNKROMSEQNBR
                            ,ROD_LNKRODSEQNBR
                            ,ROD_TRIPQTTY    
                            ,ROD_TRIPVALUE   
                            ,RI_ID           
                            ,RDT_ID          
                        FROM 
                           RECHARGEORDERDT 
                        WHERE 
                            1 = 1
                        ";
            }
        }
    }
}
