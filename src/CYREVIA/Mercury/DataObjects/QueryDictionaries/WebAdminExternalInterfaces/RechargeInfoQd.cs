/*
 * Provides two SQL texts over RECHARGEINFO: an unfiltered listing of all its columns, and a
 * per-provider lookup of active rows with their active usage-plan link.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries.WebAdminExternalInterfaces
{
	public static class RechargeInfoQd
	{
		/// <summary>
		/// Ends on WHERE 1 = 1 with no status filter, so inactive rows come back unless a condition
		/// starting with AND is appended.
		/// </summary>
		public static string qReturnRechargeInfo
		{
			get
			{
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
        /// The RIUPAPP_STATUS = 'A' test sits in the ON clause, so an active recharge row without
        /// an active link still appears with RIUPAPP_ID null; moved into WHERE, it would drop such
        /// rows. Two active links give two rows for one RI_ID.
        /// </summary>
        public static string qGetRechargeInfoXUsagePlanApp
        {
            get
            {
                return @"
                        SELECT 
                              RI.RI_ID       
                            , RI.PRV_ID                                    
                            , RIUPAPP.RIUPAPP_ID
                        FROM 
                            RECHARGEINFO RI LEFT OUTER JOIN RECHARGEINFOXUSAGEPLANAPP RIUPAPP ON RI.RI_ID = RIUPAPP.RI_ID AND RIUPAPP.RIUPAPP_STATUS = 'A'

                        WHERE 
                            RI.PRV_ID = >>PRV_ID
                            AND RI.RI_STATUS = 'A'
						";
            }
        }
	}
}
