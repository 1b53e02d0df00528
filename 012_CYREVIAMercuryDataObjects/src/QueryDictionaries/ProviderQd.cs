namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    public static class ProviderQd
    {
        public static string qProviderFullTank
        {
            get
            {
                // Active link to provider type '20' only; a provider with no such active row
                // yields an empty result, so callers can treat "no rows" as "not enabled".
                return @"
                        SELECT * FROM PROVIDERSXPROVIDERTYPES 
                        WHERE 
                            PRV_ID = >>PRV_ID 
                            AND PRVT_CODE = '20'
                            AND PRVPRVT_STATUS = 'A'
						";
            }

        }

        /// <summary>
        /// The "-- table NN" markers give the zero-based result-set index each following SELECT
        /// fills.
        /// </summary>
        public static string qLoadProviderData
        {
            get
            {
                // One command text returning five result sets in order: provider, active
                // documents, e-mails, phones, addresses. Consumers index tables by position, so
                // reordering or inserting a SELECT shifts every later table.
                return @"
						SELECT 
							  PRV_ID
							, PRV_LONGDESC
                            , PRV_SHORTDESC
							, PRV_CONTACT
                            , PRV_INSCRESTADUAL
                            , PRV_INSCRMUNICIPAL
						FROM 
							Providers 
						WHERE 
							PRV_ID = >>PRV_ID

						-- table 01

						SELECT 
							  PRV_ID
							, PRVDOC_SEQNBR
							, PRVDOC_NUMBER
						FROM 
							ProviderDocuments
						WHERE 
								PRV_ID = >>PRV_ID
							AND PRVDOC_STATUS = 'A'

						-- table 02

						SELECT 
							  PRV_ID
							, PRVEM_SEQNBR
							, PRVEM_ACCOUNT
						FROM 
							ProviderEmails
						WHERE 
								PRV_ID = >>PRV_ID
							AND PRVEM_STATUS = 'A'

						-- table 03

						SELECT 
							  PRV_ID
							, PRVTEL_SEQNBR
							, PRVTEL_AREACODE
							, PRVTEL_NUMBER
							, PRVTEL_COMPLEMENT
						FROM 
							ProviderTelephones
						WHERE 
								PRV_ID = >>PRV_ID
							AND PRVTEL_STATUS = 'A'

						-- table 04

						SELECT 
							  PRV_ID
							, AT_ID
							, PRVADD_SEQNBR
							, ST_CODE
							, PRVADD_ADDRESS
							, PRVADD_ADDNBR
							, PRVADD_ADDCOMP
							, PRVADD_DISTRICT
							, PRVADD_CITY
							, PRVADD_ZIP
						FROM 
							ProviderAddresses
						WHERE 
								PRV_ID = >>PRV_ID
							AND PRVADD_STATUS = 'A'
						ORDER BY
								PRVADD_SEQNBR

						";
            }

        }

        public static string qLoadProviderAddressesAndPhones
        {
            get
            {
                // Two result sets: addresses ordered by sequence number as table 0, then active
                // phones as table 1.
                return @"

						SELECT 
							  PRV_ID
							, AT_ID
							, PRVADD_SEQNBR
							, ST_CODE
							, PRVADD_ADDRESS
							, PRVADD_ADDNBR
							, PRVADD_ADDCOMP
							, PRVADD_DISTRICT
							, PRVADD_CITY
							, PRVADD_ZIP
						FROM 
							ProviderAddresses
						WHERE 
								PRV_ID = >>PRV_ID
							AND PRVADD_STATUS = 'A'
						ORDER BY
								PRVADD_SEQNBR

						-- table 01

						SELECT 
							  PRV_ID
							, PRVTEL_SEQNBR
							, PRVTEL_AREACODE
							, PRVTEL_NUMBER
							, PRVTEL_COMPLEMENT
						FROM 
							ProviderTelephones
						WHERE 
								PRV_ID = >>PRV_ID
							AND PRVTEL_STATUS = 'A'

						";
            }

        }

        /// <summary>
        /// No status filter, so inactive providers are listed too.
        /// </summary>
        public static string qProvidersList
        {
            get
            {
                return @"
						SELECT 
							PRV_ID,
							PRV_SHORTDESC,
							PRV_CODE,
							PRV_CARDUSED,
							PRV_CONTACT
						FROM 
							Providers";
            }

        }

        public static string qMaxProviderAddressesSequenceNumber
        {
            get
            {
                // Filled with string.Format, not the >>NAME placeholder; the values are pasted
                // into the SQL text. MAX returns one row with NULL when the provider has no
                // address of that type, so callers must handle a null before adding one.
                return @"
						SELECT 
							max(prvadd_seqnbr) AS prvadd_seqnbr
                        FROM 
                            ProviderAddresses 
                        WHERE 
                            prv_id = {0} AND 
                            at_id = {1}";
            }
        }

        /// <summary>
        /// Active providers of every type, with no type join.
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

        public static string qReturnProviderSchool
        {
            get
            {
                // Restricted to active providers linked to provider type code 1; the ESCOLA column
                // joins ID and description, e.g. 12 and "North" give "12 - North".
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
                // DISTINCT collapses the repeats a provider gets when it has several addresses in
                // the same city. {0} is filled with string.Format.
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
                // Same shape as the type-1 list but for provider type code 5, with the joined text
                // in IDDESC.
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
    }
}
