/*
 * Holds the SQL that reads CARDSXUSERS, the link between cards and users, mostly from the provider
 * side through RECHARGEINFO. The queries look up a single card, list cards or per-group counts for
 * a provider and group, and count cards still waiting to be printed or confirmed. Parameters use
 * either {0}/{1} format slots or >>NAME tokens, depending on the query.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    public static class CardsxUsersQd
    {
        /// <summary>
        /// The card number is built by left-padding ISS_ID to 2 digits, CD_ID to 2 and CRD_SNR to
        /// 8; e.g. 1, 5 and 1234 give '010500001234'. Longer values keep only their rightmost
        /// digits, so ISS_ID 123 becomes '23'. The {0} slot is compared against this whole string,
        /// so it must be written as a matching SQL value. Only users whose RECHARGEINFO has PRV_ID
        /// 42 are searched.
        /// </summary>
        public static string qCardCheckExistsProvider
        {
            get {
                return @"
                        SELECT 
		                        iss_id,
		                        cd_id,
		                        crd_snr,
			                        right('00' + cast(iss_id  as varchar), 2) +
			                        right('00' + cast(cd_id  as varchar), 2) +
			                        right('00000000' + cast(crd_snr  as varchar), 8) as CRD_NUMBER
                        		
                        	
	                         FROM CARDSXUSERS

	                        where right('00' + cast(iss_id  as varchar), 2) 
				                        + right('00' + cast(cd_id  as varchar), 2) 
				                        + right('00000000' + cast(crd_snr  as varchar), 8)= {0}
	                        and usr_id in (select usr_id from rechargeinfo where prv_id = 42)";
            }
        }

        #region 09/09/2014 - Sistema MVC
        /// <summary>
        /// Goes from card to user, to that user's recharge info, to its active staff rows, and then
        /// to the provider group {1} of provider {0}. A card appears once for each matching
        /// recharge-info and staff combination.
        /// </summary>
        public static string qIssuedCardsList
        {
            get{
                return @"
						SELECT
							PG.PRVGRP_DESC,
							PG.PRV_ID,
							PG.PRVGRP_SEQNBR,
							ISS_ID, 
							CD_ID, 
							CRD_SNR, 
							CRDUSR_RECEIVERNAME,
							CRDUSR_STATUS, 
							CRDUSR_DATEPRINT,
							CRDUSR_RECEIVERDATE
						FROM 
							CARDSXUSERS CU		JOIN RECHARGEINFO RI		 ON 
								RI.USR_ID = CU.USR_ID			JOIN RECHARGEINFOSTAFFS RIS	 ON 
									RI.RI_ID = RIS.RI_ID		JOIN PROVIDERGROUPS PG		 ON 
										RIS.PRVGRP_SEQNBR = PG.PRVGRP_SEQNBR	AND 
										PG.PRV_ID = RI.PRV_ID					AND 
										RIS.RISTF_STATUS = 'A'		
						WHERE
							PG.PRV_ID = {0}			AND
							PG.PRVGRP_SEQNBR = {1}	";
            }
        }

        /// <summary>
        /// Uses the same joins and filters as qIssuedCardsList, so for the same {0} and {1} it
        /// counts the rows that query returns whose CRD_SNR is not null.
        /// </summary>
        public static string qIssuedCardsListCountByProvider
        {
            get{
                return @"
						SELECT
							COUNT(CRD_SNR)
							
						FROM 
							CARDSXUSERS CU		JOIN RECHARGEINFO RI		 ON 
								RI.USR_ID = CU.USR_ID			JOIN RECHARGEINFOSTAFFS RIS	 ON 
									RI.RI_ID = RIS.RI_ID		JOIN PROVIDERGROUPS PG		 ON 
										RIS.PRVGRP_SEQNBR = PG.PRVGRP_SEQNBR	AND 
										PG.PRV_ID = RI.PRV_ID					AND 
										RIS.RISTF_STATUS = 'A'	
						WHERE
							PG.PRV_ID = {0}			AND
							PG.PRVGRP_SEQNBR = {1}	";
            }
        }

        /// <summary>
        /// Groups the same join by provider group for provider {0} and orders them by description.
        /// Groups with no issued cards never appear because every join is inner.
        /// </summary>
        public static string qIssuedCardsProviderGrupsList
        {
            get{
                return @"
						SELECT
							PG.PRVGRP_DESC,
							PG.PRV_ID,
							PG.PRVGRP_SEQNBR,
							COUNT(CRD_SNR) as IssuedCardsCount
						FROM 
							CARDSXUSERS CU		JOIN RECHARGEINFO RI		 ON 
								RI.USR_ID = CU.USR_ID			JOIN RECHARGEINFOSTAFFS RIS	 ON 
									RI.RI_ID = RIS.RI_ID		JOIN PROVIDERGROUPS PG		 ON 
										RIS.PRVGRP_SEQNBR = PG.PRVGRP_SEQNBR	AND 
										PG.PRV_ID = RI.PRV_ID					AND 
										RIS.RISTF_STATUS = 'A'	
						WHERE
							PG.PRV_ID = {0}
						GROUP BY 
							PG.PRVGRP_DESC,
							PG.PRV_ID,
							PG.PRVGRP_SEQNBR
						ORDER BY 
							PG.PRVGRP_DESC ASC	";
            }           
     
        }

        #endregion


        #region 25/11/2014 - Sistema MVC
        /// <summary>
        /// Query que retorna o provider e o cartão do usuario
        /// </summary>
        public static string qProviderCardsList
        {
            // Has no filter, so it returns every card–user–provider combination. Users without a
            // RECHARGEINFO row are dropped, and a user with several recharge rows repeats each
            // card.
            get
            {
                return @"
						SELECT 
								RI.PRV_ID,
								US.USR_ID,
								CU.ISS_ID,
								CU.CD_ID,
								CU.CRD_SNR
							FROM 
								CardsXUsers CU				Inner Join Users		US ON
									CU.USR_ID = US.USR_ID		Inner Join RechargeInfo RI ON
										US.USR_ID = RI.USR_ID
						";
            }
        }
        #endregion


        #region 08/09/2014 - Sistema MVC
        /// <summary>
        /// Counts the cards of users belonging to provider &gt;&gt;PRV_ID that have no print date
        /// yet.
        /// </summary>
        public static string qAlertPendingCardsToPrintCount
        {
            get{
                return @"
						SELECT 
							COUNT(1) 
						FROM 
							CardsxUsers CU
						WHERE 
							CU.USR_ID IN
							(
								SELECT 
									USR_ID 
								FROM 
									RechargeInfo 
								WHERE 
									PRV_ID = >>PRV_ID
							)
							AND CU.CRDUSR_DATEPRINT IS NULL
						";
            }

        }

        /// <summary>
        /// Counts cards that are already printed but still have no receiver name, so together with
        /// the print-pending count it covers the two steps before a card is confirmed.
        /// </summary>
        public static string qAlertPendingCardsToConfirm
        {
            get { 
               return	@"	
						SELECT 
							Count(1) 
						FROM 
							CardsxUsers CU
						WHERE 
							CU.USR_ID IN
							(
								SELECT 
									USR_ID 
								FROM 
									RechargeInfo 
								WHERE 
									PRV_ID = >>PRV_ID
							)
							AND CU.CRDUSR_RECEIVERNAME	IS NULL
							AND CU.CRDUSR_DATEPRINT		IS NOT NULL
						";
            }
        }
        #endregion

        #region 02/07/2015 - Sistema MVC
        /// <summary>
        /// All four tokens must be replaced. The query returns the link row only when this exact
        /// user holds this exact card.
        /// </summary>
        public static string qCardsxUsersByUsrIdCard
        {
            get
            {
                return @"	
						SELECT 
							CU.*
						FROM 
							CARDSXUSERS CU
						WHERE 
							CU.USR_ID = >>USR_ID
                        AND CU.ISS_ID = >>ISS_ID
                        AND CU.CD_ID = >>CD_ID
                        AND CU.CRD_SNR = >>CRD_SNR
						";
            }
        }
        #endregion
    }
}
