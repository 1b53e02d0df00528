/*
 * Holds two SQL texts: one for links between products and card actions, and one that goes from
 * applications through card-action links to product links. Both end in WHERE 1 = 1 so callers can
 * append AND conditions.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    public static class PosProductsXCardActionsQd
    {
        /// <summary>
        /// The inner join to POS_PRODUCTS only drops links whose PP_CODE has no product row, since
        /// no product column is selected.
        /// </summary>
        public static string qPosProductsXCardActions
        {
            get
            {
                return @" 
                        SELECT
                            PPXCA.CA_CODE,
                            PPXCA.PP_CODE
                        FROM
                                  POS_PRODUCTSXCARDACTIONS PPXCA 
                            INNER JOIN POS_PRODUCTS PP                            ON PPXCA.PP_CODE = PP.PP_CODE
                        WHERE 1 = 1
                        ";
            }
        }
        /// <summary>
        /// The joins match on APP_ID alone. One row comes out for each combination of application,
        /// card-action link and product link. The same APP_ID and PCA_CODE therefore repeat once
        /// per product tied to that card action, and card actions with no product link are left
        /// out.
        /// </summary>
        public static string qApplicationXProducts
        {
            get
            {
                return @" 
                          SELECT  APP.APP_ID, APP.APP_DESCSHORT,PCA.PCA_CODE   
                            FROM APPLICATIONS APP
                                JOIN POS_CARDACTIONSXAPPLICATIONS PCA ON PCA.APP_ID = APP.APP_ID
                                  JOIN POS_productsxcardactions PPCA ON PPCA.CA_CODE = PCA.PCA_CODE
                           WHERE 1 = 1
                          
                        ";
            }
        }


    }
}
