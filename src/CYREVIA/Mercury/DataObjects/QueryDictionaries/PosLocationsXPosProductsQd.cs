/*
 * Holds the base query that pairs POS location codes with product codes and adds each product's
 * short description from POS_PRODUCTS.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    public static class PosLocationsXPosProductsQd
    {
        /// <summary>
        /// The inner join leaves out any pairing whose PP_CODE has no POS_PRODUCTS row. WHERE 1 = 1
        /// accepts appended AND filters.
        /// </summary>
        public static string qPosLocationsXPosProducts
        {
            get
            {
                return 
                    @" 
                        SELECT
                            PLXP.PL_CODE,
                            PLXP.PP_CODE,
                            PPROD.PP_SHORTDESC
                        FROM
                                  POS_LOCATIONSXPRODUCTS PLXP 
                            INNER JOIN POS_PRODUCTS PPROD                            ON PLXP.PP_CODE = PPROD.PP_CODE
                        WHERE 1 = 1
                        "; 
            }
        }
    }
}
