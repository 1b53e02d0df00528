/*
 * Holds two SQL texts for the order given by >>OD_ID. One lists the card orders under it, with
 * card details, cardholder status and active staff names. The other reads the order header with
 * its provider, scheduled payment and account amount, plus a reference for each detail.
 * ORDERDETAIL links the order to what it covers: in these texts an ODT_ID of 1 makes ODDT_ORDER_ID
 * a RECHARGEORDERMT transaction, and 2 makes it a CARDORDERMT id.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries.WebAdminExternalInterfaces
{
    public static class CardOrderMtQd
    {
        #region Queries

        /// <summary>
        /// Gives one row per CARDORDERDT detail of a card order whose ORDERDETAIL row has ODT_ID 2
        /// and matches &gt;&gt;OD_ID, with the ORDERMT row on the card order's provider. Details
        /// without a CARDSXUSERS row are dropped. The LEFT JOINs leave the RISTF columns null when
        /// there is no recharge info or no active staff, and repeat a detail once for each active
        /// staff row.
        /// </summary>
        public static string qCardOrderMtListByOrderMt
        {
            get
            {
                return @"
                        SELECT COM.COM_ID,
                               COM.COM_DATE,
                               COM.COM_PAYDATE,
                               COM.COM_LIBDATE,
                               COM.COM_VALUE,
                               COM.COM_ADMINTAX,
                               COM.COM_STATUS,
                               COD.ISS_ID,
                               COD.CRD_SNR,
                               COD.CD_ID,
                               OD.OD_ID,
                               RISTF.RISTF_NAME,
                               RISTF.RISTF_DOCNBR,
                               COD.COD_VALUE,
                               CRDUSR.CRDUSR_STATUS                               
                          FROM CARDORDERMT COM
                         INNER JOIN ORDERDETAIL ODT 
                            ON COM.COM_ID = ODT.ODDT_ORDER_ID
                           AND ODT.ODT_ID = 2
                         INNER JOIN ORDERMT OD 
                            ON ODT.OD_ID = OD.OD_ID
                           AND OD.PRV_ID = COM.PRV_ID
                         INNER JOIN CARDORDERDT COD 
                            ON COD.COM_ID = COM.COM_ID
                         INNER JOIN CARDSXUSERS CRDUSR
                            ON CRDUSR.ISS_ID  = COD.ISS_ID
                           AND CRDUSR.CD_ID   = COD.CD_ID
                           AND CRDUSR.CRD_SNR = COD.CRD_SNR
                          LEFT JOIN RECHARGEINFO RI
                            ON COD.RI_ID = RI.RI_ID 
                           AND COM.PRV_ID = RI.PRV_ID 
                          LEFT JOIN RECHARGEINFOSTAFFS RISTF
                            ON RI.RI_ID = RISTF.RI_ID 
                           AND RISTF.RISTF_STATUS = 'A'
                         WHERE ODT.OD_ID = >>OD_ID  
						";
            }
        }

        public static string qRequestInformation
        {
            get
            {
                // Gives one row per ORDERDETAIL row of the order, repeated for each matching RPA
                // and SP row; an order with no detail or no PROVIDERS row gives nothing. Each CASE
                // subquery must return at most one row, or the database raises an error. For
                // example, a detail with ODT_ID 1 and ODDT_ORDER_ID 55 gets the receipt of active
                // transaction 55 of the same provider and a null COM_ID.
                return @"
                            SELECT OD.OD_DATE,
                                   OD.OD_VALUE, 
                                   OD.OD_LIBDATE, 
                                   OD.OD_PAYDATE, 
                                   OD.OD_ADMINTAX, 
                                   OD.OD_STATUS,
                                   PRV.PRV_ID, 
                                   PRV.PRV_DESC,
                                   OD.OD_ID,
                                   SP.SP_VALUE,
                                   SP.SP_VALORBOLETO,
                                   RPA.RPAD_AMOUNT, 
                                   (CASE  WHEN ODDT.ODT_ID  = 1 THEN
                                        (SELECT ROM_RECEIPTNBR
                                           FROM RECHARGEORDERMT 
                                          WHERE PRV_ID = OD.PRV_ID
                                              AND ROM_TRANID = ODDT.ODDT_ORDER_ID
                                              AND ROM_RECSTAT = 'A')
                                        ELSE NULL
                                     END ) AS ROM_RECEIPTNBR,
                                      (CASE  WHEN ODDT.ODT_ID  = 2 THEN                                
                                        (SELECT COM_ID
                                            FROM CARDORDERMT 
                                          WHERE COM_ID = ODDT.ODDT_ORDER_ID)
                                       ELSE NULL
                                     END ) AS COM_ID                                                              
                             FROM ORDERMT OD
                            INNER JOIN ORDERDETAIL ODDT
                               ON OD.OD_ID = ODDT.OD_ID
                            INNER JOIN PROVIDERS PRV ON PRV.PRV_ID = OD.PRV_ID
                             LEFT JOIN RECHARGEPROVIDERACCOUNTDT RPA ON RPA.PRV_ID = OD.PRV_ID 
                              AND RPA.RPAD_ODID = OD.OD_ID
                             LEFT JOIN SCHEDULEDPAYMENTS SP ON SP.PRV_ID = OD.PRV_ID
                              AND SP.OD_ID = OD.OD_ID
                            WHERE OD.OD_ID = >>OD_ID
						";
            }
        }

        #endregion    

    }
}
