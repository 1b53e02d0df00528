/*
 * Provides order-related SQL as static read-only properties, each getter returning the same
 * verbatim string. The queries join ORDERMT to ORDERDETAIL and then to card orders (CARDORDERMT,
 * detail type 2) or recharge orders (RECHARGEORDERMT, detail type 1). Inputs appear as the markers
 * >>PRV_ID or >>OD_ID where a provider or order id belongs. qProviderPendingOrders packs two
 * SELECT statements into one string, and its SQL comment labels the second as table 01.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
	/// <summary>
	/// Summary description for OrderMtQd.
	/// </summary>
	public static partial class OrderMtQd
	{
		/// <summary>
		/// The first SELECT returns the provider's orders with status 'N' and no OD_PAYDATE, newest
		/// OD_DATE first. The second returns one row per card order group, tagged with its order's
		/// OD_ID. It filters only on CMG.PRV_ID, so it covers groups reached through the joins for
		/// all of the provider's orders, not only pending ones.
		/// </summary>
		public static string qProviderPendingOrders
		{ 
			get {
				
				
				// For each group, TotalRecharge is quantity times COMGRP_RECHARGEAMOUNT, TotalTax
				// is quantity times COMGRP_CARDVALUE, and GroupTotal is their sum. For example, 10
				// cards at 50 with card value 5 give 500, 50 and 550. The joins are inner, so a
				// group with no matching provider group, detail or order drops out.
				return 
					@"
						SELECT
							OD.*
						FROM
							OrderMt OD
						WHERE
							OD.PRV_ID		= >>PRV_ID	AND
							OD.OD_STATUS	= 'N'		AND
							OD.OD_PAYDATE	IS NULL
                        ORDER BY 
                            OD_DATE DESC  

						-- table 01

						SELECT
	   					      ORD.OD_ID
     						, CMG.COMGRP_QUANTITY
                            , CMG.COMGRP_RECHARGEAMOUNT
                            , CMG.COMGRP_CARDVALUE
							, PRG.PRVGRP_DESC	
							, CMG.COMGRP_QUANTITY * COMGRP_RECHARGEAMOUNT AS TotalRecharge
							, CMG.COMGRP_QUANTITY * COMGRP_CARDVALUE	  AS TotalTax
							,   CMG.COMGRP_QUANTITY * COMGRP_RECHARGEAMOUNT
							  + CMG.COMGRP_QUANTITY * COMGRP_CARDVALUE
							  AS GroupTotal
						FROM 
										CardOrderMtGroups	CMG
							Inner Join	ProviderGroups		PRG

									On		CMG.PRVGRP_SEQNBR = PRG.PRVGRP_SEQNBR
										AND CMG.PRV_ID		  = PRG.PRV_ID

								  Join  OrderDetail			ODD
									On	ODD.ODDT_ORDER_ID = CMG.COM_ID

								  Join	OrderMt				ORD
									On	ORD.OD_ID = ODD.OD_ID
						WHERE
							CMG.PRV_ID = >>PRV_ID
						"
				;
				
			}
		}

		/// <summary>
		/// Returns every order of the provider with all columns, no status filter and no ORDER BY,
		/// so the row order is up to the database.
		/// </summary>
		public static string qProviderOrderHistory
		{ 
			get {
				
				
				return 
					@"
						SELECT
							OD.*
						FROM
							OrderMt OD
						WHERE
							OD.PRV_ID			= >>PRV_ID
						"
				;
				
			}
		}

		/// <summary>
		/// Combines card orders (ODT_ID 2, ORDER_ID taken from COM_ID) and recharge orders (ODT_ID
		/// 1, ORDER_ID taken from ROM_RECEIPTNBR) with UNION ALL, so both ORDER_ID columns need
		/// compatible types. Duplicates are kept, giving one row per matching detail.
		/// </summary>
		public static string qProviderOrderHistoryByType
        {
            get
            {


                return
                    @"
						SELECT 
                             COM.COM_ID AS ORDER_ID, OD.OD_ID, OD.OD_REGDATE, OD.OD_VALUE, OD.OD_STATUS,                            
                             ODT.ODT_ID, ODT.ODT_DESC, ODT.ODT_TYPE
                        FROM 
                             ORDERMT OD INNER JOIN ORDERDETAIL ODDT ON OD.OD_ID = ODDT.OD_ID
                             INNER JOIN ORDERDETAILTYPE ODT ON ODDT.ODT_ID = ODT.ODT_ID
                             INNER JOIN CARDORDERMT COM ON ODDT.ODDT_ORDER_ID = COM.COM_ID AND ODT.ODT_ID = 2
                        WHERE 
                             OD.PRV_ID = >>PRV_ID
                             
                        UNION ALL     

                        SELECT 
                             ROM.ROM_RECEIPTNBR AS ORDER_ID, OD.OD_ID, OD.OD_REGDATE, OD.OD_VALUE, OD.OD_STATUS,                            
                             ODT.ODT_ID, ODT.ODT_DESC, ODT.ODT_TYPE
                        FROM 
                             ORDERMT OD INNER JOIN ORDERDETAIL ODDT ON OD.OD_ID = ODDT.OD_ID
                             INNER JOIN ORDERDETAILTYPE ODT ON ODDT.ODT_ID = ODT.ODT_ID
                             INNER JOIN RECHARGEORDERMT ROM ON ODDT.ODDT_ORDER_ID = ROM.ROM_TRANID AND ODT.ODT_ID = 1
                        WHERE 
                             OD.PRV_ID = >>PRV_ID
                
						";

            }
        }

		/// <summary>
		/// Returns all columns of every ORDERMT row; the always-true WHERE 1 = 1 lets AND
		/// conditions be appended without checking for an existing WHERE.
		/// </summary>
		public static string qReturnOrderMt
		{ 
			get {
				
				
				return 
					@"
                        SELECT 
							*	                            
						FROM 
							OrderMt
						WHERE
							1 = 1
						"
				;
				
			}
		}

		/// <summary>
		/// Returns one row for each detail of order &gt;&gt;OD_ID and each matching credit row
		/// (RPAD_DC 'C'). Left joins keep recharge details, whose COM_VALUE is NULL, and orders
		/// with no credit row. The penalty sum counts NULL as 0 and gives 0 when there are no
		/// active payments. The scalar SP_FILEGENERATED subquery must yield at most one distinct
		/// value across the order's active payments.
		/// </summary>
		public static string qReturnOrderMtDetail
        {
            get
            {


                return
                    @"
                        SELECT
                           OD.OD_ID, OD.PRV_ID, OD.OD_DATE, OD.OD_VALUE, OD.OD_LIBDATE, 
                           OD.OD_PAYDATE, OD.OD_ADMINTAX, OD.OD_STATUS,
                           ODT.ODDT_ORDER_ID, ODT.ODT_ID, PRV.PRV_ID, PRV.PRV_DESC, COM.COM_VALUE
                           ,RPAD.RPAD_AMOUNT, NVL((SELECT SUM(NVL(SP.SP_OVERDUEPENALTYAMNT,0))
                                                     FROM SCHEDULEDPAYMENTS SP
                                                    WHERE SP.SP_STATUS = 'A' 
                                                      AND SP.OD_ID = OD.OD_ID),0) SP_OVERDUEPENALTYAMNT,
                                                                   (SELECT DISTINCT SP.SP_FILEGENERATED
                                                                      FROM SCHEDULEDPAYMENTS SP
                                                                     INNER JOIN ORDERDETAIL OD
                                                                        ON OD.OD_ID = SP.OD_ID
                                                                     WHERE OD.OD_ID = >>OD_ID
                                                                       AND SP.SP_STATUS ='A') SP_FILEGENERATED
                        FROM
                           ORDERMT OD INNER JOIN ORDERDETAIL ODT ON OD.OD_ID = ODT.OD_ID   
                           INNER JOIN PROVIDERS PRV ON OD.PRV_ID = PRV.PRV_ID 
                           LEFT  JOIN CARDORDERMT COM ON ODT.ODDT_ORDER_ID = COM.COM_ID
                                                          AND OD.PRV_ID = COM.PRV_ID
                                                          AND ODT.ODT_ID = 2
                           LEFT OUTER JOIN RECHARGEPROVIDERACCOUNTDT RPAD ON OD.OD_ID = RPAD.RPAD_ODID
                                                                         AND RPAD.RPAD_DC = 'C'
                                                         
                           
 
                        WHERE  						
						   OD.OD_ID = >>OD_ID
						"
				;
				
			}
		}

		/// <summary>
		/// Returns every scheduled payment of the order, whatever its status, reporting a NULL
		/// SP_FILEGENERATED as 0.
		/// </summary>
		public static string qReturnRelatedScheduledPayments
		{ 
			get {
				
				
				return 
					@"SELECT SP_ID, NVL(SP_FILEGENERATED, 0) AS SP_FILEGENERATED FROM SCHEDULEDPAYMENTS WHERE OD_ID = >>OD_ID "
				;
				
			}
		}

		/// <summary>
		/// Sums ROD_AMOUNT over the lines of the order's active type 1 details, matching header to
		/// lines on transaction id, provider and sequence number. When nothing matches, SUM yields
		/// NULL rather than 0.
		/// </summary>
		public static string qReturnRechargeOrderTotal
        {
            get
            {


                return
                    @"
                        SELECT
                          SUM(ROD.ROD_AMOUNT)
                        FROM
                          ORDERMT OD INNER JOIN ORDERDETAIL ODDT ON OD.OD_ID = ODDT.OD_ID
                          INNER JOIN ORDERDETAILTYPE ODT ON ODDT.ODT_ID = ODT.ODT_ID
                          INNER JOIN RECHARGEORDERMT ROM ON ODDT.ODDT_ORDER_ID = ROM.ROM_TRANID AND OD.PRV_ID = ROM.PRV_ID
                          INNER JOIN RECHARGEORDERDT ROD ON ROM.ROM_TRANID = ROD.ROM_TRANID 
                                     AND ROM.PRV_ID = ROD.PRV_ID AND ROM.ROM_SEQNBR = ROD.ROM_SEQNBR 
                        WHERE 
                          OD.OD_ID = >>OD_ID                          
                          AND ODDT.ODDT_STATUS = 'A'
                          AND ODT.ODT_ID = 1"
				;
				
			}
		}

		/// <summary>
		/// Sums COM_VALUE of the card orders behind the order's active type 2 details; it yields
		/// NULL when nothing matches.
		/// </summary>
		public static string qReturnCardOrderTotal
        {
            get
            {


                return
                    @"
                        SELECT
                          SUM(COM.COM_VALUE)
                        FROM
                          ORDERMT OD INNER JOIN ORDERDETAIL ODDT ON OD.OD_ID = ODDT.OD_ID
                          INNER JOIN ORDERDETAILTYPE ODT ON ODDT.ODT_ID = ODT.ODT_ID
                          INNER JOIN CARDORDERMT COM ON ODDT.ODDT_ORDER_ID = COM.COM_ID                          
                        WHERE 
                          OD.OD_ID = >>OD_ID                          
                          AND ODDT.ODDT_STATUS = 'A'
                          AND ODT.ODT_ID = 2"
				;
				
			}
		}

		/// <summary>
		/// Returns receipt fields, one row per detail of the order. Scalar subqueries pick the
		/// provider's active document number for DT_ID 6, 8 and 13, aliased as shown. Each gives
		/// NULL when the document is missing and must find at most one row.
		/// </summary>
		public static string qReturnReceiptOrderMt
        {
            get
            {


                return
                    @"
                        SELECT
                              OD.OD_ID, OD.OD_DATE, OD.OD_PAYDATE, OD.OD_ADMINTAX, OD.OD_VALUE, 
                              ODD.ODT_ID, ODD.ODDT_ORDER_ID, PRV.PRV_ID, PRV.PRV_DESC,
                              (SELECT PRVDOC.PRVDOC_NUMBER FROM PROVIDERDOCUMENTS PRVDOC WHERE PRVDOC.PRV_ID = PRV.PRV_ID AND PRVDOC.DT_ID = 6 AND PRVDOC.PRVDOC_STATUS = 'A') AS PRVDOC_CPF,
                              (SELECT PRVDOC.PRVDOC_NUMBER FROM PROVIDERDOCUMENTS PRVDOC WHERE PRVDOC.PRV_ID = PRV.PRV_ID AND PRVDOC.DT_ID = 8 AND PRVDOC.PRVDOC_STATUS = 'A') AS PRVDOC_CNPJ,
                              (SELECT PRVDOC.PRVDOC_NUMBER FROM PROVIDERDOCUMENTS PRVDOC WHERE PRVDOC.PRV_ID = PRV.PRV_ID AND PRVDOC.DT_ID = 13 AND PRVDOC.PRVDOC_STATUS = 'A') AS PRVDOC_IE                                                          
                        FROM
                            ORDERMT OD INNER JOIN ORDERDETAIL ODD ON OD.OD_ID = ODD.OD_ID
                            INNER JOIN PROVIDERS PRV ON OD.PRV_ID = PRV.PRV_ID
                        WHERE
                            OD.OD_ID = >>OD_ID
						"
				;
				
			}
		}

		/// <summary>
		/// Returns the COM_ID behind each type 2 detail of the order, requiring the card order's
		/// provider to match the order's; detail status is not checked.
		/// </summary>
		public static string qReturnCardOrderByOrderMt
        {
            get
            {


                return
                    @"
                        SELECT 
                          COM.COM_ID
                        FROM
                          ORDERMT OD INNER JOIN ORDERDETAIL ODT ON OD.OD_ID = ODT.OD_ID AND ODT.ODT_ID = 2
                          INNER JOIN CARDORDERMT COM ON ODT.ODDT_ORDER_ID = COM.COM_ID AND OD.PRV_ID = COM.PRV_ID
                        WHERE   
                          OD.OD_ID = >>OD_ID
						"
				;
				
			}
		}

		/// <summary>
		/// Lists the description and number of each detail of the order: type 1 details give
		/// ROM_RECEIPTNBR and type 2 details give COM_ID, both named ORDER_NUMBER and combined with
		/// UNION ALL.
		/// </summary>
		public static string qReturnOrderDetailtByOrderId
        {
            get
            {


                return
                    @"
                        SELECT 
                          ODDT.ODT_DESC, 
                          ROM.ROM_RECEIPTNBR AS ORDER_NUMBER
                        FROM
                          ORDERMT OD INNER JOIN ORDERDETAIL ODT ON OD.OD_ID = ODT.OD_ID
                          INNER JOIN ORDERDETAILTYPE ODDT ON ODT.ODT_ID = ODDT.ODT_ID AND ODDT.ODT_ID = 1
                          INNER JOIN RECHARGEORDERMT ROM ON ODT.ODDT_ORDER_ID = ROM.ROM_TRANID AND OD.PRV_ID = ROM.PRV_ID
                        WHERE 
                          OD.OD_ID = >>OD_ID
                          
                        UNION ALL

                        SELECT 
                          ODDT.ODT_DESC, 
                          COM.COM_ID AS ORDER_NUMBER
                        FROM
                          ORDERMT OD INNER JOIN ORDERDETAIL ODT ON OD.OD_ID = ODT.OD_ID
                          INNER JOIN ORDERDETAILTYPE ODDT ON ODT.ODT_ID = ODDT.ODT_ID AND ODDT.ODT_ID = 2
                          INNER JOIN CARDORDERMT COM ON ODT.ODDT_ORDER_ID = COM.COM_ID AND OD.PRV_ID = COM.PRV_ID

                        WHERE 
                          OD.OD_ID = >>OD_ID
						"
				;
				
			}
		}
	}
}
