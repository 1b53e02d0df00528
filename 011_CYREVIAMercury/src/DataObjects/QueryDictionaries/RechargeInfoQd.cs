/*
 * Holds SQL text for recharge-info lookups, each returned by a read-only static property as a
 * string literal. Tokens starting with >> and the {2} slot are not valid SQL, so callers must
 * replace them before running the text. The two group-card queries share one inner select; the
 * second only narrows it to given card numbers.
 */
using System.Threading.Tasks;

namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
	public static class RechargeInfoQd
	{
		/// <summary>
		/// Grupo de cartões atribuídos Task S-557
		/// </summary>
		public static string qGroupCards
		{
			get
			{
				return @"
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
						ORDER BY
							  RIS.PRVGRP_SEQNBR
							, CCU.ISS_ID
							, CCU.CD_ID
							, CCU.CRD_SNR
						";
			}
		}

		/// <summary>
		/// Grupo de cartões atribuídos e informação do cartão Task S-557
		/// [2]
		/// </summary>
		public static string qGroupCardInfo
		{
			get
			{
				// The derived table is needed because the CRD_NBR alias cannot be used in the
				// WHERE of the select that defines it. The {2} slot takes a comma-separated list
				// of quoted numbers in that form.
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
							CRD_NBR IN ({2})
						";
			}
		}

        /// <summary>
        /// Lista de RechargeInfo de um determinado usuario
        /// [USR_ID]
        /// </summary>
        public static string qRechargeInfoByUsrId
        {
            get
            {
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


	}
}
