/*
 * Holds query text for web product taxes, each query scoped to one product through the >>WPD_ID
 * marker and limited to active rows. Two queries pick the tax band that covers an order value: one
 * for a given payment mode and one for rows with no payment mode. The others list bands or check a
 * new band against existing ones.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    public static class WebProductTaxQd
    {
        public static string qGetTaxPMCode
        {
            get
            {
                // The inner join keeps only taxes whose WPDTT_ID matches a row in
                // WEBPRODUCTTAXTYPE. Several ids come back if more than one active row shares the
                // product and payment mode.
                return @"
                        SELECT WPDT.WPDT_ID
						  FROM WEBPRODUCTTAX WPDT 
                         INNER JOIN WEBPRODUCTTAXTYPE WPDTT 
                            ON WPDT.WPDTT_ID = WPDTT.WPDTT_ID
						 WHERE WPDT.WPD_ID   = >>WPD_ID	                        
	                       AND WPDT.PM_CODE  = >>PM_CODE 
                           AND WPDT.WPDT_STATUS = 'A'                      
						";
            }
        }

        public static string qGetProductTaxPMCode
        {
            get
            {
                // The band test excludes the lower bound and includes the upper one. With bands 0
                // to 100 and 100 to 200, an order value of 100 matches only the first, and 100.01
                // matches only the second. ODDT_ORDEVALUE is bound once and used in both
                // comparisons.
                return @"
                        SELECT 
                           	WPDT.WPD_ID, WPDT.WPDT_ADMINTAX, WPDTT.WPDTT_ID
						FROM 
						    WEBPRODUCTTAX WPDT INNER JOIN WEBPRODUCTTAXTYPE WPDTT ON WPDT.WPDTT_ID = WPDTT.WPDTT_ID
						WHERE
							WPDT.WPD_ID  = >>WPD_ID	                        
                            AND WPDT.PM_CODE = >>PM_CODE	                        
	                        AND WPDT.WPDT_MINVALUE  < >>ODDT_ORDEVALUE	                        
                            AND WPDT.WPDT_MAXVALUE  >=  >>ODDT_ORDEVALUE	  
                            AND WPDT.WPDT_STATUS = 'A'                      
						";
            }
        }

        public static string qGetProductTax
        {
            get
            {
                // Uses the same band test, but only for rows whose PM_CODE is NULL.
                return @"
                        SELECT 
                           	WPDT.WPD_ID, WPDT.WPDT_ADMINTAX, WPDTT.WPDTT_ID
						FROM 
						    WEBPRODUCTTAX WPDT INNER JOIN WEBPRODUCTTAXTYPE WPDTT ON WPDT.WPDTT_ID = WPDTT.WPDTT_ID
						WHERE
							WPDT.WPD_ID  = >>WPD_ID	                        
                            AND WPDT.PM_CODE IS NULL
	                        AND WPDT.WPDT_MINVALUE  < >>ODDT_ORDEVALUE	                        
                            AND WPDT.WPDT_MAXVALUE  >=  >>ODDT_ORDEVALUE	  
                            AND WPDT.WPDT_STATUS = 'A'                      
						";
            }
        }

        public static string qGetWebProductTax
        {
            get
            {
                // There is no join, so rows are returned even when their tax type has no matching
                // row. Bands come out in ascending order of their lower bound.
                return @"
                        SELECT 
                           	WPDT_ID, 
                            WPD_ID,
                            WPDTT_ID,
                            WPDT_MINVALUE,
                            WPDT_MAXVALUE,
                            WPDT_ADMINTAX,
                            WPDT_STATUS,
                            WPDT_REGDATE,
                            WPDT_REGUSER				                            
						FROM 
							WEBPRODUCTTAX
						WHERE
							WPD_ID              = >>WPD_ID	                        
                            AND WPDT_STATUS     = 'A'
                        ORDER BY 
                            WPDT_MINVALUE ASC
						";
            }
        }

        /// <summary>
        /// Applies to every active band of the product, whatever its PM_CODE. With an existing band
        /// 0 to 100, a new band 100 to 200 is reported through the first test, since 0 &lt;= 100
        /// and 100 &gt;= 100.
        /// </summary>
        public static string qValidateRangeValue
        {
            get
            {
                // Finds active bands that contain the new band's minimum or maximum, both ends
                // inclusive, or that lie wholly inside the new band.
                return @"
                        SELECT 
                           	WPDT.WPDT_ID, WPDT.WPDT_MINVALUE, WPDT.WPDT_MAXVALUE
						FROM 
						    WEBPRODUCTTAX WPDT INNER JOIN WEBPRODUCTTAXTYPE WPDTT ON WPDT.WPDTT_ID = WPDTT.WPDTT_ID
						WHERE
							WPDT.WPD_ID  = >>WPD_ID	                        
	                        AND ((WPDT.WPDT_MINVALUE  <= >>WPDT_MINVALUE AND WPDT.WPDT_MAXVALUE  >=  >>WPDT_MINVALUE)
                                  OR
	                            (WPDT.WPDT_MINVALUE  <= >>WPDT_MAXVALUE AND WPDT.WPDT_MAXVALUE  >=  >>WPDT_MAXVALUE)
                                  OR
	                            (WPDT.WPDT_MINVALUE  >= >>WPDT_MINVALUE AND WPDT.WPDT_MAXVALUE  <=  >>WPDT_MAXVALUE))
                            AND WPDT.WPDT_STATUS = 'A'                      
						";
            }
        }
    }
}
