/*
 * Finds card order ids through their detail lines' recharge info. The recharge's USR_ID must match
 * and its PRV_ID must equal the card order's. Card orders in status 'D' are left out.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    public static class CardOrderMtQd
    {

        /// <summary>
        /// Filters by user and application. Without DISTINCT, a COM_ID is returned once per
        /// matching detail line, so an order with three such lines appears three times.
        /// </summary>
        public static string qCardOrderMtByUser
        {
            get
            {
                return @"    
						SELECT
                            COM.COM_ID

                        FROM
                                       CARDORDERMT COM 
                            INNER JOIN CARDORDERDT COD  ON COM.COM_ID   = COD.COM_ID
                            INNER JOIN RECHARGEINFO RI  ON COD.RI_ID    = RI.RI_ID

                        WHERE   
                                RI.USR_ID       = >>USR_ID                                
                            AND RI.PRV_ID       = COM.PRV_ID                            
                            AND COM.APP_ID      = >>APP_ID
                            AND COM.COM_STATUS  <> 'D'
						";
            }
        }

        /// <summary>
        /// Filters by card design and user instead of application, and also requires detail status
        /// 'T'. Rows repeat per detail line as in qCardOrderMtByUser.
        /// </summary>
        public static string qCardOrderMtByProduct
        {
            get
            {
                return @"    
						SELECT
                            COM.COM_ID

                        FROM
                                       CARDORDERMT COM 
                            INNER JOIN CARDORDERDT COD  ON COM.COM_ID   = COD.COM_ID
                            INNER JOIN RECHARGEINFO RI  ON COD.RI_ID    = RI.RI_ID

                        WHERE                                                                                    
                                COD.CD_ID       = >>CD_ID                            
                            AND RI.USR_ID       = >>USR_ID
                            AND RI.PRV_ID       = COM.PRV_ID
                            AND COD.COD_STATUS  = 'T'
                            AND COM.COM_STATUS <> 'D'
						";
            }
        }

    }
}
