/*
 * Holds SQL text for the SKIN table: ids with descriptions, and the CSS path of the skin attached
 * to one web product.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    public static class SkinQd
    {
        /// <summary>
        /// WHERE 1 = 1 is always true, so every skin is returned whatever its SKN_STATUS, and extra
        /// conditions can be appended starting with AND.
        /// </summary>
        public static string qListSkin
        {
            get
            {
                return @" 
			                 SELECT  
                                SKN_ID, 
                                SKN_DESC
			                 FROM 
                                SKIN
                             WHERE
                                1 = 1";
            }
        }

        /// <summary>
        /// Returns no row when the product's skin has a status other than 'A' or the product does
        /// not exist.
        /// </summary>
        public static string qSkinListByWebProductId
        {
            get
            {
                return @"
                        SELECT 
                            SKN_CSS_PATH 
                        FROM 
                                        SKIN SK   
                            INNER JOIN  WEBPRODUCT WP   ON WP.SKN_ID = SK.SKN_ID
                        WHERE
                                SK.SKN_STATUS = 'A'    
                            AND WP.WPD_ID = >>WPD_ID
						";
            }
        }
    }
}
