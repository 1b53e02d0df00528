/*
 * Holds SQL text for recharge order detail lookups, returned as read-only static strings whose
 * >>-prefixed placeholders callers must replace. One query pairs an origin card's account entries
 * with their order details, limited to applications the destination card also holds. The other
 * lists a card's orders from one provider together with their master data.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
	public static class RechargeOrderDtQd
	{
		public static string qRechargeOrderDtListByCard
		{
			get
			{
				// Card account rows point at order details through CAC_KEY1 to CAC_KEY4, which
				// must equal the provider, transaction id, master sequence and detail sequence, in
				// that order. Only origin-card accounts with ATT_ID 2, 3 or 6 and detail status
				// >>ROD_STATUS are kept. The EXISTS test drops any account whose application pair
				// is absent on the destination card, so the scalar subquery for APP_ISS_ID_DEST
				// always has a matching row. Results follow CAC_SEQNBR.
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
                         WHERE  CA.ATT_ID IN (2, 3, 6)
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
                // The ROM_RECSTAT = 'A' test sits in the PROVIDERS join, but because all joins are
                // inner it filters out inactive master rows just as a WHERE clause would. The
                // PROVIDERS join itself only requires the provider to exist. Since the WHERE fixes
                // the card columns, the ordering comes down to ROM_TRANID, highest id first.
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

	}
}
