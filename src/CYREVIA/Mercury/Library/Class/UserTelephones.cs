/*
 * Holds one telephone of a user together with its type id and the description joined from
 * TELEPHONETYPES. Also checks whether a user has an active telephone of a given type. The
 * constructor that takes raw column values turns a DBNull area code into 0 and a DBNull complement
 * into an empty string. Every SELECT constant keeps only rows with USRTEL_STATUS 'A', and
 * TelephoneExists runs gQueryGetUserTelephoneByType against a new database handle.
 */
using CYREVIA.Framework;
using System;
using CYREVIA.Framework.DataBase;
using System.Data;

namespace CYREVIA.Mercury.Library.Class
{
    public sealed class UserTelephones 
    {

        public enum SelectType
        {
            Get_Telephones = 0,
            Get_TelephonesNumbers = 1
        }

        #region Const Queries

        /// <summary>
        /// Recupera dados
        /// </summary>
        public const string CONST_Get_Telephones = @"SELECT USERTELEPHONES.TT_ID, TT_DESC, USRTEL_AREACODE, USRTEL_NUMBER, USRTEL_COMPLEMENT,USRTEL_SEQNBR 
                                                     FROM USERTELEPHONES
                                                            JOIN TELEPHONETYPES ON USERTELEPHONES.TT_ID = TELEPHONETYPES.TT_ID
                                                     WHERE USR_ID = >>USR_ID
                                                            AND USRTEL_STATUS = 'A'";

        /// <summary>
        /// Recupera dados
        /// </summary>
        public const string CONST_Get_TelephonesNumbers = @"SELECT USRTEL_AREACODE, USRTEL_NUMBER
                                                     FROM USERTELEPHONES
                                                            JOIN TELEPHONETYPES ON USERTELEPHONES.TT_ID = TELEPHONETYPES.TT_ID
                                                     WHERE USR_ID = >>USR_ID
                                                            AND USRTEL_STATUS = 'A'";

        /// <summary>
        /// Recupera dados
        /// </summary>
        private const string QUERY_Get_Telephones = @"SELECT USERTELEPHONES.TT_ID, TT_DESC, USRTEL_AREACODE, USRTEL_NUMBER, USRTEL_COMPLEMENT 
                                                     FROM USERTELEPHONES
                                                            JOIN TELEPHONETYPES ON USERTELEPHONES.TT_ID = TELEPHONETYPES.TT_ID
                                                     WHERE USR_ID = >>USR_ID
                                                            AND USRTEL_STATUS = 'A'";

        /// <summary>
        /// Recupera dados
        /// </summary>
        private const string QUERY_Get_TelephonesNumbers = @"SELECT USRTEL_AREACODE, USRTEL_NUMBER
                                                     FROM USERTELEPHONES
                                                            JOIN TELEPHONETYPES ON USERTELEPHONES.TT_ID = TELEPHONETYPES.TT_ID
                                                     WHERE USR_ID = >>USR_ID
                                                            AND USRTEL_STATUS = 'A'";

        /// <summary>
        /// Verifica se um telefone de determinado tipo existe
        /// </summary>
        private const string gQueryGetUserTelephoneByType = @"SELECT USRTEL.USR_ID
                                                                FROM USERTELEPHONES USRTEL
                                                               WHERE USRTEL.USR_ID = >>USR_ID                                          
                                                                 AND USRTEL.TT_ID  = >>TT_ID
                                                                 AND USRTEL.USRTEL_STATUS = 'A'";

        #endregion

        /// <summary>
        /// Leaves every property at its default: 0 for TT_ID and USRTEL_AREACODE, null for the
        /// strings.
        /// </summary>
        public UserTelephones()
        {

        }

        /// <summary>
        /// Area code and complement are typed object so that raw DataRow values can be passed in.
        /// </summary>
        public UserTelephones(decimal pTT_ID, string pTT_DESC, object pUSRTEL_AREACODE, string pUSRTEL_NUMBER, object pUSRTEL_COMPLEMENT)
        {
            this.TT_ID = pTT_ID;
            this.TT_DESC = pTT_DESC;
            // Convert.ToDecimal turns a stored 11 into 11m. DBNull.Value gives 0 through the
            // check, and a C# null also gives 0 because Convert.ToDecimal returns 0 for null.
            this.USRTEL_AREACODE = pUSRTEL_AREACODE == DBNull.Value ? 0 : Convert.ToDecimal(pUSRTEL_AREACODE);
            this.USRTEL_NUMBER = pUSRTEL_NUMBER;
            // DBNull becomes string.Empty. A C# null reaches ToString and throws
            // NullReferenceException. The backing field is written directly, with the same effect
            // as the setter, which only stores the value.
            this._USRTEL_COMPLEMENT = pUSRTEL_COMPLEMENT == DBNull.Value ? string.Empty : pUSRTEL_COMPLEMENT.ToString();

        }

        #region Metodos

        /// <summary>
        /// verifica se um telefone de determinado tipo existe para o usuario informado
        /// </summary>
        public bool TelephoneExists(decimal pUSR_ID, decimal pTT_ID)
        {
            bool bTelephoneExists = false;
            DataTable dt;

            // USR_ID and TT_ID are added under the names of the >>USR_ID and >>TT_ID markers. The
            // query runs on a new database handle, outside any transaction.
            SelectCommand selectCommand = new SelectCommand(gQueryGetUserTelephoneByType);
            selectCommand.Fields.Add("USR_ID", pUSR_ID);
            selectCommand.Fields.Add("TT_ID", pTT_ID);

            dt = selectCommand.ReturnData(DataBase.Instance.CreateDatabase());

            // The result depends only on the row count: one or more active rows for the user and
            // type give true, and zero rows leave the initial false.
            if (dt.Rows.Count > 0)
                bTelephoneExists = true;

            return bTelephoneExists;
        }

        #endregion

        #region Properties

        private decimal _TT_ID;

        public decimal TT_ID
        {
            get { return _TT_ID; }
            set { _TT_ID = value; }
        }

        private string _TT_DESC;

        public string TT_DESC
        {
            get { return _TT_DESC; }
            set { _TT_DESC = value; }
        }

        private decimal _USRTEL_AREACODE;

        public decimal USRTEL_AREACODE
        {
            get { return _USRTEL_AREACODE; }
            set { _USRTEL_AREACODE = value; }
        }

        private string _USRTEL_NUMBER;

        public string USRTEL_NUMBER
        {
            get { return _USRTEL_NUMBER; }
            set { _USRTEL_NUMBER = value; }
        }

        private string _USRTEL_COMPLEMENT;

        public string USRTEL_COMPLEMENT
        {
            get { return _USRTEL_COMPLEMENT; }
            set { _USRTEL_COMPLEMENT = value; }
        }


        #endregion
    }

}
