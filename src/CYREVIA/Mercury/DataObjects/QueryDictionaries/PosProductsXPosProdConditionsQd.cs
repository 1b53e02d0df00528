/*
 * Returns SQL text that lists which conditions apply to which products. It adds each product's
 * PP_SHORTDESC and each condition's PPC_DESCRIPTION and PPC_BINID.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    public static class PosProductsXPosProdConditionsQd
    {
        public static string qPosProductsXPosProdConditions
        {
            get
            {
                // Both joins are inner joins, so a link is left out when its PP_CODE or its
                // PPC_CODE has no matching row. WHERE 1 = 1 accepts appended AND conditions.
                return @" 
                        
                      SELECT
                            PPXPPC.PP_CODE,
                            PPROD.PP_SHORTDESC,
                            PPXPPC.PPC_CODE,
                            PPC.PPC_DESCRIPTION,
                            PPC.PPC_BINID,
                            PPXPPC.PPPPC_CODE
                        FROM
                                  POS_PRODUCTSXPOSPRODCONDITIONS PPXPPC
                            INNER JOIN POS_PRODUCTS PPROD ON PPXPPC.PP_CODE = PPROD.PP_CODE
                            INNER JOIN POS_PRODUCTSCONDITIONS PPC ON PPXPPC.PPC_CODE = PPC.PPC_CODE
                        WHERE 1 = 1
                        ";
            }
        }

    }
}
