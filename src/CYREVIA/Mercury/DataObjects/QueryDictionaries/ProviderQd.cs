/*
 * Provides provider-related SQL as static properties, each getter returning a fixed verbatim
 * string; nothing here runs a query or keeps state. Most queries mark the provider with >>PRV_ID.
 * qMaxProviderAddressesSequenceNumber uses the composite-format slots {0} and {1} instead.
 * qProviderAddresses, qProviderDocuments and qProvidersList have no provider filter at all. The
 * load queries place several SELECT statements in one string, and SQL comments label each
 * statement after the first as the next table.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
	/// <summary>
	/// Summary description for ProviderQd.
	/// </summary>
	public static partial class ProviderQd
	{
		/// <summary>
		/// Returns the provider's active type links with PRVT_CODE '20'; a non-empty result shows
		/// the provider holds that type.
		/// </summary>
		public static string qProviderFullTank
        {
            get
            {


                return
                    @"
                        SELECT * FROM PROVIDERSXPROVIDERTYPES 
                        WHERE 
                            PRV_ID = >>PRV_ID 
                            AND PRVT_CODE = '20'
                            AND PRVPRVT_STATUS = 'A'
						"
				;
				
			}
		}

		/// <summary>
		/// Returns all of the provider's active type links, whatever the code.
		/// </summary>
		public static string qProviderTypesActive
        {
            get
            {


                return
                    @"
                        SELECT * FROM PROVIDERSXPROVIDERTYPES 
                        WHERE 
                            PRV_ID = >>PRV_ID                             
                            AND PRVPRVT_STATUS = 'A'
						"
				;
				
			}
		}
        
        /// <summary>
        /// Returns the active addresses of all providers; the text has no provider filter and
        /// selects no PRV_ID.
        /// </summary>
        public static string qProviderAddresses
        {
            get
            {
                return @"SELECT PRVADD_ADDRESS
		                   	   ,PRVADD_DISTRICT
		                   	   ,PRVADD_CITY
		                   	   ,ST_CODE
		                   	   ,PRVADD_ZIP
		                   	   ,PRVADD_ADDNBR
		                   	   ,PRVADD_ADDCOMP                              	                    
		                  FROM PROVIDERADDRESSES PRVADD                        
		                 WHERE PRVADD_STATUS = 'A' ";			
			}
        }

        /// <summary>
        /// Returns the type and number of active documents across all providers, again with no
        /// provider filter or column.
        /// </summary>
        public static string qProviderDocuments
        {
            get
            {
                return @"SELECT DT_ID
                               ,PRVDOC_NUMBER 
		                  FROM PROVIDERDOCUMENTS                         
		                 WHERE PRVDOC_STATUS = 'A'";
			}
        }
		/// <summary>
		/// Returns six tables for one provider, in this order: the provider row; active documents
		/// with DT_ID 8; active emails of types 3 and 4, ordered by EMT_ID; active phones of types
		/// 6 and 7; active addresses, ordered by PRVADD_SEQNBR; and active system users. The
		/// comments label the tables 01 to 05 after the first.
		/// </summary>
		public static string qLoadProviderData
        {
            get
            {


                return
                    @"
						SELECT 
							  PRV_ID
							, PRV_LONGDESC
                            , PRV_SHORTDESC
							, PRV_CONTACT
                            , PRV_INSCRESTADUAL
                            , PRV_INSCRMUNICIPAL    
                            , PRV_REGDATE
                            , PRV_REGUSER
                            , PRV_STATUS
                            , PRV_CONTACT_CORP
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
                            AND DT_ID = 8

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
                            AND EMT_ID IN(3,4) 
                        ORDER BY 
                            EMT_ID ASC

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
                            AND TT_ID IN(6,7)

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
                        
                        -- table 05

                        SELECT
                              SU_ID
                            , USR_ID
                            , PRV_ID
                            , SU_LOGINNAME
                            , SU_PASSWORD                            
                        FROM
                            SYSTEMUSERS
                        WHERE
                            PRV_ID = >>PRV_ID
                            AND SU_STATUS = 'A'

						"
				;
				
			}
		}

		/// <summary>
		/// Returns two tables for the provider: active addresses ordered by sequence number, then,
		/// as table 01, active phones of every type, unlike the type 6 and 7 filter in
		/// qLoadProviderData.
		/// </summary>
		public static string qLoadProviderAddressesAndPhones
        {
            get
            {


                return
                    @"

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

						"
				;
				
			}
		}

		/// <summary>
		/// Returns summary columns of every provider, with no filter and no order.
		/// </summary>
		public static string qProvidersList
        {
            get
            {


                return
                    @"
						SELECT 
							PRV_ID,
							PRV_SHORTDESC,
							PRV_CODE,
							PRV_CARDUSED,
							PRV_CONTACT
						FROM 
							Providers"
				;
				
			}
		}

		/// <summary>
		/// Returns the provider's corporate card and recharge limits and admin tax settings as a
		/// single row selected by &gt;&gt;PRV_ID.
		/// </summary>
		public static string qProviderParam
        {
            get
            {


                return
                    @"
						SELECT 
							PRV_ID,
							PRV_MAXIMUMCARD_CORP, 
                            PRV_CARDVALUE_CORP, 
                            PRV_ADMINTAXCARD_CORP, 
                            PRV_MINADMINTAXCARD_CORP,
                            PRV_ADMINTAX_CORP, 
                            PRV_MINADMINTAX_CORP,
                            PRV_MINFIRSTRECHARGE_CORP, 
                            PRV_MINRECHARGE_CORP,
                            PRV_MINFIRSTRECHARGE_CORP,
                            PRV_MINRECHARGE_CORP,
                            PRV_MAXRECHARGE_CORP, 
                            PRV_MINCARDORDER_CORP, 
                            PRV_MAXCARDORDER_CORP
						FROM 
							Providers
                        WHERE
                            PRV_ID = >>PRV_ID"
				;
				
			}
		}

		/// <summary>
		/// Returns the highest address sequence number for provider {0} and address type {1},
		/// filled by position. Sequence numbers 1, 2 and 5 give 5, and with no rows MAX gives NULL
		/// rather than 0.
		/// </summary>
		public static string qMaxProviderAddressesSequenceNumber
        {
            get
            {


                return
                    @"
						SELECT 
							max(prvadd_seqnbr) AS prvadd_seqnbr
                        FROM 
                            ProviderAddresses 
                        WHERE 
                            prv_id = {0} AND 
                            at_id = {1}"
				;
				
			}
		}

		/// <summary>
		/// Matches &gt;&gt;PRVEM_ACCOUNT against the provider's active emails ignoring case, since
		/// both sides pass through UPPER. The inner joins give one row per active user, per
		/// document of any status and per matching email, and no rows at all if the provider has no
		/// document.
		/// </summary>
		public static string qProvidersLoginByEmail
        {
            get
            {


                return
                    @"
						SELECT
                            PRV.PRV_ID, SU.SU_ID, SU.SU_LOGINNAME, SU.SU_PASSWORD, DOC.DT_DESC, PRVDOC.PRVDOC_NUMBER
                        FROM
                            PROVIDERS PRV INNER JOIN SYSTEMUSERS SU ON PRV.PRV_ID = SU.PRV_ID
                            INNER JOIN PROVIDERDOCUMENTS PRVDOC ON PRV.PRV_ID = PRVDOC.PRV_ID 
                            INNER JOIN DOCUMENTTYPES DOC ON PRVDOC.DT_ID = DOC.DT_ID
                            INNER JOIN PROVIDEREMAILS PRVEM ON PRV.PRV_ID = PRVEM.PRV_ID
                        WHERE                      
                            PRV.PRV_ID = >>PRV_ID                                  
                            AND upper(PRVEM.PRVEM_ACCOUNT) = UPPER(>>PRVEM_ACCOUNT)                                                                                    
                            AND PRVEM.PRVEM_STATUS = 'A'
                            AND SU.SU_STATUS = 'A'"
				;
				
			}
		}

		/// <summary>
		/// Pairs the provider's active users with its active emails, one row per combination, so
		/// two users and two emails yield four rows.
		/// </summary>
		public static string qProviderInfoByPrvId
        {
            get
            {


                return
                    @"
						SELECT
                            PRV.PRV_ID, 
                            PRV.PRV_DESC,
                            SU.SU_ID, 
                            SU.SU_LOGINNAME, 
                            SU.SU_PASSWORD,
                            PRVEM_ACCOUNT                 
                        FROM
                                        PROVIDERS PRV 
                            INNER JOIN  SYSTEMUSERS SU ON PRV.PRV_ID = SU.PRV_ID
                            INNER JOIN  PROVIDEREMAILS PRVEM ON PRV.PRV_ID = PRVEM.PRV_ID
                        WHERE                      
                            PRV.PRV_ID              = >>PRV_ID      
                            AND PRVEM.PRVEM_STATUS  = 'A'
                            AND SU.SU_STATUS        = 'A'
                        "
				;
				
			}
		}

		/// <summary>
		/// Returns the provider's admin tax and minimum admin tax for &gt;&gt;PRV_ID.
		/// </summary>
		public static string qProvidersTaxAdmin
        {
            get
            {


                return
                    @"
						SELECT 
							PRV_ID,
							PRV_ADMINTAX,
							PRV_MINADMINTAX
						FROM 
							Providers
                        WHERE
                            PRV_ID = >>PRV_ID"
				;
				
			}
		}
	}
}
