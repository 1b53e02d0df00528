/*
 * Returns SQL listing PAYGATEREQUEST ids, orders, gateway order ids and dates; the closing WHERE 1
 * = 1 lets AND conditions be appended.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
	/// <summary>
	/// Summary description for PayGateRequestQd.
	/// </summary>
	public static class PayGateRequestQd
	{
		public static string qList
        {
            get
            {


                return
                    @"SELECT PGR_ID
                              , OD_ID
                              , PGR_PAYGATEORDERID
                              , PGR_DATE                                
                           FROM PAYGATEREQUEST 
                          WHERE 1 = 1";
				
			}
		}
	}
}
