/*
 * Models one active address of a provider, read from PROVIDERADDRESSES joined to ADDRESSTYPES.
 * Values arrive in one of two ways: a caller passes already-read column values to the
 * eleven-argument constructor, or a caller passes a provider id and the second constructor runs a
 * query and copies the DataRow that ReturnDataRow returns. Each SQL text marks its parameters as
 * >>NAME, and the caller supplies them through SelectCommand.Fields entries of the same name.
 * Every query here keeps only rows whose PRVADD_STATUS is 'A'. The public properties are plain
 * get/set wrappers over private fields with no checks, so any value can be overwritten after
 * construction.
 */
#region

using System.Data;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.Base;
using ObjectClass = CYREVIA.Mercury.Library.Base.Object;

#endregion

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// ObjectClass is the alias declared in the using block for
    /// CYREVIA.Mercury.Library.Base.Object.
    /// </summary>
    public sealed class ProviderAddresses : ObjectClass
    {
        /// <summary>
        /// Names two address lookups: by provider alone, or by provider plus address type. Each
        /// member's name matches the suffix of a query constant below.
        /// </summary>
        public enum SelectType { Active_Addresses_By_PRV_ID, Active_Addresses_By_PRV_ID_AT_ID };

        /// <summary>
        /// Public query for a provider's active addresses of a single address type, so both
        /// &gt;&gt;PRV_ID and &gt;&gt;AT_ID must be filled. Because the JOIN to ADDRESSTYPES is an
        /// inner join, an address whose AT_ID has no ADDRESSTYPES row is not returned.
        /// </summary>
        public const string CONST_Active_Addresses_By_PRV_ID_AT_ID = @"SELECT PRVADD.AT_ID, 
                                                                              ADDT.AT_SHORTDESC,
                                                                              PRVADD.ST_CODE,
                                                                              PRVADD.PRVADD_ADDRESS,
                                                                              PRVADD.PRVADD_ADDNBR,
                                                                              PRVADD.PRVADD_ADDCOMP, 
                                                                              PRVADD.PRVADD_DISTRICT,
                                                                              PRVADD.PRVADD_CITY,
                                                                              PRVADD.PRVADD_ZIP,
                                                                              PRVADD.LTR_CODE,
                                                                              PRVADD.CIT_ID
                                                                         FROM PROVIDERADDRESSES PRVADD
                                                                         JOIN ADDRESSTYPES ADDT
                                                                           ON PRVADD.AT_ID = ADDT.AT_ID
                                                                        WHERE PRVADD.PRV_ID = >>PRV_ID
                                                                          AND ADDT.AT_ID = >>AT_ID
                                                                          AND PRVADD.PRVADD_STATUS = 'A'";

        /// <summary>
        /// Public query used by the provider-id constructor. It needs only &gt;&gt;PRV_ID, so a
        /// provider with several active addresses yields several rows, and unlike the AT_ID variant
        /// it also selects PRVADD_SEQNBR.
        /// </summary>
        public const string CONST_Active_Addresses_By_PRV_ID = @"SELECT PRVADD.AT_ID,
                                                                        AT_SHORTDESC,
                                                                        PRVADD.ST_CODE,
                                                                        PRVADD.PRVADD_ADDRESS,
                                                                        PRVADD.PRVADD_ADDNBR,
                                                                        PRVADD.PRVADD_ADDCOMP, 
                                                                        PRVADD.PRVADD_DISTRICT,
                                                                        PRVADD.PRVADD_CITY,
                                                                        PRVADD.PRVADD_ZIP,
                                                                        PRVADD.LTR_CODE,
                                                                        PRVADD.CIT_ID, 
                                                                        PRVADD.PRVADD_SEQNBR
                                                                  FROM PROVIDERADDRESSES PRVADD
                                                                  JOIN ADDRESSTYPES ADDT
                                                                    ON PRVADD.AT_ID = ADDT.AT_ID
                                                                 WHERE PRVADD.PRV_ID = >>PRV_ID
                                                                   AND PRVADD.PRVADD_STATUS = 'A'";

        /// <summary>
        /// Same filter as the query above, plus a LEFT JOIN to CITIES. An address with a null or
        /// unmatched CIT_ID is therefore still returned, with CIT_EXTERNALCODE null rather than the
        /// row being dropped.
        /// </summary>
        public const string CONST_Active_Addresses_With_Cities_By_PRV_ID = @"SELECT PRVADD.AT_ID, 
                                                                                    ADDT.AT_SHORTDESC, 
                                                                                    PRVADD.ST_CODE, 
                                                                                    PRVADD.PRVADD_ADDRESS,
                                                                                    PRVADD.PRVADD_ADDNBR,
                                                                                    PRVADD.PRVADD_ADDCOMP, 
                                                                                    PRVADD.PRVADD_DISTRICT,
                                                                                    PRVADD.PRVADD_CITY,
                                                                                    PRVADD.PRVADD_ZIP,
                                                                                    PRVADD.LTR_CODE,
                                                                                    PRVADD.CIT_ID, 
                                                                                    PRVADD.PRVADD_SEQNBR,
                                                                                    CIT.CIT_EXTERNALCODE
                                                                               FROM PROVIDERADDRESSES PRVADD  
                                                                               JOIN ADDRESSTYPES ADDT
                                                                                 ON PRVADD.AT_ID = ADDT.AT_ID
                                                                               LEFT JOIN CITIES CIT
                                                                                 ON PRVADD.CIT_ID = CIT.CIT_ID    
                                                                              WHERE PRVADD.PRV_ID = >>PRV_ID
                                                                                AND PRVADD.PRVADD_STATUS = 'A'";


        /// <summary>
        /// Private query with the same columns, joins and filter as
        /// CONST_Active_Addresses_By_PRV_ID_AT_ID, visible only inside this class.
        /// </summary>
        private const string QUERY_Active_Addresses_By_PRV_ID_AT_ID = @"SELECT PRVADD.AT_ID,
                                                                               ADDT.AT_SHORTDESC, 
                                                                               PRVADD.ST_CODE, 
                                                                               PRVADD.PRVADD_ADDRESS,
                                                                               PRVADD.PRVADD_ADDNBR,
                                                                               PRVADD.PRVADD_ADDCOMP, 
                                                                               PRVADD.PRVADD_DISTRICT,
                                                                               PRVADD.PRVADD_CITY,
                                                                               PRVADD.PRVADD_ZIP,
                                                                               PRVADD.LTR_CODE,
                                                                               PRVADD.CIT_ID
                                                                          FROM PROVIDERADDRESSES PRVADD
                                                                          JOIN ADDRESSTYPES ADDT
                                                                            ON PRVADD.AT_ID = ADDT.AT_ID
                                                                         WHERE PRVADD.PRV_ID = >>PRV_ID
                                                                           AND ADDT.AT_ID = >>AT_ID
                                                                           AND PRVADD.PRVADD_STATUS = 'A'";

        /// <summary>
        /// Private counterpart of CONST_Active_Addresses_By_PRV_ID. It selects the same columns
        /// except PRVADD_SEQNBR.
        /// </summary>
        private const string QUERY_Active_Addresses_By_PRV_ID = @"SELECT PRVADD.AT_ID,
                                                                         AT_SHORTDESC, 
                                                                         PRVADD.ST_CODE, 
                                                                         PRVADD.PRVADD_ADDRESS,
                                                                         PRVADD.PRVADD_ADDNBR,
                                                                         PRVADD.PRVADD_ADDCOMP, 
                                                                         PRVADD.PRVADD_DISTRICT,
                                                                         PRVADD.PRVADD_CITY,
                                                                         PRVADD.PRVADD_ZIP,
                                                                         PRVADD.LTR_CODE,
                                                                         PRVADD.CIT_ID
                                                                  FROM PROVIDERADDRESSES PRVADD
                                                                  JOIN ADDRESSTYPES ADDT
                                                                    ON PRVADD.AT_ID = ADDT.AT_ID
                                                                 WHERE PRVADD.PRV_ID = >>PRV_ID
                                                                   AND PRVADD.PRVADD_STATUS = 'A'";

        /// <summary>
        /// Returns a city's description for one CIT_ID. The first constructor runs it only when
        /// PRVADD_CITY is DBNull and a CIT_ID is present.
        /// </summary>
        private const string QUERYCITIES = @"SELECT CIT_DESC FROM CITIES WHERE CIT_ID = >>CIT_ID ";


        /// <summary>
        /// Backing fields for the public properties below. The two ids are decimal, which matches
        /// the decimal.Parse conversions in the provider-id constructor.
        /// </summary>
        private decimal _AT_ID;
        private string _AT_SHORTDESC;
        private string _ST_CODE;
        private string _LTR_CODE;
        private string _PRVADD_ADDRESS;
        private string _PRVADD_ADDNBR;
        private string _PRVADD_ADDCOMP;
        private string _PRVADD_DISTRICT;
        private string _PRVADD_CITY;
        private string _PRVADD_ZIP;
        private decimal _CIT_ID;

        /// <summary>
        /// Builds an address from values already read elsewhere. The decimal and string parameters
        /// are stored as given, and the object parameters may carry DBNull.Value. Each test against
        /// DBNull.Value compares references, which works because DBNull.Value is the only DBNull
        /// instance.
        /// </summary>
        public ProviderAddresses(decimal pAT_ID, string pAT_SHORTDESC, string pST_CODE, string pPRVADD_ADDRESS, string pPRVADD_ADDNBR, object pPRVADD_ADDCOMP, object pPRVADD_DISTRICT, object pPRVADD_CITY, object pPRVADD_ZIP, object pLTR_CODE, object pCIT_ID)
        {
            AT_ID = pAT_ID;
            AT_SHORTDESC = pAT_SHORTDESC;
            ST_CODE = pST_CODE;
            PRVADD_ADDRESS = pPRVADD_ADDRESS;
            PRVADD_ADDNBR = pPRVADD_ADDNBR;
            // A DBNull complement or district becomes an empty string, and any other value is
            // stored through ToString.
            PRVADD_ADDCOMP = pPRVADD_ADDCOMP == System.DBNull.Value ? "" : pPRVADD_ADDCOMP.ToString();
            PRVADD_DISTRICT = pPRVADD_DISTRICT == System.DBNull.Value ? "" : pPRVADD_DISTRICT.ToString();
            // City fallback: when PRVADD_CITY is DBNull, the name comes from CITIES by CIT_ID.
            // When both are DBNull, the city is left empty.
            if (pPRVADD_CITY == System.DBNull.Value)
            {
                if (pCIT_ID != System.DBNull.Value)
                {
                    // Each lookup gets a database object from DataBase.Instance.CreateDatabase and
                    // runs one extra query, so building many addresses whose city text is null
                    // costs one round trip per address. Example: pPRVADD_CITY is DBNull and
                    // pCIT_ID is 15, so QUERYCITIES runs with CIT_ID 15 and PRVADD_CITY receives
                    // that row's CIT_DESC as text.
                    SelectCommand SelectCommand = new SelectCommand(QUERYCITIES);
                    // The field name must match the >>CIT_ID marker in QUERYCITIES for the value
                    // to reach the query.
                    SelectCommand.Fields.Add("CIT_ID", pCIT_ID);
                    PRVADD_CITY = SelectCommand.ReturnScalar(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase()).ToString();
                }
                else
                { PRVADD_CITY = string.Empty; }
            }
            else
            {
                // Stored city text takes priority over the CITIES lookup, even when a CIT_ID is
                // also supplied.
                PRVADD_CITY = pPRVADD_CITY.ToString();
            }
            // Zip and the LTR_CODE value follow the same DBNull-to-empty rule as the complement
            // and district.
            PRVADD_ZIP = pPRVADD_ZIP == System.DBNull.Value ? "" : pPRVADD_ZIP.ToString();
            LTR_CODE = pLTR_CODE == System.DBNull.Value ? "" : pLTR_CODE.ToString();
        }

        /// <summary>
        /// Loads a provider's active address by provider id using CONST_Active_Addresses_By_PRV_ID,
        /// then copies columns from the single DataRow that ReturnDataRow gives back. Unlike the
        /// other constructor, it does no CITIES lookup, so a null PRVADD_CITY stays empty even when
        /// CIT_ID is set.
        /// </summary>
        public ProviderAddresses(decimal pPRV_ID)
        {
            SelectCommand SelectCommand = new SelectCommand(CONST_Active_Addresses_By_PRV_ID);
            SelectCommand.Fields.Add("PRV_ID", pPRV_ID);
            // The row is read by column name below, so the selected column names must stay in step
            // with the indexers that follow.
            DataRow LoadedRow = SelectCommand.ReturnDataRow(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());

            // AT_ID and CIT_ID go through decimal.Parse of the column text. A DBNull here becomes
            // an empty string, and parsing that throws FormatException, so AT_ID must be non-null
            // for this constructor; a null CIT_ID is kept as 0. The text form of the decimal must
            // also match the current culture's number format.
            AT_ID = decimal.Parse(LoadedRow["AT_ID"].ToString());
            // For the string columns, ToString on a DBNull cell yields an empty string, so null
            // text ends up as "" here as it does in the other constructor.
            AT_SHORTDESC = LoadedRow["AT_SHORTDESC"].ToString();
            ST_CODE = LoadedRow["ST_CODE"].ToString();
            PRVADD_ADDRESS = LoadedRow["PRVADD_ADDRESS"].ToString();
            PRVADD_ADDNBR = LoadedRow["PRVADD_ADDNBR"].ToString();
            PRVADD_ADDCOMP = LoadedRow["PRVADD_ADDCOMP"].ToString();
            PRVADD_DISTRICT = LoadedRow["PRVADD_DISTRICT"].ToString();
            PRVADD_CITY = LoadedRow["PRVADD_CITY"].ToString();
            PRVADD_ZIP = LoadedRow["PRVADD_ZIP"].ToString();
            LTR_CODE = LoadedRow["LTR_CODE"].ToString();
            CIT_ID = LoadedRow["CIT_ID"] == System.DBNull.Value ? 0 : decimal.Parse(LoadedRow["CIT_ID"].ToString());
        }

        /// <summary>
        /// Address type id. Both constructors set it, and in the provider-id constructor it must
        /// parse as a decimal.
        /// </summary>
        public decimal AT_ID
        {
            get
            {
                return _AT_ID;
            }
            set
            {
                _AT_ID = value;
            }
        }
        /// <summary>
        /// Short description of the address type, taken from ADDRESSTYPES through the join.
        /// </summary>
        public string AT_SHORTDESC
        {
            get
            {
                return _AT_SHORTDESC;
            }
            set
            {
                _AT_SHORTDESC = value;
            }
        }
        public string ST_CODE
        {
            get
            {
                return _ST_CODE;
            }
            set
            {
                _ST_CODE = value;
            }
        }
        public string PRVADD_ADDRESS
        {
            get
            {
                return _PRVADD_ADDRESS;
            }
            set
            {
                _PRVADD_ADDRESS = value;
            }
        }
        public string PRVADD_ADDNBR
        {
            get
            {
                return _PRVADD_ADDNBR;
            }
            set
            {
                _PRVADD_ADDNBR = value;
            }
        }
        public string PRVADD_ADDCOMP
        {
            get
            {
                return _PRVADD_ADDCOMP;
            }
            set
            {
                _PRVADD_ADDCOMP = value;
            }
        }
        public string PRVADD_DISTRICT
        {
            get
            {
                return _PRVADD_DISTRICT;
            }
            set
            {
                _PRVADD_DISTRICT = value;
            }
        }
        /// <summary>
        /// Holds either the stored PRVADD_CITY text or, through the first constructor, the CIT_DESC
        /// looked up from CITIES.
        /// </summary>
        public string PRVADD_CITY
        {
            get
            {
                return _PRVADD_CITY;
            }
            set
            {
                _PRVADD_CITY = value;
            }
        }
        public string PRVADD_ZIP
        {
            get
            {
                return _PRVADD_ZIP;
            }
            set
            {
                _PRVADD_ZIP = value;
            }
        }
        /// <summary>
        /// Empty when the source value is DBNull, in both constructors.
        /// </summary>
        public string LTR_CODE
        {
            get
            {
                return _LTR_CODE;
            }
            set
            {
                _LTR_CODE = value;
            }
        }
        /// <summary>
        /// In the provider-id constructor, a DBNull CIT_ID is stored as 0. The setter accepts any
        /// decimal without checks.
        /// </summary>
        public decimal CIT_ID
        {
            get
            {
                return _CIT_ID;
            }
            set
            {
                _CIT_ID = value;
            }
        }
    }
}
