namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    /// <summary>
    /// Query texts for recharge order headers (RECHARGEORDERMT) and lines (RECHARGEORDERDT),
    /// returned as strings for callers to complete and run.
    /// </summary>
    public static class RechargeOrderQd
    {
        public static string qRowById
        {
            get
            {

                // Ends in WHERE 1 = 1 so callers can append filters that each start with AND. Run
                // unchanged, it returns every header row.
                return @" 
                        SELECT 
                            PRV_ID             
                            ,ROM_TRANID         
                            ,ROM_SEQNBR         
                            ,PTM_TRANNBR        
                            ,PD_CODE            
                            ,ROM_DATE           
                            ,ROM_RECEIPTNBR     
                            ,ROM_REMOTEORDERID  
                            ,ROM_REMOTEORDERDATE
                            ,ROM_MEMODATE       
                            ,ROM_EXPDATE        
                            ,ROM_RECSTAT        
                            ,ROM_FEEDBACK       
                            ,ROM_STATUS         
                            ,ROM_REGDATE        
                            ,ROM_REGUSER        
                            ,ROM_TYPE           
                            ,PRV_ID_SRV         
                            ,ROT_TYPE           
                            ,ROM_ADMINTAX       
                            ,COM_ID             
                            ,COM_SEQNBR         
                            ,ROPT_ID            
                        FROM 
                           RECHARGEORDERMT 
                        WHERE 
                            1 = 1
                        ";
            }
        }
        public static string qRechargeOrderDetailsList
        {
            get
            {
                // Filled with string.Format: {0} provider, {1} issuer, {2} card type, {3} card
                // serial. Values go in as raw text, so string values must bring their own quotes,
                // and literal braces would break the format. PRV_ID, ROM_TRANID and ROM_SEQNBR
                // come back twice, line copy first, so read those by position.
                return @"
                        SELECT 
							ROD.PRV_ID,
							ROD.ROM_TRANID, 
							ROD.ROM_SEQNBR,
							ROD.ROD_SEQNBR,
							ROD.ISS_ID,
							ROD.CD_ID,
							ROD.CRD_SNR,
							ROD.APP_ISS_ID,
							ROD.APP_ID,
							ROD.ROD_AMOUNT,
							ROD.ROD_CREDITS,
							ROD.ROD_STATUS, 
                            ROD.ROD_UPLOADED,
							ROD.ROD_RECTYPE, 
                            ROD.ROD_LNKPRVID,
							ROD.ROD_LNKROMTRANID,
							ROD.ROD_LNKROMSEQNBR,
							ROD.ROD_LNKRODSEQNBR,
							ROD.ROD_TRIPQTTY,
							ROD.ROD_TRIPVALUE,
							ROD.RI_ID,
							ROD.RDT_ID,
							ROM.PRV_ID,
							ROM.ROM_TRANID,
							ROM.ROM_SEQNBR,
							ROM.PTM_TRANNBR,
							ROM.PD_CODE,
							ROM.ROM_DATE,
							ROM.ROM_RECEIPTNBR,
							ROM.ROM_REMOTEORDERID,
							ROM.ROM_REMOTEORDERDATE,
							ROM.ROM_MEMODATE,
							ROM.ROM_EXPDATE,
							ROM.ROM_RECSTAT, 
                            ROM.ROM_FEEDBACK,
							ROM.ROM_STATUS, 
                            ROM.ROM_REGDATE,
							ROM.ROM_REGUSER,
							ROM.ROM_TYPE, 
                            ROM.PRV_ID_SRV,
							ROM.ROT_TYPE, 
                            ROM.ROM_ADMINTAX,
							ROM.COM_ID,
							ROM.COM_SEQNBR,
							ROM.ROPT_ID

                        FROM rechargeorderdt rod
                        inner join rechargeordermt rom
                        ON rod.rom_tranid = rom.rom_tranid AND
                        rod.rom_seqnbr = rom.rom_seqnbr
                        WHERE rod.prv_id    = {0} AND 
                        ISS_ID              = {1} AND
                        CD_ID               = {2} AND
                        CRD_SNR             = {3}
                ";
            }
        }

        public static string qLastRechargeOrderByCard
        {
            get
            {
                // The >>NAME tokens must all be replaced by the caller before running.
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
