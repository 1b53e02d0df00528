namespace CYREVIA.Mercury.DataObjects.QueryDictionaries.Base
{
    /// <summary>
    /// Query Dictionary - RechargeProviderAccountMt (queries RechargeProviderAccountMtBr reads by name).
    /// </summary>
    public static class RechargeProviderAccountMtQd
    {
        /// <summary>
        /// Next transaction id counter of one provider's account.
        /// </summary>
        public static string qReturnRPAM_NXTTRANIDFromRechargeProviderAccountMtById
        {
            get
            {
                return @"
                        SELECT RPAM_NXTTRANID
                        FROM   RECHARGEPROVIDERACCOUNTMT
                        WHERE  PRV_ID = >>PRV_ID
						";
            }
        }
    }
}
