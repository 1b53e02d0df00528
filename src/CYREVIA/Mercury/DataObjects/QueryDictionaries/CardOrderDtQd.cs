/*
 * Both queries follow the same chain: an order, its detail entries with ODT_ID = 2, the card order
 * each such entry points to through ODDT_ORDER_ID under the same PRV_ID, and that card order's
 * detail lines. The first reads receipt data for one order. The second finds a user's card order
 * lines that match one issuer, template, design, UT_ID and application.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    public static class CardOrderDtQd
    {

        /// <summary>
        /// Yields one row per card order detail line, so the COM_* receipt columns repeat for an
        /// order with several lines. An order without an ODT_ID 2 detail returns nothing.
        /// </summary>
        public static string qCardOrderDtToReceiptByOrderId
        {
            get
            {
                return @"    
						SELECT 
                            COD.COD_VALUE,
                            COM.COM_DATE,
                            COM.COM_PAYDATE,
                            COM.COM_RECEIPTNBR,
                            COM.COM_ID
                        FROM
                            ORDERMT OD INNER JOIN ORDERDETAIL ODT ON OD.OD_ID = ODT.OD_ID AND ODT.ODT_ID = 2
                            INNER JOIN CARDORDERMT COM ON ODT.ODDT_ORDER_ID = COM.COM_ID AND OD.PRV_ID = COM.PRV_ID
                            INNER JOIN CARDORDERDT COD ON COM.COM_ID = COD.COM_ID
                        WHERE
                            OD.OD_ID = >>OD_ID

						";
            }
        }

        /// <summary>
        /// DISTINCT collapses detail lines that share card order, issuer, design, serial and
        /// application. Only lines in status 'T' under card orders not in status 'D' are kept.
        /// </summary>
        public static string qOpenedCardOrderDtWaitingCreateCard
        {
            get
            {
                return @"    
						SELECT DISTINCT
                            COD.COM_ID, COD.ISS_ID, COD.CD_ID, COD.CRD_SNR, COM.APP_ID
                        FROM
                            ORDERMT OD INNER JOIN ORDERDETAIL ODT ON OD.OD_ID = ODT.OD_ID AND ODT.ODT_ID = 2
                            INNER JOIN CARDORDERMT COM ON ODT.ODDT_ORDER_ID = COM.COM_ID AND OD.PRV_ID = COM.PRV_ID
                            INNER JOIN CARDORDERDT COD ON COM.COM_ID = COD.COM_ID
                        WHERE
                            OD.USR_ID           = >>USR_ID
                            AND COD.ISS_ID      = >>ISS_ID
                            AND COD.CTE_ID      = >>CTE_ID
                            AND COD.CD_ID       = >>CD_ID
                            AND COD.UT_ID       = >>UT_ID
                            AND COM.APP_ID      = >>APP_ID
                            AND COD.COD_STATUS  = 'T'
                            AND COM.COM_STATUS <> 'D'

						";
            }
        }
    }
}
