/*
 * Provides one SQL text that pairs POS locations with product codes and adds the location
 * descriptions.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    public static class PosLocationsXProductsQd
    {
        /// <summary>
        /// Devuelve una caja/tienda con el codigo del producto
        /// </summary>
        public static string qPosLocationsXProducts
        {
            get
            {
                // POS_PRODUCTS contributes no columns, but its inner join still drops links whose
                // PP_CODE has no product row. WHERE 1 = 1 lets AND filters follow.
                return @" 
                        SELECT
                            PLXP.PL_CODE,
                            PLXP.PP_CODE,
                            PL.PL_SHORTDESC,
                            PL.PL_LONGDESC
                        FROM
                                  POS_LOCATIONSXPRODUCTS PLXP 
                            INNER JOIN POS_PRODUCTS PPROD ON PLXP.PP_CODE = PPROD.PP_CODE
                            INNER JOIN POS_LOCATIONS PL ON PLXP.PL_CODE = PL.PL_CODE
                        WHERE 1 = 1
                        ";
            }
        }
    }
}
