/*
 * Supplies SQL text for recharge-info records and for the cards of the staff attached to them, as
 * strings read from static properties. Most queries contain >>NAME markers such as >>PRV_ID,
 * >>USR_ID and >>PARAM01, which are not valid SQL, so each marker must be replaced with a value
 * before the text is run. qGroupCardInfo also needs its {0} slot filled. qGroupCards and
 * qGroupCardInfo share the same inner selection; the second wraps it so it can filter by a
 * computed card number.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    public static class RechargeInfoQd
    {
        /// <summary>
        /// qReturnRechargeInfo
        /// </summary>
        public static string qReturnRechargeInfo
        {
            get
            {
                // WHERE 1 = 1 lets a caller append any number of AND conditions without checking
                // whether a WHERE clause already exists. With nothing appended, every RECHARGEINFO
                // row is returned, whatever its status.
                return @"
                        SELECT 
                            RI_ID       
                            ,PRV_ID      
                            ,USR_ID      
                            ,UT_ID       
                            ,USRUT_SEQNBR
                            ,RI_QTYPERDAY
                            ,RI_STATUS   
                            ,RI_REGDATE  
                            ,RI_REGUSER  
                            ,RI_TEMP     
                            ,RI_CARDTYPE 
                            ,RDT_ID      
                            ,CD_ID       
                            ,CTE_ID      

                        FROM 
                            RECHARGEINFO 

                        WHERE 
                            1 = 1                            
						";
            }
        }

        /// <summary>
        /// qGroupCards
        /// </summary>
        public static string qGroupCards
        {
            get
            {
                // Chains recharge info to its staff rows, the user, that user's cards, and each
                // card's link to application >>PARAM01 issued by the card's own issuer; a card
                // with no such link is dropped. Only active records with a group sequence are
                // kept, and cards with CRDUSR_STATUS 'H' or 'I' are excluded. CRD_NBR is a
                // constant here, so the column set matches the inner query of qGroupCardInfo, and
                // the ORDER BY groups rows by PRVGRP_SEQNBR and then by card key.
                return @"
						SELECT 
							  RIS.PRVGRP_SEQNBR
							, CCU.ISS_ID
							, CCU.CD_ID
							, CCU.CRD_SNR
						--	,					   Cast(CCU.ISS_ID	as varchar(2))
						--	  + Right('00'		 + Cast(CCU.CD_ID	as varchar(2)), 2) 
						--	  + Right('00000000' + Cast(CCU.CRD_SNR as varchar(8)), 8) 
						--		AS CRD_NBR
							, '' AS CRD_NBR
							, CUA.APP_ISS_ID
							, CUA.APP_ID
							, RI.RI_ID
						FROM 
									RechargeInfo					RI
							Inner Join	RechargeInfoStaffs				RIS
									ON	RI.RI_ID	= RIS.RI_ID

							Inner Join	Users							USR
									ON	RI.USR_ID	= USR.USR_ID

							Inner Join  CardsXUsers						CCU
									ON	USR.USR_ID	= CCU.USR_ID

							Join		CardsXUsersXApplications		CUA
									ON	CCU.ISS_ID		= CUA.ISS_ID	
									AND	CCU.CD_ID		= CUA.CD_ID	
									AND	CCU.CRD_SNR 	= CUA.CRD_SNR
									AND CUA.APP_ISS_ID	= CCU.ISS_ID
									AND CUA.APP_ID		= >>PARAM01
						WHERE
								RIS.PRVGRP_SEQNBR	IS NOT NULL
							AND	RI.RI_STATUS		= 'A'
							AND	RIS.RISTF_STATUS	= 'A'
							AND	RI.PRV_ID			= >>PRV_ID
							AND	CCU.CRDUSR_STATUS	NOT IN('H', 'I')
						ORDER BY
							  RIS.PRVGRP_SEQNBR
							, CCU.ISS_ID
							, CCU.CD_ID
							, CCU.CRD_SNR
						";
            }
        }

        /// <summary>
        /// qGroupCardInfo
        /// </summary>
        public static string qGroupCardInfo
        {
            get
            {
                // CRD_NBR is the ISS_ID text followed by CD_ID padded to two digits and CRD_SNR
                // padded to eight; for example, ISS_ID 5, CD_ID 3 and CRD_SNR 1234 give '5' + '03'
                // + '00001234' = '50300001234'. The selection is wrapped as SEL because a column
                // alias cannot be filtered in the WHERE of its own SELECT. {0} must be filled with
                // a comma-separated list of quoted card numbers in that same format.
                return @"
						SELECT 
							* 
						FROM
						(
							SELECT 
								  RIS.PRVGRP_SEQNBR
								, CCU.ISS_ID
								, CCU.CD_ID
								, CCU.CRD_SNR
								,					   Cast(CCU.ISS_ID	as varchar(2))
								  + Right('00'		 + Cast(CCU.CD_ID	as varchar(2)), 2) 
								  + Right('00000000' + Cast(CCU.CRD_SNR as varchar(8)), 8) 
									AS CRD_NBR
								, CUA.APP_ISS_ID
								, CUA.APP_ID
								, RI.RI_ID
							FROM 
										RechargeInfo					RI
								Inner Join	RechargeInfoStaffs				RIS
										ON	RI.RI_ID	= RIS.RI_ID

								Inner Join	Users							USR
										ON	RI.USR_ID	= USR.USR_ID

								Inner Join  CardsXUsers						CCU
										ON	USR.USR_ID	= CCU.USR_ID

								Join		CardsXUsersXApplications		CUA
										ON	CCU.ISS_ID		= CUA.ISS_ID	
										AND	CCU.CD_ID		= CUA.CD_ID	
										AND	CCU.CRD_SNR 	= CUA.CRD_SNR
										AND CUA.APP_ISS_ID	= CCU.ISS_ID
										AND CUA.APP_ID		= >>PARAM01
							WHERE
									RIS.PRVGRP_SEQNBR	IS NOT NULL
								AND	RI.RI_STATUS		= 'A'
								AND	RIS.RISTF_STATUS	= 'A'
								AND	RI.PRV_ID			= >>PRV_ID
								AND	CCU.CRDUSR_STATUS	NOT IN('H', 'I')
						) 
						AS 
							SEL
						WHERE
							CRD_NBR IN ({0})
						";
            }
        }

        /// <summary>
        /// qRechargeInfoByUsrId
        /// </summary>
        public static string qRechargeInfoByUsrId
        {
            get
            {
                // Returns every column of the given user's active recharge-info rows. Zero, one or
                // several rows may come back, since nothing here limits the count.
                return @"
						SELECT 
							* 
						FROM
                            RechargeInfo
						WHERE
							    USR_ID      =   >>USR_ID
                            AND RI_STATUS   =   'A'
						";
            }
        }

        public static string qReturnUsrUTSeqNbr
        {
            get
            {
                // Looks up the sequence number of the user-type link for one >>USR_ID and >>UT_ID
                // pair. These are the same three columns, USR_ID, UT_ID and USRUT_SEQNBR, that
                // qReturnRechargeInfo reads from RECHARGEINFO.
                return @"
						SELECT 
                          USRUT_SEQNBR FROM USERSXUSERTYPES 
                        WHERE 
                          USR_ID    = >>USR_ID
                          AND UT_ID = >>UT_ID
						";
            }
        }
    }
}
