/*
 * Supplies SQL text that reads the detail amount of a card's most recent recharge order, with the
 * card key left as >>-prefixed placeholders for the caller to fill in.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    public static partial class RechargeOrderQd
    {

        public static string qLastRechargeOrderByCard
        {
            get
            {
                // The subquery takes the highest ROM_TRANID for the issuer, card and serial
                // without filtering on APP_ID or ROM_RECSTAT, so rows come back only if that
                // latest transaction is 'A' and matches APP_ID; several sequence rows can match.
                return @"SELECT
                          ROD.ROD_AMOUNT
                        FROM
                          RECHARGEORDERMT ROM INNER JOIN RECHARGEORDERDT ROD ON ROM.PRV_ID = ROD.PRV_ID AND
                                                                                ROM.ROM_TRANID = ROD.ROM_TRANID AND
                                                                                ROM.ROM_SEQNBR = ROD.ROM_SEQNBR
                        WHERE
                          ROD.ISS_ID            = >>ISS_ID  AND 
                          ROD.CD_ID             = >>CD_ID   AND
                          ROD.CRD_SNR           = >>CRD_SNR AND
                          ROD.APP_ID            = >>APP_ID  
                          AND ROM.ROM_RECSTAT   = 'A'
                          AND ROM.ROM_TRANID    = (SELECT MAX(ROD_1.ROM_TRANID) FROM RECHARGEORDERDT ROD_1 WHERE ROD_1.ISS_ID = ROD.ISS_ID AND ROD_1.CD_ID = ROD.CD_ID AND ROD_1.CRD_SNR = ROD.CRD_SNR)                        
                ";
            }
        }

    }
}
