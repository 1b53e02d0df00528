/*
 * Holds SQL text for web products in WEBPRODUCT. It gives active lists, a full row by ID, and an
 * unfiltered list with the provider description. Other queries tie products to a user through the
 * user's card and application links. Named >>NAME markers must be replaced by the caller; the
 * properties share no state and may be read in any order.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    public static class WebProductQd
    {
        #region QueryMethods

        #region qActiveList
        /// <summary>
        /// Retorna lista dos produtos ativos
        /// </summary>
        public static string qActiveList
        {
            get
            {
                // Returns only ID and description of products whose WPD_STATUS is 'A'.
                string _query = @"
                        SELECT
                            WPD_ID, WPD_DESC
                        FROM
                            WEBPRODUCT 
						WHERE								
                            WPD_STATUS = 'A'
						";

                return _query;
            }
        }
        #endregion

        #region qWebProductListById
        /// <summary>
        /// TRAZ O PRODUTO PELO ID
        /// </summary>
        public static string qWebProductListById
        {
            get
            {
                // Returns every listed column of the product named by >>WPD_ID whatever its
                // status, so an inactive product is still found.
                string _query = @"
						SELECT
                            WPD_ID,
                            WPD_DESC,
                            WPD_SHORTDESC,
                            ISS_ID,
                            APP_ID,
                            CD_ID,
                            CTE_ID,
                            UT_ID,
                            PRV_ID,
                            SKN_ID,
                            WPD_MINSELLVALUE,
                            WPD_MINFIRSTSELLVALUE,
                            WPD_MAXVALUE,
                            WPD_CARDVALUE,
                            WPD_SECONDCARDVALUE,
                            WPD_LOGINURL,
                            WPD_STATUS,
                            WPD_REGDATE,
                            WPD_REGUSER
						FROM
							WebProduct WPD
						WHERE
							WPD.WPD_ID	= >>WPD_ID
						";

                return _query;
            }
        }
        #endregion

        #region WebProductWithoutFilter
        /// <summary>
        /// TRAZ OS PRODUTOS SEM FILTROS
        /// </summary>
        public static string qWebProductWithoutFilter
        {
            get
            {
                // Adds PRV_DESC by joining PROVIDERS; the inner join leaves out any product whose
                // PRV_ID has no provider row. The 1 = 1 condition lets further filters be
                // appended, each starting with AND.
                string _query = @"
                        SELECT
                            WEBPRODUCT.WPD_ID,
                            WEBPRODUCT.WPD_DESC,
                            WEBPRODUCT.WPD_SHORTDESC,
                            WEBPRODUCT.ISS_ID,
                            WEBPRODUCT.APP_ID,
                            WEBPRODUCT.CD_ID,
                            WEBPRODUCT.CTE_ID,
                            WEBPRODUCT.UT_ID,
                            WEBPRODUCT.PRV_ID,
                            WEBPRODUCT.SKN_ID,
                            WEBPRODUCT.WPD_MINSELLVALUE,
                            WEBPRODUCT.WPD_MINFIRSTSELLVALUE,
                            WEBPRODUCT.WPD_MAXVALUE,
                            WEBPRODUCT.WPD_CARDVALUE,
                            WEBPRODUCT.WPD_SECONDCARDVALUE,
                            WEBPRODUCT.WPD_LOGINURL,
                            WEBPRODUCT.WPD_STATUS,
                            WEBPRODUCT.WPD_REGDATE,
                            WEBPRODUCT.WPD_REGUSER,
                            PROVIDERS.PRV_DESC
 
                        FROM 
                            WEBPRODUCT INNER JOIN PROVIDERS ON WEBPRODUCT.PRV_ID = PROVIDERS.PRV_ID
                            
                        WHERE
                            1 = 1
                        ";

                return _query;
            }
        }
        #endregion

        #region qReturnWebProductByUser

        public static string qReturnWebProductByUser
        {
            get
            {
                // Goes from external user to user, then to the user's card and application links,
                // then to active products with the same APP_ID. Without an EXTERNALUSER row for
                // the user, nothing is returned. DISTINCT collapses the repeats that arise when a
                // user holds several links to the same application, so each product shows once.
                string _query = @"
                       SELECT DISTINCT
                             USR.USR_ID, WPD.WPD_ID, WPD.WPD_SHORTDESC, WPD.ISS_ID, WPD.CD_ID, WPD.UT_ID, WPD.CTE_ID, WPD.APP_ID
                        FROM
                            EXTERNALUSER EUSR INNER JOIN USERS USR ON EUSR.USR_ID = USR.USR_ID
                            INNER JOIN CARDSXUSERSXAPPLICATIONS CRDUSRAPP ON USR.USR_ID = CRDUSRAPP.USR_ID
                            INNER JOIN WEBPRODUCT WPD ON CRDUSRAPP.APP_ID = WPD.APP_ID
                        WHERE								
                            USR.USR_ID = >>USR_ID                                                        
                            AND WPD.WPD_STATUS IN('A')
						";

                return _query;
            }
        }
        #endregion

        #region qReturnActiveWebProduct

        public static string qReturnActiveWebProduct
        {
            get
            {
                // Same product columns as the per-user query, but for every active product with no
                // user link involved.
                string _query = @"
                       SELECT                             
                            WPD.WPD_ID, WPD.WPD_SHORTDESC, WPD.ISS_ID, WPD.CD_ID, WPD.UT_ID, WPD.CTE_ID, WPD.APP_ID
                        FROM
                            WEBPRODUCT WPD 
                        WHERE								
                            WPD.WPD_STATUS IN('A')";

                return _query;
            }
        }
        #endregion

        #region qReturnOneWebProduct
         

        public static string qReturnOneWebProduct
        {
            get
            {
                // Returns one active product by >>WPD_ID; an inactive or unknown ID gives no row.
                string _query = @"
                       SELECT                             
                            WPD.WPD_ID, WPD.WPD_SHORTDESC, WPD.ISS_ID, WPD.CD_ID, WPD.UT_ID, WPD.CTE_ID, WPD.APP_ID
                        FROM
                            WEBPRODUCT WPD 
                        WHERE								
                            WPD.WPD_STATUS IN('A') AND WPD.WPD_ID = >>WPD_ID";

                return _query;
            }
        }
        #endregion

        #region qReturnWebProductCardByUser

        public static string qReturnWebProductCardByUser
        {
            get
            {
                // Extends the per-user path with CARDSXUSERS, matched on ISS_ID, CD_ID and
                // CRD_SNR. It keeps only card rows whose CI_ID equals the highest CI_ID in
                // CARDIMAGES for that user and card. For a card with no image rows, MAX gives
                // NULL, so the IN test fails and the card is left out. DISTINCT then removes the
                // repeats that come from several matching links.
                string _query = @"
                       SELECT DISTINCT
                             USR.USR_ID, WPD.WPD_ID, WPD.WPD_SHORTDESC, WPD.CD_ID, WPD.UT_ID,
                             WPD.WPD_ID, WPD.WPD_SHORTDESC, WPD.CD_ID, WPD.UT_ID, WPD.APP_ID
                        FROM
                            EXTERNALUSER EUSR INNER JOIN USERS USR ON EUSR.USR_ID = USR.USR_ID
                            INNER JOIN CARDSXUSERSXAPPLICATIONS CRDUSRAPP ON USR.USR_ID = CRDUSRAPP.USR_ID
                            INNER JOIN WEBPRODUCT WPD ON CRDUSRAPP.APP_ID = WPD.APP_ID
                            INNER JOIN CARDSXUSERS CRDUSR ON CRDUSRAPP.ISS_ID = CRDUSR.ISS_ID AND 
                                                             CRDUSRAPP.CD_ID  = CRDUSR.CD_ID AND
                                                             CRDUSRAPP.CRD_SNR = CRDUSR.CRD_SNR
                        WHERE								
                            USR.USR_ID = >>USR_ID                                                        
                            AND WPD.WPD_STATUS IN('A')
                            AND CRDUSR.CI_ID IN(SELECT MAX(CI_ID) FROM CARDIMAGES CI WHERE CI.USR_ID = CRDUSR.USR_ID AND CI.CD_ID = CRDUSR.CD_ID)                            
						";

                return _query;
            }
        }
        #endregion

        #region qReturnWebProductUserWithoutCreatedCard

        public static string qReturnWebProductUserWithoutCreatedCard
        {
            get
            {
                // Returns the product named by >>WPD_ID only when the user >>USR_ID has no
                // CARDSXUSERS row for the product's CD_ID. The left join leaves the CRDUSR columns
                // NULL when no match exists, and the IS NULL test keeps exactly that case. For
                // example, if the user already has a card with that CD_ID the result is empty;
                // otherwise one row with WPD_CARDVALUE comes back. The product's status is not
                // tested.
                string _query = @"SELECT DISTINCT WPD.WPD_ID, 
                                WPD.WPD_SHORTDESC, 
                                WPD.WPD_CARDVALUE
                           FROM WEBPRODUCT WPD 
                           LEFT OUTER JOIN CARDSXUSERS CRDUSR 
                             ON CRDUSR.CD_ID = WPD.CD_ID AND CRDUSR.USR_ID = >>USR_ID
                          WHERE WPD.WPD_ID = >>WPD_ID
                            AND CRDUSR.USR_ID IS NULL";
                return _query;
            }
        }
        #endregion

        #endregion
    }
}
