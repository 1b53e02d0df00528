/*
 * Holds the SQL that finds recharge requests recorded against card accounts. Each text joins a
 * CARDACCOUNT row to its recharge order detail through CAC_KEY1 to CAC_KEY4, and from the detail
 * to its order master. Two texts select the same kind of row: account rows in status 'R' that sit
 * below the card's highest row in status 'C'. One of them is written with NVL and the other with
 * ISNULL. The third text lists every request of one card in date order.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries.WebAdminExternalInterfaces
{
    public static class CardAccountQD
    {
        #region Queries
        /// <summary>
        /// Selects account rows with status 'R' and ATT_ID 3 on cards in status 'A'. Their order
        /// master must be in 'Q' or 'R', their detail in '1', and their memo date strictly later
        /// than &gt;&gt;ROM_MEMODATE.
        /// </summary>
        public static string qGetOpenRequest
        {
            get
            {
                // The subquery finds the highest CAC_RSN among the same card's 'C' rows of ATT_ID
                // 3, counting only those whose card is in status 'A'; NVL turns no such row into
                // 0. For example, 'C' rows 4 and 7 and 'R' rows 5 and 9 give a maximum of 7, so
                // only RSN 5 is returned. With no 'C' row, only a negative CAC_RSN passes. ISS_ID,
                // CD_ID and CRD_SNR are read from the detail row here.
                return @"
                       SELECT
                       ROM.PRV_ID,
                       ROM.ROM_TRANID,
                       ROM.ROM_RECEIPTNBR,
                       ROM.ROM_MEMODATE,
                       ROD.ROD_AMOUNT,
                       CA1.CAC_RSN,
                       ROD.ROD_STATUS,
                       ROD.ISS_ID,
                       ROD.CD_ID,
                       ROD.CRD_SNR
                         FROM CARDACCOUNT CA1
                         INNER JOIN RECHARGEORDERDT ROD ON ROD.ROM_TRANID = CA1.CAC_KEY2
                                                       AND ROD.PRV_ID = CA1.CAC_KEY1
                                                       AND ROD.ROM_SEQNBR = CA1.CAC_KEY3
                                                       AND ROD.ROD_SEQNBR = CA1.CAC_KEY4
                         INNER JOIN RECHARGEORDERMT ROM ON ROM.ROM_TRANID = ROD.ROM_TRANID
                                                       AND ROM.PRV_ID = ROD.PRV_ID
                                                       AND ROM.ROM_SEQNBR = ROD.ROM_SEQNBR
                         INNER JOIN CARDS C1 ON C1.ISS_ID = CA1.ISS_ID
                                             AND C1.CD_ID = CA1.CD_ID
                                             AND C1.CRD_SNR = CA1.CRD_SNR
                         WHERE CA1.CAC_STATUS = 'R'
                           AND C1.CRD_STATUS = 'A'
                           AND ROM.ROM_STATUS IN ('Q', 'R')
                           AND CA1.ATT_ID = 3
                           AND ROM.ROM_MEMODATE > >>ROM_MEMODATE
                           AND ROD.ROD_STATUS = '1'
                           AND CA1.CAC_RSN < (SELECT NVL(MAX(CA2.CAC_RSN), 0) AS MAXCAC_SEQNBR
                                                FROM CARDACCOUNT CA2 
                                                INNER JOIN CARDS C2 ON C2.ISS_ID = CA2.ISS_ID
                                                                    AND C2.CD_ID = CA2.CD_ID
                                                                    AND C2.CRD_SNR = CA2.CRD_SNR
                                                WHERE CA2.CAC_STATUS = 'C'
                                                 AND CA2.ATT_ID = 3
                                                 AND CA2.ISS_ID = CA1.ISS_ID
                                                 AND CA2.CD_ID = CA1.CD_ID
                                                 AND CA2.CRD_SNR = CA1.CRD_SNR
                                                 AND C2.CRD_STATUS = 'A')
                    ";
            }
        }

        /// <summary>
        /// Makes the same selection with ISNULL. Its subquery does not join CARDS, so the maximum
        /// counts the card's 'C' rows whatever the card's status, and ISS_ID, CD_ID and CRD_SNR are
        /// read from the account row.
        /// </summary>
        public static string qGetOpenRequest_SQLServer
        {
            get
            {
                // CAC_KEY1, CAC_KEY2, CAC_KEY3 and CAC_KEY4 carry the detail's PRV_ID, ROM_TRANID,
                // ROM_SEQNBR and ROD_SEQNBR. An account row whose keys match no detail, or whose
                // detail has no master, is left out.
                return @"
                        SELECT ROM.PRV_ID,
                               ROM.ROM_TRANID,
                               ROM.ROM_RECEIPTNBR,
                               ROM.ROM_MEMODATE,
                               ROD.ROD_AMOUNT,
                               CA1.CAC_RSN,
                               ROD.ROD_STATUS,
                               CA1.ISS_ID,
                               CA1.CD_ID,
                               CA1.CRD_SNR
                          FROM CARDACCOUNT CA1
                         INNER JOIN RECHARGEORDERDT ROD
                            ON ROD.ROM_TRANID = CA1.CAC_KEY2
                           AND ROD.PRV_ID     = CA1.CAC_KEY1
                           AND ROD.ROM_SEQNBR = CA1.CAC_KEY3
                           AND ROD.ROD_SEQNBR = CA1.CAC_KEY4
                         INNER JOIN RECHARGEORDERMT ROM
                            ON ROM.ROM_TRANID   = ROD.ROM_TRANID
                           AND ROM.PRV_ID       = ROD.PRV_ID
                           AND ROM.ROM_SEQNBR   = ROD.ROM_SEQNBR
                         INNER JOIN CARDS C1
                            ON C1.ISS_ID    = CA1.ISS_ID
                           AND C1.CD_ID     = CA1.CD_ID
                           AND C1.CRD_SNR   = CA1.CRD_SNR
                         WHERE CA1.CAC_STATUS = 'R'
                           AND C1.CRD_STATUS = 'A'
                           AND ROM.ROM_STATUS IN ('Q', 'R')
                           AND CA1.ATT_ID = 3
                           AND ROM.ROM_MEMODATE > >>ROM_MEMODATE
                           AND ROD.ROD_STATUS = '1'
                           AND CA1.CAC_RSN < (SELECT ISNULL(MAX(CA2.CAC_RSN), 0) AS MAXCAC_SEQNBR
                                                FROM CARDACCOUNT CA2 
                                               WHERE CA2.CAC_STATUS = 'C'
                                                 AND CA2.ATT_ID  = 3
                                                 AND CA2.ISS_ID  = CA1.ISS_ID
                                                 AND CA2.CD_ID   = CA1.CD_ID
                                                 AND CA2.CRD_SNR = CA1.CRD_SNR)
                    ";
            }
        }

        /// <summary>
        /// Lists every request of the card given by &gt;&gt;ISS_ID, &gt;&gt;CD_ID and
        /// &gt;&gt;CRD_SNR whose order master has ROM_RECSTAT 'A', whatever the account or detail
        /// status. There is no CARDS join, so the card's own status is not checked.
        /// </summary>
        public static string qGetAllRequestByCard
        {
            get
            {
                // The sequence numbers and account keys are returned so each row can be matched
                // back to its detail and account. Rows are sorted by memo date and then by
                // registration date, so requests on the same memo date follow their registration
                // order.
                return @"   SELECT ROM.PRV_ID,
                                   ROD.ROM_SEQNBR, 
                                   ROD.ROD_SEQNBR,
                                   ROD.ROM_TRANID,
                                   ROM.ROM_RECEIPTNBR,
                                   ROM.ROM_MEMODATE,
                                   CA1.CAC_RSN,
                                   ROD.ROD_AMOUNT,
                                   ROD.ROD_STATUS,
                                   CA1.ISS_ID,
                                   CA1.CD_ID,
                                    CA1.CRD_SNR, 
                                    CA1.USR_ID, 
                                    CA1.CI_ID, 
                                    CA1.APP_ISS_ID, 
                                    CA1.APP_ID, 
                                    CA1.CIAPP_SEQNBR, 
                                    CA1.CAC_SEQNBR,
                                    CA1.CAC_STATUS
                             FROM CARDACCOUNT CA1
                             INNER JOIN RECHARGEORDERDT ROD ON ROD.ROM_TRANID = CA1.CAC_KEY2
                                                           AND ROD.PRV_ID = CA1.CAC_KEY1
                                                           AND ROD.ROM_SEQNBR = CA1.CAC_KEY3
                                                           AND ROD.ROD_SEQNBR = CA1.CAC_KEY4
                             INNER JOIN RECHARGEORDERMT ROM ON ROM.ROM_TRANID = ROD.ROM_TRANID
                                                           AND ROM.PRV_ID = ROD.PRV_ID
                                                           AND ROM.ROM_SEQNBR = ROD.ROM_SEQNBR
                             WHERE ROM.ROM_RECSTAT = 'A'
                             AND CA1.ISS_ID = >>ISS_ID
                             AND CA1.CD_ID = >>CD_ID
                             AND CA1.CRD_SNR = >>CRD_SNR
                             ORDER BY ROM.ROM_MEMODATE, ROM.ROM_REGDATE ";
            }
        }

		#endregion
    }
}
