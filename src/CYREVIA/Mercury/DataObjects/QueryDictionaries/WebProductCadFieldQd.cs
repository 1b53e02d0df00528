/*
 * Holds SQL text that reads a web product's fields from WEBPRODUCTCADFIELD, either every field or
 * only those flagged WPDCF_NOTNULL = 1. Both queries are keyed by the >>WPD_ID marker, which the
 * caller must replace.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    public static class WebProductCadFieldQd
    {
        #region QueryMethods

        #region qGetProductCadField

        public static string qGetProductCadField
        {
            get
            {
                // Returns each field's sequence number, name, not-null flag and allow-update flag.
                // There is no ORDER BY, so a caller that needs WPDCF_SEQNBR order must sort the
                // rows itself.
                string _query = @"
                        SELECT 
                           	WPD_ID, 
                            WPDCF_SEQNBR,
                            WPDCF_FIELDNAME,
                            WPDCF_NOTNULL,
                            WPDCF_ALLOWUPDATE
							                            
						FROM 
							WEBPRODUCTCADFIELD

						WHERE
							WPD_ID  = >>WPD_ID	                        
						";

                return _query;
            }
        }
        #endregion

        #region qGetProductCadFieldNotNull

        public static string qGetProductCadFieldNotNull
        {
            get
            {
                // Same rows narrowed to a not-null flag of 1, and without the allow-update column.
                string _query = @"
                        SELECT 
                           	WPD_ID, 
                            WPDCF_SEQNBR,
                            WPDCF_FIELDNAME,
                            WPDCF_NOTNULL							                            
						FROM 
							WEBPRODUCTCADFIELD
						WHERE
							WPD_ID  = >>WPD_ID	
                            AND WPDCF_NOTNULL = 1                        
						";

                return _query;
            }
        }
        #endregion

        #endregion

    }
}
