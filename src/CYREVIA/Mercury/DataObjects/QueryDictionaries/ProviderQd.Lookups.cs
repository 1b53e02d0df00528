/*
 * Holds SQL text for looking up providers, returned as constant strings from static properties and
 * not run here. Every query keeps only providers whose PRV_STATUS is 'A'. The variants differ in
 * whether they join through PROVIDERSXPROVIDERTYPES to one provider type code, and in the extra
 * columns they return. Two of them need more text before they can run: qReturnProviderCitId has a
 * {0} format slot, and qProviderInfoByBatch ends in WHERE 1 = 1 so conditions can be appended.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    public static partial class ProviderQd
    {

        /// <summary>
        /// No provider-type join is made, so every active provider is returned regardless of type,
        /// with only the id and description columns.
        /// </summary>
        public static string qReturnProviderWithoutFilter
        {
            get
            {
                return @"
                        SELECT
                            PROVIDERS.PRV_ID, PROVIDERS.PRV_DESC
                        FROM 
                            PROVIDERS                            
                        WHERE
                            PROVIDERS.PRV_STATUS = 'A'";
            }
        }

        /// <summary>
        /// The inner joins drop providers that have no type link, and only links to type code 1
        /// survive. ESCOLA is a display label built with the || operator; for example, PRV_ID 12
        /// and PRV_DESC 'CENTRO' give '12 - CENTRO'.
        /// </summary>
        public static string qReturnProviderSchool
        {
            get
            {
                return @"
                        SELECT
                            PRV.PRV_ID,
                            PRV.PRV_DESC,
                            PRV.PRV_ID || ' - ' || PRV.PRV_DESC AS ESCOLA
                        FROM 
                            PROVIDERS  PRV             
                        INNER JOIN PROVIDERSXPROVIDERTYPES PRVPRVT
                          ON PRVPRVT.PRV_ID = PRV.PRV_ID
                        INNER JOIN PROVIDERTYPES PRVT
                          ON PRVT.PRVT_CODE = PRVPRVT.PRVT_CODE
                        WHERE
                            PRV.PRV_STATUS = 'A'
                        AND PRVT.PRVT_CODE = 1
                            
                            ";
            }
        }

        public static string qReturnProviderCitId
        {
            get
            {
                // {0} is a composite-format slot for the city id and must be filled, for example
                // through string.Format, before execution. DISTINCT is needed because the address
                // join yields one row per matching address, so a provider with two addresses in
                // the same city would otherwise appear twice.
                return @" 
                            SELECT DISTINCT PRV.PRV_ID,
                            PRV.PRV_DESC,
                            PRV.PRV_ID || ' - ' || PRV.PRV_DESC AS ESCOLA
                            FROM PROVIDERS PRV
                            INNER JOIN PROVIDERADDRESSES PRVADD
                            ON PRVADD.PRV_ID = PRV.PRV_ID
                            INNER JOIN PROVIDERSXPROVIDERTYPES PRVPRVT
                            ON PRVPRVT.PRV_ID = PRV.PRV_ID
                            INNER JOIN PROVIDERTYPES PRVT
                            ON PRVT.PRVT_CODE = PRVPRVT.PRVT_CODE
                            WHERE PRVADD.CIT_ID = {0}
                            AND PRV.PRV_STATUS = 'A'
                            AND PRVT.PRVT_CODE = 1";

            }
        }

        public static string qReturnProviderLocalAt
        {
            get
            {
                // This has the same shape as qReturnProviderSchool but is restricted to provider
                // type code 5. The label column is aliased IDDESC instead of ESCOLA, so code
                // reading the result must use that name.
                return @"
                        SELECT
                            PRV.PRV_ID,
                            PRV.PRV_DESC,
                            PRV.PRV_ID || ' - ' || PRV.PRV_DESC AS IDDESC
                        FROM 
                            PROVIDERS  PRV             
                        INNER JOIN PROVIDERSXPROVIDERTYPES PRVPRVT
                          ON PRVPRVT.PRV_ID = PRV.PRV_ID
                        INNER JOIN PROVIDERTYPES PRVT
                          ON PRVT.PRVT_CODE = PRVPRVT.PRVT_CODE
                        WHERE
                            PRV.PRV_STATUS = 'A'
                        AND PRVT.PRVT_CODE = 5
                            
                            ";
            }
        }

        /// <summary>
        /// Provider of the remote printing batch; a card given by ISS_ID, CD_ID and CRD_SNR is
        /// found through REMOTEPRINTERCARDSXBATCH. Callers append "AND ..." filters.
        /// </summary>
        public static string qProviderInfoByBatch
        {
            get
            {
                // The join to REMOTEPRINTERCARDSXBATCH produces one row per card linked to a
                // batch. DISTINCT folds these back to one row per batch and provider, while
                // appended filters can still reference RPCXB columns.
                return @"
                        SELECT DISTINCT
                            RPCB.RPCB_ID,
                            PRV.PRV_ID,
                            PRV.PRV_DESC
                        FROM
                            REMOTEPRINTERCARDS_BATCH RPCB
                        INNER JOIN PROVIDERS PRV
                          ON PRV.PRV_ID = RPCB.PRV_ID
                        INNER JOIN REMOTEPRINTERCARDSXBATCH RPCXB
                          ON RPCXB.RPCB_ID = RPCB.RPCB_ID
                        WHERE
                            1 = 1";
            }
        }
    }
}
