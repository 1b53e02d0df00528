/*
 * Holds one user address with its parts as strings. It does not derive from the library's base
 * object and has no insert or update. The query constants read a user's active addresses (status
 * 'A'), with their address-type description and, in one variant, the city external code. The main
 * constructor takes raw column values that may be DBNull, turns DBNull into empty strings, and
 * looks up the city name in CITIES when only a city id is present. AddressExists checks whether a
 * user has an active address of a given type.
 */
using System;
using CYREVIA.Mercury.Library.Base;
using System.Data;
using CYREVIA.Framework.DataBase;
using CYREVIA.Framework.Exceptions;

namespace CYREVIA.Mercury.Library.Class
{
    public sealed class UserAddresses
    {
        #region TABLES and QUERY'S

        #region USERADDRESSES
        /// <summary>
        /// Has a single member with value 0, named like CONST_Get_Address.
        /// </summary>
        public enum SelectType : int
        {
            Get_Address = 0
        };

        #region Consultas para o Usuario

        /// <summary>
        /// The inner join on ADDRESSTYPES supplies AT_SHORTDESC and drops any address whose AT_ID
        /// has no matching type row.
        /// </summary>
        public const string CONST_Get_Address =
            @"SELECT US.USRADD_ADDRESS, US.USRADD_ZIP, US.USRADD_ADDNBR,
                                                        US.USRADD_ADDCOMP, US.USRADD_DISTRICT, US.USRADD_CITY,
                                                        US.ST_CODE, US.AT_ID, AT.AT_SHORTDESC, US.LTR_CODE, US.USRADD_SEQNBR, 
                                                        US.USRADD_REGUSER, US.USRADD_REGDATE, US.CIT_ID
                                                    FROM USERADDRESSES US
                                                        JOIN ADDRESSTYPES AT ON US.AT_ID = AT.AT_ID
                                                    WHERE US.USR_ID = >>USR_ID
                                                        AND US.USRADD_STATUS = 'A'";

        /// <summary>
        /// Like CONST_Get_Address but adds CIT_EXTERNALCODE. The LEFT JOIN keeps addresses with no
        /// matching city, and for those CIT_EXTERNALCODE comes back null.
        /// </summary>
        public const string CONST_Active_Addresses_With_Cities_By_USR_ID =
            @"SELECT US.USRADD_ADDRESS, US.USRADD_ZIP, US.USRADD_ADDNBR,
                                                                                    US.USRADD_ADDCOMP, US.USRADD_DISTRICT, US.USRADD_CITY,
                                                                                    US.ST_CODE, US.AT_ID, AT.AT_SHORTDESC, US.LTR_CODE, US.USRADD_SEQNBR, 
                                                                                    US.USRADD_REGUSER, US.USRADD_REGDATE, US.CIT_ID, C.CIT_EXTERNALCODE
                                                                               FROM USERADDRESSES US
  
                                                                               JOIN ADDRESSTYPES AT
                                                                                 ON US.AT_ID = AT.AT_ID
                                                                               LEFT JOIN CITIES C
                                                                                 ON US.CIT_ID = C.CIT_ID
    
                                                                              WHERE US.USR_ID = >>USR_ID
                                                                                AND US.USRADD_STATUS = 'A'";

        /// <summary>
        /// A narrower form of CONST_Get_Address that stops at LTR_CODE, leaving out the sequence
        /// number, registration columns and CIT_ID.
        /// </summary>
        const string QUERY_Get_Address =
            @"SELECT US.USRADD_ADDRESS, US.USRADD_ZIP, US.USRADD_ADDNBR,
                                                        US.USRADD_ADDCOMP, US.USRADD_DISTRICT, US.USRADD_CITY,
                                                        US.ST_CODE, US.AT_ID, AT.AT_SHORTDESC, US.LTR_CODE 
                                                    FROM USERADDRESSES US
                                                        JOIN ADDRESSTYPES AT ON US.AT_ID = AT.AT_ID
                                                    WHERE US.USR_ID = >>USR_ID
                                                        AND US.USRADD_STATUS = 'A'";



        /// <summary>
        /// Finds active addresses by exact match on street, zip, district, city, state and type.
        /// Number and complement are not compared, and under SQL equality a null column matches no
        /// parameter.
        /// </summary>
        public const string gGetUserAddress =
            @"SELECT USRADD.USRADD_ADDRESS, USRADD.USRADD_ZIP, USRADD.USRADD_ADDNBR,
                                                        USRADD.USRADD_ADDCOMP, USRADD.USRADD_DISTRICT, USRADD.USRADD_CITY,
                                                        USRADD.ST_CODE, USRADD.AT_ID, USRADD.CIT_ID, USRADD.USRADD_SEQNBR, USRADD.LTR_CODE
                                                    FROM USERADDRESSES USRADD
                                                    WHERE USRADD.USR_ID = >>USR_ID
                                                        AND USRADD.USRADD_ADDRESS = >>USRADD_ADDRESS
                                                        AND USRADD.USRADD_ZIP = >>USRADD_ZIP
                                                        AND USRADD.USRADD_DISTRICT = >>USRADD_DISTRICT
                                                        AND USRADD.USRADD_CITY = >>USRADD_CITY
                                                        AND USRADD.ST_CODE = >>ST_CODE
                                                        AND USRADD.AT_ID = >>AT_ID
                                                        AND USRADD.USRADD_STATUS = 'A'";
        #endregion

        #endregion USERADDRESSES

        #region CITIES
        /// <summary>
        /// Reads the city description for a CIT_ID; the constructor uses it when the address has no
        /// city text.
        /// </summary>
        private const string QUERYSELECTUSERADDRESSES =
            @"SELECT CIT_DESC FROM CITIES WHERE CIT_ID = >>CIT_ID";

        #endregion CITIES
        #endregion TABLES and QUERY'S
        /// <summary>
        /// Selects USR_ID only as a marker; AddressExists looks just at how many rows come back.
        /// </summary>
        private const string gQueryGetUserAddressByType = @"SELECT USRADD.USR_ID
                                                              FROM USERADDRESSES USRADD
                                                             WHERE USRADD.USR_ID = >>USR_ID                                          
                                                               AND USRADD.AT_ID  = >>AT_ID
                                                               AND USRADD.USRADD_STATUS = 'A'";
        #region Constructor

        /// <summary>
        /// Leaves every field at its default: AT_ID 0 and the strings null.
        /// </summary>
        public UserAddresses()
        {
        }

        /// <summary>
        /// Takes the loosely typed values as object so that DBNull from a data row can be passed
        /// straight in.
        /// </summary>
        public UserAddresses(decimal pAT_ID, string pAT_SHORTDESC,
           object pST_CODE, object pUSRADD_ADDRESS, object pUSRADD_ADDNBR, 
           object pUSRADD_ADDCOMP, object pUSRADD_DISTRICT, object pUSRADD_CITY, 
           object pUSRADD_ZIP, object pLTR_CODE, object pCIT_ID)
        {
            AT_ID = pAT_ID;
            AT_SHORTDESC = pAT_SHORTDESC;
            // DBNull becomes an empty string; a C# null is not equal to DBNull.Value and would
            // throw NullReferenceException on ToString.
            ST_CODE = pST_CODE == System.DBNull.Value ? "" : pST_CODE.ToString();
            USRADD_ADDRESS = pUSRADD_ADDRESS == System.DBNull.Value ? "" : pUSRADD_ADDRESS.ToString();
            USRADD_ADDNBR = pUSRADD_ADDNBR == System.DBNull.Value ? "" : pUSRADD_ADDNBR.ToString();
            USRADD_ADDCOMP = pUSRADD_ADDCOMP == System.DBNull.Value ? "" : pUSRADD_ADDCOMP.ToString();
            USRADD_DISTRICT = pUSRADD_DISTRICT == System.DBNull.Value ? "" : pUSRADD_DISTRICT.ToString();
            // City name fallback: if the city text is DBNull and CIT_ID is, say, 10, the name is
            // read from CITIES for id 10; if both are DBNull, the city is an empty string.
            if (pUSRADD_CITY == System.DBNull.Value)
            {
                if (pCIT_ID != System.DBNull.Value)
                {
                    // Builds the query with an explicitly typed decimal parameter named CIT_ID to
                    // match the >>CIT_ID placeholder, and runs ParseQuery before execution.
                    SqlQuery queryObject = new SqlQuery(global::CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase(), QUERYSELECTUSERADDRESSES);
                    IDataParameter parparameter = queryObject.DataBase.CreateParameter();
                    parparameter.DbType = DbType.Decimal;
                    parparameter.ParameterName = "CIT_ID";
                    parparameter.Value = pCIT_ID;
                    queryObject.Parameters.Add(parparameter);
                    queryObject.ParseQuery();
                    // The scalar is cast straight to string, so a non-string result would throw
                    // InvalidCastException here.
                    USRADD_CITY = (string)queryObject.ExecuteScalar();
                }
                else
                    USRADD_CITY = string.Empty;
            }
            else
            { USRADD_CITY = pUSRADD_CITY.ToString(); }

            // Zip and letter code follow the same rule as the other text parts: DBNull becomes
            // empty.
            USRADD_ZIP = pUSRADD_ZIP == System.DBNull.Value ? "" : pUSRADD_ZIP.ToString();
            LTR_CODE = pLTR_CODE == System.DBNull.Value ? "" : pLTR_CODE.ToString();
        }

        #endregion Constructor

        #region Methods
        /// <summary>
        /// No field keeps CIT_ID, the sequence number or the registration columns; CIT_ID is used
        /// only for the city lookup in the constructor.
        /// </summary>
        private decimal _AT_ID;
        private string _AT_SHORTDESC;
        private string _ST_CODE;
        private string _LTR_CODE;
        private string _USRADD_ADDRESS;
        private string _USRADD_ADDNBR;
        private string _USRADD_ADDCOMP;
        private string _USRADD_DISTRICT;
        private string _USRADD_CITY;
        private string _USRADD_ZIP;

        #endregion Methods
        public decimal AT_ID
        {
            get { return _AT_ID; }
            set { _AT_ID = value; }
        }

        public string AT_SHORTDESC
        {
            get { return _AT_SHORTDESC; }
            set { _AT_SHORTDESC = value; }
        }

        public string ST_CODE
        {
            get { return _ST_CODE; }
            set { _ST_CODE = value; }
        }
        public string USRADD_ADDRESS
        {
            get { return _USRADD_ADDRESS; }
            set { _USRADD_ADDRESS = value; }
        }

        public string USRADD_ADDNBR
        {
            get { return _USRADD_ADDNBR; }
            set { _USRADD_ADDNBR = value; }
        }

        public string USRADD_ADDCOMP
        {
            get { return _USRADD_ADDCOMP; }
            set { _USRADD_ADDCOMP = value; }
        }

        public string USRADD_DISTRICT
        {
            get { return _USRADD_DISTRICT; }
            set { _USRADD_DISTRICT = value; }
        }

        public string USRADD_CITY
        {
            get { return _USRADD_CITY; }
            set { _USRADD_CITY = value; }
        }

        public string USRADD_ZIP
        {
            get { return _USRADD_ZIP; }
            set { _USRADD_ZIP = value; }
        }

        public string LTR_CODE
        {
            get { return _LTR_CODE; }
            set { _LTR_CODE = value; }
        }

        /// <summary>
        /// Uses no instance state; it only runs the by-type query for the given user and address
        /// type.
        /// </summary>
        public bool AddressExists(decimal pUSR_ID, decimal pAT_ID)
        {
            bool lAddressExists = false;
            DataTable dtAddressTable;

            SelectCommand queryObject = new SelectCommand(gQueryGetUserAddressByType);

            // Fields are added without an ItemType, unlike the other commands in the library,
            // which pass one for decimals.
            queryObject.Fields.Add("USR_ID", pUSR_ID);
            queryObject.Fields.Add("AT_ID", pAT_ID);

            dtAddressTable = queryObject.ReturnData(global::CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());

            // Any number of rows counts as a match; with none, the result stays false.
            if (dtAddressTable.Rows.Count > 0)
                lAddressExists = true;

            return lAddressExists;
        }
    }
}
