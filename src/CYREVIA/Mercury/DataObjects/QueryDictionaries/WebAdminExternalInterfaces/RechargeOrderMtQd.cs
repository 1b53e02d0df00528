/*
 * Builds three SQL texts over recharge orders, where each RECHARGEORDERMT master is matched to its
 * RECHARGEORDERDT lines on provider, transaction id and sequence number together. Only masters
 * with ROM_RECSTAT = 'A' are read. One text lists the lines tied to a given order, one gathers
 * holder and account data for a card's orders in a narrow set of statuses, and one returns a
 * card's order history with totals. Values come in through >> markers that must be filled before
 * running.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries.WebAdminExternalInterfaces
{
	public static class RechargeOrderMtQd
	{
		/// <summary>
		/// Lists every detail line reached through ORDERDETAIL rows with ODT_ID = 1 whose
		/// ODDT_ORDER_ID equals the master's transaction id, for the order given as OD_ID; the
		/// ORDERMT join also requires the order and the master to share a provider.
		/// </summary>
		public static string qRechargeOrderMtListByOrderMt
		{
			get
			{
				// ROD_AMOUNT2 sums ROD_AMOUNT over all lines of the same master, so it repeats on
				// each of that master's rows: lines of 10 and 15 both show 25. The subquery's ROD
				// alias is its own table, not the outer one. RECHARGEINFO and active staff rows
				// are left joins, so a line without staff still appears with a null name and
				// document number; in Oracle, such rows sort after named rows under ORDER BY
				// RISTF_NAME.
				return @"
                        SELECT
                               OD.OD_ID,
                               ROM.ROM_TRANID,
                               ROD.ROD_SEQNBR,
                               RECHARGEINFOSTAFFS.RISTF_NAME,
                               RECHARGEINFOSTAFFS.RISTF_DOCNBR,
                               ROM.ROM_DATE,
                               ROM.ROM_MEMODATE,
                               ROD.ISS_ID,
                               ROD.CD_ID, 
                               ROD.CRD_SNR, 
                               ROD.ROD_AMOUNT, 
                               ROD.ROD_CREDITS, 
                               ROD.ROD_STATUS,
                               ROM.ROM_STATUS,
                              (SELECT SUM(ROD.ROD_AMOUNT)
                                   FROM RECHARGEORDERDT ROD
                                   WHERE  
                                     ROD.ROM_TRANID = ROM.ROM_TRANID 
                                     AND ROD.ROM_SEQNBR = ROM.ROM_SEQNBR
                                     AND ROD.PRV_ID = ROM.PRV_ID
                                     AND ROM.ROM_RECSTAT = 'A'
                                   ) ROD_AMOUNT2
                              
                        FROM RECHARGEORDERMT ROM 
                             INNER JOIN RECHARGEORDERDT ROD ON ROD.ROM_TRANID = ROM.ROM_TRANID
                                     AND ROD.PRV_ID = ROM.PRV_ID
                                     AND ROD.ROM_SEQNBR = ROM.ROM_SEQNBR 
                             LEFT JOIN RECHARGEINFO 
                                     ON ROD.RI_ID = RECHARGEINFO.RI_ID 
                                     AND ROD.PRV_ID = RECHARGEINFO.PRV_ID 
                             LEFT JOIN RECHARGEINFOSTAFFS 
                                     ON RECHARGEINFO.RI_ID = RECHARGEINFOSTAFFS.RI_ID 
                                     AND RECHARGEINFOSTAFFS.RISTF_STATUS = 'A' 
                             LEFT JOIN CARDSXUSERS ON
                                     CARDSXUSERS.ISS_ID = ROD.ISS_ID
                                     AND CARDSXUSERS.CD_ID = ROD.CD_ID
                                     AND CARDSXUSERS.CRD_SNR = ROD.CRD_SNR
                             INNER JOIN ORDERDETAIL ODT ON ROM.ROM_TRANID = ODT.ODDT_ORDER_ID 
                                     AND ODT.ODT_ID = 1
                             INNER JOIN ORDERMT OD ON ODT.OD_ID = OD.OD_ID 
                                     AND OD.PRV_ID = ROM.PRV_ID
                                                          
                        WHERE ODT.OD_ID = >>OD_ID
                             AND ROM.ROM_RECSTAT = 'A'
                             
                        ORDER BY RECHARGEINFOSTAFFS.RISTF_NAME
		  
						";
			}
		}

        /// <summary>
        /// Gathers card, holder, document, provider, application and receipt data for the given
        /// card's order lines. It only does so where the line status is '10', the master status is
        /// Q or R, the card account has ATT_ID 8 and status X, and every other joined record is
        /// active.
        /// </summary>
        public static string qRechargeOrderMtReactivation
        {
            get
            {
                // The card account is tied to the order through CAC_KEY1 to CAC_KEY3 (provider,
                // transaction id, sequence number) plus the line's card and application, without
                // the line number. The DOCUMENTTYPES join keeps only the holder's document whose
                // type has the lowest DT_PRINTPRIORITY among active documents of active types.
                // With priorities 1 and 3 on file, only the priority 1 document is returned, while
                // two documents sharing the lowest priority both come back. Every join is inner,
                // so a missing user, document or account removes the row.
                return @"SELECT 
                            ROD.CD_ID, ROD.ISS_ID, ROD.CRD_SNR, USR.USR_NAME, DT.DT_DESC, USRDOC.USRDOC_NUMBER, USR.USR_BIRTHDATE, PRV.PRV_SHORTDESC,
                            ROM.ROM_RECEIPTNBR, APP.APP_ID, APP.APP_DESCSHORT, ROM.ROM_MEMODATE, RVG.RVG_DAYSTORECHARGE, CAC.CAC_RSN, DT.DT_PRINTPRIORITY,
                            ROM.ROM_TRANID, ROM.ROM_SEQNBR, ROM.PRV_ID, ROD.ROD_SEQNBR
                        FROM 
                            RECHARGEORDERMT ROM INNER JOIN RECHARGEORDERDT ROD ON ROM.ROM_TRANID = ROD.ROM_TRANID
                                                       AND ROM.ROM_SEQNBR = ROD.ROM_SEQNBR
                                                       AND ROM.PRV_ID     = ROD.PRV_ID
                            INNER JOIN RECHARGEVALIDITYGROUPS RVG ON RVG.RVG_ID = ROM.RVG_ID
                            INNER JOIN PROVIDERS PRV ON PRV.PRV_ID = ROM.PRV_ID
                            INNER JOIN CARDSXUSERSXAPPLICATIONS CRDUSRAPP ON CRDUSRAPP.CD_ID   = ROD.CD_ID
                                                                      AND CRDUSRAPP.ISS_ID  = ROD.ISS_ID
                                                                      AND CRDUSRAPP.CRD_SNR = ROD.CRD_SNR
                                                                      AND CRDUSRAPP.APP_ID  = ROD.APP_ID
                            INNER JOIN CARDACCOUNT CAC ON CAC.CD_ID   = ROD.CD_ID
                                                   AND CAC.ISS_ID  = ROD.ISS_ID
                                                   AND CAC.CRD_SNR = ROD.CRD_SNR
                                                   AND CAC.APP_ID  = ROD.APP_ID 
                                                   AND CAC.CAC_KEY1 = ROM.PRV_ID
   						                           AND CAC.CAC_KEY2 = ROM.ROM_TRANID
						                           AND CAC.CAC_KEY3 = ROM.ROM_SEQNBR
                            INNER JOIN CARDS CRD ON CRD.CD_ID   = ROD.CD_ID
                                             AND CRD.ISS_ID  = ROD.ISS_ID
                                             AND CRD.CRD_SNR = ROD.CRD_SNR
                            INNER JOIN APPLICATIONS APP     ON APP.APP_ID = CRDUSRAPP.APP_ID
                            INNER JOIN USERS USR            ON USR.USR_ID = CRDUSRAPP.USR_ID
                            INNER JOIN USERDOCUMENTS USRDOC ON USRDOC.USR_ID = USR.USR_ID
                            INNER JOIN DOCUMENTTYPES DT     ON DT.DT_ID = USRDOC.DT_ID
                                                           AND DT.DT_PRINTPRIORITY = (SELECT MIN(DT_AUX.DT_PRINTPRIORITY)
															   	  		FROM USERDOCUMENTS USRDOC_AUX
															   			   INNER JOIN DOCUMENTTYPES DT_AUX
																		  ON DT_AUX.DT_ID = USRDOC_AUX.DT_ID
															   		   WHERE USRDOC_AUX.USR_ID = USR.USR_ID
															   		     AND USRDOC_AUX.USRDOC_STATUS = 'A'
															   		     AND DT_AUX.DT_STATUS = 'A')
                        WHERE APP.APP_STATUS         = 'A'
                            AND CAC.ATT_ID           =  8
                            AND CAC.CAC_STATUS       = 'X'
                            AND CRD.CRD_STATUS       = 'A'
                            AND DT.DT_STATUS         = 'A'
                            AND PRV.PRV_STATUS       = 'A'
                            AND ROD.ROD_STATUS       = '10'
                            AND ROM.ROM_RECSTAT      = 'A'
                            AND RVG.RVG_STATUS       = 'A'
                            AND USRDOC.USRDOC_STATUS = 'A'
                            AND USR.USR_STATUS       = 'A'
                            AND ROM.ROM_STATUS       IN('Q','R')  
                            AND ROD.CD_ID = >>CD_ID
                            AND ROD.ISS_ID = >>ISS_ID
                            AND ROD.CRD_SNR = >>CRD_SNR
                            ";
            }
        }

        /// <summary>
        /// Returns the order history of one card, one row per detail line, with its master's data
        /// and the card account's CAC_RSN when present; DISTINCT removes exact duplicate rows.
        /// </summary>
        public static string qRechargeOrderHistoryCardList
        {
            get
            {
                // BALANCE adds up ROD_AMOUNT over every line of the master, whatever its card or
                // status, next to the line's own ROD_AMOUNT. The card account is a left join on
                // all four keys, the fourth being the line number, so lines without an account
                // keep a null CAC_RSN. Rows from provider 99999 are excluded. NVL turns a missing
                // receipt number into 0 for sorting, so receipts 12, none and 7 order as 12, 7,
                // none; within equal receipts, newer memo dates come first.
                return @"SELECT DISTINCT
                           ROM.PRV_ID ,
                           ROM.ROM_TRANID,
                           ROM.ROM_SEQNBR,
                           ROM.ROM_REMOTEORDERDATE,
                           ROM.ROM_MEMODATE,
                           ROM.ROM_EXPDATE,
                           ROM.ROM_STATUS,
                           (SELECT SUM (ROD_AMOUNT)
                              FROM RECHARGEORDERDT B
                             WHERE ROM.ROM_TRANID = B.ROM_TRANID
                               AND ROM.PRV_ID = B.PRV_ID
                               AND ROM.ROM_SEQNBR = B.ROM_SEQNBR) BALANCE,
                           ROD.ROD_AMOUNT,     
                           ROM.PRV_ID_SRV ,
                           ROM.ROM_ADMINTAX,
                           ROM.ROM_RECEIPTNBR,
                           ROM.COM_ID,
                           ROM.COM_SEQNBR,
                           ROM.ROPT_ID,
                           ROD.ISS_ID,
                           ROD.CD_ID,
                           ROD.CRD_SNR,
                           CAC.CAC_RSN
                      FROM RECHARGEORDERMT ROM
                     INNER JOIN RECHARGEORDERDT ROD
                        ON ROD.PRV_ID      = ROM.PRV_ID
                       AND ROD.ROM_TRANID  = ROM.ROM_TRANID
                       AND ROD.ROM_SEQNBR  = ROM.ROM_SEQNBR
                      LEFT JOIN CARDACCOUNT CAC 
                        ON ROD.PRV_ID = CAC.CAC_KEY1
                       AND ROD.ROM_TRANID = CAC.CAC_KEY2
                       AND ROD.ROM_SEQNBR = CAC.CAC_KEY3
                       AND ROD.ROD_SEQNBR = CAC.CAC_KEY4
                     WHERE ROM.ROM_RECSTAT = 'A'  
                           AND ROM.PRV_ID NOT IN (99999)                          
                           AND ROD.ISS_ID = >>ISS_ID
                           AND ROD.CD_ID = >>CD_ID
                           AND ROD.CRD_SNR = >>CRD_SNR        
                     ORDER BY NVL(ROM.ROM_RECEIPTNBR, 0) DESC, ROM.ROM_MEMODATE DESC";
            }
        }
	}
}
