/*
 * Holds two Oracle queries on scheduled payments. One returns the payment columns for rows of any
 * status. The other returns active payments together with the CEDENTE data linked to them. They
 * share no state, and both leave room for AND conditions after their WHERE clause.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    public static class ScheduledPaymentQd
    {
        /// <summary>
        /// Returns the payment row without joins, so payments whose cedente or bank has no match
        /// are still listed.
        /// </summary>
        public static string qReturnScheduledPayments
        {
            get
            {
                // WHERE 1 = 1 keeps every payment, whatever its SP_STATUS, until conditions are
                // appended. Values such as SP_FILEGENERATED come back as stored, nulls included.
                return @"SELECT SP_ID, 
                                OD_ID, 
                                BK_ID, 
                                CED_ID, 
                                NN_ID, 
                                PRV_ID, 
                                SP_DTVCTO, 
                                SP_DTPROCESS, 
                                SP_STATUS, 
                                SP_TYPE, 
                                SP_ACTION,
                                SP_REGDATE, 
                                SP_NN, 
                                SP_VALUE, 
                                SP_TAXAADMINISTRATIVA, 
                                SP_VALORBOLETO, 
                                SP_ROMTRANID, 
                                SP_DTPAYMENT, 
                                SP_DTCREDIT,
                                SP_SERVICEFEE,		
                                SP_DISCOUNTAMNT,		
                                SP_FILEGENERATED,	
                                SP_PENALTYTYPE,		
                                SP_INTERESTTYPE,	
                                SP_INTERESTAMNT,		
                                SP_PENALTYAMNT,		
                                SP_DELIVERYTAX,		
                                SP_PAIDTOTALVALUE,	
                                SP_PAIDINTERESTVALUE,	
                                SP_PAIDPENALTYVALUE	
                           FROM SCHEDULEDPAYMENTS                             
                          WHERE 1 = 1";
            }
        }

        /// <summary>
        /// Adds FND_ID and SP_REGUSER, which the plain list does not return. It leaves out the fee,
        /// discount, delivery and paid-value columns.
        /// </summary>
        public static string qReturnScheduledPaymentsOnline
        {
            get
            {
                // Only payments with SP_STATUS 'A' are returned. The join needs both CED_ID and
                // BK_ID to match, so a payment whose cedente id exists only under another bank is
                // left out. NVL reports a null SP_FILEGENERATED as 0, unlike the plain list above.
                // BK_ID is taken from the payment, and because the join requires equality it also
                // equals the cedente's bank.
                return @"SELECT SP.SP_ID                    ,
                                SP.CED_ID                   ,
                                SP.PRV_ID                   ,
                                SP.OD_ID                    ,
                                SP.FND_ID                   ,
                                SP.SP_DTVCTO                ,
                                SP.SP_DTPROCESS             ,         
                                SP.SP_DTPAYMENT             ,
                                SP.SP_REGDATE               ,
                                SP.SP_REGUSER               ,
                                SP.SP_STATUS                ,
                                SP.SP_PENALTYTYPE           ,
                                SP.SP_PENALTYAMNT           ,
                                SP.SP_INTERESTTYPE          ,
                                SP.SP_INTERESTAMNT          ,
                                NVL(SP.SP_FILEGENERATED, 0) AS SP_FILEGENERATED ,
                                SP.SP_VALUE                 ,
		                        SP.SP_VALORBOLETO 	        ,
		                        SP.SP_TAXAADMINISTRATIVA    ,
                                /* Dados do cedente/banco */
                                SP.BK_ID                      ,  
                                CED.CED_AGENCY                ,
                                CED.CED_CC                    ,
                                SP.SP_NN                      ,       
                                CED.CED_CODCEDENTE            ,
		                        CED.CED_ACEITE	              ,
		                        CED.CED_HASPARTICULARCONTRACT ,
                                CED.CED_INSTRUCT1             ,
                                CED.CED_INSTRUCT2             ,
                                CED.CED_ARQUIVOLICENCA        ,
		                        CED.CED_DESC     	          ,
		                        CED.CED_CARTEIRA		      ,
		                        CED.CED_DOCNUMBER             ,
		                        CED.DT_ID		              ,
		                        CED.CED_BILLETCOMPONENT       , 
		                        CED.CED_ESPECIE 		       
                           FROM SCHEDULEDPAYMENTS SP
                          INNER JOIN CEDENTE CED
                             ON CED.CED_ID = SP.CED_ID
		                    AND CED.BK_ID  = SP.BK_ID
                          WHERE SP.SP_STATUS = 'A'";
            }
        }
    }
}
