/*
 * Carries one active telephone of a provider: type ID and description, area code, number,
 * complement and an optional display mask. Three constructors take values already read from a data
 * row, mapping DBNull to 0 for the area code and to an empty string for text; they differ only in
 * how many columns they fill. The fourth constructor runs its own query by provider ID and reads
 * the DataRow that query returns. The query constants give the same active-telephone select in
 * plain, ordered and mask-carrying forms, for callers that load lists themselves.
 */
using CYREVIA.Framework.DataBase;
using System.Data;

namespace CYREVIA.Mercury.Library.Class
{
    public sealed class ProviderTelephones
    {
        #region // CONSTRUTORES

        /// <summary>
        /// Leaves PRVTEL_COMPLEMENT and TT_MASK null, since only the type, number and area code are
        /// set here.
        /// </summary>
        public ProviderTelephones(decimal pTT_ID, string pTT_DESC, object pPRVTEL_AREACODE, object pPRVTEL_NUMBER)
        {
            this.TT_ID = pTT_ID;
            this.TT_DESC = pTT_DESC;
            // Convert.ToDecimal accepts numeric or numeric-string values, so 11 and "11" both give
            // 11, while an empty string throws a FormatException.
            this.PRVTEL_AREACODE = pPRVTEL_AREACODE == System.DBNull.Value ? (decimal)0 : System.Convert.ToDecimal(pPRVTEL_AREACODE);
            this.PRVTEL_NUMBER = pPRVTEL_NUMBER == System.DBNull.Value ? "" : pPRVTEL_NUMBER.ToString();
        }

        public ProviderTelephones(decimal pTT_ID, string pTT_DESC, object pPRVTEL_AREACODE, object pPRVTEL_NUMBER, object pPRVTEL_COMPLEMENT)
        {
            this.TT_ID = pTT_ID;
            this.TT_DESC = pTT_DESC;
            this.PRVTEL_AREACODE = pPRVTEL_AREACODE == System.DBNull.Value ? (decimal)0 : System.Convert.ToDecimal(pPRVTEL_AREACODE);
            this.PRVTEL_NUMBER = pPRVTEL_NUMBER == System.DBNull.Value ? "" : pPRVTEL_NUMBER.ToString();
            this.PRVTEL_COMPLEMENT = pPRVTEL_COMPLEMENT == System.DBNull.Value ? "" : pPRVTEL_COMPLEMENT.ToString();
        }
        /// <summary>
        /// Only this overload fills TT_MASK, which is stored as given and may be null.
        /// </summary>
        public ProviderTelephones(decimal pTT_ID, string pTT_DESC, object pPRVTEL_AREACODE, object pPRVTEL_NUMBER, object pPRVTEL_COMPLEMENT,string pMask)
        {
            this.TT_ID = pTT_ID;
            this.TT_DESC = pTT_DESC;
            this.PRVTEL_AREACODE = pPRVTEL_AREACODE == System.DBNull.Value ? (decimal)0 : System.Convert.ToDecimal(pPRVTEL_AREACODE);
            this.PRVTEL_NUMBER = pPRVTEL_NUMBER == System.DBNull.Value ? "" : pPRVTEL_NUMBER.ToString();
            this.PRVTEL_COMPLEMENT = pPRVTEL_COMPLEMENT == System.DBNull.Value ? "" : pPRVTEL_COMPLEMENT.ToString();
            this.TT_MASK = pMask;
        }
        
        /// <summary>
        /// Loads a telephone of provider pPRV_ID, restricted to rows with status 'A'; TT_MASK is
        /// not selected and stays null.
        /// </summary>
        public ProviderTelephones(decimal pPRV_ID)
        {
            #region // CONSTRUCTOR QUERY

            string QUERY = @" SELECT PROVIDERTELEPHONES.TT_ID, TT_DESC, PRVTEL_AREACODE, PRVTEL_NUMBER, PRVTEL_COMPLEMENT  
                                                                    FROM PROVIDERTELEPHONES
			                                                            JOIN TELEPHONETYPES ON PROVIDERTELEPHONES.TT_ID = TELEPHONETYPES.TT_ID
			                                                        WHERE PRV_ID = >>PRV_ID
			                                                            AND PRVTEL_STATUS = 'A'" ;            


            #endregion

            #region // FIELDS
            SelectCommand xSelectComm = new SelectCommand(QUERY);
            // The field name must match the >>PRV_ID marker in QUERY, and the value is passed as a
            // decimal item type.
            xSelectComm.Fields.Add("PRV_ID", pPRV_ID, ItemType.Decimal);

            // Unlike the other constructors, most null columns are not guarded here; a null area code
            // is stored as 0, as in the other constructors.
            DataRow dr = xSelectComm.ReturnDataRow(DataBase.Instance.CreateDatabase());

            // A DBNull TT_ID makes Convert.ToDecimal throw an InvalidCastException.
            this.TT_ID= System.Convert.ToDecimal(dr["TT_ID"]);
            this.TT_DESC = dr["TT_DESC"].ToString();
            // decimal.Parse reads the text form using the current culture's number format.
            this.PRVTEL_AREACODE = dr["PRVTEL_AREACODE"] == System.DBNull.Value ? (decimal)0 : decimal.Parse(dr["PRVTEL_AREACODE"].ToString());
            // DBNull.ToString returns an empty string, so a null number or complement ends up as
            // "", the same as in the other constructors.
            this.PRVTEL_NUMBER = dr["PRVTEL_NUMBER"].ToString();
            this.PRVTEL_COMPLEMENT = dr["PRVTEL_COMPLEMENT"].ToString();
            #endregion
        }

        /// <summary>
        /// Has a single member, named like the CONST_Active_Telephones_BY_PRV_ID query.
        /// </summary>
        public enum SelectType
        {
            Active_Telephones_BY_PRV_ID
        }
        
        #endregion
        
        #region // PROPRIEDADES

        private decimal _TT_ID;
        private string _TT_DESC;
        private decimal _PRVTEL_AREACODE;
        private string _PRVTEL_NUMBER;
        private string _PRVTEL_COMPLEMENT;
        /// <summary>
        /// Backing field for TT_MASK, set only by the six-argument constructor or the setter.
        /// </summary>
        private string _mask;

        public decimal TT_ID { get { return this._TT_ID; } set { this._TT_ID = value; } }
        public string TT_DESC { get { return this._TT_DESC; } set { this._TT_DESC = value; } }
        public decimal PRVTEL_AREACODE { get { return this._PRVTEL_AREACODE; } set { this._PRVTEL_AREACODE = value; } }
        public string PRVTEL_NUMBER { get { return this._PRVTEL_NUMBER; } set { this._PRVTEL_NUMBER = value; } }
        public string PRVTEL_COMPLEMENT { get { return this._PRVTEL_COMPLEMENT; } set { this._PRVTEL_COMPLEMENT = value; } }
        public string TT_MASK { get { return this._mask; } set { this._mask = value; } }

        /// <summary>
        /// Same select as CONST_Active_Telephones_BY_PRV_ID, but ordered by PRVTEL_SEQNBR so the
        /// result order is fixed.
        /// </summary>
        public const string CONST_Active_Telephones_BY_PRV_ID2 = @"SELECT PROVIDERTELEPHONES.TT_ID, TT_DESC, PRVTEL_AREACODE, PRVTEL_NUMBER, PRVTEL_COMPLEMENT  
                                                                    FROM PROVIDERTELEPHONES
			                                                        JOIN TELEPHONETYPES ON PROVIDERTELEPHONES.TT_ID = TELEPHONETYPES.TT_ID
			                                                        WHERE PRV_ID = >>PRV_ID
			                                                          AND PRVTEL_STATUS = 'A'
                                                                    ORDER BY PROVIDERTELEPHONES.PRVTEL_SEQNBR";

        /// <summary>
        /// Has no ORDER BY, so row order is not guaranteed; its text matches the private
        /// QUERY_Active_Telephones_BY_PRV_ID and the constructor's query.
        /// </summary>
        public const string CONST_Active_Telephones_BY_PRV_ID = @"SELECT PROVIDERTELEPHONES.TT_ID, TT_DESC, PRVTEL_AREACODE, PRVTEL_NUMBER, PRVTEL_COMPLEMENT  
                                                                    FROM PROVIDERTELEPHONES
			                                                            JOIN TELEPHONETYPES ON PROVIDERTELEPHONES.TT_ID = TELEPHONETYPES.TT_ID
			                                                        WHERE PRV_ID = >>PRV_ID
			                                                            AND PRVTEL_STATUS = 'A'";

        private const string QUERY_Active_Telephones_BY_PRV_ID = @"SELECT PROVIDERTELEPHONES.TT_ID, TT_DESC, PRVTEL_AREACODE, PRVTEL_NUMBER, PRVTEL_COMPLEMENT  
                                                                    FROM PROVIDERTELEPHONES
			                                                            JOIN TELEPHONETYPES ON PROVIDERTELEPHONES.TT_ID = TELEPHONETYPES.TT_ID
			                                                        WHERE PRV_ID = >>PRV_ID
			                                                            AND PRVTEL_STATUS = 'A'";

        /// <summary>
        /// Adds the TT_MASK column from TELEPHONETYPES, matching the six values the mask-taking
        /// constructor expects.
        /// </summary>
        public const string CONST_Active_Telephones_BY_PRV_ID_WHITMASK = @"SELECT PROVIDERTELEPHONES.TT_ID, TT_DESC, PRVTEL_AREACODE, PRVTEL_NUMBER, PRVTEL_COMPLEMENT, TT_MASK
                                                                             FROM PROVIDERTELEPHONES
			                                                                 JOIN TELEPHONETYPES ON PROVIDERTELEPHONES.TT_ID = TELEPHONETYPES.TT_ID
			                                                                WHERE PRV_ID = >>PRV_ID
			                                                                  AND PRVTEL_STATUS = 'A'";
        #endregion
    }
}
