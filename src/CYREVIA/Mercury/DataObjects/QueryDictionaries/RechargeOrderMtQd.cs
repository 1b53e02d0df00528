namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    /// <summary>
    /// Query Dictionary - RechargeOrderMt (queries CreditTransferBr reads by name).
    /// </summary>
    public static class RechargeOrderMtQd
    {
        /// <summary>
        /// One recharge order header by its key (PRV_ID, ROM_TRANID, ROM_SEQNBR); every column is
        /// returned because the caller copies them to the new header.
        /// </summary>
        public static string qGetRechargeOrderMtByOrderMtId
        {
            get
            {
                return @"
                        SELECT *
                        FROM   RECHARGEORDERMT
                        WHERE  PRV_ID = >>PRV_ID
                        AND    ROM_TRANID = >>ROM_TRANID
                        AND    ROM_SEQNBR = >>ROM_SEQNBR
						";
            }
        }
    }
}
