/*
 * Holds Oracle query texts over recharge order headers (RECHARGEORDERMT) and their detail lines
 * (RECHARGEORDERDT), joined on provider, transaction id and sequence number. They list the cards a
 * provider recharged, the detail lines of one card, the headers of one transaction and header rows
 * in general. Most take values through >> markers. One takes string.Format placeholders instead,
 * so its values must be formatted into the text before it runs.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    public static partial class RechargeOrderQd
    {
        /// <summary>
        /// Grouping by the three card columns collapses repeat recharges of the same card into one
        /// row, so three detail lines for one card give one row.
        /// </summary>
        public static string RechargedCards
        {
            get
            {

                // Gives one row per distinct card recharged by the provider, leaving out lines
                // whose header has status 'D'. TO_CHAR pads with zeros and, in Oracle, leads with
                // a blank for the sign, so ISS_ID 5 becomes ' 05' and CRD_SNR 1234 becomes '
                // 00001234'. A value wider than the mask, such as ISS_ID 123, prints as '###'.
                return @"
                        SELECT 
                          TO_CHAR(ROD.ISS_ID, '00') AS ISS_ID,
                          TO_CHAR(ROD.CD_ID, '00') AS CD_ID,
                          TO_CHAR(ROD.CRD_SNR, '00000000') AS CRD_SNR
                        FROM
                            RECHARGEORDERDT ROD INNER JOIN RECHARGEORDERMT ROM ON ROD.PRV_ID     = ROM.PRV_ID AND
                                                                                  ROD.ROM_TRANID = ROM.ROM_TRANID AND
                                                                                  ROD.ROM_SEQNBR = ROM.ROM_SEQNBR                                                                                                                                                   
                        WHERE      
                           ROD.PRV_ID        = >>PRV_ID 
                           AND ROM.ROM_STATUS <> 'D'
                        GROUP BY 
                          ROD.ISS_ID,
                          ROD.CD_ID,
                          ROD.CRD_SNR  
                ";
                            }
        }
        /// <summary>
        /// Each result row pairs one detail line of the card with its order header, so a card
        /// recharged twice in one order gives two rows that share the header values.
        /// </summary>
        public static string qRechargeOrderDetailsList
        {
            get
            {

                // The values are filled in by string.Format in this order: {0} provider id, {1}
                // ISS_ID, {2} CD_ID, {3} CRD_SNR. The join matches provider, transaction and
                // sequence number, and header status is not filtered. PRV_ID, ROM_TRANID and
                // ROM_SEQNBR appear twice in the result, once from each table.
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
                            ROM.ROM_ADMINTAX,
							ROM.COM_ID,
							ROM.COM_SEQNBR,
							ROM.ROPT_ID

                        FROM rechargeorderdt rod
                        inner join rechargeordermt rom
                        ON rod.prv_id = rom.prv_id AND
                        rod.rom_tranid = rom.rom_tranid AND
                        rod.rom_seqnbr = rom.rom_seqnbr
                        WHERE rod.prv_id    = {0} AND 
                        ISS_ID              = {1} AND
                        CD_ID               = {2} AND
                        CRD_SNR             = {3}
                ";
            }
        }
        /// <summary>
        /// A card is matched by the ISS_ID, CD_ID and CRD_SNR trio within the provider. A card with
        /// no remaining order gives an empty result.
        /// </summary>
        public static string qRechargeOrderByCardNoDeleted
        {
            // Header status is tested on ROM, so a detail line is kept or dropped together with
            // its whole order.
            get
            {

                // Returns the same columns as the details list for one card. Here the parameters
                // are named and headers with status 'D' are excluded.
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
                            ROM.ROM_ADMINTAX,
							ROM.COM_ID,
							ROM.COM_SEQNBR,
							ROM.ROPT_ID
                        FROM
                            RECHARGEORDERDT ROD INNER JOIN RECHARGEORDERMT ROM ON ROD.PRV_ID     = ROM.PRV_ID AND
                                                                                  ROD.ROM_TRANID = ROM.ROM_TRANID AND
                                                                                  ROD.ROM_SEQNBR = ROM.ROM_SEQNBR                                                                                                                                                   
                        WHERE      
                           ROD.PRV_ID        = >>PRV_ID  
                           AND ROD.ISS_ID    = >>ISS_ID
                           AND ROD.CD_ID     = >>CD_ID                                       
                           AND ROD.CRD_SNR   = >>CRD_SNR
                           AND ROM.ROM_STATUS <> 'D'
                ";
            }
        }

        public static string qRechargeOrderByRomTranId
        {
            get
            {
                // Fetches the headers of one provider transaction whose ROM_RECSTAT is 'A'.
                // ROM_SEQNBR is not filtered, so a transaction with sequence numbers 1 and 2
                // returns two rows, each with its own receipt number.
                return @"
                        SELECT
                            ROM.PRV_ID, ROM.ROM_TRANID, ROM.ROM_SEQNBR, ROM.ROM_RECEIPTNBR
                        FROM
                            RECHARGEORDERMT ROM                             
                        WHERE       
                           ROM.PRV_ID       = >>PRV_ID AND
                           ROM.ROM_TRANID   = >>ROM_TRANID AND
                           ROM.ROM_RECSTAT  = 'A' 
                ";
            }
        }
        public static string qRowById
        {
            get
            {

                // Lists header columns, including ROT_TYPE, which the joined queries above do not
                // return. Only WHERE 1 = 1 follows the table, so as written every header row
                // matches. Any narrowing, for example on PRV_ID, ROM_TRANID and ROM_SEQNBR, has to
                // be appended as AND conditions.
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
    }
}
